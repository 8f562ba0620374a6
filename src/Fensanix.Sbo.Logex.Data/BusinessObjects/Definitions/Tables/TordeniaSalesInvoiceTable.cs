using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The Tordenia sales invoice table.
    /// </summary>
    public class TordeniaSalesInvoiceTable : SboSalesInvoiceTable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaSalesInvoiceTable"/> class.
        /// </summary>
        public TordeniaSalesInvoiceTable()
            : base()
        {
        }

        /// <summary>
        /// The columns.
        /// </summary>
        public new class Columns : SboSalesInvoiceTable.Columns
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="Columns"/> class.
            /// </summary>
            public Columns()
            {
            }

            /// <summary>
            /// The document due date AM/PM.
            /// </summary>
            public static class DocDueDateAMPM
            {
                /// <summary>
                /// Two characters are enough for "AM" or "PM"; the hour and minute are kept in
                /// separate number fields next to the date.
                /// </summary>
                public const string NAME = "U_TORDENIA_DDTA";
                public const string DESCR = "Due date - AM/PM";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 2;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// The document due date hour.
            /// </summary>
            public static class DocDueDateHour
            {
                /// <summary>
                /// Size 11 is the field width in the database, not the range of valid values;
                /// nothing in this class limits the hour.
                /// </summary>
                public const string NAME = "U_TORDENIA_DDTH";
                public const string DESCR = "Due date - hour";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 11;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// The document due date minute.
            /// </summary>
            public static class DocDueDateMinute
            {
                public const string NAME = "U_TORDENIA_DDTM";
                public const string DESCR = "Due date - minute";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 11;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Indicates whether the order is interfaced or not.
            /// </summary>
            /// <remarks>If an order is interfaced, the lines of it cannot be modified.</remarks>
            public static class IsInterfaced
            {
                /// <summary>
                /// The purchase order uses this same name and definition; both must stay the same.
                /// </summary>
                public const string NAME = "U_TORDENIA_INFC";
                public const string DESCR = "Is the order interfaced?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            
            /// <summary>
            /// Indicates whether the order is a sample order.
            /// </summary>
            public static class IsSampleOrder
            {
                public const string NAME = "U_TORDENIA_ISMP";
                public const string DESCR = "Is sample order?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// Tordenia pick list type.
            /// </summary>
            public static class PickListType
            {
                /// <summary>
                /// The size 50 and the linked table tie this field to Code in the pick list type
                /// table, so a value here has to be an existing pick list type code.
                /// </summary>
                public const string NAME = "U_TORDENIA_PLTY";
                public const string DESCR = "Tordenia pick list type";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                /// <summary>
                /// LINKED_TABLE takes the table name through the constant, so a rename of that
                /// table carries over here.
                /// </summary>
                public const string LINKED_TABLE = TordeniaPickListTypeTable.NAME;
            }

            /// <summary>
            /// The return date.
            /// </summary>
            public static class ReturnDate
            {
                public const string NAME = "U_TORDENIA_REDA";
                public const string DESCR = "Return date";
                public const SboFieldType TYPE = SboFieldType.Date;
            }

            /// <summary>
            /// The 3PL Period.
            /// </summary>
            public static class ThreePLPeriod
            {
                /// <summary>
                /// Date only; this field has no size or sub type.
                /// </summary>
                public const string NAME = "U_TORDENIA_3PLP";
                public const string DESCR = "3PL Period";
                public const SboFieldType TYPE = SboFieldType.Date;
            }
        }
    }
}
