/*
 * Declares string constants that name ordering codes for free stock; being const, each value is
 * copied into referencing assemblies at compile time, so changing one means rebuilding those
 * assemblies.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    //This class contains custom logex query codes.
    public static class TordeniaFreeStockOrderByCodes
    {
        /// <summary>
        /// String and string name the same type, so the mixed spellings below declare identical
        /// constants.
        /// </summary>
        public const String FEFO_PICKLOCATION = "FEFO_PickLocation";
        public const string FEFO_ITRI_PICKLOCATION = "FEFO_ITRI_PickLocation";
        public const string FEFO = "FEFO";
        public const string FIFO = "FIFO";
        public const String FEFO_PICKPRODUCTION = "FEFO_PickProduction";
        public const String LUID_PICKPRODUCTION = "LUID_PickProduction";
        public const String FEFO_LUID_PICKPRODUCTION = "FEFO_LUID_PickProduction";
        public const String FEFO_FULLPALLET_PICKPRODUCTION = "FEFO_FullPallet_PickProduction";
        public const String FEFO_FULLPALLETBULKPICKLOCATION = "FEFO_FullPalletBulkPickLocation";
        public const String LUID = "LUID";

        public const String BULK_FULL_LUID_BBD_ITRI = "BulkFullLuidBBDItri";
        public const String BULK_FULL_LUID_BBD_ITRI_LUID = "BulkFullLuidBBDItriLuid";
        public const String CUSTOMIZED_CODE = "CustomizedCode";

        public const String FIFO_SERIAL_ALPHA = "FIFO_SerialNumberAlpha";
        /// <summary>
        /// The value lacks the FIFO prefix the name carries; callers get QuantityLUID.
        /// </summary>
        public const String FIFO_QUANTITY_LUID = "QuantityLUID";
    }
}
