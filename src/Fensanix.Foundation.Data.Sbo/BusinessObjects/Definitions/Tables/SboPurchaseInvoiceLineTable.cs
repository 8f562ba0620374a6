namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Line table of Purchase Invoices.
	/// </summary>
	public class SboPurchaseInvoiceLineTable
	{
		/// <summary>
		/// Line table whose rows belong to the OPCH header. Shared line columns come from
		/// SboDocumentLineColumns.
		/// </summary>
		public const string NAME = "PCH1";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboPurchaseInvoiceLineTable()
		{
		}

		/// <summary>
		/// Columns contained by the table.
		/// </summary>
		public class Columns : SboDocumentLineColumns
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
				/// <summary>
				/// Line-level column. The OPCH header defines a column with the same name, so
				/// qualify it by table in joins.
				/// </summary>
				public const string NAME = "InvntSttus";
			}

			/// <summary>
			/// Conversation between stock and inventory unit of measurements.
			/// </summary>
			public static class NumPerMsr
			{
				/// <summary>
				/// Unit conversion factor column. The quotation line tables expose the same column
				/// as QuantityPerUom.
				/// </summary>
				public const string NAME = "NumPerMsr";
			}

			/// <summary>
			/// Pack Quantity of the line in the UoM of the line.
			/// </summary>
			public static class PackQty
			{
				public const string NAME = "PackQty";
			}
		}
	}
}
