using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.DatabaseModeling;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using static Fensanix.Foundation.Data.DatabaseModeling.DbmTool;

namespace Fensanix.Foundation.Data.DbClient
{
	/// <summary>
	/// Implements access to underlying database server using a specific SQL flavor. 
	/// It therefore provides specific methods to create/update a database (schema, table, index, foreign key) and
	/// methods to access it (query, data). The query part is implemented by DbQueryBuilder and DbQueryFactory.
	/// </summary>	
	/// <seealso cref="DbQueryBuilder" />
	/// <seealso cref="DbQueryFactory" />
	public abstract class DbTool
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DbTool"/> class.
		/// </summary>
		/// <param name="dbConnection">The database connection.</param>
		/// <param name="dbServerType">Type of the database server.</param>
		/// <param name="cultureInfo">The culture information.</param>
		public DbTool(DbConnection dbConnection, DbServerType dbServerType, CultureInfo cultureInfo)
		{
			DbConnection = dbConnection;
			DbServerType = dbServerType;
			CultureInfo = cultureInfo;
		}

		public CultureInfo CultureInfo { get; set; }

		public DbConnection DbConnection { get; set; }

		public DbServerType DbServerType { get; private set; }

		/// <summary>
		/// Adds a new column, or updates an existing column.
		/// </summary>
		/// <param name="tableName">Name of the table.</param>
		/// <param name="columnName">Name of the column.</param>
		/// <param name="typeDef">Column type definition.</param>
		/// <param name="flags">Specifies column flags (nullability, default value, etc.)</param>
		/// <param name="defaultDef">The default definition.</param>
		/// <returns>
		/// Created, Exists, ExistsAndUpdated
		/// </returns>
		public abstract Result AddUpdateColumn(string tableName, string columnName, DbTypeDef typeDef, ColumnFlags flags, string defaultDef);
		/// <summary>
		/// Adds a new default to an existing column, or updates an existing default.
		/// Postgre: the correct default value casting is validated for existing default using  as well
		/// </summary>
		/// <param name="tableName">Name of the table.</param>
		/// <param name="columnName">Name of the column.</param>
		/// <param name="defaultDef">The default definition.</param>
		/// <param name="oldDefaultDef">The old default definition.</param>
		/// <returns>
		/// Created, Exists, ExistsAndUpdated, DoesNotExist (in this case there is no oldDefault value)
		/// </returns>
		public abstract Result AddUpdateDefault(string tableName, string columnName, string defaultDef, out string oldDefaultDef);
		
		/// <summary>
		/// Adds or updates a foreign key. Name is ignored.
		/// </summary>
		/// <param name="flags">The foreign key flags (on delete, on update) .</param>
		/// <param name="fromTable">From table name,</param>
		/// <param name="fromColumns">From columns names.</param>
		/// <param name="toTable">To  table name.</param>
		/// <param name="toColumns">To columns names.</param>
		/// <returns></returns>
		public abstract Result AddUpdateForeignKey(ForeignKeyFlags flags, string fromTable, string[] fromColumns, string toTable, string[] toColumns);
		/// <summary>
		/// Adds the or updates an index. Name is ignored.
		/// </summary>
		/// <param name="tableName">Name of the table containing index.</param>
		/// <param name="flags">Index flags (unique, clustered, etc).</param>
		/// <param name="keyColumns">The index key columns.</param>
		/// <param name="includeColumns">The index include columns.</param>
		/// <returns></returns>
		public abstract Result AddUpdateIndex(string tableName, IndexFlags flags, string[] keyColumns, string[] includeColumns);
		/// <summary>
		/// Creates a new database if it does not exist. It creates relations among tables.
		/// </summary>
		/// <param name="dbSchema">Name of the database.</param>
		/// <param name="refDbSchema">The reference database schema.</param>
		/// <returns></returns>
		public abstract Result CreateUpdateDatabaseAndSchema(DatabaseSchema dbSchema, DatabaseSchema refDbSchema);

