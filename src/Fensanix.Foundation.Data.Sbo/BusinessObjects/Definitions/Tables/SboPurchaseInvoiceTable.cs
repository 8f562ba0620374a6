namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Header table of Purchase Invoices.
	/// </summary>
	public class SboPurchaseInvoiceTable
	{
		/// <summary>
		/// Header table. Its lines are in PCH1 and its tax extension in PCH12.
		/// </summary>
		public const string NAME = "OPCH";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboPurchaseInvoiceTable()
		{
		}

		/// <summary>
		/// Columns contained by the table.
		/// </summary>
		public class Columns : SboDocumentColumns
		{
			/// <summary>
			/// Constructor.
			/// </summary>
			public Columns() : base()
			{
			}

			/// <summary>
			///	Inventory status of the body rows.
			/// </summary>
			public static class InventoryStatus
			{
				public const string NAME = "InvntSttus";
			}

			/// <summary>
			///	Flag to put the invoice on credit line.
			/// </summary>
			public static class IsReserveInvoice
			{
				/// <summary>
				/// The column name, isIns, is unlike the class name IsReserveInvoice. Queries must
				/// use this string.
				/// </summary>
				public const string NAME = "isIns";
			}

			/// <summary>
			/// Id of the Payment terms.
			/// </summary>
			public static class PaymentTermsGroupNum
			{
				/// <summary>
				/// The key that matches GroupNum in OCTG, the payment terms table.
				/// </summary>
				public const string NAME = "GroupNum";
			}

			/// <summary>
			///	Remarks of picking-packing process. Used in the G9.70_1407 feature.
			/// </summary>
			public static class PickPackRemarks
			{
				public const string NAME = "PickRmrk";
			}

			/// <summary>
			///	Id of the Shipper. Used in G9.70_1420 feature.
			/// </summary>
			public static class TrnspCode 
			{
				/// <summary>
				/// A const value is inlined into callers, so renaming it requires rebuilding them.
				/// </summary>
				public const string NAME = "TrnspCode";
			}
		}
	}
}
