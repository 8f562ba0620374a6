/*
 * Builds SQL text that fetches open lines for pick processing from three sources: warehouse
 * transfer requests, manual production orders and a Beas proposal view. Each method takes a set of
 * document entries, an optional warehouse code and a BaseDocumentOrderBy choice, and returns only
 * the query string for the caller to run. The transfer-request query is assembled join by join on
 * a DbTool query builder, using shared SboCommands helpers for the select list, frozen-item
 * filter, batch join and quantity expression. Those helpers all use the alias "BATCH", so the
 * alias must stay the same across them. Every query sorts by warehouse first and then by keys
 * chosen from the order setting.
 */
using System.Text;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
namespace Fensanix.Sbo.Logex.Data
{
	public static partial class SboCommands
	{
		/// <summary>
		/// Returns a query for open lines of open transfer requests whose document entry is in
		/// whsTransferRequestDocEntries. It keeps only lines of inventory items that still have a
		/// positive not-locked quantity. Lines are sorted by line warehouse and then by the keys
		/// for baseDocumentOrderBy.
		/// </summary>
		public static string GetQueryGetAllWhsTransferLinesForWhsTransferDocEntries(System.Collections.ObjectModel.Collection<int> whsTransferRequestDocEntries, SearchParams.BaseDocumentOrderBy baseDocumentOrderBy, string sboWarehouseCode, DbTool dbTool)
		{
			var queryBuilder = dbTool.GetQueryBuilder(false);
			// "BATCH" names the batch allocation source that is joined further down. The quantity
			// expression and the ORDER BY refer to the same alias, so all of them must change
			// together.
			GetSelectPartForTordeniaWhsTransferRequestLinesWithNotLockedQuantityView(queryBuilder, "BATCH");
			queryBuilder.Append($@"
 FROM ");
			// WTQ1 supplies the line rows and OWTQ the document header. Joining them on DocEntry
			// gives every line its header's CardCode, status and due date.
			queryBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("WTQ1"));
			queryBuilder.Append($@"
 INNER JOIN ");
			queryBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("OWTQ"));
			queryBuilder.Append(" ON ");
			Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "DocEntry"); 
			queryBuilder.Append(" = ");
			Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "OWTQ", "DocEntry").Append($@"
 INNER JOIN ");
			// As an inner join, this drops any line whose WhsCode has no OWHS row.
			queryBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("OWHS")); 
			queryBuilder.Append(" ON ");
			Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "WhsCode");
			queryBuilder.Append(" = ");
			Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "OWHS", "WhsCode").Append($@"
 INNER JOIN ");
			// The inner join limits results to items listed in this table, and the NOLOCK hint is
			// written directly after the table name.
			queryBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA")); 
			queryBuilder.Append(queryBuilder.WITH_NOLOCK); 
			queryBuilder.Append(" ON ");
			Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "ItemCode");
			queryBuilder.Append(" = ");
			Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"); 
			// The frozen-item filter is appended with "AND", so it extends this inner join's ON
			// clause. A frozen item therefore drops the whole line from the result.
			GetFrozenItemFilterSQLWherePart(queryBuilder, "AND");
			queryBuilder.Append($@"
 LEFT JOIN ");
			// This is a left join, so lines are kept even when the header's CardCode has no OCRD
			// row.
			queryBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("OCRD"));
			queryBuilder.Append(" ON ");
			Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "OWTQ", "CardCode");
			queryBuilder.Append(" = ");
			Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "OCRD", "CardCode");
			// The batch source is matched to a line by allocation entry, line number and object
			// type. A line with several matching allocation rows appears once per row, which is
			// why DistNumber is one of the sort keys.
			queryBuilder.Append(GetAllocatedBatchJoinSelectPart("BATCH", null, null, "WTQ1", dbTool.CultureInfo));
			queryBuilder.AppendFormat(@"
 ON {0} = {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocatEnt"), Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("WTQ1", "DocEntry"));
			queryBuilder.AppendFormat(" AND {0} = {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocateLn"), Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("WTQ1", "LineNum"));
			queryBuilder.AppendFormat(" AND {0} = {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocateTp"), Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("WTQ1", "ObjType"));
			queryBuilder.Append($@"
 LEFT JOIN ");
			// The TORDENIA_DOLL match takes the object type from the header, OWTQ, rather than
			// from the line.
			queryBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("TORDENIA_DOLL")); 
			queryBuilder.Append(" ON ");
			Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_DOLL", "DocEntry");
			queryBuilder.Append(" = ");
			Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "DocEntry");
			queryBuilder.Append(" AND ");
			Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_DOLL", "LineNum");
			queryBuilder.Append(" = ");
			Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "LineNum");
			queryBuilder.Append(" AND ");
			Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_DOLL", "ObjType");
			queryBuilder.Append(" = ");
			Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "OWTQ", "ObjType");
			// The batch match uses IFNULL on both sides so lines without batches still join. With
			// no batch, both sides become '', and a TORDENIA_DOLL row with a null BatchNum matches.
			// With batch "B1", the TORDENIA_DOLL row must hold "B1" or have a null BatchNum.
			queryBuilder.Append(" AND ")
				.Append(queryBuilder.IFNULL).Append("(");
			Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_DOLL", "BatchNum");
			queryBuilder.Append(" , ").Append(queryBuilder.IFNULL).Append("(");
			Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "BATCH", "DistNumber");
			queryBuilder.Append(",'') ) = ").Append(queryBuilder.IFNULL).Append("( ");
			Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "BATCH", "DistNumber");
			queryBuilder.Append(",'') ");
			queryBuilder.AppendFormat($@"
 LEFT JOIN {Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY")}");
			// NULLIF turns an empty U_TORDENIA_PLTY into null, so both empty and null fall back to the
			// 'S' code. For example, '' resolves to 'S', while 'X' stays 'X'.
			queryBuilder.AppendFormat(" ON {0} = " + queryBuilder.IFNULL + "( NULLIF( {1}, '' ), {2} )",
				Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"),
				Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("OWTQ", "U_TORDENIA_PLTY"),
				queryBuilder.AsString("S"));
			queryBuilder.Append($@"
 LEFT JOIN ");
			// This is a left join on the line's transport code, so lines without a shipping type
			// stay in the result.
			queryBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("OSHP")); 
			queryBuilder.Append(" ON ");
			Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "OSHP", "TrnspCode");
			queryBuilder.Append(" = ");
			Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "TrnsCode"); 
			// InvntItem is written without a table prefix. Only rows where it equals 'Y', meaning
			// inventory items, pass.
			queryBuilder.Append($@"
 WHERE ( "); 
				queryBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("InvntItem")); 
			queryBuilder.Append(" = ").Append(queryBuilder.AsString("Y")); 
			queryBuilder.Append(" ) ");
			// A null or empty warehouse code skips this filter, so lines from every source
			// warehouse are returned.
			if (!string.IsNullOrEmpty(sboWarehouseCode))
			{
				queryBuilder.Append(" AND ");
				Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "FromWhsCod"); queryBuilder.Append(" = ").Append(queryBuilder.AsString(sboWarehouseCode)); 
			}
			queryBuilder.Append("  AND ( ");
			// The same not-locked quantity expression as in the select list, here required to be
			// above zero. Fully locked or fully picked lines are left out.
			GetQuantityPartForTordeniaWhsTransferRequestLinesWithNotLockedQuantityView(queryBuilder, "BATCH");
			queryBuilder.Append(" ) > 0 "); 
				queryBuilder.Append(" AND ( ");
				// Both the line status and the document status must be 'O'. An open line on a
				// closed document is excluded.
				Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "LineStatus"); queryBuilder.Append(" = ").Append(queryBuilder.AsString('O')); 
				queryBuilder.Append(" ) AND ( ");
				Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "OWTQ", "DocStatus"); queryBuilder.Append(" = ").Append(queryBuilder.AsString('O')); 
				queryBuilder.Append(" ) AND ( ");
				// Each entry is written as an integer literal with ", " between entries. For
				// example, {10, 12} produces "IN (10, 12 ) )".
				Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "OWTQ", "DocEntry"); queryBuilder.Append(" IN (");string sep = "";
					foreach (var item in whsTransferRequestDocEntries)
			{
				queryBuilder.Append(sep).Append(item);
				sep = ", ";
			}
			queryBuilder.Append(" ) ) ");
			// WhsCode is the first sort key in every case. A baseDocumentOrderBy value matching no
			// case leaves WhsCode as the only key.
			queryBuilder.Append(" ORDER BY ");
			Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "WhsCode");
			switch (baseDocumentOrderBy)
			{
				// The three cases share their leading keys: card code, ship-to, transport code and
				// three type codes. They differ only in the date key placed before DocEntry:
				// DocDueDate here, none for DocEntry, and the line's ShipDate for
				// LineDeliveryDate_DocEntry.
				case SearchParams.BaseDocumentOrderBy.DocDueDate:
					queryBuilder.Append(", ");
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "OWTQ", "CardCode"); queryBuilder.Append(", ");
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "ShipToDesc"); queryBuilder.Append(", ");
					// Wrapping the type codes in IFNULL(...,'') makes null values sort together
					// with empty ones instead of in a separate group.
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "TrnsCode").AppendFormat(", " + queryBuilder.IFNULL + "({0},'')", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("OWTQ", "U_TORDENIA_PLTY")).AppendFormat(", " + queryBuilder.IFNULL + "({0},'')", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY")).AppendFormat(", " + queryBuilder.IFNULL + "({0},'')", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2")).Append(", ");
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "OWTQ", "DocDueDate"); queryBuilder.Append(", ");
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "OWTQ", "DocEntry"); queryBuilder.Append(", ");
					// U_TORDENIA_SPNR and the batch number sort descending, while all other keys sort
					// ascending. LineNum comes last to make the order stable within a document.
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "U_TORDENIA_SPNR"); queryBuilder.Append($@" DESC ,");
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "BATCH", "DistNumber"); queryBuilder.Append($@" DESC ,");
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "LineNum");
					break;
				case SearchParams.BaseDocumentOrderBy.DocEntry:
					queryBuilder.Append(", ");
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "OWTQ", "CardCode"); queryBuilder.Append(", ");
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "ShipToDesc"); queryBuilder.Append(", ");
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "TrnsCode").AppendFormat(", " + queryBuilder.IFNULL + "({0},'')", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("OWTQ", "U_TORDENIA_PLTY")).AppendFormat(", " + queryBuilder.IFNULL + "({0},'')", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY")).AppendFormat(", " + queryBuilder.IFNULL + "({0},'')", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2")).Append(", ");
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "OWTQ", "DocEntry"); queryBuilder.Append(", ");
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "U_TORDENIA_SPNR"); queryBuilder.Append($@" DESC ,");
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "BATCH", "DistNumber"); queryBuilder.Append($@" DESC ,");
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "LineNum");
					break;
				case SearchParams.BaseDocumentOrderBy.LineDeliveryDate_DocEntry:
					queryBuilder.Append(", ");
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "OWTQ", "CardCode"); queryBuilder.Append(", ");
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "ShipToDesc"); queryBuilder.Append(", ");
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "TrnsCode").AppendFormat(", " + queryBuilder.IFNULL + "({0},'')", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("OWTQ", "U_TORDENIA_PLTY")).AppendFormat(", " + queryBuilder.IFNULL + "({0},'')", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY")).AppendFormat(", " + queryBuilder.IFNULL + "({0},'')", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2")).Append(", ");
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "ShipDate"); queryBuilder.Append(", ");
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "OWTQ", "DocEntry"); queryBuilder.Append(", ");
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "U_TORDENIA_SPNR"); queryBuilder.Append($@" DESC ,");
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "BATCH", "DistNumber"); queryBuilder.Append($@" DESC ,");
					Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "LineNum");
					break;
			}
			// The builder's text is the complete statement, ending with the ORDER BY clause.
			return queryBuilder.ToString();
		}
		/// <summary>
		/// Builds one statement from two variants of the manual production order query, produced by
		/// the overload with flag false and then true, joined by UNION. UNION removes rows that are
		/// identical across both halves. The final ORDER BY uses output column names, so both
		/// variants must expose SboWhsCode, CardCode, PickListType, DocEntry, LineNum and the two
		/// pick-type columns.
		/// </summary>
		internal static string GetQueryGetAllManualProductionOrderLinesForProductionDocEntries(System.Collections.ObjectModel.Collection<int> productionOrderDocEntries, SearchParams.BaseDocumentOrderBy baseDocumentOrderBy, string sboWarehouseCode, DbTool dbTool)
		{
			// A plain StringBuilder is enough here because this method only joins the two finished
			// subqueries and adds escaped column names.
			StringBuilder queryBuilder = new StringBuilder();
			queryBuilder.Append(GetQueryGetAllManualProductionOrderLinesForProductionDocEntries(productionOrderDocEntries, sboWarehouseCode, false, dbTool));
			queryBuilder.Append($@"
 UNION 
");
			queryBuilder.Append(GetQueryGetAllManualProductionOrderLinesForProductionDocEntries(productionOrderDocEntries, sboWarehouseCode, true, dbTool));
			// After a UNION, ORDER BY applies to the combined result and can only use the unioned
			// output column names, not table-qualified columns.
			queryBuilder.Append($@"
 ORDER BY ");
			queryBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("SboWhsCode"));
			// The key order differs per case. DocDueDate sorts by due date before DocEntry.
			// DocEntry puts LineNum ahead of the two item pick types. LineDeliveryDate_DocEntry
			// moves DocEntry ahead of PickListType and uses no date key. An unmatched value sorts
			// only by SboWhsCode.
			switch (baseDocumentOrderBy)
			{
				case SearchParams.BaseDocumentOrderBy.DocDueDate:
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("CardCode"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("PickListType"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("DocDueDate"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("DocEntry"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("ItemPickType"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("ItemPickType2"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("LineNum"));
					break;
				case SearchParams.BaseDocumentOrderBy.DocEntry:
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("CardCode"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("PickListType"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("DocEntry"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("LineNum"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("ItemPickType"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("ItemPickType2"));
					break;
				case SearchParams.BaseDocumentOrderBy.LineDeliveryDate_DocEntry:
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("CardCode"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("DocEntry"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("PickListType"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("ItemPickType"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("ItemPickType2"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("LineNum"));
					break;
			}
			return queryBuilder.ToString();
		}
		/// <summary>
		/// Reads picking proposal rows from the BEASV_WMS_PROPOSAL_PICKING view, filtered by
		/// DocEntry against the given collection and optionally by SboWhsCode. Column selection
		/// comes from GetSelectGetAllProductionOrderLinesForProductionDocEntriesForBeas.
		/// </summary>
		internal static string GetQueryGetAllProductionOrderLinesForProductionDocEntriesForBeas(System.Collections.ObjectModel.Collection<int> beasWorkOrderPositionLines, string sboWarehouseCode, SearchParams.BaseDocumentOrderBy baseDocumentOrderBy, DbTool dbTool)
		{
			var queryBuilder = dbTool.GetQueryBuilder(false);
			GetSelectGetAllProductionOrderLinesForProductionDocEntriesForBeas(queryBuilder);
			// The collection is written into the IN list by the builder's own Append overload. The
			// values are matched against the view's DocEntry column.
			queryBuilder.From
				.EscTableName("BEASV_WMS_PROPOSAL_PICKING").CRLF
				.Where.EscColumnName("DocEntry").In.Append(" ( ").Append(beasWorkOrderPositionLines).Append(" ) ");
			// As in the transfer query, a null or empty code skips the warehouse filter. The value
			// is compared with the view's SboWhsCode column, not with a line's from-warehouse.
			if (!string.IsNullOrEmpty(sboWarehouseCode))
			{
				queryBuilder.CRLF
					.And.EscColumnName("SboWhsCode").Eq.String_(sboWarehouseCode);
			}
			queryBuilder.CRLF.OrderBy.EscColumnName("SboWhsCode");
			// Here DocEntry and LineDeliveryDate_DocEntry produce the same keys, since the view is
			// sorted by no delivery-date column. Only DocDueDate adds a date key.
			switch (baseDocumentOrderBy)
			{
				case SearchParams.BaseDocumentOrderBy.DocDueDate:
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("CardCode"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("DocDueDate"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("DocEntry"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("LineNum"));
					break;
				case SearchParams.BaseDocumentOrderBy.DocEntry:
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("CardCode"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("DocEntry"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("LineNum"));
					break;
				case SearchParams.BaseDocumentOrderBy.LineDeliveryDate_DocEntry:
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("CardCode"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("DocEntry"));
					queryBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("LineNum"));
					break;
			}
			// The returned text has no parameters; every filter value is already embedded in the
			// string.
			return queryBuilder.ToString();
		}
	}
}
