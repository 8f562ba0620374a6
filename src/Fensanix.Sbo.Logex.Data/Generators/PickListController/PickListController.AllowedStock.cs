/*
 * Works out which free-stock lines a pick list may take for one item, and picks logistic carriers
 * into a pick list by creating move documents. GetListOfAllowedStock builds free-stock query
 * parameters from the pick list header and the requested inventory line. It subtracts what this
 * pick list has already picked and still holds in stock, and returns the remaining stock per
 * location. When the item has batch numbers, multiple batches are not allowed and a full quantity
 * is given, it narrows that list with GetListOfFreeStockByBatch, which changes the same parameter
 * object, so it runs only after the detail list is built. PickLogisticCarrier runs in one
 * transaction: it supplies a logistic unit key, finds or adds the carrier's pick list line, and
 * writes one move per free-stock row until the quantity is covered.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Utilities;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Generators.PickListController
{
    public partial class PickListController : SboProvider, IPickListController
    {
        /// <summary>
        /// Logger for the declaring type, passed to the recordset helper and the error factory
        /// below.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public static class Grouping
        {
            public const string General = "General";
            public const string Picking = "Picking";
            public const string ZonePicking = "ZonePicking";
            public const string AdHocPicking = "AdHocPicking";
            public const string MultiPicking = "MultiPicking";
            public const string PickingMultiPicking = "PickingMultiPicking";
            public const string NotAdHocPicking = "NotAdHocPicking";
            public const string Packing = "Packing";
            public const string PrepareCarts = "PrepareCarts";
        }

        /// <summary>
        /// Returns free-stock lines for invItemInfo's item whose quantities already have this pick
        /// list's picked-but-still-stored stock taken off. itemInfo may be null and is then loaded
        /// from the item cache. The result follows the FEFO order of the query, and each Quantity
        /// is the reduced free quantity, not the raw view value.
        /// </summary>
        public Collection<InventoryItemInfo> GetListOfAllowedStock(PickListControllerParameters parameters, int pickListDocEntry, InventoryItemInfo invItemInfo,
            string batchNumberToPick, TordeniaItemInfo itemInfo, double? fullQuantityToPick, bool forceSpecificLUID, bool isAdHocPicking, bool isProductionPicklist)
        {
            Collection<InventoryItemInfo> stockList = new Collection<InventoryItemInfo>();
            // This list is checked again per row below, on top of the ExcludeDisallowedLocations
            // flag sent to the query.
            Collection<string> listOfDisallowedLocations = GetDisallowedLocations(Connection);
            ReadOnlyCollection<string> listOfQualityStatuses;
            // A quality status on the requested line wins. Otherwise production pick lists use the
            // statuses usable for production, and all others use the shippable ones.
            if (!string.IsNullOrEmpty(invItemInfo.QualityStatusCode))
            {
                listOfQualityStatuses = new ReadOnlyCollection<string>(new[] { invItemInfo.QualityStatusCode });
            }
            else
            {
                var tordeniaQualityStatusProvider = new TordeniaQualityStatusProvider(Connection);
                listOfQualityStatuses = isProductionPicklist ? 
                    new ReadOnlyCollection<string>(tordeniaQualityStatusProvider.GetQualityStatusesCanBeUsedForProductionAsCollection()) : tordeniaQualityStatusProvider.GetQualityStatusesCanBeShippedAsCollection();
            }
            var pickListProvider = new TordeniaPickListProvider(Connection);
            // The result decides whether the per-batch filter at the end of the method runs.
            var isMultipleBatchNumbersAllowed = pickListProvider.IsMultipleBatchNumbersAllowed(pickListDocEntry, invItemInfo.ItemCode, null);

            var itemTransProvider = new TordeniaItemTransactionalBatchAttributeProvider(Connection);
            // A null list puts no limit on transactional keys: every check below lets a row
            // through when this list is null.
            var allowedItriList = itemTransProvider.GetListOfAllowedItriForPickListLine(pickListDocEntry, invItemInfo.ItemCode);

            // Declared outside the using block so the same object can be passed to
            // GetListOfFreeStockByBatch after the pick list object is disposed.
            GetFreeStockParams parameterss;
            using (var pickListObject = pickListProvider.GetBO(pickListDocEntry))
            {
                // Prepare parameters used by the query below
                Validate.IsNotNull(pickListObject, "PickListObject");
                parameterss = new GetFreeStockParams();
                parameterss.GroupingLevel = InventoryGroupingLevel.Detail;
                parameterss.ItemCode = invItemInfo.ItemCode;
                parameterss.QualityStatusCodes = listOfQualityStatuses;
                parameterss.CardCode = pickListObject.CardCode;

                var oseProvider = new TordeniaOseProvider(Connection);
                // The warehouse searched is the one holding the pick list's destination storage
                // location.
                var warehouseInfo = oseProvider.GetTordeniaWarehouseInfo(pickListObject.DestinationStorageLocationCode);
                parameterss.TordeniaWarehouseCode = warehouseInfo.TordeniaWarehouseCode;
                // Expired stock is excluded, with the pick list due date plus shelf life as the
                // reference date.
                parameterss.GetExpiredStock = false;
                parameterss.DateToGetExpiredStock = pickListObject.DueDate;
                parameterss.AddShelfLifeToDateToGetExpiredStock = true;

                // An explicit batchNumberToPick takes priority over the batch on invItemInfo. When
                // both are empty, no batch filter is set.
                if (!string.IsNullOrEmpty(batchNumberToPick))
                {
                    parameterss.BatchNumber = batchNumberToPick;
                    parameterss.BatchNumberForTotalTable = batchNumberToPick;
                }
                else if (!string.IsNullOrEmpty(invItemInfo.BatchNumber))
                {
                    parameterss.BatchNumber = invItemInfo.BatchNumber;
                    parameterss.BatchNumberForTotalTable = invItemInfo.BatchNumber;
                }

                parameterss.ItemTransactionalInfoKey = invItemInfo.ItemTransactionalInfoKey;
                // The pick list is passed as the document to ignore in the free-stock query.
                parameterss.IgnoreDocEntry = pickListDocEntry;
                parameterss.IgnoreDocType = TordeniaPickListProvider.BoName;
                if (isAdHocPicking)
                {
                    // Setting true limits the query to pick locations; null sets no such filter,
                    // so bulk locations are allowed too. Ad hoc picking and normal picking each
                    // use their own parameter flag.
                    parameterss.IsPickLocation = !parameters.CanPickFromBulkForAdHocPicking ? true : null;
                }
                else
                {
                    parameterss.IsPickLocation = !parameters.CanPickAlternateStockFromBulk ? true : null;
                }
                parameterss.OrderBy = FreeStockOrderBy.FEFO_PickLocation;
                parameterss.StorageLocationCode = invItemInfo.LocationCode;
                parameterss.LogisticUnitIdentificationKey = invItemInfo.LogisticUnitIdentKey;
                parameterss.ForceSpecificLogisticUnitIdentificationKey = forceSpecificLUID;
                parameterss.ExcludeLostAndFound = true;
                parameterss.ExcludeDisallowedLocations = true;

                // The loop over the picked-items recordset reads itemInfo's packaging types, so
                // itemInfo must be loaded before that loop.
                if (itemInfo == null)
                {
                    itemInfo = new TordeniaItemAllConnectionsProvider(Connection).GetCachedItemInfo(invItemInfo.ItemCode);
                }

                // Reads the stock this pick list has already picked that is still in stock, so it
                // can be taken off the free quantities below.
                var query = SboCommands.GetPickedItemsStillInStock(pickListDocEntry, Connection.DbCultureInfo, Connection.DbTool);
                // Keyed by "location|logistic unit|transactional key"; null parts format as empty,
                // for example "L1||12".
                var qtyOnLocationList = new TordeniaDictionary<string, double>();
                // Keyed only by the transactional key, for example "12", so it totals the picked
                // quantity across all locations and units.
                var qtyOnLocationListWOLUID = new TordeniaDictionary<string, double>();
                using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    while (!rs.EoF)
                    {
                        string key = string.Format("{0}|{1}|{2}", rs.GetTypedValue<string>("DestStorLocCode"), rs.GetTypedValue<int?>("DestLogUnitIdentKey"), rs.GetTypedValue<int?>("ItemTransactionalInfoKey"));
                        string key2 = string.Format("{0}", rs.GetTypedValue<int?>("ItemTransactionalInfoKey"));
                        if (!qtyOnLocationList.ContainsKey(key))
                        {
                            qtyOnLocationList.Add(key, 0);
                        }
                        if (!qtyOnLocationListWOLUID.ContainsKey(key2))
                        {
                            qtyOnLocationListWOLUID.Add(key2, 0);
                        }
                        string uomCode = rs.GetTypedValue<string>("Uom");
                        double quantity = rs.GetTypedValue<double>("Quantity");
                        // The quantity is converted to the inventory unit only when the recordset
                        // UoM matches a packaging type of the item; otherwise the raw quantity is
                        // kept. This reads itemInfo, which is loaded above when not passed in.
                        foreach (var packingType in itemInfo.ListOfPackagingTypes)
                        {
                            if (packingType.PackagingTypeCode == uomCode)
                            {
                                // Packaging quantities are converted to inventory units, for
                                // example 3 of a packaging type holding 12 gives 36, rounded to
                                // the item's UoM decimals. If no packaging type matches, the raw
                                // quantity stays as it is.
                                quantity = FormattingHelper.RoundSAPDecimal((rs.GetTypedValue<double>("Quantity") * packingType.Quantity), itemInfo.UomDecimals);
                                break;
                            }
                        }
                        qtyOnLocationList[key] += quantity;
                        qtyOnLocationListWOLUID[key2] += quantity;
                        rs.MoveNext();
                    }
                }                
                
                var itemAllConnProvider = new TordeniaItemAllConnectionsProvider(Connection);
                var inventoryProvider = new TordeniaInventoryProvider(Connection);
                using (var view = inventoryProvider.GetFreeStock<TordeniaGetFreeStockDetailView>(parameterss))
                {

                    while (!view.EoF)
                    {
                        if (itemInfo == null)
                        {
                            itemInfo = itemAllConnProvider.GetCachedItemInfo(invItemInfo.ItemCode);
                        }

                        // Skips rows whose transactional key is not in the allowed list; a row
                        // with a null key or a null list passes.
                        if (view.ItemTransactionalInfoKey != null && allowedItriList != null && !allowedItriList.Contains(view.ItemTransactionalInfoKey.Value))
                        {
                            view.MoveNext();
                            continue;
                        }

                        double maxFreeStockQty = view.Quantity;
                        // Gives a second upper bound on free stock at warehouse, item, quality and
                        // transactional-key level, with this pick list passed in.
                        double maxQtyOnLocationMinusPickEtc = CheckFreeStockItemBatch(view.TordeniaWarehouseCode, view.ItemCode, view.QualityStatusCode, TordeniaPickListProvider.BoName, pickListDocEntry, null, view.ItemTransactionalInfoKey);
                        // A null transactional key formats as an empty string, so no picked
                        // quantity is subtracted for such rows.
                        string key = string.Format("{0}", view.ItemTransactionalInfoKey);
                        if (!string.IsNullOrEmpty(key) && qtyOnLocationListWOLUID.ContainsKey(key))
                        {
                            maxQtyOnLocationMinusPickEtc -= qtyOnLocationListWOLUID[key];
                        }
                        // Example: view quantity 10, warehouse bound 8, already picked for key 3,
                        // giving min(10, 8 - 3) = 5.
                        maxFreeStockQty = Math.Min(maxFreeStockQty, maxQtyOnLocationMinusPickEtc);
                        if (maxFreeStockQty > 0)
                        {
                            // Stock already picked at this exact location, unit and key is taken
                            // off, and the tally is reduced by the same amount so it is not taken
                            // off again on later rows. Example: free 5, tally 2 gives free 3 and
                            // tally 0.
                            string lkey = string.Format("{0}|{1}|{2}", view.StorageLocation, view.LogUnitIdentKey, view.ItemTransactionalInfoKey);
                            if (qtyOnLocationList.ContainsKey(lkey))
                            {
                                double qtyOnLocationAfterPickEtc = Math.Min(maxFreeStockQty, qtyOnLocationList[lkey]);
                                maxFreeStockQty -= qtyOnLocationAfterPickEtc;
                                qtyOnLocationList[lkey] -= qtyOnLocationAfterPickEtc;
                            }
                        }

                        if (maxFreeStockQty > 0 && !listOfDisallowedLocations.Contains(view.StorageLocation))
                        {
                            // When the requested line names a logistic unit, only rows on that
                            // same unit are kept.
                            if (invItemInfo.LogisticUnitIdentKey != view.LogUnitIdentKey && invItemInfo.LogisticUnitIdentKey != null)
                            {
                                view.MoveNext();
                                continue;
                            }
                            
                            var invItemData = new InventoryItemInfo();
                            invItemData.ItemCode = view.ItemCode;
                            invItemData.BatchNumber = view.BatchNumber;
                            invItemData.BestBeforeDate = view.BestBeforeDate;
                            invItemData.ItemTransactionalInfoKey = view.ItemTransactionalInfoKey;
                            invItemData.LocationCode = view.StorageLocation;
                            invItemData.LogisticUnitIdentKey = view.LogUnitIdentKey;
                            invItemData.SSCC = view.SSCC;
                            invItemData.QualityStatusCode = view.QualityStatusCode;
                            // Uses the reduced quantity worked out above, not view.Quantity.
                            invItemData.Quantity = maxFreeStockQty;
                            invItemData.Uom = view.Uom;
                            invItemData.ItemDescription = itemInfo.Description;
                            invItemData.Uom2 = itemInfo.Uom2;
                            invItemData.QuantityUom2 = view.QuantityUom2;
                            stockList.Add(invItemData);
                        }

                        view.MoveNext();
                    }
                }
            }

            // The whole list is returned when several batches may be picked, the item has no
            // batches, or no full quantity is given; otherwise only lines whose batch can cover
            // the full quantity are kept.
            if (isMultipleBatchNumbersAllowed || !itemInfo.HasBatchnumber || !fullQuantityToPick.HasValue)
            {
                return stockList;
            }
            
            // This call clears the location, logistic-unit and transactional-key filters on
            // parameterss and switches it to batch-level grouping.
            var fullQtyList = GetListOfFreeStockByBatch(parameterss);
            var retList = new Collection<InventoryItemInfo>();
            foreach (var line in stockList)
            {
                if (line.ItemTransactionalInfoKey != null && allowedItriList != null && !allowedItriList.Contains(line.ItemTransactionalInfoKey.Value))
                {
                    continue;
                }

                // A line is kept when a batch was requested explicitly, or when its batch and key
                // together hold at least the full quantity. Example: full quantity 20 with 25 free
                // keeps the line; with 15 free it drops it.
                if (!string.IsNullOrEmpty(batchNumberToPick) ||
                    (fullQtyList.ContainsKey(line.BatchNumber) && fullQtyList[line.BatchNumber].ContainsKey(line.ItemTransactionalInfoKey) && fullQuantityToPick.Value <= fullQtyList[line.BatchNumber][line.ItemTransactionalInfoKey]))
                {
                    retList.Add(line);
                }
            }

            return retList;
        }

        /// <summary>
        /// Changes the passed parameters in place: it removes location, logistic-unit and
        /// transactional-key filters and groups by batch and best-before date. It then sums the
        /// positive free quantities into batch, then transactional key, then total. Several
        /// best-before rows of one batch add into the same entry; rows at zero or below are left
        /// out.
        /// </summary>
        public TordeniaDictionary<string, TordeniaDictionary<int?, double>> GetListOfFreeStockByBatch(GetFreeStockParams getFreeStockByStorLocParams)
        {
            var stockList = new TordeniaDictionary<string, TordeniaDictionary<int?, double>>();

            getFreeStockByStorLocParams.StorageLocationCode = null;
            getFreeStockByStorLocParams.LogisticUnitIdentificationKey = null;
            getFreeStockByStorLocParams.ForceSpecificLogisticUnitIdentificationKey = false;
            getFreeStockByStorLocParams.GroupingLevel = InventoryGroupingLevel.BatchNumberBestBeforeDate;
            getFreeStockByStorLocParams.ItemTransactionalInfoKey = null;
            var inventoryProvider = new TordeniaInventoryProvider(Connection);
            using (var view = inventoryProvider.GetFreeStock<TordeniaGetFreeStockBatchNumberBestBeforeDateView>(getFreeStockByStorLocParams))
            {

                while (!view.EoF)
                {
                    double maxFreeStockQty = view.Quantity;

                    if (maxFreeStockQty > 0)
                    {
                        if (!stockList.ContainsKey(view.BatchNumber))
                        {
                            stockList.Add(view.BatchNumber, new TordeniaDictionary<int?, double>());
                        }
                        if (!stockList[view.BatchNumber].ContainsKey(view.ItemTransactionalInfoKey))
                        {
                            stockList[view.BatchNumber].Add(view.ItemTransactionalInfoKey, 0);
                        }

                        stockList[view.BatchNumber][view.ItemTransactionalInfoKey] += maxFreeStockQty;
                    }

                    view.MoveNext();
                }
            }

            return stockList;
        }

        /// <summary>
        /// Moves quantity of the logistic carrier item to destinationLocationCode under luid and
        /// returns that key, which is newly made when luid is null. With an empty carrier code
        /// nothing is written and luid comes back unchanged.
        /// </summary>
        public int? PickLogisticCarrier(PickListControllerParameters parameters, int pickListDocEntry, string logisticCarrierCode, string destinationLocationCode, double quantity, int? luid)
        {
            // Pick list and move changes share one transaction; Complete is reached only when no
            // exception was thrown.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                if (!string.IsNullOrEmpty(logisticCarrierCode))
                {
                    if (!luid.HasValue)
                    {
                        var tordeniaLogisticUnitIdProvider = new TordeniaLogisticUnitIDProvider(Connection);
                        // The new unit becomes the destination logistic unit of every move written
                        // below.
                        luid = tordeniaLogisticUnitIdProvider.GenerateNewLogisticUnit(null);
                    }

                    int? pickListLineNum = null;
                    var itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);
                    var inventoryProvider = new TordeniaInventoryProvider(Connection);
                    var qualityStatusProvider = new TordeniaQualityStatusProvider(Connection);
                    var qualityStatusList = qualityStatusProvider.GetQualityStatusesCanBeShippedAsCollection();
                    var tordeniaOseCompanyProvider = new TordeniaOseCompanyProvider(Connection);

                    string storageLocationCode;
                    // When all carriers are kept on one storage location, the search is limited to
                    // it; otherwise any location is searched.
                    if (!tordeniaOseCompanyProvider.AreAllLogisticCarriersStoredOnOneStorageLocation(destinationLocationCode, out storageLocationCode))
                    {
                        storageLocationCode = null;
                    }                    

                    var getStockParameters = new GetFreeStockParams();
                    // Carriers are taken only from pick locations, oldest stock first.
                    getStockParameters.IsPickLocation = true;
                    getStockParameters.GroupingLevel = InventoryGroupingLevel.Detail;
                    getStockParameters.ItemCode = logisticCarrierCode;
                    getStockParameters.QualityStatusCodes = qualityStatusList;
                    getStockParameters.StorageLocationCode = storageLocationCode;
                    getStockParameters.OrderBy = FreeStockOrderBy.FIFO;

                    using (var freeStockView = inventoryProvider.GetFreeStock<TordeniaGetFreeStockDetailView>(getStockParameters))
                    {
                        // Throws only when there are no rows at all. If the rows run out before
                        // qtyToPick reaches zero, the loop ends without an error and the rest is
                        // not picked.
                        if (freeStockView.RecordCount <= 0) { throw new FensanixException(FensanixErrors.NotEnoughFreeStockOfLogisticCarrier(s_log, logisticCarrierCode)); }

                        double qtyToPick = quantity;

                        while (!freeStockView.EoF)
                        {
                            var logisticCarrierInfo = itemAllConnectionsProvider.GetCachedItemInfo(logisticCarrierCode);
                            // Looks up this pick list's line for the carrier item on each row.
                            // When none is found, a line is added below with this row's quantity,
                            // and its number is then linked to the move.
                            var plLineQuery = SboCommands.GetQueryGetPickListLineNumForLogisticCarrier(new Collection<int> { pickListDocEntry }, logisticCarrierCode, Connection.DbTool);
                            using (var rs = SboRecordsetHelper.RunQuery(s_log, plLineQuery, Connection))
                            {
                                if (!rs.EoF)
                                {
                                    pickListLineNum = rs.GetTypedValue<int?>("LineNum");
                                }
                            }

                            // Example: quantity 10 over rows of 4 and 8 moves 4, then 6, and then
                            // stops.
                            double quantityToBePicked = Math.Min(qtyToPick, freeStockView.Quantity);

                            if (!pickListLineNum.HasValue)
                            {
                                var pickListProvider = new TordeniaPickListProvider(Connection);
                                using (TordeniaPickList pickListBO = pickListProvider.GetBO(pickListDocEntry, true))
                                {
                                    if (pickListBO != null)
                                    {
                                        TordeniaPickListLine newlyAddedPickListLine = pickListProvider.GetNewAddedLine(pickListBO);
                                        newlyAddedPickListLine.ItemCode = logisticCarrierCode;
                                        if (logisticCarrierInfo != null)
                                        {
                                            newlyAddedPickListLine.ItemDescription = logisticCarrierInfo.Description;
                                            newlyAddedPickListLine.Uom = logisticCarrierInfo.InventoryUom;
                                        }
                                        newlyAddedPickListLine.Quantity = quantityToBePicked;
                                        // The new line locks inventory at item and quality level,
                                        // using the quality status of the current stock row.
                                        newlyAddedPickListLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemQuality;
                                        newlyAddedPickListLine.QualityStatusCode = freeStockView.QualityStatusCode;
                                        pickListProvider.UpdateBO(pickListBO, false, false);
                                        pickListLineNum = newlyAddedPickListLine.LineNum;
                                    }
                                }
                            }

                            TordeniaMoveProvider moveProvider = new TordeniaMoveProvider(Connection);
                            // One move document per free-stock row, tied to the pick list line
                            // through its base type, entry and line.
                            using (var moveObject = moveProvider.GetNewBO())
                            {
                                TordeniaMoveLine newlyAddedMoveLine = moveProvider.GetNewAddedLine(moveObject);
                                newlyAddedMoveLine.BaseType = TordeniaPickListProvider.BoName;
                                newlyAddedMoveLine.BaseEntry = pickListDocEntry;
                                newlyAddedMoveLine.BaseLine = pickListLineNum;
                                newlyAddedMoveLine.ItemTransactionalInfoKey = freeStockView.ItemTransactionalInfoKey;
                                newlyAddedMoveLine.DestinationLogisticUnitIdentKey = luid;
                                newlyAddedMoveLine.DestinationQualityStatusCode = freeStockView.QualityStatusCode;
                                newlyAddedMoveLine.DestinationStorageLocationCode = destinationLocationCode;
                                newlyAddedMoveLine.ItemCode = logisticCarrierCode;
                                if (logisticCarrierInfo != null)
                                {
                                    newlyAddedMoveLine.ItemDescription = logisticCarrierInfo.Description;
                                }
                                newlyAddedMoveLine.Quantity = quantityToBePicked;
                                newlyAddedMoveLine.SourceLogisticUnitIdentKey = freeStockView.LogUnitIdentKey;
                                newlyAddedMoveLine.SourceQualityStatusCode = freeStockView.QualityStatusCode;
                                newlyAddedMoveLine.SourceStorageLocationCode = freeStockView.StorageLocation;
                                newlyAddedMoveLine.SourceLogisticUnitIdentKey = freeStockView.LogUnitIdentKey;
                                newlyAddedMoveLine.IsLogisticCarrier = false;
                                newlyAddedMoveLine.Uom = freeStockView.Uom;
                                // Each carrier is counted as a single unit per UoM.
                                newlyAddedMoveLine.QuantityPerUom = 1;
                                moveProvider.AddBO(moveObject, true);
                            }

                            qtyToPick = qtyToPick - quantityToBePicked;
                            // Stops as soon as the requested quantity is covered, so later rows
                            // are not read.
                            if (qtyToPick <= 0) break;
                            freeStockView.MoveNext();
                        }

                    }
                }
                scope.Complete();
            }

            // Returns the logistic unit key used as destination, or the given value when no
            // carrier code was passed.
            return luid;
        }

    }
}
