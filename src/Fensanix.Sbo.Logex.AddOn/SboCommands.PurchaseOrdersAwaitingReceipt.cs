/*
 * Builds SQL text for two lookups without running either. The first returns a query builder that
 * lists open purchase orders still waiting for receipt. When reserve invoices are allowed, it adds
 * open reserve invoices through a UNION and numbers every row in a derived table named SubQuery.
 * The second returns a plain string that lists units linked to given master LUIDs, minus an
 * exclusion list. Both pass names and values through SqlCommandHelper escaping, and callers run
 * the result.
 */
namespace Fensanix.Sbo.Logex.AddOn
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using Fensanix.Foundation.Data.DbClient;
    using Fensanix.Foundation.Data.SqlClient;

    public static partial class SboCommands
    {

        /// <summary>
        /// Each result row has VisOrder, DocEntry, DocNum, CardCode, CardName, Address2, NumAtCard,
        /// DocDueDate, ObjType and ObjTHidden. The warehouse and cardCode filters apply to both
        /// halves of the UNION.
        /// </summary>
        internal static DbQueryBuilder GetOpenPurchaseOrders(IList<string> sboWarehouses, bool reserveInvoiceAllowed, string cardCode, DbTool dbTool)
        {
            // With reserve invoices off, the three-argument overload's builder is returned as is,
            // and none of the UNION or row numbering below is built.
            if (!reserveInvoiceAllowed)
            {
                return GetOpenPurchaseOrders(sboWarehouses, cardCode, dbTool);
            }

            // The whole UNION is wrapped as a derived table so ROW_NUMBER counts across both
            // halves. VisOrder follows DocEntry alone, not the final ObjType order. For example,
            // an invoice with DocEntry 3 gets VisOrder 1 and an order with DocEntry 5 gets 2, yet
            // the order may be listed first.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            queryBuilder.AppendFormat("SELECT CAST( ROW_NUMBER() OVER( ORDER BY {0} ) AS INT) AS {1}, * FROM (", SqlCommandHelper.EscapeTableColumnName("SubQuery", "DocEntry"), SqlCommandHelper.EscapeColumnName("VisOrder"));
            queryBuilder.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocEntry"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocNum"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "CardCode"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "CardName"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "Address2"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "NumAtCard"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocDueDate"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "ObjType"));
            // ObjType is selected a second time under the alias ObjTHidden. UNION matches columns
            // by position, so the invoice half repeats these columns in the same order.
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias("OPOR", "ObjType", "ObjTHidden"));
            queryBuilder.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("OPOR"));
            // POR1 is joined only when warehouses filter the lines. The join yields one row per
            // order line, and the GROUP BY further down folds these back to one row per order.
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                queryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("POR1"));
                queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("POR1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("OPOR", "DocEntry"));
            }
            // The open status value is formatted with the tool's culture, while the invoice half
            // uses the invariant culture for its literals.
            queryBuilder.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocStatus"), SqlCommandHelper.FormatAndEscapeColumnValue("O", dbTool.CultureInfo));
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                queryBuilder.AppendFormat("\r\n AND {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("POR1", "WhsCode"), SqlCommandHelper.FormatAndEscapeColumnValue(sboWarehouses, dbTool.CultureInfo));
            }
            // A null or empty cardCode leaves the vendor unrestricted.
            if (!string.IsNullOrEmpty(cardCode))
            {
                queryBuilder.AppendFormat("\r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPOR", "CardCode"), SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, dbTool.CultureInfo));
            }

            // Keeps only orders with at least one open line whose open quantity is not fully
            // covered by TORDENIA_COLI rows, or that has no TORDENIA_COLI row at all. For example, with
            // OpenQty 10, TORDENIA_COLI quantities of 4 and 6 sum to 10 and the group drops out, while
            // a single 4 keeps the order.
            queryBuilder.AppendFormat("\r\n AND {0} IN (", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocEntry"));
            queryBuilder.AppendFormat("\r\n SELECT {0} FROM {1}", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocEntry"), SqlCommandHelper.EscapeTableName("OPOR"));
            queryBuilder.AppendFormat("\r\n INNER JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName("POR1"), SqlCommandHelper.EscapeTableColumnName("POR1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("OPOR", "DocEntry"));

            // A TORDENIA_COLI row matches a purchase order line when its BaseEntry and BaseLine
            // equal the line's DocEntry and LineNum.
            queryBuilder.AppendFormat("\r\n LEFT JOIN {0} ON {1} = {2} AND {3} = {4}", SqlCommandHelper.EscapeTableName("TORDENIA_COLI"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry"), SqlCommandHelper.EscapeTableColumnName("POR1", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseLine"), SqlCommandHelper.EscapeTableColumnName("POR1", "LineNum"));
            queryBuilder.AppendFormat("\r\n WHERE {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("POR1", "LineStatus"), SqlCommandHelper.FormatAndEscapeColumnValue("O", dbTool.CultureInfo));
            // The grouping includes the line number, so two open lines of one order with the same
            // ItemCode and OpenQty stay in separate groups.
            queryBuilder.AppendFormat("\r\n GROUP BY {0}, {1}, {2}, {3}, {4}", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry"), SqlCommandHelper.EscapeTableColumnName("POR1", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("POR1", "OpenQty"), SqlCommandHelper.EscapeTableColumnName("POR1", "LineNum"));
            // When there is no TORDENIA_COLI match, SUM is NULL and the != comparison is not true. The
            // IS NULL test is what keeps lines with nothing linked yet.
            queryBuilder.AppendFormat("\r\n HAVING {0} != SUM({1}) OR {2} IS NULL)", SqlCommandHelper.EscapeTableColumnName("POR1", "OpenQty"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry"));

            // Grouping on every selected column except the alias collapses duplicate order rows
            // created by the POR1 join. ObjTHidden needs no entry because it is the same column as
            // ObjType.
            queryBuilder.AppendFormat("\r\n GROUP BY {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocEntry"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocNum"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "CardCode"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "CardName"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "Address2"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "NumAtCard"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocDueDate"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "ObjType"));



            // UNION, not UNION ALL, so any row identical across both halves also appears only
            // once.
            queryBuilder.Append("\r\n UNION");
            queryBuilder.AppendFormat("\r\nSELECT {0}", SqlCommandHelper.EscapeTableColumnName("OPCH", "DocEntry"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPCH", "DocNum"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPCH", "CardCode"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPCH", "CardName"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPCH", "Address2"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPCH", "NumAtCard"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPCH", "DocDueDate"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPCH", "ObjType"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias("OPCH", "ObjType", "ObjTHidden"));
            queryBuilder.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("OPCH"));

            // Unlike the purchase order half, PCH1 is always joined, because the line-level status
            // and item filters below need it whatever the warehouse list holds.
            queryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("PCH1"));
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("PCH1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("OPCH", "DocEntry"));


            // Restricts reserve invoices to lines whose item appears in TORDENIA_OITM_MANAGED_BY_TORDENIA
            // and is an inventory item (checked below).
            queryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // The NOLOCK hint is placed on this join's table only, so reads of the managed-item
            // list are not held up by locks on it.
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("PCH1", "ItemCode"));

            // An invoice line qualifies only when all of these hold: open inventory status on
            // header and line, not cancelled, isIns set to Y, an open line, and a managed item
            // flagged as an inventory item.
            queryBuilder.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPCH", "InvntSttus"), SqlCommandHelper.FormatAndEscapeColumnValue("O", CultureInfo.InvariantCulture));
            queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPCH", "CANCELED"), SqlCommandHelper.FormatAndEscapeColumnValue("N", CultureInfo.InvariantCulture));
            queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPCH", "isIns"), SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
            queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("PCH1", "LineStatus"), SqlCommandHelper.FormatAndEscapeColumnValue("O", CultureInfo.InvariantCulture));
            queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("PCH1", "InvntSttus"), SqlCommandHelper.FormatAndEscapeColumnValue("O", CultureInfo.InvariantCulture));
            queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntItem"), SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));


            // With no warehouses given, invoice lines in every warehouse pass.
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                queryBuilder.AppendFormat("\r\n AND {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("PCH1", "WhsCode"), SqlCommandHelper.FormatAndEscapeColumnValue(sboWarehouses, dbTool.CultureInfo));
            }
            if (!string.IsNullOrEmpty(cardCode))
            {
                queryBuilder.AppendFormat("\r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPCH", "CardCode"), SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, dbTool.CultureInfo));
            }



            // Collapses the one-row-per-line join result into one row per invoice, in step with
            // the purchase order half.
            queryBuilder.AppendFormat("\r\n GROUP BY {0}", SqlCommandHelper.EscapeTableColumnName("OPCH", "DocEntry"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPCH", "DocNum"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPCH", "CardCode"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPCH", "CardName"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPCH", "Address2"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPCH", "NumAtCard"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPCH", "DocDueDate"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPCH", "ObjType"));

            // Closes the derived table. Its alias SubQuery is what ROW_NUMBER and ORDER BY refer
            // to. Sorting by ObjType first puts each document type in its own block, ordered by
            // DocEntry within it.
            queryBuilder.AppendFormat(") AS {0}", SqlCommandHelper.EscapeTableName("SubQuery"));
            queryBuilder.AppendFormat("\r\nORDER BY {0}, {1}", SqlCommandHelper.EscapeTableColumnName("SubQuery", "ObjType"), SqlCommandHelper.EscapeTableColumnName("SubQuery", "DocEntry"));

            // The builder is returned unexecuted, so the caller decides when to run it.
            return queryBuilder;
        }

        /// <summary>
        /// Returns SQL listing MasterLUID, LUID and SSCC for units linked to any of masterLuids.
        /// Units in luids are left out. The inner join on TORDENIA_INVT limits the result to units that
        /// have an inventory row, and a unit with several such rows appears once per row.
        /// </summary>
        internal static string GetLuidsOnMasterLuidNotInList(Collection<int> masterLuids, Collection<int?> luids, CultureInfo cultureInfo)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LMLU", "MasterLUID");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LMLU", "LUID");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LUID", "SSCC");
            sb.Append("\r\n FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LMLU"));
            sb.Append("\r\n INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            sb.Append(" ON ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LUID", "InternalKey"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LMLU", "LUID"));
            sb.Append("\r\n INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            sb.Append(" ON ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "LogUnitIdentKey"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LUID", "InternalKey"));
            sb.Append("\r\n WHERE ");
            sb.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_LMLU"));
            sb.Append(".");
            sb.Append(SqlCommandHelper.EscapeColumnName("MasterLUID"));
            sb.Append(" IN ( ");
            // The master LUIDs are formatted with the caller's culture, while the excluded LUIDs
            // below use the invariant culture.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(masterLuids, cultureInfo));
            sb.Append(" ) ");

            // The exclusion is added only if at least one entry has a value, and null entries are
            // skipped. A NULL inside NOT IN would make the test never true and remove every row.
            // For example, luids {null, 7, null, 9} yield NOT IN ( 7, 9 ).
            if (luids != null && luids.Count > 0 && luids.Any(l => l.HasValue))
            {
                sb.AppendFormat("\r\n AND  {0}.{1}  NOT IN ( ", SqlCommandHelper.EscapeTableName("TORDENIA_LMLU"), SqlCommandHelper.EscapeColumnName("LUID"));
                // The separator starts empty so the first written value has no leading comma, and
                // it only becomes ", " once a value has been written.
                var comma = "";
                foreach (int? masterLuid in luids)
                {
                    if (masterLuid.HasValue)
                    {
                        sb.Append(comma);
                        sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(masterLuid.Value, CultureInfo.InvariantCulture));
                        comma = ", ";
                    }
                }

                sb.Append(" ) ");
            }

            // Unlike GetOpenPurchaseOrders, this returns finished SQL text rather than a builder,
            // so nothing more can be appended through a builder.
            return sb.ToString();
        }
    }


}
