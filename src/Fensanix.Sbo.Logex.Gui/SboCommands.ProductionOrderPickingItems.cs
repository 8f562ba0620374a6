/*
 * Builds the text of one SQL SELECT that lists a production order's lines for picking. Each row
 * has the item, the quantity still to pick, stock on the input location, stock at the order's line
 * location net of what is already held for the order, the consumed quantity, and the same stock
 * figures in a second unit. The method appends fragments to a DbQueryBuilder in a fixed order
 * (SELECT list, FROM and joins, a derived table of picked quantities, WHERE, GROUP BY, ORDER BY)
 * and only returns the text without running it. Names are escaped through SqlCommandHelper, and
 * literal values are formatted with the given culture.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;

namespace Fensanix.Sbo.Logex.Gui
{
	internal partial class SboCommands
	{
        /// <summary>
        /// Returns SQL text only, with prodOrderDocEntry written into it as a formatted literal in
        /// four places: the outer WHERE and the three correlated subqueries. cultureInfo is passed
        /// to every literal formatting call. dbTool only supplies the query builder.
        /// </summary>
        internal static string GetQueryGetProdOrderPickingItems(int prodOrderDocEntry, CultureInfo cultureInfo, DbTool dbTool)
        {
            // Alias of the derived table of picked quantities. It is used in the SELECT, in the
            // join's ON clause and in the GROUP BY, so changing this one variable keeps all of
            // them consistent.
            string pickedLines = "PickedLines";
            // Column alias for the summed picked quantity inside the derived table. It is read
            // back in QtyStillToPick and in the GROUP BY under the same name.
            string propName = "QtyPicked";
            // The builder accumulates the whole statement, and ToString at the end produces the
            // final text. Every Flags(Push) below is matched by a Pop right after its fragment.
            DbQueryBuilder sb = dbTool.GetQueryBuilder(false);

            // Output columns are referred to by alias, such as ItemDescr for ItemName, so a reader
            // of the result sees the aliases rather than the table column names.
            sb.Append("SELECT ");
            sb.AddTableColumnNameWithAs("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode", "ItemCode");
            sb.Append(",");
            sb.AddTableColumnNameWithAs("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName", "ItemDescr");

            // Each fragment that contains the literal text IFNULL is appended while Translate is
            // pushed on the builder flags. Escaped names and subquery bodies are appended after
            // Pop.
            sb.Flags(QBF.Push | QBF.Translate);
            // QtyStillToPick = PlannedQty - U_TORDENIA_QTYP - QtyPicked, e.g. 10 - 2 - 3 = 5. Only
            // QtyPicked is wrapped in IFNULL, because the LEFT JOIN leaves it null for a line with
            // no picked quantities. A null PlannedQty or U_TORDENIA_QTYP still makes the whole value
            // null.
            sb.AppendFormat(", (({0} - {1}) - IFNULL({2},0)) AS {3}",
                SqlCommandHelper.EscapeTableColumnName("WOR1", "PlannedQty"),
                SqlCommandHelper.EscapeTableColumnName("WOR1", "U_TORDENIA_QTYP"),
                SqlCommandHelper.EscapeTableColumnName(pickedLines, propName),
                SqlCommandHelper.EscapeColumnName("QtyStillToPick"));

            // Restores the flags that were in effect before the Push, so the SUM and escaped names
            // below are appended without Translate.
            sb.Flags(QBF.Pop);
            // Sums the TORDENIA_INVT rows brought in by the LEFT JOIN on the input location. When the
            // item has no stock there, the one joined row is all null and QtyOnInput comes out
            // null, not 0.
            sb.AppendFormat(", SUM ( {0} ) AS {1}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Quantity"),
                SqlCommandHelper.EscapeColumnName("QtyOnInput"));
            // QtyAtLine is stock at the order's OWOR.U_TORDENIA_PLCD location minus what TORDENIA_INLD
            // already holds against this order line. For example, 12 in stock minus 5 already held
            // gives 7. Only the second subquery is wrapped in IFNULL, so if there is no stock at
            // that location the result is null.
            sb.Append(", (");
            // A correlated subquery that sums all stock for the item at the order's line location,
            // OWOR.U_TORDENIA_PLCD. It is not narrowed to this order or line, so two lines with
            // the same item see the same stock before the subtraction.
            sb.AppendFormat("\r\n    SELECT SUM( {0} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Quantity"));
            sb.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            // Ties the subquery to the outer row through the order's line location. This reference
            // to OWOR is one reason U_TORDENIA_PLCD has to be in the outer GROUP BY.
            sb.AppendFormat("\r\n    WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "StorLocCode"), SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLCD"));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));

            sb.Flags(QBF.Push | QBF.Translate);
            // Closes the stock subquery and opens the subtracted one, which is defaulted to 0.0
            // when no TORDENIA_INLD rows match.
            sb.Append("\r\n) - IFNULL( (");
            sb.Flags(QBF.Pop);
            sb.AppendFormat("\r\n    SELECT SUM( {0} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "Quantity"));
            sb.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
            sb.AppendFormat("\r\n    WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "StorLocCode"), SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLCD"));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            // Unlike the stock subquery, this one is limited to the current order and, through
            // BaseLine = WOR1.LineNum, to the current line. So each line subtracts only what is
            // held against that line.
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(prodOrderDocEntry, cultureInfo));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseLine"), SqlCommandHelper.EscapeTableColumnName("WOR1", "LineNum"));
            // The type value 202 is the same one the PickedLines derived table uses for
            // TORDENIA_PLPL.BaseType.
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseType"), SqlCommandHelper.FormatAndEscapeColumnValue("202", cultureInfo));
            // With no matching TORDENIA_INLD rows, SUM yields null and the IFNULL turns it into
            // 0.0. Stock of 8 with nothing held then gives QtyAtLine 8.
            sb.AppendFormat("\r\n), 0.0 ) AS {0}", SqlCommandHelper.EscapeColumnName("QtyAtLine"));

            sb.Flags(QBF.Push | QBF.Translate);
            // QtyConsumed = IssuedQty plus the TORDENIA_INLD quantity for this order line at the line
            // location, e.g. 4 + 3 = 7. It uses the same filters as the subtraction in QtyAtLine,
            // so the two columns count the same rows.
            sb.AppendFormat(", {0} + IFNULL( (", SqlCommandHelper.EscapeTableColumnName("WOR1", "IssuedQty"));
            sb.Flags(QBF.Pop);
            sb.AppendFormat("\r\n    SELECT SUM( {0} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "Quantity"));
            sb.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
            sb.AppendFormat("\r\n    WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "StorLocCode"), SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLCD"));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(prodOrderDocEntry, cultureInfo));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseLine"), SqlCommandHelper.EscapeTableColumnName("WOR1", "LineNum"));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseType"), SqlCommandHelper.FormatAndEscapeColumnValue("202", cultureInfo));         
            sb.AppendFormat("\r\n), 0.0 ) AS {0}", SqlCommandHelper.EscapeColumnName("QtyConsumed"));

            // IFNULL sits inside the SUM here, unlike QtyOnInput. When the item has no stock on
            // the input location, the single null row from the LEFT JOIN becomes IFNULL(null, 0) =
            // 0, so QtyUom2OnInput is 0 rather than null. This column uses the builder's IFNULL
            // property instead of literal text.
            sb.AppendFormat(", SUM ( {0} ) AS {1}",
                String.Format(sb.IFNULL + "({0}, 0)", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "QuantityUom2")),
                SqlCommandHelper.EscapeColumnName("QtyUom2OnInput"));
            
            // The second-unit counterpart of QtyAtLine, with the same location and item filters on
            // both subqueries.
            sb.Append(", (");
            // Null QuantityUom2 values count as 0 within the sum. But if no TORDENIA_INVT rows
            // match at all, SUM over zero rows is still null, and so is QtyUom2AtLine.
            sb.AppendFormat("\r\n    SELECT SUM( {0} )", String.Format(sb.IFNULL + "({0}, 0)", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "QuantityUom2")));
            sb.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            sb.AppendFormat("\r\n    WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "StorLocCode"), SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLCD"));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
                        
            sb.Flags(QBF.Push | QBF.Translate);
            // Same boundary as for QtyAtLine: this closes the stock subquery and subtracts the
            // held quantity, defaulted to 0.0.
            sb.AppendFormat("\r\n) - IFNULL( ( ");
            sb.Flags(QBF.Pop);
            // Summed per order line with the same five filters as the QtyAtLine subtraction. Null
            // QuantityUom2 rows add 0.
            sb.AppendFormat("\r\n    SELECT SUM( {0} )", String.Format(sb.IFNULL + "({0}, 0)", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "QuantityUom2")));
            sb.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
            sb.AppendFormat("\r\n    WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "StorLocCode"), SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLCD"));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(prodOrderDocEntry, cultureInfo));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseLine"), SqlCommandHelper.EscapeTableColumnName("WOR1", "LineNum"));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseType"), SqlCommandHelper.FormatAndEscapeColumnValue("202", cultureInfo));         
            // Example: stock 20 in the second unit with 6 held for this line gives QtyUom2AtLine
            // 14.
            sb.AppendFormat("\r\n), 0.0 ) AS {0}", SqlCommandHelper.EscapeColumnName("QtyUom2AtLine"));

            sb.Flags(QBF.Push | QBF.Translate);
            // Converts IssuedQty to the second unit with U_TORDENIA_DQUM, e.g. 4 * 2.5 = 10, then adds
            // the TORDENIA_INLD Uom2 quantity. A null U_TORDENIA_DQUM makes QtyUom2Consumed null.
            sb.AppendFormat(", ({0} * {1}) + IFNULL( (", SqlCommandHelper.EscapeTableColumnName("WOR1", "IssuedQty"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_DQUM"));
            sb.Flags(QBF.Pop);
            sb.AppendFormat("\r\n    SELECT SUM( {0} )", String.Format(sb.IFNULL + "({0}, 0)", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "QuantityUom2")));
            sb.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
            sb.AppendFormat("\r\n    WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "StorLocCode"), SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLCD"));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(prodOrderDocEntry, cultureInfo));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseLine"), SqlCommandHelper.EscapeTableColumnName("WOR1", "LineNum"));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseType"), SqlCommandHelper.FormatAndEscapeColumnValue("202", cultureInfo));         
            sb.AppendFormat("\r\n), 0.0 ) AS {0}", SqlCommandHelper.EscapeColumnName("QtyUom2Consumed"));

            // U_TORDENIA_UOMD and InvntryUom are returned as UomDecimals and Uom. Both are grouped
            // on below.
            sb.Append(",");
            sb.AddTableColumnNameWithAs("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOMD", "UomDecimals");
            sb.Append(",");
            sb.AddTableColumnNameWithAs("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom", "Uom");
            // The main row source is the order header joined to its lines. The WHERE further down
            // narrows OWOR to the single prodOrderDocEntry.
            sb.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("OWOR"));
            sb.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName("WOR1"));
            sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"));
            sb.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // The builder supplies the hint text, which is appended between the table name and its
            // ON clause. Only this join gets it.
            sb.Append(sb.WITH_NOLOCK);
            sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("WOR1", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            sb.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"));

            // An inner join, so an order whose U_TORDENIA_PLCD has no TORDENIA_OSPL row returns no rows at
            // all.
            sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLCD"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "Code"));
            // A LEFT JOIN, so lines whose item has no stock on the input location are kept.
            // Several matching stock rows give several joined rows, which the outer GROUP BY
            // collapses into one.
            sb.AppendFormat("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "InputLocationCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "StorLocCode"));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("WOR1", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemCode"));

            // Picked quantities are summed per WOR1 line in a derived table before the join.
            // Joining TORDENIA_PLLI directly would multiply rows and inflate the SUMs of TORDENIA_INVT. This
            // table covers every order with status P or R and is narrowed to this order only by
            // the join on DocEntry and LineNum.
            sb.Append("\r\n LEFT JOIN (");
            sb.Append("\r\n SELECT ");
            sb.AddTableColumnName("WOR1", "DocEntry");
            sb.Append(", ");
            sb.AddTableColumnName("WOR1", "LineNum");
            // Sums TORDENIA_PLLI.QtyPacked under the name held in propName. For example, picks of
            // 2 and 1 on one line give QtyPicked 3.
            sb.AppendFormat(", SUM({0}) AS {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "QtyPacked"), SqlCommandHelper.EscapeColumnName(propName));
            sb.Append("\r\n FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            sb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            sb.AppendFormat(" ON {0} = {1} ", 
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "DocEntry"), 
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "BaseEntry"));
            sb.AppendFormat(" AND {0} = {1} ", 
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "LineNum"), 
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "BaseLine"));
            // Pick list lines are linked to TORDENIA_PLPL rows only when their BaseType equals the
            // literal 'TORDENIA_PLPH'. Other base types are not counted.
            sb.AppendFormat(" AND {0} = {1} ", 
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "BaseType"), 
                SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLPH", cultureInfo));
            sb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("WOR1"));
            sb.AppendFormat(" ON {0} = {1} ", 
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"), 
                SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"));
            sb.AppendFormat(" AND {0} = {1} ", 
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseLine"), 
                SqlCommandHelper.EscapeTableColumnName("WOR1", "LineNum"));
            // TORDENIA_PLPL rows count only when they refer to WOR1 with type value 202, the same
            // value the TORDENIA_INLD subqueries use.
            sb.AppendFormat(" AND {0} = {1} ", 
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"), 
                SqlCommandHelper.FormatAndEscapeColumnValue("202", cultureInfo));
            sb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OWOR"));
            sb.AppendFormat(" ON {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"));
            sb.Append("\r\n WHERE ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("OWOR", "Status"));
            // Only orders with status P or R contribute picked quantities. The outer query has no
            // status filter, so for any other status QtyPicked is null and QtyStillToPick becomes
            // PlannedQty minus U_TORDENIA_QTYP, with nothing subtracted for picks.
            sb.AppendFormat(" IN ({0}, {1} ) ", SqlCommandHelper.FormatAndEscapeColumnValue("P", cultureInfo), SqlCommandHelper.FormatAndEscapeColumnValue("R", cultureInfo));

            sb.Append("\r\n GROUP BY ");
            sb.AddTableColumnName("WOR1", "DocEntry");
            sb.Append(", ");
            sb.AddTableColumnName("WOR1", "LineNum");
            sb.AppendFormat(")");
            // The derived table already has one row per DocEntry and LineNum, so this LEFT JOIN
            // adds at most one row to each order line and does not multiply the stock rows.
            sb.AppendFormat("\r\n AS {0}", SqlCommandHelper.EscapeTableName(pickedLines));
            sb.AppendFormat(" ON {0} = {1} ", SqlCommandHelper.EscapeTableColumnName(pickedLines, "DocEntry"), SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"));
            sb.AppendFormat(" AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName(pickedLines, "LineNum"), SqlCommandHelper.EscapeTableColumnName("WOR1", "LineNum"));

            // Restricts the result to the requested order. A DocEntry with no lines, or none that
            // pass the filters below, gives an empty result.
            sb.AppendFormat("\r\nWHERE {0} = {1}", 
                SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"),
                SqlCommandHelper.FormatAndEscapeColumnValue(prodOrderDocEntry, cultureInfo));
            // A line with U_TORDENIA_HBLU equal to Y is left out. A null U_TORDENIA_HBLU also fails the <>
            // test, so that line is left out too.
            sb.AppendFormat(" AND {0} <> {1}",
                SqlCommandHelper.EscapeTableColumnName("WOR1", "U_TORDENIA_HBLU"),
                SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));
            // Only lines whose item has InvntItem equal to Y are listed. Lines for other items do
            // not appear.
            sb.AppendFormat(" AND {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntItem"),
                SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));                          
            sb.Flags(QBF.Push | QBF.Translate);
            // A null U_TORDENIA_UFTR is treated as N, so such items are kept.
            sb.Append("\r\n AND IFNULL(");
            sb.Flags(QBF.Pop);
            sb.AddTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UFTR");
            // The format string uses {0} twice, so the N literal is both the IFNULL default and
            // the value compared against. Only items whose U_TORDENIA_UFTR is N or null pass.
            sb.AppendFormat(", {0} ) = {0} ", SqlCommandHelper.FormatAndEscapeColumnValue("N", cultureInfo));            
            // Lines with a negative PlannedQty are dropped, and so are lines with a null
            // PlannedQty, because the comparison is not true for null.
            sb.AppendFormat(" AND {0} >= 0", SqlCommandHelper.EscapeTableColumnName("WOR1", "PlannedQty"));
            // Every column the SELECT list or the correlated subqueries use outside an aggregate
            // has to appear here. That includes OWOR.U_TORDENIA_PLCD and PickedLines.QtyPicked. A new
            // column in the SELECT needs a matching entry in this list, or the statement fails.
            sb.AppendFormat("\r\nGROUP BY {0}", SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLCD"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("WOR1", "LineNum"));
            // The GROUP BY adds LineNum and the item and line columns. Since the outer WHERE
            // allows only one order, each group is one WOR1 line number together with its item.
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_DQUM"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName"));

            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("WOR1", "PlannedQty"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("WOR1", "U_TORDENIA_QTYP"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("WOR1", "IssuedQty"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOMD"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom"));
            // QtyPicked is already a single value per line from the derived table. Listing it here
            // only makes it usable outside an aggregate and does not merge any rows.
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(pickedLines, propName));

            // Rows come back in order-line sequence. This is the only ordering the statement
            // applies.
            sb.AppendFormat("\r\nORDER BY {0}", SqlCommandHelper.EscapeTableColumnName("WOR1", "LineNum"));

            // The returned string is the full statement. It holds no parameters, since every value
            // has already been formatted into it.
            return sb.ToString();
        }
    }
}
