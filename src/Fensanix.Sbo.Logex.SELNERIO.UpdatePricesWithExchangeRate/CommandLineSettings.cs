/*
 * Declares the single command-line option, which names the App.config connection string entry that
 * the tool connects with.
 */
using Fensanix.Foundation.CommandLine;

namespace Fensanix.Sbo.Logex.SELNERIO.UpdatePricesWithExchangeRate
{
    public class CommandLineSettings
    {
        [Argument(ArgumentTypes.AtMostOnce, ShortName = "cs", DefaultValue = "SboConnectionString",
            HelpText = "A string that identifies the name of the connecting string in App.config to use.")]
        public string ConnectionStringName;
    }
}
