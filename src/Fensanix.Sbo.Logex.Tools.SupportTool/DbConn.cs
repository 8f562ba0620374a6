using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;

namespace Fensanix.Sbo.Logex.Tools.SupportTool
{
    /// <summary>
    /// The database server the user logged on to. Every call opens its own connection with the
    /// stored credentials, to the server or to one of its databases, and closes it again.
    /// </summary>
    public static class DbConn
    {
        private static string s_userName;
        private static string s_password;
        private static string s_errorMessage;
        private static string[] s_loggedOn;

        public static string ServerName { get; private set; }

        /// <summary>
        /// The other servers of the login list, without localhost.
        /// </summary>
        public static List<string> KnownServers { get; private set; }

        public static void Set(string serverName, string userName, string password, List<string> knownServers)
        {
            Close();
            ServerName = serverName;
            s_userName = userName;
            s_password = password;
            KnownServers = knownServers;
            s_errorMessage = null;
        }

        /// <summary>
        /// Tries to connect to the server; on failure the reason is kept for GetErrorMessage and the
        /// server logged on to before (none at the start) is kept, since the one set refused the logon.
        /// </summary>
        public static bool IsServerConnected()
        {
            try
            {
                using (Open(null))
                {
                    s_loggedOn = new[] { ServerName, s_userName, s_password };
                    return true;
                }
            }
            catch (Exception ex)
            {
                s_errorMessage = ex.Message;
                ServerName = s_loggedOn?[0];
                s_userName = s_loggedOn?[1];
                s_password = s_loggedOn?[2];
                return false;
            }
        }

        public static string GetErrorMessage()
        {
            return s_errorMessage;
        }

        /// <summary>
        /// Drops the pooled connections of the server.
        /// </summary>
        public static void Close()
        {
            SqlConnection.ClearAllPools();
        }

        /// <summary>
        /// TABLE_NAME and TABLE_TYPE ("BASE TABLE" or "VIEW") of every table and view of the database.
        /// </summary>
        public static DataTable GetTablesAndViewsOfDatabase(string database)
        {
            return Query(database, "SELECT TABLE_NAME, TABLE_TYPE FROM INFORMATION_SCHEMA.TABLES ORDER BY TABLE_NAME");
        }

        /// <summary>
        /// The column names of a table or view, in their order.
        /// </summary>
        public static List<string> GetFieldList(string database, string objectName)
        {
            var fields = new List<string>();
            foreach (DataRow row in Query(database, "SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @name ORDER BY ORDINAL_POSITION", new SqlParameter("@name", objectName)).Rows)
            {
                fields.Add((string)row[0]);
            }
            return fields;
        }

        /// <summary>
        /// The columns of one table or view, or of all of them when tableName is null: TABLE_NAME,
        /// COLUMN_NAME, POSITION, DATA_TYPE, LENGTH, SCALE and IS_NULLABLE, ordered by table and
        /// position.
        /// </summary>
        public static DataTable GetTableFields(string database, string tableName)
        {
            return Query(database,
                "SELECT TABLE_NAME, COLUMN_NAME, CAST(ORDINAL_POSITION AS int) AS POSITION, DATA_TYPE, " +
                "CAST(COALESCE(CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION) AS int) AS LENGTH, CAST(NUMERIC_SCALE AS int) AS SCALE, IS_NULLABLE " +
                "FROM INFORMATION_SCHEMA.COLUMNS WHERE (@table IS NULL OR TABLE_NAME = @table) ORDER BY TABLE_NAME, ORDINAL_POSITION",
                new SqlParameter("@table", SqlDbType.NVarChar, 128) { Value = (object)tableName ?? DBNull.Value });
        }

        /// <summary>
        /// Rows of a table: the given fields (all when none), with the row limit, filter and order
        /// of tableDetails when given, else ordered by sortField.
        /// </summary>
        public static DataTable GetTableData(string database, string tableName, List<DbTableField> fields, DbTable tableDetails, string sortField = null)
        {
            var sql = new StringBuilder("SELECT ");
            if (tableDetails != null && tableDetails.TopRecordNum.HasValue)
                sql.Append("TOP " + tableDetails.TopRecordNum.Value + " ");
            sql.Append(fields == null || fields.Count == 0 ? "*" : string.Join(", ", fields.Select(f => "\"" + f.FieldName + "\"")));
            sql.Append(" FROM \"" + tableName + "\"");
            if (tableDetails != null && tableDetails.IsTableFiltered && !string.IsNullOrWhiteSpace(tableDetails.FilterExpression))
                sql.Append(" WHERE " + tableDetails.FilterExpression);
            if (tableDetails != null && tableDetails.IsTableOrdered && !string.IsNullOrWhiteSpace(tableDetails.OrderByExpression))
                sql.Append(" ORDER BY " + tableDetails.OrderByExpression);
            else if (!string.IsNullOrEmpty(sortField))
                sql.Append(" ORDER BY " + sortField);
            return Query(database, sql.ToString());
        }

