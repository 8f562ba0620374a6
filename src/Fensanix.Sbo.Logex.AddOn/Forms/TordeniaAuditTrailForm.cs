/*
 * Shows audit trail history rows in a matrix, filtered by the table, column, user and date range
 * held in this form's properties. The filter properties are read only when Initialize reaches
 * LoadFormData, so a caller must set them before that point. LoadFormData opens a direct database
 * connection, has the history provider build the query, runs it, and keeps the first table of the
 * converted result in m_currentAuditTrail. LoadLineInfo then pushes that table into the form's
 * data table and reloads the matrix from it. Load failures are logged at debug level and shown on
 * the status bar instead of being thrown.
 */
using System;
using System.Data;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using SAPbouiCOM;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{

    /// <summary>
    /// The layout comes from the named embedded .srf resource; the search form creates this form
    /// with a fresh unique id and itself as parent form.
    /// </summary>
    [SboForm(SboFormLoadType.XmlFile, "TORDENIA_0021", SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaAuditTrailForm.srf")]
    public class TordeniaAuditTrailForm : SboForm
    {
        public TordeniaAuditTrailForm(SboAddOn parent, String formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        public TordeniaAuditTrailForm(SboAddOn parent, SboForm parentForm)
            : base(parent, parentForm)
        {
        }

        /// <summary>
        /// Item, column and data-table ids for the .srf layout. Initialize repeats several of these
        /// as string literals, so editing a value here alone does not change what Initialize looks
        /// up.
        /// </summary>
        private static class Definitions
        {
            public const String BTN_CANCEL_ID = "2";
            public const String BTN_OK_ID = "1";
            public const String GRID_ID = "GRID_LINES";

            public const String COLUMN_TABLE = "COL_TBL";
            public const String COLUMN_COLUMN = "COL_COL";
            public const String COLUMN_PK_ID = "COL_PK";
            public const String COLUMN_TYPE_ID = "COL_TYPE";
            public const String COLUMN_OLD_ID = "COL_OLD";
            public const String COLUMN_NEW_ID = "COL_NEW";
            public const String COLUMN_DATE_ID = "COL_CRDT";
            public const String COLUMN_USER_ID = "COL_USR";
            public const String COLUMN_DB_USER_ID = "COL_DBUS";
            public const String COLUMN_HOST_ID = "COL_HOST";
            public const String COLUMN_TIME_ID = "COL_CRTI";

            public const String DATA_TABLE_AUDIT_TRAIL_ID = "DT_AUDIT";

            public const String DATA_TABLE_COL_TABLE_ID = "DT_CL_TBL";
            public const String DATA_TABLE_COL_COLUMN_ID = "DT_CL_COL";
            public const String DATA_TABLE_COL_PK_ID = "DT_CL_PK";
            public const String DATA_TABLE_COL_TYPE_ID = "DT_CL_TYPE";
            public const String DATA_TABLE_COL_OLD_ID = "DT_CL_OLD";
            public const String DATA_TABLE_COL_NEW_ID = "DT_CL_NEW";
            public const String DATA_TABLE_COL_DATE_ID = "DT_CL_CRDT";
            public const String DATA_TABLE_COL_USER_ID = "DT_CL_USR";
            public const String DATA_TABLE_COL_DB_USER_ID = "DT_CL_DBUS";
            public const String DATA_TABLE_COL_HOST_ID = "DT_CL_HOST";
            public const String DATA_TABLE_COL_TIME_ID = "DT_CL_CRTI";
        }

        #region Members

        /// <summary>
        /// One logger per class, keyed by the declaring type that reflection finds in the static
        /// initializer.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private SboMatrix m_matrixLines;

        private SboButton m_btnCancel;
        private SboButton m_btnOk;

        /// <summary>
        /// The form-side data table the matrix loads from; its columns are bound to result field
        /// names in Initialize.
        /// </summary>
        private SboDataTable m_auditTrailDataTable;
        /// <summary>
        /// The last query result; null until LoadFormData succeeds and again after ClearFormData.
        /// </summary>
        private System.Data.DataTable m_currentAuditTrail;

        private SboDataTableColumn m_dataTableTableColumn;
        private SboDataTableColumn m_dataTableColumnColumn;
        private SboDataTableColumn m_dataTablePKColumn;
        private SboDataTableColumn m_dataTableTypeColumn;
        private SboDataTableColumn m_dataTableOldColumn;
        private SboDataTableColumn m_dataTableNewColumn;
        private SboDataTableColumn m_dataTableUserColumn;
        private SboDataTableColumn m_dataTableDBUserColumn;
        private SboDataTableColumn m_dataTableHostColumn;
        private SboDataTableColumn m_dataTableDateColumn;
        private SboDataTableColumn m_dataTableTimeColumn;

        /// <summary>
        /// Both button handlers set this to the clicked button's UniqueID.
        /// </summary>
        private string m_lastButtonClicked;
        /// <summary>
        /// When true, OnFormClose cancels exactly one close request and then resets the flag.
        /// </summary>
        private bool m_suppressNextFormClose;

        /// <summary>
        /// Backing fields for the filter properties at the end of the class; they are passed
        /// unchanged to the history query.
        /// </summary>
        private string m_tableName;
        private string m_columnName;
        private string m_user;
        private DateTime? m_fromDate;
        private DateTime? m_toDate;

        #endregion

        /// <summary>
        /// The order matters: base setup and Find mode come first, then the data table columns are
        /// bound and the buttons wired, and LoadFormData runs last, once every binding exists.
        /// </summary>
        public override void Initialize()
        {
            ((IFormSettings)((IForm)InternalSboFormObject).Settings).Enabled = true;
            base.Initialize();
            FormMode = SboFormMode.Find;

            m_matrixLines = Controls.Get<SboMatrix>("GRID_LINES");
            m_matrixLines.LocalizationKey = "Logex.AddOn.AuditTrailForm.MatrixLines";

            m_auditTrailDataTable = DataTables.Get("DT_AUDIT");
            // At this point the field still holds whatever was set before, null on a new instance;
            // the rows themselves arrive later through SetDataSourceAndLoad in LoadLineInfo.
            m_auditTrailDataTable.DataSource = m_currentAuditTrail;
            // Each data table column is fetched by its id and bound to a field name of the result
            // table, for example DT_CL_TBL to TableName; a rename in the query output must be
            // mirrored here.
            m_dataTableTableColumn = m_auditTrailDataTable.Columns.Get("DT_CL_TBL");
            m_dataTableTableColumn.Bind("TableName");
            m_dataTableColumnColumn = m_auditTrailDataTable.Columns.Get("DT_CL_COL");
            m_dataTableColumnColumn.Bind("ColumnName");
            m_dataTablePKColumn = m_auditTrailDataTable.Columns.Get("DT_CL_PK");
            m_dataTablePKColumn.Bind("PrimaryKey");
            m_dataTableTypeColumn = m_auditTrailDataTable.Columns.Get("DT_CL_TYPE");
            m_dataTableTypeColumn.Bind("OperationType");
            m_dataTableOldColumn = m_auditTrailDataTable.Columns.Get("DT_CL_OLD");
            m_dataTableOldColumn.Bind("OldValue");
            m_dataTableNewColumn = m_auditTrailDataTable.Columns.Get("DT_CL_NEW");
            m_dataTableNewColumn.Bind("NewValue");
            m_dataTableUserColumn = m_auditTrailDataTable.Columns.Get("DT_CL_USR");
            m_dataTableUserColumn.Bind("USER");
            m_dataTableDBUserColumn = m_auditTrailDataTable.Columns.Get("DT_CL_DBUS");
            m_dataTableDBUserColumn.Bind("DatabaseUserName");
            m_dataTableHostColumn = m_auditTrailDataTable.Columns.Get("DT_CL_HOST");
            m_dataTableHostColumn.Bind("HostName");
            m_dataTableDateColumn = m_auditTrailDataTable.Columns.Get("DT_CL_CRDT");
            m_dataTableDateColumn.Bind("CreateDate");
            m_dataTableTimeColumn = m_auditTrailDataTable.Columns.Get("DT_CL_CRTI");
            m_dataTableTimeColumn.Bind("CreateTime");

            m_btnCancel = Controls.Get<SboButton>("2");
            m_btnCancel.Click += m_btnCancel_Click;

            m_btnOk = Controls.Get<SboButton>("1");
            m_btnOk.Click += m_btnOk_Click;

            // Five menu entries are disabled by id before any data is loaded.
            DisableMenu("1290");
            DisableMenu("1289");
            DisableMenu("1288");
            DisableMenu("1291");
            DisableMenu("1293");

            // Runs last so that the filter properties set by the caller and all column bindings
            // are in place.
            LoadFormData();
        }

        /// <summary>
        /// Any exception from PressOkButton is logged, shown on the status bar, and cancels the
        /// click by setting e.Cancel.
        /// </summary>
        private void m_btnOk_Click(object sender, SboButtonEventArgs e)
        {
            m_lastButtonClicked = ((SboButton)sender).UniqueID;

            try
            {
                PressOkButton();
            }
            catch (Exception ex)
            {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                e.Cancel = true;
            }
        }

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
        /// Cancels the close only when the suppression flag is set, then clears the flag so the
        /// following close goes through.
        /// </summary>
        protected override void OnFormClose(SboForm sender, System.ComponentModel.CancelEventArgs e)
        {
            if (m_suppressNextFormClose)
            {
                e.Cancel = true;
                m_suppressNextFormClose = false;
            }
        }

        /// <summary>
        /// The connection stays open until LoadLineInfo has finished, and the recordset is disposed
        /// right after conversion. Only Tables[0] of the converted data set is used. On failure the
        /// matrix keeps whatever it last showed.
        /// </summary>
        private void LoadFormData()
        {
            try
            {
                using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct, null, null))
                {
                    TordeniaHistoryProvider provider = new TordeniaHistoryProvider(dbConnection);
                    string query = provider.GetQueryGetHistory(TableName, ColumnName, FromDate, ToDate, User);
                    using (ISboRecordset resultRecordset = new TordeniaCommandProviderInternal(dbConnection).RunQuery(query))
                    {
                        m_currentAuditTrail = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, resultRecordset).Tables[0];
                    }

                    LoadLineInfo();
                }
            }
            catch (Exception ex)
            {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
        }

        /// <summary>
        /// Presses the ok button.
        /// </summary>
        private void PressOkButton()
        {
            switch (FormMode)
            {
                case SboFormMode.Add:
                    break;
                case SboFormMode.Find:
                    break;
                case SboFormMode.OK:
                    break;
                case SboFormMode.View:
                    break;
                case SboFormMode.Update:
                    break;
                case SboFormMode.Print:
                    break;
            }

        }

        /// <summary>
        /// Clears the form data.
        /// </summary>
        private void ClearFormData()
        {
            // Drops the cached result, then empties both the matrix and the data table rows so
            // neither shows old lines.
            m_currentAuditTrail = null;
            m_matrixLines.Clear();
            m_auditTrailDataTable.Rows.Clear();
        }

        /// <summary>
        /// Refreshes the form data.
        /// </summary>
        private void RefreshFormData()
        {
            // Reloads the lines only when a result is cached, so nothing happens before the first
            // successful load or after ClearFormData.
            if (m_currentAuditTrail != null && m_currentAuditTrail != null)
            {
                LoadLineInfo();
            }
        }

        /// <summary>
        /// Loads the line info.
        /// </summary>
        private void LoadLineInfo()
        {
            // The current table is set as the data source and loaded with two empty strings as the
            // extra arguments; the matrix is then cleared before LoadFromDataSource so only rows
            // from this table remain.
            m_auditTrailDataTable.SetDataSourceAndLoad(m_currentAuditTrail,string.Empty,string.Empty);
            m_matrixLines.Clear();
            m_matrixLines.LoadFromDataSource();
        }

        /// <summary>
        /// Plain filter properties with no checks; null or empty values go straight into
        /// GetQueryGetHistory.
        /// </summary>
        public string TableName
        {
            get { return m_tableName; }
            set { m_tableName = value; }
        }

        public string ColumnName
        {
            get { return m_columnName; }
            set { m_columnName = value; }
        }

        public string User
        {
            get { return m_user; }
            set { m_user = value; }
        }

        public DateTime? FromDate
        {
            get { return m_fromDate; }
            set { m_fromDate = value; }
        }

        public DateTime? ToDate
        {
            get { return m_toDate; }
            set { m_toDate = value; }
        }
    }
}
