/*
 * Builds SQL SELECT statements for warehouse logistics lookups: stock and lock rows of items
 * flagged U_TORDENIA_LOCA, open move order lines, storage elements with their printer settings,
 * active storage locations, and the locations linked to an ASRS. Most methods assemble the text
 * step by step in a StringBuilder or in the builder from DbTool and return a string. The ASRS
 * methods instead chain the fluent DbQueryBuilder, pass values through ParameterWithValue and
 * return the builder itself. TORDENIA_OSEL is the common join target that maps a location code to
 * its TordeniaWhsCode. Each method works only on locals and none runs its statement, so calls can
 * come in any order.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Reads the U_TORDENIA_AUSH user field of one shipping type, selected by its TrnspCode.
        /// </summary>
        internal static string GetQueryGetShippingtypeInfo(int code, CultureInfo dbCultureInfo)
        {
            // The query selects one column and filters on TrnspCode only, so the result has one
            // row per OSHP row with that code. It is empty when no shipping type has that code.
            var query = new StringBuilder();

            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "OSHP", "U_TORDENIA_AUSH");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "OSHP", "TrnspCode");
            query.Append(" = ");
            // The int code goes through FormatAndEscapeColumnValue with dbCultureInfo, and the
            // returned text is written straight into the statement.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(code, dbCultureInfo));

            return query.ToString();
        }

        /// <summary>
        /// Lists stock rows of items flagged U_TORDENIA_LOCA = 'Y' that lie in the given warehouse
        /// but outside the logistic carrier location. It keeps only rows with no logistic unit, or
        /// whose logistic unit occurs in exactly one TORDENIA_INVT row. The select list order is
        /// shared with the lock query below.
        /// </summary>
        internal static string GetQueryGetLogisticUnitsWithOnlyLogisticCarriers(string tordeniaWarehouseCode, string logisticCarrierLocationCode, DbTool dbTool)
        {
            var queryBuilder = dbTool.GetQueryBuilder(false);

            // The leading SQL line comment ends with a line break; without it the SELECT would sit
            // on the comment line and the whole statement would be commented out.
            queryBuilder.Append("-- GetQueryGetLogisticUnitsWithOnlyLogisticCarriers \r\n");
            queryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "ItemCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName");
            queryBuilder.Append(", ");
            // LogUnitIdentKey may be NULL, as the IS NULL test further down accepts. Its select
            // part, like that of ItemTransactionalInfoKey, comes from SboRecordsetHelper instead
            // of AddTableColumnName.
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVT", "LogUnitIdentKey", "LogUnitIdentKey"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVT", "ItemTransactionalInfoKey", "ItemTransactionalInfoKey"));
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "QualityStatusCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "StorLocCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "Quantity");
            queryBuilder.Append("\r\nFROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            queryBuilder.Append("\r\nINNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // WITH_NOLOCK is supplied by the builder for the item table only; TORDENIA_INVT and
            // TORDENIA_OSEL are read with the default locking.
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            // ItemName and InvntryUom come from the item table, so stock rows whose ItemCode has
            // no row in TORDENIA_OITM_MANAGED_BY_TORDENIA drop out of this inner join.
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "ItemCode");
            queryBuilder.Append("\r\nINNER JOIN ");
            // The warehouse is not stored on the stock row. Joining TORDENIA_OSEL on StorLocCode
            // supplies TordeniaWhsCode, and a stock row whose StorLocCode has no TORDENIA_OSEL row
            // drops out of the inner join.
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSEL", "Code");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "StorLocCode");
            queryBuilder.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSEL", "TordeniaWhsCode");
            queryBuilder.Append(" = ", queryBuilder.AsString(tordeniaWarehouseCode));
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_LOCA");
            // Only items whose U_TORDENIA_LOCA is 'Y' pass; rows where it is 'N' or NULL do not.
            queryBuilder.Append(" = ", queryBuilder.AsString("Y"));
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "StorLocCode");
            // Stock rows already at logisticCarrierLocationCode are left out.
            queryBuilder.Append(" <> ", queryBuilder.AsString(logisticCarrierLocationCode));
            //IS NULL OR contains LU in the subquery of LU counts where only 1 item is there else we display those items without LU code too
            queryBuilder.Append(" AND ( ");
            // The subquery groups the whole TORDENIA_INVT table, not only this warehouse. If unit
            // A has two stock rows and unit B has one, only B is in the list, so both rows of A
            // are skipped and the row of B is kept. A unit with one row here and one in another
            // warehouse also counts 2 and is skipped. Rows with a NULL key pass only through the
            // IS NULL branch, because COUNT of the column ignores NULLs and NULL never matches IN.
            queryBuilder.AppendFormat(" {0} IS NULL ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "LogUnitIdentKey"));
            queryBuilder.AppendFormat(" OR {0} IN (", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "LogUnitIdentKey"));
            queryBuilder.Append(" SELECT ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "LogUnitIdentKey");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            queryBuilder.Append(" GROUP BY ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "LogUnitIdentKey");
            queryBuilder.Append(" HAVING COUNT ( ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "LogUnitIdentKey");
            queryBuilder.Append(" ) = 1 ");
            queryBuilder.Append(" )");
            // The first parenthesis closes the IN subquery and the second closes the IS NULL OR
            // group. Without the group, the OR would bypass the warehouse, flag and location tests
            // joined by AND.
            queryBuilder.Append(" )");

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Same filters as the stock query but on lock rows (TORDENIA_INLD), without the single-row
        /// logistic unit restriction, so locks are returned for every logistic unit.
        /// </summary>
        internal static string GetQueryGetLockingForLogisticUnitsWithOnlyLogisticCarriers(string tordeniaWarehouseCode, string logisticCarrierLocationCode, DbTool dbTool)
        {
            var queryBuilder = dbTool.GetQueryBuilder(false);

            // Selects the same columns in the same order as the stock query, taken from
            // TORDENIA_INLD, so rows of both results line up column for column. This statement
            // carries no leading SQL comment line.
            queryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INLD", "ItemCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName");
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INLD", "LogUnitIdentKey", "LogUnitIdentKey"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INLD", "ItemTransactionalInfoKey", "ItemTransactionalInfoKey"));
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INLD", "QualityStatusCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INLD", "StorLocCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INLD", "Quantity");
            queryBuilder.Append("\r\nFROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
            queryBuilder.Append("\r\nINNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INLD", "ItemCode");
            queryBuilder.Append("\r\nINNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSEL", "Code");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INLD", "StorLocCode");
            // Warehouse membership again comes from the TORDENIA_OSEL row of the lock row's
            // StorLocCode; locks on locations with no such row drop out of the inner join.
            queryBuilder.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSEL", "TordeniaWhsCode");
            queryBuilder.Append(" = ", queryBuilder.AsString(tordeniaWarehouseCode));
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_LOCA");
            queryBuilder.Append(" = ", queryBuilder.AsString("Y"));
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INLD", "StorLocCode");
            queryBuilder.Append(" <> ", queryBuilder.AsString(logisticCarrierLocationCode));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Returns open move order lines for items flagged U_TORDENIA_LOCA = 'Y', limited to orders that
        /// contain no such open line for other items.
        /// </summary>
        internal static string GetQueryGetMoveOrderWithOnlyLogisticCarriers(Collection<int> moveOrderDocEntries, CultureInfo dbCultureInfo, DbTool dbTool)
        {
            // This method mixes the DbTool builder with SqlCommandHelper value formatting: every
            // literal here goes through FormatAndEscapeColumnValue with dbCultureInfo rather than
            // the builder's AsString.
            var sb = dbTool.GetQueryBuilder(false);

            sb.Append("SELECT ");
            // Only line keys and OpenQty are returned, one row per qualifying open line, so an
            // order with three qualifying lines yields three rows.
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MOLI", "DocEntry");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MOLI", "LineNum");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MOLI", "OpenQty");

            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            sb.Append(sb.WITH_NOLOCK);
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MOLI"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MOLI", "ItemCode");

            // LineStatus 'O' keeps open lines only. The exclusion subquery below tests 'O' too, so
            // an order whose 'N' item line is already closed still qualifies.
            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MOLI", "LineStatus");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbCultureInfo));
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_LOCA");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCultureInfo));
            // An empty collection adds no DocEntry filter, so open lines of every move order
            // qualify. A null collection throws at Count.
            if (moveOrderDocEntries.Count > 0)
            {
                sb.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MOLI", "DocEntry");
                sb.Append(" IN ( ");
                // The first flag writes a comma only between values: entries 12 and 15 produce IN
                // ( then 12, a comma, 15 and the closing ), each number rendered by
                // FormatAndEscapeColumnValue.
                bool first = true;
                foreach (int docEntry in moveOrderDocEntries)
                {
                    if (!first)
                        sb.Append(", ");
                    sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCultureInfo));
                    first = false;
                }
                sb.Append(" ) ");
            }

            // The exclusion is appended whether or not a DocEntry list was given, and its subquery
            // scans all open lines, not just the listed orders.
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MOLI", "DocEntry");
            // Excludes every move order that has at least one open line for an item with
            // U_TORDENIA_LOCA = 'N', so only orders whose open lines all carry logistic-carrier items
            // are returned. Example: order 7 with one 'Y' line and one 'N' line drops out; order 8
            // with two 'Y' lines stays.
            sb.Append(" NOT IN ( ");
            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MOLI", "DocEntry");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            sb.Append(sb.WITH_NOLOCK);
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MOLI"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MOLI", "ItemCode");
            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MOLI", "LineStatus");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbCultureInfo));
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_LOCA");
            sb.Append(" = ");
            // Items whose U_TORDENIA_LOCA is NULL fall in neither the 'Y' nor the 'N' set, so
            // their lines neither appear in the result nor exclude their order.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("N", dbCultureInfo));
            sb.Append(" ) ");

            return sb.ToString();
        }

        /// <summary>
        /// Lists storage elements near parentCode together with their printer link. With
        /// searchBelow these are the direct children of parentCode; otherwise they are its
        /// siblings, the elements sharing parentCode's own ParentCode, excluding parentCode itself.
        /// An element is kept when its TORDENIA_OSPR row matches pagesizeCode and is active, or
        /// when it has no such row. Rows are ordered by IsDefault descending.
        /// </summary>
        internal static string GetQueryGetOseChildElementsWithPrinterCode(bool searchBelow, string parentCode, string pagesizeCode, CultureInfo dbCultureInfo)
        {
            // Built in a plain StringBuilder rather than the DbTool builder, so no WITH_NOLOCK
            // text is added and every value is written as text via FormatAndEscapeColumnValue.
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "Code");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "ParentCode");
            sb.Append(", ");
            sb.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSPR", "IsActive", "IsActive"));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            sb.Append(" LEFT JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSPR"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "Code");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSPR", "Code");
            sb.Append(" WHERE ");

            // Example: if parentCode is R and R has children A and B, the query returns A and B.
            if (searchBelow)
            {
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "ParentCode");
                sb.Append(" = ");
                sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(parentCode, dbCultureInfo));
            }
            else
            {
                // Sibling example: R has children A, B and C, and parentCode is A. The subquery
                // yields R, the IN matches A, B and C, and the <> test removes A, leaving B and C.
                // If A has a NULL ParentCode, the subquery yields NULL and nothing matches. If
                // parentCode matches no element, the result is empty.
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "ParentCode");
                sb.Append(" IN ( ");
                sb.Append(" SELECT ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "ParentCode");
                sb.Append(" FROM ");
                sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
                sb.Append(" WHERE ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "Code");
                sb.Append(" = ");
                sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(parentCode, dbCultureInfo));
                sb.Append(" ) ");
                sb.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "Code");
                sb.Append(" <> ");
                sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(parentCode, dbCultureInfo));
            }
            // TORDENIA_OSPR is left joined, so a location with no printer row has NULL in every
            // TORDENIA_OSPR column; both the page size test and the active test accept NULL so such
            // locations are still returned.
            sb.Append(" AND (");
            // An element with several printer rows appears once per row that passes both tests;
            // for example, two active printers for the same page size give two rows for that
            // element.
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSPR", "PageSizeCode");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pagesizeCode, dbCultureInfo));
            sb.Append(" OR ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSPR", "PageSizeCode");
            sb.Append(" IS NULL ");
            sb.Append(")");
            sb.Append(" AND (");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSPR", "IsActive");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCultureInfo));
            sb.Append(" OR ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSPR", "IsActive");
            sb.Append(" IS NULL ");
            sb.Append(")");
            // Elements without a printer row have NULL IsDefault, and where NULLs sort depends on
            // the database. There is no secondary sort key, so the order among equal IsDefault
            // values is not fixed.
            sb.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSPR", "IsDefault");
            sb.Append(" DESC ");

            return sb.ToString();
        }

        #region Get ASRS from OSRE/OSSL

        /// <summary>
        /// Lists Code, Name and IsPickLoc of active storage locations, ordered by Name. The inner
        /// join on TORDENIA_OSEL keeps only locations that also exist as storage elements, even
        /// when no warehouse filter is applied.
        /// </summary>
        public static string GetQueryGetAllActiveStorageLocations(string tordeniaWarehouseCode, CultureInfo dbCultureInfo)
        {
            var sb = new StringBuilder();

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSL", "Code");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSL", "Name");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSL", "IsPickLoc");
            sb.Append(" FROM ");

            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSL", "Code");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "Code");

            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSL", "IsActive");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCultureInfo));

            // A null or empty tordeniaWarehouseCode skips the warehouse test, so active locations
            // of all warehouses are returned.
            if (!string.IsNullOrEmpty(tordeniaWarehouseCode))
            {
                sb.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "TordeniaWhsCode");
                sb.Append(" = ");
                sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, dbCultureInfo));
            }

            sb.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSL", "Name");

            return sb.ToString();
        }

        /// <summary>
        /// Uses the same select list, join and ordering as GetQueryGetAllActiveStorageLocations,
        /// with an extra CanBeLinedUp = 'Y' test.
        /// </summary>
        internal static string GetQueryGetAllActiveCanBeLinedUpStorageLocations(string tordeniaWarehouseCode, CultureInfo dbCultureInfo)
        {
            var sb = new StringBuilder();

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSL", "Code");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSL", "Name");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSL", "IsPickLoc");
            sb.Append(" FROM ");

            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSL", "Code");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "Code");

            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSL", "IsActive");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCultureInfo));
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSL", "CanBeLinedUp");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCultureInfo));
            // The warehouse test is appended unconditionally here, with no null or empty check as
            // in GetQueryGetAllActiveStorageLocations.
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "TordeniaWhsCode");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, dbCultureInfo));

            sb.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSL", "Name");

            return sb.ToString();
        }

        /// <summary>
        /// Lists active locations of a warehouse that can serve as input of an ASRS. These are
        /// locations with no INPUT link or an INPUT link without a parent, plus, when asrsCode is
        /// given, locations already linked as INPUT to that ASRS. The warehouse comes from
        /// tordeniaWarehouseCode or, when that is empty, from parent. The DbQueryBuilder itself is
        /// returned, not its text.
        /// </summary>
        internal static DbQueryBuilder GetQueryGetAllActiveCanBeInputLocationForASRS(string tordeniaWarehouseCode, string asrsCode, string parent, DbTool dbTool)
        {
            var queryBuilder = dbTool.GetQueryBuilder(false);

            // Uses the same three columns as the string-based location queries; the inner join to
            // TORDENIA_OSEL again supplies TordeniaWhsCode.
            queryBuilder.Select.EscTableColumnName("TORDENIA_OSSL", "Code").Comma.EscTableColumnName("TORDENIA_OSSL", "Name").Comma.EscTableColumnName("TORDENIA_OSSL", "IsPickLoc")
                        .From.EscTableName("TORDENIA_OSSL")
                             .InnerJoin.EscTableName("TORDENIA_OSEL")
                             .On.EscTableColumnName("TORDENIA_OSSL", "Code")
                                 .Eq.EscTableColumnName("TORDENIA_OSEL", "Code");

            // Left join with the INPUT direction inside the ON clause, so locations with no INPUT
            // link still appear with NULL TORDENIA_OSAL columns; moving the direction test into WHERE
            // would drop them.
            queryBuilder.LeftJoin.EscTableName("TORDENIA_OSAL")
                                 .On.EscTableColumnName("TORDENIA_OSAL", "LocationCode")
                                     .Eq.EscTableColumnName("TORDENIA_OSSL", "Code")
                                        .And.EscTableColumnName("TORDENIA_OSAL", "Direction")
                                        .Eq.ParameterWithValue("INPUT")
                        .Where.EscTableColumnName("TORDENIA_OSSL", "IsActive")
                            .Eq.ParameterWithValue("Y")
                        .And.EscTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode");

            // When no warehouse code is given, the warehouse is taken from the TORDENIA_OSEL row whose
            // Code equals parent. If parent matches no row, the subquery yields NULL and the
            // comparison matches nothing, so the result is empty.
            if (string.IsNullOrEmpty(tordeniaWarehouseCode))
            {
                // The alias keeps the subquery's TORDENIA_OSEL columns apart from the outer
                // TORDENIA_OSEL in the same statement. Because the subquery is compared with =, it
                // must yield at most one row; the database raises an error when a scalar subquery
                // returns more.
                string alias = "PARENT_OSEL";
                queryBuilder.Eq.Append("(")
                            .Select.EscTableColumnName(alias, "TordeniaWhsCode")
                            .From.EscTableNameWithAlias("TORDENIA_OSEL", alias)
                            .Where.EscTableColumnName(alias, "Code").Eq.ParameterWithValue(parent)
                            .Append(")");
            }
            else
            {
                // Both branches start with Eq because the chain above stopped right after the
                // TordeniaWhsCode column; without a branch the comparison would be left
                // incomplete.
                queryBuilder.Eq.ParameterWithValue(tordeniaWarehouseCode);
            }

            // Example with asrsCode X: L1 is linked INPUT to X, L2 has no INPUT link, and L3 is
            // linked INPUT only to Y. L1 passes through the OR, L2 through IS NULL from the left
            // join, and L3 fails both. Without asrsCode only L2 is returned. A location linked
            // INPUT to both X and Y yields two joined rows; only the X row passes, so it appears
            // once.
            queryBuilder.And.Append("(")
                                .EscTableColumnName("TORDENIA_OSAL", "ParentCode").IsNull.Append();
            if (!string.IsNullOrEmpty(asrsCode))
            {
                queryBuilder.Or.EscTableColumnName("TORDENIA_OSAL", "ParentCode").Eq.ParameterWithValue(asrsCode);
            }
            // The closing parenthesis scopes the OR; without the group, the OR would bypass the
            // active and warehouse tests.
            queryBuilder.Append(")").OrderBy.EscTableColumnName("TORDENIA_OSSL", "Name");

            return queryBuilder;
        }
        /// <summary>
        /// Output variant: no TORDENIA_OSAL join, so every active location of the warehouse qualifies
        /// regardless of existing ASRS links.
        /// </summary>
        internal static DbQueryBuilder GetQueryGetAllActiveCanBeOutputLocationForASRS(string tordeniaWarehouseCode, string parent, DbTool dbTool)
        {
            // Lists the same three columns for active locations of the warehouse. The warehouse
            // comes from tordeniaWarehouseCode or, when that is null or empty, from the
            // TORDENIA_OSEL row whose Code is parent.
            var queryBuilder = dbTool.GetQueryBuilder(false);

            queryBuilder.Select.EscTableColumnName("TORDENIA_OSSL", "Code").Comma.EscTableColumnName("TORDENIA_OSSL", "Name").Comma.EscTableColumnName("TORDENIA_OSSL", "IsPickLoc")
                        .From.EscTableName("TORDENIA_OSSL")
                             .InnerJoin.EscTableName("TORDENIA_OSEL")
                             .On.EscTableColumnName("TORDENIA_OSSL", "Code")
                                .Eq.EscTableColumnName("TORDENIA_OSEL", "Code")
                        .Where.EscTableColumnName("TORDENIA_OSSL", "IsActive")
                            .Eq.ParameterWithValue("Y")
                        .And.EscTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode");

            // Uses the same fallback as the input variant: the chain above stops after the
            // TordeniaWhsCode column, both branches supply the Eq, and an unmatched parent gives
            // an empty result.
            if (string.IsNullOrEmpty(tordeniaWarehouseCode))
            {
                string alias = "PARENT_OSEL";
                queryBuilder.Eq.Append("(")
                            .Select.EscTableColumnName(alias, "TordeniaWhsCode")
                            .From.EscTableNameWithAlias("TORDENIA_OSEL", alias)
                            .Where.EscTableColumnName(alias, "Code").Eq.ParameterWithValue(parent)
                            .Append(")");
            }
            else
            {
                queryBuilder.Eq.ParameterWithValue(tordeniaWarehouseCode);
            }

            // Unlike the input variant, there is no ParentCode group to close, so ORDER BY follows
            // the warehouse test directly.
            queryBuilder.OrderBy.EscTableColumnName("TORDENIA_OSSL", "Name");

            return queryBuilder;
        }

        /// <summary>
        /// Unlike the non-replenishment variant this uses an inner join, so only locations already
        /// linked as INPUT to asrsCode are returned, and tordeniaWarehouseCode is always compared, with
        /// no fallback to a parent.
        /// </summary>
        internal static DbQueryBuilder GetQueryGetAllActiveCanBeInputLocationForASRSReplenishment(string tordeniaWarehouseCode, string asrsCode, DbTool dbTool)
        {
            // The whole statement is built in one chain, and every filter value passes through
            // ParameterWithValue. A location with several INPUT rows for asrsCode would be listed
            // once per row.
            return dbTool.GetQueryBuilder(false).Select.EscTableColumnName("TORDENIA_OSSL", "Code").Comma.EscTableColumnName("TORDENIA_OSSL", "Name").Comma.EscTableColumnName("TORDENIA_OSSL", "IsPickLoc")
                .From.EscTableName("TORDENIA_OSSL")
                .InnerJoin.EscTableName("TORDENIA_OSEL")
                .On.EscTableColumnName("TORDENIA_OSSL", "Code")
                    .Eq.EscTableColumnName("TORDENIA_OSEL", "Code")
                .InnerJoin.EscTableName("TORDENIA_OSAL")
                .On.EscTableColumnName("TORDENIA_OSAL", "LocationCode")
                    .Eq.EscTableColumnName("TORDENIA_OSSL", "Code")
                        .And.EscTableColumnName("TORDENIA_OSAL", "ParentCode")
                    .Eq.ParameterWithValue(asrsCode)
                        .And.EscTableColumnName("TORDENIA_OSAL", "Direction")
                            .Eq.ParameterWithValue("INPUT")
                .Where.EscTableColumnName("TORDENIA_OSSL", "IsActive")
                    .Eq.ParameterWithValue("Y")
                    .And.EscTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode")
                        .Eq.ParameterWithValue(tordeniaWarehouseCode)
                .OrderBy.EscTableColumnName("TORDENIA_OSSL", "Name");
        }

        /// <summary>
        /// Returns the ParentCode of every TORDENIA_OSAL link of locationCode, in any direction and
        /// without ORDER BY. A location linked as both INPUT and OUTPUT, or to several ASRS, yields
        /// several rows, possibly repeating a ParentCode. An unlinked location yields none.
        /// </summary>
        internal static DbQueryBuilder GetASRSForBin(string locationCode, DbTool dbTool)
        {
            return dbTool.GetQueryBuilder(false).Select.EscTableColumnName("TORDENIA_OSAL", "ParentCode")
                .From.EscTableName("TORDENIA_OSAL")
                .Where.EscTableColumnName("TORDENIA_OSAL", "LocationCode").Eq.ParameterWithValue(locationCode);
        }

        #endregion
    }
}
