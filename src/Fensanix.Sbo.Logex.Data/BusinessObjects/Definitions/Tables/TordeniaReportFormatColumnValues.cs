/*
 * Four one-letter report format codes that do not follow initials: Coresuite is "S", Crystal
 * Reports "C", Crystal Reports by SAP "X", and "U" marks an unknown format.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaReportFormatColumnValues
    {
        public static class Coresuite
        {
            public const string VALUE = "S";
            public const string DESCR = "Coresuite";
        }

        public static class CrystalReports
        {
            public const string VALUE = "C";
            public const string DESCR = "Crystal Reports";
        }

        public static class CrystalReportsBySAP
        {
            public const string VALUE = "X";
            public const string DESCR = "Crystal Reports by SAP";
        }

        /// <summary>
        /// Unknown has its own stored code rather than an empty value.
        /// </summary>
        public static class Unknown
        {
            public const string VALUE = "U";
            public const string DESCR = "Unknown";
        }

    }
}
