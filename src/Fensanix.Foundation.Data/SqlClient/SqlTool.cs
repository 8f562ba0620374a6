using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.Transactions;
using Fensanix.Foundation.Data.DatabaseModeling;
using Fensanix.Foundation.Data.DbClient;

using Convert = System.Convert;

namespace Fensanix.Foundation.Data.SqlClient
{
	/// <summary>
	/// This class serves for all kind of database manipulation functions.
	/// </summary>
	public class SqlTool : DbTool
	{
		public SqlTool( DbConnection dbConnection, CultureInfo cultureInfo )
			: base( dbConnection, DbServerType.MSSQL, cultureInfo )
		{
		}

		/// <summary>
		/// get notification configuration procedure name.
		/// </summary>
		public override string SBO_SP_TransactionNotification
		{
			get { return "SBO_SP_TransactionNotification"; }
		}

		/// <summary>
		/// procedure name for our notification configuration.
		/// </summary>
		public override string TORDENIA_SP_TransactionNotification
		{
			get { return "TORDENIA_SP_TransactionNotification"; }
		}

		/// <summary>
		/// Create or update a database column using <paramref name="columnName"/>, <paramref name="typeDef"/>
		/// and <paramref name="defaultDef"/>, located in <paramref name="tableName"/>.
		/// </summary>
		public override DbTool.Result AddUpdateColumn( string tableName, string columnName, DbTypeDef typeDef, ColumnFlags flags,
			  string defaultDef )
		{
			DbQueryBuilder sqlBuilder = GetQueryBuilder();
			GetQueryFactory().AddUpdateColumn( sqlBuilder, tableName, columnName, typeDef, flags, defaultDef );

			s_log.DebugFormat( "AddUpdateColumn({0},{1},{2},{{{3}}},({4})){5}", tableName, columnName, typeDef, flags,
				  defaultDef, null );

			DbCommand dbCommand = DbConnection.CreateCommand();
			dbCommand.CommandText = sqlBuilder;
			// The batch built by the factory must select exactly one result code; a null scalar
			// makes this cast throw.
			var result = (DbTool.Result)dbCommand.ExecuteScalar();

			s_log.DebugFormat( "{0} -> {1}", sqlBuilder.AsIdentifier( tableName, columnName ), result );
			return result;
		}

		/// <summary>
		/// Create or update a database column DEFAULT constraint using <paramref name="defaultDef"/>,
		/// located in <paramref name="tableName"/> and <paramref name="columnName"/>.
		/// </summary>
		public override DbTool.Result AddUpdateDefault( string tableName, string columnName, string defaultDef,
			  out string oldDefaultDef )
		{
			DbQueryBuilder sqlBuilder = GetQueryBuilder();
			GetQueryFactory().AddUpdateDefault( sqlBuilder, tableName, columnName, defaultDef );

			s_log.DebugFormat( "AddUpdateDefault({0},{1},({2})){3}", tableName, columnName, defaultDef,
				  null );

			DbCommand dbCommand = DbConnection.CreateCommand();
			dbCommand.CommandText = sqlBuilder;
			using ( DbDataReader dbReader = dbCommand.ExecuteReader() )
			{
				dbReader.Read();

				// Convert.ToString turns a DBNull into an empty string, so a column without a
				// previous default yields "".
				oldDefaultDef = Convert.ToString( dbReader[ 1 ] );
				var result = (DbTool.Result)Convert.ToInt32( dbReader[ 0 ] );
				s_log.DebugFormat( "{0} DEFAULT ({1}) -> {2}", sqlBuilder.AsIdentifier( tableName, columnName ),
					  defaultDef, result );
				return result;
			}
		}

		/// <summary>
		/// Creates or replaces a foreign keys. 
		/// </summary>
		public override DbTool.Result AddUpdateForeignKey( ForeignKeyFlags flags, string fromTable,
			  string[] fromColumns, string toTable, string[] toColumns )
		{
			DbQueryBuilder sqlBuilder = ( ( SqlQueryFactory )GetQueryFactory() )
				  .AddUpdateForeignKey( flags, fromTable, fromColumns, toTable, toColumns );

			s_log.DebugFormat( "AddUpdateForeignKey({0},{1},{2},{3},{4}){5}", flags, fromTable, fromColumns, toTable, toColumns,
				  null );

			DbCommand dbCommand = DbConnection.CreateCommand();
			dbCommand.CommandText = sqlBuilder;
			return ( DbTool.Result )dbCommand.ExecuteScalar();
		}

