/*
 * Builds, without running it, the SQL text that lists open lines of sales or purchase orders that
 * still have quantity not yet taken by open container lines. A derived table sums OpenQuantity
 * from open TORDENIA_COLI rows per base document line. Each document line is kept only while its
 * own OpenQty exceeds that sum. Lines are also kept only if their warehouse and item pass the flag
 * checks in the joins and WHERE clause. For purchase orders with reserve invoice entries, a second
 * SELECT over OPCH/PCH1 with the same columns is added by UNION.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns the finished query string; nothing is executed here. docEntries selects the
        /// order headers, reserveInvoiceDocEntries is read only for purchase orders, and
        /// currentContainerDocEntry, when set, keeps that container's own allocations out of the
        /// sum. cultureInfo is handed to every value formatting call, and dbTool supplies the query
        /// builder.
        /// </summary>
        internal static string GetAllSAPDocumentsLinesNotLinkedToOpenContainer(Collection<int> docEntries, Collection<int> reserveInvoiceDocEntries, int? currentContainerDocEntry, string baseType, CultureInfo cultureInfo, DbTool dbTool)
        {
            // The builder collects all of the SQL text and is turned into a string only at the
            // end. It also supplies the dialect tokens WITH_NOLOCK and IFNULL used further down,
            // so the output depends on the builder that dbTool returns.
            var queryBuilder = dbTool.GetQueryBuilder(false);

            // Sales order tables are the default. Any baseType other than PurchaseOrder, including
            // null, produces a sales order query.
            var headerTable = "ORDR";
            var lineTable = "RDR1";
            // Matched against TORDENIA_COLI.BaseType in the subquery, so it must stay in step with the
            // header and line tables chosen here.
            var baseTypeString = SboObjectTypes.SalesOrder;
            if (baseType == SboObjectTypes.PurchaseOrder)
            {
                headerTable = "OPOR";
                lineTable = "POR1";
                baseTypeString = SboObjectTypes.PurchaseOrder;
            }

            // The UNION branch below repeats this column list in the same count and order with the
            // same aliases; a change here has to be made there too, or the UNION will not line up.
            queryBuilder.Append("SELECT ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(lineTable, "LineNum", "BaseLine"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(lineTable, "DocEntry", "BaseEntry"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(headerTable, "DocNum", "BaseDocNum"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(headerTable, "CardCode", "CardCode"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(headerTable, "CardName", "CardName"));
            queryBuilder.Append(", ");
            // The line's ShipDate, not a header date, is exposed under the alias DueDate.
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(lineTable, "ShipDate", "DueDate"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(lineTable, "ItemCode", "ItemCode"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(lineTable, "Dscription", "ItemName"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(lineTable, "unitMsr", "Uom"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(lineTable, "NumPerMsr", "QuantityPerUom"));

            // The helper appends its calculated columns at this point, between QuantityPerUom and
            // DocumentType. The UNION branch calls it with PCH1 so that both halves get the same
            // columns in the same position.
            GetQuantityMeasureCalculationForAllSAPDocumentsLinesNotLinkedToOpenContainer(queryBuilder, lineTable);

            queryBuilder.Append(", ");
            // ObjType is selected twice under two aliases, so the result has both a DocumentType
            // and a DocumentTypeHidden column carrying the same value.
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(lineTable, "ObjType", "DocumentType"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(lineTable, "ObjType", "DocumentTypeHidden"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(lineTable, "WhsCode", "SapWhs"));
            // The "\r\n" breaks only make the generated SQL easier to read. They have no effect on
            // its meaning.
            queryBuilder.Append("\r\n FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName(headerTable));
            // This is written as a LEFT JOIN, but the WHERE clause filters on the line table's
            // DocEntry and LineStatus. A header with no lines is therefore never returned.
            queryBuilder.Append("\r\n LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName(lineTable));
            queryBuilder.Append(" ON ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(lineTable, "DocEntry"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(headerTable, "DocEntry"));
            // The derived table holds one row per BaseEntry/BaseLine/BaseType, giving the total
            // OpenQuantity of open ('O') container lines that point at that base line.
            queryBuilder.Append("\r\n LEFT JOIN (");
            queryBuilder.Append("\r\n SELECT ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseLine"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseType"));
            queryBuilder.AppendFormat(", SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"), SqlCommandHelper.EscapeColumnName("OpenQuantity"));
            queryBuilder.Append("\r\n FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_COLI"));
            queryBuilder.AppendFormat("\r\n  WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "LineStatus"), SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));
            queryBuilder.AppendFormat("\r\n  AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseType"),
                SqlCommandHelper.FormatAndEscapeColumnValue(baseTypeString, cultureInfo));
            // Without this filter, the container being edited would count its own lines as already
            // allocated. Its base lines would then look used up, and could not be shown again for
            // that same container.
            if (currentContainerDocEntry.HasValue)
            {
                queryBuilder.AppendFormat("\r\n  AND {0} != {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(currentContainerDocEntry, cultureInfo));
            }
            queryBuilder.Append("\r\n GROUP BY ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseLine"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseType"));
            // The derived table reuses the TORDENIA_COLI name. All later TORDENIA_COLI references, including
            // the WHERE and GROUP BY, point to the aggregated OpenQuantity, not the raw table.
            queryBuilder.Append(" \r\n) AS ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_COLI"));
            // The match uses both the header DocEntry and the line LineNum. A line that has no
            // open allocations gets no match, so its OpenQuantity is null; the IFNULL further down
            // turns that null into 0.
            queryBuilder.Append(" ON ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(headerTable, "DocEntry"));
            queryBuilder.Append(" AND ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(lineTable, "LineNum"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseLine"));
            // This is a LEFT JOIN, but the WHERE clause requires InvntItem = 'Y'. An item with no
            // row in this table has a null there and is dropped, so in effect this acts as an
            // inner join.
            queryBuilder.Append("\r\n LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(lineTable, "ItemCode"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            // No column of OLGT or OWGT is selected directly in this method. Because they are LEFT
            // JOINs on VolUnit and Wght1Unit, a line whose unit code has no match is still kept.
            queryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("OLGT"));
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OLGT", "UnitCode"), SqlCommandHelper.EscapeTableColumnName(lineTable, "VolUnit"));
            queryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("OWGT"));
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWGT", "UnitCode"), SqlCommandHelper.EscapeTableColumnName(lineTable, "Wght1Unit"));
            // The inner join drops every line whose warehouse is missing or not flagged U_TORDENIA_IMBP
            // = 'Y'.
            queryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OWHS"));
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWHS", "WhsCode"), SqlCommandHelper.EscapeTableColumnName(lineTable, "WhsCode"));
            queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWHS", "U_TORDENIA_IMBP"), SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));
            // The IN list limits the rows to the requested order headers. It is built value by
            // value below, with each value escaped and formatted with cultureInfo.
            queryBuilder.AppendFormat(" \r\n WHERE {0} IN (", SqlCommandHelper.EscapeTableColumnName(lineTable, "DocEntry"));

            // The first value gets an empty delimiter and each later one gets ", ". For example,
            // docEntries {5, 7} yields "IN ( 5,  7 ) ".
            var delimiter = "";
            if (docEntries != null && docEntries.Count > 0)
            {
                foreach (var docEntry in docEntries)
                {
                    queryBuilder.AppendFormat("{0} {1}", delimiter, SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureInfo));
                    delimiter = ", ";
                }
            }
            else
            {
                // A null or empty docEntries still produces valid SQL, "IN ( -1 )". That list only
                // matches a DocEntry of -1.
                queryBuilder.Append(" -1 ");
            }

            queryBuilder.Append(" ) ");
            // A line stays only while its open quantity is greater than what open containers
            // already hold. For example, OpenQty 10 with an allocated sum of 4 is kept; with a sum
            // of 10 it is dropped; with no allocations the sum is 0, so any OpenQty above 0 is
            // kept.
            queryBuilder.AppendFormat(" AND {0} > {1}({2}, 0)", SqlCommandHelper.EscapeTableColumnName(lineTable, "OpenQty"), queryBuilder.IFNULL, SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"));
            // Only lines still open ('O') on the order itself are listed, no matter what the
            // containers hold.
            queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(lineTable, "LineStatus"), SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));
            queryBuilder.Append(" AND ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntItem"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));

            // The GROUP BY lists every plain column from the SELECT, plus the aggregated
            // OpenQuantity. Grouping on the line key (DocEntry, LineNum) keeps one row per
            // document line.
            queryBuilder.Append(" GROUP BY ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(headerTable, "DocNum"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(headerTable, "CardCode"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(headerTable, "CardName"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(lineTable, "ShipDate"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(lineTable, "ItemCode"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(lineTable, "Dscription"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(lineTable, "LineNum"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(lineTable, "DocEntry"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(lineTable, "unitMsr"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(lineTable, "NumPerMsr"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(lineTable, "ObjType"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(lineTable, "WhsCode"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"));

            // The reserve invoice half is added only for purchase orders and only when at least
            // one invoice entry is given. Otherwise the query ends after the order part.
            if (baseType == SboObjectTypes.PurchaseOrder && reserveInvoiceDocEntries != null && reserveInvoiceDocEntries.Count > 0)
            {
                // UNION, not UNION ALL, removes rows that are identical in both halves. It also
                // needs both SELECT lists to match column for column.
                queryBuilder.Append("\r\n UNION ");
                queryBuilder.Append("\r\n SELECT ");
                // The invoice lines are exposed under the same aliases as the order lines, with
                // BaseEntry and BaseLine taken from PCH1. Callers cannot tell the two sources
                // apart except through DocumentType.
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("PCH1", "LineNum", "BaseLine"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("PCH1", "DocEntry", "BaseEntry"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("OPCH", "DocNum", "BaseDocNum"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("OPCH", "CardCode", "CardCode"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("OPCH", "CardName", "CardName"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("PCH1", "ShipDate", "DueDate"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("PCH1", "ItemCode", "ItemCode"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("PCH1", "Dscription", "ItemName"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("PCH1", "unitMsr", "Uom"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("PCH1", "NumPerMsr", "QuantityPerUom"));

                GetQuantityMeasureCalculationForAllSAPDocumentsLinesNotLinkedToOpenContainer(queryBuilder, "PCH1");

                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("PCH1", "ObjType", "DocumentType"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("PCH1", "ObjType", "DocumentTypeHidden"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("PCH1", "WhsCode", "SapWhs"));
                queryBuilder.Append(" FROM ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("OPCH"));
                queryBuilder.Append(" LEFT JOIN ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("PCH1"));
                queryBuilder.Append(" ON ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "DocEntry"));
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("OPCH", "DocEntry"));
                // The same kind of allocation sum is built again here, but only for open container
                // lines whose BaseType is PurchaseInvoice. Allocations against invoices and
                // against orders are therefore never mixed.
                queryBuilder.Append("\r\n LEFT JOIN (");
                queryBuilder.Append("\r\n SELECT ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseLine"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseType"));
                queryBuilder.AppendFormat(", SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"), SqlCommandHelper.EscapeColumnName("OpenQuantity"));
                queryBuilder.Append("\r\n FROM ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_COLI"));
                queryBuilder.AppendFormat("\r\n  WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "LineStatus"), SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));
                // The PurchaseInvoice type is fixed here and does not come from baseTypeString,
                // because the rows in this half always come from OPCH/PCH1.
                queryBuilder.AppendFormat("\r\n  AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseType"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(SboObjectTypes.PurchaseInvoice, cultureInfo));
                if (currentContainerDocEntry.HasValue)
                {
                    queryBuilder.AppendFormat("\r\n  AND {0} != {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(currentContainerDocEntry, cultureInfo));
                }
                queryBuilder.Append("\r\n GROUP BY ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseLine"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseType"));
                queryBuilder.Append(" \r\n) AS ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_COLI"));
                queryBuilder.Append(" ON ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry"));
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("OPCH", "DocEntry"));
                queryBuilder.Append(" AND ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "LineNum"));
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseLine"));
                queryBuilder.Append(" LEFT JOIN ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
                queryBuilder.Append(queryBuilder.WITH_NOLOCK);
                queryBuilder.Append(" ON ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "ItemCode"));
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
                queryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("OLGT"));
                queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OLGT", "UnitCode"), SqlCommandHelper.EscapeTableColumnName("PCH1", "VolUnit"));
                queryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("OWGT"));
                queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWGT", "UnitCode"), SqlCommandHelper.EscapeTableColumnName("PCH1", "Wght1Unit"));
                // As in the order branch, only warehouses flagged U_TORDENIA_IMBP = 'Y' are kept.
                queryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OWHS"));
                queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWHS", "WhsCode"), SqlCommandHelper.EscapeTableColumnName("PCH1", "WhsCode"));
                queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWHS", "U_TORDENIA_IMBP"), SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));
                // The IN list is built the same way as in the order half, but from
                // reserveInvoiceDocEntries.
                queryBuilder.AppendFormat(" \r\n WHERE {0} IN (", SqlCommandHelper.EscapeTableColumnName("PCH1", "DocEntry"));

                // The delimiter is reset so that the first invoice entry is not preceded by the ",
                // " left over from the order list.
                delimiter = "";
                if (reserveInvoiceDocEntries.Count > 0)
                {
                    foreach (var reserveInvoiceDocEntry in reserveInvoiceDocEntries)
                    {
                        queryBuilder.AppendFormat("{0} {1}", delimiter,
                            SqlCommandHelper.FormatAndEscapeColumnValue(reserveInvoiceDocEntry, cultureInfo));
                        delimiter = ", ";
                    }
                }
                else
                {
                    queryBuilder.Append(" -1 ");
                }

                queryBuilder.Append(" ) ");
                // These are the same three filters as in the order half (open line, quantity above
                // the allocated sum, inventory item flag), written in a different order.
                queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("PCH1", "LineStatus"), SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));
                queryBuilder.AppendFormat(" AND {0} > {1}({2}, 0)", SqlCommandHelper.EscapeTableColumnName("PCH1", "OpenQty"), queryBuilder.IFNULL, SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"));
                queryBuilder.Append(" AND ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntItem"));
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));

                // This GROUP BY mirrors the order half column for column, with OPCH/PCH1 in place
                // of the header and line tables.
                queryBuilder.Append(" GROUP BY ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("OPCH", "DocNum"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("OPCH", "CardCode"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("OPCH", "CardName"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "ShipDate"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "ItemCode"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "Dscription"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "LineNum"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "DocEntry"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "unitMsr"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "NumPerMsr"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "ObjType"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "WhsCode"));
                queryBuilder.Append(", ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"));
            }

            // The caller gets the complete SQL text. All values have already been escaped and
            // embedded in it, so no parameters are passed along with it.
            return queryBuilder.ToString();
        }
    }
}
