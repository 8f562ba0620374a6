/*
 * Builds SQL text for the purchase, location, pick list and logistic unit queries, and returns it
 * for the caller to run. Each method starts a fresh StringBuilder or a DbQueryBuilder obtained
 * from a DbTool, so the methods share no state and can be called in any order. SqlCommandHelper
 * escapes the table and column names. Most literal values are formatted with
 * FormatAndEscapeColumnValue using the supplied database culture. The DbQueryBuilder variants also
 * take dialect-specific fragments such as WITH_NOLOCK and IFNULL from the builder.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text;

using Fensanix.Foundation;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Licensing;
using Fensanix.Sbo.Logex.Shared;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data {
    /// <summary>
    /// Provides utility methods for building database queries.
    /// </summary>
    public static partial class SboCommands {
        /// <summary>
        /// Builds a query that finds the sales order DocNum behind a purchase document by following
        /// each line's base-document link back to ORDR. It returns one row per matching purchase
        /// line, so without a line number the same DocNum can appear once for each line of the
        /// document.
        /// </summary>
        public static string GetSalesOrderDocNumFromPurchaseDocument(DocumentRef purchaseDocRef, int? lineNum, CultureInfo cultureDatabase) {
            string purchaseTableName;
            // The purchase line table is chosen once here and reused in the WHERE clause. Any
            // other document type throws ArgumentException before any SQL is built.
            switch (purchaseDocRef.DocType) {
                case SboObjectTypes.PurchaseOrder:
                    purchaseTableName = "POR1";
                    break;
                case SboObjectTypes.PurchaseInvoice:
                    purchaseTableName = "PCH1";
                    break;
                default:
                    throw new ArgumentException("Only PurchaseOrder and Purchase(Reserve)Invoice supported", "purchaseDocRef");
            }

            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "ORDR", "DocNum", "DocNum");
            // For a purchase order, POR1 is the starting table. For a purchase invoice, PCH1 is
            // first joined to the POR1 line it was based on, through BaseType, BaseEntry and
            // BaseLine, so that both branches end up with POR1 rows for the ORDR join.
            if (purchaseDocRef.DocType == SboObjectTypes.PurchaseOrder) {
                query.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("POR1"));
            } else if (purchaseDocRef.DocType == SboObjectTypes.PurchaseInvoice) {
                query.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("PCH1"));
                query.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("POR1"));
                query.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("POR1", "ObjType"), SqlCommandHelper.EscapeTableColumnName("PCH1", "BaseType"));
                query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("POR1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("PCH1", "BaseEntry"));
                query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("POR1", "LineNum"), SqlCommandHelper.EscapeTableColumnName("PCH1", "BaseLine"));
            }
            // In both branches the join to the order header uses POR1's base link. This is why the
            // invoice branch must bring POR1 in first. Only header keys are compared here, because
            // ORDR holds one row per order.
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("ORDR"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "ORDR", "ObjType");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "POR1", "BaseType");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "ORDR", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "POR1", "BaseEntry");

            // The filter targets the table picked in the switch. For example, a purchase invoice
            // with DocEntry 17 and lineNum 2 filters on PCH1.DocEntry equal to 17 and PCH1.LineNum
            // equal to 2.
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, purchaseTableName, "DocEntry");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(purchaseDocRef.DocEntry, cultureDatabase));

            // A null lineNum leaves the line filter out, so every line of the purchase document is
            // matched.
            if (lineNum != null) {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, purchaseTableName, "LineNum");
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(lineNum.Value, cultureDatabase));
            }
            return query.ToString();
        }

        #region MoveTool F7

        /// <summary>
        /// Returns the codes of locations flagged BlockMoveWhenNotEmpty = 'Y' that have at least
        /// one TORDENIA_INVT row. The inner join drops locations with no inventory rows. DISTINCT
        /// collapses the many inventory rows one location can have into a single code.
        /// </summary>
        internal static string GetQueryGetBlockedWhenNotEmptyLocationsWithStock(string locationCode, CultureInfo cultureDatabase) {
            StringBuilder sqlQuery = new StringBuilder();
            sqlQuery.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnName(sqlQuery, "TORDENIA_OSSL", "Code");
            sqlQuery.Append(" FROM ");
            sqlQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            sqlQuery.Append(" INNER JOIN ");
            sqlQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            sqlQuery.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sqlQuery, "TORDENIA_INVT", "StorLocCode");
            sqlQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sqlQuery, "TORDENIA_OSSL", "Code");
            sqlQuery.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sqlQuery, "TORDENIA_OSSL", "BlockMoveWhenNotEmpty");
            sqlQuery.Append(" = ");
            // Only locations whose flag holds exactly 'Y' are returned.
            sqlQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));
            // A null or empty locationCode skips this filter and returns every blocked location
            // that has stock. A non-empty code narrows the result to at most that one code.
            if (!string.IsNullOrEmpty(locationCode)) {
                sqlQuery.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sqlQuery, "TORDENIA_OSSL", "Code");
                sqlQuery.Append(" = ");
                sqlQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, cultureDatabase));
            }
            return sqlQuery.ToString();
        }

        #endregion

        #region TORDENIA_F7_Form

        /// <summary>
        /// Lists the items with open lines in the given wave where something has already been
        /// picked. The inner join to TORDENIA_OITM_MANAGED_BY_TORDENIA keeps only items present in that
        /// table. DISTINCT removes duplicate line combinations, and the rows are ordered by picking
        /// sequence, then by base document and line.
        /// </summary>
        public static string GetQueryGetAlreadyPickedItemsForPickList(int waveKey, CultureInfo cultureDatabase, DbTool dbTool) {
            // The builder comes from the DbTool so that WITH_NOLOCK matches the connected
            // database's dialect.
            DbQueryBuilder query = dbTool.GetQueryBuilder();
            query.Append(" SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_PLLI", "ItemCode", "ItemCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "Sequence");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "BaseType");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "BaseEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "BaseLine");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // The lock hint sits directly after TORDENIA_OITM_MANAGED_BY_TORDENIA, so only that
            // joined table is read without locks.
            query.Append(query.WITH_NOLOCK);
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "ItemCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            // The header join exists only to reach WaveKey, which lives on TORDENIA_PLHE and not
            // on the lines.
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "DocEntry");
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "WaveKey");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(waveKey, cultureDatabase));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "LineStatus");
            query.Append(" = ");
            // Only lines whose LineStatus is 'O' are kept.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureDatabase));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "QtyPicked");
            // The comparison is written as a literal, so lines with zero picked quantity are
            // excluded, as are lines with a null one, because a null comparison is not true.
            query.Append(" > 0 ");
            // The ORDER BY columns repeat the selected columns. This keeps the sort valid together
            // with DISTINCT.
            query.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "Sequence");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "BaseType");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "BaseEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "BaseLine");
            return query.ToString();
        }

        /// <summary>
        /// Marks the given pick list headers as printed in a single UPDATE. It sets IsPrinted,
        /// increments Version and stamps the print and update date and time from one DateTime.
        /// </summary>
        internal static string GetQueryUpdatePrintedPickList(IList<int> pickLists, DateTime updateDateTime, CultureInfo dbCultureInfo) {
            Validate.IsNotNull(pickLists, "List of picklist docentries");
            // A null or empty list is rejected before any SQL is built. An empty list would
            // otherwise produce "IN ( )", which is not valid SQL.
            Validate.IsGreater(pickLists.Count, "pickLists.Count", 0);

            StringBuilder query = new StringBuilder();
            query.Append("UPDATE");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            query.Append(" SET ");
            query.Append(SqlCommandHelper.EscapeColumnName("IsPrinted"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCultureInfo));
            query.Append(" , ");
            //Increment the version number by 1
            query.Append(SqlCommandHelper.EscapeColumnName("Version"));
            query.Append(" = ");
            // The new value is computed in SQL from each row's stored Version. A header at Version
            // 4 becomes 5, regardless of what the caller last read.
            query.Append(SqlCommandHelper.EscapeColumnName("Version"));
            query.Append(" + 1 ");
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeColumnName("LastPrintDateTime"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(updateDateTime, dbCultureInfo));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeColumnName("UpdateDate"));
            query.Append(" = ");
            // The same updateDateTime is split into separate date and time values by the
            // ConvertDateToSboDate and ConvertTimeToSboTime extensions. This keeps UpdateDate and
            // UpdateTime consistent with LastPrintDateTime.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(updateDateTime.ConvertDateToSboDate(), dbCultureInfo));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeColumnName("UpdateTime"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(updateDateTime.ConvertTimeToSboTime(), dbCultureInfo));
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "DocEntry");
            query.Append(" IN ( ");
            // The separator is empty for the first entry and ", " afterwards, so the list [10, 12,
            // 15] yields the formatted values 10, 12 and 15 separated by commas, with no leading
            // or trailing comma. Duplicate entries only repeat a value inside IN and update
            // nothing extra.
            string postFix = "";
            foreach (int docEntry in pickLists) {
                query.Append(postFix);
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCultureInfo));
                postFix = ", ";
            }
            query.Append(") ");

            return query.ToString();
        }

        /// <summary>
        /// Gets the query to read the shipping type of the sales order or invoice behind the picklist lines moved to the logistic unit.
        /// </summary>
        public static string GetShippingTypeOnHeaderForLUID(int luid, DbTool dbTool) {
            // The builder supplies both IFNULL and WITH_NOLOCK in the syntax of the connected
            // database.
            DbQueryBuilder query = dbTool.GetQueryBuilder();

            query.Append("SELECT ");
            
            // The sales order value wins over the invoice value. When neither has a value,
            // U_TORDENIA_AUSH falls back to 'N', while TrnspCode and TrnspName stay null.
            query.AppendFormat ( " " + query.IFNULL + "( {0}, " + query.IFNULL + "({1}, 'N' )) AS {2} ",
                SqlCommandHelper.EscapeTableColumnName("OSHP1", "U_TORDENIA_AUSH"),
                SqlCommandHelper.EscapeTableColumnName("OSHP2", "U_TORDENIA_AUSH"),
                SqlCommandHelper.EscapeColumnName("U_TORDENIA_AUSH"));

            // TrnspCode and TrnspName use the same order-first precedence as U_TORDENIA_AUSH, but
            // without a default value.
            query.AppendFormat(", " + query.IFNULL + "( {0}, {1}) AS {2} ",
                SqlCommandHelper.EscapeTableColumnName("OSHP1", "TrnspCode"),
                SqlCommandHelper.EscapeTableColumnName("OSHP2", "TrnspCode"),
                SqlCommandHelper.EscapeColumnName("TrnspCode"));

            query.AppendFormat(", " + query.IFNULL + "( {0}, {1}) AS {2} ",
                SqlCommandHelper.EscapeTableColumnName("OSHP1", "TrnspName"),
                SqlCommandHelper.EscapeTableColumnName("OSHP2", "TrnspName"),
                SqlCommandHelper.EscapeColumnName("TrnspName"));

            // The inner join chain runs from pick list header to pick list lines to TORDENIA_LPLM
            // to the move lines in TORDENIA_MVLI. It keeps only pick list lines that are linked to
            // a move line.
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "DocEntry");

            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListDocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "DocEntry");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListLineNum");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "LineNum");

            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MVLI"));
            // The lock hint sits between the table name and ON so it applies to TORDENIA_MVLI only.
            query.Append(query.WITH_NOLOCK);
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveDocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_MVLI", "DocEntry");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveLineNum");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_MVLI", "LineNum");

            // TORDENIA_PLPL is matched on the header's PickListProposalEntry alone. Every
            // TORDENIA_PLPL row with that DocEntry pairs with each row produced so far.
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "PickListProposalEntry");

            // The LEFT JOIN keeps rows whose base line is not a sales order. Requiring
            // RDR1.ObjType to equal the stored BaseType lets only the document type actually
            // referenced match. When the base is an invoice line, every column on the RDR1, ORDR
            // and OSHP1 side is null.
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("RDR1"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "RDR1", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "BaseEntry");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "RDR1", "LineNum");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "BaseLine");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "RDR1", "ObjType");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "BaseType");
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("ORDR"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "RDR1", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "ORDR", "DocEntry");
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            // OSHP is joined twice, so each copy gets its own alias. OSHP1 carries the sales
            // order's shipping type and OSHP2 carries the invoice's, and the IFNULL expressions
            // above refer to these aliases.
            query.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName("OSHP1"));
            SqlCommandHelper.AddTableColumnName(query, "OSHP1", "TrnspCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "ORDR", "TrnspCode");

            // This mirrors the sales order branch for invoices. The ObjType check again ensures
            // that INV1 matches only when the stored BaseType refers to an invoice line.
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("INV1"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "BaseEntry");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "LineNum");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "BaseLine");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "ObjType");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "BaseType");
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OINV"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "OINV", "DocEntry");
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            query.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName("OSHP2"));
            SqlCommandHelper.AddTableColumnName(query, "OSHP2", "TrnspCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "OINV", "TrnspCode");

            // The logistic unit key is concatenated directly into the text as an integer. The
            // query has no DISTINCT or row limit, so a logistic unit fed by several lines can
            // return several rows, one per joined combination.
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_MVLI", "DestLogUnitIdentKey");
            query.Append(" = " + luid);

            return query.ToString();
        }
        #endregion
    }
}
