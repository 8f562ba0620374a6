/*
 * Runs a login dialog that collects a database server, user name and password, then hands them to
 * DbConn and closes with OK only after the connection succeeds. LoginForm_Load fills m_loginData
 * from XML storage, or builds it from the application's connection strings when nothing is stored.
 * Its Connections list is the combo box's data source, so several handlers keep the entry for the
 * current server text in step with the text boxes. LoginForm_Load must run before any other
 * handler, because m_loginData is null until then. Login data is written back to storage only from
 * btnOk_Click.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;
using Fensanix.Foundation.Data.Sbo;
using Resources = Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    /// <summary>
    /// The form is shown as a dialog: OK sets DialogResult.OK in code, and btnCancel carries
    /// DialogResult.Cancel from the designer.
    /// </summary>
    public class LoginForm : Foundation.WinGui.Sbo.Form
    {
        /// <summary>
        /// Load returns null when nothing is stored, which LoginForm_Load handles. Save is only
        /// called after a successful connection.
        /// </summary>
        private readonly XMLStorage<XmlLoginData> m_loginDataHandler = new XMLStorage<XmlLoginData>(true);
        /// <summary>
        /// This is indexed by server name. The code treats a null result as "no entry for that
        /// name", as in tbUserName_Leave.
        /// </summary>
        private XmlLoginData m_loginData;
        /// <summary>
        /// Null means not yet computed. Because the field is static, one answer is shared by every
        /// LoginForm in the process.
        /// </summary>
        private static bool? m_devmode;

        private System.ComponentModel.IContainer components = null;
        private Foundation.WinGui.Sbo.Label lbServer;
        private Foundation.WinGui.Sbo.Label lbServerType;
        private Foundation.WinGui.Sbo.Label lbDBuser;
        private Foundation.WinGui.Sbo.Label lbPassword;
        private Foundation.WinGui.Sbo.ComboBox cbxServer;
        private Foundation.WinGui.Sbo.Button btnOk;
        private Foundation.WinGui.Sbo.Button btnCancel;
        /// <summary>
        /// pbServer, pbUserName and pbPassword are dark red boxes placed behind their fields.
        /// Showing one draws a red frame that marks the field as missing on OK.
        /// </summary>
        private PictureBox pbServer;
        private Foundation.WinGui.Sbo.TextBox tbUserName;
        private PictureBox pbUserName;
        private Foundation.WinGui.Sbo.TextBox tbPassword;
        private PictureBox pbPassword;
        private PictureBox pbShowPwd;
        private Foundation.WinGui.Sbo.TextBox tbServerType;
        private PictureBox pbAutoFill;
        private Foundation.WinGui.Sbo.CheckBox chboxRemeberPwd;
        private PictureBox pbRemoveServer;

        /// <summary>
        /// InitializeComponent must come first, because the three text boxes passed below are null
        /// until it creates them.
        /// </summary>
        public LoginForm()
        {
            InitializeComponent();
            WinGuiHelper.NoMultiLineTextBoxes(new List<Foundation.WinGui.Sbo.TextBox>()
            {
                tbPassword, tbServerType, tbUserName
            });
        }

        /// <summary>
        /// Checks run in the order server, user name, password. The first empty one is highlighted
        /// and focused, and the method returns before anything is stored or connected.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Both tests are needed. A typed server name leaves SelectedIndex at -1 but Text
            // non-empty, and it passes here.
            if (cbxServer.SelectedIndex == -1 && string.IsNullOrEmpty(cbxServer.Text))
            {
                pbServer.Visible = true;
                cbxServer.Focus();
                return;
            }

            // Typing a new server name leaves SelectedIndex at -1. This call adds the name as a
            // connection so the m_loginData[cbxServer.Text] lookups below find an entry. It must
            // run before them.
            cbxServer_Leave(null, null);

            if (string.IsNullOrEmpty(tbUserName.Text))
            {
                pbUserName.Visible = true;
                tbUserName.Focus();
                return;
            }


            if (string.IsNullOrEmpty(tbPassword.Text))
            {
                pbPassword.Visible = true;
                tbPassword.Focus();
                return;
            }

            // The user name typed is taken here too: Enter presses OK without leaving its field.
            m_loginData[cbxServer.Text].UserName = tbUserName.Text;

            // The password is kept only when "Remember password" is checked. Otherwise the stored
            // value is set to null, so an older remembered password is dropped.
            m_loginData[cbxServer.Text].RememberPassword = chboxRemeberPwd.Checked;
            m_loginData[cbxServer.Text].EncryptedPassword = m_loginData[cbxServer.Text].RememberPassword ?
                tbPassword.Text : null;
            m_loginData.LastSelectedServer = cbxServer.Text;

            if (m_loginData[m_loginData.LastSelectedServer] == null)
            {
                cbxServer_Leave(null, null);
            }

            // localhost is skipped ignoring case. Duplicates are skipped only on an exact,
            // case-sensitive match.
            List<string> knownServerList = new List<string>();
            foreach (var connection in m_loginData.Connections)
            {
                if (!connection.ServerName.Equals("localhost", StringComparison.OrdinalIgnoreCase)
                    && !knownServerList.Contains(connection.ServerName))
                {
                    knownServerList.Add(connection.ServerName);
                }
            }

            // The server and user come from the stored entry, but the password always comes from
            // the text box. With "Remember password" unchecked, the stored password is null, yet
            // the typed one is still used to connect.
            DbConn.Set(m_loginData[m_loginData.LastSelectedServer].ServerName,
                m_loginData[m_loginData.LastSelectedServer].UserName,
                tbPassword.Text, knownServerList);

            // Login data is saved only after the connection succeeds. On failure the dialog stays
            // open and nothing is written.
            if (DbConn.IsServerConnected())
            {
                m_loginDataHandler.Save(m_loginData);
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
            else
            {
                // The dialog stays open after the message, so the user can correct the fields and
                // press OK again.
                System.Windows.Forms.MessageBox.Show(DbConn.GetErrorMessage());
            }
        }

        private void LoginForm_Load(object sender, EventArgs e)
        {
            // The designer sets DropDownList. Switching to DropDown here lets the user type a
            // server that is not yet in the list.
            cbxServer.DropDownStyle = ComboBoxStyle.DropDown;
            // A null result means no stored login data. The defaults then come from the
            // application's connection strings.
            m_loginData = m_loginDataHandler.Load();
            if (m_loginData == null)
            {
                string connectionString = null;
                // LOCALSQLSERVER is always ignored. SBOCONNECTIONSTRING wins if present, because
                // of the break. Otherwise the last other entry is used.
                foreach (System.Configuration.ConnectionStringSettings setting in System.Configuration.ConfigurationManager.ConnectionStrings)
                {
                    // For example, with entries LOCALSQLSERVER, A, B the loop ends with B. With A,
                    // SBOCONNECTIONSTRING, B it stops at SBOCONNECTIONSTRING.
                    if (!setting.Name.Equals("LOCALSQLSERVER", StringComparison.OrdinalIgnoreCase))
                    {
                        connectionString = setting.ConnectionString;
                        if (setting.Name.Equals("SBOCONNECTIONSTRING", StringComparison.OrdinalIgnoreCase))
                        {
                            break;
                        }
                    }
                }

                m_loginData = new XmlLoginData();

                // With no usable connection string, the list starts empty and no server is
                // preselected.
                if (!string.IsNullOrEmpty(connectionString))
                {
                    // The string is parsed only to read its server and user name for the single
                    // seeded entry. No password is taken from it.
                    TordeniaDbConnectionSql conn = new TordeniaDbConnectionSql(connectionString, true);
                    m_loginData.Connections.Add(new ConnectionData() {
                     ServerName = conn.ConnectionStringObject.Server,
                     UserName = conn.ConnectionStringObject.DbUserName
                    });
                    // This lets the SelectedItem assignment below preselect the seeded server.
                    m_loginData.LastSelectedServer = conn.ConnectionStringObject.Server;
                }
            }

            tbServerType.Text = XmlLoginData.GetServerType();
            // The combo box is bound to Connections, so adding or removing a ConnectionData there
            // changes the list items.
            cbxServer.DataSource = m_loginData.Connections;
            // Assigning DataSource and then SelectedItem can raise SelectedValueChanged, which
            // fills the user name, password and checkbox from the chosen entry.
            cbxServer.SelectedItem = m_loginData[m_loginData.LastSelectedServer];

            // The delays are in milliseconds: show after 1 s, hide after 5 s.
            ToolTip pbToolTips = new ToolTip()
            {
                AutoPopDelay = 5000,
                InitialDelay = 1000,
                ReshowDelay = 500,
                ShowAlways = true
            };
            pbToolTips.SetToolTip(pbAutoFill, "Set the default system user name");
            pbToolTips.SetToolTip(pbShowPwd, "Show/hide the password");
            pbToolTips.SetToolTip(pbRemoveServer, "Remove the selected DB server");
        }

        /// <summary>
        /// This refills every dependent control from the entry for the current text. Typed-in
        /// values not yet stored are overwritten when the selection changes.
        /// </summary>
        private void cbxServer_SelectedValueChanged(object sender, EventArgs e)
        {
            pbServer.Visible = false;
            // The mask is restored on every change of server, so a password shown for one server
            // is hidden again for the next.
            tbPassword.PasswordChar = '*';
            if (!string.IsNullOrEmpty(cbxServer.Text))
            {
                tbUserName.Text = m_loginData[cbxServer.Text].UserName;
                tbPassword.Text = m_loginData[cbxServer.Text].GetDecryptedPassword();
                chboxRemeberPwd.Checked = m_loginData[cbxServer.Text].RememberPassword;
                // The show-password icon is offered only when no password is filled in, or in dev
                // mode. A remembered password cannot be revealed otherwise.
                pbShowPwd.Visible = string.IsNullOrEmpty(tbPassword.Text) || IsDevMode();
            }
            else
            {
                tbUserName.Text = XmlLoginData.GetDefaultSystemUser();
                tbPassword.Text = string.Empty;
                chboxRemeberPwd.Checked = false;
            }
            // The auto-fill icon is shown only when the user name differs from the default system
            // user, since clicking it would change nothing otherwise.
            pbAutoFill.Visible = tbUserName.Text != XmlLoginData.GetDefaultSystemUser();

            // The remove icon needs at least two servers and a real selection, so the list can
            // never be emptied through it.
            pbRemoveServer.Visible = cbxServer.Items.Count > 1 && !(cbxServer.SelectedIndex < 0);
        }

        /// <summary>
        /// Any typing in the server box clears its red error frame.
        /// </summary>
        void cbxServer_KeyPress(object sender, KeyPressEventArgs e)
        {
            pbServer.Visible = false;
        }

        /// <summary>
        /// Delete and the remove icon both end here. The entry is removed from the bound
        /// Connections list, so the combo box items shrink with it.
        /// </summary>
        void cbxServer_KeyDown(object sender, KeyEventArgs e)
        {
            // This is the same rule as the remove icon: keep at least one server.
            if (e.KeyCode == Keys.Delete
                && cbxServer.Items.Count > 1 && cbxServer.SelectedIndex >= 0)
            {
                foreach (var connection in m_loginData.Connections)
                {
                    // The match depends on the selected item's ToString giving the same text as
                    // ServerName.
                    if (connection.ServerName == cbxServer.SelectedItem.ToString())
                    {
                        m_loginData.Connections.Remove(connection);
                        // After removal the first remaining server is selected.
                        cbxServer.SelectedIndex = 0;
                        // This is the same visibility rule as in cbxServer_SelectedValueChanged,
                        // recomputed for the shorter list.
                        pbRemoveServer.Visible = cbxServer.Items.Count > 1 && !(cbxServer.SelectedIndex < 0);
                        // SuppressKeyPress stops Delete from also editing the combo box text.
                        e.SuppressKeyPress = true;
                        // The loop must end here. Continuing to enumerate Connections after Remove
                        // would throw.
                        break;
                    }
                }
            }
        }

        void pbShowPwd_Click(object sender, EventArgs e)
        {
            // '\0' turns masking off and shows the password as plain text.
            tbPassword.PasswordChar = tbPassword.PasswordChar == '*' ? '\0' : '*';
        }

        /// <summary>
        /// Typing in a field hides that field's red error frame.
        /// </summary>
        void tbUserName_KeyPress(object sender, KeyPressEventArgs e)
        {
            pbUserName.Visible = false;
        }

        void tbPassword_KeyPress(object sender, KeyPressEventArgs e)
        {
            pbPassword.Visible = false;
        }

        /// <summary>
        /// Besides the Leave event, btnOk_Click calls this with null arguments, so neither argument
        /// may be read here.
        /// </summary>
        void cbxServer_Leave(object sender, EventArgs e)
        {
            // This only acts when the typed text matches no list item. Empty text adds nothing.
            if (cbxServer.SelectedIndex == -1 && cbxServer.Text.Length > 0)
            {
                // The new entry takes its user name from the current user name box. A server typed
                // before a user name starts with an empty user name.
                string serverName = cbxServer.Text;
                m_loginData.Connections.Add(new ConnectionData() { ServerName = serverName
                    , UserName = tbUserName.Text });
                // The new entry is selected, which fires SelectedValueChanged and refills the user
                // and password fields from it.
                cbxServer.SelectedItem = m_loginData[serverName];
            }
        }

        void tbUserName_Leave(object sender, EventArgs e)
        {
            // The user name is stored on the entry for the current server text right away, before
            // OK is pressed; an empty server text has no entry yet.
            if (m_loginData[cbxServer.Text] != null)
                m_loginData[cbxServer.Text].UserName = tbUserName.Text;
            // This is the same rule as in cbxServer_SelectedValueChanged, so the icon disappears
            // once the default user has been typed.
            pbAutoFill.Visible = tbUserName.Text != XmlLoginData.GetDefaultSystemUser();
        }

        /// <summary>
        /// Double-clicking the user name label fills in the default system user and moves focus to
        /// the box. Focus then leaves the box later, and tbUserName_Leave stores the name on the
        /// entry.
        /// </summary>
        private void lbDBuser_DoubleClick(object sender, EventArgs e)
        {
            tbUserName.Text = XmlLoginData.GetDefaultSystemUser();
            tbUserName.Focus();
        }

        /// <summary>
        /// The auto-fill icon shares the label's double-click path. The handler ignores its
        /// arguments.
        /// </summary>
        void pbAutoFill_Click(object sender, EventArgs e)
        {
            lbDBuser_DoubleClick(sender, e);
        }

        private static bool IsDevMode()
        {
            // The result is cached in a static field for the whole process. Dev mode means a
            // stored DevRoot that is not empty.
            if (!m_devmode.HasValue)
            {
                // The stored main-form settings are read only for their DevRoot value.
                XMLStorage<XmlMainFormSizes> f = new XMLStorage<XmlMainFormSizes>(true);
                XmlMainFormSizes sizes = f.Load();
                // For example, no stored settings, or an empty DevRoot, caches false for the rest
                // of the process.
                m_devmode = sizes != null && !string.IsNullOrEmpty(sizes.DevRoot);
            }

            return m_devmode.Value;
        }

        private void pbRemoveServer_Click(object sender, EventArgs e)
        {
            // This reuses the Delete key path. The handler never reads its sender, so null is
            // accepted.
            cbxServer_KeyDown(null, new KeyEventArgs(Keys.Delete));
        }

        /// <summary>
        /// InitializeComponent never assigns components, so only base.Dispose releases the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout is a fixed 346x230 dialog, with minimum and maximum both set and the maximize
        /// and minimize boxes off. Each error box is 2 px larger than its field on every side;
        /// pbServer at 111,37 and 214x25 frames cbxServer at 113,39 and 210x21. Each
        /// SetChildIndex(…, 0) moves a control to the front, so the later call wins. Each field is
        /// therefore drawn above its red box, and pbRemoveServer ends on top. cbxServer starts as
        /// DropDownList, which LoginForm_Load changes.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbServer = new Foundation.WinGui.Sbo.Label();
            this.lbServerType = new Foundation.WinGui.Sbo.Label();
            this.lbDBuser = new Foundation.WinGui.Sbo.Label();
            this.lbPassword = new Foundation.WinGui.Sbo.Label();
            this.cbxServer = new Foundation.WinGui.Sbo.ComboBox();
            this.btnOk = new Foundation.WinGui.Sbo.Button();
            this.btnCancel = new Foundation.WinGui.Sbo.Button();
            this.tbUserName = new Foundation.WinGui.Sbo.TextBox();
            this.tbPassword = new Foundation.WinGui.Sbo.TextBox();
            this.tbServerType = new Foundation.WinGui.Sbo.TextBox();
            this.pbAutoFill = new PictureBox();
            this.pbShowPwd = new PictureBox();
            this.pbPassword = new PictureBox();
            this.pbUserName = new PictureBox();
            this.pbServer = new PictureBox();
            this.chboxRemeberPwd = new Foundation.WinGui.Sbo.CheckBox();
            this.pbRemoveServer = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbAutoFill)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbShowPwd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbUserName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRemoveServer)).BeginInit();
            this.SuspendLayout();
            // 
            // lbServer
            // 
            this.lbServer.AutoSize = true;
            this.lbServer.LocalizationKey = null;
            this.lbServer.Location = new Point(25, 42);
            this.lbServer.Margin = new Padding(0, 0, 0, 1);
            this.lbServer.Name = "lbServer";
            this.lbServer.Padding = new Padding(0, 0, 0, 1);
            this.lbServer.Size = new Size(56, 14);
            this.lbServer.TabIndex = 0;
            this.lbServer.Text = "DB Server";
            this.lbServer.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lbServerType
            // 
            this.lbServerType.AutoSize = true;
            this.lbServerType.LocalizationKey = null;
            this.lbServerType.Location = new Point(25, 70);
            this.lbServerType.Margin = new Padding(0, 0, 0, 1);
            this.lbServerType.Name = "lbServerType";
            this.lbServerType.Padding = new Padding(0, 0, 0, 1);
            this.lbServerType.Size = new Size(83, 14);
            this.lbServerType.TabIndex = 1;
            this.lbServerType.Text = "DB Server Type";
            this.lbServerType.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lbDBuser
            // 
            this.lbDBuser.AutoSize = true;
            this.lbDBuser.LocalizationKey = null;
            this.lbDBuser.Location = new Point(25, 98);
            this.lbDBuser.Margin = new Padding(0, 0, 0, 1);
            this.lbDBuser.Name = "lbDBuser";
            this.lbDBuser.Padding = new Padding(0, 0, 0, 1);
            this.lbDBuser.Size = new Size(74, 14);
            this.lbDBuser.TabIndex = 2;
            this.lbDBuser.Text = "DB user name";
            this.lbDBuser.TextAlign = ContentAlignment.MiddleLeft;
            this.lbDBuser.DoubleClick += new EventHandler(this.lbDBuser_DoubleClick);
            // 
            // lbPassword
            // 
            this.lbPassword.AutoSize = true;
            this.lbPassword.LocalizationKey = null;
            this.lbPassword.Location = new Point(25, 126);
            this.lbPassword.Margin = new Padding(0, 0, 0, 1);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Padding = new Padding(0, 0, 0, 1);
            this.lbPassword.Size = new Size(70, 14);
            this.lbPassword.TabIndex = 3;
            this.lbPassword.Text = "DB password";
            this.lbPassword.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbxServer
            // 
            this.cbxServer.BackColor = Color.White;
            this.cbxServer.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxServer.FocusColor = Color.Khaki;
            this.cbxServer.FormattingEnabled = true;
            this.cbxServer.LinkedLabelID = null;
            this.cbxServer.Location = new Point(113, 39);
            this.cbxServer.Margin = new Padding(0, 0, 0, 1);
            this.cbxServer.Name = "cbxServer";
            this.cbxServer.Size = new Size(210, 21);
            this.cbxServer.TabIndex = 4;
            this.cbxServer.SelectedValueChanged += new EventHandler(this.cbxServer_SelectedValueChanged);
            this.cbxServer.KeyDown += new KeyEventHandler(this.cbxServer_KeyDown);
            this.cbxServer.KeyPress += new KeyPressEventHandler(this.cbxServer_KeyPress);
            this.cbxServer.Leave += new EventHandler(this.cbxServer_Leave);
            // 
            // btnOk
            // 
            this.btnOk.GradientColorOne = Color.FromArgb(245, 231, 188);
            this.btnOk.GradientColorTwo = Color.FromArgb(240, 209, 98);
            this.btnOk.Image = null;
            this.btnOk.LocalizationKey = null;
            this.btnOk.Location = new Point(28, 177);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.GradientColorOne = Color.FromArgb(245, 231, 188);
            this.btnCancel.GradientColorTwo = Color.FromArgb(240, 209, 98);
            this.btnCancel.Image = null;
            this.btnCancel.LocalizationKey = null;
            this.btnCancel.Location = new Point(250, 177);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // tbUserName
            // 
            this.tbUserName.BackColor = Color.White;
            this.tbUserName.BorderStyle = BorderStyle.FixedSingle;
            this.tbUserName.Location = new Point(113, 95);
            this.tbUserName.Margin = new Padding(0, 0, 0, 1);
            this.tbUserName.Multiline = true;
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.Size = new Size(130, 20);
            this.tbUserName.TabIndex = 6;
            this.tbUserName.KeyPress += new KeyPressEventHandler(this.tbUserName_KeyPress);
            this.tbUserName.Leave += new EventHandler(this.tbUserName_Leave);
            // 
            // tbPassword
            // 
            this.tbPassword.BackColor = Color.White;
            this.tbPassword.BorderStyle = BorderStyle.FixedSingle;
            this.tbPassword.Location = new Point(113, 123);
            this.tbPassword.Margin = new Padding(0, 0, 0, 1);
            this.tbPassword.Multiline = true;
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new Size(130, 20);
            this.tbPassword.TabIndex = 7;
            this.tbPassword.KeyPress += new KeyPressEventHandler(this.tbPassword_KeyPress);
            // 
            // tbServerType
            // 
            this.tbServerType.BackColor = Color.FromArgb(231, 231, 231);
            this.tbServerType.BorderStyle = BorderStyle.FixedSingle;
            this.tbServerType.Location = new Point(113, 68);
            this.tbServerType.Margin = new Padding(0, 0, 0, 1);
            this.tbServerType.Multiline = true;
            this.tbServerType.Name = "tbServerType";
            this.tbServerType.ReadOnly = true;
            this.tbServerType.Size = new Size(130, 20);
            this.tbServerType.TabIndex = 5;
            this.tbServerType.TabStop = false;
            // 
            // pbAutoFill
            // 
            this.pbAutoFill.Image = Resources.TableFillLeft_16x;
            this.pbAutoFill.Location = new Point(251, 98);
            this.pbAutoFill.Name = "pbAutoFill";
            this.pbAutoFill.Size = new Size(16, 16);
            this.pbAutoFill.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pbAutoFill.TabIndex = 15;
            this.pbAutoFill.TabStop = false;
            this.pbAutoFill.Click += new EventHandler(this.pbAutoFill_Click);
            // 
            // pbShowPwd
            // 
            this.pbShowPwd.BackColor = SystemColors.ActiveBorder;
            this.pbShowPwd.Image = Resources.Visible_16x;
            this.pbShowPwd.Location = new Point(251, 126);
            this.pbShowPwd.Name = "pbShowPwd";
            this.pbShowPwd.Size = new Size(15, 15);
            this.pbShowPwd.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pbShowPwd.TabIndex = 14;
            this.pbShowPwd.TabStop = false;
            this.pbShowPwd.Click += new EventHandler(this.pbShowPwd_Click);
            // 
            // pbPassword
            // 
            this.pbPassword.BackColor = Color.DarkRed;
            this.pbPassword.Location = new Point(111, 121);
            this.pbPassword.Name = "pbPassword";
            this.pbPassword.Size = new Size(134, 24);
            this.pbPassword.TabIndex = 13;
            this.pbPassword.TabStop = false;
            this.pbPassword.Visible = false;
            // 
            // pbUserName
            // 
            this.pbUserName.BackColor = Color.DarkRed;
            this.pbUserName.Location = new Point(111, 93);
            this.pbUserName.Name = "pbUserName";
            this.pbUserName.Size = new Size(134, 24);
            this.pbUserName.TabIndex = 11;
            this.pbUserName.TabStop = false;
            this.pbUserName.Visible = false;
            // 
            // pbServer
            // 
            this.pbServer.BackColor = Color.DarkRed;
            this.pbServer.Location = new Point(111, 37);
            this.pbServer.Name = "pbServer";
            this.pbServer.Size = new Size(214, 25);
            this.pbServer.TabIndex = 9;
            this.pbServer.TabStop = false;
            this.pbServer.Visible = false;
            // 
            // chboxRemeberPwd
            // 
            this.chboxRemeberPwd.AutoSize = true;
            this.chboxRemeberPwd.FlatStyle = FlatStyle.Flat;
            this.chboxRemeberPwd.LocalizationKey = null;
            this.chboxRemeberPwd.Location = new Point(113, 152);
            this.chboxRemeberPwd.Name = "chboxRemeberPwd";
            this.chboxRemeberPwd.Size = new Size(122, 17);
            this.chboxRemeberPwd.TabIndex = 16;
            this.chboxRemeberPwd.Text = "Remember password";
            this.chboxRemeberPwd.UseVisualStyleBackColor = true;
            // 
            // pbRemoveServer
            // 
            this.pbRemoveServer.Image = Resources.Cancel_16x;
            this.pbRemoveServer.Location = new Point(92, 42);
            this.pbRemoveServer.Name = "pbRemoveServer";
            this.pbRemoveServer.Size = new Size(16, 16);
            this.pbRemoveServer.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pbRemoveServer.TabIndex = 17;
            this.pbRemoveServer.TabStop = false;
            this.pbRemoveServer.Click += new EventHandler(this.pbRemoveServer_Click);
            // 
            // LoginForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(346, 230);
            this.Controls.Add(this.pbRemoveServer);
            this.Controls.Add(this.chboxRemeberPwd);
            this.Controls.Add(this.pbAutoFill);
            this.Controls.Add(this.tbServerType);
            this.Controls.Add(this.pbShowPwd);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.pbPassword);
            this.Controls.Add(this.tbUserName);
            this.Controls.Add(this.pbUserName);
            this.Controls.Add(this.cbxServer);
            this.Controls.Add(this.pbServer);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lbPassword);
            this.Controls.Add(this.lbDBuser);
            this.Controls.Add(this.lbServerType);
            this.Controls.Add(this.lbServer);
            this.MaximizeBox = false;
            this.MaximumSize = new Size(346, 230);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(346, 230);
            this.Name = "LoginForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Login";
            this.Load += new EventHandler(this.LoginForm_Load);
            this.Controls.SetChildIndex(this.lbServer, 0);
            this.Controls.SetChildIndex(this.lbServerType, 0);
            this.Controls.SetChildIndex(this.lbDBuser, 0);
            this.Controls.SetChildIndex(this.lbPassword, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.pbServer, 0);
            this.Controls.SetChildIndex(this.cbxServer, 0);
            this.Controls.SetChildIndex(this.pbUserName, 0);
            this.Controls.SetChildIndex(this.tbUserName, 0);
            this.Controls.SetChildIndex(this.pbPassword, 0);
            this.Controls.SetChildIndex(this.tbPassword, 0);
            this.Controls.SetChildIndex(this.pbShowPwd, 0);
            this.Controls.SetChildIndex(this.tbServerType, 0);
            this.Controls.SetChildIndex(this.pbAutoFill, 0);
            this.Controls.SetChildIndex(this.chboxRemeberPwd, 0);
            this.Controls.SetChildIndex(this.pbRemoveServer, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pbAutoFill)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbShowPwd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbUserName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRemoveServer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
