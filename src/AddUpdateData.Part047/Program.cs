/*
 * Closes open documents in two passes over one shared connection. The first pass closes every pick
 * list whose DocEntry the TORDENIA_P8_PICK_LISTS_TO_CLOSE view returns. The second pass reads each
 * row of the transfer-requests view, closes its linked pick list or else its pick list proposal,
 * and then closes the stock transfer request itself. Each close runs in its own transaction scope,
 * with the connection enlisted before the provider loads and closes the business object. A failure
 * leaves only that scope uncompleted and is logged, and the loop goes on to the next row, so only
 * errors outside the rows reach Main.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Reflection;
using System.Transactions;

namespace AddUpdateData
{
    /// <summary>
    /// Console tool that closes pick lists, pick list proposals and stock transfer requests listed
    /// by the TORDENIA_P8_PICK_LISTS_TO_CLOSE and TORDENIA_P8_WHS_TRANSFER_REQUESTS_TO_CLOSE views, which
    /// AddUpdateScript creates.
    /// </summary>
    class Program
    {
        /// <summary>
        /// The logger is named after Program: inside a static field initializer,
        /// MethodBase.GetCurrentMethod() is the type initializer, and its declaring type is
        /// Program.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// This string is passed unchanged to SboConnection, so the server, company database and
        /// logins are fixed in the build; pointing the tool at another company needs a rebuild.
        /// </summary>
        private static string CONNECTION_STRING = "Server=dbhost.example;CompanyDB=Trunk_TORDENIA;ExtraDb=TORDENIA_Trunk_TORDENIA;UseTrusted=False;DbUserName=sa;DbPassword=<db-password>;UserName=manager;Password=<password>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2014;DBCultureInfo=en-US;LicenseServer=localhost:30000";

        static void Main(string[] args)
        {
            try
            {
                ClosePicklistsAndWarehouseTransfers();
            }
            catch (Exception ex)
            {
                // Only exceptions that escape both passes land here, such as a failed connection
                // or query. They are logged, printed, and the console then waits for Enter so the
                // output stays visible.
                s_log.Error("", ex);
                Console.WriteLine(ex);
                Console.ReadLine();
            }
        }

        private static void ClosePicklistsAndWarehouseTransfers()
        {
            using (SboConnection sboConnection = new SboConnection(CONNECTION_STRING))
            {
                // The connection must be open before RunQuery and the providers use it; every
                // later read and close shares this one connection.
                sboConnection.Open();
                Console.Write("Connection is open");

                string queryString = "SELECT * FROM TORDENIA_P8_PICK_LISTS_TO_CLOSE";
                using (var recordsetPickListsToClose = SboRecordsetHelper.RunQuery(s_log, queryString, sboConnection))
                {
                    s_log.Info($"Found {recordsetPickListsToClose.RecordCount} open picklist(s)");
                    var pickListProvider = new TordeniaPickListProvider(sboConnection);

                    // EoF is checked before each read, and MoveNext sits outside the try. A failed
                    // close therefore still advances the loop instead of retrying the same row
                    // forever.
                    while (!recordsetPickListsToClose.EoF)
                    {
                        int docEntry = recordsetPickListsToClose.GetTypedValue<int>("DocEntry");
                        s_log.Info($"Closing picklist {docEntry}");
                        try
                        {
                            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                            {
                                // The connection was opened before this scope existed, so it is
                                // enlisted explicitly in Transaction.Current to take part in the
                                // scope's transaction.
                                sboConnection.EnlistTransaction(Transaction.Current);

                                var newTordeniaPickList = pickListProvider.GetBO(docEntry);
                                pickListProvider.CloseDocument(newTordeniaPickList);

                                // Complete is reached only if GetBO and CloseDocument both
                                // returned without throwing; otherwise disposing the scope leaves
                                // the close uncommitted.
                                transactionScope.Complete();
                            }
                            s_log.Info($"Closed picklist {docEntry}");
                        }
                        catch (Exception ex)
                        {
                            s_log.Error(ex);
                        }

                        recordsetPickListsToClose.MoveNext();
                    }
                }

                queryString = "SELECT * FROM TORDENIA_P8_WHS_TRANSFER_REQUESTS_TO_CLOSE";
                using (var recordsetWarehouseTransferRequestsToClose = SboRecordsetHelper.RunQuery(s_log, queryString, sboConnection))
                {
                    s_log.Info($"Found {recordsetWarehouseTransferRequestsToClose.RecordCount} open warehouse transfer(s)");
                    // The second pass creates its own providers for pick lists, proposals and
                    // stock transfer requests, all bound to the same open connection.
                    var pickListProvider = new TordeniaPickListProvider(sboConnection);
                    var pickListProposalProvider = new TordeniaPickListProposalProvider(sboConnection);
                    var warehouseTransferRequestProvider = new Fensanix.Foundation.Data.Sbo.Providers.SboStockTransferRequestProvider(sboConnection);

                    while (!recordsetWarehouseTransferRequestsToClose.EoF)
                    {
                        // id records whether closing the linked pick list or proposal succeeded.
                        // It starts true, so a row with neither link still goes on to close its
                        // transfer request.
                        bool id = true;
                        // Both links are read as int?, so HasValue below tells rows with a link
                        // from rows without one; TransferDocEntry is read as a plain int.
                        var docEntryPickList = recordsetWarehouseTransferRequestsToClose.GetTypedValue<int?>("PicklistDocEntry");
                        var docEntryPickListProposal = recordsetWarehouseTransferRequestsToClose.GetTypedValue<int?>("PicklistProposalDocEntry");
                        var docEntryWarehouseTransfer = recordsetWarehouseTransferRequestsToClose.GetTypedValue<int>("TransferDocEntry");

                        s_log.Info($"Open warehouse transfer {docEntryWarehouseTransfer} found with picklist proposal {docEntryPickListProposal} and picklist {docEntryPickList}");
                        // A linked pick list takes precedence over a proposal. For example, a row
                        // with PicklistDocEntry 12 and PicklistProposalDocEntry 7 closes pick list
                        // 12 and leaves proposal 7 as it is.
                        if (docEntryPickList.HasValue)
                        {
                            s_log.Info($"Closing picklist {docEntryPickList}");
                            try
                            {
                                using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                                {
                                    sboConnection.EnlistTransaction(Transaction.Current);

                                    var newTordeniaPickList = pickListProvider.GetBO(docEntryPickList.Value);
                                    pickListProvider.CloseDocument(newTordeniaPickList);

                                    transactionScope.Complete();
                                }
                            }
                            catch (Exception ex)
                            {
                                s_log.Error(ex);
                                // Clearing id skips the transfer request close below, so the
                                // transfer request stays open when its pick list could not be
                                // closed.
                                id = false;
                            }

                            s_log.Info($"Closed picklist {docEntryPickList}");
                        }
                        else if (docEntryPickListProposal.HasValue)
                        {
                            s_log.Info($"Closing picklist proposal {docEntryPickListProposal}");
                            try
                            {
                                using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                                {
                                    sboConnection.EnlistTransaction(Transaction.Current);

                                    var newTordeniaPickListProppsal = pickListProposalProvider.GetBO(docEntryPickListProposal.Value);
                                    pickListProposalProvider.CloseDocument(newTordeniaPickListProppsal);

                                    transactionScope.Complete();
                                }

                            }
                            catch (Exception ex)
                            {
                                s_log.Error(ex);
                                id = false;
                            }

                            s_log.Info($"Closed picklist proposal {docEntryPickListProposal}");
                        }

                        s_log.Info($"Closing warehouse transfer {docEntryWarehouseTransfer}");
                        // This branch is entered only when the row had no link, or when the linked
                        // document closed without an exception.
                        if (id)
                        {
                            try
                            {
                                using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                                {
                                    sboConnection.EnlistTransaction(Transaction.Current);

                                    var warehouseTransfer = warehouseTransferRequestProvider.GetBO(docEntryWarehouseTransfer);
                                    // Transfer requests are closed through the foundation
                                    // provider's CloseBO, not the CloseDocument used for pick
                                    // lists and proposals.
                                    warehouseTransferRequestProvider.CloseBO(warehouseTransfer);

                                    transactionScope.Complete();
                                }
                            }
                            catch (Exception ex)
                            {
                                s_log.Error(ex);
                            }

                            s_log.Info($"Closed warehouse transfer {docEntryWarehouseTransfer}");
                        }

                        // The cursor advances for every row regardless of outcome, so a row whose
                        // close failed is logged and passed over.
                        recordsetWarehouseTransferRequestsToClose.MoveNext();
                    }
                }
            }
        }
    }
}
