/*
 * Codes for what a container belongs to. Purchase and sales use numeric strings while route uses a
 * text code, so the longest VALUE, "TORDENIA_RTHE", needs 13 characters in any column that stores
 * it.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaContainerTypeColumnValues
    {
        public static class Purchase
        {
            public const string VALUE = "22";
            public const string DESCR = "Purchase";
        }
        public static class Route
        {
            public const string VALUE = "TORDENIA_RTHE";
            public const string DESCR = "Route";
        }
        public static class Sales
        {
            public const string VALUE = "17";
            public const string DESCR = "Sales";
        }
    }
}
