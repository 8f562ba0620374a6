/*
 * Extends the shared command-line settings with one optional flag, parsed under the short name
 * sil.
 */
using Fensanix.Foundation.CommandLine;

namespace Fensanix.Sbo.Logex.Tools.HanaReportSettingTool
{
    public class CommandLineSettings_HanaReportSettingTool : CommandLineSettings
    {
        /// <summary>
        /// Silent starts as false, the default for a bool field.
        /// </summary>
        [Argument(ArgumentTypes.Optional, ShortName = "sil", HelpText = "If set, the tool will not ask questions and suppose the answer to every question is 'Yes'.")]
        public bool Silent;
    }
}
