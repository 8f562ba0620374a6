/*
 * Holds, as constants, the name of one database view and its seven columns, each read as
 * Columns.X.NAME. The columns pair a document entry and a due date with an item, its transactional
 * info key, a warehouse, an inventory quantity and a priority.
 */
namespace Fensanix.Sbo.Logex.Cydetix.ViewObjects.Definitions.Views
{
    public class TordeniaStockNeededForDynamicReplenishmentViewDefinitionFF
    {
        public const string NAME = "TORDENIA_STOCK_NEEDED_FOR_DYNAMIC_REPLENISHMENT_FF";
        public TordeniaStockNeededForDynamicReplenishmentViewDefinitionFF() { }

        public static class Columns
        {
            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            public static class DueDate
            {
                public const string NAME = "DueDate";
            }

            public static class InventoryQuantity
            {
                public const string NAME = "InventoryQuantity";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            /// <summary>
            /// Uses the same name string as ItemTransactionalInfoKey in the
            /// remove-from-dynamic-location view definition, where it is described as a reference
            /// to TORDENIA_ITRI.InternalKey.
            /// </summary>
            public static class ItemTransactionalInfoKey
            {
                public const string NAME = "ItemTransactionalInfoKey";
            }

            public static class TordeniaWhsCode
            {
                public const string NAME = "TordeniaWhsCode";
            }

            public static class Priority
            {
                public const string NAME = "Priority";
            }
        }
    }
}
