/*
 * Collects the string codes that identify extensions (controllers, generators, document
 * interfaces, print report filters, consumption algorithms and thin-client parameter sets), so
 * code refers to them by named constants instead of literals. No two constants shown here share a
 * value, and every value is at most eight characters long. Because these are const fields, each
 * value is copied into referencing assemblies at compile time, so changing one requires rebuilding
 * those callers. As constants, they can also serve as switch case labels.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public static class TordeniaExtensionCodes
    {
        /// <summary>
        /// Print report filter codes are not kept in one place. Besides these two, more filters
        /// appear further down for customer collect, the warehouse move matrix and document lines,
        /// so check the whole class before adding one.
        /// </summary>
        public const string ARCHIVING_CONTROLLER = "ARCHCTRL";
        public const string PRINT_REPORT_FILTER_LUID_GENERATED = "PRFLUIDG";
        public const string PRINT_REPORT_FILTER_SCRIPTED = "PRFSCRIP";
        /// <summary>
        /// Three put-away generator codes: receive-from-warehouse, default and full-pallet. The
        /// empty and production put-away generators are declared further down.
        /// </summary>
        public const string DEFAULT_PUT_AWAY_RECEIVE_FROM_WAREHOUSE_GENERATOR = "DPARFWG";
        public const string DEFAULT_PUT_AWAY_GENERATOR = "DEPAOGEN";
        public const string DEFAULT_FULL_PALLET_PUT_AWAY_GENERATOR = "DFPPAOG";
        /// <summary>
        /// The three consumption algorithm codes. Their values share the same last four characters
        /// and differ only in the first four.
        /// </summary>
        public const string FEFO_CONSUMPTION_ALGORITHM = "FEFOCOAL";
        public const string SILO_CONSUMPTION_ALGORITHM = "SILOCOAL";
        public const string TANK_CONSUMPTION_ALGORITHM = "TANKCOAL";
        public const string DEFAULT_PICKING_FOR_PRODUCTION_CONTROLLER = "DEPIPRDC";
        /// <summary>
        /// Production batch number generators, default and empty. The reception, sales-return and
        /// format-based variants are declared further down under their own codes.
        /// </summary>
        public const string DEFAULT_BATCH_NUMBER_GENERATOR_PRODUCTION = "DEBAGEN";
        public const string EMPTY_BATCH_NUMBER_GENERATOR_PRODUCTION = "BGP-EMPT";
        public const string DEFAULT_BEST_BEFORE_DATE_GENERATOR = "DEBBDGEN";
        public const string DEFAULT_REPLENISHMENT_GENERATOR = "DEREPGEN";
        /// <summary>
        /// Four open sales order controller codes: default, with stock, with stock status, and
        /// custom.
        /// </summary>
        public const string DEFAULT_OPENSALESORDER_CONTROLLER = "DEOSORDC";
        public const string OPENSALESORDER_WITHSTOCK_CONTROLLER = "OSORDWSC";
        public const string OPENSALESORDER_WITHSTOCKSTATUS_CONTROLLER = "OSORWSSC";
        public const string OPENSALESORDER_CUSTOM_CONTROLLER = "OSORCC";
        /// <summary>
        /// Picklist proposal generators, default and grouped by customer address. The picklist
        /// proposal manager controller has its own code near the end.
        /// </summary>
        public const string DEFAULT_PICKLIST_PROPOSAL_GENERATOR = "DEPLPGEN";
        public const string PICKLIST_PROPOSAL_GENERATOR_GROUPED_BY_CUSTOMER_ADDRESS = "PLPGENCA";
        
        public const string DEFAULT_ADDITIONAL_EXPENSES_GENERATOR = "DEAEXGEN";
             
        /// <summary>
        /// Generators that turn several sales orders into one shipping or one delivery note. A
        /// combined delivery note variant is declared further down with a separate code.
        /// </summary>
        public const string ONE_TORDENIA_SALES_SHIPPING_FOR_MULTIPLE_SALES_ORDER_GENERATOR = "PSSMSOGE";
        public const string ONE_SALES_DELIVERY_NOTE_FOR_MULTIPLE_SALES_ORDER_GENERATOR = "SDNMSOGE";
        public const string EMPTY_BATCH_NUMBER_GENERATOR_RECEPTION = "EMBAGEN";
        public const string YEAR_SERIAL_BATCH_NUMBER_GENERATOR_RECEPTION = "BGR-YS";
        public const string PICKLIST_CONTROLLER = "DPLCONTR";
        public const string EMPTY_PUT_AWAY_GENERATOR = "EMPAOGEN";       
        /// <summary>
        /// The two reception quality status controllers, a plain one and a batch variant, each with
        /// its own code.
        /// </summary>
        public const string QUALITY_STATUS_RECEPTION_CONTROLLER = "QSR_CTRL";
        public const string QUALITY_STATUS_RECEPTION_BATCH_CONTROLLER = "QSRB_CTR";
        public const string DEFAULT_REPORT_MAILER = "DEREPMLR";        
        public const string PURCHASE_DELIVERY_GENERATOR = "PDN_GEN";
        /// <summary>
        /// Two more reception batch number generators. These sit apart from the year-serial and
        /// empty reception generators declared a few lines above.
        /// </summary>
        public const string PREFIX_YEAR_MONTH_SERIAL_BATCH_NUMBER_GENERATOR_RECEPTION = "BGR-PYS";
        public const string YEAR_MONTH_DAY_SALESORDERNUM_BATCH_NUMBER_GENERATOR_RECEPTION = "BGR-YMDS";
        public const string SAMPLE_GENERATOR = "SMPL_GEN";

        /// <summary>
        /// Parameter sets for thin clients. They are neither controllers nor generators, though
        /// they share this class.
        /// </summary>
        public const string PACKING_THINCLIENT_PARAMETERSET = "PACKTCPS";
        public const string SHOWROOM_THINCLIENT_PARAMETERSET = "SHOWRPS";

        public const string DEFAULT_CYCLE_COUNT_CONTROLLER = "DECCC";

        /// <summary>
        /// A complementary pair of print report filters: one for customer collect and one for
        /// everything not customer collect.
        /// </summary>
        public const string PRINT_REPORT_FILTER_CUSTOMER_COLLECT = "PRFCUCO";
        public const string PRINT_REPORT_FILTER_NOT_FOR_CUSTOMER_COLLECT = "PRFNCUCO";

        public const string DEFAULT_SERIAL_NUMBER_CONTROLLER = "DSN_CON";

        public const string PRINT_REPORT_FILTER_WAREHOUSE_MOVE_MATRIX = "PRFWMM";
        public const string PRINT_REPORT_FILTER_DOCUMENT_LINE = "PRFDOCLI";

        /// <summary>
        /// The move order interface, the move interface and the move controller below are three
        /// separate codes.
        /// </summary>
        public const string DEFAULT_MOVE_ORDER_INTERFACE = "DEMOINT";

        public const string PRODUCTION_CONTROLLER = "PRDCONTR";

        public const string DEFAULT_MOVE_INTERFACE = "DEMVINT";

        public const string BATCH_NUMBER_GENERATOR_PRODUCTION_PREFIX_YEAR_SERIAL = "BGPPYS";

        public const string CONTAINER_MANAGEMENT_CONTROLLER = "CMCONTR";

        /// <summary>
        /// Document interface codes follow one naming pattern per document type. The sales set sits
        /// here; the purchase set starts with the order here and continues after the item-based
        /// replenishment generator.
        /// </summary>
        public const string DEFAULT_ITEM_MASTER_DATA_INTERFACE = "DIMINT";
        
        public const string DEFAULT_SALES_ORDER_INTERFACE = "DESOINT";
        public const string DEFAULT_SALES_INVOICE_INTERFACE = "DESIINT";
        public const string DEFAULT_SALES_CREDITNOTE_INTERFACE = "DESCINT";
        public const string DEFAULT_SALES_RETURN_INTERFACE = "DESRINT";
        public const string DEFAULT_SALES_DELIVERY_INTERFACE = "DESDINT";
        public const string DEFAULT_PURCHASE_ORDER_INTERFACE = "DEPOINT";

        public const string ITEM_BASED_REPLENISHMENT_GENERATOR = "IBREPGEN";

        public const string DEFAULT_PURCHASE_INVOICE_INTERFACE = "DEPIINT";
        public const string DEFAULT_PURCHASE_DELIVERY_INTERFACE = "DEPDINT";
        public const string DEFAULT_PURCHASE_CREDITNOTE_INTERFACE = "DEPCINT";
        public const string DEFAULT_PURCHASE_RETURN_INTERFACE = "DEPRINT";

        /// <summary>
        /// Format-based batch number generators exist for production, reception and sales return,
        /// plus a reception best-before-date generator; they are spread over the next entries.
        /// </summary>
        public const string BATCH_NUMBER_GENERATOR_PRODUCTION_FORMAT = "BGPF";

        public const string FREIGHT_CHARGES_CONTROLLER = "FGCONTR";
        public const string DEFAULT_DOCUMENT_SERIES_CONTROLLER = "DEDOCSER";

        public const string SALES_RETURN_GENERATOR = "SRGEN";

        public const string BEST_BEFORE_DATE_GENERATOR_RECEPTION = "BBDGENRP";
        public const string BATCH_NUMBER_GENERATOR_RECEPTION_FORMAT = "BGRF";
        public const string BATCH_NUMBER_GENERATOR_SALESRETURN_FORMAT = "BGSF";

        public const string DEFAULT_ADVANCE_SHIPPING_NOTICE_INTERFACE = "DEASINT";

        public const string DEFAULT_MOVE_CONTROLLER = "DEFMVCON";

        /// <summary>
        /// The only value in this class that starts with a digit.
        /// </summary>
        public const string THREEPL_INVOICING_CONTROLLER = "3PLINV";

        public const string DEFAULT_INVENTORY_CONTROLLER = "DEINCTRL";

        public const string DEFAULT_ROUTE_CONTROLLER = "DERC";

        public const string DEFAULT_STOCK_ALLOCATION_SCREEN_CONTROLLER = "DESASCTR";

        public const string DEFAULT_PICKLIST_PROPOSAL_MANAGER_CONTROLLER = "DEPPMCTR";

        public const string LOCATION_CONTROLLER = "LOCCONTR";

        public const string CHECKS_CONTROLLER = "CCTRL";

        public const string IM2_EPOD_PROOF_OF_DELIVERY_CONTROLLER = "IM2PODC";
        
        public const string CREATE_DELIVERY_CONTROLLER = "CDCTRL";
        public const string DEFAULT_PACKING_CONTROLLER = "DEPC";
        public const string DEFAULT_OPEN_DOCUMENTS_SCREEN_CONTROLLER = "DEDOCCTR";
        /// <summary>
        /// The combined counterpart of the one-delivery-note-for-multiple-sales-orders generator
        /// declared earlier, with a distinct code.
        /// </summary>
        public const string COMBINED_SALES_DELIVERY_NOTE_FOR_MULTIPLE_SALES_ORDER_GENERATOR = "SDNCSOGE";

        public const string RECEIVE_FROM_WHS_CONTROLLER = "RFWCONTR";

        public const string DEFAULT_PUT_AWAY_PRODUCTION_GENERATOR = "DEPAPGEN";

        public const string PICKLIST_ROBOT_CONTROLLER = "PLRBTCTR";

        public const string MOVILITAS_CLOUD_TRACK_AND_TRACE_CONTROLLER = "MCTATCTR";

        public const string DEFAULT_MINIMUM_CUSTOMER_STOCK_LEVEL_CONTROLLER = "DEMCSLCT";

        /// <summary>
        /// The default invoice controller is separate from the THREEPL invoicing controller code
        /// above.
        /// </summary>
        public const string DEFAULT_INVOICE_CONTROLLER = "DEIVCTR";
    }
}
