/*
 * Turns the not-ready lines of a pick list into ready lines by allocating free stock to them
 * inside one transaction. For each selected not-ready line it walks the free stock rows from
 * GetFreeStockOnPickLocations and filters them by disallowed, carrier and dock locations. It books
 * quantities through TordeniaPickListProvider: the first booking rewrites the existing line and
 * each later one adds a new line copied from it. Which rows are booked at once and which are held
 * back as pallets for a second pass depends on parameters.CustomStockOrderBy. Quantity still open
 * afterwards is split into a new not-ready line, or under the dock restriction handed back to the
 * proposal provider, and then the pick list status is refreshed.
 */
namespace Fensanix.Sbo.Logex.Data.Generators.PickListController
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Foundation;
    using Foundation.Collections;
    using Foundation.Data.Sbo;
    using Foundation.Data.Sbo.DataObjects;
    using Foundation.Data.Sbo.Providers;
    using Foundation.Diagnostics;
    using Foundation.Utilities;
    using Fensanix.Sbo.Logex.Data.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.DataObjects;
    using Fensanix.Sbo.Logex.Data.Providers;
    using Fensanix.Sbo.Logex.Data.ViewObjects;
    using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

    public partial class PickListController : SboProvider, IPickListController
    {
        /// <summary>
        /// Returns true when at least one stock allocation was booked or a remainder line was split
        /// off; a non-inventory line switched straight to Ready does not count. When
        /// pickListLineNum is given, only the line with that LineNum is processed, otherwise every
        /// line. Lines not in NotReady state are ignored. Because pickList is passed by ref, the
        /// dock-restricted path replaces the caller's object with a freshly loaded one.
        /// </summary>
        [SuppressMessage(
            "Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "Reviewed. Suppression is OK here.")]
        public bool MakePicklistReady(PickListControllerParameters parameters, ref TordeniaPickList pickList, int? pickListLineNum)
        {
            // Any exception is logged and rethrown; scope.Complete is then never reached, so the
            // transaction scope is disposed without being completed.
            try
            {
                // Set on any ready booking or remainder split and returned as the result.
                bool pickListAnywayReady = false;

                using (System.Transactions.TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    // All three providers are built on this controller's connection.
                    TordeniaPickListProvider provider = new TordeniaPickListProvider(this.Connection);
                    TordeniaPickListProposalProvider pickListProposalProvider = new TordeniaPickListProposalProvider(this.Connection);
                    TordeniaItemAllConnectionsProvider tordeniaItemConnectionsProvider = new TordeniaItemAllConnectionsProvider(this.Connection);

                    // Null means no location restriction. A collection limits every stock row to
                    // those locations and also changes how leftover quantities are handled after
                    // the stock passes.
                    Collection<string> allowedLocations = null;
                    if (parameters.OnlyPickFromItemUnderDock)
                    {
                        // Only stock in locations under the destination location may be picked in
                        // this mode.
                        allowedLocations = this.GetLocationsUnderDock(pickList.DestinationStorageLocationCode);
                    }

                    // Stock rows in these locations are always skipped in the stock loop.
                    Collection<string> disallowedLocations = GetDisallowedLocations(this.Connection);

                    var tordeniaStorageLocationsProvider = new TordeniaOseWarehouseProvider(this.Connection);
                    var tordeniaOseProvider = new TordeniaOseProvider(this.Connection);
                    TordeniaOseWarehouseInfo destinationWarehouse = tordeniaOseProvider.GetTordeniaWarehouseInfo(pickList.DestinationStorageLocationCode);
                    // Without a warehouse code there is no warehouse to look up free stock or the
                    // carrier location in, so the whole run stops here.
                    if (destinationWarehouse?.TordeniaWarehouseCode == null)
                    {
                        throw new FensanixException(FensanixErrors.OseHasNoWarehouse(s_log, pickList.DestinationStorageLocationCode));
                    }

                    string warehouse = destinationWarehouse.TordeniaWarehouseCode;
                    // Stock of items flagged as logistic carriers is taken only from this one
                    // location.
                    string logisticCarriersStorageLocation = tordeniaStorageLocationsProvider.GetStorageLocationForLogisticCarriersForLocation(warehouse);
                    // A separate list is iterated because the loop adds and removes entries of
                    // pickList.Lines. If pickListLineNum matches no line, this list is empty and
                    // no line is allocated.
                    List<TordeniaPickListLine> pickListLineColl = pickListLineNum != null ? pickList.Lines.Where(line => line.LineNum == pickListLineNum).ToList() : new List<TordeniaPickListLine>(pickList.Lines);
                    // Distinct item codes of the not-ready lines, so item info is fetched once per
                    // item in a single call; an empty collection later also skips the status
                    // update.
                    Collection<string> itemCodes = new Collection<string>();

                    foreach (TordeniaPickListLine line in pickListLineColl)
                    {
                        if (line.PickListLineStatus == TordeniaPickListStatus.NotReady && !itemCodes.Contains(line.ItemCode))
                        {
                            itemCodes.Add(line.ItemCode);
                        }
                    }

                    // Every not-ready line below reads its item info from this dictionary by item
                    // code.
                    TordeniaDictionary<string, TordeniaItemInfo> items = tordeniaItemConnectionsProvider.GetCachedItemInfoInDictionary(itemCodes);

                    foreach (TordeniaPickListLine line in pickListLineColl)
                    {
                        // Only NotReady lines are allocated; Ready or other states pass untouched.
                        if (line.PickListLineStatus != TordeniaPickListStatus.NotReady)
                        {
                            continue;
                        }
                        TordeniaItemInfo item = items[line.ItemCode];
                        // Non-inventory items need no stock, so the line is marked Ready directly,
                        // without a booking and without setting pickListAnywayReady.
                        if (!item.IsInventoryItem)
                        {
                            line.PickListLineStatus = TordeniaPickListStatus.Ready;
                            continue;
                        }

                        // Rounding precision for the line-unit open quantity: the item's unit
                        // decimals, or 6 when one line unit is not exactly one item unit.
                        int decimals = item.UomDecimals;
                        if (line.QuantityPerUom != 1)
                        {
                            decimals = 6; // In uom2 we want 6 decimal places
                        }

                        // The stock view is disposed after each line. With no rows, the line stays
                        // NotReady with its quantities unchanged.
                        using (TordeniaGetFreeStockDetailView stock = this.GetFreeStockOnPickLocations(warehouse, pickList, line, parameters))
                        {
                            if (!(stock.RecordCount > 0))
                            {
                                continue;
                            }

                            // The deep copy is the template for every ready and remainder line.
                            // The original line stays the record that the first booking
                            // overwrites, or that may later be deleted.
                            var newLine = RuntimeHelper.DeepCopy(line);
                            // False until the first successful booking for this line. The first
                            // booking goes through UpdateExistingPickListLineReady and rewrites
                            // the existing line. Every later one goes through
                            // AddPickListLineReadyBasedOnExisting and is appended to
                            // pickList.Lines. This keeps the original line in use before any new
                            // ones are created.
                            bool first = false;
                            // Remaining quantity in the line's unit, reduced with each booking.
                            double newLineOpenQuantity = newLine.OpenQuantity;
                            double? openQtyUom2 = newLine.OpenQuantityUom2;
                            // Remaining quantity in the item's own unit; for example, 3 open units
                            // of 12 pieces each gives 36.
                            double itemQuantity = newLine.OpenQuantity * newLine.QuantityPerUom;
                            // Both lists hold stock rows held back during the first pass; they are
                            // booked after the loop, and only if quantity is still open.
                            var fullPallets = new Collection<TordeniaPickListLine>();
                            List<TordeniaPickListLine> pallets2Pick = new List<TordeniaPickListLine>();

                            // Runs until the stock rows are exhausted or the item quantity is
                            // covered at the item's precision. Every path that skips or finishes a
                            // row must call MoveNext, or the loop would not advance.
                            while (!stock.EoF && !SboQuantity.IsZeroOrLess(itemQuantity, item.UomDecimals))
                            {
                                if (disallowedLocations.Contains(stock.StorageLocation))
                                {
                                    stock.MoveNext();
                                    continue;
                                }
                                // Same item info as item, looked up by the copy's item code.
                                var itemInfo = items[newLine.ItemCode];

                                if (itemInfo.IsLogisticCarrier && stock.StorageLocation != logisticCarriersStorageLocation)
                                {
                                    stock.MoveNext();
                                    continue;
                                }

                                if (allowedLocations != null && !allowedLocations.Contains(stock.StorageLocation))
                                {
                                    stock.MoveNext();
                                    continue; // storage location is not under a dock
                                }

                                // Converts the stock row into both units. With 24 pieces on stock
                                // and 12 per unit, qtyUom1 is 2 and qtyUom2 is 24, so for 3 open
                                // units quantityToPick is 2 and itemQuantityToPick is 24.
                                double qtyUom1 = stock.Quantity / newLine.QuantityPerUom;
                                double qtyUom2 = stock.Quantity;

                                double quantityToPick = Math.Min(newLineOpenQuantity, qtyUom1);     // Sum up to pick in uom1
                                double itemQuantityToPick = Math.Min(itemQuantity, qtyUom2);        // Sum up to pick in item-uom

                                // A row that would add nothing at either precision is skipped.
                                if (SboQuantity.IsZeroOrLess(itemQuantityToPick, item.UomDecimals) || SboQuantity.IsZeroOrLess(quantityToPick, 6))
                                {
                                    stock.MoveNext();
                                    continue;
                                }

                                // Biggest-pallet mode, which is also used when no order is set. A
                                // row larger than the open line quantity is held back, while rows
                                // that fit are booked at once. Smaller stock is thus used up
                                // first, and only the rest comes from a held-back pallet.
                                if (parameters.CustomStockOrderBy == "*BIGGEST PALLET FIRST*" || string.IsNullOrEmpty(parameters.CustomStockOrderBy))
                                {
                                    // The held-back row is copied into a plain line object because
                                    // the view moves on to the next row; this branch advances the
                                    // stock itself.
                                    if (qtyUom1 > newLineOpenQuantity)
                                    {
                                        var newTordeniaPickListLine = new TordeniaPickListLine();
                                        {
                                            newTordeniaPickListLine.LogisticUnitIdentKey = stock.LogUnitIdentKey;
                                            newTordeniaPickListLine.StorageLocationCode = stock.StorageLocation;
                                            newTordeniaPickListLine.Quantity = stock.Quantity;
                                            newTordeniaPickListLine.ItemCode = stock.ItemCode;
                                            newTordeniaPickListLine.Sequence = stock.Sequence;
                                            newTordeniaPickListLine.QuantityUom2 = stock.QuantityUom2;
                                            pallets2Pick.Add(newTordeniaPickListLine);
                                            stock.MoveNext();
                                            continue;
                                        }
                                    }

                                    TordeniaPickListLine readyLine;
                                    if (!first)
                                    {
                                        // The last argument passes the pallet's second-unit
                                        // quantity only for a full pallet whose whole quantity
                                        // fits into the remaining item quantity, otherwise null.
                                        readyLine = provider.UpdateExistingPickListLineReady(pickList, line, newLine, stock.LogUnitIdentKey, stock.StorageLocation, quantityToPick, stock.Sequence, itemInfo, (stock.IsFullPallet && stock.Quantity <= itemQuantity ? stock.QuantityUom2 : null));
                                    }
                                    else
                                    {
                                        readyLine = provider.AddPickListLineReadyBasedOnExisting(pickList, newLine, stock.LogUnitIdentKey, stock.StorageLocation, quantityToPick, stock.Sequence, itemInfo, (stock.IsFullPallet && stock.Quantity <= itemQuantity ? stock.QuantityUom2 : null));
                                    }

                                    // A null result means nothing was booked, so no quantity
                                    // changes and first keeps its value.
                                    if (readyLine != null)
                                    {
                                        // Both remaining quantities are rounded after the
                                        // subtraction to their precision. openQtyUom2 follows
                                        // nullable arithmetic, so a null second-unit quantity on
                                        // the ready line makes it null.
                                        newLineOpenQuantity = FormattingHelper.RoundSAPDecimal(newLineOpenQuantity - quantityToPick, decimals);
                                        itemQuantity = FormattingHelper.RoundSAPDecimal(itemQuantity - itemQuantityToPick, item.UomDecimals);
                                        openQtyUom2 = openQtyUom2 - readyLine.QuantityUom2;

                                        // Only lines added after the first booking are new objects
                                        // that must go into the in-memory list; the first booking
                                        // reused the existing line.
                                        if (first)
                                        {
                                            pickList.Lines.Add(readyLine);
                                        }

                                        first = true;

                                        pickListAnywayReady = true;
                                    }
                                }
                                else if (parameters.CustomStockOrderBy == "*DEFAULT*" || string.IsNullOrEmpty(parameters.CustomStockOrderBy))
                                {
                                    // NOTE: UpdateExistingPickListLine should never be called unless the current line was
                                    //       added to the existing pick list line.
                                    bool fullPallet = (parameters.CanPickFullLUFromBulk || parameters.MustFirstPickFullLUFromBulk)
                                                      && (!stock.IsPickLocation && itemQuantity >= qtyUom2)
                                                      && stock.IsFullPallet;
                                    //NOTE: Bulk pick quantity must be multiple of pallet qty, so we have to split the stock
                                    //      line. If we would like to pick 20 from available 100, we must split the shdt line
                                    //      to requested 20 and the remaining 80.
                                    bool bulkPickQuantity = parameters.CanPickBulkQtyFromBulk
                                                            && !stock.IsPickLocation
                                                            && SboQuantity.IsGreaterThanZero(item.BulkPickQuantity, item.UomDecimals)
                                                            && qtyUom2 >= item.BulkPickQuantity;
                                    // Default mode, reached only for "*DEFAULT*", since a null or
                                    // empty setting already took the branch above. Pick-location
                                    // stock that is not a full pallet is booked at once. So is a
                                    // bulk full pallet that the parameters allow and whose whole
                                    // quantity is still needed. Bulk stock with a bulk pick
                                    // quantity is booked in whole multiples, full pallets on pick
                                    // locations are held back, and any other bulk row is passed
                                    // over.
                                    if ((stock.IsPickLocation && !stock.IsFullPallet) || fullPallet)
                                    {
                                        TordeniaPickListLine readyLine = first
                                            ? provider.AddPickListLineReadyBasedOnExisting(pickList, newLine, stock.LogUnitIdentKey, stock.StorageLocation, quantityToPick, stock.Sequence, item, stock.IsFullPallet && stock.Quantity <= itemQuantity ? stock.QuantityUom2 : null)
                                            : provider.UpdateExistingPickListLineReady(pickList, line, newLine, stock.LogUnitIdentKey, stock.StorageLocation, quantityToPick, stock.Sequence, item, stock.IsFullPallet && stock.Quantity <= itemQuantity ? stock.QuantityUom2 : null);

                                        if (readyLine != null)
                                        {
                                            newLineOpenQuantity = FormattingHelper.RoundSAPDecimal(newLineOpenQuantity - quantityToPick, decimals);
                                            itemQuantity = FormattingHelper.RoundSAPDecimal(itemQuantity - itemQuantityToPick, item.UomDecimals);
                                            openQtyUom2 -= readyLine.QuantityUom2;

                                            if (first)
                                            {
                                                pickList.Lines.Add(readyLine);
                                            }

                                            first = true;

                                            pickListAnywayReady = true;
                                        }
                                    }
                                    else if (bulkPickQuantity)
                                    {
                                        // Rounds the pickable item quantity down to whole
                                        // multiples of the bulk pick quantity. With 50 wanted and
                                        // available, a bulk quantity of 20 and 10 per unit, 2
                                        // multiples give 40 item units and 4 line units. When less
                                        // than one multiple is wanted, both values are 0 and
                                        // nothing is booked.
                                        double quantityToPickUom1 = Math.Truncate(itemQuantityToPick / item.BulkPickQuantity) * item.BulkPickQuantity / newLine.QuantityPerUom;
                                        double quantityToPickUom2 = Math.Truncate(itemQuantityToPick / item.BulkPickQuantity) * item.BulkPickQuantity;
                                        if (quantityToPickUom1 > 0 && quantityToPickUom2 > 0)
                                        {
                                            // Bulk-quantity picks pass no second-unit quantity.
                                            TordeniaPickListLine readyLine = first
                                                    ? provider.AddPickListLineReadyBasedOnExisting(pickList, newLine, stock.LogUnitIdentKey, stock.StorageLocation, quantityToPickUom1, stock.Sequence, item, null)
                                                    : provider.UpdateExistingPickListLineReady(pickList, line, newLine, stock.LogUnitIdentKey, stock.StorageLocation, quantityToPickUom1, stock.Sequence, item, null);

                                            if (readyLine != null)
                                            {
                                                // The rounded-down amounts are subtracted rather
                                                // than the min values, so the rest of the wanted
                                                // quantity stays open for later rows.
                                                newLineOpenQuantity = FormattingHelper.RoundSAPDecimal(newLineOpenQuantity - quantityToPickUom1, decimals);
                                                itemQuantity = FormattingHelper.RoundSAPDecimal(itemQuantity - quantityToPickUom2, item.UomDecimals);
                                                openQtyUom2 -= readyLine.QuantityUom2;
                                                if (first)
                                                {
                                                    pickList.Lines.Add(readyLine);
                                                }

                                                first = true;

                                                pickListAnywayReady = true;
                                            }
                                        }
                                    }
                                    else if (stock.IsFullPallet && stock.IsPickLocation)
                                    {
                                        // Full pallets on a pick location are not broken in the
                                        // first pass; they wait in fullPallets and are used only
                                        // when the other rows leave quantity open.
                                        var tmpTordeniaPickListLine = new TordeniaPickListLine();
                                        {
                                            tmpTordeniaPickListLine.LogisticUnitIdentKey = stock.LogUnitIdentKey;
                                            tmpTordeniaPickListLine.StorageLocationCode = stock.StorageLocation;
                                            tmpTordeniaPickListLine.Quantity = stock.Quantity;
                                            tmpTordeniaPickListLine.ItemCode = stock.ItemCode;
                                            tmpTordeniaPickListLine.Sequence = stock.Sequence;
                                            tmpTordeniaPickListLine.QuantityUom2 = stock.QuantityUom2;
                                            fullPallets.Add(tmpTordeniaPickListLine);
                                        }
                                    }
                                }
                                else
                                {
                                    // Any other custom order books every eligible row as it comes,
                                    // relying on the order of the stock view.
                                    TordeniaPickListLine readyLine = first
                                        ? provider.AddPickListLineReadyBasedOnExisting(pickList, newLine, stock.LogUnitIdentKey, stock.StorageLocation, quantityToPick, stock.Sequence, item, (stock.IsFullPallet && stock.Quantity <= itemQuantity ? stock.QuantityUom2 : null))
                                        : provider.UpdateExistingPickListLineReady(pickList, line, newLine, stock.LogUnitIdentKey, stock.StorageLocation, quantityToPick, stock.Sequence, item, (stock.IsFullPallet && stock.Quantity <= itemQuantity ? stock.QuantityUom2 : null));

                                    if (readyLine != null)
                                    {
                                        newLineOpenQuantity = FormattingHelper.RoundSAPDecimal(newLineOpenQuantity - quantityToPick, decimals);
                                        itemQuantity = FormattingHelper.RoundSAPDecimal(itemQuantity - itemQuantityToPick, item.UomDecimals);
                                        openQtyUom2 -= readyLine.QuantityUom2;

                                        if (first)
                                        {
                                            pickList.Lines.Add(readyLine);
                                        }

                                        first = true;

                                        pickListAnywayReady = true;
                                    }
                                }

                                // Shared advance for every path that did not already move to the
                                // next row and continue.
                                stock.MoveNext();
                            }

                            // The second pass runs only when either remaining quantity is still
                            // above zero at its precision.
                            if (!SboQuantity.IsZeroOrLess(itemQuantity, item.UomDecimals) || !SboQuantity.IsZeroOrLess(newLineOpenQuantity, 6))
                            {
                                if (parameters.CustomStockOrderBy == "*BIGGEST PALLET FIRST*" || string.IsNullOrEmpty(parameters.CustomStockOrderBy))
                                {
                                    // Held-back pallets are taken smallest first, with a missing
                                    // key sorted as 0, so the least oversized pallet covers the
                                    // rest. For 3 open units of 12 and pallets of 48 and 60, the
                                    // 48 pallet is booked for min(3, 4) = 3 units and 36 pieces;
                                    // itemQuantity then reaches 0 and the loop ends.
                                    foreach (TordeniaPickListLine order in pallets2Pick.OrderBy(order => order.Quantity).ThenBy(order => order.LogisticUnitIdentKey ?? 0).ToList())
                                    {
                                        // The line-unit amount is capped by the open quantity and
                                        // the item-unit amount by itemQuantity, so a single
                                        // booking never takes more than is still open.
                                        double quantityToAdd = Math.Min(newLineOpenQuantity, FormattingHelper.RoundSAPDecimal(order.Quantity / newLine.QuantityPerUom, decimals));
                                        double qtyUom2ToAdd = Math.Min(itemQuantity, TordeniaItemAllConnectionsProvider.RoundQuantity(item, order.Quantity));
                                        // A partial pick of the pallet books no second-unit quantity of the whole pallet.
                                        double? palletQuantityUom2 = order.Quantity <= itemQuantity ? order.QuantityUom2 : null;
                                        TordeniaPickListLine readyLine = first
                                                            ? provider.AddPickListLineReadyBasedOnExisting(pickList, newLine, order.LogisticUnitIdentKey, order.StorageLocationCode, quantityToAdd, order.Sequence, item, palletQuantityUom2)
                                                            : provider.UpdateExistingPickListLineReady(pickList, line, newLine, order.LogisticUnitIdentKey, order.StorageLocationCode, quantityToAdd, order.Sequence, item, palletQuantityUom2);

                                        if (readyLine != null)
                                        {
                                            // Unlike in the first pass, these subtractions are not
                                            // rounded.
                                            newLineOpenQuantity -= quantityToAdd;
                                            itemQuantity -= qtyUom2ToAdd;
                                            openQtyUom2 = openQtyUom2 - readyLine.QuantityUom2;

                                            if (first)
                                            {
                                                pickList.Lines.Add(readyLine);
                                            }

                                            first = true;

                                            pickListAnywayReady = true;
                                        }

                                        // Stops once the item quantity is used up. A null
                                        // readyLine leaves the quantities unchanged, and the next
                                        // pallet is tried.
                                        if (itemQuantity <= 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // NOTE: UpdateExistingPickListLine should never be called unless the current line was
                                    //       added to the existing pick list line.
                                    foreach (TordeniaPickListLine order in fullPallets)
                                    {
                                        // In every mode other than biggest-pallet, the full
                                        // pallets held back in the default branch are booked in
                                        // the order they were found; for other custom orders this
                                        // list stays empty.
                                        double quantityToAdd = Math.Min(newLineOpenQuantity, FormattingHelper.RoundSAPDecimal(order.Quantity / newLine.QuantityPerUom, decimals));
                                        double qtyUom2ToAdd = Math.Min(itemQuantity, TordeniaItemAllConnectionsProvider.RoundQuantity(item, order.Quantity));
                                        // A partial pick of the pallet books no second-unit quantity of the whole pallet.
                                        double? palletQuantityUom2 = order.Quantity <= itemQuantity ? order.QuantityUom2 : null;
                                        TordeniaPickListLine readyLine = first
                                            ? provider.AddPickListLineReadyBasedOnExisting(pickList, newLine, order.LogisticUnitIdentKey, order.StorageLocationCode, quantityToAdd, order.Sequence, item, palletQuantityUom2)
                                            : provider.UpdateExistingPickListLineReady(pickList, line, newLine, order.LogisticUnitIdentKey, order.StorageLocationCode, quantityToAdd, order.Sequence, item, palletQuantityUom2);

                                        if (readyLine != null)
                                        {
                                            newLineOpenQuantity -= quantityToAdd;
                                            itemQuantity -= qtyUom2ToAdd;
                                            openQtyUom2 = openQtyUom2 - readyLine.QuantityUom2;

                                            if (first)
                                            {
                                                pickList.Lines.Add(readyLine);
                                            }

                                            first = true;

                                            pickListAnywayReady = true;
                                        }

                                        if (itemQuantity <= 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }

                            // Quantity still open after both passes is either split into a new
                            // not-ready line or, under the dock restriction, taken off the pick
                            // list.
                            if (!SboQuantity.IsZeroOrLess(itemQuantity, item.UomDecimals))
                            {
                                if (allowedLocations == null)
                                {
                                    // Create a new line for the remaining quantity
                                    if (first || !first && newLine.Quantity != newLineOpenQuantity)
                                    {
                                        // If nothing was booked but the line's Quantity differs
                                        // from its open quantity, the original line is deleted and
                                        // replaced by a fresh not-ready line for the open rest. If
                                        // nothing was booked and the two match, the original line
                                        // is left as it was.
                                        if (!first)
                                        {
                                            pickList.Lines.Remove(line);
                                            provider.DeletePickListLine(line, false);
                                        }

                                        // The new not-ready line carries the open quantity in the
                                        // line unit and the remaining second-unit quantity.
                                        pickList.Lines.Add(provider.AddPickListLineNotReadyBasedOnExisting(pickList, newLine, newLineOpenQuantity, newLine.Uom, newLine.QuantityPerUom, item, openQtyUom2, false));

                                        pickListAnywayReady = true;
                                    }
                                }
                                else
                                {
                                    // Update existing line, because pickable items are not in the sufficent locations
                                    if (newLine.BaseEntry != null)
                                    {
                                        // Under the dock restriction the rest is not kept as a
                                        // not-ready line. The original line is deleted when its
                                        // Quantity equals what is still open. The copy with the
                                        // reduced quantity then goes to the proposal provider for
                                        // its base document. A line without a BaseEntry keeps its
                                        // rest untouched.
                                        if (newLine.Quantity == newLineOpenQuantity)
                                        {
                                            pickList.Lines.Remove(line);
                                            provider.DeletePickListLine(line, false);
                                        }

                                        newLine.Quantity = newLineOpenQuantity;
                                        pickListProposalProvider.AdjustQuantityOfProposalLinesForClosedPickLists(newLine.BaseEntry.Value, new Collection<TordeniaPickListLine>() { newLine });
                                    }
                                }
                            }
                        }
                    }

                    // Under the dock restriction the pick list is reloaded from the provider and
                    // handed back through the ref parameter, so the caller sees the stored state.
                    // A pick list left without lines is closed.
                    if (allowedLocations != null)
                    {
                        pickList = provider.GetBO(pickList.DocEntry.Value, true);

                        if (pickList.Lines.Count == 0)
                        {
                            provider.CloseDocument(pickList);
                        }
                    }

                    // The status is recalculated only when at least one not-ready line was
                    // considered and the pick list is not closed, including by the close step
                    // above.
                    if (itemCodes != null && itemCodes.Count > 0)
                    {
                        if (pickList.PickListStatus != TordeniaPickListStatus.Closed && pickList.PickListStatus != TordeniaPickListStatus.ForcedClosed)
                        {
                            provider.UpdatePickListStatus(pickList, true);
                        }
                    }

                    // Completes the transaction for all bookings, deletions and status changes
                    // together; this is skipped if any earlier step threw.
                    scope.Complete();
                }
                // Returned only after the scope was completed and disposed.
                return pickListAnywayReady;
            }
            catch (Exception ex)
            {
                // Logged with an empty message; the bare throw keeps the original stack trace.
                s_log.Error(string.Empty, ex);
                throw;
            }
        }
    }
}
