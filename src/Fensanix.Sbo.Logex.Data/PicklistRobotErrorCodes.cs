/*
 * Integer error codes for the picklist robot, kept as public constants so code can compare or
 * report them without an instance. Each code has its own name and a distinct value.
 */
namespace Fensanix.Sbo.Logex.Data
{
	public static class PicklistRobotErrorCodes
	{
        public const int MissingMethodNameForSQLCommand = 9000111;
        public const int MissingMethodNameForSQLQuery = 9000112;
        public const int MissingMethodNameForSQLTransaction = 9000113;
        public const int MissingInTransactDataForDynamicPicklistLocation = 9000114;
        public const int MissingInTransactDataForOpenUnpickedPickListLines = 9000115;
        public const int SourceStoreLocationCodeIsNUll = 9000116;
        public const int MissingInTransactDataForStocksAvailForOpenUnpickedPickListLines = 9000117;
    }
}
