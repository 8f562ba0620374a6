/*
 * Command-line options of the update tool; the only one here is a switch for running without
 * questions.
 */
using Fensanix.Foundation.CommandLine;

namespace Fensanix.Sbo.Logex.Tools.UpdateDatabaseTool {
    public class CommandLineSettings_UpdateDatabaseTool : CommandLineSettings {
        [Argument(ArgumentTypes.NoArguments, ShortName = "sil", HelpText = "If set, the tool will not ask questions and suppose the answer to every question is 'Yes'.")]
        public bool Silent;
    }
}
