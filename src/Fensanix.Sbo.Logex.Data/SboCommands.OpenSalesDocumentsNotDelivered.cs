/*
 * Builds SQL text for logistics queries by appending escaped table and column names and formatted
 * values piece by piece, with no shared state between calls. One helper emits a barcode column
 * chosen by packaging unit. The other builders return finished query strings: logistic units to
 * ship, the closed route of a pick list, and a per-document summary of open invoice lines with
 * open and total quantity, volume, weight and price. That summary is not returned as built; its
 * text is passed with the warehouse code and tool to GetQueryGetAllOpenSalesOrderNotDelivered,
 * whose result is what the caller gets.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.SboGui.Data;

namespace Fensanix.Sbo.Logex.Data {
    public static partial class SboCommands {

        /// <summary>
        /// Appends one select-list expression for an item barcode, read from
        /// TORDENIA_OITM_MANAGED_BY_TORDENIA, so the enclosing query must join that table under
        /// that name. For purchasing or sales units, the main CodeBars is used only when the
        /// units-per-package column is exactly 1; otherwise the packaging barcode column is used.
        /// For example, NumInSale = 6 selects U_TORDENIA_SBCO. In the two CASE branches
        /// newColumnName is appended as given, while the default branch passes it through
        /// AsIdentifier. The CASE forms start with a space and the default form does not.
        /// </summary>
        public static void AddBarcodeUsingPackagingUnit(DbQueryBuilder qryBuilder, PackagingUnit packagingUnit, string newColumnName) {
            switch (packagingUnit) {
                case PackagingUnit.Purchasing:
                    qryBuilder.Append(" CASE WHEN ", qryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "NumInBuy"));
                    qryBuilder.Append("=1 THEN ", qryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars"));
                    qryBuilder.Append(" ELSE ",qryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PBCO"));
                    qryBuilder.Append(" END AS ");
                    qryBuilder.Append(newColumnName);
                    break;
                case PackagingUnit.Sales:
                    qryBuilder.Append(" CASE WHEN ", qryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "NumInSale"));
                    qryBuilder.Append("=1 THEN ", qryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars"));
                    qryBuilder.Append(" ELSE ", qryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_SBCO"));
                    qryBuilder.Append(" END AS ");
                    qryBuilder.Append(newColumnName);
                    break;
                default:
                    qryBuilder.Append(qryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars") + " AS " + qryBuilder.AsIdentifier(newColumnName));
                    break;
            }
        }

        /// <summary>
        /// Builds a query for the logistic units to ship. It filters by route, wave and pick lists,
        /// and every filter that is given must match. When no filter is given there is no WHERE
        /// clause, so every row of TORDENIA_SHIPPING_LUID is returned. A null or empty alias falls back
        /// to the source column name.
        /// </summary>
        public static string GetSSCCsToShip(int? routeEntry, Collection<int> pickListEntries, int? waveKey,
            string columnNameAsLUID, string columnNameAsSSCC, string columnNameAsStorageLocation, string columnNameAsCardCode, string columnNameAsCardName,
            CultureInfo cultureDatabase) {
            // Column order here is the result order callers read; Sequence always keeps its own
            // name, and the other five use the caller's alias when one is given.
            StringBuilder sbQuery = new StringBuilder();
            sbQuery.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_SHIPPING_LUID", "LUID", 
                (string.IsNullOrEmpty(columnNameAsLUID) ? "LUID" : columnNameAsLUID));
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_SHIPPING_LUID", "SSCC",
                (string.IsNullOrEmpty(columnNameAsSSCC) ? "SSCC" : columnNameAsSSCC));
            sbQuery.Append(", ");

            SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_SHIPPING_LUID", "StorLocCode",
                (string.IsNullOrEmpty(columnNameAsStorageLocation) ? "StorLocCode" : columnNameAsStorageLocation));
            sbQuery.Append(", ");

            SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_SHIPPING_LUID", "Sequence", "Sequence");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_SHIPPING_LUID", "CardCode",
                (string.IsNullOrEmpty(columnNameAsCardCode) ? "CardCode" : columnNameAsCardCode));
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_SHIPPING_LUID", "CardName", 
                (string.IsNullOrEmpty(columnNameAsCardName) ? "CardName" : columnNameAsCardName));
            sbQuery.Append(" FROM ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_SHIPPING_LUID"));


            // The first filter that is present writes WHERE and switches the joiner to AND, so any
            // mix of the three filters yields valid SQL. With routeEntry 5 and waveKey null, only
            // the route condition follows WHERE.
            string appendOperator = " WHERE ";
            if (routeEntry != null) {
                sbQuery.Append(appendOperator);
                sbQuery.Append(SqlCommandHelper.EscapeColumnName("RouteEntry"));
                sbQuery.Append(" = ");
                sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(routeEntry.Value, cultureDatabase));
                appendOperator = " AND ";
            }

            if (waveKey != null) {
                sbQuery.Append(appendOperator);
                sbQuery.Append(SqlCommandHelper.EscapeColumnName("WaveKey"));
                sbQuery.Append(" = ");
                sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(waveKey.Value, cultureDatabase));
                appendOperator = " AND ";
            }

            // A null list and an empty list both add no pick-list condition.
            if (pickListEntries != null && pickListEntries.Count > 0) {
                sbQuery.Append(appendOperator);
                // The OR chain is wrapped in parentheses so it is combined as one term with the
                // AND filters. With routeEntry 5 and pick lists {10, 11} the clause reads WHERE
                // RouteEntry = 5 AND ( PickListEntry = 10 OR PickListEntry = 11 ).
                sbQuery.Append(" ( ");
                string orNext = string.Empty;
                foreach (int pickListEntry in pickListEntries) {
                    sbQuery.Append(orNext);
                    orNext = " OR ";
                    sbQuery.Append(SqlCommandHelper.EscapeColumnName("PickListEntry"));
                    sbQuery.Append(" = ");
                    sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListEntry, cultureDatabase));
                }

                sbQuery.Append(" ) ");
            }
            // The highest Sequence comes first, and LUID breaks ties, so rows with equal Sequence
            // keep a fixed order.
            sbQuery.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_SHIPPING_LUID", "Sequence");
            sbQuery.Append(" DESC, ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_SHIPPING_LUID", "LUID");
            return sbQuery.ToString();
        }

        /// <summary>
        /// Returns the RouteKey of one pick list only when the route it points to has DocStatus C.
        /// A pick list with an open route, or with a RouteKey that matches no route row, gives an
        /// empty result because of the inner join.
        /// </summary>
        public static string GetQueryGetClosedRouteForPickList(int pickListDocEntry, CultureInfo cultureDatabase) {
            StringBuilder query = new StringBuilder();

            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "RouteKey");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RTHE"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTHE", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "RouteKey");

            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "DocEntry");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, cultureDatabase));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTHE", "DocStatus");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("C", cultureDatabase));

            return query.ToString();
        }

        /// <summary>
        /// Selects one row per open invoice document and sums its qualifying lines. The WHERE
        /// clause keeps only lines that still have unlocked open quantity on inventory items based
        /// on sales orders, optionally limited to one mapped warehouse. Every plain column in the
        /// select list must also appear in the GROUP BY at the end.
        /// </summary>
        public static string GetQueryGetAllOpenSalesDocsNotDelivered(string tordeniaWhsCode, DbTool dbTool) {
            DbQueryBuilder query = dbTool.GetQueryBuilder(false);
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "OINV", "ObjType", "ObjType");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "OINV", "DocEntry", "DocEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "OINV", "DocNum", "DocNum");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "OINV", "CardCode", "CardCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "OINV", "CardName", "CardName");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "OINV", "ShipToCode", "ShipToCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "OINV", "Address2", "ShipToAddress");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "OINV", "DocDueDate", "DocDueDate");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "OSHP", "TrnspName", "ShippingType");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "OINV", "NumAtCard", "NumAtCard");
            query.Append(", ");
            // Each measurement sum multiplies a per-unit figure by a unit scale factor and by the
            // line quantity. The Open figures use OpenQty and the Total figures use Quantity.
            query.Append("SUM(");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "OpenQty");
            query.Append(") AS \"OpenQuantity\"");
            query.Append(", ");
            query.Append("SUM(");
            // SizeInMM is cubed and scaled by 1E-9, which turns cubic millimetres into cubic
            // metres when SizeInMM gives the unit's length in millimetres. For example, SVolume 2
            // in a unit with SizeInMM 10 and OpenQty 3 gives 2 * 1000 * 1E-9 * 3 = 6E-6.
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MEASUREMENTS", "SVolume");
            query.Append(" * ");
            SqlCommandHelper.AddTableColumnName(query, "OLGT", "SizeInMM");
            query.Append(" * ");
            SqlCommandHelper.AddTableColumnName(query, "OLGT", "SizeInMM");
            query.Append(" * ");
            SqlCommandHelper.AddTableColumnName(query, "OLGT", "SizeInMM");
            query.Append(" * ");
            query.Append("1E-9");
            query.Append(" * ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "OpenQty");
            query.Append(") AS \"OpenVolume\"");
            query.Append(", ");
            query.Append("SUM(");
            // WightInMG scaled by 1E-6 turns milligrams into kilograms. For example, SWeight1 2 in
            // a unit with WightInMG 1000 and OpenQty 5 gives 2 * 1000 * 1E-6 * 5 = 0.01.
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MEASUREMENTS", "SWeight1");
            query.Append(" * ");
            SqlCommandHelper.AddTableColumnName(query, "OWGT", "WightInMG");
            query.Append(" * ");
            query.Append("1E-6");
            query.Append(" * ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "OpenQty");
            query.Append(") AS \"OpenWeight\"");
            query.Append(", ");
            // Prorates the line total by the share still open. A line total of 100 for Quantity 4
            // with OpenQty 1 adds 25.
            query.Append("SUM(");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "LineTotal");
            query.Append(" * ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "OpenQty");
            query.Append(" / ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "Quantity");
            query.Append(") AS \"OpenPrice\"");
            query.Append(", ");
            query.Append("SUM(");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "Quantity");
            query.Append(") AS \"TotalQuantity\"");
            query.Append(", ");
            query.Append("COUNT(DISTINCT ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "ItemCode");
            query.Append(") AS \"UniqueItems\"");
            query.Append(", ");
            query.Append("SUM(");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MEASUREMENTS", "SVolume");
            query.Append(" * ");
            SqlCommandHelper.AddTableColumnName(query, "OLGT", "SizeInMM");
            query.Append(" * ");
            SqlCommandHelper.AddTableColumnName(query, "OLGT", "SizeInMM");
            query.Append(" * ");
            SqlCommandHelper.AddTableColumnName(query, "OLGT", "SizeInMM");
            query.Append(" * ");
            query.Append("1E-9");
            query.Append(" * ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "Quantity");
            query.Append(") AS \"TotalVolume\"");
            query.Append(", ");
            query.Append("SUM(");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MEASUREMENTS", "SWeight1");
            query.Append(" * ");
            SqlCommandHelper.AddTableColumnName(query, "OWGT", "WightInMG");
            query.Append(" * ");
            query.Append("1E-6");
            query.Append(" * ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "Quantity");
            query.Append(") AS \"TotalWeight\"");
            query.Append(", ");
            query.Append("SUM(");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "LineTotal");
            query.Append(") AS \"TotalPrice\"");
            query.Append("\r\n FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("OINV"));
            query.Append("\r\n INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("INV1"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "OINV", "DocEntry");
            query.Append("\r\n INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // The lock hint text from the builder is placed right after the table name and before
            // ON, where a table hint belongs.
            query.Append(query.WITH_NOLOCK);
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "ItemCode");
            query.Append("\r\n INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "OINV", "CardCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "OCRD", "CardCode");
            query.Append("\r\n LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "OINV", "TrnspCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "OSHP", "TrnspCode");
            // The left join keeps lines that have no TORDENIA_DOLL row. For those lines
            // LockedQuantity is NULL, and the IFNULL in the WHERE clause treats it as zero.
            query.Append("\r\n LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DOLL", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "DocEntry");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DOLL", "LineNum");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "LineNum");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DOLL", "ObjType");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "OINV", "ObjType");
            // Measurements are matched on both item and unit of measure, so a line in a unit with
            // no measurement row gets NULL factors. SQL SUM skips NULL terms, so such lines add
            // nothing to volume or weight, and a document whose lines all lack measurements gets
            // NULL.
            query.Append("\r\n LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MEASUREMENTS"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MEASUREMENTS", "ItemCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "UomEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MEASUREMENTS", "UomEntry");
            query.Append("\r\n LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OLGT"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "OLGT", "UnitCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MEASUREMENTS", "SVolUnit");
            query.Append("\r\n LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OWGT"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "OWGT", "UnitCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MEASUREMENTS", "SWght1Unit");
            query.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "OINV", "Confirmed");
            query.Append(" = " + query.AsString("Y"));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "OINV", "InvntSttus");
            query.Append(" = " + query.AsString('O'));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "OINV", "isIns");
            query.Append(" = " + query.AsString("Y"));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "LineStatus");
            query.Append(" = " + query.AsString('O'));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "BaseType");
            // BaseType is compared with the numeric code of the sales-order object type, written
            // as a string literal.
            query.Append(" = " + query.AsString(((int)SboObjectType.SalesOrder).ToString()));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntItem");
            query.Append(" = " + query.AsString("Y"));
            // Keeps a line only if part of its open quantity is not locked. OpenQty 5 with
            // LockedQuantity 5 is dropped, OpenQty 5 with LockedQuantity 2 is kept, and OpenQty 5
            // with no lock row is kept.
            query.Append(" AND ( ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "OpenQty");
            query.Append(" - ");
            query.Append(query.IFNULL);
            query.Append("( ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DOLL", "LockedQuantity");
            query.Append(", 0 ) > 0 )");
            // With no warehouse code the lines are not filtered by warehouse. Otherwise the line
            // warehouse must equal the SboWhsCode of the TORDENIA_OSWH row with that Code. TOP 1
            // keeps the subquery to a single value, and if no row matches, the comparison with
            // NULL drops every line.
            if (!string.IsNullOrEmpty(tordeniaWhsCode)) {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "INV1", "WhsCode");
                query.Append(" = ");
                query.Append(" ( SELECT TOP 1 ");
                SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSWH", "SboWhsCode", "SboWhsCode");
                query.Append(" FROM ");
                query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
                query.Append(" WHERE ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSWH", "Code");
                query.Append(" = " + query.AsString(tordeniaWhsCode));
                query.Append(" ) ");
            }

            // Called after all other conditions and before GROUP BY, so anything it appends still
            // belongs to the WHERE clause.
            GetFrozenBusinessPartnerFilterSQLWherePart(query, "AND");
            // This list matches the non-aggregated select columns one for one. A column added to
            // the select list without an entry here makes the SQL invalid.
            query.Append(" GROUP BY ");
            SqlCommandHelper.AddTableColumnName(query, "OINV", "ObjType");
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, "OINV", "DocEntry");
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, "OINV", "DocNum");
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, "OINV", "DocDueDate");
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, "OINV", "CardCode");
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, "OINV", "CardName");
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, "OINV", "Address2");
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, "OINV", "ShipToCode");
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, "OSHP", "TrnspName");
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, "OINV", "NumAtCard");

            // The text built here is not returned directly. It is handed on with the same
            // warehouse code and tool, and that call's result is returned.
            return GetQueryGetAllOpenSalesOrderNotDelivered(tordeniaWhsCode, query.ToString(), dbTool);
        }
    }

}
