/*
 * Holds the string identifiers for form types; the SSCC form registers itself under SHOW_SSCC__SBO
 * through its SboForm attribute.
 */
namespace Fensanix.Sbo.Logex.Garritix.AddOnPlugin.Definitions
{
    public static class TordeniaFormTypeGarritix
    {
        public const string GLOSSARY_ADMINISTRATION_SBO = "GARRITIX_0001";
        public const string SELECT_DOCK_AND_CONTAINER__SBO = "GARRITIX_0002";
        public const string SHOW_SSCC__SBO = "GARRITIX_0003";

        public const string RECEIPT_FROM_PRODUCTION = "65214";

        public const string PRINT_PRODUCTION_LABELS_SBO = "GARRITIX_0004";
    }
}
