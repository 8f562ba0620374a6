/*
 * Builds SQL query text for proposal lines (TORDENIA_PLPL) that point at production orders, and
 * for packaging-type and unit-of-measure lookups of an item. Each method only returns a string and
 * keeps no state, so the caller must run the text and read the columns in the order they are
 * selected. The two methods that take a DbTool get their builder from it, together with the NOLOCK
 * hint, the IFNULL function and literal quoting through AsString. The other two use a plain
 * StringBuilder and format values with SqlCommandHelper, using the culture passed in or the
 * invariant culture. All parameter values are written into the SQL text as literals, not bound as
 * parameters.
 */
using System;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns the DocEntry and LineNum of each production order line that still needs more
        /// quantity on proposals. Only lines of orders that have at least one open line in the
        /// given proposal are considered. A line's open proposed quantity is compared with its
        /// planned quantity, reduced by a percentage tolerance and by the quantity already picked.
        /// Lines whose open proposed quantity is already at or above that remaining amount are left
        /// out.
        /// </summary>
        internal static string GetProposalLinesForProductionWithIncompleteQuantity(int proposalEntry, DbTool dbTool)
        {
            // The DbTool builder supplies WITH_NOLOCK, IFNULL and AsString, so those parts follow
            // whatever the builder writes for the connected database.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            queryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "DocEntry");
            queryBuilder.Append("\r\n , ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "LineNum");
            queryBuilder.Append("\r\n FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("WOR1"));
            queryBuilder.Append("\r\n INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // The NOLOCK hint is applied to the managed-items table only. The other tables in this
            // query are read without it.
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "ItemCode");
            queryBuilder.Append("\r\n LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("WTQ1"));
            queryBuilder.Append(" ON ");
            // The order line can also be reached through a WTQ1 line that points back at it
            // through U_TORDENIA_PRDE and U_TORDENIA_PRDL. Proposal lines based on that WTQ1 line are then
            // counted by the OR branch below.
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "U_TORDENIA_PRDE");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "DocEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "U_TORDENIA_PRDL");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "LineNum");
            // This join has no filter on TORDENIA_PLPL.DocEntry, so open lines from every proposal
            // that point at the order line, or at its WTQ1 line, are summed in the HAVING clause,
            // not only lines of proposalEntry.
            queryBuilder.Append("\r\n LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            queryBuilder.Append(" ON ");
            queryBuilder.Append("( ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "DocEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseLine");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "LineNum");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseType");
            queryBuilder.Append(" = ");
            // BaseType must match the production order object type. Otherwise a proposal line with
            // the same BaseEntry and BaseLine from a different base document would be counted.
            queryBuilder.Append(queryBuilder.AsString(SboObjectTypes.ProductionOrder));
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "LineStatus");
            queryBuilder.Append(" = ");
            // Only open proposal lines ('O') add to the summed quantity. If a line has no open
            // proposal line, its sum is 0.
            queryBuilder.Append(queryBuilder.AsString("O"));
            // Second branch: a proposal line based on the transfer request line that was found
            // through the WTQ1 join counts for this order line as well.
            queryBuilder.Append(") OR ( ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "DocEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseLine");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "LineNum");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseType");
            queryBuilder.Append(" = ");
            queryBuilder.Append(queryBuilder.AsString(SboObjectTypes.InventoryTransferRequest));
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "LineStatus");
            queryBuilder.Append(" = ");
            queryBuilder.Append(queryBuilder.AsString("O"));
            queryBuilder.Append(")");

            //Needs to be left joined, because the the where is set to P and R 
            //this way every not released and released item will be listed
            queryBuilder.Append("\r\n LEFT JOIN (");
            
            queryBuilder.Append("\r\n SELECT ");
            // The derived table yields one picked quantity per order line, or one per order header
            // for 'D' orders. It lists only orders whose status is 'P' or 'R'.
            SqlCommandHelper.AddTableColumnName(queryBuilder, "OWOR", "DocEntry");
            // For orders of type 'D', LineNum becomes -1 and QtyPicked comes from the header's
            // U_TORDENIA_QTYP. For other types both come from the order line.
            queryBuilder.AppendFormat(", CASE WHEN {0} = {1} THEN -1 ELSE {2} END AS {3} ",
                          SqlCommandHelper.EscapeTableColumnName("OWOR", "Type"),
                          SqlCommandHelper.FormatAndEscapeColumnValue("D", dbTool.CultureInfo),
                          SqlCommandHelper.EscapeTableColumnName("WOR1", "LineNum"),
                          SqlCommandHelper.EscapeColumnName("LineNum"));

            // For example, a non-'D' order line with U_TORDENIA_QTYP 20 gives QtyPicked 20. A 'D'
            // order takes the value from the header column instead.
            queryBuilder.AppendFormat(", CASE WHEN {0} = {1} THEN {2} ELSE {3} END AS {4} ",
                          SqlCommandHelper.EscapeTableColumnName("OWOR", "Type"),
                          SqlCommandHelper.FormatAndEscapeColumnValue("D", dbTool.CultureInfo),
                          SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_QTYP"),
                          SqlCommandHelper.EscapeTableColumnName("WOR1", "U_TORDENIA_QTYP"),
                          SqlCommandHelper.EscapeColumnName("QtyPicked"));

            queryBuilder.Append("\r\n FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OWOR"));
            // Adding the Type <> 'D' condition to the ON clause keeps WOR1 out for 'D' orders. The
            // LEFT JOIN then returns one row per 'D' order, with null WOR1 columns, which the CASE
            // expressions replace with -1 and the header quantity.
            queryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("WOR1"));
            queryBuilder.AppendFormat(" ON {0} = {1} ",
                          SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"),
                          SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"));
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "OWOR", "Type");
            queryBuilder.Append(" <> ");
            queryBuilder.Append(queryBuilder.AsString("D"));

            queryBuilder.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "OWOR", "Status");
            // Status 'P' or 'R' is checked only inside the derived table. An order line of any
            // other status keeps a null QtyPicked, and the HAVING clause treats that as 0.
            queryBuilder.AppendFormat(" IN ({0}, {1} ) ", queryBuilder.AsString("P"), queryBuilder.AsString("R"));
            queryBuilder.Append("\r\n) ");

            queryBuilder.AppendFormat("\r\n AS {0}", SqlCommandHelper.EscapeTableName("PickedLines"));
            // The join needs both DocEntry and LineNum to match. A 'D' order's row carries LineNum
            // -1, so it matches only a WOR1 line numbered -1. Any other line of that order gets a
            // null QtyPicked.
            queryBuilder.AppendFormat(" ON {0} = {1} ",
                          SqlCommandHelper.EscapeTableColumnName("PickedLines", "DocEntry"),
                          SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"));
            queryBuilder.AppendFormat(" AND {0} = {1} ",
                          SqlCommandHelper.EscapeTableColumnName("PickedLines", "LineNum"),
                          SqlCommandHelper.EscapeTableColumnName("WOR1", "LineNum"));

            // The subquery picks whole orders. Once any line of an order has an open line in
            // proposalEntry, every line of that order is checked against the filters below.
            queryBuilder.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "DocEntry");
            queryBuilder.Append(" IN (\r\n SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "DocEntry");
            queryBuilder.Append("\r\n FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("WOR1"));
            queryBuilder.Append("\r\n INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "DocEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseLine");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "LineNum");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseType");
            queryBuilder.Append(" = ");
            queryBuilder.Append(queryBuilder.AsString(SboObjectTypes.ProductionOrder));

            queryBuilder.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "DocEntry");
            queryBuilder.Append(" = ");
            // proposalEntry is an int, so it is written as a bare number without quoting.
            queryBuilder.Append(proposalEntry);

            queryBuilder.Append("\r\n AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "LineStatus");
            queryBuilder.Append(" = ");
            queryBuilder.Append(queryBuilder.AsString("O"));

            queryBuilder.Append(") ");

            queryBuilder.Append("\r\n AND ");
            // IssueType is written without a table prefix, so the database resolves it from the
            // joined tables. Only lines with issue method 'M' are kept.
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("IssueType"));
            queryBuilder.AppendFormat(" = {0}", queryBuilder.AsString("M"));

            // Lines with U_TORDENIA_HBLU 'N' always pass. Lines with 'Y' pass only when U_TORDENIA_APLU is
            // also 'Y'. Any other value drops the line.
            queryBuilder.AppendFormat("\r\n AND ( {0} = {1} OR ({0} = {2} AND {3} = {2}))",
                                SqlCommandHelper.EscapeTableColumnName("WOR1", "U_TORDENIA_HBLU"),
                                queryBuilder.AsString("N"),
                                queryBuilder.AsString("Y"),
                                SqlCommandHelper.EscapeTableColumnName("WOR1", "U_TORDENIA_APLU"));

            queryBuilder.Append("\r\n AND ");
            // Only lines with U_TORDENIA_OPTI 'N' are kept. A null value does not equal 'N', so
            // such lines drop out, unlike U_TORDENIA_UFTR below.
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "U_TORDENIA_OPTI");
            queryBuilder.Append(" = ");
            queryBuilder.Append(queryBuilder.AsString("N"));

            // Only inventory items that are in TORDENIA_OITM_MANAGED_BY_TORDENIA are returned, because of
            // the inner join above.
            queryBuilder.Append("\r\n AND ");
            // InvntItem 'Y' limits the result to inventory items.
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntItem");
            queryBuilder.Append(" = ");
            queryBuilder.Append(queryBuilder.AsString("Y"));

            queryBuilder.Append("\r\n AND ");
            // A null U_TORDENIA_UFTR counts as 'N', so lines where it was never set are kept.
            queryBuilder.Append(queryBuilder.IFNULL);
            queryBuilder.Append("(");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_UFTR"));
            queryBuilder.AppendFormat(" , {0}) = {0} ", queryBuilder.AsString("N"));

            // Grouping by the order line and its quantity columns lets SUM run over the joined
            // proposal lines while the HAVING clause can still use PlannedQty, the tolerance and
            // QtyPicked.
            queryBuilder.Append("\r\n GROUP BY ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "DocEntry");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "LineNum");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "U_TORDENIA_QTYTOLPCT");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "PlannedQty");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "U_TORDENIA_QTYP");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "PickedLines", "QtyPicked");
            // Example: PlannedQty 100 and U_TORDENIA_QTYTOLPCT 5 give 100 * (1 - 5/100) = 95.
            // QtyPicked 20 leaves 75. Open proposal quantities summing to 70 keep the line,
            // because 70 < 75; a sum of 75 drops it. A null tolerance or a null QtyPicked counts
            // as 0.
            queryBuilder.AppendFormat("\r\n HAVING SUM(" + queryBuilder.IFNULL +
                "({0},0)) < (({1} * (1 - " + queryBuilder.IFNULL + "({2},0)/100)) - " + queryBuilder.IFNULL + "( {3}, 0) ) ",
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "Quantity"),
                            SqlCommandHelper.EscapeTableColumnName("WOR1", "PlannedQty"),
                            SqlCommandHelper.EscapeTableColumnName("WOR1", "U_TORDENIA_QTYTOLPCT"),
                            SqlCommandHelper.EscapeTableColumnName("PickedLines", "QtyPicked"));

            // The query ends after HAVING and has no ORDER BY, so rows come back in whatever order
            // the database chooses.
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Returns the DocEntry of each production order with status 'P' that a line of the given
        /// proposal points at. There is no DISTINCT, so an order appears once per proposal line
        /// that references it. LineStatus is not checked, so closed proposal lines count here as
        /// well.
        /// </summary>
        internal static string GetProposalLinesForProductionNotReleased(int proposalEntry, CultureInfo dbCultureInfo)
        {
            StringBuilder queryBuilder = new StringBuilder();

            queryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "OWOR", "DocEntry");

            queryBuilder.Append("\r\n FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OWOR"));
            queryBuilder.Append("\r\n INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "OWOR", "DocEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseType");
            queryBuilder.Append(" = ");
            // The object type value and the other literals are formatted with the culture passed
            // in, because this method has no DbTool builder.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SboObjectTypes.ProductionOrder, dbCultureInfo));

            queryBuilder.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "DocEntry");
            queryBuilder.Append(" = ");
            // Only lines of this one proposal document count.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(proposalEntry, dbCultureInfo));

            queryBuilder.Append("\r\n AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "OWOR", "Status");
            queryBuilder.Append(" = ");
            // Only orders whose status is 'P' are returned. Orders with status 'R' or any other
            // status are left out.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("P", dbCultureInfo));

            // The query has no ORDER BY, so the row order is up to the database.
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Returns the packaging types recorded for an item's transactional info records
        /// (TORDENIA_ITRI). Each row has the key, packaging type code, quantity, unit name, the
        /// packaging type's barcode, the unit's barcode from OBCD and a hide flag. itriKey and
        /// batchNumber are optional filters, while itemCode is always applied.
        /// </summary>
        public static string GetTransactionalPackagingTypes(int? itriKey, string batchNumber, string itemCode)
        {
            StringBuilder queryBuilder = new StringBuilder();

            // Columns are written as table.column pairs, one after another. Callers read them in
            // this order: ItriKey, PackagingTypeCode, Quantity, UomName, Barcode, BcdCode,
            // HideDuringEnteringQuantity.
            queryBuilder.Append("SELECT ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITPT"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("ItriKey"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITPT"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("PackagingTypeCode"));
            queryBuilder.Append(", ");

            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITPT"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
            queryBuilder.Append(", ");

            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OUOM"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("UomName"));
            queryBuilder.Append(", ");

            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_IPTY"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("Barcode"));
            queryBuilder.Append(", ");

            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OBCD"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("BcdCode"));
            queryBuilder.Append(", ");

            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_IPTY"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("HideDuringEnteringQuantity"));

            queryBuilder.Append(" FROM ");

            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITPT"));

            // The inner join to TORDENIA_ITRI drops any packaging row whose ItriKey has no
            // matching InternalKey.
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));

            queryBuilder.Append(" ON ");

            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));

            queryBuilder.Append(" = ");

            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITPT"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("ItriKey"));

            // Packaging type rows in TORDENIA_IPTY must match on both the code and the item code
            // of the info record. A packaging type defined only for another item drops the row.
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_IPTY"));

            queryBuilder.Append(" ON ");

            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITPT"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("PackagingTypeCode"));

            queryBuilder.Append(" = ");

            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_IPTY"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("PackagingTypeCode"));

            queryBuilder.Append(" AND ");

            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_IPTY"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));

            queryBuilder.Append(" = ");

            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            // The packaging type code is matched against OUOM.UomCode. A packaging type without a
            // unit of measure of the same code is not returned.
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OUOM"));
            queryBuilder.Append(" ON ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITPT"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("PackagingTypeCode"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OUOM"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("UomCode"));

            // This is a left join, so a unit with no barcode for the item still returns a row,
            // with a null BcdCode. If a unit has several barcodes for the item, the packaging type
            // appears once per barcode.
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OBCD"));
            queryBuilder.Append(" ON ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OBCD"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("UomEntry"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OUOM"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("UomEntry"));
            queryBuilder.Append(" AND ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OBCD"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));

            // The item filter is always added. Every optional filter below starts with AND and
            // relies on this WHERE being there.
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            queryBuilder.Append(" = ");
            // Item code, batch number and key are all formatted with the invariant culture, so the
            // SQL text does not depend on the current thread culture.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, CultureInfo.InvariantCulture));

            // A null or empty batch number adds no batch filter, so records for all batches of the
            // item are included.
            if (!string.IsNullOrEmpty(batchNumber))
            {
                queryBuilder.Append(" AND ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
                queryBuilder.Append(".");
                queryBuilder.Append(SqlCommandHelper.EscapeColumnName("BatchNumber"));
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(batchNumber, CultureInfo.InvariantCulture));
            }

            // With a null itriKey, every info record of the item that passes the other filters is
            // listed. With a value, at most that one record's packaging types are listed.
            if (itriKey != null)
            {
                queryBuilder.Append(" AND ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
                queryBuilder.Append(".");
                queryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itriKey, CultureInfo.InvariantCulture));
            }

            // Only keys that appear in TORDENIA_INVT for the same item are listed.
            queryBuilder.Append(" AND ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
            queryBuilder.Append(" IN (SELECT  ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("ItemTransactionalInfoKey"));
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, CultureInfo.InvariantCulture));
            queryBuilder.Append(" ) ");

            // Rows are grouped by info record key. Within each key the largest packaging quantity
            // comes first, and the packaging type code breaks ties.
            queryBuilder.Append(" ORDER BY ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITPT"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
            queryBuilder.Append(" DESC ");

            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITPT"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("PackagingTypeCode"));

            // The text is built fully before it is returned. Nothing is run against the database
            // here.
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Builds the query for the item's unit-of-measure group rows, with base and alternative
        /// quantities. No row comes back unless the item is in TORDENIA_OITM_MANAGED_BY_TORDENIA.
        /// </summary>
        public static string GetUomGroupAndLinkedPackagingTypesWithQyt(string itemCode, string packagingTypeCode, DbTool dbTool)
        {
            // The DbTool builder supplies WITH_NOLOCK for the managed-items table, while literals
            // are formatted with SqlCommandHelper and the invariant culture.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            queryBuilder.Append("SELECT ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "UgpEntry"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("OUOM", "UomCode"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("UGP1", "BaseQty"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("UGP1", "AltQty"));
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            // UGP1 and OUOM are left joined, so an item whose group has no UGP1 rows still gives
            // one row with null UomCode, BaseQty and AltQty.
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("UGP1"));
            queryBuilder.Append(" ON ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("UGP1", "UgpEntry"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "UgpEntry"));
            // The unit code comes from OUOM through UGP1.UomEntry, and that code is what gets
            // compared with packagingTypeCode below.
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OUOM"));
            queryBuilder.Append(" ON ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("UGP1", "UomEntry"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("OUOM", "UomEntry"));
            // The item filter is always applied. An item code not in the managed-items table
            // returns no rows.
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, CultureInfo.InvariantCulture));
            // When the item's UgpEntry is -1, the packaging type filter is skipped. For any other
            // group, only the row whose UomCode equals packagingTypeCode is kept, and no match
            // means an empty result.
            queryBuilder.Append(" AND ( ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "UgpEntry"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(-1, CultureInfo.InvariantCulture));
            queryBuilder.Append(" OR ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("OUOM", "UomCode"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(packagingTypeCode, CultureInfo.InvariantCulture));
            queryBuilder.Append(" ) ");

            // The query has no ORDER BY. With the -1 branch, the rows come back in whatever order
            // the database gives.
            return queryBuilder.ToString();
        }
    }
}
