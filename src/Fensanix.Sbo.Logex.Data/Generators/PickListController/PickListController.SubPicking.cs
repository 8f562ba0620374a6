/*
 * Handles the sub-picking steps of pick list processing: it posts stock moves against pick list
 * lines, sets quantities and status on lines that move no stock, works out free stock, and gathers
 * location lists. Values flow from PickingItemInfo records into GetFreeStockParams queries or into
 * move lines. A move may also carry a line for the logistic carrier found on the source logistic
 * unit. Instance methods build their providers on the shared Connection and log through s_log. The
 * static GetDisallowedLocations takes its connection as an argument instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.PickListController
{
    public partial class PickListController : SboProvider, IPickListController
    {
        /// <summary>
        /// Gets free stock for item tied to picking item info (WMS processing)
        /// </summary>
        /// <param name="pickingItemInfo"></param>
        /// <returns></returns>
        private double GetFreeStockForAlternatePicking(PickingItemInfo pickingItemInfo)
        {
            // Builds a detail-level free stock query for one item, quality status and customer.
            // IsPickLocation is left null here, whereas GetFreeQuantityForPickingMoreThanNeeded
            // sets it to true unless full logistic units may be picked from bulk.
            GetFreeStockParams getFreeStockParams = new GetFreeStockParams
            {
                GroupingLevel = InventoryGroupingLevel.Detail,
                ItemCode = pickingItemInfo.ItemCode,
                QualityStatusCodes = { pickingItemInfo.QualityStatusCode },
                IsPickLocation = null,
                CardCode = pickingItemInfo.CustomerCode
            };

            // The warehouse is resolved from the item's destination storage location, and its code
            // then scopes the stock query.
            TordeniaOseProvider tordeniaOseProvider = new TordeniaOseProvider(Connection);
            TordeniaOseWarehouseInfo tordeniaWarehouse = tordeniaOseProvider.GetTordeniaWarehouseInfo(pickingItemInfo.DestinationStorLocCode);

            getFreeStockParams.TordeniaWarehouseCode = tordeniaWarehouse.TordeniaWarehouseCode;
            // Expired stock is excluded, judged against the pick list due date with the item's
            // shelf life added (AddShelfLifeToDateToGetExpiredStock).
            getFreeStockParams.GetExpiredStock = false;
            getFreeStockParams.DateToGetExpiredStock = pickingItemInfo.PickListDueDate;
            getFreeStockParams.AddShelfLifeToDateToGetExpiredStock = true;
            getFreeStockParams.OrderBy = FreeStockOrderBy.FEFO_PickLocation;
            // Narrows the query to the exact batch key, storage location and logistic unit.
            // ForceSpecificLogisticUnitIdentificationKey makes the query keep to that logistic
            // unit key.
            getFreeStockParams.ItemTransactionalInfoKey = pickingItemInfo.ItemTransactionalInfoKey;
            getFreeStockParams.StorageLocationCode = pickingItemInfo.LocationCode;
            getFreeStockParams.LogisticUnitIdentificationKey = pickingItemInfo.LogisticUnitIdentKey;
            getFreeStockParams.ForceSpecificLogisticUnitIdentificationKey = true;
            // Names this pick list line, by document type, entry and line number, as the document
            // the free stock calculation ignores.
            getFreeStockParams.IgnoreDocEntry = pickingItemInfo.PickListDocEntry;
            getFreeStockParams.IgnoreDocType = SboDocumentIdentifiers.TORDENIA_PLHE;
            getFreeStockParams.IgnoreDocLine = pickingItemInfo.PickListLineID;

            // Returns the single free quantity computed for the query. The rows are not inspected
            // here.
            TordeniaInventoryProvider tordeniaInventoryProvider = new TordeniaInventoryProvider(Connection);
            return tordeniaInventoryProvider.GetFreeQuantity(getFreeStockParams);
        }

        /// <summary>
        /// Sets the quantities and status of one pick list line directly without posting any stock
        /// move. The line whose LineNum equals PickListLineID gets Quantity, OpenQuantity and
        /// QuantityPicked set to the given quantity, and then the pick list is saved.
        /// </summary>
        private void SubPickNonInventoryItem(PickingItemInfo subPickingItemInfo, double quantity, string destinationLocation)
        {
            TordeniaPickListProvider pickListProvider = new TordeniaPickListProvider(Connection);
            TordeniaOseMovableLocationProvider movableLocationProvider = new TordeniaOseMovableLocationProvider(Connection);

            using (TordeniaPickList pickList = pickListProvider.GetBO(subPickingItemInfo.PickListDocEntry))
            {
                foreach (TordeniaPickListLine pickListLine in pickList.Lines)
                {
                    // At most one line is changed, because both branches below break after the
                    // first match.
                    if (pickListLine.LineNum == subPickingItemInfo.PickListLineID)
                    {
                        pickListLine.Quantity = quantity;
                        pickListLine.OpenQuantity = quantity;
                        pickListLine.QuantityPicked = quantity;

                        // The line goes straight to Packed only when all three tests fail: the
                        // destination is not a movable location, the pick list is not a customer
                        // collect, and it is not set to stop at Picked. For example, a fixed dock
                        // location on an ordinary pick list gives Packed with QuantityPacked equal
                        // to quantity. A movable location gives Picked.
                        if (!movableLocationProvider.IsMoveableLocation(destinationLocation) && !pickListProvider.IsPickListOfCustomerCollect(pickListLine.DocEntry.Value) && 
                            !pickListProvider.AlwaysSetToStatusPickedAfterPicking(pickListLine.DocEntry.Value))
                        {
                            pickListLine.PickListLineStatus = TordeniaPickListStatus.Packed;
                            pickListLine.QuantityPacked = quantity;
                            break;
                        }
                        // Any of the three conditions holding leaves the line at Picked, with
                        // QuantityPacked not touched.
                        pickListLine.PickListLineStatus = TordeniaPickListStatus.Picked;
                        break;
                    }
                }
                // Runs even when no line matched, in which case the pick list is saved with its
                // lines unchanged.
                pickListProvider.UpdateBO(pickList, false, false);
            }
        }

        /// <summary>
        /// Posts one move for a single sub-picked item. The base document reference, batch key and
        /// source logistic unit come from subPickingItemInfo. Item, quality status, source location
        /// and units come from pickingItemInfo, and the quantities come from the arguments. A full
        /// pallet can add a carrier line, and weight details are stored only after the move is
        /// added.
        /// </summary>
        private void SubPickItem(PickingItemInfo pickingItemInfo, PickingItemInfo subPickingItemInfo, double quantity, double? quantityUom2, 
            string destinationLocationCode, int? luid, bool fullPallet, ReadOnlyCollection<string> listOfAllowedQualityStatus, int? masterLUID, bool isFullMasterSSCC)
        {
            TordeniaInventoryProvider tordeniaInventoryProvider = new TordeniaInventoryProvider(Connection);
            TordeniaMoveProvider tordeniaMoveProvider = new TordeniaMoveProvider(Connection);
                                

            // The move and all its lines are built in memory and are added only at AddBO below. An
            // exception thrown before that point adds no move.
            using (var tordeniaMove = tordeniaMoveProvider.GetNewBO())
            {
                var line = tordeniaMoveProvider.GetNewAddedLine(tordeniaMove);

                line.BaseEntry = subPickingItemInfo.PickListDocEntry;
                line.BaseType = SboDocumentIdentifiers.TORDENIA_PLHE;
                line.BaseLine = subPickingItemInfo.PickListLineID;
                line.ItemTransactionalInfoKey = subPickingItemInfo.ItemTransactionalInfoKey;
                // When a full master SSCC is picked, the destination keeps the source logistic
                // unit, so the unit moves as a whole. Otherwise the goods go onto luid.
                line.DestinationLogisticUnitIdentKey = isFullMasterSSCC ? subPickingItemInfo.LogisticUnitIdentKey : luid;
                // A missing destination logistic unit is only logged at debug level, and the move
                // is still created.
                if (!line.DestinationLogisticUnitIdentKey.HasValue)
                {
                    s_log.Debug(string.Format("Pick > Move without destination LUID! PickList_DocEntry: {0} PickList_Line: {1} ItemCode: {2} Qty: {3} isFullMasterSSCC: {4}",
                        subPickingItemInfo.PickListDocEntry, subPickingItemInfo.PickListLineID, pickingItemInfo.ItemCode, quantity, isFullMasterSSCC));
                }
                // Source and destination quality status are both set from pickingItemInfo, so this
                // move never changes the quality status.
                line.DestinationQualityStatusCode = pickingItemInfo.QualityStatusCode;
                line.DestinationStorageLocationCode = destinationLocationCode;
                line.ItemCode = pickingItemInfo.ItemCode;
                line.ItemDescription = pickingItemInfo.ItemDescription;
                line.Quantity = quantity;
                line.SourceLogisticUnitIdentKey = subPickingItemInfo.LogisticUnitIdentKey;
                line.SourceQualityStatusCode = pickingItemInfo.QualityStatusCode;
                line.SourceStorageLocationCode = pickingItemInfo.LocationCode;
                line.Uom = pickingItemInfo.Uom;
                line.QuantityPerUom = pickingItemInfo.QuantityPerUom;
                line.QuantityUom2 = quantityUom2;
                line.Uom2 = pickingItemInfo.Uom2;
                line.MasterLUID = masterLUID;

                // The carrier scan runs only for a full pallet whose picking item has a logistic
                // unit key. It reads the products on the sub-picking item's logistic unit.
                if (fullPallet && pickingItemInfo.LogisticUnitIdentKey != null)
                {
                    bool foundItem = false;
                    using (TordeniaInventoryView view = tordeniaInventoryProvider.GetProductsOnSSCC(subPickingItemInfo.LogisticUnitIdentKey.Value))
                    {
                        while (!view.EoF)
                        {
                            // foundItem makes this block run on the first row of the view only. If
                            // that row is flagged ready for shipping ("Y"), the logistic unit is
                            // reset to not ready with one query.
                            if (!foundItem)
                            {
                                foundItem = true;
                                if (view.IsReadyForShipping == "Y")
                                {
                                    SboRecordsetHelper.RunQueryNoReturn(s_log, SboCommands.SetLogUnitReadyForShipping(subPickingItemInfo.LogisticUnitIdentKey.Value, false, Connection.DbTool), Connection);
                                }
                            }

                            // A row whose item code equals its logistic carrier code with quantity
                            // 1 is taken as the carrier itself. Only the first such row gets a
                            // move line, because of the break below.
                            if (view.ItemCode == view.LogisticCarrierCode && view.Quantity == 1)
                            {
                                // A carrier in a quality status outside the allowed list stops the
                                // pick with an exception before the move is added. The
                                // ready-for-shipping reset above has already run by then.
                                if (!listOfAllowedQualityStatus.Contains(view.QualityStatusCode))
                                {
                                    throw new FensanixException(FensanixErrors.QualityStatusCodeNotAllowed(s_log, "Picking", view.QualityStatusCode));
                                }

                                var lineSSCC = tordeniaMoveProvider.GetNewAddedLine(tordeniaMove);

                                // The carrier line is based on the picking item's pick list. Its
                                // BaseLine is looked up as the pick list line for the carrier item
                                // and stays unset when the query returns no row.
                                lineSSCC.BaseEntry = pickingItemInfo.PickListDocEntry;
                                lineSSCC.BaseType = SboDocumentIdentifiers.TORDENIA_PLHE;
                                var pickListArray = new Collection<int> { (pickingItemInfo.PickListDocEntry) };
                                var query = SboCommands.GetQueryGetPickListLineNumForLogisticCarrier(pickListArray, view.ItemCode, Connection.DbTool);
                                using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                                {
                                    if (!recordset.EoF)
                                    {
                                        lineSSCC.BaseLine = recordset.GetTypedValue<int?>("LineNum");
                                    }
                                }

                                // The carrier goes to the picking item's logistic unit at the same
                                // destination location, keeping its own quality status on both
                                // sides.
                                lineSSCC.DestinationLogisticUnitIdentKey = pickingItemInfo.LogisticUnitIdentKey;
                                lineSSCC.DestinationQualityStatusCode = view.QualityStatusCode;
                                lineSSCC.DestinationStorageLocationCode = destinationLocationCode;
                                lineSSCC.ItemCode = view.ItemCode;
                                lineSSCC.ItemDescription = view.ItemName;
                                lineSSCC.Quantity = view.Quantity;
                                lineSSCC.SourceLogisticUnitIdentKey = subPickingItemInfo.LogisticUnitIdentKey;
                                lineSSCC.SourceQualityStatusCode = view.QualityStatusCode;
                                lineSSCC.SourceStorageLocationCode = view.StorLocCode;
                                lineSSCC.Uom = view.Uom;
                                // The carrier is counted in single units, so one unit of measure
                                // equals one piece.
                                lineSSCC.QuantityPerUom = 1;

                                break;
                            }

                            view.MoveNext();
                        }
                    }
                }

                // Posts the move with the item line and any carrier line together as one document.
                tordeniaMoveProvider.AddBO(tordeniaMove, true);

                // Each weight detail entry becomes its own record, with Key as quantity and Value
                // as weight, linked to the pick list entry, item and batch key. For example,
                // entries {2: 10.5, 1: 4.2} give two records, (2, 10.5) and (1, 4.2).
                if (subPickingItemInfo.ListOfWeightDetails != null && subPickingItemInfo.ListOfWeightDetails.Count > 0)
                {
                    foreach (var weightDetail in subPickingItemInfo.ListOfWeightDetails)
                    {
                        var weightDetailProvider = new TordeniaWeightDetailProvider(Connection);

                        using (var obj = weightDetailProvider.GetNewBO())
                        {
                            obj.ObjType = SboDocumentIdentifiers.TORDENIA_PLHE;
                            obj.DocEntry = subPickingItemInfo.PickListDocEntry;
                            obj.Quantity = weightDetail.Key;
                            obj.Weight = weightDetail.Value;
                            obj.ItemCode = subPickingItemInfo.ItemCode;
                            obj.ItriKey = subPickingItemInfo.ItemTransactionalInfoKey;

                            weightDetailProvider.AddBO(obj);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds additional items to move
        /// </summary>
        /// <param name="subPickingItemInfos"></param>
        /// <param name="destinationLocationCode"></param>
        /// <param name="luid"></param>
        /// <param name="listOfAllowedQualityStatus"></param>
        /// <param name="masterLUID"></param>
        private void SubPickItems(Collection<PickingItemInfo> subPickingItemInfos, string destinationLocationCode, int? luid, ReadOnlyCollection<string> listOfAllowedQualityStatus, int? masterLUID, bool isFullMasterSSCC)
        {
            // Posts a single move holding one line per sub-picking item, with every value taken
            // from that item itself. A masterLUID argument overrides each item's own MasterLUID.
            // Unlike SubPickItem, the carrier scan runs for every item that has a logistic unit,
            // with no full-pallet condition.
            TordeniaInventoryProvider tordeniaInventoryProvider = new TordeniaInventoryProvider(Connection);
            TordeniaMoveProvider tordeniaMoveProvider = new TordeniaMoveProvider(Connection);
            // Holds "logistic unit|carrier item" keys so that a carrier is added only once per
            // unit, even when several items share it. For example, two items on unit 1234 with
            // carrier "PAL" both build "1234|PAL", and only the first adds a line.
            List<string> alreadyAddedLogUnitItemNumberPairs = new List<string>();

            using (var tordeniaMove = tordeniaMoveProvider.GetNewBO())
            {
                foreach (PickingItemInfo subPickingItemInfo in subPickingItemInfos)
                {
                    var line = tordeniaMoveProvider.GetNewAddedLine(tordeniaMove);

                    line.BaseEntry = subPickingItemInfo.PickListDocEntry;
                    line.BaseType = SboDocumentIdentifiers.TORDENIA_PLHE;
                    line.BaseLine = subPickingItemInfo.PickListLineID;
                    line.ItemTransactionalInfoKey = subPickingItemInfo.ItemTransactionalInfoKey;
                    // Same rule as in SubPickItem: a full master SSCC keeps its own unit, and
                    // other items go onto luid.
                    line.DestinationLogisticUnitIdentKey = isFullMasterSSCC ? subPickingItemInfo.LogisticUnitIdentKey : luid;
                    line.DestinationQualityStatusCode = subPickingItemInfo.QualityStatusCode;
                    line.DestinationStorageLocationCode = destinationLocationCode;
                    line.ItemCode = subPickingItemInfo.ItemCode;
                    line.ItemDescription = subPickingItemInfo.ItemDescription;
                    line.Quantity = subPickingItemInfo.Quantity;
                    line.SourceLogisticUnitIdentKey = subPickingItemInfo.LogisticUnitIdentKey;
                    line.SourceQualityStatusCode = subPickingItemInfo.QualityStatusCode;
                    line.SourceStorageLocationCode = subPickingItemInfo.LocationCode;
                    line.Uom = subPickingItemInfo.Uom;
                    line.QuantityPerUom = subPickingItemInfo.QuantityPerUom;
                    line.QuantityUom2 = subPickingItemInfo.QuantityUom2;
                    line.Uom2 = subPickingItemInfo.Uom2;
                    line.MasterLUID = masterLUID ?? subPickingItemInfo.MasterLUID;

                    if (subPickingItemInfo.LogisticUnitIdentKey != null)
                    {
                        using (TordeniaInventoryView view = tordeniaInventoryProvider.GetProductsOnSSCC(subPickingItemInfo.LogisticUnitIdentKey.Value))
                        {
                            while (!view.EoF)
                            {
                                if (view.ItemCode == view.LogisticCarrierCode && view.Quantity == 1)
                                {
                                    string key = subPickingItemInfo.LogisticUnitIdentKey.Value + "|" + view.ItemCode;

                                    // When the key was already added, there is no break and the
                                    // scan goes on. A later carrier row with a different item code
                                    // on the same unit can therefore still get a line.
                                    if (!alreadyAddedLogUnitItemNumberPairs.Contains(key))
                                    {
                                        alreadyAddedLogUnitItemNumberPairs.Add(key);

                                        if (!listOfAllowedQualityStatus.Contains(view.QualityStatusCode))
                                        {
                                            throw new FensanixException(FensanixErrors.QualityStatusCodeNotAllowed(s_log, "Picking", view.QualityStatusCode));
                                        }

                                        var lineSSCC = tordeniaMoveProvider.GetNewAddedLine(tordeniaMove);

                                        lineSSCC.BaseEntry = subPickingItemInfo.PickListDocEntry;
                                        lineSSCC.BaseType = SboDocumentIdentifiers.TORDENIA_PLHE;
                                        var pickListArray = new Collection<int> { (subPickingItemInfo.PickListDocEntry) };
                                        var query = SboCommands.GetQueryGetPickListLineNumForLogisticCarrier(pickListArray, view.ItemCode, Connection.DbTool);
                                        using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                                        {
                                            if (!recordset.EoF)
                                            {
                                                lineSSCC.BaseLine = recordset.GetTypedValue<int?>("LineNum");
                                            }
                                        }

                                        lineSSCC.DestinationLogisticUnitIdentKey = subPickingItemInfo.LogisticUnitIdentKey;
                                        lineSSCC.DestinationQualityStatusCode = view.QualityStatusCode;
                                        lineSSCC.DestinationStorageLocationCode = destinationLocationCode;
                                        lineSSCC.ItemCode = view.ItemCode;
                                        lineSSCC.ItemDescription = view.ItemName;
                                        lineSSCC.Quantity = view.Quantity;
                                        lineSSCC.SourceLogisticUnitIdentKey = subPickingItemInfo.LogisticUnitIdentKey;
                                        lineSSCC.SourceQualityStatusCode = view.QualityStatusCode;
                                        lineSSCC.SourceStorageLocationCode = view.StorLocCode;
                                        lineSSCC.Uom = view.Uom;
                                        lineSSCC.QuantityPerUom = 1;

                                        break;
                                    }
                                }

                                view.MoveNext();
                            }
                        }
                    }
                }

                // Adds every line in one document. An empty collection reaches AddBO with a move
                // that has no lines.
                tordeniaMoveProvider.AddBO(tordeniaMove, true);
            }
        }

        /// <summary>
        /// Gets the free quantity available for picking more than needed
        /// </summary>
        /// <param name="parameters"></param>
        public double GetFreeQuantityForPickingMoreThanNeeded(PickListControllerParameters parameters, int picklistDocEntry, PickingItemInfo nextItem)
        {
            // Adds up the free stock rows for nextItem's batch, location and logistic unit that
            // pass both CheckFreeStockItem and CheckFreeStockItemSpecific for this pick list line.
            // The query matches GetFreeStockForAlternatePicking except for the pick-location
            // filter and the ignored-document settings, which are not set here.
            double returnValue = 0;
            // IsPickLocation is true, which limits the query to pick locations, unless
            // parameters.CanPickFullLUFromBulk is set, in which case it is left null.
            GetFreeStockParams getFreeStockParams = new GetFreeStockParams
            {
                GroupingLevel = InventoryGroupingLevel.Detail,
                ItemCode = nextItem.ItemCode,
                QualityStatusCodes = { nextItem.QualityStatusCode },
                IsPickLocation = !parameters.CanPickFullLUFromBulk ? true : null,
                CardCode = nextItem.CustomerCode,
            };


            TordeniaOseProvider tordeniaOseProvider = new TordeniaOseProvider(Connection);
            TordeniaOseWarehouseInfo tordeniaWarehouse = tordeniaOseProvider.GetTordeniaWarehouseInfo(nextItem.DestinationStorLocCode);

            getFreeStockParams.TordeniaWarehouseCode = tordeniaWarehouse.TordeniaWarehouseCode;
            getFreeStockParams.GetExpiredStock = false;
            getFreeStockParams.DateToGetExpiredStock = nextItem.PickListDueDate;
            getFreeStockParams.AddShelfLifeToDateToGetExpiredStock = true;
            getFreeStockParams.OrderBy = FreeStockOrderBy.FEFO_PickLocation;
            getFreeStockParams.ItemTransactionalInfoKey = nextItem.ItemTransactionalInfoKey;
            getFreeStockParams.StorageLocationCode = nextItem.LocationCode;
            getFreeStockParams.LogisticUnitIdentificationKey = nextItem.LogisticUnitIdentKey;
            getFreeStockParams.ForceSpecificLogisticUnitIdentificationKey = true;

            var itemsAllConnectionProvider = new TordeniaItemAllConnectionsProvider(Connection);

            TordeniaInventoryProvider tordeniaInventoryProvider = new TordeniaInventoryProvider(Connection);
            // The view is read twice. The first pass collects distinct item codes so item info can
            // be loaded in one cached call, and the second pass runs the checks.
            using (TordeniaGetFreeStockDetailView items = tordeniaInventoryProvider.GetFreeStock<TordeniaGetFreeStockDetailView>(getFreeStockParams))
            {
                Collection<string> itemNumbers = new Collection<string>();
                while (!items.EoF)
                {
                    if (!itemNumbers.Contains(items.ItemCode))
                    {
                        itemNumbers.Add(items.ItemCode);
                    }
                    items.MoveNext();
                }

                TordeniaDictionary<string, TordeniaItemInfo> cachedProducts = itemsAllConnectionProvider.GetCachedItemInfoInDictionary(itemNumbers);

                // Rewinds the view, which the first pass left at EoF, so the second pass sees
                // every row.
                items.MoveFirst();
                while (!items.EoF)
                {
                    TordeniaItemInfo item = cachedProducts[items.ItemCode];
                    // The quantity checked is the row stock in sales units, capped at the needed
                    // quantity. For example, 48 pieces with QuantityPerUom 12 gives 4 units, and a
                    // need of 3 passes 3 to both checks.
                    if (CheckFreeStockItem(tordeniaWarehouse.TordeniaWarehouseCode, items.ItemCode, items.QualityStatusCode, SboDocumentIdentifiers.TORDENIA_PLHE, picklistDocEntry, nextItem.PickListLineID,
                        item.NumberOfItemsPerSalesUnit, Math.Min(items.Quantity / nextItem.QuantityPerUom, nextItem.Quantity)) && CheckFreeStockItemSpecific(tordeniaWarehouse.TordeniaWarehouseCode, items.ItemCode, items.QualityStatusCode, SboDocumentIdentifiers.TORDENIA_PLHE, picklistDocEntry, nextItem.PickListLineID, items.ItemTransactionalInfoKey,
                            item.NumberOfItemsPerSalesUnit, Math.Min(items.Quantity / nextItem.QuantityPerUom, nextItem.Quantity), items.LogUnitIdentKey))
                    {
                        // Adds the row's full quantity, not the capped value that was checked. In
                        // the example above, 48 is added.
                        returnValue += items.Quantity;
                    }
                    items.MoveNext();
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Does anything only when the parameters restrict picking to items under the dock. In that
        /// case it calls MakePicklistReadyFromDocEntry for the new pick list.
        /// </summary>
        public void ProcessAfterCreation(PickListControllerParameters parameters, int picklistDocEntry)
        {
            if (parameters.OnlyPickFromItemUnderDock)
            {
                MakePicklistReadyFromDocEntry(parameters, picklistDocEntry);
            }
        }


        /// <summary>
        /// Collects the distinct location codes under the given location. It first reads the
        /// location's ParentCode, which the query builder needs along with the location code.
        /// </summary>
        protected Collection<string> GetLocationsUnderDock(string locationCode)
        {
            Collection<string> locationsUnderDock = new Collection<string>();
            TordeniaOseProvider tordeniaOseProvider = new TordeniaOseProvider(Connection);
            TordeniaOseBase ospBase = tordeniaOseProvider.GetOseItemByCode(locationCode);

            // The command builder can also return a separate statement in tmpTable. When that
            // statement is not empty, it runs before the main query.
            string locationsUnderDockCommand = SboCommands.GetAllLocationUnderLocation(locationCode, ospBase.ParentCode, out string tmpTable, Connection.DbCultureInfo, Connection.DbTool);
            if (!String.IsNullOrEmpty(tmpTable))
            {
                SboRecordsetHelper.RunQueryNoReturn(s_log, tmpTable, Connection);
            }

            using (var locationsUnderDockList = SboRecordsetHelper.RunQuery(s_log, locationsUnderDockCommand, Connection))
            {
                while (!locationsUnderDockList.EoF)
                {
                    string locCode = locationsUnderDockList.GetTypedValue<string>("Code");

                    // Duplicate codes from the query are kept out, so each location appears once.
                    if (!locationsUnderDock.Contains(locCode))
                    {
                        locationsUnderDock.Add(locCode);
                    }

                    locationsUnderDockList.MoveNext();
                }
            }

            // Returns null instead of an empty collection when nothing is found, so callers must
            // check for null.
            if (locationsUnderDock.Count > 0)
            {
                return locationsUnderDock;
            }
            return null;
        }

        /// <summary>
        /// Static so it can be called with any connection. It returns the distinct location codes
        /// that the query marks as disallowed for picking, and gives an empty collection rather
        /// than null when there are none.
        /// </summary>
        public static Collection<string> GetDisallowedLocations(TordeniaDbConnection connection)
        {
            Collection<string> disallowedLocations = new Collection<string>();

            string query = SboCommands.GetQueryGetDisallowedLocationsForPicking();
            using (var disallowedLocationsList = SboRecordsetHelper.RunQuery(s_log, query, connection))
            {
                while (!disallowedLocationsList.EoF)
                {
                    string locCode = disallowedLocationsList.GetTypedValue<string>("Code");

                    // Skips codes already collected, so repeated rows from the query yield each
                    // location once.
                    if (!disallowedLocations.Contains(locCode))
                    {
                        disallowedLocations.Add(locCode);
                    }

                    disallowedLocationsList.MoveNext();
                }
            }

            return disallowedLocations;
        }
    }
}
