/*
 * Holds the weigh order document entry parameter name as an @ NAME and a P_ NAME_HANA.
 */
namespace Fensanix.Sbo.Logex.Data.Reports.Definitions
{
    public static class ReportTypeWeighOrderDefinition
    {
        public static class Parameters
        {
            public static class WeighOrderDocEntry
            {
                public const string NAME = "@weighOrderDocEntry";
                public const string NAME_HANA = "P_WEIGHORDERDOCENTRY";
            }
        }
    }
}