        /// <summary>
        /// The source code stored for a workflow script; empty when it has none.
        /// </summary>
        public static string GetWorkflowSource(string database, int workflowKey)
        {
            DataTable dt = Query(database, "SELECT \"SourceCode\" FROM \"TORDENIA_WFSC\" WHERE \"InternalKey\" = @key", new SqlParameter("@key", workflowKey));
            return dt.Rows.Count == 0 || dt.Rows[0][0] == DBNull.Value ? string.Empty : (string)dt.Rows[0][0];
        }

        /// <summary>
        /// The mobile devices (thin clients) with the workflow each one runs: "Workflow Name",
        /// "Device Code" and "Device Name".
        /// </summary>
        public static DataTable GetDevices(string database)
        {
            return Query(database,
                "SELECT W.\"Name\" AS \"Workflow Name\", D.\"Code\" AS \"Device Code\", D.\"Name\" AS \"Device Name\" " +
                "FROM \"TORDENIA_OSTC\" D JOIN \"TORDENIA_WOFL\" W ON W.\"InternalKey\" = D.\"WorkflowCode\" ORDER BY D.\"Code\"");
        }

        /// <summary>
        /// Rows changed by the last UpdateTable or InsertIntoTable; its failure, if any, is kept
        /// for GetErrorMessage.
        /// </summary>
        public static int LastUpdatedRows { get; private set; }

        /// <summary>
        /// The value of a field in the first row whose keyField equals keyValue (with OrderBy.Desc,
        /// the row with the highest value); DBNull when no row matches.
        /// </summary>
        public static object GetFieldValue(string database, string tableName, string fieldName, string keyField, object keyValue, OrderBy orderBy)
        {
            string sql = "SELECT TOP 1 \"" + fieldName + "\" FROM \"" + tableName + "\" WHERE \"" + keyField + "\" = @key";
            if (orderBy == OrderBy.Desc)
                sql += " ORDER BY \"" + fieldName + "\" DESC";
            DataTable dt = Query(database, sql, new SqlParameter("@key", keyValue ?? DBNull.Value));
            return dt.Rows.Count == 0 ? DBNull.Value : dt.Rows[0][0];
        }

        /// <summary>
        /// The columns of a view (COLUMN_NAME, DATA_TYPE), in their order; no rows for a table.
        /// </summary>
        public static DataTable GetViewFields(string database, string viewName)
        {
            return Query(database,
                "SELECT C.COLUMN_NAME, C.DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS C JOIN INFORMATION_SCHEMA.VIEWS V " +
                "ON V.TABLE_SCHEMA = C.TABLE_SCHEMA AND V.TABLE_NAME = C.TABLE_NAME WHERE C.TABLE_NAME = @view ORDER BY C.ORDINAL_POSITION",
                new SqlParameter("@view", viewName));
        }

        /// <summary>
        /// Number of rows of a table, of those matching filterExpression when given.
        /// </summary>
        public static int GetCountOfRecords(string database, string tableName, string filterExpression)
        {
            string sql = "SELECT COUNT(*) FROM \"" + tableName + "\"";
            if (!string.IsNullOrWhiteSpace(filterExpression))
                sql += " WHERE " + filterExpression;
            return Convert.ToInt32(Query(database, sql).Rows[0][0]);
        }

        /// <summary>
        /// Sets the given fields in the rows whose keyField equals keyValue, in every row when no
        /// key field is given.
        /// </summary>
        public static void UpdateTable(string database, string tableName, IDictionary<string, object> changes, string keyField, object keyValue)
        {
            var parameters = new List<SqlParameter>();
            var sql = new StringBuilder("UPDATE \"" + tableName + "\" SET ");
            sql.Append(string.Join(", ", changes.Select(c => "\"" + c.Key + "\" = " + AddParameter(parameters, c.Value))));
            if (!string.IsNullOrEmpty(keyField))
                sql.Append(" WHERE \"" + keyField + "\" = " + AddParameter(parameters, keyValue));
            Execute(database, sql.ToString(), parameters);
        }

