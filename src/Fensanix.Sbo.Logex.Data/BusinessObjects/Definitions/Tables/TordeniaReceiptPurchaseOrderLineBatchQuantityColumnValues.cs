/*
 * Declares TordeniaRemainingQuantityByDefaultColumnValues, whose name differs from the file's.
 * Besides "Y" and "N" it has "C", meaning the company default applies, so a test for "Y" alone
 * treats "C" as no.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaRemainingQuantityByDefaultColumnValues
    {
        public static class CompanyDefault
        {
            public const string VALUE = "C";
            public const string DESCR = "Company default";
        }

        public static class No
        {
            public const string VALUE = "N";
            public const string DESCR = "No";
        }

        public static class Yes
        {
            public const string VALUE = "Y";
            public const string DESCR = "Yes";
        }

    }
}
