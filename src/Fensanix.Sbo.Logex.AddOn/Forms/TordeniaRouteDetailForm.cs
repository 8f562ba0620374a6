namespace Fensanix.Sbo.Logex.AddOn.Forms
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Data;
	using System.Reflection;
	using System.Transactions;
	using System.Windows.Forms;

	using Fensanix.Foundation.Data.Sbo;
	using Fensanix.Foundation.Data.Sbo.BusinessObjects;
	using Fensanix.Foundation.Data.Sbo.Providers;
	using Fensanix.Foundation.Data.Sbo.Utilities;
	using Fensanix.Foundation.Diagnostics;
	using Fensanix.Foundation.SboGui;
	using Fensanix.Foundation.SboGui.Attributes;
	using Fensanix.Foundation.SboGui.Controls;
	using Fensanix.Foundation.SboGui.Controls.ComboBox;
	using Fensanix.Foundation.SboGui.Controls.Matrix;
	using Fensanix.Foundation.SboGui.Data;
	using Fensanix.Foundation.SboGui.Utilities;
	using Fensanix.Foundation.Utilities;
	using Fensanix.Sbo.Logex.Data;
	using Fensanix.Sbo.Logex.Data.BusinessObjects;
	using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
	using Fensanix.Sbo.Logex.Data.DataObjects;
	using Fensanix.Sbo.Logex.Data.Generators.PickListGenerators;
	using Fensanix.Sbo.Logex.Data.Generators.RouteGenerators;
	using SboCommands = Fensanix.Sbo.Logex.AddOn.SboCommands;
	using Fensanix.Sbo.Logex.Data.Providers;
	using Fensanix.Sbo.Logex.Data.ViewObjects;
	using Fensanix.Sbo.Logex.Gui;

#if PDX_WINGUI_PORT
	using Fensanix.Foundation.SlimScreen.WinGui;
	using SAPbouiCOM;
#else
	using Fensanix.Foundation.WinGui.Sbo;
