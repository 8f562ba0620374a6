using System.Data.Common;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider class for the CRUD operations of the TordeniaDbVersion business object.
    /// </summary>
    public class TordeniaDbVersionProvider : Generics.TordeniaUserTableMasterDataProvider<TordeniaDbVersion>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Create new instance of a TordeniaDbVersionProvider
        /// </summary>
        public TordeniaDbVersionProvider()
        {
        }

        /// <summary>
        /// Create new instance of a TordeniaDbVersionProvider
        /// </summary>
        public TordeniaDbVersionProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Checks if the db supports versions.
        /// </summary>
        public bool DoesDbSupportVersionNumber()
        {
            // Any row returned for the table TORDENIA_DBVE means the table exists. An empty result
            // means versions are not supported yet.
            using (DbDataReader reader = Connection.CreateCommand(Connection.DbTool.GetQueryFactory().GetTableInfo("TORDENIA_DBVE")).ExecuteReader())
            {
                return reader.HasRows;
            }
        }

        /// <summary>
        /// Create all the necessary tables and columns if there is not any already.
        /// </summary>
        public void PrepareDbForVersions()
        {
            // Table creation runs inside its own transaction scope.
            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                s_log.Debug("Preparing the database for supporting versions");

                // create necessary database objects to be able to use versions 
                Connection.DbTool.CreateUpdateTableNotInTransaction(typeof(TordeniaDbVersionTable));

                s_log.Debug("The database is prepared for supporting versions");

                // Complete is reached only if the table creation did not throw. Otherwise
                // disposing the scope abandons the work.
                transactionScope.Complete();
            }
        }
    }
}
