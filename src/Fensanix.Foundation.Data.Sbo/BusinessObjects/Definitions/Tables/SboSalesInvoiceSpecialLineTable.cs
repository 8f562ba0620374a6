namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Special line table of Sales Invoice
	/// </summary>
	public class SboSalesInvoiceSpecialLineTable
	{
		/// <summary>
		/// Special line table of sales invoices. Its columns come entirely from
		/// SboDocumentSpecialLineColumns.
		/// </summary>
		public const string NAME = "INV10";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboSalesInvoiceSpecialLineTable()
		{
		}

		/// <summary>
		/// Columns contained by the table.
		/// </summary>
		public class Columns : SboDocumentSpecialLineColumns
		{
			/// <summary>
			/// Constructor.
			/// </summary>
			public Columns()
			{
			}
		}
	}
}
