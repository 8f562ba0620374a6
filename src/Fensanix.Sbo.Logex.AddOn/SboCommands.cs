/*
 * Builds, as one SQL string, the query that lists the lines of a picking proposal together with
 * their source document line, barcode, batch data, sales employee, free and available quantity and
 * logistic unit totals. It first renders the TORDENIA_PLPL column list once and reuses that text
 * as the head of every branch of a UNION. The branches join the proposal lines to sales order,
 * invoice, inventory transfer request, production order and disassembly order rows, and to beas
 * proposal rows when the startup values allow it. That union becomes the derived table T_DOC, onto
 * which item, batch, document lock, salesperson, stock, warehouse lock and logistic unit data are
 * joined. The finished text is sorted per source document and may have its proposal table names
 * rewritten for archive use before it is returned.
 */
using System;
using System.Linq;
using SAPbobsCOM;
using Fensanix.Foundation;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SboGui;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Reports;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Gui;
using Fensanix.Sbo.Logex.Shared;

namespace Fensanix.Sbo.Logex.AddOn
{
	public static partial class SboCommands
	{
        /// <summary>
        /// Returns the SQL text, not a command, listing every line of one picking proposal with its
        /// source document, batch, free stock, locks and pallet data. pickListProposalEntry selects
        /// the proposal, and tordeniaWarehouse limits the stock and lock totals to that warehouse. When
        /// archiveInfo requests SAP archive use, the proposal tables are swapped for their archive
        /// versions. orderBy is not read here.
        /// </summary>
        internal static string GetQueryGetAllPickListProposalLinesWithoutIBT1(int pickListProposalEntry, string tordeniaWarehouse, BaseDocumentOrderBy orderBy, TordeniaDbConnection connection, ArchivingInfo archiveInfo)
        {
            // The DbTool supplies the query builders and the CultureInfo used to format every
            // literal value written into the text.
            DbTool db = connection.DbTool;
            // This first builder only renders the column list shared by all union branches. Its
            // text is captured in columns, and the builder variable is then replaced by a fresh
            // one.
            DbQueryBuilder qb = db.GetQueryBuilder(false);

            // alap selectek
            qb.Append("SELECT ");
            // Every branch starts with these proposal-line columns in this fixed order. UNION
            // pairs columns by position, so adding, removing or reordering one here changes every
            // branch at once. The branch-specific columns appended after it must also keep the
            // same order in every branch.
            qb.AddTableColumnNameWithAs("TORDENIA_PLPL", "InternalKey", "InternalKey");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("TORDENIA_PLPL", "LineNum", "LineNum");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("TORDENIA_PLPL", "BaseType", "BaseType");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("TORDENIA_PLPL", "BaseEntry", "BaseEntry");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("TORDENIA_PLPL", "BaseLine", "BaseLine");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("TORDENIA_PLPL", "ItemCode", "ItemCode");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("TORDENIA_PLPL", "Dscription", "Dscription");
            qb.Append(", ");
            // Aliases such as QuantityOnPickListProposalLine and QuantityPerUom are what the outer
            // SELECT and the AvailableQty expression read through T_DOC. Renaming one here means
            // changing those references too.
            qb.AddTableColumnNameWithAs("TORDENIA_PLPL", "Quantity", "QuantityOnPickListProposalLine");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("TORDENIA_PLPL", "Uom", "InvntryUom");
            qb.Append(", ");
            qb.AddTableColumnName("TORDENIA_PLPL", "QuantityPerUom");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("TORDENIA_PLPL", "QuantityUom2", "QuantityUom2OnPickListProposalLine");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("TORDENIA_PLPL", "Uom2", "U_TORDENIA_UOM2");
            qb.Append(", ");
            qb.AddTableColumnName("TORDENIA_PLPL", "ItemTransactionalInfoKey");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("TORDENIA_PLPL", "LogUnitIdentKey", "LogUnitIdentKey");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("TORDENIA_PLPL", "QualityStatusCode", "QualityStatusCode");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("TORDENIA_PLPL", "NotExpiredStockStatus", "NotExpiredStockStatus");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("TORDENIA_PLPL", "FullStockStatus", "FullStockStatus");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("TORDENIA_PLPL", "PickListQuantity", "PickListQuantity");
            // IsPickListGenerated is 'X' when PickListQuantity is non-zero and a single space
            // otherwise. For example, 3 gives 'X' and 0 gives ' '. NULL also gives ' ', because
            // NULL <> 0 is not true.
            qb.Append(", CASE WHEN ");
            qb.AddTableColumnName("TORDENIA_PLPL", "PickListQuantity");
            qb.Append(" <> 0 THEN 'X' ELSE ' ' END AS ");
            qb.Append(SqlCommandHelper.EscapeColumnName("IsPickListGenerated"));
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("TORDENIA_PLPL", "MinimumQuantityUom2Required", "MinimumQuantityUom2Required");

            // columns begins with SELECT, so pasting it at the head of each branch opens a
            // complete SELECT for that branch.
            string columns = qb.ToString();

            // A fresh builder now holds the full query, starting with the outer SELECT over the
            // derived table T_DOC.
            qb = db.GetQueryBuilder(false);
            // T_DOC.* yields every union column under the names given in the first branch, because
            // a UNION takes its column names from its first SELECT. This is why the beas branch's
            // NotLockedQty still arrives as OpenQty.
            qb.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("T_DOC"));
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars", "CodeBars");
            // Translation mode is switched on only around hand-written expressions that use
            // IFNULL, NULLIF, CAST or ||. It is switched off again before the plain column helpers
            // resume.
            qb.Flags(QBF.Translate);
            // Free quantity on the source line is OpenQty minus the locked quantity, and a missing
            // lock counts as 0. For example, OpenQty 10 with LockedQuantity 4 gives 6, and with no
            // TORDENIA_DOLL row it gives 10.
            qb.AppendFormat(", {0} - IFNULL( {1}, 0 ) AS {2} ", SqlCommandHelper.EscapeTableColumnName("T_DOC", "OpenQty"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "LockedQuantity"), SqlCommandHelper.EscapeColumnName("FreeQuantityOnSalesOrderLine"));
            
            
            qb.Flags(QBF.TranslateOff);
            qb.Append(", ");
            // BatchNumber and BestBeforeDate come from the left-joined TORDENIA_ITRI row. They are
            // NULL for lines without transactional info.
            qb.AddTableColumnNameWithAs("TORDENIA_ITRI", "BatchNumber", "BatchNumber");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate");
            qb.Append(", ");
            // SalesEmployee is NULL when the branch supplies no SlpCode, as the beas and
            // production order branches do, or when no OSLP row matches.
            qb.AddTableColumnNameWithAs("OSLP", "SlpName", "SalesEmployee");
            qb.Flags(QBF.Translate);
            // OrderedQty repeats the union's OpenQty column. For production orders that column
            // holds the planned quantity, and for beas lines it holds NotLockedQty.
            qb.AppendFormat(", {0} AS {1}", SqlCommandHelper.EscapeTableColumnName("T_DOC", "OpenQty"), SqlCommandHelper.EscapeColumnName("OrderedQty"));
            // AvailableQty adds warehouse stock to the proposal line quantity converted by
            // QuantityPerUom, subtracts the locked stock, and divides back by QuantityPerUom. A
            // NULL stock or lock counts as 0, and a NULL or 0 QuantityPerUom counts as 1. For example,
            // stock 100, line quantity 5, QuantityPerUom 10 and locked 120 give (100 + 50 - 120) /
            // 10 = 3.
            qb.AppendFormat(", ((IFNULL( {0}, 0 ) + (IFNULL( {1}, 0) * IFNULL( NULLIF( {3}, 0 ) , 1) )) - IFNULL( {2}, 0) ) / IFNULL( NULLIF( {3}, 0 ) , 1) ",
                            SqlCommandHelper.EscapeTableColumnName("T_INV", "Quantity"),
                            SqlCommandHelper.EscapeTableColumnName("T_DOC", "QuantityOnPickListProposalLine"),
                            SqlCommandHelper.EscapeTableColumnName("T_LOCK", "Quantity"),
                            SqlCommandHelper.EscapeTableColumnName("T_DOC", "QuantityPerUom"));
            // The expression is divided by the same NULL-safe factor it was multiplied by, so a
            // missing or zero QuantityPerUom never leads to a division by zero.
            qb.Flags(QBF.TranslateOff);