		/// <summary>
		/// Creates the function, or replaces it by dropping and recreating it, since this path
		/// never issues ALTER. The commands run on DbConnection as given, which must already be
		/// open, and none of them are disposed here.
		/// </summary>
		public virtual Result CreateUpdateFunction(string functionName, string sqlCode)
		{
			DbQueryBuilder qbFunc = GetQueryFactory().GetFunctionInfo(functionName);
			string queryFunc = qbFunc;
			DbCommand cmdFunc = DbConnection.CreateCommand();
			cmdFunc.CommandText = queryFunc;
			bool funcExists;
			// Any row returned by the info query counts as existing. Its columns are never read.
			using (DbDataReader dr = cmdFunc.ExecuteReader())
				funcExists = dr.Read();

			Result result;
			if (funcExists)
			{
				// drop existing function
				qbFunc.Clear();
				// The drop runs before the new code, so if sqlCode then fails, the function is
				// gone and is not restored.
				qbFunc.Append("DROP FUNCTION ", qbFunc.AsIdentifier(functionName));
				cmdFunc.CommandText = qbFunc;
				s_log.Debug(cmdFunc.CommandText);
				cmdFunc.ExecuteNonQuery();
				result = Result.ExistsAndUpdated;
			}
			else
			{
				result = Result.Created;
			}
			// The "--[RA-]" marker line goes first on SQL Server only. HANA gets sqlCode
			// unchanged.
			cmdFunc.CommandText = (DbServerType == DbServerType.HANA ? "" : "--[RA-]\r\n") + sqlCode;
			s_log.Debug(cmdFunc.CommandText);

			// Returns Created or ExistsAndUpdated only after the create statement succeeds. A
			// failure throws instead.
			cmdFunc.ExecuteNonQuery();
			return result;
		}

		/// <summary>
		/// Creates a new type or updates an existing type.
		/// </summary>
		/// <param name="name">Name of the type.</param>
		/// <param name="definition">The type definition.</param>
		/// <returns></returns>
		public abstract Result CreateUpdateType(string name, string definition);
		/// <summary>
		/// Creates a new view or updates (alters) an existing view defined in project.
		/// </summary>
		/// <param name="name">Name of the view.</param>
		/// <param name="definition">The view definition.</param>
		/// <returns></returns>
		public abstract Result CreateUpdateView(string name, string definition);
		/// <summary>
		/// Creates a new stored procedure or updates (alters) an existing stored procedure defined in project.
		/// </summary>
		/// <param name="procedureName">Name of the procedure.</param>
		/// <param name="sqlCode">The SQL statement(s).</param>
		/// <param name="onlyCreate">if set to <c>true</c> create only non-existing, i.e. when exists, no action is performed.</param>
		/// <returns></returns>
		public virtual Result CreateUpdateStoredProc(string procedureName, string sqlCode, bool onlyCreate = false)
		{
			DbQueryBuilder qb = GetQueryFactory().GetStoredProcInfo(procedureName);
			string query = qb;
			DbCommand cmd = DbConnection.CreateCommand();
			cmd.CommandText = query;
			bool spExists;
			using (DbDataReader dr = cmd.ExecuteReader())
				spExists = dr.Read();

			Result result;
			if (spExists)
			{
				if (onlyCreate == false)
				{
					// drop existing stored procedure
					qb.Clear();
					qb.Append("DROP PROCEDURE ", qb.AsIdentifier(procedureName));
					cmd.CommandText = qb;
					// The drop is not logged, unlike the one in CreateUpdateFunction.
					cmd.ExecuteNonQuery();
					result = Result.ExistsAndUpdated;
				}
				else
				{
					result = Result.Exists;
				}
			}
			else
			{
				result = Result.Created;
			}

			// Since Exists is only set when onlyCreate is true, this runs for every result except
			// Exists.
			if (onlyCreate == false || result != Result.Exists)
			{
				// The marker line is added on every server type here, including HANA, unlike in
				// CreateUpdateFunction.
				cmd.CommandText = "--[RA-]\r\n" + sqlCode;
				cmd.ExecuteNonQuery();
			}
			return result;
		}

