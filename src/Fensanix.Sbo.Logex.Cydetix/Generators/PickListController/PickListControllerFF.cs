/*
 * Prepares SBO pick lists for picking, either one list or every pick list of a wave, by calling
 * the base pick list controller and adjusting the result by pick list type. Pick list types come
 * from a pick-type setup query that is read once into two static fields: a list of item-pick types
 * and a map from full-pallet type to item-pick type. Item-pick lists get a biggest-pallet-first
 * stock order with bulk picking turned off before the base run. Other lists run with the caller's
 * settings and are switched to an item-pick type afterwards when any of their lines has stock
 * allocated on a pick location. The wave and single-list methods wrap the work in transaction
 * scopes and save each pick list after it has been made ready.
 */
using System.Collections.Generic;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.PickListController;
using Fensanix.Sbo.Logex.Data.Providers;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.Cydetix.Generators.PickListController
{
    /// <summary>
    /// Wraps the base controller's MakePicklistReady with type-driven stock ordering and a
    /// pick-location type switch; it keeps no per-instance state, so the cached type data is shared
    /// by every instance in the process.
    /// </summary>
    public class PickListControllerFF : Data.Generators.PickListController.PickListController, IPickListController
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Holds the distinct, non-empty item-pick types in the order the setup query returns them;
        /// the first entry is the fallback type when a list must be switched.
        /// </summary>
        private static List<string> s_listOfItemPickTypes = null;
        /// <summary>
        /// Maps each full-pallet type to the item-pick type from the same setup row; when a
        /// full-pallet type appears on several rows, the first row's value is kept.
        /// </summary>
        private static TordeniaDictionary<string,string> s_listOfBulkPickTypes = null;

        /// <summary>
        /// Each extension parameter key is a short code prefixed with ExtCode and a dot; for
        /// example, ExtParamPickItemsOrderBy is "PLC_FF.PC-PIOB".
        /// </summary>
        public static class IDs
        {
            public const string ExtCode = "PLC_FF";
            public const string Description = "Cydetix custom picklist controller";

            public const string ExtParamCopyNonInventoryItemsToResInv = ExtCode + ".PC-CNIRI";
            public const string ExtParamPickItemsOrderBy = ExtCode + ".PC-PIOB";
            public const string ExtParamStockOrderBy = ExtCode + ".PC-SOB";
            public const string ExtParamEnterReasonWhenSkippingFirstLocationAdHocPicking = ExtCode + ".PC-ERSFL";
            public const string ExtParamAllowMultipleCustomersOnSSCC = ExtCode + ".PC-AMCS";
            public const string ExtParamAutoFillInQuantityForPackingTypes = ExtCode + ".PC-AFQ";
            public const string ExtParamWaveOrderBy = ExtCode + ".PC-WOB";
            public const string ExtParamAutoSelectWave = ExtCode + ".PC-ASW";
            public const string ExtParamAutoSelectItri = ExtCode + ".PC-ASI";
            public const string ExtParamAllowToIdentifySSCCToPickOn = ExtCode + ".PC-AISP";
            public const string ExtParamAllowToSelectItemToPick = ExtCode + ".PC-ASIP";
            public const string ExtParamConsolidateItemsToPick = ExtCode + ".PC-CITP";
            public const string ExtParamDisableSelectionOfItems = ExtCode + ".PC-DSI";
            public const string ExtParamAdHocAlternateItem = ExtCode + ".PC-AAI";
            public const string ExtParamRoutePickingPickListOrderBy = ExtCode + ".PC-POROB";
            public const string ExtParamAllowAllGoodsPickedConfirm = ExtCode + ".PC-AAGPC";
            public const string ExtParamAutoMoveSSCCOnCustomerCollect = ExtCode + ".PC-AMSCC";
            public const string ExtParamAllowCycleCountOfOriginalPickLocationOnAlternatePicking = ExtCode + ".PC-CCOL";
            public const string ExtParamLockWaveByZoneUserForZonePicking = ExtCode + ".PC-LWZU";
            public const string ExtParamOnlyShowCompletelyUnlockedWavesOnZonePicking = ExtCode + ".PC-OSUW";
            public const string ExtParamMsgItemIsPickedTimeInterval = ExtCode + ".PC_IPTI";
            public const string ExtParamPackingMsgPickPackRemarksTimeInterval = ExtCode + ".PC_PPTI";
            public const string ExtParamPickFromBulkForAdhocPicking = ExtCode + ".PC_PBAH";
            public const string ExtParamChooseDockAdhocPicking = ExtCode + ".PC_CDAP";
            public const string ExtParamKeepPickingSameItemForAdhocPicking = ExtCode + ".PC-KPSI";
            public const string ExtParamKeepPickingSameLocationForPicking = ExtCode + ".PC-KPSL";
            public const string ExtParamAutoFillInitialQuantityAdHocPicking = ExtCode + ".PC-AHIQ";
            public const string ExtParamShowLockedQuantityForLineAlternatePicking = ExtCode + ".PC-SLSA";
            public const string ExtParamAutomaticSelectionOfMoveableLocation = ExtCode + ".PC-ASML";
            public const string ExtParamAdHocPickOnlyWithSSCC = ExtCode + ".PC-AHPWS";
            public const string ExtParamAllowToCreateMasterSSCC = ExtCode + ".PC-ACMS";
            public const string ExtParamPickingForceScanSSCCOnItemPicking = ExtCode + ".PC-PFSS";
            public const string ExtParamAutoFillInQuantityForNoPackingTypes = ExtCode + ".PC-AFQN";
            public const string ExtParamMultiPickingSetMovableLocationAtStart = ExtCode + ".PC-MSMS";
            public const string ExtParamSkipIdentifyLocationScreen = ExtCode + ".PC-SILS";
            public const string ExtParamMultiPickingAllowToSelectWave = ExtCode + ".PC-MASW";
            public const string ExtParamPickItemsOrderByCustomSP = ExtCode + ".PC-PIOBS";
            public const string ExtParamOnlyPickOn1SSCC = ExtCode + ".PC-OP1S";

            /// <summary>
            /// The underlying values are Default 0, AdHoc 1, ZonePicking 2 and Packing 10.
            /// </summary>
            public enum ExtensionParameterType
            {
                Default,
                AdHoc,
                ZonePicking,
                Packing = 10
            }
        }

        public PickListControllerFF()
        {
        }
        
        public void MakePicklistReadyFromWave(PickListControllerParameters parameters, int waveKey)
        {
            // Complete at the end is only reached when every pick list of the wave was handled
            // without an exception; otherwise the scope is disposed without being completed.
            using (var trans = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Each returned row's DocEntry identifies one pick list of the wave; the lists are
                // handled in the order the query returns them, and the result for each list is
                // discarded.
                var query = Data.SboCommands.GetQueryGetPickListsForWave(waveKey, base.Connection.DbTool);
                using (var recordset = new TordeniaCommandProviderInternal(Connection).RunQuery(query))
                {
                    while (!recordset.EoF)
                    {
                        // The same parameters object is passed for every pick list, so any
                        // settings that MakePicklistReady writes onto it for one list are still
                        // set when the following lists are handled.
                        MakePicklistReadyFromDocEntry(parameters, recordset.GetTypedValue<int>("DocEntry"));
                        recordset.MoveNext();
                    }
                }
                trans.Complete();
            }
        }

        public bool MakePicklistReadyFromDocEntry(PickListControllerParameters parameters, int docEntry)
        {
            var returnValue = false;
            using (var trans = TordeniaDbConnection.GetNewTransactionScope())
            {
                var pickListProvider = new TordeniaPickListProvider(this.Connection);
                using (var pickList = pickListProvider.GetBO(docEntry, true))
                {
                    if (pickList == null)
                    {
                        FensanixErrors.PickListNotFoundWithDocEntry(s_log, docEntry);
                    }

                    // The list is saved whether or not it was made ready, so every change the
                    // controller made to the object is written back; a list that was switched to
                    // another type was already saved once inside MakePicklistReady.
                    returnValue = MakePicklistReady(parameters, pickList);
                    pickListProvider.UpdateBO(pickList, true, false);
                }
                trans.Complete();
            }

            return returnValue;
        }

        public bool MakePicklistReady(PickListControllerParameters parameters, TordeniaPickList pickList)
        {
            // Loads the type lists only on the first call; after this returns, both static fields
            // are set, which the bulk-map lookup below relies on.
            GetListOfPickListTypes();

            bool returnValue = false;

            if (s_listOfItemPickTypes != null && s_listOfItemPickTypes.Contains(pickList.PickListType))
            {
                s_log.InfoFormat("Pick list '{0}' has pick list type '{1}' and will now use 'BIGGEST_PALLET_FIRST' for making the pick list ready", pickList.DocEntry ?? -1, pickList.PickListType);

                // These settings are written onto the caller's parameters object, not onto a copy,
                // and they override whatever stock order and bulk options it carried.
                parameters.CustomStockOrderBy = "*BIGGEST PALLET FIRST*";
                parameters.CanPickBulkQtyFromBulk = false;
                parameters.CanPickFullLUFromBulk = false;
                parameters.MustFirstPickFullLUFromBulk = false;
                returnValue = base.MakePicklistReady(parameters, ref pickList);
            }
            else
            {
                s_log.InfoFormat("Pick list '{0}' has pick list type '{1}' and will use the default settings for making the pick list ready", pickList.DocEntry ?? -1, pickList.PickListType);

                // The base controller runs here with the caller's parameters unchanged.
                returnValue = base.MakePicklistReady(parameters, ref pickList);

                // Switch to the item pick list type if there is allocated stock on a pick location.
                if (HasPickListAllocatedStockForPickLocations(pickList.DocEntry ?? -1))
                {
                    TordeniaPickListProvider pickListProvider = new TordeniaPickListProvider(this.Connection);

                    // Example: with setup rows (IP1, FP1) and (IP2, FP2), a list of type FP2
                    // becomes IP2, while a list of type XX, which is not a full-pallet type, falls
                    // back to IP1. If the chosen type is empty, or there are no item-pick types,
                    // the list keeps its type and no wave is unlocked.
                    string pickListType = s_listOfItemPickTypes != null && s_listOfItemPickTypes.Count > 0
                        ? s_listOfItemPickTypes[0]
                        : null;
                    if (s_listOfBulkPickTypes.ContainsKey(pickList.PickListType))
                    {
                        pickListType = s_listOfBulkPickTypes[pickList.PickListType];
                    }

                    s_log.InfoFormat("Pick list '{0}' has pick list type '{1}' but it has stock on a pick location. So switching to pick list type '{2}'", pickList.DocEntry ?? -1, pickList.PickListType, pickListType);
                    if (!string.IsNullOrEmpty(pickListType))
                    {
                        pickList.PickListType = pickListType;
                        // The lock is cleared and the list is saved under its new type straight
                        // away; the wave unlock follows, but only when the list belongs to a wave.
                        pickList.LockedBy = null;
                        pickListProvider.UpdateBO(pickList, true, false);

                        TordeniaWaveProvider waveProvider = new TordeniaWaveProvider(this.Connection);
                        if (pickList.WaveKey != null)
                        {
                            waveProvider.UnlockWave(pickList.WaveKey.Value);
                        }
                    }
                }
            }

            // For a switched list, the returned value is still the base result from before the
            // switch.
            return returnValue;
        }
        
        private bool HasPickListAllocatedStockForPickLocations(int pickListDocEntry)
        {
            // Returns true when the query yields at least one row; only the presence of a row
            // matters, and none of its values are read. A pick list without a DocEntry is looked
            // up as -1.
            string query = SboCommands.GetLinesWithPickLocations(pickListDocEntry, this.Connection.DbTool);
            using (ISboRecordset orderLinesForOrder = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                return !orderLinesForOrder.EoF;
            }
        }

        private void GetListOfPickListTypes()
        {
            // The type lists are loaded once per process into static fields and never reloaded, so
            // changes to the pick type setup only show up after a restart. This check only tests
            // the item-pick list, so both fields are assigned together, once the query has been
            // read; a failed read leaves them null and the next call reads again.
            if (s_listOfItemPickTypes == null)
            {
                // Both collections are built in locals and published only after the recordset has
                // been fully read, so a partly read setup never reaches the static fields.
                var listOfItemPickTypes = new List<string>();
                var listOfBulkPickTypes = new TordeniaDictionary<string, string>();
                string query = SboCommands.GetPickTypes(base.Connection.DbTool);
                using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))  
                {
                    while (!recordset.EoF)
                    {
                        string itemPickPLTY = recordset.GetTypedValue<string>("U_TORDENIA_ItemPickPLTY");
                        string fullPalletPLTY = recordset.GetTypedValue<string>("U_TORDENIA_FullPalletPLTY");
                        // A row with an empty item-pick type adds nothing to the list, but it may
                        // still add a full-pallet entry whose target is empty, which later leaves
                        // lists of that type unswitched.
                        if (!string.IsNullOrEmpty(itemPickPLTY) && !listOfItemPickTypes.Contains(itemPickPLTY))
                        {
                            listOfItemPickTypes.Add(itemPickPLTY);
                        }

                        if (!string.IsNullOrEmpty(fullPalletPLTY) && !listOfBulkPickTypes.ContainsKey(fullPalletPLTY))
                        {
                            listOfBulkPickTypes.Add(fullPalletPLTY, itemPickPLTY);
                        }
                        recordset.MoveNext();
                    }
                }
                s_listOfBulkPickTypes = listOfBulkPickTypes;
                s_listOfItemPickTypes = listOfItemPickTypes;
            }
        }
    }
}
