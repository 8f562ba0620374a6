/*
 * Builds SQL text for cycle counts on storage locations. One method produces a single UPDATE that
 * marks a filtered set of locations as needing, or no longer needing, a count, and that can set or
 * clear their lock. The other produces a SELECT of count registration keys, either for all
 * registrations or for one location. The UPDATE builder writes its parts in a fixed order: an
 * optional location-tree preamble for the chosen zone, then the SET list, then the joins each
 * filter option needs, then the WHERE conditions. The database server type only changes how the
 * zone tree is produced and referenced.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System.Globalization;

namespace Fensanix.Sbo.Logex.Data
{
	/// <summary>
	/// The SboCommands is used to setup all command strings which are required to query the SBO database.
	/// </summary>
	public static partial class SboCommands
	{
		/// <summary>
		/// Returns the statement text collected in sbQuery. Example: PickLocations true, the other
		/// type flags false, RemoveCount false, RemoveLock false and User 5 give this result:
		/// active pick locations that allow counting get NeedsToBeCounted 'Y' and LockedBy 5, and
		/// their Version goes up by one.
		/// </summary>
		internal static string GetQueryUpdateSetLocationsToCount(CycleCountSelectLocationInfo info, Collection<string> listOfLocationsToBeCounted, int userSign, DbTool dbTool)
        {
            //Create location tree if required
            bool isHana = dbTool.DbServerType == DbServerType.HANA;
            // Every fragment is appended to this one builder, so the order of the Append calls
            // below is the order of the SQL clauses.
            DbQueryBuilder sbQuery = dbTool.GetQueryBuilder();
            if (!String.IsNullOrEmpty(info.Zone))
            {
                // On HANA a stored procedure call produces the zone's subtree, which the UPDATE
                // later joins as TMP_GetLocationTree under the alias Locations. The GO line
                // separates that call from the UPDATE that follows.
                if (isHana)
                {
                    sbQuery.Append("CALL ", sbQuery.AsIdentifier("TORDENIA_SP_GetLocationTreeInTmp"), "( ", sbQuery.AsString(info.Zone), " )", "\r\nGO\r\n");
                }
                else
                {
                    // Elsewhere a recursive CTE named Locations walks TORDENIA_OSEL down from the
                    // zone code through ParentCode links, with Level 0 for the zone and one more
                    // per step. A CTE must come directly before the statement that uses it, which
                    // is why it is written ahead of the UPDATE. Example: zone Z with child A and
                    // grandchild B gives Z(0), A(1), B(2).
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

            // Keeps the closing parenthesis of the CTE apart from the UPDATE keyword.
            sbQuery.Append(Environment.NewLine);

            // UPDATE ... FROM with joins: only TORDENIA_OSSL rows that survive every join and filter
            // below are changed.
            sbQuery.AppendFormat(" UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            sbQuery.Append(" SET ");
            // Version is incremented, not set, so each run raises it by one on every matched row.
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSSL", "Version");
            sbQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSSL", "Version");
            sbQuery.Append(" + 1 ");

            sbQuery.Append(", ");
            sbQuery.Append(SqlCommandHelper.EscapeColumnName("UpdateDate"));
            sbQuery.Append(" = ");
            // Date and time come from the client clock at build time, not from the database
            // server. DateTime.Now is read separately for the date and for the time.
            sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SboHelper.ConvertDateToSboDate(DateTime.Now), dbTool.CultureInfo));

            sbQuery.Append(", ");
            sbQuery.Append(SqlCommandHelper.EscapeColumnName("UpdateTime"));
            sbQuery.Append(" = ");
            sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SboHelper.ConvertTimeToSboTime(DateTime.Now), dbTool.CultureInfo));

            sbQuery.Append(", ");
            sbQuery.Append(SqlCommandHelper.EscapeColumnName("UserSign"));
            sbQuery.Append(" = ");
            sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(userSign, dbTool.CultureInfo));

            // RemoveCount chooses between clearing ('N') and setting ('Y') the count flag. It also
            // decides whether the AllowCount filter is added to the WHERE.
            if (info.RemoveCount)
            {
                sbQuery.Append(", ");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSSL", "NeedsToBeCounted");
                sbQuery.Append(" = ", sbQuery.AsString("N"));
            }
            else
            {
                sbQuery.Append(", ");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSSL", "NeedsToBeCounted");
                sbQuery.Append(" = ", sbQuery.AsString("Y"));
            }

            // RemoveLock takes precedence over User: when both are set, the lock is cleared. When
            // neither is set, LockedBy is left unchanged.
            if (info.RemoveLock)
            {
                sbQuery.Append(", ");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSSL", "LockedBy");
                sbQuery.Append(" = NULL ");
            }
            else if (info.User != null)
            {
                sbQuery.Append(", ");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSSL", "LockedBy");
                sbQuery.Append(" = ", info.User.Value);
            }

            sbQuery.Append("\r\n FROM ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            sbQuery.Append("\r\n INNER JOIN ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            sbQuery.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSEL", "Code");
            sbQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSSL", "Code");

            // The warehouse join is added under the same condition as the later SboWhsCode IN
            // filter, which reads TORDENIA_OSWH columns, so the two conditions must stay
            // identical.
            if (info.SboWarehouses != null && info.SboWarehouses.Count > 0)
            {
                sbQuery.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
                sbQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode"));
            }
            // The inner join to the zone tree limits the update to locations in the zone's
            // subtree. On HANA the temporary table is aliased Locations, so the same
            // Locations.Code reference works on both server types.
            if (!String.IsNullOrEmpty(info.Zone))
            {
                string treeName = isHana ? sbQuery.AsIdentifierWithAlias("TMP_GetLocationTree", "Locations") : sbQuery.AsIdentifier("Locations");
                sbQuery.Append("\r\n INNER JOIN ", treeName, " ON ", sbQuery.AsIdentifier("Locations", "Code"), " = ", sbQuery.AsIdentifier("TORDENIA_OSSL", "Code"));
            }

            // Collects one IS NOT NULL test per selected location type; the WHERE later ORs them
            // together.
            var joinConditions = new List<string>();
            if (info.PickLocations || info.NonPickLocations)
            {
                sbQuery.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSBI"));
                sbQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSBI", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code"));
                // Both flags set means all TORDENIA_OSBI rows qualify, so no IsPickLoc condition is
                // added; exactly one flag set restricts to "Y" or "N".
                if (!info.NonPickLocations)
                {
                    sbQuery.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "IsPickLoc"), sbQuery.AsString("Y"));
                }
                else if (!info.PickLocations)
                {
                    sbQuery.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "IsPickLoc"), sbQuery.AsString("N"));
                }
                // The pick/non-pick restriction sits in the ON clause, not the WHERE, so a
                // location of the wrong kind is still kept by the LEFT JOIN but gets a NULL
                // TORDENIA_OSBI code, and this test then drops it unless another type matches.
                joinConditions.Add(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSBI", "Code") + " IS NOT NULL");
            }

            // The dock conditions sit in the ON clause. The variable or holds " OR " only after
            // the reception condition has been written, so the shipping condition gets an OR
            // before it only when reception is also chosen. Example: both flags give (
            // IsUnloadingDock = 'Y' OR IsLoadingDock = 'Y' ).
            if (info.ReceptionDock || info.ShippingDock)
            {
                sbQuery.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSDO"));
                sbQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSDO", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code"));
                sbQuery.Append(" AND ( ");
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

            // Production lines need no extra ON condition: any TORDENIA_OSPL row with the same
            // code counts as a match.
            if (info.ProductionLines)
            {
                sbQuery.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"));
                sbQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code"));
                joinConditions.Add(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "Code") + " IS NOT NULL");
            }

            // Only active locations are considered, and every later condition is appended with
            // AND.
            sbQuery.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSSL", "IsActive");
            sbQuery.Append(" = ", sbQuery.AsString("Y"));

            // When marking for count, only locations that permit counting during a cycle count or
            // during other operations are changed. When removing the count flag this restriction
            // is skipped, so any matching location can be cleared.
            if (!info.RemoveCount)
            {
                sbQuery.Append("\r\n AND (");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSSL", "AllowCountDuringCycleCount");
                sbQuery.Append(" = ", sbQuery.AsString("Y"));
                sbQuery.Append(" OR ");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSSL", "AllowCountDuringOtherOperation");
                sbQuery.Append(" = ", sbQuery.AsString("Y"));
                sbQuery.Append(") ");
            }

            // Restricts the update to the given SBO warehouses through the joined TORDENIA_OSWH
            // row.
            if (info.SboWarehouses != null && info.SboWarehouses.Count > 0)
            {
                sbQuery.AppendFormat("\r\n AND {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"), sbQuery.AsOwnType(info.SboWarehouses));
            }

            // Filters on the location's own warehouse code. It can combine with the SBO warehouse
            // list, and then both filters apply.
            if (!String.IsNullOrEmpty(info.TordeniaWarehouse))
            {
                sbQuery.Append("\r\n AND ");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSEL", "TordeniaWhsCode");
                sbQuery.Append(" = ", sbQuery.AsString(info.TordeniaWarehouse));
            }

            //Location { from - to }
            if (!String.IsNullOrEmpty(info.LocationFrom))
            {
                // With only LocationFrom the filter is an exact match, and a LocationTo without
                // LocationFrom is ignored. With both, the range is inclusive and compared as
                // strings, so from 'A-01' to 'A-10' also takes in 'A-02X'.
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

            // Each optional location-type block above adds one "IS NOT NULL" test on its LEFT
            // JOIN, and this line ORs them, so a location qualifies when it matches at least one
            // chosen type. If no type is chosen the list is empty and no location qualifies.
            sbQuery.Append("\r\n AND ( " + (joinConditions.Count > 0 ? string.Join(" OR ", joinConditions.ToArray()) : "1 = 0") + " )");

            //Location IN list
            if (listOfLocationsToBeCounted != null && listOfLocationsToBeCounted.Count > 0)
            {
                // A non-empty list narrows the set to exactly those codes. A null or empty list
                // adds no condition, so it does not mean "no locations".
                sbQuery.Append("\r\n AND ");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSEL", "Code");
                sbQuery.Append(" IN ( ", sbQuery.AsOwnType(listOfLocationsToBeCounted), " )");
            }

            //Item filtering
            if (!String.IsNullOrEmpty(info.ItemCodeFrom) || info.ItemGroup != null)
            {
                // Item filters run as a subquery over TORDENIA_INVT: a location qualifies if at
                // least one of its inventory rows holds a matching item. ItemCodeTo alone does not
                // trigger this block.
                sbQuery.Append("\r\n AND ");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OSEL", "Code");
                sbQuery.Append(" IN ( ");
                sbQuery.Append("\r\n SELECT DISTINCT ");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_INVT", "StorLocCode");
                sbQuery.Append("\r\n FROM ");
                SqlCommandHelper.AddTableName(sbQuery, "TORDENIA_INVT");
                if (info.ItemGroup != null)
                {
                    // The item master join is added only when a group is given, because only the
                    // group filter reads TORDENIA_OITM_MANAGED_BY_TORDENIA.
                    sbQuery.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
                    sbQuery.Append(sbQuery.WITH_NOLOCK);
                    sbQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemCode"));
                }

                // filterJoinType starts as WHERE and becomes AND after the item code condition.
                // This way the group condition gets the right keyword whether or not an item code
                // condition comes before it. Example: ItemGroup set and ItemCodeFrom empty give
                // WHERE ItmsGrpCod = group.
                string filterJoinType = "\r\n WHERE ";
                // item code filtering
                if (!String.IsNullOrEmpty(info.ItemCodeFrom))
                {
                    // With both item codes the range is inclusive, as with locations; with only
                    // ItemCodeFrom the item code must match exactly.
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

                //Item groups
                if (info.ItemGroup != null)
                {
                    sbQuery.Append(filterJoinType);
                    SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItmsGrpCod");
                    sbQuery.Append(" = ", sbQuery.AsOwnType(info.ItemGroup.Value));
                }

                // Closes the IN ( subquery opened at the start of the item filter.
                sbQuery.Append(") ");
            }

            return sbQuery;
        }

        /// <summary>
        /// Gets query that returns internal keys of all count registrations in database
        /// </summary>
        /// <param name="locationCode">Code of location from which to return count registrations</param>
        /// <returns>Query returning count registrations</returns>
        public static string GetQueryGetRegistrations(string locationCode, CultureInfo cultureDatabase)
        {
            // Uses a plain StringBuilder. A null or empty locationCode returns the key of every
            // registration; otherwise only registrations stored for that location are returned.
            StringBuilder query = new StringBuilder();

            query.Append("SELECT ");
            // The key column is aliased InternalKey, so the result can be read by that column
            // name.
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_CCRE", "InternalKey", "InternalKey");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_CCRE"));
            if (!String.IsNullOrEmpty(locationCode))
            {
                query.Append(" WHERE ");
                query.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_CCRE"));
                query.Append(".");
                query.Append(SqlCommandHelper.EscapeColumnName("StorLocCode"));
                query.Append(" = ");
                // The location value is formatted and escaped with the supplied database culture.
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, cultureDatabase));
            }

            return query.ToString();
        }
    }
}
