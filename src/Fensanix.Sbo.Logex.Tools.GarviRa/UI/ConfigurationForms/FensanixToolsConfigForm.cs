/*
 * Lets the user pick a connection for the tools component, writes it into the tools executable's
 * config file and runs that executable, keeping the form disabled until it exits. Prepare must be
 * called before the form is used: it stores the component and binds the grid to the general
 * configuration's connections, filtered to the component's environment. The run handler combines
 * general settings (license server, database server and type, database credentials, culture) with
 * the selected row's company database and SAP user into a connection string. It rewrites the
 * SboConnectionString entry in the executable's .config file and then starts the process, and a
 * timer polls for its exit. The grid shows passwords as asterisks.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Tools.GarviRa;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI.ConfigurationForms
{
    /// <summary>
    /// Configuration form of component
    /// </summary>
    public partial class FensanixToolsConfigForm: Foundation.WinGui.Sbo.Form
    {
        private FensanixComponentConfiguration m_fensanixToolsComponent;
        private Process m_subProcess;

        /// <summary>
        /// Constructor
        /// </summary>
        public FensanixToolsConfigForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must run before the Run button is clicked, because the click handler dereferences
        /// m_fensanixToolsComponent, which only this method sets.
        /// </summary>
        public void Prepare(FensanixComponentConfiguration fensanixToolsComponent)
        {
            m_fensanixToolsComponent = fensanixToolsComponent;

            var generalProp = m_fensanixToolsComponent.Parent.Parent.GeneralConfiguration;
            // A list, not the query itself: Mono's BindingSource resets what it is given, which a
            // query cannot do.
            bsSboConnections.DataSource = generalProp.SboConnectionConfigurations.Where(sboConnConfig => sboConnConfig.Environment == fensanixToolsComponent.Environment).ToList();
        }

        private void btnRunUpdateDatabase_Click(object sender, EventArgs e)
        {
            // Exactly one selected row is required. With none, for example when no connection
            // matches the environment, the click does nothing.
            if (grdConnectionStrings.SelectedRows.Count != 1)
                return;

            var generalProp = m_fensanixToolsComponent.Parent.Parent.GeneralConfiguration;

            // DataBoundItem is the SboConnectionConfiguration from the list bound in Prepare.
            SboConnectionConfiguration sboSelectedConn = (SboConnectionConfiguration)grdConnectionStrings.SelectedRows[0].DataBoundItem;

            var connectionString = new SboConnectionString();

            connectionString.LicenseServer = generalProp.SAPLicenseServerAddress;
            connectionString.Server = generalProp.DatabaseServer;

            connectionString.ServerType = generalProp.SAPDbServerType;
            connectionString.CompanyDB = sboSelectedConn.CompanyDb;

            connectionString.UserName = sboSelectedConn.SAPUserName;
            connectionString.Password = sboSelectedConn.SAPPassword;
            connectionString.UseTrusted = false;
            connectionString.DbUserName = generalProp.DbUserName;
            connectionString.DbPassword = generalProp.DbPassword;
            // A null or empty culture setting falls back to en-US. Any other value must be a
            // culture name that CultureInfo accepts, or the constructor throws before the config
            // file is touched.
            connectionString.DbCultureInfo = new CultureInfo(string.IsNullOrEmpty(generalProp.DbCultureInfo) ? "en-US" : generalProp.DbCultureInfo);

            string file = Path.Combine(this.m_fensanixToolsComponent.InstallDirectory, this.m_fensanixToolsComponent.GetComponent().BaseAssembly);
            XmlDocument doc = new XmlDocument();
            // The config file sits beside the executable and is named after it plus ".config", so
            // Tools.exe gives Tools.exe.config.
            doc.Load(file + ".config");
            foreach (XmlNode node in doc.SelectNodes("configuration/connectionStrings/add"))
            {
                // Only the first add element named SboConnectionString is rewritten. If there is
                // none, the file is saved unchanged.
                if (node.Attributes["name"] != null && node.Attributes["name"].Value == "SboConnectionString")
                {
                    node.Attributes["connectionString"].Value = connectionString.ToString(true, true);
                    break;
                }
            }

            // Saved before the process starts, so the child reads the new connection string from
            // the file.
            doc.Save(file + ".config");

            // The form stays disabled until the timer sees the process exit, so no second run can
            // replace m_subProcess.
            this.Enabled = false;
            if (MainForm.IsTest)
                m_subProcess = Process.Start(file, "/Silent");
            else
                m_subProcess = Process.Start(file);
            
            this.timSubProcess.Start();
        }

        private void timSubProcess_Tick(object sender, EventArgs e)
        {
            if (m_subProcess.HasExited)
            {
                this.timSubProcess.Stop();
                this.Enabled = true;
            }
        }

        protected override void OnShown(EventArgs e)
        {

        }

        private void grdConnectionStrings_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only data rows of the password column are custom painted, since the header row has
            // index -1. Empty passwords and all other cells use default painting.
            if(e.RowIndex >= 0 && e.ColumnIndex == this.sAPPasswordDataGridViewTextBoxColumn.Index)
            {
                if (!string.IsNullOrEmpty(Convert.ToString(e.Value)))
                {
                    // The background is drawn first, then a fixed four asterisks in black and the
                    // cell's font, vertically centred. Setting Handled then stops the grid from
                    // painting the real value.
                    e.PaintBackground(e.ClipBounds, (e.State & DataGridViewElementStates.Selected) != 0);
                    var flags = new StringFormat();
                    flags.LineAlignment = StringAlignment.Center;
                    e.Graphics.DrawString("****", e.CellStyle.Font, Brushes.Black, e.CellBounds, flags);
                    e.Handled = true;
                }
            }            
        }
    }
}
