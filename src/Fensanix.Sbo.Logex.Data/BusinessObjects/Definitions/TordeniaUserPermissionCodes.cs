using System;

///<summary>
///Constants with code values for the objects in the user permission group Logex.
///</summary>
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    /// <summary>
    /// Every code starts with TORDENIA_ and no two share a value. New codes should keep both rules, or
    /// two entries would resolve to the same permission code. Being const, the values are copied
    /// into referencing assemblies at compile time, so changing one means rebuilding them.
    /// </summary>
    public static class TordeniaUserPermissionCodes
    {
        /// <summary>
        /// The name does not match the value. Callers get TORDENIA_PR.
        /// </summary>
        public const String FENSANIX = "TORDENIA_PR";
        public const String ORGANIZATION_STRUCTURE = "TORDENIA_OS";
        public const String PRINT_REPORTS = "TORDENIA_PRINT_RPT";
        public const String INVENTORY_REPORTS = "TORDENIA_INV_RPT";
        public const String INVENTORY_REPORT_DETAIL = "TORDENIA_INV_RPT_DTL";
        public const String INVENTORY_QUALITY_STATUS = "TORDENIA_INV_QS";
        public const String ROUTE_TEMPLATE = "TORDENIA_RT_TEMP";
        public const String ROUTE_GENERATION = "TORDENIA_RT_GEN";
        public const String ROUTE_PLANNING_CUSTOMER_DETAILS = "TORDENIA_RT_PLN_CUS_DTL";
        public const String ROUTE_DETAIL = "TORDENIA_RT_DETAIL";
        public const String PICKLIST_PROPOSAL_GENERATION = "TORDENIA_PLPR_GEN";
        public const String GENERATED_PICKLIST_PROPOSAL_DETAIL = "TORDENIA_GEN_PLPR_DETAIL";
        public const String PICKLIST_PROPOSAL_DETAIL = "TORDENIA_PLPR_DETAIL";
        public const String PICKLIST_DETAIL = "TORDENIA_PL_DETAIL";
        public const String MOVE = "TORDENIA_MOVE";
        public const String OPEN_DOCUMENTS = "TORDENIA_OPEN_DOC";
        /// <summary>
        /// Here the values do not mirror the names: TORDENIA_PRD_STEP_LIST goes with this name and
        /// TORDENIA_PRD_ORDER_SL with the next. Keep each pairing as it stands when editing.
        /// </summary>
        public const String PRODUCTION_ORDER_STEP_LIST = "TORDENIA_PRD_STEP_LIST";
        public const String PRODUCTION_STEP_LIST = "TORDENIA_PRD_ORDER_SL";
        public const String TRACKING_TRACING_SEARCH = "TORDENIA_TRACKING_SEARCH";
        public const String AUDIT_TRAIL_SEARCH = "TORDENIA_ADT_TRAIL_SEARCH";
        public const String AUDIT_TRAIL = "TORDENIA_ADT_TRAIL";
        public const String OPEN_SALES_ORDERS = "TORDENIA_OPN_SALE_ORD";
        public const String INTERFACE_MONITOR = "TORDENIA_INT_MON";
        public const String PRODUCTION_MANAGER = "TORDENIA_PRD_MAN";
        public const String CYCLE_COUNT_SELECT_LOCATION = "TORDENIA_CC_SLOC";
        public const String CYCLE_COUNT_PROCESSING = "TORDENIA_CC_PROC";
        public const string ADJUST_PACKAGING_TYPE_QUANTITY = "TORDENIA_APTYPE";
        public const String ADJUST_MANUAL_LOCKING = "TORDENIA_AMLOCK";
        public const String MANUAL_INTERFACING = "TORDENIA_MINT";
        public const string MOVE_ORDER = "TORDENIA_MO";
        public const String CONTAINER_MANAGEMENT = "TORDENIA_CONT";
        public const String ADVANCE_INVENTORY_LOCKING = "TORDENIA_AIL";

        /// <summary>
        /// From here on the codes are short abbreviations rather than spelled-out words, but they
        /// are still unique within the class.
        /// </summary>
        public const String PRINT_SSCC = "TORDENIA_PSSCC";
        public const String BBD_ON_BATCH = "TORDENIA_CBBDOB";
        public const String WAVE_WORKLOAD_FORM = "TORDENIA_WAWOLF";
        public const String BATCH2_ON_BATCH = "TORDENIA_CHSBOB";
        public const String CHANGE_BATCH_ATTRIBUTES = "TORDENIA_CHBATT";
        public const String STOCK_SELECTION = "TORDENIA_STSE";
        public const String CYCLE_COUNT_TORDENIA_SERIAL_NUMBER = "TORDENIA_CCPS";
        public const String KPI_REPORT_SELECTION_CRITERIA = "TORDENIA_KPIR";
        public const String THREEPL_INVOICING_SELECTION_CRITERIA = "TORDENIA_3PL_INV";
        public const String ALTERNATE_ITEM_SELECTION = "TORDENIA_AISE";
        public const String SELECT_PRINTER = "TORDENIA_SEPR";
        public const String STOCK_ALLOCATION = "TORDENIA_SA";
        public const String PICKLIST_PROPOSAL_MANAGER_SELECTION_CRITERIA = "TORDENIA_PPMSC";
        public const String PICKLIST_PROPOSAL_MANAGER = "TORDENIA_PPM";
        public const String ASN = "TORDENIA_ASN";
        public const String PERFORM_MOVE = "TORDENIA_PEMO";
        public const String GOOGLE_ROUTE = "TORDENIA_GMR";
        public const String TRACEABILITY_REPORT = "TORDENIA_TRREP";
        public const String RELEASE_NEWS = "TORDENIA_RLNWS";
        public const String ACCES_TO_COMMUNITY_ARTICLES = "TORDENIA_ATCA";
        public const String PRODUCT_ROADMAP = "TORDENIA_PRDRM";
        public const String USER_FEEDBACK = "TORDENIA_USRFB";
    }
}
