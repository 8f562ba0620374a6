/*
 * Constants for a user table whose rows hold an operation type code and seven one-character
 * weekday columns. Unlike the box tables, its Columns class has no base class, even though the
 * class attribute names SboUserTableMasterDataColumns. Because of that, it declares its own Code
 * column. The file holds only constants and no logic.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// For internal use only
    /// </summary>
    /// <remarks>
    /// Cycle Count During Other Operations From Day Filter.
    /// </remarks>
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaCycleCountDuringOtherOperationsByDayFilterTable
    {
        public const string NAME = "@TORDENIA_COOF";
        public const string DESCR = "Fensanix Cycle count - other operations filter.";
        public const string LOG_TABLE_NAME = "@APMX_COOF";

        /// <summary>
        /// This is a plain class with no base, so only the columns listed inside it are reachable
        /// through it. OtherOperationType comes first and is the only non-static nested class. The
        /// rest appear in alphabetical order, so the weekdays are not in calendar order.
        /// </summary>
        public class Columns
        {
            /// <summary>
            /// For internal use only.
            /// </summary>
            public class OtherOperationType
            {
                public const string NAME = "U_OtherOperationType";
                public const string DESCR = "OtherOperationTypeForCycleCount";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                /// <summary>
                /// This is one character wide, the same as each weekday column.
                /// </summary>
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Code is declared here because Columns inherits nothing. Like the other Code
            /// definitions in this namespace, it gives no SUB_TYPE.
            /// </summary>
            public static class Code
            {
                public const string NAME = "Code";
                public const string DESCR = "Code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                /// <summary>
                /// Its size of 50 matches the Code columns of the user item group, pick type and
                /// warehouse tables, which name this constant LENGTH instead of SIZE.
                /// </summary>
                public const int SIZE = 50;
            }

            /// <summary>
            /// For internal use only.
            /// </summary>
            public static class Friday
            {
                /// <summary>
                /// Every weekday column follows this pattern: U_ plus the English day name, alpha
                /// type, one character and no sub-type. A row therefore carries seven separate
                /// one-character values, one per day.
                /// </summary>
                public const string NAME = "U_Friday";
                public const string DESCR = "Friday";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// For internal use only.
            /// </summary>
            public static class Monday
            {
                public const string NAME = "U_Monday";
                public const string DESCR = "Monday";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// For internal use only.
            /// </summary>
            public static class Saturday
            {
                public const string NAME = "U_Saturday";
                public const string DESCR = "Saturday";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// For internal use only.
            /// </summary>
            public static class Sunday
            {
                /// <summary>
                /// Sunday sits between Saturday and Thursday only because of the alphabetical
                /// ordering.
                /// </summary>
                public const string NAME = "U_Sunday";
                public const string DESCR = "Sunday";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// For internal use only.
            /// </summary>
            public static class Thursday
            {
                public const string NAME = "U_Thursday";
                public const string DESCR = "Thursday";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// For internal use only.
            /// </summary>
            public static class Tuesday
            {
                public const string NAME = "U_Tuesday";
                public const string DESCR = "Tuesday";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// For internal use only.
            /// </summary>
            public static class Wednesday
            {
                /// <summary>
                /// This is the last of the seven day columns. Adding or removing a day class
                /// changes which days a row of this table can hold.
                /// </summary>
                public const string NAME = "U_Wednesday";
                public const string DESCR = "Wednesday";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
        }
    }
}
