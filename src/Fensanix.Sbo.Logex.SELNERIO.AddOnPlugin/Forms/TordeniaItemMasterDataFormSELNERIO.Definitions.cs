/*
 * Holds the ids and pixel values for the supplier purchase-price tab that the partial form class
 * adds to the item master form. It covers layout sizes, ids of controls the system form already
 * has, pane levels, ids of the added tab and its controls, and ids of user data sources. The other
 * partial file switches on the checkbox ids below as string literals, so those literals and these
 * constants must change together. Price controls come in five numbered record blocks and one
 * default block, each with the same ten value fields. Data sources are grouped by field, with one
 * entry per record and one for the default.
 */
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Sbo.Logex.SELNERIO.AddOnPlugin.Definitions;
using SAPbobsCOM;
using SAPbouiCOM;
using Item = SAPbouiCOM.Item;

namespace Fensanix.Sbo.Logex.SELNERIO.AddOnPlugin.Forms
{
    public partial class TordeniaItemMasterDataFormSELNERIO : SboForm
    {
        /// <summary>
        /// Identifiers and layout numbers for the supplier purchase-price tab on the item master
        /// form. Every item and data source id must be unique within the form, so a new control
        /// needs a fresh number in the sequence rather than a reused one.
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// Tolerance for comparing quantities held as doubles, so that a stored value that
            /// differs from another only by rounding is treated as equal instead of failing an
            /// exact comparison.
            /// </summary>
            public const double QTY_EPSILON = 0.0000001;

            /// <summary>
            /// Layout values are in form pixels. The form is widened by this amount beyond its
            /// default width to make room for the added tab's columns.
            /// </summary>
            public const int EXTRA_WIDTH_FORM = 200;
            /// <summary>
            /// With EXTRA_WIDTH_FORM added, the widened form is 700 + 200 = 900 pixels wide. The
            /// height is not changed by anything in this class.
            /// </summary>
            public const int DEFAULT_WIDTH_FORM = 700;
            public const int DEFAULT_HEIGHT_FORM = 470;
            /// <summary>
            /// A label at this left offset with WIDTH_STATIC_FIELD of 150 ends at 160, leaving 40
            /// pixels before LEFT_EDIT_FIELD.
            /// </summary>
            public const int LEFT_STATIC_TEXT = 10;
            /// <summary>
            /// An edit field starting here with WIDTH_EDIT_FIELD of 150 ends at 350, which is left
            /// of both LEFT_BARCODE_EDIT_TEXT and EXTRA_LEFT. Widening it past 157 pixels would
            /// make it run into controls placed at LEFT_BARCODE_EDIT_TEXT.
            /// </summary>
            public const int LEFT_EDIT_FIELD = 200;
            public const int WIDTH_EDIT_FIELD = 150;
            /// <summary>
            /// When edit fields are stacked by VERTICAL_SPACE_BETWEEN_ITEMS, a height of 14 leaves
            /// a one-pixel gap. Any height above 15 would make stacked fields overlap.
            /// </summary>
            public const int HEIGHT_EDIT_FIELD = 14;
            /// <summary>
            /// These two sizes are used together for a matrix control. Changing one alone distorts
            /// its shape.
            /// </summary>
            public const int HEIGHT_MATRIX = 90;
            public const int WIDTH_MATRIX = 265;
            public const int VERTICAL_SPACE_BETWEEN_ITEMS = 15;
            /// <summary>
            /// This left position and EXTRA_LEFT sit a few pixels apart, so controls placed from
            /// one line up just beside those placed from the other.
            /// </summary>
            public const int LEFT_BARCODE_EDIT_TEXT = 357;
            /// <summary>
            /// Controls placed from this offset start 10 pixels past the end of an edit field at
            /// LEFT_EDIT_FIELD, because 200 + 150 = 350.
            /// </summary>
            public const int EXTRA_LEFT = 360;
            /// <summary>
            /// This gap is separate from COLUMN_SPACER. Buttons and grid columns can therefore be
            /// spaced independently.
            /// </summary>
            public const int BUTTON_SPACER = 7;
            public const int WIDTH_STATIC_FIELD = 150;
            /// <summary>
            /// Each grid column takes this width plus COLUMN_SPACER. So the fourth column starts 3
            /// × 74 = 222 pixels right of the first.
            /// </summary>
            public const int COLUMN_WIDTH = 70;
            /// <summary>
            /// The grid of price records starts at this top offset on the tab. Each row below it
            /// moves down by VERTICAL_SPACE_BETWEEN_ITEMS.
            /// </summary>
            public const int TOP_GRID = 95;
            /// <summary>
            /// Horizontal gap between adjacent grid columns. Each column therefore takes
            /// COLUMN_WIDTH plus this, 70 + 4 = 74 pixels.
            /// </summary>
            public const int COLUMN_SPACER = 4;


