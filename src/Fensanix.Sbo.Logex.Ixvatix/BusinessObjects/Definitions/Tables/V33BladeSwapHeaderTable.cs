/*
 * Holds the table name and the column names of the blade swap header user table as constants, so
 * that code can refer to them by name.
 */
namespace Fensanix.Sbo.Logex.Ixvatix.BusinessObjects.Definitions.Tables
{
    public class V33BladeSwapHeaderTable
    {
        public const string NAME = "@EVBERA_BLADESWAPH";

        public class Columns
        {
            public static class Code
            {
                public const string NAME = "Code";
            }

            public static class Instructions
            {
                public const string NAME = "U_EVBERA_INSTRUCTIONS";
            }
        }
    }
}
