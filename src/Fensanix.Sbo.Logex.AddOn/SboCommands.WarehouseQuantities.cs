/*
 * Builds SQL text for stock questions about one item without running it: free stock per variable
 * packaging type, inventory, QuantityUom2 and locked totals per SBO warehouse, and the route link
 * of a pick list. Every method takes a new query builder from the DbTool, appends names escaped
 * through SqlCommandHelper, writes caller values into the text as formatted literals, and returns
 * the builder's string for the caller to execute. The four warehouse methods reach SboWhsCode
 * through the warehouse table and group by item and SboWhsCode. Optional filters are written only
 * for non-null, non-empty arguments.
 */
using System.Collections.Generic;
using System.Globalization;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.AddOn
{
    public static partial class SboCommands
    {
        #region  SQL Script Executor

        #region methods

        /// <summary>
        /// The query has four nested levels. InnerLowestVariablePack finds each item's smallest
        /// TORDENIA_IPTY Quantity among rows with AskDuringReception = 'Y'. LowestVariablePack maps
        /// that quantity back to packaging type codes. VariablePack lists each packaging code,
        /// quantity and item from TORDENIA_ITPT for those codes on transactional info that has
        /// inventory, keeping the largest ItriKey per group. The outer query sums free stock per
        /// VariablePack row for the requested item.
        /// </summary>
        internal static string GetAllVariablePackagingTypesInStock(string itemCode, DbTool dbTool)
        {
            DbQueryBuilder sbQuery = dbTool.GetQueryBuilder(false);

            // The three aliases name the derived tables, outermost first; each is used both in its
            // AS clause and as the qualifier of column references, so a rename must change both.
            const string titlePackTypes = "VariablePack";
            const string titleLowestVariablePack = "LowestVariablePack";
            const string titleInnerLowestVariablePack = "InnerLowestVariablePack";

            // The four VariablePack columns selected after the sum are also the outer GROUP BY
            // list at the end, so a column added here must be added there too.
            sbQuery.AppendFormat("SELECT SUM({0}) AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_FREE_STOCK", "ActualFreeQuantity"), SqlCommandHelper.EscapeColumnName("ActualFreeQuantity"));
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbQuery, titlePackTypes, "PackagingTypeCode");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbQuery, titlePackTypes, "Quantity");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbQuery, titlePackTypes, "ItriKey");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbQuery, titlePackTypes, "ItemCode");

            // Free stock reaches packaging data through its transactional info key, matched to the
            // ItriKey of TORDENIA_ITPT; a free stock row whose info has several packaging rows
            // joins once per packaging row.
            sbQuery.Append("\r\n  FROM ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_FREE_STOCK"));
            sbQuery.Append("\r\n  INNER JOIN ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITPT"));
            sbQuery.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_ITPT", "ItriKey");
            sbQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_FREE_STOCK", "ItemTransactionalInfoKey");
            // Opens the VariablePack derived table, which is closed by the AS written after its
            // GROUP BY.
            sbQuery.Append("\r\n  INNER JOIN (");
            sbQuery.Append("\r\n SELECT ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_ITPT", "PackagingTypeCode");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_ITPT", "Quantity");

            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_ITRI", "ItemCode");
            // MAX keeps one ItriKey per packaging code, quantity and item. Example: if
            // transactional infos 5 and 7 both carry BOX with quantity 9.5, the group yields one
            // row with ItriKey 7.
            sbQuery.AppendFormat(", MAX ({0}) AS {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITPT", "ItriKey"), SqlCommandHelper.EscapeColumnName("ItriKey"));

            sbQuery.Append("\r\n  FROM ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITPT"));
            // TORDENIA_ITRI supplies the item code of each packaging row, because both the
            // grouping and the later match to free stock go by item.
            sbQuery.Append("\r\n  INNER JOIN ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            sbQuery.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_ITPT", "ItriKey");
            sbQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_ITRI", "InternalKey");

            // The inner join to TORDENIA_INVT keeps only transactional info that has an inventory row.
            // Packaging types never seen in inventory do not show up.
            sbQuery.Append("\r\n  INNER JOIN ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            sbQuery.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INVT", "ItemTransactionalInfoKey");
            sbQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_ITRI", "InternalKey");
            // Opens LowestVariablePack, which limits VariablePack to the packaging codes found
            // below; it is closed before its own ON clause.
            sbQuery.Append("\r\n  INNER JOIN (");
            sbQuery.Append("\r\n SELECT ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_IPTY", "PackagingTypeCode");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_IPTY", "ItemCode");
            sbQuery.Append("\r\n  FROM ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_IPTY"));
            // Opens InnerLowestVariablePack, which has one row per item holding the smallest
            // quantity among its packaging types asked during reception.
            sbQuery.Append("\r\n  INNER JOIN (");
            sbQuery.Append("\r\n SELECT ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_IPTY", "ItemCode");
            // Example: an item whose asked types are BOX with 10 and PAL with 100 gives one row
            // with Quantity 10.
            sbQuery.AppendFormat(", MIN({0}) AS {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_IPTY", "Quantity"), SqlCommandHelper.EscapeColumnName("Quantity"));

            sbQuery.Append("\r\n  FROM ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_IPTY"));
            sbQuery.Append("\r\n  WHERE ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_IPTY", "AskDuringReception");
            sbQuery.Append(" = ");
            // The constant 'Y' goes through the same literal formatting as caller values, using
            // the tool's culture.
            sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbTool.CultureInfo));

            sbQuery.Append("\r\n  GROUP BY ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_IPTY", "ItemCode");
            sbQuery.AppendFormat("\r\n ) AS {0} ", SqlCommandHelper.EscapeTableName(titleInnerLowestVariablePack));

            // Joining back on item and minimum quantity recovers the packaging code; if two codes
            // of an item share the smallest quantity, both appear.
            sbQuery.Append("\r\n ON ");
            SqlCommandHelper.AddTableColumnName(sbQuery, titleInnerLowestVariablePack, "ItemCode");
            sbQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_IPTY", "ItemCode");
            sbQuery.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sbQuery, titleInnerLowestVariablePack, "Quantity");
            sbQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_IPTY", "Quantity");
            sbQuery.AppendFormat("\r\n ) AS {0} ", SqlCommandHelper.EscapeTableName(titleLowestVariablePack));

            // The match is on item and packaging code only, not quantity, so TORDENIA_ITPT rows
            // keep their own quantity, such as 9.5 for a BOX whose listed quantity is 10.
            sbQuery.Append("\r\n ON ");
            SqlCommandHelper.AddTableColumnName(sbQuery, titleLowestVariablePack, "ItemCode");
            sbQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_ITRI", "ItemCode");
            sbQuery.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sbQuery, titleLowestVariablePack, "PackagingTypeCode");
            sbQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_ITPT", "PackagingTypeCode");

            // Grouping leaves VariablePack with one row per distinct packaging code, quantity and
            // item.
            sbQuery.Append("\r\n GROUP BY ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_ITPT", "PackagingTypeCode");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_ITPT", "Quantity");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_ITRI", "ItemCode");
            sbQuery.AppendFormat("\r\n ) AS {0} ", SqlCommandHelper.EscapeTableName(titlePackTypes));

            // Free stock is tied to VariablePack by item and by the code and quantity of its own
            // packaging row, so it counts toward that row even when its key is not the one MAX
            // kept. Example: free quantity 4 on info 5 and 6 on info 7, both BOX 9.5, sum to 10
            // under ItriKey 7.
            sbQuery.Append("\r\n ON ");
            SqlCommandHelper.AddTableColumnName(sbQuery, titlePackTypes, "ItemCode");
            sbQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_FREE_STOCK", "ItemCode");

            sbQuery.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sbQuery, titlePackTypes, "PackagingTypeCode");
            sbQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_ITPT", "PackagingTypeCode");
            sbQuery.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sbQuery, titlePackTypes, "Quantity");
            sbQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_ITPT", "Quantity");

            // The item filter is applied only at this outer level, so the derived tables are
            // computed across all items before the free stock rows are narrowed to itemCode.
            sbQuery.Append("\r\n  WHERE ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_FREE_STOCK", "ItemCode");
            sbQuery.Append(" = ");
            sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbTool.CultureInfo));

            // One result row per VariablePack row; an item with no free stock on such packaging
            // returns no rows rather than a zero sum.
            sbQuery.Append(" GROUP BY ");
            SqlCommandHelper.AddTableColumnName(sbQuery, titlePackTypes, "PackagingTypeCode");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbQuery, titlePackTypes, "Quantity");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbQuery, titlePackTypes, "ItriKey");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbQuery, titlePackTypes, "ItemCode");

            return sbQuery.ToString();
        }

        /// <summary>
        /// Sums inventory Quantity and QuantityUom2 per item and SboWhsCode. A null or empty
        /// itemCode writes no WHERE clause, so the result then covers every item in inventory.
        /// </summary>
        internal static string GetQueryGetStockQuantityByWarehouse(string itemCode, DbTool dbTool)
        {
            DbQueryBuilder sbQuery = dbTool.GetQueryBuilder(false);

            sbQuery.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INVT", "ItemCode");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSWH", "SboWhsCode");

            sbQuery.AppendFormat(", SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Quantity"), SqlCommandHelper.EscapeColumnName("Quantity"));
            // The builder's IFNULL text is joined with "({0}, 0)" to form a format pattern. Inside
            // the SUM it makes a group whose QuantityUom2 values are all NULL report 0 rather than
            // NULL, while Quantity has no such wrapper. Example: values 3 and NULL give 3; NULL
            // and NULL give 0.
            sbQuery.AppendFormat(", SUM( {0} ) AS {1}", string.Format(sbQuery.IFNULL + "({0}, 0)", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "QuantityUom2")), SqlCommandHelper.EscapeColumnName("QuantityUom2"));

            sbQuery.Append("\r\n  FROM ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            // Inventory links to a warehouse only through its storage location. An inventory row
            // whose location has no TORDENIA_OSEL entry is left out.
            sbQuery.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            sbQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "StorLocCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"));

            // The storage location's TordeniaWhsCode leads to the warehouse row, whose SboWhsCode
            // is what the result reports.
            sbQuery.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            sbQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode"));

            // The WHERE keyword is kept in a variable and written only when the item filter below
            // is added.
            string condition = "\r\n  WHERE ";

            if (!string.IsNullOrEmpty(itemCode))
            {
                sbQuery.Append(condition);
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INVT", "ItemCode");
                sbQuery.Append(" = ");
                sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbTool.CultureInfo));
            }

            // If several TORDENIA_OSWH rows share one SboWhsCode, their stock falls into a single
            // group for each item.
            sbQuery.Append(" GROUP BY ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INVT", "ItemCode");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSWH", "SboWhsCode");

            return sbQuery.ToString();
        }

        /// <summary>
        /// Returns the RouteKey of the pick list header and the RouteLineDocEntry of its proposal,
        /// found through PickListProposalEntry; a header with no matching proposal row yields no
        /// result row.
        /// </summary>
        internal static string GetQueryIsPicklistLinkToRoute(int? pickListDocEntry, DbTool dbTool)
        {
            DbQueryBuilder sbQuery = dbTool.GetQueryBuilder(false);

            sbQuery.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_PLHE", "RouteKey");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_PLPH", "RouteLineDocEntry");
            sbQuery.Append("\r\n FROM ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            // The builder's WITH_NOLOCK text is placed right after each table name, so both
            // TORDENIA_PLHE and TORDENIA_PLPH get it.
            sbQuery.Append(sbQuery.WITH_NOLOCK);
            sbQuery.Append("\r\n INNER JOIN ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
            sbQuery.Append(sbQuery.WITH_NOLOCK);
            sbQuery.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_PLHE", "PickListProposalEntry");
            sbQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_PLPH", "DocEntry");
            sbQuery.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_PLHE", "DocEntry");
            sbQuery.Append(" = ");
            // The nullable DocEntry goes through EscapeColumnValue rather than the culture-aware
            // formatter used for strings.
            sbQuery.Append(SqlCommandHelper.EscapeColumnValue(pickListDocEntry));

            return sbQuery.ToString();
        }

        /// <summary>
        /// Sums inventory Quantity per SboWhsCode for one item, with optional warehouse, quality
        /// status and disallowed-location filters. Because itemCode is always filtered on, the
        /// result has one row per SboWhsCode, at most one when whsCode is given, and no rows rather
        /// than a zero total when nothing matches.
        /// </summary>
        internal static string GetQueryGetTotalQuantityByWarehouse(string itemCode, string whsCode, CultureInfo cultureInfo, IList<string> listOfQualityStatus, bool excludeDisallowedLocations, DbTool dbTool)
        {
            DbQueryBuilder sbQuery = dbTool.GetQueryBuilder(false);

            // Quantity is summed without IFNULL, so a group whose quantities are all NULL reports
            // NULL.
            sbQuery.AppendFormat("SELECT SUM( {0} ) AS {1}, {2}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Quantity"), SqlCommandHelper.EscapeColumnName("Quantity"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"));

            sbQuery.Append("\r\n FROM ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            sbQuery.Append("\r\n INNER JOIN ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            sbQuery.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INVT", "StorLocCode");
            sbQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSEL", "Code");

            sbQuery.Append("\r\n INNER JOIN ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            sbQuery.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSWH", "Code");
            sbQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSEL", "TordeniaWhsCode");
            // The item condition always opens the WHERE clause, which lets each optional filter
            // below start with AND.
            sbQuery.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INVT", "ItemCode");
            sbQuery.Append(" = ");
            sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));

            // A null or empty whsCode leaves all warehouses in the result.
            if (!string.IsNullOrEmpty(whsCode))
            {
                sbQuery.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSWH", "SboWhsCode");
                sbQuery.Append(" = ");
                sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(whsCode, cultureInfo));
            }

            //qualityStatus
            if (listOfQualityStatus != null && listOfQualityStatus.Count > 0)
            {
                // A null or empty list adds no filter; otherwise the helper's rendering of the
                // whole list is placed between the IN parentheses.
                sbQuery.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INVT", "QualityStatusCode");
                sbQuery.Append(" IN ( ");
                sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(listOfQualityStatus, cultureInfo));
                sbQuery.Append(" ) ");
            }

            //exclude disallowed locations
            if (excludeDisallowedLocations)
            {
                // Drops rows whose storage location is returned by
                // GetQueryGetDisallowedLocationsForOrderByLevelLUID of the SboCommands class in
                // the Data namespace, whose text is embedded as a subquery; the same clause is
                // built in the locked quantity method.
                sbQuery.Append(" AND ");
                sbQuery.Append(sbQuery.IFNULL);
                sbQuery.Append("(");
                sbQuery.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "StorLocCode"));
                sbQuery.Append(", '') ");
                sbQuery.Append(" NOT IN ( ");
                sbQuery.Append(Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetDisallowedLocationsForOrderByLevelLUID());
                sbQuery.Append(" ) ");
            }

            // Quantities from every storage location mapped to the same SboWhsCode are merged.
            // Example: 5 on one location and 7 on another of warehouse 01 give one row with
            // Quantity 12 and SboWhsCode 01.
            sbQuery.Append("\r\n GROUP BY ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INVT", "ItemCode");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSWH", "SboWhsCode");

            return sbQuery.ToString();
        }

        /// <summary>
        /// Sums QuantityUom2 per SboWhsCode for one item, with optional batch, warehouse and
        /// quality status filters; unlike the quantity methods it has no disallowed-location
        /// option.
        /// </summary>
        internal static string GetQueryGetTotalWeightByWarehouse(string itemCode, string batchNumber, string whsCode, CultureInfo cultureInfo,
                                                                 IList<string> listOfQualityStatus, DbTool dbTool)
        {
            DbQueryBuilder sbQuery = dbTool.GetQueryBuilder(false);

            // NULL QuantityUom2 counts as 0 inside the SUM, so a group holding only NULL values
            // reports 0 rather than NULL.
            sbQuery.AppendFormat("SELECT SUM( {0} ) AS {1}, {2}", string.Format(sbQuery.IFNULL + "({0}, 0)", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "QuantityUom2")), SqlCommandHelper.EscapeColumnName("QuantityUom2"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"));

            sbQuery.Append("\r\n FROM ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            sbQuery.Append("\r\n INNER JOIN ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            sbQuery.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INVT", "StorLocCode");
            sbQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSEL", "Code");
            sbQuery.Append("\r\n INNER JOIN ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            sbQuery.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSWH", "Code");
            sbQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSEL", "TordeniaWhsCode");
            // The join to TORDENIA_ITRI exists so the batch number can be filtered on. Inventory rows
            // without transactional info are left out even when no batch is given.
            sbQuery.Append("\r\n INNER JOIN ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            sbQuery.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INVT", "ItemTransactionalInfoKey");
            sbQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_ITRI", "InternalKey");
            // The item condition opens the WHERE clause, so the batch, warehouse and quality
            // filters below can each begin with AND in any combination.
            sbQuery.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INVT", "ItemCode");
            sbQuery.Append(" = ");
            sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));

            // A null or empty batchNumber adds no filter, yet the TORDENIA_ITRI join above still
            // applies.
            if (!string.IsNullOrEmpty(batchNumber))
            {
                sbQuery.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_ITRI", "BatchNumber");
                sbQuery.Append(" = ");
                sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(batchNumber, cultureInfo));
            }

            if (!string.IsNullOrEmpty(whsCode))
            {
                sbQuery.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSWH", "SboWhsCode");
                sbQuery.Append(" = ");
                sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(whsCode, cultureInfo));
            }

            //qualityStatus
            if (listOfQualityStatus != null && listOfQualityStatus.Count > 0)
            {
                // Quality status is read from the inventory row, not from its transactional info.
                sbQuery.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INVT", "QualityStatusCode");
                sbQuery.Append(" IN ( ");
                sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(listOfQualityStatus, cultureInfo));
                sbQuery.Append(" ) ");
            }

            // With itemCode fixed, this yields one row per SboWhsCode, or none when no inventory
            // row passes the filters.
            sbQuery.Append("\r\n GROUP BY ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INVT", "ItemCode");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSWH", "SboWhsCode");

            return sbQuery.ToString();
        }

        /// <summary>
        /// Sums TORDENIA_INLD quantities for one item, using the same optional filters and the same
        /// item and SboWhsCode grouping as GetQueryGetTotalQuantityByWarehouse.
        /// </summary>
        internal static string GetQueryGetTotalLockedQuantityByWarehouse(string itemCode, string whsCode, CultureInfo cultureInfo, IList<string> listOfQualityStatus, bool excludeDisallowedLocations, DbTool dbTool)
        {
            DbQueryBuilder sbQuery = dbTool.GetQueryBuilder(false);

            // Quantity is summed without IFNULL, so a group of only NULL quantities reports NULL.
            sbQuery.AppendFormat("SELECT SUM( {0} ) AS {1}, {2}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "Quantity"), SqlCommandHelper.EscapeColumnName("Quantity"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"));

            sbQuery.Append("\r\n FROM ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));

            // Locked rows carry their own warehouse code, so they join TORDENIA_OSWH directly rather
            // than through a storage location.
            sbQuery.Append("\r\n INNER JOIN ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            sbQuery.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSWH", "Code");
            sbQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INLD", "TordeniaWhsCode");
            sbQuery.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INLD", "ItemCode");
            sbQuery.Append(" = ");
            // The item condition opens the WHERE clause, letting each optional filter below start
            // with AND.
            sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));

            if (!string.IsNullOrEmpty(whsCode))
            {
                sbQuery.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSWH", "SboWhsCode");
                sbQuery.Append(" = ");
                sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(whsCode, cultureInfo));
            }

            //qualityStatus
            if (listOfQualityStatus != null && listOfQualityStatus.Count > 0)
            {
                sbQuery.Append(" AND ");
                // Quality status is taken from the locked row itself.
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INLD", "QualityStatusCode");
                sbQuery.Append(" IN ( ");
                sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(listOfQualityStatus, cultureInfo));
                sbQuery.Append(" ) ");
            }

            //exclude disallowed locations
            if (excludeDisallowedLocations)
            {
                // Locked rows are not joined on storage location here, so nothing requires
                // StorLocCode to be set; IFNULL turns a NULL into an empty string, because NULL
                // NOT IN (...) is never true and the row would otherwise be dropped.
                sbQuery.Append(" AND ");
                sbQuery.Append(sbQuery.IFNULL);
                sbQuery.Append("(");
                sbQuery.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "StorLocCode"));
                sbQuery.Append(", '') ");
                sbQuery.Append(" NOT IN ( ");
                sbQuery.Append(Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetDisallowedLocationsForOrderByLevelLUID());
                sbQuery.Append(" ) ");
            }

            // Locked quantities from every row mapped to the same SboWhsCode fall into one group,
            // one row per SboWhsCode for the item.
            sbQuery.Append("\r\n GROUP BY ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INLD", "ItemCode");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSWH", "SboWhsCode");

            return sbQuery.ToString();
        }

        #endregion
        #endregion
    }
}
