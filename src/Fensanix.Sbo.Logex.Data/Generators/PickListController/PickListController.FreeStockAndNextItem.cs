/*
 * Answers pick-list free-stock questions by filling a GetFreeStockParams and querying
 * TordeniaInventoryProvider, with the given document line passed as the one to ignore. The
 * aggregate lookups expect at most one row: none returns 0, one returns its Quantity, and more
 * raises a FensanixException. The bool overloads convert the document's open quantity to base
 * units and compare it with that total. GetFreeStockOnPickLocations instead returns a detail view
 * for picking, and GetNextItem keeps only the first result of GetNextItems.
 */
using System.Collections.Generic;
using System.Linq;

using Fensanix.Foundation;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using System.Collections.ObjectModel;
using SAPbobsCOM;
using Fensanix.Sbo.Logex.Shared;
namespace Fensanix.Sbo.Logex.Data.Generators.PickListController
{
    /// <summary>
    /// Class that provides functionality for fulfillment process for Picking and Replenishments
    /// </summary>
    public partial class PickListController : SboProvider, IPickListController
    {
        #region Private methods
        /// <summary>
        /// Returns true when free stock for the item and quality status covers the line's open
        /// quantity. For example, openQuantity 3 with quantityPerUom 12 gives 36 base units,
        /// rounded through the item provider; free stock of 40 returns true and 35 returns false.
        /// </summary>
        private bool CheckFreeStockItem(string tordeniaWarehouseCode, string itemCode, string qualityStatusCode, string ignoreObjType,
            int ignoreDocEntry, int? ignoreLineNum,
            double quantityPerUom, double openQuantity)
        {
            // The double overload already reports base units, so only the document quantity needs
            // converting.
            double freeStockQtyInBaseUom = CheckFreeStockItem(tordeniaWarehouseCode, itemCode, qualityStatusCode, ignoreObjType, ignoreDocEntry, ignoreLineNum);
            TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
            // The product is rounded for this item before the comparison, so it is compared in the
            // same precision the item uses.
            double qtyInDocBaseUom = itemProvider.RoundQuantity(itemCode, openQuantity * quantityPerUom); //convert from SALES uom to base uom
            // Free stock exactly equal to the requirement counts as enough.
            return freeStockQtyInBaseUom >= qtyInDocBaseUom;
        }

        /// <summary>
        /// Returns the free base-unit quantity for one item and one quality status, or 0 when the
        /// provider finds no row.
        /// </summary>
        private double CheckFreeStockItem(string tordeniaWarehouseCode, string itemCode, string qualityStatusCode, string ignoreObjType, int ignoreDocEntry, int? ignoreLineNum)
        {
            TordeniaInventoryProvider invProvider = new Fensanix.Sbo.Logex.Data.Providers.TordeniaInventoryProvider(this.Connection);
            GetFreeStockParams freeStockParams = new GetFreeStockParams();
            freeStockParams.ItemCode = itemCode;
            // ItemQualityStatus grouping with a single item and a single status should collapse to
            // one row, which the switch below relies on.
            freeStockParams.GroupingLevel = InventoryGroupingLevel.ItemQualityStatus;
            freeStockParams.QualityStatusCodes.Add(qualityStatusCode);
            // These three fields name the document and line that the provider is told to ignore in
            // its free-stock figure.
            freeStockParams.IgnoreDocType = ignoreObjType;
            freeStockParams.IgnoreDocEntry = ignoreDocEntry;
            freeStockParams.IgnoreDocLine = ignoreLineNum;
            freeStockParams.TordeniaWarehouseCode = tordeniaWarehouseCode;
            freeStockParams.OrderBy = FreeStockOrderBy.FEFO_PickLocation;
            // Stock in lost-and-found is left out of the free quantity.
            freeStockParams.ExcludeLostAndFound = true;

            using (TordeniaGetFreeStockItemQualityStatusView freeStockView = invProvider.GetFreeStock<TordeniaGetFreeStockItemQualityStatusView>(freeStockParams))
            {
                // Several rows are treated as an error, not summed, since summing could overstate
                // what is free for this status.
                switch (freeStockView.RecordCount)
                {
                    case 0:
                        return 0;
                    case 1:
                        return freeStockView.Quantity;
                    default:
                        throw new FensanixException(FensanixErrors.FreeStockForPickListReturnsMoreThanOneRow(s_log, itemCode, qualityStatusCode));
                }
            }
        }

