namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.WinGui.Sbo;

    public partial class CompareDbSettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private Label m_lblFirstDb;

        private Label m_lblSecondDb;

        private ComboBox m_cmbFirstDb;

        private ComboBox m_cmbSecondDb;

        private TextBox m_tbFirstDbVer;

        private TextBox m_tbSecondDbVer;

        private CheckBox m_chbOnlyWms;

        private CheckBox m_chbTables;

        private CheckBox m_chbViews;

        private CheckBox m_chbColumns;

        private CheckBox m_chbKeysAndIndexes;

        private CheckBox m_chbStoredProcedures;

        private CheckBox m_chbFunctions;

        private CheckBox m_chbSynonyms;

        private CheckBox m_chbAddOnFiles;

        private CheckBox m_chbParams;

        private Button m_btnCancel;

        private Button m_btnStart;

        private CheckBox m_chbWorkflows;

        private CheckBox m_chbAll;

        private Label m_lblDbVer;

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
            this.m_lblFirstDb = new Foundation.WinGui.Sbo.Label();
            this.m_lblSecondDb = new Foundation.WinGui.Sbo.Label();
            this.m_cmbFirstDb = new Foundation.WinGui.Sbo.ComboBox();
            this.m_cmbSecondDb = new Foundation.WinGui.Sbo.ComboBox();
            this.m_tbFirstDbVer = new Foundation.WinGui.Sbo.TextBox();
            this.m_tbSecondDbVer = new Foundation.WinGui.Sbo.TextBox();
            this.m_chbOnlyWms = new Foundation.WinGui.Sbo.CheckBox();
            this.m_chbTables = new Foundation.WinGui.Sbo.CheckBox();
            this.m_chbViews = new Foundation.WinGui.Sbo.CheckBox();
            this.m_chbColumns = new Foundation.WinGui.Sbo.CheckBox();
            this.m_chbKeysAndIndexes = new Foundation.WinGui.Sbo.CheckBox();
            this.m_chbStoredProcedures = new Foundation.WinGui.Sbo.CheckBox();
            this.m_chbFunctions = new Foundation.WinGui.Sbo.CheckBox();
            this.m_chbSynonyms = new Foundation.WinGui.Sbo.CheckBox();
            this.m_chbAddOnFiles = new Foundation.WinGui.Sbo.CheckBox();
            this.m_chbParams = new Foundation.WinGui.Sbo.CheckBox();
            this.m_btnCancel = new Foundation.WinGui.Sbo.Button();
            this.m_btnStart = new Foundation.WinGui.Sbo.Button();
            this.m_chbWorkflows = new Foundation.WinGui.Sbo.CheckBox();
            this.m_chbAll = new Foundation.WinGui.Sbo.CheckBox();
            this.m_lblDbVer = new Foundation.WinGui.Sbo.Label();
            this.SuspendLayout();
            // 
            // m_lblFirstDb
            // 
            this.m_lblFirstDb.AutoSize = true;
            this.m_lblFirstDb.LocalizationKey = null;
            this.m_lblFirstDb.Location = new System.Drawing.Point(13, 67);
            this.m_lblFirstDb.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblFirstDb.Name = "m_lblFirstDb";
            this.m_lblFirstDb.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblFirstDb.Size = new System.Drawing.Size(44, 14);
            this.m_lblFirstDb.TabIndex = 15;
            this.m_lblFirstDb.Text = "First DB";
            this.m_lblFirstDb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblSecondDb
            // 
            this.m_lblSecondDb.AutoSize = true;
            this.m_lblSecondDb.LocalizationKey = null;
            this.m_lblSecondDb.Location = new System.Drawing.Point(13, 102);
            this.m_lblSecondDb.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblSecondDb.Name = "m_lblSecondDb";
            this.m_lblSecondDb.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblSecondDb.Size = new System.Drawing.Size(62, 14);
            this.m_lblSecondDb.TabIndex = 16;
            this.m_lblSecondDb.Text = "Second DB";
            this.m_lblSecondDb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbFirstDb
            // 
            this.m_cmbFirstDb.BackColor = System.Drawing.Color.White;
            this.m_cmbFirstDb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbFirstDb.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbFirstDb.FormattingEnabled = true;
            this.m_cmbFirstDb.LinkedLabelID = null;
            this.m_cmbFirstDb.Location = new System.Drawing.Point(96, 65);
            this.m_cmbFirstDb.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbFirstDb.Name = "m_cmbFirstDb";
            this.m_cmbFirstDb.Size = new System.Drawing.Size(223, 21);
            this.m_cmbFirstDb.TabIndex = 17;
            this.m_cmbFirstDb.SelectedIndexChanged += new System.EventHandler(this.m_cmbFirstDb_SelectedIndexChanged);
            // 
            // m_cmbSecondDb
            // 
            this.m_cmbSecondDb.BackColor = System.Drawing.Color.White;
            this.m_cmbSecondDb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbSecondDb.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbSecondDb.FormattingEnabled = true;
            this.m_cmbSecondDb.LinkedLabelID = null;
            this.m_cmbSecondDb.Location = new System.Drawing.Point(96, 100);
            this.m_cmbSecondDb.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbSecondDb.Name = "m_cmbSecondDb";
            this.m_cmbSecondDb.Size = new System.Drawing.Size(223, 21);
            this.m_cmbSecondDb.TabIndex = 18;
            this.m_cmbSecondDb.SelectedIndexChanged += new System.EventHandler(this.m_cmbSecondDb_SelectedIndexChanged);
            // 
            // m_tbFirstDbVer
            // 
            this.m_tbFirstDbVer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tbFirstDbVer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.m_tbFirstDbVer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_tbFirstDbVer.Location = new System.Drawing.Point(330, 65);
            this.m_tbFirstDbVer.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_tbFirstDbVer.Multiline = true;
            this.m_tbFirstDbVer.Name = "m_tbFirstDbVer";
            this.m_tbFirstDbVer.ReadOnly = true;
            this.m_tbFirstDbVer.Size = new System.Drawing.Size(61, 20);
            this.m_tbFirstDbVer.TabIndex = 19;
            this.m_tbFirstDbVer.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_tbFirstDbVer.Visible = false;
            // 
            // m_tbSecondDbVer
            // 
            this.m_tbSecondDbVer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tbSecondDbVer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.m_tbSecondDbVer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_tbSecondDbVer.Location = new System.Drawing.Point(330, 100);
            this.m_tbSecondDbVer.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_tbSecondDbVer.Multiline = true;
            this.m_tbSecondDbVer.Name = "m_tbSecondDbVer";
            this.m_tbSecondDbVer.ReadOnly = true;
            this.m_tbSecondDbVer.Size = new System.Drawing.Size(61, 20);
            this.m_tbSecondDbVer.TabIndex = 20;
            this.m_tbSecondDbVer.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_tbSecondDbVer.Visible = false;
            // 
            // m_chbOnlyWms
            // 
            this.m_chbOnlyWms.AutoSize = true;
            this.m_chbOnlyWms.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbOnlyWms.LocalizationKey = null;
            this.m_chbOnlyWms.Location = new System.Drawing.Point(96, 36);
            this.m_chbOnlyWms.Name = "m_chbOnlyWms";
            this.m_chbOnlyWms.Size = new System.Drawing.Size(140, 17);
            this.m_chbOnlyWms.TabIndex = 21;
            this.m_chbOnlyWms.Text = "Compare only WMS DBs";
            this.m_chbOnlyWms.UseVisualStyleBackColor = true;
            this.m_chbOnlyWms.CheckedChanged += new System.EventHandler(this.m_chbOnlyWms_CheckedChanged);
            // 
            // m_chbTables
            // 
            this.m_chbTables.AutoSize = true;
            this.m_chbTables.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbTables.LocalizationKey = null;
            this.m_chbTables.Location = new System.Drawing.Point(96, 136);
            this.m_chbTables.Name = "m_chbTables";
            this.m_chbTables.Size = new System.Drawing.Size(55, 17);
            this.m_chbTables.TabIndex = 22;
            this.m_chbTables.Text = "Tables";
            this.m_chbTables.UseVisualStyleBackColor = true;
            this.m_chbTables.CheckedChanged += new System.EventHandler(this.m_chbTables_CheckedChanged);
            // 
            // m_chbViews
            // 
            this.m_chbViews.AutoSize = true;
            this.m_chbViews.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbViews.LocalizationKey = null;
            this.m_chbViews.Location = new System.Drawing.Point(96, 159);
            this.m_chbViews.Name = "m_chbViews";
            this.m_chbViews.Size = new System.Drawing.Size(51, 17);
            this.m_chbViews.TabIndex = 23;
            this.m_chbViews.Text = "Views";
            this.m_chbViews.UseVisualStyleBackColor = true;
            this.m_chbViews.CheckedChanged += new System.EventHandler(this.m_chbViews_CheckedChanged);
            // 
            // m_chbColumns
            // 
            this.m_chbColumns.AutoSize = true;
            this.m_chbColumns.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbColumns.LocalizationKey = null;
            this.m_chbColumns.Location = new System.Drawing.Point(96, 182);
            this.m_chbColumns.Name = "m_chbColumns";
            this.m_chbColumns.Size = new System.Drawing.Size(63, 17);
            this.m_chbColumns.TabIndex = 24;
            this.m_chbColumns.Text = "Columns";
            this.m_chbColumns.UseVisualStyleBackColor = true;
            this.m_chbColumns.CheckedChanged += new System.EventHandler(this.m_chbColumns_CheckedChanged);
            // 
            // m_chbKeysAndIndexes
            // 
            this.m_chbKeysAndIndexes.AutoSize = true;
            this.m_chbKeysAndIndexes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbKeysAndIndexes.LocalizationKey = null;
            this.m_chbKeysAndIndexes.Location = new System.Drawing.Point(96, 205);
            this.m_chbKeysAndIndexes.Name = "m_chbKeysAndIndexes";
            this.m_chbKeysAndIndexes.Size = new System.Drawing.Size(193, 17);
            this.m_chbKeysAndIndexes.TabIndex = 25;
            this.m_chbKeysAndIndexes.Text = "Primary Keys, Foreign Keys, Indexes";
            this.m_chbKeysAndIndexes.UseVisualStyleBackColor = true;
            this.m_chbKeysAndIndexes.CheckedChanged += new System.EventHandler(this.m_chbKeysAndIndexes_CheckedChanged);
            // 
            // m_chbStoredProcedures
            // 
            this.m_chbStoredProcedures.AutoSize = true;
            this.m_chbStoredProcedures.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbStoredProcedures.LocalizationKey = null;
            this.m_chbStoredProcedures.Location = new System.Drawing.Point(96, 228);
            this.m_chbStoredProcedures.Name = "m_chbStoredProcedures";
            this.m_chbStoredProcedures.Size = new System.Drawing.Size(110, 17);
            this.m_chbStoredProcedures.TabIndex = 26;
            this.m_chbStoredProcedures.Text = "Stored procedures";
            this.m_chbStoredProcedures.UseVisualStyleBackColor = true;
            this.m_chbStoredProcedures.CheckedChanged += new System.EventHandler(this.m_chbStoredProcedures_CheckedChanged);
            // 
            // m_chbFunctions
            // 
            this.m_chbFunctions.AutoSize = true;
            this.m_chbFunctions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbFunctions.LocalizationKey = null;
            this.m_chbFunctions.Location = new System.Drawing.Point(96, 251);
            this.m_chbFunctions.Name = "m_chbFunctions";
            this.m_chbFunctions.Size = new System.Drawing.Size(69, 17);
            this.m_chbFunctions.TabIndex = 27;
            this.m_chbFunctions.Text = "Functions";
            this.m_chbFunctions.UseVisualStyleBackColor = true;
            this.m_chbFunctions.CheckedChanged += new System.EventHandler(this.m_chbFunctions_CheckedChanged);
            // 
            // m_chbSynonyms
            // 
            this.m_chbSynonyms.AutoSize = true;
            this.m_chbSynonyms.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbSynonyms.LocalizationKey = null;
            this.m_chbSynonyms.Location = new System.Drawing.Point(96, 274);
            this.m_chbSynonyms.Name = "m_chbSynonyms";
            this.m_chbSynonyms.Size = new System.Drawing.Size(71, 17);
            this.m_chbSynonyms.TabIndex = 28;
            this.m_chbSynonyms.Text = "Synonyms";
            this.m_chbSynonyms.UseVisualStyleBackColor = true;
            this.m_chbSynonyms.CheckedChanged += new System.EventHandler(this.m_chbSynonyms_CheckedChanged);
            // 
            // m_chbAddOnFiles
            // 
            this.m_chbAddOnFiles.AutoSize = true;
            this.m_chbAddOnFiles.Enabled = false;
            this.m_chbAddOnFiles.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbAddOnFiles.LocalizationKey = null;
            this.m_chbAddOnFiles.Location = new System.Drawing.Point(114, 309);
            this.m_chbAddOnFiles.Name = "m_chbAddOnFiles";
            this.m_chbAddOnFiles.Size = new System.Drawing.Size(77, 17);
            this.m_chbAddOnFiles.TabIndex = 29;
            this.m_chbAddOnFiles.Text = "AddOn files";
            this.m_chbAddOnFiles.UseVisualStyleBackColor = true;
            this.m_chbAddOnFiles.CheckedChanged += new System.EventHandler(this.m_chbAddOnFiles_CheckedChanged);
            // 
            // m_chbParams
            // 
            this.m_chbParams.AutoSize = true;
            this.m_chbParams.Enabled = false;
            this.m_chbParams.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbParams.LocalizationKey = null;
            this.m_chbParams.Location = new System.Drawing.Point(114, 355);
            this.m_chbParams.Name = "m_chbParams";
            this.m_chbParams.Size = new System.Drawing.Size(110, 17);
            this.m_chbParams.TabIndex = 30;
            this.m_chbParams.Text = "Parameter settings";
            this.m_chbParams.UseVisualStyleBackColor = true;
            this.m_chbParams.CheckedChanged += new System.EventHandler(this.m_chbParams_CheckedChanged);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnCancel.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnCancel.Image = null;
            this.m_btnCancel.LocalizationKey = null;
            this.m_btnCancel.Location = new System.Drawing.Point(316, 396);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 31;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_btnStart
            // 
            this.m_btnStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnStart.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnStart.Enabled = false;
            this.m_btnStart.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnStart.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnStart.Image = null;
            this.m_btnStart.LocalizationKey = null;
            this.m_btnStart.Location = new System.Drawing.Point(16, 396);
            this.m_btnStart.Name = "m_btnStart";
            this.m_btnStart.Size = new System.Drawing.Size(75, 23);
            this.m_btnStart.TabIndex = 32;
            this.m_btnStart.Text = "Start";
            this.m_btnStart.UseVisualStyleBackColor = true;
            // 
            // m_chbWorkflows
            // 
            this.m_chbWorkflows.AutoSize = true;
            this.m_chbWorkflows.Enabled = false;
            this.m_chbWorkflows.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbWorkflows.LocalizationKey = null;
            this.m_chbWorkflows.Location = new System.Drawing.Point(114, 332);
            this.m_chbWorkflows.Name = "m_chbWorkflows";
            this.m_chbWorkflows.Size = new System.Drawing.Size(89, 17);
            this.m_chbWorkflows.TabIndex = 33;
            this.m_chbWorkflows.Text = "Workflow files";
            this.m_chbWorkflows.UseVisualStyleBackColor = true;
            this.m_chbWorkflows.CheckedChanged += new System.EventHandler(this.m_chbWorkflows_CheckedChanged);
            // 
            // m_chbAll
            // 
            this.m_chbAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_chbAll.AutoSize = true;
            this.m_chbAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbAll.LocalizationKey = null;
            this.m_chbAll.Location = new System.Drawing.Point(323, 136);
            this.m_chbAll.Name = "m_chbAll";
            this.m_chbAll.Size = new System.Drawing.Size(68, 17);
            this.m_chbAll.TabIndex = 34;
            this.m_chbAll.Text = "Check All";
            this.m_chbAll.UseVisualStyleBackColor = true;
            this.m_chbAll.CheckedChanged += new System.EventHandler(this.m_chbAll_CheckedChanged);
            // 
            // m_lblDbVer
            // 
            this.m_lblDbVer.AutoSize = true;
            this.m_lblDbVer.LocalizationKey = null;
            this.m_lblDbVer.Location = new System.Drawing.Point(330, 50);
            this.m_lblDbVer.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblDbVer.Name = "m_lblDbVer";
            this.m_lblDbVer.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblDbVer.Size = new System.Drawing.Size(60, 14);
            this.m_lblDbVer.TabIndex = 35;
            this.m_lblDbVer.Text = "DB Version";
            this.m_lblDbVer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblDbVer.Visible = false;
            // 
            // CompareDbSettingsForm
            // 
            this.AcceptButton = this.m_btnStart;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(410, 435);
            this.Controls.Add(this.m_lblDbVer);
            this.Controls.Add(this.m_chbAll);
            this.Controls.Add(this.m_chbWorkflows);
            this.Controls.Add(this.m_btnStart);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_chbParams);
            this.Controls.Add(this.m_chbAddOnFiles);
            this.Controls.Add(this.m_chbSynonyms);
            this.Controls.Add(this.m_chbFunctions);
            this.Controls.Add(this.m_chbStoredProcedures);
            this.Controls.Add(this.m_chbKeysAndIndexes);
            this.Controls.Add(this.m_chbColumns);
            this.Controls.Add(this.m_chbViews);
            this.Controls.Add(this.m_chbTables);
            this.Controls.Add(this.m_chbOnlyWms);
            this.Controls.Add(this.m_tbSecondDbVer);
            this.Controls.Add(this.m_tbFirstDbVer);
            this.Controls.Add(this.m_cmbSecondDb);
            this.Controls.Add(this.m_cmbFirstDb);
            this.Controls.Add(this.m_lblSecondDb);
            this.Controls.Add(this.m_lblFirstDb);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(410, 435);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(410, 435);
            this.Name = "CompareDbSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Compare DBs";
            this.Shown += new System.EventHandler(this.CompareDbSettingsForm_Shown);
            this.Controls.SetChildIndex(this.m_lblFirstDb, 0);
            this.Controls.SetChildIndex(this.m_lblSecondDb, 0);
            this.Controls.SetChildIndex(this.m_cmbFirstDb, 0);
            this.Controls.SetChildIndex(this.m_cmbSecondDb, 0);
            this.Controls.SetChildIndex(this.m_tbFirstDbVer, 0);
            this.Controls.SetChildIndex(this.m_tbSecondDbVer, 0);
            this.Controls.SetChildIndex(this.m_chbOnlyWms, 0);
            this.Controls.SetChildIndex(this.m_chbTables, 0);
            this.Controls.SetChildIndex(this.m_chbViews, 0);
            this.Controls.SetChildIndex(this.m_chbColumns, 0);
            this.Controls.SetChildIndex(this.m_chbKeysAndIndexes, 0);
            this.Controls.SetChildIndex(this.m_chbStoredProcedures, 0);
            this.Controls.SetChildIndex(this.m_chbFunctions, 0);
            this.Controls.SetChildIndex(this.m_chbSynonyms, 0);
            this.Controls.SetChildIndex(this.m_chbAddOnFiles, 0);
            this.Controls.SetChildIndex(this.m_chbParams, 0);
            this.Controls.SetChildIndex(this.m_btnCancel, 0);
            this.Controls.SetChildIndex(this.m_btnStart, 0);
            this.Controls.SetChildIndex(this.m_chbWorkflows, 0);
            this.Controls.SetChildIndex(this.m_chbAll, 0);
            this.Controls.SetChildIndex(this.m_lblDbVer, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
