/*
 * Adds extra tabs, data tables and controls to an open SAP Business One form of type 150, and
 * wires them to this wrapper class. Initialize first reads the positions of existing system
 * controls. It then builds one XML "update" batch that declares nine data tables, a user data
 * source, new items and two folder groups, and loads that batch into the form in a single call.
 * After the load it looks up the new items as wrapper objects, attaches event handlers and creates
 * the barcode-type combo box. Combo-box values and sub-tab matrixes are set up on two background
 * tasks, which are joined before a matrix column is changed and the form is resized.
 */
using System.Threading.Tasks;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.SboXml;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
	public partial class TordeniaItemMasterDataForm : SboForm
	{
		public override void Initialize()
		{
			// Runs before anything else so that Width and Controls, read next, come from a wrapper
			// that is already set up.
			base.Initialize();
			// Read once, before any item is added. It becomes the left position of the new
			// top-level tab and, less 35, the width of the group rectangle.
			int formWidth = base.Width;
			// The form's own controls are found by fixed UIDs, and their positions anchor the
			// items added below.
			m_attachmentTabControl = base.Controls.Get<SboTabControl>("1320002069");
			m_okButton = base.Controls.Get<SboButton>("1");
			m_cancelButton = base.Controls.Get<SboButton>("2");
			m_supplierCatNumEditText = base.Controls.Get<SboEditText>("18");
			m_cmbManageItemBy = base.Controls.Get<SboComboBox>("162");
			// Root of the batch. The form, its data sources and every item action hang off this
			// object, which is serialized into XML near the end of the method.
			SboXmlApplication xmlAppl = new SboXmlApplication();
			// An "update" action whose Uid is this form's UniqueID changes the form that is
			// already open rather than creating a new one.
			SboXmlForm form = new SboXmlForm(new SboXmlFormAction(xmlAppl))
			{
				Action = 
				{
					Type = "update"
				},
				FormType = "150",
				Uid = base.UniqueID
			};
			// Each data table declared here is fetched again by the same Uid once the batch is
			// loaded, so a Uid change must be made in both places. The third constructor argument
			// gives the column size, for example 15 for CardCode.
			SboXmlDataTable table = new SboXmlDataTable();
			table.Uid = "TORDENIA_00002";
			table.Columns.Add(new SboXmlDataTableColumn("LineNum", SboDataTableColumnType.Integer, 0));
			table.Columns.Add(new SboXmlDataTableColumn("InternalKey", SboDataTableColumnType.Integer, 0));
			table.Columns.Add(new SboXmlDataTableColumn("CountryCode", SboDataTableColumnType.AlphaNumeric, 3));
			table.Columns.Add(new SboXmlDataTableColumn("CardCode", SboDataTableColumnType.AlphaNumeric, 15));
			table.Columns.Add(new SboXmlDataTableColumn("CardName", SboDataTableColumnType.AlphaNumeric, 200));
			table.Columns.Add(new SboXmlDataTableColumn("ShelfLife", SboDataTableColumnType.Float, 0));
			form.DataSources.DataTables.Add(table);
			table = new SboXmlDataTable();
			table.Uid = "TORDENIA_Q_002";
			table.Columns.Add(new SboXmlDataTableColumn("LineNum", SboDataTableColumnType.Integer, 0));
			table.Columns.Add(new SboXmlDataTableColumn("InternalKey", SboDataTableColumnType.Integer, 0));
			table.Columns.Add(new SboXmlDataTableColumn("CardCode", SboDataTableColumnType.AlphaNumeric, 15));
			table.Columns.Add(new SboXmlDataTableColumn("CardName", SboDataTableColumnType.AlphaNumeric, 200));
			table.Columns.Add(new SboXmlDataTableColumn("QualityStatusCode", SboDataTableColumnType.AlphaNumeric, 8));
			form.DataSources.DataTables.Add(table);
			table = new SboXmlDataTable();
			table.Uid = "TORDENIA_00286";
			table.Columns.Add(new SboXmlDataTableColumn("LineNum", SboDataTableColumnType.Integer, 0));
			table.Columns.Add(new SboXmlDataTableColumn("InternalKey", SboDataTableColumnType.Integer, 0));
			table.Columns.Add(new SboXmlDataTableColumn("CardCode", SboDataTableColumnType.AlphaNumeric, 15));
			table.Columns.Add(new SboXmlDataTableColumn("CardName", SboDataTableColumnType.AlphaNumeric, 200));
			table.Columns.Add(new SboXmlDataTableColumn("SboWhsCode", SboDataTableColumnType.AlphaNumeric, 8));
			table.Columns.Add(new SboXmlDataTableColumn("Quantity", SboDataTableColumnType.Float, 0));
			form.DataSources.DataTables.Add(table);
			table = new SboXmlDataTable();
			table.Uid = "TORDENIA_00060";
			table.Columns.Add(new SboXmlDataTableColumn("LineNum", SboDataTableColumnType.Integer, 0));
			table.Columns.Add(new SboXmlDataTableColumn("ZoneTypeCode", SboDataTableColumnType.AlphaNumeric, 50));
			table.Columns.Add(new SboXmlDataTableColumn("Name", SboDataTableColumnType.AlphaNumeric, 200));
			form.DataSources.DataTables.Add(table);
			table = new SboXmlDataTable();
			table.Uid = "TORDENIA_00285";
			table.Columns.Add(new SboXmlDataTableColumn("LineNum", SboDataTableColumnType.Integer, 0));
			table.Columns.Add(new SboXmlDataTableColumn("TordeniaWhsCode", SboDataTableColumnType.AlphaNumeric, 50));
			table.Columns.Add(new SboXmlDataTableColumn("DefaultLocationZone", SboDataTableColumnType.AlphaNumeric, 50));
			form.DataSources.DataTables.Add(table);
			table = new SboXmlDataTable();
			table.Uid = "TORDENIA_00308";
			table.Columns.Add(new SboXmlDataTableColumn("LineNum", SboDataTableColumnType.Integer, 0));
			table.Columns.Add(new SboXmlDataTableColumn("UDFName", SboDataTableColumnType.AlphaNumeric, 50));
			table.Columns.Add(new SboXmlDataTableColumn("AdHocMoves", SboDataTableColumnType.AlphaNumeric, 1));
			table.Columns.Add(new SboXmlDataTableColumn("CycleCount", SboDataTableColumnType.AlphaNumeric, 1));
			table.Columns.Add(new SboXmlDataTableColumn("Picking", SboDataTableColumnType.AlphaNumeric, 1));
			table.Columns.Add(new SboXmlDataTableColumn("PutAway", SboDataTableColumnType.AlphaNumeric, 1));
			table.Columns.Add(new SboXmlDataTableColumn("Reception", SboDataTableColumnType.AlphaNumeric, 1));
			form.DataSources.DataTables.Add(table);
			table = new SboXmlDataTable();
			table.Uid = "TORDENIA_0153";
			table.Columns.Add(new SboXmlDataTableColumn("LineNum", SboDataTableColumnType.Integer, 0));
			table.Columns.Add(new SboXmlDataTableColumn("PackagingTypeCode", SboDataTableColumnType.AlphaNumeric, 50));
			table.Columns.Add(new SboXmlDataTableColumn("InternalKey", SboDataTableColumnType.Integer, 0));
			table.Columns.Add(new SboXmlDataTableColumn("Quantity", SboDataTableColumnType.Float, 10));
			table.Columns.Add(new SboXmlDataTableColumn("AskDuringReception", SboDataTableColumnType.AlphaNumeric, 10));
			table.Columns.Add(new SboXmlDataTableColumn("Barcode", SboDataTableColumnType.AlphaNumeric, 32));
			table.Columns.Add(new SboXmlDataTableColumn("BarcodeType", SboDataTableColumnType.AlphaNumeric, 20));
			table.Columns.Add(new SboXmlDataTableColumn("HideDuringEnteringQuantity", SboDataTableColumnType.AlphaNumeric, 10));
			table.Columns.Add(new SboXmlDataTableColumn("ItemLabelReportNumberOfCopies", SboDataTableColumnType.Integer, 10));
			table.Columns.Add(new SboXmlDataTableColumn("ItemLabelReportKey", SboDataTableColumnType.AlphaNumeric, 10));
			table.Columns.Add(new SboXmlDataTableColumn("UomName", SboDataTableColumnType.AlphaNumeric, 54));
			form.DataSources.DataTables.Add(table);
			table = new SboXmlDataTable();
			table.Uid = "TORDENIA_0239";
			// The key column of this table is named LineNumBA rather than LineNum, so any code
			// that reads it must use that name.
			table.Columns.Add(new SboXmlDataTableColumn("LineNumBA", SboDataTableColumnType.Integer, 0));
			table.Columns.Add(new SboXmlDataTableColumn("BatchAttributeCode", SboDataTableColumnType.AlphaNumeric, 50));
			table.Columns.Add(new SboXmlDataTableColumn("InternalKey", SboDataTableColumnType.Integer, 0));
			table.Columns.Add(new SboXmlDataTableColumn("ValueEntryOption", SboDataTableColumnType.AlphaNumeric, 10));
			table.Columns.Add(new SboXmlDataTableColumn("Name", SboDataTableColumnType.AlphaNumeric, 100));
			table.Columns.Add(new SboXmlDataTableColumn("IsLinkedToBatch", SboDataTableColumnType.AlphaNumeric, 10));
			form.DataSources.DataTables.Add(table);
			table = new SboXmlDataTable();
			table.Uid = "TORDENIA_0258";
			// This table likewise uses LineNumAL as its key column name.
			table.Columns.Add(new SboXmlDataTableColumn("LineNumAL", SboDataTableColumnType.Integer, 0));
			table.Columns.Add(new SboXmlDataTableColumn("AllergenCode", SboDataTableColumnType.AlphaNumeric, 50));
			table.Columns.Add(new SboXmlDataTableColumn("InternalKey", SboDataTableColumnType.Integer, 0));
			table.Columns.Add(new SboXmlDataTableColumn("Quantity", SboDataTableColumnType.Float, 10));
			table.Columns.Add(new SboXmlDataTableColumn("TORDENIA_A_02", SboDataTableColumnType.AlphaNumeric, 10));
			form.DataSources.DataTables.Add(table);
			SboXmlUserDataSourceAction user = new SboXmlUserDataSourceAction();
			user.Type = "add";
			SboXmlUserDataSource sbo = new SboXmlUserDataSource();
			sbo.size = 2;
			sbo.uid = "FolderD_";
			sbo.type = 9;
			user.DataSource.Add(sbo);
			form.DataSources.UserDataSources.Add(user);
			// All new items are attached to this single "add" action. AddStaticTextAndEditField
			// and AddButton take it as their first argument and append their items to it.
			SboXmlFormItemAction item = new SboXmlFormItemAction(form)
			{
				Type = "add"
			};
			// The top-level add-on tab takes the top, width and height of the attachment tab, so
			// it lines up with it. It is passed to the screen localizer together with its
			// LocalizationKey.
			SboXmlFormItem aItemProduxTab = new SboXmlFormItem(item)
			{
				Type = 99,
				Uid = "TORDENIA_TAB100",
				Left = formWidth,
				Top = m_attachmentTabControl.Top,
				Width = m_attachmentTabControl.Width,
				Height = m_attachmentTabControl.Height,
				TabOrder = 1100,
				Visible = 1,
				Specific = new SboXmlFormItemSpecific
				{
					Caption = "Fensanix"
				},
				LocalizationKey = "Logex.AddOn.ItemMasterDataForm.TabFensanix"
			};
			((Localizer)base.Parent.ScreenLocalizer).LocalizeObject(aItemProduxTab);

			// Placed 7 units to the right of the Cancel button and at the same top, so it sits in
			// the same row.
			SboXmlFormItem xItem = new SboXmlFormItem(item)
			{
				Type = 4,
				Uid = "TORDENIA_0174",
				Left = m_cancelButton.Left + m_cancelButton.Width + 7,
				Top = m_cancelButton.Top,
				Width = 100,
				Height = 19,
				Visible = 1,
				LocalizationKey = "Logex.AddOn.ItemMasterDataForm.ButtonShowTordeniaInventory"
			};
			// Makes the button not editable in every mode (-1), then overrides that for mode 1
			// through Set. The later setting wins for that mode.
			xItem.AutoManagedAttribute.Add(new SboXmlFormItemAutoManagedAttribute(SAPbouiCOM.BoAutoManagedAttr.ama_Editable, -1, SAPbouiCOM.BoModeVisualBehavior.mvb_False).Set(1, SAPbouiCOM.BoModeVisualBehavior.mvb_True));
			xItem.Specific = new SboXmlFormItemSpecific();
			xItem.Specific.Caption = "TORDENIA Inventory";
			// AffectsFormMode 0 means a click on this button does not switch the form into update
			// mode.
			xItem.Specific.AffectsFormMode = 0;
			((Localizer)base.Parent.ScreenLocalizer).LocalizeObject(xItem);

			// Label and multi-line field bound to OITM.U_TORDENIA_VIDE. It sits just right of the
			// supplier catalog number field, with the label 14 units above that field's top, on
			// the same pane level.
			xItem = this.AddStaticTextAndEditField(item, SboControlType.ExtendedEdit, "TORDENIA_0173", "TORDENIA_0172", "OITM", "U_TORDENIA_VIDE", m_supplierCatNumEditText.Left + m_supplierCatNumEditText.Width, m_supplierCatNumEditText.Top - 14, 100, 175, "Mfr Item Descr.", "Logex.AddOn.ItemMasterDataForm.LblVendorItemDescr", m_supplierCatNumEditText.PaneLevel, m_supplierCatNumEditText.Top);
			// The height is raised to 28 after the helper call so the text box can show more than
			// one line, with scroll bars set next.
			xItem.Height = 28;
			xItem.Specific.ScrollBars = 2;
			xItem.LinkTo = aItemProduxTab.Uid;

			// Sub-tab content starts 30 units below the add-on tab. The value is kept in a static
			// field, so every instance of the form shares it and it holds the value from the most
			// recent Initialize.
			int anchor = (aItemProduxTab.Top + 30);
			s_topDefault = anchor;

			// Builds the seven sub-tab items and returns them through out parameters. They are
			// used below for the rectangle's position and for the second folder group.
			this.Initialize_CreateTordeniaXmlSubTabControls(item, aItemProduxTab, out SboXmlFormItem xItemSubTab1, out SboXmlFormItem xItemSubTab2, out SboXmlFormItem xItemSubTab3, out SboXmlFormItem xItemSubTab4, out SboXmlFormItem xItemSubTab5, out SboXmlFormItem xItemSubTab6, out SboXmlFormItem xItemSubTab7);

			// The frame for the sub-tab area begins 20 units below sub-tab 2 and ends 35 units
			// above the OK button. For example, with a sub-tab top of 150 and an OK top of 500,
			// Height = 500 - 35 - 150 = 315. FromPane/ToPane limit it to panes 100 to 107.
			SboXmlFormItem grpRectangle = new SboXmlFormItem(item)
			{
				Type = 100,
				Uid = "TORDENIA_GRP100",
				Left = xItemSubTab2.Left,
				Top = xItemSubTab2.Top + 20,
				Width = formWidth - 35,
				Height = m_okButton.Top - 35 - xItemSubTab2.Top,
				FromPane = 100,
				ToPane = 107,
				Visible = 1,
				LinkTo = aItemProduxTab.Uid
			};
			// Replaces the Specific object, so any settings it held from the initializer are not
			// kept.
			grpRectangle.Specific = new SboXmlFormItemSpecific
			{
				AffectsFormMode = 1,
			};

			// These dictionaries are created anew on every Initialize, just before
			// Initialize_TordeniaSubTabs runs, so they are empty when it starts.
			m_topInv = new TordeniaDictionary<int, int>();
			m_topProd = new TordeniaDictionary<int, int>();
			m_topSales = new TordeniaDictionary<int, int>();
			m_topPur = new TordeniaDictionary<int, int>();
			this.Initialize_TordeniaSubTabs( item );

			// Starts a column of fields to the right of the manage-item-by combo box. It begins at
			// that combo's top with a 7-unit gap, and each later row is placed 15 units lower.
			anchor = m_cmbManageItemBy.Top;
			int left = m_cmbManageItemBy.Left + m_cmbManageItemBy.Width + 7;
			// Every field in this column is linked to the system item "161" and placed on pane
			// level 6.
			string linkTo = "161";
			xItem = this.AddStaticTextAndEditField(item, SboControlType.CheckBox, "TORDENIA_0211", "TORDENIA_0212", "OITM", "U_TORDENIA_HSER", left, anchor, "Fensanix serial number", "Logex.AddOn.ItemMasterDataForm.LblTordeniaSerialNumber", 6);
			xItem.LinkTo = linkTo;
			xItem.Width = 100;
			anchor += 15;
			xItem = this.AddStaticTextAndEditField(item, SboControlType.CheckBox, "TORDENIA_0213", "TORDENIA_0214", "OITM", "U_TORDENIA_TLSN", left, anchor, "Track location of serial number", "Logex.AddOn.ItemMasterDataForm.LblTrackLocationSerialNumber", 6);
			xItem.LinkTo = linkTo;
			xItem.Width = 100;
			anchor += 15;
			// Only this row narrows its field to 90. The rows above and below use 100.
			xItem = this.AddStaticTextAndEditField(item, SboControlType.ComboBox, "TORDENIA_0217", "TORDENIA_0218", "OITM", "U_TORDENIA_SNFO", left, anchor, "Serial number format", "Logex.AddOn.ItemMasterDataForm.LblSerNumFormat", 6);
			xItem.LinkTo = linkTo;
			xItem.Width = 90;

			// The managed-item checkbox is only added when that setting is enabled, so code that
			// later looks up TORDENIA_0297 or TORDENIA_0298 must allow for it being absent.
			if (EnableIsFensanixManagedForItems())
			{
				anchor += 15;
				xItem = this.AddStaticTextAndEditField( item, SboControlType.CheckBox, "TORDENIA_0297", "TORDENIA_0298", "OITM", "U_TORDENIA_IMBP", left, anchor, "Is Fensanix Managed Item?", "Logex.AddOn.ItemMasterDataForm.LblIsFensanixManagedItem", 6 );
				xItem.LinkTo = linkTo;
				xItem.Width = 100;
			}
			// The last argument is the pane on which each button appears. Most of these buttons
			// get left and top 0 here; only TORDENIA_00294 gets a left of 430.
			AddButton(item, SboControlType.Button, "TORDENIA_Q_009", 0, 0, 65, 19, "Delete row", "Logex.AddOn.ItemMasterDataForm.ButtonDelete", 103);

			AddButton(item, SboControlType.Button, "TORDENIA_00294", 430, 0, 65, 19, "Delete row", "Logex.AddOn.ItemMasterDataForm.ButtonDelete", 102);

			AddButton(item, SboControlType.Button, "TORDENIA_00074", 0, 0, 65, 19, "Delete row", "Logex.AddOn.ItemMasterDataForm.ButtonDeleteZoneType", 101);

			//Delete Default location
			AddButton(item, SboControlType.Button, "TORDENIA__00284", 0, 0, 65, 19, "Delete row", "Logex.AddOn.ItemMasterDataForm.ButtonDeleteDefaultWarehouseLocation", 101);

			//Delete UDF
			AddButton(item, SboControlType.Button, "TORDENIA__00311", 0, 0, 65, 19, "Delete row", "Logex.AddOn.ItemMasterDataForm.ButtonDeleteUdf", 101);

			AddButton( item, SboControlType.Button, "TORDENIA_0161", 0, 0, 65, 19, "Delete row", "Logex.AddOn.ItemMasterDataForm.ButtonDeletePackagingType", 106 );
			AddButton( item, SboControlType.Button, "TORDENIA_0243", 0, 0, 65, 19, "Delete row", "Logex.AddOn.ItemMasterDataForm.ButtonDeleteBatchAttribute", 106 );
			AddButton( item, SboControlType.Button, "TORDENIA_0261", 0, 0, 65, 19, "Delete row", "Logex.AddOn.ItemMasterDataForm.ButtonDeleteAllergen", 106 );
			AddButton( item, SboControlType.Button, "TORDENIA_00009", 0, 0, 65, 19, "Delete row", "Logex.AddOn.ItemMasterDataForm.ButtonDelete", 102 );

			//Folders
			SboXmlFormItemAction itemGroup = new SboXmlFormItemAction(form)
			{
				Type = "group"
			};
 			// A "group" action joins the add-on tab to the same folder set as the attachment tab,
 			// so selecting one tab deselects the others.
 			new SboXmlFormItem( itemGroup ).Uid = m_attachmentTabControl.UniqueID;
			new SboXmlFormItem( itemGroup ).Uid = aItemProduxTab.Uid;

			SboXmlFormItemAction itemGroup1 = new SboXmlFormItemAction(form)
			{
				Type = "group"
			};
			// The seven sub-tabs form a separate folder set, so switching sub-tabs does not affect
			// which top-level tab is selected. They are listed in the order 2, 3, 4, 1, 5, 6, 7.
			new SboXmlFormItem( itemGroup1 ).Uid = xItemSubTab2.Uid;
			new SboXmlFormItem( itemGroup1 ).Uid = xItemSubTab3.Uid;
			new SboXmlFormItem( itemGroup1 ).Uid = xItemSubTab4.Uid;
			new SboXmlFormItem( itemGroup1 ).Uid = xItemSubTab1.Uid;
			new SboXmlFormItem( itemGroup1 ).Uid = xItemSubTab5.Uid;
			new SboXmlFormItem( itemGroup1 ).Uid = xItemSubTab6.Uid;
			new SboXmlFormItem( itemGroup1 ).Uid = xItemSubTab7.Uid;

			// Every data table and item declared above comes into being only after this single
			// load. That is why all lookups of TORDENIA items come after this line.
			var formXmlData = SboXmlApplication.WriteUTF16Xml( xmlAppl );
			base.Parent.LoadBatchActions( formXmlData );

			// Both tasks start now and run while the lookups below go ahead on the calling thread.
			// If either one throws, its exception comes back, wrapped in an AggregateException, at
			// the Wait calls further down.
			Task asyncInitializeComboBoxes = new Task(Initialize_SetComboBoxValidValues);
			asyncInitializeComboBoxes.Start();
			Task asyncInitializeCollections = new Task(Initialize_AddMatrixesForFensanixSubTabs);
			asyncInitializeCollections.Start();
			m_itemDBDataSource = base.DBDataSources.Get("OITM");
			m_priceListDBDataSource = base.DBDataSources.Get("OPLN");
			m_itemCodeEditText = base.Controls.Get<SboEditText>("5");
			m_barcodeEditText = base.Controls.Get<SboEditText>("107");
			m_inventoryMatrix = base.Controls.Get<SboMatrix>("28");
			// Called only after m_inventoryMatrix has been assigned just above.
			Initialize_SetInventoryMatrixTordeniaColumns();
			// Each data table is fetched by the Uid it was declared with in the batch. A mismatch
			// here would not show up until this line runs.
			m_zoneTypeDataTable = base.DataTables.Get("TORDENIA_00060");
			m_shelfLifeDataTable = base.DataTables.Get("TORDENIA_00002");
			m_qualityStatusDataTable = base.DataTables.Get("TORDENIA_Q_002");
			m_minimumStockDataTable = base.DataTables.Get("TORDENIA_00286");
			m_warehouseDefaultLocationDataTable = base.DataTables.Get("TORDENIA_00285");
			m_udfAvailabilitiesDataTable = base.DataTables.Get("TORDENIA_00308");
			this.m_packagingTypeDataTable = base.DataTables.Get( "TORDENIA_0153" );
			this.m_batchAttributeDataTable = base.DataTables.Get( "TORDENIA_0239" );
			this.m_allergenDataTable = base.DataTables.Get( "TORDENIA_0258" );
			m_btnBarcode = base.Controls.Get<SboButton>("1470002287");
			// The barcode-type combo box is created after the batch load and bound to U_TORDENIA_BCTY.
			// The stored values are G, V or F, while the user sees the localized descriptions.
			m_barcodeTypeComboBox = new SboComboBox(base.Controls, "TORDENIA_0056");
			// Setup continues on the new wrapper: size, valid values, binding and position are all
			// set in the lines that follow.
			m_barcodeTypeComboBox.Width = 85;
			m_barcodeTypeComboBox.ValidValues.Add("G", Fensanix.Foundation.Utilities.LocalizerHelper.GetMessage((Localizer)base.Parent.ScreenLocalizer, "Logex.AddOn.ItemMasterDataForm.BarcodeType.GTIN"));
			m_barcodeTypeComboBox.ValidValues.Add("V", Fensanix.Foundation.Utilities.LocalizerHelper.GetMessage((Localizer)base.Parent.ScreenLocalizer, "Logex.AddOn.ItemMasterDataForm.BarcodeType.VariableGTIN"));
			m_barcodeTypeComboBox.ValidValues.Add("F", Fensanix.Foundation.Utilities.LocalizerHelper.GetMessage((Localizer)base.Parent.ScreenLocalizer, "Logex.AddOn.ItemMasterDataForm.BarcodeType.Free"));
			m_barcodeTypeComboBox.BindToDataSource("OITM", "U_TORDENIA_BCTY");
			// The combo box shows the localized descriptions, while the bound field stores G, V or
			// F.
			m_barcodeTypeComboBox.DisplayValidValueDescription = true;
			// Placed 5 units to the right of the barcode button and at its top, linked to the
			// barcode field.
			m_barcodeTypeComboBox.Left = (m_btnBarcode.Left + m_btnBarcode.Width + 5);
			m_barcodeTypeComboBox.Top = (m_btnBarcode.Top);
			m_barcodeTypeComboBox.LinkTo = (m_barcodeEditText.UniqueID);
			m_btnShowTordeniaInventory = base.Controls.Get<SboButton>("TORDENIA_0174");
			// Handlers are attached only after the batch load, because the wrapper objects cannot
			// be found before then.
			m_btnShowTordeniaInventory.Click += m_btnShowTordeniaInventory_Click;
			m_fensanixTabControl = base.Controls.Get<SboTabControl>("TORDENIA_TAB100");
			// The localization key is set again on the wrapper object. In the batch it was set
			// only on the XML item.
			m_fensanixTabControl.LocalizationKey = "Logex.AddOn.ItemMasterDataForm.TabFensanix";
			m_fensanixTabControl.Click += m_fensanixTabControl_Click;
			// The UID suffix does not follow the field order: TAB103 is inventory, while TAB101
			// and TAB102 are sales and purchase.
			m_subTabInventoryControl = SetSubTabControl("TORDENIA_TAB103");
			m_subTabSalesControl = SetSubTabControl("TORDENIA_TAB101");
			m_subTabPurchaseControl = SetSubTabControl("TORDENIA_TAB102");
			m_subTabProductionControl = SetSubTabControl("TORDENIA_TAB104");
			m_subTabCatchWeightControl = SetSubTabControl("TORDENIA_TAB105");
			m_subTabAttributesControl = SetSubTabControl("TORDENIA_TAB106");
			m_subTabThreePLControl = SetSubTabControl("TORDENIA_TAB107");
			// The pane range and link from the batch are applied again on the live rectangle, and
			// the link is tied to the add-on tab by its UniqueID.
			m_grpRectangle = base.Controls.Get<SboRectangle>("TORDENIA_GRP100");
			m_grpRectangle.FromPane = 100;
			m_grpRectangle.ToPane = 107;
			m_grpRectangle.LinkTo = m_fensanixTabControl.UniqueID;
			m_supplierItemDescriptionLabel = base.Controls.Get<SboStaticText>("TORDENIA_0173");
			m_supplierItemDescriptionText = base.Controls.Get<SboMultiLineEditText>("TORDENIA_0172");
			// Both UoM decimal fields get Validate handlers, so what the user types is checked
			// before the value is accepted.
			m_uomDecimalsEditText = base.Controls.Get<SboEditText>("TORDENIA_0103");
			m_uomDecimalsEditText.Validate += m_uomDecimalsEditText_Validate;
			m_uom2DecimalsEditText = base.Controls.Get<SboEditText>("TORDENIA_0113");
			m_uom2DecimalsEditText.Validate += m_uom2DecimalsEditText_Validate;
			LoadUom2PriceUDFs();
			// Sets focus to the item code field before the method blocks on the background tasks.
			SetActiveControl(m_itemCodeEditText);
			// Both tasks are joined here, before matrix TORDENIA_00303 is touched and before the
			// resize, so nothing after this line runs while they may still be working on the form.
			asyncInitializeComboBoxes.Wait();
			asyncInitializeCollections.Wait();
			((SAPbouiCOM.IColumn)base.Controls.Get<SboMatrix>("TORDENIA_00303").Columns["TORDENIA_00305"].InternalSboColumnObject).DisplayDesc = false;
			// Runs last, once every added control exists and the background setup has finished.
			this.OnResize();
		}
	}
}
