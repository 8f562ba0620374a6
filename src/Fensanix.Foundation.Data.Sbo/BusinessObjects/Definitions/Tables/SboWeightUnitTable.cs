/*
 * Names the OWGT table and three of its columns. Columns is static here, while the other table
 * classes declare it as an ordinary class. Each NAME is the exact column string, for example
 * "WightInMG" for WeightInMG.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboWeightUnitTable
    {
        public const string NAME = "OWGT";

        public static class Columns
        {
            public static class UnitCode
            {
                public const string NAME = "UnitCode";
            }

            public static class UnitDisply
            {
                public const string NAME = "UnitDisply";
            }

            public static class WeightInMG
            {
                public const string NAME = "WightInMG";
            }
        }
    }
}
