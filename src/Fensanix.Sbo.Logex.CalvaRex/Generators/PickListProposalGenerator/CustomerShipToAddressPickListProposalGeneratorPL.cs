/*
 * Builds pick list proposals for sales documents and for warehouse transfer requests, and hands
 * production order work straight to PickListProposalHelperPL. The sales path runs inside one
 * transaction scope. It records the proposal ids that already exist and resolves the warehouse and
 * loading dock. It passes existing proposals to the helper's CloseProposalsIfNeeded, runs a lock
 * query on HANA, and picks the open document lines with a query chosen by whether explicit lines
 * were given and by the BOM parameter. It then sorts those lines and has the helper generate
 * proposals, and it throws if proposal ids appeared that were neither there before nor generated
 * by this call. The transfer path follows the same steps without the lock and without that final
 * check.
 */
#region Using Directives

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
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.CalvaRex.Providers;
using Validate = Fensanix.Foundation.Validate;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

#endregion Using Directives

namespace Fensanix.Sbo.Logex.CalvaRex.Generators.PickListProposalGenerator
{
    public class CustomerShipToAddressPickListProposalGeneratorPL : SboProvider, IPickListProposalGenerator
    {
        /// <summary>
        /// Shared logger, passed to the recordset helper and to the error factories so that queries
        /// and thrown errors are logged against this type.
        /// </summary>
        static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Extension XML IDs
        /// <summary>
        /// Extension parameter keys, each built as ExtCode, a dot and a suffix, so
        /// ExtParamForceBatch is "PLPGE_PL.PPGG-FB".
        /// </summary>
        public static class IDs
        {
            public const string ExtCode = "PLPGE_PL";
            public const string ExtParamPrioritizeByPickLocations = ExtCode + ".PPGG-PBP";
            public const string ExtParamOrderByFields = ExtCode + ".PST-ORDB";
            public const string ExtParamBaseDocumentOrderByFields = ExtCode + ".PBD-ORDB";
            public const string ExtParamAddEmptyRowsWhenQtyToReserveIsZero = ExtCode + ".PPGG-ERZ";
            public const string ExtParamAllowBrokenUpSalesItemBOMs = ExtCode + ".PPGG-BSB";
            public const string ExtParamForceBatch = ExtCode + ".PPGG-FB";
            public const string ExtParamShowProposalsWithPickLists = ExtCode + ".PPG-SPWP";
            public const string ExtParamTryToGroupItemsOn1Proposal = ExtCode + ".PPG-TGIP";
            public const string ExtParamSerialNumbersStockOrderBy = ExtCode + ".PST-SNOR";
            public const string ExtParamShowProposalInfoScreen = ExtCode + ".PPG-SPIS";
            public const string ExtParamCalculateStockStatus = ExtCode + ".PPG-CSST";
        }
        #endregion

        #region Extension XML Groupings

        /// <summary>
        /// Grouping names for the extension parameters above; General is the only one defined here.
        /// </summary>
        public static class Grouping
        {
            public const string General = "General";
        }
        #endregion

        /// <summary>
        /// Passed to each PickListProposalHelperPL created below when it has subscribers at that
        /// moment. Because delegates are immutable, handlers added to this event after the helper
        /// is wired are not forwarded to a run already in progress.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// Leaves Connection unset; every method below reads Connection, so it must be assigned
        /// before any generation call.
        /// </summary>
        public CustomerShipToAddressPickListProposalGeneratorPL()
        {
        }

