/*
 * Runs SQL against either kind of connection and turns the results into recordsets and data sets.
 * For an ISboConnection the work goes to the static delegates, which the static constructor
 * ensures are assigned by forcing SboRecordsetHelper's type initializer first. For a
 * TordeniaDbConnectionDirect the query runs through a DbCommand into a DataTable wrapped in a
 * TordeniaRecordsetExternal, with HANA-specific rewriting before the command is built.
 * ConvertRecordsetToDataSet reverses that wrapping. The remaining helpers build SELECT fragments
 * that pair a column with a 1/0 null flag, check transaction-notification results, read the
 * command timeout, convert values and run GO-separated scripts in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Transactions;

using Microsoft.Data.SqlClient;
using DbQueryBuilder = Fensanix.Foundation.Data.DbClient.DbQueryBuilder;
using DbTool = Fensanix.Foundation.Data.DbClient.DbTool;

using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;

using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.SqlClient;
using DbServerType = Fensanix.Foundation.Data.DbClient.DbServerType;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
	public class SboRecordsetHelperCommon
	{
		/// <summary>
		/// The SBO delegates below are set by the type initializer of SboRecordsetHelper, which is
		/// run here so they are set before the first query.
		/// </summary>
		static SboRecordsetHelperCommon()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SboRecordsetHelper).TypeHandle);
		}

		/// <summary>
		/// Runs a query on an ISboConnection; RunQuery and RunQueryNoReturn validate that it is
		/// non-null before calling it.
		/// </summary>
		public static Func<ILog, string, TordeniaDbConnection, List<KeyValuePair<string, object>>, ISboRecordset> s_SboRunQueryMethod;

		/// <summary>
		/// Copies any recordset other than an exact TordeniaRecordsetExternal; while it is null,
		/// such a recordset makes ConvertRecordsetToDataSet throw.
		/// </summary>
		public static Func<ILog, ISboRecordset, DataSet> s_SboCopyRecordsetMethod;

		public static DataSet ConvertRecordsetToDataSet(ILog log, ISboRecordset sboRs)
		{
			log.Debug("Converting SboRecordset to DataSet");
			DataSet dataSet = new DataSet();
			dataSet.EnforceConstraints = false;
			dataSet.Locale = CultureInfo.InvariantCulture;
			// A wrapper is unwrapped first so the type test below sees the recordset it holds.
			if (sboRs is SboRecordsetWrapper wrapperRs)
			{
				sboRs = wrapperRs.SourceRecordset;
			}
			// The exact type is compared, so a subclass of TordeniaRecordsetExternal falls through to
			// the delegate.
			if (sboRs.GetType() == typeof(TordeniaRecordsetExternal))
			{
				// Clone copies only the schema; ImportRow then copies each row with its values,
				// leaving the source table untouched.
				DataTable dataTable = ((TordeniaRecordsetExternal)sboRs).DataTable.Clone();
				dataSet.Tables.Add(dataTable);
				foreach (DataRow row in ((TordeniaRecordsetExternal)sboRs).DataTable.Rows)
				{
					dataTable.ImportRow(row);
				}
				// Restrictions carried over from the source schema are lifted so the copied table
				// can be edited freely.
				foreach (DataColumn column in dataTable.Columns)
				{
					column.AllowDBNull = true;
					column.AutoIncrement = false;
					column.ReadOnly = false;
				}
				// Walks backwards because removing a column shifts the later indexes. A column
				// "X_IsNull" is dropped only when a column "X" also exists: Price and Price_IsNull
				// keep just Price, while a lone Flag_IsNull stays.
				for (int i = dataTable.Columns.Count - 1; i >= 0; i--)
				{
					string columnName = dataTable.Columns[i].ColumnName;
					if (columnName.EndsWith("_IsNull") && dataTable.Columns.Contains(columnName.Substring(0, columnName.Length - "_IsNull".Length)))
					{
						dataTable.Columns.Remove(dataTable.Columns[i]);
					}
				}
				return dataSet;
			}
			if (s_SboCopyRecordsetMethod != null)
			{
				dataSet = s_SboCopyRecordsetMethod(log, sboRs);
				return dataSet;
			}
			throw new Exception("Can not copy recordset in SboRecordsetHelperCommon");
		}

		public static string GetSelectPartIsColumnNull(string columnName)
		{
			return GetSelectPartIsColumnNull(null, columnName, columnName);
		}

		public static string GetSelectPartIsColumnNull(string tableName, string columnName, string newColumnName)
		{
			// Produces "CASE WHEN <column> IS NULL THEN 1 ELSE 0 END AS <flag column>", with the
			// column escaped together with its table when a table is given and the alias built
			// from newColumnName; 1 and 0 match COLUMN_IS_NULL and COLUMN_IS_NOT_NULL.
			return string.Format("CASE WHEN {0} IS NULL THEN {1} ELSE {2} END AS {3}", string.IsNullOrEmpty(tableName) ? SqlCommandHelper.EscapeColumnName(columnName) : SqlCommandHelper.EscapeTableColumnName(tableName, columnName), 1, 0, SqlCommandHelper.EscapeColumnName(GetSpecialColumnNameForNullCheck(newColumnName)));
		}

		public static string GetSelectPartIsResultNull(string result, string newColumnName)
		{
			// The expression is inserted as given, without escaping, inside parentheses.
			return string.Format("CASE WHEN ({0} IS NULL) THEN {1} ELSE {2} END AS {3}", result, 1, 0, SqlCommandHelper.EscapeColumnName(GetSpecialColumnNameForNullCheck(newColumnName)));
		}

		public static string GetSelectPartsColumnAndIsColumnNull(string columnName)
		{
			return GetSelectPartsColumnAndIsColumnNull(null, columnName, columnName);
		}

		public static string GetSelectPartsColumnAndIsColumnNull(string tableName, string columnName, string newColumnName)
		{
			StringBuilder strBuilder = new StringBuilder(100);
			GetSelectPartsColumnAndIsColumnNull(strBuilder, tableName, columnName, newColumnName);
			return strBuilder.ToString();
		}

		/// <summary>
		/// Appends the pair "&lt;column&gt; AS &lt;newName&gt;, &lt;flag CASE&gt;" so callers get
		/// the value and its null flag side by side.
		/// </summary>
		public static void GetSelectPartsColumnAndIsColumnNull(StringBuilder strBuilder, string tableName, string columnName, string newColumnName)
		{
			SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, tableName, columnName, newColumnName);
			strBuilder.Append(", ");
			strBuilder.Append(GetSelectPartIsColumnNull(tableName, columnName, newColumnName));
		}

		public static void GetSelectPartsColumnAndIsColumnNull(DbQueryBuilder qb, string tableName, string columnName, string newColumnName)
		{
			// Identifiers are quoted through the builder here, while the CASE part still uses
			// SqlCommandHelper escaping.
			qb.Append(qb.AsIdentifier(tableName, columnName), " AS ", qb.AsIdentifier(newColumnName), ", ", GetSelectPartIsColumnNull(tableName, columnName, newColumnName));
		}

		public static string GetSpecialColumnNameForNullCheck(string columnName)
		{
			return SqlCommandHelper.GetSpecialColumnNameForNullCheck(columnName);
		}

		public static void ProcessTransactionNotificationResults(DataSet ds, ILog log)
		{
			// The result must have a first row with exactly two values, an error code and a
			// message; anything else counts as no result.
			if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1 || ds.Tables[0].Rows[0].ItemArray.Length != 2)
			{
				throw new FensanixException(FensanixErrors.NoRecordSetReturnedWhenExecutingTransactionNotification(log));
			}
			int errorCode = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
			// Code 0 means success; any other code throws with the message, e.g. a row (5, "text")
			// throws with 5 and "text".
			if (errorCode != 0)
			{
				string errorMessage = Convert.ToString(ds.Tables[0].Rows[0][1]);
				throw new FensanixException(FensanixErrors.ErrorWhenExecutingTransactionNotification(log, errorCode, errorMessage));
			}
		}

		public static string ReplacePreparedStatementParametersToValues(DbQueryBuilder qryBuilder)
		{
			return ReplacePreparedStatementParametersToValues(qryBuilder.ToString(), qryBuilder.DbTool, qryBuilder.ParameterValues);
		}

		public static string ReplacePreparedStatementParametersToValues(string query, DbTool dbTool, List<KeyValuePair<string, object>> parameterValues)
		{
			return dbTool.ReplacePreparedStatementParametersToValues(query, parameterValues);
		}

		public static ISboRecordset RunQuery(ILog log, string query, TordeniaDbConnection dbConn, List<KeyValuePair<string, object>> parameterValues = null)
		{
			// A null connection is not an ISboConnection, so it reaches the null check below.
			if (dbConn is ISboConnection)
			{
				Validate.IsNotNull(s_SboRunQueryMethod, "s_SboRunQueryMethod");
				return s_SboRunQueryMethod(log, query, dbConn, parameterValues);
			}
			Validate.IsNotNull(dbConn, "Connection");
			if (dbConn is TordeniaDbConnectionDirect)
			{
				Validate.IsNotNull(log, "log");
				Validate.IsNotNullOrEmpty(query, "query");
				DataSet dataSet = new DataSet();
				dataSet.EnforceConstraints = false;
				DataTable dataTable = new DataTable("Recordset");
				dataSet.Tables.Add(dataTable);
				// Keeps the query as passed in; that text, not the HANA rewrite, goes to
				// FillDataTableByDbCommand, while the command and the error text use the rewrite.
				var usedQuery = query;
				// Must run before the command is created, since it returns the command text, and
				// before the fill, since the column handler it attaches only sees columns added
				// afterwards.
				query = RunQuery_WorkaroundsForHANA(query, dbConn, parameterValues, dataTable);
				using (DbCommand command = dbConn.CreateCommand(query))
				{
					try
					{
						if (parameterValues != null)
						{
							RunQuery_AddParameters(dbConn, parameterValues, command);
						}
						command.CommandTimeout = GetCommandTimeOut();
						dbConn.DbTool.FillDataTableByDbCommand(command, dataTable, log, usedQuery, parameterValues);
					}
					catch (Exception ex)
					{
						// The message carries the executed query and each parameter in
						// KeyValuePair's "[key, value]" form, and the original exception is kept
						// as inner.
						throw new Exception(ex.Message + " Query: " + query + ((parameterValues != null) ? (" Parameters: " + string.Join(", ", parameterValues)) : null), ex);
					}
				}
				TordeniaRecordsetExternal result = new TordeniaRecordsetExternal(dataTable);
				// Records the query text that was executed, which on HANA is the rewritten one.
				result.OriginalQuery = query;

				return result;
			}
			throw new FensanixException("Unknown type of TordeniaDbConnection in dbConn parameter");
		}

		private static string RunQuery_WorkaroundsForHANA(string query, TordeniaDbConnection dbConn, List<KeyValuePair<string, object>> parameterValues, DataTable dt)
		{
			// Non-HANA connections get the query back unchanged and no column handler.
			if(dbConn.ConnectionStringObject.ServerType == SboServerType.HANA)
			{
				dt.Columns.CollectionChanged += new System.ComponentModel.CollectionChangeEventHandler(Columns_CollectionChanged);

				if(query != null && parameterValues != null)
				{
					// Each parameter key becomes a '?' marker. Walking from the last key means
					// that, with keys numbered in order, @P10 is replaced before @P1, so @P1
					// cannot turn "@P10" into "?0".
					for(int i = parameterValues.Count - 1; i >= 0; i--)
					{
						KeyValuePair<string, object> kvp = parameterValues[i];
						query = query.Replace(kvp.Key, "?");
					}
				}
			}
			
			return query;
		}

		private static void Columns_CollectionChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
		{
			// Doubles the length limit of each string column added to the table. The cap keeps the
			// product within int: 1073741823 × 2 = 2147483646, one below int.MaxValue.
			if(e.Action == System.ComponentModel.CollectionChangeAction.Add && ((DataColumn)e.Element).DataType == typeof(System.String) && ((DataColumn)e.Element).MaxLength <= 1073741823)
			{
				((DataColumn)(e.Element)).MaxLength *= 2;
			}
		}

		/// <summary>
		/// Every server gets each parameter under its key as name.
		/// </summary>
		private static void RunQuery_AddParameters(TordeniaDbConnection dbConn, List<KeyValuePair<string, object>> parameterValues, DbCommand cmd)
		{
			// Each parameter takes its key as name: SQL Server binds the query's @P0, @P1 … by name.
			foreach (KeyValuePair<string, object> item in parameterValues)
			{
				DbTool.AddInputParameter(cmd, item.Key, item.Value);
			}
		}

		public static T RunQuery<T>(ILog log, string query, TordeniaDbConnection connection) where T : SboRecordsetWrapper, new()
		{
			// The new wrapper holds the recordset from the plain string overload, which runs with
			// no parameters.
			T wrapper = new T();
			wrapper.SourceRecordset = RunQuery(log, query, connection, null);
			return wrapper;
		}

		public static T RunQuery<T>(ILog log, DbQueryBuilder dbQueryBuilder, TordeniaDbConnection connection) where T : SboRecordsetWrapper, new()
		{
			T wrapper = new T();
			wrapper.SourceRecordset = RunQuery(log, dbQueryBuilder, connection);
			return wrapper;
		}

		public static ISboRecordset RunQuery(ILog log, DbQueryBuilder dbQueryBuilder, TordeniaDbConnection dbConn)
		{
			return RunQuery(log, dbQueryBuilder.ToString(), dbConn, dbQueryBuilder.ParameterValues);
		}

		public static void RunQueryNoReturn(ILog log, DbQueryBuilder dbQueryBuilder, TordeniaDbConnection dbConn)
		{
			// Parameter values are written into the query text, so the command runs with no bound
			// parameters.
			string query = ReplacePreparedStatementParametersToValues(dbQueryBuilder.ToString(), dbConn.DbTool, dbQueryBuilder.ParameterValues);
			RunQueryNoReturn(log, query, dbConn);
		}

		public static void RunQueryNoReturn(ILog log, string query, TordeniaDbConnection dbConn)
		{
			Validate.IsNotNull(dbConn, "DbConnection");
			if (dbConn is ISboConnection)
			{
				Validate.IsNotNull(s_SboRunQueryMethod, "s_SboRunQueryMethod");
				// The recordset returned by the delegate is discarded.
				s_SboRunQueryMethod(log, query, dbConn, null);
				return;
			}
			if (dbConn is TordeniaDbConnectionDirect)
			{
				Validate.IsNotNullOrEmpty(query, "query");
				using (DbCommand dbCommand = dbConn.CreateCommand(query))
				{
					dbCommand.CommandTimeout = GetCommandTimeOut();
					dbCommand.ExecuteNonQuery();
				}
				return;
			}
			throw new FensanixException("Unknown type of DbConnection in dbConn parameter");
		}

		private static int GetCommandTimeOut()
		{
			// Reads "CommandTimeout" from the app settings; a missing, empty or non-numeric value
			// gives 30, so "120" gives 120 and "abc" gives 30. A value of 0 is passed through,
			// which ADO.NET takes as no time limit.
			string appSetting = ConfigMgr.GI.GetAppSetting("CommandTimeout");
			if (!string.IsNullOrEmpty(appSetting) && int.TryParse(appSetting, out var result))
			{
				return result;
			}
			return 30;
		}

		/// <summary>
		/// Null and DBNull give default(T). A long is narrowed for int and int? targets, so 42L
		/// gives 42; any other type mismatch fails in the final cast with InvalidCastException.
		/// </summary>
		public static T ConvertValueToTypedValue<T>(object value)
		{
			if (value == null || value == DBNull.Value)
			{
				return default(T);
			}
			if ((typeof(T) == typeof(int) || typeof(T) == typeof(int?)) && value is long)
			{
				return (T)(object)(int)(long)value;
			}
			return (T)value;
		}

		public static bool CheckIfTableExist(ILog log, string tableName, TordeniaDbConnection conn)
		{
			// The table counts as existing when the info query from the connection's query factory
			// returns at least one row.
			using (DbDataReader dbDataReader = conn.CreateCommand((string)conn.DbTool.GetQueryFactory().GetTableInfo(tableName)).ExecuteReader())
			{
				return dbDataReader.HasRows;
			}
		}

		public static void RunSqlScript(ILog log, string script, TordeniaDbConnection connection)
		{
			// Splits on a line break followed by GO and drops empty parts: "A\r\nGO\r\nB" gives
			// "A" and "\r\nB".
			string[] parts = script.Split(new string[1] { "\r\nGO" }, StringSplitOptions.RemoveEmptyEntries);
			log.DebugFormat("The query '{0}' is split in '{1}'. The split is done on '{2}'", new object[3] { script, parts.Length, "\r\nGO" });
			// All parts share one transaction scope; Complete is reached only after every part has
			// run, so an exception leaves the scope uncompleted and the work rolls back on
			// dispose.
			using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
			{
				DbCommand dbCommand = connection.CreateCommand();
				foreach (string part in parts)
				{
					// Parts made only of whitespace are skipped.
					if (!StringHelper.IsNullOrEmptyOrWhitespace(Whitespace.All, part))
					{
						// Each part is sent after a leading SQL comment line, which does not
						// change what runs.
						dbCommand.CommandText = "--[RA-]\r\n" + part;
						dbCommand.ExecuteNonQuery();
					}
				}
				transactionScope.Complete();
			}
		}

		/// <summary>
		/// These values match the literals used inline in the class: "_IsNull", the 1/0 null flags,
		/// the "CommandTimeout" key and the 30-second default.
		/// </summary>
		public static class Definitions
		{
			public const string LAST_PART_COLUMN_IS_NULL_VALUE = "_IsNull";

			public const int COLUMN_IS_NULL = 1;

			public const int COLUMN_IS_NOT_NULL = 0;

			public const string CONFIG_KEY_COMMAND_TIMEOUT = "CommandTimeout";

			public const int DEFAULT_COMMAND_TIMEOUT = 30;
		}
	}
}
