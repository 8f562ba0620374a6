namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    partial class ChangeLogLevelForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_lblLogFile = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_tbLogFile = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_cmbLevels = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_btnOk = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnCancel = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.SuspendLayout();
            // 
            // m_lblLogFile
            // 
            this.m_lblLogFile.AutoSize = true;
            this.m_lblLogFile.LocalizationKey = null;
            this.m_lblLogFile.Location = new System.Drawing.Point(13, 33);
            this.m_lblLogFile.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblLogFile.Name = "m_lblLogFile";
            this.m_lblLogFile.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblLogFile.Size = new System.Drawing.Size(44, 14);
            this.m_lblLogFile.TabIndex = 0;
            this.m_lblLogFile.Text = "Log file:";
            this.m_lblLogFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_tbLogFile
            // 
            this.m_tbLogFile.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            this.m_tbLogFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_tbLogFile.Location = new System.Drawing.Point(16, 51);
            this.m_tbLogFile.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_tbLogFile.Multiline = true;
            this.m_tbLogFile.Name = "m_tbLogFile";
            this.m_tbLogFile.ReadOnly = true;
            this.m_tbLogFile.Size = new System.Drawing.Size(291, 21);
            this.m_tbLogFile.TabIndex = 1;
            this.m_tbLogFile.TabStop = false;
            this.m_tbLogFile.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // m_cmbLevels
            // 
            this.m_cmbLevels.BackColor = System.Drawing.Color.White;
            this.m_cmbLevels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbLevels.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbLevels.FormattingEnabled = true;
            this.m_cmbLevels.LinkedLabelID = null;
            this.m_cmbLevels.Location = new System.Drawing.Point(93, 100);
            this.m_cmbLevels.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbLevels.Name = "m_cmbLevels";
            this.m_cmbLevels.Size = new System.Drawing.Size(142, 21);
            this.m_cmbLevels.TabIndex = 2;
            // 
            // m_btnOk
            // 
            this.m_btnOk.GradientColorOne = System.Drawing.Color.FromArgb(245, 231, 188);
            this.m_btnOk.GradientColorTwo = System.Drawing.Color.FromArgb(240, 209, 98);
            this.m_btnOk.Image = null;
            this.m_btnOk.LocalizationKey = null;
            this.m_btnOk.Location = new System.Drawing.Point(16, 146);
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new System.Drawing.Size(75, 23);
            this.m_btnOk.TabIndex = 3;
            this.m_btnOk.Text = "OK";
            this.m_btnOk.UseVisualStyleBackColor = true;
            this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.GradientColorOne = System.Drawing.Color.FromArgb(245, 231, 188);
            this.m_btnCancel.GradientColorTwo = System.Drawing.Color.FromArgb(240, 209, 98);
            this.m_btnCancel.Image = null;
            this.m_btnCancel.LocalizationKey = null;
            this.m_btnCancel.Location = new System.Drawing.Point(232, 146);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 4;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // ChangeLogLevelForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(325, 186);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_cmbLevels);
            this.Controls.Add(this.m_tbLogFile);
            this.Controls.Add(this.m_lblLogFile);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(325, 186);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(325, 186);
            this.Name = "ChangeLogLevelForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Change Log Level";
            this.Shown += new System.EventHandler(this.ChangeLogLevelForm_Shown);
            this.Controls.SetChildIndex(this.m_lblLogFile, 0);
            this.Controls.SetChildIndex(this.m_tbLogFile, 0);
            this.Controls.SetChildIndex(this.m_cmbLevels, 0);
            this.Controls.SetChildIndex(this.m_btnOk, 0);
            this.Controls.SetChildIndex(this.m_btnCancel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Fensanix.Foundation.WinGui.Sbo.Label m_lblLogFile;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_tbLogFile;
        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbLevels;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnOk;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnCancel;
    }
}
