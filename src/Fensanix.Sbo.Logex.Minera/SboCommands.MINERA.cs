/*
 * Builds SQL text that lists open sales order lines (RDR1 with ORDR) and sales invoice lines (INV1
 * with OINV), each with the quantity left free after TORDENIA_DOLL locks. It also builds one query
 * over TORDENIA_PLPH and TORDENIA_PLPL lines and one over a named view. The public list methods
 * sort DocumentRef values into order and invoice DocEntries and build the invoice query first,
 * without ORDER BY. They pass its text to the order query, which appends it after a UNION and
 * writes the one ORDER BY. Private helpers write the shared SELECT lists and the not-locked
 * quantity expression, and each call returns text from a new builder.
 */
#pragma warning disable 1591, 3021

namespace Fensanix.Sbo.Logex.Minera {
    
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using System.Text;
    
    /// <summary>
    /// Holds only static methods and one static field, the logger. No query text is kept between
    /// calls: each method starts from a new builder and hands back the finished string, so one
    /// call's output never depends on an earlier one.
    /// </summary>
    public static class SboCommands {
        
        
        /// <summary>
        /// The logger is created once, when the type is initialised. MethodBase.GetCurrentMethod()
        /// runs inside the type initializer, so its DeclaringType is this SboCommands class and the
        /// logger is keyed to it, not to any caller.
        /// </summary>
        static readonly Fensanix.Foundation.Diagnostics.ILog s_log = Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        
        /// <summary>
        /// <param name="salesDocRefs"><c> Type: System.Collections.ObjectModel.Collection&lt;DocumentRef&gt;</c></param>
        /// <param name="baseDocumentOrderBy"><c> Type: BaseDocumentOrderBy</c></param>
        /// <param name="sboWarehouseCode"><c> Type: System.String</c></param>
        /// <param name="updateLock"><c> Type: System.Boolean</c></param>
        /// <param name="dbTool"><c> Type: Fensanix.Foundation.Data.DbClient.DbTool</c></param>
        /// <returns cref="string"></returns>
        /// </summary>
        public static string GetQueryGetAllSalesDocLinesForSalesDocEntriesMINERA(System.Collections.ObjectModel.Collection<Foundation.Data.Sbo.DataObjects.DocumentRef> salesDocRefs, Data.SearchParams.BaseDocumentOrderBy baseDocumentOrderBy, string sboWarehouseCode, System.Boolean updateLock, Fensanix.Foundation.Data.DbClient.DbTool dbTool) {
            // Order DocEntries collected here become the outer query of a UNION, and invoice
            // DocEntries become the inner part. Example: references (DocType "17", DocEntry 5),
            // (DocType "13", DocEntry 9) and (DocType "15", DocEntry 3) give orders [5] and
            // invoices [9]. Entry 3 is never queried, and since both lists are non-empty the
            // combined branch at the end runs.
            System.Collections.ObjectModel.Collection<System.Int32> salesOrderDocEntries = new System.Collections.ObjectModel.Collection<System.Int32>();
            System.Collections.ObjectModel.Collection<System.Int32> salesInvoiceDocEntries = new System.Collections.ObjectModel.Collection<System.Int32>();
            // salesDocRefs is enumerated directly, so it must not be null. DocType is a string
            // compared with the text of 17 and 13, so it must match exactly: a value such as "017"
            // or " 17" falls into neither list.
            foreach (Fensanix.Foundation.Data.Sbo.DataObjects.DocumentRef documentRef in salesDocRefs) {
                // Only order (17) and invoice (13) references are kept; any other DocType is
                // dropped without notice.
                if ((documentRef.DocType == 17.ToString())) {
                    // Duplicates are not removed. A DocEntry listed twice is written twice in the
                    // IN list, which leaves the set of matching rows unchanged.
                    salesOrderDocEntries.Add(documentRef.DocEntry);
                }
                else {
                    if ((documentRef.DocType == 13.ToString())) {
                        salesInvoiceDocEntries.Add(documentRef.DocEntry);
                    }
                }
            }
            // With no invoices the order query is the whole result, so no UNION is built.
            if ((salesInvoiceDocEntries.Count == 0)) {
                // This branch also runs when no reference was an order or an invoice. The order
                // list is then empty too, and the all-lines order query writes its IN list with
                // nothing between the parentheses. At least one order or invoice reference is
                // therefore a precondition of this method.
                return Fensanix.Sbo.Logex.Minera.SboCommands.GetQueryGetAllSalesOrderLinesForSalesOrderDocEntriesMINERA(salesOrderDocEntries, null, baseDocumentOrderBy, sboWarehouseCode, updateLock, dbTool);
            }
            // With no orders the invoice query stands alone, so it must carry its own ORDER BY
            // (includeOrderBy true).
            if ((salesOrderDocEntries.Count == 0)) {
                // Reached only with at least one invoice and no order, so the invoice list handed
                // over is never empty here, and the invoice query's own IN list always has values
                // on this path.
                return Fensanix.Sbo.Logex.Minera.SboCommands.GetQueryGetAllSalesInvoiceLinesForSalesInvoiceDocEntriesMINERA(salesInvoiceDocEntries, true, baseDocumentOrderBy, sboWarehouseCode, updateLock, dbTool);
            }
            // When both kinds exist, the invoice part is built without ORDER BY. It is appended
            // after the order part's WHERE as a UNION, and the order query then adds the one ORDER
            // BY for the combined result.
            string unionQuery = Fensanix.Sbo.Logex.Minera.SboCommands.GetQueryGetAllSalesInvoiceLinesForSalesInvoiceDocEntriesMINERA(salesInvoiceDocEntries, false, baseDocumentOrderBy, sboWarehouseCode, updateLock, dbTool);
            // The order query has to be the outer one because only it appends the union text
            // before writing ORDER BY.
            return Fensanix.Sbo.Logex.Minera.SboCommands.GetQueryGetAllSalesOrderLinesForSalesOrderDocEntriesMINERA(salesOrderDocEntries, unionQuery, baseDocumentOrderBy, sboWarehouseCode, updateLock, dbTool);
        }
        
        /// <summary>
        /// <param name="salesDocRefs"><c> Type: System.Collections.ObjectModel.Collection&lt;DocumentRef&gt;</c></param>
        /// <param name="lineNumbers"><c> Type: List&lt;DocumentLineRef&gt;</c></param>
        /// <param name="baseDocumentOrderBy"><c> Type: BaseDocumentOrderBy</c></param>
        /// <param name="sboWarehouseCode"><c> Type: System.String</c></param>
        /// <param name="updateLock"><c> Type: System.Boolean</c></param>
        /// <param name="getMissingLinesForNonPartialDelivery"><c> Type: System.Boolean</c></param>
        /// <param name="dbTool"><c> Type: Fensanix.Foundation.Data.DbClient.DbTool</c></param>
        /// <returns cref="string"></returns>
        /// </summary>
        public static string GetQueryGetSelectedSalesDocLinesForSalesDocEntriesMINERA(System.Collections.ObjectModel.Collection<Foundation.Data.Sbo.DataObjects.DocumentRef> salesDocRefs, System.Collections.Generic.List<Foundation.Data.Sbo.DataObjects.DocumentLineRef> lineNumbers, Data.SearchParams.BaseDocumentOrderBy baseDocumentOrderBy, string sboWarehouseCode, System.Boolean updateLock, System.Boolean getMissingLinesForNonPartialDelivery, Fensanix.Foundation.Data.DbClient.DbTool dbTool) {
            System.Collections.ObjectModel.Collection<System.Int32> salesOrderDocEntries = new System.Collections.ObjectModel.Collection<System.Int32>();
            System.Collections.ObjectModel.Collection<System.Int32> salesInvoiceDocEntries = new System.Collections.ObjectModel.Collection<System.Int32>();
            // This uses the same exact string test against "17" and "13" as the all-lines method.
            // Any other DocType adds nothing, so its lines are never queried, even if lineNumbers
            // names them.
            foreach (Fensanix.Foundation.Data.Sbo.DataObjects.DocumentRef documentRef in salesDocRefs) {
                if ((documentRef.DocType == 17.ToString())) {
                    salesOrderDocEntries.Add(documentRef.DocEntry);
                }
                else {
                    if ((documentRef.DocType == 13.ToString())) {
                        salesInvoiceDocEntries.Add(documentRef.DocEntry);
                    }
                }
            }
            // This split mirrors the "all lines" method, and lineNumbers is passed unchanged to
            // both parts. Each part filters the list against its own table, so a line reference
            // only matches rows of the matching DocEntry.
            if ((salesInvoiceDocEntries.Count == 0)) {
                // No union text is passed, so the order query writes only its own rows followed by
                // ORDER BY. When both lists are empty this branch still runs, and the
                // selected-lines order query writes "= -1" for its document filter instead of an
                // empty IN list. The result is then empty rather than an error.
                return Fensanix.Sbo.Logex.Minera.SboCommands.GetQueryGetSelectedSalesOrderLinesForSalesOrderDocEntriesMINERA(salesOrderDocEntries, lineNumbers, null, baseDocumentOrderBy, sboWarehouseCode, updateLock, getMissingLinesForNonPartialDelivery, dbTool);
            }
            // Only invoice references were found. The invoice builder is told to add its own ORDER
            // BY, because no outer order query will wrap it.
            if ((salesOrderDocEntries.Count == 0)) {
                return Fensanix.Sbo.Logex.Minera.SboCommands.GetQueryGetSelectedSalesInvoiceLinesForSalesInvoiceDocEntriesMINERA(salesInvoiceDocEntries, lineNumbers, true, baseDocumentOrderBy, sboWarehouseCode, updateLock, getMissingLinesForNonPartialDelivery, dbTool);
            }
            // The invoice part is built without ORDER BY because the order part appends it as a
            // UNION and then writes the single ORDER BY.
            string unionQuery = Fensanix.Sbo.Logex.Minera.SboCommands.GetQueryGetSelectedSalesInvoiceLinesForSalesInvoiceDocEntriesMINERA(salesInvoiceDocEntries, lineNumbers, false, baseDocumentOrderBy, sboWarehouseCode, updateLock, getMissingLinesForNonPartialDelivery, dbTool);
            // Both parts receive the same lineNumbers and getMissingLinesForNonPartialDelivery.
            // With the flag set, each part negates the list against its own table and adds its own
            // PartSupply = 'N' test, so the union holds the unlisted open lines of both document
            // kinds.
            return Fensanix.Sbo.Logex.Minera.SboCommands.GetQueryGetSelectedSalesOrderLinesForSalesOrderDocEntriesMINERA(salesOrderDocEntries, lineNumbers, unionQuery, baseDocumentOrderBy, sboWarehouseCode, updateLock, getMissingLinesForNonPartialDelivery, dbTool);
        }
        