        public CustomerShipToAddressPickListProposalGeneratorPL(TordeniaDbConnection connection)
        {
            Connection = connection;
        }
        /// <summary>
        ///     Para táblán locolás célból. Mivel HANA esetén question markos bind string lenne benne értelmetlen, ezért a DbBind paramétereket HANA esetén "kiégetjük".
        /// </summary>
        public void HanaLockOnTordeniaDocumentLineLockTable(Collection<DocumentRef> salesDocRefs)
        {
            // On any other server type nothing is locked and the method returns at once.
            if (Connection.DbTool.DbServerType != DbServerType.HANA)
            {
                return; //Csak SAPHANA DB esetén hivódjon meg
            }
            // Refs are split by their DocType string: "17" goes to salesOrderIdsSelection, "13"
            // goes to salesPickListIdsSelection, and refs of any other type are dropped.
            var salesOrderIdsSelection = new Collection<int>();
            var salesPickListIdsSelection = new Collection<int>();
            foreach (var tordeniaSelectedRow in salesDocRefs)
            {
                if (tordeniaSelectedRow.DocType == 17.ToString())
                {
                    salesOrderIdsSelection.Add(tordeniaSelectedRow.DocEntry);
                }
                else if (tordeniaSelectedRow.DocType == 13.ToString())
                {
                    salesPickListIdsSelection.Add(tordeniaSelectedRow.DocEntry);
                }
            }

            // The lock query is built and run when either list has at least one entry.
            if (salesPickListIdsSelection.Count > 0 || salesOrderIdsSelection.Count > 0)
            {
                // This builder is replaced straight away by the one returned from
                // CreateForUpdateOfLockForTordeniaDocumentLineLockTable.
                DbQueryBuilder dbQueryBuilder = Connection.DbTool.GetQueryBuilder(false);
                dbQueryBuilder = Fensanix.Sbo.Logex.Data.SboCommands.CreateForUpdateOfLockForTordeniaDocumentLineLockTable(salesPickListIdsSelection,
                                                        salesOrderIdsSelection, Connection.DbTool);
                // The returned recordset is disposed without reading any row, so only running the
                // statement matters here.
                using (SboRecordsetHelper.RunQuery(s_log, dbQueryBuilder, Connection));
            }
        }

        /// <param name="salesOrderDocEntries">A picklistet a megjelölt Sales Orderékből generálja</param>
        public Collection<int> GeneratePickListProposalsForSalesDocs(
            IDictionary<string, TordeniaParameterValue> parameters,
            Collection<DocumentRef> salesOrderDocEntries, List<DocumentLineRef> salesOrderDocLines, string warehouse, string loadingDock, out Collection<DocumentRef> salesDocumentsInError)
        {
            // Assigned before validation so that the out parameter is defined even on the early
            // empty-input return.
            salesDocumentsInError = new Collection<DocumentRef>();
            // A null collection throws here, before any query or transaction is started.
            Validate.IsNotNull(salesOrderDocEntries, "salesOrderDocEntries");
            Collection<Int32> generatedPickLists = new Collection<int>();
            // An empty selection returns an empty list without opening a transaction.
            if (salesOrderDocEntries.Count == 0)
            {
                return generatedPickLists;
            }

            // Everything below shares this scope, and Complete is called only as the last step.
            // Any exception, including the concurrent-proposal check, leaves the scope
            // uncompleted, so the whole transaction is not committed.
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The same query text is run twice, once here before generation and once after it,
                // so that the two id lists can be compared.
                string pickListIdCommand = SboCommands.GetQueryGetPickListProposalsForDocRef(salesOrderDocEntries,
                            warehouse, Connection.DbCultureInfo);

                List<int> proposalIdsBeforePickListGeneration = new List<int>();

                using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, pickListIdCommand, Connection))
                {
                    while (!recordSet.EoF)
                    {
                        proposalIdsBeforePickListGeneration.Add(recordSet.GetTypedValue<int>("DocEntry"));

                        recordSet.MoveNext();
                    }
                }

                TordeniaPickListProposalProviderPL tordeniaPickListProposalProvider = new TordeniaPickListProposalProviderPL(Connection);
                TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(Connection);

                // The caller's warehouse code is used with the Tordenia providers, while
                // SboWarehouseCode is used in the SBO line queries and in the missing-dock error.
                TordeniaOseWarehouseInfo warehouseInfo = new TordeniaOseProvider(Connection).GetTordeniaWarehouseInfo(warehouse);
                string sboWarehouseCode = warehouseInfo.SboWarehouseCode;

                // With no dock given, the first destination location for a sales pick list in this
                // warehouse is used.
                if (string.IsNullOrEmpty(loadingDock))
                {
                    loadingDock = new TordeniaOseDockProvider(Connection).GetFirstDestinationLocationForSalesPickList(warehouse, true);
                }

                if (string.IsNullOrEmpty(loadingDock))
                {
                    // Generation cannot go on without a destination, so the transaction is
                    // abandoned.
                    throw new FensanixException(FensanixErrors.DestinationLocationForPickListNotFound(s_log, sboWarehouseCode));
                }

