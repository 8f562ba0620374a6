using System.Linq;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using System.Reflection;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Provider which provides SQL data operations on TordeniaAdvanceInventoryLocking business object. 
    /// Its key is an internal key, so it derives from TordeniaDataInternalKeyProvider and not TordeniaDataLogexIDProvider.
    /// </summary>
    public class TordeniaAdvanceInventoryLockingProvider : TordeniaDataInternalKeyProvider<TordeniaAdvanceInventoryLocking>
    {
        /// <summary>
        /// Leaves Connection unset.
        /// </summary>
        public TordeniaAdvanceInventoryLockingProvider()
        {
        }

        /// <summary>
        /// Uses the given connection rather than opening one.
        /// </summary>
        public TordeniaAdvanceInventoryLockingProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        /// <summary>
        /// The logger is resolved once per type through reflection, so log output is tagged with
        /// this provider's class even when the line is moved or copied.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    }
}
