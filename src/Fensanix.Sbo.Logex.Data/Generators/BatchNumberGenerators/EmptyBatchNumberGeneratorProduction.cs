/*
 * Implements a production batch-number generator that produces no batch number:
 * GenerateBatchNumberForProduction returns an empty string and always lets the user change it.
 * GetGeneratorParameters reads two flags from the caller's parameter dictionary, with false passed
 * as the default for each, and reports success unconditionally. Neither method reads the
 * connection or the production order, so calls need no particular order and leave nothing behind.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.BatchNumberGenerators {
    public class EmptyBatchNumberGeneratorProduction : SboProvider, IBatchNumberGeneratorProduction {

        #region Private Fields
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Private Fields

        #region Public Constructors
        public EmptyBatchNumberGeneratorProduction() : base() { }
        /// <summary>
        /// Stores the connection in the inherited Connection property; neither method below reads
        /// it.
        /// </summary>
        public EmptyBatchNumberGeneratorProduction(TordeniaDbConnection conn) : base() { Connection = conn; }
        #endregion Public Constructors

        #region Public Methods
        /// <summary>
        /// productionOrderDocEntry and parameters are ignored; the result is always the empty
        /// string and the out flag is always true.
        /// </summary>
        public string GenerateBatchNumberForProduction(TordeniaDictionary<string, TordeniaParameterValue> parameters, int productionOrderDocEntry, out bool isUserAllowedToChange) {
            isUserAllowedToChange = true;
            return "";
        }


        public bool GetGeneratorParameters(TordeniaDictionary<string, TordeniaParameterValue> parameters, out bool isUserAllowedToChange, out bool isUserAllowedToChangeDuringProduction, out bool saveOnProductionOrder) {
            isUserAllowedToChange = true;

            // Keys are looked up unprefixed ("BGP-CUPG", "BGP-SCOP"), while
            // IDs.ExtParamOnChangeSaveOnProductionOrder holds the same key with the ExtCode prefix
            // and a dot.
            isUserAllowedToChangeDuringProduction = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BGP-CUPG", false);
            saveOnProductionOrder = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BGP-SCOP", false);

            // Always returns true, even when neither key is present in parameters.
            return true;
        }
        #endregion Public Methods

        #region Grouping
        public static class Grouping {
            public const string General = "General";
        }
        #endregion Grouping

        #region IDs
        public static class IDs {
            public const string ExtCode = "BGP-EMPT";

            /// <summary>
            /// Concatenated at compile time to ExtCode, a dot, then the parameter code.
            /// </summary>
            public const string ExtParamOnChangeSaveOnProductionOrder = ExtCode + ".BGP-SCOP";
        }
        #endregion
    }
}
