namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    /// <summary>
    /// NAME is "TORDENIA_RPTY", a short form rather than the spelled-out view names used elsewhere.
    /// </summary>
    public static class TordeniaReportTypeViewDefinition
    {
        // ReSharper disable once InconsistentNaming
        public const string NAME = "TORDENIA_RPTY";

        public static class Columns
        {
            public static class Code
            {
                public const string NAME = "Code";
            }

            public static class Name
            {
                public const string NAME = "Name";
            }
        }
    }
}
