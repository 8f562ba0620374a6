/*
 * Builds SQL Server connection strings from an SboConnectionString. It uses them against the
 * server's master database to check whether a database exists, to read the SAP company database's
 * collation, and to create a new database with that same collation. Each connection string carries
 * fixed pool limits and uses either Windows or SQL Server login, depending on UseTrusted.
 * CreateDatabase depends on GetCollationDatabase succeeding, so a company database that can't be
 * found stops the creation with an exception.
 */
#region Using

using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;

using Fensanix.Foundation.Data.Sbo;

#endregion

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    /// <summary>
    /// Helps with the construction of the connection string for a SQL Server dataabse.
    /// </summary>
    public static class SqlConnectionHelper
    {
        #region Additional Defs

        /// <summary>
        /// Pool limits set on every string built here, whether pooling is on or off; they apply per
        /// distinct connection string.
        /// </summary>
        private static class Defs
        {
            public const int MINIMUM_POOL_SIZE = 2;

            public const int MAXIMUM_POOL_SIZE = 10;
        }

        #endregion Additional Defs

        /// <summary>
        /// The connection string of the add-on's companion database (ExtraDb).
        /// </summary>
        public static string GetConnectionStringExtraDb(SboConnectionString connStringObj)
        {
            // Only the database name changes; the server and credentials come from the same
            // SboConnectionString, and pooling stays on.
            return GetConnectionStringForSqlServer(connStringObj.ExtraDB, connStringObj);
        }

        public static string GetConnectionStringForSqlServer(string databaseName, SboConnectionString connStringObj, bool pooling = true)
        {
            SqlConnectionStringBuilder sqlConnStringBuilder = new SqlConnectionStringBuilder();
            sqlConnStringBuilder.DataSource = connStringObj.Server;
            sqlConnStringBuilder.InitialCatalog = databaseName;
            // The entry assembly's file name without extension names the connection on the server,
            // e.g. a Tool.exe entry gives Tool; with no entry assembly, the fixed name is used.
            sqlConnStringBuilder.ApplicationName = (Assembly.GetEntryAssembly() == null ? "Fensanix" : Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location));
            sqlConnStringBuilder.MinPoolSize = Defs.MINIMUM_POOL_SIZE;
            sqlConnStringBuilder.MaxPoolSize = Defs.MAXIMUM_POOL_SIZE;
            sqlConnStringBuilder.Pooling = pooling;

            // With UseTrusted, the process's Windows identity logs in and no user or password goes
            // into the string; otherwise the DB user and password from connStringObj are used.
            if (connStringObj.UseTrusted)
            {
                sqlConnStringBuilder.IntegratedSecurity = true;
            }
            else
            {
                sqlConnStringBuilder.IntegratedSecurity = false;
                sqlConnStringBuilder.UserID = connStringObj.DbUserName;
                sqlConnStringBuilder.Password = connStringObj.DbPassword;
            }

            return sqlConnStringBuilder.ConnectionString;
        }

        public static bool CheckIfDatabaseExist(ILog log, string databaseName, SboConnectionString connStringObj)
        {
            log.DebugFormat("CheckIfDatabaseExist -- Checking if database {1} exist using SBO connection string {0}", connStringObj, databaseName);

            // Connects to master so the check works whether or not the target database exists.
            using (SqlConnection conn = new SqlConnection(SqlConnectionHelper.GetConnectionStringForSqlServer("master", connStringObj)))
            {
                conn.Open();

                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT DB_ID (@dbName)";
                    cmd.Parameters.Add(@"@dbName", SqlDbType.NVarChar, 255);
                    cmd.Parameters[@"@dbName"].Value = databaseName;

                    object result = cmd.ExecuteScalar();

                    // DB_ID returns SQL NULL for an unknown name, which ExecuteScalar hands back
                    // as DBNull; any other result, the database id, means the database exists.
                    if (System.DBNull.Value.Equals(result))
                    {
                        log.DebugFormat("CheckIfDatabaseExist -- The database with name {0} does NOT exist.", databaseName);

                        return false;
                    }
                    else
                    {
                        log.DebugFormat("CheckIfDatabaseExist -- The database with name {0} does exist.", databaseName);

                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty string if the database name is invalid.
        /// </summary>
        /// <param name="log"></param>
        /// <param name="connStringObj"></param>
        /// <returns></returns>
        public static string GetCollationDatabase(ILog log, SboConnectionString connStringObj)
        {
            log.DebugFormat("GetCollationDatabase -- Getting the collation of the SAP database.", connStringObj.CompanyDB);

            using (SqlConnection conn = new SqlConnection(SqlConnectionHelper.GetConnectionStringForSqlServer("master", connStringObj)))
            {
                conn.Open();

                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT CAST(DATABASEPROPERTYEX(@dbName, 'Collation') AS NVARCHAR(255))";
                    cmd.Parameters.Add(@"@dbName", SqlDbType.NVarChar, 255);
                    cmd.Parameters[@"@dbName"].Value = connStringObj.CompanyDB;

                    // DATABASEPROPERTYEX yields NULL for a database it can't find; ExecuteScalar
                    // returns that as DBNull, and Convert.ToString turns DBNull into an empty
                    // string, which is how the empty result arises.
                    string collationResult = Convert.ToString(cmd.ExecuteScalar());

                    log.DebugFormat("GetCollationDatabase -- The collation of the SAP database '{0}' is '{1}'", connStringObj.CompanyDB, collationResult);

                    return collationResult;
                }
            }
        }

        public static void CreateDatabase(ILog log, string databaseName, SboConnectionString connStringObj)
        {
            log.DebugFormat("CreateDatabase --Trying to create database.", connStringObj.CompanyDB);

            using (SqlConnection conn = new SqlConnection(SqlConnectionHelper.GetConnectionStringForSqlServer("master", connStringObj)))
            {
                conn.Open();

                // The collation is read over a second connection, opened by GetCollationDatabase
                // while this one stays open; the new database gets the company database's
                // collation.
                string collationDatabase = SqlConnectionHelper.GetCollationDatabase(log, connStringObj);
                // An empty collation means the company database was not found, and the exception
                // stops creation before any CREATE statement runs.
                bool collationRetrievalSuccessful = !string.IsNullOrEmpty(collationDatabase);
                if (!collationRetrievalSuccessful)
                {
                    log.ErrorFormat("CreateDatabase -- When getting teh collation NULL is returned. This means that the SAP database with name '{0}' can not be found.", connStringObj.CompanyDB);

                    throw new FensanixException(FensanixErrors.SAPDatabaseDoesNotExist(log, connStringObj.CompanyDB));
                }

                using (SqlCommand cmd = conn.CreateCommand())
                {
                    log.InfoFormat("CreateDatabase -- Trying to create the database with name '{0}' and collation '{1}'", databaseName, collationDatabase);

                    // A database name can't be passed as a parameter in CREATE DATABASE, so it is
                    // placed in brackets with each ] doubled, e.g. My]Db becomes [My]]Db], and a
                    // null name gives []. The collation is inserted as read from the server.
                    cmd.CommandText = string.Format("CREATE DATABASE [{0}] COLLATE {1}", (databaseName ?? string.Empty).Replace("]", "]]"), collationDatabase);
                    cmd.ExecuteNonQuery();

                    log.DebugFormat("CreateDatabase -- Database created with name '{0}' and collation '{1}'", databaseName, collationDatabase);
                }
            }
        }
    }
}
