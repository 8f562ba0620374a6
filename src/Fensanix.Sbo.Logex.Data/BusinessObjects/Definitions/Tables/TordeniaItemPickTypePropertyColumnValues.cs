/*
 * Two item pick type codes, "1" and "2", stored as strings. The captions repeat the class names
 * and add no further meaning.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaItemPickTypePropertyColumnValues
    {
        public static class ItemPickType1
        {
            public const string VALUE = "1";
            public const string DESCR = "ItemPickType1";
        }
        public static class ItemPickType2
        {
            public const string VALUE = "2";
            public const string DESCR = "ItemPickType2";
        }
    }
}
