/*
 * Builds pick list proposals for sales documents and warehouse transfer requests, and hands
 * production order requests straight to PickListProposalHelper. The sales path runs in one
 * transaction scope. It records which proposals already exist for the documents, resolves the
 * loading dock, closes proposals through CloseProposalsIfNeeded and locks the document lines. It
 * then builds a query for the open lines, narrowing it when specific lines are selected, sorts the
 * rows and passes them to the helper for generation. Afterwards it reruns the first query and
 * throws if a proposal appeared that neither existed before nor came from this run, which leaves
 * the scope uncompleted. The transfer request path follows the same steps without the lock, the
 * narrowing or the check.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Transactions;

using Fensanix.Foundation;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators
{
    public class PickListProposalGenerator : SboProvider, IPickListProposalGenerator
    {
        /// <summary>
        /// Raised with 50 and then 100 during sales generation; in the transfer request path the
        /// handlers are attached to the helper instead.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;
        
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static class Grouping
        {
            public const string General = "General";
        }

        /// <summary>
        /// The parameter lookups in this class pass short keys such as PPG-TGIP and PBD-ORDB, not
        /// these full codes.
        /// </summary>
        public static class IDs
        {
            public const string ExtCode = "DEPLPGEN";
            public const string ExtParamOrderByFields = "DEPLPGEN.PST-ORDB";
            public const string ExtParamOrderByCustomCode = "DEPLPGEN.PST-OBCC";
            public const string ExtParamBaseDocumentOrderByFields = "DEPLPGEN.PBD-ORDB";
            public const string ExtParamAddEmptyRowsWhenQtyToReserveIsZero = "DEPLPGEN.PPGG-ERZ";
            public const string ExtParamAllowBrokenUpSalesItemBOMs = "DEPLPGEN.PPGG-BSB";
            public const string ExtParamPrioritizeByPickLocations = "DEPLPGEN.PPGG-PBP";
            public const string ExtParamForceBatch = "DEPLPGEN.PPGG-FB";
            public const string ExtParamShowProposalsWithPickLists = "DEPLPGEN.PPG-SPWP";
            public const string ExtParamTryToGroupItemsOn1Proposal = "DEPLPGEN.PPG-TGIP";
            public const string ExtParamSerialNumbersStockOrderBy = "DEPLPGEN.PST-SNOR";
            public const string ExtParamShowProposalInfoScreen = "DEPLPGEN.PPG-SPIS";
            public const string ExtParamCalculateStockStatus = "DEPLPGEN.PPG-CSST";
            public const string ExtParamAvoidGenerationFromNonPickLocations = "DEPLPGEN.PPG-AGNP";
        }

        /// <summary>
        /// Leaves Connection unset; every generate method reads Connection, so it has to be
        /// assigned before one is called.
        /// </summary>
        public PickListProposalGenerator() { }

        public PickListProposalGenerator(ISboConnection conn)
        {
            // The as cast yields null for any connection that is not a TordeniaDbConnection, and
            // that null is what gets assigned.
            Connection = conn as TordeniaDbConnection;
        }

        /// <summary>
        /// Passing null for the line selection makes the overload below read all open lines of the
        /// documents; the error collection created here is replaced by the one the overload
        /// assigns.
        /// </summary>
        public Collection<int> GeneratePickListProposalsForSalesDocs(IDictionary<string, TordeniaParameterValue> parameters, Collection<DocumentRef> salesDocRefs, string warehouse, string loadingDock, out Collection<DocumentRef> salesDocumentsInError)
        {
            salesDocumentsInError = new Collection<DocumentRef>();
            return GeneratePickListProposalsForSalesDocs(parameters, salesDocRefs, null, warehouse, loadingDock, out salesDocumentsInError);
        }

        public Collection<int> GeneratePickListProposalsForSalesDocs(
            IDictionary<string, TordeniaParameterValue> parameters,
            Collection<DocumentRef> salesOrderDocEntries,
            List<DocumentLineRef> salesOrderDocLines,
            string warehouse,
            string loadingDock,
            out Collection<DocumentRef> salesDocumentsInError)
        {
            // The out value has to be assigned on every path; the generation call further down
            // replaces it with the helper's list.
            salesDocumentsInError = new Collection<DocumentRef>();

            Collection<int> pickListProposals = new Collection<int>();

            // A null document collection throws here, before any transaction scope is opened.
            Validate.IsNotNull(salesOrderDocEntries, "salesOrderDocEntries");

            // Reading existing proposals, closing, locking, generating and the concurrency check
            // all share this scope; it is completed only after the check passes.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                PickListProposalHelper helper = new PickListProposalHelper(Connection);

                // The same query text is run again after generation, so both runs look at the same
                // documents and warehouse.
                string queryBeforeGeneration = SboCommands.GetQueryGetPickListProposalsForDocRef(salesOrderDocEntries, warehouse, Connection.DbCultureInfo);

                List<int> listDocEntriesBeforeGeneration = new List<int>();

                using (var rs = SboRecordsetHelperCommon.RunQuery(s_log, queryBeforeGeneration, Connection))
                {
                    while (!rs.EoF)
                    {
                        listDocEntriesBeforeGeneration.Add(rs.GetTypedValue<int>("DocEntry"));
                        rs.MoveNext();
                    }
                }

                TordeniaPickListProposalProviderBase proposalsProvider = new TordeniaPickListProposalProviderBase(Connection);
                TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(Connection);

                // The caller's warehouse is a Tordenia code; the line queries use the SBO code
                // resolved here, while the proposal lookup uses TordeniaWarehouseCode.
                TordeniaOseWarehouseInfo warehouseInfo = new TordeniaOseProvider(Connection).GetTordeniaWarehouseInfo(warehouse);
                string sboWarehouse = warehouseInfo.SboWarehouseCode;

                if (string.IsNullOrEmpty(loadingDock))
                {
                    // With no dock given, the first destination location for sales pick lists in
                    // the warehouse is used.
                    loadingDock = new TordeniaOseDockProvider(Connection).GetFirstDestinationLocationForSalesPickList(warehouse, true);
                }

                if (string.IsNullOrEmpty(loadingDock))
                {
                    // Thrown inside the scope before anything is generated, so the scope is never
                    // completed.
                    throw new FensanixException(FensanixErrors.DestinationLocationForPickListNotFound(s_log, sboWarehouse));
                }

                // Both flags default to true when the parameter is absent.
                bool tryToGroupItemsOn1Proposal = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PPG-TGIP", true);
                bool allowBrokenUpItems = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PPGG-BSB", true);

                s_log.Debug("Deleting open proposals with no pick lists");
                Collection<int> proposalsDocEntries = proposalsProvider.GetPickListProposalsForDocRef(salesOrderDocEntries, warehouseInfo.TordeniaWarehouseCode);
                // The existing proposals for these documents go to CloseProposalsIfNeeded together
                // with the line selection and the grouping flag, before new lines are read.
                PickListProposalHelper.CloseProposalsIfNeeded(salesOrderDocLines, proposalsProvider, tryToGroupItemsOn1Proposal, proposalsDocEntries);

                s_log.Debug("Getting all open sales order lines");
                // Half the progress is reported before the lines are read; the rest only after
                // generation.
                ProgressChangedEventArgs args = new ProgressChangedEventArgs(50, null);
                OnProgressChanged(args);

                // The order-by text defaults to DocDueDate and the enum passed beside it is the
                // convertor's fallback.
                BaseDocumentOrderBy baseDocumentOrderBy = TordeniaBaseDocumentOrderByConvertor.GetBaseDocumentOrderByParam(
                    TordeniaParameterValueProvider.GetParameterValue(parameters, "PBD-ORDB", "DocDueDate"),
                    BaseDocumentOrderBy.DocDueDate);

                var lockedDocs = new List<DocumentRef>();

                // A starting builder only; each branch below replaces it before it is run.
                var dbQueryBuilder = Connection.DbTool.GetQueryBuilder();

                // lock document header/lines before fetching open quantity.
                helper.HanaLockOnTordeniaDocumentLineLockTable(salesOrderDocEntries);

                // No line selection means all open lines of the documents in the SBO warehouse,
                // read with an update lock.
                if (salesOrderDocLines == null || salesOrderDocLines.Count == 0)
                {
                    dbQueryBuilder = SboCommands.GetQueryGetAllSalesDocLinesForSalesDocEntries(
                        salesOrderDocEntries, baseDocumentOrderBy, sboWarehouse, updateLock: true, dbTool: Connection.DbTool);                    
                }
                else
                {
                    // leftOvers starts as a full copy of the requested documents and loses each
                    // order that cannot be delivered partially and has open lines outside the
                    // selection. The copy keeps the caller's collection unchanged.
                    var leftOvers = RuntimeHelper.DeepCopy(salesOrderDocEntries);

                    dbQueryBuilder = SboCommands.GetQueryGetSelectedSalesDocLinesForSalesDocEntries(
                        salesOrderDocEntries,
                        salesOrderDocLines,
                        baseDocumentOrderBy,
                        sboWarehouse,
                        updateLock: true,
                        getMissingLinesForNonPartialDelivery: true,
                        getMissingLinesForSalesBoms: false,
                        dbTool: Connection.DbTool);

                    // This query returns the unselected open lines of orders with PartSupply N
                    // and only collects which documents it returned, each listed once.
                    using (TordeniaSalesOrderLinesWithNotLockedQuantityView rs = commandProvider.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(dbQueryBuilder))
                    {
                        while (!rs.EoF)
                        {
                            DocumentRef doc = new DocumentRef(rs.ObjectType, rs.DocEntry);

                            // Contains relies on DocumentRef equality, so a document with several
                            // unselected lines is listed once.
                            if (!lockedDocs.Contains(doc)) 
                            { 
                                lockedDocs.Add(doc); 
                            }

                            rs.MoveNext();
                        }
                    }

                    if (lockedDocs.Count > 0)
                    {
                        foreach (DocumentRef doc in lockedDocs)
                        {
                            // The while removes every copy of the document from leftOvers.
                            // Example: leftOvers SO1, SO2, SO3 and the query returned rows for SO2
                            // only, leaving SO1 and SO3.
                            while (leftOvers.Contains(doc)) { leftOvers.Remove(doc); }
                        }
                    }

                    // Rebuilt for leftOvers only, so an order dropped above contributes none of
                    // its selected lines either.
                    dbQueryBuilder = SboCommands.GetQueryGetSelectedSalesDocLinesForSalesDocEntries(
                        leftOvers,
                        salesOrderDocLines,
                        baseDocumentOrderBy,
                        sboWarehouse,
                        updateLock: true,
                        getMissingLinesForNonPartialDelivery: false,
                        getMissingLinesForSalesBoms: false,
                        dbTool: Connection.DbTool);

                    // When broken-up sales BOMs are not allowed, selected component lines
                    // (TreeType I) are collected, and a component is dropped from the selection
                    // when the BOM query returns a row of the same document with the same tree
                    // root line number.
                    if (!allowBrokenUpItems)
                    {
                        List<KeyValuePair<DocumentLineRef, int>> brokenUpItems = new List<KeyValuePair<DocumentLineRef, int>>();
                        // A copy, so dropping components never changes the caller's selection
                        // list.
                        List<DocumentLineRef> remainingLines = RuntimeHelper.DeepCopy(salesOrderDocLines);

                        // This run only scans for component lines; if none are found, the query
                        // built for leftOvers stays in place and is run again below.
                        using (TordeniaSalesOrderLinesWithNotLockedQuantityView rs = commandProvider.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(dbQueryBuilder))
                        {
                            while (!rs.EoF)
                            {
                                if (rs.TreeType == "I")
                                {
                                    // Each pair is the component line and its tree root line
                                    // number. The match below compares the root line number
                                    // within the same document.
                                    KeyValuePair<DocumentLineRef, int> kv = new KeyValuePair<DocumentLineRef, int>(new DocumentLineRef(rs.ObjectType, rs.DocEntry, rs.LineNum), rs.TreeRootLineNum);
                                    if (!brokenUpItems.Contains(kv))
                                    {
                                        brokenUpItems.Add(kv);
                                    }
                                }

                                rs.MoveNext();
                            }

                            if (brokenUpItems.Count > 0)
                            {
                                // Same documents and selection, but with
                                // getMissingLinesForSalesBoms set, so the rows can be matched
                                // against the recorded tree roots.
                                dbQueryBuilder = SboCommands.GetQueryGetSelectedSalesDocLinesForSalesDocEntries(
                                    leftOvers,
                                    salesOrderDocLines,
                                    baseDocumentOrderBy,
                                    sboWarehouse,
                                    updateLock: true,
                                    getMissingLinesForNonPartialDelivery: false,
                                    getMissingLinesForSalesBoms: true,
                                    dbTool: Connection.DbTool);

                                using (TordeniaSalesOrderLinesWithNotLockedQuantityView rs2 = commandProvider.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(dbQueryBuilder))
                                {
                                    while (!rs2.EoF)
                                    {
                                        foreach (KeyValuePair<DocumentLineRef, int> kv in brokenUpItems)
                                        {
                                            if (rs2.TreeRootLineNum == kv.Value && rs2.DocEntry == kv.Key.DocEntry && rs2.ObjectType == kv.Key.DocType && remainingLines.Contains(kv.Key))
                                            {
                                                remainingLines.Remove(kv.Key);
                                            }
                                        }

                                        rs2.MoveNext();
                                    }
                                }

                                // The final query uses remainingLines, so the removed component
                                // lines are not read.
                                dbQueryBuilder = SboCommands.GetQueryGetSelectedSalesDocLinesForSalesDocEntries(
                                    leftOvers,
                                    remainingLines,
                                    baseDocumentOrderBy,
                                    sboWarehouse,
                                    updateLock: true,
                                    getMissingLinesForNonPartialDelivery: false,
                                    getMissingLinesForSalesBoms: false,
                                    dbTool: Connection.DbTool);
                            }
                        }
                    }
                }

                // Stays empty when no query text was built, and the helper then receives no lines.
                var docLinesSorted = new List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow>();

                if (dbQueryBuilder.Length > 0)
                {
                    using (TordeniaSalesOrderLinesWithNotLockedQuantityView rs = commandProvider.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(dbQueryBuilder))
                    {
                        // The sort receives every requested DocEntry and the caller's original
                        // line selection, not remainingLines.
                        docLinesSorted = PickListProposalHelper.GetDocLinesSorted(new Collection<int>(salesOrderDocEntries.Select(x => x.DocEntry).ToList()), salesOrderDocLines, rs);
                    }
                }

                // newProposalForEachOrder is true here. Documents that fail are returned through
                // salesDocumentsInError rather than stopping the run.
                Collection<int> docEntriesFromGeneration = helper.GeneratePickListProposalNew(parameters, docLinesSorted, warehouse, loadingDock, true, salesOrderDocLines, out salesDocumentsInError);

                // Zero proposals is only logged; the concurrency check below still runs.
                if (docEntriesFromGeneration.Count == 0)
                {
                    s_log.DebugFormat("GeneratePickListProposalsForSalesOrders - Done generate pick list proposal for sales documentrefs '{0}' and warehouse '{1}'. No open order lines found",
                        salesOrderDocEntries, warehouse);
                }
                else
                {
                    foreach (int d in docEntriesFromGeneration)
                    {
                        pickListProposals.Add(d);
                    }
                }

                args = new ProgressChangedEventArgs(100, null);
                OnProgressChanged(args);

                List<int> listDocEntriesAfterGeneration = new List<int>();

                using (var rs = SboRecordsetHelperCommon.RunQuery(s_log, queryBeforeGeneration, Connection))
                {
                    while (!rs.EoF)
                    {
                        listDocEntriesAfterGeneration.Add(rs.GetTypedValue<int>("DocEntry"));
                        rs.MoveNext();
                    }
                }

                // Subtracting this run's proposals and the ones that existed before leaves only
                // proposals created elsewhere meanwhile. Example: before 100, generated 101 and
                // 102, after 100 to 103, leaving 103 and causing the throw. List.Remove drops one
                // occurrence per call.
                foreach (int i in pickListProposals)
                {
                    listDocEntriesAfterGeneration.Remove(i);
                }
                foreach (int i in listDocEntriesBeforeGeneration)
                {
                    listDocEntriesAfterGeneration.Remove(i);
                }

                if (listDocEntriesAfterGeneration.Count > 0)
                {
                    // Throwing here skips scope.Complete, so the scope ends uncompleted.
                    throw new FensanixException(FensanixErrors.AnotherUserCreatedProposalForSameSalesOrderSameTime(s_log));
                }

                scope.Complete();
            }

            return pickListProposals;
        }

        /// <summary>
        /// A null line selection makes the overload below read all open lines of the requests.
        /// </summary>
        public Collection<int> GeneratePickListProposalsForWarehouseTransferRequests(
            IDictionary<string, TordeniaParameterValue> parameters,
            Collection<DocumentRef> whsTranferRequests,
            string warehouse,
            string loadingDock)
        {
            return GeneratePickListProposalsForWarehouseTransferRequests(parameters, whsTranferRequests, null, warehouse, loadingDock);
        }

        public Collection<int> GeneratePickListProposalsForWarehouseTransferRequests(
            IDictionary<string, TordeniaParameterValue> parameters,
            Collection<DocumentRef> whsTranferRequests,
            List<DocumentLineRef> whsTransferRequestLines,
            string warehouse,
            string loadingDock)
        {
            Validate.IsNotNull(whsTranferRequests, "whsTranferRequests");

            Collection<int> pickListProposals = new Collection<int>();

            // An empty request list returns an empty result without opening a transaction scope.
            if (whsTranferRequests.Count == 0) { return pickListProposals; }

            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaPickListProposalProviderBase proposalsProvider = new TordeniaPickListProposalProviderBase(Connection);
                TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(Connection);

                TordeniaOseWarehouseInfo warehouseInfo = new TordeniaOseProvider(Connection).GetTordeniaWarehouseInfo(warehouse);
                string sboWarehouse = warehouseInfo.SboWarehouseCode;

                if (string.IsNullOrEmpty(loadingDock))
                {
                    loadingDock = new TordeniaOseDockProvider(Connection).GetFirstDestinationLocationForSalesPickList(warehouse, true);
                }

                if (string.IsNullOrEmpty(loadingDock))
                {
                    throw new FensanixException(FensanixErrors.DestinationLocationForPickListNotFound(s_log, sboWarehouse));
                }

                // Only the grouping flag is read here; the BOM flag used by the sales path is not.
                bool tryToGroupItemsOn1Proposal = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PPG-TGIP", true);

                s_log.Debug("Deleting open warehouse transfer proposals with no pick lists");
                Collection<int> proposalsDocEntries = proposalsProvider.GetPickListProposalsForDocRef(whsTranferRequests, warehouseInfo.TordeniaWarehouseCode);
                PickListProposalHelper.CloseProposalsIfNeeded(whsTransferRequestLines, proposalsProvider, tryToGroupItemsOn1Proposal, proposalsDocEntries);

                s_log.Debug("Getting all open whs transfer request lines");
                BaseDocumentOrderBy baseDocumentOrderBy = TordeniaBaseDocumentOrderByConvertor.GetBaseDocumentOrderByParam(
                       TordeniaParameterValueProvider.GetParameterValue(parameters, "PBD-ORDB", "DocDueDate"),
                       BaseDocumentOrderBy.DocDueDate);

                // Only the DocEntry values go to the queries; the object type of each reference is
                // not passed on.
                Collection<int> whsDocEntries = new Collection<int>();
                foreach (var d in whsTranferRequests)
                {
                    whsDocEntries.Add(d.DocEntry);
                }

                string query;

                // Unlike the sales path, these queries are built without an update lock and no
                // line lock is taken first.
                if (whsTransferRequestLines == null || whsTransferRequestLines.Count == 0)
                {
                    query = SboCommands.GetQueryGetAllWhsTransferLinesForWhsTransferDocEntries(whsDocEntries, baseDocumentOrderBy, sboWarehouse, Connection.DbTool);
                }
                else
                {
                    query = SboCommands.GetQueryGetSelectedWhsTransferLinesForWhsTransferDocEntries(whsDocEntries, whsTransferRequestLines, baseDocumentOrderBy, sboWarehouse, Connection.DbTool);
                }

                var docLines = new List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow>();

                using (TordeniaSalesOrderLinesWithNotLockedQuantityView rs = commandProvider.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(query))
                {
                    // The sort receives the transfer request doc entries and the caller's original
                    // line selection.
                    docLines = PickListProposalHelper.GetDocLinesSorted(whsDocEntries, whsTransferRequestLines, rs);
                }

                PickListProposalHelper helper = new PickListProposalHelper(Connection);
                Collection<DocumentRef> whsTranferRequestsInError;

                // This path raises no progress itself; the handlers attached to this class receive
                // the helper's events instead.
                if (ProgressChanged != null) { helper.ProgressChanged += ProgressChanged; }
                // Transfer requests are passed with newProposalForEachOrder set to true, so each
                // request gets its own proposal, as sales documents do here.
                pickListProposals = helper.GeneratePickListProposalNew(parameters, docLines, warehouse, loadingDock, newProposalForEachOrder: true, docLineRefs: whsTransferRequestLines, documentsInError: out whsTranferRequestsInError);

                scope.Complete();
            }

            return pickListProposals;
        }

        public Collection<int> GenerateInventoryTransferRequestForProductionOrders(
            IDictionary<string, TordeniaParameterValue> parameters, Collection<DocumentRef> productionOrders, string warehouse, string productionLine)
        {
            // Checks that Connection is an ISboConnection before the work is delegated; the method
            // below delegates without this check.
            Validate.IsOfType(Connection, "Connection", typeof(ISboConnection));

            PickListProposalHelper helper = new PickListProposalHelper(Connection);

            return helper.GenerateInventoryTransferRequestForProductionOrder(parameters, productionOrders, warehouse, productionLine);
        }

        public Collection<int> GeneratePickListProposalsForProductionOrders(IDictionary<string, TordeniaParameterValue> parameters, Collection<DocumentRef> productionOrders, string warehouse, string productionLine)
        {
            var helper = new PickListProposalHelper(Connection);

            return helper.GeneratePickListProposalsForProductionOrders(parameters, productionOrders, warehouse, productionLine);
        }

        /// <summary>
        /// Raises the event with this instance as sender, only when a handler is attached.
        /// </summary>
        private void OnProgressChanged(ProgressChangedEventArgs e)
        {
            if (ProgressChanged != null)
            {
                ProgressChanged(this, e);
            }
        }
    }
}
