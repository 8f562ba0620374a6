/*
 * Builds an SAP Business One form in code that collects picklist proposal selection criteria:
 * document type, warehouse, customer range, item range, item group and due date. On OK it packs
 * them into PicklistProposalManagerParams and hands them to TordeniaFormFactory to open the
 * proposal manager form. Initialize lays out the controls top to bottom with a running vertical
 * offset and binds the edit texts to user data sources and choose-from-lists. It fills the combo
 * boxes from LogexGuiData.GI, the OITB table, the OSE warehouse provider and the
 * PicklistProposalManagerOptions enum. The choose-from-list handlers write picked codes back into
 * the bound data sources, so the OK handler reads every criterion through the control values. The
 * shared LogexGuiData.GI.VisibleItemGroups and VisibleSboWarehouses shape both the item group
 * combo contents and the item choose-from-list conditions.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Sbo.Logex.Data.Generators.PicklistProposalManagerController;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Gui;
using SAPbouiCOM;
using BoConditionOperation = Fensanix.Foundation.SboGui.SboConditionOperation;
using ItemEventArgs = Fensanix.Foundation.SboGui.ItemEventArgs;
using PicklistProposalManagerController = Fensanix.Sbo.Logex.Data.Generators.PicklistProposalManagerController;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Initialize creates every control itself; the two string arguments are passed to the
    /// attribute as they stand.
    /// </summary>
    [SboFormAttribute(SboFormLoadType.GuiByCode, "TORDENIA_0064", "TORDENIA_0054")]
    public class TordeniaPicklistProposalManagerSelectionCriteriaForm : SboForm {
        
        #region Constants
        /// <summary>
        /// Item, data source and choose-from-list ids plus layout metrics. Ids must be unique
        /// within the form, because controls, LinkTo targets and data source bindings refer to each
        /// other only by these strings.
        /// </summary>
        private static class Definitions {
            /// <summary>
            /// SAP Business One gives items "1" and "2" the built-in OK and Cancel behaviour, which
            /// is why these two ids are plain numbers.
            /// </summary>
            public const string OK_BUTTON_ID = "1";
            public const string CANCEL_BUTTON_ID = "2";
            public const string SALES_ORDER_DATA_TABLE_ID = "TORDENIA_DT1";
            public const string SALES_ORDER_MATRIX_ID = "TORDENIA_M1";
            public const string CUSTOMER_DATA_TABLE_ID = "TORDENIA_DT2";
            public const string CUSTOMER_MATRIX_ID = "TORDENIA_M2";
            /// <summary>
            /// The left edit column starts at x 140 and is 130 wide, so it ends at 270, clear of
            /// the "To" label at 325.
            /// </summary>
            public const int X_LOCATION_LEFT_TXT = 140;
            public const int WIDTH_LEFT_TXT = 130;
            /// <summary>
            /// The "To" labels start at 325 and are sized EDIT_TO_LEFT - LABEL_TO_LEFT = 55 wide,
            /// so each label ends exactly where its right-hand edit field begins at 380.
            /// </summary>
            public const int LABEL_TO_LEFT = 325;
            public const int EDIT_TO_LEFT = 380;
            /// <summary>
            /// Rows are 14 high, so stepping by 15 leaves a one-pixel gap between rows.
            /// </summary>
            public const int VERTICAL_SPACER = 15;
            /// <summary>
            /// Labels sit at x 5 and are 120 wide, so they end at 125, which is where the
            /// linked-arrow buttons are placed (140 - 15).
            /// </summary>
            public const int WIDTH_LBL = 120;

            public const string LBL_CUSTOMER_CARD_CODE_ID = "TORDENIA_0001";
            public const string LINKED_BUTTON_CUSTOMER_CARD_CODE_ID = "TORDENIA_0002";
            public const string TXT_CUSTOMER_CARD_CODE_ID = "TORDENIA_0003";
            public const string TXT_CUSTOMER_CARD_NAME_ID = "TORDENIA_0004";
            public const string DS_CUSTOMER_ID = "DS_C";
            public const string CFL_CUSTOMER_ID = "TORDENIA_CL_03";

            public const string LBL_CUSTOMER_TO_CARD_CODE_ID = "TORDENIA_0005";
            public const string LINKED_BUTTON_CUSTOMER_TO_CARD_CODE_ID = "TORDENIA_0006";
            public const string TXT_CUSTOMER_TO_CARD_CODE_ID = "TORDENIA_0007";
            public const string TXT_CUSTOMER_TO_CARD_NAME_ID = "TORDENIA_0008";
            public const string DS_CUSTOMER_TO_ID = "DS_C_TO";
            public const string CFL_CUSTOMER_TO_ID = "TORDENIA_CL_02";

            public const string CMB_WAREHOUSE_ID = "TORDENIA_0013";
            public const string LBL_WAREHOUSE_ID = "TORDENIA_0014";

            public const string CMB_BP_GROUP_ID = "TORDENIA_0015";
            public const string LBL_BP_GROUP_ID = "TORDENIA_0016";
            public const string CMB_GROUPING_OPTION_ID = "TORDENIA_0017";
            public const string LBL_GROUPING_OPTION_ID = "TORDENIA_0018";

            
            public const string BTN_GENERATE_PICK_LIST_PROPOSAL_ID = "TORDENIA_BTN_GP";

            public const string CMB_DOCUMENT_TYPE_ID = "TORDENIA_0025";
            public const string LBL_DOCUMENT_TYPE_ID = "TORDENIA_0026";

            public const string ITEM_FROM_EDIT_TEXT_ID = "TORDENIA_0027";
            public const string ITEM_FROM_STATIC_TEXT_ID = "TORDENIA_0028";
            /// <summary>
            /// The item from/to choose-from-list and data source ids are used twice: by the wrapper
            /// bindings in Initialize and by the raw SAP objects in AddChooseFromList and the item
            /// handlers.
            /// </summary>
            public const string USER_DATA_SOURCE_ITEM_FROM_ID = "TORDENIA_0034";
            public const string CHOOSE_FROM_LIST_ITEM_FROM_ID = "TORDENIA_0033";
            public const string ITEM_GROUP_STATIC_TEXT_ID = "TORDENIA_0029";

            public const string ITEM_TO_EDIT_TEXT_ID = "TORDENIA_0030";
            public const string ITEM_TO_STATIC_TEXT_ID = "TORDENIA_0031";
            public const string USER_DATA_SOURCE_ITEM_TO_ID = "DS_0102";
            public const string CHOOSE_FROM_LIST_ITEM_TO_ID = "CL_0102";

            public const string ITEM_GROUP_COMBOBOX_ID = "TORDENIA_0032";
            public const string USER_DATA_SOURCE_ITEM_GROUP_ID = "DS_0103";
            public const string DATE_STATIC_TEXT_ID = "TORDENIA_0035";
            public const string DATE_EDIT_TEXT_ID = "TORDENIA_0036";
            public const string DATE_USER_DATA_SOURCE_ID = "TORDENIA_0037";
        }
        #endregion

        /// <summary>
        /// Written to only from the catch block of AddChooseFromList.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Controls
        private SboButton m_btnOk;
        private SboButton m_btnCancel;
        private SboComboBox m_cmbDocumentType;
        private SboStaticText m_lblDocumentType;
        private SboStaticText m_lblCustomerCardCode;
        private SboEditText m_txtCustomerCardCode;
        private SboEditText m_txtCustomerCardName;
        private SboLinkedButton m_customerLinkedButton;
        private SboStaticText m_lblCustomerToCardCode;
        private SboEditText m_txtCustomerToCardCode;
        private SboEditText m_txtCustomerToCardName;
        private SboLinkedButton m_customerToLinkedButton;
        private SboUserDataSource m_customerUserDataSource;
        private SboChooseFromList m_customerChooseFromList;
        private SboUserDataSource m_customerToUserDataSource;
        private SboChooseFromList m_customerToChooseFromList;
        private SboComboBox m_cmbWarehouse;
        private SboStaticText m_lblWarehouse;
        /// <summary>
        /// Maps an SBO warehouse code to its OSE warehouse Code. LoadComboBoxWarehouses fills it
        /// and keeps the first entry when a code repeats.
        /// </summary>
        private readonly TordeniaDictionary<string, string> m_listOfWhsBySboCode = new TordeniaDictionary<string, string>();
        private SboStaticText m_itemFromStaticText;
        private SboEditText m_itemFromEditText;
        private SboStaticText m_itemToStaticText;
        private SboEditText m_itemToEditText;
        private SboStaticText m_itemGroupStaticText;
        /// <summary>
        /// Created only when LogexGuiData.GI has no visible item groups and the combo must be
        /// filled from OITB instead.
        /// </summary>
        private SboDBDataSource m_itemGroupDBDataSource;
        private SboComboBox m_itemGroupComboBox;

        private SboStaticText m_dateToStaticText;
        private SboEditText m_dateToEditText;
        /// <summary>
        /// Only forwards to the base form; every control and data source is created later in
        /// Initialize.
        /// </summary>
        public TordeniaPicklistProposalManagerSelectionCriteriaForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm) {
        }
        #endregion

        #region Lifecycle
        /// <summary>
        /// Creates all controls in row order. verticalSortValue gives row tops of 10 (document
        /// type), 25 (warehouse), 40 and 55 (customer code and name), 70 (items), 85 (item group)
        /// and 100 (due date).
        /// </summary>
        public override void Initialize() {
            base.Initialize();

            Title = @"Picklist proposal manager selection criteria";
            Size = new System.Drawing.Size(550, 240);
            Location = new System.Drawing.Point(400, 100);
            LocalizationKey = @"Logex.AddOn.PicklistProposalManagerSelectionCriteriaForm";

            // Running y coordinate for the current row, advanced by VERTICAL_SPACER after each
            // row.
            int verticalSortValue = 10;

            //Document type
            m_cmbDocumentType = Controls.Add<SboComboBox>(Definitions.CMB_DOCUMENT_TYPE_ID);
            m_cmbDocumentType.Size = new System.Drawing.Size(Definitions.WIDTH_LEFT_TXT, 14);
            m_cmbDocumentType.Location = new System.Drawing.Point(Definitions.X_LOCATION_LEFT_TXT, verticalSortValue);
            m_cmbDocumentType.LinkTo = Definitions.LBL_DOCUMENT_TYPE_ID;
            // AffectsFormMode false keeps changes to this selection-only field from switching the
            // form into update mode; the other criteria controls set it the same way.
            m_cmbDocumentType.AffectsFormMode = false;
            // Shows the localized description instead of the numeric enum value that
            // LoadComboBoxDocumentTypes stores as the key.
            m_cmbDocumentType.DisplayValidValueDescription = true;

            m_lblDocumentType = Controls.Add<SboStaticText>(Definitions.LBL_DOCUMENT_TYPE_ID);
            m_lblDocumentType.Size = new System.Drawing.Size(Definitions.WIDTH_LBL, 14);
            m_lblDocumentType.Location = new System.Drawing.Point(5, verticalSortValue);
            m_lblDocumentType.LinkTo = Definitions.CMB_DOCUMENT_TYPE_ID;
            m_lblDocumentType.Caption = @"Document type";
            m_lblDocumentType.LocalizationKey = "Logex.AddOn.PicklistProposalManagerSelectionCriteriaForm.LblDocumentType";

            m_btnOk = Controls.Add<SboButton>(Definitions.OK_BUTTON_ID);
            // Anchored to the form bottom rather than to verticalSortValue; with the 240 height
            // set above this gives y 178.
            m_btnOk.Location = new System.Drawing.Point(5, Height - 62);
            m_btnOk.Size = new System.Drawing.Size(65, 19);
            // Only OK gets a handler here; Cancel is left to the built-in behaviour of item "2".
            m_btnOk.Click += m_btnOk_Click;

            m_btnCancel = Controls.Add<SboButton>(Definitions.CANCEL_BUTTON_ID);
            // Shares the OK button's y and sits 10 pixels to its right (5 + 65 + 10 = 80).
            m_btnCancel.Location = new System.Drawing.Point(80, m_btnOk.Location.Y);
            m_btnCancel.Size = new System.Drawing.Size(65, 19);

            verticalSortValue += Definitions.VERTICAL_SPACER;

            //Warehouse
            m_cmbWarehouse = Controls.Add<SboComboBox>(Definitions.CMB_WAREHOUSE_ID);
            m_cmbWarehouse.Size = new System.Drawing.Size(Definitions.WIDTH_LEFT_TXT, 14);
            m_cmbWarehouse.Location = new System.Drawing.Point(Definitions.X_LOCATION_LEFT_TXT, verticalSortValue);
            m_cmbWarehouse.LinkTo = Definitions.LBL_WAREHOUSE_ID;
            m_cmbWarehouse.AffectsFormMode = false;

            m_lblWarehouse = Controls.Add<SboStaticText>(Definitions.LBL_WAREHOUSE_ID);
            m_lblWarehouse.Size = new System.Drawing.Size(Definitions.WIDTH_LBL, 14);
            m_lblWarehouse.Location = new System.Drawing.Point(5, verticalSortValue);
            m_lblWarehouse.LinkTo = Definitions.CMB_WAREHOUSE_ID;
            m_lblWarehouse.Caption = @"Warehouse";
            m_lblWarehouse.LocalizationKey = "Logex.AddOn.PicklistProposalManagerSelectionCriteriaForm.LblWarehouse";

            verticalSortValue += Definitions.VERTICAL_SPACER;
            //Customer
            m_txtCustomerCardCode = Controls.Add<SboEditText>(Definitions.TXT_CUSTOMER_CARD_CODE_ID);
            m_txtCustomerCardCode.Location = new System.Drawing.Point(Definitions.X_LOCATION_LEFT_TXT, verticalSortValue);
            m_txtCustomerCardCode.Size = new System.Drawing.Size(Definitions.WIDTH_LEFT_TXT, 14);
            m_txtCustomerCardCode.AffectsFormMode = false;
            // The code field stays editable so the user can pick from the list, while the name
            // field below is disabled and only displays.
            m_txtCustomerCardCode.Enabled = true;

            m_customerUserDataSource = UserDataSources.Add(Definitions.DS_CUSTOMER_ID, 15);
            // The customer list is a business partner list restricted by the next line to CardType
            // "C", so only customers can be chosen.
            m_customerChooseFromList = ChooseFromLists.Add(Definitions.CFL_CUSTOMER_ID, SboBusinessObjectType.BusinessPartner, false);
            m_customerChooseFromList.Conditions.Add("CardType", SboConditionOperation.Equal, "C");
            // The user data source must exist before binding, and the choose-from-list before
            // SetChooseFromList, which is why both are added just above.
            m_txtCustomerCardCode.BindToUserDataSource(Definitions.DS_CUSTOMER_ID);
            // CardCode is the column whose value the choose-from-list writes back into this field.
            m_txtCustomerCardCode.SetChooseFromList(Definitions.CFL_CUSTOMER_ID, "CardCode");
            // The handler copies the chosen code into the data source and fills the read-only name
            // field.
            m_txtCustomerCardCode.ChooseFromList += m_txtCustomerCardCode_ChooseFromList;

            m_lblCustomerCardCode = Controls.Add<SboStaticText>(Definitions.LBL_CUSTOMER_CARD_CODE_ID);
            m_lblCustomerCardCode.Location = new System.Drawing.Point(5, verticalSortValue);
            m_lblCustomerCardCode.Size = new System.Drawing.Size(Definitions.WIDTH_LBL, 14);
            m_lblCustomerCardCode.LinkTo = Definitions.TXT_CUSTOMER_CARD_CODE_ID;
            m_lblCustomerCardCode.Caption = @"Customer";
            m_lblCustomerCardCode.LocalizationKey = "Logex.AddOn.PicklistProposalManagerSelectionCriteriaForm.LblCustomerCode";

            m_customerLinkedButton = Controls.Add<SboLinkedButton>(Definitions.LINKED_BUTTON_CUSTOMER_CARD_CODE_ID);
            // Placed 15 pixels left of the edit field and one pixel lower, so the 9x9 arrow sits
            // inside the 14-pixel row.
            m_customerLinkedButton.Location = new System.Drawing.Point(Definitions.X_LOCATION_LEFT_TXT - 15, verticalSortValue + 1);
            m_customerLinkedButton.LinkedBusinessObject = SboBusinessObjectType.BusinessPartner;
            m_customerLinkedButton.LinkTo = Definitions.TXT_CUSTOMER_CARD_CODE_ID;
            m_customerLinkedButton.Size = new System.Drawing.Size(9, 9);

            m_txtCustomerCardName = Controls.Add<SboEditText>(Definitions.TXT_CUSTOMER_CARD_NAME_ID);
            // One row below the code field (40 + 15 = 55), which is why two spacer steps follow
            // the customer block.
            m_txtCustomerCardName.Location = new System.Drawing.Point(Definitions.X_LOCATION_LEFT_TXT, verticalSortValue + Definitions.VERTICAL_SPACER);
            m_txtCustomerCardName.Size = new System.Drawing.Size(Definitions.WIDTH_LEFT_TXT, 14);
            m_txtCustomerCardName.AffectsFormMode = false;
            m_txtCustomerCardName.Enabled = false;


            // The upper bound of the customer range, on the same row as the lower bound but in the
            // right column at x 380.
            m_txtCustomerToCardCode = Controls.Add<SboEditText>(Definitions.TXT_CUSTOMER_TO_CARD_CODE_ID);
            m_txtCustomerToCardCode.Location = new System.Drawing.Point(Definitions.EDIT_TO_LEFT, verticalSortValue);
            m_txtCustomerToCardCode.Size = new System.Drawing.Size(Definitions.WIDTH_LEFT_TXT, 14);
            m_txtCustomerToCardCode.AffectsFormMode = false;
            m_txtCustomerToCardCode.Enabled = true;
            // LinkTo points at the "from" code field, as do the "To" label and name field below.
            m_txtCustomerToCardCode.LinkTo = Definitions.TXT_CUSTOMER_CARD_CODE_ID;

            // Uses its own data source and choose-from-list, so the two bounds are stored and
            // picked independently.
            m_customerToUserDataSource = UserDataSources.Add(Definitions.DS_CUSTOMER_TO_ID, 15);
            m_customerToChooseFromList = ChooseFromLists.Add(Definitions.CFL_CUSTOMER_TO_ID, SboBusinessObjectType.BusinessPartner, false);
            m_customerToChooseFromList.Conditions.Add("CardType", SboConditionOperation.Equal, "C");
            m_txtCustomerToCardCode.BindToUserDataSource(Definitions.DS_CUSTOMER_TO_ID);
            m_txtCustomerToCardCode.SetChooseFromList(Definitions.CFL_CUSTOMER_TO_ID, "CardCode");
            m_txtCustomerToCardCode.ChooseFromList += m_txtCustomerToCardCode_ChooseFromList;

            m_lblCustomerToCardCode = Controls.Add<SboStaticText>(Definitions.LBL_CUSTOMER_TO_CARD_CODE_ID);
            m_lblCustomerToCardCode.Location = new System.Drawing.Point(Definitions.LABEL_TO_LEFT, verticalSortValue);
            m_lblCustomerToCardCode.Size = new System.Drawing.Size(Definitions.EDIT_TO_LEFT - Definitions.LABEL_TO_LEFT, 14);
            m_lblCustomerToCardCode.Caption = @"To";
            m_lblCustomerToCardCode.LocalizationKey = "Logex.AddOn.PicklistProposalManagerSelectionCriteriaForm.LblCustomerTo";
            m_lblCustomerToCardCode.LinkTo = Definitions.TXT_CUSTOMER_CARD_CODE_ID;

            m_customerToLinkedButton = Controls.Add<SboLinkedButton>(Definitions.LINKED_BUTTON_CUSTOMER_TO_CARD_CODE_ID);
            // Same 15-pixel offset as the left arrow: 380 - 15 = 365.
            m_customerToLinkedButton.Location = new System.Drawing.Point(Definitions.EDIT_TO_LEFT - 15, verticalSortValue + 1);
            m_customerToLinkedButton.LinkedBusinessObject = SboBusinessObjectType.BusinessPartner;
            m_customerToLinkedButton.LinkTo = Definitions.TXT_CUSTOMER_TO_CARD_CODE_ID;
            m_customerToLinkedButton.Size = new System.Drawing.Size(9, 9);

            m_txtCustomerToCardName = Controls.Add<SboEditText>(Definitions.TXT_CUSTOMER_TO_CARD_NAME_ID);
            m_txtCustomerToCardName.Location = new System.Drawing.Point(Definitions.EDIT_TO_LEFT, verticalSortValue + Definitions.VERTICAL_SPACER);
            m_txtCustomerToCardName.Size = new System.Drawing.Size(Definitions.WIDTH_LEFT_TXT, 14);
            m_txtCustomerToCardName.LinkTo = Definitions.TXT_CUSTOMER_CARD_CODE_ID;
            m_txtCustomerToCardName.AffectsFormMode = false;
            m_txtCustomerToCardName.Enabled = false;

            // Two steps: one for the customer name row at 55 and one to reach the item row at 70.
            verticalSortValue += Definitions.VERTICAL_SPACER;
            verticalSortValue += Definitions.VERTICAL_SPACER;

            // Data sources and the item choose-from-lists must exist before the edit texts below
            // bind to them. The item code sources are created with 50, and the group source holds
            // a long number that matches the integer group keys.
            UserDataSources.Add(Definitions.USER_DATA_SOURCE_ITEM_FROM_ID, 50);
            UserDataSources.Add(Definitions.USER_DATA_SOURCE_ITEM_TO_ID, 50);
            UserDataSources.Add(Definitions.USER_DATA_SOURCE_ITEM_GROUP_ID, SboUserDataSourceDataType.LongNumber);
            // Creates CL items from and to through the raw SAP API; any failure inside it is only
            // logged.
            AddChooseFromList();

            m_itemFromEditText = Controls.Add<SboEditText>(Definitions.ITEM_FROM_EDIT_TEXT_ID);
            m_itemFromEditText.Location = new System.Drawing.Point(Definitions.X_LOCATION_LEFT_TXT, verticalSortValue);
            m_itemFromEditText.Size = new System.Drawing.Size(Definitions.WIDTH_LEFT_TXT, 14);
            m_itemFromEditText.LinkTo = Definitions.ITEM_FROM_STATIC_TEXT_ID; ;
            // Bound to the user data source that m_itemFromEditText_ChooseFromList writes into, so
            // a pick shows up here and in Value.
            m_itemFromEditText.BindToUserDataSource(Definitions.USER_DATA_SOURCE_ITEM_FROM_ID);
            // ItemCode is the column the item choose-from-list returns.
            m_itemFromEditText.SetChooseFromList(Definitions.CHOOSE_FROM_LIST_ITEM_FROM_ID, "ItemCode");
            m_itemFromEditText.ChooseFromList += m_itemFromEditText_ChooseFromList;
            m_itemFromEditText.AffectsFormMode = false;

            m_itemFromStaticText = Controls.Add<SboStaticText>(Definitions.ITEM_FROM_STATIC_TEXT_ID);
            m_itemFromStaticText.Location = new System.Drawing.Point(5, verticalSortValue);
            m_itemFromStaticText.Size = new System.Drawing.Size(Definitions.WIDTH_LBL, 14);
            m_itemFromStaticText.LinkTo = Definitions.ITEM_FROM_EDIT_TEXT_ID;
            m_itemFromStaticText.Caption = @"Item Number From";
            m_itemFromStaticText.LocalizationKey = "Logex.AddOn.PicklistProposalManagerFormSelectionCriteria.LblItemFrom";


            // The upper bound of the item range, laid out and wired like the lower bound but in
            // the right column.
            m_itemToEditText = Controls.Add<SboEditText>(Definitions.ITEM_TO_EDIT_TEXT_ID);
            m_itemToEditText.Location = new System.Drawing.Point(Definitions.EDIT_TO_LEFT, verticalSortValue);
            m_itemToEditText.Size = new System.Drawing.Size(Definitions.WIDTH_LEFT_TXT, 14);
            m_itemToEditText.LinkTo = Definitions.ITEM_TO_STATIC_TEXT_ID;
            m_itemToEditText.BindToUserDataSource(Definitions.USER_DATA_SOURCE_ITEM_TO_ID);
            // Its list, created in AddChooseFromList, also carries the warehouse conditions when
            // visible warehouses exist.
            m_itemToEditText.SetChooseFromList(Definitions.CHOOSE_FROM_LIST_ITEM_TO_ID, "ItemCode");
            m_itemToEditText.ChooseFromList += m_itemToEditText_ChooseFromList;
            m_itemToEditText.AffectsFormMode = false;

            m_itemToStaticText = Controls.Add<SboStaticText>(Definitions.ITEM_TO_STATIC_TEXT_ID);
            m_itemToStaticText.Location = new System.Drawing.Point(Definitions.LABEL_TO_LEFT, verticalSortValue);
            m_itemToStaticText.Size = new System.Drawing.Size(Definitions.EDIT_TO_LEFT - Definitions.LABEL_TO_LEFT, 14);
            m_itemToStaticText.LinkTo = Definitions.ITEM_TO_EDIT_TEXT_ID;
            m_itemToStaticText.Caption = @"To";
            m_itemToStaticText.LocalizationKey = "Logex.AddOn.PicklistProposalManagerFormSelectionCriteria.LblItemTo";

            verticalSortValue += Definitions.VERTICAL_SPACER;

            m_itemGroupComboBox = Controls.Add<SboComboBox>(Definitions.ITEM_GROUP_COMBOBOX_ID);
            m_itemGroupComboBox.Location = new System.Drawing.Point(Definitions.X_LOCATION_LEFT_TXT, verticalSortValue);
            m_itemGroupComboBox.Size = new System.Drawing.Size(Definitions.WIDTH_LEFT_TXT, 14);
            m_itemGroupComboBox.LinkTo = Definitions.ITEM_GROUP_STATIC_TEXT_ID;
            m_itemGroupComboBox.DisplayValidValueDescription = true;
            // Binding to a LongNumber source means the selected key is numeric text, which the OK
            // handler converts with Convert.ToInt32.
            m_itemGroupComboBox.BindToUserDataSource(Definitions.USER_DATA_SOURCE_ITEM_GROUP_ID);
            m_itemGroupComboBox.AffectsFormMode = false;
            // A blank first entry lets the user choose no group; the OK handler then falls back to
            // all visible groups or leaves ItemGroups unset.
            m_itemGroupComboBox.ValidValues.Add("", "");
            // If visible groups are configured, only they are offered, keyed by their numeric code
            // with their stored text as description.
            if (LogexGuiData.GI.VisibleItemGroups.Count > 0) {
                for (int counter = 0; counter < LogexGuiData.GI.VisibleItemGroups.Count; counter++) {
                    m_itemGroupComboBox.ValidValues.Add(LogexGuiData.GI.VisibleItemGroups.Keys[counter].ToString(), LogexGuiData.GI.VisibleItemGroups.Values[counter]);
                }
            } else {
                // With no visible groups, every OITB row is queried and the first two columns of
                // each row become value and description.
                m_itemGroupDBDataSource = DBDataSources.Add("OITB");
                m_itemGroupDBDataSource.Query();
                for (int counter = 0; counter < m_itemGroupDBDataSource.Size; counter++) {
                    m_itemGroupComboBox.ValidValues.Add(m_itemGroupDBDataSource.GetValue(0, counter), m_itemGroupDBDataSource.GetValue(1, counter));
                }
            }

            m_itemGroupStaticText = Controls.Add<SboStaticText>(Definitions.ITEM_GROUP_STATIC_TEXT_ID);
            m_itemGroupStaticText.Location = new System.Drawing.Point(5, verticalSortValue);
            m_itemGroupStaticText.Size = new System.Drawing.Size(Definitions.WIDTH_LBL, 14);
            m_itemGroupStaticText.LinkTo = Definitions.ITEM_GROUP_COMBOBOX_ID;
            m_itemGroupStaticText.Caption = @"Item Group";
            m_itemGroupStaticText.LocalizationKey = "Logex.AddOn.PicklistProposalManagerFormSelectionCriteria.LblItemGroup";

            verticalSortValue += Definitions.VERTICAL_SPACER;

            // A Date-typed source, so the bound edit text holds a date that the OK handler
            // converts with SboHelper.ConvertBoundEditTextValueToDate.
            UserDataSources.Add(Definitions.DATE_USER_DATA_SOURCE_ID, SboUserDataSourceDataType.Date);
            
            m_dateToEditText = Controls.Add<SboEditText>(Definitions.DATE_EDIT_TEXT_ID);
            m_dateToEditText.Location = new System.Drawing.Point(Definitions.X_LOCATION_LEFT_TXT, verticalSortValue);
            m_dateToEditText.Size = new System.Drawing.Size(Definitions.WIDTH_LEFT_TXT, 14);
            m_dateToEditText.LinkTo = Definitions.DATE_STATIC_TEXT_ID;
            m_dateToEditText.AffectsFormMode = false;
            m_dateToEditText.BindToUserDataSource(Definitions.DATE_USER_DATA_SOURCE_ID);

            m_dateToStaticText = Controls.Add<SboStaticText>(Definitions.DATE_STATIC_TEXT_ID);
            m_dateToStaticText.Location = new System.Drawing.Point(5, verticalSortValue);
            m_dateToStaticText.Size = new System.Drawing.Size(Definitions.WIDTH_LBL, 14);
            m_dateToStaticText.LinkTo = Definitions.DATE_EDIT_TEXT_ID;
            m_dateToStaticText.Caption = @"Due Date To";
            m_dateToStaticText.LocalizationKey = "Logex.AddOn.PicklistProposalManagerSelectionCriteriaForm.LblDueDateTo";

            // One open connection serves both loads and is disposed at the end of the block,
            // before the form is shown.
            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection()) {
                var productionOrderProvider = new TordeniaProductionOrderProvider(dbConn);
                LoadComboBoxWarehouses(dbConn);
                // UseProposalForPicking decides whether the Production document type is offered at
                // all.
                LoadComboBoxDocumentTypes(productionOrderProvider.UseProposalForPicking());
            }

            // Focus starts on the document type, the first required field.
            SetActiveControl(m_cmbDocumentType);
        }

        /// <summary>
        /// Validates the two required fields, builds the generator parameters from every criterion
        /// and opens the proposal manager form. Empty optional fields pass through as empty strings
        /// or null.
        /// </summary>
        private void m_btnOk_Click(object sender, SboButtonEventArgs e) {
            // Document type and warehouse are mandatory; a missing or empty selection in either
            // cancels the click and shows a localized warning.
            if (m_cmbDocumentType.Selected == null || string.IsNullOrEmpty(m_cmbDocumentType.Selected.Value) ||
               m_cmbWarehouse.Selected == null || string.IsNullOrEmpty(m_cmbWarehouse.Selected.Value)) {
                // Setting Cancel stops the OK button's own processing, so the form stays open for
                // correction.
                e.Cancel = true;
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.PicklistProposalManagerFormSelectionCriteria.Messages.NoDocTypeOrWhsSelected", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Warning);
                return;
            }

            // The combo value is the enum's integer as text (see LoadComboBoxDocumentTypes);
            // Enum.Parse accepts numeric strings, so "2" parses to the member whose value is 2.
            PicklistProposalManagerParams generateParams = new PicklistProposalManagerParams {
                DocumentType = (PicklistProposalManagerOptions) Enum.Parse(typeof(PicklistProposalManagerOptions), m_cmbDocumentType.Selected.Value),
                CustomerFrom = m_txtCustomerCardCode.Value,
                CustomerTo = m_txtCustomerToCardCode.Value
            };

            if (m_cmbWarehouse.Selected != null && !string.IsNullOrEmpty(m_cmbWarehouse.Selected.Value)) {
                generateParams.SboWarehouse = m_cmbWarehouse.Selected.Value;
            }
            
            
            // Item bounds come from the edit values that the item choose-from-list handlers fill;
            // either may be empty.
            generateParams.ItemCodeFrom = m_itemFromEditText.Value;
            generateParams.ItemCodeTo = m_itemToEditText.Value;

            // A chosen group gives a one-element list, for example "105" gives [105]. With no
            // choice, all visible group keys are passed; with neither, ItemGroups is left as the
            // initializer set it.
            if (m_itemGroupComboBox.Selected != null && !string.IsNullOrEmpty(m_itemGroupComboBox.Selected.Value)) {
                generateParams.ItemGroups = new List<int>(1);
                generateParams.ItemGroups.Add(Convert.ToInt32(m_itemGroupComboBox.Selected.Value));
            } else if (LogexGuiData.GI.VisibleItemGroups != null && LogexGuiData.GI.VisibleItemGroups.Count > 0) {
                generateParams.ItemGroups = new List<int>(LogexGuiData.GI.VisibleItemGroups.Keys);
            }

            // An empty date field gives a DueDateTo of null; otherwise the bound text is converted
            // to a DateTime.
            if (!string.IsNullOrEmpty(m_dateToEditText.Value)) {
                DateTime dueDate = Fensanix.Foundation.Data.Sbo.Utilities.SboHelper.ConvertBoundEditTextValueToDate(m_dateToEditText.Value);
                generateParams.DueDateTo = dueDate;
            } else {
                generateParams.DueDateTo = null;
            }

            // Passes this form as the parent together with the filled parameters.
            TordeniaFormFactory.Me.CreateTordeniaPicklistProposalManagerForm(this, generateParams);
        }


        #endregion

        #region Event handlers
        /// <summary>
        /// Acts only after the choose-from-list has closed (BeforeAction false). A chosen code goes
        /// into the bound data source and its name into the read-only field, and an empty selection
        /// clears both.
        /// </summary>
        private void m_txtCustomerCardCode_ChooseFromList(object sender, SboChooseFromListEventArgs e) {
            if (e.BeforeAction == false) {
                if (!string.IsNullOrEmpty(e.SelectedCodeValue)) {
                    m_customerUserDataSource.Value = e.SelectedCodeValue;
                    m_txtCustomerCardName.Value = e.SelectedNameValue;
                } else {
                    m_customerUserDataSource.Value = string.Empty;
                    m_txtCustomerCardName.Value = string.Empty;
                }
            }
        }

        /// <summary>
        /// Same logic as the "from" handler, but for the upper customer bound and its own data
        /// source and name field.
        /// </summary>
        private void m_txtCustomerToCardCode_ChooseFromList(object sender, SboChooseFromListEventArgs e) {
            if (e.BeforeAction == false) {
                if (!string.IsNullOrEmpty(e.SelectedCodeValue)) {
                    m_customerToUserDataSource.Value = e.SelectedCodeValue;
                    m_txtCustomerToCardName.Value = e.SelectedNameValue;
                } else {
                    m_customerToUserDataSource.Value = string.Empty;
                    m_txtCustomerToCardName.Value = string.Empty;
                }
            }
        }

        /// <summary>
        /// Fills the warehouse combo with each non-cancelled OSE warehouse from the record set,
        /// using the SBO warehouse code as value and the name as description, and records the
        /// SBO-to-OSE code mapping.
        /// </summary>
        private void LoadComboBoxWarehouses(TordeniaDbConnection dbConn) {
            var oseWarehouseProvider = new TordeniaOseWarehouseProvider(dbConn);
            // Clearing first keeps a repeated call from duplicating entries.
            m_cmbWarehouse.ValidValues.Clear();
            using (var oseWarehouse = oseWarehouseProvider.GetAllOseWarehousesNotCancelled(true)) {
                // Walks the record set until EoF; MoveNext is needed on every pass or the loop
                // never ends.
                while (oseWarehouse.EoF == false) {
                    m_cmbWarehouse.ValidValues.Add(oseWarehouse.SboWarehouseCode, oseWarehouse.Name);

                    if (!m_listOfWhsBySboCode.ContainsKey(oseWarehouse.SboWarehouseCode)) {
                        m_listOfWhsBySboCode.Add(oseWarehouse.SboWarehouseCode, oseWarehouse.Code);
                    }
                
                    oseWarehouse.MoveNext();
                }
                // With no warehouses, the combo is disabled, so the OK handler's
                // required-warehouse check can never pass.
                if (oseWarehouse.RecordCount <= 0) {
                    m_cmbWarehouse.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Offers every PicklistProposalManagerOptions member except Production, which is added
        /// only when usePickListForProduction is true. Each entry's value is the member's integer
        /// as text and its localization key ends with the member name, e.g. a member X valued 3
        /// gives value "3" and key suffix "ValidValue.X".
        /// </summary>
        private void LoadComboBoxDocumentTypes(bool usePickListForProduction) {
            foreach (int docType in Enum.GetValues(typeof(PicklistProposalManagerOptions))) {
                if (((int) PicklistProposalManagerOptions.Production != docType) || 
                    (((int) PicklistProposalManagerOptions.Production == docType) && (usePickListForProduction))) {
                    m_cmbDocumentType.ValidValues.AddLocalizedDescription(docType.ToString(), @"Logex.AddOn.PicklistProposalManagerSelectionCriteriaForm.CmbDocumentType.ValidValue." + Enum.GetName(typeof(PicklistProposalManagerOptions), docType), Parent.ScreenLocalizer);
                }
            }
        }

        /// <summary>
        /// Writes the picked item code straight into the raw user data source bound to the "from"
        /// field, once the list has closed.
        /// </summary>
        private void m_itemFromEditText_ChooseFromList(object sender, SboChooseFromListEventArgs e) {
            if (e.BeforeAction == false) {
                this.InternalSboFormObject.DataSources.UserDataSources.Item(Definitions.USER_DATA_SOURCE_ITEM_FROM_ID).ValueEx = e.SelectedCodeValue;
            }
        }

        /// <summary>
        /// Same as the "from" handler, for the upper item bound's data source.
        /// </summary>
        private void m_itemToEditText_ChooseFromList(object sender, SboChooseFromListEventArgs e) {
            if (e.BeforeAction == false) {
                this.InternalSboFormObject.DataSources.UserDataSources.Item(Definitions.USER_DATA_SOURCE_ITEM_TO_ID).ValueEx = e.SelectedCodeValue;
            }
        }
        #endregion

        #region Private functions

        /// <summary>
        /// Builds the two single-selection item choose-from-lists through the raw SAP UI API. Each
        /// limits items to InvntItem = "Y" and, when visible item groups exist, to those groups.
        /// The "to" list is also limited to visible warehouses. Any exception is logged at debug
        /// level and swallowed, so Initialize goes on with whatever lists were created before the
        /// failure.
        /// </summary>
        private void AddChooseFromList() {
            try {
                var chooseFromLists = this.InternalSboFormObject.ChooseFromLists;
                // One creation-params object serves both lists; only UniqueID is changed before
                // the second Add.
                var cflcParams = (ChooseFromListCreationParams)this.InternalSboApplicationObject.CreateObject(BoCreatableObjectType.cot_ChooseFromListCreationParams);
                cflcParams.MultiSelection = false;
                cflcParams.ObjectType = "4"; // item code
                cflcParams.UniqueID = Definitions.CHOOSE_FROM_LIST_ITEM_FROM_ID;

                var chooseFromList = chooseFromLists.Add(cflcParams);

                //Add Conditions to the CFL - based on Item Group usability
                var conditions = chooseFromList.GetConditions();
                // The first condition limits the list to inventory items.
                var condition = conditions.Add();
                condition.Alias = "InvntItem";
                condition.Operation = SAPbouiCOM.BoConditionOperation.co_EQUAL;
                condition.CondVal = "Y";

                // With groups 100 and 105 the conditions read InvntItem = Y AND ( ItmsGrpCod = 100
                // OR ItmsGrpCod = 105 ): the first group opens the bracket and the last closes it.
                if (LogexGuiData.GI.VisibleItemGroups.Count > 0) {
                    
                    // The inventory condition must link with AND to the group block that follows.
                    condition.Relationship = BoConditionRelationship.cr_AND;

                    bool firstLoop = true;
                    for (int counter = 0; counter < LogexGuiData.GI.VisibleItemGroups.Count; counter++) {
                        condition = conditions.Add();
                        condition.Alias = "ItmsGrpCod";
                        condition.Operation = SAPbouiCOM.BoConditionOperation.co_EQUAL;
                        condition.CondVal = LogexGuiData.GI.VisibleItemGroups.Keys[counter].ToString();
                        condition.Relationship = BoConditionRelationship.cr_OR;
                        if (firstLoop) { 
                            firstLoop = false;
                            condition.BracketOpenNum = 1;
                        }
                    }
                    // After the loop, condition is the last group entry; it closes the bracket and
                    // drops the trailing OR so the chain ends cleanly.
                    condition.BracketCloseNum = 1;
                    condition.Relationship = BoConditionRelationship.cr_NONE;
                }
                // Conditions only take effect once written back with SetConditions.
                chooseFromList.SetConditions(conditions);

                //create CFL for Item TO
                cflcParams.UniqueID = Definitions.CHOOSE_FROM_LIST_ITEM_TO_ID;

                chooseFromList = chooseFromLists.Add(cflcParams);

                //Add Conditions to the CFL - based on Item Group usability
                conditions = chooseFromList.GetConditions();
                condition = conditions.Add();
                condition.Alias = "InvntItem";
                condition.Operation = SAPbouiCOM.BoConditionOperation.co_EQUAL;
                condition.CondVal = "Y";

                if (LogexGuiData.GI.VisibleItemGroups.Count > 0) {
                    
                    condition.Relationship = BoConditionRelationship.cr_AND;

                    bool firstLoop = true;
                    for (int counter = 0; counter < LogexGuiData.GI.VisibleItemGroups.Count; counter++) {
                        condition = conditions.Add();
                        condition.Alias = "ItmsGrpCod";
                        condition.Operation = SAPbouiCOM.BoConditionOperation.co_EQUAL;
                        condition.CondVal = LogexGuiData.GI.VisibleItemGroups.Keys[counter].ToString();
                        condition.Relationship = BoConditionRelationship.cr_OR;
                        if (firstLoop) { 
                            firstLoop = false;
                            condition.BracketOpenNum = 1;
                        }
                    }
                    condition.BracketCloseNum = 1;
                    condition.Relationship = BoConditionRelationship.cr_NONE;
                }
                chooseFromList.SetConditions(conditions);
                
                // Only the "to" list gets warehouse filtering, appended after the item and group
                // conditions already set.
                if (LogexGuiData.GI.VisibleSboWarehouses.Count > 0)
                {
                    conditions = chooseFromList.GetConditions();
                    // Items are zero-based, so Count - 1 is the last existing condition: the
                    // closing group condition, or InvntItem when there are no groups. Its
                    // relationship becomes AND so the warehouse block can follow.
                    conditions.Item(conditions.Count - 1).Relationship = BoConditionRelationship.cr_AND;
                    
                    bool firstLoop = true;
                    // Warehouse keys are added as OR alternatives inside one bracket, e.g. (
                    // WhsCode = A OR WhsCode = B ).
                    for (int counter = 0; counter < LogexGuiData.GI.VisibleSboWarehouses.Count; counter++) {
                        condition = conditions.Add();
                        condition.Alias = "WhsCode";
                        condition.Operation = SAPbouiCOM.BoConditionOperation.co_EQUAL;
                        condition.CondVal = LogexGuiData.GI.VisibleSboWarehouses.Keys[counter];
                        condition.Relationship = BoConditionRelationship.cr_OR;

                        if (firstLoop)
                        {
                            firstLoop = false;
                            condition.BracketOpenNum = 1;
                        }
                    }
                    // The last warehouse condition closes the bracket and clears its OR before the
                    // conditions are written back.
                    condition.BracketCloseNum = 1;
                    condition.Relationship = BoConditionRelationship.cr_NONE;

                    chooseFromList.SetConditions(conditions);
                }
            } catch (Exception exc) {
                s_log.Debug(exc.Message);
            }
        }

        #endregion

    }
}
