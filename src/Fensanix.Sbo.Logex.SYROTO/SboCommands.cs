/*
 * Builds SQL text for this extension as plain strings, with every value formatted with the given
 * culture and inlined as an escaped literal rather than bound as a parameter. The lookups by
 * document number, logistic unit and supplier unit ID use a StringBuilder, while the two view
 * queries use the DbTool's query builder. The pick list robot runs the open sales order query to
 * create proposals and then the proposal view query to turn each proposal into a pick list. The
 * class keeps no state, so the methods can be called in any order.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;

namespace Fensanix.Sbo.Logex.SYROTO
{
    public static class SboCommands
    {
        /// <summary>
        /// Builds an IN list from the given numbers with each value escaped; an empty array
        /// produces "IN ( )".
        /// </summary>
        internal static string GetPurchaseOrderDocNumFromDocEntry(string[] docNums, CultureInfo cultureInfo)
        {
            var sbQuery = new System.Text.StringBuilder();

            sbQuery.AppendFormat("SELECT {0}, {1} ", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocNum"), SqlCommandHelper.EscapeTableColumnName("OPOR", "DocEntry"));
            sbQuery.AppendFormat("\n\r FROM {0} ", SqlCommandHelper.EscapeTableName("OPOR"));
            // Filters on DocNum and returns DocNum with DocEntry, so each result row pairs a
            // requested number with its entry.
            sbQuery.AppendFormat("\n\r WHERE {0} IN ( ", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocNum"));

            // A null array throws on Length here. For {"5", "7"} the loop writes two escaped
            // values with one ", " between them.
            for (int i = 0; i < docNums.Length; i++)
            {
                sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docNums[i], cultureInfo));

                // A comma is added after every element except the last one.
                if (i != docNums.Length - 1)
                {
                    sbQuery.Append(", ");
                }
            }
            // The closing parenthesis is appended whether or not any element was written.
            sbQuery.Append(")"); // Closing the IN list

            return sbQuery.ToString();
        }

        /// <summary>
        /// Selects the InternalKey of every TORDENIA_INVT row on the logistic unit. No aggregate is
        /// applied, so a count comes from the number of rows returned.
        /// </summary>
        internal static string GetCountStockOnLuid(int luid, CultureInfo cultureInfo)
        {
            var sbQuery = new System.Text.StringBuilder();

            sbQuery.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "InternalKey"));
            sbQuery.AppendFormat("\n\r FROM {0} ", SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            // The integer key is formatted with the given culture before it is inlined.
            sbQuery.AppendFormat("\n\r WHERE {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "LogUnitIdentKey"), SqlCommandHelper.FormatAndEscapeColumnValue(luid, cultureInfo));
          
            return sbQuery.ToString();

        }

        /// <summary>
        /// The LEFT JOIN keeps purchase order lines that have no TORDENIA_ASND row; UF1 is then null.
        /// The join also matches on ObjType, so rows from other document types are not joined.
        /// </summary>
        internal static string GetPurchaseOrderLinesOnDocumentLineRefs(Collection<int> docEntries, CultureInfo cultureInfo)
        {
            var sbQuery = new System.Text.StringBuilder();

            sbQuery.AppendFormat("SELECT {0}, {1}, {2}, {3}, {4}, {5}",
                SqlCommandHelper.EscapeTableColumnName("POR1", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("POR1", "LineNum"),
                SqlCommandHelper.EscapeTableColumnName("POR1", "ItemCode"),
                SqlCommandHelper.EscapeTableColumnName("POR1", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName("POR1", "NumPerMsr"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "UF1")
                );
            // Clauses are joined by spaces only, with no line breaks, unlike the other methods
            // that insert "\n\r".
            sbQuery.AppendFormat(" FROM {0} ", SqlCommandHelper.EscapeTableName("POR1"));
            sbQuery.AppendFormat("LEFT JOIN {0} ON {1} = {2} AND {3} = {4} AND {5} = {6}",
                SqlCommandHelper.EscapeTableName("TORDENIA_ASND"),
                SqlCommandHelper.EscapeTableColumnName("POR1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "BaseEntry"),
                SqlCommandHelper.EscapeTableColumnName("POR1", "LineNum"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "BaseLine"),
                SqlCommandHelper.EscapeTableColumnName("POR1", "ObjType"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "BaseType"));

            // An empty collection leaves "IN ( )" with nothing between the parentheses.
            sbQuery.AppendFormat("WHERE {0} IN (", SqlCommandHelper.EscapeTableColumnName("POR1", "DocEntry"));
            foreach (int docEntry in docEntries)
            {
                // With docEntries {10, 11}, 10 is at index 0 and gets a separator, while 11 is at
                // the last index and gets none.
                sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureInfo));
                // IndexOf returns the first occurrence, so if a DocEntry is repeated, a separator
                // is missing and the SQL breaks; the entries must be distinct.
                if ((docEntries.IndexOf(docEntry)) != docEntries.Count - 1)
                {
                    sbQuery.Append(", ");
                }
            }
            sbQuery.Append(" )");

            return sbQuery.ToString();
        }

        internal static string GetLUIDonSupplierLogisticUnitID(string supplierLogisticUnitID, CultureInfo cultureInfo)
        {
            var sbQuery = new System.Text.StringBuilder();

            sbQuery.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_LUID", "InternalKey"));
            sbQuery.AppendFormat("\n\r FROM {0} ", SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            // Every TORDENIA_LUID row with this supplier logistic unit ID is returned, so the
            // caller decides what to do when there are several.
            sbQuery.AppendFormat("\n\r WHERE {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_LUID", "SupplierLogisticUnitID"), SqlCommandHelper.FormatAndEscapeColumnValue(supplierLogisticUnitID, cultureInfo));

            return sbQuery.ToString();
        }

        /// <summary>
        /// Returns open sales orders from the view where U_TORDENIA_SYROTO_BCPL = 'N', in ascending
        /// DocEntry order, so proposals are created in that order.
        /// </summary>
        internal static string GetOpenSalesOrderWithStockStatus(DbTool dbTool)
        {
            var dbQueryBuilder = dbTool.GetQueryBuilder(false);
            // SELECT * returns the columns of both the view and ORDR. The robot reads ObjType,
            // DocEntry and TordeniaWhsCode from these rows by name.
            dbQueryBuilder.Append("SELECT * FROM ");
            SqlCommandHelper.AddTableName(dbQueryBuilder, "TORDENIA_SYROTO_OPEN_SALES_ORDERS_WITH_STOCK_STATUS");
            // The INNER JOIN drops view rows with no matching ORDR row. It is needed because the
            // U_TORDENIA_SYROTO_BCPL filter column comes from ORDR.
            dbQueryBuilder.Append(" INNER JOIN ");
            SqlCommandHelper.AddTableName(dbQueryBuilder, "ORDR");
            dbQueryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "ORDR", "DocEntry");
            dbQueryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "TORDENIA_SYROTO_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "DocEntry");
            // The filter value is the char 'N', formatted and escaped with the DbTool's culture.
            dbQueryBuilder.AppendFormat("\r\n WHERE {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName("ORDR", "U_TORDENIA_SYROTO_BCPL"),
                SqlCommandHelper.FormatAndEscapeColumnValue('N', dbTool.CultureInfo));
            dbQueryBuilder.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "TORDENIA_SYROTO_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "DocEntry");
            dbQueryBuilder.Append(" ASC ");
            return dbQueryBuilder.ToString();
        }
        /// <summary>
        /// Returns every row of the proposals-to-pick-list view ordered by DocEntry; the caller
        /// removes duplicate DocEntry values.
        /// </summary>
        internal static string GetAllProposalsNotLinkedToPickList(DbTool dbTool)
        {
            var dbQueryBuilder = dbTool.GetQueryBuilder(false);
            dbQueryBuilder.Append("SELECT * FROM ");
            SqlCommandHelper.AddTableName(dbQueryBuilder, "TORDENIA_SYROTO_PROPOSALS_TO_PICK_LIST");
            // With no direction given, SQL sorts ascending. Because the robot keeps the first
            // occurrence of each DocEntry, pick lists are created in ascending proposal order.
            dbQueryBuilder.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, "TORDENIA_SYROTO_PROPOSALS_TO_PICK_LIST", "DocEntry");
            return dbQueryBuilder.ToString();
        }
    }
}
