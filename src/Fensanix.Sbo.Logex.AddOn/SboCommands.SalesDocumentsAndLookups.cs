/*
 * Builds SQL command text for an SBO add-on and returns it as a string, for the caller to run
 * elsewhere. It covers pick lists, invoice headers, item price and tree details, event actions,
 * item master columns found on document lines, currencies, pick list types and serial numbers on
 * document lines. Some methods use a plain StringBuilder and others use the DbQueryBuilder
 * obtained from the given DbTool, which also supplies the WITH_NOLOCK text placed after the item
 * view. In both styles identifiers go through SqlCommandHelper's escape methods, and values go
 * through FormatAndEscapeColumnValue with the supplied culture. Two methods only compose others:
 * the three-table GetOITMColumnsFromDocument overload unions per-table queries, and the serial
 * number entry point picks the tables before delegating.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using LogExSboCommands = Fensanix.Sbo.Logex.Data.SboCommands;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.AddOn
{
	/// <summary>
	/// Command cretor class.
	/// </summary>
	public static partial class SboCommands
	{
		/// <summary>
		/// Returns the pick lists present in TORDENIA_PLHE table using the given data filters.
		/// </summary>
		/// <param name="allowedStates">Allowed pick list processing states.</param>
		/// <param name="allowedSources">Allowed sources of the pick lists.</param>
		/// <returns>Command to get all of the allowed status pick lists.</returns>
		internal static string GetPickLists(IList<TordeniaPickListStatus> allowedStates, IList<string> allowedSources, CultureInfo cultureInfo)
		{
			// The INNER JOINs give one row per matching open line of a header, so DISTINCT
			// collapses them back to one row per pick list. For example, a header with three open
			// lines that match proposal lines yields three joined rows but returns one.
			StringBuilder stringBuilder = new StringBuilder();

			stringBuilder.AppendFormat("SELECT DISTINCT {0}", SqlCommandHelper.EscapeTableColumnName(TORDENIA_PLHE.TableName, TORDENIA_PLHE.DocEntry));
			stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TORDENIA_PLHE.TableName, TORDENIA_PLHE.CardCode));
			stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TORDENIA_PLHE.TableName, TORDENIA_PLHE.CardName));
			stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TORDENIA_PLHE.TableName, TORDENIA_PLHE.ShipToAddress));
			stringBuilder.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName(TORDENIA_PLHE.TableName));
			stringBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName(TORDENIA_PLLI.TableName));
			stringBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TORDENIA_PLLI.TableName, TORDENIA_PLLI.DocEntry), SqlCommandHelper.EscapeTableColumnName(TORDENIA_PLHE.TableName, TORDENIA_PLHE.DocEntry));
			// Only lines with LineStatus 'O' take part. Because the join is INNER, a header whose
			// lines are all closed drops out of the result entirely.
			stringBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TORDENIA_PLLI.TableName, TORDENIA_PLLI.LineStatus), SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));
			stringBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName(TORDENIA_PLPL.TableName));
			stringBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TORDENIA_PLPL.TableName, TORDENIA_PLPL.DocEntry), SqlCommandHelper.EscapeTableColumnName(TORDENIA_PLLI.TableName, TORDENIA_PLLI.BaseEntry));
			// The literal "TORDENIA_PLPH" is compared with the line's base type, so only lines created
			// from TORDENIA_PLPH are linked to proposal lines. The allowedSources filter on
			// TORDENIA_PLPL.BaseType therefore applies only to those lines.
			stringBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLPH", cultureInfo), SqlCommandHelper.EscapeTableColumnName(TORDENIA_PLLI.TableName, TORDENIA_PLLI.BaseType));
			stringBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TORDENIA_PLPL.TableName, TORDENIA_PLPL.LineNum), SqlCommandHelper.EscapeTableColumnName(TORDENIA_PLLI.TableName, TORDENIA_PLLI.BaseLine));
			// whereOrderBy holds the text to place before the next piece: " WHERE " before the
			// first filter, then "" and ", " between IN values, then " AND " before a further
			// filter. With states {A, B} and sources {X}, the text reads WHERE status IN ( a, b )
			// AND BaseType IN ( X ).
			string whereOrderBy = "\r\n WHERE ";
			// A null list means no status filter. When both lists are null, no WHERE clause is
			// written and every joined pick list is returned.
			if (allowedStates != null)
			{
				stringBuilder.Append(whereOrderBy);
				// Each enum state is turned into its stored column value by the convertor before
				// escaping, so the comparison uses that stored value, not the enum name.
				TordeniaPickListStatusConvertor pickListWrapper = new TordeniaPickListStatusConvertor();
				stringBuilder.AppendFormat("{0} IN ( ", SqlCommandHelper.EscapeTableColumnName(TORDENIA_PLHE.TableName, TORDENIA_PLHE.PickListStatus));
				whereOrderBy = "";
				foreach (TordeniaPickListStatus x in allowedStates)
				{
					stringBuilder.Append(whereOrderBy);
					whereOrderBy = ", ";
					stringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListWrapper.ConvertBOPropertyToColumn(x), cultureInfo));
				}
				stringBuilder.Append(" )");
				whereOrderBy = "\r\n AND ";
			}
			// If allowedStates was null, whereOrderBy still holds " WHERE ", so the source filter
			// opens the clause itself. Otherwise it is joined to the status filter with AND.
			if (allowedSources != null)
			{
				stringBuilder.Append(whereOrderBy);
				stringBuilder.AppendFormat("{0} IN ( ", SqlCommandHelper.EscapeTableColumnName(TORDENIA_PLPL.TableName, TORDENIA_PLPL.BaseType));
				whereOrderBy = "";
				foreach (string sourceType in allowedSources)
				{
					stringBuilder.Append(whereOrderBy);
					whereOrderBy = ", ";
					stringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(sourceType, cultureInfo));
				}
				stringBuilder.Append(" )");
				whereOrderBy = "\r\n AND ";
			}
			// ORDER BY follows the last clause after a single space, and rows come back in
			// ascending DocEntry order.
			stringBuilder.AppendFormat(" ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName(TORDENIA_PLHE.TableName, TORDENIA_PLHE.DocEntry));

			return stringBuilder.ToString();
		}

		/// <summary>
		/// Selects header fields of OINV for the given entries. With docEntries null, no WHERE
		/// clause is written and every invoice row is returned.
		/// </summary>
		internal static string GetSalesInvoiceHeaders(IList<int> docEntries, CultureInfo cultureInfo)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("OINV", "DocEntry"));
			stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OINV", "DocNum"));
			stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OINV", "DocDate"));
			stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OINV", "CardCode"));
			stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OINV", "CardName"));
			stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OINV", "Address2"));
			stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OINV", "DocTotal"));
			stringBuilder.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("OINV"));
			if (docEntries != null)
			{
				stringBuilder.AppendFormat("\r\n WHERE {0} IN ( ", SqlCommandHelper.EscapeTableColumnName("OINV", "DocEntry"));
				// The separator is empty before the first value and ", " after it. Entries 12 and
				// 15 therefore give two formatted values with one comma between them inside the IN
				// list.
				string seperator = String.Empty;
				foreach (int orderId in docEntries)
				{
					stringBuilder.Append(seperator);
					seperator = ", ";
					stringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(orderId, cultureInfo));
				}
				stringBuilder.Append(" )");
			}

			return stringBuilder.ToString();
		}

		/// <summary>
		/// Returns item rows for one item code. Because of the price list join this can be several
		/// rows: with three visible price lists the item columns repeat on three rows, and with
		/// none the single row has null price columns. Weight unit display text and product tree
		/// quantity are added through LEFT JOINs, so a missing unit or tree does not remove the
		/// item.
		/// </summary>
		internal static string GetItemInfoForSalesDocLineDetail(string itemCode, CultureInfo cultureInfo, DbTool dbTool)
		{
			DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
			queryBuilder.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
			queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ITM1", "PriceList"));
			queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ITM1", "Price"));
			queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ITM1", "Currency"));
			queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPLN", "ListName"));
			queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPLN", "U_TORDENIA_SALDOC_DEF"));
			queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPLN", "U_TORDENIA_VALIDFROM_UDF"));
			queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPLN", "U_TORDENIA_VALIDTILL_UDF"));
			queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OWGT", "UnitDisply"));
			queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITT", "Qauntity"));
			queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_AMBS"));
			queryBuilder.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
			// The builder's WITH_NOLOCK text is appended straight after the view name, so it
			// attaches to that table reference only and not to the joined tables.
			queryBuilder.Append(queryBuilder.WITH_NOLOCK);
			// The parentheses group ITM1 with its INNER JOIN to OPLN, so the visibility filter
			// U_TORDENIA_SALDOC_VIS = 'Y' removes only price rows. The item row is kept even when every
			// price list is hidden.
			queryBuilder.AppendFormat("\r\n LEFT JOIN ( {0}", SqlCommandHelper.EscapeTableName("ITM1"));
			queryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OPLN"));
			queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPLN", "ListNum"), SqlCommandHelper.EscapeTableColumnName("ITM1", "PriceList"));
			queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPLN", "U_TORDENIA_SALDOC_VIS"), SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));
			queryBuilder.AppendFormat(" ) ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ITM1", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
			queryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("OWGT"));
			// The weight unit is looked up through the item's SWght1Unit. The LEFT JOIN keeps the
			// row with a null UnitDisply when no OWGT row matches.
			queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWGT", "UnitCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "SWght1Unit"));
			queryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("OITT"));
			queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OITT", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
			// Only product trees of type 'A' or 'S' are joined. Any other tree type leaves
			// Qauntity null rather than removing the item.
			queryBuilder.AppendFormat(" AND {0} IN ( {1}, {2} )", SqlCommandHelper.EscapeTableColumnName("OITT", "TreeType"), SqlCommandHelper.FormatAndEscapeColumnValue("A", cultureInfo), SqlCommandHelper.FormatAndEscapeColumnValue("S", cultureInfo));
			// The filter fixes a single item code, so the number of rows depends only on how many
			// visible price rows that item has.
			queryBuilder.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));
			return queryBuilder.ToString();
		}

		/// <summary>
		/// Gets event actions
		/// </summary>
		/// <param name="objectType">filter on objectType</param>
		/// <returns>command text</returns>
		internal static string GetEventActions(string objectType, CultureInfo cultureInfo)
		{
			// Returns the U_TORDENIA_CLMN and U_TORDENIA_TBLN values of every @TORDENIA_EVAC row
			// whose U_TORDENIA_OBJT equals objectType. An object type with no rows gives an empty
			// result.
			StringBuilder stringBuilder = new StringBuilder();
			
			stringBuilder.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_EVAC", "U_TORDENIA_CLMN"));
			stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_EVAC", "U_TORDENIA_TBLN"));
			stringBuilder.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("@TORDENIA_EVAC"));
			stringBuilder.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_EVAC", "U_TORDENIA_OBJT"), SqlCommandHelper.FormatAndEscapeColumnValue(objectType, cultureInfo));

			return stringBuilder.ToString();
		}

		internal static string GetOITMColumnsFromDocument(string objectType, int docEntry, Collection<string> oitmColumnNames, CultureInfo cultureInfo, DbTool dbTool)
		{
			// Joins three single-table queries, for RDR1, INV1 and QUT1. They share one column
			// list, which the UNION needs. UNION, not UNION ALL, also drops rows repeated across
			// the three parts. A part adds rows only where its table holds lines with the given
			// ObjType and DocEntry.
			StringBuilder stringBuilder = new StringBuilder();

			// Each part starts with a space (" SELECT DISTINCT"), and the parts are joined with "
			// UNION ", so no tokens run together.
			stringBuilder.Append(GetOITMColumnsFromDocument(objectType, docEntry, oitmColumnNames, "RDR1", cultureInfo, dbTool));
			stringBuilder.Append(" UNION ");
			stringBuilder.Append(GetOITMColumnsFromDocument(objectType, docEntry, oitmColumnNames, "INV1", cultureInfo, dbTool));
			stringBuilder.Append(" UNION ");
			stringBuilder.Append(GetOITMColumnsFromDocument(objectType, docEntry, oitmColumnNames, "QUT1", cultureInfo, dbTool));

			return stringBuilder.ToString();
		}

		/// <summary>
		/// Configures the query in a line with document information to get additional item master UDF fields 
		/// </summary>
        /// <param name="tableNameDocumentLine">Document line table name.</param>
		/// <param name="objectType">Object type.</param>
		/// <param name="docEntry">document entry</param>
		/// <param name="oitmColumnNames">column names</param>
		/// <param name="cultureInfo">culture info</param>
		/// <param name="dbTool">database wraper object</param>
		/// <returns>Command to get results of a specific query.</returns>
		internal static string GetOITMColumnsFromDocument(string objectType, int docEntry, Collection<string> oitmColumnNames, string tableNameDocumentLine, CultureInfo cultureInfo, DbTool dbTool)
		{
			DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
			string seperator = String.Empty;

			// DISTINCT collapses repeated items. A document with the same item on two lines yields
			// one row of item master values.
			queryBuilder.Append(" SELECT DISTINCT ");
			// The separator is empty for the first column and "," for the rest. With columns A and
			// B, the text lists A alone and then ", B", each qualified by the item view.
			foreach(string columnName in oitmColumnNames)
			{
				queryBuilder.AppendFormat(" {0} {1}", seperator, SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", columnName));
				seperator = ",";
			}

			queryBuilder.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
			queryBuilder.Append(queryBuilder.WITH_NOLOCK);
			queryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName(tableNameDocumentLine));
			queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(tableNameDocumentLine, "ItemCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
			// Both ObjType and DocEntry must match. A line table whose lines carry a different
			// ObjType returns nothing for this part even when DocEntry matches.
			queryBuilder.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(tableNameDocumentLine, "ObjType"), SqlCommandHelper.FormatAndEscapeColumnValue(objectType, cultureInfo));
			queryBuilder.AppendFormat("\r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(tableNameDocumentLine, "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureInfo));


			return queryBuilder.ToString();
		}

		/// <summary>
		/// Get product tree quantities.
		/// </summary>
		internal static string GetProductTreeQuantities(string itemCode, CultureInfo dbCulture, DbTool dbTool)
		{
			// Returns one row per component of the tree whose header code is itemCode. The
			// header's Qauntity is aliased to OITT_Qauntity so it appears under a table-prefixed
			// name beside each component's Quantity.
			DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
			queryBuilder.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias("OITT", "Qauntity", "OITT_Qauntity"));
			queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ITT1", "Code"));
			queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ITT1", "Quantity"));
			queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOMD"));
			queryBuilder.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("OITT"));
			queryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("ITT1"));
			// Components are linked to their tree through ITT1.Father, which must equal the header
			// code.
			queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ITT1", "Father"), SqlCommandHelper.EscapeTableColumnName("OITT", "Code"));
			// The INNER JOIN to the item view keeps only components that appear in
			// TORDENIA_OITM_MANAGED_BY_TORDENIA and adds each component's U_TORDENIA_UOMD.
			queryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
			queryBuilder.Append(queryBuilder.WITH_NOLOCK);
			queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("ITT1", "Code"));
			// An item with no tree header, or with no components found in the item view, gives an
			// empty result.
			queryBuilder.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OITT", "Code"), SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCulture));
			return queryBuilder.ToString();
		}

		public static string GetAllLocationsForMoveOrders(string tordeniaFromWarehouseCode, bool? onlyDock, string tordeniaToWarehouseCode, DbTool dbTool)
		{
			// Passes its three arguments to the Data-layer method, with null as the fourth
			// argument, and returns that method's string unchanged.
			return LogExSboCommands.GetAllLocationsForMoveOrders(tordeniaFromWarehouseCode, onlyDock, tordeniaToWarehouseCode, null, dbTool);
		}

		public static string GetAllPickListTypesForSales(DbTool dbTool)
		{
			// The display name falls back to the code when Name is null. Only types whose
			// U_TORDENIA_PROD is 'N' are listed, and they are sorted by that display name.
			return dbTool.GetQueryBuilder(false)
                .Select.EscTableColumnName("@TORDENIA_PLTY", "Code").CRLF.Comma.If_Null.Append("( ")
                       .EscTableColumnName("@TORDENIA_PLTY", "Name").Comma.EscTableColumnName("@TORDENIA_PLTY", "Code").Append(")").As.EscColumnName("Name")
                .CRLF.From.EscTableName("@TORDENIA_PLTY")
                .CRLF.Where.EscTableColumnName("@TORDENIA_PLTY", "U_TORDENIA_PROD").Eq.AppendConstantValues("N")
                .CRLF.OrderBy.EscColumnName("Name")
                .ToString();
		}

		public static string GetAllCurrencies(CultureInfo dbCulture, DbTool dbTool)
		{
			// Lists every OCRN currency code and name, sorted by code. There is no WHERE clause,
			// and the column names are unqualified because only one table is read.
			DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            queryBuilder
                .Select.EscColumnName("CurrCode").Comma.EscColumnName("CurrName")
                .From.EscTableName("OCRN")
                .OrderBy.EscColumnName("CurrCode");
            return queryBuilder.ToString();
		}

		/// <summary>
        /// Gets all picklist types in the TORDENIA_PLTY table that is allowed in production.
		/// </summary>
        /// <param name="dbCulture">The current database culture.</param>
		/// <returns>Command to get all picklist types in the TORDENIA_PLTY table that is allowed in production.</returns>
        public static string GetAllPickListTypesForProduction(CultureInfo dbCulture)
        {
            // This is the counterpart of the sales list and filters U_TORDENIA_PROD on 'Y' instead
            // of 'N'. A type marked 'Y' is listed here, one marked 'N' is listed for sales, and
            // any other value appears in neither list. The raw Name is selected and sorted on,
            // with no fallback to Code.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"));
            stringBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Name"));
            stringBuilder.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
            stringBuilder.AppendFormat("\r\n WHERE {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "U_TORDENIA_PROD"), SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCulture));
            stringBuilder.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Name"));

            return stringBuilder.ToString();
        }
        #region Serial Numbers

        /// <summary>
        /// Get the query which select the serial and batch number for documents. (for production purposes reason we have to get the serial or batch number which is code filtered.)
        /// </summary>
        /// <param name="docEntry">Document entry.</param>
        /// <param name="objType">Object type.</param>
        /// <param name="cultureDatabase">Culture database</param>
        /// <param name="dbTool">Database tool.</param>
        /// <returns>Query.</returns>
        internal static string GetQueryGetSerialNumbersLinkedToDocuments(int docEntry, string objType, CultureInfo cultureDatabase, DbTool dbTool)
        {
            // objType arrives as text and must parse as an int. Non-numeric text such as "abc"
            // returns null instead of a query, so callers must handle null. Every numeric value,
            // SalesDelivery or otherwise, selects ODLN and DLN1.
            int objectType;
            string documentTableName;
            string documentLineTableName;
            if (int.TryParse(objType, out objectType))
            {
                switch (objectType)
                {
                    case (int)SboObjectType.SalesDelivery:
                        documentTableName = "ODLN";
                        documentLineTableName = "DLN1";
                        break;
                    default:
                        documentTableName = "ODLN";
                        documentLineTableName = "DLN1";
                        break;
                }
                return GetQueryGetSAPDocumentLinesWithSerialNumbers(docEntry, documentTableName, documentLineTableName, cultureDatabase, dbTool);
            }
            return null;
        }

        /// <summary>
        /// Configures the query in a line with document information to get additional Serial Number UDF fields 
        /// </summary>
        /// <param name="docEntry">Document entry.</param>
        /// <param name="documentTableName">Document table of the database</param>
        /// <param name="documentLineTableName">Document line table name.</param>
        /// <param name="cultureDatabase">Culture di database.</param>
        /// <param name="dbTool">Database tool.</param>
        /// <returns>Query.</returns>
        internal static string GetQueryGetSAPDocumentLinesWithSerialNumbers(int docEntry, string documentTableName, string documentLineTableName, CultureInfo cultureDatabase, DbTool dbTool)
        {
            // Returns one row per document line per linked serial. For example, a line with three
            // serial links gives three rows, while a line with no links still gives one row with
            // null InternalKey, SerialKey and SerialNumber, because both serial joins are LEFT.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            queryBuilder.Append("SELECT ");
            // Every column gets a fixed alias such as ItemDescription or BatchNumber, so the
            // result names do not depend on which line table is passed in. Batch numbers and
            // best-before dates come from line fields, not from the serial tables.
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, documentLineTableName, "Quantity", "Quantity");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, documentLineTableName, "ItemCode", "ItemCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, documentLineTableName, "Dscription", "ItemDescription");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, TORDENIA_SELD.TableName, TORDENIA_SELD.InternalKey, "InternalKey");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, TORDENIA_SELD.TableName, TORDENIA_SELD.SerialKey, "SerialKey");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, TORDENIA_SENU.TableName, TORDENIA_SENU.SerialNumber, "SerialNumber");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, documentLineTableName, "U_TORDENIA_BATC", "BatchNumber");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, documentLineTableName, "U_TORDENIA_BAT2", "InternalBatchNumber");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, documentLineTableName, "U_TORDENIA_BBDT", "BestBeforeDate");

            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName(documentLineTableName));

            // The header table is joined on DocEntry. No header columns are selected, and the
            // INNER JOIN keeps only lines that have a matching header.
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName(documentTableName));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, documentTableName, "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, documentLineTableName, "DocEntry");

            // The INNER JOIN to the item view drops lines whose item is not in
            // TORDENIA_OITM_MANAGED_BY_TORDENIA. It also supplies the serial flags tested in the WHERE
            // clause.
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, documentLineTableName, "ItemCode");

            // Serial links are matched on the line's DocEntry, LineNum and ObjType together. A
            // link for another document type with the same entry and line numbers therefore does
            // not attach.
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName(TORDENIA_SELD.TableName));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, TORDENIA_SELD.TableName, TORDENIA_SELD.BaseEntry);
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, documentLineTableName, "DocEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, TORDENIA_SELD.TableName, TORDENIA_SELD.BaseLine);
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, documentLineTableName, "LineNum");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, TORDENIA_SELD.TableName, TORDENIA_SELD.BaseType);
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, documentLineTableName, "ObjType");

            // The serial master row is reached through the link's SerialKey. A link without a
            // matching serial row still returns its row, with SerialNumber null.
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName(TORDENIA_SENU.TableName));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, TORDENIA_SELD.TableName, TORDENIA_SELD.SerialKey);
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, TORDENIA_SENU.TableName, TORDENIA_SENU.InternalKey);

            // Only the line's DocEntry is filtered. The document type is fixed by the choice of
            // line table and the ObjType condition of the serial link join.
            queryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, documentLineTableName, "DocEntry");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureDatabase));
            // The parentheses keep the OR inside one condition. Without them, any serial-managed
            // item from any document would pass the DocEntry filter. Lines are kept when either
            // U_TORDENIA_HSER or ManSerNum is 'Y'.
            queryBuilder.Append(" AND (");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_HSER");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));
            queryBuilder.Append(" OR ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ManSerNum");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));
            queryBuilder.Append(" )");

            return queryBuilder.ToString();
        }
        #endregion
    }
}
