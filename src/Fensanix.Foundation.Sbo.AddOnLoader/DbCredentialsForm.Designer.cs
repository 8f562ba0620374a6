namespace Fensanix.Foundation.Sbo.AddOnLoader
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class DbCredentialsForm : Form
    {
        private IContainer components = null;
        private TableLayoutPanel layButtons;
        private Button btnOk;
        private Button btnCancel;
        private Label label1;
        private Label label2;
        private TextBox txtUserName;
        private TextBox txtPassword;
        private TableLayoutPanel layData;
        private Label lblMsg;

        public string UserName
        {
            get { return this.txtUserName.Text; }
            set { this.txtUserName.Text = value; }
        }

        
        public string Password
        {
            get { return this.txtPassword.Text; }
            set { this.txtPassword.Text = value; }
        }

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DbCredentialsForm"/> class.
        /// </summary>
        public DbCredentialsForm()
        {
            this.InitializeComponent();
        }

        #endregion
        
        /// <summary>
        /// Shows form with given error message
        /// </summary>
        /// <param name="parent">parent dialog window</param>
        /// <param name="errorMsg">the error message</param>
        /// <returns>dialog result</returns>
        public DialogResult ShowUsing(IWin32Window parent, string errorMsg)
        {
            if(!string.IsNullOrEmpty(errorMsg))
            {
                lblMsg.Text = errorMsg + "\r\nPlease enter user name and password for database access: \r\n(Note: This is NOT your SAP user name and password...) ";
            }
            return this.ShowDialog(parent);
        }

        private void DbCredentialsForm_VisibleChanged(object sender, System.EventArgs e)
        {
            // set client size to fit its content
            if (this.Visible)
            {
                // Mono's table gives its percent-sized row of docked buttons no preferred size (0), and the
                // buttons were left outside the form; there the table's own height stands for it.
                int buttonsHeight = System.Environment.OSVersion.Platform == System.PlatformID.Win32NT ? this.layButtons.PreferredSize.Height : this.layButtons.Height;
                this.ClientSize = new Size(System.Math.Max(this.layData.PreferredSize.Width + 40, 300),
                                           this.layData.PreferredSize.Height +  buttonsHeight);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DbCredentialsForm));
            this.layButtons = new TableLayoutPanel();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            this.txtUserName = new TextBox();
            this.txtPassword = new TextBox();
            this.layData = new TableLayoutPanel();
            this.lblMsg = new Label();
            this.layButtons.SuspendLayout();
            this.layData.SuspendLayout();
            this.SuspendLayout();
            // 
            // layButtons
            // 
            this.layButtons.ColumnCount = 2;
            this.layButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.layButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.layButtons.Controls.Add(this.btnOk, 0, 0);
            this.layButtons.Controls.Add(this.btnCancel, 1, 0);
            this.layButtons.Dock = DockStyle.Bottom;
            this.layButtons.Location = new Point(0, 243);
            this.layButtons.Name = "layButtons";
            this.layButtons.RowCount = 1;
            this.layButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.layButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.layButtons.Size = new Size(394, 30);
            this.layButtons.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Dock = DockStyle.Right;
            this.btnOk.Location = new Point(119, 3);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 24);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Dock = DockStyle.Left;
            this.btnCancel.Location = new Point(200, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 24);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(57, 79);
            this.label1.Name = "label1";
            this.label1.Size = new Size(56, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Password:";
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(52, 49);
            this.label2.Name = "label2";
            this.label2.Size = new Size(61, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "User name:";
            // 
            // txtUserName
            // 
            this.txtUserName.Anchor = AnchorStyles.Left;
            this.txtUserName.Location = new Point(119, 46);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new Size(150, 20);
            this.txtUserName.TabIndex = 3;
            // 
            // txtPassword
            // 
            this.txtPassword.Anchor = AnchorStyles.Left;
            this.txtPassword.Location = new Point(119, 76);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(150, 20);
            this.txtPassword.TabIndex = 4;
            // 
            // layData
            // 
            this.layData.AutoSize = true;
            this.layData.ColumnCount = 4;
            this.layData.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.layData.ColumnStyles.Add(new ColumnStyle());
            this.layData.ColumnStyles.Add(new ColumnStyle());
            this.layData.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.layData.Controls.Add(this.label2, 1, 1);
            this.layData.Controls.Add(this.txtPassword, 2, 2);
            this.layData.Controls.Add(this.txtUserName, 2, 1);
            this.layData.Controls.Add(this.label1, 1, 2);
            this.layData.Controls.Add(this.lblMsg, 1, 0);
            this.layData.Dock = DockStyle.Top;
            this.layData.Location = new Point(0, 0);
            this.layData.Name = "layData";
            this.layData.RowCount = 3;
            this.layData.RowStyles.Add(new RowStyle(SizeType.Absolute, 41F));
            this.layData.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.layData.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.layData.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.layData.Size = new Size(394, 101);
            this.layData.TabIndex = 5;
            // 
            // lblMsg
            // 
            this.lblMsg.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.lblMsg.AutoSize = true;
            this.layData.SetColumnSpan(this.lblMsg, 2);
            this.lblMsg.Location = new Point(52, 14);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new Size(289, 13);
            this.lblMsg.TabIndex = 6;
            this.lblMsg.Text = "Please enter user name and password for database access: \r\n(Note: This is NOT you" +
    "r SAP user name and password...)";
            // 
            // DbCredentialsForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(394, 273);
            this.Controls.Add(this.layData);
            this.Controls.Add(this.layButtons);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DbCredentialsForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "AddOnManager - Set DB credentials";
            this.VisibleChanged += new System.EventHandler(this.DbCredentialsForm_VisibleChanged);
            this.layButtons.ResumeLayout(false);
            this.layData.ResumeLayout(false);
            this.layData.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
