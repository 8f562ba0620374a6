/*
 * Holds the OITM table name and its column names as constants, so view classes name fields by
 * constant instead of repeating string literals.
 */
namespace Fensanix.Foundation.Data.Sbo.ViewObjects.Definitions.Views
{
	public class SboGetInventoryItemsCodeNameViewDefinition
	{
		public const string NAME = "OITM";

		public static class Columns
		{
			public static class Code
			{
				public const string NAME = "ItemCode";
			}

			public static class InventoryItem
			{
				public const string NAME = "InvntItem";
			}

			public static class Name
			{
				public const string NAME = "ItemName";
			}
		}
	}
}
