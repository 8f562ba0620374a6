/*
 * String constants that name message keys, with each value identical to its constant name, so that
 * the keys stay unique because the names are. They are grouped by screen titles, buttons, errors,
 * warnings, questions and labels. Their type fits the string-typed TitleKey, ButtonKey,
 * InitialErrorKey and MessageKey initialization setters on the screen interfaces. Button keys can
 * come back through reply methods that take a string buttonKey, so a caller can compare the
 * returned key against these constants to tell which button was pressed.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions
{
    /// <summary>
    /// Every member is a public const string, so C# copies each value into the code that references
    /// it at compile time; changing a value here only takes effect in other assemblies once they
    /// are rebuilt.
    /// </summary>
    public static class KnownMessageKeys
    {
        //TITLES of SCREENS
        public const string MSG_TITLE_SELECT_SHIPPINGDOCK = "MSG_TITLE_SELECT_SHIPPINGDOCK";
        /// <summary>
        /// Each title key here fits a TitleKey setter: for example, ISelectProductScreen.TitleKey
        /// can take MSG_TITLE_SELECT_PRODUCT, which reaches the screen as the text
        /// "MSG_TITLE_SELECT_PRODUCT".
        /// </summary>
        public const string MSG_TITLE_SELECT_BATCH_NUMBER = "MSG_TITLE_SELECT_BATCH_NUMBER";
        public const string MSG_TITLE_SELECT_ROUTE = "MSG_TITLE_SELECT_ROUTE";
        public const string MSG_TITLE_SELECT_PICKLIST = "MSG_TITLE_SELECT_PICKLIST";
        public const string MSG_TITLE_IDENTIFY_BATCH_NUMBER = "MSG_TITLE_IDENTIFY_BATCH_NUMBER";
        public const string MSG_TITLE_ENTER_QUANTITY = "MSG_TITLE_ENTER_QUANTITY";
        public const string MSG_TITLE_ENTER_QUANTITY_PRODUCED = "MSG_TITLE_ENTER_QUANTITY_PRODUCED";
        public const string MSG_TITLE_ENTER_CONTAINERS_PRODUCED = "MSG_TITLE_ENTER_CONTAINERS_PRODUCED";
        public const string MSG_TITLE_SELECT_PRINTER = "MSG_TITLE_SELECT_PRINTER";
        public const string MSG_TITLE_SELECT_PRODUCT = "MSG_TITLE_SELECT_PRODUCT";
        public const string MSG_TITLE_ENTER_BEST_BEFORE_DATE = "MSG_TITLE_ENTER_BEST_BEFORE_DATE";
        public const string MSG_TITLE_SELECT_SUPPLIER = "MSG_TITLE_SELECT_SUPPLIER";
        public const string MSG_TITLE_SELECT_PO_FILTER = "MSG_TITLE_SELECT_PO_FILTER";
        public const string MSG_TITLE_ENTER_PO_NUMBER = "MSG_TITLE_ENTER_PO_NUMBER";
        public const string MSG_TITLE_ENTER_NUMBER_OF_LABELS = "MSG_TITLE_ENTER_NUMBER_OF_LABELS";
        public const string MSG_TITLE_SELECT_PO = "MSG_TITLE_SELECT_PO";
        public const string MSG_TITLE_IDENTIFY_SSCC = "MSG_TITLE_IDENTIFY_SSCC";
        /// <summary>
        /// This value differs from MSG_BUTTON_ISSUED_COMPONENTS below, so a title and a button with
        /// the same wording are still two separate keys.
        /// </summary>
        public const string MSG_TITLE_ISSUED_COMPONENTS = "MSG_TITLE_ISSUED_COMPONENTS";
        public const string MSG_TITLE_SCAN_GS1_LABEL = "MSG_TITLE_SCAN_GS1_LABEL";
        public const string MSG_TITLE_SCAN_NEXT_GS1_LABEL = "MSG_TITLE_SCAN_NEXT_GS1_LABEL";
        public const string MSG_TITLE_SCAN_SSCC_OF_OPTIONAL_COMPONENT = "MSG_TITLE_SCAN_SSCC_OF_OPTIONAL_COMPONENT";
        public const string MSG_TITLE_SELECT_TASK = "MSG_TITLE_SELECT_TASK";
        public const string MSG_TITLE_SELECT_LOCATION = "MSG_TITLE_SELECT_LOCATION";
        public const string MSG_TITLE_SCAN_LOCATION = "MSG_TITLE_SCAN_LOCATION";
        public const string MSG_TITLE_SCAN_SRC_LOCATION_OR_GS1_LABEL = "MSG_TITLE_SCAN_SRC_LOCATION_OR_GS1_LABEL";
        public const string MSG_TITLE_SCAN_DESTINATION_LOCATION = "MSG_TITLE_SCAN_DESTINATION_LOCATION";
        public const string MSG_TITLE_SELECT_DESTINATION_LOCATION = "MSG_TITLE_SELECT_DESTINATION_LOCATION";
        public const string MSG_TITLE_SELECT_CUSTOMER = "MSG_TITLE_SELECT_CUSTOMER";
        //BUTTONS
        public const string MSG_BUTTON_NO_SSCC =  "MSG_BUTTON_NO_SSCC";
        /// <summary>
        /// Button keys fit ButtonKey setters. ISelectSSCCScreenReply.ButtonClicked and
        /// ISelectContainerScreenReply.ButtonClicked pass back a string buttonKey that can be
        /// matched against these values.
        /// </summary>
        public const string MSG_BUTTON_STOP_SSCC =  "MSG_BUTTON_STOP_SSCC";
        public const string MSG_BUTTON_SAME_SSCC = "MSG_BUTTON_SAME_SSCC";
        /// <summary>
        /// The four PO filter button keys differ only in their last word, and they sit alongside
        /// MSG_TITLE_SELECT_PO_FILTER in the title group.
        /// </summary>
        public const string MSG_BUTTON_PO_FILTER_EAN =  "MSG_BUTTON_PO_FILTER_EAN";
        public const string MSG_BUTTON_PO_FILTER_SUPPLIER = "MSG_BUTTON_PO_FILTER_SUPPLIER";
        public const string MSG_BUTTON_PO_FILTER_PO_NUMBER = "MSG_BUTTON_PO_FILTER_PO_NUMBER";
        public const string MSG_BUTTON_PO_FILTER_NO_PO = "MSG_BUTTON_PO_FILTER_NO_PO";
        public const string MSG_BUTTON_SELECT_PRODUCT = "MSG_BUTTON_SELECT_PRODUCT";
        public const string MSG_BUTTON_SELECT_LOCATION = "MSG_BUTTON_SELECT_LOCATION";
        public const string MSG_BUTTON_ROUTE = "MSG_BUTTON_ROUTE";
        public const string MSG_BUTTON_PICKLIST = "MSG_BUTTON_PICKLIST";
        public const string MSG_BUTTON_ADD_OPTIONAL_COMPONENT = "MSG_BUTTON_ADD_OPTIONAL_COMPONENT";
        public const string MSG_BUTTON_STOP_PRODUCTION = "MSG_BUTTON_STOP_PRODUCTION";        
        public const string MSG_BUTTON_ISSUED_COMPONENTS = "MSG_BUTTON_ISSUED_COMPONENTS";        
        public const string MSG_BUTTON_PRINT_ITEM_LABEL = "MSG_BUTTON_PRINT_ITEM_LABEL";
        //ERRORS
        public const string MSG_ERROR_ENTERED_BEST_BEFORE_DATE_INCORRECT = "MSG_ERROR_ENTERED_BEST_BEFORE_DATE_INCORRECT";
        /// <summary>
        /// Error keys fit the InitialErrorKey setters that most screens here declare.
        /// </summary>
        public const string MSG_ERROR_INCORRECT_LOCATION = "MSG_ERROR_INCORRECT_LOCATION";
        public const string MSG_ERROR_SSCC_NO_CORRECT_SHIPPING = "MSG_ERROR_SSCC_NO_CORRECT_SHIPPING";
        public const string MSG_ERROR_NO_COMPANY_FOUND = "MSG_ERROR_NO_COMPANY_FOUND";
        public const string MSG_ERROR_NO_CULTUREINFO_FOUND = "MSG_ERROR_NO_CULTUREINFO_FOUND";
        public const string MSG_ERROR_NO_SSCC_ON_BARCODE = "MSG_ERROR_NO_SSCC_ON_BARCODE";
        public const string MSG_ERROR_SSCC_NOT_IN_LIST = "MSG_ERROR_SSCC_NOT_IN_LIST";
        public const string MSG_ERROR_NOT_A_LOCATION = "MSG_ERROR_NOT_A_LOCATION";
        public const string MSG_ERROR_INCORRECT_PRODUCT = "MSG_ERROR_INCORRECT_PRODUCT";        
        public const string MSG_ERROR_NO_ITEM_SELECTED = "MSG_ERROR_NO_ITEM_SELECTED";
        /// <summary>
        /// This key and MSG_ERROR_NO_ITEM_SELECTED are separate values, so the no-selection case
        /// and the several-matches case can be reported with different keys.
        /// </summary>
        public const string MSG_ERROR_MULTIPLE_ITEMS_SELECT_FROM_LIST = "MSG_ERROR_MULTIPLE_ITEMS_SELECT_FROM_LIST";
        public const string MSG_ERROR_PRODUCT_NOT_OPTIONAL = "MSG_ERROR_PRODUCT_NOT_OPTIONAL";        
        public const string MSG_ERROR_OPERATION_NOT_SUPPORTED = "MSG_ERROR_OPERATION_NOT_SUPPORTED";        
        public const string MSG_ERROR_NO_PO_FOUND = "MSG_ERROR_NO_PO_FOUND";
        public const string MSG_ERROR_PRIOR_PROD_ORDERS_WAITING = "MSG_ERROR_PRIOR_PROD_ORDERS_WAITING";
        public const string MSG_ERROR_NO_PRODUCT_ON_BARCODE = "MSG_ERROR_NO_PRODUCT_ON_BARCODE";
        public const string MSG_ERROR_SSCC_ALREADY_EXISTS = "MSG_ERROR_SSCC_ALREADY_EXISTS";
        public const string MSG_ERROR_BATCH_NUMBER_CANNOT_BE_EMPTY = "MSG_ERROR_BATCH_NUMBER_CANNOT_BE_EMPTY";        
        public const string MSG_ERROR_NO_MATCHING_MO_FOUND = "MSG_ERROR_NO_MATCHING_MO_FOUND";        
        public const string MSG_ERROR_NO_MATCHING_MO_FOUND_FOR_LOCATION = "MSG_ERROR_NO_MATCHING_MO_FOUND_FOR_LOCATION";        
        public const string MSG_ERROR_NO_PRINTER_FOUND = "MSG_ERROR_NO_PRINTER_FOUND";        
        public const string MSG_ERROR_NO_REPORT_FOUND = "MSG_ERROR_NO_REPORT_FOUND";        
        /// <summary>
        /// Because every value equals its name, renaming a constant without also changing its value
        /// leaves the key seen by any lookup unchanged.
        /// </summary>
        public const string MSG_ERROR_INTERNAL_ERROR = "MSG_ERROR_INTERNAL_ERROR";        
        public const string MSG_ERROR_INVALID_QUALITY_STATUS = "MSG_ERROR_INVALID_QUALITY_STATUS";        
        public const string MSG_ERROR_STORAGE_LOCATION_NOT_ALLOWED_FOR_ITEM = "MSG_ERROR_STORAGE_LOCATION_NOT_ALLOWED_FOR_ITEM";        
        public const string MSG_ERROR_CANNOT_STOP_INCOMPLETE_PROD_ORDER = "MSG_ERROR_CANNOT_STOP_INCOMPLETE_PROD_ORDER";        
        //WARNINGS
        public const string MSG_WARNING_NOT_ALL_PROD_ORDER_ITEMS_ISSUED = "MSG_WARNING_NOT_ALL_PROD_ORDER_ITEMS_ISSUED";        
        /// <summary>
        /// IShowMessageScreen takes any key through MessageKey and marks errors with its separate
        /// IsError flag, so a warning or question key can be shown there with IsError left false.
        /// </summary>
        public const string MSG_WARNING_LEAVING_INCOMPLETE_PROD_ORDER = "MSG_WARNING_LEAVING_INCOMPLETE_PROD_ORDER";        
        //QUESTIONS
        public const string MSG_QUESTION_QUIT_APPLICATION = "MSG_QUESTION_QUIT_APPLICATION";        
        //LABELS
        public const string MSG_LBL_PO_STATUS_STILL_TO_RECEIVE = "MSG_LBL_PO_STATUS_STILL_TO_RECEIVE";
        /// <summary>
        /// This key is placed under the labels heading but has no MSG_LBL_ prefix; its value is
        /// still exactly its own name.
        /// </summary>
        public const string MSG_ITEMS_MOVED = "MSG_ITEMS_MOVED";

    }
}
