/*
 * Builds SQL text, without running it, for matching purchase order lines with sales order lines.
 * GetPOLines lists open purchase lines of inventory items, each with the open sales line it links
 * to, if any, plus a LinkType saying how the link was found. GetUnlinkedSOLines lists the open
 * sales lines of one item that no purchase line points at. Both resolve a link the same way: the
 * U_TORDENIA fields on POR1 when set, otherwise the standard BaseEntry and BaseLine. Identifiers
 * are quoted through SqlCommandHelper, and filter values go through the builder that the caller's
 * DbTool supplies.
 */
using System;
using System.Globalization;
using System.Linq;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.SolnoNex.SearchParams;


namespace Fensanix.Sbo.Logex.SolnoNex
{
	public static class SboCommands
	{
		/// <summary>
		/// Prefix for the sales-side column aliases in GetPOLines and for the alias of the second
		/// OITM join. For example, ORDR.CardCode comes back as s_CardCode next to the purchase
		/// CardCode.
		/// </summary>
		public static string SALES_PREFIX = "s_";
		/// <summary>
		/// Name of the computed column in GetPOLines; SAP and PDMX below are the only non-NULL
		/// values it can hold.
		/// </summary>
		public static string LINK_TYPE = "LinkType";
		public static string SAP = "SAP";
		public static string PDMX = "PDMX";
		
