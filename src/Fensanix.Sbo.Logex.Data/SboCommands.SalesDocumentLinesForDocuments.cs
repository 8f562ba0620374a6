/*
 * Builds one SELECT branch of a SQL statement over open sales order or sales invoice lines for a
 * given set of document entries, and appends it to a shared DbQueryBuilder. The object type picks
 * the order or invoice header, line and address tables. The lines are joined to header,
 * managed-item, business partner, ship-to address, allocated batch, TORDENIA_DOLL, pallet type and
 * shipping type data, then filtered to open lines with a positive quantity. If the builder already
 * holds text, the new branch is chained on through the builder's Union, so calling again on the
 * same builder adds further branches. An optional ORDER BY and update locks close the branch, and
 * file-scoped constant classes supply every table, column and code name.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Sbo.Logex.Shared;
using SAPbobsCOM;
using System.Collections.ObjectModel;
using Fensanix.Sbo.Logex.Data.SearchParams;
using System.Linq;
using Fensanix.Foundation.Licensing;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Writes SQL into qryBuilder and returns nothing, so the order of the appends below is the
        /// order of the SQL: select list, FROM and joins, WHERE, optional ORDER BY, optional
        /// trailing lock. objType picks the tables, salesDocDocEntries fill the IN list as
        /// parameters, sboWarehouseCode adds an optional filter, and dbTool supplies the
        /// CultureInfo used to format the address type literal.
        /// </summary>
        internal static void GetQueryGetAllSalesDocLinesForSalesDocDocEntries(DbQueryBuilder qryBuilder, string objType, Collection<Int32> salesDocDocEntries, Boolean includeOrderBy, BaseDocumentOrderBy baseDocumentOrderBy, string sboWarehouseCode, bool updateLock, DbTool dbTool)
        {
            // When objType equals OBJECTS_TYPE.ORDR ("17"), the tables are ORDR, RDR1 and RDR12.
            // Any other value, null included, gives OINV, INV1 and INV12. All three choices test
            // the same condition, so header, lines and address table always belong to the same
            // document kind.
            string salesDocTable = objType == OBJECTS_TYPE.ORDR ? TABLE_NAMES.ORDR : TABLE_NAMES.OINV;
            string salesDocLinesTable = objType == OBJECTS_TYPE.ORDR ? TABLE_NAMES.RDR1 : TABLE_NAMES.INV1;
            string dockAddressTable = objType == OBJECTS_TYPE.ORDR ? TABLE_NAMES.RDR12 : TABLE_NAMES.INV12;
            // doUpdateLock is a separate copy so that a union branch can drop only the trailing
            // global lock, while updateLock keeps driving the per-table locks below.
            bool doUpdateLock = updateLock;
            // A non-empty builder means an earlier branch is already written. From here on, every
            // append goes to the object that Union returns, and this branch never emits the global
            // lock.
            if (qryBuilder.Length > 0)
            {
                qryBuilder = qryBuilder.Union;
                doUpdateLock = false;
            }
            // The select list is written with the alias "BATCH". The same alias is used by the
            // batch join, the TORDENIA_DOLL condition, the quantity helper and the ORDER BY, so
            // any rename has to change all of them together.
            GetSelectPartForTordeniaSalesDocLinesWithNotLockedQuantityView(qryBuilder, objType, "BATCH");

            // The lines table drives the query, so each result row is one document line. A line
            // that matches several BATCH rows appears once for each of them.
            qryBuilder.Append("\r\n FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName(salesDocLinesTable));
            // The lines table is locked whenever updateLock is set, including UNION branches. doUpdateLock
            // only controls the trailing global lock.
            if (updateLock)
            {
                qryBuilder.Append(qryBuilder.TableUpdateLock);
            }
            // An INNER JOIN on DocEntry links every line to its header, whose status, card code
            // and pallet column are used further down.
            qryBuilder.Append(" \r\n INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName(salesDocTable));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocLinesTable, COMMON_COLUMN_NAMES.DOC_ENTRY);
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocTable, COMMON_COLUMN_NAMES.DOC_ENTRY);
            // The INNER JOIN drops any line whose ItemCode has no row in
            // TORDENIA_OITM_MANAGED_BY_TORDENIA. This table is read with the builder's WITH_NOLOCK
            // hint and is never given the update lock.
            qryBuilder.Append("\r\n INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            qryBuilder.Append(qryBuilder.WITH_NOLOCK);
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocLinesTable, COMMON_COLUMN_NAMES.ITEM_CODE);
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", COMMON_COLUMN_NAMES.ITEM_CODE);
            // The frozen-item filter is appended right after this ON clause with AND, so it
            // narrows the join condition itself. Because the join is INNER, any item the filter
            // excludes also removes its lines.
            SboCommands.GetFrozenItemFilterSQLWherePart(qryBuilder, SQL_OPERATORS.AND);
            // The business partner is reached through the header's CardCode. Its U_TORDENIA_PLTY
            // is the second choice in the pallet type lookup.
            qryBuilder.Append("\r\n INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName(TABLE_NAMES.BUSINESS_PARTNERS));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocTable, COMMON_COLUMN_NAMES.CARD_CODE);
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, TABLE_NAMES.BUSINESS_PARTNERS, COMMON_COLUMN_NAMES.CARD_CODE);
            // The address table is joined on DocEntry alone and as an INNER JOIN, so a document
            // with no row there yields no lines at all.
            qryBuilder.Append(" \r\n INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName(dockAddressTable));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocLinesTable, COMMON_COLUMN_NAMES.DOC_ENTRY);
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, dockAddressTable, COMMON_COLUMN_NAMES.DOC_ENTRY);

            // This LEFT JOIN matches CRD1 on card code, the line's ShipToCode and address type
            // 'S'. For example, a line with ShipToCode 'MAIN' picks up the shipping row named
            // 'MAIN' but not a row of another type with the same name. A line with no match keeps
            // null address columns.
            qryBuilder.Append(" LEFT JOIN "); qryBuilder.Append(SqlCommandHelper.EscapeTableName(TABLE_NAMES.BP_ADDRESSES));
            qryBuilder.Append(" ON "); qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(TABLE_NAMES.BP_ADDRESSES, COMMON_COLUMN_NAMES.CARD_CODE));
            qryBuilder.Append(" = "); qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(salesDocTable, COMMON_COLUMN_NAMES.CARD_CODE));
            qryBuilder.Append(" AND "); qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(TABLE_NAMES.BP_ADDRESSES, COMMON_COLUMN_NAMES.ADDRESS));
            qryBuilder.Append(" = "); qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(salesDocLinesTable, TORDENIA_TABLE_DATA_STRUCTURE.COMMON_BASEDOC_LINE_COLUMNNAMES.ShipToCode));
            qryBuilder.Append(" AND "); qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(TABLE_NAMES.BP_ADDRESSES, COMMON_COLUMN_NAMES.ADRESTYPE));
            qryBuilder.Append(" = "); qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(ADDRESS_TYPE.SHIPPING_ADDRESS, dbTool.CultureInfo));
            // The text returned here is followed straight away by its ON clause. That clause
            // matches the BATCH allocation entry, line and type to the line's DocEntry, LineNum
            // and ObjType, so batches attach per document line.
            qryBuilder.Append(GetAllocatedBatchJoinSelectPart("BATCH", (int?)null, null, salesDocLinesTable, dbTool.CultureInfo));
            qryBuilder.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("BATCH", TORDENIA_TABLE_DATA_STRUCTURE.OBATCH_COLUMNNAMES.AllocatEnt), SqlCommandHelper.EscapeTableColumnName(salesDocLinesTable, COMMON_COLUMN_NAMES.DOC_ENTRY));
            qryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("BATCH", TORDENIA_TABLE_DATA_STRUCTURE.OBATCH_COLUMNNAMES.AllocateLn), SqlCommandHelper.EscapeTableColumnName(salesDocLinesTable, COMMON_COLUMN_NAMES.LINE_NUM));
            qryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("BATCH", TORDENIA_TABLE_DATA_STRUCTURE.OBATCH_COLUMNNAMES.AllocateTp), SqlCommandHelper.EscapeTableColumnName(salesDocLinesTable, TORDENIA_TABLE_DATA_STRUCTURE.COMMON_BASEDOC_LINE_COLUMNNAMES.ObjType));

            // TORDENIA_DOLL is matched on entry, line and object type, plus the batch comparison
            // below. The object type comes from the header table, not the line.
            qryBuilder.Append("\r\n LEFT JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"));
            // TORDENIA_DOLL is locked whenever updateLock is set, even on UNION branches, unlike the
            // global lock at the end.
            if (updateLock)
            {
                qryBuilder.Append(qryBuilder.TableUpdateLock);
            }
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", COMMON_COLUMN_NAMES.DOC_ENTRY);
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocLinesTable, TORDENIA_TABLE_DATA_STRUCTURE.COMMON_BASEDOC_LINE_COLUMNNAMES.DocEntry);
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", COMMON_COLUMN_NAMES.LINE_NUM);
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocLinesTable, TORDENIA_TABLE_DATA_STRUCTURE.COMMON_BASEDOC_LINE_COLUMNNAMES.LineNum);
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", COMMON_COLUMN_NAMES.OBJTYPE);
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocTable, COMMON_COLUMN_NAMES.OBJTYPE);
            qryBuilder.Append(" AND ");
            // The batch test reads IFNULL(DOLL.BatchNum, IFNULL(BATCH.DistNumber,'')) =
            // IFNULL(BATCH.DistNumber,''). Examples: DOLL null with BATCH 'B1' gives 'B1'='B1', a
            // match. Both null give ''='', a match. DOLL 'B1' with BATCH 'B2' gives no match, and
            // DOLL 'B1' with BATCH null gives 'B1'='', no match. So a TORDENIA_DOLL row without a
            // batch number matches any batch.
            qryBuilder.Append(qryBuilder.IFNULL + "(");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", COMMON_COLUMN_NAMES.BATCH_NUM);
            qryBuilder.Append(" , " + qryBuilder.IFNULL + "(");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "BATCH", TORDENIA_TABLE_DATA_STRUCTURE.OBATCH_COLUMNNAMES.DistNumber);
            qryBuilder.Append(",'') ) = " + qryBuilder.IFNULL + "( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "BATCH", TORDENIA_TABLE_DATA_STRUCTURE.OBATCH_COLUMNNAMES.DistNumber);
            qryBuilder.Append(",'') ");

            // Pallet type resolution: the document's U_TORDENIA_PLTY is used first, then the business
            // partner's, then the literal 'S'. NULLIF makes an empty string count as unset. For
            // example, document '' and partner 'EUR' gives 'EUR'; both empty gives 'S'.
            qryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName(TABLE_NAMES.PLTY));
            // The literal fallback is written through AsString, which is also how the code values
            // in the WHERE clause are written.
            qryBuilder.AppendFormat(" ON {0} = " + qryBuilder.IFNULL + "( " + qryBuilder.IFNULL + "( NULLIF( {1}, '' ), NULLIF( {2}, '' )), {3} )",
                SqlCommandHelper.EscapeTableColumnName(TABLE_NAMES.PLTY, COMMON_COLUMN_NAMES.CODE),
                SqlCommandHelper.EscapeTableColumnName(salesDocTable, objType == OBJECTS_TYPE.ORDR ? TORDENIA_TABLE_DATA_STRUCTURE.SALES_ORDER_COLUMNNAMES.U_TORDENIA_PLTY : TORDENIA_TABLE_DATA_STRUCTURE.SALES_INVOICE_COLUMNNAMES.U_TORDENIA_PLTY),
                SqlCommandHelper.EscapeTableColumnName(TABLE_NAMES.BUSINESS_PARTNERS, TORDENIA_TABLE_DATA_STRUCTURE.OCRD_COLUMNNAMES.U_TORDENIA_PLTY),
                qryBuilder.AsString("S"));

            // This is a LEFT JOIN, so lines whose TrnsCode has no OSHP row are kept, with null
            // shipping type columns.
            qryBuilder.Append("\r\n LEFT JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName(TABLE_NAMES.OSHP));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, TABLE_NAMES.OSHP, "TrnspCode");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocLinesTable, TORDENIA_TABLE_DATA_STRUCTURE.COMMON_BASEDOC_LINE_COLUMNNAMES.TrnsCode);

            // A line qualifies if its item is an inventory item. It also qualifies if the header
            // column U_TORDENIA_NIOP is yes and the line tree type is none or 'I'. The column names are
            // unqualified here, so they must stay unambiguous across all the joined tables.
            qryBuilder.Append("\r\n WHERE ( ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName(COMMON_COLUMN_NAMES.INVENTORY_ITEM)); qryBuilder.Append(" = "); qryBuilder.Append(qryBuilder.AsString(YES_NO_ANSWER.YES));
            qryBuilder.Append(" OR ( ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName(TORDENIA_TABLE_DATA_STRUCTURE.BASEDOC_HEADER_COLUMNNAMES.U_TORDENIA_NIOP));
            qryBuilder.Append(" = ");
            qryBuilder.Append(qryBuilder.AsString(YES_NO_ANSWER.YES));
            qryBuilder.Append(" AND ");
            // TreeType is qualified with the lines table, while the other two columns in this test
            // are not. Example: a line with InvntItem 'N', a header with U_TORDENIA_NIOP 'Y' and
            // TreeType 'I' qualifies; the same line with TreeType 'S' does not.
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(salesDocLinesTable, COMMON_COLUMN_NAMES.TREE_TYPE));
            qryBuilder.Append(" IN ( ");
            qryBuilder.Append(qryBuilder.AsString(TREE_TYPE.NONE)); qryBuilder.Append(", "); qryBuilder.Append(qryBuilder.AsString("I")); qryBuilder.Append(" ) ");
            qryBuilder.Append(" )) ");

            // A null or empty sboWarehouseCode adds no filter, so lines from every warehouse are
            // returned. Otherwise the code is written as a literal through AsString, whereas the
            // document entries below go through ParameterWithValue.
            if (!String.IsNullOrEmpty(sboWarehouseCode))
            {
                qryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocLinesTable, COMMON_COLUMN_NAMES.WhsCode);
                qryBuilder.Append(" = ");
                qryBuilder.Append(qryBuilder.AsString(sboWarehouseCode));
            }

            // The quantity expression comes from the order or invoice helper and uses the BATCH
            // alias. Lines whose remaining quantity is zero or negative by that expression are
            // left out.
            qryBuilder.Append("  AND ( ");
            if (objType == OBJECTS_TYPE.ORDR)
            {
                GetQuantityPartForTordeniaSalesOrderLinesWithNotLockedQuantityView(qryBuilder, "BATCH");
            }
            else
            {
                GetQuantityPartForTordeniaSalesInvoiceLinesWithNotLockedQuantityView(qryBuilder, "BATCH");
            }
            qryBuilder.Append(" ) > 0  ");
            // The line must be open ('O'), and so must the document. Orders check the header
            // DocStatus; invoices check InvntSttus instead.
            qryBuilder.Append("AND ( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocLinesTable, COMMON_COLUMN_NAMES.LINE_STATUS);
            qryBuilder.Append(" = " + qryBuilder.AsString(DocumentLineStatus_Values.OPEN) + " ) AND ( ");
            if (objType == OBJECTS_TYPE.ORDR)
            {
                SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocTable, TORDENIA_TABLE_DATA_STRUCTURE.COMMON_BASEDOC_HEADER_COLUMNNAMES.DocStatus);
            }
            else
            {
                SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocTable, TORDENIA_TABLE_DATA_STRUCTURE.SALES_INVOICE_COLUMNNAMES.InvntSttus);
            }
            qryBuilder.Append(" = " + qryBuilder.AsString(DocumentStatus_Values.OPEN) + " ) AND ( ");
            // Each entry is added through ParameterWithValue and separated by ", ". The separator
            // is empty before the first entry, so two entries give two parameters and a single
            // comma. With no entries nothing is written between the brackets, and a null
            // collection throws a NullReferenceException in the foreach.
            SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocTable, COMMON_COLUMN_NAMES.DOC_ENTRY);
            qryBuilder.Append(" IN (");
            string separator = String.Empty;
            foreach (int docEntry in salesDocDocEntries)
            {
                qryBuilder.Append(separator);
                qryBuilder.ParameterWithValue(docEntry);
                separator = ", ";
            }
            qryBuilder.Append(" ) ) ");

            // The sort keys depend on both baseDocumentOrderBy and objType. The switch has no
            // default, so any other enum value leaves ORDER BY with no columns after it.
            if (includeOrderBy)
            {
                qryBuilder.Append("\r\n ORDER BY ");
                switch (baseDocumentOrderBy)
                {
                    case BaseDocumentOrderBy.DocDueDate:
                        if (objType == OBJECTS_TYPE.ORDR)
                        {
                            // The order branches name their columns without a table, such as
                            // ShipToAddress, SupplierPalletNumber and BatchNumber. They resolve by
                            // name, so the select list or the joined tables must provide each one
                            // exactly once.
                            qryBuilder
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.SALES_ORDER_DELIVERY_VIEWQUERY_COLUMNNAMES.CardCode).Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.SALES_ORDER_DELIVERY_VIEWQUERY_COLUMNNAMES.ShipToAddress).Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.COMMON_BASEDOC_LINE_COLUMNNAMES.TrnsCode).Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.SALES_ORDER_DELIVERY_VIEWQUERY_COLUMNNAMES.PickListTypeOnBusinessPartner).Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.SALES_ORDER_DELIVERY_VIEWQUERY_COLUMNNAMES.ItemPickType).Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.SALES_ORDER_DELIVERY_VIEWQUERY_COLUMNNAMES.ItemPickType2).Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.SALES_ORDER_DELIVERY_VIEWQUERY_COLUMNNAMES.DocDueDate).Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.COMMON_BASEDOC_LINE_COLUMNNAMES.DocEntry).Comma
                                .EscColumnName("SupplierPalletNumber").Desc.Comma
                                .EscColumnName("BatchNumber").Desc.Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.COMMON_BASEDOC_LINE_COLUMNNAMES.LineNum);
                            break;
                        }
                        // Invoice sort: card, ship-to description, transport code, header pallet
                        // column, item pick types, due date, DocEntry, U_TORDENIA_SPNR descending,
                        // batch number descending, then LineNum. Example: two lines of one invoice
                        // with equal earlier keys and SPNR 5 and 3 put 5 first; with equal SPNR,
                        // batch 'B2' comes before 'B1'. The pallet key is the raw header value,
                        // not the code resolved through the pallet type join.
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocTable, COMMON_COLUMN_NAMES.CARD_CODE);
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocLinesTable, TORDENIA_TABLE_DATA_STRUCTURE.SALES_INVOICE_COLUMNNAMES.ShipToDesc);
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocLinesTable, TORDENIA_TABLE_DATA_STRUCTURE.COMMON_BASEDOC_LINE_COLUMNNAMES.TrnsCode);
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocTable, objType == OBJECTS_TYPE.ORDR ? TORDENIA_TABLE_DATA_STRUCTURE.SALES_ORDER_COLUMNNAMES.U_TORDENIA_PLTY : TORDENIA_TABLE_DATA_STRUCTURE.SALES_INVOICE_COLUMNNAMES.U_TORDENIA_PLTY);
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY");
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2");
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocTable, COMMON_COLUMN_NAMES.DOC_DUE_DATE);
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocTable, COMMON_COLUMN_NAMES.DOC_ENTRY);
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocLinesTable, "U_TORDENIA_SPNR"); qryBuilder.Append(" DESC ,");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "BATCH", TORDENIA_TABLE_DATA_STRUCTURE.OBATCH_COLUMNNAMES.DistNumber); qryBuilder.Append(" DESC ,");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocLinesTable, COMMON_COLUMN_NAMES.LINE_NUM);
                        break;
                    case BaseDocumentOrderBy.DocEntry:
                        if (objType == OBJECTS_TYPE.ORDR)
                        {
                            // This is the order list from the DocDueDate case without the
                            // DocDueDate key, so documents for the same card, address and pick
                            // types are sorted straight by DocEntry.
                            qryBuilder
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.SALES_ORDER_DELIVERY_VIEWQUERY_COLUMNNAMES.CardCode).Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.SALES_ORDER_DELIVERY_VIEWQUERY_COLUMNNAMES.ShipToAddress).Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.COMMON_BASEDOC_LINE_COLUMNNAMES.TrnsCode).Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.SALES_ORDER_DELIVERY_VIEWQUERY_COLUMNNAMES.PickListTypeOnBusinessPartner).Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.SALES_ORDER_DELIVERY_VIEWQUERY_COLUMNNAMES.ItemPickType).Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.SALES_ORDER_DELIVERY_VIEWQUERY_COLUMNNAMES.ItemPickType2).Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.COMMON_BASEDOC_LINE_COLUMNNAMES.DocEntry).Comma
                                .EscColumnName("SupplierPalletNumber").Desc.Comma
                                .EscColumnName("BatchNumber").Desc.Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.COMMON_BASEDOC_LINE_COLUMNNAMES.LineNum);
                            break;
                        }
                        // Unlike the DocDueDate case, the invoice sort here has no item pick types
                        // and no due date. After the pallet column it goes straight to DocEntry.
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocTable, COMMON_COLUMN_NAMES.CARD_CODE);
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocLinesTable, TORDENIA_TABLE_DATA_STRUCTURE.SALES_INVOICE_COLUMNNAMES.ShipToDesc);
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocLinesTable, TORDENIA_TABLE_DATA_STRUCTURE.COMMON_BASEDOC_LINE_COLUMNNAMES.TrnsCode);
                        qryBuilder.Append(", ");
                        // In this invoice branch the sort uses the sales order U_TORDENIA_PLTY column
                        // name on the invoice table. The DocDueDate case picks the invoice column
                        // instead.
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocTable, TORDENIA_TABLE_DATA_STRUCTURE.SALES_ORDER_COLUMNNAMES.U_TORDENIA_PLTY);
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocTable, COMMON_COLUMN_NAMES.DOC_ENTRY);
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocLinesTable, "U_TORDENIA_SPNR"); qryBuilder.Append(" DESC ,");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "BATCH", TORDENIA_TABLE_DATA_STRUCTURE.OBATCH_COLUMNNAMES.DistNumber); qryBuilder.Append(" DESC ,");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocLinesTable, COMMON_COLUMN_NAMES.LINE_NUM);
                        break;
                    case BaseDocumentOrderBy.LineDeliveryDate_DocEntry:
                        if (objType == OBJECTS_TYPE.ORDR)
                        {
                            // For orders this list is the same as in the DocDueDate case; no line
                            // delivery date key is used.
                            qryBuilder
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.SALES_ORDER_DELIVERY_VIEWQUERY_COLUMNNAMES.CardCode).Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.SALES_ORDER_DELIVERY_VIEWQUERY_COLUMNNAMES.ShipToAddress).Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.COMMON_BASEDOC_LINE_COLUMNNAMES.TrnsCode).Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.SALES_ORDER_DELIVERY_VIEWQUERY_COLUMNNAMES.PickListTypeOnBusinessPartner).Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.SALES_ORDER_DELIVERY_VIEWQUERY_COLUMNNAMES.ItemPickType).Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.SALES_ORDER_DELIVERY_VIEWQUERY_COLUMNNAMES.ItemPickType2).Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.SALES_ORDER_DELIVERY_VIEWQUERY_COLUMNNAMES.DocDueDate).Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.COMMON_BASEDOC_LINE_COLUMNNAMES.DocEntry).Comma
                                .EscColumnName("SupplierPalletNumber").Desc.Comma
                                .EscColumnName("BatchNumber").Desc.Comma
                                .EscColumnName(TORDENIA_TABLE_DATA_STRUCTURE.COMMON_BASEDOC_LINE_COLUMNNAMES.LineNum);
                            break;
                        }
                        // For invoices the line ShipDate takes the place of the pick types and the
                        // due date, coming after the pallet column and before DocEntry.
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocTable, COMMON_COLUMN_NAMES.CARD_CODE);
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocLinesTable, TORDENIA_TABLE_DATA_STRUCTURE.SALES_INVOICE_COLUMNNAMES.ShipToDesc);
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocLinesTable, TORDENIA_TABLE_DATA_STRUCTURE.COMMON_BASEDOC_LINE_COLUMNNAMES.TrnsCode);
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocTable, TORDENIA_TABLE_DATA_STRUCTURE.SALES_ORDER_COLUMNNAMES.U_TORDENIA_PLTY);
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocLinesTable, TORDENIA_TABLE_DATA_STRUCTURE.SALES_INVOICE_COLUMNNAMES.ShipDate);
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocTable, COMMON_COLUMN_NAMES.DOC_ENTRY);
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocLinesTable, "U_TORDENIA_SPNR"); qryBuilder.Append(" DESC ,");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "BATCH", TORDENIA_TABLE_DATA_STRUCTURE.OBATCH_COLUMNNAMES.DistNumber); qryBuilder.Append(" DESC ,");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, salesDocLinesTable, COMMON_COLUMN_NAMES.LINE_NUM);
                        break;
                }
            }
            // The trailing global lock is emitted only on the first branch and only with
            // includeOrderBy, since it must follow the ORDER BY. For orders it names the TORDENIA_DOLL
            // locked quantity columns; for invoices it names the TORDENIA_DOLL DocEntry.
            if (doUpdateLock && includeOrderBy)
            {
                if (objType == OBJECTS_TYPE.ORDR)
                {
                    // The identifiers use the bare name TORDENIA_DOLL. That matches the LEFT JOIN
                    // above, which gives the table no alias.
                    qryBuilder.Append(qryBuilder.GlobalUpdateLock(qryBuilder.AsIdentifier("TORDENIA_DOLL", TORDENIA_TABLE_DATA_STRUCTURE.DOCS_OIL_LINES_COLUMNNAMES.LockedQuantity), qryBuilder.AsIdentifier("TORDENIA_DOLL", TORDENIA_TABLE_DATA_STRUCTURE.DOCS_OIL_LINES_COLUMNNAMES.LockedQuantityUom2)));
                }
                else
                {
                    qryBuilder.Append(qryBuilder.GlobalUpdateLock(qryBuilder.AsIdentifier("TORDENIA_DOLL", COMMON_COLUMN_NAMES.DOC_ENTRY)));
                }
            }
        }
    }

    // Names of the tables and columns the queries above are built from.
    file static class TORDENIA_TABLE_DATA_STRUCTURE
    {
        /// <summary>
        /// U_TORDENIA_NIOP is written without a table in the WHERE clause, so it must be unique
        /// among the joined tables.
        /// </summary>
        public static class BASEDOC_HEADER_COLUMNNAMES
        {
            public const string U_TORDENIA_NIOP = "U_TORDENIA_NIOP";
        }
        public static class COMMON_BASEDOC_HEADER_COLUMNNAMES
        {
            public const string DocStatus = "DocStatus";
        }
        /// <summary>
        /// Line-level names used qualified by RDR1 or INV1, and unqualified in the order ORDER BY
        /// lists. TrnsCode also joins OSHP.
        /// </summary>
        public static class COMMON_BASEDOC_LINE_COLUMNNAMES
        {
            public const string DocEntry = "DocEntry";
            public const string LineNum = "LineNum";
            public const string ObjType = "ObjType";
            public const string ShipToCode = "ShipToCode";
            public const string TrnsCode = "TrnsCode";
        }
        /// <summary>
        /// TORDENIA_DOLL columns named in the order branch's trailing global lock; the invoice
        /// branch names DocEntry instead.
        /// </summary>
        public static class DOCS_OIL_LINES_COLUMNNAMES
        {
            public const string LockedQuantity = "LockedQuantity";
            public const string LockedQuantityUom2 = "LockedQuantityUom2";
        }
        /// <summary>
        /// Allocation and batch columns, always qualified with the alias "BATCH" given to the
        /// allocated batch join.
        /// </summary>
        public static class OBATCH_COLUMNNAMES
        {
            public const string AllocatEnt = "AllocatEnt";
            public const string AllocateLn = "AllocateLn";
            public const string AllocateTp = "AllocateTp";
            public const string DistNumber = "DistNumber";
        }
        /// <summary>
        /// The business partner's pallet type, the second choice after the document's own value.
        /// </summary>
        public static class OCRD_COLUMNNAMES
        {
            public const string U_TORDENIA_PLTY = "U_TORDENIA_PLTY";
        }
        /// <summary>
        /// InvntSttus replaces DocStatus in the invoice open check, and ShipDate is the line date
        /// for the LineDeliveryDate_DocEntry sort. U_TORDENIA_PLTY has the same text as the order
        /// and partner constants, so the ternaries that choose between them produce the same SQL.
        /// </summary>
        public static class SALES_INVOICE_COLUMNNAMES
        {
            public const string InvntSttus = "InvntSttus";
            public const string ShipDate = "ShipDate";
            public const string ShipToDesc = "ShipToDesc";
            public const string U_TORDENIA_PLTY = "U_TORDENIA_PLTY";
        }
        public static class SALES_ORDER_COLUMNNAMES
        {
            public const string U_TORDENIA_PLTY = "U_TORDENIA_PLTY";
        }
        /// <summary>
        /// Names used unqualified, and only in the order ORDER BY lists.
        /// </summary>
        public static class SALES_ORDER_DELIVERY_VIEWQUERY_COLUMNNAMES
        {
            public const string CardCode = "CardCode";
            public const string DocDueDate = "DocDueDate";
            public const string ItemPickType = "ItemPickType";
            public const string ItemPickType2 = "ItemPickType2";
            public const string PickListTypeOnBusinessPartner = "PickListTypeOnBusinessPartner";
            public const string ShipToAddress = "ShipToAddress";
        }
    }
    /// <summary>
    /// Declared with the file modifier, like the other constant classes here, so only code in this
    /// source file can name it.
    /// </summary>
    file static class COMMON_COLUMN_NAMES
    {
        public const string ADDRESS = "Address";
        public const string ADRESTYPE = "AdresType";
        public const string BATCH_NUM = "BatchNum";
        public const string CARD_CODE = "CardCode";
        public const string CODE = "Code";
        public const string DOC_DUE_DATE = "DocDueDate";
        public const string DOC_ENTRY = "DocEntry";
        public const string INVENTORY_ITEM = "InvntItem";
        public const string ITEM_CODE = "ItemCode";
        public const string LINE_NUM = "LineNum";
        public const string LINE_STATUS = "LineStatus";
        public const string OBJTYPE = "ObjType";
        public const string TREE_TYPE = "TreeType";
        public const string WhsCode = "WhsCode";
    }
    file static class TABLE_NAMES
    {
        public const string BP_ADDRESSES = "CRD1";
        public const string BUSINESS_PARTNERS = "OCRD";
        public const string INV1 = "INV1";
        public const string INV12 = "INV12";
        public const string OINV = "OINV";
        public const string ORDR = "ORDR";
        public const string OSHP = "OSHP";
        public const string PLTY = "@TORDENIA_PLTY";
        public const string RDR1 = "RDR1";
        public const string RDR12 = "RDR12";
    }
    /// <summary>
    /// Only the order code is defined; every comparison above treats any other objType as an
    /// invoice.
    /// </summary>
    file static class OBJECTS_TYPE
    {
        public const string ORDR = "17";
    }
    /// <summary>
    /// Compared as string literals through AsString: 'Y' for InvntItem and U_TORDENIA_NIOP.
    /// </summary>
    file static class YES_NO_ANSWER
    {
        public const string YES = "Y";
    }
    /// <summary>
    /// 'N' is one of the two TreeType values allowed in the non-inventory branch; the other, 'I',
    /// is written inline.
    /// </summary>
    file static class TREE_TYPE
    {
        public const string NONE = "N";
    }
    file static class SQL_OPERATORS
    {
        public const string AND = "AND";
    }
    /// <summary>
    /// The header and line open statuses are separate classes that both hold 'O'.
    /// </summary>
    file static class DocumentStatus_Values
    {
        public const string OPEN = "O";
    }
    file static class DocumentLineStatus_Values
    {
        public const string OPEN = "O";
    }
    /// <summary>
    /// Formatted with the CultureInfo from dbTool for the CRD1 AdresType match. The 'S' pallet
    /// fallback is a separate literal.
    /// </summary>
    file static class ADDRESS_TYPE
    {
        public const string SHIPPING_ADDRESS = "S";
    }
}