                // Both flags default to true when the parameter is absent.
                bool tryToGroupItemsOn1Proposal = TordeniaParameterValueProvider.GetParameterValue(parameters, "PPG-TGIP", true);

                bool allowBrokenUpSalesItemBOMs = TordeniaParameterValueProvider.GetParameterValue(parameters, "PPGG-BSB", true);

                s_log.Debug("Deleting open proposals with no pick lists");
                // Gets the open proposals for the selected documents, keyed by the Tordenia
                // warehouse code. The helper's CloseProposalsIfNeeded then receives them together
                // with the explicit lines and the grouping flag.
                Collection<int> proposalsWithoutPickLists = tordeniaPickListProposalProvider
                                                                .GetPickListProposalsForDocRef(salesOrderDocEntries,
                                                                    warehouseInfo.TordeniaWarehouseCode);

                PickListProposalHelperPL.CloseProposalsIfNeeded(salesOrderDocLines, tordeniaPickListProposalProvider, tryToGroupItemsOn1Proposal, proposalsWithoutPickLists);

                s_log.Debug("Getting all open sales order lines");
                // Line ordering comes from the PBD-ORDB parameter. Its string default and the
                // converter's fallback are both DocDueDate.
                BaseDocumentOrderBy orderByParam = TordeniaBaseDocumentOrderByConvertor.GetBaseDocumentOrderByParam(
                                                    TordeniaParameterValueProvider.GetParameterValue<string>(
                                                    parameters, "PBD-ORDB", "DocDueDate"),//config. mindíg van nála default.
                                                    BaseDocumentOrderBy.DocDueDate);
                // Collects each distinct (ObjectType, DocEntry) pair that the first selected-lines
                // query returns.
                List<DocumentRef> linesToRemove = new List<DocumentRef>();
                // Each branch below overwrites this builder. The HANA lock call just after it runs
                // before any line query is executed.
                DbQueryBuilder dbQueryBuilder = Connection.DbTool.GetQueryBuilder(false);

                //hana lock
                HanaLockOnTordeniaDocumentLineLockTable(salesOrderDocEntries);

