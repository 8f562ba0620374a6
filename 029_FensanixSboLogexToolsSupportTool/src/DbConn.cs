using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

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
        /// Tries to connect to the server; on failure the reason is kept for GetErrorMessage.
        /// </summary>
        public static bool IsServerConnected()
        {
            try
            {
                using (Open(null))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                s_errorMessage = ex.Message;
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
