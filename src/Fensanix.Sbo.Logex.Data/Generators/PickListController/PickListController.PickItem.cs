/*
 * Finds alternate free stock for a pick-list line and books picks against pick lists.
 * GetAlternateItems reads the line's quality code and batch attributes, builds a detail-level
 * free-stock query, filters the returned rows, and turns each kept row into a PickingItemInfo
 * proposal capped to the line quantity, splitting it over consolidated child lines when there are
 * any. PickItem does its work inside one transaction scope while holding the pick-list export
 * block. It creates logistic units as needed, handles serial numbers, spreads the quantity over
 * consolidated children, mixed-pallet children or the single line, and then attaches a logistic
 * carrier. Non-inventory items go through PickItem_NonInventory, which uses the same distribution
 * rule without weights or stock units.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.Cryptography;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using SAPbobsCOM;
using Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
namespace Fensanix.Sbo.Logex.Data.Generators.PickListController
{
    public partial class PickListController : SboProvider, IPickListController
    {
        /// <summary>
        /// Builds one proposal per acceptable free-stock row for nextItem; pickListDocEntry selects
        /// the pick-list header that supplies the customer, destination location and due date.
        /// Returns an empty collection when nextItem has serial numbers and the item tracks serial
        /// numbers per location.
        /// </summary>
        public Collection<PickingItemInfo> GetAlternateItems(PickListControllerParameters parameters, int pickListDocEntry, PickingItemInfo nextItem)
        {
            // Starts from the CopyBatchNumber flag; when that is false, a query for batch numbers
            // already on this line decides instead. Later, the batch filter applies only if this
            // ends up true and nextItem has a batch number.
            bool hasBatchNumberCreated = parameters.CopyBatchNumber;
            // Both parameter values default to false. pickNextItemBatchNumber makes the free-stock
            // query ignore this pick-list line, and allowPickingAlternateFromBulk limits the kept
            // rows to a single item transactional info key.
            var pickNextItemBatchNumber = TordeniaParameterValueProvider.GetParameterValue(parameters.List, "PC-SLSA", false);
            var allowPickingAlternateFromBulk = TordeniaParameterValueProvider.GetParameterValue(parameters.List, "PC-AFFB", false);

            if (!hasBatchNumberCreated)
            {
                string queryHasBatchCreated = SboCommands.GetQueryGetBatchNumbersForPickList(nextItem.PickListDocEntry, nextItem.PickListLineID, Connection.DbCultureInfo);
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, queryHasBatchCreated, Connection))
                {
                    // A recordset that is not at EoF has at least one row, which means batch
                    // numbers already exist for the line.
                    hasBatchNumberCreated = !rs.EoF;
                }
            }
            TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);

            TordeniaItemInfo itemInfo = itemProvider.GetCachedItemInfo(nextItem.ItemCode);

            Collection<PickingItemInfo> ret = new Collection<PickingItemInfo>();

            // Serial numbers on a location-tracked item leave no alternate to offer, so nothing is
            // proposed.
            if (nextItem.ListOfSerialNumbers != null && nextItem.ListOfSerialNumbers.Count > 0 && itemInfo.TrackLocationSerialNumber)
            {
                return ret;
            }
            // Serial numbers without location tracking count as a created batch, so the
            // batch-number filter below can apply.
            if (nextItem.ListOfSerialNumbers != null && nextItem.ListOfSerialNumbers.Count > 0)
            {
                hasBatchNumberCreated = true;
            }

            // Every location returned by the warehouse automation provider joins the disallowed
            // list, with duplicates skipped. The loop below checks each stock row against this
            // list, in addition to the ExcludeDisallowedLocations flag on the query.
            Collection<string> listOfDisallowedLocations = GetDisallowedLocations(Connection);

            var oseProvider = new TordeniaOseWarehouseAutomationProvider(Connection);
            var waSupportedLocationCodes = oseProvider.GetAllLocationsForWA();
            if (waSupportedLocationCodes != null && waSupportedLocationCodes.Count > 0)
            {
                foreach (var item in waSupportedLocationCodes)
                {
                    if (!listOfDisallowedLocations.Contains(item))
                    {
                        listOfDisallowedLocations.Add(item);
                    }
                }
            }
            string querystring;

            string originalDocQualityCode = null;
            string bt1CharColumn1 = null;
            string bt1CharColumn2 = null;
            string bt1CharColumn3 = null;
            string bt2CharColumn1 = null;
            string bt2CharColumn2 = null;
            string bt2CharColumn3 = null;

            // Reads the quality code and the six batch attribute columns from the document line
            // behind the pick-list line. If there is no row, all of them stay null.
            querystring = SboCommands.GetDocumentLineInfoForPickListLine(nextItem.PickListDocEntry, nextItem.PickListLineID, null, Connection.DbCultureInfo);
            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, querystring, Connection))
            {
                if (!recordset.EoF)
                {
                    originalDocQualityCode = recordset.GetTypedValue<string>("U_TORDENIA_SQOP");
                    bt1CharColumn1 = recordset.GetTypedValue<string>("U_TORDENIA_BAC1");
                    bt1CharColumn2 = recordset.GetTypedValue<string>("U_TORDENIA_BAV1");
                    bt1CharColumn3 = recordset.GetTypedValue<string>("U_TORDENIA_BAC2");
                    bt2CharColumn1 = recordset.GetTypedValue<string>("U_TORDENIA_BAV2");
                    bt2CharColumn2 = recordset.GetTypedValue<string>("U_TORDENIA_BAC3");
                    bt2CharColumn3 = recordset.GetTypedValue<string>("U_TORDENIA_BAV3");
                }
            }

            var allItrProvider = new TordeniaItemTransactionalBatchAttributeProvider(Connection);
            // The allowed keys come from the item and the six attribute values. A null result
            // means the loop below applies no key restriction.
            var itriIds = allItrProvider.GetListOfAllowedItri(nextItem.ItemCode,itemInfo , bt1CharColumn1, bt1CharColumn2, bt1CharColumn3, bt2CharColumn1, bt2CharColumn2, bt2CharColumn3);

            using (TordeniaPickList pickList = new TordeniaPickListProvider(Connection).GetBO(pickListDocEntry))
            {
                var helper = new PickListProposalHelper(Connection);
                // The production flag comes from the pick object type. The line's own quality
                // status is added when it is missing, so stock in the same status as the current
                // line still qualifies.
                IList<string> qualityCodesForPicking = helper.GetQualityStatusesThatCanBeShipped(pickList.PickObjType == TordeniaPickObjectType.Production, originalDocQualityCode, true, false);
                if (!qualityCodesForPicking.Contains(nextItem.QualityStatusCode) && !string.IsNullOrEmpty(nextItem.QualityStatusCode))
                {
                    qualityCodesForPicking.Add(nextItem.QualityStatusCode);
                }
                Validate.IsNotNull(pickList, "PickListObject");
                // Detail grouping makes each row a single location, batch and logistic-unit
                // combination. Expiry is judged at the pick list's due date plus shelf life, in
                // the warehouse that owns the pick list's destination location.
                GetFreeStockParams freeStockParams = new GetFreeStockParams();
                freeStockParams.GroupingLevel = InventoryGroupingLevel.Detail;
                freeStockParams.ItemCode = nextItem.ItemCode;
                freeStockParams.QualityStatusCodes = qualityCodesForPicking;
                freeStockParams.CardCode = pickList.CardCode;

                TordeniaOseProvider warehouseProvider = new TordeniaOseProvider(Connection);
                TordeniaOseWarehouseInfo warehouse = warehouseProvider.GetTordeniaWarehouseInfo(pickList.DestinationStorageLocationCode);
                freeStockParams.TordeniaWarehouseCode = warehouse.TordeniaWarehouseCode;
                freeStockParams.GetExpiredStock = false;
                freeStockParams.DateToGetExpiredStock = pickList.DueDate;
                freeStockParams.AddShelfLifeToDateToGetExpiredStock = true;
                freeStockParams.ExcludeDisallowedLocations = true;
                // Restricts stock to the line's batch only when a batch is known to exist for the
                // line and nextItem carries one.
                if (hasBatchNumberCreated && !string.IsNullOrEmpty(nextItem.BatchNumber))
                {
                    freeStockParams.BatchNumber = nextItem.BatchNumber;
                    freeStockParams.BatchNumberForTotalTable = nextItem.BatchNumber;
                }
                // Tells the free-stock query to ignore this pick-list line, identified by document
                // type TORDENIA_PLHE, its entry and its line ID.
                if (pickNextItemBatchNumber)
                {
                    freeStockParams.IgnoreDocEntry = nextItem.PickListDocEntry;
                    freeStockParams.IgnoreDocType = "TORDENIA_PLHE";
                    freeStockParams.IgnoreDocLine = nextItem.PickListLineID;
                }

                // Filters on the logistic unit only when the line has one and the supplier pallet
                // query returns a row for this line.
                if (nextItem.LogisticUnitIdentKey != null)
                {
                    querystring = SboCommands.GetSupplierPalletNumberForPickList(nextItem.PickListDocEntry, nextItem.PickListLineID, Connection.DbTool);
                    using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, querystring, Connection))
                    {
                        if (!recordset.EoF)
                        {
                            freeStockParams.LogisticUnitIdentificationKey = nextItem.LogisticUnitIdentKey;
                        }
                    }

                }
                // True restricts the query to pick locations when none of the three bulk options
                // is allowed; null leaves locations unfiltered. Ordering is FIFO by quantity and
                // logistic unit when full units must be picked from bulk first, otherwise FEFO
                // with pick location.
                freeStockParams.IsPickLocation = (!parameters.CanPickBulkQtyFromBulk && !parameters.CanPickFullLUFromBulk && !parameters.CanPickAlternateStockFromBulk) ? true : null;
                freeStockParams.OrderBy = parameters.MustFirstPickFullLUFromBulk ? FreeStockOrderBy.FIFO_Quantity_LUID : FreeStockOrderBy.FEFO_PickLocation;

                TordeniaInventoryProvider invProvider = new TordeniaInventoryProvider(Connection);
                using (TordeniaGetFreeStockDetailView freeStock = invProvider.GetFreeStock<TordeniaGetFreeStockDetailView>(freeStockParams))
                {

                    // The first pass collects the distinct item codes so their item info loads in
                    // one call. MoveFirst then rewinds the view; without it, the second loop would
                    // start at EoF and return nothing.
                    Collection<string> itemCodes = new Collection<string>();
                    while (!freeStock.EoF)
                    {
                        if (!itemCodes.Contains(freeStock.ItemCode))
                        {
                            itemCodes.Add(freeStock.ItemCode);
                        }
                        freeStock.MoveNext();
                    }
                    TordeniaDictionary<string, TordeniaItemInfo> itemInfos = itemProvider.GetCachedItemInfoInDictionary(itemCodes);

                    // Holds the key of the first row that is kept. When
                    // allowPickingAlternateFromBulk is set, later rows with a different key are
                    // rejected: rows keyed 5, 5, 7 keep only the first two. If the first kept row
                    // has no key, the value stays null and the next kept row sets it.
                    int? firstItri = null;
                    freeStock.MoveFirst();
                    while (!freeStock.EoF)
                    {
                        TordeniaItemInfo itemInfoTmp = itemInfos[freeStock.ItemCode];
                        bool isAllowed = true;
                        if (listOfDisallowedLocations.Contains(freeStock.StorageLocation))
                        {
                            isAllowed = false;
                        }
                        else if (!(!freeStock.ItemTransactionalInfoKey.HasValue || itriIds == null || itriIds.Contains(freeStock.ItemTransactionalInfoKey.Value)))
                        {
                            isAllowed = false;
                        }
                        else if (allowPickingAlternateFromBulk && firstItri != null && firstItri != freeStock.ItemTransactionalInfoKey)
                        {
                            isAllowed = false;
                        }
                        if (isAllowed)
                        {
                            PickingItemInfo pickInfo = new PickingItemInfo();
                            pickInfo.ItemCode = freeStock.ItemCode;
                            pickInfo.BatchNumber = freeStock.BatchNumber;
                            pickInfo.BatchNumber2 = freeStock.BatchNumber2;
                            pickInfo.BestBeforeDate = freeStock.BestBeforeDate;
                            pickInfo.ItemTransactionalInfoKey = freeStock.ItemTransactionalInfoKey;
                            pickInfo.LocationCode = freeStock.StorageLocation;
                            pickInfo.LogisticUnitIdentKey = freeStock.LogUnitIdentKey;
                            pickInfo.SSCC = freeStock.SSCC;
                            pickInfo.QualityStatusCode = freeStock.QualityStatusCode;
                            // Converts the row to the line's unit and caps it at the line
                            // quantity. For example, 120 free pieces at 12 per unit with a line
                            // quantity of 8 gives min(10, 8) = 8.
                            pickInfo.Quantity = Math.Min(freeStock.Quantity / nextItem.QuantityPerUom, nextItem.Quantity);
                            pickInfo.Uom = nextItem.Uom;
                            pickInfo.Uom2 = nextItem.Uom2;
                            pickInfo.QuantityPerUom = nextItem.QuantityPerUom;
                            pickInfo.ItemBarcode = TordeniaItemAllConnectionsProvider.GetSalesBarcode(itemInfoTmp);
                            pickInfo.ItemDescription = itemInfoTmp.Description;
                            pickInfo.CustomItemDescription = itemInfoTmp.CustomItemDescription;
                            pickInfo.InventoryUom = itemInfoTmp.InventoryUom;

                            if (firstItri == null)
                            {
                                firstItri = freeStock.ItemTransactionalInfoKey;
                            }

                            pickInfo.PickListTypeDescription = nextItem.PickListTypeDescription;
                            pickInfo.PickListType = nextItem.PickListType;
                            // For catch-weight items, taking the whole row (quantity times
                            // QuantityPerUom equals the row quantity) reuses the row's second
                            // quantity. Otherwise the weight is calculated from pieces: 8 × 12 =
                            // 96 is not 120, so the weight is calculated.
                            if (itemInfoTmp.IsCatchWeightItem)
                            {
                                var qty2 = pickInfo.Quantity * pickInfo.QuantityPerUom;
                                if (qty2 == freeStock.Quantity)
                                {
                                    pickInfo.QuantityUom2 = freeStock.QuantityUom2;
                                }
                                else
                                {
                                    pickInfo.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(pickInfo.Quantity * pickInfo.QuantityPerUom, itemInfoTmp);
                                }
                            }
                            pickInfo.PickListDocEntry = pickListDocEntry;
                            pickInfo.DestinationStorLocCode = pickList.DestinationStorageLocationCode;
                            pickInfo.PickListDueDate = pickList.DueDate;

                            // The full-pallet check runs only for rows with a logistic unit, when
                            // a full pallet is forced or the OrderBy value is one of the two
                            // shown, and only for lines that are not consolidated.
                            if (pickInfo.LogisticUnitIdentKey != null)
                            {
                                if (parameters.ForcePickFullPallet || parameters.OrderBy == "FullLocationNoPick" || parameters.OrderBy == "FullPickedItemLocation")
                                {
                                    if (!nextItem.IsConsolidated)
                                    {
                                        pickInfo.IsFullPallet = invProvider.IsFullMonoPallet(pickInfo.LogisticUnitIdentKey.Value, pickInfo.ItemCode, pickInfo.Quantity);
                                    }
                                }
                            }

                            pickInfo.PickListLineID = nextItem.PickListLineID;
                            pickInfo.IsConsolidated = nextItem.IsConsolidated;

                            // Splits the proposal over deep copies of the consolidated child lines
                            // in order. Each copy gets min(remaining, its own quantity) and the
                            // stock row's location, unit, key, quality and SSCC. For example, 8
                            // over children of 5 and 6 gives 5 and 3. The split stops at zero,
                            // using 6 decimals when QuantityPerUom is not 1 and otherwise the
                            // item's unit decimals.
                            if (nextItem.ListOfPickingItemInfos != null && nextItem.ListOfPickingItemInfos.Count > 0)
                            {
                                double qtyTmp = pickInfo.Quantity;
                                pickInfo.ListOfPickingItemInfos = new Collection<PickingItemInfo>();
                                foreach (PickingItemInfo itemTmp in nextItem.ListOfPickingItemInfos)
                                {
                                    PickingItemInfo tmpItem = RuntimeHelper.DeepCopy(itemTmp);
                                    tmpItem.Quantity = Math.Min(qtyTmp, tmpItem.Quantity);

                                    tmpItem.LogisticUnitIdentKey = pickInfo.LogisticUnitIdentKey;

                                    tmpItem.ItemTransactionalInfoKey = pickInfo.ItemTransactionalInfoKey;

                                    tmpItem.LocationCode = pickInfo.LocationCode;

                                    tmpItem.QualityStatusCode = pickInfo.QualityStatusCode;

                                    tmpItem.MasterLUID = pickInfo.MasterLUID;
                                    tmpItem.MasterSSCC = pickInfo.MasterSSCC;
                                    tmpItem.SSCC = pickInfo.SSCC;

                                    pickInfo.ListOfPickingItemInfos.Add(tmpItem);

                                    qtyTmp -= tmpItem.Quantity;

                                    if (SboQuantity.IsZeroOrLess(qtyTmp, pickInfo.QuantityPerUom != 1 ? 6 : itemInfoTmp.UomDecimals))
                                    {
                                        break;
                                    }
                                }
                            }

                            pickInfo.TotalQuantityToPick = nextItem.TotalQuantityToPick;
                            ret.Add(pickInfo);
                        }
                        freeStock.MoveNext();
                    }
                }

            }
            return ret;
        }

        /// <summary>
        /// Walks the list in order and sums only lines without serial numbers. It returns the first
        /// line at which the running total reaches quantity, or null if the total never reaches it
        /// or the list is empty. For example, with quantity 7 and lines of 3, 4 (serialized) and 5,
        /// the total goes 3 then 8, so the third line is returned.
        /// </summary>
        private static PickingItemInfo GetPickListLineFromConsolidation(Collection<PickingItemInfo> list, double quantity)
        {
            double total = 0;
            foreach (var item in list)
            {
                if (item.ListOfSerialNumbers == null || item.ListOfSerialNumbers.Count == 0)
                {
                    total += item.Quantity;
                    if (total >= quantity)
                    {
                        return item;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Returns the logistic unit and master logistic unit actually used, which may be newly
        /// generated. Disposing the scope without Complete rolls back, so any exception inside
        /// undoes every booking made here.
        /// </summary>
        public PickedResultInfo PickItem(PickListControllerParameters parameters, PickingItemInfo pickingItemInfo, int picklistDocEntry, int? luid, string destinationLocationCode, string logisticCarrierCode,
            bool fullPallet, bool useMoveableLocation, Collection<string> listOfSerialNumbers, bool fullMasterSSCC, int? masterLUID, bool forceNewMasterSSCC)
        {
            PickedResultInfo pickedResultInfo = new PickedResultInfo();
            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            using (TordeniaPickListProvider.BlockExportInterface.Inc())
            {
                TordeniaOseProvider warehouseProvider = new TordeniaOseProvider(Connection);
                TordeniaQualityStatusProvider qualityStatusProvider = new TordeniaQualityStatusProvider(Connection);
                TordeniaInventoryProvider invProvider = new TordeniaInventoryProvider(Connection);
                TordeniaInventoryLockingDetailProvider lockingProvider = new TordeniaInventoryLockingDetailProvider(Connection);
                TordeniaPickListProvider pickListProvider = new TordeniaPickListProvider(Connection);
                TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
                TordeniaLogisticUnitIDProvider logisticUnitProvider = new TordeniaLogisticUnitIDProvider(Connection);
                TordeniaOseCompanyProvider compProvider = new TordeniaOseCompanyProvider(Connection);
                // The warehouse code of the destination location is passed to the ad hoc alternate
                // step and the serial-number step.
                string warehouseCode = warehouseProvider.GetTordeniaWarehouseInfo(destinationLocationCode).TordeniaWarehouseCode;
                var canBeShippedQualityCodes = qualityStatusProvider.GetQualityStatusesCanBeShippedAsCollection();
                TordeniaItemInfo itemInfo = itemProvider.GetCachedItemInfo(pickingItemInfo.ItemCode);
                var compInfo = compProvider.GetCompanyInfo();
                // For inventory items, the ad hoc alternate step or the free-stock check runs
                // before anything is booked.
                if (itemInfo.IsInventoryItem)
                {
                    if (pickingItemInfo.IsFromAdHocAlternatePicking)
                    {
                        PickItem_AdHocAlternate(pickingItemInfo, picklistDocEntry, invProvider, lockingProvider, warehouseCode, pickListProvider);
                    }
                    else if (pickingItemInfo.AlternateItemMode)
                    {
                        PickItem_CheckFreeStock(pickingItemInfo, itemInfo);
                    }
                    bool trackLocationSerialNumber = false;
                    bool serialNumberForAnyItem = false;
                    Collection<string> itemCodes = new Collection<string>();
                    Collection<PickingItemInfo> allPickedItems = new Collection<PickingItemInfo>();

                    // For a full mixed pallet or a full master SSCC, the child lines form the pick
                    // set; otherwise the line itself does. This set drives the item-code lookup
                    // and the serial-number handling.
                    if (!pickingItemInfo.IsFullMixedPallet && !pickingItemInfo.IsFullMasterSSCC)
                    {
                        allPickedItems.Add(pickingItemInfo);
                    }
                    else
                    {
                        allPickedItems = pickingItemInfo.ListOfPickingItemInfos;
                    }
                    foreach (PickingItemInfo itemTmp in allPickedItems)
                    {
                        if (!itemCodes.Contains(itemTmp.ItemCode))
                        {
                            itemCodes.Add(itemTmp.ItemCode);
                        }
                    }
                    TordeniaDictionary<string, TordeniaItemInfo> itemInfos = itemProvider.GetCachedItemInfoInDictionary(itemCodes);
                    // Each flag becomes true if any item in the pick set has that property.
                    foreach (TordeniaItemInfo infoTmp in itemInfos.Values)
                    {
                        if (infoTmp.TrackLocationSerialNumber)
                        {
                            trackLocationSerialNumber = true;
                        }
                        if (infoTmp.HasSAPSerialNumber || infoTmp.HasSerialNumber)
                        {
                            serialNumberForAnyItem = true;
                        }
                    }
                    // Generates a new logistic unit only when none was given, this is not a full
                    // master SSCC, and the target is not a moveable location or location serials
                    // are tracked. A master unit is generated only when forced and none was given.
                    if (luid == null && !fullMasterSSCC && (!useMoveableLocation || trackLocationSerialNumber))
                    {
                        luid = logisticUnitProvider.GenerateNewLogisticUnit();
                    }
                    if (forceNewMasterSSCC && masterLUID == null)
                    {
                        masterLUID = logisticUnitProvider.GenerateNewLogisticUnit();
                    }
                    // Serial numbers are handled when a list is passed, or when a mixed pallet
                    // contains any serialized item.
                    if (listOfSerialNumbers != null || (pickingItemInfo.IsFullMixedPallet && serialNumberForAnyItem))
                    {
                        PickItem_SerialNumbers(
                        pickingItemInfo, luid, destinationLocationCode, listOfSerialNumbers, allPickedItems, itemInfos, warehouseCode);
                    }
                    // Distributes the picked quantity over the consolidated child lines in order,
                    // each taking min(remaining, its own quantity). With over-picking allowed, the
                    // last child takes everything that remains.
                    if (pickingItemInfo.IsConsolidated && pickingItemInfo.ListOfPickingItemInfos.Count > 0)
                    {
                        double qty = pickingItemInfo.Quantity;
                        double? qty2 = pickingItemInfo.QuantityUom2;
                        double qty2ToFix = 0;
                        double qtyDivider = qty;
                        if (itemInfo.IsCatchWeightItem)
                        {
                            // This is the gap between the actual weight and the weight calculated
                            // from pieces. For example, 10 pieces weighing 10.4 against a
                            // calculated 10.0 gives 0.4, which is then spread over the children.
                            qty2ToFix = (qty2.Value - TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(qty, itemInfo).Value);
                        }

                        for (int i = 0; i < pickingItemInfo.ListOfPickingItemInfos.Count; i++)
                        {
                            PickingItemInfo childDocLine = pickingItemInfo.ListOfPickingItemInfos[i];
                            // The first child inherits the parent's weight details when it has
                            // none of its own.
                            if (i == 0)
                            {
                                if (childDocLine.ListOfWeightDetails == null || childDocLine.ListOfWeightDetails.Count == 0)
                                {
                                    childDocLine.ListOfWeightDetails = pickingItemInfo.ListOfWeightDetails;
                                }
                            }
                            if (SboQuantity.IsZeroOrLess(qty, 6))
                            {
                                break;
                            }
                            double qtyTmp = Math.Min(qty, childDocLine.Quantity);
                            double? qty2Tmp = null;
                            if (qty2 != null && childDocLine.QuantityUom2 != null)
                            {
                                qty2Tmp = Math.Min(qty2.Value, childDocLine.QuantityUom2.Value);
                            }

                            if (i + 1 == pickingItemInfo.ListOfPickingItemInfos.Count && compInfo.AllowOverPicking)
                            {
                                qtyTmp = qty;
                                qty2Tmp = qty2;
                            }
                            else if (itemInfo.IsCatchWeightItem)
                            {
                                // This is the child's share of the original quantity. For example,
                                // with 4 of 10 at 1 per unit the share is 0.4, so 0.4 × 0.4 = 0.16
                                // is added to the child's weight and then rounded.
                                var weightPerPiece = qtyTmp / (qtyDivider / childDocLine.QuantityPerUom);
                                var newQty2Tmp = FormattingHelper.RoundSAPDecimal(qty2ToFix * weightPerPiece, itemInfo.Uom2Decimals);
                                qty2Tmp = qty2Tmp + newQty2Tmp;
                                qty2Tmp = FormattingHelper.RoundSAPDecimal(qty2Tmp.Value, itemInfo.Uom2Decimals);
                            }
                            SubPickItem(pickingItemInfo, childDocLine, qtyTmp, qty2Tmp, destinationLocationCode, luid, fullPallet, canBeShippedQualityCodes, masterLUID, fullMasterSSCC);
                            // Reduces the remaining quantity, and the remaining weight when both
                            // weights are known, so the next child sees what is left.
                            qty -= qtyTmp;
                            if (qty2 != null && qty2Tmp != null)
                            {
                                qty2 -= qty2Tmp.Value;
                            }
                        }
                        // Anything left above zero at 6 decimals throws. The scope is then never
                        // completed, so the earlier child picks roll back.
                        if (!SboQuantity.IsZeroOrLess(qty, 6))
                        {
                            throw new FensanixException(FensanixErrors.UnableToPickFullQuantity(s_log, pickingItemInfo.ItemCode, pickingItemInfo.ItemTransactionalInfoKey, pickingItemInfo.LogisticUnitIdentKey, pickingItemInfo.LocationCode, pickingItemInfo.QualityStatusCode, qty));
                        }
                    }
                    else if (pickingItemInfo.IsFullMixedPallet && pickingItemInfo.ListOfPickingItemInfos.Count > 0)
                    {
                        // Mixed-pallet children are booked together as one set.
                        SubPickItems(pickingItemInfo.ListOfPickingItemInfos, destinationLocationCode, luid, canBeShippedQualityCodes, masterLUID, fullMasterSSCC);
                    }
                    else
                    {
                        // A plain line is booked as both parent and child, with its own quantity
                        // and weight.
                        SubPickItem(pickingItemInfo, pickingItemInfo, pickingItemInfo.Quantity, pickingItemInfo.QuantityUom2, destinationLocationCode, luid, fullPallet, canBeShippedQualityCodes, masterLUID, fullMasterSSCC);
                    }
                }
                else
                {
                    PickItem_NonInventory(pickingItemInfo, destinationLocationCode, compInfo);
                }
                // Collects the distinct pick-list entries of consolidated children, or uses the
                // given entry. The line number comes from the first row returned for the carrier
                // and stays null when there is no row or no carrier code.
                int? pickListLineNum = null;
                if (!string.IsNullOrEmpty(logisticCarrierCode))
                {
                    Collection<int> allPickListDocEntrys = new Collection<int>();
                    if (pickingItemInfo.IsConsolidated && pickingItemInfo.ListOfPickingItemInfos.Count > 0)
                    {
                        foreach (PickingItemInfo it in pickingItemInfo.ListOfPickingItemInfos)
                        {
                            if (!allPickListDocEntrys.Contains(it.PickListDocEntry))
                            {
                                allPickListDocEntrys.Add(it.PickListDocEntry);
                            }
                        }
                    }
                    else
                    {
                        allPickListDocEntrys.Add(picklistDocEntry);
                    }

                    var queryGetSelectedPickListLineNumForLogisticCarrier = SboCommands.GetQueryGetPickListLineNumForLogisticCarrier(allPickListDocEntrys, logisticCarrierCode, Connection.DbTool);
                    using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, queryGetSelectedPickListLineNumForLogisticCarrier, Connection))
                    {
                        if (!recordset.EoF)
                        {
                            pickListLineNum = recordset.GetTypedValue<int?>("LineNum");
                        }
                    }
                }

                // The carrier is attached only when a logistic unit exists, which may have been
                // generated above.
                if (luid != null)
                {
                    invProvider.AddLogisticCarrierOnExistingSSCCForPickList(destinationLocationCode, logisticCarrierCode, picklistDocEntry, pickListLineNum, luid.Value, masterLUID);
                }
                // Complete comes last so every booking and the carrier link commit together.
                transactionScope.Complete();
            }
            pickedResultInfo.LUID = luid;
            pickedResultInfo.MasterLUID = masterLUID;
            return pickedResultInfo;
        }


        /// <summary>
        /// Uses the same order and over-picking rule as inventory picks, without weights and with
        /// plain comparisons to zero. For example, 7 over children of 5 and 5 gives 5 and 2. For
        /// 12, the last child takes 7 when over-picking is allowed; otherwise 2 remain and an
        /// exception is thrown.
        /// </summary>
        private void PickItem_NonInventory(PickingItemInfo pickingItemInfo, string destinationLocationCode, TordeniaOseCompanyInfo compInfo)
        {
            if (pickingItemInfo.IsConsolidated && pickingItemInfo.ListOfPickingItemInfos.Count > 0)
            {
                double qty = pickingItemInfo.Quantity;
                for (int i = 0; i < pickingItemInfo.ListOfPickingItemInfos.Count; i++)
                {
                    PickingItemInfo childDocLine = pickingItemInfo.ListOfPickingItemInfos[i];
                    if (qty <= 0)
                    {
                        break;
                    }
                    double qtyTmp = Math.Min(qty, childDocLine.Quantity);
                    if (i + 1 == pickingItemInfo.ListOfPickingItemInfos.Count && compInfo.AllowOverPicking)
                    {
                        qtyTmp = qty;
                    }
                    SubPickNonInventoryItem(childDocLine, qtyTmp, destinationLocationCode);
                    qty -= qtyTmp;
                }
                if (qty > 0)
                {
                    throw new FensanixException(FensanixErrors.UnableToPickFullQuantity(s_log, pickingItemInfo.ItemCode, pickingItemInfo.ItemTransactionalInfoKey, pickingItemInfo.LogisticUnitIdentKey, pickingItemInfo.LocationCode, pickingItemInfo.QualityStatusCode, qty));
                }
            }
            else
            {
                SubPickNonInventoryItem(pickingItemInfo, pickingItemInfo.Quantity, destinationLocationCode);
            }
        }
    }
}
