/*
 * Names the TORDENIA_BEAS_RESERVATIONS_FOR_PARTIAL_MOVE view and, under Columns, each of its
 * column names as a NAME constant, so code reading the view avoids literal strings. There is no
 * DESCR constant. Since these are const values, a compiled caller keeps the old string until it is
 * rebuilt.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaBeasReservationsForPartialMoveViewDefinition
    {
        public const string NAME = "TORDENIA_BEAS_RESERVATIONS_FOR_PARTIAL_MOVE";
        public static class Columns
        {
            /// <summary>
            /// BaseEntry, BaseLine and BaseType are three separate columns for the base document
            /// reference.
            /// </summary>
            public static class BaseEntry
            {
                public const string NAME="BaseEntry";
            }
            public static class BaseLine
            {
                public const string NAME="BaseLine";
            }
            public static class BaseType
            {
                public const string NAME="BaseType";
            }
            /// <summary>
            /// Three batch-related columns exist: BatchNumber, InternalBatchNumber and DistNumber.
            /// They are distinct strings and must not be swapped.
            /// </summary>
            public static class BatchNumber
            {
                public const string NAME="BatchNumber";
            }
            public static class BestBeforeDate
            {
                public const string NAME="BestBeforeDate";
            }
            public static class CardCode
            {
                public const string NAME="CardCode";
            }
            public static class CardName
            {
                public const string NAME="CardName";
            }
            public static class DistNumber
            {
                public const string NAME="DistNumber";
            }
            public static class ExternalKey
            {
                public const string NAME="ExternalKey";
            }
            public static class InternalBatchNumber
            {
                public const string NAME="InternalBatchNumber";
            }
            /// <summary>
            /// Several key columns sit side by side, each with its own column name: ExternalKey,
            /// InventoryKey, ItemTransactionalInfoKey, LockingKey and LogUnitIdentKey.
            /// </summary>
            public static class InventoryKey
            {
                public const string NAME="InventoryKey";
            }
            public static class ItemCode
            {
                public const string NAME="ItemCode";
            }
            public static class ItemTransactionalInfoKey
            {
                public const string NAME="ItemTransactionalInfoKey";
            }
            public static class LockingKey
            {
                public const string NAME="LockingKey";
            }
            public static class LogUnitIdentKey
            {
                public const string NAME="LogUnitIdentKey";
            }
            public static class QualityStatusCode
            {
                public const string NAME="QualityStatusCode";
            }
            /// <summary>
            /// Quantity and QuantityUom2 sit beside ReservedQty, ReservedQtyUom2 and ReservedUom2,
            /// so one row carries plain and reserved quantities, each with a Uom2 counterpart.
            /// </summary>
            public static class Quantity
            {
                public const string NAME="Quantity";
            }
            public static class QuantityUom2
            {
                public const string NAME="QuantityUom2";
            }
            public static class ReservedQty
            {
                public const string NAME="ReservedQty";
            }
            public static class ReservedQtyUom2
            {
                public const string NAME="ReservedQtyUom2";
            }
            public static class ReservedUom2
            {
                public const string NAME="ReservedUom2";
            }
            /// <summary>
            /// SSCC is a column of its own, next to LogUnitIdentKey.
            /// </summary>
            public static class SSCC
            {
                public const string NAME="SSCC";
            }
            public static class StorLocCode
            {
                public const string NAME="StorLocCode";
            }
            public static class Uom
            {
                public const string NAME="Uom";
            }
            /// <summary>
            /// Uom and Uom2 are separate unit columns, matching the pairs of plain and Uom2
            /// quantity columns above.
            /// </summary>
            public static class Uom2
            {
                public const string NAME="Uom2";
            }
        }
    }
}
