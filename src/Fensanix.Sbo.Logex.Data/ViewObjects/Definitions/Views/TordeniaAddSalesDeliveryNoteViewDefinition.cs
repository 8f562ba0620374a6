/*
 * Maps the TORDENIA_ADD_SALES_DELIVERY_NOTE view to C# constants. NAME and DESCR identify the
 * view, and each nested class under Columns holds one column name in its NAME constant. Code can
 * refer to Columns.ItemCode.NAME and the like instead of literal strings, so a renamed view column
 * changes in one place. Because the members are const, their values are copied into each calling
 * assembly at compile time, and callers must be rebuilt after a change.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaAddSalesDeliveryNoteViewDefinition
    {
        public const string NAME = "TORDENIA_ADD_SALES_DELIVERY_NOTE";
        public const string DESCR = "The Tordenia Add Sales Delivery Note";

        /// <summary>
        /// Each NAME string has to match the view's column name exactly. The nested class name is
        /// only the C# handle, and the compiler does not check that the two agree.
        /// </summary>
        public static class Columns
        {
            /// <summary>
            /// The view exposes two batch columns, BatchNumber1 and BatchNumber2, and no plain
            /// BatchNumber, unlike the free stock definitions in this namespace.
            /// </summary>
            public static class BatchNumber1
            {
                public const string NAME = "BatchNumber1";
            }

            public static class BatchNumber2
            {
                public const string NAME = "BatchNumber2";
            }

            public static class BestBeforeDate
            {
                public const string NAME = "BestBeforeDate";
            }

            public static class CardCode
            {
                public const string NAME = "CardCode";
            }

            public static class ComponentQuantity
            {
                public const string NAME = "ComponentQuantity";
            }

            public static class DLPLKey
            {
                public const string NAME = "DLPLKey";
            }

            public static class IsInventoryItem
            {
                public const string NAME = "IsInventoryItem";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            public static class ItemDescription
            {
                public const string NAME = "ItemDescription";
            }

            /// <summary>
            /// This view calls the key ItriKey, while other definitions here use
            /// ItemTransactionalInfoKey. The string must follow this view's own column.
            /// </summary>
            public static class ItriKey
            {
                public const string NAME = "ItriKey";
            }

            /// <summary>
            /// Other definitions name this key LUID. Here LogUnitIdentKey and MasterLUID are
            /// exposed as separate columns.
            /// </summary>
            public static class LogUnitIdentKey
            {
                public const string NAME = "LogUnitIdentKey";
            }

            public static class MasterLUID
            {
                public const string NAME = "MasterLUID";
            }

            /// <summary>
            /// MoveDocEntry and MoveLineNum form a document-entry and line-number pair. The three
            /// MoveTo columns that follow give the destination location code, Sbo warehouse and
            /// warehouse as separate fields.
            /// </summary>
            public static class MoveDocEntry
            {
                public const string NAME = "MoveDocEntry";
            }

            public static class MoveLineNum
            {
                public const string NAME = "MoveLineNum";
            }

            public static class MoveToLocationCode
            {
                public const string NAME = "MoveToLocationCode";
            }

            public static class MoveToSboWarehouse
            {
                public const string NAME = "MoveToSboWarehouse";
            }

            public static class MoveToWarehouse
            {
                public const string NAME = "MoveToWarehouse";
            }

            /// <summary>
            /// The same DocEntry and LineNum pairing repeats for pick list lines, sales shipping
            /// lines, sales delivery note lines and stock transfers. Read both halves of a pair
            /// together.
            /// </summary>
            public static class PickListLineDocEntry
            {
                public const string NAME = "PickListLineDocEntry";
            }

            public static class PickListLineLineNum
            {
                public const string NAME = "PickListLineLineNum";
            }

            public static class TordeniaSalesShippingDocEntry
            {
                public const string NAME = "TordeniaSalesShippingDocEntry";
            }

            public static class TordeniaSalesShippingLineNum
            {
                public const string NAME = "TordeniaSalesShippingLineNum";
            }

            public static class QualityStatusCode
            {
                public const string NAME = "QualityStatusCode";
            }

            public static class Quantity
            {
                public const string NAME = "Quantity";
            }

            /// <summary>
            /// Quantity has two companion columns, QuantityPerUom and QuantityUom2, kept as
            /// separate strings.
            /// </summary>
            public static class QuantityPerUom
            {
                public const string NAME = "QuantityPerUom";
            }

            public static class QuantityUom2
            {
                public const string NAME = "QuantityUom2";
            }

            public static class SalesDeliveryNoteLineDocEntry
            {
                public const string NAME = "SalesDeliveryNoteLineDocEntry";
            }

            public static class SalesDeliveryNoteLineLineNum
            {
                public const string NAME = "SalesDeliveryNoteLineLineNum";
            }

            public static class SalesDocEntry
            {
                public const string NAME = "SalesDocEntry";
            }

            /// <summary>
            /// SalesDocEntry, SalesDocLineVisOrder and SalesDocType each have a LogCar twin, so the
            /// view returns two variants of those values side by side. SalesDocLineNum has no such
            /// twin.
            /// </summary>
            public static class SalesDocEntryLogCar
            {
                public const string NAME = "SalesDocEntryLogCar";
            }

            public static class SalesDocLineNum
            {
                public const string NAME = "SalesDocLineNum";
            }

            public static class SalesDocLineVisOrder
            {
                public const string NAME = "SalesDocLineVisOrder";
            }

            public static class SalesDocLineVisOrderLogCar
            {
                public const string NAME = "SalesDocLineVisOrderLogCar";
            }

            public static class SalesDocType
            {
                public const string NAME = "SalesDocType";
            }

            public static class SalesDocTypeLogCar
            {
                public const string NAME = "SalesDocTypeLogCar";
            }

            /// <summary>
            /// The SalesItem-prefixed columns are separate from ItemCode, ItemDescription and
            /// Quantity above. SalesItemItemCode and SalesItemLineNum use the same names as in the
            /// component sales item view.
            /// </summary>
            public static class SalesItemItemCode
            {
                public const string NAME = "SalesItemItemCode";
            }

            public static class SalesItemItemDescription
            {
                public const string NAME = "SalesItemItemDescription";
            }

            public static class SalesItemLineNum
            {
                public const string NAME = "SalesItemLineNum";
            }

            public static class SalesItemQuantity
            {
                public const string NAME = "SalesItemQuantity";
            }

            public static class SalesItemSboWhsCode
            {
                public const string NAME = "SalesItemSboWhsCode";
            }

            public static class SalesItemTreeType
            {
                public const string NAME = "SalesItemTreeType";
            }

            /// <summary>
            /// SboWhsCode sits beside SalesItemSboWhsCode and MoveToSboWarehouse, giving three
            /// separate Sbo warehouse columns in one row.
            /// </summary>
            public static class SboWhsCode
            {
                public const string NAME = "SboWhsCode";
            }

            public static class StockTransferDocEntry
            {
                public const string NAME = "StockTransferDocEntry";
            }

            public static class StockTransferLineNum
            {
                public const string NAME = "StockTransferLineNum";
            }

            public static class StorLocCode
            {
                public const string NAME = "StorLocCode";
            }

            public static class UnitPrice
            {
                public const string NAME = "UnitPrice";
            }

            public static class Uom
            {
                public const string NAME = "Uom";
            }
        }
    }
}
