/*
 * Shows one system's components in a grid and drives setup work on them. RefreshState stamps the
 * chosen environment on each component that has an available component, asks ComponentManager to
 * read its state again, rebinds the grid and recomputes which row buttons are enabled. Grid button
 * clicks are dispatched by column in grdComponents_CellContentClick. Install, Remove and the two
 * update buttons go through RunTasks, which runs the queued tasks in a dialog and then calls
 * RefreshState again with the environment stored by the last RefreshState call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration;
using Fensanix.Sbo.Logex.Tools.GarviRa.Providers;
using Fensanix.Sbo.Logex.Tools.GarviRa.UI.ConfigurationForms;
using Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls;
using Fensanix.Sbo.Logex.Tools.GarviRa.UI.Forms;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI.ConfigurationPanels
{
    /// <summary>
    /// One system tab: its install directory, its custom files switch, and the grid of its
    /// components with Install, Remove, Configure and Run buttons. The grid columns come from the
    /// DataGridViewColumnSetting attributes of FensanixComponentConfiguration. Setup work is queued
    /// by ComponentManager and run in a TaskExecutionDialog.
    /// </summary>
    public class SystemConfigurationPanel : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Custom files are read from this folder beside the executable when the system has custom
        /// files; its subfolders are named by the SystemConfiguration.Defs markers (Logex, Tools, ...).
        /// </summary>
        private const string CustomFilesFolder = "Custom";

        /// <summary>
        /// One manager serves the panel for its whole life and performs state refresh, install,
        /// uninstall, update and run.
        /// </summary>
        private readonly ComponentManager m_manager = new ComponentManager();
        private readonly BindingSource bsComponents = new BindingSource();
        /// <summary>
        /// Set only by RefreshState; until the first call it holds the enum's default value, which
        /// PrepareInstance and RunTasks would then use.
        /// </summary>
        private InstallEnvironment m_environment;

        private TextBox txtInstallDirectory;
        private CheckBox chkHasCustomFiles;
        private DataGridViewCorrected grdComponents;
        private DataGridViewDisableButtonColumn colInstall;
        private DataGridViewDisableButtonColumn colRemove;
        private DataGridViewDisableButtonColumn colConfigure;
        private DataGridViewDisableButtonColumn colRun;
        private Button btnUpdateConfiguration;
        private Button btnUpdateLicensing;

        /// <summary>
        /// Raised by the Assign button; the panel leaves the work to whoever subscribes.
        /// </summary>
        public event EventHandler OnAssign;
        public event PropertyChangedEventHandler PropertyChanged;

        public SystemConfigurationPanel(SystemConfiguration configuration)
        {
            this.Configuration = configuration;
            // The configuration obtains its custom file list by calling back into this panel
            // through this handler.
            configuration.GetCustomFiles += GetCustomFiles;
            InitializeComponent();
        }

        public SystemConfiguration Configuration { get; private set; }

        /// <summary>
        /// Sets every component to the given environment and reads its install state again.
        /// </summary>
        public void RefreshState(InstallEnvironment environment)
        {
            m_environment = environment;
            // Components with no AvailableComponent are skipped here and are also left out of the
            // grid below.
            foreach (var compConfig in this.Configuration.Components.Where(c => c.AvailableComponent != null))
            {
                compConfig.Environment = environment;
                m_manager.RefreshState(compConfig);
            }
            // A fresh filtered list is bound on each call; ResetBindings makes the grid rebuild
            // its rows, and DataBindingComplete then reruns UpdateButtons.
            bsComponents.DataSource = this.Configuration.Components.Where(c => c.AvailableComponent != null).ToList();
            bsComponents.ResetBindings(false);
            UpdateButtons();
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private string[] GetCustomFiles()
        {
            // Returns full paths of every file in the folder and all its subfolders; a missing
            // folder gives an empty array instead of an exception.
            string folder = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), CustomFilesFolder);
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*", SearchOption.AllDirectories) : new string[0];
        }

        private static bool HasConfigForm(FensanixComponentConfiguration compConfig)
        {
            // These four codes match the cases of ShowConfigForm; a code added to one must be
            // added to the other, or Configure is enabled with no form to show.
            return compConfig.Code == FensanixComponentCodes.FensanixSboLogexFatClient
                || compConfig.Code == FensanixComponentCodes.FensanixSboLogexLicenseServer
                || compConfig.Code == FensanixComponentCodes.FensanixSboLogexSboNotificationListener
                || compConfig.Code == FensanixComponentCodes.FensanixSboLogexTools;
        }

        private FensanixComponentConfiguration SelectedComponent
        {
            // Null when the grid has no current row, for example when no component is listed.
            get { return grdComponents.CurrentRow == null ? null : grdComponents.CurrentRow.DataBoundItem as FensanixComponentConfiguration; }
        }

        private void UpdateButtons()
        {
            foreach (DataGridViewRow row in grdComponents.Rows)
            {
                var compConfig = (FensanixComponentConfiguration)row.DataBoundItem;
                // Install is enabled whenever a version is available and is labelled "Update" once
                // installed; Remove is enabled for every state except NotInstalled.
                bool installed = compConfig.InstallState == InstallState.Installed;
                ((DataGridViewDisableButtonCell)row.Cells[colInstall.Index]).Enabled = compConfig.AvailableVersion != null;
                row.Cells[colInstall.Index].Value = installed ? "Update" : "Install";
                ((DataGridViewDisableButtonCell)row.Cells[colRemove.Index]).Enabled = compConfig.InstallState != InstallState.NotInstalled;
                ((DataGridViewDisableButtonCell)row.Cells[colConfigure.Index]).Enabled = installed && HasConfigForm(compConfig);
                ((DataGridViewDisableButtonCell)row.Cells[colRun.Index]).Enabled = installed;
            }
            var selected = this.SelectedComponent;
            btnUpdateConfiguration.Enabled = selected != null && selected.InstallState == InstallState.Installed;
            // Short-circuiting keeps this from reading Code on null:
            // btnUpdateConfiguration.Enabled is true only when selected is not null.
            btnUpdateLicensing.Enabled = btnUpdateConfiguration.Enabled && selected.Code == FensanixComponentCodes.FensanixSboLogexLicenseServer;
            // Repaints the grid so the changed button cells show their new enabled look.
            grdComponents.Invalidate();
        }

        /// <summary>
        /// Queues tasks through the given action, runs them in the task dialog and reads the
        /// install states again.
        /// </summary>
        private void RunTasks(string title, Action<IList<TaskExecutionDialog.Task>> queueTasks)
        {
            var tasks = new List<TaskExecutionDialog.Task>();
            queueTasks(tasks);
            // An empty queue skips the dialog, but states are still read again and Components is
            // still reported as changed.
            if (tasks.Count > 0)
            {
                using (var dialog = new TaskExecutionDialog())
                {
                    dialog.Execute(this.ParentForm, title, tasks);
                }
            }
            RefreshState(m_environment);
            OnPropertyChanged("Components");
        }

        /// <summary>
        /// A component that can run several times gets the connection it serves chosen first; an
        /// instance that already serves another connection is copied for the new one.
        /// </summary>
        private FensanixComponentConfiguration PrepareInstance(FensanixComponentConfiguration compConfig)
        {
            // Single-instance components and already installed instances are used as they are,
            // with no connection prompt.
            if (!compConfig.AvailableComponent.MultiInstance || compConfig.InstallState == InstallState.Installed)
                return compConfig;

            // Only connections of the current environment are offered.
            var connections = this.Configuration.Parent.GeneralConfiguration.SboConnectionConfigurations.Where(x => x.Environment == m_environment).ToList();
            using (var connectionSelector = new ConnectionSelectorForm(connections))
            {
                connectionSelector.Text = "Select connection for " + compConfig.Name;
                // Cancelling or choosing nothing returns null, and the caller then runs no
                // install.
                if (connectionSelector.ShowDialog(this.ParentForm) != DialogResult.OK || string.IsNullOrEmpty(connectionSelector.SelectedConnection()))
                    return null;

                string alias = connectionSelector.SelectedConnection();
                if (compConfig.SboConnectionAlias == alias)
                    return compConfig;

                var instance = compConfig;
                // An entry with no alias yet simply takes the chosen one. An entry serving another
                // alias is cloned and the clone is added to Components: an instance on "PROD" for
                // which "TEST" is chosen leaves the PROD entry in place and adds a TEST entry.
                // InstallMap and InstallName are set on the clone explicitly from the source.
                if (!string.IsNullOrEmpty(compConfig.SboConnectionAlias))
                {
                    instance = compConfig.Clone();
                    instance.InstallMap = compConfig.InstallMap;
                    instance.InstallName = compConfig.InstallName;
                    instance.Environment = m_environment;
                    this.Configuration.Components.Add(instance);
                }
                instance.SboConnectionAlias = alias;
                return instance;
            }
        }

        private void grdComponents_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks arrive with RowIndex -1.
            if (e.RowIndex < 0)
                return;
            var cell = grdComponents.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewDisableButtonCell;
            // Clicks on data columns, which are not button cells, and on disabled buttons do
            // nothing.
            if (cell == null || !cell.Enabled)
                return;

            var compConfig = (FensanixComponentConfiguration)grdComponents.Rows[e.RowIndex].DataBoundItem;
            if (e.ColumnIndex == colInstall.Index)
            {
                var instance = PrepareInstance(compConfig);
                if (instance != null)
                    RunTasks("Installing " + instance.FullName, tasks => m_manager.Install(instance, this.Configuration.InstallDirectory, tasks, this.ParentForm));
            }
            else if (e.ColumnIndex == colRemove.Index)
            {
                if (MessageBox.Show(this, "Remove '" + compConfig.FullName + "'?", Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    RunTasks("Removing " + compConfig.FullName, tasks => m_manager.Uninstall(compConfig, tasks));
            }
            else if (e.ColumnIndex == colConfigure.Index)
            {
                // Configure and Run bypass RunTasks, so install states are not read again after
                // them.
                ShowConfigForm(compConfig);
            }
            else if (e.ColumnIndex == colRun.Index)
            {
                m_manager.Run(compConfig);
            }
        }

        private void ShowConfigForm(FensanixComponentConfiguration compConfig)
        {
            Form form;
            switch (compConfig.Code)
            {
                case FensanixComponentCodes.FensanixSboLogexFatClient:
                    form = new FensanixFatClientConfigForm(compConfig);
                    break;
                case FensanixComponentCodes.FensanixSboLogexLicenseServer:
                    form = new FensanixLicenseServerConfigForm(compConfig);
                    break;
                case FensanixComponentCodes.FensanixSboLogexSboNotificationListener:
                    form = new FensanixSboNotificationListenerConfigForm(compConfig);
                    break;
                case FensanixComponentCodes.FensanixSboLogexTools:
                    var toolsForm = new FensanixToolsConfigForm();
                    toolsForm.Prepare(compConfig);
                    form = toolsForm;
                    break;
                default:
                    // Codes without a form return here; HasConfigForm keeps Configure disabled for
                    // them.
                    return;
            }
            // Whichever form was created is disposed when its dialog closes.
            using (form)
            {
                form.Text = compConfig.FullName;
                form.ShowDialog(this.ParentForm);
            }
        }

        private void btnUpdateConfiguration_Click(object sender, EventArgs e)
        {
            // The button is enabled only while an installed component is selected, so compConfig
            // is set whenever the button can be clicked.
            var compConfig = this.SelectedComponent;
            RunTasks("Updating " + compConfig.FullName, tasks => m_manager.UpdateConnectionString(compConfig, this.Configuration.InstallDirectory, tasks));
        }

        private void btnUpdateLicensing_Click(object sender, EventArgs e)
        {
            var compConfig = this.SelectedComponent;
            // Enabled only for the license server component, by UpdateButtons.
            RunTasks("Updating licensing of " + compConfig.FullName, tasks => m_manager.UpdateLicensingData(compConfig, tasks, this.ParentForm));
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The folder browser opens at the directory currently typed.
            using (var dialog = new FolderBrowserDialog { SelectedPath = txtInstallDirectory.Text })
            {
                if (dialog.ShowDialog(this.ParentForm) == DialogResult.OK)
                    txtInstallDirectory.Text = dialog.SelectedPath;
            }
        }

        private void btnAssign_Click(object sender, EventArgs e)
        {
            if (OnAssign != null)
                OnAssign(this, EventArgs.Empty);
        }

        /// <summary>
        /// Data columns are built from properties that carry a visible DataGridViewColumnSetting
        /// attribute, with a check box column for bool properties and a text column otherwise. The
        /// Install column has no fixed text, so its label comes from the values UpdateButtons
        /// writes. DataBindingComplete and SelectionChanged both rerun UpdateButtons so button and
        /// toolbar states follow the data and the selection.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            var layTop = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 4, Padding = new Padding(6) };
            txtInstallDirectory = new TextBox { Width = 400 };
            txtInstallDirectory.DataBindings.Add("Text", this.Configuration, "InstallDirectory", false, DataSourceUpdateMode.OnPropertyChanged);
            txtInstallDirectory.TextChanged += (sender, e) => OnPropertyChanged("InstallDirectory");
            var btnBrowse = new Button { Text = "...", Width = 30 };
            btnBrowse.Click += btnBrowse_Click;
            var btnAssign = new Button { Text = "Assign to this computer", AutoSize = true };
            btnAssign.Click += btnAssign_Click;
            chkHasCustomFiles = new CheckBox { Text = "Install custom files", AutoSize = true };
            chkHasCustomFiles.DataBindings.Add("Checked", this.Configuration, "HasCustomFiles", false, DataSourceUpdateMode.OnPropertyChanged);
            chkHasCustomFiles.CheckedChanged += (sender, e) => OnPropertyChanged("HasCustomFiles");
            layTop.Controls.Add(new Label { Text = "Install directory:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            layTop.Controls.Add(txtInstallDirectory, 1, 0);
            layTop.Controls.Add(btnBrowse, 2, 0);
            layTop.Controls.Add(btnAssign, 3, 0);
            layTop.Controls.Add(chkHasCustomFiles, 1, 1);

            grdComponents = new DataGridViewCorrected { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
            foreach (PropertyInfo property in typeof(FensanixComponentConfiguration).GetProperties())
            {
                var setting = (DataGridViewColumnSettingAttribute)Attribute.GetCustomAttribute(property, typeof(DataGridViewColumnSettingAttribute));
                if (setting == null || !setting.Visible)
                    continue;
                DataGridViewColumn column = property.PropertyType == typeof(bool) ? new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                column.DataPropertyName = property.Name;
                column.HeaderText = setting.HeaderText;
                column.ReadOnly = setting.ReadOnly;
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                grdComponents.Columns.Add(column);
            }
            colInstall = new DataGridViewDisableButtonColumn { HeaderText = "", Width = 70 };
            colRemove = new DataGridViewDisableButtonColumn { HeaderText = "", Text = "Remove", UseColumnTextForButtonValue = true, Width = 70 };
            colConfigure = new DataGridViewDisableButtonColumn { HeaderText = "", Text = "Configure", UseColumnTextForButtonValue = true, Width = 70 };
            colRun = new DataGridViewDisableButtonColumn { HeaderText = "", Text = "Run", UseColumnTextForButtonValue = true, Width = 70 };
            grdComponents.Columns.AddRange(new DataGridViewColumn[] { colInstall, colRemove, colConfigure, colRun });
            grdComponents.DataSource = bsComponents;
            grdComponents.CellContentClick += grdComponents_CellContentClick;
            grdComponents.CellValueChanged += (sender, e) => OnPropertyChanged("Components");
            grdComponents.DataBindingComplete += (sender, e) => UpdateButtons();
            grdComponents.SelectionChanged += (sender, e) => UpdateButtons();

            var layButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            btnUpdateConfiguration = new Button { Text = "Update configuration", AutoSize = true };
            btnUpdateConfiguration.Click += btnUpdateConfiguration_Click;
            btnUpdateLicensing = new Button { Text = "Update licensing data", AutoSize = true };
            btnUpdateLicensing.Click += btnUpdateLicensing_Click;
            layButtons.Controls.Add(btnUpdateConfiguration);
            layButtons.Controls.Add(btnUpdateLicensing);

            this.Controls.Add(grdComponents);
            this.Controls.Add(layButtons);
            this.Controls.Add(layTop);
            this.Name = "SystemConfigurationPanel";
            this.Size = new Size(800, 400);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
