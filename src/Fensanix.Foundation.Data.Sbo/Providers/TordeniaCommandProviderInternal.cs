namespace Fensanix.Foundation.Data.Sbo.Providers
{
    using System.Data;
    using System.Reflection;
    using System.Transactions;

    using Fensanix.Foundation.Data.DbClient;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.Diagnostics;

    /// <summary>
    /// This class provides methods for query execution on internal TORDENIA build Databases.
    /// </summary>
    public class TordeniaCommandProviderInternal : TordeniaCommandProviderBase
    {
        /// <summary>
        /// The log instance.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaCommandProviderInternal"/> class.
        /// </summary>
        public TordeniaCommandProviderInternal()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaCommandProviderInternal"/> class.
        /// </summary>
        /// <param name="conn">The connection.</param>
        public TordeniaCommandProviderInternal(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Runs the query.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns>A <see cref="ISboRecordset"/>.</returns>
        public override ISboRecordset RunQuery(string query)
        {
            // The null last argument is passed on to the helper unchanged.
            return SboRecordsetHelper.RunQuery(s_log, query, Connection, null);
        }

        /// <summary>
        /// Runs the query.
        /// </summary>
        /// <param name="dbQueryBuilder">The DB query builder.</param>
        /// <returns>The recordset.</returns>
        public override ISboRecordset RunQuery(DbQueryBuilder dbQueryBuilder)
        {
            return SboRecordsetHelper.RunQuery(s_log, dbQueryBuilder, Connection);
        }

        /// <summary>
        /// Runs the query.
        /// </summary>
        /// <typeparam name="T">The type of the business object</typeparam>
        /// <param name="query">The query.</param>
        /// <returns>A <typeparamref name="T"/>.</returns>
        public override T RunQuery<T>(string query)
        {
            var wrapper = new T();
            // The new wrapper takes the open recordset, so disposing the wrapper is the caller's
            // job.
            wrapper.SourceRecordset = RunQuery(query);
            return wrapper;
        }

        /// <summary>
        /// Runs the query.
        /// </summary>
        /// <typeparam name="T">The type of the business object</typeparam>
        /// <param name="query">The query to be run.</param>
        /// <returns>A <typeparamref name="T"/>.</returns>
        public override T RunQuery<T>(DbQueryBuilder query)
        {
            var wrapper = new T();
            wrapper.SourceRecordset = RunQuery(query);
            return wrapper;
        }

        /// <summary>
        /// Runs the view.
        /// </summary>
        /// <param name="viewName">Name of the view that should be queried.</param>
        /// <param name="whereClause">WhereClause that should be used in select from a SAP view.</param>
        /// <param name="orderByClause">OrderBy clause that should be used in select from a SAP view.</param>
        /// <returns>Result of running the View as RecordSet object.</returns>
        public override ISboRecordset RunView(string viewName, string whereClause, string orderByClause)
        {
            // The plain wrapper is returned as an ISboRecordset, so SboRecordsetWrapper must
            // implement that interface.
            return RunView<SboRecordsetWrapper>(viewName, whereClause, orderByClause);
        }

        /// <summary>
        /// Runs the view.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns>The query result dataset.</returns>
        public static DataSet RunView(string query)
        {
            DataSet result = null;

            // The scope is completed only after the data is copied, so a failed query or
            // conversion leaves it uncompleted and it rolls back on dispose.
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // A separate connection is opened with the stored SBO credentials rather than any
                // caller's connection, and disposed once the data is copied.
                using (var conn = (TordeniaDbConnection)TordeniaDbConnectionMgr.GI.GetOpenSboConnection(SboHelper.SboUsername, SboHelper.SboPassword))
                {
                    var recordset = SboRecordsetHelper.RunQuery(s_log, query, conn, null);
                    // The data is copied into a DataSet while the connection is open, so the
                    // result can be used after it closes.
                    result = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, recordset);
                }

                scope.Complete();
            }

            return result;
        }
    }
}
