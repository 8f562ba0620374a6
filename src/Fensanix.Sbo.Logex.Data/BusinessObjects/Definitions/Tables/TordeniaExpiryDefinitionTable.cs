/*
 * Names and field types for the expiry definitions user table, plus a separate LOG_TABLE_NAME with
 * its own "@APMX_" prefix. Each definition has a Code and a Name, numeric Years, Months and Days,
 * and a one-character flag for expiring at the end of the month.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescrAttribute(typeof(SboUserTableMasterDataColumns))]
    public static class TordeniaExpiryDefinitionTable
    {
        public const string NAME = "@TORDENIA_EXDE";
        public const string DESCR = "Expiry definitions.";
        public const string LOG_TABLE_NAME = "@APMX_EXDE";

        public static class Columns
        {
            public static class Code
            {
                public const string NAME = "Code";
                public const string DESCR = "Expiry definition code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }

            /// <summary>
            /// Days, Months and Years are Numeric and declare no SIZE or SUB_TYPE, unlike
            /// ExpireAtEndOfMonth.
            /// </summary>
            public static class Days
            {
                public const string NAME = "U_TORDENIA_DAYS";
                public const string DESCR = "Days";
                public const SboFieldType TYPE = SboFieldType.Numeric;
            }

            /// <summary>
            /// The only column in this table that declares a DEFAULT_VALUE; the others declare
            /// none.
            /// </summary>
            public static class ExpireAtEndOfMonth
            {
                public const string NAME = "U_TORDENIA_ENDM";
                public const string DESCR = "Expire at the end of the month";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                /// <summary>
                /// A single character, which matches SIZE 1. It is the same "N" letter that the
                /// option value classes here use for No.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }

            public static class Months
            {
                public const string NAME = "U_TORDENIA_MONT";
                public const string DESCR = "Months";
                public const SboFieldType TYPE = SboFieldType.Numeric;
            }

            public static class Name
            {
                public const string NAME = "Name";
                public const string DESCR = "Expiry definition name";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }

            public static class Years
            {
                public const string NAME = "U_TORDENIA_YEAR";
                public const string DESCR = "Years";
                public const SboFieldType TYPE = SboFieldType.Numeric;
            }
        }
    }
}
