namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Special line table of Sales Order
	/// </summary>
	public class SboSalesOrderSpecialLineTable
	{
		/// <summary>
		/// Special line table of sales orders. Its columns come entirely from
		/// SboDocumentSpecialLineColumns.
		/// </summary>
		public const string NAME = "RDR10";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboSalesOrderSpecialLineTable()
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
