namespace Fensanix.Sbo.Logex.AddOn.Definitions
{
	/// <summary>
	/// UIDs for internal Logex menues
	/// Warning<br/>
	/// All items that have a LEGACY form should have a "_CLOSE" counterpart that is visible in the Logex menu when the legacy form is opened<br/>
	/// </summary>
	public static class TordeniaMenuUID
	{
		/// <summary>
		/// Root of the Logex menu tree. The menu UIDs below start at TORDENIA_0001 too and clash with
		/// form type strings, so a menu UID is never a valid form type.
		/// </summary>
		public const string ROOT_MENU = "TORDENIA_ROOT";

		/// <summary>
		/// Fensanix Warehouse Management
		/// </summary>
		public const string OSE = "TORDENIA_0001";
		/// <summary>
		/// TORDENIA_0007 is not used. INVENTORY_REPORT_REPORT (TORDENIA_0044) and
		/// RIGHT_CLICK_INVENTORY_REPORT (TORDENIA_0046) sit with this group even though their numbers
		/// are far from it.
		/// </summary>
		public const string ITEM_MASTER_DATA = "TORDENIA_0002";
		/// <summary>
		/// Inventory Report
		/// </summary>
		public const string INVENTORY_REPORT = "TORDENIA_0003";
		/// <summary>
		/// Inventory Report
		/// </summary>
		public const string INVENTORY_REPORT_REPORT = "TORDENIA_0044";
		public const string RIGHT_CLICK_INVENTORY_REPORT = "TORDENIA_0046";

		public const string ROUTES = "TORDENIA_0004";
		public const string ROUTE_PLANNING = "TORDENIA_0005";
		public const string ROUTE_TEMPLATE = "TORDENIA_0006";

		public const string PICK_LIST_PROPOSAL = "TORDENIA_0008";
		public const string PICK_LIST = "TORDENIA_0009";
		/// <summary>
		/// Close entry for the pick list. Going by the class rule, it shows in the Logex menu while
		/// the legacy pick list form is open.
		/// </summary>
		public const string PICK_LIST_CLOSE = "TORDENIA_0010";

		/// <summary>
		/// Open documents reports
		/// </summary>
		public const string OPEN_DOCUMENTS_REPORT = "TORDENIA_0011";
		/// <summary>
		/// Open documents reports LEGACY form close
		/// </summary>
		public const string OPEN_DOCUMENTS_REPORT_CLOSE = "TORDENIA_0012";
		public const string MOVE = "TORDENIA_0013";
		public const string GOOGLE_ROUTE = "TORDENIA_0014";

		public const string PRODUCTION_ORDER_STEP_LIST = "TORDENIA_0015";
		public const string TRACKING_TRACING_SEARCH = "TORDENIA_0016";
		public const string OPEN_SALES_ORDERS = "TORDENIA_0017";
		public const string GENERATED_PICKLIST_PROPOSAL = "TORDENIA_0018";
		// Logs / Search audit trail
		public const string AUDIT_TRAIL_SEARCH = "TORDENIA_0019";
		public const string ROUTE_DETAIL = "TORDENIA_0020";

		public const string LOCKED_QUANTITY = "TORDENIA_0021";
		/// <summary>
		/// The show locked qty UID
		/// </summary>
		public const string SHOW_LOCKED_QUANTITY = "TORDENIA_0022";
		public const string INTERFACE_MONITOR = "TORDENIA_0023";
		public const string SALES_SHIPPING = "TORDENIA_0024";
		public const string PRODUCTION_MANAGER = "TORDENIA_0025";
		/// <summary>
		/// The cycle count uid
		/// </summary>
		public const string CYCLE_COUNT = "TORDENIA_0026";
		public const string CYCLE_COUNT_SELECT_LOCATION = "TORDENIA_0027";
		public const string CYCLE_COUNT_PROCESSING = "TORDENIA_0028";

		public const string PACKAGING_QUANTITY = "TORDENIA_0029";
		public const string CREATE_RESERVE_INVOICES_FROM_PICKLISTS = "TORDENIA_0030";

		//==== Fensanix parent menues, used for patching ====
		// Sales
		public const string SALES = "TORDENIA_0031";
		// Production
		public const string PRODUCTION = "TORDENIA_0032";
		// Inventory
		public const string INVENTORY = "TORDENIA_0033";
		// Reports
		public const string REPORTS = "TORDENIA_0034";
		// Interfacing
		public const string INTERFACING = "TORDENIA_0035";

