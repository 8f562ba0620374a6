/*
 * Holds the open-production-orders view name, which QueryTester also writes out as a literal.
 */
namespace Fensanix.Sbo.Logex.BelriLor.ViewObjects.Definitions.Views {

    public static class TordeniaOpenProductionOrdersViewDefinitionSOLMEREX {
        public const string NAME = "TORDENIA_OPEN_PRODUCTION_ORDERS_SOLMEREX";
        public const string DESCR = "Open production orders view SOLMEREX";
    }
}