        /// <summary>
        /// Same check as the item-level overload but narrowed to one transactional info key and an
        /// optional logistic unit, both passed to the lookup below.
        /// </summary>
        private bool CheckFreeStockItemSpecific(string tordeniaWarehouseCode, string itemCode, string qualityStatusCode, string ignoreObjType,
            int ignoreDocEntry, int? ignoreLineNum,
            int? itemTransactionalInfoKey,
            double quantityPerUom, double openQuantity, int? luid)
        {
            double freeStockQtyInBaseUom = CheckFreeStockItemSpecific(tordeniaWarehouseCode, itemCode, qualityStatusCode, ignoreObjType, ignoreDocEntry, ignoreLineNum, itemTransactionalInfoKey, luid);
            TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
            double qtyInDocBaseUom = itemProvider.RoundQuantity(itemCode, openQuantity * quantityPerUom); //convert from SALES uom to base uom
            return freeStockQtyInBaseUom >= qtyInDocBaseUom;
        }
        /// <summary>
        /// Groups by batch number and best-before date, filtered by transactional info key and
        /// logistic unit, so a fully specified key and luid should yield at most one row.
        /// </summary>
        private double CheckFreeStockItemSpecific(string tordeniaWarehouseCode, string itemCode, string qualityStatusCode, string ignoreObjType, int ignoreDocEntry, int? ignoreLineNum, int? itemTransactionalInfoKey, int? luid)
        {
            GetFreeStockParams freeStockParams = new GetFreeStockParams();
            freeStockParams.GroupingLevel = InventoryGroupingLevel.BatchNumberBestBeforeDate;
            freeStockParams.ItemCode = itemCode;
            freeStockParams.QualityStatusCodes.Add(qualityStatusCode);
            freeStockParams.ItemTransactionalInfoKey = itemTransactionalInfoKey;
            freeStockParams.LogisticUnitIdentificationKey = luid;
            freeStockParams.IgnoreDocType = ignoreObjType;
            freeStockParams.IgnoreDocEntry = ignoreDocEntry;
            freeStockParams.IgnoreDocLine = ignoreLineNum;
            freeStockParams.TordeniaWarehouseCode = tordeniaWarehouseCode;
            freeStockParams.OrderBy = FreeStockOrderBy.FEFO_PickLocation;
            freeStockParams.ExcludeLostAndFound = true;

            TordeniaInventoryProvider invProvider = new Fensanix.Sbo.Logex.Data.Providers.TordeniaInventoryProvider(this.Connection);
            using (TordeniaGetFreeStockBatchNumberBestBeforeDateView freeStockView
                = invProvider.GetFreeStock<TordeniaGetFreeStockBatchNumberBestBeforeDateView>(freeStockParams))
            {
                switch (freeStockView.RecordCount)
                {
                    case 0:
                        return 0;
                    case 1:
                        return freeStockView.Quantity;
                    default:
                        // The error carries the key and luid, so the failing combination can be
                        // traced.
                        throw new FensanixException(FensanixErrors.FreeStockByLUIDForPickListReturnsMoreThanOneRow(s_log, itemCode, qualityStatusCode, itemTransactionalInfoKey, luid));
                }
            }
        }

        /// <summary>
        /// Like CheckFreeStockItemSpecific but sets no logistic unit key and sets
        /// ForceSpecificLogisticUnitIdentificationKey to false; it returns only the quantity and
        /// has no bool wrapper in this class.
        /// </summary>
        private double CheckFreeStockItemBatch(string tordeniaWarehouseCode, string itemCode, string qualityStatusCode, string ignoreObjType, int ignoreDocEntry, int? ignoreLineNum, int? itemTransactionalInfoKey)
        {
            GetFreeStockParams freeStockParams = new GetFreeStockParams();
            freeStockParams.GroupingLevel = InventoryGroupingLevel.BatchNumberBestBeforeDate;
            freeStockParams.ItemCode = itemCode;
            freeStockParams.QualityStatusCodes.Add(qualityStatusCode);
            freeStockParams.ItemTransactionalInfoKey = itemTransactionalInfoKey;
            freeStockParams.ForceSpecificLogisticUnitIdentificationKey = false;
            freeStockParams.IgnoreDocType = ignoreObjType;
            freeStockParams.IgnoreDocEntry = ignoreDocEntry;
            freeStockParams.IgnoreDocLine = ignoreLineNum;
            freeStockParams.TordeniaWarehouseCode = tordeniaWarehouseCode;
            freeStockParams.OrderBy = FreeStockOrderBy.FEFO_PickLocation;
            freeStockParams.ExcludeLostAndFound = true;

            TordeniaInventoryProvider invProvider = new Fensanix.Sbo.Logex.Data.Providers.TordeniaInventoryProvider(this.Connection);
            using (TordeniaGetFreeStockBatchNumberBestBeforeDateView freeStockView
                = invProvider.GetFreeStock<TordeniaGetFreeStockBatchNumberBestBeforeDateView>(freeStockParams))
            {
                switch (freeStockView.RecordCount)
                {
                    case 0:
                        return 0;
                    case 1:
                        return freeStockView.Quantity;
                    default:
                        throw new FensanixException(FensanixErrors.FreeStockForPickListReturnsMoreThanOneRow(s_log, itemCode, qualityStatusCode));
                }
            }
        }


