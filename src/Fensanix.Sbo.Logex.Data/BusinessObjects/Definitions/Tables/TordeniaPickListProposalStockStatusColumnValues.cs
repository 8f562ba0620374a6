/*
 * Three char codes tell how much of a picklist proposal is in stock: 'A' all, 'P' partly, 'N'
 * none. Because they are chars, they match a one-letter string only after conversion.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaPickListProposalStockStatusColumnValues
    {
        public static class All
        {
            public const char VALUE = 'A';
            public const string DESCR = "All items in stock";
        }

        public static class None
        {
            public const char VALUE = 'N';
            public const string DESCR = "No items in stock";
        }

        public static class Partially
        {
            public const char VALUE = 'P';
            public const string DESCR = "Some items in stock";
        }

    }
}
