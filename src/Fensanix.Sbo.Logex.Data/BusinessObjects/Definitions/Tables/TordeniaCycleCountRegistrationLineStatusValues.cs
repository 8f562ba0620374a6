/*
 * Status codes for cycle count registration lines: open, closed, or needing a recount. VALUE is a
 * char, not a string, so comparing it with a string field value requires converting one side.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaCycleCountRegistrationLineStatusValues
    {
        public static class Closed
        {
            public const char VALUE = 'C';
            public const string DESCR = "Closed";
        }
        public static class Open
        {
            public const char VALUE = 'O';
            public const string DESCR = "Open";
        }
        public static class RecountNeeded
        {
            public const char VALUE = 'R';
            public const string DESCR = "Recount Needed";
        }
    }
}
