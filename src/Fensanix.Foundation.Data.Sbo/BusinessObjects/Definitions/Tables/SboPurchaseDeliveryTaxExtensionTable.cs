namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Tax extension table of Purchase Deliveries.
	/// </summary>
	public class SboPurchaseDeliveryTaxExtensionTable
	{
		/// <summary>
		/// Tax extension of purchase deliveries. Columns adds nothing, so every column name comes
		/// from SboTaxExtensionColumns.
		/// </summary>
		public const string NAME = "PDN12";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboPurchaseDeliveryTaxExtensionTable()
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
