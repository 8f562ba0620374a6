/*
 * Carries the selection criteria for a cycle count: flags for which kinds of location to include
 * and whether to remove counts or locks, ranges of locations and item codes, a warehouse and zone,
 * and optional item group, user and list of warehouses.
 */
using System;
using System.Collections.Generic;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class CycleCountSelectLocationInfo
    {
        public bool PickLocations { get; set; }
        public bool NonPickLocations { get; set; }
        public bool ReceptionDock { get; set; }
        public bool ShippingDock { get; set; }
        public bool ProductionLines { get; set; }
        public bool RemoveCount { get; set; }
        public bool RemoveLock { get; set; }

        public string TordeniaWarehouse { get; set; }
        public string Zone { get; set; }
        public string LocationFrom { get; set; }
        public string LocationTo { get; set; }
        public string ItemCodeFrom { get; set; }
        public string ItemCodeTo { get; set; }
        /// <summary>
        /// Nullable, so null stands for no value given, while the bool flags default to false and
        /// the strings to null.
        /// </summary>
        public int? ItemGroup { get; set; }
        public int? User { get; set; }
        public bool OnlyWhenRequirementsAreMet { get; set; }

        public IList<String> SboWarehouses { get; set; }
    }
}
