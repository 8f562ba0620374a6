/*
 * Report and label type codes, each at most eight characters long. Suffixes are not uniform:
 * labels end in -LBL, reports in -RPT, -REP or _REP, and KPI codes start with KPI_, so each value
 * must be matched exactly as written.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
	public static class TordeniaReportTypeCodes
	{
		public const string PURCHASE_LU_LABEL_TYPE_CODE = "GR-LBL";
		public const string SALES_LU_LABEL_TYPE_CODE = "SH-LBL"; 
		public const string ITEM_LABEL_TYPE_CODE = "ITM-LBL";
		public const string ROUTE_REPORT_TYPE_CODE = "RT-RPT";
        public const string PURCHASE_ORDER_REPORT_TYPE_CODE = "PORD-RPT";
		public const string PURCHASE_DELIVERY_REPORT_TYPE_CODE = "PDEL-RPT";
		public const string TORDENIA_SALES_SHIPPING_REPORT_TYPE_CODE = "PSSH-RPT";
		public const string SALES_DELIVERY_REPORT_TYPE_CODE = "SDEL-RPT";
		public const string PRODUCTION_LU_LABEL_TYPE_CODE = "PRD-LBL";
		public const string CUSTOM_REPORT_TYPE_CODE = "CUSTOM";
		public const string CUSTOMER_ITEM_LABEL_TYPE_CODE = "CITM-LBL";
		public const string PICKLIST_REPORT_TYPE_CODE = "PICK-REP";
		public const string SALES_ORDER_REPORT_TYPE_CODE = "SALO-REP";
		public const string SALES_INVOICE_REPORT_TYPE_CODE = "SINV-REP";
		public const string WAREHOUSE_MOVE_REPORT_TYPE_CODE = "WHSM-REP";
		public const string AFTER_PICKING_FOR_PRODUCTION_REPORT_TYPE_CODE = "POPL-REP";
		/// <summary>
		/// This one is a label by name, but its value ends in _REP, with an underscore rather than
		/// a dash.
		/// </summary>
		public const string MASTER_LU_LABEL_TYPE_CODE = "MALU_REP";
		public const string KPI_PICK_ITEM_TIME = "KPI_PIT";
		public const string KPI_MIDALIN_TIME_PICKING = "KPI_ATP";
		public const string KPI_LINES_PER_PICKER = "KPI_LPP";
		public const string KPI_SUM_DELIVERIES = "KPI_SDE";
		public const string KPI_TIME_MANAGMENT = "KPI_TMA";
		public const string PICKING_FOR_PRODUCTION_LU_LABEL_TYPE_CODE = "PIPR-LBL";
		public const string WEIGH_ORDER_TYPE_CODE = "WO_REP";
		/// <summary>
		/// This value has no separator at all: it is eight letters written together.
		/// </summary>
		public const string PICKING_PREPARE_CART_NEW_SSCC_LABEL = "PPCNSSCC";
	}
}
