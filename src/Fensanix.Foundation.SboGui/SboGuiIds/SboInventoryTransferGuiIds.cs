/*
 * Holds string IDs for an item grid, its warehouse and item code columns, and a from-warehouse
 * field.
 */
namespace Fensanix.Foundation.SboGui.SboGuiIds {
	public class SboInventoryTransferGuiIds {
		public const string ItemGrid = "23";
		public const string ItemGrid_Warehouse = "5";
		public const string From_Warehouse = "28";
		public const string ItemGrid_ItemCode = "1";
	}
}
