/*
 * Builds SQL Server connection strings from an SboConnectionString and uses them to check whether
 * a database exists, read the company database's collation and create a database with that
 * collation. Each query opens its own connection to the master database. CreateDatabase reads the
 * collation first, through a second connection, and stops with an exception when none is found.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using Microsoft.Data.SqlClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
	public static class SqlConnectionHelper
	{
		public static class Defs
		{
			/// <summary>
			/// These match the pool bounds set in GetConnectionStringForSqlServer.
			/// </summary>
			public const int MINIMUM_POOL_SIZE = 2;

			public const int MAXIMUM_POOL_SIZE = 10;
		}

		public static string GetConnectionStringForSqlServer(string databaseName, SboConnectionString connStringObj, bool pooling = true)
		{
			SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder();
			sqlConnectionStringBuilder.DataSource = connStringObj.Server;
			sqlConnectionStringBuilder.InitialCatalog = databaseName;
			// Uses the entry assembly file name as the application name, or "Fensanix" when there
			// is no entry assembly.
			sqlConnectionStringBuilder.ApplicationName = ((Assembly.GetEntryAssembly() == null) ? "Fensanix" : Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location));
			// Pool bounds of 2 to 10 are written even when pooling is off.
			sqlConnectionStringBuilder.MinPoolSize = 2;
			sqlConnectionStringBuilder.MaxPoolSize = 10;
			sqlConnectionStringBuilder.Pooling = pooling;
			// Encryption is mandatory for every connection built here.
			sqlConnectionStringBuilder.Encrypt = SqlConnectionEncryptOption.Mandatory;
			// Trusted connections use Windows authentication and carry no user name or password;
			// otherwise the stored credentials are used.
			if (connStringObj.UseTrusted)
			{
				sqlConnectionStringBuilder.IntegratedSecurity = true;
			}
			else
			{
				sqlConnectionStringBuilder.IntegratedSecurity = false;
				sqlConnectionStringBuilder.UserID = connStringObj.DbUserName;
				sqlConnectionStringBuilder.Password = connStringObj.DbPassword;
			}
			return sqlConnectionStringBuilder.ConnectionString;
		}

		public static bool CheckIfDatabaseExist(ILog log, string databaseName, SboConnectionString connStringObj)
		{
			log.DebugFormat("CheckIfDatabaseExist -- Checking if database {1} exist using SBO connection string {0}", connStringObj, databaseName);
			using (SqlConnection sqlConnection = new SqlConnection(GetConnectionStringForSqlServer("master", connStringObj)))
			{
				sqlConnection.Open();
				using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
				{
					// DB_ID returns NULL for an unknown name, which reaches ExecuteScalar as
					// DBNull; the name is bound as a parameter of up to 255 characters.
					sqlCommand.CommandText = "SELECT DB_ID (@dbName)";
					sqlCommand.Parameters.Add("@dbName", SqlDbType.NVarChar, 255);
					sqlCommand.Parameters["@dbName"].Value = databaseName;
					if (DBNull.Value.Equals(sqlCommand.ExecuteScalar()))
					{
						log.DebugFormat("CheckIfDatabaseExist -- The database with name {0} does NOT exist.", databaseName);
						return false;
					}
					log.DebugFormat("CheckIfDatabaseExist -- The database with name {0} does exist.", databaseName);
					return true;
				}
			}
		}

		public static string GetCollationDatabase(ILog log, SboConnectionString connStringObj)
		{
			log.DebugFormat("GetCollationDatabase -- Getting the collation of the SAP database.", connStringObj.CompanyDB);
			using (SqlConnection sqlConnection = new SqlConnection(GetConnectionStringForSqlServer("master", connStringObj)))
			{
				sqlConnection.Open();
				using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
				{
					sqlCommand.CommandText = "SELECT CAST(DATABASEPROPERTYEX(@dbName, 'Collation') AS NVARCHAR(255))";
					sqlCommand.Parameters.Add("@dbName", SqlDbType.NVarChar, 255);
					sqlCommand.Parameters["@dbName"].Value = connStringObj.CompanyDB;
					// Convert.ToString turns a DBNull result into an empty string, which is how
					// CreateDatabase detects a missing company database.
					string collation = Convert.ToString(sqlCommand.ExecuteScalar());
					log.DebugFormat("GetCollationDatabase -- The collation of the SAP database '{0}' is '{1}'", connStringObj.CompanyDB, collation);
					return collation;
				}
			}
		}

		public static void CreateDatabase(ILog log, string databaseName, SboConnectionString connStringObj)
		{
			log.DebugFormat("CreateDatabase --Trying to create database.", connStringObj.CompanyDB);
			using (SqlConnection sqlConnection = new SqlConnection(GetConnectionStringForSqlServer("master", connStringObj)))
			{
				sqlConnection.Open();
				// The new database takes the collation of the company database, not the server
				// default.
				string collationDatabase = GetCollationDatabase(log, connStringObj);
				if (string.IsNullOrEmpty(collationDatabase))
				{
					log.ErrorFormat("CreateDatabase -- When getting teh collation NULL is returned. This means that the SAP database with name '{0}' can not be found.", connStringObj.CompanyDB);
					throw new FensanixException(FensanixErrors.SAPDatabaseDoesNotExist(log, connStringObj.CompanyDB));
				}
				using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
				{
					log.InfoFormat("CreateDatabase -- Trying to create the database with name '{0}' and collation '{1}'", databaseName, collationDatabase);
					// The name is bracket-quoted with any ']' doubled, so "my]db" becomes
					// [my]]db]; the collation name is inserted as read from the server.
					sqlCommand.CommandText = $"CREATE DATABASE [{databaseName?.Replace("]", "]]")}] COLLATE {collationDatabase}";
					sqlCommand.ExecuteNonQuery();
					log.DebugFormat("CreateDatabase -- Database created with name '{0}' and collation '{1}'", databaseName, collationDatabase);
				}
			}
		}
	}
}
