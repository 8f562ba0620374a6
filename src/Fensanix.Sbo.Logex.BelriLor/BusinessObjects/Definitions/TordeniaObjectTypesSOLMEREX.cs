/*
 * Defines the object type string for the SSCC double check.
 */
namespace Fensanix.Sbo.Logex.BelriLor.BusinessObjects.Definitions {
    public static class TordeniaObjectTypesSOLMEREX {
        public const string TordeniaDoubleCheckSSCC = "TORDENIA_SOLMEREX_DCSS";
    }
}
