/*
 * Builds SQL text for two sales order queries, escaping table and column names through
 * SqlCommandHelper. Literal values, including a caller's card code, go through
 * FormatAndEscapeColumnValue with the given culture. The first query lists open sales orders with
 * StockStatus 0, with their mapped warehouse codes, and feeds the pick list robot's batching. The
 * second lists open orders together with any open proposal and open pick list traced back to them.
 */
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.EvbeTec {
	/// <summary>
	/// Provides cutomer-specific SBO commands for working with the SBO DB.
	/// </summary>
	public static class SboCommands {

		#region - Warehouse Motion -
		/// <summary>
		/// Returns DocEntry, ObjType, DocDueDate, the TORDENIA_OSWH Code and a flag column. Only a
		/// positive top emits TOP(n): with top 25 the text starts "SELECT DISTINCT TOP(25) ", while
		/// null, 0 or negative emit nothing.
		/// </summary>
		public static string GetAllOpenSalesOrders(int numberOfDays, int? top, string cardCode, CultureInfo cultureInfo) {
			StringBuilder sb = new StringBuilder();


			sb.AppendFormat("SELECT DISTINCT {0} ", top != null && top > 0 ? string.Format("TOP({0})", top) : "");
			sb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "DocEntry"));
			sb.Append(", ");

			sb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "ObjType"));
			sb.Append(", ");

			sb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "DocDueDate"));
			sb.Append(", ");

			sb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"));

			// Flag column is 1 when no TORDENIA_DOLL row matches the order, else 0. The CASE is
			// repeated in ORDER BY so the sort does not depend on this alias.
			sb.AppendFormat(", CASE WHEN {0} IS NULL THEN 1 ELSE 0 END AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "DocEntry"), SqlCommandHelper.EscapeColumnName("TORDENIA_DOLL_DocEntry_IsNull"));

			sb.Append(" \r\n FROM ");

			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS"));

			// Joining RDR1 on DocEntry and ObjType yields one row per order line; DISTINCT then
			// collapses them to one row per order and warehouse code.
			sb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("RDR1"));
			sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "DocEntry"));
			sb.AppendFormat(" AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("RDR1", "ObjType"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "ObjType"));
			// LEFT JOIN keeps lines whose warehouse has no TORDENIA_OSWH match; their Code is then
			// NULL.
			sb.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
			sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"), SqlCommandHelper.EscapeTableColumnName("RDR1", "WhsCode"));
			sb.AppendFormat(" \r\n LEFT JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "DocEntry"));
			sb.AppendFormat(" AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "ObjType"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "ObjType"));


			// Only rows whose StockStatus equals 0 are returned.
			sb.AppendFormat("\r\n WHERE {0} = 0 ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "StockStatus"));

			// The customer filter is added only for a non-empty cardCode.
			if (!string.IsNullOrEmpty(cardCode))
			{
				sb.AppendFormat("\r\n AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "CardCode"), SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, cultureInfo));
			}

			// Orders with a TORDENIA_DOLL row sort first, then by due date, then DocEntry, so TOP and
			// batching take them in that order.
			sb.AppendFormat("\r\n ORDER BY CASE WHEN {0} IS NULL THEN 1 ELSE 0 END", SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "DocEntry"));
			sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "DocDueDate"));
			sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "DocEntry"));

			return sb.ToString();
		}

		#endregion

		#region - Sales Order Closing -
		
		/// <summary>
		/// Returns one row per distinct combination of open order, open proposal DocEntry and open
		/// pick list DocEntry. The LEFT JOINs leave ProposalDocEntry or PickListDocEntry NULL when
		/// none is found, so open orders without either are still returned.
		/// </summary>
		public static string GetAllOpenSalesOrdersThatNeedToBeClosed(string cardCode, CultureInfo cultureInfo)
		{
			// These names serve as derived table aliases and as column qualifiers in the SELECT
			// and ON clauses, so both uses must match.
			var proposalTableName = "Proposal";
			var pickListTableName = "PickList";

			var sb = new StringBuilder();

			// No RDR1 column is selected, so DISTINCT removes the duplicates that the line join
			// creates.
			sb.Append("SELECT DISTINCT ");
			sb.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("ORDR", "DocEntry", "SalesOrderDocEntry"));
			sb.Append(", ");
			sb.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(proposalTableName, "DocEntry", "ProposalDocEntry"));
			sb.Append(", ");
			sb.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(pickListTableName, "DocEntry", "PickListDocEntry"));

			sb.Append(" \r\n FROM ");

			sb.Append(SqlCommandHelper.EscapeTableName("ORDR"));

			sb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("RDR1"));
			sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"));

			// Open proposal lines whose base type is "17", linked to the order by their BaseEntry;
			// several such proposal documents give several rows per order.
			sb.Append("\r\n LEFT JOIN ("); // Get the open propositions
			sb.Append("SELECT ");
			sb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"));
			sb.Append(", ");
			sb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "DocEntry"));
			sb.Append(" \r\n FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));

			sb.AppendFormat("\r\n WHERE {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "LineStatus"), SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));
			sb.AppendFormat("\r\n AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"), SqlCommandHelper.FormatAndEscapeColumnValue("17", cultureInfo));

			sb.AppendFormat("\r\n  ) AS {0}", SqlCommandHelper.EscapeTableName(proposalTableName));
			sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(proposalTableName, "BaseEntry"), SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"));

			// Open pick list lines, traced back through their proposal line to the order via
			// TORDENIA_PLPL.BaseEntry.
			sb.Append("\r\n LEFT JOIN ("); // Get the open picklist
			sb.Append("SELECT ");
			sb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"));
			sb.Append(", ");
			sb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"));
			sb.Append(" \r\n FROM ");
			sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
			sb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
			// A pick list line is tied to its proposal line by TORDENIA_PLLI.BaseEntry matching
			// TORDENIA_PLPL.DocEntry.
			sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "BaseEntry"));
			// Only pick list lines whose base is a TORDENIA_PLPH document are matched.
			sb.AppendFormat(" AND {0}= {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "BaseType"), SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLPH", cultureInfo));

			// Both the pick list line and its proposal line must meet these filters: the pick list
			// line open, the proposal line of base type "17".
			sb.AppendFormat("\r\n WHERE {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "LineStatus"), SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));
			sb.AppendFormat("\r\n AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"), SqlCommandHelper.FormatAndEscapeColumnValue("17", cultureInfo));

			sb.AppendFormat("\r\n  ) AS {0}", SqlCommandHelper.EscapeTableName(pickListTableName));
			// Both derived tables join only to ORDR, so they multiply: an order with 2 open
			// proposals and 3 open pick lists yields 6 rows.
			sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(pickListTableName, "BaseEntry"), SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"));

			// Only orders with document status "O" are returned.
			sb.AppendFormat("\r\n WHERE {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocStatus"), SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));

			// As in GetAllOpenSalesOrders, a null or empty cardCode returns orders of every
			// customer.
			if (!string.IsNullOrEmpty(cardCode))
            {
				sb.AppendFormat("\r\n AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("ORDR", "CardCode"), SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, cultureInfo));
			}

			return sb.ToString();
		}

		#endregion
	}
}
