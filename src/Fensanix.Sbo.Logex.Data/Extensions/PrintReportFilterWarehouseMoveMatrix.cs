/*
 * Decides whether a report is printed after a warehouse move is added, by checking a move matrix
 * table for a "Y" print flag between source and destination warehouses. Both PrintReport overloads
 * refuse any other event type. The key overload checks the move directly, while the parameters
 * overload reads a move entry first and falls back to a WTR1 document entry. Each check builds a
 * COUNT query that joins document lines to their source and destination warehouses and appends the
 * shared matrix join. HasRows then binds @docEntry and @printDocuments and prints when the count
 * is positive.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.Reports.Definitions;

namespace Fensanix.Sbo.Logex.Data.Extensions
{
    /// <summary>
    /// Report print filter for warehouse moves: the report is printed when the move (or stock
    /// transfer) goes from a warehouse to a warehouse for which the warehouse move matrix
    /// (@TORDENIA_WSMM) says "Print documents".
    /// </summary>
    public class PrintReportFilterWarehouseMoveMatrix : SboProvider, IPrintReportFilter
    {
        /// <summary>
        /// Static logger shared by all instances, used for the rejection warnings and handed to
        /// RunQuery for the query itself.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The key is the entry of the move.
        /// </summary>
        public bool PrintReport(TordeniaPrintReportEventType eventType, Int32 key, string parameterValue)
        {
            if (eventType != TordeniaPrintReportEventType.WarehouseMoveAdded)
            {
                s_log.WarnFormat("The event type {0} is not supported by this report filter for key '{1}' and " +
                    "value '{2}'. Therefore the report will not be printed.", eventType, key, parameterValue);
                return false;
            }

            // The key goes to the query unchecked, so a zero or negative key simply matches no
            // lines and returns false.
            return IsPrintDocumentsForMove(key);
        }

        /// <summary>
        /// The parameters hold the move entry or the stock transfer entry, under the names of
        /// ReportTypeWarehouseMoveDefinition.
        /// </summary>
        public bool PrintReport(TordeniaPrintReportEventType eventType, TordeniaDictionary<string, object> parameters, string parameterValue)
        {
            // Null parameters are handled like an unsupported event: the same warning is logged
            // and no query runs.
            if (eventType != TordeniaPrintReportEventType.WarehouseMoveAdded || parameters == null)
            {
                s_log.WarnFormat("The event type {0} is not supported by this report filter. Therefore the report will not be printed.", eventType);
                return false;
            }

            // The move entry wins whenever it is positive. For example, a move entry of 0 with a
            // WTR1 entry of 15 skips this branch and runs the WTR1 query for 15.
            int? moveDocEntry = GetEntry(parameters, ReportTypeWarehouseMoveDefinition.Parameters.MoveDocentry.NAME, ReportTypeWarehouseMoveDefinition.Parameters.MoveDocentry.NAME_HANA);
            if (moveDocEntry.HasValue && moveDocEntry.Value > 0)
            {
                return IsPrintDocumentsForMove(moveDocEntry.Value);
            }

            int? stockTransferDocEntry = GetEntry(parameters, ReportTypeWarehouseMoveDefinition.Parameters.StockTransferDocEntry.NAME, ReportTypeWarehouseMoveDefinition.Parameters.StockTransferDocEntry.NAME_HANA);
            if (stockTransferDocEntry.HasValue && stockTransferDocEntry.Value > 0)
            {
                return IsPrintDocumentsForStockTransfer(stockTransferDocEntry.Value);
            }

            // Neither entry is positive, so the result is false with no query and no log entry.
            return false;
        }

        private static int? GetEntry(TordeniaDictionary<string, object> parameters, string name, string nameHana)
        {
            object value;
            // If the first name is present with a null value, the || short-circuits and the HANA
            // name is never tried, so the result is null. Convert.ToInt32 throws on a string that
            // is not a number.
            if ((parameters.TryGetValue(name, out value) || parameters.TryGetValue(nameHana, out value)) && value != null)
            {
                return Convert.ToInt32(value);
            }

            return null;
        }

        private bool IsPrintDocumentsForMove(int moveDocEntry)
        {
            // Inner joins drop any move line whose source or destination location, or matching
            // matrix row, is missing. The count is therefore the number of lines whose location
            // pair, mapped to warehouses, has the print flag set.
            string query =
                "SELECT COUNT(*) AS " + SqlCommandHelper.EscapeColumnName("Cnt") +
                " FROM " + SqlCommandHelper.EscapeTableName("TORDENIA_MVLI") +
                " INNER JOIN " + SqlCommandHelper.EscapeTableName("TORDENIA_OSEL") + " " + SqlCommandHelper.EscapeTableName("SRC") +
                " ON " + SqlCommandHelper.EscapeTableColumnName("SRC", "Code") + " = " + SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVLI", "SrcStorLocCode") +
                " INNER JOIN " + SqlCommandHelper.EscapeTableName("TORDENIA_OSEL") + " " + SqlCommandHelper.EscapeTableName("DST") +
                " ON " + SqlCommandHelper.EscapeTableColumnName("DST", "Code") + " = " + SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVLI", "DestStorLocCode") +
                GetMatrixJoin(SqlCommandHelper.EscapeTableColumnName("SRC", "TordeniaWhsCode"), SqlCommandHelper.EscapeTableColumnName("DST", "TordeniaWhsCode")) +
                " WHERE " + SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVLI", "DocEntry") + " = @docEntry";

            return HasRows(query, moveDocEntry);
        }

        private bool IsPrintDocumentsForStockTransfer(int stockTransferDocEntry)
        {
            // WTR1 lines are mapped through TORDENIA_OSWH by SBO warehouse code, from FromWhsCod
            // and WhsCode, and the matrix is matched on the OSWH Code.
            string query =
                "SELECT COUNT(*) AS " + SqlCommandHelper.EscapeColumnName("Cnt") +
                " FROM " + SqlCommandHelper.EscapeTableName("WTR1") +
                " INNER JOIN " + SqlCommandHelper.EscapeTableName("TORDENIA_OSWH") + " " + SqlCommandHelper.EscapeTableName("SRC") +
                " ON " + SqlCommandHelper.EscapeTableColumnName("SRC", "SboWhsCode") + " = " + SqlCommandHelper.EscapeTableColumnName("WTR1", "FromWhsCod") +
                " INNER JOIN " + SqlCommandHelper.EscapeTableName("TORDENIA_OSWH") + " " + SqlCommandHelper.EscapeTableName("DST") +
                " ON " + SqlCommandHelper.EscapeTableColumnName("DST", "SboWhsCode") + " = " + SqlCommandHelper.EscapeTableColumnName("WTR1", "WhsCode") +
                GetMatrixJoin(SqlCommandHelper.EscapeTableColumnName("SRC", "Code"), SqlCommandHelper.EscapeTableColumnName("DST", "Code")) +
                " WHERE " + SqlCommandHelper.EscapeTableColumnName("WTR1", "DocEntry") + " = @docEntry";

            return HasRows(query, stockTransferDocEntry);
        }

        private static string GetMatrixJoin(string fromWarehouseColumn, string toWarehouseColumn)
        {
            // The two column arguments are already escaped SQL expressions and are inserted as
            // they are. @printDocuments is bound only in HasRows, so any query that uses this join
            // must run through HasRows.
            return " INNER JOIN " + SqlCommandHelper.EscapeTableName(TordeniaWarehouseSerialMoveMatrixTable.NAME) +
                " ON " + SqlCommandHelper.EscapeTableColumnName(TordeniaWarehouseSerialMoveMatrixTable.NAME, "U_TORDENIA_FWHS") + " = " + fromWarehouseColumn +
                " AND " + SqlCommandHelper.EscapeTableColumnName(TordeniaWarehouseSerialMoveMatrixTable.NAME, "U_TORDENIA_TWHS") + " = " + toWarehouseColumn +
                " AND " + SqlCommandHelper.EscapeTableColumnName(TordeniaWarehouseSerialMoveMatrixTable.NAME, "U_TORDENIA_PRDO") + " = @printDocuments";
        }

        private bool HasRows(string query, int docEntry)
        {
            // Both names are always bound, and the print flag is fixed to "Y".
            var parameterValues = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("@docEntry", docEntry),
                new KeyValuePair<string, object>("@printDocuments", "Y")
            };

            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection, parameterValues))
            {
                // COUNT returns one row; the EoF check guards against an empty recordset. For
                // example, three lines of which one matches the matrix give a count of 1, which
                // returns true.
                return !recordset.EoF && recordset.GetTypedValue<int>("Cnt") > 0;
            }
        }
    }
}
