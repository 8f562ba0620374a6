/*
 * Builds SQL query text for returnable items, storage locations, zone types, picking destinations,
 * pick list proposals and pick list base document types. Each method appends escaped table and
 * column names through SqlCommandHelper and puts every value into the text as a literal from
 * FormatAndEscapeColumnValue with the given culture, then returns the string. Two methods build
 * through a DbQueryBuilder obtained from the DbTool, and the rest build through a plain
 * StringBuilder. The open-proposals query is built on top of the route-line proposals query and
 * depends on that text ending inside its WHERE clause. The methods keep no shared state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;

using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Builds a query returning U_TORDENIA_ICRI and ItemCode for every TORDENIA_OITM_MANAGED_BY_TORDENIA row
        /// whose item code is in returnableItemCodes.
        /// </summary>
        internal static string GetQueryGetNotInventoryReturnableItemCodeOfInventoryReturnableItems(Collection<String> returnableItemCodes, global::System.Globalization.CultureInfo dbCultureInfo, DbTool dbTool)
        {
            // The builder comes from dbTool and also supplies the WITH_NOLOCK text that is
            // appended right after the table name, before the WHERE clause.
            DbQueryBuilder query = dbTool.GetQueryBuilder(false);

            query.Append("SELECT ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_ICRI");

            query.Append(", ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");

            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            query.Append(query.WITH_NOLOCK);

            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");

            query.Append(" IN ( ");

            // A separator goes before every value except the first, so two codes give IN ( first,
            // second ) with each value formatted by FormatAndEscapeColumnValue.
            for (int index = 0; index < returnableItemCodes.Count; index++)
            {
                if (index != 0)
                {
                    query.Append(", ");
                }

                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(returnableItemCodes[index], dbCultureInfo));
            }
            
            query.Append(" ) ");

            return query.ToString();
        }

        /// <summary>
        /// Selects only IsActive for the TORDENIA_OSSL row whose Code equals storageLocation. No
        /// returned row means no location has that code, and a returned row carries its IsActive
        /// value.
        /// </summary>
        internal static string GetQueryDoesOseStorageLocationExistsAndIsActive(string storageLocation, global::System.Globalization.CultureInfo dbCultureInfo)
        {
            StringBuilder query = new StringBuilder();

            query.Append("SELECT ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "IsActive");

            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));

            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "Code");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(storageLocation, dbCultureInfo));

            return query.ToString();
        }

        /// <summary>
        /// Returns the ZoneTypeCode of each TORDENIA_LZZT row whose ParentCode equals zoneCode, so
        /// the result can have zero, one or many rows.
        /// </summary>
        internal static string GetQueryGetLinkedZoneTypesForZone(string zoneCode, global::System.Globalization.CultureInfo dbCultureInfo)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LZZT", "ZoneTypeCode");

            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LZZT"));

            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LZZT", "ParentCode");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(zoneCode, dbCultureInfo));

            return query.ToString();
        }
        
        internal static string GetQueryGetDestinationForPickList(string code, global::System.Globalization.CultureInfo cultureInfo)
        {
            // 254 is only the initial capacity, and the builder grows for longer text.
            StringBuilder queryText = new StringBuilder(254);
            queryText.Append("SELECT ");

            SqlCommandHelper.AddTableColumnName(queryText, "TORDENIA_OSEL", "Code");
            queryText.Append(", ");

            SqlCommandHelper.AddTableColumnName(queryText, "TORDENIA_OSEL", "Name");
            queryText.Append(", ");

            SqlCommandHelper.AddTableColumnName(queryText, "TORDENIA_OSEL", "IsDestinationForPicking");
            queryText.Append(" FROM ");

            queryText.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));

            // A null or empty code adds no WHERE clause, so every row of TORDENIA_OSEL is returned
            // instead of none.
            if (!string.IsNullOrEmpty(code))
            {
                queryText.Append(" WHERE ");
                // The column here is not qualified with the table name, which still resolves
                // because the FROM clause names only TORDENIA_OSEL.
                queryText.Append(SqlCommandHelper.EscapeColumnName("Code"));
                queryText.Append(" = ");
                queryText.Append(SqlCommandHelper.FormatAndEscapeColumnValue(code, cultureInfo));
            }
            return queryText.ToString();
        }

        /// <summary>
        /// Selects all columns of TORDENIA_PLPH rows linked to the route document through
        /// RouteLineDocEntry.
        /// </summary>
        internal static string GetQueryGetPickListProposalsOfRouteLine(int routeDocEntry, int? routeLineNum, global::System.Globalization.CultureInfo dbCultureInfo)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT * ");
            query.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));

            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "RouteLineDocEntry");
            query.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(routeDocEntry, dbCultureInfo));

            // With a null routeLineNum, the line filter is left out and proposals for every line
            // of the route are returned. With routeLineNum 3, only rows with RouteLineLineNum 3
            // remain.
            if (routeLineNum != null)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "RouteLineLineNum");
                query.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(routeLineNum.Value, dbCultureInfo));
            }

            return query.ToString();
        }

        internal static string GetQueryGetOpenPickListProposalsOfRouteLine(int routeDocEntry, int? routeLineNum, global::System.Globalization.CultureInfo dbCultureInfo)
        {
            StringBuilder query = new StringBuilder();
            // The base query always ends with a WHERE condition, so the status filter can be
            // joined with AND whether or not the line filter was added.
            query.Append(SboCommands.GetQueryGetPickListProposalsOfRouteLine(routeDocEntry, routeLineNum, dbCultureInfo));

            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "DocStatus");
            // Keeps only rows whose DocStatus equals the literal O.
            query.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue("O", dbCultureInfo));

            return query.ToString();
        }

        /// <summary>
        /// routeEntry is compared with RouteLineDocEntry. A row must also match both cardCode and
        /// shipToCode, and only its DocEntry is returned. More than one row can match.
        /// </summary>
        internal static string GetQueryGetPickListProposalOfRouteForCustomerOnAddress(int routeEntry, string cardCode, string shipToCode, global::System.Globalization.CultureInfo dbCultureInfo)
        {
            StringBuilder query = new StringBuilder();

            query.Append("SELECT ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "DocEntry");

            query.Append(" FROM ");

            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));

            query.Append(" WHERE ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "RouteLineDocEntry");

            query.Append(" = ");

            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(routeEntry, dbCultureInfo));

            query.Append(" AND ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "CardCode");

            query.Append(" = ");

            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, dbCultureInfo));

            query.Append(" AND ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPH", "ShipToCode");

            query.Append(" = ");

            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(shipToCode, dbCultureInfo));

            return query.ToString();
        }

        internal static string GetQueryGetPickListBaseDocumentTypes(int? waveKey, IList<int> pickListEntries, DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder(false);

            // DISTINCT collapses pick lists that share a PickObjType, so each type appears once.
            query.Append("SELECT DISTINCT ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "PickObjType");

            query.Append(" FROM ");

            SqlCommandHelper.AddTableName(query, "TORDENIA_PLHE");

            query.Append(" WHERE ");

            // A non-null waveKey takes precedence, and pickListEntries is then ignored entirely.
            // pickListEntries is read only when waveKey is null.
            if (waveKey != null)
            {
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "WaveKey");

                query.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(waveKey, dbTool.CultureInfo));
            }
            else
            {
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "DocEntry");

                // The whole list is passed to FormatAndEscapeColumnValue in one call, and its
                // result is placed inside the IN parentheses.
                query.AppendFormat(" IN ({0})", SqlCommandHelper.FormatAndEscapeColumnValue(pickListEntries, dbTool.CultureInfo));
            }

            return query.ToString();
        }
    }
}
