/*
 * Implements a reception batch-number generator that proposes an empty batch number the user may
 * change. The only input it reads is one flag from the parameter dictionary, which decides whether
 * a GS1 batch number may replace the empty one. Nothing is read from or written to the database.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.BatchNumberGenerators {
    public class EmptyBatchNumberGeneratorReception : SboProvider, IBatchNumberGeneratorReception {

        #region Private Fields
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Private Fields

        #region Public Constructors
        public EmptyBatchNumberGeneratorReception() : base() { }
        public EmptyBatchNumberGeneratorReception(TordeniaDbConnection conn) : base() { Connection = conn; }
        #endregion Public Constructors

        #region Public Methods
        /// <summary>
        /// The document reference, line, item and business partner are not read; each call returns
        /// a new result object.
        /// </summary>
        public GeneratedBatchNumberReception GenerateBatchNumberForReception(TordeniaDictionary<string, TordeniaParameterValue> parameters, DocumentRef purchaseDocRef, int? lineNum, string itemCode, string cardCode) {
            GeneratedBatchNumberReception batchNumbers = new GeneratedBatchNumberReception();
            batchNumbers.IsUserAllowedToChange = true;
            batchNumbers.BatchNumber = "";
            // Defaults to true, so when "BGR-AGSB" is not configured a GS1 label's batch number
            // may overwrite the empty value.
            batchNumbers.CanBeOverwrittenByGS1BatchNumber = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BGR-AGSB", true);


            return batchNumbers;
        }
        #endregion Public Methods

        #region Grouping
        public static class Grouping {
            public const string General = "General";
        }
        #endregion Grouping
    }
}
