using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// What the start-up of the add-on learns about the database and keeps for the whole
    /// process (versions of the ERP and of its database server), and the cache of locations that
    /// may not be used as a picking source.
    /// </summary>
    public class TordeniaStartUpProviderBase : SboProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaStartUpProviderBase()
        {
        }

        public TordeniaStartUpProviderBase(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        /// <summary>
        /// The version of the ERP database (CINF.Version); 0 until the start-up has read it.
        /// </summary>
        public static int SapDbVersion { get; protected set; }

        /// <summary>
        /// The version text of the HANA server, e.g. "2.00.097.00.1682"; null on other servers or
        /// until the start-up has read it.
        /// </summary>
        public static string SapHanaVersionString { get; protected set; }

        /// <summary>
        /// While set, CacheDisallowedLocationsForPicking leaves the cache as it is; a mass import
        /// sets it and rebuilds the cache once at the end.
        /// </summary>
        public static bool BlockUpdateOfDisallowedLocations { get; set; }

        /// <summary>
        /// Rebuilds the cache of locations that may not be used as a picking source: empties it
        /// and fills it again from the current structure, both in one transaction. With
        /// enlistInCurrentTransaction the connection first joins the caller's transaction, so the
        /// rebuild is rolled back together with the caller's work.
        /// </summary>
        public void CacheDisallowedLocationsForPicking(bool enlistInCurrentTransaction = false)
        {
            if (BlockUpdateOfDisallowedLocations)
            {
                s_log.Debug("The cache of disallowed locations for picking is not updated while updates are blocked.");
                return;
            }

            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                if (enlistInCurrentTransaction)
                {
                    this.Connection.EnlistTransaction(Transaction.Current);
                }

                SboRecordsetHelper.RunQueryNoReturn(s_log, SboCommands.GetQueryDeleteCachedDisallowedLocationsForPicking(this.Connection.DbTool), this.Connection);
                SboRecordsetHelper.RunQueryNoReturn(s_log, SboCommands.GetQueryInsertCachedDisallowedLocationsForPicking(this.Connection.DbTool), this.Connection);
                scope.Complete();
            }
        }
    }
}
