/*
 * Maps readable names to DLN1 column names, covering both standard columns and the add-on's
 * U_TORDENIA_ user fields. U_TORDENIA_EX3P is the one field declared fully, with type, size,
 * subtype and default. The other U_TORDENIA_ columns (best before date, logistic unit key, quality
 * status, storage location) and all standard columns carry only a name.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// DLN1 is the standard line table for sales deliveries in SAP Business One; only the "U_TORDENIA_"
    /// columns are added by this add-on.
    /// </summary>
    public static class TordeniaSalesDeliveryNoteLineTable
    {
        public const string NAME = "DLN1";
        public const string DESCR = "Sales delivery note line";

        public static class Columns
        {
            /// <summary>
            /// BaseType, BaseEntry and BaseLine together point to the source document line that a
            /// delivery line was copied from in SAP Business One.
            /// </summary>
            public static class BaseEntry
            {
                public const string NAME = "BaseEntry";
            }
            public static class BaseLine
            {
                public const string NAME = "BaseLine";
            }
            public static class BaseType
            {
                public const string NAME = "BaseType";
            }
            public static class BestBeforeDate
            {
                public const string NAME = "U_TORDENIA_BBDT";
            }
            public static class CodeBars
            {
                public const string NAME = "CodeBars";
            }
            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            /// <summary>
            /// A single character defaulting to "N", so a line left at the default is included in
            /// the 3PL calculation.
            /// </summary>
            public static class ExcludeFromThreePLCalculation
            {
                public const string NAME = "U_TORDENIA_EX3P";
                public const string DESCR = "Exclude from 3PL calculation?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }
            /// <summary>
            /// The SAP column is spelled "Dscription", and NAME must keep that spelling.
            /// </summary>
            public static class ItemDescription 
            {
                public const string NAME = "Dscription";
            }
            public static class  LineNum
            {
                public const string NAME = "LineNum";
            }
            public static class LineStatus
            {
                public const string NAME = "LineStatus";
            }
            public static class LogisticUnitIdentificationKey
            {
                public const string NAME = "U_TORDENIA_LUID";
            }
            public static class ObjectType
            {
                public const string NAME = "ObjType";
            }
            /// <summary>
            /// OpenQty and OpenInvQty are separate columns; OpenInvQty is counted in the inventory
            /// unit of measure.
            /// </summary>
            public static class OpenInvQty 
            {
                public const string NAME = "OpenInvQty";
            }
            public static class OpenQty
            {
                public const string NAME = "OpenQty";
            }
            public static class QualityStatusCode
            {
                public const string NAME = "U_TORDENIA_QYSC";
            }
            public static class Quantity
            {
                public const string NAME = "Quantity";
            }
            /// <summary>
            /// NumPerMsr is the number of items per unit of measure: a Quantity of 5 with NumPerMsr
            /// 12 stands for 60 inventory units.
            /// </summary>
            public static class QuantityPerUom
            {
                public const string NAME = "NumPerMsr";
            }
            public static class StorageLocationCode
            {
                public const string NAME = "U_TORDENIA_LOCO";
            }
        }
    }
}
