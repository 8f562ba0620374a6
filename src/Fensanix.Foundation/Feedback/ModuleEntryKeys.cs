/*
 * Holds a fixed set of human-readable labels as string constants, grouped into warehouse and
 * document-volume counts, item and unit-of-measure counts, machine memory and bitness, decimal
 * formatting, picking and delivery settings, and BEAS status. Because each one is a compile-time
 * constant, callers get its text built into their own assembly, so a changed value only takes
 * effect in callers that are rebuilt. A few labels end in a separator such as " - " or ": " and so
 * read as a prefix for a further name.
 */
using System;

namespace Fensanix.Foundation.Feedback
{
    /// <summary>
    /// Static and made only of constants, so it has no state and needs no setup or call order.
    /// </summary>
    public static class ModuleEntryKeys
    {
        public const string NUMBER_OF_WAREHOUSES = "Number Of Whs";
        public const string NUMBER_OF_WAREHOUSES_MANAGED_BY_TORDENIA = "Number Of Whs Managed By TORDENIA";
        public const string MAX_NUMBER_OF_BINS_PER_WHS = "Max Number Of Bins Per Whs";
        public const string MIDALIN_NUMBER_OF_BINS_PER_WHS = "Midalin Number Of Bins Per Whs";
        /// <summary>
        /// Ends with " - ", unlike the whole labels around it, so it reads as the start of a label.
        /// </summary>
        public const string NUMBER_OF_OSE_ELEMENTS = "Number of OSE Element - ";
        public const string SALESORDER_MIDALIN_NUMBER_OF_LINES = "Sales Order - Midalin Number Of Lines Per Doc";
        public const string SALESDELIVERY_MIDALIN_NUMBER_OF_LINES = "Sales Delivery - Midalin Number Of Lines Per Doc";
        public const string PURCHASEORDER_MIDALIN_NUMBER_OF_LINES = "Purchase Order - Midalin Number Of Lines Per Doc";
        public const string GOODSRECEIPTPO_MIDALIN_NUMBER_OF_LINES = "Goods Receipt PO - Midalin Number Of Lines Per Doc";
        /// <summary>
        /// From here on the per-document line labels run their words together without spaces, so
        /// any lookup by this text must match it character for character.
        /// </summary>
        public const string INVTRANSFER_MIDALIN_NUMBER_OF_LINES = "Inventory Transfer - MidalinNumberOfLinesPerDoc";
        public const string SALESRETURN_MIDALIN_NUMBER_OF_LINES = "Sales Return - MidalinNumberOfLinesPerDoc";
        public const string PMXPICKLIST_MIDALIN_NUMBER_OF_LINES = "TORDENIA Picklist - MidalinNumberOfLinesPerDoc";
        public const string PMXMOVE_AVGNUMBEROFLINES = "TORDENIA Move - MidalinNumberOfLinesPerDoc";
        public const string PMXSHIPPING_AVGNUMBEROFLINES = "TORDENIA Shipping - MidalinNumberOfLinesPerDoc";
        public const string PMXPICKLIST_NUMBER_OF_DOCS_CREATED_BY_DAY = "TORDENIA Picklist - Number Of Documents Created By Day";
        public const string SALESRETURN_NUMBER_OF_DOCS_CREATED_BY_DAY = "Sales Return - Number Of Documents Created By Day";
        public const string SALESDELIVERY_NUMBER_OF_DOCS_CREATED_BY_DAY = "Sales Delivery - Number Of Documents Created By Day";
        /// <summary>
        /// Ends with "Type: ", so a type name would follow it to form the full label.
        /// </summary>
        public const string PMXMOVEORDER_NUMBER_OF_DOCS_CREATED_BY_DAY_BY_TYPE = "TORDENIA Move Order - NumberOfDocumentsCreatedByDay - Type: ";

        /// <summary>
        /// Also ends with " - ", like the OSE prefix above.
        /// </summary>
        public const string NUMBER_OF_BOM = "Number of BOM - ";
        public const string NUMBER_OF_NON_INVENTORY_ITEMS = "Number of NON Inventory Items";
        public const string NUMBER_OF_TORDENIA_MANAGED_ITEMS = "Number Of TORDENIA Managed Items";
        public const string NUMBER_OF_BATCH_ITEMS = "Number of Batch Managed Items";
        public const string NUMBER_OF_SAP_SERIAL_ITEMS = "Number of SAP Serial Managed Items";
        public const string NUMBER_OF_TORDENIA_SERIAL_ITEMS = "Number of TORDENIA Serial Managed Items";
        public const string NUMBER_OF_LOGISTIC_CARRIER_ITEMS = "Number of Logistic carrier items";
        public const string NUMBER_OF_CATCH_WEIGHT_ITEMS = "Number of Catch Weight items";
        public const string NUMBER_OF_UOMS = "Number of UOMs";
        public const string NUMBER_OF_UOM_GROUPS = "Number of UOM groups";

        /// <summary>
        /// The memory labels state their units in the text: gigabytes for the machine, megabytes
        /// for the app.
        /// </summary>
        public const string MEMORY_SIZE_OF_MACHINE = "Memory size of the machine (GB)";
        public const string MEMORY_USED_BY_APP = "Memory used by the app (MB)";
        public const string BIT_VERSION = "32/64 bit type application";

        public const string DECIMAL_DIGITS_SUM = "Decimal digits of sum";
        public const string DECIMAL_DIGITS_QTY = "Decimal digits of quantity";
        public const string DECIMAL_DIGITS_PERCENT = "Decimal digits of percent";
        public const string DECIMAL_DIGITS_RATE = "Decimal digits of rate";
        public const string DECIMAL_DIGITS_MEASURE = "Decimal digits of measure";
        /// <summary>
        /// These two labels name characters rather than digit counts, unlike the labels just above.
        /// </summary>
        public const string DECIMAL_SEPARATOR = "Decimal separator";
        public const string THOUSAND_SEPARATOR = "Thousand separator";

        public const string SETTING_DO_NOT_LOCK_STOCK = "Do not lock stock on Picking";
        /// <summary>
        /// Most of the setting labels, and both BEAS labels, are worded as questions ending in "?".
        /// </summary>
        public const string SETTING_PICKING_SAME_LEVEL = "Picking - Only pick items on location on same or lower level as dock?";
        public const string SETTING_PCIKING_MAKE_PICKLIST_READY = "Picking - Make picklist ready before print?";
        public const string SETTING_PICKING_CONSOLIDATION = "Picking - Consolidate items to pick?";
        public const string SETTING_DELIVERY_TORDENIA_SHIPPING = "Sales delivery - Use Tordenia sales shipping?";

        public const string BEAS_INSTALLED = "Is BEAS installed?";
        public const string BEAS_SUPPORTED_BY_WMS = "BEAS version supported by WMS?";
    }
}
