/*
 * Holds string IDs of a trade document's card code and card name fields.
 */
namespace Fensanix.Foundation.SboGui.SboGuiIds {
	public class SboTradeDocGuiIds {
		public const string CardCode = "4";		
		public const string CardName = "54";
	}
}
