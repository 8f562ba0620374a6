/*
 * Defines the column names of a stock-selection view as constants, one static class per column
 * under Columns, with no view-level name. The columns fall into three groups. The first is
 * identity fields: ItriKey, item, two batches, LUID, SSCC and location. The second is quantities
 * in two units of measure, each with a matching QuantityToAdjust column. The third is Locked and
 * Free quantity pairs at four levels. The class names here match their values one for one.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views {
    public static class TordeniaStockSelectionViewDefinition {
        
        public static class Columns {
            public static class ItriKey {

                public const string NAME = "ItriKey";
            }

            public static class ItemCode {

                public const string NAME = "ItemCode";
            }

            public static class ItemName {

                public const string NAME = "ItemName";
            }

            public static class Batch {

                public const string NAME = "Batch";
            }

            /// <summary>
            /// Batch2 and the other "2"-suffixed names are columns separate from their unsuffixed
            /// partners.
            /// </summary>
            public static class Batch2 {

                public const string NAME = "Batch2";
            }

            public static class LUID {

                public const string NAME = "LUID";
            }

            public static class SSCC {

                public const string NAME = "SSCC";
            }

            public static class Location {

                public const string NAME = "Location";
            }

            public static class Quantity {

                public const string NAME = "Quantity";
            }

            public static class Uom {

                public const string NAME = "Uom";
            }

            /// <summary>
            /// Quantity2 and Uom2 pair the same way Quantity and Uom do, giving a second quantity
            /// with its own unit.
            /// </summary>
            public static class Quantity2 {

                public const string NAME = "Quantity2";
            }

            public static class Uom2 {

                public const string NAME = "Uom2";
            }

            /// <summary>
            /// QuantityToAdjust and QuantityToAdjust2 line up by suffix with Quantity and
            /// Quantity2, one adjust column for each unit.
            /// </summary>
            public static class QuantityToAdjust {

                public const string NAME = "QuantityToAdjust";
            }

            public static class QuantityToAdjust2 {

                public const string NAME = "QuantityToAdjust2";
            }

            /// <summary>
            /// The class and its value both keep the short form "BBD".
            /// </summary>
            public static class BBD {

                public const string NAME = "BBD";
            }

            public static class QualityStatus {

                public const string NAME = "QualityStatus";
            }

            /// <summary>
            /// Locked and free quantities come in four pairs, named by the suffixes Item, Batch,
            /// LUID and Detail. In each pair the Locked column is followed by its Free column.
            /// </summary>
            public static class LockedQuantityItem {

                public const string NAME = "LockedQuantityItem";
            }

            public static class FreeQuantityItem {

                public const string NAME = "FreeQuantityItem";
            }

            public static class LockedQuantityBatch {

                public const string NAME = "LockedQuantityBatch";
            }

            public static class FreeQuantityBatch {

                public const string NAME = "FreeQuantityBatch";
            }

            public static class LockedQuantityLUID {

                public const string NAME = "LockedQuantityLUID";
            }

            public static class FreeQuantityLUID {

                public const string NAME = "FreeQuantityLUID";
            }

            public static class LockedQuantityDetail {

                public const string NAME = "LockedQuantityDetail";
            }

            public static class FreeQuantityDetail {

                public const string NAME = "FreeQuantityDetail";
            }
        }
    }
}
