/*
 * Builds the SQL text that the sales delivery controller runs. It uses the connection's query
 * builder for table and column names and SqlCommandHelper for literal values. One query returns
 * the open delivery stock records for given sales orders and pick lists. The other returns the
 * open non-inventory lines of given sales orders. The selected column names are the ones the
 * controller reads back by name.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using System.Collections.Generic;

namespace Fensanix.Sbo.Logex.Ixvatix
{
    /// <summary>
    /// Static and stateless; each method only builds a string and does not touch the database.
    /// </summary>
    public static class SboCommands
    {
        /// <summary>
        /// Retrieve lines from pick list which have an open quantity
        /// </summary>
        /// <param name="pickListEntries">List of Pick list entries</param>
        /// <param name="salesOrderDocEntries">List of DocEntry of the sales order</param>
        /// <param name="dbTool">dbTool</param>
        /// <returns>Lines of the pick list</returns>
        public static string SalesOrderLinesForDeliveryStockCreation(List<int> pickListEntries, List<int> salesOrderDocEntries, DbTool dbTool)
        {
            // A null or empty list becomes a list holding only -1, so the IN clause below is never
            // empty.
            if (pickListEntries == null || pickListEntries.Count == 0)
                pickListEntries = new List<int> { -1 };

            if (salesOrderDocEntries == null || salesOrderDocEntries.Count == 0)
                salesOrderDocEntries = new List<int> { -1 };

            // The joins are left joins, but the WHERE test on RDR1.DocEntry drops records with no
            // matching order line, since a missing row gives NULL. Only the TORDENIA_LUID join
            // stays optional, so SSCC is null when a record has no logistic unit. Only records
            // with a quantity above 0 and status 'O' are returned.
            var query = dbTool.GetQueryBuilder()
                    .Select.EscTableColumnName("RDR1", "DocEntry").Comma
                        .EscTableColumnName("RDR1", "LineNum").Comma
                        .EscTableColumnName("RDR1", "ItemCode").Comma
                        .EscTableColumnName("RDR1", "Dscription").Comma
                        .EscTableColumnName("RDR1", "NumPerMsr").Comma
                        .EscTableColumnName("TORDENIA_Q_DESC", "Quantity").Comma
                        .EscTableColumnName("TORDENIA_Q_DESC", "LUID").Comma
                        .EscTableColumnName("TORDENIA_LUID", "SSCC").Comma
                        .EscTableColumnName("TORDENIA_Q_DESC", "LocationCode").Comma
                        .EscTableColumnName("TORDENIA_Q_DESC", "InternalKey").From.CRLF
                    .EscTableName("TORDENIA_Q_DESC").CRLF
                    .LeftJoin.EscTableName("RDR1").On.EscTableColumnName("RDR1", "DocEntry").Eq
                    .EscTableColumnName("TORDENIA_Q_DESC", "SalesOrderDocEntry").And
                    .EscTableColumnName("RDR1", "LineNum").Eq.EscTableColumnName("TORDENIA_Q_DESC", "SalesOrderLineNum").CRLF
                    .LeftJoin.EscTableName("TORDENIA_LUID").On.EscTableColumnName("TORDENIA_Q_DESC", "LUID").Eq
                    .EscTableColumnName("TORDENIA_LUID", "InternalKey").CRLF
                    .Where.CRLF
                        .EscTableColumnName("RDR1", "DocEntry").In.Append(" (")
                        .Append(SqlCommandHelper.FormatAndEscapeColumnValue(salesOrderDocEntries, dbTool.CultureInfo)).Append(")").And.CRLF
                        .EscTableColumnName("TORDENIA_Q_DESC", "PickListDocEntry").In.Append(" (")
                        .Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListEntries, dbTool.CultureInfo)).Append(")").And.CRLF
                        .EscTableColumnName("TORDENIA_Q_DESC", "Quantity").Gt.Append(SqlCommandHelper.FormatAndEscapeColumnValue(0, dbTool.CultureInfo)).And.CRLF
                        .EscTableColumnName("TORDENIA_Q_DESC", "LineStatus").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbTool.CultureInfo)).CRLF;

            return query.ToString();
        }

        /// <summary>
        /// Retrieve open non-inventory lines of the sales orders
        /// </summary>
        /// <param name="salesOrderDocNums">List of DocEntry of the sales orders</param>
        /// <param name="dbTool">dbTool</param>
        /// <returns>Lines of the documents</returns> 
        public static string OpenNoninventorySalesOrderLines(List<int> salesOrderDocNums, DbTool dbTool)
        {
            // Same replacement as in the other query, so a null or empty list still gives an IN
            // clause holding only -1.
            if (salesOrderDocNums == null || salesOrderDocNums.Count == 0)
                salesOrderDocNums = new List<int> { -1 };

            // The WHERE test on OITM.InvntItem = 'N' likewise makes the item join required. Lines
            // must also have an open quantity above 0 and status 'O'. Example: with
            // salesOrderDocNums {5, 7}, only matching lines of orders 5 and 7 are returned.
            var query = dbTool.GetQueryBuilder()
                    .Select.EscTableColumnName("RDR1", "DocEntry").Comma 
                    .EscTableColumnName("RDR1", "LineNum").Comma 
                    .EscTableColumnName("RDR1", "ItemCode").Comma 
                    .EscTableColumnName("RDR1", "NumPerMsr").Comma 
                    .EscTableColumnName("OITM", "ItemName").Comma 
                    .EscTableColumnName("RDR1", "OpenQty").From.CRLF
                    .EscTableName("RDR1").CRLF
                    .LeftJoin.EscTableName("OITM").On.EscTableColumnName("RDR1", "ItemCode").Eq.EscTableColumnName("OITM", "ItemCode").CRLF
                    .Where.CRLF
                       .EscTableColumnName("RDR1", "DocEntry").In.Append(" (").Append(SqlCommandHelper.FormatAndEscapeColumnValue(salesOrderDocNums, dbTool.CultureInfo)).Append(") ").And.CRLF
                       .EscTableColumnName("RDR1", "OpenQty").Gt.Append(SqlCommandHelper.FormatAndEscapeColumnValue(0, dbTool.CultureInfo)).And.CRLF
                       .EscTableColumnName("RDR1", "LineStatus").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbTool.CultureInfo)).And.CRLF
                       .EscTableColumnName("OITM", "InvntItem").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue("N", dbTool.CultureInfo));

            return query.ToString();
        }
    }
}
