/*
 * Holds the exact column names of the open-sales-orders-not-delivered view as string constants,
 * one nested static class per column, so callers write Columns.CardCode.NAME instead of a literal.
 * Each class name here matches its string character for character. This class declares no NAME or
 * DESCR for the view itself, so it supplies column names only.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    // ReSharper disable once InconsistentNaming
    public static class TordeniaOpenSalesOrdersNotDeliveredViewDefinition
    {
        /// <summary>
        /// Each column is reached by a path of the form Columns.X.NAME. To add a column, add
        /// another nested class holding a NAME with the column's exact string.
        /// </summary>
        public static class Columns
        {
            public static class CardCode
            {
                /// <summary>
                /// NAME is a const, so its value is copied into every compiled caller. After
                /// changing a string, every assembly that references it must be rebuilt to pick up
                /// the new value.
                /// </summary>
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

            public static class DocNum
            {
                public const string NAME = "DocNum";
            }

            public static class ItemCardCodes
            {
                public const string NAME = "ItemCardCodes";
            }

            public static class NumAtCard
            {
                public const string NAME = "NumAtCard";
            }

            public static class ObjType
            {
                public const string NAME = "ObjType";
            }

            /// <summary>
            /// OpenPrice, OpenQuantity, OpenVolume and OpenWeight each have a Total counterpart
            /// further down. They are separate strings, and using one in place of the other still
            /// compiles, because every NAME is just a string.
            /// </summary>
            public static class OpenPrice
            {
                public const string NAME = "OpenPrice";
            }

            public static class OpenQuantity
            {
                public const string NAME = "OpenQuantity";
            }

            public static class OpenVolume
            {
                public const string NAME = "OpenVolume";
            }

            public static class OpenWeight
            {
                public const string NAME = "OpenWeight";
            }

            public static class ShippingType
            {
                public const string NAME = "ShippingType";
            }

            public static class ShipToAddress
            {
                public const string NAME = "ShipToAddress";
            }

            public static class ShipToCode
            {
                public const string NAME = "ShipToCode";
            }

            public static class TotalPrice
            {
                public const string NAME = "TotalPrice";
            }

            public static class TotalQuantity
            {
                public const string NAME = "TotalQuantity";
            }

            public static class TotalVolume
            {
                public const string NAME = "TotalVolume";
            }

            public static class TotalWeight
            {
                public const string NAME = "TotalWeight";
            }

            public static class UniqueItems
            {
                public const string NAME = "UniqueItems";
            }

            /// <summary>
            /// ZoneTypes and ItemCardCodes are plural and must be used exactly as written. A
            /// singular form would be a different string.
            /// </summary>
            public static class ZoneTypes
            {
                public const string NAME = "ZoneTypes";
            }

        }
    }
}
