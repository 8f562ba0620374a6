/*
 * Gives the column names of a stock-allocation screen view as constants, one static class per
 * column nested in Columns, with no view-level name. The set pairs document keys (ObjType,
 * DocEntry, LineNum), business partner, item, warehouse and group with several quantity columns
 * and an ErrorMessage column.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views {
    public static class TordeniaStockAllocationScreenViewDefinition {

        public static class Columns {
            public static class ObjType {
                public const string NAME = "ObjType";
            }

            public static class DocEntry {
                public const string NAME = "DocEntry";
            }

            public static class LineNum {
                public const string NAME = "LineNum";
            }

            public static class CardCode {
                public const string NAME = "CardCode";
            }

            public static class CardName {
                public const string NAME = "CardName";
            }

            public static class ItemCode {
                public const string NAME = "ItemCode";
            }

            public static class SboWhsCode {
                public const string NAME = "SboWhsCode";
            }

            public static class GroupCode {
                public const string NAME = "GroupCode";
            }

            public static class OpenQuantity {
                public const string NAME = "OpenQuantity";
            }

            /// <summary>
            /// The class OpenQuantityNotAllocated maps to the shortened value
            /// "OpenQtyNotAllocated".
            /// </summary>
            public static class OpenQuantityNotAllocated {
                public const string NAME = "OpenQtyNotAllocated";
            }

            public static class InventoryQuantity {
                public const string NAME = "InventoryQuantity";
            }

            public static class AllocatedQuantity {
                public const string NAME = "AllocatedQuantity";
            }

            public static class FreeQuantity {
                public const string NAME = "FreeQuantity";
            }

            /// <summary>
            /// AllocatedQuantityOriginal and FreeQuantityOriginal are columns separate from
            /// AllocatedQuantity and FreeQuantity. Each quantity therefore exists in both a plain
            /// and an Original column.
            /// </summary>
            public static class AllocatedQuantityOriginal {
                public const string NAME = "AllocatedQuantityOriginal";
            }

            public static class FreeQuantityOriginal {
                public const string NAME = "FreeQuantityOriginal";
            }

            public static class ErrorMessage {
                public const string NAME = "ErrorMessage";
            }
        }
    }
}
