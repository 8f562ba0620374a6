/*
 * Builds SQL text for two location lookups and returns it as a string; neither method runs the
 * query. Each method gets a DbQueryBuilder from the DbTool and appends fragments in order, with
 * identifiers escaped by SqlCommandHelper.EscapeTableName, EscapeColumnName or
 * EscapeTableColumnName and literal values escaped by FormatAndEscapeColumnValue using the tool's
 * culture. Both start from active TORDENIA_OSSL locations, inner-joined through TORDENIA_OSEL and
 * TORDENIA_OSWH to OWHS, with an optional warehouse filter and a LEFT JOIN to TORDENIA_INVT for
 * current contents. GetStorageLocationForSuggestedLocations finds locations that can take a given
 * number of LUIDs, and GetFixedLocations finds locations tied to given items.
 */
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
namespace Fensanix.Sbo.Logex.Data
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Foundation.Data.DbClient;
    using Foundation.Data.SqlClient;
    using System.Linq;

    /// <summary>
    /// Class Logex queries.
    /// </summary>
    public static partial class SboCommands
    {
        /// <summary>
        /// Gets the storage location for suggested locations.
        /// </summary>
        /// <param name="tordeniaWarehouseCode">The TORDENIA warehouse code.</param>
        /// <param name="zoneTypeCodes">The zone type codes.</param>
        /// <param name="allowPickLocations">if set to <c>true</c> [allow pick locations].</param>
        /// <param name="orderBy">The order by.</param>
        /// <param name="listOfAllowedPickLocations">The list of allowed pick locations.</param>
        /// <param name="baseLocations">The base locations.</param>
        /// <param name="numberOfLUIDsToMove">The number of LUIDs to move.</param>
        /// <param name="itemStorageLocationTypes">The item storage location types.</param>
        /// <param name="dbTool">The database tool.</param>
        /// <returns>System.String.</returns>
        public static string GetStorageLocationForSuggestedLocations(string tordeniaWarehouseCode, IList<string> zoneTypeCodes,
            bool allowPickLocations, string orderBy, IList<string> listOfAllowedPickLocations,
            IList<string> baseLocations, int numberOfLUIDsToMove, IList<string> itemStorageLocationTypes,
            DbTool dbTool)
        {
            // Every later step appends to this one builder, so the order of the Append calls is
            // the order of the SQL text.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            queryBuilder.Append("SELECT ");
            // The aliases come from KnownDataSets.LocationDataSet, so result columns line up with
            // that data set's column names. BlockMoveWhenNotEmpty is the only selected column with
            // no alias, so it keeps its own name.
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OSSL", "Code", KnownDataSets.LocationDataSet.Columns.CODE.Name);
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OSSL", "Name", KnownDataSets.LocationDataSet.Columns.DESCRIPTION.Name);
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OSEL", "TordeniaWhsCode", KnownDataSets.LocationDataSet.Columns.WAREHOUSECODE.Name);
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OSWH", "SboWhsCode", "SboWhsCode");
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OSSL"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("BlockMoveWhenNotEmpty"));
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OSWH", "Name", KnownDataSets.LocationDataSet.Columns.WAREHOUSENAME.Name);
            // COUNT ignores NULLs, and the LEFT JOIN to TORDENIA_INVT gives NULL InternalKey for a
            // location with no inventory rows. Such a location counts 0 and gets IS_EMPTY 1, while
            // a location with any inventory row gets 0.
            queryBuilder.AppendFormat(", CASE COUNT( {0} ) WHEN 0 THEN 1 ELSE 0 END AS {1}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "InternalKey"),
                SqlCommandHelper.EscapeColumnName(KnownDataSets.LocationDataSet.Columns.IS_EMPTY.Name));
            // Free space is MaxLogUnits minus the number of distinct LUIDs in the location. For
            // example, MaxLogUnits 5 with three distinct LogUnitIdentKey values gives 2. DISTINCT
            // matters because several inventory rows for one LUID, or extra rows from the PAZ
            // joins, would otherwise be counted more than once. A NULL MaxLogUnits gives a NULL
            // result.
            queryBuilder.AppendFormat(", {0} - " + queryBuilder.IFNULL + " ( COUNT( DISTINCT {1} ), 0 ) AS {2}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "MaxLogUnits"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "LogUnitIdentKey"),
                SqlCommandHelper.EscapeColumnName(KnownDataSets.LocationDataSet.Columns.FREE_SPACE_FOR_LOG_UNITS.Name));

            queryBuilder.Append("\r\n\r\n");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            queryBuilder.Append("\r\n INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSEL", "Code");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSSL", "Code");

            queryBuilder.Append("\r\n INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSEL", "TordeniaWhsCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWH", "Code");

            queryBuilder.Append("\r\n INNER JOIN ");
            // Because this is an inner join, a location whose TORDENIA_OSWH.SboWhsCode has no OWHS
            // row is left out.
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OWHS"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "OWHS", "WhsCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWH", "SboWhsCode");

            queryBuilder.Append("\r\n LEFT JOIN ");
            // LEFT JOIN keeps empty locations, with NULL inventory columns; the COUNT expressions
            // in the select list and in HAVING depend on those NULLs.
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "StorLocCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSSL", "Code");

            // PAZ_BELONGS holds the TORDENIA_LLPZ rows with BelongsTo "Y", joined by ParentCode to
            // the candidate location. A location linked to several put-away zones therefore
            // appears once per zone before grouping.
            queryBuilder.Append("\r\n LEFT JOIN (");
            queryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_LLPZ", "PutAwayZone", "PutAwayZone");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_LLPZ", "ParentCode", "ParentCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_LLPZ", "Sequence", "Sequence");
            queryBuilder.Append("\r\n\r\n");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LLPZ"));
            queryBuilder.Append("\r\n\r\n");
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LLPZ", "BelongsTo"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbTool.CultureInfo));
            queryBuilder.Append("\r\n ");
            queryBuilder.Append(") AS ");
            SqlCommandHelper.AddTableName(queryBuilder, "PAZ_BELONGS");
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "PAZ_BELONGS", "ParentCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSSL", "Code");
            // PAZ_BELONGS end

            queryBuilder.Append("\r\n LEFT JOIN (");
            queryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_LLPZ", "PutAwayZone", "PutAwayZone");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_LLPZ", "Sequence", "Sequence");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_LLPZ", "SortPickSequenceDescending", "SortPickSequenceDescending");
            queryBuilder.Append("\r\n\r\n");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LLPZ"));
            queryBuilder.Append("\r\n\r\n");
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LLPZ", "ParentCode"));
            // An empty list cannot be put into an IN clause, so with no base locations the
            // condition compares against a fixed literal. The PAZ filter below is also skipped in
            // that case, so the PAZ columns matter only to grouping and any caller ordering.
            if (baseLocations == null || baseLocations.Count == 0)
            {
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("**NOLOCATION**", dbTool.CultureInfo));
            }
            else
            {
                queryBuilder.Append(" IN ( ");
                // The list overload of FormatAndEscapeColumnValue yields the list entries escaped
                // for the IN clause, so the list must have at least one entry, as checked above.
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseLocations, dbTool.CultureInfo));
                queryBuilder.Append(" ) ");
            }
            queryBuilder.Append("\r\n");
            queryBuilder.Append(" AND ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LLPZ", "BelongsTo"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("N", dbTool.CultureInfo));
            queryBuilder.Append("\r\n ");
            queryBuilder.Append(") AS ");
            SqlCommandHelper.AddTableName(queryBuilder, "PAZ");
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "PAZ", "PutAwayZone");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "PAZ_BELONGS", "PutAwayZone");

            queryBuilder.Append("\r\n\r\n");
            // Only active locations, IsActive "Y", are considered; every later condition is
            // appended with AND.
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OSSL"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsActive"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbTool.CultureInfo));

            // A null or empty warehouse code adds no filter, so locations from every warehouse are
            // returned.
            if (!string.IsNullOrEmpty(tordeniaWarehouseCode))
            {
                queryBuilder.Append("\r\n AND ");
                queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OSEL"));
                queryBuilder.Append(".");
                queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TordeniaWhsCode"));
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, dbTool.CultureInfo));
            }

            // Without item storage location types, location type is not restricted.
            if (itemStorageLocationTypes != null && itemStorageLocationTypes.Count > 0)
            {
                queryBuilder.Append("\r\n AND ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "ItemStorageLocationType"));
                queryBuilder.Append(" IN ( ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemStorageLocationTypes, dbTool.CultureInfo));
                queryBuilder.Append(" ) ");
            }

            // With base locations, a location passes if it shares a put-away zone with a base
            // location (PAZ matched) or is in the allowed pick list. The closing parenthesis keeps
            // the OR from reaching the other AND conditions.
            if (baseLocations != null && baseLocations.Count > 0)
            {
                queryBuilder.Append("\r\n AND (");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PAZ", "PutAwayZone"));
                queryBuilder.Append(" IS NOT NULL ");

                if (listOfAllowedPickLocations != null && listOfAllowedPickLocations.Count > 0)
                {
                    queryBuilder.Append(" \r\nOR \r\n");
                    queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code"));
                    queryBuilder.Append(" IN ( ");
                    queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(listOfAllowedPickLocations, dbTool.CultureInfo));
                    queryBuilder.Append(") ");
                }

                queryBuilder.Append(") ");
            }

            // Each zone type adds its own AND ... IN subquery, so a location must belong to a zone
            // of every listed type, not just one. With types X and Y, two subqueries are appended
            // and both must match.
            if (zoneTypeCodes != null && zoneTypeCodes.Count > 0)
            {
                foreach (string zoneType in zoneTypeCodes)
                {
                    queryBuilder.Append("\r\n AND ");
                    queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OSSL"));
                    queryBuilder.Append(".");
                    queryBuilder.Append(SqlCommandHelper.EscapeColumnName("Code"));
                    queryBuilder.Append(" IN ( ");
                    queryBuilder.Append("SELECT ");
                    queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OSSL"));
                    queryBuilder.Append(".");
                    queryBuilder.Append(SqlCommandHelper.EscapeColumnName("Code"));
                    queryBuilder.Append(" FROM ");
                    queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
                    queryBuilder.Append(" INNER JOIN ");
                    queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
                    queryBuilder.Append(" ON ");
                    SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSEL", "Code");
                    queryBuilder.Append(" = ");
                    SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSSL", "Code");
                    // The RIGHT JOIN keeps TORDENIA_LZZT rows without a matching location. Those rows
                    // give a NULL code, and NULL never satisfies the outer IN, so they have no
                    // effect on the result.
                    queryBuilder.Append(" RIGHT JOIN ");
                    queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LZZT"));
                    queryBuilder.Append(" ON ");
                    SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSEL", "TordeniaZoneCode");
                    queryBuilder.Append(" = ");
                    SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LZZT", "ParentCode");
                    queryBuilder.Append(" WHERE ");
                    queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_LZZT"));
                    queryBuilder.Append(".");
                    queryBuilder.Append(SqlCommandHelper.EscapeColumnName("ZoneTypeCode"));
                    queryBuilder.Append(" = ");
                    queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(zoneType, dbTool.CultureInfo));
                    queryBuilder.Append(")" + " ");
                }
            }

            // When pick locations are not allowed, only non-pick locations (IsPickLoc "N") pass,
            // unless the location is explicitly listed in listOfAllowedPickLocations. The same
            // list also widens the base-location filter above.
            if (!allowPickLocations)
            {
                queryBuilder.Append("\r\n AND ((");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "IsPickLoc"));
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("N", dbTool.CultureInfo));
                queryBuilder.Append(") ");

                if (listOfAllowedPickLocations != null && listOfAllowedPickLocations.Count > 0)
                {
                    queryBuilder.Append(" \r\nOR \r\n(\r\n");
                    queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code"));
                    queryBuilder.Append(" IN ( ");
                    queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(listOfAllowedPickLocations, dbTool.CultureInfo));
                    queryBuilder.Append(") ) ");
                }

                queryBuilder.Append(" ) ");
            }

            // Every non-aggregated selected column must appear here. The grouping also includes
            // PAZ.Sequence, PAZ.SortPickSequenceDescending and TORDENIA_OSSL.Sequence, which are
            // not selected, so a location matched through PAZ rows with different values gives one
            // result row per distinct combination.
            queryBuilder.AppendFormat("\r\n" + " GROUP BY {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Name"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Name"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "BlockMoveWhenNotEmpty"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "BlockMoveWhenNotEmpty"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "MaxLogUnits"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PAZ", "Sequence"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("PAZ", "SortPickSequenceDescending"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Sequence"));

            // A location is kept only if its distinct LUIDs plus numberOfLUIDsToMove fit within
            // MaxLogUnits, or MaxLogUnits is NULL. For example, with MaxLogUnits 5 and 3 LUIDs
            // present, moving 2 passes (5 <= 5) and moving 3 fails (6 > 5). It must also either
            // allow moves when not empty (BlockMoveWhenNotEmpty "N") or hold no inventory rows at
            // all.
            queryBuilder.AppendFormat("\r\n" + " HAVING ( (" + queryBuilder.IFNULL + "( COUNT( DISTINCT {0} ), 0 ) + {2} <= "
                                       + "{1} OR {1} IS NULL) AND ( {3} = {4} OR COUNT( {5} ) = 0 ) )",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "LogUnitIdentKey"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "MaxLogUnits"),
                SqlCommandHelper.FormatAndEscapeColumnValue(numberOfLUIDsToMove, dbTool.CultureInfo),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "BlockMoveWhenNotEmpty"),
                SqlCommandHelper.FormatAndEscapeColumnValue("N", dbTool.CultureInfo),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "InternalKey"));

            // Without an orderBy, results are sorted by location name. Otherwise orderBy is
            // appended exactly as given, without escaping, so it must already be a valid ORDER BY
            // expression for the target database that refers to grouped or aggregated columns.
            if (string.IsNullOrEmpty(orderBy))
                queryBuilder.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Name"));
            else
                queryBuilder.AppendFormat("\r\n ORDER BY {0}", orderBy);
            // Only the SQL text is returned; the caller executes it.
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Gets the fixed locations.
        /// </summary>
        /// <param name="tordeniaWarehouseCode">The TORDENIA warehouse code. Keep null to avoid filtering.</param>
        /// <param name="itemCodes">The item codes.</param>
        /// <param name="dbTool">The database tool.</param>
        /// <returns>System.String.</returns>
        public static string GetFixedLocations(string tordeniaWarehouseCode, Collection<string> itemCodes, DbTool dbTool)
        {
            // Builds the text of a query that returns active locations listed in TORDENIA_SLIT for any
            // of the given items and marked as replenishable or fixed-item, one row per location.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            // DISTINCT is combined with the GROUP BY on Code and Name below, so each location
            // appears once even when several TORDENIA_SLIT rows match it.
            queryBuilder.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OSSL", "Code", "Code");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OSSL", "Name", "Name");
            // ItemCode is not grouped, so it is aggregated. MAX returns the greatest item code
            // stored in the location (for example B when it holds A and B), or NULL if it holds no
            // inventory. That item need not be one of itemCodes.
            queryBuilder.AppendFormat(", MAX ({0}) AS {1} ",
                                       SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemCode"),
                                       SqlCommandHelper.EscapeColumnName("ItemCode"));

            queryBuilder.Append("\r\n\r\n");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));

            queryBuilder.Append("\r\n INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSEL", "Code");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSSL", "Code");

            queryBuilder.Append("\r\n INNER JOIN ");
            // Inner join, so a location without a TORDENIA_OSBI row is excluded before the flag
            // check below.
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSBI"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSEL", "Code");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSBI", "Code");

            queryBuilder.Append("\r\n INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSEL", "TordeniaWhsCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWH", "Code");

            queryBuilder.Append("\r\n INNER JOIN ");
            // As in the suggested-locations query, a location whose warehouse has no OWHS row is
            // dropped.
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OWHS"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "OWHS", "WhsCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWH", "SboWhsCode");

            // The item filter is part of the join, so locations without a TORDENIA_SLIT row for one of
            // the items are dropped. itemCodes is put directly into IN, so it needs at least one
            // entry to form a valid list.
            queryBuilder.Append("\r\n INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_SLIT"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_SLIT", "ParentCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSSL", "Code");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_SLIT", "ItemCode");
            queryBuilder.Append(" IN ( ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCodes, dbTool.CultureInfo));
            queryBuilder.Append(" ) ");

            queryBuilder.Append("\r\n LEFT JOIN ");
            // LEFT JOIN keeps locations with no inventory, which then report a NULL ItemCode.
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "StorLocCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSSL", "Code");

            queryBuilder.Append("\r\n\r\n");
            // Only active locations are returned; the warehouse and flag conditions that follow
            // are added with AND.
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OSSL"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsActive"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbTool.CultureInfo));

            // A null or empty warehouse code leaves the result across all warehouses.
            if (!string.IsNullOrEmpty(tordeniaWarehouseCode))
            {
                queryBuilder.Append("\r\n AND ");
                queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OSEL"));
                queryBuilder.Append(".");
                queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TordeniaWhsCode"));
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, dbTool.CultureInfo));
            }

            // A location passes if either flag on its TORDENIA_OSBI row is "Y".
            queryBuilder.Append("\r\n AND (");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSBI", "CanBeReplenished"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbTool.CultureInfo));

            queryBuilder.Append("\r\n OR");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSBI", "IsFixedItem"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbTool.CultureInfo));
            queryBuilder.Append(" ) ");

            // Grouping on Code and Name is what lets MAX pick one inventory item per location.
            queryBuilder.Append("\r\n GROUP BY ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSSL", "Code");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder,"TORDENIA_OSSL","Name");

            // The returned text is executed by the caller.
            return queryBuilder.ToString();
        }
    }
}
