/*
 * Holds the fixed code and display text for each pick list type value; each nested class pairs one
 * stored VALUE with its DESCR.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public class TordeniaPickListTypeColumnValues
    {
        public class Standard
        {
            public const string VALUE = "S";
            public const string DESCR = "Standard";
        }

        public class CrossDocking
        {
            public const string VALUE = "C";
            public const string DESCR = "Cross-docking";
        }

        public class StandardProduction
        {
            /// <summary>
            /// Three characters long, unlike the single-letter codes above.
            /// </summary>
            public const string VALUE = "PRD";
            public const string DESCR = "Standard production";
        }
    }
}
