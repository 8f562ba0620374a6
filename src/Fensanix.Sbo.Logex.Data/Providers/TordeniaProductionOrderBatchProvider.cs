/*
 * Data provider for production order batch records: all loading and saving comes from
 * TordeniaDataInternalKeyProvider specialised for TordeniaProductionOrderBatch, and this class
 * only supplies constructors, one of which binds a connection, plus a class-named logger.
 */
using System.Reflection;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Provider for the production order batches.
    /// </summary>
    public class TordeniaProductionOrderBatchProvider : TordeniaDataInternalKeyProvider<TordeniaProductionOrderBatch>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TordeniaProductionOrderBatchProvider() : base() { }

        /// <summary>
        /// Constructor
        /// </summary>
        public TordeniaProductionOrderBatchProvider(TordeniaDbConnection conn) { Connection = conn; }
    }
}
