/*
 * Brings a SAP HANA schema in line with requested definitions by reading the current state from
 * catalog views (SYS.TABLE_COLUMNS, SYS.INDEXES, REFERENTIAL_CONSTRAINTS, SEQUENCES and others)
 * and then issuing CREATE, ALTER, RENAME or DROP statements only where the two differ. Every
 * method builds its SQL through a DbQueryBuilder from GetQueryBuilder, runs it on a command from
 * the shared DbConnection, and reuses the same builder and command by clearing the builder between
 * statements. CreateUpdateTableNotInTransaction is the main entry point: it creates a missing
 * table whole, or updates each column, then the identity sequence, indexes and foreign keys
 * through AddUpdateColumn, AddUpdateSequence, AddUpdateIndex and AddUpdateForeignKey. Each call
 * reports a Result that callers fold into one table-level outcome.
 */
using Fensanix.Foundation.Data.DatabaseModeling;
using Fensanix.Foundation.Data.DbClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Diagnostics;
using System.Globalization;

namespace Fensanix.Foundation.Data.HanaClient
{
    /// <summary>
    /// HANA implementation of DbTool whose overrides answer with Result values such as Exists,
    /// Created, ExistsAndUpdated, Deleted and NotCreated.
    /// </summary>
    public class HanaTool : DbTool
    {
        /// <summary>
        /// Registers the connection with the base class as DbServerType.HanaDb, together with the
        /// culture used for value formatting.
        /// </summary>
        public HanaTool(DbConnection dbConnection, CultureInfo cultureInfo)
            : base(dbConnection, DbServerType.HanaDb, cultureInfo)
        {
        }

        /// <summary>
        /// Each property returns a fixed procedure name; this one is fully upper-cased, while the
        /// next one keeps mixed case.
        /// </summary>
        public override string SBO_SP_TransactionNotification { get { return "SBO_SP_TRANSACTIONNOTIFICATION"; } }

        public override string TORDENIA_SP_TransactionNotification { get { return "TORDENIA_SP_TransactionNotification"; } }

