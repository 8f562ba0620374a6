/*
 * Turns one stored pick list proposal into a new pick list document inside a single transaction
 * scope. It copies the header fields and converts each open proposal line into one or two pick
 * list lines. The pick list is then attached to a newly created wave or merged into a wave passed
 * by the caller, and the configured post-creation controller runs last. GeneratePickList drives
 * the flow and calls AddPickListProposalLineToPickList once per qualifying line; that helper
 * splits a serial-numbered line when only part of its pieces have linked serial numbers. The ref
 * argument productionPickToLocation carries state between successive calls that share one wave.
 */
namespace Fensanix.Sbo.Logex.Data.Generators.PickListGenerators
{
    using System;
    using System.Linq;
    using System.Transactions;

    using Data.BusinessObjects;
    using Data.Providers;
    using Foundation.Diagnostics;

    using Foundation.Data.Sbo;
    using Foundation.Data.Sbo.BusinessObjects;
    using Foundation.Data.Sbo.Providers;

    public class PickListProposalToPickListGenerator : SboProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static class Grouping
        {
            public const string General = "General";
        }

        public PickListProposalToPickListGenerator(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Creates a new wave and uses the default priority; its local productionPickToLocation is
        /// discarded after the call.
        /// </summary>
        public int? GeneratePickList(int pickListProposalEntry)
        {
            string productionPickToLocation = null;
            return GeneratePickList(pickListProposalEntry, null, null, ref productionPickToLocation);
        }

        /// <summary>
        /// Returns the new pick list's DocEntry, or null when no proposal line qualifies or the
        /// post-creation controller closes the pick list. A null wave creates a new one. Callers
        /// merging several proposals into one wave pass the same productionPickToLocation variable
        /// each time, because it holds the first production destination seen and later production
        /// pick lists are compared against it.
        /// </summary>
        public int? GeneratePickList(int pickListProposalEntry, TordeniaWave wave, int? priority, ref string productionPickToLocation)
        {
            int? retPickListKey = null;

            // All writes below happen inside this scope, and Complete is only reached at the end,
            // so an exception before that leaves the scope uncompleted.
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                var pickListProposalProvider = new TordeniaPickListProposalProvider(Connection);
                var pickListProvider = new TordeniaPickListProvider(Connection);
                var tordeniaWaveProvider = new TordeniaWaveProvider(Connection);
                var tordeniaPriorityProvider = new TordeniaPriorityProvider(Connection);

                using (var pickListProposal = pickListProposalProvider.GetBO(pickListProposalEntry, true))
                {
                    using (TordeniaPickList pickList = pickListProvider.GetNewBO())
                    {
                        pickList.CardCode = pickListProposal.CardCode;
                        pickList.CardName = pickListProposal.CardName;
                        // An explicit priority wins; otherwise the default priority's Sequence is
                        // used, e.g. null with a default Sequence of 5 gives Priority 5.
                        pickList.Priority = priority ?? tordeniaPriorityProvider.GetDefaultPriority().Sequence;
                        pickList.ShipToCode = pickListProposal.ShipToCode;
                        pickList.ShipToAddress = pickListProposal.ShipToAddress;

                        pickList.DestinationStorageLocationCode = pickListProposal.DestinationStorageLocation;
                        pickList.PickListProposalEntry = pickListProposal.DocEntry;
                        pickList.DueDate = pickListProposal.DueDate;
                        pickList.PickPackRemarks = pickListProposal.PickPackRemarks;
                        pickList.RouteKey = pickListProposal.RouteLineDocEntry;
                        pickList.IsCustomerCollect = pickListProposal.IsCustomerCollect;
                        pickList.PickListType = pickListProposal.PickListType;
                        // Empty strings are stored as null, so the pick list never holds an empty
                        // move-to location or warehouse.
                        pickList.MoveToLocationCode = string.IsNullOrEmpty(pickListProposal.MoveToLocationCode) ? null : pickListProposal.MoveToLocationCode;
                        pickList.MoveToWarehouse = string.IsNullOrEmpty(pickListProposal.MoveToWarehouse) ? null : pickListProposal.MoveToWarehouse;
                        pickList.PickObjType = pickListProposal.PickObjType;

                        foreach (TordeniaPickListProposalLine pickListProposalLine in pickListProposal.DocLines)
                        {
                            // A line is copied only if its Quantity is positive and its
                            // PickListQuantity is zero; anything else is skipped.
                            if (pickListProposalLine.Quantity > 0 && pickListProposalLine.PickListQuantity == 0)
                                AddPickListProposalLineToPickList(pickListProposalLine, pickList);
                        }

                        // With no qualifying line nothing is written: no wave is created or
                        // updated, no pick list is added, and null is returned, though the scope
                        // still completes.
                        if (pickList.Lines.Count > 0)
                        {
                            int? waveKey;

                            if (wave == null)
                            {
                                // A new wave takes the pick list's priority and due date and
                                // starts with SameDelivery true; its key is AddBO's return value
                                // converted to int.
                                wave = tordeniaWaveProvider.GetNewBO();
                                wave.Priority = pickList.Priority;
                                wave.SameDelivery = true;
                                wave.DueDate = pickList.DueDate;
                                wave.Description = tordeniaWaveProvider.GetDescriptionFromPickList(pickList);
                                waveKey = Convert.ToInt32(tordeniaWaveProvider.AddBO(wave));
                            }
                            else
                            {
                                // Once SameDelivery is false this block is skipped on later calls,
                                // so the flag is never set back to true here.
                                if (wave.SameDelivery)
                                {
                                    // While the wave's DueDate is still DateTime.MaxValue, this
                                    // pick list supplies the description and, for a production
                                    // pick list with no destination recorded yet, its destination;
                                    // the due-date step below then lowers DueDate to this pick
                                    // list's.
                                    if (wave.DueDate == DateTime.MaxValue)
                                    {
                                        wave.Description = tordeniaWaveProvider.GetDescriptionFromPickList(pickList);
                                        if (pickList.PickObjType == TordeniaPickObjectType.Production && string.IsNullOrEmpty(productionPickToLocation))
                                        {
                                            productionPickToLocation = pickList.DestinationStorageLocationCode;
                                        }
                                    }
                                    else if (pickList.PickObjType == TordeniaPickObjectType.Production)
                                    {
                                        // A production wave stays same-delivery only while every
                                        // destination matches the first recorded one, e.g.
                                        // destination A followed by B clears the description and
                                        // sets SameDelivery false.
                                        if (string.IsNullOrEmpty(productionPickToLocation))
                                        {
                                            productionPickToLocation = pickList.DestinationStorageLocationCode;
                                        }
                                        else if (productionPickToLocation != pickList.DestinationStorageLocationCode)
                                        {
                                            wave.Description = null;
                                            wave.SameDelivery = false;
                                        }
                                    }
                                    else if (wave.Description != tordeniaWaveProvider.GetDescriptionFromPickList(pickList))
                                    {
                                        // Other pick lists are compared by their derived
                                        // description, and a mismatch ends same-delivery grouping
                                        // in the same way.
                                        wave.Description = null;
                                        wave.SameDelivery = false;
                                    }
                                }

                                // The wave keeps the earliest due date and the smallest priority
                                // value, e.g. a wave due the 10th plus a pick list due the 8th
                                // leaves the wave due the 8th.
                                if (wave.DueDate > pickList.DueDate)
                                {
                                    wave.DueDate = pickList.DueDate;
                                }

                                if (wave.Priority > pickList.Priority)
                                {
                                    wave.Priority = pickList.Priority;
                                }

                                // The wave is saved before the pick list is added, and its
                                // existing InternalKey becomes the pick list's WaveKey.
                                tordeniaWaveProvider.UpdateBO(wave, false, false);

                                waveKey = wave.InternalKey;
                            }

                            pickList.WaveKey = waveKey;

                            pickListProvider.AddBO(pickList);

                            retPickListKey = pickList.DocEntry;
                        }
                    }

                    if (retPickListKey != null)
                    {
                        // call controller AFTER creation of the pick list document
                        PickListController.IPickListController controller = pickListProvider.GetPickListController();
                        DataObjects.PickListControllerParameters controllerParameters = pickListProvider.GetPickListControllerParameters();
                        // Post-processing needs both a controller and its parameters; if either is
                        // null, the new key is returned unchanged.
                        if (controller != null && controllerParameters != null)
                        {
                            controller.ProcessAfterCreation(controllerParameters, retPickListKey.Value);

                            // check if pick list was closed by postprocess
                            if (pickListProvider.IsPickListClosed(retPickListKey.Value))
                            {
                                // A pick list closed by the controller stays written and the scope
                                // still completes, but the caller receives null.
                                retPickListKey = null;
                            }
                        }
                    }
                }

                // SCOPE --------
                transactionScope.Complete();
                // --------------
            }
            return retPickListKey;
        }

