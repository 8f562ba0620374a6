/*
 * Runs pick-time checks and stock updates for pick list items: serial number linking, a free-stock
 * check and lock swapping for ad hoc alternate picking. The serial step validates the serial
 * numbers for each item, resolves them to serial keys, and then either marks existing pick list
 * links as picked or adds new ones. It throws FensanixException when counts or links disagree. The
 * free-stock step compares stock available for alternate picking with the requested base quantity.
 * The ad hoc alternate step takes free stock as the smallest of four levels; on a shortfall it
 * takes over locks held by eligible pick list lines and moves those locks and lines to the
 * original item's batch, logistic unit and location.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Fensanix.Foundation;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.PickListController;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Foundation.Licensing;
using System.Collections.Concurrent;


namespace Fensanix.Sbo.Logex.Data.Generators.PickListController
{
    public partial class PickListController : SboProvider, IPickListController
    {
        /// <summary>
        /// Handles only the entries of listOfPickItemsToPerformActions whose item has SAP or own
        /// serial tracking. pickingItemInfo is used only as the source of serial numbers already
        /// linked to the pick list: for a consolidated, full mixed pallet or full master SSCC item
        /// they come from its child items, otherwise from itself. itemInfos must contain every
        /// ItemCode in the list, or the indexer lookup fails.
        /// </summary>
        private void PickItem_SerialNumbers(PickingItemInfo pickingItemInfo, int? luid, string destinationLocationCode, Collection<string> listOfSerialNumbers, Collection<PickingItemInfo> listOfPickItemsToPerformActions, TordeniaDictionary<string, TordeniaItemInfo> itemInfos, string tordeniaWarehouseCode)
        {
            // Both providers are created once per call and shared by all items in the loop.
            var serialNumberProvider = new TordeniaSerialNumberProvider(this.Connection);
            var serialNumberLinkProvider = new TordeniaSerialNumberLinkToDocumentProvider(this.Connection);

            // 51.2.1 Serial number
            foreach (PickingItemInfo pickItem in listOfPickItemsToPerformActions)
            {
                // itemInfos supplies the tracking flags that decide whether the item needs serial
                // handling at all.
                TordeniaItemInfo item = itemInfos[pickItem.ItemCode];
                if (item.HasSAPSerialNumber || item.HasSerialNumber)
                {
                    // The serial numbers passed in are the default; an item that carries its own
                    // picked serial numbers replaces them and also supplies the LUID used when
                    // creating serial keys.
                    Collection<string> pickListSerialNumbers = listOfSerialNumbers;

                    if (pickItem.ListOfPickedSerialNumbers != null && pickItem.ListOfPickedSerialNumbers.Count > 0)
                    {
                        pickListSerialNumbers = pickItem.ListOfPickedSerialNumbers;
                        luid = pickItem.LogisticUnitIdentKey;
                    }

                    // The validator reports a problem by returning a non-null result; a null
                    // result means the serial numbers may be used for this pick list line.
                    var serialValidationResult = serialNumberProvider.IsSerialNumberAllowed(
                        "TORDENIA_PLHE",
                        pickItem.PickListDocEntry,
                        null,
                        pickListSerialNumbers,
                        pickItem.ItemTransactionalInfoKey,
                        true,
                        tordeniaWarehouseCode,
                        pickItem.LocationCode,
                        destinationLocationCode,
                        null,
                        null,
                        null,
                        pickItem.ItemCode,
                        pickItem.LogisticUnitIdentKey,
                        null,
                        new Collection<int>() { pickItem.PickListLineID }
                    );
                    // throw if error is not null
                    if (serialValidationResult != null)
                    {
                        throw new FensanixException(FensanixErrors.SerialNumberNotValidForPickList(s_log, pickItem.PickListDocEntry, "LIST", pickItem.ItemCode, serialValidationResult));
                    }

                    // Resolves each serial number to its key and creates any key that does not
                    // exist yet. The LUID is passed only when the item tracks serial numbers by
                    // location; otherwise null is sent.
                    var serialKeys = serialNumberProvider.GetCreateSerialNumberKeyList(pickItem.ItemCode, pickListSerialNumbers, pickItem.ItemTransactionalInfoKey, true, true, itemInfos[pickItem.ItemCode].TrackLocationSerialNumber ? luid : null, tordeniaWarehouseCode);

                    //make a dictionary of pickingItemInfo.ListOfSerialNumbers for faster searching
                    TordeniaDictionary<string, SerialNumberInfo> dictSerialNumberInfo = new TordeniaDictionary<string, SerialNumberInfo>();
                    // The dictionary maps each serial number to its existing link. When several
                    // lines carry the same serial number, the first one found is kept and later
                    // ones are ignored. A consolidated parent with no child items falls through to
                    // the else branch and uses its own list.
                    if ((pickingItemInfo.IsConsolidated || pickingItemInfo.IsFullMixedPallet || pickingItemInfo.IsFullMasterSSCC) && pickingItemInfo.ListOfPickingItemInfos.Count > 0)
                    {
                        foreach (PickingItemInfo consolidatedItemInfo in pickingItemInfo.ListOfPickingItemInfos)
                        {
                            if (consolidatedItemInfo.ListOfSerialNumbers != null && consolidatedItemInfo.ListOfSerialNumbers.Count > 0)
                            {
                                foreach (SerialNumberInfo serialInfo in consolidatedItemInfo.ListOfSerialNumbers)
                                {
                                    if (!dictSerialNumberInfo.ContainsKey(serialInfo.SerialNumber))
                                    {
                                        dictSerialNumberInfo.Add(serialInfo.SerialNumber, serialInfo);
                                    }
                                }
                            }
                        }
                    }
                    else if (pickingItemInfo.ListOfSerialNumbers != null && pickingItemInfo.ListOfSerialNumbers.Count > 0)
                    {
                        foreach (SerialNumberInfo serialInfo in pickingItemInfo.ListOfSerialNumbers)
                        {
                            if (!dictSerialNumberInfo.ContainsKey(serialInfo.SerialNumber))
                            {
                                dictSerialNumberInfo.Add(serialInfo.SerialNumber, serialInfo);
                            }
                        }
                    }


                    // 1-based position of the current serial number. In the consolidated case it
                    // is used to pick which pick list line a new link belongs to.
                    int loopItemCounter = 1;

                    // The number of resolved keys must equal the quantity in base units. For
                    // example, Quantity 2 and QuantityPerUom 6 require exactly 12 serial numbers.
                    // Convert.ToInt32 rounds a fractional product to the nearest integer, with
                    // halves going to the even value.
                    if (serialKeys.Keys.Count != Convert.ToInt32(pickItem.Quantity * pickItem.QuantityPerUom))
                    {
                        throw new FensanixException(FensanixErrors.SerialNumberQuantityDoesNotMatch(s_log, pickItem.ItemCode, Convert.ToInt32(pickItem.Quantity * pickItem.QuantityPerUom), serialKeys.Keys.Count));
                    }

                    int serialNumberProcessedCount = 0;

                    // Each serial number takes one of two paths: it either updates an existing
                    // link to Picked or adds a new link. Both paths add one to
                    // serialNumberProcessedCount.
                    foreach (string serialText in serialKeys.Keys)
                    {
                        if (dictSerialNumberInfo.ContainsKey(serialText))
                        {
                            var serialInfo = dictSerialNumberInfo[serialText];
                            // An existing link must have its base entry, base line and link key,
                            // because the link key is needed to load the link record.
                            if (serialInfo.BaseEntry == null || serialInfo.BaseLine == null || serialInfo.SerialLinkKey == null)
                            {
                                throw new FensanixException(FensanixErrors.SerialNumberLinkDataIncorrect(s_log));
                            }

                            // The loaded link is switched to Picked and written back; continue
                            // then moves on to the next serial number.
                            using (var serNumberLink = serialNumberLinkProvider.GetBO(serialInfo.SerialLinkKey.Value))
                            {
                                Validate.IsNotNull(serNumberLink, "TordeniaSerialNumberLinkToDocument");
                                serNumberLink.LinkStatus = TordeniaSerialNumberLinkStatus.Picked;
                                serialNumberLinkProvider.UpdateBO(serNumberLink);
                                serialNumberProcessedCount++;
                                continue;
                            }

                        }
                        else
                        {
                            // By default, a new link is attached to the current pick item's own
                            // line.
                            int pickListDocEntry = pickItem.PickListDocEntry;
                            int pickListLineID = pickItem.PickListLineID;

                            // Only a plain consolidation is split across its child lines. The
                            // child line is found from the serial number's position, passed as a
                            // double. If no line is found, the current pick item's line is kept.
                            if (pickingItemInfo.IsFullMixedPallet == false && pickingItemInfo.IsConsolidated && pickingItemInfo.IsFullMasterSSCC == false && pickingItemInfo.ListOfPickingItemInfos.Count > 0)
                            {
                                PickingItemInfo pickListLine = GetPickListLineFromConsolidation(pickingItemInfo.ListOfPickingItemInfos, Convert.ToDouble(loopItemCounter));
                                if (pickListLine != null)
                                {
                                    pickListDocEntry = pickListLine.PickListDocEntry;
                                    pickListLineID = pickListLine.PickListLineID;
                                }
                            }

                            //if serialNumbers are linked in 51.13 then a serialNumber outside that list cannot be scanned in LM
                            if (dictSerialNumberInfo.Keys.Count > 0)
                            {
                                throw new FensanixException(FensanixErrors.SerialNumbersLinkedToPickListButScannedSerialNumberNotInList(s_log, pickListDocEntry, pickListLineID, serialText));
                            }

                            // A new link record ties the serial key to the pick list document and
                            // line and is created directly in Picked status.
                            using (var serNumberLink = serialNumberLinkProvider.GetNewBO())
                            {
                                serNumberLink.BaseEntry = pickListDocEntry;
                                serNumberLink.BaseLine = pickListLineID;
                                serNumberLink.BaseType = "TORDENIA_PLHE";
                                serNumberLink.SerialKey = serialKeys[serialText].TordeniaInternalKey;

                                serNumberLink.LinkStatus = TordeniaSerialNumberLinkStatus.Picked;
                                serialNumberLinkProvider.AddBO(serNumberLink);
                                serialNumberProcessedCount++;
                            }
                        }
                        loopItemCounter++;
                    }

                    // A final consistency check makes sure every resolved serial key produced
                    // either an update or a new link.
                    if (serialKeys.Keys.Count != serialNumberProcessedCount)
                    {
                        throw new FensanixException(FensanixErrors.SerialNumberQuantityDoesNotMatchLinkQuantity(s_log, pickItem.ItemCode, serialNumberProcessedCount, serialKeys.Keys.Count));
                    }
                }
            }
        }

        /// <summary>
        /// The requested amount is converted to base units and rounded to the item's UoM decimals
        /// before the comparison. For example, 2.5 × 4 = 10.0 base units must not exceed the free
        /// stock returned by GetFreeStockForAlternatePicking.
        /// </summary>
        private void PickItem_CheckFreeStock(PickingItemInfo pickingItemInfo, TordeniaItemInfo itemInfo)
        {
            // 51.7.2.3 a) b) The Free Stock is determined for the current Quality Status (excluding stock of current ilt even if it is free).
            if (GetFreeStockForAlternatePicking(pickingItemInfo) < FormattingHelper.RoundSAPDecimal(pickingItemInfo.Quantity * pickingItemInfo.QuantityPerUom, itemInfo.UomDecimals))
            {
                throw new FensanixException(FensanixErrors.NotEnoughFreeStockForPickList(s_log, pickingItemInfo.ItemCode, pickingItemInfo.QualityStatusCode));
            }
        }

        /// <summary>
        /// pickingItemInfo is the alternate stock being picked, and
        /// AdHocAlternatePickingOriginalPickingItemInfo is the stock the pick list line originally
        /// planned. That original must be set, because it is dereferenced throughout. When free
        /// stock is short, locks held by other eligible pick list lines are moved to the original
        /// stock so that the alternate stock becomes usable.
        /// </summary>
        private void PickItem_AdHocAlternate(PickingItemInfo pickingItemInfo, int picklistDocEntry, TordeniaInventoryProvider invProv, TordeniaInventoryLockingDetailProvider invLockProv, string tordeniaWarehouseCode, TordeniaPickListProvider plProv)
        {
            // 51.7.2.3 c) In case of IN ILT and Ad Hoc Alternate Picking the transaction mix and qty has changed has to be checked.
            if (pickingItemInfo.ItemTransactionalInfoKey != null && pickingItemInfo.ItemTransactionalInfoKey != pickingItemInfo.AdHocAlternatePickingOriginalPickingItemInfo.ItemTransactionalInfoKey) //mixed batches then no restrictions
            {
                // 51.7.2.3 f) The ITT should be allowed for alternatives, or the list should be empty.
                var itibaProvider = new TordeniaItemTransactionalBatchAttributeProvider(this.Connection);
                // A null list skips the batch-attribute check. Otherwise the alternate batch key
                // must be in the list, so an empty list rejects every batch.
                Collection<int> allowedItris = itibaProvider.GetListOfAllowedItriForPickListLine(pickingItemInfo.PickListDocEntry, pickingItemInfo.PickListLineID);
                if (allowedItris != null && !allowedItris.Contains(pickingItemInfo.ItemTransactionalInfoKey.Value))
                {
                    throw new FensanixException(FensanixErrors.BatchNotAllowedForBatchAttributesForPicking(s_log, pickingItemInfo.ItemCode, pickingItemInfo.ItemTransactionalInfoKey));
                }
            }

            // Stock is read at four levels, each wider than the last: at this location with this
            // batch and LUID; at any location with this batch and LUID; this batch at any LUID;
            // and the whole item regardless of batch. All four use the same quality status.
            var qtyRetrievedLocation = invProv.GetStockQuantity(pickingItemInfo.ItemCode, pickingItemInfo.ItemTransactionalInfoKey, true, null, null, pickingItemInfo.LocationCode, pickingItemInfo.QualityStatusCode, pickingItemInfo.LogisticUnitIdentKey, false, true);
            var qtyRetrievedALocation = invProv.GetStockQuantity(pickingItemInfo.ItemCode, pickingItemInfo.ItemTransactionalInfoKey, true, null, null, null, pickingItemInfo.QualityStatusCode, pickingItemInfo.LogisticUnitIdentKey, false, true);
            var qtyRetrievedA = invProv.GetStockQuantity(pickingItemInfo.ItemCode, pickingItemInfo.ItemTransactionalInfoKey, true, null, null, null, pickingItemInfo.QualityStatusCode, null, false, false);
            var qtyRetrievedQ = invProv.GetStockQuantity(pickingItemInfo.ItemCode, null, false, null, null, null, pickingItemInfo.QualityStatusCode, null, false, false);

            // Collects the locks chosen for the swap. It is filled only when free stock falls
            // short.
            var inventoryLockingDetailsItems = new CollectionWithDispose<TordeniaInventoryLockingDetail>();

            // Four sets of locks are fetched, one per locking level, and each is subtracted from
            // the stock level it belongs to.
            var lockingDetails1 = invLockProv.GetInventoryLockingDetailsByProduct(pickingItemInfo.ItemCode,
                pickingItemInfo.ItemTransactionalInfoKey,
                pickingItemInfo.LogisticUnitIdentKey,
                pickingItemInfo.QualityStatusCode, pickingItemInfo.LocationCode,
                TordeniaInventoryLockingLevel.ItemDetail,
                tordeniaWarehouseCode, false);

            var lockingDetails2 = invLockProv.GetInventoryLockingDetailsByProduct(pickingItemInfo.ItemCode,
                pickingItemInfo.ItemTransactionalInfoKey,
                pickingItemInfo.LogisticUnitIdentKey,
                pickingItemInfo.QualityStatusCode, pickingItemInfo.LocationCode,
                TordeniaInventoryLockingLevel.ItemLUID,
                tordeniaWarehouseCode, false);

            var lockingDetails3 = invLockProv.GetInventoryLockingDetailsByProduct(pickingItemInfo.ItemCode,
                pickingItemInfo.ItemTransactionalInfoKey,
                pickingItemInfo.LogisticUnitIdentKey,
                pickingItemInfo.QualityStatusCode, pickingItemInfo.LocationCode,
                TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate,
                tordeniaWarehouseCode, false);

            var lockingDetails4 = invLockProv.GetInventoryLockingDetailsByProduct(pickingItemInfo.ItemCode,
                pickingItemInfo.ItemTransactionalInfoKey,
                pickingItemInfo.LogisticUnitIdentKey,
                pickingItemInfo.QualityStatusCode, pickingItemInfo.LocationCode,
                TordeniaInventoryLockingLevel.ItemQuality,
                tordeniaWarehouseCode, false);

            // Free stock is the smallest of the four stock-minus-locks values, so the tightest
            // level limits the result. For example, if the levels give 5, 7, 9 and 12, the free
            // stock is 5.
            double freeStockTakingIntoConsideration = 0;

            // 51.7.2.3 i) 1 ADD FREE STOCK QUANTITY IN "IN ILT" ON LOCATION
            freeStockTakingIntoConsideration = qtyRetrievedLocation - lockingDetails1.Sum(x => x.Quantity);
            // 51.7.2.3 i) 2 ADD FREE STOCK QUANTITY IN "IN ILT" FROM OTHER LOCATION
            freeStockTakingIntoConsideration = Math.Min(freeStockTakingIntoConsideration, qtyRetrievedALocation - lockingDetails2.Sum(x => x.Quantity));

            // 51.7.2.3 i) 3 ADD FREE STOCK QUANTITY FOR ITEM
            freeStockTakingIntoConsideration = Math.Min(freeStockTakingIntoConsideration, qtyRetrievedA - lockingDetails3.Sum(x => x.Quantity));
            // 51.7.2.3 i) 4 ADD FREE STOCK QUANTITY FOR ITEM REGARDLESS OF ILT
            freeStockTakingIntoConsideration = Math.Min(freeStockTakingIntoConsideration, qtyRetrievedQ - lockingDetails4.Sum(x => x.Quantity));

            // Free stock is compared here with Quantity as it stands, without multiplying by
            // QuantityPerUom.
            if (freeStockTakingIntoConsideration < pickingItemInfo.Quantity)
            {
                // Keys are negated lock quantities, so in ascending key order the largest locks
                // come first. Locks of equal quantity share one key, because each key holds a
                // collection of locks.
                TordeniaSortedDictionary<double, CollectionWithDispose<TordeniaInventoryLockingDetail>> dictLockingDetailsPickedLinesPicked = new TordeniaSortedDictionary<double, CollectionWithDispose<TordeniaInventoryLockingDetail>>();

                var sameMix = new CollectionWithDispose<TordeniaInventoryLockingDetail>();

                foreach (TordeniaInventoryLockingDetail lckDet in lockingDetails1)
                {
                    // A lock is a candidate only if it belongs to a pick list and is no larger
                    // than the pick quantity. The query must then return a row with no InternalKey
                    // and a line status of R or N.
                    if (lckDet.BaseType == "TORDENIA_PLHE" && lckDet.Quantity <= pickingItemInfo.Quantity) // only if lqty < pick qty 51.7.2.3 i) 1 1)
                    {
                        // 51.2.3 i) 1/b to check quantity and locking to check for stringed pickLists
                        string queryString = SboCommands.GetCanPickListLineBeUsedForAdHocAlternatePickingLockSwap(lckDet.BaseEntry, lckDet.BaseLine, Connection.DbCultureInfo);
                        using (var rs = SboRecordsetHelper.RunQuery(s_log, queryString, Connection))
                        {
                            if (rs.EoF == false &&
                                rs.GetTypedValue<int?>("InternalKey") == null &&
                                    (rs.GetTypedValue<string>("PickListLineStatus") == Char.ToString('R') || rs.GetTypedValue<string>("PickListLineStatus") == Char.ToString('N')))
                            {
                                if (!dictLockingDetailsPickedLinesPicked.ContainsKey(-1 * lckDet.Quantity))
                                {
                                    dictLockingDetailsPickedLinesPicked.Add(-1 * lckDet.Quantity, new CollectionWithDispose<TordeniaInventoryLockingDetail>());
                                }
                                dictLockingDetailsPickedLinesPicked[-1 * lckDet.Quantity].Add(lckDet);
                            }
                            // sameMix holds locks from this same pick list that have the same
                            // batch key and exactly the pick quantity.
                            if (rs.EoF == false &&
                                (rs.GetTypedValue<string>("PickListLineStatus") == Char.ToString('R') || rs.GetTypedValue<string>("PickListLineStatus") == Char.ToString('N')) &&
                                lckDet.BaseType == "TORDENIA_PLHE" && lckDet.BaseEntry == picklistDocEntry &&
                                lckDet.ItemTransactionalInfoKey == pickingItemInfo.ItemTransactionalInfoKey && lckDet.Quantity == pickingItemInfo.Quantity)
                            {
                                sameMix.Add(lckDet);
                            }
                        }
                    }
                }

                // When a different batch is picked, at least one lock of that exact mix on this
                // pick list must exist. Otherwise the alternate pick fails.
                if (pickingItemInfo.ItemTransactionalInfoKey != pickingItemInfo.AdHocAlternatePickingOriginalPickingItemInfo.ItemTransactionalInfoKey && sameMix.Count == 0)
                {
                    throw new FensanixException(FensanixErrors.NotEnoughFreeStockAdHocAlternatePicking(s_log, pickingItemInfo.ItemCode, pickingItemInfo.ItemTransactionalInfoKey, pickingItemInfo.QualityStatusCode));
                }

                // Locks at LUID level go through the same eligibility query and are added to the
                // same buckets. They are not checked for sameMix.
                foreach (TordeniaInventoryLockingDetail lckDet in lockingDetails2)
                {
                    if (lckDet.BaseType == "TORDENIA_PLHE" && lckDet.Quantity <= pickingItemInfo.Quantity) // only if lqty < pick qty
                    {
                        string queryString = SboCommands.GetCanPickListLineBeUsedForAdHocAlternatePickingLockSwap(lckDet.BaseEntry, lckDet.BaseLine, Connection.DbCultureInfo);
                        using (var rs = SboRecordsetHelper.RunQuery(s_log, queryString, Connection))
                        {
                            if (rs.EoF == false &&
                                rs.GetTypedValue<int?>("InternalKey") == null && (rs.GetTypedValue<string>("PickListLineStatus") == Char.ToString('R') || rs.GetTypedValue<string>("PickListLineStatus") == Char.ToString('N')))
                            {
                                if (!dictLockingDetailsPickedLinesPicked.ContainsKey(-1 * lckDet.Quantity))
                                {
                                    dictLockingDetailsPickedLinesPicked.Add(-1 * lckDet.Quantity, new CollectionWithDispose<TordeniaInventoryLockingDetail>());
                                }
                                dictLockingDetailsPickedLinesPicked[-1 * lckDet.Quantity].Add(lckDet);
                            }
                        }
                    }
                }

                // The shortfall is the quantity minus free stock, capped at the full quantity when
                // free stock is negative. For example, with quantity 10 and free stock 4, the
                // shortfall is 6.
                double shortFallToFill = Math.Min(pickingItemInfo.Quantity, pickingItemInfo.Quantity - freeStockTakingIntoConsideration);
                double pickItemQuantity = pickingItemInfo.Quantity;

                // Locks are taken greedily while each fits in the remaining pick quantity.
                // Continuing the example with locks of 5, 3 and 2: 5 is taken (remaining 5,
                // shortfall 1), then 3 is taken (remaining 2, shortfall -2), and the loop stops.
                foreach (double d in dictLockingDetailsPickedLinesPicked.Keys)
                {
                    foreach (TordeniaInventoryLockingDetail lckDet in dictLockingDetailsPickedLinesPicked[d])
                    {
                        if (lckDet.Quantity <= pickItemQuantity)
                        {
                            inventoryLockingDetailsItems.Add(lckDet);
                            pickItemQuantity = pickItemQuantity - lckDet.Quantity;
                            shortFallToFill = shortFallToFill - lckDet.Quantity;
                        }
                        else
                        {
                            // A lock that is too large ends only the current quantity bucket; the
                            // next, smaller bucket is still tried.
                            break;
                        }
                    }
                    if (shortFallToFill <= 0)
                    {
                        break;
                    }
                }

                // If the chosen locks cannot cover the shortfall, nothing has been changed yet, so
                // the exception leaves locks and pick lists untouched.
                if (shortFallToFill > 0)
                {
                    throw new FensanixException(FensanixErrors.NotEnoughFreeLockingsAdHocAlternatePicking(s_log, pickingItemInfo.ItemCode, pickingItemInfo.ItemTransactionalInfoKey, pickingItemInfo.QualityStatusCode, pickingItemInfo.LocationCode, pickingItemInfo.LogisticUnitIdentKey));
                }

                // Each chosen lock and its pick list line are moved to the original stock's batch
                // and LUID. The lock's storage location changes only for item-detail level locks,
                // while the pick list line's location is always set.
                foreach (TordeniaInventoryLockingDetail lckDet in inventoryLockingDetailsItems)
                {
                    lckDet.ItemTransactionalInfoKey = pickingItemInfo.AdHocAlternatePickingOriginalPickingItemInfo.ItemTransactionalInfoKey;
                    lckDet.LogisticUnitIdentKey = pickingItemInfo.AdHocAlternatePickingOriginalPickingItemInfo.LogisticUnitIdentKey;

                    if (lckDet.InventoryLockingLevel == TordeniaInventoryLockingLevel.ItemDetail)
                    {
                        lckDet.StorageLocationCode = pickingItemInfo.AdHocAlternatePickingOriginalPickingItemInfo.LocationCode;
                    }
                    // The owning pick list is loaded to find the matching line by LineNum. The
                    // whole document is saved even if no line matched.
                    using (var pickList = plProv.GetBO(lckDet.BaseEntry))
                    {
                        foreach (TordeniaPickListLine tordeniaPickListLine in pickList.Lines)
                        {
                            if (tordeniaPickListLine.LineNum != null && tordeniaPickListLine.LineNum.Value == lckDet.BaseLine)
                            {
                                tordeniaPickListLine.LogisticUnitIdentKey = pickingItemInfo.AdHocAlternatePickingOriginalPickingItemInfo.LogisticUnitIdentKey;
                                tordeniaPickListLine.StorageLocationCode = pickingItemInfo.AdHocAlternatePickingOriginalPickingItemInfo.LocationCode;
                                tordeniaPickListLine.ItemTransactionalInfoKey = pickingItemInfo.AdHocAlternatePickingOriginalPickingItemInfo.ItemTransactionalInfoKey;
                                break;
                            }
                        }

                        plProv.UpdateBO(pickList);
                    }
                    // The lock is saved after its pick list. Each lock results in one pick list
                    // update and one lock update.
                    invLockProv.UpdateBO(lckDet);
                }
            }
        }
    }
}
