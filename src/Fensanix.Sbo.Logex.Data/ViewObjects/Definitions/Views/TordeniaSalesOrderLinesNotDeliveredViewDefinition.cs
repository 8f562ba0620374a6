/*
 * Names the columns of the sales-order-lines-not-delivered view, with no view NAME; every class
 * name equals its string. Its DocEntry, LineNum and ObjType columns reference order lines, whereas
 * the open-sales-orders view has no LineNum.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaSalesOrderLinesNotDeliveredViewDefinition
    {
        public static class Columns
        {
            public static class CardCode
            {
                public const string NAME = "CardCode";
            }

            public static class CardName
            {
                public const string NAME = "CardName";
            }

            public static class DocDueDate
            {
                public const string NAME = "DocDueDate";
            }

            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            /// <summary>
            /// Dscription is the exact string, spelled without the first e. It is not the
            /// Description column of the no-or-expired-stock view.
            /// </summary>
            public static class Dscription
            {
                public const string NAME = "Dscription";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            public static class LineNum
            {
                public const string NAME = "LineNum";
            }

            public static class ObjType
            {
                public const string NAME = "ObjType";
            }

            /// <summary>
            /// QtyNotReserved is the only quantity column this view names.
            /// </summary>
            public static class QtyNotReserved
            {
                public const string NAME = "QtyNotReserved";
            }

            public static class ShipToAddress
            {
                public const string NAME = "ShipToAddress";
            }

            public static class ShipToCode
            {
                public const string NAME = "ShipToCode";
            }
        }
    }
}
