using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Builds a query that counts goods receipt lines per value of OCRD.U_TORDENIA_LBPA over an
        /// inclusive date range. The result has one row per U_TORDENIA_LBPA value with its line count.
        /// </summary>
        internal static string GetQueryGoodsReceiptLinesPerCustomers(DateTime fromDate, DateTime toDate, Collection<string> customerCodes, bool isFor3PL,
            CultureInfo cultureInfo)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "OCRD", "U_TORDENIA_LBPA");
            // The FROM table is PDN1, so COUNT(1) counts receipt lines rather than receipt
            // documents. A receipt with three lines adds 3 to its group.
            query.Append(", COUNT(1) as Count");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("PDN1"));
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OPDN"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "OPDN", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "PDN1", "DocEntry");
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "OCRD", "CardCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "OPDN", "CardCode");
            // The WHERE conditions on OCRD and OPDN drop every line whose left join found no
            // match, because NULL fails each comparison. The LEFT JOINs therefore act as inner
            // joins here.
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "OCRD", "U_TORDENIA_LBPA");
            query.Append(" IS NOT NULL ");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "OPDN", "DocDate");
            // The .Date call strips the time, so both bounds fall on midnight. A toDate taken at
            // 17:30 still covers documents dated that day, because DocDate is compared with <= and
            // the range is inclusive at both ends.
            query.AppendFormat(" >= {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(fromDate.Date, cultureInfo));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "OPDN", "DocDate");
            query.AppendFormat(" <= {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(toDate.Date, cultureInfo));
            // A null or empty customerCodes adds no customer filter, and every partner with
            // U_TORDENIA_LBPA set is counted.
            if (customerCodes != null && customerCodes.Count > 0)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "OPDN", "CardCode");
                query.Append(" IN (");
                // The IN list holds whatever GetQueryBusinessPartnersForLinked returns for the
                // codes. It matches against the receipt's own CardCode, not against U_TORDENIA_LBPA as
                // the delivery queries do.
                query.Append(GetQueryBusinessPartnersForLinked(customerCodes, cultureInfo));
                query.Append(")");
            }

            // Under SQL comparison rules, a row whose U_TORDENIA_EX3P is NULL also fails <> 'Y'. With
            // isFor3PL set, only rows holding a non-NULL value other than 'Y' remain. Both the
            // header flag and the line flag must pass.
            if (isFor3PL)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "OPDN", "U_TORDENIA_EX3P");
                query.Append(" <> 'Y'");
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "PDN1",
                    "U_TORDENIA_EX3P");
                query.Append(" <> 'Y'");
            }

            // The grouping key must match the only non-aggregated column in the SELECT.
            query.Append(" GROUP BY ");
            SqlCommandHelper.AddTableColumnName(query, "OCRD", "U_TORDENIA_LBPA");
            return query.ToString();
        }

        /// <summary>
        /// Sums received quantities from PDN1 per U_TORDENIA_LBPA value and item over the inclusive date
        /// range. The joins and filters match the receipt line count query, so the two results stay
        /// comparable.
        /// </summary>
        internal static string GetQueryReceivedQuantitiesPerCustomers(DateTime fromDate, DateTime toDate, Collection<string> customerCodes, bool isFor3PL,
            CultureInfo cultureInfo)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "OCRD", "U_TORDENIA_LBPA");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "PDN1", "ItemCode");
            query.Append(", SUM(");
            SqlCommandHelper.AddTableColumnName(query, "PDN1", "Quantity");
            query.AppendFormat(") as {0}", "Quantity");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("PDN1"));
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OPDN"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "OPDN", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "PDN1", "DocEntry");
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "OCRD", "CardCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "OPDN", "CardCode");

            // The conditions on OCRD and OPDN in this WHERE clause discard lines with no matching
            // header or partner.
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "OCRD", "U_TORDENIA_LBPA");
            query.Append(" IS NOT NULL ");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "OPDN", "DocDate");
            query.AppendFormat(" >= {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(fromDate.Date, cultureInfo));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "OPDN", "DocDate");
            query.AppendFormat(" <= {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(toDate.Date, cultureInfo));
            if (customerCodes != null && customerCodes.Count > 0)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "OPDN", "CardCode");
                query.Append(" IN (");
                query.Append(GetQueryBusinessPartnersForLinked(customerCodes, cultureInfo));
                query.Append(")");
            }

            // With isFor3PL set, the header flag and the line flag must both hold a non-NULL value
            // other than 'Y'.
            if (isFor3PL)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "OPDN", "U_TORDENIA_EX3P");
                query.Append(" <> 'Y'");
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "PDN1",
                    "U_TORDENIA_EX3P");
                query.Append(" <> 'Y'");
            }

            // Each column in the SELECT that is not aggregated must appear in GROUP BY. Changing
            // one list without the other makes the query invalid.
            query.Append(" GROUP BY ");
            SqlCommandHelper.AddTableColumnName(query, "OCRD", "U_TORDENIA_LBPA");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "PDN1", "ItemCode");
            return query.ToString();
        }

        /// <summary>
        /// Counts delivery documents per U_TORDENIA_LBPA value, read from a second partner row. C1 is
        /// the partner on the delivery. C2 is the partner whose CardCode equals C1.U_TORDENIA_LBPA, and
        /// the results are grouped by C2.U_TORDENIA_LBPA.
        /// </summary>
        internal static string GetQueryDeliveriesPerCustomers(DateTime fromDate, DateTime toDate, Collection<string> customerCodes, bool isFor3PL,
            CultureInfo cultureInfo)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "C2", "U_TORDENIA_LBPA");
            // The FROM table is the header table ODLN, so COUNT(1) counts documents, not lines.
            query.Append(", COUNT(1) as Count");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("ODLN"));
            // OCRD is joined twice under the aliases C1 and C2. Every later reference must use an
            // alias, or the column name would be ambiguous.
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            query.Append(" AS ");
            query.Append(SqlCommandHelper.EscapeTableName("C1"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "C1", "CardCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "ODLN", "CardCode");
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            query.Append(" AS ");
            query.Append(SqlCommandHelper.EscapeTableName("C2"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "C2", "CardCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "C1", "U_TORDENIA_LBPA");

            // This query has no IS NOT NULL check on the partners. Deliveries without a C2 match
            // are kept and fall into a group with a NULL key, unless the customer filter below is
            // applied.
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "ODLN", "DocDate");
            query.AppendFormat(" >= {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(fromDate.Date, cultureInfo));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "ODLN", "DocDate");
            query.AppendFormat(" <= {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(toDate.Date, cultureInfo));
            // Here the codes are compared directly with C2.U_TORDENIA_LBPA as a literal list. The
            // receipt queries use a subquery on CardCode instead.
            if (customerCodes != null && customerCodes.Count > 0)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "C2", "U_TORDENIA_LBPA");
                query.Append(" IN (");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(customerCodes, cultureInfo));
                query.Append(")");
            }

            // Only the header flag is checked, because ODLN is the only document table in this
            // query. Headers whose U_TORDENIA_EX3P is NULL are dropped as well.
            if (isFor3PL)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "ODLN", "U_TORDENIA_EX3P");
                query.Append(" <> 'Y'");
            }

            query.Append(" GROUP BY ");
            SqlCommandHelper.AddTableColumnName(query, "C2", "U_TORDENIA_LBPA");
            return query.ToString();
        }

        /// <summary>
        /// Counts delivery lines per C2.U_TORDENIA_LBPA. The partner chain is the same as in the
        /// delivery count query, but each DLN1 row adds 1 to its group.
        /// </summary>
        internal static string GetQueryDeliveryLinesPerCustomers(DateTime fromDate, DateTime toDate, Collection<string> customerCodes, bool isFor3PL,
            CultureInfo cultureInfo)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "C2", "U_TORDENIA_LBPA");
            query.Append(", COUNT(1) as Count");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("DLN1"));
            // ODLN is joined so that the date and flag filters, which sit on the header, can be
            // applied to each line.
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("ODLN"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "ODLN", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "DLN1", "DocEntry");
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            query.Append(" AS ");
            query.Append(SqlCommandHelper.EscapeTableName("C1"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "C1", "CardCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "ODLN", "CardCode");
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            query.Append(" AS ");
            query.Append(SqlCommandHelper.EscapeTableName("C2"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "C2", "CardCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "C1", "U_TORDENIA_LBPA");

            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "ODLN", "DocDate");
            query.AppendFormat(" >= {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(fromDate.Date, cultureInfo));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "ODLN", "DocDate");
            query.AppendFormat(" <= {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(toDate.Date, cultureInfo));
            if (customerCodes != null && customerCodes.Count > 0)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "C2", "U_TORDENIA_LBPA");
                query.Append(" IN (");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(customerCodes, cultureInfo));
                query.Append(")");
            }

            // With isFor3PL set, the header flag and the line flag must both hold a non-NULL value
            // other than 'Y'.
            if (isFor3PL)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "ODLN", "U_TORDENIA_EX3P");
                query.Append(" <> 'Y'");
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "DLN1", "U_TORDENIA_EX3P");
                query.Append(" <> 'Y'");
            }

            query.Append(" GROUP BY ");
            SqlCommandHelper.AddTableColumnName(query, "C2", "U_TORDENIA_LBPA");
            return query.ToString();
        }

        /// <summary>
        /// Sums delivered quantities from DLN1 per C2.U_TORDENIA_LBPA value and item. The partner chain
        /// is C1, the partner on the delivery, then C2 reached through C1.U_TORDENIA_LBPA.
        /// </summary>
        internal static string GetQueryDeliveredQuantitiesPerCustomers(DateTime fromDate, DateTime toDate, Collection<string> customerCodes, bool isFor3PL,
            CultureInfo cultureInfo)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "C2", "U_TORDENIA_LBPA");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "DLN1", "ItemCode");
            query.Append(", SUM(");
            SqlCommandHelper.AddTableColumnName(query, "DLN1", "Quantity");
            query.AppendFormat(") as {0}", "Quantity");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("DLN1"));
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("ODLN"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "ODLN", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "DLN1", "DocEntry");
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            query.Append(" AS ");
            query.Append(SqlCommandHelper.EscapeTableName("C1"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "C1", "CardCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "ODLN", "CardCode");
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            query.Append(" AS ");
            query.Append(SqlCommandHelper.EscapeTableName("C2"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "C2", "CardCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "C1", "U_TORDENIA_LBPA");

            // Requiring C1 and C2 to exist drops lines whose partner, or linked partner, cannot be
            // resolved. Without this check those lines would be summed under a NULL key.
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "C1", "CardCode");
            query.Append(" IS NOT NULL ");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "C2", "CardCode");
            query.Append(" IS NOT NULL ");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "ODLN", "DocDate");
            query.AppendFormat(" >= {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(fromDate.Date, cultureInfo));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "ODLN", "DocDate");
            query.AppendFormat(" <= {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(toDate.Date, cultureInfo));
            if (customerCodes != null && customerCodes.Count > 0)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "C2", "U_TORDENIA_LBPA");
                query.Append(" IN (");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(customerCodes, cultureInfo));
                query.Append(")");
            }

            if (isFor3PL)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "ODLN", "U_TORDENIA_EX3P");
                query.Append(" <> 'Y'");
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "DLN1", "U_TORDENIA_EX3P");
                query.Append(" <> 'Y'");
            }

            // The GROUP BY columns must stay in step with the SELECT list.
            query.Append(" GROUP BY ");
            SqlCommandHelper.AddTableColumnName(query, "C2", "U_TORDENIA_LBPA");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "DLN1", "ItemCode");
            return query.ToString();
        }

        /// <summary>
        /// Returns ITM1.Price for the item on the price list that the partner's OCRD.ListNum points
        /// to. The builder comes from dbTool, so WITH_NOLOCK is supplied by the builder for the
        /// current database.
        /// </summary>
        internal static string GetQueryItemPriceForBusinessPartner(string itemCode, string cardCode, CultureInfo cultureInfo, DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder(false);
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "ITM1", "Price");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("ITM1"));
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // The lock hint is appended directly after the table name it applies to, before ON.
            // Moving it elsewhere would attach it to the wrong part of the statement.
            query.Append(query.WITH_NOLOCK);
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "ITM1", "ItemCode");
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "OCRD", "ListNum");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "ITM1", "PriceList");
            // The item is matched through TORDENIA_OITM_MANAGED_BY_TORDENIA. An item with no row in that
            // table returns no price. Each price list row that matches both the item and the
            // partner becomes a result row.
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            query.AppendFormat(" = {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "OCRD", "CardCode");
            query.AppendFormat(" = {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, cultureInfo));
            return query.ToString();
        }
        
        /// <summary>
        /// Lists inventory rows with item, storage location, quantity and the owner's U_TORDENIA_LBPA
        /// value. Rows are not aggregated, so the caller receives one row per TORDENIA_INVT row.
        /// </summary>
        internal static string GetQueryInventoryTotalForThreePLInvoicing(bool onlyBinLocations, Collection<string> customerCodes, string locationTypeCode, CultureInfo cultureInfo, DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder(false);
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVT", "ItemCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVT", "StorLocCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVT", "Quantity");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "OCRD", "U_TORDENIA_LBPA");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSBI"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSBI", "Code");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVT", "StorLocCode");
            // TORDENIA_OSSL is keyed on the same Code as TORDENIA_OSBI. A location type can therefore only
            // be found for storage locations that also have a TORDENIA_OSBI row.
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "Code");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSBI", "Code");
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            query.Append(query.WITH_NOLOCK);
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVT", "ItemCode");
            // The owner is taken from TORDENIA_OITM_MANAGED_BY_TORDENIA.CardCode. Stock whose item has no
            // owning partner is removed by the IS NOT NULL check below.
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "OCRD", "CardCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "CardCode");

            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "OCRD", "CardCode");
            query.Append(" IS NOT NULL ");

            // When onlyBinLocations is set, only rows whose storage location has a TORDENIA_OSBI row
            // are kept.
            if (onlyBinLocations)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSBI", "Code");
                query.Append(" IS NOT NULL");
            }
            
            // A null or empty locationTypeCode skips this filter. When the filter is given, it
            // also removes every location without a TORDENIA_OSBI row, because TORDENIA_OSSL is reached
            // through TORDENIA_OSBI.
            if (!string.IsNullOrEmpty(locationTypeCode))
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "LocationType");
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationTypeCode, cultureInfo));
            }

            // A null or empty customerCodes keeps all owners. Otherwise the codes are compared
            // with the owner's U_TORDENIA_LBPA, not with its CardCode.
            if (customerCodes != null && customerCodes.Count > 0)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "OCRD", "U_TORDENIA_LBPA");
                query.Append(" IN (");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(customerCodes, cultureInfo));
                query.Append(")");
            }

            return query.ToString();
        }
    }
}