		/// <summary>
		/// Manual Interfacing
		/// </summary>
		public const string MANUAL_INTERFACING = "TORDENIA_0036";
		/// <summary>
		/// Move order
		/// </summary>
		public const string MOVE_ORDER = "TORDENIA_0037";
		/// <summary>
		/// Container menangement
		/// </summary>
		public const string CONTAINER_MANAGEMENT = "TORDENIA_0038";
		public const string ADVANCE_INVENTORY_LOCKING = "TORDENIA_0039";
		/// <summary>
		/// Purchase
		/// </summary>
		public const string PURCHASE = "TORDENIA_0040";
		public const string CONTAINER_MANAGEMENT_PURCHASE = "TORDENIA_0041";
		/// <summary>
		/// Shares the MOVE_ORDER feature name but has its own UID, so handlers must check each of
		/// the two values separately.
		/// </summary>
		public const string MOVE_ORDER_DUPLICATE = "TORDENIA_0042";
		public const string SHOW_ATP_VIEW = "TORDENIA_0043";

		public const string WAVE_WORKLOAD_FORM = "TORDENIA_0045";

		/// <summary>
		/// Third party logistics
		/// </summary>
		public const string THREEPL = "TORDENIA_0047";
		/// <summary>
		/// TORDENIA_0052 is skipped between here and STOCK_ALLOCATION, and so are TORDENIA_0057 to TORDENIA_0059
		/// after OPEN_ASN.
		/// </summary>
		public const string THREEPL_INVOICING = "TORDENIA_0048";
		public const string CYCLE_COUNT_TORDENIA_SERIAL_NUMBER = "TORDENIA_0049";
		public const string KPI_REPORT_SELECTION_CRITERIA = "TORDENIA_0050";
		/// <summary>
		/// The right click batch attributes UID
		/// </summary>
		public const string RIGHT_CLICK_BATCH_ATTRIBUTES = "TORDENIA_0051";
		/// <summary>
		/// The stock allocation uid
		/// </summary>
		public const string STOCK_ALLOCATION = "TORDENIA_0053";
		/// <summary>
		/// The picklist proposal manager uid
		/// </summary>
		public const string PICKLIST_PROPOSAL_MANAGER = "TORDENIA_0054";
		public const string REMOVE_LOCKINGS = "TORDENIA_0055";
		public const string OPEN_ASN = "TORDENIA_0056";

		public const string WEIGH_ORDERS = "TORDENIA_0060";

		// For debugging only
		public const string TEST_SZZS = "TORDENIA_314";
		public const string TEST_SZJ = "TORDENIA_ID";
		public const string TEST_ANPO = "TORDENIA_ANPO";

		/// <summary>
		/// The serial number management uid
		/// </summary>
		public const string SERIAL_NUMBER_MANAGEMENT = "TORDENIA_0061";
		/// <summary>
		/// The serial number pool uid
		/// </summary>
		public const string SERIAL_NUMBER_POOL = "TORDENIA_0062";
		/// <summary>
		/// The choose from list uid
		/// </summary>
		public const string CHOOSE_FROM_LIST = "TORDENIA_0063";
		/// <summary>
		/// The right click release reserved serial numbers uid
		/// </summary>
		public const string RIGHT_CLICK_RELEASE_RESERVED_SERIAL_NUMBERS = "TORDENIA_0064";
		/// <summary>
		/// The select pm serial number uid
		/// </summary>
		public const string SELECT_TORDENIA_SERIAL_NUMBER = "TORDENIA_0065";
		/// <summary>
		/// The serial number generation uid
		/// </summary>
		public const string SERIAL_NUMBER_GENERATION = "TORDENIA_0066";

        public const string COMMUNICATION = "TORDENIA_0067";

		/// <summary>
		/// The Connect with WMS formatted search template
		/// </summary>
		public const string CONNECT_WITH_WMS = "TORDENIA_0068";
		/// <summary>
		/// The WMS News formatted search template
		/// </summary>
		public const string WMS_NEWS = "TORDENIA_0069";
		/// <summary>
		/// The user feedback formatted search template
		/// </summary>
		public const string USER_FEEDBACK = "TORDENIA_0070";
		/// <summary>
		/// The Fensanix releases formatted search template
		/// </summary>
		public const string RELEASE_NEWS = "TORDENIA_0071";
		/// <summary>
		/// The Fensanix Community formatted search template
		/// </summary>
		public const string ACCES_TO_COMMUNITY_ARTICLES = "TORDENIA_0072";
		/// <summary>
		/// Formatted search for Fensanix SAP Roadmap
		/// </summary>
		public const string PRODUCT_ROADMAP = "TORDENIA_0073";

#region ONLY ADDITION ADDON EXIT BUTTON
		/// <summary>
		/// Exit entries use non-numeric UIDs so they cannot clash with the numbered range.
		/// </summary>
		public const string ADDON_EXIT = "TORDENIA_EXIT";
		public const string ADDON_EXIT2 = "TORDENIA_EXIT2";
#endregion
	}
}
