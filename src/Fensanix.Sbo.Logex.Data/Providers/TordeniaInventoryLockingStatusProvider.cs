/*
 * Represents the provider for inventory locking status records kept in a user table. It adds
 * nothing but two constructors and relies on the generic master-data base for all reading and
 * writing.
 */
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaInventoryLockingStatusProvider : TordeniaUserTableMasterDataProvider<TordeniaInventoryLockingStatus>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaInventoryLockingStatusProvider()
        {
        }

        /// <summary>
        /// Binds this provider to the supplied connection, so its queries run on that connection
        /// instead of whatever the parameterless path leaves set.
        /// </summary>
        public TordeniaInventoryLockingStatusProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }
    }
}
