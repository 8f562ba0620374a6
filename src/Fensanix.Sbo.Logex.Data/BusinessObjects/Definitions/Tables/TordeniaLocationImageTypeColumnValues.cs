/*
 * Image types for locations: letter codes for a background and a production line, and digit codes
 * for four silo fill levels.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaLocationImageTypeColumnValues
    {
        public static class Background
        {
            public const string VALUE = "B";
            public const string DESCR = "Background";
        }
        public static class ProductionLine
        {
            public const string VALUE = "P";
            public const string DESCR = "Production line";
        }
        /// <summary>
        /// The silo codes rise with the fill level: 25% is "1", 50% is "2", 75% is "3" and 100% is
        /// "4". The classes are listed alphabetically, not in that order.
        /// </summary>
        public static class Silo100
        {
            public const string VALUE = "4";
            public const string DESCR = "Silo 100%";
        }
        public static class Silo25
        {
            public const string VALUE = "1";
            public const string DESCR = "Silo 25%";
        }
        public static class Silo50
        {
            public const string VALUE = "2";
            public const string DESCR = "Silo 50%";
        }
        public static class Silo75
        {
            public const string VALUE = "3";
            public const string DESCR = "Silo 75%";
        }
    }
}
