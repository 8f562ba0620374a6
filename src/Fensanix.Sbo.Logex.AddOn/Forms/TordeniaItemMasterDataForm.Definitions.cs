/*
 * Holds, in one nested class of the item master data form, the constants that the form's other
 * partial parts use to lay out, create and find controls. It covers layout sizes, item IDs for
 * controls the base form already has and for ones this form adds, data table and column names
 * behind the added matrices, and pane levels for the add-on tab and its sub tabs. Each added
 * matrix comes with a data table ID that uses plain column names, a matrix ID with prefixed column
 * IDs, and a delete button ID. The values act only through the code that reads them.
 */
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    public partial class TordeniaItemMasterDataForm : SboForm
    {
        /// <summary>
        /// Because the class is private and nested, these constants can be reached only from
        /// TordeniaItemMasterDataForm, across all its partial files. Because they are const, each
        /// value is compiled into the code that reads it.
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// The value is 1e-7. Used as a tolerance, it makes 5.00000001 and 5 equal, since they
            /// differ by 1e-8, while 5.000001 and 5 differ by 1e-6 and stay unequal.
            /// </summary>
            public const double QTY_EPSILON = 0.0000001;

            /// <summary>
            /// Labels start at 10 and edit fields at 225, which leaves a label 215 units before its
            /// field. An edit field 175 wide therefore ends at 225 + 175 = 400.
            /// </summary>
            public const int LEFT_STATIC_TEXT = 10;
            public const int LEFT_EDIT_FIELD = 225;
            public const int WIDTH_EDIT_FIELD = 175;
            /// <summary>
            /// A field is 14 high while rows are 15 apart. If each row's top is advanced by
            /// VERTICAL_SPACE_BETWEEN_ITEMS, one unit separates a field from the row below it.
            /// </summary>
            public const int HEIGHT_EDIT_FIELD = 14;
            public const int HEIGHT_MATRIX = 90;
            public const int WIDTH_MATRIX = 410;
            public const int VERTICAL_SPACE_BETWEEN_ITEMS = 15;
            /// <summary>
            /// This equals WIDTH_MATRIX, so an offset of EXTRA_LEFT from a matrix's left edge lands
            /// exactly on its right edge. The two values stay aligned only if they are changed
            /// together.
            /// </summary>
            public const int EXTRA_LEFT = 410;

            /// <summary>
            /// Buttons are 65 by 19 with 7 between them. A row of two buttons takes 65 + 7 + 65 =
            /// 137 units, and a row of three takes 3 × 65 + 2 × 7 = 209.
            /// </summary>
            public const int BUTTON_SPACER = 7;
            public const int BUTTON_HEIGHT = 19;
            public const int BUTTON_WIDTH = 65;

            /// <summary>
            /// The numeric IDs address items the base form already has. The TORDENIA-prefixed IDs name
            /// controls added by this form, so they must stay unique on the form.
            /// </summary>
            public const string ITEM_CODE_EDIT_TEXT_ID = "5";

            public const string BARCODE_EDIT_TEXT_ID = "107";
            public const string BARCODE_BUTTON_ID = "1470002287";

            public const string CMB_MANAGE_ITEM_BY_ID = "162";
            public const string LBL_MANAGE_ITEM_BY_ID = "161";

            public const string SUPPLIER_CAT_NUM_EDIT_TEXT_ID = "18";
            /// <summary>
            /// This pair reverses the usual order: the edit text has 0172 and its label has 0173.
            /// Most added pairs give the label the lower number, as in 0028 and 0029.
            /// </summary>
            public const string SUPPLIER_ITEM_DESCR_EDIT_TEXT_ID = "TORDENIA_0172";
            public const string SUPPLIER_ITEM_DESCR_STATIC_TEXT_ID = "TORDENIA_0173";

            public const string INVENTORY_UOM_EDIT_TEXT_ID = "251";
            public const string INVENTORY_UOM_STATIC_TEXT_ID = "84";
            public const string SALES_UOM_EDIT_TEXT_ID = "55";
            public const string PURCHASE_UOM_EDIT_TEXT_ID = "20";

            /// <summary>
            /// These columns belong to base matrix 28. Column IDs are looked up inside that matrix,
            /// so 1, 5, 6 and 7 name its columns and do not compete with form item IDs such as the
            /// item code field 5.
            /// </summary>
            public const string INVENTORY_MATRIX_ID = "28";
            public const string INVENTORY_MATRIX_WAREHOUSE_CODE_COLUMN_ID = "1";
            public const string INVENTORY_MATRIX_WAREHOUSE_QTY_COLUMN_ID = "7";
            public const string INVENTORY_MATRIX_CONFIRMED_QTY_COLUMN_ID = "6";
            public const string INVENTORY_MATRIX_ORDERED_QTY_COLUMN_ID = "5";

            public const string BTN_SHOW_TORDENIA_INVENTORY_ID = "TORDENIA_0174";

            public const string ATTACHMENT_TAB_CONTROL_ID = "1320002069";


            /// <summary>
            /// This is the main add-on tab. The sub-tab IDs below run from TORDENIA_TAB101 to
            /// TORDENIA_TAB107, and their order does not follow the pane values further down. For
            /// example, the inventory sub-tab is TORDENIA_TAB103 but uses pane 101.
            /// </summary>
            public const string FENSANIX_TAB_CONTROL_ID = "TORDENIA_TAB100";
            /// <summary>
            /// Apart from the inventory case, the sales and purchase sub tabs sit one below their
            /// panes: TAB101 uses pane 102 and TAB102 uses pane 103. Production, catch weight,
            /// attributes and 3PL match their panes by number, from 104 to 107.
            /// </summary>
            public const string FENSANIX_SUBTAB_SALES_CONTROL_ID = "TORDENIA_TAB101";
            public const string FENSANIX_SUBTAB_PUR_CONTROL_ID = "TORDENIA_TAB102";
            public const string FENSANIX_SUBTAB_INV_CONTROL_ID = "TORDENIA_TAB103";
            public const string FENSANIX_SUBTAB_PROD_CONTROL_ID = "TORDENIA_TAB104";
            /// <summary>
            /// This ID uses the GRP prefix instead of TAB, so it is the one entry in this group
            /// that is not a tab.
            /// </summary>
            public const string FENSANIX_SUBTAB_RECTANGLE_ID = "TORDENIA_GRP100";
            public const string FENSANIX_SUBTAB_CATCH_WEIGHT_CONTROL_ID = "TORDENIA_TAB105";
            public const string FENSANIX_SUBTAB_ATTRIBUTES_CONTROL_ID = "TORDENIA_TAB106";
            public const string FENSANIX_SUBTAB_THREEPL_CONTROL_ID = "TORDENIA_TAB107";

            /// <summary>
            /// The shelf-life data table holds six columns under plain names, and each has a matrix
            /// column below. LineNum pairs with 00004, InternalKey with 00009, CountryCode with
            /// 00008, CardCode with 00005, CardName with 00006 and ShelfLife with 00007, so the
            /// matrix ID order does not follow the column order.
            /// </summary>
            public const string SHELF_LIFE_DATA_TABLE_ID = "TORDENIA_00002";
            public const string SHELF_LIFE_DATA_TABLE_LINE_NUMBER_COLUMN_ID = "LineNum";
            public const string SHELF_LIFE_DATA_TABLE_INTERNAL_KEY_COLUMN_ID = "InternalKey";
            public const string SHELF_LIFE_DATA_TABLE_COUNTRY_CODE_COLUMN_ID = "CountryCode";
            public const string SHELF_LIFE_DATA_TABLE_CARD_CODE_COLUMN_ID = "CardCode";
            public const string SHELF_LIFE_DATA_TABLE_CARD_NAME_COLUMN_ID = "CardName";
            public const string SHELF_LIFE_DATA_TABLE_SHELF_LIFE_COLUMN_ID = "ShelfLife";

            public const string SHELF_LIFE_MATRIX_ID = "TORDENIA_00003";
            public const string SHELF_LIFE_MATRIX_LINE_NUM_COLUMN_ID = "TORDENIA_00004";
            public const string SHELF_LIFE_MATRIX_INTERNAL_KEY_COLUMN_ID = "TORDENIA_00009";
            public const string SHELF_LIFE_MATRIX_COUNTRY_CODE_COLUMN_ID = "TORDENIA_00008";
            public const string SHELF_LIFE_MATRIX_CARD_CODE_COLUMN_ID = "TORDENIA_00005";
            public const string SHELF_LIFE_MATRIX_CARD_NAME_COLUMN_ID = "TORDENIA_00006";
            public const string SHELF_LIFE_MATRIX_SHELF_LIFE_COLUMN_ID = "TORDENIA_00007";

            public const string CARD_CODE_CHOOSE_FROM_LIST_ID = "TORDENIA_00008";
            public const string DELETE_BUTTON_ID = "TORDENIA_00009";

            /// <summary>
            /// This set follows the shelf-life set without a country column. Its five data columns
            /// pair with matrix columns Q_004, Q_009, Q_005, Q_006 and Q_007. The names LineNum,
            /// InternalKey, CardCode and CardName repeat those of the shelf-life table, which works
            /// because each data table resolves names among its own columns.
            /// </summary>
            public const string QUALITY_STATUS_DATA_TABLE_ID = "TORDENIA_Q_002";
            public const string QUALITY_STATUS_DATA_TABLE_LINE_NUMBER_COLUMN_ID = "LineNum";
            public const string QUALITY_STATUS_DATA_TABLE_INTERNAL_KEY_COLUMN_ID = "InternalKey";
            public const string QUALITY_STATUS_DATA_TABLE_CARD_CODE_COLUMN_ID = "CardCode";
            public const string QUALITY_STATUS_DATA_TABLE_CARD_NAME_COLUMN_ID = "CardName";
            public const string QUALITY_STATUS_DATA_TABLE_QUALITY_STATUS_COLUMN_ID = "QualityStatusCode";
            public const string QUALITY_STATUS_MATRIX_ID = "TORDENIA_Q_003";
            public const string QUALITY_STATUS_MATRIX_LINE_NUM_COLUMN_ID = "TORDENIA_Q_004";
            public const string QUALITY_STATUS_MATRIX_INTERNAL_KEY_COLUMN_ID = "TORDENIA_Q_009";
            public const string QUALITY_STATUS_MATRIX_CARD_CODE_COLUMN_ID = "TORDENIA_Q_005";
            public const string QUALITY_STATUS_MATRIX_CARD_NAME_COLUMN_ID = "TORDENIA_Q_006";
            public const string QUALITY_STATUS_MATRIX_QUALITY_STATUS_COLUMN_ID = "TORDENIA_Q_007";
            public const string SUPPLIER_CHOOSE_FROM_LIST_ID = "TORDENIA_Q_008";
            public const string DELETE_QUALITY_STATUS_BUTTON_ID = "TORDENIA_Q_009";

            //Sub Pane IDs
            public const int FENSANIX_PANE_INVENTORY_SUB_LEVEL_VALUE = 101;
            public const int FENSANIX_PANE_SALES_SUB_LEVEL_VALUE = 102;
            public const int FENSANIX_PANE_PURCHASE_SUB_LEVEL_VALUE = 103;
            public const int FENSANIX_PANE_PRODUCTION_SUB_LEVEL_VALUE = 104;
            public const int FENSANIX_PANE_CATCH_WEIGHT_SUB_LEVEL_VALUE = 105;
            public const int FENSANIX_PANE_ATTRIBUTES_SUB_LEVEL_VALUE = 106;
            public const int FENSANIX_PANE_THREEPL_SUB_LEVEL_VALUE = 107;
            /// <summary>
            /// Together these bound the add-on panes. A check of 100 ≤ pane ≤ 107 takes in the main
            /// tab's level 100 and all seven sub levels from 101 to 107.
            /// </summary>
            public const int FENSANIX_PANE_LEVEL_FROM_VALUE = 100;
            public const int FENSANIX_PANE_LEVEL_TO_VALUE = 107;
            /// <summary>
            /// The general pane is 6, below the add-on range, so a test against
            /// FENSANIX_PANE_LEVEL_FROM_VALUE and FENSANIX_PANE_LEVEL_TO_VALUE never counts it as
            /// an add-on pane.
            /// </summary>
            public const int GENERAL_PANE_LEVEL_VALUE = 6;

            /// <summary>
            /// Most added fields come as a label and its input with consecutive IDs, label first,
            /// as here with 0028 and 0029. A few pairs further down depart from this, so each ID
            /// should be read from its own constant and not derived from its partner.
            /// </summary>
            public const string STANDARD_SHELF_LIFE_STATIC_TEXT_ID = "TORDENIA_0028";
            public const string STANDARD_SHELF_LIFE_EDIT_TEXT_ID = "TORDENIA_0029";

            public const string IS_RETURNABLE_ITEM_STATIC_TEXT_ID = "TORDENIA_0032";
            public const string IS_RETURNABLE_ITEM_CHECKBOX_ID = "TORDENIA_0033";

            public const string IS_LOGISTIC_CARRIER_STATIC_TEXT_ID = "TORDENIA_0034";
            public const string IS_LOGISTIC_CARRIER_CHECKBOX_ID = "TORDENIA_0035";

            public const string IS_LOGISTIC_UNIT_STATIC_TEXT_ID = "TORDENIA_0036";
            public const string IS_LOGISTIC_UNIT_CHECKBOX_ID = "TORDENIA_0037";

            public const string ITEM_CODE_NON_INVENTORY_RETURNABLE_ITEM_STATIC_TEXT_ID = "TORDENIA_0038";
            public const string ITEM_CODE_NON_INVENTORY_RETURNABLE_ITEM_EDIT_TEXT_ID = "TORDENIA_0039";

            public const string FORCE_SERIAL_NUMBER_CYCLE_COUNT_STATIC_TEXT_ID = "TORDENIA_0059";
            public const string FORCE_SERIAL_NUMBER_CYCLE_COUNT_EDIT_TEXT_ID = "TORDENIA_0060";

            public const string HAS_BEST_BEFORE_DATE_STATIC_TEXT_ID = "TORDENIA_0042";
            public const string HAS_BEST_BEFORE_DATE_CHECKBOX_ID = "TORDENIA_0043";

            public const string REPORT_LABEL_KEY_STATIC_TEXT_ID = "TORDENIA_0044";
            public const string REPORT_LABEL_KEY_EDIT_TEXT_ID = "TORDENIA_0045";

            public const string REPORT_LABEL_NUMBER_OF_COPIES_STATIC_TEXT_ID = "TORDENIA_0046";
            public const string REPORT_LABEL_NUMBER_OF_COPIES_EDIT_TEXT_ID = "TORDENIA_0047";

            public const string NEEDS_REASON_FOR_PURCHASE_RETURN_STATIC_TEXT_ID = "TORDENIA_0048";
            public const string NEEDS_REASON_FOR_PURCHASE_RETURN_CHECKBOX_ID = "TORDENIA_0049";

            public const string NEEDS_REASON_FOR_SALES_RETURN_STATIC_TEXT_ID = "TORDENIA_0050";
            public const string NEEDS_REASON_FOR_SALES_RETURN_CHECKBOX_ID = "TORDENIA_0051";

            public const string QUALITY_STATUS_AFTER_PURCHASE_RETURN_STATIC_TEXT_ID = "TORDENIA_0052";
            public const string QUALITY_STATUS_AFTER_PURCHASE_RETURN_COMBOBOX_ID = "TORDENIA_0053";

            public const string QUALITY_STATUS_AFTER_SALES_RETURN_STATIC_TEXT_ID = "TORDENIA_0054";
            public const string QUALITY_STATUS_AFTER_SALES_RETURN_COMBOBOX_ID = "TORDENIA_0055";

            /// <summary>
            /// This combo box has no label constant of its own, unlike the label and input pairs
            /// around it.
            /// </summary>
            public const string BARCODE_TYPE_COMBO_BOX_ID = "TORDENIA_0056";

            public const string SCAN_BASE_COMPONENT_STATIC_TEXT_ID = "TORDENIA_0057";
            public const string SCAN_BASE_COMPONENT_CHECKBOX_ID = "TORDENIA_0058";

            public const string PRINT_ITEM_LABEL_RECEPTION_STATIC_TEXT_ID = "TORDENIA_0080";
            public const string PRINT_ITEM_LABEL_RECEPTION_CHECKBOX_ID = "TORDENIA_0081";

            /// <summary>
            /// Zone-type rows have no InternalKey column, only LineNum, ZoneTypeCode and Name.
            /// These pair with matrix columns 00071, 00072 and 00073, and the data table ID 00060
            /// sits below the matrix ID 00070.
            /// </summary>
            public const string ZONE_TYPE_DATA_TABLE_ID = "TORDENIA_00060";
            public const string ZONE_TYPE_DATA_TABLE_LINE_NUMBER_COLUMN_ID = "LineNum";
            public const string ZONE_TYPE_DATA_TABLE_ZONE_TYPE_CODE_COLUMN_ID = "ZoneTypeCode";
            public const string ZONE_TYPE_DATA_TABLE_ZONE_TYPE_NAME_COLUMN_ID = "Name";
            public const string ZONE_TYPE_MATRIX_ID = "TORDENIA_00070";
            public const string ZONE_TYPE_MATRIX_LINE_NUM_COLUMN_ID = "TORDENIA_00071";
            public const string ZONE_TYPE_MATRIX_ZONE_TYPE_CODE_COLUMN_ID = "TORDENIA_00072";
            public const string ZONE_TYPE_MATRIX_ZONE_TYPE_NAME_COLUMN_ID = "TORDENIA_00073";
            public const string DELETE_BUTTON_ZONE_TYPE_ID = "TORDENIA_00074";

            /// <summary>
            /// Each of the two units of measure has decimals and default quantity fields: 0102/0103
            /// and 0108/0109 for the first, 0112/0113 and 0118/0119 for the second. The second
            /// unit's own field is 0110/0111.
            /// </summary>
            public const string UOM_DECIMALS_STATIC_TEXT_ID = "TORDENIA_0102";
            public const string UOM_DECIMALS_EDIT_TEXT_ID = "TORDENIA_0103";

            public const string UOM_DEFAULT_QUANTITY_STATIC_TEXT_ID = "TORDENIA_0108";
            public const string UOM_DEFAULT_QUANTITY_EDIT_TEXT_ID = "TORDENIA_0109";

            public const string UOM2_STATIC_TEXT_ID = "TORDENIA_0110";
            public const string UOM2_EDIT_TEXT_ID = "TORDENIA_0111";

            public const string UOM2_DECIMALS_STATIC_TEXT_ID = "TORDENIA_0112";
            public const string UOM2_DECIMALS_EDIT_TEXT_ID = "TORDENIA_0113";

            public const string UOM2_DEFAULT_QUANTITY_STATIC_TEXT_ID = "TORDENIA_0118";
            public const string UOM2_DEFAULT_QUANTITY_EDIT_TEXT_ID = "TORDENIA_0119";

            public const string UOM_TO_USE_FOR_INVENTORY_TRANSITIONS_STATIC_TEXT_ID = "TORDENIA_0120";
            public const string UOM_TO_USE_FOR_INVENTORY_TRANSITIONS_COMBOBOX_ID = "TORDENIA_0121";

            public const string UOM_TO_USE_FOR_PURCHASE_STATIC_TEXT_ID = "TORDENIA_0122";
            public const string UOM_TO_USE_FOR_PURCHASE_COMBOBOX_ID = "TORDENIA_0123";

            public const string UOM_TO_USE_FOR_SALES_STATIC_TEXT_ID = "TORDENIA_0124";
            public const string UOM_TO_USE_FOR_SALES_COMBOBOX_ID = "TORDENIA_0125";

            public const string HAS_SECOND_BATCH_NUMBER_STATIC_TEXT_ID = "TORDENIA_0126";
            public const string HAS_SECOND_BATCH_NUMBER_CHECKBOX_ID = "TORDENIA_0127";

            public const string QUALITY_STATUS_AFTER_PRODUCTION_STATIC_TEXT_ID = "TORDENIA_0128";
            public const string QUALITY_STATUS_AFTER_PRODUCTION_COMBOBOX_ID = "TORDENIA_0129";

            public const string EXP_DEF_PRODUCTION_STATIC_TEXT_ID = "TORDENIA_0131";
            public const string EXP_DEF_PRODUCTION_EDIT_TEXT_ID = "TORDENIA_0132";

            public const string PURCHASE_BARCODE_TYPE_STATIC_TEXT_ID = "TORDENIA_0133";
            public const string PURCHASE_BARCODE_TYPE_COMBOBOX_ID = "TORDENIA_0134";
            public const string PURCHASE_BARCODE_STATIC_TEXT_ID = "TORDENIA_0135";
            public const string PURCHASE_BARCODE_EDIT_TEXT_ID = "TORDENIA_0136";

            public const string SEVESO_STATIC_TEXT_ID = "TORDENIA_0141";
            public const string SEVESO_EDIT_TEXT_ID = "TORDENIA_0142";

            public const string QUALITY_STATUS_RELEASED_AFTER_RECEPTION_STATIC_TEXT_ID = "TORDENIA_0143";
            public const string QUALITY_STATUS_RELEASED_AFTER_RECEPTION_COMBOBOX_ID = "TORDENIA_0144";

            public const string SAMPLE_STATIC_TEXT_ID = "TORDENIA_0145";
            public const string SAMPLE_EDIT_TEXT_ID = "TORDENIA_0146";

            public const string AUTO_LINE_UP_SELECTION_STATIC_TEXT_ID = "TORDENIA_0147";
            public const string AUTO_LINE_UP_SELECTION_EDIT_TEXT_ID = "TORDENIA_0148";

            public const string PACKING_REMARKS_STATIC_TEXT_ID = "TORDENIA_0149";
            public const string PACKING_REMARKS_EDIT_TEXT_ID = "TORDENIA_0150";

            public const string PACKING_IMAGE_STATIC_TEXT_ID = "TORDENIA_0151";
            public const string PACKING_IMAGE_EDIT_TEXT_ID = "TORDENIA_0152";

            /// <summary>
            /// This table has eleven columns, and nine of them match a matrix column among the IDs
            /// below. InternalKey and UomName have no matrix counterpart here.
            /// </summary>
            public const string PACKAGING_TYPE_DATA_TABLE_ID = "TORDENIA_0153";
            public const string PACKAGING_TYPE_DATA_TABLE_LINE_NUMBER_COLUMN_ID = "LineNum";
            public const string PACKAGING_TYPE_DATA_TABLE_INTERNALKEY_COLUMN_ID = "InternalKey";
            public const string PACKAGING_TYPE_DATA_TABLE_PACKAGING_TYPE_COLUMN_ID = "PackagingTypeCode";
            public const string PACKAGING_TYPE_DATA_TABLE_QUANTITY_COLUMN_ID = "Quantity";
            public const string PACKAGING_TYPE_DATA_TABLE_BARCODE_COLUMN_ID = "Barcode";
            public const string PACKAGING_TYPE_DATA_TABLE_BARCODE_TYPE_COLUMN_ID = "BarcodeType";
            public const string PACKAGING_TYPE_DATA_TABLE_ASK_DURING_RECEPTION_COLUMN_ID = "AskDuringReception";
            
            public const string PACKAGING_TYPE_DATA_TABLE_UOM_NAME_COLUMN_ID = "UomName";
            public const string PACKAGING_TYPE_DATA_TABLE_HIDE_DURING_ENTERING_QUANTITY_COLUMN_ID = "HideDuringEnteringQuantity";

            public const string PACKAGING_TYPE_DATA_TABLE_ITEM_LABEL_REPORT_KEY_COLUMN_ID = "ItemLabelReportKey";
            /// <summary>
            /// This column is the last in the data table list, and it lines up with the last matrix
            /// column, ITEM_LABEL_NUMBER_OF_REPORTS, even though the names use different words.
            /// </summary>
            public const string PACKAGING_TYPE_DATA_TABLE_ITEM_LABEL_NUMBER_OF_COPIES_COLUMN_ID = "ItemLabelReportNumberOfCopies";

            public const string PACKAGING_TYPE_MATRIX_ID = "TORDENIA_0154";
            public const string PACKAGING_TYPE_MATRIX_LINE_NUM_COLUMN_ID = "TORDENIA_0155";
            public const string PACKAGING_TYPE_MATRIX_PACKAGING_TYPE_COLUMN_ID = "TORDENIA_0156";
            public const string PACKAGING_TYPE_MATRIX_QUANTITY_COLUMN_ID = "TORDENIA_0157";
            public const string PACKAGING_TYPE_MATRIX_BARCODE_COLUMN_ID = "TORDENIA_0158";
            public const string PACKAGING_TYPE_MATRIX_BARCODE_TYPE_COLUMN_ID = "TORDENIA_0159";
            public const string PACKAGING_TYPE_MATRIX_ASK_DURING_RECEPTION_COLUMN_ID = "TORDENIA_0160";
            /// <summary>
            /// This column takes 0179, outside the run from 0155 to 0160 that the first packaging
            /// columns use. The label-report columns after it take 0254 and 0255.
            /// </summary>
            public const string PACKAGING_TYPE_MATRIX_HIDE_DURING_ENTERING_QUANTITY_COLUMN_ID = "TORDENIA_0179";
            public const string DELETE_PACKAGING_TYPE_BUTTON_ID = "TORDENIA_0161";

            public const string PACKAGING_TYPE_MATRIX_ITEM_LABEL_REPORT_KEY_COLUMN_ID = "TORDENIA_0254";
            public const string PACKAGING_TYPE_MATRIX_ITEM_LABEL_NUMBER_OF_REPORTS_COLUMN_ID = "TORDENIA_0255";

            public const string PURCHASE_REMARK_POPUP_STATIC_TEXT_ID = "TORDENIA_0162";
            public const string PURCHASE_REMARK_POPUP_CHECKBOX_ID = "TORDENIA_0163";

            public const string PURCHASE_REMARK_STATIC_TEXT_ID = "TORDENIA_0164";
            public const string PURCHASE_REMARK_EDIT_TEXT_ID = "TORDENIA_0165";

            public const string SALES_REMARK_POPUP_STATIC_TEXT_ID = "TORDENIA_0166";
            public const string SALES_REMARK_POPUP_CHECKBOX_ID = "TORDENIA_0167";

            public const string SALES_REMARK_STATIC_TEXT_ID = "TORDENIA_0168";
            public const string SALES_REMARK_EDIT_TEXT_ID = "TORDENIA_0169";

            public const string HAS_NO_VALUE_STATIC_TEXT_ID = "TORDENIA_0175";
            public const string HAS_NO_VALUE_EDIT_TEXT_ID = "TORDENIA_0176";

            public const string LOWEST_SELLABLE_PACKAGING_TYPE_STATIC_TEXT_ID = "TORDENIA_0177";
            public const string LOWEST_SELLABLE_PACKAGING_TYPE_COMBOBOX_ID = "TORDENIA_0178";

            /// <summary>
            /// The usual order is reversed here: the label is 0181 and the check box is 0180.
            /// </summary>
            public const string ALLOW_MULTIPLE_BATCHES_STATIC_TEXT_ID = "TORDENIA_0181";
            public const string ALLOW_MULTIPLE_BATCHES_CHECKBOX_ID = "TORDENIA_0180";

            public const string DEFAULT_LOGISTIC_CARRIER_PRODUCTION_STATIC_TEXT_ID = "TORDENIA_0182";
            public const string DEFAULT_LOGISTIC_CARRIER_PRODUCTION_EDIT_ID = "TORDENIA_0183";

            public const string DEFAULT_LOGISTIC_CARRIER_PICKING_STATIC_TEXT_ID = "TORDENIA_0184";
            public const string DEFAULT_LOGISTIC_CARRIER_PICKING_EDIT_ID = "TORDENIA_0185";

            public const string PRODUCTION_REMARKS_STATIC_TEXT_ID = "TORDENIA_0186";
            public const string PRODUCTION_REMARKS_EDIT_ID = "TORDENIA_0187";

            public const string RECEPTION_SHELF_LIFE_STATIC_TEXT_ID = "TORDENIA_0188";
            public const string RECEPTION_SHELF_LIFE_EDIT_TEXT_ID = "TORDENIA_0189";

            public const string ALLOW_LOCK_STOCK_IN_ADVANCE_STATIC_TEXT_ID = "TORDENIA_0193";
            public const string ALLOW_LOCK_STOCK_IN_ADVANCE_EDIT_TEXT_ID = "TORDENIA_0194";

            public const string ADDITIONAL_PICK_PRD_PERCENTAGE_STATIC_TEXT_ID = "TORDENIA_0195";
            public const string ADDITIONAL_PICK_PRD_PERCENTAGE_EDIT_TEXT_ID = "TORDENIA_0196";

            public const string ALLOWED_PRD_DEV_PERCENTAGE_STATIC_TEXT_ID = "TORDENIA_0197";
            public const string ALLOWED_PRD_DEV_PERCENTAGE_EDIT_TEXT_ID = "TORDENIA_0198";

            public const string DEFAULT_PRD_QTY_STATIC_TEXT_ID = "TORDENIA_0199";
            public const string DEFAULT_PRD_QTY_EDIT_TEXT_ID = "TORDENIA_0200";

            public const string PRINT_ITEM_LABEL_PICKING_STATIC_TEXT_ID = "TORDENIA_0201";
            public const string PRINT_ITEM_LABEL_PICKING_CHECKBOX_ID = "TORDENIA_0202";

            public const string REPLENISMENT_QTY_ON_PICKLOC_STATIC_TEXT_ID = "TORDENIA_0203";
            public const string REPLENISMENT_QTY_ON_PICKLOC_EDIT_TEXT_ID = "TORDENIA_0204";

            public const string ESTIMATED_SALES_QUANTITY_BY_MONTH_STATIC_TEXT_ID = "TORDENIA_0205";
            public const string ESTIMATED_SALES_QUANTITY_BY_MONTH_EDIT_TEXT_ID = "TORDENIA_0206";

            public const string PICK_TYPE_STATIC_TEXT_ID = "TORDENIA_0207";
            public const string PICK_TYPE_COMBOBOX_ID = "TORDENIA_0208";

            public const string PICK_TYPE2_STATIC_TEXT_ID = "TORDENIA_0209";
            public const string PICK_TYPE2_COMBOBOX_ID = "TORDENIA_0210";

            public const string LBL_TORDENIA_SERIAL_ID = "TORDENIA_0211";
            public const string CB_TORDENIA_SERIAL_ID = "TORDENIA_0212";

            public const string LBL_TRACK_LOCATION_SERIAL_ID = "TORDENIA_0213";
            public const string CB_TRACK_LOCATION_SERIAL_ID = "TORDENIA_0214";

            public const string DEFAULT_QTY_ON_LOG_UNIT_STATIC_TEXT_ID = "TORDENIA_0215";
            public const string DEFAULT_QTY_ON_LOG_UNIT_EDIT_TEXT_ID = "TORDENIA_0216";

            public const string SERIAL_NUMBER_FORMAT_STATIC_TEXT_ID = "TORDENIA_0217";
            public const string SERIAL_NUMBER_FORMAT_EDIT_TEXT_ID = "TORDENIA_0218";

            public const string LBL_USE_FOR_TIME_REGISTRATION_ID = "TORDENIA_0219";
            public const string CHB_USE_FOR_TIME_REGISTRATION_ID = "TORDENIA_0220";

            /// <summary>
            /// The edit text skips a number: the label is 0221 and the edit is 0223, and no
            /// constant here uses 0222.
            /// </summary>
            public const string EXP_DEF_RECEPTION_STATIC_TEXT_ID = "TORDENIA_0221";
            public const string EXP_DEF_RECEPTION_EDIT_TEXT_ID = "TORDENIA_0223";

            public const string LBL_ASK_QTY_ON_ITEM_LABEL_PRINTING = "TORDENIA_0225";
            public const string CHB_ASK_QTY_ON_ITEM_LABEL_PRINTING = "TORDENIA_0226";

            public const string LBL_USE_IN_WA_FUNCTIONALITY_ID = "TORDENIA_0227";
            public const string CHB_USE_IN_WA_FUNCTIONALITY_ID = "TORDENIA_0228";

            public const string CREATE_SSCC_ON_RECEPTION_STATIC_TEXT_ID = "TORDENIA_0229";
            public const string CREATE_SSCC_ON_RECEPTION_CHECK_BOX_ID = "TORDENIA_0230";

            public const string CATCH_WEIGHT_STATIC_TEXT_ID = "TORDENIA_0231";
            public const string CATCH_WEIGHT_CHECK_BOX_ID = "TORDENIA_0232";

            public const string UOM_GS1_MEASURE_TYPE_STATIC_TEXT_ID = "TORDENIA_0233";
            public const string UOM_GS1_MEASURE_TYPE_COMBOBOX_ID = "TORDENIA_0234";

            public const string UOM2_GS1_MEASURE_TYPE_STATIC_TEXT_ID = "TORDENIA_0235";
            public const string UOM2_GS1_MEASURE_TYPE_COMBOBOX_ID = "TORDENIA_0236";

            /// <summary>
            /// The line-number column is named LineNumBA rather than LineNum, while Name and
            /// InternalKey repeat names from other tables. Only three matrix columns follow: 0241
            /// for the attribute, 0242 for the entry option and A_01 for the linked flag. None of
            /// them corresponds to LineNumBA, Name or InternalKey.
            /// </summary>
            public const string BATCH_ATTRIBUTE_DATA_TABLE_LINE_NUMBER_COLUMN_ID = "LineNumBA";
            public const string BATCH_ATTRIBUTE_DATA_TABLE_ID = "TORDENIA_0239";
            public const string BATCH_ATTRIBUTE_DATA_TABLE_BATCH_ATTRIBUTE_COLUMN_ID = "BatchAttributeCode";
            public const string BATCH_ATTRIBUTE_DATA_TABLE_BATCH_ATTRIBUTE_NAME_COLUMN_ID = "Name";
            public const string BATCH_ATTRIBUTE_DATA_TABLE_INTERNALKEY_COLUMN_ID = "InternalKey";
            public const string BATCH_ATTRIBUTE_DATA_TABLE_VALUE_ENTRY_OPTION_COLUMN_ID = "ValueEntryOption";
            public const string BATCH_ATTRIBUTE_DATA_TABLE_IS_LINKED_TO_BATCH_COLUMN_ID = "IsLinkedToBatch";

            public const string BATCH_ATTRIBUTE_MATRIX_ID = "TORDENIA_0240";
            public const string BATCH_ATTRIBUTE_MATRIX_BATCH_ATTRIBUTE_COLUMN_ID = "TORDENIA_0241";
            public const string BATCH_ATTRIBUTE_MATRIX_VALUE_ENTRY_OPTION_COLUMN_ID = "TORDENIA_0242";
            /// <summary>
            /// This ID follows the A_ scheme rather than the four-digit sequence, and
            /// ALLERGEN_MATRIX_CAN_CONTAIN_ALLERGEN_COLUMN_ID does the same with A_02. The two must
            /// stay distinct from each other.
            /// </summary>
            public const string BATCH_ATTRIBUTE_MATRIX_IS_LINKED_TO_BATCH_COLUMN_ID = "TORDENIA_A_01";
            public const string DELETE_BATCH_ATTRIBUTE_BUTTON_ID = "TORDENIA_0243";

            public const string THREEPL_INBOUND_PRICE_STATIC_TEXT_ID = "TORDENIA_0244";
            public const string THREEPL_INBOUND_PRICE_EDIT_TEXT_ID = "TORDENIA_0245";

            public const string THREEPL_OUTBOUND_PRICE_STATIC_TEXT_ID = "TORDENIA_0246";
            public const string THREEPL_OUTBOUND_PRICE_EDIT_TEXT_ID = "TORDENIA_0247";

            public const string CATCH_WEIGHT_TOLERANCE_STATIC_TEXT_ID = "TORDENIA_0248";
            public const string CATCH_WEIGHT_TOLERANCE_EDIT_TEXT_ID = "TORDENIA_0249";

            public const string CATCH_WEIGHT_PRICE_CALCULATION_FOR_SALES_STATIC_TEXT_ID = "TORDENIA_0250";
            public const string CATCH_WEIGHT_PRICE_CALCULATION_FOR_SALES_COMBOBOX_ID = "TORDENIA_0251";

            public const string LBL_ITEM_LABEL_PRINTING_BY_PACKAGING_TYPE = "TORDENIA_0252";
            public const string CHB_ITEM_LABEL_PRINTING_BY_PACKAGING_TYPE = "TORDENIA_0253";
            public const string ADD_NON_INVENTORY_ITEM_TO_PICK_LIST_STATIC_TEXT_ID = "TORDENIA_0256";
            public const string ADD_NON_INVENTORY_ITEM_TO_PICK_LIST_CHECKBOX_ID = "TORDENIA_0257";

            /// <summary>
            /// Allergens use the same layout as batch attributes, with LineNumAL as the line
            /// column. Only AllergenCode and CanContainAllergen have matrix column IDs, which are
            /// 0260 and A_02.
            /// </summary>
            public const string ALLERGEN_DATA_TABLE_LINE_NUMBER_COLUMN_ID = "LineNumAL";
            public const string ALLERGEN_DATA_TABLE_ID = "TORDENIA_0258";
            public const string ALLERGEN_DATA_TABLE_ALLERGEN_COLUMN_ID = "AllergenCode";
            public const string ALLERGEN_DATA_TABLE_ALLERGEN_NAME_COLUMN_ID = "Name";
            public const string ALLERGEN_DATA_TABLE_INTERNALKEY_COLUMN_ID = "InternalKey";
            public const string ALLERGEN_DATA_TABLE_CAN_CONTAIN_ALLERGEN_COLUMN_ID = "CanContainAllergen";

            public const string ALLERGEN_MATRIX_ID = "TORDENIA_0259";
            public const string ALLERGEN_MATRIX_ALLERGEN_COLUMN_ID = "TORDENIA_0260";
            public const string ALLERGEN_MATRIX_CAN_CONTAIN_ALLERGEN_COLUMN_ID = "TORDENIA_A_02";
            public const string DELETE_ALLERGEN_BUTTON_ID = "TORDENIA_0261";

            public const string ITEM_STORAGE_LOCATION_TYPE_STATIC_TEXT_ID = "TORDENIA_0262";
            public const string ITEM_STORAGE_LOCATION_TYPE_COMBOBOX_ID = "TORDENIA_0263";

            /// <summary>
            /// These two constants differ in wording, one saying case and one saying piece, yet
            /// they carry the consecutive IDs 0264 and 0265 like the other label and input pairs.
            /// </summary>
            public const string CATCH_WEIGHT_SCAN_WEIGHT_EACH_CASE_STATIC_TEXT_ID = "TORDENIA_0264";
            public const string CATCH_WEIGHT_SCAN_WEIGHT_EACH_PIECE_CHECK_BOX_ID = "TORDENIA_0265";

            public const string CATCH_WEIGHT_QUANTITY_IN_CASE_STATIC_TEXT_ID = "TORDENIA_0266";
            public const string CATCH_WEIGHT_QUANTITY_IN_CASE_EDIT_TEXT_ID = "TORDENIA_0267";

            public const string CATCH_WEIGHT_RECORD_WEIGHT_DETAILS_STATIC_TEXT_ID = "TORDENIA_0268";
            public const string CATCH_WEIGHT_RECORD_WEIGHT_DETAILS_CHECK_BOX_ID = "TORDENIA_0269";

            public const string CATCH_WEIGHT_PRICE_CALCULATION_FOR_PURCHASE_STATIC_TEXT_ID = "TORDENIA_0270";
            public const string CATCH_WEIGHT_PRICE_CALCULATION_FOR_PURCHASE_COMBOBOX_ID = "TORDENIA_0271";

            public const string LBL_WEIGH_ORDER_STRATEGY_ID = "TORDENIA_0272";
            public const string CMB_WEIGH_ORDER_STRATEGY_ID = "TORDENIA_0273";

            public const string WEIGHT_CAPTURE_NEEDED_PURCHASE_STATIC_TEXT_ID = "TORDENIA_0274";
            public const string WEIGHT_CAPTURE_NEEDED_PURCHASE_CHECKBOX_ID = "TORDENIA_0275";

            /// <summary>
            /// Each default location row pairs a warehouse with a location or zone code. The data
            /// table below stores the warehouse code under TordeniaWhsCode.
            /// </summary>
            public const string DEFAULT_LOCATION_MATRIX_ID = "TORDENIA_00280";
            public const string DEFAULT_LOCATION_MATRIX_LINE_NUM_COLUMN_ID = "TORDENIA_00281";
            public const string DEFAULT_LOCATION_MATRIX_WAREHOUSE_CODE_COLUMN_ID = "TORDENIA_00282";
            public const string DEFAULT_LOCATION_MATRIX_LOCATION_CODE_COLUMN_ID = "TORDENIA_00283";
            /// <summary>
            /// This ID has two underscores after TORDENIA. Writing it by hand from its neighbours'
            /// pattern would give a different ID, so code should refer to it through this constant.
            /// </summary>
            public const string DELETE_BUTTON_DEFAULT_WAREHOUSE_LOCATION = "TORDENIA__00284";

            /// <summary>
            /// The three data columns pair with matrix columns in order: LineNum with 00281,
            /// TordeniaWhsCode with 00282 and DefaultLocationZone with 00283. The data table ID
            /// 00285 comes right after the delete button's number.
            /// </summary>
            public const string DEFAULT_LOCATION_DATA_TABLE_ID = "TORDENIA_00285";
            public const string DEFAULT_LOCATION_DATA_TABLE_LINE_NUMBER_COLUMN_ID = "LineNum";
            public const string DEFAULT_LOCATION_DATA_TABLE_PMXWAREHOUSE_CODE_COLUMN_ID = "TordeniaWhsCode";
            public const string DEFAULT_LOCATION_DATA_TABLE_LOCATION_CODE_COLUMN_ID = "DefaultLocationZone";

            /// <summary>
            /// This pair uses its own LBL and TXT numbering instead of the four-digit sequence.
            /// </summary>
            public const string LBL_BULK_PICK_QTY_ID = "TORDENIA_LBL001";
            public const string TXT_BULK_PICK_QTY_ID = "TORDENIA_TXT001";

            //only one user defined table of "master" type is allowed so in model
            //FolderD is used to fake master table and from the model it will be represented as user defined table
            public const string FOLDER_DATASET_NAME = "FolderD_";

            /// <summary>
            /// These choose-from-list IDs, 00293 and 00296, fall inside the range from 00286 to
            /// 00295 that the minimum-stock table, matrix and button use.
            /// </summary>
            public const string CARD_CODE_CHOOSE_FROM_LIST_2_ID = "TORDENIA_00293";
            public const string WHS_CODE_CHOOSE_FROM_LIST_ID = "TORDENIA_00296";

            /// <summary>
            /// The minimum-stock table has six columns, and the minimum level itself is stored as
            /// Quantity. The matrix columns pair as LineNum with 00295, InternalKey with 00288,
            /// CardCode with 00289, CardName with 00290, SboWhsCode with 00291 and Quantity with
            /// 00292. The line column therefore has the highest ID, above the delete button at
            /// 00294.
            /// </summary>
            public const string MINIMUM_STOCK_DATA_TABLE_ID = "TORDENIA_00286";
            public const string MINIMUM_STOCK_DATA_TABLE_LINE_NUMBER_COLUMN_ID = "LineNum";
            public const string MINIMUM_STOCK_DATA_TABLE_INTERNAL_KEY_COLUMN_ID = "InternalKey";
            public const string MINIMUM_STOCK_DATA_TABLE_CARD_CODE_COLUMN_ID = "CardCode";
            public const string MINIMUM_STOCK_DATA_TABLE_CARD_NAME_COLUMN_ID = "CardName";
            /// <summary>
            /// The warehouse is held as SboWhsCode here, while default locations use TordeniaWhsCode.
            /// </summary>
            public const string MINIMUM_STOCK_DATA_TABLE_WHS_COLUMN_ID = "SboWhsCode";
            public const string MINIMUM_STOCK_DATA_TABLE_MINIMUM_STOCK_LEVEL_COLUMN_ID = "Quantity";
            public const string MINIMUM_STOCK_MATRIX_ID = "TORDENIA_00287";
            public const string MINIMUM_STOCK_MATRIX_LINE_NUM_COLUMN_ID = "TORDENIA_00295";
            public const string MINIMUM_STOCK_MATRIX_INTERNAL_KEY_COLUMN_ID = "TORDENIA_00288";
            public const string MINIMUM_STOCK_MATRIX_CARD_CODE_COLUMN_ID = "TORDENIA_00289";
            public const string MINIMUM_STOCK_MATRIX_CARD_NAME_COLUMN_ID = "TORDENIA_00290";
            public const string MINIMUM_STOCK_MATRIX_WHS_COLUMN_ID = "TORDENIA_00291";
            public const string MINIMUM_STOCK_MATRIX_MINIMUM_STOCK_LEVEL_COLUMN_ID = "TORDENIA_00292";
            public const string DELETE_MINIMUM_STOCK_BUTTON_ID = "TORDENIA_00294";

            public const string LBL_IS_TORDENIA_MANAGED_ID = "TORDENIA_0297";
            public const string CB_IS_TORDENIA_MANAGED_ID = "TORDENIA_0298";

            public const string WEIGHT_CAPTURE_NEEDED_PRODUCTION_STATIC_TEXT_ID = "TORDENIA_0299";
            public const string WEIGHT_CAPTURE_NEEDED_PRODUCTION_CHECKBOX_ID = "TORDENIA_0300";

            /// <summary>
            /// This label ID has only three digits after the prefix, unlike its combo box at
            /// TORDENIA_0302.
            /// </summary>
            public const string REMAINING_QUANTITY_BY_DEFAULT_STATIC_TEXT_ID = "TORDENIA_301";
            public const string REMAINING_QUANTITY_BY_DEFAULT_COMBOBOX_ID = "TORDENIA_0302";

            /// <summary>
            /// Each row names a user-defined field in UDFName and has five more columns:
            /// AdHocMoves, CycleCount, Picking, PutAway and Reception. These pair with matrix
            /// columns 00306 to 00310 in that order, after the line column 00304 and the field
            /// column 00305.
            /// </summary>
            public const string UDF_LIST_MATRIX_ID = "TORDENIA_00303";
            public const string UDF_LIST_MATRIX_LINE_NUM_COLUMN_ID = "TORDENIA_00304";
            public const string UDF_LIST_MATRIX_UDF_COLUMN_ID = "TORDENIA_00305";
            public const string UDF_LIST_MATRIX_ADHOC_MOVES_COLUMN_ID = "TORDENIA_00306";
            public const string UDF_LIST_MATRIX_CYCLE_COUNT_COLUMN_ID = "TORDENIA_00307";
            public const string UDF_LIST_MATRIX_PICKING_COLUMN_ID = "TORDENIA_00308";
            public const string UDF_LIST_MATRIX_PUT_AWAY_COLUMN_ID = "TORDENIA_00309";
            public const string UDF_LIST_MATRIX_RECEPTION_COLUMN_ID = "TORDENIA_00310";
            /// <summary>
            /// Like the default-location delete button, this ID has two underscores after TORDENIA,
            /// so it must be taken from this constant as written.
            /// </summary>
            public const string DELETE_BUTTON_UDF_LIST = "TORDENIA__00311";

            public const string UDF_LIST_DATA_TABLE_ID = "TORDENIA_00308";
            public const string UDF_LIST_DATA_TABLE_LINE_NUMBER_COLUMN_ID = "LineNum";
            public const string UDF_LIST_DATA_TABLE_UDF_COLUMN_ID = "UDFName";
            public const string UDF_LIST_DATA_TABLE_ADHOC_MOVES_COLUMN_ID = "AdHocMoves";
            public const string UDF_LIST_DATA_TABLE_CYCLE_COUNT_COLUMN_ID = "CycleCount";
            public const string UDF_LIST_DATA_TABLE_PICKING_COLUMN_ID = "Picking";
            public const string UDF_LIST_DATA_TABLE_PUT_AWAY_COLUMN_ID = "PutAway";
            public const string UDF_LIST_DATA_TABLE_RECEPTION_COLUMN_ID = "Reception";

            /// <summary>
            /// If a sub tab is sized from its parent area with these values, a 500 by 300 area
            /// gives a sub tab of 465 by 265 whose top sits 20 lower.
            /// </summary>
            public const int SUB_TAB_WIDTH_SUBSTRACTION = 35;
            public const int SUB_TAB_HEIGHT_SUBSTRACTION = 35;
            public const int SUB_TAB_TOP_ADDITION = 20;

            /// <summary>
            /// A sub tab at left 10 plus SUB_TAB_LEFT_CONTROL puts a control inside it at 15.
            /// Adding LEFT_SUB_TAB_ADDITION moves a second column of controls to 115.
            /// </summary>
            public const int LEFT_SUB_TAB = 10;
            public const int SUB_TAB_LEFT_CONTROL = 5;

            public const int LEFT_SUB_TAB_ADDITION = 100;
            
        }
    }
}
