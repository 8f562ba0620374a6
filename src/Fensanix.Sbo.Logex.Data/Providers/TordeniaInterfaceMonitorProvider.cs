/*
 * Retries interface monitor entries in TORDENIA_IMHE whose processing failed.
 * ReprocessFailedInterfacings first refuses to run inside any transaction, then uses BuildQuery to
 * select the failed rows and loads them all into memory. It sends each row, by its interface type
 * code and direction, to the matching export or import provider on a freshly opened connection.
 * Each row's outcome is recorded in the returned dictionary, and a row whose reprocessing throws
 * is logged instead of stopping the loop. The provider's own Connection is used only for the
 * selection query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Common;
using System.Data.Common;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// The TORDENIA Interface Monitor provider object
    /// </summary>
    public class TordeniaInterfaceMonitorProvider : TordeniaInterfaceMonitorProviderBase
    {
        #region Static Fields

        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Constructor

        /// <summary>
        /// Constructs a new instance
        /// </summary>
        public TordeniaInterfaceMonitorProvider()
        {
        }

        /// <summary>
        /// Constructs a new instance
        /// </summary>
        /// <param name="conn">The connection to use to retrieve the data</param>
        public TordeniaInterfaceMonitorProvider(TordeniaDbConnection conn)
        {
            // The selection query in ReprocessFailedInterfacings runs on this connection; the
            // reprocessing calls themselves use separate connections from TordeniaDbConnectionMgr.
            this.Connection = conn;
        }

        #endregion

        #region Non-interface methods

        /// <summary>
        /// Reprocesses some of the unsuccessfully processed interfacings.
        /// Only interfacings with InterfacingStatus=E (Failed), created during the last 5 days
        /// and retried fewer than 5 times, will be processed.
        /// </summary>
        /// <param name="intfMonDocEntry">Optional unique ID of an interfacing that should be retried. When not specified, all interfacings will be retried, subject to the rest of the parameters</param>
        /// <param name="reprocessImports">When true, the unprocessed import interfacings will be reprocessed, when false, not. When neither this nor reprocessExports is specified, both imports and exports will be reprocessed, subject to the other parameters.</param>
        /// <param name="reprocessExports">When true, the unprocessed export interfacings will be reprocessed, when false, not. When neither this nor reprocessImports is specified, both imports and exports will be reprocessed, subject to the other parameters.</param>
        /// <returns>Dictionary: Key - TORDENIA_IMHE.DocEntry, value - if reprocessing was initiated.</returns>
        /// <remarks>Function ReprocessFailedInterfacings should be called ONLY from transactionless connection: it throws FensanixException when called in ongoing transaction or in ongoing System.Transactions.Transaction scope.</remarks>
        public IDictionary<int, bool> ReprocessFailedInterfacings(int? intfMonDocEntry, bool? reprocessImports, bool? reprocessExports)
        {
            // Both kinds of transaction are rejected: one opened on this connection and an ambient
            // System.Transactions scope, so the method must be called with neither active.
            if (this.Connection.InTransaction || System.Transactions.Transaction.Current != null)
            {
                throw new FensanixException("Function " + nameof(ReprocessFailedInterfacings) + " requires a transactionless connection");
            }

            // The rows are loaded into a DataTable and the reader is disposed before the loop, so
            // no reader is still open on this connection while each row's reprocessing runs on
            // other connections.
            DataTable failedInterfacings = new DataTable();

            // The limits are fixed here: only rows created within the last 5 days and retried
            // fewer than 5 times are selected.
            using (DbDataReader dr = this.Connection.CreateCommand(BuildQuery.GetFailedInterfacings(intfMonDocEntry, reprocessImports, reprocessExports, maxAgeInDays: 5, maxAttempts: 5, dbTool: this.Connection.DbTool)).ExecuteReader())
            {
                failedInterfacings.Load(dr);
            }

            TordeniaDictionary<int, bool> result = new TordeniaDictionary<int, bool>();
            foreach (DataRow row in failedInterfacings.Rows)
            {
                int docEntry = Convert.ToInt32(row["DocEntry"]);
                string direction = Convert.ToString(row["Direction"]);
                string interfaceTypeCode = Convert.ToString(row["InterfaceTypeCode"]);
                // LinkedDocEntry can be null. Cases that read linkedDocEntry.Value then throw
                // InvalidOperationException, which the catch below logs, and the row is reported
                // as false.
                int? linkedDocEntry = SystemInt32Convertor.ObjectToIntOrNull(row["LinkedDocEntry"]);

                // This stays false when the type code matches no case or the case does not handle
                // the row's direction. For example, a SALES_DELIVERY row with direction "I" opens
                // and disposes a connection but reports false.
                bool reprocessingWasInitiated = false;

                try
                {
                    // Export-only cases need direction "E" and import-only cases need "I".
                    // TORDENIA_MVHE and TORDENIA_RTHE handle both directions. Export cases mostly
                    // open a connection with GetOpenDbConnection, and import cases mostly use
                    // GetOpenSboConnection.
                    switch (interfaceTypeCode)
                    {
                        case TordeniaInterfaceTypeCodes.SALES_DELIVERY:
                            // The using statement wraps the if, so a connection is opened and
                            // closed even when the direction does not match.
                            using (TordeniaDbConnection tempConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                                if (direction == "E")
                                {
                                    // The linked document key is passed together with the monitor
                                    // DocEntry, and the export runs on the temporary connection.
                                    TordeniaSalesDeliveryNoteProvider.Export(linkedDocEntry.Value, docEntry, tempConnection);
                                    reprocessingWasInitiated = true;
                                }
                            break;
                        case "15_2":
                            // This case uses the instance method Export2 of a default-constructed
                            // provider, passing it the same arguments as the static Export above.
                            using (TordeniaDbConnection tempConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                                if (direction == "E")
                                {
                                    TordeniaSalesDeliveryNoteProvider provider = new TordeniaSalesDeliveryNoteProvider();
                                    provider.Export2(linkedDocEntry.Value, docEntry, tempConnection);
                                    reprocessingWasInitiated = true;
                                 }
                            break;
                        case TordeniaInterfaceTypeCodes.PURCHASE_DELIVERY:
                            using (TordeniaDbConnection tempConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                                if (direction == "E")
                                {
                                    TordeniaPurchaseDeliveryNoteProvider.Export(linkedDocEntry.Value, docEntry, tempConnection);
                                    reprocessingWasInitiated = true;
                                }
                            break;
                        case "TORDENIA_INVT":
                            using (TordeniaDbConnection tempConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                                if (direction == "E")
                                {
                                    // The stock export takes only the monitor DocEntry;
                                    // LinkedDocEntry is not read in this case.
                                    new TordeniaInventoryProvider(tempConnection).ExportStock(docEntry);
                                    reprocessingWasInitiated = true;
                                }
                            break;
                        // Here the connection is opened only inside the matching direction branch.
                        // Export uses a database connection and import uses an SBO connection.
                        case "TORDENIA_MVHE":
                            if (direction == "E")
                            {
                                using (TordeniaDbConnection tempConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                                {
                                    new TordeniaInventoryProvider(tempConnection).ExportStockMove(linkedDocEntry.Value, docEntry);
                                    reprocessingWasInitiated = true;
                                }
                            }
                            if (direction == "I")
                            {
                                using (TordeniaDbConnection tempConnection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                                {
                                    // Import by monitor DocEntry alone, so a null LinkedDocEntry
                                    // does not matter for this direction.
                                    new TordeniaMoveProvider(tempConnection).ImportMove(docEntry);
                                    reprocessingWasInitiated = true;
                                }
                            }

                            break;
                        case TordeniaInterfaceTypeCodes.SALES_ORDER:
                            // Import-only cases from here on open an SBO connection and pass the
                            // monitor DocEntry to the provider.
                            using (TordeniaDbConnection tempConnection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                                if (direction == "I")
                                {
                                    var provider = new TordeniaSalesOrderProvider(tempConnection);
                                    provider.ImportSalesOrder(docEntry);
                                    reprocessingWasInitiated = true;
                                 }
                            break;
                        case TordeniaInterfaceTypeCodes.INCOMING_PAYMENT:
                            using (TordeniaDbConnection tempConnection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                                if (direction == "I")
                                {
                                    var provider = new TordeniaIncomingPaymentProvider(tempConnection);
                                    provider.ImportIncomingPayment(docEntry);
                                    reprocessingWasInitiated = true;
                                }
                            break;
                        case TordeniaInterfaceTypeCodes.PRODUCTION_ISSUE:
                            using (TordeniaDbConnection tempConnection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                                if (direction == "I")
                                {
                                    var provider = new TordeniaProductionIssueProvider(tempConnection);
                                    provider.ImportProductionIssue(docEntry);
                                    reprocessingWasInitiated = true;
                                }
                            break;
                        case "WA":
                            using (TordeniaDbConnection tempConnection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                                if (direction == "I")
                                {
                                    new TordeniaOseWarehouseAutomationProvider(tempConnection).ImportWarehouseAutomationTextMessage(docEntry);
                                    reprocessingWasInitiated = true;
                                }
                            break;
                        case "WA.PLHE":
                            using (TordeniaDbConnection tempConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                                if (direction == "E")
                                {
                                    // The monitor DocEntry is the second argument; the first and
                                    // third are fixed for every row.
                                    new TordeniaOseWarehouseAutomationProvider(tempConnection).ExportPickList(null, docEntry, true);
                                    reprocessingWasInitiated = true;
                                }
                            break;
                        case "TORDENIA_ASND":
                            using (var tempConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                            {
                                if (direction == "I")
                                {
                                    // The monitor entry is passed, so only this row's file
                                    // is reprocessed.
                                    new TordeniaAdvanceShippingNoticeProvider(tempConnection).ImportTordeniaAdvanceShippingNotice(docEntry);
                                    reprocessingWasInitiated = true;
                                }
                            }
                            break;
                        case "TORDENIA_RTHE":
                            // A single connection serves both directions; since a row has only one
                            // Direction, at most one of the two branches runs.
                            using (var tempConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                            {
                                if (direction == "E")
                                {
                                    var provider = new TordeniaPODProvider(tempConnection);
                                    // The monitor DocEntry goes first, and the same temporary
                                    // connection is both the provider's connection and the
                                    // explicit argument.
                                    provider.Export(docEntry, null, tempConnection);
                                    reprocessingWasInitiated = true;
                                }
                                if (direction == "I")
                                {
                                    var provider = new TordeniaPODProvider(tempConnection);
                                    provider.Import(docEntry);
                                    reprocessingWasInitiated = true;
                                }
                            }

                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // The flag is set only after the provider call returns, so a throwing call
                    // leaves the row reported as false. The exception is logged with the DocEntry
                    // and not rethrown, so the remaining rows are still processed.
                    s_log.Error(MethodBase.GetCurrentMethod().Name + " failed for TORDENIA_IMHE.DocEntry " + docEntry, ex);
                }

                // Every selected row gets an entry, including rows whose type code matched no
                // case.
                result.Add(docEntry, reprocessingWasInitiated);
            }

            return result;
        }

        #endregion
        
        
        /// <summary>
        /// Holds only a static query-building method and keeps no state.
        /// </summary>
        struct BuildQuery
        {
            /// <summary>
            /// Builds the SELECT over TORDENIA_IMHE through the connection's DbTool query builder,
            /// so identifiers, string literals and the date offset are rendered in that database's
            /// dialect. Optional filters are appended only when their arguments are given.
            /// </summary>
            public static string GetFailedInterfacings(int? intfMonDocEntry, bool? reprocessImports, bool? reprocessExports, double maxAgeInDays, int maxAttempts, DbTool dbTool)
            {
                DbQueryBuilder qb = dbTool.GetQueryBuilder();

                qb.Append("SELECT ", qb.AsIdentifier("TORDENIA_IMHE", "DocEntry"));
                qb.Append(", ", qb.AsIdentifier("TORDENIA_IMHE", "Direction"));
                qb.Append(", ", qb.AsIdentifier("TORDENIA_IMHE", "InterfaceTypeCode"));
                qb.Append(", ", qb.AsIdentifier("TORDENIA_IMHE", "LinkedDocEntry"));
                qb.Append("\r\n FROM ", qb.AsIdentifier("TORDENIA_IMHE"));
                qb.Append("\r\n WHERE ", qb.AsIdentifier("TORDENIA_IMHE", "InterfaceStatus"), " = ", qb.AsString("E"));
                // The age is passed as a negative offset. With maxAgeInDays 5, rows created at or
                // after five days before the builder's reference time qualify.
                qb.Append(" AND ", qb.AsIdentifier("TORDENIA_IMHE", "CreateDateTime"), " >= ", qb.DateTimeAtOffset(-maxAgeInDays));
                // The comparison is strict: with maxAttempts 5, rows with NumberOfRetries from 0
                // to 4 qualify, and a row already retried 5 times is skipped.
                qb.Append(" AND ", qb.AsIdentifier("TORDENIA_IMHE", "NumberOfRetries"), " < ", maxAttempts);

                if (intfMonDocEntry.HasValue)
                {
                    // When a monitor DocEntry is given, the same status, age and retry filters
                    // still apply, so a matching row that fails them is not returned.
                    qb.Append("\r\n AND ", qb.AsIdentifier("TORDENIA_IMHE", "DocEntry"), " = ", intfMonDocEntry.Value);
                }

                // An unset or false flag becomes NULL in the IN list, and NULL never matches.
                // Imports=true with exports=null gives IN ('I', NULL), so only imports are
                // returned. Both false gives IN (NULL, NULL), which matches nothing. Both null
                // adds no direction filter at all.
                if (reprocessImports.HasValue || reprocessExports.HasValue)
                {
                    qb.Append("\r\n AND ", qb.AsIdentifier("TORDENIA_IMHE", "Direction"),
                        " IN ( ", reprocessImports.HasValue && reprocessImports.Value ? qb.AsString("I") : "NULL",
                        ", ", reprocessExports.HasValue && reprocessExports.Value ? qb.AsString("E") : "NULL",
                        " )");
                }

                // Rows are returned and reprocessed in ascending DocEntry order.
                qb.Append("\r\n ORDER BY ", qb.AsIdentifier("TORDENIA_IMHE", "DocEntry"));

                return qb.ToString();
            }
        }
    }
}
