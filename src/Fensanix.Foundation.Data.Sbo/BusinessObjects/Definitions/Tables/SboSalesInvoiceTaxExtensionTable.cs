namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Tax extension table of Sales Invoices.
	/// </summary>
	public class SboSalesInvoiceTaxExtensionTable
	{
		/// <summary>
		/// Tax extension of sales invoices, paired with the header OINV and the lines INV1. No
		/// columns are added to the base.
		/// </summary>
		public const string NAME = "INV12";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboSalesInvoiceTaxExtensionTable()
		{
		}

		/// <summary>
		/// Columns contained by the table.
		/// </summary>
		public class Columns : SboTaxExtensionColumns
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