            qb.Append(" AS ");
            qb.Append(SqlCommandHelper.EscapeTableName("AvailableQty"));
            qb.Append(", ");
            // Pallet columns come from T_LUID. They stay NULL when the line has no logistic unit
            // key or when no stock is recorded on that unit for the item.
            qb.AddTableColumnNameWithAs("T_LUID", "IsFullPallet", "IsFullPallet");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("T_LUID", "Quantity", "QuantityOnLUID");
            // T_DOC is the union of one branch per source document type. Each branch filters
            // TORDENIA_PLPL to this proposal, and lines whose base type matches no branch drop out.
            qb.Append("\r\n FROM (");

            // Sales orders
            qb.Append(columns);
            // BaseDocNum joins the document number and the one-based visual line position. For
            // example, DocNum 1500 with VisOrder 0 gives 1500.1.
            qb.Flags(QBF.Translate);
            qb.AppendFormat(", CAST( {0} AS VARCHAR ) || '.' || CAST( {1} + 1 AS VARCHAR ) AS {2}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocNum"), SqlCommandHelper.EscapeTableColumnName("RDR1", "VisOrder"), SqlCommandHelper.EscapeColumnName("BaseDocNum"));
            qb.Flags(QBF.TranslateOff);
            qb.Append(", ");
            // After BaseDocNum, every branch adds CancelDate, SlpCode, ShipDate, OpenQty and
            // VisOrder in this order, so that they line up across the union.
            qb.AddTableColumnNameWithAs("ORDR", "CancelDate", "CancelDate");
            qb.Append(", ");
            qb.AddTableColumnName("ORDR", "SlpCode");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("RDR1", "ShipDate", "ShipDate");
            qb.Append(", ");
            qb.AddTableColumnName("RDR1", "OpenQty");
            qb.Append(", ");
            qb.AddTableColumnName("RDR1", "VisOrder");

