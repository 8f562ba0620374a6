/*
 * Turns one base document line into pick list proposal lines on plProposal, taking locked
 * inventory first and free stock second, and reports through quantityToReserveLeft how much could
 * not be placed. The locked pass reads the lock rows for the line. Customer-level locks are
 * reduced through the locking detail provider, and the amount they release is later handed to
 * free-stock lines as temp lock. Other locks that match the batch, the LUID and the linked serials
 * become proposal lines directly. The free-stock pass reads rows from GetFreeStock and can
 * restrict them to one batch that covers the whole remainder; it places linked serials one unit at
 * a time and, under FIFO or point-of-inbound pick-location ordering, holds some pallet stock back
 * for a fallback pass. Every amount taken is added to usedFreeStock, and after both passes the
 * method checks the linked serials, applies the partial supply flags, and marks the last line
 * partial or adds an empty line.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.CalvaRex.BusinessObjects;
using Fensanix.Sbo.Logex.CalvaRex.Providers;
using Validate = Fensanix.Foundation.Validate;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.CalvaRex.Generators.PickListProposalGenerator
{
    /// <summary>
    /// Pick list proposal helper class for CalvaRex
    /// </summary>
    public partial class PickListProposalHelperPL : SboProvider
    {
        /// <summary>
        /// Function that adds proposal line and uses the free stock from the proposal helper.
        /// </summary>
        /// <param name="data">The picking list proposal data.</param>
        public void AddProposalLineUsingFreeStock(
            AddProposalLineUsingFreeStockData data, 
            string tordeniaWarehouseCode, 
            TordeniaPickListProposalPL plProposal, 
            string objType, 
            int docEntry, 
            int docNum, 
            DateTime docDueDate, 
            int lineNum, 
            string itemCode, 
            string itemDescription,
            double quantityToReserve, 
            string batchNumber, 
            int? luid, 
            string uom, 
            double quantityPerUom,
            bool allowMultipleBatches, 
            bool allowPartialSupplyOnLine, 
            bool isIngredientItem, 
            string pickListTypeOnSalesOrder,
            UsedFreeStock usedFreeStock,
            TordeniaItemInfo itemInfo,
            string countryCode,
            int? shelfLifeOverride,
            out double quantityToReserveLeft)
        {
            // At least one shippable quality status is required; the empty line at 1144 uses the
            // first one.
            Validate.IsNotNull(data.QualityStatusesThatCanBeShipped, "data.QualityStatusesThatCanBeShipped");
            // Both checks run before any provider is built or any lock detail is changed, so a
            // null or empty status list fails the call with nothing written.
            Validate.IsGreater(data.QualityStatusesThatCanBeShipped.Count, "data.QualityStatusesThatCanBeShipped", 0);

            // Both providers work on this helper's Connection. The item provider serves the cached
            // item info, and its static weight calculation is used for catch-weight lines
            // throughout. The convertor provider turns batch attribute strings into typed values.
            var tordeniaItemInfoProvider = new TordeniaItemAllConnectionsProvider(Connection);
            var sboConvertorProvider = new TordeniaConvertorProvider(Connection);

            if (itemInfo == null)
            {
                // Callers may pass item info they already have. Otherwise it is read from the
                // cache.
                itemInfo = tordeniaItemInfoProvider.GetCachedItemInfo(itemCode);
            }

            // The out parameter is set before the first return, so every exit reports a value.
            // Each pass below subtracts what it places, and the final block may set it back to
            // quantityToReserve.
            quantityToReserveLeft = quantityToReserve;
            string _query;

            if (itemInfo.IsCatchWeightItem)
            {
                // A catch-weight quantity too small to give any weight yields no line. The method
                // returns with quantityToReserveLeft still at the full quantity.
                double? weightForItem = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(quantityToReserve * quantityPerUom, itemInfo);
                // GetValueOrDefault turns a null weight into 0, so an item whose weight cannot be
                // calculated also ends the call here, with no line added and no lock touched.
                if (weightForItem.GetValueOrDefault() == 0)
                {
                    // Only a warning is logged. The caller sees the whole quantity as not placed
                    // through quantityToReserveLeft.
                    s_log.WarnFormat("The quantity {0:n6} for item {1} is too small to have a quantity uom2", quantityToReserve / quantityPerUom, itemCode);
                    return;
                }
            }

            // Serial ordering applies only to serial-numbered items tracked on location. For all
            // others the default ordering is used.
            var _cmnOrderBy = (itemInfo.HasSerialNumber || itemInfo.HasSAPSerialNumber) && itemInfo.TrackLocationSerialNumber ? data.SerialNumberOrderBy : default(FreeStockSerialNumberOrderBy);

            // Batch attribute filters apply only to items with batch, second batch or best-before
            // data. For other items the dictionary stays null, meaning no attribute filter.
            TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> _batchAttributeDict = null;
            if (itemInfo.HasBatchnumber || itemInfo.HasSecondBatchNumber || itemInfo.HasBestBeforeDate)
            {
                // The dictionary maps an attribute code to its list of selections. The same
                // instance is passed unchanged to GetFreeStock, to every free-inventory check and
                // to GetFullStockStatus, so all of them filter on the same attribute values.
                _batchAttributeDict = new TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>>();
                // A null attribute list becomes an empty dictionary. Each ContainsKey test below
                // then fails and no pair is taken, which leaves _batchAttributeDict empty but not
                // null.
                var _batchAttributesInfo = itemInfo.ListOfBatchAttributes ?? new TordeniaDictionary<string, BatchAttributeInfo>();

                // Up to three code/value pairs are read. A pair is skipped when its code is empty
                // or unknown for the item, or its value is empty. A code given twice gets a second
                // selection in the same list. Each value is converted with the attribute's
                // convertor, after date reformatting where needed.
                var _batchAttribCode = data.BatchAttributeCode1;
                // The ContainsKey test on the item's attributes also guards the indexer that reads
                // ConvertorCode, which would throw for a code the item does not have.
                if (!string.IsNullOrEmpty(_batchAttribCode) && _batchAttributesInfo.ContainsKey(_batchAttribCode))
                {
                    var _batchAttribVal = data.BatchAttributeValue1;
                    if (!string.IsNullOrEmpty(_batchAttribVal))
                    {
                        // Example: code 1 and code 3 set to the same code with values A and B give
                        // one dictionary key that holds two selections, A then B. Both branches
                        // build the selection the same way.
                        if (_batchAttributeDict.ContainsKey(_batchAttribCode))
                        {
                            var _batchAttribSelection = new BatchAttributeSelectionInfo();
                            _batchAttribSelection.Code = _batchAttribCode;
                            _batchAttribSelection.StringValueFrom = _batchAttribVal;
                            _batchAttribSelection.ConvertorCode = _batchAttributesInfo[_batchAttribCode].ConvertorCode;
                            // The raw value goes through ReFormatDateTimeIfNecessary with the
                            // convertor code before the convertor converts it. StringValueFrom
                            // keeps the raw text next to the converted ValueFrom.
                            _batchAttribSelection.ValueFrom = sboConvertorProvider.GetConvertor(_batchAttribSelection.ConvertorCode).ConvertStringToObject(ReFormatDateTimeIfNecessary(_batchAttribVal, _batchAttribSelection.ConvertorCode));
                            _batchAttributeDict[_batchAttribCode].Add(_batchAttribSelection);
                        }
                        else
                        {
                            // A new key first gets an empty collection, and the selection is then
                            // added through the indexer exactly as for an existing key.
                            _batchAttributeDict.Add(_batchAttribCode, new Collection<BatchAttributeSelectionInfo>());
                            var _batchAttribSelection = new BatchAttributeSelectionInfo();
                            _batchAttribSelection.Code = _batchAttribCode;
                            _batchAttribSelection.StringValueFrom = _batchAttribVal;
                            _batchAttribSelection.ConvertorCode = _batchAttributesInfo[_batchAttribCode].ConvertorCode;
                            _batchAttribSelection.ValueFrom = sboConvertorProvider.GetConvertor(_batchAttribSelection.ConvertorCode).ConvertStringToObject(ReFormatDateTimeIfNecessary(_batchAttribVal, _batchAttribSelection.ConvertorCode));
                            _batchAttributeDict[_batchAttribCode].Add(_batchAttribSelection);
                        }
                    }
                }

                // The second pair follows the same rules as the first and adds to the same
                // dictionary, so a repeated code collects one more selection.
                _batchAttribCode = data.BatchAttributeCode2;
                if (!string.IsNullOrEmpty(_batchAttribCode) && _batchAttributesInfo.ContainsKey(_batchAttribCode))
                {
                    var _batchAttribVal = data.BatchAttributeValue2;
                    if (!string.IsNullOrEmpty(_batchAttribVal))
                    {
                        if (_batchAttributeDict.ContainsKey(_batchAttribCode))
                        {
                            var _batchAttribSelection = new BatchAttributeSelectionInfo();
                            _batchAttribSelection.Code = _batchAttribCode;
                            _batchAttribSelection.StringValueFrom = _batchAttribVal;
                            _batchAttribSelection.ConvertorCode = _batchAttributesInfo[_batchAttribCode].ConvertorCode;
                            _batchAttribSelection.ValueFrom = sboConvertorProvider.GetConvertor(_batchAttribSelection.ConvertorCode).ConvertStringToObject(ReFormatDateTimeIfNecessary(_batchAttribVal, _batchAttribSelection.ConvertorCode));
                            _batchAttributeDict[_batchAttribCode].Add(_batchAttribSelection);
                        }
                        else
                        {
                            _batchAttributeDict.Add(_batchAttribCode, new Collection<BatchAttributeSelectionInfo>());
                            var _batchAttribSelection = new BatchAttributeSelectionInfo();
                            _batchAttribSelection.Code = _batchAttribCode;
                            _batchAttribSelection.StringValueFrom = _batchAttribVal;
                            _batchAttribSelection.ConvertorCode = _batchAttributesInfo[_batchAttribCode].ConvertorCode;
                            _batchAttribSelection.ValueFrom = sboConvertorProvider.GetConvertor(_batchAttribSelection.ConvertorCode).ConvertStringToObject(ReFormatDateTimeIfNecessary(_batchAttribVal, _batchAttribSelection.ConvertorCode));
                            _batchAttributeDict[_batchAttribCode].Add(_batchAttribSelection);
                        }
                    }
                }

                // After the third pair the dictionary holds one key per distinct known code with a
                // non-empty value. That can be no key at all.
                _batchAttribCode = data.BatchAttributeCode3;
                if (!string.IsNullOrEmpty(_batchAttribCode) && _batchAttributesInfo.ContainsKey(_batchAttribCode))
                {
                    var _batchAttribVal = data.BatchAttributeValue3;
                    if (!string.IsNullOrEmpty(_batchAttribVal))
                    {
                        if (_batchAttributeDict.ContainsKey(_batchAttribCode))
                        {
                            var _batchAttribSelection = new BatchAttributeSelectionInfo();
                            _batchAttribSelection.Code = _batchAttribCode;
                            _batchAttribSelection.StringValueFrom = _batchAttribVal;
                            _batchAttribSelection.ConvertorCode = _batchAttributesInfo[_batchAttribCode].ConvertorCode;
                            _batchAttribSelection.ValueFrom = sboConvertorProvider.GetConvertor(_batchAttribSelection.ConvertorCode).ConvertStringToObject(ReFormatDateTimeIfNecessary(_batchAttribVal, _batchAttribSelection.ConvertorCode));
                            _batchAttributeDict[_batchAttribCode].Add(_batchAttribSelection);
                        }
                        else
                        {
                            _batchAttributeDict.Add(_batchAttribCode, new Collection<BatchAttributeSelectionInfo>());
                            var _batchAttribSelection = new BatchAttributeSelectionInfo();
                            _batchAttribSelection.Code = _batchAttribCode;
                            _batchAttribSelection.StringValueFrom = _batchAttribVal;
                            _batchAttribSelection.ConvertorCode = _batchAttributesInfo[_batchAttribCode].ConvertorCode;
                            _batchAttribSelection.ValueFrom = sboConvertorProvider.GetConvertor(_batchAttribSelection.ConvertorCode).ConvertStringToObject(ReFormatDateTimeIfNecessary(_batchAttribVal, _batchAttribSelection.ConvertorCode));
                            _batchAttributeDict[_batchAttribCode].Add(_batchAttribSelection);
                        }
                    }
                }
            }

            // Used once, for serial-numbered items, to read the serial numbers already linked to
            // this base document line.
            var tordeniaSerialNumberLinkManager = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
            // Pick-location mode is on only when the PickListType parameter holds PD-CDPLT.
            bool isPickLocations = data.Parameters.TryGetValue("PickListType", out var pickListParam) && pickListParam.GeneralParameterCode == "PD-CDPLT";
            // PPGG-FB defaults to false. It only decides ForceBatch on free-stock, fallback and
            // empty lines, and only for lines that carry an ITRI.
            bool forceItriWithIdenticalBatchNumber = TordeniaParameterValueProvider.GetParameterValue(data.Parameters, "PPGG-FB", false);

            if (usedFreeStock == null)
            {
                // Without a shared tracker, only the usage of this call is counted.
                usedFreeStock = new UsedFreeStock();
            }

            // Every proposal line below is created on plProposal through this provider, either by
            // GetNewAddedLine directly or through the line helpers that receive it.
            var tordeniaPickListProposalProvider = new TordeniaPickListProposalProviderPL(Connection);

            // Rows whose storage location is in this set are skipped in both free-stock passes.
            // This applies only when the storage location is read, that is for the pick-location
            // orderings or for serial ordering by item without pallet ID.
            var disallowedLocations = GetDisallowedLocationsForOrderByLevelLUID();

            // Starts empty, so the Count tests in both passes are false for items without serial
            // numbers.
            var linkedSerialNumbers = new SerialNumberInfoList();
            // quantityMinusSerialNumbersCount is the part of the line not covered by linked serial
            // numbers. With a batch given, only serials of that batch count. Example: quantity 5
            // with 2 linked serials of the batch gives 3.
            var quantityMinusSerialNumbersCount = quantityToReserve;
            // Set only for serial-numbered items below. It enables the cap at
            // quantityMinusSerialNumbersCount and the final check of the linked serials.
            bool groupByBatch = false;
            //this is used to find the already linked serial numbers and separate it in the list of items and LUIDs.
            if (itemInfo.HasSerialNumber || itemInfo.HasSAPSerialNumber)
            {
                // The list shrinks as serials are placed, so whatever is left at the end is what
                // neither pass could place.
                linkedSerialNumbers = tordeniaSerialNumberLinkManager.GetSerialNumbersInfoLinkedToDocument(objType, docEntry, lineNum);
                if (itemInfo.HasBatchnumber && !string.IsNullOrEmpty(batchNumber))
                {
                    quantityMinusSerialNumbersCount = quantityToReserve;
                    foreach (var linkedSerialNumber in linkedSerialNumbers.FullList)
                    {
                        if (linkedSerialNumber.BatchNumber == batchNumber)
                        {
                            quantityMinusSerialNumbersCount -= 1;
                        }
                    }
                }
                else
                {
                    // Without a batch filter every linked serial counts. Example: quantity 5 with
                    // 2 linked serials leaves 3 for plain quantity.
                    quantityMinusSerialNumbersCount = quantityToReserve - linkedSerialNumbers.Count;
                }

                // Serial-numbered items cap non-serial quantity at quantityMinusSerialNumbersCount
                // in both the locked and the free pass, and they are checked against the linked
                // serials at the end.
                groupByBatch = true;
            }

            // Non-inventory items that must appear on the pick list get one line for the full
            // quantity, with no stock lookup, and nothing is left over.
            if (!itemInfo.IsInventoryItem && itemInfo.AddNonInventoryItemOnPickList)
            {
                // No lock or used-stock bookkeeping is done for this line, and linked serials are
                // not checked, because the method returns straight after.
                var _plLine = tordeniaPickListProposalProvider.GetNewAddedLine(plProposal);
                _plLine.BaseType = objType;
                _plLine.BaseEntry = docEntry;
                _plLine.BaseLine = lineNum;
                _plLine.ItemCode = itemCode;
                _plLine.ItemDescription = itemDescription;
                // The line carries no ITRI and no quality status, since no stock row was read to
                // supply them.
                _plLine.ItemTransactionalInfoKey = null;
                _plLine.Quantity = quantityToReserve;
                _plLine.QualityStatusCode = null;
                _plLine.NotExpiredStockStatus = TordeniaPickListProposalStockStatus.All;
                _plLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.Customer;
                _plLine.Uom = uom;
                _plLine.QuantityPerUom = quantityPerUom;
                _plLine.ForceBatch = false;
                _plLine.IsSampleOrder = data.IsSampleOrder;
                _plLine.MinimumQuantityUom2Required = data.MinimumQuantityUom2Required;
                _plLine.FullStockStatus = TordeniaPickListProposalStockStatus.All;
                //Everything should be ok
                quantityToReserveLeft = 0;
                // Returning here also skips the partial supply handling at the end, so this line
                // is never marked partial.
                return;
            }

            // Taken before any pass changes the remainder. Together with the empty-row flags it
            // decides whether the free-stock pass runs and whether an empty line may be added at
            // the end.
            bool qtyIsZero = quantityToReserve == 0;
            // Holds the batch of the last locked row placed. When multiple batches are not
            // allowed, it becomes the batch for the free-stock pass.
            string batchNumberStock = null;
            // Sum of the customer-locked quantity released in the locked pass. Each free-stock or
            // fallback line moves part of it into its QuantityForTempLock until it reaches zero.
            double? quantityWithLocks = null;
            // Lock details are updated or deleted through this provider while the locked rows are
            // still being read.
            TordeniaInventoryLockingDetailProvider lockingDetailManager = new TordeniaInventoryLockingDetailProvider(Connection);
            // Locked stock is read only when the proposal has a customer, or when the base
            // document is one of these object types.
            if (!string.IsNullOrEmpty(plProposal.CardCode) || objType == "1250000001" || objType == "202" || objType == "2147483000")
            {
                // PST-ORDB defaults to FEFO_PickLocation and is passed as text to the locked stock
                // query. It is separate from data.OrderBy, which drives the free-stock pass.
                var tordeniaFifoType = TordeniaParameterValueProvider.GetParameterValue(data.Parameters, "PST-ORDB", "FEFO_PickLocation");

                // The query is built from the item, customer, Tordenia warehouse, base document
                // line and pick-location mode. Its rows supply the quantity, lock level, keys,
                // LUID, batch and quality status read below.
                var lockedStockQuery = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetLockedStockForOrderCustomer(itemCode, plProposal.CardCode, tordeniaWarehouseCode, objType, docEntry, lineNum, isPickLocations, tordeniaFifoType, Connection.DbTool);
                using (var rs_getLockInventory = SboRecordsetHelper.RunQuery(s_log, lockedStockQuery, Connection))
                {
                    // The loop ends at the last row, or at the break that follows a non-customer
                    // row. Customer-level rows never stop it.
                    while (!rs_getLockInventory.EoF)
                    {
                        var qtyLocked = rs_getLockInventory.GetTypedValue<double>("Quantity");
                        var lockingLevel = rs_getLockInventory.GetTypedValue<string>("InvLockLevel");
                        // Stock locked at customer level is not assigned directly. The lock detail
                        // is reduced by the part this line can use, and deleted once it reaches
                        // zero or less. The freed amount is summed in quantityWithLocks and later
                        // handed to free-stock lines as QuantityForTempLock. quantityToReserveLeft
                        // is not reduced here, so that quantity is still reserved through the
                        // free-stock pass.
                        if ((TordeniaInventoryLockingLevel)new TordeniaInventoryLockingLevelConvertor().ConvertColumnToBOProperty(lockingLevel) == TordeniaInventoryLockingLevel.Customer)
                        {
                            // InternalKey names the lock detail record that is loaded, reduced,
                            // and then updated or deleted below.
                            var lockItriKey = rs_getLockInventory.GetTypedValue<int>("InternalKey");
                            // At most the remaining need is taken from one lock. Example: 4 left
                            // and 10 locked takes 4, and the lock detail keeps 6.
                            var qtyToUpdate = Math.Min(quantityToReserveLeft, qtyLocked);
                            // A null total becomes 0 before the addition, so the first customer
                            // lock starts the sum.
                            quantityWithLocks = (quantityWithLocks ?? 0) + qtyToUpdate;
                            var lockDetail = lockingDetailManager.GetBO(lockItriKey);
                            // The subtraction is made on the loaded business object. It is written
                            // back only by the delete or update that follows.
                            lockDetail.Quantity -= qtyToUpdate;

                            // A detail reduced to zero or below is deleted rather than kept with
                            // no quantity.
                            if (lockDetail.Quantity <= 0)
                            {
                                lockingDetailManager.DeleteBO(lockDetail);
                            }
                            else
                            {
                                lockingDetailManager.UpdateBO(lockDetail, false, false);
                            }
                        }
                        else
                        {
                            // A non-null BaseEntry ties the lock to a document. Such a lock is
                            // used whatever its size, and it raises an exception instead of being
                            // capped when serials do not fit.
                            var linkToDocument = rs_getLockInventory.GetTypedValue<int?>("BaseEntry");
                            // A non-customer lock fits this line when any of these holds: it is
                            // linked to a document, multiple batches are allowed, or the lock
                            // alone covers the remainder. The batch must also match the requested
                            // one when a batch is given.
                            var isMatchingBatch = (linkToDocument.HasValue || allowMultipleBatches || quantityToReserveLeft <= qtyLocked) && (string.IsNullOrEmpty(batchNumber) || batchNumber == rs_getLockInventory.GetTypedValue<string>("BatchNumber"));
                            // The row's LUID and batch are read once here and reused for the
                            // serial checks and for the line.
                            var logUnitIdent = rs_getLockInventory.GetTypedValue<int?>("LogUnitIdentKey");
                            var batchNumberOnOpenl = rs_getLockInventory.GetTypedValue<string>("BatchNumber");

                            //This would mean that we already have linked serial numbers but if so we are not going to pull open on location level but on item level for matching our linked items.
                            if (isMatchingBatch &&
                                linkedSerialNumbers.Count > 0)
                            {
                                // Convert.ToInt32 rounds the remainder to the nearest integer
                                // before it is compared with the serial count. Example: 2 left, 3
                                // linked serials, and a row on a LUID that holds none of them
                                // gives no match.
                                if (logUnitIdent != null && 
                                    !linkedSerialNumbers.ContainsLuid(logUnitIdent) &&
                                    itemInfo.TrackLocationSerialNumber &&
                                    Convert.ToInt32(quantityToReserveLeft) <= linkedSerialNumbers.Count)
                                {
                                    isMatchingBatch = false;
                                }
                                // The same rule applies to batches for any item with linked
                                // serials, tracked on location or not. Example: 3 left, serials of
                                // batch A only, and a row of batch B gives no match.
                                if (!string.IsNullOrEmpty(batchNumberOnOpenl) &&
                                    !linkedSerialNumbers.ContainsBatch(batchNumberOnOpenl) &&
                                    Convert.ToInt32(quantityToReserveLeft) <= linkedSerialNumbers.Count)
                                {
                                    isMatchingBatch = false;
                                }
                            }

                            if (isMatchingBatch)
                            {
                                // With pick locations the whole locked quantity on this row is
                                // taken, even above what the line still needs.
                                // quantityToReserveLeft is raised to qtyLocked so that the later
                                // subtraction does not go negative and the pick line covers the
                                // full locked row. Example: 3 left and 5 locked gives 5 to take.
                                if (isPickLocations && qtyLocked > quantityToReserveLeft)
                                {
                                    // Adjust the quantity to have enough to span all pick line as this would fail afterwards
                                    quantityToReserveLeft = qtyLocked;
                                }
                                // The remainder, possibly raised just above for pick locations, is
                                // the starting amount to take from this row.
                                var qtyUsedLocked = quantityToReserveLeft;
                                if (qtyUsedLocked >= 5e-07)
                                {
                                    // Capped by the row's locked quantity. Example: 7 left and 5
                                    // locked gives 5.
                                    qtyUsedLocked = Math.Min(qtyUsedLocked, qtyLocked);

                                    // Collects the serials placed from this row, so they can be
                                    // taken off the linked list after the loop.
                                    Collection<SerialNumberInfo> serialNumbersExecuted = new Collection<SerialNumberInfo>();
                                    //Serial Numbers first
                                    if (linkedSerialNumbers.Count > 0)
                                    {
                                        // Each linked serial whose ITRI matches this row becomes
                                        // one base unit on a proposal line, before any plain
                                        // quantity is taken from the row.
                                        foreach (var linkedSerialNumber in linkedSerialNumbers.FullList)
                                        {
                                            // Both sides are nullable ints, so a serial with no
                                            // ITRI matches a row whose ITRI is also null.
                                            if (linkedSerialNumber.ItriKey == rs_getLockInventory.GetTypedValue<int?>("ItemTransactionalInfoKey"))
                                            {
                                                // For serials tracked on location the serial's LUID
                                                // must match both the requested LUID and the row's
                                                // LUID, if they are set. The LUID must also still
                                                // have free stock for all serials linked to it, or
                                                // the proposal cannot be made and an exception is
                                                // raised.
                                                if (itemInfo.TrackLocationSerialNumber)
                                                {
                                                    // A serial on a LUID other than the requested one is
                                                    // skipped for this row and may still be placed from
                                                    // a later row.
                                                    if (luid != null)
                                                    {
                                                        if (luid.Value != linkedSerialNumber.LUID.Value)
                                                        {
                                                            continue;
                                                        }
                                                    }

                                                    // The row's LUID must also be the serial's LUID.
                                                    // Rows without a LUID pass this test.
                                                    if (logUnitIdent != null)
                                                    {
                                                        if (logUnitIdent.Value != linkedSerialNumber.LUID.Value)
                                                        {
                                                            continue;
                                                        }
                                                    }

                                                    // The values are copied into locals named after the
                                                    // check's parameters. Note that quantity is the
                                                    // whole amount being taken from the row, not one
                                                    // unit.
                                                    string warehouseCode = tordeniaWarehouseCode;
                                                    string itemCodeParm = itemCode;
                                                    string qualityStatus = rs_getLockInventory.GetTypedValue<string>("QualityStatusCode");
                                                    string baseType = objType;
                                                    int? baseEntry = docEntry;
                                                    int? baseLine = lineNum;
                                                    string cardCode = plProposal.CardCode;
                                                    int? itriKey = rs_getLockInventory.GetTypedValue<int?>("ItemTransactionalInfoKey");
                                                    double quantity = qtyUsedLocked;
                                                    int? l_luid = linkedSerialNumber.LUID.Value;
                                                    
                                                    // availableQuantity is the free quantity the check
                                                    // reports on the serial's LUID for this ITRI,
                                                    // quality status and attribute filters.
                                                    CheckFreeInventoryQtyOnItemSpecificLuid(warehouseCode, itemCodeParm, qualityStatus, baseType, baseEntry, baseLine, cardCode, itriKey, quantity, l_luid, data.OrderBy, _batchAttributeDict, out double availableQuantity);
                                                    // ListOfLUID groups the linked serials by LUID, so
                                                    // the LUID must have as much free stock as it has
                                                    // linked serials. Example: 3 serials on one LUID
                                                    // with 2 free raises the exception.
                                                    if (availableQuantity < Convert.ToDouble(linkedSerialNumbers.ListOfLUID[linkedSerialNumber.LUID.Value].Count))
                                                    {
                                                        throw new FensanixException(FensanixErrors.NeededLUIDForProposalIsLocked(s_log, linkedSerialNumber.LUID.Value, docNum, lineNum, objType));
                                                    }
                                                    // Quantity is raised with += rather than set, so
                                                    // serials can add up on a line that the helper hands
                                                    // back for the same row and LUID.
                                                    var plLine = GetProposalLineForLockedQuantity(tordeniaPickListProposalProvider, plProposal, rs_getLockInventory, objType, docEntry, lineNum, itemCode, uom, quantityPerUom, linkedSerialNumber.LUID, itemInfo);
                                                    plLine.ItemDescription = itemDescription;
                                                    // One serial is one base unit, so the line grows by
                                                    // 1/quantityPerUom in order UoM. Example: 4 per UoM
                                                    // adds 0.25 per serial.
                                                    plLine.Quantity += 1 / quantityPerUom;
                                                    //a line that has a batch and is locked cannot have a status below partial full stock status
                                                    plLine.NotExpiredStockStatus = TordeniaPickListProposalStockStatus.All;
                                                    plLine.FullStockStatus = TordeniaPickListProposalStockStatus.All;
                                                    // The batch locking level is raised to ItemLUID just
                                                    // below once a LUID is set.
                                                    plLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
                                                    plLine.IsSampleOrder = data.IsSampleOrder;
                                                    plLine.MinimumQuantityUom2Required = data.MinimumQuantityUom2Required;

                                                    plLine.LogisticUnitIdentKey = linkedSerialNumber.LUID;
                                                    if (plLine.LogisticUnitIdentKey != null)
                                                    {
                                                        plLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemLUID;
                                                    }

                                                    // Each serial lowers both the remainder and the
                                                    // amount still taken from this row by one base unit.
                                                    quantityToReserveLeft -= 1;
                                                    qtyUsedLocked--;
                                                    // Remembered so that a later free-stock pass without
                                                    // multiple batches stays on this batch.
                                                    batchNumberStock = rs_getLockInventory.GetTypedValue<string>("BatchNumber");
                                                    if (plLine.ListOfSerialNumbers == null)
                                                    {
                                                        plLine.ListOfSerialNumbers = new Collection<SerialNumberInfo>();
                                                    }
                                                    plLine.ListOfSerialNumbers.Add(linkedSerialNumber);
                                                    serialNumbersExecuted.Add(linkedSerialNumber);
                                                    // The key has an empty last part, like the keys in
                                                    // the rest of the locked pass and the keys used when
                                                    // lines are removed at the end.
                                                    var usedStockKey = UsedFreeStock.BuildUsedFreeStockKeyNew(plLine.ItemCode, plLine.ItemTransactionalInfoKey, plLine.QualityStatusCode, plLine.LogisticUnitIdentKey, "");
                                                    usedFreeStock.Add(usedStockKey, 1);
                                                }
                                                else
                                                {
                                                    // Serials not tracked on location take the row's
                                                    // LUID rather than the serial's own, and they need
                                                    // no LUID availability check.
                                                    var plLine = GetProposalLineForLockedQuantity(tordeniaPickListProposalProvider, plProposal, rs_getLockInventory, objType, docEntry, lineNum, itemCode, uom, quantityPerUom, logUnitIdent, itemInfo);
                                                    plLine.ItemDescription = itemDescription;
                                                    plLine.Quantity += 1 / quantityPerUom;
                                                    //a line that has a batch and is locked cannot have a status below partial full stock status
                                                    plLine.NotExpiredStockStatus = TordeniaPickListProposalStockStatus.All;
                                                    plLine.FullStockStatus = TordeniaPickListProposalStockStatus.All;
                                                    plLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
                                                    plLine.IsSampleOrder = data.IsSampleOrder;
                                                    plLine.MinimumQuantityUom2Required = data.MinimumQuantityUom2Required;

                                                    plLine.LogisticUnitIdentKey = logUnitIdent;
                                                    if (plLine.LogisticUnitIdentKey != null)
                                                    {
                                                        plLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemLUID;
                                                    }

                                                    quantityToReserveLeft -= 1;
                                                    qtyUsedLocked--;
                                                    batchNumberStock = rs_getLockInventory.GetTypedValue<string>("BatchNumber");
                                                    if (plLine.ListOfSerialNumbers == null)
                                                    {
                                                        plLine.ListOfSerialNumbers = new Collection<SerialNumberInfo>();
                                                    }
                                                    plLine.ListOfSerialNumbers.Add(linkedSerialNumber);
                                                    serialNumbersExecuted.Add(linkedSerialNumber);
                                                    var usedStockKey = UsedFreeStock.BuildUsedFreeStockKeyNew(plLine.ItemCode, plLine.ItemTransactionalInfoKey, plLine.QualityStatusCode, plLine.LogisticUnitIdentKey, "");
                                                    usedFreeStock.Add(usedStockKey, 1);
                                                }
                                            }
                                        }
                                        // Executed serials are removed after the loop because the
                                        // list cannot change while it is enumerated. Removing them
                                        // prevents a later row from assigning the same serial
                                        // twice.
                                        foreach (var doneSerial in serialNumbersExecuted)
                                        {
                                            linkedSerialNumbers.Remove(doneSerial);
                                        }
                                    }

                                    //and if some of serial numbers are still not closed make new line
                                    if (qtyUsedLocked > quantityMinusSerialNumbersCount && groupByBatch)
                                    {
                                        // qtyUsedLocked is what remains of this row after the
                                        // serials. Example: 5 remaining in the row and 3 not
                                        // covered by serials raises the exception for a lock tied
                                        // to a document; otherwise the amount is lowered to 3.
                                        if (linkToDocument != null)
                                        {
                                            throw new FensanixException(FensanixErrors.LinkedSerialNumbersDoNotMatchLockedQuantity(s_log, objType, docEntry, lineNum));
                                        }
                                        else
                                        {
                                            qtyUsedLocked = Math.Min(qtyUsedLocked, quantityMinusSerialNumbersCount);
                                        }
                                    }
                                            
                                    // Locks not tied to a document may already be partly used by
                                    // earlier lines in this run, so that usage is subtracted
                                    // first.
                                    if (linkToDocument == null)
                                    {
                                        var usedFreeStockKeyNew = UsedFreeStock.BuildUsedFreeStockKeyNew(itemCode, rs_getLockInventory.GetTypedValue<int?>("ItemTransactionalInfoKey"), rs_getLockInventory.GetTypedValue<string>("QualityStatusCode"), logUnitIdent, "");
                                        // Example: a lock row of 6 with 4 already recorded under
                                        // the same key leaves 2 to take. A result at or below the
                                        // threshold makes no line.
                                        qtyUsedLocked -= usedFreeStock.Get(usedFreeStockKeyNew);
                                    }
                                            
                                    // 5e-07 treats remainders below half a millionth as zero, so
                                    // floating-point residue does not create tiny lines.
                                    if (qtyUsedLocked >= 5e-07)
                                    {
                                        // A requested LUID must match the locked row's LUID. If
                                        // the row has no LUID, the requested LUID must have enough
                                        // free stock, and the line is then assigned to it.
                                        if (luid != null)
                                        {
                                            // A locked row on a LUID other than the requested one
                                            // stops the whole proposal with an exception.
                                            if (logUnitIdent != null)
                                            {
                                                if (luid.Value != logUnitIdent.Value)
                                                {
                                                    throw new FensanixException(FensanixErrors.CombinationLockedLUIDNeededLUIDDoesNotExist(s_log, logUnitIdent.Value, luid.Value, docNum, lineNum, objType));
                                                }
                                            }
                                            else
                                            {
                                                // The locals mirror the check's parameters. Here
                                                // quantity is the amount still taken from this row.
                                                string warehouseCode = tordeniaWarehouseCode;
                                                string itemCodeParm = itemCode;
                                                string qualityStatus = rs_getLockInventory.GetTypedValue<string>("QualityStatusCode");
                                                string baseType = objType;
                                                int? baseEntry = docEntry;
                                                int? baseLine = lineNum;
                                                string cardCode = plProposal.CardCode;
                                                int? itriKey = rs_getLockInventory.GetTypedValue<int?>("ItemTransactionalInfoKey");
                                                double quantity = qtyUsedLocked;
                                                CheckFreeInventoryQtyOnItemSpecificLuid(warehouseCode, itemCodeParm, qualityStatus, baseType, baseEntry, baseLine, cardCode, itriKey, quantity, luid.Value, data.OrderBy, _batchAttributeDict, out double availableQuantity);

                                                // The requested LUID needs free stock for the whole
                                                // amount. Any shortfall raises the exception instead
                                                // of taking less.
                                                if (availableQuantity < qtyUsedLocked)
                                                {
                                                    throw new FensanixException(FensanixErrors.NeededLUIDForProposalIsLocked(s_log, luid.Value, docNum, lineNum, objType));
                                                }
                                                else
                                                {
                                                    // From here on, the line and its used-stock key are
                                                    // booked on the requested LUID instead of the row's
                                                    // missing one.
                                                    logUnitIdent = luid;
                                                }
                                            }
                                        }

                                        // Quantity is added with +=, so a line the helper returns
                                        // for the same row may already carry serials placed above.
                                        var plLine = GetProposalLineForLockedQuantity(tordeniaPickListProposalProvider, plProposal, rs_getLockInventory, objType, docEntry, lineNum, itemCode, uom, quantityPerUom, logUnitIdent, itemInfo);
                                        plLine.ItemDescription = itemDescription;
                                        // The base quantity is turned into order UoM and rounded
                                        // to the client's quantity decimals. Example: 7 with 3 per
                                        // UoM and 2 decimals gives 2.33.
                                        plLine.Quantity += FormattingHelper.RoundSAPDecimal(qtyUsedLocked / quantityPerUom, StartUpValues.GetStartUpValuesForClient().QuantityDecimals);
                                        //a line that has a batch and is locked cannot have a status below partial full stock status
                                        plLine.NotExpiredStockStatus = TordeniaPickListProposalStockStatus.All;
                                        plLine.FullStockStatus = TordeniaPickListProposalStockStatus.All;
                                        plLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
                                        plLine.IsSampleOrder = data.IsSampleOrder;
                                        plLine.MinimumQuantityUom2Required = data.MinimumQuantityUom2Required;
                                        if (itemInfo.IsCatchWeightItem)
                                        {
                                            // With pick locations the catch weight comes straight
                                            // from the locked row. Otherwise it is computed from
                                            // the piece count.
                                            plLine.QuantityUom2 = isPickLocations ? rs_getLockInventory.GetTypedValue<double>("QuantityUom2") : TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(plLine.Quantity * plLine.QuantityPerUom, itemInfo);
                                        }
                                        // Uom2 is set for every item, while QuantityUom2 is filled
                                        // only for catch-weight items.
                                        plLine.Uom2 = itemInfo.Uom2;

                                        plLine.LogisticUnitIdentKey = logUnitIdent;
                                        if (plLine.LogisticUnitIdentKey != null)
                                        {
                                            plLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemLUID;
                                        }

                                        // The remainder is reduced by the base quantity taken, not
                                        // by the rounded line quantity.
                                        quantityToReserveLeft -= qtyUsedLocked;
                                        batchNumberStock = rs_getLockInventory.GetTypedValue<string>("BatchNumber");

                                        var usedFreeStockKey = UsedFreeStock.BuildUsedFreeStockKeyNew(plLine.ItemCode, plLine.ItemTransactionalInfoKey, plLine.QualityStatusCode, plLine.LogisticUnitIdentKey, "");
                                        // Recording the amount under the row's key lets a later
                                        // line or call subtract it when the same lock row comes up
                                        // again.
                                        usedFreeStock.Add(usedFreeStockKey, qtyUsedLocked);
                                    }
                                }
                            }
                            // With pick locations the loop keeps reading locked rows after the
                            // need is met, so every locked row for this order line becomes a
                            // proposal line. Otherwise it stops as soon as the remainder is below
                            // the rounding threshold.
                            if (quantityToReserveLeft < 5e-07 && !isPickLocations)
                            {
                                // Leaving the loop also disposes of the recordset through the
                                // using block.
                                break;
                            }
                        }
                        // Reached for every row, including customer-level rows and rows that did
                        // not match.
                        rs_getLockInventory.MoveNext();
                    }
                }
            }

            // Maps an ITRI key to the free quantity CheckFreeInventoryQtyOnItemSpecific reported
            // for it. It is filled only in the single-batch statistics pass, so each ITRI is
            // checked at most once per call.
            var itemTransactionalInfoKeyLegacyItr = new TordeniaDictionary<int, double>();
            // Set by every path that creates a real proposal line, but not by buffered records. At
            // the end it receives the Partial status.
            TordeniaPickListProposalLinePL lastPickListProposalLineProccessed = null;
            // ITRI for an empty line on a zero quantity, taken from the first free row. It stays
            // null otherwise.
            int? itemTransactionalInfoKeyWithLocks = null;
            // Set together with that ITRI. For a zero quantity, the empty line needs both this
            // flag and AddEmptyRowsWhenQtyIsZero.
            bool addEmptyRowWithFreeStock = false;

            // The free-stock pass also runs for zero-quantity lines when empty rows are wanted, so
            // an ITRI can be found for the empty line.
            if (quantityToReserveLeft > 0 || (qtyIsZero && (data.AddEmptyRows || data.AddEmptyRowsWhenQtyIsZero)))
            {
                // Without multiple batches, the batch already taken from locked stock is reused.
                // Failing that, the batch from the base document line is used, so free stock comes
                // from a single batch.
                if (!allowMultipleBatches)
                {
                    // Example: once a locked row of batch A has been placed, free stock is looked
                    // up for batch A only, even when a different batch was passed in.
                    if (!string.IsNullOrEmpty(batchNumberStock))
                    {
                        batchNumber = batchNumberStock;
                    }
                    else
                    {
                        // The query looks up the batch on the base document line. Only the
                        // DistNumber of its first row is used.
                        var batchQuery = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetBatchnumberForPicklistProposalNoMultipleBatchNumbers(objType, docEntry, lineNum, Connection.DbTool);
                        using (var rs_getBatch = SboRecordsetHelper.RunQuery(s_log, batchQuery, Connection))
                        {
                            // With no row, batchNumber keeps the value the caller passed, which
                            // may be empty.
                            if (!rs_getBatch.EoF)
                            {
                                batchNumber = rs_getBatch.GetTypedValue<string>("DistNumber");
                            }
                        }
                    }
                }

                Collection<int> packagingTypeItriKeys = null;

                // A packaging type with a positive quantity limits free stock to ITRIs found for
                // that packaging. Stock rows without an ITRI are not filtered.
                if (!string.IsNullOrEmpty(data.PackagingType) && data.PackagingTypeQuantity > 0)
                {
                    packagingTypeItriKeys = new Collection<int>();
                    // The query returns the ITRIs in stock for this item that carry the given
                    // packaging type and quantity.
                    _query = SboCommands.GetItriKeysForPackagingTypeQuantityInStock(itemCode, data.PackagingType, data.PackagingTypeQuantity, Connection.DbTool);

                    using (var rsItriKeysForPackagingType = SboRecordsetHelper.RunQuery(s_log, _query, Connection))
                    {
                        while (!rsItriKeysForPackagingType.EoF)
                        {
                            var itriKey = rsItriKeysForPackagingType.GetTypedValue<int>("ItriKey");

                            // Duplicates are skipped, so each ITRI appears once in the filter.
                            if (!packagingTypeItriKeys.Contains(itriKey))
                            {
                                packagingTypeItriKeys.Add(itriKey);
                            }

                            rsItriKeysForPackagingType.MoveNext();
                        }
                    }
                }

                // RACK order lines look only at RACK_PICK stock. DYNAMIC lines, and ingredient
                // items on a DYNAMIC proposal, look only at DYNAMIC stock. All others have no such
                // filter.
                using (var rs_getFreeStock = GetFreeStock(
                    data.QualityStatusesThatCanBeShipped, tordeniaWarehouseCode, itemCode, plProposal.CardCode, countryCode, shelfLifeOverride,
                    docDueDate, batchNumber, luid, true, data.ShelfLifePerItemCode, data.OrderBy, _cmnOrderBy, docEntry, lineNum, objType,
                    _batchAttributeDict, out var isFreeStockOnLocationLevel, pickListTypeOnSalesOrder == "RACK" ? new List<string>() { "RACK_PICK" } : (pickListTypeOnSalesOrder == "DYNAMIC" || (isIngredientItem && plProposal.PickListType == "DYNAMIC")) ? new List<string>() { "DYNAMIC" } : null)
                    )
                {
                    // An empty recordset adds no lines here. The partial supply and empty-line
                    // rules at the end still apply.
                    if (!rs_getFreeStock.EoF)
                    {
                        // For a zero quantity with empty rows wanted, only the first free ITRI is
                        // remembered for the empty line. No stock is taken.
                        if (qtyIsZero && data.AddEmptyRowsWhenQtyIsZero)
                        {
                            // Which ITRI comes first depends on the ordering GetFreeStock applies.
                            itemTransactionalInfoKeyWithLocks = rs_getFreeStock.ItemTransactionalInfoKey;
                            addEmptyRowWithFreeStock = true;
                        }
                        else
                        {
                            // Stays empty when multiple batches are allowed, because then no batch
                            // restriction applies.
                            TordeniaDictionary<string,double> validBatches = new TordeniaDictionary<string, double>();
                            // A single-batch pick needs one batch that can cover the whole
                            // remainder. A first pass over the recordset sums the usable free
                            // quantity per batch, and only batches whose total reaches the
                            // remainder are kept. Example: need 10, batch A has 6 and batch B has
                            // 12, so only B is valid.
                            if (!allowMultipleBatches)
                            {
                                //First loop to see if at least one batch has enough in stock in order to take all from one batch
                                TordeniaDictionary<string, double> stats = new TordeniaDictionary<string, double>();
                                // This first pass only sums quantities. It creates no lines and
                                // records nothing in usedFreeStock.
                                for (; !rs_getFreeStock.EoF; rs_getFreeStock.MoveNext())
                                {
                                    string storageLocation = null;
                                    if (data.OrderBy == FreeStockOrderBy.FEFO_PickLocation
                                        || data.OrderBy == FreeStockOrderBy.FIFO_PickLocation
                                        || data.OrderBy == FreeStockOrderBy.PointOfInbound_PickLocation
                                        || _cmnOrderBy == FreeStockSerialNumberOrderBy.ItemNoPalletID)
                                    {
                                        // The location is read only for these orderings. For the
                                        // others it stays null and the disallowed-location test
                                        // passes.
                                        storageLocation = rs_getFreeStock["StorLocCode"] as string;
                                    }
                                    if (!string.IsNullOrEmpty(storageLocation) && disallowedLocations.Contains(storageLocation))
                                    {
                                        continue;
                                    }
                                    int? logUnitIdentKey = null;
                                    if (data.OrderBy == FreeStockOrderBy.FEFO_PickLocation
                                        || data.OrderBy == FreeStockOrderBy.FIFO_PickLocation
                                        || data.OrderBy == FreeStockOrderBy.PointOfInbound_PickLocation
                                        || luid != null
                                        || _cmnOrderBy == FreeStockSerialNumberOrderBy.ItemNoPalletID)
                                    {
                                        // When the LUID is not read it stays null, and the usage
                                        // key then carries no LUID.
                                        logUnitIdentKey = rs_getFreeStock.GetTypedValue<int?>("LogUnitIdentKey");
                                    }
                                    // The key combines the item, ITRI, quality status and LUID,
                                    // with an empty last part.
                                    var usedFreeStockKeyForSumming = UsedFreeStock.BuildUsedFreeStockKeyNew(itemCode, rs_getFreeStock.ItemTransactionalInfoKey, rs_getFreeStock.QualityStatusCode, logUnitIdentKey, "");
                                    // Usable quantity is the row's free quantity minus what
                                    // earlier lines in this run already used under the same key.
                                    var qtySub = (rs_getFreeStock.Quantity - usedFreeStock.Get(usedFreeStockKeyForSumming));
                                    // For rows with an ITRI, the quantity is also capped by the
                                    // free quantity of that ITRI as a whole, minus what is already
                                    // used on it. The ITRI availability is looked up once per ITRI
                                    // and cached in itemTransactionalInfoKeyLegacyItr.
                                    if (rs_getFreeStock.ItemTransactionalInfoKey != null)
                                    {
                                        if (!itemTransactionalInfoKeyLegacyItr.ContainsKey(rs_getFreeStock.ItemTransactionalInfoKey.Value))
                                        {
                                            CheckFreeInventoryQtyOnItemSpecific(tordeniaWarehouseCode, itemCode, rs_getFreeStock.QualityStatusCode, objType, docEntry, lineNum, plProposal.CardCode, rs_getFreeStock.ItemTransactionalInfoKey, qtySub, logUnitIdentKey, data.OrderBy, _batchAttributeDict, out var availableQty);
                                            // The first time an ITRI is seen, its availability is
                                            // read with this row's quantity and LUID. That value
                                            // is reused for later rows of the same ITRI.
                                            itemTransactionalInfoKeyLegacyItr.Add(rs_getFreeStock.ItemTransactionalInfoKey.Value, availableQty);
                                        }
                                        // Example: a row of 8, with 5 available on the ITRI and 2
                                        // already used on it, gives 3.
                                        qtySub = Math.Min(qtySub, itemTransactionalInfoKeyLegacyItr[rs_getFreeStock.ItemTransactionalInfoKey.Value] - usedFreeStock.GetItemItriQuantity(usedFreeStockKeyForSumming));
                                    }
                                    // Rows left with nothing usable are not counted toward any
                                    // batch.
                                    if (SboQuantity.IsGreaterThanZero(qtySub, null))
                                    {
                                        // Rows without a batch are collected under the empty
                                        // string, so items without batches still form one "batch"
                                        // here.
                                        string batchNumberFromStats = string.IsNullOrEmpty(rs_getFreeStock.BatchNumber) ? "" : rs_getFreeStock.BatchNumber;
                                        double alreadyAccumulated;
                                        // TryGetValue leaves 0 for a batch not seen yet, so the
                                        // first row starts the total.
                                        stats.TryGetValue(batchNumberFromStats, out alreadyAccumulated);
                                        stats[batchNumberFromStats] = alreadyAccumulated + qtySub;
                                    }
                                }
                                // The recordset is rewound so that the second pass reads the same
                                // rows from the start.
                                rs_getFreeStock.MoveFirst();
                                //Now we create statistics when totals are enough
                                foreach (var statKVP in stats)
                                {
                                    // A batch whose total equals the remainder counts as enough.
                                    // If no batch reaches the remainder, validBatches stays empty.
                                    if (statKVP.Value >= quantityToReserveLeft)
                                    {
                                        validBatches.Add(statKVP.Key, statKVP.Value);
                                    }
                                }
                            }

                            // When a single batch is required and none can cover the remainder,
                            // nothing is taken from free stock, and the whole remainder goes to
                            // the partial supply handling.
                            if (allowMultipleBatches || validBatches.Count > 0)
                            {
                                // Each buffered entry pairs the row's used-stock key with a
                                // detached line that holds the row's quantity and stock identity.
                                Collection<KeyValuePair<UsedFreeStock.Key, TordeniaPickListProposalLinePL>> bufferedProposalLines = new Collection<KeyValuePair<UsedFreeStock.Key, TordeniaPickListProposalLinePL>>();

                                // This second pass creates the lines. A continue in this loop
                                // still moves to the next row through the for statement.
                                for (; !rs_getFreeStock.EoF; rs_getFreeStock.MoveNext())
                                {
                                    string storageLocation = null;
                                    if (data.OrderBy == FreeStockOrderBy.FEFO_PickLocation
                                        || data.OrderBy == FreeStockOrderBy.FIFO_PickLocation
                                        || data.OrderBy == FreeStockOrderBy.PointOfInbound_PickLocation
                                        || _cmnOrderBy == FreeStockSerialNumberOrderBy.ItemNoPalletID)
                                    {
                                        storageLocation = rs_getFreeStock["StorLocCode"] as string;
                                    }

                                    // Rows without a batch use the empty string, matching the keys
                                    // summed in the first pass.
                                    string batchNumberFromStock = string.IsNullOrEmpty(rs_getFreeStock.BatchNumber) ? "" : rs_getFreeStock.BatchNumber;

                                    if (!string.IsNullOrEmpty(storageLocation) && disallowedLocations.Contains(storageLocation))
                                    {
                                        continue;
                                    }
                                    // Rows of batches that cannot cover the remainder on their own
                                    // are passed over.
                                    if (!allowMultipleBatches && !validBatches.ContainsKey(batchNumberFromStock))
                                    {
                                        continue;
                                    }
                                    if (packagingTypeItriKeys != null)
                                    {
                                        // Stock rows without an ITRI pass the packaging filter.
                                        if (rs_getFreeStock.ItemTransactionalInfoKey != null)
                                        {
                                            if (!packagingTypeItriKeys.Contains(rs_getFreeStock.ItemTransactionalInfoKey.Value))
                                            {
                                                continue;
                                            }
                                        }
                                    }

                                    // Once the first valid record is picked, the batch choice is
                                    // fixed to that record's batch, so all later rows must come
                                    // from the same batch. The stored value is not used; only the
                                    // key matters.
                                    if (!allowMultipleBatches && validBatches.Count > 1)
                                    {
                                        validBatches.Clear();
                                        // After this the only key is the batch of the first usable
                                        // row. The Count test above is then false, and later rows
                                        // must match this batch.
                                        validBatches.Add(batchNumberFromStock, 0);
                                    }

                                    int? stockLogUnitIdentKey = null;
                                    int? logUnitIdentKey = null;
                                    if (data.OrderBy == FreeStockOrderBy.FEFO_PickLocation
                                        || data.OrderBy == FreeStockOrderBy.FIFO_PickLocation
                                        || data.OrderBy == FreeStockOrderBy.PointOfInbound_PickLocation
                                        || luid != null
                                        || _cmnOrderBy == FreeStockSerialNumberOrderBy.ItemNoPalletID)
                                    {
                                        // The row's real LUID is kept for GetProposalLine and for
                                        // the serial checks, which compare it with null.
                                        stockLogUnitIdentKey = rs_getFreeStock.GetTypedValue<int?>("LogUnitIdentKey");
                                        // A row read at LUID level that has no LUID gets -1. This
                                        // keeps its used-stock key apart from keys built without
                                        // LUID detail. The real LUID, possibly null, stays in
                                        // stockLogUnitIdentKey for the proposal line.
                                        logUnitIdentKey = stockLogUnitIdentKey ?? -1;
                                    }
                                    // Example: 4 left and a row of 10 gives 4. Earlier usage of
                                    // the row is subtracted further down.
                                    var qty = Math.Min(quantityToReserveLeft, rs_getFreeStock.Quantity);

                                    // Free rows on another LUID or batch than the linked serials
                                    // are given zero quantity when the serials can cover the
                                    // remainder, as in the locked pass.
                                    if (linkedSerialNumbers.Count > 0 && stockLogUnitIdentKey != null &&
                                        !linkedSerialNumbers.ContainsLuid(stockLogUnitIdentKey) &&
                                        itemInfo.TrackLocationSerialNumber &&
                                        Convert.ToInt32(quantityToReserveLeft) <= linkedSerialNumbers.Count)
                                    {
                                        // A zero here skips the row for both serials and plain
                                        // quantity.
                                        qty = 0;
                                    }

                                    if (linkedSerialNumbers.Count > 0 &&
                                        !string.IsNullOrEmpty(batchNumberFromStock) && !linkedSerialNumbers.ContainsBatch(batchNumberFromStock) &&
                                        Convert.ToInt32(quantityToReserveLeft) <= linkedSerialNumbers.Count)
                                    {
                                        qty = 0;
                                    }

                                    if (qty > 0)
                                    {
                                        // Starts as the row's quantity and is lowered by earlier
                                        // usage before it caps the plain quantity below.
                                        var qtyBackedUp = rs_getFreeStock.Quantity;
                                        Collection<SerialNumberInfo> serialNumbersExecuted = new Collection<SerialNumberInfo>();
                                        //Serial Numbers first
                                        if (linkedSerialNumbers.Count > 0)
                                        {
                                            foreach (var linkedSerialNumber in linkedSerialNumbers.FullList)
                                            {
                                                // Each serial is measured against the current qty,
                                                // which drops by one for every serial placed from
                                                // this row.
                                                var qtyToTakeTransformed = qty;
                                                if (linkedSerialNumber.ItriKey == rs_getFreeStock.ItemTransactionalInfoKey)
                                                {
                                                    if (itemInfo.TrackLocationSerialNumber)
                                                    {
                                                        // When a free row has no LUID, the quantity is
                                                        // capped by what is free on the serial's own LUID.
                                                        if (stockLogUnitIdentKey == null)
                                                        {
                                                            // The out value replaces qtyBackedUp, so the later
                                                            // cap on plain quantity uses the free quantity on
                                                            // the serial's LUID instead of the row quantity.
                                                            CheckFreeInventoryQtyOnItemSpecificLuid(tordeniaWarehouseCode, itemCode, rs_getFreeStock.QualityStatusCode, objType, docEntry, lineNum, plProposal.CardCode, rs_getFreeStock.ItemTransactionalInfoKey, qtyToTakeTransformed, linkedSerialNumber.LUID, data.OrderBy, _batchAttributeDict, out qtyBackedUp);
                                                            qtyToTakeTransformed = Math.Min(qtyToTakeTransformed, qtyBackedUp);
                                                        }

                                                        if (qtyToTakeTransformed > 0)
                                                        {
                                                            if (stockLogUnitIdentKey != null)
                                                            {
                                                                // A row with a LUID serves only serials on that same
                                                                // LUID. The others are left for later rows.
                                                                if (stockLogUnitIdentKey != linkedSerialNumber.LUID)
                                                                {
                                                                    continue;
                                                                }
                                                            }

                                                            // This item is not yet locked, create a new proposal line
                                                            if (CheckFreeInventoryQtyOnItem(tordeniaWarehouseCode, itemCode, rs_getFreeStock.QualityStatusCode, objType, docEntry, lineNum, plProposal.CardCode, qtyToTakeTransformed, data.OrderBy, _batchAttributeDict) &&
                                                                (data.OrderBy != FreeStockOrderBy.FEFO_PickLocation && data.OrderBy != FreeStockOrderBy.FIFO_PickLocation && data.OrderBy != FreeStockOrderBy.PointOfInbound_PickLocation ||
                                                                CheckFreeInventoryQtyOnItemSpecific(tordeniaWarehouseCode, itemCode, rs_getFreeStock.QualityStatusCode, objType, docEntry, lineNum, plProposal.CardCode, rs_getFreeStock.ItemTransactionalInfoKey, qtyToTakeTransformed, linkedSerialNumber.LUID, data.OrderBy, _batchAttributeDict) &&
                                                                CheckFreeInventoryQtyOnItemSpecificLuid(tordeniaWarehouseCode, itemCode, rs_getFreeStock.QualityStatusCode, objType, docEntry, lineNum, plProposal.CardCode, rs_getFreeStock.ItemTransactionalInfoKey, qtyToTakeTransformed, linkedSerialNumber.LUID, data.OrderBy, _batchAttributeDict)))
                                                            {
                                                                // The line is looked up or created with the serial's
                                                                // LUID. The item-level check applies to every
                                                                // ordering, while the ITRI and LUID checks apply
                                                                // only to the pick-location orderings.
                                                                var l_plLine = GetProposalLine(tordeniaPickListProposalProvider, plProposal, rs_getFreeStock, objType, docEntry, lineNum, itemCode, uom, quantityPerUom, linkedSerialNumber.LUID, itemInfo);
                                                                lastPickListProposalLineProccessed = l_plLine;
                                                                l_plLine.BaseEntry = docEntry;
                                                                l_plLine.BaseType = objType;
                                                                l_plLine.BaseLine = lineNum;
                                                                l_plLine.ItemCode = itemCode;
                                                                l_plLine.ItemDescription = itemDescription;
                                                                l_plLine.ItemTransactionalInfoKey = rs_getFreeStock.ItemTransactionalInfoKey;
                                                                l_plLine.QualityStatusCode = rs_getFreeStock.QualityStatusCode;
                                                                // One serial adds one base unit, expressed in order
                                                                // UoM. Example: 2 per UoM adds 0.5.
                                                                l_plLine.Quantity += 1 / quantityPerUom;
                                                                // Customer-locked quantity freed earlier is passed
                                                                // on as temp lock, one unit per serial.
                                                                if (quantityWithLocks != null && quantityWithLocks > 0)
                                                                {
                                                                    // At most one unit of temp lock moves per serial.
                                                                    // Example: 2.5 released and three serials move 1, 1
                                                                    // and 0.5.
                                                                    double qtyToUpdate = Math.Min(1, quantityWithLocks.Value);
                                                                    l_plLine.QuantityForTempLock = (l_plLine.QuantityForTempLock ?? 0) + qtyToUpdate;
                                                                    quantityWithLocks -= qtyToUpdate;
                                                                }
                                                                l_plLine.Uom = uom;
                                                                l_plLine.QuantityPerUom = quantityPerUom;
                                                                l_plLine.NotExpiredStockStatus = TordeniaPickListProposalStockStatus.All;
                                                                l_plLine.FullStockStatus = TordeniaPickListProposalStockStatus.All;
                                                                l_plLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
                                                                l_plLine.IsSampleOrder = data.IsSampleOrder;
                                                                l_plLine.MinimumQuantityUom2Required = data.MinimumQuantityUom2Required;
                                                                // The weight is recalculated from all pieces now on
                                                                // the line, not added per serial.
                                                                l_plLine.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(l_plLine.Quantity * l_plLine.QuantityPerUom, itemInfo);
                                                                l_plLine.Uom2 = itemInfo.Uom2;

                                                                l_plLine.LogisticUnitIdentKey = linkedSerialNumber.LUID;
                                                                if (l_plLine.LogisticUnitIdentKey != null)
                                                                {
                                                                    l_plLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemLUID;
                                                                }

                                                                var l_usedFreeStockKey = UsedFreeStock.BuildUsedFreeStockKeyNew(l_plLine.ItemCode, l_plLine.ItemTransactionalInfoKey, l_plLine.QualityStatusCode, l_plLine.LogisticUnitIdentKey, "");

                                                                if (l_plLine.ListOfSerialNumbers == null)
                                                                {
                                                                    l_plLine.ListOfSerialNumbers = new Collection<SerialNumberInfo>();
                                                                }
                                                                l_plLine.ListOfSerialNumbers.Add(linkedSerialNumber);
                                                                serialNumbersExecuted.Add(linkedSerialNumber);
                                                                // The serial lowers the remainder and this row's qty
                                                                // by one, and it is recorded as used under the
                                                                // line's key.
                                                                quantityToReserveLeft -= 1;
                                                                qty--;

                                                                usedFreeStock.Add(l_usedFreeStockKey, 1);
                                                            }
                                                        }
                                                    }
                                                    else if (CheckFreeInventoryQtyOnItem(tordeniaWarehouseCode, itemCode, rs_getFreeStock.QualityStatusCode, objType, docEntry, lineNum, plProposal.CardCode, qty, data.OrderBy, _batchAttributeDict))
                                                    {
                                                        // For serials not tracked on location, the
                                                        // pick-location orderings also check the ITRI and
                                                        // the row's LUID, for the whole qty rather than one
                                                        // unit.
                                                        if (data.OrderBy != FreeStockOrderBy.FEFO_PickLocation
                                                            && data.OrderBy != FreeStockOrderBy.FIFO_PickLocation
                                                            && data.OrderBy != FreeStockOrderBy.PointOfInbound_PickLocation
                                                            || CheckFreeInventoryQtyOnItemSpecific(
                                                                tordeniaWarehouseCode, itemCode, rs_getFreeStock.QualityStatusCode, objType, docEntry, lineNum,
                                                                plProposal.CardCode, rs_getFreeStock.ItemTransactionalInfoKey, qty, rs_getFreeStock.GetTypedValue<int?>("LogUnitIdentKey"), data.OrderBy, _batchAttributeDict)
                                                                && CheckFreeInventoryQtyOnItemSpecificLuid(tordeniaWarehouseCode,
                                                                itemCode, rs_getFreeStock.QualityStatusCode, objType, docEntry, lineNum,
                                                                plProposal.CardCode, rs_getFreeStock.ItemTransactionalInfoKey, qty,
                                                                rs_getFreeStock.GetTypedValue<int?>("LogUnitIdentKey"), data.OrderBy, _batchAttributeDict))
                                                        {
                                                            // A requested LUID wins. Otherwise only the
                                                            // pick-location orderings take the row's LUID.
                                                            int? luidToPass = null;
                                                            if (luid != null)
                                                            {
                                                                luidToPass = luid;
                                                            }
                                                            else if (data.OrderBy == FreeStockOrderBy.FEFO_PickLocation
                                                                    || data.OrderBy == FreeStockOrderBy.FIFO_PickLocation
                                                                    || data.OrderBy == FreeStockOrderBy.PointOfInbound_PickLocation)
                                                            {
                                                                // The LUID is kept only when the column holds an
                                                                // int. With FIFO or point-of-inbound ordering a
                                                                // pick-location row keeps no LUID.
                                                                if (rs_getFreeStock["LogUnitIdentKey"] is int)
                                                                {
                                                                    // Example: under FIFO pick-location ordering, a row
                                                                    // with IsPickLoc Y keeps no LUID, while under FEFO
                                                                    // pick-location ordering the row keeps its LUID.
                                                                    if ((data.OrderBy != FreeStockOrderBy.FIFO_PickLocation && data.OrderBy != FreeStockOrderBy.PointOfInbound_PickLocation) ||
                                                                        rs_getFreeStock.GetTypedValue<string>("IsPickLoc") != "Y")
                                                                    {
                                                                        luidToPass = Convert.ToInt32(rs_getFreeStock["LogUnitIdentKey"]);
                                                                    }
                                                                }
                                                            }
                                                            // For these serials the line is found with
                                                            // luidToPass, which may be null.
                                                            var l_plLine = GetProposalLine(tordeniaPickListProposalProvider, plProposal, rs_getFreeStock, objType, docEntry, lineNum, itemCode, uom, quantityPerUom, luidToPass, itemInfo);
                                                            lastPickListProposalLineProccessed = l_plLine;
                                                            l_plLine.BaseEntry = docEntry;
                                                            l_plLine.BaseType = objType;
                                                            l_plLine.BaseLine = lineNum;
                                                            l_plLine.ItemCode = itemCode;
                                                            l_plLine.ItemDescription = itemDescription;
                                                            l_plLine.ItemTransactionalInfoKey = rs_getFreeStock.ItemTransactionalInfoKey;
                                                            l_plLine.QualityStatusCode = rs_getFreeStock.QualityStatusCode;
                                                            l_plLine.Quantity += 1 / quantityPerUom;
                                                            if (quantityWithLocks != null && quantityWithLocks > 0)
                                                            {
                                                                double qtyToUpdate = Math.Min(1, quantityWithLocks.Value);
                                                                l_plLine.QuantityForTempLock = (l_plLine.QuantityForTempLock ?? 0) + qtyToUpdate;
                                                                quantityWithLocks -= qtyToUpdate;
                                                            }
                                                            l_plLine.Uom = uom;
                                                            l_plLine.QuantityPerUom = quantityPerUom;
                                                            l_plLine.NotExpiredStockStatus = TordeniaPickListProposalStockStatus.All;
                                                            l_plLine.FullStockStatus = TordeniaPickListProposalStockStatus.All;
                                                            l_plLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
                                                            l_plLine.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(l_plLine.Quantity * l_plLine.QuantityPerUom, itemInfo);
                                                            l_plLine.Uom2 = itemInfo.Uom2;
                                                            l_plLine.IsSampleOrder = data.IsSampleOrder;
                                                            l_plLine.MinimumQuantityUom2Required = data.MinimumQuantityUom2Required;

                                                            l_plLine.LogisticUnitIdentKey = luidToPass;
                                                            if (l_plLine.LogisticUnitIdentKey != null)
                                                            {
                                                                l_plLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemLUID;
                                                            }

                                                            var l_usedFreeStockKey = UsedFreeStock.BuildUsedFreeStockKeyNew(l_plLine.ItemCode, l_plLine.ItemTransactionalInfoKey, l_plLine.QualityStatusCode, l_plLine.LogisticUnitIdentKey, "");

                                                            if (l_plLine.ListOfSerialNumbers == null)
                                                            {
                                                                l_plLine.ListOfSerialNumbers = new Collection<SerialNumberInfo>();
                                                            }
                                                            l_plLine.ListOfSerialNumbers.Add(linkedSerialNumber);
                                                            serialNumbersExecuted.Add(linkedSerialNumber);
                                                            quantityToReserveLeft -= 1;
                                                            qty--;

                                                            usedFreeStock.Add(l_usedFreeStockKey, 1);
                                                        }
                                                    }
                                                }
                                            }
                                            // Placed serials leave the linked list, so no later
                                            // row places them again.
                                            foreach (var doneSerial in serialNumbersExecuted)
                                            {
                                                linkedSerialNumbers.Remove(doneSerial);
                                            }
                                        }

                                        //and if some of serial numbers are still not closed make new line
                                        var usedFreeStockKeyNew = UsedFreeStock.BuildUsedFreeStockKeyNew(itemCode, rs_getFreeStock.ItemTransactionalInfoKey, rs_getFreeStock.QualityStatusCode, logUnitIdentKey, isFreeStockOnLocationLevel ? rs_getFreeStock.IsPickLoc : "");
                                        // Ingredient, DYNAMIC and RACK lines do not subtract
                                        // earlier usage from the row quantity.
                                        if (!isIngredientItem && pickListTypeOnSalesOrder != "DYNAMIC" && pickListTypeOnSalesOrder != "RACK")
                                        {
                                            // This key adds the pick-location flag when
                                            // GetFreeStock reports free stock on location level,
                                            // so usage on pick and non-pick stock of the same ITRI
                                            // and LUID is counted apart. Example: a row of 10 with
                                            // 6 already used leaves 4.
                                            qtyBackedUp -= usedFreeStock.Get(usedFreeStockKeyNew);
                                        }
                                        // The lower of the row's remaining quantity and qty. A
                                        // remaining quantity at or below zero leaves qty at or
                                        // below zero, so no plain line is made.
                                        qty = Math.Min(qtyBackedUp, qty);
                                        // Serial-numbered items take plain quantity only up to the
                                        // part not covered by linked serials.
                                        if (qty > 0 && qty > quantityMinusSerialNumbersCount && groupByBatch)
                                        {
                                            // Example: qty 4 with 1 unit not covered by serials
                                            // gives 1.
                                            qty = Math.Min(qty, quantityMinusSerialNumbersCount);
                                        }
                                        // Zero or less, for instance when serials used up the row,
                                        // skips to the next row.
                                        if (qty > 0)
                                        {
                                            // Catch-weight stock too small to give a weight is
                                            // skipped.
                                            if (itemInfo.IsCatchWeightItem)
                                            {
                                                // A continue here moves to the next row without
                                                // touching the remainder.
                                                double? weightForItem = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(qty / quantityPerUom, itemInfo);
                                                if (!(weightForItem > 0))
                                                {
                                                    continue;
                                                }
                                            }

                                            // The pick-location orderings also require the row's
                                            // LUID to have free stock for qty. Other orderings
                                            // take the row as it is.
                                            if (data.OrderBy != FreeStockOrderBy.FEFO_PickLocation
                                                && data.OrderBy != FreeStockOrderBy.FIFO_PickLocation
                                                && data.OrderBy != FreeStockOrderBy.PointOfInbound_PickLocation
                                                || CheckFreeInventoryQtyOnItemSpecificLuid(
                                                    tordeniaWarehouseCode, itemCode, rs_getFreeStock.QualityStatusCode, objType, docEntry, lineNum,
                                                    plProposal.CardCode, rs_getFreeStock.ItemTransactionalInfoKey, qty,
                                                    rs_getFreeStock.GetTypedValue<int?>("LogUnitIdentKey"), data.OrderBy, _batchAttributeDict))
                                            {
                                                // Only the FIFO and point-of-inbound pick-location
                                                // orderings buffer. Every other ordering places the
                                                // row at once.
                                                bool bufferCurrentRecord = false;

                                                // With FIFO or point-of-inbound pick-location
                                                // ordering, stock outside a pick location is held
                                                // back in two cases. One is a full pallet holding
                                                // more than is needed; the other is a partial
                                                // pallet. These records are buffered and used only
                                                // after all other rows have been tried, at 1000, if
                                                // a shortfall remains.
                                                if (data.OrderBy == FreeStockOrderBy.FIFO_PickLocation || data.OrderBy == FreeStockOrderBy.PointOfInbound_PickLocation)
                                                {
                                                    // Example: 4 needed and a full pallet of 10 outside
                                                    // a pick location; the pallet is buffered, so other
                                                    // rows are tried first.
                                                    if (rs_getFreeStock.GetTypedValue<string>("IsPickLoc") == "N" &&
                                                        rs_getFreeStock.GetTypedValue<string>("IsFullPallet") == "Y" &&
                                                        rs_getFreeStock.GetTypedValue<double>("Quantity") > qty)
                                                    {
                                                        bufferCurrentRecord = true;
                                                    }

                                                    // Any partial pallet outside a pick location is
                                                    // buffered, whatever its size.
                                                    if (rs_getFreeStock.GetTypedValue<string>("IsPickLoc") == "N" &&
                                                        rs_getFreeStock.GetTypedValue<string>("IsFullPallet") == "N")
                                                    {
                                                        bufferCurrentRecord = true;
                                                    }
                                                }

                                                TordeniaPickListProposalLinePL plLine_;
                                                // A buffered record gets a detached line that is not
                                                // added to the proposal. It only keeps the key,
                                                // ITRI, LUID, quality status and quantity for the
                                                // fallback pass at 1000.
                                                if (bufferCurrentRecord)
                                                {
                                                    plLine_ = new TordeniaPickListProposalLinePL();
                                                    // The stored key is the one usage would be recorded
                                                    // under, so the fallback pass can subtract what was
                                                    // used on that key in the meantime.
                                                    bufferedProposalLines.Add(new KeyValuePair<UsedFreeStock.Key, TordeniaPickListProposalLinePL>(usedFreeStockKeyNew, plLine_));
                                                }
                                                else
                                                {
                                                    // Rows with LUID detail go through GetProposalLine
                                                    // with the row's real LUID. Other rows always get a
                                                    // new line.
                                                    plLine_ = logUnitIdentKey != null
                                                        ? GetProposalLine(tordeniaPickListProposalProvider, plProposal, rs_getFreeStock, objType, docEntry, lineNum, itemCode, uom, quantityPerUom, stockLogUnitIdentKey, itemInfo)
                                                        : tordeniaPickListProposalProvider.GetNewAddedLine(plProposal);
                                                    // Buffered records never set this, so only a real
                                                    // line created later can receive the Partial status.
                                                    lastPickListProposalLineProccessed = plLine_;
                                                }
                                                plLine_.BaseEntry = docEntry;
                                                plLine_.BaseType = objType;
                                                plLine_.BaseLine = lineNum;
                                                plLine_.ItemCode = itemCode;
                                                plLine_.ItemDescription = itemDescription;
                                                plLine_.ItemTransactionalInfoKey = rs_getFreeStock.ItemTransactionalInfoKey;
                                                plLine_.QualityStatusCode = rs_getFreeStock.QualityStatusCode;
                                                // For a buffered line this is the only quantity it
                                                // holds, and the fallback pass turns it back into
                                                // base units. Example: 7 with 3 per UoM at 2
                                                // decimals stores 2.33, which reads back as 6.99.
                                                plLine_.Quantity += FormattingHelper.RoundSAPDecimal(qty / quantityPerUom, StartUpValues.GetStartUpValuesForClient().QuantityDecimals);
                                                if (quantityWithLocks != null && quantityWithLocks > 0)
                                                {
                                                    // Temp lock is counted in the same units as qty and
                                                    // moves at most qty. Example: 3 released and qty 5
                                                    // moves 3.
                                                    double qtyToUpdate = Math.Min(qty, quantityWithLocks.Value);
                                                    plLine_.QuantityForTempLock = (plLine_.QuantityForTempLock ?? 0) + qtyToUpdate;
                                                    quantityWithLocks -= qtyToUpdate;
                                                }
                                                plLine_.Uom = uom;
                                                plLine_.QuantityPerUom = quantityPerUom;
                                                plLine_.NotExpiredStockStatus = TordeniaPickListProposalStockStatus.All;
                                                plLine_.FullStockStatus = TordeniaPickListProposalStockStatus.All;
                                                plLine_.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
                                                plLine_.IsSampleOrder = data.IsSampleOrder;
                                                plLine_.MinimumQuantityUom2Required = data.MinimumQuantityUom2Required;
                                                if (itemInfo.IsCatchWeightItem)
                                                {
                                                    // A catch-weight line starts from 0 instead of null,
                                                    // so the weight below is added rather than the sum
                                                    // staying null.
                                                    plLine_.QuantityUom2 = plLine_.QuantityUom2 ?? 0;
                                                }
                                                // For items that are not catch-weight, a null
                                                // QuantityUom2 keeps the sum null, because lifted
                                                // nullable addition yields null.
                                                plLine_.QuantityUom2 = plLine_.QuantityUom2 + TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(qty, itemInfo);
                                                plLine_.Uom2 = itemInfo.Uom2;
                                                // ForceBatch is set only when the parameter is on
                                                // and the row has an ITRI.
                                                plLine_.ForceBatch = forceItriWithIdenticalBatchNumber && rs_getFreeStock.ItemTransactionalInfoKey != null;
                                                // A requested LUID overrides any LUID on the stock
                                                // row.
                                                if (luid != null)
                                                {
                                                    plLine_.LogisticUnitIdentKey = luid;
                                                }
                                                else if (data.OrderBy == FreeStockOrderBy.FEFO_PickLocation
                                                        || data.OrderBy == FreeStockOrderBy.FIFO_PickLocation
                                                        || data.OrderBy == FreeStockOrderBy.PointOfInbound_PickLocation
                                                        || _cmnOrderBy == FreeStockSerialNumberOrderBy.ItemNoPalletID)
                                                {
                                                    // A LUID column that is null or not an int leaves
                                                    // the line without a LUID.
                                                    if (rs_getFreeStock["LogUnitIdentKey"] is int)
                                                    {
                                                        // With FIFO or point-of-inbound ordering, stock on a
                                                        // pick location keeps no LUID unless serial ordering
                                                        // is by item without pallet ID.
                                                        if (_cmnOrderBy == FreeStockSerialNumberOrderBy.ItemNoPalletID ||
                                                            (data.OrderBy != FreeStockOrderBy.FIFO_PickLocation && data.OrderBy != FreeStockOrderBy.PointOfInbound_PickLocation) ||
                                                            rs_getFreeStock.GetTypedValue<string>("IsPickLoc") != "Y")
                                                        {
                                                            plLine_.LogisticUnitIdentKey = Convert.ToInt32(rs_getFreeStock["LogUnitIdentKey"]);
                                                        }
                                                    }
                                                }
                                                // Any line that holds a LUID is locked at LUID level
                                                // instead of batch level.
                                                if (plLine_.LogisticUnitIdentKey != null)
                                                {
                                                    plLine_.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemLUID;
                                                }

                                                // Buffered records do not reduce the remaining
                                                // quantity or mark stock as used yet. They are
                                                // counted only if they are taken in the fallback
                                                // pass.
                                                if (!bufferCurrentRecord)
                                                {
                                                    // The remainder and the usage are updated together,
                                                    // under the same key that later rows and calls read.
                                                    quantityToReserveLeft -= qty;
                                                    usedFreeStock.Add(usedFreeStockKeyNew, qty);
                                                }
                                                // After a buffered row the remainder is unchanged.
                                                // This test therefore ends the loop only after a
                                                // placed row brings the remainder below the
                                                // threshold.
                                                if (quantityToReserveLeft < 5e-07)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                                // Fallback pass: a remainder left after all unbuffered stock fills
                                // new lines from the buffered records, in the order they were
                                // buffered. Each record is limited to its quantity minus what
                                // usedFreeStock already holds for its key.
                                var remainingQtyOfErrorProposalLine = quantityToReserveLeft;
                                // IsGreaterThanZero with a null tolerance decides whether any
                                // remainder is left for fallback lines.
                                if (SboQuantity.IsGreaterThanZero(remainingQtyOfErrorProposalLine, null) && bufferedProposalLines.Count > 0)
                                {
                                    foreach (var bufferedProposalLine in bufferedProposalLines)
                                    {
                                        // Example: a buffered line of 2.33 at 3 per UoM, with 1
                                        // already used on its key, leaves 5.99.
                                        var remainingQtyBuffered = bufferedProposalLine.Value.Quantity * bufferedProposalLine.Value.QuantityPerUom - usedFreeStock.Get(bufferedProposalLine.Key);
                                        var qtyToUse = Math.Min(quantityToReserveLeft, remainingQtyBuffered);
                                        if (qtyToUse > 0)
                                        {
                                            // Usage is recorded before the line is made, so a
                                            // later buffered entry with the same key sees the
                                            // reduced amount.
                                            usedFreeStock.Add(bufferedProposalLine.Key, qtyToUse);
                                            // Fallback lines are always new lines and are never
                                            // merged with a line found for the same stock.
                                            var plLine = tordeniaPickListProposalProvider.GetNewAddedLine(plProposal);
                                            lastPickListProposalLineProccessed = plLine;
                                            plLine.BaseType = objType;
                                            plLine.BaseEntry = docEntry;
                                            plLine.BaseLine = lineNum;
                                            plLine.ItemCode = itemCode;
                                            plLine.ItemDescription = itemDescription;
                                            plLine.ItemTransactionalInfoKey = bufferedProposalLine.Value.ItemTransactionalInfoKey;
                                            // The LUID stored on the buffered record is kept
                                            // unless a requested LUID replaces it below. The
                                            // locking level becomes ItemLUID only in that case.
                                            plLine.LogisticUnitIdentKey = bufferedProposalLine.Value.LogisticUnitIdentKey;
                                            plLine.QualityStatusCode = bufferedProposalLine.Value.QualityStatusCode;
                                            // The quantity taken is in base units and is turned
                                            // into order UoM here. Example: 12 taken with 6 per
                                            // UoM gives 2.
                                            plLine.Quantity = FormattingHelper.RoundSAPDecimal(qtyToUse / quantityPerUom, StartUpValues.GetStartUpValuesForClient().QuantityDecimals);
                                            if (quantityWithLocks != null && quantityWithLocks > 0)
                                            {
                                                double qtyToUpdate = Math.Min(qtyToUse, quantityWithLocks.Value);
                                                plLine.QuantityForTempLock = (plLine.QuantityForTempLock ?? 0) + qtyToUpdate;
                                                quantityWithLocks -= qtyToUpdate;
                                            }
                                            plLine.NotExpiredStockStatus = TordeniaPickListProposalStockStatus.All;
                                            plLine.FullStockStatus = TordeniaPickListProposalStockStatus.All;
                                            plLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
                                            plLine.Uom = uom;
                                            plLine.QuantityPerUom = quantityPerUom;
                                            plLine.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(plLine.Quantity * plLine.QuantityPerUom, itemInfo);
                                            plLine.Uom2 = itemInfo.Uom2;
                                            plLine.IsSampleOrder = data.IsSampleOrder;
                                            plLine.MinimumQuantityUom2Required = data.MinimumQuantityUom2Required;
                                            plLine.ForceBatch = forceItriWithIdenticalBatchNumber && bufferedProposalLine.Value.ItemTransactionalInfoKey != null;

                                            if (luid != null)
                                            {
                                                plLine.LogisticUnitIdentKey = luid;
                                                plLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemLUID;
                                            }
                                            // The base quantity is subtracted, not the rounded
                                            // line quantity.
                                            quantityToReserveLeft -= qtyToUse;
                                        }
                                        // IsZeroOrLess with no tolerance argument ends the
                                        // fallback once the remainder is used up.
                                        if (SboQuantity.IsZeroOrLess(quantityToReserveLeft, null))
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Linked serials still unassigned must fit in the remainder. If they do not, the
            // locked and free stock could not place them, and an exception is raised.
            if (groupByBatch)
            {
                // Only a batch-numbered item with a requested batch counts just the serials of
                // that batch.
                if (itemInfo.HasBatchnumber && !string.IsNullOrEmpty(batchNumber))
                {
                    double matchingBatchCount = 0;
                    foreach (var linkedSerialNumber in linkedSerialNumbers.FullList)
                    {
                        if (linkedSerialNumber.BatchNumber == batchNumber)
                        {
                            matchingBatchCount += 1;
                        }
                    }

                    // Example: 2 left and 3 unplaced serials of the batch raises the exception.
                    // Equal counts pass.
                    if (quantityToReserveLeft < matchingBatchCount)
                    {
                        throw new FensanixException(FensanixErrors.LinkedSerialNumbersDoNotMatchLockedQuantity(s_log, objType, docEntry, lineNum));
                    }
                }
                else if (quantityToReserveLeft < linkedSerialNumbers.Count)
                {
                    // Example: with no batch given, 1 left and 2 unplaced serials raises the
                    // exception.
                    throw new FensanixException(FensanixErrors.LinkedSerialNumbersDoNotMatchLockedQuantity(s_log, objType, docEntry, lineNum));
                }
            }

            //just to erase -0
            quantityToReserveLeft += 0;
            // A fully placed line with a non-zero order skips this block and keeps the statuses
            // set when its lines were made.
            if (quantityToReserveLeft > 0 || qtyIsZero)
            {
                if (quantityToReserveLeft > 0)
                {
                    if (!allowPartialSupplyOnLine)
                    {
                        // When partial supply is not allowed on the line, every proposal line
                        // already made for this order line is removed again. The loop runs
                        // backwards so that removing an entry does not shift the indexes still to
                        // be visited. The quantity goes back to usedFreeStock in base units
                        // (Quantity × QuantityPerUom) so later lines can use that stock again.
                        int l_lastLineIdx;
                        // A line matches when its base type, entry and line equal this order line.
                        // This covers any line on the proposal for the same base document line.
                        for (l_lastLineIdx = plProposal.Lines.Count - 1; l_lastLineIdx >= 0; l_lastLineIdx--)
                        {
                            if (plProposal.Lines[l_lastLineIdx].BaseType == objType && plProposal.Lines[l_lastLineIdx].BaseEntry == docEntry && plProposal.Lines[l_lastLineIdx].BaseLine == lineNum)
                            {
                                var l_usedFreeStockKey = UsedFreeStock.BuildUsedFreeStockKeyNew(plProposal.Lines[l_lastLineIdx].ItemCode, plProposal.Lines[l_lastLineIdx].ItemTransactionalInfoKey, plProposal.Lines[l_lastLineIdx].QualityStatusCode, plProposal.Lines[l_lastLineIdx].LogisticUnitIdentKey, "");
                                // The line's base quantity is added back as a negative amount
                                // under a key built from the line's own ITRI, quality status and
                                // LUID.
                                usedFreeStock.Add(l_usedFreeStockKey, -plProposal.Lines[l_lastLineIdx].Quantity * plProposal.Lines[l_lastLineIdx].QuantityPerUom);
                                // Removes the line at this index from the proposal.
                                plProposal.Lines.RemoveItemWithDispose(l_lastLineIdx);
                            }
                        }
                    }
                    // When only the header forbids partial supply, the lines already made stay on
                    // the proposal while the full quantity is reported as left.
                    if (!data.AllowPartialSupplyOnHeader || !allowPartialSupplyOnLine)
                    {
                        lastPickListProposalLineProccessed = null;
                        // When the line or header does not accept a partial pick, the full ordered
                        // quantity is reported as left. The last processed line is cleared so that
                        // no partial status is set on a line that may just have been removed.
                        quantityToReserveLeft = quantityToReserve;
                    }
                }

                // The last line made gets Partial status, and its full stock status is computed
                // for the remainder when asked for.
                if (lastPickListProposalLineProccessed != null)
                {
                    // Only the last line made gets this status. Earlier lines of the same order
                    // line keep All.
                    lastPickListProposalLineProccessed.NotExpiredStockStatus = TordeniaPickListProposalStockStatus.Partially;
                    if (data.CalculateStockStatus)
                    {
                        // The full stock status is worked out for the remainder, with Partially as
                        // the starting status.
                        lastPickListProposalLineProccessed.FullStockStatus = GetFullStockStatus(data.QualityStatusesThatCanBeShipped, tordeniaWarehouseCode, plProposal, docDueDate, itemCode, quantityToReserveLeft, batchNumber, luid,
                            TordeniaPickListProposalStockStatus.Partially, data.ShelfLifePerItemCode, data.OrderBy, docEntry, lineNum, objType, _batchAttributeDict, shelfLifeOverride, countryCode, itemInfo);
                    }
                }
                else if (data.AllowPartialSupplyOnHeader) //We should add an empty proposal line to be able to save the proposal.
                {
                    // Example: for a zero quantity with AddEmptyRowsWhenQtyIsZero, an empty line
                    // is added only if the free-stock pass found a row. AddEmptyRows allows one
                    // whenever the check below finds no line.
                    if (data.AddEmptyRows || (addEmptyRowWithFreeStock && data.AddEmptyRowsWhenQtyIsZero && qtyIsZero))
                    {
                        bool proposalLineHasBeenAdded = false;

                        // Without a batch, no empty line is added when the order line already has
                        // one. With a batch, one is always added.
                        if (string.IsNullOrEmpty(batchNumber))
                        { 
                            // The scan covers the whole proposal, so any line already there for
                            // this order line also prevents the empty line.
                            foreach (var l_item in plProposal.Lines)
                            {
                                if (l_item.BaseType == objType && l_item.BaseEntry == docEntry && l_item.BaseLine == lineNum)
                                {
                                    proposalLineHasBeenAdded = true;
                                    break;
                                }
                            }
                        }

                        if (!proposalLineHasBeenAdded)
                        {
                            // The empty line has quantity 0 and keeps the proposal savable for
                            // this order line.
                            var l_plLine = tordeniaPickListProposalProvider.GetNewAddedLine(plProposal);
                            l_plLine.BaseType = objType;
                            l_plLine.BaseEntry = docEntry;
                            l_plLine.BaseLine = lineNum;
                            l_plLine.ItemCode = itemCode;
                            l_plLine.ItemDescription = itemDescription;
                            // The ITRI found on the first free row for a zero quantity, otherwise
                            // null.
                            l_plLine.ItemTransactionalInfoKey = itemTransactionalInfoKeyWithLocks;
                            l_plLine.Quantity = 0;
                            // The first shippable status is used. The validation at the start
                            // ensures the list has an entry at index 0.
                            l_plLine.QualityStatusCode = data.QualityStatusesThatCanBeShipped[0];
                            // Partial when something was ordered, None for a zero quantity.
                            l_plLine.NotExpiredStockStatus = SboQuantity.IsGreaterThanZero(quantityToReserve - 0, 0) ? TordeniaPickListProposalStockStatus.Partially : TordeniaPickListProposalStockStatus.None;
                            l_plLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
                            l_plLine.Uom = uom;
                            l_plLine.QuantityPerUom = quantityPerUom;
                            // ForceBatch needs both the parameter and an ITRI, so an empty line
                            // without an ITRI never forces a batch.
                            l_plLine.ForceBatch = forceItriWithIdenticalBatchNumber && itemTransactionalInfoKeyWithLocks != null;
                            if (itemInfo.IsCatchWeightItem)
                            {
                                // A catch-weight empty line carries a zero weight and its Uom2.
                                // Other items leave both unset.
                                l_plLine.QuantityUom2 = 0;
                                l_plLine.Uom2 = itemInfo.Uom2;
                            }
                            l_plLine.IsSampleOrder = data.IsSampleOrder;
                            l_plLine.MinimumQuantityUom2Required = data.MinimumQuantityUom2Required;
                            if (luid != null)
                            {
                                l_plLine.LogisticUnitIdentKey = luid;
                                l_plLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemLUID;
                            }
                            if (data.CalculateStockStatus)
                            {
                                // For the empty line, the status is worked out for the full
                                // ordered quantity, not the remainder.
                                l_plLine.FullStockStatus = GetFullStockStatus(data.QualityStatusesThatCanBeShipped, tordeniaWarehouseCode, plProposal, docDueDate, itemCode, quantityToReserve, batchNumber,
                                    luid, l_plLine.NotExpiredStockStatus, data.ShelfLifePerItemCode, data.OrderBy, docEntry, lineNum, objType, _batchAttributeDict, shelfLifeOverride, countryCode, itemInfo);
                            }
                        }
                    }
                }
            }
        }
    }
}
