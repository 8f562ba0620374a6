/*
 * Holds the sales delivery note document entry parameter name as an @ NAME and a P_ upper-case
 * NAME_HANA.
 */
namespace Fensanix.Sbo.Logex.Data.Reports.Definitions
{
    public static class ReportTypeSalesDeliveryNoteDefinition
    {
        public static class Parameters
        {
            public static class SalesDeliveryNoteDocEntry
            {
                public const string NAME = "@salesDeliveryNoteDocEntry";
                public const string NAME_HANA = "P_SALESDELIVERYNOTEDOCENTRY";
            }
        }
    }
}
