namespace Fensanix.Sbo.Logex.AddOn.Definitions
{
	/// <summary>
	/// Form types for internal Logex forms
	/// </summary>
	public static class TordeniaFormType
	{
		/// <summary>
		/// Form type codes are matched as exact strings, so each value must stay unique within this
		/// class. The numbering skips TORDENIA_0007 and runs from TORDENIA_0036 straight to TORDENIA_0040.
		/// </summary>
		public const string INVENTORY_REPORT = "TORDENIA_0001";
		public const string INVENTORY_REPORT_SELECTION_CRITERIA = "TORDENIA_0002";
		public const string ROUTE_PLANNING_SELECTION_CRITERIA = "TORDENIA_0003";
		public const string ROUTE_DETAIL = "TORDENIA_0004";
		public const string ROUTE_PLANNING_CUSTOMER_DETAILS = "TORDENIA_0005";
		public const string ROUTE_TEMPLATE = "TORDENIA_0006";
		public const string PICK_LIST_PROPOSAL_SELECTION_CRITERIA = "TORDENIA_0008";
		public const string PICK_LIST_PROPOSAL = "TORDENIA_0009";
		public const string PICK_LIST = "TORDENIA_0010";
		public const string OPEN_DOCUMENTS_REPORT = "TORDENIA_0011";
		public const string MOVE = "TORDENIA_0012";
		public const string GOOGLE_ROUTE = "TORDENIA_0013";
		public const string SELECT_REPORT = "TORDENIA_0014";
		public const string QUALITY_STATUS = "TORDENIA_0015";
		public const string PRODUCTION_ORDER_STEP_LIST = "TORDENIA_0016";
		public const string TRACKING_TRACING_SEARCH = "TORDENIA_0017";
		public const string OPEN_SALES_ORDERS = "TORDENIA_0018";
		public const string GENERATED_PICKLIST_PROPOSAL = "TORDENIA_0019";
		public const string AUDIT_TRAIL_SEARCH = "TORDENIA_0020";
		public const string AUDIT_TRAIL = "TORDENIA_0021";
		public const string LOCKED_QUANTITY = "TORDENIA_0022";
		public const string INTERFACE_MONITOR = "TORDENIA_0023";
		public const string SALES_SHIPPING = "TORDENIA_0024";
		public const string PRODUCTION_MANAGER = "TORDENIA_0025";
		public const string CYCLE_COUNT_SELECT_LOCATION = "TORDENIA_0026";
		public const string CYCLE_COUNT_PROCESSING = "TORDENIA_0027";
		public const string PACKAGING_QUANTITY = "TORDENIA_0028";
		/// <summary>
		/// The adjust locking qty uid
		/// </summary>
		public const string ADJUST_LOCKING_QUANTITY = "TORDENIA_0029";
		public const string CREATE_RESERVE_INVOICES_FROM_PICKLISTS = "TORDENIA_0030";
		public const string GENERATED_RESERVE_INVOICES = "TORDENIA_0031";
		public const string SALES_DOCUMENT_LINE_DETAIL_FORM = "TORDENIA_0032";
		public const string SALES_DOCUMENT_COMMON_FORM = "TORDENIA_0033";
		public const string MANUAL_INTERFACING = "TORDENIA_0034";
		public const string MOVE_ORDER = "TORDENIA_0035";
		public const string SERIAL_NUMBER_LINK_TO_DOCUMENT = "TORDENIA_0036";
		public const string CONTAINER_MANAGEMENT = "TORDENIA_0040";
		public const string ADVANCE_INVENTORY_LOCKING = "TORDENIA_0041";
		public const string PRINT_SSCC = "TORDENIA_0042";
		public const string PERFORM_MOVE = "TORDENIA_0043";
		public const string BBD_ON_BATCH = "TORDENIA_0044";
		public const string WAVE_WORKLOAD_FORM = "TORDENIA_0045";
		public const string CHANGE_INTERNAL_BATCH = "TORDENIA_0046";
		public const string SALES_NO_PROPOSALS_MADE_FORM = "TORDENIA_0047";
		public const string CHANGE_BATCH_ATTRIBUTES = "TORDENIA_0048";
		public const string STOCK_SELECTION = "TORDENIA_0049";
		public const string THREEPL_INVOICING_SELECTION_CRITERIA = "TORDENIA_0050";
		public const string CYCLE_COUNT_TORDENIA_SERIAL_NUMBER = "TORDENIA_0051";
		public const string KPI_REPORT_SELECTION_CRITERIA = "TORDENIA_0052";
		/// <summary>
		/// The _SBO form types use their own codes, apart from the codes of the forms with similar
		/// names above.
		/// </summary>
		public const string OSE_SBO = "TORDENIA_0053";
		public const string ROUTE_PLANNING_SBO = "TORDENIA_0054";
		public const string INTERFACING_MONITOR_SBO = "TORDENIA_0055";
		public const string PRODUCTION_OVERVIEW_SBO = "TORDENIA_0056";
		public const string CYCLE_COUNT_SELECT_LOCATIONS_SBO = "TORDENIA_0057";
		public const string CYCLE_COUNT_PROCESSING_SBO = "TORDENIA_0058";
		/// <summary>
		/// Form types and menu UIDs share the TORDENIA_ prefix but are numbered on their own. TORDENIA_0045
		/// is the wave workload form here and a menu UID as well, so the two sets must not be
		/// compared with each other.
		/// </summary>
		public const string STANDARD_DOTNET_CONTROL_CONTAINER = "TORDENIA_0059";
		public const string ALTERNATE_ITEM_SELECTION = "TORDENIA_0060";
		public const string SELECT_PRINTER = "TORDENIA_0061";
		public const string STOCK_ALLOCATION = "TORDENIA_0062";
		public const string PICKLIST_PROPOSAL_MANAGER = "TORDENIA_0063";
		public const string PICKLIST_PROPOSAL_MANAGER_SELECTION_CRITERIA = "TORDENIA_0064";
		/// <summary>
		/// This code breaks the TORDENIA_ plus four digits pattern, so code that assumes that format
		/// will not match it.
		/// </summary>
		public const string OPEN_ASN_LINES = "TORDENIA_OPEN_ASNL";
		/// <summary>
		/// The numbering goes on from TORDENIA_0064 here, after the OPEN_ASN_LINES code above.
		/// </summary>
		public const string BULK_CHANGE_PICKLIST = "TORDENIA_0065";
		public const string PICKLIST_PROPOSAL_INFO = "TORDENIA_0066";
		public const string DIRECT_DB_CREDENTIALS = "TORDENIA_0067";
		public const string WEIGH_ORDER = "TORDENIA_0068";
		public const string WEIGH_ORDERS = "TORDENIA_0069";
		public const string SERIAL_NUMBER_POOL = "TORDENIA_0070";
		public const string CHOOSE_FROM_LIST = "TORDENIA_0071";
		public const string SELECT_TORDENIA_SERIAL_NUMBER = "TORDENIA_0072";
		public const string SERIAL_NUMBER_GENERATION = "TORDENIA_0073";
        public const string COMMUNICATION = "TORDENIA_0074";
        public const string TRACEABILITY_REPORT = "TORDENIA_0075";
    }
}
