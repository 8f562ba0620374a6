namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Tax extension table of Sales Credit Notes.
	/// </summary>
	public class SboSalesCreditNoteTaxExtensionTable
	{
		/// <summary>
		/// Tax extension of sales credit notes. All column names are inherited from
		/// SboTaxExtensionColumns.
		/// </summary>
		public const string NAME = "RIN12";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboSalesCreditNoteTaxExtensionTable()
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
