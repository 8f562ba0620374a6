/*
 * Builds SQL text for two production line overviews, using the DbTool's query builder and the
 * SqlCommandHelper escaping methods so one code path serves HANA and the other server type. The
 * first query lists active production lines in qualifying warehouses, each joined to its started
 * production order (if any) with derived done and remaining quantities, and narrowed by optional
 * filters. The second lists only started, released orders of the lines at one input location. Both
 * methods only build and return the text; neither runs it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Gui
{
    /// <summary>
    /// Helper class that holds queries, written in one place in order to help the maintainability and modularity of the application.
    /// </summary>
    internal partial class SboCommands
    {
        /// <summary>
        /// Returns one row per active production line and its matching setup, warehouse and started
        /// order. A line with several matching TORDENIA_OSEL, TORDENIA_OSWH or OWHS rows yields one
        /// row for each combination. Null or empty lists, a null or empty line code and a null doc
        /// entry each leave their filter out.
        /// </summary>
        internal static string GetQueryGetProdLineOverview(string productionLineCode,
                                                            bool onlyGetStarted,
                                                            int? prodOrderDocEntry,
                                                            IList<int> itemGroups,
                                                            IList<string> sboWarehouses,
                                                            bool checkMultipleAllowedStartedOrders,
                                                            CultureInfo cultInfo,
                                                            DbTool dbTool)
        {
            // The done quantity for type 'D' orders is built two ways. HANA uses correlated scalar
            // subqueries in the select list. The other server uses an OUTER APPLY aliased WOR1,
            // added further down. The select list and the FROM part must take the same branch.
            var dbServerIsHana = dbTool.DbServerType == DbServerType.HANA;
            var queryBuilder = dbTool.GetQueryBuilder();

            queryBuilder.Append("SELECT ");
            queryBuilder.AddTableColumnNameWithAs("TORDENIA_OSPL", "Code", "ProdLineCode");
            queryBuilder.Append(",");
            queryBuilder.AddTableColumnNameWithAs("TORDENIA_OSPL", "Name", "ProdLineName");
            queryBuilder.Append(",");
            queryBuilder.AddTableColumnNameWithAs("TORDENIA_OSPL", "ProductionManagerType", "ProdManagerType");
            queryBuilder.Append(",");
            queryBuilder.AddTableColumnNameWithAs("OWOR", "Type", "ProdOrderType");
            queryBuilder.Append(",");
            queryBuilder.AddTableColumnNameWithAs("OWOR", "DocEntry", "ProdOrderDocEntry");
            queryBuilder.Append(",");
            queryBuilder.AddTableColumnNameWithAs("OWOR", "DocNum", "ProdOrderDocNum");
            queryBuilder.Append(",");
            queryBuilder.AddTableColumnNameWithAs("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode", "ItemCode");
            queryBuilder.Append(",");
            queryBuilder.AddTableColumnNameWithAs("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName", "ItemDescr");
            if (dbServerIsHana)
            {

                // Second alias of WOR1 in the NOT EXISTS check, so it can compare line numbers of
                // the same order against the outer WOR1 row.
                string sqlWorAlias = "WOR1_2";
                // For type 'D' the subquery takes the WOR1 line with the highest LineNum and
                // scales its issued quantity to the order: IssuedQty * OWOR.PlannedQty /
                // WOR1.PlannedQty. For example, 30 issued of 60 planned on an order of 100 gives
                // 30 * 100 / 60 = 50. If that highest line has PlannedQty 0 or less, the subquery
                // finds no row and QtyDone is NULL. Other types use CmpltQty.
                queryBuilder.AppendFormat(@", CASE WHEN {0} = {1} THEN (
                    SELECT {2} * {3} / {4} FROM {5}
                    WHERE {6} = {7}
                    AND {4} > 0
                    AND NOT EXISTS(
                        SELECT 1 FROM {8} WHERE {9} = {10} AND {11} > {12}
                    ))
                    ELSE {13} END AS {14} ", 
                        SqlCommandHelper.EscapeTableColumnName("OWOR", "Type"),
                        SqlCommandHelper.FormatAndEscapeColumnValue("D", cultInfo),
                        SqlCommandHelper.EscapeTableColumnName("WOR1", "IssuedQty"),
                        SqlCommandHelper.EscapeTableColumnName("OWOR", "PlannedQty"),
                        SqlCommandHelper.EscapeTableColumnName("WOR1", "PlannedQty"),
                        SqlCommandHelper.EscapeTableName("WOR1"),
                        SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"),
                        SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"),
                        SqlCommandHelper.EscapeTableNameWithAlias("WOR1", sqlWorAlias),
                        SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"),
                        SqlCommandHelper.EscapeTableColumnName(sqlWorAlias, "DocEntry"),
                        SqlCommandHelper.EscapeTableColumnName(sqlWorAlias, "LineNum"),
                        SqlCommandHelper.EscapeTableColumnName("WOR1", "LineNum"),
                        SqlCommandHelper.EscapeTableColumnName("OWOR", "CmpltQty"),
                        SqlCommandHelper.EscapeColumnName("QtyDone")
                    );
                queryBuilder.Append(",");
                queryBuilder.AddTableColumnName("OWOR", "PlannedQty");
                queryBuilder.Append(" - (");
                // Repeats the QtyDone expression, because a select alias can't be reused in the
                // same list. With the numbers above, QtyToDo = 100 - 50 = 50. For other types it
                // is PlannedQty - CmpltQty.
                queryBuilder.AppendFormat(@" CASE WHEN {0} = {1} THEN (
                    SELECT {2} * {3} / {4} FROM {5}
                    WHERE {6} = {7}
                    AND {4} > 0
                    AND NOT EXISTS(
                        SELECT 1 FROM {8} WHERE {9} = {10} AND {11} > {12}
                    ))
                    ELSE {13} END ",
                    SqlCommandHelper.EscapeTableColumnName("OWOR", "Type"),
                    SqlCommandHelper.FormatAndEscapeColumnValue("D", cultInfo),
                    SqlCommandHelper.EscapeTableColumnName("WOR1", "IssuedQty"),
                    SqlCommandHelper.EscapeTableColumnName("OWOR", "PlannedQty"),
                    SqlCommandHelper.EscapeTableColumnName("WOR1", "PlannedQty"),
                    SqlCommandHelper.EscapeTableName("WOR1"),
                    SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"),
                    SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"),
                    SqlCommandHelper.EscapeTableNameWithAlias("WOR1", sqlWorAlias),
                    SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"),
                    SqlCommandHelper.EscapeTableColumnName(sqlWorAlias, "DocEntry"),
                    SqlCommandHelper.EscapeTableColumnName(sqlWorAlias, "LineNum"),
                    SqlCommandHelper.EscapeTableColumnName("WOR1", "LineNum"),
                    SqlCommandHelper.EscapeTableColumnName("OWOR", "CmpltQty")
                );

                queryBuilder.AppendFormat(") AS {0},", SqlCommandHelper.EscapeColumnName("QtyToDo"));
            }
            else 
            {
                // WOR1 here is the OUTER APPLY row, whose BaseQty is WOR1.PlannedQty /
                // OWOR.PlannedQty. So IssuedQty / BaseQty gives the same scaling as on HANA: 30 /
                // (60 / 100) = 30 / 0.6 = 50.
                queryBuilder.AppendFormat(", CASE WHEN {0} = {1} THEN {2}/{3} ELSE {4} END AS {5} ", 
                        SqlCommandHelper.EscapeTableColumnName("OWOR", "Type"),
                        SqlCommandHelper.FormatAndEscapeColumnValue("D", cultInfo),
                        SqlCommandHelper.EscapeTableColumnName("WOR1", "IssuedQty"),
                        SqlCommandHelper.EscapeTableColumnName("WOR1", "BaseQty"),
                        SqlCommandHelper.EscapeTableColumnName("OWOR", "CmpltQty"),
                        SqlCommandHelper.EscapeColumnName("QtyDone")
                    );
                queryBuilder.Append(",");
                queryBuilder.AddTableColumnName("OWOR", "PlannedQty");
                queryBuilder.Append(" - (");
                // Same expression as QtyDone, subtracted from PlannedQty to give QtyToDo.
                queryBuilder.AppendFormat(" CASE WHEN {0} = {1} THEN {2}/{3} ELSE {4} END ",
                    SqlCommandHelper.EscapeTableColumnName("OWOR", "Type"),
                    SqlCommandHelper.FormatAndEscapeColumnValue("D", cultInfo),
                    SqlCommandHelper.EscapeTableColumnName("WOR1", "IssuedQty"),
                    SqlCommandHelper.EscapeTableColumnName("WOR1", "BaseQty"),
                    SqlCommandHelper.EscapeTableColumnName("OWOR", "CmpltQty")
                );

                queryBuilder.AppendFormat(") AS {0},", SqlCommandHelper.EscapeColumnName("QtyToDo"));
            }
            queryBuilder.AddTableColumnNameWithAs("OWOR", "PlannedQty", "QtyPlanned");
            queryBuilder.Append(",");
            queryBuilder.AddTableColumnNameWithAs("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOMD", "UomDecimals");
            queryBuilder.Append(",");
            queryBuilder.AddTableColumnNameWithAs("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom", "Uom");
            // The flag is set only for the || concatenation and popped straight after,
            // so the rest of the query is built without it.
            queryBuilder.Flags(QBF.Push | QBF.Translate);
            // Produces a key such as 'TordeniaProductionStatus.S' from the order's status code.
            // With no joined order the column is NULL.
            queryBuilder.AppendFormat(", 'TordeniaProductionStatus.' || {0}.{1} AS {2}", 
                SqlCommandHelper.EscapeTableName("OWOR"), 
                SqlCommandHelper.EscapeColumnName("U_TORDENIA_PRST"),
                SqlCommandHelper.EscapeColumnName("ProdOrderState")
            );
            queryBuilder.Flags(QBF.Pop);
            queryBuilder.AppendFormat(@"
 FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"));
            queryBuilder.AppendFormat(@"
 INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            // A line needs a TORDENIA_OSSL row; the WHERE clause later requires that row to be
            // active.
            queryBuilder.AppendFormat(" ON {0}.{1} = {2}.{3}", 
                SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"), 
                SqlCommandHelper.EscapeColumnName("Code"),
                SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"), 
                SqlCommandHelper.EscapeColumnName("Code")
                );
            queryBuilder.AppendFormat(@"
 INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            queryBuilder.AppendFormat(" ON {0} = {1}", 
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "Code")
            );
            queryBuilder.AppendFormat(@"
 INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            // Links each line's TORDENIA_OSEL entry to its warehouse, and then to the SBO
            // warehouse below. A line with no such chain is not returned at all.
            queryBuilder.AppendFormat(" ON {0} = {1}", 
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode")
            );
            // Only SBO warehouses flagged U_TORDENIA_IMBP = "Y" qualify. The literal is formatted with
            // the invariant culture, not cultInfo.
            queryBuilder.Append(@"
 INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OWHS"));
            queryBuilder.Append(" ON ");
            queryBuilder.AddTableColumnName("OWHS", "WhsCode");
            queryBuilder.Append(" = ");
            queryBuilder.AddTableColumnName("TORDENIA_OSWH", "SboWhsCode");
            queryBuilder.Append(@"
 AND ");
            queryBuilder.AddTableColumnName("OWHS", "U_TORDENIA_IMBP");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
            // The LEFT JOIN keeps production lines that have no matching order; their order and
            // item columns come back NULL. Because the item table is inner joined inside the
            // brackets, an order whose item is not in TORDENIA_OITM_MANAGED_BY_TORDENIA counts as
            // no order.
            queryBuilder.AppendFormat(@"
 LEFT JOIN (  {0}", SqlCommandHelper.EscapeTableName("OWOR"));
            queryBuilder.AppendFormat(@"
    INNER JOIN {0} {1}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"), queryBuilder.WITH_NOLOCK);
            queryBuilder.AppendFormat(" ON {0} = {1}", 
                SqlCommandHelper.EscapeTableColumnName("OWOR", "ItemCode"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode")
            );
            queryBuilder.AppendFormat(@"
 ) ON {0} = {1}", 
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "Code"),
                SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLCD")
            );
            // Only started orders ('S') attach to a line. Orders in other states leave the line
            // with NULL order columns rather than removing it.
            queryBuilder.AppendFormat(" AND {0} = {1}", 
                    SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PRST"),
                    SqlCommandHelper.FormatAndEscapeColumnValue("S", cultInfo)
            );
            // The ON clause repeats the status rule from the WHERE clause, keeping orders with
            // status 'C' or 'L' from attaching.
            queryBuilder.AppendFormat(" AND ({0} IS NULL OR {0} NOT IN ( {1}, {2} ))",
                    SqlCommandHelper.EscapeTableColumnName("OWOR", "Status"), 
					SqlCommandHelper.FormatAndEscapeColumnValue("C", cultInfo),
					SqlCommandHelper.FormatAndEscapeColumnValue("L", cultInfo)
				);
            // The item group filter sits in the ON clause, so a line whose order is outside the
            // groups still appears, with NULL order columns.
            if (itemGroups != null && itemGroups.Count > 0)
            {
                queryBuilder.AppendFormat(" AND {0} IN ( {1} )",
                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItmsGrpCod"), 
						SqlCommandHelper.FormatAndEscapeColumnValue(itemGroups, cultInfo)
					);
            }
            if (!dbServerIsHana)
            {
                // Runs once per result row. OUTER APPLY keeps the row when the order has no WOR1
                // lines or there is no order, and the WOR1 columns are NULL then. TOP(1) takes a
                // single line of the order.
                queryBuilder.AppendFormat(@"
 OUTER APPLY ( SELECT TOP(1) {0}", SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"));
                // The ratio of component to order planned quantity, named BaseQty so the QtyDone
                // expression above can divide by it.
                queryBuilder.AppendFormat(", ( {0} / {1} ) AS {2}", 
                    SqlCommandHelper.EscapeTableColumnName("WOR1", "PlannedQty"),
                    SqlCommandHelper.EscapeTableColumnName("OWOR", "PlannedQty"),
                    SqlCommandHelper.EscapeColumnName("BaseQty")
                );
                queryBuilder.Append(",");
                queryBuilder.AddTableColumnName("WOR1", "IssuedQty");
                queryBuilder.AppendFormat(@"
    FROM {0}", SqlCommandHelper.EscapeTableName("WOR1"));
                queryBuilder.AppendFormat(@"
    WHERE {0} = {1}", 
                    SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"), 
                    SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry")
                );
                queryBuilder.AppendFormat(@"
 ) AS {0}", SqlCommandHelper.EscapeTableName("WOR1"));
            }
            // Lines whose TORDENIA_OSSL row is not active ('Y') are dropped.
            queryBuilder.AppendFormat(@"
 WHERE {0}.{1} = {2}", 
                SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"),
                SqlCommandHelper.EscapeColumnName("IsActive"),
                SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultInfo)
            );
			// The IS NULL branch keeps lines that have no joined order. Without it, the LEFT
			// JOIN's NULL rows would be filtered out.
			queryBuilder.AppendFormat(" AND ({0}.{1} IS NULL OR {0}.{1} NOT IN ( {2}, {3} ))",
                SqlCommandHelper.EscapeTableName("OWOR"),
                SqlCommandHelper.EscapeColumnName("Status"),
				SqlCommandHelper.FormatAndEscapeColumnValue("C", cultInfo),
				SqlCommandHelper.FormatAndEscapeColumnValue("L", cultInfo)
			);
			// A null or empty code returns all lines. Otherwise only the line with this code is
			// returned.
			if(productionLineCode != null && !String.IsNullOrEmpty(productionLineCode))
            {
                queryBuilder.AppendFormat(" AND {0}.{1} = {2}",
                    SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"),
                    SqlCommandHelper.EscapeColumnName("Code"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(productionLineCode, cultInfo)
                );
            }
            // The join already admits only started orders, so here this filter drops the lines
            // that have no started order.
            if (onlyGetStarted)
            {
                queryBuilder.AppendFormat(" AND {0}.{1} = {2}",
                    SqlCommandHelper.EscapeTableName("OWOR"),
                    SqlCommandHelper.EscapeColumnName("U_TORDENIA_PRST"),
                    SqlCommandHelper.FormatAndEscapeColumnValue("S", cultInfo)
                );
            }
            // Limits the result to one order. Lines without that order drop out, because NULL
            // never equals the value.
            if (prodOrderDocEntry != null)
            {
                queryBuilder.AppendFormat(" AND {0}.{1} = {2}",
                   SqlCommandHelper.EscapeTableName("OWOR"),
                   SqlCommandHelper.EscapeColumnName("DocEntry"),
                   SqlCommandHelper.FormatAndEscapeColumnValue(prodOrderDocEntry.Value, cultInfo)
               );
            }
            // Keeps rows whose TORDENIA_OSWH maps to one of the given SBO warehouse codes.
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                queryBuilder.AppendFormat(" AND {0} IN ( {1} )", 
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"), 
                    SqlCommandHelper.FormatAndEscapeColumnValue(sboWarehouses, cultInfo)
                );
            }
            // When set, only lines whose OnlyOneStartedProductionOrderAllowed column is 'Y' are
            // returned.
            if (checkMultipleAllowedStartedOrders)
            {
                queryBuilder.AppendFormat(" AND {0}.{1} = {2}",
                    SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"),
                    SqlCommandHelper.EscapeColumnName("OnlyOneStartedProductionOrderAllowed"),
                    SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultInfo)
                );
            }

            // Sorted by line name, so rows of the same line stay next to each other in name order.
            queryBuilder.AppendFormat(@"
 ORDER BY {0}.{1}", SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"), SqlCommandHelper.EscapeColumnName("Name"));
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Returns started ('S') and released ('R') orders on the lines whose InputLocationCode
        /// matches. QtyDone is CmpltQty for every order type, with no WOR1 scaling. All joins are
        /// inner, so lines without such orders don't appear. The query is built the same way on
        /// every server type.
        /// </summary>
        internal static string GetMultiProdLineOrderOverview(string inputLocCode, CultureInfo cultInfo, DbTool tool)
        {
            var queryBuilder = tool.GetQueryBuilder();

            queryBuilder.Append("SELECT ");
            queryBuilder.AddTableColumnNameWithAs("TORDENIA_OSPL", "Code", "ProdLineCode");
            queryBuilder.Append(",");
            queryBuilder.AddTableColumnNameWithAs("TORDENIA_OSPL", "Name", "ProdLineName");
            queryBuilder.Append(",");
            queryBuilder.AddTableColumnNameWithAs("OWOR", "DocEntry", "ProdOrderDocEntry");
            queryBuilder.Append(",");
            queryBuilder.AddTableColumnNameWithAs("OWOR", "Type", "ProdOrderType");
            queryBuilder.Append(",");
            queryBuilder.AddTableColumnNameWithAs("OWOR", "DocNum", "ProdOrderDocNum");
            queryBuilder.Append(",");
            queryBuilder.AddTableColumnNameWithAs("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode", "ItemCode");
            queryBuilder.Append(",");
            queryBuilder.AddTableColumnNameWithAs("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName", "ItemDescr");
            queryBuilder.Append(",");
            queryBuilder.AddTableColumnNameWithAs("OWOR", "CmpltQty", "QtyDone");
            queryBuilder.Append(",");
            queryBuilder.AddTableColumnNameWithAs("OWOR", "PlannedQty", "QtyPlanned");
            queryBuilder.Append(",");
            queryBuilder.AddTableColumnNameWithAs("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOMD", "UomDecimals");
            queryBuilder.Append(",");
            queryBuilder.AddTableColumnNameWithAs("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom", "Uom");
            queryBuilder.AppendFormat(@"
FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"));
            queryBuilder.AppendFormat(@"
INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OWOR"));
            // An inner join, unlike the first query, so each row is an order and never an empty
            // line.
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLCD"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "Code"));
            // The item must be in TORDENIA_OITM_MANAGED_BY_TORDENIA, otherwise the order is left out.
            queryBuilder.AppendFormat(@"
 INNER JOIN {0} {1}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"), queryBuilder.WITH_NOLOCK);
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("OWOR", "ItemCode"));
            queryBuilder.AppendFormat(@"
WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "InputLocationCode"), SqlCommandHelper.FormatAndEscapeColumnValue(inputLocCode, cultInfo));
            // Status and production state must both match, so an order needs Status 'R' and
            // U_TORDENIA_PRST 'S' to be listed.
            queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWOR", "Status"), SqlCommandHelper.FormatAndEscapeColumnValue("R", cultInfo));
            queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PRST"), SqlCommandHelper.FormatAndEscapeColumnValue("S", cultInfo));
            // Sorted by line code, unlike the first query, which sorts by name.
            queryBuilder.AppendFormat(@"
ORDER BY {0}.{1}", SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"), SqlCommandHelper.EscapeColumnName("Code"));
            return queryBuilder.ToString();
        }
    }
}
