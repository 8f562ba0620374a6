/*
 * Builds SQL SELECT text, without running it, that reads the shipping type (OSHP) flags, code and
 * name for pick-list data, either for a master LUID or for one pick-list document. Both methods
 * take a DbQueryBuilder from the given DbTool, append clauses strictly in SQL clause order, and
 * return the builder's string, with the integer key concatenated into the WHERE clause. Each query
 * walks from pick-list rows to the proposal lines in TORDENIA_PLPL, then left-joins the base
 * document as either a sales order (RDR1/ORDR) or an invoice (INV1/OINV), each with its own OSHP
 * alias. IFNULL takes the order-side OSHP1 value first and the invoice-side OSHP2 value second.
 */
using System.Linq;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data {
	public static partial class SboCommands {
		/// <summary>
		/// Returns a query with one row per joined pick-list line whose moved logistic unit is
		/// linked to masterLuid. The shipping type is always matched on the order or invoice header
		/// TrnspCode. Rows are not made distinct, so several lines with the same shipping type
		/// yield repeated rows.
		/// </summary>
		public static string GetShippingTypeOnHeaderForMasterLUID(int masterLuid, DbTool dbTool) {
			// Each call gets a fresh builder from dbTool, and every append below goes into it, so
			// the calls must stay in SQL clause order.
			DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();

			queryBuilder.Append("SELECT ");
			// U_TORDENIA_AUSH falls back twice: the order-side OSHP1 value, then the invoice-side
			// OSHP2 value, then the literal 'N'. For example, with no matching order row but an
			// invoice shipping type whose flag is 'Y', the result is 'Y'; with neither, it is 'N'.
			queryBuilder.AppendFormat(" " + queryBuilder.IFNULL + "( {0}, " + queryBuilder.IFNULL + "({1}, 'N' )) AS {2} ", SqlCommandHelper.EscapeTableColumnName("OSHP1", "U_TORDENIA_AUSH"),
				SqlCommandHelper.EscapeTableColumnName("OSHP2", "U_TORDENIA_AUSH"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_AUSH"));
			// Code and name have only the two-level fallback, so they are NULL when neither the
			// order branch nor the invoice branch found a shipping type.
			queryBuilder.AppendFormat(", " + queryBuilder.IFNULL + "( {0}, {1}) AS {2} ", SqlCommandHelper.EscapeTableColumnName("OSHP1", "TrnspCode"),
				SqlCommandHelper.EscapeTableColumnName("OSHP2", "TrnspCode"), SqlCommandHelper.EscapeColumnName("TrnspCode"));
			queryBuilder.AppendFormat(", " + queryBuilder.IFNULL + "( {0}, {1}) AS {2} ", SqlCommandHelper.EscapeTableColumnName("OSHP1", "TrnspName"),
				SqlCommandHelper.EscapeTableColumnName("OSHP2", "TrnspName"), SqlCommandHelper.EscapeColumnName("TrnspName"));
			queryBuilder.Append(" FROM ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
			queryBuilder.Append(" INNER JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
			queryBuilder.Append(" ON ");
			// Pick-list lines are tied to their header by DocEntry; the header is the root table
			// of the FROM clause.
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "DocEntry");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLHE", "DocEntry");
			queryBuilder.Append(" INNER JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"));
			queryBuilder.Append(" ON ");
			// TORDENIA_LPLM maps each pick-list line (header DocEntry plus line number) to a move
			// document line, which is how the query reaches the moved logistic unit.
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LPLM", "PickListDocEntry");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLHE", "DocEntry");
			queryBuilder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LPLM", "PickListLineNum");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "LineNum");
			queryBuilder.Append(" INNER JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MVLI"));
			// The builder's WITH_NOLOCK token is placed right after the table name and before ON,
			// where a table hint belongs.
			queryBuilder.Append(queryBuilder.WITH_NOLOCK);
			queryBuilder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LPLM", "MoveDocEntry");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_MVLI", "DocEntry");
			queryBuilder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LPLM", "MoveLineNum");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_MVLI", "LineNum");
			// The linked-LUID subselect is joined under the alias TORDENIA_LMLU, so the ON clause and
			// the WHERE filter below must use that alias.
			GetLinkedMasterLUIDSubSelect("\r\n INNER JOIN ", "TORDENIA_LMLU", queryBuilder);
			// This ON completes the join opened by GetLinkedMasterLUIDSubSelect and matches each
			// move line's destination logistic unit to a LUID from that subselect.
			queryBuilder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LMLU", "LUID");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_MVLI", "DestLogUnitIdentKey");
			queryBuilder.Append(" INNER JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
			queryBuilder.Append(" ON ");
			// Proposal lines are matched only through the header's PickListProposalEntry, not per
			// line, so each pick-list line joins every line of that proposal.
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "DocEntry");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLHE", "PickListProposalEntry");
			queryBuilder.Append(" LEFT JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("RDR1"));
			queryBuilder.Append(" ON ");
			// The LEFT JOIN keeps rows whose proposal line has no sales-order line. The ObjType =
			// BaseType condition lets the proposal line's base type decide whether this branch or
			// the INV1 branch below matches.
			SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "DocEntry");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseEntry");
			queryBuilder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "LineNum");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseLine");
			queryBuilder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "ObjType");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseType");
			queryBuilder.Append(" LEFT JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("ORDR"));
			queryBuilder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "DocEntry");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "ORDR", "DocEntry");
			queryBuilder.Append(" LEFT JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("OSHP"));
			// OSHP is joined twice, under the aliases OSHP1 and OSHP2, so the SELECT list can tell
			// the order's shipping type from the invoice's.
			queryBuilder.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName("OSHP1"));
			SqlCommandHelper.AddTableColumnName(queryBuilder, "OSHP1", "TrnspCode");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "ORDR", "TrnspCode");
			queryBuilder.Append(" LEFT JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("INV1"));
			queryBuilder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "DocEntry");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseEntry");
			queryBuilder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "LineNum");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseLine");
			queryBuilder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "ObjType");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseType");
			queryBuilder.Append(" LEFT JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("OINV"));
			queryBuilder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "DocEntry");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "OINV", "DocEntry");
			queryBuilder.Append(" LEFT JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("OSHP"));
			// Second OSHP instance, matched on the invoice header's TrnspCode; its columns are the
			// fallback inside the IFNULL expressions.
			queryBuilder.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName("OSHP2"));
			SqlCommandHelper.AddTableColumnName(queryBuilder, "OSHP2", "TrnspCode");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "OINV", "TrnspCode");

			queryBuilder.Append(" WHERE ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LMLU", "MasterLUID");
			// masterLuid is an int, so it is concatenated as digits rather than passed as a
			// parameter; for example, 42 gives "... = 42".
			queryBuilder.Append(" = " + masterLuid);
			return queryBuilder.ToString();
		}

		/// <summary>
		/// Returns a query for one pick-list document. DISTINCT collapses lines that share the same
		/// shipping type and route flag into one row each. linkOnHeader chooses whether OSHP is
		/// matched on the order/invoice header TrnspCode or on the line-level TrnsCode of
		/// RDR1/INV1.
		/// </summary>
		public static string GetQueryGetShippingTypeForPickList(int pickListDocEntry, bool linkOnHeader, DbTool dbTool) {
			DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();
			queryBuilder.Append("SELECT DISTINCT ");
			queryBuilder.AppendFormat(" " + queryBuilder.IFNULL + "( {0}, " + queryBuilder.IFNULL + "({1}, 'N' )) AS {2} ", SqlCommandHelper.EscapeTableColumnName("OSHP1", "U_TORDENIA_AUSH"),
				SqlCommandHelper.EscapeTableColumnName("OSHP2", "U_TORDENIA_AUSH"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_AUSH"));
			// Unlike the master-LUID query, this one also returns U_TORDENIA_AUIN, with the same
			// fallback order: order side, then invoice side, then 'N'.
			queryBuilder.AppendFormat(", " + queryBuilder.IFNULL + "( {0}, " + queryBuilder.IFNULL + "({1}, 'N' )) AS {2} ", SqlCommandHelper.EscapeTableColumnName("OSHP1", "U_TORDENIA_AUIN"),
				SqlCommandHelper.EscapeTableColumnName("OSHP2", "U_TORDENIA_AUIN"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_AUIN"));
			queryBuilder.AppendFormat(", " + queryBuilder.IFNULL + "( {0}, {1}) AS {2} ", SqlCommandHelper.EscapeTableColumnName("OSHP1", "TrnspCode"),
				SqlCommandHelper.EscapeTableColumnName("OSHP2", "TrnspCode"), SqlCommandHelper.EscapeColumnName("TrnspCode"));
			queryBuilder.AppendFormat(", " + queryBuilder.IFNULL + "( {0}, {1}) AS {2} ", SqlCommandHelper.EscapeTableColumnName("OSHP1", "TrnspName"),
				SqlCommandHelper.EscapeTableColumnName("OSHP2", "TrnspName"), SqlCommandHelper.EscapeColumnName("TrnspName"));
			queryBuilder.Append(", ");
			// TORDENIA_RTHE is left-joined on the pick list's RouteKey, so IsPOD is NULL for pick lists
			// with no route.
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_RTHE", "IsPOD");
			queryBuilder.Append(" FROM ");
			// Here the line table is the root and the header is joined with WITH_NOLOCK; the WHERE
			// clause filters on the line table's DocEntry.
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
			queryBuilder.Append(" INNER JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
			queryBuilder.Append(queryBuilder.WITH_NOLOCK);
			queryBuilder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLHE", "DocEntry");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "DocEntry");
			queryBuilder.Append(" INNER JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
			queryBuilder.Append(" ON ");
			// Each line points at its own proposal line through BaseEntry and BaseLine, so the
			// match is made per line.
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "DocEntry");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "BaseEntry");
			queryBuilder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "LineNum");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "BaseLine");
			// Only pick-list lines whose base type is the proposal object TORDENIA_PLPH are joined to
			// the proposal lines; other lines are dropped by this INNER JOIN and add nothing to
			// the result.
			queryBuilder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "BaseType");
			queryBuilder.Append(" = " + queryBuilder.AsString("TORDENIA_PLPH"));
			queryBuilder.Append(" LEFT JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RTHE"));
			queryBuilder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_RTHE", "DocEntry");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLHE", "RouteKey");
			queryBuilder.Append(" LEFT JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("RDR1"));
			queryBuilder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "DocEntry");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseEntry");
			queryBuilder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "LineNum");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseLine");
			queryBuilder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "ObjType");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseType");
			queryBuilder.Append(" LEFT JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("ORDR"));
			queryBuilder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "DocEntry");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "ORDR", "DocEntry");
			queryBuilder.Append(" LEFT JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("OSHP"));
			queryBuilder.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName("OSHP1"));
			SqlCommandHelper.AddTableColumnName(queryBuilder, "OSHP1", "TrnspCode");
			queryBuilder.Append(" = ");
			// With linkOnHeader true, OSHP1 matches ORDR.TrnspCode; otherwise it matches
			// RDR1.TrnsCode, so a pick list whose order lines carry different shipping types can
			// yield several rows. The ORDR join is still emitted in the second case.
			if (linkOnHeader) {
				SqlCommandHelper.AddTableColumnName(queryBuilder, "ORDR", "TrnspCode");
			} else {
				SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "TrnsCode");
			}
			queryBuilder.Append(" LEFT JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("INV1"));
			queryBuilder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "DocEntry");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseEntry");
			queryBuilder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "LineNum");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseLine");
			queryBuilder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "ObjType");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseType");
			queryBuilder.Append(" LEFT JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("OINV"));
			queryBuilder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "DocEntry");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "OINV", "DocEntry");
			queryBuilder.Append(" LEFT JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("OSHP"));
			queryBuilder.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName("OSHP2"));
			SqlCommandHelper.AddTableColumnName(queryBuilder, "OSHP2", "TrnspCode");
			queryBuilder.Append(" = ");
			// The invoice side uses the same flag as the order side, so OSHP1 and OSHP2 are
			// resolved at the same level, header or line.
			if (linkOnHeader) {
				SqlCommandHelper.AddTableColumnName(queryBuilder, "OINV", "TrnspCode");
			} else {
				SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "TrnsCode");
			}
			queryBuilder.Append(" WHERE ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "DocEntry");
			// pickListDocEntry is concatenated as an integer literal; for example, 1050 yields
			// "... = 1050".
			queryBuilder.Append(" = " + pickListDocEntry);

			return queryBuilder.ToString();
		}
	}
}
