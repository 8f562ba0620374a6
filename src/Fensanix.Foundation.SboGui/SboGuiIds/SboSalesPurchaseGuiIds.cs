/*
 * Holds the string IDs shared by the sales and purchase subclasses: a supplier code field, the
 * item grid and its columns. The class is abstract and contains only constants, so its IDs are
 * reached through its name or a subclass name. Column IDs are strings even when they look numeric,
 * and each is meant for the grid's columns, not for form items.
 */
namespace Fensanix.Foundation.SboGui.SboGuiIds {
	public abstract class SboSalesPurchaseGuiIds {
		public const string SupplierCode = "4";
		public const string ItemGrid = "38";
		public const string ItemGrid_ItemCode = "1";
		public const string ItemGrid_BPCatalogNo = "2";
		public const string ItemGrid_ItemDescription = "3";
		public const string ItemGrid_Warehouse = "24";
		public const string ItemGrid_Quantity = "11";
		public const string ItemGrid_UnitPrice = "14";
		/// <summary>
		/// Has the same value as ItemGrid_UnitPrice, so both names refer to one column.
		/// </summary>
		public const string ItemGrid_Price = "14";
		public const string ItemGrid_PriceAfterDiscount = "17";
		public const string ItemGrid_LineTotal = "21";
		public const string ItemGrid_LineTotalForeignCurrency = "23";
		public const string ItemGrid_InventoryQuantity = "10002117";
	}
}
