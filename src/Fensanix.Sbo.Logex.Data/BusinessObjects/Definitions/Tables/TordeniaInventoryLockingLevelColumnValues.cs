/*
 * Levels at which inventory can be locked: none, batch plus best-before date, detail, LUID or
 * quality. Each VALUE is a char, so a string field value must be converted before it is compared
 * with one.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaInventoryLockingLevelColumnValues
    {
        /// <summary>
        /// The caption "Batch+BBD" is abbreviated, and the code is "B" rather than the initial of
        /// the class name.
        /// </summary>
        public static class ItemBatchNumberBestBeforeDate
        {
            public const char VALUE = 'B';
            public const string DESCR = "Batch+BBD";
        }
        public static class ItemDetail
        {
            public const char VALUE = 'D';
            public const string DESCR = "Detail";

        }
        public static class ItemLUID
        {
            public const char VALUE = 'L';
            public const string DESCR = "LUID";
        }
        public static class ItemNoLocking
        {
            public const char VALUE = 'N';
            public const string DESCR = "No locking";
        }
        public static class ItemQuality
        {
            public const char VALUE = 'Q';
            public const string DESCR = "Quality";
        }
    }
}
