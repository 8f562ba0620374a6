/*
 * Builds pick list proposals from sorted sales document lines, saves them and returns the DocEntry
 * of each saved proposal. A first pass groups consecutive rows into PickListProposalData entries.
 * Each entry gets a header, and sometimes a full-pallet twin, whose object type, destination and
 * pick list type come from the row and a few lookups; the same pass collects per-document,
 * per-customer and tree-item data. A second pass calls AddProposalLine in one of two ways. Without
 * docLineRefs it works document by document, keeping a document's UsedFreeStock changes only when
 * all its lines get stock and otherwise removing that document's lines. With docLineRefs it runs
 * only for the listed lines, then DeleteProposalLinesForSalesOrdersInError removes lines of
 * documents reported in error. Finally ProcessProposalsForSplitUpPallets splits the headers, and
 * the non-empty results are added through the proposal provider and marked together for split
 * shipping.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.CalvaRex.BusinessObjects;
using Fensanix.Sbo.Logex.CalvaRex.Providers;
using static Fensanix.Sbo.Logex.Data.ViewObjects.TordeniaSalesDocLinesWithNotLockedQuantityDataView;

namespace Fensanix.Sbo.Logex.CalvaRex.Generators.PickListProposalGenerator
{
    public partial class PickListProposalHelperPL : SboProvider
    {
        /// <summary>
        /// Returns the DocEntry values of the saved proposals and reports failed documents through
        /// documentsInError. Rows must arrive sorted, because a new proposal starts whenever a row
        /// differs from the row just before it. When docLineRefs is null or empty, every document
        /// in the input is processed as a unit. Otherwise only the referenced lines are added, and
        /// failures are handled afterwards by DeleteProposalLinesForSalesOrdersInError.
        /// </summary>
        public Collection<int> GeneratePickListProposalNew(
            IDictionary<string, TordeniaParameterValue> parameters,
            List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow> listOfSalesOrderLinesSorted,
            string tordeniaWarehouseCode,
            string destinationLocation,
            bool newProposalForEachOrder,
            List<DocumentLineRef> docLineRefs,
            out Collection<DocumentRef> documentsInError)
        {
            // Both results are created before the empty-input check, so callers always get
            // non-null collections, even when no proposal is built.
            Collection<int> listOfDocEntry = new Collection<int>();
            documentsInError = new Collection<DocumentRef>();

            // With no rows, nothing is queried, nothing is saved and ClearDisallowedLocations is
            // not called.
            if (listOfSalesOrderLinesSorted.Count < 1)
            {
                return listOfDocEntry;
            }

            TordeniaItemAllConnectionsProvider itemAllConnectionProvider = new TordeniaItemAllConnectionsProvider(Connection);
            TordeniaLogisticUnitIDProvider logisticUnitProvider = new TordeniaLogisticUnitIDProvider(Connection);
            TordeniaPickListProposalProviderPL pickListProposalBOProvider = new TordeniaPickListProposalProviderPL(Connection);
            TordeniaOseDockProvider dockProvider = new TordeniaOseDockProvider(Connection);
            TordeniaOseWarehouseProvider oseWarehouseProvider = new TordeniaOseWarehouseProvider(Connection);
            TordeniaOseProductionLineProvider oseProductionLineProvider = new TordeniaOseProductionLineProvider(Connection);
            TordeniaGeneralProvider generalProvider = new TordeniaGeneralProvider(Connection);
            // Read with a default of true. When true, it turns off the partial-supply rework of
            // tree items further down.
            bool ignoreBinLocScanning = TordeniaParameterValueProvider.GetParameterValue(parameters, "PPGG-BSB", true);
            // Read once from the company record and then passed unchanged into every
            // AddProposalLine call.
            var doNotLockStockOnPicking = new TordeniaOseCompanyProvider(Connection).GetCompanyInfo().DoNotLockStockOnPicking;
            TordeniaParameterValue parameterPickListType;
            // If "PickListType" is missing, parameterPickListType stays null, and the
            // null-conditional call leaves pickListTypeByParam null. That counts as "no type
            // forced by parameter" in the checks below.
            parameters.TryGetValue("PickListType", out parameterPickListType);
            string pickListTypeByParam = parameterPickListType?.ParameterValue.Trim();

            // Holds every header that is built, including full-pallet twins. Line removals and the
            // pallet split work on this list, not on proposalDataList.
            CollectionWithDispose<TordeniaPickListProposalPL> proposalList = new CollectionWithDispose<TordeniaPickListProposalPL>();
            // Starts empty and is replaced by the provider's dictionary for all distinct item
            // codes in the input.
            TordeniaDictionary<string, TordeniaItemInfo> cachedItemInfo = new TordeniaDictionary<string, TordeniaItemInfo>();
            // Keeps document references in the order they are first seen, so documents are
            // processed in input order. salesDocumentReferenceExists is only used to detect
            // duplicates.
            List<DocumentRef> listOfUniqueSalesDocumentReference = new List<DocumentRef>();
            TordeniaDictionary<DocumentRef, bool> salesDocumentReferenceExists = new TordeniaDictionary<DocumentRef, bool>();
            // For each card code, the distinct item codes that appear on that customer's rows.
            // Passed to AddProposalLine.
            TordeniaDictionary<string, CardData> cardDataByCardCode = new TordeniaDictionary<string, CardData>();
            // For each tree root line (DocumentLineRef with TreeRootLineNum), the tree item
            // quantities of its component lines, keyed and sorted by LineNum.
            TordeniaDictionary<DocumentLineRef, SortedList<int, TreeItemQuantity>> treeQuantityByDocumentLineRef = new TordeniaDictionary<DocumentLineRef, SortedList<int, TreeItemQuantity>>();

            List<PickListProposalData> proposalDataList = new List<PickListProposalData>();
            // The entry currently being filled. The first row always starts a header because
            // dataRowPrevious is null then, so this is set before the first use below.
            PickListProposalData proposalData = null;
            TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow dataRowPrevious = null;
            // These flags cover the whole input, not one proposal: both can be true when sales and
            // sample orders are mixed.
            bool isSalesOrder = false;
            bool isSampleOrder = false;

            // get all Item Codes and all stock for these Item Codes from the cache
            Collection<string> uniqueItemCodes = new Collection<string>();
            // Collects each item code once so the item info is fetched in one call.
            // Collection.Contains is a linear search.
            foreach (TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow dataRow in listOfSalesOrderLinesSorted)
            {
                string itemCode = dataRow.ItemCode;
                if (!uniqueItemCodes.Contains(itemCode))
                {
                    uniqueItemCodes.Add(itemCode);
                }
            }
            if (uniqueItemCodes.Count > 0)
            {
                cachedItemInfo = itemAllConnectionProvider.GetCachedItemInfoInDictionary(uniqueItemCodes);
            }

            // Overwritten by each new header. After the grouping loop it holds the object type of
            // the last header created, and that value filters lines for every document in the
            // per-document pass.
            TordeniaPickObjectType pickObjType = TordeniaPickObjectType.NotDefined;

            // The SBO warehouse that matches tordeniaWarehouseCode. Used below to skip lines from
            // other warehouses when the pick object type is Production.
            string sboWhsCodeForTordeniaWhsCode = oseWarehouseProvider.GetSboWarehouseCodeForTordeniaWarehouse(tordeniaWarehouseCode);

            foreach (TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow dataRow in listOfSalesOrderLinesSorted)
            {
                // A new header starts when any grouping key changes from the previous row:
                // customer, ship-to address, automatic shipping, customer collect, item pick types
                // or SBO warehouse. The document also counts when newProposalForEachOrder is set.
                // A pick list type change only counts when no type is forced by parameter, both
                // the row-level and the business-partner types differ, and some row-level type is
                // set or both partner types are empty. Equal keys separated by other rows still
                // get separate headers.
                if (dataRowPrevious == null ||
                    dataRowPrevious.CardCode != dataRow.CardCode ||
                    dataRowPrevious.ShipToAddress != dataRow.ShipToAddress ||
                    dataRowPrevious.AutomaticShipping != dataRow.AutomaticShipping ||
                    (dataRowPrevious.DocEntry != dataRow.DocEntry && newProposalForEachOrder) ||
                    dataRowPrevious.IsCustomerCollect != dataRow.IsCustomerCollect ||
                    ((dataRowPrevious.PickListType != dataRow.PickListType
                      && dataRowPrevious.PickListTypeOnBusinessPartner != dataRow.PickListTypeOnBusinessPartner
                     )
                     && (string.IsNullOrEmpty(pickListTypeByParam))
                     && (!string.IsNullOrEmpty(dataRow.PickListType)
                         || !string.IsNullOrEmpty(dataRowPrevious.PickListType)
                         || (string.IsNullOrEmpty(dataRow.PickListTypeOnBusinessPartner)
                             && string.IsNullOrEmpty(dataRowPrevious.PickListTypeOnBusinessPartner))))
                    || dataRowPrevious.ItemPickType != dataRow.ItemPickType
                    || dataRowPrevious.ItemPickType2 != dataRow.ItemPickType2
                    || dataRowPrevious.SboWhsCode != dataRow.SboWhsCode)
                {
                    // Customer, ship-to, customer-collect flag ("Y" means true) and destination
                    // storage location come from the first row of the group.
                    TordeniaPickListProposalPL proposalHeader = pickListProposalBOProvider.GetNewBO();
                    proposalHeader.CardCode = dataRow.CardCode;
                    proposalHeader.CardName = dataRow.CardName;
                    proposalHeader.ShipToCode = dataRow.ShipToCode;
                    proposalHeader.ShipToAddress = dataRow.ShipToAddress;
                    proposalHeader.IsCustomerCollect = "Y" == dataRow.IsCustomerCollect;
                    proposalHeader.DestinationStorageLocation = destinationLocation;

                    // pick list object type
                    switch (dataRow.ObjectType)
                    {
                        // If the transfer request is linked to a production order, it becomes a
                        // production transfer and may target the production line's input location.
                        // Otherwise it is a warehouse transfer whose target location comes from
                        // the request lines or the warehouse's first unloading dock.
                        case "1250000001":// Inventory Transfer Request
                            {
                                // is it from production?
                                int? productionOrderDocEntry = null;
                                // The query reads U_TORDENIA_PRDE for this request. When it
                                // returns no row, productionOrderDocEntry stays null.
                                var queryGetProductionOrderDocEntry = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetProductionOrderDocEntryForInventoryTransferRequest(dataRow.DocEntry, Connection.DbTool);
                                using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, queryGetProductionOrderDocEntry, Connection))
                                {
                                    if (!recordset.EoF)
                                    {
                                        productionOrderDocEntry = recordset.GetTypedValue<int?>("U_TORDENIA_PRDE");
                                    }
                                }

                                if (productionOrderDocEntry != null)
                                {
                                    proposalHeader.PickObjType = TordeniaPickObjectType.WhsTransferProd;
                                    // The move-to warehouse is the Tordenia warehouse mapped from
                                    // the row's SBO warehouse.
                                    proposalHeader.MoveToWarehouse = oseWarehouseProvider.GetTordeniaWarehouseCodeForSboWarehouse(dataRow.SboWhsCode, true);
                                    // Changes the local variable for all rows that follow. From
                                    // here on, every later header gets pick list type "PRD", pick
                                    // list type changes no longer start new headers, and no
                                    // full-pallet split happens.
                                    pickListTypeByParam = "PRD";
                                    var queryGetProductionLineCode = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetProductionLineCodeForProductionOrderDocEntry(productionOrderDocEntry.Value, Connection.DbTool);
                                    using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, queryGetProductionLineCode, Connection))
                                    {
                                        if (!recordset.EoF)
                                        {
                                            var productionLineCode = recordset.GetTypedValue<string>("U_TORDENIA_PLCD");
                                            // MoveToLocationCode is set only when the production
                                            // line exists and has an input location. Otherwise it
                                            // stays as GetNewBO left it.
                                            var productionLine = oseProductionLineProvider.GetBO(productionLineCode);
                                            if (productionLine != null
                                                && !string.IsNullOrEmpty(productionLine.InputLocationCode))
                                            {
                                                proposalHeader.MoveToLocationCode = productionLine.InputLocationCode;
                                            }
                                        }

                                        // This break leaves the switch, so the warehouse-transfer
                                        // assignments below are skipped. It runs whenever a
                                        // production order was found, even if no production line
                                        // code row came back.
                                        break;
                                    }
                                }

                                // if not, it should be between warehouses (or it is the Trailer type)
                                proposalHeader.PickObjType = TordeniaPickObjectType.WhsTransfer;
                                // Reached only when the request has no production order.
                                proposalHeader.MoveToWarehouse = oseWarehouseProvider.GetTordeniaWarehouseCodeForSboWarehouse(dataRow.SboWhsCode, true);

                                //Gets first destination location based on item amount
                                string destinationLocationCode = null;
                                // The query takes the request and the target warehouse. The first
                                // row's U_TORDENIA_LOCO becomes the target location.
                                var queryGetFirstDestinationLocation = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetFirstDestinationLocationForInventoryTransferRequest(dataRow.DocEntry, proposalHeader.MoveToWarehouse, Connection.DbTool);
                                using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, queryGetFirstDestinationLocation, Connection))
                                {
                                    if (!recordset.EoF)
                                    {
                                        destinationLocationCode = recordset.GetTypedValue<string>("U_TORDENIA_LOCO");
                                    }
                                }

                                // An empty or missing location from the query falls back to the
                                // first unloading dock of the move-to warehouse.
                                proposalHeader.MoveToLocationCode = !string.IsNullOrEmpty(destinationLocationCode)
                                    ? destinationLocationCode
                                    : dockProvider.GetFirstUnloadingDockOfWarehouse(proposalHeader.MoveToWarehouse);

                            }
                            break;

                        case "202":// Production orders
                            proposalHeader.PickObjType = TordeniaPickObjectType.Production;
                            break;

                        // Handled the same way as object type "202".
                        case "2147483000":
                            proposalHeader.PickObjType = TordeniaPickObjectType.Production;
                            break;

                        // Any other object type, including ordinary sales documents, leaves the
                        // pick object type undefined.
                        default:
                            proposalHeader.PickObjType = TordeniaPickObjectType.NotDefined;
                            break;
                    }

                    // Kept for the per-document pass, which compares it with
                    // TordeniaPickObjectType.Production.
                    pickObjType = proposalHeader.PickObjType;

                    // The first non-empty value wins: the forced parameter (or "PRD" set above),
                    // then the row's type, then the business partner's type, then "S". For
                    // example, with no parameter, an empty row type and a partner type of "F", the
                    // header gets "F".
                    if (!string.IsNullOrEmpty(pickListTypeByParam))
                    {
                        proposalHeader.PickListType = pickListTypeByParam;
                    }
                    else if (!string.IsNullOrEmpty(dataRow.PickListType))
                    {
                        proposalHeader.PickListType = dataRow.PickListType;
                    }
                    else if (!string.IsNullOrEmpty(dataRow.PickListTypeOnBusinessPartner))
                    {
                        proposalHeader.PickListType = dataRow.PickListTypeOnBusinessPartner;
                    }
                    else
                    {
                        proposalHeader.PickListType = "S";
                    }
                    proposalHeader.DueDate = DateTime.MaxValue;

                    // Each header gets its own data entry. The rows, partial-supply flags and an
                    // optional full-pallet twin are attached to it.
                    proposalData = new PickListProposalData();
                    proposalData.Proposal = proposalHeader;
                    proposalDataList.Add(proposalData);

                    proposalList.Add(proposalHeader);

                    // A split into two headers happens only when no type is forced and the type's
                    // configured full-pallet and item-pick pick list types differ. When they are
                    // equal, one header serves both.
                    PickListTypeInfo pickListTypeInfo = generalProvider.GetPickListTypeInfo(proposalHeader.PickListType);
                    if (string.IsNullOrEmpty(pickListTypeByParam) &&
                        pickListTypeInfo.SplitPickListFullPalletPickListType != pickListTypeInfo.SplitPickListItemPickPickListType)
                    {
                        //the configured pick list type leads to pick both full and not-full pallets, need to split them into 2 proposals

                        proposalHeader.PickListType = pickListTypeInfo.SplitPickListItemPickPickListType;

                        // The twin is cloned from the already-typed header, so it shares the pick
                        // object type. Customer, ship-to and destination fields are then set again
                        // explicitly, and it gets the full-pallet pick list type.
                        TordeniaPickListProposalPL proposalHeaderFullPallet = pickListProposalBOProvider.GetNewBO();
                        proposalHeaderFullPallet.CloneDetailsFrom(proposalHeader);
                        proposalHeaderFullPallet.CardCode = dataRow.CardCode;
                        proposalHeaderFullPallet.CardName = dataRow.CardName;
                        proposalHeaderFullPallet.ShipToCode = dataRow.ShipToCode;
                        proposalHeaderFullPallet.ShipToAddress = dataRow.ShipToAddress;
                        proposalHeaderFullPallet.IsCustomerCollect = "Y" == dataRow.IsCustomerCollect;
                        proposalHeaderFullPallet.DestinationStorageLocation = destinationLocation;

                        proposalHeaderFullPallet.PickListType = pickListTypeInfo.SplitPickListFullPalletPickListType;
                        proposalHeaderFullPallet.DueDate = DateTime.MaxValue;

                        // The twin is linked to the same data entry and also added to
                        // proposalList, so it is split and saved like any other header.
                        proposalData.ProposalFullPallet = proposalHeaderFullPallet;

                        proposalList.Add(proposalHeaderFullPallet);
                    }
                }

                // Every row, whether or not it started a header, belongs to the most recently
                // created entry.
                proposalData.SalesDocLines.Add(dataRow);
                DocumentRef documentRef = new DocumentRef(dataRow.ObjectType, dataRow.DocEntry);
                if (!salesDocumentReferenceExists.ContainsKey(documentRef))
                {
                    salesDocumentReferenceExists.Add(documentRef, false);
                    listOfUniqueSalesDocumentReference.Add(documentRef);
                }
                // Within one entry, the first row of a document decides that document's
                // PartialSupplyOnHeader value. Later rows of the same document do not overwrite
                // it.
                if (!proposalData.ListOfPartialSupplyOnHeaderByDocumentRef.ContainsKey(documentRef))
                {
                    proposalData.ListOfPartialSupplyOnHeaderByDocumentRef.Add(documentRef, dataRow.PartialSupplyOnHeader);
                }

                CardData cardData;
                if (!cardDataByCardCode.TryGetValue(dataRow.CardCode, out cardData))
                {
                    cardData = new CardData();
                    cardDataByCardCode.Add(dataRow.CardCode, cardData);
                }
                if (!cardData.ItemCodes.Contains(dataRow.ItemCode))
                {
                    cardData.ItemCodes.Add(dataRow.ItemCode);
                }
                // Only rows with TreeType "I" are recorded, under their tree root line. A repeated
                // LineNum under the same root overwrites the earlier quantity because the indexer
                // is used.
                if (dataRow.TreeType == "I")
                {
                    DocumentLineRef treeRootLineRef = new DocumentLineRef(dataRow.ObjectType, dataRow.DocEntry, dataRow.TreeRootLineNum);
                    SortedList<int, TreeItemQuantity> lineNumWithTreeItemQuantity;
                    if (!treeQuantityByDocumentLineRef.TryGetValue(treeRootLineRef, out lineNumWithTreeItemQuantity))
                    {
                        lineNumWithTreeItemQuantity = new SortedList<int, TreeItemQuantity>();
                        treeQuantityByDocumentLineRef.Add(treeRootLineRef, lineNumWithTreeItemQuantity);
                    }
                    lineNumWithTreeItemQuantity[dataRow.LineNum] = new TreeItemQuantity(dataRow.TreeItemQuantity);
                }
                if (dataRow.IsSampleOrder)
                {
                    isSampleOrder = true;
                }
                else
                {
                    isSalesOrder = true;
                }

                dataRowPrevious = dataRow;
            }

            // Settings shared by every AddProposalLine call. Each parameter has its default, and
            // order-by strings that cannot be converted fall back to FEFO_PickLocation and
            // Default.
            AddProposalLineUsingFreeStockData addProposalData = new AddProposalLineUsingFreeStockData();
            addProposalData.Parameters = parameters;
            addProposalData.CalculateStockStatus = TordeniaParameterValueProvider.GetParameterValue(parameters, "PPG-CSST", true);
            addProposalData.AddEmptyRows = TordeniaParameterValueProvider.GetParameterValue(parameters, "PPGG-ER", false);
            addProposalData.AddEmptyRowsWhenQtyIsZero = TordeniaParameterValueProvider.GetParameterValue(parameters, "PPGG-ERZ", false);
            string orderBy = TordeniaParameterValueProvider.GetParameterValue(parameters, "PST-ORDB", "FEFO_PickLocation");
            addProposalData.OrderBy = TordeniaFreeStockOrderByConvertor.GetFreeStockOrderByParam(orderBy, FreeStockOrderBy.FEFO_PickLocation);
            string serialNumberOrderBy = TordeniaParameterValueProvider.GetParameterValue(parameters, "PST-SNOR", "DEFAULT");
            addProposalData.SerialNumberOrderBy = TordeniaFreeStockSerialNumberOrderByConvertor.GetFreeStockOrderByParam(serialNumberOrderBy, FreeStockSerialNumberOrderBy.Default);

            // The stock usage that has been accepted so far. In the per-document pass it is
            // replaced only when a whole document succeeds.
            PickListProposalHelperPL.UsedFreeStock usedFreeStockOriginal = new PickListProposalHelperPL.UsedFreeStock();
            if (docLineRefs == null || docLineRefs.Count == 0)
            {
                //at once (otherwise, when there is no stock on a doc line, the other lines do not get processed)
                foreach (DocumentRef salesDocumentReference in listOfUniqueSalesDocumentReference)
                {
                    // Reset before each document. Only AddProposalLine calls for this document,
                    // which receive addProposalData, can turn it on and so enable the
                    // partial-supply rework below.
                    addProposalData.AllowPartialSupplyOnHeader = false;
                    // Built from the accepted usage. It is adopted only if all lines of this
                    // document get stock. Otherwise it is dropped, so the document's reservations
                    // do not reduce stock for later documents.
                    PickListProposalHelperPL.UsedFreeStock usedFreeStockNew = new PickListProposalHelperPL.UsedFreeStock(usedFreeStockOriginal);
                    bool wasAllStockAvailableForAllLinesOfThisDocument = true;
                    foreach (PickListProposalData proposalDataItem in proposalDataList)
                    {
                        foreach (TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow finalLoopData in proposalDataItem.SalesDocLines)
                        {
                            // Only rows of the current document are added, across all proposal
                            // entries, because one document's rows can fall into several groups.
                            if (finalLoopData.ObjectType == salesDocumentReference.DocType &&
                                finalLoopData.DocEntry == salesDocumentReference.DocEntry)
                            {
                                //do not take into considaration that warehouses do not match when creating Inventory transfer request picking List proposal
                                if (pickObjType != TordeniaPickObjectType.Production ||
                                    String.CompareOrdinal(finalLoopData.SboWhsCode, sboWhsCodeForTordeniaWhsCode) == 0)
                                {
                                    // Called on the accepted usage before every line is added,
                                    // while the line itself writes into usedFreeStockNew.
                                    usedFreeStockOriginal.ClearChanged();
                                    // The first line without enough stock marks the document as
                                    // failed and stops the inner loop. The check after the loop
                                    // also stops the outer loop.
                                    if (!AddProposalLine(proposalDataItem, finalLoopData, docLineRefs, addProposalData, cachedItemInfo, cardDataByCardCode, tordeniaWarehouseCode, treeQuantityByDocumentLineRef, pickListProposalBOProvider, itemAllConnectionProvider, logisticUnitProvider, doNotLockStockOnPicking, isSalesOrder, isSampleOrder, ref usedFreeStockNew, ref documentsInError))
                                    {
                                        wasAllStockAvailableForAllLinesOfThisDocument = false;
                                        break;
                                    }
                                }
                            }
                        }
                        if (!wasAllStockAvailableForAllLinesOfThisDocument)
                        {
                            break;
                        }
                    }
                    if (wasAllStockAvailableForAllLinesOfThisDocument &&
                        addProposalData.AllowPartialSupplyOnHeader &&
                        !ignoreBinLocScanning)
                    {
                        //when the system cannot supply all lines completely (with all their tree items), check if it is not possible to supply at least a part of the lines (if the header is a sales doc and it requires partial supply on header)

                        // find items that have the same units and merge them together
                        foreach (KeyValuePair<DocumentLineRef, SortedList<int, TreeItemQuantity>> kvp in treeQuantityByDocumentLineRef)
                        {
                            // Looks only at tree roots that belong to the current document.
                            if (kvp.Key.Matches(salesDocumentReference))
                            {
                                List<int> idxRefQtys = new List<int>(kvp.Value.Count);
                                for (int j = 0; j < kvp.Value.Count; j++)
                                {
                                    // Reference quantities are scaled to integers at six decimals
                                    // so a greatest common divisor can be taken. For example, 0.5
                                    // and 1.5 become 500000 and 1500000, with a divisor of 500000.
                                    idxRefQtys.Add((int)FormattingHelper.RoundSAPDecimal(kvp.Value.Values[j].ReferenceQty * Math.Pow(10, 6), 0));
                                }
                                int mgcd = TordeniaMath.GetGreatestCommonDivisor(idxRefQtys);
                                double minCount = double.MaxValue;
                                double maxCount = double.MinValue;

                                for (int j = 0; j < kvp.Value.Count; j++)
                                {
                                    // Divides each reference quantity by the divisor to get the
                                    // smallest whole ratio. For example, 0.5 and 1.5 become 1 and
                                    // 3, and 2 and 3 stay 2 and 3.
                                    kvp.Value.Values[j].ReferenceQty = FormattingHelper.RoundSAPDecimal((kvp.Value.Values[j].ReferenceQty * Math.Pow(10, 6)) / mgcd, 6);

                                    // cnt is the number of complete sets this component's reserved
                                    // quantity covers. For example, a reserved 6 against a
                                    // reference of 3 gives 2.
                                    double cnt = Math.Floor(kvp.Value.Values[j].ReservedQty / kvp.Value.Values[j].ReferenceQty);
                                    if (cnt < minCount)
                                    {
                                        minCount = cnt;
                                    }
                                    if (cnt > maxCount)
                                    {
                                        maxCount = cnt;
                                    }
                                }

                                // Different counts mean some components are reserved for more
                                // complete sets than others. Every component is then cut back to
                                // the smallest count, minCount.
                                if (FormattingHelper.RoundSAPDecimal(minCount, 0) != FormattingHelper.RoundSAPDecimal(maxCount, 0))
                                {
                                    // Same parameter and default as addProposalData.AddEmptyRows.
                                    bool addEmptyProposal = TordeniaParameterValueProvider.GetParameterValue(parameters, "PPGG-ER", false);

                                    // remove the planned lines so that only lesser number of parents are planned
                                    for (int j = 0; j < kvp.Value.Count; j++)
                                    {
                                        // removeQty starts as the quantity that minCount sets need
                                        // and is used up line by line. For example, reference 2
                                        // with minCount 2 gives 4.
                                        double removeQty = FormattingHelper.RoundSAPDecimal(kvp.Value.Values[j].ReferenceQty * minCount, 6);
                                        // Components whose reserved quantity does not exceed the
                                        // minCount need (within half a unit of the sixth decimal)
                                        // are left alone.
                                        if (kvp.Value.Values[j].ReservedQty - removeQty >= 0.0000005)
                                        {
                                            // This is true only until the first matching line of
                                            // this component has been handled. So a zero-quantity
                                            // row is kept only when removeQty is already zero at
                                            // that first line, for example when minCount is 0;
                                            // later extra lines are removed.
                                            bool addedEmptyProposal = addEmptyProposal;
                                            foreach (PickListProposalData pld in proposalDataList)
                                            {
                                                for (int m = 0; m < pld.Proposal.Lines.Count; m++)
                                                {
                                                    TordeniaPickListProposalLinePL tordeniaPickListProposalLinePl = pld.Proposal.Lines[m];
                                                    // Only proposal lines of the current document and of
                                                    // this component's line number are adjusted.
                                                    if (!salesDocumentReference.Matches(
                                                            tordeniaPickListProposalLinePl.BaseType,
                                                            tordeniaPickListProposalLinePl.BaseEntry))
                                                    {
                                                        continue;
                                                    }

                                                    if (tordeniaPickListProposalLinePl.BaseLine != kvp.Value.Keys[j])
                                                    {
                                                        continue;
                                                    }

                                                    // Converts the line to base units so it can be
                                                    // compared with removeQty.
                                                    double tordeniaPLProposalLineQuantityAsBase =
                                                        tordeniaPickListProposalLinePl.Quantity *
                                                        tordeniaPickListProposalLinePl.QuantityPerUom;
                                                    double qtyAvail;
                                                    if (removeQty >= 0.0000005)
                                                    {
                                                        // A line that fits completely within removeQty is
                                                        // kept whole, and removeQty shrinks by it. Example:
                                                        // removeQty 4 and a line of 3 gives 1 left.
                                                        if (removeQty >= tordeniaPLProposalLineQuantityAsBase)
                                                        {
                                                            qtyAvail = 0.0;
                                                            removeQty =
                                                                FormattingHelper.RoundSAPDecimal(
                                                                    removeQty - tordeniaPLProposalLineQuantityAsBase,
                                                                    6);
                                                        }
                                                        else
                                                        {
                                                            // A line larger than removeQty is cut to removeQty,
                                                            // and the rest is released. Example: removeQty 4 and
                                                            // a line of 6 keeps 4, releases 2 and marks the line
                                                            // Partially.
                                                            qtyAvail = tordeniaPLProposalLineQuantityAsBase - removeQty;
                                                            tordeniaPickListProposalLinePl.Quantity = removeQty/
                                                                                                 tordeniaPickListProposalLinePl
                                                                                                     .QuantityPerUom;
                                                            tordeniaPickListProposalLinePl.FullStockStatus =
                                                                TordeniaPickListProposalStockStatus.Partially;
                                                            removeQty = 0.0;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (addedEmptyProposal)
                                                        {
                                                            qtyAvail = tordeniaPLProposalLineQuantityAsBase;
                                                            tordeniaPickListProposalLinePl.Quantity = 0.0;
                                                            tordeniaPickListProposalLinePl.FullStockStatus =
                                                                TordeniaPickListProposalStockStatus.Partially;
                                                        }
                                                        else
                                                        {
                                                            qtyAvail = tordeniaPLProposalLineQuantityAsBase;
                                                            // Stepping m back after RemoveAt makes the loop look
                                                            // at the line that moved into this index.
                                                            pld.Proposal.Lines.RemoveAt(m);
                                                            m--;
                                                        }
                                                    }

                                                    // The released base quantity is recorded as negative
                                                    // usage under the line's item, transactional info,
                                                    // quality status and logistic unit key, so the stock
                                                    // can be used by later documents.
                                                    if (SboQuantity.IsGreaterThanZero(qtyAvail, null))
                                                    {
                                                        PickListProposalHelperPL.UsedFreeStock.Key key= PickListProposalHelperPL.UsedFreeStock.BuildUsedFreeStockKeyNew(tordeniaPickListProposalLinePl.ItemCode, tordeniaPickListProposalLinePl.ItemTransactionalInfoKey, tordeniaPickListProposalLinePl.QualityStatusCode, tordeniaPickListProposalLinePl.LogisticUnitIdentKey, "");
                                                        usedFreeStockNew.Add(key, -qtyAvail);
                                                    }

                                                    addedEmptyProposal = false;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (wasAllStockAvailableForAllLinesOfThisDocument)
                    {
                        // The document succeeded, so its stock usage, including any releases from
                        // the rework, becomes the accepted usage for the next documents.
                        usedFreeStockOriginal = usedFreeStockNew;

                        // we could add correct items and stock status, so proposal must be updated
                        UpdateProposalData(proposalDataList, salesDocumentReference, pickListProposalBOProvider);
                    }
                    else
                    {
                        // The document failed. All its lines are removed from every header, going
                        // backwards so removals do not shift unvisited indices. usedFreeStockNew
                        // is dropped with its reservations.
                        foreach (TordeniaPickListProposalPL tordeniaPickListProposalPl in (Collection<TordeniaPickListProposalPL>)proposalList)
                        {
                            for (int i = tordeniaPickListProposalPl.Lines.Count - 1; i >= 0; i--)
                            {
                                if (tordeniaPickListProposalPl.Lines[i].BaseType == salesDocumentReference.DocType && tordeniaPickListProposalPl.Lines[i].BaseEntry == salesDocumentReference.DocEntry)
                                {
                                    tordeniaPickListProposalPl.Lines.RemoveItemWithDispose(i);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // In explicit mode a single UsedFreeStock gathers all usage, and no document's
                // changes are undone.
                PickListProposalHelperPL.UsedFreeStock usedFreeStock = new PickListProposalHelperPL.UsedFreeStock(usedFreeStockOriginal);
                foreach (DocumentLineRef docLineRef in docLineRefs)
                {
                    // Only entries that hold rows of the referenced document are searched, and
                    // only the row with the referenced line number is added.
                    foreach (PickListProposalData proposalDataItem in proposalDataList.Where(p => p.SalesDocLines.Any(l => l.ObjectType == docLineRef.DocType && l.DocEntry == docLineRef.DocEntry)))
                    {
                        foreach (TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow finalLoopData in proposalDataItem.SalesDocLines.Where(line => line.ObjectType == docLineRef.DocType && line.DocEntry == docLineRef.DocEntry && line.LineNum == docLineRef.LineNum))
                        {
                            usedFreeStockOriginal.ClearChanged();
                            // The result is ignored here. Failed documents come back through
                            // documentsInError and are removed after the rework and update steps.
                            AddProposalLine(proposalDataItem, finalLoopData, docLineRefs, addProposalData, cachedItemInfo, cardDataByCardCode, tordeniaWarehouseCode, treeQuantityByDocumentLineRef, pickListProposalBOProvider, itemAllConnectionProvider, logisticUnitProvider, doNotLockStockOnPicking, isSalesOrder, isSampleOrder, ref usedFreeStock, ref documentsInError);
                        }

                    }
                }
                // Called with the same tree quantities and ignoreBinLocScanning flag that control
                // the inline rework in the per-document pass.
                ReworkSalesBOMItemsOnProposal(parameters, proposalDataList, ignoreBinLocScanning, treeQuantityByDocumentLineRef, ref usedFreeStock);
                // Passes null instead of one document reference, unlike the per-document pass.
                UpdateProposalData(proposalDataList, null, pickListProposalBOProvider);

                // Removes lines of every document that AddProposalLine reported in error, after
                // the update step.
                DeleteProposalLinesForSalesOrdersInError(proposalList, documentsInError);
            }

            //process proposals - split pallets where needed
            CollectionWithDispose<TordeniaPickListProposalPL> splitCollection = ProcessProposalsForSplitUpPallets(proposalList);
            
            //save proposals to DB
            TordeniaDictionary<int, int> proposalDocEntriesByProposalForSplitDocEntry = new TordeniaDictionary<int, int>();
            foreach (TordeniaPickListProposalPL proposal in splitCollection)
            {
                // Headers left without lines, for example after a failed document's lines were
                // removed, are not saved.
                if (proposal.Lines.Count > 0)
                {
                    // AddBO's result is converted to int and returned to the caller. The same
                    // proposal's DocEntry is then read as the dictionary key and value.
                    listOfDocEntry.Add(Convert.ToInt32(pickListProposalBOProvider.AddBO(proposal)));
                    // Each saved DocEntry maps to itself. A repeated DocEntry would make Add
                    // throw.
                    proposalDocEntriesByProposalForSplitDocEntry.Add((int)proposal.DocEntry, (int)proposal.DocEntry);
                }
            }

            if (proposalDocEntriesByProposalForSplitDocEntry.Count > 0)
            {
                // One command updates the shipping ID for all saved proposals. It runs only when
                // at least one proposal was saved.
                Connection.CreateCommand(SboCommands.UpdatePickListProposalsSetShippingIDForSplit(proposalDocEntriesByProposalForSplitDocEntry, false, Connection.DbTool)).ExecuteNonQuery();
            }

            // Runs once after saving, on both processing paths, but not on the early empty-input
            // return.
            ClearDisallowedLocations();

            return listOfDocEntry;
        }

        /// <summary>
        /// Removes from every proposal all lines whose base document appears in
        /// salesDocumentsInError. The loop runs backwards, so disposing a line does not shift the
        /// lines still to be visited.
        /// </summary>
        private static void DeleteProposalLinesForSalesOrdersInError(CollectionWithDispose<TordeniaPickListProposalPL> proposalList, Collection<DocumentRef> salesDocumentsInError)
        {
            foreach (TordeniaPickListProposalPL tordeniaPickListProposalPl in (Collection<TordeniaPickListProposalPL>)proposalList)
            {
                for (int i = tordeniaPickListProposalPl.Lines.Count - 1; i >= 0; i--)
                {
                    var baseType = tordeniaPickListProposalPl.Lines[i].BaseType;
                    var baseEntry = tordeniaPickListProposalPl.Lines[i].BaseEntry;
                    // A null BaseEntry becomes -1, so such a line matches only an error entry with
                    // DocEntry -1. The match depends on DocumentRef equality in Contains.
                    DocumentRef documentRef = new DocumentRef(baseType, baseEntry ?? -1);
                    if (salesDocumentsInError.Contains(documentRef))
                    {
                        tordeniaPickListProposalPl.Lines.RemoveItemWithDispose(i);
                    }
                }
            }
        }
    }
}
