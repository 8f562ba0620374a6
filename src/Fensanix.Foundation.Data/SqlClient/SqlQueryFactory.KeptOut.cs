using System;
using System.Linq;

using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.SqlClient
{
	public class SqlQueryFactory : DbQueryFactory
	{
		private static readonly bool s_printExecStrings =
#if _ADDFK_PRINTQUERIES
			true;
#else
			false;
#endif

		public SqlQueryFactory(DbTool tool)
			: base(tool)
		{
		}



		public override void AddUpdateColumn(DbQueryBuilder qb, string tableName, string columnName, DbTypeDef typeDef, ColumnFlags flags, string defaultDef)
		{
			qb.Append(
@"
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
            WHERE t.name = ", qb.AsString(tableName), " AND c.name = ", qb.AsString(columnName), @"

            IF @type IS NULL
            BEGIN
                ALTER TABLE ", qb.AsIdentifier(tableName), " ADD ", qb.AsIdentifier(columnName), " ", qb.AsTypeDef(typeDef));
			switch (flags & ColumnFlags.NullMask)
			{
				case ColumnFlags.NotNull:
				qb.Append(" NOT NULL");
				break;
				case ColumnFlags.Null:
				qb.Append(" NULL");
				break;
			}
			if (!string.IsNullOrEmpty(defaultDef))
			{
				qb.Append(" DEFAULT ", defaultDef);
			}
			qb.Append(@"
                SET @AddUpdateColumn_Result = ", DbTool.Result.Created, "  -- ",DbTool.Result.Created.ToString(), @"
            END
            ELSE IF @typeDef <> ", qb.AsString(qb.AsTypeDef(typeDef)));
			switch (flags & ColumnFlags.NullMask)
			{
				case ColumnFlags.NotNull:
				qb.Append(" OR @isNullable <> ", 0);
				break;
				case ColumnFlags.Null:
				qb.Append(" OR @isNullable <> ", 1);
				break;
			}
			qb.Append(@"
            BEGIN");

			var tmpQb = Tool.GetQueryBuilder(false);
			AddUpdateDefault(tmpQb, tableName, columnName, "");
			qb.Append(@"
                DECLARE @tmp TABLE ( result INT, oldDefaultDef NVARCHAR(MAX) )
                DECLARE @sqlStr NVARCHAR(MAX)
                SET @sqlStr = ", qb.AsString((string)tmpQb), @"
                ", s_printExecStrings ? "PRINT @sqlStr" : null, @"
                INSERT INTO @tmp
                EXEC ( @sqlStr )

                ALTER TABLE ", qb.AsIdentifier(tableName), " ALTER COLUMN ", qb.AsIdentifier(columnName), " ", qb.AsTypeDef(typeDef));
			switch (flags & ColumnFlags.NullMask)
			{
				case ColumnFlags.NotNull:
				qb.Append(" NOT NULL");
				break;
				case ColumnFlags.Null:
				qb.Append(" NULL");
				break;
			}
			if (defaultDef == null)
			{
				tmpQb.Clear();
				AddUpdateDefault(tmpQb, tableName, columnName, "§");
				qb.Append(@"
                DECLARE @oldDefaultDef NVARCHAR(MAX)
                SELECT @oldDefaultDef = oldDefaultDef FROM @tmp
                SET @sqlStr = ", qb.AsString((string)tmpQb), @"
                SET @sqlStr = REPLACE( @sqlStr, N'§', REPLACE( @oldDefaultDef, N'''', N'''''' ) )
                ", s_printExecStrings ? "PRINT @sqlStr" : null, @"
                INSERT INTO @tmp
                EXEC ( @sqlStr )");
			}
			else if (defaultDef != "")
			{
				tmpQb.Clear();
				AddUpdateDefault(tmpQb, tableName, columnName, defaultDef);
				qb.Append(@"
                SET @sqlStr = ", qb.AsString((string)tmpQb), @"
                ", s_printExecStrings ? "PRINT @sqlStr" : null, @"
                INSERT INTO @tmp
                EXEC ( @sqlStr )");
			}
			qb.Append(@"
                SET @AddUpdateColumn_Result = ", DbTool.Result.ExistsAndUpdated, "  -- ",DbTool.Result.ExistsAndUpdated.ToString(), @"
            END
            ELSE
            BEGIN");
			if (defaultDef != null)
			{
				tmpQb.Clear();
				AddUpdateDefault(tmpQb, tableName, columnName, defaultDef);
				qb.Append(@"
                SET @sqlStr = ", qb.AsString((string)tmpQb), @"
                ", s_printExecStrings ? "PRINT @sqlStr" : null, @"
                INSERT INTO @tmp
                EXEC ( @sqlStr )
                SELECT @AddUpdateColumn_Result = CASE result WHEN ", DbTool.Result.DoesNotExist, " THEN ", DbTool.Result.Exists, @" ELSE result END
                FROM @tmp");
			}
			else
			{
				qb.Append(@"
                SET @AddUpdateColumn_Result = ", DbTool.Result.Exists, "  -- ", DbTool.Result.Exists.ToString());
			}
			qb.Append(@"
            END

            SELECT @AddUpdateColumn_Result");
		}

		public override void AddUpdateDefault(DbQueryBuilder qb, string tableName, string columnName, string defaultDef)
		{
			if (defaultDef == null)
				return;

			string defaultName = string.Format(@"DF_{0}:{1}", tableName, columnName);

			qb.Append(@"
            DECLARE @AddUpdateDefault_Result INT
            DECLARE @AddUpdateDefault_OldDefaultDef NVARCHAR(MAX)

            DECLARE @curName SYSNAME

            SELECT @curName = name, @AddUpdateDefault_OldDefaultDef = definition
            FROM sys.default_constraints
            WHERE parent_object_id = object_id( ", qb.AsString(tableName), @" )
              AND col_name( parent_object_id, parent_column_id ) = ", qb.AsString(columnName), @"

            DECLARE @sqlStr NVARCHAR(MAX)
            IF @curName <> ''
            BEGIN
                IF @curName <> ", qb.AsString(defaultName), " OR ( @AddUpdateDefault_OldDefaultDef <> ", qb.AsString(defaultDef), " AND @AddUpdateDefault_OldDefaultDef <> ", qb.AsString("(" + defaultDef + ")"), @" )
                BEGIN
                    SET @sqlStr = 'ALTER TABLE ", qb.AsIdentifier(tableName), @" DROP CONSTRAINT ' + QUOTENAME( @curName )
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
            END");
			if (defaultDef != "")
			{
				qb.Append(@"

            IF @curName IS NULL
            BEGIN
                SET @sqlStr = 'ALTER TABLE ", qb.AsIdentifier(tableName), " ADD CONSTRAINT ", qb.AsIdentifier(defaultName), " DEFAULT ", DbQueryBuilder.EscapeString(defaultDef), " FOR ", qb.AsIdentifier(columnName), @"'
                ", s_printExecStrings ? "PRINT @sqlStr" : null, @"
                EXEC ( @sqlStr )
                IF @AddUpdateDefault_Result = ", DbTool.Result.DoesNotExist, @"
                    SET @AddUpdateDefault_Result = ", DbTool.Result.Created, "  -- ",DbTool.Result.Created.ToString(), @"
                ELSE
                    SET @AddUpdateDefault_Result = ", DbTool.Result.ExistsAndUpdated, "  -- ", DbTool.Result.ExistsAndUpdated.ToString(), @"
            END");
			}
			qb.Append(@"
            SELECT @AddUpdateDefault_Result, @AddUpdateDefault_OldDefaultDef");
		}

		public override void AddUpdateIndex(DbQueryBuilder qb, string tableName, IndexFlags flags, string[] keyColumns, string[] includeColumns)
		{
			string joinKeyColumns = string.Join(",", keyColumns);
			string indexName;
			if ((flags & IndexFlags.PrimaryKey) != 0)
			{
				indexName = string.Format(@"PK_{0}", tableName);
				if (includeColumns != null && includeColumns.Length > 0)
				{
					throw new ArgumentException(@"Primary keys cannot have include columns", "includeColumns");
				}
				flags |= IndexFlags.Unique;
			}
			else
			{
				indexName = string.Format(@"{0}_{1}:{2}", (flags & IndexFlags.Unique) != 0 ? "UQ" : "IX", tableName, joinKeyColumns);
				if (indexName.Length > 64)
				{
					var crc = new Crc32();
					crc.Process((joinKeyColumns).ToLower());
					indexName = string.Format(@"{0}#{1:X8}", indexName.Substring(0, 55), crc.crc);
				}
			}

			qb.Append(@"
            DECLARE cur CURSOR LOCAL FOR
            SELECT i.name, i.type_desc, is_primary_key, is_unique, is_unique_constraint
                , SUM( CASE WHEN ic.is_included_column = 1 THEN 0");
			for (int i = 0; i < keyColumns.Length; ++i)
			{
				qb.Append(@"
                            WHEN c.name = ", qb.AsString(keyColumns[i]), " AND ic.key_ordinal = ", i + 1, " THEN 1");
			}
			qb.Append(@"
                            ELSE 1000000 END ) AS key_match
                , SUM( CASE WHEN ic.is_included_column = 0 THEN 0");
			if (includeColumns != null)
			{
				for (int i = 0; i < includeColumns.Length; ++i)
				{
					qb.Append(@"
                            WHEN c.name = ", qb.AsString(includeColumns[i]), " THEN 1");
				}
			}
			qb.Append(@"
                            ELSE 1000000 END ) AS include_match
            FROM sys.indexes i
            INNER JOIN sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id
            INNER JOIN sys.columns c ON c.object_id = ic.object_id AND c.column_id = ic.column_id
            WHERE i.object_id = OBJECT_ID(", qb.AsString(tableName), @")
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
                IF ", (flags != (IndexFlags)(-1))
					? "@isPrimaryKey = " + (((flags & IndexFlags.PrimaryKey) != 0) ? "1" : "0") + " AND "
					: null,
				"@keyMatch = ", keyColumns.Length, @"
                BEGIN
                    BREAK
                END

                SET @idxFound = NULL
                FETCH NEXT FROM cur INTO @idxFound, @typeDesc, @isPrimaryKey, @isUnique, @isUniqueConstraint, @keyMatch, @includeMatch
            END");
			if (flags != (IndexFlags)(-1))
			{
				qb.Append(@"
            IF  @idxFound IS NULL
                OR  @isUnique <> ", (flags & IndexFlags.Unique) != 0 ? 1 : 0, @"
                OR  @typeDesc <> ", (flags & IndexFlags.Clustered) != 0 ? "'CLUSTERED'" : "NULL", @"
                OR  @typeDesc <> ", (flags & IndexFlags.NonClustered) != 0 ? "'NONCLUSTERED'" : "NULL", @"
                OR  @includeMatch <> ", includeColumns != null ? includeColumns.Length : 0, @"
            BEGIN

                DECLARE @sqlStr NVARCHAR(MAX)

                IF @idxFound IS NOT NULL
                BEGIN
                    IF @isPrimaryKey = 1", (flags & IndexFlags.PrimaryKey) != 0 ? @" OR 1 = 1" : "", @"
                    BEGIN
                        IF @isPrimaryKey = 1
                        BEGIN
                            SET @sqlStr = 'ALTER TABLE ", qb.AsIdentifier(tableName), @" DROP CONSTRAINT ' + QUOTENAME( @idxFound )
                        END
                        ELSE
                        BEGIN
                            SET @sqlStr = 'DROP INDEX ", qb.AsIdentifier(tableName),@".' + QUOTENAME( @idxFound )
                        END
                        ", s_printExecStrings ? "PRINT @sqlStr" : null, @"
                        EXEC ( @sqlStr )
                    END
                    ELSE IF @idxFound <> ", qb.AsString(indexName), @"
                    BEGIN
                        DECLARE @fullQualName NVARCHAR(776)
                        SET @fullQualName = ", qb.AsString(tableName), @" + '.' + @idxFound
                        EXEC sp_rename @fullQualName, ", qb.AsString(indexName), @", 'INDEX'
                    END

                    SELECT ", (int)DbTool.Result.ExistsAndUpdated, @"
                END
                ELSE
                BEGIN
                    SELECT ", (int)DbTool.Result.Created, @"
                END");
				if (((flags & IndexFlags.PrimaryKey) != 0))
				{
					qb.Append(@"
                SET @sqlStr = 'ALTER TABLE ", qb.AsIdentifier(tableName), " ADD CONSTRAINT ", qb.AsIdentifier("PK_" + tableName), " PRIMARY KEY", (flags & IndexFlags.Clustered) != 0 ? " CLUSTERED" : "", (flags & IndexFlags.NonClustered) != 0 ? " NONCLUSTERED" : "", " ( ");
				}
				else
				{
					qb.Append(@"
                SET @sqlStr = 'CREATE", (flags & IndexFlags.Unique) != 0 ? " UNIQUE" : "", (flags & IndexFlags.Clustered) != 0 ? " CLUSTERED" : "", (flags & IndexFlags.NonClustered) != 0 ? " NONCLUSTERED" : "", " INDEX ", qb.AsIdentifier(indexName), " ON ", qb.AsIdentifier(tableName), " ( ");
				}

				var delim = "";
				foreach (var colName in keyColumns)
				{
					qb.Append(delim);
					qb.Append(SqlCommandHelper.EscapeColumnName(colName));
					delim = ", ";
				}
				qb.Append(" )");

				if (includeColumns != null && includeColumns.Length > 0)
				{
					qb.Append(" INCLUDE ( ");

					delim = "";
					foreach (var colName in includeColumns)
					{
						qb.Append(delim); 
						qb.Append(SqlCommandHelper.EscapeColumnName(colName));
						delim = ", ";
					}
					qb.Append(" )");
				}
				qb.Append(@"'");
				if ((flags & IndexFlags.PrimaryKey) == 0)
				{
					qb.Append(@"
                IF @idxFound IS NOT NULL AND @isPrimaryKey = 0
                BEGIN
                    SET @sqlStr = @sqlStr + ' WITH ( DROP_EXISTING = ON )'
                END");
				}
				qb.Append(@"
                ", s_printExecStrings ? "PRINT @sqlStr" : null, @"
                EXEC ( @sqlStr )

            END
            ELSE
            BEGIN
                SELECT ", (int)DbTool.Result.Exists, @"
            END");
			}
			else
			{
				qb.Append(@"
            IF @idxFound IS NOT NULL
            BEGIN
                DECLARE @sqlStr NVARCHAR(MAX)

                IF @isPrimaryKey = 1 OR @isUniqueConstraint = 1
                BEGIN
                    SET @sqlStr = 'ALTER TABLE ", qb.AsIdentifier(tableName), @" DROP CONSTRAINT ' + QUOTENAME( @idxFound )
                END
                ELSE
                BEGIN
                    SET @sqlStr = 'DROP INDEX ", qb.AsIdentifier(tableName), @".' + QUOTENAME( @idxFound )
                END

                ", s_printExecStrings ? "PRINT @sqlStr" : null, @"
                EXEC ( @sqlStr )

                SELECT ", (int)DbTool.Result.Deleted, @"
            END
            ELSE
            BEGIN
                SELECT ", (int)DbTool.Result.DoesNotExist, @"
            END");
			}
		}

		public override void GetFunctionInfo(DbQueryBuilder qb, string functionName)
		{
			qb.Append("SELECT *",
				"\r\n FROM sys.objects",
				"\r\n WHERE object_id = OBJECT_ID( ", qb.AsString(functionName), " )",
				" AND type in ( N'FN', N'TF', N'IF' )"
			);
		}

		public override void GetStoredProcInfo(DbQueryBuilder qb, string procedureName)
		{
			qb.Append("SELECT *",
				"\r\n FROM sys.objects",
				"\r\n WHERE object_id = OBJECT_ID( ", qb.AsString(procedureName), " )",
				" AND type in ( N'P', N'PC' )"
			);
		}

		public override void GetTableInfo(DbQueryBuilder qb, string tableName)
		{
			qb.Append("SELECT *",
				"\r\n FROM ", qb.AsIdentifier("INFORMATION_SCHEMA"), ".", qb.AsIdentifier("TABLES"),
				"\r\n WHERE ", qb.AsIdentifier("TABLE_CATALOG"), " = DB_NAME()",
					" AND ", qb.AsIdentifier("TABLE_SCHEMA"), " = SCHEMA_NAME()",
					" AND ", qb.AsIdentifier("TABLE_NAME"), " = ", qb.AsString(tableName)
			);
		}

		public override void GetViewInfo(DbQueryBuilder qb, string viewName)
		{
			qb.Append("SELECT *",
				"\r\n FROM ", qb.AsIdentifier("INFORMATION_SCHEMA"), ".", qb.AsIdentifier("VIEWS"),
				"\r\n WHERE ", qb.AsIdentifier("TABLE_CATALOG"), " = DB_NAME()",
					" AND ", qb.AsIdentifier("TABLE_SCHEMA"), " = SCHEMA_NAME()",
					" AND ", qb.AsIdentifier("TABLE_NAME"), " = ", qb.AsString(viewName)
			);
		}



		internal void AddUpdateForeignKey(DbQueryBuilder qb, ForeignKeyFlags flags, string fromTable, string[] fromColumns, string toTable, string[] toColumns)
		{
			string monoFromColumns = string.Join(",", fromColumns);
			string monoToColumns = string.Join(",", toColumns);
			string fkName = string.Format(@"FK_{0}:{1}>{2}:{3:X8}", fromTable, monoFromColumns, toTable, monoToColumns);
			if (fkName.Length > 64)
			{
				var crc = new Crc32();
				crc.Process((monoFromColumns + "_" + monoToColumns).ToLower());
				fkName = string.Format(@"FK_{0}>{1}#{2:X8}", fromTable, toTable, crc.crc);
			}

			qb.Append(@"
                DECLARE @fk        SYSNAME
                DECLARE @curFlags  INT

                SELECT @fk = name, @curFlags = CASE update_referential_action_desc WHEN 'CASCADE' THEN ", (int)ForeignKeyFlags.UpdateCascade, @" ELSE 0 END
                                             + CASE delete_referential_action_desc WHEN 'CASCADE' THEN ", (int)ForeignKeyFlags.DeleteCascade, @" ELSE 0 END
                FROM (
                    SELECT fk.name, SUM( CASE");
			for (int i = 0; i < fromColumns.Length; i++)
			{
				qb.AppendFormatted(@"
                        WHEN fc.name = {0} AND rc.name = {1} THEN 1", fromColumns[i], toColumns[i]);
			}
			qb.Append(@"
                        ELSE 1000 END ) AS col_match
                        , fk.update_referential_action_desc
                        , fk.delete_referential_action_desc
                    FROM sys.foreign_keys fk
                    INNER JOIN sys.foreign_key_columns fkc ON fkc.constraint_object_id = fk.object_id
                    INNER JOIN sys.columns fc  ON fc.object_id = fkc.parent_object_id AND fc.column_id = fkc.parent_column_id
                    INNER JOIN sys.columns rc  ON rc.object_id = fkc.referenced_object_id AND rc.column_id = fkc.referenced_column_id
                    WHERE fkc.parent_object_id = OBJECT_ID(", qb.AsString(fromTable), @")
                      AND fkc.referenced_object_id = OBJECT_ID(", qb.AsString(toTable), @")
                    GROUP BY fk.name
                           , fk.update_referential_action_desc
                           , fk.delete_referential_action_desc
                ) t
                WHERE t.col_match = ", fromColumns.Length);
			if (flags != (ForeignKeyFlags)(-1))
			{
				qb.Append(@"
                IF @fk IS NULL OR @curFlags <> ", (int)flags, @"
                BEGIN
                    IF @fk IS NOT NULL
                    BEGIN
                        DECLARE @query NVARCHAR(4000)
                        SET @query = ", qb.AsString("ALTER TABLE " + qb.AsIdentifier(fromTable) + " DROP CONSTRAINT "), @" + QUOTENAME( @fk )
                        EXECUTE( @query )
                    END

                    ALTER TABLE ", qb.AsIdentifier(fromTable), "  ADD CONSTRAINT ", qb.AsIdentifier(fkName), " FOREIGN KEY ( ", string.Join(",", fromColumns.Select(c => SqlCommandHelper.EscapeColumnName(c))), @" )
                        REFERENCES ", qb.AsIdentifier(toTable), " ( ", string.Join(",", toColumns.Select(c => SqlCommandHelper.EscapeColumnName(c))), " )");
				if ((flags & ForeignKeyFlags.UpdateCascade) == ForeignKeyFlags.UpdateCascade)
				{
					qb.Append(@"
                        ON UPDATE  CASCADE");
				}
				if ((flags & ForeignKeyFlags.DeleteCascade) == ForeignKeyFlags.DeleteCascade)
				{
					qb.Append(@"
                        ON DELETE  CASCADE");
				}
				qb.Append(@"

                    SELECT CASE WHEN @fk IS NULL THEN ", (int)DbTool.Result.Created, @"  -- ",DbTool.Result.Created.ToString(), @"
                                                 ELSE ", (int)DbTool.Result.ExistsAndUpdated, "  -- ",DbTool.Result.ExistsAndUpdated.ToString(), @"
                                                 END
                END
                ELSE
                BEGIN
                    SELECT ", (int)DbTool.Result.Exists, "  -- ",DbTool.Result.Exists.ToString(), @"
                END");
			}
			else
			{
				qb.Append(@"
                IF @fk IS NOT NULL
                BEGIN
                    DECLARE @query NVARCHAR(4000)
                    SET @query = ", qb.AsString("ALTER TABLE " + qb.AsIdentifier(fromTable) + " DROP CONSTRAINT "), @" + QUOTENAME( @fk )
                    EXECUTE( @query )

                    SELECT ", DbTool.Result.Deleted, "  -- ",DbTool.Result.Deleted.ToString(), @"
                END
                ELSE
                BEGIN
                    SELECT ", DbTool.Result.DoesNotExist, "  -- ",DbTool.Result.DoesNotExist.ToString(), @"
                END");
			}
		}

		internal DbQueryBuilder AddUpdateForeignKey(ForeignKeyFlags flags, string fromTable, string[] fromColumns, string toTable, string[] toColumns)
		{
			var qb = Tool.GetQueryBuilder(false);
			AddUpdateForeignKey(qb, flags, fromTable, fromColumns, toTable, toColumns);
			return qb;
		}
	}
}
