/*
 * Type codes for each document or object kind the interface handles. Most are Business One object
 * numbers as strings; suffixes, dotted pairs or prefixes mark variants.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
	public static class TordeniaInterfaceTypeCodes
	{
		public const string SALES_ORDER = "17";
		public const string SALES_DELIVERY = "15";
		/// <summary>
		/// Suffixed variants such as 15_2, 15_AllDt, 16_2 or 2_ALL are not plain numbers and cannot
		/// be parsed as integers.
		/// </summary>
		public const string SALES_DELIVERY2 = "15_2";
		public const string SALES_DELIVERY_ALL_DATE = "15_AllDt";
		public const string PURCHASE_ORDER = "22";
		public const string PURCHASE_DELIVERY = "20";
		public const string PURCHASE_INVOICE = "18";
		public const string PURCHASE_CREDIT_NOTE = "19";
		public const string PURCHASE_RETURN = "21";
		/// <summary>
		/// Codes with a TORDENIA_ prefix are this add-on's own object types, not Business One numbers.
		/// </summary>
		public const string STOCK = "TORDENIA_INVT";
        /// <summary>
        /// STOCK_MOVE and MOVE hold the same string, so a switch cannot list both as case labels,
        /// and one stored value matches both.
        /// </summary>
        public const string STOCK_MOVE = "TORDENIA_MVHE";
        public const string STOCK_QS_CHANGE = "PINVTQSC";
		public const string GOODS_RECEIPT = "59";
		public const string GOODS_ISSUE = "60";
		public const string SALES_RETURN = "16";
		public const string SALES_RETURN2 = "16_2";
		public const string MOVE_ORDER = "TORDENIA_MOHE";
		public const string MOVE = "TORDENIA_MVHE";
		public const string SALES_INVOICE = "13";
		public const string SALES_CREDIT_NOTE = "14";
		public const string INCOMING_PAYMENT = "24";
		public const string BUSINESS_PARTNER = "2";
		public const string BUSINESS_PARTNER_ALL = "2_ALL";
		public const string ITEM_ALL = "4_ALL";
		/// <summary>
		/// Joins PRODUCTION_ORDER 202 and GOODS_ISSUE 60 with a dot; the next line pairs 202 with
		/// GOODS_RECEIPT 59.
		/// </summary>
		public const string PRODUCTION_ISSUE = "202.60";
		public const string PRODUCTION_RECEIPT = "202.59";
		public const string SERIAL_NUMBER = "TORDENIA_SENU";
		/// <summary>
		/// WA codes put WA. before a TORDENIA_ stem such as PLHE, MVHE or CYCO; POD_ROUTE below
		/// likewise prefixes ROUTE's RTHE stem.
		/// </summary>
		public const string WA = "WA";
		public const string WA_PICKLIST = "WA.PLHE";
		public const string WA_MOVE = "WA.MVHE";
		public const string WA_CYCLE_COUNT_REQUEST = "WA.CYCO";
		public const string ADVANCE_SHIPPING_NOTICE = "TORDENIA_ASND";
		public const string WHS_TRANSFER = "67";
		public const string PICK_LIST = "TORDENIA_PLHE";
		public const string POD_ROUTE = "POD_RTHE";
        public const string ROUTE = "TORDENIA_RTHE";
        public const string PRODUCTION_ORDER = "202";
        public const string TRACK_AND_TRACE_DECOMMISSIONING = "TT_DECS";
        public const string INVENTORY_TRANSFER_REQUEST = "1250000001";
    }
}
