/*
 * Posts consumption against a production order and releases inventory locks, and offers a set of
 * overloads for producing output. ConsumeUsingLockedItems reads one inventory dataset, turns each
 * requested ConsumeItemInfo into concrete stock entries, removes the matching locks and posts the
 * entries through a second provider instance. Requests with no location are matched against the
 * inventory rows read up front, and those rows are drawn down in place. Requests with a location
 * are resolved by the storage location provider and converted by ExtendConsumeList. The
 * ProduceAndLock overloads fill in defaults and chain, each one calling the next broader one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.Algorithms.ConsummationAlgorithms;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Fensanix - Provider for Production Order needed within Logistic Execution.
    /// </summary>
    public partial class TordeniaProductionOrderProvider : SboProductionOrderProvider<TordeniaProductionOrder, TordeniaProductionOrderLine>
    {
        #region Methods

        #region Public Methods

        #region Consumption/Unlocking

        /// <summary> Method used to unlock gi/ge and lock in free for execution zone after consumption by items. </summary>
        public void ConsumeUsingLockedItems(string prodLineCode, int prodOrderDocEntry, Collection<ConsumeItemInfo> cnsItemInfos,
            bool onlyUnlockItemsFromConsumeList)
        {
            // Helper providers are built once per call; the production order provider is built on
            // SboConnection rather than Connection and is used only for the final Consume posting.
            var tordeniaInventoryProvider = new TordeniaInventoryProvider(this.Connection);
            var tordeniaOseStorageLocationProvider = new TordeniaOseStorageLocationProvider(this.Connection);
            var tordeniaProductionOrderProvider = new TordeniaProductionOrderProvider(this.SboConnection);
            var tordeniaItemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
            // Per-call lookups: item info and UoM decimals keyed by item code, and for selective
            // unlocking a map from location code to the item codes consumed there.
            var itemInfos = new TordeniaDictionary<string, TordeniaItemInfo>();
            var itemDecimals = new TordeniaDictionary<string, int>();
            var dicItemLocs = new TordeniaDictionary<string, Collection<string>>();
            var item = new Collection<ConsumeItemInfo>();
            var itemId = prodLineCode;
            // Reads the inventory rows once, passing prodLineCode as the first argument and null
            // or false for every other filter; the using block disposes the dataset once the loop
            // ends.
            using (var dtInventory = tordeniaInventoryProvider.GetInventoryForFEFO(itemId, null, null, null, null, null, null, null, false))
            {
                while (!dtInventory.EoF)
                {
                    // Each inventory row becomes a ConsumeItemInfo whose QuantityUsed and
                    // QuantityUom2Used hold the available balance, not a consumed amount.
                    var consumeItem = new ConsumeItemInfo
                                          {
                                              BatchNumber1 = dtInventory.BatchNumber,
                                              BatchNumber2 = dtInventory.BatchNumber2,
                                              BestBeforeDate = dtInventory.BestBeforeDate,
                                              ItemCode = dtInventory.ItemCode,
                                              ItemDescription = dtInventory.ItemName,
                                              LocationCode = dtInventory.StorLocCode,
                                              LogisticUnitIdentKey = dtInventory.LUID,
                                              QualityStatusCode = dtInventory.QualityStatusCode,
                                              QuantityUsed = dtInventory.Quantity,
                                              QuantityUom2Used = dtInventory.QuantityUom2,
                                              SSCC = dtInventory.SSCC,
                                          };
                    // The no-location branch below reduces these balances in place, so stock taken
                    // for one request is no longer available to later requests in cnsItemInfos.
                    item.Add(consumeItem);

                    // Stores the UoM decimals per item code; when several rows share an item code,
                    // the last row read wins.
                    itemDecimals[dtInventory.ItemCode] = SystemInt32Convertor.ObjectToInt(dtInventory["UomDecimals"], 6, 6);
                    dtInventory.MoveNext();
                }
            }

            // One dictionary is passed to every GetItemsToConsumeExtended call in this invocation,
            // so all requests share it.
            var dicDataForFEFO = new TordeniaDictionary<string, IConsumptionAlgorithm>();
            var consumedInventory = new Collection<ConsumeItemInfo>();

            // Requests are handled in the order given; each one either fills its quantities or
            // throws in the no-location branch.
            foreach (var cnsItemInfo in cnsItemInfos)
            {
                // Item info is fetched only once per distinct item code and reused for later
                // requests of the same item.
                if (!itemInfos.ContainsKey(cnsItemInfo.ItemCode))
                {
                    itemInfos.Add(cnsItemInfo.ItemCode, tordeniaItemAllConnectionsProvider.GetCachedItemInfo(cnsItemInfo.ItemCode));
                }

                var quantityToConsume = cnsItemInfo.QuantityUsed;
                var quantityToWaste = cnsItemInfo.QuantityWaste;
                var quantityUom2ToConsume = cnsItemInfo.QuantityUom2Used;
                var quantityUom2ToWaste = cnsItemInfo.QuantityUom2Waste;
                int decimals;
                var itemInfo = itemInfos[cnsItemInfo.ItemCode];
                // Items that did not appear in the inventory read get 0 decimals, so their
                // quantities are rounded to whole units.
                if (!itemDecimals.TryGetValue(cnsItemInfo.ItemCode, out decimals))
                {
                    decimals = 0;
                }

                // Without a location the request is matched against the rows read earlier; with a
                // location the storage location provider picks the stock.
                if (String.IsNullOrEmpty(cnsItemInfo.LocationCode))
                {
                    // Throughout, 0.000001 is the threshold below which a quantity counts as zero.
                    if (quantityToConsume >= 0.000001 || quantityToWaste >= 0.000001)
                    {
                        foreach (var locItem in item)
                        {
                            // Rows already drawn down to zero are skipped, as are rows for other
                            // items.
                            if (locItem.QuantityUsed >= 0.000001 && locItem.ItemCode == cnsItemInfo.ItemCode)
                            {
                                // Two batch numbers match when they are equal or when both are
                                // null or empty, so null and empty count as the same.
                                if ((string.IsNullOrEmpty(locItem.BatchNumber1) && string.IsNullOrEmpty(cnsItemInfo.BatchNumber1)) ||
                                    locItem.BatchNumber1 == cnsItemInfo.BatchNumber1)
                                {
                                    if ((string.IsNullOrEmpty(locItem.BatchNumber2) && string.IsNullOrEmpty(cnsItemInfo.BatchNumber2)) ||
                                        locItem.BatchNumber2 == cnsItemInfo.BatchNumber2)
                                    {
                                        // Best-before date and LUID must match exactly, so a
                                        // request that names a logistic unit only takes stock from
                                        // that unit.
                                        if (locItem.BestBeforeDate == cnsItemInfo.BestBeforeDate && locItem.LogisticUnitIdentKey == cnsItemInfo.LogisticUnitIdentKey)
                                        {
                                            // The new entry copies the stock identity from the row
                                            // and the production order line number from the
                                            // request; quantities are set below.
                                            var consumeItem = new ConsumeItemInfo
                                                                  {
                                                                      BatchNumber1 = locItem.BatchNumber1,
                                                                      BatchNumber2 = locItem.BatchNumber2,
                                                                      BestBeforeDate = locItem.BestBeforeDate,
                                                                      ItemCode = locItem.ItemCode,
                                                                      ItemDescription = locItem.ItemDescription,
                                                                      LocationCode = locItem.LocationCode,
                                                                      LogisticUnitIdentKey = locItem.LogisticUnitIdentKey,
                                                                      QualityStatusCode = locItem.QualityStatusCode,
                                                                      LineNum = cnsItemInfo.LineNum
                                                                  };

                                            // Consumption takes min(row balance, remaining); for
                                            // example, a balance of 5 with 8 requested gives 5,
                                            // leaves the row at 0 and carries 3 on to the next
                                            // matching row.
                                            if (quantityToConsume >= 0.000001)
                                            {
                                                consumeItem.QuantityUsed = FormattingHelper.RoundSAPDecimal(Math.Min(locItem.QuantityUsed, quantityToConsume), decimals);
                                                locItem.QuantityUsed = FormattingHelper.RoundSAPDecimal(locItem.QuantityUsed - consumeItem.QuantityUsed, decimals);
                                                quantityToConsume = FormattingHelper.RoundSAPDecimal(quantityToConsume - consumeItem.QuantityUsed, decimals);

                                                // For catch-weight items the second-UoM quantity is
                                                // drawn down in parallel with the first and rounded
                                                // to Uom2Decimals.
                                                if (itemInfo.IsCatchWeightItem)
                                                {
                                                    consumeItem.QuantityUom2Used =
                                                        FormattingHelper.RoundSAPDecimal(
                                                            Math.Min(locItem.QuantityUom2Used.Value, quantityUom2ToConsume.Value),
                                                            itemInfo.Uom2Decimals);
                                                    locItem.QuantityUom2Used =
                                                        FormattingHelper.RoundSAPDecimal(locItem.QuantityUom2Used.Value - consumeItem.QuantityUom2Used.Value,
                                                            itemInfo.Uom2Decimals);
                                                    quantityUom2ToConsume =
                                                        FormattingHelper.RoundSAPDecimal(quantityUom2ToConsume.Value - consumeItem.QuantityUom2Used.Value, itemInfo.Uom2Decimals);
                                                }

                                                // Every split entry that takes consumption gets the
                                                // request's full serial number list.
                                                consumeItem.ListOfSerialNumbersUsed = cnsItemInfo.ListOfSerialNumbersUsed;
                                            }

                                            // Waste draws on the same row balance after
                                            // consumption; for example, a balance of 10 with 4
                                            // consumed and 3 wasted leaves 3 on the row.
                                            if (quantityToWaste >= 0.000001)
                                            {
                                                consumeItem.QuantityWaste = FormattingHelper.RoundSAPDecimal(Math.Min(locItem.QuantityUsed, quantityToWaste), decimals);
                                                locItem.QuantityUsed = FormattingHelper.RoundSAPDecimal(locItem.QuantityUsed - consumeItem.QuantityWaste, decimals);
                                                quantityToWaste = FormattingHelper.RoundSAPDecimal(quantityToWaste - consumeItem.QuantityWaste, decimals);

                                                if (itemInfo.IsCatchWeightItem)
                                                {
                                                    consumeItem.QuantityUom2Waste =
                                                        FormattingHelper.RoundSAPDecimal(
                                                            Math.Min(locItem.QuantityUom2Used.Value, quantityUom2ToWaste.Value),
                                                            itemInfo.Uom2Decimals);
                                                    locItem.QuantityUom2Used =
                                                        FormattingHelper.RoundSAPDecimal(locItem.QuantityUom2Used.Value - consumeItem.QuantityUom2Waste.Value,
                                                            itemInfo.Uom2Decimals);
                                                    quantityUom2ToWaste =
                                                        FormattingHelper.RoundSAPDecimal(quantityUom2ToWaste.Value - consumeItem.QuantityUom2Waste.Value, itemInfo.Uom2Decimals);
                                                }
                                            }

                                            // The entry is recorded whether it carries
                                            // consumption, waste or both.
                                            consumeItem.SSCC = locItem.SSCC;
                                            consumedInventory.Add(consumeItem);
                                            // The scan stops at the first row that satisfies both
                                            // remaining quantities; otherwise it continues through
                                            // the later matching rows.
                                            if (quantityToConsume < 0.000001 && quantityToWaste < 0.000001)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Any quantity left after all matching rows have been scanned means the stock
                    // read up front could not cover the request, and the whole call is aborted
                    // before any lock is removed or anything is posted.
                    if (quantityToConsume >= 0.000001 || quantityToWaste >= 0.000001)
                    {
                        throw new FensanixException(FensanixErrors.NotAllStockToConsumeForItemIsFound(s_log, cnsItemInfo.ItemCode));
                    }
                }
                else
                {
                    if (quantityToConsume >= 0.000001)
                    {
                        // The consumption pick refers to the production order through the pair of
                        // the literal 202 and its DocEntry, the same pair used later to remove
                        // locks.
                        var docRef = new DocumentRef(202.ToString(), prodOrderDocEntry);
                        var lockedOrFreeFlag1 = false;
                        // Asks for quantityToConsume of the item at the requested location; the
                        // returned rows become consume entries through ExtendConsumeList.
                        var itemInfosByFEFO = tordeniaOseStorageLocationProvider.GetItemsToConsumeExtended(
                            cnsItemInfo.LocationCode,
                            null,
                            cnsItemInfo.ItemCode,
                            null,
                            null,
                            null,
                            null,
                            docRef,
                            quantityToConsume,
                            false,
                            out lockedOrFreeFlag1,
                            dicDataForFEFO);

                        if (itemInfosByFEFO != null && itemInfosByFEFO.Count > 0)
                        {
                            double? quantityUom2Consumed;
                            // Each returned row is appended to consumedInventory as a consumption
                            // entry tagged with the request's line number; the method returns the
                            // summed quantity and the summed UoM2.
                            var consumed = ExtendConsumeList(consumedInventory, itemInfosByFEFO, false, out quantityUom2Consumed, cnsItemInfo.LineNum);
                            FormattingHelper.RoundSAPDecimal(quantityToConsume - consumed, decimals);
                            if (itemInfo.IsCatchWeightItem)
                            {
                                // For catch-weight items the picked UoM2 is subtracted from the
                                // requested UoM2, rounded to Uom2Decimals.
                                quantityUom2ToConsume = FormattingHelper.RoundSAPDecimal(quantityUom2ToConsume.Value - quantityUom2Consumed.Value,
                                                                                         itemInfo.Uom2Decimals);

                                // A positive remainder is added to the last entry appended; for
                                // example, 12.5 requested and 12.0 picked adds 0.5 there. A
                                // remainder at or below zero changes nothing.
                                if (quantityUom2ToConsume.Value >= 0.000001)
                                {
                                    var consItem = consumedInventory[consumedInventory.Count - 1];
                                    consItem.QuantityUom2Used = consItem.QuantityUom2Used + quantityUom2ToConsume;
                                }
                            }
                        }
                    }

                    if (quantityToWaste >= 0.000001)
                    {
                        // Waste is picked against the reference "FREE" with entry 0, not against
                        // the production order reference used for consumption.
                        var docRef = new DocumentRef("FREE", 0); //zone!!
                        var lockedOrFreeFlag1 = false;
                        var itemInfosByFEFO = tordeniaOseStorageLocationProvider.GetItemsToConsumeExtended(
                            cnsItemInfo.LocationCode,
                            null,
                            cnsItemInfo.ItemCode,
                            null,
                            null,
                            null,
                            null,
                            docRef,
                            quantityToWaste,
                            false,
                            out lockedOrFreeFlag1,
                            dicDataForFEFO);

                        if (itemInfosByFEFO != null && itemInfosByFEFO.Count > 0)
                        {
                            double? quantityUom2Wasted;
                            // The flag value true makes ExtendConsumeList write the quantities
                            // into the waste fields instead of the used fields.
                            var wasted = ExtendConsumeList(consumedInventory, itemInfosByFEFO, true, out quantityUom2Wasted, cnsItemInfo.LineNum);
                            FormattingHelper.RoundSAPDecimal(quantityToWaste - wasted, decimals);
                            if (itemInfo.IsCatchWeightItem)
                            {
                                FormattingHelper.RoundSAPDecimal(quantityUom2ToWaste.Value - quantityUom2Wasted.Value, itemInfo.Uom2Decimals);
                            }
                        }
                    }
                }
            }

            // Locks are removed only after every request has resolved without throwing, so a
            // failed request leaves all locks in place.
            var tordeniaInventoryLockingDetailProvider = new TordeniaInventoryLockingDetailProvider(this.Connection);
            // Without the flag, every lock for this production order is removed, whatever was
            // consumed.
            if (!onlyUnlockItemsFromConsumeList)
            {
                tordeniaInventoryLockingDetailProvider.RemoveInventoryLockingByBase(202.ToString(), new[] { prodOrderDocEntry });
            }
            else if (consumedInventory.Count > 0)
            {
                // Builds location → distinct item codes from the consumed entries, so only those
                // item and location pairs are unlocked; nothing is unlocked when no entry was
                // produced.
                foreach (var consumeItemInfo in consumedInventory)
                {
                    if (!dicItemLocs.ContainsKey(consumeItemInfo.LocationCode))
                    {
                        dicItemLocs.Add(consumeItemInfo.LocationCode, new Collection<string>());
                    }

                    if (!dicItemLocs[consumeItemInfo.LocationCode].Contains(consumeItemInfo.ItemCode))
                    {
                        dicItemLocs[consumeItemInfo.LocationCode].Add(consumeItemInfo.ItemCode);
                    }
                }

                // Removes locks for this order, limited to the collected item and location pairs.
                tordeniaInventoryLockingDetailProvider.RemoveInventoryLockingByBaseAndItemLocation(
                    202.ToString(), prodOrderDocEntry, dicItemLocs);
            }

            // Posting happens only when at least one entry exists, and after the locks are
            // removed.
            if (consumedInventory.Count > 0)
            {
                tordeniaProductionOrderProvider.Consume(prodOrderDocEntry, consumedInventory, false);
            }
        }

        /// <summary> Method used for transforming recordset result to CnsItemInfos collection. </summary>
        /// <param name="cnsItemInfos"> Collection where items are placed. </param>
        /// <param name="invItemInfos"> Collection with items within recordset. </param>
        /// <param name="waste">Waste lines flag</param>
        /// <param name="qtyUom2Consumed">Total quantity in UoM2</param>
        /// <param name="currentLineNum">Production Order line number.</param>
        /// <returns> Total consumed quantity. </returns>
        private static double ExtendConsumeList(Collection<ConsumeItemInfo> cnsItemInfos, Collection<InventoryItemInfo> invItemInfos, bool waste, out double? qtyUom2Consumed,
            int? currentLineNum)
        {
            // total is the sum of the first-UoM quantities; with no rows it stays 0 and
            // qtyUom2Consumed stays null.
            double total = 0;
            qtyUom2Consumed = null;
            foreach (var invItemInfo in invItemInfos)
            {
                var cnsItemInfo = new ConsumeItemInfo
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

                // The waste flag decides whether both quantities go into the Used fields or the
                // Waste fields; the other pair is left unset.
                if (!waste)
                {
                    cnsItemInfo.QuantityUom2Used = invItemInfo.QuantityUom2;
                }
                else
                {
                    cnsItemInfo.QuantityUom2Waste = invItemInfo.QuantityUom2;
                }

                if (!waste)
                {
                    cnsItemInfo.QuantityUsed = invItemInfo.Quantity;
                }
                else
                {
                    cnsItemInfo.QuantityWaste = invItemInfo.Quantity;
                }

                // Entries are appended to the caller's collection, so earlier contents such as
                // entries from previous requests are kept.
                cnsItemInfos.Add(cnsItemInfo);
                total += invItemInfo.Quantity;
                // The first row with a UoM2 value starts the sum; after that, nullable addition
                // means one later null UoM2 makes the sum null.
                if (!qtyUom2Consumed.HasValue)
                {
                    qtyUom2Consumed = invItemInfo.QuantityUom2;
                }
                else
                {
                    qtyUom2Consumed = qtyUom2Consumed + invItemInfo.QuantityUom2;
                }
            }

            return total;
        }

        #endregion

        #region Production/Receipt

        /// <summary> Method used for producing and locking (if needed) items.
        /// Returns InventoryItem.LogisiticUnitIdentKey which points to LUID from INVx tables </summary>
        public InventoryItemInfo ProduceAndLock(int productionOrderDocEntry, double quantityToProduce, int depth, string storageLocationLogisticCarriers,
            string logisticCarrierCode, int? luid, bool setLUID, string itemCodeToProduce, string outputLocationCode,
            Collection<ItemTransactionalPackagingTypeInfo> listOfPackagingTypes, TordeniaDictionary<string, GeneratedBatchAndBestBeforeDateInfo> batchInfo,
            Collection<string> listOfSerialNumbers, Collection<ItemTransactionalBatchAttributeInfo> listOfTransactionalBatchAttributeInfos, double? quantityUom2ToProduce, ref List<InventoryItemInfo> alreadyProducedWithinTransaction)
        {
            // Starts with an empty consumed list, no by-product line number and the caller's
            // produced list passed by ref, so additions made downstream are visible to the caller.
            List<InventoryItemInfo> alreadyConsumedWithinTransaction = null;
            return this.ProduceAndLock(productionOrderDocEntry, quantityToProduce, depth, storageLocationLogisticCarriers, logisticCarrierCode, luid, setLUID,
                                       itemCodeToProduce, outputLocationCode, listOfPackagingTypes, batchInfo, listOfSerialNumbers,
                                       listOfTransactionalBatchAttributeInfos, quantityUom2ToProduce, null, ref alreadyConsumedWithinTransaction, ref alreadyProducedWithinTransaction);
        }

        /// <summary> Method used for producing and locking (if needed) items.
        /// Returns InventoryItem.LogisiticUnitIdentKey which points to LUID from INVx tables </summary>
        public InventoryItemInfo ProduceAndLock(int productionOrderDocEntry, double quantityToProduce, int depth, string storageLocationLogisticCarriers,
            string logisticCarrierCode, int? luid, bool setLUID, string itemCodeToProduce, string outputLocationCode,
            Collection<ItemTransactionalPackagingTypeInfo> listOfPackagingTypes, TordeniaDictionary<string, GeneratedBatchAndBestBeforeDateInfo> batchInfo,
            Collection<string> listOfSerialNumbers, Collection<ItemTransactionalBatchAttributeInfo> listOfTransactionalBatchAttributeInfos, double? quantityUom2ToProduce,
            int? lineNumByProduct)
        {
            // Both tracking lists are local and start null, so this overload reports nothing about
            // consumed or produced items back to its caller.
            List<InventoryItemInfo> alreadyConsumedWithinTransaction = null;
            List<InventoryItemInfo> alreadyProducedWithinTransaction = null;
            return this.ProduceAndLock(productionOrderDocEntry, quantityToProduce, depth, storageLocationLogisticCarriers, logisticCarrierCode, luid, setLUID,
                                       itemCodeToProduce, outputLocationCode, listOfPackagingTypes, batchInfo, listOfSerialNumbers,
                                       listOfTransactionalBatchAttributeInfos, quantityUom2ToProduce, lineNumByProduct, ref alreadyConsumedWithinTransaction, ref alreadyProducedWithinTransaction);
        }

        /// <summary> Method used for producing and locking (if needed) items.
        /// Returns InventoryItem.LogisiticUnitIdentKey which points to LUID from INVx tables </summary>
        public InventoryItemInfo ProduceAndLock(int productionOrderDocEntry, double quantityToProduce, int depth, string storageLocationLogisticCarriers,
            string logisticCarrierCode, int? luid, bool setLUID, string itemCodeToProduce, string outputLocationCode,
            Collection<ItemTransactionalPackagingTypeInfo> listOfPackagingTypes, TordeniaDictionary<string, GeneratedBatchAndBestBeforeDateInfo> batchInfo,
            Collection<string> listOfSerialNumbers, Collection<ItemTransactionalBatchAttributeInfo> listOfTransactionalBatchAttributeInfos, double? quantityUom2ToProduce,
            int? lineNumByProduct, ref List<InventoryItemInfo> alreadyConsumedWithinTransaction, ref List<InventoryItemInfo> alreadyProducedWithinTransaction)
        {
            // Asks for a single logistic unit (split count 1) and returns the first item produced,
            // or null when the list is null or empty.
            var items = this.ProduceAndLock(productionOrderDocEntry, quantityToProduce, depth, storageLocationLogisticCarriers, logisticCarrierCode, luid, setLUID,
                                            itemCodeToProduce, outputLocationCode, listOfPackagingTypes, batchInfo, listOfSerialNumbers,
                                            listOfTransactionalBatchAttributeInfos, quantityUom2ToProduce, lineNumByProduct, 1, ref alreadyConsumedWithinTransaction, ref alreadyProducedWithinTransaction);
            if (items != null && items.Count > 0)
            {
                return items[0];
            }

            return null;
        }

        /// <summary> Method used for producing and locking (if needed) items.
        /// Returns InventoryItem.LogisiticUnitIdentKey which points to LUID from INVx tables </summary>
        public List<InventoryItemInfo> ProduceAndLock(int productionOrderDocEntry, double quantityToProduce, int depth, string storageLocationLogisticCarriers,
            string logisticCarrierCode, int? luid, bool setLUID, string itemCodeToProduce, string outputLocationCode,
            Collection<ItemTransactionalPackagingTypeInfo> listOfPackagingTypes, TordeniaDictionary<string, GeneratedBatchAndBestBeforeDateInfo> batchInfo,
            Collection<string> listOfSerialNumbers, Collection<ItemTransactionalBatchAttributeInfo> listOfTransactionalBatchAttributeInfos,
            double? quantityUom2ToProduce, int? lineNumByProduct, int splitInNrOfLogUnits, ref List<InventoryItemInfo> alreadyConsumedWithinTransaction,
            ref List<InventoryItemInfo> alreadyProducedWithinTransaction)
        {
            // Passes everything on to the overload that also reports the created LUIDs; this
            // overload discards them and returns only the item list.
            List<int> luids;
            return this.ProduceAndLock(productionOrderDocEntry, quantityToProduce, depth, storageLocationLogisticCarriers, logisticCarrierCode, luid, setLUID,
                                       itemCodeToProduce, outputLocationCode, listOfPackagingTypes, batchInfo, listOfSerialNumbers,
                                       listOfTransactionalBatchAttributeInfos, quantityUom2ToProduce, lineNumByProduct, splitInNrOfLogUnits, ref alreadyConsumedWithinTransaction,
                                       ref alreadyProducedWithinTransaction, out luids);
        }

        #endregion

        #endregion

        #endregion
    }
}