		/// <summary>
		/// Returns DoesNotExist when the table is missing or defines no indices. Otherwise returns
		/// Deleted after calling AddUpdateIndex once for each index in the definition.
		/// </summary>
		public virtual Result DeleteIndicesTableNotInTransaction(Type tableDefType)
		{
			var tableDef = DbmTool.GetTableDef(tableDefType, TableDefLayout.FlattenInheritance);
			DbQueryFactory qf = GetQueryFactory();

			DbCommand cmd0 = DbConnection.CreateCommand();
			cmd0.CommandText = qf.GetTableInfo(tableDef.Name);
			bool tableInfoExists;
			using (var dr = cmd0.ExecuteReader())
				tableInfoExists = dr.Read();

			Result result = Result.DoesNotExist;
			if (tableInfoExists && tableDef.Indices != null && tableDef.Indices.Count > 0)
			{
				foreach (var indexDef in tableDef.Indices)
				{
					// All bits set, cast from -1, is the value passed to AddUpdateIndex for these
					// removals. How it is read is left to the override.
					IndexFlags flags = (IndexFlags) (-1);

					var keyColumns = new string[indexDef.Columns.Count];
					for (int i = 0; i < indexDef.Columns.Count; i++)
						keyColumns[i] = indexDef.Columns[i].Name;

					var includeColumns = new string[indexDef.IncludeColumns.Count];
					for (int i = 0; i < indexDef.IncludeColumns.Count; i++)
						includeColumns[i] = indexDef.IncludeColumns[i].Name;

					// The return value of AddUpdateIndex is ignored. Result becomes Deleted once
					// any index has been passed on.
					AddUpdateIndex(tableDef.Name, flags, keyColumns, includeColumns);
					result = Result.Deleted;
				}
			}

			s_log.DebugFormat("Delete indices: {0} -> {1}", DbQueryBuilder.AsIdentifierS(tableDef.Name), result);
			return result;
		}

		/// <summary>
		/// Mirrors DeleteIndicesTableNotInTransaction for foreign keys. From and to columns are
		/// paired by position within each key definition.
		/// </summary>
		public virtual Result DeleteForeignKeysTableNotInTransaction(Type tableDefType)
		{
			var tableDef = DbmTool.GetTableDef(tableDefType, TableDefLayout.FlattenInheritance);
			DbQueryFactory qf = GetQueryFactory();

			DbCommand cmd0 = DbConnection.CreateCommand();
			cmd0.CommandText = qf.GetTableInfo(tableDef.Name);
			bool tableInfoExists;
			using (var dr = cmd0.ExecuteReader())
				tableInfoExists = dr.Read();

			Result result = Result.DoesNotExist;
			if (tableInfoExists && tableDef.ForeignKeys != null && tableDef.ForeignKeys.Count > 0)
			{
				foreach (var foreignKeyDef in tableDef.ForeignKeys)
				{
					// The same all-bits-set value, cast from -1, is passed to AddUpdateForeignKey
					// for removals.
					ForeignKeyFlags flags = (ForeignKeyFlags)(-1);

					var fromColumns = new string[foreignKeyDef.Columns.Count];
					for (int i = 0; i < foreignKeyDef.Columns.Count; i++)
						fromColumns[i] = foreignKeyDef.Columns[i].From;

					var toColumns = new string[foreignKeyDef.Columns.Count];
					for (int i = 0; i < foreignKeyDef.Columns.Count; i++)
						toColumns[i] = foreignKeyDef.Columns[i].To;

					AddUpdateForeignKey(flags, tableDef.Name, fromColumns, foreignKeyDef.ReferencedTable, toColumns);
					result = Result.Deleted;
				}
			}

			s_log.DebugFormat("Delete foreign keys: {0} -> {1}", DbQueryBuilder.AsIdentifierS(tableDef.Name), result);
			return result;
		}

