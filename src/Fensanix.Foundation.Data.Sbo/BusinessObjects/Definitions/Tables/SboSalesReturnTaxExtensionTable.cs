namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Tax extension table of Sales Returns.
	/// </summary>
	public class SboSalesReturnTaxExtensionTable
	{
		/// <summary>
		/// A const value is compiled into every caller, so changing it means rebuilding the
		/// assemblies that use it.
		/// </summary>
		public const string NAME = "RDN12";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboSalesReturnTaxExtensionTable()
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
