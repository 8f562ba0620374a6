/*
 * Extends the purchase order line table "POR1" with U_TORDENIA_* user fields. Columns inherits
 * SboPurchaseOrderLineTable.Columns, so the standard POR1 columns stay reachable through the same
 * type while the nested classes add the extra ones. Some entries define only NAME; others also
 * give DESCR, TYPE, SIZE and SUB_TYPE, and only those can supply a full field definition.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaPurchaseOrderLineTable
    {
        public const string NAME = "POR1";
        /// <summary>
        /// Columns is an instantiable class with an empty public constructor so that it can derive
        /// from the base Columns class. Its nested classes are still reached through the type and
        /// need no instance.
        /// </summary>
        public class Columns : SboPurchaseOrderLineTable.Columns
        {
            public Columns()
            {
            }

            /// <summary>
            /// Base entry, line and type come from TordeniaDocumentLineColumns, so their name, type and
            /// size stay the same as on the other document lines that use that class.
            /// </summary>
            public class TordeniaBaseEntry : TordeniaDocumentLineColumns.TordeniaBaseEntry
            {
            }

            public class TordeniaBaseLine : TordeniaDocumentLineColumns.TordeniaBaseLine
            {
            }

            public class TordeniaBaseType : TordeniaDocumentLineColumns.TordeniaBaseType
            {
            }

            /// <summary>
            /// BestBeforeDate, TordeniaBatchNumber and TordeniaBatchNumber2 carry only NAME, so no
            /// TYPE, SIZE or DESCR for them can be taken from this class. U_TORDENIA_BBDT and
            /// U_TORDENIA_BATC are the same stored names used on the stock transfer line.
            /// </summary>
            public static class BestBeforeDate
            {
                public const string NAME = "U_TORDENIA_BBDT";
            }

            /// <summary>
            /// The Float quantity fields here set SIZE 0 together with the Quantity sub-type, while
            /// the Alpha and Memo fields give an explicit length.
            /// </summary>
            public static class InputQuantity
            {
                public const string NAME = "U_TORDENIA_IQTY";
                public const string DESCR = "The input quantity";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
            }

            public static class TordeniaBatchNumber
            {
                public const string NAME = "U_TORDENIA_BATC";
            }

            /// <summary>
            /// The second batch number is a separate column from U_TORDENIA_BATC; the two must not be
            /// mixed up.
            /// </summary>
            public static class TordeniaBatchNumber2
            {
                public const string NAME = "U_TORDENIA_BAT2";
            }

            /// <summary>
            /// Despite its name, TordeniaQuantityUOM2 is a Memo of 254 characters, not a Float like
            /// QuantityUOM2 below. Their stored names differ only in "PQY2" versus "QTY2", so they
            /// must not be swapped.
            /// </summary>
            public static class TordeniaQuantityUOM2
            {
                public const string NAME = "U_TORDENIA_PQY2";
                public const string DESCR = "The tordenia quantity uom2";
                public const SboFieldType TYPE = SboFieldType.Memo;
                public const int SIZE = 254;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Defines NAME and DESCR but no TYPE, SIZE or SUB_TYPE.
            /// </summary>
            public static class TordeniaSerialNumber
            {
                public const string NAME = "U_TORDENIA_SENU";
                public const string DESCR = "TORDENIA Serial number";
            }

            public static class QuantityUOM2
            {
                public const string NAME = "U_TORDENIA_QTY2";
                public const string DESCR = "The quantity uom 2";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
            }

            public static class SupplierLineRef
            {
                public const string NAME = "U_TORDENIA_SULR";
                public const string DESCR = "Supplier line ref.";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 40;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class Uom2
            {
                public const string NAME = "U_TORDENIA_UOM2";
                public const string DESCR = "Uom 2";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 8;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
        }
    }
}
