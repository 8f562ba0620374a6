/*
 * Each method returns SQL text, or in one case the builder itself, without running it. Most write
 * into a StringBuilder or a DbQueryBuilder with names escaped by SqlCommandHelper and values
 * formatted with the database culture. The locking methods return only a condition that the caller
 * places after WHERE. GetQuerySelectLocationsToCount first adds a zone location tree in the
 * dialect of the server type, then builds per-location counting figures through
 * GetQueryGetDateTimeLastCountedOperation and GetCreateDateTimeFromInventoryDetailTable. The
 * locking conditions share AppendInventoryLockingItemCondition, so the item and its transactional
 * info are matched the same way in each.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// Queries of cycle counting, inventory locking, storage items and warehouses that the
    /// providers call.
    /// </summary>
    public static partial class SboCommands
    {
        #region Cycle count

        /// <summary>
        /// Returns, in the column DefaultQSCodeCycleCounting, the company's default quality status
        /// for cycle counting.
        /// </summary>
        internal static string GetQueryGetDefaultQualityStatusCodeCycleCounting()
        {
            // With no WHERE clause every row of TORDENIA_OSCO is returned; the column is aliased
            // to its own name so callers read it by that name.
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSCO", "DefaultQSCodeCycleCounting", "DefaultQSCodeCycleCounting");
            query.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSCO"));
            return query.ToString();
        }

        /// <summary>
        /// Lists the active locations of the selection (same choice of locations as
        /// GetQueryUpdateSetLocationsToCount) with the figures that decide whether each needs a
        /// count: LocationCode, LocationName, NeedsToBeCounted, CountAfterNumberOfDays,
        /// CountAfterNumberOfOperations, DateLastCount, NumberOfOperations and
        /// CurrentStockQuantity. With a zone the script starts with the zone's location tree,
        /// separated by a GO line as in the update.
        /// </summary>
        internal static string GetQuerySelectLocationsToCount(CycleCountSelectLocationInfo info, DbTool dbTool)
        {
            // isHana chooses the dialect for the zone tree, the fallback date and the tree's join
            // name below; any other server type takes the T-SQL branches.
            bool isHana = dbTool.DbServerType == DbServerType.HANA;
            DbQueryBuilder sbQuery = dbTool.GetQueryBuilder();
            if (!String.IsNullOrEmpty(info.Zone))
            {
                if (isHana)
                {
                    // On HANA the zone tree comes from a stored procedure called with the zone
                    // code. The GO line ends that statement so the SELECT below runs separately,
                    // and that SELECT later joins TMP_GetLocationTree under the alias Locations.
                    sbQuery.Append("CALL ", sbQuery.AsIdentifier("TORDENIA_SP_GetLocationTreeInTmp"), "( ", sbQuery.AsString(info.Zone), " )", "\r\nGO\r\n");
                }
                else
                {
                    // Otherwise a recursive CTE named Locations starts at the zone's TORDENIA_OSEL
                    // row at Level 0. It then adds each row whose ParentCode is a code already in
                    // the tree, one Level deeper, so the zone and all its descendants are listed.
                    // The CTE must be followed directly by the SELECT, so only the newline may
                    // come between them.
                    sbQuery.Append(@"WITH Locations ( [ParentCode], [Code], [Name], [Level] ) AS (
                        SELECT [ParentCode], [Code], [Name], 0 AS Level
                        FROM TORDENIA_OSEL
                        WHERE [Code] = ", sbQuery.AsString(info.Zone), @"
                        UNION ALL
                        SELECT child.ParentCode, child.Code, child.Name, [Level] + 1
                        FROM Locations parent
                        INNER JOIN TORDENIA_OSEL child ON child.Parentcode = parent.Code
                        )");
                }
            }

            sbQuery.Append(Environment.NewLine);

            string locationColumn = SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code");
            // lastCount is the text of a subquery correlated on the outer row's location code. It
            // is used twice: in DateLastCount and in the NumberOfOperations filter.
            string lastCount = GetQueryGetDateTimeLastCountedOperation(null, locationColumn, dbTool);
            // Fallback for a location that was never counted, written per server type; both forms
            // give the same date.
            string noCountDate = isHana ? "TO_DATE('2000-01-01', 'YYYY-MM-DD')" : "DATEFROMPARTS(2000, 1, 1)";

            sbQuery.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_OSSL", "Code", "LocationCode");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_OSSL", "Name", "LocationName");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_OSSL", "NeedsToBeCounted", "NeedsToBeCounted");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_OSSL", "CountAfterNumberOfDays", "CountAfterNumberOfDays");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_OSSL", "CountAfterNumberOfOperations", "CountAfterNumberOfOperations");

            // A never-counted location reports 2000-01-01, as in GetQueryGetCycleCountInfoForLocation.
            sbQuery.AppendFormat(", ({0}( ( {1} ), {2} )) AS {3}", sbQuery.IFNULL, lastCount, noCountDate, SqlCommandHelper.EscapeColumnName("DateLastCount"));

            // Inventory detail rows of the location created after its last count.
            sbQuery.Append(", (SELECT COUNT(*) FROM ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
            sbQuery.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INVD", "StorLocCode");
            sbQuery.Append(" = ", locationColumn);
            sbQuery.Append("\r\n AND ");
            // The create date-time is compared with the same IFNULL of last count and fallback as
            // DateLastCount. For a location never counted, every detail row later than the
            // fallback date therefore counts as an operation.
            sbQuery.Append(GetCreateDateTimeFromInventoryDetailTable(isHana, dbTool));
            sbQuery.AppendFormat("\r\n > {0}( ( {1} ), {2} ) ", sbQuery.IFNULL, lastCount, noCountDate);
            sbQuery.AppendFormat(" ) AS {0} ", SqlCommandHelper.EscapeColumnName("NumberOfOperations"));

            // SUM over no rows is null, so IFNULL turns a location without stock rows into a
            // CurrentStockQuantity of 0.
            sbQuery.Append(", ", sbQuery.IFNULL, "( (SELECT SUM(  ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INVT", "Quantity");
            sbQuery.Append(" ) FROM ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            sbQuery.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INVT", "StorLocCode");
            sbQuery.Append(" = ", locationColumn);
            sbQuery.AppendFormat(" ), 0) AS {0} ", SqlCommandHelper.EscapeColumnName("CurrentStockQuantity"));

            sbQuery.Append("\r\n FROM ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            // The inner join with TORDENIA_OSEL drops locations without an OSEL row; its Code and
            // TordeniaWhsCode feed the warehouse, zone, range and item filters.
            sbQuery.Append("\r\n INNER JOIN ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            sbQuery.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSEL", "Code");
            sbQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSSL", "Code");

            // TORDENIA_OSWH is joined only when SboWarehouses has entries. The SboWhsCode IN
            // filter further down needs this join, so the two conditions must stay identical.
            if (info.SboWarehouses != null && info.SboWarehouses.Count > 0)
            {
                sbQuery.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
                sbQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode"));
            }
            if (!String.IsNullOrEmpty(info.Zone))
            {
                // Both dialects expose the tree under the name Locations, so one join text serves
                // HANA's temporary table and the CTE.
                string treeName = isHana ? sbQuery.AsIdentifierWithAlias("TMP_GetLocationTree", "Locations") : sbQuery.AsIdentifier("Locations");
                sbQuery.Append("\r\n INNER JOIN ", treeName, " ON ", sbQuery.AsIdentifier("Locations", "Code"), " = ", sbQuery.AsIdentifier("TORDENIA_OSSL", "Code"));
            }

            // Each selected location kind adds a LEFT JOIN and a "Code IS NOT NULL" test. The
            // tests are OR-ed in the WHERE clause, so a location qualifies if it is any of the
            // selected kinds.
            var joinConditions = new List<string>();
            if (info.PickLocations || info.NonPickLocations)
            {
                sbQuery.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSBI"));
                sbQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSBI", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code"));
                // With both pick flags set, no IsPickLoc condition is added and every bin
                // qualifies. With only PickLocations the ON clause requires IsPickLoc 'Y', and
                // with only NonPickLocations it requires 'N'. Because this test sits in the ON
                // clause, a bin of the other kind gets a null OSBI.Code and drops out unless
                // another kind matches it.
                if (!info.NonPickLocations)
                {
                    sbQuery.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "IsPickLoc"), sbQuery.AsString("Y"));
                }
                else if (!info.PickLocations)
                {
                    sbQuery.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "IsPickLoc"), sbQuery.AsString("N"));
                }
                joinConditions.Add(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSBI", "Code") + " IS NOT NULL");
            }

            if (info.ReceptionDock || info.ShippingDock)
            {
                sbQuery.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSDO"));
                sbQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSDO", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code"));
                sbQuery.Append(" AND ( ");
                // or holds the separator only once the reception-dock test has been written, so it
                // goes between the two tests when both flags are set. Both flags give "(
                // IsUnloadingDock = 'Y' OR IsLoadingDock = 'Y' )".
                string or = null;
                if (info.ReceptionDock)
                {
                    or = " OR ";
                    sbQuery.AppendFormat("{0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSDO", "IsUnloadingDock"), sbQuery.AsString("Y"));
                }
                if (info.ShippingDock)
                {
                    sbQuery.Append(or);
                    sbQuery.AppendFormat("{0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSDO", "IsLoadingDock"), sbQuery.AsString("Y"));
                }
                sbQuery.Append(" )");
                joinConditions.Add(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSDO", "Code") + " IS NOT NULL");
            }

            if (info.ProductionLines)
            {
                sbQuery.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"));
                sbQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code"));
                joinConditions.Add(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "Code") + " IS NOT NULL");
            }

            // Only active locations that allow counting, either during cycle count or during other
            // operations, are listed.
            sbQuery.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSSL", "IsActive");
            sbQuery.Append(" = ", sbQuery.AsString("Y"));

            sbQuery.Append("\r\n AND (");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSSL", "AllowCountDuringCycleCount");
            sbQuery.Append(" = ", sbQuery.AsString("Y"));
            sbQuery.Append(" OR ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSSL", "AllowCountDuringOtherOperation");
            sbQuery.Append(" = ", sbQuery.AsString("Y"));
            sbQuery.Append(") ");

            if (info.SboWarehouses != null && info.SboWarehouses.Count > 0)
            {
                // The warehouse list is written by AsOwnType inside the IN parentheses; this
                // filter relies on the OSWH join added under the same condition.
                sbQuery.AppendFormat("\r\n AND {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"), sbQuery.AsOwnType(info.SboWarehouses));
            }

            if (!String.IsNullOrEmpty(info.TordeniaWarehouse))
            {
                sbQuery.Append("\r\n AND ");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSEL", "TordeniaWhsCode");
                sbQuery.Append(" = ", sbQuery.AsString(info.TordeniaWarehouse));
            }

            // LocationFrom alone selects one code. With LocationTo as well, both bounds are
            // inclusive string comparisons. LocationTo alone is ignored.
            if (!String.IsNullOrEmpty(info.LocationFrom))
            {
                if (!String.IsNullOrEmpty(info.LocationTo))
                {
                    sbQuery.Append("\r\n AND ");
                    SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSEL", "Code");
                    sbQuery.Append(" >= ", sbQuery.AsString(info.LocationFrom));
                    sbQuery.Append(" AND ");
                    SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSEL", "Code");
                    sbQuery.Append(" <= ", sbQuery.AsString(info.LocationTo));
                }
                else
                {
                    sbQuery.Append("\r\n AND ");
                    SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSEL", "Code");
                    sbQuery.Append(" = ", sbQuery.AsString(info.LocationFrom));
                }
            }

            // With no location kind selected the list is empty and "1 = 0" is written, so the
            // query returns no locations rather than all of them.
            sbQuery.Append("\r\n AND ( " + (joinConditions.Count > 0 ? string.Join(" OR ", joinConditions.ToArray()) : "1 = 0") + " )");

            // An item code or item group restricts the result to locations holding matching stock.
            // The subquery lists the distinct StorLocCode values of TORDENIA_INVT rows for those
            // items.
            if (!String.IsNullOrEmpty(info.ItemCodeFrom) || info.ItemGroup != null)
            {
                sbQuery.Append("\r\n AND ");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSEL", "Code");
                sbQuery.Append(" IN ( ");
                sbQuery.Append("\r\n SELECT DISTINCT ");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INVT", "StorLocCode");
                sbQuery.Append("\r\n FROM ");
                SqlCommandHelper.AddTableName(sbQuery, "TORDENIA_INVT");
                if (info.ItemGroup != null)
                {
                    // The table is joined only when an item group is filtered, since ItmsGrpCod
                    // comes from it.
                    sbQuery.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
                    sbQuery.Append(sbQuery.WITH_NOLOCK);
                    sbQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemCode"));
                }

                // filterJoinType starts as WHERE and becomes AND after the item-code test, so the
                // item-group test gets the right keyword. Only ItemGroup 5 yields "WHERE
                // ItmsGrpCod = 5"; an item code plus group 5 yields "WHERE ItemCode = ... AND
                // ItmsGrpCod = 5".
                string filterJoinType = "\r\n WHERE ";
                if (!String.IsNullOrEmpty(info.ItemCodeFrom))
                {
                    if (!String.IsNullOrEmpty(info.ItemCodeTo))
                    {
                        sbQuery.Append(filterJoinType);
                        SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INVT", "ItemCode");
                        sbQuery.Append(" >= ", sbQuery.AsString(info.ItemCodeFrom));
                        sbQuery.Append("\r\n AND ");
                        SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INVT", "ItemCode");
                        sbQuery.Append(" <= ", sbQuery.AsString(info.ItemCodeTo));
                    }
                    else
                    {
                        sbQuery.Append(filterJoinType);
                        SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INVT", "ItemCode");
                        sbQuery.Append(" = ", sbQuery.AsString(info.ItemCodeFrom));
                    }
                    filterJoinType = "\r\n AND ";
                }

                if (info.ItemGroup != null)
                {
                    sbQuery.Append(filterJoinType);
                    SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItmsGrpCod");
                    sbQuery.Append(" = ", sbQuery.AsOwnType(info.ItemGroup.Value));
                }

                sbQuery.Append(") ");
            }

            return sbQuery.ToString();
        }

        #endregion

        #region Inventory locking

        /// <summary>
        /// Condition (without WHERE) for the locks of the item on the given transactional info
        /// (none when itriKey is null) held for the customer.
        /// </summary>
        public static string GetWhereClauseGetInventoryLockingByCustomer(string cardCode, string itemCode, int? itriKey, DbTool dbTool)
        {
            // Example shape: item I1, itriKey 7 and customer C1 give "ItemCode = I1 AND
            // ItemTransactionalInfoKey = 7 AND CardCode = C1", all qualified with TORDENIA_INLD
            // and with values formatted by FormatAndEscapeColumnValue.
            StringBuilder clause = new StringBuilder();
            AppendInventoryLockingItemCondition(clause, itemCode, itriKey, dbTool);
            clause.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "CardCode"), SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, dbTool.CultureInfo));
            return clause.ToString();
        }

        /// <summary>
        /// Condition (without WHERE) for the locks of the item on the given transactional info
        /// held for the customer or, when a base entry is given, for that document.
        /// </summary>
        public static string GetWhereClauseGetInventoryLockingByCustomerOrOrder(string cardCode, string itemCode, string baseType, int? baseEntry, int? itriKey, DbTool dbTool)
        {
            // Passing null for baseLine matches the locks of the whole base document, not one
            // line.
            return GetWhereClauseGetInventoryLockingByCustomerOrOrderOrBase(cardCode, itemCode, baseType, baseEntry, null, itriKey, dbTool);
        }

        /// <summary>
        /// Condition (without WHERE) for the locks of the item on the given transactional info
        /// held for the customer or, when a base entry is given, for that document (and line, when
        /// given).
        /// </summary>
        public static string GetWhereClauseGetInventoryLockingByCustomerOrOrderOrBase(string cardCode, string itemCode, string baseType, int? baseEntry, int? baseLine, int? itriKey, DbTool dbTool)
        {
            CultureInfo culture = dbTool.CultureInfo;
            StringBuilder clause = new StringBuilder();
            AppendInventoryLockingItemCondition(clause, itemCode, itriKey, dbTool);
            // The customer test and the optional base test share one outer pair of parentheses, so
            // the OR cannot escape the item conditions. Example: baseEntry 42 and baseLine 3 give
            // item conditions AND ( CardCode = c OR ( BaseType = t AND BaseEntry = 42 AND BaseLine
            // = 3 ) ).
            clause.AppendFormat(" AND ( {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "CardCode"), SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, culture));
            // Without baseEntry, baseType and baseLine are not used and only the customer test
            // stays inside the parentheses.
            if (baseEntry.HasValue)
            {
                clause.AppendFormat(" OR ( {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseType"), SqlCommandHelper.FormatAndEscapeColumnValue(baseType, culture));
                clause.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(baseEntry.Value, culture));
                if (baseLine.HasValue)
                {
                    clause.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseLine"), SqlCommandHelper.FormatAndEscapeColumnValue(baseLine.Value, culture));
                }
                clause.Append(" )");
            }
            clause.Append(" )");
            return clause.ToString();
        }

        private static void AppendInventoryLockingItemCondition(StringBuilder clause, string itemCode, int? itriKey, DbTool dbTool)
        {
            clause.AppendFormat("{0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "ItemCode"), SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbTool.CultureInfo));
            clause.AppendFormat(" AND {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "ItemTransactionalInfoKey"));
            // A null itriKey becomes IS NULL, because a comparison "= NULL" is never true in SQL.
            // Locks without transactional info are thus matched only when no key is given, and a
            // given key never matches them.
            if (itriKey.HasValue)
                clause.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(itriKey.Value, dbTool.CultureInfo));
            else
                clause.Append(" IS NULL");
        }

        /// <summary>
        /// Condition (without WHERE) for the temporary locks made by the document (and line, when
        /// given).
        /// </summary>
        public static string GetWhereClauseGetTempInventoryLockingByLockedBy(string lockedByType, int lockedByEntry, int? lockedByLine, CultureInfo cultureDatabase)
        {
            // A null lockedByLine leaves the line test out, matching the document's temporary
            // locks on every line.
            StringBuilder clause = new StringBuilder();
            clause.AppendFormat("{0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_TINL", "LockedByType"), SqlCommandHelper.FormatAndEscapeColumnValue(lockedByType, cultureDatabase));
            clause.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_TINL", "LockedByEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(lockedByEntry, cultureDatabase));
            if (lockedByLine.HasValue)
            {
                clause.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_TINL", "LockedByLine"), SqlCommandHelper.FormatAndEscapeColumnValue(lockedByLine.Value, cultureDatabase));
            }
            return clause.ToString();
        }

        #endregion

        #region Storage locations, items and warehouses

        /// <summary>
        /// Returns MaxNumberOfItems of the item on the storage location, no row when the item is
        /// not assigned to the location.
        /// </summary>
        internal static string GetQueryGetStorageItem(string locationCode, string itemCode, CultureInfo cultureDatabase)
        {
            // Both variants share the private builder and differ only in the fixed-bin
            // restriction.
            return GetQueryGetStorageItem(locationCode, itemCode, false, cultureDatabase);
        }

        /// <summary>
        /// As GetQueryGetStorageItem, only for a bin that holds fixed items.
        /// </summary>
        internal static string GetQueryGetStorageItemForFixedBin(string locationCode, string itemCode, CultureInfo cultureDatabase)
        {
            return GetQueryGetStorageItem(locationCode, itemCode, true, cultureDatabase);
        }

        private static string GetQueryGetStorageItem(string locationCode, string itemCode, bool onlyFixedBin, CultureInfo cultureDatabase)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_SLIT", "MaxNumberOfItems", "MaxNumberOfItems");
            query.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_SLIT"));
            // The inner join puts IsFixedItem 'Y' into its ON clause, so a location that is not a
            // fixed-item bin gives no row even when the item is assigned to it.
            if (onlyFixedBin)
            {
                query.AppendFormat(" INNER JOIN {0} ON {1} = {2} AND {3} = {4}", SqlCommandHelper.EscapeTableName("TORDENIA_OSBI"),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSBI", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_SLIT", "ParentCode"),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSBI", "IsFixedItem"), SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));
            }
            query.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SLIT", "ParentCode"), SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, cultureDatabase));
            query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SLIT", "ItemCode"), SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
            return query.ToString();
        }

        /// <summary>
        /// Returns the stock rows of the location with ItemCode, ItemTransactionalInfoKey and the
        /// BatchNumber of that transactional info.
        /// </summary>
        internal static string GetInventoryItemAndBatchForLocation(string locationCode, CultureInfo cultureDatabase)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_INVT", "ItemCode", "ItemCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_INVT", "ItemTransactionalInfoKey", "ItemTransactionalInfoKey");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_ITRI", "BatchNumber", "BatchNumber");
            query.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            // The LEFT JOIN keeps stock rows without transactional info; their BatchNumber is
            // null, as it is for a key with no TORDENIA_ITRI row.
            query.AppendFormat(" LEFT JOIN {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemTransactionalInfoKey"));
            query.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "StorLocCode"), SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, cultureDatabase));
            return query.ToString();
        }

        /// <summary>
        /// Returns, in the column SboWhsCode, the SBO warehouse of the given warehouse of the
        /// organization structure.
        /// </summary>
        public static string GetQueryGetSboWarehouseForTordeniaWarehouse(string tordeniaWarehouseCode, CultureInfo cultureDatabase)
        {
            // No row comes back when the code is not in TORDENIA_OSWH.
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSWH", "SboWhsCode", "SboWhsCode");
            query.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            query.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"),
                SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, cultureDatabase));
            return query.ToString();
        }

        /// <summary>
        /// Returns the purchase (VatGroupPu) and sales (VatGourpSa) VAT groups of the item.
        /// </summary>
        internal static string GetItemVatInfo(string itemCode, CultureInfo cultureDatabase, DbTool dbTool)
        {
            // The item code enters as a parameter of the fluent builder. The text returned comes
            // from SboRecordsetHelper.ReplacePreparedStatementParametersToValues applied to that
            // builder, because this method returns a string rather than the builder. The sales
            // column is named VatGourpSa as written in the query.
            DbQueryBuilder qry = dbTool.GetQueryBuilder(false);
            qry.Select.EscTableColumnName("OITM", "VatGroupPu").Comma.EscTableColumnName("OITM", "VatGourpSa")
                .From.EscTableName("OITM").WithNoLock
                .Where.EscTableColumnName("OITM", "ItemCode").Eq.ParameterWithValue(itemCode);
            return SboRecordsetHelper.ReplacePreparedStatementParametersToValues(qry);
        }

        /// <summary>
        /// Returns the BEAS item version (U_beas_ver) of the batch of the item, in the column of
        /// StringValueDataSet.
        /// </summary>
        public static DbQueryBuilder GetQueryGetExistingBeasItemVersion(string itemCode, string batchNumber, DbTool dbTool)
        {
            // Unlike GetItemVatInfo, this returns the builder itself with itemCode and batchNumber
            // still as parameters, so the caller runs it. The alias comes from StringValueDataSet,
            // so the result reads as that data set's string column. There is no row when the item
            // has no batch with that DistNumber.
            DbQueryBuilder qry = dbTool.GetQueryBuilder(false);
            qry.Select.CRLF
                    .EscTableColumnNameWithAlias("OBTN", "U_beas_ver", StringValueDataSet.Columns.STRING_VALUE.Name)
                .CRLF.From.CRLF.EscTableName("OBTN").WithNoLock
                .CRLF.Where.CRLF.EscTableColumnName("OBTN", "ItemCode").Eq.ParameterWithValue(itemCode)
                .CRLF.And.EscTableColumnName("OBTN", "DistNumber").Eq.ParameterWithValue(batchNumber);
            return qry;
        }

        #endregion
    }
}
