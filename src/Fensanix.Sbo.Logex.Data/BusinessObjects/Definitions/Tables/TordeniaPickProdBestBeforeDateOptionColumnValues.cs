/*
 * Three one-letter options for setting a production pick's best before date, per DESCR. "B" uses
 * the finished product's best before date plus shelf life, "D" the due date plus shelf life, and
 * "P" the pick date.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaPickProdBestBeforeDateOptionColumnValues
    {
        public static class BestBeforeDateFinishedProductAndShelfLife
        {
            public const string VALUE = "B";
            public const string DESCR = "Beste before date of finished product and shelf life";
        }

        public static class DueDateAndShelfLife
        {
            public const string VALUE = "D";
            public const string DESCR = "Due date and shelf life";
        }

        public static class PickDate
        {
            public const string VALUE = "P";
            public const string DESCR = "Pick date";
        }
    }
}
