namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Table that contains warehouse - item related information.
	/// </summary>
	public class SboStockTakingTable
	{
		/// <summary>
		/// Item data per warehouse. A row is addressed by ItemCode together with WhsCode.
		/// </summary>
		public const string NAME = "OITW";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboStockTakingTable()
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
			/// Average price.
			/// </summary>
			public static class MidalinPrice
			{
				/// <summary>
				/// Average price of the item in this warehouse row.
				/// </summary>
				public const string NAME = "MidalinPrice";
			}

			/// <summary>
			/// Flag whether the item is committed.
			/// </summary>
			public static class IsCommitted
			{
				/// <summary>
				/// The column is spelled IsCommited, with one t. The class name spelling never
				/// reaches the query.
				/// </summary>
				public const string NAME = "IsCommited";
			}

			/// <summary>
			/// Item code.
			/// </summary>
			public static class ItemCode
			{
				/// <summary>
				/// Item code. Combine it with WhsCode to select a single row.
				/// </summary>
				public const string NAME = "ItemCode";
			}

			/// <summary>
			/// Quantity on hand.
			/// </summary>
			public static class OnHand
			{
				/// <summary>
				/// Quantity in stock in this warehouse. It is read next to IsCommited and OnOrder
				/// for the same row.
				/// </summary>
				public const string NAME = "OnHand";
			}

			/// <summary>
			/// Quantity on order.
			/// </summary>
			public static class OnOrder
			{
				public const string NAME = "OnOrder";
			}

			/// <summary>
			/// Warehouse code.
			/// </summary>
			public static class WhsCode
			{
				/// <summary>
				/// Warehouse code. Together with ItemCode it selects one row.
				/// </summary>
				public const string NAME = "WhsCode";
			}
		}
	}
}
