using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Transactions;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Resources;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    public static partial class SboRecordsetHelper
    {
        public static class Definitions
        {
            public const int COLUMN_IS_NULL = 1;
            public const int COLUMN_IS_NOT_NULL = 0;
            public const string LAST_PART_COLUMN_IS_NULL_VALUE = "_IsNull";

            public const string CONFIG_KEY_COMMAND_TIMEOUT = "CommandTimeout";
            public const int DEFAULT_COMMAND_TIMEOUT = 30;
        }

        public static void RunSqlScript(ILog log, string script, TordeniaDbConnection connection)
        {
            // The script is split on a GO that starts a line after CRLF. A script with only LF
            // line endings, or with GO as its first line, is not split there.
            string[] sqlscript = script.Split(new[] { "\r\nGO" }, StringSplitOptions.RemoveEmptyEntries);

            log.DebugFormat("The query '{0}' is split in '{1}'. The split is done on '{2}'", script, sqlscript.Length, "\r\nGO");

            // All batches run inside a single transaction scope, so one failing batch rolls back
            // the batches before it. Complete is reached only when every batch succeeded.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                DbCommand cmd = connection.CreateCommand();
                foreach (string sql in sqlscript)
                {
                    if (!StringHelper.IsNullOrEmptyOrWhitespace(sql))
                    {
                        // Every batch gets the "--[RA-]" comment line in front of it. Empty and
                        // whitespace-only pieces are skipped, so no empty command is run.
                        cmd.CommandText = "--[RA-]\r\n" + sql;
                        cmd.ExecuteNonQuery();
                    }
                }
                scope.Complete();
            }
        }

        public static void RunSqlScript(ILog log, Assembly assembly, string scriptName, TordeniaDbConnection conn)
        {
            string query = ResourceHelper.ReadResourceContentAsString(assembly, scriptName);
            RunSqlScript(log, query, conn);
        }

        #region RunQuery common RunQuery code

        internal static T ConvertValueToTypedValue<T>(object value)
        {
            if ((value == null) || (value == DBNull.Value))
                return default(T);

            // A query can return integer columns as Int64 even when Int32 is requested, so such
            // values are narrowed here. A value outside the Int32 range wraps around instead of
            // failing.
            if ((typeof(T) == typeof(Int32)) || (typeof(T) == typeof(Int32?)))
            {
                // When running something like: 'SELECT TOP 10 CardCode FROM OCRD' CardCode will get type Int64 instead of Int32
                if (value is Int64)
                    return (T)(object)(Int32)(Int64)value;
            }

            // Any other mismatch between the value's type and T throws InvalidCastException. Null
            // and DBNull give default(T), which is 0 for Int32 and null for Int32?.
            return (T)value;
        }

        /// <summary>
        /// Run SQL Query on the database connection - the results are returned in DataSet-populated ISboRecordset object.
        /// </summary>
        /// <param name="log"></param>
        /// <param name="dbQueryBuilder"></param>
        /// <param name="dbConn">TordeniaDbConnection which will be used to get data.</param>
        /// <returns>ISboRecordset object which represents the Recordset object that is used to retrieve data.</returns>
        public static ISboRecordset RunQuery(ILog log, DbQueryBuilder dbQueryBuilder, TordeniaDbConnection dbConn)
        {
            return RunQuery(log, dbQueryBuilder.ToString(), dbConn, dbQueryBuilder.ParameterValues);
        }

        /// <summary>
        /// Run SQL Query on the database connection - the results are returned in DataSet-populated ISboRecordset object.
        /// </summary>
        /// <param name="log"></param>
        /// <param name="dbQueryBuilder"></param>
        /// <param name="offset">Non-negative integer.</param>
        /// <param name="limit">Positive integer.</param>
        /// <param name="dbConn">TordeniaDbConnection which will be used to get data.</param>
        /// <returns>ISboRecordset object which represents the Recordset object that is used to retrieve data.</returns>
        public static ISboRecordset RunQuery(ILog log, DbQueryBuilder dbQueryBuilder, int? offset, int? limit, TordeniaDbConnection dbConn)
        {
            // Offset and limit must be given together. If only one is given, an exception is
            // thrown; if neither is given, the query runs without paging.
            if (offset.HasValue || limit.HasValue)
            {
                if (!offset.HasValue || offset < 0)
                    throw new Exception("Offset should be non-negative integer.");
                if (!limit.HasValue || limit <= 0)
                    throw new Exception("Limit should be positive integer.");
            }

            string query = (offset.HasValue && limit.HasValue)
                               ? dbQueryBuilder.Paging(offset.Value, limit.Value).ToString()
                               : dbQueryBuilder.ToString();

            return RunQuery(log, query, dbConn, dbQueryBuilder.ParameterValues);
        }

        /// <summary>
        /// Run SQL Query on the database connection - the results are returned in DataSet-populated ISboRecordset object.
        /// </summary>
        /// <param name="log"></param>
        /// <param name="query"></param>
        /// <param name="dbConn">TordeniaDbConnection which will be used to get data.</param>
        /// <param name="parameterValues">Key-value pairs of parameters and their associated values in query. E.g.: WHERE table.id IN (@1, @2, @3, @4); will have parameterValues | KeyValuePair(@1, 4).</param>
        /// <returns>ISboRecordset object which represents the Recordset object that is used to retrieve data.</returns>
        public static ISboRecordset RunQuery(ILog log, string query, TordeniaDbConnection dbConn, List<KeyValuePair<string, object>> parameterValues = null)
        {
            Validate.IsNotNull(dbConn, "Connection");

            // On the COM connection the parameters are written into the SQL text as values,
            // because the DI API recordset takes only a plain query string.
            if (dbConn is SboConnection)
            {
                query = ReplacePreparedStatementParametersToValues(query, dbConn.DbTool, parameterValues);

                return RunQuery(log, query, (SboConnection)dbConn);
            }

            if (dbConn is TordeniaDbConnectionDirect)
            {
                #region Validations

                Validate.IsNotNull(log, "log");
                Validate.IsNotNullOrEmpty(query, "query");

                #endregion

                DataSet ds = new DataSet();
                ds.EnforceConstraints = false;

                DataTable dt = new DataTable("Recordset");
                ds.Tables.Add(dt);
                // The query is kept before the HANA rewrite, so the fill receives the text with
                // the named keys while the command runs the rewritten text.
                string originalQuery = query;

                query = RunQuery_WorkaroundsForHANA(query, dbConn, parameterValues, dt);

                using (DbCommand cmd = dbConn.CreateCommand(query))
                {
                    try
                    {
                        if (parameterValues != null)
                            RunQuery_AddParameters(dbConn, parameterValues, cmd);

                        cmd.CommandTimeout = GetCommandTimeOut();
                        dbConn.DbTool.FillDataTableByDbCommand(cmd, dt, log, originalQuery, parameterValues);
                    }
                    catch (Exception exp)
                    {
                        throw new Exception(exp.Message
                            + " Query: " + query
                            + (parameterValues != null ? " Parameters: " + string.Join(", ", parameterValues) : null)
                            , exp);
                    }
                }
                return new TordeniaRecordsetExternal(dt) { OriginalQuery = query };
            }
            throw new FensanixException("Unknown type of TordeniaDbConnection in dbConn parameter");
        }

        public static string ReplacePreparedStatementParametersToValues(DbQueryBuilder qryBuilder)
        {
            return ReplacePreparedStatementParametersToValues(qryBuilder.ToString(), qryBuilder.DbTool, qryBuilder.ParameterValues);
        }

        public static string ReplacePreparedStatementParametersToValues(string query, DbTool dbTool, List<KeyValuePair<string, object>> parameterValues)
        {
            return dbTool.ReplacePreparedStatementParametersToValues(query, parameterValues);
        }

        private static string RunQuery_WorkaroundsForHANA(string query, TordeniaDbConnection dbConn, List<KeyValuePair<string, object>> parameterValues, DataTable dt)
        {
            if (dbConn.ConnectionStringObject.ServerType ==  SboServerType.HANA)
            {
                // Every string column the fill adds to this table gets its MaxLength doubled,
                // which keeps longer HANA values from being rejected as too long when the table is
                // filled.
                dt.Columns.CollectionChanged += new CollectionChangeEventHandler(Columns_CollectionChanged);

                if ((query != null) && (parameterValues != null))
                {
                    // Walks the parameters from last to first so that a key that is a prefix of
                    // another is replaced after the longer one; with @1 and @10, going forward
                    // would turn @10 into ?0.
                    for (int i = parameterValues.Count - 1; i >= 0; i--)
                    {
                        KeyValuePair<string, object> parameter = parameterValues[i];
                        // Each key is swapped for a positional "?" marker, so the order of
                        // parameterValues must match the order in which the markers appear in the
                        // query text.
                        query = query.Replace(parameter.Key, "?");
                    }
                }
            }
            return query;
        }

        private static void RunQuery_AddParameters(TordeniaDbConnection dbConn, List<KeyValuePair<string, object>> parameterValues, DbCommand cmd)
        {
            // Each parameter takes its key as name: SQL Server binds the query's @P0, @P1 … by name, and the
            // other server types bind by position in the list's order.
            foreach (KeyValuePair<string, object> pair in parameterValues)
            {
                DbTool.AddInputParameter(cmd, pair.Key, pair.Value);
            }
        }

        private static void Columns_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {   // We can get import Truncation issue <yourQuery>
            // Only string columns whose MaxLength is at most Int32.MaxValue / 2 are doubled, so
            // the product stays within Int32. A column of length 100 becomes 200; a column of
            // Int32.MaxValue is left unchanged.
            if ((e.Action == CollectionChangeAction.Add)
                && (((DataColumn)e.Element).DataType == typeof(string))
                && (((DataColumn)e.Element).MaxLength <= Int32.MaxValue / 2))
            {   // Doubling the length must not overflow
                ((DataColumn)e.Element).MaxLength *= 2;
            }
        }

        private static SboRecordset RunQuery(ILog log, string query, SboConnection connection, bool withReturn = true)
        {
            #region Validations

            Validate.IsNotNull(connection, "SboConnection");
            Validate.IsNotNullOrEmpty(query, "query");
            Validate.IsNotNull(log, "Log");

            #endregion

            SAPbobsCOM.IRecordset recordset = null;
            // The COM recordset is released only when it is not handed to the caller: on an
            // exception, or when withReturn is false. After a successful return, the SboRecordset
            // owns it.
            bool releaseOnError = true;
            try
            {
                recordset = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IRecordset>(connection, SAPbobsCOM.BoObjectTypes.BoRecordset);

                // A DI API recordset does not take part in an ambient transaction that is no
                // longer active, so running inside an aborted or committed scope is stopped here
                // before the query runs.
                if ((Transaction.Current != null) && (Transaction.Current.TransactionInformation.Status != TransactionStatus.Active))
                    throw new TransactionException("Transaction.Current exists and is not in the Active state.");

                string originalQuery;
                #region Run director query only for SqlServer

                if (connection.ConnectionStringObject.ServerType == SboServerType.HANA)
                {
                    SboCommand.DoQuery(recordset, query, log);
                    originalQuery = query;
                }
                else
                {
                    // On SQL Server the whole query is sent as one escaped string literal inside
                    // EXECUTE(...), and that wrapped text becomes OriginalQuery. On HANA the query
                    // runs as given.
                    StringBuilder sbQuery = new StringBuilder(254);
                    sbQuery.Append("EXECUTE(");
                    sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(query, connection.DbCultureInfo));
                    sbQuery.Append(")");

                    SboCommand.DoQuery(recordset, sbQuery.ToString(), log);
                    originalQuery = sbQuery.ToString();
                }

                #endregion

                if (log.IsDebugEnabled)
                    log.DebugFormat("Found {1} records by running query '{0}'", query, recordset.RecordCount);

                // With withReturn false, returning null leaves releaseOnError true, so the finally
                // block releases the recordset.
                if(!withReturn)
                    return null;

                releaseOnError = false;
                return new SboRecordset { InternalObject = recordset, OriginalQuery = originalQuery };
            }
            catch (FensanixException)
            {
                // The Data Access Layer does throw this exception. Just pass them through.
                throw;
            }
            catch (Exception exp)
            {
                throw new FensanixException(FensanixErrors.ErrorRunningRecordsetQuery(log, query, exp));
            }
            finally
            {
                // ReleaseComObject followed by GC.Collect frees the DI API object right away
                // instead of waiting for a later collection.
                if (releaseOnError && recordset != null)
                {
                    Marshal.ReleaseComObject(recordset);
                    recordset = null;
                    GC.Collect();
                }
            }
        }
        #endregion

        public static T RunQuery<T>(ILog log, string query, TordeniaDbConnection connection)
            where T : SboRecordsetWrapper, new()
        {
            T item = new T();
            item.SourceRecordset = RunQuery(log, query, connection);
            return item;
        }

        public static T RunQuery<T>(ILog log, DbQueryBuilder dbQueryBuilder, TordeniaDbConnection connection)
            where T : SboRecordsetWrapper, new()
        {
            T item = new T();
            item.SourceRecordset = RunQuery(log, dbQueryBuilder, connection);
            return item;
        }

        /// <summary>
        /// Run SQL Query on the database connection but without returning values.
        /// </summary>
        /// <param name="log"></param>
        /// <param name="dbQueryBuilder"></param>
        /// <param name="dbConn">TordeniaDbConnection which will be used to get data.</param>
        public static void RunQueryNoReturn(ILog log, DbQueryBuilder dbQueryBuilder, TordeniaDbConnection dbConn)
        {
            string query = ReplacePreparedStatementParametersToValues(dbQueryBuilder.ToString(), dbConn.DbTool, dbQueryBuilder.ParameterValues);

            RunQueryNoReturn(log, query, dbConn);
        }

        /// <summary>
        /// Run SQL Query on the database connection but without returning values.
        /// </summary>
        /// <param name="log"></param>
        /// <param name="query"></param>
        /// <param name="dbConn">TordeniaDbConnection which will be used to get data.</param>
        public static void RunQueryNoReturn(ILog log, string query, TordeniaDbConnection dbConn)
        {
            Validate.IsNotNull(dbConn, "DbConnection");

            if (dbConn is SboConnection)
            {
                RunQueryNoReturn(log, query, (SboConnection)dbConn);
                return;
            }

            if (dbConn is TordeniaDbConnectionDirect)
            {
                Validate.IsNotNullOrEmpty(query, "query");

                using (DbCommand cmd = dbConn.CreateCommand(query))
                {
                    cmd.CommandTimeout = GetCommandTimeOut();
                    cmd.ExecuteNonQuery();
                }
                return;
            }

            throw new FensanixException("Unknown type of DbConnection in dbConn parameter");
        }

        private static void RunQueryNoReturn(ILog log, string query, SboConnection connection)
        {
            RunQuery(log, query, connection, false);
        }

        /// <summary>
        /// Converts the ISboRecordset to DataSet.
        /// </summary>
        /// <param name="log">The log to be used to do the logging</param>
        /// <param name="sboRs">The SboRecordset to be converted.</param>
        /// <returns>DataSet object that contains the data from the SboRecordset.</returns>
        public static DataSet ConvertRecordsetToDataSet(ILog log, ISboRecordset sboRs)
        {
            log.Debug("Converting SboRecordset to DataSet");
            DataSet ds = new DataSet();
            ds.EnforceConstraints = false;
            ds.Locale = CultureInfo.InvariantCulture;

            if (sboRs is SboRecordsetWrapper)
                sboRs = ((SboRecordsetWrapper)sboRs).SourceRecordset;

            // The type is compared exactly, so a subclass of TordeniaRecordsetExternal does not take
            // this path and instead fails the SboRecordset type check below.
            if (sboRs.GetType() == typeof(TordeniaRecordsetExternal))
            {
                DataTable dt = ((TordeniaRecordsetExternal)sboRs).DataTable.Clone();
                ds.Tables.Add(dt);
                foreach (DataRow row in ((TordeniaRecordsetExternal)sboRs).DataTable.Rows)
                {
                    dt.ImportRow(row);
                }
                foreach (DataColumn col in dt.Columns)
                {
                    col.AllowDBNull = true;//HANA workaround - WSB-540
                    col.AutoIncrement = false;
                    col.ReadOnly = false;
                }

                // Columns are removed from the last index down so that removing one does not shift
                // the ones still to be checked. An "_IsNull" column is dropped only when its base
                // column exists.
                for (int i = dt.Columns.Count - 1; i >= 0; i--)
                {
                    string colSubstitute = dt.Columns[i].ColumnName;
                    if (colSubstitute.EndsWith("_IsNull") && dt.Columns.Contains(colSubstitute.Substring(0, colSubstitute.Length - "_IsNull".Length)))
                    {
                        dt.Columns.Remove(dt.Columns[i]);
                    }
                }

                return ds;
            }
            Validate.IsOfType(sboRs, "sboRs", typeof(SboRecordset));
            DataTable table = ds.Tables.Add("Recordset");

            SboRecordset recordset = sboRs as SboRecordset;

            int sboRsFieldCount = recordset.FieldCount;
            {
                for (int i = 0; i < sboRsFieldCount; i++)
                {
                    SAPbobsCOM.Field field = recordset.Fields.Item(i);
                    String name = field.Name;
                    // A null-flag column is never copied. It only marks the column it names as
                    // nullable, so it must follow that column in the SELECT, or the mark is lost
                    // and a warning is logged.
                    if (IsColumnThatChecksNullValue(name))
                    {
                        String fieldName = GetColumnNameFromSpecialColumnName(name);
                        DataColumn dataColumn = table.Columns[fieldName];
                        if (dataColumn != null)
                        {
                            log.DebugFormat("Column '{0}' found for special column '{1}'. The column '{0}' is set that it allow to be DBNull.", fieldName, name);
                            dataColumn.AllowDBNull = true;
                        }
                        else
                        {
                            log.WarnFormat("No column '{0}' found for the special column '{1}'. The special columns must always be after the normal column in a SELECT statement. This means that the '{0}' is not marked as AllowedDBNull because it can not be found.", fieldName, name);
                        }
                        continue;
                    }
                    Type columnType = ConvertSboFieldTypeToType(field.Type);
                    DataColumn column = table.Columns.Add(name, columnType);
                    // Columns start with AllowDBNull false. Only columns marked by a null-flag
                    // column read their values with null turned into DBNull.
                    column.AllowDBNull = false;
                    log.DebugFormat("Column with name '{0}' added to the dataSet. By default DBNull values are not allowed for this column.", name);

                }
            }

            while (!recordset.EoF)
            {
                object[] values = new object[table.Columns.Count];

                for (int i = 0; i < table.Columns.Count; i++)
                {
                    DataColumn column = table.Columns[i];

                    if (column.AllowDBNull)
                    {
                        object obj = recordset[column.ColumnName];

                        if (obj == null)
                            values[i] = DBNull.Value;
                        else
                            values[i] = obj;
                    }
                    else
                    {
                        values[i] = recordset[column.ColumnName];
                    }
                }

                table.Rows.Add(values);
                recordset.MoveNext();
            }

            // The AllowDBNull setting served only while the rows were built. In the DataSet that
            // is returned, every column allows DBNull and is writable.
            foreach (DataColumn col in table.Columns)
            {
                col.AllowDBNull = true; //HANA workaround - WSB-540
                col.AutoIncrement = false;
                col.ReadOnly = false;
            }

            return ds;
        }

        private static Type ConvertSboFieldTypeToType(SAPbobsCOM.BoFieldTypes fieldType)
        {
            switch (fieldType)
            {
                case SAPbobsCOM.BoFieldTypes.db_Alpha:
                    return typeof(String);
                case SAPbobsCOM.BoFieldTypes.db_Date:
                    return typeof(DateTime);
                case SAPbobsCOM.BoFieldTypes.db_Float:
                    return typeof(Double);
                case SAPbobsCOM.BoFieldTypes.db_Memo:
                    return typeof(String);
                // db_Numeric maps to Int32, which is the reason ConvertValueToTypedValue narrows
                // Int64 values.
                case SAPbobsCOM.BoFieldTypes.db_Numeric:
                    return typeof(Int32);
                default:
                    return typeof(String);
            }
        }

        public static bool CheckIfTableExist(ILog log, string tableName, TordeniaDbConnection conn)
        {
            // The command is not disposed. The table counts as existing when the table-info query
            // returns at least one row.
            DbCommand cmd = conn.CreateCommand(conn.DbTool.GetQueryFactory().GetTableInfo(tableName));

            using (DbDataReader reader = cmd.ExecuteReader())
            {
                return reader.HasRows;
            }
        }

        public static string GetSelectPartIsColumnNull(String columnName)
        {
            return GetSelectPartIsColumnNull(null, columnName, columnName);
        }

        public static string GetSelectPartIsColumnNull(String tableName, String columnName, String newColumnName)
        {
            return string.Format("CASE WHEN {0} IS NULL THEN {1} ELSE {2} END AS {3}",
                string.IsNullOrEmpty(tableName)
                    ? SqlCommandHelper.EscapeColumnName(columnName)
                    : SqlCommandHelper.EscapeTableColumnName(tableName, columnName),
                Definitions.COLUMN_IS_NULL, Definitions.COLUMN_IS_NOT_NULL,
                SqlCommandHelper.EscapeColumnName(GetSpecialColumnNameForNullCheck(newColumnName)));
        }

        public static string GetSelectPartIsResultNull(string result, string newColumnName)
        {
            return string.Format("CASE WHEN ({0} IS NULL) THEN {1} ELSE {2} END AS {3}",
                result, Definitions.COLUMN_IS_NULL, Definitions.COLUMN_IS_NOT_NULL,
                SqlCommandHelper.EscapeColumnName(GetSpecialColumnNameForNullCheck(newColumnName)));
        }

        /// <summary>
        /// Return a part of an SQL statement that selects a specific column.
        /// After the column there is a column with the same name but preceded with a null determination function.
        /// The null determination function will return COLUMN_IS_NULL if the column (pointed by the function) value is null. 
        /// </summary>
        /// <param name="columnName">The name of the column</param>
        /// <returns></returns>
        public static string GetSelectPartsColumnAndIsColumnNull(String columnName)
        {
            return GetSelectPartsColumnAndIsColumnNull(null, columnName, columnName);
        }

        /// <summary>
        /// Return a part of an SQL statement that selects a specific column from a specific table.
        /// After the column there is a column with the same name but preceded with a null determination function.
        /// The null determination function will return COLUMN_IS_NULL if the column (pointed by the function) value is null. 
        /// </summary>
        /// <param name="tableName">The name of the table</param>
        /// <param name="columnName">The name of the column</param>
        /// <returns></returns>
        public static string GetSelectPartsColumnAndIsColumnNull(String tableName, String columnName, String newColumnName)
        {
            StringBuilder strBuilder = new StringBuilder(100);
            GetSelectPartsColumnAndIsColumnNull(strBuilder, tableName, columnName, newColumnName);

            return strBuilder.ToString();
        }

        /// <summary>
        /// Returns an SQL statement that selects a specific column from a specific table.
        /// After the column there is a column with the same name but preceded with a null determination function.
        /// The null determination function will return COLUMN_IS_NULL if the column (pointed by the function) value is null. 
        /// </summary>
        /// <param name="strBuilder">The StringBuilder object where the SQL part will be added.</param>
        /// <param name="tableName">The name of the table</param>
        /// <param name="columnName">The name of the column</param>
        public static void GetSelectPartsColumnAndIsColumnNull(StringBuilder strBuilder, String tableName, String columnName, String newColumnName)
        {
            SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, tableName, columnName, newColumnName);
            strBuilder.Append(", ");
            strBuilder.Append(GetSelectPartIsColumnNull(tableName, columnName, newColumnName));
        }

        public static void GetSelectPartsColumnAndIsColumnNull(DbQueryBuilder qb, String tableName, String columnName, String newColumnName)
        {
            qb.Append(qb.AsIdentifier(tableName, columnName),
                " AS ",
                qb.AsIdentifier(newColumnName),
                ", ",
                GetSelectPartIsColumnNull(tableName, columnName, newColumnName));
        }
        public static string GetSelectPartsColumnWithOptionalIsNull(String tableName, String columnName, String alias, TordeniaDbConnection dbConn)
        {
            // When the connection already returns real nulls, no flag column is added. Without an
            // alias the flag column is also left out, because its name comes from the alias.
            if (dbConn.ReturnsNullValues)
            {
                if (!String.IsNullOrEmpty(alias))
                    return SqlCommandHelper.EscapeTableColumnNameWithAlias(tableName, columnName, alias);
                return SqlCommandHelper.EscapeTableColumnName(tableName, columnName);
            }
            else
            {
                if (!String.IsNullOrEmpty(alias))
                    return SqlCommandHelper.EscapeTableColumnNameWithAlias(tableName, columnName, alias) + ", " + GetSelectPartIsColumnNull(tableName, columnName, alias);
                return SqlCommandHelper.EscapeTableColumnName(tableName, columnName);
            }
        }

        public static bool IsColumnThatChecksNullValue(string columnName)
        {
            // Any name ending in "_IsNull" counts as a null flag, including a real column that
            // happens to have that ending. The comparison is culture-sensitive.
            return columnName.EndsWith(Definitions.LAST_PART_COLUMN_IS_NULL_VALUE);
        }

        public static string GetColumnNameFromSpecialColumnName(string specialColumnName)
        {
            if (IsColumnThatChecksNullValue(specialColumnName))
                return specialColumnName.Substring(0, specialColumnName.Length - Definitions.LAST_PART_COLUMN_IS_NULL_VALUE.Length);
            return specialColumnName;
        }

        public static string GetSpecialColumnNameForNullCheck(string columnName)
        {
            return SqlCommandHelper.GetSpecialColumnNameForNullCheck(columnName);
        }

        private static int GetCommandTimeOut()
        {
            var commandTimeout = ConfigMgr.GI.GetAppSetting(Definitions.CONFIG_KEY_COMMAND_TIMEOUT);
            int commandTimeoutValue;

            // A missing or non-numeric "CommandTimeout" setting falls back to 30 seconds. A
            // numeric value is used as given, including 0 or a negative number.
            if (!String.IsNullOrEmpty(commandTimeout) && Int32.TryParse(commandTimeout, out commandTimeoutValue))
                return commandTimeoutValue;

            return Definitions.DEFAULT_COMMAND_TIMEOUT;
        }

        public static void ProcessTransactionNotificationResults(DataSet ds, ILog log)
        {
            // The first row must have exactly two columns: a return code, and then a message. Code
            // 0 means success; any other code throws with that message.
            if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1 || ds.Tables[0].Rows[0].ItemArray.Length != 2)
                throw new FensanixException(FensanixErrors.NoRecordSetReturnedWhenExecutingTransactionNotification(log));
            int returnCode = Convert.ToInt32(ds.Tables[0].Rows[0][0]);

            if (returnCode != 0)
            {
                string message = Convert.ToString(ds.Tables[0].Rows[0][1]);
                throw new FensanixException(FensanixErrors.ErrorWhenExecutingTransactionNotification(log, returnCode, message));
            }
        }

        public static void AddNullColumnWithNameAndIsColumnNull(DbQueryBuilder qb, string columnName)
        {
            AddNullColumnWithNameAndIsColumnNull(qb, columnName, null);
        }

        public static void AddNullColumnWithNameAndIsColumnNull(DbQueryBuilder qb, string columnName, Type columnDataType)
        {
            Validate.IsNotNull(qb, "DbQueryBuilder");

            if (columnDataType != null)
            {
                // Type.ToString gives "System.DateTime" for DateTime only, so a nullable DateTime
                // gets an uncast NULL.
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

            // The flag column is always COLUMN_IS_NULL (1), because the value column is always
            // NULL.
            qb.AppendFormat(", {0} AS {1}", Definitions.COLUMN_IS_NULL, qb.AsIdentifier(SqlCommandHelper.GetSpecialColumnNameForNullCheck(columnName)));
        }
    }
}
