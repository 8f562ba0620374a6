/*
 * Turns requested consumption lines for a production order into concrete stock rows, removes the
 * order's inventory locks and posts the consumption, and offers a chain of ProduceAndLock
 * overloads for receipts. ConsumeUsingLockedItems first loads the production line's stock in the
 * order GetInventoryForFEFO returns it. For each request it then either draws matching quantity
 * from that in-memory list, when no location is given, or asks the location provider which stock
 * at the given location to use, with ExtendConsumeList turning that answer into rows. Draws from
 * the in-memory list reduce its quantities, so later requests for the same stock see only what is
 * left, and lock removal always runs before Consume. Each ProduceAndLock overload fills defaults
 * and forwards to a fuller overload.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.Algorithms.ConsummationAlgorithms;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using SAPbobsCOM;
using BatchNumber = Fensanix.Sbo.Logex.Data.DataObjects.BatchNumber;
using ProduceItemsInLogisticUnit = Fensanix.Sbo.Logex.Data.Packages.ProduceItemsInLogisticUnit;
using InventoryItemInfo = Fensanix.Sbo.Logex.Data.DataObjects.InventoryItemInfo;
using ItemInfo = Fensanix.Sbo.Logex.Data.DataObjects.ItemInfo;
using ItemPackagingTypeInfo = Fensanix.Sbo.Logex.Data.DataObjects.ItemPackagingTypeInfo;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Production order provider whose consume and receipt members here build on the generic
    /// SboProductionOrderProvider for the Tordenia order and line types.
    /// </summary>
    public class TordeniaProductionOrderProvider : SboProductionOrderProvider<TordeniaProductionOrder, TordeniaProductionOrderLine>
    {
        /// <summary>
        /// Logger handed to FensanixErrors when the error for a stock shortfall is built.
        /// </summary>
        private static readonly ILog s_log;

        #region PRODUCTION ORDER - CONSUME

        /// <summary>
        /// Resolves each entry of cnsItemInfos into stock rows, removes inventory locks held under
        /// the production order, then posts all rows through Consume in one call. With
        /// onlyUnlockItemsFromConsumeList false every lock based on the order is removed; with true
        /// only locks for the item/location pairs that ended up in the rows. Throws when an entry
        /// without a location cannot be fully covered by matching stock, and that throw comes
        /// before any lock removal or Consume call.
        /// </summary>
        public void ConsumeUsingLockedItems(string prodLineCode, int prodOrderDocEntry, Collection<ConsumeItemInfo> cnsItemInfos,
            bool onlyUnlockItemsFromConsumeList)
        {
            var inventoryProvider = new TordeniaInventoryProvider(Connection);
            var locationProvider = new TordeniaOseStorageLocationProvider(Connection);
            // A separate provider instance on SboConnection performs the final Consume, not this
            // instance.
            var prodOrderProvider = new TordeniaProductionOrderProvider(SboConnection);
            var itemConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);

            // Item info per item code, fetched once from the cached connections provider and
            // reused for later entries of the same item.
            var itemsInfo = new TordeniaDictionary<string, TordeniaItemInfo>();
            // Decimal places per item code taken from the inventory rows; when an item appears in
            // several rows the last row's value wins, and items with no row fall back to 0 below.
            var numOfDecimals = new TordeniaDictionary<string, int>();
            // Location code mapped to the distinct item codes consumed there; filled only when
            // unlocking selectively.
            var locAndNotAllocatedItemCodes = new TordeniaDictionary<string, Collection<string>>();
            // In-memory copy of the line's stock; QuantityUsed here starts as the available
            // quantity and is drawn down as requests without a location are allocated.
            var allLocConsumeInfos = new Collection<ConsumeItemInfo>();
            // Rows collected from every request and passed to Consume at the end.
            var consumeInfosForConsumation = new Collection<ConsumeItemInfo>();
            string itemProdLine = prodLineCode;

            // The record set is read forward until EoF and disposed by the using block; MoveNext
            // must run on each pass or the loop would never end.
            using (var inventory = inventoryProvider.GetInventoryForFEFO(itemProdLine))
            {
                while (!inventory.EoF)
                {
                    // Each stock record becomes a ConsumeItemInfo whose used quantities hold what
                    // is available, not what is consumed.
                    var consumeItemInfo = new ConsumeItemInfo
                    {
                        BatchNumber1 = inventory.BatchNumber,
                        BatchNumber2 = inventory.BatchNumber2,
                        BestBeforeDate = inventory.BestBeforeDate,
                        ItemCode = inventory.ItemCode,
                        ItemDescription = inventory.ItemName,
                        LocationCode = inventory.StorLocCode,
                        LogisticUnitIdentKey = inventory.LUID,
                        QualityStatusCode = inventory.QualityStatusCode,
                        QuantityUsed = inventory.Quantity,
                        QuantityUom2Used = inventory.QuantityUom2,
                        SSCC = inventory.SSCC
                    };
                    // Every record is added, including records of items that are not requested,
                    // because matching against the requests happens later.
                    allLocConsumeInfos.Add(consumeItemInfo);
                    numOfDecimals[inventory.ItemCode] = SystemInt32Convertor.ObjectToInt(inventory["UomDecimals"], 6, 6);
                    inventory.MoveNext();
                }
            }

            // The same dictionary and the same consumeFlag variable are handed to every
            // GetItemsToConsumeExtended call in the loop, so whatever one call leaves in them is
            // seen by the next.
            var dictItemConsAlgos = new TordeniaDictionary<string, IConsumptionAlgorithm>();
            bool consumeFlag = false;

            foreach (var consInfo in cnsItemInfos)
            {
                if (!itemsInfo.ContainsKey(consInfo.ItemCode))
                {
                    itemsInfo.Add(consInfo.ItemCode, itemConnectionsProvider.GetCachedItemInfo(consInfo.ItemCode));
                }

                // Local remainders of the request; they are reduced as stock is allocated and must
                // fall below 0.000001 for a request without a location to succeed.
                double quantityUsed = consInfo.QuantityUsed;
                double quantityWaste = consInfo.QuantityWaste;
                double? quantityUom2Used = consInfo.QuantityUom2Used;
                double? quantityUom2Waste = consInfo.QuantityUom2Waste;

                TordeniaItemInfo currItemInfo = itemsInfo[consInfo.ItemCode];
                // Items that had no stock record are rounded with 0 decimal places.
                if (!numOfDecimals.TryGetValue(consInfo.ItemCode, out var itemQuantityDecimals)) itemQuantityDecimals = 0;

                // Without a location the request is met from the in-memory stock list, matching on
                // both batch numbers, best-before date and logistic unit.
                if (string.IsNullOrEmpty(consInfo.LocationCode)) //Location is not specified... not allocated...
                {
                    // 0.000001 is the threshold used throughout for treating a quantity as
                    // non-zero; a request with neither used nor waste quantity skips allocation
                    // and also passes the shortfall check.
                    if (quantityUsed >= 0.000001 || quantityWaste >= 0.000001)
                    {
                        foreach (var iteminfo in allLocConsumeInfos)
                        {
                            // Stock rows are scanned in list order, which is the order the FEFO
                            // query returned them, and rows already drawn down below the threshold
                            // are skipped.
                            if (iteminfo.QuantityUsed >= 0.000001 && iteminfo.ItemCode == consInfo.ItemCode)
                            {
                                // Batch numbers match when equal or when both are null or empty,
                                // so a null batch on one side matches an empty one on the other;
                                // best-before date and logistic unit key must be exactly equal.
                                if ((string.IsNullOrEmpty(iteminfo.BatchNumber1) && string.IsNullOrEmpty(consInfo.BatchNumber1))
                                    || iteminfo.BatchNumber1 == consInfo.BatchNumber1)
                                    if ((string.IsNullOrEmpty(iteminfo.BatchNumber2) && string.IsNullOrEmpty(consInfo.BatchNumber2))
                                        || iteminfo.BatchNumber2 == consInfo.BatchNumber2)
                                        if (iteminfo.BestBeforeDate == consInfo.BestBeforeDate)
                                            if (iteminfo.LogisticUnitIdentKey == consInfo.LogisticUnitIdentKey)
                                            {
                                                // The new row takes its stock identity from the
                                                // stock row but its line number from the request.
                                                var allocatedConsInfo = new ConsumeItemInfo
                                                {
                                                    BatchNumber1 = iteminfo.BatchNumber1,
                                                    BatchNumber2 = iteminfo.BatchNumber2,
                                                    BestBeforeDate = iteminfo.BestBeforeDate,
                                                    ItemCode = iteminfo.ItemCode,
                                                    ItemDescription = iteminfo.ItemDescription,
                                                    LocationCode = iteminfo.LocationCode,
                                                    LogisticUnitIdentKey = iteminfo.LogisticUnitIdentKey,
                                                    QualityStatusCode = iteminfo.QualityStatusCode,
                                                    LineNum = consInfo.LineNum
                                                };

                                                // Used quantity is taken first: the allocated amount
                                                // is the smaller of what the stock row still has and
                                                // what the request still needs, and both are reduced
                                                // by it. Example with 0 decimals: stock 10 and
                                                // request 7 give a row of 7, leaving stock 3 and
                                                // request 0.
                                                if (quantityUsed >= 0.000001)
                                                {
                                                    allocatedConsInfo.QuantityUsed =
                                                        FormattingHelper.RoundSAPDecimal(
                                                            Math.Min(iteminfo.QuantityUsed, quantityUsed),
                                                            itemQuantityDecimals);
                                                    iteminfo.QuantityUsed =
                                                        FormattingHelper.RoundSAPDecimal(
                                                            iteminfo.QuantityUsed - allocatedConsInfo.QuantityUsed,
                                                            itemQuantityDecimals);
                                                    quantityUsed =
                                                        FormattingHelper.RoundSAPDecimal(
                                                            quantityUsed - allocatedConsInfo.QuantityUsed,
                                                            itemQuantityDecimals);

                                                    // For catch-weight items the second unit is
                                                    // allocated the same way but independently of the
                                                    // first: the row takes min(stock UOM2, remaining
                                                    // UOM2 requested), not a share in proportion to the
                                                    // quantity, and both nullable values must have a
                                                    // value here or .Value throws.
                                                    if (currItemInfo.IsCatchWeightItem)
                                                    {
                                                        allocatedConsInfo.QuantityUom2Used =
                                                            FormattingHelper.RoundSAPDecimal(
                                                                Math.Min(iteminfo.QuantityUom2Used.Value, quantityUom2Used.Value),
                                                                currItemInfo.Uom2Decimals);

                                                        iteminfo.QuantityUom2Used =
                                                            FormattingHelper.RoundSAPDecimal(
                                                                iteminfo.QuantityUom2Used.Value -
                                                                (allocatedConsInfo.QuantityUom2Used.Value),
                                                                currItemInfo.Uom2Decimals);

                                                        quantityUom2Used =
                                                            FormattingHelper.RoundSAPDecimal(
                                                                quantityUom2Used.Value - (allocatedConsInfo.QuantityUom2Used.Value),
                                                                currItemInfo.Uom2Decimals);
                                                    }

                                                    // The request's serial numbers are copied whole to
                                                    // each row that receives used quantity for it.
                                                    allocatedConsInfo.ListOfSerialNumbersUsed = consInfo.ListOfSerialNumbersUsed;
                                                }

                                                // Waste draws on the same available quantity, the
                                                // stock row's QuantityUsed, after used quantity has
                                                // taken its share. Example: stock 10, used 7 and
                                                // waste 5 give used 7 and waste 3 on this row,
                                                // leaving waste 2 for the next matching row.
                                                if (quantityWaste >= 0.000001)
                                                {
                                                    allocatedConsInfo.QuantityWaste =
                                                        FormattingHelper.RoundSAPDecimal(
                                                            Math.Min(iteminfo.QuantityUsed, quantityWaste),
                                                            itemQuantityDecimals);
                                                    iteminfo.QuantityUsed =
                                                        FormattingHelper.RoundSAPDecimal(
                                                            iteminfo.QuantityUsed - allocatedConsInfo.QuantityWaste,
                                                            itemQuantityDecimals);
                                                    quantityWaste =
                                                        FormattingHelper.RoundSAPDecimal(
                                                            quantityWaste - allocatedConsInfo.QuantityWaste, itemQuantityDecimals);

                                                    // Catch-weight waste likewise reduces the stock
                                                    // row's QuantityUom2Used, which is the only
                                                    // second-unit pool the row has.
                                                    if (currItemInfo.IsCatchWeightItem)
                                                    {
                                                        allocatedConsInfo.QuantityUom2Waste = FormattingHelper.RoundSAPDecimal(
                                                            Math.Min(iteminfo.QuantityUom2Used.Value, quantityUom2Waste.Value),
                                                            currItemInfo.Uom2Decimals);

                                                        iteminfo.QuantityUom2Used = FormattingHelper.RoundSAPDecimal(
                                                            iteminfo.QuantityUom2Used.Value - (allocatedConsInfo.QuantityUom2Waste.Value),
                                                            currItemInfo.Uom2Decimals);

                                                        quantityUom2Waste = FormattingHelper.RoundSAPDecimal(
                                                            quantityUom2Waste.Value - (allocatedConsInfo.QuantityUom2Waste.Value),
                                                            currItemInfo.Uom2Decimals);
                                                    }
                                                }

                                                allocatedConsInfo.SSCC = iteminfo.SSCC;
                                                consumeInfosForConsumation.Add(allocatedConsInfo);
                                                // Scanning stops once both remainders are below the
                                                // threshold; otherwise the next matching stock row
                                                // is tried.
                                                if (quantityUsed < 0.000001 && quantityWaste < 0.000001)
                                                    break;
                                            }
                            }
                        }
                    }

                    // Any remainder left after all stock rows is an error; rows already added for
                    // this request stay in the local list, but the throw leaves the method before
                    // anything is unlocked or consumed.
                    if (quantityUsed >= 0.000001 ||
                                    quantityWaste >= 0.000001) // still not all stock is found to be consumed -- error
                        throw new FensanixException(
                            FensanixErrors.NotAllStockToConsumeForItemIsFound(s_log, consInfo.ItemCode));
                }
                else //found input on location
                {
                    // With a location, stock selection is left to the location provider; the used
                    // quantity is looked up with a DocumentRef built from type "202" and this
                    // order's DocEntry, the same type the lock removal below uses.
                    if (quantityUsed >= 0.000001)
                    {
                        var baseRef = new DocumentRef(202.ToString(), prodOrderDocEntry);
                        var uom2StillNotConsumed = quantityUom2Used;
                        var invItemInfos = locationProvider.GetItemsToConsumeExtended(consInfo.LocationCode, null,
                            consInfo.ItemCode, null, null, null, null, baseRef, quantityUsed, false, ref consumeFlag, dictItemConsAlgos);

                        if (invItemInfos != null && invItemInfos.Count > 0)
                        {
                            // ExtendConsumeList appends one row per returned stock entry and
                            // reports the total quantity and the summed second-unit quantity.
                            double actuallyConsumed = ExtendConsumeList(consumeInfosForConsumation, invItemInfos, false,
                                out double? qtyUom2Consumed, consInfo.LineNum);

                            var quantityDifference =
                                FormattingHelper.RoundSAPDecimal(quantityUsed - actuallyConsumed,
                                    itemQuantityDecimals);
                            // If the returned stock carries less second-unit quantity than
                            // requested, the gap is added to the last row just appended, which
                            // belongs to this request, so the posted UOM2 adds up to the request.
                            // Example: requested 12.5 and returned 12.0 give the last row 0.5
                            // more; a surplus is left as returned. Both nullable values must have
                            // a value here.
                            if (currItemInfo.IsCatchWeightItem)
                            {
                                uom2StillNotConsumed =
                                    FormattingHelper.RoundSAPDecimal(uom2StillNotConsumed.Value - qtyUom2Consumed.Value,
                                        currItemInfo.Uom2Decimals);
                                if (uom2StillNotConsumed.Value >= 0.000001)
                                {
                                    ConsumeItemInfo lastConsumeItem =
                                        consumeInfosForConsumation[consumeInfosForConsumation.Count - 1];
                                    lastConsumeItem.QuantityUom2Used += uom2StillNotConsumed;
                                }
                            }
                        }
                    }

                    // Waste at a location is looked up with a "FREE" base reference and document
                    // entry 0 instead of the production order, and its rows carry the quantity in
                    // the waste fields.
                    if (quantityWaste >= 0.000001)
                    {
                        var baseRef = new DocumentRef("FREE", 0);
                        var invItemInfos1 = locationProvider.GetItemsToConsumeExtended(consInfo.LocationCode, null,
                            consInfo.ItemCode, null, null, null, null, baseRef, quantityWaste, false, ref consumeFlag, dictItemConsAlgos);

                        if (invItemInfos1 != null && invItemInfos1.Count > 0)
                        {
                            var wasteUom2StillNotConsumed = quantityUom2Waste;
                            double actuallyWasted = ExtendConsumeList(consumeInfosForConsumation, invItemInfos1, true, out double? qtyUom2Wasted,
                                consInfo.LineNum);

                            var quantityDifference1 = FormattingHelper.RoundSAPDecimal(quantityWaste - actuallyWasted,
                                itemQuantityDecimals);
                            if (currItemInfo.IsCatchWeightItem)
                            {
                                wasteUom2StillNotConsumed = FormattingHelper.RoundSAPDecimal(
                                    wasteUom2StillNotConsumed.Value - qtyUom2Wasted.Value, currItemInfo.Uom2Decimals);
                            }
                        }
                    }
                }
            }

            var invProvider = new TordeniaInventoryLockingDetailProvider(Connection);
            // Either every lock based on this order is removed, or only the locks for the
            // item/location pairs present in the rows.
            if (!onlyUnlockItemsFromConsumeList)
            {
                invProvider.RemoveInventoryLockingByBase(
                    202.ToString(),
                    new[] { prodOrderDocEntry });
            }
            else
            {
                // The location-to-items map keeps each item code once per location; with no rows
                // nothing is unlocked.
                if (consumeInfosForConsumation.Count > 0)
                {
                    foreach (var item in consumeInfosForConsumation)
                    {
                        if (!locAndNotAllocatedItemCodes.ContainsKey(item.LocationCode))
                        {
                            locAndNotAllocatedItemCodes.Add(item.LocationCode, new Collection<string>());
                        }

                        if (!locAndNotAllocatedItemCodes[item.LocationCode].Contains(item.ItemCode))
                        {
                            locAndNotAllocatedItemCodes[item.LocationCode].Add(item.ItemCode);
                        }
                    }

                    invProvider.RemoveInventoryLockingByBaseAndItemLocation(
                        202.ToString(),
                        prodOrderDocEntry, locAndNotAllocatedItemCodes);
                }
            }

            // All rows from every request are posted in a single call, and only when at least one
            // row exists.
            if (consumeInfosForConsumation.Count > 0)
                prodOrderProvider.Consume(prodOrderDocEntry, consumeInfosForConsumation, false);
        }

        /// <summary>
        /// Appends one ConsumeItemInfo per inventory entry to cnsItemInfos and returns the summed
        /// Quantity; waste selects whether quantities go to the used fields or the waste fields.
        /// Every row gets currentLineNum, and the summed second-unit quantity goes out through
        /// qtyUom2Consumed.
        /// </summary>
        private static double ExtendConsumeList(Collection<ConsumeItemInfo> cnsItemInfos,
            Collection<InventoryItemInfo> invItemInfos, bool waste, out double? qtyUom2Consumed, int? currentLineNum)
        {
            double result = 0;
            qtyUom2Consumed = null;
            foreach (var invItemInfo in invItemInfos)
            {
                var consumeItemInfo = new ConsumeItemInfo
                {
                    BatchNumber1 = invItemInfo.BatchNumber,
                    BatchNumber2 = invItemInfo.SecondBatchNumber,
                    BestBeforeDate = invItemInfo.BestBeforeDate,
                    ItemCode = invItemInfo.ItemCode,
                    ItemDescription = invItemInfo.ItemDescription,
                    LocationCode = invItemInfo.LocationCode,
                    LogisticUnitIdentKey = invItemInfo.LogisticUnitIdentKey,
                    QualityStatusCode = invItemInfo.QualityStatusCode,
                    SSCC = invItemInfo.SSCC,
                    LineNum = currentLineNum
                };

                if (!waste) consumeItemInfo.QuantityUom2Used = invItemInfo.QuantityUom2;
                else consumeItemInfo.QuantityUom2Waste = invItemInfo.QuantityUom2;
                if (!waste) consumeItemInfo.QuantityUsed = invItemInfo.Quantity;
                else consumeItemInfo.QuantityWaste = invItemInfo.Quantity;
                cnsItemInfos.Add(consumeItemInfo);
                result += invItemInfo.Quantity;

                // The first entry sets the UOM2 total and later entries add to it, so an empty
                // input leaves qtyUom2Consumed null.
                if (!qtyUom2Consumed.HasValue)
                    qtyUom2Consumed = invItemInfo.QuantityUom2;
                else
                    qtyUom2Consumed += invItemInfo.QuantityUom2;
            }

            return result;
        }

        #endregion PRODUCTION ORDER - CONSUME

        #region PRODUCTION ORDER - RECEIPT FROM PRODUCTION

        /// <summary>
        /// Single-result overload without a by-product line number; forwards null for
        /// lineNumByProduct and a throwaway list for consumed items, while the caller's produced
        /// list is passed through by reference.
        /// </summary>
        public InventoryItemInfo ProduceAndLock(
            int productionOrderDocEntry,
            double quantityToProduce,
            int depth,
            string storageLocationLogisticCarriers,
            string logisticCarrierCode,
            int? luid,
            bool setLUID,
            string itemCodeToProduce,
            string outputLocationCode,
            Collection<ItemTransactionalPackagingTypeInfo> listOfPackagingTypes,
            TordeniaDictionary<string, GeneratedBatchAndBestBeforeDateInfo> batchInfo,
            Collection<string> listOfSerialNumbers,
            Collection<ItemTransactionalBatchAttributeInfo> listOfTransactionalBatchAttributeInfos,
            double? quantityUom2ToProduce,
            ref List<InventoryItemInfo> alreadyProducedWithinTransaction)
        {
            List<InventoryItemInfo> @out = null;
            return ProduceAndLock(
                productionOrderDocEntry,
                quantityToProduce,
                depth,
                storageLocationLogisticCarriers,
                logisticCarrierCode,
                luid,
                setLUID,
                itemCodeToProduce,
                outputLocationCode,
                listOfPackagingTypes,
                batchInfo,
                listOfSerialNumbers,
                listOfTransactionalBatchAttributeInfos,
                quantityUom2ToProduce,
                null,
                ref @out,
                ref alreadyProducedWithinTransaction);
        }

        /// <summary>
        /// Single-result overload with a by-product line number; both the consumed and the produced
        /// lists are local and thrown away, so the caller sees neither.
        /// </summary>
        public InventoryItemInfo ProduceAndLock(
            int productionOrderDocEntry,
            double quantityToProduce,
            int depth,
            string storageLocationLogisticCarriers,
            string logisticCarrierCode,
            int? luid,
            bool setLUID,
            string itemCodeToProduce,
            string outputLocationCode,
            Collection<ItemTransactionalPackagingTypeInfo> listOfPackagingTypes,
            TordeniaDictionary<string, GeneratedBatchAndBestBeforeDateInfo> batchInfo,
            Collection<string> listOfSerialNumbers,
            Collection<ItemTransactionalBatchAttributeInfo> listOfTransactionalBatchAttributeInfos,
            double? quantityUom2ToProduce, int? lineNumByProduct)
        {
            List<InventoryItemInfo> @out = null;
            List<InventoryItemInfo> @out2 = null;
            return ProduceAndLock(
                productionOrderDocEntry,
                quantityToProduce,
                depth,
                storageLocationLogisticCarriers,
                logisticCarrierCode,
                luid,
                setLUID,
                itemCodeToProduce,
                outputLocationCode,
                listOfPackagingTypes,
                batchInfo,
                listOfSerialNumbers,
                listOfTransactionalBatchAttributeInfos,
                quantityUom2ToProduce,
                lineNumByProduct,
                ref @out,
                ref @out2);
        }

        /// <summary>
        /// Single-result overload taking both transaction lists by reference; asks for one logistic
        /// unit and returns the first produced entry, or null when the list overload returns null
        /// or an empty list.
        /// </summary>
        public InventoryItemInfo ProduceAndLock(
            int productionOrderDocEntry,
            double quantityToProduce,
            int depth,
            string storageLocationLogisticCarriers,
            string logisticCarrierCode,
            int? luid,
            bool setLUID,
            string itemCodeToProduce,
            string outputLocationCode,
            Collection<ItemTransactionalPackagingTypeInfo> listOfPackagingTypes,
            TordeniaDictionary<string, GeneratedBatchAndBestBeforeDateInfo> batchInfo,
            Collection<string> listOfSerialNumbers,
            Collection<ItemTransactionalBatchAttributeInfo> listOfTransactionalBatchAttributeInfos,
            double? quantityUom2ToProduce, int? lineNumByProduct,
            ref List<InventoryItemInfo> alreadyConsumedWithinTransaction,
            ref List<InventoryItemInfo> alreadyProducedWithinTransaction)
        {
            List<InventoryItemInfo> list = ProduceAndLock(
                productionOrderDocEntry,
                quantityToProduce,
                depth,
                storageLocationLogisticCarriers,
                logisticCarrierCode,
                luid,
                setLUID,
                itemCodeToProduce,
                outputLocationCode,
                listOfPackagingTypes,
                batchInfo,
                listOfSerialNumbers,
                listOfTransactionalBatchAttributeInfos,
                quantityUom2ToProduce,
                lineNumByProduct,
                1,
                ref alreadyConsumedWithinTransaction,
                ref alreadyProducedWithinTransaction);
            if (list != null && list.Count > 0)
                return list[0];

            return null;
        }

        /// <summary>
        /// List overload with an explicit split count; forwards everything to the overload that
        /// also returns a List&lt;int&gt; through an out parameter, and throws that list away.
        /// </summary>
        public List<InventoryItemInfo> ProduceAndLock(int productionOrderDocEntry,
            double quantityToProduce,
            int depth,
            string storageLocationLogisticCarriers,
            string logisticCarrierCode,
            int? luid,
            bool setLUID,
            string itemCodeToProduce,
            string outputLocationCode,
            Collection<ItemTransactionalPackagingTypeInfo> listOfPackagingTypes,
            TordeniaDictionary<string, GeneratedBatchAndBestBeforeDateInfo> batchInfo,
            Collection<string> listOfSerialNumbers,
            Collection<ItemTransactionalBatchAttributeInfo> listOfTransactionalBatchAttributeInfos,
            double? quantityUom2ToProduce,
            int? lineNumByProduct, int splitInNrOfLogUnits, ref List<InventoryItemInfo> alreadyConsumedWithinTransaction, ref List<InventoryItemInfo> alreadyProducedWithinTransaction)
        {
            List<int> @out = null;
            return ProduceAndLock(
                productionOrderDocEntry,
                quantityToProduce,
                depth,
                storageLocationLogisticCarriers,
                logisticCarrierCode,
                luid,
                setLUID,
                itemCodeToProduce,
                outputLocationCode,
                listOfPackagingTypes,
                batchInfo,
                listOfSerialNumbers,
                listOfTransactionalBatchAttributeInfos,
                quantityUom2ToProduce,
                lineNumByProduct,
                splitInNrOfLogUnits,
                ref alreadyConsumedWithinTransaction,
                ref alreadyProducedWithinTransaction,
                out @out);
        }

        #endregion
    }
}
