namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Line table of Sales Invoice.
	/// </summary>
	public class SboSalesInvoiceLineTable
	{
		/// <summary>
		/// Line table whose rows belong to the OINV header. Shared line columns come from
		/// SboDocumentLineColumns.
		/// </summary>
		public const string NAME = "INV1";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboSalesInvoiceLineTable()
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
				/// <summary>
				/// Pack quantity column name. Several line tables here repeat it.
				/// </summary>
				public const string NAME = "PackQty";
			}
		}
	}
}
