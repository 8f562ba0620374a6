/*
 * Move order progress codes as chars: 'N' when nothing is moved, 'P' when partially moved, and 'C'
 * when closed. Comparing one with a string field value needs a conversion.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaMoveOrderStatusColumnValues
    {
        public static class Closed
        {
            public const char VALUE = 'C';
            public const string DESCR = "Closed";
        }
        public static class NothingMoved
        {
            public const char VALUE = 'N';
            public const string DESCR = "Nothing moved";
        }
        public static class PartiallyMoved
        {
            public const char VALUE = 'P';
            public const string DESCR = "Partially moved";
        }
    }
}
