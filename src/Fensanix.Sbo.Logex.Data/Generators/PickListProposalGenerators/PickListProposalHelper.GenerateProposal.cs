/*
 * Turns a pre-sorted list of sales document lines into pick-list proposals, saves them, and
 * returns the new document entries. A first pass over the rows groups consecutive rows into
 * PickListProposalData entries, each holding a proposal and sometimes a full-pallet twin. The pass
 * also gathers item info, per-customer item codes and tree component quantities. A second pass
 * fills proposal lines from free stock through AddProposalLine. A UsedFreeStock tracker is shared
 * across documents, so stock taken by one document is not offered to the next. Whole-document mode
 * rolls back a failing document's lines and stock. Line-list mode instead collects errors and
 * deletes afterwards.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Licensing;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators
{
    public partial class PickListProposalHelper : PickListProposalHelperBase
    {
        /// <summary>
        /// Rows must arrive sorted so that rows sharing customer, address, shipping and pick
        /// settings sit next to each other, because a proposal break is detected only against the
        /// previous row. When docLineRefs is null or empty, every line of every document is
        /// processed; otherwise only the listed lines are. The returned collection holds the entry
        /// of each saved proposal that ended up with at least one line, and documentsInError
        /// collects documents whose lines could not be proposed.
        /// </summary>
        public Collection<int> GeneratePickListProposalNew(IDictionary<string, TordeniaParameterValue> parameters, List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow> listOfSalesOrderLinesSorted,
                                                           string tordeniaWarehouseCode, string destinationLocation, bool newProposalForEachOrder, List<DocumentLineRef> docLineRefs,
                                                           out Collection<DocumentRef> documentsInError)
        {
            Collection<int> result = new Collection<int>();

            documentsInError = new Collection<DocumentRef>();

            // An empty input returns an empty result and an empty error collection before any
            // provider is created or any query runs.
            if (listOfSalesOrderLinesSorted.Count < 1)
            {
                return result;
            }

            TordeniaItemAllConnectionsProvider itemProv = new TordeniaItemAllConnectionsProvider(Connection);
            TordeniaLogisticUnitIDProvider LUIDProvider = new TordeniaLogisticUnitIDProvider(Connection);
            TordeniaPickListProposalProviderBase pickListProposalSboProv = new TordeniaPickListProposalProviderBase(Connection);
            TordeniaOseDockProvider oseDockProv = new TordeniaOseDockProvider(Connection);
            TordeniaOseWarehouseProvider oseWarehouseProv = new TordeniaOseWarehouseProvider(Connection);
            TordeniaOseProductionLineProvider oseProdLineProv = new TordeniaOseProductionLineProvider(Connection);
            TordeniaGeneralProviderBase generalProv = new TordeniaGeneralProviderBase(Connection);
            
            // PPGG-BSB defaults to true; it blocks the tree rebalancing in whole-document mode and
            // is passed on to ReworkSalesBOMItemsOnProposal in line-list mode.
            bool SplitIntoMoreProposals = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PPGG-BSB", true);
            bool doNotLockStockOnPicking = new TordeniaOseCompanyProvider(Connection).GetCompanyInfo().DoNotLockStockOnPicking;
            TordeniaParameterValue pickListType;
            parameters.TryGetValue("PickListType", out pickListType);
            // Null when the PickListType parameter is absent, which lets proposal breaks and split
            // pick-list types depend on each row's own settings.
            string selectedPickListTypeCode = pickListType?.ParameterValue.Trim();

            CollectionWithDispose<TordeniaPickListProposal> pickListProposals = new CollectionWithDispose<TordeniaPickListProposal>();

            TordeniaDictionary<string, TordeniaItemInfo> itemsInfo = new TordeniaDictionary<string, TordeniaItemInfo>();
            List<DocumentRef> salesDocList = new List<DocumentRef>();
            // Only membership is used here, so salesDocList keeps each document once, in the order
            // its first row appears.
            TordeniaDictionary<DocumentRef, bool> alreadyAddedSalesDocuments = new TordeniaDictionary<DocumentRef, bool>();
            TordeniaDictionary<string, CardData> cardData = new TordeniaDictionary<string, CardData>();
            // Keyed by the document and the tree root line; each value maps component line
            // numbers, in ascending order, to their per-root reference quantity.
            TordeniaDictionary<DocumentLineRef, SortedList<int, TreeItemQuantity>> treeItems = new TordeniaDictionary<DocumentLineRef, SortedList<int, TreeItemQuantity>>();
            List<PickListProposalData> listOfData = new List<PickListProposalData>();
            // Both are carried across loop iterations; because lastRow starts null, the first row
            // always creates a proposal, so currentData is set before any row is attached to it.
            PickListProposalData currentData = null;
            TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow lastRow = null;

            bool atLeastOnePlainItemAdded = false;
            bool atLeastOneSampleAdded = false;

            Collection<string> distinctItemCodesOfSalesOrder = new Collection<string>();

            foreach (TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow row in listOfSalesOrderLinesSorted)
            {
                string itemCode = row.ItemCode;
                if (!distinctItemCodesOfSalesOrder.Contains(itemCode))
                {
                    distinctItemCodesOfSalesOrder.Add(itemCode);
                }
            }
            if (distinctItemCodesOfSalesOrder.Count > 0)
            {
                // One cached lookup for all distinct item codes, made only when there is at least
                // one code.
                itemsInfo = itemProv.GetCachedItemInfoInDictionary(distinctItemCodesOfSalesOrder);
            }
            
            // Holds the pick object type of the most recently created proposal, and the stock pass
            // later compares against it for every document, not only the last one.
            TordeniaPickObjectType lastRowPickObjectType = 0;

            // The SBO warehouse code that matches tordeniaWarehouseCode, used later to skip rows
            // from other warehouses when the last proposal was a production pick.
            var tordeniaWarehouse = oseWarehouseProv.GetSboWarehouseCodeForTordeniaWarehouse(tordeniaWarehouseCode);

            foreach (TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow row in listOfSalesOrderLinesSorted)
            {
                // A new proposal starts when any grouping key differs from the previous row. A
                // pick-list type difference counts only if both the document type and the business
                // partner type differ and no type was selected. Even then, the document types must
                // not both be empty, or else the business partner types must both be empty. Once
                // the production branch below sets a selected type, the pick-list type test stops
                // splitting the rows that follow.
                if ((lastRow == null) ||
                    (lastRow.CardCode != row.CardCode) ||
                    (lastRow.ShipToAddress != row.ShipToAddress) ||
                    (lastRow.AutomaticShipping != row.AutomaticShipping) ||
                    ((lastRow.DocEntry != row.DocEntry) && newProposalForEachOrder) ||
                    (lastRow.IsCustomerCollect != row.IsCustomerCollect) ||
                    ((lastRow.PickListType != row.PickListType) && (lastRow.PickListTypeOnBusinessPartner != row.PickListTypeOnBusinessPartner) && (string.IsNullOrEmpty(selectedPickListTypeCode)) && 
                    (!(string.IsNullOrEmpty(row.PickListType) && string.IsNullOrEmpty(lastRow.PickListType)) || (string.IsNullOrEmpty(row.PickListTypeOnBusinessPartner) && string.IsNullOrEmpty(lastRow.PickListTypeOnBusinessPartner)))) ||
                    (lastRow.ItemPickType != row.ItemPickType) || (lastRow.ItemPickType2 != row.ItemPickType2) || (lastRow.SboWhsCode != row.SboWhsCode))
                {
                    // Header fields come from the row that opens the group, and later rows in the
                    // same group share them.
                    TordeniaPickListProposal pickListProposal = pickListProposalSboProv.GetNewBO();
                    pickListProposal.CardCode = row.CardCode;
                    pickListProposal.CardName = row.CardName;
                    pickListProposal.ShipToCode = row.ShipToCode;
                    pickListProposal.ShipToAddress = row.ShipToAddress;
                    pickListProposal.IsCustomerCollect = row.IsCustomerCollect == "Y";
                    pickListProposal.DestinationStorageLocation = destinationLocation;

                    // The object type decides the pick object type and, for transfer cases, the
                    // target warehouse and location.
                    switch (row.ObjectType)
                    {
                        case "1250000001":
                            // Filled only when the first query returns a row; a null column value
                            // also leaves it empty and falls through to the plain transfer
                            // handling.
                            int? MaybeProductionLineCode = null;
                            string sqlCheckProductionOrder = SboCommands.GetQueryGetProductionOrderDocEntryForInventoryTransferRequest(row.DocEntry, Connection.DbTool);
                            using (Fensanix.Foundation.Data.Sbo.BusinessObjects.ISboRecordset prodLineRs = SboRecordsetHelperCommon.RunQuery(s_log, sqlCheckProductionOrder, Connection, null))
                            {
                                if (!prodLineRs.EoF)
                                {
                                    MaybeProductionLineCode = prodLineRs.GetTypedValue<int?>("U_TORDENIA_PRDE");
                                }
                            }
                            if (MaybeProductionLineCode.HasValue)
                            {
                                pickListProposal.PickObjType = TordeniaPickObjectType.WhsTransferProd;
                                pickListProposal.MoveToWarehouse = oseWarehouseProv.GetTordeniaWarehouseCodeForSboWarehouse(row.SboWhsCode, true);
                                // This overwrites the method-wide selection, so every later
                                // proposal gets the PRD type and skips the full-pallet split, and
                                // the pick-list type grouping test no longer applies.
                                selectedPickListTypeCode = "PRD";
                                // The U_TORDENIA_PRDE value read above is passed to this query.
                                // The U_TORDENIA_PLCD code it returns selects the production line
                                // whose input location becomes the target.
                                string sqlCheckProductionLine = SboCommands.GetQueryGetProductionLineCodeForProductionOrderDocEntry(MaybeProductionLineCode.Value, Connection.DbTool);
                                using (Fensanix.Foundation.Data.Sbo.BusinessObjects.ISboRecordset prodLineRs = SboRecordsetHelperCommon.RunQuery(s_log, sqlCheckProductionLine, Connection, null))
                                {
                                    if (!prodLineRs.EoF)
                                    {
                                        string tordeniaProdLineCode = prodLineRs.GetTypedValue<string>("U_TORDENIA_PLCD");
                                        TordeniaOseProductionLine prodLine = oseProdLineProv.GetBO(tordeniaProdLineCode);
                                        // If the production line is missing or has no input
                                        // location, MoveToLocationCode is left unset.
                                        if (prodLine != null && !String.IsNullOrEmpty(prodLine.InputLocationCode))
                                        { 
                                            pickListProposal.MoveToLocationCode = prodLine.InputLocationCode;
                                        }
                                    }
                                }
                                // Leaving the switch here skips the plain transfer setup below.
                                break;
                            }
                            pickListProposal.PickObjType = TordeniaPickObjectType.WhsTransfer;
                            pickListProposal.MoveToWarehouse = oseWarehouseProv.GetTordeniaWarehouseCodeForSboWarehouse(row.SboWhsCode, true);

                            string moveToLocation = null;
                            // The first destination location recorded on the document for the
                            // target warehouse is preferred over a dock.
                            string sqlCheckMoveToLocation = SboCommands.GetQueryGetFirstDestinationLocationForInventoryTransferRequest(row.DocEntry, pickListProposal.MoveToWarehouse, Connection.DbTool);

                            using (Fensanix.Foundation.Data.Sbo.BusinessObjects.ISboRecordset toLocRs = SboRecordsetHelperCommon.RunQuery(s_log, sqlCheckMoveToLocation, Connection, null))
                            {
                                if (!toLocRs.EoF)
                                {
                                    moveToLocation = toLocRs.GetTypedValue<string>("U_TORDENIA_LOCO");
                                }
                            }

                            // Falls back to the warehouse's first unloading dock when the document
                            // gives no location or an empty one.
                            pickListProposal.MoveToLocationCode = !String.IsNullOrEmpty(moveToLocation) ? moveToLocation : oseDockProv.GetFirstUnloadingDockOfWarehouse(pickListProposal.MoveToWarehouse);

                            break;

                        case "202":
                            pickListProposal.PickObjType = TordeniaPickObjectType.Production;
                            break;
                        case "2147483000":
                            pickListProposal.PickObjType = TordeniaPickObjectType.Production;
                            break;
                        default:
                            pickListProposal.PickObjType = TordeniaPickObjectType.NotDefined;
                            break;
                    }
                    lastRowPickObjectType = pickListProposal.PickObjType;

                    // Priority order: the selected type, then the document's type, then the
                    // business partner's type, then S. For example, with nothing selected, an
                    // empty document type and a partner type of X, the proposal gets X.
                    if (!String.IsNullOrEmpty(selectedPickListTypeCode))
                    {
                        pickListProposal.PickListType = selectedPickListTypeCode;
                    }
                    else if (!string.IsNullOrEmpty(row.PickListType))
                    {
                        pickListProposal.PickListType = row.PickListType;
                    }
                    else if (!string.IsNullOrEmpty(row.PickListTypeOnBusinessPartner))
                    {
                        pickListProposal.PickListType = row.PickListTypeOnBusinessPartner;
                    }
                    else
                    {
                        pickListProposal.PickListType = "S";
                    }
                    pickListProposal.DueDate = DateTime.MaxValue;
                    currentData = new PickListProposalData();
                    currentData.Proposal = pickListProposal;
                    listOfData.Add(currentData);

                    // Added to both lists: listOfData drives the stock pass, and pickListProposals
                    // is what gets removed from, split and saved.
                    pickListProposals.Add(pickListProposal);
                    
                    PickListTypeInfo tordeniaPickListType = generalProv.GetPickListTypeInfo(pickListProposal.PickListType);
                    // The type info is read for the type just chosen, before it is overwritten
                    // below. A split happens only when no type was selected and the full-pallet
                    // and item-pick types differ.
                    if (String.IsNullOrEmpty(selectedPickListTypeCode) && tordeniaPickListType.SplitPickListFullPalletPickListType != tordeniaPickListType.SplitPickListItemPickPickListType)
                    {
                        // The original proposal becomes the item-pick one and the clone becomes
                        // the full-pallet one; both stay in pickListProposals and share this data
                        // entry.
                        pickListProposal.PickListType = tordeniaPickListType.SplitPickListItemPickPickListType;
                       
                        TordeniaPickListProposal clonedPickListProposal = pickListProposalSboProv.GetNewBO();
                        clonedPickListProposal.CloneDetailsFrom(pickListProposal);
                        // Header fields are set again after CloneDetailsFrom so the clone matches
                        // the row that opened the group.
                        clonedPickListProposal.CardCode = row.CardCode;
                        clonedPickListProposal.CardName = row.CardName;
                        clonedPickListProposal.ShipToCode = row.ShipToCode;
                        clonedPickListProposal.ShipToAddress = row.ShipToAddress;
                        clonedPickListProposal.IsCustomerCollect = row.IsCustomerCollect == "Y";
                        clonedPickListProposal.DestinationStorageLocation = destinationLocation;

                        clonedPickListProposal.PickListType = tordeniaPickListType.SplitPickListFullPalletPickListType;
                        clonedPickListProposal.DueDate = DateTime.MaxValue;
                        currentData.ProposalFullPallet = clonedPickListProposal;
                        
                        pickListProposals.Add(clonedPickListProposal);
                    }
                }

              
                // Every row joins the group that is current at this point, whether that group was
                // opened by this row or by an earlier one.
                currentData.SalesDocLines.Add(row);
                DocumentRef salesDocRef = new DocumentRef(row.ObjectType, row.DocEntry);
                if (!alreadyAddedSalesDocuments.ContainsKey(salesDocRef))
                {
                    alreadyAddedSalesDocuments.Add(salesDocRef, false);
                    salesDocList.Add(salesDocRef);
                }
                // The first row of a document within this group decides the partial-supply flag;
                // later rows of the same document do not change it.
                if (!currentData.ListOfPartialSupplyOnHeaderByDocumentRef.ContainsKey(salesDocRef))
                {
                    currentData.ListOfPartialSupplyOnHeaderByDocumentRef.Add(salesDocRef, row.PartialSupplyOnHeader);
                }
                CardData value;
                // Collects distinct item codes per customer across all groups, for use by
                // AddProposalLine.
                if (!cardData.TryGetValue(row.CardCode, out value))
                {
                    value = new CardData();
                    cardData.Add(row.CardCode, value);
                }
                if (!value.ItemCodes.Contains(row.ItemCode))
                {
                    value.ItemCodes.Add(row.ItemCode);
                }

                if (row.TreeType == "I")
                {
                    DocumentLineRef key = new DocumentLineRef(row.ObjectType, row.DocEntry, row.TreeRootLineNum);
                    SortedList<int, TreeItemQuantity> lineList;
                    if (!treeItems.TryGetValue(key, out lineList))
                    {
                        lineList = new SortedList<int, TreeItemQuantity>();
                        treeItems.Add(key, lineList);
                    }

                    lineList[row.LineNum] = new TreeItemQuantity(row.TreeItemQuantity);

                }

                // These two flags describe the whole input, not one group, and are passed to every
                // AddProposalLine call.
                if (row.IsSampleOrder)
                {
                    atLeastOneSampleAdded = true;
                }
                else
                {
                    atLeastOnePlainItemAdded = true;
                }

                lastRow = row;
            }

            // One options object is shared by every AddProposalLine call; stock order,
            // serial-number order and empty-row handling come from parameters with the shown
            // defaults.
            AddProposalLineUsingFreeStockData treeOptions = new AddProposalLineUsingFreeStockData();

            treeOptions.Parameters = parameters;
            treeOptions.CalculateStockStatus = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PPG-CSST", true);
            treeOptions.AddEmptyRows = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PPGG-ER", false);
            treeOptions.AddEmptyRowsWhenQtyIsZero = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PPGG-ERZ", false);

            string stockOrderType = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PST-ORDB", "FEFO_PickLocation");
            var orderBySearchParams = TordeniaFreeStockOrderByConvertor.GetFreeStockOrderByParam(stockOrderType, Fensanix.Sbo.Logex.Data.SearchParams.FreeStockOrderBy.FEFO_PickLocation);
            treeOptions.OrderBy = orderBySearchParams;
            treeOptions.OrderByCustomCode = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PST-OBCC", "");

            string serialNumbersOrderType = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PST-SNOR",
                "DEFAULT");
            var serialNumbersOrderByParams = TordeniaFreeStockSerialNumberOrderByConvertor.GetFreeStockOrderByParam(
                serialNumbersOrderType,
                Fensanix.Sbo.Logex.Data.SearchParams.FreeStockSerialNumberOrderBy.Default);
            treeOptions.SerialNumberOrderBy = serialNumbersOrderByParams;

            // Running total of stock already claimed by documents that were accepted earlier in
            // the call.
            UsedFreeStock usedFreeStockForSalesOrders = new UsedFreeStock();

            if (docLineRefs == null || docLineRefs.Count == 0)
            {
                foreach (var salesDocRef in salesDocList)
                {
                    // Reset for each document, so the check after the line loop reflects only this
                    // document.
                    treeOptions.AllowPartialSupplyOnHeader = false;
                    // AddProposalLine works on this copy; it replaces the shared tracker only if
                    // the document is accepted, so a failed document's stock claims are dropped.
                    UsedFreeStock tmpUsedFreeStockForSalesOrders = new UsedFreeStock(usedFreeStockForSalesOrders);
                    // Starts true and becomes false when AddProposalLine returns false for any of
                    // the document's lines; true at the end commits the document, false removes
                    // its lines.
                    bool salesDocInError = true;

                    foreach (PickListProposalData data in listOfData)
                    {
                        foreach (var salesRow in data.SalesDocLines)
                        {
                            if ((salesRow.ObjectType == salesDocRef.DocType) && (salesRow.DocEntry == salesDocRef.DocEntry))
                            {
                                // When the last created proposal is a production pick, rows from
                                // SBO warehouses other than the selected one are skipped without
                                // affecting the document's outcome.
                                if (lastRowPickObjectType == TordeniaPickObjectType.Production && String.CompareOrdinal(salesRow.SboWhsCode, tordeniaWarehouse) != 0)
                                    continue;
                                usedFreeStockForSalesOrders.ClearChanged();
                                if (!AddProposalLine(data, salesRow, docLineRefs, treeOptions, itemsInfo,
                                                  cardData, 
                                                  tordeniaWarehouseCode, treeItems, pickListProposalSboProv, itemProv, LUIDProvider, doNotLockStockOnPicking,
                                                  atLeastOnePlainItemAdded, atLeastOneSampleAdded, ref tmpUsedFreeStockForSalesOrders, ref documentsInError))
                                {
                                    // The first failing line ends processing of this document; the
                                    // break below also leaves the loop over groups.
                                    salesDocInError = false;
                                    break;
                                }
                            }
                        }
                        if (!salesDocInError)
                        {
                            break;
                        }
                    }

                    // Tree components must be supplied in whole sets. When partial supply is
                    // allowed and proposals are not split further, each tree's components are cut
                    // back to the largest number of complete sets that all of them can fill.
                    if (salesDocInError && treeOptions.AllowPartialSupplyOnHeader && !SplitIntoMoreProposals)
                    {
                        foreach (var pair in treeItems)
                        {
                            if (!pair.Key.Matches(salesDocRef))
                            {
                                continue;
                            }
                            // Reference quantities are scaled by one million to integers so a
                            // greatest common divisor can be taken. For example, 0.5 and 1.5
                            // become 500000 and 1500000, with a divisor of 500000.
                            var quantities = new List<int>(pair.Value.Count);
                            for (int i = 0; i < pair.Value.Count; i++)
                            {
                                quantities.Add((int)FormattingHelper.RoundSAPDecimal(pair.Value.Values[i].ReferenceQty * Math.Pow(10d, 6d), 0));
                            }
                            var gDC = TordeniaMath.GetGreatestCommonDivisor(quantities);
                            double minQty = double.MaxValue;
                            double maxQty = double.MinValue;
                            for (int i = 0; i < pair.Value.Count; i++)
                            {
                                // After division the reference quantities are the smallest
                                // whole-number ratio, 1 and 3 in the example. onePack counts the
                                // complete sets each component's reserved quantity covers.
                                pair.Value.Values[i].ReferenceQty = FormattingHelper.RoundSAPDecimal(pair.Value.Values[i].ReferenceQty * Math.Pow(10d, 6d) / gDC, 6);
                                var onePack = Math.Floor(pair.Value.Values[i].ReservedQty / pair.Value.Values[i].ReferenceQty);
                                if (onePack < minQty)
                                {
                                    minQty = onePack;
                                }

                                if (onePack > maxQty)
                                {
                                    maxQty = onePack;
                                }
                            }

                            // Trimming is needed only when components cover different numbers of
                            // sets. For example, with ratio 1 and 3 and reserved 5 and 9, the
                            // counts are 5 and 3. The minimum is 3, so the targets become 3 and 9,
                            // and the first component gives back 2.
                            if (FormattingHelper.RoundSAPDecimal(minQty, 0) != FormattingHelper.RoundSAPDecimal(maxQty, 0))
                            {
                                bool addEmptyRow = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PPGG-ER", false);
                                for (int i = 0; i < pair.Value.Count; i++)
                                {
                                    double treeItemQty = FormattingHelper.RoundSAPDecimal(pair.Value.Values[i].ReferenceQty * minQty, 6);
                                    // Only components whose reserved quantity exceeds the target
                                    // by more than the rounding tolerance are changed.
                                    if (pair.Value.Values[i].ReservedQty - treeItemQty >= 0.0000005)
                                    {
                                        // When PPGG-ER is on, only the first line that is found
                                        // after the target is used up is kept as an empty row; the
                                        // flag is cleared after every matching line.
                                        bool needToAddEmptyRow = addEmptyRow;

                                        foreach (PickListProposalData data in listOfData)
                                        {
                                            for (int k = 0; k < data.Proposal.Lines.Count; k++)
                                            {
                                                TordeniaPickListProposalLine line = data.Proposal.Lines[k];
                                                if (salesDocRef.Matches(line.BaseType, line.BaseEntry) && (line.BaseLine == pair.Value.Keys[i]))
                                                {
                                                    // Quantities are compared in inventory units, so the
                                                    // line quantity is multiplied by its units-per-UoM
                                                    // factor.
                                                    double lineQty = line.Quantity * line.QuantityPerUom;
                                                    double lastOrFirstOrNewItemQty;
                                                    if (treeItemQty >= 0.0000005)
                                                    {
                                                        // Lines are consumed in order against the target. A
                                                        // line that fits is kept whole, the line that
                                                        // crosses the target is cut to the remainder, and
                                                        // later lines are emptied or removed. For example,
                                                        // with a target of 3 and lines of 2 and 2, the
                                                        // second line is cut to 1, releasing 1.
                                                        if (treeItemQty >= lineQty)
                                                        {
                                                            lastOrFirstOrNewItemQty = 0;
                                                            treeItemQty = FormattingHelper.RoundSAPDecimal(treeItemQty - lineQty, 6);
                                                        }
                                                        else
                                                        {
                                                            lastOrFirstOrNewItemQty = lineQty - treeItemQty;
                                                            // The cut quantity is converted back to the line's
                                                            // unit of measure, and the stock status is reset
                                                            // because it no longer matches the line.
                                                            line.Quantity = treeItemQty / line.QuantityPerUom;
                                                            line.FullStockStatus = TordeniaPickListProposalStockStatus.None;
                                                            treeItemQty = 0;
                                                        }
                                                    }
                                                    else if (needToAddEmptyRow)
                                                    {
                                                        lastOrFirstOrNewItemQty = lineQty;
                                                        line.Quantity = 0;
                                                        line.FullStockStatus = TordeniaPickListProposalStockStatus.None;
                                                    }
                                                    else
                                                    {
                                                        lastOrFirstOrNewItemQty = lineQty;
                                                        data.Proposal.Lines.RemoveAt(k);
                                                        // Stepping back keeps the loop on the line that
                                                        // shifted into the removed index.
                                                        k--;
                                                    }

                                                    // A released quantity is subtracted from the
                                                    // document's stock copy so later documents can claim
                                                    // it again.
                                                    if (SboQuantity.IsGreaterThanZero(lastOrFirstOrNewItemQty, null))
                                                    {
                                                        UsedFreeStock.Key key = UsedFreeStock.BuildUsedFreeStockKeyNew(line.ItemCode, line.ItemTransactionalInfoKey, line.QualityStatusCode, line.LogisticUnitIdentKey, "", "");
                                                        tmpUsedFreeStockForSalesOrders.Add(key, -lastOrFirstOrNewItemQty);
                                                    }

                                                    needToAddEmptyRow = false;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // An accepted document commits its stock usage and refreshes the proposal data
                    // for that document. A failed document has its lines removed from every
                    // proposal, full-pallet twins included.
                    if (salesDocInError)
                    {
                        usedFreeStockForSalesOrders = tmpUsedFreeStockForSalesOrders;
                        UpdateProposalData(listOfData, salesDocRef, pickListProposalSboProv);
                    }
                    else
                    {
                        foreach (TordeniaPickListProposal proposal in pickListProposals)
                        {
                            // Removing from the end keeps the indexes of lines still to be checked
                            // valid.
                            for (int k = proposal.Lines.Count - 1; k >= 0; k--)
                            {
                                if ((proposal.Lines[k].BaseType == salesDocRef.DocType) && (proposal.Lines[k].BaseEntry == salesDocRef.DocEntry))
                                {
                                    proposal.Lines.RemoveItemWithDispose(k);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // In line-list mode one copy tracks stock across all listed lines, with no
                // per-document rollback. The return value of AddProposalLine is ignored, and
                // failures are handled later through documentsInError.
                UsedFreeStock refUsedFreeStockForSalesOrders = new UsedFreeStock(usedFreeStockForSalesOrders);                
                foreach (DocumentLineRef docLineRef in docLineRefs)
                {
                    // Only groups that contain the referenced line are visited, and within them
                    // only the matching rows.
                    foreach (PickListProposalData data in listOfData.Where(n => n.SalesDocLines.Any(l => l.ObjectType == docLineRef.DocType && l.DocEntry == docLineRef.DocEntry && l.LineNum == docLineRef.LineNum)))
                    {
                        foreach (var salesRow in data.SalesDocLines.Where(n => n.ObjectType == docLineRef.DocType && n.DocEntry == docLineRef.DocEntry && n.LineNum == docLineRef.LineNum))
                        {
                            usedFreeStockForSalesOrders.ClearChanged();
                            AddProposalLine(data, salesRow, docLineRefs, treeOptions, itemsInfo,
                                            cardData, 
                                            tordeniaWarehouseCode, treeItems, pickListProposalSboProv, itemProv, LUIDProvider, doNotLockStockOnPicking,
                                            atLeastOnePlainItemAdded, atLeastOneSampleAdded, ref refUsedFreeStockForSalesOrders, ref documentsInError);
                        }
                    }
                }


                // Tree quantities are reworked for all proposals at once here, instead of per
                // document as in the other mode.
                ReworkSalesBOMItemsOnProposal(parameters, listOfData, SplitIntoMoreProposals, treeItems,
                                    ref refUsedFreeStockForSalesOrders);

                UpdateProposalData(listOfData, null, pickListProposalSboProv);
                // Lines of every document reported in error are removed only after all proposal
                // data has been updated.
                DeleteProposalLinesForSalesOrdersInError(pickListProposals, documentsInError);
            }
            // The split-pallet processing produces the collection that is actually saved, which
            // may differ from pickListProposals.
            Collection<TordeniaPickListProposal> proposalsFull = ProcessProposalsForSplitUpPallets(pickListProposals);

            TordeniaDictionary<int, int> splitData = new TordeniaDictionary<int, int>();
            foreach (TordeniaPickListProposal proposalFull in proposalsFull)
            {
                // Proposals left without lines, for example after error removal, are not saved and
                // add no entry to the result.
                if (proposalFull.Lines.Count > 0)
                {
                    result.Add(Convert.ToInt32(pickListProposalSboProv.AddBO(proposalFull)));
                    // Each saved proposal is mapped to its own entry, so the following update
                    // treats each proposal as its own split group.
                    splitData.Add(proposalFull.DocEntry.Value, proposalFull.DocEntry.Value);
                }
            }

            if (splitData.Count > 0)
            {
                Connection.CreateCommand(SboCommands.UpdatePickListProposalsSetShippingIDForSplit(splitData, false, Connection.DbTool)).ExecuteNonQuery();
            }
           

            // Called only on the normal path after saving, so the early empty-input return and any
            // exception skip it.
            ClearDisallowedLocations();

            return result;
        }
    }
}