        /// <summary>
        /// Adds a pick list line mirroring the proposal line, linked back through BaseEntry,
        /// BaseLine and the BaseType string that the serial-number lookup also uses. A second line
        /// is added for pieces without serial numbers. Lines come from GetNewAddedLine, and
        /// GeneratePickList later checks pickList.Lines.Count.
        /// </summary>
        private void AddPickListProposalLineToPickList(TordeniaPickListProposalLine pickListProposalLine, TordeniaPickList pickList)
        {
            TordeniaPickListProvider pickListProv = new TordeniaPickListProvider(Connection);
            TordeniaPickListLine newLine = pickListProv.GetNewAddedLine(pickList);

            newLine.BaseEntry = pickListProposalLine.DocEntry;
            newLine.BaseLine = pickListProposalLine.LineNum;
            newLine.BaseType = "TORDENIA_PLPH";
            newLine.ItemCode = pickListProposalLine.ItemCode;
            newLine.ItemDescription = pickListProposalLine.ItemDescription;
            newLine.Quantity = pickListProposalLine.Quantity;
            newLine.OriginalQuantity = newLine.Quantity; // just for the record
            newLine.QuantityUom2 = pickListProposalLine.QuantityUom2;
            newLine.Uom2 = pickListProposalLine.Uom2;
            newLine.ItemTransactionalInfoKey = pickListProposalLine.ItemTransactionalInfoKey;
            newLine.LogisticUnitIdentKey = pickListProposalLine.LogisticUnitIdentKey;
            newLine.QualityStatusCode = pickListProposalLine.QualityStatusCode;
            newLine.InventoryLockingLevel = pickListProposalLine.InventoryLockingLevel;
            newLine.Uom = pickListProposalLine.Uom;
            newLine.QuantityPerUom = pickListProposalLine.QuantityPerUom;
            newLine.ForceBatch = pickListProposalLine.ForceBatch;
            newLine.IsSampleOrder = pickListProposalLine.IsSampleOrder;
            newLine.MinimumQuantityUom2Required = pickListProposalLine.MinimumQuantityUom2Required;

            TordeniaItemAllConnectionsProvider itemProv = new TordeniaItemAllConnectionsProvider(Connection);
            DataObjects.TordeniaItemInfo item = itemProv.GetCachedItemInfo(pickListProposalLine.ItemCode);
            // Non-inventory items go straight to Ready; other lines keep the status
            // GetNewAddedLine gave them.
            if (!item.IsInventoryItem)
            {
                newLine.PickListLineStatus = TordeniaPickListStatus.Ready;
            }

            // Linked serial numbers are carried over; with none, or at least as many as the line's
            // pieces, the line keeps its full quantity.
            if (item.HasSerialNumber || item.HasSAPSerialNumber)
            {
                TordeniaSerialNumberLinkToDocumentProvider linkProv = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
                DataObjects.SerialNumberInfoList queue = linkProv
                    .GetSerialNumbersInfoLinkedToDocument("TORDENIA_PLPH", pickListProposalLine.DocEntry.Value, pickListProposalLine.LineNum);
                newLine.ListOfSerialNumbers = queue.FullList;
                if (newLine.ListOfSerialNumbers.Count > 0 && Convert.ToDouble(newLine.ListOfSerialNumbers.Count) < (newLine.Quantity * pickListProposalLine.QuantityPerUom))
                {
                    // part of SN has been entered, add rest of lign as NO-SN
                    double quantity = newLine.Quantity * pickListProposalLine.QuantityPerUom - Convert.ToDouble(newLine.ListOfSerialNumbers.Count);
                    // Shrinks this line to the serial-numbered pieces and moves the rest to a
                    // second line. For example, Quantity 5 with QuantityPerUom 2 is 10 pieces; 4
                    // serials leave 6 pieces, so this line becomes 5 - 6/2 = 2 (4 pieces) and the
                    // extra line gets 3.
                    newLine.Quantity = newLine.Quantity - quantity / pickListProposalLine.QuantityPerUom;
                    // QuantityUom2 is recomputed from the pieces left on each line, so both lines'
                    // secondary quantities match their own piece counts.
                    newLine.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces((newLine.Quantity * newLine.QuantityPerUom), item);
                    TordeniaPickListLine extraLine = pickListProv.GetNewAddedLine(pickList);
                    extraLine.BaseEntry = pickListProposalLine.DocEntry;
                    extraLine.BaseLine = pickListProposalLine.LineNum;
                    extraLine.BaseType = "TORDENIA_PLPH";
                    extraLine.ItemCode = pickListProposalLine.ItemCode;
                    extraLine.ItemDescription = pickListProposalLine.ItemDescription;
                    extraLine.Quantity = quantity / pickListProposalLine.QuantityPerUom;
                    extraLine.QuantityPerUom = pickListProposalLine.QuantityPerUom;
                    extraLine.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces((extraLine.Quantity * extraLine.QuantityPerUom), item);
                    extraLine.Uom2 = pickListProposalLine.Uom2;
                    extraLine.ItemTransactionalInfoKey = pickListProposalLine.ItemTransactionalInfoKey;
                    extraLine.LogisticUnitIdentKey = pickListProposalLine.LogisticUnitIdentKey;
                    extraLine.QualityStatusCode = pickListProposalLine.QualityStatusCode;
                    extraLine.InventoryLockingLevel = pickListProposalLine.InventoryLockingLevel;
                    extraLine.Uom = pickListProposalLine.Uom;
                    extraLine.ForceBatch = pickListProposalLine.ForceBatch;
                    extraLine.IsSampleOrder = pickListProposalLine.IsSampleOrder;
                    extraLine.MinimumQuantityUom2Required = pickListProposalLine.MinimumQuantityUom2Required;
                }
            }
        }
    }
}
