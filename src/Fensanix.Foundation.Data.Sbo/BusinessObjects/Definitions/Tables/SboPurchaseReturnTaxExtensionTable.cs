namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Tax extension table of Purchase Returns
	/// </summary>
	public class SboPurchaseReturnTaxExtensionTable
	{
		/// <summary>
		/// Table name for queries. Columns adds nothing, so every column name comes from
		/// SboTaxExtensionColumns.
		/// </summary>
		public const string NAME = "RPD12";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboPurchaseReturnTaxExtensionTable()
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
