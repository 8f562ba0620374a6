/*
 * Names the columns of the pick list proposal lines view, with no view NAME or DESCR; every class
 * name equals its string. The set covers the order reference (DocEntry, LineNum, ObjType), the
 * customer and ship-to, the item and its batch data, stock and lock status, quantities in two
 * units, and move, dock and route targets.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaPickListProposalLinesViewDefinition
    {
        public static class Columns
        {
            public static class BatchNumber
            {
                public const string NAME = "BatchNumber";
            }

            public static class BestBeforeDate
            {
                public const string NAME = "BestBeforeDate";
            }

            public static class CardCode
            {
                public const string NAME = "CardCode";
            }

            public static class CardName
            {
                public const string NAME = "CardName";
            }

            /// <summary>
            /// DocEntry and LineNum are separate columns. This view also carries both ObjType and a
            /// distinct PickObjectType, and the two strings are not interchangeable.
            /// </summary>
            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            public static class ForceBatch
            {
                public const string NAME = "ForceBatch";
            }

            public static class FullStockStatus
            {
                public const string NAME = "FullStockStatus";
            }

            public static class InvLockLevel
            {
                public const string NAME = "InvLockLevel";
            }

            public static class IsSampleOrder
            {
                public const string NAME = "IsSampleOrder";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            public static class ItemDescription
            {
                public const string NAME = "ItemDescription";
            }

            public static class ItemTransactionalInfoKey
            {
                public const string NAME = "ItemTransactionalInfoKey";
            }

            public static class LineNum
            {
                public const string NAME = "LineNum";
            }

            public static class LoadingDock
            {
                public const string NAME = "LoadingDock";
            }

            /// <summary>
            /// The logistic unit column is named LogUnitIdentKey here, not LUID as in the packing
            /// and picking views. Code shared between those views cannot reuse one column string
            /// for both.
            /// </summary>
            public static class LogUnitIdentKey
            {
                public const string NAME = "LogUnitIdentKey";
            }

            /// <summary>
            /// MinimumQuantityUom2Required is a column of its own, separate from QuantityUom2 and
            /// Uom2 further down.
            /// </summary>
            public static class MinimumQuantityUom2Required
            {
                public const string NAME = "MinimumQuantityUom2Required";
            }

            /// <summary>
            /// MoveToLocationCode and MoveToWarehouse are two separate columns. The packed-LUID
            /// view has only MoveToWarehouse.
            /// </summary>
            public static class MoveToLocationCode
            {
                public const string NAME = "MoveToLocationCode";
            }

            public static class MoveToWarehouse
            {
                public const string NAME = "MoveToWarehouse";
            }

            /// <summary>
            /// NotExpiredStockStatus sits alongside FullStockStatus as a separate column. The same
            /// NotExpiredStockStatus string also appears in the no-or-expired-stock view.
            /// </summary>
            public static class NotExpiredStockStatus
            {
                public const string NAME = "NotExpiredStockStatus";
            }

            public static class ObjType
            {
                public const string NAME = "ObjType";
            }

            public static class PickListQuantity
            {
                public const string NAME = "PickListQuantity";
            }

            public static class PickListType
            {
                public const string NAME = "PickListType";
            }

            public static class PickObjectType
            {
                public const string NAME = "PickObjectType";
            }
            
            /// <summary>
            /// PickPackRemarks appears under the same string in the picklists-without-route view.
            /// </summary>
            public static class PickPackRemarks
            {
                public const string NAME = "PickPackRemarks";
            }

            /// <summary>
            /// Named QualityStatusCode here, while the packed-LUID and packing inventory views use
            /// QualityStatus.
            /// </summary>
            public static class QualityStatusCode
            {
                public const string NAME = "QualityStatusCode";
            }

            public static class Quantity
            {
                public const string NAME = "Quantity";
            }

            public static class QuantityPerUom
            {
                public const string NAME = "QuantityPerUom";
            }

            public static class QuantityUom2
            {
                public const string NAME = "QuantityUom2";
            }

            public static class RouteDate
            {
                public const string NAME = "RouteDate";
            }

            public static class Sequence
            {
                public const string NAME = "Sequence";
            }

            public static class ShipToAddress
            {
                public const string NAME = "ShipToAddress";
            }

            public static class ShipToCode
            {
                public const string NAME = "ShipToCode";
            }

            public static class Uom
            {
                public const string NAME = "Uom";
            }

            public static class Uom2
            {
                public const string NAME = "Uom2";
            }
        }
    }
}
