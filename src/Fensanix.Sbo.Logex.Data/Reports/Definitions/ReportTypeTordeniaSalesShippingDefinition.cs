/*
 * Holds one document entry parameter name pair. NAME_HANA is not the upper-cased NAME, so neither
 * can be derived from the other.
 */
namespace Fensanix.Sbo.Logex.Data.Reports.Definitions
{
    public static class ReportTypeTordeniaSalesShippingDefinition
    {
        public static class Parameters
        {
            public static class TordeniaSalesShippingDocEntry
            {
                public const string NAME = "@tordeniaSalesShippingDocEntry";
                public const string NAME_HANA = "P_PMXSALESSHIPPINGDOCENTRY";
            }
        }
    }
}
