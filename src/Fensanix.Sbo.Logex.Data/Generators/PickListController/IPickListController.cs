/*
 * Contract for preparing and working pick lists. It covers readying them by wave, by document
 * entry or from an object, choosing the next and alternate items, recording picks and carriers,
 * and listing allowed stock. Every method takes a PickListControllerParameters object rather than
 * the raw parameter dictionary used by the other contracts, and Connection is set-only.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.PickListController
{
    public interface IPickListController
    {     
        TordeniaDbConnection Connection { set; }
        /// <summary>
        /// The wave variant returns nothing, while the doc-entry and object variants return a bool.
        /// </summary>
        void MakePicklistReadyFromWave(PickListControllerParameters parameters, int waveKey);
        bool MakePicklistReadyFromDocEntry(PickListControllerParameters parameters, int docEntry);
        /// <summary>
        /// pickList is passed by ref, so an implementation may replace the caller's object with
        /// another one.
        /// </summary>
        bool MakePicklistReady(PickListControllerParameters parameters, ref TordeniaPickList pickList);
        /// <summary>
        /// These overloads add a nullable pick-list line number, so null may be passed.
        /// </summary>
        bool MakePicklistReadyFromDocEntry(PickListControllerParameters parameters, int docEntry, int? pickListLineNum);
        bool MakePicklistReady(PickListControllerParameters parameters, ref TordeniaPickList pickList, int? pickListLineNum);
        /// <summary>
        /// GetNextItem returns one item and GetNextItems a collection for the same arguments, which
        /// include two item pick-type lists and two consolidation flags.
        /// </summary>
        PickingItemInfo GetNextItem(PickListControllerParameters parameters, int waveKey, string zoneCode, bool consolidateItems, List<string> listOfItemPickTypes1, List<string> listOfItemPickTypes2, bool onlyConsolidateWithinSamePickList);
        Collection<PickingItemInfo> GetNextItems(PickListControllerParameters parameters, int waveKey, string zoneCode, bool consolidateItems, List<string> listOfItemPickTypes1, List<string> listOfItemPickTypes2, bool onlyConsolidateWithinSamePickList);
        Collection<PickingItemInfo> GetAlternateItems(PickListControllerParameters parameters, int docEntry, PickingItemInfo nextItem);       
        /// <summary>
        /// luid and masterLUID are nullable. The bool flags select full pallet, moveable location,
        /// full master SSCC and forcing a new master SSCC.
        /// </summary>
        PickedResultInfo PickItem(PickListControllerParameters parameters, PickingItemInfo pickingItemInfo, int picklistDocEntry, int? luid,
            string destinationLocationCode, string logisticCarrierCode, bool fullPallet, bool useMoveableLocation, Collection<string> listOfSerialNumbers, bool fullMasterSSCC, int? masterLUID, bool forceNewMasterSSCC);
        double GetFreeQuantityForPickingMoreThanNeeded(PickListControllerParameters parameters, int picklistDocEntry, PickingItemInfo nextItem);
        void ProcessAfterCreation(PickListControllerParameters parameters, int picklistDocEntry);
        Collection<InventoryItemInfo> GetListOfAllowedStock(PickListControllerParameters parameters, int pickListDocEntry, InventoryItemInfo invItemInfo,
            string batchNumberToPick, TordeniaItemInfo itemInfo, double? fullQuantityToPick, bool forceSpecificLUID, bool isAdHocPicking, bool isProductionPicklist);
        /// <summary>
        /// Returns a nullable int, so a caller must handle a null result.
        /// </summary>
        int? PickLogisticCarrier(PickListControllerParameters parameters, int pickListDocEntry,
            string logisticCarrierCode, string destinationLocationCode, double quantity, int? luid);
    }
}
