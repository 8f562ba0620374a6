namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Tax extension table of Sales Orders.
	/// </summary>
	public class SboSalesOrderTaxExtensionTable
	{
		/// <summary>
		/// Tax extension of sales orders. All column names are inherited from
		/// SboTaxExtensionColumns.
		/// </summary>
		public const string NAME = "RDR12";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboSalesOrderTaxExtensionTable()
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