#endif
/// <summary> Tordenia Route Detail Form </summary>
[SboForm(SboFormLoadType.GuiByCode, "TORDENIA_0004")]
	public class TordeniaRouteDetailForm : SboForm
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private static class Definitions
		{
			public const string OK_BUTTON_ID = "1";
			public const string CANCEL_BUTTON_ID = "2";
			public const string BACK_BUTTON_ID = "TORDENIA_0001";
			public const string STOPS_DATA_TABLE_ID = "TORDENIA_0002";
			public const string STOPS_DATA_TABLE_COLUMN_1_ID = "TORDENIA_0003";
			public const string STOPS_DATA_TABLE_COLUMN_2_ID = "TORDENIA_0004";
			public const string STOPS_DATA_TABLE_COLUMN_3_ID = "TORDENIA_0005";
			public const string STOPS_DATA_TABLE_COLUMN_4_ID = "TORDENIA_00024";
            public const string STOPS_DATA_TABLE_COLUMN_5_ID = "TORDENIA_00025";
            public const string STOPS_DATA_TABLE_COLUMN_6_ID = "TORDENIA_00028";

            public const string STOPS_MATRIX_ID = "TORDENIA_0006";
			public const string STOPS_MATRIX_COLUMN_1_ID = "TORDENIA_0007";
			public const string STOPS_MATRIX_COLUMN_2_ID = "TORDENIA_0008";
			public const string STOPS_MATRIX_COLUMN_3_ID = "TORDENIA_0009";
			public const string STOPS_MATRIX_COLUMN_4_ID = "TORDENIA_0010";
			public const string STOPS_MATRIX_COLUMN_5_ID = "TORDENIA_0011";
            public const string STOPS_MATRIX_COLUMN_6_ID = "TORDENIA_0027";

            public const string GENERATE_PICK_LIST_BUTTON_ID = "TORDENIA_0012";
			public const string DELETE_CUSTOMER_BUTTON_ID = "TORDENIA_0013";
			public const string ADD_CUSTOMER_BUTTON_ID = "TORDENIA_0014";
			public const string ADD_CUSTOMER_CHOOSE_FROM_LIST_ID = "TORDENIA_0015";
			public const string UP_BUTTON_ID = "TORDENIA_0016";
			public const string DOWN_BUTTON_ID = "TORDENIA_0017";
			public const string LOADING_DOCK_COMBOBOX_ID = "TORDENIA_0018";
			public const string LOADING_DOCK_STATIC_TEXT_ID = "TORDENIA_0019";
			public const string ROUTE_DATE_STATIC_TEXT_ID = "TORDENIA_0020";
			public const string ROUTE_DATE_EDIT_TEXT_ID = "TORDENIA_0021";
			public const string TEMPLATE_STATIC_TEXT_ID = "TORDENIA_0022";
			public const string TEMPLATE_EDIT_TEXT_ID = "TORDENIA_0023";
			public const string REFRESH_BUTTON_ID = "TORDENIA_0026";
			public const string STOCK_STATUS_STATIC_TEXT_ID = "TORDENIA_0027";

			public const string NUMBER_STATIC_TEXT_ID = "TORDENIA_0028";
			public const string NUMBER_EDIT_TEXT_ID = "TORDENIA_0029";
			public const string TEMPLATE_LINKED_BUTTON_ID = "TORDENIA_0030";
			public const string DESCRIPTION_STATIC_TEXT_ID = "TORDENIA_0031";
			public const string DESCRIPTION_EDIT_TEXT_ID = "TORDENIA_0032";
			public const string STATUS_STATIC_TEXT_ID = "TORDENIA_0033";
			public const string STATUS_EDIT_TEXT_ID = "TORDENIA_0034";
			public const string DUMMY_EDIT_TEXT_ID = "DUMMY";
			public const string CB_POD_ID = "TORDENIA_0035";
        }

		/// <summary> Current Route Key </summary>
		public int CurrentRouteKey { get { return m_routeKey; } set { m_routeKey = value; } }

		bool m_isClosed;
		int m_routeKey;

		SboStaticText m_loadingDockStaticText;
		SboStaticText m_routeDateStaticText;
		SboStaticText m_templateStaticText;
		SboEditText m_routeDateEditText;
		SboEditText m_templateEditText;
        SboComboBox m_loadingDockComboBox;
		SboLinkedButton m_templateLinkedButton;
		SboButton m_okButton;
		SboButton m_backButton;
		SboButton m_generatePickListButton;
		SboButton m_addCustomerButton;
		SboButton m_deleteCustomerButton;
		SboButton m_upButton;
		SboButton m_downButton;
		
		SboDataTable m_stopsDataTable;

		SboDataTableColumn m_stopsDataTableSequenceColumn;
		SboDataTableColumn m_stopsDataTableCardCodeColumn;
		SboDataTableColumn m_stopsDataTableCardNameColumn;
		SboDataTableColumn m_stopsDataTableFullStockStatusColumn;
		SboDataTableColumn m_stopsDataTableNotExpiredStockStatusColumn;

		SboMatrix m_stopsMatrix;

		SboMatrixEditTextColumn m_stopsMatrixSequenceColumn;

		SboMatrixLinkedButtonColumn m_stopsMatrixCardCodeColumn;

		SboMatrixEditTextColumn m_stopsMatrixCardNameColumn;

		SboMatrixEditTextColumn m_stopsMatrixFullStockStatusColumn;
		SboStaticText m_stockStatusStaticText;

		SboMatrixEditTextColumn m_stopsMatrixNotExpiredStockStatusColumn;

        SboChooseFromList m_addCustomerChooseFromList;
		SboStaticText m_numberStaticText;
		SboEditText m_numberEditText;
		SboStaticText m_descriptionStaticText;
		SboEditText m_descriptionEditText;
		SboStaticText m_statusStaticText;
		SboComboBox m_statusComboBox;

		/// <summary> Stops data table </summary>
		public DataTable Stops { get { return m_stops; } internal set { m_stops = value; } }
        private DataTable m_stops;

        /// <summary> Initializes a new instance of TordeniaRouteDetailForm </summary>
        /// <param name="parent">Parent SboAddOn</param>
        /// <param name="formUID">Form UID</param>
        /// <param name="parentForm">Parent form</param>
        public TordeniaRouteDetailForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        /// <summary> Initialize the form </summary>
        public override void Initialize()
		{
			base.Initialize();

			Title = "Route Detail";
			Size = new System.Drawing.Size(663, 386);
			Location = new System.Drawing.Point(400, 100);
			LocalizationKey = "Logex.AddOn.RouteDetailForm";

			m_dummyEditText = Controls.Add<SboEditText>(Definitions.DUMMY_EDIT_TEXT_ID);
			m_dummyEditText.Location = new System.Drawing.Point(-110, -10);

			m_routeDateEditText = Controls.Add<SboEditText>(Definitions.ROUTE_DATE_EDIT_TEXT_ID);
			m_routeDateEditText.Location = new System.Drawing.Point(110, 10);
			m_routeDateEditText.Size = new System.Drawing.Size(85, 14);
			m_routeDateEditText.AffectsFormMode = false;
			m_routeDateEditText.Enabled = false;

			m_routeDateStaticText = Controls.Add<SboStaticText>(Definitions.ROUTE_DATE_STATIC_TEXT_ID);
			m_routeDateStaticText.Location = new System.Drawing.Point(10, 10);
			m_routeDateStaticText.Size = new System.Drawing.Size(80, 14);
			m_routeDateStaticText.LinkTo = Definitions.ROUTE_DATE_EDIT_TEXT_ID;
			m_routeDateStaticText.Caption = "Route date";
			m_routeDateStaticText.LocalizationKey = "Logex.AddOn.RouteDetailForm.LblRouteDate";

			UserDataSources.Add("TORDENIA_DS_1", SboUserDataSourceDataType.ShortText);

			m_cbPOD = Controls.Add<SboCheckBox>(Definitions.CB_POD_ID);
			m_cbPOD.Location = new System.Drawing.Point(200, 10);
			m_cbPOD.Size = new System.Drawing.Size(200, 14);
			m_cbPOD.AffectsFormMode = true;
			m_cbPOD.Enabled = true;
			m_cbPOD.LocalizationKey = "Logex.AddOn.RouteDetailForm.CbPOD"; // Is POD Route
			m_cbPOD.BindToDataSource(string.Empty, "TORDENIA_DS_1");


			m_templateEditText = Controls.Add<SboEditText>(Definitions.TEMPLATE_EDIT_TEXT_ID);
			m_templateEditText.Location = new System.Drawing.Point(110, 25);
			m_templateEditText.Size = new System.Drawing.Size(85, 14);
			m_templateEditText.AffectsFormMode = false;
			m_templateEditText.Enabled = false;

			m_templateStaticText = Controls.Add<SboStaticText>(Definitions.TEMPLATE_STATIC_TEXT_ID);
			m_templateStaticText.Location = new System.Drawing.Point(10, 25);
			m_templateStaticText.Size = new System.Drawing.Size(85, 14);
			m_templateStaticText.LinkTo = Definitions.TEMPLATE_EDIT_TEXT_ID;
			m_templateStaticText.Caption = "Template";
			m_templateStaticText.LocalizationKey = "Logex.AddOn.RouteDetailForm.LblTemplate";

			m_templateLinkedButton = Controls.Add<SboLinkedButton>(Definitions.TEMPLATE_LINKED_BUTTON_ID);
			m_templateLinkedButton.Location = new System.Drawing.Point(95, 27);
			m_templateLinkedButton.LinkedBusinessObject = SboBusinessObjectType.BusinessPartner;
			m_templateLinkedButton.LinkTo = Definitions.TEMPLATE_EDIT_TEXT_ID;
			m_templateLinkedButton.LinkPressed += m_templateLinkedButton_LinkPressed;
			m_templateLinkedButton.Size = new System.Drawing.Size(9, 9);

			m_descriptionEditText = Controls.Add<SboEditText>(Definitions.DESCRIPTION_EDIT_TEXT_ID);
			m_descriptionEditText.Location = new System.Drawing.Point(110, 40);
			m_descriptionEditText.Size = new System.Drawing.Size(140, 14);
			m_descriptionEditText.AffectsFormMode = true;
			m_descriptionEditText.Enabled = false;

			m_descriptionStaticText = Controls.Add<SboStaticText>(Definitions.DESCRIPTION_STATIC_TEXT_ID);
			m_descriptionStaticText.Location = new System.Drawing.Point(10, 40);
			m_descriptionStaticText.Size = new System.Drawing.Size(85, 14);
			m_descriptionStaticText.LinkTo = Definitions.DESCRIPTION_EDIT_TEXT_ID;
			m_descriptionStaticText.Caption = "Description";
			m_descriptionStaticText.LocalizationKey = "Logex.AddOn.RouteDetailForm.LblDescription";

			m_numberEditText = Controls.Add<SboEditText>(Definitions.NUMBER_EDIT_TEXT_ID);
			m_numberEditText.Location = new System.Drawing.Point(520, 10);
			m_numberEditText.Size = new System.Drawing.Size(100, 14);
			m_numberEditText.AffectsFormMode = false;
			m_numberEditText.Enabled = false;

			m_numberStaticText = Controls.Add<SboStaticText>(Definitions.NUMBER_STATIC_TEXT_ID);
			m_numberStaticText.Location = new System.Drawing.Point(445, 10);
			m_numberStaticText.Size = new System.Drawing.Size(55, 14);
			m_numberStaticText.LinkTo = Definitions.NUMBER_EDIT_TEXT_ID;
			m_numberStaticText.Caption = "Number";
			m_numberStaticText.LocalizationKey = "Logex.AddOn.RouteDetailForm.LblNumber";

			m_loadingDockComboBox = Controls.Add<SboComboBox>(Definitions.LOADING_DOCK_COMBOBOX_ID);
			m_loadingDockComboBox.Location = new System.Drawing.Point(520, 25);
			m_loadingDockComboBox.Size = new System.Drawing.Size(100, 14);
			m_loadingDockComboBox.AffectsFormMode = true;
			m_loadingDockComboBox.Select += m_loadingDockComboBox_Select;

			m_loadingDockStaticText = Controls.Add<SboStaticText>(Definitions.LOADING_DOCK_STATIC_TEXT_ID);
			m_loadingDockStaticText.Location = new System.Drawing.Point(445, 25);
			m_loadingDockStaticText.Size = new System.Drawing.Size(75, 14);
			m_loadingDockStaticText.LinkTo = Definitions.LOADING_DOCK_COMBOBOX_ID;
			m_loadingDockStaticText.Caption = "Dock";
			m_loadingDockStaticText.LocalizationKey = "Logex.AddOn.RouteDetailForm.LblLoadingDock";

			m_statusComboBox = Controls.Add<SboComboBox>(Definitions.STATUS_EDIT_TEXT_ID);
			m_statusComboBox.Location = new System.Drawing.Point(520, 40);
			m_statusComboBox.Size = new System.Drawing.Size(100, 14);
			m_statusComboBox.AffectsFormMode = true;
			m_statusComboBox.DisplayValidValueDescription = true;
			m_statusComboBox.Select += m_statusComboBox_Select;

			m_statusStaticText = Controls.Add<SboStaticText>(Definitions.STATUS_STATIC_TEXT_ID);
			m_statusStaticText.Location = new System.Drawing.Point(445, 40);
			m_statusStaticText.Size = new System.Drawing.Size(75, 14);
			m_statusStaticText.LinkTo = Definitions.STATUS_EDIT_TEXT_ID;
			m_statusStaticText.Caption = "Status";
			m_statusStaticText.LocalizationKey = "Logex.AddOn.RouteDetailForm.LblStatus";

			m_stockStatusStaticText = Controls.Add<SboStaticText>(Definitions.STOCK_STATUS_STATIC_TEXT_ID);
			m_stockStatusStaticText.Location = new System.Drawing.Point(5, 300);
			m_stockStatusStaticText.Size = new System.Drawing.Size(200, 14);
			m_stockStatusStaticText.Caption = "N: None, P: Partially, A: All";
			m_stockStatusStaticText.LocalizationKey = "Logex.AddOn.RouteDetailForm.LblStockStatus";

			m_okButton = Controls.Add<SboButton>(Definitions.OK_BUTTON_ID);
			m_okButton.Location = new System.Drawing.Point(40, 330);
			m_okButton.Size = new System.Drawing.Size(65, 19);
			m_okButton.Click += m_okButton_Click;

			DefButton = Definitions.OK_BUTTON_ID;

			m_backButton = Controls.Add<SboButton>(Definitions.BACK_BUTTON_ID);
			m_backButton.Location = new System.Drawing.Point(5, 329);
			m_backButton.Size = new System.Drawing.Size(20, 20);
			m_backButton.ImagePath = "GO_BACK_ICON";
			m_backButton.Click += m_backButton_Click;

			m_generatePickListButton = Controls.Add<SboButton>(Definitions.GENERATE_PICK_LIST_BUTTON_ID);
			m_generatePickListButton.Location = new System.Drawing.Point(530, 330);
			m_generatePickListButton.Size = new System.Drawing.Size(80, 19);
			m_generatePickListButton.Caption = "Gen. Picklist";
			m_generatePickListButton.Click += m_generatePickListButton_Click;
			m_generatePickListButton.LocalizationKey = "Logex.AddOn.RouteDetailForm.BtnGeneratePickList";

			m_addCustomerChooseFromList = ChooseFromLists.Add(Definitions.ADD_CUSTOMER_CHOOSE_FROM_LIST_ID, SboBusinessObjectType.BusinessPartner, false);
			m_addCustomerChooseFromList.Conditions.Add("CardType", SboConditionOperation.Equal, "C");
			
			m_deleteCustomerButton = Controls.Add<SboButton>(Definitions.DELETE_CUSTOMER_BUTTON_ID);
			m_deleteCustomerButton.Location = new System.Drawing.Point(445, 330);
			m_deleteCustomerButton.Size = new System.Drawing.Size(80, 19);
			m_deleteCustomerButton.Caption = "Delete Client";
			m_deleteCustomerButton.Click += m_deleteCustomerButton_Click;
			m_deleteCustomerButton.LocalizationKey = "Logex.AddOn.RouteDetailForm.BtnDeleteCustomer";

			m_addCustomerButton = Controls.Add<SboButton>(Definitions.ADD_CUSTOMER_BUTTON_ID);
			m_addCustomerButton.Location = new System.Drawing.Point(360, 330);
			m_addCustomerButton.Size = new System.Drawing.Size(80, 19);
			m_addCustomerButton.Caption = "Add Client";
			m_addCustomerButton.SetChooseFromList(Definitions.ADD_CUSTOMER_CHOOSE_FROM_LIST_ID);
			m_addCustomerButton.ChooseFromList += m_addCustomerButton_ChooseFromList;
			m_addCustomerButton.LocalizationKey = "Logex.AddOn.RouteDetailForm.BtnAddCustomer";

			m_upButton = Controls.Add<SboButton>(Definitions.UP_BUTTON_ID);
			m_upButton.Location = new System.Drawing.Point(625, 80);
			m_upButton.Size = new System.Drawing.Size(18, 20);
			m_upButton.ImagePath = "BUTTONUP";
			m_upButton.Click += m_upButton_Click;

			m_downButton = Controls.Add<SboButton>(Definitions.DOWN_BUTTON_ID);
			m_downButton.Location = new System.Drawing.Point(625, 105);
			m_downButton.Size = new System.Drawing.Size(18, 20);
			m_downButton.ImagePath = "BUTTONDOWN";
			m_downButton.Click += m_downButton_Click;

			m_stopsDataTable = DataTables.Add(Definitions.STOPS_DATA_TABLE_ID);
			m_stopsDataTable.DataSource = Stops;

			m_stopsDataTableSequenceColumn = m_stopsDataTable.Columns.Add(Definitions.STOPS_DATA_TABLE_COLUMN_1_ID, SboDataTableColumnType.Integer);
			m_stopsDataTableSequenceColumn.Bind("Sequence");

			m_stopsDataTableCardCodeColumn = m_stopsDataTable.Columns.Add(Definitions.STOPS_DATA_TABLE_COLUMN_2_ID, SboDataTableColumnType.AlphaNumeric);
			m_stopsDataTableCardCodeColumn.Bind("CardCode");

			m_stopsDataTableCardNameColumn = m_stopsDataTable.Columns.Add(Definitions.STOPS_DATA_TABLE_COLUMN_3_ID, SboDataTableColumnType.AlphaNumeric);
			m_stopsDataTableCardNameColumn.Bind("CardName");

			m_stopsDataTableCardNameColumn = m_stopsDataTable.Columns.Add(Definitions.STOPS_DATA_TABLE_COLUMN_4_ID, SboDataTableColumnType.AlphaNumeric);
			m_stopsDataTableCardNameColumn.Bind("ShipToAddress");

			m_stopsDataTableFullStockStatusColumn = m_stopsDataTable.Columns.Add(Definitions.STOPS_DATA_TABLE_COLUMN_5_ID, SboDataTableColumnType.AlphaNumeric);
			m_stopsDataTableFullStockStatusColumn.Bind("FullStockStatus");

			m_stopsDataTableNotExpiredStockStatusColumn = m_stopsDataTable.Columns.Add(Definitions.STOPS_DATA_TABLE_COLUMN_6_ID, SboDataTableColumnType.AlphaNumeric);
			m_stopsDataTableNotExpiredStockStatusColumn.Bind("NotExpiredStockStatus");


			m_stopsMatrix = Controls.Add<SboMatrix>(Definitions.STOPS_MATRIX_ID);
			m_stopsMatrix.Location = new System.Drawing.Point(10, 70);
			m_stopsMatrix.Size = new System.Drawing.Size(615, 220);
			m_stopsMatrix.SelectionMode = SboMatrixSelectionMode.NotSupported;
			m_stopsMatrix.Click += m_stopsMatrix_Click;
			m_stopsMatrix.DoubleClick += m_stopsMatrix_DoubleClick;
			m_stopsMatrix.LocalizationKey = "Logex.AddOn.RouteDetailForm.MatrixStops";

			m_stopsMatrixSequenceColumn = m_stopsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.STOPS_MATRIX_COLUMN_1_ID);
			m_stopsMatrixSequenceColumn.Title = "#";
			m_stopsMatrixSequenceColumn.Width = 30;
			m_stopsMatrixSequenceColumn.Editable = false;
			m_stopsMatrixSequenceColumn.BindDataTable(Definitions.STOPS_DATA_TABLE_ID, Definitions.STOPS_DATA_TABLE_COLUMN_1_ID);

			m_stopsMatrixCardCodeColumn = m_stopsMatrix.Columns.Add<SboMatrixLinkedButtonColumn>(Definitions.STOPS_MATRIX_COLUMN_2_ID);
			m_stopsMatrixCardCodeColumn.Title = "Customer Code";
			m_stopsMatrixCardCodeColumn.Width = 80;
			m_stopsMatrixCardCodeColumn.Editable = false;
			m_stopsMatrixCardCodeColumn.LinkedBusinessObject = SboBusinessObjectType.BusinessPartner;
			m_stopsMatrixCardCodeColumn.BindDataTable(Definitions.STOPS_DATA_TABLE_ID, Definitions.STOPS_DATA_TABLE_COLUMN_2_ID);

			m_stopsMatrixCardNameColumn = m_stopsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.STOPS_MATRIX_COLUMN_3_ID);
			m_stopsMatrixCardNameColumn.Title = "Customer Name";
			m_stopsMatrixCardNameColumn.Width = 200;
			m_stopsMatrixCardNameColumn.Editable = false;
			m_stopsMatrixCardNameColumn.BindDataTable(Definitions.STOPS_DATA_TABLE_ID, Definitions.STOPS_DATA_TABLE_COLUMN_3_ID);

			m_stopsMatrixCardNameColumn = m_stopsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.STOPS_MATRIX_COLUMN_4_ID);
			m_stopsMatrixCardNameColumn.Title = "Address";
			m_stopsMatrixCardNameColumn.Width = 200;
			m_stopsMatrixCardNameColumn.Editable = false;
			m_stopsMatrixCardNameColumn.BindDataTable(Definitions.STOPS_DATA_TABLE_ID, Definitions.STOPS_DATA_TABLE_COLUMN_4_ID);

			m_stopsMatrixFullStockStatusColumn = m_stopsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.STOPS_MATRIX_COLUMN_5_ID);
			m_stopsMatrixFullStockStatusColumn.Title = "Full Stock";
			m_stopsMatrixFullStockStatusColumn.Width = 60;
			m_stopsMatrixFullStockStatusColumn.Editable = false;
			m_stopsMatrixFullStockStatusColumn.BindDataTable(Definitions.STOPS_DATA_TABLE_ID, Definitions.STOPS_DATA_TABLE_COLUMN_5_ID);

			m_stopsMatrixNotExpiredStockStatusColumn = m_stopsMatrix.Columns.Add<SboMatrixEditTextColumn>(Definitions.STOPS_MATRIX_COLUMN_6_ID);
			m_stopsMatrixNotExpiredStockStatusColumn.Title = "Not Expired Stock";
			m_stopsMatrixNotExpiredStockStatusColumn.Width = 60;
			m_stopsMatrixNotExpiredStockStatusColumn.Editable = false;
			m_stopsMatrixNotExpiredStockStatusColumn.BindDataTable(Definitions.STOPS_DATA_TABLE_ID, Definitions.STOPS_DATA_TABLE_COLUMN_6_ID);

			LoadFormData();

			FormMode = SboFormMode.View;

			DisableMenu("1282"); //Add new record button
			DisableMenu("1281"); //Find

			EnableMenu("1290"); //First
			EnableMenu("1291"); //Last
			EnableMenu("1288"); //Next
			EnableMenu("1289"); //Previous
		}

		private void m_statusComboBox_Select(object sender, SboComboBoxEventArgs e)
		{
			if (!e.BeforeAction && !m_loadingDockComboBoxLock)
			{
				FormMode = SboFormMode.Update;
			}
		}

		private void m_templateLinkedButton_LinkPressed(object sender, SboLinkPressedEventArgs e)
		{
			e.Cancel = true;
			if (!string.IsNullOrEmpty(m_templateEditText.Value))
			{
				TordeniaFormFactory.Me.CreateTordeniaRouteTemplateForm(this).LoadTemplate(m_templateEditText.Value);
			}
		}
		private void m_deleteCustomerButton_Click(object sender, SboButtonEventArgs e)
		{
            int rowToDelete = m_stopsMatrix.GetFirstSelectedMatrixRow() + 1;
            if (rowToDelete < 1)
            {
                return;
            }

			using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
			{
				using (var db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
				{
					var routeProvider = new TordeniaRouteProvider(db);
					using (var route = routeProvider.GetBO(m_routeKey))
					{
                        TordeniaRouteLine routeLine = null;
                        foreach (var line in route.Lines)
                        {
                            if (line.Sequence == rowToDelete)
                            {
                                routeLine = line;
                                break;
                            }
                        }

                        route.Lines.Remove(routeLine);
                        TordeniaRouteProvider.ResetSequenceNumbers(route);
                        routeProvider.UpdateBO(route);
                    }
				}
				transactionScope.Complete();
			}

			LoadFormData();
		}
		private void m_addCustomerButton_ChooseFromList(object sender, SboChooseFromListEventArgs e)
		{
			if (!e.BeforeAction)
			{
				using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
				{
					using (var db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
					{
						var routeExtended = false;
						try
						{
							m_progressBar = Parent.Host.CreateProgressBarLocalized("Logex.AddOn.RouteDetailForm.Messages.AddCustomer",
								"Adding customer to route.", 100, true);
							var dateTemplateRouteGenerator = new DateTemplateRouteGenerator(db);
							dateTemplateRouteGenerator.ProgressChanged += routeGenerator_ProgressChanged;
							if (dateTemplateRouteGenerator.ExtendRouteWithBusinessPartner(m_routeKey, e.SelectedCodeValue))
							{
								routeExtended = true;
							}
							LoadFormData();
						}
						finally
						{
							m_progressBar.Stop();
							m_progressBar.Dispose();
							m_progressBar = null;
							if (!routeExtended)
							{
								Parent.SetStatusBarMessageLocalized("Logex.AddOn.RouteDetailForm.Messages.NotExtended", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Warning);
							}
						}
					}
					transactionScope.Complete();
				}
			}
		}

		void routeGenerator_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (m_progressBar != null)
			{
				m_progressBar.Value = e.ProgressPercentage;
			}
		}

		private void m_loadingDockComboBox_Select(object sender, SboComboBoxEventArgs e)
		{
			if (!e.BeforeAction && !m_loadingDockComboBoxLock)
			{
				FormMode = SboFormMode.Update;
			}
		}

		private void m_stopsMatrix_DoubleClick(object sender, SboMatrixEventArgs e)
		{
			if (!e.BeforeAction && e.Row > 0)
			{
				var sequenceCell = m_stopsMatrix.GetCell(m_stopsMatrixSequenceColumn.UniqueID, e.Row) as SboMatrixEditTextCell;
				var row = Stops.Select(string.Format("{0} = {1}", "Sequence", sequenceCell.Value), string.Format("{0} ASC", "Sequence"))[0];

				var customerDetailsForm = new TordeniaRouteDetailCustomerDetailsForm(Parent, SboApplicationHelper.GetUniqueID(), this);
				customerDetailsForm.ProposalEntry = Convert.ToInt32(row["DocEntry"]);
				customerDetailsForm.IsClosed = m_isClosed;
				Parent.AddUserForm(customerDetailsForm);
			}
		}

		private void m_downButton_Click(object sender, SboButtonEventArgs e)
		{
            int rowIndex = m_stopsMatrix.GetFirstSelectedMatrixRow() + 1;

            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                {
                    var routeProvider = new TordeniaRouteProvider(db);
                    using (var route = routeProvider.GetBO(m_routeKey))
                    {
                        if (rowIndex < route.Lines.Count && rowIndex > 0)
                        {

                            int? index1 = null, index2 = null;
                            foreach (var line in route.Lines)
                            {
                                if (line.Sequence == rowIndex)
                                {
                                    index1 = route.Lines.IndexOf(line);
                                }
                                if (line.Sequence == rowIndex + 1)
                                {
                                    index2 = route.Lines.IndexOf(line);
                                }
                            }
                            if (index1.HasValue && index2.HasValue)
                            {
                                route.Lines[index1.Value].Sequence++;
                                route.Lines[index2.Value].Sequence--;
                            }
                            else
                            {
                                return;
                            }

                            routeProvider.UpdateBO(route);
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                transactionScope.Complete();
            }

            using (new Freezer(this))
            {
                LoadFormData();
                m_stopsMatrix.SelectRow(rowIndex + 1);
            }
			
		}
		private void m_upButton_Click(object sender, SboButtonEventArgs e)
		{
            int rowIndex = m_stopsMatrix.GetFirstSelectedMatrixRow() + 1;

			using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
			{
				using (var db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
				{
					var routeProvider = new TordeniaRouteProvider(db);
					using (var route = routeProvider.GetBO(m_routeKey))
					{
                        if (rowIndex > 0)
                        {

                            int? index1 = null, index2 = null;
                            foreach (var line in route.Lines)
                            {
                                if (line.Sequence == rowIndex)
                                {
                                    index1 = route.Lines.IndexOf(line);
                                }
                                if (line.Sequence == rowIndex - 1)
                                {
                                    index2 = route.Lines.IndexOf(line);
                                }
                            }
                            if (index1.HasValue && index2.HasValue)
                            {
                                route.Lines[index1.Value].Sequence--;
                                route.Lines[index2.Value].Sequence++;
                            }
                            else
                            {
                                return;
                            }

                            routeProvider.UpdateBO(route);
                        }
                        else
                        {
                            return;
                        }
                    }
				}
				transactionScope.Complete();
			}

			using (new Freezer(this))
			{
				LoadFormData();
				m_stopsMatrix.SelectRow(rowIndex - 1);
			}
		}

		private void m_okButton_Click(object sender, SboButtonEventArgs e)
		{
			if (FormMode == SboFormMode.Update)
			{
				try
				{
					bool hasPickList = false;
					using (var db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
					{
						var sqlQuery = SboCommands.GetWhsTransferPRDProposalsForRoute(m_routeKey, db.DbTool);
						using (var rs = SboRecordsetHelper.RunQuery(s_log, sqlQuery, db))
						{
							hasPickList = !rs.EoF;
						}
					}

					TordeniaRouteStatus newStatus = TordeniaRouteStatus.NotReleased;
					if (m_statusComboBox.Enabled)
					{
						newStatus = (TordeniaRouteStatus)new TordeniaRouteStatusConvertor().ConvertColumnToBOProperty(m_statusComboBox.Selected.Value);
						
						using (var db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(hasPickList || newStatus == TordeniaRouteStatus.Released ? TordeniaDbConnectionType.Direct : TordeniaDbConnectionType.Direct))
						{
							var tordeniaRouteProvider = new TordeniaRouteProvider(db);
							tordeniaRouteProvider.SetRouteStatus(m_routeKey, newStatus, db);
						}
					}

					using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
					{
						using (var db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(hasPickList ? TordeniaDbConnectionType.Direct : TordeniaDbConnectionType.Direct))
						{
							var routeProvider = new TordeniaRouteProvider(db);
							using (var route = routeProvider.GetBO(m_routeKey))
							{
								if (m_loadingDockComboBox.Enabled)
								{
									route.LoadingDock = Convert.ToString(m_loadingDockComboBox.Selected.Value);
								}
								route.Description = m_descriptionEditText.Value;
								route.IsPOD = m_cbPOD.Checked;
								routeProvider.UpdateBO(route);
							}
						}
						transactionScope.Complete();
					}

					LoadFormData();
					FormMode = SboFormMode.View;
				}
				catch (Exception exception)
				{
					s_log.Debug(exception.Message, exception);
					Parent.SetStatusBarMessage(exception.Message, SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
					e.Cancel = true;
				}
			}
			else
			{
				if (ParentForm != null)
				{
					ParentForm.Close();
				}
				Close();
			}
		}

		private void m_backButton_Click(object sender, SboButtonEventArgs e)
		{
			Close();
		}

		private void m_generatePickListButton_Click(object sender, SboButtonEventArgs e)
		{
			try
			{
				Collection<int> pickNumbers = null;
				using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
				{
					using (var db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
					{
						var provider = new TordeniaRouteProvider(db);
						using (var route = provider.GetBO(m_routeKey))
						{
							var picker = new RouteToPickListGenerator(db);
							pickNumbers = picker.GeneratePickList(m_routeKey);
						}
					}
					transactionScope.Complete();
				}

				if (pickNumbers != null && pickNumbers.Count > 0)
				{
					Parent.SetStatusBarMessageLocalized("Logex.AddOn.RouteDetailForm.Messages.PickListGenerated", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Success);
				}
				else
				{
					Parent.SetStatusBarMessageLocalized("Logex.AddOn.RouteDetailForm.Messages.NoPickListGenerated", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Warning);
				}
			}
			catch (Exception exception)
			{
				Parent.SetStatusBarMessage(exception.ToString(), SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
			}
		}

		private void m_stopsMatrix_Click(object sender, SboMatrixEventArgs e)
		{
			if (e.Row == 0)
			{
				e.Cancel = true;
				return;
			}
			if (e.BeforeAction)
			{
				m_stopsMatrix.SelectRow(e.Row);
			}
		}

		protected override void OnFormClose(SboForm sboForm, CancelEventArgs e)
		{
		}

		private void LoadFormData()
		{
			try
			{
				using (var db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
				{
					var provider = new TordeniaRouteProvider(db);
					using (var routeBO = provider.GetBO(m_routeKey))
					{
						m_isClosed = routeBO.DocStatus == TordeniaDocumentStatus.Closed;

						using (var routeLines = provider.GetAllRouteLinesWithDetails(m_routeKey))
						{
							Stops = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, routeLines).Tables[0];
						}

                        m_loadingDockComboBox.ValidValues.Clear();

						var warehouseInfo = new TordeniaOseProvider(db).GetTordeniaWarehouseInfo(routeBO.LoadingDock);

                        var generalQueries = new TordeniaCommandProviderInternal(db);
                        var sboWarehouses = Fensanix.Sbo.Logex.Gui.LogexGuiData.GI.VisibleSboWarehouses.Keys;

                        string dockQuery = SboCommands.GetQueryGetAllDestinationsForPickList(warehouseInfo.TordeniaWarehouseCode, sboWarehouses, db.DbTool);
                        using (var loadingDocks = generalQueries.RunQuery(dockQuery))
						{
							while (!loadingDocks.EoF)
							{
								m_loadingDockComboBox.ValidValues.Add(loadingDocks.GetTypedValue<string>("Code"), loadingDocks.GetTypedValue<string>("Name"));
								loadingDocks.MoveNext();
							}
						}

						m_loadingDockComboBox.Enabled = !m_isClosed;

						m_loadingDockComboBoxLock = true;
						try
						{
							bool enabled = m_loadingDockComboBox.Enabled;
							try { m_loadingDockComboBox.Active = false; } catch (Exception exception) {  s_log.DebugFormat("Exception: {0}", exception.ToString()); }
							m_loadingDockComboBox.Enabled = false;
							m_loadingDockComboBox.SetSelection(routeBO.LoadingDock);
							m_loadingDockComboBox.Enabled = enabled;

							m_templateEditText.Value = routeBO.TemplateCode;

							try { m_statusComboBox.Active = false; } catch (Exception exception) { s_log.DebugFormat("Exception: {0}", exception.ToString()); }
							m_statusComboBox.Enabled = false;
							LoadStatusCombo(routeBO.RouteStatus);
							var routeStatusConvertor = new TordeniaRouteStatusConvertor();
							m_statusComboBox.SetSelection((string)routeStatusConvertor.ConvertBOPropertyToColumn(routeBO.RouteStatus));
							m_statusComboBox.Enabled = !m_isClosed;
						}
						finally
						{
							m_loadingDockComboBoxLock = false;
						}
						m_routeDateEditText.Value = SboHelper.ConvertDateToString(routeBO.RouteDate, Parent.SboConnection);
						m_cbPOD.Checked = routeBO.IsPOD;
						m_numberEditText.Value = routeBO.DocEntry.Value.ToString();
						m_descriptionEditText.Value = routeBO.Description;
						m_descriptionEditText.Enabled = true;
						foreach (DataColumn column in Stops.Columns)
						{
							column.AllowDBNull = true;
						}

						m_dummyEditText.Visible = true; // WORKAROUND
						m_dummyEditText.Enabled = true; // workaround
						try { m_dummyEditText.Active = true; }catch (Exception exception) { s_log.DebugFormat("Exception: {0}", exception.ToString()); } // WORKAROUND

						m_deleteCustomerButton.Enabled = m_addCustomerButton.Enabled = m_generatePickListButton.Enabled = m_downButton.Enabled = m_upButton.Enabled = m_descriptionEditText.Enabled = !m_isClosed;

						RefreshFormData();
					}
				}
			}
			catch (Exception exception)
			{
				s_log.Debug(exception.Message, exception);
				Parent.SetStatusBarMessage(exception.Message, SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
			}
		}

		private void LoadStatusCombo(TordeniaRouteStatus currentStatus)
		{
			m_statusComboBox.ValidValues.Clear();
			switch (currentStatus)
			{
				case TordeniaRouteStatus.NotReleased:
					{
						m_statusComboBox.ValidValues.Add('N'.ToString(), LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaRouteStatus.{0}", 'N'));
						m_statusComboBox.ValidValues.Add('R'.ToString(), LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaRouteStatus.{0}", 'R'));
						m_statusComboBox.ValidValues.Add('C'.ToString(), LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaRouteStatus.{0}", 'C'));
					}
					break;
				case TordeniaRouteStatus.Released:
					{
						m_statusComboBox.ValidValues.Add('R'.ToString(), LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaRouteStatus.{0}", 'R'));
						m_statusComboBox.ValidValues.Add('C'.ToString(), LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaRouteStatus.{0}", 'C'));
					}
					break;
				case TordeniaRouteStatus.PODPending:
					{
						m_statusComboBox.ValidValues.Add('P'.ToString(), LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaRouteStatus.{0}", 'P'));
						m_statusComboBox.ValidValues.Add('C'.ToString(), LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaRouteStatus.{0}", 'C'));
					}
					break;
				case TordeniaRouteStatus.Closed:
					{
						m_statusComboBox.ValidValues.Add('C'.ToString(), LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaRouteStatus.{0}", 'C'));
					}
					break;
				default:
					{
						m_statusComboBox.ValidValues.Add('N'.ToString(), LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaRouteStatus.{0}", 'N'));
						m_statusComboBox.ValidValues.Add('R'.ToString(), LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaRouteStatus.{0}", 'R'));
						m_statusComboBox.ValidValues.Add('C'.ToString(), LocalizerHelper.GetMessageWithParameterizedKey(Parent.ScreenLocalizer, "TordeniaRouteStatus.{0}", 'C'));
					}
					break;
			}
		}

		private void RefreshFormData()
		{
			m_stopsDataTable.SetDataSourceAndLoad(Stops, string.Empty, string.Format("{0} ASC", "Sequence"));
			m_stopsMatrix.LoadFromDataSource();
		}

		/// <summary> First record </summary>
		/// <param name="beforeAction">True before action</param>
		protected override void OnFirstRecordPressed(bool beforeAction)
		{
			base.OnFirstRecordPressed(beforeAction);
			if (beforeAction)
			{
				using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
				{
					using (var db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
					{
						var provider = new TordeniaRouteProvider(db);

						using (var firstRoutesBO = provider.GetFirstBO())
						{
							if (firstRoutesBO != null)
							{
								m_routeKey = firstRoutesBO.DocEntry.Value;
							}
						}
					}

					LoadFormData();

					transactionScope.Complete();
				}

				RefreshFormData();
			}
		}

		/// <summary> Last record </summary>
		/// <param name="beforeAction">True before action</param>
		protected override void OnLastRecordPressed(bool beforeAction)
		{
			base.OnLastRecordPressed(beforeAction);
			if (beforeAction)
			{
				using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
				{
					using (var db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
					{
						var provider = new TordeniaRouteProvider(db);
						using (var lastRoutesBO = provider.GetLastBO())
						{
							if (lastRoutesBO != null)
							{
								m_routeKey = lastRoutesBO.DocEntry.Value;
							}
						}

						LoadFormData();
					}

					transactionScope.Complete();
				}

				RefreshFormData();
			}
		}

		/// <summary> Next record </summary>
		/// <param name="beforeAction">True before action</param>
		protected override void OnNextRecordPressed(bool beforeAction)
		{
			base.OnNextRecordPressed(beforeAction);
			if (beforeAction)
			{
				using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
				{
					using (var db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
					{
						var provider = new TordeniaRouteProvider(db);

						using (var currentRouteBO = provider.GetNextBO(m_routeKey.ToString()))
						{
							if (currentRouteBO != null)
							{
								m_routeKey = currentRouteBO.DocEntry.Value;
							}

						}

						LoadFormData();
					}

					transactionScope.Complete();
				}

				RefreshFormData();
			}
		}

		/// <summary> Previous record </summary>
		/// <param name="beforeAction">True before action</param>
		protected override void OnPreviousRecordPressed(bool beforeAction)
		{
			base.OnPreviousRecordPressed(beforeAction);
			if (beforeAction)
			{
				using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
				{
					using (var db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
					{
						var provider = new TordeniaRouteProvider(db);

						using (var currentRouteBO = provider.GetPreviousBO(m_routeKey.ToString()))
						{
							if (currentRouteBO != null)
							{
								m_routeKey = currentRouteBO.DocEntry.Value;
							}
						}

						LoadFormData();
					}

					transactionScope.Complete();
				}

				RefreshFormData();
			}
		}

		bool m_loadingDockComboBoxLock;
		SboProgressBar m_progressBar;

        SboCheckBox m_cbPOD;

		SboEditText m_dummyEditText;
	}
}
