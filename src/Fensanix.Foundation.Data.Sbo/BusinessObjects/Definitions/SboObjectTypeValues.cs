/*
 * Names the object type codes as string constants, one per document or transaction kind, so
 * callers compare text rather than numbers.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions
{
	public class SboObjectTypeValues
	{
		public const string PurchaseOrder = "22";
		public const string PurchaseDelivery = "20";
		public const string PurchaseInvoice = "18";
		public const string PurchaseCreditNote = "19";
		public const string PurchaseReturn = "21";
		public const string SalesDelivery = "15";
		public const string SalesOrder = "17";
		public const string StockTransfer = "67";
		public const string ProductionOrder = "202";
		public const string SalesInvoice = "13";
		public const string SalesCreditNote = "14";
		public const string SalesReturn = "16";
		public const string GoodsIssue = "60";
		public const string GoodsReceipt = "59";
		public const string InventoryTransferRequest = "1250000001";
		public const string SalesReturnRequest = "234000031";
		/// <summary>
		/// Codes run from two to ten digits; the longest here, 2147483000, still lies below
		/// int.MaxValue (2147483647), so it parses into an int.
		/// </summary>
		public const string BeasProductionOrder = "2147483000";
	}
}
