/*
 * Lists interface monitor records in a read-only grid, filtered by type, status, free text and a
 * date range, and lets the user re-run, inspect or open the file of the selected record. LoadData
 * builds the filter combos and the lookup tables of the grid's combo columns, sets the date range,
 * then runs the first query. LoadInterfaceMonitor casts both combos' selected items, so the combos
 * must be filled before it runs. Each grid combo column maps a row's stored code to a translated
 * name through a DataTable whose code column matches its ValueMember. The button handlers read the
 * current row's cells by column index, and SelectionChanged enables the buttons according to that
 * row's status and direction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.CommonUI;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;
using Form = System.Windows.Forms.Form;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    /// <summary>
    /// Interface Monitor
    /// </summary>
    public partial class InterfaceMonitorControl : BaseUserControl
    {
        /// <summary>
        /// Interface type
        /// </summary>
        private const string INTERFACE_TYPE_ALL = "All";
        /// <summary>
        /// Interface status
        /// </summary>
        private const string INTERFACE_STATUS_ALL = "All";
        /// <summary>
        /// Days from date time
        /// </summary>
        private const int NUMBER_OF_DAYS_FROM_DATE = 1;
        /// <summary>
        /// Column name
        /// </summary>
        private const string TRANSLATED_NAME_COLUMN_NAME = "TRANSLATION_NAME";
        /// <summary>
        /// Column name
        /// </summary>
        private const string CODE_COLUMN_NAME = "CODE_COLUMN";
        /// <summary>
        /// Column name
        /// </summary>
        private const string CREATE_DATE_COLUMN_NAME = "CREATE_DATE_COLUMN";
        /// <summary>
        /// Column name
        /// </summary>
        private const string CREATE_TIME_COLUMN_NAME = "CREATE_TIME_COLUMN";

        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Constructor
        /// </summary>
        public InterfaceMonitorControl()
        {
            // The designer creates the columns, so their binding members can only be set after
            // InitializeComponent. The type column uses "Code" as its value member because its
            // lookup table comes straight from a query result with that column, while the status
            // and direction tables are built in code with CODE_COLUMN_NAME.
            InitializeComponent();
            this.interfaceTypeCodeDataGridViewComboBoxColumn.ValueMember = "Code";
            this.interfaceTypeCodeDataGridViewComboBoxColumn.DisplayMember = TRANSLATED_NAME_COLUMN_NAME;
            this.interfaceStatusDataGridViewComboBoxColumn.ValueMember = CODE_COLUMN_NAME;
            this.interfaceStatusDataGridViewComboBoxColumn.DisplayMember = TRANSLATED_NAME_COLUMN_NAME;
            this.directionDataGridViewComboBoxColumn.ValueMember = CODE_COLUMN_NAME;
            this.directionDataGridViewComboBoxColumn.DisplayMember = TRANSLATED_NAME_COLUMN_NAME;
            // The designer leaves the date and time columns unbound; they bind here to the string
            // columns that LoadInterfaceMonitor appends after loading the query result.
            this.createDateDataGridViewTextBoxColumn.DataPropertyName = CREATE_DATE_COLUMN_NAME;
            this.createTimeDataGridViewTextBoxColumn.DataPropertyName = CREATE_TIME_COLUMN_NAME;
        }

        /// <summary>
        /// Screen localizer
        /// </summary>
        public override Localizer ScreenLocalizer
        {
            get
            {
                return base.ScreenLocalizer;
            }

            set
            {
                base.ScreenLocalizer = value;

                // The base setter runs first, and the hosting form's localization key is set only
                // when the parent is the foundation Form type; any other parent is left untouched.
                if (Parent is Foundation.WinGui.Sbo.Form form)
                {
                    form.LocalizationKey = "Logex.AddOn.InterfaceMonitorControl";
                }
            }
        }

        /// <summary>
        /// Load Data
        /// </summary>
        /// <param name="connection">connection</param>
        public override void LoadData(TordeniaDbConnection connection)
        {
            // One default connection is opened here, shared by the type combo load and the first
            // grid load, and disposed when the using block ends.
            using (TordeniaDbConnection appDbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {
                //Show only active record types
                LoadInterfaceTypeCombo(appDbConnection);
                // The status and direction lookups are built from localized texts and attributes
                // only, so they need no connection.
                LoadStatusCombo();
                LoadDirectionCombo();

                // The default range is one day back from now, for example from day D-1 at 14:30 to
                // day D at 14:30; only the date parts reach the query, so the times do not matter.
                this.m_dtpTo.Value = DateTime.Now;
                this.m_dtpFrom.Value = DateTime.Now.AddDays(-NUMBER_OF_DAYS_FROM_DATE);

                // This must come after the combo loads, because LoadInterfaceMonitor reads their
                // selected items.
                this.LoadInterfaceMonitor(appDbConnection);
            }
        }

        /// <summary>
        /// Load interface monitor
        /// </summary>
        /// <param name="connection">connection</param>
        private void LoadInterfaceMonitor(TordeniaDbConnection connection)
        {
            // The "All" sentinel code is turned into null before it reaches the query builder; any
            // other selection passes its code as is. Both combos need a selected item here, which
            // the two combo loaders ensure by selecting an index.
            string type = ((ComboBoxItemCodeName)this.m_cmbType.SelectedItem).Code == INTERFACE_TYPE_ALL ? null : ((ComboBoxItemCodeName)this.m_cmbType.SelectedItem).Code;
            string status = ((ComboBoxItemCodeName)this.m_cmbStatus.SelectedItem).Code == INTERFACE_STATUS_ALL ? null : ((ComboBoxItemCodeName)this.m_cmbStatus.SelectedItem).Code;
            // The date pickers are cut to their dates, and the text filter is passed exactly as
            // typed, including an empty string.
            string query = SboCommands.GetQueryGetAllInterfaceMonitorHeader(type, status,
                                                                            this.m_txtTextFilter.Text, this.m_dtpFrom.Value.Date, this.m_dtpTo.Value.Date,connection);

            // The table takes its schema from the reader, so the grid's DataPropertyName values
            // must match the column names the query returns.
            DataTable dtInterface = new DataTable();
            using (System.Data.Common.DbDataReader reader = connection.CreateCommand(query).ExecuteReader())
            {
                dtInterface.Load(reader);
            }

            // Two string columns are added and filled row by row from CreateDateTime, using the
            // current culture's short date and long time formats. Each row must hold a DateTime
            // there; a DBNull value would fail the cast.
            dtInterface.Columns.Add(CREATE_DATE_COLUMN_NAME);
            dtInterface.Columns.Add(CREATE_TIME_COLUMN_NAME);
            foreach (DataRow currentRow in dtInterface.Rows)
            {
                DateTime dtmDateTime = ((DateTime)currentRow["CreateDateTime"]);
                currentRow[CREATE_DATE_COLUMN_NAME] = (dtmDateTime).ToShortDateString();
                currentRow[CREATE_TIME_COLUMN_NAME] = dtmDateTime.ToLongTimeString();
            }
            // Replacing the binding source's data source rebinds the grid to the new table and
            // drops the previous rows.
            this.m_bsInterfaceMonitor.DataSource = dtInterface;
        }

        /// <summary>
        /// Load interface type combo box
        /// </summary>
        /// <param name="connection">Connection</param>
        private void LoadInterfaceTypeCombo(TordeniaDbConnection connection)
        {
            // The command provider is used only to run the type query below.
            TordeniaCommandProviderInternal cmdProdInt = new TordeniaCommandProviderInternal(connection);
            this.m_cmbType.Items.Clear();

            // The "All" entry is added first, so index 0 is always "All" once the loop has run.
            this.m_cmbType.Items.Add(new ComboBoxItemCodeName(INTERFACE_TYPE_ALL,
                                                              LocalizerHelper.GetMessage(this.ScreenLocalizer, "Logex.AddOn.InterfaceType.All")));

            DataTable dtTypes;
            //Show only active record types, get corresponding names.
            string query = SboCommands.GetQueryGetAllInterfaceTypes(connection.DbCultureInfo);
            using (Foundation.Data.Sbo.BusinessObjects.ISboRecordset recordset = cmdProdInt.RunQuery(query))
            {
                // Table 0 of the converted recordset becomes the type column's lookup, and a
                // translation column is added to it; the loop below then walks the same recordset
                // with EoF and MoveNext.
                dtTypes = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, recordset).Tables[0];
                dtTypes.Columns.Add(TRANSLATED_NAME_COLUMN_NAME);
                while (!recordset.EoF)
                {
                    // The localization key is built from the row's code, so a code "20" looks up
                    // "Logex.AddOn.InterfaceType.20".
                    string message = LocalizerHelper.GetMessage(this.ScreenLocalizer, $"Logex.AddOn.InterfaceType.{recordset.GetTypedValue<string>("Code")}");
                    string code = recordset.GetTypedValue<string>("Code");

                    //Show only active record types
                    if (recordset.GetTypedValue<string>("Canceled") == "N")
                    {
                        // Only types whose Canceled value is exactly "N" are offered as filters;
                        // every type, canceled or not, still gets a translated name in the lookup
                        // table below, so older grid rows keep a display text.
                        this.m_cmbType.Items.Add(new ComboBoxItemCodeName(code, message));
                    }

                    DataRow[] drows;
                    // Only the first row matching the code gets the translation; a code with no
                    // matching row leaves the table unchanged.
                    drows = dtTypes.Select($"Code = '{code}'");
                    if (drows.Length > 0)
                    {
                        drows[0][TRANSLATED_NAME_COLUMN_NAME] = message;
                    }

                    recordset.MoveNext();
                }
            }

            // Because "All" is always added, this always selects it, which LoadInterfaceMonitor
            // then turns into a null type filter.
            if (this.m_cmbType.Items.Count > 0)
            {
                this.m_cmbType.SelectedIndex = 0;
            }

            // The lookup is assigned after the loop has filled every translation, so the grid
            // column shows the translated names.
            this.interfaceTypeCodeDataGridViewComboBoxColumn.DataSource = dtTypes;
        }

        /// <summary>
        /// Load status combo
        /// </summary>
        private void LoadStatusCombo()
        {
            // Clearing first keeps a repeated load from adding the entries twice.
            this.m_cmbStatus.Items.Clear();
            DataTable dtStatus;
            dtStatus = new DataTable();
            dtStatus.Columns.Add(CODE_COLUMN_NAME);
            dtStatus.Columns.Add(TRANSLATED_NAME_COLUMN_NAME);
            // Combo order is All, E, N, P; the lookup table below leaves out "All" because grid
            // rows carry only real status codes.
            this.m_cmbStatus.Items.Add(new ComboBoxItemCodeName(INTERFACE_STATUS_ALL,
                                                              LocalizerHelper.GetMessage(this.ScreenLocalizer, "Logex.AddOn.InterfaceMonitorStatus.All")));
            this.m_cmbStatus.Items.Add(new ComboBoxItemCodeName("E",
                                                              LocalizerHelper.GetMessage(this.ScreenLocalizer, "Logex.AddOn.InterfaceMonitorStatus.E")));
            this.m_cmbStatus.Items.Add(new ComboBoxItemCodeName("N",
                                                              LocalizerHelper.GetMessage(this.ScreenLocalizer, "Logex.AddOn.InterfaceMonitorStatus.N")));
            this.m_cmbStatus.Items.Add(new ComboBoxItemCodeName("P",
                                                              LocalizerHelper.GetMessage(this.ScreenLocalizer, "Logex.AddOn.InterfaceMonitorStatus.P")));

            // The lookup rows reuse the same localization keys as the combo entries, so the grid
            // and the filter show the same text for each code.
            dtStatus.Rows.Add(new object[] { "E", LocalizerHelper.GetMessage(this.ScreenLocalizer, "Logex.AddOn.InterfaceMonitorStatus.E") });
            dtStatus.Rows.Add(new object[] { "N", LocalizerHelper.GetMessage(this.ScreenLocalizer, "Logex.AddOn.InterfaceMonitorStatus.N") });
            dtStatus.Rows.Add(new object[] { "P", LocalizerHelper.GetMessage(this.ScreenLocalizer, "Logex.AddOn.InterfaceMonitorStatus.P") });

            this.interfaceStatusDataGridViewComboBoxColumn.DataSource = dtStatus;
            // Index 1 is "E", so the first load shows only records with status "E" rather than all
            // of them.
            this.m_cmbStatus.SelectedIndex = 1;
        }

        /// <summary>
        /// Load direction combo
        /// </summary>
        private void LoadDirectionCombo()
        {
            // The direction lookup is built from the SboColumnValueAttribute attributes declared
            // on the direction convertor type, inherited ones included.
            DataTable dtDirection = new DataTable();
            dtDirection.Columns.Add(CODE_COLUMN_NAME);
            dtDirection.Columns.Add(TRANSLATED_NAME_COLUMN_NAME);
            IEnumerable<SboColumnValueAttribute> enumerable = typeof(TordeniaInterfaceMonitorDirectionConvertor).GetCustomAttributes(typeof(SboColumnValueAttribute), true) as IEnumerable<SboColumnValueAttribute>;
            foreach (SboColumnValueAttribute sourceColumnValue in enumerable)
            {
                // Each attribute adds one row: its ColumnValue as the code and the text under
                // "Logex.AddOn.InterfaceMonitorDirection." plus that value, so a value "I" uses
                // the key ending in ".I".
                dtDirection.Rows.Add(new object[] { sourceColumnValue.ColumnValue, LocalizerHelper.GetMessage(this.ScreenLocalizer, "Logex.AddOn.InterfaceMonitorDirection." + sourceColumnValue.ColumnValue) });
            }
            this.directionDataGridViewComboBoxColumn.DataSource = dtDirection;
        }

        /// <summary>
        /// Refresh button was clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void m_btnRefresh_Click(object sender, EventArgs e)
        {
            // Each refresh opens its own default connection and disposes it once the grid has been
            // reloaded with the current filter values.
            using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {
                this.LoadInterfaceMonitor(connection);
            }
        }

        /// <summary>
        /// Close button was clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void m_btnClose_Click(object sender, EventArgs e)
        {
            // This closes the form hosting the control, not just the control.
            this.ParentForm.Close();
        }

        /// <summary>
        /// Reprocess button was clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void m_btnReprocess_Click(object sender, EventArgs e)
        {
            // Without a current row the click does nothing, and no message is shown.
            if (this.m_grdInterface.CurrentRow != null)
            {
                try
                {
                    bool hasReprocessOccured = false;
                    // Only rows with status "E" are reprocessed; any other row falls through to
                    // the "no reprocessing" message. A combo cell's Value is the stored code, not
                    // the translated name.
                    if (Convert.ToString(this.m_grdInterface.CurrentRow.Cells[this.interfaceStatusDataGridViewComboBoxColumn.Index].Value) == "E")
                    {
                        string interfaceType = Convert.ToString(this.m_grdInterface.CurrentRow.Cells[this.interfaceTypeCodeDataGridViewComboBoxColumn.Index].Value);
                        int? linkedDocEntry = null;
                        // An empty or non-numeric LinkedDocEntry cell leaves linkedDocEntry null.
                        // Branches that read linkedDocEntry.Value then throw
                        // InvalidOperationException, which the catch below turns into an error
                        // popup.
                        if (int.TryParse(Convert.ToString(this.m_grdInterface.CurrentRow.Cells[this.ColumnLinkedDocEntry.Index].Value), out int linkedDocEntryTryParse))
                        {
                            linkedDocEntry = linkedDocEntryTryParse;
                        }
                        // DocEntry comes from the hidden column and is converted with
                        // Convert.ToInt32; a value that cannot be converted throws into the catch
                        // below.
                        int docEntry = Convert.ToInt32(this.m_grdInterface.CurrentRow.Cells[this.ColumnDocEntry.Index].Value);
                        string direction = Convert.ToString(this.m_grdInterface.CurrentRow.Cells[this.directionDataGridViewComboBoxColumn.Index].Value);
                        var errorCode = Convert.ToString(this.m_grdInterface.CurrentRow.Cells[this.ColumnKey.Index].Value);
                        // The type code selects the provider and the direction selects the call.
                        // Any type and direction pair without a branch leaves the flag false. Some
                        // branches open the default connection and others GetOpenSboConnection, so
                        // the connection kind depends on the branch.
                        switch (interfaceType)
                        {
                            case "15":
                                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                                {
                                    if (direction == "E")
                                    {
                                        TordeniaSalesDeliveryNoteProvider.Export(linkedDocEntry.Value, docEntry, connection);
                                        hasReprocessOccured = true;
                                    }
                                }
                                break;
                            case "15_2":
                                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                                {
                                    if (direction == "E")
                                    {
                                        var o = new TordeniaSalesDeliveryNoteProvider();
                                        o.Export2(linkedDocEntry.Value, docEntry, connection);
                                        hasReprocessOccured = true;
                                    }
                                }
                                break;
                            case "20":
                                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                                {
                                    if (direction == "E")
                                    {
                                        var o = new TordeniaPurchaseDeliveryNoteProvider();
                                        TordeniaPurchaseDeliveryNoteProvider.Export(linkedDocEntry.Value, docEntry, connection);
                                        hasReprocessOccured = true;
                                    }
                                }
                                break;
                            case "TORDENIA_INVT":
                                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                                {
                                    if (direction == "E")
                                    {
                                        TordeniaInventoryProvider clsInventoryProvider = new TordeniaInventoryProvider(connection);
                                        clsInventoryProvider.ExportStock(docEntry);
                                        hasReprocessOccured = true;
                                    }
                                }
                                break;
                            // This branch checks the direction before opening a connection, and
                            // each direction uses a different connection kind and provider.
                            case "TORDENIA_MVHE":
                                if (direction == "E")
                                {
                                    using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                                    {
                                        TordeniaInventoryProvider clsInventoryProvider = new TordeniaInventoryProvider(connection);
                                        clsInventoryProvider.ExportStockMove(linkedDocEntry.Value, docEntry);
                                        hasReprocessOccured = true;
                                    }
                                }
                                else if (direction == "I")
                                {
                                    // With direction "I" the move is imported by DocEntry over the
                                    // connection from GetOpenSboConnection.
                                    using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                                    {
                                        TordeniaMoveProvider clsMoveProvider = new TordeniaMoveProvider(connection);
                                        clsMoveProvider.ImportMove(docEntry);
                                        hasReprocessOccured = true;

                                    }
                                }
                                break;
                            case "17":
                                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                                {
                                    if (direction == "I")
                                    {
                                        TordeniaSalesOrderProvider provider = new TordeniaSalesOrderProvider(connection);
                                        provider.ImportSalesOrder(docEntry);
                                        hasReprocessOccured = true;
                                    }
                                }
                                break;
                            case "24":
                                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                                {
                                    if (direction == "I")
                                    {
                                        TordeniaIncomingPaymentProvider provider = new TordeniaIncomingPaymentProvider(connection);
                                        provider.ImportIncomingPayment(docEntry);
                                        hasReprocessOccured = true;
                                    }
                                }
                                break;
                            case "202.60":
                                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                                {
                                    if (direction == "I")
                                    {
                                        TordeniaProductionIssueProvider provider = new TordeniaProductionIssueProvider(connection);
                                        provider.ImportProductionIssue(docEntry);
                                        hasReprocessOccured = true;
                                    }
                                }
                                break;
                            case "202.59":
                                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                                {
                                    if (direction == "I")
                                    {
                                        TordeniaProductionReceiptProvider provider = new TordeniaProductionReceiptProvider(connection);
                                        provider.ImportProductionReceipt(docEntry);
                                        hasReprocessOccured = true;
                                    }
                                }
                                break;
                            // Two exports run in order over the same connection with the same ids;
                            // if the first throws, the second is skipped and the exception goes to
                            // the catch below.
                            case "67":
                                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                                {
                                    if (direction == "E")
                                    {
                                        var prov = new TordeniaPurchaseDeliveryNoteProvider();
                                        TordeniaPurchaseDeliveryNoteProvider.Export(linkedDocEntry.Value, docEntry, connection);
                                        var stockTransferProvider = new TordeniaStockTransferProvider();
                                        stockTransferProvider.Export(linkedDocEntry.Value, docEntry, connection);
                                        hasReprocessOccured = true;
                                    }
                                }
                                break;
                            case "WA":
                                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                                {
                                    if (direction == "I")
                                    {
                                        TordeniaOseWarehouseAutomationProvider provider = new TordeniaOseWarehouseAutomationProvider(connection);
                                        provider.ImportWarehouseAutomationTextMessage(docEntry);
                                        hasReprocessOccured = true;
                                    }
                                }
                                break;
                            case "WA.PLHE":
                                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                                {
                                    if (direction == "E")
                                    {
                                        TordeniaOseWarehouseAutomationProvider provider = new TordeniaOseWarehouseAutomationProvider(connection);
                                        // The pick list export gets a null first argument, the
                                        // record's DocEntry and true, unlike the other export
                                        // branches, which pass the linked entry.
                                        provider.ExportPickList(null, docEntry, true);
                                        hasReprocessOccured = true;
                                    }
                                }
                                break;
                            case "TORDENIA_ASND":

                                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                                {
                                    if (direction == "I")
                                    {
                                        TordeniaAdvanceShippingNoticeProvider provider = new TordeniaAdvanceShippingNoticeProvider(connection);
                                        provider.ImportTordeniaAdvanceShippingNotice(docEntry);
                                        hasReprocessOccured = true;
                                    }
                                }
                                break;
                            case "TT_DECS":
                                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                                {
                                    if (direction == "E")
                                    {
                                        TordeniaTrackAndTraceProvider provider = new TordeniaTrackAndTraceProvider();
                                        provider.DecommissionSerialNumbers(linkedDocEntry.Value, docEntry, connection);
                                        hasReprocessOccured = true;
                                    }
                                }
                                break;
                        }
                    }
                    // The flag records only that a provider call returned without throwing; the
                    // providers' results are not checked.
                    if (!hasReprocessOccured)
                    {
                        MessageBox.Show(LocalizerHelper.GetMessage(this.ScreenLocalizer, "Logex.AddOn.InterfaceMonitor.NoReprocessingOccured"));
                    }
                    else
                    {
                        // After a successful run the grid is reloaded with the current filters on
                        // a new connection, so the row's new status is shown.
                        MessageBox.Show(LocalizerHelper.GetMessage(this.ScreenLocalizer, "Logex.AddOn.InterfaceMonitor.Reprocessed"));
                        using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                        {
                            LoadInterfaceMonitor(connection);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, from reading cells or from a provider, is logged and shown in
                    // a localized error popup; the grid is not reloaded in that case.
                    s_log.Error("", ex);
                    Foundation.WinGui.Sbo.MessageBox.Show(this.ScreenLocalizer, ex.Message, "Logex.AddOn.ErrorPopup.Title", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Log button was clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void m_btnLog_Click(object sender, EventArgs e)
        {
            if (this.m_grdInterface.CurrentRow != null)
            {
                // The line control receives the row's DocEntry and is shown as a modal dialog
                // owned by this control's parent, so this screen waits until it closes.
                InterfaceMonitorLineControl clsInterfaceMonitorLine = new InterfaceMonitorLineControl();
                int docEntry = Convert.ToInt32(this.m_grdInterface.CurrentRow.Cells[this.ColumnDocEntry.Index].Value);
                clsInterfaceMonitorLine.DocEntry = docEntry;
                Form frmLine = ShowFormProvider.CreateForm(clsInterfaceMonitorLine);
                frmLine.ShowDialog(this.Parent);
            }
        }

        /// <summary>
        /// Show file button was clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void m_btnShowFile_Click(object sender, EventArgs e)
        {
            if (m_grdInterface.CurrentRow != null)
            {
                // The folder for the file comes from configuration records, chosen by interface
                // type and then by status.
                string interfaceType = Convert.ToString(m_grdInterface.CurrentRow.Cells[interfaceTypeCodeDataGridViewComboBoxColumn.Index].Value);
                string filePath;
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    TordeniaConfigProvider configProvider = new TordeniaConfigProvider(connection);
                    TordeniaConfig config;
                    TordeniaConvertorProvider convertorProvider = new TordeniaConvertorProvider(connection);
                    string warehouseAutomPicklist = null;
                    string errorPath = null;
                    string successPath = null;

                    // For type "WA" three configuration values are read up front, and the
                    // convertor obtained for the first key also converts the other two values.
                    if (interfaceType == "WA")
                    {
                        config = configProvider.GetBO("IW_I_PTH");
                        IConvertor provider = convertorProvider.GetConvertor(config.ConvertorCode);
                        warehouseAutomPicklist = Convert.ToString(provider.ConvertStringToObject(config.ConfigValue));

                        config = configProvider.GetBO("IW_I_A_P");
                        successPath = Convert.ToString(provider.ConvertStringToObject(config.ConfigValue));

                        config = configProvider.GetBO("IW_I_E_P");
                        errorPath = Convert.ToString(provider.ConvertStringToObject(config.ConfigValue));
                    }

                    string fileName = Convert.ToString(m_grdInterface.CurrentRow.Cells[m_grdInterface_FileName.Index].Value);

                    // The status picks the folder: "P" uses successPath, "E" uses errorPath, and
                    // any other status uses warehouseAutomPicklist. A folder left empty by the
                    // "WA" block, or never read because the type is not "WA", is read from the IM_
                    // keys instead. For example, type "17" with status "E" reads IM_I_E_P and
                    // combines that folder with FileName.
                    switch (Convert.ToString(m_grdInterface.CurrentRow.Cells[interfaceStatusDataGridViewComboBoxColumn.Index].Value))
                    {
                        case "P":
                            if (string.IsNullOrEmpty(successPath))
                            {
                                config = configProvider.GetBO("IM_I_A_P");
                                IConvertor provider = convertorProvider.GetConvertor(config.ConvertorCode);
                                successPath = Convert.ToString(provider.ConvertStringToObject(config.ConfigValue));
                            }

                            // If fileName is itself a rooted path, Path.Combine returns it
                            // unchanged and the folder is ignored.
                            filePath = Path.Combine(successPath, fileName);
                            break;
                        case "E":
                            if (string.IsNullOrEmpty(errorPath))
                            {
                                config = configProvider.GetBO("IM_I_E_P");
                                IConvertor provider = convertorProvider.GetConvertor(config.ConvertorCode);
                                errorPath = Convert.ToString(provider.ConvertStringToObject(config.ConfigValue));
                            }

                            filePath = Path.Combine(errorPath, fileName);
                            break;
                        default:
                            if (string.IsNullOrEmpty(warehouseAutomPicklist))
                            {
                                config = configProvider.GetBO("IM_I_PTH");
                                IConvertor provider = convertorProvider.GetConvertor(config.ConvertorCode);
                                warehouseAutomPicklist = Convert.ToString(provider.ConvertStringToObject(config.ConfigValue));
                            }

                            filePath = Path.Combine(warehouseAutomPicklist, fileName);
                            break;
                    }
                }

                // If no file exists at the path, a warning shows that path under a title made from
                // the button text and the parent form's caption, and nothing is started.
                if (!File.Exists(filePath))
                {
                    MessageBox.Show(ParentForm, LocalizerHelper.GetMessage(this.ScreenLocalizer, "Logex.AddOn.InterfaceMonitor.FileNotFound", filePath), $"{this.m_btnShowFile.Text} - {this.ParentForm.Text}", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The file is passed to Process.Start with the "OPEN" verb instead of being read
                // by this control.
                Process.Start(new ProcessStartInfo(filePath)
                {
                    Verb = "OPEN",
                });
            }
        }

        /// <summary>
        /// Row double clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void m_grdInterface_DoubleClick(object sender, EventArgs e)
        {
            if (this.m_grdInterface.CurrentRow != null)
            {
                // Double-clicking a row does the same as the Log button: it opens the line dialog
                // for the current row's DocEntry.
                InterfaceMonitorLineControl clsInterfaceMonitorLine = new InterfaceMonitorLineControl();
                int docEntry = Convert.ToInt32(this.m_grdInterface.CurrentRow.Cells[this.ColumnDocEntry.Index].Value);
                clsInterfaceMonitorLine.DocEntry = docEntry;
                Form frmLine = ShowFormProvider.CreateForm(clsInterfaceMonitorLine);
                frmLine.ShowDialog(this.Parent);
            }
        }

        /// <summary>
        /// Selection changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void m_grdInterface_SelectionChanged(object sender, EventArgs e)
        {
            // The button states follow the current row: Log for any row, Show file only for
            // direction "I" with a FileName value, and Reprocess only for status "E", the same
            // status the reprocess handler checks again.
            if (this.m_grdInterface.CurrentRow != null)
            {
                var status = Convert.ToString(this.m_grdInterface.CurrentRow.Cells[this.interfaceStatusDataGridViewComboBoxColumn.Index].Value);
                var direction = Convert.ToString(this.m_grdInterface.CurrentRow.Cells[this.directionDataGridViewComboBoxColumn.Index].Value);
                this.m_btnLog.Enabled = true;
                // Both conditions must hold; an outgoing row keeps Show file disabled even when it
                // has a file name.
                this.m_btnShowFile.Enabled = direction == "I" && !Tester.IsNullOrEmpty(this.m_grdInterface.CurrentRow.Cells[m_grdInterface_FileName.Index].Value);
                this.m_btnReprocess.Enabled = status == "E";
            }
            else
            {
                // With no current row, for example after a query that returned no records, all
                // three row buttons are disabled.
                this.m_btnLog.Enabled = false;
                this.m_btnShowFile.Enabled = false;
                this.m_btnReprocess.Enabled = false;
            }
        }
    }
}
