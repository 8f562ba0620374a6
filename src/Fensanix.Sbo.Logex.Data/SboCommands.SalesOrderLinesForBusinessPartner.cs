/*
 * Builds two SQL SELECT statements as strings, each returning the open sales order lines of one
 * business partner whose quantity, as computed by the shared quantity expression, is still above
 * zero. Both use the same select list from
 * GetSelectPartForTordeniaSalesDocLinesWithNotLockedQuantityView with the alias BATCH. Both use
 * the same join chain from the line table RDR1 through the order header, item, partner, address,
 * batch allocation, TORDENIA_DOLL, @TORDENIA_PLTY and OSHP tables. They differ only in the WHERE
 * and ORDER BY parts: one limits orders by due date, the other by confirmation and ship-to address
 * text, and the second also admits some non-inventory lines. Each call fills a fresh builder from
 * the DbTool and returns its text without running it.
 */
using System;
using System.Globalization;
using System.Linq;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns SQL for open lines of open orders of cardCode whose DocDueDate is on or before
        /// the calendar day of routeDate, so overdue orders are included as well. Only lines where
        /// InvntItem is 'Y' qualify. Rows are grouped by ship-to code and address first, then
        /// transport code and the plty, pity and pty2 values, with DocEntry and LineNum last so
        /// that equal rows still come out in a fixed order.
        /// </summary>
        internal static string GetQueryGetAllSalesOrderLinesForBusinessPartnerAndDate(string cardCode, DateTime routeDate, DbTool dbTool)
        {
            // A new builder per call keeps the two queries from sharing text. The IFNULL and
            // WITH_NOLOCK fragments used below are read from this builder instead of being written
            // out literally.
            DbQueryBuilder dbQueryBuilder = dbTool.GetQueryBuilder(false);
            // The select list must be written before FROM. It must use the same alias "BATCH" that
            // the batch join further down introduces, or the columns it references would not
            // resolve.
            GetSelectPartForTordeniaSalesDocLinesWithNotLockedQuantityView(dbQueryBuilder, SboObjectTypes.SalesOrder, "BATCH");
            dbQueryBuilder.Append(" FROM ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("RDR1"));
            dbQueryBuilder.Append(" INNER JOIN ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("ORDR"));
            dbQueryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "RDR1", "DocEntry");
            dbQueryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "DocEntry");
            dbQueryBuilder.Append(" INNER JOIN ");
            // This is an inner join, so a line whose ItemCode has no row in
            // TORDENIA_OITM_MANAGED_BY_TORDENIA is dropped from the result. The builder's
            // WITH_NOLOCK text sits between the table name and ON, where a table hint goes.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            dbQueryBuilder.Append(dbQueryBuilder.WITH_NOLOCK);
            dbQueryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "RDR1", "ItemCode");
            dbQueryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            dbQueryBuilder.Append(" INNER JOIN ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            dbQueryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "CardCode");
            dbQueryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "OCRD", "CardCode");
            // RDR12 is joined on DocEntry alone. An order with no RDR12 row therefore returns no
            // lines, and several RDR12 rows for one DocEntry would repeat every line of that order
            // once per row.
            dbQueryBuilder.Append(" \r\n INNER JOIN ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("RDR12"));
            dbQueryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "RDR1", "DocEntry");
            dbQueryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "RDR12", "DocEntry");
            // This is a left join to the partner's address row whose Address equals the line's
            // ShipToCode and whose AdresType is 'S'. A line without such a row is kept, and the
            // CRD1 columns are null.
            dbQueryBuilder.Append(" LEFT JOIN ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("CRD1"));
            dbQueryBuilder.Append(" ON ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "CardCode"));
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("ORDR", "CardCode"));
            dbQueryBuilder.Append(" AND ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "Address"));
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("RDR1", "ShipToCode"));
            dbQueryBuilder.Append(" AND ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "AdresType"));
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("S", dbTool.CultureInfo));
            // The appended fragment opens the batch allocation join under the alias BATCH, and the
            // ON conditions are added right after it. The fragment must therefore end just before
            // its join condition. A line matches allocations by document entry, line number and
            // object type, and if several BATCH rows match one line, that line appears once for
            // each of them.
            dbQueryBuilder.Append(GetAllocatedBatchJoinSelectPart("BATCH", null, null, "RDR1", dbTool.CultureInfo));
            dbQueryBuilder.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocatEnt"), SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"));
            dbQueryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocateLn"), SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"));
            dbQueryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocateTp"), SqlCommandHelper.EscapeTableColumnName("RDR1", "ObjType"));
            // TORDENIA_DOLL rows attach to the same document line and object type and must also
            // agree on the batch.
            dbQueryBuilder.Append(" LEFT OUTER JOIN ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"));
            dbQueryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "TORDENIA_DOLL", "DocEntry");
            dbQueryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "RDR1", "DocEntry");
            dbQueryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "TORDENIA_DOLL", "LineNum");
            dbQueryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "RDR1", "LineNum");
            dbQueryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "TORDENIA_DOLL", "ObjType");
            dbQueryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "ObjType");
            // The batch test compares IFNULL(BatchNum, IFNULL(DistNumber,'')) with
            // IFNULL(DistNumber,''). If BatchNum is null, the left side falls back to the right
            // side, so the row matches for any batch. If BatchNum is 'B1', it matches only when
            // DistNumber is 'B1'. If BatchNum is 'B1' and no batch is allocated, 'B1' is compared
            // with '' and the row does not match.
            dbQueryBuilder.Append(" AND ");
            dbQueryBuilder.Append(dbQueryBuilder.IFNULL);
            dbQueryBuilder.Append("(");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "TORDENIA_DOLL", "BatchNum");
            dbQueryBuilder.Append(" , ");
            dbQueryBuilder.Append(dbQueryBuilder.IFNULL);
            dbQueryBuilder.Append("(");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "BATCH", "DistNumber");
            dbQueryBuilder.Append(",'') ) = ");
            dbQueryBuilder.Append(dbQueryBuilder.IFNULL);
            dbQueryBuilder.Append("( ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "BATCH", "DistNumber");
            dbQueryBuilder.Append(",'') ");
            // This is a left join, so a code with no @TORDENIA_PLTY row leaves those columns null
            // without dropping the line.
            dbQueryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
            // The code comes from the order's U_TORDENIA_PLTY if that value is not empty,
            // otherwise from the partner's, otherwise the literal 'S'. NULLIF treats '' like null.
            // For example, an order value of '' with a partner value of 'X' gives 'X', and two
            // empty values give 'S'.
            dbQueryBuilder.AppendFormat(
                " ON {0} = " +
                dbQueryBuilder.IFNULL + "( " +
                dbQueryBuilder.IFNULL + "( NULLIF( {1}, '' ), NULLIF( {2}, '' )), {3} )",
                SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"),
                SqlCommandHelper.EscapeTableColumnName("ORDR", "U_TORDENIA_PLTY"),
                SqlCommandHelper.EscapeTableColumnName("OCRD", "U_TORDENIA_PLTY"),
                dbQueryBuilder.AsString("S"));

            // This is an outer join, so a line whose TrnsCode matches no OSHP row is kept with
            // null transport columns.
            dbQueryBuilder.Append(" LEFT OUTER JOIN ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            dbQueryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "OSHP", "TrnspCode");
            dbQueryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "RDR1", "TrnsCode");
            // InvntItem is not qualified with a table. Adding a join that also exposes a column of
            // that name would make this reference ambiguous.
            dbQueryBuilder.Append(" WHERE ( ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeColumnName("InvntItem"));
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(dbQueryBuilder.AsString("Y"));
            dbQueryBuilder.Append(" ) AND ( ");
            // The helper writes the quantity expression in terms of the BATCH alias. The
            // parentheses around it keep the comparison with zero applied to the whole expression,
            // so lines with nothing left are excluded.
            GetQuantityPartForTordeniaSalesOrderLinesWithNotLockedQuantityView(dbQueryBuilder, "BATCH");
            dbQueryBuilder.Append(" ) > 0  AND ( ");
            // Both the line and its order header must be open ('O'). A closed line on an open
            // order, or an open line on a closed order, is left out.
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "RDR1", "LineStatus");
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(dbQueryBuilder.AsString('O'));
            dbQueryBuilder.Append(" ) AND ( ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "DocStatus");
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(dbQueryBuilder.AsString('O'));
            dbQueryBuilder.Append(" ) AND ( ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "CardCode");
            dbQueryBuilder.Append(" = ");
            // cardCode is placed into the text as a literal through AsString, not as a command
            // parameter.
            dbQueryBuilder.Append(dbQueryBuilder.AsString(cardCode));
            dbQueryBuilder.Append(" ) AND ( ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "DocDueDate");
            dbQueryBuilder.Append(" <= ");
            // .Date removes the time of day, so a routeDate of 14:30 on some day compares as
            // midnight of that day. Due dates stored at midnight of that day still pass the <=
            // test.
            dbQueryBuilder.Append(routeDate.Date);
            // Ordering by ship-to code and address first keeps all lines for one delivery address
            // together. The last two keys make the order of otherwise equal rows fixed.
            dbQueryBuilder.Append(" ) ORDER BY ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "ShipToCode");
            dbQueryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "Address2");
            dbQueryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "RDR1", "TrnsCode");
            dbQueryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "U_TORDENIA_PLTY");
            dbQueryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY");
            dbQueryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2");
            dbQueryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "DocDueDate");
            dbQueryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "DocEntry");
            dbQueryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "RDR1", "LineNum");
            return dbQueryBuilder.ToString();
        }

        /// <summary>
        /// Returns SQL for open lines of confirmed, open orders of cardCode whose header Address2
        /// equals shipToAddress, with no date limit. Besides inventory items, it also admits lines
        /// flagged U_TORDENIA_NIOP 'Y' whose TreeType is 'N' or 'I'. The FROM and join part is
        /// identical to the due-date query above.
        /// </summary>
        internal static string GetQueryGetAllSalesOrderLinesForBusinessPartnerAndShipToAddress(string cardCode, string shipToAddress, DbTool dbTool)
        {
            DbQueryBuilder dbQueryBuilder = dbTool.GetQueryBuilder(false);
            // This uses the same select list and BATCH alias as the due-date query, so both
            // queries return rows of the same shape.
            GetSelectPartForTordeniaSalesDocLinesWithNotLockedQuantityView(dbQueryBuilder, SboObjectTypes.SalesOrder, "BATCH");
            dbQueryBuilder.Append(" FROM ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("RDR1"));
            dbQueryBuilder.Append(" INNER JOIN ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("ORDR"));
            dbQueryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "RDR1", "DocEntry");
            dbQueryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "DocEntry");
            dbQueryBuilder.Append(" INNER JOIN ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            dbQueryBuilder.Append(dbQueryBuilder.WITH_NOLOCK);
            dbQueryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "RDR1", "ItemCode");
            dbQueryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            dbQueryBuilder.Append(" INNER JOIN ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            dbQueryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "CardCode");
            dbQueryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "OCRD", "CardCode");
            dbQueryBuilder.Append(" \r\n INNER JOIN ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("RDR12"));
            dbQueryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "RDR1", "DocEntry");
            dbQueryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "RDR12", "DocEntry");
            dbQueryBuilder.Append(" LEFT JOIN ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("CRD1"));
            dbQueryBuilder.Append(" ON ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "CardCode"));
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("ORDR", "CardCode"));
            dbQueryBuilder.Append(" AND ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "Address"));
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("RDR1", "ShipToCode"));
            dbQueryBuilder.Append(" AND ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "AdresType"));
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("S", dbTool.CultureInfo));
            // The batch join fragment must end just before its ON condition, which is appended on
            // the next lines.
            dbQueryBuilder.Append(GetAllocatedBatchJoinSelectPart("BATCH", null, null, "RDR1", dbTool.CultureInfo));
            dbQueryBuilder.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocatEnt"), SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"));
            dbQueryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocateLn"), SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"));
            dbQueryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocateTp"), SqlCommandHelper.EscapeTableColumnName("RDR1", "ObjType"));
            dbQueryBuilder.Append(" LEFT OUTER JOIN ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"));
            dbQueryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "TORDENIA_DOLL", "DocEntry");
            dbQueryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "RDR1", "DocEntry");
            dbQueryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "TORDENIA_DOLL", "LineNum");
            dbQueryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "RDR1", "LineNum");
            dbQueryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "TORDENIA_DOLL", "ObjType");
            dbQueryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "ObjType");
            dbQueryBuilder.Append(" AND ");
            // This is the same batch test as in the due-date query. A null BatchNum matches any
            // batch, and a set BatchNum must equal the allocated DistNumber.
            dbQueryBuilder.Append(dbQueryBuilder.IFNULL);
            dbQueryBuilder.Append("(");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "TORDENIA_DOLL", "BatchNum");
            dbQueryBuilder.Append(" , ");
            dbQueryBuilder.Append(dbQueryBuilder.IFNULL);
            dbQueryBuilder.Append("(");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "BATCH", "DistNumber");
            dbQueryBuilder.Append(",'') ) = ");
            dbQueryBuilder.Append(dbQueryBuilder.IFNULL);
            dbQueryBuilder.Append("( ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "BATCH", "DistNumber");
            dbQueryBuilder.Append(",'') ");
            dbQueryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
            // The plty code falls back from the order to the partner and then to 'S', with empty
            // strings treated as missing.
            dbQueryBuilder.AppendFormat(
                " ON {0} = " +
                dbQueryBuilder.IFNULL + "( " +
                dbQueryBuilder.IFNULL + "( NULLIF( {1}, '' ), NULLIF( {2}, '' )), {3} )",
                SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"),
                SqlCommandHelper.EscapeTableColumnName("ORDR", "U_TORDENIA_PLTY"),
                SqlCommandHelper.EscapeTableColumnName("OCRD", "U_TORDENIA_PLTY"),
                dbQueryBuilder.AsString("S"));

            dbQueryBuilder.Append(" LEFT OUTER JOIN ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            dbQueryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "OSHP", "TrnspCode");
            dbQueryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "RDR1", "TrnsCode");
            dbQueryBuilder.Append(" WHERE ( ");
            // Only orders whose Confirmed flag is 'Y' are returned.
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "Confirmed");
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(dbQueryBuilder.AsString("Y"));
            dbQueryBuilder.Append(") AND ( ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeColumnName("InvntItem"));
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(dbQueryBuilder.AsString("Y"));
            // Non-inventory lines are admitted only when U_TORDENIA_NIOP is 'Y' and the line's
            // TreeType is 'N' or 'I'. Both InvntItem and U_TORDENIA_NIOP are unqualified column
            // names.
            dbQueryBuilder.Append(" OR ( ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_NIOP"));
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(dbQueryBuilder.AsString("Y"));
            dbQueryBuilder.Append(" AND ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("RDR1", "TreeType"));
            dbQueryBuilder.Append(" IN ( ");
            dbQueryBuilder.Append(dbQueryBuilder.AsString("N"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(dbQueryBuilder.AsString("I"));
            dbQueryBuilder.Append(" ) ");
            // This closes the inner AND group and the OR group together. Without these
            // parentheses, the OR would bind against the confirmation test and let unconfirmed
            // inventory lines through.
            dbQueryBuilder.Append(" )) ");
            dbQueryBuilder.Append(" AND ( ");
            // As in the due-date query, only lines whose quantity expression is above zero remain.
            GetQuantityPartForTordeniaSalesOrderLinesWithNotLockedQuantityView(dbQueryBuilder, "BATCH");
            dbQueryBuilder.Append(" ) > 0  AND ( ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "RDR1", "LineStatus");
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(dbQueryBuilder.AsString('O'));
            dbQueryBuilder.Append(" ) AND ( ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "DocStatus");
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(dbQueryBuilder.AsString('O'));
            dbQueryBuilder.Append(" ) AND ( ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "CardCode");
            dbQueryBuilder.Append(" = ");
            // As with the due-date query, cardCode is written into the text as a literal through
            // AsString.
            dbQueryBuilder.Append(dbQueryBuilder.AsString(cardCode));
            dbQueryBuilder.Append(" ) AND ( ");
            // On MSSQL the stored address is compared with shipToAddress exactly as given. For
            // other server types, line feed and carriage return characters are first removed from
            // both sides.
            if (dbTool.DbServerType == DbServerType.MSSQL)
            {
                SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "Address2");
                dbQueryBuilder.Append(" = ");
                dbQueryBuilder.Append(dbQueryBuilder.AsString(shipToAddress));
            }
            else
            {
                // Both sides lose every char(10) and char(13), so "Line1\r\nLine2" and
                // "Line1\nLine2" both become "Line1Line2" and match each other.
                dbQueryBuilder.AppendFormat("REPLACE(REPLACE({0}, char(10), ''), char(13), '')", SqlCommandHelper.EscapeTableColumnName("ORDR", "Address2"));
                dbQueryBuilder.Append(" = ");
                dbQueryBuilder.AppendFormat("REPLACE(REPLACE({0}, char(10), ''), char(13), '')", dbQueryBuilder.AsString(shipToAddress));
            }

            // The filter already fixes the partner and ship-to address, so the ordering starts at
            // the transport code. DocEntry and LineNum end the list to keep the order of otherwise
            // equal rows fixed.
            dbQueryBuilder.Append(" ) ORDER BY ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "RDR1", "TrnsCode");
            dbQueryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "U_TORDENIA_PLTY");
            dbQueryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY");
            dbQueryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2");
            dbQueryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "DocDueDate");
            dbQueryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "DocEntry");
            dbQueryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "RDR1", "LineNum");
            return dbQueryBuilder.ToString();
        }
    }
}
