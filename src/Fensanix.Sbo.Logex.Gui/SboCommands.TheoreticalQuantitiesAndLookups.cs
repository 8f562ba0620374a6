/*
 * Builds SQL text for production-line and lookup screens, and never runs it: each method takes its
 * filter values plus the database culture and returns a query string for the caller to execute.
 * Literal values go through SqlCommandHelper.FormatAndEscapeColumnValue and identifiers through
 * the Escape helpers, so no caller text is pasted into the SQL raw. The largest method uses a
 * DbQueryBuilder from the DbTool and joins two SELECTs with UNION, one for ordinary production
 * orders and one for disassembly orders. The other methods use a plain StringBuilder and share no
 * state, so they can be called in any order.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Text;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.DbClient;


namespace Fensanix.Sbo.Logex.Gui
{
    partial class SboCommands
    {
        /// <summary>
        /// The two UNION branches must line up by position: each yields 14 columns in the same
        /// order (order, item, name, quantity, unit columns, two flag columns, two stock sums,
        /// second unit, location code and name). Adding, removing or reordering a column in one
        /// branch means doing the same in the other, or the UNION fails or shifts values into the
        /// wrong columns.
        /// </summary>
        internal static string GetMultiProdLineTheoreticalItemQuantities(string inputLocCode, CultureInfo cultInfo, DbTool dbTool)
        {
            // The builder comes from dbTool, because the code below depends on builder features
            // such as IFNULL, WITH_NOLOCK and the flag stack, and a plain StringBuilder has none
            // of them.
            DbQueryBuilder sb = dbTool.GetQueryBuilder(false);

            sb.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName"));
            // THEORETICAL QTY
            sb.AppendFormat(", {0} * {1} AS {2}", SqlCommandHelper.EscapeTableColumnName("WOR1", "BaseQty"), SqlCommandHelper.EscapeTableColumnName("OWOR", "CmpltQty"), SqlCommandHelper.EscapeColumnName("BaseQty"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom"));
            // Push and the Pop below form a pair that brackets the fragments that spell IFNULL
            // literally. Every Push needs its own Pop, or the builder's flags stay changed for the
            // rest of the query.
            sb.Flags(QBF.Push | QBF.Translate);
            // IFNULL(..., 0) turns a missing unit value into 0. The GROUP BY, however, lists the
            // raw column.
            sb.AppendFormat(", IFNULL({0}, 0) AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOMD"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_UOMD"));
            sb.AppendFormat(", IFNULL({0}, 0) AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UM2D"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_UM2D"));
            sb.Flags(QBF.Pop);
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("WOR1", "U_TORDENIA_HBLU"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_ALUS"));
            // EXISTING QTY
            // line up locations
            sb.AppendFormat(", SUM( {0} ) AS {1}"
                    , string.Format(sb.IFNULL + "({0}, 0)", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Quantity"))
                    , SqlCommandHelper.EscapeColumnName("Quantity"));
            // These sums run per order, item and lined-up location. If a location has no stock
            // row, or a component has no lined-up location at all, every joined value is NULL, and
            // IFNULL makes the sum 0 instead of NULL. These lines use the builder's IFNULL
            // property rather than a literal, so they sit outside the Push/Pop pair.
            sb.AppendFormat(", SUM( {0} ) AS {1}"
                    , string.Format(sb.IFNULL + "({0}, 0)", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "QuantityUom2"))
                    , SqlCommandHelper.EscapeColumnName("QuantityUom2"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOM2"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Name"));

            // The query starts from the production line table. Orders attach through
            // OWOR.U_TORDENIA_PLCD, and their component lines attach through WOR1.DocEntry.
            sb.AppendFormat("{0}FROM {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"));
            sb.AppendFormat("{0}INNER JOIN {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("OWOR"));
            sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLCD"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "Code"));
            sb.AppendFormat("{0}INNER JOIN {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("WOR1"));
            sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"));
            sb.AppendFormat("{0}INNER JOIN {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // The hint text must come right after the table name and before its ON clause, or the
            // statement is malformed.
            sb.Append(sb.WITH_NOLOCK);
            sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("WOR1", "ItemCode"));
            // simple join
            sb.Append(Environment.NewLine + "LEFT JOIN (");
            // The parenthesised group is left-joined as a single unit. Stock (INVT) is
            // left-joined, so a lined-up location with no stock still appears. OSSL is
            // inner-joined, so a location code that is missing from OSSL drops that group row. A
            // component with no matching group row at all still returns one row, with NULL
            // location.
            sb.AppendFormat("{0} {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("TORDENIA_LIUP"));
            sb.AppendFormat("{0}LEFT JOIN {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "StorLocCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_LIUP", "LinedUpLocationCode"));
            sb.AppendFormat("{0}INNER JOIN {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_LIUP", "LinedUpLocationCode"));
            // The group is tied to one specific order component through three keys: production
            // line, order DocEntry and order line number. Without LineNum, every lined-up location
            // of the order would attach to every component line.
            sb.AppendFormat("{0}) ON {1} = {2}", Environment.NewLine, SqlCommandHelper.EscapeTableColumnName("TORDENIA_LIUP", "ProductionLineCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "Code"));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_LIUP", "ProductionOrderDocEntry"), SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_LIUP", "ProductionOrderLineNum"), SqlCommandHelper.EscapeTableColumnName("WOR1", "LineNum"));
            // The IS NULL alternative keeps lined-up locations that have no stock row at all.
            // Stock rows for a different item are rejected.
            sb.AppendFormat(" AND ( {0} = {1} OR {0} IS NULL )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("WOR1", "ItemCode"));
            // Input location
            sb.AppendFormat("{0}WHERE {1} = {2}", Environment.NewLine, SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "InputLocationCode"), SqlCommandHelper.FormatAndEscapeColumnValue(inputLocCode, cultInfo));
            // Released
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWOR", "Status"), SqlCommandHelper.FormatAndEscapeColumnValue("R", cultInfo));
            // Only released orders are returned, and only with this TORDENIA status. Disassembly orders
            // (Type D) are left out here because the second branch returns them.
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PRST"), SqlCommandHelper.FormatAndEscapeColumnValue("S", cultInfo));
            sb.AppendFormat(" AND {0} <> {1}", SqlCommandHelper.EscapeTableColumnName("OWOR", "Type"), SqlCommandHelper.FormatAndEscapeColumnValue("D", cultInfo));
            // Not for direct consumption
            sb.Flags(QBF.Push | QBF.Translate);
            // A missing direct-consumption flag counts as N, so only locations flagged Y are
            // excluded. When no location matched, the OSSL column is NULL, and NULL becomes N,
            // which is not Y, so the component row survives.
            sb.AppendFormat(" AND IFNULL({0}, {1}) <> {2}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "DirectConsumptionOnProductionManager"),
                SqlCommandHelper.FormatAndEscapeColumnValue("N", cultInfo),
                SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultInfo));
            // Follow up production order
            sb.Append(Environment.NewLine + " AND IFNULL(");
            // The {0} placeholder appears twice below, so the default and the compared value are
            // both N. Items whose flag is NULL or N stay in the result, and any other value drops
            // them.
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UFTR");
            sb.AppendFormat(", {0} ) = {0} ", SqlCommandHelper.FormatAndEscapeColumnValue("N", cultInfo));
            sb.Flags(QBF.Pop);

            // Every non-aggregated select column is listed here. BaseQty and CmpltQty are grouped
            // separately because the SELECT uses their product. Rows from separate WOR1 lines that
            // agree on all of these columns fold into one row with summed stock.
            sb.AppendFormat("{0}GROUP BY {1}", Environment.NewLine, SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("WOR1", "BaseQty"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OWOR", "CmpltQty"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOM2"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOMD"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UM2D"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("WOR1", "U_TORDENIA_HBLU"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_ALUS"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Name"));


            // UNION, not UNION ALL, so identical rows from the two branches collapse into one. The
            // second branch returns disassembly orders only.
            sb.Append(Environment.NewLine + " " + Environment.NewLine + " UNION SELECT ");
            // Simple AS issued
            sb.AppendFormat("{0}", SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"));
            // In this branch ItemCode and ItemName come from the order's own item, because the
            // item table is joined on OWOR.ItemCode at the join below, and not from a component
            // line.
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            // The quantity column that follows divides IssuedQty by the ratio computed inside the
            // CROSS APPLY, not by WOR1.BaseQty from the table.
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName"));
            // ExecutedQty
            sb.AppendFormat(", ({0} / {1}) AS {2}", SqlCommandHelper.EscapeTableColumnName("WOR1", "IssuedQty"), SqlCommandHelper.EscapeTableColumnName("WOR1", "BaseQty"), SqlCommandHelper.EscapeColumnName("BaseQty"));
            // UomIndex
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom"));
            sb.Flags(QBF.Push | QBF.Translate);
            sb.AppendFormat(", IFNULL({0}, 0) AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOMD"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_UOMD"));
            sb.AppendFormat(", IFNULL({0}, 0) AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UM2D"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_UM2D"));
            sb.Flags(QBF.Pop);
            //HasBatchOrContainer
            sb.AppendFormat(", {0} AS {1}", SqlCommandHelper.FormatAndEscapeColumnValue("N", cultInfo), SqlCommandHelper.EscapeColumnName("U_TORDENIA_HBLU"));
            // Both flag columns are the constant N in this branch, so disassembly rows never
            // report batch or container handling.
            sb.AppendFormat(", {0} AS {1}", SqlCommandHelper.FormatAndEscapeColumnValue("N", cultInfo), SqlCommandHelper.EscapeColumnName("U_TORDENIA_ALUS"));
            // Existing qty
            sb.AppendFormat(", NULL AS {0}", SqlCommandHelper.EscapeColumnName("Quantity"));
            // The stock columns and the location code and name are NULL, because this branch joins
            // no locations. NULL stays compatible with whatever types the first branch yields.
            sb.AppendFormat(", NULL AS {0}", SqlCommandHelper.EscapeColumnName("QuantityUom2"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOM2"));
            sb.AppendFormat(", NULL AS {0}", SqlCommandHelper.EscapeColumnName("Code"));
            sb.AppendFormat(", NULL AS {0}", SqlCommandHelper.EscapeColumnName("Name"));

            // The same line-to-order join as the first branch is used, but without joining WOR1
            // directly. Component data comes from the CROSS APPLY instead.
            sb.AppendFormat("{0}FROM {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"));
            sb.AppendFormat("{0}INNER JOIN {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("OWOR"));
            sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLCD"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "Code"));
            sb.AppendFormat("{0}INNER JOIN {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            sb.Append(sb.WITH_NOLOCK);
            sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("OWOR", "ItemCode"));
            // cross apply
            sb.AppendFormat(" CROSS APPLY (SELECT TOP(1) {0}", SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"));
            // TOP(1) takes a single WOR1 line of the order. Orders without any WOR1 line produce
            // no row, because CROSS APPLY drops them. The ratio works like this: a line planned at
            // 20 on an order planned at 10 gives 2, and if 6 have been issued, the outer column
            // gives 6 / 2 = 3. A zero planned quantity on the order, or a zero ratio, makes a
            // division fail.
            sb.AppendFormat(", ( {0} / {1} ) AS {2}", SqlCommandHelper.EscapeTableColumnName("WOR1", "PlannedQty"), SqlCommandHelper.EscapeTableColumnName("OWOR", "PlannedQty"), SqlCommandHelper.EscapeColumnName("BaseQty"));
            sb.Append(",");
            SqlCommandHelper.AddTableColumnName(sb, "WOR1", "IssuedQty");
            sb.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("WOR1"));
            sb.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"));
            // The derived table is aliased WOR1, so the outer references WOR1.BaseQty and
            // WOR1.IssuedQty resolve to its columns rather than to the real table.
            sb.AppendFormat(" ) AS {0}", SqlCommandHelper.EscapeTableName("WOR1"));
            // Input location
            sb.AppendFormat("{0}WHERE {1} = {2}", Environment.NewLine, SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "InputLocationCode"), SqlCommandHelper.FormatAndEscapeColumnValue(inputLocCode, cultInfo));
            // Released
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWOR", "Status"), SqlCommandHelper.FormatAndEscapeColumnValue("R", cultInfo));
            // The status filters match the first branch.
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PRST"), SqlCommandHelper.FormatAndEscapeColumnValue("S", cultInfo));
            // Type = D is the exact complement of the <> D filter in the first branch, so each
            // order lands in only one branch.
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWOR", "Type"), SqlCommandHelper.FormatAndEscapeColumnValue("D", cultInfo));

            // Grouping for disassembly
            sb.AppendFormat("{0}GROUP BY {1}", Environment.NewLine, SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"));
            // This branch has no aggregate, so the GROUP BY only collapses identical rows. It must
            // still cover every selected table column.
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("WOR1", "BaseQty"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("WOR1", "IssuedQty"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOM2"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOMD"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UM2D"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_ALUS"));

            // ordering
            sb.AppendFormat("{0}ORDER BY {1}", Environment.NewLine, SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"));
            // The ORDER BY follows the last branch and sorts the combined UNION result, first by
            // order and then by item.
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));

            // The text is only returned here. Execution and reading of the 14 columns are left to
            // the caller.
            return sb.ToString();
        }

        internal static string GetQueryGetZonesForWarehouse(string tordeniaWhsCode, CultureInfo cultureDatabase)
        {
            // Both arguments are passed unchanged to the Data-layer method of the same name, so
            // any change to the zone query belongs there.
            return Data.SboCommands.GetQueryGetZonesForWarehouse(tordeniaWhsCode, cultureDatabase);
        }

        /// <summary>
        /// Builds a user list of internal key and name, sorted by name. When activeUsersOnly is
        /// false, no WHERE clause is written and every OUSR row is returned.
        /// </summary>
        internal static string GetQueryGetUser(bool activeUsersOnly, CultureInfo cultureInfo)
        {
            StringBuilder sb = new StringBuilder(255);

            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeColumnName("INTERNAL_K"));
            sb.Append(", ");
            sb.Append(SqlCommandHelper.EscapeColumnName("U_NAME"));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("OUSR"));
            // Active means not locked and with a GROUPS value other than 99. Both conditions must
            // hold.
            if (activeUsersOnly)
            {
                sb.Append(" WHERE ");
                sb.Append(SqlCommandHelper.EscapeColumnName("Locked"));
                sb.Append(" = ");
                sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("N", cultureInfo));
                sb.Append(" AND ");
                sb.Append(SqlCommandHelper.EscapeColumnName("GROUPS"));
                // The 99 is written into the SQL directly rather than through
                // FormatAndEscapeColumnValue, because it is a fixed integer and not caller input.
                sb.Append(" <> 99");
            }
            sb.Append(" ORDER BY ");
            sb.Append(SqlCommandHelper.EscapeColumnName("U_NAME"));

            return sb.ToString();
        }

        /// <summary>
        /// Returns account code and name for accounts that are not frozen and are postable, sorted
        /// by name. The culture is used only to format the two literal flags.
        /// </summary>
        internal static string GetQueryGetGLAccounts(CultureInfo cultureInfo)
        {
            StringBuilder sb = new StringBuilder(255);

            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeColumnName("AcctCode"));
            sb.Append(", ");
            sb.Append(SqlCommandHelper.EscapeColumnName("AcctName"));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("OACT"));
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeColumnName("Frozen"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("N", cultureInfo));
            sb.Append(" AND ");
            sb.Append(SqlCommandHelper.EscapeColumnName("Postable"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));
            sb.Append(" ORDER BY ");
            sb.Append(SqlCommandHelper.EscapeColumnName("AcctName"));

            return sb.ToString();
        }

        /// <summary>
        /// Gets query for getting open follow up production orders for provided list of SBO DocEntry of production order.
        /// </summary>
        /// <param name="listOfDocEntries">List of SBO DocEntry of production order.</param>
        /// <param name="cultInfo">Culture info of DB.</param>
        /// <returns>Query.</returns>
        internal static string GetOpenFollowUpProductionOrders(List<int> listOfDocEntries, CultureInfo cultInfo)
        {

            // The alias lets OWOR join twice: the plain name stands for the given orders, and
            // OWOR2 stands for the follow-up orders that are found.
            string OWOR2 = "OWOR2";
            StringBuilder outQuery = new StringBuilder();

            outQuery.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName(OWOR2, "DocNum"));

            outQuery.AppendFormat("{0}FROM {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("OWOR"));

            outQuery.AppendFormat("{0}INNER JOIN {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"));
            outQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLCD"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "Code"));

            outQuery.AppendFormat("{0}INNER JOIN {1}", Environment.NewLine, SqlCommandHelper.EscapeTableName("TORDENIA_LIUP"));
            // Starting from a given order, the chain goes to its production line, then to that
            // line's output location, and then to lined-up records for that location that are
            // flagged as needing the ingredient to be produced.
            outQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_LIUP", "LinedUpLocationCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "OutputLocationCode"));
            outQuery.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_LIUP", "IngredientMustBeProduced"), SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultInfo));

            outQuery.AppendFormat("{0}INNER JOIN {1} AS {2}"
                , Environment.NewLine
                , SqlCommandHelper.EscapeTableName("OWOR")
                , SqlCommandHelper.EscapeTableName(OWOR2));
            // A follow-up order is any OWOR2 order on the production line named by such a lined-up
            // record. There is no DISTINCT, so one DocNum can appear several times, for example
            // when several given orders lead to the same line.
            outQuery.AppendFormat(" ON {0} = {1}"
                , SqlCommandHelper.EscapeTableColumnName(OWOR2, "U_TORDENIA_PLCD")
                , SqlCommandHelper.EscapeTableColumnName("TORDENIA_LIUP", "ProductionLineCode"));

            // An empty list leaves the parentheses empty, which SQL rejects, so callers must pass
            // at least one entry. Duplicate entries are simply repeated in the list.
            outQuery.AppendFormat("{0}WHERE {1} in (", Environment.NewLine, SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"));
            string separator = "";
            // The separator starts empty and becomes a comma after the first value, so two entries
            // yield two formatted values with exactly one comma between them.
            foreach (int docEntry in listOfDocEntries)
            {
                outQuery.Append(separator);
                outQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
                separator = ", ";
            }
            outQuery.Append(")");

            // An order counts as open if its status is not C or L and its TORDENIA status is S or H.
            outQuery.AppendFormat(" AND {0} NOT IN ( {1}, {2} )",
                SqlCommandHelper.EscapeTableColumnName(OWOR2, "Status"),
                SqlCommandHelper.FormatAndEscapeColumnValue("C", cultInfo),
                SqlCommandHelper.FormatAndEscapeColumnValue("L", cultInfo));

            outQuery.AppendFormat(" AND {0} IN ( {1}, {2} )",
                SqlCommandHelper.EscapeTableColumnName(OWOR2, "U_TORDENIA_PRST"),
                SqlCommandHelper.FormatAndEscapeColumnValue("S", cultInfo),
                SqlCommandHelper.FormatAndEscapeColumnValue("H", cultInfo));

            // Only OWOR2.DocNum is selected, so the caller gets document numbers, not DocEntry
            // keys.
            return outQuery.ToString();
        }
    }
}
