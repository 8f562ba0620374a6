/*
 * Holds the sales order document entry parameter name as an @ NAME and a P_ NAME_HANA.
 */
namespace Fensanix.Sbo.Logex.Data.Reports.Definitions
{
    public static class ReportTypeSalesOrderDefinition
    {
        public static class Parameters
        {
            public static class SalesOrderDocEntry
            {
                public const string NAME = "@salesOrderDocEntry";
                public const string NAME_HANA = "P_SALESORDERDOCENTRY";
            }
        }
    }
}