                //Mivel az uj gyujteblokk svc-ben 1 az 1-hez viszony van és ilyenkor 1 doksi sor csak 1 aggregált kosárban lehet így a többi sor ki kell szedni
                if (salesOrderDocLines == null || salesOrderDocLines.Count == 0)
                {
                    // Without explicit lines, every open line of the given documents in the SBO
                    // warehouse is queried.
                    dbQueryBuilder = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetAllSalesDocLinesForSalesDocEntries(salesOrderDocEntries,
                                                                                               orderByParam,
                                                                                               sboWarehouseCode, true,
                                                                                               Connection.DbTool);
                }
                else
                {
                    #region Ez itt a robbot tree sorok legyűjtése
                    // A deep copy, so that removing documents from cOriginal leaves
                    // salesOrderDocEntries intact for GetDocLinesSorted further down.
                    var cOriginal = Fensanix.Foundation.Utilities.RuntimeHelper.DeepCopy(salesOrderDocEntries);
//egy kosárba kerülő sorok kihagyása
                    dbQueryBuilder = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetSelectedSalesDocLinesForSalesDocEntries(
                        salesOrderDocEntries, salesOrderDocLines, orderByParam, sboWarehouseCode, true, true, false, Connection.DbTool);
                    // This query differs from the later ones only in its sixth argument being
                    // true. Each document it returns is added to linesToRemove once.
                    using (TordeniaSalesOrderLinesWithNotLockedQuantityView commandResult =
                        commandProvider.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(dbQueryBuilder))
                    {
                        while (!commandResult.EoF)
                        {
                            var docRef = new DocumentRef(commandResult.ObjectType, commandResult.DocEntry);
                            if (!linesToRemove.Contains(docRef))
                            {
                                linesToRemove.Add(docRef);
                            }
                            commandResult.MoveNext();
                        }
                    }

                    if (linesToRemove.Count > 0)
                    {
                        foreach (DocumentRef dr in linesToRemove)
                        {
                            // Collection.Remove drops only the first match, so the loop repeats
                            // until no copy of the document is left in cOriginal.
                            while (cOriginal.Contains(dr))
                            {
                                cOriginal.Remove(dr);
                            }
                        }
                    }

                    //az összes sor a listából: akár több kosárba is kerülhet

                    dbQueryBuilder = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetSelectedSalesDocLinesForSalesDocEntries(
                        cOriginal, salesOrderDocLines, orderByParam, sboWarehouseCode, true, false, false, Connection.DbTool);
                    // With BOM break-up disallowed, the selected lines are narrowed further
                    // through tree roots. Otherwise the query just built over cOriginal and all
                    // explicit lines is the one that gets run.
                    if (!allowBrokenUpSalesItemBOMs)
                    {
                        //torlunk azon treebe vagyo root sorok keszletet ahol az abba a rootba tartozo graph levelbe kosarozunk.
                        List<KeyValuePair<DocumentLineRef, int>> rootTreeRoots = new List<KeyValuePair<DocumentLineRef, int>>();
                        // A deep copy of the explicit lines. Removals go into tempLine, and
                        // salesOrderDocLines stays unchanged for the sort and the helper call.
                        List<DocumentLineRef> tempLine = Fensanix.Foundation.Utilities.RuntimeHelper.DeepCopy(salesOrderDocLines);

                        using (TordeniaSalesOrderLinesWithNotLockedQuantityView commandResult =
                                commandProvider.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(dbQueryBuilder))
                        {
                            while (!commandResult.EoF)
                            {
                                // Only rows whose TreeType equals "I" are recorded, each as its
                                // line ref paired with its TreeRootLineNum, with no duplicates.
                                if (commandResult.TreeType == "I")//robot elem
                                {
                                    var selectionKeyRef = new KeyValuePair<DocumentLineRef, int>(
                                        new DocumentLineRef(commandResult.ObjectType, commandResult.DocEntry, commandResult.LineNum),
                                        commandResult.TreeRootLineNum);
                                    if (!rootTreeRoots.Contains(selectionKeyRef))
                                    {
                                        rootTreeRoots.Add(selectionKeyRef);
                                    }

                                }
                                commandResult.MoveNext();
                            }

                            if (rootTreeRoots.Count > 0)
                            {
                                dbQueryBuilder = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetSelectedSalesDocLinesForSalesDocEntries(
                                      cOriginal, salesOrderDocLines, orderByParam, sboWarehouseCode, true, false, true, Connection.DbTool);
                                using (TordeniaSalesOrderLinesWithNotLockedQuantityView commandResult2 =
                                    commandProvider.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(dbQueryBuilder))
                                {
                                    while (!commandResult2.EoF)
                                    {
                                        foreach (KeyValuePair<DocumentLineRef, int> keyValuePair in rootTreeRoots)
                                        {
                                            if (commandResult2.TreeRootLineNum == keyValuePair.Value && tempLine.Contains(keyValuePair.Key))
                                            {
                                                tempLine.Remove(keyValuePair.Key);
                                            }
                                        }
                                        commandResult2.MoveNext();
                                    }
                                }

                                // The final query uses tempLine instead of the full line list.
                                // When no "I" rows were found, this step is skipped and the query
                                // over all explicit lines stays in place.
                                dbQueryBuilder = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetSelectedSalesDocLinesForSalesDocEntries(cOriginal,
                                                                               tempLine,
                                                                               orderByParam, sboWarehouseCode, true, false, false, Connection.DbTool);
                            }
                        }
                    }
                }
                #endregion

                List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow> dataRow;

                // Whichever builder was assigned last is run. GetDocLinesSorted still receives
                // every requested DocEntry and the full line list, not cOriginal or tempLine.
                using (var commandResult = commandProvider.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(dbQueryBuilder))
                {
                    dataRow = PickListProposalHelperPL.GetDocLinesSorted(
                                                                   new Collection<int>(salesOrderDocEntries.Select(x => x.DocEntry).ToList()), salesOrderDocLines, commandResult);
                }

                PickListProposalHelperPL pickListProposalHelper = new PickListProposalHelperPL(Connection);
                // Forwards progress reports from the helper to this class's subscribers.
                if (ProgressChanged != null)
                {
                    pickListProposalHelper.ProgressChanged += ProgressChanged;
                }
                // Overwrites the empty out collection created at the start with the documents the
                // helper reports as failed.
                generatedPickLists = pickListProposalHelper.GeneratePickListProposalNew(parameters, dataRow, warehouse, loadingDock, false, salesOrderDocLines, out salesDocumentsInError);