		/// <summary>
		/// Creates or replaces an index in <paramref name="tableName"/>.
		/// </summary>
		public override DbTool.Result AddUpdateIndex( string tableName, IndexFlags flags,
			  string[] keyColumns, string[] includeColumns )
		{
			DbQueryBuilder sqlBuilder = ( ( SqlQueryFactory )GetQueryFactory() )
				  .AddUpdateIndex( tableName, flags, keyColumns, includeColumns );

			s_log.DebugFormat( "AddUpdateIndex({0},{1},{2},{3}){4}", tableName, flags, keyColumns, includeColumns,
				  null );

			DbCommand dbCommand = DbConnection.CreateCommand();
			dbCommand.CommandText = sqlBuilder;
			return ( DbTool.Result )dbCommand.ExecuteScalar();
		}

		/// <summary>
		/// Creates database and schema(s) from <paramref name="dbSchema"/>.
		/// </summary>
		public override DbTool.Result CreateUpdateDatabaseAndSchema( DatabaseSchema dbSchema,
			  DatabaseSchema refDbSchema )
		{
			s_log.DebugFormat( "CreateUpdateDatabaseAndSchema -- Trying to create database/schema {0}.", dbSchema );

			DbQueryBuilder sqlBuilder = GetQueryBuilder();
			// The new database takes the collation of the reference database. When that database
			// does not exist, @refCollation is NULL and the server default collation is used.
			sqlBuilder.Append( @"
            DECLARE @collation SYSNAME
            SELECT @collation = CAST( DATABASEPROPERTYEX( ", sqlBuilder.AsString( dbSchema.DatabaseName ), 
				  @", 'Collation' ) AS SYSNAME )
            IF @collation IS NULL
            BEGIN
                DECLARE @refCollation SYSNAME
                SELECT @refCollation = CAST( DATABASEPROPERTYEX( ", 
					  sqlBuilder.AsString( refDbSchema.DatabaseName ), 
					  @", 'Collation' ) AS SYSNAME )
                DECLARE @sql NVARCHAR(4000)
                SET @sql = 'CREATE DATABASE ' + QUOTENAME( ", 
                      sqlBuilder.AsString( dbSchema.DatabaseName ),
                      @" ) + ISNULL( ' COLLATE ' + @refCollation, '' )
                EXEC ( @sql )
                SELECT ", (int)DbTool.Result.Created, @"
            END
            ELSE
            BEGIN
                SELECT ", (int)DbTool.Result.Exists, @"
            END" );

			DbCommand dbCommand = DbConnection.CreateCommand();
			dbCommand.CommandText = sqlBuilder;
			return ( DbTool.Result )dbCommand.ExecuteScalar();
		}

		/// <summary>
		/// Creates the table from the specified database definition if it doesn't exist.
		/// If the table already exists this method will add the columns existing in the
		/// schema but missing in the table. Nothing will be changed for columns that already
		/// exist.
		/// </summary>
		/// <param name="tableParts">defines the parts of the database that we only need to create/update e.g. indices</param>
		/// <param name="tableDefType">a reference to any database definition schema, table or view. The column definitions 
		/// needs to supply the database type</param>
		/// <returns>tells whether the type was created or the type already existed in the database</returns>
		public override DbTool.Result CreateUpdateTableNotInTransaction( Type tableDefType,
			  DbTool.TableParts tableParts )
		{
			TableDefXml tableDef = DbmTool.GetTableDef( tableDefType, TableDefLayout.FlattenInheritance );
			DbQueryBuilder sqlBuilder = ( ( SqlQueryFactory )GetQueryFactory() ).GetTableInfo( tableDef.Name );

			// The existence query is kept as text because the builder is cleared and reused for
			// the CREATE statement, which embeds it again in IF NOT EXISTS.
			string existingTableSql = sqlBuilder;

			DbCommand dbCommand = DbConnection.CreateCommand();
			dbCommand.CommandText = existingTableSql;
			bool tableExists;
			using ( DbDataReader dbReader = dbCommand.ExecuteReader() )
			{
				tableExists = dbReader.Read();
			}

			DbTool.Result result;

			if ( ( tableParts & DbTool.TableParts.Fields ) != 0 )
			{
				if ( !tableExists )
				{
					// The IF NOT EXISTS guard covers a table created by another session between
					// the read above and this statement.
					sqlBuilder.Clear();
					sqlBuilder.Append( @"
            IF NOT EXISTS ( ", existingTableSql, @" )
            CREATE /* {schema:EXTRA} */ TABLE ", sqlBuilder.AsIdentifier( tableDef.Name ), @" (
                " );

					List<ColumnDefXml> pKeys = new List<ColumnDefXml>();

					string separ = "";
					foreach ( ColumnDefXml columnDef in tableDef.ColumnDefs )
					{
						DbTypeDef typeDef = new DbTypeDef( columnDef );
						// Columns keep the order of the definition; identity columns always start
						// at 1 with step 1.
						sqlBuilder.Append( separ, sqlBuilder.AsIdentifier( columnDef.Name ), " ",
							  sqlBuilder.AsTypeDef( typeDef ),
							  columnDef.Identity ? " IDENTITY(1,1)" : "",
							  columnDef.Nullable ? " NULL" : " NOT NULL" );
						if ( !string.IsNullOrEmpty( columnDef.Default ) )
						{
							sqlBuilder.Append( " DEFAULT ", sqlBuilder.AsType( columnDef.Default, typeDef.Type ) );
						}
						separ = @",
                ";
						if ( columnDef.PrimaryKey )
						{
							pKeys.Add( columnDef );
						}
					}

					// All primary key columns form one clustered constraint named "PK_" plus the
					// table name, in definition order.
					if ( pKeys.Count > 0 )
					{
						sqlBuilder.Append( @",
                CONSTRAINT ", sqlBuilder.AsIdentifier( "PK_" + tableDef.Name ), @" PRIMARY KEY CLUSTERED ( " );
						separ = "";
						foreach ( ColumnDefXml columnDef in pKeys )
						{
							sqlBuilder.Append( separ, sqlBuilder.AsIdentifier( columnDef.Name ) );
							separ = ", ";
						}
						sqlBuilder.Append( " )" );
					}

					sqlBuilder.Append( @"
            )" );
					dbCommand.CommandText = sqlBuilder;
					dbCommand.ExecuteNonQuery();

					result = DbTool.Result.Created;
				}
				else
				{
					result = DbTool.Result.Exists;

					foreach ( ColumnDefXml columnDef in tableDef.ColumnDefs )
					{
						DbTypeDef typeDef = new DbTypeDef( columnDef );
						// Unlike the CREATE path, an unspecified Nullable flag counts as NOT NULL
						// here, and PrimaryKey and Identity count only when marked as specified.
						ColumnFlags columnFlags = ( columnDef.NullableSpecified && columnDef.Nullable ? ColumnFlags.Nullable : ColumnFlags.NotNullable )
							  | ( columnDef.PrimaryKeySpecified && columnDef.PrimaryKey ? ColumnFlags.PrimaryKey : 0 )
							  | ( columnDef.IdentitySpecified && columnDef.Identity ? ColumnFlags.Identity : 0 );
						// A null default is passed as "" rather than converted, so AddUpdateColumn
						// receives an empty definition for columns without one.
						if ( AddUpdateColumn( tableDef.Name, columnDef.Name, typeDef, columnFlags, 
							  columnDef.Default == null 
							  ? "" : sqlBuilder.AsType( columnDef.Default, typeDef.Type ) ) != DbTool.Result.Exists )
						{
							result = DbTool.Result.ExistsAndUpdated;
						}
					}
				}
			}
			else
			{
				// Without the Fields part nothing is created, and DoesNotExist then skips indexes
				// and foreign keys, which need the table.
				result = tableExists ? DbTool.Result.Exists : DbTool.Result.DoesNotExist;
			}

			if ( result != DbTool.Result.DoesNotExist )
			{
				if ( ( tableParts & DbTool.TableParts.Indices ) != 0 &&
					  tableDef.Indices != null && tableDef.Indices.Count > 0 )
				{
					foreach ( IndexDefXml indexDef in tableDef.Indices )
					{
						IndexFlags indexFlags = ( indexDef.UniqueSpecified && indexDef.Unique
							  ? IndexFlags.Unique : 0 );
						string[] keyColumns = new string[ indexDef.Columns.Count ];
						for ( int i = 0; i < indexDef.Columns.Count; ++i )
						{
							keyColumns[ i ] = indexDef.Columns[ i ].Name;
						}
						string[] includeColumns = new string[ indexDef.IncludeColumns.Count ];
						for ( int i = 0; i < indexDef.IncludeColumns.Count; ++i )
						{
							includeColumns[ i ] = indexDef.IncludeColumns[ i ].Name;
						}
						DbTool.Result indexResult = AddUpdateIndex( tableDef.Name, indexFlags, keyColumns, includeColumns );
						// A freshly created table stays Created even when its indexes or keys were
						// added afterwards.
						if ( indexResult != DbTool.Result.Exists && result != DbTool.Result.Created )
						{
							result = DbTool.Result.ExistsAndUpdated;
						}
					}
				}

				if ( ( tableParts & DbTool.TableParts.ForeignKeys ) != 0 &&
					  tableDef.ForeignKeys != null && tableDef.ForeignKeys.Count > 0 )
				{
					foreach ( ForeignKeyDefXml foreignKeyDef in tableDef.ForeignKeys )
					{
						string[] fromColumns = new string[ foreignKeyDef.Columns.Count ];
						string[] toColumns = new string[ foreignKeyDef.Columns.Count ];
						for ( int i = 0; i < foreignKeyDef.Columns.Count; ++i )
						{
							fromColumns[ i ] = foreignKeyDef.Columns[ i ].From;
							toColumns[ i ] = foreignKeyDef.Columns[ i ].To;
						}
						DbTool.Result foreignKeyResult = AddUpdateForeignKey( foreignKeyDef.Flags, 
							  tableDef.Name, fromColumns, foreignKeyDef.ReferencedTable, toColumns );
						if ( foreignKeyResult != DbTool.Result.Exists && result != DbTool.Result.Created )
						{
							result = DbTool.Result.ExistsAndUpdated;
						}
					}
				}
			}
			
			s_log.DebugFormat( "{0} -> {1}", sqlBuilder.AsIdentifier( tableDef.Name ), result );
			return result;
		}

		/// <summary>
		/// Creates a user-defined type; an existing one is dropped and created again, since a type
		/// cannot be altered.
		/// </summary>
		public override DbTool.Result CreateUpdateType( string typeName, string definition )
		{
			DbQueryBuilder sqlBuilder = ( ( SqlQueryFactory )GetQueryFactory() ).GetUserTypeInfo( typeName );

			DbCommand dbCommand = DbConnection.CreateCommand();
			dbCommand.CommandText = sqlBuilder;
			foreach ( var parameter in sqlBuilder.ParameterValues )
			{
				AddInputParameter( dbCommand, parameter.Key, parameter.Value );
			}
			bool typeExists;
			using ( DbDataReader dbReader = dbCommand.ExecuteReader() )
			{
				typeExists = dbReader.Read();
			}
			dbCommand.Parameters.Clear();

			DbTool.Result result = DbTool.Result.Created;
			if ( typeExists )
			{
				sqlBuilder.Clear();
				sqlBuilder.Append( "DROP TYPE ", sqlBuilder.AsIdentifier( typeName ) );
				dbCommand.CommandText = sqlBuilder;
				s_log.Debug( dbCommand.CommandText );
				dbCommand.ExecuteNonQuery();
				result = DbTool.Result.ExistsAndUpdated;
			}

			sqlBuilder.Clear();
			sqlBuilder.Append( "CREATE TYPE ", sqlBuilder.AsIdentifier( typeName ), " AS ", definition );
			dbCommand.CommandText = sqlBuilder;
			s_log.Debug( dbCommand.CommandText );
			dbCommand.ExecuteNonQuery();

			return result;
		}

		/// <summary>
		/// Creates or alters a view based on the specified query.
		/// </summary>
		public override DbTool.Result CreateUpdateView( string viewName, string query )
		{
			DbQueryBuilder sqlBuilder = ( ( SqlQueryFactory )GetQueryFactory() ).GetViewInfo( viewName );

			string existingViewSql = sqlBuilder;

			DbCommand dbCommand = DbConnection.CreateCommand();
			sqlBuilder.Clear();
			// The view is dropped and recreated rather than altered; the selected code reports
			// whether it existed before.
			sqlBuilder.Append( @"
            IF EXISTS ( ", existingViewSql, @" )
            BEGIN
                DROP VIEW ", sqlBuilder.AsIdentifier( viewName ), @"
                SELECT ", DbTool.Result.ExistsAndUpdated, @"
            END
            ELSE
            BEGIN
                SELECT ", DbTool.Result.Created, @"
            END" );
			dbCommand.CommandText = sqlBuilder;
			DbTool.Result result = ( DbTool.Result )Convert.ToInt32( dbCommand.ExecuteScalar() );

			sqlBuilder.Clear();
			// CREATE VIEW must begin its own batch on SQL Server, so it runs as a separate command
			// after the drop.
			sqlBuilder.Append( @"--[RA-]
CREATE VIEW ", sqlBuilder.AsIdentifier( viewName ), @" AS
", query );
			dbCommand.CommandText = sqlBuilder;
			dbCommand.ExecuteNonQuery();

			return result;
		}

		/// <summary>
		/// Returns a SQL query builder that can work synergically with a specific tool.
		/// </summary>
		[DebuggerStepThrough]
		public override DbQueryBuilder GetQueryBuilder( bool useDateTimeMilliSec = false )
		{
			return new SqlQueryBuilder( this, useDateTimeMilliSec );
		}

		/// <summary>
		/// Returns a SQL query factory that can work synergically with a specific tool.
		/// </summary>
		[DebuggerStepThrough]
		public override DbQueryFactory GetQueryFactory()
		{
			return new SqlQueryFactory( this );
		}

		/// <summary>
		/// Returns a DB specific data adapter.
		/// </summary>
		public override DbDataAdapter GetDbDataAdapter()
		{
			return new SqlDataAdapter();
		}
	}
}
