/*
 * Names the extension code used for the picklist robot.
 */
namespace Fensanix.Sbo.Logex.BelriLor.BusinessObjects.Definitions {
    public static class TordeniaExtensionCodesSOLMEREX {
        public const string PICKLIST_ROBOT = "SOLMEREX_PLRB";
    }
}
