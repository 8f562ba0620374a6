/*
 * Builds SQL text for an SBO database and returns it as strings; none of these methods runs a
 * query. Three methods list open additional-expense rows of base documents by DocEntry lists. Two
 * return a matching SELECT and WHERE fragment for one document type's expense-line table. One
 * reads a document's inventory detail joined to item data, and one finds open picklists of a route
 * line. Values are inlined through SqlCommandHelper.FormatAndEscapeColumnValue with the caller's
 * culture, and identifiers through AddTableColumnName or EscapeTableName, on either a plain
 * StringBuilder or a DbQueryBuilder taken from DbTool.GetQueryBuilder(false).
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns DocEntry, ObjType and LineNum of the open RDR3 rows of the given sales orders
        /// and of the open INV3 rows of the given sales invoices. The two SELECTs are joined by
        /// UNION. A part is emitted only when its collection is non-null and has at least one key.
        /// For example, salesOrders {5, 7} and no invoices give one SELECT with an IN list of the
        /// two formatted keys, followed by the ORDER BY.
        /// </summary>
        public static string GetQueryGetAllAdditionalExpensesForSalesDelivery(Collection<int> salesOrders, Collection<int> salesInvoices, CultureInfo dbCulture)
        {
            // A plain StringBuilder is enough here, since only SqlCommandHelper static calls write
            // to it.
            StringBuilder queryBuilder = new StringBuilder();

            // A null collection and an empty one are treated the same: the order part is left out.
            // An empty IN list would otherwise be emitted, which is not valid SQL.
            if (salesOrders != null && salesOrders.Count > 0)
            {
                queryBuilder.Append("SELECT DISTINCT ");
                // DISTINCT together with these three columns yields one row per document and
                // expense line number.
                SqlCommandHelper.AddTableColumnName(queryBuilder, "ORDR", "DocEntry");
                queryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "ORDR", "ObjType");
                queryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR3", "LineNum");
                queryBuilder.Append(" FROM ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("ORDR"));
                queryBuilder.Append(" INNER JOIN ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("RDR3"));
                queryBuilder.Append(" ON ");
                // The header and expense tables are linked only on DocEntry, so every expense row
                // of a listed order is a candidate.
                SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR3", "DocEntry");
                queryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "ORDR", "DocEntry");
                queryBuilder.Append(" WHERE ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "ORDR", "DocEntry");
                queryBuilder.Append(" IN ( ");

                // The separator starts empty and becomes ", " after the first key. The keys {5, 7}
                // therefore produce "5, 7" with no leading or trailing comma.
                string separator = "";
                foreach (int salesOrderKey in salesOrders)
                {
                    queryBuilder.Append(separator);
                    queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(salesOrderKey, dbCulture));
                    separator = ", ";
                }

                // Only expense rows whose Status equals 'O' are kept.
                queryBuilder.Append(") AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR3", "Status");
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbCulture));

                // UNION, not UNION ALL, so a row produced by both parts appears once. The keyword
                // is written only when the invoice part will follow it.
                if (salesInvoices != null && salesInvoices.Count > 0)
                {
                    queryBuilder.Append(" UNION ");
                }
            }

            // Independent of the order part. When no orders are given, this SELECT stands alone
            // and no UNION precedes it.
            if (salesInvoices != null && salesInvoices.Count > 0)
            {
                queryBuilder.Append("SELECT DISTINCT ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "OINV", "DocEntry");
                queryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "OINV", "ObjType");
                queryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "INV3", "LineNum");
                queryBuilder.Append(" FROM ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("OINV"));
                queryBuilder.Append(" INNER JOIN ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("INV3"));
                queryBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "INV3", "DocEntry");
                queryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "OINV", "DocEntry");
                queryBuilder.Append(" WHERE ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "OINV", "DocEntry");
                queryBuilder.Append(" IN ( ");

                string separator = "";
                // The invoice keys are formatted one by one with the same separator pattern as the
                // order keys.
                foreach (int salesDeliveryKey in salesInvoices)
                {
                    queryBuilder.Append(separator);
                    queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(salesDeliveryKey, dbCulture));
                    separator = ", ";
                }

                queryBuilder.Append(") AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "INV3", "Status");
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbCulture));
            }

            // One ORDER BY closes the whole statement, so it sorts the combined UNION result. It
            // names the unqualified LineNum because a sort after a UNION refers to output column
            // names, and both SELECTs end in a LineNum column.
            queryBuilder.Append(" ORDER BY ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("LineNum"));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Same construction as the sales-delivery query. The sources here are the open RDR3 rows
        /// of the given sales orders and the open DLN3 rows of the given deliveries. Either part is
        /// skipped when its collection is null or empty. Both results are ordered by LineNum.
        /// </summary>
        public static string GetQueryGetAllAdditionalExpensesForSalesInvoice(Collection<int> salesOrders, Collection<int> salesDeliveries, CultureInfo dbCulture)
        {
            StringBuilder queryBuilder = new StringBuilder();

            if (salesOrders != null && salesOrders.Count > 0)
            {
                queryBuilder.Append("SELECT DISTINCT ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "ORDR", "DocEntry");
                queryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "ORDR", "ObjType");
                queryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR3", "LineNum");
                queryBuilder.Append(" FROM ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("ORDR"));
                queryBuilder.Append(" INNER JOIN ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("RDR3"));
                queryBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR3", "DocEntry");
                queryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "ORDR", "DocEntry");
                queryBuilder.Append(" WHERE ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "ORDR", "DocEntry");
                queryBuilder.Append(" IN ( ");

                string separator = "";
                foreach (int salesOrderKey in salesOrders)
                {
                    queryBuilder.Append(separator);
                    queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(salesOrderKey, dbCulture));
                    separator = ", ";
                }

                queryBuilder.Append(") AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR3", "Status");
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbCulture));

                // The UNION keyword is written only when the delivery part is about to be
                // appended.
                if (salesDeliveries != null && salesDeliveries.Count > 0)
                {
                    queryBuilder.Append(" UNION ");
                }
            }

            // The delivery part is built whether or not the order part exists. It joins ODLN to
            // DLN3 on DocEntry and filters on DLN3.Status = 'O'.
            if (salesDeliveries != null && salesDeliveries.Count > 0)
            {
                queryBuilder.Append("SELECT DISTINCT ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "ODLN", "DocEntry");
                queryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "ODLN", "ObjType");
                queryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "DLN3", "LineNum");
                queryBuilder.Append(" FROM ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("ODLN"));
                queryBuilder.Append(" INNER JOIN ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("DLN3"));
                queryBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "DLN3", "DocEntry");
                queryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "ODLN", "DocEntry");
                queryBuilder.Append(" WHERE ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "ODLN", "DocEntry");
                queryBuilder.Append(" IN ( ");

                string separator = "";
                foreach (int purchaseInvoiceKey in salesDeliveries)
                {
                    queryBuilder.Append(separator);
                    queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(purchaseInvoiceKey, dbCulture));
                    separator = ", ";
                }

                queryBuilder.Append(") AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "DLN3", "Status");
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbCulture));

            }

            // Sorts the final result, which may be one SELECT or the union of both, by the LineNum
            // output column.
            queryBuilder.Append(" ORDER BY ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("LineNum"));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Purchase-side counterpart of the sales queries. It returns DocEntry, ObjType and LineNum
        /// of open POR3 rows for the given purchase orders and open PCH3 rows for the given
        /// purchase invoices. The two parts are combined by UNION when both collections have keys,
        /// and the result is sorted by LineNum.
        /// </summary>
        public static string GetQueryGetAllAdditionalExpensesForPurchaseDelivery(Collection<int> purchaseOrders, Collection<int> purchaseInvoices, CultureInfo dbCulture)
        {
            StringBuilder queryBuilder = new StringBuilder();

            if (purchaseOrders != null && purchaseOrders.Count > 0)
            {
                queryBuilder.Append("SELECT DISTINCT ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "OPOR", "DocEntry");
                queryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "OPOR", "ObjType");
                queryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "POR3", "LineNum");
                queryBuilder.Append(" FROM ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("OPOR"));
                queryBuilder.Append(" INNER JOIN ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("POR3"));
                queryBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "POR3", "DocEntry");
                queryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "OPOR", "DocEntry");
                queryBuilder.Append(" WHERE ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "OPOR", "DocEntry");
                queryBuilder.Append(" IN ( ");

                string separator = "";
                foreach (int purchaseOrderKey in purchaseOrders)
                {
                    queryBuilder.Append(separator);
                    queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(purchaseOrderKey, dbCulture));
                    separator = ", ";
                }

                queryBuilder.Append(") AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "POR3", "Status");
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbCulture));

                // Writes UNION only when the invoice SELECT follows. A trailing UNION with nothing
                // after it would be invalid.
                if (purchaseInvoices != null && purchaseInvoices.Count > 0)
                {
                    queryBuilder.Append(" UNION ");
                }
            }

            // A null or empty purchaseInvoices leaves the statement as the order SELECT alone.
            if (purchaseInvoices != null && purchaseInvoices.Count > 0)
            {
                queryBuilder.Append("SELECT DISTINCT ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "OPCH", "DocEntry");
                queryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "OPCH", "ObjType");
                queryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "PCH3", "LineNum");
                queryBuilder.Append(" FROM ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("OPCH"));
                queryBuilder.Append(" INNER JOIN ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("PCH3"));
                queryBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "PCH3", "DocEntry");
                queryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "OPCH", "DocEntry");
                queryBuilder.Append(" WHERE ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "OPCH", "DocEntry");
                queryBuilder.Append(" IN ( ");

                string separator = "";
                foreach (int purchaseInvoiceKey in purchaseInvoices)
                {
                    queryBuilder.Append(separator);
                    queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(purchaseInvoiceKey, dbCulture));
                    separator = ", ";
                }

                queryBuilder.Append(") AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "PCH3", "Status");
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbCulture));
            }

            // Applies to the combined result, as in the sales variants.
            queryBuilder.Append(" ORDER BY ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("LineNum"));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Returns only a SELECT ... FROM fragment with no WHERE clause. It yields GroupNum,
        /// DocEntry, LineNum and ObjType of the expense-line table that matches baseType.
        /// </summary>
        public static string GetSelectForAdditionalExpensesForLine(SboLinkDocumentType baseType, DbTool dbTool)
        {
            // GetQueryBuilder(false) returns the DbQueryBuilder the fragment is written into, and
            // its text is what this method returns.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            // RDR2 is the fallback. Every baseType other than the four tested below, a sales order
            // among them, reads RDR2.
            string sqlLinesTable = "RDR2";
            // The baseType-to-table mapping here must stay identical to the one in
            // GetWhereClauseForAdditionalExpensesForLine, or the two fragments would name
            // different tables.
            if (baseType == SboLinkDocumentType.SalesDeliveryNote)
            {
                sqlLinesTable = "DLN2";
            }
            else if (baseType == SboLinkDocumentType.SalesInvoice)
            {
                sqlLinesTable = "INV2";
            }
            else if (baseType == SboLinkDocumentType.PurchaseInvoice)
            {
                sqlLinesTable = "PCH2";
            }
            else if (baseType == SboLinkDocumentType.PurchaseOrder)
            {
                sqlLinesTable = "POR2";
            }
            // DISTINCT collapses identical rows across the four selected columns.
            queryBuilder.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, sqlLinesTable, "GroupNum");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, sqlLinesTable, "DocEntry");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, sqlLinesTable, "LineNum");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, sqlLinesTable, "ObjType");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName(sqlLinesTable));


            return queryBuilder.ToString();
        }

        /// <summary>
        /// Returns a filter condition without the WHERE keyword. It matches one line (docEntry,
        /// lineNum) of the baseType's expense-line table whose Status is 'O'. For example,
        /// SalesDeliveryNote, 12 and 0 give DLN2.DocEntry = 12 AND DLN2.LineNum = 0 AND DLN2.Status
        /// = 'O', with identifiers and values as formatted by the helpers.
        /// </summary>
        public static string GetWhereClauseForAdditionalExpensesForLine(int docEntry, int lineNum, SboLinkDocumentType baseType, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            // Same fallback and mapping as the SELECT fragment: RDR2 unless baseType is one of the
            // four listed types.
            string sqlLinesTable = "RDR2";
            if (baseType == SboLinkDocumentType.SalesDeliveryNote)
            {
                sqlLinesTable = "DLN2";
            }
            else if (baseType == SboLinkDocumentType.SalesInvoice)
            {
                sqlLinesTable = "INV2";
            }
            else if (baseType == SboLinkDocumentType.PurchaseInvoice)
            {
                sqlLinesTable = "PCH2";
            }
            else if (baseType == SboLinkDocumentType.PurchaseOrder)
            {
                sqlLinesTable = "POR2";
            }
            SqlCommandHelper.AddTableColumnName(queryBuilder, sqlLinesTable, "DocEntry");
            queryBuilder.Append(" = ");
            // Numbers are formatted with the culture taken from dbTool, not a culture passed in by
            // the caller.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbTool.CultureInfo));
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, sqlLinesTable, "LineNum");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(lineNum, dbTool.CultureInfo));
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, sqlLinesTable, "Status");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbTool.CultureInfo));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Reads the inventory detail rows of one document, identified by its DocEntry and its
        /// TransType (objectType). The filter on returnable items is three-way: null adds no
        /// filter, true keeps only returnable items, and false keeps non-returnable items plus
        /// those with U_TORDENIA_LOCA set to 'Y'.
        /// </summary>
        internal static string GetQueryGetInventoryDetail(int key, string objectType, bool? getReturnableItemsItems, CultureInfo cultureDatabase, Foundation.Data.DbClient.DbTool dbTool)
        {
            // A DbQueryBuilder is used here, not a StringBuilder, because the join below appends
            // its WITH_NOLOCK member.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            queryBuilder.Append("SELECT ");
            // Most columns go through GetSelectPartsColumnAndIsColumnNull with an alias equal to
            // the column name. QuantityPerUom, U_TORDENIA_LOCA and InvntryUom are instead added as
            // plain qualified columns.
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BatchNumber", "BatchNumber"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "ItemCode", "ItemCode"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "LogUnitIdentKey", "LogUnitIdentKey"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "QualityStatusCode", "QualityStatusCode"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "Quantity", "Quantity"));
            queryBuilder.Append(", ");
            // QuantityPerUom is selected as a bare column without the null-check select part used
            // for its neighbours.
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVD", "QuantityPerUom");
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "StorLocCode", "StorLocCode"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "BaseEntry", "BaseEntry"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "BaseLine", "BaseLine"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "BaseType", "BaseType"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "ItemName", "ItemName"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "Uom", "Uom"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "Uom2", "Uom2"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "QuantityUom2", "QuantityUom2"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "ItemTransactionalInfoKey", "ItemTransactionalInfoKey"));
            queryBuilder.Append(", ");
            // U_TORDENIA_LOCA is read back here and also tested in the returnable filter at the
            // end of the query.
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_LOCA");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom");
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "TransType", "TransType"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "DocEntry", "DocEntry"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "DocLineNum", "DocLineNum"));
            queryBuilder.Append(", ");
            // LogisticCarrierCode comes from TORDENIA_LUID, which is left joined, so it is null
            // when the row has no logistic unit match.
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LUID", "LogisticCarrierCode", "LogisticCarrierCode"));

            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
            // Inner join: inventory detail rows whose item has no row in TORDENIA_OITM_MANAGED_BY_TORDENIA
            // are never returned.
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // The no-lock hint is appended only after this joined table. The other tables in the
            // statement get no hint.
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVD", "ItemCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");

            // Left join so rows without item transactional info are still returned; the TORDENIA_ITRI
            // columns are then null, which the IsColumnNull select parts report.
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            queryBuilder.Append(" ON ");

            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVD", "ItemTransactionalInfoKey");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ITRI", "InternalKey");

            // A second left join, so rows whose LogUnitIdentKey has no TORDENIA_LUID match are
            // kept.
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            queryBuilder.Append(" ON ");

            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVD", "LogUnitIdentKey");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LUID", "InternalKey");


            // Both DocEntry and TransType must match. A DocEntry alone could match rows of another
            // document type.
            queryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVD", "DocEntry");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(key, cultureDatabase));
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVD", "TransType");
            queryBuilder.Append(" = ");
            // objectType is formatted as a string value, unlike the integer key.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(objectType, cultureDatabase));

            // Null means no restriction on U_TORDENIA_RETR at all, so the result then covers both
            // returnable and non-returnable items.
            if (getReturnableItemsItems != null)
            {
                // The parentheses keep the optional OR branch inside this one condition. Because
                // AND binds tighter than OR, the false case would otherwise return non-restricted
                // rows of any document.
                queryBuilder.Append(" AND (");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_RETR");
                queryBuilder.Append(" = ");
                // The cast cannot fail at this point, since null was excluded by the check above.
                if ((bool)getReturnableItemsItems)
                {
                    queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));
                }
                else
                {
                    // The false case yields ( U_TORDENIA_RETR = 'N' OR U_TORDENIA_LOCA = 'Y' ). An
                    // item flagged returnable is thus still returned when its LOCA flag is 'Y'.
                    queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("N", cultureDatabase));
                    queryBuilder.Append(" OR ");
                    SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_LOCA");
                    queryBuilder.Append(" = ");
                    queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));
                }

                queryBuilder.Append(" )");
            }

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Returns the DocEntry of each open TORDENIA_PLHE row linked to a route line. The path
        /// runs from TORDENIA_PLPH through TORDENIA_PLPL to TORDENIA_PLHE. The route is matched by
        /// routeDocEntry, and also by line number when routeLineNum has a value.
        /// </summary>
        internal static string GetQueryGetOpenPicklistOfRouteLine(int routeDocEntry, int? routeLineNum, CultureInfo cultureDatabase)
        {
            StringBuilder queryBuilder = new StringBuilder();
            queryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLHE", "DocEntry");
            // PLPH is joined to PLPL on equal DocEntry, and PLHE is then joined through its
            // PickListProposalEntry column to PLPL.DocEntry.
            queryBuilder.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
            queryBuilder.AppendFormat(" INNER JOIN {0} ON", SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPH", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "DocEntry");
            queryBuilder.AppendFormat(" INNER JOIN {0} ON ", SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLHE", "PickListProposalEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "DocEntry");

            queryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPH", "RouteLineDocEntry");
            // The value is followed by a space, so the optional AND clause that may come next
            // stays separated.
            queryBuilder.AppendFormat(" = {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(routeDocEntry, cultureDatabase));

            // When routeLineNum is null, no line filter is added, so picklists of every line of
            // the route document match.
            if (routeLineNum.HasValue)
            {
                queryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPH", "RouteLineLineNum");
                queryBuilder.AppendFormat(" = {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(routeLineNum.Value, cultureDatabase));
            }

            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLHE", "DocStatus");
            queryBuilder.Append(" = ");
            // The status is passed as the char 'O' here, while the other methods in this class
            // pass the string "O".
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue('O', cultureDatabase));

            return queryBuilder.ToString();
        }
    }
}
