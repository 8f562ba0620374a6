/*
 * Builds SQL statements as plain strings. They cover container, document line, barcode,
 * unit-of-measure, text line and sales shipping lookups, plus one insert of returnable item lines.
 * Each public method is stateless and independent: it escapes table and column names and formats
 * literal values with the database culture through SqlCommandHelper, then returns the finished
 * text. The sales shipping lines query is the exception and is assembled with the fluent
 * DbQueryBuilder. GetBaseLinesCondition turns a map of base entries to line numbers into one OR
 * condition and is shared by both container queries. GetQueryGetTextLines builds each UNION ALL
 * branch of the text line query.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// Queries the document, container, packaging type and sales shipping providers call: the
    /// callers take the text and run it as it is, reading the columns named here.
    /// </summary>
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns, in the column DocEntry, the other open containers of the given type that hold a
        /// line based on one of the given base lines (base entry to its base line numbers).
        /// </summary>
        public static string GetQueryGetContainersWithSameBaseEntry(int? containerDocEntry, TordeniaDictionary<int, Collection<int>> listOfBaseEntries, string containerType, CultureInfo cultureDatabase)
        {
            StringBuilder query = new StringBuilder();
            // DISTINCT is needed because one container can hold several lines that match the base
            // line condition; without it that container's DocEntry would come back once per
            // matching line.
            query.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_COHE", "DocEntry", "DocEntry");
            query.AppendFormat(" FROM {0} INNER JOIN {1} ON {2} = {3}", SqlCommandHelper.EscapeTableName("TORDENIA_COHE"), SqlCommandHelper.EscapeTableName("TORDENIA_COLI"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "DocEntry"));
            // The container type value is escaped and formatted with the database culture, not
            // concatenated raw, so a type code containing quotes still yields a valid literal.
            query.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "ContainerType"),
                SqlCommandHelper.FormatAndEscapeColumnValue(containerType, cultureDatabase));
            query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "DocStatus"),
                SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureDatabase));
            // With no container given, nothing is excluded and every open container of the type is
            // returned. When the caller passes the container being edited, that container is left
            // out so it does not report a clash with itself.
            if (containerDocEntry.HasValue)
            {
                query.AppendFormat(" AND {0} <> {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "DocEntry"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(containerDocEntry.Value, cultureDatabase));
            }
            query.Append(" AND ");
            // The base line condition is appended last after an AND. If no base entry has any
            // line, GetBaseLinesCondition returns 1 = 0 and the query returns no rows instead of
            // failing on an empty IN list.
            query.Append(GetBaseLinesCondition("TORDENIA_COLI", "BaseEntry", "BaseLine", listOfBaseEntries, cultureDatabase));
            return query.ToString();
        }

        /// <summary>
        /// Returns, per given base line of the document (DocEntry, LineNum, ObjType, NumPerMsr), in
        /// OpenQty the open quantity of the line less what the other open containers already hold
        /// of it.
        /// </summary>
        public static string GetOpenQuantityPurchaseSalesContainers(int? containerDocEntry, TordeniaDictionary<int, Collection<int>> listOfBaseEntries, string documentTableName, string documentLineTableName, string documentObjectType, DbTool dbTool)
        {
            CultureInfo cultureDatabase = dbTool.CultureInfo;
            // IFNULL comes from the query builder of this DbTool so that the null-replacement
            // function is spelled the way that database expects.
            string ifNull = dbTool.GetQueryBuilder(false).IFNULL;
            // Used as the alias of the grouped derived table below and again in the outer select
            // and join, so all references to it share one spelling.
            const string containerQuantities = "TORDENIA_COQT";

            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, documentLineTableName, "DocEntry", "DocEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, documentLineTableName, "LineNum", "LineNum");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, documentLineTableName, "ObjType", "ObjType");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, documentLineTableName, "NumPerMsr", "NumPerMsr");
            // Open quantity less what other containers hold. Example: a line with OpenQty 10 whose
            // base line is in two other open containers with 3 and 2 gives 10 - 5 = 5. A line held
            // by no other container has no match in the LEFT JOIN, and IFNULL turns the missing
            // sum into 0, so it keeps all 10.
            query.AppendFormat(", {0} - {1}({2}, 0) AS {3}", SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "OpenQty"), ifNull,
                SqlCommandHelper.EscapeTableColumnName(containerQuantities, "ContainerQuantity"), SqlCommandHelper.EscapeColumnName("OpenQty"));
            // The document header table is joined on DocEntry, although no header column is
            // selected.
            query.AppendFormat(" FROM {0} INNER JOIN {1} ON {2} = {3}", SqlCommandHelper.EscapeTableName(documentLineTableName), SqlCommandHelper.EscapeTableName(documentTableName),
                SqlCommandHelper.EscapeTableColumnName(documentTableName, "DocEntry"), SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "DocEntry"));

            // What the other open containers hold of each base line of this document type.
            query.Append(" LEFT JOIN (SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_COLI", "BaseEntry", "BaseEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_COLI", "BaseLine", "BaseLine");
            query.AppendFormat(", SUM({0}) AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"), SqlCommandHelper.EscapeColumnName("ContainerQuantity"));
            query.AppendFormat(" FROM {0} INNER JOIN {1} ON {2} = {3}", SqlCommandHelper.EscapeTableName("TORDENIA_COLI"), SqlCommandHelper.EscapeTableName("TORDENIA_COHE"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "DocEntry"));
            // Restricting on BaseType keeps container lines that point to a different document
            // type with the same DocEntry and LineNum from being subtracted.
            query.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseType"),
                SqlCommandHelper.FormatAndEscapeColumnValue(documentObjectType, cultureDatabase));
            query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "DocStatus"),
                SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureDatabase));
            // Same exclusion as in the container lookup: the current container's own quantity is
            // not subtracted, so the result is what is still free for it.
            if (containerDocEntry.HasValue)
            {
                query.AppendFormat(" AND {0} <> {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "DocEntry"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(containerDocEntry.Value, cultureDatabase));
            }
            // Grouping by base entry and base line gives at most one row per document line. This
            // keeps the outer LEFT JOIN from duplicating document lines.
            query.AppendFormat(" GROUP BY {0}, {1}) {2}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseLine"), SqlCommandHelper.EscapeTableName(containerQuantities));
            // Matches each document line to its grouped container sum through the base entry and
            // base line, which hold the document's DocEntry and LineNum.
            query.AppendFormat(" ON {0} = {1} AND {2} = {3}", SqlCommandHelper.EscapeTableColumnName(containerQuantities, "BaseEntry"),
                SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "DocEntry"), SqlCommandHelper.EscapeTableColumnName(containerQuantities, "BaseLine"),
                SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "LineNum"));

            query.Append(" WHERE ");
            // Limits the output to the requested base lines. Here the document's own DocEntry and
            // LineNum play the role of base entry and base line.
            query.Append(GetBaseLinesCondition(documentLineTableName, "DocEntry", "LineNum", listOfBaseEntries, cultureDatabase));
            return query.ToString();
        }

        /// <summary>
        /// (entry = e1 AND line IN (l1, ...)) OR ... for the given base lines; no base line matches
        /// nothing.
        /// </summary>
        private static string GetBaseLinesCondition(string tableName, string entryColumn, string lineColumn, TordeniaDictionary<int, Collection<int>> listOfBaseEntries, CultureInfo cultureDatabase)
        {
            // One parenthesised condition is collected per base entry that has lines; they are
            // joined with OR only at the end.
            List<string> conditions = new List<string>();
            foreach (KeyValuePair<int, Collection<int>> baseEntry in listOfBaseEntries)
            {
                // A base entry mapped to null or to no lines adds no condition, because an empty
                // IN list would be invalid SQL. It is skipped instead of raising an error. A null
                // dictionary itself would throw in the foreach above.
                if (baseEntry.Value == null || baseEntry.Value.Count == 0)
                {
                    continue;
                }
                // Example: {5: [0, 2], 7: [1]} yields (entry = 5 AND line IN (0, 2)) and (entry =
                // 7 AND line IN (1)), with names escaped and numbers formatted with the database
                // culture.
                conditions.Add(string.Format("({0} = {1} AND {2} IN ({3}))", SqlCommandHelper.EscapeTableColumnName(tableName, entryColumn),
                    SqlCommandHelper.FormatAndEscapeColumnValue(baseEntry.Key, cultureDatabase), SqlCommandHelper.EscapeTableColumnName(tableName, lineColumn),
                    string.Join(", ", baseEntry.Value.Select(line => SqlCommandHelper.FormatAndEscapeColumnValue(line, cultureDatabase)))));
            }
            // The whole OR chain is wrapped in parentheses so that callers can append it after
            // other AND terms safely. With no usable entries, 1 = 0 is returned, a condition that
            // is always false.
            return conditions.Count > 0 ? "(" + string.Join(" OR ", conditions) + ")" : "1 = 0";
        }

        /// <summary>
        /// Returns the given columns, under their own names, of one sales delivery line; the line's
        /// DocEntry and LineNum are the parameters @1 and @2.
        /// </summary>
        public static string GetQueryGetSalesDeliveryLineColumns(string[] columnNames)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            // Each requested column is selected under its own name. columnNames must hold at least
            // one name, otherwise the select list is empty.
            query.Append(string.Join(", ", columnNames.Select(columnName => SqlCommandHelper.EscapeTableColumnNameWithAlias("DLN1", columnName, columnName))));
            query.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("DLN1"));
            // DocEntry and LineNum are left as placeholders @1 and @2 rather than formatted in, so
            // the caller must bind both parameters before running the text.
            query.AppendFormat(" WHERE {0} = @1", SqlCommandHelper.EscapeTableColumnName("DLN1", "DocEntry"));
            query.AppendFormat(" AND {0} = @2", SqlCommandHelper.EscapeTableColumnName("DLN1", "LineNum"));
            return query.ToString();
        }

        /// <summary>
        /// Returns in OpenQty the open quantity of one invoice line.
        /// </summary>
        public static string GetQuantityOnInvoiceLine(int docEntry, int lineNum, CultureInfo cultureDatabase)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            // Only OpenQty is read. A DocEntry and LineNum pair with no invoice line returns no
            // row rather than zero.
            SqlCommandHelper.AddTableColumnNameWithAs(query, "INV1", "OpenQty", "OpenQty");
            query.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("INV1"));
            query.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureDatabase));
            query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("INV1", "LineNum"), SqlCommandHelper.FormatAndEscapeColumnValue(lineNum, cultureDatabase));
            return query.ToString();
        }

        /// <summary>
        /// Returns ItemCode and PackagingTypeCode of the item packaging types, other than the given
        /// one, that carry the barcode.
        /// </summary>
        public static string GetQueryGetPackagingTypeForBarcode(int internalKey, string barcode, CultureInfo cultureDatabase)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_IPTY", "ItemCode", "ItemCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_IPTY", "PackagingTypeCode", "PackagingTypeCode");
            query.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_IPTY"));
            // Barcode and internal key are formatted through the helper. The barcode is a string
            // and must be escaped before it is embedded.
            query.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_IPTY", "Barcode"), SqlCommandHelper.FormatAndEscapeColumnValue(barcode, cultureDatabase));
            // Excluding the given internal key lets a packaging type keep its own barcode while
            // the query still reports any other packaging type that already uses it.
            query.AppendFormat(" AND {0} <> {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_IPTY", "InternalKey"), SqlCommandHelper.FormatAndEscapeColumnValue(internalKey, cultureDatabase));
            return query.ToString();
        }

        /// <summary>
        /// Returns in ItemCode the items, other than the given one, whose barcode (item master or
        /// barcode list) is the given barcode.
        /// </summary>
        public static string GetQueryGetItemForBarcode(string itemCode, string barcode, CultureInfo cultureDatabase, DbTool dbTool)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "OITM", "ItemCode", "ItemCode");
            query.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("OITM"));
            // First branch: items whose barcode on the item master row equals the given barcode,
            // leaving out the item being checked.
            query.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OITM", "CodeBars"), SqlCommandHelper.FormatAndEscapeColumnValue(barcode, cultureDatabase));
            query.AppendFormat(" AND {0} <> {1}", SqlCommandHelper.EscapeTableColumnName("OITM", "ItemCode"), SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
            // UNION, not UNION ALL, removes duplicates. An item that carries the barcode both on
            // its master row and in the barcode list is therefore returned once.
            query.Append(" UNION SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "OBCD", "ItemCode", "ItemCode");
            query.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("OBCD"));
            // Second branch: the same check against the barcode list, where one item can have
            // several barcodes.
            query.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OBCD", "BcdCode"), SqlCommandHelper.FormatAndEscapeColumnValue(barcode, cultureDatabase));
            query.AppendFormat(" AND {0} <> {1}", SqlCommandHelper.EscapeTableColumnName("OBCD", "ItemCode"), SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
            return query.ToString();
        }

        /// <summary>
        /// Returns only the condition, without the WHERE keyword, for the packaging types of one
        /// item transactional info.
        /// </summary>
        public static string GetWhereClauseGetTransactionalPackagingTypes(int itriKey, CultureInfo cultureDatabase)
        {
            // The column name is not qualified by a table, so the condition fits whichever
            // packaging type table or view the caller queries. Example: itriKey 42 gives the
            // escaped ItriKey = 42.
            return SqlCommandHelper.EscapeColumnName("ItriKey") + " = " + SqlCommandHelper.FormatAndEscapeColumnValue(itriKey, cultureDatabase);
        }

        /// <summary>
        /// Returns only the column list, without ORDER BY, sorting by quantity.
        /// </summary>
        public static string GetOrderByClauseGetTransactionalPackagingTypes(bool orderQuantityDesc)
        {
            // Only the escaped column and direction are returned. For example true yields Quantity
            // DESC, largest quantities first, and the caller supplies the ORDER BY keyword.
            return SqlCommandHelper.EscapeColumnName("Quantity") + (orderQuantityDesc ? " DESC" : " ASC");
        }

        /// <summary>
        /// Returns in BaseQty the quantity in inventory units of one unit of measure of the item's
        /// UoM group.
        /// </summary>
        public static string GetBaseQuantityForUomEntry(int uomEntry, string itemCode, DbTool dbTool)
        {
            CultureInfo cultureDatabase = dbTool.CultureInfo;
            StringBuilder query = new StringBuilder();
            // The ratio of BaseQty to AltQty gives inventory units per unit of the alternative
            // UoM. Example: BaseQty 24 and AltQty 2 give 12.
            query.AppendFormat("SELECT {0} / {1} AS {2}", SqlCommandHelper.EscapeTableColumnName("UGP1", "BaseQty"), SqlCommandHelper.EscapeTableColumnName("UGP1", "AltQty"),
                SqlCommandHelper.EscapeColumnName("BaseQty"));
            // The item is joined to its UoM group through UgpEntry. A UoM entry that is not in the
            // item's group therefore returns no row.
            query.AppendFormat(" FROM {0} INNER JOIN {1} ON {2} = {3}", SqlCommandHelper.EscapeTableName("OITM"), SqlCommandHelper.EscapeTableName("UGP1"),
                SqlCommandHelper.EscapeTableColumnName("UGP1", "UgpEntry"), SqlCommandHelper.EscapeTableColumnName("OITM", "UgpEntry"));
            query.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OITM", "ItemCode"), SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
            query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("UGP1", "UomEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(uomEntry, cultureDatabase));
            return query.ToString();
        }

        /// <summary>
        /// Returns DocEntry, ObjType, AftLineNum and LineText of the text lines of the given sales
        /// orders and return requests, in their order on each document.
        /// </summary>
        public static string GetQueryGetTextLinesFromSalesDocument(Collection<int> salesOrderDocEntries, Collection<int> returnRequestDocEntries, DbTool dbTool)
        {
            List<string> parts = new List<string>();
            // Each document kind gets its own branch only if it has entries. This avoids an IN
            // list for a kind the caller did not ask about.
            if (salesOrderDocEntries != null && salesOrderDocEntries.Count > 0)
            {
                parts.Add(GetQueryGetTextLines("RDR10", salesOrderDocEntries, dbTool.CultureInfo));
            }
            if (returnRequestDocEntries != null && returnRequestDocEntries.Count > 0)
            {
                parts.Add(GetQueryGetTextLines("RRR10", returnRequestDocEntries, dbTool.CultureInfo));
            }
            // With no entries at all, a single branch whose IN list is NULL is still built. The
            // statement stays valid and keeps the same columns while matching no rows.
            if (parts.Count == 0)
            {
                parts.Add(GetQueryGetTextLines("RDR10", new Collection<int>(), dbTool.CultureInfo));
            }
            // The positional ORDER BY applies to the whole UNION ALL. Positions 1, 2 and 5 are
            // DocEntry, ObjType and LineSeq in the column order of GetQueryGetTextLines, so every
            // branch must keep that order.
            return string.Join(" UNION ALL ", parts) + " ORDER BY 1, 2, 5";
        }

        /// <summary>
        /// Builds one branch for a text line table: the text lines (LineType T) of the given
        /// documents. LineSeq is selected as the fifth column only so that the caller's positional
        /// ORDER BY can sort by it.
        /// </summary>
        private static string GetQueryGetTextLines(string textLineTableName, Collection<int> docEntries, CultureInfo cultureDatabase)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, textLineTableName, "DocEntry", "DocEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, textLineTableName, "ObjType", "ObjType");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, textLineTableName, "AftLineNum", "AftLineNum");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, textLineTableName, "LineText", "LineText");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, textLineTableName, "LineSeq", "LineSeq");
            query.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName(textLineTableName));
            query.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(textLineTableName, "LineType"), SqlCommandHelper.FormatAndEscapeColumnValue("T", cultureDatabase));
            // An empty collection becomes IN (NULL). This keeps the SQL valid while no DocEntry
            // matches, since a comparison with NULL is never true. A null collection would throw
            // here.
            query.AppendFormat(" AND {0} IN ({1})", SqlCommandHelper.EscapeTableColumnName(textLineTableName, "DocEntry"),
                docEntries.Count > 0 ? string.Join(", ", docEntries.Select(docEntry => SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureDatabase))) : "NULL");
            return query.ToString();
        }

        /// <summary>
        /// Returns DocEntry, ObjType, LineNum and VisOrder of the lines of the given sales orders or
        /// return requests.
        /// </summary>
        public static string GetQueryGetSalesDocumentLinesDocEntryVisOrderLineNumByDocEntries(Collection<int> docEntries, SboObjectType objectType, DbTool dbTool)
        {
            CultureInfo cultureDatabase = dbTool.CultureInfo;
            // Any object type other than SalesReturnRequest reads the sales order lines table.
            string lineTableName = objectType == SboObjectType.SalesReturnRequest ? "RRR1" : "RDR1";
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, lineTableName, "DocEntry", "DocEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, lineTableName, "ObjType", "ObjType");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, lineTableName, "LineNum", "LineNum");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, lineTableName, "VisOrder", "VisOrder");
            query.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName(lineTableName));
            // An empty collection becomes IN (NULL), so the query returns no rows instead of being
            // invalid. A null collection throws on Count.
            query.AppendFormat(" WHERE {0} IN ({1})", SqlCommandHelper.EscapeTableColumnName(lineTableName, "DocEntry"),
                docEntries.Count > 0 ? string.Join(", ", docEntries.Select(docEntry => SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureDatabase))) : "NULL");
            return query.ToString();
        }

        /// <summary>
        /// Returns the lines of one TORDENIA sales shipping with their pick list link, warehouse,
        /// batch, logistic unit (SSCC) and the item's shipping type, in line order.
        /// </summary>
        public static string GetQueryGetSalesShippingLines(int docEntry, DbTool dbTool)
        {
            const string lines = "TORDENIA_SSHL";
            DbQueryBuilder sqlBuilder = dbTool.GetQueryBuilder();
            // Every lookup below is a LEFT JOIN. A shipping line is returned even when it has no
            // pick list link, storage location, warehouse, transactional item info, logistic unit
            // or item row; those columns come back null. A line linked to several TORDENIA_DLPL
            // rows comes back once per link.
            sqlBuilder.Select
                .CRLF.EscTableColumnName(lines, "LineNum").Comma
                .EscTableColumnName(lines, "BaseType").Comma
                .EscTableColumnName(lines, "BaseEntry").Comma
                .EscTableColumnName(lines, "BaseLine").Comma
                .EscTableColumnName(lines, "ItemCode").Comma
                .EscTableColumnName(lines, "Dscription").Comma
                .EscTableColumnName("TORDENIA_OSWH", "SboWhsCode").Comma
                .EscTableColumnName(lines, "StorLocCode").Comma
                .EscTableColumnName("TORDENIA_ITRI", "BestBeforeDate").Comma
                .EscTableColumnName("TORDENIA_ITRI", "BatchNumber").Comma
                .EscTableColumnName("TORDENIA_ITRI", "InternalBatchNumber").Comma
                .EscTableColumnName(lines, "QualityStatusCode").Comma
                .EscTableColumnName(lines, "LogUnitIdentKey").Comma
                .EscTableColumnName(lines, "Quantity").Comma
                .EscTableColumnName(lines, "Uom").Comma
                .EscTableColumnName(lines, "QuantityPerUom").Comma
                .EscTableColumnName("TORDENIA_DLPL", "InternalKey").Comma
                .EscTableColumnName("TORDENIA_DLPL", "PickListLineDocEntry").Comma
                .Append(sqlBuilder.IFNULL + "( ")
                .EscTableColumnName("TORDENIA_DLPL", "PickListLineLineNum")
                .Comma
                .Append(" -1 ) ")
                .As
                .EscColumnName("PickListLineLineNum")
                .Comma
                .EscTableColumnName("TORDENIA_DLPL", "MoveLineDocEntry").Comma
                .EscTableColumnName("TORDENIA_DLPL", "MoveLineLineNum").Comma
                .EscTableColumnName("TORDENIA_LUID", "SSCC").Comma
                .EscTableColumnName("OITM", "ShipType").As.EscColumnName("ShippingType").Comma
                .Append(Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(lines, "QuantityUom2", "QuantityUom2")).Comma
                .Append(Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(lines, "Uom2", "Uom2")).Comma
                .Append(Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(lines, "Price", "Price"))
                .CRLF.From.EscTableName(lines)
                .CRLF.LeftJoin.EscTableName("TORDENIA_DLPL")
                .On.EscTableColumnName("TORDENIA_DLPL", "TordeniaSalesShippingDocEntry").Eq.EscTableColumnName(lines, "DocEntry")
                .And.EscTableColumnName("TORDENIA_DLPL", "TordeniaSalesShippingLineNum").Eq.EscTableColumnName(lines, "LineNum")
                .CRLF.LeftJoin.EscTableName("TORDENIA_OSEL")
                .On.EscTableColumnName("TORDENIA_OSEL", "Code").Eq.EscTableColumnName(lines, "StorLocCode")
                .CRLF.LeftJoin.EscTableName("TORDENIA_OSWH")
                .On.EscTableColumnName("TORDENIA_OSWH", "Code").Eq.EscTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode")
                .CRLF.LeftJoin.EscTableName("TORDENIA_ITRI")
                .On.EscTableColumnName("TORDENIA_ITRI", "InternalKey").Eq.EscTableColumnName(lines, "ItriKey")
                .CRLF.LeftJoin.EscTableName("TORDENIA_LUID")
                .On.EscTableColumnName("TORDENIA_LUID", "InternalKey").Eq.EscTableColumnName(lines, "LogUnitIdentKey")
                .CRLF.LeftJoin.EscTableName("OITM")
                .On.EscTableColumnName("OITM", "ItemCode").Eq.EscTableColumnName(lines, "ItemCode")
                .CRLF.Where.EscTableColumnName(lines, "DocEntry").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbTool.CultureInfo))
                .CRLF.OrderBy.EscTableColumnName(lines, "DocEntry").Comma.EscTableColumnName(lines, "LineNum");
            return sqlBuilder.ToString();
        }

        /// <summary>
        /// Adds to one TORDENIA sales shipping a line per returnable item (component of an item's
        /// bill of materials whose item is returnable, U_TORDENIA_RETR = 'Y') of its lines, with
        /// the quantity the shipped inventory quantities need, numbered after the last line.
        /// </summary>
        public static string GetQueryAddSalesShippingReturnableItems(int docEntry, DbTool dbTool)
        {
            const string lines = "TORDENIA_SSHL";
            const string returnables = "TORDENIA_RETURNABLES";
            const string lastLine = "TORDENIA_LASTLINE";
            string docEntryValue = SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbTool.CultureInfo);

            StringBuilder query = new StringBuilder();
            // Inserts through INSERT ... SELECT. The SELECT produces one row per returnable
            // component, with values in the same order as these ten columns.
            query.AppendFormat("INSERT INTO {0} ({1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10})", SqlCommandHelper.EscapeTableName(lines),
                SqlCommandHelper.EscapeColumnName("DocEntry"), SqlCommandHelper.EscapeColumnName("LineNum"), SqlCommandHelper.EscapeColumnName("LineStatus"),
                SqlCommandHelper.EscapeColumnName("ItemCode"), SqlCommandHelper.EscapeColumnName("Dscription"), SqlCommandHelper.EscapeColumnName("Quantity"),
                SqlCommandHelper.EscapeColumnName("OpenQty"), SqlCommandHelper.EscapeColumnName("Version"), SqlCommandHelper.EscapeColumnName("Uom"),
                SqlCommandHelper.EscapeColumnName("QuantityPerUom"));
            query.AppendFormat(" SELECT {0}, {1} + ROW_NUMBER() OVER (ORDER BY {2}), {3}, {2}, {4}, {5}, {5}, 1, {6}, 1", docEntryValue,
                SqlCommandHelper.EscapeTableColumnName(lastLine, "LineNum"), SqlCommandHelper.EscapeTableColumnName(returnables, "ItemCode"),
                SqlCommandHelper.FormatAndEscapeColumnValue("O", dbTool.CultureInfo), SqlCommandHelper.EscapeTableColumnName("OITM", "ItemName"),
                SqlCommandHelper.EscapeTableColumnName(returnables, "Quantity"), SqlCommandHelper.EscapeTableColumnName("OITM", "InvntryUom"));

            // Returnable components of the shipped items, summed over the lines of the document.
            query.Append(" FROM (SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "ITT1", "Code", "ItemCode");
            // Each shipped line contributes its quantity in inventory units times the component
            // quantity, divided by the bill's header quantity. Example: 3 units of 6 each are 18.
            // A bill made for 2 with component quantity 1 then gives 18 * 1 / 2 = 9. Rows for the
            // same component are summed.
            query.AppendFormat(", SUM({0} * {1} * {2} / {3}) AS {4}", SqlCommandHelper.EscapeTableColumnName(lines, "Quantity"), SqlCommandHelper.EscapeTableColumnName(lines, "QuantityPerUom"),
                SqlCommandHelper.EscapeTableColumnName("ITT1", "Quantity"), SqlCommandHelper.EscapeTableColumnName("OITT", "Qauntity"), SqlCommandHelper.EscapeColumnName("Quantity"));
            // Only shipped items that have a bill of materials contribute, and only its direct
            // components are read, one level deep.
            query.AppendFormat(" FROM {0} INNER JOIN {1} ON {2} = {3}", SqlCommandHelper.EscapeTableName(lines), SqlCommandHelper.EscapeTableName("OITT"),
                SqlCommandHelper.EscapeTableColumnName("OITT", "Code"), SqlCommandHelper.EscapeTableColumnName(lines, "ItemCode"));
            query.AppendFormat(" INNER JOIN {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("ITT1"),
                SqlCommandHelper.EscapeTableColumnName("ITT1", "Father"), SqlCommandHelper.EscapeTableColumnName("OITT", "Code"));
            // The item master is joined under the alias TORDENIA_RETITEM to read the component's
            // returnable flag. The outer join on OITM below supplies name and inventory UoM.
            query.AppendFormat(" INNER JOIN {0} ON {1} = {2}", SqlCommandHelper.EscapeTableNameWithAlias("OITM", "TORDENIA_RETITEM"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_RETITEM", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("ITT1", "Code"));
            // Only lines of the shipping that receives the new lines are summed.
            query.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(lines, "DocEntry"), docEntryValue);
            query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_RETITEM", "U_TORDENIA_RETR"), SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbTool.CultureInfo));
            // Bills whose header quantity is 0 are left out, so the division above never divides
            // by zero.
            query.AppendFormat(" AND {0} <> 0", SqlCommandHelper.EscapeTableColumnName("OITT", "Qauntity"));
            // Grouping by component code collapses the same returnable item used by several
            // shipped items or lines into one new line.
            query.AppendFormat(" GROUP BY {0}) {1}", SqlCommandHelper.EscapeTableColumnName("ITT1", "Code"), SqlCommandHelper.EscapeTableName(returnables));
            // The component's item row supplies the description and inventory UoM of each inserted
            // line. A component with no item row is dropped by this inner join.
            query.AppendFormat(" INNER JOIN {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("OITM"),
                SqlCommandHelper.EscapeTableColumnName("OITM", "ItemCode"), SqlCommandHelper.EscapeTableColumnName(returnables, "ItemCode"));

            // The new lines are numbered after the highest line number of the document.
            query.AppendFormat(" CROSS JOIN (SELECT MAX({0}) AS {1} FROM {2} WHERE {3} = {4}) {5}", SqlCommandHelper.EscapeTableColumnName(lines, "LineNum"),
                SqlCommandHelper.EscapeColumnName("LineNum"), SqlCommandHelper.EscapeTableName(lines), SqlCommandHelper.EscapeTableColumnName(lines, "DocEntry"),
                docEntryValue, SqlCommandHelper.EscapeTableName(lastLine));
            return query.ToString();
        }
    }
}
