using System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// The <b>TordeniaParameterValueHistoryProvider</b> is the repository implementation for the TORDENIA_PARAMHIST table.
    /// </summary>
    public class TordeniaParameterValueHistoryProvider : TordeniaDataInternalKeyProvider<TordeniaParameterValueHistory>
    {
        /// <summary>
        /// Thin repository for parameter history. All the data access logic comes from
        /// TordeniaDataInternalKeyProvider.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Populates a new instance of the <b>TordeniaParameterValueHistoryProvider</b> class with an empty <b>Connection</b> object.
        /// </summary>
        public TordeniaParameterValueHistoryProvider() : base()
        {
        }

        /// <summary>
        /// Populates a new instance of the <b>TordeniaParameterValueHistoryProvider</b> class with the <paramref name="conn"/> as cache's connection object.
        /// </summary>
        /// <param name="conn"></param>
        public TordeniaParameterValueHistoryProvider(TordeniaDbConnection conn)
            : base()
        {
            // The connection is assigned after the base constructor has run, so the base
            // constructor cannot rely on it.
            Connection = conn;
        }
    }
}
