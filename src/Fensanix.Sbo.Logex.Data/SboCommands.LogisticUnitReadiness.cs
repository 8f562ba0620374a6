/*
 * Builds SQL statement text for SAP Business One company tables and returns it as a string; no
 * method here runs anything. The read queries and the standalone WHERE fragment are built with a
 * StringBuilder and SqlCommandHelper, with values handed to the formatter together with the
 * culture the caller passes. The update statements take a DbTool instead, and its query builder
 * decides the dialect. When the builder is a HanaQueryBuilder, the date and time stamps use HANA
 * functions; otherwise they use T-SQL CONVERT and DATEPART. Table and column names come from the
 * file-local constant classes at the end.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;

using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// Implements common SAP Business One SQL statements.
    /// </summary>
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns Code and DirectConsumptionOnProductionManager for TORDENIA_OSSL rows whose
        /// CanBeLinedUp is 'Y'. Without a location code every such row comes back; with one, only
        /// rows with that Code. The same method can therefore test a single location or list them
        /// all.
        /// </summary>
        internal static string GetDirectConsumptionLinedUpLocation(string locationCode, CultureInfo cultureDatabase)
        {
            StringBuilder query = new StringBuilder();

            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, CompanyTables.TORDENIA_OSSL, TORDENIA_OSSLColumns.DirectConsumptionOnProductionManager);
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, CompanyTables.TORDENIA_OSSL, TORDENIA_OSSLColumns.Code);
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName(CompanyTables.TORDENIA_OSSL));
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, CompanyTables.TORDENIA_OSSL, TORDENIA_OSSLColumns.CanBeLinedUp);
            query.Append(" = ");
            // The fixed flag value goes through the same formatting call as the caller's location
            // code, so both comparisons in the WHERE clause are built the same way for the
            // database culture.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));
          
            // Null and an empty string both skip the Code filter, so there is no way to ask for a
            // location whose Code is empty; such a call returns every lined-up location instead.
            if (!string.IsNullOrEmpty(locationCode))
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, CompanyTables.TORDENIA_OSSL, TORDENIA_OSSLColumns.Code);
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, cultureDatabase));
            }

            return query.ToString();
        }

        /// <summary>
        /// Reads the status of one pick list line, addressed by DocEntry and LineNum, together with
        /// any TORDENIA_TINL row that shares its BaseType, BaseEntry and BaseLine.
        /// </summary>
        internal static string GetCanPickListLineBeUsedForAdHocAlternatePickingLockSwap(int pickListEntry, int pickListLine, CultureInfo cultureDatabase)
        {
            StringBuilder query = new StringBuilder();

            query.Append("SELECT ");
            // InternalKey comes from the LEFT JOINed TORDENIA_TINL table and is the one column
            // here that can be null. That is why it goes through
            // GetSelectPartsColumnAndIsColumnNull with an alias, while the status column from the
            // pick list line itself is added plainly.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(query, CompanyTables.TORDENIA_TINL, TORDENIA_TINLColumns.InternalKey, "InternalKey");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, CompanyTables.TORDENIA_PLLI, TORDENIA_PLLIColumns.PickListLineStatus);
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName(CompanyTables.TORDENIA_PLLI));
            // A LEFT JOIN keeps the pick list line even when no TORDENIA_TINL row matches. InternalKey
            // is then null rather than the line being dropped from the result.
            query.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName(CompanyTables.TORDENIA_TINL));
            // All three base columns must match. A TORDENIA_TINL row that shares only the entry but not
            // the line or type does not join.
            query.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_PLLI, TORDENIA_PLLIColumns.BaseEntry), SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_TINL, TORDENIA_TINLColumns.BaseEntry));
            query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_PLLI, TORDENIA_PLLIColumns.BaseLine), SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_TINL, TORDENIA_TINLColumns.BaseLine));
            query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_PLLI, TORDENIA_PLLIColumns.BaseType), SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_TINL, TORDENIA_TINLColumns.BaseType));
            // DocEntry and LineNum together address one pick list line. If several TORDENIA_TINL
            // rows share its base values, the line comes back once per such row; with none, it
            // comes back once with a null InternalKey.
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, CompanyTables.TORDENIA_PLLI, TORDENIA_PLLIColumns.DocEntry);
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListEntry, cultureDatabase));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, CompanyTables.TORDENIA_PLLI, TORDENIA_PLLIColumns.LineNum);
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListLine, cultureDatabase));

            return query.ToString();
        }

        /// <summary>
        /// Reads freight code, cost and tax code from a view whose name the caller supplies, and
        /// the same name qualifies every column. Rows must match card code, country and shipping
        /// type exactly, and only tiers whose MinimumDocumentPrice is at or below documentPrice
        /// qualify. Example: tiers 0, 100 and 500 for one freight code with a price of 250 leave
        /// 100 and 0; 500 drops out.
        /// </summary>
        internal static string GetFreightCharges(string viewName, string cardCode, int shippingType, string countryCode, double documentPrice, CultureInfo cultureDatabase)
        {
            StringBuilder query = new StringBuilder();

            query.Append("SELECT ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(query, viewName, CompanyViews.FreightCode, "FreightCode");
            query.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(query, viewName, CompanyViews.FreightCost, "FreightCost");
            query.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(query, viewName, CompanyViews.TaxCode, "TaxCode" );
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName(viewName));
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, viewName, CompanyViews.CardCode);
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, cultureDatabase));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, viewName, CompanyViews.CountryCode);
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(countryCode, cultureDatabase));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, viewName, CompanyViews.ShippingType);
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(shippingType, cultureDatabase));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, viewName, CompanyViews.MinimumDocumentPrice);
            query.Append(" <= ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(documentPrice, cultureDatabase));
            // Only MinimumDocumentPrice is sorted descending; FreightCode keeps the default
            // ascending order. Within each freight code the highest qualifying tier comes first,
            // so in the example above the 100 tier precedes the 0 tier. A reader taking the first
            // row per code gets the tier that applies.
            query.Append(" ORDER BY  ");
            SqlCommandHelper.AddTableColumnName(query, viewName, CompanyViews.FreightCode);
            query.Append(",  ");
            SqlCommandHelper.AddTableColumnName(query, viewName, CompanyViews.MinimumDocumentPrice);
            query.Append(" DESC  ");

            return query.ToString();
        }

        /// <summary>
        /// Returns the SQL statement to get the pick list types.
        /// </summary>
        /// <returns>SQL statement to get the PL types.</returns>
        internal static string UserQueryGetAllPickListTypes()
        {
            StringBuilder query = new StringBuilder();

            // The table name "@TORDENIA_PLTY" is written out here with its "@" rather than taken
            // from CompanyTables. There is no WHERE clause, so every pick list type is returned,
            // ordered by Code.
            query.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", TORDENIA_PLTYColumns.Code));
            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", TORDENIA_PLTYColumns.Name));
            query.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
            query.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", TORDENIA_PLTYColumns.Code));

            return query.ToString();
        }

        /// <summary>
        /// Sets a different ShippingID on each listed TORDENIA_PLPH row in one statement. The
        /// dictionary maps a proposal DocEntry to its new ShippingID and becomes a CASE on
        /// DocEntry. Example: {10→3, 11→4} gives CASE DocEntry WHEN 10 THEN 3 WHEN 11 THEN 4 END,
        /// limited to DocEntry 10 and 11.
        /// </summary>
        internal static string UpdatePickListProposalsSetShippingIDForSplit( IDictionary<int, int> shippingIDsByProposalDocEntry, bool updateMetaData, DbTool dbTool )
        {
            // dumping into sqlcommandhelper would take inconvenient calls to format and escape
            var query = dbTool.GetQueryBuilder( false );
            query.Append( "UPDATE ", SqlCommandHelper.EscapeTableName( CompanyTables.TORDENIA_PLPH ), "\r\n SET ", query.AsIdentifier( TORDENIA_PLPHColumns.ShippingID ), " = CASE ", query.AsIdentifier( TORDENIA_PLPHColumns.DocEntry ) );
            // Dictionary keys are unique, so each WHEN tests a different DocEntry, and the order
            // in which the pairs are enumerated does not change the result.
            foreach( var kv in shippingIDsByProposalDocEntry )
            {
                query.Append( "\r\n WHEN ", kv.Key, " THEN ", kv.Value );
            }
            query.Append( " END" );

            // With updateMetaData false only ShippingID changes; Version, UpdateDate and
            // UpdateTime keep their values.
            if( updateMetaData )
            {
                // Version goes up by one on every row the WHERE clause reaches, whether or not
                // that row's ShippingID actually changed.
                query.AppendFormat( ", {0} = {0} + 1", SqlCommandHelper.EscapeTableColumnName( CompanyTables.TORDENIA_PLPH, TORDENIA_PLPHColumns.Version ) );
                // Both branches write the same two values in different dialects: UpdateDate as
                // today's date at midnight, and UpdateTime as hours times 100 plus minutes.
                // Example: at 09:05 HANA formats 'HH24MI' as "0905" and TO_INT turns it into 905,
                // while the other branch computes 9 * 100 + 5 = 905. The same pair of expressions
                // is repeated in the five update builders here.
                if( query is Fensanix.Foundation.Data.HanaClient.HanaQueryBuilder )
                {
                    query.Append( ", " );
                    query.Append( query.AsIdentifier( CompanyTables.TORDENIA_PLPH, TORDENIA_PLPHColumns.UpdateDate ) );
                    // Formatting the timestamp as 'YYYY-MM-DD' keeps only the date part, and
                    // parsing it back gives a timestamp at 00:00 of the current day.
                    query.Append( " = TO_TIMESTAMP( TO_VARCHAR( CURRENT_TIMESTAMP, 'YYYY-MM-DD' ), 'YYYY-MM-DD' )" );
                    query.Append( ", " );
                    query.Append( query.AsIdentifier( CompanyTables.TORDENIA_PLPH, TORDENIA_PLPHColumns.UpdateTime ) );
                    query.Append( " = TO_INT( TO_VARCHAR( CURRENT_TIMESTAMP, 'HH24MI' ) )" );
                }
                else
                {
                    query.Append( ", " );
                    query.Append( query.AsIdentifier( CompanyTables.TORDENIA_PLPH, TORDENIA_PLPHColumns.UpdateDate ) );
                    // Style 112 writes the date as yyyymmdd, eight characters that fit in
                    // VARCHAR(10). Converting that string back with the same style drops the time
                    // of day and leaves midnight.
                    query.Append( " = CONVERT(DATETIME, CONVERT(VARCHAR(10), CURRENT_TIMESTAMP, 112) , 112)" );
                    query.Append( ", " );
                    query.Append( query.AsIdentifier( CompanyTables.TORDENIA_PLPH, TORDENIA_PLPHColumns.UpdateTime ) );
                    query.Append( " = DATEPART( hh, CURRENT_TIMESTAMP ) * 100 + DATEPART( mi, CURRENT_TIMESTAMP )" );
                }
            }

            // The IN list is built from the same dictionary's Keys, so every row the UPDATE
            // touches has a matching WHEN branch. The CASE, which has no ELSE, therefore never
            // yields null for a row. An empty dictionary leaves both the CASE and the IN list
            // without entries.
            query.Append( "\r\n WHERE ", query.AsIdentifier( TORDENIA_PLPHColumns.DocEntry ), " IN ( ", shippingIDsByProposalDocEntry.Keys, " )" );
            return query.ToString();
        }

        /// <summary>
        /// Maps pick lists to the ShippingID of their proposal. Each TORDENIA_PLHE row in the given
        /// DocEntry list is joined to the TORDENIA_PLPH row whose DocEntry equals its
        /// PickListProposalEntry. The INNER JOIN drops pick lists with no matching proposal row, so
        /// the result can have fewer rows than the input. A DocEntry listed twice is not returned
        /// twice, because IN only tests membership.
        /// </summary>
        internal static string GetPickListsShippingIDs(Collection<int> pickListList, CultureInfo dbCulture)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_PLHE, TORDENIA_PLHEColumns.DocEntry));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_PLPH, TORDENIA_PLPHColumns.ShippingID));
            sb.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName(CompanyTables.TORDENIA_PLHE));
            sb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName(CompanyTables.TORDENIA_PLPH));
            sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_PLPH, TORDENIA_PLPHColumns.DocEntry), SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_PLHE, TORDENIA_PLHEColumns.PickListProposalEntry));
            sb.AppendFormat("\r\n WHERE {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_PLHE, TORDENIA_PLHEColumns.DocEntry), SqlCommandHelper.FormatAndEscapeColumnValue(pickListList, dbCulture));
            sb.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_PLHE, TORDENIA_PLHEColumns.DocEntry));

            return sb.ToString();
        }

        #region SetLogUnitReadyForShipping

        /// <summary>
        /// Wraps the single id in a one-element list, so the statement is the same as the list
        /// overload's with an IN list holding one value.
        /// </summary>
        public static string SetLogUnitReadyForShipping( int luid, bool ready, DbTool dbTool )
        {
            return SetLogUnitReadyForShipping( new List<int>{ luid }, ready, dbTool );
        }

        /// <summary>
        /// Sets ReadyForShipping to 'Y' or 'N' on every TORDENIA_LUID row whose InternalKey is in
        /// luids. The same statement bumps Version and stamps UpdateDate and UpdateTime. Rows that
        /// already hold the requested flag are still updated, so their Version rises too. Apart
        /// from the flag column, the statement matches SetLogUnitReadyForPacking.
        /// </summary>
        public static string SetLogUnitReadyForShipping( List<int> luids, bool ready, DbTool dbTool )
        {
            var query = dbTool.GetQueryBuilder(false);

            query.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName(CompanyTables.TORDENIA_LUID));
            query.AppendFormat("\r\n SET {0} = {0} + 1", SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.Version));
            if( query is Fensanix.Foundation.Data.HanaClient.HanaQueryBuilder )
            {
                query.Append( ", " );
                query.Append( query.AsIdentifier( CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.UpdateDate ) );
                query.Append( " = TO_TIMESTAMP( TO_VARCHAR( CURRENT_TIMESTAMP, 'YYYY-MM-DD' ), 'YYYY-MM-DD' )" );
                query.Append( ", " );
                query.Append( query.AsIdentifier( CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.UpdateTime ) );
                query.Append( " = TO_INT( TO_VARCHAR( CURRENT_TIMESTAMP, 'HH24MI' ) )" );
            }
            else
            {
                query.Append( ", " );
                query.Append( query.AsIdentifier( CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.UpdateDate ) );
                query.Append( " = CONVERT(DATETIME, CONVERT(VARCHAR(10), CURRENT_TIMESTAMP, 112) , 112)" );
                query.Append( ", " );
                query.Append( query.AsIdentifier( CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.UpdateTime ) );
                query.Append( " = DATEPART( hh, CURRENT_TIMESTAMP ) * 100 + DATEPART( mi, CURRENT_TIMESTAMP )" );
            }
            // ready maps only to 'Y' or 'N'; the flag column gets no other value from this method.
            query.AppendFormat(", {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.ReadyForShipping),
                query.AsString(ready ? "Y" : "N"));
            // The luids go into the IN list through the query builder's AsOwnType. A unit id given
            // twice is still updated once, because IN only tests membership.
            query.AppendFormat("\r\n WHERE {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.InternalKey), query.AsOwnType(luids));

            return query.ToString();
        }
#endregion // SetLogUnitReadyForShipping

        #region SetLogUnitReadyForPacking

        /// <summary>
        /// Same one-element-list wrapper as the shipping overload, but it writes the packing flag
        /// instead.
        /// </summary>
        public static string SetLogUnitReadyForPacking( int luid, bool ready, DbTool dbTool )
        {
            return SetLogUnitReadyForPacking( new List<int>{ luid }, ready, dbTool );
        }

        /// <summary>
        /// Same UPDATE as SetLogUnitReadyForShipping for a list of InternalKeys, but the flag
        /// written is IsReadyForPacking. ReadyForShipping is left untouched, while Version and the
        /// update stamps change on each matched row.
        /// </summary>
        public static string SetLogUnitReadyForPacking( List<int> luids, bool ready, DbTool dbTool )
        {
            var query = dbTool.GetQueryBuilder(false);

            query.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName(CompanyTables.TORDENIA_LUID));
            query.AppendFormat("\r\n SET {0} = {0} + 1", SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.Version));
            if( query is Fensanix.Foundation.Data.HanaClient.HanaQueryBuilder )
            {
                query.Append( ", " );
                query.Append( query.AsIdentifier( CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.UpdateDate ) );
                query.Append( " = TO_TIMESTAMP( TO_VARCHAR( CURRENT_TIMESTAMP, 'YYYY-MM-DD' ), 'YYYY-MM-DD' )" );
                query.Append( ", " );
                query.Append( query.AsIdentifier( CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.UpdateTime ) );
                query.Append( " = TO_INT( TO_VARCHAR( CURRENT_TIMESTAMP, 'HH24MI' ) )" );
            }
            else
            {
                query.Append( ", " );
                query.Append( query.AsIdentifier( CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.UpdateDate ) );
                query.Append( " = CONVERT(DATETIME, CONVERT(VARCHAR(10), CURRENT_TIMESTAMP, 112) , 112)" );
                query.Append( ", " );
                query.Append( query.AsIdentifier( CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.UpdateTime ) );
                query.Append( " = DATEPART( hh, CURRENT_TIMESTAMP ) * 100 + DATEPART( mi, CURRENT_TIMESTAMP )" );
            }
            query.AppendFormat(", {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.IsReadyForPacking),
                query.AsString(ready ? "Y" : "N"));
            query.AppendFormat("\r\n WHERE {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.InternalKey), query.AsOwnType(luids));

            return query.ToString();
        }
        #endregion // SetLogUnitReadyForPacking

        #region SetMasterLogUnitReadyForShipping

        /// <summary>
        /// The given luid is used only as a MasterLUID in TORDENIA_LMLU. The WHERE clause updates only
        /// the units linked to it there, so the master row itself changes only if TORDENIA_LMLU links it
        /// to itself.
        /// </summary>
        public static string SetMasterLogUnitReadyForShipping( int luid, bool ready, DbTool dbTool )
        {
            // Example: with TORDENIA_LMLU rows (MasterLUID 7, LUID 21) and (MasterLUID 7, LUID
            // 22), a call with luid 7 updates TORDENIA_LUID rows 21 and 22. A luid that appears in
            // no MasterLUID column matches no row, and the statement changes nothing.
            var query = dbTool.GetQueryBuilder(false);

            query.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName(CompanyTables.TORDENIA_LUID));
            query.AppendFormat("\r\n SET {0} = {0} + 1", SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.Version));
            if( query is Fensanix.Foundation.Data.HanaClient.HanaQueryBuilder )
            {
                query.Append( ", " );
                query.Append( query.AsIdentifier( CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.UpdateDate ) );
                query.Append( " = TO_TIMESTAMP( TO_VARCHAR( CURRENT_TIMESTAMP, 'YYYY-MM-DD' ), 'YYYY-MM-DD' )" );
                query.Append( ", " );
                query.Append( query.AsIdentifier( CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.UpdateTime ) );
                query.Append( " = TO_INT( TO_VARCHAR( CURRENT_TIMESTAMP, 'HH24MI' ) )" );
            }
            else
            {
                query.Append( ", " );
                query.Append( query.AsIdentifier( CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.UpdateDate ) );
                query.Append( " = CONVERT(DATETIME, CONVERT(VARCHAR(10), CURRENT_TIMESTAMP, 112) , 112)" );
                query.Append( ", " );
                query.Append( query.AsIdentifier( CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.UpdateTime ) );
                query.Append( " = DATEPART( hh, CURRENT_TIMESTAMP ) * 100 + DATEPART( mi, CURRENT_TIMESTAMP )" );
            }
            // Unlike the list overloads there is no fixed id list; the subquery picks the target
            // rows when the statement runs. Units linked to the master after the string is built
            // are still included if it runs later.
            query.AppendFormat(", {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.ReadyForShipping),
                query.AsString(ready ? "Y" : "N"));
            // Use the TORDENIA_LMLU table to find the records belonging to the given master LUID.
            query.AppendFormat("\r\n WHERE {0} IN (SELECT {1} FROM {2} WHERE {3} = {4})",
                SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.InternalKey),
                SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_LMLU, TORDENIA_LMLUColumns.LUID),
                SqlCommandHelper.EscapeTableName(CompanyTables.TORDENIA_LMLU),
                SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_LMLU, TORDENIA_LMLUColumns.MasterLUID),
                query.AsOwnType(luid));

            return query.ToString();
        }
        #endregion // SetMasterLogUnitReadyForShipping

        #region SetMasterLogUnitReadyForPacking

        /// <summary>
        /// The given luid is used only as a MasterLUID in TORDENIA_LMLU. Only the linked units get the
        /// packing flag, Version bump and new date and time.
        /// </summary>
        public static string SetMasterLogUnitReadyForPacking( int luid, bool ready, DbTool dbTool )
        {
            // Mirrors SetMasterLogUnitReadyForShipping but writes IsReadyForPacking. Example: a
            // master with three linked units gives three updated rows, each with Version one
            // higher, and the shipping flag of those units stays as it was.
            var query = dbTool.GetQueryBuilder(false);

            query.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName(CompanyTables.TORDENIA_LUID));
            query.AppendFormat("\r\n SET {0} = {0} + 1", SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.Version));
            if( query is Fensanix.Foundation.Data.HanaClient.HanaQueryBuilder )
            {
                query.Append( ", " );
                query.Append( query.AsIdentifier( CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.UpdateDate ) );
                query.Append( " = TO_TIMESTAMP( TO_VARCHAR( CURRENT_TIMESTAMP, 'YYYY-MM-DD' ), 'YYYY-MM-DD' )" );
                query.Append( ", " );
                query.Append( query.AsIdentifier( CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.UpdateTime ) );
                query.Append( " = TO_INT( TO_VARCHAR( CURRENT_TIMESTAMP, 'HH24MI' ) )" );
            }
            else
            {
                query.Append( ", " );
                query.Append( query.AsIdentifier( CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.UpdateDate ) );
                query.Append( " = CONVERT(DATETIME, CONVERT(VARCHAR(10), CURRENT_TIMESTAMP, 112) , 112)" );
                query.Append( ", " );
                query.Append( query.AsIdentifier( CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.UpdateTime ) );
                query.Append( " = DATEPART( hh, CURRENT_TIMESTAMP ) * 100 + DATEPART( mi, CURRENT_TIMESTAMP )" );
            }
            query.AppendFormat(", {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.IsReadyForPacking),
                query.AsString(ready ? "Y" : "N"));
            // Use the TORDENIA_LMLU table to find the records belonging to the given master LUID.
            query.AppendFormat("\r\n WHERE {0} IN (SELECT {1} FROM {2} WHERE {3} = {4})",
                SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_LUID, TORDENIA_LUIDColumns.InternalKey),
                SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_LMLU, TORDENIA_LMLUColumns.LUID),
                SqlCommandHelper.EscapeTableName(CompanyTables.TORDENIA_LMLU),
                SqlCommandHelper.EscapeTableColumnName(CompanyTables.TORDENIA_LMLU, TORDENIA_LMLUColumns.MasterLUID),
                query.AsOwnType(luid));

            return query.ToString();
        }
        #endregion // SetMasterLogUnitReadyForPacking

        /// <summary>
        /// Reads DocEntry and ItemCode from the OWOR rows whose DocEntry equals baseEntry. Unlike
        /// the other reads, the number is turned into text with int.ToString and the passed
        /// culture, not with FormatAndEscapeColumnValue.
        /// </summary>
        internal static string GetQueryGetProductionOrderOnBaseEntry(int baseEntry, CultureInfo cultureInfo)
        {
            var query = new StringBuilder();

            query.AppendFormat("SELECT");
            query.AppendFormat(SqlCommandHelper.EscapeTableColumnName(CompanyTables.OWOR, OWORColumns.DocEntry));
            query.AppendFormat(", ");
            query.AppendFormat(SqlCommandHelper.EscapeTableColumnName(CompanyTables.OWOR, OWORColumns.ItemCode));
            query.AppendFormat(" FROM ");
            query.AppendFormat(SqlCommandHelper.EscapeTableName(CompanyTables.OWOR));
            query.AppendFormat(" WHERE ");
            query.AppendFormat(SqlCommandHelper.EscapeTableColumnName(CompanyTables.OWOR, OWORColumns.DocEntry));
            query.AppendFormat(" = ");
            query.AppendFormat(baseEntry.ToString(cultureInfo));

            return query.ToString();
        }

        /// <summary>
        /// Returns the "where" clause needed to fetch the linked document serial number objects.
        /// </summary>
        /// <param name="baseType">The base type to filter by.</param>
        /// <param name="baseEntry">The base entry to filter by.</param>
        /// <param name="baseLine">A potential base line to filter by.</param>
        /// <param name="listOfLinkStatuses">Statuses to filter by.</param>
        /// <returns>The where clause.</returns>
        public static string GetWhereClauseGetLinkedDocumentSerialNumberObject(string baseType, int baseEntry, int? baseLine, Collection<string> listOfLinkStatuses,
            CultureInfo cultureDatabase )
        {
            // Builds only the condition, with no leading WHERE keyword, and uses bare column names
            // without a table qualifier. It fits after WHERE in a query on one table that has
            // BaseType, BaseEntry, BaseLine and LinkStatus. 254 is only the starting capacity; the
            // builder grows past it as needed.
            StringBuilder query = new StringBuilder(254);

            query.Append(SqlCommandHelper.EscapeColumnName("BaseType"));
            query.Append("=");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseType, cultureDatabase));
            query.Append(" AND ");
            query.Append(SqlCommandHelper.EscapeColumnName("BaseEntry"));
            query.Append("=");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseEntry, cultureDatabase));

            if (baseLine != null)
            {
                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeColumnName("BaseLine"));
                query.Append("=");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseLine, cultureDatabase));
            }

            // Null and an empty collection both mean no status filter, so every link status
            // matches. Example: baseType "A", baseEntry 5, baseLine null and statuses {"O", "C"}
            // give the BaseType and BaseEntry terms, then LinkStatus IN (...), with no BaseLine
            // term.
            if (listOfLinkStatuses != null && listOfLinkStatuses.Count > 0)
            {
                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeColumnName("LinkStatus"));
                query.Append(" IN (");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(listOfLinkStatuses, cultureDatabase));
                query.Append(" ) ");
            }

            return query.ToString();
        } //GetWhereClauseGetLinkedDocumentSerialNumberObject
    }

    // Names of the tables and columns the queries above are built from.
    file static class CompanyTables
    {
        /// <summary>
        /// The table constants hold plain names, each passed through EscapeTableName,
        /// EscapeTableColumnName or the query builder before it reaches the SQL. None carries the
        /// "@" that UserQueryGetAllPickListTypes writes for its own table.
        /// </summary>
        public const string OWOR = "OWOR";
        public const string TORDENIA_LMLU = "TORDENIA_LMLU";
        public const string TORDENIA_LUID = "TORDENIA_LUID";
        public const string TORDENIA_OSSL = "TORDENIA_OSSL";
        public const string TORDENIA_PLHE = "TORDENIA_PLHE";
        public const string TORDENIA_PLLI = "TORDENIA_PLLI";
        public const string TORDENIA_PLPH = "TORDENIA_PLPH";
        public const string TORDENIA_TINL = "TORDENIA_TINL";
    }
    /// <summary>
    /// Column names in the freight view the caller names. GetFreightCharges qualifies each with
    /// that view name and uses all seven, so any view passed in must expose every one of them.
    /// </summary>
    file static class CompanyViews
    {
        public const string CardCode = "CardCode";
        public const string CountryCode = "CountryCode";
        public const string FreightCode = "FreightCode";
        public const string FreightCost = "FreightCost";
        public const string MinimumDocumentPrice = "MinimumDocumentPrice";
        public const string ShippingType = "ShippingType";
        public const string TaxCode = "TaxCode";
    }
    file static class OWORColumns
    {
        public const string DocEntry = "DocEntry";
        public const string ItemCode = "ItemCode";
    }
    /// <summary>
    /// MasterLUID and LUID pair each linked unit with its master; the two master-level updates
    /// select LUID values by MasterLUID.
    /// </summary>
    file static class TORDENIA_LMLUColumns
    {
        public const string LUID = "LUID";
        public const string MasterLUID = "MasterLUID";
    }
    /// <summary>
    /// Columns written by the four ready-flag updates: each sets Version, UpdateDate, UpdateTime
    /// and one of the two flags, and selects rows by InternalKey.
    /// </summary>
    file static class TORDENIA_LUIDColumns
    {
        public const string InternalKey = "InternalKey";
        public const string IsReadyForPacking = "IsReadyForPacking";
        public const string ReadyForShipping = "ReadyForShipping";
        public const string UpdateDate = "UpdateDate";
        public const string UpdateTime = "UpdateTime";
        public const string Version = "Version";
    }
    file static class TORDENIA_OSSLColumns
    {
        public const string CanBeLinedUp = "CanBeLinedUp";
        public const string Code = "Code";
        public const string DirectConsumptionOnProductionManager = "DirectConsumptionOnProductionManager";
    }
    /// <summary>
    /// PickListProposalEntry links a pick list to the DocEntry of its proposal in TORDENIA_PLPH,
    /// which is the join GetPickListsShippingIDs uses.
    /// </summary>
    file static class TORDENIA_PLHEColumns
    {
        public const string DocEntry = "DocEntry";
        public const string PickListProposalEntry = "PickListProposalEntry";
    }
    /// <summary>
    /// Base columns on the pick list line side of the TORDENIA_TINL join; DocEntry and LineNum
    /// address the line itself.
    /// </summary>
    file static class TORDENIA_PLLIColumns
    {
        public const string BaseEntry = "BaseEntry";
        public const string BaseLine = "BaseLine";
        public const string BaseType = "BaseType";
        public const string DocEntry = "DocEntry";
        public const string LineNum = "LineNum";
        public const string PickListLineStatus = "PickListLineStatus";
    }
    /// <summary>
    /// ShippingID is written by the proposal split update and read by GetPickListsShippingIDs.
    /// Version, UpdateDate and UpdateTime change only when that update runs with updateMetaData.
    /// </summary>
    file static class TORDENIA_PLPHColumns
    {
        public const string DocEntry = "DocEntry";
        public const string ShippingID = "ShippingID";
        public const string UpdateDate = "UpdateDate";
        public const string UpdateTime = "UpdateTime";
        public const string Version = "Version";
    }
    file static class TORDENIA_PLTYColumns
    {
        public const string Code = "Code";
        public const string Name = "Name";
    }
    /// <summary>
    /// The three base columns join TORDENIA_TINL to a pick list line. InternalKey is the value that
    /// comes back, and it is null when no row joins.
    /// </summary>
    file static class TORDENIA_TINLColumns
    {
        public const string BaseEntry = "BaseEntry";
        public const string BaseLine = "BaseLine";
        public const string BaseType = "BaseType";
        public const string InternalKey = "InternalKey";
    }
}
