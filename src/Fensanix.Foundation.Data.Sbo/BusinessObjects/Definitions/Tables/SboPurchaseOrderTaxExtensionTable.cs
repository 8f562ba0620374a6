namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Tax extension table of Purchase Orders.
	/// </summary>
	public class SboPurchaseOrderTaxExtensionTable
	{
		/// <summary>
		/// Tax extension of purchase orders. Columns adds nothing, so every column name comes from
		/// SboTaxExtensionColumns.
		/// </summary>
		public const string NAME = "POR12";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboPurchaseOrderTaxExtensionTable()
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
