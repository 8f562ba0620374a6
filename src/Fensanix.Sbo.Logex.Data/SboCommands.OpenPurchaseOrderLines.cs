/*
 * Builds one SQL query listing the open purchase lines of an item in a warehouse that a goods
 * reception could be booked against. The public method decides which sources to include: purchase
 * orders, A/P reserve invoices, or both. It calls AppendOpenPurchaseLines once per source, and
 * each call writes a SELECT with the same ten aliased columns and the same filters. Several
 * SELECTs are joined with UNION ALL, and the query is sorted by due date. Values are passed as
 * parameters through the builder rather than inlined.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// The open purchase order lines (and, when reserveInvoicesAreAllowed, the open lines of
        /// A/P reserve invoices) of an item that a reception into warehouse sboWarehouseCode can be
        /// booked on, oldest due date first. Columns: DocEntry, LineNum, ObjType, CardCode,
        /// DocRate, NumPerMsr, unitMsr, PriceBefDi, OpenCreQty, DocDueDate.
        /// purchaseDocRef, cardCode, containerDocEntry (lines of that container), lineNum and
        /// quantityPerUom narrow the lines when given.
        /// </summary>
        public static DbQueryBuilder GetQtyLineNumFromOpenPurchaseOrderLines(DocumentRef purchaseDocRef, string itemCode, string cardCode, int? containerDocEntry,
            int? lineNum, double? quantityPerUom, bool reserveInvoicesAreAllowed, string sboWarehouseCode, DbTool dbTool)
        {
            DbQueryBuilder qry = dbTool.GetQueryBuilder(false);

            // True until a SELECT has been appended. It decides whether UNION ALL is needed before
            // the second part, and whether the empty fallback below is needed.
            bool first = true;
            // A null document reference means no document was named, so purchase orders are
            // included; a reference of any other type skips this part.
            if (purchaseDocRef == null || purchaseDocRef.DocType == SboObjectTypes.PurchaseOrder)
            {
                AppendOpenPurchaseLines(qry, "OPOR", "POR1", false, purchaseDocRef, itemCode, cardCode, containerDocEntry, lineNum, quantityPerUom, sboWarehouseCode);
                first = false;
            }

            if (reserveInvoicesAreAllowed && (purchaseDocRef == null || purchaseDocRef.DocType == SboObjectTypes.PurchaseInvoice))
            {
                if (!first)
                {
                    // UNION ALL keeps every row. The two parts cannot overlap, since they read
                    // different line tables, and both come from the same helper, so their columns
                    // match in count and order.
                    qry.Append(" UNION ALL ");
                }
                AppendOpenPurchaseLines(qry, "OPCH", "PCH1", true, purchaseDocRef, itemCode, cardCode, containerDocEntry, lineNum, quantityPerUom, sboWarehouseCode);
                first = false;
            }

            if (first)
            {
                // Only purchase orders and reserve invoices can be received; any other document
                // gives no lines.
                AppendOpenPurchaseLines(qry, "OPOR", "POR1", false, purchaseDocRef, itemCode, cardCode, containerDocEntry, lineNum, quantityPerUom, sboWarehouseCode);
                // The helper always ends its WHERE with at least three conditions, so appending
                // AND is valid. The result keeps the usual column list but returns no rows.
                qry.Append(" AND 1 = 0");
            }

            // The ORDER BY uses the column aliases rather than table names, so it applies to the
            // whole UNION. DocEntry and LineNum break ties between lines sharing a due date.
            qry.OrderBy.Append(qry.AsIdentifier("DocDueDate"), ", ", qry.AsIdentifier("DocEntry"), ", ", qry.AsIdentifier("LineNum"));
            return qry;
        }

        /// <summary>
        /// Appends one SELECT for a header/line table pair. The base WHERE keeps open lines ('O')
        /// of itemCode in sboWarehouseCode, and each optional filter is then added with AND. For
        /// example, a cardCode with lineNum 2 adds the CardCode test and LineNum = 2, and nothing
        /// else.
        /// </summary>
        private static void AppendOpenPurchaseLines(DbQueryBuilder qry, string headerTable, string lineTable, bool reserveInvoice, DocumentRef purchaseDocRef,
            string itemCode, string cardCode, int? containerDocEntry, int? lineNum, double? quantityPerUom, string sboWarehouseCode)
        {
            // The aliases must stay identical in every call, because the UNION and the ORDER BY in
            // the caller depend on them.
            qry.Select.EscTableColumnName(lineTable, "DocEntry").As.Append(qry.AsIdentifier("DocEntry"))
                .Comma.EscTableColumnName(lineTable, "LineNum").As.Append(qry.AsIdentifier("LineNum"))
                .Comma.EscTableColumnName(lineTable, "ObjType").As.Append(qry.AsIdentifier("ObjType"))
                .Comma.EscTableColumnName(headerTable, "CardCode").As.Append(qry.AsIdentifier("CardCode"))
                .Comma.EscTableColumnName(headerTable, "DocRate").As.Append(qry.AsIdentifier("DocRate"))
                .Comma.EscTableColumnName(lineTable, "NumPerMsr").As.Append(qry.AsIdentifier("NumPerMsr"))
                .Comma.EscTableColumnName(lineTable, "unitMsr").As.Append(qry.AsIdentifier("unitMsr"))
                .Comma.EscTableColumnName(lineTable, "PriceBefDi").As.Append(qry.AsIdentifier("PriceBefDi"))
                .Comma.EscTableColumnName(lineTable, "OpenCreQty").As.Append(qry.AsIdentifier("OpenCreQty"))
                .Comma.EscTableColumnName(headerTable, "DocDueDate").As.Append(qry.AsIdentifier("DocDueDate"))
                .From.EscTableName(lineTable)
                .InnerJoin.EscTableName(headerTable).On.EscTableColumnName(headerTable, "DocEntry").Eq.EscTableColumnName(lineTable, "DocEntry")
                .Where.EscTableColumnName(lineTable, "LineStatus").Eq.ParameterWithValue("O")
                .And.EscTableColumnName(lineTable, "ItemCode").Eq.ParameterWithValue(itemCode)
                .And.EscTableColumnName(lineTable, "WhsCode").Eq.ParameterWithValue(sboWarehouseCode);

            if (reserveInvoice)
            {
                // Applied only to the A/P invoice tables, so that only invoices with isIns = 'Y'
                // are returned.
                qry.And.EscTableColumnName(headerTable, "isIns").Eq.ParameterWithValue("Y");
            }
            if (purchaseDocRef != null)
            {
                // Only DocEntry is compared here; the document type is already fixed by which
                // table pair the caller chose.
                qry.And.EscTableColumnName(lineTable, "DocEntry").Eq.ParameterWithValue(purchaseDocRef.DocEntry);
            }
            // A null or empty cardCode adds no supplier filter.
            if (!string.IsNullOrEmpty(cardCode))
            {
                qry.And.EscTableColumnName(headerTable, "CardCode").Eq.ParameterWithValue(cardCode);
            }
            if (lineNum.HasValue)
            {
                qry.And.EscTableColumnName(lineTable, "LineNum").Eq.ParameterWithValue(lineNum.Value);
            }
            if (quantityPerUom.HasValue)
            {
                // Keeps only lines whose NumPerMsr equals the given value.
                qry.And.EscTableColumnName(lineTable, "NumPerMsr").Eq.ParameterWithValue(quantityPerUom.Value);
            }
            if (containerDocEntry.HasValue)
            {
                // The EXISTS subquery keeps a line only when container quantityPerUom rows of that
                // DocEntry refer back to it by BaseType, BaseEntry and BaseLine. A line matched by
                // several container rows still appears once.
                qry.And.Append("EXISTS (SELECT 1 FROM ").EscTableName("TORDENIA_COLI")
                    .Where.EscTableColumnName("TORDENIA_COLI", "DocEntry").Eq.ParameterWithValue(containerDocEntry.Value)
                    .And.EscTableColumnName("TORDENIA_COLI", "BaseType").Eq.EscTableColumnName(lineTable, "ObjType")
                    .And.EscTableColumnName("TORDENIA_COLI", "BaseEntry").Eq.EscTableColumnName(lineTable, "DocEntry")
                    .And.EscTableColumnName("TORDENIA_COLI", "BaseLine").Eq.EscTableColumnName(lineTable, "LineNum")
                    .Append(")");
            }
        }
    }
}
