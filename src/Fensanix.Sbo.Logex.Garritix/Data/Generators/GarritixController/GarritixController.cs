using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;

namespace Fensanix.Sbo.Logex.GARRITIX.Data.Generators.GarritixController
{
    /// <summary>
    /// Provider for the extension's own settings. The base class supplies the connection handling
    /// for both constructors.
    /// </summary>
    public class GarritixController : SboProvider, IGarritixController
    {
        /// <summary>
        /// The logger is named after the declaring type, so log entries from this provider can be
        /// filtered by class.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public GarritixController()
            : base()
        {
        }

        public GarritixController(TordeniaDbConnection conn)
            : base(conn)
        {
        }
  
        #region  ids

        /// <summary>
        /// Option keys are always the extension code, a dot, then the option code. For example,
        /// ExtCode with "GARRITIX-UITR" gives "GARRITIX.GARRITIX-UITR". Changing ExtCode changes
        /// every key derived from it, so settings stored under the old keys would no longer be
        /// found.
        /// </summary>
        public static class IDs
        {
            /// <summary>
            /// GARRITIX extension code
            /// </summary>
            public const string ExtCode = "GARRITIX";

            /// <summary>
            /// GARRITIX-UITR
            /// Update Inventory Transfer Requests for full pallet refill
            /// </summary>
            public const string ExtParamUpdateInventoryTransferRequestsForFullPalletRefill = ExtCode + ".GARRITIX-UITR";
          
            /// <summary>
            /// GARRITIX-CNSP
            /// Option to split mixed pallets
            /// </summary>
            public const string ExtParamContainerReceptionSplitMixedPallets = ExtCode + ".GARRITIX-CNSP";

            /// <summary>
            /// GARRITIX-RPPA
            /// Recommend pallet to fill in put away option
            /// </summary>
            public const string ExtParamRecommendPalletToFillInPutAway = ExtCode + ".GARRITIX-RPPA";

            /// <summary>
            /// GARRITIX-CPRT
            /// Capture production time
            /// </summary>
            public const string ExtParamCaptureProductionTime = ExtCode + ".GARRITIX-CPRT";

            /// <summary>
            /// GARRITIX-PACR
            /// Create Put Away for Container Reception
            /// </summary>
            public const string ExtParamCreatePutAwayOrdersForContainerReception = ExtCode + ".GARRITIX-PACR";

            /// <summary>
            /// GARRITIX-CPRO
            /// Capture production operator
            /// </summary>
            public const string ExtParamCaptureProductionOperator = ExtCode + ".GARRITIX-CPRO";

        }

        #endregion
    }
}
