/*
 * Allocates the not-ready lines of a picklist to actual free stock, replacing each with ready
 * lines that name a storage location and logistic unit. Whatever quantity no stock covers becomes
 * a new not-ready line, or goes back to the proposal. Work enters through
 * MakePicklistReadyFromWave or ProcessAfterCreation and reaches MakePicklistReadyFromDocEntry,
 * which loads the picklist, runs MakePicklistReady and saves the result. MakePicklistReady
 * resolves the warehouse, location filters and item data once, then calls MakeLineReady per line,
 * which walks the rows returned by GetFreeStockOnPickLocations. Each of these levels opens its own
 * transaction scope and completes it only after its work returns without an exception.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.PickListController;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.CalvaRex.Providers;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.CalvaRex.Generators.PicklistController
{

    /// <summary>
    /// Picklist controller for this extension. It declares no instance fields; every provider is
    /// created per call on the inherited Connection, so a call shares nothing with earlier calls
    /// except the static logger and what is already in the database.
    /// </summary>
    public class PicklistControllerPL : PickListController, IPickListController
    {
        /// <summary>
        /// Setting keys with their metadata. Every key is ExtCode, a dot and a short suffix. The
        /// attribute on each key records its grouping, the picking modes it applies to and, where
        /// given, the accepted values.
        /// </summary>
        public static class IDs
        {
            /// <summary>
            /// Prefix of every key below, so changing it changes all key strings in this class at
            /// once.
            /// </summary>
            public const string ExtCode = "PL_PL";
            public const string Description = "Calvarex - picklist controller";

            /// <summary>
            /// The only key in the General grouping; its attribute combines AdHoc and Default,
            /// which evaluates to 1.
            /// </summary>
            [SettingsExtensionParameter(GroupingName = Grouping.General, ExtensionParameterType = ExtensionParameterType.AdHoc | ExtensionParameterType.Default)]
            public const string ExtParamCopyNonInventoryItemsToResInv = ExtCode + ".PC-CNIRI";

            #region Picking

            /// <summary>
            /// Accepts only the two listed values; the same two strings appear in the stock order
            /// setting below.
            /// </summary>
            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default | ExtensionParameterType.ZonePicking, ValidValues = "*BIGGEST PALLET FIRST*,*DEFAULT*")]
            public const string ExtParamPickItemsOrderBy = ExtCode + ".PC-PIOB";

            /// <summary>
            /// The values *BIGGEST PALLET FIRST* and *DEFAULT* in this list are the exact strings
            /// that MakeLineReady and GetFreeStockOnPickLocations compare CustomStockOrderBy
            /// against. Any other non-empty value is handed to the free-stock query unchanged as a
            /// custom ordering.
            /// </summary>
            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default | ExtensionParameterType.ZonePicking, ValidValues = "*MAX QUANTITY OF TORDENIA WAREHOUSE FIRST*,*FIRST IN FIRST OUT*,*LAST IN FIRST OUT*,*MAX QUANTITY IN LOCATION FIRST*,*MIN QUANTITY IN LOCATION FIRST*,*MIN DAYS TO EXPIRE FIRST*,*MAX DAYS TO EXPIRE FIRST*,*MIN DAYS SINCE RECEIPT FIRST*,**MAX DAYS SINCE RECEIPT FIRST*,*MIN INTERNAL LOCATION FIELD1 FIRST*,*MAX INTERNAL LOCATION FIELD1 FIRST*,*MIN INTERNAL LOCATION FIELD2 FIRST*,*MAX INTERNAL LOCATION FIELD2 FIRST*,*BIGGEST PALLET FIRST*,*DEFAULT*")]
            public const string ExtParamStockOrderBy = ExtCode + ".PC-SOB";
            /// <summary>
            /// This key carries ValidSPName instead of a fixed list of accepted values.
            /// </summary>
            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default, ValidSPName = true)]
            public const string ExtParamPickItemsOrderByCustomSP = ExtCode + ".PC-PIOBS";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamEnterReasonWhenSkippingFirstLocationAdHocPicking = ExtCode + ".PC-ERSFL";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamAllowMultipleCustomersOnSSCC = ExtCode + ".PC-AMCS";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamAutoFillInQuantityForPackingTypes = ExtCode + ".PC-AFQ";

            /// <summary>
            /// Six accepted wave orderings, written with surrounding asterisks like the other value
            /// lists.
            /// </summary>
            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default | ExtensionParameterType.ZonePicking, ValidValues = "*FROM DATE FIRST*,*DOCENTRY FIRST*,*NUMBER OF ORDERS FIRST*,*ONLY ONE CLIENT SELECTED*,*PICK SPECIFIC WAVE CODES FIRST*,*PRIORITY WAVE FIELD FIRST*")]
            public const string ExtParamWaveOrderBy = ExtCode + ".PC-WOB";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamAutoSelectWave = ExtCode + ".PC-ASW";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamAutoSelectItri = ExtCode + ".PC-ASI";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamAllowToIdentifySSCCToPickOn = ExtCode + ".PC-AISP";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamAllowToSelectItemToPick = ExtCode + ".PC-ASIP";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamConsolidateItemsToPick = ExtCode + ".PC-CITP";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamDisableSelectionOfItems = ExtCode + ".PC-DSI";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default | ExtensionParameterType.AdHoc | ExtensionParameterType.ZonePicking)]
            public const string ExtParamAdHocAlternateItem = ExtCode + ".PC-AAI";

            /// <summary>
            /// Unlike the other lists, these accepted values are written without surrounding
            /// asterisks and are separated by a comma and a space.
            /// </summary>
            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default, ValidValues = "PERSONAL AFTER ROUTE LOCATIONS, PERSONAL BEFORE ROUTE LOCATIONS, ROUTE LOCATIONS")]
            public const string ExtParamRoutePickingPickListOrderBy = ExtCode + ".PC-POROB";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.AdHoc)]
            public const string ExtParamAllowAllGoodsPickedConfirm = ExtCode + ".PC-AAGPC";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.AdHoc)]
            public const string ExtParamAutoMoveSSCCOnCustomerCollect = ExtCode + ".PC-AMSCC";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamAllowCycleCountOfOriginalPickLocationOnAlternatePicking = ExtCode + ".PC-CCOL";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamLockWaveByZoneUserForZonePicking = ExtCode + ".PC-LWZU";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamOnlyShowCompletelyUnlockedWavesOnZonePicking = ExtCode + ".PC-OSUW";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamMsgItemIsPickedTimeInterval = ExtCode + ".PC_IPTI";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default | ExtensionParameterType.Packing)]
            public const string ExtParamPackingMsgPickPackRemarksTimeInterval = ExtCode + ".PC_PPTI";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamPickFromBulkForAdhocPicking = ExtCode + ".PC_PBAH";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamChooseDockAdhocPicking = ExtCode + ".PC_CDAP";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamKeepPickingSameItemForAdhocPicking = ExtCode + ".PC-KPSI";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamKeepPickingSameLocationForPicking = ExtCode + ".PC-KPSL";

            /// <summary>
            /// Applies to both Default and Packing, and its five accepted values describe where an
            /// auto-filled quantity is taken from.
            /// </summary>
            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default | ExtensionParameterType.Packing, ValidValues = "*INITIAL QUANTITY OF LINE*,*INITIAL QUANTITY OF LINE IF ALLOWED*,*INITIAL QUANTITY OF LINE IF ALLOWED AND ITEM IS PALLET UNIT*,*PALLET UNIT QUANTITY OF ITEM*,*PALLET UNIT QUANTITY OF ITEM IF ALLOWED*")]
            public const string ExtParamAutoFillInitialQuantityAdHocPicking = ExtCode + ".PC-AHIQ";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamShowLockedQuantityForLineAlternatePicking = ExtCode + ".PC-SLSA";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamAutomaticSelectionOfMoveableLocation = ExtCode + ".PC-ASML";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamAdHocPickOnlyWithSSCC = ExtCode + ".PC-AHPWS";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamAllowToCreateMasterSSCC = ExtCode + ".PC-ACMS";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamPickingForceScanSSCCOnItemPicking = ExtCode + ".PC-PFSS";

            /// <summary>
            /// Accepted values again carry surrounding asterisks; the attribute combines Default
            /// and Packing.
            /// </summary>
            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default | ExtensionParameterType.Packing, ValidValues = "*NO PICKLIST QUANTITY*,*10 STOCK UNITS OR PICKLIST QUANTITY IF SMALLER*,*1 STOCK UNIT OR PICKLIST QUANTITY IF SMALLER*")]
            public const string ExtParamAutoFillInQuantityForNoPackingTypes = ExtCode + ".PC-AFQN";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamMultiPickingSetMovableLocationAtStart = ExtCode + ".PC-MSMS";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamSkipIdentifyLocationScreen = ExtCode + ".PC-SILS";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default | ExtensionParameterType.ZonePicking | ExtensionParameterType.AdHoc)]
            public const string ExtParamMultiPickingAllowToSelectWave = ExtCode + ".PC-MASW";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamOnlyPickOn1SSCC = ExtCode + ".PC-OP1S";

            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamOnlyCreateReplenishmentOrdersAfterPicking = ExtCode + ".PC-CRAP";

            [SettingsExtensionParameter(GroupingName = Grouping.AdHocPicking, ExtensionParameterType = ExtensionParameterType.AdHoc)]
            public const string ExtParamAdHocFunctionNameForGettingLocations = ExtCode + ".PC-AFGL";

            [SettingsExtensionParameter(GroupingName = Grouping.AdHocPicking, ExtensionParameterType = ExtensionParameterType.AdHoc)]
            public const string ExtParamAdHocFunctionNameForGettingLocationSequence = ExtCode + ".PC-AFLS";

            [SettingsExtensionParameter(GroupingName = Grouping.AdHocPicking, ExtensionParameterType = ExtensionParameterType.AdHoc)]
            public const string ExtParamAdHocViewNameForGettingProducts = ExtCode + ".PC-AVGP";
            #endregion Picking

            /// <summary>
            /// Sits outside the Picking region but still uses the Picking grouping.
            /// </summary>
            [SettingsExtensionParameter(GroupingName = Grouping.Picking, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamMakePickListReadyForSelectedLine = ExtCode + ".PC-MPRS";
            
            #region PrepareCarts

            [SettingsExtensionParameter(GroupingName = Grouping.PrepareCarts, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamPrepareCartsWaveViewName = ExtCode + ".PC-PCWV";

            /// <summary>
            /// Shares its six accepted values with the wave order key above.
            /// </summary>
            [SettingsExtensionParameter(GroupingName = Grouping.PrepareCarts, ExtensionParameterType = ExtensionParameterType.Default, ValidValues = "*FROM DATE FIRST*,*DOCENTRY FIRST*,*NUMBER OF ORDERS FIRST*,*ONLY ONE CLIENT SELECTED*,*PICK SPECIFIC WAVE CODES FIRST*,*PRIORITY WAVE FIELD FIRST*")]
            public const string ExtParamPrepareCartsWaveOrderBy = ExtCode + ".PC-PCWO";

            [SettingsExtensionParameter(GroupingName = Grouping.PrepareCarts, ExtensionParameterType = ExtensionParameterType.Default, ValidValues = "*FROM DATE FIRST*,*DOCENTRY FIRST*,*NUMBER OF ORDERS FIRST*,*ONLY ONE CLIENT SELECTED*,*PICK SPECIFIC WAVE CODES FIRST*,*PRIORITY WAVE FIELD FIRST*")]
            public const string ExtParamPrepareCartsPickListOrderBy = ExtCode + ".PC-PCPO";
            #endregion PrepareCarts

            #region SelectWave

            /// <summary>
            /// Declared in the SelectWave region but grouped under PrepareCarts.
            /// </summary>
            [SettingsExtensionParameter(GroupingName = Grouping.PrepareCarts, ExtensionParameterType = ExtensionParameterType.Default)]
            public const string ExtParamSelectWaveViewName = ExtCode + ".PC-SWVN";
            #endregion SelectWave

            /// <summary>
            /// Combined with | in the attributes above. Because Default is 0, OR-ing it in adds
            /// nothing: Default | ZonePicking is 2 and AdHoc | ZonePicking is 3. Packing is 10,
            /// binary 1010, which already contains the ZonePicking bit, so Default | Packing and
            /// Packing | ZonePicking both evaluate to 10.
            /// </summary>
            public enum ExtensionParameterType
            {
                Default = 0,
                AdHoc = 1,
                ZonePicking = 2 ,
                Packing = 10
            }

            /// <summary>
            /// Text values for GroupingName in the attributes above; the attributes compare them as
            /// plain strings.
            /// </summary>
            public static class Grouping {
                public const string General = "General";
                public const string Picking = "Picking";
                public const string ZonePicking = "ZonePicking";
                public const string AdHocPicking = "AdHocPicking";
                public const string MultiPicking = "MultiPicking";
                public const string NotAdHocPicking = "NotAdHocPicking";
                public const string Packing = "Packing";
                public const string PrepareCarts = "PrepareCarts";
            }
        }

        #region Class variables

        /// <summary>
        /// One logger shared by all instances, named after the declaring type through reflection.
        /// It is used for the error entries written before rethrowing.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Class variables

        #region Methods

        /// <summary>
        /// Hook for a newly created picklist. Only when the picklist must be picked from stock
        /// under its dock is it made ready straight away, through the same load, allocate and save
        /// path as a direct call by DocEntry. Otherwise nothing happens and its lines stay not
        /// ready.
        /// </summary>
        public void ProcessAfterCreation(PickListControllerParameters parameters, int picklistDocEntry)
        {
            if (parameters.OnlyPickFromItemUnderDock)
            {
                MakePicklistReadyFromDocEntry(parameters, picklistDocEntry);
            }
        }

        /// <summary>
        /// Processes every line of the picklist, since a null line number means no line filter
        /// below.
        /// </summary>
        public bool MakePicklistReady(PickListControllerParameters parameters, ref TordeniaPickList pickList)
        {
            return MakePicklistReady(parameters, ref pickList, null);
        }

        /// <summary>
        /// Makes the not-ready lines of the picklist ready, or only the line with pickListLineNum
        /// when one is given. The warehouse, logistic-carrier location, disallowed locations and
        /// optional under-dock locations are resolved once and passed to MakeLineReady. Returns
        /// true only when at least one ready line was added. Lines whose status is not NotReady are
        /// left untouched. Any exception is logged and rethrown, which leaves the transaction scope
        /// uncompleted.
        /// </summary>
        public bool MakePicklistReady(PickListControllerParameters parameters, ref TordeniaPickList pickList, int? pickListLineNum)
        {
            try
            {
                
                // Set only from MakeLineReady results; closing non-inventory lines or deleting
                // empty picklists does not make it true.
                bool hasMadeChanges = false;

                //This does not work with Kardex
                if (pickList.PickListType == "KARDEX")
                    return hasMadeChanges;

                // All provider calls below run inside this scope, and only ts.Complete at the end
                // marks the work done.
                using (var ts = TordeniaDbConnection.GetNewTransactionScope())
                {
                    var inventoryProv = new TordeniaInventoryProvider(Connection);
                    var plProv = new TordeniaPickListProvider(Connection);
                    var plpProv = new TordeniaPickListProposalProviderPL(Connection);
                    var itemProv = new TordeniaItemAllConnectionsProvider(Connection);
                    var serialNumberLinkToDocProv = new TordeniaSerialNumberLinkToDocumentProvider(Connection);

                    // Null means no under-dock restriction. MakeLineReady treats a non-null list
                    // as a filter and also uses it to decide how an uncovered remainder is
                    // handled.
                    Collection<string> listOfLocationsUnderDock = null;
                    if (parameters.OnlyPickFromItemUnderDock)
                    {
                        listOfLocationsUnderDock = GetLocationsUnderDock(pickList.DestinationStorageLocationCode);
                    }

                    // Stock rows in these locations are skipped in MakeLineReady, on top of the
                    // disallowed-location exclusion requested from the free-stock query itself.
                    Collection<string> listOfDisAllowedLocations = GetDisallowedLocations(Connection);

                    var oseWarehouseProv = new TordeniaOseWarehouseProvider(Connection);
                    var oseProv = new TordeniaOseProvider(Connection);

                    // Free stock is searched only in the warehouse that owns the picklist's
                    // destination location.
                    var destinationStorageLocationTordeniaWarehouseInfo = oseProv.GetTordeniaWarehouseInfo(pickList.DestinationStorageLocationCode);

                    // Without a warehouse code no free-stock search is possible, so the whole call
                    // fails here before any line is changed.
                    if (destinationStorageLocationTordeniaWarehouseInfo == null || destinationStorageLocationTordeniaWarehouseInfo.TordeniaWarehouseCode == null)
                    {
                        throw new FensanixException(
                            FensanixErrors.OseHasNoWarehouse(s_log,
                                pickList.DestinationStorageLocationCode));
                    }

                    string tordeniaWarehouseCode = destinationStorageLocationTordeniaWarehouseInfo.TordeniaWarehouseCode;

                    // Items flagged as logistic carriers may only be taken from this one storage
                    // location.
                    string storageLocationLogisticCarriers = oseWarehouseProv.GetStorageLocationForLogisticCarriersForLocation(tordeniaWarehouseCode);

                    // The lines are copied into a new list. MakeLineReady removes the source line
                    // from pickList.Lines and adds new ready lines to it, so iterating the copy
                    // keeps the loop off the collection being changed and does not revisit lines
                    // added during this call. An unknown line number yields an empty list and
                    // nothing is processed.
                    var processedLines = pickListLineNum != null
                        ? pickList.Lines.Where(line => line.LineNum == pickListLineNum).ToList()
                        : new List<TordeniaPickListLine>(pickList.Lines);

                    // Distinct item codes of the not-ready lines, so item data is fetched in a
                    // single call. For example, three lines for items A, A and B produce the list
                    // A, B.
                    var itemList = new Collection<string>();

                    foreach (var line in processedLines)
                    {
                        if (line.PickListLineStatus == TordeniaPickListStatus.NotReady)
                        {
                            if (!itemList.Contains(line.ItemCode))
                            {
                                itemList.Add(line.ItemCode);
                            }
                        }
                    }

                    // The lookup below relies on this dictionary holding an entry for every code
                    // gathered above.
                    var dicItemInfo = itemProv.GetCachedItemInfoInDictionary(itemList);

                    foreach (var line in processedLines)
                    {
                        if (line.PickListLineStatus == TordeniaPickListStatus.NotReady)
                        {
                            var itemInfo = dicItemInfo[line.ItemCode];

                            // Only inventory items are allocated to stock; any other item's line
                            // is closed at the bottom of this branch.
                            if (itemInfo.IsInventoryItem)
                            {
                                // Two sets of quantities start out equal. The quantityStillToPick
                                // values feed the first allocation pass; the orderedQuantity
                                // values feed the optional DYNAMIC pass for a rack remainder. Each
                                // set has a sales UoM figure, an optional second-UoM figure and an
                                // inventory figure equal to the open quantity times
                                // QuantityPerUom.
                                double quantityStillToPick = line.OpenQuantity;
                                double? quantityStillToPickUom2 = line.OpenQuantityUom2;
                                double quantityStillToPickInventory = line.OpenQuantity * line.QuantityPerUom;
                                double orderedQuantity = line.OpenQuantity;
                                double? orderedQuantityUom2 = line.OpenQuantityUom2;
                                double orderedQuantityInventory = line.OpenQuantity * line.QuantityPerUom;

                                string locationTypeToUse = null;
                                string dynamicRackLocationType = null;
                                double? boxQuantity = null;

                                // RACK picklists pick whole units from RACK_PICK locations and
                                // send any fractional remainder to DYNAMIC locations. Every other
                                // type picks everything from DYNAMIC locations.
                                if (pickList.PickListType == "RACK")
                                {
                                    // The box size is fixed at 1 here, so the rounding below
                                    // splits the inventory quantity into its whole-number part and
                                    // its fraction.
                                    boxQuantity = 1;

                                    if (boxQuantity != null)
                                    {
                                        locationTypeToUse = "RACK_PICK";

                                        // Example: open quantity 7.5 with QuantityPerUom 1 gives
                                        // an inventory quantity of 7.5. Floor(7.5 / 1) * 1 = 7
                                        // goes to the rack, and the 0.5 left over goes to the
                                        // dynamic pass below.
                                        double roundedQuantityForRack = Math.Floor(quantityStillToPickInventory / boxQuantity.Value) * boxQuantity.Value;

                                        // When the quantity is already whole, there is no DYNAMIC
                                        // pass and the ordered quantities stay equal to the full
                                        // open quantity, though they are not used.
                                        if (quantityStillToPickInventory != roundedQuantityForRack)
                                        {
                                            dynamicRackLocationType = "DYNAMIC";

                                            //Quantity that will be picked from dynamic locations
                                            orderedQuantityInventory = quantityStillToPickInventory - roundedQuantityForRack;

                                            // The remainder is converted back to the line's UoM,
                                            // for example 0.5 inventory / QuantityPerUom 1 = 0.5.
                                            // For catch-weight items the second quantity is
                                            // recomputed from the pieces.
                                            orderedQuantity = orderedQuantityInventory / line.QuantityPerUom;

                                            if (itemInfo.IsCatchWeightItem)
                                            {
                                                orderedQuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(orderedQuantityInventory, itemInfo);
                                            }

                                            //Quantity that will be picked from rack
                                            quantityStillToPickInventory = roundedQuantityForRack;
                                            // The first pass is cut down to the whole part, for
                                            // example 7 units, with its UoM and weight values
                                            // recomputed in the same way.
                                            quantityStillToPick = quantityStillToPickInventory / line.QuantityPerUom;

                                            if (itemInfo.IsCatchWeightItem)
                                            {
                                                quantityStillToPickUom2 = TordeniaItemAllConnectionsProvider
                                                    .CalculateWeightFromPieces(quantityStillToPickInventory, itemInfo);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        locationTypeToUse = "DYNAMIC";
                                    }
                                }
                                else
                                {
                                    locationTypeToUse = "DYNAMIC";
                                }

                                // Skipped when the rack part rounds down to zero, for example an
                                // open inventory quantity of 0.5. In that case only the DYNAMIC
                                // pass runs, and because that pass does not remove the line, the
                                // original not-ready line stays on the picklist.
                                if (quantityStillToPickInventory > 0)
                                {
                                    // First pass, and the only one that passes removeLine true, so
                                    // the original not-ready line is deleted once free stock
                                    // exists for it.
                                    if (MakeLineReady(
                                        parameters, 
                                        pickList, 
                                        itemInfo, 
                                        line, 
                                        tordeniaWarehouseCode,
                                        plProv, 
                                        listOfDisAllowedLocations, 
                                        storageLocationLogisticCarriers,
                                        listOfLocationsUnderDock, 
                                        itemProv, 
                                        plpProv,
                                        locationTypeToUse, 
                                        boxQuantity, 
                                        true,
                                        quantityStillToPick,
                                        quantityStillToPickUom2,
                                        quantityStillToPickInventory))
                                    {
                                        hasMadeChanges = true;
                                    }
                                }

                                // Second pass for the rack remainder. It reuses the same line as a
                                // template without deleting it again and searches only DYNAMIC
                                // locations.
                                if (!string.IsNullOrEmpty(dynamicRackLocationType))
                                {
                                    if (MakeLineReady(
                                        parameters, 
                                        pickList, 
                                        itemInfo, 
                                        line, 
                                        tordeniaWarehouseCode,
                                        plProv, 
                                        listOfDisAllowedLocations, 
                                        storageLocationLogisticCarriers,
                                        listOfLocationsUnderDock, 
                                        itemProv, 
                                        plpProv,
                                        dynamicRackLocationType, 
                                        null, 
                                        false,
                                        orderedQuantity,
                                        orderedQuantityUom2,
                                        orderedQuantityInventory))
                                    {
                                        hasMadeChanges = true;
                                    }
                                }
                            }
                            else
                            {
                                // Non-inventory items are not allocated to stock; their line is
                                // closed and stays in pickList.Lines.
                                line.PickListLineStatus = TordeniaPickListStatus.Closed;
                            }
                        }
                    }

                    // Stays empty when no line was processed. Only the first processed line's
                    // proposal is asked for its type, and that type decides the cleanup step
                    // below.
                    string pickListType = string.Empty;

                    if (processedLines.Count > 0)
                    {
                        pickListType = GetPickListTypeOfProposal((int)processedLines[0].BaseEntry);
                    }

                    // Under-dock runs and DYNAMIC or RACK proposals can delete lines without
                    // adding any. The picklist is therefore reloaded from the provider, and closed
                    // when no line is left on it.
                    if (listOfLocationsUnderDock != null || pickListType == "DYNAMIC" || pickListType == "RACK")
                    {
                        using (TordeniaPickList emptyPickList = plProv.GetBO((int)pickList.DocEntry))
                        {
                            if (emptyPickList.Lines.Count == 0)
                            {
                                plProv.CloseDocument(emptyPickList);
                            }
                        }
                    }

                    // itemList is never null here; a count above zero means at least one not-ready
                    // line was found, so the picklist status is recalculated from its lines.
                    if (itemList != null && itemList.Count > 0)
                    {
                        plProv.UpdatePickListStatus(pickList);
                    }

                    // Reached only when nothing above threw, so all line deletions, additions and
                    // status changes are committed together.
                    ts.Complete();
                }

                return hasMadeChanges;
            }
            catch (Exception exc)
            {
                // Logs with an empty message and the exception before passing it on to the caller.
                s_log.Error("", exc);

                throw exc;
            }

        }

        /// <summary>
        /// Covers the not-ready quantity of one line by free stock of the given location type. It
        /// walks the stock rows in the order the query returns them and adds ready lines through
        /// plProv. Depending on the stock order setting, it first defers oversized or full-pallet
        /// stock and uses that stock only when the remainder is still open. Returns true when at
        /// least one ready line was added. Any remaining quantity becomes a new not-ready line, or
        /// is handed back to the proposal for under-dock runs. The three quantity arguments are
        /// kept in step as stock is consumed.
        /// </summary>
        private bool MakeLineReady(
            PickListControllerParameters parameters, 
            TordeniaPickList pickList,
            TordeniaItemInfo itemInfo,
            TordeniaPickListLine line, 
            string tordeniaWarehouseCode,
            TordeniaPickListProvider plProv, 
            Collection<string> listOfDisAllowedLocations, 
            string storageLocationLogisticCarriers, 
            Collection<string> listOfLocationsUnderDock, 
            TordeniaItemAllConnectionsProvider itemProv,
            TordeniaPickListProposalProviderPL plpProv, 
            string locationTypeToUse, 
            double? boxQuantity,
            bool removeLine,
            double quantityStillToPick,
            double? quantityStillToPickUom2,
            double quantityStillToPickInventory)
        {
            bool hasMadeChanges = false;
            // Remaining quantities in the line's own UoM are rounded to the item's decimals, or to
            // 6 decimals when a line unit holds more or fewer than one inventory unit, so that
            // converted values such as 1/3 of a case are not cut short.
            int uomDecimals = itemInfo.UomDecimals;
            
            if (line.QuantityPerUom != 1)
            {
                //In case of Kick To Cases we must round to 6 decimals instead of number of UOM decimals
                uomDecimals = 6;
            }
            
            // When the sales order's item pick type for RACK is DYNAMIC, every allocation is
            // rounded down to whole multiples of the item's default logistic-unit quantity.
            bool isKickToDynamic = GetPickListTypeOfSalesOrder((int)line.BaseEntry, "RACK") == "DYNAMIC";
            // A DYNAMIC proposal changes the handling of lines that cannot be covered: they are
            // removed and handed to the proposal instead of remaining as not-ready lines.
            bool isKickToDynamicProposal = GetPickListTypeOfProposal((int)line.BaseEntry) == "DYNAMIC";

            // The view is disposed when this block ends, so all reading of free-stock rows must
            // happen inside it.
            using (TordeniaGetFreeStockDetailView freeStock = GetFreeStockOnPickLocations(
                tordeniaWarehouseCode, 
                pickList, 
                line, 
                parameters,
                locationTypeToUse))
            {
                // With no free stock at all, nothing is allocated and only the DYNAMIC-proposal
                // cleanup in the else branch can change the line.
                if (freeStock.RecordCount > 0)
                {
                    // The source line is dropped from memory and from storage before its
                    // replacement ready lines are added. If no stock row turns out to be usable,
                    // the remainder logic below adds a new not-ready line in its place.
                    if (removeLine)
                    {
                        pickList.Lines.Remove(line);
                        plProv.DeletePickListLine(line, false);
                    }

                    // Full pallets on pick locations, collected under the *DEFAULT* ordering and
                    // used only if loose stock does not cover the line.
                    var deleteOrders = new Collection<TordeniaPickListLine>();
                    // Pallets holding more than is still needed, collected under the
                    // biggest-pallet ordering and used afterwards, smallest first, for any
                    // remainder.
                    var fullLUList = new List<TordeniaPickListLine>();

                    // Stops at the end of the stock or once the inventory remainder, rounded to
                    // the item's decimals, reaches zero. Every path through the body ends in
                    // MoveNext, so each stock row is looked at exactly once.
                    while (!freeStock.EoF && !SboQuantity.IsZeroOrLess(quantityStillToPickInventory, itemInfo.UomDecimals))
                    {
                        // Rows in locations from the disallowed list are skipped.
                        if (!listOfDisAllowedLocations.Contains(freeStock.StorageLocation))
                        {
                            // A logistic-carrier item is taken only from the warehouse's carrier
                            // location; other items may come from any location.
                            if (!itemInfo.IsLogisticCarrier || freeStock.StorageLocation == storageLocationLogisticCarriers)
                            {
                                // With an under-dock list, only stock in those locations counts.
                                if (listOfLocationsUnderDock == null || listOfLocationsUnderDock.Contains(freeStock.StorageLocation))
                                {
                                    // The row's stock converted to the line's UoM; with
                                    // QuantityPerUom 6, a row of 30 units is 5.
                                    double roundedStockQuantity = freeStock.Quantity / line.QuantityPerUom;
                                    double roundedStockQuantityInventory = freeStock.Quantity;

                                    // Takes at most what is still needed: with 5 UoM available and
                                    // 3 still to pick, 3 is taken, or 18 in inventory units.
                                    double quantityStillToPickingRound = Math.Min(quantityStillToPick, roundedStockQuantity);
                                    double quantityStillToPickingRoundInventory = Math.Min(quantityStillToPickInventory, roundedStockQuantityInventory);

                                    if (isKickToDynamic)
                                    {
                                        // Example: with a default logistic-unit quantity of 12 and
                                        // QuantityPerUom 6, the unit size in line UoM is 2. A take
                                        // of 5 becomes Floor(5 / 2) * 2 = 4, and 30 inventory
                                        // units become Floor(30 / 12) * 12 = 24.
                                        double valueToCompareTo = FormattingHelper.RoundSAPDecimal(itemInfo.DefaultQuantityOnLogisticUnit / line.QuantityPerUom, 6);

                                        quantityStillToPickingRound = FormattingHelper.RoundSAPDecimal(Math.Floor(quantityStillToPickingRound / valueToCompareTo) * valueToCompareTo, itemInfo.UomDecimals);
                                        quantityStillToPickingRoundInventory = FormattingHelper.RoundSAPDecimal(Math.Floor(quantityStillToPickingRoundInventory / itemInfo.DefaultQuantityOnLogisticUnit) * itemInfo.DefaultQuantityOnLogisticUnit, itemInfo.UomDecimals);
                                    }

                                    // A row that yields nothing after the min and the rounding,
                                    // such as stock below one logistic unit, is passed over
                                    // without adding a line.
                                    if (SboQuantity.IsZeroOrLess(quantityStillToPickingRoundInventory, itemInfo.UomDecimals) || SboQuantity.IsZeroOrLess(quantityStillToPickingRound, 6))
                                    {
                                        freeStock.MoveNext();
                                        continue;
                                    }

                                    // An empty stock order setting also takes this branch, so in
                                    // this method an unset ordering behaves like biggest pallet
                                    // first.
                                    if (parameters.CustomStockOrderBy == "*BIGGEST PALLET FIRST*" || string.IsNullOrEmpty(parameters.CustomStockOrderBy))
                                    {
                                        // A row that holds more than is still needed is not split
                                        // yet. It is kept in fullLUList, so that rows which can be
                                        // emptied completely are used first.
                                        if (roundedStockQuantity > quantityStillToPick)
                                        {
                                            TordeniaPickListLine newPickListLine = new TordeniaPickListLine();
                                            newPickListLine.LogisticUnitIdentKey = freeStock.LogUnitIdentKey;
                                            newPickListLine.StorageLocationCode = freeStock.StorageLocation;
                                            newPickListLine.Quantity = freeStock.Quantity;
                                            newPickListLine.ItemCode = freeStock.ItemCode;
                                            newPickListLine.Sequence = freeStock.Sequence;
                                            newPickListLine.QuantityUom2 = freeStock.QuantityUom2;
                                            fullLUList.Add(newPickListLine);
                                        }
                                        else
                                        {
                                            // Here the row holds no more than the remainder, so
                                            // the whole row is taken. The second-UoM quantity of
                                            // the stock is passed on only for a full pallet that
                                            // fits entirely inside the remaining inventory
                                            // quantity; otherwise null is passed.
                                            var addedLine = plProv.AddPickListLineReadyBasedOnExisting(pickList, line, freeStock.LogUnitIdentKey, freeStock.StorageLocation, quantityStillToPickingRound, freeStock.Sequence, line.Uom, line.QuantityPerUom, itemInfo, freeStock.IsFullPallet && (freeStock.Quantity <= quantityStillToPickInventory) ? freeStock.QuantityUom2 : null, null);

                                            if (addedLine != null)
                                            {
                                                // The remainder is reduced only when the provider
                                                // returns a line, and each figure is rounded at its
                                                // own precision to avoid floating-point drift. The
                                                // second-UoM remainder is not rounded and stays null
                                                // once either side is null.
                                                quantityStillToPick = FormattingHelper.RoundSAPDecimal(quantityStillToPick - quantityStillToPickingRound, uomDecimals);
                                                quantityStillToPickInventory = FormattingHelper.RoundSAPDecimal(quantityStillToPickInventory - quantityStillToPickingRoundInventory, itemInfo.UomDecimals);
                                                quantityStillToPickUom2 = quantityStillToPickUom2 - addedLine.QuantityUom2;
                                                pickList.Lines.Add(addedLine);

                                                hasMadeChanges = true;
                                            }
                                        }
                                    }
                                    else if (parameters.CustomStockOrderBy == "*DEFAULT*" || string.IsNullOrEmpty(parameters.CustomStockOrderBy))
                                    {
                                        // A bulk full pallet is taken whole when the parameters
                                        // allow full-unit picking from bulk, the row is not a pick
                                        // location, the pallet is full, and the remainder is at
                                        // least the pallet's quantity.
                                        bool isFullLUPickLocationKick = (parameters.CanPickFullLUFromBulk || parameters.MustFirstPickFullLUFromBulk) &&
                                            !freeStock.IsPickLocation &&
                                            quantityStillToPickInventory >= roundedStockQuantityInventory &&
                                            freeStock.IsFullPallet;

                                        // A bulk location can give a partial amount only in steps
                                        // of the item's bulk pick quantity. This needs a positive
                                        // bulk pick quantity and at least that much stock in the
                                        // row.
                                        bool isBulkQuantityLocationForKick = parameters.CanPickBulkQtyFromBulk &&
                                                                             !freeStock.IsPickLocation &&
                                                                             SboQuantity.IsGreaterThanZero(itemInfo.BulkPickQuantity, itemInfo.UomDecimals) &&
                                                                             roundedStockQuantityInventory >= itemInfo.BulkPickQuantity;

                                        // Loose stock on a pick location is taken straight away,
                                        // as is a qualifying full pallet from bulk. A full pallet
                                        // on a pick location is instead deferred to deleteOrders
                                        // below.
                                        if ((freeStock.IsPickLocation && !freeStock.IsFullPallet) || isFullLUPickLocationKick)
                                        {
                                            TordeniaPickListLine addedLine = plProv.AddPickListLineReadyBasedOnExisting(pickList, line, freeStock.LogUnitIdentKey, freeStock.StorageLocation, quantityStillToPickingRound, freeStock.Sequence, line.Uom, line.QuantityPerUom, itemInfo, freeStock.IsFullPallet && (freeStock.Quantity <= quantityStillToPickInventory) ? freeStock.QuantityUom2 : null, null);

                                            if (addedLine != null)
                                            {
                                                quantityStillToPick = FormattingHelper.RoundSAPDecimal(quantityStillToPick - quantityStillToPickingRound, uomDecimals);
                                                quantityStillToPickInventory = FormattingHelper.RoundSAPDecimal(quantityStillToPickInventory - quantityStillToPickingRoundInventory, itemInfo.UomDecimals);
                                                quantityStillToPickUom2 = quantityStillToPickUom2 - addedLine.QuantityUom2;
                                                pickList.Lines.Add(addedLine);

                                                hasMadeChanges = true;
                                            }
                                        }
                                        else if (isBulkQuantityLocationForKick)
                                        {
                                            // Rounds down to whole bulk steps. With a bulk pick
                                            // quantity of 10 and 25 units available, Truncate(25 /
                                            // 10) * 10 = 20 units are taken; with QuantityPerUom 5
                                            // that is 4 in line UoM.
                                            double quantityBulkPickToBePicked = (Math.Truncate(quantityStillToPickingRoundInventory / itemInfo.BulkPickQuantity) * itemInfo.BulkPickQuantity) / line.QuantityPerUom;
                                            double quantityBulkPickToBePickedInventory = (Math.Truncate(quantityStillToPickingRoundInventory / itemInfo.BulkPickQuantity) * itemInfo.BulkPickQuantity);

                                            // Less than one bulk step in this row yields zero, and
                                            // the row adds nothing.
                                            if (quantityBulkPickToBePicked > 0 && quantityBulkPickToBePickedInventory > 0)
                                            {
                                                TordeniaPickListLine addedLine = plProv.AddPickListLineReadyBasedOnExisting(pickList, line, freeStock.LogUnitIdentKey, freeStock.StorageLocation, quantityBulkPickToBePicked, freeStock.Sequence, line.Uom, line.QuantityPerUom, itemInfo, null, null);

                                                if (addedLine != null)
                                                {
                                                    quantityStillToPick = FormattingHelper.RoundSAPDecimal(quantityStillToPick - quantityBulkPickToBePicked, uomDecimals);
                                                    quantityStillToPickInventory = FormattingHelper.RoundSAPDecimal(quantityStillToPickInventory - quantityBulkPickToBePickedInventory, itemInfo.UomDecimals);
                                                    quantityStillToPickUom2 = quantityStillToPickUom2 - addedLine.QuantityUom2;
                                                    pickList.Lines.Add(addedLine);

                                                    hasMadeChanges = true;
                                                }
                                            }
                                        }
                                        //Add Full LU if needed
                                        else if (freeStock.IsFullPallet && freeStock.IsPickLocation)
                                        {
                                            // Only the row's identity, location, quantities and
                                            // sequence are recorded; the line is a placeholder
                                            // that is never saved itself and only feeds the second
                                            // fallback pass.
                                            TordeniaPickListLine newPickListLine = new TordeniaPickListLine();
                                            newPickListLine.LogisticUnitIdentKey = freeStock.LogUnitIdentKey;
                                            newPickListLine.StorageLocationCode = freeStock.StorageLocation;
                                            newPickListLine.Quantity = freeStock.Quantity;
                                            newPickListLine.ItemCode = freeStock.ItemCode;
                                            newPickListLine.Sequence = freeStock.Sequence;
                                            newPickListLine.QuantityUom2 = freeStock.QuantityUom2;
                                            deleteOrders.Add(newPickListLine);
                                        }
                                    }
                                    else
                                    {
                                        // Any custom ordering takes rows strictly in query order,
                                        // with no pallet rules, up to the remaining quantity.
                                        var addedLine = plProv.AddPickListLineReadyBasedOnExisting(pickList, line, freeStock.LogUnitIdentKey, freeStock.StorageLocation, quantityStillToPickingRound, freeStock.Sequence, line.Uom, line.QuantityPerUom, itemInfo, freeStock.IsFullPallet && (freeStock.Quantity <= quantityStillToPickInventory) ? freeStock.QuantityUom2 : null, null);

                                        if (addedLine != null)
                                        {
                                            quantityStillToPick = FormattingHelper.RoundSAPDecimal(quantityStillToPick - quantityStillToPickingRound, uomDecimals);
                                            quantityStillToPickInventory = FormattingHelper.RoundSAPDecimal(quantityStillToPickInventory - quantityStillToPickingRoundInventory, itemInfo.UomDecimals);
                                            quantityStillToPickUom2 = quantityStillToPickUom2 - addedLine.QuantityUom2;
                                            pickList.Lines.Add(addedLine);

                                            hasMadeChanges = true;
                                        }
                                    }
                                }
                            }
                        }

                        // Reached for every row that was not skipped earlier by the continue,
                        // including filtered-out rows.
                        freeStock.MoveNext();
                    }

                    // Runs only while something is still open in inventory units or in line UoM at
                    // 6 decimals.
                    if (!SboQuantity.IsZeroOrLess(quantityStillToPickInventory, itemInfo.UomDecimals) || !SboQuantity.IsZeroOrLess(quantityStillToPick, 6))
                    {
                        if (parameters.CustomStockOrderBy == "*BIGGEST PALLET FIRST*" || string.IsNullOrEmpty(parameters.CustomStockOrderBy))
                        {
                            // Smallest oversized pallet first, and LU key second, with a missing
                            // key treated as 0. For example, with 30 still needed and deferred
                            // pallets of 50 on LU 7 and 40 on LU 9, LU 9 is used first, gives 30,
                            // and the loop stops.
                            foreach (TordeniaPickListLine newPickListLine in fullLUList.OrderBy(order => order.Quantity).ThenBy(order => order.LogisticUnitIdentKey ?? 0).ToList())
                            {
                                // Takes no more than is left; the line-UoM amount is the pallet
                                // converted and rounded, and the inventory amount is rounded
                                // through the item provider.
                                double valueToAdd = Math.Min(quantityStillToPick, FormattingHelper.RoundSAPDecimal(newPickListLine.Quantity / line.QuantityPerUom, uomDecimals));
                                double valueToAddInventory = Math.Min(quantityStillToPickInventory, itemProv.RoundQuantity(itemInfo.ItemCode, newPickListLine.Quantity));

                                var addedLine = plProv.AddPickListLineReadyBasedOnExisting(pickList, line, newPickListLine.LogisticUnitIdentKey, newPickListLine.StorageLocationCode, valueToAdd, newPickListLine.Sequence, line.Uom, line.QuantityPerUom, itemInfo, null, null);

                                if (addedLine != null)
                                {
                                    quantityStillToPick -= valueToAdd;
                                    quantityStillToPickInventory -= valueToAddInventory;
                                    hasMadeChanges = true;
                                    quantityStillToPickUom2 = quantityStillToPickUom2 - addedLine.QuantityUom2;
                                    pickList.Lines.Add(addedLine);
                                }

                                // Stops as soon as the inventory remainder reaches zero, leaving
                                // any further deferred pallets untouched.
                                if (quantityStillToPickInventory <= 0)
                                    break;
                            }
                        }
                    }

                    // Second fallback, taking full pallets on pick locations in the order the
                    // query returned them. Under any one setting only one of the two deferred
                    // lists can have entries, so these two fallbacks never both add lines in the
                    // same call.
                    if (!SboQuantity.IsZeroOrLess(quantityStillToPickInventory, itemInfo.UomDecimals) || !SboQuantity.IsZeroOrLess(quantityStillToPick, 6))
                    {
                        foreach (TordeniaPickListLine newPickListLine in deleteOrders)
                        {
                            double valueToAdd = Math.Min(quantityStillToPick, FormattingHelper.RoundSAPDecimal(newPickListLine.Quantity / line.QuantityPerUom, uomDecimals));
                            double valueToAddInventory = Math.Min(quantityStillToPickInventory, itemProv.RoundQuantity(itemInfo.ItemCode, newPickListLine.Quantity));

                            var addedLine = plProv.AddPickListLineReadyBasedOnExisting(pickList, line, newPickListLine.LogisticUnitIdentKey, newPickListLine.StorageLocationCode, valueToAdd, newPickListLine.Sequence, line.Uom, line.QuantityPerUom, itemInfo, null, null);

                            if (addedLine != null)
                            {
                                quantityStillToPick -= valueToAdd;
                                quantityStillToPickInventory -= valueToAddInventory;
                                hasMadeChanges = true;
                                quantityStillToPickUom2 = quantityStillToPickUom2 - addedLine.QuantityUom2;
                                pickList.Lines.Add(addedLine);
                            }

                            if (quantityStillToPickInventory <= 0)
                                break;
                        }
                    }

                    // Zero or less at the item's decimals means the line is fully covered and
                    // nothing more is written.
                    if (SboQuantity.IsZeroOrLess(quantityStillToPickInventory, itemInfo.UomDecimals))
                    {
                        //All quantities to pick are found we do not need to do anything 
                    }
                    else
                    {
                        //Not all quantities to pick are found we should add a line not ready if it is not PickUnderDock Filter
                        if (listOfLocationsUnderDock == null)
                        {
                            // When the proposal is DYNAMIC, an uncovered remainder gets no new
                            // not-ready line and simply stays unallocated.
                            if (!isKickToDynamicProposal)
                            {
                                // The open remainder becomes a new not-ready line copied from the
                                // original, so a later run can try again. Both its line-UoM and
                                // second-UoM quantities are the leftovers tracked above.
                                pickList.Lines.Add(plProv.AddPickListLineNotReadyBasedOnExisting(pickList, line, quantityStillToPick, line.Uom, line.QuantityPerUom, itemInfo, quantityStillToPickUom2, false));
                            }
                        }
                        else if (line.BaseEntry != null)
                        {
                            // For under-dock runs the original line object is given the uncovered
                            // line-UoM quantity and handed to
                            // AdjustQuantityOfProposalLinesForClosedPickLists for its proposal,
                            // instead of a new not-ready line being added. Without a base entry
                            // nothing is done with the remainder.
                            line.Quantity = quantityStillToPick;
                            plpProv.AdjustQuantityOfProposalLinesForClosedPickLists((int)line.BaseEntry, new Collection<TordeniaPickListLine> { line });
                        }
                    }
                }
                else
                {
                    // No free stock at all: a DYNAMIC proposal has the line deleted and passed to
                    // proposal adjustment with its full quantity, while any other line stays
                    // unchanged as not ready.
                    if (isKickToDynamicProposal)
                    {
                        pickList.Lines.Remove(line);
                        plProv.DeletePickListLine(line, false);

                        if (line.BaseEntry != null)
                        {
                            plpProv.AdjustQuantityOfProposalLinesForClosedPickLists((int)line.BaseEntry, new Collection<TordeniaPickListLine> { line });
                        }
                    }
                }
            }

            return hasMadeChanges;
        }

        /// <summary>
        /// Runs one query keyed on the given document entry and type, and returns
        /// U_TORDENIA_ItemPickPLTY from the first row. Returns an empty string when there is no
        /// row.
        /// </summary>
        private string GetPickListTypeOfSalesOrder(int pickListProposalDocEntry, string pickListType)
        {
            string result = string.Empty;

            using (ISboRecordset rs = new TordeniaCommandProviderInternal(base.Connection).RunQuery(

                SboCommands.GetQueryGetItemPickTypeOfSalesOrder(
                    pickListProposalDocEntry,
                    pickListType,
                    Connection.DbTool)))
            {
                if (!rs.EoF)
                {
                    result = rs.GetTypedValue<string>("U_TORDENIA_ItemPickPLTY");
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the PickListType column of the first row for the proposal, or an empty string
        /// when the query finds nothing. Callers compare the result with DYNAMIC or RACK.
        /// </summary>
        private string GetPickListTypeOfProposal(int pickListProposalDocEntry)
        {
            string result = string.Empty;

            using (ISboRecordset rs = new TordeniaCommandProviderInternal(base.Connection).RunQuery(

                SboCommands.GetQueryGetItemPickTypeOfProposal(
                    pickListProposalDocEntry,
                    Connection.DbTool)))
            {
                if (!rs.EoF)
                {
                    result = rs.GetTypedValue<string>("PickListType");
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the free-stock request for one picklist line and returns the provider's view,
        /// which the caller must dispose. The request matches the line's item, quality status,
        /// transactional info and logistic unit, grouped per logistic unit, within one warehouse
        /// and optionally one location type.
        /// </summary>
        protected TordeniaGetFreeStockDetailView GetFreeStockOnPickLocations(string tordeniaWarehouseCode, TordeniaPickList pickList, TordeniaPickListLine pickListLine, PickListControllerParameters parameters, string locationType)
        {
            var getFreeStockParams = new GetFreeStockParams();
            getFreeStockParams.ItemCode = pickListLine.ItemCode;
            getFreeStockParams.GroupingLevel = InventoryGroupingLevel.LUID;
            // Only stock whose quality status equals the line's single status is returned.
            getFreeStockParams.QualityStatusCodes.Add(pickListLine.QualityStatusCode);
            getFreeStockParams.ItemTransactionalInfoKey = pickListLine.ItemTransactionalInfoKey;
            getFreeStockParams.LogisticUnitIdentificationKey = pickListLine.LogisticUnitIdentKey;
            getFreeStockParams.IgnoreDocType = pickList.ObjType;
            // The picklist's own document and line are passed as ones to ignore when the provider
            // works out free stock.
            getFreeStockParams.IgnoreDocEntry = pickList.DocEntry;
            getFreeStockParams.IgnoreDocLine = pickListLine.LineNum;

            // With any bulk option switched on, stock in every location is requested, and
            // MakeLineReady sorts pick from bulk rows itself. Without one, only pick locations are
            // requested.
            if (parameters.CanPickBulkQtyFromBulk || parameters.CanPickFullLUFromBulk || parameters.MustFirstPickFullLUFromBulk)
            {
                getFreeStockParams.IsPickLocation = null;
            }
            else
            {
                getFreeStockParams.IsPickLocation = true;
            }

            getFreeStockParams.TordeniaWarehouseCode = tordeniaWarehouseCode;

            // An empty setting gets the default ordering here, which is FIFO by quantity and LU
            // when full units must come from bulk first, and FEFO by pick location otherwise.
            if (parameters.CustomStockOrderBy == "*DEFAULT*" || string.IsNullOrEmpty(parameters.CustomStockOrderBy))
            {
                if (parameters.MustFirstPickFullLUFromBulk)
                {
                    getFreeStockParams.OrderBy = FreeStockOrderBy.FIFO_Quantity_LUID;
                }
                else
                {
                    getFreeStockParams.OrderBy = FreeStockOrderBy.FEFO_PickLocation;
                }
            }
            else if (parameters.CustomStockOrderBy == "*BIGGEST PALLET FIRST*" || string.IsNullOrEmpty(parameters.CustomStockOrderBy))
            {
                // Biggest pallet first reads the stock with the same FIFO quantity and LU
                // ordering.
                getFreeStockParams.OrderBy = FreeStockOrderBy.FIFO_Quantity_LUID;
            }
            else
            {
                // Any other value is passed through unchanged as the custom ordering.
                getFreeStockParams.CustomOrderBy = parameters.CustomStockOrderBy;
            }

            getFreeStockParams.ExcludeDisallowedLocations = true;

            // Null or empty means no location-type filter; the callers pass RACK_PICK or DYNAMIC.
            if (!string.IsNullOrEmpty(locationType))
            {
                getFreeStockParams.LocationTypes = new List<string>{ locationType };
            }

            // A new inventory provider on the same connection returns the view typed as the detail
            // view.
            return new TordeniaInventoryProvider(Connection).GetFreeStock<TordeniaGetFreeStockDetailView>(getFreeStockParams);
        }


        /// <summary>
        /// Makes ready every picklist that the wave query returns for the wave key. Each one is
        /// loaded, processed and saved by MakePicklistReadyFromDocEntry inside this outer scope. An
        /// exception from any picklist stops the loop and leaves the outer scope uncompleted.
        /// </summary>
        public void MakePicklistReadyFromWave(PickListControllerParameters parameters, int waveKey)
        {
            using (var ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                var sqlCmd = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetPickListsForWave(waveKey, Connection.DbTool);

                using (ISboRecordset rs = new TordeniaCommandProviderInternal(base.Connection).RunQuery(sqlCmd))
                {
                    // Rows are processed one at a time in query order, each by DocEntry.
                    while (!rs.EoF)
                    {
                        MakePicklistReadyFromDocEntry(parameters, rs.GetTypedValue<int>("DocEntry"));
                        rs.MoveNext();
                    }
                }

                ts.Complete();
            }
        }

        /// <summary>
        /// Processes all lines of the picklist, since the null line number adds no filter.
        /// </summary>
        public bool MakePicklistReadyFromDocEntry(PickListControllerParameters parameters, int docEntry)
        {
            return MakePicklistReadyFromDocEntry(parameters, docEntry, null);
        }

        /// <summary>
        /// Loads the picklist by DocEntry, runs MakePicklistReady on it, optionally for one line,
        /// and saves it within one transaction scope. Returns whether any ready line was added.
        /// </summary>
        public bool MakePicklistReadyFromDocEntry(PickListControllerParameters parameters, int docEntry, int? lineNum)
        {
            bool hasMadeChanges = false;

            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                var pickListProvider = new TordeniaPickListProvider(Connection);

                using (TordeniaPickList pickList = pickListProvider.GetBO(docEntry))
                {
                    // An unknown DocEntry fails before any work or transaction completion.
                    if (pickList == null)
                        throw new FensanixException(FensanixErrors.PickListNotFoundWithDocEntry(s_log, docEntry));

                    // A separate variable is passed by reference, so the object that the using
                    // block disposes and saves below stays the one that was loaded.
                    TordeniaPickList pickListToProcess = pickList;
                    hasMadeChanges = MakePicklistReady(parameters, ref pickListToProcess, lineNum);

                    // Saved whether or not changes were made, so closed non-inventory lines and
                    // changes in memory are written back.
                    pickListProvider.UpdateBO(pickList, true, false);
                }

                ts.Complete();
            }

            return hasMadeChanges;
        }

        #endregion Methods
    }
}
