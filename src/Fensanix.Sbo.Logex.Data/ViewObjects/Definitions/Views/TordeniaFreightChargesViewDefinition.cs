/*
 * Holds the column names for a freight charges result as NAME constants under Columns, with no
 * view NAME. The columns cover business partner, country and shipping type alongside freight code,
 * cost, tax code and a minimum document price.
 */
using Fensanix.Foundation.Data.Sbo.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaFreightChargesViewDefinition
    {
        public static class Columns
        {
            public static class CardCode
            {
                public const string NAME = "CardCode";
            }

            public static class CountryCode
            {
                public const string NAME = "CountryCode";
            }

            public static class FreightCode
            {
                public const string NAME = "FreightCode";
            }

            public static class FreightCost
            {
                public const string NAME = "FreightCost";
            }

            /// <summary>
            /// MinimumDocumentPrice is a column of its own. Any comparison with a document total
            /// happens outside these constants.
            /// </summary>
            public static class MinimumDocumentPrice
            {
                public const string NAME = "MinimumDocumentPrice";
            }

            public static class ShippingType
            {
                public const string NAME = "ShippingType";
            }

            public static class TaxCode
            {
                public const string NAME = "TaxCode";
            }
        }
    }
}
