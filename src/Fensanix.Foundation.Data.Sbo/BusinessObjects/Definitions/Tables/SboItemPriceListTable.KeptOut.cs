/*
 * Names the item price table and its Currency, ItemCode, Price and PriceList columns. Unlike most
 * definitions here, Columns is a static class, so no other class can inherit from it. The ItemCode
 * LENGTH of 50 matches the one on the item table.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboItemPriceListTable
    {
        public const string NAME = "ITM1";

        public static class Columns
        {
            public static class Currency
            {
                public const string NAME = "Currency";
            }
            public static class ItemCode
            {
                public const string NAME = "ItemCode";
                public const int LENGTH = 50;
            }

            public static class Price
            {
                public const string NAME = "Price";
            }

            public static class PriceList
            {
                public const string NAME = "PriceList";
            }
        }
    }
}
