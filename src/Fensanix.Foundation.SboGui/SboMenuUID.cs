/*
 * Names menu entry identifiers as digit strings. These menu UIDs are a separate set from the form
 * types in SboFormType, so a name found in both classes can hold different values.
 */
namespace Fensanix.Foundation.SboGui
{
    public static class SboMenuUID
    {
        public const string MODULES = "43520";
        public const string BUSINESS_PARTNER_MASTER_DATA = "2561";
        public const string ITEM_MASTER_DATA = "3073";
        public const string EMPLOYE_MASTER_DATA = "3590";
        public const string COUNTRY = "8459";
        public const string SERVICE_CALL = "3587";
        public const string ACTIVITY = "2563";
        /// <summary>
        /// WORK_ORDER and PRODUCTION_ORDER both hold "4369", so a check against one also matches
        /// the other.
        /// </summary>
        public const string WORK_ORDER = "4369";
        public const string USER = "8449";
        public const string DATA = "1280";
        /// <summary>
        /// DELETE_ROW, REFRESH, PREVIOUS and NEXT equal SboToolbarMenuUID's DELETE_ROW, REFRESH,
        /// PREVIOUS_RECORD and NEXT_RECORD, so a constant from either class matches the same menu
        /// entry.
        /// </summary>
        public const string DELETE_ROW = "1293";       
        public const string SALES_ORDER = "2050";
        public const string SALES_DELIVERY = "2051";
        public const string SALES_GOODS_RETURNS = "2052";
        public const string PURCHASE_ORDER = "2305";
        public const string PURCHASE_GOODS_RECEIVED = "2306";
        public const string PURCHASE_GOODS_RETURNS = "2307";
        public const string INVENTORY_GOODS_RECEIPT = "3078";
        public const string INVENTORY_GOODS_ISSUE = "3079";
        public const string PRODUCTION_RECEIPT = "4370";
        public const string PRODUCTION_ISSUE = "4371";
        public const string SALES_INVOICE = "2053";
        public const string SALES_CREDIT_NOTE = "2055";
        public const string SALES_RESERVE_INVOICE = "2056";
        public const string PURCHASE_INVOICE = "2308";
        public const string PURCHASE_CREDIT_NOTE = "2309";
        public const string AVAILABLE_TO_PROMISE = "5961";
        public const string STOCK_TRANSFER = "3080";
        public const string PRODUCTION_ORDER = "4369";
        public const string USER_DEFINED_FIELDS = "6913";
        public const string ADDON_MANAGER = "8201" ;
        public const string ADDON_ADMINISTRATION = "8202";
        public const string REFRESH = "1304";
        /// <summary>
        /// NEXT is one below PREVIOUS numerically, so the values do not follow direction.
        /// </summary>
        public const string PREVIOUS = "1289";
        public const string NEXT = "1288";
        public const string TOOLS = "4864";
    }
}
