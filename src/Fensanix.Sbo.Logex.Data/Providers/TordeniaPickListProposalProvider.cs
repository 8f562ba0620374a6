/*
 * Builds pick list proposals for production orders in two separate transaction scopes, and closes
 * proposals along with the transfer requests behind them. In the first scope, a fresh SBO
 * connection maps the given warehouse to its Tordenia warehouse code and generates inventory
 * transfer requests. In the second scope, a direct connection generates proposals for the
 * production orders and then for each transfer request, once per distinct source warehouse. Each
 * scope is completed only after its work succeeds. When a proposal is closed, its lockings are
 * cleaned up first, then its source transfer request is closed if the query finds no other linked
 * proposals, and only then is the base close run.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Transactions;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// This class does all kind of actions agains an SBO system regarding TordeniaPickListProposal objects.
    /// </summary>
    public class TordeniaPickListProposalProvider : TordeniaPickListProposalProviderBase
    {
        /// <summary>
        /// Static logger tied to the declaring type; it is handed to every recordset query here so
        /// those queries log under this provider.
        /// </summary>
        private static readonly Foundation.Diagnostics.ILog s_log = Foundation.Diagnostics.LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="TordeniaPickListProposalProvider"/>
        /// </summary>
        public TordeniaPickListProposalProvider()
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="TordeniaPickListProposalProvider"/>
        /// </summary>
        /// <param name="conn"><see cref="TordeniaDbConnection"/></param>
        public TordeniaPickListProposalProvider(TordeniaDbConnection conn)
            : base(conn)
        {
            // Connection is assigned here as well as passed to the base constructor; later methods
            // branch on whether it is null.
            Connection = conn;
        }

        #endregion Constructors

        #region Public ERP info retrieval Functions

        /// <summary>
        /// Generate PickList for the given Production Order.
        /// </summary>
        /// <param name="whsCode">Warehouse Code</param>
        /// <param name="productionLine">Production Line</param>
        /// <param name="listOfProductionOrderDocEntries">Production order DocEntries list</param>
        /// <returns>Document entries of the created pick list proposals</returns>
        public List<int> CreatePicklistProposalForProductionOrders(string whsCode,
            string productionLine,
            Collection<DocumentRef> listOfProductionOrderDocEntries)
        {
            // Collects proposal DocEntries from both phases; only the transfer-request phase
            // checks for duplicates before adding.
            List<int> retVal = new List<int>();

            // Set inside the first scope and read in the second; if it is null, the
            // transfer-request loop is skipped entirely.
            Collection<int> whsTransferDocEntries;
            // Resolved once in the first scope and reused in the second for the production-order
            // proposals.
            string BINEnabledWhsCodeForSboWhsCode = null;
            
            // The first scope is completed and disposed before the second opens, so the two phases
            // run as separate transactions.
            using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaDbConnection conNewDi;
                // With its own connection, the provider points a fresh manager at that
                // connection's source so the new connection reaches the same database; otherwise
                // the shared GI manager supplies one.
                if (Connection != null)
                {
                    TordeniaDbConnectionMgr connMgr = new TordeniaDbConnectionMgr();
                    connMgr.SetConnectionSource(Connection.ConnectionStringObject);
                    conNewDi = connMgr.GetOpenSboConnection(null, null);
                }
                else
                {
                    conNewDi = TordeniaDbConnectionMgr.GI.GetOpenSboConnection(null, null);
                }
                BINEnabledWhsCodeForSboWhsCode = new TordeniaOseWarehouseProvider(conNewDi).GetTordeniaWarehouseCodeForSboWarehouse(whsCode);
                // A new provider bound to conNewDi is used so the transfer requests are generated
                // on the fresh SBO connection rather than this instance's Connection.
                whsTransferDocEntries = new TordeniaPickListProposalProvider(conNewDi).
                    GenerateInventoryTransferRequestForProductionOrders(listOfProductionOrderDocEntries, BINEnabledWhsCodeForSboWhsCode, productionLine);
                // If either call above throws, Complete is skipped and disposing the scope rolls
                // the transaction back.
                conNewDi.Dispose();
                trans.Complete();
            }

            // The second transaction uses a direct database connection to build proposals for
            // the production orders and for each transfer request created above.
            using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaDbConnection nConn;
                if (Connection != null)
                {
                    TordeniaDbConnectionMgr connMgr = new TordeniaDbConnectionMgr();
                    connMgr.SetConnectionSource(Connection.ConnectionStringObject);
                    // This phase asks for a Direct connection type, unlike the SBO connection used
                    // for the transfer requests.
                    nConn = connMgr.GetOpenDbConnection(TordeniaDbConnectionType.Direct, null, null);
                }
                else
                {
                    nConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct, null, null);
                }

                // The base provider type is created over nConn so proposal generation runs on the
                // direct connection.
                TordeniaPickListProposalProviderBase plProp = new TordeniaPickListProposalProviderBase(nConn);
                TordeniaOseWarehouseProvider binWhsProv = new TordeniaOseWarehouseProvider(nConn);

                // Production-order proposals are added first, without a duplicate check.
                retVal.AddRange(plProp.GeneratePickListProposalsForProduction(listOfProductionOrderDocEntries,
                    BINEnabledWhsCodeForSboWhsCode, productionLine));

                if (whsTransferDocEntries != null)
                    foreach (int transfEntry in whsTransferDocEntries)
                    {
                        // Holds the distinct source warehouses of one request; for example, lines
                        // from W1, W1 and W2 give [W1, W2], so generation runs twice.
                        Collection<string> stringlist = new Collection<string>();
                        string query = SboCommands.GetQueryGetFromWarehouseCodesFromInventoryTransferRequest(transfEntry, nConn.DbTool);
                        using (ISboRecordset rs = SboRecordsetHelperCommon.RunQuery(s_log, query, nConn, null))
                        {
                            while (!rs.EoF)
                            {
                                string whsCod = rs.GetTypedValue<string>("FromWhsCod");
                                if (!stringlist.Contains(whsCod))
                                {
                                    stringlist.Add(whsCod);
                                }
                                rs.MoveNext();
                            }
                        }
                        // A one-element collection naming only this transfer request, reused for
                        // every source warehouse.
                        Collection<DocumentRef> trs = new Collection<DocumentRef>();
                        trs.Add(new DocumentRef(SboObjectType.StockTransferRequest, transfEntry));
                        foreach (string oldWhsCode in stringlist)
                        {
                            // Each source warehouse is mapped the same way the requested warehouse
                            // was mapped in the first phase.
                            string newWhsCode = binWhsProv.GetTordeniaWarehouseCodeForSboWarehouse(oldWhsCode);
                            foreach (int pickEntry in plProp.GeneratePickListProposalsForWarehouseTransferRequests(trs,
                                newWhsCode, null))
                            {
                                // An entry returned for several warehouses or requests is added
                                // only once.
                                if (!retVal.Contains(pickEntry))
                                    retVal.Add(pickEntry);
                            }
                        }
                    }
                nConn.Dispose();
                trans.Complete();
            }
            return retVal;
        }

        #endregion Public ERP info retrieval Functions
        
        #region Saving logic

        /// <summary>
        /// Closes a PickListProposal
        /// </summary>
        /// <param name="document">Document which needs to be closed</param>
        public override void CloseDocument(TordeniaPickListProposal document)
        {
            // Order of steps: locks are released, the source transfer request may be closed, then
            // the base close runs.
            Foundation.Validate.IsNotNull(document, "document");
            CleanupLockings(document);
            CloseWhsTransferRequest(document);
            base.CloseDocument(document);
        }

        /// <summary>
        /// Closes the inventory transfer request a warehouse-transfer proposal was built from, once
        /// the query finds no other linked proposals; only the first line's base reference is
        /// examined.
        /// </summary>
        private void CloseWhsTransferRequest(TordeniaPickListProposal document)
        {
            if (document.PickObjType == TordeniaPickObjectType.WhsTransfer)
            {
                // Nothing happens unless the first line has a base entry, that base is an
                // inventory transfer request, and Connection is an ISboConnection.
                if (document.Lines[0].BaseEntry != null &&
                    document.Lines[0].BaseType == SboObjectTypes.InventoryTransferRequest &&
                    Connection is ISboConnection)
                {
                    // Passes the transfer entry and this proposal's DocEntry; an empty result is
                    // what triggers the close below.
                    string query = SboCommands.GetAllPicklistProposalsLinkedToWhsTransfer((int)document.Lines[0].BaseEntry, document.Lines[0].DocEntry);
                    using (ISboRecordset rs = SboRecordsetHelperCommon.RunQuery(s_log, query, Connection, null))
                    {
                        if (rs.RecordCount == 0)
                        {
                            int whsTransfEntry = (int)document.Lines[0].BaseEntry;
                            // The transfer provider is built on SboConnection, not Connection.
                            TordeniaStockTransferRequestProvider transfProv = new TordeniaStockTransferRequestProvider(SboConnection);
                            using (var transf = transfProv.GetBO(whsTransfEntry))
                            {
                                transfProv.CloseBO(transf);
                            }
                        }
                    }
                }
            }
        }
        
        #endregion Saving logic

        public bool IsGroupOrders()
        {
            // Returns true whenever the generator is not a PickListProposalGenerator or a subclass
            // of it, including when it is null.
            return (!(GetPickListProposalGenerator() is PickListProposalGenerator));
        }

        /// <summary>
        /// Generates pick list proposals for the sales orders of the given customer and ship-to address.
        /// </summary>
        /// <param name="customer">Shipping customer Code</param>
        /// <param name="shipToAddress">Shipping Address</param>
        /// <param name="warehouse">From warehouse</param>
        /// <param name="progress">UI progress</param>
        /// <param name="loadingDock">Loading dock code</param>
        /// <returns>List of created document entries</returns>
        public Collection<int> GeneratePickListProposalsForCustomerAddress(string customer, string shipToAddress, string warehouse, System.ComponentModel.ProgressChangedEventHandler progress, string loadingDock)
        {
            PickListProposalHelper plHelper = new PickListProposalHelper(Connection);
            Collection<DocumentRef> salesOrders = plHelper.GetSalesDocumentEntriesForCustomerAddress(customer, shipToAddress);

            // With no sales orders for the customer and address, an empty collection is returned
            // and no generation runs.
            if (salesOrders.Count == 0) return new Collection<int>();

            // Passes null for the fourth argument and forwards the loading dock unchanged.
            return this.GeneratePickListProposalsForSalesOrders(salesOrders, warehouse, progress, null, loadingDock);
        }
    }
}
