namespace Fensanix.Sbo.Logex.Tools.UpdateDatabaseTool
{
    partial class MainForm
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TextBox m_txtMainOutput;
		private System.Windows.Forms.Panel m_pnlBottom;
		private System.Windows.Forms.TextBox m_txtStatusBar;
		private System.Windows.Forms.Panel m_pnlInput;
		private System.Windows.Forms.CheckBox m_chbUpgradeDB;
		private System.Windows.Forms.Button m_btnStart;
		private System.Windows.Forms.CheckBox m_chbUpdateLocalizations;
		private System.Windows.Forms.CheckBox m_chbUpdateAddOnFiles;
		private System.Windows.Forms.CheckBox m_chbCreateUDFs;
		private System.Windows.Forms.Label m_lblConnection;
		private System.Windows.Forms.ComboBox m_cmbConnection;
		private System.Windows.Forms.Label m_lblDatabaseName;
    private System.Windows.Forms.CheckBox m_chbForceInstallTransactionNotification;

		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.m_txtMainOutput = new System.Windows.Forms.TextBox();
			this.m_pnlBottom = new System.Windows.Forms.Panel();
			this.m_txtStatusBar = new System.Windows.Forms.TextBox();
			this.m_pnlInput = new System.Windows.Forms.Panel();
			this.m_lblDatabaseName = new System.Windows.Forms.Label();
			this.m_lblConnection = new System.Windows.Forms.Label();
			this.m_cmbConnection = new System.Windows.Forms.ComboBox();
      this.m_chbForceInstallTransactionNotification = new System.Windows.Forms.CheckBox();
			this.m_chbCreateUDFs = new System.Windows.Forms.CheckBox();
			this.m_chbUpdateAddOnFiles = new System.Windows.Forms.CheckBox();
			this.m_chbUpdateLocalizations = new System.Windows.Forms.CheckBox();
			this.m_btnStart = new System.Windows.Forms.Button();
			this.m_chbUpgradeDB = new System.Windows.Forms.CheckBox();
			this.m_pnlBottom.SuspendLayout();
			this.m_pnlInput.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_txtMainOutput
			// 
			this.m_txtMainOutput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_txtMainOutput.Location = new System.Drawing.Point(4, 130);
			this.m_txtMainOutput.Multiline = true;
			this.m_txtMainOutput.Name = "m_txtMainOutput";
			this.m_txtMainOutput.ReadOnly = true;
			this.m_txtMainOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.m_txtMainOutput.Size = new System.Drawing.Size(576, 408);
			this.m_txtMainOutput.TabIndex = 0;
      this.m_txtMainOutput.Text = "\r\nAs of version 2023.06 the default logging location has been changed to %ProgramData%/Elderix It/WMS.";
			// 
			// m_pnlBottom
			// 
			this.m_pnlBottom.Controls.Add(this.m_txtStatusBar);
			this.m_pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_pnlBottom.Location = new System.Drawing.Point(4, 538);
			this.m_pnlBottom.Name = "m_pnlBottom";
			this.m_pnlBottom.Size = new System.Drawing.Size(576, 20);
			this.m_pnlBottom.TabIndex = 1;
			// 
			// m_txtStatusBar
			// 
			this.m_txtStatusBar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_txtStatusBar.Enabled = false;
			this.m_txtStatusBar.Location = new System.Drawing.Point(0, 0);
			this.m_txtStatusBar.Name = "m_txtStatusBar";
			this.m_txtStatusBar.Size = new System.Drawing.Size(576, 20);
			this.m_txtStatusBar.TabIndex = 0;
			// 
			// m_pnlInput
			// 
			this.m_pnlInput.Controls.Add(this.m_lblDatabaseName);
			this.m_pnlInput.Controls.Add(this.m_lblConnection);
			this.m_pnlInput.Controls.Add(this.m_cmbConnection);
      this.m_pnlInput.Controls.Add(this.m_chbForceInstallTransactionNotification);
			this.m_pnlInput.Controls.Add(this.m_chbCreateUDFs);
			this.m_pnlInput.Controls.Add(this.m_chbUpdateAddOnFiles);
			this.m_pnlInput.Controls.Add(this.m_chbUpdateLocalizations);
			this.m_pnlInput.Controls.Add(this.m_btnStart);
			this.m_pnlInput.Controls.Add(this.m_chbUpgradeDB);
			this.m_pnlInput.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_pnlInput.Location = new System.Drawing.Point(4, 24);
			this.m_pnlInput.Name = "m_pnlInput";
			this.m_pnlInput.Size = new System.Drawing.Size(576, 106);
			this.m_pnlInput.TabIndex = 15;
			// 
			// m_lblDatabaseName
			// 
			this.m_lblDatabaseName.AutoSize = true;
			this.m_lblDatabaseName.Location = new System.Drawing.Point(303, 12);
			this.m_lblDatabaseName.Name = "m_lblDatabaseName";
			this.m_lblDatabaseName.Size = new System.Drawing.Size(0, 13);
			this.m_lblDatabaseName.TabIndex = 0;
			// 
			// m_lblConnection
			// 
			this.m_lblConnection.AutoSize = true;
			this.m_lblConnection.Location = new System.Drawing.Point(12, 12);
			this.m_lblConnection.Name = "m_lblConnection";
			this.m_lblConnection.Size = new System.Drawing.Size(64, 13);
			this.m_lblConnection.TabIndex = 0;
			this.m_lblConnection.Text = "Connection:";
			// 
			// m_cmbConnection
			// 
			this.m_cmbConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cmbConnection.FormattingEnabled = true;
			this.m_cmbConnection.Location = new System.Drawing.Point(82, 9);
			this.m_cmbConnection.Name = "m_cmbConnection";
			this.m_cmbConnection.Size = new System.Drawing.Size(215, 21);
			this.m_cmbConnection.TabIndex = 1;
			this.m_cmbConnection.SelectedValueChanged += new System.EventHandler(this.m_cmbConnection_SelectedValueChanged);
			this.m_cmbConnection.TextChanged += new System.EventHandler(this.m_cmbConnection_TextChanged);
			// 
      // m_chbForceInstallTransactionNotification
      // 
      this.m_chbForceInstallTransactionNotification.AutoSize = true;
      this.m_chbForceInstallTransactionNotification.Enabled = false;
      this.m_chbForceInstallTransactionNotification.Location = new System.Drawing.Point(29, 71);
      this.m_chbForceInstallTransactionNotification.Name = "m_chbForceInstallTransactionNotification";
      this.m_chbForceInstallTransactionNotification.Size = new System.Drawing.Size(434, 17);
      this.m_chbForceInstallTransactionNotification.TabIndex = 4;
      this.m_chbForceInstallTransactionNotification.Text = "Force to re-install TORDENIA_SP_TransactionNotification (This will overwrite customizat" +
    "ions!)";
      this.m_chbForceInstallTransactionNotification.UseVisualStyleBackColor = true;
      // 
			// m_chbCreateUDFs
			// 
			this.m_chbCreateUDFs.AutoSize = true;
			this.m_chbCreateUDFs.Checked = true;
			this.m_chbCreateUDFs.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_chbCreateUDFs.Enabled = false;
			this.m_chbCreateUDFs.Location = new System.Drawing.Point(29, 53);
			this.m_chbCreateUDFs.Name = "m_chbCreateUDFs";
			this.m_chbCreateUDFs.Size = new System.Drawing.Size(248, 17);
			this.m_chbCreateUDFs.TabIndex = 3;
			this.m_chbCreateUDFs.Text = "Create User Defined Fields (slow on large DB\'s)";
			this.m_chbCreateUDFs.UseVisualStyleBackColor = true;
			// 
			// m_chbUpdateAddOnFiles
			// 
			this.m_chbUpdateAddOnFiles.AutoSize = true;
			this.m_chbUpdateAddOnFiles.Checked = true;
			this.m_chbUpdateAddOnFiles.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_chbUpdateAddOnFiles.Enabled = false;
			this.m_chbUpdateAddOnFiles.Location = new System.Drawing.Point(305, 53);
			this.m_chbUpdateAddOnFiles.Name = "m_chbUpdateAddOnFiles";
			this.m_chbUpdateAddOnFiles.Size = new System.Drawing.Size(118, 17);
			this.m_chbUpdateAddOnFiles.TabIndex = 6;
			this.m_chbUpdateAddOnFiles.Text = "Update add-on files";
			this.m_chbUpdateAddOnFiles.UseVisualStyleBackColor = true;
			// 
			// m_chbUpdateLocalizations
			// 
			this.m_chbUpdateLocalizations.AutoSize = true;
			this.m_chbUpdateLocalizations.Checked = true;
			this.m_chbUpdateLocalizations.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_chbUpdateLocalizations.Enabled = false;
			this.m_chbUpdateLocalizations.Location = new System.Drawing.Point(305, 35);
			this.m_chbUpdateLocalizations.Name = "m_chbUpdateLocalizations";
			this.m_chbUpdateLocalizations.Size = new System.Drawing.Size(121, 17);
			this.m_chbUpdateLocalizations.TabIndex = 5;
			this.m_chbUpdateLocalizations.Text = "Update localizations";
			this.m_chbUpdateLocalizations.UseVisualStyleBackColor = true;
			// 
			// m_btnStart
			// 
			this.m_btnStart.Enabled = false;
			this.m_btnStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_btnStart.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_btnStart.Location = new System.Drawing.Point(489, 12);
			this.m_btnStart.Name = "m_btnStart";
			this.m_btnStart.Size = new System.Drawing.Size(75, 75);
			this.m_btnStart.TabIndex = 7;
			this.m_btnStart.Text = "Start";
			this.m_btnStart.UseVisualStyleBackColor = true;
			this.m_btnStart.Click += new System.EventHandler(this.m_btnStart_Click);
			// 
			// m_chbUpgradeDB
			// 
			this.m_chbUpgradeDB.AutoSize = true;
			this.m_chbUpgradeDB.Checked = true;
			this.m_chbUpgradeDB.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_chbUpgradeDB.Enabled = false;
			this.m_chbUpgradeDB.Location = new System.Drawing.Point(12, 35);
			this.m_chbUpgradeDB.Name = "m_chbUpgradeDB";
			this.m_chbUpgradeDB.Size = new System.Drawing.Size(114, 17);
			this.m_chbUpgradeDB.TabIndex = 2;
			this.m_chbUpgradeDB.Text = "Upgrade database";
			this.m_chbUpgradeDB.UseVisualStyleBackColor = true;
			this.m_chbUpgradeDB.CheckedChanged += new System.EventHandler(this.m_chbUpgradeDB_CheckedChanged);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(584, 562);
			this.Controls.Add(this.m_txtMainOutput);
			this.Controls.Add(this.m_pnlInput);
			this.Controls.Add(this.m_pnlBottom);
			this.Name = "MainForm";
			this.Text = "Fensanix Database Upgrade";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Controls.SetChildIndex(this.m_pnlBottom, 0);
			this.Controls.SetChildIndex(this.m_pnlInput, 0);
			this.Controls.SetChildIndex(this.m_txtMainOutput, 0);
			this.m_pnlBottom.ResumeLayout(false);
			this.m_pnlBottom.PerformLayout();
			this.m_pnlInput.ResumeLayout(false);
			this.m_pnlInput.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
