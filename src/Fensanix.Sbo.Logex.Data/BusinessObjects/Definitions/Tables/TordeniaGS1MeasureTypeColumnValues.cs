/*
 * Measure type codes for count, net weight in kilograms and net weight in pounds, stored as
 * two-digit strings. Because VALUE is a string, comparing it with an integer needs a conversion.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaGS1MeasureTypeColumnValues
    {
        public static class Count
        {
            public const string VALUE = "37";
            public const string DESCR = "Count";
        }
        public static class NetWeightKilo
        {
            public const string VALUE = "31";
            public const string DESCR = "Net weight kilo";
        }
        public static class NetWeightPound
        {
            public const string VALUE = "32";
            public const string DESCR = "Net weight pound";
        }
    }
}
