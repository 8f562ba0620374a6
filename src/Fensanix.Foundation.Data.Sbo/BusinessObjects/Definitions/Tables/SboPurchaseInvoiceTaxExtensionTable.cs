namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Tax extension table of Purchase Invoices.
	/// </summary>
	public class SboPurchaseInvoiceTaxExtensionTable
	{
		/// <summary>
		/// Tax extension of purchase invoices, paired with the header OPCH and the lines PCH1. No
		/// columns are added to the base.
		/// </summary>
		public const string NAME = "PCH12";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboPurchaseInvoiceTaxExtensionTable()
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
			public Columns() : base()
			{
			}
		}
	}
}
