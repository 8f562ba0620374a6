/*
 * Creates or extends replenishment move orders for items whose pick-location stock falls below a
 * coverage target, all inside one transaction scope. CreateReplenishOrders reads its switches from
 * the parameter dictionary, optionally gathers locked logistic unit keys, closes orders, collects
 * the quality statuses allowed for replenishment and maps open quantity per item, warehouse and
 * storage location. It then walks the items query and, for each item that needs stock, calls
 * MakeReplenishOrder once per destination location or MakeReplenishOrderNoDestLocation once per
 * warehouse. Both builders reuse a not-yet-moved order when they find one, take stock in the order
 * the inventory query returns it, and share one used-stock ledger so the same stock is not
 * allocated twice in a run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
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

namespace Fensanix.Sbo.Logex.Data.Generators.ReplenishmentGenerators
{
    /// <summary>
    /// Replenishment generator that works through the inherited Connection, so every query,
    /// provider and business object it creates runs on that connection and inside the transaction
    /// opened by CreateReplenishOrders.
    /// </summary>
    public class ItemBasedReplenishmentGenerator : SboProvider, IReplenishmentGenerator
    {
        #region Constructors
        /// <summary>
        /// Leaves Connection unset, so it must be assigned before CreateReplenishOrders runs,
        /// because that method enlists and queries through it.
        /// </summary>
        public ItemBasedReplenishmentGenerator()
        {
        }

        /// <summary>
        /// Stores the given connection in the inherited Connection property, which each provider
        /// created by the methods below is then built on.
        /// </summary>
        public ItemBasedReplenishmentGenerator(SboConnection conn)
        {
            Connection = conn;
        }
        #endregion

        #region Private fields
        /// <summary>
        /// One logger for the class, named after the declaring type; it receives warnings for
        /// missing stock, debug lines for skipped items and errors for items that failed.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        /// <summary>
        /// Runs one complete replenishment pass over the given location codes. The steps must stay
        /// in this order: the transaction is enlisted before any query, orders are closed before
        /// new ones are built, and the quality status list and location map must exist before the
        /// item loop uses them. Each item is handled in its own try block, so one failure is logged
        /// and the loop moves on to the next item inside the same transaction.
        /// </summary>
        public void CreateReplenishOrders(TordeniaDictionary<string, TordeniaParameterValue> parameters, List<string> locationCodes)
        {
            // Each switch is read from the parameter dictionary under its short key, and the last
            // argument is the value used when the key is absent; the IDs constants below hold the
            // same suffixes prefixed with the extension code.
            bool closeExistingFirst = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "RG-CEF", false);
            bool groupSkippingStocks = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "RG-SLB", false);
            bool takeInAccountPickLists = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "RG-TPL", false);
            // The stock order value is passed unchanged to the inventory query in both builders,
            // so it decides which stock is taken first.
            string stockOrderBy = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "RG-SOB", "FEFO");
            // Coverage is a number of days; it is later divided by 30 to turn the monthly sales
            // estimate into the quantity that must be on hand.
            int stockCoverage = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "RG-SCD", 15);
            bool noDestLocationForOrder = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "RG-NDFO", false);

            // A zero or negative coverage would make the target quantity zero or negative, so it
            // is raised to one day; for example, -5 becomes 1, and with sales of 60 a month the
            // target becomes 60 * 1 / 30 = 2.
            if (stockCoverage <= 0)
            {
                stockCoverage = 1;
            }

            // All order changes in this pass share one transaction scope; they are committed only
            // if Complete is reached at the end. The early return below disposes the scope without
            // Complete, so the ambient transaction is not committed in that case.
            using (TransactionScope tscope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The connection has to join the ambient transaction explicitly so that its
                // commands belong to the scope opened above.
                Connection.EnlistTransaction(Transaction.Current);

                // Stays null when the locked-unit option is off; both builders check for null
                // before calling Contains, so a null list means no stock is skipped for being
                // locked.
                Collection<int> listOfLockedLUIDs = null;
                // Ledger of quantity already allocated in this run, keyed by item, quality status,
                // transactional key, logistic unit and storage location. The same instance is
                // passed into every builder call and returned by it, so later items see what
                // earlier ones took.
                TordeniaDictionary<string, double> usedStocks = new TordeniaDictionary<string, double>();
                var moProvider = new TordeniaMoveOrderProvider(Connection);

                // When the option is on, every key returned by the locked-unit query is collected
                // once up front and the builders skip inventory rows on those logistic units.
                if (groupSkippingStocks)
                {
                    listOfLockedLUIDs = new Collection<int>();
                    string lockedLUIDsSQL = SboCommands.GetQueryGetAllLockedLUID();
                    using (var recordset = SboRecordsetHelper.RunQuery(s_log, lockedLUIDsSQL, Connection))
                    {
                        while (!recordset.EoF)
                        {
                            listOfLockedLUIDs.Add(recordset.GetTypedValue<int>("LogUnitIdentKey"));
                            recordset.MoveNext();
                        }
                    }
                }

                // Closing existing open orders for the given locations first makes the builders
                // start new orders instead of finding and extending older ones.
                if (closeExistingFirst)
                {
                    moProvider.CloseAllOpenReplenismentOrders(locationCodes);
                }

                // Runs on every pass that reaches this point, whatever the parameters say.
                moProvider.CloseVoidReplenismentOrders();

                // Only quality statuses returned here are passed to the inventory queries, so
                // stock in any other status is never picked.
                var qsProvider = new TordeniaQualityStatusProvider(Connection);
                Collection<string> qualityStatusCodes = new Collection<string>();
                using (var qualityStatuses = qsProvider.GetQualityStatusesAllowedForReplenish())
                {
                    while (!qualityStatuses.EoF)
                    {
                        qualityStatusCodes.Add(qualityStatuses.Code);
                        qualityStatuses.MoveNext();
                    } 
                }

                // With no allowed quality status no inventory could be picked, so the pass stops
                // here; the scope is left without Complete.
                if (qualityStatusCodes.Count == 0)
                {
                    s_log.WarnFormat("There are no quality statuses that are allowed for replenishment. So no replenishment is done.");
                    return;
                }

                // Nested map item code -> warehouse -> storage location -> open quantity. It
                // serves as the list of destination locations per item and as a per-location cap
                // that is lowered as orders are made.
                TordeniaDictionary<string, TordeniaDictionary<string, TordeniaDictionary<string, double>>> itemWarehouseLocationQtyPairs = new TordeniaDictionary<string, TordeniaDictionary<string, TordeniaDictionary<string, double>>>();
                // The query receives the location codes and the connection's database tool, so the
                // map only holds rows for the requested locations.
                string sql = SboCommands.GetQueryGetLocationsByItemToReplenish(locationCodes, Connection.DbTool);

                using (var recordset = SboRecordsetHelper.RunQuery(s_log, sql, Connection))
                {
                    while (!recordset.EoF)
                    {
                        string itemCode = recordset.GetTypedValue<string>("ItemCode");
                        string location = recordset.GetTypedValue<string>("StorLocCode");
                        string warehouse = recordset.GetTypedValue<string>("TordeniaWhsCode");
                        double qty = recordset.GetTypedValue<double>("OpenQuantity");
                        // The three checks create each missing level before the quantity is added,
                        // so repeated rows for the same item, warehouse and location are summed
                        // rather than rejected as duplicate keys. For example, two rows of 10 and
                        // 5 for item A, warehouse W1, location L1 leave 15 under [A][W1][L1].
                        if (!itemWarehouseLocationQtyPairs.ContainsKey(itemCode))
                        {
                            itemWarehouseLocationQtyPairs.Add(itemCode, new TordeniaDictionary<string, TordeniaDictionary<string, double>>());
                        }

                        if (!itemWarehouseLocationQtyPairs[itemCode].ContainsKey(warehouse))
                        {
                            itemWarehouseLocationQtyPairs[itemCode].Add(warehouse, new TordeniaDictionary<string, double>());
                        }

                        if (!itemWarehouseLocationQtyPairs[itemCode][warehouse].ContainsKey(location))
                        {
                            itemWarehouseLocationQtyPairs[itemCode][warehouse].Add(location, 0);
                        }

                        itemWarehouseLocationQtyPairs[itemCode][warehouse][location] += qty;
                        
                        recordset.MoveNext();
                    }
                }
                // Second query: one row per item and warehouse, carrying the maximum pick
                // quantity, the monthly sales estimate, the open pick-list quantity and the
                // current pick-location quantity used below.
                sql = SboCommands.GetQueryGetItemsToReplenish();
                using (var recordset = SboRecordsetHelper.RunQuery(s_log, sql, Connection))
                {
                    while (!recordset.EoF)
                    {
                        string itemCode = recordset.GetTypedValue<string>("ItemCode");
                        string warehouse = recordset.GetTypedValue<string>("TordeniaWhsCode");

                        // With the no-destination option each item row is handled per warehouse
                        // without looking at the location map; otherwise the item needs an entry
                        // for this warehouse in the map built above.
                        if (noDestLocationForOrder)
                        {
                            try
                            {
                                double maxAmount = recordset.GetTypedValue<double>("MaximumQuantityOnPickLocations");
                                double averageMonthlySales = recordset.GetTypedValue<double>("EstimatedSalesQuantityByMonth");
                                // Open pick-list quantity counts only when the pick-list option is
                                // on; otherwise it stays 0 and the full stock on pick locations
                                // counts as available.
                                double openPicklistQuantity = 0;
                                if (takeInAccountPickLists)
                                {
                                    openPicklistQuantity = recordset.GetTypedValue<double>("OpenQuantityOnPickList");
                                }
                                double stockOnPickLocations = recordset.GetTypedValue<double>("QuantityOnPickLocation");

                                double qtyAvailableOnPickLocations = stockOnPickLocations - openPicklistQuantity;
                                // The cast keeps the division in floating point; integer division
                                // 15 / 30 would give 0 and make every target zero. Worked example:
                                // sales of 60 a month and 15 days of coverage give 60 * 0.5 = 30.
                                double qtyNeedToBeAvailable = averageMonthlySales * ((double)stockCoverage / 30);

                                // The comparison uses >=, so equal values still trigger
                                // replenishment. Continuing the example, 40 on pick locations
                                // minus 15 on open pick lists leaves 25 available, and 30 >= 25
                                // means stock is ordered.
                                if (qtyNeedToBeAvailable >= qtyAvailableOnPickLocations)
                                {
                                    // The order tops the pick locations up to their maximum: with
                                    // a maximum of 100 and 25 available, 75 is needed. A maximum
                                    // at or below the available quantity gives zero or less, and
                                    // no order is made.
                                    double neededStock = maxAmount - (stockOnPickLocations - openPicklistQuantity);

                                    if (neededStock > 0)
                                    {
                                        // A replenish unit of 1 and a cap of double.MaxValue mean
                                        // the builder only rounds the quantity up to a whole
                                        // number and applies no further limit. The returned ledger
                                        // replaces the local reference so the next item sees this
                                        // item's allocations.
                                        usedStocks = MakeReplenishOrderNoDestLocation(neededStock, itemCode, 1, qualityStatusCodes, listOfLockedLUIDs, usedStocks, stockOrderBy, double.MaxValue, warehouse);
                                    }
                                }
                                else
                                {
                                    s_log.Debug(string.Format("Replenishment for item {0} not needed because qty available ({1}) > qty that needs to be available ({2}) ", itemCode, qtyAvailableOnPickLocations, qtyNeedToBeAvailable));
                                }
                            }
                            catch (Exception ex)
                            {
                                s_log.Error(string.Format("Could not create replenish move-order for {0}", itemCode), ex);
                            }
                        }
                        else if (itemWarehouseLocationQtyPairs.ContainsKey(itemCode) && itemWarehouseLocationQtyPairs[itemCode].ContainsKey(warehouse))
                        {
                            try
                            {
                                double maxAmount = recordset.GetTypedValue<double>("MaximumQuantityOnPickLocations");
                                double averageMonthlySales = recordset.GetTypedValue<double>("EstimatedSalesQuantityByMonth");
                                double openPicklistQuantity = 0;
                                if (takeInAccountPickLists)
                                {
                                    openPicklistQuantity = recordset.GetTypedValue<double>("OpenQuantityOnPickList");
                                }
                                double stockOnPickLocations = recordset.GetTypedValue<double>("QuantityOnPickLocation");

                                double qtyAvailableOnPickLocations = stockOnPickLocations - openPicklistQuantity;
                                double qtyNeedToBeAvailable = averageMonthlySales * ((double)stockCoverage / 30);

                                if (qtyNeedToBeAvailable >= qtyAvailableOnPickLocations)
                                {
                                    // Same top-up rule as the branch above: maximum minus (pick
                                    // stock minus open pick lists). This total is then spread over
                                    // the item's locations in this warehouse.
                                    double remainingQty = maxAmount - (stockOnPickLocations - openPicklistQuantity);
                                    Collection<string> existingLocationStocks = new Collection<string>();
                                    // The location keys are copied first so the loop below can
                                    // change the dictionary's values without enumerating the
                                    // dictionary at the same time.
                                    foreach (string s in itemWarehouseLocationQtyPairs[itemCode][warehouse].Keys)
                                    {
                                        existingLocationStocks.Add(s);
                                    }

                                    foreach (string location in existingLocationStocks)
                                    {
                                        // remainingQty is reduced inside this loop, so each
                                        // location is offered what is still left, limited by its
                                        // own open quantity.
                                        double qtyToReplenish = Math.Min(remainingQty, itemWarehouseLocationQtyPairs[itemCode][warehouse][location]);
                                        // The loop also ends at a location whose open quantity is
                                        // zero or negative, so the locations after it get nothing
                                        // for this item. Example: remaining 75 with locations L1
                                        // (50) and L2 (40) gives 50 to L1 and then 25 to L2.
                                        if (qtyToReplenish <= 0)
                                        {
                                            break;
                                        }

                                        // One call per destination location; each call may reuse
                                        // an existing order for that item and location or start a
                                        // new one.
                                        usedStocks = MakeReplenishOrder(qtyToReplenish, itemCode, location, 1, qualityStatusCodes, listOfLockedLUIDs,
                                            usedStocks, stockOrderBy, double.MaxValue);
                                        // Lowering the map entry limits what later item rows for
                                        // the same item and warehouse can assign to this location
                                        // in this pass.
                                        itemWarehouseLocationQtyPairs[itemCode][warehouse][location] -= qtyToReplenish;
                                        remainingQty -= qtyToReplenish;
                                    }
                                }
                                else
                                {
                                    s_log.Debug(string.Format("Replenishment for item {0} not needed because qty available ({1}) > qty that needs to be available ({2}) ", itemCode, qtyAvailableOnPickLocations, qtyNeedToBeAvailable));
                                }
                            }
                            catch (Exception ex)
                            {
                                s_log.Error(string.Format("Could not create replenish move-order for {0}", itemCode), ex);
                            }
                        }
                        else
                        {
                            // Reached when the item has no location entry for this warehouse in
                            // the map; the message text does not depend on stock levels.
                            s_log.Debug(string.Format("Could not create replenish move-order for item {0} because it is not defined in pick locations or there is enough stock on pick locations", itemCode));
                        }
                        recordset.MoveNext();
                    }
                }

                // Commits everything done in this pass, including orders closed and created and
                // every per-item change made before a logged failure.
                tscope.Complete();
            }
        }

        /// <summary>
        /// Builds or extends one replenishment move order that brings up to the requested quantity
        /// of an item into one destination location. It looks for an existing not-moved order to
        /// reuse, then walks the inventory query in its given order. Each inventory row is reduced
        /// by the ledger, skipped when its logistic unit is locked, and turned into a new line or
        /// merged into a matching line until the accepted quantity is used up. Empty lines are
        /// dropped before saving. The ledger is changed in place and returned.
        /// </summary>
        private TordeniaDictionary<string, double> MakeReplenishOrder(double quantity, string itemCode, string destinationLocation, double replenishQuantity, Collection<string> qualityStatusCodes, Collection<int> listOfLockedLUID, TordeniaDictionary<string, double> listOfUsedStock, string orderBy, double maxQuantity)
        {
            var invProvider = new TordeniaInventoryProvider(Connection);
            var moProvider = new TordeniaMoveOrderProvider(Connection);
            var osegProvider = new TordeniaOseGeneralProvider(Connection);
            var moPriorityProvider = new TordeniaPriorityProvider(Connection);

            TordeniaMoveOrder replenishOrder = null;

            // The replenish unit is raised to at least 1, so the rounding division below never
            // divides by zero or a fraction.
            if (replenishQuantity < 1)
            {
                replenishQuantity = 1;
            }

            try
            {
                // Orders that are not picked yet for this item and destination; callers of
                // GetNotPickedReplenishOrders must dispose the recordset, which the using block
                // does.
                using (var recordset = GetNotPickedReplenishOrders(itemCode, destinationLocation))
                {
                    int? docEntry = null;

                    while (!recordset.EoF)
                    {
                        // Only orders still in the NothingMoved status are reused; because the
                        // variable is overwritten on each match, the last such row in the
                        // recordset wins.
                        if (recordset.GetTypedValue<string>("MoveOrderStatus").Equals(TordeniaMoveOrderStatus.NothingMoved.ToString()))
                        {
                            docEntry = recordset.GetTypedValue<int?>("DocEntry");
                        }
                        recordset.MoveNext();
                    }

                    // The quantity is rounded up to a whole number of replenish units and then
                    // capped: 7.5 with a unit of 1 gives 8, with a unit of 6 gives ceil(1.25) * 6
                    // = 12, and a cap of 10 would turn that into 10.
                    double maxAccpeptedQty = Math.Min(maxQuantity, Math.Ceiling(quantity / replenishQuantity) * replenishQuantity);

                    // The warehouse is taken from the destination location itself and is used both
                    // for the inventory query and, on a new order, as source and target warehouse.
                    string warehouse = osegProvider.GetWarehouseOfElement(destinationLocation);

                    bool updateNeeded = false;
                    // A reused order is loaded and later saved with UpdateBO; a new order gets its
                    // header set here and is later saved with AddBO.
                    if (docEntry.HasValue)
                    {
                        replenishOrder = moProvider.GetBO(docEntry.Value);
                        updateNeeded = true;
                    }
                    else
                    {
                        replenishOrder = moProvider.GetNewBO();
                        replenishOrder.DueDate = DateTime.Now;
                        replenishOrder.MoveOrderStatus = TordeniaMoveOrderStatus.NothingMoved;
                        replenishOrder.MoveOrderType = TordeniaMoveOrderType.Replenish;
                        replenishOrder.Priority = moPriorityProvider.GetDefaultPriority().Sequence;
                        replenishOrder.ToTordeniaWhsCode = warehouse;
                        replenishOrder.FromTordeniaWhsCode = warehouse;
                        
                    }

                    // The destination location, warehouse, item, allowed quality statuses and
                    // stock order are all passed to the query, so the order of the rows returned
                    // decides which stock is taken first.
                    using (var inventory = invProvider.GetInventoryForFEFOForReplenishment(destinationLocation, warehouse, itemCode, qualityStatusCodes, orderBy))
                    {
                        while (!inventory.EoF)
                        {
                            // Rows on a locked logistic unit are passed over only when the locked
                            // list was built; rows without a logistic unit are never skipped by
                            // this check.
                            if (inventory.LUID != null && listOfLockedLUID != null && listOfLockedLUID.Contains(inventory.LUID.Value))
                            {
                                inventory.MoveNext();
                                continue;
                            }

                            // Key of one stock position in the ledger. Missing transactional keys
                            // or logistic units are written as fixed placeholders so such rows
                            // still get a stable key; it must match the key built in
                            // MakeReplenishOrderNoDestLocation so both builders share allocations.
                            string invUniqueID = String.Format("{0}|{1}|{2}|{3}|{4}", inventory.ItemCode, inventory.QualityStatusCode, inventory.ItemTransactionalKey != null ? inventory.ItemTransactionalKey.ToString() : "NO_ITRI", inventory.LUID != null ? inventory.LUID.Value.ToString() : "NO_LUID", inventory.StorLocCode);

                            double quantityOnLocation = inventory.Quantity;
                            if (!listOfUsedStock.ContainsKey(invUniqueID))
                            {
                                listOfUsedStock.Add(invUniqueID, 0);
                            }
                            // Subtracts what earlier calls in this run already took from this
                            // position: 20 on hand with 12 used leaves 8 to offer.
                            quantityOnLocation -= listOfUsedStock[invUniqueID];
                            if (quantityOnLocation > 0)
                            {
                                // A matching line only exists on a reused order; it must match
                                // item, transactional key, logistic unit, quality status, source
                                // location and still be in the NothingMoved status.
                                TordeniaMoveOrderLine line = GetMoveOrderLine(replenishOrder, inventory.ItemTransactionalKey, inventory.LUID, inventory.QualityStatusCode, inventory.StorLocCode, itemCode);
                                if (line == null)
                                {
                                    line = moProvider.GetNewAddedLine(replenishOrder);
                                    line.ItemTransactionalInfoKey = inventory.ItemTransactionalKey;
                                    line.DestinationStorageLocationCode = destinationLocation;
                                    line.ItemCode = inventory.ItemCode;
                                    line.ItemDescription = inventory.ItemName;
                                    line.QualityStatusCode = inventory.QualityStatusCode;
                                    // The new line takes the smaller of what is still accepted and
                                    // what is free at this position: accepted 30 and free 8 gives
                                    // a line of 8, leaving 22 accepted.
                                    line.Quantity = Math.Min(maxAccpeptedQty, quantityOnLocation);
                                    line.OpenQuantity = Math.Min(maxAccpeptedQty, quantityOnLocation);
                                    line.SourceLogisticUnitIdentKey = inventory.LUID;
                                    line.SourceStorageLocationCode = inventory.StorLocCode;
                                    line.Uom = inventory.Uom;
                                    line.QuantityPerUom = 1;
                                    // When the line covers a full single-item pallet, the
                                    // destination logistic unit is set to the source unit;
                                    // otherwise it stays as the new line left it.
                                    if (inventory.LUID != null && invProvider.IsFullMonoPallet(inventory.LUID.Value, line.ItemCode, line.Quantity))
                                    {
                                        line.DestinationLogisticUnitIdentKey = inventory.LUID;
                                    }
                                    // Both counters move by the line quantity so the accepted
                                    // amount and the ledger stay in step.
                                    maxAccpeptedQty -= line.Quantity;
                                    listOfUsedStock[invUniqueID] += line.Quantity;
                                }
                                else
                                {
                                    // An existing line larger than the free quantity is cut back:
                                    // a line of 10 with 6 free becomes 6, so 4 goes back to the
                                    // accepted amount and 4 is removed from the ledger. When the
                                    // two are equal nothing changes.
                                    if (line.Quantity >= quantityOnLocation)
                                    {
                                        //csokkenteni
                                        double d = line.Quantity - quantityOnLocation;
                                        if (d != 0)
                                        {
                                            moProvider.ChangeQuantity(quantityOnLocation, line);
                                            maxAccpeptedQty += d;
                                            listOfUsedStock[invUniqueID] -= d;
                                        }
                                    }
                                    else
                                    {
                                        //novelni
                                        double oldQty = line.Quantity;
                                        // An existing line smaller than the free quantity grows by
                                        // at most the accepted amount: old 5, free 12, accepted 4
                                        // gives min(12, 9) = 9. The change is read back from
                                        // line.Quantity after ChangeQuantity, so accepted falls by
                                        // 4 and the ledger rises by 4.
                                        moProvider.ChangeQuantity(
                                            Math.Min(quantityOnLocation, maxAccpeptedQty + oldQty), line);
                                        maxAccpeptedQty -= line.Quantity - oldQty;
                                        listOfUsedStock[invUniqueID] += line.Quantity - oldQty;
                                    }
                                    // After a merge the pallet check is run again on the new
                                    // quantity, and the destination unit is cleared when the line
                                    // no longer covers a full single-item pallet.
                                    if (inventory.LUID != null && invProvider.IsFullMonoPallet(inventory.LUID.Value, line.ItemCode, line.Quantity))
                                    {
                                        line.DestinationLogisticUnitIdentKey = inventory.LUID;
                                    }
                                    else
                                    {
                                        line.DestinationLogisticUnitIdentKey = null;
                                    }
                                }
                            }

                            // Stops reading inventory once the accepted quantity is used up; rows
                            // left unread are not touched.
                            if (maxAccpeptedQty <= 0)
                            {
                                break;
                            }

                            inventory.MoveNext();
                        }
                    }
                    // Walks backwards so that removing a line does not shift the indexes still to
                    // be checked; lines cut down to zero or less are dropped.
                    for (int i = replenishOrder.Lines.Count - 1; i >= 0; i--)
                    {
                        if (replenishOrder.Lines[i].Quantity <= 0)
                        {
                            replenishOrder.Lines.RemoveAt(i);
                        }
                    }
                    // An order with no lines left is neither added nor updated.
                    if (replenishOrder.Lines.Count > 0)
                    {
                        if (updateNeeded)
                        {
                            moProvider.UpdateBO(replenishOrder, false, false);
                        }
                        else
                        {
                            moProvider.AddBO(replenishOrder);
                        }
                    }
                    // Any accepted quantity left means the inventory could not cover the request;
                    // it is reported as a warning and no error is raised.
                    if (maxAccpeptedQty > 0)
                    {
                        s_log.WarnFormat("There is not enough stock available to replenish the location with code '{0}' for item with code '{1}'. There are '{2}' items missing.", destinationLocation, itemCode, maxAccpeptedQty);
                    }
                }
            }
            finally
            {
                // The order object is disposed whether or not saving succeeded.
                replenishOrder.Dispose();
            }
            return listOfUsedStock;
        }

        /// <summary>
        /// Same allocation steps as MakeReplenishOrder, for a whole warehouse instead of one
        /// destination location. Orders are searched with no destination, and each not-moved
        /// candidate is loaded to check that its target warehouse matches. New lines get no
        /// destination location, and inventory is queried for the warehouse without a location
        /// filter. The ledger keys match the other builder's, so allocations made by either are
        /// seen by both.
        /// </summary>
        private TordeniaDictionary<string, double> MakeReplenishOrderNoDestLocation(double quantity, string itemCode, double replenishQuantity, Collection<string> qualityStatusCodes, Collection<int> listOfLockedLUID, TordeniaDictionary<string, double> listOfUsedStock, string orderBy, double maxQuantity, string tordeniaWhsCode)
        {
            var invProvider = new TordeniaInventoryProvider(Connection);
            var moProvider = new TordeniaMoveOrderProvider(Connection);
            var moPriorityProvider = new TordeniaPriorityProvider(Connection);

            TordeniaMoveOrder replenishOrder = null;

            if (replenishQuantity < 1)
            {
                replenishQuantity = 1;
            }

            try
            {
                // Passing null as destination asks the query for not-picked orders of the item
                // without a destination filter, which is why each candidate's warehouse is checked
                // below.
                using (var recordset = GetNotPickedReplenishOrders(itemCode, null))
                {
                    int? docEntry = null;

                    while (!recordset.EoF)
                    {
                        if (recordset.GetTypedValue<string>("MoveOrderStatus").Equals(TordeniaMoveOrderStatus.NothingMoved.ToString()))
                        {
                            int? candidateEntry = recordset.GetTypedValue<int?>("DocEntry");
                            if (candidateEntry.HasValue)
                            {
                                // Each candidate is loaded and disposed only to read its target
                                // warehouse; the last matching NothingMoved candidate wins, and
                                // the chosen order is loaded again afterwards.
                                using (TordeniaMoveOrder candidateOrder = moProvider.GetBO(candidateEntry.Value))
                                {
                                    if (candidateOrder.ToTordeniaWhsCode == tordeniaWhsCode)
                                    {
                                        docEntry = candidateEntry;
                                    }
                                }
                            }
                        }
                        recordset.MoveNext();
                    }

                    // Same rounding as MakeReplenishOrder: the quantity is rounded up to whole
                    // replenish units and capped by the maximum, which callers pass as
                    // double.MaxValue.
                    double maxAccpeptedQty = Math.Min(maxQuantity, Math.Ceiling(quantity / replenishQuantity) * replenishQuantity);

                    bool updateNeeded = false;
                    if (docEntry.HasValue)
                    {
                        replenishOrder = moProvider.GetBO(docEntry.Value);
                        updateNeeded = true;
                    }
                    else
                    {
                        // A new order uses the given warehouse as both source and target, since
                        // there is no destination location to take a warehouse from.
                        replenishOrder = moProvider.GetNewBO();
                        replenishOrder.DueDate = DateTime.Now;
                        replenishOrder.MoveOrderStatus = TordeniaMoveOrderStatus.NothingMoved;
                        replenishOrder.MoveOrderType = TordeniaMoveOrderType.Replenish;
                        replenishOrder.Priority = moPriorityProvider.GetDefaultPriority().Sequence;
                        replenishOrder.ToTordeniaWhsCode = tordeniaWhsCode;
                        replenishOrder.FromTordeniaWhsCode = tordeniaWhsCode;

                    }

                    // The null location argument means inventory is looked up across the warehouse
                    // for this item and the allowed quality statuses.
                    using (var inventory = invProvider.GetInventoryForFEFOForReplenishment(null, tordeniaWhsCode, itemCode, qualityStatusCodes, orderBy))
                    {
                        while (!inventory.EoF)
                        {
                            if (inventory.LUID != null && listOfLockedLUID != null && listOfLockedLUID.Contains(inventory.LUID.Value))
                            {
                                inventory.MoveNext();
                                continue;
                            }

                            // Built exactly as in MakeReplenishOrder so both builders read and
                            // write the same ledger entries.
                            string invUniqueID = String.Format("{0}|{1}|{2}|{3}|{4}", inventory.ItemCode, inventory.QualityStatusCode, inventory.ItemTransactionalKey != null ? inventory.ItemTransactionalKey.ToString() : "NO_ITRI", inventory.LUID != null ? inventory.LUID.Value.ToString() : "NO_LUID", inventory.StorLocCode);

                            double quantityOnLocation = inventory.Quantity;
                            if (!listOfUsedStock.ContainsKey(invUniqueID))
                            {
                                listOfUsedStock.Add(invUniqueID, 0);
                            }
                            // Only stock not already taken in this run is offered; a result of
                            // zero or less skips the row.
                            quantityOnLocation -= listOfUsedStock[invUniqueID];
                            if (quantityOnLocation > 0)
                            {
                                TordeniaMoveOrderLine line = GetMoveOrderLine(replenishOrder, inventory.ItemTransactionalKey, inventory.LUID, inventory.QualityStatusCode, inventory.StorLocCode, itemCode);
                                if (line == null)
                                {
                                    line = moProvider.GetNewAddedLine(replenishOrder);
                                    line.ItemTransactionalInfoKey = inventory.ItemTransactionalKey;
                                    // Lines of this order have no destination storage location.
                                    line.DestinationStorageLocationCode = null;
                                    line.ItemCode = inventory.ItemCode;
                                    line.ItemDescription = inventory.ItemName;
                                    line.QualityStatusCode = inventory.QualityStatusCode;
                                    line.Quantity = Math.Min(maxAccpeptedQty, quantityOnLocation);
                                    line.OpenQuantity = Math.Min(maxAccpeptedQty, quantityOnLocation);
                                    line.SourceLogisticUnitIdentKey = inventory.LUID;
                                    line.SourceStorageLocationCode = inventory.StorLocCode;
                                    line.Uom = inventory.Uom;
                                    line.QuantityPerUom = 1;
                                    if (inventory.LUID != null && invProvider.IsFullMonoPallet(inventory.LUID.Value, line.ItemCode, line.Quantity))
                                    {
                                        line.DestinationLogisticUnitIdentKey = inventory.LUID;
                                    }
                                    maxAccpeptedQty -= line.Quantity;
                                    listOfUsedStock[invUniqueID] += line.Quantity;
                                }
                                else
                                {
                                    // Shrinks an existing line down to the free quantity, giving
                                    // the difference back to the accepted amount and the ledger,
                                    // as in MakeReplenishOrder.
                                    if (line.Quantity >= quantityOnLocation)
                                    {
                                        //csokkenteni
                                        double d = line.Quantity - quantityOnLocation;
                                        if (d != 0)
                                        {
                                            moProvider.ChangeQuantity(quantityOnLocation, line);
                                            maxAccpeptedQty += d;
                                            listOfUsedStock[invUniqueID] -= d;
                                        }
                                    }
                                    else
                                    {
                                        //novelni
                                        double oldQty = line.Quantity;
                                        // Grows an existing line by at most the accepted amount,
                                        // with the change read back from line.Quantity after
                                        // ChangeQuantity.
                                        moProvider.ChangeQuantity(
                                            Math.Min(quantityOnLocation, maxAccpeptedQty + oldQty), line);
                                        maxAccpeptedQty -= line.Quantity - oldQty;
                                        listOfUsedStock[invUniqueID] += line.Quantity - oldQty;
                                    }
                                    if (inventory.LUID != null && invProvider.IsFullMonoPallet(inventory.LUID.Value, line.ItemCode, line.Quantity))
                                    {
                                        line.DestinationLogisticUnitIdentKey = inventory.LUID;
                                    }
                                    else
                                    {
                                        line.DestinationLogisticUnitIdentKey = null;
                                    }
                                }
                            }

                            // Stops once nothing more is accepted, so the rest of the inventory is
                            // left for later items.
                            if (maxAccpeptedQty <= 0)
                            {
                                break;
                            }

                            inventory.MoveNext();
                        }
                    }
                    // Drops zero or negative lines from the end backwards before deciding whether
                    // to save.
                    for (int i = replenishOrder.Lines.Count - 1; i >= 0; i--)
                    {
                        if (replenishOrder.Lines[i].Quantity <= 0)
                        {
                            replenishOrder.Lines.RemoveAt(i);
                        }
                    }
                    if (replenishOrder.Lines.Count > 0)
                    {
                        if (updateNeeded)
                        {
                            moProvider.UpdateBO(replenishOrder, false, false);
                        }
                        else
                        {
                            moProvider.AddBO(replenishOrder);
                        }
                    }

                    // The leftover quantity is reported per item and warehouse, since there is no
                    // destination location.
                    if (maxAccpeptedQty > 0)
                    {
                        s_log.WarnFormat("There is not enough stock available to replenish the item with code '{0}' in the wareHouse with code '{1}'. There are '{2}' items missing.", itemCode, tordeniaWhsCode, maxAccpeptedQty);
                    }
                }
            }
            finally
            {
                replenishOrder.Dispose();
            }
            return listOfUsedStock;
        }

        /// <summary>
        /// Finds the first line on the order that matches every given key and is still
        /// NothingMoved, or returns null when none does. Nullable comparisons treat two nulls as
        /// equal, and CompareOrdinal returns 0 for two null strings, so lines without a
        /// transactional key, logistic unit or location still match rows that also lack them.
        /// </summary>
        private static TordeniaMoveOrderLine GetMoveOrderLine(TordeniaMoveOrder replenishOrder, int? itemTransactionalInfoKey, int? luid, string qualityStatusCode, string sourceStorLocCode, string itemCode)
        {
            TordeniaMoveOrderLine line = null;
            foreach (TordeniaMoveOrderLine moLine in replenishOrder.Lines)
            {
                if (moLine.ItemTransactionalInfoKey == itemTransactionalInfoKey && moLine.SourceLogisticUnitIdentKey == luid &&
                    String.CompareOrdinal(moLine.QualityStatusCode, qualityStatusCode) == 0 &&
                    String.CompareOrdinal(moLine.SourceStorageLocationCode, sourceStorLocCode) == 0 &&
                    String.CompareOrdinal(moLine.ItemCode, itemCode) == 0 &&
                    moLine.MoveOrderLineStatus == TordeniaMoveOrderStatus.NothingMoved)
                {
                    line = moLine;
                    break;
                }
            }
            return line;
        }

        /// <summary>
        /// Builds the not-picked orders query for the item and destination with the connection's
        /// culture info and returns an open recordset the caller must dispose; a null destination
        /// is passed through to the query builder.
        /// </summary>
        private ISboRecordset GetNotPickedReplenishOrders(string itemCode, string destinationCode)
        {
            string sql = SboCommands.GetQueryGetNotPickedReplenishOrders(itemCode, destinationCode, Connection.DbCultureInfo);

            return SboRecordsetHelper.RunQuery(s_log, sql, Connection);
        }

        /// <summary>
        /// Grouping name constant kept with this generator.
        /// </summary>
        public static class Grouping
        {
            public const string General = "General";
        }

        /// <summary>
        /// Extension code and parameter ids for this generator; each parameter id is the extension
        /// code, a dot and a suffix. Six of them end with the same suffixes that
        /// CreateReplenishOrders reads from its parameter dictionary.
        /// </summary>
        public static class IDs
        {
            public const string ExtCode = "IBREPGEN";
            public const string ExtParamCloseExistingFirst = "IBREPGEN.RG-CEF";
            public const string ExtParamGroupSkipStockWhenLUIDBlocked = "IBREPGEN.RG-SLB";
            public const string ExtParamTakeInAccountPickLists = "IBREPGEN.RG-TPL";
            public const string ExtParamPickListDueDateRangeInDays = "IBREPGEN.RG-PLDR";
            public const string ExtParamStockOrderBy = "IBREPGEN.RG-SOB";
            public const string ExtParamStockCoverageInDays = "IBREPGEN.RG-SCD";
            public const string ExtParamRemoveSsccOnExecution = "IBREPGEN.RG-RSOE";
            public const string ExtParamNoDestLocationForOrder = "IBREPGEN.RG-NDFO";
            public const string ExtParamSelectZone = "IBREPGEN.RG-SZ";
            public const string ExtParamOrdersViewName = "IBREPGEN.RG-VN";
            public const string ExtParamOrdersOrdersViewOrderBy = "IBREPGEN.RG-OB";
        }
    }
}
