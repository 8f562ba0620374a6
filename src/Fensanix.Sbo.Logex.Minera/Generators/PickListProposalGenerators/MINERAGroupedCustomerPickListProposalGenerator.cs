/*
 * Builds pick list proposals for sales orders and warehouse transfer requests, and hands
 * production order requests straight to PickListProposalHelper. Both document paths run in one
 * transaction scope. Each resolves the warehouse and a loading dock and, when whole documents are
 * requested, closes existing proposals that have nothing to pick. It then builds a line query
 * ordered by the PBD-ORDB parameter, copies the result into data rows with ToDataRows, and passes
 * them to GeneratePickListProposalNew. Connection, inherited from SboProvider, must be set before
 * any call, either through the constructor or the property.
 */
using Fensanix.Foundation.Data.Sbo.DataObjects;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Generic;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using System.Reflection;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;
using Validate = Fensanix.Foundation.Validate;

namespace Fensanix.Sbo.Logex.Minera.Generators.PickListProposalGenerators
{
    /// <summary>
    /// Each method creates its providers and helper from the inherited Connection; apart from that
    /// connection and the ProgressChanged handlers, nothing is kept between calls.
    /// </summary>
    public class MINERAGroupedCustomerPickListProposalGenerator : SboProvider, IPickListProposalGenerator
    {
        /// <summary>
        /// Passed on to each PickListProposalHelper created by the two document methods, so
        /// subscribers see the helper's progress.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// Generates pickList proposal for the specified sales order document entries over the specified warehouse.
        /// </summary>
        public Collection<int> GeneratePickListProposalsForSalesDocs(IDictionary<string, TordeniaParameterValue> parameters, Collection<DocumentRef> salesOrderDocEntries, string warehouse, string loadingDock, out Collection<DocumentRef> salesDocumentsInError)
        {
            salesDocumentsInError = new Collection<DocumentRef>();
            // Null lines select the whole-document path, which closes stale proposals and then
            // queries all open lines of the given documents.
            return GeneratePickListProposalsForSalesDocs(parameters, salesOrderDocEntries, null, warehouse, loadingDock, out salesDocumentsInError);
        }