		/// <summary>
		/// Gets the query builder for this SQL flavor allows to construct SQL statements in that flavor.
		/// </summary>
		/// <param name="useDateTimeMilliSec">if set to <c>true</c> [use date time milli sec].</param>
		/// <returns></returns>
		public abstract DbQueryBuilder GetQueryBuilder(bool useDateTimeMilliSec = false);
		/// <summary>
		/// Gets the query factory for this SQL flavor that allows to construct informative queries.
		/// </summary>
		/// <returns></returns>
		public abstract DbQueryFactory GetQueryFactory();
		/// <summary>
		/// Gets a data adapter for this SQL flavor.
		/// </summary>
		/// <returns></returns>
		public abstract DbDataAdapter GetDbDataAdapter();

		/// <summary>
		/// Creates a table for type, i.e. for TableDefXml defined by Type.
		/// </summary>
		/// <param name="tableDefType">The table is constructed from TableDefXml defined by this type.</param>
		/// <returns></returns>
		public Result CreateUpdateTableNotInTransaction(Type tableDefType)
		{
			// TableParts.All, which is 7, covers Fields, Indices and ForeignKeys together.
			return CreateUpdateTableNotInTransaction(tableDefType, TableParts.All);
		}

		public abstract Result CreateUpdateTableNotInTransaction(Type tableDefType, TableParts tableParts);

		public virtual DataSet ExecuteStoredProc(bool isPreparedStatement, string procedureName, params object[] parameters)
		{
			if(!isPreparedStatement)
				return ExecuteStoredProc_NotPreparedStatement(procedureName, parameters);
			else
				return ExecuteStoredProc_PreparedStatement(procedureName, parameters);
		}

		/// <summary>
		/// Executes the asbolute procedure. As a name the absolute SP is specified.
		/// </summary>
		/// <param name="procedureName">The SP name.</param>
		/// <param name="parameters">The parameters.</param>
		/// <returns></returns>
		DataSet ExecuteStoredProc_PreparedStatement(string procedureName, params object[] parameters)
		{
			// HANA uses positional "?" markers with unnamed parameters. SQL Server uses named @P0,
			// @P1 and so on, so the order of the markers must match the order of parameters.
			bool isHANA = DbServerType == DbServerType.HANA;
			DbCommand cmd = DbConnection.CreateCommand();
			var qb = GetQueryBuilder();
			List<string> callParms = new List<string>();
			for (int i = 0; i < parameters.Length; i++)
			{
				if (isHANA)
					callParms.Add("?");
				else
					callParms.Add("@P" + i);
			}
			// A 900-second timeout applies only to the prepared path. The other paths keep the
			// provider's default.
			cmd.CommandTimeout = 900;
			// For example, with two arguments HANA gets CALL name( ?, ? ) and SQL Server gets EXEC
			// name @P0, @P1.
			cmd.CommandText = (isHANA ? "CALL " : "EXEC ") + qb.AsIdentifier(procedureName) + (isHANA ? "( "  : " ") + string.Join(", ", callParms) + (isHANA ? " )" : "");

			for (int i = 0; i < parameters.Length; i++)
			{
				if (isHANA)
					AddInputParameter(cmd, null, parameters[i]);
				else
					AddInputParameter(cmd, "@P" + i, parameters[i]);
			}
			DataSet ds = new DataSet();
			using (var dr = cmd.ExecuteReader())
			{
				// Each result set loads into its own table, and at least one table is added even
				// when no rows come back. The IsClosed check stops the loop if Load already closed
				// the reader.
				do
				{
					ds.Tables.Add().Load(dr);
				} while (!dr.IsClosed);
			}

			return ds;
		}


