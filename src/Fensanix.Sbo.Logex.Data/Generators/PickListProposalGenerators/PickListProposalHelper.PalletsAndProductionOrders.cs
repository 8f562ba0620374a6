/*
 * Splits generated pick list proposals into proposals limited to a set number of pallets,
 * generates pick list proposals and inventory transfer requests for production orders, and reports
 * which document lines the given proposals cover. ProcessProposalsForSplitUpPallets reads a pallet
 * count for each pick list type from the database. It moves each matching proposal's lines into
 * copies that hold at most that many pallets, reducing the source lines as it goes. Both
 * production order entry points resolve the warehouse and production line, choose a Beas or a
 * manual order-line query, and do their work inside a transaction scope. ShowInfoOfProposal groups
 * document line references by document type and runs one query per type against the given
 * proposals to decide which lines to report.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Transactions;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators
{
    public partial class PickListProposalHelper : PickListProposalHelperBase
    {
        #region PickListProposal generation methods

        /// <summary>
        /// Method for processing pick list proposals for split-up pallets.
        /// </summary>
        /// <param name="proposalList">list of generated pick list proposals</param>
        private CollectionWithDispose<TordeniaPickListProposal> ProcessProposalsForSplitUpPallets(CollectionWithDispose<TordeniaPickListProposal> proposalList)
        {
            // Output list: proposals whose type has no positive pallet count are added as they
            // are, and every other proposal is replaced by its split copies.
            CollectionWithDispose<TordeniaPickListProposal> newProposalList = new CollectionWithDispose<TordeniaPickListProposal>();
            // One provider per call supplies item information by item code to every line of every
            // proposal.
            var itemInfoProvider = new TordeniaItemAllConnectionsProvider(Connection);
            var plpProv = new TordeniaPickListProposalProviderBase(Connection);
            // Loaded once per call, so every proposal in the list is checked against the same
            // snapshot of pick list types.
            var listOfNumberOfPalletsByPickListType = GetListOfNumberOfPalletsByPickListType();
            // newProposal and pickListPallets carry over between the lines of one source proposal,
            // so pallet space left over by one line is used by the next. Both are reset only when
            // a proposal is closed or the source proposal ends.
            TordeniaPickListProposal newProposal = null;
            double pickListPallets = 0;
            foreach (var proposal in proposalList)
            {
                int numberOfPallets;
                // A type missing from the table, or mapped to zero or a negative count, skips
                // splitting entirely.
                if (listOfNumberOfPalletsByPickListType.TryGetValue(proposal.PickListType, out numberOfPallets) && numberOfPallets > 0)
                {
                    foreach (var line in proposal.Lines)
                    {
                        var itemInfo = itemInfoProvider.GetCachedItemInfo(line.ItemCode);
                        // 5E-7 is the threshold below which a quantity counts as zero. Lines at or
                        // under it are skipped and never open a proposal. If every line of a
                        // matching proposal is below it, newProposal stays null and that proposal
                        // produces no output.
                        if (line.Quantity >= 5E-7)
                        {
                            // The working proposal is created on the first line that has quantity,
                            // with the source header cloned and a full pallet budget.
                            if (newProposal == null)
                            {
                                newProposal = plpProv.GetNewBO();
                                newProposal.CloneDetailsFrom(proposal);
                                pickListPallets = numberOfPallets;
                            }

                            // Quantity of one full pallet, in inventory units.
                            double fullPalletQuantity = itemInfo.DefaultQuantityOnLogisticUnit;

                            // An item without a positive quantity per logistic unit cannot be
                            // measured in pallets. Its whole line moves into the current proposal
                            // without using pallet budget, and AddNewLineForFillRatio brings the
                            // source line to zero.
                            if (!SboQuantity.IsGreaterThanZero(itemInfo.DefaultQuantityOnLogisticUnit, itemInfo.UomDecimals))
                            {
                                AddNewLineForFillRatio(newProposal, line.Quantity, line, plpProv);
                                continue;
                            }

                            // Each pass moves part of the line into the current proposal, and
                            // AddNewLineForFillRatio lowers line.Quantity by that part. The loop
                            // ends once the remainder is at or below the threshold.
                            while (line.Quantity >= 5E-7)
                            {
                                // Converts the remaining line quantity to inventory units through
                                // QuantityPerUom, rounds it to the UoM decimals, and divides by
                                // the pallet quantity to get the pallets needed. Example: 250
                                // units, QuantityPerUom 1 and a pallet of 100 give 2.5.
                                double lineQuantity = (FormattingHelper.RoundSAPDecimal(value: line.QuantityPerUom * line.Quantity, decimals: itemInfo.UomDecimals) /
                                                        fullPalletQuantity);

                                // Takes as many pallets as both the remaining budget and the line
                                // allow. With a budget of 2 and 2.5 needed this is 2, which leaves
                                // a budget of 0.
                                var fillRatio = Math.Min(pickListPallets, lineQuantity);

                                // The budget is reduced by the full pallet share before that share
                                // is turned back into a line quantity.
                                pickListPallets -= fillRatio;

                                // quantity to be used for filling pallets
                                var quantityToUseForFillRatio = GetQuantityToUseForFillRatio(
                                    fillRatio: fillRatio,
                                    fullPalletQuantity: fullPalletQuantity,
                                    uomDecimals: itemInfo.UomDecimals,
                                    quantityPerUom: line.QuantityPerUom);

                                // Turning the share back into line units floors it, so the result
                                // can be zero when the share is smaller than one step of the UoM
                                // decimals. Only a positive amount is moved here.
                                if (quantityToUseForFillRatio > 5E-7)
                                {
                                    AddNewLineForFillRatio(
                                       currentProposal: newProposal,
                                       quantityToUse: quantityToUseForFillRatio,
                                       plpLine: line,
                                       plpProv: plpProv);
                                }
                                else if (fillRatio >= lineQuantity)
                                {
                                    // The whole remainder fits but is below the UoM decimals, so
                                    // it is moved over as it is.
                                    AddNewLineForFillRatio(newProposal, line.Quantity, line, plpProv);
                                }
                                else
                                {
                                    // Nothing could be moved and the remainder does not fit. The
                                    // budget is forced to zero so the current proposal is closed
                                    // below, and the same remainder is tried again against a fresh
                                    // full budget.
                                    pickListPallets = 0;
                                }

                                // Closing stores a copy of the working proposal and starts a fresh
                                // one with a full budget. Continuing the example: 200 is moved and
                                // the proposal is closed, then the next pass moves the remaining
                                // 50 (0.5 pallet) and leaves 1.5 pallets for the following lines.
                                if (pickListPallets <= 5E-7)
                                {
                                    newProposalList.Add(CreateNewProposal(
                                       currentProposal: newProposal,
                                       plpProv: plpProv));

                                    // The fresh working proposal is cloned from the same source
                                    // proposal, so the split copies share its header.
                                    newProposal = plpProv.GetNewBO();
                                    newProposal.CloneDetailsFrom(proposal);
                                    pickListPallets = numberOfPallets;
                                }
                            }
                        }
                    }
                    // Adds the last, partly filled proposal. A proposal opened right after a close
                    // that gets no further lines is empty and is dropped here.
                    if (newProposal != null && newProposal.Lines.Count > 0)
                    {
                        newProposalList.Add(CreateNewProposal(
                           currentProposal: newProposal,
                           plpProv: plpProv));
                    }
                    // Reset so the next source proposal starts its own proposal and pallet budget
                    // instead of continuing this one.
                    newProposal = null;
                }
                else
                {
                    // The original object is passed through as it is.
                    newProposalList.Add(proposal);
                }
            }
            return newProposalList;
        }

        /// <summary>
        /// Builds an independent copy: the header is cloned into a new business object, then each
        /// line is cloned into a line added through the provider. The stored proposal therefore
        /// stays separate from the working proposal, which the caller then replaces.
        /// </summary>
        private static TordeniaPickListProposal CreateNewProposal(TordeniaPickListProposal currentProposal, TordeniaPickListProposalProviderBase plpProv)
        {
            TordeniaPickListProposal newProposal = plpProv.GetNewBO();
            newProposal.CloneDetailsFrom(currentProposal);
            foreach (TordeniaPickListProposalLine newProposalLine in currentProposal.Lines)
            {
                TordeniaPickListProposalLine newLine = plpProv.GetNewAddedLine(newProposal);
                newLine.CloneDetailsFrom(newProposalLine);
            }

            return newProposal;
        }

        /// <summary>
        /// Appends a line cloned from plpLine with the given quantity and subtracts that quantity
        /// from plpLine. This subtraction is what moves the caller's while loop forward, and it
        /// changes the lines of the input proposal.
        /// </summary>
        private static void AddNewLineForFillRatio(
            TordeniaPickListProposal currentProposal,
            double quantityToUse,
            TordeniaPickListProposalLine plpLine,
            TordeniaPickListProposalProviderBase plpProv)
        {
            // quantity to be used for filling pallets
            TordeniaPickListProposalLine newLine = plpProv.GetNewAddedLine(currentProposal);
            newLine.CloneDetailsFrom(plpLine);
            newLine.Quantity = quantityToUse;
            plpLine.Quantity -= quantityToUse;
        }

        /// <summary>
        /// Turns a pallet share into a line quantity. Pallets times the pallet quantity gives
        /// inventory units, floored to the UoM decimals so the move never exceeds the share, then
        /// divided by QuantityPerUom and rounded to 6 decimals. Example: share 0.5, pallet 100, 0
        /// decimals and QuantityPerUom 12 give 50, then 50/12, which is 4.166667.
        /// </summary>
        private static double GetQuantityToUseForFillRatio(double fillRatio, double fullPalletQuantity, int uomDecimals, double quantityPerUom)
        {
            return FormattingHelper.RoundSAPDecimal(
                FormattingHelper.FloorForDecimals(fillRatio * fullPalletQuantity, uomDecimals) /
                    quantityPerUom,
                6);
        }

        #endregion

        /// <summary>
        /// Method for getting a list of number of pallets by pick list type.
        /// </summary>
        /// <returns>Dictionary of numbers of pallets (item) by pick list type (key)</returns>
        private TordeniaDictionary<string, int> GetListOfNumberOfPalletsByPickListType()
        {
            // Maps the Code of each pick list type to its U_NumberOfPallets value for every row
            // the query returns. An empty result gives an empty dictionary, which leaves every
            // proposal unsplit.
            TordeniaDictionary<string, int> listOfNumberOfPalletsByPickListType = new TordeniaDictionary<string, int>();
            string queryGetPickListType = SboCommands.GetAllPickListTypes(Connection.DbTool);
            using (ISboRecordset sboRecordset = SboRecordsetHelperCommon.RunQuery(s_log, queryGetPickListType, Connection, null))
            {
                // Rows are read one at a time until end of file, and MoveNext advances the cursor.
                while (!sboRecordset.EoF)
                {
                    string code = sboRecordset.GetTypedValue<string>("Code");
                    int value = sboRecordset.GetTypedValue<int>("U_NumberOfPallets");
                    listOfNumberOfPalletsByPickListType.Add(code, value);

                    sboRecordset.MoveNext();
                }
            }
            return listOfNumberOfPalletsByPickListType;
        }

        /// <summary>
        /// Starts from the line's not-locked quantity. When the caller supplies line references,
        /// those that match DocEntry, DocType against ObjectType and LineNum, and have an inventory
        /// quantity, replace it with the sum of InventoryQuantity / QuantityPerUom. Each term is
        /// floored to the start-up quantity decimals. Example: 25 / 12 with 2 decimals gives 2.08.
        /// If no reference matches, the not-locked quantity is kept.
        /// </summary>
        private double GetQuantityForProposal(List<DocumentLineRef> salesOrderDocLineRefs, TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow salesDocLine)
        {
            double quantity = salesDocLine.NotLockedQuantity;
            if (salesOrderDocLineRefs != null && salesOrderDocLineRefs.Count > 0)
            {
                List<DocumentLineRef> refs = salesOrderDocLineRefs.Where(w => w.DocEntry == salesDocLine.DocEntry
                   && w.DocType == salesDocLine.ObjectType
                   && w.LineNum == salesDocLine.LineNum
                   && w.InventoryQuantity != null).ToList();
                if (refs.Count > 0)
                {
                    // Reset to zero because matching references replace the not-locked quantity
                    // rather than cap it, and several matching references add up.
                    quantity = 0;
                    foreach (var lineRef in refs)
                    {
                        if (lineRef != null)
                        {
                            if (lineRef.InventoryQuantity.HasValue)
                            {
                                quantity += FormattingHelper.FloorForDecimals(value: lineRef.InventoryQuantity.Value / salesDocLine.QuantityPerUom,
                                    decimals: StartUpValues.GetStartUpValues(Connection).QuantityDecimals);
                            }
                        }
                    }
                }
            }
            return quantity;
        }

        #region Drilldown methods

        /// <summary>
        /// Creates pick list proposals for the given production orders in one transaction scope. It
        /// resolves the warehouse and production line, closes existing proposals for these orders
        /// that have no pick list quantity, reads the open order lines in the order set by the
        /// parameters, and generates with one proposal per order. Returns the new DocEntries.
        /// </summary>
        public Collection<int> GeneratePickListProposalsForProductionOrders(IDictionary<string, TordeniaParameterValue> parameters, Collection<DocumentRef> productionOrders, string warehouse, string productionLine)
        {
            Validate.IsNotNull(productionOrders, "productionOrders");
            Validate.IsNotNull(productionLine, "productionLine");

            Collection<int> newPickListProposalDocEntries = new Collection<int>();

            if (productionOrders.Count == 0)
            {
                // Returns before any transaction is opened, and returns an empty collection rather
                // than null, unlike the transfer request entry point.
                return newPickListProposalDocEntries;
            }
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                var plpProv = new TordeniaPickListProposalProviderBase(Connection);

                var cmdProvider = new TordeniaCommandProviderInternal(Connection);

                var oseProvider = new TordeniaOseProvider(Connection);

                var tordeniaProdLineProv = new TordeniaOseProductionLineProvider(Connection);

                // The warehouse info supplies two codes. The SBO code filters order lines and the
                // Tordenia code finds existing proposals.
                var whsInfo = oseProvider.GetTordeniaWarehouseInfo(warehouse);

                string sboWarehouseCode = whsInfo.SboWarehouseCode;

                string pickToLocationCodeForProdLine;
                bool isBeas;

                using (var prodLine = tordeniaProdLineProv.GetBO(productionLine))
                {
                    if (prodLine == null)
                    {
                        throw new FensanixException(error: FensanixErrors.ProductionLineNotFoundWithCode(s_log, productionLine));
                    }

                    // The production line's pick-to location falls back to its input location when
                    // it is null or empty. Proposals are picked to this location.
                    pickToLocationCodeForProdLine = string.IsNullOrEmpty(prodLine.PickToLocationCode) ? prodLine.InputLocationCode : prodLine.PickToLocationCode;
                    // IsBeas decides which order-line query is built below.
                    isBeas = prodLine.IsBeas;
                }

                s_log.Debug("Deleting open production proposals with no pick lists");
                // Looked up by the Tordenia warehouse code, whereas the order lines below are
                // filtered by the SBO warehouse code.
                Collection<int> pickListProposals = plpProv.GetPickListProposalsForDocRef(productionOrders, whsInfo.TordeniaWarehouseCode);
                if (pickListProposals != null && pickListProposals.Count > 0)
                {
                    foreach (int pickListProposalId in pickListProposals)
                    {
                        using (var pickListProposal = plpProv.GetBO(pickListProposalId))
                        {
                            // Set as soon as any line has a non-zero pick list quantity. A
                            // proposal is closed only when none of its lines has one, so proposals
                            // already in use stay open. A proposal with no lines is closed.
                            bool areLinesEmpty = false;
                            foreach (TordeniaPickListProposalLine line in pickListProposal.Lines)
                            {
                                if (line.PickListQuantity != 0)
                                {
                                    areLinesEmpty = true;
                                    break;
                                }
                            }
                            if (!areLinesEmpty)
                            {
                                plpProv.CloseDocument(pickListProposal);
                            }
                        }
                    }
                }

                s_log.Debug("Getting all open production order lines");

                // The sort order is read from parameter "PBD-ORDB". DocDueDate is given both as
                // the parameter default and as the convertor's fallback.
                BaseDocumentOrderBy orderBy = TordeniaBaseDocumentOrderByConvertor.GetBaseDocumentOrderByParam(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PBD-ORDB", "DocDueDate"), BaseDocumentOrderBy.DocDueDate);

                Collection<int> productionOrderDocEntries = new Collection<int>();
                foreach (var prodOrder in productionOrders)
                {
                    productionOrderDocEntries.Add(prodOrder.DocEntry);
                }
                string GetAllProductionOrderLinesForProductionDocEntriesQuery =
                    isBeas ?
                    SboCommands.GetQueryGetAllProductionOrderLinesForProductionDocEntriesForBeas(beasWorkOrderPositionLines: productionOrderDocEntries, sboWarehouseCode: sboWarehouseCode, baseDocumentOrderBy: orderBy, dbTool: Connection.DbTool)
                    : SboCommands.GetQueryGetAllManualProductionOrderLinesForProductionDocEntries(productionOrderDocEntries: productionOrderDocEntries, baseDocumentOrderBy: orderBy, sboWarehouseCode: sboWarehouseCode, dbTool: Connection.DbTool);

                List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow> docLines;

                using (var salesOrderLines = cmdProvider.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(GetAllProductionOrderLinesForProductionDocEntriesQuery))
                {
                    // The lines are copied into a list while the query view is still open, because
                    // the view is disposed right after this block.
                    docLines = GetDocLinesSorted(docEntries: productionOrderDocEntries, docLines: null, docLinesView: salesOrderLines);
                }

                var helper = new PickListProposalHelper(Connection);
                if (this.ProgressChanged != null)
                {
                    helper.ProgressChanged += this.ProgressChanged;
                }
                // newProposalForEachOrder is true, so each production order gets its own proposal.
                // No line references are passed, and the out value is discarded.
                newPickListProposalDocEntries = GeneratePickListProposalNew(parameters, docLines, warehouse, pickToLocationCodeForProdLine, newProposalForEachOrder: true, docLineRefs: null, out _);

                // Complete is reached only after generation returns, so an exception leaves the
                // scope uncompleted.
                transactionScope.Complete();
            }

            // Runs after the scope is disposed, and is skipped when an exception leaves the
            // method.
            ClearDisallowedLocations();


            return newPickListProposalDocEntries;
        }

        /// <summary>
        /// Resolves the warehouse and production line the same way as the proposal path, but
        /// creates stock transfer requests and closes no existing proposals. Returns null when no
        /// orders are given.
        /// </summary>
        public Collection<int> GenerateInventoryTransferRequestForProductionOrder(IDictionary<string, TordeniaParameterValue> parameters, Collection<DocumentRef> productionOrders, string warehouse, string productionLine)
        {
            // Connection must be an SBO connection, because the transfer request provider below is
            // built on SboConnection.
            Validate.IsOfType(Connection, "Connection", typeof(ISboConnection));
            Validate.IsNotNull(productionOrders, "productionOrders");
            Validate.IsNotNull(productionLine, "productionLine");

            if (productionOrders.Count == 0)
            {
                return null;
            }

            Collection<int> docEntries;
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                var cmdProvider = new TordeniaCommandProviderInternal(Connection);

                var oseProvider = new TordeniaOseProvider(Connection);

                var tordeniaProdLineProv = new TordeniaOseProductionLineProvider(Connection);

                var whsInfo = oseProvider.GetTordeniaWarehouseInfo(warehouse);
                string sboWarehouseCode = whsInfo.SboWarehouseCode;

                string pickToLocationCodeForProdLine;
                bool isBeas;
                using (var prodLine = tordeniaProdLineProv.GetBO(productionLine))
                {
                    if (prodLine == null)
                    {
                        throw new FensanixException(error: FensanixErrors.ProductionLineNotFoundWithCode(s_log, productionLine));
                    }

                    pickToLocationCodeForProdLine = string.IsNullOrEmpty(prodLine.PickToLocationCode) ? prodLine.InputLocationCode : prodLine.PickToLocationCode;
                    isBeas = prodLine.IsBeas;
                }

                s_log.Debug("Getting all open production order lines");

                BaseDocumentOrderBy orderBy = TordeniaBaseDocumentOrderByConvertor.GetBaseDocumentOrderByParam(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PBD-ORDB", "DocDueDate"), BaseDocumentOrderBy.DocDueDate);

                Collection<int> productionOrderDocEntries = new Collection<int>();
                foreach (var prodOrder in productionOrders)
                {
                    productionOrderDocEntries.Add(prodOrder.DocEntry);
                }
                // Unlike proposal generation, the Beas query here is not filtered by warehouse,
                // because sboWarehouseCode is null.
                string GetAllProductionOrderLinesForProductionDocEntriesQuery =
                    isBeas ?
                    SboCommands.GetQueryGetAllProductionOrderLinesForProductionDocEntriesForBeas(beasWorkOrderPositionLines: productionOrderDocEntries, sboWarehouseCode: null, baseDocumentOrderBy: orderBy, dbTool: Connection.DbTool)
                    : SboCommands.GetQueryGetAllManualProductionOrderLinesForProductionDocEntries(productionOrderDocEntries: productionOrderDocEntries, baseDocumentOrderBy: orderBy, sboWarehouseCode: sboWarehouseCode, dbTool: Connection.DbTool);

                TordeniaStockTransferRequestProvider stProv;
                using (var salesOrderLines = cmdProvider.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(GetAllProductionOrderLinesForProductionDocEntriesQuery))
                {
                    // newProposalForEachOrder is false here, the opposite of the proposal path.
                    // The provider reads the view while it is still open.
                    stProv = new TordeniaStockTransferRequestProvider(SboConnection);
                    docEntries = stProv.AddStockTransferRequestForProductionOrder(parameters, salesOrderLines, warehouse, pickToLocationCodeForProdLine, newProposalForEachOrder: false);
                }

                transactionScope.Complete();
            }
            return docEntries;
        }
        #endregion

        /// <summary>
        /// Returns proposal check info for document lines. Without explicit lines, they are loaded
        /// for each document type from listOfDocs; otherwise the given lines are grouped by
        /// DocType. Without proposals every group is reported. With proposals, a group is reported
        /// only when its type's query returns at least one row, and then all of that group's lines
        /// are reported.
        /// </summary>
        public List<CheckProposalInfo> ShowInfoOfProposal(Collection<DocumentRef> listOfDocs, List<DocumentLineRef> listOfDocLines, List<int> pickListProposals)
        {
            List<CheckProposalInfo> checkProposalInfos = new List<CheckProposalInfo>();
            TordeniaDictionary<string, List<DocumentLineRef>> docLinesPerDocType = new TordeniaDictionary<string, List<DocumentLineRef>>();

            if (listOfDocLines == null || listOfDocLines.Count <= 0)
            {
                // A single document's lines are loaded directly under its own type.
                if (listOfDocs.Count == 1)
                {
                    GetDocLineRefsForDocRefs(listOfDocs, out listOfDocLines);

                    docLinesPerDocType.Add(listOfDocs[0].DocType, listOfDocLines);

                    // we need to also check whether there is an exceeditem proposal for the order
                    // if so we need to check this as well.
                    GetInventoryTransferRequestDocLineRefsForProductionOrder(listOfDocs[0].DocType, listOfDocs, docLinesPerDocType);
                }
                else
                {
                    // Several documents are first grouped by DocType, because
                    // GetDocLineRefsForDocRefs takes the type from the first document it is given.
                    // An empty listOfDocs also lands here and produces no groups and an empty
                    // result.
                    TordeniaDictionary<string, Collection<DocumentRef>> docList = new TordeniaDictionary<string, Collection<DocumentRef>>();

                    foreach (DocumentRef docRef in listOfDocs)
                    {
                        if (!docList.ContainsKey(docRef.DocType))
                        {
                            docList.Add(docRef.DocType, new Collection<DocumentRef>());
                        }
                        docList[docRef.DocType].Add(docRef);
                    }

                    foreach (KeyValuePair<string, Collection<DocumentRef>> kvp in docList)
                    {
                        List<DocumentLineRef> list;
                        GetDocLineRefsForDocRefs(kvp.Value, out list);
                        docLinesPerDocType.Add(kvp.Key, list);

                        // we need to also check whether there is an exceeditem proposal for the order
                        // if so we need to check this as well.
                        GetInventoryTransferRequestDocLineRefsForProductionOrder(kvp.Key, kvp.Value, docLinesPerDocType);
                    }
                }
            }
            else
            {
                // Explicit line references are grouped by their own DocType, and no lines are
                // loaded.
                foreach (DocumentLineRef docLineRef in listOfDocLines)
                {
                    if (!docLinesPerDocType.ContainsKey(docLineRef.DocType))
                    {
                        docLinesPerDocType.Add(docLineRef.DocType, new List<DocumentLineRef>());
                    }

                    docLinesPerDocType[docLineRef.DocType].Add(docLineRef);
                }
            }

            foreach (KeyValuePair<string, List<DocumentLineRef>> docTypeToLinesRefsKVP in docLinesPerDocType)
            {
                // With an empty proposal list the query is skipped and every line of the group is
                // reported.
                if (pickListProposals.Count == 0)
                {
                    checkProposalInfos.AddRange(ShowInfoOfProposalWhy(docTypeToLinesRefsKVP.Value)); // if pick list proposals count = 0 return all docLines info
                }
                else
                {
                    if (docTypeToLinesRefsKVP.Value != null && docTypeToLinesRefsKVP.Value.Count > 0)
                    {
                        // Keys are numeric object type codes, and int.Parse throws FormatException
                        // for a non-numeric DocType.
                        SboObjectType type = (SboObjectType)(int.Parse(docTypeToLinesRefsKVP.Key));
                        string productionOrderdDocLines = null;
                        // Four object types have a query builder, and each receives the group's
                        // lines, the proposal ids and true.
                        switch (type)
                        {
                            case SboObjectType.SalesOrder:
                                productionOrderdDocLines = SboCommands.GetQueryGetSalesOrderDocLinesInfoForProposalInfo(docTypeToLinesRefsKVP.Value, pickListProposals, true, Connection.DbTool);
                            break;
                            case SboObjectType.SalesInvoice:
                                productionOrderdDocLines = SboCommands.GetQueryGetSalesInvoiceDocLinesInfoForProposalInfo(docTypeToLinesRefsKVP.Value, pickListProposals, true, Connection.DbTool);
                            break;
                            case SboObjectType.ProductionOrders:
                                productionOrderdDocLines = SboCommands.GetQueryGetProductionOrderDocLinesInfoForProposalInfo(docTypeToLinesRefsKVP.Value, pickListProposals, true, Connection.DbTool);
                            break;
                            case SboObjectType.StockTransferRequest:
                                productionOrderdDocLines = SboCommands.GetQueryGetWhsTransferRequestDocLinesInfoForProposalInfo(docTypeToLinesRefsKVP.Value, pickListProposals, true, Connection.DbTool);
                            break;
                        }

                        using (ISboRecordset recordSet = SboRecordsetHelperCommon.RunQuery(s_log, productionOrderdDocLines, Connection, null))
                        {
                            // Only whether a row exists matters here; the row contents are not
                            // read.
                            if (!recordSet.EoF)
                            {
                                checkProposalInfos.AddRange(ShowInfoOfProposalWhy(docTypeToLinesRefsKVP.Value)); // get all doclines info
                            }
                        }
                    }
                }
            }
            return checkProposalInfos;
        }

        /// <summary>
        /// Loads DocEntry and LineNum for all lines of the given documents in one query. Every
        /// reference gets the first document's type, so callers pass documents of a single type. An
        /// empty collection makes listOfDocs[0] throw ArgumentOutOfRangeException.
        /// </summary>
        private void GetDocLineRefsForDocRefs(Collection<DocumentRef> listOfDocs, out List<DocumentLineRef> listOfDocLines)
        {
            listOfDocLines = new List<DocumentLineRef>();

            SboObjectType docType = (SboObjectType)(int.Parse(listOfDocs[0].DocType));
            var query = SboCommands.GetQueryGetDocumentLinesDocEntryLineNumByDocEntries(listOfDocs, docType, Connection.DbTool);
            using (ISboRecordset recordSet = SboRecordsetHelperCommon.RunQuery(s_log, query, Connection, null))
            {
                while (!recordSet.EoF)
                {
                    DocumentLineRef documentLineRef = new DocumentLineRef(
                       docType,
                       recordSet.GetTypedValue<int>("DocEntry"),
                       recordSet.GetTypedValue<int>("LineNum"));

                    listOfDocLines.Add(documentLineRef);

                    recordSet.MoveNext();
                }
            }
        }
    }
}
