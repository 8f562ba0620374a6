/*
 * Builds SQL text for reading sales invoice lines and a proposal view. One internal method appends
 * a query to a DbQueryBuilder that the caller supplies. The query selects open inventory lines of
 * given sales invoices, joined to item, business partner, allocated batch, TORDENIA_DOLL,
 * @TORDENIA_PLTY, ship-to address and OSHP data, with optional lock hints, line filters and
 * ordering. That method returns nothing, so the caller keeps the builder and runs the result. A
 * public method builds a standalone SELECT over a named view from the filters in
 * PicklistProposalManagerParams and returns it as a string. Both rely on SqlCommandHelper for
 * escaping and on builder members such as IFNULL, AsString and the lock fragments instead of
 * writing those parts literally.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        
        
        /// <summary>
        /// Appends the select list, the FROM/JOIN chain, the WHERE filters and then an optional
        /// ORDER BY and global lock, in that order, because every step appends raw text to the same
        /// builder. The two getMissing flags turn the lineNumbers filter into an exclusion and add
        /// narrowing filters, so the same query can return the lines that were not listed. dbTool
        /// is used here only for its CultureInfo.
        /// </summary>
        internal static void GetQueryGetSelectedSalesInvoiceLinesForSalesInvoiceDocEntries(DbQueryBuilder qryBuilder
            , Collection<int> salesInvoiceDocEntries, List<DocumentLineRef> lineNumbers
            , bool includeOrderBy
            , BaseDocumentOrderBy baseDocumentOrderBy, string sboWarehouseCode
            , bool updateLock
            , bool getMissingLinesForNonPartialDelivery, bool getMissingLinesForSalesBoms
        , DbTool dbTool)
        {
            // The select list comes from a shared helper that is told the batch join uses the
            // alias BATCH. The same alias is passed to GetAllocatedBatchJoinSelectPart and to the
            // quantity helper below, and all three must agree for the column references to
            // resolve.
            GetSelectPartForTordeniaSalesDocLinesWithNotLockedQuantityView(qryBuilder, SboObjectTypes.SalesInvoice, "BATCH");
            qryBuilder.Append("\r\n FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("INV1"));  // INV1
            // With updateLock, the builder's table-level lock hint goes right after the table
            // name. TORDENIA_DOLL gets the same hint below, whatever includeOrderBy is.
            if (updateLock) qryBuilder.Append(qryBuilder.TableUpdateLock);
            qryBuilder.Append(" \r\n INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("OINV"));  // OINV
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "DocEntry");  // INV1.DocEntry
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "DocEntry");  // OINV.DocEntry
            qryBuilder.Append("\r\n INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));  // TORDENIA_OITM_MANAGED_BY_TORDENIA
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "ItemCode");  // INV1.ItemCode
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");  // TORDENIA_OITM_MANAGED_BY_TORDENIA.ItemCode

            // This runs before the next JOIN keyword, so any condition it emits with the "AND"
            // prefix extends the ON clause of the TORDENIA_OITM_MANAGED_BY_TORDENIA join, not the
            // WHERE clause.
            GetFrozenItemFilterSQLWherePart(qryBuilder, "AND");

            // This is an inner join, so a line is returned only if the invoice's business partner
            // exists in OCRD. The partner's U_TORDENIA_PLTY feeds the @TORDENIA_PLTY fallback
            // below.
            qryBuilder.Append("\r\n INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("OCRD"));  // OCRD
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "CardCode");  // OINV.CardCode
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OCRD", "CardCode");  // OCRD.CardCode

            // The returned text ends where an ON clause is expected. The next three lines supply
            // it, matching the batch allocation to this invoice line by allocation entry, line
            // number and object type.
            qryBuilder.Append(GetAllocatedBatchJoinSelectPart("BATCH", null, null, "INV1", dbTool.CultureInfo));

            qryBuilder.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocatEnt"), SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"));
            qryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocateLn"), SqlCommandHelper.EscapeTableColumnName("INV1", "LineNum"));
            qryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocateTp"), SqlCommandHelper.EscapeTableColumnName("INV1", "ObjType"));

            qryBuilder.Append("\r\n LEFT JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"));  // TORDENIA_DOLL
            if (updateLock) qryBuilder.Append(qryBuilder.TableUpdateLock);
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "DocEntry");  // TORDENIA_DOLL.DocEntry
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "DocEntry");  //INV1.DocEntry
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "LineNum");  // TORDENIA_DOLL.LineNum
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "LineNum");  //INV1.LineNum
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "ObjType");  // TORDENIA_DOLL.ObjType
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "ObjType");  //OINV.ObjType
            // The batch condition matches when TORDENIA_DOLL.BatchNum equals the allocated batch.
            // It also matches when BatchNum is NULL, because the expression then falls back to the
            // batch value itself. Examples: BatchNum NULL with DistNumber 'B1' gives 'B1' = 'B1';
            // both NULL gives '' = ''; BatchNum 'B2' with DistNumber 'B1' does not match.
            qryBuilder.Append(" AND ");
            qryBuilder.Append(qryBuilder.IFNULL);
            qryBuilder.Append("(");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "BatchNum");  // TORDENIA_DOLL.BatchNum
            qryBuilder.Append(" , ");
            qryBuilder.Append(qryBuilder.IFNULL);
            qryBuilder.Append("(");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "BATCH", "DistNumber");  // BATCH.DistNumber
            qryBuilder.Append(",'') ) = ");
            qryBuilder.Append(qryBuilder.IFNULL);
            qryBuilder.Append("( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "BATCH", "DistNumber");  // BATCH.DistNumber
            qryBuilder.Append(",'') ");
            // The @TORDENIA_PLTY code is taken from the invoice header, else from the business
            // partner, else the literal 'S'. NULLIF makes an empty string count as missing: '' on
            // the invoice and 'X' on the partner selects 'X', and both empty selects 'S'.
            qryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
            qryBuilder.AppendFormat(" ON {0} = " + qryBuilder.IFNULL + "( " + qryBuilder.IFNULL + "( NULLIF( {1}, '' ), NULLIF( {2}, '' )), {3} )"
            , SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code")
            , SqlCommandHelper.EscapeTableColumnName("OINV", "U_TORDENIA_PLTY")
            , SqlCommandHelper.EscapeTableColumnName("OCRD", "U_TORDENIA_PLTY")
            , qryBuilder.AsString("S"));             
            // This is an inner join, so a line is returned only if its invoice has at least one
            // INV12 row.
            qryBuilder.Append(" \r\n INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("INV12"));  // INV12
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "DocEntry");  // INV1.DocEntry
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "INV12", "DocEntry");  //INV12.DocEntry
            // CRD1 is matched on the line's ship-to code with address type 'S'. Because it is a
            // LEFT JOIN, lines with no matching address are still returned.
            qryBuilder.Append(" LEFT JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("CRD1"));  // CRD1
            qryBuilder.Append(" ON ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "CardCode")); 
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("OINV", "CardCode"));
            qryBuilder.Append(" AND ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "Address"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("INV1", "ShipToCode"));
            qryBuilder.Append(" AND ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "AdresType"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("S", dbTool.CultureInfo));
            // OSHP is matched on the line's transport code, also as a LEFT JOIN, so lines with no
            // transport code are kept.
            qryBuilder.Append("\r\n LEFT JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("OSHP"));  // OSHP
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OSHP", "TrnspCode");  // OSHP.TrnspCode
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "TrnsCode");  //INV1.TrnsCode
            // InvntItem and U_TORDENIA_NIOP have no table prefix, so the database resolves them
            // from whichever joined table has that column. A line passes if the item is an
            // inventory item, or if U_TORDENIA_NIOP is 'Y' and the line's TreeType is N or I.
            qryBuilder.Append("\r\n WHERE ( ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("InvntItem"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(qryBuilder.AsString("Y"));
            qryBuilder.Append(" OR ( ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_NIOP"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(qryBuilder.AsString("Y"));
            qryBuilder.Append(" AND ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("INV1", "TreeType"));
            qryBuilder.Append(" IN ( ");
            qryBuilder.Append(qryBuilder.AsString("N"));
            qryBuilder.Append(", ");
            qryBuilder.Append(qryBuilder.AsString("I"));
            qryBuilder.Append(" ) ");
            qryBuilder.Append(" )) ");
            // A null or empty warehouse code adds no warehouse filter.
            if (!string.IsNullOrEmpty(sboWarehouseCode))
            {
                qryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "WhsCode"); // INV1.WhsCode
                qryBuilder.Append(" = ");
                qryBuilder.Append(qryBuilder.AsString(sboWarehouseCode));
            }
            // Lines whose quantity expression, built by the helper over the same BATCH alias, is
            // zero or less are dropped.
            qryBuilder.Append("  AND ( ");
            GetQuantityPartForTordeniaSalesInvoiceLinesWithNotLockedQuantityView(qryBuilder, "BATCH");
            qryBuilder.Append(" ) > 0  ");
            // Both the line status and the document's inventory status must be 'O'.
            qryBuilder.Append("AND ( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "LineStatus");  // INV1.LineStatus
            qryBuilder.Append(" = ");
            qryBuilder.Append(qryBuilder.AsString('O'));
            qryBuilder.Append(" ) AND ( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "InvntSttus");  // OINV.InvntSttus
            qryBuilder.Append(" = ");
            qryBuilder.Append(qryBuilder.AsString('O'));
            qryBuilder.Append(" ) AND ( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "DocEntry");  // OINV.DocEntry
            qryBuilder.Append(" IN ("); // sales invoice document entries
            // The delimiter starts empty and becomes ", " after the first entry, so there is no
            // leading comma. Entries 5 and 9 give "IN (5, 9 )".
            string delimSIdocEntry = "";
            foreach (int invDocEntry in salesInvoiceDocEntries)
            {
                qryBuilder.Append(delimSIdocEntry);
                qryBuilder.Append(invDocEntry);
                delimSIdocEntry = ", ";
            }
            qryBuilder.Append(" ) ) ");
            // Only entries whose DocType is SalesInvoice are used, and other entries are skipped.
            // Normally the group limits the result to the listed lines; with either getMissing
            // flag it is negated with NOT and excludes them instead. Example: entries (12,0) and
            // (12,3) give "( (INV1.DocEntry = 12 AND INV1.LineNum = 0) OR (INV1.DocEntry = 12 AND
            // INV1.LineNum = 3))".
            if (lineNumbers.Count > 0) //zoznam orderlines
            {
                qryBuilder.AppendFormat(" AND {0} (", getMissingLinesForNonPartialDelivery || getMissingLinesForSalesBoms ? "NOT" : "");
                bool firstLine = true;
                for (int nIndex = 0; nIndex < lineNumbers.Count; nIndex++)
                {
                    if (lineNumbers[nIndex].DocType == SboObjectTypes.SalesInvoice)
                    {
                        if (!firstLine) qryBuilder.Append(" OR ");
                        qryBuilder.Append("( ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "DocEntry");
                        qryBuilder.Append(" = ");
                        qryBuilder.Append(lineNumbers[nIndex].DocEntry);
                        qryBuilder.Append(" AND ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "LineNum");
                        qryBuilder.Append(" = ");
                        qryBuilder.Append(lineNumbers[nIndex].LineNum);
                        qryBuilder.Append(")");
                        firstLine = false;
                    }
                }
                // If no entry was a sales invoice, the group becomes "1 = 0", which is false. The
                // plain form then returns no rows, and the NOT form places no limit.
                if (firstLine) qryBuilder.Append("1 = 0");
                qryBuilder.Append(")");
            }
            // These getMissing filters only narrow the result and can both apply at once. With the
            // NOT group above, they return unlisted lines of invoices whose PartSupply is 'N'.
            if (getMissingLinesForNonPartialDelivery) //filter OINV.PartSupply = N
            {
                qryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "PartSupply"); // OINV.PartSupply
                qryBuilder.Append(" = ");
                qryBuilder.Append(qryBuilder.AsOwnType("N"));
            }
            // Combined with the NOT group, this returns only TreeType 'I' lines that were not in
            // lineNumbers.
            if (getMissingLinesForSalesBoms) // filter components only
            {
                qryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "TreeType"); // INV1.TreeType
                qryBuilder.Append(" = ");
                qryBuilder.Append(qryBuilder.AsOwnType("I"));
            }
            // Each ordering case starts with CardCode, ShipToDesc, TrnsCode and U_TORDENIA_PLTY.
            // Each ends with OINV.DocEntry, U_TORDENIA_SPNR descending, the batch number
            // descending and LineNum. The cases differ only in the columns placed between these
            // two groups.
            if (includeOrderBy)
            {
                qryBuilder.Append("\r\n ORDER BY ");
                switch (baseDocumentOrderBy)
                {
                    // This case inserts the item's U_TORDENIA_PITY and U_TORDENIA_PTY2 and the
                    // document due date before DocEntry.
                    case BaseDocumentOrderBy.DocDueDate:
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "CardCode");  // OINV.CardCode
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "ShipToDesc");  // INV1.ShipToDesc
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "TrnsCode");  //INV1.TrnsCode
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "U_TORDENIA_PLTY");  // OINV.U_TORDENIA_PLTY
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY");  // TORDENIA_OITM_MANAGED_BY_TORDENIA.U_TORDENIA_PITY
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2");  // TORDENIA_OITM_MANAGED_BY_TORDENIA.U_TORDENIA_PTY2
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "DocDueDate");  //OINV.DocDueDate
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "DocEntry");  //OINV.DocEntry
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "U_TORDENIA_SPNR");  // INV1.U_TORDENIA_SPNR
                        qryBuilder.Append(" DESC ,");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "BATCH", "DistNumber");  // BATCH.DistNumber
                        qryBuilder.Append(" DESC ,");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "LineNum");  //INV1.LineNum
                        break;
                    // This case adds nothing between the groups, so lines go straight from the
                    // common prefix to DocEntry.
                    case BaseDocumentOrderBy.DocEntry:
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "CardCode");  // OINV.CardCode
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "ShipToDesc");  // INV1.ShipToDesc
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "TrnsCode");  //INV1.TrnsCode
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "U_TORDENIA_PLTY");  // OINV.U_TORDENIA_PLTY
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "DocEntry");  //OINV.DocEntry
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "U_TORDENIA_SPNR");  // INV1.U_TORDENIA_SPNR
                        qryBuilder.Append(" DESC ,");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "BATCH", "DistNumber");  // BATCH.DistNumber
                        qryBuilder.Append(" DESC ,");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "LineNum");  //INV1.LineNum
                        break;
                    // This case inserts the line ship date before DocEntry, so lines are ordered
                    // by delivery date within each partner, address, transport code and
                    // @TORDENIA_PLTY code.
                    case BaseDocumentOrderBy.LineDeliveryDate_DocEntry:
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "CardCode");  // OINV.CardCode
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "ShipToDesc");  // INV1.ShipToDesc
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "TrnsCode");  //INV1.TrnsCode
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "U_TORDENIA_PLTY");  // OINV.U_TORDENIA_PLTY
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "ShipDate");  //INV1.ShipDate
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "DocEntry");  //OINV.DocEntry
                        qryBuilder.Append(", ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "U_TORDENIA_SPNR");  // INV1.U_TORDENIA_SPNR
                        qryBuilder.Append(" DESC ,");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "BATCH", "DistNumber");  // BATCH.DistNumber
                        qryBuilder.Append(" DESC ,");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "LineNum");  //INV1.LineNum
                        break;
                    default:
                        break;
                }
            }
            // The global lock comes after ORDER BY and is added only when both flags are set; the
            // non-short-circuit & gives the same result as && for these booleans. The lock is
            // keyed on TORDENIA_DOLL.DocEntry.
            if (updateLock & includeOrderBy)
            {
                qryBuilder.Append(qryBuilder.GlobalUpdateLock(new[] { qryBuilder.AsIdentifier("TORDENIA_DOLL", "DocEntry") }));  // TORDENIA_DOLL.DocEntry
            }
        }
        
        
        /// <summary>
        /// Returns "SELECT *" over viewName with an optional WHERE built from the parameters and an
        /// optional ORDER BY. Conditions go into a separate builder first, so WHERE is written only
        /// when at least one condition exists.
        /// </summary>
        public static string GetPicklistProposalManagerQuery(string orderBy, string viewName, PicklistProposalManagerParams queryParams, DbTool dbTool)
        {
            DbQueryBuilder qry = dbTool.GetQueryBuilder(false);
            qry.Append("SELECT * ");
            qry.Append("\r\n FROM ");
            qry.Append(SqlCommandHelper.EscapeTableName(viewName));
            // The counter only decides whether a condition needs a leading AND. It is incremented
            // before each check, and twice in the customer block, which does no harm because any
            // value over 1 means a condition is already present.
            int nWhereConditions = 0;
            DbQueryBuilder wherePart = dbTool.GetQueryBuilder(false);
            // With both bounds the item filter is an inclusive range; with only From it is an
            // exact match. A To bound without From is ignored. As the first possible condition, it
            // never needs AND.
            if (!string.IsNullOrEmpty(queryParams.ItemCodeFrom))
            {
                if (!string.IsNullOrEmpty(queryParams.ItemCodeTo))
                {
                    SqlCommandHelper.AddTableColumnName(wherePart, viewName, "ItemCode");  // OITM.ItemCode
                    wherePart.Append(" >= ");
                    wherePart.Append(wherePart.AsString(queryParams.ItemCodeFrom));
                    wherePart.Append(" AND ");
                    SqlCommandHelper.AddTableColumnName(wherePart, viewName, "ItemCode");  // OITM.ItemCode
                    wherePart.Append(" <= ");
                    wherePart.Append(wherePart.AsString(queryParams.ItemCodeTo));
                    nWhereConditions++;
                }
                else
                {
                    SqlCommandHelper.AddTableColumnName(wherePart, viewName, "ItemCode");  // OITM.ItemCode
                    wherePart.Append(" = ");
                    wherePart.Append(wherePart.AsString(queryParams.ItemCodeFrom));
                    nWhereConditions++;
                }
            }
            // Customer bounds follow the same rules as item bounds. Example with no item filter
            // and customers C1 to C9: the pre-increment gives 1, so no AND; the counter then
            // becomes 2, so a following item-group condition sees 3 and gets AND.
            if (!string.IsNullOrEmpty(queryParams.CustomerFrom))
            {
                if (!string.IsNullOrEmpty(queryParams.CustomerTo))
                {
                    if (++nWhereConditions > 1) wherePart.Append(" AND ");
                    SqlCommandHelper.AddTableColumnName(wherePart, viewName, "CardCode");  // OCRD.CardCode
                    wherePart.Append(" >= ");
                    wherePart.Append(qry.AsString(queryParams.CustomerFrom));
                    wherePart.Append(" AND ");
                    SqlCommandHelper.AddTableColumnName(wherePart, viewName, "CardCode");  // OCRD.CardCode
                    wherePart.Append(" <= ");
                    wherePart.Append(qry.AsString(queryParams.CustomerTo));
                    nWhereConditions++;
                }
                else
                {
                    if (++nWhereConditions > 1) wherePart.Append(" AND ");
                    SqlCommandHelper.AddTableColumnName(wherePart, viewName, "CardCode");  // OCRD.CardCode
                    wherePart.Append(" = ");
                    wherePart.Append(qry.AsString(queryParams.CustomerFrom));
                    nWhereConditions++;
                }
            }
            // A null or empty group list adds no condition; otherwise AsOwnType renders the list
            // inside IN ( ).
            if (queryParams.ItemGroups != null && queryParams.ItemGroups.Count > 0)
            {
                if (++nWhereConditions > 1) wherePart.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(wherePart, viewName, "ItmsGrpCod");  // OITM.ItmsGrpCod
                wherePart.AppendFormat(" IN ( {0} )", wherePart.AsOwnType(queryParams.ItemGroups));
            }
            // A null or empty warehouse adds no condition.
            if (!string.IsNullOrEmpty(queryParams.SboWarehouse))
            {
                if (++nWhereConditions > 1) wherePart.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(wherePart, viewName, "WhsCode"); // INV1.WhsCode
                wherePart.AppendFormat(" = {0} ", wherePart.AsOwnType(queryParams.SboWarehouse));
            }
            // DueDateTo is an inclusive upper bound. For the Sales document type it is compared
            // with the view's line ship date column, otherwise with its document due date, so the
            // view must expose the column its type needs.
            if (queryParams.DueDateTo != null)
            {
                if (++nWhereConditions > 1) wherePart.Append(" AND ");
                if (queryParams.DocumentType == Generators.PicklistProposalManagerController.PicklistProposalManagerOptions.Sales)
                {
                    SqlCommandHelper.AddTableColumnName(wherePart, viewName, "DocLineShipDate");  // ORDR.DocLineShipDate
                }
                else
                {
                    SqlCommandHelper.AddTableColumnName(wherePart, viewName, "DocDueDate");  // OINV.DocDueDate, ORDR.DocDueDate
                }
                wherePart.Append(" <= ");
                wherePart.Append(wherePart.AsOwnType(queryParams.DueDateTo.Value));
            }
            // The length of the where builder decides whether WHERE is written, not the counter.
            if (wherePart.Length > 0)
            {
                qry.Append("\r\n WHERE ");
                qry.Append(wherePart);
            }
            // orderBy is inserted verbatim, so callers pass ready SQL column text that fits this
            // view.
            if (!string.IsNullOrEmpty(orderBy))
            {
                qry.Append("\r\n ORDER BY ");
                qry.Append(orderBy);
            }
            // Only the text is returned; the caller runs the query.
            return qry.ToString();
        }
    }
}