		/// <summary>
		/// Executes the asbolute procedure. As a name the absolute SP is specified.
		/// </summary>
		/// <param name="procedureName">The SP name.</param>
		/// <param name="parameters">The parameters.</param>
		/// <returns></returns>
		
		DataSet ExecuteStoredProc_NotPreparedStatement(string procedureName, params object[] parameters)
		{
			DbCommand cmd = DbConnection.CreateCommand();
			var qb = GetQueryBuilder();
			if (DbServerType == DbServerType.HANA)
				cmd.CommandText = "CALL " + qb.AsIdentifier(procedureName) + "( " + qb.AsOwnType(parameters) + " )";
			else
				cmd.CommandText = "EXEC " + qb.AsIdentifier(procedureName) + " "   + qb.AsOwnType(parameters);

			DataSet ds = new DataSet();
			using (var dr = cmd.ExecuteReader())
			{
				do
				{
					ds.Tables.Add().Load(dr);
				} while (!dr.IsClosed);
			}

			return ds;
		}

		public virtual DataSet ExecuteTordeniaSP(bool isPreparedStatement, params object[] parameters)
		{
			if(!isPreparedStatement)
				return ExecuteTordeniaSP_NotPreparedStatement(parameters);
			else
				return ExecuteTordeniaSP_PreparedStatement(parameters);
		}

		/// <summary>
		/// Executes the TORDENIA stored procedure.
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		/// <returns></returns>
		DataSet ExecuteTordeniaSP_PreparedStatement(params object[] parameters)
		{
			bool isHANA = DbServerType == DbServerType.HANA;
			DbCommand cmd = DbConnection.CreateCommand();
			var qb = GetQueryBuilder();

			List<string> callParms = new List<string>();
			for (int i = 0; i < parameters.Length; i++)
			{
				if (isHANA)
					callParms.Add("?");
				else
					callParms.Add("@P" + i);
			}
			// The two trailing output arguments follow the caller's inputs. With no inputs the
			// argument list starts with ", ".
			cmd.CommandText = (isHANA ? "CALL " : "EXEC ") + qb.AsIdentifier(TORDENIA_SP_TransactionNotification) + 
				(isHANA ? "( " : " ") + string.Join(", ", callParms) + 
				(isHANA ? ", ?, ?);" : ", @error OUTPUT, @error_message OUTPUT" );
			for (int i = 0; i < parameters.Length; i++)
			{
				if (isHANA)
					AddInputParameter(cmd, null, parameters[i]);
				else
					AddInputParameter(cmd, "@P" + i, parameters[i]);
			}
			// The output parameters are added after the inputs. On HANA the positional order must
			// match the trailing "?, ?" markers.
			DbParameter errParameter = AddOutputParameter(cmd, isHANA ? "P_ERROR" : "@error", DbType.Int32);
			DbParameter errMessageParameter = AddOutputParameter(cmd, isHANA ? "P_ERROR_MESSAGE" : "@error_message", DbType.String, 255);

			// The outputs are read only after ExecuteNonQuery returns. They are then wrapped in a
			// one-row, two-column table of error code and message.
			cmd.ExecuteNonQuery();
			DataSet ds = new DataSet();
			ds.Tables.Add();
			ds.Tables[0].Columns.AddRange(new DataColumn[2]{new DataColumn(),new DataColumn()});
			ds.Tables[0].Rows.Add(new Object[2]{errParameter.Value,errMessageParameter.Value});

			return ds;
		}