        /// <summary>
        /// Returns the disposable detail view unread and undisposed, so the caller owns it and must
        /// dispose it. Rows come at Detail grouping for the line's item, transactional key and
        /// logistic unit, with this pick list line ignored.
        /// </summary>
        private TordeniaGetFreeStockDetailView GetFreeStockOnPickLocations(string tordeniaWarehouseCode, TordeniaPickList pickList, TordeniaPickListLine pickListLine, PickListControllerParameters parameters)
        {
            GetFreeStockParams freeStockParams = new GetFreeStockParams();
            freeStockParams.ItemCode = pickListLine.ItemCode;
            freeStockParams.GroupingLevel = InventoryGroupingLevel.Detail;
            // With no quality status on the line, no status filter is added to the lookup.
            if (!string.IsNullOrEmpty(pickListLine.QualityStatusCode))
            {
                freeStockParams.QualityStatusCodes.Add(pickListLine.QualityStatusCode);
            }
            freeStockParams.ItemTransactionalInfoKey = pickListLine.ItemTransactionalInfoKey;
            freeStockParams.LogisticUnitIdentificationKey = pickListLine.LogisticUnitIdentKey;
            freeStockParams.IgnoreDocType = pickList.ObjType;
            freeStockParams.IgnoreDocEntry = pickList.DocEntry;
            freeStockParams.IgnoreDocLine = pickListLine.LineNum;
            // Any bulk-picking option sets IsPickLocation to null, dropping the pick-location
            // filter; otherwise only pick locations are requested.
            if (parameters.CanPickBulkQtyFromBulk || parameters.CanPickFullLUFromBulk || parameters.MustFirstPickFullLUFromBulk)
            {
                freeStockParams.IsPickLocation = null;
            }
            else
            {
                freeStockParams.IsPickLocation = true;
            }

            freeStockParams.TordeniaWarehouseCode = tordeniaWarehouseCode;
            // A null, empty or "*DEFAULT*" setting gives FIFO_Quantity_LUID when full logistic
            // units must first come from bulk, else FEFO_PickLocation. "*BIGGEST PALLET FIRST*"
            // always gives FIFO_Quantity_LUID. Any other text, such as a column list, goes to
            // CustomOrderBy unchanged and OrderBy is left as the params default.
            if (parameters.CustomStockOrderBy == "*DEFAULT*" || string.IsNullOrEmpty(parameters.CustomStockOrderBy))
            {
                freeStockParams.OrderBy = parameters.MustFirstPickFullLUFromBulk ? FreeStockOrderBy.FIFO_Quantity_LUID : FreeStockOrderBy.FEFO_PickLocation;
            }
            else if (parameters.CustomStockOrderBy == "*BIGGEST PALLET FIRST*" || string.IsNullOrEmpty(parameters.CustomStockOrderBy))
            {
                freeStockParams.OrderBy = FreeStockOrderBy.FIFO_Quantity_LUID;
            }
            else
            {
                freeStockParams.CustomOrderBy = parameters.CustomStockOrderBy;
            }
            // Locations disallowed for picking are filtered out by the provider.
            freeStockParams.ExcludeDisallowedLocations = true;

            TordeniaInventoryProvider invProvider = new Fensanix.Sbo.Logex.Data.Providers.TordeniaInventoryProvider(this.Connection);
            return invProvider.GetFreeStock<TordeniaGetFreeStockDetailView>(freeStockParams);

        }

        /// <summary>
        /// Runs the full GetNextItems search with the same arguments and returns only its first
        /// element, or null when the collection is null or empty, so its ordering decides which
        /// item comes next.
        /// </summary>
        public PickingItemInfo GetNextItem(PickListControllerParameters parameters, int waveKey, string zoneCode, bool consolidateItems, List<string> listOfItemPickTypes1, List<string> listOfItemPickTypes2, bool onlyConsolidateWithinSamePickList)
        {
            Collection<PickingItemInfo> items = GetNextItems(parameters, waveKey, zoneCode, consolidateItems, listOfItemPickTypes1, listOfItemPickTypes2, onlyConsolidateWithinSamePickList);
            if (items != null && items.Count > 0)
                return items[0];
            else
                return null;
        }

        /// <summary>
        /// True only for the exact, case-sensitive text "FullPickedItemLocation"; null or any other
        /// value gives false.
        /// </summary>
        private static bool IsOrderByItems(string orderBy)
        {
            return orderBy == "FullPickedItemLocation";
        }

        #endregion
    }
}