            /// <summary>
            /// These short numeric ids address controls the system form already contains. They must
            /// match that form exactly, or lookups by id fail.
            /// </summary>
            public const string OK_BUTTON_ID = "1";
            /// <summary>
            /// Like the OK id above, this one addresses a control on the system form, not one this
            /// class creates.
            /// </summary>
            public const string CANCEL_BUTTON_ID = "2";
            public const string ITEM_CODE_EDIT_TEXT_ID = "5";
            public const string BARCODE_EDIT_TEXT_ID = "107";
            public const string SUPPLIER_CAT_NUM_EDIT_TEXT_ID = "18";
            public const string REF_SUPPLIER_DESCRIPTION_STATIC_TEXT_ID = "60";
            public const string INVENTORY_UOM_EDIT_TEXT_ID = "251";
            public const string INVENTORY_UOM_STATIC_TEXT_ID = "84";
            public const string SALES_UOM_EDIT_TEXT_ID = "55";
            public const string PURCHASE_UOM_EDIT_TEXT_ID = "20";
            /// <summary>
            /// The column ids below belong to this matrix. They identify columns only within it,
            /// which is why one of them matches the OK button id without conflict.
            /// </summary>
            public const string INVENTORY_MATRIX_ID = "28";
            public const string INVENTORY_MATRIX_WAREHOUSE_CODE_COLUMN_ID = "1";
            public const string INVENTORY_MATRIX_WAREHOUSE_QTY_COLUMN_ID = "7";
            public const string INVENTORY_MATRIX_CONFIRMED_QTY_COLUMN_ID = "6";
            public const string INVENTORY_MATRIX_ORDERED_QTY_COLUMN_ID = "5";
            public const string INVENTORY_MATRIX_AVAILABLE_QTY_COLUMN_ID = "51";
            /// <summary>
            /// Tab ids from the system form. Added tabs need them so they can be placed or linked
            /// next to the existing tabs.
            /// </summary>
            public const string REMARKS_TAB_CONTROL_ID = "9";
            public const string LINK_TAB_CONTROL_ID = "163";
            public const string SALES_DATA_TAB_CONTROL_ID = "4";
            /// <summary>
            /// Pane levels decide which controls show for which tab. Each added tab needs its own
            /// value that no other tab on the form uses, which is why these run 10 to 14.
            /// </summary>
            public const int GENERAL_PANE_LEVEL_ID = 6;
            /// <summary>
            /// The general level of 6 lies outside the 10 to 14 range of the added tabs, so
            /// controls on the general pane never show on an added tab.
            /// </summary>
            public const int FENSANIX_PANE_LEVEL_VALUE = 10;
            public const int FENSANIX2_PANE_LEVEL_VALUE = 11;
            public const int FENSANIX3_PANE_LEVEL_VALUE = 12;
            public const int FENSANIX_UOM_PANE_LEVEL_VALUE = 13;
            public const int SELNERIO_PRICES_PANE_LEVEL_VALUE = 14;
            /// <summary>
            /// Ids of added tabs and controls carry a TORDENIA prefix, which keeps them apart from the
            /// form's own numeric ids.
            /// </summary>
            public const string FENSANIX_TAB_CONTROL_ID = "TORDENIA_00001";
            /// <summary>
            /// These two tab ids use a shorter numeric suffix than the first one. Each id string
            /// must still differ from every other on the form.
            /// </summary>
            public const string FENSANIX2_TAB_CONTROL_ID = "TORDENIA_0130";
            public const string FENSANIX3_TAB_CONTROL_ID = "TORDENIA_0190";
            /// <summary>
            /// The price tab opens the TORDENIA_M_ sequence at 001. Every control and data source
            /// on that tab continues from this prefix.
            /// </summary>
            public const string SELNERIO_PRICES_TAB_CONTROL_ID = "TORDENIA_M_001";

            // Combobox for supplier
            public const string CMB_SUPPLIER_ID = "TORDENIA_M_002";
            /// <summary>
            /// The label and the supplier combobox take the next two numbers after the combobox id.
            /// The period labels then continue at 004.
            /// </summary>
            public const string LBL_SUPPLIER_ID = "TORDENIA_M_003";

