/*
 * Builds SQL text for two jobs: listing the storage locations a move order may use, and finding
 * the component lines linked to a sales line, with their quantities, on sales order or invoice
 * lines. Each public method returns a finished query string and runs nothing, so callers execute
 * it themselves. The location query embeds the text of GetDisAllowedLocationsForMoveOrders as a
 * NOT IN subquery. Queries built from a DbTool use its DbQueryBuilder, which supplies the
 * WITH_NOLOCK hint, while the others use a plain StringBuilder with no hints. Filter values are
 * written into the text through FormatAndEscapeColumnValue with a culture. The private overloads
 * at the end route column names to SqlCommandHelper for either builder type, and the methods share
 * no state.
 */
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using static Fensanix.Foundation.Data.SqlClient.SqlCommandHelper;
using System.Text;

namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// Static class representing the queries for the data module for construction of queries.
    /// </summary>
    public static partial class SboCommands
    {
        #region TORDENIA specific queries

        /// <summary>
        /// Returns active locations joined to their TORDENIA_OSEL rows, with Code, Name and the
        /// linked warehouse code. Because TordeniaWhsCode is part of the DISTINCT column list, a
        /// location linked to both the from and the to warehouse comes back twice, once for each
        /// warehouse code. Null or empty string arguments only drop their filter. The culture for
        /// every literal comes from dbTool.CultureInfo.
        /// </summary>
        public static string GetAllLocationsForMoveOrders(string tordeniaFromWarehouseCode, bool? onlyDock, string tordeniaToWarehouseCode, string locationCode, DbTool dbTool)
        {
            // The builder comes from dbTool because WITH_NOLOCK is read from it, and that hint
            // text is appended after each table name in this query.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();
            // DISTINCT is needed because the joins to TORDENIA_OSEL and TORDENIA_OSDO can return
            // one location more than once.
            queryBuilder.Append("SELECT DISTINCT ");
            AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OSSL", "Code", "Code");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OSSL", "Name", "Name");
            queryBuilder.Append(", ");
            // The warehouse code is taken from TORDENIA_OSEL, the joined link row, so it is the
            // value the warehouse filter below compares against.
            AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OSEL", "TordeniaWhsCode", "TordeniaWhsCode");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(EscapeTableName("TORDENIA_OSSL"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(EscapeTableName("TORDENIA_OSEL"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ");
            // Join condition: a location is kept only if at least one TORDENIA_OSEL row has the
            // same Code.
            AddTableColumnName(queryBuilder, "TORDENIA_OSEL", "Code");
            queryBuilder.Append(" = ");
            AddTableColumnName(queryBuilder, "TORDENIA_OSSL", "Code");

            // A null onlyDock leaves TORDENIA_OSDO out of the query entirely. True uses an inner
            // join, so only locations with a TORDENIA_OSDO row remain. False uses a left join that
            // drops no rows, and nothing in the WHERE clause tests TORDENIA_OSDO, so its result
            // matches the null case.
            if(onlyDock.HasValue)
            {
                // Only the join keyword differs between the two branches. The table, hint and ON
                // condition after it are shared.
                if(onlyDock.Value == true)
                {
                    queryBuilder.Append(" INNER JOIN ");
                }
                else
                {
                    queryBuilder.Append(" LEFT JOIN ");
                }
                queryBuilder.Append(EscapeTableName("TORDENIA_OSDO"));
                queryBuilder.Append(queryBuilder.WITH_NOLOCK);
                queryBuilder.Append(" ON ");
                AddTableColumnName(queryBuilder, "TORDENIA_OSDO", "Code");
                queryBuilder.Append(" = ");
                AddTableColumnName(queryBuilder, "TORDENIA_OSSL", "Code");
            }

            // The WHERE clause writes table.column by hand, with EscapeColumnName for both parts,
            // instead of using AddTableColumnName as the joins do.
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(EscapeColumnName("TORDENIA_OSSL"));
            queryBuilder.Append(".");
            queryBuilder.Append(EscapeColumnName("IsActive"));
            queryBuilder.Append(" = ");
            // 'Y' is the only IsActive value kept, so a location with any other value or a NULL is
            // excluded.
            queryBuilder.Append(FormatAndEscapeColumnValue("Y", dbTool.CultureInfo));
            queryBuilder.Append(" AND ");
            queryBuilder.Append(EscapeColumnName("TORDENIA_OSSL"));
            queryBuilder.Append(".");
            queryBuilder.Append(EscapeColumnName("Code"));
            // The exclusion list is a UNION subquery over every row of TORDENIA_OSWH, so a
            // location reserved as a special location in any warehouse is left out, not only in
            // the requested ones. Each branch filters IS NOT NULL because a NULL in a NOT IN list
            // makes the comparison unknown for every row and the outer query would return nothing.
            queryBuilder.AppendFormat(" NOT IN ({0}) ", GetDisAllowedLocationsForMoveOrders());
            // The warehouse filters are ORed inside one parenthesised group so they cannot bind
            // with the neighbouring ANDs. With both codes "A" and "B", the clause becomes AND
            // (OSEL.TordeniaWhsCode = 'A' OR OSEL.TordeniaWhsCode = 'B'). If both codes are null
            // or empty, no warehouse filter is added.
            if(!string.IsNullOrEmpty(tordeniaFromWarehouseCode) || !string.IsNullOrEmpty(tordeniaToWarehouseCode))
            {
                // The group opens only when at least one code is given. With a from code of "A"
                // and no to code, it holds a single comparison: AND (TORDENIA_OSEL.TordeniaWhsCode
                // = 'A' ).
                queryBuilder.Append(" AND (");
                if(!string.IsNullOrEmpty(tordeniaFromWarehouseCode))
                {
                    queryBuilder.Append(EscapeColumnName("TORDENIA_OSEL"));
                    queryBuilder.Append(".");
                    queryBuilder.Append(EscapeColumnName("TordeniaWhsCode"));
                    queryBuilder.Append(" = ");
                    queryBuilder.Append(FormatAndEscapeColumnValue(tordeniaFromWarehouseCode, dbTool.CultureInfo));
                }
                // OR is written only when both codes are present, so the group never starts or
                // ends with a bare OR.
                if(!string.IsNullOrEmpty(tordeniaFromWarehouseCode) && !string.IsNullOrEmpty(tordeniaToWarehouseCode))
                {
                    queryBuilder.Append(" OR ");
                }
                if(!string.IsNullOrEmpty(tordeniaToWarehouseCode))
                {
                    queryBuilder.Append(EscapeColumnName("TORDENIA_OSEL"));
                    queryBuilder.Append(".");
                    queryBuilder.Append(EscapeColumnName("TordeniaWhsCode"));
                    queryBuilder.Append(" = ");
                    queryBuilder.Append(FormatAndEscapeColumnValue(tordeniaToWarehouseCode, dbTool.CultureInfo));
                }
                // This closing parenthesis pairs with the " AND (" above. It sits inside the same
                // if, so the two are always emitted together.
                queryBuilder.Append(" ) ");
            }

            // The location filter is on TORDENIA_OSEL.Code, which the join makes equal to
            // TORDENIA_OSSL.Code. A null or empty locationCode adds no filter.
            if(!string.IsNullOrEmpty(locationCode))
            {
                // Appended after the warehouse group, this filter is ANDed with it, so a location
                // code outside the requested warehouses returns no rows.
                queryBuilder.Append(" AND ");
                queryBuilder.Append(EscapeColumnName("TORDENIA_OSEL"));
                queryBuilder.Append(".");
                queryBuilder.Append(EscapeColumnName("Code"));
                queryBuilder.Append(" = ");
                queryBuilder.Append(FormatAndEscapeColumnValue(locationCode, dbTool.CultureInfo));
            }

            // Rows are sorted by location name only. Rows with the same name, such as one location
            // listed for two warehouses, keep no set order between them.
            queryBuilder.Append(" ORDER BY ");
            queryBuilder.Append(EscapeColumnName("TORDENIA_OSSL"));
            queryBuilder.Append(".");
            queryBuilder.Append(EscapeColumnName("Name"));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Returns the three-branch subquery without surrounding parentheses, so the caller must
        /// wrap it. It takes no parameters and builds the same text on every call. It uses a plain
        /// StringBuilder, so none of its tables carry the WITH_NOLOCK hint that the outer location
        /// query puts on its own tables.
        /// </summary>
        public static string GetDisAllowedLocationsForMoveOrders()
        {
            StringBuilder queryBuilder = new StringBuilder();
            queryBuilder.Append("SELECT ");
            // Every branch aliases its column as Code. In a UNION the first branch names the
            // result column, and the later aliases keep the branches alike.
            AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OSWH", "StorLocLogCar", "Code");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(EscapeTableName("TORDENIA_OSWH"));
            queryBuilder.Append(" WHERE ");
            AddTableColumnName(queryBuilder, "TORDENIA_OSWH", "StorLocLogCar");
            queryBuilder.Append(" IS NOT NULL ");

            // UNION, rather than UNION ALL, removes duplicate codes, so a location stored in more
            // than one of these columns is listed once. The NOT IN result is the same either way.
            queryBuilder.Append(" UNION SELECT ");
            AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OSWH", "StorLocLostAndFound", "Code");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(EscapeTableName("TORDENIA_OSWH"));
            queryBuilder.Append(" WHERE ");
            AddTableColumnName(queryBuilder, "TORDENIA_OSWH", "StorLocLostAndFound");
            queryBuilder.Append(" IS NOT NULL ");

            // The third branch follows the same pattern for StorLocRetItem. Adding another
            // special-location column means adding another branch of this shape.
            queryBuilder.Append(" UNION SELECT ");
            AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OSWH", "StorLocRetItem", "Code");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(EscapeTableName("TORDENIA_OSWH"));
            queryBuilder.Append(" WHERE ");
            AddTableColumnName(queryBuilder, "TORDENIA_OSWH", "StorLocRetItem");
            queryBuilder.Append(" IS NOT NULL ");

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Builds the query for the component lines linked to one sales line.
        /// TORDENIA_COMPONENT_SALES_ITEM maps SalesItemLineNum to ComponentLineNum within a
        /// DocEntry and ObjType. The same pattern runs against RDR1 and INV1, and the ObjType
        /// filter decides which table's rows can match.
        /// </summary>
        public static string GetQueryGetSalesComponents(int docEntry, string objType, int salesItemLineNum, System.Globalization.CultureInfo cultureDatabase)
        {
            // A plain StringBuilder is used, so no lock hints are added. The docEntry, objType and
            // salesItemLineNum values are written inline with cultureDatabase.
            StringBuilder queryBuilder = new StringBuilder();

            queryBuilder.Append("SELECT ");
            AddTableColumnNameWithAs(queryBuilder, "RDR1", "ItemCode", "ItemCode");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "RDR1", "VisOrder", "VisOrder");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "RDR1", "LineNum", "LineNum");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "RDR1", "Quantity", "Quantity");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(EscapeTableName("RDR1"));
            queryBuilder.Append(" WHERE ");
            // The outer DocEntry and ObjType filters repeat the ones inside the subquery. The
            // subquery only yields line numbers, so without these a matching line number on
            // another document would also be returned.
            AddTableColumnName(queryBuilder, "RDR1", "DocEntry");
            queryBuilder.Append(" = ");
            queryBuilder.Append(FormatAndEscapeColumnValue(docEntry, cultureDatabase));
            queryBuilder.Append(" AND ");
            AddTableColumnName(queryBuilder, "RDR1", "ObjType");
            queryBuilder.Append(" = ");
            queryBuilder.Append(FormatAndEscapeColumnValue(objType, cultureDatabase));
            queryBuilder.Append(" AND ");
            AddTableColumnName(queryBuilder, "RDR1", "LineNum");
            queryBuilder.Append(" IN ( ");
                    queryBuilder.Append("SELECT ");
                    AddTableColumnNameWithAs(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "ComponentLineNum", "ComponentLineNum");
                    queryBuilder.Append(" FROM ");
                    queryBuilder.Append(EscapeTableName("TORDENIA_COMPONENT_SALES_ITEM"));
                    queryBuilder.Append(" WHERE ");
                    AddTableColumnName(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "DocEntry");
                    queryBuilder.Append(" = ");
                    queryBuilder.Append(FormatAndEscapeColumnValue(docEntry, cultureDatabase));
                    queryBuilder.Append(" AND ");
                    AddTableColumnName(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "ObjType");
                    queryBuilder.Append(" = ");
                    queryBuilder.Append(FormatAndEscapeColumnValue(objType, cultureDatabase));
                    queryBuilder.Append(" AND ");
                    AddTableColumnName(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "SalesItemLineNum");
                    queryBuilder.Append(" = ");
                    queryBuilder.Append(FormatAndEscapeColumnValue(salesItemLineNum, cultureDatabase));
            queryBuilder.Append(")");

            // The INV1 branch is a copy of the RDR1 branch with only the table name changed. Any
            // change to one branch must be made in the other, or the two SELECT lists will no
            // longer line up for the UNION.
            queryBuilder.Append(" UNION SELECT ");
            AddTableColumnNameWithAs(queryBuilder, "INV1", "ItemCode", "ItemCode");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "INV1", "VisOrder", "VisOrder");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "INV1", "LineNum", "LineNum");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "INV1", "Quantity", "Quantity");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(EscapeTableName("INV1"));
            queryBuilder.Append(" WHERE ");
            AddTableColumnName(queryBuilder, "INV1", "DocEntry");
            queryBuilder.Append(" = ");
            queryBuilder.Append(FormatAndEscapeColumnValue(docEntry, cultureDatabase));
            queryBuilder.Append(" AND ");
            AddTableColumnName(queryBuilder, "INV1", "ObjType");
            queryBuilder.Append(" = ");
            queryBuilder.Append(FormatAndEscapeColumnValue(objType, cultureDatabase));
            queryBuilder.Append(" AND ");
            AddTableColumnName(queryBuilder, "INV1", "LineNum");
            queryBuilder.Append(" IN ( ");
                    queryBuilder.Append("SELECT ");
                    AddTableColumnNameWithAs(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "ComponentLineNum", "ComponentLineNum");
                    queryBuilder.Append(" FROM ");
                    queryBuilder.Append(EscapeTableName("TORDENIA_COMPONENT_SALES_ITEM"));
                    queryBuilder.Append(" WHERE ");
                    AddTableColumnName(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "DocEntry");
                    queryBuilder.Append(" = ");
                    queryBuilder.Append(FormatAndEscapeColumnValue(docEntry, cultureDatabase));
                    queryBuilder.Append(" AND ");
                    AddTableColumnName(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "ObjType");
                    queryBuilder.Append(" = ");
                    queryBuilder.Append(FormatAndEscapeColumnValue(objType, cultureDatabase));
                    queryBuilder.Append(" AND ");
                    AddTableColumnName(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "SalesItemLineNum");
                    queryBuilder.Append(" = ");
                    queryBuilder.Append(FormatAndEscapeColumnValue(salesItemLineNum, cultureDatabase));
            queryBuilder.Append(")");

            // This ORDER BY sorts the combined UNION result. It names the unqualified VisOrder
            // output column, because a table prefix would not refer to a column of the union.
            queryBuilder.Append(" ORDER BY " + EscapeColumnName("VisOrder"));

            return queryBuilder.ToString();
        }

        public static string GetQueryGetSalesComponentsQuantity(int docEntry, string objType, int salesItemLineNum, System.Globalization.CultureInfo cultureDatabase)
        {
            StringBuilder queryBuilder = new StringBuilder();

            queryBuilder.Append("SELECT ");
            AddTableColumnNameWithAs(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "ComponentLineNum", "ComponentLineNum");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "ComponentQuantity", "ComponentQuantity");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "DocEntry", "DocEntry");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "ObjType", "ObjType");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "SalesItemLineNum", "SalesItemLineNum");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "VisOrder", "VisOrder");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "RDR1", "OpenQty", "OpenQty");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "RDR1", "Quantity", "Quantity");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(EscapeTableName("TORDENIA_COMPONENT_SALES_ITEM"));
            // The inner join matches on DocEntry, LineNum against ComponentLineNum, and ObjType. A
            // mapping row with no matching component line on the table is dropped, and OpenQty and
            // Quantity describe the component line, not the sales line.
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(EscapeTableName("RDR1"));
            queryBuilder.Append(" ON ");
            AddTableColumnName(queryBuilder, "RDR1", "DocEntry");
            queryBuilder.Append(" = ");
            AddTableColumnName(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "DocEntry");
            queryBuilder.Append(" AND ");
            AddTableColumnName(queryBuilder, "RDR1", "LineNum");
            queryBuilder.Append(" = ");
            AddTableColumnName(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "ComponentLineNum");
            queryBuilder.Append(" AND ");
            AddTableColumnName(queryBuilder, "RDR1", "ObjType");
            queryBuilder.Append(" = ");
            AddTableColumnName(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "ObjType");
            queryBuilder.Append(" WHERE ");
            AddTableColumnName(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "DocEntry");
            queryBuilder.Append(" = ");
            queryBuilder.Append(FormatAndEscapeColumnValue(docEntry, cultureDatabase));
            queryBuilder.Append(" AND ");
            AddTableColumnName(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "ObjType");
            queryBuilder.Append(" = ");
            queryBuilder.Append(FormatAndEscapeColumnValue(objType, cultureDatabase));
            // The parentheses keep the OR inside the group. Without them, a row whose
            // ComponentLineNum matches would be returned from any document and object type,
            // because AND binds tighter than OR.
            queryBuilder.Append(" AND (");
                AddTableColumnName(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "SalesItemLineNum");
                queryBuilder.Append(" = ");
                queryBuilder.Append(FormatAndEscapeColumnValue(salesItemLineNum, cultureDatabase));
                queryBuilder.Append(" OR ");
                AddTableColumnName(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "ComponentLineNum");
                queryBuilder.Append(" = ");
                queryBuilder.Append(FormatAndEscapeColumnValue(salesItemLineNum, cultureDatabase));
            queryBuilder.Append(") ");

            // The INV1 branch mirrors the RDR1 branch, so its SELECT list must stay in the same
            // column order for the UNION to line up.
            queryBuilder.Append(" UNION SELECT ");
            AddTableColumnNameWithAs(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "ComponentLineNum", "ComponentLineNum");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "ComponentQuantity", "ComponentQuantity");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "DocEntry", "DocEntry");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "ObjType", "ObjType");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "SalesItemLineNum", "SalesItemLineNum");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "VisOrder", "VisOrder");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "INV1", "OpenQty", "OpenQty");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "INV1", "Quantity", "Quantity");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(EscapeTableName("TORDENIA_COMPONENT_SALES_ITEM"));
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(EscapeTableName("INV1"));
            queryBuilder.Append(" ON ");
            AddTableColumnName(queryBuilder, "INV1", "DocEntry");
            queryBuilder.Append(" = ");
            AddTableColumnName(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "DocEntry");
            queryBuilder.Append(" AND ");
            AddTableColumnName(queryBuilder, "INV1", "LineNum");
            queryBuilder.Append(" = ");
            AddTableColumnName(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "ComponentLineNum");
            queryBuilder.Append(" AND ");
            AddTableColumnName(queryBuilder, "INV1", "ObjType");
            queryBuilder.Append(" = ");
            AddTableColumnName(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "ObjType");
            queryBuilder.Append(" WHERE ");
            AddTableColumnName(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "DocEntry");
            queryBuilder.Append(" = ");
            queryBuilder.Append(FormatAndEscapeColumnValue(docEntry, cultureDatabase));
            queryBuilder.Append(" AND ");
            AddTableColumnName(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "ObjType");
            queryBuilder.Append(" = ");
            queryBuilder.Append(FormatAndEscapeColumnValue(objType, cultureDatabase));
            queryBuilder.Append(" AND (");
            AddTableColumnName(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "SalesItemLineNum");
                queryBuilder.Append(" = ");
                queryBuilder.Append(FormatAndEscapeColumnValue(salesItemLineNum, cultureDatabase));
                queryBuilder.Append(" OR ");
                AddTableColumnName(queryBuilder, "TORDENIA_COMPONENT_SALES_ITEM", "ComponentLineNum");
                queryBuilder.Append(" = ");
                queryBuilder.Append(FormatAndEscapeColumnValue(salesItemLineNum, cultureDatabase));
            queryBuilder.Append(") ");
            // In this query VisOrder is the mapping table's column, so rows follow the order
            // stored in TORDENIA_COMPONENT_SALES_ITEM, not the document lines.
            queryBuilder.Append(" ORDER BY " + EscapeColumnName("VisOrder"));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Builds the query for open, non-inventory, non-BOM lines of the given sales orders. The
        /// inner join keeps only items present in TORDENIA_OITM_MANAGED_BY_TORDENIA.
        /// </summary>
        public static string GetQueryGetSalesOrderLinesNonInventory(Collection<int> salesOrderDocEntries, System.Globalization.CultureInfo cultureDatabase, DbTool dbTool)
        {
            // The dbTool builder is needed here only for WITH_NOLOCK. The literal values use the
            // separate cultureDatabase argument, not dbTool.CultureInfo.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();
            queryBuilder.Append("SELECT ");
            AddTableColumnNameWithAs(queryBuilder, "RDR1", "ItemCode", "ItemCode");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "RDR1", "Dscription", "Dscription");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "RDR1", "OpenQty", "OpenQty");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "RDR1", "DocEntry", "DocEntry");
            queryBuilder.Append(", ");
            AddTableColumnNameWithAs(queryBuilder, "RDR1", "LineNum", "LineNum");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(EscapeTableName("RDR1"));
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // The hint is placed on the mapping table only. RDR1 is read without it.
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ");
            AddTableColumnName(queryBuilder, "RDR1", "ItemCode");
            queryBuilder.Append(" = ");
            AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");

            queryBuilder.Append(" WHERE ");
            AddTableColumnName(queryBuilder, "RDR1", "DocEntry");
            queryBuilder.Append(" IN ( ");
            // The separator is empty for the first entry and ", " after that, so entries 10 and 12
            // are written as the first value, a comma and space, then the second, with no comma at
            // the end.
            string separator = "";
            foreach(int docEntry in salesOrderDocEntries)
            {
                queryBuilder.Append(separator);
                queryBuilder.Append(FormatAndEscapeColumnValue(docEntry, cultureDatabase));
                separator = ", ";
            }
            // With an empty collection, nothing is written between the parentheses of the IN list.
            queryBuilder.Append(" ) ");
            queryBuilder.Append(" AND ");
            AddTableColumnName(queryBuilder, "RDR1", "OpenQty");
            // OpenQty > 0 keeps only lines that still have an open quantity, so fully delivered
            // lines are dropped.
            queryBuilder.Append(" > 0 ");
            queryBuilder.Append(" AND ");
            // The inventory flag is read from the managed-items table, while the tree type is read
            // from the order line itself.
            AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntItem");
            queryBuilder.Append(" = ");
            queryBuilder.Append(FormatAndEscapeColumnValue("N", cultureDatabase));
            queryBuilder.Append(" AND ");
            AddTableColumnName(queryBuilder, "RDR1", "TreeType");
            queryBuilder.Append(" = ");
            queryBuilder.Append(FormatAndEscapeColumnValue("N", cultureDatabase));

            // Sorted by document and then by VisOrder, so lines come back grouped per sales order
            // in their on-screen order.
            queryBuilder.Append(" ORDER BY ");
            AddTableColumnName(queryBuilder, "RDR1", "DocEntry");
            queryBuilder.Append(", ");
            AddTableColumnName(queryBuilder, "RDR1", "VisOrder");
            return queryBuilder.ToString();
        }
        #endregion

        /// <summary>
        /// Forwards to SqlCommandHelper for a DbQueryBuilder. The class name is spelled out because
        /// name lookup finds this class's own methods before members imported with using static, so
        /// an unqualified call here would call this wrapper again and never return.
        /// </summary>
        private static void AddTableColumnName(DbQueryBuilder qb, string tableName, string columnName)
        {
            SqlCommandHelper.AddTableColumnName(qb, tableName, columnName);
        }

        /// <summary>
        /// StringBuilder overload, used by the queries that do not need lock hints. It is qualified
        /// for the same reason as the overload above.
        /// </summary>
        private static void AddTableColumnName(StringBuilder strBuilder, string tableName, string columnName)
        {
            SqlCommandHelper.AddTableColumnName(strBuilder, tableName, columnName);
        }

        /// <summary>
        /// Aliased-column form for a DbQueryBuilder. It forwards the table, column and alias
        /// unchanged.
        /// </summary>
        private static void AddTableColumnNameWithAs(DbQueryBuilder qb, string tableName, string columnName, string newName)
        {
            SqlCommandHelper.AddTableColumnNameWithAs(qb, tableName, columnName, newName);
        }

        /// <summary>
        /// Aliased-column form for a StringBuilder, used in the SELECT lists of the plain-text
        /// queries.
        /// </summary>
        private static void AddTableColumnNameWithAs(StringBuilder strBuilder, string tableName, string columnName, string newName)
        {
            SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, tableName, columnName, newName);
        }
    }
}
