/*
 * Adds due-time, flag, pick list type and return date columns to SboSalesOrderTable's definition.
 * The Columns class hides and derives from the base one, so Columns gives access to both the
 * inherited fields and these. Each added class bundles name, description and type as constants,
 * and most also give a width and subtype.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public class TordeniaSalesOrderTable : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboSalesOrderTable
    {

        #region Public Properties       

        /// <summary>
        /// Inherits Columns to Add
        /// </summary>
        public new class Columns : Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboSalesOrderTable.Columns
        {
            public static class DocDueDateAMPM
            {
                public const string NAME = "U_TORDENIA_DDTA";
                public const string DESCR = "Due date - AM/PM";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                /// <summary>
                /// Width 2 holds a two-character marker such as "AM" or "PM", matching the
                /// description.
                /// </summary>
                public const int SIZE = 2;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

            }
            /// <summary>
            /// Hour and minute are stored as separate Numeric fields of SIZE 11 beside the AM/PM
            /// text, so the due time is spread over three columns.
            /// </summary>
            public static class DocDueDateHour
            {
                public const string NAME = "U_TORDENIA_DDTH";
                public const string DESCR = "Due date - hour";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 11;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            public static class DocDueDateMinute
            {
                public const string NAME = "U_TORDENIA_DDTM";
                public const string DESCR = "Due date - minute";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 11;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            public static class IsInterfaced
            {
                public const string NAME = "U_TORDENIA_INFC";
                public const string DESCR = "Is the order interfaced?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                /// <summary>
                /// One-character flag; the default "N" fits SIZE 1, as with IsSampleOrder below.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }
            public static class IsSampleOrder
            {
                public const string NAME = "U_TORDENIA_ISMP";
                public const string DESCR = "Is sample order?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            public static class PickListType
            {
		        public const string NAME = "U_TORDENIA_PLTY";
		        public const string DESCR = "Tordenia pick list type";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string LINKED_TABLE = "@TORDENIA_PLTY";
	        }
            public static class ReturnDate
            {
                public const string NAME = "U_TORDENIA_REDA";
                public const string DESCR = "Return date";
                /// <summary>
                /// Date field declared without SIZE or SUB_TYPE.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Date;
            }

        } // Columns.

        #endregion
    } // Table.
} // Namespace.
