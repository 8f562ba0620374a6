namespace Fensanix.Sbo.Logex.Gui.Controls
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;

    using Fensanix.Foundation.Diagnostics;

    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.WinGui;
    using Fensanix.Foundation.WinGui.Sbo;
    using Fensanix.Foundation.CommonUI;
    using Fensanix.Foundation.SboGui.Controls;
    
    using Fensanix.Sbo.Logex.Data;
    using Fensanix.Sbo.Logex.Data.Providers;
    using Fensanix.Sbo.Logex.Data.DataObjects;
    using Sbo.Logex.Gui.Controls.LookUp;

    public class CycleCountSelectLocationsControl : BaseUserControl
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbWarehouse;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblWarehouse;
        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbZone;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblZone;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnSelectLocations;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnClose;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbPickLocations;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbNonPickLocation;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbReceptionDock;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbShippingDock;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbProductionLines;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblUser;
        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbUser;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtLocationFrom;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblLocationFrom;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbRemoveCount;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbRemoveLock;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbOnlyWhenRequirementsAreMet;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblLocationTo;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtLocationTo;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblItemGroup;
        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbItemGroup;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblItem;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblItemCodeTo;
        private ItemLookupEditor m_luItemFrom;
        private ItemLookupEditor m_luItemTo;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtJobName;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblJobName;

        public CycleCountSelectLocationsControl()
        {
            this.InitializeComponent();
            this.m_luItemFrom.OnlyInventoryItems = true;
            this.m_luItemTo.OnlyInventoryItems = true;
            this.m_luItemFrom.FilterOnVisibleItemGroups = true;
            this.m_luItemTo.FilterOnVisibleItemGroups = true;
        }

        public override Foundation.Globalization.Localizer ScreenLocalizer 
        {
            get
            {
                return base.ScreenLocalizer;
            }
            set
            {                
                base.ScreenLocalizer = value;
                if (Parent is Fensanix.Foundation.WinGui.Sbo.Form)
                {
                    ((Fensanix.Foundation.WinGui.Sbo.Form)Parent).LocalizationKey = "Logex.AddOn.CycleCountSelectLocationsControl";
                }
            }
        }

        public override void LoadData(TordeniaDbConnection connection)
        {
            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                LoadJobName(dbConn);
                LoadWarehouseCombo(dbConn);
                LoadUserCombo(dbConn);
                LoadItemGroupCombo(dbConn);
            }            
        }

        private void LoadJobName(TordeniaDbConnection dbConn)
        {
            var provider = new TordeniaCycleCountLogProvider(dbConn);
            this.m_txtJobName.Text = provider.GetJobName(dbConn.ConnectionStringObject.UserName);
            this.m_lblJobName.Visible = provider.GetJobNameFieldVisibility();
            this.m_txtJobName.Visible = provider.GetJobNameFieldVisibility();
        }

        private void LoadWarehouseCombo(TordeniaDbConnection connection)
        {
            TordeniaOseWarehouseProvider prodSrc = new TordeniaOseWarehouseProvider(connection);

            m_cmbWarehouse.Items.Clear();
            m_cmbWarehouse.Items.Add(new ComboBoxItemCodeName("", ""));

            using (var wrhsRecordset = prodSrc.GetAllOseWarehousesNotCancelled(true))
            {
                while (!wrhsRecordset.EoF)
                {
                    this.m_cmbWarehouse.Items.Add(new ComboBoxItemCodeName(wrhsRecordset.Code, wrhsRecordset.Name));
                    wrhsRecordset.MoveNext();
                }
            }

            if (this.m_cmbWarehouse.Items.Count > 0)
            {
                this.m_cmbWarehouse.SelectedIndex = 0;
            }
        }

        private void LoadZoneCombo()
        {
            m_cmbZone.Items.Clear();
            m_cmbZone.Items.Add(new ComboBoxItemCodeName("", ""));

            if (m_cmbWarehouse.SelectedItem != null)
            {
                string warehouseCode = ((ComboBoxItemCodeName)m_cmbWarehouse.SelectedItem).Code;
                if (!string.IsNullOrEmpty(warehouseCode))
                {
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                    {
                        string query = SboCommands.GetQueryGetZonesForWarehouse(warehouseCode, dbConn.DbCultureInfo);
                        using (var recordSet = SboRecordsetHelper.RunQuery(s_log, query, dbConn))
                        {
                            while (!recordSet.EoF)
                            {
                                m_cmbZone.Items.Add(new ComboBoxItemCodeName(recordSet.GetTypedValue<string>("Code"), recordSet.GetTypedValue<string>("Name")));
                                recordSet.MoveNext();
                            }
                        }
                    }
                }
            }

            
            if (this.m_cmbZone.Items.Count > 0)
            {
                this.m_cmbZone.SelectedIndex = 0;
            }
        }

        private void LoadItemGroupCombo(TordeniaDbConnection connection)
        {
            this.m_cmbItemGroup.Items.Clear();
            this.m_cmbItemGroup.Items.Add(new ComboBoxItemKeyName(-99, string.Empty));

            if (LogexGuiData.GI.VisibleItemGroups.Count > 0)
            {
                foreach (int key in LogexGuiData.GI.VisibleItemGroups.Keys)
                {
                    this.m_cmbItemGroup.Items.Add(new ComboBoxItemKeyName(key, LogexGuiData.GI.VisibleItemGroups[key]));
                }
            }
            else
            {
                string query = Fensanix.Sbo.Logex.Gui.SboCommands.GetAllItemGroups(connection.DbTool);

                using (var recordSet = SboRecordsetHelper.RunQuery(s_log, query, connection))
                {
                    while (!recordSet.EoF)
                    {
                        this.m_cmbItemGroup.Items.Add(new ComboBoxItemKeyName(recordSet.GetTypedValue<int>("ItmsGrpCod"), recordSet.GetTypedValue<string>("ItmsGrpNam")));
                        recordSet.MoveNext();
                    }
                }
            }

            if (this.m_cmbItemGroup.Items.Count > 0)
            {
                this.m_cmbItemGroup.SelectedIndex = 0;
            }
        }

        private void LoadUserCombo(TordeniaDbConnection connection)
        {
            m_cmbUser.Items.Clear();
            m_cmbUser.Items.Add(new ComboBoxItemCodeName("", ""));

            string query = Fensanix.Sbo.Logex.Gui.SboCommands.GetQueryGetUser(true, connection.DbCultureInfo);

            using (var recordSet = SboRecordsetHelper.RunQuery(s_log, query, connection))
            {
                while (!recordSet.EoF)
                {
                    this.m_cmbUser.Items.Add(new ComboBoxItemKeyName(recordSet.GetTypedValue<int>("INTERNAL_K"), recordSet.GetTypedValue<string>("U_NAME")));
                    recordSet.MoveNext();
                }
            }

            if (this.m_cmbUser.Items.Count > 0)
            {
                this.m_cmbUser.SelectedIndex = 0;
            }
        }

        private void m_btnSelectLocations_Click(object sender, EventArgs e)
        {
            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                var registrationProvider = new TordeniaCycleCountRegistrationProvider(dbConn);
                var isOpenRegistration = registrationProvider.OpenRegistrations(null);

                if (isOpenRegistration)
                {
                    var result = Fensanix.Foundation.WinGui.Sbo.MessageBox.Show(ScreenLocalizer, "Logex.AddOn.CycleCountSelectLocationsControl.StillOpenRegistrations.Text", "Logex.AddOn.CycleCountSelectLocationsControl.StillOpenRegistrations.Caption", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if (result == DialogResult.No)
                    {
                        return;
                    }
                }

                using (new CursorHelper(Cursors.WaitCursor))
                {   
                    TordeniaCycleCountProvider cycleCountProvider = new TordeniaCycleCountProvider(dbConn);

                    CycleCountSelectLocationInfo info = new CycleCountSelectLocationInfo();
                    info.LocationFrom = this.m_txtLocationFrom.Text;
                    info.LocationTo = this.m_txtLocationTo.Text;
                    info.NonPickLocations = this.m_chbNonPickLocation.Checked;
                    info.PickLocations = this.m_chbPickLocations.Checked;
                    info.ProductionLines = this.m_chbProductionLines.Checked;
                    info.ReceptionDock = this.m_chbReceptionDock.Checked;
                    info.RemoveCount = this.m_chbRemoveCount.Checked;
                    info.RemoveLock = this.m_chbRemoveLock.Checked;
                    info.ShippingDock = this.m_chbShippingDock.Checked;
                    info.OnlyWhenRequirementsAreMet = m_chbOnlyWhenRequirementsAreMet.Checked;
                    info.TordeniaWarehouse = m_cmbWarehouse.SelectedItem == null ? null : ((ComboBoxItemCodeName)m_cmbWarehouse.SelectedItem).Code;
                    info.Zone = m_cmbZone.SelectedItem == null ? null : ((ComboBoxItemCodeName)m_cmbZone.SelectedItem).Code;
                    info.User = this.m_cmbUser.SelectedItem is ComboBoxItemKeyName ? ((ComboBoxItemKeyName)this.m_cmbUser.SelectedItem).Key : (int?)null;
                    info.ItemGroup = this.m_cmbItemGroup.SelectedItem is ComboBoxItemKeyName && m_cmbItemGroup.SelectedIndex > 0 ? ((ComboBoxItemKeyName)this.m_cmbItemGroup.SelectedItem).Key : (int?)null;
                    info.ItemCodeFrom = this.m_luItemFrom.ItemCode;
                    info.ItemCodeTo = this.m_luItemTo.ItemCode;

                    if (String.IsNullOrEmpty(info.TordeniaWarehouse))
                    {
                        info.SboWarehouses = LogexGuiData.GI.VisibleSboWarehouses.Keys;
                    }

                    cycleCountProvider.SelectLocationsToCount(info, this.m_txtJobName.Text);                    
                }
            }

            Fensanix.Foundation.WinGui.Sbo.MessageBox.Show(ScreenLocalizer, "Logex.AddOn.CycleCountSelectLocationsControl.UpdateDone.Text", "Logex.AddOn.CycleCountSelectLocationsControl.UpdateDone.Caption", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void m_btnClose_Click(object sender, EventArgs e)
        {
            this.ParentForm.Close();
        }

        private void m_cmbWarehouse_SelectionChangeCommitted(object sender, EventArgs e)
        {
            LoadZoneCombo();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_cmbWarehouse = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblWarehouse = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbZone = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblZone = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_btnSelectLocations = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnClose = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_chbPickLocations = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_chbNonPickLocation = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_chbReceptionDock = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_chbShippingDock = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_chbProductionLines = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_lblUser = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbUser = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_txtLocationFrom = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblLocationFrom = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_chbRemoveCount = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_chbRemoveLock = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_chbOnlyWhenRequirementsAreMet = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_lblLocationTo = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtLocationTo = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblItemGroup = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbItemGroup = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblItem = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblItemCodeTo = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_luItemFrom = new Sbo.Logex.Gui.Controls.LookUp.ItemLookupEditor();
            this.m_luItemTo = new Sbo.Logex.Gui.Controls.LookUp.ItemLookupEditor();
            this.m_txtJobName = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblJobName = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.SuspendLayout();
            // 
            // m_cmbWarehouse
            // 
            this.m_cmbWarehouse.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbWarehouse.BackColor = System.Drawing.Color.White;
            this.m_cmbWarehouse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbWarehouse.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbWarehouse.FormattingEnabled = true;
            this.m_cmbWarehouse.LinkedLabelID = null;
            this.m_cmbWarehouse.Location = new System.Drawing.Point(205, 88);
            this.m_cmbWarehouse.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbWarehouse.Name = "m_cmbWarehouse";
            this.m_cmbWarehouse.Size = new System.Drawing.Size(368, 21);
            this.m_cmbWarehouse.TabIndex = 6;
            this.m_cmbWarehouse.SelectionChangeCommitted += new System.EventHandler(this.m_cmbWarehouse_SelectionChangeCommitted);
            // 
            // m_lblWarehouse
            // 
            this.m_lblWarehouse.LocalizationKey = "Logex.AddOn.CycleCountSelectLocationsControl.LblWarehouse";
            this.m_lblWarehouse.Location = new System.Drawing.Point(7, 89);
            this.m_lblWarehouse.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblWarehouse.Name = "m_lblWarehouse";
            this.m_lblWarehouse.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblWarehouse.Size = new System.Drawing.Size(203, 20);
            this.m_lblWarehouse.TabIndex = 4;
            this.m_lblWarehouse.Text = "Warehouse";
            this.m_lblWarehouse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbZone
            // 
            this.m_cmbZone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbZone.BackColor = System.Drawing.Color.White;
            this.m_cmbZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbZone.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbZone.FormattingEnabled = true;
            this.m_cmbZone.LinkedLabelID = null;
            this.m_cmbZone.Location = new System.Drawing.Point(205, 115);
            this.m_cmbZone.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbZone.Name = "m_cmbZone";
            this.m_cmbZone.Size = new System.Drawing.Size(368, 21);
            this.m_cmbZone.TabIndex = 7;
            // 
            // m_lblZone
            // 
            this.m_lblZone.LocalizationKey = "Logex.AddOn.CycleCountSelectLocationsControl.LblZone";
            this.m_lblZone.Location = new System.Drawing.Point(7, 116);
            this.m_lblZone.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblZone.Name = "m_lblZone";
            this.m_lblZone.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblZone.Size = new System.Drawing.Size(203, 20);
            this.m_lblZone.TabIndex = 6;
            this.m_lblZone.Text = "Zone";
            this.m_lblZone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_btnSelectLocations
            // 
            this.m_btnSelectLocations.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnSelectLocations.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnSelectLocations.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnSelectLocations.Image = null;
            this.m_btnSelectLocations.LocalizationKey = "Logex.AddOn.CycleCountSelectLocationsControl.BtnSelectLocations";
            this.m_btnSelectLocations.Location = new System.Drawing.Point(333, 312);
            this.m_btnSelectLocations.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnSelectLocations.Name = "m_btnSelectLocations";
            this.m_btnSelectLocations.Size = new System.Drawing.Size(119, 23);
            this.m_btnSelectLocations.TabIndex = 13;
            this.m_btnSelectLocations.Text = "Update";
            this.m_btnSelectLocations.UseVisualStyleBackColor = true;
            this.m_btnSelectLocations.Click += new System.EventHandler(this.m_btnSelectLocations_Click);
            // 
            // m_btnClose
            // 
            this.m_btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnClose.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnClose.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnClose.Image = null;
            this.m_btnClose.LocalizationKey = "Logex.AddOn.CycleCountSelectLocationsControl.BtnClose";
            this.m_btnClose.Location = new System.Drawing.Point(455, 312);
            this.m_btnClose.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Size = new System.Drawing.Size(119, 23);
            this.m_btnClose.TabIndex = 14;
            this.m_btnClose.Text = "_Close";
            this.m_btnClose.UseVisualStyleBackColor = true;
            this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
            // 
            // m_chbPickLocations
            // 
            this.m_chbPickLocations.AutoSize = true;
            this.m_chbPickLocations.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbPickLocations.LocalizationKey = "Logex.AddOn.CycleCountControl.ChbPickLocations";
            this.m_chbPickLocations.Location = new System.Drawing.Point(10, 3);
            this.m_chbPickLocations.Name = "m_chbPickLocations";
            this.m_chbPickLocations.Size = new System.Drawing.Size(89, 17);
            this.m_chbPickLocations.TabIndex = 0;
            this.m_chbPickLocations.Text = "Pick locations";
            this.m_chbPickLocations.UseVisualStyleBackColor = true;
            // 
            // m_chbNonPickLocation
            // 
            this.m_chbNonPickLocation.AutoSize = true;
            this.m_chbNonPickLocation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbNonPickLocation.LocalizationKey = "Logex.AddOn.CycleCountControl.ChbNonPickLocations";
            this.m_chbNonPickLocation.Location = new System.Drawing.Point(169, 3);
            this.m_chbNonPickLocation.Name = "m_chbNonPickLocation";
            this.m_chbNonPickLocation.Size = new System.Drawing.Size(111, 17);
            this.m_chbNonPickLocation.TabIndex = 1;
            this.m_chbNonPickLocation.Text = "Non pick locations";
            this.m_chbNonPickLocation.UseVisualStyleBackColor = true;
            // 
            // m_chbReceptionDock
            // 
            this.m_chbReceptionDock.AutoSize = true;
            this.m_chbReceptionDock.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbReceptionDock.LocalizationKey = "Logex.AddOn.CycleCountControl.ChbReceptionDock";
            this.m_chbReceptionDock.Location = new System.Drawing.Point(10, 26);
            this.m_chbReceptionDock.Name = "m_chbReceptionDock";
            this.m_chbReceptionDock.Size = new System.Drawing.Size(99, 17);
            this.m_chbReceptionDock.TabIndex = 2;
            this.m_chbReceptionDock.Text = "Reception dock";
            this.m_chbReceptionDock.UseVisualStyleBackColor = true;
            // 
            // m_chbShippingDock
            // 
            this.m_chbShippingDock.AutoSize = true;
            this.m_chbShippingDock.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbShippingDock.LocalizationKey = "Logex.AddOn.CycleCountControl.ChbShippingDock";
            this.m_chbShippingDock.Location = new System.Drawing.Point(169, 26);
            this.m_chbShippingDock.Name = "m_chbShippingDock";
            this.m_chbShippingDock.Size = new System.Drawing.Size(91, 17);
            this.m_chbShippingDock.TabIndex = 3;
            this.m_chbShippingDock.Text = "Shipping dock";
            this.m_chbShippingDock.UseVisualStyleBackColor = true;
            // 
            // m_chbProductionLines
            // 
            this.m_chbProductionLines.AutoSize = true;
            this.m_chbProductionLines.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbProductionLines.LocalizationKey = "Logex.AddOn.CycleCountControl.ChbProductionLines";
            this.m_chbProductionLines.Location = new System.Drawing.Point(333, 26);
            this.m_chbProductionLines.Name = "m_chbProductionLines";
            this.m_chbProductionLines.Size = new System.Drawing.Size(98, 17);
            this.m_chbProductionLines.TabIndex = 4;
            this.m_chbProductionLines.Text = "Production lines";
            this.m_chbProductionLines.UseVisualStyleBackColor = true;
            // 
            // m_lblUser
            // 
            this.m_lblUser.LocalizationKey = "Logex.AddOn.CycleCountSelectLocationsControl.LblUser";
            this.m_lblUser.Location = new System.Drawing.Point(7, 172);
            this.m_lblUser.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblUser.Name = "m_lblUser";
            this.m_lblUser.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblUser.Size = new System.Drawing.Size(203, 20);
            this.m_lblUser.TabIndex = 6;
            this.m_lblUser.Text = "User";
            this.m_lblUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbUser
            // 
            this.m_cmbUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbUser.BackColor = System.Drawing.Color.White;
            this.m_cmbUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbUser.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbUser.FormattingEnabled = true;
            this.m_cmbUser.LinkedLabelID = null;
            this.m_cmbUser.Location = new System.Drawing.Point(205, 171);
            this.m_cmbUser.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbUser.Name = "m_cmbUser";
            this.m_cmbUser.Size = new System.Drawing.Size(368, 21);
            this.m_cmbUser.TabIndex = 10;
            // 
            // m_txtLocationFrom
            // 
            this.m_txtLocationFrom.BackColor = System.Drawing.Color.White;
            this.m_txtLocationFrom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtLocationFrom.Location = new System.Drawing.Point(205, 142);
            this.m_txtLocationFrom.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtLocationFrom.MaxLength = 50;
            this.m_txtLocationFrom.Multiline = true;
            this.m_txtLocationFrom.Name = "m_txtLocationFrom";
            this.m_txtLocationFrom.Size = new System.Drawing.Size(167, 20);
            this.m_txtLocationFrom.TabIndex = 8;           
            // 
            // m_lblLocationFrom
            // 
            this.m_lblLocationFrom.LocalizationKey = "Logex.AddOn.CycleCountControl.LblLocationFrom";
            this.m_lblLocationFrom.Location = new System.Drawing.Point(6, 142);
            this.m_lblLocationFrom.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblLocationFrom.Name = "m_lblLocationFrom";
            this.m_lblLocationFrom.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblLocationFrom.Size = new System.Drawing.Size(205, 20);
            this.m_lblLocationFrom.TabIndex = 11;
            this.m_lblLocationFrom.Text = "Location From";
            this.m_lblLocationFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_chbRemoveCount
            // 
            this.m_chbRemoveCount.AutoSize = true;
            this.m_chbRemoveCount.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbRemoveCount.LocalizationKey = "Logex.AddOn.CycleCountControl.ChbRemoveCount";
            this.m_chbRemoveCount.Location = new System.Drawing.Point(9, 262);
            this.m_chbRemoveCount.Name = "m_chbRemoveCount";
            this.m_chbRemoveCount.Size = new System.Drawing.Size(204, 17);
            this.m_chbRemoveCount.TabIndex = 11;
            this.m_chbRemoveCount.Text = "Remove count from selected locations";
            this.m_chbRemoveCount.UseVisualStyleBackColor = true;
            // 
            // m_chbRemoveLock
            // 
            this.m_chbRemoveLock.AutoSize = true;
            this.m_chbRemoveLock.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbRemoveLock.LocalizationKey = "Logex.AddOn.CycleCountControl.ChbRemoveLock";
            this.m_chbRemoveLock.Location = new System.Drawing.Point(9, 285);
            this.m_chbRemoveLock.Name = "m_chbRemoveLock";
            this.m_chbRemoveLock.Size = new System.Drawing.Size(202, 17);
            this.m_chbRemoveLock.TabIndex = 12;
            this.m_chbRemoveLock.Text = "Remove locks from selected locations";
            this.m_chbRemoveLock.UseVisualStyleBackColor = true;
            // 
            // m_chbOnlyWhenRequirementsAreMet
            // 
            this.m_chbOnlyWhenRequirementsAreMet.AutoSize = true;
            this.m_chbOnlyWhenRequirementsAreMet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbOnlyWhenRequirementsAreMet.LocalizationKey = "Logex.AddOn.CycleCountControl.ChbOnlyWhenRequirementsAreMet";
            this.m_chbOnlyWhenRequirementsAreMet.Location = new System.Drawing.Point(10, 58);
            this.m_chbOnlyWhenRequirementsAreMet.Name = "m_chbOnlyWhenRequirementsAreMet";
            this.m_chbOnlyWhenRequirementsAreMet.Size = new System.Drawing.Size(232, 17);
            this.m_chbOnlyWhenRequirementsAreMet.TabIndex = 5;
            this.m_chbOnlyWhenRequirementsAreMet.Text = "Only when cycle count requirements are met";
            this.m_chbOnlyWhenRequirementsAreMet.UseVisualStyleBackColor = true;
            // 
            // m_lblLocationTo
            // 
            this.m_lblLocationTo.LocalizationKey = "Logex.AddOn.CycleCountControl.LblLocationTo";
            this.m_lblLocationTo.Location = new System.Drawing.Point(372, 143);
            this.m_lblLocationTo.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblLocationTo.MaximumSize = new System.Drawing.Size(36, 20);
            this.m_lblLocationTo.Name = "m_lblLocationTo";
            this.m_lblLocationTo.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblLocationTo.Size = new System.Drawing.Size(36, 20);
            this.m_lblLocationTo.TabIndex = 13;
            this.m_lblLocationTo.Text = "To";
            this.m_lblLocationTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtLocationTo
            // 
            this.m_txtLocationTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtLocationTo.BackColor = System.Drawing.Color.White;
            this.m_txtLocationTo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtLocationTo.Location = new System.Drawing.Point(408, 142);
            this.m_txtLocationTo.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtLocationTo.MaxLength = 50;
            this.m_txtLocationTo.Multiline = true;
            this.m_txtLocationTo.Name = "m_txtLocationTo";
            this.m_txtLocationTo.Size = new System.Drawing.Size(165, 20);
            this.m_txtLocationTo.TabIndex = 9;
            // 
            // m_lblItemGroup
            // 
            this.m_lblItemGroup.LocalizationKey = "Logex.AddOn.CycleCountSelectLocationsControl.LblItemGroup";
            this.m_lblItemGroup.Location = new System.Drawing.Point(7, 200);
            this.m_lblItemGroup.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblItemGroup.Name = "m_lblItemGroup";
            this.m_lblItemGroup.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblItemGroup.Size = new System.Drawing.Size(203, 20);
            this.m_lblItemGroup.TabIndex = 6;
            this.m_lblItemGroup.Text = "Item group";
            this.m_lblItemGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbItemGroup
            // 
            this.m_cmbItemGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbItemGroup.BackColor = System.Drawing.Color.White;
            this.m_cmbItemGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbItemGroup.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbItemGroup.FormattingEnabled = true;
            this.m_cmbItemGroup.LinkedLabelID = null;
            this.m_cmbItemGroup.Location = new System.Drawing.Point(205, 199);
            this.m_cmbItemGroup.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbItemGroup.Name = "m_cmbItemGroup";
            this.m_cmbItemGroup.Size = new System.Drawing.Size(368, 21);
            this.m_cmbItemGroup.TabIndex = 10;
            // 
            // m_lblItem
            // 
            this.m_lblItem.LocalizationKey = "Logex.AddOn.CycleCountControl.LblItemFrom";
            this.m_lblItem.Location = new System.Drawing.Point(6, 227);
            this.m_lblItem.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblItem.Name = "m_lblItem";
            this.m_lblItem.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblItem.Size = new System.Drawing.Size(205, 20);
            this.m_lblItem.TabIndex = 11;
            this.m_lblItem.Text = "Item From";
            this.m_lblItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblItemCodeTo
            // 
            this.m_lblItemCodeTo.LocalizationKey = "Logex.AddOn.CycleCountControl.LblLocationTo";
            this.m_lblItemCodeTo.Location = new System.Drawing.Point(372, 228);
            this.m_lblItemCodeTo.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblItemCodeTo.MaximumSize = new System.Drawing.Size(36, 20);
            this.m_lblItemCodeTo.Name = "m_lblItemCodeTo";
            this.m_lblItemCodeTo.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblItemCodeTo.Size = new System.Drawing.Size(36, 20);
            this.m_lblItemCodeTo.TabIndex = 13;
            this.m_lblItemCodeTo.Text = "To";
            this.m_lblItemCodeTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_luItemFrom
            // 
            this.m_luItemFrom.BackColor = System.Drawing.Color.White;
            this.m_luItemFrom.Description = null;
            this.m_luItemFrom.ExtendedWhereClause = null;
            this.m_luItemFrom.ItemCode = null;
            this.m_luItemFrom.ItemName = null;
            this.m_luItemFrom.Key = null;
            this.m_luItemFrom.LineNum = null;
            this.m_luItemFrom.Location = new System.Drawing.Point(205, 228);
            this.m_luItemFrom.Name = "m_luItemFrom";
            this.m_luItemFrom.ObjType = "4";
            this.m_luItemFrom.OnlyInventoryItems = null;
            this.m_luItemFrom.OnlyPurchaseItems = null;
            this.m_luItemFrom.OnlySalesItems = null;
            this.m_luItemFrom.Size = new System.Drawing.Size(164, 20);
            this.m_luItemFrom.TabIndex = 15;
            // 
            // m_luItemTo
            // 
            this.m_luItemTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_luItemTo.BackColor = System.Drawing.Color.White;
            this.m_luItemTo.Description = null;
            this.m_luItemTo.ExtendedWhereClause = null;
            this.m_luItemTo.ItemCode = null;
            this.m_luItemTo.ItemName = null;
            this.m_luItemTo.Key = null;
            this.m_luItemTo.LineNum = null;
            this.m_luItemTo.Location = new System.Drawing.Point(408, 228);
            this.m_luItemTo.Name = "m_luItemTo";
            this.m_luItemTo.ObjType = "4";
            this.m_luItemTo.OnlyInventoryItems = null;
            this.m_luItemTo.OnlyPurchaseItems = null;
            this.m_luItemTo.OnlySalesItems = null;
            this.m_luItemTo.Size = new System.Drawing.Size(164, 20);
            this.m_luItemTo.TabIndex = 15;
            // 
            // m_txtJobName
            // 
            this.m_txtJobName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtJobName.BackColor = System.Drawing.Color.White;
            this.m_txtJobName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtJobName.Location = new System.Drawing.Point(409, 2);
            this.m_txtJobName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtJobName.MaxLength = 50;
            this.m_txtJobName.Multiline = true;
            this.m_txtJobName.Name = "m_txtJobName";
            this.m_txtJobName.Size = new System.Drawing.Size(164, 20);
            this.m_txtJobName.TabIndex = 16;
            this.m_txtJobName.Visible = false;
            // 
            // m_lblJobName
            // 
            this.m_lblJobName.LocalizationKey = "Logex.AddOn.CycleCountSelectLocationsControl.LblJobName";
            this.m_lblJobName.Location = new System.Drawing.Point(333, 2);
            this.m_lblJobName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblJobName.Name = "m_lblJobName";
            this.m_lblJobName.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblJobName.Size = new System.Drawing.Size(76, 20);
            this.m_lblJobName.TabIndex = 17;
            this.m_lblJobName.Text = "Job Name";
            this.m_lblJobName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblJobName.Visible = false;
            // 
            // CycleCountSelectLocationsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblJobName);
            this.Controls.Add(this.m_txtJobName);
            this.Controls.Add(this.m_luItemTo);
            this.Controls.Add(this.m_luItemFrom);
            this.Controls.Add(this.m_lblItemCodeTo);
            this.Controls.Add(this.m_txtLocationTo);
            this.Controls.Add(this.m_lblLocationTo);
            this.Controls.Add(this.m_lblItem);
            this.Controls.Add(this.m_txtLocationFrom);
            this.Controls.Add(this.m_lblLocationFrom);
            this.Controls.Add(this.m_chbRemoveLock);
            this.Controls.Add(this.m_chbRemoveCount);
            this.Controls.Add(this.m_chbOnlyWhenRequirementsAreMet);
            this.Controls.Add(this.m_chbProductionLines);
            this.Controls.Add(this.m_chbShippingDock);
            this.Controls.Add(this.m_chbReceptionDock);
            this.Controls.Add(this.m_chbNonPickLocation);
            this.Controls.Add(this.m_chbPickLocations);
            this.Controls.Add(this.m_btnClose);
            this.Controls.Add(this.m_btnSelectLocations);
            this.Controls.Add(this.m_cmbItemGroup);
            this.Controls.Add(this.m_lblItemGroup);
            this.Controls.Add(this.m_cmbUser);
            this.Controls.Add(this.m_lblUser);
            this.Controls.Add(this.m_cmbZone);
            this.Controls.Add(this.m_lblZone);
            this.Controls.Add(this.m_cmbWarehouse);
            this.Controls.Add(this.m_lblWarehouse);
            this.Name = "CycleCountSelectLocationsControl";
            this.Size = new System.Drawing.Size(581, 342);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
