namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Tax extension table of Purchase Credit Notes
	/// </summary>
	public class SboPurchaseCreditNoteTaxExtensionTable
	{
		/// <summary>
		/// Table name for purchase credit note tax data. Its columns are inherited unchanged from
		/// SboTaxExtensionColumns.
		/// </summary>
		public const string NAME = "RPC12";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboPurchaseCreditNoteTaxExtensionTable()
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
