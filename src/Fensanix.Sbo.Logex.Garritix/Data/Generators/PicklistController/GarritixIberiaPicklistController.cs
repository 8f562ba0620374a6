/*
 * Reorders the lines a picking wave yields so that motors come first, then drives and controls,
 * then everything else. GetNextItems takes the base controller's list and runs one query for the
 * item group and weight of each distinct item code. It stores the results in two instance
 * dictionaries and sorts a copy of the list with PickingItemInfoSorter, which reads those
 * dictionaries. GetNextItem returns the head of that sorted list. The sorter relies on
 * GetNextItems having filled the dictionaries for the same batch, so it cannot be used on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Generators.PickListController;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System.Collections.ObjectModel;

namespace Fensanix.Sbo.Logex.Garritix.Data.Generators.PicklistController
{
    public class GarritixIberiaPicklistController : PickListController, IPickListController
    {
        /// <summary>
        /// Group codes the sorter ranks first and second. An item whose group is neither, or that
        /// has no row in the query, falls in with the rest.
        /// </summary>
        private const int ITEMGROUP_MOTORS = 104;
        private const int ITEMGROUP_DRIVESCONTROLS = 102;

        /// <summary>
        /// Keys of this controller's extension parameters, each made of ExtCode, a dot and a short
        /// suffix.
        /// </summary>
        public static class IDs
        {
            public const string ExtCode = "GARRITIX_IBPL";
            public const string Description = "GARRITIX Iberia custom picklist controller";

            // general
            public const string ExtParamCopyNonInventoryItemsToResInv = "GARRITIX_IBPL.PC-CNIRI";
            public const string ExtParamPickItemsOrderBy = "GARRITIX_IBPL.PC-SOB";
            public const string ExtParamStockOrderBy = "GARRITIX_IBPL.PC-SOB";
            public const string ExtParamEnterReasonWhenSkippingFirstLocationAdHocPicking = "GARRITIX_IBPL.PC-ERSFL";
            public const string ExtParamAllowMultipleCustomersOnSSCC = "GARRITIX_IBPL.PC-AMCS";
            public const string ExtParamAutoFillInQuantityForPackingTypes = "GARRITIX_IBPL.PC-AFQ";

            // default group
            public const string ExtParamWaveOrderBy = "GARRITIX_IBPL.PC-WOB";
            public const string ExtParamAutoSelectWave = "GARRITIX_IBPL.PC-ASW";
            public const string ExtParamAutoSelectItri = "GARRITIX_IBPL.PC-ASI";
            public const string ExtParamAllowToIdentifySSCCToPickOn = "GARRITIX_IBPL.PC-AISP";
            public const string ExtParamAllowToSelectItemToPick = "GARRITIX_IBPL.PC-ASIP";
            public const string ExtParamConsolidateItemsToPick = "GARRITIX_IBPL.PC-CITP";
            public const string ExtParamDisableSelectionOfItems = "GARRITIX_IBPL.PC-DSI";
            public const string ExtParamAdHocAlternateItem = "GARRITIX_IBPL.PC-AAI";
            public const string ExtParamRoutePickingPickListOrderBy = "GARRITIX_IBPL.PC-POROB";
            public const string ExtParamAllowAllGoodsPickedConfirm = "GARRITIX_IBPL.PC-AAGPC";
            public const string ExtParamAutoMoveSSCCOnCustomerCollect = "GARRITIX_IBPL.PC-AMSCC";
            public const string ExtParamAllowCycleCountOfOriginalPickLocationOnAlternatePicking = "GARRITIX_IBPL.PC-CCOL";
            public const string ExtParamLockWaveByZoneUserForZonePicking = "GARRITIX_IBPL.PC-LWZU";
            public const string ExtParamOnlyShowCompletelyUnlockedWavesOnZonePicking = "GARRITIX_IBPL.PC-OSUW";
            public const string ExtParamMsgItemIsPickedTimeInterval = "GARRITIX_IBPL.PC_IPTI";
            public const string ExtParamPackingMsgPickPackRemarksTimeInterval = "GARRITIX_IBPL.PC_PPTI";
            // ad hoc group
            public const string ExtParamPickFromBulkForAdhocPicking = "GARRITIX_IBPL.PC_PBAH";
            public const string ExtParamChooseDockAdhocPicking = "GARRITIX_IBPL.PC_CDAP";
            public const string ExtParamKeepPickingSameItemForAdhocPicking = "GARRITIX_IBPL.PC-KPSI";
            public const string ExtParamKeepPickingSameLocationForPicking = "GARRITIX_IBPL.PC-KPSL";
            public const string ExtParamAutoFillInitialQuantityAdHocPicking = "GARRITIX_IBPL.PC-AHIQ";
            public const string ExtParamShowLockedQuantityForLineAlternatePicking = "GARRITIX_IBPL.PC-SLSA";
            public const string ExtParamAutomaticSelectionOfMoveableLocation = "GARRITIX_IBPL.PC-ASML";

            // special
            public enum ExtensionParameterType { Default = 0, AdHoc = 1, ZonePicking = 2, Packing = 10 };
        }

        /// <summary>
        /// Values of the wave order-by parameter (PC-WOB), stored by their names.
        /// </summary>
        public enum WaveOrderByOptions { PriorityDueDateWaveKey, DueDatePriorityWaveKey };

        /// <summary>
        /// Logger for the class, handed to SboRecordsetHelper.RunQuery when the item query runs.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Item code to group code, and item code to weight. Each GetNextItems call that has items
        /// rebuilds them, and PickingItemInfoSorter reads them. They stay null until the first such
        /// call.
        /// </summary>
        private Dictionary<string, int> m_itemGroupCodesForGetNextItems;
        private Dictionary<string, double> m_weightsForGetNextItems;

        public GarritixIberiaPicklistController()
            : base()
        { }

        /// <summary>
        /// Comparison for List.Sort, where a negative result puts i1 first. It ranks by group
        /// (motors, then drives and controls, then all others), then motors by weight, then the
        /// rest by location code with empty codes last. For example, a drives line at B01 against
        /// an unknown-group line at A01 gives -1, so the drives line leads despite its later
        /// location.
        /// </summary>
        private int PickingItemInfoSorter(PickingItemInfo i1, PickingItemInfo i2)
        {
            // A provider is created on every comparison, and the dictionaries are looked up by the
            // item code it returns for each line.
            var itemDatasourceProvider = new TordeniaItemAllConnectionsProvider(Connection);
            var itemInfo1 = itemDatasourceProvider.GetCachedItemInfo(i1.ItemCode);
            var itemInfo2 = itemDatasourceProvider.GetCachedItemInfo(i2.ItemCode);
            int itemGroupCode1;
            if (!m_itemGroupCodesForGetNextItems.TryGetValue(itemInfo1.ItemCode, out itemGroupCode1))
            {
                // A missing group code becomes -1, which matches neither constant, so the item
                // sorts with the rest.
                itemGroupCode1 = -1;
            }
            int itemGroupCode2;
            if (!m_itemGroupCodesForGetNextItems.TryGetValue(itemInfo2.ItemCode, out itemGroupCode2))
            {
                itemGroupCode2 = -1;
            }
            double weight1;
            if (!m_weightsForGetNextItems.TryGetValue(itemInfo1.ItemCode, out weight1))
            {
                // A missing weight counts as the largest double; weights matter only when both
                // items are motors.
                weight1 = Double.MaxValue;
            }
            double weight2;
            if (!m_weightsForGetNextItems.TryGetValue(itemInfo2.ItemCode, out weight2))
            {
                weight2 = Double.MaxValue;
            }

            // if item codes are in item groups containing motors or drives and/or controls sort those first, remaining items will be sorted anyway
            if ((itemGroupCode1 == ITEMGROUP_MOTORS && itemGroupCode2 != ITEMGROUP_MOTORS)
                || (itemGroupCode1 == ITEMGROUP_DRIVESCONTROLS && itemGroupCode2 != ITEMGROUP_MOTORS && itemGroupCode2 != ITEMGROUP_DRIVESCONTROLS))
            {
                return -1;
            }
            else if ((itemGroupCode2 == ITEMGROUP_MOTORS && itemGroupCode1 != ITEMGROUP_MOTORS)
                     || (itemGroupCode2 == ITEMGROUP_DRIVESCONTROLS && itemGroupCode1 != ITEMGROUP_MOTORS && itemGroupCode1 != ITEMGROUP_DRIVESCONTROLS))
            {
                return 1;
            }
            // item groups are equal: either both are motors or both are not
            else if (itemGroupCode1 == ITEMGROUP_MOTORS && itemGroupCode2 == ITEMGROUP_MOTORS)
            {
                // Returning 1 when weight1 is less than weight2 (0 when equal) puts the heavier motor
                // first, e.g. 40 and 25 gives -1, so the 40 comes first. A motor with no weight
                // row counts as Double.MaxValue and so comes before every weighed motor.
                return weight2.CompareTo(weight1);
            }
            // if the location code contain number (number at the end of location) it will sort on name e.g. A05 would come before A11 instead of A11 before A05.
            // ensure filled locations value is always on top.
            else if (!String.IsNullOrEmpty(i1.LocationCode) && !String.IsNullOrEmpty(i2.LocationCode))
            {
                // Both codes are set, so this is a plain culture-aware string compare with no
                // numeric parsing: "A5" against "A11" compares '5' with '1', so A11 comes first.
                return i1.LocationCode.CompareTo(i2.LocationCode);
            }
            else if ((String.IsNullOrEmpty(i1.LocationCode) && String.IsNullOrEmpty(i2.LocationCode)))
            {
                // Both codes are empty, so the lines count as equal; List.Sort is not stable, so
                // their relative order may change.
                return 0;
            }
            else if ((String.IsNullOrEmpty(i2.LocationCode)))
            {
                // Only i2 has no location, so i1 goes first, keeping located lines ahead of lines
                // without one.
                return -1;
            }
            else if ((String.IsNullOrEmpty(i1.LocationCode)))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// First tries the base GetNextItems.
        /// If the WAVE has Motors, get motors first, if the WAVE has Drives and Controls, get them second, 
        /// if the WAVE has Motors and Drives and Controls get motors first, DRIVES & Controls Second, Everything else third.
        /// Motors are retrieved heaviest first; all other items are sorted by location code.
        /// </summary>
        public new Collection<PickingItemInfo> GetNextItems(PickListControllerParameters parameters, int waveKey, string zoneCode, bool consolidateItems, List<string> listOfItemPickTypes1, List<string> listOfItemPickTypes2, bool onlyConsolidateWithinSamePickList)
        {
            // The base result decides which lines are picked; this method only reorders them.
            // Because it is declared with new, code holding a PickListController-typed reference
            // reaches the base method and gets the unsorted list.
            var itemsToPick = base.GetNextItems(
                parameters,
                waveKey,
                zoneCode,
                consolidateItems,
                listOfItemPickTypes1,
                listOfItemPickTypes2,
                onlyConsolidateWithinSamePickList);

            // A null or empty result is returned as is, without querying, and the dictionaries
            // keep whatever the previous call left.
            if (itemsToPick == null || itemsToPick.Count == 0)
            {
                return itemsToPick;
            }

            // Fresh dictionaries on each call keep group codes and weights from an earlier wave
            // out of this sort.
            m_itemGroupCodesForGetNextItems = new Dictionary<string, int>();
            m_weightsForGetNextItems = new Dictionary<string, double>();

            var itemCodes = new List<string>();
            // Distinct codes only, so the query names each item once even when it appears on
            // several lines.
            foreach (PickingItemInfo info in itemsToPick)
            {
                if (!itemCodes.Contains(info.ItemCode))
                {
                    itemCodes.Add(info.ItemCode);
                }
            }

            // One query covers all codes; each row is read below for ItemCode, ItmsGrpCod and
            // WeightInMg.
            string query = SboCommands.GetItemGroupCodesAndSalesWeightsInMG(itemCodes, Connection.DbCultureInfo, Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
            {
                while (!rs.EoF)
                {
                    string itemCode = rs.GetTypedValue<string>("ItemCode");
                    int itemGroupCode = rs.GetTypedValue<int>("ItmsGrpCod");
                    double weight = rs.GetTypedValue<double>("WeightInMg");
                    // If an item code comes back in more than one row, the first row's values are
                    // kept and the later ones are skipped rather than making Add throw.
                    if (!m_itemGroupCodesForGetNextItems.ContainsKey(itemCode))
                    {
                        m_itemGroupCodesForGetNextItems.Add(itemCode, itemGroupCode);
                    }
                    if (!m_weightsForGetNextItems.ContainsKey(itemCode))
                    {
                        m_weightsForGetNextItems.Add(itemCode, weight);
                    }

                    // Advances the cursor; without it the loop would never reach EoF.
                    rs.MoveNext();
                }
            }

            // The lines are copied into a List because Collection<T> has no Sort. The returned
            // Collection wraps this sorted copy, not the base result.
            var itemsToPickExt = new List<PickingItemInfo>(itemsToPick);
            itemsToPickExt.Sort(PickingItemInfoSorter);
            return new Collection<PickingItemInfo>(itemsToPickExt);
        }

        public new PickingItemInfo GetNextItem(PickListControllerParameters parameters, int waveKey, string zoneCode, bool consolidateItems, List<string> listOfItemPickTypes1, List<string> listOfItemPickTypes2, bool onlyConsolidateWithinSamePickList)
        {
            // Calls this class's GetNextItems, not the base one, so the head is the first line
            // after the motor-first sort.
            ICollection<PickingItemInfo> itemsToPick = GetNextItems(
                parameters,
                waveKey,
                zoneCode,
                consolidateItems,
                listOfItemPickTypes1,
                listOfItemPickTypes2,
                onlyConsolidateWithinSamePickList);

            // A null or empty list gives null.
            return itemsToPick != null && itemsToPick.Count > 0 ? itemsToPick.First() : null;
        }
    }
}
