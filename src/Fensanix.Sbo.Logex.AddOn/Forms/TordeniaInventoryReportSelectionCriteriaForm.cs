/*
 * Builds the inventory report's selection-criteria form in code, collects the entered filters into
 * an InventoryReportParams and passes them to TordeniaFormFactory to open the report form.
 * Initialize first creates the user data sources and choose-from lists, then places each label and
 * edit pair at fixed coordinates. It fills the item group, quality status and group-by combos from
 * the visible-data settings or the database, and registers formatted searches on the two location
 * edits. Choose-from-list handlers write each pick back into its bound user data source, and the
 * location buttons focus an edit and send Shift+F2 to run its formatted search. Batch attribute
 * choices come back through RefreshDataOnCloseChildForm into a dictionary that the OK press
 * forwards with the other criteria, and preset opening parameters let Initialize open the report
 * directly and close the form.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.AddOn;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Gui;
using Fensanix.Sbo.Logex.Gui.Controls;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Registers the form under the type "TORDENIA_0002". AddFormattedSearch writes this same string as
    /// the formatted-search form type, so the two must change together.
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, "TORDENIA_0002", "TORDENIA_0003", ExtraSubscribedMenuUID = "TORDENIA_0044")]
    public class TordeniaInventoryReportSelectionCriteriaForm : SboForm
    {
        #region Inner Definitions

        /// <summary>
        /// Holds the item UIDs and layout numbers used by Initialize and the event handlers. Some
        /// UIDs also appear as string literals elsewhere: the location edit and button UIDs in
        /// m_locationButton_Click and AddFormattedSearch. Changing a value here means changing
        /// those literals as well.
        /// </summary>
        private static class Definitions
        {
            #region UID Constants

            #region DataSources

            /// <summary>
            /// Keys of the user data sources created at the start of Initialize. Each bound edit or
            /// combo stores its value under one of these keys, and the choose-from-list handlers
            /// write their picks through the same key.
            /// </summary>
            public const string USER_DATA_SOURCE_ITEM_FROM_ID                   = "TORDENIA_0001";
            public const string USER_DATA_SOURCE_ITEM_GROUP_ID                  = "TORDENIA_0010";
            public const string USER_DATA_SOURCE_WAREHOUSE_ID                   = "TORDENIA_0022";
            public const string USER_DATA_SOURCE_BATCH_NUMBER_FROM_ID           = "TORDENIA_0024";
            public const string USER_DATA_SOURCE_BATCH_NUMBER_TO_ID             = "TORDENIA_0027";
            public const string USER_DATA_SOURCE_ITEM_TO_ID                     = "TORDENIA_0032";
            public const string USER_DATA_SOURCE_QUALITY_STATUS_ID              = "TORDENIA_0035";
            public const string GROUP_BY_USER_DATA_SOURCE_ID                    = "TORDENIA_0038";
            public const string SUPPLIER_USER_DATA_SOURCE_ID                    = "TORDENIA_0046";

            #endregion DataSources

            #region Static Texts

            /// <summary>
            /// Static text UIDs. Each label's LinkTo names its edit and the edit's LinkTo names the
            /// label, so renaming one side needs the other side updated.
            /// </summary>
            public const string ITEM_FROM_STATIC_TEXT_ID = "TORDENIA_0007";
            public const string ITEM_TO_STATIC_TEXT_ID = "TORDENIA_0030";
            public const string ITEM_GROUP_STATIC_TEXT_ID = "TORDENIA_0009";
            public const string BARCODE_STATIC_TEXT_ID = "TORDENIA_0012";
            public const string LOCATION_FROM_STATIC_TEXT_ID = "TORDENIA_0014";
            public const string WAREHOUSE_STATIC_TEXT_ID = "TORDENIA_0016";
            public const string BATCH_NUMBER_FROM_STATIC_TEXT_ID = "TORDENIA_0018";
            public const string BATCH_NUMBER_TO_STATIC_TEXT_ID = "TORDENIA_0026";
            public const string SSCC_STATIC_TEXT_ID = "TORDENIA_0020";
            public const string LOCATION_TO_STATIC_TEXT_ID = "TORDENIA_0050";
            public const string QUALITY_STATUS_STATIC_TEXT_ID = "TORDENIA_0034";
            public const string GROUP_BY_STATIC_TEXT_ID = "TORDENIA_0037";
            public const string LUID_STATIC_TEXT_ID = "TORDENIA_0040";
            public const string MASTER_LUID_STATIC_TEXT_ID = "TORDENIA_0052";
            public const string MASTER_SSCC_STATIC_TEXT_ID = "TORDENIA_0054";
            public const string BATCH_ATTRIBUTES_STATIC_TEXT_ID = "TORDENIA_0055";
            public const string BATCH_ATTRIBUTES_USED_LABEL_ID = "TORDENIA_0057";
            public const string SUPPLIER_PALLET_NUMBER_STATIC_TEXT_ID = "TORDENIA_0042";
            public const string SUPPLIER_STATIC_TEXT_ID = "TORDENIA_0044";
            public const string SUPPLIER_LINKED_BUTTON_ID = "TORDENIA_0045";

            #endregion Static Texts

            #region Edit Texts

            /// <summary>
            /// Edit text UIDs. The From and To location values are repeated as literals in
            /// m_locationButton_Click and AddFormattedSearch, where they identify the items that
            /// carry the formatted search.
            /// </summary>
            public const string ITEM_FROM_EDIT_TEXT_ID = "TORDENIA_0006";
            public const string ITEM_TO_EDIT_TEXT_ID = "TORDENIA_0029";
            public const string BARCODE_EDIT_TEXT_ID = "TORDENIA_0011";
            public const string LOCATION_FROM_EDIT_TEXT_ID = "TORDENIA_0013";
            public const string WAREHOUSE_EDIT_TEXT_ID = "TORDENIA_0015";
            public const string BATCH_NUMBER_FROM_EDIT_TEXT_ID = "TORDENIA_0017";
            public const string BATCH_NUMBER_TO_EDIT_TEXT_ID = "TORDENIA_0025";
            public const string SSCC_EDIT_TEXT_ID = "TORDENIA_0019";
            public const string LOCATION_TO_EDIT_TEXT_ID = "TORDENIA_0049";
            public const string LUID_EDIT_TEXT_ID = "TORDENIA_0039";
            public const string MASTER_LUID_EDIT_TEXT_ID = "TORDENIA_0051";
            public const string MASTER_SSCC_EDIT_TEXT_ID = "TORDENIA_0053";
            public const string SUPPLIER_PALLET_NUMBER_EDIT_TEXT_ID = "TORDENIA_0041";
            public const string SUPPLIER_EDIT_TEXT_ID = "TORDENIA_0043";
            public const string SUPPLIER_CHOOSE_FROM_LIST_ID = "TORDENIA_0047";

            #endregion Edit Texts

            #region Buttons

            /// <summary>
            /// OnItemPressed compares the pressed item with this UID before starting the report, so
            /// it must stay equal to the OK button's UID.
            /// </summary>
            public const string OK_BUTTON_ID = "1";
            public const string CANCEL_BUTTON_ID = "2";
            /// <summary>
            /// The To button's value is tested as a literal in m_locationButton_Click to choose the
            /// To edit over the From edit.
            /// </summary>
            public const string LOCATION_FROM_BUTTON_ID = "TORDENIA_0004";
            public const string LOCATION_TO_BUTTON_ID = "TORDENIA_0048";
            public const string ITEM_GROUP_COMBOBOX_ID = "TORDENIA_0008";
            public const string BTN_BATCH_ATTRIBUTES_ID = "TORDENIA_0056";

            #endregion Buttons

            #region ComboBoxes

            public const string QUALITY_STATUS_COMBOBOX_ID = "TORDENIA_0033";
            public const string GROUP_BY_COMBOBOX_ID = "TORDENIA_0036";

            #endregion ComboBoxes

            #region Choose From Lists

            /// <summary>
            /// AddChooseFromList creates the lists under these UIDs, and the edits bind to them
            /// with SetChooseFromList, so both places must use the same values.
            /// </summary>
            public const string CHOOSE_FROM_LIST_ITEM_FROM_ID = "TORDENIA_0002";
            public const string CHOOSE_FROM_LIST_ITEM_TO_ID = "TORDENIA_0031";
            public const string CHOOSE_FROM_LIST_WAREHOUSE_ID = "TORDENIA_0021";
            public const string CHOOSE_FROM_LIST_BATCH_NUMBER_FROM_ID = "TORDENIA_0023";
            public const string CHOOSE_FROM_LIST_BATCH_NUMBER_TO_ID = "TORDENIA_0028";

            #endregion Choose From Lists

            #endregion UID Constants

            #region Sizes and distances

            /// <summary>
            /// Pixel layout in two columns. Labels start at LEFT_STATIC or RIGHT_STATIC and their
            /// edits at LEFT_EDIT or RIGHT_EDIT. A left edit spans 130 to 250 and a right edit 375
            /// to 495 inside the 522-wide form. Rows are 15 apart, from y 10 down to y 220.
            /// </summary>
            public static class Sizes
            {
                public const int LEFT_STATIC = 10;
                public const int LEFT_EDIT = 130;

                public const int RIGHT_STATIC = 270;
                public const int RIGHT_EDIT = 375;

                public const int WITH_STATIC = 120;
                public const int WITH_EDIT = 120;
            }

            #endregion Sizes and distances
        }
        #endregion
        /// <summary>
        /// The logging instance for this class.
        /// </summary>
        private readonly static ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Control handles, assigned once in Initialize. The OK handler reads the criteria from
        /// these controls' current Value and Selected properties, not from the user data sources.
        /// </summary>
        private SboStaticText m_itemFromStaticText;
        private SboEditText m_itemFromEditText;

        private SboStaticText m_itemToStaticText;
        private SboEditText m_itemToEditText;

        private SboStaticText m_itemGroupStaticText;

        /// <summary>
        /// Assigned only when no visible item groups are configured and the item group combo is
        /// filled from the OITB table.
        /// </summary>
        private SboDBDataSource m_itemGroupDBDataSource;
        private SboComboBox m_itemGroupComboBox;

        private SboStaticText m_barCodeStaticText;
        private SboEditText m_barCodeEditText;

        private SboStaticText m_storageLocationFromStaticText;
        private SboEditText m_storageLocationFromEditText;
        private SboButton m_storageLocationFromButton;

        private SboStaticText m_storageLocationToStaticText;
        private SboEditText m_storageLocationToEditText;
        private SboButton m_storageLocationToButton;

        private SboStaticText m_warehouseStaticText;
        private SboEditText m_warehouseEditText;

        private SboStaticText m_batchNumberFromStaticText;
        private SboEditText m_batchNumberFromEditText;

        private SboStaticText m_batchNumberToStaticText;
        private SboEditText m_batchNumberToEditText;

        private SboStaticText m_ssccStaticText;
        private SboEditText m_ssccEditText;

        private SboButton m_okButton;
        private SboButton m_cancelButton;

        private SboStaticText m_qualityStatusStaticText;
        private SboComboBox m_qualityStatusComboBox;

        private SboStaticText m_groupByStaticText;
        private SboComboBox m_groupByComboBox;

        private SboStaticText m_luidStaticText;
        private SboEditText m_luidEditText;

        private SboStaticText m_supplierPalletNumberStaticText;
        private SboEditText m_supplierPalletNumberEditText;

        private SboStaticText m_supplierStaticText;
        private SboEditText m_supplierEditText;
        private SboLinkedButton m_supplierLinkedButton;
        /// <summary>
        /// Kept so the supplier choose-from-list handler can write the picked code straight into
        /// this data source.
        /// </summary>
        private SboUserDataSource m_supplierUserDataSource;
        private SboChooseFromList m_supplierChooseFromList;

        private SboStaticText m_masterSSCCStaticText;
        private SboEditText m_masterSSCCEditText;

        private SboStaticText m_masterLuidStaticText;
        private SboEditText m_masterLuidEditText;

        private SboButton m_btnBatchAttributes;
        private SboStaticText m_batchAttributesStaticText;
        private SboStaticText m_batchAttributesUsedLabel;

        /// <summary>
        /// Batch attribute selections, keyed by string. The dictionary starts empty and is handed
        /// to the batch attribute dialog. RefreshDataOnCloseChildForm replaces it when the dialog
        /// returns a new dictionary, and the OK handler sends it to the report as
        /// ListOfBatchAttributes.
        /// </summary>
        private TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> m_listOfBatchAttributes = new TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>>();

        /// <summary>
        /// All setup is done in Initialize; the constructor only forwards to the base form.
        /// </summary>
        public TordeniaInventoryReportSelectionCriteriaForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
        {
        }

        /// <summary>
        /// Builds the whole form, and the order matters in places. User data sources and
        /// choose-from lists are created before the controls that bind to them. The direct-open
        /// check at the end runs only after every control exists.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            this.InternalSboFormObject.SupportedModes = (int)(SAPbouiCOM.BoAutoFormMode.afm_Add);

            this.LocalizationKey = "Logex.AddOn.InvReportFormSelectionCriteria";
            this.Title = "Inventory report - selection criteria";
            // 522 by 315 leaves room for the right column ending at 495 and the button row at y
            // 250.
            this.Size = new System.Drawing.Size(522, 315);

            // Sources added with a number use that size. The item group source is LongNumber
            // because its combo values are group codes that the OK handler parses with
            // Convert.ToInt32.
            this.UserDataSources.Add(Definitions.USER_DATA_SOURCE_ITEM_FROM_ID, 50);
            this.UserDataSources.Add(Definitions.USER_DATA_SOURCE_ITEM_TO_ID, 50);
            this.UserDataSources.Add(Definitions.USER_DATA_SOURCE_ITEM_GROUP_ID, SboUserDataSourceDataType.LongNumber);
            this.UserDataSources.Add(Definitions.USER_DATA_SOURCE_WAREHOUSE_ID, 8);
            this.UserDataSources.Add(Definitions.USER_DATA_SOURCE_BATCH_NUMBER_FROM_ID, SboUserDataSourceDataType.ShortText);
            this.UserDataSources.Add(Definitions.USER_DATA_SOURCE_BATCH_NUMBER_TO_ID, SboUserDataSourceDataType.ShortText);
            this.UserDataSources.Add(Definitions.USER_DATA_SOURCE_QUALITY_STATUS_ID, SboUserDataSourceDataType.ShortText);
            this.UserDataSources.Add(Definitions.GROUP_BY_USER_DATA_SOURCE_ID, SboUserDataSourceDataType.ShortText);

            m_supplierUserDataSource = this.UserDataSources.Add(Definitions.SUPPLIER_USER_DATA_SOURCE_ID, 15);

            // Runs before the item, warehouse and batch edits below call SetChooseFromList with
            // these list UIDs, so the lists exist by the time the edits bind to them.
            this.AddChooseFromList();

            // Every criteria row follows the same pattern: the edit is added, placed, linked and
            // bound, then its label is added at the same y with a LinkTo pointing back.
            m_itemFromEditText = this.Controls.Add<SboEditText>(Definitions.ITEM_FROM_EDIT_TEXT_ID);
            m_itemFromEditText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_EDIT, 10);
            m_itemFromEditText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_EDIT, 14);
            m_itemFromEditText.LinkTo = Definitions.ITEM_FROM_STATIC_TEXT_ID;
            m_itemFromEditText.BindToUserDataSource(Definitions.USER_DATA_SOURCE_ITEM_FROM_ID);
            // The pick fills the edit from the ItemCode column. After the action, the handler
            // copies SelectedCodeValue into the bound data source.
            m_itemFromEditText.SetChooseFromList(Definitions.CHOOSE_FROM_LIST_ITEM_FROM_ID, "ItemCode");
            m_itemFromEditText.ChooseFromList += m_itemFromEditText_ChooseFromList;

            m_itemFromStaticText = this.Controls.Add<SboStaticText>(Definitions.ITEM_FROM_STATIC_TEXT_ID);
            m_itemFromStaticText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_STATIC, 10);
            m_itemFromStaticText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_STATIC, 14);
            m_itemFromStaticText.LinkTo = Definitions.ITEM_FROM_EDIT_TEXT_ID;
            m_itemFromStaticText.Caption = "Item Number From";
            m_itemFromStaticText.LocalizationKey = "Logex.AddOn.InvReportFormSelectionCriteria.LblItemFrom";

            m_itemToEditText = this.Controls.Add<SboEditText>(Definitions.ITEM_TO_EDIT_TEXT_ID);
            m_itemToEditText.Location = new System.Drawing.Point(Definitions.Sizes.RIGHT_EDIT, 10);
            m_itemToEditText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_EDIT, 14);
            m_itemToEditText.LinkTo = Definitions.ITEM_TO_STATIC_TEXT_ID;
            m_itemToEditText.BindToUserDataSource(Definitions.USER_DATA_SOURCE_ITEM_TO_ID);
            m_itemToEditText.SetChooseFromList(Definitions.CHOOSE_FROM_LIST_ITEM_TO_ID, "ItemCode");
            m_itemToEditText.ChooseFromList += m_itemToEditText_ChooseFromList;

            m_itemToStaticText = this.Controls.Add<SboStaticText>(Definitions.ITEM_TO_STATIC_TEXT_ID);
            m_itemToStaticText.Location = new System.Drawing.Point(Definitions.Sizes.RIGHT_STATIC, 10);
            m_itemToStaticText.Size = new System.Drawing.Size(20, 14);
            m_itemToStaticText.LinkTo = Definitions.ITEM_TO_EDIT_TEXT_ID;
            m_itemToStaticText.Caption = "To";
            m_itemToStaticText.LocalizationKey = "Logex.AddOn.InvReportFormSelectionCriteria.LblItemTo";

            m_itemGroupComboBox = this.Controls.Add<SboComboBox>(Definitions.ITEM_GROUP_COMBOBOX_ID);
            m_itemGroupComboBox.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_EDIT, 25);
            m_itemGroupComboBox.Size = new System.Drawing.Size(Definitions.Sizes.WITH_EDIT, 14);
            m_itemGroupComboBox.LinkTo = Definitions.ITEM_GROUP_STATIC_TEXT_ID;
            m_itemGroupComboBox.DisplayValidValueDescription = true;
            m_itemGroupComboBox.BindToUserDataSource(Definitions.USER_DATA_SOURCE_ITEM_GROUP_ID);

            // The blank first entry lets the user choose no group. The OK handler treats an empty
            // value as no selection and falls back to the visible groups.
            m_itemGroupComboBox.ValidValues.Add("", "");

            // With configured visible groups, only those groups are offered. Each entry's value is
            // the group key and its description is the mapped value, in the collection's index
            // order. For example, keys 100 and 105 give the entries "", "100" and "105".
            if (LogexGuiData.GI.VisibleItemGroups.Count > 0)
            {
                for (int i = 0; i < LogexGuiData.GI.VisibleItemGroups.Count; i++)
                {
                    m_itemGroupComboBox.ValidValues.Add(LogexGuiData.GI.VisibleItemGroups.Keys[i].ToString(), 
                        LogexGuiData.GI.VisibleItemGroups.Values[i].ToString());
                }
            }
            else
            {
                // Without visible groups, a DB data source on OITB is queried and every loaded row
                // is offered.
                m_itemGroupDBDataSource = this.DBDataSources.Add("OITB");
                m_itemGroupDBDataSource.Query();

                // Rows are collected with column 1 as key and column 0 as value. They are then
                // added with the column 0 value as the combo value and the key as the description,
                // in the order the dictionary returns its keys.
                TordeniaSortedDictionary<string, string> itemGroups = new TordeniaSortedDictionary<string, string>();
                for (int i = 0; i < m_itemGroupDBDataSource.Size; ++i)
                {
                    itemGroups.Add(m_itemGroupDBDataSource.GetValue(1, i), m_itemGroupDBDataSource.GetValue(0, i).ToString());
                }

                foreach (string itemGroupDescription in itemGroups.Keys)
                {
                    m_itemGroupComboBox.ValidValues.Add(itemGroups[itemGroupDescription], itemGroupDescription);
                }
            }

            m_itemGroupStaticText = this.Controls.Add<SboStaticText>(Definitions.ITEM_GROUP_STATIC_TEXT_ID);
            m_itemGroupStaticText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_STATIC, 25);
            m_itemGroupStaticText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_STATIC, 14);
            m_itemGroupStaticText.LinkTo = Definitions.ITEM_GROUP_COMBOBOX_ID;
            m_itemGroupStaticText.Caption = "Item Group";
            m_itemGroupStaticText.LocalizationKey = "Logex.AddOn.InvReportFormSelectionCriteria.LblItemGroup";

            m_barCodeEditText = this.Controls.Add<SboEditText>(Definitions.BARCODE_EDIT_TEXT_ID);
            m_barCodeEditText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_EDIT, 40);
            m_barCodeEditText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_EDIT, 14);
            m_barCodeEditText.LinkTo = Definitions.BARCODE_STATIC_TEXT_ID;

            m_barCodeStaticText = this.Controls.Add<SboStaticText>(Definitions.BARCODE_STATIC_TEXT_ID);
            m_barCodeStaticText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_STATIC, 40);
            m_barCodeStaticText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_STATIC, 14);
            m_barCodeStaticText.LinkTo = Definitions.BARCODE_EDIT_TEXT_ID;
            m_barCodeStaticText.Caption = "Barcode";
            m_barCodeStaticText.LocalizationKey = "Logex.AddOn.InvReportFormSelectionCriteria.LblBarcode";

            m_storageLocationFromEditText = this.Controls.Add<SboEditText>(Definitions.LOCATION_FROM_EDIT_TEXT_ID);
            m_storageLocationFromEditText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_EDIT, 55);
            m_storageLocationFromEditText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_EDIT, 14);
            m_storageLocationFromEditText.LinkTo = Definitions.LOCATION_FROM_STATIC_TEXT_ID;

            m_storageLocationFromStaticText = this.Controls.Add<SboStaticText>(Definitions.LOCATION_FROM_STATIC_TEXT_ID);
            m_storageLocationFromStaticText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_STATIC, 55);
            m_storageLocationFromStaticText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_STATIC, 14);
            m_storageLocationFromStaticText.LinkTo = Definitions.LOCATION_FROM_EDIT_TEXT_ID;
            m_storageLocationFromStaticText.Caption = "Storage Location From";
            m_storageLocationFromStaticText.LocalizationKey = "Logex.AddOn.InvReportFormSelectionCriteria.LblStorageLocationFrom";

            m_storageLocationFromButton = this.Controls.Add<SboButton>(Definitions.LOCATION_FROM_BUTTON_ID);
            // The button sits at the edit's right edge, at 130 + 120 = 250 for From and 375 + 120
            // = 495 for To, and is 14 wide.
            m_storageLocationFromButton.Location = new System.Drawing.Point(m_storageLocationFromEditText.Location.X + m_storageLocationFromEditText.Size.Width, 55);
            m_storageLocationFromButton.Size = new System.Drawing.Size(14, 14);
            m_storageLocationFromButton.ImagePath = "CHOOSE_ICON";
            // Both location buttons share one handler, which tells them apart by UID.
            m_storageLocationFromButton.Click += m_locationButton_Click;

            m_storageLocationToEditText = this.Controls.Add<SboEditText>(Definitions.LOCATION_TO_EDIT_TEXT_ID);
            m_storageLocationToEditText.Location = new System.Drawing.Point(Definitions.Sizes.RIGHT_EDIT, 55);
            m_storageLocationToEditText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_EDIT, 14);
            m_storageLocationToEditText.LinkTo = Definitions.LOCATION_TO_STATIC_TEXT_ID;

            m_storageLocationToStaticText = this.Controls.Add<SboStaticText>(Definitions.LOCATION_TO_STATIC_TEXT_ID);
            m_storageLocationToStaticText.Location = new System.Drawing.Point(Definitions.Sizes.RIGHT_STATIC, 55);
            m_storageLocationToStaticText.Size = new System.Drawing.Size(20, 14);
            m_storageLocationToStaticText.LinkTo = Definitions.LOCATION_TO_EDIT_TEXT_ID;
            m_storageLocationToStaticText.Caption = "To";
            m_storageLocationToStaticText.LocalizationKey = "Logex.AddOn.InvReportFormSelectionCriteria.LblStorageLocationTo";

            m_storageLocationToButton = this.Controls.Add<SboButton>(Definitions.LOCATION_TO_BUTTON_ID);
            m_storageLocationToButton.Location = new System.Drawing.Point(m_storageLocationToEditText.Location.X + m_storageLocationToEditText.Size.Width, 55);
            m_storageLocationToButton.Size = new System.Drawing.Size(14, 14);
            m_storageLocationToButton.ImagePath = "CHOOSE_ICON";
            m_storageLocationToButton.Click += m_locationButton_Click;

            // Writes the formatted-search entries for both location edits to the database on every
            // Initialize. The lookup-then-update inside AddFormattedSearch keeps repeated openings
            // from adding duplicate entries.
            this.AddFormattedSearch();

            m_warehouseEditText = this.Controls.Add<SboEditText>(Definitions.WAREHOUSE_EDIT_TEXT_ID);
            m_warehouseEditText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_EDIT, 70);
            m_warehouseEditText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_EDIT, 14);
            m_warehouseEditText.LinkTo = Definitions.WAREHOUSE_STATIC_TEXT_ID;
            m_warehouseEditText.BindToUserDataSource(Definitions.USER_DATA_SOURCE_WAREHOUSE_ID);
            m_warehouseEditText.SetChooseFromList(Definitions.CHOOSE_FROM_LIST_WAREHOUSE_ID, "WhsCode");
            m_warehouseEditText.ChooseFromList += m_warehouseEditText_ChooseFromList;

            m_warehouseStaticText = this.Controls.Add<SboStaticText>(Definitions.WAREHOUSE_STATIC_TEXT_ID);
            m_warehouseStaticText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_STATIC, 70);
            m_warehouseStaticText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_STATIC, 14);
            m_warehouseStaticText.LinkTo = Definitions.WAREHOUSE_EDIT_TEXT_ID;
            m_warehouseStaticText.Caption = "Warehouse";
            m_warehouseStaticText.LocalizationKey = "Logex.AddOn.InvReportFormSelectionCriteria.LblWarehouse";

            m_batchNumberFromEditText = this.Controls.Add<SboEditText>(Definitions.BATCH_NUMBER_FROM_EDIT_TEXT_ID);
            m_batchNumberFromEditText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_EDIT, 85);
            m_batchNumberFromEditText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_EDIT, 14);
            m_batchNumberFromEditText.LinkTo = Definitions.BATCH_NUMBER_TO_STATIC_TEXT_ID;
            m_batchNumberFromEditText.BindToUserDataSource(Definitions.USER_DATA_SOURCE_BATCH_NUMBER_FROM_ID);
            // BatchNum is the column the choose-from list puts into the edit. The handler itself
            // reads the pick from SelectedObjects instead of SelectedCodeValue.
            m_batchNumberFromEditText.SetChooseFromList(Definitions.CHOOSE_FROM_LIST_BATCH_NUMBER_FROM_ID, "BatchNum");
            m_batchNumberFromEditText.ChooseFromList += m_batchNumberFromEditText_ChooseFromList;

            m_batchNumberFromStaticText = this.Controls.Add<SboStaticText>(Definitions.BATCH_NUMBER_FROM_STATIC_TEXT_ID);
            m_batchNumberFromStaticText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_STATIC, 85);
            m_batchNumberFromStaticText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_STATIC, 14);
            m_batchNumberFromStaticText.LinkTo = Definitions.BATCH_NUMBER_FROM_EDIT_TEXT_ID;
            m_batchNumberFromStaticText.Caption = "Batch Number From";
            m_batchNumberFromStaticText.LocalizationKey = "Logex.AddOn.InvReportFormSelectionCriteria.LblBatchNumFrom";

            m_batchNumberToEditText = this.Controls.Add<SboEditText>(Definitions.BATCH_NUMBER_TO_EDIT_TEXT_ID);
            m_batchNumberToEditText.Location = new System.Drawing.Point(Definitions.Sizes.RIGHT_EDIT, 85);
            m_batchNumberToEditText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_EDIT, 14);
            m_batchNumberToEditText.LinkTo = Definitions.BATCH_NUMBER_TO_STATIC_TEXT_ID;
            m_batchNumberToEditText.BindToUserDataSource(Definitions.USER_DATA_SOURCE_BATCH_NUMBER_TO_ID);
            m_batchNumberToEditText.SetChooseFromList(Definitions.CHOOSE_FROM_LIST_BATCH_NUMBER_TO_ID, "BatchNum");
            m_batchNumberToEditText.ChooseFromList += m_batchNumberToEditText_ChooseFromList;

            m_batchNumberToStaticText = this.Controls.Add<SboStaticText>(Definitions.BATCH_NUMBER_TO_STATIC_TEXT_ID);
            m_batchNumberToStaticText.Location = new System.Drawing.Point(Definitions.Sizes.RIGHT_STATIC, 85);
            m_batchNumberToStaticText.Size = new System.Drawing.Size(20, 14);
            m_batchNumberToStaticText.LinkTo = Definitions.BATCH_NUMBER_TO_EDIT_TEXT_ID;
            m_batchNumberToStaticText.Caption = "To";
            m_batchNumberToStaticText.LocalizationKey = "Logex.AddOn.InvReportFormSelectionCriteria.LblBatchNumTo";

            m_ssccEditText = this.Controls.Add<SboEditText>(Definitions.SSCC_EDIT_TEXT_ID);
            m_ssccEditText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_EDIT, 100);
            m_ssccEditText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_EDIT, 14);
            m_ssccEditText.LinkTo = Definitions.SSCC_STATIC_TEXT_ID;

            m_ssccStaticText = this.Controls.Add<SboStaticText>(Definitions.SSCC_STATIC_TEXT_ID);
            m_ssccStaticText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_STATIC, 100);
            m_ssccStaticText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_STATIC, 14);
            m_ssccStaticText.LinkTo = Definitions.SSCC_EDIT_TEXT_ID;
            m_ssccStaticText.Caption = "SSCC";
            m_ssccStaticText.LocalizationKey = "Logex.AddOn.InvReportFormSelectionCriteria.LblSSCC";

            m_luidEditText = this.Controls.Add<SboEditText>(Definitions.LUID_EDIT_TEXT_ID);
            m_luidEditText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_EDIT, 115);
            m_luidEditText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_EDIT, 14);
            m_luidEditText.LinkTo = Definitions.LUID_STATIC_TEXT_ID;

            m_luidStaticText = this.Controls.Add<SboStaticText>(Definitions.LUID_STATIC_TEXT_ID);
            m_luidStaticText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_STATIC, 115);
            m_luidStaticText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_STATIC, 14);
            m_luidStaticText.LinkTo = Definitions.LUID_EDIT_TEXT_ID;
            m_luidStaticText.Caption = "LUID";
            m_luidStaticText.LocalizationKey = "Logex.AddOn.InvReportFormSelectionCriteria.LblLUID";

            // The supplier list is created through the wrapper rather than in AddChooseFromList,
            // before the supplier edit binds to it a few lines below. Its single condition limits
            // the list to business partners whose CardType is S.
            m_supplierChooseFromList = this.ChooseFromLists.Add(Definitions.SUPPLIER_CHOOSE_FROM_LIST_ID, SboBusinessObjectType.BusinessPartner, false);
            var conditions = m_supplierChooseFromList.Conditions;
            conditions.Add("CardType", SboConditionOperation.Equal, "S");
            m_supplierEditText = this.Controls.Add<SboEditText>(Definitions.SUPPLIER_EDIT_TEXT_ID);
            m_supplierEditText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_EDIT, 130);
            m_supplierEditText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_EDIT, 14);
            m_supplierEditText.LinkTo = Definitions.SUPPLIER_STATIC_TEXT_ID;
            // Typing or picking a supplier leaves the form mode unchanged.
            m_supplierEditText.AffectsFormMode = false;
            m_supplierEditText.BindToUserDataSource(Definitions.SUPPLIER_USER_DATA_SOURCE_ID);
            // CardCode is the column written into the supplier edit when a partner is picked.
            m_supplierEditText.SetChooseFromList(Definitions.SUPPLIER_CHOOSE_FROM_LIST_ID, "CardCode");
            m_supplierEditText.ChooseFromList += m_supplierEditText_ChooseFromList;

            m_supplierStaticText = this.Controls.Add<SboStaticText>(Definitions.SUPPLIER_STATIC_TEXT_ID);
            m_supplierStaticText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_STATIC, 130);
            // The label is 20 narrower (100 wide, ending at 110) to leave room for the linked
            // button at 10 + 107 = 117. That button is 9 wide and ends at 126, before the edit
            // starts at 130.
            m_supplierStaticText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_STATIC - 20, 14);
            m_supplierStaticText.LinkTo = Definitions.SUPPLIER_EDIT_TEXT_ID;
            m_supplierStaticText.Caption = "Supplier";
            m_supplierStaticText.LocalizationKey = "Logex.AddOn.InvReportFormSelectionCriteria.LblSupplier";

            m_supplierLinkedButton = this.Controls.Add<SboLinkedButton>(Definitions.SUPPLIER_LINKED_BUTTON_ID);
            m_supplierLinkedButton.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_STATIC + 107, 130);
            // The linked button opens the business partner whose code is in the supplier edit it
            // is linked to.
            m_supplierLinkedButton.LinkedBusinessObject = SboBusinessObjectType.BusinessPartner;
            m_supplierLinkedButton.LinkTo = Definitions.SUPPLIER_EDIT_TEXT_ID;
            m_supplierLinkedButton.Size = new System.Drawing.Size(9, 9);

            m_supplierPalletNumberEditText = this.Controls.Add<SboEditText>(Definitions.SUPPLIER_PALLET_NUMBER_EDIT_TEXT_ID);
            m_supplierPalletNumberEditText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_EDIT, 145);
            m_supplierPalletNumberEditText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_EDIT, 14);
            m_supplierPalletNumberEditText.LinkTo = Definitions.SUPPLIER_PALLET_NUMBER_STATIC_TEXT_ID;

            m_supplierPalletNumberStaticText = this.Controls.Add<SboStaticText>(Definitions.SUPPLIER_PALLET_NUMBER_STATIC_TEXT_ID);
            m_supplierPalletNumberStaticText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_STATIC, 145);
            m_supplierPalletNumberStaticText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_STATIC, 14);
            m_supplierPalletNumberStaticText.LinkTo = Definitions.SUPPLIER_PALLET_NUMBER_EDIT_TEXT_ID;
            m_supplierPalletNumberStaticText.Caption = "Supplier Pallet Number";
            m_supplierPalletNumberStaticText.LocalizationKey = "Logex.AddOn.InvReportFormSelectionCriteria.LblSupplierPalletNumber";

            m_qualityStatusComboBox = this.Controls.Add<SboComboBox>(Definitions.QUALITY_STATUS_COMBOBOX_ID);
            m_qualityStatusComboBox.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_EDIT, 160);
            m_qualityStatusComboBox.Size = new System.Drawing.Size(Definitions.Sizes.WITH_EDIT, 14);
            m_qualityStatusComboBox.LinkTo = Definitions.QUALITY_STATUS_STATIC_TEXT_ID;
            m_qualityStatusComboBox.BindToUserDataSource(Definitions.USER_DATA_SOURCE_QUALITY_STATUS_ID);

            m_qualityStatusStaticText = this.Controls.Add<SboStaticText>(Definitions.QUALITY_STATUS_STATIC_TEXT_ID);
            m_qualityStatusStaticText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_STATIC, 160);
            m_qualityStatusStaticText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_STATIC, 14);
            m_qualityStatusStaticText.LinkTo = Definitions.QUALITY_STATUS_COMBOBOX_ID;
            m_qualityStatusStaticText.Caption = "Quality status";
            m_qualityStatusStaticText.LocalizationKey = "Logex.AddOn.InvReportFormSelectionCriteria.LblQualityStatus";

            m_masterSSCCEditText = this.Controls.Add<SboEditText>(Definitions.MASTER_SSCC_EDIT_TEXT_ID);
            m_masterSSCCEditText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_EDIT, 175);
            m_masterSSCCEditText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_EDIT, 14);
            m_masterSSCCEditText.LinkTo = Definitions.MASTER_SSCC_STATIC_TEXT_ID;

            m_masterSSCCStaticText = this.Controls.Add<SboStaticText>(Definitions.MASTER_SSCC_STATIC_TEXT_ID);
            m_masterSSCCStaticText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_STATIC, 175);
            m_masterSSCCStaticText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_STATIC, 14);
            m_masterSSCCStaticText.LinkTo = Definitions.MASTER_SSCC_EDIT_TEXT_ID;
            m_masterSSCCStaticText.Caption = "Master SSCC";
            m_masterSSCCStaticText.LocalizationKey = "Logex.AddOn.InvReportFormSelectionCriteria.LblMasterSSCC";

            m_masterLuidEditText = this.Controls.Add<SboEditText>(Definitions.MASTER_LUID_EDIT_TEXT_ID);
            m_masterLuidEditText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_EDIT, 190);
            m_masterLuidEditText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_EDIT, 14);
            m_masterLuidEditText.LinkTo = Definitions.MASTER_LUID_STATIC_TEXT_ID;

            m_masterLuidStaticText = this.Controls.Add<SboStaticText>(Definitions.MASTER_LUID_STATIC_TEXT_ID);
            m_masterLuidStaticText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_STATIC, 190);
            m_masterLuidStaticText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_STATIC, 14);
            m_masterLuidStaticText.LinkTo = Definitions.MASTER_LUID_EDIT_TEXT_ID;
            m_masterLuidStaticText.Caption = "Master LUID";
            m_masterLuidStaticText.LocalizationKey = "Logex.AddOn.InvReportFormSelectionCriteria.LblMasterLUID";

            // A direct connection is opened only to load the quality statuses and is disposed as
            // soon as the combo is filled.
            using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
            {
                TordeniaQualityStatusProvider tordeniaQualityStatusProvider = new TordeniaQualityStatusProvider(connection);
                using (var qualityStatuses = tordeniaQualityStatusProvider.GetAllQualityStatusesView())
                {
                    // Cleared first so the blank "No Quality Status" entry is always the first
                    // choice. Its value "" is what QualityStatus receives on OK.
                    m_qualityStatusComboBox.ValidValues.Clear();
                    m_qualityStatusComboBox.ValidValues.Add("", "No Quality Status");
                    // The view works as a cursor: Code and Name read the current record. MoveNext
                    // must follow each read, or every entry would repeat the first record.
                    for (int qualityStatusIndex = 0; qualityStatusIndex < qualityStatuses.RecordCount; ++qualityStatusIndex)
                    {
                        string code = qualityStatuses.Code;
                        string description = qualityStatuses.Name;

                        m_qualityStatusComboBox.ValidValues.Add(code, description);
                        qualityStatuses.MoveNext();
                    }

                    // With no statuses in the database, the combo is disabled.
                    if (qualityStatuses.RecordCount == 0)
                    {
                        m_qualityStatusComboBox.Enabled = false;
                    }
                }
            }

            // The "..." button opens the batch attribute dialog. The label placed beside it at 130
            // + 16 + 5 = 151 shows "***" once any selections exist.
            m_btnBatchAttributes = this.Controls.Add<SboButton>(Definitions.BTN_BATCH_ATTRIBUTES_ID);
            m_btnBatchAttributes.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_EDIT, 205);
            m_btnBatchAttributes.Size = new System.Drawing.Size(16, 14);
            m_btnBatchAttributes.Caption = "...";
            m_btnBatchAttributes.Click += m_btnBatchAttributes_Click;

            m_batchAttributesStaticText = this.Controls.Add<SboStaticText>(Definitions.BATCH_ATTRIBUTES_STATIC_TEXT_ID);
            m_batchAttributesStaticText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_STATIC, 205);
            m_batchAttributesStaticText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_STATIC, 14);
            m_batchAttributesStaticText.LinkTo = Definitions.BTN_BATCH_ATTRIBUTES_ID;
            m_batchAttributesStaticText.Caption = "Batch attributes";
            m_batchAttributesStaticText.LocalizationKey = "Logex.AddOn.InvReportFormSelectionCriteria.LblBatchAttributes";

            m_batchAttributesUsedLabel = this.Controls.Add<SboStaticText>(Definitions.BATCH_ATTRIBUTES_USED_LABEL_ID);
            m_batchAttributesUsedLabel.Location = new System.Drawing.Point(m_btnBatchAttributes.Location.X + m_btnBatchAttributes.Size.Width + 5, 205);
            m_batchAttributesUsedLabel.Size = new System.Drawing.Size(Definitions.Sizes.WITH_STATIC, 14);
            m_batchAttributesUsedLabel.Caption = "";

            // Group-by values are numeric strings, so DisplayValidValueDescription shows the
            // localized text instead of the number.
            m_groupByComboBox = this.Controls.Add<SboComboBox>(Definitions.GROUP_BY_COMBOBOX_ID);
            m_groupByComboBox.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_EDIT, 220);
            m_groupByComboBox.Size = new System.Drawing.Size(Definitions.Sizes.WITH_EDIT, 14);
            m_groupByComboBox.LinkTo = Definitions.GROUP_BY_STATIC_TEXT_ID;
            m_groupByComboBox.BindToUserDataSource(Definitions.GROUP_BY_USER_DATA_SOURCE_ID);
            m_groupByComboBox.DisplayValidValueDescription = true;

            m_groupByStaticText = this.Controls.Add<SboStaticText>(Definitions.GROUP_BY_STATIC_TEXT_ID);
            m_groupByStaticText.Location = new System.Drawing.Point(Definitions.Sizes.LEFT_STATIC, 220);
            m_groupByStaticText.Size = new System.Drawing.Size(Definitions.Sizes.WITH_STATIC, 14);
            m_groupByStaticText.LinkTo = Definitions.GROUP_BY_COMBOBOX_ID;
            m_groupByStaticText.Caption = "Group by";
            m_groupByStaticText.LocalizationKey = "Logex.AddOn.InvReportFormSelectionCriteria.LblGroupBy";

            m_groupByComboBox.ValidValues.Clear();

            // Each InventoryReportGroupByParameter member becomes one entry. The value is its
            // integer as a string, and the description comes from a localization key ending in the
            // member's name, such as ".ValidValue.Detail" for Detail. Enum.Parse in the OK handler
            // turns the numeric string back into the member.
            foreach (int groupByValue in Enum.GetValues(typeof(InventoryReportGroupByParameter)))
            {
                m_groupByComboBox.ValidValues.AddLocalizedDescription(groupByValue.ToString(), "Logex.AddOn.InvReportFormSelectionCriteria.CmbGroupBy.ValidValue." + Enum.GetName(typeof(InventoryReportGroupByParameter), groupByValue), this.Parent.ScreenLocalizer);
            }

            // Detail is preselected, matching the fallback used on OK and in the direct-open path.
            m_groupByComboBox.SetSelection((int)InventoryReportGroupByParameter.Detail);

            m_okButton = this.Controls.Add<SboButton>(Definitions.OK_BUTTON_ID);
            m_okButton.Location = new System.Drawing.Point(10, 250);
            m_okButton.Size = new System.Drawing.Size(65, 19);
            m_okButton.Caption = "OK";
            m_okButton.LocalizationKey = "Logex.AddOn.InvReportFormSelectionCriteria.BtnOk";

            m_cancelButton = this.Controls.Add<SboButton>(Definitions.CANCEL_BUTTON_ID);
            m_cancelButton.Location = new System.Drawing.Point(80, 250);
            m_cancelButton.Size = new System.Drawing.Size(65, 19);
            m_cancelButton.Caption = "Cancel";
            m_cancelButton.LocalizationKey = "Logex.AddOn.InvReportFormSelectionCriteria.BtnCancel";

            // Makes OK the default button and puts the initial focus in the Item From edit.
            this.DefButton = Definitions.OK_BUTTON_ID;
            this.SetActiveControl(m_itemFromEditText);

            // Opening parameters can bypass the form. If a storage location or warehouse code is
            // set, the report opens at once with only those filters and Detail grouping, and this
            // form closes. For example, a warehouse code W1 alone gives SboWarehouses [W1] and no
            // StorageLocationFrom. With both codes empty, the form stays open for input.
            string storageLocationCode = TordeniaFormOpeningParameters.InventoryReport_StorageLocationCode;
            string warehouseCode = TordeniaFormOpeningParameters.InventoryReport_WarehouseCode;
            if (!String.IsNullOrEmpty(storageLocationCode) || !String.IsNullOrEmpty(warehouseCode))
            {
                var invRepParams = new InventoryReportParams();
                if (!string.IsNullOrEmpty(storageLocationCode))
                {
                    // Only the From bound is filled; StorageLocationTo stays unset.
                    invRepParams.StorageLocationFrom = storageLocationCode;
                }

                if (!string.IsNullOrEmpty(warehouseCode))
                {
                    invRepParams.SboWarehouses = new List<string>(1);
                    invRepParams.SboWarehouses.Add(warehouseCode);
                }

                invRepParams.GroupBy = InventoryReportGroupByParameter.Detail;

                TordeniaFormFactory.Me.CreateTordeniaInventoryReportForm(this, invRepParams);

                // Because the form closes at the end of Initialize, the user never works with it
                // on this path.
                this.Close();
            }
        }

        /// <summary>
        /// Hands ShowDotNetFormOrSboContainer two ways to show BatchAttributeSelectionControl. The
        /// lambda builds the control on a new STA thread, because Windows Forms dialogs need a
        /// single-threaded apartment, and ShowDialog then blocks only that thread. The object array
        /// repeats the constructor arguments the lambda uses, with this form second and
        /// m_listOfBatchAttributes as the current selection.
        /// </summary>
        private void m_btnBatchAttributes_Click(object sender, SboButtonEventArgs e)
        {
            this.Parent.ShowDotNetFormOrSboContainer(
                typeof(TordeniaStandardDotNETControlSboForm), 
                typeof(Gui.Controls.BatchAttributeSelectionControl), 
                null,
                () => { 
                    System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(formHelper => {
                        Gui.Controls.BatchAttributeSelectionControl batchAttributeSelectionControl = new Gui.Controls.BatchAttributeSelectionControl(Parent, this, m_listOfBatchAttributes, null, null, false, null, null);

                        Parent.FormHelper.CreateForm(batchAttributeSelectionControl).ShowDialog();
                    }));
                    t.SetApartmentState(System.Threading.ApartmentState.STA);
                    t.Start(); 
                }, 
                this, 
                null, 
                new object[] { Parent, this, m_listOfBatchAttributes, null, null, false, null, null });
        }

        /// <summary>
        /// Called with the values a child form returns. A dictionary in the first slot replaces the
        /// current batch attribute selection; any other or missing value keeps the previous one.
        /// The label then shows "***" when at least one entry is selected. It is blank otherwise,
        /// including when the dictionary is null.
        /// </summary>
        public override void RefreshDataOnCloseChildForm(object sender, object[] returnValues)
        {
            if (returnValues != null && returnValues.Length > 0 && returnValues[0] is TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>>)
            {
                m_listOfBatchAttributes = (TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>>)returnValues[0];
            }

            m_batchAttributesUsedLabel.Caption = m_listOfBatchAttributes != null && m_listOfBatchAttributes.Count > 0 ? "***" : "";
        }

        /// <summary>
        /// The base class handles the press first. The OK item then starts the report only after
        /// the press has been processed (beforeAction false), and the before-action event is
        /// ignored.
        /// </summary>
        protected override void OnItemPressed(string itemUID, bool beforeAction)
        {
            base.OnItemPressed(itemUID, beforeAction);

            if (itemUID == Definitions.OK_BUTTON_ID && !beforeAction)
            {
                // The handler receives a new SboButtonEventArgs built with null and ignores both
                // of its arguments.
                this.m_okButton_Click(m_okButton, new SboButtonEventArgs(null));
            }
        }

        /// <summary>
        /// Batch To pick handler, run only after the action. The value is read from row 0, column 1
        /// of SelectedObjects. If that read throws, including when SelectedObjects is null, the
        /// exception is logged at debug level and null is written to the data source.
        /// </summary>
        private void m_batchNumberToEditText_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            if (!e.BeforeAction)
            {
                SAPbouiCOM.DataTable dt = null;
                dt = e.SelectedObjects;
                string value = null;
                
                try
                {
                    value = Convert.ToString(dt.GetValue(1, 0));
                }
                catch (Exception ex)
                {
                    s_log.DebugFormat("Exception: {0}", ex.ToString());
                }

                // ValueEx writes the picked value into the bound user data source, which updates
                // the edit bound to it.
                this.InternalSboFormObject.DataSources.UserDataSources.Item(Definitions.USER_DATA_SOURCE_BATCH_NUMBER_TO_ID).ValueEx = value;
            }
        }

        /// <summary>
        /// Mirrors the Batch To handler but writes into the Batch Number From data source.
        /// </summary>
        private void m_batchNumberFromEditText_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            if (!e.BeforeAction)
            {
                SAPbouiCOM.DataTable dt = null;
                dt = e.SelectedObjects;
                string value = null;

                try
                {
                    value = Convert.ToString(dt.GetValue(1, 0));
                }
                catch (Exception ex)
                {
                    s_log.DebugFormat("Exception: {0}", ex.ToString());
                }

                this.InternalSboFormObject.DataSources.UserDataSources.Item(Definitions.USER_DATA_SOURCE_BATCH_NUMBER_FROM_ID).ValueEx = value;
            }
        }

        /// <summary>
        /// Copies SelectedCodeValue into the warehouse data source after the action, with no check
        /// for an empty value.
        /// </summary>
        private void m_warehouseEditText_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            if (!e.BeforeAction)
            {
                this.InternalSboFormObject.DataSources.UserDataSources.Item(Definitions.USER_DATA_SOURCE_WAREHOUSE_ID).ValueEx = e.SelectedCodeValue;
            }
        }

        /// <summary>
        /// Same pattern for Item To: the picked code is written into its data source after the
        /// action.
        /// </summary>
        private void m_itemToEditText_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            if (!e.BeforeAction)
            {
                this.InternalSboFormObject.DataSources.UserDataSources.Item(Definitions.USER_DATA_SOURCE_ITEM_TO_ID).ValueEx = e.SelectedCodeValue;
            }
        }

        /// <summary>
        /// Same pattern for Item From.
        /// </summary>
        private void m_itemFromEditText_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            if (!e.BeforeAction)
            {
                this.InternalSboFormObject.DataSources.UserDataSources.Item(Definitions.USER_DATA_SOURCE_ITEM_FROM_ID).ValueEx = e.SelectedCodeValue;
            }
        }

        /// <summary>
        /// Builds InventoryReportParams from the controls' current values and opens the report form
        /// through TordeniaFormFactory. Text criteria pass through exactly as entered, so an empty
        /// edit gives an empty string. ItemGroups and SboWarehouses are set only when there is
        /// something to filter on.
        /// </summary>
        private void m_okButton_Click(object sender, SboButtonEventArgs e)
        {
            InventoryReportParams invRepParams = new InventoryReportParams();

            invRepParams.ItemCodeFrom = m_itemFromEditText.Value;
            invRepParams.ItemCodeTo = m_itemToEditText.Value;

            // A chosen group wins; otherwise the visible groups, if any, restrict the report. For
            // example, a blank combo with visible keys 100 and 105 gives ItemGroups [100, 105],
            // and choosing 105 gives [105]. With no visible groups and no choice, ItemGroups stays
            // unset.
            if (m_itemGroupComboBox.Selected != null && !String.IsNullOrEmpty(m_itemGroupComboBox.Selected.Value))
            {
                invRepParams.ItemGroups = new List<int>(1);
                invRepParams.ItemGroups.Add(Convert.ToInt32(m_itemGroupComboBox.Selected.Value));
            }
            else if (LogexGuiData.GI.VisibleItemGroups != null && LogexGuiData.GI.VisibleItemGroups.Count > 0)
            {
                invRepParams.ItemGroups = new List<int>(LogexGuiData.GI.VisibleItemGroups.Keys);
            }

            invRepParams.BarCode = m_barCodeEditText.Value;
            invRepParams.StorageLocationFrom = m_storageLocationFromEditText.Value;
            invRepParams.StorageLocationTo = m_storageLocationToEditText.Value;

            // Warehouses follow the same rule: the typed warehouse alone, else every visible SBO
            // warehouse key, else unset.
            if (!String.IsNullOrEmpty(m_warehouseEditText.Value))
            {
                invRepParams.SboWarehouses = new List<string>(1);
                invRepParams.SboWarehouses.Add(m_warehouseEditText.Value);
            }
            else if (LogexGuiData.GI.VisibleSboWarehouses != null && LogexGuiData.GI.VisibleSboWarehouses.Count > 0)
            {
                invRepParams.SboWarehouses = new List<string>(LogexGuiData.GI.VisibleSboWarehouses.Keys);
            }

            invRepParams.BatchNumberFrom = m_batchNumberFromEditText.Value;
            invRepParams.BatchNumberTo = m_batchNumberToEditText.Value;
            invRepParams.SSCC = m_ssccEditText.Value;
            invRepParams.LUID = m_luidEditText.Value;
            invRepParams.MasterLUID = m_masterLuidEditText.Value;
            invRepParams.MasterSSCC = m_masterSSCCEditText.Value;
            invRepParams.Supplier = m_supplierEditText.Value;
            invRepParams.SupplierPalletNumber = m_supplierPalletNumberEditText.Value;
            // The blank combo entry gives "", and no selection at all gives null.
            invRepParams.QualityStatus = m_qualityStatusComboBox.Selected != null ? m_qualityStatusComboBox.Selected.Value : null;

            // The combo value is the enum's integer as a string, so "2" parses to the member whose
            // value is 2. An empty or missing selection falls back to Detail.
            if (m_groupByComboBox.Selected != null && !String.IsNullOrEmpty(m_groupByComboBox.Selected.Value))
            {
                invRepParams.GroupBy = (InventoryReportGroupByParameter)Enum.Parse(typeof(InventoryReportGroupByParameter), m_groupByComboBox.Selected.Value);
            }
            else
            {
                invRepParams.GroupBy = InventoryReportGroupByParameter.Detail;
            }

            invRepParams.ListOfBatchAttributes = m_listOfBatchAttributes;

            // The report form is created with this form as its first argument, and this handler
            // does not close the selection form.
            TordeniaFormFactory.Me.CreateTordeniaInventoryReportForm(this, invRepParams);
        }

        /// <summary>
        /// Opens the formatted search on a location edit. Only when this form is the active SBO
        /// form does it make the From or To edit the active item. It then sends Shift+F2, which
        /// runs the formatted search that AddFormattedSearch registered on that item.
        /// </summary>
        private void m_locationButton_Click(object sender, SboButtonEventArgs e)
        {
            try
            {
                if (this.InternalSboApplicationObject.Forms.ActiveForm.UniqueID == this.UniqueID)
                {
                    // These strings are the From and To location edit UIDs. The button with UID
                    // "TORDENIA_0048" targets the To edit.
                    string postfix = "TORDENIA_0013";

                    if ((sender as SboButton).UniqueID == "TORDENIA_0048")
                    {
                        postfix = "TORDENIA_0049";
                    }

                    // The active item has to be set first, so the keystroke lands on the chosen
                    // edit.
                    this.InternalSboApplicationObject.Forms.ActiveForm.ActiveItem = postfix;
                    this.InternalSboApplicationObject.SendKeys("+{F2}");
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and also shown to the user as a localized status bar error
                // containing the exception message.
                s_log.Error("Error when clicking location button", ex);
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.InvReportFormSelectionCriteria.Errors.LocationButtonClick", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error, ex.Message);
            }
        }

        private void m_supplierButton_Click(object sender, SboButtonEventArgs e)
        {
            try
            {
                if (this.InternalSboApplicationObject.Forms.ActiveForm.UniqueID == this.UniqueID)
                {
                    string postfix = "TORDENIA_0043";

                    this.InternalSboApplicationObject.Forms.ActiveForm.ActiveItem = postfix;
                    this.InternalSboApplicationObject.SendKeys("+{F2}");
                }
            }
            catch (Exception ex)
            {
                s_log.Error("Error when clicking supplier button", ex);
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.InvReportFormSelectionCriteria.Errors.SupplierButtonClick", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Creates the item From/To, warehouse and batch From/To choose-from lists on the SBO form
        /// object. One creation-params object is reused, changing only UniqueID and ObjectType
        /// between Adds, so MultiSelection stays false for all five. Any exception stops the
        /// remaining lists from being created; it is logged at debug level and Initialize carries
        /// on.
        /// </summary>
        private void AddChooseFromList()
        {
            try
            {
                var oCFLs = this.InternalSboFormObject.ChooseFromLists;
                SAPbouiCOM.ChooseFromList oItem = null;
                SAPbouiCOM.Conditions oConds = null;
                SAPbouiCOM.Condition oCond = null;

                var oCFLCreationParams = (SAPbouiCOM.ChooseFromListCreationParams)InternalSboApplicationObject.CreateObject(SAPbouiCOM.BoCreatableObjectType.cot_ChooseFromListCreationParams);

                oCFLCreationParams.MultiSelection = false;
                oCFLCreationParams.ObjectType = "4";
                oCFLCreationParams.UniqueID = Definitions.CHOOSE_FROM_LIST_ITEM_FROM_ID;

                oItem = oCFLs.Add(oCFLCreationParams);
                // Every item list is limited to InvntItem = Y.
                oConds = oItem.GetConditions();
                oCond = oConds.Add();
                oCond.Alias = "InvntItem";
                oCond.Operation = SAPbouiCOM.BoConditionOperation.co_EQUAL;
                oCond.CondVal = "Y";
                // With visible groups, the group conditions are OR-ed inside one bracket and
                // AND-ed to the first condition. For keys 100 and 105 this gives InvntItem = Y AND
                // (ItmsGrpCod = 100 OR ItmsGrpCod = 105). The first group condition opens the
                // bracket, and after the loop the last one closes it.
                if (LogexGuiData.GI.VisibleItemGroups.Count > 0)
                {
                    oCond.Relationship = SAPbouiCOM.BoConditionRelationship.cr_AND;
                    bool first = true;
                    for (int i = 0; i < LogexGuiData.GI.VisibleItemGroups.Count; i++)
                    {
                        oCond = oConds.Add();
                        oCond.Alias = "ItmsGrpCod";
                        oCond.Operation = SAPbouiCOM.BoConditionOperation.co_EQUAL;
                        oCond.CondVal = LogexGuiData.GI.VisibleItemGroups.Keys[i].ToString();
                        oCond.Relationship = SAPbouiCOM.BoConditionRelationship.cr_OR;
                        if (first)
                        {
                            first = false; 
                            oCond.BracketOpenNum = 1;
                        }
                    }
                    // The last condition closes the bracket, and its trailing OR is reset to NONE.
                    // With a single key, the same condition both opens and closes the bracket.
                    oCond.BracketCloseNum = 1;
                    oCond.Relationship = SAPbouiCOM.BoConditionRelationship.cr_NONE;
                }
                // The conditions take effect only once they are written back with SetConditions.
                oItem.SetConditions(oConds);

                // The To list gets the same conditions under its own UID.
                oCFLCreationParams.UniqueID = Definitions.CHOOSE_FROM_LIST_ITEM_TO_ID;
                oItem = oCFLs.Add(oCFLCreationParams);
                oConds = oItem.GetConditions();
                oCond = oConds.Add();
                oCond.Alias = "InvntItem";
                oCond.Operation = SAPbouiCOM.BoConditionOperation.co_EQUAL;
                oCond.CondVal = "Y";
                if (LogexGuiData.GI.VisibleItemGroups.Count > 0)
                {
                    oCond.Relationship = SAPbouiCOM.BoConditionRelationship.cr_AND;
                    bool first = true;
                    for (int i = 0; i < LogexGuiData.GI.VisibleItemGroups.Count; i++)
                    {
                        oCond = oConds.Add();
                        oCond.Alias = "ItmsGrpCod";
                        oCond.Operation = SAPbouiCOM.BoConditionOperation.co_EQUAL;
                        oCond.CondVal = LogexGuiData.GI.VisibleItemGroups.Keys[i].ToString();
                        oCond.Relationship = SAPbouiCOM.BoConditionRelationship.cr_OR;
                        if (first)
                        {
                            first = false;
                            oCond.BracketOpenNum = 1;
                        }
                    }
                    oCond.BracketCloseNum = 1;
                    oCond.Relationship = SAPbouiCOM.BoConditionRelationship.cr_NONE;
                }
                oItem.SetConditions(oConds);


                // The warehouse list has no inventory condition. Conditions are set only when
                // visible warehouses exist, as a bracketed OR of WhsCode values; otherwise every
                // warehouse is offered.
                oCFLCreationParams.UniqueID = Definitions.CHOOSE_FROM_LIST_WAREHOUSE_ID;
                oCFLCreationParams.ObjectType = "64";
                oItem = oCFLs.Add(oCFLCreationParams);
                if (LogexGuiData.GI.VisibleSboWarehouses.Count > 0)
                {
                    oConds = oItem.GetConditions();
                    bool first = true;
                    for (int i = 0; i < LogexGuiData.GI.VisibleSboWarehouses.Count; i++)
                    {
                        oCond = oConds.Add();
                        oCond.Alias = "WhsCode";
                        oCond.Operation = SAPbouiCOM.BoConditionOperation.co_EQUAL;
                        oCond.CondVal = LogexGuiData.GI.VisibleSboWarehouses.Keys[i].ToString();
                        oCond.Relationship = SAPbouiCOM.BoConditionRelationship.cr_OR;
                        if (first)
                        {
                            first = false;
                            oCond.BracketOpenNum = 1;
                        }
                    }
                    oCond.BracketCloseNum = 1;
                    oCond.Relationship = SAPbouiCOM.BoConditionRelationship.cr_NONE;
                    oItem.SetConditions(oConds);
                }

                // Both batch lists are added without conditions.
                oCFLCreationParams.UniqueID = Definitions.CHOOSE_FROM_LIST_BATCH_NUMBER_FROM_ID;
                oCFLCreationParams.ObjectType = "106";
                oItem = oCFLs.Add(oCFLCreationParams);

                oCFLCreationParams.UniqueID = Definitions.CHOOSE_FROM_LIST_BATCH_NUMBER_TO_ID;
                oCFLCreationParams.ObjectType = "106";
                oItem = oCFLs.Add(oCFLCreationParams);
            }
            catch (Exception ex)
            {
                s_log.Debug(ex.Message);
            }
        }

        /// <summary>
        /// Upserts the formatted searches on both location edits so they run the "TORDENIA_LOCATIONS"
        /// user query. Both writes share one transaction scope, so either both are committed or
        /// neither is.
        /// </summary>
        private void AddFormattedSearch()
        {
            using (var outer = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var sboDbConnection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                {
                    int userQueryId;
                    // The user query's internal key is what each formatted search entry stores as
                    // UserQueryID.
                    using (var uq = new Foundation.Data.Sbo.Providers.SboUserQueryProvider(sboDbConnection).GetUserQueryByName("TORDENIA_LOCATIONS"))
                    {
                        userQueryId = uq.InternalKey;
                    }

                    // One provider on the same SBO connection handles both lookups and both
                    // writes.
                    var formattedSearchProvider = new Foundation.Data.Sbo.Providers.SboFormattedSearchProvider(sboDbConnection);

                    // Looked up by form type "TORDENIA_0002" and item UID "TORDENIA_0013". The FormType and
                    // ItemID written below have the same values, so the next lookup finds this
                    // entry again instead of adding a duplicate.
                    using (var indexBo = formattedSearchProvider.GetFormattedSearchIndex("TORDENIA_0002", "TORDENIA_0013", null))
                    {
                        // When no entry exists yet, a new one is created with action Query,
                        // pointing the From edit at the user query.
                        if (indexBo == null)
                        {
                            // if null then create new index
                            using (var newBo = formattedSearchProvider.GetNewBO())
                            {
                                newBo.ActionType = SboFormattedSearchAction.Query;
                                // The constant's value is "TORDENIA_0002", the form type of this form,
                                // so it is used here as the form type.
                                newBo.FormType = Definitions.CHOOSE_FROM_LIST_ITEM_FROM_ID;
                                newBo.ItemID = Definitions.LOCATION_FROM_EDIT_TEXT_ID;
                                newBo.UserQueryID = userQueryId;
                                formattedSearchProvider.AddBO(newBo);
                            }
                        }
                        else {
                            // otherwise update the existing index
                            indexBo.ActionType = SboFormattedSearchAction.Query;
                            indexBo.FormType = Definitions.CHOOSE_FROM_LIST_ITEM_FROM_ID;
                            indexBo.ItemID = Definitions.LOCATION_FROM_EDIT_TEXT_ID;
                            indexBo.UserQueryID = userQueryId;

                            // An existing entry is rewritten with the same values, so a changed
                            // user query key takes effect on the next Initialize.
                            formattedSearchProvider.UpdateBO(indexBo);
                        }
                    }

                    // Same upsert for the To location edit, with item UID "TORDENIA_0049".
                    using (var indexBo = formattedSearchProvider.GetFormattedSearchIndex("TORDENIA_0002", "TORDENIA_0049", null))
                    {
                        // Same branch as above: insert when missing, otherwise update, this time
                        // for the To edit.
                        if (indexBo == null)
                        {
                            // if null then create new index
                            using (var newBo = formattedSearchProvider.GetNewBO())
                            {
                                newBo.ActionType = SboFormattedSearchAction.Query;
                                newBo.FormType = Definitions.CHOOSE_FROM_LIST_ITEM_FROM_ID;
                                newBo.ItemID = Definitions.LOCATION_TO_EDIT_TEXT_ID;
                                newBo.UserQueryID = userQueryId;
                                formattedSearchProvider.AddBO(newBo);
                            }
                        }
                        else
                        {
                            // otherwise update the existing index
                            indexBo.ActionType = SboFormattedSearchAction.Query;
                            indexBo.FormType = Definitions.CHOOSE_FROM_LIST_ITEM_FROM_ID;
                            indexBo.ItemID = Definitions.LOCATION_TO_EDIT_TEXT_ID;
                            indexBo.UserQueryID = userQueryId;

                            formattedSearchProvider.UpdateBO(indexBo);
                        }
                    }
                }
                // Reached only when both upserts succeeded; without this call, disposing the scope
                // discards the writes.
                outer.Complete();
            }
        }

        /// <summary>
        /// Unlike the other pick handlers, this one writes only non-empty codes and sets Value on
        /// the stored data source. An empty pick therefore leaves the previous supplier in place.
        /// </summary>
        private void m_supplierEditText_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            if (!e.BeforeAction)
            {
                if (!string.IsNullOrEmpty(e.SelectedCodeValue))
                    m_supplierUserDataSource.Value = e.SelectedCodeValue;
            }
        }
    }
}