        public static void InsertIntoTable(string database, string tableName, IDictionary<string, object> values)
        {
            var parameters = new List<SqlParameter>();
            string sql = "INSERT INTO \"" + tableName + "\" (" + string.Join(", ", values.Keys.Select(k => "\"" + k + "\"")) + ") VALUES (" +
                         string.Join(", ", values.Values.Select(v => AddParameter(parameters, v))) + ")";
            Execute(database, sql, parameters);
        }

        /// <summary>
        /// Deletes the rows whose keyField equals keyValue.
        /// </summary>
        public static void DeleteFromTable(string database, string tableName, string keyField, object keyValue)
        {
            var parameters = new List<SqlParameter>();
            Execute(database, "DELETE FROM \"" + tableName + "\" WHERE \"" + keyField + "\" = " + AddParameter(parameters, keyValue), parameters);
        }

        private static string AddParameter(List<SqlParameter> parameters, object value)
        {
            string name = "@p" + parameters.Count;
            parameters.Add(new SqlParameter(name, value ?? DBNull.Value));
            return name;
        }

        private static void Execute(string database, string sql, List<SqlParameter> parameters)
        {
            s_errorMessage = null;
            LastUpdatedRows = 0;
            try
            {
                using (SqlConnection connection = Open(database))
                using (var command = new SqlCommand(sql, connection))
                {
                    command.Parameters.AddRange(parameters.ToArray());
                    LastUpdatedRows = command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                s_errorMessage = ex.Message;
            }
        }

        /// <summary>
        /// The databases of the server, by name.
        /// </summary>
        public static List<string> GetDatabases()
        {
            return Query(null, "SELECT name FROM sys.databases ORDER BY name").Rows.Cast<DataRow>().Select(r => (string)r[0]).ToList();
        }

        /// <summary>
        /// A B1 company database holds the company table OADM.
        /// </summary>
        public static bool IsSboDatabase(string database)
        {
            return HasTable(database, "OADM");
        }

        /// <summary>
        /// The warehouse add-on's tables are in the company when its workflow table is.
        /// </summary>
        public static bool IsWmsDatabase(string database)
        {
            return HasTable(database, "TORDENIA_WOFL");
        }

        private static bool HasTable(string database, string table)
        {
            try
            {
                return Query(database, "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @t", new SqlParameter("@t", table)).Rows[0][0].ToString() != "0";
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The version of the B1 company (CINF.Version); null when it can't be read.
        /// </summary>
        public static string GetSboVersion(string database)
        {
            try
            {
                DataTable dt = Query(database, "SELECT \"Version\" FROM \"CINF\"");
                return dt.Rows.Count == 0 ? null : dt.Rows[0][0].ToString();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The add-ons registered in the company.
        /// </summary>
        public static DataTable GetAddOns(string database)
        {
            return Query(database, "SELECT * FROM \"SARI\"");
        }

        /// <summary>
        /// The result of a query, with the row limit, filter and order of tableDetails around it.
        /// </summary>
        public static DataTable RunQuery(string database, string sql, DbTable tableDetails)
        {
            var text = new StringBuilder("SELECT ");
            if (tableDetails != null && tableDetails.TopRecordNum.HasValue)
                text.Append("TOP " + tableDetails.TopRecordNum.Value + " ");
            text.Append("* FROM (" + sql + ") Q");
            if (tableDetails != null && tableDetails.IsTableFiltered && !string.IsNullOrWhiteSpace(tableDetails.FilterExpression))
                text.Append(" WHERE " + tableDetails.FilterExpression);
            if (tableDetails != null && tableDetails.IsTableOrdered && !string.IsNullOrWhiteSpace(tableDetails.OrderByExpression))
                text.Append(" ORDER BY " + tableDetails.OrderByExpression);
            return Query(database, text.ToString());
        }

        /// <summary>
        /// Name and text of the warehouse stored procedures of the database.
        /// </summary>
        public static DataTable GetStoredProcedures(string database)
        {
            return Query(database, "SELECT ROUTINE_NAME, ROUTINE_DEFINITION FROM INFORMATION_SCHEMA.ROUTINES WHERE ROUTINE_TYPE = 'PROCEDURE' AND ROUTINE_NAME LIKE 'TORDENIA%' ORDER BY ROUTINE_NAME");
        }

        private static SqlConnection Open(string database)
        {
            var builder = new SqlConnectionStringBuilder { DataSource = ServerName, UserID = s_userName, Password = s_password };
            if (!string.IsNullOrEmpty(database))
                builder.InitialCatalog = database;
            var connection = new SqlConnection(builder.ConnectionString);
            connection.Open();
            return connection;
        }

        private static DataTable Query(string database, string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection connection = Open(database))
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                var table = new DataTable();
                new SqlDataAdapter(command).Fill(table);
                return table;
            }
        }
    }
}
