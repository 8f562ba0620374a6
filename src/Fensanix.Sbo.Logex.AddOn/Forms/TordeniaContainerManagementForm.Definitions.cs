/*
 * Gathers the ids of the form's items, data sources, data table columns and matrix columns, plus a
 * few integer layout values, as constants in one private static nested class. Because the class is
 * private and nested, only code inside TordeniaContainerManagementForm can read these names. Every
 * member is const, so each value is fixed at compile time and cannot be reassigned at run time.
 * The constants fall into groups: item and data source ids, data table column names with their
 * aliases, matrix column ids, positions, and date data sources.
 */
using Fensanix.Foundation.SboGui;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    public partial class TordeniaContainerManagementForm : SboForm
    {
        /// <summary>
        /// Class containing field definitions.
        /// </summary>
        private static class Definitions
        {
            #region SBO item ids

            /// <summary>
            /// SAP Business One gives its standard OK and Cancel buttons the item ids "1" and "2".
            /// These two constants therefore point at those built-in buttons, not at items the
            /// add-on creates.
            /// </summary>
            public const string OK_BUTTON_ID = "1";

            public const string CANCEL_BUTTON_ID = "2";

            /// <summary>
            /// This button id and the data table id below share the TORDENIA_000n pattern. The
            /// other add-on ids use letter codes such as _BTN_, _L_, _E_ or _C_. Item ids on one
            /// form must differ from each other, so a new item needs a suffix that is not yet
            /// taken.
            /// </summary>
            public const string DELETE_ORDER_BUTTON_ID = "TORDENIA_0001";

            public const string ITEMS_MATRIX_ID = "TORDENIA_MATRIX";

            public const string DUMMY_ID = "TORDENIA_DUMMY";

            /// <summary>
            /// SODS, PODS and DS_C are short data source ids. They do not use the TORDENIA_ prefix
            /// that the form items carry.
            /// </summary>
            public const string SALES_ORDER_DS_ID = "SODS";

            public const string PURCHASE_ORDER_DS_ID = "PODS";

            /// <summary>
            /// The column names that follow are plain words rather than TORDENIA_ ids. A data table
            /// column name only has to be unique within its own table.
            /// </summary>
            public const string ITEMS_DATA_TABLE_ID = "TORDENIA_0002";

            public const string DATA_TABLE_COL_LINENUM_ID = "LineNum";

            public const string DATA_TABLE_COL_BASEENTRY_ID = "BaseEntry";

            public const string DATA_TABLE_COL_BASEDOCNUM_ID = "BaseDocNum";

            public const string DATA_TABLE_COL_CARDCODE_ID = "CardCode";

            public const string DATA_TABLE_COL_CARDNAME_ID = "CardName";

            public const string DATA_TABLE_COL_ITEMCODE_ID = "ItemCode";

            public const string DATA_TABLE_COL_ITEMNAME_ID = "ItemName";

            public const string DATA_TABLE_COL_BASELINE_ID = "BaseLine";

            public const string DATA_TABLE_COL_TOTALVOLUME_ID = "TotalVolume";

            public const string DATA_TABLE_COL_DUEDATE_ID = "DueDate";

            public const string DATA_TABLE_COL_TOTALWEIGHT_ID = "TotalWeight";

            public const string DATA_TABLE_COL_TOTALPRICE_ID = "TotalPrice";    

            public const string DATA_TABLE_COL_TOTALQUANTITY_ID = "TotalQuantity";

            public const string DATA_TABLE_COL_TOTALOPENQUANTITY_ID = "TotalOpenQuantity";

            public const string DATA_TABLE_COL_UOM_ID = "Uom";

            public const string DATA_TABLE_COL_QTYPERUOM_ID = "QuantityPerUom";

            public const string DATA_TABLE_COL_OPENWEIGHT_ID = "OpenWeight";

            public const string DATA_TABLE_COL_OPENPRICE_ID = "OpenPrice";

            public const string DATA_TABLE_COL_OPENVOLUME_ID = "OpenVolume";

            public const string DATA_TABLE_COL_DOCTYPE_ID = "DocumentType";

            /// <summary>
            /// DocumentTypeHidden sits next to DocumentType as a separate column. Unlike
            /// DocumentType, it gets no ITEMS_DATA_TABLE_ alias in the buffered region.
            /// </summary>
            public const string DATA_TABLE_COL_DOCTYPE_HIDDEN_ID = "DocumentTypeHidden";

            public const string DATA_TABLE_COL_WHS_ID = "SapWhs";

            /// <summary>
            /// The three per-unit columns (volume, weight, price) also have no ITEMS_DATA_TABLE_
            /// alias. Code that reads them has to use these DATA_TABLE_COL_ names directly.
            /// </summary>
            public const string DATA_TABLE_COL_VOLUMEPERUNIT_ID = "VolumePerUnit";

            public const string DATA_TABLE_COL_WEIGHTPERUNIT_ID = "WeightPerUnit";

            public const string DATA_TABLE_COL_PRICEPERUNIT_ID = "PricePerUnit";

            /// <summary>
            /// The four line and close buttons share the _BTN_ code followed by a two-letter
            /// suffix.
            /// </summary>
            public const string CLOSE_BUTTON_ID = "TORDENIA_BTN_CL";   

            public const string ADD_LINE_BUTTON_ID = "TORDENIA_BTN_AD";

            public const string IMPORT_LINES_BUTTON_ID = "TORDENIA_BTN_IM";

            public const string DELETE_LINE_BUTTON_ID = "TORDENIA_BTN_DE";

            /// <summary>
            /// Each label L_nnn pairs with the edit E_nnn that has the same number. The document
            /// entry pair is 001 even though it is declared after 002 and 003.
            /// </summary>
            public const string DATE_OF_DEPARTURE_LBL_ID = "TORDENIA_L_002";

            public const string DATE_OF_ARRIVAL_LBL_ID = "TORDENIA_L_003";

            public const string DOC_ENTRY_LBL_ID = "TORDENIA_L_001";

            public const string CODE_LBL_ID = "TORDENIA_L_004";

            public const string DESCRIPTION_LBL_ID = "TORDENIA_L_005";

            public const string STATUS_LBL_ID = "TORDENIA_L_006";

            public const string TYPE_LBL_ID = "TORDENIA_L_007";

            public const string VOLUME_LBL_ID = "TORDENIA_L_008";

            public const string DOCUMENT_LBL_ID = "TORDENIA_L_009";

            public const string TOTAL_VOLUME_LBL_ID = "TORDENIA_L_010";

            public const string MAX_WEIGHT_LBL_ID = "TORDENIA_L_011";

            public const string TOTAL_WEIGHT_LBL_ID = "TORDENIA_L_012";

            public const string MAX_PRICE_LBL_ID = "TORDENIA_L_013";

            public const string TOTAL_PRICE_LBL_ID = "TORDENIA_L_014";

            /// <summary>
            /// The currency label L_015 has no E_015 edit among these constants. The edit numbering
            /// jumps from E_014 to E_016.
            /// </summary>
            public const string CURRENCY_LBL_ID = "TORDENIA_L_015";

            public const string TOTAL_OPEN_VOLUME_LBL_ID = "TORDENIA_L_016";

            public const string TOTAL_OPEN_WEIGHT_LBL_ID = "TORDENIA_L_017";

            public const string TOTAL_OPEN_PRICE_LBL_ID = "TORDENIA_L_018";

            public const string DATE_OF_DEPARTURE_EDIT_ID = "TORDENIA_E_002";

            public const string DATE_OF_ARRIVAL_EDIT_ID = "TORDENIA_E_003";

            public const string DOC_ENTRY_EDIT_ID = "TORDENIA_E_001";

            public const string CODE_EDIT_ID = "TORDENIA_E_004";

            public const string DESCRIPTION_EDIT_ID = "TORDENIA_E_005";

            public const string STATUS_EDIT_ID = "TORDENIA_E_006";

            public const string TYPE_EDIT_ID = "TORDENIA_E_007";

            public const string VOLUME_EDIT_ID = "TORDENIA_E_008";

            /// <summary>
            /// Edits with an A suffix (E_008A, E_009A, E_011A, E_021A) share their number with a
            /// main edit. They have no label of their own.
            /// </summary>
            public const string VOLUME_UOM_EDIT_ID = "TORDENIA_E_008A";

            public const string DOCUMENT_EDIT_ID = "TORDENIA_E_009";

            public const string DOCUMENT_TORDENIA_EDIT_ID = "TORDENIA_E_009A";

            public const string TOTAL_VOLUME_EDIT_ID = "TORDENIA_E_010";

            public const string MAX_WEIGHT_EDIT_ID = "TORDENIA_E_011";

            public const string WEIGHT_UOM_EDIT_ID = "TORDENIA_E_011A";

            public const string TOTAL_WEIGHT_EDIT_ID = "TORDENIA_E_012";

            public const string MAX_PRICE_EDIT_ID = "TORDENIA_E_013";

            public const string TOTAL_PRICE_EDIT_ID = "TORDENIA_E_014";

            public const string TOTAL_OPEN_VOLUME_EDIT_ID = "TORDENIA_E_016";

            public const string TOTAL_OPEN_WEIGHT_EDIT_ID = "TORDENIA_E_017";

            public const string TOTAL_OPEN_PRICE_EDIT_ID = "TORDENIA_E_018";

            /// <summary>
            /// From 019 on, the constant names start with TXT_, LBL_ or CMB_ instead of ending in
            /// _EDIT_ID or _LBL_ID. The pairing is unchanged: TXT_ and CMB_ ids use E_, LBL_ ids
            /// use L_, with matching numbers up to 035.
            /// </summary>
            public const string TXT_EXPEDITION_NUMBER = "TORDENIA_E_019";

            public const string LBL_EXPEDITION_NUMBER = "TORDENIA_L_019";

            public const string TXT_NUMBER_OF_PACKAGES = "TORDENIA_E_020";

            public const string LBL_NUMBER_OF_PACKAGES = "TORDENIA_L_020";

            public const string TXT_CARD_CODE = "TORDENIA_E_021";

            public const string LBL_CARD_CODE = "TORDENIA_L_021";

            /// <summary>
            /// The card name edit is E_021A, the second edit under the card code label L_021.
            /// </summary>
            public const string TXT_CARD_NAME = "TORDENIA_E_021A";

            public const string CMB_SHIPPING_TYPE = "TORDENIA_E_022";

            public const string LBL_SHIPPING_TYPE = "TORDENIA_L_022";

            public const string CMB_INCIDENT_TYPE = "TORDENIA_E_023";

            public const string LBL_INCIDENT_TYPE = "TORDENIA_L_023";

            /// <summary>
            /// From 024 to 027 the names add an _ID ending. The label and combo numbers still
            /// match, for example L_024 with E_024.
            /// </summary>
            public const string LBL_SHIPPING_STATUS_ID = "TORDENIA_L_024";

            public const string CMB_SHIPPING_STATUS_ID = "TORDENIA_E_024";

            public const string LBL_PORT_OF_ORIGIN_ID = "TORDENIA_L_025";

            public const string CMB_PORT_OF_ORIGIN_ID = "TORDENIA_E_025";

            public const string LBL_PORT_OF_DESTINATION_ID = "TORDENIA_L_026";

            public const string CMB_PORT_OF_DESTINATION_ID = "TORDENIA_E_026";

            public const string LBL_DELIVERY_TYPE_ID = "TORDENIA_L_027";

            public const string CMB_DELIVERY_TYPE_ID = "TORDENIA_E_027";

            public const string TXT_VOYAGE_DAYS = "TORDENIA_E_028";

            public const string LBL_VOYAGE_DAYS = "TORDENIA_L_028";

            public const string TXT_ETA_PORT = "TORDENIA_E_029";

            public const string LBL_ETA_PORT = "TORDENIA_L_029";

            public const string TXT_REPORT_EMPTY = "TORDENIA_E_030";

            public const string LBL_REPORT_EMPTY = "TORDENIA_L_030";

            public const string TXT_BILL_OF_LADING_NUMBER = "TORDENIA_E_031";

            public const string LBL_BILL_OF_LADING_NUMBER = "TORDENIA_L_031";

            public const string TXT_POD_REF = "TORDENIA_E_032";

            public const string LBL_POD_REF = "TORDENIA_L_032";

            public const string TXT_ACTUAL_DEHIRE_DATE = "TORDENIA_E_033";

            public const string LBL_ACTUAL_DEHIRE_DATE = "TORDENIA_L_033";

            public const string TXT_ACTUAL_ARRIVAL_TO_PORT_DATE = "TORDENIA_E_034";

            public const string LBL_ACTUAL_ARRIVAL_TO_PORT_DATE = "TORDENIA_L_034";

            public const string TXT_ACTUAL_DELIVERY_DATE = "TORDENIA_E_035";

            public const string LBL_ACTUAL_DELIVERY_DATE = "TORDENIA_L_035";

            /// <summary>
            /// The four ids ending CL_01 to CL_04 are numbered apart from the items. The linked
            /// button LI_01 and the DS_C data source sit among them.
            /// </summary>
            public const string CFL_SALES_ORDER_ID = "TORDENIA_CL_01";

            public const string CFL_PURCHASE_ORDER_ID = "TORDENIA_CL_02";

            public const string LINKED_BUTTON_CUSTOMER_CARD_CODE_ID = "TORDENIA_LI_01";

            public const string DS_CUSTOMER_ID = "DS_C";

            public const string CFL_CUSTOMER_ID = "TORDENIA_CL_03";

            public const string CFL_SUPPLIER_ID = "TORDENIA_CL_04";

            #endregion

            #region Buffered klist items

            /// <summary>
            /// Each alias is defined from its DATA_TABLE_COL_ constant rather than from a literal.
            /// Changing one of those literals changes the alias with it, so both names always hold
            /// the same column name.
            /// </summary>
            public const string ITEMS_DATA_TABLE_LINE_NUM_COLUMN_ID = DATA_TABLE_COL_LINENUM_ID;

            public const string ITEMS_DATA_TABLE_BASEENTRY_COLUMN_ID = DATA_TABLE_COL_BASEENTRY_ID;

            public const string ITEMS_DATA_TABLE_BASELINE_COLUMN_ID = DATA_TABLE_COL_BASELINE_ID;

            public const string ITEMS_DATA_TABLE_BASEDOCNUM_COLUMN_ID = DATA_TABLE_COL_BASEDOCNUM_ID;

            public const string ITEMS_DATA_TABLE_CARDCODE_COLUMN_ID = DATA_TABLE_COL_CARDCODE_ID;

            public const string ITEMS_DATA_TABLE_CARDNAME_COLUMN_ID = DATA_TABLE_COL_CARDNAME_ID;

            public const string ITEMS_DATA_TABLE_ITEMCODE_COLUMN_ID = DATA_TABLE_COL_ITEMCODE_ID;    

            public const string ITEMS_DATA_TABLE_ITEMNAME_COLUMN_ID = DATA_TABLE_COL_ITEMNAME_ID;

            public const string ITEMS_DATA_TABLE_TOTALVOLUME_COLUMN_ID = DATA_TABLE_COL_TOTALVOLUME_ID;

            public const string ITEMS_DATA_TABLE_DUEDATE_COLUMN_ID = DATA_TABLE_COL_DUEDATE_ID;

            public const string ITEMS_DATA_TABLE_TOTALWEIGHT_COLUMN_ID = DATA_TABLE_COL_TOTALWEIGHT_ID;

            public const string ITEMS_DATA_TABLE_TOTALPRICE_COLUMN_ID = DATA_TABLE_COL_TOTALPRICE_ID;

            public const string ITEMS_DATA_TABLE_TOTALQUANTITY_COLUMN_ID = DATA_TABLE_COL_TOTALQUANTITY_ID;

            public const string ITEMS_DATA_TABLE_TOTALOPENQUANTITY_COLUMN_ID = DATA_TABLE_COL_TOTALOPENQUANTITY_ID;

            public const string ITEMS_DATA_TABLE_UOM_COLUMN_ID = DATA_TABLE_COL_UOM_ID;

            public const string ITEMS_DATA_TABLE_QTYPERUOM_COLUMN_ID = DATA_TABLE_COL_QTYPERUOM_ID;

            public const string ITEMS_DATA_TABLE_OPENWEIGHT_COLUMN_ID = DATA_TABLE_COL_OPENWEIGHT_ID;

            public const string ITEMS_DATA_TABLE_OPENPRICE_COLUMN_ID = DATA_TABLE_COL_OPENPRICE_ID;

            public const string ITEMS_DATA_TABLE_OPENVOLUME_COLUMN_ID = DATA_TABLE_COL_OPENVOLUME_ID;

            /// <summary>
            /// Only 21 of the DATA_TABLE_COL_ columns get an alias here. That count matches the 21
            /// matrix columns C_000 to C_020 below.
            /// </summary>
            public const string ITEMS_DATA_TABLE_DOCUMENTTYPE_COLUMN_ID = DATA_TABLE_COL_DOCTYPE_ID;

            public const string ITEMS_DATA_TABLE_WHS_COLUMN_ID = DATA_TABLE_COL_WHS_ID;

            #endregion

            #region Matrix klist items

            /// <summary>
            /// Each matrix column id below has an ITEMS_DATA_TABLE_ alias with the same name part,
            /// for example LINE_NUM. The numeric suffixes do not follow the alias declaration
            /// order, so a column's suffix does not give the position of its data table column.
            /// </summary>
            public const string ITEMS_MATRIX_LINE_NUM_COLUMN_ID = "TORDENIA_C_000";

            public const string ITEMS_MATRIX_BASE_ENTRY_COLUMN_ID = "TORDENIA_C_001";

            public const string ITEMS_MATRIX_BASEDOCNUM_COLUMN_ID = "TORDENIA_C_002";

            public const string ITEMS_MATRIX_CARDCODE_COLUMN_ID = "TORDENIA_C_003";

            public const string ITEMS_MATRIX_CARDNAME_COLUMN_ID = "TORDENIA_C_004";

            public const string ITEMS_MATRIX_TOTALVOLUME_COLUMN_ID = "TORDENIA_C_005";

            public const string ITEMS_MATRIX_DUEDATE_COLUMN_ID = "TORDENIA_C_006";

            /// <summary>
            /// BaseLine is C_007 here, although its alias comes third in the buffered region.
            /// ItemCode and ItemName follow it as C_008 and C_009.
            /// </summary>
            public const string ITEMS_MATRIX_BASE_LINE_COLUMN_ID = "TORDENIA_C_007";

            public const string ITEMS_MATRIX_ITEMCODE_COLUMN_ID = "TORDENIA_C_008";

            public const string ITEMS_MATRIX_ITEMNAME_COLUMN_ID = "TORDENIA_C_009";

            public const string ITEMS_MATRIX_TOTALWEIGHT_COLUMN_ID = "TORDENIA_C_010";

            public const string ITEMS_MATRIX_TOTALPRICE_COLUMN_ID = "TORDENIA_C_011";    

            public const string ITEMS_MATRIX_TOTALQUANTITY_COLUMN_ID = "TORDENIA_C_012";

            public const string ITEMS_MATRIX_UOM_COLUMN_ID = "TORDENIA_C_013";

            public const string ITEMS_MATRIX_QTYPERUOM_COLUMN_ID = "TORDENIA_C_014";

            public const string ITEMS_MATRIX_OPENWEIGHT_COLUMN_ID = "TORDENIA_C_015";

            public const string ITEMS_MATRIX_OPENPRICE_COLUMN_ID = "TORDENIA_C_016";

            public const string ITEMS_MATRIX_OPENVOLUME_COLUMN_ID = "TORDENIA_C_017";

            /// <summary>
            /// TotalOpenQuantity is C_018, after the three open-value columns C_015 to C_017. In
            /// the buffered region its alias comes right after TotalQuantity.
            /// </summary>
            public const string ITEMS_MATRIX_TOTALOPENQUANTITY_COLUMN_ID = "TORDENIA_C_018";

            public const string ITEMS_MATRIX_DOCUMENTTYPE_COLUMN_ID = "TORDENIA_C_019";

            public const string ITEMS_MATRIX_WHS_COLUMN_ID = "TORDENIA_C_020";

            #endregion

            #region Positions

            /// <summary>
            /// Labels start at x 420 and are 55 wide, so they end at 475. That leaves a 5-unit gap
            /// before edits start at 480. An edit 100 wide then ends at 580.
            /// </summary>
            public const int RIGHT_LOCATION_FOR_LABEL = 420;

            public const int RIGHT_LOCATION_FOR_EDIT = 480;

            /// <summary>
            /// Labels and edits have the same height of 14. A label and an edit placed at the same
            /// top therefore line up on one row.
            /// </summary>
            public const int LABEL_HEIGHT = 14;

            public const int EDIT_HEIGHT = 14;

            public const int EDIT_WIDTH = 100;

            public const int LABEL_WIDTH = 55;

            #endregion

            /// <summary>
            /// The seven user data source ids run TORDENIA_DT_1 to TORDENIA_DT_7. Their numbers do
            /// not follow the edit numbers: the report-empty edit is E_030, but its source here is
            /// DT_4.
            /// </summary>
            public const string USER_DATA_SOURCE_DUE_DATE = "TORDENIA_DT_1";
            public const string USER_DATA_SOURCE_ETA = "TORDENIA_DT_2";
            public const string USER_DATA_SOURCE_ETA_PORT = "TORDENIA_DT_3";
            public const string USER_DATA_SOURCE_REPORT_EMPTY = "TORDENIA_DT_4";
            /// <summary>
            /// The three actual dates (dehire, arrival to port, delivery) each take one of the last
            /// three sources, in the same order as their edits TORDENIA_E_033 to TORDENIA_E_035.
            /// </summary>
            public const string USER_DATA_SOURCE_ACTUAL_DEHIRE = "TORDENIA_DT_5";
            public const string USER_DATA_SOURCE_ACTUAL_ARRIVAL = "TORDENIA_DT_6";
            public const string USER_DATA_SOURCE_ACTUAL_DELIVERY = "TORDENIA_DT_7";
        }
    }
}