        /// <summary>
        /// <param name="salesInvoiceDocEntries"><c> Type: System.Collections.ObjectModel.Collection&lt;System.Int32&gt;</c></param>
        /// <param name="includeOrderBy"><c> Type: System.Boolean</c></param>
        /// <param name="baseDocumentOrderBy"><c> Type: BaseDocumentOrderBy</c></param>
        /// <param name="sboWarehouseCode"><c> Type: System.String</c></param>
        /// <param name="updateLock"><c> Type: System.Boolean</c></param>
        /// <param name="dbTool"><c> Type: Fensanix.Foundation.Data.DbClient.DbTool</c></param>
        /// <returns cref="string"></returns>
        /// </summary>
        internal static string GetQueryGetAllSalesInvoiceLinesForSalesInvoiceDocEntriesMINERA(System.Collections.ObjectModel.Collection<System.Int32> salesInvoiceDocEntries, System.Boolean includeOrderBy, Data.SearchParams.BaseDocumentOrderBy baseDocumentOrderBy, string sboWarehouseCode, System.Boolean updateLock, Fensanix.Foundation.Data.DbClient.DbTool dbTool) {
            // The WITH (UPDLOCK) table hint is only written when the server type is not the enum's
            // default value.
            System.Boolean skipUpdLockHint = (dbTool.DbServerType == default(Fensanix.Foundation.Data.DbClient.DbServerType));
            // Each call gets its own builder from the DbTool. The builder supplies the
            // dialect-dependent parts written below: IFNULL, AsString literals, TableUpdateLock
            // and GlobalUpdateLock. Its runtime type also decides which form the SELECT part uses
            // for TreeRootLineNum.
            Fensanix.Foundation.Data.DbClient.DbQueryBuilder strBuilder = dbTool.GetQueryBuilder(false);
            // This alias also appears in the lock-row batch match and in the DistNumber ORDER BY
            // key, and GetAllocatedBatchJoinSelectPart receives it as its first argument to name
            // its join. Renaming it means changing every use in this method together, or the
            // SELECT, joins and ORDER BY would name an alias that does not exist.
            string sboBatchTableAlias = "BATCH";
            string deliveredBatchTableAlias = null;
            // The SELECT list and the NotLockedQty expression both use the "BATCH" alias. The
            // joins below must define that alias under the same name.
            Fensanix.Sbo.Logex.Minera.SboCommands.GetSelectPartForTordeniaSalesInvoiceLinesWithNotLockedQuantityViewMINERA(strBuilder, sboBatchTableAlias, deliveredBatchTableAlias);
            // INV1 is the driving table. Every joined table hangs off its DocEntry, LineNum,
            // ItemCode or TrnsCode, or off the OINV header joined next, so each output row starts
            // as one invoice line.
            strBuilder.Append("\r\n FROM " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("INV1"));
            // This hint depends only on the server type, not on the updateLock argument, so INV1
            // gets WITH (UPDLOCK) even when updateLock is false. It has to directly follow the
            // table name and come before the first JOIN, which is why it is written here and
            // nowhere else.
            if ((skipUpdLockHint == false)) {
                strBuilder.Append(" WITH (UPDLOCK)");
            }
            // An inner join, so a line without its OINV header is not returned. The header
            // supplies CardCode, ObjType, InvntSttus, PartSupply and the pick list type that the
            // later joins, filters and SELECT columns read.
            strBuilder.Append(" " + "\r\n" +
                    " INNER JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("OINV") + " ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "DocEntry");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "DocEntry");
            // Inner join again: an invoice line whose ItemCode has no row in
            // TORDENIA_OITM_MANAGED_BY_TORDENIA drops out. That table also supplies InvntryUom for
            // the Uom fallback and the two item pick types used in the SELECT and ORDER BY.
            strBuilder.Append("" + "\r\n" +
                    " INNER JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA") + " ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "ItemCode");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            // This appends extra conditions to the item join's ON clause (joined with AND), so it
            // must come right after the ItemCode equality and before the next JOIN.
            Fensanix.Sbo.Logex.Data.SboCommands.GetFrozenItemFilterSQLWherePart(strBuilder, "AND");
            // Joined on the header CardCode. OCRD supplies the customer's U_TORDENIA_PLTY for
            // PickListTypeOnBusinessPartner, and because this is an inner join, an invoice whose
            // customer has no OCRD row is left out.
            strBuilder.Append("\r\n INNER JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("OCRD") + " ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "CardCode");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OCRD", "CardCode");
            // This returns the join text for the allocated-batch source under the BATCH alias. The
            // ON clause is written just below, so nothing may be appended in between.
            strBuilder.Append(Fensanix.Sbo.Logex.Data.SboCommands.GetAllocatedBatchJoinSelectPart(sboBatchTableAlias, null, null, "INV1", dbTool.CultureInfo));
            // A batch allocation matches a line by entry, line number and object type together.
            // Leaving one out would match allocations from other documents or lines and multiply
            // rows.
            strBuilder.AppendFormat("\r\n ON {0} = {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName(sboBatchTableAlias, "AllocatEnt"),
                       Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"));
            strBuilder.AppendFormat(" AND {0} = {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName(sboBatchTableAlias, "AllocateLn"),
                       Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("INV1", "LineNum"));
            strBuilder.AppendFormat(" AND {0} = {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName(sboBatchTableAlias, "AllocateTp"),
                       Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("INV1", "ObjType"));
            // LEFT JOIN keeps lines that have no lock row. Their LockedQuantity is then null, and
            // the IFNULL(..., 0) in the quantity expression counts it as nothing locked. Example:
            // no lock row and OpenQty 7 with no allocation gives NotLockedQty 7.
            strBuilder.Append("\r\n" +
                    " LEFT JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"));
            // The lock hint must sit between the table name and ON.
            if ((updateLock == true)) {
                // TableUpdateLock is the builder's own lock text for TORDENIA_DOLL. It is separate
                // from the fixed WITH (UPDLOCK) on INV1 above, and only this one follows the
                // updateLock argument.
                strBuilder.Append(strBuilder.TableUpdateLock);
            }
            strBuilder.Append(" ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "DocEntry");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "DocEntry");
            strBuilder.Append(" AND ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "LineNum");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "LineNum");
            strBuilder.Append(" AND ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "ObjType");
            strBuilder.Append(" = ");
            // The lock row's ObjType must equal the header's, so lock rows stored for another
            // document kind under the same DocEntry and LineNum are not joined to this invoice
            // line and are not subtracted from it.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "ObjType");
            // A lock row with a null BatchNum falls back to the line's own batch, so it matches
            // whatever batch row is joined. When both sides are null, each becomes '' and they
            // still match. Example: BatchNum null, DistNumber 'B1' gives 'B1' = 'B1', which is a
            // match.
            strBuilder.Append(" AND " + strBuilder.IFNULL + "(");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "BatchNum");
            strBuilder.Append(" , " + strBuilder.IFNULL + "(");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, sboBatchTableAlias, "DistNumber");
            // Two further cases. BatchNum 'B2' against DistNumber 'B1' compares 'B2' = 'B1' and is
            // not joined. BatchNum 'B2' with no batch row compares 'B2' = '' and is not joined
            // either. So a line without an allocation only picks up lock rows that carry no batch.
            strBuilder.Append(",\'\') ) = " + strBuilder.IFNULL + "( ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, sboBatchTableAlias, "DistNumber");
            strBuilder.Append(",\'\') ");
            // An optional join. When no @TORDENIA_PLTY row has the resolved code, the line is
            // still returned, but SplitOnItemPickType, SplitOnItemPickType2,
            // FullPalletPickListType and ItemPickPickListType come out null.
            strBuilder.AppendFormat("\r\n LEFT JOIN {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
            // An empty or null pick list type on the document falls back to code 'S'. NULLIF turns
            // '' into null first, so that IFNULL can apply.
            strBuilder.AppendFormat(" ON {0} = " + strBuilder.IFNULL + "( NULLIF( {1}, \'\' ), {2} )", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"),
                       Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("OINV", "U_TORDENIA_PLTY"), strBuilder.AsString("S"));
            // Joined by the line's transport code. A line without a matching OSHP row keeps its
            // place, with AutomaticShipping and IsCustomerCollect null.
            strBuilder.Append("" + "\r\n" +
                    " LEFT JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("OSHP"));
            strBuilder.Append(" ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OSHP", "TrnspCode");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "TrnsCode");
            // Lines are kept if they are inventory items, or if they are flagged U_TORDENIA_NIOP and
            // are not part of a tree (TreeType 'N').
            strBuilder.Append(("\r\n" +
                    " WHERE ( " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("InvntItem")));
            strBuilder.Append(" = ");
            strBuilder.Append(strBuilder.AsString("Y"));
            strBuilder.Append(" OR ( ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("U_TORDENIA_NIOP"));
            strBuilder.Append(" = ");
            strBuilder.Append(strBuilder.AsString("Y"));
            strBuilder.Append(" AND ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("INV1", "TreeType"));
            strBuilder.Append(" = ");
            strBuilder.Append(strBuilder.AsString("N"));
            strBuilder.Append(" )) ");
            // A null or empty warehouse code means no warehouse filter at all.
            if (!String.IsNullOrEmpty(sboWarehouseCode)) {
                strBuilder.Append(" AND ");
                Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "WhsCode");
                strBuilder.Append(" = ");
                // The warehouse code is written into the SQL text as a literal through AsString
                // rather than sent as a parameter. Each warehouse therefore yields a different
                // query string.
                strBuilder.Append(strBuilder.AsString(sboWarehouseCode));
            }
            // Only lines with a positive not-locked quantity are listed. This repeats the SELECT
            // expression because a column alias cannot be used in WHERE.
            strBuilder.Append(("  AND ( "));
            Fensanix.Sbo.Logex.Minera.SboCommands.GetQuantityPartForTordeniaSalesInvoiceLinesWithNotLockedQuantityViewMINERA(strBuilder, sboBatchTableAlias, deliveredBatchTableAlias);
            // The comparison is strict. Example: AllocQty 6, NumPerMsr 6 and LockedQuantity 1 give
            // 6/6 - 1 = 0, so the line is left out; with LockedQuantity 0 the result is 1 and the
            // line stays.
            strBuilder.Append((" ) > 0  " +
                    "AND ( "));
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "LineStatus");
            strBuilder.Append(" = ");
            strBuilder.Append(strBuilder.AsString('O'));
            strBuilder.Append(" ) AND ( ");
            // Invoices are filtered on the header's InvntSttus, while the order queries test
            // ORDR.DocStatus at this point. An invoice line passes only when its own LineStatus
            // and this header status are both 'O'.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "InvntSttus");
            strBuilder.Append(" = ");
            strBuilder.Append(strBuilder.AsString('O'));
            strBuilder.Append(" ) AND ( ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "DocEntry");
            // DocEntries are ints appended directly, joined as "1, 2, 3".
            strBuilder.Append(" IN (");
            // The public entry points only call this with at least one invoice DocEntry, so the IN
            // list is filled on those paths. The separator starts empty and becomes ", " after the
            // first value, so no leading or trailing comma is written.
            string tmpStringInSql = "";
            foreach (System.Int32 item in salesInvoiceDocEntries) {
                strBuilder.Append(tmpStringInSql);
                strBuilder.Append(item);
                tmpStringInSql = ", ";
            }
            strBuilder.Append(" ) ) ");
            // The ORDER BY is left out when this query becomes the UNION part of an order query,
            // because the outer query orders the combined rows.
            if ((includeOrderBy == true)) {
                // The line break before ORDER BY is only layout. When includeOrderBy is false, the
                // text goes straight from the DocEntry list to the optional lock clause. This is
                // what lets the order query append this text and then write its own ORDER BY.
                strBuilder.Append(("\r\n" +
                            " ORDER BY "));
                // Any BaseDocumentOrderBy value not listed here leaves "ORDER BY" with nothing
                // after it.
                switch (baseDocumentOrderBy) {
                    // Sort keys for this variant, in order: customer, ship-to description,
                    // transport code, header pick list type, the two item pick types, header due
                    // date, DocEntry, then pallet number and batch descending, and finally
                    // LineNum. DESC applies only to the column written just before it, so every
                    // other key sorts ascending.
                    case Fensanix.Sbo.Logex.Data.SearchParams.BaseDocumentOrderBy.BusinessPartnerDoorDate:
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "CardCode");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "ShipToDesc");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "TrnsCode");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "U_TORDENIA_PLTY");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2");
                        strBuilder.Append(", ");
                        // This sorts on the header DocDueDate, whereas the output column named
                        // DocDueDate carries INV1.ShipDate. Rows are therefore ordered by a value
                        // that is not the one returned under that name.
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "DocDueDate");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "DocEntry");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "U_TORDENIA_SPNR");
                        // In every sort variant, supplier pallet number and batch sort descending,
                        // and the line number comes last to make the order stable within a
                        // document.
                        strBuilder.Append(" DESC ,");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, sboBatchTableAlias, "DistNumber");
                        strBuilder.Append(" DESC ,");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "LineNum");
                        break;
                    // This variant leaves out both item pick types and the due date. After the
                    // header pick list type, the next key is DocEntry, so lines are grouped by
                    // document before pallet and batch.
                    case Fensanix.Sbo.Logex.Data.SearchParams.BaseDocumentOrderBy.BusinessPartnerCustomerDoorDate:
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "CardCode");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "ShipToDesc");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "TrnsCode");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "U_TORDENIA_PLTY");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "DocEntry");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "U_TORDENIA_SPNR");
                        strBuilder.Append(" DESC ,");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, sboBatchTableAlias, "DistNumber");
                        strBuilder.Append(" DESC ,");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "LineNum");
                        break;
                    // Like the first variant, but INV1.ShipDate replaces the item pick types and
                    // the header due date. Because ShipDate sorts before DocEntry, lines of one
                    // document with different ship dates can be split apart by other documents.
                    // Example: doc 10 on day 1, doc 11 on day 1, doc 10 on day 2.
                    case Fensanix.Sbo.Logex.Data.SearchParams.BaseDocumentOrderBy.BusinessPartnerDeliveryDateDoorDate:
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "CardCode");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "ShipToDesc");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "TrnsCode");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "U_TORDENIA_PLTY");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "ShipDate");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "DocEntry");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "U_TORDENIA_SPNR");
                        strBuilder.Append(" DESC ,");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, sboBatchTableAlias, "DistNumber");
                        strBuilder.Append(" DESC ,");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "LineNum");
                        break;
                    default:
                        break;
                }
            }
            // The global update lock clause is appended at the very end, after ORDER BY. Any text
            // added after it would break that order.
            if ((updateLock == true)) {
                // GlobalUpdateLock receives a single identifier here, while the order queries pass
                // an array of two. The builder turns it into the full clause text.
                strBuilder.Append(strBuilder.GlobalUpdateLock(strBuilder.AsIdentifier("TORDENIA_DOLL", "DocEntry")));
            }
            // The builder is not used again after this. Each call returns a string built from
            // scratch, so nothing from one call leaks into the next.
            return strBuilder.ToString();
        }
        
        /// <summary>
        /// <param name="salesOrderDocEntries"><c> Type: System.Collections.ObjectModel.Collection&lt;System.Int32&gt;</c></param>
        /// <param name="unionQuery"><c> Type: System.String</c></param>
        /// <param name="baseDocumentOrderBy"><c> Type: BaseDocumentOrderBy</c></param>
        /// <param name="sboWarehouseCode"><c> Type: System.String</c></param>
        /// <param name="updateLock"><c> Type: System.Boolean</c></param>
        /// <param name="dbTool"><c> Type: Fensanix.Foundation.Data.DbClient.DbTool</c></param>
        /// <returns cref="string"></returns>
        /// </summary>
        internal static string GetQueryGetAllSalesOrderLinesForSalesOrderDocEntriesMINERA(System.Collections.ObjectModel.Collection<System.Int32> salesOrderDocEntries, System.String unionQuery, Data.SearchParams.BaseDocumentOrderBy baseDocumentOrderBy, string sboWarehouseCode, System.Boolean updateLock, Fensanix.Foundation.Data.DbClient.DbTool dbTool) {
            // The UPDLOCK hint is written unless the server type is the enum default, the same
            // rule as in the invoice query.
            System.Boolean skipUpdLockHint = (dbTool.DbServerType == default(Fensanix.Foundation.Data.DbClient.DbServerType));
            // A new builder per call, as in the invoice query. The union text passed in was
            // produced by a separate builder and is appended here as plain text, so the two
            // builders never share flags.
            Fensanix.Foundation.Data.DbClient.DbQueryBuilder strBuilder = dbTool.GetQueryBuilder(false);
            string sboBatchTableAlias = "BATCH";
            string deliveredBatchTableAlias = null;
            // The SELECT comes first and fixes the output column names. When an invoice part is
            // unioned below, the combined result takes these names, and the invoice columns only
            // fill the same positions.
            Fensanix.Sbo.Logex.Minera.SboCommands.GetSelectPartForTordeniaSalesOrderLinesWithNotLockedQuantityViewMINERA(strBuilder, sboBatchTableAlias, deliveredBatchTableAlias);
            strBuilder.Append(("\r\n FROM " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("RDR1")));
            // Same server-type rule as the invoice part. In a union both parts read the same
            // DbTool, so RDR1 and INV1 either both carry WITH (UPDLOCK) or neither does.
            if ((skipUpdLockHint == false)) {
                strBuilder.Append(" WITH (UPDLOCK)");
            }
            // Inner join to the header, which provides DocStatus, ObjType, CardCode, PartSupply
            // and U_TORDENIA_PLTY for the filters, joins and SELECT columns below. An order line
            // without its header is not returned.
            strBuilder.Append(("\r\n INNER JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("ORDR") + " ON "));
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "DocEntry");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "DocEntry");
            // Only order lines whose item has a row in TORDENIA_OITM_MANAGED_BY_TORDENIA are
            // returned, because this is an inner join. This table also feeds the Uom fallback and
            // the item pick types.
            strBuilder.Append(("\r\n INNER JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA") + " ON "));
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "ItemCode");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            // Placed right after the ItemCode equality so that its AND text extends this join's
            // ON. Moved past the OCRD join, it would attach to that join's ON instead and compare
            // against the wrong tables.
            Fensanix.Sbo.Logex.Data.SboCommands.GetFrozenItemFilterSQLWherePart(strBuilder, "AND");
            // Inner join on the header CardCode. OCRD provides U_TORDENIA_PLTY for
            // PickListTypeOnBusinessPartner, and an order whose customer has no OCRD row drops
            // out.
            strBuilder.Append(("\r\n INNER JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("OCRD") + " ON "));
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "CardCode");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OCRD", "CardCode");
            // RDR12 is inner-joined on DocEntry only, so an order without an RDR12 row is not
            // listed.
            strBuilder.Append((" " + "\r\n" +
                    " INNER JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("RDR12")));
            strBuilder.Append(" ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "DocEntry");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR12", "DocEntry");
            // The ship-to address row is optional (LEFT JOIN). It is matched by customer, address
            // name and address type 'S'.
            strBuilder.Append((" LEFT JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("CRD1")));
            strBuilder.Append(" ON ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("CRD1", "CardCode"));
            strBuilder.Append(" = ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("ORDR", "CardCode"));
            strBuilder.Append(" AND ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("CRD1", "Address"));
            strBuilder.Append(" = ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "ShipToCode"));
            strBuilder.Append(" AND ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("CRD1", "AdresType"));
            strBuilder.Append(" = ");
            // The 'S' literal here goes through FormatAndEscapeColumnValue with the database
            // culture, not through the builder's AsString used in the WHERE clause. Either way,
            // only ship-to address rows match.
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue("S", dbTool.CultureInfo));
            // The BATCH alias used throughout this query comes from this join text.
            strBuilder.Append(Fensanix.Sbo.Logex.Data.SboCommands.GetAllocatedBatchJoinSelectPart(sboBatchTableAlias, null, null, "RDR1", dbTool.CultureInfo));
            // The allocation join is keyed to RDR1's entry, line number and object type, the same
            // three-part match used on INV1 in the invoice queries.
            strBuilder.AppendFormat("\r\n ON {0} = {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName(sboBatchTableAlias, "AllocatEnt"),
                       Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"));
            strBuilder.AppendFormat(" AND {0} = {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName(sboBatchTableAlias, "AllocateLn"),
                       Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"));
            strBuilder.AppendFormat(" AND {0} = {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName(sboBatchTableAlias, "AllocateTp"),
                       Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "ObjType"));
            // Optional lock rows. A line without any keeps LockedQuantity null, which the quantity
            // expression counts as 0 through its IFNULL.
            strBuilder.Append(("\r\n" +
                    " LEFT JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("TORDENIA_DOLL")));
            if ((updateLock == true)) {
                // Only this table gets the updateLock text. RDR1's WITH (UPDLOCK) above depends on
                // the server type alone, so the two locks can be present or absent independently.
                strBuilder.Append(strBuilder.TableUpdateLock);
            }
            strBuilder.Append(" ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "DocEntry");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "DocEntry");
            strBuilder.Append(" AND ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "LineNum");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "LineNum");
            strBuilder.Append(" AND ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "ObjType");
            strBuilder.Append(" = ");
            // The lock row must carry the order header's ObjType. A lock row for an invoice with
            // the same DocEntry and LineNum is therefore not joined here.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "ObjType");
            // Push saves the builder flags and adds HanaSyntax for the literal IFNULL written
            // below. The Pop further down restores them, so every Push needs its matching Pop.
            strBuilder.Flags(Fensanix.Foundation.Data.DbClient.QBF.Push | Fensanix.Foundation.Data.DbClient.QBF.HanaSyntax);
            // A lock row without a batch matches any batch of the line, and when both sides are
            // null they compare as ''.
            strBuilder.Append(" AND IFNULL(");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "BatchNum");
            strBuilder.Append(" , IFNULL(");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, sboBatchTableAlias, "DistNumber");
            // Example with a lock row for batch 'B7'. A joined batch row 'B7' matches, a row 'B8'
            // does not, and a line with no batch row compares 'B7' with '' and gets no lock row at
            // all, so nothing is subtracted for it.
            strBuilder.Append(",\'\') ) = IFNULL( ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, sboBatchTableAlias, "DistNumber");
            strBuilder.Append(",\'\') ");
            // When ORDR.U_TORDENIA_PLTY resolves to no @TORDENIA_PLTY code, the row is still kept.
            // The split flags and pick list types read from that table are then null.
            strBuilder.AppendFormat("\r\n LEFT JOIN {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
            // An empty or null order pick list type falls back to code 'S'.
            strBuilder.AppendFormat(" ON {0} = IFNULL( NULLIF( {1}, \'\' ), {2} )", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"),
                       Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("ORDR", "U_TORDENIA_PLTY"), strBuilder.AsString("S"));
            // Everything from the OSHP join onward is written with the flags that were in force
            // before the Push above.
            strBuilder.Flags(Fensanix.Foundation.Data.DbClient.QBF.Pop);
            // Transport method matched by the line's TrnsCode. The join is optional, so
            // AutomaticShipping and IsCustomerCollect stay null when no OSHP row matches.
            strBuilder.Append(("" + "\r\n" +
                    " LEFT JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("OSHP")));
            strBuilder.Append(" ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OSHP", "TrnspCode");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "TrnsCode");
            // Same item filter as the invoice queries. Example: an order line for a non-inventory
            // item with U_TORDENIA_NIOP 'Y' passes only while its TreeType is 'N'; as a tree line
            // it is dropped.
            strBuilder.Append(("\r\n" +
                    " WHERE ( " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("InvntItem")));
            strBuilder.Append(" = ");
            strBuilder.Append(strBuilder.AsString("Y"));
            strBuilder.Append(" OR ( ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("U_TORDENIA_NIOP"));
            strBuilder.Append(" = ");
            strBuilder.Append(strBuilder.AsString("Y"));
            strBuilder.Append(" AND ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "TreeType"));
            strBuilder.Append(" = ");
            strBuilder.Append(strBuilder.AsString("N"));
            strBuilder.Append(" )) ");
            if (!String.IsNullOrEmpty(sboWarehouseCode)) {
                strBuilder.Append(" AND ");
                // Compared on the line's WhsCode, so an order with lines in two warehouses
                // contributes only the lines of the requested one.
                Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "WhsCode");
                strBuilder.Append(" = ");
                strBuilder.Append(strBuilder.AsString(sboWarehouseCode));
            }
            // This order query does not check NotLockedQty > 0 in WHERE, unlike the selected-lines
            // order query and the invoice queries.
            strBuilder.Append(("  AND ( "));
            // The line and its header must both be open. A closed line in an open order, or any
            // line of a closed order, is left out.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "LineStatus");
            strBuilder.Append(" = ");
            strBuilder.Append(strBuilder.AsString('O'));
            strBuilder.Append(" ) AND ( ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "DocStatus");
            strBuilder.Append(" = ");
            strBuilder.Append(strBuilder.AsString('O'));
            strBuilder.Append(" ) AND ( ");
            // Unlike the selected-lines order query, no "= -1" fallback is written here, so this
            // list must hold at least one DocEntry for the IN clause to have values.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "DocEntry");
            strBuilder.Append(" IN (");
            string tmpStringInSql = "";
            foreach (System.Int32 item in salesOrderDocEntries) {
                strBuilder.Append(tmpStringInSql);
                strBuilder.Append(item);
                tmpStringInSql = ", ";
            }
            strBuilder.Append(" ) ) ");
            // The invoice text is added as a UNION before the ORDER BY, so the single ORDER BY
            // below sorts the combined result. UNION removes rows that are exact duplicates.
            if (!String.IsNullOrEmpty(unionQuery)) {
                // The invoice text starts with its own SELECT, so the statement reads "... ) )
                // UNION SELECT ...". Because the invoice part was built without ORDER BY, the
                // ORDER BY written next is the only one in the statement.
                strBuilder.Append("\r\n UNION ");
                strBuilder.Append(unionQuery);
            }
            // ORDER BY is always written here. If the order-by value is not one of the listed
            // cases, nothing follows the keyword.
            strBuilder.Append(" ORDER BY ");
            // The first case sorts on output aliases (PickListTypeOnBusinessPartner, DocDueDate,
            // DocEntry) rather than table columns.
            strBuilder.Flags(Fensanix.Foundation.Data.DbClient.QBF.Push | Fensanix.Foundation.Data.DbClient.QBF.HanaSyntax);
            switch (baseDocumentOrderBy) {
                // DocDueDate here is the output alias, which the SELECT fills from RDR1.ShipDate,
                // so this variant sorts by line ship date and not by ORDR's own due date. DocEntry
                // is likewise the output column, not ORDR.DocEntry.
                case Fensanix.Sbo.Logex.Data.SearchParams.BaseDocumentOrderBy.BusinessPartnerDoorDate:
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "CardCode");
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "ShipToDesc");
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "TrnsCode");
                    strBuilder.Append(", ");
                    // PickListTypeOnBusinessPartner is the customer's pick list type with null
                    // replaced by 'S'. Customers without one therefore sort together with
                    // customers set to 'S'.
                    strBuilder.AppendFormat("{0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("PickListTypeOnBusinessPartner"));
                    strBuilder.Append(", ");
                    // ItemPickType and ItemPickType2 are the SELECT aliases for the item table's
                    // U_TORDENIA_PITY and U_TORDENIA_PTY2, so they sort on the same values that
                    // the SELECT returns.
                    strBuilder.AppendFormat("{0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("ItemPickType"));
                    strBuilder.Append(", ");
                    strBuilder.AppendFormat("{0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("ItemPickType2"));
                    strBuilder.Append(", ");
                    strBuilder.AppendFormat("{0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("DocDueDate"));
                    strBuilder.Append(", ");
                    strBuilder.AppendFormat("{0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("DocEntry"));
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "U_TORDENIA_SPNR");
                    strBuilder.Append(" DESC ,");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, sboBatchTableAlias, "DistNumber");
                    strBuilder.Append(" DESC ,");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "LineNum");
                    break;
                // Unlike the invoice query's variant of the same name, this one includes the two
                // item pick types. It also sorts on the order header's own U_TORDENIA_PLTY, not on
                // the customer value.
                case Fensanix.Sbo.Logex.Data.SearchParams.BaseDocumentOrderBy.BusinessPartnerCustomerDoorDate:
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "CardCode");
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "ShipToDesc");
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "TrnsCode");
                    strBuilder.Append(", ");
                    // The raw header value is used here, so an empty pick list type and a null one
                    // sort apart. This differs from the 'S' fallback applied in the @TORDENIA_PLTY
                    // join.
                    strBuilder.AppendFormat("{0} ", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("ORDR", "U_TORDENIA_PLTY"));
                    strBuilder.Append(", ");
                    strBuilder.AppendFormat("{0} ", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY"));
                    strBuilder.Append(", ");
                    strBuilder.AppendFormat("{0} ", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2"));
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "DocEntry");
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "U_TORDENIA_SPNR");
                    strBuilder.Append(" DESC ,");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, sboBatchTableAlias, "DistNumber");
                    strBuilder.Append(" DESC ,");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "LineNum");
                    break;
                // Same as the previous variant, with RDR1.ShipDate added just before DocEntry.
                // Within equal item pick types, the line ship date decides the order before the
                // document does.
                case Fensanix.Sbo.Logex.Data.SearchParams.BaseDocumentOrderBy.BusinessPartnerDeliveryDateDoorDate:
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "CardCode");
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "ShipToDesc");
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "TrnsCode");
                    strBuilder.Append(", ");
                    strBuilder.AppendFormat("{0} ", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("ORDR", "U_TORDENIA_PLTY"));
                    strBuilder.Append(", ");
                    strBuilder.AppendFormat("{0} ", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY"));
                    strBuilder.Append(", ");
                    strBuilder.AppendFormat("{0} ", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2"));
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "ShipDate");
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "DocEntry");
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "U_TORDENIA_SPNR");
                    strBuilder.Append(" DESC ,");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, sboBatchTableAlias, "DistNumber");
                    strBuilder.Append(" DESC ,");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "LineNum");
                    break;
                default:
                    break;
            }
            // This Pop runs after every case, default included. The Push before the switch is
            // therefore always balanced, and the lock clause below is built with the restored
            // flags.
            strBuilder.Flags(Fensanix.Foundation.Data.DbClient.QBF.Pop);
            // With updateLock set, the lock clause names both TORDENIA_DOLL quantity columns. It goes
            // after ORDER BY, at the end of the text.
            if ((updateLock == true)) {
                strBuilder.Append(strBuilder.GlobalUpdateLock(new string[] {
                                strBuilder.AsIdentifier("TORDENIA_DOLL", "LockedQuantity"),
                                strBuilder.AsIdentifier("TORDENIA_DOLL", "LockedQuantityUom2")}));
            }
            return strBuilder.ToString();
        }
        
        /// <summary>
        /// Writes only the expression, with no alias and no comparison. The same text then serves
        /// as the NotLockedQty column and, in the selected-lines order query, as the WHERE filter,
        /// and the two stay equal only because both reach this method.
        /// </summary>
        private static void GetQuantityPartForTordeniaSalesOrderLinesWithNotLockedQuantityViewMINERA(Fensanix.Foundation.Data.DbClient.DbQueryBuilder strBuilder, string batchesTableName, string deliveredBatchTableName) {
            // Quantity still free to lock, in the line's unit: the allocated batch quantity
            // divided by NumPerMsr, or U_ToPick when there is no allocation, minus the locked
            // quantity. Example: AllocQty 24, NumPerMsr 6, LockedQuantity 1 gives 24/6 - 1 = 3.
            // With no batch row, AllocQty is null, so U_ToPick is used. A zero allocation also
            // falls back to U_ToPick because of NULLIF.
            strBuilder.Append((" " + ("" + strBuilder.IFNULL + "( NULLIF( ")));
            // batchesTableName is the alias of the allocated-batch join, and every caller passes
            // "BATCH". Example: with no batch row, U_ToPick 8 and no lock row, AllocQty is null
            // and the result is 8 - 0 = 8.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, batchesTableName, "AllocQty");
            strBuilder.Append(" / ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "NumPerMsr");
            strBuilder.Append(" ,0), ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "U_ToPick");
            strBuilder.Append((") - " + ("" + (strBuilder.IFNULL + "( "))));
            // The subtraction is not clamped. Example: U_ToPick 2 with LockedQuantity 5 gives -3.
            // The queries that filter on "> 0" drop such a line, while the all-lines order query
            // keeps it.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "LockedQuantity");
            // A missing lock row counts as 0 locked.
            strBuilder.Append((", 0) " + ""));
        }
        
        /// <summary>
        /// This is the same formula as for orders, but it falls back to INV1.OpenQty instead of
        /// U_ToPick. Example: no allocation, OpenQty 10, locked 4 gives 6.
        /// </summary>
        private static void GetQuantityPartForTordeniaSalesInvoiceLinesWithNotLockedQuantityViewMINERA(Fensanix.Foundation.Data.DbClient.DbQueryBuilder strBuilder, string batchesTableName, string deliveredBatchTableName) {
            strBuilder.Append((" " + ("" + strBuilder.IFNULL + "(NULLIF( ")));
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, batchesTableName, "AllocQty");
            strBuilder.Append(" / ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "NumPerMsr");
            strBuilder.Append(", 0), ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "OpenQty");
            strBuilder.Append((") - " + ("" + (strBuilder.IFNULL + "( "))));
            // LockedQuantity comes from the same TORDENIA_DOLL alias as in the order formula. The
            // invoice queries join that table on OINV.ObjType, so only lock rows of the invoice's
            // kind are subtracted.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "LockedQuantity");
            strBuilder.Append((", 0) " + ""));
        }
        
        /// <summary>
        /// The column order and aliases here must line up with the order SELECT for the UNION to
        /// work. The invoice list adds a constant MinimumQuantityUom2Required in place of
        /// U_TORDENIA_MQU2, and reports ShipToCountryCode and ShelfLifeOverride as null.
        /// </summary>
        private static void GetSelectPartForTordeniaSalesInvoiceLinesWithNotLockedQuantityViewMINERA(Fensanix.Foundation.Data.DbClient.DbQueryBuilder strBuilder, string batchesTableName, string deliveredBatchTableName) {
            strBuilder.Append(("SELECT " + ""));
            // NotLockedQty is the first output column in both SELECT lists. Calling the invoice
            // quantity helper here means the column and the WHERE filter in the invoice queries
            // use identical text.
            Fensanix.Sbo.Logex.Minera.SboCommands.GetQuantityPartForTordeniaSalesInvoiceLinesWithNotLockedQuantityViewMINERA(strBuilder, batchesTableName, deliveredBatchTableName);
            strBuilder.Append(" AS ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("NotLockedQty"));
            strBuilder.Append(", ");
            // ObjType is the first header column. In a union result it is the column that tells
            // invoice rows apart from order rows.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "OINV", "ObjType", "ObjType");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "OINV", "DocEntry", "DocEntry");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "OINV", "DocNum", "DocNum");
            strBuilder.Append(", ");
            // The line ship date is exposed under the alias DocDueDate.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "INV1", "ShipDate", "DocDueDate");
            strBuilder.Append(", ");
            // The three U_TORDENIA_DDT* header fields come out as DocDueDateHour, DocDueDateMinute
            // and DocDueDateAMPM, in the same positions as in the order list.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "OINV", "U_TORDENIA_DDTH", "DocDueDateHour");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "OINV", "U_TORDENIA_DDTM", "DocDueDateMinute");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "OINV", "U_TORDENIA_DDTA", "DocDueDateAMPM");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "OINV", "CardCode", "CardCode");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "OINV", "CardName", "CardName");
            strBuilder.Append(", ");
            // PickRmrk is returned as PickPackRemarks. For a UNION, the two halves must line up by
            // position; the name that appears in the output comes from the order half.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "OINV", "PickRmrk", "PickPackRemarks");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "INV1", "LineNum", "LineNum");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "INV1", "ItemCode", "ItemCode");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "INV1", "Dscription", "Dscription");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "INV1", "TreeType", "TreeType");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "INV1", "ShipToCode", "ShipToCode");
            strBuilder.Append(", ");
            // ShipToDesc is exposed as ShipToAddress; the same line column is the second key in
            // every ORDER BY variant.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "INV1", "ShipToDesc", "ShipToAddress");
            // Opens a scalar subquery for TreeRootLineNum. It must yield at most one value per
            // line, and the closing parenthesis and alias are appended after the dialect branch.
            strBuilder.Append(", (");
            // Both variants give TreeRootLineNum: for a component line (TreeType 'I'), the LineNum
            // of the nearest earlier line by VisOrder that has TreeType 'S'. For other lines the
            // result is null. Example: VisOrder 3 is 'S' and VisOrder 4 is 'I', so line 4 gets the
            // LineNum of line 3.
            if ((strBuilder is Foundation.Data.HanaClient.HanaQueryBuilder)) {
                // For a line that is not 'I', the inner MAX has no rows and yields null. The outer
                // equality with null is never true, so the subquery returns no row and
                // TreeRootLineNum is null. The lookup_INV1 alias keeps the inner table apart from
                // the outer INV1 used in the correlation.
                strBuilder.Append("\r\n" +
                        "    SELECT " + strBuilder.AsIdentifier("lookup_INV1", "LineNum") + "\r\n" +
                        "    FROM " + strBuilder.AsIdentifier("INV1") + " " + strBuilder.AsIdentifier("lookup_INV1") + "\r\n" +
                        "    WHERE " + strBuilder.AsIdentifier("lookup_INV1", "DocEntry") + " = " + strBuilder.AsIdentifier("INV1", "DocEntry") +
                        " AND " + strBuilder.AsIdentifier("lookup_INV1", "VisOrder") + " = ( " + "\r\n" +
                        "       SELECT MAX( " + strBuilder.AsIdentifier("lookup_INV1", "VisOrder") + " )" + "\r\n" +
                        "       FROM " + strBuilder.AsIdentifier("INV1") + " " + strBuilder.AsIdentifier("lookup_INV1") + "\r\n" +
                        "       WHERE " + strBuilder.AsIdentifier("lookup_INV1", "DocEntry") + " = " + strBuilder.AsIdentifier("INV1", "DocEntry") +
                        " AND " + strBuilder.AsIdentifier("lookup_INV1", "VisOrder") + " < " + strBuilder.AsIdentifier("INV1", "VisOrder") +
                        " AND " + strBuilder.AsIdentifier("lookup_INV1", "TreeType") + " = " + strBuilder.AsString("S") +
                        " AND " + strBuilder.AsIdentifier("INV1", "TreeType") + " = " + strBuilder.AsString("I") + "\r\n" +
                        "    )");
            }
            else {
                // TOP 1 with ORDER BY VisOrder DESC picks the closest preceding 'S' line, which
                // matches the MAX(VisOrder) form used in the HANA branch.
                strBuilder.AppendFormat(" SELECT TOP 1 {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("lookup_INV1", "LineNum"));
                // lookup_INV1 is a second reference to INV1 under its own alias, so the WHERE
                // below can compare it with the current outer line.
                strBuilder.AppendFormat(" FROM {0} {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("INV1"),
                            Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("lookup_INV1"));
                strBuilder.AppendFormat(" WHERE {0} = {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("lookup_INV1", "DocEntry"),
                            Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"));
                strBuilder.AppendFormat(" AND {0} < {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("lookup_INV1", "VisOrder"),
                            Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("INV1", "VisOrder"));
                strBuilder.AppendFormat(" AND {0} = {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("lookup_INV1", "TreeType"), Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue("S", System.Globalization.CultureInfo.InvariantCulture));
                // The 'S' and 'I' literals here use the invariant culture through
                // FormatAndEscapeColumnValue, while the HanaQueryBuilder branch writes them with
                // the builder's AsString.
                strBuilder.AppendFormat(" AND {0} = {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("INV1", "TreeType"), Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue("I", System.Globalization.CultureInfo.InvariantCulture));
                strBuilder.AppendFormat(" ORDER BY {0} DESC", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("lookup_INV1", "VisOrder"));
            }
            // Both branches end here, so the alias TreeRootLineNum is the same whichever form
            // built the subquery.
            strBuilder.AppendFormat(" ) AS {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("TreeRootLineNum"));
            strBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnNameWithAlias("INV1", "Quantity", "TreeItemQuantity"));
            strBuilder.Append(", ");
            // GetSelectPartsColumnAndIsColumnNull returns finished select-list text that is
            // appended as is. The order list calls it with the same alias names at the same
            // positions, which keeps the two lists aligned.
            strBuilder.Append(Foundation.Data.Sbo.Utilities.SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("INV1", "U_TORDENIA_SPNR", "SupplierPalletNumber"));
            strBuilder.Append(", ");
            strBuilder.Append(Foundation.Data.Sbo.Utilities.SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(batchesTableName, "DistNumber", "BatchNumber"));
            // When UomEntry is -1, the unit is unitMsr, or the item's inventory unit if that is
            // null. Otherwise it is UomCode, falling back to unitMsr.
            strBuilder.AppendFormat(", CASE WHEN {0} = -1 THEN " + strBuilder.IFNULL + "({2}, {3}) ELSE " +
                        " " + strBuilder.IFNULL + "({1}, {2}) END AS {4} ", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("INV1", "UomEntry"),
                        Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("INV1", "UomCode"), Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("INV1", "unitMsr"),
                        Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom"), Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("Uom"));
            // Worked through the Uom CASE just written. UomEntry -1, unitMsr null and InvntryUom
            // 'KG' give 'KG'. UomEntry 3 with UomCode 'BOX' gives 'BOX'. UomEntry 3 with UomCode
            // null and unitMsr 'PCS' gives 'PCS'.
            strBuilder.Append(", ");
            // QuantityPerUom is the same NumPerMsr that divides AllocQty in NotLockedQty. Example:
            // NumPerMsr 12 and AllocQty 36 make 3 units of the line's measure available before
            // locks.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "INV1", "NumPerMsr", "QuantityPerUom");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "INV1", "TrnsCode", "TrnsCode");
            strBuilder.Append(", ");
            // AutomaticShipping comes from the optional OSHP join and is null for a line whose
            // transport code has no OSHP row.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "OSHP", "U_TORDENIA_AUSH", "AutomaticShipping");
            // Null flags default to 'Y' for multiple batches and for partial supply on both the
            // line and the header.
            strBuilder.Append(", " + strBuilder.IFNULL + "(");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "U_TORDENIA_AMBA");
            strBuilder.Append(", ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue("Y", System.Globalization.CultureInfo.InvariantCulture));
            strBuilder.Append(" ) AS ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("AllowMultipleBatches"));
            strBuilder.Append(", " + strBuilder.IFNULL + "(");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "BackOrdr");
            strBuilder.Append(", ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue("Y", System.Globalization.CultureInfo.InvariantCulture));
            strBuilder.Append(" ) AS ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("PartSupplyOnLine"));
            strBuilder.Append(", " + strBuilder.IFNULL + "(");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "PartSupply");
            strBuilder.Append(", ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue("Y", System.Globalization.CultureInfo.InvariantCulture));
            strBuilder.Append(" ) AS ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("PartSupplyOnHeader"));
            strBuilder.Append(", ");
            // WhsCode is returned as SboWhsCode, the same column that the sboWarehouseCode filter
            // compares against.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "INV1", "WhsCode", "SboWhsCode");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "OSHP", "U_TORDENIA_CUCO", "IsCustomerCollect");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "OINV", "U_TORDENIA_ISMP", "IsSampleOrder");
            strBuilder.Append(", ");
            // PickListType is the raw header value. Unlike the @TORDENIA_PLTY join, it is not
            // replaced by 'S' when empty or null.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "OINV", "U_TORDENIA_PLTY", "PickListType");
            strBuilder.Append(", ");
            // Example of the join that feeds these columns: a header with U_TORDENIA_PLTY ''
            // resolves to code 'S'. SplitOnItemPickType and the other @TORDENIA_PLTY columns then
            // come from the 'S' row, while PickListType above stays ''.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ASUP", "SplitOnItemPickType");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY", "ItemPickType");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ASU2", "SplitOnItemPickType2");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2", "ItemPickType2");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "@TORDENIA_PLTY", "U_TORDENIA_FullPalletPLTY", "FullPalletPickListType");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ItemPickPLTY", "ItemPickPickListType");
            // A customer without a pick list type is reported as 'S'.
            strBuilder.Append(", " + strBuilder.IFNULL + "( ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OCRD", "U_TORDENIA_PLTY");
            strBuilder.Append(", ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue("S", System.Globalization.CultureInfo.InvariantCulture));
            strBuilder.Append(" ) AS ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("PickListTypeOnBusinessPartner"));
            strBuilder.Append(", ");
            // ShippingQualityOption, the packaging type and its quantity, and three batch
            // attribute code and value pairs follow in a fixed order. The order list repeats that
            // order column for column.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "INV1", "U_TORDENIA_SQOP", "ShippingQualityOption");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "INV1", "U_TORDENIA_PATY", "PackagingType");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "INV1", "U_TORDENIA_PATQ", "PackagingTypeQuantity");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "INV1", "U_TORDENIA_BAC1", "BatchAttributeCode1");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "INV1", "U_TORDENIA_BAV1", "BatchAttributeValue1");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "INV1", "U_TORDENIA_BAC2", "BatchAttributeCode2");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "INV1", "U_TORDENIA_BAV2", "BatchAttributeValue2");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "INV1", "U_TORDENIA_BAC3", "BatchAttributeCode3");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "INV1", "U_TORDENIA_BAV3", "BatchAttributeValue3");
            strBuilder.Append(", ");
            // The invoice list always reports 'N' here.
            Foundation.Data.SqlClient.SqlCommandHelper.AddStringValueColumnWithName(strBuilder, "MinimumQuantityUom2Required", "N");
            // These two NULLs hold the places of the order list's ShipToCountryCode and
            // ShelfLifeOverride. The invoice query has no CRD1 or RDR12 join to read a country
            // from.
            strBuilder.AppendFormat(", NULL AS {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("ShipToCountryCode"));
            strBuilder.AppendFormat(", NULL AS {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("ShelfLifeOverride"));
        }
        
        /// <summary>
        /// This must produce the same number and order of columns as the invoice SELECT up to the
        /// shared columns, because the two are combined by UNION.
        /// </summary>
        private static void GetSelectPartForTordeniaSalesOrderLinesWithNotLockedQuantityViewMINERA(Fensanix.Foundation.Data.DbClient.DbQueryBuilder strBuilder, string batchesTableName, string deliveredBatchTableName) {
            strBuilder.Append(("SELECT " + ""));
            Fensanix.Sbo.Logex.Minera.SboCommands.GetQuantityPartForTordeniaSalesOrderLinesWithNotLockedQuantityViewMINERA(strBuilder, batchesTableName, deliveredBatchTableName);
            strBuilder.Append(" AS ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("NotLockedQty"));
            strBuilder.Append(", ");
            // From here on, each column mirrors one column of the invoice list, with ORDR in place
            // of OINV and RDR1 in place of INV1.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "ObjType", "ObjType");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "DocEntry", "DocEntry");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "DocNum", "DocNum");
            strBuilder.Append(", ");
            // The line ShipDate fills DocDueDate, as in the invoice list. ORDR.DocDueDate itself
            // is not part of this list.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "ShipDate", "DocDueDate");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "U_TORDENIA_DDTH", "DocDueDateHour");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "U_TORDENIA_DDTM", "DocDueDateMinute");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "U_TORDENIA_DDTA", "DocDueDateAMPM");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "CardCode", "CardCode");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "CardName", "CardName");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "PickRmrk", "PickPackRemarks");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "LineNum", "LineNum");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "ItemCode", "ItemCode");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "Dscription", "Dscription");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "TreeType", "TreeType");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "ShipToCode", "ShipToCode");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "ShipToDesc", "ShipToAddress");
            // The scalar subquery opened here finds the tree root for component lines on RDR1. It
            // is built the same way as the one for INV1.
            strBuilder.Append(", (");
            // The branch is chosen by the builder's runtime type. A HanaQueryBuilder gets the
            // MAX(VisOrder) form, and any other builder gets the TOP 1 form.
            if ((strBuilder is Foundation.Data.HanaClient.HanaQueryBuilder)) {
                strBuilder.Append("\r\n" +
                        "    SELECT " + strBuilder.AsIdentifier("lookup_RDR1", "LineNum") + "\r\n" +
                        "    FROM " + strBuilder.AsIdentifier("RDR1") + " " + strBuilder.AsIdentifier("lookup_RDR1") + "\r\n" +
                        "    WHERE " + strBuilder.AsIdentifier("lookup_RDR1", "DocEntry") + " = " + strBuilder.AsIdentifier("RDR1", "DocEntry") +
                        " AND " + strBuilder.AsIdentifier("lookup_RDR1", "VisOrder") + " = ( " + "\r\n" +
                        "       SELECT MAX( " + strBuilder.AsIdentifier("lookup_RDR1", "VisOrder") + " )" + "\r\n" +
                        "       FROM " + strBuilder.AsIdentifier("RDR1") + " " + strBuilder.AsIdentifier("lookup_RDR1") + "\r\n" +
                        "       WHERE " + strBuilder.AsIdentifier("lookup_RDR1", "DocEntry") + " = " + strBuilder.AsIdentifier("RDR1", "DocEntry") +
                        " AND " + strBuilder.AsIdentifier("lookup_RDR1", "VisOrder") + " < " + strBuilder.AsIdentifier("RDR1", "VisOrder") +
                        " AND " + strBuilder.AsIdentifier("lookup_RDR1", "TreeType") + " = " + strBuilder.AsString("S") +
                        " AND " + strBuilder.AsIdentifier("RDR1", "TreeType") + " = " + strBuilder.AsString("I") + "\r\n" +
                        "    )");
            }
            else {
                // Example for the TOP 1 form: order lines with VisOrder 0 'S', 1 'I', 2 'I' give
                // both component lines the LineNum at VisOrder 0, the nearest earlier 'S' line.
                strBuilder.AppendFormat(" SELECT TOP 1 {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("lookup_RDR1", "LineNum"));
                strBuilder.AppendFormat(" FROM {0} {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("RDR1"),
                            Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("lookup_RDR1"));
                strBuilder.AppendFormat(" WHERE {0} = {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("lookup_RDR1", "DocEntry"),
                            Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"));
                strBuilder.AppendFormat(" AND {0} < {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("lookup_RDR1", "VisOrder"),
                            Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "VisOrder"));
                strBuilder.AppendFormat(" AND {0} = {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("lookup_RDR1", "TreeType"), Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue("S", System.Globalization.CultureInfo.InvariantCulture));
                strBuilder.AppendFormat(" AND {0} = {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "TreeType"), Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue("I", System.Globalization.CultureInfo.InvariantCulture));
                strBuilder.AppendFormat(" ORDER BY {0} DESC", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("lookup_RDR1", "VisOrder"));
            }
            // The closing parenthesis is written after a line break here, while the invoice list
            // writes it on the same line. The resulting column is the same.
            strBuilder.AppendFormat("\r\n ) AS {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("TreeRootLineNum"));
            strBuilder.AppendFormat(", {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnNameWithAlias("RDR1", "Quantity", "TreeItemQuantity"));
            strBuilder.Append(", ");
            strBuilder.Append(Foundation.Data.Sbo.Utilities.SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("RDR1", "U_TORDENIA_SPNR", "SupplierPalletNumber"));
            strBuilder.Append(", ");
            strBuilder.Append(Foundation.Data.Sbo.Utilities.SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(batchesTableName, "DistNumber", "BatchNumber"));
            // The literal IFNULL texts below are written under the HanaSyntax flag. The Pop at the
            // end of this method restores the flags.
            strBuilder.Flags(Fensanix.Foundation.Data.DbClient.QBF.Push | Fensanix.Foundation.Data.DbClient.QBF.HanaSyntax);
            // Example: UomEntry -1 with unitMsr 'EA' gives 'EA'. UomEntry 5 with UomCode null and
            // unitMsr 'EA' also gives 'EA'. UomEntry 5 with UomCode 'CTN' gives 'CTN'.
            strBuilder.AppendFormat(", CASE WHEN {0} = -1 THEN IFNULL({2}, {3}) ELSE " +
                        " IFNULL({1}, {2}) END AS {4} ", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "UomEntry"), Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "UomCode"),
                        Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "unitMsr"), Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom"),
                        Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("Uom"));
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "NumPerMsr", "QuantityPerUom");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "TrnsCode", "TrnsCode");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "OSHP", "U_TORDENIA_AUSH", "AutomaticShipping");
            // These null fallbacks use the builder's IFNULL property, while the CASE above and the
            // country column below write IFNULL literally.
            strBuilder.Append(", " + strBuilder.IFNULL + "( ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "U_TORDENIA_AMBA");
            strBuilder.Append(", ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue("Y", System.Globalization.CultureInfo.InvariantCulture));
            strBuilder.Append(" ) AS ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("AllowMultipleBatches"));
            strBuilder.Append(", " + strBuilder.IFNULL + "( ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "BackOrdr");
            strBuilder.Append(", ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue("Y", System.Globalization.CultureInfo.InvariantCulture));
            strBuilder.Append(" ) AS ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("PartSupplyOnLine"));
            strBuilder.Append(", " + strBuilder.IFNULL + "( ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "PartSupply");
            strBuilder.Append(", ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue("Y", System.Globalization.CultureInfo.InvariantCulture));
            strBuilder.Append(" ) AS ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("PartSupplyOnHeader"));
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "WhsCode", "SboWhsCode");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "OSHP", "U_TORDENIA_CUCO", "IsCustomerCollect");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "U_TORDENIA_ISMP", "IsSampleOrder");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "U_TORDENIA_PLTY", "PickListType");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ASUP", "SplitOnItemPickType");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY", "ItemPickType");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ASU2", "SplitOnItemPickType2");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2", "ItemPickType2");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "@TORDENIA_PLTY", "U_TORDENIA_FullPalletPLTY", "FullPalletPickListType");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ItemPickPLTY", "ItemPickPickListType");
            strBuilder.Append(", " + strBuilder.IFNULL + "( ");
            // A customer with no U_TORDENIA_PLTY appears as 'S'. This is the column the
            // BusinessPartnerDoorDate sort uses.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OCRD", "U_TORDENIA_PLTY");
            strBuilder.Append(", ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue("S", System.Globalization.CultureInfo.InvariantCulture));
            strBuilder.Append(" ) AS ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("PickListTypeOnBusinessPartner"));
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "U_TORDENIA_SQOP", "ShippingQualityOption");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "U_TORDENIA_PATY", "PackagingType");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "U_TORDENIA_PATQ", "PackagingTypeQuantity");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "U_TORDENIA_BAC1", "BatchAttributeCode1");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "U_TORDENIA_BAV1", "BatchAttributeValue1");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "U_TORDENIA_BAC2", "BatchAttributeCode2");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "U_TORDENIA_BAV2", "BatchAttributeValue2");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "U_TORDENIA_BAC3", "BatchAttributeCode3");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "U_TORDENIA_BAV3", "BatchAttributeValue3");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "U_TORDENIA_MQU2", "MinimumQuantityUom2Required");
            // The ship-to country comes from the customer's address row, and falls back to the
            // country on the order's RDR12 row.
            strBuilder.AppendFormat(", IFNULL({0}, {1}) AS {2}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("CRD1", "Country"), Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR12", "CountryS"),
                        Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("ShipToCountryCode"));
            // Example for ShipToCountryCode: with no CRD1 ship-to row, the LEFT JOIN leaves
            // Country null, so RDR12.CountryS is returned. With a CRD1 row whose Country is 'NL',
            // 'NL' is returned.
            strBuilder.Append(", ");
            // ShelfLifeOverride is the last column. The invoice list ends with NULL in this
            // position.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "U_TORDENIA_SHLF", "ShelfLifeOverride");
            // Pops the flags pushed before the Uom CASE, so the calling query writes its FROM and
            // joins with its own flags.
            strBuilder.Flags(Fensanix.Foundation.Data.DbClient.QBF.Pop);
        }
        
        /// <summary>
        /// <param name="salesOrderDocEntries"><c> Type: System.Collections.ObjectModel.Collection&lt;System.Int32&gt;</c></param>
        /// <param name="lineNumbers"><c> Type: List&lt;DocumentLineRef&gt;</c></param>
        /// <param name="unionQuery"><c> Type: System.String</c></param>
        /// <param name="baseDocumentOrderBy"><c> Type: BaseDocumentOrderBy</c></param>
        /// <param name="sboWarehouseCode"><c> Type: System.String</c></param>
        /// <param name="updateLock"><c> Type: System.Boolean</c></param>
        /// <param name="getMissingLinesForNonPartialDelivery"><c> Type: System.Boolean</c></param>
        /// <param name="dbTool"><c> Type: Fensanix.Foundation.Data.DbClient.DbTool</c></param>
        /// <returns cref="string"></returns>
        /// </summary>
        internal static string GetQueryGetSelectedSalesOrderLinesForSalesOrderDocEntriesMINERA(System.Collections.ObjectModel.Collection<System.Int32> salesOrderDocEntries, System.Collections.Generic.List<Foundation.Data.Sbo.DataObjects.DocumentLineRef> lineNumbers, System.String unionQuery, Data.SearchParams.BaseDocumentOrderBy baseDocumentOrderBy, string sboWarehouseCode, System.Boolean updateLock, System.Boolean getMissingLinesForNonPartialDelivery, Fensanix.Foundation.Data.DbClient.DbTool dbTool) {
            // This query always writes WITH (UPDLOCK), whatever the server type.
            System.Boolean skipUpdLockHint = false;
            // Built on a new builder, like the all-lines order query, with which it shares the
            // SELECT list and joins. On top of those it adds the NotLockedQty > 0 filter, the
            // empty-list fallback, the line filter and the PartSupply condition.
            Fensanix.Foundation.Data.DbClient.DbQueryBuilder strBuilder = dbTool.GetQueryBuilder(false);
            string sboBatchTableAlias = "BATCH";
            string deliveredBatchTableAlias = null;
            Fensanix.Sbo.Logex.Minera.SboCommands.GetSelectPartForTordeniaSalesOrderLinesWithNotLockedQuantityViewMINERA(strBuilder, sboBatchTableAlias, deliveredBatchTableAlias);
            strBuilder.Append(("\r\n FROM " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("RDR1")));
            if ((skipUpdLockHint == false)) {
                strBuilder.Append(" WITH (UPDLOCK)");
            }
            strBuilder.Append(("\r\n INNER JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("ORDR") + " ON "));
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "DocEntry");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "DocEntry");
            strBuilder.Append(("\r\n INNER JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA") + " ON "));
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "ItemCode");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            // This adds conditions to the item join's ON clause, so it has to follow the ItemCode
            // equality directly.
            Fensanix.Sbo.Logex.Data.SboCommands.GetFrozenItemFilterSQLWherePart(strBuilder, "AND");
            // Inner join to the customer. Besides supplying the pick list type fallback, it drops
            // orders whose CardCode has no OCRD row.
            strBuilder.Append(("\r\n INNER JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("OCRD") + " ON "));
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "CardCode");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OCRD", "CardCode");
            // RDR12 and CRD1 are joined as in the "all lines" order query, because the shared
            // order SELECT reads the ship-to country from them.
            strBuilder.Append((" " + "\r\n" +
                    " INNER JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("RDR12")));
            // An inner join on DocEntry alone, so every RDR1 row of an order meets every RDR12 row
            // of that order. With one RDR12 row per order, the number of lines is unchanged.
            strBuilder.Append(" ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "DocEntry");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR12", "DocEntry");
            strBuilder.Append((" LEFT JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("CRD1")));
            strBuilder.Append(" ON ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("CRD1", "CardCode"));
            strBuilder.Append(" = ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("ORDR", "CardCode"));
            strBuilder.Append(" AND ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("CRD1", "Address"));
            strBuilder.Append(" = ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "ShipToCode"));
            strBuilder.Append(" AND ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("CRD1", "AdresType"));
            strBuilder.Append(" = ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue("S", dbTool.CultureInfo));
            // This join text defines BATCH for the query. It must come before the lock-row join
            // and the ORDER BY, both of which refer to BATCH.DistNumber.
            strBuilder.Append(Fensanix.Sbo.Logex.Data.SboCommands.GetAllocatedBatchJoinSelectPart(sboBatchTableAlias, null, null, "RDR1", dbTool.CultureInfo));
            strBuilder.AppendFormat("\r\n ON {0} = {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName(sboBatchTableAlias, "AllocatEnt"),
                       Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"));
            strBuilder.AppendFormat(" AND {0} = {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName(sboBatchTableAlias, "AllocateLn"),
                       Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"));
            strBuilder.AppendFormat(" AND {0} = {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName(sboBatchTableAlias, "AllocateTp"),
                       Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "ObjType"));
            strBuilder.Append(("\r\n" +
                    " LEFT JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("TORDENIA_DOLL")));
            if ((updateLock == true)) {
                // updateLock adds the builder's lock text to TORDENIA_DOLL only. RDR1 already
                // carries WITH (UPDLOCK) on every call of this method.
                strBuilder.Append(strBuilder.TableUpdateLock);
            }
            strBuilder.Append(" ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "DocEntry");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "DocEntry");
            strBuilder.Append(" AND ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "LineNum");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "LineNum");
            strBuilder.Append(" AND ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "ObjType");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "ObjType");
            // A lock row without a batch matches any batch of the line; when both are null they
            // compare as ''.
            strBuilder.Flags(Fensanix.Foundation.Data.DbClient.QBF.Push | Fensanix.Foundation.Data.DbClient.QBF.HanaSyntax);
            strBuilder.Append(" AND IFNULL(");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "BatchNum");
            strBuilder.Append(" , IFNULL(");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, sboBatchTableAlias, "DistNumber");
            // Example: a lock row with BatchNum null and a batch row 'B3' compares 'B3' = 'B3' and
            // joins. A lock row 'B4' against batch row 'B3' compares 'B4' = 'B3', stays unjoined
            // and is not subtracted from this line.
            strBuilder.Append(",\'\') ) = IFNULL( ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, sboBatchTableAlias, "DistNumber");
            strBuilder.Append(",\'\') ");
            strBuilder.AppendFormat("\r\n LEFT JOIN {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
            // Example: ORDR.U_TORDENIA_PLTY 'F' joins code 'F', while '' and null both join code
            // 'S'.
            strBuilder.AppendFormat(" ON {0} = IFNULL( NULLIF( {1}, \'\' ), {2} )", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"),
                       Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("ORDR", "U_TORDENIA_PLTY"), strBuilder.AsString("S"));
            // Restores the flags saved by the Push before the lock-row batch match. The rest of
            // the query is written with those flags.
            strBuilder.Flags(Fensanix.Foundation.Data.DbClient.QBF.Pop);
            strBuilder.Append(("" + "\r\n" +
                    " LEFT JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("OSHP")));
            strBuilder.Append(" ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OSHP", "TrnspCode");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "TrnsCode");
            // The first WHERE group is enclosed in parentheses so that the OR inside it cannot
            // bind to the AND conditions added after it. Without them, a non-inventory tree line
            // could pass through the OR branch unfiltered.
            strBuilder.Append(("\r\n" +
                    " WHERE ( " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("InvntItem")));
            strBuilder.Append(" = ");
            strBuilder.Append(strBuilder.AsString("Y"));
            strBuilder.Append(" OR ( ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("U_TORDENIA_NIOP"));
            strBuilder.Append(" = ");
            strBuilder.Append(strBuilder.AsString("Y"));
            strBuilder.Append(" AND ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("RDR1", "TreeType"));
            strBuilder.Append(" = ");
            strBuilder.Append(strBuilder.AsString("N"));
            strBuilder.Append(" )) ");
            if (!String.IsNullOrEmpty(sboWarehouseCode)) {
                strBuilder.Append(" AND ");
                Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "WhsCode");
                strBuilder.Append(" = ");
                strBuilder.Append(strBuilder.AsString(sboWarehouseCode));
            }
            // Only lines with a positive not-locked quantity are kept. This uses the same
            // expression as the NotLockedQty column.
            strBuilder.Append("  AND ( ");
            Fensanix.Sbo.Logex.Minera.SboCommands.GetQuantityPartForTordeniaSalesOrderLinesWithNotLockedQuantityViewMINERA(strBuilder, sboBatchTableAlias, deliveredBatchTableAlias);
            // Example: U_ToPick 5 with no allocation and LockedQuantity 5 gives 0. A fully locked
            // line is therefore not returned by this query, while the all-lines order query still
            // lists it.
            strBuilder.Append((" ) > 0  " +
                    "AND ( "));
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "LineStatus");
            strBuilder.Append(" = ");
            strBuilder.Append(strBuilder.AsString('O'));
            strBuilder.Append(" ) AND ( ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "DocStatus");
            strBuilder.Append(" = ");
            strBuilder.Append(strBuilder.AsString('O'));
            strBuilder.Append(" ) AND ( ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "DocEntry");
            // A null or empty list gives "= -1" instead of an empty IN list, which would not be
            // valid SQL.
            if (((salesOrderDocEntries != null) 
                        && (salesOrderDocEntries.Count > 0))) {
                // Example: [12, 15] gives "IN (12, 15 ) ) ". The second parenthesis closes the
                // "AND (" opened before DocEntry.
                strBuilder.Append(" IN (");
                string tmpStringInSql = "";
                foreach (System.Int32 item in salesOrderDocEntries) {
                    strBuilder.Append(tmpStringInSql);
                    strBuilder.Append(item);
                    tmpStringInSql = ", ";
                }
                strBuilder.Append(" ) ) ");
            }
            else {
                // The single " )" here closes the same "AND (" group, so both branches leave the
                // parentheses balanced. The text reads ORDR.DocEntry = -1, which no order passes
                // unless one has that DocEntry.
                strBuilder.Append(" = -1 )");
            }
            // lineNumbers must not be null. An empty list adds no line filter. Each entry becomes
            // "(DocEntry = d AND LineNum = n)", and the entries are joined with OR.
            if ((lineNumbers.Count > 0)) {
                // With getMissingLinesForNonPartialDelivery set, the list is negated. The query
                // then returns the open lines that are not in the list, from documents that do not
                // allow partial supply (see the PartSupply filter below).
                strBuilder.AppendFormat(" AND {0} (", (getMissingLinesForNonPartialDelivery ? "NOT" : ""));
                // Example with lineNumbers (5, 0) and (5, 2): the text reads " AND  ((
                // RDR1.DocEntry = 5 AND RDR1.LineNum = 0) OR ( RDR1.DocEntry = 5 AND RDR1.LineNum
                // = 2))". With getMissingLinesForNonPartialDelivery set, NOT comes before the
                // outer parenthesis. Column names are shown here without escaping.
                for (int i = 0; (i < lineNumbers.Count); i = (i + 1)) {
                    strBuilder.Append("( ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "DocEntry");
                    strBuilder.Append(" = ");
                    // The DocEntry and LineNum of each reference are appended straight into the
                    // text as values, not through AsString.
                    strBuilder.Append(lineNumbers[i].DocEntry);
                    strBuilder.Append(" AND ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "LineNum");
                    strBuilder.Append(" = ");
                    strBuilder.Append(lineNumbers[i].LineNum);
                    strBuilder.Append(")");
                    // OR is written only between entries, so the last pair closes the group
                    // without a trailing operator.
                    if ((i < (lineNumbers.Count - 1))) {
                        strBuilder.Append(" OR ");
                    }
                }
                // Closes the group opened by " AND (" or " AND NOT (", so NOT applies to all the
                // listed pairs together.
                strBuilder.Append(")");
            }
            // Restricts the result to documents with PartSupply 'N'. Only with this filter do the
            // negated line numbers give the lines missing from a delivery that cannot be partial.
            if (getMissingLinesForNonPartialDelivery) {
                strBuilder.Append(" AND ");
                Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "PartSupply");
                strBuilder.Append(" = ");
                strBuilder.Append(strBuilder.AsOwnType("N"));
            }
            // The invoice part is appended before ORDER BY, so the ordering covers both document
            // kinds.
            if (!String.IsNullOrEmpty(unionQuery)) {
                // The invoice part's own WHERE text sits between this UNION and the ORDER BY
                // below. Its line filter and PartSupply condition therefore apply only to invoice
                // rows.
                strBuilder.Append("\r\n UNION ");
                strBuilder.Append(unionQuery);
            }
            // ORDER BY is written on every call, with the same three variants as the all-lines
            // order query.
            strBuilder.Append(" ORDER BY ");
            strBuilder.Flags(Fensanix.Foundation.Data.DbClient.QBF.Push | Fensanix.Foundation.Data.DbClient.QBF.HanaSyntax);
            switch (baseDocumentOrderBy) {
                case Fensanix.Sbo.Logex.Data.SearchParams.BaseDocumentOrderBy.BusinessPartnerDoorDate:
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "CardCode");
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "ShipToDesc");
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "TrnsCode");
                    strBuilder.Append(", ");
                    strBuilder.AppendFormat("{0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("PickListTypeOnBusinessPartner"));
                    strBuilder.Append(", ");
                    strBuilder.AppendFormat("{0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("ItemPickType"));
                    strBuilder.Append(", ");
                    strBuilder.AppendFormat("{0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("ItemPickType2"));
                    strBuilder.Append(", ");
                    strBuilder.AppendFormat("{0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("DocDueDate"));
                    strBuilder.Append(", ");
                    strBuilder.AppendFormat("{0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("DocEntry"));
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "U_TORDENIA_SPNR");
                    strBuilder.Append(" DESC ,");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, sboBatchTableAlias, "DistNumber");
                    strBuilder.Append(" DESC ,");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "LineNum");
                    break;
                // Sorts by the order header's pick list type and the item table's pick types, then
                // by DocEntry. This variant has no date key.
                case Fensanix.Sbo.Logex.Data.SearchParams.BaseDocumentOrderBy.BusinessPartnerCustomerDoorDate:
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "CardCode");
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "ShipToDesc");
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "TrnsCode");
                    strBuilder.Append(", ");
                    strBuilder.AppendFormat("{0} ", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("ORDR", "U_TORDENIA_PLTY"));
                    strBuilder.Append(", ");
                    strBuilder.AppendFormat("{0} ", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY"));
                    strBuilder.Append(", ");
                    strBuilder.AppendFormat("{0} ", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2"));
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "DocEntry");
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "U_TORDENIA_SPNR");
                    strBuilder.Append(" DESC ,");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, sboBatchTableAlias, "DistNumber");
                    strBuilder.Append(" DESC ,");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "LineNum");
                    break;
                // ShipDate is read from the line table and sorts after the item pick types and
                // before DocEntry.
                case Fensanix.Sbo.Logex.Data.SearchParams.BaseDocumentOrderBy.BusinessPartnerDeliveryDateDoorDate:
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "CardCode");
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "ShipToDesc");
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "TrnsCode");
                    strBuilder.Append(", ");
                    strBuilder.AppendFormat("{0} ", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("ORDR", "U_TORDENIA_PLTY"));
                    strBuilder.Append(", ");
                    strBuilder.AppendFormat("{0} ", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY"));
                    strBuilder.Append(", ");
                    strBuilder.AppendFormat("{0} ", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2"));
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "ShipDate");
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "DocEntry");
                    strBuilder.Append(", ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "U_TORDENIA_SPNR");
                    strBuilder.Append(" DESC ,");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, sboBatchTableAlias, "DistNumber");
                    strBuilder.Append(" DESC ,");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "LineNum");
                    break;
                default:
                    break;
            }
            // Matches the Push written just before the switch.
            strBuilder.Flags(Fensanix.Foundation.Data.DbClient.QBF.Pop);
            // The lock clause goes after ORDER BY and must stay the last text in the query.
            if ((updateLock == true)) {
                // The same two quantity columns as in the all-lines order query go to
                // GlobalUpdateLock, so both order queries lock the same TORDENIA_DOLL data.
                strBuilder.Append(strBuilder.GlobalUpdateLock(new string[] {
                                strBuilder.AsIdentifier("TORDENIA_DOLL", "LockedQuantity"),
                                strBuilder.AsIdentifier("TORDENIA_DOLL", "LockedQuantityUom2")}));
            }
            return strBuilder.ToString();
        }
        
        /// <summary>
        /// <param name="salesInvoiceDocEntries"><c> Type: System.Collections.ObjectModel.Collection&lt;System.Int32&gt;</c></param>
        /// <param name="lineNumbers"><c> Type: List&lt;DocumentLineRef&gt;</c></param>
        /// <param name="includeOrderBy"><c> Type: System.Boolean</c></param>
        /// <param name="baseDocumentOrderBy"><c> Type: BaseDocumentOrderBy</c></param>
        /// <param name="sboWarehouseCode"><c> Type: System.String</c></param>
        /// <param name="updateLock"><c> Type: System.Boolean</c></param>
        /// <param name="getMissingLinesForNonPartialDelivery"><c> Type: System.Boolean</c></param>
        /// <param name="dbTool"><c> Type: Fensanix.Foundation.Data.DbClient.DbTool</c></param>
        /// <returns cref="string"></returns>
        /// </summary>
        internal static string GetQueryGetSelectedSalesInvoiceLinesForSalesInvoiceDocEntriesMINERA(System.Collections.ObjectModel.Collection<System.Int32> salesInvoiceDocEntries, System.Collections.Generic.List<Foundation.Data.Sbo.DataObjects.DocumentLineRef> lineNumbers, System.Boolean includeOrderBy, Data.SearchParams.BaseDocumentOrderBy baseDocumentOrderBy, string sboWarehouseCode, System.Boolean updateLock, System.Boolean getMissingLinesForNonPartialDelivery, Fensanix.Foundation.Data.DbClient.DbTool dbTool) {
            // The UPDLOCK hint is written unless the server type is the enum default.
            System.Boolean skipUpdLockHint = (dbTool.DbServerType == default(Fensanix.Foundation.Data.DbClient.DbServerType));
            // Same builder setup as the all-lines invoice query. This method adds the lineNumbers
            // filter and the PartSupply condition after the DocEntry list.
            Fensanix.Foundation.Data.DbClient.DbQueryBuilder strBuilder = dbTool.GetQueryBuilder(false);
            string sboBatchTableAlias = "BATCH";
            string deliveredBatchTableAlias = null;
            Fensanix.Sbo.Logex.Minera.SboCommands.GetSelectPartForTordeniaSalesInvoiceLinesWithNotLockedQuantityViewMINERA(strBuilder, sboBatchTableAlias, deliveredBatchTableAlias);
            strBuilder.Append(("\r\n" +
                    " FROM " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("INV1")));
            if ((skipUpdLockHint == false)) {
                // Written only when the server type is not the enum default, and independent of
                // updateLock. The selected-lines order query, by contrast, always writes it.
                strBuilder.Append(" WITH (UPDLOCK)");
            }
            strBuilder.Append(" " + "\r\n" +
                    " INNER JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("OINV") + " ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "DocEntry");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "DocEntry");
            strBuilder.Append("" + "\r\n" +
                    " INNER JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA") + " ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "ItemCode");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            // Extends the ON of the preceding item join. Because that join is inner, a line it
            // rejects is dropped from the result rather than kept with null item columns.
            Fensanix.Sbo.Logex.Data.SboCommands.GetFrozenItemFilterSQLWherePart(strBuilder, "AND");
            strBuilder.Append("\r\n INNER JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("OCRD") + " ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "CardCode");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OCRD", "CardCode");
            // BATCH is defined by this join text for INV1 and then matched on entry, line number
            // and object type.
            strBuilder.Append(Fensanix.Sbo.Logex.Data.SboCommands.GetAllocatedBatchJoinSelectPart(sboBatchTableAlias, null, null, "INV1", dbTool.CultureInfo));
            strBuilder.AppendFormat("\r\n ON {0} = {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName(sboBatchTableAlias, "AllocatEnt"),
                       Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"));
            strBuilder.AppendFormat(" AND {0} = {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName(sboBatchTableAlias, "AllocateLn"),
                       Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("INV1", "LineNum"));
            strBuilder.AppendFormat(" AND {0} = {1}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName(sboBatchTableAlias, "AllocateTp"),
                       Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("INV1", "ObjType"));
            strBuilder.Append(("\r\n" +
                    " LEFT JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("TORDENIA_DOLL")));
            if ((updateLock == true)) {
                strBuilder.Append(strBuilder.TableUpdateLock);
            }
            strBuilder.Append(" ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "DocEntry");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "DocEntry");
            strBuilder.Append(" AND ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "LineNum");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "LineNum");
            strBuilder.Append(" AND ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "ObjType");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "ObjType");
            // Example: a lock row with BatchNum null and no batch row gives IFNULL(null,
            // IFNULL(null, '')) = IFNULL(null, ''), which is '' = ''. The lock row still joins and
            // is subtracted.
            strBuilder.Append(" AND " + strBuilder.IFNULL + "(");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "BatchNum");
            strBuilder.Append(" , " + strBuilder.IFNULL + "(");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, sboBatchTableAlias, "DistNumber");
            strBuilder.Append(",\'\') ) = " + strBuilder.IFNULL + "( ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, sboBatchTableAlias, "DistNumber");
            strBuilder.Append(",\'\') ");
            strBuilder.AppendFormat("\r\n LEFT JOIN {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
            // Example: OINV.U_TORDENIA_PLTY 'P' joins code 'P', while '' becomes null through
            // NULLIF and then 'S'.
            strBuilder.AppendFormat(" ON {0} = " + strBuilder.IFNULL + "( NULLIF( {1}, \'\' ), {2} )", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"),
                       Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("OINV", "U_TORDENIA_PLTY"), strBuilder.AsString("S"));
            strBuilder.Append(("" + "\r\n" +
                    " LEFT JOIN " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("OSHP")));
            strBuilder.Append(" ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OSHP", "TrnspCode");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "TrnsCode");
            // Example: InvntItem 'Y' passes whatever U_TORDENIA_NIOP holds. InvntItem 'N' needs
            // U_TORDENIA_NIOP 'Y' and TreeType 'N' to pass.
            strBuilder.Append(("\r\n" +
                    " WHERE ( " + Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("InvntItem")));
            strBuilder.Append(" = ");
            strBuilder.Append(strBuilder.AsString("Y"));
            strBuilder.Append(" OR ( ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("U_TORDENIA_NIOP"));
            strBuilder.Append(" = ");
            strBuilder.Append(strBuilder.AsString("Y"));
            strBuilder.Append(" AND ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("INV1", "TreeType"));
            strBuilder.Append(" = ");
            strBuilder.Append(strBuilder.AsString("N"));
            strBuilder.Append(" )) ");
            if (!String.IsNullOrEmpty(sboWarehouseCode)) {
                strBuilder.Append(" AND ");
                Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "WhsCode");
                strBuilder.Append(" = ");
                strBuilder.Append(strBuilder.AsString(sboWarehouseCode));
            }
            strBuilder.Append(("  AND ( "));
            // Same expression as the NotLockedQty column. Example: OpenQty 3 with no allocation
            // and 3 locked gives 0, so the line is left out.
            Fensanix.Sbo.Logex.Minera.SboCommands.GetQuantityPartForTordeniaSalesInvoiceLinesWithNotLockedQuantityViewMINERA(strBuilder, sboBatchTableAlias, deliveredBatchTableAlias);
            strBuilder.Append((" ) > 0  " +
                    "AND ( "));
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "LineStatus");
            strBuilder.Append(" = ");
            strBuilder.Append(strBuilder.AsString('O'));
            strBuilder.Append(" ) AND ( ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "InvntSttus");
            strBuilder.Append(" = ");
            strBuilder.Append(strBuilder.AsString('O'));
            strBuilder.Append(" ) AND ( ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "DocEntry");
            // Unlike the selected-lines order query, there is no "= -1" fallback, so
            // salesInvoiceDocEntries must hold at least one entry. The public entry point calls
            // this only in that case.
            strBuilder.Append(" IN (");
            string tmpStringInSql = "";
            foreach (System.Int32 item in salesInvoiceDocEntries) {
                strBuilder.Append(tmpStringInSql);
                strBuilder.Append(item);
                tmpStringInSql = ", ";
            }
            strBuilder.Append(" ) ) ");
            // lineNumbers must not be null. An empty list leaves the lines unfiltered, and the
            // getMissing flag then only adds the PartSupply condition.
            if ((lineNumbers.Count > 0)) {
                // "NOT" turns the list into an exclusion, giving the lines not selected.
                strBuilder.AppendFormat(" AND {0} (", (getMissingLinesForNonPartialDelivery ? "NOT" : ""));
                tmpStringInSql = "";
                // Example: lineNumbers holding only (9, 1) gives " AND  (( INV1.DocEntry = 9 AND
                // INV1.LineNum = 1))". With the flag set it becomes " AND NOT (( ... ))", which
                // keeps every other open line of the listed invoices.
                for (int i = 0; (i < lineNumbers.Count); i = (i + 1)) {
                    strBuilder.Append("( ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "DocEntry");
                    strBuilder.Append(" = ");
                    strBuilder.Append(lineNumbers[i].DocEntry);
                    strBuilder.Append(" AND ");
                    Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "LineNum");
                    strBuilder.Append(" = ");
                    strBuilder.Append(lineNumbers[i].LineNum);
                    strBuilder.Append(")");
                    if ((i < (lineNumbers.Count - 1))) {
                        strBuilder.Append(" OR ");
                    }
                }
                strBuilder.Append(")");
            }
            if (getMissingLinesForNonPartialDelivery) {
                // OINV.PartSupply is tested on the header. While the flag is set, an invoice with
                // PartSupply 'Y' or null contributes no lines, because null = 'N' is not true.
                strBuilder.Append(" AND ");
                Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "PartSupply");
                strBuilder.Append(" = ");
                strBuilder.Append(strBuilder.AsOwnType("N"));
            }
            // Skipped when this query is the UNION part of an order query, because the outer query
            // writes the single ORDER BY.
            if ((includeOrderBy == true)) {
                // Written only when this invoice query stands alone. The variants below use INV1
                // and OINV columns in the same key order as the all-lines invoice query.
                strBuilder.Append(("\r\n" +
                            " ORDER BY "));
                switch (baseDocumentOrderBy) {
                    case Fensanix.Sbo.Logex.Data.SearchParams.BaseDocumentOrderBy.BusinessPartnerDoorDate:
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "CardCode");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "ShipToDesc");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "TrnsCode");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "U_TORDENIA_PLTY");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "DocDueDate");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "DocEntry");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "U_TORDENIA_SPNR");
                        strBuilder.Append(" DESC ,");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, sboBatchTableAlias, "DistNumber");
                        strBuilder.Append(" DESC ,");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "LineNum");
                        break;
                    case Fensanix.Sbo.Logex.Data.SearchParams.BaseDocumentOrderBy.BusinessPartnerCustomerDoorDate:
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "CardCode");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "ShipToDesc");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "TrnsCode");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "U_TORDENIA_PLTY");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "DocEntry");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "U_TORDENIA_SPNR");
                        strBuilder.Append(" DESC ,");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, sboBatchTableAlias, "DistNumber");
                        strBuilder.Append(" DESC ,");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "LineNum");
                        break;
                    case Fensanix.Sbo.Logex.Data.SearchParams.BaseDocumentOrderBy.BusinessPartnerDeliveryDateDoorDate:
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "CardCode");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "ShipToDesc");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "TrnsCode");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "U_TORDENIA_PLTY");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "ShipDate");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OINV", "DocEntry");
                        strBuilder.Append(", ");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "U_TORDENIA_SPNR");
                        strBuilder.Append(" DESC ,");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, sboBatchTableAlias, "DistNumber");
                        strBuilder.Append(" DESC ,");
                        Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "INV1", "LineNum");
                        break;
                    default:
                        break;
                }
            }
            // The lock clause here names TORDENIA_DOLL.DocEntry, unlike the order queries, which name
            // the quantity columns.
            if ((updateLock == true)) {
                strBuilder.Append(strBuilder.GlobalUpdateLock(strBuilder.AsIdentifier("TORDENIA_DOLL", "DocEntry")));
            }
            return strBuilder.ToString();
        }
        
        /// <summary>
        /// <param name="salesOrderDocEntries"><c> Type: System.Collections.ObjectModel.Collection&lt;System.Int32&gt;</c></param>
        /// <param name="cultureDatabase"><c> Type: System.Globalization.CultureInfo</c></param>
        /// <returns cref="string"></returns>
        /// </summary>
        internal static string GetQueryGetAllSalesOrderLinesForSalesOrderDocEntriesMINERA(System.Collections.ObjectModel.Collection<System.Int32> salesOrderDocEntries, System.Globalization.CultureInfo cultureDatabase) {
            // This variant writes plain text with literal ISNULL. It has no lock hints and no
            // allocated-batch join. Batches come from IBT1 rows whose base is the order line, so a
            // line with several batch rows appears once per batch.
            StringBuilder strBuilder = new StringBuilder();
            // Calls the StringBuilder overload of the SELECT helper, whose column list differs in
            // order and content from the builder version. This query's rows therefore do not line
            // up with the invoice SELECT list.
            Fensanix.Sbo.Logex.Minera.SboCommands.GetSelectPartForTordeniaSalesOrderLinesWithNotLockedQuantityViewMINERA(strBuilder, cultureDatabase);
            // No line breaks and no lock hint here: FROM RDR1 follows the SELECT text directly.
            strBuilder.Append((" FROM "
                        + Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("RDR1")));
            strBuilder.Append(" INNER JOIN ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("ORDR"));
            strBuilder.Append(" ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "DocEntry");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "DocEntry");
            // No frozen-item condition is added to this join, unlike in the builder-based queries.
            strBuilder.Append(" INNER JOIN ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            strBuilder.Append(" ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "ItemCode");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            strBuilder.Append("\r\n INNER JOIN ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("OCRD"));
            strBuilder.Append(" ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "CardCode");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OCRD", "CardCode");
            // Lock rows are matched by document, line and object type only, with no batch
            // condition. Batches in this query come from IBT1, which is joined separately.
            strBuilder.Append(" LEFT OUTER JOIN ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"));
            strBuilder.Append(" ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "DocEntry");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "DocEntry");
            strBuilder.Append(" AND ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "LineNum");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "LineNum");
            strBuilder.Append(" AND ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "ObjType");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "ObjType");
            // IBT1 rows are found through their base reference: BaseType against RDR1.ObjType,
            // BaseLinNum against LineNum, and BaseEntry against the order DocEntry. With no such
            // row, BatchNumber is null.
            strBuilder.Append(" LEFT OUTER JOIN ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("IBT1"));
            strBuilder.Append(" ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "IBT1", "BaseType");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "ObjType");
            strBuilder.Append(" AND ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "IBT1", "BaseLinNum");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "LineNum");
            strBuilder.Append(" AND ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "IBT1", "BaseEntry");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "DocEntry");
            // An empty or null pick list type falls back to code 'S'.
            strBuilder.AppendFormat("\r\n LEFT JOIN {0}", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
            // ISNULL is written literally here. The builder-based queries get the function name
            // from the builder instead.
            strBuilder.AppendFormat(" ON {0} = ISNULL( NULLIF( {1}, \'\' ), {2} )", Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"),
                       Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("ORDR", "U_TORDENIA_PLTY"), Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue("S", cultureDatabase));
            // Optional transport method, as in the other queries. AutomaticShipping and
            // IsCustomerCollect are null when there is no match.
            strBuilder.Append(" LEFT OUTER JOIN ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("OSHP"));
            strBuilder.Append(" ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OSHP", "TrnspCode");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "TrnsCode");
            // Only inventory items are listed. Unlike the builder-based queries, there is no
            // U_TORDENIA_NIOP exception here.
            strBuilder.Append(" WHERE ( ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("InvntItem"));
            strBuilder.Append(" = ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));
            strBuilder.Append(" )" 
                        + " AND ");
            strBuilder.Append("( ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "LineStatus");
            strBuilder.Append(" = ");
            // The line and the header must both be open, tested with 'O' formatted through the
            // database culture.
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue('O', cultureDatabase));
            strBuilder.Append(" ) AND ( ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "DocStatus");
            strBuilder.Append(" = ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue('O', cultureDatabase));
            strBuilder.Append(" ) AND ( ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "DocEntry");
            strBuilder.Append(" IN (");
            string tmpStringInSql = "";
            // Values are formatted through the database culture. salesOrderDocEntries must not be
            // empty, because an empty list would leave "IN ( )".
            foreach (System.Int32 item in salesOrderDocEntries) {
                strBuilder.Append(tmpStringInSql);
                // Each DocEntry is formatted through FormatAndEscapeColumnValue with the database
                // culture, instead of being appended directly as in the builder queries.
                strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue(item, cultureDatabase));
                tmpStringInSql = ", ";
            }
            strBuilder.Append(" ) ) ");
            // The sort order is fixed: customer, ship-to, transport, due date, document, line.
            strBuilder.Append(" ORDER BY ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "CardCode");
            strBuilder.Append(", ");
            // The sort uses the header ShipToCode, which this query also returns, not the line
            // ShipToDesc used elsewhere. There is no pallet or batch key, so rows of one line with
            // several IBT1 batches tie on every key and their relative order is not defined.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "ShipToCode");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "TrnsCode");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "DocDueDate");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "DocEntry");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "LineNum");
            return strBuilder.ToString();
        }
        
        /// <summary>
        /// Writes a SELECT list of its own for the ISNULL-based order query. It shares output names
        /// with the builder version, but not its column order or count.
        /// </summary>
        private static void GetSelectPartForTordeniaSalesOrderLinesWithNotLockedQuantityViewMINERA(System.Text.StringBuilder strBuilder, System.Globalization.CultureInfo dbCultureInfo) {
            // The result is 0.5 * (x + ABS(x)) with x = U_ToPick - locked, which is x clamped at
            // zero. Example: x = 5 gives 0.5 * (5 + 5) = 5; x = -3 gives 0.5 * (-3 + 3) = 0.
            // Unlike the other queries, this formula never returns a negative quantity.
            strBuilder.Append("SELECT (");
            // 0.5 is formatted with the database culture, so the decimal separator matches what
            // the server expects.
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue(0.5, dbCultureInfo));
            // The "0 +" and "0 -" terms leave the value unchanged, since ABS(0 - x) equals ABS(x).
            // Example: U_ToPick 4 with no lock row gives x = 4 - 0 = 4, and 0.5 * (4 + 4) = 4.
            strBuilder.Append(" * (( 0 + (");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "U_ToPick");
            strBuilder.Append(" - ");
            strBuilder.Append("ISNULL( ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "LockedQuantity");
            strBuilder.Append(", 0))) + ABS (0 - (");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "U_ToPick");
            strBuilder.Append(" - ");
            strBuilder.Append("ISNULL( ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "LockedQuantity");
            strBuilder.Append(", 0))))) ");
            strBuilder.Append((" AS "
                            + Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("NotLockedQty")));
            strBuilder.Append(", ");
            // DocEntry, LineNum and ObjType come first here, in that order, whereas the
            // builder-based list starts with ObjType, DocEntry and DocNum.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "DocEntry", "DocEntry");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "LineNum", "LineNum");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "ObjType", "ObjType");
            strBuilder.Append(", ");
            // This list returns the order header's DocDueDate under DocDueDate, not the line
            // ShipDate used by the builder-based list.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "DocDueDate", "DocDueDate");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "U_TORDENIA_DDTH", "DocDueDateHour");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "U_TORDENIA_DDTM", "DocDueDateMinute");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "U_TORDENIA_DDTA", "DocDueDateAMPM");
            strBuilder.Append(", ");
            // ItemCode is read from the item table rather than RDR1. The inner join on ItemCode
            // makes the two values the same.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode", "ItemCode");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "CardCode", "CardCode");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "CardName", "CardName");
            strBuilder.Append(", ");
            // ShipToAddress comes from the header's Address2 here, while the builder-based list
            // uses the line's ShipToDesc.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "Address2", "ShipToAddress");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "Dscription", "Dscription");
            strBuilder.Append(", ");
            strBuilder.Append(Foundation.Data.Sbo.Utilities.SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("RDR1", "U_TORDENIA_SPNR", "SupplierPalletNumber"));
            strBuilder.Append(", ");
            // The batch comes from IBT1 here, not from the BATCH allocation alias.
            strBuilder.Append(Foundation.Data.Sbo.Utilities.SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("IBT1", "BatchNum", "BatchNumber"));
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "ShipToCode", "ShipToCode");
            strBuilder.Append(", ");
            // Uom is the line's unitMsr, with no UomEntry CASE and no fallback to the item's
            // inventory unit.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "unitMsr", "Uom");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "NumPerMsr", "QuantityPerUom");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "OSHP", "U_TORDENIA_AUSH", "AutomaticShipping");
            strBuilder.Append(", ");
            // PickPackRemarks goes through GetSelectPartsColumnAndIsColumnNull in this list, not
            // through the plain column helper used in the builder-based list.
            strBuilder.Append(Foundation.Data.Sbo.Utilities.SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("ORDR", "PickRmrk", "PickPackRemarks"));
            strBuilder.Append(", ISNULL(");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "U_TORDENIA_AMBA");
            strBuilder.Append(", ");
            // The 'Y' and 'S' literals in these fallbacks use the invariant culture. In this
            // SELECT, only the 0.5 factor uses the database culture.
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue("Y", System.Globalization.CultureInfo.InvariantCulture));
            strBuilder.Append(" ) AS ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("AllowMultipleBatches"));
            strBuilder.Append(", ISNULL(");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "BackOrdr");
            strBuilder.Append(", ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue("Y", System.Globalization.CultureInfo.InvariantCulture));
            strBuilder.Append(" ) AS ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("PartSupplyOnLine"));
            strBuilder.Append(", ISNULL(");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "PartSupply");
            strBuilder.Append(", ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue("Y", System.Globalization.CultureInfo.InvariantCulture));
            strBuilder.Append(" ) AS ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("PartSupplyOnHeader"));
            strBuilder.Append(", ");
            // DocNum comes after the fallback flags here, not beside DocEntry at the start.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "DocNum", "DocNum");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "WhsCode", "SboWhsCode");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "OSHP", "U_TORDENIA_CUCO", "IsCustomerCollect");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "U_TORDENIA_ISMP", "IsSampleOrder");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "U_TORDENIA_PLTY", "PickListType");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ASUP", "SplitOnItemPickType");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY", "ItemPickType");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ASU2", "SplitOnItemPickType2");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2", "ItemPickType2");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "@TORDENIA_PLTY", "U_TORDENIA_FullPalletPLTY", "FullPalletPickListType");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ItemPickPLTY", "ItemPickPickListType");
            strBuilder.Append(", ISNULL(");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "OCRD", "U_TORDENIA_PLTY");
            strBuilder.Append(", ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue("S", System.Globalization.CultureInfo.InvariantCulture));
            strBuilder.Append(" ) AS ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeColumnName("PickListTypeOnBusinessPartner"));
            strBuilder.Append(", ");
            // The list ends with ShippingQualityOption. It has no tree, packaging, batch
            // attribute, MinimumQuantityUom2Required, country or shelf life columns.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "U_TORDENIA_SQOP", "ShippingQualityOption");
        }
        
        /// <summary>
        /// <param name="dbCulture"><c> Type: System.Globalization.CultureInfo</c></param>
        /// <returns cref="string"></returns>
        /// </summary>
        public static string GetQueryGetAllOpenSalesOrderWithStockNotDeliveredMINERA(System.Globalization.CultureInfo dbCulture) {
            // Returns every column and row of the view
            // TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_NOT_DELIVERED_MINERA, with no WHERE and no
            // ORDER BY, so the server decides the row order.
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append("SELECT * FROM ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_NOT_DELIVERED_MINERA"));
            return strBuilder.ToString();
        }
        
        /// <summary>
        /// Lists proposal lines for one customer and ship-to address whose NotExpiredStockStatus is
        /// not 'A', restricted to proposals not yet linked to a route line (RouteLineDocEntry
        /// null).
        /// </summary>
        internal static string GetQueryGetPickListProposalForCustomerAndShipToAddressWithNoOrExpiredStockMINERA(System.String customer, string shipToAddress, System.Globalization.CultureInfo dbCultureInfo) {
            // 254 is only the starting capacity; the builder grows as needed.
            StringBuilder strBuilder = new StringBuilder(254);
            // The SELECT starts with the proposal line's DocEntry and LineNum, followed by the
            // order line's quantity fields. The result is keyed by proposal line, not by order
            // line.
            strBuilder.Append("SELECT ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "TORDENIA_PLPL", "DocEntry", "DocEntry");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "TORDENIA_PLPL", "LineNum", "LineNum");
            strBuilder.Append(", ");
            // RDR1.U_ToPick is returned under the name OpenQty; it is not RDR1's own OpenQty
            // column.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "U_ToPick", "OpenQty");
            strBuilder.Append(", ");
            // LockedQuantity is returned as stored, next to OpenQty. No not-locked difference is
            // computed in this query.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "TORDENIA_DOLL", "LockedQuantity", "LockedQuantity");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "TORDENIA_PLPL", "NotExpiredStockStatus", "NotExpiredStockStatus");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "ORDR", "DocDueDate", "DocDueDate");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "TORDENIA_PLPL", "BaseType", "BaseType");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "TORDENIA_PLPL", "BaseEntry", "BaseEntry");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "TORDENIA_PLPL", "BaseLine", "BaseLine");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "ItemCode", "ItemCode");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "Dscription", "Description");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "unitMsr", "Uom");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnNameWithAs(strBuilder, "RDR1", "NumPerMsr", "QuantityPerUom");
            strBuilder.Append(", ");
            // BatchNumber comes from IBT1 and LUID from the proposal line's LogUnitIdentKey, both
            // through GetSelectPartsColumnAndIsColumnNull.
            strBuilder.Append(Foundation.Data.Sbo.Utilities.SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("IBT1", "BatchNum", "BatchNumber"));
            strBuilder.Append(", ");
            strBuilder.Append(Foundation.Data.Sbo.Utilities.SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_PLPL", "LogUnitIdentKey", "LUID"));
            // TORDENIA_PLPH is the driving table. Its CardCode, ShipToAddress and
            // RouteLineDocEntry drive the WHERE clause.
            strBuilder.Append(" FROM "
                        + (Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("TORDENIA_PLPH")));
            // Header and lines are inner-joined on DocEntry, so a header without lines returns
            // nothing.
            strBuilder.Append(" INNER JOIN ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            strBuilder.Append(" ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_PLPH", "DocEntry");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_PLPL", "DocEntry");
            // This is a nested join: RDR1 is joined to ORDR first (the inner ON), and the pair is
            // then joined to TORDENIA_PLPL by the outer ON below. The two ON clauses must stay in this
            // order.
            strBuilder.Append(" INNER JOIN ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("RDR1"));
            strBuilder.Append(" INNER JOIN ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("ORDR"));
            strBuilder.Append(" ON ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "DocEntry");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "DocEntry");
            // This ON belongs to the outer INNER JOIN of RDR1 and links the RDR1 and ORDR pair to
            // TORDENIA_PLPL. Placed before the ORDR join, it would name ORDR before that table is
            // joined.
            strBuilder.Append(" ON ");
            // A proposal line matches an order line by base type, base entry and base line
            // together.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_PLPL", "BaseType");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "ObjType");
            strBuilder.Append(" AND ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_PLPL", "BaseEntry");
            strBuilder.Append(" = ");
            // BaseEntry is compared with RDR1.DocEntry and BaseType with ORDR.ObjType. Because
            // RDR1 and ORDR already share DocEntry through the inner ON, the match refers to one
            // order line.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "DocEntry");
            strBuilder.Append(" AND ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_PLPL", "BaseLine");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "LineNum");
            // A line with several IBT1 batch rows appears once per batch.
            strBuilder.Append(" LEFT OUTER JOIN ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("IBT1"));
            strBuilder.Append(" ON ");
            // IBT1 is reached through the order line's base reference, the same three-part match
            // as in the ISNULL-based order query.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "IBT1", "BaseType");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "ObjType");
            strBuilder.Append(" AND ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "IBT1", "BaseLinNum");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "LineNum");
            strBuilder.Append(" AND ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "IBT1", "BaseEntry");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "DocEntry");
            // A missing lock row leaves LockedQuantity null in the output; it is not converted to
            // 0.
            strBuilder.Append(" LEFT OUTER JOIN ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"));
            strBuilder.Append(" ON ");
            // The lock row is matched by ORDR.ObjType, RDR1.DocEntry and RDR1.LineNum with no
            // batch condition. Each lock row of the order line is therefore paired with each of
            // its IBT1 batch rows.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "ORDR", "ObjType");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "ObjType");
            strBuilder.Append(" AND ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "DocEntry");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "DocEntry");
            strBuilder.Append(" AND ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "RDR1", "LineNum");
            strBuilder.Append(" = ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_DOLL", "LineNum");
            // Example: NotExpiredStockStatus 'A' is excluded and 'B' passes. Null is excluded too,
            // because NULL <> 'A' is not true.
            strBuilder.Append(" WHERE ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_PLPL", "NotExpiredStockStatus");
            strBuilder.Append(" <> ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue('A', dbCultureInfo));
            strBuilder.Append(" AND ");
            // Only proposals whose header has no RouteLineDocEntry are listed. Once a route line
            // is set, all of that proposal's lines drop out.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_PLPH", "RouteLineDocEntry");
            strBuilder.Append(" IS NULL AND ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_PLPH", "CardCode");
            strBuilder.Append(" = ");
            // The customer and address values are escaped through FormatAndEscapeColumnValue, not
            // concatenated raw.
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue(customer, dbCultureInfo));
            strBuilder.Append(" AND ");
            // The ship-to match uses the proposal header's ShipToAddress, not the order's ship-to
            // fields.
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_PLPH", "ShipToAddress");
            strBuilder.Append(" = ");
            strBuilder.Append(Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue(shipToAddress, dbCultureInfo));
            // The order by DocEntry, LineNum keeps the lines of each proposal together and in line
            // order.
            strBuilder.Append(" ORDER BY ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_PLPL", "DocEntry");
            strBuilder.Append(", ");
            Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(strBuilder, "TORDENIA_PLPL", "LineNum");
            return strBuilder.ToString();
        }
    }
}
