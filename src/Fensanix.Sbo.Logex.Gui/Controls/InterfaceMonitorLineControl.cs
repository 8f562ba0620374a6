/*
 * Shows the lines of one interface monitor document, picked by DocEntry, in a read-only grid. The
 * constructor binds the process type combo column to a code and translated-name lookup table and
 * points the date and time columns at derived columns. LoadData then fills that lookup table from
 * the screen localizer and queries the lines over a freshly opened connection. It adds formatted
 * date and time strings to each row before binding the table to the binding source. DocEntry must
 * be set before LoadData, because the query is built from it.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.Utilities;
using System;
using System.Data;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    /// <summary>
    /// User control for previewing the contents of an IML document.
    /// </summary>
    public partial class InterfaceMonitorLineControl : BaseUserControl
    {
        /// <summary>
        /// Column names of the in-memory lookup table behind the process type combo column: each
        /// row's ProcessType value is matched against CODE_COLUMN, and TRANSLATION_NAME is shown.
        /// </summary>
        private const string TRANSLATED_NAME_COLUMN_NAME = "TRANSLATION_NAME";
        private const string CODE_COLUMN_NAME = "CODE_COLUMN";
        /// <summary>
        /// Columns added to the query result table; they hold CreateDateTime split into a date
        /// string and a time string.
        /// </summary>
        private const string CREATE_DATE_COLUMN_NAME = "CREATE_DATE_COLUMN";
        private const string CREATE_TIME_COLUMN_NAME = "CREATE_TIME_COLUMN";

        private static readonly ILog s_log = LogProviderCommon.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// DocEntry of the IML where the Interface Monitor is called from.
        /// </summary>
        public int DocEntry { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public InterfaceMonitorLineControl()
        {
            InitializeComponent();

            // These bindings are set after InitializeComponent, so the date and time columns read
            // the derived string columns rather than a property of the bound business object type.
            processTypeDataGridViewComboBoxColumn.ValueMember = CODE_COLUMN_NAME;
            processTypeDataGridViewComboBoxColumn.DisplayMember = TRANSLATED_NAME_COLUMN_NAME;

            createDateDataGridViewTextBoxColumn.DataPropertyName = CREATE_DATE_COLUMN_NAME;
            createTimeDataGridViewTextBoxColumn.DataPropertyName = CREATE_TIME_COLUMN_NAME;
        }

        /// <summary>
        /// Set SboGui form's localization key
        /// </summary>
        public override Localizer ScreenLocalizer
        {
            get { return base.ScreenLocalizer; }
            set
            {
                base.ScreenLocalizer = value;
                // The localization key is set only when the parent is the SBO form type; any other
                // parent is left unchanged.
                if (Parent is Foundation.WinGui.Sbo.Form)
                    ((Foundation.WinGui.Sbo.Form)Parent).LocalizationKey = "Logex.AddOn.InterfaceMonitorLineControl";
            }
        }
        
        /// <summary>
        /// Loads the interface monitor line
        /// </summary>
        /// <param name="connection">Database connection</param>
        public override void LoadData(TordeniaDbConnection connection)
        {
            // A default-type connection is opened here and disposed once both loads finish.
            using (TordeniaDbConnection privateConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {
                // The combo lookup is filled before the lines are bound, so the process type codes
                // in those rows have translated names to resolve to.
                LoadProcessTypeCombo();
                LoadInterfaceMonitorLine(privateConnection);
            }
        }

        private void LoadInterfaceMonitorLine(TordeniaDbConnection connection)
        {
            TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(connection);

            string query = SboCommands.GetQueryGetAllInterfaceMonitorLine(DocEntry, connection.DbCultureInfo);

            using (ISboRecordset result = commandProvider.RunQuery(query))
            {
                // Only the first table of the converted recordset is used.
                DataTable table = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, result).Tables[0];

                table.Columns.Add(CREATE_DATE_COLUMN_NAME);
                table.Columns.Add(CREATE_TIME_COLUMN_NAME);

                // Each row's CreateDateTime must hold a DateTime, since the cast throws on DBNull
                // or any other type. A value of 3 March at 14:05:30 becomes the current culture's
                // short date string and long time string.
                foreach (DataRow row in table.Rows)
                {
                    DateTime createDate = (DateTime)row["CreateDateTime"];
                    row[CREATE_DATE_COLUMN_NAME] = createDate.ToShortDateString();
                    row[CREATE_TIME_COLUMN_NAME] = createDate.ToLongTimeString();
                }

                // The filled table replaces the type-based data source set in the designer.
                m_bsInterfaceMonitorLine.DataSource = table;
            }
        }

        private void LoadProcessTypeCombo()
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add(CODE_COLUMN_NAME);
            dataTable.Columns.Add(TRANSLATED_NAME_COLUMN_NAME);

            // Each of the four codes E, N, R and P gets its display text from the key
            // Logex.AddOn.InterfaceMonitorProcessType plus the code, e.g.
            // Logex.AddOn.InterfaceMonitorProcessType.E.
            dataTable.Rows.Add(new object[] { "E", LocalizerHelper.GetMessage(ScreenLocalizer, string.Format("Logex.AddOn.InterfaceMonitorProcessType.{0}", "E")) });
            dataTable.Rows.Add(new object[] { "N", LocalizerHelper.GetMessage(ScreenLocalizer, string.Format("Logex.AddOn.InterfaceMonitorProcessType.{0}", "N")) });
            dataTable.Rows.Add(new object[] { "R", LocalizerHelper.GetMessage(ScreenLocalizer, string.Format("Logex.AddOn.InterfaceMonitorProcessType.{0}", "R")) });
            dataTable.Rows.Add(new object[] { "P", LocalizerHelper.GetMessage(ScreenLocalizer, string.Format("Logex.AddOn.InterfaceMonitorProcessType.{0}", "P")) });

            processTypeDataGridViewComboBoxColumn.DataSource = dataTable;
        }

        #region Events

        private void m_btnClose_Click(object sender, EventArgs e)
        {
            // ParentForm must be non-null here, so the control has to be hosted on a form when the
            // button is clicked.
            ParentForm.Close();
            TordeniaDotNetContainerForm.SkipOnFormActivated = true;
        }

        #endregion
    }
}
