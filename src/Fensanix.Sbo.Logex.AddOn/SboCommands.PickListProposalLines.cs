/*
 * Builds, as one SQL string, the read of every line of a pick list proposal, joined to the
 * document line it came from and to stock figures for one warehouse. The shared proposal-line
 * column list is built first and saved. The builder is then cleared and reused to write the outer
 * SELECT. It wraps a derived table made of five UNION branches, one per kind of source document,
 * and each branch repeats the saved list. The outer query then attaches item, batch, lock, sales
 * employee, stock and pallet data through joins. The method only returns the text, and the caller
 * runs it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.AddOn
{
    public static partial class SboCommands
    {
		#region Outbound

		#region Pick

		#region Pick List Proposal

		#region Get

		/// <summary>
		/// Builds one SQL statement that lists every line of pick list proposal
		/// pickListProposalEntry with its source document line, free, locked and available stock
		/// for tordeniaWarehouse, batch, sales employee and pallet data. Each source document type is
		/// its own UNION branch inside the derived table T_DOC; the outer query adds stock and
		/// lookups per row.
		/// </summary>
		internal static string GetQueryGetAllPickListProposalLines(int pickListProposalEntry, string tordeniaWarehouse, BaseDocumentOrderBy orderBy, DbTool dbTool)
        {
            // One builder writes the shared column list and then the whole statement, so the order
            // of Append calls is the order of the final SQL.
            var builder = dbTool.GetQueryBuilder(false);
            // This first part is the column list that every UNION branch shares. Because UNION
            // matches columns by position, each branch must follow it with the same five columns
            // in the same order: BaseDocNum, CancelDate, SlpCode, ShipDate, OpenQty.
            builder.Append("SELECT ");
			builder.AddTableColumnNameWithAs("TORDENIA_PLPL", "InternalKey", "InternalKey");
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("TORDENIA_PLPL", "LineNum", "LineNum");
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("TORDENIA_PLPL", "BaseType", "BaseType");
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("TORDENIA_PLPL", "BaseEntry", "BaseEntry");
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("TORDENIA_PLPL", "BaseLine", "BaseLine");
			builder.Append(", ");
            builder.AddTableColumnNameWithAs("TORDENIA_PLPL", "ItemCode", "ItemCode");
			builder.Append(", ");
            builder.AddTableColumnNameWithAs("TORDENIA_PLPL", "Dscription", "Dscription");
			builder.Append(", ");
			// The proposal quantity gets a new alias here, and the outer AvailableQty formula
			// reads it under that alias.
			builder.AddTableColumnNameWithAs("TORDENIA_PLPL", "Quantity", "QuantityOnPickListProposalLine");
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("TORDENIA_PLPL", "Uom", "InvntryUom");
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("TORDENIA_PLPL", "QuantityPerUom", "QuantityPerUom");
            builder.Append(", ");
			builder.AddTableColumnNameWithAs("TORDENIA_PLPL", "QuantityUom2", "QuantityUom2OnPickListProposalLine");
            builder.Append(", ");
			builder.AddTableColumnNameWithAs("TORDENIA_PLPL", "Uom2", "U_TORDENIA_UOM2");
			builder.Append(", ");
			// This column keeps its own name with no alias, because the outer joins to
			// TORDENIA_ITRI, T_INV and T_LOCK look it up as T_DOC.ItemTransactionalInfoKey.
			builder.AddTableColumnName("TORDENIA_PLPL", "ItemTransactionalInfoKey");
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("TORDENIA_PLPL", "LogUnitIdentKey", "LogUnitIdentKey");
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("TORDENIA_PLPL", "QualityStatusCode", "QualityStatusCode");
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("TORDENIA_PLPL", "NotExpiredStockStatus", "NotExpiredStockStatus");
            builder.Append(", ");
			builder.AddTableColumnNameWithAs("TORDENIA_PLPL", "FullStockStatus", "FullStockStatus");
            builder.Append(", ");
			builder.AddTableColumnNameWithAs("TORDENIA_PLPL", "PickListQuantity", "PickListQuantity");
            // IsPickListGenerated is 'X' for any non-zero PickListQuantity, for example 3 or -1.
            // It is a blank for 0 and also for NULL, because NULL <> 0 is not true and falls to
            // the ELSE.
            builder.Append(", CASE WHEN ");
            builder.AddTableColumnName("TORDENIA_PLPL", "PickListQuantity");
            builder.Append(" <> 0 THEN 'X' ELSE ' ' END AS ");
			builder.Append(SqlCommandHelper.EscapeColumnName("IsPickListGenerated"));
            builder.Append(", ");
            builder.AddTableColumnNameWithAs("TORDENIA_PLPL", "MinimumQuantityUom2Required", "MinimumQuantityUom2Required");
			// The text is saved before Clear so it can be pasted into each UNION branch; calling
			// Clear first would lose it.
			var selectPart1 = builder.ToString();

            builder.Clear();
			// T_DOC.* passes every column of the derived table through, so a column added to
			// selectPart1 or to all branches shows up in the result without changing this line.
			builder.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("T_DOC"));
            builder.Append(", ");
			builder.AddTableColumnNameWithAs("TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars", "CodeBars");
			// FreeQuantityOnSalesOrderLine is OpenQty minus the summed locked quantity, with no
			// lock row counted as 0. For example, open 10 and locked 4 gives 6, and open 10 with
			// no lock gives 10. TORDENIA_DOLL here is the grouped subquery alias, not the raw
			// table.
			builder.AppendFormat(", {0} - " + builder.IFNULL + "( {1}, 0 ) AS {2} ", SqlCommandHelper.EscapeTableColumnName("T_DOC", "OpenQty"),
				SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "LockedQuantity"), SqlCommandHelper.EscapeColumnName("FreeQuantityOnSalesOrderLine"));
            builder.Append(", ");
			builder.AddTableColumnNameWithAs("TORDENIA_ITRI", "BatchNumber", "BatchNumber");
            builder.Append(", ");
            builder.AddTableColumnNameWithAs("TORDENIA_ITRI", "BestBeforeDate",
				"BestBeforeDate");
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("OSLP", "SlpName", "SalesEmployee");
			// OrderedQty is the IBT1 quantity divided by QuantityPerUom, where a factor of 0 or
			// NULL is taken as 1. When the IBT1 quantity is 0 or NULL, OpenQty is used as it is,
			// not divided. For example, IBT1 24 at factor 6 gives 4, and no IBT1 row gives
			// OpenQty.
			builder.AppendFormat(", " + builder.IFNULL + "( NULLIF( {0}, 0) / " + builder.IFNULL + "( NULLIF( {3}, 0 ), 1 ), {1} ) AS {2}",
				SqlCommandHelper.EscapeTableColumnName("IBT1", "Quantity"),
				SqlCommandHelper.EscapeTableColumnName("T_DOC", "OpenQty"),
				SqlCommandHelper.EscapeColumnName("OrderedQty"),
				SqlCommandHelper.EscapeTableColumnName("T_DOC", "QuantityPerUom")
			);
			// AvailableQty is (warehouse stock + proposal quantity × QuantityPerUom − locked
			// stock) / QuantityPerUom, with each missing part taken as 0 and a missing factor as
			// 1. For example, stock 100, proposal 2 at 6 and 40 locked give (100 + 12 − 40) / 6 =
			// 12. A QuantityPerUom of 0 is taken as 1, just like NULL.
			builder.AppendFormat(
				", ((" + builder.IFNULL + "( {0}, 0 ) + ( " + builder.IFNULL + "( {1}, 0) * " + builder.IFNULL + " ( NULLIF( {3}, 0 ) , 1 ) ) ) - " + builder.IFNULL + "( {2}, 0) ) / " + builder.IFNULL + "( NULLIF( {3}, 0 ) , 1) ",
				SqlCommandHelper.EscapeTableColumnName("T_INV", "Quantity"),
				SqlCommandHelper.EscapeTableColumnName("T_DOC", "QuantityOnPickListProposalLine"),
				SqlCommandHelper.EscapeTableColumnName("T_LOCK", "Quantity"),
				SqlCommandHelper.EscapeTableColumnName("T_DOC", "QuantityPerUom")
			);
			builder.Append(" AS ");
			builder.Append(SqlCommandHelper.EscapeTableName("AvailableQty"));
			builder.Append(", ");
			// The pallet columns come from T_LUID and stay NULL when the line has no logistic unit
			// or the pallet holds none of the line's item.
			builder.AddTableColumnNameWithAs("T_LUID", "IsFullPallet", "IsFullPallet");
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("T_LUID", "Quantity", "QuantityOnLUID");
			// The derived table T_DOC starts here; it ends with the alias written at the closing
			// parenthesis after the last branch.
			builder.Append("\r\n FROM (");
			builder.Append(selectPart1);
			// BaseDocNum shows as document number, then a dot, then the 1-based line position; for
			// example, DocNum 5012 and VisOrder 0 give "5012.1".
			builder.AppendFormat(", CAST( {0} AS VARCHAR ) + '.' + CAST( {1} + 1 AS VARCHAR ) AS {2}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocNum"),
				SqlCommandHelper.EscapeTableColumnName("RDR1", "VisOrder"), SqlCommandHelper.EscapeColumnName("BaseDocNum"));
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("ORDR", "CancelDate", "CancelDate");
			builder.Append(", ");
			// SlpCode keeps its own name because the outer join to OSLP reads T_DOC.SlpCode.
			builder.AddTableColumnName("ORDR", "SlpCode");
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("RDR1", "ShipDate", "ShipDate");
            builder.Append(", ");
			builder.AddTableColumnName("RDR1", "OpenQty");
			builder.Append("\r\n    FROM ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
			builder.Append("\r\n    INNER JOIN ");
			builder.Append(SqlCommandHelper.EscapeTableName("RDR1"));
			builder.Append(" ON ");
			builder.AddTableColumnName("TORDENIA_PLPL", "BaseType");
			// The line join fixes BaseType to the literal string, and the header join below also
			// requires ORDR.ObjType to equal BaseType. So a proposal line joins here only if both
			// its line and its header match.
			builder.Append(" = ", builder.AsString("17"));
			builder.Append(" AND ");
			builder.AddTableColumnName("TORDENIA_PLPL", "BaseEntry");
			builder.Append(" = ");
			builder.AddTableColumnName("RDR1", "DocEntry");
			builder.Append(" AND ");
			builder.AddTableColumnName("TORDENIA_PLPL", "BaseLine");
			builder.Append(" = ");
			builder.AddTableColumnName("RDR1", "LineNum");
			builder.Append("\r\n    INNER JOIN ");
			builder.Append(SqlCommandHelper.EscapeTableName("ORDR"));
			builder.Append(" ON ");
			builder.AddTableColumnName("ORDR", "DocEntry");
			builder.Append(" = ");
			builder.AddTableColumnName("TORDENIA_PLPL", "BaseEntry");
			builder.Append(" AND ");
			builder.AddTableColumnName("ORDR", "ObjType");
			builder.Append(" = ");
			builder.AddTableColumnName("TORDENIA_PLPL", "BaseType");
			builder.Append("\r\n    WHERE ");
            builder.AddTableColumnName("TORDENIA_PLPL", "DocEntry");
			// Each branch repeats this filter, so only lines of the requested proposal enter
			// T_DOC. The entry is appended as an integer, not as a quoted string.
			builder.Append(" = ", pickListProposalEntry);
			// UNION, not UNION ALL, so a row that is identical in every column is returned once
			// across branches.
			builder.Append("\r\n UNION ");
			builder.Append(selectPart1);
			// This branch has the same shape as the one above, but reads OINV and INV1 and matches
			// BaseType to its own literal.
			builder.AppendFormat(", CAST( {0} AS VARCHAR ) + '.' + CAST( {1} + 1 AS VARCHAR ) AS {2}", SqlCommandHelper.EscapeTableColumnName("OINV", "DocNum"),
				SqlCommandHelper.EscapeTableColumnName("INV1", "VisOrder"), SqlCommandHelper.EscapeColumnName("BaseDocNum"));
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("OINV", "CancelDate", "CancelDate");
			builder.Append(", ");
            builder.AddTableColumnName("OINV", "SlpCode");
			builder.Append(", ");
            builder.AddTableColumnNameWithAs("INV1", "ShipDate", "ShipDate");
            builder.Append(", ");
			builder.AddTableColumnName("INV1", "OpenQty");
            builder.Append("\r\n    FROM ");
            builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            builder.Append("\r\n    INNER JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName("INV1"));
            builder.Append(" ON ");
			builder.AddTableColumnName("TORDENIA_PLPL", "BaseType");
			builder.Append(" = ", builder.AsString("13"));
			builder.Append(" AND ");
			builder.AddTableColumnName("TORDENIA_PLPL", "BaseEntry");
            builder.Append(" = ");
			builder.AddTableColumnName("INV1", "DocEntry");
            builder.Append(" AND ");
			builder.AddTableColumnName("TORDENIA_PLPL", "BaseLine");
			builder.Append(" = ");
			builder.AddTableColumnName("INV1", "LineNum");
            builder.Append("\r\n    INNER JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName("OINV"));
            builder.Append(" ON ");
			builder.AddTableColumnName("OINV", "DocEntry");
			builder.Append(" = ");
            builder.AddTableColumnName("TORDENIA_PLPL", "BaseEntry");
            builder.Append(" AND ");
			builder.AddTableColumnName("OINV", "ObjType");
			builder.Append(" = ");
            builder.AddTableColumnName("TORDENIA_PLPL", "BaseType");
            builder.Append("\r\n    WHERE ");
            builder.AddTableColumnName("TORDENIA_PLPL", "DocEntry");
            builder.Append(" = ", pickListProposalEntry);

			builder.Append("\r\n UNION ");
			builder.Append(selectPart1);
			// This branch reads OWTQ and WTQ1; the table name and VisOrder are split over lines,
			// but the output column is still BaseDocNum.
			builder.AppendFormat(", CAST( {0} AS VARCHAR ) + '.' + CAST( {1} + 1 AS VARCHAR ) AS {2}",
				SqlCommandHelper.EscapeTableColumnName("OWTQ", "DocNum"),
				SqlCommandHelper.EscapeTableColumnName("WTQ1",
				"VisOrder"), SqlCommandHelper.EscapeColumnName("BaseDocNum"));
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("OWTQ", "CancelDate", "CancelDate");
			builder.Append(", ");
			builder.AddTableColumnName("OWTQ", "SlpCode");
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("WTQ1", "ShipDate", "ShipDate");
			builder.Append(", ");
			builder.AddTableColumnName("WTQ1", "OpenQty");
			builder.Append("\r\n    FROM ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
			builder.Append("\r\n    INNER JOIN ");
			builder.Append(SqlCommandHelper.EscapeTableName("WTQ1"));
			builder.Append(" ON ");
			builder.AddTableColumnName("TORDENIA_PLPL", "BaseType");
			builder.Append(" = ", builder.AsString("1250000001"));
			builder.Append(" AND ");
			builder.AddTableColumnName("TORDENIA_PLPL", "BaseEntry");
			builder.Append(" = ");
			builder.AddTableColumnName("WTQ1", "DocEntry");
			builder.Append(" AND ");
			builder.AddTableColumnName("TORDENIA_PLPL", "BaseLine");
			builder.Append(" = ");
			builder.AddTableColumnName("WTQ1", "LineNum");
			builder.Append("\r\n    INNER JOIN ");
			builder.Append(SqlCommandHelper.EscapeTableName("OWTQ"));
			builder.Append(" ON ");
			builder.AddTableColumnName("OWTQ", "DocEntry");
			builder.Append(" = ");
			builder.AddTableColumnName("TORDENIA_PLPL", "BaseEntry");
			builder.Append(" AND ");
			builder.AddTableColumnName("OWTQ", "ObjType");
			builder.Append(" = ");
			builder.AddTableColumnName("TORDENIA_PLPL", "BaseType");
			builder.Append("\r\n    WHERE ");
			builder.AddTableColumnName("TORDENIA_PLPL", "DocEntry");
			builder.Append(" = ", pickListProposalEntry);

			builder.Append("\r\n UNION ");
			builder.Append(selectPart1);
			// Line-level branch for OWOR. The position is LineNum + 1, not VisOrder; DueDate fills
			// both CancelDate and ShipDate; PlannedQty stands in as OpenQty.
			builder.AppendFormat(", CAST( {0} AS VARCHAR ) + '.' + CAST( {1} + 1 AS VARCHAR ) AS {2}", SqlCommandHelper.EscapeTableColumnName("OWOR", "DocNum"),
				SqlCommandHelper.EscapeTableColumnName("WOR1", "LineNum"), SqlCommandHelper.EscapeColumnName("BaseDocNum"));
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("OWOR", "DueDate", "CancelDate");
			builder.Append(", ");
			// The NULL SlpCode keeps the column count equal to the other branches. It also means
			// the OSLP join finds no sales employee for these rows.
			builder.AddNullColumnWithName("SlpCode");
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("OWOR", "DueDate", "ShipDate");
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("WOR1", "PlannedQty", "OpenQty");
			builder.Append("\r\n    FROM ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
			builder.Append("\r\n    INNER JOIN ");
			builder.Append(SqlCommandHelper.EscapeTableName("WOR1"));
			builder.Append(" ON ");
			builder.AddTableColumnName("TORDENIA_PLPL", "BaseType");
			builder.Append(" = ", builder.AsString("202"));
			builder.Append(" AND ");
			builder.AddTableColumnName("TORDENIA_PLPL", "BaseEntry");
			builder.Append(" = ");
			builder.AddTableColumnName("WOR1", "DocEntry");
			builder.Append(" AND ");
			builder.AddTableColumnName("TORDENIA_PLPL", "BaseLine");
			builder.Append(" = ");
			builder.AddTableColumnName("WOR1", "LineNum");
			builder.Append("\r\n    INNER JOIN ");
			builder.Append(SqlCommandHelper.EscapeTableName("OWOR"));
			builder.Append(" ON ");
			builder.AddTableColumnName("OWOR", "DocEntry");
			builder.Append(" = ");
			builder.AddTableColumnName("TORDENIA_PLPL", "BaseEntry");
			// Unlike the other branches, the header join compares BaseType to the literal here
			// rather than to OWOR.ObjType.
			builder.Append(" AND ", builder.AsString("202"));
			builder.Append(" = ");
			builder.AddTableColumnName("TORDENIA_PLPL", "BaseType");
			builder.Append("\r\n    WHERE ");
			builder.AddTableColumnName("TORDENIA_PLPL", "DocEntry");
			builder.Append(" = ", pickListProposalEntry);
			builder.Append("\r\n    AND ");
			// This branch takes OWOR rows whose Type is not 'D'; the next branch takes only Type
			// 'D'. The two branches never both return the same proposal line.
			builder.AddTableColumnName("OWOR", "Type");
			builder.Append(" != ", builder.AsString("D"));
			builder.Append("\r\n UNION ");
			builder.Append(selectPart1);
			// Header-level branch: the proposal line points at the OWOR header itself. BaseDocNum
			// ends in ".0", for example "5012.0", and the header PlannedQty is used as OpenQty.
			builder.AppendFormat(", CAST( {0} AS VARCHAR ) + '.' + CAST( 0 AS VARCHAR ) AS {1}", SqlCommandHelper.EscapeTableColumnName("OWOR", "DocNum"),
				SqlCommandHelper.EscapeColumnName("BaseDocNum"));
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("OWOR", "DueDate", "CancelDate");
			builder.Append(", ");
			builder.AddNullColumnWithName("SlpCode");
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("OWOR", "DueDate", "ShipDate");
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("OWOR", "PlannedQty", "OpenQty");
			builder.Append("\r\n    FROM ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
			builder.Append("\r\n    INNER JOIN ");
			builder.Append(SqlCommandHelper.EscapeTableName("OWOR"));
			builder.Append(" ON ");
			builder.AddTableColumnName("TORDENIA_PLPL", "BaseType");
			builder.Append(" = ", builder.AsString("202"));
			builder.Append(" AND ");
			builder.AddTableColumnName("TORDENIA_PLPL", "BaseEntry");
			builder.Append(" = ");
			builder.AddTableColumnName("OWOR", "DocEntry");
			builder.Append(" AND ");
			builder.AddTableColumnName("TORDENIA_PLPL", "BaseLine");
			// A BaseLine of -1 is what joins a proposal line to the OWOR header rather than to a
			// WOR1 line.
			builder.Append(" = -1 ");
			builder.Append("\r\n    WHERE ");
			builder.AddTableColumnName("TORDENIA_PLPL", "DocEntry");
			builder.Append(" = ", pickListProposalEntry);
			builder.Append("\r\n    AND ");
			builder.AddTableColumnName("OWOR", "Type");
			builder.Append(" = ", builder.AsString("D"));
			// The alias T_DOC is the name every outer column and join refers to.
			builder.AppendFormat("\r\n ) AS {0}", SqlCommandHelper.EscapeTableName("T_DOC"));
			builder.Append("\r\n INNER JOIN ");
			// This is an INNER join, so lines whose item is not found in TORDENIA_OITM_MANAGED_BY_TORDENIA
			// are dropped from the result.
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
			// The builder's no-lock hint is applied to this table only; none of the other joins
			// get it.
			builder.Append(builder.WITH_NOLOCK);
			builder.Append(" ON ");
            builder.AddTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
			builder.Append(" = ");
            builder.AddTableColumnName("T_DOC", "ItemCode");
			// The batch number and best-before date come from this LEFT JOIN and are NULL when the
			// line has no transactional info key.
			builder.Append("\r\n LEFT JOIN ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
			builder.Append(" ON ");
			builder.AddTableColumnName("TORDENIA_ITRI", "InternalKey");
			builder.Append(" = ");
			builder.AddTableColumnName("T_DOC", "ItemTransactionalInfoKey");
			// The IBT1 match uses the batch number from TORDENIA_ITRI, so a line without an ITRI
			// row finds no IBT1 row, and OrderedQty then falls back to OpenQty.
			builder.Append("\r\n LEFT JOIN ");
			builder.Append(SqlCommandHelper.EscapeTableName("IBT1"));
			builder.Append(" ON ");
			builder.AddTableColumnName("IBT1", "BaseType");
			builder.Append(" = ");
			builder.AddTableColumnName("T_DOC", "BaseType");
			builder.Append(" AND ");
			builder.AddTableColumnName("IBT1", "BaseEntry");
			builder.Append(" = ");
			builder.AddTableColumnName("T_DOC", "BaseEntry");
			builder.Append(" AND ");
			builder.AddTableColumnName("IBT1", "BaseLinNum");
			builder.Append(" = ");
			builder.AddTableColumnName("T_DOC", "BaseLine");
			builder.Append(" AND ");
			builder.AddTableColumnName("IBT1", "BatchNum");
			builder.Append(" = ");
			builder.AddTableColumnName("TORDENIA_ITRI", "BatchNumber");
			// Locks are summed per document line, so each proposal line matches at most one lock
			// row. The subquery reuses the name TORDENIA_DOLL, and the outer
			// FreeQuantityOnSalesOrderLine reads its SUM.
			builder.Append("\r\n LEFT JOIN (");
			builder.Append(" SELECT ");
			builder.AddTableColumnNameWithAs("TORDENIA_DOLL", "ObjType", "ObjType");
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("TORDENIA_DOLL", "DocEntry", "DocEntry");
			builder.Append(", ");
			builder.AddTableColumnNameWithAs("TORDENIA_DOLL", "LineNum", "LineNum");
			builder.AppendFormat(", SUM( {0} ) AS {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "LockedQuantity"), SqlCommandHelper.EscapeColumnName("LockedQuantity"));
			builder.Append("\r\n FROM ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"));
			builder.Append("\r\n  GROUP BY ");
			builder.AddTableColumnName("TORDENIA_DOLL", "ObjType");
			builder.Append(", ");
			builder.AddTableColumnName("TORDENIA_DOLL", "DocEntry");
			builder.Append(", ");
			builder.AddTableColumnName("TORDENIA_DOLL", "LineNum");
			builder.Append("\r\n )  AS ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"));
			builder.Append(" ON ");
			builder.AddTableColumnName("TORDENIA_DOLL", "ObjType");
			builder.Append(" = ");
			builder.AddTableColumnName("T_DOC", "BaseType");
			builder.Append(" AND ");
			builder.AddTableColumnName("TORDENIA_DOLL", "DocEntry");
			builder.Append(" = ");
			builder.AddTableColumnName("T_DOC", "BaseEntry");
			builder.Append(" AND ");
			builder.AddTableColumnName("TORDENIA_DOLL", "LineNum");
			builder.Append(" = ");
			builder.AddTableColumnName("T_DOC", "BaseLine");
			builder.Append("\r\n LEFT JOIN ");
			// The sales employee name is NULL when SlpCode is NULL, as on the OWOR branches, or
			// when no OSLP row matches.
			builder.Append(SqlCommandHelper.EscapeTableName("OSLP"));
			builder.Append(" ON ");
			builder.AddTableColumnName("OSLP", "SlpCode");
			builder.Append(" = ");
			builder.AddTableColumnName("T_DOC", "SlpCode");
			// Stock is summed per item, transactional info and quality status, and only storage
			// locations whose TordeniaWhsCode is the requested warehouse count.
			builder.Append("\r\n LEFT JOIN (");
			builder.Append("\r\n    SELECT ");
			builder.AddTableColumnName("TORDENIA_INVT", "ItemCode");
			builder.Append(", ");
			builder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVT", "ItemTransactionalInfoKey",
				"ItemTransactionalInfoKey"));
			builder.Append(", ");
			builder.AddTableColumnName("TORDENIA_INVT", "QualityStatusCode");
			builder.Append(", SUM( ");
			builder.AddTableColumnName("TORDENIA_INVT", "Quantity");
			builder.Append(" ) AS ");
			builder.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
			builder.Append("\r\n    FROM ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
			builder.Append("\r\n    INNER JOIN ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
			builder.Append(" ON ");
			builder.AddTableColumnName("TORDENIA_OSEL", "Code");
			builder.Append(" = ");
			builder.AddTableColumnName("TORDENIA_INVT", "StorLocCode");
			builder.Append("\r\n    WHERE ");
			builder.AddTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode");
			// The warehouse code is passed through AsString into the subquery text, and T_LOCK
			// uses it the same way.
			builder.Append(" = ", builder.AsString(tordeniaWarehouse));
			builder.Append("\r\n    GROUP BY ");
			builder.AddTableColumnName("TORDENIA_INVT", "ItemCode");
			builder.Append(", ");
			builder.AddTableColumnName("TORDENIA_INVT", "ItemTransactionalInfoKey");
			builder.Append(", ");
			builder.AddTableColumnName("TORDENIA_INVT", "QualityStatusCode");
			builder.Append("\r\n ) AS  ");
			builder.Append(SqlCommandHelper.EscapeTableName("T_INV"));
			builder.Append(" ON ");
			builder.AddTableColumnName("T_DOC", "ItemCode");
			builder.Append(" = ");
			builder.AddTableColumnName("T_INV", "ItemCode");
			builder.Append(" AND ");
			builder.AddTableColumnName("T_DOC", "QualityStatusCode");
			builder.Append(" = ");
			builder.AddTableColumnName("T_INV",
				"QualityStatusCode");
			// The transactional info key is matched NULL-safely, because NULL = NULL is not true.
			// A line with no key matches the stock row grouped under a NULL key, and a line with
			// key 7 matches only key 7.
			builder.Append(" AND (");
			builder.AddTableColumnName("T_DOC", "ItemTransactionalInfoKey");
			builder.Append(" = ");
			builder.AddTableColumnName("T_INV",
				"ItemTransactionalInfoKey");
			builder.Append(" OR (");
			builder.AddTableColumnName("T_DOC", "ItemTransactionalInfoKey");
			builder.Append(" IS NULL AND ");
			builder.AddTableColumnName("T_INV",
				"ItemTransactionalInfoKey");
			builder.Append(" IS NULL )) ");
			// Locked stock is summed with the same grouping as T_INV and filtered by warehouse
			// directly on TORDENIA_INLD. Both subqueries must use the same keys so that the subtraction
			// in AvailableQty compares like with like.
			builder.Append("\r\n LEFT JOIN (");
			builder.Append("\r\n    SELECT ");
			builder.AddTableColumnName("TORDENIA_INLD", "ItemCode");
			builder.Append(", ");
			builder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INLD", "ItemTransactionalInfoKey",
				"ItemTransactionalInfoKey"));
			builder.Append(", ");
			builder.AddTableColumnName("TORDENIA_INLD", "QualityStatusCode");
			builder.Append(", SUM( ");
			builder.AddTableColumnName("TORDENIA_INLD", "Quantity");
			builder.Append(" ) AS ");
			builder.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
			builder.Append("\r\n    FROM ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
			// Unlike T_INV, the warehouse filter here reads TordeniaWhsCode on TORDENIA_INLD
			// itself, with no join to TORDENIA_OSEL.
			builder.Append("\r\n    WHERE ");
			builder.AddTableColumnName("TORDENIA_INLD", "TordeniaWhsCode");
			builder.Append(" = ", builder.AsString(tordeniaWarehouse));
			builder.Append("\r\n    GROUP BY ");
			builder.AddTableColumnName("TORDENIA_INLD", "ItemCode");
			builder.Append(", ");
			builder.AddTableColumnName("TORDENIA_INLD", "ItemTransactionalInfoKey");
			builder.Append(", ");
			builder.AddTableColumnName("TORDENIA_INLD", "QualityStatusCode");
			builder.Append("\r\n ) AS  ");
			builder.Append(SqlCommandHelper.EscapeTableName("T_LOCK"));
			builder.Append(" ON ");
			builder.AddTableColumnName("T_DOC", "ItemCode");
			builder.Append(" = ");
			builder.AddTableColumnName("T_LOCK", "ItemCode");
			builder.Append(" AND ");
			builder.AddTableColumnName("T_DOC", "QualityStatusCode");
			builder.Append(" = ");
			builder.AddTableColumnName("T_LOCK", "QualityStatusCode");
			// This uses the same NULL-safe key match as T_INV, so a line with no key subtracts
			// only the locks recorded with no key.
			builder.Append(" AND (");
			builder.AddTableColumnName("T_DOC", "ItemTransactionalInfoKey");
			builder.Append(" = ");
			builder.AddTableColumnName("T_LOCK", "ItemTransactionalInfoKey");
			builder.Append(" OR (");
			builder.AddTableColumnName("T_DOC", "ItemTransactionalInfoKey");
			builder.Append(" IS NULL AND ");
			builder.AddTableColumnName("T_LOCK", "ItemTransactionalInfoKey");
			builder.Append(" IS NULL )) ");
			// Stock is summed per pallet and item across all storage locations, with no warehouse
			// filter, and the result feeds QuantityOnLUID and IsFullPallet.
			builder.Append("\r\n LEFT JOIN (");
			builder.Append("\r\n    SELECT ");
			builder.AddTableColumnName("TORDENIA_LUID", "InternalKey");
			builder.Append(", ");
			builder.AddTableColumnName("TORDENIA_LUID", "IsFullPallet");
			builder.Append(", SUM( ");
			builder.AddTableColumnName("TORDENIA_INVT", "Quantity");
			builder.Append(" ) AS ");
			builder.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
			builder.Append(", ");
			builder.AddTableColumnName("TORDENIA_INVT", "ItemCode");
			builder.Append("\r\n    FROM ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
			builder.Append("\r\n    INNER JOIN ");
			builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
			builder.Append(" ON ");
			builder.AddTableColumnName("TORDENIA_LUID", "InternalKey");
			builder.Append(" = ");
			builder.AddTableColumnName("TORDENIA_INVT", "LogUnitIdentKey");
			builder.Append("\r\n    GROUP BY ");
			builder.AddTableColumnName("TORDENIA_LUID", "IsFullPallet");
			builder.Append(", ");
			builder.AddTableColumnName("TORDENIA_LUID", "InternalKey");
			builder.Append(", ");
			builder.AddTableColumnName("TORDENIA_INVT", "ItemCode");
			builder.Append("\r\n ) AS  ");
			builder.Append(SqlCommandHelper.EscapeTableName("T_LUID"));
			builder.Append(" ON ");
			// The join on both the pallet key and the item code keeps another item's quantity on
			// the same pallet out of QuantityOnLUID.
			builder.AddTableColumnName("T_DOC", "LogUnitIdentKey");
			builder.Append(" = ");
			builder.AddTableColumnName("T_LUID",
				"InternalKey");
			builder.Append(" AND ");
			builder.AddTableColumnName("T_DOC", "ItemCode");
			builder.Append(" = ");
			builder.AddTableColumnName("T_LUID",
				"ItemCode");

			// DocDueDate orders by proposal line number just as DocEntry does. Any other enum
			// value adds no ORDER BY, so the row order is then not defined.
			if (orderBy == BaseDocumentOrderBy.DocDueDate || orderBy == BaseDocumentOrderBy.DocEntry)
			{
				// T_DOC.LineNum is the proposal line number taken from selectPart1, so the rows
				// follow the proposal's own line order.
				builder.Append("\r\n ORDER BY ");
				builder.AddTableColumnName("T_DOC", "LineNum");
			}
			else if (orderBy == BaseDocumentOrderBy.LineDeliveryDate_DocEntry)
			{
				// Rows are sorted by ship date, then item, then source document and line. The
				// proposal line number comes last, so rows with the same source line still come
				// out in a fixed order.
				builder.Append(" ORDER BY ");
				builder.AddTableColumnName("T_DOC", "ShipDate");
				builder.Append(", ");
				builder.AddTableColumnName("T_DOC", "ItemCode");
				builder.Append(", ");
				builder.AddTableColumnName("T_DOC", "BaseType");
				builder.Append(", ");
				builder.AddTableColumnName("T_DOC", "BaseEntry");
				builder.Append(", ");
				builder.AddTableColumnName("T_DOC", "BaseLine");
				builder.Append(", ");
				builder.AddTableColumnName("T_DOC", "LineNum");
			}

			// Only the SQL text is returned; nothing is run against the database here.
			return builder.ToString();
        }
        #endregion Get

        #endregion Pick List Proposal

        #endregion Pick

        #endregion Outbound
    }
}
