/*
 * Fixed column values and default codes for the third-party logistics tables: barcode types,
 * catch-weight price calculation and default batch attribute types. Each entry pairs a stored code
 * with a readable description or name.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Stored values are single letters, so comparisons against the column must use VALUE, never
    /// DESCR.
    /// </summary>
    public static class TordeniaBarcodeTypeColumnValues
    {
        public static class Free
        {
            public const string VALUE = "F";
            public const string DESCR = "Free";
        }
        public static class GTIN
        {
            public const string VALUE = "G";
            public const string DESCR = "GTIN";
        }
        public static class VariableGTIN
        {
            public const string VALUE = "V";
            public const string DESCR = "Variable GTIN";
        }
    }
    public static class TordeniaCatchWeightPriceCalculationColumnValues
    {
        public static class PRICE_BY_PIECE
        {
            public const string VALUE = "P";
            public const string DESCR = "Price by pieces";
        }
        public static class PRICE_BY_WEIGHT
        {
            public const string VALUE = "W";
            public const string DESCR = "Price by weight";
        }
    }
    /// <summary>
    /// Unlike the two value classes above, these entries expose CODE and NAME rather than VALUE and
    /// DESCR.
    /// </summary>
    public static class TordeniaBatchAttributeTypeDefaultValues
    {
        public static class CountryOfOrigin
        {
            public const string CODE = "COUNTRY_OF_ORIGIN";
            public const string NAME = "Country of origin";
        }
        public static class ManufacturingDate
        {
            public const string CODE = "MANUFACTURING_DATE";
            public const string NAME = "Manufacturing date";
        }
    }
}
