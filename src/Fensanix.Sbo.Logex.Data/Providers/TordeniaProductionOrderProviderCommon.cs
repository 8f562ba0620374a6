using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// What production-order code shares without a production-order provider at hand.
    /// </summary>
    public static class TordeniaProductionOrderProviderCommon
    {
        /// <summary>
        /// The parameters of the picking-for-production controller (property PPRDCTRL), keyed by
        /// parameter code.
        /// </summary>
        public static TordeniaDictionary<string, TordeniaParameterValue> GetParametersPickingForProductionController(TordeniaDbConnection conn)
        {
            TordeniaParameterValueProvider parameters = new TordeniaParameterValueProvider(conn);
            return parameters.GetParameterValuesAsDictionary("PPRDCTRL", true, true, true, true);
        }
    }

    public partial class TordeniaProductionOrderProvider
    {
        /// <summary>
        /// The parameters of the picking-for-production controller, keyed by parameter code.
        /// </summary>
        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersPickingForProductionController(TordeniaDbConnection conn)
        {
            return TordeniaProductionOrderProviderCommon.GetParametersPickingForProductionController(conn);
        }

        /// <summary>
        /// What is kept per item and lined-up location while checking how much can be produced.
        /// </summary>
        private enum QuantityTypes
        {
            QuantityInStock,
            PlannedQuantity
        }
    }
}

namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// Numbers the production code shares.
    /// </summary>
    public static class TordeniaConstants
    {
        /// <summary>
        /// Decimals a quantity is rounded to before it is compared with zero.
        /// </summary>
        public const int Qty6DecPlaces = 6;
    }
}
