/*
 * Answers pack-status questions for pick lists and waves and sums picked colli for a logistic
 * unit, each by running a query and reading its rows. It also carries out two workflows that
 * change quantities, each inside a transaction scope. ForceCloseOfPickList builds a new pick list
 * proposal from the open lines found for a logistic unit and closes the original lines. It then
 * inserts a route line after the old one, adds the proposal and generates a wave for it,
 * optionally moves the unit and deletes an ad-hoc link.
 * AdjustPickListAndLockingQuantityForWasteOrUnpack closes or splits matching pick list lines to
 * release a quantity and calls ReduceLockedQuantityForPickList to shrink the matching inventory
 * locks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Database provider for retrieving and updating TordeniaPickList objects.
    /// </summary>
    public partial class TordeniaPickListProvider : TordeniaDocumentProvider<TordeniaPickList, TordeniaPickListLine>
    {
        #region Status methods

        /// <summary>
        /// Determines whether a pick list document is packed or not.
        /// </summary>
        /// <param name="docEntry">The doc entry.</param>
        /// <returns>
        /// 	<c>true</c> if the pick list is packed, otherwise <c>false</c>
        /// </returns>
        public bool IsPickListPacked(int docEntry)
        {
            // Starts as false, so a pick list that cannot be found (null status) is reported as
            // not packed.
            bool isPacked = false;

            TordeniaPickListStatus? tordeniaPickListStatus = GetPicklistStatusByDocEntry(docEntry);
            if (tordeniaPickListStatus != null)
            {
                // PartiallyDelivered is counted as packed as well as Packed. Any other status,
                // such as PartiallyPacked, gives false.
                if ((tordeniaPickListStatus == TordeniaPickListStatus.Packed) || (tordeniaPickListStatus == TordeniaPickListStatus.PartiallyDelivered))
                {
                    isPacked = true;
                }
            }
            return isPacked;
        }

        private TordeniaPickListStatus? GetPicklistStatusByDocEntry(int docEntry)
        {
            // Only the first row is read. An empty result (EoF) means no pick list has this entry,
            // and the method returns null.
            ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, SboCommands.GetPicklistStatusByDocEntry(docEntry, Connection.DbTool), Connection);

            string pickListStatus = rs.EoF ? null : rs.GetTypedValue<string>("PickListStatus");

            if (pickListStatus != null)
            {
                // The convertor maps the stored column code to the enum. The boxed result is cast,
                // so it must be a TordeniaPickListStatus.
                return (TordeniaPickListStatus)new TordeniaPickListStatusConvertor().ConvertColumnToBOProperty(pickListStatus);
            }

            return null;
        }

        public TordeniaPickObjectType? GetPickObjectTypeByDocEntry(int docEntry)
        {
            // Same single-row pattern as GetPicklistStatusByDocEntry, reading the PickObjType
            // column and returning null when no row exists.
            ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, SboCommands.GetPicklistPickObjectTypeByDocEntry(docEntry, Connection.DbTool), Connection);

            string pickListStatus = rs.EoF ? null : rs.GetTypedValue<string>("PickObjType");

            if (pickListStatus != null)
            {
                return (TordeniaPickObjectType)new TordeniaPickObjectTypeConvertor().ConvertColumnToBOProperty(pickListStatus);
            }

            return null;
        }

        /// <summary>
        /// Determines whether a Wave is packed or not.
        /// </summary>
        /// <param name="waveKey">Wave Key</param>
        /// <returns>
        /// 	<c>true</c> if the wave is packed, otherwise <c>false</c>
        /// </returns>
        public bool IsWavePacked(int waveKey)
        {
            bool isPacked;
            // The query selects the wave's pick lists that are not packed. The wave counts as
            // packed exactly when no such row comes back, which includes a wave with no pick lists
            // at all.
            var cmd = SboCommands.GetPickListsNotPackedForWave(waveKey, Connection.DbTool);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, cmd, Connection))
            {
                isPacked = rs.EoF;
            }
            return isPacked;
        }

        public bool AreAllPickListsForAllSSCCsPacked(int? waveKey, int? pickListDocEntry)
        {
            bool isPacked;
            // Either key may be null and is passed through as given, together with a fixed false
            // flag. As in IsWavePacked, an empty result means packed.
            string cmd = SboCommands.GetAllPickListsForAllSSCCs(waveKey, pickListDocEntry, false, Connection.DbTool);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, cmd, Connection))
            {
                isPacked = rs.EoF;
            }
            return isPacked;
        }
        #endregion

        /// <summary>
        /// Gets the total picked colli over the pick lists with this luid as packingreference (and pick list not closed or packed)
        /// </summary>
        /// <param name="luid">Single SSCC (logistic unit) used as packing reference in pick list</param>
        public double GetPickedColli(int? luid)
        {
            // With no matching rows the result stays 0.
            double pickedColli = 0;

            // Passes null as the first argument and the luid as the second, so only the logistic
            // unit narrows the rows.
            string cmd = SboCommands.GetQueryGetColliForPickList(null, luid, Connection.DbCultureInfo, Connection.DbTool);

            var providerInternal = new TordeniaCommandProviderInternal(Connection);
            using (ISboRecordset rs = providerInternal.RunQuery(cmd))
            {
                while (!rs.EoF)
                {
                    // Adds up Quantity over every row. For example, rows of 3 and 2.5 give 5.5.
                    pickedColli += rs.GetTypedValue<double>("Quantity");
                    rs.MoveNext();
                }
            }

            return pickedColli;
        }

        public void ForceCloseOfPickList(int pickListDocEntry, int luid)
        {            
            // All steps share this scope. If any step throws, Complete is never reached and the
            // scope is disposed without committing.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                var plpProvider = new TordeniaPickListProposalProvider(Connection);
                var providerInternal = new TordeniaCommandProviderInternal(Connection);
                var routeProvider = new TordeniaRouteProvider(Connection);
                var lockingLevelConvertor = new TordeniaInventoryLockingLevelConvertor();

                // When no pick list has this entry, nothing is changed but the scope still
                // completes.
                using (var pl = GetBO(pickListDocEntry))
                {
                    if (pl != null)
                    {
                        // Assigned inside the proposal's using block and read after it, once the
                        // proposal has been added.
                        int plpDocEntry;

                        // Open an empty PLP
                        using (var newPLP = plpProvider.GetNewBO())
                        {
                            // Header fields come from the proposal the pick list was created from.
                            // If that proposal is not found, the new one keeps its default values.
                            var oldPLP = plpProvider.GetBO((int) pl.PickListProposalEntry);
                            try
                            {
                                if (oldPLP != null)
                                {
                                    newPLP.CardCode = oldPLP.CardCode;
                                    newPLP.CardName = oldPLP.CardName;
                                    newPLP.DestinationStorageLocation = oldPLP.DestinationStorageLocation;
                                    newPLP.DueDate = oldPLP.DueDate;
                                    newPLP.PickPackRemarks = oldPLP.PickPackRemarks;
                                    newPLP.Remarks = oldPLP.Remarks;
                                    newPLP.ShipToAddress = oldPLP.ShipToAddress;
                                    newPLP.ShipToCode = oldPLP.ShipToCode;
                                    newPLP.RouteLineDocEntry = oldPLP.RouteLineDocEntry;
                                    newPLP.RouteLineLineNum = oldPLP.RouteLineLineNum;
                                    newPLP.PickListType = oldPLP.PickListType;
                                }
                            }
                            finally
                            {
                                // Disposed in finally, so the old proposal is released even if
                                // copying a field throws.
                                oldPLP?.Dispose();
                            }

                            // Copy all open lines for the passed pick list to the new PLP
                            string queryResults = SboCommands.GetQueryGetPickListAndProposalFromLUID(luid, Connection.DbCultureInfo, Connection.DbTool);
                            // The luid's open lines can belong to several pick lists, so line
                            // numbers are grouped per pick list for closing afterwards.
                            var lineNumPerPickList = new TordeniaDictionary<int, Collection<int>>();
                            using (var items = providerInternal.RunQuery(queryResults))
                            {
                                while (!items.EoF)
                                {
                                    // Each query row becomes one new line on the new proposal,
                                    // copying its base document link, item, quantities and units.
                                    TordeniaPickListProposalLine line = plpProvider.GetNewAddedLine(newPLP);
                                    line.BaseEntry = items.GetTypedValue<int?>("BaseEntry");
                                    line.BaseLine = items.GetTypedValue<int?>("BaseLine");
                                    line.BaseType = items.GetTypedValue<string>("BaseType");
                                    string columnValue = items.GetTypedValue<string>("InvLockLevel");
                                    line.InventoryLockingLevel = (TordeniaInventoryLockingLevel)lockingLevelConvertor.ConvertColumnToBOProperty(columnValue);
                                    line.ItemCode = items.GetTypedValue<string>("ItemCode");
                                    line.ItemDescription = items.GetTypedValue<string>("Dscription");
                                    line.LogisticUnitIdentKey = null; // (Start with a non-packed PLP)
                                    // Nothing has been picked on the new proposal yet.
                                    line.PickListQuantity = 0;
                                    line.QualityStatusCode = items.GetTypedValue<string>("QualityStatusCode");
                                    line.ItemTransactionalInfoKey = items.GetTypedValue<int?>("ItemTransactionalInfoKey");
                                    line.Quantity = items.GetTypedValue<double>("Quantity");
                                    line.QuantityPerUom = items.GetTypedValue<double>("QuantityPerUom");
                                    line.QuantityUom2 = items.GetTypedValue<double?>("QuantityUom2");
                                    line.Uom = items.GetTypedValue<string>("Uom");
                                    line.Uom2 = items.GetTypedValue<string>("Uom2");

                                    // Only the value "Y" becomes true; any other value, including
                                    // null, becomes false.
                                    line.ForceBatch = items.GetTypedValue<string>("ForceBatch") == "Y";
                                    line.IsSampleOrder = items.GetTypedValue<string>("IsSampleOrder") == "Y";
                                    line.MinimumQuantityUom2Required = items.GetTypedValue<string>("MinimumQuantityUom2Required") == "Y";

                                    // The first row of a pick list creates its collection and
                                    // later rows append to it. For example, rows (10,0), (10,1)
                                    // and (12,0) give {10:[0,1], 12:[0]}.
                                    if (!lineNumPerPickList.ContainsKey(items.GetTypedValue<int>("PickListDocEntry")))
                                    {
                                        lineNumPerPickList.Add(items.GetTypedValue<int>("PickListDocEntry"), new Collection<int>());
                                    }
                                    lineNumPerPickList[items.GetTypedValue<int>("PickListDocEntry")].Add(items.GetTypedValue<int>("PickListLineNum"));
                                    items.MoveNext();
                                }
                            }

                            // First close the lines for all the pick lists
                            foreach (int plPDocEntry in lineNumPerPickList.Keys)
                            {
                                // The original lines are closed before the new proposal is added,
                                // all within the same transaction.
                                ForceCloseLine(plPDocEntry, lineNumPerPickList[plPDocEntry]);
                            }

                            // Close routeline
                            if (newPLP.RouteLineDocEntry != null)
                            {
                                using (TordeniaRoute route = routeProvider.GetBO(newPLP.RouteLineDocEntry.Value))
                                {
                                    if (route != null)
                                    {
                                        // A new line is appended to the route and then placed
                                        // directly after the route line the old proposal pointed
                                        // to.
                                        TordeniaRouteLine newRouteLine = routeProvider.GetNewAddedRouteLine(route);

                                        foreach (TordeniaRouteLine l in route.Lines)
                                        {
                                            if (l.LineNum == newPLP.RouteLineLineNum)
                                            {
                                                // For example, if the old line has sequence 4, the
                                                // new line gets 5. The loop stops at the first line
                                                // whose LineNum matches.
                                                newRouteLine.Sequence = l.Sequence + 1;
                                                break;
                                            }
                                        }

                                        // Shifts up by one every line at or after the new
                                        // sequence, to free that slot. For example, sequences
                                        // 3,4,5,6 with the new line at 5 become 3,4,6,7. Lines
                                        // with a null LineNum are not shifted. The new line's
                                        // number is only read after UpdateBO, so it is left at its
                                        // computed sequence.
                                        foreach (TordeniaRouteLine l in route.Lines)
                                        {
                                            if (l.Sequence >= newRouteLine.Sequence)
                                            {
                                                if (l.LineNum != null)
                                                {
                                                    l.Sequence++;
                                                }
                                            }
                                        }
                                        // The route has to be saved before the new line's LineNum
                                        // can be copied onto the proposal.
                                        routeProvider.UpdateBO(route, false, false);
                                        // Points the new proposal at the route line inserted for
                                        // it.
                                        newPLP.RouteLineLineNum = newRouteLine.LineNum;
                                    }
                                }
                            }

                            // Now add the new PickList Proposal (with only not closed/packed/... items)
                            plpDocEntry = Convert.ToInt32(plpProvider.AddBO(newPLP));
                        }

                        // Generate new pick list wave for new PLP...
                        GeneratePickListWave(new Collection<int> { plpDocEntry }, true);

                        // Adjust inventory location on packing Handling Unit (if one defined for the company)
                        var tordeniaOseCompanyProvider = new TordeniaOseCompanyProvider(Connection);
                        TordeniaOseCompanyInfo poseci = tordeniaOseCompanyProvider.GetCompanyInfo();
                        // The logistic unit is moved only when the company info has
                        // LocationCodeWrongCountColli filled in; an empty or null code skips the
                        // move.
                        if (!String.IsNullOrEmpty(poseci.LocationCodeWrongCountColli))
                        {
                            var moveProvider = new TordeniaMoveProvider(Connection);
                            Collection<int> collectionLUIDs = new Collection<int> { luid };
                            // Moves the single logistic unit to the configured location; null is
                            // passed as the third argument.
                            moveProvider.MakeAdHocMoveForLUIDs(collectionLUIDs, poseci.LocationCodeWrongCountColli, null);
                        }

                        // Delete  pick list link in case the picklist was from an ad-hoc orderpick
                        var prov = new TordeniaLinkPickListLastMoveProvider(Connection);
                        // Looks up the link by the original pick list's doc entry and deletes it
                        // only if one exists.
                        using (var tordeniaLinkPickListLastMove = prov.GetBODocumentByPickList(pickListDocEntry))
                        {
                            if (tordeniaLinkPickListLastMove != null)
                            {
                                prov.DeleteBO(tordeniaLinkPickListLastMove);
                            }
                        }
                    }
                }                
                // Commits everything above; it is reached only if no step threw.
                scope.Complete();
            }
        }

        //gets main data of picklists created for route line 
        public ISboRecordset GetPickListsOfRouteLine(int routeDocEntry, int? routeLineNum)
        {
            // Whether a route line number was given decides whether the query builder includes a
            // line filter.
            string commandText = SboCommands.GetQueryGetPickListsForRoute(routeDocEntry, routeLineNum.HasValue, Connection.DbCultureInfo);
            // When a line number exists, it is bound as parameter @1; otherwise no parameters are
            // passed. The caller receives the open recordset and is responsible for disposing it.
            return SboRecordsetHelper.RunQuery(s_log, commandText, Connection, routeLineNum.HasValue ? new List<KeyValuePair<string, object>> { new KeyValuePair<string, object>("@1", routeLineNum.Value) } : null);
        }

        #region Private methods

        /// <summary>
        /// Reduces locks greedily. It takes the ItemDetail-level locks for the product identity in
        /// packingInfo and lowers only those based on this exact pick list line, until the quantity
        /// is used up. For example, reducing 7 against locks of 5 and 4 deletes the first and
        /// updates the second to 2.
        /// </summary>
        private void ReduceLockedQuantityForPickList(PackingItemInfo packingInfo, double quantity)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                var lockingProvider = new TordeniaInventoryLockingDetailProvider(Connection);
                var itemConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);
                var itemInfo = itemConnectionsProvider.GetCachedItemInfo(packingInfo.ItemCode);

                var lockedItems = lockingProvider.GetInventoryLockingDetailsByProduct(packingInfo.ItemCode, packingInfo.ItemTransactionalInfoKey, packingInfo.LogisticUnitIdentKey, packingInfo.QualityStatusCode, packingInfo.LocationCode, TordeniaInventoryLockingLevel.ItemDetail, null, true);
                double leftToReduceQuantity = quantity;

                foreach (TordeniaInventoryLockingDetail invLockingItem in lockedItems)
                {
                    // A lock counts only if its base is a TORDENIA_PLHE document with the same doc
                    // entry and line as packingInfo. Other locks on the same stock are left
                    // untouched.
                    if (SboHelper.IsSameObjectType("TORDENIA_PLHE", invLockingItem.BaseType) && invLockingItem.BaseEntry == packingInfo.PickListDocEntry && invLockingItem.BaseLine == packingInfo.PickListLineID)
                    {
                        // Takes no more than the lock holds, so a lock never goes below zero
                        // through this step.
                        double quantityUsed = Math.Min(leftToReduceQuantity, invLockingItem.Quantity);
                        leftToReduceQuantity -= quantityUsed;

                        invLockingItem.Quantity -= quantityUsed;
                        // Recalculates the second-unit quantity from the remaining pieces rather
                        // than subtracting the second-unit quantity.
                        invLockingItem.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(invLockingItem.Quantity, itemInfo);

                        // A lock that is used up is deleted instead of being kept at zero.
                        if (invLockingItem.Quantity <= 0)
                        {
                            lockingProvider.DeleteBO(invLockingItem);
                        }
                        else
                        {
                            lockingProvider.UpdateBO(invLockingItem);
                        }
                        if (leftToReduceQuantity <= 0)
                        {
                            break;
                        }
                    }
                }
                // A shortfall is only logged, and the scope still completes with whatever was
                // reduced.
                if (leftToReduceQuantity > 0)
                {
                    s_log.ErrorFormat("Tried to reduce the locked quantity for itemcode '{0}', itemtransactionalinfokey '{1}', luid '{2}', qualitystatuscode '{3}', locationcode '{4}', but there where '{5}' number of items left that could not be reduced.", packingInfo.ItemCode, packingInfo.ItemTransactionalInfoKey, packingInfo.LogisticUnitIdentKey, packingInfo.QualityStatusCode, packingInfo.LocationCode, leftToReduceQuantity);
                }

                scope.Complete();
            }
        }

        private void AdjustPickListAndLockingQuantityForWasteOrUnpack(PackingItemInfo packInfo, TordeniaDictionary<string, TordeniaItemInfo> itemInfos)
        {
            // Decimal places for quantity rounding come from the supplied item info, or 6 when the
            // item is not in the dictionary.
            int bigDecimals = itemInfos.ContainsKey(packInfo.ItemCode) ? itemInfos[packInfo.ItemCode].UomDecimals : 6;

            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaItemInfo itemInfo;

                // Falls back to the cached item lookup when the item is not in the dictionary. In
                // that case bigDecimals has already been fixed at 6.
                if (itemInfos.ContainsKey(packInfo.ItemCode))
                {
                    itemInfo = itemInfos[packInfo.ItemCode];
                }
                else
                {
                    var itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);
                    itemInfo = itemAllConnectionsProvider.GetCachedItemInfo(packInfo.ItemCode);
                }

                using (TordeniaPickList pl = GetBO(packInfo.PickListDocEntry))
                {
                    // Finds candidate line numbers on this pick list that match the item, batch,
                    // best-before date, location, quality status and logistic unit.
                    string cmd = SboCommands.GetQueryGetPickListLineNumForPicking(packInfo.PickListDocEntry, packInfo.ItemCode, packInfo.BatchNumber, packInfo.BestBeforeDate, packInfo.LocationCode, packInfo.QualityStatusCode, packInfo.LogisticUnitIdentKey, Connection.DbCultureInfo, Connection.DbTool);
                    double leftToReduceQuantity = packInfo.Quantity;
                    double? uom2Quantity = packInfo.QuantityUom2;

                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, cmd, Connection))
                    {
                        while (!rs.EoF)
                        {
                            int? lineNum = rs.GetTypedValue<int?>("PickListLineNum");
                            if (lineNum != null)
                            {
                                // Written back into packInfo so that
                                // ReduceLockedQuantityForPickList matches locks against the
                                // current line.
                                packInfo.PickListLineID = lineNum.Value;

                                TordeniaPickListLine l = GetDocLineOfBO(packInfo.PickListDocEntry, packInfo.PickListLineID.Value, true);
                                TordeniaPickListStatus newStatus = l.PickListLineStatus;

                                // Releases no more than what is picked but not yet packed on this
                                // line. For example, with 10 left, 8 picked and 3 packed, 5 is
                                // released.
                                double pickLineQuantity = FormattingHelper.RoundSAPDecimal(Math.Min(leftToReduceQuantity, l.QuantityPicked - l.QuantityPacked), bigDecimals);
                                double? pickLineUom2Quantity = null;
                                // A second-unit portion is computed only when the line has picked
                                // and packed second-unit values and a second-unit quantity
                                // remains. Otherwise it stays null.
                                if (l.QuantityPickedUom2 != null)
                                {
                                    if (l.QuantityPackedUom2 != null && uom2Quantity != null)
                                    {
                                        pickLineUom2Quantity = FormattingHelper.RoundSAPDecimal(Math.Min(uom2Quantity.Value, l.QuantityPickedUom2.Value - l.QuantityPackedUom2.Value), itemInfo.Uom2Decimals);
                                    }
                                }
                                if (pickLineQuantity > 0)
                                {
                                    // If the released portion equals the whole line quantity, the
                                    // line is simply closed. Otherwise the line is split.
                                    if (FormattingHelper.RoundSAPDecimal(l.Quantity, bigDecimals) == pickLineQuantity)
                                    {
                                        CloseLine(l);

                                        UpdateLineOfBO(l);
                                        UpdatePickListStatus(l.DocEntry.Value);
                                    }
                                    else
                                    {
                                        // The released portion goes onto a new line created as
                                        // Closed, with the same logistic unit, location, sequence
                                        // and unit as the original.
                                        TordeniaPickListLine newLine = AddPickListLineBasedOnExisting(pl, l, l.LogisticUnitIdentKey, l.StorageLocationCode, pickLineQuantity, l.Sequence, TordeniaPickListStatus.Closed, l.Uom, l.QuantityPerUom, itemInfo, pickLineUom2Quantity);
                                        if (newLine != null)
                                        {
                                            newLine.QuantityPicked = pickLineQuantity;
                                            newLine.QuantityPickedUom2 = pickLineUom2Quantity;
                                            CloseLine(newLine);
                                            UpdateLineOfBO(newLine);
                                        }

                                        // Locks are reduced only in the split branch, using the
                                        // line id set in packInfo above.
                                        ReduceLockedQuantityForPickList(packInfo, pickLineQuantity);

                                        // The original line keeps the rest. For example, quantity
                                        // 12 with 5 released becomes 7; picked, open and original
                                        // quantities drop by the same amount.
                                        l.Quantity = FormattingHelper.RoundSAPDecimal(l.Quantity - pickLineQuantity, bigDecimals);
                                        l.QuantityPicked = FormattingHelper.RoundSAPDecimal(l.QuantityPicked - pickLineQuantity, bigDecimals);
                                        l.OpenQuantity = FormattingHelper.RoundSAPDecimal(l.OpenQuantity - pickLineQuantity, bigDecimals);
                                        l.OriginalQuantity = FormattingHelper.RoundSAPDecimal(l.OriginalQuantity - pickLineQuantity, bigDecimals);
                                        // For catch weight items this requires the second-unit
                                        // portion and the line's second-unit values to be
                                        // non-null, since .Value is read.
                                        if (itemInfo.IsCatchWeightItem)
                                        {
                                            l.QuantityUom2 = FormattingHelper.RoundSAPDecimal(l.QuantityUom2.Value - pickLineUom2Quantity.Value, itemInfo.Uom2Decimals);
                                            l.QuantityPickedUom2 = FormattingHelper.RoundSAPDecimal(l.QuantityPickedUom2.Value - pickLineUom2Quantity.Value, itemInfo.Uom2Decimals);
                                            l.OpenQuantityUom2 = FormattingHelper.RoundSAPDecimal(l.OpenQuantityUom2.Value - pickLineUom2Quantity.Value, itemInfo.Uom2Decimals);
                                        }
                                        // The remaining line takes the location, transactional
                                        // info, quality status and logistic unit from packInfo.
                                        l.StorageLocationCode = packInfo.LocationCode;
                                        l.ItemTransactionalInfoKey = packInfo.ItemTransactionalInfoKey;
                                        l.QualityStatusCode = packInfo.QualityStatusCode;
                                        l.LogisticUnitIdentKey = packInfo.LogisticUnitIdentKey;

                                        // Status is decided in order: quantity 0 gives Closed;
                                        // otherwise open equal to packed gives Packed; otherwise
                                        // anything packed gives PartiallyPacked. If none apply,
                                        // the current status is kept.
                                        if (l.Quantity == 0)
                                        {
                                            newStatus = TordeniaPickListStatus.Closed;
                                        }
                                        else if (l.OpenQuantity == l.QuantityPacked)
                                        {
                                            newStatus = TordeniaPickListStatus.Packed;
                                        }
                                        else if (l.QuantityPacked > 0)
                                        {
                                            newStatus = TordeniaPickListStatus.PartiallyPacked;
                                        }

                                        // The pick list header status is recomputed only when the
                                        // line status actually changed.
                                        bool linesStatusUpdated = newStatus != l.PickListLineStatus;
                                        if (linesStatusUpdated)
                                        {
                                            l.PickListLineStatus = newStatus;
                                        }
                                        UpdateLineOfBO(l);
                                        if (linesStatusUpdated)
                                        {
                                            UpdatePickListStatus(l.DocEntry.Value);
                                        }
                                    }
                                    // Rounded after each subtraction, so that the exact comparison
                                    // with zero below can succeed.
                                    leftToReduceQuantity = FormattingHelper.RoundSAPDecimal(leftToReduceQuantity - pickLineQuantity, bigDecimals);
                                    if (itemInfo.IsCatchWeightItem)
                                    {
                                        uom2Quantity = FormattingHelper.RoundSAPDecimal(uom2Quantity.Value - pickLineUom2Quantity.Value, itemInfo.Uom2Decimals);
                                    }
                                }
                            }
                            // Stops reading candidate lines once the quantity has been fully
                            // released.
                            if (leftToReduceQuantity == 0)
                            {
                                break;
                            }
                            rs.MoveNext();
                        }
                    }
                    // Any quantity still left after all candidate lines makes the method throw.
                    // Complete is then skipped and nothing in this scope is committed.
                    if (leftToReduceQuantity > 0)
                    {
                        throw new FensanixException(FensanixErrors.QuantityToReleaseForPickListNotComplete(s_log, leftToReduceQuantity, packInfo.PickListDocEntry, packInfo.ItemCode));
                    }
                }
                scope.Complete();
            }
        }

        #endregion
    }
}
