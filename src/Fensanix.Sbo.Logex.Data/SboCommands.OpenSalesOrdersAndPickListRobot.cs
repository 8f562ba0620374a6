/*
 * Builds the SQL text for the sales-order, pick-list robot and wave queries of the logistics
 * module, one static method per query. Each method builds its text on a DbQueryBuilder or a
 * StringBuilder in clause order and returns the result as a string; the wave-splitting method
 * returns the builder itself. Optional filters are added only when their argument is non-empty,
 * with a connector variable that starts as WHERE and becomes AND after the first filter. On MSSQL
 * the two stock-status methods first emit an EXEC of a stored procedure and a GO, then read a temp
 * table; other servers read the view directly. The methods share no state and can be called in any
 * order.
 */
#region Using directives

using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Collections.ObjectModel;

using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;

using SAPbobsCOM;

#endregion

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Builds one row per open, confirmed sales order with at least one line still to deliver,
        /// summing open and total quantity, volume, weight and price over those lines. Items must
        /// be inventory items listed in TORDENIA_OITM_MANAGED_BY_TORDENIA. A non-empty unionQuery is appended
        /// after a UNION, so it must return the same columns in the same order.
        /// </summary>
        public static string GetQueryGetAllOpenSalesOrderNotDelivered(string tordeniaWhsCode, string unionQuery, DbTool dbTool)
        {
            // Every later Append adds to this one builder in sequence, so the order of the calls
            // below is the order of the clauses in the SQL text.
            DbQueryBuilder sb = dbTool.GetQueryBuilder(false);

            // The non-aggregated columns selected here are the same ones listed in GROUP BY
            // further down, so each group already yields one row.
            sb.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "ORDR", "ObjType", "ObjType");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "ORDR", "DocEntry", "DocEntry");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "ORDR", "DocNum", "DocNum");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "ORDR", "CardCode", "CardCode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "ORDR", "CardName", "CardName");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "ORDR", "ShipToCode", "ShipToCode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "ORDR", "Address2", "ShipToAddress");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "ORDR", "DocDueDate", "DocDueDate");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "OSHP", "TrnspName", "ShippingType");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "ORDR", "NumAtCard", "NumAtCard");
            sb.Append(", ");

            // Sums only over lines that survive every join and WHERE condition below, so lines of
            // unmanaged, closed or fully locked items add nothing.
            sb.Append("SUM(");
            SqlCommandHelper.AddTableColumnName(sb, "RDR1", "OpenQty");
            sb.Append(") AS \"OpenQuantity\"");
            sb.Append(", ");

            // Per unit, SVolume is multiplied by SizeInMM three times and then by 1E-9, then by
            // the open quantity. SVolume 2 with SizeInMM 1000 gives 2 * 1E9 * 1E-9 = 2 per unit,
            // so an open quantity of 3 gives 6. If the measurement or unit row is missing, the
            // product is NULL and SUM skips that line.
            sb.Append("SUM(");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MEASUREMENTS", "SVolume");
            sb.Append(" * ");
            SqlCommandHelper.AddTableColumnName(sb, "OLGT", "SizeInMM");
            sb.Append(" * ");
            SqlCommandHelper.AddTableColumnName(sb, "OLGT", "SizeInMM");
            sb.Append(" * ");
            SqlCommandHelper.AddTableColumnName(sb, "OLGT", "SizeInMM");
            sb.Append(" * ");
            sb.Append("1E-9");
            sb.Append(" * ");
            SqlCommandHelper.AddTableColumnName(sb, "RDR1", "OpenQty");
            sb.Append(") AS \"OpenVolume\"");
            sb.Append(", ");

            // Same pattern with a single factor: SWeight1 0.5, WightInMG 1000000 and the 1E-6
            // scale give 0.5 per unit, so an open quantity of 4 adds 2. A missing measurement or
            // unit row makes the line NULL, and SUM ignores it.
            sb.Append("SUM(");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MEASUREMENTS", "SWeight1");
            sb.Append(" * ");
            SqlCommandHelper.AddTableColumnName(sb, "OWGT", "WightInMG");
            sb.Append(" * ");
            sb.Append("1E-6");
            sb.Append(" * ");
            SqlCommandHelper.AddTableColumnName(sb, "RDR1", "OpenQty");
            sb.Append(") AS \"OpenWeight\"");
            sb.Append(", ");

            // Prorates the line total by the share still open. The multiplication is evaluated
            // before the division, so LineTotal 100, OpenQty 4 and Quantity 10 give 400 / 10 = 40.
            sb.Append("SUM(");
            SqlCommandHelper.AddTableColumnName(sb, "RDR1", "LineTotal");
            sb.Append(" * ");
            SqlCommandHelper.AddTableColumnName(sb, "RDR1", "OpenQty");
            sb.Append(" / ");
            SqlCommandHelper.AddTableColumnName(sb, "RDR1", "Quantity");
            sb.Append(") AS \"OpenPrice\"");
            sb.Append(", ");

            // The Total columns repeat the Open ones with Quantity in place of OpenQty, so a
            // partly delivered line counts here in full.
            sb.Append("SUM(");
            SqlCommandHelper.AddTableColumnName(sb, "RDR1", "Quantity");
            sb.Append(") AS \"TotalQuantity\"");
            sb.Append(", ");

            // Two lines of the same item on one order count once.
            sb.Append("COUNT(DISTINCT ");
            SqlCommandHelper.AddTableColumnName(sb, "RDR1", "ItemCode");
            sb.Append(") AS \"UniqueItems\"");
            sb.Append(", ");

            sb.Append("SUM(");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MEASUREMENTS", "SVolume");
            sb.Append(" * ");
            SqlCommandHelper.AddTableColumnName(sb, "OLGT", "SizeInMM");
            sb.Append(" * ");
            SqlCommandHelper.AddTableColumnName(sb, "OLGT", "SizeInMM");
            sb.Append(" * ");
            SqlCommandHelper.AddTableColumnName(sb, "OLGT", "SizeInMM");
            sb.Append(" * ");
            sb.Append("1E-9");
            sb.Append(" * ");
            SqlCommandHelper.AddTableColumnName(sb, "RDR1", "Quantity");
            sb.Append(") AS \"TotalVolume\"");
            sb.Append(", ");

            sb.Append("SUM(");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MEASUREMENTS", "SWeight1");
            sb.Append(" * ");
            SqlCommandHelper.AddTableColumnName(sb, "OWGT", "WightInMG");
            sb.Append(" * ");
            sb.Append("1E-6");
            sb.Append(" * ");
            SqlCommandHelper.AddTableColumnName(sb, "RDR1", "Quantity");
            sb.Append(") AS \"TotalWeight\"");
            sb.Append(", ");

            // Unlike OpenPrice, this is the full line total with no prorating.
            sb.Append("SUM(");
            SqlCommandHelper.AddTableColumnName(sb, "RDR1", "LineTotal");
            sb.Append(") AS \"TotalPrice\"");

            sb.Append("\r\n").Append(" FROM ").Append(SqlCommandHelper.EscapeTableName("ORDR"));
            sb.Append("\r\n").Append(" INNER JOIN ").Append(SqlCommandHelper.EscapeTableName("RDR1")).Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "RDR1", "DocEntry");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "ORDR", "DocEntry");

            // The inner join limits lines to items present in TORDENIA_OITM_MANAGED_BY_TORDENIA. Lines for
            // other items are dropped and never reach the totals.
            sb.Append("\r\n").Append(" INNER JOIN ").Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA")).Append(sb.WITH_NOLOCK).Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "RDR1", "ItemCode");

            // OCRD adds no selected column, but as an inner join it drops any order whose CardCode
            // has no business partner row.
            sb.Append("\r\n").Append(" INNER JOIN ").Append(SqlCommandHelper.EscapeTableName("OCRD")).Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "ORDR", "CardCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "OCRD", "CardCode");

            // A left join, so an order without a shipping type is kept and its ShippingType is
            // NULL.
            sb.Append("\r\n").Append(" LEFT JOIN ").Append(SqlCommandHelper.EscapeTableName("OSHP")).Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "ORDR", "TrnspCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "OSHP", "TrnspCode");

            // TORDENIA_DOLL is matched on document, line and object type, so locks from another
            // document type with the same DocEntry are not counted. It is left-joined so that
            // lines with no lock row are kept.
            sb.Append("\r\n").Append(" LEFT JOIN ").Append(SqlCommandHelper.EscapeTableName("TORDENIA_DOLL")).Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_DOLL", "DocEntry");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "RDR1", "DocEntry");
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_DOLL", "LineNum");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "RDR1", "LineNum");
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_DOLL", "ObjType");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "ORDR", "ObjType");

            // Matched on both item and the line's UomEntry, so an item sold in different units of
            // measure takes the measurement row of the unit used on that line.
            sb.Append("\r\n").Append(" LEFT JOIN ").Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MEASUREMENTS")).Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MEASUREMENTS", "ItemCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "RDR1", "UomEntry");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MEASUREMENTS", "UomEntry");

            // The unit tables are reached through the measurement row. When that row is absent,
            // these joins find nothing, and the volume and weight factors are NULL.
            sb.Append("\r\n").Append(" LEFT JOIN ").Append(SqlCommandHelper.EscapeTableName("OLGT")).Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "OLGT", "UnitCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MEASUREMENTS", "SVolUnit");

            sb.Append("\r\n").Append(" LEFT JOIN ").Append(SqlCommandHelper.EscapeTableName("OWGT")).Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "OWGT", "UnitCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MEASUREMENTS", "SWght1Unit");

            // Keeps confirmed orders that are open, lines that are open, and items flagged as
            // inventory items. Literal values go through sb.AsString rather than being pasted in.
            sb.Append("\r\n").Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "ORDR", "Confirmed");
            sb.Append(" = ", sb.AsString("Y"));
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "ORDR", "DocStatus");
            sb.Append(" = ", sb.AsString('O'));
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "RDR1", "LineStatus");
            sb.Append(" = ", sb.AsString('O'));
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntItem");
            sb.Append(" = ", sb.AsString("Y"));

            // Keeps only lines where some open quantity is not yet locked. A missing TORDENIA_DOLL row
            // counts as 0 locked, so without IFNULL those lines would compare NULL and be dropped.
            // Open 5 with 5 locked gives 0 and is excluded.
            sb.Append(" AND ( ");
            SqlCommandHelper.AddTableColumnName(sb, "RDR1", "OpenQty");
            sb.Append(" - ");

            // The name of the null-replacement function comes from the builder rather than being
            // written out here.
            var ifNullFunctionName = sb.IFNULL;
            sb.Append("", ifNullFunctionName, "( ");

            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_DOLL", "LockedQuantity");
            // Closes the IFNULL call and the parenthesis opened before OpenQty, giving (OpenQty -
            // IFNULL(LockedQuantity, 0) > 0).
            sb.Append($", 0 ) > 0 )");

            // The filter applies only when tordeniaWhsCode is non-empty. The TORDENIA warehouse code is
            // mapped to its SBO warehouse, and lines are compared against that.
            if (!string.IsNullOrEmpty(tordeniaWhsCode))
            {
                sb.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sb, "RDR1", "WhsCode");
                sb.Append(" = ");
                // TOP 1 takes a single mapping row. If no TORDENIA_OSWH row has this code, the
                // subquery yields NULL, the equality is never true, and the query returns no
                // lines.
                sb.Append(" ( SELECT TOP 1 ");
                SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OSWH", "SboWhsCode", "SboWhsCode");
                sb.Append(" FROM ");
                sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
                sb.Append(" WHERE ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSWH", "Code");
                sb.Append(" = ", sb.AsString(tordeniaWhsCode));
                sb.Append(" ) ");
            }

            // The helper gets "AND" as its connector because the WHERE clause is already open at
            // this point.
            GetFrozenBusinessPartnerFilterSQLWherePart(sb, "AND");

            // Lists every non-aggregated SELECT column. A column added to the SELECT list must
            // also be added here, or the database rejects the query.
            sb.Append(" GROUP BY ");
            SqlCommandHelper.AddTableColumnName(sb, "ORDR", "ObjType");
            sb.Append(",");
            SqlCommandHelper.AddTableColumnName(sb, "ORDR", "DocEntry");
            sb.Append(",");
            SqlCommandHelper.AddTableColumnName(sb, "ORDR", "DocNum");
            sb.Append(",");
            SqlCommandHelper.AddTableColumnName(sb, "ORDR", "DocDueDate");
            sb.Append(",");
            SqlCommandHelper.AddTableColumnName(sb, "ORDR", "CardCode");
            sb.Append(",");
            SqlCommandHelper.AddTableColumnName(sb, "ORDR", "CardName");
            sb.Append(",");
            SqlCommandHelper.AddTableColumnName(sb, "ORDR", "Address2");
            sb.Append(",");
            SqlCommandHelper.AddTableColumnName(sb, "ORDR", "ShipToCode");
            sb.Append(",");
            SqlCommandHelper.AddTableColumnName(sb, "OSHP", "TrnspName");
            sb.Append(",");
            SqlCommandHelper.AddTableColumnName(sb, "ORDR", "NumAtCard");

            // The union is appended after GROUP BY. UNION, without ALL, also removes rows that
            // appear in both parts.
            if (!string.IsNullOrEmpty(unionQuery))
            {
                sb.Append("\r\n UNION ");
                sb.Append(unionQuery);
            }

            return sb.ToString();
        }
        /// <summary>
        /// Returns every row of the open-sales-orders-with-stock-not-delivered data, optionally for
        /// one warehouse. On MSSQL the script first runs the stored procedure and then reads its
        /// temp table; on other servers it reads the view of the same name directly.
        /// </summary>
        public static string GetQueryGetAllOpenSalesOrderWithStockNotDelivered(string tordeniaWarehouseCode, CultureInfo dbCulture, DbTool dbTool)
        {
            bool isMSDB = dbTool.DbServerType == DbServerType.MSSQL;

            DbQueryBuilder sb = dbTool.GetQueryBuilder(false);

            if (isMSDB)
            {
                sb.Append("EXEC ", sb.AsIdentifier("TORDENIA_SP_GetOpenSalesOrdersWithStockStatusInTmp"));
                // GO is a batch separator that client tooling understands, not a SQL statement, so
                // whatever runs this text must split it there into two batches.
                sb.Append("\r\nGO\r\n"); //go should be in separate line
            }
            // On MSSQL the temp table is aliased to the view's name, so the qualified column in
            // the WHERE clause below resolves the same way on both server types.
            string opnSalOrdStkSttusAlias = isMSDB ? sb.AsIdentifierWithAlias("TMP_GOSOWSS_1", "TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_NOT_DELIVERED") : sb.AsIdentifier("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_NOT_DELIVERED");

            sb.AppendFormat("SELECT * FROM {0}", opnSalOrdStkSttusAlias);

            if (!string.IsNullOrEmpty(tordeniaWarehouseCode))
            {
                // The value is formatted with the caller's dbCulture rather than the DbTool's
                // culture.
                sb.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_NOT_DELIVERED", "TordeniaWhsCode"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, dbCulture));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Reads the proposal view, optionally filtered by warehouse and customer. With both given,
        /// the text becomes "WHERE TordeniaWhsCode = … AND CardCode = …"; with only cardCode,
        /// CardCode gets the WHERE.
        /// </summary>
        public static string GetQueryGetPickListRobotCreateProposals(string viewName, string orderBy, string tordeniaWarehouseCode, string cardCode, DbTool dbTool)
        {
            string whereClause = " WHERE ";

            DbQueryBuilder sb = dbTool.GetQueryBuilder(false);
            // viewName is inserted as given here, while the filter columns below are escaped with
            // it as their table qualifier.
            sb.AppendFormat("SELECT * FROM {0}", viewName);
            if (!string.IsNullOrEmpty(tordeniaWarehouseCode))
            {
                sb.AppendFormat("\r\n " + whereClause + " {0} = {1}", SqlCommandHelper.EscapeTableColumnName(viewName, "TordeniaWhsCode"), SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, dbTool.CultureInfo));
                // Switches the connector so that a second filter is joined with AND instead of
                // opening a second WHERE.
                whereClause = " AND ";
            }
            if (!string.IsNullOrEmpty(cardCode))
            {
                sb.AppendFormat("\r\n " + whereClause + " {0} = {1}", SqlCommandHelper.EscapeTableColumnName(viewName, "CardCode"), SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, dbTool.CultureInfo));
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                // orderBy is appended verbatim after the filters, so it must already be valid
                // ORDER BY text for this view.
                sb.AppendFormat("\r\n ORDER BY {0}", orderBy);
            }
            return sb.ToString();
        }


        /// <summary>
        /// Builds the same filter shape as the proposal query but on a plain StringBuilder. dbTool
        /// is used here only for its CultureInfo when formatting the filter values.
        /// </summary>
        internal static string GetQueryGetPickListRobotCreatePickLists(string viewName, string orderBy, string tordeniaWarehouseCode, string cardCode, DbTool dbTool)
        {
            string whereClause = " WHERE ";

            var sb = new StringBuilder();
            sb.AppendFormat("SELECT * FROM {0} ", viewName);
            if (!string.IsNullOrEmpty(tordeniaWarehouseCode))
            {
                sb.AppendFormat("\r\n " + whereClause + " {0} = {1}", SqlCommandHelper.EscapeTableColumnName(viewName, "TordeniaWhsCode"), SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, dbTool.CultureInfo));
                whereClause = " AND ";
            }
            if (!string.IsNullOrEmpty(cardCode))
            {
                sb.AppendFormat("\r\n " + whereClause + " {0} = {1}", SqlCommandHelper.EscapeTableColumnName(viewName, "CardCode"), SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, dbTool.CultureInfo));
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                sb.AppendFormat("\r\n ORDER BY {0}", orderBy);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the builder rather than a string, with 0 added through ParameterWithValue, so
        /// the caller executes the builder together with its parameter. Types whose
        /// U_NumOfPlPerWave is 0 or NULL are left out, because NULL &gt; 0 is never true.
        /// </summary>
        public static DbQueryBuilder GetQueryGetWaveSplittingCountForPicklistTypes(DbTool dbTool)
        {
            DbQueryBuilder sb = dbTool.GetQueryBuilder(false);
            sb.Select
                .EscTableColumnName("@TORDENIA_PLTY",  "Code")
                .Comma.EscTableColumnName("@TORDENIA_PLTY", "U_NumOfPlPerWave")
                .From.EscTableName("@TORDENIA_PLTY")
                .Where.EscTableColumnName("@TORDENIA_PLTY", "U_NumOfPlPerWave").Gt.ParameterWithValue(0);
            return sb;
        }

        /// <summary>
        /// When grouping by pick list type, the view is joined to TORDENIA_PLHE on DocEntry, which adds
        /// PickListType and DueDate. Rows of the view without a matching pick list header are then
        /// dropped.
        /// </summary>
        public static string GetQueryGetPickListRobotGroupIntoWaves(string viewName, string tordeniaWarehouseCode, string cardCode, bool usePickListTypeGrouping, DbTool dbTool)
        {
            string whereClause = " WHERE ";

            DbQueryBuilder sb = dbTool.GetQueryBuilder(false);
            // The alias is the table name itself and qualifies the added columns, so it must match
            // the table joined below.
            const string pickHeadAlias = "TORDENIA_PLHE";

            // The two usePickListTypeGrouping checks must stay paired. The extra columns selected
            // here exist only when the join below is added.
            sb.Select.EscTableName(viewName).Append(".*");
            if (usePickListTypeGrouping)
            {
                sb.Comma.EscTableColumnName(pickHeadAlias, "PickListType")
                .Comma.EscTableColumnName(pickHeadAlias, "DueDate");
            }
            sb.From.EscTableName(viewName);
            if (usePickListTypeGrouping)
            {
                sb.InnerJoin.EscTableName("TORDENIA_PLHE").On.EscTableColumnName(viewName, "DocEntry").Eq.EscTableColumnName("TORDENIA_PLHE", "DocEntry");
            }

            // The filters qualify their columns with viewName, so they apply to the view's columns
            // even when the header table is joined.
            if (!string.IsNullOrEmpty(tordeniaWarehouseCode))
            {
                sb.AppendFormat("\r\n " + whereClause + " {0} = {1}", SqlCommandHelper.EscapeTableColumnName(viewName, "TordeniaWhsCode"), SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, dbTool.CultureInfo));
                whereClause = " AND ";
            }
            if (!string.IsNullOrEmpty(cardCode))
            {
                sb.AppendFormat("\r\n " + whereClause + " {0} = {1}", SqlCommandHelper.EscapeTableColumnName(viewName, "CardCode"), SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, dbTool.CultureInfo));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the DocEntry of each pick list header in the given wave, excluding the caller's
        /// own pick lists. The list is formatted by FormatAndEscapeColumnValue and placed inside
        /// NOT IN.
        /// </summary>
        public static string GetOtherPickListsInWave(int waveKey, List<int> listOfPickLists, CultureInfo cultureInfo)
        {
            var result = new StringBuilder();

            result.Append("SELECT ");
            result.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"));
            result.Append("FROM ");
            result.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            result.Append("WHERE ");
            result.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"));
            result.Append(" = ");
            result.Append(SqlCommandHelper.FormatAndEscapeColumnValue(waveKey, cultureInfo));
            result.Append(" AND ");
            result.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"));
            result.Append(" NOT IN ( ");
            result.Append(SqlCommandHelper.FormatAndEscapeColumnValue(listOfPickLists, cultureInfo));
            result.Append(" ) ");

            return result.ToString();
        }

        /// <summary>
        /// Same two-path pattern as the not-delivered query, but reads the stock-status view. When
        /// showUndeliverable is false, only rows whose StockStatus is 0 are kept.
        /// </summary>
        public static string GetQueryGetAllOpenSalesOrderWithStockStatus(bool showUndeliverable, string tordeniaWarehouseCode, CultureInfo dbCulture, DbTool dbTool)
        {
            bool isMSDB = dbTool.DbServerType == DbServerType.MSSQL;

            DbQueryBuilder sb = dbTool.GetQueryBuilder(false);
            if (isMSDB)
            {
                sb.Append("EXEC ", sb.AsIdentifier("TORDENIA_SP_GetOpenSalesOrdersWithStockStatusInTmp"));
                sb.Append("\r\nGO\r\n"); //go should be in separate line
            }
            // As in the not-delivered query, the alias lets the qualified filter columns resolve
            // on both server types.
            string opnSalOrdStkSttusAlias = isMSDB ? sb.AsIdentifierWithAlias("TMP_GOSOWSS_1", "TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS") : sb.AsIdentifier("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS");

            sb.AppendFormat("SELECT * FROM {0}", opnSalOrdStkSttusAlias);
            string whereClause = " WHERE ";
            if (!string.IsNullOrEmpty(tordeniaWarehouseCode))
            {
                sb.AppendFormat("\r\n{0} {1} = {2}", whereClause, SqlCommandHelper.EscapeTableColumnName("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "TordeniaWhsCode"), SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, dbCulture));
                // If the stock filter follows, it is joined with AND; without a warehouse code,
                // the stock filter opens the WHERE itself.
                whereClause = " AND ";
            }
            if (!showUndeliverable)
            {
                sb.AppendFormat("\r\n{0} {1} = {2}", whereClause, SqlCommandHelper.EscapeTableColumnName("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "StockStatus"), SqlCommandHelper.FormatAndEscapeColumnValue(0, dbCulture));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Lists the open additional-expense lines (RRR3) of the given return requests, one row per
        /// request and expense line.
        /// </summary>
        public static string GetQueryGetAllAdditionalExpensesForSalesReturn(Collection<int> salesReturnRequests, DbTool dbTool)
        {
            var sb = dbTool.GetQueryBuilder(false);

            sb.Select.Distinct
              .EscTableColumnName("ORRR", "DocEntry").CRLF.Comma
              .EscTableColumnName("ORRR", "ObjType").CRLF.Comma
              .EscTableColumnName("RRR3", "LineNum").CRLF
              .From.EscTableName("ORRR").CRLF
              .InnerJoin.EscTableName("RRR3").On.EscTableColumnName("RRR3", "DocEntry").Eq.EscTableColumnName("ORRR", "DocEntry").CRLF
              .Where.EscTableColumnName("ORRR", "DocEntry");

            // One id produces "= 5"; several produce "IN ( 5, 7 )". The connector after the first
            // id becomes a comma, and the closing parenthesis is added only when the count is
            // above one.
            string cond = salesReturnRequests.Count == 1 ? " = " : " IN ( ";
            foreach (var sr in salesReturnRequests)
            {
                sb.Append(cond).AppendConstantValues(sr);
                cond = ", ";
            }
            if (salesReturnRequests.Count > 1) sb.Append(" ) ");

            // Keeps only expense lines whose Status is "O".
            sb.CRLF.And.EscTableColumnName("RRR3", "Status").Eq.AppendConstantValues("O");

            return sb.ToString();
        }
    }
}
