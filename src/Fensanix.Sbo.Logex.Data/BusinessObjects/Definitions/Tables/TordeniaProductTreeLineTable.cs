/*
 * Defines the user-defined fields that extend the product tree line table, as static classes of
 * constants nested in a Columns class that derives from the base table's Columns. Each field class
 * gives the database name with the U_ prefix, a description and a field type, and most also give a
 * size, subtype and default value. The six batch attribute classes declare no constants of their
 * own and get them by inheriting from the matching document line column classes, so changing those
 * changes this table's definitions too.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables {
    /// <summary>
    /// Extends the base product tree line table type so that it also exposes the fields defined
    /// below.
    /// </summary>
    public class TordeniaProductTreeLineTable : SboProductTreeLineTable {

        /// <summary>
        /// Because this derives from the base Columns, the base table's column definitions can also
        /// be reached through this nested type.
        /// </summary>
        public class Columns : SboProductTreeLineTable.Columns {
            /// <summary>
            /// Left empty because every field definition below is either a static class or inherits
            /// its members, so nothing depends on instance state.
            /// </summary>
            public Columns() {

            }


            /// <summary>
            /// Declares nothing new: it reuses the document line definition under this table's
            /// Columns, so both tables share one source for these values.
            /// </summary>
            public class BatchAttributeCode1 : TordeniaDocumentLineColumns.BatchAttributeCode1 { public BatchAttributeCode1() { } }

            public class BatchAttributeValue1 : TordeniaDocumentLineColumns.BatchAttributeValue1 { public BatchAttributeValue1() { } }

            public class BatchAttributeCode2 : TordeniaDocumentLineColumns.BatchAttributeCode2 { public BatchAttributeCode2() { } }

            public class BatchAttributeValue2 : TordeniaDocumentLineColumns.BatchAttributeValue2 { public BatchAttributeValue2() { } }

            public class BatchAttributeCode3 : TordeniaDocumentLineColumns.BatchAttributeCode3 { public BatchAttributeCode3() { } }

            public class BatchAttributeValue3 : TordeniaDocumentLineColumns.BatchAttributeValue3 { public BatchAttributeValue3() { } }

            /// <summary>
            /// Like the other one-character Alpha flags here, it defaults to "N". Six field classes
            /// in this file follow that pattern.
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
            /// A one-character Alpha field like the flags, but its default is "D" rather than "N",
            /// so it holds an option code rather than a yes/no value.
            /// </summary>
            public static class BestBeforeDateOption {
                public const string NAME = "U_TORDENIA_BBDO";
                public const string DESCR = "Best before date option";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "D";
            }

            public static class HasToBeLinedUp {
                public const string NAME = "U_TORDENIA_HBLU";
                public const string DESCR = "Has to be lined up?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            public static class IsBaseComponent {
                public const string NAME = "U_TORDENIA_BCMP";
                public const string DESCR = "Is base component?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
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
                /// Its name is longer than the other field names in this file, although it is still
                /// a one-character Alpha field that defaults to "N".
                /// </summary>
                public const string NAME = "U_TORDENIA_OWORSTARTCOND";
                public const string DESCR = "Prod. order start condition";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// Declares no SIZE and no DEFAULT_VALUE, so only the name, description, Float type and
            /// Percentage subtype can be read from it.
            /// </summary>
            public static class QuantityTolerancePercentage {
                public const string NAME = "U_TORDENIA_QTYTOLPCT";
                public const string DESCR = "Qty tolerance %";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Percentage;
            }

            /// <summary>
            /// A Numeric field of size 10 with no DEFAULT_VALUE, unlike the Alpha flags around it.
            /// </summary>
            public static class WeighOrderBatchQuantity {
                public const string NAME = "U_TORDENIA_WOBQ";
                public const string DESCR = "Weigh order batch quantity";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 10;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Follows the same one-character Alpha pattern with a default of "N".
            /// </summary>
            public static class WeighingNeeded {
                public const string NAME = "U_TORDENIA_WENE";
                public const string DESCR = "Weighing needed?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
        }
    }
}
