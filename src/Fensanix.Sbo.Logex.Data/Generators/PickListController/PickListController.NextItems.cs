/*
 * Builds the remaining pick lines for one wave and zone, either one entry per line or merged into
 * consolidated entries. GetNextItems first prepares helper buckets chosen by parameters.OrderBy,
 * which are item codes or sequences already present, or a stored procedure's line order. It then
 * reads the pick-list view twice: once to load item data for all codes in one call, and once to
 * build a PickingItemInfo per row and route it into a bucket. Without consolidation the buckets go
 * straight to a non-consolidated builder. With consolidation, lines sharing a composite key are
 * merged, full master pallets are aggregated, and each entry is filed into a storage that a
 * consolidated builder orders.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

namespace Fensanix.Sbo.Logex.Data.Generators.PickListController
{
    public partial class PickListController : SboProvider, IPickListController
    {
        /// <summary>
        /// consolidateItems selects between the two paths and also decides whether full pallets are
        /// set aside as-is. The two pick-type lists only shape the view query.
        /// onlyConsolidateWithinSamePickList adds the pick-list DocEntry to the merge key, so lines
        /// from different pick lists never merge.
        /// </summary>
        public Collection<PickingItemInfo> GetNextItems(PickListControllerParameters parameters, int waveKey, string zoneCode, bool consolidateItems, List<string> listOfItemPickTypes1, List<string> listOfItemPickTypes2, bool onlyConsolidateWithinSamePickList)
        {
            // Starts empty and is replaced by whichever builder runs. The non-consolidated branch
            // returns early, so only one of the two paths ever fills it.
            Collection<PickingItemInfo> fullListOfItems = new Collection<PickingItemInfo>();
            // Receives full pallets only when consolidateItems is false. With consolidation, full
            // pallets fall through to the other buckets and are handled later through the
            // master-pallet and storage logic.
            Collection<PickingItemInfo> fullPalletsList = new Collection<PickingItemInfo>();
            Collection<PickingItemInfo> listOfItems = new Collection<PickingItemInfo>();
            Collection<PickingItemInfo> mixedFullPalletsList = new Collection<PickingItemInfo>();
            TordeniaDictionary<int, List<PickingItemInfo>> invoicePallets = new TordeniaDictionary<int, List<PickingItemInfo>>();
            TordeniaDictionary<int, List<PickingItemInfo>> masterPallets = new TordeniaDictionary<int, List<PickingItemInfo>>();
            // Keys are created in advance from the already-picked query. During the view loop a
            // row lands here only if its item code already has a key, so this holds lines of items
            // that already have picks in the wave.
            TordeniaSortedDictionary<string, Collection<PickingItemInfo>> fullItemsList = new TordeniaSortedDictionary<string, Collection<PickingItemInfo>>();
            // Same pattern keyed by Sequence. It is filled only for the "SequenceLocationFullLUID"
            // ordering and only when not consolidating, and it is also handed to the consolidated
            // builders.
            TordeniaSortedDictionary<int, Collection<PickingItemInfo>> fullSequenceCheckList = new TordeniaSortedDictionary<int, Collection<PickingItemInfo>>();
            // Passed to GetParentKeyPickingLogisticUnit when building merge keys. It stays empty
            // unless consolidateItems is true.
            TordeniaDictionary<string, int> listOfPickingLogisticUnitBasedOnLuids = new TordeniaDictionary<string, int>();

            if (consolidateItems)
            {
                // Loaded only for consolidation, because the parent logistic unit is part of the
                // merge key and is needed nowhere else.
                listOfPickingLogisticUnitBasedOnLuids = GetListOfPickingLogisticUnitsByBaseDocument(waveKey);
            }

            // Maps a composite merge key to the representative entry for that key. It is shared by
            // both consolidation loops, so a line from fullItemsList and a line from listOfItems
            // with equal keys merge into one entry.
            TordeniaDictionary<string, PickingItemInfo> nextItemInfoDictionary = new TordeniaDictionary<string, PickingItemInfo>();

            if (IsOrderByItems(parameters.OrderBy))
            {
                // Fill the Dictionary where the key is the item code and the value is the list of picking items for the same item code
                string queryGetAlreadyPickedItemsForPickList = SboCommands.GetQueryGetAlreadyPickedItemsForPickList(waveKey, Connection.DbCultureInfo, Connection.DbTool);
                // Only the item codes are kept here; the buckets stay empty until the view loop
                // fills them. A repeated item code in the result is skipped by the ContainsKey
                // check.
                using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, queryGetAlreadyPickedItemsForPickList, Connection))
                {
                    while (!recordset.EoF)
                    {
                        string itemCode = recordset.GetTypedValue<string>("ItemCode");
                        if (!fullItemsList.ContainsKey(itemCode))
                        {
                            fullItemsList.Add(itemCode, new Collection<PickingItemInfo>());
                        }

                        recordset.MoveNext();
                    }
                }
            }

            List<PickSortingInfo> customPickListSortingList = new List<PickSortingInfo>();
            bool isCustomSPCondition = false;
            if (parameters.OrderBy == "SequenceLocationFullLUID")
            {
                string queryGetAlreadyPickedItemsOrderedByLocationCodeForPickList = SboCommands.GetQueryGetItemsOrderedByLocationCodeForPickList(waveKey, Connection.DbCultureInfo, Connection.DbTool);
                // Same pattern as the item-code query, but it records sequence numbers; the
                // Collection values are filled in the view loop.
                using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, queryGetAlreadyPickedItemsOrderedByLocationCodeForPickList, Connection))
                {
                    while (!recordset.EoF)
                    {
                        int sequence = recordset.GetTypedValue<int>("Sequence");
                        if (!fullSequenceCheckList.ContainsKey(sequence))
                        {
                            fullSequenceCheckList.Add(sequence, new Collection<PickingItemInfo>());
                        }

                        recordset.MoveNext();
                    }
                }
            }

            if (parameters.OrderBy == "CustomSP")
            {
                isCustomSPCondition = true;
                // The first argument is true when the connection is a direct database connection.
                // Only the first returned table is read. Its rows keep the stored procedure's row
                // order, which BuildNextItemsListForCustomSorting later uses to order the result.
                // No tables or no rows leave the list empty.
                DataSet returnData = this.Connection.DbTool.ExecuteStoredProc(Connection is TordeniaDbConnectionDirect, parameters.PickItemsOrderBySP, waveKey);
                if (returnData.Tables.Count > 0 && returnData.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in returnData.Tables[0].Rows)
                    {
                        PickSortingInfo pickingInfo = new PickSortingInfo();
                        pickingInfo.WaveKey = Convert.ToInt32(row["WaveKey"]);
                        pickingInfo.PickListDocEntry = Convert.ToInt32(row["PickListDocEntry"]);
                        pickingInfo.PickListLineNum = Convert.ToInt32(row["PickListLineNum"]);

                        customPickListSortingList.Add(pickingInfo);
                    }
                }

            }

            // Running totals over every view row, whatever bucket the row lands in. Their
            // difference becomes the TotalQuantityToPick shared by all entries.
            decimal quantityPicked = 0;
            decimal quantity = 0;

            TordeniaInventoryProvider invProvider = new TordeniaInventoryProvider(this.Connection);
            TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
            TordeniaSerialNumberLinkToDocumentProvider provider = new TordeniaSerialNumberLinkToDocumentProvider(this.Connection);

            // Also produces a zone-specific statement through the out parameter. When that
            // statement is non-empty it is executed before the main query runs, so it must stay
            // ahead of the view below.
            string query = SboCommands.GetQueryGetNextItemOnPickList(waveKey, zoneCode, Connection.InternalKeySboUser,
                                                                     listOfItemPickTypes1, listOfItemPickTypes2, out string queryGetNextItemOnPickListByZone, Connection.DbCultureInfo, Connection.DbTool);
            if (!String.IsNullOrEmpty(queryGetNextItemOnPickListByZone))
            {
                SboRecordsetHelper.RunQueryNoReturn(s_log, queryGetNextItemOnPickListByZone, Connection);
            }

            TordeniaDictionary<string, TordeniaItemInfo> cachedItemInfo;
            using (TordeniaGetNextItemOnPickListView view = SboRecordsetHelper.RunQuery<TordeniaGetNextItemOnPickListView>(s_log, query, Connection))
            {
                Collection<string> listOfItemCodes = new Collection<string>();
                // First pass: collects distinct item codes so that item master data is fetched
                // once for the whole view instead of once per row. The Contains check is a linear
                // scan of the collection.
                while (!view.EoF)
                {
                    if (!listOfItemCodes.Contains(view.ItemCode))
                    {
                        listOfItemCodes.Add(view.ItemCode);
                    }

                    view.MoveNext();
                }

                // Every later cachedItemInfo[...] lookup depends on this dictionary holding each
                // item code the view returned.
                cachedItemInfo = itemProvider.GetCachedItemInfoInDictionary(listOfItemCodes);
                TordeniaDictionary<int, List<PickingItemInfo>> fullPalletsDictionary = new TordeniaDictionary<int, List<PickingItemInfo>>();
                // Rewinds the view, because the first pass left it at end-of-file; without this
                // the building loop would not run.
                view.MoveFirst();
                while (!view.EoF)
                {
                    PickingItemInfo nextItemInfo = new PickingItemInfo();
                    nextItemInfo.ItemCode = view.ItemCode;
                    nextItemInfo.ItemDescription = view.ItemDescription;
                    nextItemInfo.CustomItemDescription = view.CustomItemDescription;
                    // Remaining quantity for the line on a new object. For example, Quantity 10
                    // with QuantityPicked 4 gives 6.
                    nextItemInfo.Quantity += view.Quantity - view.QuantityPicked;
                    if (view.QuantityUom2.HasValue)
                    {
                        // When the view has no second-unit quantity, QuantityUom2 stays null. A
                        // missing picked second-unit quantity counts as nothing added.
                        double totalQuantityUom2ToSum = view.QuantityUom2.Value;
                        if (view.QuantityPickedUom2.HasValue)
                        {
                            totalQuantityUom2ToSum += view.QuantityPickedUom2.Value;
                        }

                        nextItemInfo.QuantityUom2 = nextItemInfo.QuantityUom2 != null ? nextItemInfo.QuantityUom2 + totalQuantityUom2ToSum : totalQuantityUom2ToSum;
                    }
                    nextItemInfo.LocationCode = view.StorageLocation;
                    nextItemInfo.PickListLineID = view.PickListLineID;
                    nextItemInfo.QualityStatusCode = view.QualityStatusCode;
                    nextItemInfo.BatchNumber = view.BatchNumber;
                    nextItemInfo.BestBeforeDate = view.BestBeforeDate;
                    nextItemInfo.ItemTransactionalInfoKey = view.ItemTransactionalInfoKey;
                    nextItemInfo.LogisticUnitIdentKey = view.LogisticUnitIdentKey;
                    nextItemInfo.SSCC = view.SSCC;
                    nextItemInfo.Uom = view.Uom;
                    nextItemInfo.Uom2 = view.Uom2;
                    nextItemInfo.QuantityPerUom = view.QuantityPerUom;
                    nextItemInfo.ItemBarcode = view.ItemBarcode;
                    nextItemInfo.InventoryUom = view.InventoryUom;
                    nextItemInfo.PickListDueDate = view.PickListDueDate;
                    nextItemInfo.Sequence = view.Sequence;
                    nextItemInfo.PickListType = view.PickListType;
                    nextItemInfo.PickListTypeDescription = view.PickListTypeDescription;

                    if (nextItemInfo.LogisticUnitIdentKey != null)
                    {
                        // The full-pallet test runs only for lines on a logistic unit and only
                        // when forced or the ordering needs it; otherwise IsFullPallet keeps its
                        // default. The quantity is converted to inventory units, so 6 remaining at
                        // QuantityPerUom 12 is checked as 72.
                        if (parameters.ForcePickFullPallet || parameters.OrderBy == "FullLocationNoPick" || parameters.OrderBy == "FullPickedItemLocation")
                        {
                            nextItemInfo.IsFullPallet = invProvider.IsFullMonoPallet(nextItemInfo.LogisticUnitIdentKey.Value, nextItemInfo.ItemCode, nextItemInfo.Quantity * nextItemInfo.QuantityPerUom, cachedItemInfo[nextItemInfo.ItemCode]);
                        }
                    }

                    // The first matching branch wins, so a line sits in exactly one bucket. A full
                    // pallet skips the item and sequence buckets only when not consolidating. A
                    // line whose item or sequence has no pre-created bucket ends in listOfItems.
                    if (nextItemInfo.IsFullPallet && !consolidateItems)
                    {
                        fullPalletsList.Add(nextItemInfo);
                    }
                    else if (IsOrderByItems(parameters.OrderBy) && fullItemsList.ContainsKey(nextItemInfo.ItemCode))
                    {
                        fullItemsList[nextItemInfo.ItemCode].Add(nextItemInfo);
                    }
                    else if (parameters.OrderBy == "SequenceLocationFullLUID" && fullSequenceCheckList.ContainsKey(nextItemInfo.Sequence) && !consolidateItems)
                    {
                        fullSequenceCheckList[nextItemInfo.Sequence].Add(nextItemInfo);
                    }
                    else
                    {
                        listOfItems.Add(nextItemInfo);
                    }

                    // These fields are set after the line was stored in a bucket. This still works
                    // because the buckets hold references to the same object.
                    nextItemInfo.CustomerCode = view.CustomerCode;
                    nextItemInfo.DestinationStorLocCode = view.DestinationStorLocCode;
                    nextItemInfo.PickListDocEntry = view.DocEntry;
                    nextItemInfo.RouteKey = view.RouteKey;
                    nextItemInfo.ShipToAddress = view.ShipToAddress;
                    nextItemInfo.MoveToWarehouse = view.MoveToWarehouse;
                    nextItemInfo.MasterLUID = view.MasterLUID;
                    nextItemInfo.MasterSSCC = view.MasterSSCC;

                    // Serial numbers are loaded per line, linked by pick-list DocEntry and line
                    // ID, for items flagged with either serial-number kind. A non-empty list later
                    // changes the merge key.
                    if (cachedItemInfo[nextItemInfo.ItemCode].HasSAPSerialNumber ||
                        cachedItemInfo[nextItemInfo.ItemCode].HasSerialNumber)
                    {
                        var serialNumbers =
                            provider.GetSerialNumbersInfoLinkedToDocument(
                                "TORDENIA_PLHE", view.DocEntry, view.PickListLineID);
                        nextItemInfo.ListOfSerialNumbers = serialNumbers.FullList;
                    }

                    // Groups lines by logistic unit, only for consolidation, so the mixed-pallet
                    // check after the loop can look at all lines of one unit together.
                    if (consolidateItems)
                    {
                        if (nextItemInfo.LogisticUnitIdentKey != null)
                        {
                            if (!fullPalletsDictionary.TryGetValue(nextItemInfo.LogisticUnitIdentKey.Value, out List<PickingItemInfo> pallets))
                            {
                                pallets = new List<PickingItemInfo>();
                                pallets.Add(nextItemInfo);
                                fullPalletsDictionary.Add(nextItemInfo.LogisticUnitIdentKey.Value, pallets);
                            }
                            else
                            {
                                pallets.Add(nextItemInfo);
                            }
                        }
                    }

                    // The totals use the raw ordered and picked quantities from the view, not the
                    // remaining quantity set on the line.
                    quantityPicked += Convert.ToDecimal(view.QuantityPicked);
                    quantity += Convert.ToDecimal(view.Quantity);
                    view.MoveNext();
                }

                // After the iteration - FULL PALLET CHECK
                // check for full pallet with one kind of item
                foreach (KeyValuePair<int, List<PickingItemInfo>> item in fullPalletsDictionary)
                {
                    int luid = item.Key;
                    List<PickingItemInfo> palletBlocks = item.Value;
                    // Only logistic units with several lines of one and the same item code are
                    // checked. A single line or a unit holding different items is skipped here.
                    if (palletBlocks.Count > 1)
                    {
                        if (palletBlocks.Count(i => i.ItemCode == palletBlocks[0].ItemCode) == palletBlocks.Count)
                        {
                            TordeniaDictionary<string, double> itemCodesQty = new TordeniaDictionary<string, double>();
                            TordeniaDictionary<string, TordeniaItemInfo> itemInfoDictionary = new TordeniaDictionary<string, TordeniaItemInfo>();
                            // With a single item code, itemCodesQty ends with one key holding the
                            // summed remaining quantity. For example, two lines of 10 and 15 on
                            // one unit give 25.
                            foreach (var pickingItemInfo in palletBlocks)
                            {
                                var itemInfo = cachedItemInfo[pickingItemInfo.ItemCode];

                                var qty = pickingItemInfo.Quantity;
                                if (itemCodesQty.ContainsKey(itemInfo.ItemCode))
                                {
                                    itemCodesQty[itemInfo.ItemCode] += qty;
                                }
                                else
                                {
                                    itemCodesQty.Add(itemInfo.ItemCode, qty);
                                }

                                if (!itemInfoDictionary.ContainsKey(itemInfo.ItemCode))
                                {
                                    itemInfoDictionary.Add(itemInfo.ItemCode, itemInfo);
                                }
                            }

                            // When the unit counts as a full pallet, all of its lines are added.
                            // The distribution step later sends the first of them per sequence to
                            // masterPickFullSequenceStorage.
                            if (invProvider.IsFullMixedPallet(luid, itemCodesQty, itemInfoDictionary, true))
                            {
                                foreach (var fPLItem in item.Value)
                                {
                                    mixedFullPalletsList.Add(fPLItem);
                                }
                            }
                        }
                    }
                }
            }

            // Remaining for the whole wave. For example, 120 ordered and 45 picked give 75, which
            // is passed to the builders and set as TotalQuantityToPick.
            double currentQuantityPicked = Convert.ToDouble(quantityPicked);
            double currentQuantity = Convert.ToDouble(quantity);
            // The non-consolidated path ends here with its own return. Nothing below runs unless
            // consolidateItems is true.
            if (!consolidateItems)
            {
                if (isCustomSPCondition)
                {
                    fullListOfItems.Clear();
                    // Custom ordering first builds the normal non-consolidated list and then
                    // reorders it by the stored procedure's rows.
                    Collection<PickingItemInfo> nextFullItemsList = BuildFullNextItemsListForOtherSortingNonConsolidated(
                        fullPalletsList, fullItemsList, listOfItems,
                        (currentQuantity - currentQuantityPicked));
                    fullListOfItems = BuildNextItemsListForCustomSorting(customPickListSortingList, nextFullItemsList);
                }
                else
                {

                    // Every ordering other than "SequenceLocationFullLUID" and custom ordering
                    // uses the general builder with the item buckets and the leftover lines.
                    fullListOfItems = parameters.OrderBy == "SequenceLocationFullLUID"
    ? BuildFullNextItemsListForSequenceLocationFullLuidNonConsolidated(fullPalletsList, fullSequenceCheckList,
                                                                   (currentQuantity - currentQuantityPicked))
    : BuildFullNextItemsListForOtherSortingNonConsolidated(fullPalletsList, fullItemsList, listOfItems,
                                                           (currentQuantity - currentQuantityPicked));
                }
                
                return fullListOfItems;
            }

            // Groups full-pallet lines by their master logistic unit, so that whole master pallets
            // can later be offered as one entry.
            TordeniaDictionary<int, Collection<PickingItemInfo>> palletRepresentantToPickingItemInfo = new TordeniaDictionary<int, Collection<PickingItemInfo>>();
            // Incremented for each item code and each line processed, across both consolidation
            // loops. Lines with serial numbers therefore get a unique key part and never merge.
            int countRep = 0;
            foreach (string itemCode in fullItemsList.Keys)
            {
                countRep++;
                foreach (PickingItemInfo nextItemInfo in fullItemsList[itemCode])
                {
                    if (!invoicePallets.ContainsKey(nextItemInfo.LogisticUnitIdentKey ?? -1))
                    {
                        countRep++;

                        // Lines are registered under their master before merging. Their
                        // IsFullPallet flag is read later, after merging may already have cleared
                        // it.
                        if (nextItemInfo.MasterLUID != null && nextItemInfo.IsFullPallet)
                        {
                            if (!palletRepresentantToPickingItemInfo.ContainsKey(nextItemInfo.MasterLUID.Value))
                            {
                                palletRepresentantToPickingItemInfo.Add(nextItemInfo.MasterLUID.Value, new Collection<PickingItemInfo>());
                            }
                            palletRepresentantToPickingItemInfo[nextItemInfo.MasterLUID.Value].Add(nextItemInfo);
                        }

                        TordeniaItemInfo itemInfo = cachedItemInfo[nextItemInfo.ItemCode];

                        // Catch-weight items sold in the second unit get "DocEntry:LineID" in the
                        // key, so they merge only with the same pick-list line. All other items
                        // use "N" and can merge across lines.
                        string checkItemQuantityUom2ValueForPickList = "N"; // default is N
                        if (itemInfo.IsCatchWeightItem)
                        {
                            if (itemInfo.UomToUseForSales == TordeniaUomToUse.UOM1AndUOM2 || itemInfo.UomToUseForSales == TordeniaUomToUse.UOM2)
                            {
                                checkItemQuantityUom2ValueForPickList = String.Format("{0}:{1}", nextItemInfo.PickListDocEntry, nextItemInfo.PickListLineID);
                            }
                        }

                        // We need to add Serial counter in order to have different next item info for serial now. Otherwise pickupsimulation will appear
                        string fullItemsKey = string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}|{10}", nextItemInfo.ItemCode, nextItemInfo.LogisticUnitIdentKey, nextItemInfo.LocationCode, nextItemInfo.QualityStatusCode, nextItemInfo.ItemTransactionalInfoKey, nextItemInfo.QuantityPerUom,
                                                nextItemInfo.ListOfSerialNumbers == null || nextItemInfo.ListOfSerialNumbers.Count == 0 ? "No_Serial" : countRep.ToString(),
                                                checkItemQuantityUom2ValueForPickList, onlyConsolidateWithinSamePickList ? nextItemInfo.PickListDocEntry : 0,
                                                GetParentKeyPickingLogisticUnit(nextItemInfo, consolidateItems, listOfPickingLogisticUnitBasedOnLuids),
                                                nextItemInfo.ItemDescription);

                        // Lines merge only when item, logistic unit, location, quality status,
                        // transactional info, quantity per unit, serial part, catch-weight part,
                        // pick list (when restricted), parent logistic unit and description all
                        // match. The first line seen becomes the representative.
                        if (!nextItemInfoDictionary.ContainsKey(fullItemsKey))
                        {
                            nextItemInfo.IsConsolidated = false;
                            nextItemInfoDictionary.Add(fullItemsKey, nextItemInfo);
                        }
                        else
                        {
                            var itemToModify = nextItemInfoDictionary[fullItemsKey];
                            if (!itemToModify.IsConsolidated)
                            {
                                // On the first merge, the representative's original values are
                                // copied into its own child list before its quantity grows. The
                                // children then hold each line's quantity, and a merged entry is
                                // never treated as a full pallet.
                                var copiedItemToModify = RuntimeHelper.DeepCopy(itemToModify);
                                itemToModify.ListOfPickingItemInfos.Add(copiedItemToModify);
                                itemToModify.IsConsolidated = true;
                                itemToModify.IsFullPallet = false;
                            }

                            var pickingItemInfoToModifyAndAdd = nextItemInfo;
                            pickingItemInfoToModifyAndAdd.IsFullPallet = false;
                            // The representative carries the sum. For example, lines of 5 and 3
                            // give a representative of 8 with children of 5 and 3.
                            itemToModify.Quantity += pickingItemInfoToModifyAndAdd.Quantity;
                            if (pickingItemInfoToModifyAndAdd.QuantityUom2 != null)
                            {
                                itemToModify.QuantityUom2 = itemToModify.QuantityUom2.GetValueOrDefault() + pickingItemInfoToModifyAndAdd.QuantityUom2.Value;
                            }

                            itemToModify.ListOfPickingItemInfos.Add(pickingItemInfoToModifyAndAdd);
                        }

                        // Set on the representative each time a line is processed; the value is
                        // the same wave-wide remaining for every entry.
                        nextItemInfoDictionary[fullItemsKey].TotalQuantityToPick = currentQuantity - currentQuantityPicked;
                    }
                }
            }

            // Same merging for lines outside the item buckets. It also rounds the summed quantity
            // to the item's unit decimals.
            foreach (PickingItemInfo nextItemInfo in listOfItems)
            {
                countRep++;
                // Looked up once per line because the merged sum is rounded to these decimals
                // below.
                int decimals = cachedItemInfo.FirstOrDefault(i => i.Key == nextItemInfo.ItemCode).Value.UomDecimals;

                if (nextItemInfo.MasterLUID != null && nextItemInfo.IsFullPallet)
                {
                    if (!palletRepresentantToPickingItemInfo.ContainsKey(nextItemInfo.MasterLUID.Value))
                    {
                        palletRepresentantToPickingItemInfo.Add(nextItemInfo.MasterLUID.Value, new Collection<PickingItemInfo>());
                    }
                    palletRepresentantToPickingItemInfo[nextItemInfo.MasterLUID.Value].Add(nextItemInfo);
                }

                TordeniaItemInfo itemInfo = cachedItemInfo[nextItemInfo.ItemCode];

                string checkItemQuantityUom2ValueForPickList = "N"; // default is N
                if (itemInfo.IsCatchWeightItem)
                {
                    if (itemInfo.UomToUseForSales == TordeniaUomToUse.UOM1AndUOM2 || itemInfo.UomToUseForSales == TordeniaUomToUse.UOM2)
                    {
                        checkItemQuantityUom2ValueForPickList = String.Format("{0}:{1}", nextItemInfo.PickListDocEntry, nextItemInfo.PickListLineID);
                    }
                }

                string fullItemsKey = string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}|{10}", nextItemInfo.ItemCode, nextItemInfo.LogisticUnitIdentKey, nextItemInfo.LocationCode, nextItemInfo.QualityStatusCode, nextItemInfo.ItemTransactionalInfoKey, nextItemInfo.QuantityPerUom,
                                        nextItemInfo.ListOfSerialNumbers == null || nextItemInfo.ListOfSerialNumbers.Count == 0 ? "No_Serial" : countRep.ToString(),
                                        checkItemQuantityUom2ValueForPickList, onlyConsolidateWithinSamePickList ? nextItemInfo.PickListDocEntry : 0,
                                        GetParentKeyPickingLogisticUnit(nextItemInfo, consolidateItems, listOfPickingLogisticUnitBasedOnLuids),
                                        nextItemInfo.ItemDescription);

                if (!nextItemInfoDictionary.ContainsKey(fullItemsKey))
                {
                    nextItemInfo.IsConsolidated = false;
                    nextItemInfoDictionary.Add(fullItemsKey, nextItemInfo);
                }
                else
                {
                    var itemToModify = nextItemInfoDictionary[fullItemsKey];
                    if (!itemToModify.IsConsolidated)
                    {
                        var copiedItemToModify = RuntimeHelper.DeepCopy(itemToModify);
                        itemToModify.ListOfPickingItemInfos.Add(copiedItemToModify);
                        itemToModify.IsConsolidated = true;
                        itemToModify.IsFullPallet = false;
                    }

                    nextItemInfo.IsFullPallet = false;
                    itemToModify.Quantity += nextItemInfo.Quantity;
                    // Rounds the running sum so repeated additions of fractional quantities keep
                    // the item's unit precision, for example 0.1 + 0.2 at 2 decimals.
                    itemToModify.Quantity = FormattingHelper.RoundSAPDecimal(itemToModify.Quantity, decimals);
                    if (nextItemInfo.QuantityUom2 != null)
                    {
                        itemToModify.QuantityUom2 = itemToModify.QuantityUom2.GetValueOrDefault() + nextItemInfo.QuantityUom2.Value;
                    }

                    itemToModify.ListOfPickingItemInfos.Add(nextItemInfo);
                }

                nextItemInfoDictionary[fullItemsKey].TotalQuantityToPick = currentQuantity - currentQuantityPicked;
            }

            // These storages collect entries by the key each ordering needs: by sequence, by
            // location code or by item code. The final builder combines them.
            Collection<PickingItemInfo> fullItemPalletsList = new Collection<PickingItemInfo>();
            TordeniaSortedDictionary<int, Collection<PickingItemInfo>> masterFullPalletStorage =
                new TordeniaSortedDictionary<int, Collection<PickingItemInfo>>();
            TordeniaSortedDictionary<int, Collection<PickingItemInfo>> masterPickFullLocationStorage =
                new TordeniaSortedDictionary<int, Collection<PickingItemInfo>>();
            TordeniaSortedDictionary<string, Collection<PickingItemInfo>> masterPickFullPickedLocationStorage =
                new TordeniaSortedDictionary<string, Collection<PickingItemInfo>>();
            TordeniaSortedDictionary<int, Collection<PickingItemInfo>> masterPickFullSequenceStorage =
                new TordeniaSortedDictionary<int, Collection<PickingItemInfo>>();
            TordeniaSortedDictionary<string, Collection<PickingItemInfo>> masterPickFullSequenceLocationStorage =
                new TordeniaSortedDictionary<string, Collection<PickingItemInfo>>();
            TordeniaSortedDictionary<string, Collection<PickingItemInfo>> masterPickProductLocationStorage =
                new TordeniaSortedDictionary<string, Collection<PickingItemInfo>>();
            // Master pallets are checked only if some full-pallet line carried a MasterLUID.
            if (palletRepresentantToPickingItemInfo.Keys.Count > 0)
            {
                string queryGetLuidsOnMasterPallets = SboCommands.GetLuidsOnMasterLuid(new Collection<int>(palletRepresentantToPickingItemInfo.Keys.ToList()), Connection.DbCultureInfo);
                TordeniaDictionary<int, Collection<int>> luidsOnMasterPallets = new TordeniaDictionary<int, Collection<int>>();
                // Lists every logistic unit on each master involved, so the check can see whether
                // every unit on the master is among the lines being picked.
                using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, queryGetLuidsOnMasterPallets, Connection))
                {
                    while (!recordset.EoF)
                    {
                        int luid = recordset.GetTypedValue<int>("LUID");
                        int masterLuid = recordset.GetTypedValue<int>("MasterLUID");
                        if (!luidsOnMasterPallets.ContainsKey(masterLuid))
                        {
                            luidsOnMasterPallets.Add(masterLuid, new Collection<int>());
                        }
                        luidsOnMasterPallets[masterLuid].Add(luid);

                        recordset.MoveNext();
                    }
                }

                // Masters the query returned no units for are skipped and aggregate nothing.
                foreach (int masterLuid in palletRepresentantToPickingItemInfo.Keys)
                {
                    if (luidsOnMasterPallets.ContainsKey(masterLuid))
                    {
                        bool isFullMasterPallet = true;
                        foreach (int luid in luidsOnMasterPallets[masterLuid])
                        {
                            // A master counts as full only when each of its units matches a line
                            // still flagged IsFullPallet. A line that was merged away had that
                            // flag cleared, so it makes the master not full.
                            if (palletRepresentantToPickingItemInfo[masterLuid].Count(l => l.IsFullPallet && l.LogisticUnitIdentKey.HasValue && l.LogisticUnitIdentKey.Value == luid) == 0)
                            {
                                isFullMasterPallet = false;
                                break;
                            }
                        }

                        // A full master must also pass the mono-pallet check before its lines are
                        // aggregated into one entry.
                        if (isFullMasterPallet && invProvider.IsMasterMonoPallet(masterLuid))
                        {
                            PickingItemInfo aggregatedPickingItemInfo = null;
                            foreach (PickingItemInfo pickingInfo in palletRepresentantToPickingItemInfo[masterLuid])
                            {
                                if (aggregatedPickingItemInfo == null)
                                {
                                    // The first line becomes the aggregate and is marked as a full
                                    // master SSCC. Later lines follow the same copy-then-sum
                                    // pattern as the key merge.
                                    aggregatedPickingItemInfo = pickingInfo;
                                    aggregatedPickingItemInfo.IsFullMasterSSCC = true;
                                }
                                else
                                {
                                    if (!aggregatedPickingItemInfo.IsConsolidated)
                                    {
                                        var copiedItemToModify = RuntimeHelper.DeepCopy(aggregatedPickingItemInfo);
                                        aggregatedPickingItemInfo.ListOfPickingItemInfos.Add(copiedItemToModify);
                                        aggregatedPickingItemInfo.IsConsolidated = true;
                                    }

                                    aggregatedPickingItemInfo.Quantity += pickingInfo.Quantity;
                                    if (pickingInfo.QuantityUom2 != null)
                                    {
                                        aggregatedPickingItemInfo.QuantityUom2 = aggregatedPickingItemInfo.QuantityUom2.GetValueOrDefault() + pickingInfo.QuantityUom2.Value;
                                    }

                                    var pickingItemInfoToAdd = pickingInfo;
                                    aggregatedPickingItemInfo.ListOfPickingItemInfos.Add(pickingItemInfoToAdd);
                                }
                            }

                            if (aggregatedPickingItemInfo != null)
                            {
                                // The aggregate goes into fullItemPalletsList, and the
                                // distribution step skips each entry sharing its MasterLUID.
                                fullItemPalletsList.Add(aggregatedPickingItemInfo);
                            }
                        }
                    }
                }
            }

            // Aggregated master pallets are filed by sequence with the other full pallets.
            foreach (var fullItemPalletInfo in fullItemPalletsList)
            {
                if (!masterFullPalletStorage.ContainsKey(fullItemPalletInfo.Sequence))
                {
                    masterFullPalletStorage.Add(fullItemPalletInfo.Sequence, new Collection<PickingItemInfo>());
                }
                masterFullPalletStorage[fullItemPalletInfo.Sequence].Add(fullItemPalletInfo);
            }

            // Each master pallet is represented by its first line, flagged full and mixed. Its
            // child list is rebuilt from a copy of itself followed by the other lines.
            foreach (List<PickingItemInfo> masterPallet in masterPallets.Values)
            {
                PickingItemInfo masterPalletInfo = masterPallet[0];
                masterPalletInfo.IsFullPallet = true;
                masterPalletInfo.ListOfPickingItemInfos = new Collection<PickingItemInfo>();
                masterPalletInfo.ListOfPickingItemInfos.Add(RuntimeHelper.DeepCopy(masterPalletInfo));
                for (int index = 1; index < masterPallet.Count; index++)
                {
                    masterPalletInfo.ListOfPickingItemInfos.Add(masterPallet[index]);
                }
                masterPalletInfo.IsFullMixedPallet = true;

                if (!masterFullPalletStorage.ContainsKey(masterPalletInfo.Sequence))
                {
                    masterFullPalletStorage.Add(masterPalletInfo.Sequence, new Collection<PickingItemInfo>());
                }
                masterFullPalletStorage[masterPalletInfo.Sequence].Add(masterPalletInfo);
            }

            // Distributes each merged or single entry into exactly one storage; the first rule
            // that matches wins.
            foreach (PickingItemInfo nextItemInfo in nextItemInfoDictionary.Values)
            {
                // An entry whose master pallet was aggregated is already represented by that
                // aggregate, so it is left out.
                if (nextItemInfo.MasterLUID != null && fullItemPalletsList.Count != 0 && fullItemPalletsList.Count(p => p.MasterLUID == nextItemInfo.MasterLUID) != 0)
                {
                    continue;
                }

                // A single, unmerged full pallet is kept whole under its sequence.
                if (nextItemInfo.IsFullPallet && !nextItemInfo.IsConsolidated)
                {
                    if (!masterFullPalletStorage.ContainsKey(nextItemInfo.Sequence))
                    {
                        masterFullPalletStorage.Add(nextItemInfo.Sequence, new Collection<PickingItemInfo>());
                    }
                    masterFullPalletStorage[nextItemInfo.Sequence].Add(nextItemInfo);
                    continue;
                }

                // Past this point the entry is picked as loose quantity, so the full-pallet flag
                // is cleared.
                nextItemInfo.IsFullPallet = false;

                if (IsOrderByItems(parameters.OrderBy) && fullItemsList.ContainsKey(nextItemInfo.ItemCode))
                {
                    if (!masterPickProductLocationStorage.ContainsKey(nextItemInfo.ItemCode))
                    {
                        masterPickProductLocationStorage.Add(nextItemInfo.ItemCode, new Collection<PickingItemInfo>());
                    }
                    masterPickProductLocationStorage[nextItemInfo.ItemCode].Add(nextItemInfo);
                    continue;
                }

                // Only the first entry per sequence from a full single-item pallet goes here.
                // Later ones with the same sequence continue to the rules below.
                if (mixedFullPalletsList.Count > 0 && mixedFullPalletsList.Contains(nextItemInfo) && !masterPickFullSequenceStorage.ContainsKey(nextItemInfo.Sequence))
                {
                    masterPickFullSequenceStorage.Add(nextItemInfo.Sequence, new Collection<PickingItemInfo>());
                    masterPickFullSequenceStorage[nextItemInfo.Sequence].Add(nextItemInfo);
                    continue;
                }

                // These orderings group loose entries by sequence.
                if (parameters.OrderBy == "FullLocationNoPick" || parameters.OrderBy == "SequenceLocationFullLUID")
                {
                    if (!masterPickFullLocationStorage.ContainsKey(nextItemInfo.Sequence))
                    {
                        masterPickFullLocationStorage.Add(nextItemInfo.Sequence, new Collection<PickingItemInfo>());
                    }
                    masterPickFullLocationStorage[nextItemInfo.Sequence].Add(nextItemInfo);
                    continue;
                }

                // Groups loose entries by storage location code.
                if (parameters.OrderBy == "FullPickedItemLocation" || parameters.OrderBy == "SequenceLocationFullLUID")
                {
                    if (!masterPickFullPickedLocationStorage.ContainsKey(nextItemInfo.LocationCode))
                    {
                        masterPickFullPickedLocationStorage.Add(nextItemInfo.LocationCode, new Collection<PickingItemInfo>());
                    }
                    masterPickFullPickedLocationStorage[nextItemInfo.LocationCode].Add(nextItemInfo);
                    continue;
                }

                // The fallback groups by item code when no other rule matched.
                if (!masterPickFullSequenceLocationStorage.ContainsKey(nextItemInfo.ItemCode))
                {
                    masterPickFullSequenceLocationStorage.Add(nextItemInfo.ItemCode, new Collection<PickingItemInfo>());
                }
                masterPickFullSequenceLocationStorage[nextItemInfo.ItemCode].Add(nextItemInfo);
            }

            // Custom ordering builds the general consolidated list from all storages and then
            // reorders it by the stored procedure's rows.
            if (isCustomSPCondition)
            {
                fullListOfItems.Clear();
                var fullItemsList2 = BuildFullNextItemsListForOtherSortingConsolidated(
                    fullPalletsList, masterFullPalletStorage, masterPickFullSequenceStorage, masterPickProductLocationStorage,
                    masterPickFullPickedLocationStorage, masterPickFullLocationStorage, masterPickFullSequenceLocationStorage, (currentQuantity - currentQuantityPicked), fullSequenceCheckList);
                fullListOfItems = BuildNextItemsListForCustomSorting(customPickListSortingList, fullItemsList2);
            }
            else
            {
                if (parameters.OrderBy == "FullLocationNoPick")
                {
                    fullListOfItems = BuildFullNextItemsListForFullSequenceNoLocForConsolidated(
                         masterFullPalletStorage, masterPickFullSequenceStorage, masterPickFullLocationStorage, masterPickProductLocationStorage);
                }
                else if (parameters.OrderBy == "FullPickedItemLocation")
                {
                    fullListOfItems = BuildFullnextItemsListFullPickedItemLocationConsolidated(
                         masterPickFullSequenceStorage, masterPickProductLocationStorage, masterPickFullPickedLocationStorage,
                         fullSequenceCheckList, masterFullPalletStorage);
                }
                else
                {
                    // Every ordering not handled above, including item-based ordering, uses the
                    // sequence-location builder.
                    fullListOfItems.Clear();
                    fullListOfItems = BuildFullnextItemsListSequenceLocationFullConsolidated(
                         masterPickFullSequenceStorage, masterPickFullLocationStorage,
                         masterPickProductLocationStorage, masterPickFullPickedLocationStorage, fullSequenceCheckList, masterFullPalletStorage);
                }
            }

            return fullListOfItems;
        }
    }
}
