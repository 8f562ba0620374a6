/*
 * Collects the view name and the column names of the packing inventory view as string constants.
 * It declares NAME for the view but, unlike some siblings, no DESCR. Every column class name here
 * equals its string, including MasterLUID, which other definitions declare as a class named
 * MasterLuid with the same string.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    // ReSharper disable once InconsistentNaming
    public static class TordeniaPackingInventoryViewDefinition
    {
        // ReSharper disable once InconsistentNaming
        public const string NAME = "TORDENIA_PACKING_INVENTORY";

        /// <summary>
        /// The columns combine item data (ItemCode, ItemName, BatchNumber, BestBeforeDate, BarCode)
        /// with unit identifiers (LUID, SSCC and their Master forms) and with move and pick-list
        /// references.
        /// </summary>
        public static class Columns
        {
            public static class BarCode
            {
                public const string NAME = "BarCode";
            }

            public static class BatchNumber
            {
                public const string NAME = "BatchNumber";
            }

            public static class BestBeforeDate
            {
                public const string NAME = "BestBeforeDate";
            }

            public static class IsFullPallet
            {
                public const string NAME = "IsFullPallet";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            public static class ItemName
            {
                public const string NAME = "ItemName";
            }

            public static class ItemTransactionalInfoKey
            {
                public const string NAME = "ItemTransactionalInfoKey";
            }

            public static class LUID
            {
                public const string NAME = "LUID";
            }

            public static class LogisticCarrierCode
            {
                public const string NAME = "LogisticCarrierCode";
            }

            public static class MasterLUID
            {
                public const string NAME = "MasterLUID";
            }

            public static class MasterSSCC
            {
                public const string NAME = "MasterSSCC";
            }

            public static class MoveDocEntry
            {
                public const string NAME = "MoveDocEntry";
            }

            /// <summary>
            /// MoveDocEntry and MoveLineNum form a pair. PickListDocEntry has no line-number
            /// partner in this view, unlike in the packed-LUID view.
            /// </summary>
            public static class MoveLineNum
            {
                public const string NAME = "MoveLineNum";
            }

            public static class PickListDocEntry
            {
                public const string NAME = "PickListDocEntry";
            }

            public static class QualityStatus
            {
                public const string NAME = "QualityStatus";
            }

            public static class Quantity
            {
                public const string NAME = "Quantity";
            }

            public static class QuantityPerUom
            {
                public const string NAME = "QuantityPerUom";
            }

            /// <summary>
            /// Uom2 and QuantityUom2 are distinct columns, alongside Uom and QuantityPerUom. Using
            /// the wrong one still compiles, because all of them are plain strings.
            /// </summary>
            public static class QuantityUom2
            {
                public const string NAME = "QuantityUom2";
            }

            public static class SSCC
            {
                public const string NAME = "SSCC";
            }

            public static class StorLocCode
            {
                public const string NAME = "StorLocCode";
            }

            public static class Uom
            {
                public const string NAME = "Uom";
            }

            public static class Uom2
            {
                public const string NAME = "Uom2";
            }

            /// <summary>
            /// This view uses a column named simply Warehouse, rather than TordeniaWhsCode or
            /// TordeniaWarehouseCode.
            /// </summary>
            public static class Warehouse
            {
                public const string NAME = "Warehouse";
            }
        }
    }
}