                List<int> proposalIdsAfterPickListGeneration = new List<int>();

                // Re-runs the same proposal query, now including any proposals generated by this
                // call.
                using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, pickListIdCommand, Connection))
                {
                    while (!recordSet.EoF)
                    {
                        proposalIdsAfterPickListGeneration.Add(recordSet.GetTypedValue<int>("DocEntry"));

                        recordSet.MoveNext();
                    }
                }

                // Subtracting the generated ids and the earlier ids leaves only proposals created
                // by someone else. For example, before {10}, generated {12} and after {10, 12, 13}
                // leave {13}, and the exception is thrown. List.Remove drops one occurrence per
                // call.
                foreach (int id in generatedPickLists)
                {
                    proposalIdsAfterPickListGeneration.Remove(id);
                }
                foreach (int proposalIdBefore in proposalIdsBeforePickListGeneration)
                {
                    proposalIdsAfterPickListGeneration.Remove(proposalIdBefore);
                }

                if (proposalIdsAfterPickListGeneration.Count > 0)
                {
                    // Thrown inside the scope before Complete, so the proposals generated here are
                    // not committed.
                    throw new FensanixException(FensanixErrors.AnotherUserCreatedProposalForSameSalesOrderSameTime(s_log));
                }

                // Marks the scope as complete only after every check has passed.
                ts.Complete();
            }
            return generatedPickLists;
        }

        public Collection<int> GeneratePickListProposalsForWarehouseTransferRequests(
            IDictionary<string, TordeniaParameterValue> parameters,
            Collection<DocumentRef> whsTranferRequests, string warehouse, string loadingDock)
        {
            // Passing null lines makes the overload below query all open lines of the requests.
            return GeneratePickListProposalsForWarehouseTransferRequests(parameters, whsTranferRequests, null, warehouse,
                                                                         loadingDock);
        }
        /// <summary>
        /// Ezt a methodust generáltatjuk a Gyűjteblokkos implementáció során.
        /// </summary>
        public Collection<int> GeneratePickListProposalsForWarehouseTransferRequests(IDictionary<string, TordeniaParameterValue> parameters, 
            Collection<DocumentRef> whsTranferRequests, List<DocumentLineRef> whsTransferRequestLines,
            string warehouse, string loadingDock)
        {
            // A null collection throws; an empty one returns an empty list without opening a
            // transaction.
            Validate.IsNotNull(whsTranferRequests, "whsTranferRequests");
            Collection<Int32> generatedPickLists = new Collection<int>();
            if (whsTranferRequests.Count == 0)
            {
                return generatedPickLists;
            }

            // Same scope pattern as the sales path, but there is no HANA lock and no before/after
            // proposal comparison.
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaPickListProposalProviderPL tordeniaPickListProposalProvider = new TordeniaPickListProposalProviderPL(Connection);
                TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(Connection);

                TordeniaOseWarehouseInfo warehouseInfo = new TordeniaOseProvider(Connection).GetTordeniaWarehouseInfo(warehouse);
                string sboWarehouseCode = warehouseInfo.SboWarehouseCode;

                // The dock fallback and the error are the same as in the sales path, including the
                // sales pick list destination lookup.
                if (string.IsNullOrEmpty(loadingDock))
                {
                    loadingDock = new TordeniaOseDockProvider(Connection).GetFirstDestinationLocationForSalesPickList(warehouse, true);
                }

                if (string.IsNullOrEmpty(loadingDock))
                {
                    throw new FensanixException(FensanixErrors.DestinationLocationForPickListNotFound(s_log, sboWarehouseCode));
                }

                // Defaults to true when the parameter is absent, and is used only by
                // CloseProposalsIfNeeded here.
                bool tryToGroupItemsOn1Proposal = TordeniaParameterValueProvider.GetParameterValue(parameters, "PPG-TGIP", true);

                /*Töröljük azokat a proposalokat, amiknek nincs pick listje, és a sales order sorok felkérésre kerültek a proposalhoz (művelet visszavonása) /és nem csak whs transfer-re/*/
                s_log.Debug("Deleting open warehouse transfer proposals with no pick lists");
                Collection<int> proposalsWithoutPickLists = tordeniaPickListProposalProvider
                                                                .GetPickListProposalsForDocRef(whsTranferRequests,
                                                                    warehouseInfo.TordeniaWarehouseCode);


                PickListProposalHelperPL.CloseProposalsIfNeeded(whsTransferRequestLines ,tordeniaPickListProposalProvider,tryToGroupItemsOn1Proposal, proposalsWithoutPickLists);

                s_log.Debug("Getting all open whs transfer request lines");
                BaseDocumentOrderBy orderByParam = TordeniaBaseDocumentOrderByConvertor.GetBaseDocumentOrderByParam(
                                                    TordeniaParameterValueProvider.GetParameterValue<string>(
                                                    parameters, "PBD-ORDB", "DocDueDate"), //config.-ban mindíg van nála default.
                                                    BaseDocumentOrderBy.DocDueDate);

                // Only the DocEntry of each request is kept for the line queries; the object type
                // is not passed on.
                Collection<int> whsRequestsDocEntries = new Collection<int>();
                foreach (DocumentRef whsTranferRequest in whsTranferRequests)
                {
                    whsRequestsDocEntries.Add(whsTranferRequest.DocEntry);
                }

                string getWhsTransferRequestLinesForWhsTransferDocEntriesQuery ;
                // Null or empty lines select every open transfer line for the SBO warehouse;
                // otherwise only the listed lines are selected.
                if (whsTransferRequestLines == null || whsTransferRequestLines.Count == 0 )
                {
                    getWhsTransferRequestLinesForWhsTransferDocEntriesQuery =
                             Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetAllWhsTransferLinesForWhsTransferDocEntries(whsRequestsDocEntries, orderByParam, warehouseInfo.SboWarehouseCode, Connection.DbTool);
                }
                else
                {
                    getWhsTransferRequestLinesForWhsTransferDocEntriesQuery = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetSelectedWhsTransferLinesForWhsTransferDocEntries(whsRequestsDocEntries, whsTransferRequestLines, orderByParam, warehouseInfo.SboWarehouseCode, Connection.DbTool);
                }

                List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow> dataRow;

                // Unlike the sales path, the line query here is a plain string rather than a
                // DbQueryBuilder.
                using (var commandResult = commandProvider.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(getWhsTransferRequestLinesForWhsTransferDocEntriesQuery))
                {
                    dataRow = PickListProposalHelperPL.GetDocLinesSorted(
                                                                   whsRequestsDocEntries, whsTransferRequestLines, commandResult);
                }

                PickListProposalHelperPL pickListProposalHelper = new PickListProposalHelperPL(Connection);
                if (ProgressChanged != null)
                {
                    pickListProposalHelper.ProgressChanged += ProgressChanged;
                }

                Collection<DocumentRef> fictiveCollection;
                // The failed-document output is received in fictiveCollection and not returned, so
                // callers of this path do not see which requests failed.
                generatedPickLists = pickListProposalHelper.GeneratePickListProposalNew(parameters, dataRow, warehouse, loadingDock, false, whsTransferRequestLines, out fictiveCollection);
                ts.Complete();
            }
            return generatedPickLists;
        }

        public Collection<int> GenerateInventoryTransferRequestForProductionOrders(IDictionary<string, TordeniaParameterValue> parameters, Collection<DocumentRef> productionOrders, string warehouse, string productionLine)
        {
            // Requires the connection to be an SboConnection before delegating; the production
            // order method below does no such check.
            Validate.IsOfType(Connection, "Connection", typeof(SboConnection));
            PickListProposalHelperPL pickListProposalHelper = new PickListProposalHelperPL(Connection);
            // No TransactionScope is opened here; the result is whatever list the helper returns.
            return pickListProposalHelper.GenerateInventoryTransferRequestForProductionOrder(parameters, productionOrders, warehouse, productionLine);
        }

        public Collection<int> GeneratePickListProposalsForProductionOrders(IDictionary<string, TordeniaParameterValue> parameters,
            Collection<DocumentRef> productionOrders, string warehouse, string productionLine)
        {
            // Delegates directly to the helper without validation, and no transaction scope is
            // opened in this class.
            PickListProposalHelperPL pickListProposalHelper = new PickListProposalHelperPL(Connection);
            return pickListProposalHelper.GeneratePickListProposalsForProductionOrders(parameters, productionOrders, warehouse, productionLine);
        }
    }
}