		/// <summary>
		/// Executes the TORDENIA stored procedure.
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		/// <returns></returns>
		DataSet ExecuteTordeniaSP_NotPreparedStatement(params object[] parameters)
		{
			DbCommand cmd = DbConnection.CreateCommand();
			var qb = GetQueryBuilder();

			if (DbServerType == DbServerType.HANA)
			{
				// The DO block declares error_message as nvarchar(200), while the SQL Server batch
				// and the prepared path use 255.
				cmd.CommandText = "DO \r\nBEGIN\r\n\r\nDECLARE error  int;\t\t\t\t-- Result (0 for no error)\r\nDECLARE error_message nvarchar (200); \t\t-- Error string to be displayed\r\n\r\nCALL " + qb.AsIdentifier(TORDENIA_SP_TransactionNotification) + "( " + qb.AsOwnType(parameters) + ", error, error_message);\r\nselect error, error_message FROM DUMMY;\r\nEND;";
			}
			else
			{
				// The variables start as 0 and N'Ok' before EXEC, and the final SELECT returns
				// them as a one-row result.
				cmd.CommandText = @"

DECLARE	@error int,
		@error_message nvarchar(255)
select @error = 0
select @error_message = N'Ok'
EXEC " + qb.AsIdentifier(TORDENIA_SP_TransactionNotification) + " " + qb.AsOwnType(parameters) + @", @error OUTPUT, @error_message OUTPUT  
SELECT @error, @error_message ";
			}
			DataSet ds = new DataSet();
			using (var dr = cmd.ExecuteReader())
			{
				do
				{
					ds.Tables.Add().Load(dr);
				} while (!dr.IsClosed);
			}

			return ds;
		}

		/// <summary>
		/// Adds the input parameter.
		/// </summary>
		/// <param name="dbCommand">The database command.</param>
		/// <param name="parameterName">Name of the parameter.</param>
		/// <param name="parameterValue">The parameter value.</param>
		public static DbParameter AddInputParameter(DbCommand dbCommand, string parameterName, object parameterValue)
		{
			DbParameter parameter = dbCommand.CreateParameter();
			if (!String.IsNullOrEmpty(parameterName))
			{
				parameter.ParameterName = parameterName;
			}
			// A null value is sent as DBNull and added without a DbType, so the provider's default
			// type applies.
			parameter.Value = parameterValue ?? DBNull.Value;
			if (parameterValue == null)
			{
				dbCommand.Parameters.Add(parameter);
				return parameter;
			}
			Type type = parameterValue.GetType();
			// Mapping is by TypeCode, so an enum maps by its underlying integer type. Types not
			// listed here, such as bool, byte or Guid, throw.
			switch (Type.GetTypeCode(type))
			{
				case TypeCode.Int16:
					parameter.DbType = DbType.Int16;
					break;
				case TypeCode.Int32:
					parameter.DbType = DbType.Int32;
					break;
				case TypeCode.Int64:
					parameter.DbType = DbType.Int64;
					break;
				case TypeCode.Single:
					parameter.DbType = DbType.Single;
					break;
				case TypeCode.Double:
					parameter.DbType = DbType.Double;
					break;
				case TypeCode.Decimal:
					parameter.DbType = DbType.Decimal;
					break;
				case TypeCode.DateTime:
					parameter.DbType = DbType.DateTime;
					break;
				case TypeCode.Char:
					parameter.DbType = DbType.String;
					break;
				case TypeCode.String:
					parameter.DbType = DbType.String;
					break;
				default:
					throw new Exception(String.Format("Not supported SQL parameter type {0}", type));
			}

			dbCommand.Parameters.Add(parameter);
			return parameter;
		}

		/// <summary>
		/// Int32.MinValue works as a sentinel meaning "leave Size unset". Set a size for string
		/// outputs.
		/// </summary>
		public static DbParameter AddOutputParameter(DbCommand dbCommand, string parameterName, DbType dbType, int size = Int32.MinValue)
		{
			DbParameter parameter = dbCommand.CreateParameter();
			if (!String.IsNullOrEmpty(parameterName))
			{
				parameter.ParameterName = parameterName;
			}
			parameter.Direction = ParameterDirection.Output;
			parameter.DbType = dbType;
			if (size != Int32.MinValue)
				parameter.Size = size;

			dbCommand.Parameters.Add(parameter);
			return parameter;
		}

