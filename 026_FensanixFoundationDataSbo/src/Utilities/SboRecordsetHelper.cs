using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using System.Data;
using SAPbobsCOM;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Resources;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using System.ComponentModel;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    /// <summary>
    /// A helper class that executes all the queries needed by Fensanix
    /// </summary>
    public class SboRecordsetHelper
    {
        /// <summary>
        /// Runs before the first use of any SboRecordsetHelper member. Code that calls
        /// SboRecordsetHelperCommon before this class is touched sees these delegates unset.
        /// </summary>
        static SboRecordsetHelper()
        {
            SboRecordsetHelperCommon.s_SboRunQueryMethod = RunQuery;
            SboRecordsetHelperCommon.s_SboCopyRecordsetMethod = SboCopyRecordset;
        }

        public static void RunSqlScript(ILog log, Assembly assembly, string scriptName, TordeniaDbConnection conn)
        {
            string query = ResourceHelper.ReadResourceContentAsString(assembly, scriptName);
            SboRecordsetHelperCommon.RunSqlScript(log, query, conn);
        }

        public static ISboRecordset RunQuery(ILog log, DbQueryBuilder dbQueryBuilder, int? offset, int? limit, TordeniaDbConnection dbConn)
        {
            // Each bound is validated if given, but paging is applied only when both are present.
            // A lone offset or a lone limit is ignored. For example, offset 20 with limit 10 pages
            // the query; offset 20 alone does not.
            if (offset != null || limit != null)
            {
                if (offset != null && offset < 0)
                    throw new Exception("Offset should be non-negative integer.");

                if (limit != null && limit <= 0)
                    throw new Exception("Limit should be positive integer.");
            }

            return RunQuery(log, (offset != null && limit != null) ? dbQueryBuilder.Paging((int)offset, (int)limit).ToString() : dbQueryBuilder.ToString(), dbConn, dbQueryBuilder.ParameterValues);
        }

        private static string RunQuery_WorkaroundsForHANA(
                string query,
                TordeniaDbConnection dbConn,
                List<KeyValuePair<string, object>> parameterValues,
                DataTable dt)
        {
            // The changes apply only to HANA connections. Other server types get the query back
            // unchanged and no column handler.
            if (dbConn.ConnectionStringObject.ServerType == SboServerType.SboHANA)
            {
                // Every string column later added to dt has its MaxLength doubled by
                // Columns_CollectionChanged.
                dt.Columns.CollectionChanged += new CollectionChangeEventHandler(Columns_CollectionChanged);

                if (query != null && parameterValues != null)
                {
                    // Names are replaced from last to first. A name that has an earlier name as a
                    // prefix must therefore come later in the list, or the shorter replacement
                    // would cut into it first.
                    for (int i = parameterValues.Count - 1; i >= 0; i--)
                    {
                        KeyValuePair<string, object> kvp = parameterValues[i];
                        // Every occurrence of the name becomes a positional "?". A name used twice
                        // yields two placeholders for one list entry.
                        query = query.Replace(kvp.Key, "?");
                    }
                }
            }
            return query;
        }

        private static void RunQuery_AddParameters(TordeniaDbConnection dbConn, List<KeyValuePair<string, object>> parameterValues, DbCommand cmd)
        {
            // Oracle parameters are added without names, so the list order must match the
            // placeholder order in the SQL. Other servers bind by name.
            if(dbConn.DbTool.DbServerType == DbServerType.Oracle)
            {
                foreach (KeyValuePair<string, object> kv in parameterValues)
                {
                    DbTool.AddInputParameter(cmd, null, kv.Value);
                }
            }
            else
            {
                foreach (KeyValuePair<string, object> kv in parameterValues)
                {
                    DbTool.AddInputParameter(cmd, kv.Key, kv.Value);
                }
            }
        }

        static void Columns_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            if (e.Action != CollectionChangeAction.Add) return;
            DataColumn dc = e.Element as DataColumn;
            
            if (dc != null)
            {
                if (dc.DataType == typeof(String))
                {
                    // The limit 1073741823 is half of int.MaxValue, so doubling cannot overflow:
                    // 1073741823 becomes 2147483646, and 50 becomes 100.
                    if(dc.MaxLength <= 1073741823)
                        dc.MaxLength = dc.MaxLength * 2;
                }
            }
        }

        private static SboRecordset RunQuery(ILog log, string query, SboConnection connection, bool withReturn = true)
        {
            Validate.IsNotNull(connection, "SboConnection");
            Validate.IsNotNullOrEmpty(query, "query");
            Validate.IsNotNull(log, "Log");
            SAPbobsCOM.Recordset sboRs = null;
            // Stays true until the recordset is handed to the caller. On every other exit path the
            // finally block releases it.
            bool cleanupResources = true;

            try
            {
                sboRs = SboHelper.GetSBOBusinessObject<SAPbobsCOM.Recordset>(connection, BoObjectTypes.BoRecordset);
                // An ambient transaction that is no longer Active is rejected before any SQL is
                // sent.
                if (System.Transactions.Transaction.Current != null && System.Transactions.Transaction.Current.TransactionInformation.Status != System.Transactions.TransactionStatus.Active)
                {
                    throw new System.Transactions.TransactionException("Transaction.Current exists and is not in the Active state.");
                }
                string originalQuery;
                if (connection.ConnectionStringObject.ServerType == SboServerType.SboHANA)
                {
                    SboCommand.DoQuery(sboRs, query, log);
                    // On HANA the query runs as given. On other servers it runs wrapped, and
                    // OriginalQuery holds the text that was actually executed.
                    originalQuery = query;
                }
                else
                {
                    // wrap query into EXECUTE - do not use format with new lines to avoid problems with MySQL
                    StringBuilder executeQry = new StringBuilder(254);
                    executeQry.Append("EXECUTE(");
                    // The whole query is passed to EXECUTE as one escaped string literal, so
                    // quotes inside it must survive FormatAndEscapeColumnValue.
                    executeQry.Append(SqlCommandHelper.FormatAndEscapeColumnValue(query, connection.DbCultureInfo));
                    executeQry.Append(")");

                    // Special Handling for Sql Server
                    SboCommand.DoQuery(sboRs, executeQry.ToString(), log);
                    originalQuery = executeQry.ToString();
                }
                                 
                if (log.IsDebugEnabled)
                {
                    // The arguments are in order {0} query, {1} count, matching the placeholders,
                    // which appear in reverse.
                    log.DebugFormat("Found {1} records by running query '{0}'", query, sboRs.RecordCount);
                }
                if (!withReturn)
                {
                    // cleanupResources is still true here, so the recordset is released in the
                    // finally block.
                    return null;
                }
                // From here on, the returned SboRecordset owns the COM recordset and is
                // responsible for releasing it.
                cleanupResources = false;
                return new SboRecordset() { InternalObject = sboRs, OriginalQuery = originalQuery };
            }
            catch (FensanixException)
            {
                // FensanixExceptions pass through unchanged. Everything else is wrapped so callers
                // see a single exception type that carries the query.
                throw;
            }
            catch (Exception e)
            {
                throw new FensanixException(FensanixErrors.ErrorRunningRecordsetQuery(log, query, e));
            }
            finally
            {
                if (cleanupResources && sboRs != null)
                {
                    Marshal.ReleaseComObject(sboRs);
                    sboRs = null;
                    // Forces collection after the release.
                    GC.Collect();
                }
            }
        }

        /// <summary>
        /// Executes a query on the DB. Ignores the return recordset.
        /// </summary>
        /// <param name="qry">query to be executed</param>
        /// <param name="connection">connection object to the DB</param>
        public static void RunQueryNoReturn(ILog log, string query, SboConnection connection)
        {
            RunQuery(log, query, connection, false);
        }

        /// <summary>
        /// Converts a sbo field type into system .net type
        /// </summary>
        /// <param name="fieldType">sbo type to be converted</param>
        /// <returns>diverson of the system .net type or the sbo type</returns>
        private static Type ConvertSboFieldTypeToType(BoFieldTypes fieldType)
        {
            // db_Numeric maps to int. Any type not listed falls back to string.
            switch (fieldType)
            {
                case BoFieldTypes.db_Alpha:
                    return typeof(string);
                case BoFieldTypes.db_Date:
                    return typeof(DateTime);
                case BoFieldTypes.db_Float:
                    return typeof(double);
                case BoFieldTypes.db_Memo:
                    return typeof(string);
                case BoFieldTypes.db_Numeric:
                    return typeof(int);
                default:
                    return typeof(string);
            }
        }

        public static string GetSelectPartsColumnWithOptionalIsNull(string tableName, string columnName, string alias, TordeniaDbConnection dbConn)
        {
            string newColumnName;
            // Connections that return real nulls need no extra column. Otherwise the "_IsNull"
            // helper column is added only when an alias is given.
            if (dbConn.ReturnsNullValues)
            {
                if (!String.IsNullOrEmpty(alias))
                {
                    newColumnName = SqlCommandHelper.EscapeTableColumnNameWithAlias(tableName, columnName, alias);
                }
                else
                {
                    newColumnName = SqlCommandHelper.EscapeTableColumnName(tableName, columnName);
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(alias))
                {
                    newColumnName = SqlCommandHelper.EscapeTableColumnNameWithAlias(tableName, columnName, alias) + ", " +
                                        SboRecordsetHelperCommon.GetSelectPartIsColumnNull(tableName, columnName, alias);
                }
                else
                {
                    newColumnName = SqlCommandHelper.EscapeTableColumnName(tableName, columnName);
                }
            }
            return newColumnName;
            
        }

        //keep this public since is used in dynamic linq code
        public static bool IsColumnThatChecksNullValue(string columnName)
        {
            // Case-sensitive suffix test. A null name throws NullReferenceException.
            return columnName.EndsWith("_IsNull");
        }

        //keep this public since is used in dynamic linq code
        public static string GetColumnNameFromSpecialColumnName(string specialColumnName)
        {
            if (SboRecordsetHelper.IsColumnThatChecksNullValue(specialColumnName))
            {
                // Strips the suffix, so "Qty_IsNull" becomes "Qty". Names without the suffix come
                // back unchanged.
                return specialColumnName.Substring(0, specialColumnName.Length - "_IsNull".Length);
            }
            else
            {
                return specialColumnName;
            }
        }

        private static int GetCommandTimeOut()
        {
            string cmdTimeoutString = ConfigMgr.GI.GetAppSetting("CommandTimeout");
            int commTimeOut;
            // Falls back to 30 when the setting is missing or not an integer. Zero and negative
            // values are passed through as they are.
            if (!String.IsNullOrEmpty(cmdTimeoutString)
                && Int32.TryParse(cmdTimeoutString, out commTimeOut))
            {
                return commTimeOut;
            }
            else
            {
                return 30;
            }
        }

        /// <summary>
        /// Get the null column, for an existant Column in a query.
        /// The name of the generated column is compliant with the column name extension declared in SBOSqlHelper.
        /// This function will work only with SELECT statements!
        /// </summary>
        public static void AddNullColumnWithNameAndIsColumnNull(DbQueryBuilder qb, string columnName)
        {
            SboRecordsetHelper.AddNullColumnWithNameAndIsColumnNull(qb, columnName, null);
        }

        /// <summary>
        /// Get the null column, for an existant Column in a query.
        /// The name of the generated column is compliant with the column name extension declared in SBOSqlHelper.
        /// This function will work only with SELECT statements!
        /// </summary>
        public static void AddNullColumnWithNameAndIsColumnNull(DbQueryBuilder qb, string columnName, Type columnDataType)
        {
            Validate.IsNotNull(qb, "DbQueryBuilder");
            if (columnDataType != null)
            {
                // Only DateTime gets a cast null column, matched by full type name. All other
                // types, and a null type, get a plain null column.
                if (columnDataType.ToString() == "System.DateTime")
                {
                    SqlCommandHelper.AddNullColumnCastedWithName(qb, columnName, "DateTime");
                }
                else
                {
                    SqlCommandHelper.AddNullColumnWithName(qb, columnName);
                }
            }
            else
            {
                SqlCommandHelper.AddNullColumnWithName(qb, columnName);
            }
            // Starts with a comma, so qb must already hold at least one select item. The flag
            // column is the constant 1, named with the special null-check suffix.
            qb.AppendFormat(", {0} AS {1}", 1, qb.AsIdentifier(SqlCommandHelper.GetSpecialColumnNameForNullCheck(columnName)));
        }

        /// <summary>
        /// Runs a query on the connection
        /// </summary>
        /// <param name="log"></param>
        /// <param name="dbQueryBuilder">The query</param>
        /// <param name="dbConn">connection of the connection</param>
        /// <returns>recordset of the reuslt</returns>
        public static ISboRecordset RunQuery(ILog log, DbQueryBuilder dbQueryBuilder, TordeniaDbConnection dbConn)
        {
            return SboRecordsetHelperCommon.RunQuery(log, dbQueryBuilder.ToString(), dbConn, dbQueryBuilder.ParameterValues);
        }

        public static T RunQuery<T>(ILog log, DbQueryBuilder dbQueryBuilder, TordeniaDbConnection connection)
            where T : SboRecordsetWrapper, new()
        {
            T result = new T();
            result.SourceRecordset = RunQuery(log, dbQueryBuilder, connection);
            return result;
        }

        /// <summary>
        /// Runs a query on the connection
        /// </summary>
        /// <param name="qry">query to be executed</param>
        /// <param name="connection">connection of the connection</param>
        /// <returns>recordset of the reuslt</returns>
        public static ISboRecordset RunQuery(ILog log, string query, TordeniaDbConnection dbConn, List<KeyValuePair<string, object>> parameterValues = null)
        {
            Validate.IsNotNull(dbConn, "Connection");

            // SBO connections get the parameter values substituted into the SQL text before it
            // runs. Direct connections pass the values on separately. Any other connection type
            // throws.
            if (dbConn is SboConnection)
            {
                SboConnection sboCnn = dbConn as SboConnection;
                query = SboRecordsetHelperCommon.ReplacePreparedStatementParametersToValues(query, sboCnn.DbTool, parameterValues);
                return SboRecordsetHelper.RunQuery(log, query, sboCnn);
            }
            else if (dbConn is TordeniaDbConnectionDirect)
            {
                return SboRecordsetHelperCommon.RunQuery(log, query, dbConn, parameterValues);
            }
            else
                throw new FensanixException("Unknown type of TordeniaDbConnection in dbConn parameter");
        }

        public static void RunQueryNoReturn(ILog log, DbQueryBuilder qryBuilder, TordeniaDbConnection connection)
        {
            SboRecordsetHelperCommon.RunQueryNoReturn(log, qryBuilder, connection);
        }

        /// <summary>
        /// Executes a query on the DB. Ignores the return Recordset.
        /// </summary>
        /// <param name="qry">object representing the needed query
        /// </param>
        /// <param name="connection">connection of the DB</param>
        public static void RunQueryNoReturn(ILog log, string query, TordeniaDbConnection connection)
        {
            SboRecordsetHelperCommon.RunQueryNoReturn(log, query, connection);
        }

        /// <summary>
        /// Converts the Sbo recordset in to a DataSet
        /// </summary>
        public static DataSet ConvertRecordsetToDataSet(ILog log, ISboRecordset sboRs)
        {
            return SboRecordsetHelperCommon.ConvertRecordsetToDataSet(log, sboRs);
        }

        private static DataSet SboCopyRecordset(ILog log, ISboRecordset sboRs)
        {
            DataSet ds = new DataSet();
            // EnforceConstraints is off, so constraint rules are not checked when rows are added.
            // The invariant locale keeps the DataSet's formatting independent of the current
            // culture.
            ds.EnforceConstraints = false; //we don't validate chechConstrains in the DataSet. This is a throw away DataSet. The application logic must do the validation if needed.
            ds.Locale = System.Globalization.CultureInfo.InvariantCulture;
            // Throws unless sboRs is an SboRecordset, so the cast below is never null.
            Validate.IsOfType(sboRs, "sboRs", typeof(SboRecordset));
            DataTable dt = ds.Tables.Add("Recordset");
            SboRecordset rsSource = sboRs as SboRecordset;
            int numberOfColumns = rsSource.FieldCount;

            for (int i = 0; i < numberOfColumns; i++)
            {
                Field currentField = rsSource.Fields.Item(i);
                string curremtColumnName = currentField.Name;
                //Here we check if the query returns the _IsNull special columns
                if (SboRecordsetHelper.IsColumnThatChecksNullValue(curremtColumnName))
                {
                    string normalColumnName = SboRecordsetHelper.GetColumnNameFromSpecialColumnName(curremtColumnName);
                    DataColumn normalColumn = dt.Columns[normalColumnName];
                    if (normalColumn != null)
                    {
                        log.DebugFormat("Column '{0}' found for special column '{1}'. The column '{0}' is set that it allow to be DBNull.", normalColumnName, curremtColumnName);
                        normalColumn.AllowDBNull = true;
                    }
                    else
                        log.WarnFormat("No column '{0}' found for the special column '{1}'. " +
                            "The special columns must always be after the normal column in a SELECT statement. " +
                            "This means that the '{0}' is not marked as AllowedDBNull because it can not be found.", normalColumnName, curremtColumnName);
                }
                else
                {
                    // Columns are typed from the SBO field type, so values must be convertible to
                    // that type when rows are added.
                    DataColumn currentDataColumn = dt.Columns.Add(curremtColumnName, ConvertSboFieldTypeToType(currentField.Type));
                    currentDataColumn.AllowDBNull = false;//the default is that we don't allow null values. Also we cannot set allow DBnull for special columns.
                    log.DebugFormat("Column with name '{0}' added to the dataSet. By default DBNull values are not allowed for this column.", curremtColumnName);
                }
            }

            //load the records from the Recordset into the dataSet
            while (!rsSource.EoF)
            {
                object[] values = new object[dt.Columns.Count];
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    DataColumn currentDc = dt.Columns[i];
                    // Null is turned into DBNull only for columns flagged by an "_IsNull" partner.
                    // For other columns a null value goes in as it is.
                    if (currentDc.AllowDBNull)
                    {
                        object val;
                        val = rsSource[currentDc.ColumnName];
                        if (val == null)
                        {
                            values[i] = DBNull.Value;
                        }
                        else
                        {
                            values[i] = val;
                        }
                    }
                    else
                    {
                        values[i] = rsSource[currentDc.ColumnName];
                    }
                }
                // Each row is added through the column list of dt, so the "_IsNull" fields are
                // never copied into it.
                dt.Rows.Add(values);
                // Reads forward to the end. The source recordset is left at EoF afterwards.
                rsSource.MoveNext();
            }

            //mark all columns that AllowDBNull. because we don't run any queries from here, there is now use setting it to non null.
            //The dataSet is used as a source for datatable.
            foreach (DataColumn dc in dt.Columns)
            {
                // The NOT NULL rule applies only while loading. Afterwards every column accepts
                // DBNull and can be edited.
                dc.AllowDBNull = true;
                dc.AutoIncrement = false;
                dc.ReadOnly = false;
            }

            return ds;
        }

        public static T RunQuery<T>(ILog log, string query, TordeniaDbConnection dbConn)
            where T : SboRecordsetWrapper, new()
        {
            T result = new T();
            result.SourceRecordset = SboRecordsetHelperCommon.RunQuery(log, query, dbConn, null);
            return result;
        }
                
        public static void RunSqlScript(ILog log, string script, TordeniaDbConnection connection)
        {
            SboRecordsetHelperCommon.RunSqlScript(log, script, connection);
        }

        public static string GetSelectPartsColumnAndIsColumnNull(string tableName, string columnName, string newColumnName)
        {
            return SboRecordsetHelperCommon.GetSelectPartsColumnAndIsColumnNull(tableName, columnName, newColumnName);
        }

        public static void GetSelectPartsColumnAndIsColumnNull(DbQueryBuilder qryBuilder, string tableName, string columnName, string newColumnName)
        {
            SboRecordsetHelperCommon.GetSelectPartsColumnAndIsColumnNull(qryBuilder, tableName, columnName, newColumnName);
        }

        public static void GetSelectPartsColumnAndIsColumnNull(StringBuilder strBuilder, string tableName, string columnName, string newColumnName)
        {
            SboRecordsetHelperCommon.GetSelectPartsColumnAndIsColumnNull(strBuilder, tableName, columnName, newColumnName);
        }

        /// <summary>
        /// Replaces all values in qryBuilder with ? for prepared statement execution
        /// </summary>
        public static string ReplacePreparedStatementParametersToValues(DbQueryBuilder qryBuilder)
        {
            return SboRecordsetHelperCommon.ReplacePreparedStatementParametersToValues(qryBuilder);
        }

    }
}