		/// <summary>
		/// Builds one query in a fixed order: purchase columns, the LinkType CASE, sales columns,
		/// joins, fixed WHERE conditions, one AND clause per filter set in queryParams, and ORDER
		/// BY. queryParams is dereferenced without a null check, so it must not be null; its null
		/// or empty members add no clause.
		/// </summary>
		public static string GetPOLines(LinkPoSoManagerParams queryParams, DbTool dbTool)
		{
			// Identifiers below go through SqlCommandHelper, while filter values from queryParams
			// go through this builder's AsString and AsOwnType.
			DbQueryBuilder query = dbTool.GetQueryBuilder();
			query.Append("SELECT ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OPOR", "CardCode"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OPOR", "CardName"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OPOR", "DocDueDate"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OPOR", "DocEntry"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OPOR", "DocNum"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("POR1", "LineNum"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("POR1", "ItemCode"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OITM", "ItemName"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("POR1", "Quantity"));
			query.Append(", ");
			
			// LinkType
			query.Append(SqlCommandHelper.EscapeColumnName(LINK_TYPE));
			query.Append(" = ");
			// PDMX is tested first, so a line whose U_TORDENIA_BATY is 17 reports PDMX even when
			// BaseType is also 17. The SAP branch also needs a matched RDR1 row. Any other line
			// falls through the CASE and gets NULL.
			query.Append("\n CASE WHEN \n");
			query.Append(SqlCommandHelper.EscapeTableColumnName("POR1", "U_TORDENIA_BATY"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(17.ToString(), CultureInfo.InvariantCulture));
			query.Append(" THEN ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(PDMX, CultureInfo.InvariantCulture));
			query.Append("\n WHEN \n");
			query.Append(SqlCommandHelper.EscapeTableColumnName("POR1", "BaseType"));
			query.Append(" = ");
			query.Append(17);
			query.AppendFormat(" AND {0} IS NOT NULL", SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"));
			query.Append(" THEN ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SAP, CultureInfo.InvariantCulture));
			// The LinkType = CASE ... END form is the alias = expression syntax, so the CASE
			// result comes back as a column named LinkType.
			query.Append("\n END, \n");

			// These columns are NULL for a purchase line with no matching RDR1 row.
			query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("ORDR", "CardCode", SboCommands.SALES_PREFIX + "CardCode"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("ORDR", "CardName", SboCommands.SALES_PREFIX + "CardName"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("ORDR", "DocDueDate", SboCommands.SALES_PREFIX + "DocDueDate"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("ORDR", "DocEntry", SboCommands.SALES_PREFIX + "DocEntry"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("ORDR", "DocNum", SboCommands.SALES_PREFIX + "DocNum"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("RDR1", "LineNum", SboCommands.SALES_PREFIX + "LineNum"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("RDR1", "ItemCode", SboCommands.SALES_PREFIX + "ItemCode"));
			query.Append(", ");
			// The sales item name comes from a second OITM join under the alias s_OITM, because
			// the plain OITM alias already belongs to the purchase item.
			query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(SboCommands.SALES_PREFIX + "OITM", "ItemName", SboCommands.SALES_PREFIX + "ItemName"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("RDR1", "Quantity", SboCommands.SALES_PREFIX + "Quantity"));

			query.Append("\n FROM ");
			query.Append(SqlCommandHelper.EscapeTableName("OPOR"));

			// These are inner joins, so a purchase line whose header or item row is missing drops
			// out of the result.
			query.Append("\n INNER JOIN ");
			query.Append(SqlCommandHelper.EscapeTableName("POR1"));
			query.Append(" ON ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("POR1", "DocEntry"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OPOR", "DocEntry"));

			query.Append("\n INNER JOIN ");
			query.Append(SqlCommandHelper.EscapeTableName("OITM"));
			query.Append(" ON ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OITM", "ItemCode"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("POR1", "ItemCode"));

			// LEFT JOIN keeps purchase lines that have no sales line. The U_TORDENIA link fields take
			// priority over the standard base fields through COALESCE. Only open sales lines are
			// matched, so a line linked to a closed sales line looks unlinked.
			query.Append("\n LEFT JOIN ");
			query.Append(SqlCommandHelper.EscapeTableName("RDR1"));
			query.AppendFormat(" ON {0} = COALESCE({1}, {2})", SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("POR1", "U_TORDENIA_BAEN"), SqlCommandHelper.EscapeTableColumnName("POR1", "BaseEntry"));
			query.AppendFormat(" AND {0} = COALESCE({1}, {2})", SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"), SqlCommandHelper.EscapeTableColumnName("POR1", "U_TORDENIA_BALI"), SqlCommandHelper.EscapeTableColumnName("POR1", "BaseLine"));
			query.AppendFormat(" AND (({0} = -1 AND {1} = {2}) OR {0} = {3})",
								SqlCommandHelper.EscapeTableColumnName("POR1", "BaseType"),
								SqlCommandHelper.EscapeTableColumnName("POR1", "U_TORDENIA_BATY"),
								SqlCommandHelper.FormatAndEscapeColumnValue(17.ToString(), CultureInfo.InvariantCulture),
								17);
			query.Append(" AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("RDR1", "LineStatus"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", CultureInfo.InvariantCulture));
			
			query.AppendFormat("\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("ORDR"));
			// A BaseType of -1 means the line has no standard base document, so the order type
			// comes from U_TORDENIA_BATY. Otherwise BaseType must equal ORDR.ObjType.
			query.AppendFormat("\r\n ON (({0} = -1 AND {1} = {2}) OR ({0} > -1 AND {1} = {3}))",
								SqlCommandHelper.EscapeTableColumnName("POR1", "BaseType"),
								SqlCommandHelper.EscapeTableColumnName("ORDR", "ObjType"),
								SqlCommandHelper.EscapeTableColumnName("POR1", "U_TORDENIA_BATY"),
								SqlCommandHelper.EscapeTableColumnName("POR1", "BaseType"));
			query.AppendFormat(" AND {0} = COALESCE({1}, {2})", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("POR1", "U_TORDENIA_BAEN"), SqlCommandHelper.EscapeTableColumnName("POR1", "BaseEntry"));
			// Confirmed sits in the ON clause, not in WHERE, so an unconfirmed sales order does
			// not drop the purchase line. RDR1 still matched, so the s_ line columns and LinkType
			// stay filled, while the s_ header columns from ORDR come back NULL.
			query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ORDR", "Confirmed"), SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
			
			// Tying ORDR to RDR1.DocEntry means ORDR never joins when RDR1 did not, for example
			// when the sales line is closed, because a comparison with NULL is never true.
			query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"));

			// s_OITM follows RDR1.ItemCode, so it is NULL whenever no sales line matched; the IS
			// NULL test in the WHERE clause depends on that.
			query.Append("\n LEFT JOIN ");
			query.Append(SqlCommandHelper.EscapeTableNameWithAlias("OITM", SboCommands.SALES_PREFIX + "OITM"));
			query.Append(" ON ");
			query.Append(SqlCommandHelper.EscapeTableColumnName(SboCommands.SALES_PREFIX + "OITM", "ItemCode"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("RDR1", "ItemCode"));

			// Fixed conditions: the purchase order is open, not cancelled and confirmed, its line
			// is open, and the purchase item is an inventory item.
			query.AppendFormat("\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocStatus"), SqlCommandHelper.FormatAndEscapeColumnValue("O", CultureInfo.InvariantCulture));
			query.Append("\n AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OPOR", "CANCELED"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("N", CultureInfo.InvariantCulture));
			query.Append("\n AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OPOR", "Confirmed"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
			query.Append("\n AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("POR1", "LineStatus"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", CultureInfo.InvariantCulture));
			query.Append("\n AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OITM", "InvntItem"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
			// The IS NULL branch keeps purchase lines that have no sales line. A purchase line
			// linked to a sales line whose item has InvntItem set to a value other than Y is
			// removed from the result entirely, not shown as unlinked.
			query.Append("\n AND ( ");
			query.Append(SqlCommandHelper.EscapeTableColumnName(SboCommands.SALES_PREFIX + "OITM", "InvntItem"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
			query.Append(" OR ");
			query.Append(SqlCommandHelper.EscapeTableColumnName(SboCommands.SALES_PREFIX + "OITM", "InvntItem"));
			query.Append(" IS NULL) ");

			// ItemCodeFrom alone gives an exact match. Both bounds give an inclusive range
			// compared as text under the database collation; for example, A100 and A199 keep A100,
			// A150 and A199. ItemCodeTo without ItemCodeFrom adds no clause.
			if (!String.IsNullOrEmpty(queryParams.ItemCodeFrom))
			{
				query.Append("\n AND ");
				if (!String.IsNullOrEmpty(queryParams.ItemCodeTo))
				{
					query.Append(SqlCommandHelper.EscapeTableColumnName("OITM", "ItemCode"));
					query.Append(" >= ");
					query.Append(query.AsString(queryParams.ItemCodeFrom));
					query.Append(" AND ");
					query.Append(SqlCommandHelper.EscapeTableColumnName("OITM", "ItemCode"));
					query.Append(" <= ");
					query.Append(query.AsString(queryParams.ItemCodeTo));
				}
				else
				{
					query.Append(SqlCommandHelper.EscapeTableColumnName("OITM", "ItemCode"));
					query.Append(" = ");
					query.Append(query.AsString(queryParams.ItemCodeFrom));
				}
			}

			// The vendor filter on OPOR.CardCode follows the item filter's rules: exact match for
			// VendorFrom alone, inclusive range with both, and nothing for VendorTo alone.
			if (!String.IsNullOrEmpty(queryParams.VendorFrom))
			{
				if (!String.IsNullOrEmpty(queryParams.VendorTo))
				{
					query.Append("\n AND ");
					query.Append(SqlCommandHelper.EscapeTableColumnName("OPOR", "CardCode"));
					query.Append(" >= ");
					query.Append(query.AsString(queryParams.VendorFrom));
					query.Append(" AND ");
					query.Append(SqlCommandHelper.EscapeTableColumnName("OPOR", "CardCode"));
					query.Append(" <= ");
					query.Append(query.AsString(queryParams.VendorTo));
				}
				else
				{
					query.Append("\n  AND ");
					query.Append(SqlCommandHelper.EscapeTableColumnName("OPOR", "CardCode"));
					query.Append(" = ");
					query.Append(query.AsString(queryParams.VendorFrom));
				}
			}

			// A null or empty ItemGroups adds no clause; otherwise the purchase item's group must
			// be in the list, so groups 100 and 105 keep items of either group.
			if (queryParams.ItemGroups != null && queryParams.ItemGroups.Count > 0)
			{
				query.Append("\n  AND ");
				query.Append(SqlCommandHelper.EscapeTableColumnName("OITM", "ItmsGrpCod"));
				query.AppendFormat(" IN ( {0} )", query.AsOwnType(queryParams.ItemGroups));
			}

			// The warehouse is matched on the purchase line's WhsCode, so one order can contribute
			// some of its lines and not others.
			if (!String.IsNullOrEmpty(queryParams.SboWarehouse))
			{
				query.Append("\n AND ");
				query.Append(SqlCommandHelper.EscapeTableColumnName("POR1", "WhsCode"));
				query.Append(" = ");
				query.Append(query.AsOwnType(queryParams.SboWarehouse));
			}

			// This is only an inclusive upper bound on the purchase header's due date, with no
			// lower bound.
			if (queryParams.DueDateTo != null)
			{
				query.Append("\n AND ");
				query.Append(SqlCommandHelper.EscapeTableColumnName("OPOR", "DocDueDate"));
				query.Append(" <= ");
				query.Append(query.AsOwnType(queryParams.DueDateTo.Value));
			}

			// Sorting by vendor, purchase order and line number keeps the lines of each order
			// together and in line order.
			query.Append("\n ORDER BY ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OPOR", "CardCode"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OPOR", "DocEntry"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("POR1", "LineNum"));

			return query.ToString();
		}

		/// <summary>
		/// Returns open sales order lines for one item that have no purchase line linked by either
		/// the U_TORDENIA fields or the standard base fields.
		/// </summary>
		public static string GetUnlinkedSOLines(DbTool dbTool, string itemCode)
		{
			// Same builder pattern as GetPOLines, but ORDR and RDR1 drive the query and POR1 is
			// used only to test whether a link exists.
			DbQueryBuilder query = dbTool.GetQueryBuilder();

			query.Append("SELECT ");
			// The aliases match the column names, so the result uses the same names as the
			// unprefixed purchase columns of GetPOLines.
			query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("ORDR", "CardCode", "CardCode"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("ORDR", "CardName", "CardName"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("ORDR", "DocDueDate", "DocDueDate"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("ORDR", "DocEntry", "DocEntry"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("ORDR", "DocNum", "DocNum"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("RDR1", "LineNum", "LineNum"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("RDR1", "ItemCode", "ItemCode"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("OITM", "ItemName", "ItemName"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("RDR1", "Quantity", "Quantity"));

			query.Append("\n FROM \n");
			query.Append(SqlCommandHelper.EscapeTableName("ORDR"));

			query.Append("\n INNER JOIN ");
			query.Append(SqlCommandHelper.EscapeTableName("RDR1"));
			query.Append(" ON ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"));

			query.Append("\n INNER JOIN ");
			query.Append(SqlCommandHelper.EscapeTableName("OITM"));
			query.Append(" ON ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OITM", "ItemCode"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("RDR1", "ItemCode"));

			query.AppendFormat("\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("POR1"));
			// This uses the same ObjType rule as the ORDR join in GetPOLines, with the U_TORDENIA
			// fields taking priority over BaseEntry and BaseLine. No status of the purchase line
			// or its order is checked, so a closed or cancelled purchase line still counts as a
			// link and keeps the sales line out of the result.
			query.AppendFormat("\r\n ON (({0} = -1 AND {1} = {2}) OR ({0} > -1 AND {1} = {3}))",
								SqlCommandHelper.EscapeTableColumnName("POR1", "BaseType"),
								SqlCommandHelper.EscapeTableColumnName("ORDR", "ObjType"),
								SqlCommandHelper.EscapeTableColumnName("POR1", "U_TORDENIA_BATY"),
								SqlCommandHelper.EscapeTableColumnName("POR1", "BaseType"));

			query.AppendFormat(" AND {0} = COALESCE({1}, {2})", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("POR1", "U_TORDENIA_BAEN"), SqlCommandHelper.EscapeTableColumnName("POR1", "BaseEntry"));
			query.AppendFormat(" AND {0} = COALESCE({1}, {2})", SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"), SqlCommandHelper.EscapeTableColumnName("POR1", "U_TORDENIA_BALI"), SqlCommandHelper.EscapeTableColumnName("POR1", "BaseLine"));
			// With Confirmed in the ON clause, no purchase line can join an unconfirmed sales
			// order, so all of its open lines for the item pass the IS NULL test and are returned
			// as unlinked.
			query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ORDR", "Confirmed"), SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));

			query.AppendFormat("\n WHERE ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("RDR1", "LineStatus"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", CultureInfo.InvariantCulture));
			query.Append("\n AND ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("OITM", "InvntItem"));
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
			query.Append("\n AND ");
			// Every row for a sales line with one or more linked purchase lines is removed here,
			// so several links to one sales line never multiply the result.
			query.Append(SqlCommandHelper.EscapeTableColumnName("POR1", "DocEntry"));
			query.Append(" IS NULL "); // PO is not linked
			query.Append("\n AND ");
			// Exact match on the single item code passed in, handed to the builder as a string
			// value.
			query.Append(SqlCommandHelper.EscapeTableColumnName("OITM", "ItemCode"));
			query.Append(" = ");
			query.Append(query.AsString(itemCode));

			// The line number is not in the sort, so the order of lines within one sales order is
			// left to the database.
			query.Append("\n ORDER BY ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("ORDR", "CardCode"));
			query.Append(", ");
			query.Append(SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"));

			return query.ToString();
		}
	}
}
