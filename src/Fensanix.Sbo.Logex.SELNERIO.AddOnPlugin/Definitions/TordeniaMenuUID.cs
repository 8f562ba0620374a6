/*
 * Supplies the string identifiers that this plugin's forms and menu entries are known by, split
 * into form types and menu UIDs.
 */
namespace Fensanix.Sbo.Logex.SELNERIO.AddOnPlugin.Definitions
{
    public static class TordeniaFormTypeSELNERIO
    {
        public const string PURCHASE_ORDER_POPUP = "TORDENIA_SELNERIO_1";
        public const string GENERATE_PRICE_AGREEMENTS = "TORDENIA_SELNERIO_2";
    }

    public static class TordeniaMenuUID
    {
        public const string SELNERIO_ROOT_MENU = "TORDENIA_SELNERIO_ROOT";
        public const string SELNERIO_GENERATE_PRICE_AGREEMENT = "TORDENIA_SELNERIO_GPA";
    }
}