        /// <summary>
        /// Adds a missing column, or alters an existing one when its type, nullability or default
        /// differ from the request; it returns Exists without running any DDL when nothing differs.
        /// </summary>
        public override DbTool.Result AddUpdateColumn(string tableName, string columnName, DbTypeDef typeDef, ColumnFlags flags, string defaultDef)
        {
            s_log.DebugFormat("AddUpdateColumn({0},{1},{2},{{{3}}},({4})){5}", tableName, columnName, typeDef, flags, defaultDef, null);
            DbQueryBuilder qb = GetQueryBuilder(false);
            // The join fills CONSTRAINT only for a column that belongs to the primary key, so a
            // row with an empty CONSTRAINT is an ordinary column and no row at all means the
            // column does not exist yet.
            qb.Append(@"
                SELECT tc.*, ic.CONSTRAINT
                FROM SYS.TABLE_COLUMNS_ODBC tc
                LEFT JOIN SYS.INDEX_COLUMNS ic ON ic.SCHEMA_NAME = tc.SCHEMA_NAME AND ic.TABLE_NAME = tc.TABLE_NAME AND ic.COLUMN_NAME = tc.COLUMN_NAME AND ic.CONSTRAINT = 'PRIMARY KEY'
                WHERE tc.SCHEMA_NAME = CURRENT_SCHEMA
                AND tc.TABLE_NAME = ", qb.AsString(tableName),
                @"
                AND tc.COLUMN_NAME = ", qb.AsString(columnName));
            DbCommand cmd = DbConnection.CreateCommand();
            cmd.CommandText = qb;
            DataTable dt = new DataTable();
            using (DbDataReader dr = cmd.ExecuteReader())
            {
                dt.Load(dr);
            }
            // The requested type text is computed once up front, because the integer check below
            // may replace it with the existing wider type.
            string definition = qb.AsTypeDef(typeDef);
            ColumnFlags f = 0;
            string alter;
            Result result;
            // A missing column is added with the requested definition and counts as Created.
            if (dt.Rows.Count < 1)
            {
                alter = "ADD";
                result = Result.Created;
            }
            else
            {
                DataRow r = dt.Rows[0];
                string dataType = Convert.ToString(r["DATA_TYPE_NAME"]);
                bool nullable = Convert.ToString(r["NULLABLE"]) == "TRUE";
                string columnDef = Convert.ToString(r["COLUMN_DEF"]);
                string constraint = Convert.ToString(r["CONSTRAINT"]);

                // A null default adopts the stored default, so it compares equal and is restated
                // in the ALTER; an empty string is not replaced, so it differs from a stored
                // default and is then left out of the statement.
                if (defaultDef == null)
                    defaultDef = columnDef;

                int sizeExist = 0;
                string defauleDefExist = null;
                // Rebuilds the stored type as text comparable with the requested definition:
                // integers map to a byte size, decimals gain (precision,scale) and strings gain
                // (length) plus a converted copy of the stored default; any other type is compared
                // by its bare name.
                switch (dataType.ToUpper())
                {
                    case "TINYINT":
                        sizeExist = 1;
                        break;
                    case "SMALLINT":
                        sizeExist = 2;
                        break;
                    case "INTEGER":
                    case "INT":
                        sizeExist = 4;
                        break;
                    case "BIGINT":
                        sizeExist = 8;
                        break;
                    case "DECIMAL":
                    case "NUMERIC":
                        dataType += "(" + Convert.ToString(r["COLUMN_SIZE"]) + "," + Convert.ToString(r["DECIMAL_DIGITS"]) + ")";
                        break;
                    case "VARCHAR":
                    case "NVARCHAR":
                    case "CHAR":
                    case "NCHAR":
                        dataType += "(" + Convert.ToString(r["COLUMN_SIZE"]) + ")";
                        defauleDefExist = qb.AsType(columnDef, typeDef.Type);
                        break;
                }

                // Only the four integer type names get a requested size here; for any other
                // requested type sizeRequest stays 0 and the width check below is skipped.
                int sizeRequest = 0;
                switch (definition.ToUpper())
                {
                    case "TINYINT":
                        sizeRequest = 1;
                        break;
                    case "SMALLINT":
                        sizeRequest = 2;
                        break;
                    case "INT":
                    case "INTEGER":
                        sizeRequest = 4;
                        break;
                    case "BIGINT":
                        sizeRequest = 8;
                        break;
                }

                // Never narrows an integer column: with stored BIGINT (8) and requested INT (4), 4
                // is below 8, so definition becomes BIGINT and the column keeps its width;
                // requesting BIGINT over INT leaves BIGINT and alters the column.
                if (sizeRequest > 0 && sizeRequest < sizeExist)
                {
                    definition = dataType;
                }

                // The stored flags are gathered in f, but the comparison below looks only at the
                // Nullable bit; the PrimaryKey bit is recorded without being compared.
                f |= nullable ? ColumnFlags.Nullable : ColumnFlags.NotNull;
                if (constraint == "PRIMARY KEY")
                    f |= ColumnFlags.PrimaryKey;
                // The type text is compared case-insensitively, and nullability is compared only
                // through the Nullable bit of each flag set.
                if (String.Compare(definition, dataType, StringComparison.OrdinalIgnoreCase) == 0
                        && (flags & ColumnFlags.Nullable) == (f & ColumnFlags.Nullable)
                        )
                {
                    // A default matches either as the raw stored text or as the stored text
                    // converted by AsType for string columns, so a quoted literal request can
                    // still count as unchanged.
                    if (defaultDef == columnDef || defaultDef == defauleDefExist)
                        return Result.Exists;
                }
                // Any difference leads to an ALTER that restates the whole column, not only the
                // part that changed.
                alter = "ALTER";
                result = Result.ExistsAndUpdated;
            }

            // Binary columns get the CS_RAW column-store type, and strings without a positive
            // length get CS_STRING; other types get no suffix.
            string appendix = null;
            switch (typeDef.Type)
            {
                case DbType.Binary:
                    appendix = " CS_RAW";
                    break;
                case DbType.AnsiString:
                case DbType.String:
                    if (typeDef.Length <= 0)
                        appendix = " CS_STRING";
                    break;
                default:
                    break;
            }

            qb.Clear();
            // Produces, for example, ALTER TABLE t ADD ( c NVARCHAR(20) NOT NULL DEFAULT x ), with
            // ADD replaced by ALTER for an existing column.
            qb.Append(@"ALTER /*{schema:EXTRA}*/ TABLE ", qb.AsIdentifier(tableName), " ", alter, " ( ",
                    qb.AsIdentifier(columnName), " ", definition, appendix);
            // The NOT NULL and NULL flags are tested separately, so a request carrying neither
            // flag writes no nullability clause.
            if ((flags & ColumnFlags.NotNull) == ColumnFlags.NotNull)
                qb.Append(" NOT NULL");
            if ((flags & ColumnFlags.Nullable) == ColumnFlags.Nullable)
                qb.Append(" NULL");
            if (!String.IsNullOrEmpty(defaultDef))
                qb.Append(" DEFAULT ", defaultDef);
            qb.Append(" )");

            // The same command object is reused with new text; the earlier reader was disposed
            // before this point.
            cmd.CommandText = qb;
            s_log.Debug(cmd.CommandText);
            cmd.ExecuteNonQuery();
            s_log.DebugFormat("{0} -> {1}", qb.AsIdentifier(tableName, columnName), result);
            return result;
        }

        /// <summary>
        /// Changes only the default of an existing column and passes back the stored default in
        /// oldDefaultDef; a missing column throws ArgumentException.
        /// </summary>
        public override DbTool.Result AddUpdateDefault(string tableName, string columnName, string defaultDef, out string oldDefaultDef)
        {
            DbQueryBuilder qb = GetQueryBuilder(false);
            qb.Append(@"
                SELECT c.*, ic.INDEX_NAME
                FROM SYS.TABLE_COLUMNS c
                LEFT JOIN SYS.INDEX_COLUMNS ic
                    ON ic.SCHEMA_NAME = c.SCHEMA_NAME
                   AND ic.TABLE_NAME = c.TABLE_NAME
                   AND ic.COLUMN_NAME = c.COLUMN_NAME
                   AND ic.CONSTRAINT = 'PRIMARY KEY'
                WHERE c.SCHEMA_NAME = CURRENT_SCHEMA
                AND c.TABLE_NAME = ", qb.AsString(tableName),
                @"
                AND c.COLUMN_NAME = ", qb.AsString(columnName));
            DbCommand cmd = DbConnection.CreateCommand();
            cmd.CommandText = qb;

            // read good data type definition for the given column
            DataTable dt = new DataTable();
            using (DbDataReader dr = cmd.ExecuteReader())
            {
                dt.Load(dr);
            }
            if (dt.Rows.Count < 1)
                throw new ArgumentException("Column " + qb.AsIdentifier(tableName) + "." + qb.AsIdentifier(columnName) + " not found!"
                        , "tableName, columnName");
            DataRow r = dt.Rows[0];

            oldDefaultDef = Convert.ToString(r["DEFAULT_VALUE"]);
            // Defaults are compared case-insensitively as text, so an unchanged request returns
            // Exists without running any DDL.
            if (String.Compare(oldDefaultDef, defaultDef, StringComparison.OrdinalIgnoreCase) == 0)
                return Result.Exists;

            // HANA's ALTER restates the column, so the stored type, nullability, generated
            // expression and primary-key marker are read back and written again alongside the new
            // default.
            string dataType = Convert.ToString(r["DATA_TYPE_NAME"]);
            bool nullable = Convert.ToString(r["IS_NULLABLE"]) == "TRUE";
            string generatedAlways = Convert.ToString(r["GENERATED_ALWAYS_AS"]);
            string primaryKey = Convert.ToString(r["INDEX_NAME"]);

            //ALTER TABLE Table ALTER(Column DATATYPE NULL DEFAULT Value)
            qb.Clear();
            qb.Append(@"ALTER /*{schema:EXTRA}*/ TABLE ", qb.AsIdentifier(tableName), @" ALTER ( ",
                    qb.AsIdentifier(columnName), " ", dataType);

            if (!nullable)
                qb.Append(" NOT NULL");
            if (nullable)
                qb.Append(" NULL");
            if (!String.IsNullOrEmpty(defaultDef))
                qb.Append(" DEFAULT ", defaultDef);
            if (!String.IsNullOrEmpty(generatedAlways))
                qb.Append(" GENERATED ALWAYS AS ", generatedAlways);
            // INDEX_NAME is filled only through the primary-key join, so a non-empty value adds
            // PRIMARY KEY to the restated column.
            if (!String.IsNullOrEmpty(primaryKey))
                qb.Append(" PRIMARY KEY");
            qb.Append(" )");

            cmd.CommandText = qb;
            s_log.Debug(cmd.CommandText);
            cmd.ExecuteNonQuery();
            // Going from no default to a default counts as Created, removing a default counts as
            // Deleted, and replacing one default with another counts as ExistsAndUpdated.
            if (String.IsNullOrEmpty(oldDefaultDef) && !String.IsNullOrEmpty(defaultDef)) 
                return Result.Created;
            if (!String.IsNullOrEmpty(oldDefaultDef) && String.IsNullOrEmpty(defaultDef)) 
                return Result.Deleted;
            return Result.ExistsAndUpdated;
        }

        /// <summary>
        /// Ensures a foreign key from fromColumns to toColumns exists with the requested cascade
        /// flags; flags equal to -1 asks for the key to be removed instead.
        /// </summary>
        public override DbTool.Result AddUpdateForeignKey(ForeignKeyFlags flags, string fromTable, string[] fromColumns, string toTable, string[] toColumns)
        {
            // The column lists join with commas, so ORDERS(CUST_ID) to CUSTOMERS(ID) is named
            // FK_ORDERS:CUST_ID>CUSTOMERS:ID.
            string columns = String.Join(",", fromColumns);
            string toSpec = String.Join(",", toColumns);
            // FK_<from_table>:<from_columns>><to_table>:<to_columns>
            string constraintName = "FK_" + fromTable + ":" + columns + ">" + toTable + ":" + toSpec;
            // A name over 64 characters becomes FK_<fromTable>><toTable>#<8 hex digits>, where the
            // CRC32 covers the lower-cased column lists so that differing column sets still get
            // distinct names.
            if (constraintName.Length > 64)
            {
                Utilities.Crc32 crc32 = new Utilities.Crc32();
                crc32.Process((columns + "_" + toSpec).ToLower());
                constraintName = String.Format("FK_{0}>{1}#{2:X8}", fromTable, toTable, crc32.crc);
            }

            DbQueryBuilder qb = GetQueryBuilder(false);
            // Every requested (column, referenced column) pair scores 1 and any other column row
            // scores 1000000, so col_match equals fromColumns.Length only for a constraint with
            // exactly these pairs; with two requested pairs, a constraint holding three pairs sums
            // to 1000002 and one holding only one of them sums to 1.
            qb.Append(@"
                SELECT CONSTRAINT_NAME, UPDATE_RULE, DELETE_RULE, SUM( CASE");
            // toColumns is indexed by the position in fromColumns, so both arrays are paired
            // element by element.
            for (int i = 0; i < fromColumns.Length; i++)
            {
                qb.Append(@"
                    WHEN COLUMN_NAME = ", qb.AsString(fromColumns[i]),
                          " AND REFERENCED_COLUMN_NAME = ", qb.AsString(toColumns[i]), " THEN 1");
            }
            qb.Append(@"
                    ELSE 1000000 END ) AS col_match
                FROM REFERENTIAL_CONSTRAINTS
                WHERE SCHEMA_NAME = CURRENT_SCHEMA
                  AND TABLE_NAME = ", qb.AsString(fromTable),
                          @"
                  AND REFERENCED_SCHEMA_NAME = CURRENT_SCHEMA
                  AND REFERENCED_TABLE_NAME = ", qb.AsString(toTable),
                          @"
                GROUP BY CONSTRAINT_NAME, UPDATE_RULE, DELETE_RULE");
            DbCommand cmd = DbConnection.CreateCommand();
            cmd.CommandText = qb;
            string foundConstraint = null;
            ForeignKeyFlags fFlags = 0;
            // When several constraints match, the last one read wins, and fFlags collects the
            // cascade rules of each matching row.
            using (DbDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    if (Convert.ToInt32(dr["col_match"]) == fromColumns.Length)
                    {
                        foundConstraint = Convert.ToString(dr["CONSTRAINT_NAME"]);
                        if (Convert.ToString(dr["UPDATE_RULE"]) == "CASCADE")
                            fFlags |= ForeignKeyFlags.UpdateCascade;
                        if (Convert.ToString(dr["DELETE_RULE"]) == "CASCADE")
                            fFlags |= ForeignKeyFlags.DeleteCascade;
                    }
                }
            }

            // exists is captured before a possible drop below, so a dropped and re-added key
            // reports ExistsAndUpdated rather than Created.
            bool exists = foundConstraint != null;
            // The update and delete rules of an existing constraint cannot be changed in place, so
            // a constraint whose cascade flags differ is dropped and then added again below. A
            // remove request is handled further down.
            if (foundConstraint != null && fFlags != flags && flags != (ForeignKeyFlags) (-1))
            {
                qb.Clear();
                qb.Append(@"ALTER /*{schema:EXTRA}*/ TABLE ", qb.AsIdentifier(fromTable), " DROP CONSTRAINT ", qb.AsIdentifier(foundConstraint));
                cmd.CommandText = qb;
                s_log.Debug(cmd.CommandText);
                cmd.ExecuteNonQuery();
                foundConstraint = null;
            }

            // Reached for a new key or after the drop above, as long as the request is not a
            // removal.
            if (foundConstraint == null && flags != (ForeignKeyFlags) (-1))
            {
                qb.Clear();
                qb.Append(@"ALTER /*{schema:EXTRA}*/ TABLE ", qb.AsIdentifier(fromTable),
                        " ADD CONSTRAINT ", qb.AsIdentifier(constraintName),
                        " FOREIGN KEY ( ");
                // The separator starts empty and becomes ", " after the first column, which keeps
                // the column list free of a leading comma.
                string c = "";
                foreach (string col in fromColumns)
                {
                    qb.Append(c, qb.AsIdentifier(col));
                    c = ", ";
                }
                qb.Append(" ) REFERENCES ", qb.AsIdentifier(toTable), " ( ");
                c = "";
                foreach (string col in toColumns)
                {
                    qb.Append(c, qb.AsIdentifier(col));
                    c = ", ";
                }
                qb.Append(" )");
                // Only the two cascade flags are written out; without them the statement carries
                // no ON UPDATE or ON DELETE clause.
                if ((flags & ForeignKeyFlags.UpdateCascade) == ForeignKeyFlags.UpdateCascade)
                    qb.Append(@"
                        ON UPDATE  CASCADE");
                if ((flags & ForeignKeyFlags.DeleteCascade) == ForeignKeyFlags.DeleteCascade)
                    qb.Append(@"
                        ON DELETE  CASCADE");

                cmd.CommandText = qb;
                s_log.Debug(cmd.CommandText);
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    // Only two server errors are turned into NotCreated: an unsupported feature
                    // and a missing unique or primary key on the target columns. Any other error
                    // is thrown on.
                    if (e.ErrorCode == -2000)
                    {
                        if (e.Message.Contains(";7 ") || e.Message.Contains("feature not supported"))
                        {
                            s_log.WarnFormat("Add foreign-key {0}({1})->{2}({3}):\r\n   {4}", fromTable, columns, toTable, toSpec,
                                    e.Message);
                            return Result.NotCreated;
                        }
                        // Cannot create foreign key constraint because there is no matching unique or primary key for this column list.
                        if (e.Message.Contains(";365 ") || e.Message.Contains("no matching unique or primary key for this column list"))
                        {
                            s_log.WarnFormat("Add foreign-key {0}({1})->{2}({3}):\r\n   {4}", fromTable, columns, toTable, toSpec,
                                    e.Message);
                            return Result.NotCreated;
                        }
                    }
                    throw;
                }
                // Whether NotCreated, Created or ExistsAndUpdated, the return leaves the caller to
                // decide how to treat a key that could not be made.
                return exists ? Result.ExistsAndUpdated : Result.Created;
            }
            // A removal request drops the matched constraint by the name read from the catalog,
            // not by the generated name.
            if (foundConstraint != null && flags == (ForeignKeyFlags) (-1))
            {
                qb.Clear();
                qb.Append(@"ALTER /*{schema:EXTRA}*/ TABLE ", qb.AsIdentifier(fromTable), " DROP CONSTRAINT ", qb.AsIdentifier(foundConstraint));
                cmd.CommandText = qb;
                s_log.Debug(cmd.CommandText);
                cmd.ExecuteNonQuery();
                return Result.Deleted;
            }
            // Exists covers both an unchanged key and a removal request for a key that was not
            // found.
            return Result.Exists;
        }

        /// <summary>
        /// Ensures an index or primary key over keyColumns exists with the requested Unique or
        /// PrimaryKey flags; flags equal to -1 drops a matching index.
        /// </summary>
        public override DbTool.Result AddUpdateIndex(string tableName, IndexFlags flags, string[] keyColumns, string[] includeColumns)
        {
            string columns = String.Join(",", keyColumns);
            string newIndexName;
            if ((flags & IndexFlags.PrimaryKey) != 0)
            {
                // A table has at most one primary key, so it is named PK_<table>; include columns
                // are rejected, and Unique is added so the flags match what is read back for a
                // primary key.
                newIndexName = "PK_" + tableName;
                if (includeColumns != null && includeColumns.Length != 0)
                    throw new ArgumentException("Primary keys cannot have include columns", "includeColumns");
                flags |= IndexFlags.Unique;
            }
            else
            {
                // For example, table ORDERS with keys A,B gives IX_ORDERS:A,B.
                newIndexName = "IX_" + tableName + ":" + columns;
                // A long name is cut to 55 characters and then gains # and 8 hex CRC digits,
                // giving exactly 55 + 1 + 8 = 64 characters.
                if (newIndexName.Length > 64)
                {
                    Utilities.Crc32 crc32 = new Utilities.Crc32();
                    crc32.Process(columns.ToLower());
                    newIndexName = String.Format("{0}#{1:X8}", newIndexName.Substring(0, 55), crc32.crc);
                }
            }



            DbQueryBuilder qb = GetQueryBuilder(false);
            // Each key must also sit at its position (POSITION = i + 1), so an index on (B,A) does
            // not match a request for (A,B), and any extra column pushes key_match to a million or
            // more.
            qb.Append(@"
                SELECT i.INDEX_NAME, i.CONSTRAINT
                    , SUM( CASE");
            for (int i = 0; i < keyColumns.Length; i++)
            {
                qb.Append(@"
                        WHEN ic.COLUMN_NAME = ", qb.AsString(keyColumns[i]), " AND ic.POSITION = ", i + 1, " THEN 1");
            }
            qb.Append(@"
                        ELSE 1000000 END ) AS key_match
                FROM SYS.INDEXES i
                INNER JOIN SYS.INDEX_COLUMNS ic  ON  ic.SCHEMA_NAME = i.SCHEMA_NAME  AND  ic.TABLE_NAME = i.TABLE_NAME  AND  ic.INDEX_NAME = i.INDEX_NAME
                WHERE i.SCHEMA_NAME = CURRENT_SCHEMA  AND  i.TABLE_NAME = ", qb.AsString(tableName),
                        @"
                GROUP BY i.INDEX_NAME, i.CONSTRAINT");

            DbCommand cmd = DbConnection.CreateCommand();
            cmd.CommandText = qb;

            string currentIndexName = null;
            IndexFlags foundFlags = 0;
            using (DbDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    // The loop keeps the first match whose flags already equal the request, or any
                    // match when removing; otherwise it ends with the last matching index.
                    if (Convert.ToInt32(dr["key_match"]) == keyColumns.Length)
                    {
                        currentIndexName = Convert.ToString(dr["INDEX_NAME"]);
                        string constraint = Convert.ToString(dr["CONSTRAINT"]);
                        foundFlags = 0;
                        if (constraint.IndexOf("UNIQUE", StringComparison.InvariantCulture) >= 0)
                            foundFlags |= IndexFlags.Unique;
                        if (constraint.IndexOf("PRIMARY KEY", StringComparison.InvariantCulture) >= 0)
                            foundFlags |= IndexFlags.PrimaryKey | IndexFlags.Unique;
                        if (foundFlags == flags)
                            break;
                        if (flags == (IndexFlags)(-1))
                            break;
                    }
                }
            }
            // Created is the default result; it turns into ExistsAndUpdated as soon as a matching
            // index with different flags is found.
            Result result = Result.Created;
            if (!String.IsNullOrEmpty(currentIndexName))
            {
                if (foundFlags == flags)
                {
                    // With equal flags only the name can differ, and a case-sensitive mismatch
                    // renames the index to the generated name instead of rebuilding it.
                    if (String.CompareOrdinal(currentIndexName, newIndexName) != 0)
                    {
                        qb.Clear();
                        qb.Append(@"RENAME INDEX ", qb.AsIdentifier(currentIndexName),
                                " TO ", qb.AsIdentifier(newIndexName));
                        cmd.CommandText = qb;
                        s_log.Debug(cmd.CommandText);
                        cmd.ExecuteNonQuery();
                        return Result.ExistsAndUpdated;
                    }
                    return Result.Exists;
                }
                result = Result.ExistsAndUpdated;
            }
            // Unique and primary-key indexes are backed by constraints and must be dropped through
            // ALTER TABLE, while a plain index is dropped with DROP INDEX.
            if ((foundFlags & (IndexFlags.Unique | IndexFlags.PrimaryKey)) != 0)
            {
                qb.Clear();
                qb.Append(@"ALTER /*{schema:EXTRA}*/ TABLE ", qb.AsIdentifier(tableName), " DROP CONSTRAINT ", qb.AsIdentifier(currentIndexName));
                cmd.CommandText = qb;
                s_log.Debug(cmd.CommandText);
                cmd.ExecuteNonQuery();
            }
            else if (!String.IsNullOrEmpty(currentIndexName))
            {
                qb.Clear();
                qb.Append(@"DROP INDEX ", qb.AsIdentifier(currentIndexName));
                cmd.CommandText = qb;
                s_log.Debug(cmd.CommandText);
                cmd.ExecuteNonQuery();
            }
            // After a drop, the index is rebuilt with the requested flags unless the request was a
            // removal.
            if (flags != (IndexFlags) (-1))
            {
                if ((flags & IndexFlags.PrimaryKey) != 0)
                {
                    qb.Clear();
                    // A primary key is added as a table constraint named PK_<table> rather than
                    // through CREATE INDEX.
                    qb.Append(@"ALTER /*{schema:EXTRA}*/ TABLE ", qb.AsIdentifier(tableName), " ADD CONSTRAINT ", qb.AsIdentifier(newIndexName), " PRIMARY KEY ( ");
                    string c = null;
                    foreach (string column in keyColumns)
                    {
                        qb.Append(c, qb.AsIdentifier(column));
                        c = ", ";
                    }
                    qb.Append(" )");
                }
                else
                {
                    // unique stays null for a plain index, so only CREATE INDEX is written.
                    string unique = ((flags & IndexFlags.Unique) != 0) ? " UNIQUE" : null;
                    qb.Clear();
                    qb.Append(@"CREATE", unique, " INDEX ", qb.AsIdentifier(newIndexName), " ON ", qb.AsIdentifier(tableName), " ( ");
                    string c = "";
                    foreach (string column in keyColumns)
                    {
                        qb.Append(c, qb.AsIdentifier(column));
                        c = ", ";
                    }
                    qb.Append(" )");
                }

                cmd.CommandText = qb;
                s_log.Debug(cmd.CommandText);
                cmd.ExecuteNonQuery();
            }
            return result;
        }

        /// <summary>
        /// Creates the schema named in dbSchema when SYS.SCHEMAS has no row for it, and otherwise
        /// returns Exists without further checks.
        /// </summary>
        public override DbTool.Result CreateUpdateDatabaseAndSchema(DatabaseSchema dbSchema, DatabaseSchema refDbSchema)
        {
            s_log.DebugFormat("CreateUpdateDatabaseAndSchema -- Trying to create database/schema {0}.", dbSchema);
            DbQueryBuilder qb = GetQueryBuilder(false);
            qb.Append("SELECT SCHEMA_NAME FROM SYS.SCHEMAS WHERE SCHEMA_NAME = ", qb.AsString((string)dbSchema.SchemaName));
            DbCommand cmd = DbConnection.CreateCommand();
            cmd.CommandText = qb;
            // ExecuteScalar returns no value when no row matches, so its text is empty and the
            // schema gets created.
            if (!String.IsNullOrEmpty(Convert.ToString(cmd.ExecuteScalar())))
            {
                return Result.Exists;
            }
            qb.Clear();
            qb.Append("CREATE SCHEMA ", qb.AsIdentifier((string)dbSchema.SchemaName));
            cmd.CommandText = qb;
            s_log.Debug(cmd.CommandText);
            cmd.ExecuteNonQuery();
            return Result.Created;
        }

        /// <summary>
        /// Creates or updates one table described by tableDefType, limited to the parts selected in
        /// tableParts, and returns a single Result for the whole table.
        /// </summary>
        public override DbTool.Result CreateUpdateTableNotInTransaction(Type tableDefType, DbTool.TableParts tableParts)
        {
            TableDefXml tdx = DbmTool.GetTableDef(tableDefType, TableDefLayout.Full);
            // The table counts as existing when the HANA table-info query returns at least one
            // row.
            DbQueryBuilder qb = ((HanaQueryFactory)GetQueryFactory()).GetTableInfo(tdx.Name);
            string sql = qb;
            DbCommand cmd = DbConnection.CreateCommand();
            cmd.CommandText = sql;
            bool recordExists;
            using (DbDataReader rdr = cmd.ExecuteReader())
            {
                recordExists = rdr.Read();
            }

            Result result;
            // With Fields selected, the table is created or its columns are brought in line;
            // without it, only existence is reported.
            if ((tableParts & DbTool.TableParts.Fields) != 0)
            {
                if (!recordExists)
                {
                    qb.Clear();
                    qb.Append(@"
                    CREATE /*{schema:EXTRA}*/ COLUMN TABLE ", qb.AsIdentifier(tdx.Name), @" (
                        ");
                    // Primary-key columns are collected in definition order and written as one
                    // PRIMARY KEY clause after all the columns.
                    List<string> primarkeys = new List<string>();
                    string after = null;
                    foreach (ColumnDefXml colDef in tdx.ColumnDefs)
                    {
                        DbTypeDef def = new DbTypeDef(colDef);
                        string appendix = null;
                        // (CS_CHAR, CS_STRING, CS_ALPHANUM, CS_RAW)
                        switch (def.Type)
                        {
                            case DbType.Binary:
                                appendix = " CS_RAW";
                                break;
                            case DbType.AnsiString:
                            case DbType.String:
                                if (def.Length <= 0)
                                    appendix = " CS_STRING";
                                break;
                            default:
                                break;
                        }
                        // Each column gets its type, the same column-store suffix rule as in
                        // AddUpdateColumn, and an explicit NULL or NOT NULL taken from Nullable.
                        qb.Append(after, qb.AsIdentifier(colDef.Name), " ", qb.AsTypeDef(def), appendix, (colDef.Nullable ? " NULL" : " NOT NULL"));
                        if (!String.IsNullOrEmpty(colDef.Default))
                            qb.Append(" DEFAULT ", qb.AsType(colDef.Default, def.Type));
                        if (colDef.PrimaryKey)
                            primarkeys.Add(colDef.Name);
                        // The separator is null before the first column, so the list begins
                        // without a comma.
                        after = ",\r\n                        ";
                    }
                    if (primarkeys.Count > 0)
                    {
                        qb.Append(",\r\n                        PRIMARY KEY ( ");
                        after = null;
                        foreach (string key in primarkeys)
                        {
                            qb.Append(after, qb.AsIdentifier(key));
                            after = ", ";
                        }
                        qb.Append(" )");
                    }
                    qb.Append(@"
                    )");
                    cmd.CommandText = qb;
                    s_log.Debug(cmd.CommandText);
                    cmd.ExecuteNonQuery();
                    result = Result.Created;
                }
                else
                {
                    result = Result.Exists;
                    // For an existing table each column goes through AddUpdateColumn, and any
                    // answer other than Exists marks the table as ExistsAndUpdated.
                    foreach (ColumnDefXml colDef in tdx.ColumnDefs)
                    {
                        DbTypeDef def = new DbTypeDef(colDef);
                        // An unspecified nullability counts as NotNull here, because Nullable is
                        // used only when NullableSpecified is also set.
                        ColumnFlags flags = (colDef.NullableSpecified && colDef.Nullable ? ColumnFlags.Nullable : ColumnFlags.NotNull) |
                                (colDef.PrimaryKeySpecified && colDef.PrimaryKey ? ColumnFlags.PrimaryKey : 0) |
                                (colDef.IdentitySpecified && colDef.Identity ? ColumnFlags.Identity : 0);
                        // A missing default becomes an empty string, so AddUpdateColumn does not
                        // adopt the stored default and drops it from any ALTER it issues.
                        string defaultValue = colDef.Default == null ? "" : qb.AsType(colDef.Default, def.Type);
                        if (AddUpdateColumn(tdx.Name, colDef.Name, def, flags, defaultValue) != Result.Exists)
                            result = Result.ExistsAndUpdated;
                    }
                }
                // Process the identity fields. Should be only one, but loop is loop
                foreach (ColumnDefXml colDef in tdx.ColumnDefs)
                {
                    // An identity column gets a sequence named <table>_S that resets to
                    // MAX(column)+1, or to 1 on an empty table. Only the first identity column is
                    // used, and a changed sequence never downgrades a Created result.
                    if (colDef.Identity)
                    {
                        // AddUpdateSequence compares the reset query as exact text, so any change
                        // to this generated query causes an ALTER SEQUENCE.
                        if (AddUpdateSequence(tdx.Name + "_S", "SELECT IFNULL( MAX( " + qb.AsIdentifier(colDef.Name) + " ) + 1, 1 ) FROM " + qb.AsIdentifier(tdx.Name), null) != Result.Exists && result != Result.Created)
                            result = Result.ExistsAndUpdated;
                        break;
                    }
                }
            }
            else
            {
                // Without Fields, a missing table reports DoesNotExist, which also skips the index
                // and foreign-key steps below.
                result = recordExists ? Result.Exists : Result.DoesNotExist;
            }
            // Optimize speed to create/check Indexes and FKs. Most of the cases, they already exist.
            if (result != Result.DoesNotExist)
            {
                // Indexes run only when selected and when the definition lists at least one.
                if ((tableParts & DbTool.TableParts.Indices) != 0 && tdx.Indices != null && tdx.Indices.Count > 0)
                {
                    foreach (IndexDefXml indexDef in tdx.Indices)
                    {
                        // Only Unique is taken from the definition; the primary key comes from the
                        // table definition instead of from this list.
                        IndexFlags flags = (indexDef.UniqueSpecified && indexDef.Unique) ? IndexFlags.Unique : 0;
                        string[] keyColumns = new string[indexDef.Columns.Count];
                        for (int i = 0; i < indexDef.Columns.Count; i++)
                        {
                            keyColumns[i] = indexDef.Columns[i].Name;
                        }
                        string[] includeColumns = new string[indexDef.IncludeColumns.Count];
                        for (int i = 0; i < indexDef.IncludeColumns.Count; i++)
                        {
                            includeColumns[i] = indexDef.IncludeColumns[i].Name;
                        }

                        if (AddUpdateIndex(tdx.Name, flags, keyColumns, includeColumns) != Result.Exists && result != 0)
                            result = Result.ExistsAndUpdated;
                    }
                }

                if ((tableParts & DbTool.TableParts.ForeignKeys) != 0 && tdx.ForeignKeys != null && tdx.ForeignKeys.Count > 0)
                {
                    foreach (ForeignKeyDefXml foreignKeyDef in tdx.ForeignKeys)
                    {
                        // Each foreign-key column entry gives one From/To pair, so the two arrays
                        // always have the same length.
                        string[] fromColumns = new string[foreignKeyDef.Columns.Count];
                        string[] toColumns = new string[foreignKeyDef.Columns.Count];
                        for (int i = 0; i < foreignKeyDef.Columns.Count; i++)
                        {
                            fromColumns[i] = foreignKeyDef.Columns[i].From;
                            toColumns[i] = foreignKeyDef.Columns[i].To;
                        }
                        // The definition's flags go through unchanged, so a flags value of -1
                        // there removes the key.
                        if (AddUpdateForeignKey(foreignKeyDef.Flags, tdx.Name, fromColumns, foreignKeyDef.ReferencedTable, toColumns) != Result.Exists
                                && result != 0)
                            result = Result.ExistsAndUpdated;
                    }
                }
            }
            s_log.DebugFormat("{0} -> {1}", qb.AsIdentifier(tdx.Name), result);
            return result;
        }

        /// <summary>
        /// Drops and recreates the type whenever it exists, so an existing type reports
        /// ExistsAndUpdated even when its definition is unchanged.
        /// </summary>
        public override DbTool.Result CreateUpdateType(string typeName, string definition)
        {
            DbQueryBuilder qb = ((HanaQueryFactory)GetQueryFactory()).GetUserTypeInfo(typeName);
            string sql = qb;
            DbCommand cmd = DbConnection.CreateCommand();
            cmd.CommandText = sql;
            bool recordExists;
            using (DbDataReader rdr = cmd.ExecuteReader())
            {
                recordExists = rdr.Read();
            }

            DbTool.Result result;
            if (recordExists)
            {
                qb.Clear();
                qb.Append(@"DROP TYPE ", qb.AsIdentifier(typeName));
                cmd.CommandText = qb;
                s_log.Debug(cmd.CommandText);
                cmd.ExecuteNonQuery();
                result = Result.ExistsAndUpdated;
            }
            else
            {
                result = Result.Created;
            }
            qb.Clear();
            // definition is appended as given after AS.
            qb.Append(@"CREATE TYPE ", qb.AsIdentifier(typeName), " AS ", definition);
            cmd.CommandText = qb;
            s_log.Debug(cmd.CommandText);
            cmd.ExecuteNonQuery();
            return result;
        }

        /// <summary>
        /// Like CreateUpdateType, drops an existing view and creates it again, with no comparison
        /// of the old definition.
        /// </summary>
        public override DbTool.Result CreateUpdateView(string viewName, string definition)
        {
            DbQueryBuilder qb = ((HanaQueryFactory)GetQueryFactory()).GetViewInfo(viewName);
            string sql = qb;
            DbCommand cmd = DbConnection.CreateCommand();
            cmd.CommandText = sql;
            bool recordExists;
            using (DbDataReader rdr = cmd.ExecuteReader())
            {
                recordExists = rdr.Read();
            }

            DbTool.Result result;
            if (recordExists)
            {
                qb.Clear();
                qb.Append(@"DROP VIEW ", qb.AsIdentifier(viewName));
                cmd.CommandText = qb;
                s_log.Debug(cmd.CommandText);
                cmd.ExecuteNonQuery();
                result = Result.ExistsAndUpdated;
            }
            else
            {
                result = Result.Created;
            }
            qb.Clear();
            // The view text starts on a new line after AS and is appended without change.
            qb.Append(@"CREATE VIEW ", qb.AsIdentifier(viewName), " AS\r\n", definition);
            cmd.CommandText = qb;
            s_log.Debug(cmd.CommandText);
            cmd.ExecuteNonQuery();
            return result;
        }

        /// <summary>
        /// Gets a new query builder.
        /// </summary>
        /// <param name="useDateTimeMilliSec">If set to <c>true</c> then the query supports mili seconds.
        /// In normal cases, the Hana SQL will <b>not</b> support the DateTime that has MilliSeconds
        /// and will raise error [rdbms] 266-numeric value out of range</param>
        /// <returns>
        /// A new query builder.
        /// </returns>
        [DebuggerStepThrough]
        public override DbQueryBuilder GetQueryBuilder(bool useDateTimeMilliSec = false)
        {
            // Each call returns a new HanaQueryBuilder; the methods above then clear and reuse
            // that one builder for every statement they run.
            return new HanaQueryBuilder(this, useDateTimeMilliSec);
        }

        [DebuggerStepThrough]
        public override DbQueryFactory GetQueryFactory()
        {
            // Callers cast this result to HanaQueryFactory for the HANA catalog queries, which
            // works because this override always creates one.
            return new HanaQueryFactory(this);
        }

        /// <summary>
        /// Creates a sequence or changes its reset query; startWith is used only on creation, and a
        /// null resetByQuery leaves an existing sequence untouched.
        /// </summary>
        public DbTool.Result AddUpdateSequence(string sequenceName, string resetByQuery, int? startWith)
        {
            DbCommand cmd = DbConnection.CreateCommand();
            DbQueryBuilder qb = GetQueryBuilder();
            // The lookup text is set straight on the command and only uses the builder for
            // quoting, so the builder is still empty when CREATE or ALTER is appended to it.
            cmd.CommandText =
                @"SELECT SEQUENCE_NAME, RESET_BY_QUERY
                FROM SEQUENCES
                WHERE SCHEMA_NAME = CURRENT_SCHEMA
                AND SEQUENCE_NAME = " + qb.AsString(sequenceName);
            string existingName = null;
            string existingQuery = null;
            using (DbDataReader dr = cmd.ExecuteReader())
            {
                if (dr.Read())
                {
                    existingName = Convert.ToString(dr["SEQUENCE_NAME"]);
                    existingQuery = Convert.ToString(dr["RESET_BY_QUERY"]);
                }
            }
            // An empty name means no row was found, so the sequence is created with the optional
            // START WITH and RESET BY clauses.
            if (String.IsNullOrEmpty(existingName))
            {
                qb.Append("CREATE SEQUENCE " + qb.AsIdentifier(sequenceName));
                if (startWith.HasValue)
                {
                    qb.Append(" START WITH ", qb.AsOwnType(startWith.Value));
                }
                if (!String.IsNullOrEmpty(resetByQuery))
                {
                    qb.Append(" RESET BY ", resetByQuery);
                }
                cmd.CommandText = qb;
                s_log.Debug(cmd.CommandText);
                cmd.ExecuteNonQuery();
                return Result.Created;
            }
            // Reset queries are compared by exact ordinal text; an identical query returns Exists.
            if (resetByQuery == null || String.CompareOrdinal(existingQuery, resetByQuery) == 0)
            {
                return Result.Exists;
            }
            // Only the reset query is changed; the sequence's current start value is not part of
            // the ALTER.
            qb.Append("ALTER SEQUENCE " + qb.AsIdentifier(sequenceName));
            if (!String.IsNullOrEmpty(resetByQuery))
            {
                qb.Append(" RESET BY ", resetByQuery);
            }
            cmd.CommandText = qb;
            s_log.Debug(cmd.CommandText);
            cmd.ExecuteNonQuery();
            return Result.ExistsAndUpdated;
        }

        public override DbDataAdapter GetDbDataAdapter()
        {
            // Returns a new ODBC adapter with no commands set; the caller assigns its select and
            // update commands.
            return new OdbcDataAdapter();
        }
    }
}
