/*
 * Adds an extra tab to the business partner master data form; every input field on its pane is
 * bound to a column of the OCRD table. Initialize collects the tab, the check boxes, the edit
 * fields and a bold header into one XML batch through AddStaticTextAndEditField and
 * AddHeaderField. The combo boxes and their labels are built directly on Controls. Their lists
 * come either from fixed codes or from database queries in AddPickListTypes and AddCurrencies. A
 * running vertical offset places each row under the previous one. The batch also groups the new
 * tab with the existing remarks tab; once it is loaded into the open form, the tab is looked up
 * and its click handler switches the form to pane 120.
 */
using System;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.SboXml;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    //BusinessPartnerMasterDataForm
    [SboForm(SboFormLoadType.LogicOnly, "134")]
    public class TordeniaBusinessPartnerMasterDataForm  : SboForm
    {
        /// <summary>
        /// Shared logger for the class; both list loaders pass it to SboRecordsetHelper.RunQuery.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Layout numbers and item UIDs for everything this form adds. Every new UID must differ
        /// from the UIDs already on the form and from each other, because controls are fetched and
        /// linked by UID.
        /// </summary>
        private static class Definitions
        {
            //Misc
            public const int EXTRA_WIDTH_FORM = 200;
            public const int DEFAULT_WIDTH_FORM = 575;
            public const int DEFAULT_HEIGHT_FORM = 470;

            /// <summary>
            /// Labels start 10 from the row's left edge and are 190 wide, so they end at 200. That
            /// is exactly where fields start (LEFT_EDIT_FIELD), and fields are 150 wide, so a row
            /// spans 10 to 350.
            /// </summary>
            public const int LEFT_STATIC_TEXT = 10;
            public const int LEFT_EDIT_FIELD = 200;
            public const int WIDTH_EDIT_FIELD = 150;
            public const int HEIGHT_EDIT_FIELD = 14;
            /// <summary>
            /// Row pitch of 15 is one field height of 14 plus a gap of 1. Most rows advance
            /// verticalOffSet by this amount.
            /// </summary>
            public const int VERTICAL_SPACE_BETWEEN_ITEMS = 15;

            /// <summary>
            /// Larger gap of 45 that separates the Reception header from the rows above it, instead
            /// of the normal 15.
            /// </summary>
            public const int VERTICAL_SCAPE_BEFORE_HEADER_FIELD = 45;
            public const int WIDTH_HEADER_FIELD = 150;
            public const int HEIGHT_HEADER_FIELD = 14;

            /// <summary>
            /// UID of the existing remarks tab. The new tab copies its size and is placed directly
            /// to its right.
            /// </summary>
            public const string REMARKS_TAB_CONTROL_ID = "9";
            /// <summary>
            /// UID of an existing item on the form. Initialize stores it in
            /// linkedUidForEditTextBoxes and sets it as LinkTo on most new controls.
            /// </summary>
            public const string TXT_CARD_CODE_ID = "5";
            /// <summary>
            /// Initialize repeats this UID as a literal when it fetches the tab after loading, so
            /// the two must stay equal.
            /// </summary>
            public const string FENSANIX_TAB_CONTROL_ID = "TORDENIA_00001";
            /// <summary>
            /// Initialize passes 120 as a literal to the helper methods and to the pane toggle.
            /// Those literals must match this value, or items land on a pane the tab never shows.
            /// </summary>
            public const int FENSANIX_PANE_LEVEL_VALUE = 120;

            // Controls of Sales/ Purchase rubric
            public const string SALPUR_REMARK_POPUP_STATIC_TEXT_ID = "TORDENIA_0162";
            public const string SALPUR_REMARK_POPUP_CHECKBOX_ID = "TORDENIA_0163";

            public const string SALPUR_REMARK_STATIC_TEXT_ID = "TORDENIA_0164";
            public const string SALPUR_REMARK_EDIT_TEXT_ID = "TORDENIA_0165";

            // Controls of Sales rubric
            public const string GROUP_SALES_DELIVERY_STATIC_TEXT_ID = "TORDENIA_0166";
            public const string GROUP_SALES_DELIVERY_EDIT_TEXT_ID = "TORDENIA_0167";

            // Controls of Reception rubric
            public const string RECEPTION_HEADER_FIELD = "TORDENIA_0168";

            public const string RECEPTION_ENTER_SPECIFIC_NR_STATIC_TEXT_ID = "TORDENIA_0169";
            public const string RECEPTION_ENTER_SPECIFIC_NR_CHECKBOX_ID = "TORDENIA_0170";

            public const string RECEPTION_LINKED_TO_BUSINESS_PARTNER_STATIC_TEXT_ID = "TORDENIA_0171";
            public const string RECEPTION_LINKED_TO_BUSINESS_PARTNER_EDIT_TEXT_ID = "TORDENIA_0172";
            public const string RECEPTION_ALLOW_LOGISTIC_CARRIERS_STATIC_TEXT_ID = "TORDENIA_0173";

            public const string RECEPTION_ALLOW_LOGISTIC_CARRIERS_CHECKBOX_ID = "TORDENIA_0174";
            public const string RECEPTION_ALLOW_LOGISTIC_LABEL_SCANNING_STATIC_TEXT_ID = "TORDENIA_0175";
            public const string RECEPTION_ALLOW_LOGISTIC_LABEL_SCANNING_CHECKBOX_ID = "TORDENIA_0176";

            public const string RECEPTION_HAS_NO_IDENTICAL_LOG_UNITS_STATIC_TEXT_ID = "TORDENIA_0177";
            public const string RECEPTION_HAS_NO_IDENTICAL_LOG_UNITS_CHECKBOX_ID = "TORDENIA_0178";

            public const string RECEPTION_HAS_NO_MIXED_LOG_UNITS_STATIC_TEXT_ID = "TORDENIA_0179";
            public const string RECEPTION_HAS_NO_MIXED_LOG_UNITS_CHECKBOX_ID = "TORDENIA_0180";

            // Controls of Logistics rubric
            public const string PICKLIST_TYPE_EDIT_TEXT_ID = "TORDENIA_0181";
            public const string PICKLIST_TYPE_STATIC_TEXT_ID = "TORDENIA_0182";

            public const string LBL_PALLET_PACKING_TYPE_ID = "TORDENIA_0183";
            public const string CMB_PALLET_PACKING_TYPE_ID = "TORDENIA_0184";

            // Controls of Purchase rubric
            public const string CMB_GROUP_PURCHASE_DELIVERY = "TORDENIA_0185";
            public const string LBL_GROUP_PURCHASE_DELIVERY = "TORDENIA_0186";

            public const string LBL_CHECK_TO_ADD_RETURN_ITEMS_ID = "TORDENIA_0187";
            public const string CHK_CHECK_TO_ADD_RETURN_ITEMS_ID = "TORDENIA_0188";

            public const string LBL_DEFAULT_CURRENCY_ID = "TORDENIA_0189";
            public const string CMB_DEFAULT_CURRENCY_ID = "TORDENIA_0190";
        }

        /// <summary>
        /// Only passes its arguments to the base form; all layout work happens in Initialize.
        /// </summary>
        public TordeniaBusinessPartnerMasterDataForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
        {
        }

        /// <summary>
        /// The remarks tab is read only for its position and size; the Fensanix tab reference is
        /// filled after the XML batch is loaded.
        /// </summary>
        private SboTabControl m_remarksTabControl;
        private SboTabControl m_fensanixTabControl;

        /// <summary>
        /// Combo boxes and labels created on Controls in Initialize, kept as fields along with
        /// their positions and bindings.
        /// </summary>
        private SboComboBox m_groupSalesDeliveryComboBox;
        private SboStaticText m_groupSalesDeliveryStaticText;


        private SboComboBox m_picklistTypeComboBox;
        private SboStaticText m_picklistTypeStaticText;

        private SboComboBox m_cmbPalletPackingType;
        private SboStaticText m_lblPalletPackingType;

        private SboComboBox m_cmbCheckToAddReturnItems;
        private SboStaticText m_lblCheckToAddReturnItems;

        private SboComboBox m_cmbGroupPurchaseDelivery;
        private SboStaticText m_lblGroupPurchaseDelivery;

        private SboComboBox m_defaultCurrencyComboBox;
        private SboStaticText m_defaultCurrencyStaticText;

        public override void Initialize()
        {
            // Base initialization runs first. The lookup of the remarks tab below, and UniqueID,
            // both come from the base form.
            base.Initialize();

            m_remarksTabControl = Controls.Get<SboTabControl>(Definitions.REMARKS_TAB_CONTROL_ID);

            // Root of the XML batch. Every action and item below is built with a parent object,
            // and only formsXml is serialized at the end.
            SboXmlApplication formsXml = new SboXmlApplication();
            // An "update" action aimed at this exact form instance by its UniqueID, so the items
            // are added to the open form rather than to a new one.
            SboXmlForm form = new SboXmlForm(new SboXmlFormAction(formsXml))
            {
                Action = {Type = "update"},
                FormType = SboFormType.BUSINESS_PARTNER_MASTER_DATA,
                Uid = UniqueID
            };

            // Parent "add" action for every new XML item. The tab, the check boxes, the edit
            // fields and the header are all created under it.
            SboXmlFormItemAction formItemAction = new SboXmlFormItemAction(form)
            {
                Type = "add"
            };

            //Add Fensanix tab
            SboXmlFormItem fensanixTabFormItem = new SboXmlFormItem(formItemAction)
            {
                Type = (int) SboControlType.TabControl,
                Uid = Definitions.FENSANIX_TAB_CONTROL_ID,
                Left = m_remarksTabControl.Left + m_remarksTabControl.Width,
                Top = m_remarksTabControl.Top,
                Width = m_remarksTabControl.Width,
                Height = m_remarksTabControl.Height,
                Visible = 1,
                Specific = new SboXmlFormItemSpecific()
            };
            // Caption and flags go on Specific after construction, because Specific is created in
            // the initializer. AffectsFormMode is 0 here, unlike the data-bound fields, which use
            // 1.
            fensanixTabFormItem.Specific.Caption = "Fensanix";
            fensanixTabFormItem.Specific.AffectsFormMode = 0;
            // The key and the default caption are both set before LocalizeObject receives the
            // item, so the caption stays as fallback text.
            fensanixTabFormItem.LocalizationKey = "Logex.AddOn.BusinessPartnerMasterDataForm.TabFensanix";
            Parent.ScreenLocalizer.LocalizeObject(fensanixTabFormItem);
            // All link targets below use this one UID, so changing it here moves every LinkTo at
            // once.
            string linkedUidForEditTextBoxes = Definitions.TXT_CARD_CODE_ID;
            // First row starts 35 below the tab top. With a tab top of T, the rows fall at T+35,
            // T+50 (remarks), T+107 and on in steps of 15 up to T+182. After the 45 gap they
            // continue at T+227 (header) through T+302, and the group purchase delivery row sits
            // at T+317.
            int verticalOffSet = fensanixTabFormItem.Top + 35;

            //-------------Sales/Purchase rubric 
            AddStaticTextAndEditField(formItemAction, SboControlType.CheckBox, Definitions.SALPUR_REMARK_POPUP_STATIC_TEXT_ID,
                Definitions.SALPUR_REMARK_POPUP_CHECKBOX_ID, "OCRD", "U_TORDENIA_SPRP", 0, verticalOffSet,
                "Sales/Purchase remarks pop-up", "Logex.AddOn.BusinessPartnerMasterDataForm.LblSalesPurchaseRemarksPopup", 120);
            // Moves to the next row, where the remarks box starts at T+50.
            verticalOffSet += Definitions.VERTICAL_SPACE_BETWEEN_ITEMS;

            // Multi-line remarks box. The helper returns the edit field, so its height, scrolling
            // and link can be adjusted afterwards.
            SboXmlFormItem remarkTextBoxFormItem = AddStaticTextAndEditField(formItemAction, SboControlType.ExtendedEdit, Definitions.SALPUR_REMARK_STATIC_TEXT_ID, 
                Definitions.SALPUR_REMARK_EDIT_TEXT_ID, "OCRD", "U_TORDENIA_SPRM", 0, verticalOffSet,
                "Sales/Purchase remarks", "Logex.AddOn.BusinessPartnerMasterDataForm.LblSalesPurchaseRemarks", 120);
            // Overrides the helper's default LinkTo, which points the field at itself.
            remarkTextBoxFormItem.LinkTo = linkedUidForEditTextBoxes;
            // Taller than the standard 14 so several lines of remarks show.
            remarkTextBoxFormItem.Height = 56;
            remarkTextBoxFormItem.Specific.ScrollBars = 2;
            // The remarks box is 56 high. 42 here plus the 15 added next gives 57, so the next row
            // at T+107 starts just below the box's bottom edge at T+106.
            verticalOffSet += 42;

            //--------------Sales rubric
            verticalOffSet += Definitions.VERTICAL_SPACE_BETWEEN_ITEMS;

            // Combo boxes are created directly through Controls rather than in the XML batch, so
            // their lists, bindings and positions are set through properties here.
            m_groupSalesDeliveryComboBox = new SboComboBox(Controls, Definitions.GROUP_SALES_DELIVERY_EDIT_TEXT_ID)
            {
                Width = Definitions.WIDTH_EDIT_FIELD
            };

            // The stored value is the short code (C, Y or N), and the text shown for each code is
            // looked up through the screen localizer.
            m_groupSalesDeliveryComboBox.ValidValues.Add("C", LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.BPMasterDataForm.GroupSalesDeliveryType.C"));
            m_groupSalesDeliveryComboBox.ValidValues.Add("Y", LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.BPMasterDataForm.GroupSalesDeliveryType.Y"));
            m_groupSalesDeliveryComboBox.ValidValues.Add("N", LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.BPMasterDataForm.GroupSalesDeliveryType.N"));

            // Stores the selected code in column U_TORDENIA_GSDL of OCRD.
            m_groupSalesDeliveryComboBox.BindToDataSource("OCRD", "U_TORDENIA_GSDL");
            // Shows the localized description instead of the bare code.
            m_groupSalesDeliveryComboBox.DisplayValidValueDescription = true;

            // Pane level 120 makes the control visible only while the Fensanix tab's pane is
            // active.
            m_groupSalesDeliveryComboBox.PaneLevel = Definitions.FENSANIX_PANE_LEVEL_VALUE;
            m_groupSalesDeliveryComboBox.Left = Definitions.LEFT_EDIT_FIELD;
            m_groupSalesDeliveryComboBox.Top = verticalOffSet;
            m_groupSalesDeliveryComboBox.LinkTo = linkedUidForEditTextBoxes;


            // The label goes to the left of the combobox, notice the efect for the Left-setter
            m_groupSalesDeliveryStaticText = new SboStaticText(Controls, Definitions.GROUP_SALES_DELIVERY_STATIC_TEXT_ID)
            {
                Width = 190
            };
            m_groupSalesDeliveryStaticText.PaneLevel = Definitions.FENSANIX_PANE_LEVEL_VALUE;
            // Literal 10 equals LEFT_STATIC_TEXT, so this label lines up with the helper-made
            // labels.
            m_groupSalesDeliveryStaticText.Left = 10;
            m_groupSalesDeliveryStaticText.Top = verticalOffSet;
            m_groupSalesDeliveryStaticText.Caption = "Group sales delivery";
            m_groupSalesDeliveryStaticText.LocalizationKey = "Logex.AddOn.BusinessPartnerMasterDataForm.LblGroupSalesDeliveries";
            m_groupSalesDeliveryStaticText.LinkTo = linkedUidForEditTextBoxes;
            // Next row, for the linked business partner field.
            verticalOffSet += 15;

            //FormItem for Static text of Linked to Business Partner
            AddStaticTextAndEditField(formItemAction, SboControlType.EditText, Definitions.RECEPTION_LINKED_TO_BUSINESS_PARTNER_STATIC_TEXT_ID,
                Definitions.RECEPTION_LINKED_TO_BUSINESS_PARTNER_EDIT_TEXT_ID, "OCRD", "U_TORDENIA_LBPA", 0, verticalOffSet,
                "Linked to Business Partner", "Logex.AddOn.BusinessPartnerMasterDataForm.LblReceptionLinkedToBP", 120).LinkTo = linkedUidForEditTextBoxes;

            #region Default currency

            // Next row, for default currency.
            verticalOffSet += Definitions.VERTICAL_SPACE_BETWEEN_ITEMS;

            m_defaultCurrencyComboBox = new SboComboBox(Controls, Definitions.CMB_DEFAULT_CURRENCY_ID)
            {
                Width = Definitions.WIDTH_EDIT_FIELD
            };

            // Fills the list from a currency query. The blank first entry lets a partner keep no
            // default currency.
            AddCurrencies(m_defaultCurrencyComboBox, true);

            // Stores the selected currency code in U_TORDENIA_DFCU.
            m_defaultCurrencyComboBox.BindToDataSource("OCRD", "U_TORDENIA_DFCU");
            m_defaultCurrencyComboBox.DisplayValidValueDescription = true;

            m_defaultCurrencyComboBox.PaneLevel = Definitions.FENSANIX_PANE_LEVEL_VALUE;
            m_defaultCurrencyComboBox.Left = Definitions.LEFT_EDIT_FIELD;
            m_defaultCurrencyComboBox.Top = verticalOffSet;

            m_defaultCurrencyComboBox.LinkTo = linkedUidForEditTextBoxes;

            // Label for the currency combo, placed at the label column on the same row.
            m_defaultCurrencyStaticText = new SboStaticText(Controls, Definitions.LBL_DEFAULT_CURRENCY_ID)
            {
                Width = 190
            };

            m_defaultCurrencyStaticText.PaneLevel = Definitions.FENSANIX_PANE_LEVEL_VALUE;
            m_defaultCurrencyStaticText.Left = Definitions.LEFT_STATIC_TEXT;
            m_defaultCurrencyStaticText.Top = verticalOffSet;
            m_defaultCurrencyStaticText.Caption = "Default Currency";
            m_defaultCurrencyStaticText.LocalizationKey = "Logex.AddOn.BusinessPartnerMasterDataForm.LblDefaultCurrency";
            m_defaultCurrencyStaticText.LinkTo = linkedUidForEditTextBoxes;

            #endregion Default currency

            //-------------Logistics rubric

            verticalOffSet += Definitions.VERTICAL_SPACE_BETWEEN_ITEMS;

            // Picklist type combo; its list also comes from the database, not from fixed codes.
            m_picklistTypeComboBox = new SboComboBox(Controls, Definitions.PICKLIST_TYPE_EDIT_TEXT_ID)
            {
                Width = Definitions.WIDTH_EDIT_FIELD
            };

            // Runs the picklist query while the form is being set up, so the codes available are
            // those in the database when the form opens.
            AddPickListTypes(m_picklistTypeComboBox, true);

            // Stores the picklist type code in U_TORDENIA_PLTY.
            m_picklistTypeComboBox.BindToDataSource("OCRD", "U_TORDENIA_PLTY");
            m_picklistTypeComboBox.DisplayValidValueDescription = true;

            m_picklistTypeComboBox.PaneLevel = Definitions.FENSANIX_PANE_LEVEL_VALUE;
            m_picklistTypeComboBox.Left = Definitions.LEFT_EDIT_FIELD;
            m_picklistTypeComboBox.Top = verticalOffSet;
            m_picklistTypeComboBox.LinkTo = linkedUidForEditTextBoxes;


            // The label goes to the left of the edittext, notice the efect for the Left-setter
            m_picklistTypeStaticText = new SboStaticText(Controls, Definitions.PICKLIST_TYPE_STATIC_TEXT_ID)
            {
                Width = 190
            };
            m_picklistTypeStaticText.PaneLevel = Definitions.FENSANIX_PANE_LEVEL_VALUE;
            m_picklistTypeStaticText.Left = Definitions.LEFT_STATIC_TEXT;
            m_picklistTypeStaticText.Top = verticalOffSet;
            m_picklistTypeStaticText.Caption = "Picklist Type";
            m_picklistTypeStaticText.LocalizationKey = "Logex.AddOn.BusinessPartnerMasterDataForm.LblPicklistType";
            m_picklistTypeStaticText.LinkTo = linkedUidForEditTextBoxes;

            #region Pallet packing type

            // Next row, for pallet packing type.
            verticalOffSet += Definitions.VERTICAL_SPACE_BETWEEN_ITEMS;

            m_cmbPalletPackingType = new SboComboBox(Controls, Definitions.CMB_PALLET_PACKING_TYPE_ID)
            {
                Width = Definitions.WIDTH_EDIT_FIELD
            };

            // Four fixed codes (P, MP, PMC, ASK) with localized descriptions. Only these codes can
            // be chosen and stored in U_TORDENIA_PPTY.
            m_cmbPalletPackingType.ValidValues.Add("P", LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.BPMasterDataForm.PalletPackingType.P"));
            m_cmbPalletPackingType.ValidValues.Add("MP", LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.BPMasterDataForm.PalletPackingType.MP"));
            m_cmbPalletPackingType.ValidValues.Add("PMC", LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.BPMasterDataForm.PalletPackingType.PMC"));
            m_cmbPalletPackingType.ValidValues.Add("ASK", LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.BPMasterDataForm.PalletPackingType.ASK"));

            m_cmbPalletPackingType.BindToDataSource("OCRD", "U_TORDENIA_PPTY");
            m_cmbPalletPackingType.DisplayValidValueDescription = true;

            m_cmbPalletPackingType.PaneLevel = Definitions.FENSANIX_PANE_LEVEL_VALUE;
            m_cmbPalletPackingType.Left = Definitions.LEFT_EDIT_FIELD;
            m_cmbPalletPackingType.Top = verticalOffSet;
            m_cmbPalletPackingType.LinkTo = linkedUidForEditTextBoxes;


            // The label goes to the left of the edittext, notice the efect for the Left-setter
            m_lblPalletPackingType = new SboStaticText(Controls, Definitions.LBL_PALLET_PACKING_TYPE_ID)
            {
                Width = 190
            };
            m_lblPalletPackingType.PaneLevel = Definitions.FENSANIX_PANE_LEVEL_VALUE;
            m_lblPalletPackingType.Left = Definitions.LEFT_STATIC_TEXT;
            m_lblPalletPackingType.Top = verticalOffSet;
            m_lblPalletPackingType.Caption = "Pallet packing type";
            m_lblPalletPackingType.LocalizationKey = "Logex.AddOn.BusinessPartnerMasterDataForm.LblPalletPackingType";
            m_lblPalletPackingType.LinkTo = linkedUidForEditTextBoxes;

            #endregion Pallet packing type

            #region Check to add return items

            // Next row, for the returnable items setting.
            verticalOffSet += Definitions.VERTICAL_SPACE_BETWEEN_ITEMS;

            // Despite the CHK prefix in its UID constant, this control is a combo box with three
            // codes.
            m_cmbCheckToAddReturnItems = new SboComboBox(Controls, Definitions.CHK_CHECK_TO_ADD_RETURN_ITEMS_ID)
            {
                Width = Definitions.WIDTH_EDIT_FIELD
            };

            m_cmbCheckToAddReturnItems.ValidValues.Add("C",
                LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.BPMasterDataForm.CheckToAddReturnableItems.C"));
            m_cmbCheckToAddReturnItems.ValidValues.Add("Y",
                LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.BPMasterDataForm.CheckToAddReturnableItems.Y"));
            m_cmbCheckToAddReturnItems.ValidValues.Add("N",
                LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.BPMasterDataForm.CheckToAddReturnableItems.N"));


            m_cmbCheckToAddReturnItems.DisplayValidValueDescription = true;
            // Stores C, Y or N in U_TORDENIA_CARI.
            m_cmbCheckToAddReturnItems.BindToDataSource("OCRD", "U_TORDENIA_CARI");

            m_cmbCheckToAddReturnItems.PaneLevel = Definitions.FENSANIX_PANE_LEVEL_VALUE;
            m_cmbCheckToAddReturnItems.Left = Definitions.LEFT_EDIT_FIELD;
            m_cmbCheckToAddReturnItems.Top = verticalOffSet;
            m_cmbCheckToAddReturnItems.LinkTo = linkedUidForEditTextBoxes;


            // The label goes to the left of the edittext, notice the efect for the Left-setter
            m_lblCheckToAddReturnItems = new SboStaticText(Controls, Definitions.LBL_CHECK_TO_ADD_RETURN_ITEMS_ID)
            {
                Width = 190
            };
            m_lblCheckToAddReturnItems.PaneLevel = Definitions.FENSANIX_PANE_LEVEL_VALUE;
            m_lblCheckToAddReturnItems.Left = Definitions.LEFT_STATIC_TEXT;
            m_lblCheckToAddReturnItems.Top = verticalOffSet;
            m_lblCheckToAddReturnItems.Caption = "Check returnable items";
            m_lblCheckToAddReturnItems.LocalizationKey = "Logex.AddOn.BusinessPartnerMasterDataForm.LblCheckToAddReturnItems";
            m_lblCheckToAddReturnItems.LinkTo = linkedUidForEditTextBoxes;

            #endregion

            //-------------Reception rubric
            verticalOffSet += Definitions.VERTICAL_SCAPE_BEFORE_HEADER_FIELD;

            // Bold header at the label column. The returned item is given the same LinkTo again
            // that was already passed in as linkToUid.
            AddHeaderField(formItemAction, Definitions.RECEPTION_HEADER_FIELD,
                linkedUidForEditTextBoxes, 10, verticalOffSet,
                "Logex.AddOn.BusinessPartnerMasterDataForm.ReceptionLblHeader", "Reception", 120).LinkTo = linkedUidForEditTextBoxes;
            // The five reception check boxes follow, one per row at a pitch of 15.
            verticalOffSet += Definitions.VERTICAL_SPACE_BETWEEN_ITEMS;

            //FormItem for Static text of Enter Specific Pallet nr
            AddStaticTextAndEditField(formItemAction, SboControlType.CheckBox, Definitions.RECEPTION_ENTER_SPECIFIC_NR_STATIC_TEXT_ID,
                Definitions.RECEPTION_ENTER_SPECIFIC_NR_CHECKBOX_ID, "OCRD", "U_TORDENIA_EPNR", 0, verticalOffSet,
                "Enter Specific Pallet nr", "Logex.AddOn.BusinessPartnerMasterDataForm.LblReceptionEnterPalletNr", 120).LinkTo = linkedUidForEditTextBoxes;
            // Each of these check boxes is bound to its own OCRD column through the helper's data
            // binding.
            verticalOffSet += Definitions.VERTICAL_SPACE_BETWEEN_ITEMS;

            //FormItem for Static text of Allow logistic carriers
            AddStaticTextAndEditField(formItemAction, SboControlType.CheckBox, Definitions.RECEPTION_ALLOW_LOGISTIC_CARRIERS_STATIC_TEXT_ID,
                Definitions.RECEPTION_ALLOW_LOGISTIC_CARRIERS_CHECKBOX_ID, "OCRD", "U_TORDENIA_LCAR", 0, verticalOffSet,
                "Allow logistic carriers", "Logex.AddOn.BusinessPartnerMasterDataForm.LblReceptionNoLogisticCarriers", 120).LinkTo = linkedUidForEditTextBoxes;

            verticalOffSet += Definitions.VERTICAL_SPACE_BETWEEN_ITEMS;
            //FormItem for Static text of Allow logistic label-scanning
            AddStaticTextAndEditField(formItemAction, SboControlType.CheckBox, Definitions.RECEPTION_ALLOW_LOGISTIC_LABEL_SCANNING_STATIC_TEXT_ID,
                Definitions.RECEPTION_ALLOW_LOGISTIC_LABEL_SCANNING_CHECKBOX_ID, "OCRD", "U_TORDENIA_LLSR", 0, verticalOffSet,
                "Allow logistic label-scanning", "Logex.AddOn.BusinessPartnerMasterDataForm.LblReceptionNoLogisticLabels", 120).LinkTo = linkedUidForEditTextBoxes;

            verticalOffSet += Definitions.VERTICAL_SPACE_BETWEEN_ITEMS;
            //FormItem for Static text of Allow reception of identical logistic units?
            AddStaticTextAndEditField(formItemAction, SboControlType.CheckBox, Definitions.RECEPTION_HAS_NO_IDENTICAL_LOG_UNITS_STATIC_TEXT_ID,
                Definitions.RECEPTION_HAS_NO_IDENTICAL_LOG_UNITS_CHECKBOX_ID, "OCRD", "U_TORDENIA_ILUR", 0, verticalOffSet,
                "Allow reception of identical logistic units?", "Logex.AddOn.BusinessPartnerMasterDataForm.LblReceptionHasNoIdenticalLogUnits", 120).LinkTo = linkedUidForEditTextBoxes;

            verticalOffSet += Definitions.VERTICAL_SPACE_BETWEEN_ITEMS;
            //FormItem for Static text of Never delivers mixed logistic units?
            AddStaticTextAndEditField(formItemAction, SboControlType.CheckBox, Definitions.RECEPTION_HAS_NO_MIXED_LOG_UNITS_STATIC_TEXT_ID,
                Definitions.RECEPTION_HAS_NO_MIXED_LOG_UNITS_CHECKBOX_ID, "OCRD", "U_TORDENIA_MPOR", 0, verticalOffSet,
                "Never delivers mixed logistic units?", "Logex.AddOn.BusinessPartnerMasterDataForm.LblReceptionHasNoMixedLogUnits", 120).LinkTo = linkedUidForEditTextBoxes;



            //------ Purchase rubric
            verticalOffSet += Definitions.VERTICAL_SPACE_BETWEEN_ITEMS;

            m_cmbGroupPurchaseDelivery = new SboComboBox(Controls, Definitions.CMB_GROUP_PURCHASE_DELIVERY)
            {
                Width = Definitions.WIDTH_EDIT_FIELD
            };

            // Purchase grouping reuses the sales grouping descriptions and codes. Only the bound
            // column U_TORDENIA_GPDL differs.
            m_cmbGroupPurchaseDelivery.ValidValues.Add("C", LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.BPMasterDataForm.GroupSalesDeliveryType.C"));
            m_cmbGroupPurchaseDelivery.ValidValues.Add("Y", LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.BPMasterDataForm.GroupSalesDeliveryType.Y"));
            m_cmbGroupPurchaseDelivery.ValidValues.Add("N", LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.BPMasterDataForm.GroupSalesDeliveryType.N"));

            m_cmbGroupPurchaseDelivery.BindToDataSource("OCRD", "U_TORDENIA_GPDL");
            m_cmbGroupPurchaseDelivery.DisplayValidValueDescription = true;

            // Same pane and columns as the other combos, so it shows and hides with the Fensanix
            // tab.
            m_cmbGroupPurchaseDelivery.PaneLevel = Definitions.FENSANIX_PANE_LEVEL_VALUE;
            m_cmbGroupPurchaseDelivery.Left = Definitions.LEFT_EDIT_FIELD;
            m_cmbGroupPurchaseDelivery.Top = verticalOffSet;
            m_cmbGroupPurchaseDelivery.LinkTo = linkedUidForEditTextBoxes;


            // The label goes to the left of the combobox, notice the efect for the Left-setter
            m_lblGroupPurchaseDelivery = new SboStaticText(Controls, Definitions.LBL_GROUP_PURCHASE_DELIVERY)
            {
                Width = 190
            };
            m_lblGroupPurchaseDelivery.PaneLevel = Definitions.FENSANIX_PANE_LEVEL_VALUE;
            // Literal 10 again equals LEFT_STATIC_TEXT.
            m_lblGroupPurchaseDelivery.Left = 10;
            m_lblGroupPurchaseDelivery.Top = verticalOffSet;
            m_lblGroupPurchaseDelivery.Caption = "Group purchase delivery";
            m_lblGroupPurchaseDelivery.LocalizationKey = "Logex.AddOn.BusinessPartnerMasterDataForm.LblGroupPurchaseDeliveries";
            m_lblGroupPurchaseDelivery.LinkTo = linkedUidForEditTextBoxes;

            //Group formItems
            SboXmlFormItemAction formItemGroupAction = new SboXmlFormItemAction(form)
            {
                Type = "group"
            };
            // Items under the group action carry only a Uid, because they refer to tabs that
            // already exist or are added in the same batch.
            SboXmlFormItem tabControl = new SboXmlFormItem(formItemGroupAction)
            {
                Uid = m_remarksTabControl.UniqueID
            };
            SboXmlFormItem tabFormItem = new SboXmlFormItem(formItemGroupAction)
            {
                Uid = fensanixTabFormItem.Uid
            };

            //Build the xml and load it
            string batchActions = SboXmlApplication.WriteUTF16Xml(formsXml);
            // Applies the whole batch to the open form. The XML items exist only after this call,
            // which is why the new tab is fetched afterwards.
            Parent.LoadBatchActions(batchActions);

            // Uses the literal UID, which must match Definitions.FENSANIX_TAB_CONTROL_ID.
            m_fensanixTabControl = Controls.Get<SboTabControl>("TORDENIA_00001");
            m_fensanixTabControl.LocalizationKey = "Logex.AddOn.BusinessPartnerMasterDataForm.TabFensanix";

            // Without this handler, clicking the tab would not bring pane 120 forward.
            m_fensanixTabControl.Click += m_fensanixTabControl_Click;

            // This switches the form to the Fensanix pane and straight back, so every control on
            // pane 120 is laid out once while the form ends on the pane it had before Initialize
            // ran.
            int peindLevelBuffer = PaneLevel;
            PaneLevel = 120;
            PaneLevel = peindLevelBuffer;
        }

        /// <summary>
        /// This makes the Fensanix pane active when its tab is clicked.
        /// </summary>
        private void m_fensanixTabControl_Click(object sender, ItemEventArgs e)
        {
            // Acts only on the after-action event. The before-action pass of the same click does
            // nothing.
            if (!e.BeforeAction)
            {
                // The Freezer is created before the pane change and disposed as soon as the using
                // block ends.
                using (new Freezer(this))
                {
                    PaneLevel = Definitions.FENSANIX_PANE_LEVEL_VALUE;
                }
            }
        }

        /// <summary>
        /// Builds one static-text XML item under formItemAction, with the fixed header size and
        /// shown only on paneLevel. Its caption is localized through the screen localizer. It
        /// returns the item so the caller can adjust it further; the item is already attached to
        /// formItemAction.
        /// </summary>
        private SboXmlFormItem AddHeaderField(SboXmlFormItemAction formItemAction, string uidHeaderField, string linkToUid,
            int left, int top, string localizationKey, string defaultCaption, int paneLevel)
        {
            SboXmlFormItem headerField = new SboXmlFormItem(formItemAction)
            {
                Type = (int) SboControlType.StaticText,
                Uid = uidHeaderField,
                Width = Definitions.WIDTH_HEADER_FIELD,
                Height = Definitions.HEIGHT_HEADER_FIELD,
                Visible = 1,
                Left = left,
                Top = top,
                TextStyle = 4, //FontTypeBold
                FromPane = paneLevel,
                ToPane = paneLevel,
                LinkTo = linkToUid,
                Specific = new SboXmlFormItemSpecific()
            };
            // Caption and key are set before LocalizeObject runs, so the default caption remains
            // if the key yields nothing.
            headerField.Specific.Caption = defaultCaption;
            headerField.Specific.AffectsFormMode = 1;
            headerField.LocalizationKey = localizationKey;
            Parent.ScreenLocalizer.LocalizeObject(headerField);

            return headerField;
        }


        /// <summary>
        /// Adds a data-bound field of controlType and its label to formItemAction, on the same row
        /// and pane. With left = 0 the label covers 10 to 200 and the field covers 200 to 350. It
        /// returns the field item, not the label, so callers can change its LinkTo or its height.
        /// </summary>
        private SboXmlFormItem AddStaticTextAndEditField(SboXmlFormItemAction formItemAction, SboControlType controlType, 
            string uidStaticText, string uidEditField,
            string tableName, string columnAlias, int left, int top, string defaultCaption, string localizationKey, int paneLevel)
        {
            // EditField before Static text because of editable stuff
            SboXmlFormItem editField = new SboXmlFormItem(formItemAction)
            {
                Type = (int) controlType,
                Uid = uidEditField,
                FromPane = paneLevel,
                ToPane = paneLevel,
                LinkTo = uidEditField,
                Visible = 1,
                Left = left + Definitions.LEFT_EDIT_FIELD, 
                Top = top,
                Width = Definitions.WIDTH_EDIT_FIELD,
                Height = Definitions.HEIGHT_EDIT_FIELD,
                Specific = new SboXmlFormItemSpecific()
            };

            // AffectsFormMode 1 and the data binding below tie the field to tableName.columnAlias.
            editField.Specific.AffectsFormMode = 1;
            editField.Specific.DataBind = new SboXmlDataBind
            {
                DataBound = 1, Table = tableName, Alias = columnAlias
            };

            // The label links to its field, so the pair is associated even when the caller relinks
            // the field.
            SboXmlFormItem staticText = new SboXmlFormItem(formItemAction)
            {
                Type = (int) SboControlType.StaticText,
                Uid = uidStaticText,
                LinkTo = uidEditField,
                FromPane = paneLevel,
                ToPane = paneLevel,
                Visible = 1,
                Left = left + Definitions.LEFT_STATIC_TEXT, 
                Top = top,
                Height = Definitions.HEIGHT_EDIT_FIELD,
                Width = 190,
                Specific = new SboXmlFormItemSpecific()
            };

            staticText.Specific.Caption = defaultCaption;
            staticText.LocalizationKey = localizationKey;
            Parent.ScreenLocalizer.LocalizeObject(staticText);

            // Only the field is returned; the label is reachable only through formItemAction.
            return editField;
        }

        /// <summary>
        /// Rebuilds the combo's list from the picklist query: it clears the list, adds an optional
        /// blank entry when addBlanco is true, then adds one entry per row. If the query returns no
        /// rows, the list holds only the blank entry, or nothing.
        /// </summary>
        private void AddPickListTypes(SboComboBox comboBox, bool addBlanco)
        {
            // Clearing first means a repeated call replaces the list instead of adding to it.
            comboBox.ValidValues.Clear();

            if (addBlanco)
            {
                // A null code with empty text as the first entry, so no selection is a valid
                // choice.
                comboBox.ValidValues.Add(null, "");
            }

            // Opens a direct connection; the using block disposes it after the recordset is read.
            using (var dbConnection = Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct, null, null))
            {
                // The select text is built for the connection's DbTool, so the query matches that
                // database.
                var selectStatement = SboCommands.GetAllPickListTypesForSales(dbConnection.DbTool);

                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, selectStatement, dbConnection, null))
                {
                    // loop over recordset and add the entries to validvalues
                    while (rs.EoF == false)
                    {
                        // Code is stored in the bound column and Name is shown to the user;
                        // MoveNext advances until EoF ends the loop.
                        comboBox.ValidValues.Add(rs.GetTypedValue<string>("Code"), rs.GetTypedValue<string>("Name"));
                        rs.MoveNext();
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as AddPickListTypes, but for currencies: it clears the list, adds an
        /// optional blank entry, then adds one entry per query row.
        /// </summary>
        private void AddCurrencies(SboComboBox comboBox, bool addBlanco)
        {
            comboBox.ValidValues.Clear();

            if (addBlanco)
            {
                comboBox.ValidValues.Add(null, "");
            }

            using (var dbConnection = Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct, null, null))
            {
                // The currency query also receives the connection's culture info as well as its
                // DbTool.
                var selectStatement = SboCommands.GetAllCurrencies(dbConnection.DbCultureInfo, dbConnection.DbTool);

                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, selectStatement, dbConnection, null))
                {
                    // loop over recordset and add the entries to validvalues
                    while (rs.EoF == false)
                    {
                        // CurrCode is stored and CurrName is shown, one entry per row until EoF.
                        comboBox.ValidValues.Add(rs.GetTypedValue<string>("CurrCode"), rs.GetTypedValue<string>("CurrName"));
                        rs.MoveNext();
                    }
                }
            }
        }
    }
}
