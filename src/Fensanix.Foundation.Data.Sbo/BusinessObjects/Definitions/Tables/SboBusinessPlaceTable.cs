/*
 * Names the branch table and four of its columns. The C# names BranchID, BranchName and
 * DefaultWarehouseCode map to the shorter SQL names BPLId, BPLName and DflWhs.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboBusinessPlaceTable
	{
		public const string NAME = "OBPL";

		public class Columns
		{
			public static class BranchID
			{
				public const string NAME = "BPLId";
			}
			public static class BranchName
			{
				public const string NAME = "BPLName";
			}
			public static class DefaultWarehouseCode
			{
				public const string NAME = "DflWhs";
			}
			public static class MainBPL
			{
				public const string NAME = "MainBPL";
			}
		}
	}
}
