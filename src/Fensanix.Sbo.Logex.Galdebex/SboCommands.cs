/*
 * Builds SQL query text for pick lists, waves, purchase order lines, warehouse transfer views and
 * barcodes, and runs none of it; the caller executes the returned string. Two building styles are
 * mixed. Some methods fill a StringBuilder with strings from the SqlCommandHelper.Escape* methods,
 * and others take a DbQueryBuilder from a DbTool, into which the SqlCommandHelper.Add* methods
 * write names directly. Every literal value is passed through FormatAndEscapeColumnValue with the
 * supplied culture, or with DbTool.CultureInfo. Table names are string literals, except for the
 * transfer-line view, whose name and columns come from
 * TordeniaParOpenWhsTranferRequestViewDefinition.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Galdebex.ViewObjects.Definitions.Views;

namespace Fensanix.Sbo.Logex.Galdebex
{
    /// <summary>
    /// Holds no state, so its methods can be called in any order and from any thread, and each call
    /// returns a new string.
    /// </summary>
    public static class SboCommands
    {
        /// <summary>
        /// Returns the DocEntry of each pick list header in the given wave whose DocEntry is not in
        /// listOfPickLists, which gives the other pick lists sharing that wave.
        /// </summary>
        public static string GetOtherPickListsInWave(int waveKey, Collection<int> listOfPickLists, CultureInfo cultureInfo)
        {
            var sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"));
            sb.Append("FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            sb.Append("WHERE ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(waveKey, cultureInfo));
            sb.Append(" AND ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"));
            sb.Append(" NOT IN ( ");
            // The whole collection is handed to FormatAndEscapeColumnValue, and its output is
            // placed between the NOT IN parentheses.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(listOfPickLists, cultureInfo));
            sb.Append(" ) ");
            return sb.ToString();
        }

        /// <summary>
        /// Returns one row per open warehouse-transfer pick list in an unlocked wave, together with
        /// the wave's destination warehouse and location. Waves that the subquery lists are left
        /// out.
        /// </summary>
        public static string GetAllPickListFromStockTransfersToGroup(CultureInfo cultureInfo)
        {
            var sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"));

            // Each alias equals its column name, so readers of the result can use plain column
            // names rather than table-qualified ones.
            sb.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLHE", "WaveKey", "WaveKey"));
            sb.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLHE", "MoveToWarehouse", "MoveToWarehouse"));
            sb.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLHE", "MoveToLocationCode", "MoveToLocationCode"));
            // Quantity here is the number of pick list lines, counted per group, and not a sum of
            // line quantities.
            sb.AppendFormat(", COUNT({0}) AS {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "LineNum"), SqlCommandHelper.EscapeColumnName("Quantity"));

            // The embedded line breaks only lay out the text and have no effect on the SQL.
            sb.Append(" \r\n FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            // This is an inner join to the lines, so a pick list header with no lines produces no
            // row.
            sb.AppendFormat(" \r\n INNER JOIN {0} ON {1} = {2} ",
                            SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"),
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"),
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"));
            sb.AppendFormat(" \r\n INNER JOIN {0} ON {1} = {2} ",
                            SqlCommandHelper.EscapeTableName("TORDENIA_WAVE"),
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"),
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "InternalKey"));
            // Only waves with no LockedBy value qualify. The next two conditions keep headers with
            // DocStatus "O" and PickObjType "WhsTransfer".
            sb.AppendFormat(" \r\n WHERE {0} IS NULL ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "LockedBy"));
            sb.AppendFormat(" \r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocStatus"), SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));
            sb.AppendFormat(" \r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "PickObjType"), SqlCommandHelper.FormatAndEscapeColumnValue("WhsTransfer", cultureInfo));

            // The subquery is a UNION of two sets of wave keys. The first set is waves referenced
            // in TORDENIA_WALO whose wave DocStatus is "O". The second set is waves that have at
            // least one pick list line whose PickListLineStatus is neither of the two characters
            // listed below. A pick list in a wave from either set is excluded.
            sb.AppendFormat(" \r\n AND {0} NOT IN ( ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"));
            sb.Append("\r\n \r\n SELECT DISTINCT ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_WALO", "WaveKey"));
            sb.Append(" \r\n FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_WALO"));
            sb.AppendFormat(" \r\n INNER JOIN {0} ON {1} = {2} ",
                            SqlCommandHelper.EscapeTableName("TORDENIA_WAVE"),
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_WALO", "WaveKey"),
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "InternalKey"));
            sb.AppendFormat(" \r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "DocStatus"), SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));
            // UNION removes duplicates, so a wave that matches both branches appears once in the
            // NOT IN list.
            sb.Append("\r\n \r\n UNION SELECT DISTINCT ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "InternalKey"));
            sb.Append(" \r\n FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_WAVE"));
            sb.AppendFormat(" \r\n INNER JOIN {0} ON {1} = {2} ",
                            SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"),
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"),
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "InternalKey"));
            sb.AppendFormat(" \r\n INNER JOIN {0} ON {1} = {2} ",
                            SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"),
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"),
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"));
            sb.AppendFormat(" \r\n WHERE {0} NOT IN ({1}, {2})", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "PickListLineStatus"), SqlCommandHelper.FormatAndEscapeColumnValue('R', cultureInfo), SqlCommandHelper.FormatAndEscapeColumnValue('N', cultureInfo));

            // Closes the NOT IN parenthesis opened before the subquery. The GROUP BY and ORDER BY
            // that follow apply to the outer query.
            sb.Append(")");

            // DocEntry is part of the grouping, so each row remains a single pick list. Grouping
            // is needed only to make COUNT per pick list valid alongside the other selected
            // columns.
            sb.Append(" \r\n GROUP BY ");
            sb.AppendFormat(" {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "MoveToWarehouse"));
            sb.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "MoveToLocationCode"));
            sb.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"));
            sb.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"));

            // Sorting by destination warehouse and location first places the pick lists that share
            // a destination next to each other, then by wave and DocEntry within that destination.
            sb.Append(" \r\n ORDER BY ");
            sb.AppendFormat(" {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "MoveToWarehouse"));
            sb.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "MoveToLocationCode"));
            sb.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"));
            sb.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"));
            return sb.ToString();
        }


        /// <summary>
        /// Builds a query on the open purchase order lines view. Any filter argument that is null
        /// or empty adds no condition. With every filter empty, the query returns all rows of the
        /// view.
        /// </summary>
        public static string GetQueryOpenPurchaseOrderLines(DbTool dbTool, string dueDateFrom, string dueDateTo, string supplierFrom, string supplierTo, string purchaseOrderNo, CultureInfo cultureInfo)
        {
            DbQueryBuilder sb = dbTool.GetQueryBuilder();

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sb, "PAR_OPEN_PURCHASE_ORDER_LINES", "DocEntry");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "PAR_OPEN_PURCHASE_ORDER_LINES", "DocNum");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "PAR_OPEN_PURCHASE_ORDER_LINES", "DocDate");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "PAR_OPEN_PURCHASE_ORDER_LINES", "DocDueDate");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "PAR_OPEN_PURCHASE_ORDER_LINES", "NumAtCard");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "PAR_OPEN_PURCHASE_ORDER_LINES", "CardCode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "PAR_OPEN_PURCHASE_ORDER_LINES", "CardName");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "PAR_OPEN_PURCHASE_ORDER_LINES", "ItemCode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "PAR_OPEN_PURCHASE_ORDER_LINES", "ItemName");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "PAR_OPEN_PURCHASE_ORDER_LINES", "WhsCode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "PAR_OPEN_PURCHASE_ORDER_LINES", "LineNum");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "PAR_OPEN_PURCHASE_ORDER_LINES", "VisOrder");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "PAR_OPEN_PURCHASE_ORDER_LINES", "OpenQty");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "PAR_OPEN_PURCHASE_ORDER_LINES", "Price");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "PAR_OPEN_PURCHASE_ORDER_LINES", "Quantity");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "PAR_OPEN_PURCHASE_ORDER_LINES", "LineTotal");
            sb.Append(@"
  FROM ");
            SqlCommandHelper.AddTableName(sb, "PAR_OPEN_PURCHASE_ORDER_LINES");
            // The "1 = 1" condition lets every optional filter below begin with AND, whichever of
            // them are present.
            sb.Append(@"
  WHERE 1 = 1");
            // Both bounds given gives an inclusive BETWEEN. One bound gives >= or <=. Neither
            // bound gives no date condition. For example, dueDateFrom set and dueDateTo empty adds
            // only "AND DocDueDate >= value".
            if (!string.IsNullOrEmpty(dueDateFrom) && !string.IsNullOrEmpty(dueDateTo))
            {
                sb.AppendFormat(@"
 AND {0} BETWEEN {1} AND {2}", SqlCommandHelper.EscapeTableColumnName("PAR_OPEN_PURCHASE_ORDER_LINES", "DocDueDate"), SqlCommandHelper.FormatAndEscapeColumnValue(dueDateFrom, cultureInfo), SqlCommandHelper.FormatAndEscapeColumnValue(dueDateTo, cultureInfo));
            }
            else if (!string.IsNullOrEmpty(dueDateFrom))
            {
                sb.AppendFormat(@"
 AND {0} >= {1}", SqlCommandHelper.EscapeTableColumnName("PAR_OPEN_PURCHASE_ORDER_LINES", "DocDueDate"), SqlCommandHelper.FormatAndEscapeColumnValue(dueDateFrom, cultureInfo));
            }
            else if (!string.IsNullOrEmpty(dueDateTo))
            {
                sb.AppendFormat(@"
 AND {0} <= {1}", SqlCommandHelper.EscapeTableColumnName("PAR_OPEN_PURCHASE_ORDER_LINES", "DocDueDate"), SqlCommandHelper.FormatAndEscapeColumnValue(dueDateTo, cultureInfo));
            }

            // Supplier codes use the same three-way choice as the due date, applied to CardCode.
            if (!string.IsNullOrEmpty(supplierFrom) && !string.IsNullOrEmpty(supplierTo))
            {
                sb.AppendFormat(@"
 AND {0} BETWEEN {1} AND {2}", SqlCommandHelper.EscapeTableColumnName("PAR_OPEN_PURCHASE_ORDER_LINES", "CardCode"), SqlCommandHelper.FormatAndEscapeColumnValue(supplierFrom, cultureInfo), SqlCommandHelper.FormatAndEscapeColumnValue(supplierTo, cultureInfo));
            }
            else if (!string.IsNullOrEmpty(supplierFrom))
            {
                sb.AppendFormat(@"
 AND {0} >= {1}", SqlCommandHelper.EscapeTableColumnName("PAR_OPEN_PURCHASE_ORDER_LINES", "CardCode"), SqlCommandHelper.FormatAndEscapeColumnValue(supplierFrom, cultureInfo));
            }
            else if (!string.IsNullOrEmpty(supplierTo))
            {
                sb.AppendFormat(@"
 AND {0} <= {1}", SqlCommandHelper.EscapeTableColumnName("PAR_OPEN_PURCHASE_ORDER_LINES", "CardCode"), SqlCommandHelper.FormatAndEscapeColumnValue(supplierTo, cultureInfo));
            }

            // Matches DocNum exactly, with the value passed as a string through
            // FormatAndEscapeColumnValue.
            if (!string.IsNullOrEmpty(purchaseOrderNo))
            {
                sb.AppendFormat(@"
 AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("PAR_OPEN_PURCHASE_ORDER_LINES", "DocNum"), SqlCommandHelper.FormatAndEscapeColumnValue(purchaseOrderNo, cultureInfo));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Builds a query for the open transfer lines of one warehouse only: the lowest TordeniaWhsCode
        /// present in the view.
        /// </summary>
        public static string GetOpenWhsTransfer(DbTool dbTool)
        {
            // The two TordeniaWhsCode references and the outer ORDER BY all point to the same
            // view, so the subquery is evaluated over every row of it.
            DbQueryBuilder dbQueryBuilder = dbTool.GetQueryBuilder();
            dbQueryBuilder.Append("SELECT * FROM ");
            SqlCommandHelper.AddTableName(dbQueryBuilder, TordeniaParOpenWhsTranferRequestViewDefinition.NAME_WHS_TRANSFER);
            dbQueryBuilder.Append(" WHERE ");

            // filter only for the first warehouse code
            dbQueryBuilder.Append(SqlCommandHelper.EscapeColumnName(TordeniaParOpenWhsTranferRequestViewDefinition.Columns.TordeniaWhsCode.NAME));
            // The subquery picks the smallest code by ordering ascending and taking one row. If
            // the view is empty, the subquery yields no value, the comparison is never true, and
            // no rows are returned.
            dbQueryBuilder.Append(" = (");
            dbQueryBuilder.Append(" SELECT Top 1 ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeColumnName(TordeniaParOpenWhsTranferRequestViewDefinition.Columns.TordeniaWhsCode.NAME));
            dbQueryBuilder.Append(" FROM ");
            SqlCommandHelper.AddTableName(dbQueryBuilder, TordeniaParOpenWhsTranferRequestViewDefinition.NAME_WHS_TRANSFER);
            dbQueryBuilder.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaParOpenWhsTranferRequestViewDefinition.NAME_WHS_TRANSFER, TordeniaParOpenWhsTranferRequestViewDefinition.Columns.TordeniaWhsCode.NAME);
            dbQueryBuilder.Append(" ASC ");
            dbQueryBuilder.Append("  )"); // close statement ()

            dbQueryBuilder.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaParOpenWhsTranferRequestViewDefinition.NAME_WHS_TRANSFER, TordeniaParOpenWhsTranferRequestViewDefinition.Columns.TordeniaWhsCode.NAME);
            dbQueryBuilder.Append(" ASC, ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaParOpenWhsTranferRequestViewDefinition.NAME_WHS_TRANSFER, TordeniaParOpenWhsTranferRequestViewDefinition.Columns.DocEntry.NAME);
            dbQueryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaParOpenWhsTranferRequestViewDefinition.NAME_WHS_TRANSFER, TordeniaParOpenWhsTranferRequestViewDefinition.Columns.LineNum.NAME);
            // DESC applies to LineNum only; TordeniaWhsCode is ascending and DocEntry takes the default
            // ascending order.
            dbQueryBuilder.Append(" DESC ");

            return dbQueryBuilder.ToString();
        }

        /// <summary>
        /// Returns every column of the transfer-line view for one DocEntry, ordered by line number.
        /// It formats the value with dbTool.CultureInfo, because it has no culture parameter.
        /// </summary>
        public static string GetOpenWhsTransferLines(int docEntry, DbTool dbTool)
        {
            DbQueryBuilder dbQueryBuilder = dbTool.GetQueryBuilder();
            dbQueryBuilder.Append("SELECT * FROM ");
            SqlCommandHelper.AddTableName(dbQueryBuilder, TordeniaParOpenWhsTranferRequestViewDefinition.NAME_WHS_TRANSFER);
            dbQueryBuilder.Append(" WHERE ");
            dbQueryBuilder.AppendFormat(@"
  {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaParOpenWhsTranferRequestViewDefinition.NAME_WHS_TRANSFER, TordeniaParOpenWhsTranferRequestViewDefinition.Columns.DocEntry.NAME), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbTool.CultureInfo));
            // DocEntry is fixed by the WHERE clause, so in practice the rows are ordered by
            // LineNum.
            dbQueryBuilder.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaParOpenWhsTranferRequestViewDefinition.NAME_WHS_TRANSFER, TordeniaParOpenWhsTranferRequestViewDefinition.Columns.DocEntry.NAME);
            dbQueryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaParOpenWhsTranferRequestViewDefinition.NAME_WHS_TRANSFER, TordeniaParOpenWhsTranferRequestViewDefinition.Columns.LineNum.NAME);
            return dbQueryBuilder.ToString();
        }

        /// <summary>
        /// Selects every row of the proposals view ordered by DocEntry, and adds no WHERE clause.
        /// </summary>
        public static string GetAllProposalsNotLinkedToPickList(DbTool dbTool)
        {
            DbQueryBuilder sb = dbTool.GetQueryBuilder();

            sb.Append("SELECT * FROM ");
            SqlCommandHelper.AddTableName(sb, "TORDENIA_PAR_PROPOSALS_TO_PICK_LIST");
            sb.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PAR_PROPOSALS_TO_PICK_LIST", "DocEntry");
            return sb.ToString();
        }

        /// <summary>
        /// Looks up item codes for one barcode. DISTINCT collapses repeated barcode rows for the
        /// same item, but a barcode tied to several items still returns one row per item.
        /// </summary>
        public static string GetQueryGetItemCodeOnCodeBar(DbTool dbTool, string codeBar, CultureInfo cultureInfo)
        {
            var sb = dbTool.GetQueryBuilder();

            sb.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnName(sb, "OBCD", "ItemCode");
            sb.Append(@"
 FROM ");
            SqlCommandHelper.AddTableName(sb, "OBCD");
            sb.Append(@"
 WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "OBCD", "BcdCode");
            sb.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(codeBar, cultureInfo));
            return sb.ToString();
        }

        /// <summary>
        /// Returns the open pick list lines (LineStatus "O") of the given DocEntry/LineNum pairs,
        /// with the due date and destination of their header and the batch of their transactional
        /// info.
        /// </summary>
        public static string GetAllInfoDocumentsLines(List<KeyValuePair<string, string>> docEntriesLines, CultureInfo cultureInfo, DbTool dbTool)
        {
            var sb = dbTool.GetQueryBuilder(false);
            sb.Append("SELECT ");
            // The column order here fixes the order of the result columns. Header and batch
            // columns follow the line columns.
            string[] lineColumns = { "DocEntry", "LineNum", "Quantity", "Uom", "QualityStatusCode", "ItemCode", "OpenQty", "QtyPicked", "QuantityPerUom", "LogUnitIdentKey", "ItemTransactionalInfoKey" };
            foreach (string column in lineColumns)
            {
                sb.AppendFormat("{0}, ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", column));
            }
            sb.AppendFormat("{0}, {1}, ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DueDate"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DestStorLocCode"));
            sb.AppendFormat("{0}, {1}, {2}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "BestBeforeDate"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "BatchNumber"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalBatchNumber"));
            sb.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            // Both joins are LEFT joins, so a line without a header or without transactional info
            // is still returned, with nulls in those columns.
            sb.AppendFormat("\r\n LEFT JOIN {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"));
            sb.AppendFormat("\r\n LEFT JOIN {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "ItemTransactionalInfoKey"));
            // The parenthesis opened here holds the OR list, so the LineStatus condition applies
            // to every pair and not just to the first one.
            sb.AppendFormat("\r\n WHERE {0} = {1} AND (", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "LineStatus"), SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));
            // The separator is empty for the first pair and " OR " afterwards. For pairs ("5","1")
            // and ("5","2") this gives "(DocEntry = 5 AND LineNum = 1) OR (DocEntry = 5 AND
            // LineNum = 2)". A key or value that is not an integer makes int.Parse throw a
            // FormatException before any text is returned.
            string separator = string.Empty;
            foreach (var line in docEntriesLines)
            {
                // The pairs come from an import file: they are read as numbers, so no file text
                // reaches the query.
                sb.AppendFormat("{0}({1} = {2} AND {3} = {4})", separator,
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(int.Parse(line.Key, CultureInfo.InvariantCulture), cultureInfo),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "LineNum"), SqlCommandHelper.FormatAndEscapeColumnValue(int.Parse(line.Value, CultureInfo.InvariantCulture), cultureInfo));
                separator = " OR ";
            }
            // With no pairs, "1 = 0" fills the parentheses, so the query stays valid and returns
            // no rows instead of ending in an empty "AND ()".
            sb.Append(docEntriesLines.Count == 0 ? "1 = 0)" : ")");
            return sb.ToString();
        }
    }
}
