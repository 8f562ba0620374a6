/*
 * Builds picking suggestions for production orders. For one order line it works out how much
 * quantity still has to be picked, then walks a free-stock query and turns each usable stock slot
 * into a PickingItemInfo; the Beas path first walks the line's reservations. Both paths apply the
 * same chain of checks: disallowed storage locations, LUIDs allowed or excluded by
 * prepared-component mappings, permitted batches, the quantity CheckFreeStockAll reports as
 * available, and moves the caller already holds in memory. A best-before option on the line
 * decides which expiry date goes with the stock query. The single-item methods call the list
 * methods with a limit of one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.PickingForProductionController
{
    /// <summary>
    /// Connection comes from the SboProvider base, either set by the second constructor or left to
    /// the base. Every provider this class builds uses it, except the production order provider,
    /// which is given SboConnection.
    /// </summary>
    public class PickingForProductionController : SboProvider, IPickingForProductionController
    {
        /// <summary>
        /// Logger for the class. In this file it is used only when running the Beas reservation
        /// query.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Leaves Connection to whatever the base class provides, so it must be set before any
        /// picking method runs.
        /// </summary>
        public PickingForProductionController()
        {
        }

        /// <summary>
        /// Binds the controller to an existing connection, which the providers created in each
        /// method then share.
        /// </summary>
        public PickingForProductionController(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Returns the first suggestion of GetItemsToPick with a limit of one and no LUID filter,
        /// or null if that call yields nothing. This covers the null result when no quality status
        /// allows picking.
        /// </summary>
        public PickingItemInfo GetItemToPick(TordeniaDictionary<string, TordeniaParameterValue> parameters, int productionOrderDocEntry, int productionOrderLineNum, double inMemoryQuantityAlreadyPicked, Collection<MoveItemInfo> moveItemsInMemory, bool isContinuousPicking)
        {
            // Passing 1 as numberOfItems makes the stock loop stop after the first accepted slot,
            // so only one provider round trip per candidate is spent.
            var itemInfos = GetItemsToPick(parameters, productionOrderDocEntry, productionOrderLineNum, inMemoryQuantityAlreadyPicked, 1, null, moveItemsInMemory, isContinuousPicking);
            if (itemInfos != null && itemInfos.Count > 0)
            {
                return itemInfos[0];
            }
            return null;
        }

        /// <summary>
        /// Produces up to numberOfItems suggestions for one line of a production order. A
        /// numberOfItems of zero or less means no limit. Returns an empty collection if the order
        /// is not found, and null (not an empty collection) if no quality status may be picked for
        /// production. It works in three steps: derive the remaining quantity and the filters from
        /// the order line, build the free-stock query parameters including the expiry date, then
        /// filter the stock rows one by one.
        /// </summary>
        public Collection<PickingItemInfo> GetItemsToPick(TordeniaDictionary<string, TordeniaParameterValue> parameters, int productionOrderDocEntry, int productionOrderLineNum,
            double inMemoryQuantityAlreadyPicked, int numberOfItems, int? luid, Collection<MoveItemInfo> moveItemsInMemory, bool isContinuousPicking)
        {
            // The sort order comes from the PFP-ORDB parameter and falls back to
            // FEFO_LUID_PickProduction, both as a string default and as the enum default of the
            // convertor.
            var orderBy = TordeniaFreeStockOrderByConvertor.GetFreeStockOrderByParam(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PFP-ORDB", "FEFO_LUID_PickProduction"), FreeStockOrderBy.FEFO_LUID_PickProduction);

            var result = new Collection<PickingItemInfo>();

            var prdOrderProvider = new TordeniaProductionOrderProvider(SboConnection);
            var invProvider = new TordeniaInventoryProvider(Connection);
            var itemProvider = new TordeniaItemAllConnectionsProvider(Connection);

            // Stays null until a matching order line (or, for disassembly, the order's own item)
            // is read. Later steps dereference it for the item code, extra percentage, description
            // and barcode.
            TordeniaItemInfo itemInfo = null;

            // Default expiry rule. Only a matching line of a non-disassembly order overrides it,
            // so disassembly orders always use DueDateAndShelfLife.
            var bestBeforeDateOption = TordeniaPickProdBestBeforeDateOption.DueDateAndShelfLife;
            var processedItemsCount = 0;
            // The order business object is disposed when the using block ends. Every return inside
            // the block still releases it.
            using (var prdOrder = prdOrderProvider.GetBO(productionOrderDocEntry))
            {
                if (prdOrder == null)
                {
                    return result;
                }
                // Only stock in these quality statuses is searched. An empty or missing list ends
                // the method with null before any stock is read.
                var qualityStatusCodes = new TordeniaQualityStatusProvider(Connection).GetQualityStatusesCanBePickedForProductionAsCollection();
                if (qualityStatusCodes == null || qualityStatusCodes.Count == 0)
                {
                    return null;
                }
                // The production line code of the order picks the warehouse whose code limits the
                // stock search.
                var warehouse = new TordeniaOseProvider(Connection).GetTordeniaWarehouseInfo(prdOrder.ProductionLineCode);
                Collection<string> listOfBatchNumbers = null;
                double quantityToPick = 0;

                // Both lists start empty. They stay empty for disassembly orders, which means no
                // LUID restriction from component mappings.
                Collection<int> allowedLuids_byComponentMapping = new Collection<int>();
                Collection<int> notAllowedLuids_byComponentMapping = new Collection<int>();

                if (prdOrder.Type != SboProductionOrderType.Disassembly)
                {
                    // Every line is scanned, not just the first match. If several lines carried
                    // the same LineNum, the last one would set the quantity, batches, mappings and
                    // option, while itemInfo keeps the first item fetched.
                    foreach (TordeniaProductionOrderLine line in prdOrder.Lines)
                    {
                        if (line.LineNum == productionOrderLineNum)
                        {
                            if (itemInfo == null)
                            {
                                itemInfo = itemProvider.GetCachedItemInfo(line.ItemCode);
                            }
                            if (!string.IsNullOrEmpty(line.BatchesToPick))
                            {
                                listOfBatchNumbers = new Collection<string>();
                                // BatchesToPick is a pipe-separated list. For example "B1|B2"
                                // gives B1 and B2, and "B1||B2" also adds an empty entry. A null
                                // or empty field leaves the list null, which IsBatchNumberAllowed
                                // treats as no restriction.
                                string[] batches = line.BatchesToPick.Split('|');
                                foreach (string batch in batches)
                                {
                                    listOfBatchNumbers.Add(batch);
                                }
                            }
                            // Continuous picking asks for the full planned quantity plus the extra
                            // percentage each time, ignoring what has been picked. Otherwise the
                            // already picked quantity and the caller's in-memory picked quantity
                            // are subtracted.
                            if (isContinuousPicking)
                            {
                                quantityToPick = line.PlannedQuantity +
                                                 (line.PlannedQuantity * (itemInfo.AdditionalPickForProductionPercentage / 100));
                            }
                            else
                            {
                                // Worked example: planned 100, extra percentage 100, picked 30,
                                // in-memory 20 gives 100 + 100 - 30 - 20 = 150.
                                quantityToPick = line.PlannedQuantity +
                                                 (line.PlannedQuantity * (itemInfo.AdditionalPickForProductionPercentage / 100)) - line.QuantityPicked -
                                                 inMemoryQuantityAlreadyPicked;
                            }
                            // Moves already prepared in memory for this same line reduce the
                            // remaining quantity further. Moves for other lines are ignored here
                            // but still count later when stock availability is checked.
                            if (moveItemsInMemory != null)
                            {
                                foreach (var itemInMemory in moveItemsInMemory)
                                {
                                    if (itemInMemory.BaseLine == productionOrderLineNum)
                                    {
                                        quantityToPick -= itemInMemory.Quantity;
                                    }
                                }
                            }

                            // Links between prepared components and LUIDs. One list restricts
                            // picking to linked LUIDs for this order and item; the other lists
                            // LUIDs of the item that are not linked to this order and must be
                            // skipped.
                            var provider = new TordeniaProductionOrderPreparedComponentProvider(Connection);
                            allowedLuids_byComponentMapping = provider.GetLinkedLuidsForItem(productionOrderDocEntry, line.ItemCode);
                            notAllowedLuids_byComponentMapping = provider.GetLinkedLuidsForItemNotLinkedToPRD(productionOrderDocEntry, line.ItemCode);

                            bestBeforeDateOption = line.BestBeforeDateOption;
                        }
                    }
                }
                else
                {
                    // A disassembly order picks the order's own item, using header quantities
                    // instead of a line.
                    itemInfo = itemProvider.GetCachedItemInfo(prdOrder.ItemCode);
                    if (isContinuousPicking)
                    {
                        quantityToPick = prdOrder.PlannedQuantity +
                                         (prdOrder.PlannedQuantity * (itemInfo.AdditionalPickForProductionPercentage / 100));
                    }
                    else
                    {
                        quantityToPick = prdOrder.PlannedQuantity + (prdOrder.PlannedQuantity * (itemInfo.AdditionalPickForProductionPercentage / 100)) -
                                         prdOrder.QuantityPicked - inMemoryQuantityAlreadyPicked;
                    }
                    // Unlike the component branch, every in-memory move is subtracted here,
                    // whatever its BaseLine.
                    if (moveItemsInMemory != null)
                    {
                        foreach (var itemInMemory in moveItemsInMemory)
                        {
                            quantityToPick -= itemInMemory.Quantity;
                        }
                    }
                }

                // Stock is grouped per LUID, so each row read below is one logistic unit (or
                // unitless slot) of the item.
                var param = new GetFreeStockParams();
                param.GroupingLevel = InventoryGroupingLevel.LUID;
                param.OrderBy = orderBy;
                param.ItemCode = itemInfo.ItemCode;
                param.QualityStatusCodes = qualityStatusCodes;
                // A null luid searches all units; a value restricts the search to that one unit.
                param.LogisticUnitIdentificationKey = luid;
                param.TordeniaWarehouseCode = warehouse.TordeniaWarehouseCode;

                // Chooses the reference date against which expired stock is excluded.
                // GetExpiredStock is false in every branch except a disassembly order without a
                // best-before date, where it is left null.
                switch (bestBeforeDateOption)
                {
                    // Picking date: uses the current time and sets
                    // AddShelfLifeToDateToGetExpiredStock so the shelf life is applied to it.
                    case TordeniaPickProdBestBeforeDateOption.PickDate:
                        param.DateToGetExpiredStock = DateTime.Now;
                        param.AddShelfLifeToDateToGetExpiredStock = true;
                        param.GetExpiredStock = false;
                        break;
                    // Uses the finished product's best-before date as is when the order has one.
                    // Otherwise it falls back to the same due-date rule as the default branch,
                    // except for disassembly orders.
                    case TordeniaPickProdBestBeforeDateOption.BestBeforeDateFinishedProductAndShelfLife:
                        if (prdOrder.BestBeforeDate != null && prdOrder.BestBeforeDate.HasValue)
                        {
                            param.DateToGetExpiredStock = prdOrder.BestBeforeDate;
                            param.AddShelfLifeToDateToGetExpiredStock = false;
                            param.GetExpiredStock = false;
                        }
                        else
                        {
                            if (prdOrder.Type == SboProductionOrderType.Disassembly)
                            {
                                param.GetExpiredStock = null;
                            }
                            else
                            {
                                // Shelf life is looked up for the produced item, the order's
                                // business partner and the customer's country. The country is
                                // known only for sales-order-based orders.
                                int? shelfLifeInDays = itemProvider.GetShelfLifeInDays(prdOrder.ItemCode, prdOrder.CardCode, GetCountryCodeForProductionOrder(prdOrder));
                                if (shelfLifeInDays.HasValue)
                                {
                                    param.DateToGetExpiredStock = prdOrder.DueDate.AddDays(shelfLifeInDays.Value);
                                    param.AddShelfLifeToDateToGetExpiredStock = false;
                                }
                                else
                                {
                                    param.DateToGetExpiredStock = prdOrder.DueDate;
                                    param.AddShelfLifeToDateToGetExpiredStock = true;
                                }
                                param.GetExpiredStock = false;
                            }
                        }
                        break;
                    // Worked example: due date the 10th and a shelf life of 30 days found for the
                    // item, partner and country gives a reference date of the 10th plus 30 days
                    // with no further shelf life added. If no shelf life is found, the due date is
                    // used and the flag is set instead.
                    case TordeniaPickProdBestBeforeDateOption.DueDateAndShelfLife:
                    default:
                        int? days = itemProvider.GetShelfLifeInDays(prdOrder.ItemCode, prdOrder.CardCode, GetCountryCodeForProductionOrder(prdOrder));
                        if (days.HasValue)
                        {
                            param.DateToGetExpiredStock = prdOrder.DueDate.AddDays(days.Value);
                            param.AddShelfLifeToDateToGetExpiredStock = false;
                        }
                        else
                        {
                            param.DateToGetExpiredStock = prdOrder.DueDate;
                            param.AddShelfLifeToDateToGetExpiredStock = true;
                        }
                        param.GetExpiredStock = false;
                        break;
                }

                param.CardCode = prdOrder.CardCode;
                // Locations configured as not allowed for this production line. Rows in them are
                // skipped before any other check.
                var disallowedLocationCodes = prdOrderProvider.GetDisallowedLocationsForPickingForProduction(prdOrder.ProductionLineCode);

                // The stock recordset is disposed when the using block ends, including when the
                // item limit breaks the loop.
                using (var freeStock = invProvider.GetFreeStock<TordeniaGetFreeStockDetailView>(param))
                {
                    while (!freeStock.EoF)
                    {
                        // first, check if location is not in disallowed locations
                        if (!disallowedLocationCodes.Contains(freeStock.StorageLocation))
                        {
                            // check if component linked to items are limited
                            if (allowedLuids_byComponentMapping.Count > 0)
                            {
                                // With a non-empty allowed list, rows without a LUID are skipped
                                // as well. MoveNext must run before continue because the MoveNext
                                // at the bottom of the loop is bypassed; without it the loop would
                                // never advance.
                                if (freeStock.LogUnitIdentKey == null || !allowedLuids_byComponentMapping.Contains(freeStock.LogUnitIdentKey.Value))
                                {
                                    // skip if not allowed
                                    freeStock.MoveNext();
                                    continue;
                                }
                            }
                            // The not-allowed LUID check sits inside the batch check, so rows with
                            // a disallowed batch are skipped either way and reach the shared
                            // MoveNext at the bottom.
                            if (IsBatchNumberAllowed(listOfBatchNumbers, freeStock.BatchNumber))
                            {
                                // check if luid is in not allowed component
                                if (freeStock.LogUnitIdentKey != null && notAllowedLuids_byComponentMapping.Contains(freeStock.LogUnitIdentKey.Value))
                                {
                                    // skip if not allowed
                                    freeStock.MoveNext();
                                    continue;
                                }

                                // quantityToPick is not reduced as suggestions are added, so each
                                // row is capped against the full remaining quantity on its own. If
                                // quantityToPick is zero or negative, nothing can pass the
                                // positive check below and the result stays empty.
                                var quantityToPickFromThisItem = Math.Min(quantityToPick, freeStock.Quantity);

                                // check if it is not in create production proposal in memory or reserved by another logex
                                double availableFreeStockQuantity;
                                // Returns through the out parameter how much of this exact slot
                                // (warehouse, item, quality status, transactional key, LUID and
                                // location) is still free for picking. The result further caps the
                                // suggestion.
                                prdOrderProvider.CheckFreeStockAll(freeStock.TordeniaWarehouseCode, freeStock.ItemCode, freeStock.QualityStatusCode, freeStock.ItemTransactionalInfoKey, 1, out availableFreeStockQuantity, freeStock.LogUnitIdentKey, freeStock.StorageLocation);
                                // Moves the caller already holds for the same item, transactional
                                // key, source LUID, location and quality status are taken off the
                                // availability. Worked example: remaining 30, row 50, available
                                // 40, in-memory 25 on that slot gives availability 15 and a
                                // suggestion of 15.
                                if (moveItemsInMemory != null && availableFreeStockQuantity > 0)
                                {
                                    // check if it is not in create production proposal in memory
                                    foreach (var itemInMemory in moveItemsInMemory)
                                    {
                                        if (itemInMemory.ItemCode == freeStock.ItemCode &&
                                            itemInMemory.ItemTransactionalInfoKey == freeStock.ItemTransactionalInfoKey &&
                                            itemInMemory.SourceLogisticUnitIdentKey == freeStock.LogUnitIdentKey &&
                                            itemInMemory.SourceLocationCode == freeStock.StorageLocation &&
                                            itemInMemory.SourceQualityStatusCode == freeStock.QualityStatusCode)
                                        {
                                            availableFreeStockQuantity -= itemInMemory.Quantity;
                                        }
                                    }
                                }

                                quantityToPickFromThisItem = Math.Min(quantityToPickFromThisItem, availableFreeStockQuantity);

                                if (quantityToPickFromThisItem > 0)
                                {
                                    var item = new PickingItemInfo();
                                    // Each suggestion carries the whole remaining quantity, not
                                    // its own share, so the caller can compare it with what it
                                    // picks.
                                    item.TotalQuantityToPick = quantityToPick;
                                    item.BatchNumber = freeStock.BatchNumber;
                                    item.BestBeforeDate = freeStock.BestBeforeDate;
                                    item.ItemTransactionalInfoKey = freeStock.ItemTransactionalInfoKey;
                                    item.ItemCode = freeStock.ItemCode;
                                    item.ItemDescription = itemInfo.Description;
                                    item.CustomItemDescription = itemInfo.CustomItemDescription;
                                    item.LocationCode = freeStock.StorageLocation;
                                    item.LogisticUnitIdentKey = freeStock.LogUnitIdentKey;
                                    item.Quantity = quantityToPickFromThisItem;
                                    if (item.LogisticUnitIdentKey != null)
                                    {
                                        // Only rows with a LUID are checked for being a full
                                        // single-item pallet at this quantity. The flag stays at
                                        // its default otherwise.
                                        item.IsFullPallet = invProvider.IsFullMonoPallet(item.LogisticUnitIdentKey.Value, item.ItemCode, item.Quantity);
                                    }
                                    item.QualityStatusCode = freeStock.QualityStatusCode;
                                    item.SSCC = freeStock.SSCC;
                                    item.Uom = freeStock.Uom;
                                    // Quantities are always in the stock row's unit with a factor
                                    // of one, and no second unit is set.
                                    item.QuantityPerUom = 1;
                                    item.ItemBarcode = TordeniaItemAllConnectionsProvider.GetSalesBarcode(itemInfo);
                                    item.InventoryUom = itemInfo.InventoryUom;
                                    item.Uom2 = null;
                                    item.QuantityUom2 = null;

                                    result.Add(item);

                                    ++processedItemsCount;
                                    // The item limit counts accepted suggestions only. A
                                    // numberOfItems of zero or less never breaks, so all rows are
                                    // read.
                                    if (processedItemsCount >= numberOfItems && numberOfItems > 0)
                                    {
                                        // Leaves the while loop; the using blocks then dispose the
                                        // stock and the order before the result is returned.
                                        break;
                                    }
                                }
                            }
                        }
                        freeStock.MoveNext();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same single-item wrapper as GetItemToPick, over the Beas variant. It returns the first
        /// suggestion or null.
        /// </summary>
        public PickingItemInfo GetItemToPickForBeasProduction(TordeniaDictionary<string, TordeniaParameterValue> parameters, BeasProductionOrderInfo beasProduction, double inMemoryQuantityAlreadyPicked, Collection<MoveItemInfo> moveItemsInMemory, bool isContinuousPicking)
        {
            var itemInfos = GetItemsToPickForBeasProduction(parameters, beasProduction, inMemoryQuantityAlreadyPicked, 1, null, moveItemsInMemory, isContinuousPicking);
            if (itemInfos != null && itemInfos.Count > 0)
            {
                return itemInfos[0];
            }
            return null;
        }

        /// <summary>
        /// Beas variant of GetItemsToPick. It takes the order data ready-made, then offers the
        /// line's reservations before free stock. Returns null if no quality status may be picked;
        /// otherwise a possibly empty collection. A numberOfItems of zero or less again means no
        /// limit.
        /// </summary>
        public Collection<PickingItemInfo> GetItemsToPickForBeasProduction(TordeniaDictionary<string, TordeniaParameterValue> parameters, BeasProductionOrderInfo beasProduction,
            double inMemoryQuantityAlreadyPicked, int numberOfItems, int? luid, Collection<MoveItemInfo> moveItemsInMemory, bool isContinuousPicking)
        {
            var orderBy = TordeniaFreeStockOrderByConvertor.GetFreeStockOrderByParam(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PFP-ORDB", "FEFO_LUID_PickProduction"), FreeStockOrderBy.FEFO_LUID_PickProduction);

            var result = new Collection<PickingItemInfo>();

            var prdOrderProvider = new TordeniaProductionOrderProvider(SboConnection);
            var invProvider = new TordeniaInventoryProvider(Connection);
            var itemProvider = new TordeniaItemAllConnectionsProvider(Connection);

            var processedItemsCount = 0;
            var qualityStatusCodes = new TordeniaQualityStatusProvider(Connection).GetQualityStatusesCanBePickedForProductionAsCollection();
            if (qualityStatusCodes == null || qualityStatusCodes.Count == 0)
            {
                return null;
            }
            Collection<string> listOfBatchNumbers = null;
            // SelectedProductionOrderLineNum is used as an index into Lines, so it must be a valid
            // position in that collection.
            var selectedLine = beasProduction.Lines[beasProduction.SelectedProductionOrderLineNum];
            var itemInfo = itemProvider.GetCachedItemInfo(selectedLine.ItemCode);
            // Continuous picking is not considered here; the quantity already at input is always
            // subtracted. Worked example: planned 40, extra percentage 100, at input 30 gives 40 *
            // 2 - 30 = 50.
            var quantityToPick = (selectedLine.PlannedQuantity * (1 + itemInfo.AdditionalPickForProductionPercentage / 100)) - selectedLine.QuantityAtInput;

            if (moveItemsInMemory != null)
            {
                foreach (var itemInMemory in moveItemsInMemory)
                {
                    // Only in-memory moves booked on the selected line reduce the remaining
                    // quantity.
                    if (itemInMemory.BaseLine == beasProduction.SelectedProductionOrderLineNum)
                    {
                        quantityToPick -= itemInMemory.Quantity;
                    }
                }
            }

            var preparedCompProvider = new TordeniaProductionOrderPreparedComponentProvider(Connection);
            // Same LUID restriction and exclusion lists as for standard orders, keyed by the
            // order's DocEntry and the line item.
            Collection<int> allowedLuids_byComponentMapping = preparedCompProvider.GetLinkedLuidsForItem(beasProduction.ProductionOrderDocEntry, selectedLine.ItemCode);
            Collection<int> notAllowedLuids_byComponentMapping = preparedCompProvider.GetLinkedLuidsForItemNotLinkedToPRD(beasProduction.ProductionOrderDocEntry, selectedLine.ItemCode);

            var param = new GetFreeStockParams();
            param.GroupingLevel = InventoryGroupingLevel.LUID;
            param.OrderBy = orderBy;
            param.ItemCode = itemInfo.ItemCode;
            param.QualityStatusCodes = qualityStatusCodes;
            param.LogisticUnitIdentificationKey = luid;
            param.TordeniaWarehouseCode = beasProduction.TordeniaWarehouseCode;

            int? shelfLifeInDays = null;
            // A shelf life on the order itself wins and is cast to int, so any fraction is
            // dropped. Only without one, and only when a customer country is known, is it looked
            // up for the produced item and partner. Otherwise it stays null.
            if (beasProduction.ShelfLifeInDays != null)
            {
                shelfLifeInDays = (int)beasProduction.ShelfLifeInDays.Value;
            }
            else if (!string.IsNullOrEmpty(beasProduction.CustomerCountry))
            {
                shelfLifeInDays = itemProvider.GetShelfLifeInDays(beasProduction.ProdItemCode, beasProduction.CardCode, beasProduction.CustomerCountry);
            }

            // Only two cases exist: picking date, or the due-date rule as default for every other
            // option.
            switch (selectedLine.BestBeforeDateOption)
            {
                case TordeniaPickProdBestBeforeDateOption.PickDate:
                    param.DateToGetExpiredStock = DateTime.Now;
                    param.AddShelfLifeToDateToGetExpiredStock = true;
                    param.GetExpiredStock = false;
                    break;
                case TordeniaPickProdBestBeforeDateOption.DueDateAndShelfLife:
                default:
                    // The due date is moved by the shelf life only when both are known. Otherwise
                    // it uses the due date or, without one, the current time, and sets the flag to
                    // add shelf life.
                    if (beasProduction.DueDate != null && shelfLifeInDays != null)
                    {
                        param.DateToGetExpiredStock = beasProduction.DueDate.Value.AddDays(shelfLifeInDays.Value);
                        param.AddShelfLifeToDateToGetExpiredStock = false;
                    }
                    else
                    {
                        param.DateToGetExpiredStock = beasProduction.DueDate ?? DateTime.Now;
                        param.AddShelfLifeToDateToGetExpiredStock = true;
                    }
                    param.GetExpiredStock = false;
                    break;
            }

            param.CardCode = beasProduction.CardCode;
            var disallowedLocationCodes = prdOrderProvider.GetDisallowedLocationsForPickingForProduction(beasProduction.ProductionLineCode);

            // Reserved stock for this work order line is read first, so reserved units come ahead
            // of any free stock in the result.
            var sql = SboCommands.GetQueryGetBeasReservationsForWorkOrderLine(beasProduction, Connection.DbTool);
            using (ISboRecordset st = SboRecordsetHelper.RunQuery(s_log, sql, Connection))
            {
                while (!st.EoF)
                {
                    var storageLoc = st.GetTypedValue<string>("StorLocCode");
                    // Reservations in disallowed locations are skipped like free stock. LUID
                    // mappings, batches and CheckFreeStockAll are not applied to reserved rows.
                    if (!disallowedLocationCodes.Contains(storageLoc))
                    {
                        var item = new PickingItemInfo();
                        item.TotalQuantityToPick = quantityToPick;
                        item.BatchNumber = st.GetTypedValue<string>("BatchNumber");
                        item.BestBeforeDate = st.GetTypedValue<DateTime?>("BestBeforeDate");
                        item.ItemTransactionalInfoKey = st.GetTypedValue<int?>("ItemTransactionalInfoKey");
                        item.ItemCode = itemInfo.ItemCode;
                        item.ItemDescription = itemInfo.Description;
                        item.CustomItemDescription = itemInfo.CustomItemDescription;
                        item.LocationCode = storageLoc;
                        item.LogisticUnitIdentKey = st.GetTypedValue<int?>("LogUnitIdentKey");
                        item.QualityStatusCode = st.GetTypedValue<string>("QualityStatusCode");
                        // A reserved row offers its whole reserved quantity. It is not capped by
                        // the remaining quantity to pick.
                        item.Quantity = st.GetTypedValue<double>("Quantity");

                        // Only in-memory moves marked as Beas-reserved and matching the same item,
                        // transactional key, LUID, location and quality status use up a
                        // reservation. Worked example: reserved 20 with an in-memory reserved move
                        // of 20 leaves 0, so the row is dropped.
                        if (moveItemsInMemory != null && item.Quantity > 0)
                        {
                            // check if it is not in create production proposal in memory
                            foreach (var itemInMemory in moveItemsInMemory)
                            {
                                if (itemInMemory.ItemCode == item.ItemCode &&
                                    itemInMemory.ItemTransactionalInfoKey == item.ItemTransactionalInfoKey &&
                                    itemInMemory.SourceLogisticUnitIdentKey == item.LogisticUnitIdentKey &&
                                    itemInMemory.SourceLocationCode == storageLoc &&
                                    itemInMemory.SourceQualityStatusCode == item.QualityStatusCode &&
                                    itemInMemory.IsBeasReserved)
                                {
                                    item.Quantity -= itemInMemory.Quantity;
                                }
                            }
                        }
                        if (item.Quantity > 0)
                        {
                            // Reservation data is set only on reserved rows: the quantity still
                            // reserved and the reservation's internal key.
                            item.BeasReservedQuantity = item.Quantity;
                            item.LockingKeyOfBeasReservation = st.GetTypedValue<int>("InternalKey");
                            if (item.LogisticUnitIdentKey != null)
                            {
                                item.IsFullPallet = invProvider.IsFullMonoPallet(item.LogisticUnitIdentKey.Value, item.ItemCode, item.Quantity);
                            }
                            item.SSCC = st.GetTypedValue<string>("SSCC");
                            // Reserved rows use the item's inventory unit, because the reservation
                            // query gives no unit column here.
                            item.Uom = itemInfo.InventoryUom;
                            item.QuantityPerUom = 1;
                            item.ItemBarcode = TordeniaItemAllConnectionsProvider.GetSalesBarcode(itemInfo);
                            item.InventoryUom = itemInfo.InventoryUom;
                            item.Uom2 = null;
                            item.QuantityUom2 = null;

                            result.Add(item);

                            ++processedItemsCount;
                            if (processedItemsCount >= numberOfItems && numberOfItems > 0)
                            {
                                // Returning here when the limit is reached skips the free-stock
                                // query entirely; the reservation recordset is still disposed by
                                // its using block.
                                return result;
                            }
                        }
                    }
                    st.MoveNext();
                }
            }

            // Free stock is read only when the reservations did not fill the limit. It follows the
            // same filter chain as for standard orders.
            using (var freeStock = invProvider.GetFreeStock<TordeniaGetFreeStockDetailView>(param))
            {
                while (!freeStock.EoF)
                {
                    // first, check if location is not in disallowed locations
                    if (!disallowedLocationCodes.Contains(freeStock.StorageLocation))
                    {
                        // check if component linked to items are limited
                        if (allowedLuids_byComponentMapping.Count > 0)
                        {
                            if (freeStock.LogUnitIdentKey == null || !allowedLuids_byComponentMapping.Contains(freeStock.LogUnitIdentKey.Value))
                            {
                                // skip if not allowed
                                freeStock.MoveNext();
                                continue;
                            }
                        }
                        // No batch list is built in this method, so IsBatchNumberAllowed receives
                        // null here and accepts every batch.
                        if (IsBatchNumberAllowed(listOfBatchNumbers, freeStock.BatchNumber))
                        {
                            // check if luid is in not allowed component
                            if (freeStock.LogUnitIdentKey != null && notAllowedLuids_byComponentMapping.Contains(freeStock.LogUnitIdentKey.Value))
                            {
                                // skip if not allowed
                                freeStock.MoveNext();
                                continue;
                            }

                            var quantityToPickFromThisItem = Math.Min(quantityToPick, freeStock.Quantity);

                            // check if it is not in create production proposal in memory or reserved by another logex
                            double availableFreeStockQuantity;
                            prdOrderProvider.CheckFreeStockAll(freeStock.TordeniaWarehouseCode, freeStock.ItemCode, freeStock.QualityStatusCode, freeStock.ItemTransactionalInfoKey, 1, out availableFreeStockQuantity, freeStock.LogUnitIdentKey, freeStock.StorageLocation);
                            // Only in-memory moves not marked as Beas-reserved reduce free
                            // availability. Reserved moves were already set against reservations,
                            // so no move is counted against both.
                            if (moveItemsInMemory != null && availableFreeStockQuantity > 0)
                            {
                                // check if it is not in create production proposal in memory
                                foreach (var itemInMemory in moveItemsInMemory)
                                {
                                    if (itemInMemory.ItemCode == freeStock.ItemCode &&
                                        itemInMemory.ItemTransactionalInfoKey == freeStock.ItemTransactionalInfoKey &&
                                        itemInMemory.SourceLogisticUnitIdentKey == freeStock.LogUnitIdentKey &&
                                        itemInMemory.SourceLocationCode == freeStock.StorageLocation &&
                                        itemInMemory.SourceQualityStatusCode == freeStock.QualityStatusCode &&
                                        !itemInMemory.IsBeasReserved)
                                    {
                                        availableFreeStockQuantity -= itemInMemory.Quantity;
                                    }
                                }
                            }

                            quantityToPickFromThisItem = Math.Min(quantityToPickFromThisItem, availableFreeStockQuantity);

                            if (quantityToPickFromThisItem > 0)
                            {
                                var item = new PickingItemInfo();
                                item.TotalQuantityToPick = quantityToPick;
                                item.BatchNumber = freeStock.BatchNumber;
                                item.BestBeforeDate = freeStock.BestBeforeDate;
                                item.ItemTransactionalInfoKey = freeStock.ItemTransactionalInfoKey;
                                item.ItemCode = freeStock.ItemCode;
                                item.ItemDescription = itemInfo.Description;
                                item.CustomItemDescription = itemInfo.CustomItemDescription;
                                item.LocationCode = freeStock.StorageLocation;
                                item.LogisticUnitIdentKey = freeStock.LogUnitIdentKey;
                                item.Quantity = quantityToPickFromThisItem;
                                if (item.LogisticUnitIdentKey != null)
                                {
                                    item.IsFullPallet = invProvider.IsFullMonoPallet(item.LogisticUnitIdentKey.Value, item.ItemCode, item.Quantity);
                                }
                                item.QualityStatusCode = freeStock.QualityStatusCode;
                                item.SSCC = freeStock.SSCC;
                                item.Uom = freeStock.Uom;
                                item.QuantityPerUom = 1;
                                item.ItemBarcode = TordeniaItemAllConnectionsProvider.GetSalesBarcode(itemInfo);
                                item.InventoryUom = itemInfo.InventoryUom;
                                item.Uom2 = null;
                                item.QuantityUom2 = null;

                                result.Add(item);

                                ++processedItemsCount;
                                // The count carries over from the reservation loop, so reserved
                                // and free suggestions share one limit.
                                if (processedItemsCount >= numberOfItems && numberOfItems > 0)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    freeStock.MoveNext();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a country code only for orders created from a sales order with an origin entry
        /// set. For any other order it returns null, which the shelf-life lookup then receives as
        /// the country.
        /// </summary>
        public string GetCountryCodeForProductionOrder(TordeniaProductionOrder prd)
        {
            string resultCountry = null;

            if (prd.Origin == SboProductionOrderOriginTypes.SalesOrder)
            {
                if (prd.OriginAbs.HasValue)
                {
                    var provider = new TordeniaItemAllConnectionsProvider(Connection);
                    // The lookup is keyed by the order's own DocEntry, with true passed as a flag,
                    // not by the origin entry that was checked.
                    resultCountry = provider.GetCountryCodeForProductionOrder(prd.DocEntry, true);
                }
            }

            return resultCountry;
        }


        // Check if current logex is allowed to pick batch number. List of batch numbers is limited
        private static bool IsBatchNumberAllowed(Collection<string> listOfBatchNumbers, string batchNumber)
        {
            // A null or empty list means no batch restriction. Otherwise the batch must match an
            // entry exactly, so a null batch number passes only if the list holds null.
            return listOfBatchNumbers == null || listOfBatchNumbers.Count == 0 ||
                   listOfBatchNumbers.Contains(batchNumber);
        }

        #region definition

        /// <summary>
        /// Identifiers of the extension and its parameters. The order-by key carries the same
        /// PFP-ORDB suffix that GetItemsToPick reads from its parameter dictionary.
        /// </summary>
        public static class IDs
        {
            public const string ExtCode = "DEPIPRDC";
            public const string ExtParamOrderByFields = "DEPIPRDC.PFP-ORDB";
            public const string ExtParamCreateProposalForPicking = "DEPIPRDC.PPC_CPFP";
            public const string ExtParamAllowContinuousPicking = "DEPIPRDC.PPC_ACPI";
            public const string ExtParamForceAllIngredientsOnProposalBeforeCreatingPickList = "DEPIPRDC.PC-FIPP";
        }

        /// <summary>
        /// Parameter group names; only a general group is defined.
        /// </summary>
        public static class Grouping
        {
            public const string General = "General";
        }

        #endregion
    }
}
