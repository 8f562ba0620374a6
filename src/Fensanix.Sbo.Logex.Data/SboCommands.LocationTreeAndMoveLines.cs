/*
 * Builds SQL text for several unrelated warehouse operations on the shared SboCommands partial
 * class: listing a location subtree, clearing full-pallet flags, linking a pick list line to a
 * move line, copying a move line with a new quantity, reading the highest line number of a
 * document, and recomputing a wave's due date and priority from its pick lists. Each method only
 * assembles and returns a string, and the caller runs it. Literal values always pass through
 * SqlCommandHelper.FormatAndEscapeColumnValue with the given culture, and identifiers through the
 * escape helpers. Methods that take a DbTool use its dialect-aware query builder, which supplies
 * HANA handling and the WITH_NOLOCK hint. The others use a plain StringBuilder. The MIN values
 * returned by GetQueryGetWaveDataFromPickLists have the same shape as the minDate and minPriority
 * inputs of GetQueryUpdateWaveFromPickLists.
 */
namespace Fensanix.Sbo.Logex.Data
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using Fensanix.Foundation.Data.DbClient;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.Data.SqlClient;

    /// <summary>
    /// Class for constructing commands of database instance
    /// </summary>
    public static partial class SboCommands
    {
        #region Data synchronization

        /// <summary>
        /// Gets the query string which returns the specified location under the parent location.
        /// </summary>
        /// <param name="locationCode">The code of the location.</param>
        /// <param name="parentCode">The parent code of the location.</param>
        /// <param name="dbCultureInfo"></param>
        /// <param name="preQueryForHana"></param>
        /// <param name="dbTool"></param>
        /// <returns>
        /// A string containing the query.
        /// </returns>
        internal static string GetAllLocationUnderLocation(string locationCode, string parentCode, out string preQueryForHana, CultureInfo dbCultureInfo, DbTool dbTool)
        {
            // The server type picks one of two query shapes. On HANA the method yields two
            // statements: a procedure call returned through preQueryForHana, and a SELECT that
            // only reads the TMP_GetLocationTree table. The caller must run the pre-query first.
            // On HANA only parentCode is sent to the procedure, and locationCode and dbCultureInfo
            // are not used.
            bool hanaDb = dbTool.DbServerType == DbServerType.HANA;
            // The out value stays null for every non-HANA server, so a caller can test it to
            // decide whether a second statement has to run before the returned query.
            preQueryForHana = null;
            DbQueryBuilder sqlCommand = dbTool.GetQueryBuilder();
            if (hanaDb)
            {
                // This procedure exists in HANA database.
                sqlCommand.Append($"CALL {sqlCommand.AsIdentifier("TORDENIA_SP_GetLocationTreeInTmp")}( {sqlCommand.AsString(parentCode)} )");
                // The CALL text is captured here because the builder is replaced on the next line.
                preQueryForHana = sqlCommand.ToString();

                // A fresh builder keeps the CALL statement out of the returned SELECT text.
                sqlCommand = dbTool.GetQueryBuilder();
                sqlCommand.Append($"SELECT * FROM {sqlCommand.AsIdentifier("TMP_GetLocationTree")}");
            }
            else
            {
                // Any server that is not HANA gets a recursive common table expression named
                // Locations. It is written as WITH without RECURSIVE, the form SQL Server accepts.
                // Its columns are ParentCode, Code, Name and a computed Level.
                sqlCommand.Append("WITH  ");
                sqlCommand.Append(SqlCommandHelper.EscapeTableName("Locations"));
                sqlCommand.Append("( ");
                sqlCommand.Append(SqlCommandHelper.EscapeColumnName("ParentCode"));
                sqlCommand.Append(", ");
                sqlCommand.Append(SqlCommandHelper.EscapeColumnName("Code"));
                sqlCommand.Append(", ");
                sqlCommand.Append(SqlCommandHelper.EscapeColumnName("Name"));
                sqlCommand.Append(", ");
                sqlCommand.Append(SqlCommandHelper.EscapeColumnName("Level"));
                sqlCommand.Append(" ) AS ");
                // The anchor part selects every TORDENIA_OSEL row whose ParentCode equals the
                // parent of locationCode, which means the location itself and all its siblings, at
                // Level 0. For example, if A has children B and C and locationCode is B, the
                // anchor returns both B and C.
                sqlCommand.Append("( SELECT ");
                SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_OSEL", "ParentCode");
                sqlCommand.Append(", ");
                SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_OSEL", "Code");
                sqlCommand.Append(", ");
                SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_OSEL", "Name");
                sqlCommand.Append(", 0 AS ");
                sqlCommand.Append(SqlCommandHelper.EscapeColumnName("Level"));
                sqlCommand.Append(" FROM ");
                sqlCommand.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
                sqlCommand.Append(" WHERE ");
                SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_OSEL", "ParentCode");
                // If locationCode does not exist, the subquery is empty and the whole result is
                // empty. If the location's ParentCode is NULL, the IN test never matches, so the
                // result is also empty.
                sqlCommand.Append(" IN (");
                sqlCommand.Append("SELECT ");
                // The subquery column is aliased to its own name so the IN list compares against a
                // single named ParentCode column.
                SqlCommandHelper.AddTableColumnNameWithAs(sqlCommand, "TORDENIA_OSEL", "ParentCode", "ParentCode");
                sqlCommand.Append(" FROM ");
                sqlCommand.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
                sqlCommand.Append(" WHERE ");
                SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_OSEL", "Code");
                sqlCommand.Append(" = ");
                sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, dbCultureInfo));
                sqlCommand.Append(" )");
                // The recursive part joins each row found so far (alias Parent) to the OSEL rows
                // whose ParentCode equals its Code (alias Child), adding 1 to Level. Continuing
                // the example, the children of B and C come out at Level 1 and their children at
                // Level 2. A cycle in the parent links does not end on its own, and SQL Server
                // stops it with an error at its default limit of 100 levels.
                sqlCommand.Append(" UNION ALL SELECT ");
                SqlCommandHelper.AddTableColumnName(sqlCommand, "Child", "ParentCode");
                sqlCommand.Append(", ");
                SqlCommandHelper.AddTableColumnName(sqlCommand, "Child", "Code");
                sqlCommand.Append(", ");
                SqlCommandHelper.AddTableColumnName(sqlCommand, "Child", "Name");
                sqlCommand.Append(", ");
                sqlCommand.Append(SqlCommandHelper.EscapeColumnName("Level"));
                sqlCommand.Append(" + 1 FROM ");
                sqlCommand.Append(SqlCommandHelper.EscapeTableName("Locations"));
                sqlCommand.Append(" ");
                sqlCommand.Append(SqlCommandHelper.EscapeTableName("Parent"));
                sqlCommand.Append(" INNER JOIN ");
                sqlCommand.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
                sqlCommand.Append(" ");
                sqlCommand.Append(SqlCommandHelper.EscapeTableName("Child"));
                sqlCommand.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(sqlCommand, "Parent", "Code");
                sqlCommand.Append(" = ");
                SqlCommandHelper.AddTableColumnName(sqlCommand, "Child", "ParentCode");
                // The outer SELECT returns all collected rows with no ORDER BY, so rows are not
                // guaranteed to be sorted by Level.
                sqlCommand.Append(" ) SELECT * FROM ");

                sqlCommand.Append(SqlCommandHelper.EscapeTableName("Locations"));
            }

            return sqlCommand.ToString();
        }

        #endregion

        #region Measurement unit IDs

        /// <summary>
        /// Gets the SQL query for updating the full pallet flag on the selected logistic units to N
        /// </summary>
        /// <param name="listOfLUIDs">List of LUIDs for which the are toggled.</param>
        /// <param name="cultureDatabase"></param>
        /// <returns>
        /// A string containing the query.
        /// </returns>
        internal static string GetQueryUpdateFullPalletFlag(Collection<int> listOfLUIDs, CultureInfo cultureDatabase)
        {
            // A plain StringBuilder is used here, so the text is the same for every server type.
            StringBuilder sqlCommand = new StringBuilder();

            sqlCommand.AppendFormat(CultureInfo.InvariantCulture, "UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            sqlCommand.Append(" SET ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_LUID", "IsFullPallet");
            sqlCommand.Append(" = ");
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue("N", cultureDatabase));
            sqlCommand.Append(", ");
            // Each updated row also gets its Version raised by one in the same statement.
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_LUID", "Version");
            sqlCommand.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_LUID", "Version");
            sqlCommand.Append(" + 1 ");

            sqlCommand.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_LUID", "InternalKey");
            sqlCommand.Append(" IN ( ");
            // The first flag puts a comma before every key except the first. For keys 4, 7 and 9
            // the list becomes "IN ( 4, 7, 9 )", with each value formatted by
            // FormatAndEscapeColumnValue. An empty collection leaves the parentheses empty, so
            // callers must pass at least one key. Duplicate keys only repeat an entry in the list.
            bool first = true;
            foreach (int id in listOfLUIDs)
            {
                if (!first)
                {
                    sqlCommand.Append(", ");
                }

                first = false;
                sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(id, cultureDatabase));
            }

            sqlCommand.Append(" ) ");

            // Only rows whose flag is currently Y are touched, so rows that are already N keep
            // their Version unchanged.
            sqlCommand.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_LUID", "IsFullPallet");
            sqlCommand.Append(" = ");
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));

            return sqlCommand.ToString();
        }
        #endregion

        #region Semifinished products

        /// <summary>
        /// Gets the query insert into pick list last move.
        /// </summary>
        /// <param name="userSign">The user sign.</param>
        /// <param name="pickListDocEntry">The pick list doc entry.</param>
        /// <param name="pickListLineNum">The pick list line num.</param>
        /// <param name="moveDocEntry">The move doc entry.</param>
        /// <param name="moveLineNum">The move line num.</param>
        /// <param name="quantity">The value of the quantity.</param>
        /// <param name="cultureDatabase"></param>
        /// <returns>String with insert query.</returns>
        internal static string GetQueryInsertLinkPickListLastMove(int userSign, int pickListDocEntry, int pickListLineNum, int moveDocEntry, int moveLineNum, double quantity, CultureInfo cultureDatabase)
        {
            // Formats the insert query
            StringBuilder sqlCommand = new StringBuilder();

            // The timestamp is read from the local clock of the machine running this code, not
            // from the database. It is read once, so CreateDate/CreateTime and
            // UpdateDate/UpdateTime below get identical values.
            DateTime dbServerTime = DateTime.Now;

            sqlCommand.AppendFormat(CultureInfo.InvariantCulture, "INSERT INTO {0} (", SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"));
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_LPLM", "UserSign");
            sqlCommand.Append(" , ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_LPLM", "Version");
            sqlCommand.Append(" , ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_LPLM", "Canceled");
            sqlCommand.Append(" , ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_LPLM", "CreateDate");
            sqlCommand.Append(" , ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_LPLM", "CreateTime");
            sqlCommand.Append(" , ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_LPLM", "UpdateDate");
            sqlCommand.Append(" , ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_LPLM", "UpdateTime");
            sqlCommand.Append(" , ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_LPLM", "PickListDocEntry");
            sqlCommand.Append(" , ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_LPLM", "PickListLineNum");
            sqlCommand.Append(" , ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_LPLM", "MoveDocEntry");
            sqlCommand.Append(" , ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_LPLM", "MoveLineNum");
            sqlCommand.Append(" , ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_LPLM", "Quantity");
            sqlCommand.Append(" ) VALUES ( ");
            // The values must stay in the same order as the column list above. The new row starts
            // with Version 1 and Canceled set to N.
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(userSign, cultureDatabase));
            sqlCommand.Append(" , ");
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(1, cultureDatabase));
            sqlCommand.Append(" , ");
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue("N", cultureDatabase));
            sqlCommand.Append(" , ");
            // The SboHelper conversions turn the DateTime into the separate date and time values
            // stored in the Create and Update columns.
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SboHelper.ConvertDateToSboDate(dbServerTime), cultureDatabase));
            sqlCommand.Append(" , ");
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SboHelper.ConvertTimeToSboTime(dbServerTime), cultureDatabase));
            sqlCommand.Append(" , ");
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SboHelper.ConvertDateToSboDate(dbServerTime), cultureDatabase));
            sqlCommand.Append(" , ");
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SboHelper.ConvertTimeToSboTime(dbServerTime), cultureDatabase));
            sqlCommand.Append(" , ");
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, cultureDatabase));
            sqlCommand.Append(" , ");
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListLineNum, cultureDatabase));
            sqlCommand.Append(" , ");
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(moveDocEntry, cultureDatabase));
            sqlCommand.Append(" , ");
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(moveLineNum, cultureDatabase));
            sqlCommand.Append(" , ");
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(quantity, cultureDatabase));
            sqlCommand.Append(" ) ");

            return sqlCommand.ToString();
        }

        #endregion

        #region Logistics BadCode: Incorrect release

        /// <summary>
        /// Gets the query that inserts into the Fensanix move line the new line with new quantity.
        /// </summary>
        /// <param name="moveDocEntry">The move doc entry.</param>
        /// <param name="moveLineNum">The move line num.</param>
        /// <param name="newMoveLineNum">The new move line num.</param>
        /// <param name="quantity">The new quantity.</param>
        /// <param name="cultureDatabase"></param>
        /// <param name="dbTool"></param>
        /// <returns>The query.</returns>
        internal static string GetQueryInsertMoveLineNewQuantity(int moveDocEntry, int moveLineNum, int newMoveLineNum, double quantity, CultureInfo cultureDatabase, DbTool dbTool)
        {
            // Builds an INSERT ... SELECT that copies the existing line (moveDocEntry,
            // moveLineNum) of TORDENIA_MVLI into a new line of the same document. LineNum is
            // replaced with newMoveLineNum, both OpenQty and Quantity are set to quantity, and
            // Version is reset to 1. Every other column is copied from the source row. If no
            // source row matches, zero rows are inserted. The caller must supply a newMoveLineNum
            // that is not already used in the document, for example one above the result of
            // GetQueryGetMaxLineNum.
            DbQueryBuilder sqlCommand = dbTool.GetQueryBuilder();

            // Insert into the Fensanix move line
            sqlCommand.AppendFormat("INSERT INTO {0}", SqlCommandHelper.EscapeTableName("TORDENIA_MVLI"));
            sqlCommand.Append(" ( ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "DocEntry");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "LineNum");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "BaseType");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "BaseEntry");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "BaseLine");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "LineStatus");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "ItemCode");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "Dscription");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "OpenQty");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "Quantity");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "SrcStorLocCode");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "SrcQualityStatusCode");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "SrcLogUnitIdentKey");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "DestStorLocCode");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "DestQualityStatusCode");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "DestLogUnitIdentKey");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "Version");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "IsLogisticCarrier");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "Uom");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "QuantityPerUom");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "Uom2");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "QuantityUom2");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "OpenQtyUom2");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "ItemTransactionalInfoKey");
            sqlCommand.Append(" ) ");

            // The SELECT list must match the insert column list position by position. Literals
            // stand in for LineNum, OpenQty, Quantity and Version, and the remaining columns are
            // read from the source row.
            sqlCommand.Append(" SELECT ");
            // DocEntry is copied rather than passed in, but the WHERE filter makes it equal to
            // moveDocEntry.
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "DocEntry");
            sqlCommand.Append(", ");
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(newMoveLineNum, cultureDatabase));
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "BaseType");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "BaseEntry");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "BaseLine");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "LineStatus");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "ItemCode");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "Dscription");
            sqlCommand.Append(", ");
            // Writing the same quantity to OpenQty and Quantity makes the new line start fully
            // open. QuantityUom2 and OpenQtyUom2 are copied unchanged from the source line.
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(quantity, cultureDatabase));
            sqlCommand.Append(", ");
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(quantity, cultureDatabase));
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "SrcStorLocCode");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "SrcQualityStatusCode");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "SrcLogUnitIdentKey");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "DestStorLocCode");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "DestQualityStatusCode");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "DestLogUnitIdentKey");
            sqlCommand.Append(", ");
            // Version is filled with a fixed starting value of 1 for the new line.
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(1, cultureDatabase));
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "IsLogisticCarrier");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "Uom");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "QuantityPerUom");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "Uom2");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "QuantityUom2");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "OpenQtyUom2");
            sqlCommand.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "ItemTransactionalInfoKey");
            sqlCommand.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_MVLI"));
            // The builder supplies a dialect-specific lock hint that is placed after the source
            // table name.
            sqlCommand.Append(sqlCommand.WITH_NOLOCK);
            // DocEntry plus LineNum selects at most the one source line being copied.
            sqlCommand.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "DocEntry");
            sqlCommand.Append(" = ");
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(moveDocEntry, cultureDatabase));
            sqlCommand.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, "TORDENIA_MVLI", "LineNum");
            sqlCommand.Append(" = ");
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(moveLineNum, cultureDatabase));
            return sqlCommand.ToString();
        }

        #endregion

        #region Wave software

        /// <summary>
        /// Gets the query to obtain max line number of a UDT table based on the header doc entry
        /// </summary>
        /// <param name="tableName">The name of the table.</param>
        /// <param name="docEntry">The table header doc entry.</param>
        /// <param name="cultureDatabase"></param>
        /// <returns>The select query.</returns>
        internal static string GetQueryGetMaxLineNum(string tableName, int docEntry, CultureInfo cultureDatabase)
        {
            // The table name is a parameter, so this query works for any table that has LineNum
            // and DocEntry columns.
            StringBuilder sqlCommand = new StringBuilder();

            // MAX without GROUP BY always returns exactly one row. Its LineNum is NULL when the
            // document has no lines, so callers must handle a NULL result rather than an empty
            // one.
            sqlCommand.Append(" SELECT MAX(");
            SqlCommandHelper.AddTableColumnName(sqlCommand, tableName, "LineNum");
            sqlCommand.AppendFormat(CultureInfo.InvariantCulture, " ) AS {0}", SqlCommandHelper.EscapeColumnName("LineNum"));
            sqlCommand.AppendFormat(CultureInfo.InvariantCulture, " FROM {0}", SqlCommandHelper.EscapeTableName(tableName));
            sqlCommand.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sqlCommand, tableName, "DocEntry");
            sqlCommand.Append(" = ");
            sqlCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureDatabase));

            return sqlCommand.ToString();
        }
        #endregion

        #region PickListWaves

        /// <summary>
        /// Gets the query which returns wave fields based on the corresponding pick list rows
        /// </summary>
        /// <param name="docEntry">The wave document entry</param>
        /// <param name="dbTool">The database tool instance used for data access.</param>
        /// <returns>
        /// A query string which returns wave data based on the corresponding pick list rows
        /// </returns>
        internal static string GetQueryGetWaveDataFromPickLists(int docEntry, DbTool dbTool)
        {
            // Aggregates pick list headers that belong to one wave. The WHERE filter on WaveKey
            // plus GROUP BY WaveKey yields at most one row, holding the earliest DueDate and the
            // smallest Priority value among them. A wave with no pick lists produces no row at
            // all.
            DbQueryBuilder sqlCommand = dbTool.GetQueryBuilder();

            // The verbatim strings only add line breaks and indentation to the SQL text and do not
            // change its meaning.
            sqlCommand.AppendFormat(@"
    SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"));

            sqlCommand.AppendFormat(", MIN( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DueDate"), SqlCommandHelper.EscapeColumnName("DueDate"));
            sqlCommand.AppendFormat(", MIN( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "Priority"), SqlCommandHelper.EscapeColumnName("Priority"));

            sqlCommand.AppendFormat(@"
    FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            // The lock hint comes from the builder and is placed right after the FROM table,
            // before WHERE.
            sqlCommand.Append(sqlCommand.WITH_NOLOCK);

            // The culture for the literal comes from dbTool.CultureInfo instead of a separate
            // parameter.
            sqlCommand.AppendFormat(@"
    WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbTool.CultureInfo));

            sqlCommand.AppendFormat(@"
    GROUP BY {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"));

            return sqlCommand.ToString();
        }

        /// <summary>
        /// Gets the query which sets new wave fields based on the corresponding pick list rows
        /// </summary>
        /// <param name="docEntry">The wave document entry</param>
        /// <param name="minDate">The minimum date of pick lists</param>
        /// <param name="minPriority">The minimum priority of pick lists</param>
        /// <param name="dbTool">The database tool instance used for data access.</param>
        /// <returns>
        /// A query string which sets wave data based on the corresponding pick list rows
        /// </returns>
        internal static string GetQueryUpdateWaveFromPickLists(int docEntry, DateTime minDate, int minPriority, DbTool dbTool)
        {
            // Overwrites DueDate and Priority of the TORDENIA_WAVE row whose InternalKey equals
            // docEntry. This is the same number that the read query matches against
            // TORDENIA_PLHE.WaveKey. No other column, including any version column, is changed. If
            // no wave has that key, no row is updated.
            DbQueryBuilder sqlCommand = dbTool.GetQueryBuilder();

            sqlCommand.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_WAVE"));
            // The values are formatted with dbTool.CultureInfo, so the date literal follows the
            // database culture.
            sqlCommand.AppendFormat(@"
SET {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "DueDate"), SqlCommandHelper.FormatAndEscapeColumnValue(minDate, dbTool.CultureInfo));
            sqlCommand.AppendFormat(", {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "Priority"), SqlCommandHelper.FormatAndEscapeColumnValue(minPriority, dbTool.CultureInfo));
            sqlCommand.AppendFormat(@"
WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "InternalKey"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbTool.CultureInfo));

            return sqlCommand.ToString();
        }

        #endregion
    }
}
