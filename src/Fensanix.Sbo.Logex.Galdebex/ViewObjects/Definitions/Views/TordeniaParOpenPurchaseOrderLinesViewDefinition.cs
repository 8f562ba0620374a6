/*
 * Holds const strings naming the PAR_OPEN_PURCHASE_ORDER_LINES view and its sixteen columns, so
 * other code can refer to them through constants instead of literals. Each column is a nested
 * static class under Columns that exposes a single NAME.
 */
namespace Fensanix.Sbo.Logex.Galdebex.ViewObjects.Definitions.Views
{
    public static class TordeniaParOpenPurchaseOrderLinesViewDefinition
    {
        /// <summary>
        /// This value equals the view name passed to CreateUpdateView in AddUpdateScript; changing
        /// either one alone makes this constant name a view that is not created.
        /// </summary>
        public const string NAME = "PAR_OPEN_PURCHASE_ORDER_LINES";

        /// <summary>
        /// Because each NAME is a const string, it can be used wherever C# requires a compile-time
        /// constant, such as case labels and attribute arguments.
        /// </summary>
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

            public static class DocDate
            {
                public const string NAME = "DocDate";
            }

            public static class DocDueDate
            {
                public const string NAME = "DocDueDate";
            }

            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            public static class DocNum
            {
                public const string NAME = "DocNum";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            public static class ItemName
            {
                public const string NAME = "ItemName";
            }

            public static class LineNum
            {
                public const string NAME = "LineNum";
            }

            public static class LineTotal
            {
                public const string NAME = "LineTotal";
            }

            public static class NumAtCard
            {
                public const string NAME = "NumAtCard";
            }

            public static class OpenQty
            {
                public const string NAME = "OpenQty";
            }

            public static class Price
            {
                public const string NAME = "Price";
            }

            public static class Quantity
            {
                public const string NAME = "Quantity";
            }

            public static class VisOrder
            {
                public const string NAME = "VisOrder";
            }

            public static class WhsCode
            {
                public const string NAME = "WhsCode";
            }
        }
    }
}
