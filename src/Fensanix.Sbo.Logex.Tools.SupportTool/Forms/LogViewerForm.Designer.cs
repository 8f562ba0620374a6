using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    partial class LogViewerForm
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
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            dtDateFrom = new Foundation.WinGui.Sbo.DateTimePicker();
            dgvLog = new Foundation.WinGui.Sbo.DataGridView();
            btnClose = new Foundation.WinGui.Sbo.Button();
            btnSetFilter = new Foundation.WinGui.Sbo.Button();
            cbxKeywords = new Foundation.WinGui.Sbo.ComboBox();
            lbKeyword1 = new Foundation.WinGui.Sbo.Label();
            btnClearFilter = new Foundation.WinGui.Sbo.Button();
            lblHelp = new Foundation.WinGui.Sbo.Label();
            chbError = new Foundation.WinGui.Sbo.CheckBox();
            chbWarn = new Foundation.WinGui.Sbo.CheckBox();
            chbDebug = new Foundation.WinGui.Sbo.CheckBox();
            chbInfo = new Foundation.WinGui.Sbo.CheckBox();
            lblFromDate = new Foundation.WinGui.Sbo.Label();
            ((System.ComponentModel.ISupportInitialize)dgvLog).BeginInit();
            SuspendLayout();
            // 
            // dtDateFrom
            // 
            dtDateFrom.BackColor = Color.White;
            dtDateFrom.Checked = false;
            dtDateFrom.Format = DateTimePickerFormat.Short;
            dtDateFrom.Location = new Point(43, 33);
            dtDateFrom.Margin = new Padding(0, 0, 0, 1);
            dtDateFrom.Name = "dtDateFrom";
            dtDateFrom.ShowCheckBox = true;
            dtDateFrom.Size = new Size(101, 20);
            dtDateFrom.TabIndex = 15;
            dtDateFrom.Value = new DateTime(2019, 4, 8, 0, 0, 0, 0);
            dtDateFrom.EnabledChanged += dtDateFrom_EnabledChanged;
            // 
            // dgvLog
            // 
            dgvLog.AllowUserToAddRows = false;
            dgvLog.AllowUserToDeleteRows = false;
            dgvLog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvLog.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(229, 229, 229);
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            dgvLog.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dgvLog.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.FromArgb(231, 231, 231);
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(252, 221, 130);
            dataGridViewCellStyle2.SelectionForeColor = Color.Black;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            dgvLog.DefaultCellStyle = dataGridViewCellStyle2;
            dgvLog.GridColor = Color.FromArgb(204, 204, 204);
            dgvLog.LocalizationKey = null;
            dgvLog.Location = new Point(4, 63);
            dgvLog.Name = "dgvLog";
            dgvLog.ReadOnly = true;
            dgvLog.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = Color.FromArgb(229, 229, 229);
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(202, 209, 214);
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            dgvLog.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            dgvLog.RowHeadersWidth = 20;
            dgvLog.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvLog.Size = new Size(1016, 361);
            dgvLog.TabIndex = 17;
            dgvLog.UseBackColorOfColumn = false;
            dgvLog.CellMouseDoubleClick += dgvLog_CellMouseDoubleClick;
            // 
            // btnClose
            // 
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.GradientColorOne = Color.FromArgb(245, 231, 188);
            btnClose.GradientColorTwo = Color.FromArgb(240, 209, 98);
            btnClose.Image = null;
            btnClose.LocalizationKey = null;
            btnClose.Location = new Point(933, 441);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(75, 23);
            btnClose.TabIndex = 18;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = true;
            // 
            // btnSetFilter
            // 
            btnSetFilter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSetFilter.GradientColorOne = Color.FromArgb(245, 231, 188);
            btnSetFilter.GradientColorTwo = Color.FromArgb(240, 209, 98);
            btnSetFilter.Image = null;
            btnSetFilter.LocalizationKey = null;
            btnSetFilter.Location = new Point(852, 33);
            btnSetFilter.Name = "btnSetFilter";
            btnSetFilter.Size = new Size(75, 23);
            btnSetFilter.TabIndex = 19;
            btnSetFilter.Text = "Set filter";
            btnSetFilter.UseVisualStyleBackColor = true;
            btnSetFilter.Click += btnSetFilter_Click;
            // 
            // cbxKeywords
            // 
            cbxKeywords.BackColor = Color.White;
            cbxKeywords.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxKeywords.FocusColor = Color.Khaki;
            cbxKeywords.FormattingEnabled = true;
            cbxKeywords.Items.AddRange(new object[] { "not set", "General metric:", "Button clicked:", "Get ParameterValue", "Barcode string" });
            cbxKeywords.LinkedLabelID = null;
            cbxKeywords.Location = new Point(238, 32);
            cbxKeywords.Margin = new Padding(0, 0, 0, 1);
            cbxKeywords.Name = "cbxKeywords";
            cbxKeywords.Size = new Size(211, 21);
            cbxKeywords.TabIndex = 20;
            cbxKeywords.SelectedIndexChanged += cbxKeywords_SelectedIndexChanged;
            // 
            // lbKeyword1
            // 
            lbKeyword1.AutoSize = true;
            lbKeyword1.LocalizationKey = null;
            lbKeyword1.Location = new Point(190, 36);
            lbKeyword1.Margin = new Padding(0, 0, 0, 1);
            lbKeyword1.Name = "lbKeyword1";
            lbKeyword1.Padding = new Padding(0, 0, 0, 1);
            lbKeyword1.Size = new Size(48, 14);
            lbKeyword1.TabIndex = 21;
            lbKeyword1.Text = "Keyword";
            lbKeyword1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnClearFilter
            // 
            btnClearFilter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnClearFilter.GradientColorOne = Color.FromArgb(245, 231, 188);
            btnClearFilter.GradientColorTwo = Color.FromArgb(240, 209, 98);
            btnClearFilter.Image = null;
            btnClearFilter.LocalizationKey = null;
            btnClearFilter.Location = new Point(933, 33);
            btnClearFilter.Name = "btnClearFilter";
            btnClearFilter.Size = new Size(75, 23);
            btnClearFilter.TabIndex = 22;
            btnClearFilter.Text = "Clear filter";
            btnClearFilter.UseVisualStyleBackColor = true;
            btnClearFilter.Click += btnClearFilter_Click;
            // 
            // lblHelp
            // 
            lblHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblHelp.AutoSize = true;
            lblHelp.LocalizationKey = null;
            lblHelp.Location = new Point(13, 445);
            lblHelp.Margin = new Padding(0, 0, 0, 1);
            lblHelp.Name = "lblHelp";
            lblHelp.Padding = new Padding(0, 0, 0, 1);
            lblHelp.Size = new Size(184, 14);
            lblHelp.TabIndex = 23;
            lblHelp.Text = "Double click on a row for more details";
            lblHelp.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // chbError
            // 
            chbError.AutoSize = true;
            chbError.Checked = true;
            chbError.CheckState = CheckState.Checked;
            chbError.FlatStyle = FlatStyle.Flat;
            chbError.LocalizationKey = null;
            chbError.Location = new Point(476, 35);
            chbError.Name = "chbError";
            chbError.Size = new Size(62, 17);
            chbError.TabIndex = 24;
            chbError.Text = "ERROR";
            chbError.UseVisualStyleBackColor = true;
            // 
            // chbWarn
            // 
            chbWarn.AutoSize = true;
            chbWarn.Checked = true;
            chbWarn.CheckState = CheckState.Checked;
            chbWarn.FlatStyle = FlatStyle.Flat;
            chbWarn.LocalizationKey = null;
            chbWarn.Location = new Point(544, 35);
            chbWarn.Name = "chbWarn";
            chbWarn.Size = new Size(57, 17);
            chbWarn.TabIndex = 25;
            chbWarn.Text = "WARN";
            chbWarn.UseVisualStyleBackColor = true;
            // 
            // chbDebug
            // 
            chbDebug.AutoSize = true;
            chbDebug.Checked = true;
            chbDebug.CheckState = CheckState.Checked;
            chbDebug.FlatStyle = FlatStyle.Flat;
            chbDebug.LocalizationKey = null;
            chbDebug.Location = new Point(661, 35);
            chbDebug.Name = "chbDebug";
            chbDebug.Size = new Size(61, 17);
            chbDebug.TabIndex = 27;
            chbDebug.Text = "DEBUG";
            chbDebug.UseVisualStyleBackColor = true;
            // 
            // chbInfo
            // 
            chbInfo.AutoSize = true;
            chbInfo.Checked = true;
            chbInfo.CheckState = CheckState.Checked;
            chbInfo.FlatStyle = FlatStyle.Flat;
            chbInfo.LocalizationKey = null;
            chbInfo.Location = new Point(607, 35);
            chbInfo.Name = "chbInfo";
            chbInfo.Size = new Size(48, 17);
            chbInfo.TabIndex = 26;
            chbInfo.Text = "INFO";
            chbInfo.UseVisualStyleBackColor = true;
            // 
            // lblFromDate
            // 
            lblFromDate.AutoSize = true;
            lblFromDate.LocalizationKey = null;
            lblFromDate.Location = new Point(13, 36);
            lblFromDate.Margin = new Padding(0, 0, 0, 1);
            lblFromDate.Name = "lblFromDate";
            lblFromDate.Padding = new Padding(0, 0, 0, 1);
            lblFromDate.Size = new Size(30, 14);
            lblFromDate.TabIndex = 28;
            lblFromDate.Text = "From";
            lblFromDate.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LogViewerForm
            // 
            AcceptButton = btnSetFilter;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnClose;
            ClientSize = new Size(1024, 480);
            Controls.Add(lblFromDate);
            Controls.Add(chbDebug);
            Controls.Add(chbInfo);
            Controls.Add(chbWarn);
            Controls.Add(chbError);
            Controls.Add(lblHelp);
            Controls.Add(btnClearFilter);
            Controls.Add(lbKeyword1);
            Controls.Add(cbxKeywords);
            Controls.Add(btnSetFilter);
            Controls.Add(btnClose);
            Controls.Add(dgvLog);
            Controls.Add(dtDateFrom);
            MinimizeBox = false;
            MinimumSize = new Size(640, 480);
            Name = "LogViewerForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Log Viewer";
            FormClosing += LogViewerForm_FormClosing;
            Load += LogViewerForm_Load;
            Shown += LogViewerForm_Shown;
            Controls.SetChildIndex(dtDateFrom, 0);
            Controls.SetChildIndex(dgvLog, 0);
            Controls.SetChildIndex(btnClose, 0);
            Controls.SetChildIndex(btnSetFilter, 0);
            Controls.SetChildIndex(cbxKeywords, 0);
            Controls.SetChildIndex(lbKeyword1, 0);
            Controls.SetChildIndex(btnClearFilter, 0);
            Controls.SetChildIndex(lblHelp, 0);
            Controls.SetChildIndex(chbError, 0);
            Controls.SetChildIndex(chbWarn, 0);
            Controls.SetChildIndex(chbInfo, 0);
            Controls.SetChildIndex(chbDebug, 0);
            Controls.SetChildIndex(lblFromDate, 0);
            ((System.ComponentModel.ISupportInitialize)dgvLog).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion
        private Foundation.WinGui.Sbo.DateTimePicker dtDateFrom;
        private Foundation.WinGui.Sbo.DataGridView dgvLog;
        private Foundation.WinGui.Sbo.Button btnClose;
        private Foundation.WinGui.Sbo.Button btnSetFilter;
        private Foundation.WinGui.Sbo.ComboBox cbxKeywords;
        private Foundation.WinGui.Sbo.Label lbKeyword1;
        private Foundation.WinGui.Sbo.Button btnClearFilter;
        private Foundation.WinGui.Sbo.Label lblHelp;
        private Foundation.WinGui.Sbo.CheckBox chbError;
        private Foundation.WinGui.Sbo.CheckBox chbWarn;
        private Foundation.WinGui.Sbo.CheckBox chbDebug;
        private Foundation.WinGui.Sbo.CheckBox chbInfo;
        private Foundation.WinGui.Sbo.Label lblFromDate;
    }
}
