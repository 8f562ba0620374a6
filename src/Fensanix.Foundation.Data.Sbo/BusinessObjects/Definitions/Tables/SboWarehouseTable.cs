/*
 * Names the OWHS table and its columns as nested constant classes. The class names are readable
 * labels, while each NAME holds the actual column name, which can differ, as BranchID does with
 * "BPLid".
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	public class SboWarehouseTable
	{
		public const string NAME = "OWHS";


		public class Columns
		{
			public static class BranchID
			{
				public const string NAME = "BPLid";
			}

			public static class City
			{
				public const string NAME = "City";
			}

			public static class Country
			{
				public const string NAME = "Country";
			}

			public static class County
			{
				public const string NAME = "County";
			}

			public static class DropShip
			{
				public const string NAME = "DropShip";
			}

			public static class Inactive
			{
				public const string NAME = "Inactive";
			}

			public static class State
			{
				public const string NAME = "State";
			}

			public static class Street
			{
				public const string NAME = "Street";
			}

			public static class StreetNo
			{
				public const string NAME = "StreetNo";
			}

			/// <summary>
			/// Code and name are the only columns with a LENGTH: up to 8 characters for the code
			/// and 100 for the name.
			/// </summary>
			public static class WarehouseCode
			{
				public const string NAME = "WhsCode";

				public const int LENGTH = 8;
			}

			public static class WarehouseName
			{
				public const string NAME = "WhsName";

				public const int LENGTH = 100;
			}

			public static class ZipCode
			{
				public const string NAME = "ZipCode";
			}
		}
	}
}
