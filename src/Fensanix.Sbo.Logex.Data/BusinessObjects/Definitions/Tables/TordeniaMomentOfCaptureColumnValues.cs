/*
 * Moment-of-capture codes, start or end, stored as the full upper-case words "START" and "END"
 * rather than single letters.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaMomentOfCaptureColumnValues
    {
        public static class End
        {
            public const string VALUE = "END";
            public const string DESCR = "End";
        }
        public static class Start
        {
            public const string VALUE = "START";
            public const string DESCR = "Start";
        }
    }
}
