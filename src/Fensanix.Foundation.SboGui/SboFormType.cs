/*
 * Gives names to form type identifiers, each held as a string of digits rather than as a number.
 * The list is grouped loosely by area, not sorted by value, and one value appears under two names.
 */
namespace Fensanix.Foundation.SboGui
{
    public static class SboFormType
    {
        public const string SALES_INVOICE = "133";
        public const string BUSINESS_PARTNER_MASTER_DATA = "134";
        public const string COMPANY_DETAILS = "136";
        public const string GENERAL_SETTINGS = "138";
        /// <summary>
        /// These are form types, not menu UIDs: SALES_ORDER is "139" here but "2050" in SboMenuUID,
        /// so a constant from one class cannot stand in for the other.
        /// </summary>
        public const string SALES_ORDER = "139";
        public const string SALES_DELIVERY = "140";
        /// <summary>
        /// SALES_RETURN and SALES_GOODS_RETURNS both hold "180", so a check against either one
        /// matches the same forms.
        /// </summary>
        public const string SALES_RETURN = "180";
        public const string PURCHASE_INVOICE = "141";
        public const string PURCHASE_ORDER = "142";
        public const string PURCHASE_GOODS_RECEIVED = "143";
        public const string DEFINE_CURRENCIES = "148";
        public const string SALES_QUOTATION = "149";
        public const string ITEM_MASTER_DATA = "150";
        public const string PRICELISTS = "155";
        public const string BASE_MENU = "169";
        public const string DOCUMENT_NUMBERING = "172";
        public const string DEFINE_PAYMENT_TERMS = "177";
        public const string SALES_CREDIT_MEMO = "179";
        /// <summary>
        /// Same value as SALES_RETURN above.
        /// </summary>
        public const string SALES_GOODS_RETURNS = "180";
        public const string PURCHASE_CREDIT_MEMO = "181";
        public const string PURCHASE_GOODS_RETURNS = "182";
        public const string PRINT_REFERENCES = "183";
        public const string DOCUMENTS_PRINTING_CRITERIA = "184";
        public const string DOCUMENT_SETTINGS = "228";
        public const string GL_ACCOUNT_DETERMINATION = "350";
        public const string CHOOSE_PERIOD_END_CLOSING = "411";
        public const string DEFINE_ADRESS_FORMAT = "419";
        public const string DEFINE_COMMISSION_GROUPS = "664";
        public const string DEFINE_SALES_PERSON = "666";
        public const string DEFINE_TRANSACTION_CODES = "710";
        public const string DEFINE_PROJECTS = "711";
        public const string GOODS_ISSUE = "720";
        public const string GOODS_RECEIPT = "721";
        public const string SELECT_TRANSACTION_JOURNAL = "725";
        public const string CHART_OF_ACCOUNTS = "804";
        public const string CHOOSE_COMPANY = "820";
        public const string DEFINE_INDEXES = "865";
        public const string DEFINE_FOREIGN_CURRENCY_EXCHANGE_RATES = "866";
        public const string DEFINE_TAX_GROUPS = "895";
        public const string DEFINE_COMPLETE_TRANSPORT_COSTS = "898";
        public const string CHOOSE_OPENING_BALANCES = "923";
        public const string DEFINE_COUNTRIES = "941";
        public const string AUTHORAZATIONS = "951";
        public const string AUTOMATIC_SUMMARY_WIZARD = "953";
        public const string MARKETING_DOCUMENT_DRAFTS = "3001";
        public const string DEFINE_USERS = "20700";
        public const string DEFINE_USERS_PASSWORD = "20701";
        public const string FORMATTED_SEARCH = "2000002";
        public const string SALES_INVOICE_WITH_PAYMENT = "60090";
        public const string SALES_RESERVE_INVOICE = "60091";
        public const string PURCHASE_RESERVE_INVOICE = "60092";
        public const string EMPLOYEE_MASTER_DATA = "60100";
        public const string PRODUCTION_ORDER = "65211";
        public const string ISSUE_FOR_PRODUCTION = "65213";
        public const string RECEIPT_FROM_PRODUCTION = "65214";
        public const string SALES_DOWN_PAYMENT_INVOICE = "65300";
        public const string PURCHASE_DOWN_PAYMENT_INVOICE = "65301";
        public const string INVENTORY_TRANSFER = "940";
        /// <summary>
        /// Values range from two characters, as in "21", to ten, as in "1250000940", so code must
        /// not assume a fixed width. Even the largest fits in an int if parsed.
        /// </summary>
        public const string PURCHASE_QUOTATION = "540000988";
        public const string WHS_TRANSFER_REQUEST = "1250000940";
        /// <summary>
        /// ADDON_MANAGER here is "60059", while SboMenuUID.ADDON_MANAGER is "8201"; the two classes
        /// give the same name different values.
        /// </summary>
        public const string ADDON_MANAGER = "60059";
        public const string ADDON_ADMINISTRATION = "60058";
        public const string ADDON_REGISTRATION = "60057";
        /// <summary>
        /// The batch and serial number selection and setup forms use the shortest values, from "21"
        /// to "42".
        /// </summary>
        public const string BATCH_NUMBER_SELECTION = "42";
        public const string INVENTORY_REVALUATION = "70001";
        public const string RESOURCE_MASTER_DATA = "90000";
        public const string SALES_CORRECTION_INVOICE = "70008";
        public const string PURCHASE_CORRECTION_INVOICE = "70002";
        public const string SALES_CORRECTION_INVOICE_REVERSAL = "70012";
        public const string PURCHASE_CORRECTION_INVOICE_REVERSAL = "70011";
        public const string SERIAL_NUMBER_SELECTION = "25";
        public const string BATCHES_SETUP = "41";
        public const string SERIAL_NUMBERS_SETUP = "21";
    }
}
