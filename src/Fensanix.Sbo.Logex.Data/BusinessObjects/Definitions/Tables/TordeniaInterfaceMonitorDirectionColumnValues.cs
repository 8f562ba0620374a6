/*
 * Direction codes for interface monitor entries: export, import, or mail report, each a one-letter
 * string VALUE with its caption. Here "E" means Export, while the status values use "E" for Error.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaInterfaceMonitorDirectionColumnValues
    {
        public static class Export
        {
            public const string VALUE = "E";
            public const string DESCR = "Export";
        }
        public static class Import
        {
            public const string VALUE = "I";
            public const string DESCR = "Import";
        }
        public static class MailReport
        {
            public const string VALUE = "M";
            public const string DESCR = "MailReport";
        }
    }
}
