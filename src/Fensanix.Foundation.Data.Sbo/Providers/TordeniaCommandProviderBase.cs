namespace Fensanix.Foundation.Data.Sbo.Providers
{
    using System.Reflection;
    using System.Text;

    using Fensanix.Foundation.Data.DbClient;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Foundation.Data.SqlClient;
    using Fensanix.Foundation.Diagnostics;

    /// <summary>
    /// This abstract base class provide template for all classes that run commands for the DB (query, update, insert, delete).
    /// </summary>
    public abstract class TordeniaCommandProviderBase : SboProvider
    {
        /// <summary>
        /// The log instance.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Runs the view.
        /// </summary>
        /// <typeparam name="T">Type that must be derived from SboRecordsetWrapper.</typeparam>
        /// <param name="whereClause">WhereClause that should be used in select from a SAP view.</param>
        /// <param name="orderByClause">OrderBy clause that should be used in select from a SAP view.</param>
        /// <returns>Result of running the View query.</returns>
        /// <exception cref="Fensanix.Foundation.Validate.ValidateException">The view name must not be null nor empty.</exception>
        public T RunView<T>(string whereClause, string orderByClause) where T : SboRecordsetWrapper, new()
        {
            // The view name comes from the metadata registered for T, so T must be mapped to a
            // table or view.
            string viewName = BusinessObjectsInfo.Instance[typeof(T)].TableName;
            Validate.IsNotNullOrEmpty(viewName, "ViewName"); // $NON-NLS-1$
            return RunView<T>(viewName, whereClause, orderByClause);
        }

        /// <summary>
        /// Runs the view.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="orderByClause">The order by clause.</param>
        /// <returns>The query result.</returns>
        public ISboRecordset RunView(System.Type view, string whereClause, string orderByClause)
        {
            string viewName = BusinessObjectsInfo.Instance[view].TableName;

            // An unmapped type or a mapping with an empty name fails here, before any SQL is
            // built.
            Validate.IsNotNullOrEmpty(viewName, "ViewName"); // $NON-NLS-1$
            return RunView(viewName, whereClause, orderByClause);
        }

        /// <summary>
        /// Runs the view.
        /// </summary>
        /// <typeparam name="T">Type that must be derived from SboRecordsetWrapper.</typeparam>
        /// <param name="viewName">Name of the view that should be queried.</param>
        /// <param name="whereClause">WhereClause that should be used in select from a SAP view.</param>
        /// <param name="orderByClause">OrderBy clause that should be used in select from a SAP view.</param>
        /// <returns>Result of running the View query.</returns>
        /// <exception cref="Fensanix.Foundation.Validate.ValidateException">The <paramref name="viewName"/> must not be null nor empty.</exception>
        protected T RunView<T>(string viewName, string whereClause, string orderByClause) where T : SboRecordsetWrapper, new()
        {
            Validate.IsNotNullOrEmpty(viewName, "ViewName"); // $NON-NLS-1$

            var sb = new StringBuilder(255);

            sb.Append("SELECT * FROM ");        // $NON-NLS$
            // Only the view name is escaped; the where and order-by text goes into the SQL as it
            // is given.
            sb.Append(SqlCommandHelper.EscapeTableName(viewName));

            // A null or empty where clause selects every row of the view.
            if (!string.IsNullOrEmpty(whereClause))
            {
                sb.Append(" WHERE ");           // $NON-NLS$
                sb.Append(whereClause);
            }

            if (!string.IsNullOrEmpty(orderByClause))
            {
                sb.Append(" ORDER BY ");        // $NON-NLS$
                sb.Append(orderByClause);
            }

            // The caller owns the wrapper and the recordset inside it.
            return RunQuery<T>(sb.ToString());
        }

        /// <summary>
        /// Runs the query.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns>The recordset.</returns>
        public abstract ISboRecordset RunQuery(string query);

        /// <summary>
        /// Runs the query.
        /// </summary>
        /// <param name="dbQueryBuilder">The query builder.</param>
        /// <returns>The recordset.</returns>
        public abstract ISboRecordset RunQuery(DbQueryBuilder dbQueryBuilder);

        /// <summary>
        /// Runs the query.
        /// </summary>
        /// <typeparam name="T">The type of the business object</typeparam>
        /// <param name="query">The query.</param>
        /// <returns>A <typeparamref name="T"/>.</returns>
        public abstract T RunQuery<T>(string query) where T : SboRecordsetWrapper, new();

        /// <summary>
        /// Runs the query.
        /// </summary>
        /// <typeparam name="T">The type of the business object</typeparam>
        /// <param name="query">The query to be run.</param>
        /// <returns>A <typeparamref name="T"/>.</returns>
        public abstract T RunQuery<T>(DbQueryBuilder query) where T : SboRecordsetWrapper, new();

        /// <summary>
        /// Runs the view.
        /// </summary>
        /// <param name="viewName">Name of the view that should be queried.</param>
        /// <param name="whereClause">WhereClause that should be used in select from a SAP view.</param>
        /// <param name="orderByClause">OrderBy clause that should be used in select from a SAP view.</param>
        /// <returns>Result of running the View query.</returns>
        /// <exception cref="Fensanix.Foundation.Validate.ValidateException">The <paramref name="viewName"/> must not be null nor empty.</exception>
        public abstract ISboRecordset RunView(string viewName, string whereClause, string orderByClause);
    }
}
