/*
 * Adds a price tab with five editable purchase price periods and a read-only default column to the
 * open item master data form, all during Initialize. It first reads the form's cultures, data
 * sources and system items. It then describes the new folder, the supplier and currency rows and
 * column 1's labels and fields as one XML update batch, and loads that batch into this form.
 * Columns 2 to 5, the default column and the option buttons are then added directly, and each date
 * and price field is bound to a user data source of a type that fits its row. The order matters: a
 * TORDENIA_M_ item can be fetched only after the batch has been loaded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.SboXml;
using SAPbouiCOM;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Globalization;
using System.Globalization;
using Fensanix.Sbo.Logex.SELNERIO.BusinessObjects;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SboGui.Controls.ComboBox;

namespace Fensanix.Sbo.Logex.SELNERIO.AddOnPlugin.Forms
{
    /// <summary>
    /// Product master data form.
    /// </summary>
    public partial class TordeniaItemMasterDataFormSELNERIO : SboForm
    {
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override void Initialize()
        {
            // Redraw stays suspended while the tab and its controls are built, so the user never
            // sees a half-laid-out form.
            using (new Freezer(this))
            {
                // This runs inside the Freezer, so whatever the base class sets up is also held
                // back from redraw until the using block ends.
                base.Initialize();

                // The UI culture is cloned so later changes to this copy cannot alter the
                // application's shared language object.
                this.m_fmtProvGui = (CultureInfo)this.Parent.Language.Clone();
                // Database values are read and written with the connection's own culture, which
                // may differ from the culture used for display.
                this.m_fmtProvDb = this.Parent.SboConnection.DbCultureInfo;
                // The conversion provider is the same object as the database provider, not a copy
                // of it, so conversions follow the database culture rather than the display
                // culture cloned above.
                this.m_fmtProvConvert = this.m_fmtProvDb;
                // This is read once per form instance and is used further down to fill in the
                // landed cost label's caption.
                this.m_localCurrency = Parent.CompanyAdminInfo.LocalCurrency;

                // Held true for the whole of Initialize and cleared only as the last step, so code
                // that reads this flag can tell the controls are still being built and their
                // values are not yet meaningful.
                m_lockPrices = true;

                // The three data sources are looked up by table name and kept in fields. None of
                // them is bound to a new control in this method; the new controls use the user
                // data sources added below.
                m_itemDBDataSource = this.DBDataSources.Get("OITM");
                m_priceListDBDataSource = this.DBDataSources.Get("OPLN");
                m_stockDBDataSource = this.DBDataSources.Get("OITW");

                // System items are fetched by their fixed UIDs, which are strings even when they
                // look like numbers. These items must already exist in the form when Initialize
                // runs.
                m_txtItemCode = this.Controls.Get<SboEditText>("5");

                // get manufacturer
                this.Controls.Get<SboEditText>("18");

                m_inventoryMatrix = this.Controls.Get<SboMatrix>("28");
                m_remarksTabControl = this.Controls.Get<SboTabControl>("9");
                // Tab "163" is the only system item whose geometry is used below. The new tab
                // takes its left edge, top and height from it, and later joins its folder group.
                m_linkTabControl = this.Controls.Get<SboTabControl>("163");

                m_okButton = this.Controls.Get<SboButton>("1");
                m_cancelButton = this.Controls.Get<SboButton>("2");

                // Make the form bigger if it's too small
                this.Size = new System.Drawing.Size(Math.Max(this.Width, 900), Math.Max(this.Height, 470));

                // Maak een nieuwe tab SELNERIO Prijzen aan
                SboXmlApplication sboXmlApp = new SboXmlApplication();
                // The batch is a small object tree: the application holds one form entry, the form
                // entry holds item actions, and each action holds the items it applies to. Two
                // actions are built on this form entry, an add action for the new items and a
                // group action for the tabs.
                SboXmlForm sboXmlForm = new SboXmlForm(new SboXmlFormAction(sboXmlApp));
                // "update" alters the already open form instead of creating a new one, so the form
                // type and UID below must match this instance.
                sboXmlForm.Action.Type = "update";

                // The UID comes from this instance, so each open item form that runs Initialize
                // builds and loads its own batch aimed at itself.
                sboXmlForm.FormType = "150";
                sboXmlForm.Uid = this.UniqueID;
                // This action owns the folder, the supplier and currency rows and column 1's
                // labels and fields. None of them exists in the form until the batch is loaded.
                SboXmlFormItemAction SboFormAction = new SboXmlFormItemAction(sboXmlForm);

                // Everything attached to this action is added to the form when the batch is
                // loaded.
                SboFormAction.Type = "add";

                // The folder item is only the clickable tab. The controls shown on its page are
                // separate items added to the same action.
                SboXmlFormItem newTabButton = new SboXmlFormItem(SboFormAction);
                newTabButton.Type = (int)SAPbouiCOM.BoFormItemTypes.it_FOLDER;
                newTabButton.Uid = "TORDENIA_M_001";
                // The new tab sits right after tab "163" at the same top and height, and is twice
                // as wide for its longer caption.
                newTabButton.Left = m_linkTabControl.Left + m_linkTabControl.Width;
                newTabButton.Top = m_linkTabControl.Top;
                // Example: if tab 163 has Left 100 and Width 80, the new tab gets Left 180 and
                // Width 160, and Top and Height are copied unchanged.
                newTabButton.Width = m_linkTabControl.Width * 2;
                newTabButton.Height = m_linkTabControl.Height;
                // Flags in this XML model are integers, with 1 for on and 0 for off, as
                // AffectsFormMode shows below.
                newTabButton.Visible = 1;
                newTabButton.AutoManagedAttribute = new List<SboXmlFormItemAutoManagedAttribute>();

                // The caption and the form-mode flag sit in the item's specific part, separate
                // from the position values set above.
                newTabButton.Specific = new SboXmlFormItemSpecific();
                newTabButton.Specific.Caption = "Prices";
                // Switching to this tab must not put the item record into update mode.
                newTabButton.Specific.AffectsFormMode = 0;
                newTabButton.LocalizationKey = "Garratec.AddOn.ItemMasterDataForm.TabSELNERIOPrices";

                // "Prices" is the caption before localization. LocalizeObject receives the item
                // with its LocalizationKey before the XML is written, so any caption it sets is
                // the one the batch carries.
                this.Parent.ScreenLocalizer.LocalizeObject(newTabButton);

                // Content starts 30 below the tab strip; every row position below is measured from
                // here.
                int startFolderTop = newTabButton.Top + 30;

                // previousUID starts empty and takes the supplier label's UID after the first row.
                // Each LinkTo below uses that value.
                string previousUID = "";

                int leftStart = 10;
                // Column 1's labels start at x = 10. The supplier row sits at startFolderTop + 15
                // and the currency row 30 below it, at startFolderTop + 45.
                int top = startFolderTop + 15;
                
                // The supplier combo and currency field share column 1's layout: label 200 wide,
                // field starting at x = 210.
                SboXmlFormItem leftStartItem = AddStaticTextAndEditField(SboFormAction, SboControlType.ComboBox, "TORDENIA_M_003", "TORDENIA_M_002", "", "", leftStart, top, 200, 300, "Kies leverancier:", "Garratec.AddOn.ItemMasterDataForm.SELNERIO.LblChooseSupplier", 14);
                // The supplier label becomes the item that every later field on the tab links to.
                previousUID = "TORDENIA_M_003";

                // Munteenheid leverancier
                top += 30;
                // This row uses the same 200-wide label but a 150-wide field. Field TORDENIA_M_081
                // is the one that is disabled once the batch has loaded.
                leftStartItem = AddStaticTextAndEditField(SboFormAction, SboControlType.EditText, "TORDENIA_M_082", "TORDENIA_M_081", "", "", leftStart, top, 200, 150, "Munteenheid leverancier", "Garratec.AddOn.ItemMasterDataForm.SELNERIO.LblSupplierCurrency", 14);
                // The link target stays on the supplier label, so the currency row is not used as
                // a link target.
                previousUID = "TORDENIA_M_003";

                // User datasources
                this.UserDataSources.Add("TORDENIA_M_DS01", SboUserDataSourceDataType.Date);
                this.UserDataSources.Add("TORDENIA_M_DS02", SboUserDataSourceDataType.Date);
                this.UserDataSources.Add("TORDENIA_M_DS03", SboUserDataSourceDataType.Date);
                this.UserDataSources.Add("TORDENIA_M_DS04", SboUserDataSourceDataType.Date);
                this.UserDataSources.Add("TORDENIA_M_DS05", SboUserDataSourceDataType.Date);
                this.UserDataSources.Add("TORDENIA_M_DS06", SboUserDataSourceDataType.Date);
                this.UserDataSources.Add("TORDENIA_M_DS07", SboUserDataSourceDataType.Date);
                this.UserDataSources.Add("TORDENIA_M_DS08", SboUserDataSourceDataType.Date);
                this.UserDataSources.Add("TORDENIA_M_DS09", SboUserDataSourceDataType.Date);
                this.UserDataSources.Add("TORDENIA_M_DS10", SboUserDataSourceDataType.Date);
                this.UserDataSources.Add("TORDENIA_M_DS11", SboUserDataSourceDataType.Date);
                this.UserDataSources.Add("TORDENIA_M_DS12", SboUserDataSourceDataType.Date);

                // Rate sources back the three money rows (gross price, net price and landed cost),
                // with six sources per row.
                this.UserDataSources.Add("TORDENIA_M_DS13", SboUserDataSourceDataType.Rate);
                this.UserDataSources.Add("TORDENIA_M_DS14", SboUserDataSourceDataType.Rate);
                this.UserDataSources.Add("TORDENIA_M_DS15", SboUserDataSourceDataType.Rate);
                this.UserDataSources.Add("TORDENIA_M_DS16", SboUserDataSourceDataType.Rate);
                this.UserDataSources.Add("TORDENIA_M_DS17", SboUserDataSourceDataType.Rate);
                this.UserDataSources.Add("TORDENIA_M_DS18", SboUserDataSourceDataType.Rate);
                this.UserDataSources.Add("TORDENIA_M_DS19", SboUserDataSourceDataType.Rate);
                this.UserDataSources.Add("TORDENIA_M_DS20", SboUserDataSourceDataType.Rate);
                this.UserDataSources.Add("TORDENIA_M_DS21", SboUserDataSourceDataType.Rate);
                this.UserDataSources.Add("TORDENIA_M_DS22", SboUserDataSourceDataType.Rate);
                this.UserDataSources.Add("TORDENIA_M_DS23", SboUserDataSourceDataType.Rate);
                this.UserDataSources.Add("TORDENIA_M_DS24", SboUserDataSourceDataType.Rate);
                this.UserDataSources.Add("TORDENIA_M_DS25", SboUserDataSourceDataType.Rate);
                this.UserDataSources.Add("TORDENIA_M_DS26", SboUserDataSourceDataType.Rate);
                this.UserDataSources.Add("TORDENIA_M_DS27", SboUserDataSourceDataType.Rate);
                this.UserDataSources.Add("TORDENIA_M_DS28", SboUserDataSourceDataType.Rate);
                this.UserDataSources.Add("TORDENIA_M_DS29", SboUserDataSourceDataType.Rate);
                this.UserDataSources.Add("TORDENIA_M_DS30", SboUserDataSourceDataType.Rate);

                // Decimal sources back the four percentage rows (discount, surcharge, transport
                // and extra costs), 24 sources for six columns.
                this.UserDataSources.Add("TORDENIA_M_DS31", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS32", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS33", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS34", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS35", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS36", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS37", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS38", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS39", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS40", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS41", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS42", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS43", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS44", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS45", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS46", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS47", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS48", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS49", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS50", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS51", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS52", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS53", SboUserDataSourceDataType.Decimal);
                this.UserDataSources.Add("TORDENIA_M_DS54", SboUserDataSourceDataType.Decimal);

                // Numeric sources back only the quantity row, with one source per column.
                this.UserDataSources.Add("TORDENIA_M_DS55", SboUserDataSourceDataType.Numeric);
                this.UserDataSources.Add("TORDENIA_M_DS56", SboUserDataSourceDataType.Numeric);
                this.UserDataSources.Add("TORDENIA_M_DS57", SboUserDataSourceDataType.Numeric);
                this.UserDataSources.Add("TORDENIA_M_DS58", SboUserDataSourceDataType.Numeric);
                this.UserDataSources.Add("TORDENIA_M_DS59", SboUserDataSourceDataType.Numeric);
                this.UserDataSources.Add("TORDENIA_M_DS60", SboUserDataSourceDataType.Numeric);

                // DS61 is the source that the visible option buttons bind to, so they share a
                // single value.
                this.UserDataSources.Add("TORDENIA_M_DS61", SboUserDataSourceDataType.Alphanumeric);
                this.UserDataSources.Add("TORDENIA_M_DS62", SboUserDataSourceDataType.Alphanumeric);
                this.UserDataSources.Add("TORDENIA_M_DS63", SboUserDataSourceDataType.Alphanumeric);
                this.UserDataSources.Add("TORDENIA_M_DS64", SboUserDataSourceDataType.Alphanumeric);
                this.UserDataSources.Add("TORDENIA_M_DS65", SboUserDataSourceDataType.Alphanumeric);

                // First price row: startFolderTop + 15 + 50 + 15 = startFolderTop + 80, leaving
                // room for the supplier and currency lines above.
                top = startFolderTop + 15;
                top += 50;
                top += 15;
                // With top at startFolderTop + 80 and a step of 15, the rows fall at +80 From, +95
                // To, +110 gross, +125 quantity, +140 discount, +155 surcharge, +170 net, +185
                // transport, +200 extra costs, +215 landed cost and +230 default. Each label is
                // 200 wide and each field 66 wide.
                leftStartItem = AddStaticTextAndEditField(SboFormAction, SboControlType.EditText, "TORDENIA_M_004", "TORDENIA_M_015", "", "TORDENIA_M_DS01", leftStart, top, 200, 66, "Periode: Van", "Garratec.AddOn.ItemMasterDataForm.SELNERIO.LblPeriodFrom", 14);
                // Every price field is linked to the same item, like all later fields.
                leftStartItem.LinkTo = previousUID;

                top += 15;
                leftStartItem = AddStaticTextAndEditField(SboFormAction, SboControlType.EditText, "TORDENIA_M_005", "TORDENIA_M_016", "", "TORDENIA_M_DS07", leftStart, top, 200, 66, "Periode: t.e.m.", "Garratec.AddOn.ItemMasterDataForm.SELNERIO.LblPeriodTo", 14);
                leftStartItem.LinkTo = previousUID;

                top += 15;
                // Gross price is bound to DS13, the first rate source, so column n's gross price
                // uses DS12 + n. Column 6 therefore ends on DS18.
                leftStartItem = AddStaticTextAndEditField(SboFormAction, SboControlType.EditText, "TORDENIA_M_006", "TORDENIA_M_017", "", "TORDENIA_M_DS13", leftStart, top, 200, 66, "Bruto aankoopprijs:", "Garratec.AddOn.ItemMasterDataForm.SELNERIO.LblGrossPurchasePrice", 14);
                leftStartItem.LinkTo = previousUID;

                top += 15;
                // Quantity uses numeric DS55. The discount, surcharge, transport and extra cost
                // rows that follow use decimal sources.
                leftStartItem = AddStaticTextAndEditField(SboFormAction, SboControlType.EditText, "TORDENIA_M_007", "TORDENIA_M_018", "", "TORDENIA_M_DS55", leftStart, top, 200, 66, "Staffels: Aantal", "Garratec.AddOn.ItemMasterDataForm.SELNERIO.LblQtyDiscountQuantity", 14);
                leftStartItem.LinkTo = previousUID;

                top += 15;
                leftStartItem = AddStaticTextAndEditField(SboFormAction, SboControlType.EditText, "TORDENIA_M_008", "TORDENIA_M_019", "", "TORDENIA_M_DS31", leftStart, top, 200, 66, "Staffels: Korting(%)", "Garratec.AddOn.ItemMasterDataForm.SELNERIO.LblQtyDiscountDiscount", 14);
                leftStartItem.LinkTo = previousUID;

                top += 15;
                leftStartItem = AddStaticTextAndEditField(SboFormAction, SboControlType.EditText, "TORDENIA_M_009", "TORDENIA_M_020", "", "TORDENIA_M_DS37", leftStart, top, 200, 66, "Staffels: Meerprijs(%)", "Garratec.AddOn.ItemMasterDataForm.SELNERIO.LblQtyDiscountCost", 14);
                leftStartItem.LinkTo = previousUID;

                top += 15;
                // Net purchase price is bound to rate source DS19, like the gross price row. Its
                // field is disabled at the end of the method, together with the other net price
                // fields.
                leftStartItem = AddStaticTextAndEditField(SboFormAction, SboControlType.EditText, "TORDENIA_M_010", "TORDENIA_M_021", "", "TORDENIA_M_DS19", leftStart, top, 200, 66, "Netto aankoopprijs:", "Garratec.AddOn.ItemMasterDataForm.SELNERIO.LblNetPurchasePrice", 14);
                leftStartItem.LinkTo = previousUID;

                top += 15;
                // Transport and extra costs are percentage rows bound to decimal sources DS43 and
                // DS49 in column 1.
                leftStartItem = AddStaticTextAndEditField(SboFormAction, SboControlType.EditText, "TORDENIA_M_011", "TORDENIA_M_022", "", "TORDENIA_M_DS43", leftStart, top, 200, 66, "Transport (%):", "Garratec.AddOn.ItemMasterDataForm.SELNERIO.LblTransport", 14);
                leftStartItem.LinkTo = previousUID;

                top += 15;
                leftStartItem = AddStaticTextAndEditField(SboFormAction, SboControlType.EditText, "TORDENIA_M_012", "TORDENIA_M_023", "", "TORDENIA_M_DS49", leftStart, top, 200, 66, "Extra kosten (%):", "Garratec.AddOn.ItemMasterDataForm.SELNERIO.LblExtraCosts", 14);
                leftStartItem.LinkTo = previousUID;

                top += 15;
                // This label is localized here with the local currency filled in, so no
                // localization key is passed.
                leftStartItem = AddStaticTextAndEditField(SboFormAction, SboControlType.EditText, "TORDENIA_M_013", "TORDENIA_M_024", "", "TORDENIA_M_DS25", leftStart, top, 200, 66, this.GetLocalizedMessage("Garratec.AddOn.ItemMasterDataForm.SELNERIO.LandedCostLabelText", m_localCurrency), "", 14);
                leftStartItem.LinkTo = previousUID;

                top += 15;
                // The default caption is indented by 10 and has no edit field; the option buttons
                // for this row are added later in each column.
                leftStartItem = AddStaticText(SboFormAction, "TORDENIA_M_014", leftStart + 10, top, "Standaard prijs", "Garratec.AddOn.ItemMasterDataForm.SELNERIO.LblDefaultPrice", 14);
                leftStartItem.LinkTo = previousUID;

                // Column 1's fields start after its 200-wide labels: x = 10 + 200 = 210.
                leftStart += 200;

                // This action is built on the same form entry as the add action, so both are
                // serialized and loaded in one batch.
                SboXmlFormItemAction SboUpdateFolder = new SboXmlFormItemAction(sboXmlForm);
                // Grouping the new tab with tab "163" makes them one folder group, so selecting
                // one deselects the other.
                SboUpdateFolder.Type = "group";

                SboXmlFormItem SboGroupForm = new SboXmlFormItem(SboUpdateFolder);
                // The group names tab 163 first and the new tab second, by UID. Both items are
                // built against the same group action, and the variable is reused only to create
                // the second item.
                SboGroupForm.Uid = m_linkTabControl.UniqueID;

                SboGroupForm = new SboXmlFormItem(SboUpdateFolder);
                // After this, the tree (folder, fields and group) is written out as one UTF-16 XML
                // string and handed to the application in a single call.
                SboGroupForm.Uid = newTabButton.Uid;

                // Serialize it back to a string
                string tmp2 = SboXmlApplication.WriteUTF16Xml(sboXmlApp);

                // The TORDENIA_M_ items exist only after this batch is loaded, so every Controls.Get
                // for them must come after this call.
                this.Parent.LoadBatchActions(tmp2);


                // Create SELNERIO fields
                m_listPeriodFrom = new Collection<SboEditText>();
                // Each collection holds one control per editable period, in column order, so index
                // 0 is period 1 and index 4 is period 5. The default column's controls are kept
                // only in their own fields and are never added to these lists.
                m_listPeriodTo = new Collection<SboEditText>();
                m_listGrossPurchasePrice = new Collection<SboEditText>();
                m_listQtyDiscountQuantity = new Collection<SboEditText>();
                m_listQtyDiscountDiscount = new Collection<SboEditText>();
                m_listQtyDiscountCost = new Collection<SboEditText>();
                m_listNetPurchasePrice = new Collection<SboEditText>();
                m_listTransport = new Collection<SboEditText>();
                m_listCosts = new Collection<SboEditText>();
                m_listLandedCost = new Collection<SboEditText>();
                // m_listIsDefault is the exception: it holds option buttons, six in all once the
                // hidden one is counted.
                m_listIsDefault = new Collection<SboOptionButton>();

                // Txt supplier currency
                m_txtSupplierCurrency = Controls.Get<SboEditText>("TORDENIA_M_081");
                // The supplier currency is shown for information only and cannot be edited.
                m_txtSupplierCurrency.Enabled = false;

                // top is rebuilt from startFolderTop for each column, so no column depends on
                // where the previous one ended.
                top = startFolderTop + 15;

                top += 50;
                // The default option row lies 10 rows of 15 below the first price row:
                // startFolderTop + 15 + 50 + 165 = startFolderTop + 230.
                top += 165;

                // All visible default buttons share DS61, so one value records which period is the
                // default.
                this.AddEditField(out m_cb1Default, "TORDENIA_M_025", "", "TORDENIA_M_DS61", leftStart + 25, top, 0, 14);
                // The option button is linked to the supplier label, the same as the price fields.
                m_cb1Default.LinkTo = previousUID;

                // The extra button has no data source and is never shown. It gives the option
                // group an entry outside the five periods.
                this.AddEditField(out m_cbDefaultHidden, "TORDENIA_M_083", "", "", 0, 0, 0, 14); // Staat "te diep weggestopt" als je gebruik maakt van Screen realestate
                // The hidden button gets the same link as the visible ones even though it is never
                // shown.
                m_cbDefaultHidden.LinkTo = previousUID;
                m_cbDefaultHidden.Visible = false;

                // TORDENIA_M_015
                m_txt1PeriodFrom = Controls.Get<SboEditText>("TORDENIA_M_015");
                // Both date fields of each period use the same date handler. All numeric fields
                // use txtQuantity_Validate.
                m_txt1PeriodFrom.Validate += new EventHandler<ItemEventArgs>(this.m_dt_Event);
                // Only column 1's fields come from the XML batch and set AffectsFormMode
                // explicitly. The columns added through AddEditField do not set it here.
                m_txt1PeriodFrom.AffectsFormMode = true;

                // TORDENIA_M_016
                m_txt1PeriodTo = Controls.Get<SboEditText>("TORDENIA_M_016");
                // Column 1's controls come from the batch, so they are looked up by UID. The later
                // columns receive theirs through AddEditField's out parameter instead.
                m_txt1PeriodTo.Validate += new EventHandler<ItemEventArgs>(this.m_dt_Event);
                // Set to true here, unlike the tab button's 0, so typing into column 1 can put the
                // record into update mode.
                m_txt1PeriodTo.AffectsFormMode = true;

                // TORDENIA_M_017
                m_txt1GrossPurchasePrice = Controls.Get<SboEditText>("TORDENIA_M_017");
                // Gross price, quantity, percentages and costs all go through the same validate
                // handler, whatever their data source type.
                m_txt1GrossPurchasePrice.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);
                m_txt1GrossPurchasePrice.AffectsFormMode = true;

                // TORDENIA_M_018
                m_txt1QtyDiscountQuantity = Controls.Get<SboEditText>("TORDENIA_M_018");
                m_txt1QtyDiscountQuantity.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);
                m_txt1QtyDiscountQuantity.AffectsFormMode = true;

                // TORDENIA_M_019
                m_txt1QtyDiscountDiscount = Controls.Get<SboEditText>("TORDENIA_M_019");
                m_txt1QtyDiscountDiscount.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);
                m_txt1QtyDiscountDiscount.AffectsFormMode = true;

                // TORDENIA_M_020
                m_txt1QtyDiscountCost = Controls.Get<SboEditText>("TORDENIA_M_020");
                m_txt1QtyDiscountCost.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);
                m_txt1QtyDiscountCost.AffectsFormMode = true;

                // TORDENIA_M_021
                m_txt1NetPurchasePrice = Controls.Get<SboEditText>("TORDENIA_M_021");
                m_txt1NetPurchasePrice.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);
                m_txt1NetPurchasePrice.AffectsFormMode = true;

                // TORDENIA_M_022
                m_txt1Transport = Controls.Get<SboEditText>("TORDENIA_M_022");
                m_txt1Transport.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);
                m_txt1Transport.AffectsFormMode = true;

                // TORDENIA_M_023
                m_txt1Costs = Controls.Get<SboEditText>("TORDENIA_M_023");
                m_txt1Costs.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);
                m_txt1Costs.AffectsFormMode = true;

                // TORDENIA_M_024
                m_txt1LandedCost = Controls.Get<SboEditText>("TORDENIA_M_024");
                m_txt1LandedCost.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);
                m_txt1LandedCost.AffectsFormMode = true;

                // Column 1 takes the first slot of each field list, and the later columns add to
                // it in order.
                m_listPeriodFrom.Add(m_txt1PeriodFrom);
                m_listPeriodTo.Add(m_txt1PeriodTo);
                m_listGrossPurchasePrice.Add(m_txt1GrossPurchasePrice);
                m_listQtyDiscountQuantity.Add(m_txt1QtyDiscountQuantity);
                m_listQtyDiscountDiscount.Add(m_txt1QtyDiscountDiscount);
                m_listQtyDiscountCost.Add(m_txt1QtyDiscountCost);
                m_listNetPurchasePrice.Add(m_txt1NetPurchasePrice);
                m_listTransport.Add(m_txt1Transport);
                m_listCosts.Add(m_txt1Costs);
                m_listLandedCost.Add(m_txt1LandedCost);
                // The hidden button is added first, so m_listIsDefault is offset by one from the
                // other lists: index 0 is the hidden button and period n is at index n. Code that
                // pairs these lists by index must allow for the offset.
                m_listIsDefault.Add(m_cbDefaultHidden);
                // Period 1's button therefore sits at index 1 of m_listIsDefault, while period 1's
                // fields sit at index 0 of their lists.
                m_listIsDefault.Add(m_cb1Default);

                // RIJ 2
                top = startFolderTop + 15;
                // Column 2 is set up next: left becomes 210 + 70 = 280 and top ends at
                // startFolderTop + 80.
                top += 50;

                // Each later period column is 70 to the right of the previous one: 210, 280, 350,
                // 420, 490.
                leftStart = leftStart + 70;
                // Columns 2 to 6 start at the same y as column 1's first field, startFolderTop +
                // 80, so their rows line up.
                top += 15;

                // Columns 2 to 5 have no labels of their own. They sit under column 1's labels
                // because they share its row tops.
                this.AddEditField(out m_txt2PeriodFrom, "TORDENIA_M_026", "", "TORDENIA_M_DS02", leftStart, top, 0, 14);
                m_txt2PeriodFrom.LinkTo = previousUID;
                // Column 2's From and To fields use the same date handler as column 1's.
                m_txt2PeriodFrom.Validate += new EventHandler<ItemEventArgs>(this.m_dt_Event);

                top += 15;
                this.AddEditField(out m_txt2PeriodTo, "TORDENIA_M_027", "", "TORDENIA_M_DS08", leftStart, top, 0, 14);
                m_txt2PeriodTo.LinkTo = previousUID;
                m_txt2PeriodTo.Validate += new EventHandler<ItemEventArgs>(this.m_dt_Event);

                top += 15;
                // Column 2's money rows use DS14, DS20 and DS26 for gross, net and landed cost,
                // each one source on from column 1.
                this.AddEditField(out m_txt2GrossPurchasePrice, "TORDENIA_M_028", "", "TORDENIA_M_DS14", leftStart, top, 0, 14);
                m_txt2GrossPurchasePrice.LinkTo = previousUID;
                m_txt2GrossPurchasePrice.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt2QtyDiscountQuantity, "TORDENIA_M_029", "", "TORDENIA_M_DS56", leftStart, top, 0, 14);
                m_txt2QtyDiscountQuantity.LinkTo = previousUID;
                m_txt2QtyDiscountQuantity.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt2QtyDiscountDiscount, "TORDENIA_M_030", "", "TORDENIA_M_DS32", leftStart, top, 0, 14);
                m_txt2QtyDiscountDiscount.LinkTo = previousUID;
                m_txt2QtyDiscountDiscount.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt2QtyDiscountCost, "TORDENIA_M_031", "", "TORDENIA_M_DS38", leftStart, top, 0, 14);
                m_txt2QtyDiscountCost.LinkTo = previousUID;
                m_txt2QtyDiscountCost.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt2NetPurchasePrice, "TORDENIA_M_032", "", "TORDENIA_M_DS20", leftStart, top, 0, 14);
                m_txt2NetPurchasePrice.LinkTo = previousUID;
                m_txt2NetPurchasePrice.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt2Transport, "TORDENIA_M_033", "", "TORDENIA_M_DS44", leftStart, top, 0, 14);
                m_txt2Transport.LinkTo = previousUID;
                m_txt2Transport.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt2Costs, "TORDENIA_M_034", "", "TORDENIA_M_DS50", leftStart, top, 0, 14);
                m_txt2Costs.LinkTo = previousUID;
                m_txt2Costs.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt2LandedCost, "TORDENIA_M_035", "", "TORDENIA_M_DS26", leftStart, top, 0, 14);
                m_txt2LandedCost.LinkTo = previousUID;
                m_txt2LandedCost.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                // The option button is indented 25 within its column, as in column 1, at the row
                // computed for the default line.
                this.AddEditField(out m_cb2Default, "TORDENIA_M_036", "", "TORDENIA_M_DS61", leftStart + 25, top, 0, 14);
                m_cb2Default.LinkTo = previousUID;

                // Adding in this order puts column 2 at index 1 of each field list and at index 2
                // of m_listIsDefault.
                m_listPeriodFrom.Add(m_txt2PeriodFrom);
                m_listPeriodTo.Add(m_txt2PeriodTo);
                m_listGrossPurchasePrice.Add(m_txt2GrossPurchasePrice);
                m_listQtyDiscountQuantity.Add(m_txt2QtyDiscountQuantity);
                m_listQtyDiscountDiscount.Add(m_txt2QtyDiscountDiscount);
                m_listQtyDiscountCost.Add(m_txt2QtyDiscountCost);
                m_listNetPurchasePrice.Add(m_txt2NetPurchasePrice);
                m_listTransport.Add(m_txt2Transport);
                m_listCosts.Add(m_txt2Costs);
                m_listLandedCost.Add(m_txt2LandedCost);
                m_listIsDefault.Add(m_cb2Default);

                // RIJ 3
                top = startFolderTop + 15;
                top += 50;

                // Column 3 starts at x = 280 + 70 = 350.
                leftStart = leftStart + 70;
                top += 15;

                // Column 3 follows the same pattern one source further on: DS03 for From, DS09 for
                // To and DS15 for gross price.
                this.AddEditField(out m_txt3PeriodFrom, "TORDENIA_M_037", "", "TORDENIA_M_DS03", leftStart, top, 0, 14);
                m_txt3PeriodFrom.LinkTo = previousUID;
                m_txt3PeriodFrom.Validate += new EventHandler<ItemEventArgs>(this.m_dt_Event);

                top += 15;
                this.AddEditField(out m_txt3PeriodTo, "TORDENIA_M_038", "", "TORDENIA_M_DS09", leftStart, top, 0, 14);
                m_txt3PeriodTo.LinkTo = previousUID;
                m_txt3PeriodTo.Validate += new EventHandler<ItemEventArgs>(this.m_dt_Event);

                top += 15;
                this.AddEditField(out m_txt3GrossPurchasePrice, "TORDENIA_M_039", "", "TORDENIA_M_DS15", leftStart, top, 0, 14);
                m_txt3GrossPurchasePrice.LinkTo = previousUID;
                m_txt3GrossPurchasePrice.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt3QtyDiscountQuantity, "TORDENIA_M_040", "", "TORDENIA_M_DS57", leftStart, top, 0, 14);
                m_txt3QtyDiscountQuantity.LinkTo = previousUID;
                m_txt3QtyDiscountQuantity.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt3QtyDiscountDiscount, "TORDENIA_M_041", "", "TORDENIA_M_DS33", leftStart, top, 0, 14);
                m_txt3QtyDiscountDiscount.LinkTo = previousUID;
                m_txt3QtyDiscountDiscount.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt3QtyDiscountCost, "TORDENIA_M_042", "", "TORDENIA_M_DS39", leftStart, top, 0, 14);
                m_txt3QtyDiscountCost.LinkTo = previousUID;
                m_txt3QtyDiscountCost.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt3NetPurchasePrice, "TORDENIA_M_043", "", "TORDENIA_M_DS21", leftStart, top, 0, 14);
                m_txt3NetPurchasePrice.LinkTo = previousUID;
                m_txt3NetPurchasePrice.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt3Transport, "TORDENIA_M_044", "", "TORDENIA_M_DS45", leftStart, top, 0, 14);
                m_txt3Transport.LinkTo = previousUID;
                m_txt3Transport.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt3Costs, "TORDENIA_M_045", "", "TORDENIA_M_DS51", leftStart, top, 0, 14);
                m_txt3Costs.LinkTo = previousUID;
                m_txt3Costs.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt3LandedCost, "TORDENIA_M_046", "", "TORDENIA_M_DS27", leftStart, top, 0, 14);
                m_txt3LandedCost.LinkTo = previousUID;
                m_txt3LandedCost.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                // Column 3's button is at x = 350 + 25 = 375.
                this.AddEditField(out m_cb3Default, "TORDENIA_M_047", "", "TORDENIA_M_DS61", leftStart + 25, top, 0, 14);
                m_cb3Default.LinkTo = previousUID;

                // Column 3 fills index 2 of the field lists and index 3 of m_listIsDefault.
                m_listPeriodFrom.Add(m_txt3PeriodFrom);
                m_listPeriodTo.Add(m_txt3PeriodTo);
                m_listGrossPurchasePrice.Add(m_txt3GrossPurchasePrice);
                m_listQtyDiscountQuantity.Add(m_txt3QtyDiscountQuantity);
                m_listQtyDiscountDiscount.Add(m_txt3QtyDiscountDiscount);
                m_listQtyDiscountCost.Add(m_txt3QtyDiscountCost);
                m_listNetPurchasePrice.Add(m_txt3NetPurchasePrice);
                m_listTransport.Add(m_txt3Transport);
                m_listCosts.Add(m_txt3Costs);
                m_listLandedCost.Add(m_txt3LandedCost);
                m_listIsDefault.Add(m_cb3Default);

                // RIJ 4
                top = startFolderTop + 15;
                top += 50;

                // Column 4 starts at x = 350 + 70 = 420.
                leftStart = leftStart + 70;
                top += 15;

                // Column 4 uses DS04 for From, DS10 for To and DS16 for gross price.
                this.AddEditField(out m_txt4PeriodFrom, "TORDENIA_M_048", "", "TORDENIA_M_DS04", leftStart, top, 0, 14);
                m_txt4PeriodFrom.LinkTo = previousUID;
                m_txt4PeriodFrom.Validate += new EventHandler<ItemEventArgs>(this.m_dt_Event);

                top += 15;
                this.AddEditField(out m_txt4PeriodTo, "TORDENIA_M_049", "", "TORDENIA_M_DS10", leftStart, top, 0, 14);
                m_txt4PeriodTo.LinkTo = previousUID;
                m_txt4PeriodTo.Validate += new EventHandler<ItemEventArgs>(this.m_dt_Event);

                top += 15;
                this.AddEditField(out m_txt4GrossPurchasePrice, "TORDENIA_M_050", "", "TORDENIA_M_DS16", leftStart, top, 0, 14);
                m_txt4GrossPurchasePrice.LinkTo = previousUID;
                m_txt4GrossPurchasePrice.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt4QtyDiscountQuantity, "TORDENIA_M_051", "", "TORDENIA_M_DS58", leftStart, top, 0, 14);
                m_txt4QtyDiscountQuantity.LinkTo = previousUID;
                m_txt4QtyDiscountQuantity.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt4QtyDiscountDiscount, "TORDENIA_M_052", "", "TORDENIA_M_DS34", leftStart, top, 0, 14);
                m_txt4QtyDiscountDiscount.LinkTo = previousUID;
                m_txt4QtyDiscountDiscount.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt4QtyDiscountCost, "TORDENIA_M_053", "", "TORDENIA_M_DS40", leftStart, top, 0, 14);
                m_txt4QtyDiscountCost.LinkTo = previousUID;
                m_txt4QtyDiscountCost.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt4NetPurchasePrice, "TORDENIA_M_054", "", "TORDENIA_M_DS22", leftStart, top, 0, 14);
                m_txt4NetPurchasePrice.LinkTo = previousUID;
                m_txt4NetPurchasePrice.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt4Transport, "TORDENIA_M_055", "", "TORDENIA_M_DS46", leftStart, top, 0, 14);
                m_txt4Transport.LinkTo = previousUID;
                m_txt4Transport.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt4Costs, "TORDENIA_M_056", "", "TORDENIA_M_DS52", leftStart, top, 0, 14);
                m_txt4Costs.LinkTo = previousUID;
                m_txt4Costs.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt4LandedCost, "TORDENIA_M_057", "", "TORDENIA_M_DS28", leftStart, top, 0, 14);
                m_txt4LandedCost.LinkTo = previousUID;
                m_txt4LandedCost.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                // Column 4's button is at x = 420 + 25 = 445.
                this.AddEditField(out m_cb4Default, "TORDENIA_M_058", "", "TORDENIA_M_DS61", leftStart + 25, top, 0, 14);
                m_cb4Default.LinkTo = previousUID;

                // Column 4 fills index 3 of the field lists and index 4 of m_listIsDefault.
                m_listPeriodFrom.Add(m_txt4PeriodFrom);
                m_listPeriodTo.Add(m_txt4PeriodTo);
                m_listGrossPurchasePrice.Add(m_txt4GrossPurchasePrice);
                m_listQtyDiscountQuantity.Add(m_txt4QtyDiscountQuantity);
                m_listQtyDiscountDiscount.Add(m_txt4QtyDiscountDiscount);
                m_listQtyDiscountCost.Add(m_txt4QtyDiscountCost);
                m_listNetPurchasePrice.Add(m_txt4NetPurchasePrice);
                m_listTransport.Add(m_txt4Transport);
                m_listCosts.Add(m_txt4Costs);
                m_listLandedCost.Add(m_txt4LandedCost);
                m_listIsDefault.Add(m_cb4Default);

                // RIJ 5
                top = startFolderTop + 15;
                top += 50;

                // Column 5, the last editable period, starts at x = 420 + 70 = 490.
                leftStart = leftStart + 70;
                top += 15;

                // Column 5 uses DS05 for From, DS11 for To and DS17 for gross price.
                this.AddEditField(out m_txt5PeriodFrom, "TORDENIA_M_059", "", "TORDENIA_M_DS05", leftStart, top, 0, 14);
                m_txt5PeriodFrom.LinkTo = previousUID;
                m_txt5PeriodFrom.Validate += new EventHandler<ItemEventArgs>(this.m_dt_Event);

                top += 15;
                this.AddEditField(out m_txt5PeriodTo, "TORDENIA_M_060", "", "TORDENIA_M_DS11", leftStart, top, 0, 14);
                m_txt5PeriodTo.LinkTo = previousUID;
                m_txt5PeriodTo.Validate += new EventHandler<ItemEventArgs>(this.m_dt_Event);

                top += 15;
                this.AddEditField(out m_txt5GrossPurchasePrice, "TORDENIA_M_061", "", "TORDENIA_M_DS17", leftStart, top, 0, 14);
                m_txt5GrossPurchasePrice.LinkTo = previousUID;
                m_txt5GrossPurchasePrice.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt5QtyDiscountQuantity, "TORDENIA_M_062", "", "TORDENIA_M_DS59", leftStart, top, 0, 14);
                m_txt5QtyDiscountQuantity.LinkTo = previousUID;
                m_txt5QtyDiscountQuantity.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt5QtyDiscountDiscount, "TORDENIA_M_063", "", "TORDENIA_M_DS35", leftStart, top, 0, 14);
                m_txt5QtyDiscountDiscount.LinkTo = previousUID;
                m_txt5QtyDiscountDiscount.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt5QtyDiscountCost, "TORDENIA_M_064", "", "TORDENIA_M_DS47", leftStart, top, 0, 14);
                m_txt5QtyDiscountCost.LinkTo = previousUID;
                m_txt5QtyDiscountCost.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt5NetPurchasePrice, "TORDENIA_M_065", "", "TORDENIA_M_DS23", leftStart, top, 0, 14);
                m_txt5NetPurchasePrice.LinkTo = previousUID;
                m_txt5NetPurchasePrice.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt5Transport, "TORDENIA_M_066", "", "TORDENIA_M_DS41", leftStart, top, 0, 14);
                m_txt5Transport.LinkTo = previousUID;
                m_txt5Transport.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt5Costs, "TORDENIA_M_067", "", "TORDENIA_M_DS53", leftStart, top, 0, 14);
                m_txt5Costs.LinkTo = previousUID;
                m_txt5Costs.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                this.AddEditField(out m_txt5LandedCost, "TORDENIA_M_068", "", "TORDENIA_M_DS29", leftStart, top, 0, 14);
                m_txt5LandedCost.LinkTo = previousUID;
                m_txt5LandedCost.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);

                top += 15;
                // Column 5's button is at x = 490 + 25 = 515. It is the last button added to the
                // option group list.
                this.AddEditField(out m_cb5Default, "TORDENIA_M_069", "", "TORDENIA_M_DS61", leftStart + 25, top, 0, 14);
                m_cb5Default.LinkTo = previousUID;

                // Column 5 fills index 4 of the field lists and index 5, the last slot, of
                // m_listIsDefault.
                m_listPeriodFrom.Add(m_txt5PeriodFrom);
                m_listPeriodTo.Add(m_txt5PeriodTo);
                m_listGrossPurchasePrice.Add(m_txt5GrossPurchasePrice);
                m_listQtyDiscountQuantity.Add(m_txt5QtyDiscountQuantity);
                m_listQtyDiscountDiscount.Add(m_txt5QtyDiscountDiscount);
                m_listQtyDiscountCost.Add(m_txt5QtyDiscountCost);
                m_listNetPurchasePrice.Add(m_txt5NetPurchasePrice);
                m_listTransport.Add(m_txt5Transport);
                m_listCosts.Add(m_txt5Costs);
                m_listLandedCost.Add(m_txt5LandedCost);
                m_listIsDefault.Add(m_cb5Default);

                // RIJ 6
                top = startFolderTop + 15;
                // The default column restarts at the same row tops, so its values line up with the
                // period rows to its left.
                top += 50;

                // The default column is spaced 86 from column 5 rather than 70, which puts it at x
                // = 576 and visually separates it from the editable periods.
                leftStart = leftStart + 86;
                top += 15;

                // The default column uses the sixth source of each row range: DS06 for From, DS12
                // for To and so on down to DS30 for landed cost. It has no option button, so its
                // default row stays empty.
                this.AddEditField(out m_txtDefaultPeriodFrom, "TORDENIA_M_070", "", "TORDENIA_M_DS06", leftStart, top, 0, 14);
                m_txtDefaultPeriodFrom.LinkTo = previousUID;
                m_txtDefaultPeriodFrom.Validate += new EventHandler<ItemEventArgs>(this.m_dt_Event);
                // The default column only shows the period chosen as default, so none of its
                // fields accept input. Their validate handlers are still attached.
                m_txtDefaultPeriodFrom.Enabled = false;

                top += 15;
                this.AddEditField(out m_txtDefaultPeriodTo, "TORDENIA_M_071", "", "TORDENIA_M_DS12", leftStart, top, 0, 14);
                m_txtDefaultPeriodTo.LinkTo = previousUID;
                m_txtDefaultPeriodTo.Validate += new EventHandler<ItemEventArgs>(this.m_dt_Event);
                m_txtDefaultPeriodTo.Enabled = false;

                top += 15;
                // These controls are not in the per-row lists, so the loops below that disable net
                // price and landed cost do not reach them. Each default field is disabled on its
                // own instead.
                this.AddEditField(out m_txtDefaultGrossPurchasePrice, "TORDENIA_M_072", "", "TORDENIA_M_DS18", leftStart, top, 0, 14);
                m_txtDefaultGrossPurchasePrice.LinkTo = previousUID;
                m_txtDefaultGrossPurchasePrice.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);
                m_txtDefaultGrossPurchasePrice.Enabled = false;

                top += 15;
                this.AddEditField(out m_txtDefaultQtyDiscountQuantity, "TORDENIA_M_073", "", "TORDENIA_M_DS60", leftStart, top, 0, 14);
                m_txtDefaultQtyDiscountQuantity.LinkTo = previousUID;
                m_txtDefaultQtyDiscountQuantity.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);
                m_txtDefaultQtyDiscountQuantity.Enabled = false;

                top += 15;
                this.AddEditField(out m_txtDefaultQtyDiscountDiscount, "TORDENIA_M_074", "", "TORDENIA_M_DS36", leftStart, top, 0, 14);
                m_txtDefaultQtyDiscountDiscount.LinkTo = previousUID;
                m_txtDefaultQtyDiscountDiscount.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);
                m_txtDefaultQtyDiscountDiscount.Enabled = false;

                top += 15;
                this.AddEditField(out m_txtDefaultQtyDiscountCost, "TORDENIA_M_075", "", "TORDENIA_M_DS42", leftStart, top, 0, 14);
                m_txtDefaultQtyDiscountCost.LinkTo = previousUID;
                m_txtDefaultQtyDiscountCost.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);
                m_txtDefaultQtyDiscountCost.Enabled = false;

                top += 15;
                this.AddEditField(out m_txtDefaultNetPurchasePrice, "TORDENIA_M_076", "", "TORDENIA_M_DS24", leftStart, top, 0, 14);
                m_txtDefaultNetPurchasePrice.LinkTo = previousUID;
                m_txtDefaultNetPurchasePrice.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);
                m_txtDefaultNetPurchasePrice.Enabled = false;

                top += 15;
                this.AddEditField(out m_txtDefaultTransport, "TORDENIA_M_077", "", "TORDENIA_M_DS48", leftStart, top, 0, 14);
                m_txtDefaultTransport.LinkTo = previousUID;
                m_txtDefaultTransport.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);
                m_txtDefaultTransport.Enabled = false;

                top += 15;
                this.AddEditField(out m_txtDefaultCosts, "TORDENIA_M_078", "", "TORDENIA_M_DS54", leftStart, top, 0, 14);
                m_txtDefaultCosts.LinkTo = previousUID;
                m_txtDefaultCosts.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);
                m_txtDefaultCosts.Enabled = false;

                top += 15;
                this.AddEditField(out m_txtDefaultLandedCost, "TORDENIA_M_079", "", "TORDENIA_M_DS30", leftStart, top, 0, 14);
                m_txtDefaultLandedCost.LinkTo = previousUID;
                m_txtDefaultLandedCost.Validate += new EventHandler<ItemEventArgs>(this.txtQuantity_Validate);
                m_txtDefaultLandedCost.Enabled = false;

                // Each button is grouped with the one before it, anchored on period 1's button.
                // The hidden button is first in the list, so it is grouped with period 1's button,
                // and period 2's button is grouped with the hidden one. All six end up in one
                // exclusive group.
                string prevUid = m_cb1Default.UniqueID;
                // The list order is hidden, period 1, 2, 3, 4 and 5, and prevUid starts at period
                // 1's button.
                foreach (SboOptionButton btn in m_listIsDefault)
                {
                    // Period 1's button is the group anchor, so it is never grouped with itself.
                    // It still gets the click handler below.
                    if (btn.UniqueID != m_cb1Default.UniqueID)
                    {
                        // Later pairs follow the chain: period 3 with period 2, period 4 with
                        // period 3 and period 5 with period 4.
                        btn.GroupWith(prevUid);
                        prevUid = btn.UniqueID;
                    }

                    // All six buttons, the hidden one and period 1 included, get radio_Click, so a
                    // click on any of them reaches the same handler.
                    btn.Click += new EventHandler<SboOptionButtonEventArgs>(radio_Click);
                }

                // Landed cost and net price are derived values, so the user cannot type in them.
                foreach (SboEditText item in m_listLandedCost)
                {
                    // This covers the landed cost fields of periods 1 to 5, column 1's batch field
                    // included.
                    item.Enabled = false;
                }

                foreach (SboEditText item in m_listNetPurchasePrice)
                {
                    // Net price fields are disabled in the same way for periods 1 to 5, after
                    // their validate handlers were attached above.
                    item.Enabled = false;
                }

                // The tab is fetched from the batch by the UID given to the folder item. Its Click
                // is the only event this method hooks on the new tab.
                m_selnerioPricesTabControl = this.Controls.Get<SboTabControl>("TORDENIA_M_001");
                m_selnerioPricesTabControl.Click += new EventHandler<ItemEventArgs>(m_selnerioPricesTabControl_Click);

                // The supplier combo comes from the same batch. This method adds no valid values
                // to it.
                m_cmbSupplier = Controls.Get<SboComboBox>("TORDENIA_M_002");
                // The combo shows the description of each valid value instead of its raw value.
                m_cmbSupplier.DisplayValidValueDescription = true;
                m_cmbSupplier.Select += new EventHandler<SboComboBoxEventArgs>(m_cmbSupplier_Select);

                // Starts empty for every form instance; it is filled later, not here.
                m_listOfPurchasePrices = new Dictionary<string, CollectionWithDispose<TordeniaPurchasePricesSELNERIO>>();

                // Lays out the added controls for the size that was set above.
                this.OnResize();

                // The pane level is set after the dictionary has been created and OnResize has
                // laid out the new controls, and while m_lockPrices is still true. Any handler
                // that runs from the pane change therefore still sees the form as being built.
                this.PaneLevel = 6;

                // From here on, price handlers see a fully built tab.
                m_lockPrices = false;
            }
        }
    }
}
