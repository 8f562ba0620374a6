/*
 * Status codes for interface monitor entries: new, processed or error, as one-letter strings. The
 * process-type values reuse these three letters with identical captions.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaInterfaceMonitorStatusColumnValues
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
    }
}
