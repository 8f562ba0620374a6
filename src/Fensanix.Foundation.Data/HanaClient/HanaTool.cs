/*
 * Brings SAP HANA schema objects in line with requested definitions: schemas, column tables,
 * columns, column defaults, indexes, foreign keys, sequences, user types and views. Each method
 * reads the current state from the system catalog in CURRENT_SCHEMA, compares it with the request,
 * and issues DDL only where something differs, reporting the outcome as a Result such as Exists,
 * Created, ExistsAndUpdated, Deleted or NotCreated. CreateUpdateTableNotInTransaction drives the
 * other methods: it creates the table or reconciles each column, then the first identity sequence,
 * then indexes and foreign keys. Inside a method one DbQueryBuilder and one DbCommand are reused,
 * so each statement is rebuilt after Clear and executed on the base DbConnection before the next
 * is built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using Fensanix.Foundation.Data.DatabaseModeling;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.HanaClient
{
    /// <summary>
    /// HANA implementation of DbTool that keeps no state of its own; every call gets a fresh query
    /// builder and command on the connection held by the base class.
    /// </summary>
    public class HanaTool : DbTool
    {
        /// <summary>
        /// Fixes the server type to DbServerType.HANA; the connection and culture go to the base
        /// unchanged.
        /// </summary>
        public HanaTool( DbConnection dbConnection, CultureInfo cultureInfo )
            : base( dbConnection, DbServerType.HANA, cultureInfo )
        {
        }

        /// <summary>
        /// Returns the procedure name in all uppercase, while TORDENIA_SP_TransactionNotification
        /// below returns its name in mixed case exactly as written.
        /// </summary>
        public override string SBO_SP_TransactionNotification
        {
            get { return "SBO_SP_TRANSACTIONNOTIFICATION"; }
        }

        public override string TORDENIA_SP_TransactionNotification
        {
            get { return "TORDENIA_SP_TransactionNotification"; }
        }

        /// <summary>
        /// Adds a missing column (Created) or alters an existing one (ExistsAndUpdated), and
        /// returns Exists without running DDL when type text, the Nullable bit and the default
        /// already match. A null defaultDef means keep the stored default, and an integer column is
        /// never narrowed.
        /// </summary>
        public override Result AddUpdateColumn( string tableName, string columnName, DbTypeDef typeDef, ColumnFlags flags, string defaultDef )
        {
            DbQueryBuilder qb;
            DbCommand cmd;
            DataTable table;
            string newDataType;
            ColumnFlags oldFlags;
            string action;
            Result result;
            string typeClause;

            s_log.DebugFormat( "AddUpdateColumn({0},{1},{2},{{{3}}},({4})){5}", tableName, columnName, typeDef, flags, defaultDef, null );

            qb = GetQueryBuilder();

            // The LEFT JOIN keeps the column row even when the column is not in the primary key;
            // CONSTRAINT is then NULL, which Convert.ToString turns into an empty string.
            qb.Append( @"
                SELECT tc.*, ic.CONSTRAINT
                FROM SYS.TABLE_COLUMNS_ODBC tc
                LEFT JOIN SYS.INDEX_COLUMNS ic ON ic.SCHEMA_NAME = tc.SCHEMA_NAME AND ic.TABLE_NAME = tc.TABLE_NAME AND ic.COLUMN_NAME = tc.COLUMN_NAME AND ic.CONSTRAINT = 'PRIMARY KEY'
                WHERE tc.SCHEMA_NAME = CURRENT_SCHEMA
                AND tc.TABLE_NAME = ", qb.AsString( tableName ), @"
                AND tc.COLUMN_NAME = ", qb.AsString( columnName ) );

            cmd = DbConnection.CreateCommand();
            cmd.CommandText = qb;

            // The result is copied into a DataTable and the reader disposed, so the same command
            // can be reused below for the DDL statement.
            table = new DataTable();
            using(var reader = cmd.ExecuteReader())
                table.Load( reader );

            // The requested type as SQL text; it is used both for the text comparison with the
            // stored type and in the ADD/ALTER statement.
            newDataType = qb.AsTypeDef( typeDef );
            oldFlags = 0x00;

            // No catalog row means the column does not exist yet, so it is added; the comparison
            // branch is skipped.
            if(table.Rows.Count < 1)
            {
                action = "ADD";
                result = Result.Created;
            }
            else
            {
                var row = table.Rows[ 0 ];
                var oldDataType = Convert.ToString( row[ "DATA_TYPE_NAME" ] );
                // The ODBC catalog view reports nullability as text, so only the exact string TRUE
                // counts as nullable.
                var nullable = Convert.ToString( row[ "NULLABLE" ] ) == "TRUE";
                var oldDefaultDef = Convert.ToString( row[ "COLUMN_DEF" ] );
                var constraint = Convert.ToString( row[ "CONSTRAINT" ] );

                // A null default keeps the stored one, so the comparison below passes on the
                // default and the ALTER, if any, repeats it. An empty string is not null: it is
                // compared as is and, when the column has a default, leads to an ALTER with no
                // DEFAULT clause.
                if(defaultDef == null)
                    defaultDef = oldDefaultDef;

                int oldBufferSize = 0;
                string dbValue = null;
                // Integer types get their size in bytes for the narrowing check. Decimal and
                // character types get their size appended so they compare as text with
                // newDataType, e.g. DECIMAL with COLUMN_SIZE 19 and DECIMAL_DIGITS 6 becomes
                // DECIMAL(19,6). Other types compare by bare name.
                switch(oldDataType.ToUpper())
                {
                    case "TINYINT":
                        oldBufferSize = 1;
                        break;
                    case "SMALLINT":
                        oldBufferSize = 2;
                        break;
                    case "INTEGER":
                    case "INT":
                        oldBufferSize = 4;
                        break;
                    case "BIGINT":
                        oldBufferSize = 8;
                        break;
                    case "DECIMAL":
                    case "NUMERIC":
                        oldDataType += "(" + Convert.ToString( row[ "COLUMN_SIZE" ] ) + "," + Convert.ToString( row[ "DECIMAL_DIGITS" ] ) + ")";
                        break;
                    case "VARCHAR":
                    case "NVARCHAR":
                    case "CHAR":
                    case "NCHAR":
                        oldDataType += "(" + Convert.ToString( row[ "COLUMN_SIZE" ] ) + ")";
                        // For character columns the stored default is also passed through AsType
                        // with the requested type, giving a second form the default comparison
                        // below accepts; for other types dbValue stays null.
                        dbValue = qb.AsType( oldDefaultDef, typeDef.Type );
                        break;
                    default:
                        break;
                }

                int newBufferSize = 0;
                // Same byte sizes for the requested type; any non-integer type leaves
                // newBufferSize at 0, which disables the narrowing check.
                switch(newDataType.ToUpper())
                {
                    case "TINYINT":
                        newBufferSize = 1;
                        break;
                    case "SMALLINT":
                        newBufferSize = 2;
                        break;
                    case "INT":
                    case "INTEGER":
                        newBufferSize = 4;
                        break;
                    case "BIGINT":
                        newBufferSize = 8;
                        break;
                    default:
                        break;
                }
                // Keeps the wider existing integer type: stored BIGINT (8) and requested INTEGER
                // (4) gives 4 > 0 and 4 < 8, so newDataType becomes BIGINT. A widening request, or
                // a stored non-integer type with size 0, is left alone.
                if(newBufferSize > 0 && newBufferSize < oldBufferSize)
                    newDataType = oldDataType;

                // The stored state as flags; PrimaryKey is recorded, but only the Nullable bit
                // takes part in the comparison below.
                oldFlags |= nullable ? ColumnFlags.Nullable : ColumnFlags.NotNullable;
                if(constraint == "PRIMARY KEY")
                    oldFlags |= ColumnFlags.PrimaryKey;

                // Exists only when the type text matches ignoring case, the Nullable bit of the
                // request equals the stored one, and the default equals either the stored text or
                // its AsType form.
                if(string.Compare( newDataType, oldDataType, StringComparison.OrdinalIgnoreCase ) == 0
                && (flags & ColumnFlags.Nullable) == (oldFlags & ColumnFlags.Nullable)
                && (defaultDef == oldDefaultDef || defaultDef == dbValue ) )
                    return Result.Exists;

                action = "ALTER";
                result = Result.ExistsAndUpdated;
            }

            // Strings without a length get CS_STRING and binary columns CS_RAW after the type, the
            // same rule CreateUpdateTableNotInTransaction applies when it creates a table.
            typeClause = null;
            switch(typeDef.Type)
            {
                case DbType.AnsiString:
                case DbType.String:
                    if(typeDef.Length <= 0)
                        typeClause = " CS_STRING";
                    break;
                case DbType.Binary:
                    typeClause = " CS_RAW";
                    break;
            }

            qb.Clear();
            // Builds ALTER TABLE t ADD ( c type ... ) or ALTER TABLE t ALTER ( c type ... ) from
            // the action chosen above.
            qb.Append( "ALTER /*{schema:EXTRA}*/ TABLE ", qb.AsIdentifier( tableName ), " ", action, " ( ", qb.AsIdentifier( columnName ), " ", newDataType, typeClause );
            // Nullability comes from the requested flags, not the stored ones; with neither flag
            // set no NULL clause is written.
            if((flags & ColumnFlags.NotNullable) == ColumnFlags.NotNullable)
                qb.Append( " NOT NULL" );
            if((flags & ColumnFlags.Nullable) == ColumnFlags.Nullable)
                qb.Append( " NULL" );
            // The default is appended as raw SQL text, not quoted by the builder, so callers pass
            // an already formatted value such as the output of AsType.
            if(!string.IsNullOrEmpty( defaultDef ))
                qb.Append( " DEFAULT ", defaultDef );
            qb.Append( " )" );

            cmd.CommandText = qb;
            s_log.Debug( cmd.CommandText );
            cmd.ExecuteNonQuery();

            s_log.DebugFormat( "{0} -> {1}", qb.AsIdentifier( tableName, columnName ), result );
            return result;
        }

        /// <summary>
        /// Changes only a column's default. It throws ArgumentException when the column is missing
        /// and returns Exists when the stored default matches ignoring case. Otherwise it re-issues
        /// the column's full definition with the stored type, nullability, generated expression and
        /// primary key. oldDefaultDef is set on every non-throwing path, Exists included.
        /// </summary>
        public override Result AddUpdateDefault( string tableName, string columnName, string defaultDef, out string oldDefaultDef )
        {
            DbQueryBuilder qb;
            DbCommand cmd;
            DataTable table;
            DataRow row;
            string dataType;
            bool nullable;
            string generatedAlwaysAs;
            string primaryKey;

            qb = GetQueryBuilder();

            // Unlike AddUpdateColumn this reads SYS.TABLE_COLUMNS, whose columns are named
            // IS_NULLABLE, DEFAULT_VALUE and GENERATED_ALWAYS_AS; INDEX_NAME is non-empty only
            // when the column belongs to the primary key.
            qb.Append( @"
                SELECT c.*, ic.INDEX_NAME
                FROM SYS.TABLE_COLUMNS c
                LEFT JOIN SYS.INDEX_COLUMNS ic
                    ON ic.SCHEMA_NAME = c.SCHEMA_NAME
                   AND ic.TABLE_NAME = c.TABLE_NAME
                   AND ic.COLUMN_NAME = c.COLUMN_NAME
                   AND ic.CONSTRAINT = 'PRIMARY KEY'
                WHERE c.SCHEMA_NAME = CURRENT_SCHEMA
                AND c.TABLE_NAME = ", qb.AsString( tableName ), @"
                AND c.COLUMN_NAME = ", qb.AsString( columnName ) );

            cmd = DbConnection.CreateCommand();
            cmd.CommandText = qb;

            table = new DataTable();
            using(var reader = cmd.ExecuteReader())
                table.Load( reader );

            if(table.Rows.Count < 1)
                throw new ArgumentException( "Column " + qb.AsIdentifier( tableName ) + "." + qb.AsIdentifier( columnName ) + " not found!", "tableName, columnName" );

            row = table.Rows[ 0 ];
            // A column with no default yields an empty string here, since Convert.ToString turns
            // DBNull into an empty string.
            oldDefaultDef = Convert.ToString( row[ "DEFAULT_VALUE" ] );
            if(string.Compare( oldDefaultDef, defaultDef, StringComparison.OrdinalIgnoreCase ) == 0)
                return Result.Exists;

            dataType = Convert.ToString( row[ "DATA_TYPE_NAME" ] );
            nullable = Convert.ToString( row[ "IS_NULLABLE" ] ) == "TRUE";
            generatedAlwaysAs = Convert.ToString( row[ "GENERATED_ALWAYS_AS" ] );
            primaryKey = Convert.ToString( row[ "INDEX_NAME" ] );

            qb.Clear();
            // The ALTER repeats the stored DATA_TYPE_NAME, nullability, GENERATED ALWAYS AS
            // expression and PRIMARY KEY marker, so that only the DEFAULT clause differs from the
            // current definition.
            qb.Append( "ALTER /*{schema:EXTRA}*/ TABLE ", qb.AsIdentifier( tableName ), " ALTER ( ", qb.AsIdentifier( columnName ), " ", dataType );
            if(!nullable)
                qb.Append( " NOT NULL" );
            if(nullable)
                qb.Append( " NULL" );
            // An empty or null defaultDef writes no DEFAULT clause, which removes the default.
            if(!string.IsNullOrEmpty( defaultDef ))
                qb.Append( " DEFAULT ", defaultDef );
            if(!string.IsNullOrEmpty( generatedAlwaysAs ))
                qb.Append( " GENERATED ALWAYS AS ", generatedAlwaysAs );
            if(!string.IsNullOrEmpty( primaryKey ))
                qb.Append( " PRIMARY KEY" );
            qb.Append( " )" );

            cmd.CommandText = qb;
            s_log.Debug( cmd.CommandText );
            cmd.ExecuteNonQuery();

            // Classifies the change: none before and some now gives Created (e.g. "" to 0), some
            // before and none now gives Deleted, and a changed value gives ExistsAndUpdated.
            return (string.IsNullOrEmpty( oldDefaultDef ) && !string.IsNullOrEmpty( defaultDef ))
                ? Result.Created
                : (!string.IsNullOrEmpty( oldDefaultDef ) && string.IsNullOrEmpty( defaultDef ))
                    ? Result.Deleted
                    : Result.ExistsAndUpdated;
        }

        /// <summary>
        /// Creates, recreates or drops the foreign key from fromTable(fromColumns) to
        /// toTable(toColumns). Any existing constraint with exactly the same column pairs is
        /// matched whatever its name. toColumns needs at least as many entries as fromColumns,
        /// because the two are indexed together.
        /// </summary>
        public override Result AddUpdateForeignKey( ForeignKeyFlags flags, string fromTable, string[] fromColumns, string toTable, string[] toColumns )
        {
            string fromCols = string.Join( ",", fromColumns );
            string toCols = string.Join( ",", toColumns );

            // The readable name FK_from:cols>to:cols is used up to 64 characters; a longer one
            // becomes FK_from>to# plus the CRC32 of the lowercased column lists in eight hex
            // digits, so the same column lists give the same suffix.
            string name = "FK_" + fromTable + ":" + fromCols + ">" + toTable + ":" + toCols;
            if(name.Length > 64)
            {
                var crc = new Crc32();
                crc.Process( (fromCols + "_" + toCols).ToLower() );
                name = string.Format( "FK_{0}>{1}#{2:X8}", fromTable, toTable, crc.crc );
            }

            var qb = GetQueryBuilder();
            // Each constraint from fromTable to toTable scores 1 per requested column pair and
            // 1000000 for any other pair. For a request (A→X, B→Y), a constraint on exactly those
            // pairs sums to 2, matching fromColumns.Length; one with A→X only sums to 1, and one
            // with an extra pair sums to at least 1000001.
            qb.Append(
                @"
                SELECT CONSTRAINT_NAME, UPDATE_RULE, DELETE_RULE, SUM( CASE" );
            for(int i = 0; i < fromColumns.Length; i++)
            {
                qb.Append(
                    @"
                    WHEN COLUMN_NAME = ",
                    qb.AsString( fromColumns[ i ] ), " AND REFERENCED_COLUMN_NAME = ",
                    qb.AsString( toColumns[ i ] ), " THEN 1" );
            }
            qb.Append(
                    @"
                    ELSE 1000000 END ) AS col_match
                FROM REFERENTIAL_CONSTRAINTS
                WHERE SCHEMA_NAME = CURRENT_SCHEMA
                  AND TABLE_NAME = ", qb.AsString( fromTable ),
                    @"
                  AND REFERENCED_SCHEMA_NAME = CURRENT_SCHEMA
                  AND REFERENCED_TABLE_NAME = ", qb.AsString( toTable ),
                    @"
                GROUP BY CONSTRAINT_NAME, UPDATE_RULE, DELETE_RULE" );

            var cmd = DbConnection.CreateCommand();
            cmd.CommandText = qb;

            string existingName = null;
            ForeignKeyFlags existingFlags = ForeignKeyFlags.Default;
            using(var reader = cmd.ExecuteReader())
            {
                while(reader.Read())
                {
                    // A row matches only when its score equals the number of requested pairs.
                    // Cascade flags are set only for rules that read exactly CASCADE.
                    if(Convert.ToInt32( reader[ "col_match" ] ) == fromColumns.Length)
                    {
                        existingName = Convert.ToString( reader[ "CONSTRAINT_NAME" ] );
                        if(Convert.ToString( reader[ "UPDATE_RULE" ] ) == "CASCADE")
                            existingFlags |= ForeignKeyFlags.OnUpdateCascade;
                        if(Convert.ToString( reader[ "DELETE_RULE" ] ) == "CASCADE")
                            existingFlags |= ForeignKeyFlags.OnDeleteCascade;
                    }
                }
            }
            // Records whether a constraint was found before existingName is cleared by the drop
            // below, so a recreated key reports ExistsAndUpdated instead of Created.
            bool exists = (existingName != null);

            // The cascade rules cannot be altered in place. The constraint is dropped here and
            // created again below. A delete request is handled further down.
            if(existingName != null && existingFlags != flags && flags != ForeignKeyFlags.DeleteKey)
            {
                qb.Clear();
                qb.Append( "ALTER /*{schema:EXTRA}*/ TABLE ", qb.AsIdentifier( fromTable ), " DROP CONSTRAINT ", qb.AsIdentifier( existingName ) );

                cmd.CommandText = qb;
                s_log.Debug( cmd.CommandText );
                cmd.ExecuteNonQuery();

                existingName = null;
            }

            // Runs when no matching key exists, or when one was just dropped for different cascade
            // rules, and the request is not a delete. It builds ADD CONSTRAINT with the two column
            // lists in the order given and ON UPDATE / ON DELETE CASCADE from the requested flags.
            if(existingName == null && flags != ForeignKeyFlags.DeleteKey)
            {
                qb.Clear();
                qb.Append( "ALTER /*{schema:EXTRA}*/ TABLE ", qb.AsIdentifier( fromTable ), " ADD CONSTRAINT ", qb.AsIdentifier( name ), " FOREIGN KEY ( " );
                string colPrefix = "";
                foreach(var c in fromColumns)
                {
                    qb.Append( colPrefix, qb.AsIdentifier( c ) );
                    colPrefix = ", ";
                }
                qb.Append( " ) REFERENCES ", qb.AsIdentifier( toTable ), " ( " );
                colPrefix = "";
                foreach(var c in toColumns)
                {
                    qb.Append( colPrefix, qb.AsIdentifier( c ) );
                    colPrefix = ", ";
                }
                qb.Append( " )" );
                if((flags & ForeignKeyFlags.OnUpdateCascade) == ForeignKeyFlags.OnUpdateCascade)
                    qb.Append( @"
                        ON UPDATE  CASCADE" );
                if((flags & ForeignKeyFlags.OnDeleteCascade) == ForeignKeyFlags.OnDeleteCascade)
                    qb.Append( @"
                        ON DELETE  CASCADE" );

                cmd.CommandText = qb;
                s_log.Debug( cmd.CommandText );

                // Two HANA refusals with ErrorCode -2000, an unsupported cascade and a missing
                // unique key on the referenced columns, are logged as warnings and reported as
                // NotCreated so the caller can go on. A constraint dropped above for changed rules
                // is not restored in that case. Any other error is rethrown unchanged.
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch(System.Runtime.InteropServices.COMException x)
                {
                    if(x.ErrorCode == -2000)
                    {
                        // SAP HANA DB - ERR [258] invalid column name: ;7 feature not supported: Foreign keys involved in a cascading action cannot cascade update
                        // SAP HANA DB - ERR [258] invalid column name: ;365 no matching unique or primary key for this column list
                        if(x.Message.Contains( ";7 " ) || x.Message.Contains( "feature not supported" ))
                        {
                            s_log.WarnFormat( "Add foreign-key {0}({1})->{2}({3}):\r\n   {4}", fromTable, fromCols, toTable, toCols, x.Message );
                            return Result.NotCreated;
                        }
                        else if(x.Message.Contains( ";365 " ) || x.Message.Contains( "no matching unique or primary key for this column list" ))
                        {
                            s_log.WarnFormat( "Add foreign-key {0}({1})->{2}({3}):\r\n   {4}", fromTable, fromCols, toTable, toCols, x.Message );
                            return Result.NotCreated;
                        }
                    }
                    throw;
                }
                return exists ? Result.ExistsAndUpdated : Result.Created;
            }
            else if(existingName != null && flags == ForeignKeyFlags.DeleteKey)
            {
                qb.Clear();
                qb.Append( "ALTER /*{schema:EXTRA}*/ TABLE ", qb.AsIdentifier( fromTable ), " DROP CONSTRAINT ", qb.AsIdentifier( existingName ) );

                cmd.CommandText = qb;
                s_log.Debug( cmd.CommandText );
                cmd.ExecuteNonQuery();

                return Result.Deleted;
            }

            // Reached when the existing key already has the requested flags, or when a delete was
            // asked for and no matching key exists.
            return Result.Exists;
        }

        /// <summary>
        /// Ensures an index or primary key on tableName over keyColumns, in that order, with the
        /// requested flags, and can rename, drop and recreate, or delete it. Primary keys are named
        /// PK_table, always carry Unique and reject include columns. Other indexes are named
        /// IX_table:cols.
        /// </summary>
        public override Result AddUpdateIndex( string tableName, IndexFlags flags, string[] keyColumns, string[] includeColumns )
        {
            string keyCols = string.Join( ",", keyColumns );

            string name;
            if((flags & IndexFlags.PrimaryKey) != 0)
            {
                name = "PK_" + tableName;
                if(includeColumns != null && includeColumns.Length > 0)
                    throw new ArgumentException( "Primary keys cannot have include columns", "includeColumns" );
                flags |= IndexFlags.Unique;
            }
            else
            {
                name = "IX_" + tableName + ":" + keyCols;
                // A name over 64 characters is cut to 55 and given # plus the eight-digit CRC32 of
                // the lowercased key list: 55 + 1 + 8 = 64.
                if(name.Length > 64)
                {
                    var crc = new Crc32();
                    crc.Process( keyCols.ToLower() );
                    name = string.Format( "{0}#{1:X8}", name.Substring( 0, 64 - 8 - 1 ), crc.crc );
                }
            }

            var qb = GetQueryBuilder();
            // Each index on the table scores 1 for each key column found at its 1-based position
            // and 1000000 for any other column. For keys (A,B), index (A,B) sums to 2 and matches.
            // Index (B,A) sums to 2000000, (A) alone to 1 and (A,B,C) to 1000002.
            qb.Append(
                @"
                SELECT i.INDEX_NAME, i.CONSTRAINT
                    , SUM( CASE" );
            for(int i = 0; i < keyColumns.Length; i++)
            {
                qb.Append(
                    @"
                        WHEN ic.COLUMN_NAME = ",
                    qb.AsString( keyColumns[ i ] ), " AND ic.POSITION = ", i + 1, " THEN 1"
                );
            }
            qb.Append(
                        @"
                        ELSE 1000000 END ) AS key_match
                FROM SYS.INDEXES i
                INNER JOIN SYS.INDEX_COLUMNS ic  ON  ic.SCHEMA_NAME = i.SCHEMA_NAME  AND  ic.TABLE_NAME = i.TABLE_NAME  AND  ic.INDEX_NAME = i.INDEX_NAME
                WHERE i.SCHEMA_NAME = CURRENT_SCHEMA  AND  i.TABLE_NAME = ", qb.AsString( tableName ),
                @"
                GROUP BY i.INDEX_NAME, i.CONSTRAINT" );

            var cmd = DbConnection.CreateCommand();
            cmd.CommandText = qb;

            string existingName = null;
            IndexFlags existingFlags = IndexFlags.Default;

            using(var reader = cmd.ExecuteReader())
            {
                while(reader.Read())
                {
                    // For each match the flags are rebuilt from the CONSTRAINT text: UNIQUE gives
                    // Unique, PRIMARY KEY gives PrimaryKey and Unique. A plain index has no
                    // constraint text, so neither flag is set.
                    if(Convert.ToInt32( reader[ "key_match" ] ) == keyColumns.Length)
                    {
                        existingName = Convert.ToString( reader[ "INDEX_NAME" ] );

                        var constraint = Convert.ToString( reader[ "CONSTRAINT" ] );
                        existingFlags = IndexFlags.Default;
                        if(constraint.IndexOf( "UNIQUE", StringComparison.InvariantCulture ) >= 0)
                            existingFlags |= IndexFlags.Unique;
                        if(constraint.IndexOf( "PRIMARY KEY", StringComparison.InvariantCulture ) >= 0)
                            existingFlags |= IndexFlags.PrimaryKey | IndexFlags.Unique;

                        // Reading stops at a match with exactly the requested flags, or at the
                        // first match when deleting; otherwise it goes on, so the last match read
                        // is what remains.
                        if(existingFlags == flags)
                            break;
                        else if(flags == IndexFlags.Delete)
                            break;
                    }
                }
            }
            // When the found index already has the requested flags it is only renamed to the
            // computed name if the names differ ordinally (ExistsAndUpdated), else Exists.
            // Different flags mean dropping it and creating it again below.
            var result = Result.Created;
            if(!string.IsNullOrEmpty( existingName ))
            {
                if(existingFlags == flags)
                {
                    if(string.CompareOrdinal( existingName, name ) != 0)
                    {
                        qb.Clear();
                        qb.Append( "RENAME INDEX ", qb.AsIdentifier( existingName ), " TO ", qb.AsIdentifier( name ) );

                        cmd.CommandText = qb;
                        s_log.Debug( cmd.CommandText );
                        cmd.ExecuteNonQuery();

                        return Result.ExistsAndUpdated;
                    }

                    return Result.Exists;
                }
                else
                    result = Result.ExistsAndUpdated;
            }

            // Unique and primary-key indexes are backed by constraints and are removed with ALTER
            // TABLE ... DROP CONSTRAINT; a plain index found is removed with DROP INDEX.
            if((existingFlags & (IndexFlags.PrimaryKey | IndexFlags.Unique)) != 0)
            {
                qb.Clear();
                qb.Append( "ALTER /*{schema:EXTRA}*/ TABLE ", qb.AsIdentifier( tableName ), " DROP CONSTRAINT ", qb.AsIdentifier( existingName ) );

                cmd.CommandText = qb;
                s_log.Debug( cmd.CommandText );
                cmd.ExecuteNonQuery();
            }
            else if(!string.IsNullOrEmpty( existingName ))
            {
                qb.Clear();
                qb.Append( "DROP INDEX ", qb.AsIdentifier( existingName ) );

                cmd.CommandText = qb;
                s_log.Debug( cmd.CommandText );
                cmd.ExecuteNonQuery();
            }

            // Unless deleting, the index is created again: a primary key as a table constraint,
            // anything else with CREATE [UNIQUE] INDEX over the key columns in the given order.
            if(flags != IndexFlags.Delete)
            {
                if((flags & IndexFlags.PrimaryKey) != 0)
                {
                    qb.Clear();
                    qb.Append( "ALTER /*{schema:EXTRA}*/ TABLE ", qb.AsIdentifier( tableName ), " ADD CONSTRAINT ", qb.AsIdentifier( name ), " PRIMARY KEY ( " );
                    string prefix = null;
                    foreach(string c in keyColumns)
                    {
                        qb.Append( prefix, qb.AsIdentifier( c ) );
                        prefix = ", ";
                    }
                    qb.Append( " )" );
                }
                else
                {
                    string unique = (flags & IndexFlags.Unique) != 0 ? " UNIQUE" : null;
                    qb.Clear();
                    qb.Append( "CREATE", unique, " INDEX ", qb.AsIdentifier( name ), " ON ", qb.AsIdentifier( tableName ), " ( " );
                    string prefix = "";
                    foreach(string c in keyColumns)
                    {
                        qb.Append( prefix, qb.AsIdentifier( c ) );
                        prefix = ", ";
                    }
                    qb.Append( " )" );
                }

                cmd.CommandText = qb;
                s_log.Debug( cmd.CommandText );
                cmd.ExecuteNonQuery();
            }

            return result;
        }

        /// <summary>
        /// Only the schema is handled: its name is looked up in SYS.SCHEMAS and CREATE SCHEMA runs
        /// when absent. An existing schema is left unchanged and reported as Exists.
        /// </summary>
        public override Result CreateUpdateDatabaseAndSchema( DatabaseSchema dbSchema, DatabaseSchema refDbSchema )
        {
            s_log.DebugFormat( "CreateUpdateDatabaseAndSchema -- Trying to create database/schema {0}.", dbSchema );
            var qb = GetQueryBuilder();
            qb.Append(
                "SELECT SCHEMA_NAME FROM SYS.SCHEMAS WHERE SCHEMA_NAME = ", qb.AsString( dbSchema.SchemaName ) );
            var cmd = DbConnection.CreateCommand();
            cmd.CommandText = qb;
            // With no row ExecuteScalar yields null, which Convert.ToString turns into an empty
            // string, so the schema is created.
            if(!string.IsNullOrEmpty( Convert.ToString( cmd.ExecuteScalar() ) ))
                return Result.Exists;
            qb.Clear();
            qb.Append(
                "CREATE SCHEMA ", qb.AsIdentifier( dbSchema.SchemaName ) );
            cmd.CommandText = qb;
            s_log.Debug( cmd.CommandText );
            cmd.ExecuteNonQuery();
            return Result.Created;
        }

        /// <summary>
        /// Reconciles one table from its type definition, with inheritance flattened into a single
        /// column list. tableParts chooses which parts are handled: Fields creates the table or
        /// updates each column and its identity sequence, Indices and ForeignKeys follow. A table
        /// that is missing when Fields is not requested reports DoesNotExist, and nothing else is
        /// done.
        /// </summary>
        public override Result CreateUpdateTableNotInTransaction( Type tableDefType, TableParts tableParts )
        {
            var tableDef = DbmTool.GetTableDef( tableDefType, TableDefLayout.FlattenInheritance );
            var queryFactory = (HanaQueryFactory)GetQueryFactory();

            var qb = queryFactory.GetTableInfo( tableDef.Name );
            var sql = (string)qb;

            var cmd = DbConnection.CreateCommand();
            cmd.CommandText = sql;

            bool exists;
            // The table counts as existing when the factory's info query returns at least one row.
            using(var reader = cmd.ExecuteReader())
                exists = reader.Read();

            Result result;

            if((tableParts & TableParts.Fields) != 0)
            {
                if(!exists)
                {
                    qb.Clear();
                    qb.Append(
                        @"
                    CREATE /*{schema:EXTRA}*/ COLUMN TABLE ", qb.AsIdentifier( tableDef.Name ), @" (
                        "
                    );
                    List<string> primaryKeys = new List<string>();
                    string prefix = null;
                    // Each column gets its SQL type, the same CS_STRING/CS_RAW rule as
                    // AddUpdateColumn, NULL or NOT NULL from the definition, and an
                    // AsType-formatted default. Primary-key columns are collected for one
                    // table-level PRIMARY KEY clause in column order.
                    foreach(var colDef in tableDef.ColumnDefs)
                    {
                        var tdef = new DbTypeDef( colDef );

                        string typeClause = null;
                        switch(tdef.Type)
                        {
                            case DbType.AnsiString:
                            case DbType.String:
                                if(tdef.Length <= 0)
                                    typeClause = " CS_STRING";
                                break;
                            case DbType.Binary:
                                typeClause = " CS_RAW";
                                break;
                        }
                        qb.Append(
                            prefix,
                            qb.AsIdentifier( colDef.Name ), " ", qb.AsTypeDef( tdef ), typeClause,
                            colDef.Nullable ? " NULL" : " NOT NULL"
                        );
                        if(!string.IsNullOrEmpty( colDef.Default ))
                            qb.Append( " DEFAULT ", qb.AsType( colDef.Default, tdef.Type ) );
                        if(colDef.PrimaryKey)
                            primaryKeys.Add( colDef.Name );
                        prefix = @",
                        ";
                    }

                    if(primaryKeys.Count > 0)
                    {
                        qb.Append(
                            @",
                        PRIMARY KEY ( " );

                        string sep = null;
                        foreach(var pk in primaryKeys)
                        {
                            qb.Append(
                                sep,
                                qb.AsIdentifier( pk )
                            );
                            sep = ", ";
                        }
                        qb.Append( " )" );
                    }

                    qb.Append(
                        @"
                    )" );

                    cmd.CommandText = qb;
                    s_log.Debug( cmd.CommandText );
                    cmd.ExecuteNonQuery();

                    result = Result.Created;
                }
                else
                {
                    // For an existing table each column goes through AddUpdateColumn; any result
                    // other than Exists marks the table ExistsAndUpdated.
                    result = Result.Exists;
                    foreach(var colDef in tableDef.ColumnDefs)
                    {
                        var typeDef = new DbTypeDef( colDef );
                        // Nullable, primary key and identity count only when both the value and
                        // its Specified flag are set, so a column with unspecified nullability is
                        // requested as NOT NULL.
                        var flags = (colDef.NullableSpecified && colDef.Nullable ? ColumnFlags.Nullable : ColumnFlags.NotNullable)
                            | (colDef.PrimaryKeySpecified && colDef.PrimaryKey ? ColumnFlags.PrimaryKey : ColumnFlags.None)
                            | (colDef.IdentitySpecified && colDef.Identity ? ColumnFlags.Identity : ColumnFlags.None);
                        // A column without a default passes an empty string rather than null, so a
                        // stored default is not kept; AddUpdateColumn then alters the column
                        // without a DEFAULT clause.
                        if(AddUpdateColumn( tableDef.Name, colDef.Name, typeDef, flags, colDef.Default == null ? "" : qb.AsType( colDef.Default, typeDef.Type ) ) != Result.Exists)
                            result = Result.ExistsAndUpdated;
                    }
                }

                // Only the first identity column gets a sequence, named table_S. Its reset query
                // yields the column's maximum plus one, e.g. 42 when the largest value is 41, or 1
                // for an empty table.
                foreach(var colDef in tableDef.ColumnDefs)
                {
                    if(colDef.Identity)
                    {
                        if(AddUpdateSequence( tableDef.Name + "_S", "SELECT IFNULL( MAX( " + qb.AsIdentifier( colDef.Name ) + " ) + 1, 1 ) FROM " + qb.AsIdentifier( tableDef.Name ), null ) != Result.Exists && result != Result.Created)
                            result = Result.ExistsAndUpdated;
                        break;
                    }
                }
            }
            else
            {
                // Without Fields the table is only checked; DoesNotExist then skips indexes and
                // foreign keys, which need the table to exist.
                result = exists
                    ? Result.Exists
                    : Result.DoesNotExist;
            }

            if(result != Result.DoesNotExist)
            {
                if((tableParts & TableParts.Indices) != 0 && tableDef.Indices != null && tableDef.Indices.Count > 0)
                {
                    foreach(var ixDef in tableDef.Indices)
                    {
                        // Only Unique is taken from the index definition; primary keys come from
                        // the column definitions, through the CREATE TABLE clause or
                        // AddUpdateColumn.
                        var flags = ixDef.UniqueSpecified && ixDef.Unique ? IndexFlags.Unique : IndexFlags.Default;

                        var keyCols = new string[ ixDef.Columns.Count ];
                        for(int i = 0; i < ixDef.Columns.Count; i++)
                            keyCols[ i ] = ixDef.Columns[ i ].Name;

                        var incCols = new string[ ixDef.IncludeColumns.Count ];
                        for(int i = 0; i < ixDef.IncludeColumns.Count; i++)
                            incCols[ i ] = ixDef.IncludeColumns[ i ].Name;

                        // A later change upgrades Exists to ExistsAndUpdated but never replaces
                        // Created, so a new table still reports Created.
                        if(AddUpdateIndex( tableDef.Name, flags, keyCols, incCols ) != Result.Exists && result != Result.Created)
                            result = Result.ExistsAndUpdated;
                    }
                }

                if((tableParts & TableParts.ForeignKeys) != 0 && tableDef.ForeignKeys != null && tableDef.ForeignKeys.Count > 0)
                {
                    foreach(var fkDef in tableDef.ForeignKeys)
                    {
                        // Both arrays come from the same column pairs and so have equal length, as
                        // AddUpdateForeignKey needs.
                        var from = new string[ fkDef.Columns.Count ];
                        var to = new string[ fkDef.Columns.Count ];
                        for(int i = 0; i < fkDef.Columns.Count; i++)
                        {
                            from[ i ] = fkDef.Columns[ i ].From;
                            to[ i ] = fkDef.Columns[ i ].To;
                        }
                        if(AddUpdateForeignKey( fkDef.Flags, tableDef.Name, from, fkDef.ReferencedTable, to ) != Result.Exists && result != Result.Created)
                            result = Result.ExistsAndUpdated;
                    }
                }
            }

            s_log.DebugFormat( "{0} -> {1}", qb.AsIdentifier( tableDef.Name ), result );
            return result;
        }

        /// <summary>
        /// Drops an existing type of that name and creates it again from definition, without
        /// comparing the old definition. An existing type therefore always reports
        /// ExistsAndUpdated, and definition is appended as raw SQL after AS.
        /// </summary>
        public override Result CreateUpdateType( string typeName, string definition )
        {
            var queryFactory = (HanaQueryFactory)GetQueryFactory();
            var qb = queryFactory.GetUserTypeInfo( typeName );
            var sql = (string)qb;

            var cmd = DbConnection.CreateCommand();
            cmd.CommandText = sql;

            bool exists;
            using(var reader = cmd.ExecuteReader())
                exists = reader.Read();

            Result result;
            if(exists)
            {
                qb.Clear();
                qb.Append( "DROP TYPE ", qb.AsIdentifier( typeName ) );

                cmd.CommandText = qb;
                s_log.Debug( cmd.CommandText );
                cmd.ExecuteNonQuery();
                result = Result.ExistsAndUpdated;
            }
            else
                result = Result.Created;

            qb.Clear();
            qb.Append( "CREATE TYPE ", qb.AsIdentifier( typeName ), " AS ", definition );

            cmd.CommandText = qb;
            s_log.Debug( cmd.CommandText );
            cmd.ExecuteNonQuery();

            return result;
        }

        /// <summary>
        /// Same drop-and-recreate pattern for views: an existing view is always replaced and
        /// reported as ExistsAndUpdated, and the definition follows AS on a new line.
        /// </summary>
        public override Result CreateUpdateView( string viewName, string definition )
        {
            var queryFactory = (HanaQueryFactory)GetQueryFactory();
            var qb = queryFactory.GetViewInfo( viewName );
            var sql = (string)qb;

            var cmd = DbConnection.CreateCommand();
            cmd.CommandText = sql;

            bool exists;
            using(var reader = cmd.ExecuteReader())
                exists = reader.Read();

            Result result;
            if(exists)
            {
                qb.Clear();
                qb.Append( "DROP VIEW ", qb.AsIdentifier( viewName ) );

                cmd.CommandText = qb;
                s_log.Debug( cmd.CommandText );
                cmd.ExecuteNonQuery();
                result = Result.ExistsAndUpdated;
            }
            else
                result = Result.Created;

            qb.Clear();
            qb.Append( "CREATE VIEW ", qb.AsIdentifier( viewName ), " AS\r\n", definition );

            cmd.CommandText = qb;
            s_log.Debug( cmd.CommandText );
            cmd.ExecuteNonQuery();

            return result;
        }

        /// <summary>
        /// Returns a new HANA builder on each call, passing the millisecond option through. Methods
        /// here get one and reuse it with Clear between statements.
        /// </summary>
        [DebuggerStepThrough]
        public override DbQueryBuilder GetQueryBuilder( bool useDateTimeMilliSec = false )
        {
            return new HanaQueryBuilder( this, useDateTimeMilliSec );
        }

        /// <summary>
        /// Returns a new HanaQueryFactory on each call; the casts to HanaQueryFactory in the
        /// methods above depend on this override.
        /// </summary>
        [DebuggerStepThrough]
        public override DbQueryFactory GetQueryFactory()
        {
            return new HanaQueryFactory( this );
        }

        /// <summary>
        /// Creates a sequence with optional START WITH and RESET BY, or changes the reset query of
        /// an existing one. A null resetByQuery leaves an existing sequence as it is, and startWith
        /// only applies on creation. The reset query is compared ordinally, so any change in
        /// spacing or case counts as different and triggers ALTER.
        /// </summary>
        public Result AddUpdateSequence( string sequenceName, string resetByQuery, int? startWith )
        {
            var cmd = DbConnection.CreateCommand();
            var qb = GetQueryBuilder();
            cmd.CommandText =
                @"SELECT SEQUENCE_NAME, RESET_BY_QUERY
                FROM SEQUENCES
                WHERE SCHEMA_NAME = CURRENT_SCHEMA
                AND SEQUENCE_NAME = " + qb.AsString( sequenceName );
            string existingSequenceName = null;
            string existingResetQuery = null;
            using(var reader = cmd.ExecuteReader())
            {
                if(reader.Read())
                {
                    existingSequenceName = Convert.ToString( reader[ "SEQUENCE_NAME" ] );
                    existingResetQuery = Convert.ToString( reader[ "RESET_BY_QUERY" ] );
                }
            }

            if(string.IsNullOrEmpty( existingSequenceName ))
            {
                // The builder here is fresh and the lookup text went straight to CommandText, so
                // it is still empty and needs no Clear before the DDL.
                qb.Append( "CREATE SEQUENCE " + qb.AsIdentifier( sequenceName ) );
                if(startWith != null)
                    qb.Append( " START WITH ", qb.AsOwnType( startWith.Value ) );
                if(!string.IsNullOrEmpty( resetByQuery ))
                    qb.Append( " RESET BY ", resetByQuery );

                cmd.CommandText = qb;
                s_log.Debug( cmd.CommandText );
                cmd.ExecuteNonQuery();
                return Result.Created;
            }
            else if(resetByQuery != null && string.CompareOrdinal( existingResetQuery, resetByQuery ) != 0)
            {
                qb.Append( "ALTER SEQUENCE " + qb.AsIdentifier( sequenceName ) );
                if(!string.IsNullOrEmpty( resetByQuery ))
                    qb.Append( " RESET BY ", resetByQuery );

                cmd.CommandText = qb;
                s_log.Debug( cmd.CommandText );
                cmd.ExecuteNonQuery();
                return Result.ExistsAndUpdated;
            }
            else
                return Result.Exists;
        }

        /// <summary>
        /// Returns a new ODBC data adapter that has no commands yet; the caller supplies them.
        /// </summary>
        public override DbDataAdapter GetDbDataAdapter()
        {
            return new System.Data.Odbc.OdbcDataAdapter();
        }
    }
}
