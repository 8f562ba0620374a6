/*
 * Splits pick list proposals into pallet-sized proposals, picks which quality statuses may be
 * shipped, and generates pick list proposals or stock transfer requests for production orders. It
 * also explains why proposals were generated for given document lines. The production-order entry
 * points resolve the warehouse and the production line's input location. They then query the open
 * production order lines, choosing a Beas or a manual query by the line's flag, and do all writes
 * inside one transaction scope that is completed only at the end. The proposal-info methods group
 * document lines by their numeric object-type code and run one type-specific query per group.
 */
namespace Fensanix.Sbo.Logex.CalvaRex.Generators.PickListProposalGenerator
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Transactions;
    using Fensanix.Foundation;
    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Foundation.Data.Sbo.DataObjects;
    using Fensanix.Foundation.Data.Sbo.Providers;
    using Fensanix.Foundation.Data.Sbo.Providers.Generics;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.Diagnostics;
    using Fensanix.Foundation.Utilities;
    using Sbo.Logex.Data;
    using Sbo.Logex.Data.BusinessObjects;
    using Sbo.Logex.Data.BusinessObjects.Convertors;
    using Sbo.Logex.Data.DataObjects;
    using Sbo.Logex.Data.Providers;
    using Sbo.Logex.Data.SearchParams;
    using Sbo.Logex.Data.ViewObjects;
    using Sbo.Logex.CalvaRex.BusinessObjects;
    using Sbo.Logex.CalvaRex.Providers;
    using Validate = Fensanix.Foundation.Validate;

    /// <summary>
    ///   This class should only contain logic for generating proposals
    /// </summary>
    public partial class PickListProposalHelperPL : SboProvider
    {
        /// <summary>
        /// Rebuilds the proposal list so each proposal whose pick list type has a positive pallet
        /// count holds at most that many pallets of fill-ratio items. Lines of one original share a
        /// working proposal, and the pallet budget carries from line to line. Proposals whose type
        /// has no or zero pallets pass through unchanged. The original lines are consumed because
        /// their Quantity is reduced as parts are moved. Example: 2 pallets per type, pallet
        /// quantity 100, line Quantity 30 at QuantityPerUom 10 gives a proposal with 20 and another
        /// with 10.
        /// </summary>
        private CollectionWithDispose<TordeniaPickListProposalPL> ProcessProposalsForSplitUpPallets(CollectionWithDispose<TordeniaPickListProposalPL> proposalList)
        {           
            var newProposals = new CollectionWithDispose<TordeniaPickListProposalPL>();
            TordeniaItemAllConnectionsProvider itemsProvider = new TordeniaItemAllConnectionsProvider(Connection);
            TordeniaPickListProposalProviderPL plpProvider = new TordeniaPickListProposalProviderPL(this.Connection);
            // Reads the pallet count per pick list type once, so it is not looked up again for
            // every proposal.
            var numberOfPalletsByType = GetListOfNumberOfPalletsByPickListType();
            TordeniaPickListProposalPL currentProposal = null;
            // Pallets still free on the working proposal, as a fraction: 1.5 means one and a half
            // pallets.
            double numberOfPalletsRemaining = 0;
            foreach (var original in proposalList)
            {
                int numberOfPallets;
                // A type missing from the lookup, or one with a count of zero or less, takes the
                // pass-through branch below.
                if (numberOfPalletsByType.TryGetValue(original.PickListType, out numberOfPallets) && numberOfPallets > 0)
                {
                    foreach (var plpLine in original.Lines)
                    {
                        var itemInfo = itemsProvider.GetCachedItemInfo(plpLine.ItemCode);
                        // Quantities below 5e-07 are treated as zero, and such lines are not
                        // copied at all.
                        bool quantityLoopNeeded = plpLine.Quantity >= 5e-07;
                        if (quantityLoopNeeded)
                        {
                            //When we already have used all of the given PLs, generate a new PL 
                            if (currentProposal == null)
                            {
                                currentProposal = plpProvider.GetNewBO();
                                currentProposal.CloneDetailsFrom(original);
                                numberOfPalletsRemaining = numberOfPallets;
                            }
                            // Pallet quantity in inventory units; it is used below as the divisor
                            // that turns a quantity into pallets.
                            double itemPalletQuantity = itemInfo.DefaultQuantityOnLogisticUnit;
                            //just add the line regularly if not a fill ratio item
                            if (!SboQuantity.IsGreaterThanZero(itemInfo.DefaultQuantityOnLogisticUnit, itemInfo.UomDecimals))
                            {
                                // Without a pallet quantity the whole line is moved and no pallets
                                // are consumed, so it can never close a proposal.
                                AddNewLineForFillRatio(currentProposal, plpLine.Quantity, plpLine, plpProvider);

                                continue;
                            }
                            // Each pass moves as much of the line as fits in the remaining
                            // pallets, until the line's quantity drops below the zero threshold.
                            while (plpLine.Quantity >= 5e-07)
                            {
                                // Converts the line's remaining quantity to inventory units,
                                // rounded to the UoM decimals, and then to pallets; e.g. 30 × 10 =
                                // 300 over 100 per pallet gives 3.
                                var totalQuantityOnProposal = FormattingHelper.RoundSAPDecimal((plpLine.QuantityPerUom * plpLine.Quantity), itemInfo.UomDecimals) / itemPalletQuantity;
                                // Takes only what still fits: with 2 pallets left and 3 needed, 2
                                // are used and the rest waits for the next proposal.
                                var fillRatio = Math.Min(numberOfPalletsRemaining, totalQuantityOnProposal);
                                numberOfPalletsRemaining -= fillRatio;
                                // The pallet fraction is turned back into a line quantity floored
                                // to the UoM decimals, so it can come out as zero for small
                                // fractions.
                                var quantityToUse = GetQuantityToUseForFillRatio(fillRatio, itemPalletQuantity, itemInfo.UomDecimals, plpLine.QuantityPerUom);
                                if (quantityToUse > 5e-07)
                                {
                                    // AddNewLineForFillRatio also subtracts this amount from
                                    // plpLine, which drives the while loop toward its end.
                                    AddNewLineForFillRatio(currentProposal, quantityToUse, plpLine, plpProvider);
                                }
                                else if (fillRatio >= totalQuantityOnProposal)
                                {
                                    // The whole remainder fits but is below the UoM decimals, so
                                    // it is moved over as it is.
                                    AddNewLineForFillRatio(currentProposal, plpLine.Quantity, plpLine, plpProvider);
                                }
                                else
                                {
                                    //the number of pallets is too small, we cannot generate even a partial quantity
                                    numberOfPalletsRemaining = 0;
                                }
                                //if we have reached the amount of palletspertype specified in the option, we close the proposal and add it to the list
                                if (numberOfPalletsRemaining <= 5e-07)
                                {
                                    // A copy is stored and a fresh working proposal is started
                                    // with the full budget; an empty fresh one is dropped by the
                                    // Lines.Count check after the line loop.
                                    newProposals.Add(CreateNewProposal(currentProposal, plpProvider));
                                    currentProposal = plpProvider.GetNewBO();
                                    currentProposal.CloneDetailsFrom(original);
                                    numberOfPalletsRemaining = numberOfPallets;
                                }
                            }
                        }
                    }
                    //if currentProposal is not empty, it means we have some lines remaining, so we add a new proposal with these remaining lines.
                    if (currentProposal != null && currentProposal.Lines.Count > 0)
                    {
                        // Stores the partly filled last proposal of this original; Lines.Count
                        // keeps out the fresh, empty one left after an exact fill.
                        newProposals.Add(CreateNewProposal(currentProposal, plpProvider));
                    }
                    // The reset stops lines of the next original from landing in this original's
                    // last proposal.
                    currentProposal = null;
                }
                else
                {
                    //if there are no pallets specified for the current proposal, simply add the proposal to the list of new proposals
                    newProposals.Add(original);
                    // Pass-through proposals keep their place in the order of the result list.
                    continue;
                }
            }
            return newProposals;
        }

        /// <summary>
        /// Copies the header and every line of the working proposal into a new business object from
        /// the provider, and returns that copy for the result list.
        /// </summary>
        private static TordeniaPickListProposalPL CreateNewProposal(TordeniaPickListProposalPL currentProposal, TordeniaPickListProposalProviderPL plpProv)
        {
            var newProposal = plpProv.GetNewBO();
            newProposal.CloneDetailsFrom(currentProposal);
            foreach (var line in currentProposal.Lines)
            {
                var newLine = plpProv.GetNewAddedLine(newProposal);
                newLine.CloneDetailsFrom(line);
            }
            return newProposal;
        }

        /// <summary>
        /// Adds a copy of plpLine to the proposal with the given quantity, and takes that same
        /// quantity off plpLine so its remainder shrinks with each move.
        /// </summary>
        private static void AddNewLineForFillRatio(TordeniaPickListProposalPL currentProposal, double quantityToUse, TordeniaPickListProposalLinePL plpLine, TordeniaPickListProposalProviderPL plpProv)
        {
            var newLine = plpProv.GetNewAddedLine(currentProposal);
            newLine.CloneDetailsFrom(plpLine);
            newLine.Quantity = quantityToUse;
            plpLine.Quantity = plpLine.Quantity - quantityToUse;
        }

        /// <summary>
        /// Example: fill ratio 0.5, pallet quantity 75, 0 UoM decimals and QuantityPerUom 1 gives
        /// floor(37.5) = 37. Flooring keeps the result within the pallet space, and the final
        /// rounding to 6 decimals limits floating-point noise after the division.
        /// </summary>
        private static double GetQuantityToUseForFillRatio(double fillRatio, double fullPalletQuantity, int uomDecimals, double quantityPerUom)
        {
            var x = FormattingHelper.FloorForDecimals(fillRatio * fullPalletQuantity, uomDecimals) / quantityPerUom;
            return FormattingHelper.RoundSAPDecimal(x, 6);
        }

        /// <summary>
        /// Builds a map from pick list type Code to its U_NumberOfPallets value by reading every
        /// row the query returns.
        /// </summary>
        private TordeniaDictionary<string, int> GetListOfNumberOfPalletsByPickListType()
        {
            var returnDict = new TordeniaDictionary<string, int>();
            string sql = Fensanix.Sbo.Logex.CalvaRex.SboCommands.GetAllPickListTypes(Connection.DbTool);
            using (var rs = SboRecordsetHelper.RunQuery(s_log, sql, Connection))
            {
                while (!rs.EoF)
                {
                    returnDict.Add(rs.GetTypedValue<string>("Code"), rs.GetTypedValue<int>("U_NumberOfPallets"));
                    rs.MoveNext();
                }
            }
            return returnDict;
        }

        /// <summary>
        /// Returns the line's not-locked quantity unless explicit line references with an inventory
        /// quantity match it by DocEntry, object type and LineNum. In that case it returns their
        /// summed inventory quantities converted to the line's UoM. Example: refs of 12 and 8 with
        /// QuantityPerUom 4 give 5. A null or empty reference list keeps the not-locked quantity.
        /// </summary>
        private static double GetQuantityForProposal(List<DocumentLineRef> salesOrderDocLineRefs, TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow salesDocLine)
        {
            double quantity = salesDocLine.NotLockedQuantity;
            if (salesOrderDocLineRefs != null && salesOrderDocLineRefs.Count > 0)
            {
                // Only refs with an inventory quantity count; refs without one do not replace the
                // default quantity.
                List<DocumentLineRef> docLineRefsToGenerate = salesOrderDocLineRefs.Where(w => w.DocEntry == salesDocLine.DocEntry && w.DocType == salesDocLine.ObjectType && w.LineNum == salesDocLine.LineNum && w.InventoryQuantity.HasValue).ToList();
                if (docLineRefsToGenerate.Count > 0)
                {
                    // The default is discarded only once at least one matching ref exists, so the
                    // sum starts from zero.
                    quantity = 0;
                    foreach (DocumentLineRef docLine in docLineRefsToGenerate)
                    {
                        if (docLine != null && docLine.InventoryQuantity.HasValue)
                        {
                            quantity += docLine.InventoryQuantity.Value / salesDocLine.QuantityPerUom;
                        }
                    }
                }
            }

            return quantity;
        }

        /// <summary>
        /// Gets the quality statuses that can be shipped, must be in descending order
        /// </summary>
        /// <param name="isForProduction">if set to <c>true</c> then we are generating proposals for production, otherwise false</param>
        /// <returns>
        /// list of quality statuses
        /// </returns>
        public List<string> GetQualityStatusesThatCanBeShipped(bool isForProduction, string shippingQualityOption, bool containsRegularOrders, bool containsSampleOrders)
        {
            // Production ignores the shipping option and the order kinds. Otherwise the option
            // string picks the set: quarantine statuses, the union of quarantine and regular
            // statuses, or sample or regular statuses.
            ICollection<string> result;
            var qualityStatusProvider = new TordeniaQualityStatusProvider(Connection);
            // Regular statuses are only loaded when regular orders are present, so this stays null
            // otherwise.
            ReadOnlyCollection<string> qualitySchema = containsRegularOrders ? qualityStatusProvider.GetQualityStatusesCanBeShippedAsCollection() : null;
            ReadOnlyCollection<string> qualitySchemaQuarantine = qualityStatusProvider.GetQualityStatusesCanBeShippedUnderQuarantineAsCollection();
            // Sample orders may use every quality status, so the full list is loaded only when
            // sample orders are present.
            ICollection<string> sampleQualitySchema = containsSampleOrders ? qualityStatusProvider.GetAllQualityStatusesAsCollection() : null;
            var productionSchema = qualityStatusProvider.GetQualityStatusesCanBePickedForProductionAsCollection();

            if (isForProduction)
            {
                result = productionSchema;
            }
            else
            {
                switch (shippingQualityOption)
                {
                    case "MUST_USE_SUQ":
                        result = qualitySchemaQuarantine;
                        break;
                    case "CAN_USE_SUQ":
                        // Merges quarantine statuses first and regular ones after, skipping
                        // duplicates, so the quarantine order comes first in the result.
                        result = new Collection<string>();
                        if (qualitySchemaQuarantine != null)
                        {
                            foreach (var s in qualitySchemaQuarantine)
                            {
                                if (!result.Contains(s))
                                {
                                    result.Add(s);
                                }
                            }
                        }
                        if (qualitySchema != null)
                        {
                            foreach (var s in qualitySchema)
                            {
                                if (!result.Contains(s))
                                {
                                    result.Add(s);
                                }
                            }
                        }
                        break;
                    default:
                        // Sample orders take priority here: with both sample and regular orders
                        // present, the full status list is returned.
                        if (containsSampleOrders)
                        {
                            result = sampleQualitySchema;
                        }
                        else
                        {
                            result = qualitySchema;
                        }
                        break;
                }
            }

            // The chosen collection is copied into a new list, so callers can change it without
            // affecting the provider's collections.
            return result.ToList();
        }


        /// <summary>
        /// This method generates Pick lists with the right quantity and with the right SUQ and AUN status (OnlySuqTags, CanUseSuq, MustUseSuq) for Production Orders.
        /// </summary>
        /// <param name="parameters">Option parameters needed for the generation.</param>
        /// <param name="productionOrders">Filtered production orders.</param>
        /// <param name="warehouse">Warehouse code to generate for.</param>
        /// <param name="productionLine">Pick to location code of the required input location.</param>
        /// <returns>DocEntry lists of the generated Pick Lists</returns>
        public Collection<int> GeneratePickListProposalsForProductionOrders(IDictionary<string, TordeniaParameterValue> parameters, Collection<DocumentRef> productionOrders, string warehouse, string productionLine)
        {
            // Checks the inputs before the transaction scope opens, so no database work is started
            // for invalid arguments.
            Validate.IsNotNull(productionOrders, "productionOrders");
            Validate.IsNotNull(productionLine, "productionLine");

            var proposalRefs = new Collection<int>();
            // An empty order list returns an empty collection and opens no transaction.
            if (productionOrders.Count == 0) { return proposalRefs; }
            // All reads, proposal closing and generation below share this scope; nothing is
            // committed unless ts.Complete is reached.
            using (var ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                var plpProv = new TordeniaPickListProposalProviderPL(Connection);
                var cmdProv = new TordeniaCommandProviderInternal(Connection);
                var oseProvider = new TordeniaOseProvider(Connection);
                var productionLineProvider = new TordeniaOseProductionLineProvider(Connection);
                var warehouseDataView = oseProvider.GetTordeniaWarehouseInfo(warehouse);
                // The Tordenia warehouse code is used to filter existing proposals, and the SBO
                // warehouse code is passed to the order-line queries.
                var sboWarehouse = warehouseDataView.SboWarehouseCode;
                string inputLoc;
                bool isBeas;
                using (var oseProductionLine = productionLineProvider.GetBO(productionLine))
                {
                    if (oseProductionLine == null)
                    {
                        // A production line code that does not exist aborts the whole generation
                        // before anything is changed.
                        throw new FensanixException(FensanixErrors_ProductionLineNotFoundWithCode(s_log, productionLine));
                    }
                    // Picks go to the line's pick-to location when one is set, and to its input
                    // location otherwise.
                    inputLoc = string.IsNullOrEmpty(oseProductionLine.PickToLocationCode) ? oseProductionLine.InputLocationCode : oseProductionLine.PickToLocationCode;
                    // The Beas flag chooses between the two order-line queries below.
                    isBeas = oseProductionLine.IsBeas;
                }
                s_log.Debug("Deleting open production proposals with no pick lists");
                //I already need here the warehouse code, beacause for proposals opened from production order we always generate for a specific warehouse and we can filter it here. 
                var proposals = plpProv.GetPickListProposalsForDocRef(productionOrders, warehouseDataView.TordeniaWarehouseCode);
                if (proposals != null && proposals.Count > 0)
                {
                    foreach (var proposalId in proposals)
                    {
                        using (var proposal = plpProv.GetBO(proposalId))
                        {
                            // A proposal counts as open if any line still has a non-zero pick list
                            // quantity.
                            bool hasOpenQuantity = false;
                            //The for cycle is needed beacause in case of manual production order we can delete the line if the released quantity is managed by hand. 
                            foreach (var line in proposal.Lines)
                            {
                                if (line.PickListQuantity != 0)
                                {
                                    hasOpenQuantity = true;
                                    break;
                                }

                            }
                            if (!hasOpenQuantity)
                            {
                                // Proposals with no pick list quantity on any line are closed, so
                                // the new generation replaces them.
                                plpProv.CloseDocument(proposal);
                            }
                        }
                    }
                }
                s_log.Debug("Getting all open production order lines");
                // The order-by comes from parameter PBD-ORDB, which defaults to "DocDueDate", and
                // falls back to the due date when the value cannot be converted.
                var orderBy = TordeniaBaseDocumentOrderByConvertor.GetBaseDocumentOrderByParam(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PBD-ORDB", "DocDueDate"), BaseDocumentOrderBy.DocDueDate);
                // Need to filter here the productionorders because it is not filtered yet because of warehouses
                var prodIds = new Collection<int>();
                foreach (var prodOrder in productionOrders)
                {
                    prodIds.Add(prodOrder.DocEntry);
                }
                // The manual query takes orderBy before the warehouse while the Beas query takes
                // it after, so keep the argument order when editing.
                var query = isBeas ? Fensanix.Sbo.Logex.CalvaRex.SboCommands.GetQueryGetAllProductionOrderLinesForProductionDocEntriesForBeas(prodIds, sboWarehouse, orderBy, Connection.DbTool) : Fensanix.Sbo.Logex.CalvaRex.SboCommands.GetQueryGetAllManualProductionOrderLinesForProductionDocEntries(prodIds, orderBy, sboWarehouse, Connection.DbTool);
                List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow> salesDocLines;
                using (var productionOrderLines = cmdProv.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(query))
                {
                    // Sorts the returned lines by the production order DocEntries; the view is
                    // disposed right after, so only the sorted rows are used later.
                    salesDocLines = GetDocLinesSorted(prodIds, null, productionOrderLines);
                }
                var provider = new PickListProposalHelperPL(Connection);
                if (ProgressChanged != null)
                {
                    provider.ProgressChanged += ProgressChanged;
                }
                Collection<DocumentRef> productionSplits;
                // Generation runs on this instance with the sorted lines and the resolved input
                // location; the production splits it returns are not used here.
                proposalRefs = GeneratePickListProposalNew(parameters, salesDocLines, warehouse, inputLoc, true, null, out productionSplits);

                // Commits the closing of old proposals together with the new proposals in one
                // step.
                ts.Complete();
            }
            // Runs only after a successful commit, because an exception leaves the scope before
            // this line.
            ClearDisallowedLocations();
            return proposalRefs;
        }

        /// <summary>
        /// Generates an inventory transfer request for a single production order without materials.
        /// </summary>
        /// <param name="parameters">Option parameters needed for the generation.</param>
        /// <param name="productionOrders">Filtered production orders.</param>
        /// <param name="warehouse">Warehouse code to generate for.</param>
        /// <param name="productionLine">Pick to location code of the required input location.</param>
        /// <returns>DocEntry lists of generated inventory transfer request</returns>
        public Collection<int> GenerateInventoryTransferRequestForProductionOrder(IDictionary<string, TordeniaParameterValue> parameters, Collection<DocumentRef> productionOrders, string warehouse, string productionLine)
        {
            // The cast to TordeniaDbConnection below needs an SBO connection.
            Validate.IsOfType(Connection, "Connection", typeof(SboConnection));
            Validate.IsNotNull(productionOrders, "productionOrders");
            Validate.IsNotNull(productionLine, "productionLine");

            // Unlike proposal generation, an empty order list returns null here, so callers must
            // handle null.
            if (productionOrders.Count == 0) { return null; }
            Collection<int> docEntryProposals;
            using (var ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                var cmdProv = new TordeniaCommandProviderInternal(Connection);
                var oseProvider = new TordeniaOseProvider(Connection);
                var productionLineProvider = new TordeniaOseProductionLineProvider(Connection);
                string sboWarehouse = oseProvider.GetTordeniaWarehouseInfo(warehouse).SboWarehouseCode;
                string inputLoc;
                bool isBeas;
                using (var oseProductionLine = productionLineProvider.GetBO(productionLine))
                {
                    if (oseProductionLine == null)
                    {
                        throw new FensanixException(FensanixErrors_ProductionLineNotFoundWithCode(s_log, productionLine));
                    }
                    inputLoc = string.IsNullOrEmpty(oseProductionLine.PickToLocationCode) ? oseProductionLine.InputLocationCode : oseProductionLine.PickToLocationCode;
                    isBeas = oseProductionLine.IsBeas;                    
                }

                s_log.Debug("Getting all open production order lines");
                var orderBy = TordeniaBaseDocumentOrderByConvertor.GetBaseDocumentOrderByParam(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PBD-ORDB", "DocDueDate"), BaseDocumentOrderBy.DocDueDate);
                // Need to filter here the productionorders because it is not filtered yet because of warehouses
                var prodIds = new Collection<int>();
                foreach (var prodOrder in productionOrders)
                {
                    prodIds.Add(prodOrder.DocEntry);
                }
                // The Beas query gets no warehouse filter here, while the manual query still
                // filters by the SBO warehouse.
                string query = isBeas ? Fensanix.Sbo.Logex.CalvaRex.SboCommands.GetQueryGetAllProductionOrderLinesForProductionDocEntriesForBeas(prodIds, null, orderBy, Connection.DbTool) : Fensanix.Sbo.Logex.CalvaRex.SboCommands.GetQueryGetAllManualProductionOrderLinesForProductionDocEntries(prodIds, orderBy, sboWarehouse, Connection.DbTool);
                using (var productionOrderLines = cmdProv.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(query))
                {
                    var stockTransferRequestProvider = new TordeniaStockTransferRequestProvider(SboConnection);
                    // The stock transfer request provider builds the requests straight from the
                    // open order lines, inside the same transaction scope.
                    docEntryProposals = stockTransferRequestProvider.AddStockTransferRequestForProductionOrder(parameters, productionOrderLines, warehouse, inputLoc, false);
                }

                ts.Complete();
            }
            // Holds the DocEntries returned by the provider once the scope has committed.
            return docEntryProposals;
        }

        /// <summary>
        /// Shows the information why proposal WAS generated.
        /// </summary>
        /// <param name="listOfDocs">The list of documents.</param>
        /// <param name="listOfDocLines">The list of document lines.</param>
        /// <param name="pickListProposals">The pick list proposals.</param>
        public List<CheckProposalInfo> ShowInfoOfProposal(Collection<DocumentRef> listOfDocs, List<DocumentLineRef> listOfDocLines, List<int> pickListProposals)
        {
            // Groups the document lines by object type, then returns explanation rows for each
            // group. With no proposals, every group is explained. With proposals given, a group is
            // explained only if its type-specific query returns rows for those proposals.
            List <CheckProposalInfo> rows = new List<CheckProposalInfo>();
            // separation of document lines by document types
            TordeniaDictionary<string, List<DocumentLineRef>> docLinesOriginByType = new TordeniaDictionary<string, List<DocumentLineRef>>();
            // Without explicit lines, every line of the given documents is loaded from the
            // database.
            if (listOfDocLines == null || listOfDocLines.Count <= 0)
            {
                // A single document needs no grouping; its type becomes the only key.
                if (listOfDocs.Count == 1)
                {
                    GetDocLineRefsForDocRefs(listOfDocs, out listOfDocLines);
                    docLinesOriginByType.Add(listOfDocs[0].DocType, listOfDocLines);
                }
                else
                {
                    // Several documents may mix types, so they are grouped first, because
                    // GetDocLineRefsForDocRefs reads the type from the first document only.
                    TordeniaDictionary<string, Collection<DocumentRef>> listOfDocByType = new TordeniaDictionary<string, Collection<DocumentRef>>();
                    foreach (var docRef in listOfDocs)
                    {
                        if (!listOfDocByType.ContainsKey(docRef.DocType))
                        {
                            listOfDocByType.Add(docRef.DocType, new Collection<DocumentRef>());
                        }
                        listOfDocByType[docRef.DocType].Add(docRef);
                    }

                    foreach (var list in listOfDocByType)
                    {
                        GetDocLineRefsForDocRefs(list.Value, out var listOfDocLine);
                        docLinesOriginByType.Add(list.Key, listOfDocLine);
                    }
                }
            }
            else
            {
                // Explicit lines are grouped as given, with no database lookup.
                foreach (var docRef in listOfDocLines)
                {
                    if (!docLinesOriginByType.ContainsKey(docRef.DocType))
                    {
                        docLinesOriginByType.Add(docRef.DocType, new List<DocumentLineRef>());
                    }
                    docLinesOriginByType[docRef.DocType].Add(docRef);
                }
            }

            foreach (var docLines in docLinesOriginByType)
            {
                if (pickListProposals.Count == 0)
                {
                    rows.AddRange(ShowInfoOfProposalWhy(docLines.Value));
                    continue;
                }
                // Keys are numeric object-type codes stored as strings, so int.Parse turns them
                // into the enum used by the switch.
                SboObjectType docTypeEnum = (SboObjectType)int.Parse(docLines.Key);
                string queryShowInfoProposal = null;
                switch (docTypeEnum)
                {
                    case SboObjectType.SalesOrder:
                        queryShowInfoProposal = SboCommands.GetQueryGetSalesOrderDocLinesInfoForProposalInfo(docLines.Value, pickListProposals, true, Connection.DbTool);
                        break;
                    case SboObjectType.SalesInvoice:
                        queryShowInfoProposal = SboCommands.GetQueryGetSalesInvoiceDocLinesInfoForProposalInfo(docLines.Value, pickListProposals, true, Connection.DbTool);
                        break;
                    case SboObjectType.ProductionOrders:
                        queryShowInfoProposal = SboCommands.GetQueryGetProductionOrderDocLinesInfoForProposalInfo(docLines.Value, pickListProposals, true, Connection.DbTool);
                        break;
                    case SboObjectType.StockTransferRequest:
                        queryShowInfoProposal = SboCommands.GetQueryGetWhsTransferRequestDocLinesInfoForProposalInfo(docLines.Value, pickListProposals, true, Connection.DbTool);
                        break;
                    default:
                        break;
                }
                using (var rs = SboRecordsetHelper.RunQuery(s_log, queryShowInfoProposal, Connection))
                {
                    // No rows means no proposal links for these lines, so the group adds nothing
                    // to the result.
                    if (rs.EoF)
                    {
                        continue;
                    }
                    rows.AddRange(ShowInfoOfProposalWhy(docLines.Value));
                }
            }
            return rows;
        }

        /// <summary>
        /// Loads the DocEntry and LineNum of every line of the given documents. The type is taken
        /// from the first document and applied to all, so the caller must pass a non-empty list of
        /// one type.
        /// </summary>
        private void GetDocLineRefsForDocRefs(Collection<DocumentRef> listOfDocs, out List<DocumentLineRef> listOfDocLines)
        {
            listOfDocLines = new List<DocumentLineRef>();
            SboObjectType docType = (SboObjectType)int.Parse(listOfDocs[0].DocType);
            string queryDocLines = SboCommands.GetQueryGetDocumentLinesDocEntryLineNumByDocEntries(listOfDocs, docType, Connection.DbTool);
            using (var rs = SboRecordsetHelper.RunQuery(s_log, queryDocLines, Connection))
            {
                while (!rs.EoF)
                {
                    var docLineRef = new DocumentLineRef(docType, rs.GetTypedValue<int>("DocEntry"), rs.GetTypedValue<int>("LineNum"));
                    listOfDocLines.Add(docLineRef);
                    rs.MoveNext();
                }
            }
        }

        /// <summary>
        /// Shows the information why proposal WAS generated.
        /// </summary>
        /// <param name="listOfDocLines">The list of document lines.</param>
        public List<CheckProposalInfo> ShowInfoOfProposalWhy(List<DocumentLineRef> listOfDocLines)
        {
            var rows = new List<CheckProposalInfo>();
            // A null or empty list skips the switch and passes an empty row list to
            // CheckProposalInfos.
            if (listOfDocLines?.Count > 0)
            {
                // The first line's type decides the branch for all lines, so the list must hold a
                // single type as ShowInfoOfProposal provides.
                switch (listOfDocLines[0].DocType)
                {
                    // Type code 2147483000 returns no rows, the same as any type not listed here.
                    case "2147483000":
                        {
                            break;
                        }
                    case "17":
                        {
                            rows = ShowInfoOfProposalWhy_SalesOrder(listOfDocLines);
                            break;
                        }
                    case "13":
                        {
                            rows = ShowInfoOfProposalWhy_SalesInvoice(listOfDocLines);
                            break;
                        }
                    case "1250000001":
                        {
                            rows = ShowInfoOfProposalWhy_InventoryTransferRequest(listOfDocLines);
                            break;
                        }
                    case "202":
                        {
                            rows = ShowInfoOfProposalWhy_ProductionOrder(listOfDocLines);
                            break;
                        }
                }
            }
            // Every branch, including the empty ones, goes through CheckProposalInfos before
            // returning.
            return CheckProposalInfos(rows);
        }
    }
}
