/*
 * Builds SQL text for the links between pick list lines, the move lines that carry goods to a
 * logistic unit, and the delivery records tied to those links; no method runs a query, each
 * returns a string or a condition fragment. The two logistic unit queries start from a
 * DbQueryBuilder obtained from the DbTool and take from it the dialect pieces IFNULL, WITH_NOLOCK,
 * AsOwnType and AsString. The three link queries build with a plain StringBuilder and format every
 * value through FormatAndEscapeColumnValue with the database culture. The where clause method
 * returns bare conditions, so its caller supplies the WHERE keyword and the rest of the statement.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using System.Globalization;
using System.Text;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        #region Queries

        /// <summary>
        /// Returns one row per TORDENIA_LPLM link whose move line targets the given luid, either
        /// directly or through MasterLUID, whose pick list header is open, and whose primary
        /// quantity is not fully covered by TORDENIA_DLPL rows. Each optional key adds an equality
        /// filter when it has a value. When it is null, forceSpecificData adds an IS NULL filter,
        /// and without forcing the filter is dropped. For example, passing only moveDocEntry 5 with
        /// forcing on also requires a NULL pick list entry, line and move line.
        /// </summary>
        public static string GetQueryGetPickListFromLUID(int luid, int? pickListDocEntry, int? pickListLineNum, int? moveDocEntry, int? moveLineNum, bool forceSpecificData, DbTool dbTool)
        {
            // The builder comes from the DbTool so that IFNULL, the NOLOCK hint and literal
            // formatting below match the target database.
            DbQueryBuilder query = dbTool.GetQueryBuilder(false);
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListDocEntry");
            query.Append(", ");
            // PickListLineNum can be NULL, as the IS NULL filter and the IFNULL match in the
            // TORDENIA_DLPL join show, so it is selected through the SboRecordsetHelper part
            // rather than as a plain column.
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LPLM", "PickListLineNum", "PickListLineNum"));
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveDocEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveLineNum");
            // Open quantity is the linked quantity minus everything already tied to a delivery
            // through TORDENIA_DLPL. When no TORDENIA_DLPL row matches, SUM is NULL and IFNULL turns it into
            // 0. For example, 10 linked with 4 and 3 delivered gives 3, and with no deliveries it
            // gives 10.
            query.AppendFormat(", ( {0} - {1}( SUM({2}), 0)) AS {3} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_LPLM", "Quantity"), query.IFNULL, SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "Quantity"), SqlCommandHelper.EscapeColumnName("Quantity"));
            // The second unit of measure gets the same open quantity calculation. The HAVING below
            // tests only the primary quantity, so this value can be zero or negative in a returned
            // row.
            query.AppendFormat(", ( {0} - {1}( SUM({2}), 0)) AS {3} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_LPLM", "QuantityUom2"), query.IFNULL, SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "QuantityUom2"), SqlCommandHelper.EscapeColumnName("QuantityUom2"));
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_MVLI", "QuantityPerUom");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MVLI"));
            // The hint goes straight after the table name, so only TORDENIA_MVLI reads take it.
            query.Append(query.WITH_NOLOCK);
            // An inner join, so move lines without any pick list link never appear. A move line
            // with several links gives one row per link.
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveDocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_MVLI", "DocEntry");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveLineNum");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_MVLI", "LineNum");
            // The pick list header is joined only so its DocStatus can be tested in the WHERE.
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListDocEntry");
            // TORDENIA_LUID is joined but none of its columns are used in the SELECT, WHERE or GROUP
            // BY. Because it is an outer join, it never removes rows.
            query.Append(" LEFT OUTER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LUID", "InternalKey");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_MVLI", "DestLogUnitIdentKey");
            // A left join keeps links that have no delivery rows yet. A link with several delivery
            // rows is repeated once per row, and the GROUP BY folds them back together while SUM
            // adds their quantities.
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DLPL", "MoveLineDocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_MVLI", "DocEntry");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DLPL", "MoveLineLineNum");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_MVLI", "LineNum");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DLPL", "PickListLineDocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListDocEntry");
            // Both sides go through IFNULL with -1 because NULL = NULL is not true in SQL. Without
            // this, a link with a NULL pick list line would never match its delivery rows and
            // would always show its full quantity as open. Two NULLs compare as -1 = -1 and match.
            query.AppendFormat(" AND {0}({1}, -1) = {0}({2}, -1) ", query.IFNULL, SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "PickListLineLineNum"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_LPLM", "PickListLineNum"));
            query.Append(" WHERE (");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_MVLI", "DestLogUnitIdentKey");
            query.Append(" = ");
            // luid is an int and is appended as its text with no quoting.
            query.Append(luid);
            // The parentheses keep the OR inside the logistic unit test, so the ANDs that follow
            // apply to both alternatives. A NULL MasterLUID becomes 0, so with luid 0 every move
            // line with no master also matches.
            query.AppendFormat(" OR {0}({1}, 0) = {2} )", query.IFNULL, SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVLI", "MasterLUID"), query.AsOwnType(luid));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "DocStatus");
            query.Append(" = ");
            // Only pick lists whose header status is the open code "O" are considered.
            query.Append(query.AsString("O"));
            // The same pattern repeats for the four keys: value gives equality, null with forcing
            // gives IS NULL, and null without forcing adds nothing.
            if (pickListDocEntry != null)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListDocEntry");
                query.Append(" = ");
                query.Append(pickListDocEntry.Value);
            }
            else if (forceSpecificData)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListDocEntry");
                query.Append(" IS NULL ");
            }

            // Forcing here is what selects links made at pick list header level, with no line
            // number.
            if (pickListLineNum != null)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListLineNum");
                query.Append(" = ");
                query.Append(pickListLineNum.Value);
            }
            else if (forceSpecificData)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListLineNum");
                query.Append(" IS NULL ");
            }

            if (moveDocEntry != null)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveDocEntry");
                query.Append(" = ");
                query.Append(moveDocEntry.Value);
            }
            else if (forceSpecificData)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveDocEntry");
                query.Append(" IS NULL ");
            }

            if (moveLineNum != null)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveLineNum");
                query.Append(" = ");
                query.Append(moveLineNum.Value);
            }
            else if (forceSpecificData)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveLineNum");
                query.Append(" IS NULL ");
            }

            // Every non-aggregated column in the SELECT must be listed here, otherwise the SUM
            // over TORDENIA_DLPL rows is rejected. Adding a selected column means adding it here as
            // well.
            query.Append(" GROUP BY ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListDocEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListLineNum");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveDocEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveLineNum");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "Quantity");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "QuantityUom2");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_MVLI", "QuantityPerUom");
            // The open quantity expression is written out again instead of using the Quantity
            // alias. Links with nothing left drop out, for example 10 linked with 6 and 4
            // delivered gives 0 and is excluded. Over-delivered links are excluded as well.
            query.AppendFormat(" HAVING ( {0} - {1}( SUM({2}), 0)) > 0 ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_LPLM", "Quantity"), query.IFNULL, SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "Quantity"));
            // Only PickListDocEntry is sorted, so rows of the same pick list come in no fixed
            // order.
            query.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListDocEntry");
            return query.ToString();
        }

        /// <summary>
        /// Returns the pick list lines that are not closed and are linked through TORDENIA_LPLM to
        /// a move line whose destination is exactly luid, together with the proposal line each one
        /// is based on. Unlike the query above, MasterLUID is not checked and delivered quantities
        /// are not subtracted. A pick list line linked to several move lines for this luid appears
        /// once per link.
        /// </summary>
        public static string GetQueryGetPickListAndProposalFromLUID(int luid, CultureInfo cultureDatabase, DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder(false);
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "DocEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "LineNum");
            query.Append(", ");
            // DestLogUnitIdentKey is always equal to luid in the result because of the WHERE, but
            // it still goes through the helper part like the other nullable move columns.
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_MVLI", "DestLogUnitIdentKey", "DestLogUnitIdentKey"));

            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "BaseType");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "BaseEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "BaseLine");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "ItemCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "Dscription");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "QualityStatusCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "InvLockLevel");
            query.Append(", ");
            // Quantities and units come from the move line, not from the link row or the pick list
            // line.
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_MVLI", "Quantity");
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_MVLI", "ItemTransactionalInfoKey", "ItemTransactionalInfoKey"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_MVLI", "Uom", "Uom"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_MVLI", "QuantityPerUom", "QuantityPerUom"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_MVLI", "Uom2", "Uom2"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_MVLI", "QuantityUom2", "QuantityUom2"));
            query.Append(", ");
            // The join makes these equal to the TORDENIA_PLLI DocEntry and LineNum selected first.
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListDocEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListLineNum");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "ForceBatch");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "IsSampleOrder");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "MinimumQuantityUom2Required");
            query.Append(" FROM ");
            // TORDENIA_PLLI is the driving table, and every following join is an inner join, so a
            // pick list line missing its move link or its proposal line is left out.
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            // This uses nested join syntax. The ON at line 210 joins TORDENIA_LPLM to TORDENIA_MVLI, and the
            // later ON at line 218 joins that pair to TORDENIA_PLLI. Moving either ON clause changes
            // which tables it binds.
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MVLI"));
            // The NOLOCK hint is placed only on TORDENIA_MVLI, so the other tables are read with normal
            // locking.
            query.Append(query.WITH_NOLOCK);
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveDocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_MVLI", "DocEntry");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveLineNum");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_MVLI", "LineNum");
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListDocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "DocEntry");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListLineNum");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "LineNum");
            // This is nested the same way. TORDENIA_PLPL is first joined to its header TORDENIA_PLPH, then
            // the pair is matched to the pick list line by base line, base entry and base type.
            // The base type is compared to the header ObjType, so only lines based on this
            // proposal object type match.
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "DocEntry");
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "BaseLine");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "LineNum");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "BaseEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "DocEntry");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "BaseType");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "ObjType");
            // The luid is formatted through FormatAndEscapeColumnValue with the database culture,
            // not appended raw as in the query above.
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_MVLI", "DestLogUnitIdentKey");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luid, cultureDatabase));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "LineStatus");
            query.Append(" <> ");
            // Only lines whose status is not "C" are kept. A NULL LineStatus also fails the <>
            // test and is left out.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("C", cultureDatabase));
            // Sorting by entry and then line number gives pick list order. Rows that share a pick
            // list line keep no fixed order among themselves.
            query.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "DocEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "LineNum");
            return query.ToString();
        }

        /// <summary>
        /// Returns the InternalKey of every TORDENIA_DLPL row tied to one pick list line and one
        /// move line. All four keys are required, except that a null pickListLineNum matches rows
        /// whose line number is NULL rather than dropping that filter. With onlyUndelivered set,
        /// only rows that have no sales delivery note line yet are returned.
        /// </summary>
        public static string GetQueryGetLinkSalesDeliveryNoteLinePickListLineFromPickList(int pickListDocEntry, int? pickListLineNum, int moveDocEntry, int moveLineNum, bool onlyUndelivered, CultureInfo cultureDatabase)
        {
            // A plain StringBuilder is used here, so every value is formatted through
            // FormatAndEscapeColumnValue with the database culture.
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DLPL", "InternalKey");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DLPL", "PickListLineDocEntry");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, cultureDatabase));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DLPL", "PickListLineLineNum");
            // The column name is already written before this branch, and each branch completes the
            // same condition with either a value or IS NULL.
            if (pickListLineNum != null)
            {
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListLineNum.Value, cultureDatabase));
            }
            else
            {
                query.Append(" IS NULL ");
            }
            // Rows that already point to a sales delivery note line are treated as delivered and
            // excluded by this test.
            if (onlyUndelivered)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DLPL", "SalesDeliveryNoteLineDocEntry");
                query.Append(" IS NULL ");
            }
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DLPL", "MoveLineDocEntry");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(moveDocEntry, cultureDatabase));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DLPL", "MoveLineLineNum");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(moveLineNum, cultureDatabase));
            return query.ToString();
        }

        /// <summary>
        /// Returns only the conditions, with no WHERE keyword, for every TORDENIA_DLPL row of one
        /// pick list across all its lines and moves. With onlyUndelivered it adds the same IS NULL
        /// test on the delivery note line as the query above.
        /// </summary>
        public static string GetWhereClauseLinkSalesDeliveryNoteLinePickListLineFromPickList(int pickListDocEntry, bool onlyUndelivered, CultureInfo cultureDatabase)
        {
            StringBuilder query = new StringBuilder();
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DLPL", "PickListLineDocEntry");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, cultureDatabase));
            if (onlyUndelivered)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DLPL", "SalesDeliveryNoteLineDocEntry");
                query.Append(" IS NULL ");
            }
            return query.ToString();
        }

        /// <summary>
        /// Builds a query for pick list to move links. Every null argument drops its filter, so
        /// with all of them null and no forcing, every row of TORDENIA_LPLM is returned. Rows come
        /// newest move first, assuming move entries grow over time.
        /// </summary>
        public static string GetQueryGetLinkPickListMove(int? pickListDocEntry, int? pickListLineNum, int? moveDocEntry, int? moveLineNum, bool forceNULLForPickListLineNum, CultureInfo cultureDatabase)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "InternalKey");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveDocEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveLineNum");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListDocEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListLineNum");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"));

            // The first filter that applies opens with WHERE and switches this to AND for the ones
            // after it. Any new filter must use this variable and set it afterwards, or the text
            // gets two WHEREs or a bare condition.
            string clause = " WHERE ";
            if (pickListDocEntry != null)
            {
                query.Append(clause);
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListDocEntry");
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry.Value, cultureDatabase));
                clause = " AND ";
            }

            if (pickListLineNum != null)
            {
                query.Append(clause);
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListLineNum");
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListLineNum.Value, cultureDatabase));
                clause = " AND ";
            }
            else if (forceNULLForPickListLineNum)
            {
                query.Append(clause);
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListLineNum");
                query.Append(" IS NULL ");
                clause = " AND ";
            }

            if (moveDocEntry != null)
            {
                query.Append(clause);
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveDocEntry");
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(moveDocEntry.Value, cultureDatabase));
                clause = " AND ";
            }

            // As the last filter, this branch does not reset the clause variable. A filter
            // appended after it would need to.
            if (moveLineNum != null)
            {
                query.Append(clause);
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveLineNum");
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(moveLineNum.Value, cultureDatabase));
            }

            // Only MoveDocEntry is sorted, so links of the same move come in no fixed order.
            query.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveDocEntry");
            query.Append(" DESC ");
            return query.ToString();
        }

        #endregion
    }
}
