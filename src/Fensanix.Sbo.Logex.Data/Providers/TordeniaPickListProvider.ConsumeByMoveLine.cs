/*
 * Consumes a stock movement against the pick list line it is based on, inside one transaction
 * scope, then brings the line's status and the pick list status up to date. The move line names
 * its source line through BaseEntry and BaseLine. The move quantity is added to the picked
 * quantity and, unless the goods went to a movable location or a customer-collect or always-picked
 * list, to the packed quantity too. A partial move splits the line: the rest goes to a new line
 * and the old line is reshaped to match exactly what moved, with its inventory locking re-created.
 * The batch of same-item lines may also be switched. For production pick lists, the packed
 * quantity is also written back to the production order.
 */
using System;
using System.Linq;
using System;
using System.Collections.ObjectModel;
using System.Transactions;
using System.Globalization;
using System.Diagnostics;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	/// <summary>
	/// Data class that is responsible for all operations connected with TordeniaPickList.
	/// </summary>
    public partial class TordeniaPickListProvider : TordeniaDocumentProvider<TordeniaPickList, TordeniaPickListLine>
	{
        /// <summary>
        /// Runs every step inside one transaction scope, so the line update, the split lines, the
        /// locking changes and the status updates are completed together. Throws a
        /// FensanixException when the line is no longer NotReady or Ready, when the UoM or quantity
        /// per UoM differ, when a batch switch is blocked or lacks stock, or when a minimum-weight
        /// extra line has no free stock. Each throw leaves the scope without its Complete call.
        /// </summary>
        internal void ConsumePickListLineByMoveLine(TordeniaMoveLine moveLine)
        {
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                //BaseLine can be null for multi SO lines
                if (moveLine.BaseLine == null)
                {
                    if (s_log.IsDebugEnabled)
                    {
                        s_log.DebugFormat(
                            "MoveOrderLine with docEntry '{0}' and lineNum '{1}' is consuming '{2}' items from line of type '{3}' docEntry '{4}' and lineNum '{5}'. Because the lineNum is not filled in no consumation is done of the pick list line.",
                            moveLine.DocEntry, moveLine.LineNum, moveLine.Quantity, moveLine.BaseType, moveLine.BaseEntry,
                            moveLine.BaseLine);
                    }
                    // A move line without a BaseLine has no single pick list line to consume, so
                    // the scope is completed with nothing changed and the method returns.
                    scope.Complete();
                    return;
                }

                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat(
                        "MoveOrderLine with docEntry '{0}' and lineNum '{1}' is consuming '{2}' items from line of type '{3}' docEntry '{4}' and lineNum '{5}'.",
                        moveLine.DocEntry, moveLine.LineNum, moveLine.Quantity, moveLine.BaseType, moveLine.BaseEntry,
                        moveLine.BaseLine);
                }

                bool makeReady = false;

                // BaseEntry.Value is read without a check, so a move line that has a BaseLine must
                // also carry a BaseEntry.
                var pickListLine =
                    this.GetDocLineOfBO(moveLine.BaseEntry.Value, moveLine.BaseLine.Value, true);
                var plStatus = pickListLine.PickListLineStatus;
                // Only lines still waiting to be picked may be consumed. Any other status, for
                // example a line already picked or packed, is rejected, so the same line is not
                // consumed twice.
                switch (plStatus)
                {
                    case TordeniaPickListStatus.NotReady:
                    case TordeniaPickListStatus.Ready:
                        break;
                    default:
                        throw new FensanixException(
                            FensanixErrors.PickingPickListLineAlreadyPicked(s_log, pickListLine.DocEntry,
                                pickListLine.LineNum, pickListLine.ItemCode,
                                plStatus.ToString()));
                }

                var itemAllConProvider = new TordeniaItemAllConnectionsProvider(Connection);
                // The cached item info supplies UomDecimals for the over-pick rounding, the
                // serial-number flags and the data passed to the stock and new-line helpers.
                var itemInfo = itemAllConProvider.GetCachedItemInfo(pickListLine.ItemCode);

                // Quantities are only comparable when both lines use the same unit. A null Uom
                // counts as an empty string, and the comparison is case-sensitive, so "box" and
                // "BOX" are treated as different units.
                if ((moveLine.QuantityPerUom != pickListLine.QuantityPerUom) ||
                    (string.Compare(moveLine.Uom ?? "", pickListLine.Uom ?? "", false, CultureInfo.InvariantCulture) !=
                     0))
                {
                    throw new FensanixException(
                        FensanixErrors.QuantityPerUomOrUomMayNotBeDifferentBetweenPicklistLineAndMoveLine(s_log,
                            pickListLine.DocEntry, pickListLine.LineNum, moveLine.DocEntry, moveLine.LineNum,
                            pickListLine.QuantityPerUom, moveLine.QuantityPerUom, pickListLine.Uom, moveLine.Uom));
                }

                //Update quantities on the pick list
                pickListLine.QuantityPicked += moveLine.Quantity;

                // The second-unit quantity is only added when the move line carries one. A null
                // picked Uom2 on the pick list line starts from 0.
                if (moveLine.QuantityUom2 != null)
                {
                    pickListLine.QuantityPickedUom2 = (pickListLine.QuantityPickedUom2 ?? 0) + moveLine.QuantityUom2.Value;
                }

                var waAutProvider = new TordeniaOseWarehouseAutomationProvider(Connection);
                waAutProvider.GetAllWALocations();

                // The pick object type is copied out before the BO is disposed, because the status
                // and production steps after the using block still need it.
                TordeniaPickObjectType pickObjType;
                using (var pickListBO = this.GetBO(moveLine.BaseEntry.Value))
                {
                    pickObjType = pickListBO.PickObjType;

                    // Records whether this move also counts as packing. Later, the minimum-weight
                    // handling and the Packed status both depend on it.
                    bool packed = false;
                    var tordeniaMovableLocationProvider = new TordeniaOseMovableLocationProvider(Connection);
                    // Goods moved onto a movable location are only picked, not packed. The packed
                    // quantity is raised only when the destination is a fixed location.
                    if (!tordeniaMovableLocationProvider.IsMoveableLocation(moveLine.DestinationStorageLocationCode))
                    {
                        bool isCustomerCollect = IsPickListOfCustomerCollect(pickListLine.DocEntry.Value);
                        // The short-circuit skips the always-picked lookup for customer-collect
                        // lists, which never auto-pack anyway.
                        bool alwaysSetToStatusPickedAfterPicking =
                            !isCustomerCollect && AlwaysSetToStatusPickedAfterPicking(pickListLine.DocEntry.Value);
                        if (!isCustomerCollect && !alwaysSetToStatusPickedAfterPicking)
                        {
                            // A production pick list whose source is a warehouse automation
                            // location is not auto-packed. Every other combination that reaches
                            // this point packs the moved quantity at once.
                            if (!waAutProvider.GetAllWALocations().Contains(moveLine.SourceStorageLocationCode) ||
                                pickObjType != TordeniaPickObjectType.Production)
                            {
                                // Don't use the CloseLine() here because it would cause an error on the update of the picklist.
                                // If we move everything of the picklist line, update the packed quantity also forcefully  
                                // Except picklists for PO's from WORKORDER as the movements to transit are done when a worder is released
                                packed = true;
                                pickListLine.QuantityPacked += moveLine.Quantity;
                                if (moveLine.QuantityUom2 != null)
                                {
                                    pickListLine.QuantityPackedUom2 = (pickListLine.QuantityPackedUom2 ?? 0) + moveLine.QuantityUom2.Value;
                                }
                            }
                        }
                    }

                    // Picked minus ordered quantity is rounded to 6 decimals. For example, with
                    // Quantity 10 and QuantityPicked 12 it gives 2, which is the over-picked
                    // amount.
                    var diffBetweenPickedQuantityAndCurrentQuantity =
                        FormattingHelper.RoundSAPDecimal(pickListLine.QuantityPicked - pickListLine.Quantity,
                            6);
                    // The over-pick only counts once it survives rounding to the item's UoM
                    // decimals. Lines without inventory locking get no extra lock for it.
                    if (FormattingHelper.RoundSAPDecimal(diffBetweenPickedQuantityAndCurrentQuantity,
                            itemInfo.UomDecimals) > 0 &&
                        pickListLine.InventoryLockingLevel != TordeniaInventoryLockingLevel.ItemNoLocking)
                    {
                        this.AddQuantityToLockForOverPicking(pickListLine,
                            diffBetweenPickedQuantityAndCurrentQuantity,
                            pickListBO.CardCode);
                    }

                    // This branch runs when the move covers less than the line. That happens when
                    // the quantity is smaller, or when a minimum second-unit quantity is required
                    // and the move's Uom2 is lower. If either Uom2 is null, that second comparison
                    // is false.
                    if ((FormattingHelper.RoundSAPDecimal(pickListLine.Quantity, 6) >
                         FormattingHelper.RoundSAPDecimal(moveLine.Quantity, 6)) ||
                        (pickListLine.MinimumQuantityUom2Required && pickListLine.QuantityUom2 > moveLine.QuantityUom2))
                    {
                        //Check if the batch number of the pick list line may be changed to the batch number of the move line
                        if (!IsMultipleBatchNumbersAllowed(moveLine.BaseEntry.Value, moveLine.ItemCode, moveLine.BaseLine) &&
                            pickListLine.ItemTransactionalInfoKey != null &&
                            (pickListLine.ItemTransactionalInfoKey != moveLine.ItemTransactionalInfoKey))
                        {
                            //Lets check if we can do this
                            double quantityOfOtherLinesForItemWhereBatchNumberIsNotDifferent = 0;
                            // The quantity added up here covers all same-item lines, this one
                            // included, whose batch differs from the moved batch. Their open
                            // quantity (ordered minus picked) must be found free in the new batch.
                            // If any of those lines is already partly picked, the switch is
                            // refused.
                            foreach (var pickingLine in pickListBO.Lines)
                            {
                                if (pickingLine.ItemCode == pickListLine.ItemCode &&
                                    (pickingLine.ItemTransactionalInfoKey != moveLine.ItemTransactionalInfoKey))
                                {
                                    quantityOfOtherLinesForItemWhereBatchNumberIsNotDifferent += (pickingLine.Quantity - pickingLine.QuantityPicked);
                                    if (pickingLine.QuantityPicked > 0)
                                    {
                                        throw new FensanixException(
                                            FensanixErrors
                                                .ChangingBatchNumberForPickListIsNotAllowedBecauseOtherBatchIsAlreadyPicked(
                                                    s_log, pickingLine.ItemTransactionalInfoKey.Value,
                                                    moveLine.ItemTransactionalInfoKey.Value, pickListBO.DocEntry.Value));
                                    }
                                }
                            }

                            // The stock query is run for the moved batch, not the line's current
                            // one, because that is the batch the lines would switch to.
                            var plItemInfo =
                                new DataObjects.InventoryItemInfo()
                                {
                                    ItemCode = pickListLine.ItemCode,
                                    ItemTransactionalInfoKey =
                                    moveLine.ItemTransactionalInfoKey /*We should include the other batch from the moveLine*/
                                };

                            var allowedStock = this.GetListOfAllowedStock(pickListBO.DocEntry.Value, plItemInfo, null,
                                itemInfo, quantityOfOtherLinesForItemWhereBatchNumberIsNotDifferent, (pickListBO.PickObjType == TordeniaPickObjectType.Production));

                            double allowedQuantity = 0;
                            foreach (var allowedItem in allowedStock)
                            {
                                allowedQuantity += allowedItem.Quantity;
                            }

                            // For example, if 8 units remain open on the other-batch lines but
                            // only 5 are free in the new batch, the switch is refused.
                            if (allowedQuantity < quantityOfOtherLinesForItemWhereBatchNumberIsNotDifferent)
                            {
                                throw new FensanixException(
                                    FensanixErrors
                                        .NotEnoughFreeStockToChangeBatchNumberForPickList(s_log, allowedQuantity,
                                            quantityOfOtherLinesForItemWhereBatchNumberIsNotDifferent, pickListBO.DocEntry.Value));
                            }
                            else
                            {
                                //Switch the other unpicked lines of the item to the new batch number
                                foreach (var pickObjectLine in pickListBO.Lines)
                                {
                                    // Only other same-item lines that are still entirely unpicked
                                    // are moved to the new batch. Their location and logistic unit
                                    // are cleared and their lock is rebuilt at batch and
                                    // best-before level, so they can be allocated again.
                                    if (pickObjectLine.LineNum != pickListLine.LineNum &&
                                        pickObjectLine.ItemCode == pickListLine.ItemCode &&
                                        pickObjectLine.ItemTransactionalInfoKey != moveLine.ItemTransactionalInfoKey &&
                                        pickObjectLine.QuantityPicked == 0)
                                    {
                                        DeleteInventoryLocking(pickObjectLine);

                                        // A line that was already Ready is reset to NotReady, so
                                        // the pick list is flagged to be made ready again at the
                                        // end.
                                        if (pickObjectLine.PickListLineStatus != TordeniaPickListStatus.NotReady)
                                        {
                                            makeReady = true;
                                        }

                                        pickObjectLine.ItemTransactionalInfoKey = moveLine.ItemTransactionalInfoKey;
                                        pickObjectLine.StorageLocationCode = null;
                                        pickObjectLine.LogisticUnitIdentKey = null;
                                        pickObjectLine.PickListLineStatus = TordeniaPickListStatus.NotReady;
                                        pickObjectLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;

                                        AddInventoryLocking(pickListBO, pickObjectLine, "RESERVED");
                                    }
                                }

                                //Reuse the original line 
                                //Update the batch number!
                                pickListLine.ItemTransactionalInfoKey = moveLine.ItemTransactionalInfoKey;
                                // The consumed line itself also takes the new batch. Its location
                                // and logistic unit are cleared here and then reset from the move
                                // line in the reshaping step below.
                                pickListLine.StorageLocationCode = null;
                                pickListLine.LogisticUnitIdentKey = null;

                                pickListLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
                                if (pickListLine.PickListLineStatus != TordeniaPickListStatus.NotReady)
                                {
                                    makeReady = true;
                                }
                                pickListLine.PickListLineStatus = TordeniaPickListStatus.NotReady;
                            }

                        }

                        // The quantity not covered by this move, rounded to 6 decimals. For
                        // example, a line of 10 consumed by a move of 4 leaves 6.
                        var lineQuantityLeft = FormattingHelper.RoundSAPDecimal(pickListLine.Quantity - moveLine.Quantity,
                            6);
                        // The whole quantity was moved, but a minimum second-unit quantity such as
                        // a weight is still short.
                        if ((lineQuantityLeft == 0) && (pickListLine.MinimumQuantityUom2Required))
                        {
                            if (!packed)
                            {
                                // When not packed, the shortfall is accepted: the move line and
                                // the picked and open Uom2 of the line are all set to the line's
                                // required Uom2.
                                moveLine.QuantityUom2 = pickListLine.QuantityUom2;
                                pickListLine.QuantityPickedUom2 = pickListLine.QuantityUom2;
                                pickListLine.OpenQuantityUom2 = pickListLine.QuantityUom2;
                            }
                            else
                            {
                                // When packed, the missing Uom2 is moved onto another pick list
                                // line if one is found for it. Otherwise a new line is created to
                                // carry it.
                                var fictiveLine = GetPickListLineToAddMinimumWeightTo(pickListBO, pickListLine);
                                if (fictiveLine != null)
                                {
                                    // For example, a required Uom2 of 12 with 9.5 moved adds 2.5
                                    // to the other line's Uom2.
                                    fictiveLine.QuantityUom2 += pickListLine.QuantityUom2 - moveLine.QuantityUom2;
                                    this.UpdateLineOfBO(fictiveLine);
                                }
                                else
                                {
                                    // The extra line gets one UoM unit, expressed in inventory
                                    // units. With a QuantityPerUom of 4, that is 1.0 / 4 = 0.25.
                                    lineQuantityLeft = 1.0 / pickListLine.QuantityPerUom;
                                    makeReady = true;

                                    // The new line has no location or logistic unit, is sequenced
                                    // last with int.MaxValue and starts NotReady. That is why
                                    // makeReady was set just above.
                                    var newPickListLine = this.AddPickListLineBasedOnExisting(pickListBO, pickListLine, null,
                                        null, lineQuantityLeft, int.MaxValue, TordeniaPickListStatus.NotReady,
                                        pickListLine.Uom, pickListLine.QuantityPerUom, itemInfo,
                                        pickListLine.QuantityUom2 - moveLine.QuantityUom2);

                                    if (newPickListLine != null)
                                    {
                                        var plItemInfo =
                                            new DataObjects.InventoryItemInfo()
                                            {
                                                ItemCode = pickListLine.ItemCode,
                                                ItemTransactionalInfoKey = pickListLine.ItemTransactionalInfoKey
                                            };
                                        var allowedStock = this.GetListOfAllowedStock(pickListBO.DocEntry.Value,
                                            plItemInfo, null, itemInfo, 1, (pickListBO.PickObjType == TordeniaPickObjectType.Production));
                                        double allowedQuantity = 0;
                                        foreach (var allowedItem in allowedStock)
                                        {
                                            allowedQuantity += allowedItem.Quantity;
                                        }

                                        // At least 1 unit of the same batch must be free to cover
                                        // the added line. Otherwise the whole consumption fails.
                                        if (allowedQuantity < 1)
                                        {
                                            throw new FensanixException(
                                                FensanixErrors
                                                    .NotEnoughFreeStock(s_log, newPickListLine.ItemCode,
                                                        newPickListLine.ItemTransactionalInfoKey,
                                                        newPickListLine.QualityStatusCode));
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The remainder becomes a new line that keeps this line's location,
                            // logistic unit, sequence and status. Its Uom2 is the unmoved
                            // difference, which is null if either Uom2 is null.
                            this.AddPickListLineBasedOnExisting(
                                pickListBO,
                                pickListLine,
                                pickListLine.LogisticUnitIdentKey,
                                pickListLine.StorageLocationCode,
                                lineQuantityLeft,
                                pickListLine.Sequence,
                                pickListLine.PickListLineStatus,
                                pickListLine.Uom,
                                pickListLine.QuantityPerUom,
                                itemInfo,
                                pickListLine.QuantityUom2 - moveLine.QuantityUom2);
                        }
                    }

                    // The line is rebuilt whenever it was split or the move took stock from a
                    // different location, batch, quality status or logistic unit. Then the line
                    // and its lock describe exactly the stock that was moved.
                    if (FormattingHelper.RoundSAPDecimal(pickListLine.Quantity, 6) >
                        FormattingHelper.RoundSAPDecimal(moveLine.Quantity, 6) ||
                        pickListLine.StorageLocationCode != moveLine.SourceStorageLocationCode ||
                        pickListLine.ItemTransactionalInfoKey != moveLine.ItemTransactionalInfoKey ||
                        pickListLine.QualityStatusCode != moveLine.SourceQualityStatusCode ||
                        pickListLine.LogisticUnitIdentKey != moveLine.SourceLogisticUnitIdentKey)
                    {
                        // The old lock is removed before the line's identifying fields change, so
                        // the lock removed is the one for the stock the line held before.
                        DeleteInventoryLocking(pickListLine);

                        pickListLine.Quantity = moveLine.Quantity;
                        pickListLine.QuantityUom2 = moveLine.QuantityUom2;
                        pickListLine.ItemTransactionalInfoKey = moveLine.ItemTransactionalInfoKey;
                        pickListLine.StorageLocationCode = moveLine.SourceStorageLocationCode;
                        pickListLine.QualityStatusCode = moveLine.SourceQualityStatusCode;
                        pickListLine.LogisticUnitIdentKey = moveLine.SourceLogisticUnitIdentKey;
                        // The new lock is placed at full item-detail level, since location, batch,
                        // quality and logistic unit are all known from the move.
                        pickListLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemDetail;
                        AddInventoryLocking(pickListBO, pickListLine, "RESERVED");
                    }
                }

                // Starts from the status the line had on entry. If no branch below applies, that
                // status is kept.
                TordeniaPickListStatus newStatus = plStatus;
                // Picked counts once the picked quantity reaches the line quantity, over-picks
                // included, and the quantity is not zero. For example, a line of 10 split by a
                // move of 4 has become a line of 4 with 4 picked, so it is Picked.
                if (FormattingHelper.RoundSAPDecimal(pickListLine.QuantityPicked, 6) >= 
                    FormattingHelper.RoundSAPDecimal(pickListLine.Quantity, 6) && 
                    FormattingHelper.RoundSAPDecimal(pickListLine.Quantity, StartUpValues.GetStartUpValues(this.Connection).QuantityDecimals) > 0) // >= to be able to pick overpicked quantity as well 
                {
                    newStatus = TordeniaPickListStatus.Picked;
                    // The open quantity is set to what was actually picked, so an over-pick is
                    // carried forward as open quantity.
                    pickListLine.OpenQuantity = pickListLine.QuantityPicked;
                    if (pickListLine.QuantityPickedUom2 != null)
                    {
                        pickListLine.OpenQuantityUom2 = pickListLine.QuantityPickedUom2;
                    }

                    // If everything open is also packed, the line goes straight to Packed.
                    if (FormattingHelper.RoundSAPDecimal(pickListLine.OpenQuantity, 6) <=
                        FormattingHelper.RoundSAPDecimal(pickListLine.QuantityPacked, 6))
                    {
                        //USA flow: everything is directly packed, so we also have to send box information and change the serial number state
                        if (itemInfo.HasSerialNumber || itemInfo.HasSAPSerialNumber)
                        {
                            //Set all the serialnumber attributes for packing
                            var tordeniaSerialNumberProvider = new TordeniaSerialNumberLinkToDocumentProvider(Connection);

                            //Get the serialnumbers which are Picked and change them to Packed 
                            foreach (var serialNumberLinkToDocument in
                                tordeniaSerialNumberProvider.GetLinkedDocumentSerialNumberObject("TORDENIA_PLHE",
                                    pickListLine.DocEntry.Value,
                                    pickListLine.LineNum.Value,
                                    new Collection<TordeniaSerialNumberLinkStatus>
                                    {
                                        TordeniaSerialNumberLinkStatus.NotProcessed, TordeniaSerialNumberLinkStatus.Picked
                                    }))
                            {
                                serialNumberLinkToDocument.LinkStatus = TordeniaSerialNumberLinkStatus.Packed;
                                tordeniaSerialNumberProvider.UpdateBO(serialNumberLinkToDocument, false);
                            }
                        }

                        newStatus = TordeniaPickListStatus.Packed;
                    }
                    else if (pickListLine.QuantityPacked > 0)
                    {
                        newStatus = TordeniaPickListStatus.PartiallyPacked;
                    }
                }
                else if (pickListLine.QuantityPicked > 0)
                {
                    // Something has been picked, but less than the line quantity.
                    newStatus = TordeniaPickListStatus.PartiallyPicked;
                }
                else
                {
                    // If nothing has been picked and the quantity is zero, it means it was reduced after delivering it nonPics
                    if (FormattingHelper.RoundSAPDecimal(pickListLine.Quantity,  StartUpValues.GetStartUpValues(this.Connection).QuantityDecimals) == 0)
                    {
                        // Zero quantity with nothing picked closes the line. Any other case keeps
                        // the entry status.
                        newStatus = TordeniaPickListStatus.Closed;
                    }
                }

                //If pickobjtype is production and the line is packed -> we software close the picklist Line 
                bool headerUpdatePending = true;
                // A packed production line is closed outright. The pick list status is then always
                // recalculated, because headerUpdatePending stays true.
                if (pickObjType == TordeniaPickObjectType.Production && newStatus == TordeniaPickListStatus.Packed)
                {
                    CloseLine(pickListLine);
                    UpdateLineOfBO(pickListLine);
                }
                else
                {
                    // For other lines, the pick list status is only recalculated when this line's
                    // status actually changed.
                    headerUpdatePending = newStatus != pickListLine.PickListLineStatus;
                    if (headerUpdatePending)
                    {
                        pickListLine.PickListLineStatus = newStatus;
                    }

                    UpdateLineOfBO(pickListLine);
                }

                // Production-linked pick lists write the packed quantity back to the production
                // order, but only once the line is Packed.
                if (pickObjType == TordeniaPickObjectType.Production || pickObjType == TordeniaPickObjectType.WhsTransferProd)
                {
                    if (newStatus == TordeniaPickListStatus.Packed)
                    {
                        UpdatePickedQuantityForProduction(pickListLine.DocEntry.Value, pickListLine.LineNum.Value,
                            pickListLine.QuantityPacked, pickObjType);
                    }
                }

                if (headerUpdatePending)
                {
                    UpdatePickListStatus(pickListLine.DocEntry.Value);
                }

                // Set when a line was reset from Ready to NotReady by a batch switch or by an
                // added minimum-weight line.
                if (makeReady)
                {
                    MakePicklistReadyFromDocEntry(moveLine.BaseEntry.Value);
                }

                // Reached only when no exception was thrown above, so the scope is completed only
                // after every step has run.
                scope.Complete();
            }
        }

        /// <summary>
        /// Writes a packed pick list line quantity to the production document it is linked to, as
        /// picked quantity. Which document row is written depends on the Type of the linked
        /// production info.
        /// </summary>
        private void UpdatePickedQuantityForProduction(int pickListDocEntry, int pickListLineNum,
            double packedQuantity, TordeniaPickObjectType pickObjectType)
        {
            // The query resolves the pick list line to its production document. It returns the
            // columns Type, DocEntry and BaseLine.
            string sqlString = SboCommands.GetProductionInfoFromPickListLine(pickListDocEntry, pickListLineNum,
                pickObjectType, Connection.DbTool);
            using (var rsProductionInfoFromPickListLine = SboRecordsetHelper.RunQuery(s_log, sqlString, Connection))
            {
                // No row means the line has no production link, and nothing is written. Only the
                // first row is used.
                if (!rsProductionInfoFromPickListLine.EoF)
                {
                    string type = rsProductionInfoFromPickListLine.GetTypedValue<string>("Type");
                    int docEntry = rsProductionInfoFromPickListLine.GetTypedValue<int>("DocEntry");
                    int lineNum = rsProductionInfoFromPickListLine.GetTypedValue<int>("BaseLine");
                    // With Type "D" the quantity goes to the production order header, and BaseLine
                    // is not used. Any other type updates the production order line at DocEntry
                    // and BaseLine.
                    if (type == "D")
                    {
                        sqlString = SboCommands.UpdateQuantityPickedProductionOrderHeader(docEntry, packedQuantity,
                            Connection.DbTool);
                        SboRecordsetHelper.RunQueryNoReturn(s_log, sqlString, Connection);
                    }
                    else
                    {
                        sqlString = SboCommands.UpdateQuantityPickedProductionOrderLine(docEntry, lineNum,
                            packedQuantity, Connection.DbTool);
                        SboRecordsetHelper.RunQueryNoReturn(s_log, sqlString, Connection);
                    }
                }
            }
        }
    }
}
