/*
 * Builds pick-list proposal lines for one document line, writes them into plProposal.Lines and
 * returns the base quantity still uncovered through quantityToReserveLeft. The work runs in a
 * fixed order. It validates input, resolves item info, checks catch weight, builds optional
 * batch-attribute filters and loads serial numbers linked to the document line. It then takes
 * stock from customer reservations returned by a locked-stock query and afterwards from rows
 * returned by GetFreeStock. The usedFreeStock tally is the state shared between these phases and
 * between calls. It records how much was already taken per stock key and per reservation key, so
 * the same stock is not proposed twice. A final step applies the partial-supply rules and may add
 * an empty line.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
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
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators
{
    public partial class PickListProposalHelper : PickListProposalHelperBase
    {
        /// <summary>
        /// Entry point for one document line. quantityToReserve is a base quantity: proposal line
        /// quantities are stored after division by quantityPerUom, and the rollback further down
        /// converts them back with Quantity * QuantityPerUom. Pass the caller's usedFreeStock to
        /// keep allocations consistent across lines, because a null value gets a fresh local tally
        /// that the caller never sees. itemInfo may be null, in which case it is looked up here.
        /// The method may throw FensanixException for LUID or serial-number conflicts after lines
        /// have already been added or locking details changed.
        /// </summary>
        public void AddProposalLineUsingFreeStock(AddProposalLineUsingFreeStockData data, string tordeniaWarehouseCode, TordeniaPickListProposal plProposal, string objType, int docEntry, int docNum, DateTime docDueDate, int lineNum, string itemCode, string itemDescription, double quantityToReserve, string batchNumber, int? luid, string uom, double quantityPerUom, bool allowMultipleBatches, bool allowPartialSupplyOnLine, UsedFreeStock usedFreeStock, TordeniaItemInfo itemInfo, string countryCode, int? shelfLifeOverride, out double quantityToReserveLeft)
        {
            // At least one shippable quality status is required. Every stock row is filtered
            // against this list, and the empty-row path further down reads element 0 as the line's
            // quality status.
            Validate.IsNotNull(data.QualityStatusesThatCanBeShipped, "data.QualityStatusesThatCanBeShipped");
            Validate.IsGreater(data.QualityStatusesThatCanBeShipped.Count, "data.QualityStatusesThatCanBeShipped", 0);
            // Both providers are created on every call on the current Connection. The convertor
            // provider is used only to turn batch-attribute filter strings into typed values.
            TordeniaItemAllConnectionsProvider allConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);
            TordeniaConvertorProvider convertorProvider = new TordeniaConvertorProvider(Connection);

            // Callers can pass itemInfo to avoid the lookup. Otherwise the cached item info for
            // itemCode is used, and its flags decide every branch below.
            if (itemInfo == null)
            {
                itemInfo = allConnectionsProvider.GetCachedItemInfo(itemCode);
            }

            // The out value starts at the full quantity, so the catch-weight early return reports
            // that nothing was reserved.
            quantityToReserveLeft = quantityToReserve;

            // For catch-weight items the requested pieces must convert to a non-zero weight. A
            // null or zero result from CalculateWeightFromPieces logs a warning and leaves without
            // adding any line.
            if (itemInfo.IsCatchWeightItem)
            {
                double? weight = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(quantityToReserve * quantityPerUom, itemInfo);
                if (weight.GetValueOrDefault() == 0)
                {
                    s_log.WarnFormat("The quantity {0:n6} for item {1} is too small to have a quantity uom2", quantityToReserve / quantityPerUom, itemCode);
                    return;
                }
            }


            // The serial-number ordering from data applies only when the item has either serial
            // flag and also tracks serial numbers by location; otherwise Default is used.
            // ExactSerialNumberByOrderLine later makes the free-stock loops read the storage
            // location and LUID of each row.
            FreeStockSerialNumberOrderBy freeStockSerialNumberOrderBy = (itemInfo.HasSerialNumber || itemInfo.HasSAPSerialNumber) && itemInfo.TrackLocationSerialNumber ? data.SerialNumberOrderBy : FreeStockSerialNumberOrderBy.Default;
            // Stays null for items that have no batch number, second batch number or best-before
            // date. GetFreeStock and the CheckFreeInventory helpers then receive no attribute
            // filter.
            TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> additionalBatchAttributeSelections = null;
            if (itemInfo.HasBatchnumber || itemInfo.HasSecondBatchNumber || itemInfo.HasBestBeforeDate)
            {
                additionalBatchAttributeSelections = new TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>>();
                // An item without attribute definitions gets an empty dictionary, so every
                // ContainsKey check below fails and no filter is added.
                TordeniaDictionary<string, BatchAttributeInfo> batchAtributeInfoList =
                    itemInfo.ListOfBatchAttributes ??
                    new TordeniaDictionary<string, BatchAttributeInfo>();
                // Up to three code/value pairs come from data, and each is handled the same way. A
                // pair becomes a filter only when its code is non-empty, the item defines that
                // code and its value is non-empty. If two pairs name the same code, both
                // selections go into the same collection under that code.
                string batchAttributeCode = data.BatchAttributeCode1;
                if (!string.IsNullOrEmpty(batchAttributeCode))
                {
                    if (batchAtributeInfoList.ContainsKey(batchAttributeCode))
                    {
                        string stringValueFrom = data.BatchAttributeValue1;
                        if (!string.IsNullOrEmpty(stringValueFrom))
                        {
                            if (!additionalBatchAttributeSelections.ContainsKey(batchAttributeCode))
                            {
                                additionalBatchAttributeSelections.Add(batchAttributeCode, new Collection<BatchAttributeSelectionInfo>());
                            }

                            // The selection keeps the raw string, the convertor code and the typed
                            // value. The typed value comes from the attribute's own convertor
                            // after ReFormatDateTimeIfNecessary has adjusted the string for that
                            // convertor.
                            var additionalBatchAttributeSelectionInfo = new BatchAttributeSelectionInfo
                            {
                                Code = batchAttributeCode,
                                StringValueFrom = stringValueFrom,
                                ConvertorCode = batchAtributeInfoList[batchAttributeCode].ConvertorCode,
                                ValueFrom =
                                    convertorProvider.GetConvertor(
                                        batchAtributeInfoList[batchAttributeCode]
                                            .ConvertorCode)
                                        .ConvertStringToObject(
                                            ReFormatDateTimeIfNecessary(
                                                stringValueFrom,
                                                batchAtributeInfoList[batchAttributeCode]
                                                    .ConvertorCode)),
                            };

                            additionalBatchAttributeSelections[batchAttributeCode].Add(
                                additionalBatchAttributeSelectionInfo);
                        }
                    }
                }

                // Second attribute pair, with the same rules as the first. It reuses
                // batchAttributeCode, and an existing collection for the same code is appended to
                // rather than replaced.
                batchAttributeCode = data.BatchAttributeCode2;
                if (!string.IsNullOrEmpty(batchAttributeCode))
                {
                    if (batchAtributeInfoList.ContainsKey(batchAttributeCode))
                    {
                        string stringValueFrom = data.BatchAttributeValue2;
                        if (!string.IsNullOrEmpty(stringValueFrom))
                        {
                            if (!additionalBatchAttributeSelections.ContainsKey(batchAttributeCode))
                            {
                                additionalBatchAttributeSelections.Add(batchAttributeCode,
                                    new Collection<BatchAttributeSelectionInfo>());
                            }

                            var additionalBatchAttributeSelectionInfo =
                                new BatchAttributeSelectionInfo
                                {
                                    Code = batchAttributeCode,
                                    StringValueFrom = stringValueFrom,
                                    ConvertorCode =
                                        batchAtributeInfoList[batchAttributeCode].ConvertorCode,
                                    ValueFrom =
                                        convertorProvider.GetConvertor(
                                            batchAtributeInfoList[batchAttributeCode]
                                                .ConvertorCode)
                                            .ConvertStringToObject(
                                                ReFormatDateTimeIfNecessary(
                                                    stringValueFrom,
                                                    batchAtributeInfoList[batchAttributeCode]
                                                        .ConvertorCode)),
                                };

                            additionalBatchAttributeSelections[batchAttributeCode].Add(
                                additionalBatchAttributeSelectionInfo);
                        }
                    }
                }

                // Third attribute pair, with the same rules as the first two.
                batchAttributeCode = data.BatchAttributeCode3;
                if (!string.IsNullOrEmpty(batchAttributeCode))
                {
                    if (batchAtributeInfoList.ContainsKey(batchAttributeCode))
                    {
                        string stringValueFrom = data.BatchAttributeValue3;
                        if (!string.IsNullOrEmpty(stringValueFrom))
                        {
                            if (!additionalBatchAttributeSelections.ContainsKey(batchAttributeCode))
                            {
                                additionalBatchAttributeSelections.Add(batchAttributeCode,
                                    new Collection<BatchAttributeSelectionInfo>());
                            }

                            var additionalBatchAttributeSelectionInfo =
                                new BatchAttributeSelectionInfo
                                {
                                    Code = batchAttributeCode,
                                    StringValueFrom = stringValueFrom,
                                    ConvertorCode =
                                        batchAtributeInfoList[batchAttributeCode].ConvertorCode,
                                    ValueFrom =
                                        convertorProvider.GetConvertor(
                                            batchAtributeInfoList[batchAttributeCode]
                                                .ConvertorCode)
                                            .ConvertStringToObject(
                                                ReFormatDateTimeIfNecessary(
                                                    stringValueFrom,
                                                    batchAtributeInfoList[batchAttributeCode]
                                                        .ConvertorCode)),
                                };

                            additionalBatchAttributeSelections[batchAttributeCode].Add(
                                additionalBatchAttributeSelectionInfo);
                        }
                    }
                }
            }

            TordeniaSerialNumberLinkToDocumentProvider serialNumberProvider = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
            // customerNr is true only when the PickListType parameter exists and its general
            // parameter code is PD-CDPLT. When true, the reservation loop takes a whole
            // reservation, does not stop once the quantity is covered, and copies QuantityUom2
            // from the reservation row.
            bool customerNr = data.Parameters.TryGetValue("PickListType", out TordeniaParameterValue tordeniaParameterValue) && tordeniaParameterValue.GeneralParameterCode == "PD-CDPLT";
            // forceBatch (parameter PPGG-FB, default false) is only ever set on lines whose stock
            // row has an item transactional info key.
            bool forceBatch = TordeniaParameterValueProvider.GetParameterValue(data.Parameters, "PPGG-FB", false);
            // Without a caller-supplied tally, allocations are tracked only for this call.
            if (usedFreeStock == null)
            {
                usedFreeStock = new UsedFreeStock();
            }
            var plProposalProvider = new TordeniaPickListProposalProviderBase(Connection);
            // The storage locations returned here are skipped both when reading reservations (if
            // the warehouse check is on) and when reading free stock under the location-aware
            // orderings.
            Collection<string> disallowedLocationsForOrderByLevelLUIDOnCustomerReservations = GetDisallowedLocationsForOrderByLevelLUID();

            // linked serial numbers to document line
            SerialNumberInfoList linkedSerialNumbers = new SerialNumberInfoList();
            // tempQuantityToReserveLeft is the part of the quantity not covered by linked serial
            // numbers. It later caps non-serial lines for serial items. Example: 5 requested with
            // 2 linked serials gives 3.
            double tempQuantityToReserveLeft = quantityToReserve;
            bool createSerialNumbers = false;
            if (itemInfo.HasSerialNumber || itemInfo.HasSAPSerialNumber)
            {
                // Serial numbers already linked to this document line must each end up on a
                // proposal line. Entries are removed from this list as they are assigned, and the
                // end of the method checks that enough quantity was left for the rest.
                linkedSerialNumbers = serialNumberProvider.GetSerialNumbersInfoLinkedToDocument(objType, docEntry, lineNum);
                // When a batch is requested, only linked serials of that batch reduce the
                // uncovered quantity. Example: 5 requested, 3 linked serials of which 2 are in the
                // batch, gives 3.
                if (itemInfo.HasBatchnumber && !string.IsNullOrEmpty(batchNumber))
                {
                    tempQuantityToReserveLeft = quantityToReserve;
                    foreach (SerialNumberInfo linkedSerialInfo in linkedSerialNumbers.FullList)
                    {
                        if (linkedSerialInfo.BatchNumber == batchNumber)
                        {
                            tempQuantityToReserveLeft--;
                        }
                    }
                }
                else
                {
                    tempQuantityToReserveLeft = quantityToReserve - linkedSerialNumbers.Count;
                }

                // This is set for every serial item, even when no serial is linked. It enables the
                // tempQuantityToReserveLeft caps and the final consistency checks.
                createSerialNumbers = true;
            }

            // A non-inventory item flagged to appear on pick lists gets one line with the full
            // quantity as given. The line has no transactional key, no quality status and no
            // locking, and no stock is queried. The remainder is reported as 0.
            if (!itemInfo.IsInventoryItem && itemInfo.AddNonInventoryItemOnPickList)
            {
                var newlyAddedLine = plProposalProvider.GetNewAddedLine(plProposal);
                newlyAddedLine.BaseType = objType;
                newlyAddedLine.BaseEntry = docEntry;
                newlyAddedLine.BaseLine = lineNum;
                newlyAddedLine.ItemCode = itemCode;
                newlyAddedLine.ItemDescription = itemDescription;
                newlyAddedLine.ItemTransactionalInfoKey = null;
                newlyAddedLine.Quantity = quantityToReserve;
                newlyAddedLine.QualityStatusCode = null;
                newlyAddedLine.NotExpiredStockStatus =
                    TordeniaPickListProposalStockStatus.All;
                newlyAddedLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemNoLocking;
                newlyAddedLine.Uom = uom;
                newlyAddedLine.QuantityPerUom = quantityPerUom;
                newlyAddedLine.ForceBatch = false;
                newlyAddedLine.IsSampleOrder = data.IsSampleOrder;
                newlyAddedLine.MinimumQuantityUom2Required = data.MinimumQuantityUom2Required;
                newlyAddedLine.FullStockStatus =
                        TordeniaPickListProposalStockStatus.All;
                quantityToReserveLeft = 0;
            }
            else
            {
                // Only an exact zero quantity counts as an empty row. This allows the free-stock
                // phase to run for AddEmptyRowsWhenQtyIsZero and allows the empty-line path at the
                // end.
                bool emptyRowAdded = quantityToReserve == 0;
                // Keeps the batch of the last reservation used. When multiple batches are not
                // allowed, the free-stock phase is then forced onto that batch.
                string batchNumberOnCustomerReservation = null;
                // Sums the quantity released from reservations at ItemNoLocking level. The
                // free-stock phase hands it out again as QuantityForTempLock on the lines it
                // creates. Null means no such reservation was met.
                double? quantityForTempLockOnCustomerReservations = null;
                string query;

                // Used only for ItemNoLocking reservations, whose locking detail records are
                // reduced or deleted in the database during this call.
                var inventoryLockingDetailProvider =
                    new TordeniaInventoryLockingDetailProvider(Connection);
                // there is a customer reservation for this quantity
                if (!string.IsNullOrEmpty(plProposal.CardCode) || objType == "1250000001" || objType == "202" || objType == "2147483000")
                {
                    // This block runs when the proposal has a card code or objType is one of the
                    // three listed codes. PST-ORDB sets the ordering passed to the locked-stock
                    // query and defaults to FEFO_PickLocation. PPG-AGNP turns on the
                    // per-reservation location and stock checks.
                    string inventoryLockingLevelInOrderBy = TordeniaParameterValueProvider.GetParameterValue(data.Parameters, "PST-ORDB", "FEFO_PickLocation");
                    bool checkWarehouse = TordeniaParameterValueProvider.GetParameterValue(data.Parameters, "PPG-AGNP", false);
                    DateTime? bestBeforeDate = null;
                    // Best-before filtering applies only to items with that flag. The reference
                    // date is the later of today and the due date, plus the shelf life. The shelf
                    // life is taken from the override, else from the per-item dictionary, else 0.
                    // Example: due date already past and shelf life 30 gives today plus 30 days.
                    if (itemInfo.HasBestBeforeDate)
                    {
                        int shelfLife = (shelfLifeOverride.HasValue ? shelfLifeOverride : data.ShelfLifePerItemCode.ContainsKey(itemCode) ? data.ShelfLifePerItemCode[itemCode] : 0).GetValueOrDefault();
                        DateTime sysDateToUse = DateTime.Now.Date > docDueDate ? DateTime.Now.Date : docDueDate;
                        bestBeforeDate = sysDateToUse.AddDays(shelfLife);
                    }

                    // The query variant is chosen by objType: 2147483000 uses the Beas
                    // locked-stock query and all others the standard one. Both receive the same
                    // arguments, including customerNr and the ordering.
                    var lockedStockQuery = objType != "2147483000"
                        ? SboCommands.GetQueryGetLockedStockForOrderCustomer(itemCode,
                            plProposal.CardCode, tordeniaWarehouseCode, objType, docEntry, lineNum, customerNr,
                            inventoryLockingLevelInOrderBy, Connection.DbTool)
                        : SboCommands.GetQueryGetBeasLockedStockForOrderCustomer(itemCode,
                            plProposal.CardCode, tordeniaWarehouseCode, objType, docEntry, lineNum, customerNr,
                            inventoryLockingLevelInOrderBy, Connection.DbTool);
                    // The recordset is disposed when the block ends, including when a
                    // FensanixException is thrown from inside the loop.
                    using (ISboRecordset rec =
                        SboRecordsetHelperCommon.RunQuery(s_log, lockedStockQuery, Connection))
                    {
                        // Accumulates reserved quantity judged unusable (on a disallowed location,
                        // or without enough stock). After the loop it is subtracted from the
                        // remainder.
                        double quantity = 0;

                        while (!rec.EoF)
                        {
                            // Rows whose quality status is not shippable are skipped entirely.
                            // They do not count as used or unusable.
                            if (data.QualityStatusesThatCanBeShipped.Contains(
                                    rec.GetTypedValue<string>("QualityStatusCode")))
                            {
                                // A reservation passes when no reference date applies, when its
                                // best-before date is not earlier than the reference date, or when
                                // its date has year 1 or less, which is treated as having no date.
                                if (bestBeforeDate == null ||
                                    !(bestBeforeDate.Value > rec.GetTypedValue<DateTime>("BestBeforeDate")) || rec.GetTypedValue<DateTime>("BestBeforeDate").Year <= 1)

                                {
                                    // itri is the reservation's InternalKey. tempQty is what
                                    // remains of the reservation after earlier use recorded in
                                    // usedFreeStock. Example: 10 reserved with 4 already used
                                    // gives 6, and a fully used reservation is skipped.
                                    int itri = rec.GetTypedValue<int>("InternalKey");
                                    double tempQty =
                                        rec.GetTypedValue<double>("Quantity") -
                                         usedFreeStock.UsedCustomerReservations(itri);
                                    if (tempQty <= 0)
                                    {
                                        rec.MoveNext();
                                        continue;
                                    }

                                    // With the warehouse check on, the stock location comes from
                                    // StorLocCode, or from the LUID's current location when the
                                    // row has only a LUID. A new inventory provider is created for
                                    // each checked row.
                                    if (checkWarehouse)
                                    {
                                        TordeniaInventoryProvider inventoryProvider =
                                            new TordeniaInventoryProvider(Connection);
                                        string checkLocation = rec.GetTypedValue<string>("StorLocCode");
                                        int? logUnitIdentKey =
                                            rec.GetTypedValue<int?>("LogUnitIdentKey");
                                        if (string.IsNullOrEmpty(checkLocation) &&
                                            logUnitIdentKey.HasValue)
                                        {
                                            checkLocation =
                                                inventoryProvider.GetLocationOfLUID(
                                                    logUnitIdentKey.Value);
                                        }

                                        if (!string.IsNullOrEmpty(checkLocation))
                                        {
                                            // A reservation on a disallowed location is counted
                                            // entirely as unusable and marked as used, so later
                                            // lines do not retry it.
                                            if (disallowedLocationsForOrderByLevelLUIDOnCustomerReservations.Contains(checkLocation))
                                            {
                                                quantity += tempQty;
                                                usedFreeStock.AddToUsedCustomerReservations(itri, tempQty);
                                                rec.MoveNext();
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            // When no location is known, the reservation is usable
                                            // only if the item's shippable stock for this
                                            // transactional key covers the needed part plus what
                                            // this proposal already holds for the item and key.
                                            int? itemTransactionalInfoKey = rec.GetTypedValue<int?>(
                                                "ItemTransactionalInfoKey");
                                            double quantityForSpecificItem = inventoryProvider
                                                .GetStockQuantityExtended(itemCode,
                                                    itemTransactionalInfoKey, false, null, null, null,
                                                    new Collection<string>(data.QualityStatusesThatCanBeShipped
                                                        .ToList()), null, false, true, true, tordeniaWarehouseCode, out _);

                                            double quantityReservedOnCurrentPickListProposalWithItriKey = 0;
                                            // With a null key, every proposal line of the item
                                            // counts. Otherwise only lines with the same
                                            // transactional key count.
                                            foreach (var line in plProposal.Lines)
                                            {
                                                if (line.ItemCode == itemCode)
                                                {
                                                    if (itemTransactionalInfoKey == null || (itemTransactionalInfoKey != null &&
                                                                                             line.ItemTransactionalInfoKey == itemTransactionalInfoKey.Value))
                                                    {
                                                        quantityReservedOnCurrentPickListProposalWithItriKey += line.Quantity;
                                                    }
                                                }
                                            }

                                            // Example: stock 8, tempQty 5, remainder 6 and 4
                                            // already proposed. Since 8 < 5 + 4, the reservation
                                            // is counted as unusable and marked as used.
                                            if (quantityForSpecificItem < Math.Min(tempQty, quantityToReserveLeft) + quantityReservedOnCurrentPickListProposalWithItriKey)
                                            {
                                                quantity += tempQty;
                                                usedFreeStock.AddToUsedCustomerReservations(itri, tempQty);
                                                rec.MoveNext();
                                                continue;
                                            }
                                        }
                                    }
                                    // The locking level stored on the reservation row decides
                                    // between releasing the lock (ItemNoLocking) and proposing the
                                    // locked stock directly.
                                    var invLockingLevel =
                                        (TordeniaInventoryLockingLevel)new TordeniaInventoryLockingLevelConvertor().ConvertColumnToBOProperty(
                                                rec.GetTypedValue<string>("InvLockLevel"));
                                    // An item-level reservation does not point at specific stock.
                                    // Its usable part is added to the temp-lock total, and its
                                    // locking detail record is reduced by that part: deleted at
                                    // zero or below, otherwise updated. No line is created and the
                                    // remainder is not reduced here, so free stock must still
                                    // supply the quantity.
                                    if (invLockingLevel == TordeniaInventoryLockingLevel.ItemNoLocking)
                                    {
                                        double lockedQuantityToUse = Math.Min(quantityToReserveLeft, tempQty);
                                        if (quantityForTempLockOnCustomerReservations == null)
                                        {
                                            quantityForTempLockOnCustomerReservations = 0;
                                        }

                                        quantityForTempLockOnCustomerReservations += lockedQuantityToUse;

                                        var lockedQuantity = inventoryLockingDetailProvider.GetBO(itri);
                                        lockedQuantity.Quantity -= lockedQuantityToUse;
                                        if (lockedQuantity.Quantity <= 0)
                                        {
                                            inventoryLockingDetailProvider
                                                .DeleteBO(lockedQuantity);
                                        }
                                        else
                                        {
                                            inventoryLockingDetailProvider
                                                .UpdateBO(lockedQuantity, false, false);
                                        }
                                    }
                                    else
                                    {
                                        // A reservation can be used only if the batch rules allow
                                        // it and the requested batch, if any, matches. The batch
                                        // rules are met when it has a base entry, when multiple
                                        // batches are allowed, or when it alone covers the
                                        // remainder. Example: multiple batches not allowed, no
                                        // base entry, remainder 10 and tempQty 6 rejects it.
                                        int? baseEntry = rec.GetTypedValue<int?>("BaseEntry");
                                        bool batchNumberOk = ((baseEntry != null || allowMultipleBatches) || quantityToReserveLeft <= tempQty) && (string.IsNullOrEmpty(batchNumber) || batchNumber == rec.GetTypedValue<string>("BatchNumber"));
                                        int? luidOnCustomerReservation = rec.GetTypedValue<int?>("LogUnitIdentKey");
                                        string batchNumberOnCustomerReser = rec.GetTypedValue<string>("BatchNumber");

                                        // When the remaining quantity (converted to an integer) is
                                        // no more than the number of linked serials, every
                                        // remaining unit must come from them. A reservation on a
                                        // LUID or in a batch that none of them uses is then
                                        // rejected.
                                        if (batchNumberOk && linkedSerialNumbers.Count > 0)
                                        {
                                            if (luidOnCustomerReservation != null && !linkedSerialNumbers.ContainsLuid(luidOnCustomerReservation) && itemInfo.TrackLocationSerialNumber && System.Convert.ToInt32(quantityToReserveLeft) <= linkedSerialNumbers.Count)
                                            {
                                                batchNumberOk = false;
                                            }

                                            if (!string.IsNullOrEmpty(batchNumberOnCustomerReser) && !linkedSerialNumbers.ContainsBatch(batchNumberOnCustomerReser) && System.Convert.ToInt32(quantityToReserveLeft) <= linkedSerialNumbers.Count)
                                            {
                                                batchNumberOk = false;
                                            }

                                        }

                                        if (batchNumberOk)
                                        {
                                            // Under the customer-number pick-list type the whole
                                            // reservation is taken, even above the requested
                                            // quantity.
                                            if (customerNr && tempQty > quantityToReserveLeft) // we need all the material for customernr
                                            {
                                                quantityToReserveLeft = tempQty;
                                            }

                                            double quantityToReserveLeftPartial = quantityToReserveLeft;
                                            if (quantityToReserveLeftPartial >= 0.0000005) //fix to remove implicit scaling, becaue a long decimal is seen as greater then zero in the next if
                                            {
                                                // The part taken from this reservation is capped at
                                                // what the reservation still holds.
                                                quantityToReserveLeftPartial = Math.Min(quantityToReserveLeftPartial, tempQty);
                                                Collection<SerialNumberInfo> serialNumbersToRemove = new Collection<SerialNumberInfo>();
                                                if (linkedSerialNumbers.Count > 0)
                                                {
                                                    // Each linked serial with the same transactional key
                                                    // as the reservation becomes one unit on a line.
                                                    // Each one reduces the remainder and this
                                                    // reservation's part by 1, marks 1 as used on the
                                                    // reservation, and adds 1 to the tally under the
                                                    // line's key.
                                                    foreach (SerialNumberInfo serialInfo in linkedSerialNumbers.FullList)
                                                    {
                                                        #region copy item for each serial number
                                                        if (serialInfo.ItriKey == rec.GetTypedValue<int?>("ItemTransactionalInfoKey"))
                                                        {
                                                            if (itemInfo.TrackLocationSerialNumber)
                                                            {
                                                                // For location-tracked serials, the serial's LUID
                                                                // must match both the requested LUID and the
                                                                // reservation's LUID when either is set; otherwise
                                                                // the serial is left for later rows.
                                                                if (luid != null && luid != serialInfo.LUID)
                                                                {
                                                                    continue;
                                                                }

                                                                if (luidOnCustomerReservation != null && luidOnCustomerReservation != serialInfo.LUID)
                                                                {
                                                                    continue;
                                                                }

                                                                // linked serial numbers must be on a specific LUID, no other
                                                                CheckFreeInventoryQtyOnItemSpecificLuid(tordeniaWarehouseCode, itemCode, rec.GetTypedValue<string>("QualityStatusCode"), objType, docEntry, lineNum, plProposal.CardCode, rec.GetTypedValue<int?>("ItemTransactionalInfoKey"), quantityToReserveLeftPartial, serialInfo.LUID.Value, data.OrderBy, additionalBatchAttributeSelections, out double quantityAvailable);
                                                                // The serial's LUID must have free quantity for all
                                                                // linked serials on that LUID. Otherwise the
                                                                // proposal fails with NeededLUIDForProposalIsLocked.
                                                                if (quantityAvailable < System.Convert.ToDouble(linkedSerialNumbers.ListOfLUID[serialInfo.LUID.Value].Count))
                                                                {
                                                                    throw new FensanixException(FensanixErrors.NeededLUIDForProposalIsLocked(s_log, serialInfo.LUID.Value, docNum, lineNum, objType));
                                                                }

                                                                // The helper returns the proposal line to fill for
                                                                // this reservation row and LUID. One unit is then
                                                                // added as 1/quantityPerUom passed through
                                                                // FloorForDecimals with the configured
                                                                // QuantityDecimals; for example, 12 per UoM gives a
                                                                // raw 0.0833… before flooring.
                                                                var newProposalLine = GetProposalLineForLockedQuantity(plProposalProvider, plProposal, rec, objType, docEntry,
                                                                    lineNum, itemCode, uom, quantityPerUom,
                                                                    serialInfo.LUID, itemInfo);
                                                                newProposalLine.ItemDescription = itemDescription;

                                                                newProposalLine.Quantity += FormattingHelper.FloorForDecimals((1 / quantityPerUom), StartUpValues.GetStartUpValues(Connection).QuantityDecimals);
                                                                newProposalLine.NotExpiredStockStatus =
                                                                    TordeniaPickListProposalStockStatus.All;
                                                                newProposalLine.FullStockStatus =
                                                                    TordeniaPickListProposalStockStatus.All;
                                                                newProposalLine.InventoryLockingLevel =
                                                                    TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
                                                                newProposalLine.IsSampleOrder = data.IsSampleOrder;
                                                                newProposalLine.MinimumQuantityUom2Required = data.MinimumQuantityUom2Required;
                                                                // ok we need to check one thing at least
                                                                // if the locked LUID is not the same, we need to take the LUID as set in the header
                                                                // so this corresponds with what is set in serialInfo.LUID
                                                                // if that one wasn't set, we have nothing to worry about, since if that one is set, then
                                                                // also the locked LUID was set
                                                                newProposalLine.LogisticUnitIdentKey = serialInfo.LUID;

                                                                if (newProposalLine.LogisticUnitIdentKey != null)
                                                                {
                                                                    newProposalLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemLUID;
                                                                }

                                                                quantityToReserveLeft = quantityToReserveLeft - 1;
                                                                quantityToReserveLeftPartial = quantityToReserveLeftPartial - 1;
                                                                usedFreeStock.AddToUsedCustomerReservations(itri, (1));
                                                                batchNumberOnCustomerReservation = rec.GetTypedValue<string>("BatchNumber");


                                                                if (newProposalLine.ListOfSerialNumbers == null)
                                                                {
                                                                    newProposalLine.ListOfSerialNumbers = new Collection<SerialNumberInfo>();
                                                                }
                                                                newProposalLine.ListOfSerialNumbers.Add(serialInfo);
                                                                serialNumbersToRemove.Add(serialInfo);

                                                                var usedStockKey = UsedFreeStock.BuildUsedFreeStockKeyNew(newProposalLine.ItemCode, newProposalLine.ItemTransactionalInfoKey, newProposalLine.QualityStatusCode, newProposalLine.LogisticUnitIdentKey, "", "");

                                                                usedFreeStock.Add(usedStockKey, 1);
                                                            }
                                                            else
                                                            {
                                                                // For serials not tracked by location, the
                                                                // reservation's own LUID is used, and no
                                                                // free-quantity check is made on it.
                                                                var newProposalLine = GetProposalLineForLockedQuantity(plProposalProvider, plProposal, rec, objType, docEntry,
                                                                    lineNum, itemCode, uom, quantityPerUom,
                                                                    luidOnCustomerReservation, itemInfo);
                                                                newProposalLine.ItemDescription = itemDescription;

                                                                newProposalLine.Quantity += FormattingHelper.FloorForDecimals((1 / quantityPerUom), StartUpValues.GetStartUpValues(Connection).QuantityDecimals);
                                                                newProposalLine.NotExpiredStockStatus =
                                                                    TordeniaPickListProposalStockStatus.All;
                                                                newProposalLine.FullStockStatus =
                                                                    TordeniaPickListProposalStockStatus.All;
                                                                newProposalLine.InventoryLockingLevel =
                                                                    TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
                                                                newProposalLine.IsSampleOrder = data.IsSampleOrder;
                                                                newProposalLine.MinimumQuantityUom2Required = data.MinimumQuantityUom2Required;

                                                                newProposalLine.LogisticUnitIdentKey = luidOnCustomerReservation;

                                                                if (newProposalLine.LogisticUnitIdentKey != null)
                                                                {
                                                                    newProposalLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemLUID;
                                                                }


                                                                quantityToReserveLeft = quantityToReserveLeft - 1;
                                                                quantityToReserveLeftPartial = quantityToReserveLeftPartial - 1;
                                                                usedFreeStock.AddToUsedCustomerReservations(itri, (1));
                                                                batchNumberOnCustomerReservation = rec.GetTypedValue<string>("BatchNumber");


                                                                if (newProposalLine.ListOfSerialNumbers == null)
                                                                {
                                                                    newProposalLine.ListOfSerialNumbers = new Collection<SerialNumberInfo>();
                                                                }
                                                                newProposalLine.ListOfSerialNumbers.Add(serialInfo);
                                                                serialNumbersToRemove.Add(serialInfo);

                                                                var usedStockKey = UsedFreeStock.BuildUsedFreeStockKeyNew(newProposalLine.ItemCode, newProposalLine.ItemTransactionalInfoKey, newProposalLine.QualityStatusCode, newProposalLine.LogisticUnitIdentKey, "", "");

                                                                usedFreeStock.Add(usedStockKey, 1);
                                                            }
                                                        }
                                                        #endregion
                                                    }
                                                    // Assigned serials are removed once the loop has
                                                    // finished, so later reservation rows and the
                                                    // free-stock phase do not assign them again.
                                                    foreach (SerialNumberInfo item in serialNumbersToRemove)
                                                    {
                                                        linkedSerialNumbers.Remove(item);
                                                    }
                                                }

                                                // After the serials, any leftover for a serial item
                                                // may not exceed the quantity not covered by linked
                                                // serials. A reservation with a base entry cannot be
                                                // reduced and raises
                                                // LinkedSerialNumbersDoNotMatchLockedQuantity.
                                                // Otherwise the part is capped. Example: part 4 and
                                                // uncovered 2 gives 2.
                                                if (quantityToReserveLeftPartial > tempQuantityToReserveLeft &&
                                                    createSerialNumbers)
                                                {
                                                    if (baseEntry != null)
                                                    {
                                                        throw new FensanixException(FensanixErrors.
                                                            LinkedSerialNumbersDoNotMatchLockedQuantity(
                                                                s_log,
                                                                objType, docEntry,
                                                                lineNum));
                                                    }

                                                    quantityToReserveLeftPartial =
                                                        Math.Min(
                                                            quantityToReserveLeftPartial,
                                                            tempQuantityToReserveLeft);
                                                }

                                                // For a reservation without a base entry, stock
                                                // already taken under the same item, key, quality
                                                // and LUID is subtracted from this part.
                                                if (baseEntry == null)
                                                {
                                                    var usedStockKey = UsedFreeStock.BuildUsedFreeStockKeyNew(itemCode, rec.GetTypedValue<int?>("ItemTransactionalInfoKey"), rec.GetTypedValue<string>("QualityStatusCode"), luidOnCustomerReservation, "", "");
                                                    quantityToReserveLeftPartial -= usedFreeStock.Get(usedStockKey);
                                                }

                                                if (quantityToReserveLeftPartial >= 0.0000005) //fix to remove implicit scaling, becaue a long decimal is seen as greater then zero in the next if
                                                {
                                                    // A requested LUID must agree with the reservation's
                                                    // LUID, or an exception is thrown. If the
                                                    // reservation has no LUID, the requested LUID must
                                                    // have enough free quantity, or the proposal fails.
                                                    // The requested LUID is then used for the line.
                                                    if (luid != null)
                                                    {
                                                        if (luidOnCustomerReservation != null && luid != luidOnCustomerReservation)
                                                        {
                                                            throw new FensanixException(FensanixErrors.CombinationLockedLUIDNeededLUIDDoesNotExist(s_log,
                                                            luidOnCustomerReservation.Value, luid.Value, docNum, lineNum, objType));
                                                        }
                                                        else if (luidOnCustomerReservation == null)
                                                        {
                                                            // linked serial numbers must be on a specific LUID, no other
                                                            CheckFreeInventoryQtyOnItemSpecificLuid(tordeniaWarehouseCode, itemCode, rec.GetTypedValue<string>("QualityStatusCode"), objType, docEntry, lineNum, plProposal.CardCode, rec.GetTypedValue<int?>("ItemTransactionalInfoKey"), quantityToReserveLeftPartial, luid.Value, data.OrderBy, additionalBatchAttributeSelections, out double quantityAvailableO);
                                                            if (quantityAvailableO < quantityToReserveLeftPartial)
                                                            {
                                                                throw new FensanixException(FensanixErrors.NeededLUIDForProposalIsLocked(s_log, luid.Value, docNum, lineNum, objType));
                                                            }
                                                            luidOnCustomerReservation = luid;
                                                        }

                                                    }
                                                    // The remaining part becomes one line quantity,
                                                    // passed through FloorForDecimals after division by
                                                    // quantityPerUom. The reservation is charged with
                                                    // the same part.
                                                    var newProposalLine = GetProposalLineForLockedQuantity(plProposalProvider, plProposal, rec, objType, docEntry,
                                                        lineNum, itemCode, uom, quantityPerUom,
                                                        luidOnCustomerReservation, itemInfo);
                                                    newProposalLine.ItemDescription = itemDescription;

                                                    newProposalLine.Quantity += FormattingHelper.FloorForDecimals((quantityToReserveLeftPartial / quantityPerUom), StartUpValues.GetStartUpValues(Connection).QuantityDecimals);
                                                    newProposalLine.NotExpiredStockStatus =
                                                        TordeniaPickListProposalStockStatus.All;
                                                    newProposalLine.FullStockStatus =
                                                        TordeniaPickListProposalStockStatus.All;
                                                    newProposalLine.InventoryLockingLevel =
                                                        TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
                                                    newProposalLine.IsSampleOrder = data.IsSampleOrder;
                                                    newProposalLine.MinimumQuantityUom2Required = data.MinimumQuantityUom2Required;
                                                    usedFreeStock.AddToUsedCustomerReservations(itri, quantityToReserveLeftPartial);

                                                    // For catch-weight items, the customer-number type
                                                    // copies QuantityUom2 from the reservation row.
                                                    // Otherwise it is computed from the line's pieces.
                                                    if (itemInfo.IsCatchWeightItem)
                                                    {
                                                        newProposalLine.QuantityUom2 = customerNr ? rec.GetTypedValue<double>("QuantityUom2") : TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(newProposalLine.Quantity * newProposalLine.QuantityPerUom, itemInfo);
                                                    }
                                                    newProposalLine.Uom2 = itemInfo.Uom2;
                                                    // ok we need to check one thing at least
                                                    // if the locked LUID is not the same, we need to take the LUID as set in the header
                                                    // so this corresponds with what is set in serialInfo.LUID
                                                    // if that one wasn't set, we have nothing to worry about, since if that one is set, then
                                                    // also the locked LUID was set
                                                    newProposalLine.LogisticUnitIdentKey = luidOnCustomerReservation;

                                                    if (newProposalLine.LogisticUnitIdentKey != null)
                                                    {
                                                        newProposalLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemLUID;
                                                    }


                                                    // The remainder is reduced by this part and passed
                                                    // through RoundSAPDecimal with QuantityDecimals, so
                                                    // float residue does not keep the loop running.
                                                    quantityToReserveLeft = FormattingHelper.RoundSAPDecimal(quantityToReserveLeft - quantityToReserveLeftPartial, StartUpValues.GetStartUpValues(Connection).QuantityDecimals);
                                                    batchNumberOnCustomerReservation =
                                                        rec.GetTypedValue<string>("BatchNumber");

                                                    var usedStockKey = UsedFreeStock.BuildUsedFreeStockKeyNew(newProposalLine.ItemCode, newProposalLine.ItemTransactionalInfoKey, newProposalLine.QualityStatusCode, newProposalLine.LogisticUnitIdentKey, "", "");

                                                    usedFreeStock.Add(usedStockKey, quantityToReserveLeftPartial);
                                                }
                                            }
                                        }

                                        // Once the remainder is effectively zero, the loop stops,
                                        // unless the customer-number type needs every reservation.
                                        if (quantityToReserveLeft < 0.0000005 && !customerNr)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }

                            // Skipped reservations either already advanced the recordset and
                            // called continue, or fall through to this call.
                            rec.MoveNext();
                        }

                        // Unusable reserved quantity is taken from the remainder, floored at zero.
                        // Example: remainder 6 with 2 unusable gives 4, and with 8 unusable gives
                        // 0.
                        quantityToReserveLeft = quantity < quantityToReserveLeft
                            ? quantityToReserveLeft - quantity
                            : 0;
                    }
                }

                // the below is for free stock
                TordeniaDictionary<int, double> quantityInFreeStockOfItri = new TordeniaDictionary<int, double>();
                // Holds the last line filled from free stock. On a shortfall, this line receives
                // the stock statuses.
                TordeniaPickListProposalLine lastProposalLine = null;
                // These two values are filled only for a zero-quantity line under
                // AddEmptyRowsWhenQtyIsZero. They supply the transactional key of the empty line
                // at the end and decide whether it is added.
                int? itriKeyOnFreeStockForEmptyRow = null;
                bool freeStockFoundForEmptyRow = false;

                // Free stock is read when quantity is still needed, or when a zero-quantity line
                // may need an empty row.
                if (quantityToReserveLeft > 0 || (emptyRowAdded && (data.AddEmptyRows || data.AddEmptyRowsWhenQtyIsZero)))
                {
                    #region Free Stock
                    // When only one batch is allowed, the batch is fixed before free stock is
                    // read. The reservation's batch takes priority, then the first DistNumber the
                    // query returns for this document line. The new value also drives the later
                    // serial and status checks.
                    if (!allowMultipleBatches)
                    {
                        if (!string.IsNullOrEmpty(batchNumberOnCustomerReservation))
                        {
                            batchNumber = batchNumberOnCustomerReservation;
                        }
                        else
                        {
                            var batchQuery = SboCommands.GetQueryGetBatchnumberForPicklistProposalNoMultipleBatchNumbers(objType, docEntry, lineNum, Connection.DbTool);
                            using (ISboRecordset batchRec = SboRecordsetHelperCommon.RunQuery(s_log, batchQuery, Connection))
                            {
                                if (!batchRec.EoF)
                                {
                                    batchNumber = batchRec.GetTypedValue<string>("DistNumber");
                                }
                            }
                        }
                    }

                    Collection<int> itriKeysInPackagingTypeAndQuantityPerPackagingType = null;
                    // Packaging filtering applies only with a packaging type and a positive
                    // quantity per type. The keys returned are collected without duplicates, and
                    // null means no filter.
                    if (!string.IsNullOrEmpty(data.PackagingType) && data.PackagingTypeQuantity > 0)
                    {
                        itriKeysInPackagingTypeAndQuantityPerPackagingType = new Collection<int>();
                        query = SboCommands.GetItriKeysForPackagingTypeQuantityInStock(itemCode, data.PackagingType, data.PackagingTypeQuantity, Connection.DbTool);
                        using (ISboRecordset packagingRec = SboRecordsetHelperCommon.RunQuery(s_log, query, Connection))
                        {
                            while (!packagingRec.EoF)
                            {
                                int packagingItriKey = packagingRec.GetTypedValue<int>("ItriKey");
                                if (!itriKeysInPackagingTypeAndQuantityPerPackagingType.Contains(packagingItriKey))
                                {
                                    itriKeysInPackagingTypeAndQuantityPerPackagingType.Add(packagingItriKey);
                                }
                                packagingRec.MoveNext();
                            }
                        }
                    }

                    bool returnFreeStockLocationsOnNegativeQuantities;
                    TordeniaDictionary<int, double> freeStockQuantityPerItri = null;
                    // The location-aware orderings first sum free stock per transactional key in
                    // FEFO order, with -1 for rows that have no key. These totals cap the
                    // quantities taken from each key in the main pass.
                    if (data.OrderBy == FreeStockOrderBy.Customized_Code || data.OrderBy == FreeStockOrderBy.BatchBasedOnFullPallets || data.OrderBy == FreeStockOrderBy.BatchBasedOnNoFullPallets || freeStockSerialNumberOrderBy == FreeStockSerialNumberOrderBy.ExactSerialNumberByOrderLine)
                    {
                        using (TordeniaGetFreeStockBatchNumberBestBeforeDateView freeStockRec = GetFreeStock(data.QualityStatusesThatCanBeShipped, tordeniaWarehouseCode, itemCode, plProposal.CardCode, countryCode, shelfLifeOverride, docDueDate, batchNumber, luid, true, data.ShelfLifePerItemCode, FreeStockOrderBy.FEFO, data.OrderByCustomCode, freeStockSerialNumberOrderBy, docEntry, lineNum, objType, additionalBatchAttributeSelections, out returnFreeStockLocationsOnNegativeQuantities))
                        {
                            freeStockQuantityPerItri = new TordeniaDictionary<int, double>();
                            while (!freeStockRec.EoF)
                            {
                                int itemTransactionalInfoKeyOnFreeStock = freeStockRec.ItemTransactionalInfoKey ?? -1;

                                if (!freeStockQuantityPerItri.ContainsKey(itemTransactionalInfoKeyOnFreeStock))
                                {
                                    freeStockQuantityPerItri.Add(itemTransactionalInfoKeyOnFreeStock, 0);
                                }

                                freeStockQuantityPerItri[itemTransactionalInfoKeyOnFreeStock] += freeStockRec.GetTypedValue<double>("Quantity");
                                freeStockRec.MoveNext();
                            }
                        }
                    }

                    // The main free-stock read uses the requested ordering. Its out flag replaces
                    // the one from the first read and decides whether IsPickLoc becomes part of
                    // the used-stock key.
                    using (TordeniaGetFreeStockBatchNumberBestBeforeDateView newRecord = GetFreeStock(data.QualityStatusesThatCanBeShipped, tordeniaWarehouseCode, itemCode, plProposal.CardCode, countryCode, shelfLifeOverride, docDueDate, batchNumber, luid, true, data.ShelfLifePerItemCode, data.OrderBy, data.OrderByCustomCode, freeStockSerialNumberOrderBy, docEntry, lineNum, objType, additionalBatchAttributeSelections, out returnFreeStockLocationsOnNegativeQuantities))
                    {
                        if (!newRecord.EoF)
                        {
                            // For a zero-quantity line only the first row's transactional key is
                            // kept, and no line is created.
                            if (emptyRowAdded && data.AddEmptyRowsWhenQtyIsZero)
                            {
                                itriKeyOnFreeStockForEmptyRow = newRecord.ItemTransactionalInfoKey;
                                freeStockFoundForEmptyRow = true;
                            }
                            else
                            {
                                TordeniaDictionary<string, double> possibleBatches = new TordeniaDictionary<string, double>();

                                #region GetSingleBatch On Multiple Batches Not Allowed (always determine a batch)
                                // Finds the batches that alone can cover the remainder. Each row's
                                // usable quantity is its quantity minus the tally, capped by a
                                // per-key free-stock check. Totals are summed per batch, with an
                                // empty batch as "". The recordset is rewound afterwards. Example:
                                // remainder 10, batch A 8, batch B 12 leaves only B.
                                if (!allowMultipleBatches)
                                {
                                    //determine possible batches
                                    TordeniaDictionary<string, double> batchNumbers = new TordeniaDictionary<string, double>();

                                    while (!newRecord.EoF)
                                    {
                                        string storLocCode = null;
                                        // The storage location is read only under the
                                        // location-aware orderings. Otherwise it stays null, so
                                        // neither the location filter nor the tally key sees it.
                                        if (data.OrderBy == FreeStockOrderBy.Customized_Code || data.OrderBy == FreeStockOrderBy.BatchBasedOnFullPallets || data.OrderBy == FreeStockOrderBy.BatchBasedOnNoFullPallets || freeStockSerialNumberOrderBy == FreeStockSerialNumberOrderBy.ExactSerialNumberByOrderLine)
                                        {
                                            storLocCode = newRecord["StorLocCode"] as string;
                                        }

                                        if (string.IsNullOrEmpty(storLocCode) || !disallowedLocationsForOrderByLevelLUIDOnCustomerReservations.Contains(storLocCode))
                                        {
                                            int? logUnitIdentKeyOnFreeStock = null;

                                            if (data.OrderBy == FreeStockOrderBy.Customized_Code || data.OrderBy == FreeStockOrderBy.BatchBasedOnFullPallets || data.OrderBy == FreeStockOrderBy.BatchBasedOnNoFullPallets || luid != null || freeStockSerialNumberOrderBy == FreeStockSerialNumberOrderBy.ExactSerialNumberByOrderLine)
                                            {
                                                logUnitIdentKeyOnFreeStock = newRecord.GetTypedValue<int?>("LogUnitIdentKey");
                                            }

                                            var key = UsedFreeStock.BuildUsedFreeStockKeyNew(itemCode,
                                                newRecord.ItemTransactionalInfoKey,
                                                newRecord.QualityStatusCode, logUnitIdentKeyOnFreeStock, "", storLocCode);

                                            double quantity = newRecord.Quantity - usedFreeStock.Get(key);

                                            if (newRecord.ItemTransactionalInfoKey != null)
                                            {
                                                // The per-key free-stock check runs once per
                                                // transactional key per call, using the first row's
                                                // quantity. Its result is cached and reduced by the
                                                // key's used quantity for each row.
                                                if (!quantityInFreeStockOfItri.ContainsKey(newRecord.ItemTransactionalInfoKey.Value))
                                                {
                                                    CheckFreeInventoryQtyOnItemSpecific(
                                                        tordeniaWarehouseCode, itemCode,
                                                        newRecord.QualityStatusCode,
                                                        objType, docEntry, lineNum,
                                                        plProposal.CardCode,
                                                        newRecord.ItemTransactionalInfoKey,
                                                        quantity,
                                                        logUnitIdentKeyOnFreeStock,
                                                        data.OrderBy,
                                                        additionalBatchAttributeSelections, out double quantityForSpecificItem);
                                                    quantityInFreeStockOfItri.Add(newRecord.ItemTransactionalInfoKey.Value, quantityForSpecificItem);
                                                }

                                                quantity =
                                                    Math.Min(quantity,
                                                        quantityInFreeStockOfItri[
                                                            newRecord.ItemTransactionalInfoKey.Value] -
                                                        usedFreeStock.GetItemItriQuantity(key));
                                            }

                                            if (SboQuantity.IsGreaterThanZero(quantity, null))
                                            {
                                                string batchNumberAsKey = string.IsNullOrEmpty(newRecord.BatchNumber) ? "" : newRecord.BatchNumber;
                                                batchNumbers.TryGetValue(batchNumberAsKey, out double totalQuantity);
                                                batchNumbers[batchNumberAsKey] = totalQuantity + quantity;
                                            }
                                        }

                                        newRecord.MoveNext();
                                    }

                                    newRecord.MoveFirst();

                                    foreach (KeyValuePair<string, double> batchNumberQuantity in batchNumbers)
                                    {
                                        // only possible batches when enough quantity is available
                                        if (batchNumberQuantity.Value >= quantityToReserveLeft)
                                        {
                                            possibleBatches.Add(batchNumberQuantity.Key, batchNumberQuantity.Value);
                                        }
                                    }
                                }
                                #endregion

                                #region Get Batches
                                // Lines are created only when several batches are allowed or at
                                // least one batch can cover the whole remainder. Otherwise the
                                // item stays unreserved.
                                if (allowMultipleBatches || possibleBatches.Count > 0)
                                {
                                    // Collects rows for the full-pallet orderings that are only
                                    // filled after the main pass, each paired with its tally key
                                    // and a detached line.
                                    Collection<KeyValuePair<UsedFreeStock.Key, TordeniaPickListProposalLine>> usedFreeStockBatchNumbers = new Collection<KeyValuePair<UsedFreeStock.Key, TordeniaPickListProposalLine>>();

                                    while (!newRecord.EoF)
                                    {
                                        string storLocCode = null;
                                        int itemTransactionalInfoKeyOnFreeStock = newRecord.ItemTransactionalInfoKey ?? -1;
                                        if (data.OrderBy == FreeStockOrderBy.Customized_Code || data.OrderBy == FreeStockOrderBy.BatchBasedOnFullPallets || data.OrderBy == FreeStockOrderBy.BatchBasedOnNoFullPallets || freeStockSerialNumberOrderBy == FreeStockSerialNumberOrderBy.ExactSerialNumberByOrderLine)
                                        {
                                            storLocCode = newRecord["StorLocCode"] as string;
                                        }
                                        string batchNumberForInputDictionaryReadingFreeStock = string.IsNullOrEmpty(newRecord.BatchNumber) ? "" : newRecord.BatchNumber;
                                        if (string.IsNullOrEmpty(storLocCode) || !disallowedLocationsForOrderByLevelLUIDOnCustomerReservations.Contains(storLocCode))
                                        {
                                            // A row is accepted when its batch is allowed and it
                                            // passes the packaging filter. Rows without a
                                            // transactional key always pass the packaging filter.
                                            if ((allowMultipleBatches || possibleBatches.ContainsKey(batchNumberForInputDictionaryReadingFreeStock)) &&
                                                (itriKeysInPackagingTypeAndQuantityPerPackagingType == null || newRecord.ItemTransactionalInfoKey == null || itriKeysInPackagingTypeAndQuantityPerPackagingType.Contains(newRecord.ItemTransactionalInfoKey.Value)))
                                            {
                                                // The first accepted row fixes the batch when
                                                // several qualified. Example: A and B qualify and
                                                // the first row is B, so only B rows are used after
                                                // that. The stored 0 is never read.
                                                if (!allowMultipleBatches && possibleBatches.Count > 1)
                                                {
                                                    possibleBatches.Clear();
                                                    possibleBatches.Add(batchNumberForInputDictionaryReadingFreeStock, 0); // equal to current batchNumber
                                                }

                                                int? logUnitIdentKeyForUsedStock = null;
                                                int? logUnitIdentKeyOnFreeStock = null;
                                                // The row's LUID is read under the location-aware
                                                // orderings or when a LUID is requested. The tally
                                                // key then uses -1 for a missing LUID; otherwise it
                                                // stays null.
                                                if (data.OrderBy == FreeStockOrderBy.Customized_Code ||
                                                    data.OrderBy == FreeStockOrderBy.BatchBasedOnFullPallets ||
                                                    data.OrderBy == FreeStockOrderBy.BatchBasedOnNoFullPallets ||
                                                    luid != null ||
                                                    freeStockSerialNumberOrderBy == FreeStockSerialNumberOrderBy.ExactSerialNumberByOrderLine)
                                                {
                                                    logUnitIdentKeyOnFreeStock = newRecord.GetTypedValue<int?>("LogUnitIdentKey");
                                                    logUnitIdentKeyForUsedStock = logUnitIdentKeyOnFreeStock ?? -1;
                                                }

                                                // The amount taken from this row starts as the
                                                // smaller of the remainder and the row quantity. It
                                                // is then reduced by serials, the tally, per-key
                                                // totals and the uncovered-serial cap.
                                                double multiplicationQuantityForSerialNumber = Math.Min(quantityToReserveLeft, newRecord.Quantity);

                                                // As in the reservation loop, a row whose LUID or
                                                // batch no linked serial uses is skipped when every
                                                // remaining unit must come from linked serials.
                                                if (linkedSerialNumbers.Count > 0 && logUnitIdentKeyOnFreeStock != null && !linkedSerialNumbers.ContainsLuid(logUnitIdentKeyOnFreeStock) && itemInfo.TrackLocationSerialNumber && System.Convert.ToInt32(quantityToReserveLeft) <= linkedSerialNumbers.Count)
                                                {
                                                    // the LUID is not linked to the document line
                                                    multiplicationQuantityForSerialNumber = 0;
                                                }

                                                if (linkedSerialNumbers.Count > 0 && !string.IsNullOrEmpty(batchNumberForInputDictionaryReadingFreeStock) && !linkedSerialNumbers.ContainsBatch(batchNumberForInputDictionaryReadingFreeStock) && System.Convert.ToInt32(quantityToReserveLeft) <= linkedSerialNumbers.Count)
                                                {
                                                    multiplicationQuantityForSerialNumber = 0;
                                                }

                                                if (multiplicationQuantityForSerialNumber > 0)
                                                {
                                                    // Starts as the row quantity and may be replaced by
                                                    // the free quantity found on the serial's LUID. The
                                                    // tally is subtracted from it further down.
                                                    double quantityForSerialNumberOnFreeStock = newRecord.Quantity;
                                                    Collection<SerialNumberInfo> serialNumbersToRemove = new Collection<SerialNumberInfo>();
                                                    if (linkedSerialNumbers.Count > 0)
                                                    {
                                                        foreach (SerialNumberInfo serialInfo in linkedSerialNumbers.FullList)
                                                        {
                                                            var quantityForLineSerialNumber = multiplicationQuantityForSerialNumber;
                                                            #region copy item for each serial number
                                                            if (serialInfo.ItriKey == newRecord.ItemTransactionalInfoKey)
                                                            {
                                                                // A location-tracked serial is matched to this row
                                                                // only if its LUID fits. A row without a LUID is
                                                                // checked and capped against the serial's LUID, and
                                                                // a row with a different LUID is skipped for that
                                                                // serial.
                                                                if (itemInfo.TrackLocationSerialNumber)
                                                                {
                                                                    if (logUnitIdentKeyOnFreeStock == null)
                                                                    {
                                                                        // linked serial numbers must be on a specific LUID, no other
                                                                        CheckFreeInventoryQtyOnItemSpecificLuid(tordeniaWarehouseCode, itemCode, newRecord.QualityStatusCode, objType, docEntry, lineNum, plProposal.CardCode, newRecord.ItemTransactionalInfoKey, quantityForLineSerialNumber, serialInfo.LUID, data.OrderBy, additionalBatchAttributeSelections, out quantityForSerialNumberOnFreeStock);
                                                                        quantityForLineSerialNumber = Math.Min(quantityForLineSerialNumber, quantityForSerialNumberOnFreeStock);
                                                                    }

                                                                    if (quantityForLineSerialNumber > 0)
                                                                    {
                                                                        if (logUnitIdentKeyOnFreeStock != null && logUnitIdentKeyOnFreeStock != serialInfo.LUID)
                                                                        {
                                                                            continue;
                                                                        }

                                                                        // The serial is placed only if the general
                                                                        // free-quantity check passes. Under the
                                                                        // location-aware orderings, the per-key and per-LUID
                                                                        // checks on the serial's LUID must pass as well.
                                                                        if (CheckFreeInventoryQtyOnItem(tordeniaWarehouseCode,
                                                                                itemCode, newRecord.QualityStatusCode,
                                                                                objType, docEntry,
                                                                                lineNum,
                                                                                plProposal.CardCode,
                                                                                quantityForLineSerialNumber,
                                                                                data.OrderBy,
                                                                                additionalBatchAttributeSelections) &&
                                                                            (!(data.OrderBy == FreeStockOrderBy.Customized_Code ||
                                                                               data.OrderBy == FreeStockOrderBy.BatchBasedOnFullPallets ||
                                                                               data.OrderBy == FreeStockOrderBy.BatchBasedOnNoFullPallets) ||
                                                                             (CheckFreeInventoryQtyOnItemSpecific(tordeniaWarehouseCode,
                                                                                  itemCode,
                                                                                  newRecord.QualityStatusCode,
                                                                                  objType, docEntry, lineNum,
                                                                                  plProposal.CardCode,
                                                                                  newRecord.ItemTransactionalInfoKey,
                                                                                  quantityForLineSerialNumber,
                                                                                  serialInfo.LUID,
                                                                                  data.OrderBy,
                                                                                  additionalBatchAttributeSelections) &&
                                                                              CheckFreeInventoryQtyOnItemSpecificLuid(tordeniaWarehouseCode,
                                                                                  itemCode,
                                                                                  newRecord.QualityStatusCode,
                                                                                  objType, docEntry, lineNum,
                                                                                  plProposal.CardCode,
                                                                                  newRecord.ItemTransactionalInfoKey,
                                                                                  quantityForLineSerialNumber,
                                                                                  serialInfo.LUID,
                                                                                  data.OrderBy,
                                                                                  additionalBatchAttributeSelections))))
                                                                        {
                                                                            // Each placed serial adds 1/quantityPerUom to the
                                                                            // line for its LUID without flooring. It takes at
                                                                            // most one unit of the temp-lock total, reduces the
                                                                            // remainder and the row amount by 1, and adds 1 to
                                                                            // the tally.
                                                                            var newProposalLine = GetProposalLine(plProposalProvider, plProposal, newRecord, objType, docEntry, lineNum, itemCode, uom, quantityPerUom, serialInfo.LUID, itemInfo);
                                                                            lastProposalLine = newProposalLine;
                                                                            newProposalLine.BaseEntry = docEntry;
                                                                            newProposalLine.BaseType = objType;
                                                                            newProposalLine.BaseLine = lineNum;
                                                                            newProposalLine.ItemCode = itemCode;
                                                                            newProposalLine.ItemDescription = itemDescription;
                                                                            newProposalLine.ItemTransactionalInfoKey = newRecord.ItemTransactionalInfoKey;
                                                                            newProposalLine.QualityStatusCode = newRecord.QualityStatusCode;
                                                                            newProposalLine.Quantity += 1 / quantityPerUom;
                                                                            if (quantityForTempLockOnCustomerReservations > 0)
                                                                            {
                                                                                double quantityForTempLock = Math.Min(1, quantityForTempLockOnCustomerReservations.Value);
                                                                                newProposalLine.QuantityForTempLock = (newProposalLine.QuantityForTempLock ?? 0) + quantityForTempLock;
                                                                                quantityForTempLockOnCustomerReservations -= quantityForTempLock;
                                                                            }
                                                                            newProposalLine.Uom = uom;
                                                                            newProposalLine.QuantityPerUom = quantityPerUom;
                                                                            newProposalLine.NotExpiredStockStatus = TordeniaPickListProposalStockStatus.All;
                                                                            newProposalLine.FullStockStatus = TordeniaPickListProposalStockStatus.All;
                                                                            newProposalLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
                                                                            newProposalLine.IsSampleOrder = data.IsSampleOrder;
                                                                            newProposalLine.MinimumQuantityUom2Required = data.MinimumQuantityUom2Required;
                                                                            newProposalLine.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(newProposalLine.Quantity * newProposalLine.QuantityPerUom, itemInfo);
                                                                            newProposalLine.Uom2 = itemInfo.Uom2;
                                                                            newProposalLine.LogisticUnitIdentKey = serialInfo.LUID;
                                                                            if (newProposalLine.LogisticUnitIdentKey != null)
                                                                            {
                                                                                newProposalLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemLUID;
                                                                            }

                                                                            var usedStockKey = UsedFreeStock.BuildUsedFreeStockKeyNew(newProposalLine.ItemCode, newProposalLine.ItemTransactionalInfoKey, newProposalLine.QualityStatusCode, newProposalLine.LogisticUnitIdentKey, "", "");

                                                                            if (newProposalLine.ListOfSerialNumbers == null)
                                                                            {
                                                                                newProposalLine.ListOfSerialNumbers = new Collection<SerialNumberInfo>();
                                                                            }
                                                                            newProposalLine.ListOfSerialNumbers.Add(serialInfo);
                                                                            serialNumbersToRemove.Add(serialInfo);

                                                                            quantityToReserveLeft = quantityToReserveLeft - 1;
                                                                            multiplicationQuantityForSerialNumber = multiplicationQuantityForSerialNumber - 1;

                                                                            usedFreeStock.Add(usedStockKey, 1);
                                                                        }
                                                                    }
                                                                }
                                                                else if (CheckFreeInventoryQtyOnItem(tordeniaWarehouseCode,
                                                                             itemCode, newRecord.QualityStatusCode,
                                                                             objType, docEntry, lineNum,
                                                                             plProposal.CardCode,
                                                                             multiplicationQuantityForSerialNumber, data.OrderBy,
                                                                             additionalBatchAttributeSelections))
                                                                {
                                                                    if (!(data.OrderBy == FreeStockOrderBy.Customized_Code ||
                                                                          data.OrderBy == FreeStockOrderBy.BatchBasedOnFullPallets ||
                                                                          data.OrderBy == FreeStockOrderBy.BatchBasedOnNoFullPallets) ||
                                                                        (CheckFreeInventoryQtyOnItemSpecific(
                                                                             tordeniaWarehouseCode,
                                                                             itemCode,
                                                                             newRecord.QualityStatusCode,
                                                                             objType, docEntry, lineNum,
                                                                             plProposal.CardCode,
                                                                             newRecord.ItemTransactionalInfoKey,
                                                                             multiplicationQuantityForSerialNumber,
                                                                             Convertor.ConvertToInt32Nullable(newRecord["LogUnitIdentKey"]),
                                                                             data.OrderBy,
                                                                             additionalBatchAttributeSelections) &&
                                                                         CheckFreeInventoryQtyOnItemSpecificLuid(tordeniaWarehouseCode,
                                                                             itemCode,
                                                                             newRecord.QualityStatusCode,
                                                                             objType, docEntry, lineNum,
                                                                             plProposal.CardCode,
                                                                             newRecord.ItemTransactionalInfoKey,
                                                                             multiplicationQuantityForSerialNumber,
                                                                             Convertor.ConvertToInt32Nullable(newRecord["LogUnitIdentKey"]),
                                                                             data.OrderBy,
                                                                             additionalBatchAttributeSelections)))
                                                                    {
                                                                        // The LUID is chosen in this order: the requested
                                                                        // LUID, then the row's LUID under Customized_Code,
                                                                        // then the row's LUID under the batch-based
                                                                        // orderings only when the row is not a pick
                                                                        // location.
                                                                        int? luidToAdd = null;
                                                                        if (luid != null)
                                                                        {
                                                                            luidToAdd = luid;
                                                                        }
                                                                        else if (data.OrderBy == FreeStockOrderBy.Customized_Code || data.OrderBy == FreeStockOrderBy.BatchBasedOnFullPallets || data.OrderBy == FreeStockOrderBy.BatchBasedOnNoFullPallets)
                                                                        {
                                                                            if (newRecord["LogUnitIdentKey"] is int)
                                                                            {
                                                                                if (data.OrderBy != FreeStockOrderBy.BatchBasedOnFullPallets && data.OrderBy != FreeStockOrderBy.BatchBasedOnNoFullPallets || newRecord.GetTypedValue<string>("IsPickLoc") != "Y")
                                                                                {
                                                                                    luidToAdd = System.Convert.ToInt32(newRecord["LogUnitIdentKey"]);
                                                                                }
                                                                            }
                                                                        }

                                                                        var newProposalLine = GetProposalLine(plProposalProvider, plProposal, newRecord, objType, docEntry, lineNum, itemCode, uom, quantityPerUom, luidToAdd, itemInfo);
                                                                        lastProposalLine = newProposalLine;
                                                                        newProposalLine.BaseEntry = docEntry;
                                                                        newProposalLine.BaseType = objType;
                                                                        newProposalLine.BaseLine = lineNum;
                                                                        newProposalLine.ItemCode = itemCode;
                                                                        newProposalLine.ItemDescription = itemDescription;
                                                                        newProposalLine.ItemTransactionalInfoKey = newRecord.ItemTransactionalInfoKey;
                                                                        newProposalLine.QualityStatusCode = newRecord.QualityStatusCode;
                                                                        newProposalLine.Quantity += 1 / quantityPerUom;
                                                                        if (quantityForTempLockOnCustomerReservations > 0)
                                                                        {
                                                                            double quantityForTempLock = Math.Min(1, quantityForTempLockOnCustomerReservations.Value);
                                                                            newProposalLine.QuantityForTempLock = (newProposalLine.QuantityForTempLock ?? 0) + quantityForTempLock;
                                                                            quantityForTempLockOnCustomerReservations -= quantityForTempLock;
                                                                        }
                                                                        newProposalLine.Uom = uom;
                                                                        newProposalLine.QuantityPerUom = quantityPerUom;
                                                                        newProposalLine.NotExpiredStockStatus = TordeniaPickListProposalStockStatus.All;
                                                                        newProposalLine.FullStockStatus = TordeniaPickListProposalStockStatus.All;
                                                                        newProposalLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
                                                                        newProposalLine.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(newProposalLine.Quantity * newProposalLine.QuantityPerUom, itemInfo);
                                                                        newProposalLine.Uom2 = itemInfo.Uom2;
                                                                        newProposalLine.IsSampleOrder = data.IsSampleOrder;
                                                                        newProposalLine.MinimumQuantityUom2Required = data.MinimumQuantityUom2Required;
                                                                        newProposalLine.LogisticUnitIdentKey = luidToAdd;
                                                                        if (newProposalLine.LogisticUnitIdentKey != null)
                                                                        {
                                                                            newProposalLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemLUID;
                                                                        }

                                                                        var usedStockKey = UsedFreeStock.BuildUsedFreeStockKeyNew(newProposalLine.ItemCode, newProposalLine.ItemTransactionalInfoKey, newProposalLine.QualityStatusCode, newProposalLine.LogisticUnitIdentKey, "", "");


                                                                        if (newProposalLine.ListOfSerialNumbers == null)
                                                                        {
                                                                            newProposalLine.ListOfSerialNumbers = new Collection<SerialNumberInfo>();
                                                                        }
                                                                        newProposalLine.ListOfSerialNumbers.Add(serialInfo);
                                                                        serialNumbersToRemove.Add(serialInfo);

                                                                        quantityToReserveLeft = quantityToReserveLeft - 1;
                                                                        multiplicationQuantityForSerialNumber = multiplicationQuantityForSerialNumber - 1;

                                                                        usedFreeStock.Add(usedStockKey, 1);
                                                                    }
                                                                }
                                                            }
                                                            #endregion
                                                        }
                                                        // Serials placed on this row are removed so no other
                                                        // row places them again.
                                                        foreach (SerialNumberInfo item in serialNumbersToRemove)
                                                        {
                                                            linkedSerialNumbers.Remove(item);
                                                        }
                                                    }

                                                    // The tally key for the row's non-serial part
                                                    // includes the storage location and, when
                                                    // GetFreeStock asks for it, the IsPickLoc value.
                                                    // Example: row 10, remainder 6 and 2 serials placed
                                                    // gives 4; with 7 already used under the key, 3 is
                                                    // taken.
                                                    var key = UsedFreeStock.BuildUsedFreeStockKeyNew(itemCode, newRecord.ItemTransactionalInfoKey, newRecord.QualityStatusCode, logUnitIdentKeyForUsedStock, returnFreeStockLocationsOnNegativeQuantities ? newRecord.IsPickLoc : "", storLocCode);
                                                    quantityForSerialNumberOnFreeStock -= usedFreeStock.Get(key);
                                                    multiplicationQuantityForSerialNumber = Math.Min(quantityForSerialNumberOnFreeStock, multiplicationQuantityForSerialNumber);

                                                    // Under the location-aware orderings the per-key
                                                    // total shrinks by the tally before capping, and
                                                    // later by each quantity taken. The same key cannot
                                                    // then be over-allocated across rows.
                                                    if (freeStockQuantityPerItri != null)
                                                    {
                                                        freeStockQuantityPerItri[itemTransactionalInfoKeyOnFreeStock] -= usedFreeStock.Get(key);

                                                        if (multiplicationQuantityForSerialNumber > freeStockQuantityPerItri[itemTransactionalInfoKeyOnFreeStock])
                                                        {
                                                            multiplicationQuantityForSerialNumber = freeStockQuantityPerItri[itemTransactionalInfoKeyOnFreeStock];
                                                        }
                                                    }

                                                    // For serial items the non-serial part may not
                                                    // exceed the quantity not covered by linked serials.
                                                    if (multiplicationQuantityForSerialNumber > 0 && multiplicationQuantityForSerialNumber > tempQuantityToReserveLeft && createSerialNumbers)
                                                    {
                                                        multiplicationQuantityForSerialNumber = Math.Min(multiplicationQuantityForSerialNumber, tempQuantityToReserveLeft);
                                                    }
                                                    if (multiplicationQuantityForSerialNumber > 0)
                                                    {
                                                        // A catch-weight amount that converts to no weight
                                                        // is not added.
                                                        bool weightOk = true;
                                                        if (itemInfo.IsCatchWeightItem)
                                                        {
                                                            var weight = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(multiplicationQuantityForSerialNumber / quantityPerUom, itemInfo);
                                                            weightOk = weight > 0;
                                                        }

                                                        // Under the location-aware orderings the row's LUID
                                                        // must have enough free quantity for the amount
                                                        // taken.
                                                        if (weightOk &&
                                                            (!(data.OrderBy == FreeStockOrderBy.Customized_Code || data.OrderBy == FreeStockOrderBy.BatchBasedOnFullPallets || data.OrderBy == FreeStockOrderBy.BatchBasedOnNoFullPallets) ||
                                                             CheckFreeInventoryQtyOnItemSpecificLuid(tordeniaWarehouseCode, itemCode, newRecord.QualityStatusCode, objType, docEntry, lineNum, plProposal.CardCode, newRecord.ItemTransactionalInfoKey, multiplicationQuantityForSerialNumber, Convertor.ConvertToInt32Nullable(newRecord["LogUnitIdentKey"]), data.OrderBy, additionalBatchAttributeSelections)))
                                                        {
                                                            // Under the batch-based orderings, rows that are not
                                                            // pick locations are held back. These are full
                                                            // pallets larger than the amount needed and all rows
                                                            // that are not full pallets. They get a detached
                                                            // line that is not in the proposal, and they are
                                                            // drawn on only after the main pass.
                                                            bool addLine = false;
                                                            if (data.OrderBy == FreeStockOrderBy.BatchBasedOnFullPallets || data.OrderBy == FreeStockOrderBy.BatchBasedOnNoFullPallets)
                                                            {
                                                                if (newRecord.GetTypedValue<string>("IsPickLoc") == "N" && newRecord.GetTypedValue<string>("IsFullPallet") == "Y" && newRecord.GetTypedValue<double>("Quantity") > multiplicationQuantityForSerialNumber)
                                                                {
                                                                    addLine = true;
                                                                }
                                                                else if (newRecord.GetTypedValue<string>("IsPickLoc") == "N" && newRecord.GetTypedValue<string>("IsFullPallet") == "N")
                                                                {
                                                                    addLine = true;
                                                                }
                                                            }

                                                            TordeniaPickListProposalLine newProposalLine;
                                                            if (addLine)
                                                            {
                                                                newProposalLine = new TordeniaPickListProposalLine();
                                                                usedFreeStockBatchNumbers.Add(new KeyValuePair<UsedFreeStock.Key, TordeniaPickListProposalLine>(key, newProposalLine));
                                                            }
                                                            else
                                                            {
                                                                // Rows with a LUID key get a line through
                                                                // GetProposalLine for that LUID. Otherwise a new
                                                                // line is added to the proposal.
                                                                newProposalLine = logUnitIdentKeyForUsedStock != null ?
                                                                    GetProposalLine(plProposalProvider, plProposal,
                                                                        newRecord, objType, docEntry,
                                                                        lineNum, itemCode, uom,
                                                                        quantityPerUom,
                                                                        logUnitIdentKeyOnFreeStock,
                                                                        itemInfo) :
                                                                    plProposalProvider.GetNewAddedLine(plProposal);
                                                                lastProposalLine = newProposalLine;
                                                            }

                                                            newProposalLine.BaseEntry = docEntry;
                                                            newProposalLine.BaseType = objType;
                                                            newProposalLine.BaseLine = lineNum;
                                                            newProposalLine.ItemCode = itemCode;
                                                            newProposalLine.ItemDescription = itemDescription;
                                                            newProposalLine.ItemTransactionalInfoKey = newRecord.ItemTransactionalInfoKey;
                                                            newProposalLine.QualityStatusCode = newRecord.QualityStatusCode;
                                                            // The amount is added after division by
                                                            // quantityPerUom and FloorForDecimals. The per-key
                                                            // total is charged with the undivided amount.
                                                            newProposalLine.Quantity += FormattingHelper.FloorForDecimals((multiplicationQuantityForSerialNumber / quantityPerUom), StartUpValues.GetStartUpValues(Connection).QuantityDecimals);
                                                            if (freeStockQuantityPerItri != null)
                                                            {
                                                                freeStockQuantityPerItri[itemTransactionalInfoKeyOnFreeStock] -= multiplicationQuantityForSerialNumber;
                                                            }

                                                            // The temp-lock total from item-level reservations
                                                            // moves onto this line, at most as much as the row
                                                            // supplies.
                                                            if (quantityForTempLockOnCustomerReservations > 0)
                                                            {
                                                                double quantityForTempLock = Math.Min(multiplicationQuantityForSerialNumber, quantityForTempLockOnCustomerReservations.Value);
                                                                newProposalLine.QuantityForTempLock = (newProposalLine.QuantityForTempLock ?? 0) + quantityForTempLock;
                                                                quantityForTempLockOnCustomerReservations -= quantityForTempLock;
                                                            }

                                                            newProposalLine.Uom = uom;
                                                            newProposalLine.QuantityPerUom = quantityPerUom;
                                                            newProposalLine.NotExpiredStockStatus = TordeniaPickListProposalStockStatus.All;
                                                            newProposalLine.FullStockStatus = TordeniaPickListProposalStockStatus.All;
                                                            newProposalLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
                                                            newProposalLine.IsSampleOrder = data.IsSampleOrder;
                                                            newProposalLine.MinimumQuantityUom2Required = data.MinimumQuantityUom2Required;
                                                            // Starts at 0 for catch-weight items so the addition
                                                            // below gives a number. For other items a null
                                                            // QuantityUom2 stays null, because lifted addition
                                                            // with null yields null.
                                                            if (itemInfo.IsCatchWeightItem && newProposalLine.QuantityUom2 == null)
                                                            {
                                                                newProposalLine.QuantityUom2 = 0;
                                                            }
                                                            newProposalLine.QuantityUom2 += TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(multiplicationQuantityForSerialNumber, itemInfo);
                                                            newProposalLine.Uom2 = itemInfo.Uom2;
                                                            // Batch forcing applies only to rows that carry a
                                                            // transactional key.
                                                            newProposalLine.ForceBatch = forceBatch && newRecord.ItemTransactionalInfoKey != null;
                                                            // A requested LUID always wins.
                                                            // ExactSerialNumberByOrderLine always takes the
                                                            // row's LUID, and the other location-aware orderings
                                                            // take it only when the row is not a pick location
                                                            // under the batch-based orderings.
                                                            if (luid != null)
                                                            {
                                                                newProposalLine.LogisticUnitIdentKey = luid;
                                                            }
                                                            else if (data.OrderBy == FreeStockOrderBy.Customized_Code || data.OrderBy == FreeStockOrderBy.BatchBasedOnFullPallets || data.OrderBy == FreeStockOrderBy.BatchBasedOnNoFullPallets || freeStockSerialNumberOrderBy == FreeStockSerialNumberOrderBy.ExactSerialNumberByOrderLine)
                                                            {
                                                                if (newRecord["LogUnitIdentKey"] is int)
                                                                {
                                                                    if (freeStockSerialNumberOrderBy == FreeStockSerialNumberOrderBy.ExactSerialNumberByOrderLine || (data.OrderBy != FreeStockOrderBy.BatchBasedOnFullPallets && data.OrderBy != FreeStockOrderBy.BatchBasedOnNoFullPallets || newRecord.GetTypedValue<string>("IsPickLoc") != "Y"))
                                                                    {
                                                                        newProposalLine.LogisticUnitIdentKey = System.Convert.ToInt32(newRecord["LogUnitIdentKey"]);
                                                                    }
                                                                }
                                                            }

                                                            if (newProposalLine.LogisticUnitIdentKey != null)
                                                            {
                                                                newProposalLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemLUID;
                                                            }

                                                            // Held-back rows do not reduce the remainder or the
                                                            // tally yet; that happens only if the later pass
                                                            // draws on them.
                                                            if (!addLine)
                                                            {
                                                                quantityToReserveLeft = FormattingHelper.RoundSAPDecimal(quantityToReserveLeft - multiplicationQuantityForSerialNumber, StartUpValues.GetStartUpValues(Connection).QuantityDecimals);
                                                                usedFreeStock.Add(key, multiplicationQuantityForSerialNumber);
                                                            }

                                                            if (quantityToReserveLeft < 0.0000005) //fix to remove implicit scaling, because a long decimal is seen as greater then zero in the next if
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        newRecord.MoveNext();
                                    }

                                    // Held-back rows are drawn on in the order they were met, only
                                    // while quantity is still needed. Each one gives at most its
                                    // quantity minus the tally, capped by the per-key total.
                                    // Example: remainder 4 and a row of 10 with 3 used adds 4.
                                    if (SboQuantity.IsGreaterThanZero(quantityToReserveLeft, null) && usedFreeStockBatchNumbers.Count > 0)
                                    {
                                        foreach (KeyValuePair<UsedFreeStock.Key, TordeniaPickListProposalLine> freeStock in usedFreeStockBatchNumbers)
                                        {
                                            TordeniaPickListProposalLine newProposalLine = freeStock.Value;
                                            UsedFreeStock.Key key = freeStock.Key;
                                            int itriKey = key.ItriKey ?? -1;

                                            double quantity = newProposalLine.Quantity * newProposalLine.QuantityPerUom - usedFreeStock.Get(key);
                                            double quantityToAdd = Math.Min(quantityToReserveLeft, quantity);

                                            if (freeStockQuantityPerItri != null && quantityToAdd > freeStockQuantityPerItri[itriKey])
                                            {
                                                quantityToAdd = freeStockQuantityPerItri[itriKey];
                                            }

                                            if (quantityToAdd > 0)
                                            {
                                                usedFreeStock.Add(key, quantityToAdd);

                                                // Each draw gets a new line in the proposal that
                                                // copies the key, LUID and quality status of the
                                                // held-back line. The held-back line itself is never
                                                // added.
                                                newProposalLine = plProposalProvider.GetNewAddedLine(plProposal);
                                                lastProposalLine = newProposalLine;

                                                newProposalLine.BaseType = objType;
                                                newProposalLine.BaseEntry = docEntry;
                                                newProposalLine.BaseLine = lineNum;
                                                newProposalLine.ItemCode = itemCode;
                                                newProposalLine.ItemDescription = itemDescription;
                                                newProposalLine.ItemTransactionalInfoKey = freeStock.Value.ItemTransactionalInfoKey;
                                                newProposalLine.LogisticUnitIdentKey = freeStock.Value.LogisticUnitIdentKey;
                                                newProposalLine.QualityStatusCode = freeStock.Value.QualityStatusCode;
                                                newProposalLine.Quantity = FormattingHelper.FloorForDecimals((quantityToAdd / quantityPerUom), StartUpValues.GetStartUpValues(Connection).QuantityDecimals);

                                                if (freeStockQuantityPerItri != null)
                                                {
                                                    freeStockQuantityPerItri[itriKey] -= quantityToAdd;
                                                }

                                                if (quantityForTempLockOnCustomerReservations > 0)
                                                {
                                                    double quantityForTempLock = Math.Min(quantityToAdd,
                                                        quantityForTempLockOnCustomerReservations.Value);
                                                    newProposalLine.QuantityForTempLock =
                                                        (newProposalLine.QuantityForTempLock ?? 0) + quantityForTempLock;
                                                    quantityForTempLockOnCustomerReservations -= quantityForTempLock;
                                                }

                                                newProposalLine.NotExpiredStockStatus =
                                                    TordeniaPickListProposalStockStatus.All;
                                                newProposalLine.FullStockStatus =
                                                    TordeniaPickListProposalStockStatus.All;
                                                newProposalLine.InventoryLockingLevel =
                                                    TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
                                                newProposalLine.Uom = uom;
                                                newProposalLine.QuantityPerUom = quantityPerUom;
                                                newProposalLine.QuantityUom2 =
                                                    TordeniaItemAllConnectionsProvider
                                                        .CalculateWeightFromPieces(
                                                            newProposalLine.Quantity *
                                                            newProposalLine.QuantityPerUom, itemInfo);
                                                newProposalLine.Uom2 = itemInfo.Uom2;
                                                newProposalLine.IsSampleOrder = data.IsSampleOrder;
                                                newProposalLine.MinimumQuantityUom2Required = data.MinimumQuantityUom2Required;
                                                newProposalLine.ForceBatch =
                                                    forceBatch &&
                                                    freeStock.Value.ItemTransactionalInfoKey != null;
                                                // A requested LUID replaces the row's LUID and
                                                // switches the locking level to LUID.
                                                if (luid != null)
                                                {
                                                    newProposalLine.LogisticUnitIdentKey = luid;
                                                    newProposalLine.InventoryLockingLevel =
                                                        TordeniaInventoryLockingLevel.ItemLUID;
                                                }

                                                quantityToReserveLeft =
                                                    FormattingHelper.RoundSAPDecimal(
                                                        quantityToReserveLeft -
                                                        quantityToAdd, StartUpValues.GetStartUpValues(Connection).QuantityDecimals);
                                            }

                                            // The pass stops once the remainder is zero or less.
                                            if (SboQuantity.IsZeroOrLess(quantityToReserveLeft, null))
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                    #endregion
                }

                // For serial items, the remaining quantity must still cover every linked serial
                // not yet placed, counting only serials of the batch when one is set. Otherwise
                // LinkedSerialNumbersDoNotMatchLockedQuantity is thrown. Example: 2 serials
                // unplaced and 1 remaining throws.
                if (createSerialNumbers)
                {
                    if (itemInfo.HasBatchnumber && !string.IsNullOrEmpty(batchNumber))
                    {
                        double quantityOnLinkedSerialWithNecessaryBatchNumber = 0;
                        foreach (SerialNumberInfo info in linkedSerialNumbers.FullList)
                        {
                            if (info.BatchNumber == batchNumber)
                            {
                                quantityOnLinkedSerialWithNecessaryBatchNumber++;
                            }
                        }
                        if (quantityToReserveLeft < quantityOnLinkedSerialWithNecessaryBatchNumber)
                        {
                            throw new FensanixException(FensanixErrors.LinkedSerialNumbersDoNotMatchLockedQuantity(s_log, objType, docEntry, lineNum));
                        }
                    }
                    else if (quantityToReserveLeft < linkedSerialNumbers.Count)
                    {
                        throw new FensanixException(FensanixErrors.LinkedSerialNumbersDoNotMatchLockedQuantity(s_log, objType, docEntry, lineNum));
                    }
                }
                // Rounding with QuantityDecimals here decides whether a small residue counts as a
                // shortfall below.
                quantityToReserveLeft = FormattingHelper.RoundSAPDecimal(quantityToReserveLeft, StartUpValues.GetStartUpValues(Connection).QuantityDecimals);


                // The closing block handles a shortfall or a zero-quantity line.
                if (quantityToReserveLeft > 0 || emptyRowAdded)
                {
                    if (quantityToReserveLeft > 0)
                    {
                        // If the line may not be partly supplied, every proposal line based on
                        // this document line is removed, including lines added by earlier calls
                        // for it. Each one's base quantity is given back to the tally as a
                        // negative amount. The loop runs backwards so removals do not shift the
                        // indexes still to be visited.
                        if (!allowPartialSupplyOnLine)
                        {
                            for (int i = plProposal.Lines.Count - 1; i >= 0; i--)
                            {
                                if (plProposal.Lines[i].BaseType == objType && plProposal.Lines[i].BaseEntry == docEntry && plProposal.Lines[i].BaseLine == lineNum)
                                {
                                    UsedFreeStock.Key usedStockKey = UsedFreeStock.BuildUsedFreeStockKeyNew(plProposal.Lines[i].ItemCode, plProposal.Lines[i].ItemTransactionalInfoKey, plProposal.Lines[i].QualityStatusCode, plProposal.Lines[i].LogisticUnitIdentKey, "", "");

                                    usedFreeStock.Add(usedStockKey, -(plProposal.Lines[i].Quantity * plProposal.Lines[i].QuantityPerUom));
                                    plProposal.Lines.RemoveItemWithDispose(i);
                                }
                            }
                        }

                        // If partial supply is forbidden on the header or the line, the remainder
                        // is reset to the full quantity and no status is written to a line. Lines
                        // remain when only the header forbids it.
                        if (!data.AllowPartialSupplyOnHeader || !allowPartialSupplyOnLine)
                        {
                            lastProposalLine = null;
                            quantityToReserveLeft = quantityToReserve;
                        }
                    }

                    // The last free-stock line carries the shortfall. It is marked as not fully
                    // available, and with CalculateStockStatus its full stock status is computed
                    // for the remaining quantity.
                    if (lastProposalLine != null)
                    {
                        lastProposalLine.NotExpiredStockStatus = TordeniaPickListProposalStockStatus.None;

                        if (data.CalculateStockStatus)
                        {
                            lastProposalLine.FullStockStatus = GetFullStockStatus(data.QualityStatusesThatCanBeShipped, tordeniaWarehouseCode, plProposal, docDueDate, itemCode, quantityToReserveLeft, batchNumber, luid, TordeniaPickListProposalStockStatus.None, data.ShelfLifePerItemCode, data.OrderBy, docEntry, lineNum, objType, additionalBatchAttributeSelections, shelfLifeOverride, countryCode, itemInfo);
                        }
                    }
                    else if (data.AllowPartialSupplyOnHeader)
                    {
                        //the below is for when no free stock is found
                        bool get_locked_from_currently_locked = false;
                        // Without a batch, an existing line for this document line means no empty
                        // line is added. With a batch this check is skipped.
                        if (string.IsNullOrEmpty(batchNumber))
                        {
                            foreach (TordeniaPickListProposalLine pl in plProposal.Lines)
                            {
                                if (pl.BaseType == objType && pl.BaseEntry == docEntry && pl.BaseLine == lineNum)
                                {
                                    get_locked_from_currently_locked = true;
                                    break;
                                }
                            }
                        }

                        // An empty line is added when AddEmptyRows is set, or when a zero-quantity
                        // line found free stock under AddEmptyRowsWhenQtyIsZero. This happens only
                        // when partial supply is allowed on the header and no line was filled
                        // last.
                        if (!get_locked_from_currently_locked && (data.AddEmptyRows || (freeStockFoundForEmptyRow && data.AddEmptyRowsWhenQtyIsZero && emptyRowAdded)))
                        {
                            // add empty line, for if no stock was found
                            var newProposalLine = plProposalProvider.GetNewAddedLine(plProposal);
                            newProposalLine.BaseType = objType;
                            newProposalLine.BaseEntry = docEntry;
                            newProposalLine.BaseLine = lineNum;
                            newProposalLine.ItemCode = itemCode;
                            newProposalLine.ItemDescription = itemDescription;
                            // The empty line takes the first free-stock row's transactional key
                            // (null when none was read) and the first shippable quality status.
                            newProposalLine.ItemTransactionalInfoKey = itriKeyOnFreeStockForEmptyRow;
                            newProposalLine.Quantity = 0;
                            newProposalLine.QualityStatusCode = data.QualityStatusesThatCanBeShipped[0];
                            newProposalLine.NotExpiredStockStatus = SboQuantity.IsGreaterThanZero(quantityToReserve - 0, 0) ? TordeniaPickListProposalStockStatus.None : TordeniaPickListProposalStockStatus.None;
                            newProposalLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
                            newProposalLine.Uom = uom;
                            newProposalLine.QuantityPerUom = quantityPerUom;
                            // Batch forcing on the empty line needs a known transactional key, as
                            // it does on stock lines.
                            newProposalLine.ForceBatch = forceBatch && itriKeyOnFreeStockForEmptyRow != null;
                            if (itemInfo.IsCatchWeightItem)
                            {
                                newProposalLine.QuantityUom2 = 0;
                                newProposalLine.Uom2 = itemInfo.Uom2;
                            }
                            newProposalLine.IsSampleOrder = data.IsSampleOrder;
                            newProposalLine.MinimumQuantityUom2Required = data.MinimumQuantityUom2Required;
                            // A requested LUID is kept on the empty line at LUID locking level.
                            if (luid != null)
                            {
                                newProposalLine.LogisticUnitIdentKey = luid;
                                newProposalLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemLUID;
                            }
                            if (data.CalculateStockStatus)
                            {
                                // The stock status of the empty line is computed for the full
                                // requested quantity, not the remainder.
                                newProposalLine.FullStockStatus = GetFullStockStatus(data.QualityStatusesThatCanBeShipped, tordeniaWarehouseCode, plProposal, docDueDate, itemCode, quantityToReserve, batchNumber, luid, newProposalLine.NotExpiredStockStatus, data.ShelfLifePerItemCode, data.OrderBy, docEntry, lineNum, objType, additionalBatchAttributeSelections, shelfLifeOverride, countryCode, itemInfo);
                            }
                        }
                    }
                }
            }
        }
    }
}
