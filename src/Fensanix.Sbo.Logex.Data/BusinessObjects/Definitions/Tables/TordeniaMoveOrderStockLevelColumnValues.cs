/*
 * Stock levels a move order works at: item, detail or master LUID. Each is coded as a char with
 * its caption, so a string field value needs conversion before it can match.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaMoveOrderStockLevelColumnValues
    {
        public static class Detail
        {
            public const char VALUE = 'D';
            public const string DESCR = "Detail";
        }
        public static class Item
        {
            public const char VALUE = 'I';
            public const string DESCR = "Item";
        }
        public static class MasterLuid
        {
            public const char VALUE = 'M';
            public const string DESCR = "Master LUID";
        }
    }
}
