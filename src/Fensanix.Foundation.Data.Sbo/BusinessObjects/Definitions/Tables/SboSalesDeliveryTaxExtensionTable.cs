namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Tax extension table of Sales Deliveries.
	/// </summary>
	public class SboSalesDeliveryTaxExtensionTable
	{
		/// <summary>
		/// Tax extension of sales deliveries. All column names are inherited from
		/// SboTaxExtensionColumns.
		/// </summary>
		public const string NAME = "DLN12";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboSalesDeliveryTaxExtensionTable()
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
