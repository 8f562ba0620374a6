/*
 * Builds SQL text for a warehouse picking workflow: a select of open warehouse transfer request
 * lines that still have unlocked quantity, delete and insert statements for the TORDENIA_CDLP
 * table of disallowed picking locations, and a distinct lookup of zone types for items. Each
 * method asks the DbTool for a new query builder, appends escaped table and column names, literal
 * values and dialect tokens, and returns the finished string without running it. The transfer line
 * query also calls shared helpers of this class for its select list, quantity expression, frozen
 * item filter and allocated batch join; they all use the alias "BATCH", so the alias passed to
 * each must stay the same.
 */
namespace Fensanix.Sbo.Logex.Data
{
	using System;
	using System.Data.SqlClient;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Collections.Concurrent;
	using System.Globalization;
	using System.Linq;
	using Fensanix.Foundation.Data;
	using Fensanix.Foundation.Data.SqlClient;
	using Fensanix.Foundation;
	using Fensanix.Foundation.Data.DbClient;
	using Fensanix.Foundation.Data.Sbo.DataObjects;
	
	public static partial class SboCommands
	{
	
		#region Methods
	
		/// <summary>
		/// returns a query string for the GetSelectedWhsTransferLinesForWhsTransferDocEntries query
		/// </summary>        
		/// <param name="lineNumbers">Line numbers.</param>
		/// <param name="baseDocumentOrderBy">Base document order by.</param>
		/// <returns>query string</returns>
		public static string GetQueryGetSelectedWhsTransferLinesForWhsTransferDocEntries( Collection<int> whsTransferRequestDocEntries, List<DocumentLineRef> lineNumbers, Fensanix.Sbo.Logex.Data.SearchParams.BaseDocumentOrderBy baseDocumentOrderBy, string sboWarehouseCode, Fensanix.Foundation.Data.DbClient.DbTool dbTool)	
		{
			// The builder comes from dbTool, so dialect-specific pieces used below, such as
			// IFNULL, WITH_NOLOCK and AsString, follow the connection's database type.
			var queryBuilder = dbTool.GetQueryBuilder(false);
	
			// The select list is written with the alias "BATCH", which must match the alias given
			// to the allocated batch join and the quantity helper further down, since its columns
			// refer to that join.
			GetSelectPartForTordeniaWhsTransferRequestLinesWithNotLockedQuantityView( queryBuilder, "BATCH" );
	
			queryBuilder.Append( @"
 FROM " );
			// Transfer request lines (WTQ1) are the driving table; each is joined to its header
			// (OWTQ) by DocEntry and to its warehouse (OWHS) by WhsCode.
			queryBuilder.Append( SqlCommandHelper.EscapeTableName( @"WTQ1" ) );
			queryBuilder.Append( @"
 INNER JOIN " );
			queryBuilder.Append( SqlCommandHelper.EscapeTableName( @"OWTQ" ) );
			queryBuilder.Append( @" ON " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"WTQ1", @"DocEntry" );
			queryBuilder.Append( @" = " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"OWTQ", @"DocEntry" );
			queryBuilder.Append( @"
 INNER JOIN " );
			queryBuilder.Append( SqlCommandHelper.EscapeTableName( @"OWHS" ) );
			queryBuilder.Append( @" ON " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"WTQ1", @"WhsCode" );
			queryBuilder.Append( @" = " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"OWHS", @"WhsCode" );
			queryBuilder.Append( @"
 INNER JOIN " );
			// This inner join drops every line whose item has no row in
			// TORDENIA_OITM_MANAGED_BY_TORDENIA, and reads that table with the builder's no-lock
			// hint.
			queryBuilder.Append( SqlCommandHelper.EscapeTableName( @"TORDENIA_OITM_MANAGED_BY_TORDENIA" ) );
			queryBuilder.Append( queryBuilder.WITH_NOLOCK );
			queryBuilder.Append( @" ON " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"WTQ1", @"ItemCode" );
			queryBuilder.Append( @" = " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"TORDENIA_OITM_MANAGED_BY_TORDENIA", @"ItemCode" );
			// The frozen item filter is appended with the "AND" connector straight after this
			// join's ON condition and before the next join, so its text becomes part of that ON
			// clause.
			GetFrozenItemFilterSQLWherePart(queryBuilder,
			"AND"
			);
			// A left join, so lines whose header CardCode has no matching business partner still
			// appear.
			queryBuilder.Append( @"
 LEFT JOIN " );
			queryBuilder.Append( SqlCommandHelper.EscapeTableName( @"OCRD" ) );
			queryBuilder.Append( @" ON " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"OWTQ", @"CardCode" );
			queryBuilder.Append( @" = " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"OCRD", @"CardCode" );
			// The allocated batch join is created by the helper under the alias "BATCH" with WTQ1
			// as the line table; its ON condition is written by the three lines that follow.
			queryBuilder.Append( GetAllocatedBatchJoinSelectPart(
			"BATCH", default(int?), null,
			"WTQ1",
			dbTool.CultureInfo
			 ) );
			// A batch row belongs to a line only when the allocation entry, line number and object
			// type all match, which ties the batch to one specific transfer line.
			queryBuilder.AppendFormat( @"
 ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName( @"BATCH", "AllocatEnt" ), SqlCommandHelper.EscapeTableColumnName( @"WTQ1", "DocEntry" ) );
			queryBuilder.AppendFormat( @" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName( @"BATCH", "AllocateLn" ), SqlCommandHelper.EscapeTableColumnName( @"WTQ1", "LineNum" ) );
			queryBuilder.AppendFormat( @" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName( @"BATCH", "AllocateTp" ), SqlCommandHelper.EscapeTableColumnName( @"WTQ1", "ObjType" ) );
			queryBuilder.Append( @"
 LEFT JOIN " );
			// TORDENIA_DOLL rows are matched on the line's document, line number and header object
			// type, and also on the batch number, as built below.
			queryBuilder.Append( SqlCommandHelper.EscapeTableName( @"TORDENIA_DOLL" ) );
			queryBuilder.Append( @" ON " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"TORDENIA_DOLL", @"DocEntry" );
			queryBuilder.Append( @" = " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"WTQ1", @"DocEntry" );
			queryBuilder.Append( @" AND " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"TORDENIA_DOLL", @"LineNum" );
			queryBuilder.Append( @" = " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"WTQ1", @"LineNum" );
			queryBuilder.Append( @" AND " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"TORDENIA_DOLL", @"ObjType" );
			queryBuilder.Append( @" = " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"OWTQ", @"ObjType" );
			// The batch match reads IFNULL(DOLL.BatchNum, IFNULL(BATCH.DistNumber,'')) =
			// IFNULL(BATCH.DistNumber,''); for example a null BatchNum against batch 'B1' gives
			// 'B1' = 'B1' and matches, 'B2' against 'B1' does not, and null against no batch gives
			// '' = '' and matches.
			queryBuilder.Append( @" AND "
		 + queryBuilder.IFNULL + @"(" );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"TORDENIA_DOLL", @"BatchNum" );
			queryBuilder.Append( @" , "
		   + queryBuilder.IFNULL + @"(" );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"BATCH", @"DistNumber" );
			queryBuilder.Append( @",'') ) = "
		  + queryBuilder.IFNULL + @"( " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"BATCH", @"DistNumber" );
			queryBuilder.Append( @",'') " );
			queryBuilder.AppendFormat( @"
 LEFT JOIN {0}", SqlCommandHelper.EscapeTableName( @"@TORDENIA_PLTY" ) );
			// The pallet type comes from the header's U_TORDENIA_PLTY; NULLIF turns an empty
			// string into NULL, so both '' and NULL fall back to the code 'S'.
			queryBuilder.AppendFormat( @" ON {0} = " + queryBuilder.IFNULL + @"( NULLIF( {1}, '' ), {2} )", SqlCommandHelper.EscapeTableColumnName( "@TORDENIA_PLTY", "Code" ), SqlCommandHelper.EscapeTableColumnName( "OWTQ", "U_TORDENIA_PLTY" ), queryBuilder.AsString( "S" ) );
			queryBuilder.Append( @"
 LEFT JOIN " );
			// A left join to the shipping type on the line's TrnsCode, so lines without a shipping
			// type are kept.
			queryBuilder.Append( SqlCommandHelper.EscapeTableName( @"OSHP" ) );
			queryBuilder.Append( @" ON " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"OSHP", @"TrnspCode" );
			queryBuilder.Append( @" = " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"WTQ1", @"TrnsCode" );
			queryBuilder.Append( @"
 WHERE ( " );
			// Only rows with InvntItem equal to 'Y' are returned.
			queryBuilder.Append( SqlCommandHelper.EscapeColumnName( @"InvntItem" ) );
			queryBuilder.Append( @" = " + queryBuilder.AsString("Y") );
			queryBuilder.Append( @" ) " );
			// The source warehouse filter is added only when a code is given; null or empty leaves
			// lines from every source warehouse.
			if ( !String.IsNullOrEmpty( sboWarehouseCode ) ) {
			queryBuilder.Append( @" AND " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"WTQ1", @"FromWhsCod" );
			queryBuilder.Append( @" = " + queryBuilder.AsString(sboWarehouseCode));
			}
			queryBuilder.Append( @"  AND ( " );
			// The not-locked quantity from the shared helper must be above zero, so lines whose
			// whole quantity is already locked are left out.
			GetQuantityPartForTordeniaWhsTransferRequestLinesWithNotLockedQuantityView( queryBuilder, "BATCH" );
			queryBuilder.Append( @" ) > 0  AND ( " );
			// Both the line and its header must have status 'O'.
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"WTQ1", @"LineStatus" );
			queryBuilder.Append( @" = " + queryBuilder.AsString('O') );
			queryBuilder.Append( @" ) AND ( " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"OWTQ", @"DocStatus" );
			queryBuilder.Append( @" = " + queryBuilder.AsString('O') );
			queryBuilder.Append( @" ) AND ( " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"OWTQ", @"DocEntry" );
					queryBuilder.Append( @" IN (" );
			
			// The delimiter is empty for the first entry and ", " afterwards, so entries 5, 8 and
			// 9 give "IN (5, 8, 9 )"; the integers are appended as they are.
			var delimiter = "";
			foreach ( var item in whsTransferRequestDocEntries ) {
				queryBuilder.Append( delimiter, item );
				delimiter = ", ";
			}
			queryBuilder.Append( @" )");
			
			queryBuilder.Append( @" ) " );
			// With an empty lineNumbers list no line filter is added and every matching line of
			// the listed documents qualifies; otherwise only the listed (DocEntry, LineNum) pairs
			// qualify.
			if( lineNumbers.Count > 0 )
			{
				queryBuilder.Append( @" AND (" );
			// Each pair becomes one parenthesised condition; for (10,0) and (10,2) the result is
			// "((WTQ1.DocEntry = 10 AND WTQ1.LineNum = 0) OR (WTQ1.DocEntry = 10 AND WTQ1.LineNum
			// = 2))".
			for( int j = 0; j < lineNumbers.Count; j++ ) {
				queryBuilder.Append( @"( " );
				SqlCommandHelper.AddTableColumnName( queryBuilder, @"WTQ1", @"DocEntry" );
				queryBuilder.Append( @" = " );
				queryBuilder.Append(  lineNumbers[j].DocEntry );
				queryBuilder.Append( @" AND " );
				SqlCommandHelper.AddTableColumnName( queryBuilder, @"WTQ1", @"LineNum" );
				queryBuilder.Append( @" = " );
				queryBuilder.Append(  lineNumbers[j].LineNum );
				queryBuilder.Append( @")" );
				// OR is written between pairs only, never after the last one.
				if( j < lineNumbers.Count - 1 )
				{
					queryBuilder.Append( @" OR " );
				}
			}
			queryBuilder.Append( @")" );
			}
 
			// Rows are always sorted by line warehouse first; the three branches below add the
			// same grouping by customer, ship-to, shipping type and pallet and item types, and
			// differ only in the date column, and any other enum value leaves the sort at WhsCode
			// alone.
			queryBuilder.Append( @" ORDER BY " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"WTQ1", @"WhsCode" );
			// DocDueDate mode sorts by the header due date after the grouping columns and before
			// the document number.
			if (baseDocumentOrderBy == Fensanix.Sbo.Logex.Data.SearchParams.BaseDocumentOrderBy.DocDueDate) {
			queryBuilder.Append( @", " );
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"OWTQ", @"CardCode");
			queryBuilder.Append( @", " );
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"WTQ1", @"ShipToDesc");
			queryBuilder.Append(@", ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"WTQ1", @"TrnsCode");
			// IFNULL maps null type codes to '', so rows without a value sort together with rows
			// that hold an empty string.
			queryBuilder.AppendFormat(@", " + queryBuilder.IFNULL + @"({0},'')",
			SqlCommandHelper.EscapeTableColumnName("OWTQ", "U_TORDENIA_PLTY")); 
			queryBuilder.AppendFormat(@", " + queryBuilder.IFNULL + "({0},'')",
			SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY")); 
			queryBuilder.AppendFormat(@", " + queryBuilder.IFNULL + "({0},'')",
			SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2")); 
			queryBuilder.Append(@", ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"OWTQ", @"DocDueDate");
			queryBuilder.Append(@", ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"OWTQ", @"DocEntry");
			queryBuilder.Append(@", ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"WTQ1", @"U_TORDENIA_SPNR");
			// Within one document the U_TORDENIA_SPNR value and the batch number are sorted descending,
			// and the line number breaks the final tie so the order is stable.
			queryBuilder.Append(@" DESC ,");
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"BATCH", @"DistNumber");
			queryBuilder.Append(@" DESC ,");
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"WTQ1", @"LineNum");
			}
			// DocEntry mode uses the same grouping as above but no date, so documents follow
			// straight after the type columns.
			if(baseDocumentOrderBy == Fensanix.Sbo.Logex.Data.SearchParams.BaseDocumentOrderBy.DocEntry)
			{
			queryBuilder.Append( @", " );
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"OWTQ", @"CardCode");
			queryBuilder.Append( @", " );
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"WTQ1", @"ShipToDesc");
			queryBuilder.Append(@", ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"WTQ1", @"TrnsCode");
			queryBuilder.AppendFormat(@", " + queryBuilder.IFNULL + @"({0},'')",
			SqlCommandHelper.EscapeTableColumnName("OWTQ", "U_TORDENIA_PLTY")); 
			queryBuilder.AppendFormat(@", " + queryBuilder.IFNULL + "({0},'')",
			SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY")); 
			queryBuilder.AppendFormat(@", " + queryBuilder.IFNULL + "({0},'')",
			SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2")); 
			queryBuilder.Append(@", ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"OWTQ", @"DocEntry");
			queryBuilder.Append(@", ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"WTQ1", @"U_TORDENIA_SPNR");
			queryBuilder.Append(@" DESC ,");
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"BATCH", @"DistNumber");
			queryBuilder.Append(@" DESC ,");
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"WTQ1", @"LineNum");	
			}
			// LineDeliveryDate_DocEntry mode puts the line's ShipDate in the date position instead
			// of the header due date.
			if(baseDocumentOrderBy == Fensanix.Sbo.Logex.Data.SearchParams.BaseDocumentOrderBy.LineDeliveryDate_DocEntry)
			{
			queryBuilder.Append( @", " );
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"OWTQ", @"CardCode");
			queryBuilder.Append( @", " );
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"WTQ1", @"ShipToDesc");
			queryBuilder.Append(@", ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"WTQ1", @"TrnsCode");
			queryBuilder.AppendFormat(@", " + queryBuilder.IFNULL + @"({0},'')",
			SqlCommandHelper.EscapeTableColumnName("OWTQ", "U_TORDENIA_PLTY")); 
			queryBuilder.AppendFormat(@", " + queryBuilder.IFNULL + "({0},'')",
			SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY")); 
			queryBuilder.AppendFormat(@", " + queryBuilder.IFNULL + "({0},'')",
			SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2")); 
			queryBuilder.Append(@", ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"WTQ1", @"ShipDate");
			queryBuilder.Append(@", ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"OWTQ", @"DocEntry");
			queryBuilder.Append(@", ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"WTQ1", @"U_TORDENIA_SPNR");
			queryBuilder.Append(@" DESC ,");
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"BATCH", @"DistNumber");
			queryBuilder.Append(@" DESC ,");
			SqlCommandHelper.AddTableColumnName(queryBuilder, @"WTQ1", @"LineNum");
			}
			return queryBuilder.ToString();
		}
		
		/// <summary>
		/// returns a query string for the DeleteCachedDisallowedLocationsForPicking query
		/// </summary>        
		/// <returns>query string</returns>
		public static string GetQueryDeleteCachedDisallowedLocationsForPicking(Fensanix.Foundation.Data.DbClient.DbTool dbTool)	
		{
			// This overload has no WHERE clause, so it removes every row of TORDENIA_CDLP.
			var queryBuilder = dbTool.GetQueryBuilder(false);
	
			queryBuilder.AppendFormat( @"DELETE FROM {0}", SqlCommandHelper.EscapeTableName(@"TORDENIA_CDLP") );
			return queryBuilder.ToString();
		}
		
		/// <summary>
		/// returns a query string for the DeleteCachedDisallowedLocationsForPicking query
		/// </summary>        
		/// <returns>query string</returns>
		public static string GetQueryDeleteCachedDisallowedLocationsForPicking(Fensanix.Foundation.Data.DbClient.DbTool dbTool, string code)	
		{
			// This overload removes only the rows whose Code equals the given value.
			var queryBuilder = dbTool.GetQueryBuilder(false);
	
			queryBuilder.AppendFormat( @"DELETE FROM {0}", SqlCommandHelper.EscapeTableName(@"TORDENIA_CDLP") );
			// The code is formatted and quoted by SqlCommandHelper with the connection's culture
			// rather than concatenated as raw text.
			queryBuilder.AppendFormat( @" WHERE {0} = {1} ", SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_CDLP", @"Code"), SqlCommandHelper.FormatAndEscapeColumnValue(code, dbTool.CultureInfo) );
			return queryBuilder.ToString();
		}
		
		/// <summary>
		/// returns a query string for the InsertCachedDisallowedLocationsForPicking query
		/// </summary>        
		/// <returns>query string</returns>
		public static string GetQueryInsertCachedDisallowedLocationsForPicking(Fensanix.Foundation.Data.DbClient.DbTool dbTool)	
		{
			var queryBuilder = dbTool.GetQueryBuilder(false);
	
			// The insert takes its rows from a single selected column of location codes, matched
			// by position to the target table; UNION removes duplicates, so a code used by several
			// sources is inserted once per run.
			queryBuilder.AppendFormat( @"INSERT INTO {0}", SqlCommandHelper.EscapeTableName(@"TORDENIA_CDLP") );
			// Codes of TORDENIA_OSEL entries typed PRODLINE or MOVLOC; the list is formatted by
			// SqlCommandHelper into the IN clause.
			queryBuilder.AppendFormat( @"
 SELECT {0} FROM {1} WHERE {2} IN ({3})", SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_OSEL", @"Code"), SqlCommandHelper.EscapeTableName(@"TORDENIA_OSEL"), SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_OSEL", @"TypeCode"), SqlCommandHelper.FormatAndEscapeColumnValue(new List<string>() {"PRODLINE","MOVLOC"}, dbTool.CultureInfo) );
			queryBuilder.Append( @"
 UNION " );
			// Input and pick-to locations of TORDENIA_OSPL are added, skipping null entries.
			queryBuilder.AppendFormat( @" SELECT {0} FROM {1} WHERE {2} IS NOT NULL", SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_OSPL", @"InputLocationCode"), SqlCommandHelper.EscapeTableName(@"TORDENIA_OSPL"), SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_OSPL", @"InputLocationCode") );
			queryBuilder.Append( @"
 UNION " );
			queryBuilder.AppendFormat( @" SELECT {0} FROM {1} WHERE {2} IS NOT NULL", SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_OSPL", @"PickToLocationCode"), SqlCommandHelper.EscapeTableName(@"TORDENIA_OSPL"), SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_OSPL", @"PickToLocationCode") );
			queryBuilder.Append( @"
 UNION " );
			// Every line-up location code of TORDENIA_CBLU is added.
			queryBuilder.AppendFormat( @" SELECT {0} FROM {1}", SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_CBLU", @"CanBeLinedUpLocationCode"), SqlCommandHelper.EscapeTableName(@"TORDENIA_CBLU") );
			queryBuilder.Append( @"
 UNION " );
			// The logistics-carrier, return-item and lost-and-found storage locations of
			// TORDENIA_OSWH are each added when not null.
			queryBuilder.AppendFormat( @" SELECT {0} FROM {1} WHERE {2} IS NOT NULL", SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_OSWH", @"StorLocLogCar"), SqlCommandHelper.EscapeTableName(@"TORDENIA_OSWH"), SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_OSWH", @"StorLocLogCar") );
			queryBuilder.Append( @"
 UNION " );
			queryBuilder.AppendFormat( @" SELECT {0} FROM {1} WHERE {2} IS NOT NULL", SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_OSWH", @"StorLocRetItem"), SqlCommandHelper.EscapeTableName(@"TORDENIA_OSWH"), SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_OSWH", @"StorLocRetItem") );
			queryBuilder.Append( @"
 UNION " );
			queryBuilder.AppendFormat( @" SELECT {0} FROM {1} WHERE {2} IS NOT NULL", SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_OSWH", @"StorLocLostAndFound"), SqlCommandHelper.EscapeTableName(@"TORDENIA_OSWH"), SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_OSWH", @"StorLocLostAndFound") );
			queryBuilder.Append( @"
 UNION " );
			// The input, input-with-box and output locations of TORDENIA_OSWA are each added when
			// not null.
			queryBuilder.AppendFormat( @" SELECT {0} FROM {1} WHERE {2} IS NOT NULL", SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_OSWA", @"InputLocationCode"), SqlCommandHelper.EscapeTableName(@"TORDENIA_OSWA"), SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_OSWA", @"InputLocationCode") );
			queryBuilder.Append( @"
 UNION " );
			queryBuilder.AppendFormat( @" SELECT {0} FROM {1} WHERE {2} IS NOT NULL", SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_OSWA", @"InputWithBoxLocationCode"), SqlCommandHelper.EscapeTableName(@"TORDENIA_OSWA"), SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_OSWA", @"InputWithBoxLocationCode") );
			queryBuilder.Append( @"
 UNION " );
			queryBuilder.AppendFormat( @" SELECT {0} FROM {1} WHERE {2} IS NOT NULL", SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_OSWA", @"OutputLocationCode"), SqlCommandHelper.EscapeTableName(@"TORDENIA_OSWA"), SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_OSWA", @"OutputLocationCode") );
			queryBuilder.Append( @"
 UNION " );
			// Locations of TORDENIA_OSSL flagged 'Y' in BlockStockFromBeingUsedOnProposal are
			// added as well.
			queryBuilder.AppendFormat( @" SELECT {0} FROM {1} WHERE {2} = {3}", SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_OSSL", @"Code"), SqlCommandHelper.EscapeTableName(@"TORDENIA_OSSL"), SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_OSSL", @"BlockStockFromBeingUsedOnProposal"), SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbTool.CultureInfo) );
			return queryBuilder.ToString();
		}
		
		/// <summary>
		/// returns a query string for the GetZoneTypesForItems query
		/// </summary>        
		/// <param name="itemCodes">Item codes.</param>
		/// <returns>query string</returns>
		public static string GetZoneTypesForItems( Collection<string> itemCodes, Fensanix.Foundation.Data.DbClient.DbTool dbTool)	
		{
			// Returns each zone type linked to any of the given item codes; DISTINCT makes a zone
			// type shared by several items appear only once.
			var queryBuilder = dbTool.GetQueryBuilder(false);
	
			queryBuilder.Append( @"SELECT DISTINCT" );
			SqlCommandHelper.AddTableColumnNameWithAs( queryBuilder, @"TORDENIA_ITZT", @"ZoneTypeCode", "ZoneTypeCode" );
			queryBuilder.Append( @" FROM " );
			queryBuilder.Append( SqlCommandHelper.EscapeTableName( @"TORDENIA_ITZT" ) );
			queryBuilder.Append( @" WHERE " );
			SqlCommandHelper.AddTableColumnName( queryBuilder, @"TORDENIA_ITZT", @"ItemCode" );
			queryBuilder.Append( @" IN ( " );
			// The item codes are formatted and quoted into one list by SqlCommandHelper with the
			// connection's culture.
			queryBuilder.Append( SqlCommandHelper.FormatAndEscapeColumnValue( itemCodes, dbTool.CultureInfo ) );
			queryBuilder.Append( @") " );
			return queryBuilder.ToString();
		}
		#endregion
		
	}
}
