/*
 * Builds replenishment move orders that refill storage locations from other stock in the same
 * warehouse. CreateReplenishOrders reads its parameters, opens one transaction scope, optionally
 * loads locked logistic unit ids, closes old replenishment orders, and collects the quality
 * statuses allowed for replenishment. For each returned warehouse it then computes a quantity per
 * location, optionally raised by pick-list demand, and calls MakeReplenishOrder. That method
 * extends an unpicked order or starts a new one, fills lines from ranked inventory, and returns a
 * running tally of claimed stock. The caller passes this tally into every later call, so the same
 * stock is not handed to two locations. Nothing commits unless scope.Complete is reached.
 */
namespace Fensanix.Sbo.Logex.Data.Generators.ReplenishmentGenerators
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reflection;
    using System.Transactions;

    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.Providers;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.Diagnostics;
    using Fensanix.Sbo.Logex.Data.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.Providers;
    using Fensanix.Sbo.Logex.Data.ViewObjects;

    /// <summary>
    /// Needs a connection before CreateReplenishOrders runs, because every provider and query it
    /// builds uses Connection.
    /// </summary>
    public class DefaultReplenishmentGenerator : SboProvider, IReplenishmentGenerator
    {
        public DefaultReplenishmentGenerator()
        {
        }

        public DefaultReplenishmentGenerator(SboConnection conn)
        {
            Connection = conn;
        }

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Each parameter id is the extension code plus a short key; the part after the dot matches
        /// the keys read in CreateReplenishOrders.
        /// </summary>
        public static class IDs
        {
            public const string ExtCode = "DEREPGEN";

            public const string ExtParamCloseExistingFirst = ExtCode + ".RG-CEF";

            public const string ExtParamGroupSkipStockWhenLUIDBlocked = ExtCode + ".RG-SLB";

            public const string ExtParamTakeInAccountPickLists = ExtCode + ".RG-TPL";

            public const string ExtParamPickListDueDateRangeInDays = ExtCode + ".RG-PLDR";

            public const string ExtParamStockOrderBy = ExtCode + ".RG-SOB";

            public const string ExtParamRemoveSsccOnExecution = ExtCode + ".RG-RSOE";

            public const string ExtParamSelectZone = ExtCode + ".RG-SZ";

            public const string ExtParamOrdersViewName = ExtCode + ".RG-VN";

            public const string ExtParamOrdersOrdersViewOrderBy = ExtCode + ".RG-OB";
        }
        public static class Grouping
        {
            public const string General = "General";
        }

        /// <summary>
        /// locationCodes is passed both to the closing of open orders and to the query of locations
        /// to replenish. When a parameter is absent the defaults apply: no closing, no lock filter,
        /// pick lists ignored, a due-date range of 5, and "FEFO" ordering.
        /// </summary>
        public void CreateReplenishOrders(TordeniaDictionary<string, TordeniaParameterValue> parameters, List<string> locationCodes)
        {
            var closeExistingFirst = TordeniaParameterValueProvider.GetParameterValue(parameters, "RG-CEF", false);
            var skipStockLockedOnGroups = TordeniaParameterValueProvider.GetParameterValue(parameters, "RG-SLB", false);
            var takeInAccountPickLists = TordeniaParameterValueProvider.GetParameterValue(parameters, "RG-TPL", false);
            var pickListDueDateRange = TordeniaParameterValueProvider.GetParameterValue(parameters, "RG-PLDR", 5);
            var orderSequence = TordeniaParameterValueProvider.GetParameterValue(parameters, "RG-SOB", "FEFO");

            // Every write below runs inside this scope, and the connection is enlisted in its
            // ambient transaction before any query. If the method leaves the using block without
            // Complete, for instance through the early return or an exception that escapes, the
            // scope ends uncommitted.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                // This stays null when locked units are not skipped; MakeReplenishOrder treats a
                // null list as "no lock filter".
                Collection<int> collectionLUIDlocked = null;
                // Shared across all warehouses and locations in this run, keyed by the stock key
                // built in MakeReplenishOrder, so stock already claimed for one location is
                // subtracted for the next one.
                var listOfUsedStock = new TordeniaDictionary<string, double>();

                //get locked LUIDs
                if (skipStockLockedOnGroups)
                {
                    collectionLUIDlocked = new Collection<int>();
                    var sql = SboCommands.GetQueryGetAllLockedLUID();

                    using (var locksRecordset = SboRecordsetHelper.RunQuery(s_log, sql, Connection))
                    {
                        while (!locksRecordset.EoF)
                        {
                            collectionLUIDlocked.Add(locksRecordset.GetTypedValue<int>("LogUnitIdentKey"));
                            locksRecordset.MoveNext();
                        }
                    }
                }

                //clean already existsing documents
                #region documents
                {
                    // When the flag is set, open replenishment orders for the given locations are
                    // closed. Void replenishment orders are cleaned on every run, whatever the
                    // flag says.
                    var moProvider = new TordeniaMoveOrderProvider(Connection);
                    if (closeExistingFirst)
                    {
                        moProvider.CloseAllOpenReplenismentOrders(locationCodes);
                    }
                    //just clean possibly remaining stock from voided replenishment orders
                    moProvider.CloseVoidReplenismentOrders();
                }
                #endregion clean already existsing documents
                
                //get parameters
                #region parameters
                //get quality statuses with allow replenish = 1
                var qsProvider = new TordeniaQualityStatusProvider(Connection);
                var qualityStatusCodes = new Collection<string>();
                using (var getAllQualityStatusesView = qsProvider.GetQualityStatusesAllowedForReplenish())
                {
                    while (!getAllQualityStatusesView.EoF)
                    {
                        qualityStatusCodes.Add(getAllQualityStatusesView.Code);
                        getAllQualityStatusesView.MoveNext();
                    }
                }
                // With no allowed status no inventory could qualify, so the method returns before
                // any order is made and never calls scope.Complete.
                if (qualityStatusCodes.Count == 0)
                {
                    s_log.WarnFormat("There are no quality statuses that are allowed for replenishment. So no replenishment is done.");
                    return;
                }

                //get replenishable warehouses loop
                var owProvider = new TordeniaOseWarehouseProvider(Connection);
                using (var getAllOseWarehousesView = owProvider.GetAllOseWarehousesNotCancelled(false, true))
                {
                    while (!getAllOseWarehousesView.EoF)
                    {
                        //use each warehouse separately for replenish calculations
                        var warehouseCode = getAllOseWarehousesView.Code;
                        // Recreated for each warehouse, so pick demand counted in one warehouse
                        // never raises quantities in another.
                        TordeniaDictionary<string, double> listOfUsedPickedQuantities = new TordeniaDictionary<string, double>();
                        //get picked item quantities (after due date) to add to replenishment (a bit simpler algorithm would take all picked quantities, not just the ones that are within a few days from now)
                        if (takeInAccountPickLists)
                        {
                            string sqlListPicks = SboCommands.GetAllPickListQuantitiesByItemNoLocation(pickListDueDateRange, Connection.DbCultureInfo, Connection.DbTool, warehouseCode);

                            using (var pickRecordSet = SboRecordsetHelper.RunQuery(s_log, sqlListPicks, Connection))
                            {
                                while (!pickRecordSet.EoF)
                                {
                                    var itemCode = pickRecordSet.GetTypedValue<string>("ItemCode");
                                    var qty = pickRecordSet.GetTypedValue<double>("Quantity");

                                    if (!listOfUsedPickedQuantities.ContainsKey(itemCode))
                                    {
                                        listOfUsedPickedQuantities.Add(itemCode, 0);
                                    }
                                    // Several pick rows for the same item are summed into one
                                    // remaining-demand figure per item.
                                    listOfUsedPickedQuantities[itemCode] += qty;
                                    pickRecordSet.MoveNext();
                                }
                            }//close recordset
                        }
                        //get locations that must be replenished
                        var sql = SboCommands.GetQueryGetLocationsToReplenish(locationCodes, Connection.DbTool, warehouseCode);
                        using (var locationToReplenish = SboRecordsetHelper.RunQuery<TordeniaLocationsToReplenishView>(s_log, sql, Connection))
                        {
                            while (!locationToReplenish.EoF)
                            {
                                try
                                {
                                    // Without pick lists the view's QtyToReplenish is used as it
                                    // stands.
                                    var calculatedQty = locationToReplenish.QtyToReplenish;
                                    if (takeInAccountPickLists)
                                    {
                                        //replenish by looking at all the picked quantities that may happen within x days from today (that were not already used for other location replenishments)
                                        //also look at the current state of location (replenish qty)
                                        calculatedQty = Math.Min(locationToReplenish.QtyToReplenishPickList, (locationToReplenish.MaxNumberOfItems - locationToReplenish.QtyOnRepOrder - locationToReplenish.QtyOnStorLoc));

                                        // Continuing the example with 50 of unassigned pick demand
                                        // for the item: makeUp = 60 - 25 = 35, and min(35, 50) =
                                        // 35. The quantity rises to 60, and 15 of demand is left
                                        // for later locations holding the same item.
                                        if (listOfUsedPickedQuantities.ContainsKey(locationToReplenish.ItemCode) && listOfUsedPickedQuantities[locationToReplenish.ItemCode] > 0 && calculatedQty < (locationToReplenish.MaxNumberOfItems - locationToReplenish.QtyOnRepOrder - locationToReplenish.QtyOnStorLoc))
                                        {
                                            //make up to max items
                                            var makeUp = locationToReplenish.MaxNumberOfItems - locationToReplenish.QtyOnRepOrder - locationToReplenish.QtyOnStorLoc - calculatedQty;
                                            //not more than what is expected to be picked
                                            makeUp = Math.Min(makeUp, listOfUsedPickedQuantities[locationToReplenish.ItemCode]);

                                            calculatedQty += makeUp;
                                            listOfUsedPickedQuantities[locationToReplenish.ItemCode] -= makeUp;
                                        }
                                    }
                                    // Zero still creates an order, because MakeReplenishOrder
                                    // rounds zero up to one replenish unit. A negative result,
                                    // such as a location already above its maximum, is skipped.
                                    if (calculatedQty >= 0)
                                    {
                                        // MakeReplenishOrder returns the same dictionary it
                                        // received, already updated with this location's claims.
                                        listOfUsedStock = MakeReplenishOrder(calculatedQty, locationToReplenish.ItemCode, locationToReplenish.StorLocCode, locationToReplenish.ReplenishQty, qualityStatusCodes, collectionLUIDlocked, listOfUsedStock, orderSequence, locationToReplenish.MaxNumberOfItems);
                                    }
                                }
                                catch (Exception exception)
                                {
                                    // A failure for one location is logged and the loop goes on
                                    // with the next location inside the same transaction.
                                    s_log.Error($"Could not create replenish move-order for {locationToReplenish.ItemCode} on {locationToReplenish.StorLocCode}", exception);
                                }
                                finally
                                {
                                    // Advancing in finally keeps the loop moving even after an
                                    // exception, so one bad row cannot make the loop repeat
                                    // forever.
                                    locationToReplenish.MoveNext();
                                }
                            }
                        }//close recordset
                        getAllOseWarehousesView.MoveNext();
                    }
                }
                #endregion parameters

                // Commits closings and every added or updated order in one go; the scope is only
                // completed once all warehouses are done.
                scope.Complete();
            }
        }
        /// <summary>
        /// quantity is the wanted amount and replenishQuantity the unit it is rounded up to; the
        /// result is capped at maxQuantity. Stock is drawn in the order set by orderBy. Exceptions
        /// are not caught here; they reach the caller's per-location handler after the order is
        /// disposed.
        /// </summary>
        private TordeniaDictionary<string, double> MakeReplenishOrder(double quantity, string itemCode, string destinationLocation, double replenishQuantity, Collection<string> qualityStatusCodes, Collection<int> listOfLockedLUID, TordeniaDictionary<string, double> listOfUsedStock, string orderBy, double maxQuantity)
        {
            var invProvider = new TordeniaInventoryProvider(Connection);
            var moProvider = new TordeniaMoveOrderProvider(Connection);
            var oseGeneralProvider = new TordeniaOseGeneralProvider(Connection);
            var priorityProvider = new TordeniaPriorityProvider(Connection);
            TordeniaMoveOrder order = null;

            // Values below 1, including zero and negatives, become 1. This keeps the division
            // below defined and the rounding step at least one unit.
            if (replenishQuantity < 1)
            {
                replenishQuantity = 1;
            }
            try
            {
                //get open replenishment orders for selected item and location
                using (var queryRepOrder = GetNotPickedReplenishOrders(itemCode, destinationLocation))
                {
                    int? cfl_replenishDocumentKey = null;
                    // Only rows with status "N" count, and if several match, the key from the last
                    // such row is used.
                    while (!queryRepOrder.EoF)
                    {
                        if (string.Equals(queryRepOrder.GetTypedValue<string>("MoveOrderStatus"), "N")) //Nothing moved, its not yet picked
                        {
                            cfl_replenishDocumentKey = queryRepOrder.GetTypedValue<int?>("DocEntry");
                        }
                        queryRepOrder.MoveNext();
                    }
                    
                    // Rounds up to whole replenish units. Example: quantity 23, unit 10 gives
                    // ceiling(2.3) = 3, so 30, then min(maxQuantity 100, 30) = 30.
                    var normalizedQuantity = Math.Min(maxQuantity, Math.Ceiling(quantity / replenishQuantity * 1.0) * replenishQuantity);
                    if(quantity == 0)
                    {
                        // A zero request becomes one unit: with unit 10, ceiling(0.1) * 10 = 10,
                        // still capped by maxQuantity.
                        normalizedQuantity = Math.Min(maxQuantity, Math.Ceiling(1 / replenishQuantity * 1.0) * replenishQuantity);
                    }

                    var warehouseOfElement = oseGeneralProvider.GetWarehouseOfElement(destinationLocation);

                    //if the replenishment order is not yet picked add to it else create a new order
                    bool isReplOrderSaved = false;
                    // Reusing an order means its existing lines are loaded and may be changed
                    // below. isReplOrderSaved then picks an update instead of an add when saving.
                    if (cfl_replenishDocumentKey != null)
                    {
                        order = moProvider.GetBO((int)cfl_replenishDocumentKey);
                        isReplOrderSaved = true;
                    }
                    else
                    { 
                        order = moProvider.GetNewBO();
                        // A new order is due now, takes the default priority's sequence, and uses
                        // the destination location's warehouse as both source and target
                        // warehouse.
                        order.DueDate = DateTime.Now;
                        order.MoveOrderStatus = TordeniaMoveOrderStatus.NothingMoved;
                        order.MoveOrderType = TordeniaMoveOrderType.Replenish;
                        order.Priority = priorityProvider.GetDefaultPriority().Sequence;
                        order.ToTordeniaWhsCode = warehouseOfElement;
                        order.FromTordeniaWhsCode = warehouseOfElement;
                    }

                    using (var availableInventory = invProvider.GetInventoryForFEFOForReplenishment(destinationLocation, warehouseOfElement, itemCode, qualityStatusCodes, orderBy))
                    {
                        while (!availableInventory.EoF)
                        {
                            //if skipStockLockedOnGroups is true and LUID is in locked LUIDs next document to replenish
                            if (availableInventory.LUID != null && listOfLockedLUID != null && listOfLockedLUID.Contains((int)availableInventory.LUID))
                            {
                                if (normalizedQuantity <= 0)
                                {
                                    break;
                                }
                                availableInventory.MoveNext();
                                continue;
                            }
                            
                            // Null transactional keys and null logistic units are written as fixed
                            // placeholders, so each stock slice still gets its own text key.
                            // Example: item, status, no ITRI, LUID 7, location give
                            // "item|status|NO_ITRI|7|location".
                            var uniquePair = string.Format("{0}|{1}|{2}|{3}|{4}", availableInventory.ItemCode, availableInventory.QualityStatusCode, availableInventory.ItemTransactionalKey?.ToString() ?? "NO_ITRI", availableInventory.LUID?.ToString() ?? "NO_LUID", availableInventory.StorLocCode);

                            var realQuantity = availableInventory.Quantity;
                            //check how much stock is already used
                            if (!listOfUsedStock.ContainsKey(uniquePair))
                            {
                                listOfUsedStock.Add(uniquePair, 0);
                            }

                            // Example: 40 on hand with 15 already claimed by earlier lines or
                            // locations leaves 25 usable.
                            realQuantity -= listOfUsedStock[uniquePair];

                            if (realQuantity > 0) //still some stock left to use
                            {
                                // An existing line is found only when its source slice matches
                                // exactly and nothing has been moved on it yet.
                                var moLine = GetMoveOrderLine(order, availableInventory.ItemTransactionalKey, availableInventory.LUID, availableInventory.QualityStatusCode, availableInventory.StorLocCode, itemCode);

                                if (moLine == null) //if line doesn't exists already add a new one
                                {
                                    moLine = moProvider.GetNewAddedLine(order);
                                    moLine.ItemTransactionalInfoKey = availableInventory.ItemTransactionalKey;
                                    moLine.DestinationStorageLocationCode = destinationLocation;
                                    moLine.ItemCode = availableInventory.ItemCode;
                                    moLine.ItemDescription = availableInventory.ItemName;
                                    moLine.QualityStatusCode = availableInventory.QualityStatusCode;
                                    //make full logistic unit move
                                    moLine.Quantity = Math.Min(normalizedQuantity, realQuantity); //min quantity between to be replenished quantity and available in storage location
                                    moLine.SourceLogisticUnitIdentKey = availableInventory.LUID;
                                    moLine.SourceStorageLocationCode = availableInventory.StorLocCode;
                                    moLine.Uom = availableInventory.Uom;
                                    moLine.QuantityPerUom = 1;

                                    if (availableInventory.LUID != null)
                                    {
                                        if (invProvider.IsFullMonoPallet((int)availableInventory.LUID, moLine.ItemCode, moLine.Quantity)) //if whole pallet is moved, choose to move SSCC
                                        {
                                            // The source logistic unit becomes the destination
                                            // unit only when IsFullMonoPallet returns true for the
                                            // line's quantity.
                                            moLine.DestinationLogisticUnitIdentKey = availableInventory.LUID;
                                        }
                                    }
                                    //take combination rules and sheduling in account
                                    normalizedQuantity -= moLine.Quantity;

                                    listOfUsedStock[uniquePair] += moLine.Quantity;
                                }
                                else
                                {
                                    // Example: a line of 30 but only 20 usable gives a surplus of
                                    // 10. The line shrinks to 20, the need grows by 10, and the
                                    // claim falls by 10.
                                    if (moLine.Quantity >= realQuantity) //more stock in move order than available
                                    {
                                        //reduce the quantity of the move order line to the available stock
                                        var surplusQty = moLine.Quantity - realQuantity;
                                        if (surplusQty != 0)
                                        {
                                            moProvider.ChangeQuantity(realQuantity, moLine);
                                            normalizedQuantity += surplusQty;
                                            listOfUsedStock[uniquePair] -= surplusQty;
                                        }
                                    }
                                    else
                                    {
                                        var orderedQty = moLine.Quantity;
                                        //try to use the available quantity
                                        moProvider.ChangeQuantity(Math.Min(realQuantity, (normalizedQuantity + orderedQty)), moLine);

                                        normalizedQuantity -= moLine.Quantity - orderedQty; //qty used in this refresh
                                        listOfUsedStock[uniquePair] += moLine.Quantity - orderedQty;
                                    }
                                    //now we have to check if we can make a full pallet move instead
                                    if (availableInventory.LUID != null && invProvider.IsFullMonoPallet((int)availableInventory.LUID, moLine.ItemCode, moLine.Quantity) == true) //if whole pallet is moved, choose to move SSCC
                                    {
                                        moLine.DestinationLogisticUnitIdentKey = availableInventory.LUID;
                                    }
                                    else
                                    {
                                        //set move line to regular
                                        moLine.DestinationLogisticUnitIdentKey = default(int?);
                                    }
                                }
                            }

                            if (normalizedQuantity <= 0)
                            {
                                break;
                            }
                            availableInventory.MoveNext();
                        }
                    }

                    // Runs backwards so RemoveAt never shifts a line that is still to be visited.
                    // Lines at zero or below, such as reused lines shrunk to nothing, are dropped.
                    for (var counter = order.Lines.Count - 1; counter >= 0; counter--)//delete unused lines 
                    {
                        if (order.Lines[counter].Quantity <= 0)
                        {
                            order.Lines.RemoveAt(counter);
                        }
                    }

                    // A new order that got no lines is never added; a reused order left without
                    // lines is not updated.
                    if (order.Lines.Count > 0)
                    {
                        if (isReplOrderSaved) 
                        {
                            moProvider.UpdateBO(order, false, false);
                        }
                        else
                        {
                            moProvider.AddBO(order);
                        }
                        
                    }

                    // Whatever need remains after all inventory is used is reported as the missing
                    // quantity.
                    if (normalizedQuantity > 0)
                    {
                        //produce warn log
                        s_log.WarnFormat("There is not enough stock available to replenish the location with code '{0}' for item with code '{1}'. There are '{2}' items missing.", destinationLocation, itemCode, normalizedQuantity);
                    }
                }
            }
            finally
            {
                // Disposes the loaded or new order even when an exception occurs, after the save
                // has finished.
                order?.Dispose();
            }

            //return the whole list of the used stock
            return listOfUsedStock;
        }
        /// <summary>
        /// find move order line by parameters
        /// </summary>
        private static TordeniaMoveOrderLine GetMoveOrderLine(TordeniaMoveOrder replenishOrder, int? itemTransactionalInfoKey, int? luid, string qualityStatusCode, string sourceStorLocCode, string itemCode)
        {
            TordeniaMoveOrderLine moveOrderLine = null;
            foreach (var line in replenishOrder.Lines)
            {
                if ((line.ItemTransactionalInfoKey == itemTransactionalInfoKey)
                 && (line.SourceLogisticUnitIdentKey == luid)
                 && (string.CompareOrdinal(line.QualityStatusCode, qualityStatusCode) == 0)
                 && (string.CompareOrdinal(line.SourceStorageLocationCode, sourceStorLocCode) == 0)
                 && (string.CompareOrdinal(line.ItemCode, itemCode) == 0)
                 && (line.MoveOrderLineStatus == TordeniaMoveOrderStatus.NothingMoved))
                {
                    moveOrderLine = line;
                    break;
                }
            }
            return moveOrderLine;
        }
        /// <summary>
        /// The caller owns the returned recordset and must dispose it, as MakeReplenishOrder does
        /// with its using block.
        /// </summary>
        private ISboRecordset GetNotPickedReplenishOrders(string itemCode, string destinationCode)
        {
            var sql = SboCommands.GetQueryGetNotPickedReplenishOrders(itemCode, destinationCode, Connection.DbCultureInfo);

            return SboRecordsetHelper.RunQuery(s_log, sql, Connection);
        }
    }
}
