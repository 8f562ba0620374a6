/*
 * Runs interfacing jobs against SAP Business One, chosen by a direction and a type on the command
 * line. Main parses the arguments and resolves the named connection string from the application
 * configuration. It registers that string with the shared connection manager and signs in once,
 * then optionally reprocesses failed interfacings before handing off to a single import or export
 * tool. Each tool gets the raw connection string and runs one method, while ShowError reports
 * invalid settings to both the log and the console. Reprocessing and the type dispatch are
 * independent, so a single run can do both, with reprocessing always first.
 */
using System;
using System.Configuration;
using Fensanix.Foundation.CommandLine;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
    class Program
    {
        /// <summary>
        /// GetCurrentMethod here is the static initializer, so DeclaringType resolves to Program
        /// and the log entries are tagged with that class.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Errors are only logged and printed, and Main returns void, so the process exit code does
        /// not tell a failed run from a successful one.
        /// </summary>
        static void Main(string[] args)
        {
            InterfaceToolCommandLineSettings commandLineArguments = new InterfaceToolCommandLineSettings();
            // If parsing fails, Main returns before reading the configuration, so no connection is
            // attempted.
            bool argsParsed = Parser.ParseArgumentsWithUsageWithErrorMessage(args, commandLineArguments);

            if (!argsParsed)
            {
                s_log.Error("There were errors when parsing the command line parameters of the application!");
                return;
            }

            // The type is kept exactly as given and later matched case-sensitively, while the
            // direction is lowercased before matching. For example, a direction of "IMPORT" is
            // accepted, but a type of "SalesOrder" falls to the default error.
            string iType = commandLineArguments.InterfacingType;
            string iDir = commandLineArguments.InterfacingDirection;
            // The ConnectionStrings indexer yields null for an unknown name. In that case only the
            // error is reported, and neither reprocessing nor any tool runs.
            var connectionStringObj = ConfigurationManager.ConnectionStrings[commandLineArguments.ConnectionStringName];
            if (connectionStringObj == null)
            {
                ShowError(commandLineArguments.ConnectionStringName +
                          " is not found in the ConnectionStrings section! Cannot connect to SAP Business One!");
            }
            else
            {
                string connectionString = connectionStringObj.ConnectionString;
                // The connection source must be set before the sign-in below and before any tool
                // asks the manager for a connection.
                TordeniaDbConnectionMgr.GI.SetConnectionSource(connectionString);
                // The direct connections of the exports and the retry look their user up by the
                // name the first DI API sign-in through the manager sets (SboHelper.SboUsername).
                using (TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                {
                }

                // Reprocessing runs before and independently of the type dispatch, and it needs no
                // type. Running with only this flag, and no type or direction, does nothing else.
                if (commandLineArguments.ReprocessFailed)
                {
                    // An empty direction gives null for both flags. Otherwise each flag is true
                    // only for its own direction: "Export" gives imports false and exports true.
                    // An unrecognised direction such as "both" gives false for both flags and is
                    // then also rejected by the dispatch below.
                    bool? reprocessImports = string.IsNullOrEmpty(iDir) ? null : (iDir.ToLower() == "import");
                    bool? reprocessExports = string.IsNullOrEmpty(iDir) ? null : (iDir.ToLower() == "export");

                    ReprocessFailedInterfacingsTool reprocessFailedTool = new ReprocessFailedInterfacingsTool(connectionString);
                    reprocessFailedTool.ReprocessFailed(reprocessImports, reprocessExports);
                }

                // When either the type or the direction is missing, nothing is dispatched and no
                // error is shown.
                if (!string.IsNullOrEmpty(iType) && !string.IsNullOrEmpty(iDir))
                {
                    // The lowercased direction accepts any casing of "export" or "import".
                    switch (iDir.ToLower())
                    {
                        case "export":
                            switch (iType)
                            {
                                case InterfacingDefinitions.ITEM_MASTER_DATA:
                                    // This export tool is built without the connection string,
                                    // unlike every other tool here.
                                    ExportItemMasterDataTool exportItemMasterDataTool = new ExportItemMasterDataTool();
                                    exportItemMasterDataTool.ExportItemMasterData();
                                    break;

                                case InterfacingDefinitions.STOCK:
                                    ExportStockTool exportStockTool = new ExportStockTool(connectionString);
                                    exportStockTool.ExportStock();
                                    break;

                                case InterfacingDefinitions.CUSTOMER:
                                    ExportBusinessPartnersTool exportBusinessPartnersTool = new ExportBusinessPartnersTool(connectionString);
                                    // The substring yields the uppercase first letter, so
                                    // "customer" becomes "C" and is passed as the partner
                                    // selector.
                                    exportBusinessPartnersTool.ExportBusinessPartners(InterfacingDefinitions.CUSTOMER.Substring(0, 1).ToUpper());
                                    break;

                                // Only item master data, stock and customer are valid export
                                // types; any other type, including valid import types, ends up
                                // here.
                                default:
                                    ShowError(String.Format("The interfaceType {0} is not allowed for direction {1}", iType, iDir));
                                    break;
                            }
                            break;

                        case "import":
                            switch (iType)
                            {
                                case InterfacingDefinitions.SALESORDER:
                                    ImportSalesOrderTool importSalesOrderTool = new ImportSalesOrderTool(connectionString);
                                    importSalesOrderTool.ImportSalesOrder();
                                    break;

                                case InterfacingDefinitions.SALESINVOICE:
                                    ImportSalesInvoiceTool importSalesInvoiceTool = new ImportSalesInvoiceTool(connectionString);
                                    importSalesInvoiceTool.ImportSalesInvoice();
                                    break;

                                case InterfacingDefinitions.SALESDELIVERY:
                                    ImportSalesDeliveryTool importSalesDeliveryTool = new ImportSalesDeliveryTool(connectionString);
                                    importSalesDeliveryTool.ImportSalesDelivery();
                                    break;

                                case InterfacingDefinitions.SALESCREDITNOTE:
                                    ImportSalesCreditNoteTool importSalesCreditNoteTool = new ImportSalesCreditNoteTool(connectionString);
                                    importSalesCreditNoteTool.ImportSalesCreditNote();
                                    break;

                                case InterfacingDefinitions.SALESRETURN:
                                    ImportSalesReturnTool importSalesReturnTool = new ImportSalesReturnTool(connectionString);
                                    importSalesReturnTool.ImportSalesReturn();
                                    break;

                                case InterfacingDefinitions.PURCHASEORDER:
                                    ImportPurchaseOrderTool importPurchaseOrderTool = new ImportPurchaseOrderTool(connectionString);
                                    importPurchaseOrderTool.ImportPurchaseOrder();
                                    break;

                                case InterfacingDefinitions.MOVEORDER:
                                    ImportMoveOrderTool importMoveOrderTool = new ImportMoveOrderTool(connectionString);
                                    importMoveOrderTool.ImportMoveOrder();
                                    break;

                                case InterfacingDefinitions.MOVE:
                                    ImportMoveTool importMoveTool = new ImportMoveTool(connectionString);
                                    importMoveTool.ImportMove();
                                    break;

                                case InterfacingDefinitions.STOCK_QS_CHANGE:
                                    ImportStockQSChangeTool importStockQsChangeTool = new ImportStockQSChangeTool(connectionString);
                                    importStockQsChangeTool.ImportStockChangeQS();
                                    break;

                                case InterfacingDefinitions.INCOMING_PAYMENT:
                                    ImportIncomingPaymentTool importIncomingPaymentTool = new ImportIncomingPaymentTool(connectionString);
                                    importIncomingPaymentTool.ImportIncomingPayment();
                                    break;

                                case InterfacingDefinitions.PRODUCTION_ISSUE:
                                    ImportProductionIssueTool importProductionIssueTool = new ImportProductionIssueTool(connectionString);
                                    importProductionIssueTool.ImportProductionIssue();
                                    break;

                                case InterfacingDefinitions.PRODUCTION_RECEIPT:
                                    ImportProductionReceiptTool importProductionReceiptTool = new ImportProductionReceiptTool(connectionString);
                                    importProductionReceiptTool.ImportProductionReceipt();
                                    break;

                                case InterfacingDefinitions.PURCHASEDELIVERY:
                                    ImportPurchaseDeliveryTool importPurchaseDeliveryTool = new ImportPurchaseDeliveryTool(connectionString);
                                    importPurchaseDeliveryTool.ImportPurchaseDelivery();
                                    break;

                                case InterfacingDefinitions.PURCHASEINVOICE:
                                    ImportPurchaseInvoiceTool importPurchaseInvoiceTool = new ImportPurchaseInvoiceTool(connectionString);
                                    importPurchaseInvoiceTool.ImportPurchaseInvoice();
                                    break;

                                case InterfacingDefinitions.PURCHASECREDITNOTE:
                                    ImportPurchaseCreditNoteTool importPurchaseCreditNoteTool = new ImportPurchaseCreditNoteTool(connectionString);
                                    importPurchaseCreditNoteTool.ImportPurchaseCreditNote();
                                    break;

                                case InterfacingDefinitions.PURCHASERETURN:
                                    ImportPurchaseReturnTool impportPurchaseReturnTool = new ImportPurchaseReturnTool(connectionString);
                                    impportPurchaseReturnTool.ImportPurchaseReturn();
                                    break;

                                case InterfacingDefinitions.WAREHOUSE_AUTOMATION_MESSAGE:
                                    ImportWarehouseAutomationMessageTool importWarehouseAutomationMessageTool = new ImportWarehouseAutomationMessageTool(connectionString);
                                    importWarehouseAutomationMessageTool.ImportWarehouseAutomationMessage();
                                    break;
                                    
                                case InterfacingDefinitions.ADVANCE_SHIPPING_NOTICE:
                                    ImportAdvanceShippingNoticeTool importAdvanceShippingNoticeTool = new ImportAdvanceShippingNoticeTool(connectionString);
                                    importAdvanceShippingNoticeTool.ImportAdvanceShippingNotice();
                                    break;

                                case InterfacingDefinitions.PROOF_OF_DELIVERY:
                                    ImportPODTool importPODTool = new ImportPODTool(connectionString);
                                    importPODTool.ImportPOD();
                                    break;

                                case InterfacingDefinitions.BP_MASTER_DATA:
                                    ImportBusinessPartnersTool importBusinessPartnersTool = new ImportBusinessPartnersTool(connectionString);
                                    importBusinessPartnersTool.ImportBusinessPartner();
                                    break;

                                // Item master data is valid in both directions, each handled by a
                                // separate tool.
                                case InterfacingDefinitions.ITEM_MASTER_DATA:
                                    ImportItemMasterDataTool importItemMasterDataTool = new ImportItemMasterDataTool(connectionString);
                                    importItemMasterDataTool.ImportItemMasterData();
                                    break;

                                // An export-only type such as "stock" or "customer" lands here
                                // when the direction is import.
                                default:
                                    ShowError(String.Format("The interfaceType {0} is not allowed for direction {1}", iType, iDir));
                                    break;
                            }
                            break;

                        // Reached for any direction other than export or import, whatever the
                        // type.
                        default:
                            ShowError(String.Format("The interfaceDirection {0} is not allowed", iDir));
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reports the message to the log and to the console, so an interactive user sees it even
        /// when logging goes elsewhere.
        /// </summary>
        static void ShowError(string message)
        {
            s_log.Error(message);
            Console.WriteLine("ERROR: {0}", message);
        }
    }

    /// <summary>
    /// Retries failed interfacings through the interface monitor provider on a direct database
    /// connection. A failure is logged instead of stopping the program.
    /// </summary>
    public class ReprocessFailedInterfacingsTool
    {
        private string m_connectionString;
        private SboConnectionString m_connectionStringObject;
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public ReprocessFailedInterfacingsTool(string connectionString)
        {
            m_connectionString = connectionString;
            // The string is parsed once here, and the parsed object is reused for every connection
            // this instance opens.
            m_connectionStringObject = SboConnectionString.ParseStringToObject(connectionString, true);
        }

        /// <summary>
        /// Returns an already opened direct connection, and the caller is responsible for disposing
        /// it.
        /// </summary>
        private TordeniaDbConnection GetOpenTordeniaDbConnection()
        {
            TordeniaDbConnectionDirect connectionDirect = TordeniaDbConnectionMgr.GetDirectConnection(m_connectionStringObject);
            connectionDirect.Open();
            return connectionDirect;
        }

        /// <summary>
        /// The optional flags come from Main's direction handling and are passed unchanged,
        /// together with null as the first argument.
        /// </summary>
        internal void ReprocessFailed(bool? reprocessImports = null, bool? reprocessExports = null)
        {
            try
            {
                // The using block disposes the connection even when reprocessing throws.
                using(TordeniaDbConnection dbConnection = GetOpenTordeniaDbConnection())
                {
                    var interfaceMonitorProvider = new TordeniaInterfaceMonitorProvider(dbConnection);
                    interfaceMonitorProvider.ReprocessFailedInterfacings(null, reprocessImports, reprocessExports);
                }
            }
            catch(Exception ex)
            {
                // The exception is logged and not rethrown, so Main still goes on to the requested
                // import or export after a failed reprocess.
                s_log.Error("Error reprocessing failed interfacings", ex);
            }
        }
    }

}
