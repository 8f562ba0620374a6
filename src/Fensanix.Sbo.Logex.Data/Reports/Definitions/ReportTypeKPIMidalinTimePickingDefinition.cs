/*
 * Holds the from-date and to-date parameter names for the Midalin time picking KPI report, in NAME
 * and NAME_HANA forms.
 */
namespace Fensanix.Sbo.Logex.Data.Reports.Definitions
{
    public static class ReportTypeKPIMidalinTimePickingDefinition
    {
        public static class Parameters
        {
            public static class FromDate
            {
                /// <summary>
                /// NAME is all lower case, unlike the camel-case names used elsewhere.
                /// </summary>
                public const string NAME = "@fromdate";
                public const string NAME_HANA = "P_FROMDATE";
            }
            public static class ToDate
            {
                public const string NAME = "@todate";
                public const string NAME_HANA = "P_TODATE";
            }
        }
    }
}
