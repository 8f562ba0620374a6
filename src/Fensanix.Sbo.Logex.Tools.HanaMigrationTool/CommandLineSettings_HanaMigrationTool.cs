/*
 * Adds an optional Silent switch, short name "sil", to the shared command-line settings; when it
 * is set, MainForm answers every Yes/No question with Yes and shows no dialog.
 */
using Fensanix.Foundation.CommandLine;
using Fensanix.Sbo.Logex.Data.Utilities;

namespace Fensanix.Sbo.Logex.Tools.HanaMigrationTool
{
    public class CommandLineSettings_HanaMigrationTool : CommandLineSettings
    {
        [global::Fensanix.Foundation.CommandLine.Argument(ArgumentTypes.Optional, ShortName = "sil", HelpText = "If set, the tool will not ask questions and suppose the answer to every question is 'Yes'.")]
        public bool Silent;
    }
}
