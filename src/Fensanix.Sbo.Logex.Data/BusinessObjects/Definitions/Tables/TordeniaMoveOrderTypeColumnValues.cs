/*
 * Move order types as char codes: move, put away, put away production, replenish and warehouse
 * transfer. The codes are not always initials: put away is 'A' and put away production is 'P'.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaMoveOrderTypeColumnValues
    {
        public static class Move
        {
            public const char VALUE = 'M';
            public const string DESCR = "Move";
        }
        /// <summary>
        /// Put away and put away production are separate codes, 'A' and 'P', so a check that
        /// matches one does not match the other.
        /// </summary>
        public static class PutAway
        {
            public const char VALUE = 'A';
            public const string DESCR = "Put Away";
        }
        public static class PutAwayProduction
        {
            public const char VALUE = 'P';
            public const string DESCR = "Put Away Production";
        }
        public static class Replenish
        {
            public const char VALUE = 'R';
            public const string DESCR = "Replenish";
        }
        public static class WarehouseTransfer
        {
            public const char VALUE = 'W';
            public const string DESCR = "Warehouse Transfer";
        }
    }
}
