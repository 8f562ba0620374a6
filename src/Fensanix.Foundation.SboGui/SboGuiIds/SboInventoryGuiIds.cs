/*
 * Holds the string IDs of an item grid and of its item code column.
 */
namespace Fensanix.Foundation.SboGui.SboGuiIds {
	public class SboInventoryGuiIds {
		public const string ItemGrid = "13";
		public const string ItemGrid_ItemCode = "1";
	}
}
