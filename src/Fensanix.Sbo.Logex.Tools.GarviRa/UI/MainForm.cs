/*
 * Reads the installer configuration XML stored beside the executable and finds the component
 * descriptor files in the same folder. It then shows one general tab and one tab per system
 * configuration, first merging the available components into each system's component list. Panels
 * report edits through PropertyChanged, which sets the dirty flag and enables Save. Save writes to
 * a ".new" file, then rotates the files so the previous version survives as ".old". The colour of
 * the Production button is the only record of the chosen target environment, and panels read it
 * whenever they are refreshed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration;
using Fensanix.Sbo.Logex.Tools.GarviRa.Properties;
using Fensanix.Sbo.Logex.Tools.GarviRa.UI.ConfigurationPanels;
using Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls;
using Fensanix.Sbo.Logex.Tools.GarviRa.UI.Forms;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI
{
    public partial class MainForm : Fensanix.Foundation.WinGui.Sbo.Form
    {
        /// <summary>
        /// Read only in the constructor, where false hides the Add tab button, so it must be set
        /// before the form is created.
        /// </summary>
        public static bool IsTest = false;
        /// <summary>
        /// SetDirty returns early when the value does not change, so LoadTabs sets this to true
        /// before calling SetDirty(false) to force the Save button into its disabled state.
        /// </summary>
        bool m_isDirty = false;

        /// <summary>
        /// Each tab's Tag holds an object from this graph, so panel edits change it in place and
        /// btnSave_Click serializes it as it is.
        /// </summary>
        FensanixConfiguration m_tordeniaConfig;
        string m_tordeniaConfigFilePath;
        /// <summary>
        /// Filled by BuildFensanixComponentsList from the descriptor files, with the code
        /// dictionary filled in step. AddSystemTab matches system entries against this list by
        /// Code.
        /// </summary>
        List<FensanixComponent> m_fensanixComponents;
        TordeniaDictionary<string, FensanixComponent> m_fensanixComponentsByCode;
        /// <summary>
        /// Set by tcMain_Selected for tabs with non-empty text, and restored by OnTabAddClicked
        /// when adding a system is declined or cancelled.
        /// </summary>
        private int m_lastSelectedTabIndex;

        public MainForm()
        {
            // InitializeComponent must run first because every step below uses the designer
            // controls.
            this.InitializeComponent();

            this.Text = "GarviRa";
            
            pbxLogo.Image = Resources.banner_installer;

            HeaderTitle = "GarviRa";
            SubTitle = "Fensanix Suite for SAP Business One";

            this.txtComputerName.Text = Environment.MachineName;
            // In read mode the key is null when the registry path is missing, and the ternary then
            // leaves the box without text.
            using (var k = GetRegistryKey(false))
            {
                this.txtSystemAssignment.Text = (k != null) ? Convert.ToString(k.GetValue("System")) : null;
            }
            m_tordeniaConfigFilePath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "FensanixInstallConfig.xml");

            // Must run before LoadTabs, because AddSystemTab merges each system against
            // m_fensanixComponents.
            BuildFensanixComponentsList();
            LoadTabs();

            // The tab control's add event and btnAddTab both lead to OnTabAddClicked.
            this.tcMain.OnTabAddClicked += tcMainTabControl_OnTabAddClicked;
            if (!IsTest)
            {
                this.btnAddTab.Visible = false;
            }
            // Only a warning: the form still opens when the runtime check fails.
            if (!RuntimeHelper.IsDotNET46Installed())
            {
                MessageBox.Show(this, "The .NET framework 4.6 is not found. Please make sure it is installed before continuing.", ".NET framework 4.6", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public string HeaderTitle
        {
            get { return this.lblHeaderTitle.Text; }
            set { this.lblHeaderTitle.Text = value; }
        }

        public string SubTitle
        {
            get { return this.txtSubTitle.Text; }
            set { this.txtSubTitle.Text = value; }
        }

        public string SystemAssignment
        {
            get { return this.txtSystemAssignment.Text; }
        }

        /// <summary>
        /// Keeps btnSave.Enabled equal to the dirty flag.
        /// </summary>
        public void SetDirty(bool dirty)
        {
            if (m_isDirty == dirty)
                return;

            // update the the member variable
            m_isDirty = dirty;

            // change the state
            btnSave.Enabled = dirty;
        }

        /// <summary>
        /// base.OnFormClosing runs first, so a cancel set elsewhere skips the prompt. Yes runs the
        /// Save handler directly. If the user then declines in IsValidConfig, m_isDirty stays true
        /// and closing is cancelled. No leaves e.Cancel unchanged, so the form closes without
        /// saving.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel && m_isDirty)
            {
                DialogResult result = MessageBox.Show(this, "You have unsaved changes.\r\n\r\nSave before closing the installer?", "GarviRa", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                switch (result)
                {
                    case DialogResult.Yes:
                        btnSave_Click(null, null);
                        if (m_isDirty)
                        {
                            e.Cancel = true;
                        }
                        break;

                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }

        }

        protected override void OnShown(EventArgs e)
        {
        }

        /// <summary>
        /// The tab's Tag holds the GeneralConfiguration. Edits in the panel raise PropertyChanged,
        /// which marks the form dirty.
        /// </summary>
        void AddGeneralTab(GeneralConfiguration config)
        {
            var tab = this.tcMain.AddNewTab(config.Name, false);
            tab.Tag = config;

            var panel = new GeneralConfigurationPanel(config);
            panel.Dock = DockStyle.Fill;
            panel.PropertyChanged += GuiData_PropertyChanged;
            tab.Controls.Add(panel);

        }

        /// <summary>
        /// Merges the discovered components into config.Components by Code. A matching entry takes
        /// AvailableComponent, InstallMap and InstallName from the descriptor, and a missing one is
        /// appended. Example: descriptors A and B with entries B and C give B updated, C unchanged
        /// and A added, so the list is [B, C, A] before sorting. Parent is set inside the inner
        /// loop, so existing entries get a Parent only when at least one component was discovered.
        /// </summary>
        void AddSystemTab(SystemConfiguration config)
        {
            foreach (var component in m_fensanixComponents)
            {
                bool isMatched = false;

                foreach (var componentConfig in config.Components)
                {
                    componentConfig.Parent = config;
                    if (componentConfig.Code == component.Code)
                    {
                        componentConfig.AvailableComponent = component;
                        componentConfig.InstallMap = component.InstallMap;
                        componentConfig.InstallName = component.InstallName;
                        isMatched = true;
                    }
                }

                if (!isMatched)
                {
                    var newComponentConfig = new FensanixComponentConfiguration();
                    newComponentConfig.Parent = config;
                    newComponentConfig.Code = component.Code;
                    newComponentConfig.AvailableComponent = component;
                    newComponentConfig.InstallMap = component.InstallMap;
                    newComponentConfig.InstallName = component.InstallName;
                    config.Components.Add(newComponentConfig);
                }
            }

            // Array.Sort without a comparer relies on FensanixComponentConfiguration's own
            // ordering. The sorted copy replaces the list before the panel is built, so the panel
            // sees the sorted order.
            var components = new FensanixComponentConfiguration[config.Components.Count];
            config.Components.CopyTo(components, 0);

            Array.Sort(components);
            config.Components = new List<FensanixComponentConfiguration>(components);

            FensanixTabPage newTab = this.tcMain.AddNewTab(config.Name, true);

            newTab.Tag = config;

            var panel = new SystemConfigurationPanel(config);
            // A LightGreen Production button means Production is selected; any other colour means
            // Test.
            panel.RefreshState((this.btnEnvironmentProduction.BackColor == Color.LightGreen) ? InstallEnvironment.Production : InstallEnvironment.Test);
            panel.Dock = DockStyle.Fill;
            // OnAssign writes this system's name to the registry in
            // SystemConfigurationPanel_OnAssign.
            panel.OnAssign += SystemConfigurationPanel_OnAssign;
            panel.PropertyChanged += GuiData_PropertyChanged;
            newTab.Controls.Add(panel);
        }

        private void btnAddTab_Click(object sender, EventArgs e)
        {
            this.OnTabAddClicked();
        }

        /// <summary>
        /// The button colours store the choice. Only the selected tab's panel is refreshed here;
        /// the cast gives null on the general tab, so nothing happens there.
        /// </summary>
        private void btnEnvironmentProduction_Click(object sender, EventArgs e)
        {
            this.btnEnvironmentProduction.BackColor = Color.LightGreen;
            this.btnEnvironmentTest.BackColor = Color.Gray;

            var systemPanel = this.tcMain.SelectedTab.Controls[0] as SystemConfigurationPanel;
            if (systemPanel != null)
            {
                systemPanel.RefreshState(InstallEnvironment.Production);
            }
        }

        /// <summary>
        /// Mirrors the Production handler, with the colours swapped.
        /// </summary>
        private void btnEnvironmentTest_Click(object sender, EventArgs e)
        {
            this.btnEnvironmentProduction.BackColor = Color.Gray;
            this.btnEnvironmentTest.BackColor = Color.LightGreen;

            var systemPanel = this.tcMain.SelectedTab.Controls[0] as SystemConfigurationPanel;
            if (systemPanel != null)
            {
                systemPanel.RefreshState(InstallEnvironment.Test);
            }
        }

        /// <summary>
        /// ValidateChildren first commits pending edits in the child controls, then IsValidConfig
        /// can stop the save.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            this.ValidateChildren();
            
            if (!IsValidConfig("Continue save the configurations?"))
            {
                return;
            }

            //copy config to not ieopardize it, and save only properly in case of an exception and back off to the old one.
            string workingTempFilePath = Path.ChangeExtension(m_tordeniaConfigFilePath, ".new");
            string backOfFilePath = Path.ChangeExtension(m_tordeniaConfigFilePath, ".old");

            // Writing to the ".new" file first leaves the current file and its backup untouched if
            // serialization throws. Example: FensanixInstallConfig.xml is written as
            // FensanixInstallConfig.new and later backed up as FensanixInstallConfig.old.
            FensanixConfiguration.SaveFensanixConfiguration(workingTempFilePath, m_tordeniaConfig);

            // After this sequence, the old file is kept as ".old" and only one backup generation
            // exists. If any step throws, the exception propagates and the dirty flag stays set.
            if (File.Exists(backOfFilePath))
            {
                File.Delete(backOfFilePath);
            }
            if (File.Exists(m_tordeniaConfigFilePath))
            {
                File.Move(m_tordeniaConfigFilePath, backOfFilePath);
            }
            File.Move(workingTempFilePath, m_tordeniaConfigFilePath);

            // Clearing the flag here lets OnFormClosing see that the save succeeded.
            SetDirty(false);
        }

        /// <summary>
        /// Checks only the SBO connections of the general configuration, flagging an Alias,
        /// CompanyDb, SAPPassword or SAPUserName that is null or whitespace. Warnings are keyed by
        /// field, so each message appears once. Example: two connections without an alias and one
        /// without a database give two lines. The method returns true when there is nothing to
        /// report or the user picks Yes; No is the default button.
        /// </summary>
        private bool IsValidConfig(string question)
        {
            var warningsDictionary = new TordeniaDictionary<string, string>();

            for (int i = 0; i < m_tordeniaConfig.GeneralConfiguration.SboConnectionConfigurations.Count; i++)
            {
                if (m_tordeniaConfig.GeneralConfiguration.SboConnectionConfigurations[i].Alias == null || string.IsNullOrEmpty(m_tordeniaConfig.GeneralConfiguration.SboConnectionConfigurations[i].Alias.Trim()))
                {
                    if (!warningsDictionary.ContainsKey("Alias"))
                        warningsDictionary.Add("Alias", "There is a connection with missing alias name(s).");
                }
                if (m_tordeniaConfig.GeneralConfiguration.SboConnectionConfigurations[i].CompanyDb == null || string.IsNullOrEmpty(m_tordeniaConfig.GeneralConfiguration.SboConnectionConfigurations[i].CompanyDb.Trim()))
                {
                    if (!warningsDictionary.ContainsKey("CompanyDb"))
                        warningsDictionary.Add("CompanyDb", "There is a connection with missing database name(s).");
                }
                if (m_tordeniaConfig.GeneralConfiguration.SboConnectionConfigurations[i].SAPPassword == null || string.IsNullOrEmpty(m_tordeniaConfig.GeneralConfiguration.SboConnectionConfigurations[i].SAPPassword.Trim()))
                {
                    if (!warningsDictionary.ContainsKey("SAPPassword"))
                        warningsDictionary.Add("SAPPassword", "There is a connection with missing SAP Password(s).");
                }
                if (m_tordeniaConfig.GeneralConfiguration.SboConnectionConfigurations[i].SAPUserName == null || string.IsNullOrEmpty(m_tordeniaConfig.GeneralConfiguration.SboConnectionConfigurations[i].SAPUserName.Trim()))
                {
                    if (!warningsDictionary.ContainsKey("SAPUserName"))
                        warningsDictionary.Add("SAPUserName", "There is a connection with missing SAP Userame(s).");
                }
            }


            string message = "";
            if (warningsDictionary.Count > 0)
            {
                foreach (KeyValuePair<string, string> warning in warningsDictionary)
                {
                    message += warning.Value + "\r\n";
                }
            }
            if (!string.IsNullOrEmpty(message))
            {
                if (MessageBox.Show(this, message + "This can cause problems during the install.\r\n\r\n" + question, "GarviRa", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Every "Fensanix.*.Component.xml" file in the executable's folder is parsed.
        /// SourceDirectory is the subfolder named by the component's Code. The empty catch skips a
        /// file that fails to read or parse, and the rest still load.
        /// </summary>
        void BuildFensanixComponentsList()
        {
            m_fensanixComponents = new List<FensanixComponent>();
            m_fensanixComponentsByCode = new TordeniaDictionary<string, FensanixComponent>();

            foreach (var file in Directory.GetFiles(Path.GetDirectoryName(Application.ExecutablePath), "Fensanix.*.Component.xml"))
            {
                try
                {
                    FensanixComponent component = XmlHelper.ReadXml<FensanixComponent>(File.ReadAllText(file));
                    component.SourceDirectory = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), component.Code);
                    m_fensanixComponents.Add(component);
                    m_fensanixComponentsByCode.Add(component.Code, component);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Read mode returns null when SOFTWARE\Fensanix\AllInOne under HKLM is missing; write mode
        /// creates the missing keys.
        /// </summary>
        private Microsoft.Win32.RegistryKey GetRegistryKey(bool writeable)
        {
            // The intermediate keys are disposed here. The returned AllInOne key belongs to the
            // caller, who disposes it with using. Write-mode failures surface as exceptions, which
            // SystemConfigurationPanel_OnAssign catches.
            using (var software = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE", writeable))
            {
                using (var fensanix = (writeable ? software.CreateSubKey("Fensanix") : software.OpenSubKey("Fensanix")))
                {
                    if (fensanix == null)
                        return null;

                    return (writeable ? fensanix.CreateSubKey("AllInOne") : fensanix.OpenSubKey("AllInOne"));
                }
            }
        }

        /// <summary>
        /// Shared by the general and system panels: any property change marks unsaved work.
        /// </summary>
        void GuiData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.SetDirty(true);
        }

        /// <summary>
        /// The file is loaded only while no configuration is held. When it has no general section,
        /// a "General" one is created and linked to the root through Parent.
        /// </summary>
        void LoadTabs()
        {
            if (m_tordeniaConfig == null)
            {
                m_tordeniaConfig = FensanixConfiguration.LoadFensanixConfiguration(m_tordeniaConfigFilePath);

                if (m_tordeniaConfig.GeneralConfiguration == null)
                {
                    m_tordeniaConfig.GeneralConfiguration = new GeneralConfiguration("General");
                    m_tordeniaConfig.GeneralConfiguration.Parent = m_tordeniaConfig;
                }
            }

            AddGeneralTab(m_tordeniaConfig.GeneralConfiguration);
            foreach (var sc in m_tordeniaConfig.SystemConfigurations)
            {
                // Parent is linked before AddSystemTab, which sets Parent on each component entry
                // to this system.
                sc.Parent = m_tordeniaConfig;
                AddSystemTab(sc);
            }
            btnEnvironmentProduction.PerformClick();
            // Resetting after the merge means components added by AddSystemTab during loading do
            // not count as unsaved changes.
            m_isDirty = true;
            this.SetDirty(false);
        }

        /// <summary>
        /// If validation is declined, the previous tab selection comes back. An empty or whitespace
        /// name shows a message and calls this method again, so the dialog reopens until the user
        /// gives a name or cancels.
        /// </summary>
        void OnTabAddClicked()
        {
            if (!this.IsValidConfig("Do you want to continue?"))
            {
                this.tcMain.SelectedIndex = m_lastSelectedTabIndex;
                return;
            }

            using (InputDialog dialog = new InputDialog())
            {
                dialog.Text = "New system";
                var result = dialog.ShowDialog(this, "System name:");
                if (result == DialogResult.OK)
                {
                    if (!string.IsNullOrWhiteSpace(dialog.Value))
                    {
                        SystemConfiguration newConfig = new SystemConfiguration(dialog.Value);
                        // New systems default to a "Fensanix" folder under Program Files.
                        newConfig.InstallDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Fensanix");

                        // Starts empty, so AddSystemTab fills it with an entry for every
                        // discovered component.
                        newConfig.Components = new List<FensanixComponentConfiguration>();
                        newConfig.Parent = m_tordeniaConfig;
                        AddSystemTab(newConfig);
                    }
                    else
                    {
                        MessageBox.Show(this, "System name cannot be empty", "GarviRa", MessageBoxButtons.OK);
                        OnTabAddClicked();
                    }
                }
                else
                {
                    this.tcMain.SelectedIndex = m_lastSelectedTabIndex;

                }
            }
        }

        /// <summary>
        /// The panel's system Name goes into the "System" value of the writable key. The text box
        /// changes only after that write succeeds.
        /// </summary>
        void SystemConfigurationPanel_OnAssign(object sender, EventArgs e)
        {
            try
            {
                var config = ((SystemConfigurationPanel)sender).Configuration;

                using (var k = GetRegistryKey(true))
                {
                    k.SetValue("System", config.Name);
                }

                this.txtSystemAssignment.Text = config.Name;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Assigning system failed:\r\n\r\n" + ExceptionHelper.Format(ex, CultureInfo.CurrentUICulture), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void tcMainTabControl_OnTabAddClicked(object sender, EventArgs e)
        {
            this.OnTabAddClicked();
        }

        /// <summary>
        /// Anything but OK keeps the tab. On OK the only change here is clearing Parent on the
        /// tab's SystemConfiguration.
        /// </summary>
        void tcMain_OnTabClosing(object sender, FensanixTabControl.TabCloseEventArgs e)
        {
            e.Cancel = (MessageBox.Show(this, "Remove system '" + e.SelectedTab.Text.TrimEnd() + "' from the configuration ?", Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK);

            if (!e.Cancel)
            {
                ((SystemConfiguration)e.SelectedTab.Tag).Parent = null;
            }
        }

        /// <summary>
        /// The index is remembered only for tabs with text. Validation and the environment refresh
        /// run only for the tab at index 1. If validation is declined, selection jumps to tab 0,
        /// but the panel on the tab is still refreshed.
        /// </summary>
        private void tcMain_Selected(object sender, TabControlEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.TabPage.Text))
            {
                m_lastSelectedTabIndex = e.TabPageIndex;
            }

            if (e.TabPage.Controls.Count > 0 && e.TabPageIndex == 1)
            {
                if (!IsValidConfig("Do you want to continue?"))
                {
                    this.tcMain.SelectedIndex = 0;
                }
                var systemPanel = e.TabPage.Controls[0] as SystemConfigurationPanel;
                if (systemPanel != null)
                {
                    systemPanel.RefreshState((this.btnEnvironmentProduction.BackColor == Color.LightGreen) ? InstallEnvironment.Production : InstallEnvironment.Test);
                }
            }
        }
    }
}
