namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    partial class CustomProjectRelinkForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblProjectName = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtProjectName = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblAliasName = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtAliasName = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblSourceSbo = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtSourceSbo = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblTargetSbo = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbTargetSbo = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblSourceWms = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtSourceWms = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblTargetWms = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbTargetWms = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_btnRelink = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnClose = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_txtLog = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblLog = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.SuspendLayout();
            // 
            // m_lblProjectName
            // 
            this.m_lblProjectName.AutoSize = true;
            this.m_lblProjectName.LocalizationKey = null;
            this.m_lblProjectName.Location = new System.Drawing.Point(14, 36);
            this.m_lblProjectName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblProjectName.Name = "m_lblProjectName";
            this.m_lblProjectName.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblProjectName.Size = new System.Drawing.Size(71, 14);
            this.m_lblProjectName.TabIndex = 15;
            this.m_lblProjectName.Text = "Name in SVN";
            this.m_lblProjectName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtProjectName
            // 
            this.m_txtProjectName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.m_txtProjectName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtProjectName.Location = new System.Drawing.Point(122, 35);
            this.m_txtProjectName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtProjectName.Multiline = true;
            this.m_txtProjectName.Name = "m_txtProjectName";
            this.m_txtProjectName.ReadOnly = true;
            this.m_txtProjectName.Size = new System.Drawing.Size(131, 20);
            this.m_txtProjectName.TabIndex = 16;
            // 
            // m_lblAliasName
            // 
            this.m_lblAliasName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblAliasName.AutoSize = true;
            this.m_lblAliasName.LocalizationKey = null;
            this.m_lblAliasName.Location = new System.Drawing.Point(284, 36);
            this.m_lblAliasName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblAliasName.Name = "m_lblAliasName";
            this.m_lblAliasName.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblAliasName.Size = new System.Drawing.Size(67, 14);
            this.m_lblAliasName.TabIndex = 17;
            this.m_lblAliasName.Text = "Name in files";
            this.m_lblAliasName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtAliasName
            // 
            this.m_txtAliasName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtAliasName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.m_txtAliasName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtAliasName.Location = new System.Drawing.Point(394, 35);
            this.m_txtAliasName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtAliasName.Multiline = true;
            this.m_txtAliasName.Name = "m_txtAliasName";
            this.m_txtAliasName.ReadOnly = true;
            this.m_txtAliasName.Size = new System.Drawing.Size(131, 20);
            this.m_txtAliasName.TabIndex = 18;
            // 
            // m_lblSourceSbo
            // 
            this.m_lblSourceSbo.AutoSize = true;
            this.m_lblSourceSbo.LocalizationKey = null;
            this.m_lblSourceSbo.Location = new System.Drawing.Point(14, 68);
            this.m_lblSourceSbo.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblSourceSbo.Name = "m_lblSourceSbo";
            this.m_lblSourceSbo.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblSourceSbo.Size = new System.Drawing.Size(103, 14);
            this.m_lblSourceSbo.TabIndex = 19;
            this.m_lblSourceSbo.Text = "Source SBO version";
            this.m_lblSourceSbo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtSourceSbo
            // 
            this.m_txtSourceSbo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.m_txtSourceSbo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtSourceSbo.Location = new System.Drawing.Point(122, 67);
            this.m_txtSourceSbo.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtSourceSbo.Multiline = true;
            this.m_txtSourceSbo.Name = "m_txtSourceSbo";
            this.m_txtSourceSbo.ReadOnly = true;
            this.m_txtSourceSbo.Size = new System.Drawing.Size(131, 20);
            this.m_txtSourceSbo.TabIndex = 20;
            // 
            // m_lblTargetSbo
            // 
            this.m_lblTargetSbo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblTargetSbo.AutoSize = true;
            this.m_lblTargetSbo.LocalizationKey = null;
            this.m_lblTargetSbo.Location = new System.Drawing.Point(284, 68);
            this.m_lblTargetSbo.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblTargetSbo.Name = "m_lblTargetSbo";
            this.m_lblTargetSbo.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblTargetSbo.Size = new System.Drawing.Size(100, 14);
            this.m_lblTargetSbo.TabIndex = 21;
            this.m_lblTargetSbo.Text = "Target SBO version";
            this.m_lblTargetSbo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbTargetSbo
            // 
            this.m_cmbTargetSbo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbTargetSbo.BackColor = System.Drawing.Color.White;
            this.m_cmbTargetSbo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbTargetSbo.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbTargetSbo.FormattingEnabled = true;
            this.m_cmbTargetSbo.Items.AddRange(new object[] {
            "SBO  10  MSSQL",
            "SBO  10  HANA"});
            this.m_cmbTargetSbo.LinkedLabelID = null;
            this.m_cmbTargetSbo.Location = new System.Drawing.Point(394, 66);
            this.m_cmbTargetSbo.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbTargetSbo.Name = "m_cmbTargetSbo";
            this.m_cmbTargetSbo.Size = new System.Drawing.Size(131, 21);
            this.m_cmbTargetSbo.TabIndex = 22;
            // 
            // m_lblSourceWms
            // 
            this.m_lblSourceWms.AutoSize = true;
            this.m_lblSourceWms.LocalizationKey = null;
            this.m_lblSourceWms.Location = new System.Drawing.Point(14, 100);
            this.m_lblSourceWms.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblSourceWms.Name = "m_lblSourceWms";
            this.m_lblSourceWms.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblSourceWms.Size = new System.Drawing.Size(108, 14);
            this.m_lblSourceWms.TabIndex = 23;
            this.m_lblSourceWms.Text = "Source WMS version";
            this.m_lblSourceWms.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtSourceWms
            // 
            this.m_txtSourceWms.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.m_txtSourceWms.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtSourceWms.Location = new System.Drawing.Point(122, 99);
            this.m_txtSourceWms.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtSourceWms.Multiline = true;
            this.m_txtSourceWms.Name = "m_txtSourceWms";
            this.m_txtSourceWms.ReadOnly = true;
            this.m_txtSourceWms.Size = new System.Drawing.Size(131, 20);
            this.m_txtSourceWms.TabIndex = 24;
            // 
            // m_lblTargetWms
            // 
            this.m_lblTargetWms.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblTargetWms.AutoSize = true;
            this.m_lblTargetWms.LocalizationKey = null;
            this.m_lblTargetWms.Location = new System.Drawing.Point(284, 100);
            this.m_lblTargetWms.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblTargetWms.Name = "m_lblTargetWms";
            this.m_lblTargetWms.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblTargetWms.Size = new System.Drawing.Size(105, 14);
            this.m_lblTargetWms.TabIndex = 25;
            this.m_lblTargetWms.Text = "Target WMS version";
            this.m_lblTargetWms.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbTargetWms
            // 
            this.m_cmbTargetWms.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbTargetWms.BackColor = System.Drawing.Color.White;
            this.m_cmbTargetWms.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbTargetWms.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbTargetWms.FormattingEnabled = true;
            this.m_cmbTargetWms.LinkedLabelID = null;
            this.m_cmbTargetWms.Location = new System.Drawing.Point(394, 98);
            this.m_cmbTargetWms.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbTargetWms.Name = "m_cmbTargetWms";
            this.m_cmbTargetWms.Size = new System.Drawing.Size(131, 21);
            this.m_cmbTargetWms.TabIndex = 26;
            this.m_cmbTargetWms.SelectedIndexChanged += new System.EventHandler(this.m_cmbTargetWms_SelectedIndexChanged);
            // 
            // m_btnRelink
            // 
            this.m_btnRelink.Enabled = false;
            this.m_btnRelink.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnRelink.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnRelink.Image = null;
            this.m_btnRelink.LocalizationKey = null;
            this.m_btnRelink.Location = new System.Drawing.Point(17, 131);
            this.m_btnRelink.Name = "m_btnRelink";
            this.m_btnRelink.Size = new System.Drawing.Size(75, 23);
            this.m_btnRelink.TabIndex = 27;
            this.m_btnRelink.Text = "Relink";
            this.m_btnRelink.UseVisualStyleBackColor = true;
            this.m_btnRelink.Click += new System.EventHandler(this.m_btnRelink_Click);
            // 
            // m_btnClose
            // 
            this.m_btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnClose.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnClose.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnClose.Image = null;
            this.m_btnClose.LocalizationKey = null;
            this.m_btnClose.Location = new System.Drawing.Point(450, 131);
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Size = new System.Drawing.Size(75, 23);
            this.m_btnClose.TabIndex = 28;
            this.m_btnClose.Text = "Cancel";
            this.m_btnClose.UseVisualStyleBackColor = true;
            this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
            // 
            // m_txtLog
            // 
            this.m_txtLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtLog.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.m_txtLog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtLog.Location = new System.Drawing.Point(7, 187);
            this.m_txtLog.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtLog.Multiline = true;
            this.m_txtLog.Name = "m_txtLog";
            this.m_txtLog.ReadOnly = true;
            this.m_txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.m_txtLog.Size = new System.Drawing.Size(530, 296);
            this.m_txtLog.TabIndex = 29;
            // 
            // m_lblLog
            // 
            this.m_lblLog.AutoSize = true;
            this.m_lblLog.LocalizationKey = null;
            this.m_lblLog.Location = new System.Drawing.Point(14, 170);
            this.m_lblLog.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblLog.Name = "m_lblLog";
            this.m_lblLog.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblLog.Size = new System.Drawing.Size(25, 14);
            this.m_lblLog.TabIndex = 30;
            this.m_lblLog.Text = "Log";
            this.m_lblLog.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CustomProjectRelinkForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 490);
            this.Controls.Add(this.m_lblLog);
            this.Controls.Add(this.m_txtLog);
            this.Controls.Add(this.m_btnClose);
            this.Controls.Add(this.m_btnRelink);
            this.Controls.Add(this.m_cmbTargetWms);
            this.Controls.Add(this.m_lblTargetWms);
            this.Controls.Add(this.m_txtSourceWms);
            this.Controls.Add(this.m_lblSourceWms);
            this.Controls.Add(this.m_cmbTargetSbo);
            this.Controls.Add(this.m_lblTargetSbo);
            this.Controls.Add(this.m_txtSourceSbo);
            this.Controls.Add(this.m_lblSourceSbo);
            this.Controls.Add(this.m_txtAliasName);
            this.Controls.Add(this.m_lblAliasName);
            this.Controls.Add(this.m_txtProjectName);
            this.Controls.Add(this.m_lblProjectName);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(544, 490);
            this.Name = "CustomProjectRelinkForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Custom Project Relink";
            this.Controls.SetChildIndex(this.m_lblProjectName, 0);
            this.Controls.SetChildIndex(this.m_txtProjectName, 0);
            this.Controls.SetChildIndex(this.m_lblAliasName, 0);
            this.Controls.SetChildIndex(this.m_txtAliasName, 0);
            this.Controls.SetChildIndex(this.m_lblSourceSbo, 0);
            this.Controls.SetChildIndex(this.m_txtSourceSbo, 0);
            this.Controls.SetChildIndex(this.m_lblTargetSbo, 0);
            this.Controls.SetChildIndex(this.m_cmbTargetSbo, 0);
            this.Controls.SetChildIndex(this.m_lblSourceWms, 0);
            this.Controls.SetChildIndex(this.m_txtSourceWms, 0);
            this.Controls.SetChildIndex(this.m_lblTargetWms, 0);
            this.Controls.SetChildIndex(this.m_cmbTargetWms, 0);
            this.Controls.SetChildIndex(this.m_btnRelink, 0);
            this.Controls.SetChildIndex(this.m_btnClose, 0);
            this.Controls.SetChildIndex(this.m_txtLog, 0);
            this.Controls.SetChildIndex(this.m_lblLog, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Fensanix.Foundation.WinGui.Sbo.Label m_lblProjectName;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtProjectName;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblAliasName;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtAliasName;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblSourceSbo;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtSourceSbo;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblTargetSbo;
        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbTargetSbo;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblSourceWms;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtSourceWms;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblTargetWms;
        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbTargetWms;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnRelink;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnClose;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtLog;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblLog;
    }
}
