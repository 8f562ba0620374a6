/*
 * Processing state codes for interface monitor entries. They repeat the status codes "E", "N" and
 * "P" with the same captions, and add "R" for reprocessing, which has no counterpart in the status
 * value set.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaInterfaceMonitorProcessTypeColumnValues
    {
        public static class Error
        {
            public const string VALUE = "E";
            public const string DESCR = "Error";
        }
        public static class New
        {
            public const string VALUE = "N";
            public const string DESCR = "New";
        }
        public static class Processed
        {
            public const string VALUE = "P";
            public const string DESCR = "Processed";
        }
        public static class Reprocessing
        {
            public const string VALUE = "R";
            public const string DESCR = "Reprocessing";
        }
    }
}
