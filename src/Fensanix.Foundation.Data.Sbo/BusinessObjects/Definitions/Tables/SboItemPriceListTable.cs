namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Item price list. Contains the price and the currency of the item in the given price list.
	/// </summary>
	public class SboItemPriceListTable
	{
		/// <summary>
		/// Item prices per price list. A row is addressed by ItemCode together with PriceList.
		/// </summary>
		public const string NAME = "ITM1";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboItemPriceListTable()
		{
		}

		/// <summary>
		/// Columns contained by the table.
		/// </summary>
		public static class Columns
		{
			/// <summary>
			/// The currency of the item.
			/// </summary>
			public static class Currency
			{
				public const string NAME = "Currency";
			}

			/// <summary>
			/// The item code.
			/// </summary>
			public static class ItemCode
			{
				public const string NAME = "ItemCode";
				/// <summary>
				/// Maximum item code length in characters. Longer codes do not fit this column.
				/// </summary>
				public const int LENGTH = 50;
			}

			/// <summary>
			/// The price.
			/// </summary>
			public static class Price
			{
				/// <summary>
				/// A price in the currency held by the Currency column of the same row.
				/// </summary>
				public const string NAME = "Price";
			}

			/// <summary>
			/// The price list the item is belonging to.
			/// </summary>
			public static class PriceList
			{
				/// <summary>
				/// Matches ListNum in OPLN, the table defined by SboPriceListTable.
				/// </summary>
				public const string NAME = "PriceList";
			}
		}
	}
}
