/*
 * Builds the General tab in code. Each AddSetting call appends a caption and an editor as one row
 * of the settings table and binds the editor to a GeneralConfiguration property. The company
 * connections grid below is bound to the configuration's connection list through a BindingSource.
 * Text and selection changes, grid cell edits and deleted grid rows are all turned into
 * PropertyChanged notifications.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration;
using Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI.ConfigurationPanels
{
    /// <summary>
    /// The General tab: the server, database and licence settings shared by every system, and the
    /// list of company connections. Every edit raises PropertyChanged so the main form can mark the
    /// configuration as unsaved.
    /// </summary>
    public class GeneralConfigurationPanel : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The configuration is the data source for every editor and for the grid, so edits are
        /// written straight into this object.
        /// </summary>
        private readonly GeneralConfiguration m_configuration;
        private readonly BindingSource bsSboConnections = new BindingSource();
        private TableLayoutPanel laySettings;
        private DataGridViewCorrected grdConnections;
        private DataGridViewTextBoxColumn colPassword;

        public event PropertyChangedEventHandler PropertyChanged;

        public GeneralConfigurationPanel(GeneralConfiguration configuration)
        {
            m_configuration = configuration;
            InitializeComponent();
        }

        public GeneralConfiguration Configuration
        {
            get { return m_configuration; }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private void AddSetting(string caption, Control control, string controlProperty, string propertyName)
        {
            // RowCount++ yields the old count, so the first setting lands in row 0 and each later
            // call appends one row; after the seven calls in InitializeComponent, RowCount is 7.
            int row = laySettings.RowCount++;
            laySettings.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            laySettings.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            control.Width = 250;
            laySettings.Controls.Add(control, 1, row);
            // A combo box raises no SelectedItemChanged for the binding to follow, so its choice is
            // written on validation, which Save runs before it writes the configuration.
            control.DataBindings.Add(controlProperty, m_configuration, propertyName, false, control is ComboBox ? DataSourceUpdateMode.OnValidation : DataSourceUpdateMode.OnPropertyChanged);
            // The event carries the bound property's name, e.g. "DbPassword" for the password box,
            // not the control's property.
            EventHandler changed = (sender, e) => OnPropertyChanged(propertyName);
            if (control is ComboBox)
                ((ComboBox)control).SelectedIndexChanged += changed;
            else
                control.TextChanged += changed;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            laySettings = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(6) };
            laySettings.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            laySettings.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

            AddSetting("SAP license server:", new TextBox(), "Text", "SAPLicenseServerAddress");
            AddSetting("Database server:", new TextBox(), "Text", "DatabaseServer");
            var cmbServerType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DataSource = Enum.GetValues(typeof(SboServerType)) };
            AddSetting("Database server type:", cmbServerType, "SelectedItem", "SAPDbServerType");
            AddSetting("Database user name:", new TextBox(), "Text", "DbUserName");
            AddSetting("Database password:", new TextBox { UseSystemPasswordChar = true }, "Text", "DbPassword");
            AddSetting("Database culture:", new TextBox(), "Text", "DbCultureInfo");
            AddSetting("Installation number:", new TextBox { ReadOnly = true }, "Text", "InstallationNumber");

            grdConnections = new DataGridViewCorrected { Dock = DockStyle.Fill, AutoGenerateColumns = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            colPassword = new DataGridViewTextBoxColumn { DataPropertyName = "SAPPassword", HeaderText = "SAP password" };
            grdConnections.Columns.AddRange(new DataGridViewColumn[]
            {
                new DataGridViewTextBoxColumn { DataPropertyName = "Alias", HeaderText = "Alias" },
                new DataGridViewTextBoxColumn { DataPropertyName = "CompanyDb", HeaderText = "Company database", Width = 150 },
                new DataGridViewTextBoxColumn { DataPropertyName = "SAPUserName", HeaderText = "SAP user name" },
                colPassword,
                new DataGridViewComboBoxColumn { DataPropertyName = "Environment", HeaderText = "Environment", DataSource = Enum.GetValues(typeof(InstallEnvironment)), ValueType = typeof(InstallEnvironment) },
            });
            bsSboConnections.DataSource = m_configuration.SboConnectionConfigurations;
            grdConnections.DataSource = bsSboConnections;
            grdConnections.CellValueChanged += (sender, e) => OnPropertyChanged("SboConnectionConfigurations");
            grdConnections.UserDeletedRow += (sender, e) => OnPropertyChanged("SboConnectionConfigurations");
            grdConnections.CellPainting += grdConnections_CellPainting;

            var grpConnections = new GroupBox { Text = "Company connections", Dock = DockStyle.Fill, Padding = new Padding(6) };
            grpConnections.Controls.Add(grdConnections);

            this.Controls.Add(grpConnections);
            this.Controls.Add(laySettings);
            this.Name = "GeneralConfigurationPanel";
            this.Size = new Size(800, 400);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Draws a non-empty password as "****" instead of its text.
        /// </summary>
        private void grdConnections_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // RowIndex -1 is the header row, which keeps its normal painting. A null or empty
            // password falls through to the grid's own drawing, because Convert.ToString(null)
            // gives an empty string.
            if (e.RowIndex >= 0 && e.ColumnIndex == colPassword.Index && !string.IsNullOrEmpty(Convert.ToString(e.Value)))
            {
                // The background is painted with the row's selection state so a selected row keeps
                // its highlight; setting Handled keeps the grid from drawing the real text over
                // the mask.
                e.PaintBackground(e.ClipBounds, (e.State & DataGridViewElementStates.Selected) != 0);
                var flags = new StringFormat();
                flags.LineAlignment = StringAlignment.Center;
                e.Graphics.DrawString("****", e.CellStyle.Font, Brushes.Black, e.CellBounds, flags);
                e.Handled = true;
            }
        }
    }
}
