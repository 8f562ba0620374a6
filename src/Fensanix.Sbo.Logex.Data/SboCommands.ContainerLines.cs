/*
 * Builds SQL query strings for pick-list headers, container lines and the move lines that link
 * them, combining escaped table and column names and formatted literal values into text. The
 * methods return the SQL and do not run it. Two of them use a DbTool query builder and its
 * culture. The others use a plain StringBuilder and a passed-in CultureInfo. GetAllContainerLines
 * does not build SQL itself: it picks one of two other builders based on the base type and returns
 * that builder's result.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns open pick lists in one of two status groups that send move lines to a
        /// destination unit also reached by move lines on the pick lists that match the wave and/or
        /// list filter. The result can include lists outside the filter, because the outer header
        /// select only shares destination units with the filtered lists.
        /// </summary>
        public static string GetAllPickListsForAllSSCCs(int? waveKey, int? pickListDocEntry, bool isPacked, DbTool dbTool)
        {
            // The builder's WITH_NOLOCK member is the table hint appended after several table
            // names below, and its ToString gives the finished SQL.
            var sbComplete = dbTool.GetQueryBuilder(false);

            sbComplete.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbComplete, "TORDENIA_PLHE", "DocEntry", "DocEntry");
            sbComplete.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbComplete, "TORDENIA_PLHE", "PickListStatus", "PickListStatus");
            sbComplete.Append(" FROM ");
            sbComplete.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            sbComplete.Append(sbComplete.WITH_NOLOCK);
            sbComplete.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sbComplete, "TORDENIA_PLHE", "DocStatus");
            sbComplete.Append(" = ");
            // The outer select only considers headers whose DocStatus equals the formatted literal
            // "O".
            sbComplete.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbTool.CultureInfo));
            sbComplete.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sbComplete, "TORDENIA_PLHE", "PickListStatus");

            // isPacked swaps the whole status set: true matches the three codes K, E and L, the
            // same set GetPickListsPackedForWave uses, and false matches the five codes N, R, I, P
            // and T. No status belongs to both sets.
            if (isPacked)
            {
                sbComplete.Append(" IN ( ");
                sbComplete.Append(SqlCommandHelper.FormatAndEscapeColumnValue('K', dbTool.CultureInfo));
                sbComplete.Append(", ");
                sbComplete.Append(SqlCommandHelper.FormatAndEscapeColumnValue('E', dbTool.CultureInfo));
                sbComplete.Append(", ");
                sbComplete.Append(SqlCommandHelper.FormatAndEscapeColumnValue('L', dbTool.CultureInfo));
                sbComplete.Append(") ");
            }
            else
            {
                sbComplete.Append(" IN ( ");
                sbComplete.Append(SqlCommandHelper.FormatAndEscapeColumnValue('N', dbTool.CultureInfo));
                sbComplete.Append(", ");
                sbComplete.Append(SqlCommandHelper.FormatAndEscapeColumnValue('R', dbTool.CultureInfo));
                sbComplete.Append(", ");
                sbComplete.Append(SqlCommandHelper.FormatAndEscapeColumnValue('I', dbTool.CultureInfo));
                sbComplete.Append(", ");
                sbComplete.Append(SqlCommandHelper.FormatAndEscapeColumnValue('P', dbTool.CultureInfo));
                sbComplete.Append(", ");
                sbComplete.Append(SqlCommandHelper.FormatAndEscapeColumnValue('T', dbTool.CultureInfo));
                sbComplete.Append(") ");
            }

            // Opens the first of two nested IN lists. Both stay open until the two closing
            // parentheses near the end of the method.
            sbComplete.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sbComplete, "TORDENIA_PLHE", "DocEntry");
            sbComplete.Append(" IN (");

            // The middle subquery links pick lists to their move lines through TORDENIA_LPLM,
            // matching on both MoveDocEntry/DocEntry and MoveLineNum/LineNum, and returns the pick
            // lists whose move lines target one of the inner destination units.
            sbComplete.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbComplete, "TORDENIA_LPLM", "PickListDocEntry", "PickListDocEntry");
            sbComplete.Append(" FROM ");
            sbComplete.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"));
            sbComplete.Append(" INNER JOIN ");
            sbComplete.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MVLI"));
            sbComplete.Append(sbComplete.WITH_NOLOCK);
            sbComplete.Append(" ON ");
            sbComplete.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LPLM", "MoveDocEntry"));
            sbComplete.Append(" = ");
            sbComplete.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVLI", "DocEntry"));
            sbComplete.Append(" AND ");
            sbComplete.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LPLM", "MoveLineNum"));
            sbComplete.Append(" = ");
            sbComplete.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVLI", "LineNum"));
            sbComplete.Append(" WHERE ");
            // Opens the second nested IN list, which compares destination unit keys.
            SqlCommandHelper.AddTableColumnName(sbComplete, "TORDENIA_MVLI", "DestLogUnitIdentKey");
            sbComplete.Append(" IN (");

            // Inner subquery: destination units of move lines on the pick lists matching the wave
            // and/or list filters. Its TORDENIA_PLHE join is separate from the outer one, so these
            // filters do not limit the outer select.
            sbComplete.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbComplete, "TORDENIA_MVLI", "DestLogUnitIdentKey", "DestLogUnitIdentKey");
            sbComplete.Append(" FROM ");
            sbComplete.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"));
            sbComplete.Append(" INNER JOIN ");
            sbComplete.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MVLI"));
            sbComplete.Append(sbComplete.WITH_NOLOCK);
            sbComplete.Append(" ON ");
            sbComplete.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LPLM", "MoveDocEntry"));
            sbComplete.Append(" = ");
            sbComplete.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVLI", "DocEntry"));
            sbComplete.Append(" AND ");
            sbComplete.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LPLM", "MoveLineNum"));
            sbComplete.Append(" = ");
            sbComplete.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVLI", "LineNum"));
            sbComplete.Append(" INNER JOIN ");
            sbComplete.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            sbComplete.Append(" ON ");
            sbComplete.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LPLM", "PickListDocEntry"));
            sbComplete.Append(" = ");
            sbComplete.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"));

            // sbResults holds the connector for the next filter. It starts as " WHERE " and
            // becomes " AND " once a filter has been written. With waveKey 5 and pickListDocEntry
            // 12, the text reads WHERE WaveKey = 5 AND DocEntry = 12. With only 12, it reads WHERE
            // DocEntry = 12. With neither, no WHERE is written and every pick-list move line
            // counts.
            var sbResults = " WHERE ";

            if (waveKey != null)
            {
                sbComplete.Append(sbResults);
                SqlCommandHelper.AddTableColumnName(sbComplete, "TORDENIA_PLHE", "WaveKey");
                sbComplete.Append(" = ");
                sbComplete.Append(SqlCommandHelper.FormatAndEscapeColumnValue(waveKey.Value, dbTool.CultureInfo));
                sbResults = " AND ";
            }

            // This is the last filter, so the connector is not reset after it.
            if (pickListDocEntry != null)
            {
                sbComplete.Append(sbResults);
                SqlCommandHelper.AddTableColumnName(sbComplete, "TORDENIA_PLHE", "DocEntry");
                sbComplete.Append(" = ");
                sbComplete.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry.Value, dbTool.CultureInfo));
            }

            // These two parentheses close the destination-unit IN and then the pick-list IN, in
            // that order. Removing either one leaves the SQL unbalanced.
            sbComplete.Append(" )");
            sbComplete.Append(" ) ");

            return sbComplete.ToString();
        }

        /// <summary>
        /// Returns the header DocEntry and PickListStatus for one wave, limited to the packed
        /// status codes K, E and L. Unlike the query above, it has no DocStatus filter and no
        /// NOLOCK hint.
        /// </summary>
        public static string GetPickListsPackedForWave(int waveKey, CultureInfo cultureDatabase)
        {
            var sb = new StringBuilder();

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_PLHE", "DocEntry", "DocEntry");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_PLHE", "PickListStatus", "PickListStatus");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PLHE", "WaveKey");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(waveKey, cultureDatabase));
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PLHE", "PickListStatus");
            sb.Append(" IN ( ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue('K', cultureDatabase));
            sb.Append(", ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue('E', cultureDatabase));
            sb.Append(", ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue('L', cultureDatabase));
            sb.Append(") ");

            return sb.ToString();
        }
        /// <summary>
        /// Finds container lines (DocEntry, LineNum) that point back to a base document through the
        /// BaseType and BaseEntry columns.
        /// </summary>
        public static string GetContainerLineFromBaseLine(string baseType, int baseEntry, int? baseLine, CultureInfo cultureDatabase)
        {
            // The initial capacity of 200 characters is only a sizing hint, and the builder grows
            // if the query is longer.
            var queryBuilder = new StringBuilder(200);
            queryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_COLI", "DocEntry", "DocEntry");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_COLI", "LineNum", "LineNum");
            queryBuilder.AppendFormat(" FROM {0}",
                                      SqlCommandHelper.EscapeTableName("TORDENIA_COLI"));
            queryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "BaseType");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseType, cultureDatabase));
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "BaseEntry");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseEntry, cultureDatabase));

            // If baseLine is null, no line filter is added, so every container line on that base
            // document matches and several rows can come back.
            if (baseLine != null)
            {
                queryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "BaseLine");
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseLine.Value, cultureDatabase));
            }

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Picks the container-line query by source type: "22" and "17" go to the SAP document
        /// query, "TORDENIA_RTHE" to the route query.
        /// </summary>
        public static string GetAllContainerLines(int? docEntry, string baseType, DbTool dbTool)
        {
            // Stays null for any baseType that is not one of the three cases, so callers receive
            // null instead of SQL for unknown types.
            string queryResult = null;

            switch (baseType)
            {
                case SboObjectTypes.PurchaseOrder:
                case SboObjectTypes.SalesOrder:
                    // For both order types, the method passes the type on, together with the
                    // DbTool and its culture, so the delegate can build type-specific SQL.
                    queryResult = GetAllContainerLinesForSAPDocuments(docEntry, baseType, dbTool.CultureInfo, dbTool);
                    break;
                case "TORDENIA_RTHE":
                    // The route case passes only the entry and the DbTool. docEntry can be null
                    // here and is forwarded as it is.
                    queryResult = GetAllContainerLinesForRoute(docEntry, dbTool);
                    break;
            }

            return queryResult;
        }

    }
}
