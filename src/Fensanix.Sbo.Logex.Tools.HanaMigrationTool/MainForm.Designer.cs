namespace Fensanix.Sbo.Logex.Tools.HanaMigrationTool
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_txtMainOutput = new Fensanix.Foundation.WinGui.TextBox();
            this.m_pnlBottom = new System.Windows.Forms.Panel();
            this.m_txtStatusBar = new Fensanix.Foundation.WinGui.TextBox();
            this.m_pnlInput = new System.Windows.Forms.Panel();
            this.m_lblDatabaseName = new System.Windows.Forms.Label();
            this.m_lblConnection = new System.Windows.Forms.Label();
            this.m_cmbConnection = new System.Windows.Forms.ComboBox();
            this.m_btnStart = new Fensanix.Foundation.WinGui.Button();
            this.m_pnlBottom.SuspendLayout();
            this.m_pnlInput.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_txtMainOutput
            // 
            this.m_txtMainOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtMainOutput.LocalizationKey = null;
            this.m_txtMainOutput.Location = new System.Drawing.Point(4, 124);
            this.m_txtMainOutput.Multiline = true;
            this.m_txtMainOutput.Name = "m_txtMainOutput";
            this.m_txtMainOutput.ReadOnly = true;
            this.m_txtMainOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_txtMainOutput.Size = new System.Drawing.Size(576, 414);
            this.m_txtMainOutput.TabIndex = 0;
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
            this.m_txtStatusBar.LocalizationKey = null;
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
            this.m_pnlInput.Controls.Add(this.m_btnStart);
            this.m_pnlInput.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_pnlInput.Location = new System.Drawing.Point(4, 24);
            this.m_pnlInput.Name = "m_pnlInput";
            this.m_pnlInput.Size = new System.Drawing.Size(576, 100);
            this.m_pnlInput.TabIndex = 15;
            // 
            // m_lblDatabaseName
            // 
            this.m_lblDatabaseName.AutoSize = true;
            this.m_lblDatabaseName.Location = new System.Drawing.Point(303, 12);
            this.m_lblDatabaseName.Name = "m_lblDatabaseName";
            this.m_lblDatabaseName.Size = new System.Drawing.Size(0, 13);
            this.m_lblDatabaseName.TabIndex = 7;
            // 
            // m_lblConnection
            // 
            this.m_lblConnection.AutoSize = true;
            this.m_lblConnection.Location = new System.Drawing.Point(12, 12);
            this.m_lblConnection.Name = "m_lblConnection";
            this.m_lblConnection.Size = new System.Drawing.Size(64, 13);
            this.m_lblConnection.TabIndex = 6;
            this.m_lblConnection.Text = "Connection:";
            // 
            // m_cmbConnection
            // 
            this.m_cmbConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbConnection.FormattingEnabled = true;
            this.m_cmbConnection.Location = new System.Drawing.Point(82, 9);
            this.m_cmbConnection.Name = "m_cmbConnection";
            this.m_cmbConnection.Size = new System.Drawing.Size(215, 21);
            this.m_cmbConnection.TabIndex = 5;
            this.m_cmbConnection.SelectedValueChanged += new System.EventHandler(this.m_cmbConnection_SelectedValueChanged);
            // 
            // m_btnStart
            // 
            this.m_btnStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnStart.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_btnStart.HideKey = null;
            this.m_btnStart.LocalizationKey = null;
            this.m_btnStart.Location = new System.Drawing.Point(478, 12);
            this.m_btnStart.Name = "m_btnStart";
            this.m_btnStart.Size = new System.Drawing.Size(86, 75);
            this.m_btnStart.TabIndex = 1;
            this.m_btnStart.Text = "Start";
            this.m_btnStart.UseVisualStyleBackColor = true;
            this.m_btnStart.Click += new System.EventHandler(this.m_btnStart_Click);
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
            this.Text = "Fensanix HANA Migration";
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

        private Fensanix.Foundation.WinGui.TextBox m_txtMainOutput;
        private System.Windows.Forms.Panel m_pnlBottom;
        private Fensanix.Foundation.WinGui.TextBox m_txtStatusBar;
        private System.Windows.Forms.Panel m_pnlInput;
        private Fensanix.Foundation.WinGui.Button m_btnStart;
        private System.Windows.Forms.Label m_lblConnection;
        private System.Windows.Forms.ComboBox m_cmbConnection;
        private System.Windows.Forms.Label m_lblDatabaseName;
    }
}
