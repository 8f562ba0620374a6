/*
 * Lists the column names of a status-change traceability view as constants, one static class per
 * column under Columns, with no view-level NAME or DESCR. Several class names are longer than
 * their values or differ from them, so NAME is the only reliable text for the column.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views {
    public static class TordeniaStatusChangesDetailTraceabilityViewDefinition {

        public static class Columns {

            public static class DocEntry {

                public const string NAME = "DocEntry";
            }

            public static class SrcQualityStatus {

                public const string NAME = "SrcQualityStatus";
            }

            public static class DstQualityStatus {

                public const string NAME = "DstQualityStatus";
            }

            /// <summary>
            /// The long class name is stored as the abbreviated value "SrcLogUnitIdentKey".
            /// </summary>
            public static class SourceLogisticUnitIdentificationKey {

                public const string NAME = "SrcLogUnitIdentKey";
            }

            public static class Quantity {

                public const string NAME = "Quantity";
            }

            public static class Uom {

                public const string NAME = "Uom";
            }

            public static class Uom2 {

                public const string NAME = "Uom2";
            }

            /// <summary>
            /// This value is upper case with an underscore, "USER_CODE", unlike the mixed-case
            /// values around it, so its casing has to be matched exactly.
            /// </summary>
            public static class UserCode {

                public const string NAME = "USER_CODE";
            }

            /// <summary>
            /// Reason yields the value "ReasonName". Its free-text companion is declared next as
            /// its own column.
            /// </summary>
            public static class Reason {

                public const string NAME = "ReasonName";
            }

            public static class ReasonFreeText {

                public const string NAME = "ReasonFreeText";
            }

            public static class QuantityUom2 {

                public const string NAME = "QuantityUom2";
            }

            /// <summary>
            /// The numbering in the class names does not carry into the values: BatchNumber1 gives
            /// "BatchNumber" and BatchNumber2 gives "InternalBatchNumber".
            /// </summary>
            public static class BatchNumber1 {

                public const string NAME = "BatchNumber";
            }

            public static class BatchNumber2 {

                public const string NAME = "InternalBatchNumber";
            }

            public static class SSCC {

                public const string NAME = "SSCC";
            }

            public static class BestBeforeDate {

                public const string NAME = "BestBeforeDate";
            }

            /// <summary>
            /// Creation date and creation time are two separate columns, not one combined value.
            /// </summary>
            public static class CreateDate {

                public const string NAME = "CreateDate";
            }

            public static class CreateTime {

                public const string NAME = "CreateTime";
            }

            public static class QuantityPerUom {

                public const string NAME = "QuantityPerUom";
            }
        }
    }
}
