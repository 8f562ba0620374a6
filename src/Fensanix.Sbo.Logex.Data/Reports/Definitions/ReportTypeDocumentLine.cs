/*
 * Holds report parameter names for a document entry and a line number. Each comes as an @-prefixed
 * NAME and an upper-case P_ form in NAME_HANA.
 */
namespace Fensanix.Sbo.Logex.Data.Reports.Definitions
{
    public static class ReportTypeDocumentLine
    {
        public static class Parameters
        {
            public static class Docentry
            {
                public const string NAME = "@docEntry";
                public const string NAME_HANA = "P_DOCENTRY";
            }
            public static class LineNum
            {
                public const string NAME = "@lineNum";
                public const string NAME_HANA = "P_LINENUM";
            }
        }
    }
}
