using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Common;

using Fensanix.Foundation.CommandLine;

namespace Fensanix.Sbo.Logex.Tools.Robot
{
    /// <summary>
    /// ConnectionStringName, which Main reads, comes from the base class.
    /// </summary>
    public class RobotToolCommandLineSettings : CommandLineSettings
    {
        /// <summary>
        /// Compared case-sensitively against the RobotDefinitions constants. Any other value is
        /// rejected in Main.
        /// </summary>
        [Argument(ArgumentTypes.Optional, ShortName = "t",
          DefaultValue = RobotDefinitions.PICKLIST,
          HelpText = "A string that identifies the type of robot. Values: picklist, cyclecount, csscript, customerminimumstock")]
        public string RobotType;
        /// <summary>
        /// Empty values reach the robots as null.
        /// </summary>
        [Argument(ArgumentTypes.Optional, ShortName = "a1",
          DefaultValue = "",
          HelpText = "A string that identifies the first argument. The meaning of this argument can vary depending on the type of robot")]
        public string Argument1;
        [Argument(ArgumentTypes.Optional, ShortName = "a2",
          DefaultValue = "",
          HelpText = "A string that identifies the second argument. The meaning of this argument can vary depending on the type of robot")]
        public string Argument2;
    }
}
