/*
 * Declares the column names of a stock-on-location view as constants, one static class per column
 * under Columns, with no view-level NAME. Five fields, BatchNumber, BatchNumber2, BestBeforeDate,
 * SSCC and QualityStatusCode, each come with a companion declared right after them whose class and
 * value add an _IsNull suffix. Each such pair is two separate columns. Nothing here holds logic or
 * state.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views {
    public static class TordeniaStockOverviewOnLocationDefinition {

        public static class Columns {
            public static class ProductCode {

                public const string NAME = "ProductCode";
            }

            public static class ProductDescription {

                public const string NAME = "ProductDescription";
            }

            public static class ItemTransactionalInfoKey {

                public const string NAME = "ItemTransactionalInfoKey";
            }

            public static class GTIN {

                public const string NAME = "GTIN";
            }

            public static class InventoryUom {

                public const string NAME = "InventoryUom";
            }

            public static class DefaultLocationCode {

                public const string NAME = "DefaultLocationCode";
            }

            public static class BatchNumber {

                public const string NAME = "BatchNumber";
            }

            /// <summary>
            /// This is the companion of BatchNumber, and its value is the base name plus "_IsNull".
            /// The same spelling repeats for BatchNumber2, BestBeforeDate, SSCC and
            /// QualityStatusCode, so a new pair of this kind would follow it.
            /// </summary>
            public static class BatchNumber_IsNull {

                public const string NAME = "BatchNumber_IsNull";
            }

            public static class BatchNumber2 {

                public const string NAME = "BatchNumber2";
            }

            public static class BatchNumber2_IsNull {

                public const string NAME = "BatchNumber2_IsNull";
            }

            public static class BestBeforeDate {

                public const string NAME = "BestBeforeDate";
            }

            public static class BestBeforeDate_IsNull {

                public const string NAME = "BestBeforeDate_IsNull";
            }

            public static class Quantity {

                public const string NAME = "Quantity";
            }

            public static class QuantityUom2 {

                public const string NAME = "QuantityUom2";
            }

            public static class Uom2 {

                public const string NAME = "Uom2";
            }

            /// <summary>
            /// MasterSSCC has no _IsNull companion, while SSCC directly below has one.
            /// </summary>
            public static class MasterSSCC {

                public const string NAME = "MasterSSCC";
            }

            public static class SSCC {

                public const string NAME = "SSCC";
            }

            public static class SSCC_IsNull {

                public const string NAME = "SSCC_IsNull";
            }

            /// <summary>
            /// Like MasterSSCC, MasterLUID has no _IsNull companion.
            /// </summary>
            public static class MasterLUID {

                public const string NAME = "MasterLUID";
            }

            public static class QualityStatusCode {

                public const string NAME = "QualityStatusCode";
            }

            public static class QualityStatusCode_IsNull {

                public const string NAME = "QualityStatusCode_IsNull";
            }

            /// <summary>
            /// Two key columns close the list: LogUnitIdentKey and InternalKey, each with a value
            /// equal to its class name.
            /// </summary>
            public static class LogUnitIdentKey {

                public const string NAME = "LogUnitIdentKey";
            }

            public static class InternalKey {

                public const string NAME = "InternalKey";
            }
        }
    }
}
