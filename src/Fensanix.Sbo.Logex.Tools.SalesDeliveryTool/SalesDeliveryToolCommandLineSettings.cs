/*
 * Holds the parsed command-line options: -d sets the day window, at most once and 7 by default,
 * and -p may repeat, each one a name=value assignment that Program applies to the delivery
 * controller.
 */
using Fensanix.Foundation.CommandLine;

namespace Fensanix.Sbo.Logex.Tools.SalesDeliveryTool 
{
    public class SalesDeliveryToolCommandLineSettings : CommandLineSettings 
    {
        [Argument(
            ArgumentTypes.AtMostOnce,
            ShortName = "d",
            DefaultValue = 7,
            HelpText = "A number of days to go back in time to get possible items to deliver.")]
        public int NumberOfDays;

        [Argument(
            ArgumentTypes.Multiple,
            ShortName = "p",
            HelpText = "Variables as parameters with value: variableName=value")]
        public string[] variables;
    }
}
