/*
 * Four char codes for pick operations. Picking holds 'P', while Packing uses 'A' and Print uses
 * 'R'; the DESCR "pRint" capitalises the stored letter.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaPickOperationTypeColumnValues
    {
        public static class Packing
        {
            public const char VALUE = 'A';
            public const string DESCR = "Packing";
        }

        public static class Picking
        {
            public const char VALUE = 'P';
            public const string DESCR = "Picking";
        }

        public static class Print
        {
            public const char VALUE = 'R';
            public const string DESCR = "pRint";
        }
        /// <summary>
        /// 'S' marks skipping the first location in ad hoc picking.
        /// </summary>
        public static class SkipFirstLocationAdHocPicking
        {
            public const char VALUE = 'S';
            public const string DESCR = "Skip First Location Ad Hoc Picking";
        }
    }
}
