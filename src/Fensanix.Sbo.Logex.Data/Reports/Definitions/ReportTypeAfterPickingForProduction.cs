/*
 * Holds only a NAME for a document entry parameter, with no NAME_HANA counterpart and the @ placed
 * last.
 */
namespace Fensanix.Sbo.Logex.Data.Reports.Definitions
{
    public static class ReportTypeAfterPickingForProduction
    {
        public static class Parameters
        {
            public static class DocEntry
            {
                public const string NAME = "dockey@";
            }
        }
    }
}
