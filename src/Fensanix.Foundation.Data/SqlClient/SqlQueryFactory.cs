/*
 * Generates SQL Server (T-SQL) batches that bring a column, default constraint, index or foreign
 * key into a wanted state. Each batch reads the catalog views, changes the object only when it
 * differs, and ends by selecting a DbTool.Result code such as Created, Exists or ExistsAndUpdated.
 * The methods append to a DbQueryBuilder supplied by the caller. AddUpdateColumn also renders
 * AddUpdateDefault scripts into a second builder, runs them as dynamic SQL and captures their
 * result row in a table variable. The Get*Info methods build plain catalog lookups for functions,
 * procedures, user types, tables and views.
 */
using System;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Diagnostics;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.SqlClient
{
	/// <summary>
	/// Overrides the DbQueryBuilder-writing members of DbQueryFactory for SQL Server. It holds no
	/// instance state of its own besides the Tool passed to the base constructor, which supplies
	/// fresh builders.
	/// </summary>
	public class SqlQueryFactory : DbQueryFactory
	{

        static readonly bool s_printExecStrings = false;


		[DebuggerStepThrough]
		public SqlQueryFactory( DbTool tool )
			: base( tool )
		{
		}

		public override void AddUpdateColumn( DbQueryBuilder qb, string tableName, string columnName, DbTypeDef typeDef, ColumnFlags flags, string defaultDef )
		{
			// Reads the current column and rebuilds its type as text. For example, an nvarchar
			// with max_length 100 bytes gives 'nvarchar(50)', max_length -1 gives 'nvarchar(MAX)',
			// and decimal(18,2) gives 'decimal(18,2)'. @type stays NULL when the table or column
			// is not found, which selects the ADD branch.
			qb.Append( @"
            DECLARE @AddUpdateColumn_Result INT

            DECLARE @type       SYSNAME
            DECLARE @maxLength  INT
            DECLARE @precision  INT
            DECLARE @scale      INT
            DECLARE @isNullable BIT
            DECLARE @typeDef    SYSNAME

            SELECT @type = c_t.name, @maxLength = c.max_length, @precision = c.precision, @scale = c.scale, @isNullable = c.is_nullable
                , @typeDef = c_t.name + CASE
                    WHEN c_t.name IN ( 'varchar', 'nvarchar', 'varbinary' ) AND c.max_length = -1 THEN '(MAX)'
                    WHEN c_t.name IN ( 'char', 'varchar', 'varbinary' ) THEN '(' + CAST( c.max_length AS SYSNAME ) + ')'
                    WHEN c_t.name IN ( 'nchar', 'nvarchar' ) THEN '(' + CAST( c.max_length / 2 AS SYSNAME ) + ')'
                    WHEN c_t.name IN ( 'decimal', 'numeric' ) THEN '(' + CAST( c.precision AS SYSNAME ) + ',' + CAST( c.scale AS SYSNAME ) + ')'
                    ELSE '' END
            FROM sys.tables t
            INNER JOIN sys.columns c ON c.object_id = t.object_id
            INNER JOIN sys.types c_t ON c_t.user_type_id = c.user_type_id
            WHERE t.name = ", qb.AsString( tableName ), " AND c.name = ", qb.AsString( columnName ), @"

            IF @type IS NULL
            BEGIN
                ALTER TABLE ", qb.AsIdentifier( tableName ), " ADD ", qb.AsIdentifier( columnName ), " ", qb.AsTypeDef( typeDef ) );
			// A clause is appended only when exactly one of the two nullability flags is set; with
			// both or neither, nothing is appended and nullability is left to the server.
			switch( flags & ( ColumnFlags.NotNullable | ColumnFlags.Nullable ) )
			{
			case ColumnFlags.NotNullable: qb.Append( " NOT NULL" ); break;
			case ColumnFlags.Nullable: qb.Append( " NULL" ); break;
			}
			if( ! String.IsNullOrEmpty( defaultDef ) )
			{
				qb.Append( " DEFAULT ", defaultDef );
			}
			// The change test is textual: the server's rebuilt type string is compared with
			// AsTypeDef's output, so any spelling difference between the two counts as a change
			// and leads to ALTER COLUMN.
			qb.Append( @"
                SET @AddUpdateColumn_Result = ", DbTool.Result.Created, "  -- ", DbTool.Result.Created.ToString(), @"
            END
            ELSE IF @typeDef <> ", qb.AsString( qb.AsTypeDef( typeDef ) ) );
			// Nullability joins the change test only when exactly one flag is set. NotNullable
			// expects is_nullable 0, and Nullable expects 1.
			switch( flags & ( ColumnFlags.NotNullable | ColumnFlags.Nullable ) )
			{
			case ColumnFlags.NotNullable: qb.Append( " OR @isNullable <> ", 0 ); break;
			case ColumnFlags.Nullable: qb.Append( " OR @isNullable <> ", 1 ); break;
			}
			qb.Append( @"
            BEGIN" );
			// The default-constraint script is rendered into its own builder, then embedded as a
			// string literal and run with EXEC. Its DECLAREs, including its own @sqlStr, therefore
			// live in a separate batch and do not clash with this one. Passing "" drops any
			// existing default before ALTER COLUMN.
			DbQueryBuilder qbDropDefault = Tool.GetQueryBuilder( false );
			AddUpdateDefault( qbDropDefault, tableName, columnName, "" );
			// INSERT ... EXEC captures the two-column row (result, old definition) that the
			// AddUpdateDefault script selects last. T-SQL variables are scoped to the whole batch
			// from their DECLARE onward, so the final ELSE branch can also use @tmp and @sqlStr,
			// declared here.
			qb.Append( @"
                DECLARE @tmp TABLE ( result INT, oldDefaultDef NVARCHAR(MAX) )
                DECLARE @sqlStr NVARCHAR(MAX)
                SET @sqlStr = ", qb.AsString( (string)qbDropDefault ), @"
                ", s_printExecStrings ? "PRINT @sqlStr" : null, @"
                INSERT INTO @tmp
                EXEC ( @sqlStr )

                ALTER TABLE ", qb.AsIdentifier( tableName ), " ALTER COLUMN ", qb.AsIdentifier( columnName ), " ", qb.AsTypeDef( typeDef ) );
			switch( flags & ( ColumnFlags.NotNullable | ColumnFlags.Nullable ) )
			{
			case ColumnFlags.NotNullable: qb.Append( " NOT NULL" ); break;
			case ColumnFlags.Nullable: qb.Append( " NULL" ); break;
			}
			// A null defaultDef keeps the old default. The script is built with the placeholder §,
			// and at run time § is replaced with the definition captured in @tmp, with single
			// quotes doubled so it can sit inside the script's string literals.
			if( defaultDef == null )
			{
				qbDropDefault.Clear();
				AddUpdateDefault( qbDropDefault, tableName, columnName, "§" );
				qb.Append( @"
                DECLARE @oldDefaultDef NVARCHAR(MAX)
                SELECT @oldDefaultDef = oldDefaultDef FROM @tmp
                SET @sqlStr = ", qb.AsString( (string)qbDropDefault ), @"
                SET @sqlStr = REPLACE( @sqlStr, N'§', REPLACE( @oldDefaultDef, N'''', N'''''' ) )
                ", s_printExecStrings ? "PRINT @sqlStr" : null, @"
                INSERT INTO @tmp
                EXEC ( @sqlStr )" );
			}
			else if( defaultDef != "" )
			{
				qbDropDefault.Clear();
				AddUpdateDefault( qbDropDefault, tableName, columnName, defaultDef );
				qb.Append( @"
                SET @sqlStr = ", qb.AsString( (string)qbDropDefault ), @"
                ", s_printExecStrings ? "PRINT @sqlStr" : null, @"
                INSERT INTO @tmp
                EXEC ( @sqlStr )" );
			}
			// Every path through this branch ends with ExistsAndUpdated, because the column itself
			// was altered.
			qb.Append( @"
                SET @AddUpdateColumn_Result = ", DbTool.Result.ExistsAndUpdated, "  -- ", DbTool.Result.ExistsAndUpdated.ToString(), @"
            END
            ELSE
            BEGIN" );
			{
				// The column already matches, so only the default is reconciled. AddUpdateDefault
				// yields DoesNotExist only when asked to drop ("") and no default existed, and
				// that is reported as Exists. Any other code from the default script becomes the
				// column's result unchanged.
				if( defaultDef != null )
				{
					qbDropDefault.Clear();
					AddUpdateDefault( qbDropDefault, tableName, columnName, defaultDef );
					qb.Append( @"
                SET @sqlStr = ", qb.AsString( (string)qbDropDefault ), @"
                ", s_printExecStrings ? "PRINT @sqlStr" : null, @"
                INSERT INTO @tmp
                EXEC ( @sqlStr )
                SELECT @AddUpdateColumn_Result = CASE result WHEN ", DbTool.Result.DoesNotExist, " THEN ", DbTool.Result.Exists, @" ELSE result END
                FROM @tmp" );
				}
				else
				{
					qb.Append( @"
                SET @AddUpdateColumn_Result = ", DbTool.Result.Exists, "  -- ", DbTool.Result.Exists.ToString() );
				}
			}
			qb.Append( @"
            END

            SELECT @AddUpdateColumn_Result" );
		}

		/// <summary>
		/// Builds a batch that makes the column's default constraint match defaultDef and ends by
		/// selecting two columns: a DbTool.Result code and the definition found before any change.
		/// A null defaultDef appends nothing, "" drops any default, and other text replaces a
		/// differing default with a constraint named DF_table:column.
		/// </summary>
		public override void AddUpdateDefault( DbQueryBuilder qb, string tableName, string columnName, string defaultDef )
		{
			if( defaultDef == null )
			{
				return;
			}
			string cstrName = String.Format( "DF_{0}:{1}", tableName, columnName );
			// @curName <> '' is not true for NULL, so a column without a default takes the
			// DoesNotExist branch. A default is kept only when it already has the expected name
			// and its stored definition equals defaultDef either as given or wrapped in one pair
			// of parentheses; for example, "getdate()" matches "(getdate())".
			qb.Append( @"
            DECLARE @AddUpdateDefault_Result INT
            DECLARE @AddUpdateDefault_OldDefaultDef NVARCHAR(MAX)

            DECLARE @curName SYSNAME

            SELECT @curName = name, @AddUpdateDefault_OldDefaultDef = definition
            FROM sys.default_constraints
            WHERE parent_object_id = object_id( ", qb.AsString( tableName ), @" )
              AND col_name( parent_object_id, parent_column_id ) = ", qb.AsString( columnName ), @"

            DECLARE @sqlStr NVARCHAR(MAX)
            IF @curName <> ''
            BEGIN
                IF @curName <> ", qb.AsString( cstrName ), " OR ( @AddUpdateDefault_OldDefaultDef <> ", qb.AsString( defaultDef ), " AND @AddUpdateDefault_OldDefaultDef <> ", qb.AsString( "(" + defaultDef + ")" ), @" )
                BEGIN
                    SET @sqlStr = 'ALTER TABLE ", qb.AsIdentifier( tableName ), @" DROP CONSTRAINT ' + QUOTENAME( @curName )
                    ", s_printExecStrings ? "PRINT @sqlStr" : null, @"
                    EXEC ( @sqlStr )
                    SET @curName = NULL

                    SET @AddUpdateDefault_Result = ", DbTool.Result.Deleted, "  -- ", DbTool.Result.Deleted.ToString(), @"
                END
                ELSE
                BEGIN
                    SET @AddUpdateDefault_Result = ", DbTool.Result.Exists, "  -- ", DbTool.Result.Exists.ToString(), @"
                END
            END
            ELSE
            BEGIN
                SET @AddUpdateDefault_Result = ", DbTool.Result.DoesNotExist, "  -- ", DbTool.Result.DoesNotExist.ToString(), @"
            END" );
			// @curName is NULL both when no default existed and when one was just dropped, and the
			// stored result then tells Created (none before) apart from ExistsAndUpdated
			// (replaced). defaultDef goes through DbQueryBuilder.EscapeString because it sits
			// inside the quoted @sqlStr literal.
			if( defaultDef != "" )
			{
				qb.Append( @"

            IF @curName IS NULL
            BEGIN
                SET @sqlStr = 'ALTER TABLE ", qb.AsIdentifier( tableName ), " ADD CONSTRAINT ", qb.AsIdentifier( cstrName ), " DEFAULT ", DbQueryBuilder.EscapeString( defaultDef ), " FOR ", qb.AsIdentifier( columnName ), @"'
                ", s_printExecStrings ? "PRINT @sqlStr" : null, @"
                EXEC ( @sqlStr )
                IF @AddUpdateDefault_Result = ", DbTool.Result.DoesNotExist, @"
                    SET @AddUpdateDefault_Result = ", DbTool.Result.Created, "  -- ", DbTool.Result.Created.ToString(), @"
                ELSE
                    SET @AddUpdateDefault_Result = ", DbTool.Result.ExistsAndUpdated, "  -- ", DbTool.Result.ExistsAndUpdated.ToString(), @"
            END" );
			}
			// AddUpdateColumn reads this two-column SELECT into its @tmp table.
			qb.Append( @"
            SELECT @AddUpdateDefault_Result, @AddUpdateDefault_OldDefaultDef" );
		}

		/// <summary>
		/// Builds a batch that finds an index whose key columns equal keyColumns in order and
		/// creates, renames, rebuilds or drops it to match flags, ending with a SELECT of a
		/// DbTool.Result code. When flags equals IndexFlags.Delete, the match is dropped instead.
		/// </summary>
		public override void AddUpdateIndex( DbQueryBuilder qb, string tableName, IndexFlags flags, string[] keyColumns, string[] includeColumns )
		{
			string columnListStr = String.Join( ",", keyColumns );
			string indexName;
			// A primary key is named PK_table and may not have include columns
			// (ArgumentException). It is forced Unique, so the uniqueness test below expects
			// is_unique 1.
			if( ( flags & IndexFlags.PrimaryKey ) != 0 )
			{
				indexName = String.Format( "PK_{0}", tableName );
				if( includeColumns != null && includeColumns.Length != 0 )
				{
					throw new ArgumentException( "Primary keys cannot have include columns", "includeColumns" );
				}
				flags |= IndexFlags.Unique;
			}
			else
			{
				// Other names are UQ_ or IX_ plus the table and joined columns, e.g.
				// IX_Orders:CustomerId,Date. A name over 64 characters keeps its first 55
				// characters, then '#' and the 8-hex-digit CRC32 of the lowercased column list: 55
				// + 1 + 8 = 64 characters.
				indexName = String.Format( "{0}_{1}:{2}", ( flags & IndexFlags.Unique ) != 0 ? "UQ" : "IX", tableName, columnListStr );
				if( indexName.Length > 64 )
				{
					Crc32 crc = new Crc32();
					crc.Process( columnListStr.ToLower() );
					indexName = String.Format( "{0}#{1:X8}", indexName.Substring( 0, 55 ), crc.crc );
				}
			}
			// key_match adds 1 for each key column whose name and 1-based ordinal match, 0 for
			// included columns, and 1000000 for any other key column. It therefore equals
			// keyColumns.Length only for exactly these keys in this order; for example, wanted
			// (A,B) against an index on (A,B,C) gives 1000002.
			qb.Append( @"
            DECLARE cur CURSOR LOCAL FOR
            SELECT i.name, i.type_desc, is_primary_key, is_unique, is_unique_constraint
                , SUM( CASE WHEN ic.is_included_column = 1 THEN 0" );
			for( int i = 0; i < keyColumns.Length; i++ )
			{
				qb.Append( @"
                            WHEN c.name = ", qb.AsString( keyColumns[i] ), " AND ic.key_ordinal = ", i + 1, " THEN 1" );
			}
			qb.Append( @"
                            ELSE 1000000 END ) AS key_match
                , SUM( CASE WHEN ic.is_included_column = 0 THEN 0" );
			// include_match scores included columns: 1 for each listed one, 1000000 for any
			// unlisted one, and 0 for key columns. With includeColumns null, it is 0 only when the
			// index has no included columns.
			if( includeColumns != null )
			{
				for( int i = 0; i < includeColumns.Length; i++ )
				{
					qb.Append( @"
                            WHEN c.name = ", qb.AsString( includeColumns[i] ), " THEN 1" );
				}
			}
			// Ordering by is_primary_key puts ordinary indexes first. The loop stops at the first
			// index with matching keys and, unless deleting, matching primary-key status.
			// @idxFound is reset to NULL before each further fetch, so it stays NULL when no index
			// matches.
			qb.Append( @"
                            ELSE 1000000 END ) AS include_match
            FROM sys.indexes i
            INNER JOIN sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id
            INNER JOIN sys.columns c ON c.object_id = ic.object_id AND c.column_id = ic.column_id
            WHERE i.object_id = OBJECT_ID(", qb.AsString( tableName ), @")
              AND INDEXPROPERTY( i.object_id, i.name, 'IsAutoStatistics' ) = 0
            GROUP BY i.name, i.type_desc, is_primary_key, is_unique, is_unique_constraint
            ORDER BY is_primary_key, i.name  -- first non-PK's

            DECLARE @idxFound            SYSNAME
            DECLARE @typeDesc            NVARCHAR(60)
            DECLARE @isPrimaryKey        BIT
            DECLARE @isUnique            BIT
            DECLARE @isUniqueConstraint  BIT
            DECLARE @keyMatch            INT
            DECLARE @includeMatch        INT

            OPEN cur
            FETCH NEXT FROM cur INTO @idxFound, @typeDesc, @isPrimaryKey, @isUnique, @isUniqueConstraint, @keyMatch, @includeMatch
            WHILE @@FETCH_STATUS = 0
            BEGIN
                IF ", flags != IndexFlags.Delete ? "@isPrimaryKey = " + ( ( flags & IndexFlags.PrimaryKey ) != 0 ? "1" : "0" ) + " AND " : null, "@keyMatch = ", keyColumns.Length, @"
                BEGIN
                    BREAK
                END

                SET @idxFound = NULL
                FETCH NEXT FROM cur INTO @idxFound, @typeDesc, @isPrimaryKey, @isUnique, @isUniqueConstraint, @keyMatch, @includeMatch
            END" );
			// A rebuild is needed when no match was found or when uniqueness, type or include
			// count differ. When Clustered or NonClustered is not requested, the emitted test is
			// "<> NULL", which under the default ANSI_NULLS setting is never true, so that type is
			// not checked.
			if( flags != IndexFlags.Delete )
			{
				// A found primary key is dropped first, as is any found index when a primary key
				// is wanted (the appended OR 1 = 1). A found ordinary index is instead renamed to
				// the expected name with sp_rename. The result code is selected before the
				// statement below is executed.
				qb.Append( @"
            IF  @idxFound IS NULL
                OR  @isUnique <> ", ( flags & IndexFlags.Unique ) != 0 ? 1 : 0, @"
                OR  @typeDesc <> ", ( flags & IndexFlags.Clustered ) != 0 ? "'CLUSTERED'" : "NULL", @"
                OR  @typeDesc <> ", ( flags & IndexFlags.NonClustered ) != 0 ? "'NONCLUSTERED'" : "NULL", @"
                OR  @includeMatch <> ", includeColumns != null ? includeColumns.Length : 0, @"
            BEGIN

                DECLARE @sqlStr NVARCHAR(MAX)

                IF @idxFound IS NOT NULL
                BEGIN
                    IF @isPrimaryKey = 1", ( flags & IndexFlags.PrimaryKey ) != 0 ? " OR 1 = 1" : "", @"
                    BEGIN
                        IF @isPrimaryKey = 1
                        BEGIN
                            SET @sqlStr = 'ALTER TABLE ", qb.AsIdentifier( tableName ), @" DROP CONSTRAINT ' + QUOTENAME( @idxFound )
                        END
                        ELSE
                        BEGIN
                            SET @sqlStr = 'DROP INDEX ", qb.AsIdentifier( tableName ), @".' + QUOTENAME( @idxFound )
                        END
                        ", s_printExecStrings ? "PRINT @sqlStr" : null, @"
                        EXEC ( @sqlStr )
                    END
                    ELSE IF @idxFound <> ", qb.AsString( indexName ), @"
                    BEGIN
                        DECLARE @fullQualName NVARCHAR(776)
                        SET @fullQualName = ", qb.AsString( tableName ), @" + '.' + @idxFound
                        EXEC sp_rename @fullQualName, ", qb.AsString( indexName ), @", 'INDEX'
                    END

                    SELECT ", (int)DbTool.Result.ExistsAndUpdated, @"
                END
                ELSE
                BEGIN
                    SELECT ", (int)DbTool.Result.Created, @"
                END" );
				// A primary key is added as the constraint PK_table, and everything else uses
				// CREATE INDEX. Either statement is only text in @sqlStr until the EXEC below.
				if( ( flags & IndexFlags.PrimaryKey ) != 0 )
				{
					qb.Append( @"
                SET @sqlStr = 'ALTER TABLE ", qb.AsIdentifier( tableName ), " ADD CONSTRAINT ", qb.AsIdentifier( "PK_" + tableName ), " PRIMARY KEY",
					( flags & IndexFlags.Clustered ) != 0 ? " CLUSTERED" : "",
					( flags & IndexFlags.NonClustered ) != 0 ? " NONCLUSTERED" : "",
					" ( " );
				}
				else
				{
					qb.Append( @"
                SET @sqlStr = 'CREATE",
					( flags & IndexFlags.Unique ) != 0 ? " UNIQUE" : "",
					( flags & IndexFlags.Clustered ) != 0 ? " CLUSTERED" : "",
					( flags & IndexFlags.NonClustered ) != 0 ? " NONCLUSTERED" : "",
					" INDEX ", qb.AsIdentifier( indexName ), " ON ", qb.AsIdentifier( tableName ), " ( " );
				}
				// Key and include columns are escaped with SqlCommandHelper.EscapeColumnName and
				// separated by ", ".
				string comma = "";
				foreach( var col in keyColumns )
				{
					qb.Append( comma );
					qb.Append( SqlCommandHelper.EscapeColumnName( col ) ); 
					comma = ", ";
				}
				qb.Append( " )" );
				if( includeColumns != null && includeColumns.Length != 0 )
				{
					qb.Append( " INCLUDE ( " );
					comma = "";
					foreach( var col in includeColumns )
					{
						qb.Append( comma );
						qb.Append( SqlCommandHelper.EscapeColumnName( col ) );
						comma = ", ";
					}
					qb.Append( " )" );
				}
				qb.Append( @"'" );
				// An ordinary index that was found now carries indexName after the rename above,
				// so DROP_EXISTING = ON rebuilds it under that name in one step.
				if( ( flags & IndexFlags.PrimaryKey ) == 0 )
				{
					qb.Append( @"
                IF @idxFound IS NOT NULL AND @isPrimaryKey = 0
                BEGIN
                    SET @sqlStr = @sqlStr + ' WITH ( DROP_EXISTING = ON )'
                END" );
				}
				qb.Append( @"
                ", s_printExecStrings ? "PRINT @sqlStr" : null, @"
                EXEC ( @sqlStr )

            END
            ELSE
            BEGIN
                SELECT ", (int)DbTool.Result.Exists, @"
            END" );
			}
			else
			{
				// Delete mode matches on keys alone. Indexes backing a primary key or unique
				// constraint are removed with DROP CONSTRAINT, and others with DROP INDEX.
				qb.Append( @"
            IF @idxFound IS NOT NULL
            BEGIN
                DECLARE @sqlStr NVARCHAR(MAX)

                IF @isPrimaryKey = 1 OR @isUniqueConstraint = 1
                BEGIN
                    SET @sqlStr = 'ALTER TABLE ", qb.AsIdentifier( tableName ), @" DROP CONSTRAINT ' + QUOTENAME( @idxFound )
                END
                ELSE
                BEGIN
                    SET @sqlStr = 'DROP INDEX ", qb.AsIdentifier( tableName ), @".' + QUOTENAME( @idxFound )
                END

                ", s_printExecStrings ? "PRINT @sqlStr" : null, @"
                EXEC ( @sqlStr )

                SELECT ", (int)DbTool.Result.Deleted, @"
            END
            ELSE
            BEGIN
                SELECT ", (int)DbTool.Result.DoesNotExist, @"
            END" );
			}
		}

		/// <summary>
		/// Selects the sys.objects row for a scalar (FN), table-valued (TF) or inline table-valued
		/// (IF) function with that name; no row means it does not exist.
		/// </summary>
		public override void GetFunctionInfo( DbQueryBuilder qb, string functionName )
		{
			qb.Append(
				"SELECT *", @"
 FROM sys.objects", @"
 WHERE object_id = OBJECT_ID( ", qb.AsString( functionName ), " )",
					" AND type in ( N'FN', N'TF', N'IF' )"
			);
		}

		/// <summary>
		/// Does the same lookup for SQL (P) and CLR (PC) stored procedures.
		/// </summary>
		public override void GetStoredProcInfo( DbQueryBuilder qb, string procedureName )
		{
			qb.Append(
				"SELECT *", @"
 FROM sys.objects", @"
 WHERE object_id = OBJECT_ID( ", qb.AsString( procedureName ), " )",
					" AND type in ( N'P', N'PC' )"
			);
		}

		/// <summary>
		/// Only user-defined types in the caller's default schema (SCHEMA_ID() with no argument)
		/// match.
		/// </summary>
		public override void GetUserTypeInfo( DbQueryBuilder qb, string typeName )
		{
			// The type name goes in as a parameter; its value is in qb.ParameterValues.
			qb.Append(
				"SELECT *", @"
 FROM sys.types", @"
 WHERE is_user_defined = 1 AND schema_id = SCHEMA_ID() AND name = "
			).ParameterWithValue( typeName );
		}

		/// <summary>
		/// Matches the name in the current database and the caller's default schema.
		/// INFORMATION_SCHEMA.TABLES also lists views and no TABLE_TYPE filter is applied, so a
		/// view of that name returns a row too.
		/// </summary>
		public override void GetTableInfo( DbQueryBuilder qb, string tableName )
		{
			qb.Append(
				"SELECT *", @"
 FROM ", qb.AsIdentifier( "INFORMATION_SCHEMA" ), ".", qb.AsIdentifier( "TABLES" ), @"
 WHERE ", qb.AsIdentifier( "TABLE_CATALOG" ), " = DB_NAME()",
					" AND ", qb.AsIdentifier( "TABLE_SCHEMA" ), " = SCHEMA_NAME()",
					" AND ", qb.AsIdentifier( "TABLE_NAME" ), " = ", qb.AsString( tableName )
			);
		}

		/// <summary>
		/// Does the same lookup in INFORMATION_SCHEMA.VIEWS, which lists views only.
		/// </summary>
		public override void GetViewInfo( DbQueryBuilder qb, string viewName )
		{
			qb.Append(
				"SELECT *", @"
 FROM ", qb.AsIdentifier( "INFORMATION_SCHEMA" ), ".", qb.AsIdentifier( "VIEWS" ), @"
 WHERE ", qb.AsIdentifier( "TABLE_CATALOG" ), " = DB_NAME()",
					" AND ", qb.AsIdentifier( "TABLE_SCHEMA" ), " = SCHEMA_NAME()",
					" AND ", qb.AsIdentifier( "TABLE_NAME" ), " = ", qb.AsString( viewName )
			);
		}

		/// <summary>
		/// Builds a batch that finds a foreign key from fromTable to toTable with exactly these
		/// column pairs and makes it match flags, ending with a SELECT of a DbTool.Result code.
		/// DeleteKey drops it instead. Columns are paired by position, and toColumns is indexed for
		/// every entry of fromColumns.
		/// </summary>
		internal void AddUpdateForeignKey( DbQueryBuilder qb, ForeignKeyFlags flags, string fromTable, string[] fromColumns, string toTable, string[] toColumns )
		{
			string colGroupFrom = String.Join( ",", fromColumns );
			string colGroupTo = String.Join( ",", toColumns );
			// A name over 64 characters is shortened to FK_from>to plus '#' and the 8-hex-digit
			// CRC32 of the lowercased "fromcols_tocols" text.
			string fkName = String.Format( "FK_{0}:{1}>{2}:{3:X8}", fromTable, colGroupFrom, toTable, colGroupTo );
			if( fkName.Length > 64 )
			{
				Crc32 crc = new Crc32();
				crc.Process( ( colGroupFrom + "_" + colGroupTo ).ToLower() );
				fkName = String.Format( "FK_{0}>{1}#{2:X8}", fromTable, toTable, crc.crc );
			}
			// @curFlags rebuilds the existing key's cascade settings as the sum of the
			// OnUpdateCascade and OnDeleteCascade values, so it can be compared with (int)flags.
			qb.Append( @"
                DECLARE @fk        SYSNAME
                DECLARE @curFlags  INT

                SELECT @fk = name, @curFlags = CASE update_referential_action_desc WHEN 'CASCADE' THEN ", (int)ForeignKeyFlags.OnUpdateCascade, @" ELSE 0 END
                                             + CASE delete_referential_action_desc WHEN 'CASCADE' THEN ", (int)ForeignKeyFlags.OnDeleteCascade, @" ELSE 0 END
                FROM (
                    SELECT fk.name, SUM( CASE" );
			// Each matching (from, to) column pair scores 1 and any other pair 1000. col_match
			// therefore equals fromColumns.Length only for a key over exactly these pairs, in any
			// order; for example, wanted (A→X) against a key on (A→X, B→Y) gives 1001.
			for( int i = 0; i < fromColumns.Length; i++ )
			{
				qb.AppendFormatted(
					@"
                        WHEN fc.name = {0} AND rc.name = {1} THEN 1",
					fromColumns[i], toColumns[i]
				);
			}
			qb.Append( @"
                        ELSE 1000 END ) AS col_match
                        , fk.update_referential_action_desc
                        , fk.delete_referential_action_desc
                    FROM sys.foreign_keys fk
                    INNER JOIN sys.foreign_key_columns fkc ON fkc.constraint_object_id = fk.object_id
                    INNER JOIN sys.columns fc  ON fc.object_id = fkc.parent_object_id AND fc.column_id = fkc.parent_column_id
                    INNER JOIN sys.columns rc  ON rc.object_id = fkc.referenced_object_id AND rc.column_id = fkc.referenced_column_id
                    WHERE fkc.parent_object_id = OBJECT_ID(", qb.AsString( fromTable ), @")
                      AND fkc.referenced_object_id = OBJECT_ID(", qb.AsString( toTable ), @")
                    GROUP BY fk.name
                           , fk.update_referential_action_desc
                           , fk.delete_referential_action_desc
                ) t
                WHERE t.col_match = ", fromColumns.Length );
			if( flags != ForeignKeyFlags.DeleteKey )
			{
				// The existing key is kept only when @curFlags equals (int)flags exactly. Its name
				// comes from the catalog at run time, so it is dropped through dynamic SQL with
				// QUOTENAME before the new constraint is added.
				qb.Append( @"
                IF @fk IS NULL OR @curFlags <> ", (int)flags, @"
                BEGIN
                    IF @fk IS NOT NULL
                    BEGIN
                        DECLARE @query NVARCHAR(4000)
                        SET @query = ", qb.AsString( "ALTER TABLE " + qb.AsIdentifier( fromTable ) + " DROP CONSTRAINT " ), @" + QUOTENAME( @fk )
                        EXECUTE( @query )
                    END

                    ALTER TABLE ", qb.AsIdentifier( fromTable ), "  ADD CONSTRAINT ", qb.AsIdentifier( fkName ), " FOREIGN KEY ( ", colGroupFrom, @" )
                        REFERENCES ", qb.AsIdentifier( toTable ), " ( ", colGroupTo, " )" );
				// Cascade clauses are appended only for the flags that are set; without them the
				// server's default NO ACTION applies.
				if( ( flags & ForeignKeyFlags.OnUpdateCascade ) == ForeignKeyFlags.OnUpdateCascade )
				{
					qb.Append( @"
                        ON UPDATE  CASCADE" );
				}
				if( ( flags & ForeignKeyFlags.OnDeleteCascade ) == ForeignKeyFlags.OnDeleteCascade )
				{
					qb.Append( @"
                        ON DELETE  CASCADE" );
				}
				qb.Append( @"

                    SELECT CASE WHEN @fk IS NULL THEN ", (int)DbTool.Result.Created, "  -- ", DbTool.Result.Created.ToString(), @"
                                                 ELSE ", (int)DbTool.Result.ExistsAndUpdated, "  -- ", DbTool.Result.ExistsAndUpdated.ToString(), @"
                                                 END
                END
                ELSE
                BEGIN
                    SELECT ", (int)DbTool.Result.Exists, "  -- ", DbTool.Result.Exists.ToString(), @"
                END" );
			}
			else
			{
				// DeleteKey drops a key with the same column pairs, whatever its cascade settings.
				qb.Append( @"
                IF @fk IS NOT NULL
                BEGIN
                    DECLARE @query NVARCHAR(4000)
                    SET @query = ", qb.AsString( "ALTER TABLE " + qb.AsIdentifier( fromTable ) + " DROP CONSTRAINT " ), @" + QUOTENAME( @fk )
                    EXECUTE( @query )

                    SELECT ", DbTool.Result.Deleted, "  -- ", DbTool.Result.Deleted.ToString(), @"
                END
                ELSE
                BEGIN
                    SELECT ", DbTool.Result.DoesNotExist, "  -- ", DbTool.Result.DoesNotExist.ToString(), @"
                END" );
			}
		}

		/// <summary>
		/// Renders the same batch into a fresh builder from Tool.GetQueryBuilder(false) and returns
		/// it to the caller.
		/// </summary>
		internal DbQueryBuilder AddUpdateForeignKey( ForeignKeyFlags flags, string fromTable, string[] fromColumns, string toTable, string[] toColumns )
		{
			DbQueryBuilder qb = Tool.GetQueryBuilder( false );
			AddUpdateForeignKey( qb, flags, fromTable, fromColumns, toTable, toColumns );
			return qb;
		}
	}
}
