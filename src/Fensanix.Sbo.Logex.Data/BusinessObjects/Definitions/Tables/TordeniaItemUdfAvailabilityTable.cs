/*
 * Describes TORDENIA_ITUL, a table that records, per item and user-defined field, in which
 * processes that field is shown: reception, put away, cycle count, ad hoc moves and picking. Each
 * process flag is a one-character column defaulting to "N". Rows inherit the internal key columns.
 * A unique index on ItemCode plus UDFName allows only one row per item and field name.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Inherits the internal key columns, whose descriptions come from
    /// TordeniaDataInternalKeyColumnsV2Table.Columns.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaItemUdfAvailabilityTable
    {
        /// <summary>
        /// TableDefXml is built from this constant and DESCR by concatenation, so changing either
        /// one changes the XML too.
        /// </summary>
        public const string NAME = "TORDENIA_ITUL";
        public const string DESCR = "Item UDF availability list";
        /// <summary>
        /// The unique index means the database rejects a second row with the same ItemCode and
        /// UDFName. Column names, lengths and defaults are still literals here and must match the
        /// Columns constants by hand.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"" + NAME + "\" objectName=\"TordeniaItemUdfAvailability\" descr=\"" + DESCR + "\"><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=\"ItemCode\" type=\"NVARCHAR\" length=\"50\" propertyName=\"ItemCode\" descr=\"Item code. Reference to OITM.ItemCode\" /><columnDef name=\"UDFName\" type=\"NVARCHAR\" length=\"50\" propertyName=\"UDFName\" descr=\"User-defined field name\" /><columnDef name=\"Reception\" type=\"NVARCHAR\" length=\"1\" default=\"N\" propertyName=\"Reception\" descr=\"Show User-defined field type for Reception\" /><columnDef name=\"PutAway\" type=\"NVARCHAR\" length=\"1\" default=\"N\" propertyName=\"PutAway\" descr=\"Show User-defined field for Put Away\" /><columnDef name=\"CycleCount\" type=\"NVARCHAR\" length=\"1\" default=\"N\" propertyName=\"CycleCount\" descr=\"Show User-defined field for Cycle Count\" /><columnDef name=\"AdHocMoves\" type=\"NVARCHAR\" length=\"1\" default=\"N\" propertyName=\"AdHocMoves\" descr=\"Show User-defined field for Ad hoc Moves\" /><columnDef name=\"Picking\" type=\"NVARCHAR\" length=\"1\" default=\"N\" propertyName=\"Picking\" descr=\"Show User-defined field for Picking\" /><index unique=\"true\"><column name=\"ItemCode\" /><column name=\"UDFName\" /></index></TableDefXml>";

        /// <summary>
        /// Names the same base as the XML inherits element, as a Type.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            /// <summary>
            /// Forms the unique key together with UDFName. Both columns are limited to 50
            /// characters.
            /// </summary>
            public class ItemCode
            {
                public const string NAME = "ItemCode";
                public const string DESCR = "Item code. Reference to OITM.ItemCode";
                public const int LENGTH = 50;
            }

            public class UDFName
            {
                public const string NAME = "UDFName";
                public const string DESCR = "User-defined field name";
                public const int LENGTH = 50;
            }

            /// <summary>
            /// This flag and the four that follow share one shape: NVARCHAR(1), non-nullable,
            /// DEFAULT_VALUE "N" matching the XML default. A new row therefore shows the field in
            /// no process until a flag is set.
            /// </summary>
            public class Reception
            {
                public const string NAME = "Reception";
                public const string DESCR = "Show User-defined field type for Reception";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }

            public class PutAway
            {
                public const string NAME = "PutAway";
                public const string DESCR = "Show User-defined field for Put Away";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }

            public class CycleCount
            {
                public const string NAME = "CycleCount";
                public const string DESCR = "Show User-defined field for Cycle Count";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }

            public class AdHocMoves
            {
                public const string NAME = "AdHocMoves";
                public const string DESCR = "Show User-defined field for Ad hoc Moves";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }

            public class Picking
            {
                public const string NAME = "Picking";
                public const string DESCR = "Show User-defined field for Picking";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
        }
    }
}
