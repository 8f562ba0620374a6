/*
 * Holds menu identifier strings; the glossary administration entry has the same value as the
 * glossary form type.
 */
namespace Fensanix.Sbo.Logex.Garritix.AddOnPlugin.Definitions
{
    public static class TordeniaMenuUIDGarritix
    {
        public const string GLOSSARY_ADMINISTRATION = "GARRITIX_0001";
        public const string RIGHT_CLICK_GLOSSARY_DELETE = "GARRITIX_002";
        public const string PRINT_PRODUCT_LABELS = "GARRITIX_003";
    }
}