            // The line join matches base type, entry and line, and the header join matches the
            // same entry with the header's own ObjType. Only lines whose stored base type equals
            // the order object type reach this branch.
            qb.Append("\r\n    FROM ");
            qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append("\r\n    INNER JOIN ");
            qb.Append(SqlCommandHelper.EscapeTableName("RDR1"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append(" ON ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseType");
            qb.Append(" = ");
            // The object type is compared as a formatted literal, so TORDENIA_PLPL.BaseType must hold
            // the same numeric code for the join to match.
            qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(((int)BoObjectTypes.oOrders).ToString(), db.CultureInfo));
            qb.Append(" AND ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseEntry");
            qb.Append(" = ");
            qb.AddTableColumnName("RDR1", "DocEntry");
            qb.Append(" AND ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseLine");
            qb.Append(" = ");
            qb.AddTableColumnName("RDR1", "LineNum");
            qb.Append("\r\n    INNER JOIN ");
            qb.Append(SqlCommandHelper.EscapeTableName("ORDR"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append(" ON ");
            qb.AddTableColumnName("ORDR", "DocEntry");
            qb.Append(" = ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseEntry");
            qb.Append(" AND ");
            qb.AddTableColumnName("ORDR", "ObjType");
            qb.Append(" = ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseType");

            // Filtering on the proposal's DocEntry in every branch keeps lines of other proposals
            // out of T_DOC.
            qb.Append("\r\n    WHERE ");
            qb.AddTableColumnName("TORDENIA_PLPL", "DocEntry");
            qb.Append(" = ");
            qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListProposalEntry, db.CultureInfo));


            // Invoices
            qb.Append("\r\n UNION ");
            qb.Append(columns);
            qb.Flags(QBF.Translate);
            qb.AppendFormat(", CAST( {0} AS VARCHAR ) || '.' || CAST( {1} + 1 AS VARCHAR ) AS {2}", SqlCommandHelper.EscapeTableColumnName("OINV", "DocNum"), SqlCommandHelper.EscapeTableColumnName("INV1", "VisOrder"), SqlCommandHelper.EscapeColumnName("BaseDocNum"));
            qb.Flags(QBF.TranslateOff);
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("OINV", "CancelDate", "CancelDate");
            qb.Append(", ");
            qb.AddTableColumnName("OINV", "SlpCode");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("INV1", "ShipDate", "ShipDate");
            qb.Append(", ");
            qb.AddTableColumnName("INV1", "OpenQty");
            qb.Append(", ");
            qb.AddTableColumnName("INV1", "VisOrder");

            qb.Append("\r\n    FROM ");
            qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append("\r\n    INNER JOIN ");
            qb.Append(SqlCommandHelper.EscapeTableName("INV1"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append(" ON ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseType");
            qb.Append(" = ");
            qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(((int)BoObjectTypes.oInvoices).ToString(), db.CultureInfo));
            qb.Append(" AND ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseEntry");
            qb.Append(" = ");
            qb.AddTableColumnName("INV1", "DocEntry");
            qb.Append(" AND ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseLine");
            qb.Append(" = ");
            qb.AddTableColumnName("INV1", "LineNum");
            qb.Append("\r\n    INNER JOIN ");
            qb.Append(SqlCommandHelper.EscapeTableName("OINV"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append(" ON ");
            qb.AddTableColumnName("OINV", "DocEntry");
            qb.Append(" = ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseEntry");
            qb.Append(" AND ");
            qb.AddTableColumnName("OINV", "ObjType");
            qb.Append(" = ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseType");

            qb.Append("\r\n    WHERE ");
            qb.AddTableColumnName("TORDENIA_PLPL", "DocEntry");
            qb.Append(" = ");
            qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListProposalEntry, db.CultureInfo));


            // Picking proposal
            qb.Append("\r\n UNION ");
            // This branch joins WTQ1 and OWTQ for lines whose base type is the inventory transfer
            // request object code.
            qb.Append(columns);
            qb.Flags(QBF.Translate);
            qb.AppendFormat(", CAST( {0} AS VARCHAR ) || '.' || CAST( {1} + 1 AS VARCHAR ) AS {2}", SqlCommandHelper.EscapeTableColumnName("OWTQ", "DocNum"), SqlCommandHelper.EscapeTableColumnName("WTQ1", "VisOrder"), SqlCommandHelper.EscapeColumnName("BaseDocNum"));
            qb.Flags(QBF.TranslateOff);
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("OWTQ", "CancelDate", "CancelDate");
            qb.Append(", ");
            qb.AddTableColumnName("OWTQ", "SlpCode");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("WTQ1", "ShipDate", "ShipDate");
            qb.Append(", ");
            qb.AddTableColumnName("WTQ1", "OpenQty");
            qb.Append(", ");
            qb.AddTableColumnName("WTQ1", "VisOrder");

            qb.Append("\r\n    FROM ");
            qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append("\r\n    INNER JOIN ");
            qb.Append(SqlCommandHelper.EscapeTableName("WTQ1"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append(" ON ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseType");
            // The two-argument Append writes " = " followed by the type code quoted through
            // AsString, rather than through FormatAndEscapeColumnValue as in the branches above.
            qb.Append(" = ", qb.AsString(((int)BoObjectTypes.oInventoryTransferRequest).ToString()));
            qb.Append(" AND ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseEntry");
            qb.Append(" = ");
            qb.AddTableColumnName("WTQ1", "DocEntry");
            qb.Append(" AND ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseLine");
            qb.Append(" = ");
            qb.AddTableColumnName("WTQ1", "LineNum");
            qb.Append("\r\n    INNER JOIN ");
            qb.Append(SqlCommandHelper.EscapeTableName("OWTQ"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append(" ON ");
            qb.AddTableColumnName("OWTQ", "DocEntry");
            qb.Append(" = ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseEntry");
            qb.Append(" AND ");
            qb.AddTableColumnName("OWTQ", "ObjType");
            qb.Append(" = ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseType");

            qb.Append("\r\n    WHERE ");
            qb.AddTableColumnName("TORDENIA_PLPL", "DocEntry");
            qb.Append(" = ");
            // Here the entry is appended as the integer itself rather than through
            // FormatAndEscapeColumnValue.
            qb.Append(pickListProposalEntry);

            // The beas branch is added only when the startup values for this connection report a
            // supported beas version. Without it, the union has no source for lines carrying the
            // beas base type, so those lines drop out.
            if (StartUpValues.GetStartUpValues(connection).IsBeasVersionSupportedByWMS)
            {
                // beas picking proposal
                qb.Append("\r\n UNION ");
                qb.Append(columns);
                qb.Flags(QBF.Translate);
                // Unlike the SAP branches, the beas position number is used as it is, with no +1.
                // For example, DocNum 70 and WO_POS 2 give 70.2.
                qb.AppendFormat(", CAST( {0} AS VARCHAR ) || '.' || CAST( {1} AS VARCHAR ) AS {2}", SqlCommandHelper.EscapeTableColumnName("BEASV_WMS_PROPOSAL_PICKING", "DocNum"), SqlCommandHelper.EscapeTableColumnName("BEASV_WMS_PROPOSAL_PICKING", "WO_POS"), SqlCommandHelper.EscapeColumnName("BaseDocNum"));
                qb.Flags(QBF.TranslateOff);
                qb.Append(", ");
                // The beas view has no header join, so its due date serves as CancelDate. SlpCode
                // and VisOrder are NULL, and ShipDate is an empty column.
                qb.AddTableColumnNameWithAs("BEASV_WMS_PROPOSAL_PICKING", "DocDueDate", "CancelDate");
                qb.Append(", ");
                qb.AddNullColumnWithName("SlpCode");
                qb.Append(", ");
                qb.AddEmptyColumnWithName("ShipDate");
                qb.Append(", ");
                // NotLockedQty keeps its own name here, but the union reports it as OpenQty. It
                // therefore also drives OrderedQty and FreeQuantityOnSalesOrderLine for beas
                // lines.
                qb.AddTableColumnName("BEASV_WMS_PROPOSAL_PICKING", "NotLockedQty");
                qb.Append(", ");
                qb.AddNullColumnWithName("VisOrder");

                qb.Append("\r\n    FROM ");
                qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
                qb.Append(qb.WITH_NOLOCK);
                qb.Append("\r\n    INNER JOIN ");
                qb.Append(SqlCommandHelper.EscapeTableName("BEASV_WMS_PROPOSAL_PICKING"));
                qb.Append(qb.WITH_NOLOCK);
                qb.Append(" ON ");
                qb.AddTableColumnName("TORDENIA_PLPL", "BaseType");
                qb.Append(" = ");
                // This fixed base type is how TORDENIA_PLPL marks lines that come from the beas
                // proposal view.
                qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("2147483000", db.CultureInfo));
                qb.Append(" AND ");
                qb.AddTableColumnName("TORDENIA_PLPL", "BaseEntry");
                qb.Append(" = ");
                qb.AddTableColumnName("BEASV_WMS_PROPOSAL_PICKING", "DocEntry");
                qb.Append(" AND ");
                qb.AddTableColumnName("TORDENIA_PLPL", "BaseLine");
                qb.Append(" = ");
                qb.AddTableColumnName("BEASV_WMS_PROPOSAL_PICKING", "LineNum");

                qb.Append("\r\n    WHERE ");
                qb.AddTableColumnName("TORDENIA_PLPL", "DocEntry");
                qb.Append(" = ");
                qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListProposalEntry, db.CultureInfo));
            }

            // production orders
            qb.Append("\r\n UNION ");
            // Production orders of every type except 'D' are read here through their WOR1 lines.
            qb.Append(columns);
            qb.Flags(QBF.Translate);
            // BaseDocNum here uses the WOR1 LineNum plus one, not VisOrder. For example, DocNum
            // 300 with LineNum 4 gives 300.5.
            qb.AppendFormat(", CAST( {0} AS VARCHAR ) || '.' || CAST( {1} + 1 AS VARCHAR ) AS {2}", SqlCommandHelper.EscapeTableColumnName("OWOR", "DocNum"), SqlCommandHelper.EscapeTableColumnName("WOR1", "LineNum"), SqlCommandHelper.EscapeColumnName("BaseDocNum"));
            qb.Flags(QBF.TranslateOff);
            qb.Append(", ");
            // The order's DueDate fills both CancelDate and ShipDate, and the planned line
            // quantity stands in for OpenQty.
            qb.AddTableColumnNameWithAs("OWOR", "DueDate", "CancelDate");
            qb.Append(", ");
            qb.AddNullColumnWithName("SlpCode");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("OWOR", "DueDate", "ShipDate");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("WOR1", "PlannedQty", "OpenQty");
            qb.Append(", ");
            // VisOrder comes from WOR1, so production order lines sort by that line's visual
            // order.
            qb.AddTableColumnNameWithAs("WOR1", "VisOrder", "VisOrder");
            qb.Append("\r\n    FROM ");
            qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append("\r\n    INNER JOIN ");
            qb.Append(SqlCommandHelper.EscapeTableName("WOR1"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append(" ON ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseType");
            qb.Append(" = ", qb.AsString(((int)BoObjectTypes.oProductionOrders).ToString()));
            qb.Append(" AND ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseEntry");
            qb.Append(" = ");
            qb.AddTableColumnName("WOR1", "DocEntry");
            qb.Append(" AND ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseLine");
            qb.Append(" = ");
            qb.AddTableColumnName("WOR1", "LineNum");

            qb.Append("\r\n    INNER JOIN ");
            qb.Append(SqlCommandHelper.EscapeTableName("OWOR"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append(" ON ");
            qb.AddTableColumnName("OWOR", "DocEntry");
            qb.Append(" = ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseEntry");
            // The header condition compares the production order type code literal with the line's
            // BaseType, not with OWOR.ObjType. Together with the WOR1 join, only production order
            // lines match.
            qb.Append(" AND ", qb.AsString(((int)BoObjectTypes.oProductionOrders).ToString()));
            qb.Append(" = ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseType");

            qb.Append("\r\n    WHERE ");
            qb.AddTableColumnName("TORDENIA_PLPL", "DocEntry");
            qb.Append(" = ", pickListProposalEntry);
            qb.Append("\r\n    AND ");
            qb.AddTableColumnName("OWOR", "Type");
            // Orders of type 'D' are left to the next branch, so the two production order branches
            // never both read the same order.
            qb.Append(" != ", qb.AsString("D"));

            // disassembly production orders
            qb.Append("\r\n UNION ");
            // Disassembly orders are matched at header level. The proposal line must point at the
            // OWOR entry with BaseLine -1, and the order must be of type 'D'.
            qb.Append(columns);
            qb.Flags(QBF.Translate);
            // With no component line, BaseDocNum always ends in .0, for example 410.0, and
            // VisOrder is the text '0'.
            qb.AppendFormat(", CAST( {0} AS VARCHAR ) || '.' || CAST( 0 AS VARCHAR ) AS {1}", SqlCommandHelper.EscapeTableColumnName("OWOR", "DocNum"), SqlCommandHelper.EscapeColumnName("BaseDocNum"));
            qb.Flags(QBF.TranslateOff);
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("OWOR", "DueDate", "CancelDate");
            qb.Append(", ");
            qb.AddNullColumnWithName("SlpCode");
            qb.Append(", ");
            qb.AddTableColumnNameWithAs("OWOR", "DueDate", "ShipDate");
            qb.Append(", ");
            // The header's PlannedQty fills OpenQty for these lines.
            qb.AddTableColumnNameWithAs("OWOR", "PlannedQty", "OpenQty");
            qb.AppendFormat(", '0' AS {0}", SqlCommandHelper.EscapeTableName("VisOrder"));
            qb.Append("\r\n    FROM ");
            qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append("\r\n    INNER JOIN ");
            qb.Append(SqlCommandHelper.EscapeTableName("OWOR"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append(" ON ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseType");
            qb.Append(" = ", qb.AsString(((int)BoObjectTypes.oProductionOrders).ToString()));
            qb.Append(" AND ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseEntry");
            qb.Append(" = ");
            qb.AddTableColumnName("OWOR", "DocEntry");
            qb.Append(" AND ");
            qb.AddTableColumnName("TORDENIA_PLPL", "BaseLine");
            // BaseLine -1 marks a proposal line that refers to the disassembly order as a whole
            // rather than to one of its WOR1 lines.
            qb.Append(" = -1 ");
            qb.Append("\r\n    WHERE ");
            qb.AddTableColumnName("TORDENIA_PLPL", "DocEntry");
            qb.Append(" = ", pickListProposalEntry);
            qb.Append("\r\n    AND ");
            qb.AddTableColumnName("OWOR", "Type");
            qb.Append(" = ", qb.AsString("D"));

            // The closing parenthesis names the union T_DOC, which every later join and the ORDER
            // BY refer to.
            qb.AppendFormat("\r\n ) AS {0}", SqlCommandHelper.EscapeTableName("T_DOC"));

            // The INNER JOIN drops every line whose item has no row in TORDENIA_OITM_MANAGED_BY_TORDENIA.
            qb.Append("\r\n INNER JOIN ");
            qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append(" ON ");
            qb.AddTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            qb.Append(" = ");
            qb.AddTableColumnName("T_DOC", "ItemCode");

            // TORDENIA_ITRI is left joined, so lines without transactional info keep their row,
            // with NULL batch number and best-before date.
            qb.Append("\r\n LEFT JOIN ");
            qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append(" ON ");
            qb.AddTableColumnName("TORDENIA_ITRI", "InternalKey");
            qb.Append(" = ");
            qb.AddTableColumnName("T_DOC", "ItemTransactionalInfoKey");

            // The batch join part comes from a shared helper under the alias T_IBT1. This method
            // returns plain SQL text, not a command, so any prepared-statement parameters in that
            // part are replaced by their values before the text is appended.
            DbQueryBuilder batchJoin = Fensanix.Sbo.Logex.Data.SboCommands.GetBatchJoinSelectPart(db.GetQueryBuilder(false), "T_IBT1", null, null, null, true, true);
            qb.Append(SboRecordsetHelper.ReplacePreparedStatementParametersToValues(batchJoin));
            // This ON clause ties T_IBT1 to the same base document, line and type as the proposal
            // line and to the batch number from TORDENIA_ITRI. A line with no batch number finds
            // no matching T_IBT1 row.
            qb.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("T_IBT1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("T_DOC", "BaseEntry"));
            qb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("T_IBT1", "DocLine"), SqlCommandHelper.EscapeTableColumnName("T_DOC", "BaseLine"));
            qb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("T_IBT1", "DocType"), SqlCommandHelper.EscapeTableColumnName("T_DOC", "BaseType"));
            qb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("T_IBT1", "DistNumber"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "BatchNumber"));

            // TORDENIA_DOLL rows must match the base type, entry and line, plus either the line's
            // batch or a NULL batch. The LockedQuantity > 0 test sits in the ON clause, so a zero
            // lock leaves the row unmatched and the free quantity falls back to OpenQty. Each
            // matching lock row yields its own output row.
            qb.Append("\r\n LEFT JOIN ");
            qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append(" ON ");
            qb.AddTableColumnName("TORDENIA_DOLL", "ObjType");
            qb.Append(" = ");
            qb.AddTableColumnName("T_DOC", "BaseType");
            qb.Append(" AND ");
            qb.AddTableColumnName("TORDENIA_DOLL", "DocEntry");
            qb.Append(" = ");
            qb.AddTableColumnName("T_DOC", "BaseEntry");
            qb.Append(" AND ");
            qb.AddTableColumnName("TORDENIA_DOLL", "LineNum");
            qb.Append(" = ");
            qb.AddTableColumnName("T_DOC", "BaseLine");
            qb.Append(" AND (");
            qb.AddTableColumnName("TORDENIA_DOLL", "BatchNum");
            qb.Append(" = ");
            // T_IBT1.DistNumber is NULL when no batch row matched. In that case only lock rows
            // with a NULL BatchNum can join.
            qb.AddTableColumnName("T_IBT1", "DistNumber");
            qb.Append(" OR ");
            qb.AddTableColumnName("TORDENIA_DOLL", "BatchNum");
            qb.Append(" IS NULL) "); //Megnézzük, hogy mest tudjuk megnézni azt hogy egy szűrt halmazban van e a dollban sor
            qb.Append(" AND ");
            qb.AddTableColumnName("TORDENIA_DOLL", "LockedQuantity");
            qb.Append(" > 0 ");
                       

            // OSLP supplies SalesEmployee through the SlpCode column of the branch that produced
            // the line.
            qb.Append("\r\n LEFT JOIN ");
            qb.Append(SqlCommandHelper.EscapeTableName("OSLP"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append(" ON ");
            qb.AddTableColumnName("OSLP", "SlpCode");
            qb.Append(" = ");
            qb.AddTableColumnName("T_DOC", "SlpCode");


            // LINK TO GET QUANTITY ON PROPER INVENTORY

            qb.Append("\r\n LEFT JOIN (");
            // Stock is summed per item, transactional info and quality status, counting only
            // storage locations whose TORDENIA warehouse is tordeniaWarehouse.
            qb.Append("\r\n    SELECT ");
            qb.AddTableColumnName("TORDENIA_INVT", "ItemCode");
            qb.Append(", ");
            // The transactional info key comes from GetSelectPartsColumnAndIsColumnNull under the
            // alias ItemTransactionalInfoKey, which is the name the ON clause below refers to.
            qb.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVT", "ItemTransactionalInfoKey", "ItemTransactionalInfoKey"));
            qb.Append(", ");
            qb.AddTableColumnName("TORDENIA_INVT", "QualityStatusCode");
            qb.Append(", SUM( ");
            qb.AddTableColumnName("TORDENIA_INVT", "Quantity");
            qb.Append(" ) AS ");
            qb.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
            qb.Append("\r\n    FROM ");
            qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append("\r\n    INNER JOIN ");
            qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append(" ON ");
            qb.AddTableColumnName("TORDENIA_OSEL", "Code");
            qb.Append(" = ");
            qb.AddTableColumnName("TORDENIA_INVT", "StorLocCode");
            qb.Append("\r\n    WHERE ");
            qb.AddTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode");
            qb.Append(" = ");
            qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouse, db.CultureInfo));
            // Grouping matches the three join keys, so each proposal line meets at most one T_INV
            // row and its AvailableQty is not multiplied.
            qb.Append("\r\n    GROUP BY ");
            qb.AddTableColumnName("TORDENIA_INVT", "ItemCode");
            qb.Append(", ");
            qb.AddTableColumnName("TORDENIA_INVT", "ItemTransactionalInfoKey");
            qb.Append(", ");
            qb.AddTableColumnName("TORDENIA_INVT", "QualityStatusCode");
            // T_INV is the alias the AvailableQty expression uses for warehouse stock.
            qb.Append("\r\n ) AS  " + SqlCommandHelper.EscapeTableName("T_INV"));

            qb.Append(" ON ");
            qb.AddTableColumnName("T_DOC", "ItemCode");
            qb.Append(" = ");
            qb.AddTableColumnName("T_INV", "ItemCode");
            qb.Append(" AND ");
            qb.AddTableColumnName("T_DOC", "QualityStatusCode");
            qb.Append(" = ");
            qb.AddTableColumnName("T_INV", "QualityStatusCode");
            // Keys are compared directly or as both NULL, because NULL = NULL is not true in SQL.
            // Without the second test, lines with no transactional info would never pick up stock.
            qb.Append(" AND (");
            qb.AddTableColumnName("T_DOC", "ItemTransactionalInfoKey");
            qb.Append(" = ");
            qb.AddTableColumnName("T_INV", "ItemTransactionalInfoKey");
            qb.Append(" OR (");
            qb.AddTableColumnName("T_DOC", "ItemTransactionalInfoKey");
            qb.Append(" IS NULL AND ");
            qb.AddTableColumnName("T_INV", "ItemTransactionalInfoKey");
            qb.Append(" IS NULL )) ");


            // LINK TO GET QUANTITY LOCKED ON WAREHOUSE

            qb.Append("\r\n LEFT JOIN (");
            // Warehouse locks are summed from TORDENIA_INLD the same way and joined on the same
            // three keys. This table is filtered by its own TordeniaWhsCode column, without going
            // through storage locations. T_LOCK.Quantity is the locked amount subtracted in
            // AvailableQty.
            qb.Append("\r\n    SELECT ");
            qb.AddTableColumnName("TORDENIA_INLD", "ItemCode");
            qb.Append(", ");
            qb.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INLD", "ItemTransactionalInfoKey", "ItemTransactionalInfoKey"));
            qb.Append(", ");
            qb.AddTableColumnName("TORDENIA_INLD", "QualityStatusCode");
            qb.Append(", SUM( ");
            qb.AddTableColumnName("TORDENIA_INLD", "Quantity");
            qb.Append(" ) AS ");
            qb.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
            qb.Append("\r\n    FROM ");
            qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append("\r\n    WHERE ");
            qb.AddTableColumnName("TORDENIA_INLD", "TordeniaWhsCode");
            qb.Append(" = ");
            qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouse, db.CultureInfo));
            qb.Append("\r\n    GROUP BY ");
            qb.AddTableColumnName("TORDENIA_INLD", "ItemCode");
            qb.Append(", ");
            qb.AddTableColumnName("TORDENIA_INLD", "ItemTransactionalInfoKey");
            qb.Append(", ");
            qb.AddTableColumnName("TORDENIA_INLD", "QualityStatusCode");
            qb.Append("\r\n ) AS  " + SqlCommandHelper.EscapeTableName("T_LOCK"));

            qb.Append(" ON ");
            qb.AddTableColumnName("T_DOC", "ItemCode");
            qb.Append(" = ");
            qb.AddTableColumnName("T_LOCK", "ItemCode");
            qb.Append(" AND ");
            qb.AddTableColumnName("T_DOC", "QualityStatusCode");
            qb.Append(" = ");
            qb.AddTableColumnName("T_LOCK", "QualityStatusCode");
            qb.Append(" AND (");
            qb.AddTableColumnName("T_DOC", "ItemTransactionalInfoKey");
            qb.Append(" = ");
            qb.AddTableColumnName("T_LOCK", "ItemTransactionalInfoKey");
            qb.Append(" OR (");
            qb.AddTableColumnName("T_DOC", "ItemTransactionalInfoKey");
            qb.Append(" IS NULL AND ");
            qb.AddTableColumnName("T_LOCK", "ItemTransactionalInfoKey");
            qb.Append(" IS NULL )) ");

            //LEFT JOIN logisztikai egység kapcsolathoz
            qb.Append("\r\n LEFT JOIN (");
            // T_LUID sums stock per logistic unit, pallet flag and item over all of TORDENIA_INVT,
            // with no warehouse filter, so QuantityOnLUID is the unit's total for that item.
            qb.Append("\r\n    SELECT ");
            qb.AddTableColumnName("TORDENIA_LUID", "InternalKey");
            qb.Append(", ");
            qb.AddTableColumnName("TORDENIA_LUID", "IsFullPallet");
            qb.Append(", SUM( ");
            qb.AddTableColumnName("TORDENIA_INVT", "Quantity");
            qb.Append(" ) AS ");
            qb.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
            qb.Append(", ");
            qb.AddTableColumnName("TORDENIA_INVT", "ItemCode");
            qb.Append("\r\n    FROM ");
            qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append("\r\n    INNER JOIN ");
            qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            qb.Append(qb.WITH_NOLOCK);
            qb.Append(" ON ");
            qb.AddTableColumnName("TORDENIA_LUID", "InternalKey");
            qb.Append(" = ");
            qb.AddTableColumnName("TORDENIA_INVT", "LogUnitIdentKey");
            qb.Append("\r\n    GROUP BY ");
            qb.AddTableColumnName("TORDENIA_LUID", "IsFullPallet");
            qb.Append(", ");
            qb.AddTableColumnName("TORDENIA_LUID", "InternalKey");
            qb.Append(", ");
            qb.AddTableColumnName("TORDENIA_INVT", "ItemCode");
            qb.Append("\r\n ) AS  " + SqlCommandHelper.EscapeTableName("T_LUID"));

            // A mixed unit gives one T_LUID row per item. Matching ItemCode as well as the unit
            // key keeps each line to the row for its own item.
            qb.Append(" ON ");
            qb.AddTableColumnName("T_DOC", "LogUnitIdentKey");
            qb.Append(" = ");
            qb.AddTableColumnName("T_LUID", "InternalKey");
            qb.Append(" AND ");
            qb.AddTableColumnName("T_DOC", "ItemCode"); //mert lehet hogy muszáj elöírni hogy ugyanarra a cikkre vonatkozzon mert nem hiszek a SAP adatbázisnak
            qb.Append(" = ");
            qb.AddTableColumnName("T_LUID", "ItemCode");

            

            // Sorting by base type, entry and VisOrder groups lines per source document in their
            // visual order. Beas rows carry a NULL VisOrder here.
            qb.Append("\r\n ORDER BY ", qb.AsIdentifier("T_DOC", "BaseType"), ", ", qb.AsIdentifier("T_DOC", "BaseEntry"), ", ", qb.AsIdentifier("T_DOC", "VisOrder"));

            // For SAP archive use, the finished text is rewritten by plain string replacement.
            // Every occurrence of the AsIdentifier text for TORDENIA_PLPH and TORDENIA_PLPL,
            // including column qualifiers inside each union branch, gets the table prefix and the
            // archive table name.
            if (archiveInfo.Use.Has(ArchiveUse.SAP))
            {
                return qb.ToString()
                        .Replace(qb.AsIdentifier("TORDENIA_PLPH"), archiveInfo.TablePrefix + qb.AsIdentifier("TORDENIA_AR_PLPH"))
                        .Replace(qb.AsIdentifier("TORDENIA_PLPL"), archiveInfo.TablePrefix + qb.AsIdentifier("TORDENIA_AR_PLPL"));
            }

            return qb.ToString();
        }
    }
}
