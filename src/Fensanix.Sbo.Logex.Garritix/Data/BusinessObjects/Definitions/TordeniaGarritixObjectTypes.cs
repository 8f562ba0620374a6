/*
 * Three object type code constants that share the TORDENIA_W_ prefix and differ in their last four
 * letters.
 */
namespace Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.Definitions
{
    public static class TordeniaGarritixObjectTypes
    {
        public const string TordeniaGarritixGlossary = "TORDENIA_W_GLOS";
        public const string TordeniaGarritixGlossaryItems = "TORDENIA_W_GLIT";
        public const string TordeniaGarritixGlossaryBusinessPartners = "TORDENIA_W_GLBP";
    }
}