            /// <summary>
            /// Eleven labels, numbered 004 to 014, one for each column a record block holds. This
            /// is the ten value fields plus the default-price checkbox, in the same order as the
            /// record blocks.
            /// </summary>
            public const string LBL_PERIOD_FROM_ID = "TORDENIA_M_004";
            public const string LBL_PERIOD_TO_ID = "TORDENIA_M_005";
            public const string LBL_GROSS_PURCHASE_PRICE_ID = "TORDENIA_M_006";
            public const string LBL_QTY_DISCOUNT_QTY_ID = "TORDENIA_M_007";
            public const string LBL_QTY_DISCOUNT_DISCOUNT_ID = "TORDENIA_M_008";
            public const string LBL_QTY_DISCOUNT_COST_ID = "TORDENIA_M_009";
            public const string LBL_NET_PURCHASE_PRICE_ID = "TORDENIA_M_010";
            public const string LBL_TRANSPORT_ID = "TORDENIA_M_011";
            public const string LBL_COSTS_ID = "TORDENIA_M_012";
            public const string LBL_LANDED_COST_ID = "TORDENIA_M_013";
            public const string LBL_DEFAULT_PRICE_ID = "TORDENIA_M_014";

            // 1st record
            public const string TXT1_PERIOD_FROM_ID = "TORDENIA_M_015";
            public const string TXT1_PERIOD_TO_ID = "TORDENIA_M_016";
            public const string TXT1_GROSS_PURCHASE_PRICE_ID = "TORDENIA_M_017";
            public const string TXT1_QTY_DISCOUNT_QTY_ID = "TORDENIA_M_018";
            public const string TXT1_QTY_DISCOUNT_DISCOUNT_ID = "TORDENIA_M_019";
            public const string TXT1_QTY_DISCOUNT_COST_ID = "TORDENIA_M_020";
            public const string TXT1_NET_PURCHASE_PRICE_ID = "TORDENIA_M_021";
            public const string TXT1_TRANSPORT_ID = "TORDENIA_M_022";
            public const string TXT1_COSTS_ID = "TORDENIA_M_023";
            public const string TXT1_LANDED_COST_ID = "TORDENIA_M_024";
            /// <summary>
            /// This checkbox id appears as a literal case in UpdateDefaultData. Selecting it copies
            /// the record-1 text boxes into the default fields.
            /// </summary>
            public const string CB1_DEFAULT_PRICE_ID = "TORDENIA_M_025";

            // 2nd record
            public const string TXT2_PERIOD_FROM_ID = "TORDENIA_M_026";
            public const string TXT2_PERIOD_TO_ID = "TORDENIA_M_027";
            public const string TXT2_GROSS_PURCHASE_PRICE_ID = "TORDENIA_M_028";
            public const string TXT2_QTY_DISCOUNT_QTY_ID = "TORDENIA_M_029";
            public const string TXT2_QTY_DISCOUNT_DISCOUNT_ID = "TORDENIA_M_030";
            public const string TXT2_QTY_DISCOUNT_COST_ID = "TORDENIA_M_031";
            public const string TXT2_NET_PURCHASE_PRICE_ID = "TORDENIA_M_032";
            public const string TXT2_TRANSPORT_ID = "TORDENIA_M_033";
            public const string TXT2_COSTS_ID = "TORDENIA_M_034";
            public const string TXT2_LANDED_COST_ID = "TORDENIA_M_035";
            /// <summary>
            /// The matching literal in UpdateDefaultData copies the record-2 text boxes. It is 11
            /// numbers past the record-1 checkbox, as the block layout requires.
            /// </summary>
            public const string CB2_DEFAULT_PRICE_ID = "TORDENIA_M_036";

            // 3rd record
            public const string TXT3_PERIOD_FROM_ID = "TORDENIA_M_037";
            public const string TXT3_PERIOD_TO_ID = "TORDENIA_M_038";
            public const string TXT3_GROSS_PURCHASE_PRICE_ID = "TORDENIA_M_039";
            public const string TXT3_QTY_DISCOUNT_QTY_ID = "TORDENIA_M_040";
            public const string TXT3_QTY_DISCOUNT_DISCOUNT_ID = "TORDENIA_M_041";
            public const string TXT3_QTY_DISCOUNT_COST_ID = "TORDENIA_M_042";
            public const string TXT3_NET_PURCHASE_PRICE_ID = "TORDENIA_M_043";
            public const string TXT3_TRANSPORT_ID = "TORDENIA_M_044";
            public const string TXT3_COSTS_ID = "TORDENIA_M_045";
            public const string TXT3_LANDED_COST_ID = "TORDENIA_M_046";
            /// <summary>
            /// UpdateDefaultData uses the same literal to copy the record-3 text boxes.
            /// </summary>
            public const string CB3_DEFAULT_PRICE_ID = "TORDENIA_M_047";

