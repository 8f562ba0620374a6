/*
 * Holds the column names for the free stock item quality status result as NAME constants under
 * Columns, without a view NAME.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaFreeStockItemQualityStatusViewDefinition
    {
        public static class Columns
        {
            /// <summary>
            /// No batch, location or unit key columns are defined. Rows carry item, quality status,
            /// quantity and unit data only.
            /// </summary>
            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            public static class ItemName
            {
                public const string NAME = "ItemName";
            }

            /// <summary>
            /// LockedQuantity and LockedQuantityUom2 mirror Quantity and QuantityUom2, giving four
            /// separate quantity columns.
            /// </summary>
            public static class LockedQuantity
            {
                public const string NAME = "LockedQuantity";
            }

            public static class LockedQuantityUom2
            {
                public const string NAME = "LockedQuantityUom2";
            }

            public static class QualityStatusCode
            {
                public const string NAME = "QualityStatusCode";
            }

            public static class Quantity
            {
                public const string NAME = "Quantity";
            }

            public static class QuantityUom2
            {
                public const string NAME = "QuantityUom2";
            }

            /// <summary>
            /// Uom is the only unit column, even though two quantities have Uom2 variants.
            /// </summary>
            public static class Uom
            {
                public const string NAME = "Uom";
            }
        }
    }
}
