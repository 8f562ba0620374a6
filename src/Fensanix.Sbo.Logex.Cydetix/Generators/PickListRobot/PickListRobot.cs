/*
 * Creates warehouse move orders for dynamic pick locations and for ordinary replenishment of pick
 * locations. One run first builds a per-warehouse dictionary of empty dynamic pick locations. It
 * then turns stock still sitting on dynamic locations into pick move orders and adds those
 * locations to the dictionary. Next it fills dictionary locations with replenishment orders,
 * removing each location as it is used. Separately, it tops up pick locations from a replenishment
 * view using generator parameters, and threads a running tally of already-claimed inventory
 * through every order it builds so no stock is promised twice.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.PickListRobot;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Cydetix.Generators.PickListRobot
{
    /// <summary>
    /// Runs on the connection inherited from SboProvider. Every provider and query in this class is
    /// built from this.Connection, so it must be set before any method runs.
    /// </summary>
    public class PickListRobot : SboProvider, IPickListRobot
    {
        public static class IDs
        {
            public const string ExtCode = "FF_PLRB";
        }
        public static class Definitions
        {
            /// <summary>
            /// Location type passed to the open-replenishment-orders query when
            /// CloseOpenMoveOrdersForDynamicPickLocation is called with isForReplenishment true.
            /// </summary>
            public const string DYNAMIC_LOCATION_TYPE = "DYNAMIC";
        }
        
        /// <summary>
        /// One logger for the class, named after the declaring type and shared by all instances.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public PickListRobot()
        {
        }

        /// <summary>
        /// Binds the connection that every later provider, query and transaction enlistment uses.
        /// </summary>
        public PickListRobot(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        /// <summary>
        /// Public entry point. It only forwards the warehouse code, and the body never reads that
        /// code, the card code or the passed parameters. The normal replenishment stage loads its
        /// own parameters.
        /// </summary>
        public void PerformPickListRobot(string tordeniaWarehouseCode, string cardCode, Fensanix.Foundation.Collections.TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            s_log.Info("* PerformPickListRobot");
            this.PerformPickListRobot_Execute(tordeniaWarehouseCode);
            s_log.Info("* PerformPickListRobot - Done.");
        }

        /// <summary>
        /// Two independent try blocks. A failure in the dynamic-location stage is logged and
        /// swallowed, so the normal replenishment stage still runs, and the reverse also holds.
        /// </summary>
        private void PerformPickListRobot_Execute(string warehouseCode)
        {
            try
            {
                // The dictionary returned here is shared and mutated by both calls below. The
                // order matters: unneeded stock is handled first so that the locations it vacates
                // are added to the dictionary before replenishment hands them out.
                var listOfEmptyDynamicPickLocationsByWarehouse = this.GetEmptyDynamicPickLocations();
                this.CreateMoveOrdersForUnneededStock(listOfEmptyDynamicPickLocationsByWarehouse);
                this.CreateReplenishmentOrders(listOfEmptyDynamicPickLocationsByWarehouse);
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
            }


            try
            {
                // Generator parameters come from the move-order provider, not from the parameters
                // passed to PerformPickListRobot, and feed the public CreateReplenishNormalOrders.
                var parameters = new TordeniaMoveOrderProvider(this.Connection).GetParametersReplenishmentGenerator();
                this.CreateReplenishNormalOrders(parameters);
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
            }
        }

        /// <summary>
        /// Loads the replenishable quality statuses once, then runs one replenishment pass per
        /// warehouse key. Each warehouse runs in its own try, so an exception in one is logged and
        /// the remaining warehouses are still processed.
        /// </summary>
        private void CreateReplenishmentOrders(Dictionary<string, List<string>> listOfEmptyDynamicPickLocationsByWarehouse)
        {
            s_log.Info("* Create replenishment orders");
            var qualityStatusProvider = new TordeniaQualityStatusProvider(this.Connection);
            var qualityStatusCodes = new Collection<string>();
            using (var availableQualityStatuses = qualityStatusProvider.GetQualityStatusesAllowedForReplenish())
            {
                while (!availableQualityStatuses.EoF)
                {
                    qualityStatusCodes.Add(availableQualityStatuses.Code);
                    availableQualityStatuses.MoveNext();
                }
            }

            // The collection is created just above, so in practice only the empty case triggers
            // this early return, and no warehouse is processed.
            if (qualityStatusCodes == null || qualityStatusCodes.Count == 0)
            {
                s_log.WarnFormat("There are no quality statuses that are allowed for replenishment. So no replenishment is done.");
                return;
            }

            // The lists inside the dictionary are passed by reference, so the per-warehouse method
            // shrinks them in place as it assigns locations.
            if (listOfEmptyDynamicPickLocationsByWarehouse != null)
            {
                foreach (var item in listOfEmptyDynamicPickLocationsByWarehouse.Keys)
                {
                    try
                    {
                        this.CreateReplenishmentOrdersForWarehouse(item, listOfEmptyDynamicPickLocationsByWarehouse[item], qualityStatusCodes);
                    }
                    catch (Exception ex)
                    {
                        s_log.Error(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one single-line replenishment order per inventory record and sends each to the
        /// next free dynamic location. It walks the stock-needed rows for the warehouse, and for
        /// each row walks that item's inventory in FEFO order. It stops when the row's needed
        /// quantity is covered or when the warehouse runs out of empty locations.
        /// </summary>
        private void CreateReplenishmentOrdersForWarehouse(string tordeniaWarehouse, List<string> emptyDynamicPickLocations, Collection<string> qualityStatusCodes)
        {
            s_log.Info("* Create replenishment orders");
            // All orders for this warehouse are written in one transaction scope. They are
            // committed only if scope.Complete is reached at the end.
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The connection must be enlisted in the ambient transaction explicitly; otherwise
                // the provider writes below would run outside the scope.
                this.Connection.EnlistTransaction(Transaction.Current);

                //Gets all lockedd luid's
                var lockedLUIDs = new Collection<int>();
                // Inventory on these LUIDs is skipped in the loop below.
                string query = SboCommands.GetQueryGetAllLockedLUID(this.Connection.DbCultureInfo);
                using (var recordSet = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                {
                    while (!recordSet.EoF)
                    {
                        lockedLUIDs.Add(recordSet.GetTypedValue<int>("LogUnitIdentKey"));
                        recordSet.MoveNext();
                    }
                }

                // Each row supplies ItemCode, ItemTransactionalInfoKey, TordeniaWhsCode and the
                // InventoryQuantity still needed.
                query = SboCommands.GetStockNeededForReplenishment(tordeniaWarehouse, this.Connection.DbTool);
                var moveOrderProvider = new TordeniaMoveOrderProvider(this.Connection);
                var priorityProvider = new TordeniaPriorityProvider(this.Connection);
                var itemProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
                var inventoryProvider = new TordeniaInventoryProvider(this.Connection);
                // Keys of inventory records already placed on an order in this pass. This stops
                // two stock-needed rows for the same item from claiming the same physical stock.
                List<string> usedStockKey = new List<string>();

                using (var recordSet = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                {
                    while (!recordSet.EoF)
                    {
                        // Countdown of the quantity still to move for this row. Example: needed
                        // 10, first matching record 6 leaves 4, next record 6 leaves -2 and ends
                        // the inner loop.
                        double usedStock = recordSet.GetTypedValue<double>("InventoryQuantity");

                        // A null location is passed, so inventory is looked up across the
                        // warehouse. The order direction "FEFO" sets the sequence in which records
                        // are taken.
                        using (var inventories = inventoryProvider.GetInventoryForFEFOForReplenishment(null, tordeniaWarehouse, recordSet.GetTypedValue<string>("ItemCode"), qualityStatusCodes, "FEFO"))
                        {
                            while (!inventories.EoF)
                            {
                                //Do not use stock that is on the to be unpacked list
                                if (inventories.LUID != null && lockedLUIDs != null && lockedLUIDs.Contains(inventories.LUID.Value))
                                {
                                    // Even a skipped locked record ends the search if nothing more
                                    // is needed or no empty location is left; otherwise it just
                                    // advances.
                                    if (SboQuantity.IsZeroOrLess(usedStock, null) || emptyDynamicPickLocations.Count == 0)
                                    {
                                        break;
                                    }

                                    inventories.MoveNext();
                                    continue;
                                }

                                // Only inventory whose transactional key equals the row's key is
                                // used; a null row key matches only null inventory keys. Each
                                // inventory record goes to at most one order.
                                if (recordSet.GetTypedValue<int?>("ItemTransactionalInfoKey") == inventories.ItemTransactionalKey && !usedStockKey.Contains(GetUsedStockKey(inventories)))
                                {
                                    using (var order = moveOrderProvider.GetNewBO())
                                    {
                                        order.DueDate = DateTime.Now;
                                        order.FromTordeniaWhsCode = recordSet.GetTypedValue<string>("TordeniaWhsCode");
                                        // From and to warehouse are the same, because this is a
                                        // move inside one warehouse from storage to a dynamic pick
                                        // location.
                                        order.MoveOrderType = TordeniaMoveOrderType.REPLENISHMENT;
                                        order.Priority = priorityProvider.GetDefaultPriority().Sequence;
                                        order.ToTordeniaWhsCode = order.FromTordeniaWhsCode;

                                        var line = moveOrderProvider.GetNewAddedLine(order);
                                        line.ItemCode = inventories.ItemCode;
                                        var itemInfo = itemProvider.GetCachedItemInfo(line.ItemCode);
                                        line.ItemDescription = itemInfo.Description;
                                        line.ItemTransactionalInfoKey = inventories.ItemTransactionalKey;
                                        line.QualityStatusCode = inventories.QualityStatusCode;
                                        // The whole record quantity is moved, not just the
                                        // remainder of usedStock, so the location may receive more
                                        // than the row needed.
                                        line.Quantity = inventories.Quantity;
                                        line.QuantityPerUom = 1;
                                        line.QuantityUom2 = inventories.QuantityUom2;
                                        line.SourceLogisticUnitIdentKey = inventories.LUID;
                                        line.SourceStorageLocationCode = inventories.StorLocCode;
                                        line.Uom = itemInfo.InventoryUom;
                                        line.Uom2 = itemInfo.Uom2;
                                        // Always takes the first remaining empty location. The
                                        // Remove call after AddBO makes the next order take the
                                        // following one.
                                        line.DestinationStorageLocationCode = emptyDynamicPickLocations[0];

                                        moveOrderProvider.AddBO(order);

                                        // Removing from the shared list also keeps the caller's
                                        // dictionary in step, so the count checks below and in
                                        // later rows see the reduced set.
                                        emptyDynamicPickLocations.Remove(line.DestinationStorageLocationCode);
                                        usedStock -= line.Quantity;
                                        usedStockKey.Add(GetUsedStockKey(inventories));
                                    }
                                }

                                // Stop scanning inventory for this row once the needed quantity is
                                // covered or overshot.
                                if (SboQuantity.IsZeroOrLess(usedStock, null))
                                {
                                    break;
                                }

                                if (emptyDynamicPickLocations.Count == 0)
                                {
                                    break;
                                }

                                inventories.MoveNext();
                            }
                        }

                        // With no empty locations left, the remaining stock-needed rows cannot be
                        // served, so the outer loop ends too.
                        if (emptyDynamicPickLocations.Count == 0)
                        {
                            break;
                        }

                        recordSet.MoveNext();
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Identity of one inventory record for the usedStockKey list. Null LUID or transactional
        /// key formats as an empty segment, so such records still get a stable key.
        /// </summary>
        private string GetUsedStockKey(TordeniaInventoryView inv)
        {
            return string.Format("{0}|{1}|{2}|{3}|{4}", inv.ItemCode, inv.StorLocCode, inv.LUID, inv.QualityStatusCode, inv.ItemTransactionalKey);
        }

        /// <summary>
        /// Moves everything the stock-to-remove query returns out of dynamic pick locations as PICK
        /// orders at picklist stock level. It first closes any open move orders on those locations,
        /// so stale orders do not compete with the new ones. Each vacated location is added to the
        /// shared empty-location dictionary, so the later replenishment step can refill it.
        /// </summary>
        private void CreateMoveOrdersForUnneededStock(Dictionary<string, List<string>> listOfEmptyDynamicPickLocationsByWarehouse)
        {
            s_log.Info("* Create move orders for unneeded stock");
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                this.Connection.EnlistTransaction(Transaction.Current);
                string query = SboCommands.GetStockToRemoveFromDynamicPickLocations(this.Connection.DbTool);
                var moveOrderProvider = new TordeniaMoveOrderProvider(this.Connection);
                var priorityProvider = new TordeniaPriorityProvider(this.Connection);
                var itemProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
                using (var recordSet = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                {
                    // First pass only collects the source location codes for the close step; the
                    // same recordset is replayed afterwards.
                    var locationCodes = new List<string>();
                    while (!recordSet.EoF)
                    {
                        locationCodes.Add(recordSet.GetTypedValue<string>("StorLocCode"));

                        recordSet.MoveNext();
                    }

                    if (locationCodes.Count > 0)
                    {
                        // Passing false selects the query by location codes rather than by
                        // location type.
                        this.CloseOpenMoveOrdersForDynamicPickLocation(locationCodes, false);
                    }

                    // Rewinds the recordset to the first row so the same rows drive order
                    // creation.
                    recordSet.MoveFirst();

                    while (!recordSet.EoF)
                    {
                        // One order with a single line per recordset row. Several rows from the
                        // same location produce several orders.
                        using (var order = moveOrderProvider.GetNewBO())
                        {
                            order.DueDate = DateTime.Now;
                            order.FromTordeniaWhsCode = recordSet.GetTypedValue<string>("TordeniaWhsCode");
                            order.MoveOrderType = TordeniaMoveOrderType.PICK;
                            order.Priority = priorityProvider.GetDefaultPriority().Sequence;
                            order.ToTordeniaWhsCode = order.FromTordeniaWhsCode;

                            var line = moveOrderProvider.GetNewAddedLine(order);
                            line.ItemCode = recordSet.GetTypedValue<string>("ItemCode");
                            var itemInfo = itemProvider.GetCachedItemInfo(line.ItemCode);
                            line.ItemDescription = itemInfo.Description;
                            line.ItemTransactionalInfoKey = recordSet.GetTypedValue<int?>("ItemTransactionalInfoKey");
                            line.QualityStatusCode = recordSet.GetTypedValue<string>("QualityStatusCode");
                            line.Quantity = recordSet.GetTypedValue<double>("Quantity");
                            line.QuantityPerUom = 1;
                            line.QuantityUom2 = recordSet.GetTypedValue<double?>("QuantityUom2");
                            line.SourceLogisticUnitIdentKey = recordSet.GetTypedValue<int?>("LogUnitIdentKey");
                            line.SourceStorageLocationCode = recordSet.GetTypedValue<string>("StorLocCode");
                            line.StockLevel = TordeniaMoveOrderStockLevel.PICKLIST;
                            line.Uom = itemInfo.InventoryUom;
                            line.Uom2 = itemInfo.Uom2;

                            // The location is recorded as empty before the order is saved. The
                            // helper ignores duplicates, so a location appears once however many
                            // rows it has.
                            this.AddLocationToEmptyDynamicPickLocations(listOfEmptyDynamicPickLocationsByWarehouse, order.FromTordeniaWhsCode, line.SourceStorageLocationCode);

                            moveOrderProvider.AddBO(order);
                        }

                        recordSet.MoveNext();
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Closes open move orders found by one of two queries. With false it searches by the given
        /// location codes; with true it ignores locationCodes and searches open replenishment
        /// orders by the dynamic location type. In this class it is called only with false.
        /// </summary>
        private void CloseOpenMoveOrdersForDynamicPickLocation(List<string> locationCodes, bool isForReplenishment)
        {
            // A separate transaction scope is opened here without enlisting the connection again.
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaMoveOrderProvider moveOrderProvider = new TordeniaMoveOrderProvider(this.Connection);

                string query = null;
                if (!isForReplenishment)
                {
                    query = SboCommands.GetOpenMoveOrdersForDynamicPickLocations(locationCodes, this.Connection.DbTool);
                }
                else
                {
                    query = SboCommands.GetOpenReplenishmentOrdersForDynamicPickLocations(Definitions.DYNAMIC_LOCATION_TYPE, this.Connection.DbTool);
                }
                using (var recordSet = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                {
                    while (!recordSet.EoF)
                    {
                        // Each order is closed in its own try, so one failure is logged and the
                        // rest are still attempted.
                        try
                        {
                            using (var item = moveOrderProvider.GetBO(recordSet.GetTypedValue<int>("DocEntry")))
                            {
                                // A DocEntry that yields no business object is skipped silently.
                                if (item != null)
                                {
                                    moveOrderProvider.CloseDocument(item);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            s_log.Error(string.Format("Could not close move-order {0} for moving from a dynamic pick location", recordSet["DocEntry"]), ex);
                        }
                        finally
                        {
                            // Advancing in finally guarantees progress even when loading or
                            // closing throws; without it a failing row would repeat forever.
                            recordSet.MoveNext();
                        }
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Adds a location under its warehouse key, creating the list on first use. A location
        /// already present is not added again, so each list holds distinct codes in first-seen
        /// order.
        /// </summary>
        private void AddLocationToEmptyDynamicPickLocations(Dictionary<string, List<string>> list, string tordeniaWhsCode, string locationsCode)
        {
            if (!list.ContainsKey(tordeniaWhsCode))
            {
                list.Add(tordeniaWhsCode, new List<string>());
            }

            if (!list[tordeniaWhsCode].Contains(locationsCode))
            {
                list[tordeniaWhsCode].Add(locationsCode);
            }
        }

        /// <summary>
        /// Reads every empty dynamic pick location across all warehouses, because the query gets a
        /// null filter, and groups them by warehouse code. The result is always a new dictionary,
        /// empty when the query returns no rows.
        /// </summary>
        private Dictionary<string, List<string>> GetEmptyDynamicPickLocations()
        {
            s_log.Info("* Get list of empty dynamic pick locations");
            string query = SboCommands.GetListOfAllEmptyDynamicPickLocations(null, this.Connection.DbTool);
            var listOfEmptyDynamicPickLocationsByWarehouse = new Dictionary<string, List<string>>();
            using (var recordSet = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                while (!recordSet.EoF)
                {
                    var whsCode = recordSet.GetTypedValue<string>("TordeniaWhsCode");
                    var locationCode = recordSet.GetTypedValue<string>("LocationCode");

                    this.AddLocationToEmptyDynamicPickLocations(listOfEmptyDynamicPickLocationsByWarehouse, whsCode, locationCode);

                    recordSet.MoveNext();
                }
            }

            return listOfEmptyDynamicPickLocationsByWarehouse;
        }

        /// <summary>
        /// Tops up pick locations from the locations-to-replenish view. Defaults when a parameter
        /// is absent: no closing of open orders, no pick-list or production-order adjustment, 5
        /// days back, and "FEFO" ordering. All orders are built in one transaction scope, sharing
        /// one used-stock tally across rows.
        /// </summary>
        public void CreateReplenishNormalOrders(TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            bool closeOpenOrders = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "RG-CEF", false);
            bool takePickListsIntoAccount = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "RG-TPL", false);
            bool takeOpenProductionOrderIntoAccount = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "RG-SLB", false);
            int daysBack = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "RG-PLDR", 5);
            string orderBy = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "RG-SOB", "FEFO");

            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                this.Connection.EnlistTransaction(Transaction.Current);

                // Stays null unless the production-order flag is set; MakeReplenishOrder then
                // skips its locked-LUID check entirely.
                Collection<int> lockedLUIDs = null;
                // Running total of quantity already claimed per inventory record, keyed in
                // MakeReplenishOrder. It is passed into every call and replaced by the returned
                // dictionary.
                TordeniaDictionary<string, double> usedStockAtPickLocations = new TordeniaDictionary<string, double>();

                var moveOrderProvider = new TordeniaMoveOrderProvider(this.Connection);

                string query = null;
                if (takeOpenProductionOrderIntoAccount)
                {
                    lockedLUIDs = new Collection<int>();
                    query = SboCommands.GetQueryGetAllLockedLUID(this.Connection.DbCultureInfo);
                    using (var recordSet = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                    {
                        while (!recordSet.EoF)
                        {
                            lockedLUIDs.Add(recordSet.GetTypedValue<int>("LogUnitIdentKey"));
                            recordSet.MoveNext();
                        }
                    }
                }

                // Closing open and void replenishment orders first means the rows below are
                // computed without them.
                if (closeOpenOrders)
                {
                    moveOrderProvider.CloseAllOpenReplenismentOrders();
                    moveOrderProvider.CloseVoidReplenismentOrders();
                }

                var availableQualityStatusProvider = new TordeniaQualityStatusProvider(this.Connection);
                var qualityStatusCodes = new Collection<string>();
                using (var availableQualityStatuses = availableQualityStatusProvider.GetQualityStatusesAllowedForReplenish())
                {
                    while (!availableQualityStatuses.EoF)
                    {
                        qualityStatusCodes.Add(availableQualityStatuses.Code);
                        availableQualityStatuses.MoveNext();
                    }
                }

                // The early return leaves the scope without calling Complete.
                if (qualityStatusCodes == null || qualityStatusCodes.Count == 0)
                {
                    s_log.WarnFormat("There are no quality statuses that are allowed for replenishment. So no replenishment is done.");
                    return;
                }

                // Per-item pick-list quantity still available for top-up. It is reduced as rows
                // use it, so two locations for the same item share one pool.
                TordeniaDictionary<string, double> pickListedItems = new TordeniaDictionary<string, double>();
                //Get the total quantity of released or picked pick lists
                if (takePickListsIntoAccount)
                {
                    // Quantities of released or picked pick lists from the last daysBack days,
                    // summed per item regardless of location.
                    query = SboCommands.GetAllPickListQuantitiesByItemNoLocation(daysBack, this.Connection.DbCultureInfo, this.Connection.DbTool);
                    using (var recordSet = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                    {
                        while (!recordSet.EoF)
                        {
                            string item = recordSet.GetTypedValue<string>("ItemCode");
                            double quantity = recordSet.GetTypedValue<double>("Quantity");
                            if (!pickListedItems.ContainsKey(item))
                            {
                                // Seeds missing items with 0 so the += below can accumulate
                                // several rows for the same item.
                                pickListedItems.Add(item, 0);
                            }

                            pickListedItems[item] += quantity;
                            recordSet.MoveNext();
                        }
                    }
                }

                //Get the replenish-orders
                query = SboCommands.GetQueryGetLocationsToReplenish();

                // Typed recordset: each row exposes the location, item, quantities and limits as
                // properties.
                using (var recordSet = SboRecordsetHelper.RunQuery<TordeniaLocationsToReplenishView>(s_log, query, this.Connection))
                {
                    while (!recordSet.EoF)
                    {
                        try
                        {
                            double quantityToReplenish = recordSet.QtyToReplenish;
                            if (takePickListsIntoAccount)
                            {
                                // Headroom is MaxNumberOfItems minus QtyOnRepOrder minus
                                // QtyOnStorLoc. Example: QtyToReplenishPickList 10, max 100, on
                                // order 20, on location 50 gives headroom 30, so the quantity is
                                // 10. With 15 pick-listed, additional is min(30 - 10, 15) = 15, so
                                // the quantity becomes 25 and the item's pool drops to 0.
                                quantityToReplenish = Math.Min(recordSet.QtyToReplenishPickList, recordSet.MaxNumberOfItems - recordSet.QtyOnRepOrder - recordSet.QtyOnStorLoc);
                                if (pickListedItems.ContainsKey(recordSet.ItemCode) && pickListedItems[recordSet.ItemCode] > 0 && quantityToReplenish < recordSet.MaxNumberOfItems - recordSet.QtyOnRepOrder - recordSet.QtyOnStorLoc)
                                {
                                    double additionalQuantity = recordSet.MaxNumberOfItems - recordSet.QtyOnRepOrder - recordSet.QtyOnStorLoc - quantityToReplenish;
                                    additionalQuantity = Math.Min(additionalQuantity, pickListedItems[recordSet.ItemCode]);

                                    quantityToReplenish += additionalQuantity;
                                    pickListedItems[recordSet.ItemCode] -= additionalQuantity;
                                }
                            }

                            // Zero is accepted: MakeReplenishOrder then orders a minimum of one
                            // replenish unit. Negative results are skipped.
                            if (quantityToReplenish >= 0)
                            {
                                // The returned tally is the same dictionary object, updated, and
                                // carries claimed stock into the next row.
                                usedStockAtPickLocations = this.MakeReplenishOrder(quantityToReplenish, recordSet.ItemCode, recordSet.StorLocCode, recordSet.ReplenishQty, qualityStatusCodes, lockedLUIDs, usedStockAtPickLocations, orderBy, recordSet.MaxNumberOfItems);
                            }
                        }
                        catch (Exception ex)
                        {
                            s_log.Error(string.Format("Could not create replenish move-order for {0} on {1}", recordSet.ItemCode, recordSet.StorLocCode), ex);
                        }
                        finally
                        {
                            // Advance in finally so a row that throws is logged and skipped rather
                            // than retried forever.
                            recordSet.MoveNext();
                        }
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Adds one replenishment order toward destinationLocation, or extends the existing
        /// new-status one. The target is rounded up to whole replenish units and capped at
        /// maxQuantity. It then draws that amount from inventory in the given order, skipping
        /// locked LUIDs and stock already claimed in listOfUsedStock. Lines already on a reused
        /// order are resized to the stock still available. The tally is updated and returned.
        /// </summary>
        private TordeniaDictionary<string, double> MakeReplenishOrder(double quantity, string itemCode, string destinationLocation, double replenishQuantity, Collection<string> qualityStatusCodes, Collection<int> listOfLockedLUID, TordeniaDictionary<string, double> listOfUsedStock, string orderBy, double maxQuantity)
        {
            var inventoryProvider = new TordeniaInventoryProvider(this.Connection);
            var moveOrderProvider = new TordeniaMoveOrderProvider(this.Connection);
            var tordeniaOseWhProvider = new TordeniaOseWarehouseProvider(this.Connection);
            var priorityProvider = new TordeniaPriorityProvider(this.Connection);
            TordeniaMoveOrder order = null;

            // Keeps the rounding unit at least 1, so the ceiling division below never divides by
            // zero or rounds to a fraction of a unit.
            if (replenishQuantity < 1)
            {
                replenishQuantity = 1;
            }

            try
            {
                using (var recordSet = this.GetNotPickedReplenishOrders(itemCode, destinationLocation))
                {
                    int? orderKey = null;
                    while (!recordSet.EoF)
                    {
                        // Only orders with status "N" are reused. If several exist, the last one
                        // in the recordset wins.
                        if (recordSet.GetTypedValue<string>("MoveOrderStatus").Equals("N"))
                        {
                            orderKey = recordSet.GetTypedValue<int?>("DocEntry");
                        }

                        recordSet.MoveNext();
                    }

                    // Rounds up to whole replenish units, then caps. Example: quantity 7,
                    // replenish unit 5, max 20 gives ceil(1.4) * 5 = 10.
                    double orderQuantity = Math.Min(maxQuantity, Math.Ceiling(quantity / replenishQuantity) * replenishQuantity);
                    if (quantity == 0)
                    {
                        // A zero quantity still orders one rounded unit: unit 5 gives ceil(0.2) *
                        // 5 = 5, capped by maxQuantity.
                        orderQuantity = Math.Min(maxQuantity, Math.Ceiling(1 / replenishQuantity) * replenishQuantity);
                    }

                    // Source and destination warehouse are both the warehouse that owns the
                    // destination location.
                    var tordeniaWhsCode = tordeniaOseWhProvider.GetWarehouseOfElement(destinationLocation);
                    bool isNew = false;
                    if (orderKey != null)
                    {
                        // An existing order is loaded, and the flag set here routes it to UpdateBO
                        // below instead of AddBO.
                        order = moveOrderProvider.GetBO(orderKey.Value);
                        isNew = true;
                    }
                    else
                    {
                        order = moveOrderProvider.GetNewBO();

                        order.DueDate = DateTime.Now;
                        order.MoveOrderStatus = TordeniaMoveOrderStatus.N;
                        order.MoveOrderType = TordeniaMoveOrderType.REPLENISHMENT;
                        order.Priority = priorityProvider.GetDefaultPriority().Sequence;
                        order.ToTordeniaWhsCode = tordeniaWhsCode;
                        order.FromTordeniaWhsCode = tordeniaWhsCode;
                    }

                    // Destination, warehouse, item, allowed statuses and orderBy select the
                    // candidate inventory and its sequence.
                    using (var inventories = inventoryProvider.GetInventoryForFEFOForReplenishment(destinationLocation, tordeniaWhsCode, itemCode, qualityStatusCodes, orderBy))
                    {
                        while (!inventories.EoF)
                        {
                            if (inventories.LUID != null && listOfLockedLUID != null && listOfLockedLUID.Contains(inventories.LUID.Value))
                            {
                                // A locked record still ends the search once the target is met;
                                // otherwise it is skipped.
                                if (orderQuantity <= 0)
                                {
                                    break;
                                }

                                inventories.MoveNext();
                                continue;
                            }

                            // Tally key for one inventory record. It differs in layout from
                            // GetUsedStockKey and uses NO_ITRI and NO_LUID for missing values, so
                            // it is only ever compared with keys built here.
                            var key = string.Format("{0}|{1}|{2}|{3}|{4}", inventories.ItemCode, inventories.QualityStatusCode, inventories.ItemTransactionalKey.HasValue ? inventories.ItemTransactionalKey.Value.ToString() : "NO_ITRI", inventories.LUID.HasValue ? inventories.LUID.Value.ToString() : "NO_LUID", inventories.StorLocCode);
                            double inventoryQuantity = inventories.Quantity;
                            if (!listOfUsedStock.ContainsKey(key))
                            {
                                listOfUsedStock.Add(key, 0);
                            }

                            // What is left of this record after quantities claimed by earlier rows
                            // or orders in this run.
                            inventoryQuantity -= listOfUsedStock[key];

                            if (inventoryQuantity > 0)
                            {
                                // Looks for an open line on the same order with the same source
                                // record, so a reused order is adjusted rather than given a
                                // duplicate line.
                                TordeniaMoveOrderLine moLine = this.GetMoveOrderLine(order, inventories.ItemTransactionalKey, inventories.LUID, inventories.QualityStatusCode, inventories.StorLocCode, itemCode);
                                if (moLine == null)
                                {
                                    moLine = moveOrderProvider.GetNewAddedLine(order);
                                    moLine.ItemTransactionalInfoKey = inventories.ItemTransactionalKey;
                                    moLine.DestinationStorageLocationCode = destinationLocation;
                                    moLine.ItemCode = inventories.ItemCode;
                                    moLine.ItemDescription = inventories.ItemName;
                                    moLine.QualityStatusCode = inventories.QualityStatusCode;
                                    // Takes only what is still needed, capped by what the record
                                    // has left.
                                    moLine.Quantity = Math.Min(orderQuantity, inventoryQuantity);
                                    moLine.SourceLogisticUnitIdentKey = inventories.LUID;
                                    moLine.SourceStorageLocationCode = inventories.StorLocCode;
                                    moLine.Uom = inventories.Uom;
                                    moLine.QuantityPerUom = 1;

                                    if (inventories.LUID != null)
                                    {
                                        // A line that moves an entire single-item pallet keeps the
                                        // pallet's LUID at the destination.
                                        if (inventoryProvider.IsFullMonoPallet(inventories.LUID.Value, moLine.ItemCode, moLine.Quantity))
                                        {
                                            moLine.DestinationLogisticUnitIdentKey = inventories.LUID;
                                        }
                                    }

                                    orderQuantity -= moLine.Quantity;
                                    listOfUsedStock[key] += moLine.Quantity;
                                }
                                else
                                {
                                    if (moLine.Quantity >= inventoryQuantity)
                                    {
                                        var qtyDifference = moLine.Quantity - inventoryQuantity;
                                        if (qtyDifference != 0)
                                        {
                                            moveOrderProvider.ChangeQuantity(inventoryQuantity, moLine);
                                            orderQuantity += qtyDifference;
                                            listOfUsedStock[key] -= qtyDifference;
                                        }
                                    }
                                    else
                                    {
                                        var tempQty = moLine.Quantity;
                                        moveOrderProvider.ChangeQuantity(Math.Min(inventoryQuantity, (orderQuantity + tempQty)), moLine);
                                        orderQuantity -= moLine.Quantity - tempQty;
                                        listOfUsedStock[key] += moLine.Quantity - tempQty;
                                    }

                                    // A full single-item pallet moves as a whole, so it keeps
                                    // its own LUID at the destination; otherwise the destination
                                    // LUID is cleared.
                                    moLine.DestinationLogisticUnitIdentKey = null;
                                    if (inventories.LUID != null)
                                    {
                                        if (inventoryProvider.IsFullMonoPallet(inventories.LUID.Value, moLine.ItemCode, moLine.Quantity))
                                        {
                                            moLine.DestinationLogisticUnitIdentKey = inventories.LUID;
                                        }
                                    }
                                }
                            }

                            // Stop once the target is covered; a positive remainder is reported
                            // after the loop.
                            if (orderQuantity <= 0)
                            {
                                break;
                            }

                            inventories.MoveNext();
                        }
                    }

                    // Orders that ended up with no lines are neither added nor updated.
                    if (order.Lines.Count > 0)
                    {
                        if (isNew)
                        {
                            moveOrderProvider.UpdateBO(order, false, false);
                        }
                        else
                        {
                            moveOrderProvider.AddBO(order);
                        }
                    }

                    // Leftover quantity means the inventory could not cover the target. It is only
                    // logged, and whatever lines were built are still saved.
                    if (orderQuantity > 0)
                    {
                        s_log.WarnFormat("There is not enough stock available to replenish the location with code '{0}' for item with code '{1}'. There are '{2}' items missing.", destinationLocation, itemCode, orderQuantity);
                    }
                }
            }
            finally
            {
                // The order is disposed in finally whether it was loaded, newly created or an
                // exception occurred.
                if (order != null)
                {
                    order.Dispose();
                }
            }

            return listOfUsedStock;
        }

        /// <summary>
        /// Returns the first line matching on transactional key, source LUID, quality status,
        /// source location and item code that still has status N, or null if none matches. Nullable
        /// ints compare equal when both are null, and String.Compare treats two nulls as equal.
        /// </summary>
        private TordeniaMoveOrderLine GetMoveOrderLine(TordeniaMoveOrder replenishOrder, int? itemTransactionalInfoKey, int? luid, string qualityStatusCode, string sourceStorLocCode, string itemCode)
        {
            TordeniaMoveOrderLine returnable = null;

            foreach (var line in replenishOrder.Lines)
            {
                if (line.ItemTransactionalInfoKey != itemTransactionalInfoKey)
                {
                    continue;
                }

                if (line.SourceLogisticUnitIdentKey != luid)
                {
                    continue;
                }

                if (String.Compare(line.QualityStatusCode, qualityStatusCode) != 0)
                {
                    continue;
                }

                if (String.Compare(line.SourceStorageLocationCode, sourceStorLocCode) != 0)
                {
                    continue;
                }

                if (String.Compare(line.ItemCode, itemCode) != 0)
                {
                    continue;
                }

                if (line.MoveOrderLineStatus != TordeniaMoveOrderStatus.N)
                {
                    continue;
                }

                returnable = line;
                break;
            }

            return returnable;
        }

        /// <summary>
        /// Returns an open recordset of existing replenishment orders for the item and destination;
        /// the caller owns it and must dispose it.
        /// </summary>
        private ISboRecordset GetNotPickedReplenishOrders(string itemCode, string destinationCode)
        {
            string query = SboCommands.GetQueryGetNotPickedReplenishOrders(itemCode, destinationCode, this.Connection.DbCultureInfo);

            return SboRecordsetHelper.RunQuery(s_log, query, this.Connection);
        }
    }
}
