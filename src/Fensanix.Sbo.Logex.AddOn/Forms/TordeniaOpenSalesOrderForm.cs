/*
 * Lists the open sales documents of a chosen warehouse in a grid, lets the user select rows and
 * generates pick list proposals for them, then opens the proposal forms and a form listing
 * documents that got no or only partial proposals. Initialize wires the controls, fills the
 * warehouse and dock combo boxes and calls LoadFormData. LoadFormData selects the warehouse, runs
 * the query through InitializeGrid and styles the columns. The m_isLoading flag is shared by
 * Initialize, LoadFormData, the refresh handler and the warehouse handler, so that a reload
 * started while one is already running is skipped. The generate handler and the progress callback
 * share m_progressBar, which exists only while proposals are being generated.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Transactions;
using System.Windows.Forms;
using System.Drawing;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.Licensing;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Grid;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.Gui;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// The form layout is read from an XML file embedded as a resource under the given name, not
    /// built in code.
    /// </summary>
    [SboForm(SboFormLoadType.XmlFile, "TORDENIA_0018", "TORDENIA_0017", SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaOpenSalesOrderForm.srf")]
    public class TordeniaOpenSalesOrderForm : SboForm
    {
        #region Definitions
        /// <summary>
        /// Control and data table IDs must match the UIDs used in the embedded form file, or the
        /// Get calls in Initialize will not find the controls.
        /// </summary>
        private static class Definitions
        {
            public const string BTN_CANCEL_ID = "2";
            public const string BTN_OK_ID = "1";
            public const string GRID_ID = "GRID_SO";
            public const string DATA_TABLE_SALES_ORDERS_ID = "DT_OSO";
            public const string BTN_GENERATE_PICKLIST_ID = "BTN_GEN_PL";
            public const string CMB_WAREHOUSE_ID = "CMB_WH";
            public const string CMB_DOCK_ID = "CMB_DK";
            /// <summary>
            /// Pixel offsets from the right and bottom form edges, used by both Initialize and
            /// OnResize to place the buttons.
            /// </summary>
            public const int MARGIN_RIGHT = 30;
            public const int MARGIN_BUTTON = 65;
        }
        #endregion

        #region Construction

        /// <summary>
        /// Both constructors pass their arguments straight to the base form; setup happens later in
        /// Initialize.
        /// </summary>
        public TordeniaOpenSalesOrderForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        { }
        public TordeniaOpenSalesOrderForm(SboAddOn parent, SboForm parentForm)
            : base(parent, parentForm)
        { }
        #endregion

        #region Initialization

        /// <summary>
        /// Binds controls to fields, lays them out, attaches handlers and loads the first data set.
        /// Exceptions are not caught here, but the finally block still clears m_isLoading so that
        /// later events are not blocked.
        /// </summary>
        public override void Initialize()
        {
            try
            {
                // this enables us to put a lock on the formdata, which is refreshed after every key is pressed
                InternalSboFormObject.Settings.Enabled = true;
                // this is needed to intercept the formdatachanged event so we dont reload the form everytime we start typing in a combobox
                m_isLoading = true;

                // The base call must run before Controls.Get and DataTables.Get, because the
                // controls come from the loaded form.
                base.Initialize();

                // The form starts in Add mode; the combo boxes below are excluded from changing
                // it.
                FormMode = SboFormMode.Add;
                m_btnOk = Controls.Get<SboButton>(Definitions.BTN_OK_ID);
                // Buttons sit 65 pixels above the bottom edge; with a form 500 high they land at y
                // = 435. OnResize repeats these same formulas, so the two must be changed
                // together.
                m_btnOk.Location = new System.Drawing.Point(5, Size.Height - Definitions.MARGIN_BUTTON);
                m_btnOk.Click += new EventHandler<SboButtonEventArgs>(m_btnOk_Click);
             
                m_cmbWarehouse = Controls.Get<SboComboBox>(Definitions.CMB_WAREHOUSE_ID);
                // Picking a warehouse or dock is a filter choice, not a data edit, so it must not
                // switch the form mode.
                m_cmbWarehouse.AffectsFormMode = false;
                m_cmbWarehouse.Select += new EventHandler<SboComboBoxEventArgs>(m_cmbWarehouse_Select);

                m_cmbDock = Controls.Get<SboComboBox>(Definitions.CMB_DOCK_ID);
                m_cmbDock.AffectsFormMode = false;

                m_btnCancel = Controls.Get<SboButton>(Definitions.BTN_CANCEL_ID);
                m_btnCancel.Location = new System.Drawing.Point(m_btnCancel.Size.Width + 10, Size.Height - Definitions.MARGIN_BUTTON);
                m_btnCancel.Click += new EventHandler<SboButtonEventArgs>(m_btnCancel_Click);

                m_btnGeneratePickList = Controls.Get<SboButton>(Definitions.BTN_GENERATE_PICKLIST_ID);
                // The generate button is placed its dock-combo width plus 30 pixels in from the
                // right edge.
                m_btnGeneratePickList.Location = new Point(Width - m_cmbDock.Size.Width - Definitions.MARGIN_RIGHT, Size.Height - Definitions.MARGIN_BUTTON);
                m_btnGeneratePickList.Click += new EventHandler<SboButtonEventArgs>(m_btnGeneratePickList_Click);

                m_openSalesOrdersDataTable = DataTables.Get(Definitions.DATA_TABLE_SALES_ORDERS_ID);

                m_openSalesOrderGrid = Controls.Get<SboGrid>(Definitions.GRID_ID);
                // The grid fills the form minus 40 pixels of width and 130 of height, which leaves
                // room for the combo boxes and the button row.
                m_openSalesOrderGrid.Size = new Size(Size.Width - 40, Size.Height - 130);
                m_openSalesOrderGrid.SelectionMode = SboGridSelectionMode.Auto;
                m_openSalesOrderGrid.Click += new EventHandler<SboGridEventArgs>(m_openSalesOrderGrid_Click);
                m_openSalesOrderGrid.LinkPressed += new EventHandler<SboLinkPressedEventArgs>(m_openSalesOrderGrid_LinkPressed);
                m_openSalesOrderGrid.Visible = true;
                m_openSalesOrderGrid.Enabled = true;

                DisableMenu("1290");
                DisableMenu("1289");
                DisableMenu("1288");
                DisableMenu("1291");
                DisableMenu("1293");

                // One direct connection serves both combo boxes; LoadFormData queries through
                // Parent.SboConnection instead.
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                {
                    LoadComboBoxWarehouses(dbConn);
                    // Passing false clears the dock list unconditionally, so the form starts with
                    // only the docks found by the query.
                    LoadComboBoxDocks(dbConn, false);
                    LoadFormData();
                }

                // Refresh is enabled so that OnRefreshPressed can reload the grid on request.
                EnableMenu(SboMenuUID.REFRESH);
            }
            finally
            {
                m_isLoading = false;
            }
        }
        #endregion

        #region Eventhandling
        /// <summary>
        /// After the refresh menu action, reloads the grid inside a Freezer so the form is redrawn
        /// once at the end.
        /// </summary>
        protected override void OnRefreshPressed(MenuEventArgs e)
        {
            base.OnRefreshPressed(e);
            if (!e.BeforeAction)
            {
                using (new Freezer(this))
                {
                    InternalSboFormObject.Settings.Enabled = false;

                    // Skips the reload while another load is running, so that the data set is not
                    // loaded twice over itself.
                    if (!m_isLoading)
                    {
                        LoadFormData();
                    }
                }
            }
        }

        /// <summary>
        /// Reacts after a warehouse is picked: reloads the docks for it and then the grid. An empty
        /// or missing selection does nothing.
        /// </summary>
        private void m_cmbWarehouse_Select(object sender, SboComboBoxEventArgs e)
        {
            if (!e.BeforeAction)
            {
                if (m_cmbWarehouse.Selected != null && !string.IsNullOrEmpty(m_cmbWarehouse.Selected.Value))
                {
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                    {
                        // we should clear the errormessage if no errors find
                        Parent.SetStatusBarMessage("", SboStatusBarMessageTime.Short, SboStatusBarMessageType.None);
                        // With true, the dock list is only replaced when the new warehouse has
                        // docks; otherwise the old entries stay and an error is shown.
                        if (!LoadComboBoxDocks(dbConn, true))
                        {
                            e.Cancel = true;
                            Parent.SetStatusBarMessageLocalized("Sbo.AddOn.TordeniaOpenSalesOrderForm.NoLoadingDockFound", "No loading dock found.",
                                SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                        }
                    }

                    // The grid is reloaded even when no dock was found, so it still shows the
                    // orders of the newly chosen warehouse.
                    if (!m_isLoading)
                    {
                        LoadFormData();
                    }
                }
            }
        }

        /// <summary>
        /// Called by the proposal provider with a percentage between 0 and 100, the maximum set
        /// when the bar is created. After the bar is disposed and set to null, further calls do
        /// nothing.
        /// </summary>
        private void pickListProposalGenerator_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (m_progressBar != null)
            {
                m_progressBar.Value = e.ProgressPercentage;
            }
        }

        /// <summary>
        /// Method handles pick list generation. Total amount of time spend here should be kept as low as possible.
        /// Every call to database is blocking the SBO user interface. Remember to profile any changes in this
        /// method and if possible, all calls to GetOpenDbConnection() should be eliminated.
        /// </summary>
        private void m_btnGeneratePickList_Click(object sender, SboButtonEventArgs e)
        {
            // The finally block always resets the warehouse cache and disposes the progress bar,
            // whichever way the method exits.
            try
            {
                // true turns on the warehouse cache for the run; the finally block passes false to
                // turn it off again.
                TordeniaOseWarehouseProvider.ClearListOfWhsByOse(true); // cache only during pick list generation
                if (!string.IsNullOrEmpty(m_cmbWarehouse.Selected.Value))
                {
                    m_progressBar = Parent.Host.CreateProgressBarLocalized("Logex.AddOn.TordeniaOpenSalesOrderForm.Messages.GeneratingNewPickListProposal", 100);

                    string warehouse = m_cmbWarehouse.Selected.Value;
                    // Selected grid rows become document references; with no rows selected the
                    // method shows nothing and only the finally block runs.
                    Collection<DocumentRef> body = GetListOfSalesDocEntries();
                    Collection<DocumentRef> failedDocs = new Collection<DocumentRef>();
                    if (body != null && body.Count > 0)
                    {
                        Collection<int> docEntries = new Collection<int>();
                        string loadingDock = null;

                        // HOTFIX for ODBC-Drivers
                        // DB2 on JDBC seems to block any selects once we've set any autocommit to false
                        bool autoCommitIsTrue;
                        using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                        {
                            TordeniaPickListProposalProvider provider = new TordeniaPickListProposalProvider(dbConn);
                            // When orders are grouped, all documents go through one shared
                            // transaction (else branch). Otherwise each document gets its own
                            // transaction on the connection opened below.
                            autoCommitIsTrue = !provider.IsGroupOrders();
                        }

                        if (autoCommitIsTrue)
                        {
                            using (TordeniaDbConnection logexConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                            {
                                // Each document commits on its own, so one that throws after
                                // others have completed leaves those earlier proposals saved. The
                                // loop then stops at the break in the catch.
                                foreach (DocumentRef docRef in body) // generate picklist proposal for every document separately
                                {
                                    try
                                    {
                                        // The provider takes a collection, so the single document
                                        // is wrapped in a one-element collection.
                                        Collection<DocumentRef> localSalesDocRef = new Collection<DocumentRef> { docRef };
                                        using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                                        {
                                            logexConnection.EnlistTransaction(Transaction.Current);
                                            // The dock is read for each document; the blank " "
                                            // entry added by LoadComboBoxDocks counts as
                                            // whitespace and falls back to the first dock of the
                                            // warehouse.
                                            if (m_cmbDock.Selected != null)
                                            {
                                                loadingDock = m_cmbDock.Selected.Value;
                                            }
                                            // The dock comes from the combo box if it has a
                                            // non-blank value, and otherwise from the warehouse's
                                            // first loading dock.
                                            if (string.IsNullOrWhiteSpace(loadingDock))
                                                loadingDock = new TordeniaOseDockProvider(logexConnection).GetFirstLoadingDockOfWarehouse(warehouse);

                                            TordeniaPickListProposalProviderBase provider = new TordeniaPickListProposalProviderBase(logexConnection);

                                            Collection<DocumentRef> failedPickListProposal;

                                            // Proposal entries from every document build up in
                                            // docEntries, so a run over three orders can yield
                                            // three or more entries.
                                            foreach (int docEntry in provider.GeneratePickListProposalsForSalesOrders(localSalesDocRef, warehouse, loadingDock, pickListProposalGenerator_ProgressChanged, null, out failedPickListProposal))
                                            {
                                                docEntries.Add(docEntry);
                                            }

                                            if (failedPickListProposal != null)
                                            {
                                                foreach (DocumentRef failedRef in failedPickListProposal)
                                                {
                                                    // The check keeps a document from being listed twice
                                                    // in the failure message, even if several runs
                                                    // report it.
                                                    if (!failedDocs.Contains(failedRef))
                                                    {
                                                        failedDocs.Add(failedRef);
                                                    }
                                                }
                                            }

                                            // Complete is called only when the document got
                                            // through without an exception; a throw leaves the
                                            // scope uncompleted when it is disposed.
                                            ts.Complete();
                                        }
                                    }
                                    catch (Exception exc)
                                    {
                                        // The bar is closed here because the break skips straight
                                        // past the normal cleanup below.
                                        s_log.Error(exc.Message, exc);
                                        if (m_progressBar != null)
                                        {
                                            m_progressBar.Stop();
                                            m_progressBar.Dispose();
                                            m_progressBar = null;
                                        }
                                        Parent.SetStatusBarMessage(exc.Message, SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // autocommit == false
                            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                            {
                                // Here a single call handles all documents, and both docEntries
                                // and failedDocs are replaced by the provider's results.
                                using (TordeniaDbConnection logexConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                                {
                                    if (m_cmbDock.Selected != null)
                                    {
                                        loadingDock = m_cmbDock.Selected.Value;
                                    }
                                    if (string.IsNullOrWhiteSpace(loadingDock))
                                        loadingDock = new TordeniaOseDockProvider(logexConnection).GetFirstLoadingDockOfWarehouse(warehouse);

                                    TordeniaPickListProposalProviderBase provider = new TordeniaPickListProposalProviderBase(logexConnection);
                                    docEntries = provider.GeneratePickListProposalsForSalesOrders(body, warehouse, loadingDock, pickListProposalGenerator_ProgressChanged, null, out failedDocs);
                                }
                                ts.Complete();
                            }
                        }

                        if (m_progressBar != null)
                        {
                            m_progressBar.Stop();
                            m_progressBar.Dispose();
                            m_progressBar = null;
                        }

                        // failedDocs is checked for null because in the grouped branch it is the
                        // provider's out value.
                        if (failedDocs != null && failedDocs.Count > 0)
                        {
                            string messages = GetLocalizedMessage("Sbo.AddOn.TordeniaOpenSalesOrderForm.SalesDocumentsInError");
                            string delimter = "";
                            foreach (DocumentRef docRef in failedDocs)
                            {
                                // The first item gets no comma, so two failures read as "header X
                                // - 12, Y - 15", where X and Y are the localized object type
                                // names.
                                messages += delimter + " " + GetLocalizedMessage("SboObjectType." + docRef.DocType) + " - " + docRef.DocEntry;
                                delimter = ",";
                            }

                            s_log.Warn(messages);

                            Parent.ShowMessageBox(messages, MessageBoxButtons.OK);
                        }

                        // A single proposal opens in its own form; several open together in the
                        // list form. When there are none, no form is opened.
                        if (docEntries.Count == 1)
                        {
                            TordeniaFormFactory.Me.CreateTordeniaPickListProposalForm(this, null, docEntries[0]);
                        }
                        else if (docEntries.Count > 1)
                        {
                            TordeniaFormFactory.Me.CreateTordeniaGeneratedPickListProposalForm(this, false, null, docEntries, null);
                        }

                        using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                        {
                            TordeniaCommandProviderInternal companyProvider = new TordeniaCommandProviderInternal(dbConn);

                            // Both queries cover the same selected documents. Their results fill
                            // the header and line tables of one form, which is added only if
                            // either query returns rows.
                            string query = SboCommands.GetAllSalesDocumentsNoProposalsMade(body, Thread.CurrentThread.CurrentCulture);
                            bool hasSalesForms = false;

                            TordeniaSalesNoProposalsMadeForm tordeniaSalesNoProposalsMade = new TordeniaSalesNoProposalsMadeForm(Parent, SboApplicationHelper.GetUniqueID(), this);

                            using (ISboRecordset recordset = companyProvider.RunQuery(query))
                            {
                                if (recordset.RecordCount > 0)
                                {
                                    hasSalesForms = true;
                                    tordeniaSalesNoProposalsMade.SalesHeaders = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, recordset).Tables[0];
                                }
                            }

                            // This second query also takes the connection's DbTool; the first one
                            // is built without it.
                            query = SboCommands.GetAllSalesDocumentsPartiallyProposalsMade(body, Thread.CurrentThread.CurrentCulture,
                                                                                           dbConn.DbTool);
                            using (ISboRecordset recordset = companyProvider.RunQuery(query))
                            {
                                if (recordset.RecordCount > 0)
                                {
                                    hasSalesForms = true;
                                    tordeniaSalesNoProposalsMade.SalesLines = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, recordset).Tables[0];
                                }
                            }

                            if (hasSalesForms)
                            {
                                Parent.AddUserForm(tordeniaSalesNoProposalsMade);
                            }
                        }

                        // Reloading removes the documents that now have proposals from the grid,
                        // if the query leaves them out.
                        LoadFormData();
                        return;
                    }
                }
                else
                {
                    Parent.SetStatusBarMessageLocalized("Sbo.AddOn.TordeniaOpenSalesOrderForm.SelectWarehouse", "Please select a warehouse.", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                }
            }
            finally 
            {
                // This runs on every exit, including the early exit when no warehouse is selected
                // and the exit by exception.
                TordeniaOseWarehouseProvider.ClearListOfWhsByOse(false);
                if (m_progressBar != null)
                {
                    m_progressBar.Stop();
                    m_progressBar.Dispose();
                    m_progressBar = null;
                }
            }
        }

        /// <summary>
        /// Records which button was clicked, then runs the OK logic. An exception is logged, shown
        /// on the status bar and cancels the click.
        /// </summary>
        private void m_btnOk_Click(object sender, SboButtonEventArgs e)
        {
            m_lastButtonClicked = ((SboButton)sender).UniqueID;
            try
            {
                PressOkButton();
            }
            catch (Exception exc)
            {
                s_log.Error(exc.Message, exc);
                Parent.SetStatusBarMessage(exc.Message, SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Cancel closes the form directly, without going through PressOkButton.
        /// </summary>
        private void m_btnCancel_Click(object sender, SboButtonEventArgs e)
        {
            m_lastButtonClicked = ((SboButton)sender).UniqueID;
            Close();
        }

        protected override void OnAddPressed(bool beforeAction)
        {
            base.OnAddPressed(beforeAction);
        }

        /// <summary>
        /// While m_suppressNextFormClose is set, the next close is refused once and the flag is
        /// reset, so a later close goes through.
        /// </summary>
        protected override void OnFormClose(SboForm sender, CancelEventArgs e)
        {
            if (m_suppressNextFormClose)
            {
                e.Cancel = true;
                m_suppressNextFormClose = false;
            }
        }

        /// <summary>
        /// Uses the same formulas as Initialize. With a form 600 wide and 500 high the grid becomes
        /// 560 by 370.
        /// </summary>
        protected override void OnResize()
        {
            base.OnResize();

            m_btnOk.Location = new System.Drawing.Point(5, Size.Height - Definitions.MARGIN_BUTTON);
            m_btnCancel.Location = new System.Drawing.Point(m_btnCancel.Size.Width + 10, Size.Height - Definitions.MARGIN_BUTTON);
            m_btnGeneratePickList.Location = new Point(Width - m_cmbDock.Size.Width - Definitions.MARGIN_RIGHT, Size.Height - Definitions.MARGIN_BUTTON);
            m_openSalesOrderGrid.Size = new Size(Size.Width - 40, Size.Height - 130);
        }

        private void m_openSalesOrderGrid_Click(object sender, SboGridEventArgs e)
        {
            if (!e.BeforeAction)
            {
                // The generate button is enabled only while at least one row is selected, checked
                // after each click.
                m_btnGeneratePickList.Enabled = m_openSalesOrderGrid.GetSelectedRows().Length > 0;
            }
        }

        private void m_openSalesOrderGrid_LinkPressed(object sender, SboLinkPressedEventArgs e)
        {
            // Before the link opens, the DocEntry column's link target is set to the row's own
            // object type, so orders and invoices each open their own document.
            if (e.BeforeAction && e.ColumnID == "DocEntry")
            {
                // Display rows are mapped back to data table rows because sorting can change the
                // display order.
                int dataTableRowIdx = m_openSalesOrderGrid.GetDataTableRowIndex(e.Row); 
                m_openSalesOrderGrid.Columns.GetColumn<SboGridEditTextColumn>(e.ColumnID).LinkedObjectType = m_openSalesOrdersDataTable.Rows[dataTableRowIdx]["ObjType"].ToString();
            }
        }
        #endregion

        #region Helper functions

        /// <summary>
        /// Makes every column read-only and sortable, then adjusts the DocEntry, ObjType and
        /// DocDueDate columns by their UID.
        /// </summary>
        private void LayoutColumns(SboGrid grid)
        {
            int columnCount = grid.Columns.Count;
            for (int i = 0; i < columnCount; i++)
            {
                SboGridColumn col = grid.Columns[i];

                col.Editable = false;
                col.Sortable = true;

                switch (col.UniqueID)
                {
                    // The default link type is sales order; the link handler replaces it per row.
                    case ("DocEntry"):
                        ((SboGridEditTextColumn)col).LinkedObjectType = SboBusinessObjectTypeHelper.BusinessObjectTypeAsString(SboBusinessObjectType.Order);
                        break;
                    case ("ObjType"):
                        // After the column type becomes a combo box, the column is read again so
                        // the cast below is done on the column in its new type.
                        col.InternalSboColumnObject.Type = SAPbouiCOM.BoGridColumnType.gct_ComboBox;
                        col = grid.Columns[i];
                        ((SboGridComboBoxColumn)col).DisplayValidValueDescription = true;
                        ((SboGridComboBoxColumn)col).ValidValues.AddLocalizedDescription(((int)SboObjectType.SalesOrder).ToString(),
                            string.Format("SboObjectType.{0}", (int)SboObjectType.SalesOrder), Parent.ScreenLocalizer);
                        ((SboGridComboBoxColumn)col).ValidValues.AddLocalizedDescription(((int)SboObjectType.SalesInvoice).ToString(),
                            string.Format("SboObjectType.{0}", (int)SboObjectType.SalesInvoice), Parent.ScreenLocalizer);
                        break;
                    // The index is stored one higher because the grid's cell style calls count
                    // columns from one; LayoutTotalGrid subtracts one again for the data table.
                    case ("DocDueDate"):
                        // this is a column with dates in it
                        m_docDueDateColIndex = i + 1;
                        break;
                }
            }
        }

        /// <summary>
        /// Shows the due dates of today in bold.
        /// </summary>
        private void LayoutTotalGrid(SboGrid grid, SboDataTable dataTable)
        {
            // Walks every grid row and sets the due date cell bold when its text equals today's
            // date text, and plain otherwise.
            using (new Freezer(this))
            {
                int numRowsGrid = grid.RowCount;
                SAPbouiCOM.CommonSetting common = grid.InternalSboGridObject.CommonSetting;
                for (int row = 0; row < numRowsGrid; row++)
                {
                    // The data table is read with the stored index minus one, which is the
                    // zero-based column.
                    object objDate = dataTable.Rows[row][m_docDueDateColIndex - 1];
                    if (objDate != null)
                    {
                        // Rows are also one-based here, so data row 0 is styled as grid row 1. The
                        // match is by string, so a date of today at midnight prints the same as
                        // DateTime.Today and is shown bold.
                        common.SetCellFontStyle(row + 1, m_docDueDateColIndex,
                            objDate.ToString() == DateTime.Today.ToString() ? SAPbouiCOM.BoFontStyle.fs_Bold : SAPbouiCOM.BoFontStyle.fs_Plain);
                    }
                }
            }
        }

        /// <summary>
        /// Turns each selected display row into a reference holding its object type and DocEntry,
        /// in the order the grid returns the selections.
        /// </summary>
        private Collection<DocumentRef> GetListOfSalesDocEntries()
        {
            Collection<DocumentRef> salesDocs = new Collection<DocumentRef>();

            foreach (int dispRowIdx in m_openSalesOrderGrid.GetSelectedRows())
            {
                // The grid row is mapped to the data table row so the values come from the right
                // record after sorting.
                int dataTableRowIdx = m_openSalesOrderGrid.GetDataTableRowIndex(dispRowIdx);
                string objType = m_openSalesOrdersDataTable.GetValue("ObjType", dataTableRowIdx).ToString();
                int docEntry = Convert.ToInt32(m_openSalesOrdersDataTable.GetValue("DocEntry", dataTableRowIdx));
                salesDocs.Add(new DocumentRef(objType, docEntry));
            }

            return salesDocs;
        }

        /// <summary>
        /// Refills the warehouse list with code and name for each warehouse that is not cancelled.
        /// With no records the combo box is disabled, and nothing here enables it again.
        /// </summary>
        private void LoadComboBoxWarehouses(TordeniaDbConnection dbConn)
        {
            TordeniaOseWarehouseProvider provider = new TordeniaOseWarehouseProvider(dbConn);
            m_cmbWarehouse.ValidValues.Clear();
            using (TordeniaGetAllOseWarehousesView items = provider.GetAllOseWarehousesNotCancelled())
            {
                while (!items.EoF)
                {
                    m_cmbWarehouse.ValidValues.Add(items.Code, items.Name);

                    items.MoveNext();
                }
                if (items.RecordCount <= 0)
                {
                    m_cmbWarehouse.Enabled = false;
                }
            }
        }

		/// <returns>True if there are any found docks for current warehouse, false otherwise.</returns>
        private bool LoadComboBoxDocks(TordeniaDbConnection dbConn, bool onlyClearValuesWhenDocksAreFound)
        {
			bool anyItemsFound;
			string whs = null;
            // When no warehouse is selected, null is passed on to the query builder as the
            // warehouse.
            if (m_cmbWarehouse.Selected != null)
            {
                whs = m_cmbWarehouse.Selected.Value;
            }

            TordeniaCommandProviderInternal provider = new TordeniaCommandProviderInternal(dbConn);
            // The visible warehouse keys from LogexGuiData are passed to the query together with
            // the selected warehouse.
            string query = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetAllDestinationsForPickList(whs, LogexGuiData.GI.VisibleSboWarehouses.Keys,
                                                                             dbConn.DbTool);

            using (ISboRecordset recordset = provider.RunQuery(query))
            {
				anyItemsFound = !recordset.EoF;

				// Passing false always replaces the list; passing true keeps the old list when the
				// query finds nothing.
				if (!onlyClearValuesWhenDocksAreFound || anyItemsFound)
				{
					m_cmbDock.ValidValues.Clear();
					// The blank first entry lets the user leave the dock empty; generation then
					// uses the first dock of the warehouse.
					m_cmbDock.ValidValues.Add(" ", " ");
				}

                while (!recordset.EoF)
                {
                    m_cmbDock.ValidValues.Add(recordset.GetTypedValue<string>("Code"), recordset.GetTypedValue<string>("Name"));
                    recordset.MoveNext();
                }
            }

			return anyItemsFound;
        }

        /// <summary>
        /// Selects a warehouse if needed, runs the grid query and restyles and localizes the grid.
        /// Errors are logged and shown on the status bar instead of thrown, and m_isLoading is
        /// cleared when done.
        /// </summary>
        private void LoadFormData()
        {
            try
            {
                using (new Freezer(this))
                {
                    // m_isLoading is true only when called from Initialize, so the first warehouse
                    // entry is chosen only when the form first loads.
                    if (m_isLoading)
                    {
                       // set default sales warehouse
                       m_cmbWarehouse.SetSelection(0);
                    }
                    // The flag stays set for the whole reload so that form data events fired by
                    // filling the grid do not start another one.
                    m_isLoading = true;

                    m_warehouse = null;
                    if (m_cmbWarehouse.Selected != null && !string.IsNullOrEmpty(m_cmbWarehouse.Selected.Value))
                    {
                        m_warehouse = m_cmbWarehouse.Selected.Value;
                    }

                    InitializeGrid();

                    LayoutColumns(m_openSalesOrderGrid);

                    LayoutTotalGrid(m_openSalesOrderGrid, m_openSalesOrdersDataTable);

                    Parent.ScreenLocalizer.LocalizeSboForm(this);

                    // Settings are switched off before MatrixUID is changed and switched back on
                    // afterwards.
                    InternalSboFormObject.Settings.Enabled = false;
					InternalSboFormObject.Settings.MatrixUID = Definitions.GRID_ID; // To make datatable wired to the matrix
                    InternalSboFormObject.Settings.Enabled = true;
                }
            }
            catch (Exception exc)
            {
                s_log.Error(exc.Message, exc);
                Parent.SetStatusBarMessage(exc.Message, SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
            }
            finally
            {
                m_isLoading = false;
            }
        }

        private void PressOkButton()
        {
            switch (FormMode)
            {
                case SboFormMode.Find:
                    break;
                case SboFormMode.View:
                    break;
                case SboFormMode.Add:
                    break;
                case SboFormMode.Update:
                    break;
                case SboFormMode.Print:
                    break;
                case SboFormMode.OK:
                    break;
            }
        }

        /// <summary>
        /// Builds the open-orders query for m_warehouse and binds its result to the grid through
        /// the data table.
        /// </summary>
        private void InitializeGrid()
        {
            TordeniaSalesOrderProvider provider = new TordeniaSalesOrderProvider(Parent.SboConnection);
            string query = provider.GetOpenSalesOrdersQuery(m_warehouse);

            // The query can hold several batches split by GO lines; "A\r\nGO\r\nB" yields A and B,
            // and a query without GO yields a single part.
            string[] queries = query.Split(new[] { "\r\nGO\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            // Every part except the last runs first, so the data table is set up before the final
            // select fills it.
            for (int i = 0; i < queries.Length - 1; i++)
            {
                m_openSalesOrdersDataTable.ExecuteQuery(queries[i]); // alter the datatable first
            }

            query = queries[queries.Length - 1]; // the last statement which is the query we are actually looking for

            m_openSalesOrderGrid.LocalizationKey = provider.GetOpenSalesOrderScreenLocalizationKey();
            // The grid is bound to the data table before the last query runs, so its result shows
            // in the grid.
            m_openSalesOrderGrid.DataTable(m_openSalesOrdersDataTable);
            m_openSalesOrdersDataTable.ExecuteQuery(query);
        }
        #endregion

        #region Member variables
        private SboGrid m_openSalesOrderGrid;
        private SboButton m_btnCancel;
        private SboButton m_btnOk;
        private SboButton m_btnGeneratePickList;
        /// <summary>
        /// The data table behind the grid; the link handler and GetListOfSalesDocEntries read
        /// ObjType and DocEntry from it.
        /// </summary>
        private SboDataTable m_openSalesOrdersDataTable;

        private SboComboBox m_cmbWarehouse;
        private SboComboBox m_cmbDock;
        private string m_lastButtonClicked;
        private bool m_suppressNextFormClose;
        /// <summary>
        /// Non-null only during pick list generation; every cleanup path stops it, disposes it and
        /// sets it to null.
        /// </summary>
        private SboProgressBar m_progressBar;
        
        /// <summary>
        /// When we're in loading state form data changed should be ignored, no neeed to reload the screen everytime we 
        /// set a row on the matrix with help of a datatable. Only reload if comoboboxes are changed or the user 
        /// returns to the screen from a different screen!
        /// </summary>
        private bool m_isLoading;
        /// <summary>
        /// Warehouse code for the next grid query, or null when none is selected; set by
        /// LoadFormData.
        /// </summary>
        private string m_warehouse;
        /// <summary>
        /// One-based grid column of DocDueDate, set in LayoutColumns and read in LayoutTotalGrid.
        /// </summary>
        private int m_docDueDateColIndex;
        /// <summary>
        /// The logger is named after the declaring type, which is found by reflection when the
        /// class is first initialized.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion
    }
}
