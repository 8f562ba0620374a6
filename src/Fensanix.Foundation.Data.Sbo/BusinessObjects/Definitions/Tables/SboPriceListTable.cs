namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Table that contains price lists (head).
	/// </summary>
	public class SboPriceListTable
	{
		/// <summary>
		/// Price list header table. The prices of each list are in ITM1.
		/// </summary>
		public const string NAME = "OPLN";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboPriceListTable()
		{
		}

		/// <summary>
		/// Columns contained by the table.
		/// </summary>
		public class Columns
		{
			/// <summary>
			/// Constructor.
			/// </summary>
			public Columns()
			{
			}

			/// <summary>
			/// Name of the price list.
			/// </summary>
			public static class ListName
			{
				public const string NAME = "ListName";
				/// <summary>
				/// Price list names are limited to 32 characters.
				/// </summary>
				public const int LENGTH = 32;
			}

			/// <summary>
			/// Id of the price list.
			/// </summary>
			public static class ListNum
			{
				/// <summary>
				/// Id of the price list. ITM1 rows refer to it through their PriceList column.
				/// </summary>
				public const string NAME = "ListNum";
			}
		}
	}
}