            // 4th record
            public const string TXT4_PERIOD_FROM_ID = "TORDENIA_M_048";
            public const string TXT4_PERIOD_TO_ID = "TORDENIA_M_049";
            public const string TXT4_GROSS_PURCHASE_PRICE_ID = "TORDENIA_M_050";
            public const string TXT4_QTY_DISCOUNT_QTY_ID = "TORDENIA_M_051";
            public const string TXT4_QTY_DISCOUNT_DISCOUNT_ID = "TORDENIA_M_052";
            public const string TXT4_QTY_DISCOUNT_COST_ID = "TORDENIA_M_053";
            public const string TXT4_NET_PURCHASE_PRICE_ID = "TORDENIA_M_054";
            public const string TXT4_TRANSPORT_ID = "TORDENIA_M_055";
            public const string TXT4_COSTS_ID = "TORDENIA_M_056";
            public const string TXT4_LANDED_COST_ID = "TORDENIA_M_057";
            /// <summary>
            /// UpdateDefaultData uses the same literal to copy the record-4 text boxes.
            /// </summary>
            public const string CB4_DEFAULT_PRICE_ID = "TORDENIA_M_058";

            // 5th record
            public const string TXT5_PERIOD_FROM_ID = "TORDENIA_M_059";
            public const string TXT5_PERIOD_TO_ID = "TORDENIA_M_060";
            public const string TXT5_GROSS_PURCHASE_PRICE_ID = "TORDENIA_M_061";
            public const string TXT5_QTY_DISCOUNT_QTY_ID = "TORDENIA_M_062";
            public const string TXT5_QTY_DISCOUNT_DISCOUNT_ID = "TORDENIA_M_063";
            public const string TXT5_QTY_DISCOUNT_COST_ID = "TORDENIA_M_064";
            public const string TXT5_NET_PURCHASE_PRICE_ID = "TORDENIA_M_065";
            public const string TXT5_TRANSPORT_ID = "TORDENIA_M_066";
            public const string TXT5_COSTS_ID = "TORDENIA_M_067";
            public const string TXT5_LANDED_COST_ID = "TORDENIA_M_068";
            /// <summary>
            /// UpdateDefaultData uses the same literal to copy the record-5 text boxes. It is the
            /// last of the five checkbox cases.
            /// </summary>
            public const string CB5_DEFAULT_PRICE_ID = "TORDENIA_M_069";

            // Default record
            public const string TXT_DEFAULT_PERIOD_FROM_ID = "TORDENIA_M_070";
            public const string TXT_DEFAULT_PERIOD_TO_ID = "TORDENIA_M_071";
            public const string TXT_DEFAULT_GROSS_PURCHASE_PRICE_ID = "TORDENIA_M_072";
            public const string TXT_DEFAULT_QTY_DISCOUNT_QTY_ID = "TORDENIA_M_073";
            public const string TXT_DEFAULT_QTY_DISCOUNT_DISCOUNT_ID = "TORDENIA_M_074";
            public const string TXT_DEFAULT_QTY_DISCOUNT_COST_ID = "TORDENIA_M_075";
            public const string TXT_DEFAULT_NET_PURCHASE_PRICE_ID = "TORDENIA_M_076";
            public const string TXT_DEFAULT_TRANSPORT_ID = "TORDENIA_M_077";
            public const string TXT_DEFAULT_COSTS_ID = "TORDENIA_M_078";
            public const string TXT_DEFAULT_LANDED_COST_ID = "TORDENIA_M_079";
            /// <summary>
            /// This id is not one of the cases in UpdateDefaultData. Passing it falls through to
            /// the global-default branch, which changes the fields only when global defaults are
            /// on.
            /// </summary>
            public const string CB_DEFAULT_DEFAULT_PRICE_ID = "TORDENIA_M_080";

            // Supplier currency
            public const string TXT_SUPPLIER_CURRENCY_ID = "TORDENIA_M_081";
            public const string LBL_SUPPLIER_CURRENCY_ID = "TORDENIA_M_082";

