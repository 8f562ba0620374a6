/*
 * Holds two extension parameter codes, for open production orders and for open picklists to group.
 */
namespace Fensanix.Sbo.Logex.BelriLor.BusinessObjects.Definitions {
    public static class TordeniaExtensionParameterCodesSOLMEREX {
        public const string OPEN_PRODUCTION_ORDERS = "SOLMEREX_OPPO";
        public const string OPEN_PICK_LISTS_TO_GROUP = "SOLMEREX_OPTG";
    }
}
