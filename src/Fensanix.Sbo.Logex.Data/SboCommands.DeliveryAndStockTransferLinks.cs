using System;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using System.Text;
using System.Linq;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System.Globalization;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        #region SalesShipping Link Actions

        /// <summary>
        /// Returns with sql query, what updates the SalesShipping document key and line for the Link table.
        /// The where clause uses the table's internal key value.
        /// </summary>
        /// <param name="line">Link line contains the internal key and the values to update. </param>
        /// <param name="cultureInfo">Culture info for database string writing. </param>
        /// <param name="dbTool">Database tool object. </param>
        public static string GetQueryUpdateSalesShippingLinkUsingDLPLKey(TordeniaLinkSalesDeliveryNoteLinePickListLine line, CultureInfo cultureInfo, DbTool dbTool)
        {
            // This builds the single-line form of the sales shipping update. The WHERE clause
            // comes from AddWhereClauseForUpdateSalesShippingLinkUsingDLPLKey, so its rules decide
            // which rows are hit.
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);

            qryBuilder.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));
            qryBuilder.Append(" SET ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "TordeniaSalesShippingDocEntry");
            // Value throws InvalidOperationException when the nullable sales shipping entry is
            // empty, so the caller must set both shipping fields before building the query.
            qryBuilder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue(line.TordeniaSalesShippingDocEntry.Value, cultureInfo));
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "TordeniaSalesShippingLineNum");
            qryBuilder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue(line.TordeniaSalesShippingLineNum.Value, cultureInfo));

            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "Version");
            qryBuilder.Append("=");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "Version");
            // Every update adds one to Version, so a reader that stored the old Version can tell
            // the row has changed since it read it.
            qryBuilder.Append("+1");

            AddWhereClauseForUpdateSalesShippingLinkUsingDLPLKey(qryBuilder, line, cultureInfo);
            return qryBuilder.ToString();
        }

        /// <summary>
        /// Returns with sql query, what updates the SalesShipping document key and line for the Link table.
        /// The where clause uses the table's internal key value.
        /// </summary>
        /// <param name="linesToUpdate">Links lines contains the internal key and the values to update. </param>
        /// <param name="cultureInfo">Culture info for database string writing. </param>
        /// <param name="dbTool">Database tool object. </param>
        public static string GetQueryUpdateSalesShippingLinkUsingDLPLKey_MSSQL(TordeniaLinkSalesDeliveryNoteLinePickListLine[] linesToUpdate, CultureInfo cultureInfo, DbTool dbTool)
        {
            // This builds one batch with one UPDATE per link line. All lines go to the database in
            // a single round trip, and the batch returns the total number of changed rows.
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);

            // The batch counts rows in @ra and returns it with one final SELECT, so the caller
            // gets a single number for the whole batch. This T-SQL syntax (DECLARE, @@ROWCOUNT) is
            // why the method is SQL Server only.
            qryBuilder.Append("DECLARE @ra INT; SET @ra=0;\r\n");

            foreach (TordeniaLinkSalesDeliveryNoteLinePickListLine line in linesToUpdate)
            {
                qryBuilder.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));
                qryBuilder.Append(" SET ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "TordeniaSalesShippingDocEntry");
                qryBuilder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue(line.TordeniaSalesShippingDocEntry.Value, cultureInfo));
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "TordeniaSalesShippingLineNum");
                qryBuilder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue(line.TordeniaSalesShippingLineNum.Value, cultureInfo));
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "Version");
                qryBuilder.Append("=");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "Version");
                qryBuilder.Append("+1");

                AddWhereClauseForUpdateSalesShippingLinkUsingDLPLKey(qryBuilder, line, cultureInfo);
                // @@ROWCOUNT must be read right after each UPDATE, since any later statement
                // resets it. A line whose WHERE clause matches nothing adds 0, so the total can be
                // less than linesToUpdate.Length.
                qryBuilder.Append("; SET @ra=@ra+@@ROWCOUNT;\r\n");
            }

            // With an empty linesToUpdate array the batch only declares @ra and returns 0.
            qryBuilder.Append("SELECT @ra;");
            return qryBuilder.ToString();
        }

        #endregion


        #region SalesDelivery Link Actions

        /// <summary>
        /// Appends the where clause to the given query builder, what is used for SalesDelivery line linking. 
        /// This clause finds the line in the LINK tabel with the given values.
        /// </summary>
        /// <param name="qryBuilder">Query builder object, where the current query builds up. </param>
        /// <param name="line">Link line contains the original key to find the line. </param>
        /// <param name="cultureInfo">Culture info for database string writing. </param>
        private static void AddWhereClauseForUpdateSalesDeliveryLinkUsingPickListLineAndMoveLine(DbQueryBuilder qryBuilder, TordeniaLinkSalesDeliveryNoteLinePickListLine line, CultureInfo cultureInfo)
        {
            qryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "PickListLineDocEntry");
            qryBuilder.AppendFormat("={0}", SqlCommandHelper.FormatAndEscapeColumnValue(line.PickListLineDocEntry, cultureInfo));
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "PickListLineLineNum");
            // SQL "= NULL" is never true, so a missing pick list line number must be written as IS
            // NULL for rows without a line number to match.
            if (line.PickListLineLineNum.HasValue)
            {
                qryBuilder.AppendFormat("={0}", SqlCommandHelper.FormatAndEscapeColumnValue(line.PickListLineLineNum, cultureInfo));
            }
            else
            {
                qryBuilder.Append(" IS NULL ");
            }

            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "MoveLineDocEntry");
            qryBuilder.AppendFormat("={0}", SqlCommandHelper.FormatAndEscapeColumnValue(line.MoveLineDocEntry, cultureInfo));
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "MoveLineLineNum");
            qryBuilder.AppendFormat("={0}", SqlCommandHelper.FormatAndEscapeColumnValue(line.MoveLineLineNum, cultureInfo));
            // The link row is only matched while it has no sales delivery line. Once linked, the
            // same pick list line and move line no longer match, so a repeated call updates 0
            // rows.
            qryBuilder.AppendFormat(" AND {0} IS NULL", SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "SalesDeliveryNoteLineDocEntry"));
        }

        /// <summary>
        /// Builds up the sql query, what returns the LINK unique key with the given pick list line timestamp. 
        /// This is used for updating the saleses delivery link.
        /// </summary>
        /// <param name="line">Link line contains the original key to find the line. </param>
        /// <param name="cultureInfo">Culture info for database string writing. </param>
        /// <param name="dbTool">Database tool object. </param>
        public static string GetQueryUnlinkedSalesDeliveryLinkUsingPickListLineAndMoveLine(TordeniaLinkSalesDeliveryNoteLinePickListLine line, CultureInfo cultureInfo, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);
            qryBuilder.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "InternalKey"));
            qryBuilder.AppendFormat("FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));

            // The SELECT uses the same WHERE clause as the matching UPDATE, so it returns exactly
            // the rows that UPDATE would change.
            AddWhereClauseForUpdateSalesDeliveryLinkUsingPickListLineAndMoveLine(qryBuilder, line, cultureInfo);
            return qryBuilder.ToString();
        }

        /// <summary>
        /// Builds up the sql query, what updates the SalesDelivery document key and line for the Link table.
        /// The where clause uses the table's original key values (pick list timestamp).
        /// </summary>
        /// <param name="line">Link line contains the original key to find the line and the values to update. </param>
        /// <param name="cultureInfo">Culture info for database string writing. </param>
        /// <param name="dbTool">Database tool object. </param>
        public static string GetQueryUpdateSalesDeliveryLinkUsingPickListLineAndMoveLine(TordeniaLinkSalesDeliveryNoteLinePickListLine line, CultureInfo cultureInfo, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);

            qryBuilder.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));
            qryBuilder.Append(" SET ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "SalesDeliveryNoteLineDocEntry");
            // Both sales delivery fields must hold values, or Value throws before any SQL is
            // built.
            qryBuilder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue(line.SalesDeliveryNoteLineDocEntry.Value, cultureInfo));
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "SalesDeliveryNoteLineLineNum");
            qryBuilder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue(line.SalesDeliveryNoteLineLineNum.Value, cultureInfo));

            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "Version");
            qryBuilder.Append("=");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "Version");
            qryBuilder.Append("+1");

            // The row is found by the pick list line and move line keys, not by InternalKey. The
            // caller does not need to know the link row's own key.
            AddWhereClauseForUpdateSalesDeliveryLinkUsingPickListLineAndMoveLine(qryBuilder, line, cultureInfo);
            return qryBuilder.ToString();
        }

        /// <summary>
        /// Returns with a sql query, what updates the SalesDelivery document key and line for the Link table.
        /// The where clause uses the table's original key values (pick list timestamp).
        /// </summary>
        /// <param name="linesToUpdate">Link lines contains the original keys to find the lines and the values to update. </param>
        /// <param name="cultureInfo">Culture info for database string writing. </param>
        /// <param name="dbTool">Database tool object. </param>
        public static string GetQueryUpdateSalesDeliveryLinkUsingPickListLineAndMoveLine_MSSQL(TordeniaLinkSalesDeliveryNoteLinePickListLine[] linesToUpdate, CultureInfo cultureInfo, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);

            qryBuilder.Append("DECLARE @ra INT; SET @ra=0;\r\n");

            foreach (TordeniaLinkSalesDeliveryNoteLinePickListLine line in linesToUpdate)
            {
                qryBuilder.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));
                qryBuilder.Append(" SET ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "SalesDeliveryNoteLineDocEntry");
                qryBuilder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue(line.SalesDeliveryNoteLineDocEntry.Value, cultureInfo));
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "SalesDeliveryNoteLineLineNum");
                qryBuilder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue(line.SalesDeliveryNoteLineLineNum.Value, cultureInfo));

                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "Version");
                qryBuilder.Append("=");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "Version");
                qryBuilder.Append("+1");

                AddWhereClauseForUpdateSalesDeliveryLinkUsingPickListLineAndMoveLine(qryBuilder, line, cultureInfo);
                qryBuilder.Append("; SET @ra=@ra+@@ROWCOUNT;\r\n");
            }

            qryBuilder.Append("SELECT @ra;");
            return qryBuilder.ToString();
        }

        /// <summary>
        /// Appends the where clause to the given query builder, what is used for SalesDelivery line linking. 
        /// This clause finds the line in the LINK tabel with the given values.
        /// </summary>
        /// <param name="qryBuilder">Query builder where the current query builds up. </param>
        /// <param name="line">Link line contains the internal key and the values to update. </param>
        /// <param name="cultureInfo">Culture info for database string writing. </param>
        private static void AddWhereClauseForUpdateSalesDeliveryLinkUsingDLPLKey(DbQueryBuilder qryBuilder, TordeniaLinkSalesDeliveryNoteLinePickListLine line, CultureInfo cultureInfo)
        {
            qryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "InternalKey");
            qryBuilder.AppendFormat("={0}", SqlCommandHelper.FormatAndEscapeColumnValue(line.InternalKey, cultureInfo));
            // The IS NULL guard makes the update apply only to a link that has no sales delivery
            // line yet. A second update for the same InternalKey matches no row, so an already
            // linked line is never overwritten.
            qryBuilder.AppendFormat(" AND {0} IS NULL", SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "SalesDeliveryNoteLineDocEntry"));
        }

        /// <summary>
        /// Builds up the sql query, what returns the LINK unique key with the given pick list line timestamp. 
        /// This is used for updating the SalesDelivery link.
        /// </summary>
        /// <param name="line">Link line contains the original key to find the line. </param>
        /// <param name="cultureInfo">Culture info for database string writing. </param>
        /// <param name="dbTool">Database tool object. </param>
        public static string GetQueryUnlinkedSalesDeliveryLinkUsingDLPLKey(TordeniaLinkSalesDeliveryNoteLinePickListLine line, CultureInfo cultureInfo, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);
            qryBuilder.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "InternalKey"));
            qryBuilder.AppendFormat("FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));

            // Shares its WHERE clause with GetQueryUpdateSalesDeliveryLinkUsingDLPLKey, so it
            // returns the row that update would change, or nothing when the row is already linked.
            AddWhereClauseForUpdateSalesDeliveryLinkUsingDLPLKey(qryBuilder, line, cultureInfo);
            return qryBuilder.ToString();
        }

        /// <summary>
        /// Builds up the sql query, what updates the SalesDelivery document key and line for the Link table. 
        /// The where clause uses the table's internal key value.
        /// </summary>
        /// <param name="line">Link line contains the internal key and the values to update. </param>
        /// <param name="cultureInfo">Culture info for database string writing. </param>
        /// <param name="dbTool">Database tool object. </param>
        public static string GetQueryUpdateSalesDeliveryLinkUsingDLPLKey(TordeniaLinkSalesDeliveryNoteLinePickListLine line, CultureInfo cultureInfo, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);

            qryBuilder.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));
            qryBuilder.Append(" SET ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "SalesDeliveryNoteLineDocEntry");
            qryBuilder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue(line.SalesDeliveryNoteLineDocEntry.Value, cultureInfo));
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "SalesDeliveryNoteLineLineNum");
            qryBuilder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue(line.SalesDeliveryNoteLineLineNum.Value, cultureInfo));

            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "Version");
            qryBuilder.Append("=");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "Version");
            qryBuilder.Append("+1");

            AddWhereClauseForUpdateSalesDeliveryLinkUsingDLPLKey(qryBuilder, line, cultureInfo);
            return qryBuilder.ToString();
        }

        /// <summary>
        /// Returns with a sql query, what updates the SalesDelivery document key and line for the Link table. 
        /// The where clause uses the table's internal key value.
        /// </summary>
        /// <param name="linesToUpdate">Link lines contains the internal key and the values to update. </param>
        /// <param name="cultureInfo">Culture info for database string writing. </param>
        /// <param name="dbTool">Database tool object. </param>
        public static string GetQueryUpdateSalesDeliveryLinkUsingDLPLKey_MSSQL(TordeniaLinkSalesDeliveryNoteLinePickListLine[] linesToUpdate, CultureInfo cultureInfo, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);

            qryBuilder.Append("DECLARE @ra INT; SET @ra=0;\r\n");

            foreach (TordeniaLinkSalesDeliveryNoteLinePickListLine line in linesToUpdate)
            {
                qryBuilder.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));
                qryBuilder.Append(" SET ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "SalesDeliveryNoteLineDocEntry");
                qryBuilder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue(line.SalesDeliveryNoteLineDocEntry.Value, cultureInfo));
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "SalesDeliveryNoteLineLineNum");
                qryBuilder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue(line.SalesDeliveryNoteLineLineNum.Value, cultureInfo));

                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "Version");
                qryBuilder.Append("=");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "Version");
                qryBuilder.Append("+1");

                AddWhereClauseForUpdateSalesDeliveryLinkUsingDLPLKey(qryBuilder, line, cultureInfo);
                qryBuilder.Append("; SET @ra=@ra+@@ROWCOUNT;\r\n");
            }

            qryBuilder.Append("SELECT @ra;");
            return qryBuilder.ToString();
        }

        #endregion SalesDelivery Link Actions


        #region StockTransfer Link Actions

        /// <summary>
        /// Appends the where clause to the given query builder, what is used for StockTransfer line linking. 
        /// This clause finds the line in the LINK table with the given values.
        /// </summary>
        /// <param name="qryBuilder">Query builder where the current query is built up. </param>
        /// <param name="line">Link line contains the internal key and the values to update. </param>
        /// <param name="cultureInfo">Culture info for database string writing. </param>
        private static void AddWhereClauseForUpdateStockTransferLinkUsingDLPLKey(DbQueryBuilder qryBuilder, TordeniaLinkSalesDeliveryNoteLinePickListLine line, CultureInfo cultureInfo)
        {
            qryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "InternalKey");
            qryBuilder.AppendFormat("={0}", SqlCommandHelper.FormatAndEscapeColumnValue(line.InternalKey, cultureInfo));
            // The IS NULL guard means only link rows without a stock transfer are selected or
            // updated, so an existing stock transfer link is never replaced.
            qryBuilder.AppendFormat(" AND {0} IS NULL", SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "StockTransferDocEntry"));
        }

        /// <summary>
        /// Builds up the sql query, what returns the LINK unique key with the given pick list line timestamp. 
        /// This is used for updating the stock transfer link.
        /// </summary>
        /// <param name="line">Link line contains the original key to find the line. </param>
        /// <param name="cultureInfo">Culture info for database string writing. </param>
        /// <param name="dbTool">Database tool object. </param>
        public static string GetQueryUnlinkedStockTransferLinkUsingDLPLKey(TordeniaLinkSalesDeliveryNoteLinePickListLine line, CultureInfo cultureInfo, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);
            qryBuilder.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "InternalKey"));
            qryBuilder.AppendFormat("FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));

            // Shares its WHERE clause with the stock transfer update, so an empty result means the
            // row is missing or already has a stock transfer.
            AddWhereClauseForUpdateStockTransferLinkUsingDLPLKey(qryBuilder, line, cultureInfo);
            return qryBuilder.ToString();
        }

        /// <summary>
        /// Builds up the sql query, what updates the StockTransfer document key and line for the Link table. 
        /// The where clause uses the table's internal key value.
        /// </summary>
        /// <param name="line">Link line contains the internal key and the values to update. </param>
        /// <param name="cultureInfo">Culture info for database string writing. </param>
        /// <param name="dbTool">Database tool object. </param>
        public static string GetQueryUpdateStockTransferLinkUsingDLPLKey(TordeniaLinkSalesDeliveryNoteLinePickListLine line, CultureInfo cultureInfo, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);

            qryBuilder.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));
            qryBuilder.Append(" SET ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "StockTransferDocEntry");
            // Both stock transfer fields must hold values, or Value throws before any SQL is
            // built.
            qryBuilder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue(line.StockTransferDocEntry.Value, cultureInfo));
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "StockTransferLineNum");
            qryBuilder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue(line.StockTransferLineNum.Value, cultureInfo));

            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "Version");
            qryBuilder.Append("=");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "Version");
            qryBuilder.Append("+1");

            AddWhereClauseForUpdateStockTransferLinkUsingDLPLKey(qryBuilder, line, cultureInfo);
            return qryBuilder.ToString();
        }

        /// <summary>
        /// Returns with sql query, what updates the StockTransfer document key and line for the Link table. 
        /// The where clause uses the table's internal key value.
        /// </summary>
        /// <param name="linesToUpdate">Link lines contains the internal key and the values to update. </param>
        /// <param name="cultureInfo">Culture info for database string writing. </param>
        /// <param name="dbTool">Database tool object. </param>
        public static string GetQueryUpdateStockTransferLinkUsingDLPLKey_MSSQL(TordeniaLinkSalesDeliveryNoteLinePickListLine[] linesToUpdate, CultureInfo cultureInfo, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);

            qryBuilder.Append("DECLARE @ra INT; SET @ra=0;\r\n");

            foreach (TordeniaLinkSalesDeliveryNoteLinePickListLine line in linesToUpdate)
            {
                qryBuilder.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"));
                qryBuilder.Append(" SET ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "StockTransferDocEntry");
                qryBuilder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue(line.StockTransferDocEntry.Value, cultureInfo));
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "StockTransferLineNum");
                qryBuilder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue(line.StockTransferLineNum.Value, cultureInfo));
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "Version");
                qryBuilder.Append("=");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DLPL", "Version");
                qryBuilder.Append("+1");

                AddWhereClauseForUpdateStockTransferLinkUsingDLPLKey(qryBuilder, line, cultureInfo);
                qryBuilder.Append("; SET @ra=@ra+@@ROWCOUNT;\r\n");
            }

            qryBuilder.Append("SELECT @ra;");
            return qryBuilder.ToString();
        }

        #endregion StockTransfer Link Actions

        #region PickList
        /// <summary>
        /// Returns a query that counts from pick list headers how many lines have open line statuses.
        /// </summary>
        /// <param name="pickListDocEntry"> The pickl list document entry. </param>
        /// <param name="cultureInfo"> Culture info for formatting string values to query. </param>
        /// <returns> The query string. </returns>
        public static string GetQueryCountNotClosedPickListLines(int pickListDocEntry, CultureInfo cultureInfo)
        {
            // A plain StringBuilder is used here instead of a DbTool query builder, so this query
            // takes no database tool.
            StringBuilder commandStringBuilder = new StringBuilder();
            commandStringBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(commandStringBuilder, "TORDENIA_PLHE", "DocEntry");
            commandStringBuilder.Append(", COUNT( ");
            // The count is over a column of the joined line table. A header with no matching lines
            // gives 0, not 1 as COUNT(*) would.
            SqlCommandHelper.AddTableColumnName(commandStringBuilder, "TORDENIA_PLLI", "DocEntry");
            commandStringBuilder.Append(" ) AS NotClosedLines");
            commandStringBuilder.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            // The status filter sits in the LEFT JOIN condition, not in WHERE. A header whose
            // lines are all 'C' or 'F' still returns one row, with a count of 0, instead of no
            // row.
            commandStringBuilder.AppendFormat(" LEFT JOIN {0} ON ", SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            SqlCommandHelper.AddTableColumnName(commandStringBuilder, "TORDENIA_PLHE", "DocEntry");
            commandStringBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(commandStringBuilder, "TORDENIA_PLLI", "DocEntry");
            commandStringBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(commandStringBuilder, "TORDENIA_PLLI", "LineStatus");
            // Lines with status 'C' or 'F' are left out of the count. For example, statuses O, C,
            // F, O give NotClosedLines = 2.
            commandStringBuilder.AppendFormat(" NOT IN ( {0}, {1} )",
                                                SqlCommandHelper.FormatAndEscapeColumnValue('C', cultureInfo),
                                                SqlCommandHelper.FormatAndEscapeColumnValue('F', cultureInfo));
            commandStringBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(commandStringBuilder, "TORDENIA_PLHE", "DocEntry");
            // Filtering on a single header DocEntry means the query returns at most one row. It
            // returns no row when the pick list does not exist.
            commandStringBuilder.AppendFormat(" = {0}",
                                                SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, cultureInfo));
            // The GROUP BY is needed because the header DocEntry is selected next to an aggregate.
            commandStringBuilder.Append(" GROUP BY ");
            SqlCommandHelper.AddTableColumnName(commandStringBuilder, "TORDENIA_PLHE", "DocEntry");
            return commandStringBuilder.ToString();
        }
        #endregion
        
        #region Route Templates

        /// <summary>
        /// Returns a query string for getting the list of available route templates.
        /// </summary>
        internal static string GetQuerySelectRouteTemplates()
        {
            StringBuilder querySelectRouteTemplates = new StringBuilder();

            querySelectRouteTemplates.Append("SELECT ");
            querySelectRouteTemplates.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_RTTH"));
            querySelectRouteTemplates.Append(".");
            querySelectRouteTemplates.Append(SqlCommandHelper.EscapeColumnName("Code"));
            querySelectRouteTemplates.Append(", ");
            querySelectRouteTemplates.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_RTTH"));
            querySelectRouteTemplates.Append(".");
            querySelectRouteTemplates.Append(SqlCommandHelper.EscapeColumnName("Name"));
            querySelectRouteTemplates.Append(" FROM ");
            // The table name is escaped with EscapeColumnName, the same helper used for the
            // columns.
            querySelectRouteTemplates.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_RTTH"));
            // The ORDER BY text is added with no space on either side, so spacing depends on the
            // escaped names around it.
            querySelectRouteTemplates.Append("ORDER BY");
            querySelectRouteTemplates.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_RTTH"));
            querySelectRouteTemplates.Append(".");
            querySelectRouteTemplates.Append(SqlCommandHelper.EscapeColumnName("Code"));

            return querySelectRouteTemplates.ToString();
        }

        #endregion // Route Templates

        #region // Production orders

        /// <summary>
        /// Creates query to select all the relevant data of production orders.
        /// </summary>
        public static string GetQuerySelectProductionOrder()
        {
            StringBuilder querySelectRouteTemplates = new StringBuilder();

            querySelectRouteTemplates.Append("SELECT ");
            // Reads the production order table OWOR with no filter, so every production order is
            // returned, sorted by DocEntry.
            querySelectRouteTemplates.Append(SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"));
            querySelectRouteTemplates.Append(", ");
            querySelectRouteTemplates.Append(SqlCommandHelper.EscapeTableColumnName("OWOR", "DocNum"));
            querySelectRouteTemplates.Append(", ");
            querySelectRouteTemplates.Append(SqlCommandHelper.EscapeTableColumnName("OWOR", "Type"));
            querySelectRouteTemplates.Append(", ");
            querySelectRouteTemplates.Append(SqlCommandHelper.EscapeTableColumnName("OWOR", "DueDate"));
            querySelectRouteTemplates.Append(", ");
            querySelectRouteTemplates.Append(SqlCommandHelper.EscapeTableColumnName("OWOR", "ItemCode"));
            querySelectRouteTemplates.Append(" FROM ");
            querySelectRouteTemplates.Append(SqlCommandHelper.EscapeColumnName("OWOR"));
            // The ORDER BY text is added with no surrounding spaces, so it runs directly into the
            // escaped table name and column before and after it.
            querySelectRouteTemplates.Append("ORDER BY");
            querySelectRouteTemplates.Append(SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"));

            return querySelectRouteTemplates.ToString();
        }
        #endregion // Production orders 
    }
}