            // Hidden
            public const string CB_DEFAULT_PRICE_HIDDEN_ID = "TORDENIA_M_083";

            // USER DATA SOURCE_IDs
            public const string USER_DATA_SOURCE_FROM_DATE_1 = "TORDENIA_M_DS01";
            public const string USER_DATA_SOURCE_FROM_DATE_2 = "TORDENIA_M_DS02";
            public const string USER_DATA_SOURCE_FROM_DATE_3 = "TORDENIA_M_DS03";
            public const string USER_DATA_SOURCE_FROM_DATE_4 = "TORDENIA_M_DS04";
            public const string USER_DATA_SOURCE_FROM_DATE_5 = "TORDENIA_M_DS05";
            public const string USER_DATA_SOURCE_FROM_DATE_DEFAULT = "TORDENIA_M_DS06";
            public const string USER_DATA_SOURCE_TO_DATE_1 = "TORDENIA_M_DS07";
            public const string USER_DATA_SOURCE_TO_DATE_2 = "TORDENIA_M_DS08";
            public const string USER_DATA_SOURCE_TO_DATE_3 = "TORDENIA_M_DS09";
            public const string USER_DATA_SOURCE_TO_DATE_4 = "TORDENIA_M_DS10";
            public const string USER_DATA_SOURCE_TO_DATE_5 = "TORDENIA_M_DS11";
            public const string USER_DATA_SOURCE_TO_DATE_DEFAULT = "TORDENIA_M_DS12";
            /// <summary>
            /// The gross price group takes numbers 13 to 18 and keeps the six-per-group order.
            /// Adding a record would shift every later group, so new entries belong at the end.
            /// </summary>
            public const string USER_DATA_SOURCE_GROSS_PRICE_1 = "TORDENIA_M_DS13";
            public const string USER_DATA_SOURCE_GROSS_PRICE_2 = "TORDENIA_M_DS14";
            public const string USER_DATA_SOURCE_GROSS_PRICE_3 = "TORDENIA_M_DS15";
            public const string USER_DATA_SOURCE_GROSS_PRICE_4 = "TORDENIA_M_DS16";
            public const string USER_DATA_SOURCE_GROSS_PRICE_5 = "TORDENIA_M_DS17";
            public const string USER_DATA_SOURCE_GROSS_PRICE_DEFAULT = "TORDENIA_M_DS18";
            public const string USER_DATA_SOURCE_NET_PRICE_1 = "TORDENIA_M_DS19";
            public const string USER_DATA_SOURCE_NET_PRICE_2 = "TORDENIA_M_DS20";
            public const string USER_DATA_SOURCE_NET_PRICE_3 = "TORDENIA_M_DS21";
            public const string USER_DATA_SOURCE_NET_PRICE_4 = "TORDENIA_M_DS22";
            public const string USER_DATA_SOURCE_NET_PRICE_5 = "TORDENIA_M_DS23";
            public const string USER_DATA_SOURCE_NET_PRICE_DEFAULT = "TORDENIA_M_DS24";
            public const string USER_DATA_SOURCE_LANDED_COST_1 = "TORDENIA_M_DS25";
            public const string USER_DATA_SOURCE_LANDED_COST_2 = "TORDENIA_M_DS26";
            public const string USER_DATA_SOURCE_LANDED_COST_3 = "TORDENIA_M_DS27";
            public const string USER_DATA_SOURCE_LANDED_COST_4 = "TORDENIA_M_DS28";
            public const string USER_DATA_SOURCE_LANDED_COST_5 = "TORDENIA_M_DS29";
            public const string USER_DATA_SOURCE_LANDED_COST_DEFAULT = "TORDENIA_M_DS30";
            /// <summary>
            /// The discount, cost, transport and cost-percent groups follow the same six-entry
            /// pattern. The word PERCENT appears only in these group names and does not change the
            /// numbering.
            /// </summary>
            public const string USER_DATA_SOURCE_PERCENT_QTY_DISCOUNT_DISCOUNT_1 = "TORDENIA_M_DS31";
            public const string USER_DATA_SOURCE_PERCENT_QTY_DISCOUNT_DISCOUNT_2 = "TORDENIA_M_DS32";
            public const string USER_DATA_SOURCE_PERCENT_QTY_DISCOUNT_DISCOUNT_3 = "TORDENIA_M_DS33";
            public const string USER_DATA_SOURCE_PERCENT_QTY_DISCOUNT_DISCOUNT_4 = "TORDENIA_M_DS34";
            public const string USER_DATA_SOURCE_PERCENT_QTY_DISCOUNT_DISCOUNT_5 = "TORDENIA_M_DS35";
            public const string USER_DATA_SOURCE_PERCENT_QTY_DISCOUNT_DISCOUNT_DEFAULT = "TORDENIA_M_DS36";
            public const string USER_DATA_SOURCE_PERCENT_QTY_DISCOUNT_COST_1 = "TORDENIA_M_DS37";
            public const string USER_DATA_SOURCE_PERCENT_QTY_DISCOUNT_COST_2 = "TORDENIA_M_DS38";
            public const string USER_DATA_SOURCE_PERCENT_QTY_DISCOUNT_COST_3 = "TORDENIA_M_DS39";
            public const string USER_DATA_SOURCE_PERCENT_QTY_DISCOUNT_COST_4 = "TORDENIA_M_DS40";
            public const string USER_DATA_SOURCE_PERCENT_QTY_DISCOUNT_COST_5 = "TORDENIA_M_DS41";
            public const string USER_DATA_SOURCE_PERCENT_QTY_DISCOUNT_COST_DEFAULT = "TORDENIA_M_DS42";
            public const string USER_DATA_SOURCE_PERCENT_TRANSPORT_1 = "TORDENIA_M_DS43";
            public const string USER_DATA_SOURCE_PERCENT_TRANSPORT_2 = "TORDENIA_M_DS44";
            public const string USER_DATA_SOURCE_PERCENT_TRANSPORT_3 = "TORDENIA_M_DS45";
            public const string USER_DATA_SOURCE_PERCENT_TRANSPORT_4 = "TORDENIA_M_DS46";
            public const string USER_DATA_SOURCE_PERCENT_TRANSPORT_5 = "TORDENIA_M_DS47";
            public const string USER_DATA_SOURCE_PERCENT_TRANSPORT_DEFAULT = "TORDENIA_M_DS48";
            public const string USER_DATA_SOURCE_PERCENT_COSTS_1 = "TORDENIA_M_DS49";
            public const string USER_DATA_SOURCE_PERCENT_COSTS_2 = "TORDENIA_M_DS50";
            public const string USER_DATA_SOURCE_PERCENT_COSTS_3 = "TORDENIA_M_DS51";
            public const string USER_DATA_SOURCE_PERCENT_COSTS_4 = "TORDENIA_M_DS52";
            public const string USER_DATA_SOURCE_PERCENT_COSTS_5 = "TORDENIA_M_DS53";
            public const string USER_DATA_SOURCE_PERCENT_COSTS_DEFAULT = "TORDENIA_M_DS54";
            /// <summary>
            /// The quantity group, numbered 55 to 60, is the last group of six. The is-default
            /// group that follows breaks the pattern with five entries.
            /// </summary>
            public const string USER_DATA_SOURCE_QUANTITY_QTY_DISCOUNT_QTY_1 = "TORDENIA_M_DS55";
            public const string USER_DATA_SOURCE_QUANTITY_QTY_DISCOUNT_QTY_2 = "TORDENIA_M_DS56";
            public const string USER_DATA_SOURCE_QUANTITY_QTY_DISCOUNT_QTY_3 = "TORDENIA_M_DS57";
            public const string USER_DATA_SOURCE_QUANTITY_QTY_DISCOUNT_QTY_4 = "TORDENIA_M_DS58";
            public const string USER_DATA_SOURCE_QUANTITY_QTY_DISCOUNT_QTY_5 = "TORDENIA_M_DS59";
            public const string USER_DATA_SOURCE_QUANTITY_QTY_DISCOUNT_QTY_DEFAULT = "TORDENIA_M_DS60";
            /// <summary>
            /// The is-default flag has data sources for records 1 to 5 only. There is no DEFAULT
            /// entry in this group, unlike every other group.
            /// </summary>
            public const string USER_DATA_SOURCE_BOOL_IS_DEFAULT_1 = "TORDENIA_M_DS61";
            public const string USER_DATA_SOURCE_BOOL_IS_DEFAULT_2 = "TORDENIA_M_DS62";
            public const string USER_DATA_SOURCE_BOOL_IS_DEFAULT_3 = "TORDENIA_M_DS63";
            public const string USER_DATA_SOURCE_BOOL_IS_DEFAULT_4 = "TORDENIA_M_DS64";
            public const string USER_DATA_SOURCE_BOOL_IS_DEFAULT_5 = "TORDENIA_M_DS65";
        }
    }
}
