/*
 * Declares the tool's command-line options: the interface type, its direction and whether failed
 * interfacings are reprocessed. All three are marked optional. Their fields start at C# defaults:
 * null for the strings and false for the flag.
 */
using Fensanix.Foundation.CommandLine;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
	public class InterfaceToolCommandLineSettings : CommandLineSettings
	{
		/// <summary>
		/// The accepted values are listed only in the help text; this declaration does not restrict
		/// the string.
		/// </summary>
		[Argument(ArgumentTypes.Optional, ShortName = "t", HelpText = "A string that identifies the type of interface. Values: stock, salesorder, salesinvoice, purchaseorder, moveorder, move, incomingpayment, purchasedelivery, warehouseautomation, itemmasterdata, POD, advanceshippingnotice, businesspartnermasterdata, productionissue, productionreceipt, purchasereturn, purchasecreditnote, salescreditnote, salesreturn")]
		public string InterfacingType;

		[Argument(ArgumentTypes.Optional, ShortName = "d", HelpText = "A string that identifies the direction of the interface. Values: export, import")]
		public string InterfacingDirection;

		/// <summary>
		/// A plain boolean switch, given with the short name rf.
		/// </summary>
		[Argument(ArgumentTypes.Optional, ShortName = "rf", HelpText = "Reprocess failed interfacings")]
		public bool ReprocessFailed;
	}
}
