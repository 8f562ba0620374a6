/*
 * Builds SQL query text for dynamic pick locations, replenishment, pick lists and move orders, and
 * returns it as a string without running it. Each method is independent: it shares no state, takes
 * any filter values as arguments and writes them in as escaped literals. Some methods use the
 * builder that DbTool supplies and others a plain StringBuilder. Literals are formatted with the
 * DbTool culture, a culture passed in, or the invariant culture where a method has no DbTool. One
 * method returns only a trailing fragment, so the caller must append it to a query that already
 * has a WHERE clause.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Fensanix.Sbo.Logex.Cydetix
{
	public static class SboCommands
	{
		/// <summary>
		/// Returns every row and column of the removal view, with no filter and no ORDER BY, so
		/// callers get rows in whatever order the database chooses.
		/// </summary>
		public static string GetStockToRemoveFromDynamicPickLocations(DbTool dbTool)
		{
			// Text goes into the builder that dbTool provides and is turned into a string at the
			// end; nothing is executed here.
			DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();
			queryBuilder.Append("SELECT * ");
			queryBuilder.Append("\r\nFROM ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_REMOVE_FROM_DYNAMIC_LOC_FF"));
			return queryBuilder.ToString();
		}

		/// <summary>
		/// A null or empty warehouseCode adds no WHERE clause, so the query then returns empty
		/// dynamic pick locations for every warehouse.
		/// </summary>
		public static string GetListOfAllEmptyDynamicPickLocations(string warehouseCode, DbTool dbTool)
		{
			DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();
			queryBuilder.Append("SELECT * ");
			queryBuilder.Append("\r\nFROM ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_EMPTY_DYNAMIC_PICK_LOCATION_FF"));
			// The filter names the view itself, so the view must expose TordeniaWhsCode for this WHERE
			// clause to resolve.
			if (!string.IsNullOrEmpty(warehouseCode))
			{
				queryBuilder.Append("\r\nWHERE ");
				queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_EMPTY_DYNAMIC_PICK_LOCATION_FF", "TordeniaWhsCode"));
				queryBuilder.Append(" = ");
				queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(warehouseCode, dbTool.CultureInfo));
			}
			return queryBuilder.ToString();
		}

		/// <summary>
		/// Unlike the empty-location query, this one always applies the warehouse filter, whatever
		/// value is passed.
		/// </summary>
		public static string GetStockNeededForReplenishment(string tordeniaWarehouseCode, DbTool dbTool)
		{
			DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();
			queryBuilder.Append("SELECT * ");
			queryBuilder.Append("\r\nFROM ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_STOCK_NEEDED_FOR_DYNAMIC_REPLENISHMENT_FF"));
			queryBuilder.Append("\r\nWHERE ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_STOCK_NEEDED_FOR_DYNAMIC_REPLENISHMENT_FF", "TordeniaWhsCode"));
			queryBuilder.Append(" = ");
			queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, dbTool.CultureInfo));
			// Rows are sorted ascending by Priority, then DueDate, then DocEntry, so callers that
			// process rows in order handle the lowest Priority value and earliest due date first;
			// DocEntry breaks the remaining ties.
			queryBuilder.Append("\r\nORDER BY ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_STOCK_NEEDED_FOR_DYNAMIC_REPLENISHMENT_FF", "Priority"));
			queryBuilder.Append("\r\n, ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_STOCK_NEEDED_FOR_DYNAMIC_REPLENISHMENT_FF", "DueDate"));
			queryBuilder.Append("\r\n, ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_STOCK_NEEDED_FOR_DYNAMIC_REPLENISHMENT_FF", "DocEntry"));
			return queryBuilder.ToString();
		}

		/// <summary>
		/// Returns one row per ItemCode and ItemTransactionalInfoKey: the open quantity demanded by
		/// unpicked pick list lines, in base units, minus the stock already on pick locations. For
		/// example, lines of 3 and 1 with QuantityPerUom 12 give 48; with 20 on pick locations the
		/// result is 28, and with no pick-location stock it stays 48. No rows are dropped when
		/// stock exceeds demand, so Quantity can be negative.
		/// </summary>
		public static string SQLText_ListOfAllStocksAvailForOpenUnpickedPicklistLines()
		{
			// This method takes no DbTool and builds the text in a plain StringBuilder, so every
			// literal below is formatted with the invariant culture.
			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PLLI", "ItemCode");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PLLI", "ItemTransactionalInfoKey");
			sb.Append(", SUM(");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PLLI", "OpenQty");
			sb.Append(" * ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PLLI", "QuantityPerUom");
			sb.Append(") - ");
			// The LEFT JOIN gives a null INV quantity for items with no pick-location stock, and
			// COALESCE turns it into 0 so the subtraction does not yield null.
			sb.Append("COALESCE(");
			sb.Append("\"INV\"");
			sb.Append(".");
			sb.Append("\"Quantity\"");
			sb.Append(", 0) ");
			sb.Append("AS Quantity");
			sb.Append("\r\nFROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
			// The joins to the pick list header and the wave bring in only what the ORDER BY uses;
			// the header's WaveKey links each line to its wave.
			sb.Append("\r\nINNER JOIN ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
			sb.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PLHE", "DocEntry");
			sb.Append(" = ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PLLI", "DocEntry");
			sb.Append("\r\nINNER JOIN ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_WAVE"));
			sb.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_WAVE", "InternalKey");
			sb.Append(" = ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PLHE", "WaveKey");
			// The INV derived table sums inventory quantity on storage locations with IsPickLoc =
			// 'Y'. It is grouped by item and key, so it has at most one row per pair and the join
			// does not multiply the pick list lines before they are summed.
			sb.Append("\r\nLEFT JOIN\r\n(\r\n");
			sb.Append("\tSELECT ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "ItemCode");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "ItemTransactionalInfoKey");
			sb.Append(", SUM(");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "Quantity");
			sb.Append(") AS Quantity");
			sb.Append("\r\n\tFROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
			sb.Append("\r\n\tINNER JOIN ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
			sb.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSL", "Code");
			sb.Append(" = ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "StorLocCode");
			sb.Append("\r\n\tWHERE ");
			sb.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OSSL"));
			sb.Append(".");
			sb.Append(SqlCommandHelper.EscapeColumnName("IsPickLoc"));
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
			sb.Append("\r\n\tGROUP BY ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "ItemCode");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "ItemTransactionalInfoKey");
			// INV is joined on both ItemCode and ItemTransactionalInfoKey, so stock counts only
			// against demand with the same transactional key.
			sb.Append("\r\n) AS ");
			sb.Append("\"INV\"");
			sb.Append(" ON ");
			sb.Append("\"INV\"");
			sb.Append(".");
			sb.Append("\"ItemCode\"");
			sb.Append(" = ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PLLI", "ItemCode");
			sb.Append("\r\nAND ");
			sb.Append("\"INV\"");
			sb.Append(".");
			sb.Append("\"ItemTransactionalInfoKey\"");
			sb.Append(" = ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PLLI", "ItemTransactionalInfoKey");
			// Only lines with LineStatus 'O' and a PickListLineStatus of 'R' or 'N' count toward
			// the demand sum.
			sb.Append("\r\nWHERE ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PLLI", "LineStatus");
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", CultureInfo.InvariantCulture));
			sb.Append("\r\nAND ");
			sb.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_PLLI"));
			sb.Append(".");
			sb.Append(SqlCommandHelper.EscapeColumnName("PickListLineStatus"));
			sb.Append(" IN ");
			sb.Append("(");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue('R', CultureInfo.InvariantCulture));
			sb.Append(", ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue('N', CultureInfo.InvariantCulture));
			sb.Append(")\r\n");
			// INV.Quantity must appear in GROUP BY because it is used outside an aggregate; it
			// holds one value per group because INV has one row per item and key.
			sb.Append("GROUP BY ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PLLI", "ItemCode");
			sb.Append(", ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PLLI", "ItemTransactionalInfoKey");
			sb.Append(", \"INV\".\"Quantity\"");
			// Each output row merges many lines, so the sort uses aggregates: the highest wave
			// Priority in the group, then the earliest DueDate, the lowest DocEntry and the lowest
			// LineNum.
			sb.Append("\r\nORDER BY ");
			sb.Append("MAX(");
			sb.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_WAVE"));
			sb.Append(".");
			sb.Append(SqlCommandHelper.EscapeColumnName("Priority"));
			sb.Append("), ");
			sb.Append("MIN(");
			sb.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_WAVE"));
			sb.Append(".");
			sb.Append(SqlCommandHelper.EscapeColumnName("DueDate"));
			sb.Append("), ");
			sb.Append("MIN(");
			sb.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_PLLI"));
			sb.Append(".");
			sb.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
			sb.Append("), ");
			sb.Append("MIN(");
			sb.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_PLLI"));
			sb.Append(".");
			sb.Append(SqlCommandHelper.EscapeColumnName("LineNum"));
			sb.Append(")");
			return sb.ToString();
		}

		/// <summary>
		/// Returns only a query fragment that starts with AND and ends with ORDER BY, so it must be
		/// appended after an existing WHERE clause on a query that joins TORDENIA_INVT and TORDENIA_OSSL.
		/// </summary>
		public static string SQLText_ListOfLocationStocksNotLockedByLUIDOrDetail()
		{
			// The fragment assumes that the outer query names TORDENIA_INVT and TORDENIA_OSSL as
			// plain table references and has no ORDER BY of its own, because the fragment ends
			// with one.
			StringBuilder sb = new StringBuilder();
			// A row is kept when its storage location is null, or when its location is not among
			// those covered by an 'L' or 'D' lock.
			sb.Append("\r\nAND (");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "StorLocCode");
			sb.Append(" IS NULL");
			sb.Append("\r\n\tOR ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "StorLocCode");
			sb.Append(" NOT IN ");
			sb.Append("\r\n\t(\r\n");
			// A lock row that has its own StorLocCode excludes that location. A lock row without
			// one falls back to the locations of inventory rows that share its LogUnitIdentKey, so
			// locking a logistic unit excludes every location holding it. Inside the subquery,
			// TORDENIA_INVT is its own instance and shadows the outer table.
			sb.Append("\t\tSELECT COALESCE(");
			sb.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_INLD"));
			sb.Append(".");
			sb.Append(SqlCommandHelper.EscapeColumnName("StorLocCode"));
			sb.Append(", ");
			sb.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_INVT"));
			sb.Append(".");
			sb.Append(SqlCommandHelper.EscapeColumnName("StorLocCode"));
			sb.Append(")\r\n\t\tFROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
			sb.Append("\r\n\t\tLEFT JOIN ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
			sb.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "LogUnitIdentKey");
			sb.Append(" = ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INLD", "LogUnitIdentKey");
			sb.Append("\r\n\t\tWHERE ");
			sb.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_INLD"));
			sb.Append(".");
			sb.Append(SqlCommandHelper.EscapeColumnName("InvLockLevel"));
			sb.Append(" IN ");
			sb.Append("(");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue('L', CultureInfo.InvariantCulture));
			sb.Append(", ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue('D', CultureInfo.InvariantCulture));
			sb.Append(")\r\n\t)\r\n)");
			// The outer result is ordered by the storage location Code, which is why the outer
			// query must include TORDENIA_OSSL.
			sb.Append("\r\nORDER BY ");
			sb.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OSSL"));
			sb.Append(".");
			sb.Append(SqlCommandHelper.EscapeColumnName("Code"));
			return sb.ToString();
		}

		/// <summary>
		/// Returns the distinct DocEntry of open ('O') move orders of type 'M' that have at least
		/// one line whose source location is in locationCodes. DISTINCT collapses headers with
		/// several matching lines into a single row.
		/// </summary>
		internal static string GetOpenMoveOrdersForDynamicPickLocations(List<string> locationCodes, DbTool dbTool)
		{
			// A plain StringBuilder is used here, but literals still take dbTool's culture.
			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT DISTINCT ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_MOHE", "DocEntry", "DocEntry");
			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MOHE"));
			sb.Append(" INNER JOIN ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MOLI"));
			sb.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MOHE", "DocEntry");
			sb.Append(" = ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MOLI", "DocEntry");
			sb.Append(" WHERE ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MOHE", "DocStatus");
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbTool.CultureInfo));
			sb.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MOHE", "MoveOrderType");
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue('M', dbTool.CultureInfo));
			sb.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MOLI", "SrcStorLocCode");
			sb.Append(" IN ( ");
			// The whole list goes through the list overload of FormatAndEscapeColumnValue, which
			// produces the contents of the IN parentheses.
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCodes, dbTool.CultureInfo));
			sb.Append(" ) ");
			return sb.ToString();
		}

		/// <summary>
		/// Returns the distinct DocEntry of open ('O') move orders of type 'R' that have a line
		/// whose destination location has LocationType equal to the value passed in dynamic.
		/// </summary>
		internal static string GetOpenReplenishmentOrdersForDynamicPickLocations(string dynamic, DbTool dbTool)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT DISTINCT ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_MOHE", "DocEntry", "DocEntry");
			sb.Append(" FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MOHE"));
			sb.Append(" INNER JOIN ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MOLI"));
			sb.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MOHE", "DocEntry");
			sb.Append(" = ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MOLI", "DocEntry");
			sb.Append(" INNER JOIN ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
			sb.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSL", "Code");
			sb.Append(" = ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MOLI", "DestStorLocCode");
			// The LocationType test sits in the ON clause of an INNER JOIN, so it filters out
			// lines exactly as a WHERE condition would.
			sb.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSL", "LocationType");
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(dynamic, dbTool.CultureInfo));
			sb.Append(" WHERE ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MOHE", "DocStatus");
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbTool.CultureInfo));
			sb.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_MOHE", "MoveOrderType");
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue('R', dbTool.CultureInfo));
			return sb.ToString();
		}

		/// <summary>
		/// Reads every row of TORDENIA_LOCATIONS_TO_REPLENISH with no filter or order; the columns are
		/// aliased to their own names so readers can find them by name.
		/// </summary>
		internal static string GetQueryGetLocationsToReplenish()
		{
			StringBuilder sbQuery = new StringBuilder();

			// The ten columns are each aliased to their own names, which keeps the result column
			// names equal to the view's column names.
			sbQuery.Append("SELECT ");
			SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_LOCATIONS_TO_REPLENISH", "ItemCode", "ItemCode");
			sbQuery.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_LOCATIONS_TO_REPLENISH", "MaxNumberOfItems", "MaxNumberOfItems");
			sbQuery.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_LOCATIONS_TO_REPLENISH", "MinNumberOfItems", "MinNumberOfItems");
			sbQuery.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_LOCATIONS_TO_REPLENISH", "QtyOnRepOrder", "QtyOnRepOrder");
			sbQuery.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_LOCATIONS_TO_REPLENISH", "QtyOnStorLoc", "QtyOnStorLoc");
			sbQuery.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_LOCATIONS_TO_REPLENISH", "QtyToReplenish", "QtyToReplenish");
			sbQuery.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_LOCATIONS_TO_REPLENISH", "ReplenishQty", "ReplenishQty");
			sbQuery.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_LOCATIONS_TO_REPLENISH", "StorLocCode", "StorLocCode");
			sbQuery.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_LOCATIONS_TO_REPLENISH", "PickListQuantity", "PickListQuantity");
			sbQuery.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_LOCATIONS_TO_REPLENISH", "QtyToReplenishPickList", "QtyToReplenishPickList");

			sbQuery.Append(" FROM ");
			sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LOCATIONS_TO_REPLENISH"));

			return sbQuery.ToString();
		}

		/// <summary>
		/// Returns move order lines of type 'R' where both the header and the line have status 'N'
		/// and OpenQty is above zero. Literals use the cultureDatabase passed in rather than a
		/// DbTool culture.
		/// </summary>
		internal static string GetQueryGetNotPickedReplenishOrders(string itemCode, string destinationLocation, CultureInfo cultureDatabase)
		{
			StringBuilder querySb = new StringBuilder();
			querySb.Append("SELECT ");
			// DocEntry and OpenQty are selected through SboRecordsetHelper, while the other three
			// columns use a plain alias.
			querySb.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_MOHE", "DocEntry", "DocEntry"));
			querySb.Append(", ");
			querySb.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_MOLI", "OpenQty", "OpenQty"));
			querySb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(querySb, "TORDENIA_MOLI", "LineNum", "LineNum");
			querySb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(querySb, "TORDENIA_MOHE", "MoveOrderStatus", "MoveOrderStatus");
			querySb.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(querySb, "TORDENIA_MOLI", "MoveOrderLineStatus", "MoveOrderLineStatus");
			querySb.Append(" FROM ");
			querySb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MOHE"));
			querySb.Append(" INNER JOIN ");
			querySb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MOLI"));
			querySb.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_MOHE", "DocEntry");
			querySb.Append(" = ");
			SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_MOLI", "DocEntry");
			querySb.Append(" WHERE ");
			SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_MOHE", "MoveOrderStatus");
			querySb.Append(" = ");
			querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue('N', cultureDatabase));
			querySb.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_MOLI", "MoveOrderLineStatus");
			querySb.Append(" = ");
			querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue('N', cultureDatabase));
			querySb.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_MOLI", "OpenQty");
			querySb.Append(" > 0 ");
			querySb.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_MOHE", "MoveOrderType");
			querySb.Append(" = ");
			querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue('R', cultureDatabase));


			// A null or empty itemCode or destinationLocation leaves out its filter, so passing
			// neither returns matching lines for every item and destination.
			if (!string.IsNullOrEmpty(itemCode))
			{
				querySb.Append(" AND ");
				SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_MOLI", "ItemCode");
				querySb.Append(" = ");
				querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
			}

			if (!string.IsNullOrEmpty(destinationLocation))
			{
				querySb.Append(" AND ");
				SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_MOLI", "DestStorLocCode");
				querySb.Append(" = ");
				querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(destinationLocation, cultureDatabase));
			}

			return querySb.ToString();
		}

		internal static string GetPickTypes(DbTool dbTool)
		{
			DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();
			queryBuilder.Append("SELECT ");
			queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("@TORDENIA_PLTY", "U_TORDENIA_ItemPickPLTY", "U_TORDENIA_ItemPickPLTY"));
			queryBuilder.Append(", ");
			queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("@TORDENIA_PLTY", "U_TORDENIA_FullPalletPLTY", "U_TORDENIA_FullPalletPLTY"));
			queryBuilder.Append(" FROM ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));

			return queryBuilder.ToString();
		}

		/// <summary>
		/// Returns the DocEntry and LineNum of lines in one pick list whose storage location has
		/// IsPickLoc = 'Y'. The INNER JOIN drops lines with a null StorLocCode or a code that has
		/// no TORDENIA_OSSL row.
		/// </summary>
		internal static string GetLinesWithPickLocations(int pickListDocEntry, DbTool dbTool)
		{
			DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();
			queryBuilder.Append("SELECT ");
			queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_PLLI", "DocEntry", "DocEntry"));
			queryBuilder.Append(", ");
			queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_PLLI", "LineNum", "LineNum"));
			queryBuilder.Append(" FROM ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
			queryBuilder.Append(" INNER JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
			queryBuilder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSSL", "Code");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "StorLocCode");
			queryBuilder.Append(" WHERE ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSSL", "IsPickLoc");
			queryBuilder.Append(" = ");
			queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbTool.CultureInfo));
			queryBuilder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "DocEntry");
			queryBuilder.Append(" = ");
			// The int DocEntry is formatted as a literal with dbTool's culture rather than passed
			// as a parameter.
			queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, dbTool.CultureInfo));

			return queryBuilder.ToString();
		}
	}
}
