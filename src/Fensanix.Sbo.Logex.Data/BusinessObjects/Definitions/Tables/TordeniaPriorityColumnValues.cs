/*
 * Priorities are integers where a smaller number ranks higher: High 100, Normal 200, Low 300, so
 * an ascending sort lists High first. The classes are declared alphabetically, not by rank.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaPriorityColumnValues
    {
        public static class High
        {
            public const int VALUE = 100;
            public const string DESCR = "High";
        }

        public static class Low
        {
            public const int VALUE = 300;
            public const string DESCR = "Low";
        }

        public static class Normal
        {
            public const int VALUE = 200;
            public const string DESCR = "Normal";
        }

    }
}
