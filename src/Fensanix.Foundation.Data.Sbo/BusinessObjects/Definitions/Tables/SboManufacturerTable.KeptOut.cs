/*
 * Names the manufacturer table and its FirmCode and FirmName columns. FirmName has a LENGTH of 30,
 * and FirmCode has the same SQL name as the item table's FirmCode column.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboManufacturerTable
	{
		public const string NAME = "OMRC";

		public class Columns
		{
			public static class FirmCode
			{
				public const string NAME = "FirmCode";
			}

			public static class FirmName
			{
				public const string NAME = "FirmName";
				public const int LENGTH = 30;
			}
		}
	}
}
