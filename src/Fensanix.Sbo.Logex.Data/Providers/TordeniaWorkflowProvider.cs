/*
 * Reads workflow records from the TORDENIA_WOFL table and turns them into business objects,
 * building its SQL text through SqlCommandHelper so table, column and value parts are escaped.
 * GetAllWorkflows loads the metadata rows in a fixed type order and then resolves each key into a
 * specialized workflow. It does this by asking the script provider first and the Wwf provider
 * second. The lookups by name and by type name expect zero or one matching row and load the full
 * object through GetBO. Every query uses this.Connection, so it must be set before any of them is
 * called.
 */
namespace Fensanix.Sbo.Logex.Data.Providers
{
    #region using block
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using Fensanix.Foundation;
    using Fensanix.Foundation.Data;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.Providers;
    using Fensanix.Foundation.Data.Sbo.Providers.Generics;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.Data.SqlClient;
    using Fensanix.Foundation.Diagnostics;
    using Fensanix.Sbo.Logex.Data.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.ViewObjects;
    using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;
    #endregion
    /// <summary>
    /// Represents main workflow provider.
    /// </summary>
    public class TordeniaWorkflowProvider : TordeniaDataInternalKeyProvider<TordeniaWorkflow>
    {
        #region Private fields
        /// <summary>
        /// The logger is shared by all instances and named after the declaring type, found through
        /// reflection.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaWorkflowProvider"/> class.
        /// </summary>
        public TordeniaWorkflowProvider()
            : base()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaWorkflowProvider"/> class with specified database connection.
        /// </summary>
        /// <param name="conn">
        /// The connection.
        /// </param>
        public TordeniaWorkflowProvider(TordeniaDbConnection conn)
            : base()
        {
            // Every query method reads this connection; the parameterless constructor does not set
            // it, so callers using that constructor must assign Connection themselves.
            Connection = conn;
        }
        #endregion

        /// <summary>
        /// Gets new instance of the BO.
        /// </summary>
        /// <returns>New instance of a BO.</returns>
        public override TordeniaWorkflow GetNewBO()
        {
            // The base class builds the empty object, and only then is ObjType stamped, so a new
            // workflow already satisfies the ObjType rule in CheckBO.
            TordeniaWorkflow tordeniaWorkflow = base.GetNewBO();
            tordeniaWorkflow.ObjType = "TORDENIA_WOFL";
            return tordeniaWorkflow;
        }

        /// <summary>
        /// Gets all workflow which are accessible from the Fensanix.
        /// </summary>
        /// <returns>Returns array of specialized TordeniaWorkflows.</returns>
        public Collection<TordeniaWorkflowBase> GetAllWorkflows()
        {
            // Sorts the workflows by type, so that we can pass them to widget in order main flow - sub flow - hook flow
            StringBuilder orderByClauseBuilder = new StringBuilder();
            // The CASE expression turns MAIN_FLOW into '1', SUB_FLOW into '2' and HOOK_FLOW into
            // '3'; any other Type value is used as its own sort key.
            orderByClauseBuilder.AppendFormat("CASE {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_WOFL", "Type"));
            orderByClauseBuilder.AppendFormat(" WHEN {0} THEN '1'", SqlCommandHelper.FormatAndEscapeColumnValue("MAIN_FLOW", Connection.DbCultureInfo));
            orderByClauseBuilder.AppendFormat(" WHEN {0} THEN '2'", SqlCommandHelper.FormatAndEscapeColumnValue("SUB_FLOW", Connection.DbCultureInfo));
            orderByClauseBuilder.AppendFormat(" WHEN {0} THEN '3'", SqlCommandHelper.FormatAndEscapeColumnValue("HOOK_FLOW", Connection.DbCultureInfo));
            orderByClauseBuilder.AppendFormat(" ELSE {0} END", SqlCommandHelper.EscapeTableColumnName("TORDENIA_WOFL", "Type"));
            // The comma starts a second ORDER BY key, so workflows of the same type are ordered by
            // Name.
            orderByClauseBuilder.Append(",");
            SqlCommandHelper.AddTableColumnName(orderByClauseBuilder, "TORDENIA_WOFL", "Name");

