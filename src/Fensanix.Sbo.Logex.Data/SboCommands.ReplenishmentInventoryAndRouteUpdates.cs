/*
 * Builds SQL text for warehouse logistics. One query lists stock that can replenish a pick
 * location, two TOP 1 prefix searches return a key by code and name, and several UPDATE statements
 * set the route, route line or destination location of pick lists and pick list proposals. Every
 * method only assembles and returns a string and none runs it, so the caller executes the text and
 * handles the result. The replenishment query is built through a DbQueryBuilder taken from the
 * given DbTool, which supplies IFNULL, the NOLOCK hint and string quoting. The other methods use a
 * plain StringBuilder and format values with SqlCommandHelper.FormatAndEscapeColumnValue under the
 * passed culture. The methods share no state and can be called in any order.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Builds the query listing stock that can replenish a pick location: only rows on active,
        /// unlocked, non-pick locations with a positive quantity left after subtracting TORDENIA_INLD.
        /// An empty or null replenishStorLocCode, tordeniaWarehouseCode or itemCode drops that filter;
        /// any orderBy other than "FIFO" or "FEFO_ITRI" falls back to the expiry-then-batch
        /// ordering.
        /// </summary>
        internal static String GetQueryInventoryForFEFOReplenishment(String replenishStorLocCode, String tordeniaWarehouseCode, String itemCode, Collection<String> qualityStatusCodes, String orderBy, DbTool dbTool)
        {
            // The SELECT list, FROM joins, WHERE filters and ORDER BY are appended in that order
            // into one builder, so a new column or filter must go into its own section; anything
            // appended after ORDER BY would produce invalid SQL.
            DbQueryBuilder builder = dbTool.GetQueryBuilder(false);
            builder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_INVT", "ItemCode", "ItemCode");
            builder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName", "ItemName");
            builder.Append(", ");
            // Each GetSelectPartsColumnAndIsColumnNull call adds a null-check column next to the
            // value. The ORDER BY below refers to the null-check columns of LUID and
            // BestBeforeDate, and to the LUID alias itself, so these aliases must stay unchanged.
            builder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BatchNumber", "BatchNumber1"));
            builder.Append(", ");
            builder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "InternalBatchNumber", "BatchNumber2"));
            builder.Append(", ");
            builder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate"));
            builder.Append(", ");
            builder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "InternalKey", "ItemTransactionalKey"));
            builder.Append(", ");
            builder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LUID", "InternalKey", "LUID"));
            builder.Append(", ");
            builder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LUID", "SSCC", "SSCC"));
            builder.Append(", ");
            builder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LUID", "LogisticCarrierCode", "LogisticCarrierCode"));
            builder.Append(", ");
            builder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LUID", "IsFullPallet", "IsFullPallet"));
            builder.Append(", ");
            builder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LUID", "ReadyForShipping", "IsReadyForShipping"));
            builder.Append(", ");
            // Warehouse reports TORDENIA_OSWH.SboWhsCode, reached through the location's
            // TordeniaWhsCode, while the tordeniaWarehouseCode filter compares against that
            // TordeniaWhsCode value and not against this column.
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_OSWH", "SboWhsCode", "Warehouse");
            builder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_INVT", "StorLocCode", "StorLocCode");
            builder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_INVT", "QualityStatusCode", "QualityStatus");
            // Available quantity is stock minus the matching TORDENIA_INLD quantity; with no TORDENIA_INLD
            // match the IFNULL turns the subtraction into minus zero. Example: 10 in stock and 4
            // in TORDENIA_INLD gives 6, and with no TORDENIA_INLD row it gives 10.
            builder.AppendFormat(", ({0} - " + builder.IFNULL + "({1}, 0)) AS {2} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Quantity"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "Quantity"), SqlCommandHelper.EscapeColumnName("Quantity"));
            // Uom falls back to the item's InvntryUom whenever OUOM has no match. This includes
            // items whose IUoMEntry is -1, which the LEFT JOIN below never matches; such rows are
            // kept, with a NULL UomCode, rather than removed.
            builder.AppendFormat(", " + builder.IFNULL + "({0}, {1}) AS {2} ", SqlCommandHelper.EscapeTableColumnName("OUOM", "UomCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom"), SqlCommandHelper.EscapeColumnName("Uom"));
            builder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOMD", "UomDecimals");
            builder.Append(", ");
            // QuantityUom2 is read straight from TORDENIA_INVT and, unlike Quantity, is not
            // reduced by any TORDENIA_INLD quantity.
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_INVT", "QuantityUom2", "QuantityUom2");
            builder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOM2", "Uom2");
            builder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UM2D", "Uom2Decimals");

            builder.Append(", ");
            // InventoryKey is the TORDENIA_INVT row key, which the FIFO ordering also uses as a
            // tie-breaker.
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_INVT", "InternalKey", "InventoryKey");

            builder.Append(" FROM ");
            builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            // These inner joins drop any stock row whose item has no
            // TORDENIA_OITM_MANAGED_BY_TORDENIA row, or whose location is missing from
            // TORDENIA_OSEL, TORDENIA_OSSL, TORDENIA_OSWH or TORDENIA_OSBI. Only this item join
            // carries the builder's WITH_NOLOCK hint.
            builder.Append(" INNER JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            builder.Append(builder.WITH_NOLOCK);
            builder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_INVT", "ItemCode");
            builder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            builder.Append(" INNER JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            builder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_INVT", "StorLocCode");
            builder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSEL", "Code");

            builder.Append(" INNER JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            builder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_INVT", "StorLocCode");
            builder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSSL", "Code");
            builder.Append(" INNER JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            builder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSEL", "TordeniaWhsCode");
            builder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSWH", "Code");
            builder.Append(" INNER JOIN ");
            // No TORDENIA_OSBI column is selected, filtered or sorted on, so this join only keeps
            // stock whose location also has a TORDENIA_OSBI row.
            builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSBI"));
            builder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSBI", "Code");
            builder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_INVT", "StorLocCode");

            builder.Append("\r\n LEFT JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName("OUOM"));
            builder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(builder, "OUOM", "UomEntry");
            builder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "IUoMEntry");
            builder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(builder, "OUOM", "UomEntry");
            builder.Append(" <> -1 ");

            builder.Append(" LEFT JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
            //ezzel a join-nal léteznie kell az olyan rekordnak is, amit semmilyen TORDENIA_ITRI nem "birtokol", sõt a TORDENIA_LUID-t sem tölti ki
            builder.AppendFormat(" ON {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "ItemCode"));
            // Every key column must match so that a TORDENIA_INLD row is subtracted only from the exact
            // stock row it belongs to; dropping one would subtract it from several rows.
            builder.AppendFormat(" AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "QualityStatusCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "QualityStatusCode"));
            // Both sides are wrapped in IFNULL(…, 0) because NULL = NULL is not true in SQL;
            // without it, stock with no transactional info or no logistic unit would never match
            // its TORDENIA_INLD row.
            builder.AppendFormat(" AND "+ builder.IFNULL + "({0},0) = " + builder.IFNULL + "({1},0) ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemTransactionalInfoKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "ItemTransactionalInfoKey"));
            builder.AppendFormat(" AND " + builder.IFNULL + "({0},0) = " + builder.IFNULL + "({1},0) ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "LogUnitIdentKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "LogUnitIdentKey"));
            // Only the TORDENIA_INLD side is wrapped, so a NULL location there becomes '' and never
            // equals a real stock location.
            builder.AppendFormat(" AND {0} = "+ builder.IFNULL + "({1},'') ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "StorLocCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "StorLocCode"));

            // LEFT joins keep stock that has no TORDENIA_ITRI or TORDENIA_LUID record; the null-check
            // columns selected above flag those rows for the ordering.
            builder.Append(" LEFT JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            builder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_INVT", "ItemTransactionalInfoKey");
            builder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_ITRI", "InternalKey");
            builder.Append(" LEFT OUTER JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            builder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_INVT", "LogUnitIdentKey");
            builder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_LUID", "InternalKey");

            // whereOrAnd starts as WHERE and becomes AND after the first condition, so the three
            // optional filters can appear in any combination. The IsPickLoc test always uses it,
            // which guarantees the WHERE keyword is present before the later conditions that are
            // appended with a literal AND.
            String whereOrAnd = " WHERE ";
            if (!String.IsNullOrEmpty(replenishStorLocCode))
            {
                builder.Append(whereOrAnd);
                SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_INVT", "StorLocCode");
                // Stock already lying on the location being replenished is left out, so the result
                // holds only stock on other locations.
                builder.Append(" <> ", builder.AsString(replenishStorLocCode));
                whereOrAnd = " AND ";
            }
            if (!String.IsNullOrEmpty(tordeniaWarehouseCode))
            {
                builder.Append(whereOrAnd);
                SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSEL", "TordeniaWhsCode");
                // The filter compares TORDENIA_OSEL.TordeniaWhsCode, the same value the join
                // matches to TORDENIA_OSWH.Code.
                builder.Append(" = ", builder.AsString(tordeniaWarehouseCode));
                whereOrAnd = " AND ";
            }
            if (!String.IsNullOrEmpty(itemCode))
            {
                builder.Append(whereOrAnd);
                SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_INVT", "ItemCode");
                builder.Append(" = ", builder.AsString(itemCode));
                whereOrAnd = " AND ";
            }

            builder.Append(whereOrAnd);
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSSL", "IsPickLoc");
            builder.Append(" = ", builder.AsString("N"));
            whereOrAnd = " AND ";
            builder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSSL", "IsActive");
            builder.Append(" = ", builder.AsString("Y"));

            // A null or empty qualityStatusCodes leaves quality status unrestricted. Otherwise
            // every code goes into one IN list, so two codes give an IN list of two escaped
            // values, and a repeated code changes nothing.
            if (qualityStatusCodes != null && qualityStatusCodes.Count > 0)
            {
                builder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_INVT", "QualityStatusCode");
                builder.Append(" IN ( ");

                String comma = "";
                foreach (String qualityStatusCode in qualityStatusCodes)
                {
                    builder.Append(comma);
                    // These values are formatted with the invariant culture, not through
                    // builder.AsString like the other literals in this query.
                    builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(qualityStatusCode, CultureInfo.InvariantCulture));
                    comma = ", ";
                }

                builder.Append(" ) ");
            }
            builder.Append(" AND ");
            // Only locations whose LockedBy is NULL supply stock.
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSSL", "LockedBy");
            builder.Append(" IS NULL ");

            builder.Append(whereOrAnd);
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_INVT", "StorLocCode");
            builder.Append(" NOT IN ( SELECT ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_DISALLOWED_LOCATIONS_FOR_PICKING", "Code");
            builder.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_DISALLOWED_LOCATIONS_FOR_PICKING"));
            // The IS NOT NULL filter matters: if the subquery returned a NULL, NOT IN would
            // evaluate to unknown for every row and the query would return no stock at all.
            builder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_DISALLOWED_LOCATIONS_FOR_PICKING", "Code");
            builder.Append(" IS NOT NULL ");
            builder.Append(" ) ");

            // Repeats the quantity expression from the SELECT, because the alias cannot be
            // referenced in WHERE; rows fully covered by TORDENIA_INLD are dropped.
            builder.AppendFormat(" AND ({0} - " + builder.IFNULL + "({1}, 0)) > 0 ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Quantity"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "Quantity"));
            // ORDER BY can use SELECT aliases such as LUID, which WHERE cannot. The switch on
            // orderBy is case-sensitive, so "fifo" or a null orderBy takes the default branch.
            builder.Append(" ORDER BY ");
            switch (orderBy)
            {
                case "FIFO":
                    // FIFO sorts on the TORDENIA_ITRI key ascending first. It then sorts on the
                    // LUID null-check column descending and on LUID, then on the inventory row key
                    // and the location's Sequence, and finally on the location code as the last
                    // tie-breaker.
                    SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_ITRI", "InternalKey");
                    builder.Append(", ");
                    builder.Append(SqlCommandHelper.EscapeColumnName(SboRecordsetHelper.GetSpecialColumnNameForNullCheck("LUID")));
                    builder.Append(" DESC , ");
                    builder.Append(SqlCommandHelper.EscapeColumnName("LUID"));

                    builder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_INVT", "InternalKey");
                    builder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSSL", "Sequence");

                    builder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_INVT", "StorLocCode");
                    break;
                case "FEFO_ITRI":
                    // FEFO_ITRI sorts on the BestBeforeDate null-check column descending, then on
                    // the earliest date first. The TORDENIA_ITRI key breaks ties between equal
                    // dates, before location Sequence and code.
                    builder.Append(SqlCommandHelper.EscapeColumnName(SboRecordsetHelper.GetSpecialColumnNameForNullCheck("BestBeforeDate")));
                    builder.Append(" DESC , ");
                    SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_ITRI", "BestBeforeDate");
                    builder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_ITRI", "InternalKey");
                    builder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSSL", "Sequence");

                    builder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_INVT", "StorLocCode");
                    break;
                default:
                    // The default branch differs from FEFO_ITRI only in breaking equal dates by
                    // BatchNumber and then InternalBatchNumber, instead of by the TORDENIA_ITRI
                    // key.
                    builder.Append(SqlCommandHelper.EscapeColumnName(SboRecordsetHelper.GetSpecialColumnNameForNullCheck("BestBeforeDate")));
                    builder.Append(" DESC , ");
                    SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_ITRI", "BestBeforeDate");
                    builder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_ITRI", "BatchNumber");
                    builder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_ITRI", "InternalBatchNumber");
                    builder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OSSL", "Sequence");

                    builder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_INVT", "StorLocCode");
                    break;
            }

            // The text is returned without being run, with every filter value already embedded as
            // a literal.
            return builder.ToString();
        }

        /// <summary>
        /// Lekéri a kulcsot RouteTemplates-bõl a code és name mezõ alapján.
        /// </summary>
        /// <param name="code">A Code mezõ tartalma, amire rákeresünk, nem case sensetive.</param>
        /// <param name="name">A Name mezõ tartalma, amire rákeresünk, nem case sensetive.</param>
        /// <param name="dbCultureInfo">Az SBO DB adatbázisának kulture-ja (TORDENIA_MaxLang.Lang)</param>
        internal static String GetQuerySearchRouteTemplatesWithCodeAndName(String code, String name, CultureInfo dbCultureInfo)
        {
            StringBuilder query = new StringBuilder();
            // TOP 1 returns at most one Code. When several templates match, no ORDER BY fixes
            // which one the database returns.
            query.Append("SELECT TOP 1 ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTTH", "Code");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RTTH"));
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTTH", "Code");
            query.Append(" LIKE ");
            // Appending % makes both conditions prefix matches, so code "R1" matches both R1 and
            // R10. A null code becomes "%" through C# string concatenation and matches every
            // non-NULL Code, and the same holds for name.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(code + "%", dbCultureInfo));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTTH", "Name");
            query.Append(" LIKE ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(name + "%", dbCultureInfo));

            return query.ToString();
        }

        /// <summary>
        /// Lekéri a kulcsot ProductionOrderStepList-bõl a itemcode és description mezõ alapján.
        /// </summary>
        /// <param name="itemCode">Az ItemCode mezõ tartalma, amire rákeresünk, nem case sensetive.</param>
        /// <param name="description">A Dscription mezõ tartalma, amire rákeresünk, nem case sensetive</param>
        /// <param name="dbCultureInfo">Az SBO DB adatbázisának kulture-ja (TORDENIA_MaxLang.Lang)</param>
        internal static String GetQuerySearchProductionOrderStepListWithItemCodeAndDescription(String itemCode, String description, CultureInfo dbCultureInfo)
        {
            StringBuilder query = new StringBuilder();
            // This is the same prefix search as the route template query, but it returns the
            // TORDENIA_PSLH InternalKey matched on ParentItemCode and Dscription.
            query.Append("SELECT TOP 1 ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PSLH", "InternalKey");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PSLH"));
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PSLH", "ParentItemCode");
            query.Append(" LIKE ");
            // An itemCode of "A" also matches "AB", and a null or empty itemCode matches any
            // non-NULL ParentItemCode.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode + "%", dbCultureInfo));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PSLH", "Dscription");
            query.Append(" LIKE ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(description + "%", dbCultureInfo));

            return query.ToString();
        }

        /// <summary>
        /// Sets DestStorLocCode to loadDock on every TORDENIA_PLPH row whose RouteLineDocEntry
        /// equals routeEntry. Unlike the route updates below, it does not increase Version.
        /// </summary>
        internal static String GetQueryUpdateLoadingDockOfAllPickListProposalLinesOfRoute(Int32 routeEntry, String loadDock, CultureInfo dbCultureInfo)
        {
            StringBuilder query = new StringBuilder();
            query.Append("UPDATE");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
            query.Append(" SET ");
            query.Append(SqlCommandHelper.EscapeColumnName("DestStorLocCode"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(loadDock, dbCultureInfo));
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "RouteLineDocEntry");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(routeEntry, dbCultureInfo));

            return query.ToString();
        }

        /// <summary>
        /// Makes the same loading dock change on TORDENIA_PLHE, matched on RouteKey instead. A
        /// route with no pick lists updates no rows.
        /// </summary>
        internal static String GetQueryUpdateLoadingDockOfAllPickListLinesOfRoute(Int32 routeEntry, String loadDock, CultureInfo dbCultureInfo)
        {
            StringBuilder query = new StringBuilder();
            query.Append("UPDATE");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            query.Append(" SET ");
            query.Append(SqlCommandHelper.EscapeColumnName("DestStorLocCode"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(loadDock, dbCultureInfo));
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "RouteKey");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(routeEntry, dbCultureInfo));

            return query.ToString();
        }

        /// <summary>
        /// Points one pick list proposal, selected by DocEntry, at a route line by writing
        /// RouteLineDocEntry and RouteLineLineNum in one statement. DestStorLocCode is written only
        /// when locationCode is non-empty; otherwise it keeps its current value.
        /// </summary>
        internal static String GetQueryUpdateRouteLineOfPickListProposal(Int32 docEntry, Int32? routeDocEntry, Int32? routeLineNum, String locationCode, CultureInfo dbCultureInfo)
        {
            StringBuilder query = new StringBuilder();

            query.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));

            query.Append(" SET ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "RouteLineDocEntry");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(routeDocEntry, dbCultureInfo));
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "RouteLineLineNum");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(routeLineNum, dbCultureInfo));
            if (!String.IsNullOrEmpty(locationCode))
            {
                query.Append(", ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "DestStorLocCode");
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, dbCultureInfo));
            }
            // Version is raised by one in the same statement, so each call that updates the row
            // changes it; for example, 3 becomes 4.
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "Version");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "Version");
            query.Append(" + 1 ");
            query.Append(" WHERE ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "DocEntry");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCultureInfo));

            return query.ToString();
        }

        /// <summary>
        /// Sets RouteKey on every TORDENIA_PLHE row whose PickListProposalEntry equals
        /// proposalDocEntry, so all pick lists of one proposal get the same route and each has its
        /// Version raised by one. DestStorLocCode is not touched.
        /// </summary>
        internal static String GetQueryUpdateRouteOfPickListsOnProposal(Int32 proposalDocEntry, Int32? routeDocEntry, CultureInfo dbCultureInfo)
        {
            StringBuilder query = new StringBuilder();

            query.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));

            query.Append(" SET ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "RouteKey");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(routeDocEntry, dbCultureInfo));

            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "Version");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "Version");
            query.Append(" + 1 ");

            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "PickListProposalEntry");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(proposalDocEntry, dbCultureInfo));
            return query.ToString();
        }

        /// <summary>
        /// Sets RouteKey for one pick list, selected by DocEntry, and also its DestStorLocCode when
        /// locationCode is non-empty. Version rises by one in either case.
        /// </summary>
        internal static String GetQueryUpdateRouteOfPickList(Int32 docEntry, Int32? routeDocEntry, String locationCode, CultureInfo dbCultureInfo)
        {
            StringBuilder query = new StringBuilder();

            query.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));

            query.Append(" SET ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "RouteKey");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(routeDocEntry, dbCultureInfo));
            if (!String.IsNullOrEmpty(locationCode))
            {
                query.Append(", ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "DestStorLocCode");
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, dbCultureInfo));
            }
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "Version");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "Version");
            query.Append(" + 1 ");

            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "DocEntry");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCultureInfo));
            return query.ToString();
        }
    }
}
