/*
 * Builds SQL text for sales order data on a shared query builder. One method appends a SELECT of
 * open sales order lines (RDR1) to a caller's DbQueryBuilder. It joins the order header, item,
 * business partner, ship-to address, batch allocation, the TORDENIA_DOLL lock table, pallet type
 * and shipping type. The other method returns a new builder that selects and update-locks
 * TORDENIA_DOLL rows. The first method can run several times on one builder: each later call opens
 * a UNION part and drops the statement-wide lock, which only the first select carries. Document
 * entries and line numbers go into the SQL as integer literals; strings pass through the builder's
 * quoting helpers.
 */
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using System.Collections.ObjectModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fensanix.Sbo.Logex.Shared;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        #region Inbound SboCommands

        #region Query Values

        /// <summary>
        /// Appends one complete SELECT, from FROM through ORDER BY, to qryBuilder. The column list
        /// comes from GetSelectPartForTordeniaSalesDocLinesWithNotLockedQuantityView and uses the
        /// BATCH alias, which the batch join further down must define. lineNumbers must not be
        /// null, because its Count is read without a check. With either getMissing flag set, the
        /// listed lines are excluded rather than included.
        /// </summary>
        internal static void GetQueryGetSelectedSalesOrderLinesForSalesOrderDocEntries(
        DbQueryBuilder qryBuilder,
        Collection<int> salesOrderDocEntries,
        List<DocumentLineRef> lineNumbers,
        BaseDocumentOrderBy baseDocumentOrderBy, string sboWarehouseCode,
        bool updateLock,
        bool getMissingLinesForNonPartialDelivery,
        bool getMissingLinesForSalesBoms,
        DbTool dbTool)
        {
            bool useGlobalUpdateLock = updateLock;
            // A non-empty builder already holds an earlier select, so this part is joined with
            // UNION. The lock clause that goes after ORDER BY is then suppressed, because it may
            // appear only once at the end of the whole statement.
            if (qryBuilder.Length > 0) {
                qryBuilder = qryBuilder.Union;
                useGlobalUpdateLock = false;
            }
            GetSelectPartForTordeniaSalesDocLinesWithNotLockedQuantityView(qryBuilder, SboObjectTypes.SalesOrder, "BATCH");
            // The RDR1 hint checks updateLock, not useGlobalUpdateLock, so the table-level lock
            // hint is written in UNION parts as well.
            qryBuilder
                .Append($"\r\n FROM {SqlCommandHelper.EscapeTableName("RDR1")}{(updateLock ? qryBuilder.TableUpdateLock : "")}")
                .Append($"\r\n INNER JOIN {SqlCommandHelper.EscapeTableName("ORDR")} ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "DocEntry");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "ORDR", "DocEntry");
            // The inner join keeps only lines whose item is listed in
            // TORDENIA_OITM_MANAGED_BY_TORDENIA; that table is read without locks.
            qryBuilder.Append($"\r\n INNER JOIN {SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA")}{qryBuilder.WITH_NOLOCK} ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "ItemCode");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            // The frozen-item helper is called right after this join's ON condition, with AND as
            // the connector, so whatever it adds becomes part of the ON clause and not the WHERE
            // clause.
            GetFrozenItemFilterSQLWherePart(qryBuilder, "AND");
            qryBuilder.Append($"\r\n INNER JOIN {SqlCommandHelper.EscapeTableName("OCRD")} ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "ORDR", "CardCode");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OCRD", "CardCode");
            // RDR12 is an inner join on DocEntry alone, so an order without an RDR12 row
            // contributes no lines.
            qryBuilder.Append($" \r\n INNER JOIN {SqlCommandHelper.EscapeTableName("RDR12")} ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "DocEntry");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR12", "DocEntry");
            // The ship-to address is a left join: a line whose ShipToCode has no matching CRD1 row
            // of address type S is still returned, with null address columns. The batch allocation
            // part follows, and the ON conditions appended after it tie the BATCH alias to the
            // line's DocEntry, LineNum and ObjType.
            qryBuilder
                .Append(" LEFT JOIN ").Append(SqlCommandHelper.EscapeTableName("CRD1"))
                .Append(" ON ").Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "CardCode")).Append(" = ").Append(SqlCommandHelper.EscapeTableColumnName("ORDR", "CardCode"))
                .Append(" AND ").Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "Address")).Append(" = ")
                .Append(SqlCommandHelper.EscapeTableColumnName("RDR1", "ShipToCode"))
                .Append(" AND ").Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "AdresType")).Append(" = ")
                .Append(SqlCommandHelper.FormatAndEscapeColumnValue("S", dbTool.CultureInfo))
                .Append(GetAllocatedBatchJoinSelectPart("BATCH", null, null, "RDR1", dbTool.CultureInfo))
                .AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocatEnt"), SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"))
                .AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocateLn"), SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"))
                .AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocateTp"), SqlCommandHelper.EscapeTableColumnName("RDR1", "ObjType"))
                .Append($"\r\n LEFT JOIN {SqlCommandHelper.EscapeTableName("TORDENIA_DOLL")}");
            // Only the TORDENIA_DOLL join gets the table lock hint here. This still happens in a UNION
            // part, where the global lock is off.
            if (updateLock)
            {
                qryBuilder.Append(qryBuilder.TableUpdateLock);
            }
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "DocEntry");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "DocEntry");
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "LineNum");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "LineNum");
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "ObjType");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "ORDR", "ObjType");
            // NO_AS stays on until RESET_NO_AS and covers only the TORDENIA_DOLL and @TORDENIA_PLTY join
            // conditions in between.
            qryBuilder.Flags(QBF.NO_AS);
            // This matches a lock row to the batch on this result row. Lock row BatchNum null
            // gives IFNULL(DistNumber,'') = IFNULL(DistNumber,''), which is always true, so an
            // unbatched lock matches any batch. BatchNum 'B1' with DistNumber 'B1' matches; with
            // 'B2' it does not, and the TORDENIA_DOLL columns are null for that row.
            qryBuilder.Append(" AND IFNULL(");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "BatchNum");
            qryBuilder.Append(" , IFNULL(");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "BATCH", "DistNumber");
            qryBuilder.Append(",'') ) = IFNULL( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "BATCH", "DistNumber");
            qryBuilder.Append(",'') ");
            // The pallet type code is the first non-empty value of the order's U_TORDENIA_PLTY,
            // then the partner's, then 'S'. NULLIF turns '' into null so an empty field falls
            // through. For example, order '' and partner 'X' give 'X'; both empty give 'S'.
            qryBuilder
                .AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"))
                .AppendFormat(" ON {0} = IFNULL( IFNULL( NULLIF( {1}, '' ), NULLIF( {2}, '' )), {3} )", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"), SqlCommandHelper.EscapeTableColumnName("ORDR", "U_TORDENIA_PLTY"), SqlCommandHelper.EscapeTableColumnName("OCRD", "U_TORDENIA_PLTY"), qryBuilder.AsString("S"));
            qryBuilder.Flags(QBF.RESET_NO_AS);
            qryBuilder.Append($"\r\n LEFT JOIN {SqlCommandHelper.EscapeTableName("OSHP")}")
                .Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OSHP", "TrnspCode");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "TrnsCode");
            // Inventory items are always kept. Non-inventory items are kept only when flagged
            // U_TORDENIA_NIOP and their tree type is N or I, so a sales BOM parent line is never kept
            // through this branch.
            qryBuilder
                .Append("\r\n WHERE ( ").Append(SqlCommandHelper.EscapeColumnName("InvntItem")).Append(" = ").Append(qryBuilder.AsString("Y"))
                .Append(" OR ( ").Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_NIOP")).Append(" = ").Append(qryBuilder.AsString("Y"))
                .Append(" AND ").Append(SqlCommandHelper.EscapeTableColumnName("RDR1", "TreeType")).Append(" IN ( ").Append(qryBuilder.AsString("N")).Append(", ").Append(qryBuilder.AsString("I")).Append(" ) ")
                .Append(" )) ");

            // A null or empty warehouse code leaves the warehouse unrestricted; otherwise only
            // lines of that warehouse are kept.
            if (!string.IsNullOrEmpty(sboWarehouseCode))
            {
                qryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "WhsCode");
                qryBuilder.Append(" = ").Append(qryBuilder.AsString(sboWarehouseCode));
            }
            qryBuilder.Append("  AND ( ");
            // Lines whose quantity expression from this helper is not above zero are dropped.
            GetQuantityPartForTordeniaSalesOrderLinesWithNotLockedQuantityView(qryBuilder, "BATCH");

            qryBuilder.Append(" ) > 0  AND ( ");
            // The line and its order header must both be open ('O').
            SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "LineStatus");
            qryBuilder.Append(" = ").Append(qryBuilder.AsString('O'))
                .Append(" ) AND ( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "ORDR", "DocStatus");
            qryBuilder.Append(" = ").Append(qryBuilder.AsString('O'))
                .Append(" ) AND ( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "ORDR", "DocEntry");
            // Document entries are written as a plain IN list, e.g. {12, 15} gives "IN (12, 15 )
            // )". The last parenthesis closes the group opened with "AND (".
            if (salesOrderDocEntries != null && salesOrderDocEntries.Count > 0)
            {
                qryBuilder.Append(" IN (");
                string separator = "";

                foreach (int de in salesOrderDocEntries)
                {
                    qryBuilder.Append(separator);
                    qryBuilder.Append(de);
                    separator = ", ";
                }

                qryBuilder.Append(" ) ) ");
            }
            else
            {
                // With no document entries, the group becomes "DocEntry = -1", so no order is
                // selected instead of every open order.
                qryBuilder.Eq.Append(" -1 ) ");
            }

            // Only references whose DocType is SalesOrder contribute; other types are skipped. For
            // example, refs (10,0) and (10,1) as orders and (5,2) as an invoice give "AND (
            // (DocEntry = 10 AND LineNum = 0) OR (DocEntry = 10 AND LineNum = 1))".
            if (lineNumbers.Count > 0)
            {
                qryBuilder.AppendFormat(" AND {0} (", getMissingLinesForNonPartialDelivery || getMissingLinesForSalesBoms ? "NOT" : "");
                bool firstCondition = true;
                for (int i = 0; i < lineNumbers.Count; i++)
                {
                    if (lineNumbers[i].DocType == SboObjectTypes.SalesOrder)
                    {
                        if (!firstCondition)
                        {
                            qryBuilder.Append(" OR ");
                        }

                        qryBuilder.Append("( ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "DocEntry");
                        qryBuilder.Append(" = ").Append(lineNumbers[i].DocEntry).Append(" AND ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "LineNum");
                        qryBuilder.Append(" = ").Append(lineNumbers[i].LineNum).Append(")");
                        firstCondition = false;
                    }
                }
                // When no reference is a sales order, the group is closed as "1 = 0". This selects
                // nothing in include mode, and everything in NOT mode.
                qryBuilder.Append(firstCondition ? "1 = 0)" : ")");
            }

            // PartSupply 'N' limits the result to orders that do not allow partial delivery.
            // Combined with the NOT list, this returns those orders' other lines.
            if (getMissingLinesForNonPartialDelivery)
            {
                qryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "ORDR", "PartSupply");
                qryBuilder.Append(" = ").Append(qryBuilder.AsOwnType("N"));
            }
            // Limits the result to lines with TreeType 'I'. Combined with the NOT list, this
            // returns such lines that were not already listed.
            if (getMissingLinesForSalesBoms)
            {
                qryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "TreeType");
                qryBuilder.Append(" = ").Append(qryBuilder.AsOwnType("I"));
            }
            // The sort columns are output names from the select part, not table columns. Rows are
            // grouped by customer, ship-to, transport and pick types before the date or document.
            // Pallet and batch numbers are descending, and LineNum comes last.
            qryBuilder.Append(" ORDER BY ");

            switch (baseDocumentOrderBy)
            {
                // This ordering uses PickListTypeOnBusinessPartner, while the other two use
                // PickListType.
                case BaseDocumentOrderBy.DocDueDate:
                    qryBuilder
                        .EscColumnName("CardCode").Comma
                        .EscColumnName("ShipToAddress").Comma
                        .EscColumnName("TrnsCode").Comma
                        .EscColumnName("PickListTypeOnBusinessPartner").Comma
                        .EscColumnName("ItemPickType").Comma
                        .EscColumnName("ItemPickType2").Comma
                        .EscColumnName("DocDueDate").Comma
                        .EscColumnName("DocEntry").Comma
                        .EscColumnName("SupplierPalletNumber").Desc.Comma
                        .EscColumnName("BatchNumber").Desc.Comma
                        .EscColumnName("LineNum");
                    break;
                case BaseDocumentOrderBy.DocEntry:
                    qryBuilder
                        .EscColumnName("CardCode").Comma
                        .EscColumnName("ShipToAddress").Comma
                        .EscColumnName("TrnsCode").Comma
                        .EscColumnName("PickListType").Comma
                        .EscColumnName("ItemPickType").Comma
                        .EscColumnName("ItemPickType2").Comma
                        .EscColumnName("DocEntry").Comma
                        .EscColumnName("SupplierPalletNumber").Desc.Comma
                        .EscColumnName("BatchNumber").Desc.Comma
                        .EscColumnName("LineNum");
                    break;
                // The column order is the same as in DocDueDate, apart from the pick list type
                // column.
                case BaseDocumentOrderBy.LineDeliveryDate_DocEntry:
                    qryBuilder
                        .EscColumnName("CardCode").Comma
                        .EscColumnName("ShipToAddress").Comma
                        .EscColumnName("TrnsCode").Comma
                        .EscColumnName("PickListType").Comma
                        .EscColumnName("ItemPickType").Comma
                        .EscColumnName("ItemPickType2").Comma
                        .EscColumnName("DocDueDate").Comma
                        .EscColumnName("DocEntry").Comma
                        .EscColumnName("SupplierPalletNumber").Desc.Comma
                        .EscColumnName("BatchNumber").Desc.Comma
                        .EscColumnName("LineNum");
                    break;
                default:
                    break;
            }

            // The global lock names the TORDENIA_DOLL locked quantity columns. It is appended after
            // ORDER BY, so it is added only for the first select of the statement.
            if (useGlobalUpdateLock)
            {
                qryBuilder.Append(qryBuilder.GlobalUpdateLock(new[] { qryBuilder.AsIdentifier("TORDENIA_DOLL", "LockedQuantity"), qryBuilder.AsIdentifier("TORDENIA_DOLL", "LockedQuantityUom2") }));
            }
        }

        /// <summary>
        /// Builds a query that selects and locks the TORDENIA_DOLL rows of the given sales orders
        /// (object type 17) and sales invoices (object type 13). A null or empty collection drops
        /// that document type from the filter.
        /// </summary>
        public static DbQueryBuilder CreateForUpdateOfLockForTordeniaDocumentLineLockTable(Collection<int> salesInvoiceDocEntries, Collection<int> salesOrderDocEntries, DbTool dbTool)
        {
            // A null or empty collection counts as no filter for that document type.
            bool salesInvoiceFilter = salesInvoiceDocEntries != null && salesInvoiceDocEntries.Count > 0;
            bool salesOrderFilter = salesOrderDocEntries != null && salesOrderDocEntries.Count > 0;

            // A new builder is used, so this query stays separate from any statement under
            // construction. Its WHERE clause is left open for the filters below.
            var versionQueryBuilder = dbTool.GetQueryBuilder(false);
            versionQueryBuilder = versionQueryBuilder.Select.EscTableColumnName("TORDENIA_DOLL", "LockedQuantity")
                .From.EscTableName("TORDENIA_DOLL").Where;
            if (salesOrderFilter)
            {
                // Entries are written as integer literals, e.g. orders {4, 7} give "(ObjType =
                // <order type> AND DocEntry IN (4, 7))".
                versionQueryBuilder.Append("(").EscTableColumnName("TORDENIA_DOLL", "ObjType").Eq
                    .Append(versionQueryBuilder.AsString(SboObjectTypes.SalesOrder))
                    .And.EscTableColumnName("TORDENIA_DOLL", "DocEntry").In
                    .Append("(");
                string separator = "";
                foreach (int de in salesOrderDocEntries)
                {
                    versionQueryBuilder.Append(separator);
                    versionQueryBuilder.Append(de);
                    separator = ", ";
                }

                versionQueryBuilder.Append("))");
            }
            // OR is inserted only when both groups are present, so a single group never has a
            // dangling connector.
            if (salesOrderFilter && salesInvoiceFilter)
            {
                versionQueryBuilder = versionQueryBuilder.Or;
            }
            if (salesInvoiceFilter)
            {
                versionQueryBuilder.Append("(").EscTableColumnName("TORDENIA_DOLL", "ObjType").Eq
                    .Append(versionQueryBuilder.AsString(SboObjectTypes.SalesInvoice))
                    .And.EscTableColumnName("TORDENIA_DOLL", "DocEntry").In
                    .Append("(");
                string separator = "";
                foreach (int de in salesInvoiceDocEntries)
                {
                    versionQueryBuilder.Append(separator);
                    versionQueryBuilder.Append(de);
                    separator = ", ";
                }

                versionQueryBuilder.Append("))");
            }

            // With both filters absent the WHERE clause would otherwise stay empty. "1 = 0" keeps
            // the SQL valid and selects no rows.
            if (!salesOrderFilter && !salesInvoiceFilter)
            {
                versionQueryBuilder.Append("1 = 0");
            }
            // The lock is taken on the selected TORDENIA_DOLL rows so that the locked quantities cannot
            // change while the caller holds them.
            versionQueryBuilder.Append(versionQueryBuilder.GlobalUpdateLock(new[] { versionQueryBuilder.AsIdentifier("TORDENIA_DOLL", "DocEntry") }));
            // The builder is returned unexecuted; running it is up to the caller.
            return versionQueryBuilder;
        }

        #endregion Query Values

        #endregion Inbound SboCommands
    }
}
