/*
 * Holds the route document entry parameter name as an @ NAME and a P_ NAME_HANA.
 */
namespace Fensanix.Sbo.Logex.Data.Reports.Definitions
{
    public static class ReportTypeRouteDefinition
    {
        public static class Parameters
        {
            public static class RouteDocEntry
            {
                public const string NAME = "@routeDocEntry";
                public const string NAME_HANA = "P_ROUTEDOCENTRY";
            }
        }
    }
}
