/*
 * Holds string IDs of a components grid, its item code column and an item code trigger.
 */
namespace Fensanix.Foundation.SboGui.SboGuiIds {
	public class SboProductionOrderGuiIds {
		public const string ComponentsGrid = "37";
		public const string ItemCode_Trigger = "3";
		public const string ComponentsGrid_ItemCode = "4";
	}
}
