/*
 * Holds the purchase delivery note document entry parameter name as an @ NAME and a P_ upper-case
 * NAME_HANA.
 */
namespace Fensanix.Sbo.Logex.Data.Reports.Definitions
{
    public static class ReportTypePurchaseDeliveryNoteDefinition
    {
        public static class Parameters
        {
            public static class PurchaseDeliveryNoteDocEntry
            {
                public const string NAME = "@purchaseDeliveryNoteDocEntry";
                public const string NAME_HANA = "P_PURCHASEDELIVERYNOTEDOCENTRY";
            }
        }
    }
}
