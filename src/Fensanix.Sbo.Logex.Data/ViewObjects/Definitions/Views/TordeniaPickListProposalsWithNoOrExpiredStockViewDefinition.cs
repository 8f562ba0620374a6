/*
 * Lists the column names of the proposals-with-no-or-expired-stock view, with no constant for the
 * view name; every class name equals its string. Rows carry both a document line reference
 * (DocEntry, LineNum) and a base reference (BaseEntry, BaseLine, BaseType).
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaPickListProposalsWithNoOrExpiredStockViewDefinition
    {
        public static class Columns
        {
            public static class BaseEntry
            {
                public const string NAME = "BaseEntry";
            }

            public static class BaseLine
            {
                public const string NAME = "BaseLine";
            }

            public static class BaseType
            {
                public const string NAME = "BaseType";
            }

            public static class BatchNumber
            {
                public const string NAME = "BatchNumber";
            }

            /// <summary>
            /// The item text column is Description here, versus ItemDescription in the proposal
            /// lines view and Dscription in the sales order lines view.
            /// </summary>
            public static class Description
            {
                public const string NAME = "Description";
            }

            public static class DocDueDate
            {
                public const string NAME = "DocDueDate";
            }

            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            public static class LUID
            {
                public const string NAME = "LUID";
            }

            public static class LineNum
            {
                public const string NAME = "LineNum";
            }

            /// <summary>
            /// LockedQuantity, OpenQty and QuantityPerUom are each read as columns. This class
            /// derives none of them from the others.
            /// </summary>
            public static class LockedQuantity
            {
                public const string NAME = "LockedQuantity";
            }

            public static class NotExpiredStockStatus
            {
                public const string NAME = "NotExpiredStockStatus";
            }

            /// <summary>
            /// Spelled OpenQty here, while the open-sales-orders and proposal manager views use
            /// OpenQuantity. The two strings are not interchangeable.
            /// </summary>
            public static class OpenQty
            {
                public const string NAME = "OpenQty";
            }

            public static class QuantityPerUom
            {
                public const string NAME = "QuantityPerUom";
            }

            public static class Uom
            {
                public const string NAME = "Uom";
            }
        }
    }
}
