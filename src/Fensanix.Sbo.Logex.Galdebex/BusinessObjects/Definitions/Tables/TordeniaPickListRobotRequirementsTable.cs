/*
 * Holds, as compile-time constants, the table name, description and log table name of the pick
 * list robot requirements user table, plus the name, description, type, size and subtype of each
 * of its user columns. Nothing here runs; other code reads values such as Columns.Monday.NAME. The
 * seven weekday columns share one shape (Alpha, size 1, no subtype) and differ only in name and
 * description. The warehouse column is the only longer one. The same values appear again as
 * attribute literals on the TordeniaPickListRobotRequirements business object.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Galdebex.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The attribute receives the same base type that Columns inherits below.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaPickListRobotRequirementsTable
    {
        /// <summary>Holds Name for Pick List Robot Requirements table.</summary>
        public const string NAME = "@TORDENIA_PAR_PRRQ";

        /// <summary>The table description.</summary>
        public const string DESCR = "Fensanix pick list robot - requirements.";

        /// <summary>The table's log table name.</summary>
        public const string LOG_TABLE_NAME = "@APMX_PAR_PRRQ";

        /// <summary>
        /// Standard master data columns come from SboUserTableMasterDataColumns; only the user
        /// fields are declared here.
        /// </summary>
        public class Columns : SboUserTableMasterDataColumns
        {
            /// <summary>
            /// Each nested class repeats the name, type and size of one user field, so changing a
            /// column means editing both files.
            /// </summary>
            public static class Friday
            {
                /// <summary>
                /// NAME carries the U_ prefix of a user field, while DESCR is the bare weekday
                /// name.
                /// </summary>
                public const string NAME = "U_Friday";
                public const string DESCR = "Friday";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                /// <summary>
                /// Size 1 holds a single-character flag for one weekday.
                /// </summary>
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            /// <summary>
            /// Monday repeats Friday's Alpha, size 1, no-subtype shape. The nested classes are
            /// ordered alphabetically by name, not by weekday, which places TordeniaWhsCode between
            /// Monday and Saturday.
            /// </summary>
            public static class Monday
            {
                public const string NAME = "U_Monday";
                public const string DESCR = "Monday";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            public static class TordeniaWhsCode
            {
                public const string NAME = "U_TordeniaWhsCode";
                /// <summary>
                /// This is the only column whose DESCR is not just its NAME without the U_ prefix.
                /// </summary>
                public const string DESCR = "PDMX Warehouse (store)";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                /// <summary>
                /// Same 50-character size as the TordeniaWhsCode attribute on the business object.
                /// </summary>
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            public static class Saturday
            {
                public const string NAME = "U_Saturday";
                public const string DESCR = "Saturday";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            public static class Sunday
            {
                public const string NAME = "U_Sunday";
                public const string DESCR = "Sunday";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            public static class Thursday
            {
                public const string NAME = "U_Thursday";
                public const string DESCR = "Thursday";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            public static class Tuesday
            {
                public const string NAME = "U_Tuesday";
                public const string DESCR = "Tuesday";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            public static class Wednesday
            {
                /// <summary>
                /// Wednesday ends the alphabetical list. The business object declares its
                /// properties in this same order, with Code added last.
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