		public virtual bool ExistsDbSchema(string dbSchema)
		{
			DbCommand cmdExistsDatabase = DbConnection.CreateCommand();
			
			if (DbServerType == DbServerType.HANA)
			{
				// HANA looks up schemas, while SQL Server looks up databases. The name is embedded
				// as a quoted literal through AsStringS.
				cmdExistsDatabase.CommandText = "SELECT COUNT(*) FROM SYS.SCHEMAS WHERE SCHEMA_NAME = " + DbQueryBuilder.AsStringS(dbSchema);
			}
			else
			{
				cmdExistsDatabase.CommandText = "SELECT COUNT(*) FROM sys.databases WHERE name = " + DbQueryBuilder.AsStringS(dbSchema);
			}
			return Convert.ToInt32(cmdExistsDatabase.ExecuteScalar()) != 0;
		}

		protected static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// To be able to print
		/// </summary>
		/// <param name="cmd"></param>
		/// <param name="dt"></param>
		/// <param name="log"></param>
		public virtual void FillDataTableByDbCommand(DbCommand cmd, DataTable dt, ILog log, string originalQuery = null, List<KeyValuePair<string, object>> parameterValues = null)
		{
			// The stopwatch exists only when debug logging is on. Both checks read IsDebugEnabled,
			// so toggling it during Fill could leave swatch null.
			DbDataAdapter dbDataAdapter = this.GetDbDataAdapter();
			dbDataAdapter.SelectCommand = cmd;
			Stopwatch swatch = null;
			if (log.IsDebugEnabled)
				swatch = Stopwatch.StartNew();
			
			var rowNumber = dbDataAdapter.Fill(dt);
			
			if (log.IsDebugEnabled)
			{
				swatch.Stop();
				string query;
				if (originalQuery != null)
				{
					// The query is rebuilt with values only for the log. The command that actually
					// ran is left unchanged.
					query = ReplacePreparedStatementParametersToValues(originalQuery, parameterValues);
				}
				else
				{
					query = cmd.CommandText;
				}
				log.Debug($"FillDataTableByDbCommand() - Query Execution Time: {swatch.Elapsed} - {query}");
			}
			// The adapter is not disposed if Fill throws.
			dbDataAdapter.Dispose();
		}

		public string ReplacePreparedStatementParametersToValues(string query, List<KeyValuePair<string, object>> parameterValues)
		{
			if (query != null && parameterValues != null)
			{
				// Replacement runs from the last entry back. With keys @P1 and @P10, replacing
				// @P10 first keeps @P1 from corrupting it, assuming keys are listed in ascending
				// order.
				for (int i = parameterValues.Count - 1; i >= 0; i--)
				{
					KeyValuePair<string, object> item = parameterValues[i];
					query = query.Replace(item.Key, SqlCommandHelper.FormatAndEscapeColumnValue(item.Value, CultureInfo));
				}
			}
			return query;
		}

		public abstract string SBO_SP_TransactionNotification { get; }
		public abstract string TORDENIA_SP_TransactionNotification { get; }

		public enum Result
		{
			Created = 0,
			NotCreated = 1,
			Deleted = 2,
			Exists = 3,
			ExistsAndUpdated = 4,
			DoesNotExist = 5,
		}

		/// <summary>
		/// These are bit flags that can be combined. All, which is 7, must equal the OR of every
		/// part.
		/// </summary>
		[Flags]
		public enum TableParts
		{
			Fields = 1,
			Indices = 2,
			ForeignKeys = 4,
			All = 7,
			// Other names the DB version updater uses for the same parts.
			Keys = ForeignKeys,
			Indexes = Indices,
			PrimaryTable = Fields,
			CudFlagTable = Fields,
			LogTable = Fields,
		}
	}
}
