/*
 * Master-data provider for TordeniaDbVersion records, plus two schema helpers. One checks whether
 * the database already has the version table; the other creates or updates that table from its
 * TordeniaDbVersionTable definition. Callers can run the check first and call PrepareDbForVersions
 * when it returns false.
 */
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class TordeniaDbVersionProvider : TordeniaUserTableMasterDataProvider<TordeniaDbVersion>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public TordeniaDbVersionProvider()
        {
        }

        public TordeniaDbVersionProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// True only when the table-info query for TORDENIA_DBVE returns rows, which is how the table's
        /// presence is detected.
        /// </summary>
        public bool DoesDbSupportVersionNumber()
        {
            // The query text comes from the connection's DbTool query factory, so the table-info
            // SQL follows whichever database tool the connection uses. The reader is disposed by
            // the using block as soon as HasRows has been read.
            TordeniaDbCommand command = Connection.CreateCommand(Connection.DbTool.GetQueryFactory().GetTableInfo("TORDENIA_DBVE"));
            using (var reader = command.ExecuteReader())
            {
                return reader.HasRows;
            }
        }

        public void PrepareDbForVersions()
        {
            // The table creation runs inside a new transaction scope. Complete is reached only if
            // CreateUpdateTableNotInTransaction returns without throwing; otherwise the scope is
            // disposed uncompleted.
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                s_log.Debug("Preparing the database for supporting versions");
                Connection.DbTool.CreateUpdateTableNotInTransaction(typeof(TordeniaDbVersionTable));
                s_log.Debug("The database is prepared for supporting versions");
                ts.Complete();
            }
        }
    }
}
