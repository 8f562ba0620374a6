/*
 * Holds the open-picklists-to-group view name; QueryTester writes the same string out as a literal
 * instead of using this constant.
 */
namespace Fensanix.Sbo.Logex.BelriLor.ViewObjects.Definitions.Views {

    public static class TordeniaOpenPicklistsToGroupViewDefinitonSOLMEREX {
        public const string NAME = "TORDENIA_OPEN_PICKLISTS_TO_GROUP_SOLMEREX";
        public const string DESCR = "Open picklists to group view SOLMEREX";
    }
}
