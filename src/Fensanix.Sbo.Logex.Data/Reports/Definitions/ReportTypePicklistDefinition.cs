/*
 * Holds the pick list document entry parameter name as an @ NAME and a P_ NAME_HANA.
 */
namespace Fensanix.Sbo.Logex.Data.Reports.Definitions
{
    public static class ReportTypePicklistDefinition
    {
        public static class Parameters
        {
            public static class PickListDocEntry
            {
                public const string NAME = "@pickListDocEntry";
                public const string NAME_HANA = "P_PICKLISTDOCENTRY";
            }
        }
    }
}
