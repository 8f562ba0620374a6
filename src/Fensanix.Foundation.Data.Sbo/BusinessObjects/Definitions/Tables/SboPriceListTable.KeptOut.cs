/*
 * Names the price list table. ListNum has the same SQL name as the business partner table's
 * ListNum column, and ListName has a LENGTH of 32.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	public class SboPriceListTable
	{
		public const string NAME = "OPLN";

		public class Columns
		{
			public static class ListName
			{
				public const string NAME = "ListName";
				public const int LENGTH = 32;
			}

			public static class ListNum
			{
				public const string NAME = "ListNum";
			}
		}
	}
}
