/*
 * Collects constant names and field metadata for the production order line table "WOR1", so other
 * code can name its columns without repeating string literals. Columns that carry only a NAME are
 * the table's own columns. The "U_TORDENIA_" columns also carry a description, field type, size,
 * subtype and sometimes a default value, which is what a user-defined field definition needs. The
 * six batch attribute classes add nothing of their own and take all their constants from the
 * shared document line column types. ViewColumns holds the alias under which a line column appears
 * in a view.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;


namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables {
    public class TordeniaProductionOrderLineTable {

        /// <summary>
        /// Table name that every column constant below belongs to; ViewColumns reuses it as a
        /// prefix.
        /// </summary>
        public const string NAME = "WOR1";

        public class Columns {

            /// <summary>
            /// These code and value pairs 1 to 3 are empty subclasses, so every member is inherited
            /// from TordeniaDocumentLineColumns. A change to those base definitions changes these
            /// columns here and on any other line table that derives from the same base.
            /// </summary>
            public class BatchAttributeCode1 : TordeniaDocumentLineColumns.BatchAttributeCode1 {}

            public class BatchAttributeValue1 : TordeniaDocumentLineColumns.BatchAttributeValue1 {}

            public class BatchAttributeCode2 : TordeniaDocumentLineColumns.BatchAttributeCode2 {}

            public class BatchAttributeValue2 : TordeniaDocumentLineColumns.BatchAttributeValue2 {}

            public class BatchAttributeCode3 : TordeniaDocumentLineColumns.BatchAttributeCode3 {}

            public class BatchAttributeValue3 : TordeniaDocumentLineColumns.BatchAttributeValue3 {}

            /// <summary>
            /// Single-character Alpha field defaulting to "N". HasToBeLinedUp, Optional,
            /// OrderStartCondition and WeighingNeeded follow the same pattern.
            /// </summary>
            public static class AllowToPickForLineUp {
                public const string NAME = "U_TORDENIA_APLU";
                public const string DESCR = "Allow to pick for line up?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// Name-only classes like this one describe existing columns, so they carry no type,
            /// size or default.
            /// </summary>
            public static class BaseQuantity {
                public const string NAME = "BaseQty";
            }

            /// <summary>
            /// Memo field capped at 2000 characters, with no default value.
            /// </summary>
            public static class BatchesToPick {
                public const string NAME = "U_TORDENIA_BTPK";
                public const string DESCR = "Batch(es) to pick";
                public const SboFieldType TYPE = SboFieldType.Memo;
                public const int SIZE = 2000;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// One-character option whose default is "D" rather than the "N" used by the flag
            /// fields.
            /// </summary>
            public static class BestBeforeDateOption {
                public const string NAME = "U_TORDENIA_BBDO";
                public const string DESCR = "Best before date option";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "D";
            }

            public static class DocEntry {
                public const string NAME = "DocEntry";
            }

            public static class HasToBeLinedUp {
                public const string NAME = "U_TORDENIA_HBLU";
                public const string DESCR = "Has to be lined up?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            public static class IssueType {
                public const string NAME = "IssueType";
            }

            public static class IssuedQuantity {
                public const string NAME = "IssuedQty";
            }

            public static class ItemCode {
                public const string NAME = "ItemCode";
            }

            public static class ItemType {
                public const string NAME = "ItemType";
            }

            public static class LineNum {
                public const string NAME = "LineNum";
            }

            public static class Optional {
                public const string NAME = "U_TORDENIA_OPTI";
                public const string DESCR = "Is the item optional?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            public static class OrderStartCondition {
                /// <summary>
                /// Its suffix is longer than the four-letter suffixes the other user-defined fields
                /// use, so the full string must be matched exactly.
                /// </summary>
                public const string NAME = "U_TORDENIA_OWORSTARTCOND";
                public const string DESCR = "Prod. order start condition";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            public static class PlannedQuantity {
                public const string NAME = "PlannedQty";
            }

            /// <summary>
            /// Float field with the Quantity subtype, and SIZE set explicitly to 0.
            /// </summary>
            public static class QuantityPicked {
                public const string NAME = "U_TORDENIA_QTYP";
                public const string DESCR = "Quantity Picked";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
            }

            /// <summary>
            /// Declares no SIZE and no DEFAULT_VALUE. Code that reads those constants by name, as
            /// it can for the other user-defined fields, will not compile against this class.
            /// </summary>
            public static class QuantityTolerancePercentage {
                public const string NAME = "U_TORDENIA_QTYTOLPCT";
                public const string DESCR = "Qty tolerance %";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Percentage;
            }

            public static class Warehouse {
                public const string NAME = "wareHouse";
            }

            /// <summary>
            /// Numeric field of size 10, unlike QuantityPicked, which stores a quantity as a Float.
            /// </summary>
            public static class WeighOrderBatchQuantity {
                public const string NAME = "U_TORDENIA_WOBQ";
                public const string DESCR = "Weigh order batch quantity";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 10;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class WeighingNeeded {
                public const string NAME = "U_TORDENIA_WENE";
                public const string DESCR = "Weighing needed?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
        }

        /// <summary>
        /// Names that columns take in a view rather than in the table itself.
        /// </summary>
        public static class ViewColumns {
            public static class LinePlannedQuantity {
                /// <summary>
                /// The table name joined to a column name with an underscore: "WOR1" and
                /// "PlannedQty" give "WOR1_PlannedQty".
                /// </summary>
                public const string NAME = "WOR1_PlannedQty";
            }

        }

    }

}
