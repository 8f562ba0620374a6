/*
 * Builds a form that lists pick lists in ready or picked status and turns the rows the user
 * selects into reserve invoices. Initialize creates the data table and a user data source. It then
 * describes a checkbox, a matrix and two buttons as one XML batch, which the parent add-on loads,
 * and fetches the resulting controls by UID. LoadFormData fills the matrix at start and again on
 * Refresh. The OK handler sends the selected DocEntry values and the checkbox state to the sales
 * invoice provider inside a transaction, then hands any returned invoice entries to a follow-up
 * form and closes this one.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.SboGui.SboXml;
using Fensanix.Foundation.WinGui;
using static Fensanix.Foundation.WinGui.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System;
using System.Reflection;
using System.Transactions;
using System.Collections.Generic;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Form for Create Reserve Invoices From PickLists.
    /// </summary>
    [SboFormAttribute(SboFormLoadType.GuiByCode, "TORDENIA_0030", "TORDENIA_0030")]
    public class TordeniaCreateReserveInvoicesFromPickLists : SboForm
    {
        #region properties

        /// <summary>
        /// Receives the pick list query results; the matrix columns bind to it through
        /// Defs.PICKLISTS_DT_ID and these exact column names.
        /// </summary>
        private SboDataTable m_pickListsDataTable;
        /// <summary>
        /// Its Checked value is passed to GenerateReserveInvoices as the flag for grouping pick
        /// lists of the same sales order.
        /// </summary>
        private SboCheckBox m_cbGroupBySalesOrder;
        /// <summary>
        /// The OK handler reads DocEntry from its column "0" for every selected row.
        /// </summary>
        private SboMatrix m_pickListsMatrix;

        #endregion

        #region init

        public TordeniaCreateReserveInvoicesFromPickLists(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        /// <summary>
        /// Initialize user form always in <see cref="SboAddOn.LoadForms()"/> method.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            
            AutoManaged = false;
            Title = "Create Reserve Invoices from PickLists";
            Location = new System.Drawing.Point(400, 100);
			this.LocalizationKey = "Logex.AddOn.CreateReserveInvoiceFromPickListsForm";

            //Get Client Size
            System.Drawing.Size clientSize = ClientSize;
            
            //create dataTable for PickLists
            m_pickListsDataTable = DataTables.Add(Defs.PICKLISTS_DT_ID);
            // DocEntry is stored as Float here, and btnOk_Click converts each selected cell value
            // back to an int with Convert.ToInt32.
            m_pickListsDataTable.Columns.Add("DocEntry", SboDataTableColumnType.Float).Bind("DocEntry");
            m_pickListsDataTable.Columns.Add("CardCode", SboDataTableColumnType.AlphaNumeric).Bind("CardCode");
            m_pickListsDataTable.Columns.Add("CardName", SboDataTableColumnType.AlphaNumeric).Bind("CardName");
            m_pickListsDataTable.Columns.Add("ShipToAddress", SboDataTableColumnType.AlphaNumeric).Bind("ShipToAddress");

            //Create UserDataSources - one for CheckBox
            UserDataSources.Add("TORDENIA_DS_1", SboUserDataSourceDataType.ShortText);

            #region Create XML for addon

            SboXmlApplication xmlParsApp = new SboXmlApplication();
            // The outer form action updates this existing form, identified by UniqueID, and wraps
            // an item action of type "add", so each item built below is added to this form.
            SboXmlFormItemAction itmXmlAction =
               new SboXmlFormItemAction(new SboXmlForm(new SboXmlFormAction(xmlParsApp))
               {
                   FormType = "TORDENIA_0030",
                   Uid = UniqueID,
                   Action = {Type = "update"},
               })
               {Type = "add"};

            //Group by SalesCheckBox
            SboXmlFormItem xmlFormItem = new SboXmlFormItem(itmXmlAction); //new instance is needed
            xmlFormItem.Type = (int)SboControlType.CheckBox;
            xmlFormItem.Uid = "TORDENIA_01";
            xmlFormItem.Left = 10;
            xmlFormItem.Top = 10;
            xmlFormItem.Width = 300;
            xmlFormItem.Height = 20;
            // Binds to the TORDENIA_DS_1 user data source, which is created above so that it
            // exists before the XML is loaded.
            xmlFormItem.Specific = new SboXmlFormItemSpecific() { Caption = "Group PickLists for the same Sales Order", DataBind = new SboXmlDataBind(false, "", "TORDENIA_DS_1") };
            xmlFormItem.LocalizationKey = "Logex.AddOn.CreateReserveInvoiceFromPickListsForm.CbGroupBySalesOrder";
			Parent.ScreenLocalizer.LocalizeObject(xmlFormItem);
			
			//Matrix with PickLists
			xmlFormItem = new SboXmlFormItem(itmXmlAction); //new instance is needed
            xmlFormItem.Type = (int)SboControlType.Matrix;
            xmlFormItem.Uid = "TORDENIA_02";
            xmlFormItem.Left = 10;
			xmlFormItem.Top = 40;
            // The size follows the client area. For example, a 600x400 client area gives a 585x315
            // matrix that runs from top 40 down to 355. The buttons sit at top 365 (400 - 35) and
            // end at 385.
            xmlFormItem.Width = clientSize.Width - 15;
			xmlFormItem.Height = clientSize.Height - 85;
			SboXmlFormMatrixSpecific xmlMatrixSpecific = new SboXmlFormMatrixSpecific();
			xmlFormItem.Specific = xmlMatrixSpecific;
			SboXmlMatrixColumnAction xmlMatrixColumnAction = new SboXmlMatrixColumnAction(xmlFormItem, "add"); 
			xmlMatrixSpecific.SelectionMode = 1;
            SboXmlMatrixColumn xmlColumn = new SboXmlMatrixColumn(xmlMatrixColumnAction);
            xmlColumn.Type = (int)SboControlType.EditText; 
            xmlColumn.Uid = "V_-1";
			xmlColumn.Editable = 0;
            xmlColumn = new SboXmlMatrixColumn(xmlMatrixColumnAction);
            xmlColumn.Type = (int)SboControlType.EditText; 
            // The OK handler looks up this column by UID "0", so the UID and its DocEntry binding
            // must stay together.
            xmlColumn.Uid = "0";
			xmlColumn.Title = "DocEntry";
			xmlColumn.DataBind = new SboXmlDataBind(true, Defs.PICKLISTS_DT_ID, "DocEntry");
			xmlColumn.Width = 50;
			xmlColumn.Editable = 0;
			xmlColumn = new SboXmlMatrixColumn(xmlMatrixColumnAction);
            xmlColumn.Type = (int)SboControlType.EditText; 
            xmlColumn.Uid = "1";
			xmlColumn.Title = "CardCode";
			xmlColumn.DataBind = new SboXmlDataBind(true, Defs.PICKLISTS_DT_ID, "CardCode");
			xmlColumn.Width = 80;
			xmlColumn.Editable = 0;
			xmlColumn = new SboXmlMatrixColumn(xmlMatrixColumnAction);
            xmlColumn.Type = (int)SboControlType.EditText; 
            xmlColumn.Uid = "2";
			xmlColumn.Title = "CardName";
			xmlColumn.DataBind = new SboXmlDataBind(true, Defs.PICKLISTS_DT_ID, "CardName");
			xmlColumn.Width = 200;
			xmlColumn.Editable = 0;
			xmlColumn = new SboXmlMatrixColumn(xmlMatrixColumnAction);
            xmlColumn.Type = (int)SboControlType.EditText; 
            xmlColumn.Uid = "3";
			xmlColumn.Title = "ShipToAddress";
			xmlColumn.DataBind = new SboXmlDataBind(true, Defs.PICKLISTS_DT_ID, "ShipToAddress");
			xmlColumn.Width = 400;
			xmlColumn.Editable = 0;
			xmlFormItem.LocalizationKey = "Logex.AddOn.CreateReserveInvoiceFromPickListsForm.PickListsMatrix";
			Parent.ScreenLocalizer.LocalizeObject(xmlFormItem);

			//Ok Button
			xmlFormItem = new SboXmlFormItem(itmXmlAction); //new instance is needed
            xmlFormItem.Type = (int)SboControlType.Button;
            // Only the button with UID "1" gets a Click handler further down; no handler is
            // attached to UID "2" in this form.
            xmlFormItem.Uid = "1";
            xmlFormItem.Left = 10;
			xmlFormItem.Top = clientSize.Height - 35;
            xmlFormItem.Width = 90;
            xmlFormItem.Height = 20;
            xmlFormItem.Specific = new SboXmlFormItemSpecific() { Caption = "OK" };
			xmlFormItem.LocalizationKey = "Logex.AddOn.CreateReserveInvoiceFromPickListsForm.ButtonOk";
			Parent.ScreenLocalizer.LocalizeObject(xmlFormItem);
			
			//Close Button
			xmlFormItem = new SboXmlFormItem(itmXmlAction); //new instance is needed
            xmlFormItem.Type = (int)SboControlType.Button;
            xmlFormItem.Uid = "2";
			xmlFormItem.Left = 110;
			xmlFormItem.Top = clientSize.Height - 35;
            xmlFormItem.Width = 90;
            xmlFormItem.Height = 20;
            xmlFormItem.Specific = new SboXmlFormItemSpecific() { Caption = "OK" };
			xmlFormItem.LocalizationKey = "Logex.AddOn.CreateReserveInvoiceFromPickListsForm.ButtonClose";
			Parent.ScreenLocalizer.LocalizeObject(xmlFormItem);

			#endregion

			//Load UI Elements from XML
			string xml = SboXmlApplication.WriteUTF16Xml(xmlParsApp);

            // All four items are created in this single batch, and the Controls.Get lookups below
            // depend on it having run.
            Parent.LoadBatchActions(xml);

            //Initialize Controls
            m_cbGroupBySalesOrder = Controls.Get<SboCheckBox>("TORDENIA_01");
            // These UIDs must match the ones written into the XML, or the lookups cannot find the
            // controls.
            m_pickListsMatrix = Controls.Get<SboMatrix>("TORDENIA_02");

            //Add Event Handlers
            Controls.Get<SboButton>("1").Click += btnOk_Click; //OK

			//Load Items from DB
			LoadFormData();

            // Lets the user trigger OnRefreshPressed, which reloads the pick list matrix.
            EnableMenu("1304");  // Refresh
        }
        #endregion

        #region menu and event handling methods        

        protected override void OnRefreshPressed(MenuEventArgs e)
        {
            base.OnRefreshPressed(e);
            // Reloads only in the after-action phase, so one refresh runs the query once instead
            // of in both phases.
            if (!e.BeforeAction)
                LoadFormData();
        }

        #endregion


        #region Ok button handling
        private void btnOk_Click(object sender, SboButtonEventArgs e)
		{
            //Get Selected Row Uids (pick lists)
            SboMatrixEditTextColumn columnUids =  m_pickListsMatrix.Columns.Get<SboMatrixEditTextColumn>("0");
            List<int> selectedPickListsEntries = new List<int>();
            // A negative result means no row is selected, and the handler returns before opening
            // any connection.
            int selectedMtxRow = m_pickListsMatrix.GetNextSelectedMatrixRow(0);
            if (selectedMtxRow < 0)
                return;
            // Each call passes the previous row and gets the next selected one. For example, with
            // rows 2 and 5 selected the calls yield 2, then 5, then a negative value, so two
            // entries are collected.
            while (selectedMtxRow >= 0)
            {
                selectedPickListsEntries.Add(Convert.ToInt32(columnUids.GetCell(selectedMtxRow).Value));
                selectedMtxRow = m_pickListsMatrix.GetNextSelectedMatrixRow(selectedMtxRow);
            }

			// Declared outside the using blocks so the result is still available after the
			// connection and scope are disposed.
			IList<Int32> reserveInvoicesEntries = null; 
			// Complete is reached only after GenerateReserveInvoices returns. If the provider
			// throws, the scope is disposed without completion, the transaction is rolled back,
			// and the exception leaves the handler.
			using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
			using (TordeniaDbConnection slDbConnection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
			{
                TordeniaSalesInvoiceProvider salesInvoiceProvider = new TordeniaSalesInvoiceProvider(slDbConnection);

                // The provider receives every selected pick list entry in one call, together with
                // the grouping checkbox state.
                reserveInvoicesEntries = salesInvoiceProvider.GenerateReserveInvoices(selectedPickListsEntries, this.m_cbGroupBySalesOrder.Checked);
						
				transaction.Complete();
			}

            // A null or empty result leaves this form open and shows nothing further.
            if (reserveInvoicesEntries != null && reserveInvoicesEntries.Count >= 1)
            {
                // This form is passed as the parent of the new form, which then displays the
                // generated invoice entries.
                TordeniaGeneratedReserveInvoicesForm generatedReserveInvoices = new TordeniaGeneratedReserveInvoicesForm(this.Parent, SboApplicationHelper.GetUniqueID(), this);
                generatedReserveInvoices.DocEntries = reserveInvoicesEntries;
                this.Parent.AddUserForm(generatedReserveInvoices);

                //take into consideration, that we need to close this form, because form instance exists in new form
                Close();
            }
		}
		#endregion

		#region LoadFormData

		/// <summary>
        /// Loads the pick lists matrix from the datasource tables.<para/>
		/// Method should set data tables first, then load matrix.
		/// </summary>
		private void LoadFormData()
		{
			// Any failure in building the query, running it or loading the matrix is logged at
			// debug level and shown in the status bar instead of propagating.
			try
			{
				//Loads PickLists to DataTable
				using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
				{
                    List<TordeniaPickListStatus> pickListStatuses = new List<TordeniaPickListStatus>();
                    // Only pick lists in these two statuses are requested.
                    pickListStatuses.Add(TordeniaPickListStatus.Ready);
                    pickListStatuses.Add(TordeniaPickListStatus.Picked);

                    List<string> supportedWarehouse = new List<string>();
                    // The query is limited to the single warehouse code in this list.
                    supportedWarehouse.Add(17.ToString());

                    // The connection's culture is passed so that the query is built with the
                    // formatting the database connection uses.
                    String pickListsSqlQuery = SboCommands.GetPickLists(
                        pickListStatuses, 
                        supportedWarehouse, 
                        dbConnection.DbCultureInfo);

					// The query runs while the connection is still open; the matrix is loaded from
					// the filled table after the connection is disposed.
					m_pickListsDataTable.ExecuteQuery(pickListsSqlQuery);
				}

                //Load filled DataTables to Matrix
                m_pickListsMatrix.LoadFromDataSource();
			}
			catch (Exception ex)
			{
				s_log.Debug(ex.Message, ex);
				Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
			}
		}
		#endregion
		/// <summary>
		/// The logger is named after the declaring type, which is resolved through reflection at
		/// class initialization.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Internal class with definitions 
		/// (SAP Id's or structures if form is not auto managed).
		/// </summary>
		private static class Defs
		{
			/// <summary>
			/// The same id names the data table and appears in each matrix column binding, so all
			/// of these uses must change together.
			/// </summary>
			public const string PICKLISTS_DT_ID = "DT_PL";
			public const string OK_BUTTON_ID = "1";
            public const string CLOSE_BUTTON_ID = "2";
            /// <summary>
            /// These constants hold the same UIDs that Initialize writes as literals, so any change
            /// to a UID has to be made in both places.
            /// </summary>
            public const string GROUP_BY_SALES_ORDER_CHECKBOX_ID = "TORDENIA_01";
            public const string PICKLISTS_GRID_ID = "TORDENIA_02";
            public const string PICKLISTS_GRID_DOCENTRY_COL_ID = "0";
            public const string PICKLISTS_GRID_CARDCODE_COL_ID = "1";
			public const string PICKLISTS_GRID_CARDNAME_COL_ID = "2";
			public const string PICKLISTS_GRID_SHIPTOADDRESS_COL_ID = "3";
		}


    }
}