            Collection<TordeniaWorkflow> data = new Collection<TordeniaWorkflow>();
            // A null where clause means every row of the table is loaded, in the order built
            // above.
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, this.Connection, typeof(TordeniaWorkflow), null, orderByClauseBuilder.ToString(), false, data);

            Collection<TordeniaWorkflowBase> workflows = new Collection<TordeniaWorkflowBase>();
            foreach (TordeniaWorkflow workflow in data)
            {
                // One extra lookup runs per row, and the collection keeps the query's order with
                // whatever GetSpecializedWorkflow returns for each key.
                workflows.Add(GetSpecializedWorkflow(workflow.InternalKey));
            }

            return workflows;
        }

        /// <summary>
        /// Gets the specialized type of a workflow.
        /// </summary>
        /// <param name="key">Internal key of the metadata of a wokrflow.</param>
        /// <returns>The BO stored in DB.</returns>
        public TordeniaWorkflowBase GetSpecializedWorkflow(int key)
        {
            s_log.DebugFormat("Getting specialized workflow with key '{0}'", key);

            // The Wwf provider is asked only when the script provider returns null; if both return
            // null, so does this method. Both providers are created fresh on the same connection.
            return (TordeniaWorkflowBase)new TordeniaWorkflowScriptProvider(this.Connection).GetBO(key) ??
                   (TordeniaWorkflowBase)new TordeniaWorkflowWwfProvider(this.Connection).GetBO(key);
        }

        /// <summary>
        /// Gets existing workflow which is accessible from the Fensanix.
        /// </summary>
        /// <param name="name">The workflow's UNIQUE name.</param>
        /// <returns>Returns TordeniaWorkflow specialized. TordeniaWorkflow if type is not supported.</returns>
        public TordeniaWorkflow GetWorkflowByName(string name)
        {
            s_log.DebugFormat("Getting workflow with name '{0}'", name);
            string sqlStatement = SboCommands.GetQueryGetWorkflowByName(name, this.Connection.DbCultureInfo);

            using (var record = SboRecordsetHelper.RunQuery(s_log, sqlStatement, Connection))
            {
                int recordCount = record.RecordCount;
                // A count of zero returns null, one loads the workflow, and more than one throws a
                // FensanixException built by MoreThanOneBusinessObjectFound.
                switch (recordCount)
                {
                    case 0:
                        s_log.DebugFormat("No workflow found with name '{0}'", name);
                        return null;
                    case 1:
                        s_log.DebugFormat("Workflow found with name '{0}'", name);
                        // The query only supplies the key, so a second round trip through GetBO
                        // loads the complete workflow.
                        return this.GetBO((int)record["InternalKey"]);
                    default:
                        s_log.DebugFormat("'{0}' workflows found with name '{1}'", recordCount, name);
                        throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaWorkflow).ToString(), recordCount));
                }
            }
        }

        /// <summary>
        /// Gets existing workflow which is accessible from the Fensanix.
        /// </summary>
        /// <param name="typeName">The workflow's UNIQUE type name.</param>
        /// <returns>Returns TordeniaWorkflow specialized. TordeniaWorkflow if type is not supported.</returns>
        public TordeniaWorkflow GetWorkflowByTypeName(string typeName, int? ignoreThisCode)
        {
            s_log.DebugFormat("Getting workflow with type '{0}'", typeName);
            // ignoreThisCode is handed to the query builder together with typeName and the
            // connection's culture.
            string sqlStatement = SboCommands.GetQueryGetWorkflowByTypeName(typeName, ignoreThisCode, this.Connection.DbCultureInfo);

            using (var record = SboRecordsetHelper.RunQuery(s_log, sqlStatement, Connection))
            {
                int recordCount = record.RecordCount;
                // The same rule applies as for the name lookup: zero rows give null, one row loads
                // by InternalKey, and more rows throw.
                switch (recordCount)
                {
                    case 0:
                        s_log.DebugFormat("No workflow found with name '{0}'", typeName);
                        return null;
                    case 1:
                        s_log.DebugFormat("Workflow found with name '{0}'", typeName);
                        return this.GetBO((int)record["InternalKey"]);
                    default:
                        s_log.DebugFormat("'{0}' workflows found with name '{1}'", recordCount, typeName);
                        throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaWorkflow).ToString(), recordCount));
                }
            }
        }

        /// <summary>
        /// Errors are collected instead of thrown, with the base checks running first, so the
        /// caller sees every problem at once.
        /// </summary>
        protected override void CheckBO(System.Collections.ObjectModel.Collection<FensanixError> errors, TordeniaWorkflow bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            if (string.IsNullOrEmpty(bo.ObjType))
            {
                errors.Add(FensanixErrors.WorkflowTypeOfWorkflowIsNotFilledIn(s_log, bo.Name));
            }

            if (string.IsNullOrEmpty(bo.ExecutionType))
            {
                errors.Add(FensanixErrors.WorkflowTypeOfWorkflowIsNotFilledIn(s_log, bo.Name));
            }

            // Because Name is trimmed first, a name made only of spaces counts as not filled in;
            // Name itself must not be null here, since Trim is called on it.
            if (string.IsNullOrEmpty(bo.Name.Trim()))
            {
                errors.Add(FensanixErrors.NameOfWorkflowIsNotFilledIn(s_log));
            }
        }

        /// <summary>
        /// Each value is a separate bit, so filters combine: MainFlows | HookFlows is 5 and selects
        /// both types.
        /// </summary>
        [Flags]
        public enum WorkflowTypeFilter
        {
            MainFlows = 1,
            SubFlows = 2,
            HookFlows = 4,
            VoidFlows = 8,
        }

        private static string GetQueryGetWorkflowCodeName(WorkflowTypeFilter flowTypes, CultureInfo cultureInfo)
        {
            StringBuilder sqlBuilder = new StringBuilder(255);

            sqlBuilder.Append("SELECT ");
            sqlBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
            sqlBuilder.Append(", ");
            sqlBuilder.Append(SqlCommandHelper.EscapeColumnName("Name"));
            sqlBuilder.Append(" FROM ");
            sqlBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_WOFL"));

            // Each set bit adds its type string; for a filter of 5 the list becomes MAIN_FLOW,
            // HOOK_FLOW.
            List<string> workflowTypes = new List<string>();
            if ((flowTypes & WorkflowTypeFilter.MainFlows) != 0) { workflowTypes.Add("MAIN_FLOW"); }
            if ((flowTypes & WorkflowTypeFilter.SubFlows) != 0) { workflowTypes.Add("SUB_FLOW"); }
            if ((flowTypes & WorkflowTypeFilter.HookFlows) != 0) { workflowTypes.Add("HOOK_FLOW"); }
            if ((flowTypes & WorkflowTypeFilter.VoidFlows) != 0) { workflowTypes.Add("VOID"); }

            // A filter of 0 adds no WHERE clause, so the query returns workflows of every type.
            if (workflowTypes.Count > 0)
            {
                // The list is passed as a single object so that it is formatted into the contents
                // of the IN list with the connection's culture.
                sqlBuilder.AppendFormat(" WHERE {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_WOFL", "Type"), SqlCommandHelper.FormatAndEscapeColumnValue((object)workflowTypes, cultureInfo));
            }

            // Rows are ordered only by Name, not by type as in GetAllWorkflows.
            sqlBuilder.Append(" ORDER BY ");
            sqlBuilder.Append(SqlCommandHelper.EscapeColumnName("Name"));

            return sqlBuilder.ToString();
        }

        #region TordeniaRepositoryBase methods
        public TordeniaGetWorkflow GetWorkflowCodeName(WorkflowTypeFilter flowTypes)
        {
            // The SQL is built from the filter and run through TordeniaCommandProviderInternal on
            // the same connection, and the rows are mapped into TordeniaGetWorkflow.
            return new TordeniaCommandProviderInternal(Connection).RunQuery<TordeniaGetWorkflow>(GetQueryGetWorkflowCodeName(flowTypes, Connection.DbCultureInfo));
        }
        #endregion
    }
}
