/*
 * Finds the extra database's schema for a company connection, and rebuilds the synonyms in that
 * extra database that point at the company database. The schema lookup caches one connection
 * string per process and replaces it when a different CompanyDB is requested. Rebuilding synonyms
 * runs an embedded SQL script, then calls a stored procedure with the company database name.
 */
using System.Reflection;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using System.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data.Utilities
{
	public static class ExtraDatabaseHelper 
	{
		/// <summary>
		/// Shared by all callers and holds only the last company resolved, so alternating between
		/// two companies re-resolves on each switch.
		/// </summary>
		private static SboConnectionString s_sboConnStrWithExtraDb;
		public static DatabaseSchema GetDatabaseSchemaExtraDb(TordeniaDbConnection dbConn)
		{
			// The comparison ignores case, so a cached "SBO1" also serves a request for "sbo1".
			if (s_sboConnStrWithExtraDb == null || string.Compare(s_sboConnStrWithExtraDb.CompanyDB, dbConn.ConnectionStringObject.CompanyDB, true) != 0)
			{
				lock (typeof(ExtraDatabaseHelper))
				{
					if (!string.IsNullOrEmpty(dbConn.ConnectionStringObject.ExtraDB))
					{
						s_sboConnStrWithExtraDb = dbConn.ConnectionStringObject;
					}
					else
					{
						// Works on a reparsed copy, so the caller's connection string object keeps
						// its empty ExtraDB.
						SboConnectionString connStr = SboConnectionString.ParseStringToObject(dbConn.ConnectionStringObject.ToString(false));
						connStr.ExtraDB = new TordeniaExtraDbProvider(dbConn).GetFirstBO().ExtraDb;
						s_sboConnStrWithExtraDb = connStr;
					}
				}
			}
			return s_sboConnStrWithExtraDb.ExtraDBSchema;
		}
        
        public static void RecreateSynonyms(ILog log, SboConnection sboConnection)
        {
            string str = SqlConnectionHelper.GetConnectionStringExtraDb(sboConnection.ConnectionStringObject);
            // Opens its own connection to the extra database and disposes of it here.
            using (var newCon = new SqlConnection(str))
            {
                newCon.Open();
                RecreateSynonyms(log, newCon, sboConnection.ConnectionStringObject);
            }
        }

        public static void RecreateSynonyms(ILog log, SqlConnection sqlConn, SboConnectionString sboConnectionStringObj)
        {
	        // The script must run before the call below, which expects that stored procedure to
	        // exist in this database.
	        SqlCommandHelper.ExecuteScript(log, sqlConn, Assembly.GetAssembly(typeof(SboConnection)),
		        "Fensanix.Foundation.Data.Sbo.Scripts.StoredProcedures.TORDENIA_SP_CreateSynonymsOfSourceDb.sql");

	        SqlCommand cmd = sqlConn.CreateCommand();
	        cmd.CommandType = System.Data.CommandType.StoredProcedure;
	        cmd.CommandText = "TORDENIA_SP_RecreateSynonymsOfSourceDb";
	        // 600 seconds is ten minutes, well above the SqlCommand default of 30 seconds.
	        cmd.CommandTimeout = 600;
	        SqlParameter pDbType = cmd.Parameters.Add("@sourceDb", System.Data.SqlDbType.NVarChar, 50);
	        pDbType.Value = sboConnectionStringObj.CompanyDB;
	        cmd.ExecuteNonQuery();
        }
    }
}