        /// <summary>
        /// Generates pickList proposal for the specified sales order document entries over the specified warehouse.
        /// </summary>
        public Collection<int> GeneratePickListProposalsForSalesDocs(IDictionary<string, TordeniaParameterValue> parameters, Collection<DocumentRef> salesOrderDocEntries, List<DocumentLineRef> salesOrderDocLines, string warehouse, string loadingDock, out Collection<DocumentRef> salesDocumentsInError)
        {
            // Set first so the caller gets an empty list on the early return below; later it is
            // replaced by the list the helper returns.
            salesDocumentsInError = new Collection<DocumentRef>();
            
            // A null collection throws; an empty one returns an empty result without opening a
            // transaction.
            Validate.IsNotNull(salesOrderDocEntries, "salesOrderDocEntries");
            
            Collection<int> resultPickListProposals = new Collection<int>();

            if (salesOrderDocEntries.Count == 0)
            {
                return resultPickListProposals;
            }

            // Closing stale proposals, both line queries and the generation of new proposals all
            // share this scope; an exception at any step, including a missing loading dock, leaves
            // it uncompleted.
            using (TransactionScope tran = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaPickListProposalProvider picklistProvider = new TordeniaPickListProposalProvider(Connection);
                TordeniaCommandProviderInternal cpInternal = new TordeniaCommandProviderInternal(Connection);

                // TordeniaWarehouseCode is used to find existing proposals, and SboWarehouseCode
                // is used for the line queries and the error message.
                TordeniaOseWarehouseInfo warehouseInfo = new TordeniaOseProvider(Connection).GetTordeniaWarehouseInfo(warehouse);

                string sboWarehouseCode = warehouseInfo.SboWarehouseCode;

                // A null or empty loadingDock falls back to the first destination location for
                // sales pick lists in this warehouse; if that lookup also returns nothing, the
                // method throws.
                if (string.IsNullOrEmpty(loadingDock))
                {
                    loadingDock = new TordeniaOseDockProvider(Connection).GetFirstDestinationLocationForSalesPickList(warehouse,true);
                }
                if (string.IsNullOrEmpty(loadingDock))
                {
                    throw new FensanixException(FensanixErrors.DestinationLocationForPickListNotFound(s_log, sboWarehouseCode));
                }

                // Read from the PPG-TGIP parameter, default true. When true, a proposal is closed
                // if none of its lines has a nonzero pick list quantity; when false, it is closed
                // only if, in addition, no line has a positive Quantity.
                bool deleteWithZeroPickQty = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PPG-TGIP", true);

                // Only whole-document requests clean up old proposals; a request for chosen lines
                // leaves every existing proposal open.
                if (salesOrderDocLines == null || salesOrderDocLines.Count == 0)
                {
                    s_log.Debug("Deleting open sales orders with no pick lists");
                    //get all open sales orders that have a pick list proposal 
                    Collection<int> pickListProposals = picklistProvider.GetPickListProposalsForDocRef(salesOrderDocEntries, warehouseInfo.TordeniaWarehouseCode);

                    if (pickListProposals != null && pickListProposals.Count > 0)
                    {
                        foreach (int pickListProposalDocEntry in pickListProposals)
                        {
                            using (TordeniaPickListProposal boPickListProposal = picklistProvider.GetBO(pickListProposalDocEntry))
                            {
                                bool suggestedToPickIsGreaterThanZero = false;
                                bool documentLineQtyEqualsZero = true;

                                // Example: two lines with PickListQuantity 0 and 0 and Quantity 5
                                // and 0 leave both flags false, so the proposal is closed only
                                // when the PPG-TGIP value is true; a negative PickListQuantity
                                // also counts as something to pick.
                                foreach (TordeniaPickListProposalLine pplLine in boPickListProposal.Lines)
                                {
                                    if (pplLine.PickListQuantity != 0)
                                    {
                                        suggestedToPickIsGreaterThanZero = true;
                                    }
                                    if (pplLine.Quantity > 0)
                                    {
                                        documentLineQtyEqualsZero = false;
                                    }
                                }

                                if (!suggestedToPickIsGreaterThanZero && (deleteWithZeroPickQty || documentLineQtyEqualsZero))
                                {
                                    // Each proposal is loaded, checked and closed on its own, and
                                    // the using block disposes it even if CloseDocument throws.
                                    picklistProvider.CloseDocument(boPickListProposal);
                                }
                            }
                        }
                    }
                }
                //get the open sales order lines
                s_log.Debug("Getting all open sales order lines");
                TordeniaSalesOrderLinesWithNotLockedQuantityView openSalesOrdersLinesView = null;
                // The PBD-ORDB text is converted to a BaseDocumentOrderBy; a missing parameter
                // yields the text DocDueDate, and BaseDocumentOrderBy.DocDueDate is also passed to
                // the convertor as its fallback.
                BaseDocumentOrderBy baseDocOrderBy = TordeniaBaseDocumentOrderByConvertor.GetBaseDocumentOrderByParam(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PBD-ORDB", "DocDueDate"), BaseDocumentOrderBy.DocDueDate);

                // Holds each document that has at least one row in the first selected-lines query;
                // those documents are removed from deepCopy before the second query is built.
                List<DocumentRef> docRefWithEmptyLines = new List<DocumentRef>();
                string queryGetSalesOrderDocEntries = null;
                
                if (salesOrderDocLines == null || salesOrderDocLines.Count == 0)
                {
                    // Whole-document path: a single query for all lines of the given documents in
                    // sboWarehouseCode, ordered by baseDocOrderBy.
                    queryGetSalesOrderDocEntries = SboCommands.GetQueryGetAllSalesDocLinesForSalesDocEntriesMINERA(salesOrderDocEntries, baseDocOrderBy, sboWarehouseCode, true, Connection.DbTool);
                }
                else
                {   //this will be done only for those which not give the result on all lines request, but for existing individual lines
                    Collection<DocumentRef> deepCopy = new Collection<DocumentRef>();
                    // The removals below act on this result, while the first query is built from
                    // salesOrderDocEntries itself.
                    deepCopy = RuntimeHelper.DeepCopy(salesOrderDocEntries);

                    // The rows of this first query are only scanned for their ObjectType and
                    // DocEntry; proposals are generated from the second query.
                    queryGetSalesOrderDocEntries = SboCommands.GetQueryGetSelectedSalesDocLinesForSalesDocEntriesMINERA(salesOrderDocEntries, salesOrderDocLines, baseDocOrderBy, sboWarehouseCode, true, true, Connection.DbTool);
                    
                    using (openSalesOrdersLinesView = cpInternal.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(queryGetSalesOrderDocEntries))
                    {
                        // Reads the view to its end and records each row's document, skipping any
                        // already in the list; the view is disposed before the second query runs.
                        while (!openSalesOrdersLinesView.EoF)
                        {
                            DocumentRef docRef = new DocumentRef(openSalesOrdersLinesView.ObjectType, openSalesOrdersLinesView.DocEntry);

                            if (!docRefWithEmptyLines.Contains(docRef))
                            {
                                docRefWithEmptyLines.Add(docRef);
                            }
                            openSalesOrdersLinesView.MoveNext();
                        };
                    }

                    if (docRefWithEmptyLines != null && docRefWithEmptyLines.Count > 0)
                    {
                        foreach (DocumentRef deleteItem in docRefWithEmptyLines)
                        {
                            // A while loop rather than a single Remove, because Collection.Remove
                            // drops only the first match and deepCopy may list a document more
                            // than once.
                            while (deepCopy.Contains(deleteItem))
                            {
                                deepCopy.Remove(deleteItem);
                            }
                        }
                    }

                    // The second query covers only the documents left in deepCopy and passes false
                    // where the first passed true; if every document was removed, an empty
                    // deepCopy is passed.
                    queryGetSalesOrderDocEntries = SboCommands.GetQueryGetSelectedSalesDocLinesForSalesDocEntriesMINERA(deepCopy, salesOrderDocLines, baseDocOrderBy, sboWarehouseCode, true, false, Connection.DbTool);
                }

                // ToDataRows reads the whole view while the helper's arguments are evaluated, so
                // the helper receives a list, and the view is disposed when this block ends.
                using (openSalesOrdersLinesView = cpInternal.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(queryGetSalesOrderDocEntries))
                {
                    //generate new pick list proposals
                    PickListProposalHelper generator = new PickListProposalHelper(Connection);

                    // The handlers subscribed at this moment are wrapped in a new delegate on the
                    // helper; handlers added to this generator later do not reach this run.
                    if (ProgressChanged != null)
                    {
                        generator.ProgressChanged += new ProgressChangedEventHandler(ProgressChanged);
                    }

                    // salesDocumentsInError is replaced by the list the helper returns through its
                    // out parameter.
                    resultPickListProposals = generator.GeneratePickListProposalNew(parameters, ToDataRows(openSalesOrdersLinesView), warehouse, loadingDock, false, null, out salesDocumentsInError);
                }

                tran.Complete();
            }

            // The helper's result, or the empty collection when no documents were given.
            return resultPickListProposals;
        }

        /// <summary>
        /// Generates pickList proposal for the warehouse transfer requests (document entries) over the specified warehouse.
        /// </summary>
        public Collection<int> GeneratePickListProposalsForWarehouseTransferRequests(IDictionary<string, TordeniaParameterValue> parameters, Collection<DocumentRef> whsTranferRequests, string warehouse, string loadingDock)
        {
            // Null lines select the whole-document path, which also closes stale proposals for
            // these requests.
            return GeneratePickListProposalsForWarehouseTransferRequests(parameters, whsTranferRequests, null, warehouse, loadingDock);
        }

        /// <summary>
        /// Generates pickList proposal for the specified warehouse transfer request lines over the specified warehouse.
        /// </summary>
        public Collection<int> GeneratePickListProposalsForWarehouseTransferRequests(IDictionary<string, TordeniaParameterValue> parameters, Collection<DocumentRef> whsTranferRequests, List<DocumentLineRef> whsTransferRequestLines, string warehouse, string loadingDock)
        {
            // A null collection throws; an empty one returns an empty result before any
            // transaction or lookup.
            Validate.IsNotNull(whsTranferRequests, "whsTranferRequests");

            Collection<int> resultPickListProposals = new Collection<int>();

            if (whsTranferRequests.Count == 0)
            {
                return resultPickListProposals;
            }

            using (TransactionScope tran = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaPickListProposalProvider picklistProvider = new TordeniaPickListProposalProvider(Connection);
                TordeniaCommandProviderInternal cpInternal = new TordeniaCommandProviderInternal(Connection);

                TordeniaOseWarehouseInfo warehouseInfo = new TordeniaOseProvider(Connection).GetTordeniaWarehouseInfo(warehouse);

                string sboWarehouseCode = warehouseInfo.SboWarehouseCode;

                if (string.IsNullOrEmpty(loadingDock))
                {
                    loadingDock = new TordeniaOseDockProvider(Connection).GetFirstDestinationLocationForSalesPickList(warehouse,true);
                }
                if (string.IsNullOrEmpty(loadingDock))
                {
                    throw new FensanixException(FensanixErrors.DestinationLocationForPickListNotFound(s_log, sboWarehouseCode));
                }

                // The same PPG-TGIP rule as on the sales order path decides which proposals with
                // nothing to pick are closed.
                bool deleteWithZeroPickQty = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PPG-TGIP", true);

                if (whsTransferRequestLines == null || whsTransferRequestLines.Count == 0)
                {
                    s_log.Debug("Deleting open warehouse transfer proposals with no pick lists");
                    //get all open warehouse transfer requests that have a pick list proposal 
                    Collection<int> pickListProposals = picklistProvider.GetPickListProposalsForDocRef(whsTranferRequests, warehouseInfo.TordeniaWarehouseCode);

                    if (pickListProposals != null && pickListProposals.Count > 0)
                    {
                        foreach (int pickListProposalDocEntry in pickListProposals)
                        {
                            using (TordeniaPickListProposal boPickListProposal = picklistProvider.GetBO(pickListProposalDocEntry))
                            {
                                bool suggestedToPickIsGreaterThanZero = false;
                                bool documentLineQtyEqualsZero = true;

                                foreach (TordeniaPickListProposalLine pplLine in boPickListProposal.Lines)
                                {
                                    if (pplLine.PickListQuantity != 0)
                                    {
                                        suggestedToPickIsGreaterThanZero = true;
                                    }

                                    if (pplLine.Quantity > 0)
                                    {
                                        documentLineQtyEqualsZero = false;
                                    }
                                }

                                if (!suggestedToPickIsGreaterThanZero && (deleteWithZeroPickQty || documentLineQtyEqualsZero))
                                {
                                    picklistProvider.CloseDocument(boPickListProposal);
                                }
                            }
                        }
                    }
                }
                //get the open whs transfer request lines
                s_log.Debug("Getting all open whs transfer request lines");
                TordeniaSalesOrderLinesWithNotLockedQuantityView openSalesOrdersLinesView = null;
                BaseDocumentOrderBy baseDocOrderBy = TordeniaBaseDocumentOrderByConvertor.GetBaseDocumentOrderByParam(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PBD-ORDB", "DocDueDate"), BaseDocumentOrderBy.DocDueDate);

                // The transfer queries take bare DocEntry numbers, so each DocumentRef's
                // ObjectType is dropped here; the order and any duplicates of whsTranferRequests
                // are kept.
                Collection<int> whsTransferDocEntries = new Collection<int>();
                foreach (DocumentRef whsTransferDocRef in whsTranferRequests)
                {
                    whsTransferDocEntries.Add(whsTransferDocRef.DocEntry);
                }

                string queryGetWhsTransferDocEntries = null;

                // Unlike the sales order path, selected lines here use a single query, with no
                // pre-pass that removes documents.
                if (whsTransferRequestLines == null || whsTransferRequestLines.Count == 0)
                {
                    queryGetWhsTransferDocEntries = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetAllWhsTransferLinesForWhsTransferDocEntries(whsTransferDocEntries, baseDocOrderBy, sboWarehouseCode, Connection.DbTool);
                }
                else
                {
                    queryGetWhsTransferDocEntries = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetSelectedWhsTransferLinesForWhsTransferDocEntries(whsTransferDocEntries, whsTransferRequestLines, baseDocOrderBy, sboWarehouseCode, Connection.DbTool);
                }

                // Transfer lines are read through the same view type as sales order lines and
                // converted with the same ToDataRows.
                using (openSalesOrdersLinesView = cpInternal.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(queryGetWhsTransferDocEntries))
                {
                    //generate new pick list proposals
                    PickListProposalHelper generator = new PickListProposalHelper(Connection);

                    if (ProgressChanged != null)
                    {
                        // The event's current delegate is added directly, so, as on the sales
                        // path, handlers subscribed to this generator later are not seen by this
                        // run.
                        generator.ProgressChanged += ProgressChanged;
                    }

                    Collection<DocumentRef> whsTransfersInError = null;
                    resultPickListProposals = generator.GeneratePickListProposalNew(parameters, ToDataRows(openSalesOrdersLinesView), warehouse, loadingDock, false, null, out whsTransfersInError);
                }

                tran.Complete();
            }

            return resultPickListProposals;
        }


        /// <summary>
        /// Generates inventory transfer requests for the specified production documents over the specified warehouse (full quantity).
        /// </summary>
        /// <returns></returns>
        public Collection<int> GenerateInventoryTransferRequestForProductionOrders(IDictionary<string, TordeniaParameterValue> parameters, Collection<DocumentRef> productionOrders, string warehouse, string productionLine)
        {
            // Throws unless Connection is an SboConnection; productionOrders is not checked here
            // and goes straight to the helper.
            Validate.IsOfType(Connection, "Connection", typeof(SboConnection));
            return new PickListProposalHelper(Connection).GenerateInventoryTransferRequestForProductionOrder(parameters, productionOrders, warehouse, productionLine);
        }

        /// <summary>
        /// Generates pick list proposals for the specified production documents over the specified warehouse.
        /// </summary>
        /// <returns></returns>
        public Collection<int> GeneratePickListProposalsForProductionOrders(IDictionary<string, TordeniaParameterValue> parameters, Collection<DocumentRef> productionOrders, string warehouse, string productionLine)
        {
            // Delegates to the helper without the Connection type check made for transfer
            // requests.
            return new PickListProposalHelper(Connection).GeneratePickListProposalsForProductionOrders(parameters, productionOrders, warehouse, productionLine);
        }

        /// <summary>
        /// Raises ProgressChanged with this generator as sender, only when at least one handler is
        /// subscribed.
        /// </summary>
        private void OnProgressChanged(ProgressChangedEventArgs e)
        {
            if (ProgressChanged != null)
            {
                ProgressChanged(this, e);
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public MINERAGroupedCustomerPickListProposalGenerator() : base()
        {
        }

        /// <summary>
        /// Constructor connection
        /// </summary>
        /// <param name="connection"></param>
        public MINERAGroupedCustomerPickListProposalGenerator(SboConnection connection) : base()
        {
            // Sets the inherited Connection that every method uses; the parameterless constructor
            // leaves it for the caller to set.
            Connection = connection;
        }

        /// <summary>
        /// A single logger for the class, shared by all instances and used for the debug messages
        /// and the missing-loading-dock error.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Full parameter codes, each made of the extension code, a dot and the short code that
        /// Program registers as the general parameter code.
        /// </summary>
        public static class IDs
        {
            public const string ExtCode = "MINERA_PPG";

            public const string ExtParamOrderByFields = "MINERA_PPG.PST-ORDB";

            public const string ExtParamBaseDocumentOrderByFields = "MINERA_PPG.PBD-ORDB";

            public const string ExtParamAddEmptyRowsForItemsWithInsufficientStock = "MINERA_PPG.PPGG-ER";

            public const string ExtParamAddEmptyRowsWhenQtyIsZero = "MINERA_PPG.PPGG-ERZ";

            public const string ExtParamTryToGroupItemsOn1Proposal = "MINERA_PPG.PPG-TGIP";
        }

        /// <summary>
        /// The lines of the view as the proposal helper takes them, in the order of the query.
        /// </summary>
        private static List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow> ToDataRows(TordeniaSalesOrderLinesWithNotLockedQuantityView view)
        {
            var rows = new List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow>();
            // Reads from the view's current row to EoF and advances it, so the view is left
            // exhausted; a view with no rows gives an empty list.
            while (!view.EoF)
            {
                // Each DataRow is built while the view is positioned on one row, before MoveNext
                // moves it on.
                rows.Add(new TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow(view));
                view.MoveNext();
            }
            return rows;
        }
    }
}
