/*
 * Lets a support user edit a few add-on settings held in the company database and write each group
 * back on demand. When the form is shown, it copies the current values from Parameters into the
 * text boxes and fills the version list from MainFormProvider.Versions. Choosing a list entry
 * copies its two quoted numbers into the DbVersion and BranchVersion boxes. Each Update handler
 * validates its boxes and builds a TordeniaDictionary of column names to new values. It then
 * passes that dictionary to DbConn.UpdateTable or InsertIntoTable and lets
 * MainFormProvider.ShowDbUpdateResult decide whether the table is recorded. Parameters is the
 * state shared with the caller: it supplies the row counts and starting values and receives the
 * names of the written tables.
 */
namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
    using WinGui = Fensanix.Foundation.WinGui.Sbo;
    using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;

    /// <summary>
    /// Support dialog that writes credentials, licence server address and version numbers straight
    /// into the add-on tables. Each Update button saves its own group, and every table it writes is
    /// added to Parameters.UpdatedTables.
    /// </summary>
    public class WMSSettingForm : WinGui.Form
    {
        /// <summary>
        /// First value of the licence address cycle in pbLicSrvValueChanger_Click, and also the
        /// value that any unrecognised text jumps to.
        /// </summary>
        private const string LOCAL_HOST = "localhost";

        /// <summary>
        /// Second value of that cycle. It is set only in the Shown handler, from the COMPUTERNAME
        /// environment variable.
        /// </summary>
        private string m_localHostName;

        /// <summary>
        /// Must be assigned before the form is shown, because the Shown handler reads it without a
        /// null check.
        /// </summary>
        public WMSSettingParameters Parameters;

        private System.ComponentModel.IContainer components;
        private WinGui.GroupBox groupBox1;
        private WinGui.Button btnOsco;
        private WinGui.Label lblOsco;
        private WinGui.GroupBox groupBox2;
        private WinGui.Label lblDbVersion;
        private WinGui.Button btnDbve;
        private WinGui.GroupBox groupBox3;
        private WinGui.Button btnWofl;
        private WinGui.Label lblWorkFlowVersion;
        private WinGui.Button btnClose;
        private WinGui.TextBox tbLicServer;
        private WinGui.TextBox tbBranchVersion;
        private WinGui.TextBox tbDbVersion;
        private WinGui.Label lblBranchVersion;
        private WinGui.Label lblWorkFlowVersion2;
        private WinGui.TextBox tbWorkFlowVersion;
        private PictureBox pbLicSrvValueChanger;
        private WinGui.Label label2;
        private WinGui.Label label1;
        private WinGui.TextBox tbDbUserName;
        private WinGui.TextBox tbDbUserPassword;
        private WinGui.ComboBox cbxDbVersions;

        public WMSSettingForm()
        {
            this.InitializeComponent();
        }

        private void WMSSettingForm_Load(object sender, EventArgs e)
        {
            // Tooltip timings are in milliseconds: the tip appears one second after the pointer
            // rests on the sync arrow and stays for eight seconds. ShowAlways lets it appear even
            // when the form is not the active window.
            ToolTip tt = new ToolTip()
            {
                AutoPopDelay = 8000,
                InitialDelay = 1000,
                ReshowDelay = 500,
                ShowAlways = true,
            };
            tt.SetToolTip(this.pbLicSrvValueChanger, "Change the value for Licence Server Address");
        }

        /// <summary>
        /// Fills the fields in Shown rather than Load, so the caller can assign Parameters after
        /// construction but before showing the form.
        /// </summary>
        private void WMSSettingForm_Shown(object sender, EventArgs e)
        {
            // The machine name is read before the boxes are filled, so the licence toggle can
            // compare against it from the first click.
            this.m_localHostName = Environment.GetEnvironmentVariable("COMPUTERNAME");
            // Version numbers are shown as text here and are parsed back to int only when their
            // Update button is clicked.
            this.tbDbVersion.Text = this.Parameters.DbVersion.ToString();
            this.tbBranchVersion.Text = this.Parameters.BranchVersion.ToString();
            this.tbWorkFlowVersion.Text = this.Parameters.WfVersion.ToString();
            this.tbDbUserName.Text = this.Parameters.DbUserName;
            this.tbDbUserPassword.Text = this.Parameters.DbPassword;
            this.tbLicServer.Text = this.Parameters.SboLicServer;

            foreach (XmlStructures.WmsVersion ver in MainFormProvider.Versions.Versions)
            {
                // The position of the first dot gives the width of the leading part. Names with no
                // dot, or with a dot as the first character, are left out of the list.
                int index = ver.Name.IndexOf('.');
                if (index >= 1)
                {
                    // Pads the part before the dot to four characters so the dots line up in the
                    // monospaced Consolas list. For example, "8.1" has its dot at 1 and gets three
                    // spaces, "10.2" gets two, and a dot at 4 or later gets none. Because index is
                    // at least 1, the requested length never exceeds the three-space string.
                    // PadRight then makes the name at least seven characters wide.
                    string name = "   ".Substring(0, Math.Max(0, 4 - index)) + ver.Name;
                    // The numbers go between single quotes on purpose:
                    // cbxDbVersions_SelectedIndexChanged splits the item on quote characters to
                    // get them back.
                    this.cbxDbVersions.Items.Add(string.Format("{0}    DB_VERSION_NUMBER = '{1}'    BRANCH_VERSION_NUMBER = '{2}'", name.PadRight(7, ' '), ver.DbVersion, ver.BranchVersion));
                }
            }

            if (!string.IsNullOrEmpty(this.Parameters.TrunkDbVersion))
            {
                // The trunk entry is added exactly as given, without the quoted layout used for
                // the release entries.
                this.cbxDbVersions.Items.Add(this.Parameters.TrunkDbVersion);
            }
        }

        /// <summary>
        /// Credentials are encrypted before storage. The licence address is stored as typed.
        /// </summary>
        private void btnOsco_Click(object sender, EventArgs e)
        {
            TordeniaDictionary<string, object> changes = new TordeniaDictionary<string, object>();
            TordeniaStringEncryptionConvertor encryptor = new TordeniaStringEncryptionConvertor();

            changes.Add("DbUserName", encryptor.PasswordEncrypt(this.tbDbUserName.Text));
            changes.Add("DbPassword", encryptor.PasswordEncrypt(this.tbDbUserPassword.Text));
            // This runs before the licence address is added, so TORDENIA_ADDON gets only the two
            // credentials. The same dictionary then goes to TORDENIA_OSCO with the address added. If
            // TORDENIA_ADDON has several rows, it is skipped, but TORDENIA_OSCO is still updated.
            this.AddUpdateTordeniaAddOnTable(changes);

            // Only one TORDENIA_OSCO row is updated. The update passes no filter, so with several rows
            // it would change them all.
            if (this.Parameters.OscoCount == 1)
            {
                changes.Add("SboLicenseServerAddress", this.tbLicServer.Text);
                DbConn.UpdateTable(this.Parameters.DatabaseName, "TORDENIA_OSCO", changes, null, null);

                // The table is recorded only when ShowDbUpdateResult returns true. An update whose
                // result reports false leaves UpdatedTables unchanged.
                if (MainFormProvider.ShowDbUpdateResult(null, true))
                {
                    this.Parameters.UpdatedTables.Add("TORDENIA_OSCO");
                }
            }
            else if (this.Parameters.OscoCount < 1)
            {
                // OscoCount comes from Parameters and is not queried again here, unlike the
                // TORDENIA_ADDON count, so this message reflects the count the caller supplied.
                MessageBox.Show("Cannot do the setting, because the TORDENIA_OSCO table is empty!", "Warning");
            }
            else
            {
                MessageBox.Show(string.Format("Cannot do the setting, because the TORDENIA_OSCO table has more than one ({0}) row!", this.Parameters.OscoCount), "Warning");
            }
        }

        /// <summary>
        /// Upserts the single TORDENIA_ADDON row. Zero rows means insert, one row means update, and more
        /// than one means nothing is written and nothing is recorded.
        /// </summary>
        private void AddUpdateTordeniaAddOnTable(TordeniaDictionary<string, object> changes)
        {
            // The TORDENIA_ADDON count is read from the database on every click, so a row inserted
            // by an earlier click turns the next click into an update.
            int countOfTordeniaAddOn = DbConn.GetCountOfRecords(this.Parameters.DatabaseName, "TORDENIA_ADDON", null);
            if (countOfTordeniaAddOn > 1)
            {
                MessageBox.Show(string.Format("Cannot do all the setting, because the TORDENIA_ADDON table has more than one ({0}) row!", countOfTordeniaAddOn), "Warning");
                // Returning here also skips ShowDbUpdateResult, so this warning is the only
                // feedback about TORDENIA_ADDON.
                return;
            }
            else if (countOfTordeniaAddOn == 1)
            {
                DbConn.UpdateTable(this.Parameters.DatabaseName, "TORDENIA_ADDON", changes, null, null);
            }
            else
            {
                // An inserted row receives only the two encrypted credential columns, because the
                // licence address is added to the dictionary after this method returns.
                DbConn.InsertIntoTable(this.Parameters.DatabaseName, "TORDENIA_ADDON", changes);
            }
            if (MainFormProvider.ShowDbUpdateResult(null, false))
            {
                this.Parameters.UpdatedTables.Add("TORDENIA_ADDON");
            }
        }

        private void btnDbve_Click(object sender, EventArgs e)
        {
            // Only the existence of the row is checked here. The update itself passes no filter.
            if (this.Parameters.DbveCount < 1)
            {
                MessageBox.Show("Cannot do the setting, because the 'Logex' record doesn't exist in the TORDENIA_DBVE table!", "Warning");
            }
            else if (int.TryParse(this.tbDbVersion.Text, out int dbVersionValue) && (dbVersionValue > 0))
            {
                if (int.TryParse(this.tbBranchVersion.Text, out int branchVersionValue) && (branchVersionValue >= 0))
                {
                    TordeniaDictionary<string, object> changes = new TordeniaDictionary<string, object>();
                    changes.Add("DbVersion", dbVersionValue);
                    changes.Add("BranchVersion", branchVersionValue);
                    // The parsed ints are stored, not the typed text, so a typed "0812" is written
                    // as 812.
                    DbConn.UpdateTable(this.Parameters.DatabaseName, "TORDENIA_DBVE", changes, null, null);

                    if (MainFormProvider.ShowDbUpdateResult(null, true))
                    {
                        this.Parameters.UpdatedTables.Add("TORDENIA_DBVE");
                    }
                }
                else
                {
                    MessageBox.Show("Invalid BranchVersion value", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("Invalid DbVersion value", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnWofl_Click(object sender, EventArgs e)
        {
            // Zero, negative or non-numeric input is rejected. The update has no filter, so it
            // sets the version on every TORDENIA_WOFL row, which matches the "for all WorkFlow" label.
            if (int.TryParse(this.tbWorkFlowVersion.Text, out int versionValue) && (versionValue > 0))
            {
                TordeniaDictionary<string, object> changes = new TordeniaDictionary<string, object>();
                changes.Add("Version", versionValue);
                // The same positive-int rule as DbVersion applies, so a typed "0" or blank box
                // never reaches the table.
                DbConn.UpdateTable(this.Parameters.DatabaseName, "TORDENIA_WOFL", changes, null, null);

                if (MainFormProvider.ShowDbUpdateResult(null, true))
                {
                    this.Parameters.UpdatedTables.Add("TORDENIA_WOFL");
                }
            }
            else
            {
                MessageBox.Show("Invalid value", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Each click moves the address to the next value in a cycle: "localhost", then this
        /// machine's name, then the value first loaded from Parameters, then back to "localhost".
        /// Any other typed text jumps to "localhost".
        /// </summary>
        private void pbLicSrvValueChanger_Click(object sender, EventArgs e)
        {
            // If the loaded SboLicServer value is itself "localhost", the cycle has only two
            // values: "localhost" and the machine name.
            this.tbLicServer.Text = this.tbLicServer.Text == LOCAL_HOST ?
                                    this.m_localHostName :
                                    this.tbLicServer.Text == this.m_localHostName ?
                                    this.Parameters.SboLicServer :
                                    LOCAL_HOST;
        }

        private void cbxDbVersions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and SelectedItem would then be null.
            // The DropDownList style means only listed entries can be chosen.
            if (this.cbxDbVersions.SelectedIndex >= 0)
            {
                // Example: "...DB_VERSION_NUMBER = '812'    BRANCH_VERSION_NUMBER = '3'" splits
                // into five parts, so parts[1] is "812" and parts[3] is "3". An item with fewer
                // than three quotes leaves both boxes unchanged.
                string[] parts = this.cbxDbVersions.SelectedItem.ToString().Split('\'');
                if (parts.Length > 3)
                {
                    this.tbDbVersion.Text = parts[1];
                    this.tbBranchVersion.Text = parts[3];
                }
            }
        }

        /// <summary>
        /// Disposes the designer container, when one exists, before the base form releases its own
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three table groups and the Close button and wires every event handler,
        /// including Load and Shown. Without this wiring the fields would stay empty and the
        /// buttons would do nothing. Close has DialogResult.Cancel and is the form's CancelButton,
        /// so Escape also closes the dialog. Equal minimum and maximum sizes fix the window at 520
        /// by 380, and the password box masks its input with '*'.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new WinGui.GroupBox();
            this.tbDbUserName = new WinGui.TextBox();
            this.tbDbUserPassword = new WinGui.TextBox();
            this.label2 = new WinGui.Label();
            this.label1 = new WinGui.Label();
            this.pbLicSrvValueChanger = new PictureBox();
            this.tbLicServer = new WinGui.TextBox();
            this.btnOsco = new WinGui.Button();
            this.lblOsco = new WinGui.Label();
            this.groupBox2 = new WinGui.GroupBox();
            this.cbxDbVersions = new WinGui.ComboBox();
            this.tbBranchVersion = new WinGui.TextBox();
            this.tbDbVersion = new WinGui.TextBox();
            this.lblBranchVersion = new WinGui.Label();
            this.lblDbVersion = new WinGui.Label();
            this.btnDbve = new WinGui.Button();
            this.groupBox3 = new WinGui.GroupBox();
            this.lblWorkFlowVersion2 = new WinGui.Label();
            this.tbWorkFlowVersion = new WinGui.TextBox();
            this.btnWofl = new WinGui.Button();
            this.lblWorkFlowVersion = new WinGui.Label();
            this.btnClose = new WinGui.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLicSrvValueChanger)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.tbDbUserName);
            this.groupBox1.Controls.Add(this.tbDbUserPassword);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.pbLicSrvValueChanger);
            this.groupBox1.Controls.Add(this.tbLicServer);
            this.groupBox1.Controls.Add(this.btnOsco);
            this.groupBox1.Controls.Add(this.lblOsco);
            this.groupBox1.LocalizationKey = null;
            this.groupBox1.Location = new Point(21, 40);
            this.groupBox1.Margin = new Padding(0, 0, 0, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(480, 114);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "TORDENIA_OSCO table";
            // 
            // tbDbUserName
            // 
            this.tbDbUserName.BackColor = Color.White;
            this.tbDbUserName.BorderStyle = BorderStyle.FixedSingle;
            this.tbDbUserName.Location = new Point(256, 29);
            this.tbDbUserName.Margin = new Padding(0, 0, 0, 1);
            this.tbDbUserName.Name = "tbDbUserName";
            this.tbDbUserName.Size = new Size(163, 20);
            this.tbDbUserName.TabIndex = 10;
            // 
            // tbDbUserPassword
            // 
            this.tbDbUserPassword.BackColor = Color.White;
            this.tbDbUserPassword.BorderStyle = BorderStyle.FixedSingle;
            this.tbDbUserPassword.Location = new Point(256, 56);
            this.tbDbUserPassword.Margin = new Padding(0, 0, 0, 1);
            this.tbDbUserPassword.Name = "tbDbUserPassword";
            this.tbDbUserPassword.PasswordChar = '*';
            this.tbDbUserPassword.Size = new Size(163, 20);
            this.tbDbUserPassword.TabIndex = 9;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.LocalizationKey = null;
            this.label2.Location = new Point(25, 84);
            this.label2.Margin = new Padding(0, 0, 0, 1);
            this.label2.Name = "label2";
            this.label2.Padding = new Padding(0, 0, 0, 1);
            this.label2.Size = new Size(120, 14);
            this.label2.TabIndex = 8;
            this.label2.Text = "Licence Server Address";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.LocalizationKey = null;
            this.label1.Location = new Point(25, 57);
            this.label1.Margin = new Padding(0, 0, 0, 1);
            this.label1.Name = "label1";
            this.label1.Padding = new Padding(0, 0, 0, 1);
            this.label1.Size = new Size(67, 14);
            this.label1.TabIndex = 7;
            this.label1.Text = "DbPassword";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pbLicSrvValueChanger
            // 
            this.pbLicSrvValueChanger.Image = Properties.Resources.SyncArrow_16x;
            this.pbLicSrvValueChanger.Location = new Point(237, 85);
            this.pbLicSrvValueChanger.Name = "pbLicSrvValueChanger";
            this.pbLicSrvValueChanger.Size = new Size(16, 16);
            this.pbLicSrvValueChanger.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pbLicSrvValueChanger.TabIndex = 6;
            this.pbLicSrvValueChanger.TabStop = false;
            this.pbLicSrvValueChanger.Click += new EventHandler(this.pbLicSrvValueChanger_Click);
            // 
            // tbLicServer
            // 
            this.tbLicServer.BackColor = Color.White;
            this.tbLicServer.BorderStyle = BorderStyle.FixedSingle;
            this.tbLicServer.Location = new Point(256, 83);
            this.tbLicServer.Margin = new Padding(0, 0, 0, 1);
            this.tbLicServer.Name = "tbLicServer";
            this.tbLicServer.Size = new Size(163, 20);
            this.tbLicServer.TabIndex = 5;
            // 
            // btnOsco
            // 
            this.btnOsco.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOsco.GradientColorOne = Color.FromArgb(245, 231, 188);
            this.btnOsco.GradientColorTwo = Color.FromArgb(240, 209, 98);
            this.btnOsco.Image = null;
            this.btnOsco.LocalizationKey = null;
            this.btnOsco.Location = new Point(422, 54);
            this.btnOsco.Name = "btnOsco";
            this.btnOsco.Size = new Size(52, 23);
            this.btnOsco.TabIndex = 1;
            this.btnOsco.Text = "Update";
            this.btnOsco.UseVisualStyleBackColor = true;
            this.btnOsco.Click += new EventHandler(this.btnOsco_Click);
            // 
            // lblOsco
            // 
            this.lblOsco.AutoSize = true;
            this.lblOsco.LocalizationKey = null;
            this.lblOsco.Location = new Point(6, 30);
            this.lblOsco.Margin = new Padding(0, 0, 0, 1);
            this.lblOsco.Name = "lblOsco";
            this.lblOsco.Padding = new Padding(0, 0, 0, 1);
            this.lblOsco.Size = new Size(90, 14);
            this.lblOsco.TabIndex = 0;
            this.lblOsco.Text = "Set DbUserName";
            this.lblOsco.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox2.Controls.Add(this.cbxDbVersions);
            this.groupBox2.Controls.Add(this.tbBranchVersion);
            this.groupBox2.Controls.Add(this.tbDbVersion);
            this.groupBox2.Controls.Add(this.lblBranchVersion);
            this.groupBox2.Controls.Add(this.lblDbVersion);
            this.groupBox2.Controls.Add(this.btnDbve);
            this.groupBox2.LocalizationKey = null;
            this.groupBox2.Location = new Point(21, 161);
            this.groupBox2.Margin = new Padding(0, 0, 0, 1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(480, 88);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "TORDENIA_DBVE table";
            // 
            // cbxDbVersions
            // 
            this.cbxDbVersions.BackColor = Color.White;
            this.cbxDbVersions.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxDbVersions.FocusColor = Color.Khaki;
            this.cbxDbVersions.Font = new Font("Consolas", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.cbxDbVersions.FormattingEnabled = true;
            this.cbxDbVersions.LinkedLabelID = null;
            this.cbxDbVersions.Location = new Point(9, 20);
            this.cbxDbVersions.Margin = new Padding(0, 0, 0, 1);
            this.cbxDbVersions.Name = "cbxDbVersions";
            this.cbxDbVersions.Size = new Size(465, 21);
            this.cbxDbVersions.TabIndex = 9;
            this.cbxDbVersions.SelectedIndexChanged += new EventHandler(this.cbxDbVersions_SelectedIndexChanged);
            // 
            // tbBranchVersion
            // 
            this.tbBranchVersion.BackColor = Color.White;
            this.tbBranchVersion.BorderStyle = BorderStyle.FixedSingle;
            this.tbBranchVersion.Location = new Point(319, 55);
            this.tbBranchVersion.Margin = new Padding(0, 0, 0, 1);
            this.tbBranchVersion.Name = "tbBranchVersion";
            this.tbBranchVersion.Size = new Size(100, 20);
            this.tbBranchVersion.TabIndex = 7;
            this.tbBranchVersion.TextAlign = HorizontalAlignment.Center;
            // 
            // tbDbVersion
            // 
            this.tbDbVersion.BackColor = Color.White;
            this.tbDbVersion.BorderStyle = BorderStyle.FixedSingle;
            this.tbDbVersion.Location = new Point(87, 54);
            this.tbDbVersion.Margin = new Padding(0, 0, 0, 1);
            this.tbDbVersion.Name = "tbDbVersion";
            this.tbDbVersion.Size = new Size(100, 20);
            this.tbDbVersion.TabIndex = 6;
            this.tbDbVersion.TextAlign = HorizontalAlignment.Center;
            // 
            // lblBranchVersion
            // 
            this.lblBranchVersion.AutoSize = true;
            this.lblBranchVersion.LocalizationKey = null;
            this.lblBranchVersion.Location = new Point(234, 57);
            this.lblBranchVersion.Margin = new Padding(0, 0, 0, 1);
            this.lblBranchVersion.Name = "lblBranchVersion";
            this.lblBranchVersion.Padding = new Padding(0, 0, 0, 1);
            this.lblBranchVersion.Size = new Size(76, 14);
            this.lblBranchVersion.TabIndex = 4;
            this.lblBranchVersion.Text = "BranchVersion";
            this.lblBranchVersion.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblDbVersion
            // 
            this.lblDbVersion.AutoSize = true;
            this.lblDbVersion.LocalizationKey = null;
            this.lblDbVersion.Location = new Point(6, 57);
            this.lblDbVersion.Margin = new Padding(0, 0, 0, 1);
            this.lblDbVersion.Name = "lblDbVersion";
            this.lblDbVersion.Padding = new Padding(0, 0, 0, 1);
            this.lblDbVersion.Size = new Size(75, 14);
            this.lblDbVersion.TabIndex = 3;
            this.lblDbVersion.Text = "Set DbVersion";
            this.lblDbVersion.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnDbve
            // 
            this.btnDbve.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnDbve.GradientColorOne = Color.FromArgb(245, 231, 188);
            this.btnDbve.GradientColorTwo = Color.FromArgb(240, 209, 98);
            this.btnDbve.Image = null;
            this.btnDbve.LocalizationKey = null;
            this.btnDbve.Location = new Point(422, 52);
            this.btnDbve.Name = "btnDbve";
            this.btnDbve.Size = new Size(52, 23);
            this.btnDbve.TabIndex = 2;
            this.btnDbve.Text = "Update";
            this.btnDbve.UseVisualStyleBackColor = true;
            this.btnDbve.Click += new EventHandler(this.btnDbve_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox3.Controls.Add(this.lblWorkFlowVersion2);
            this.groupBox3.Controls.Add(this.tbWorkFlowVersion);
            this.groupBox3.Controls.Add(this.btnWofl);
            this.groupBox3.Controls.Add(this.lblWorkFlowVersion);
            this.groupBox3.LocalizationKey = null;
            this.groupBox3.Location = new Point(21, 257);
            this.groupBox3.Margin = new Padding(0, 0, 0, 1);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(480, 66);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "TORDENIA_WOFL table";
            // 
            // lblWorkFlowVersion2
            // 
            this.lblWorkFlowVersion2.AutoSize = true;
            this.lblWorkFlowVersion2.LocalizationKey = null;
            this.lblWorkFlowVersion2.Location = new Point(203, 31);
            this.lblWorkFlowVersion2.Margin = new Padding(0, 0, 0, 1);
            this.lblWorkFlowVersion2.Name = "lblWorkFlowVersion2";
            this.lblWorkFlowVersion2.Padding = new Padding(0, 0, 0, 1);
            this.lblWorkFlowVersion2.Size = new Size(83, 14);
            this.lblWorkFlowVersion2.TabIndex = 7;
            this.lblWorkFlowVersion2.Text = "for all WorkFlow";
            this.lblWorkFlowVersion2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbWorkFlowVersion
            // 
            this.tbWorkFlowVersion.BackColor = Color.White;
            this.tbWorkFlowVersion.BorderStyle = BorderStyle.FixedSingle;
            this.tbWorkFlowVersion.Location = new Point(87, 28);
            this.tbWorkFlowVersion.Margin = new Padding(0, 0, 0, 1);
            this.tbWorkFlowVersion.Name = "tbWorkFlowVersion";
            this.tbWorkFlowVersion.Size = new Size(100, 20);
            this.tbWorkFlowVersion.TabIndex = 6;
            this.tbWorkFlowVersion.TextAlign = HorizontalAlignment.Center;
            // 
            // btnWofl
            // 
            this.btnWofl.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnWofl.GradientColorOne = Color.FromArgb(245, 231, 188);
            this.btnWofl.GradientColorTwo = Color.FromArgb(240, 209, 98);
            this.btnWofl.Image = null;
            this.btnWofl.LocalizationKey = null;
            this.btnWofl.Location = new Point(422, 26);
            this.btnWofl.Name = "btnWofl";
            this.btnWofl.Size = new Size(52, 23);
            this.btnWofl.TabIndex = 5;
            this.btnWofl.Text = "Update";
            this.btnWofl.UseVisualStyleBackColor = true;
            this.btnWofl.Click += new EventHandler(this.btnWofl_Click);
            // 
            // lblWorkFlowVersion
            // 
            this.lblWorkFlowVersion.AutoSize = true;
            this.lblWorkFlowVersion.LocalizationKey = null;
            this.lblWorkFlowVersion.Location = new Point(6, 31);
            this.lblWorkFlowVersion.Margin = new Padding(0, 0, 0, 1);
            this.lblWorkFlowVersion.Name = "lblWorkFlowVersion";
            this.lblWorkFlowVersion.Padding = new Padding(0, 0, 0, 1);
            this.lblWorkFlowVersion.Size = new Size(61, 14);
            this.lblWorkFlowVersion.TabIndex = 4;
            this.lblWorkFlowVersion.Text = "Set Version";
            this.lblWorkFlowVersion.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.GradientColorOne = Color.FromArgb(245, 231, 188);
            this.btnClose.GradientColorTwo = Color.FromArgb(240, 209, 98);
            this.btnClose.Image = null;
            this.btnClose.LocalizationKey = null;
            this.btnClose.Location = new Point(204, 338);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(120, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // WMSSettingForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(520, 380);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MaximumSize = new Size(520, 380);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(520, 380);
            this.Name = "WMSSettingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Change some WMS settings";
            this.Load += new EventHandler(this.WMSSettingForm_Load);
            this.Shown += new EventHandler(this.WMSSettingForm_Shown);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.groupBox3, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLicSrvValueChanger)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
