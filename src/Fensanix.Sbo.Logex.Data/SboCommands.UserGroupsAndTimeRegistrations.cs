/*
 * These static methods build SQL query text for location trees, picklist supplier pallet numbers,
 * a user's item groups and warehouses, batch-based inventory keys, item expiry definitions and
 * time registrations, and return it without running it. Methods that take a DbTool use its query
 * builder, so IFNULL, WITH_NOLOCK, identifier and string quoting and the HANA procedure call
 * follow the server type. The others write into a plain StringBuilder and rely only on
 * SqlCommandHelper for escaping names and formatting values with the invariant culture. Optional
 * filters are appended only when their argument is supplied, so each argument combination yields a
 * different WHERE clause.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        #region Location

        /// <summary>
        /// Returns the location tree starting from an OSE code
        /// </summary>
        internal static string GetReferencedLocations(string oseCode, CultureInfo dbCulture, DbTool dbTool)
        {
            // The server type picks how the tree is produced. HANA calls a stored procedure, while
            // SQL Server expands the tree inline with a recursive common table expression. The
            // SELECT appended afterwards is the same for both and reads the tree under the name
            // Locations.
            var isHanaEnvironment = dbTool.DbServerType == DbServerType.HANA;
            var queryBuilder = dbTool.GetQueryBuilder();

            if (isHanaEnvironment)
            {
                // The procedure call ends with a GO line, which separates it from the SELECT
                // appended below. That SELECT reads the TMP_GetLocationTree table instead of a
                // CTE.
                queryBuilder.Append("CALL ", queryBuilder.AsIdentifier("TORDENIA_SP_GetLocationTreeInTmp"), "( ", queryBuilder.AsString(oseCode), " )", "\r\n", "GO", "\r\n");
            }
            else //MSSQL
            {
                // The anchor row is the location whose Code equals oseCode, at Level 0. Each
                // recursive step adds rows whose ParentCode equals a Code already found, one level
                // deeper. For example, A with child B and grandchild C yields A at 0, B at 1 and C
                // at 2. The CTE has no trailing SELECT of its own, so it is only valid once the
                // SELECT below is appended.
                queryBuilder.AppendFormat(@"WITH Locations ( [ParentCode], [Code], [Name], [Level] ) AS (
                SELECT [ParentCode], [Code], [Name], 0 AS [Level]
                FROM TORDENIA_OSEL
                WHERE [Code] = {0}
                UNION ALL
                SELECT child.[ParentCode], child.[Code], child.[Name], [Level] + 1
                FROM Locations parent
                INNER JOIN TORDENIA_OSEL child ON child.[Parentcode] = parent.[Code]
                )", SqlCommandHelper.FormatAndEscapeColumnValue(oseCode, dbCulture));
            }

            // On HANA the temporary table gets the alias Locations. This lets the Locations.Code
            // column references built below work unchanged for both server types.
            var cteName = isHanaEnvironment ? queryBuilder.AsIdentifierWithAlias("TMP_GetLocationTree", "Locations") : queryBuilder.AsIdentifier("Locations");

            // DISTINCT is needed because the OR join on TORDENIA_OSWH and the join on TORDENIA_INVT can each
            // return several rows for one location.
            queryBuilder.AppendFormat(@"

 SELECT DISTINCT {0}", SqlCommandHelper.EscapeTableColumnName("Locations", "Code"));
            // Each output row pairs a tree location with the inventory row or warehouse that
            // refers to it. Either column is NULL when only the other kind of reference matched.
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_INVT", "StorLocCode", "TORDENIA_INVT"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_OSWH", "Code", "TORDENIA_OSWH"));
            queryBuilder.AppendFormat(@"
 FROM {0}", cteName);
            queryBuilder.AppendFormat(@"
 LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            // The inventory rows join on their storage location code, so a location holding stock
            // gets a non-NULL StorLocCode.
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "StorLocCode"), SqlCommandHelper.EscapeTableColumnName("Locations", "Code"));
            queryBuilder.AppendFormat(@"
 LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            // A warehouse matches when the tree location is any one of its three storage
            // locations. A single warehouse can therefore match several different locations of the
            // tree.
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "StorLocLogCar"), SqlCommandHelper.EscapeTableColumnName("Locations", "Code"));
            queryBuilder.AppendFormat(" OR {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "StorLocLostAndFound"), SqlCommandHelper.EscapeTableColumnName("Locations", "Code"));
            queryBuilder.AppendFormat(" OR {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "StorLocRetItem"), SqlCommandHelper.EscapeTableColumnName("Locations", "Code"));
            // This WHERE drops every tree location that has neither an inventory row nor a
            // warehouse reference. The result lists only the locations in the subtree that are in
            // use.
            queryBuilder.AppendFormat(@"
 WHERE {0} IS NOT NULL", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "StorLocCode"));
            queryBuilder.AppendFormat(" OR {0} IS NOT NULL", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"));

            return queryBuilder.ToString();
        }
        #endregion

        #region Picklist

        /// <summary>
        /// gets the supplier pallet number from picklist lines
        /// </summary>
        /// <returns>a single cell table with nvarchar type</returns>
        public static string GetSupplierPalletNumberForPickList(int pickListDocEntry, int pickListLineNum, DbTool dbTool)
        {
            var queryBuilder = dbTool.GetQueryBuilder();

            // IFNULL takes the sales order line's supplier pallet number and falls back to the
            // invoice line's value when the first is NULL. The single output column is aliased
            // U_TORDENIA_SPNR.
            queryBuilder.AppendFormat("SELECT " + queryBuilder.IFNULL + "({0}, {1}) AS {2}", 
                SqlCommandHelper.EscapeTableColumnName("RDR1", "U_TORDENIA_SPNR"), 
                SqlCommandHelper.EscapeTableColumnName("INV1", "U_TORDENIA_SPNR"), 
                SqlCommandHelper.EscapeTableName("U_TORDENIA_SPNR"));

            // The path runs from the picklist line to its pick header through PLLI.BaseEntry. From
            // there it reaches the base document line through the header's BaseEntry, BaseLine and
            // BaseType.
            queryBuilder.AppendFormat(@"
 FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));

            queryBuilder.AppendFormat(@"
 LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "BaseEntry"));

            queryBuilder.AppendFormat(@"
 LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("RDR1"));
            // The join matches on entry, line number and object type. A row therefore joins only
            // when the header's BaseType equals that table's ObjType, so the other table
            // contributes NULLs.
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"), SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"));
            queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseLine"), SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"));
            queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"), SqlCommandHelper.EscapeTableColumnName("RDR1", "ObjType"));

            queryBuilder.AppendFormat(@"
 LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("INV1"));
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"), SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"));
            queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseLine"), SqlCommandHelper.EscapeTableColumnName("INV1", "LineNum"));
            queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"), SqlCommandHelper.EscapeTableColumnName("INV1", "ObjType"));

            // The picklist document entry and line number are written through AsOwnType, which
            // formats these integers for the builder's dialect.
            queryBuilder.AppendFormat(@"
 WHERE {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"), queryBuilder.AsOwnType(pickListDocEntry));
            queryBuilder.AppendFormat(@"
 AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "LineNum"), queryBuilder.AsOwnType(pickListLineNum)); 

            // Rows whose coalesced pallet number is empty are excluded. When both sources are
            // NULL, the comparison NULL <> '' is not true, so those rows drop out too. For
            // example, RDR1 NULL and INV1 'P1' gives 'P1' and the row is kept. The caller gets an
            // empty table rather than an empty cell when no number exists.
            queryBuilder.AppendFormat(" AND " + queryBuilder.IFNULL + "( {0}, {1} ) <> '' ", 
                SqlCommandHelper.EscapeTableColumnName("RDR1", "U_TORDENIA_SPNR"), 
                SqlCommandHelper.EscapeTableColumnName("INV1", "U_TORDENIA_SPNR"));

            return queryBuilder.ToString();
        }

        #endregion

        #region Product / ItemGroup

        /// <summary>
        /// Returns the assigned ItemGroups for a desired SAP user
        /// </summary>
        /// <param name="userName">SAP user name</param>
        internal static string GetUserItemGroups(string userName)
        {
            // A plain StringBuilder is used here, so the text uses no dialect-specific builder
            // features and relies only on SqlCommandHelper escaping.
            var strQuery = new StringBuilder();

            strQuery.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("OITB", "ItmsGrpCod"));
            strQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITB", "ItmsGrpNam"));
            strQuery.AppendFormat(@"
 FROM {0}", SqlCommandHelper.EscapeTableName("@TORDENIA_UITB"));
            strQuery.AppendFormat(@"
 INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OITB"));
            // The inner join keeps only assignments whose item group code exists in OITB. This
            // supplies the group name alongside the code.
            strQuery.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OITB", "ItmsGrpCod"), SqlCommandHelper.EscapeTableColumnName("@TORDENIA_UITB", "U_ItemGroupCode"));
            // The user name is formatted with the invariant culture and compared against the
            // assignment table's U_UserCode.
            strQuery.AppendFormat(@"
 WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_UITB", "U_UserCode"), SqlCommandHelper.FormatAndEscapeColumnValue(userName, CultureInfo.InvariantCulture));
            // Groups come back sorted by name, not by code.
            strQuery.AppendFormat(@"
 ORDER BY {0} ", SqlCommandHelper.EscapeTableColumnName("OITB", "ItmsGrpNam"));

            return strQuery.ToString();
        }

        #endregion

        #region Warehouse

        /// <summary>
        /// Returns the list of warehouses that a user is authorized to access
        /// </summary>
        /// <param name="userName">SAP user name</param>
        /// <param name="userSign">SAP user signature</param>
        internal static string GetUserWarehouses(string userName, int? userSign)
        {
            // This method builds a plain StringBuilder query whose WHERE clause depends on which
            // of the two user identifiers are supplied.
            var strQuery = new StringBuilder();

            strQuery.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("OWHS", "WhsCode"));
            strQuery.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OWHS", "WhsName"));
            strQuery.AppendFormat(@"
 FROM {0}", SqlCommandHelper.EscapeTableName("@TORDENIA_UWHS"));
            strQuery.AppendFormat(@"
 INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OWHS"));
            // Only assignments whose warehouse code exists in OWHS survive, which also supplies
            // the warehouse name.
            strQuery.AppendFormat("ON {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("OWHS", "WhsCode"), SqlCommandHelper.EscapeTableColumnName("@TORDENIA_UWHS", "U_SboWhsCode"));

            // OUSR is joined only when a user signature is given, because it is needed only for
            // the INTERNAL_K filter below. Its join links the assignment's user code to
            // OUSR.USER_CODE.
            if (userSign.HasValue)
            {
                strQuery.AppendFormat(@"
 INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OUSR"));
                strQuery.AppendFormat("ON {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_UWHS", "U_UserCode"), SqlCommandHelper.EscapeTableColumnName("OUSR", "USER_CODE"));
            }

            // The first condition appended gets WHERE and later ones get AND. With userName "u1"
            // and userSign 5 the clause reads WHERE U_UserCode = 'u1' AND INTERNAL_K = 5. With
            // only userSign it reads WHERE INTERNAL_K = 5. With neither, no WHERE is written and
            // every user's warehouse assignments are returned.
            var addAndStatement = " WHERE ";

            // A null or empty user name adds no filter at all, rather than matching an empty user
            // code.
            if (!string.IsNullOrEmpty(userName))
            {
                strQuery.AppendFormat(@"
 {0} {1} = {2}", addAndStatement, SqlCommandHelper.EscapeTableColumnName("@TORDENIA_UWHS", "U_UserCode"), SqlCommandHelper.FormatAndEscapeColumnValue(userName, CultureInfo.InvariantCulture));
                addAndStatement = " AND ";
            }

            // The user signature is matched against OUSR's internal key, through the OUSR join
            // added above under the same condition.
            if (userSign != null)
            {
                strQuery.AppendFormat(@"
 {0} {1} = {2}", addAndStatement, SqlCommandHelper.EscapeTableColumnName("OUSR", "INTERNAL_K"), SqlCommandHelper.FormatAndEscapeColumnValue(userSign.Value, CultureInfo.InvariantCulture));
            }

            return strQuery.ToString();
        }
        #endregion

        #region inventory

        /// <summary>
        /// Builds a query for TORDENIA_ITRI internal keys matching a batch number. The second batch
        /// number, best-before date and item code are applied only when supplied.
        /// </summary>
        internal static string GetItriOnBatchInternalBatchItemCode(string batchnr, string batchnr2, DateTime? bbd, string itemCode)
        {
            // The batch number filter is always written. The remaining three conditions are each
            // appended only when their argument is present.
            var strQuery = new StringBuilder();
            strQuery.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalKey"));
            strQuery.AppendFormat(@"
 FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            strQuery.AppendFormat(@"
 WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "BatchNumber"), SqlCommandHelper.FormatAndEscapeColumnValue(batchnr, CultureInfo.InvariantCulture));
            // A null or empty second batch number adds no condition, so rows match whatever their
            // InternalBatchNumber is.
            if (!string.IsNullOrEmpty(batchnr2))
            {
                strQuery.AppendFormat("\r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalBatchNumber"), SqlCommandHelper.FormatAndEscapeColumnValue(batchnr2, CultureInfo.InvariantCulture));
            }
            // A best-before date is ignored when absent or equal to DateTime's default value. Only
            // the date part is compared, so a value carrying a time of day is cut to midnight
            // before formatting.
            if (bbd.HasValue && !bbd.Equals(default(DateTime)))
            {
                strQuery.AppendFormat("\r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "BestBeforeDate"), SqlCommandHelper.FormatAndEscapeColumnValue(bbd.Value.Date, CultureInfo.InvariantCulture));
            }
            // A null or empty item code leaves the item unfiltered. The result can then hold
            // internal keys of several items sharing the batch number.
            if (!string.IsNullOrEmpty(itemCode))
            {
                strQuery.AppendFormat("\r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "ItemCode"), SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, CultureInfo.InvariantCulture));
            }
            return strQuery.ToString();
        }
        #endregion

        #region Expiry

        /// <summary>
        /// Provides the expiry definitions for receiption
        /// </summary>
        /// <param name="itemCode">Item code</param>
        /// <returns>Expiry definitions for receiption</returns>
        public static string GetExpiryDefinitionForReception(String itemCode, DbTool dbTool)
        {
            var queryBuilder = dbTool.GetQueryBuilder();
            // Each day, month and year component defaults to 0 when NULL, and the end-of-month
            // flag defaults to 'N'. Callers therefore always read non-NULL values.
            queryBuilder.Append("SELECT ", queryBuilder.IFNULL, "(");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "@TORDENIA_EXDE", "U_TORDENIA_DAYS");
            queryBuilder.Append(",0) AS ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_DAYS"));
            queryBuilder.Append(", ", queryBuilder.IFNULL, "(");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "@TORDENIA_EXDE", "U_TORDENIA_MONT");
            queryBuilder.Append(",0) AS ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_MONT"));
            queryBuilder.Append(", ", queryBuilder.IFNULL, "(");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "@TORDENIA_EXDE", "U_TORDENIA_YEAR");
            queryBuilder.Append(",0) AS ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_YEAR"));
            queryBuilder.Append(", ", queryBuilder.IFNULL, "(");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "@TORDENIA_EXDE", "U_TORDENIA_ENDM");
            queryBuilder.Append(",'N') AS ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_ENDM"));
            // Both calls alias the result as U_TORDENIA_ENDM, so the result set carries that column
            // name twice; a reader that looks columns up by name gets one of the two.
            queryBuilder.Append(", ", queryBuilder.IFNULL, "(");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "@TORDENIA_EXDE", "U_TORDENIA_ENDM");
            queryBuilder.Append(",'N') AS ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_ENDM"));
            queryBuilder.Append(@"
 FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_EXDE"));
            queryBuilder.Append(@"
 INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // WITH_NOLOCK comes from the builder and is placed directly after the table name,
            // before the ON clause.
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ");
            // An item is linked to its expiry definition through its U_TORDENIA_EXDR value, which
            // must equal the definition's Code. Items without a definition produce no row.
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_EXDR");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "@TORDENIA_EXDE", "Code");
            // The item code is quoted with AsString and compared against the unqualified ItemCode
            // identifier.
            queryBuilder.Append(@"
 WHERE ", queryBuilder.AsIdentifier("ItemCode"), " = ", queryBuilder.AsString(itemCode));
            return queryBuilder.ToString();
        }

        #endregion

        #region TimeRegistrations

        /// <summary>
        /// This method returns DocEntry values of time registration headers with the given base
        /// type that have a Start, no Stop and no hours, meaning registrations still running. The
        /// item code, base entry and base line narrow the match only when supplied.
        /// </summary>
        public static string GetPartialTimeRegistration(string baseType, int? baseEntry, int? baseLine, string itemCode, DbTool dbTool)
        {
            var queryBuilder = dbTool.GetQueryBuilder();
            queryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRHE", "DocEntry");
            queryBuilder.Append(@"
 FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_TRHE"));
            queryBuilder.Append(@"
 LEFT JOIN ");
            // Both the item table and the resource table ORSC are left joined on the header's
            // ItemCode. The code may therefore name either an item or a resource, and a header
            // stays in the result even when neither matches.
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRHE", "ItemCode");
            queryBuilder.Append(@"
 LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("ORSC"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "ORSC", "ResCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRHE", "ItemCode");
            queryBuilder.Append(@"
 WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRHE", "BaseType");
            queryBuilder.Append(" = ", queryBuilder.AsString(baseType));
            queryBuilder.Append(@"
 AND ");
            // Start, Stop and Hours are written without a table prefix.
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("Start"));
            queryBuilder.Append(" IS NOT NULL ");
            queryBuilder.Append(@"
 AND ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("Stop"));
            queryBuilder.Append(" IS NULL ");
            // IFNULL makes a NULL Hours count the same as 0, so either one qualifies as not yet
            // booked.
            queryBuilder.AppendFormat("\r\n AND " + queryBuilder.IFNULL + "( {0}, 0 ) = 0 ", SqlCommandHelper.EscapeColumnName("Hours"));

            // The item code filter accepts a match on either the item table or the resource table.
            // Without it, headers are returned regardless of what their ItemCode refers to.
            if (!string.IsNullOrEmpty(itemCode))
            {
                queryBuilder.Append(@"
 AND (");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
                queryBuilder.Append(" = ", queryBuilder.AsString(itemCode));
                queryBuilder.Append(@"
 OR ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "ORSC", "ResCode");
                queryBuilder.Append(" = ", queryBuilder.AsString(itemCode));
                queryBuilder.Append(") ");
            }
            // A null base entry or base line adds no condition. The query then matches running
            // registrations across all documents or lines of the base type.
            if (baseEntry != null)
            {
                queryBuilder.Append(@"
 AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRHE", "BaseEntry");
                queryBuilder.Append(" = ", baseEntry.Value);
            }
            if (baseLine != null)
            {
                queryBuilder.Append(@"
 AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRHE", "BaseLine");
                queryBuilder.Append(" = ", baseLine.Value);
            }
            return queryBuilder.ToString();
        }

        /// <summary>
        /// This method sums, per item and warehouse of the given production order, the header hours
        /// not yet covered by detail rows, weighted by the number of operators.
        /// </summary>
        public static string GetTimeRegistrations(int productionOrderDocEntry, DbTool dbTool)
        {
            var queryBuilder = dbTool.GetQueryBuilder();
            queryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_TRHE", "ItemCode", "ItemCode");
            // The net hours are header Hours minus the detail hours summed per header, multiplied
            // by NumberOfOperators. For example, 8 header hours, 3 detail hours and 2 operators
            // give (8 - 3) * 2 = 10. A header without details counts its full hours, so 8 * 2 =
            // 16.
            queryBuilder.AppendFormat(", SUM(({0} - " + queryBuilder.IFNULL + "({1},0)) * {2}) AS {3} ",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_TRHE", "Hours"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_TRDT", "Hours"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_TRHE", "NumberOfOperators"),
                SqlCommandHelper.EscapeColumnName("Hours"));
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "OWHS", "WhsCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "OWHS", "U_TORDENIA_IMBP");
            queryBuilder.Append(@"
 FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_TRHE"));
            queryBuilder.Append(@"
 INNER JOIN ");
            // Headers are tied to production order lines by document entry and item code, and only
            // headers whose BaseType is the production order type are kept.
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("WOR1"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRHE", "BaseEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "DocEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRHE", "ItemCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "ItemCode");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRHE", "BaseType");
            queryBuilder.Append(" = ", queryBuilder.AsString(SboObjectTypes.ProductionOrder));
            queryBuilder.Append(@"
 INNER JOIN ");
            // The warehouse comes from the production order line, which supplies WhsCode and
            // U_TORDENIA_IMBP for grouping.
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OWHS"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "OWHS", "WhsCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "WOR1", "wareHouse");
            // The detail hours are summed per DocEntry in a derived table before joining. Joining
            // TORDENIA_TRDT rows directly would repeat each header row once per detail row and inflate
            // the outer SUM.
            queryBuilder.Append(@"
 LEFT JOIN (");
            // The derived table applies the same BaseType and BaseEntry restriction as the outer
            // query, so it sums detail hours only for this order's headers.
            queryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_TRDT", "DocEntry", "DocEntry");
            queryBuilder.AppendFormat(", SUM({0}) AS {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_TRDT", "Hours"), SqlCommandHelper.EscapeColumnName("Hours"));
            queryBuilder.Append(@"
 FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_TRDT"));
            queryBuilder.Append(@"
 INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_TRHE"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRHE", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRDT", "DocEntry");
            queryBuilder.Append(@"
 WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRHE", "BaseType");
            queryBuilder.Append(" = ", queryBuilder.AsString(SboObjectTypes.ProductionOrder));
            queryBuilder.Append(@"
 AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRHE", "BaseEntry");
            queryBuilder.Append(" = ", productionOrderDocEntry);
            queryBuilder.Append(" GROUP BY ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRDT", "DocEntry");
            // The derived table takes the alias TORDENIA_TRDT, so the outer TORDENIA_TRDT.Hours in the
            // SELECT refers to the per-header sum, not to a single detail row.
            queryBuilder.AppendFormat(") AS {0} ", SqlCommandHelper.EscapeTableName("TORDENIA_TRDT"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRHE", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRDT", "DocEntry");
            queryBuilder.Append(@"
 WHERE ");
            // The outer WHERE filters only on BaseEntry. The BaseType restriction is already
            // enforced in the WOR1 join condition.
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRHE", "BaseEntry");
            queryBuilder.Append(" = ", productionOrderDocEntry);
            queryBuilder.Append(@"
 GROUP BY ");
            // Every non-aggregated SELECT column appears in the GROUP BY, giving one row per item,
            // warehouse code and U_TORDENIA_IMBP value.
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_TRHE", "ItemCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "OWHS", "WhsCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "OWHS", "U_TORDENIA_IMBP");

            return queryBuilder.ToString();
        }

        /// <summary>
        /// The optional document entry is passed to the Collection&lt;int&gt; overload. It goes as
        /// null when absent and as a one-element collection otherwise, so that overload decides
        /// what null means.
        /// </summary>
        public static string GetMissingTimeRegistrationsForProduction(int? productionOrderDocEntry, DbTool dbTool)
        {
            Collection<int> productionOrderDocEntries = null;
            if (productionOrderDocEntry != null)
            {
                productionOrderDocEntries = new Collection<int>();
                productionOrderDocEntries.Add(productionOrderDocEntry.Value);
            }
            return GetMissingTimeRegistrationsForProduction(productionOrderDocEntries, dbTool);
        }

        #endregion
    }
}
