/*
 * Manages production-line master data, where each production line is itself a storage location
 * with linked input, output, rest and pick-to locations, and moves stock between those locations.
 * The CheckBO override validates a line before it is saved: each linked location must exist, must
 * not be a production line and must not be used for Warehouse Automation. Read helpers list active
 * lines, find the production line above a location by walking its parent chain, and answer yes/no
 * location queries. The move methods load the line by code and act only when it exists and is
 * active, running inside a transaction scope that is completed even when nothing moved.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaOseProductionLineProvider : TordeniaOseStorageLocationBaseProvider<TordeniaOseProductionLine>
    {
        public const string NO_PRODUCTION_LINE_ID = "NO LINE";

        /// <summary>
        /// Logger for the declaring type; it is passed to every error factory and query helper in
        /// this provider so messages carry this source.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Leaves Connection unset, so it must be assigned before calling any method here that
        /// queries the database.
        /// </summary>
        public TordeniaOseProductionLineProvider()
        { }

        public TordeniaOseProductionLineProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        /// <summary>
        /// A new production line starts inactive, so CheckBO does not demand input and output
        /// locations until it is activated, and it allows only one started production order.
        /// </summary>
        public override TordeniaOseProductionLine GetNewBO()
        {
            TordeniaOseProductionLine newBO = base.GetNewBO();

            newBO.IsActive = false;
            newBO.OnlyOneStartedProductionOrderAllowed = true;

            return newBO;
        }

        /// <summary>
        /// Base checks run first. A wrong input, output, rest or pick-to location throws at once
        /// and stops validation, while problems in the can-be-lined-up list are collected into
        /// errors so all of them are reported together. Input and output are required only for an
        /// active line, and output is not required at all for a Beas line. Worked example: an
        /// active Beas line with input "IN1" and no output passes the completeness check, but an
        /// active non-Beas line with the same settings throws InOrOutputLocationNotSet.
        /// </summary>
        protected override void CheckBO(Collection<Foundation.FensanixError> errors, TordeniaOseProductionLine bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            // Cleared when input is missing, or when output is missing on a non-Beas line. It is
            // tested only after both of these are checked, so either gap alone raises the same
            // error.
            bool areAllLocationSet = true;

            if (!string.IsNullOrEmpty(bo.InputLocationCode))
            {
                using (var inputLocation = new TordeniaOseStorageLocationGeneralProvider(this.Connection).GetBO(bo.InputLocationCode))
                {
                    // The returned location's code must equal the requested code exactly under
                    // ordinal, case-sensitive comparison; any other result counts as an unknown
                    // location.
                    if (inputLocation == null || string.CompareOrdinal(inputLocation.Code, bo.InputLocationCode) != 0)
                    {
                        throw new Foundation.FensanixException(FensanixErrors.UnknownLocationForProductionLine(s_log, bo.InputLocationCode, bo.Code, "input"));
                    }

                    // disallow picking from production lines
                    using (var potentialProductionLine = this.GetBO(bo.InputLocationCode))
                    {
                        if (potentialProductionLine != null)
                        {
                            throw new Foundation.FensanixException(FensanixErrors.LocationForProductionLineCannotBeProductionLine(s_log, bo.InputLocationCode, bo.Code, "input"));
                        }
                    }

                    // disallow locations for Warehouse Automation
                    TordeniaOseWarehouseAutomationProvider provider = new TordeniaOseWarehouseAutomationProvider(this.Connection);
                    // ContainsLocationForWA takes a list, so the single code is wrapped in a
                    // one-element list.
                    List<string> list = new List<string>
                    {
                        bo.InputLocationCode
                    };

                    if (provider.ContainsLocationForWA(list))
                    {
                        throw new Foundation.FensanixException(FensanixErrors.LocationForProductionLineCannotExistAsLocationForWarehouseAutomation(s_log, bo.InputLocationCode, "input"));
                    }
                }
            }
            else
            {
                areAllLocationSet = false;
            }

            if (!string.IsNullOrEmpty(bo.OutputLocationCode))
            {
                // Same three checks as for the input location: the code exists exactly, it is not
                // a production line, and it is not a Warehouse Automation location. The errors
                // used are the output-specific variants.
                using (var outputLocation = new TordeniaOseStorageLocationGeneralProvider(this.Connection).GetBO(bo.OutputLocationCode))
                {
                    if (outputLocation == null || string.CompareOrdinal(outputLocation.Code, bo.OutputLocationCode) != 0)
                    {
                        throw new Foundation.FensanixException(FensanixErrors.UnknownOutputLocationForProductionLine(s_log, bo.OutputLocationCode, bo.Code));
                    }

                    // disallow outbound from production lines
                    using (var potentialProductionLine = this.GetBO(bo.OutputLocationCode))
                    {
                        if (potentialProductionLine != null)
                        {
                            throw new Foundation.FensanixException(FensanixErrors.OutputLocationForProductionLineCannotBeProductionLine(s_log, bo.OutputLocationCode, bo.Code));
                        }
                    }

                    // disallow locations for Warehouse Automation
                    TordeniaOseWarehouseAutomationProvider provider = new TordeniaOseWarehouseAutomationProvider(this.Connection);
                    List<string> list = new List<string>
                    {
                        bo.OutputLocationCode
                    };

                    if (provider.ContainsLocationForWA(list))
                    {
                        throw new Foundation.FensanixException(FensanixErrors.OutputLocationForProductionLineCannotExistAsLocationForWarehouseAutomation(s_log, bo.OutputLocationCode));
                    }
                }
            }
            else if (!bo.IsBeas)
            {
                areAllLocationSet = false;
            }

            // Runs after the input and output checks but before the rest and pick-to checks, which
            // stay optional even for an active line.
            if (!areAllLocationSet && bo.IsActive)
            {
                throw new Foundation.FensanixException(FensanixErrors.InOrOutputLocationNotSet(s_log, bo.Code));
            }

            // The rest location is optional. When set, it goes through the same existence,
            // not-a-production-line and not-Warehouse-Automation checks, using rest-specific
            // errors.
            if (!string.IsNullOrEmpty(bo.RestLocationCode))
            {
                using (var restLocation = new TordeniaOseStorageLocationGeneralProvider(this.Connection).GetBO(bo.RestLocationCode))
                {
                    if (restLocation == null || string.CompareOrdinal(restLocation.Code, bo.RestLocationCode) != 0)
                    {
                        throw new Foundation.FensanixException(FensanixErrors.UnknownRestLocationForProductionLine(s_log, bo.RestLocationCode, bo.Code));
                    }

                    // disallow picking from and outbound to production lines
                    using (var potentialProductionLine = this.GetBO(bo.RestLocationCode))
                    {
                        if (potentialProductionLine != null)
                        {
                            throw new Foundation.FensanixException(FensanixErrors.RestLocationForProductionLineCannotBeProductionLine(s_log, bo.RestLocationCode, bo.Code));
                        }
                    }

                    // disallow locations for Warehouse Automation
                    TordeniaOseWarehouseAutomationProvider provider = new TordeniaOseWarehouseAutomationProvider(this.Connection);
                    List<string> list = new List<string>
                    {
                        bo.RestLocationCode
                    };

                    if (provider.ContainsLocationForWA(list))
                    {
                        throw new Foundation.FensanixException(FensanixErrors.RestLocationForProductionLineCannotExistAsLocationForWarehouseAutomation(s_log, bo.RestLocationCode));
                    }
                }
            }

            // The pick-to location is optional. It reuses the input location's error factories
            // with the label "pick to" instead of "input".
            if (!string.IsNullOrEmpty(bo.PickToLocationCode))
            {
                using (TordeniaOseStorageLocationGeneral pickToLocation = new TordeniaOseStorageLocationGeneralProvider(this.Connection).GetBO(bo.PickToLocationCode))
                {
                    if (pickToLocation == null || string.CompareOrdinal(pickToLocation.Code, bo.PickToLocationCode) != 0)
                    {
                        throw new Foundation.FensanixException(FensanixErrors.UnknownLocationForProductionLine(s_log, bo.PickToLocationCode, bo.Code, "pick to"));
                    }

                    // disallow picking from production lines
                    using (TordeniaOseProductionLine potentialProductionLine = this.GetBO(bo.PickToLocationCode))
                    {
                        if (potentialProductionLine != null)
                        {
                            throw new Foundation.FensanixException(FensanixErrors.LocationForProductionLineCannotBeProductionLine(s_log, bo.PickToLocationCode, bo.Code, "pick to"));
                        }
                    }

                    // disallow locations for Warehouse Automation
                    TordeniaOseWarehouseAutomationProvider provider = new TordeniaOseWarehouseAutomationProvider(this.Connection);
                    List<string> list = new List<string>
                    {
                        bo.PickToLocationCode
                    };

                    if (provider.ContainsLocationForWA(list))
                    {
                        throw new Foundation.FensanixException(FensanixErrors.LocationForProductionLineCannotExistAsLocationForWarehouseAutomation(s_log, bo.PickToLocationCode, "pick to"));
                    }
                }
            }

            TordeniaOseStorageLocationGeneralProvider cblProvider = new TordeniaOseStorageLocationGeneralProvider(this.Connection);
            // Codes already seen on this line. A second occurrence is reported as already added
            // and is not looked up again, so each distinct code costs at most one location query.
            List<string> listOfAddedLocations = new List<string>();

            // Example: lined-up codes A, B, A where B is not marked CanBeLinedUp gives two errors,
            // one for B as not lineable and one for the repeated A.
            foreach (TordeniaOseCanBeLinedUpLocation line in bo.CanBeLinedUpLocations)
            {
                if (!listOfAddedLocations.Contains(line.CanBeLinedUpLocationCode))
                {
                    listOfAddedLocations.Add(line.CanBeLinedUpLocationCode);
                    using (var location = cblProvider.GetBO(line.CanBeLinedUpLocationCode))
                    {
                        // A code that resolves to no location is reported as a location that
                        // cannot be lined up.
                        if (location == null || !location.CanBeLinedUp)
                        {
                            errors.Add(FensanixErrors.CanBeLinedUpLocationCannotBeLinedUp(s_log, line.CanBeLinedUpLocationCode));
                        }
                    }
                }
                else
                {
                    errors.Add(FensanixErrors.CanBeLinedUpLocationAlreadyAdded(s_log, bo.Code, line.CanBeLinedUpLocationCode));
                }
            }
        }

        /// <summary>
        /// After the base copy, carries over the input, rest and output codes and the active flag.
        /// </summary>
        public override void Copy(TordeniaOseProductionLine source, TordeniaOseProductionLine destination)
        {
            base.Copy(source, destination);

            destination.InputLocationCode = source.InputLocationCode;
            destination.RestLocationCode = source.RestLocationCode;
            destination.IsActive = source.IsActive;
            destination.OutputLocationCode = source.OutputLocationCode;
        }

        /// <summary>
        /// Creates a can-be-lined-up line for the production line without adding it to the line's
        /// collection; the caller decides whether to attach it.
        /// </summary>
        public TordeniaOseCanBeLinedUpLocation GetNewCanBeLinedUpLine(TordeniaOseProductionLine prodLine)
        {
            return GetNewMasterDataLine<TordeniaOseCanBeLinedUpLocation>(prodLine);
        }

        /// <summary>
        /// Same as GetNewCanBeLinedUpLine, but the new line is also appended to
        /// prodLine.CanBeLinedUpLocations before it is returned.
        /// </summary>
        public TordeniaOseCanBeLinedUpLocation GetNewAddedCanBeLinedUpLine(TordeniaOseProductionLine prodLine)
        {
            TordeniaOseCanBeLinedUpLocation result = GetNewMasterDataLine<TordeniaOseCanBeLinedUpLocation>(prodLine);
            prodLine.CanBeLinedUpLocations.Add(result);
            return result;
        }

        /// <summary>
        /// Runs the active-production-lines query for the given warehouses. The returned view is
        /// not disposed here, so the caller has to dispose it.
        /// </summary>
        public TordeniaProductionLineView GetActiveProductionLines(IList<string> sboWarehouses)
        {
            TordeniaCommandProviderInternal tordeniaCommandProviderInternalProductionLines = new TordeniaCommandProviderInternal(Connection);
            return tordeniaCommandProviderInternalProductionLines.RunQuery<TordeniaProductionLineView>(SboCommands.GetQueryGetAllActiveProductionLines(sboWarehouses, Connection.DbCultureInfo));
        }

        /// <summary>
        /// Runs the same query as GetActiveProductionLines but copies each code once, in the order
        /// rows arrive, so a line returned on several rows appears once. With no rows the result is
        /// an empty collection, never null.
        /// </summary>
        public Collection<string> GetActiveProductionLinesAsCollection(IList<string> sboWarehouses)
        {
            var result = new Collection<string>();
            TordeniaCommandProviderInternal tordeniaCommandProviderInternalProductionLines = new TordeniaCommandProviderInternal(Connection);

            using (TordeniaProductionLineView availableProductionLines = tordeniaCommandProviderInternalProductionLines.RunQuery<TordeniaProductionLineView>(SboCommands.GetQueryGetAllActiveProductionLines(sboWarehouses, Connection.DbCultureInfo)))
            {
                while (!availableProductionLines.EoF)
                {
                    if (!result.Contains(availableProductionLines.Code))
                    {
                        result.Add(availableProductionLines.Code);
                    }
                    availableProductionLines.MoveNext();
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the code of the nearest ancestor of locationCode that is a production line, or
        /// null when there is none. The location itself is not tested; the walk starts at its
        /// parent.
        /// </summary>
        public string GetParentProductionLineForLocation(string locationCode)
        {
            return GetParentProductionLineForLocation(locationCode, 0);
        }

        /// <summary>
        /// Recursive step: counter counts the levels already climbed. Each call reads the parent of
        /// locationCode, returns it if a production line with that code exists, and otherwise
        /// climbs to that parent.
        /// </summary>
        private string GetParentProductionLineForLocation(string locationCode, int counter)
        {
            // Limits the walk to counter values 0 through 1000, at most 1001 queries, so a parent
            // chain that loops back on itself ends with null instead of recursing without end.
            if (counter > 1000)
            {
                return null;
            }

            var oseProductionLineParentQuery = SboCommands.GetQueryGetOseParentElement(locationCode, this.Connection.DbCultureInfo);

            using (ISboRecordset location = SboRecordsetHelper.RunQuery(s_log, oseProductionLineParentQuery, this.Connection))
            {
                // No row means the location has no recorded parent, and the method falls through
                // to return null.
                if (!location.EoF)
                {
                    string parentCode = location.GetTypedValue<string>("ParentCode");

                    if (this.DoesBOExists(parentCode))
                    {
                        return parentCode;
                    }

                    // An empty parent code ends the chain. Example: location L with parent P,
                    // where P is not a line and P's parent is line X, gives L to P to X, and X is
                    // returned on the second call.
                    if (!string.IsNullOrEmpty(parentCode))
                    {
                        counter++;
                        return GetParentProductionLineForLocation(parentCode, counter);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Moves the stock held on the production line's own location to its rest location, tagging
        /// the movement with the production order and, when given, the batch number as text. A
        /// missing or inactive line moves nothing, yet the scope is still completed.
        /// </summary>
        public void MoveStockToRestLocation(string productionLineCode, int? productionOrder, int? currentProductionBatch)
        {
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var productionLineBo = this.GetBO(productionLineCode))
                {
                    if (productionLineBo != null && productionLineBo.IsActive)
                    {
                        var inventoryProvider = new TordeniaInventoryProvider(this.Connection);

                        // With no rest location configured, stock goes back to the input location.
                        string restLocationCode = string.IsNullOrEmpty(productionLineBo.RestLocationCode) ? productionLineBo.InputLocationCode : productionLineBo.RestLocationCode;
                        inventoryProvider.MoveInventoryToLocation(productionLineCode, restLocationCode, ((int)SboObjectType.ProductionOrders).ToString(), productionOrder, null, currentProductionBatch.HasValue ? currentProductionBatch.Value.ToString() : null, null);
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Returns stock from the pick-to location to the rest location for one production order.
        /// productionOrder must have a value, because .Value is read unconditionally and a null
        /// would throw InvalidOperationException. Logistic units linked to the order as prepared
        /// components are skipped in both branches, so they stay at pick-to. At most one move
        /// document is created, and only when it has lines.
        /// </summary>
        public void MoveStockToRestLocationFromPickToLocation(string productionLineCode, int? productionOrder, Collection<string> listOfItemCodes)
        {
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var productionLineBo = this.GetBO(productionLineCode))
                {
                    if (productionLineBo != null && productionLineBo.IsActive)
                    {
                        var inventoryProvider = new TordeniaInventoryProvider(this.Connection);
                        TordeniaOseStorageLocationProvider locationProvider = new TordeniaOseStorageLocationProvider(Connection);
                        var restLocationCode = string.IsNullOrEmpty(productionLineBo.RestLocationCode) ? productionLineBo.InputLocationCode : productionLineBo.RestLocationCode;
                        // Pick-to falls back to the input location in the same way that rest does.
                        var pickToLocationCode = string.IsNullOrEmpty(productionLineBo.PickToLocationCode) ? productionLineBo.InputLocationCode : productionLineBo.PickToLocationCode;

                        // Locked content is moved only when locking is enabled and a pick-to
                        // location is explicitly set. Example: LockPickedItemsForPickTo is true
                        // but PickToLocationCode is empty, so pick-to resolves to the input
                        // location and the unlocked FEFO branch runs.
                        bool moveLockedContent = productionLineBo.LockPickedItemsForPickTo && !string.IsNullOrEmpty(productionLineBo.PickToLocationCode);

                        TordeniaProductionOrderPreparedComponentProvider linkedLogisticUnitProvider = new TordeniaProductionOrderPreparedComponentProvider(this.Connection);
                        Collection<int> listOfLinkedLogisticUnits = linkedLogisticUnitProvider.GetLinkedLuidsForItem(productionOrder.Value);

                        // Unlocked branch: takes the FEFO inventory at the pick-to location for
                        // the listed items and builds one move line per inventory row, referencing
                        // the production order as base document.
                        if (!moveLockedContent)
                        {
                            using (TordeniaInventoryView inventory = inventoryProvider.GetInventoryForFEFO(pickToLocationCode, null, listOfItemCodes, null, null, null, null, null, false))
                            {
                                TordeniaMoveProvider tordeniaMoveProvider = new TordeniaMoveProvider(this.Connection);

                                using (TordeniaMove move = tordeniaMoveProvider.GetNewBO())
                                {
                                    while (!inventory.EoF)
                                    {
                                        // The row is skipped by advancing the cursor before
                                        // continue; without MoveNext the loop would read the same
                                        // row forever.
                                        if (inventory.LUID.HasValue && listOfLinkedLogisticUnits != null && listOfLinkedLogisticUnits.Contains(inventory.LUID.Value))
                                        {
                                            inventory.MoveNext();
                                            continue;
                                        }

                                        var line = tordeniaMoveProvider.GetNewAddedLine(move);

                                        line.ItemTransactionalInfoKey = inventory.ItemTransactionalKey;
                                        line.DestinationLogisticUnitIdentKey = inventory.LUID;
                                        line.DestinationStorageLocationCode = restLocationCode;
                                        // The destination quality status is derived from the
                                        // target location and the source status, and is not copied
                                        // as-is.
                                        line.DestinationQualityStatusCode = locationProvider.GetQualityStatusForLocation(line.DestinationStorageLocationCode, inventory.QualityStatusCode);
                                        line.IsLogisticCarrier = false;
                                        line.ItemCode = inventory.ItemCode;
                                        line.ItemDescription = inventory.ItemName;
                                        line.Quantity = inventory.Quantity;
                                        line.SourceLogisticUnitIdentKey = inventory.LUID;
                                        line.SourceQualityStatusCode = inventory.QualityStatusCode;
                                        line.SourceStorageLocationCode = pickToLocationCode;
                                        line.QuantityPerUom = 1;
                                        line.Uom = inventory.Uom;
                                        line.Uom2 = inventory.Uom2;
                                        line.QuantityUom2 = inventory.QuantityUom2;
                                        line.Information1 = null;
                                        line.BaseEntry = productionOrder;
                                        line.BaseLine = null;
                                        line.BaseType = ((int)SboObjectType.ProductionOrders).ToString();

                                        inventory.MoveNext();
                                    }

                                    // AddBO is skipped for an empty move, so a pick-to location
                                    // with nothing to return creates no document.
                                    if (move.Lines.Count > 0)
                                    {
                                        tordeniaMoveProvider.AddBO(move);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Locked branch: reads the production order's locking details and
                            // moves only those located at pick-to, keeping each detail's own base
                            // document references rather than setting the production order.
                            TordeniaInventoryLockingDetailProvider lockingDetailsProvider = new TordeniaInventoryLockingDetailProvider(this.Connection);

                            TordeniaItemAllConnectionsProvider provider = new TordeniaItemAllConnectionsProvider(this.Connection);
                            // Loads item info for the listed items into the cache, which
                            // GetCachedItemInfo reads below for each line's description and
                            // inventory unit of measure.
                            provider.GetCachedItemInfoInDictionary(listOfItemCodes);

                            using (var lockingDetails = lockingDetailsProvider.GetInventoryLockingDetailsByBase(((int)SboObjectType.ProductionOrders).ToString(), productionOrder.Value, null, true))
                            {
                                TordeniaMoveProvider tordeniaMoveProvider = new TordeniaMoveProvider(this.Connection);

                                using (TordeniaMove move = tordeniaMoveProvider.GetNewBO())
                                {
                                    // Only details at the pick-to location are handled; the
                                    // linked-unit check comes after the location check, so details
                                    // elsewhere are ignored either way.
                                    foreach (TordeniaInventoryLockingDetail lockingDetail in lockingDetails)
                                    {
                                        if (lockingDetail.StorageLocationCode == pickToLocationCode)
                                        {
                                            if (lockingDetail.LogisticUnitIdentKey.HasValue && listOfLinkedLogisticUnits != null && listOfLinkedLogisticUnits.Contains(lockingDetail.LogisticUnitIdentKey.Value))
                                            {
                                                continue;
                                            }

                                            var line = tordeniaMoveProvider.GetNewAddedLine(move);

                                            line.ItemTransactionalInfoKey = lockingDetail.ItemTransactionalInfoKey;
                                            line.DestinationLogisticUnitIdentKey = lockingDetail.LogisticUnitIdentKey;
                                            line.DestinationStorageLocationCode = restLocationCode;
                                            line.DestinationQualityStatusCode = locationProvider.GetQualityStatusForLocation(line.DestinationStorageLocationCode, lockingDetail.QualityStatusCode);
                                            line.IsLogisticCarrier = false;
                                            line.ItemCode = lockingDetail.ItemCode;
                                            line.ItemDescription = provider.GetCachedItemInfo(lockingDetail.ItemCode).Description;
                                            line.Quantity = lockingDetail.Quantity;
                                            line.SourceLogisticUnitIdentKey = lockingDetail.LogisticUnitIdentKey;
                                            line.SourceQualityStatusCode = lockingDetail.QualityStatusCode;
                                            line.SourceStorageLocationCode = pickToLocationCode;
                                            line.QuantityPerUom = 1;
                                            line.Uom = provider.GetCachedItemInfo(lockingDetail.ItemCode).InventoryUom;
                                            line.Uom2 = lockingDetail.Uom2;
                                            line.QuantityUom2 = lockingDetail.QuantityUom2;
                                            line.Information1 = null;
                                            line.BaseEntry = lockingDetail.BaseEntry;
                                            line.BaseLine = lockingDetail.BaseLine;
                                            line.BaseType = lockingDetail.BaseType;

                                            // Each moved detail's lock is deleted once its move
                                            // line is built. Because this shares the surrounding
                                            // transaction scope, the deletions and the move
                                            // document are committed together.
                                            lockingDetailsProvider.DeleteBO(lockingDetail);
                                        }
                                    }

                                    if (move.Lines.Count > 0)
                                    {
                                        tordeniaMoveProvider.AddBO(move);
                                    }
                                }
                            }
                        }
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Moves all inventory from the input location onto the production line's own location.
        /// When allowed and the rest code differs from the input code, the rest location is emptied
        /// onto the line as well. Nothing happens for a missing or inactive line.
        /// </summary>
        public void MoveAllStockFromInputToProductionLine(string productionLineCode, bool allowToMoveFromRestLocation)
        {
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var productionLineBo = this.GetBO(productionLineCode))
                {
                    if (productionLineBo != null && productionLineBo.IsActive)
                    {
                        var inventoryProvider = new TordeniaInventoryProvider(this.Connection);
                        
                        inventoryProvider.MoveInventoryToLocation(productionLineBo.InputLocationCode, productionLineCode);

                        // Ordinal string comparison; when rest equals input, the same location is
                        // not moved a second time.
                        if (allowToMoveFromRestLocation && productionLineBo.RestLocationCode != productionLineBo.InputLocationCode)
                        {
                            inventoryProvider.MoveInventoryToLocation(productionLineBo.RestLocationCode, productionLineCode);
                        }
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Item-filtered version of MoveAllStockFromInputToProductionLine. When a production order
        /// entry is given, both moves reference it as a production order document; otherwise the
        /// reference is null.
        /// </summary>
        public void MoveItemsFromInputToProductionLine(string productionLineCode, Collection<string> listOfItemCodesToMove, bool allowToMoveFromRestLocation, int? productionOrderDocEntry)
        {
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var productionLineBo = this.GetBO(productionLineCode))
                {
                    if (productionLineBo != null && productionLineBo.IsActive)
                    {
                        var inventoryProvider = new TordeniaInventoryProvider(this.Connection);

                        inventoryProvider.MoveItemsToLocation(productionLineBo.InputLocationCode, productionLineCode,
                            listOfItemCodesToMove, productionOrderDocEntry == null ? null : new DocumentRef(SboObjectType.ProductionOrders, productionOrderDocEntry.Value));

                        if (allowToMoveFromRestLocation && productionLineBo.RestLocationCode != productionLineBo.InputLocationCode)
                        {
                            inventoryProvider.MoveItemsToLocation(productionLineBo.RestLocationCode, productionLineCode,
                                listOfItemCodesToMove, productionOrderDocEntry == null ? null : new DocumentRef(SboObjectType.ProductionOrders, productionOrderDocEntry.Value));
                        }
                    }
                }

                scope.Complete();
            }
        }

        // is the location assigned to a production/order processing line
        public bool ContainsLocationForProductLine(string locationCode)
        {
            string cmd = SboCommands.GetQueryGetProductionLinesForLocation(locationCode, this.Connection.DbCultureInfo);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, cmd, this.Connection))
            {
                return (!rs.EoF);
            }
        }

        /// <summary>
        /// True when the query's first column of the first row is a positive count; no rows gives
        /// false.
        /// </summary>
        public bool IsInputLocationOfBeasProductionLine(string locationCode)
        {
            string cmd = SboCommands.GetQueryIsInputLocationOfBeasProductionLine(locationCode, this.Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, cmd, this.Connection))
            {
                return (!rs.EoF) && rs.GetTypedValue<int>(0) > 0;
            }
        }
    } //end of class TordeniaOseProductionLineProvider
} //end of namespace Fensanix.Sbo.Logex.Data.Providers
