namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    partial class TabColSelectorForm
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_btnTabSelect = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnCancel = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_cbxTableSet = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_rbLast = new Fensanix.Foundation.WinGui.Sbo.RadioButton();
            this.m_rbTablesAndViews = new Fensanix.Foundation.WinGui.Sbo.RadioButton();
            this.m_lblColumns = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lbxColumnSet = new Fensanix.Foundation.WinGui.Sbo.ListBox();
            this.m_btnTabColSelect = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnColSelect = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_chbCreateJoin = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_chbCreateSelect = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_lblTableAlias = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_tbTableAlias = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.SuspendLayout();
            // 
            // m_btnTabSelect
            // 
            this.m_btnTabSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnTabSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnTabSelect.Enabled = false;
            this.m_btnTabSelect.GradientColorOne = System.Drawing.Color.FromArgb(245, 231, 188);
            this.m_btnTabSelect.GradientColorTwo = System.Drawing.Color.FromArgb(240, 209, 98);
            this.m_btnTabSelect.Image = null;
            this.m_btnTabSelect.LocalizationKey = null;
            this.m_btnTabSelect.Location = new System.Drawing.Point(25, 400);
            this.m_btnTabSelect.Name = "m_btnTabSelect";
            this.m_btnTabSelect.Size = new System.Drawing.Size(155, 23);
            this.m_btnTabSelect.TabIndex = 9;
            this.m_btnTabSelect.Text = "Select Table/View";
            this.m_btnTabSelect.UseVisualStyleBackColor = true;
            this.m_btnTabSelect.Click += new System.EventHandler(this.m_btnTabSelect_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.GradientColorOne = System.Drawing.Color.FromArgb(245, 231, 188);
            this.m_btnCancel.GradientColorTwo = System.Drawing.Color.FromArgb(240, 209, 98);
            this.m_btnCancel.Image = null;
            this.m_btnCancel.LocalizationKey = null;
            this.m_btnCancel.Location = new System.Drawing.Point(390, 33);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 12;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_cbxTableSet
            // 
            this.m_cbxTableSet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cbxTableSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.m_cbxTableSet.FocusColor = System.Drawing.Color.Khaki;
            this.m_cbxTableSet.FormattingEnabled = true;
            this.m_cbxTableSet.LinkedLabelID = null;
            this.m_cbxTableSet.Location = new System.Drawing.Point(25, 74);
            this.m_cbxTableSet.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cbxTableSet.Name = "m_cbxTableSet";
            this.m_cbxTableSet.Size = new System.Drawing.Size(319, 279);
            this.m_cbxTableSet.TabIndex = 2;
            this.m_cbxTableSet.SelectedIndexChanged += new System.EventHandler(this.m_cbxTableSet_SelectedIndexChanged);
            this.m_cbxTableSet.KeyUp += new System.Windows.Forms.KeyEventHandler(this.m_cbxTableSet_KeyUp);
            this.m_cbxTableSet.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_cbxTableSet_MouseClick);
            // 
            // m_rbLast
            // 
            this.m_rbLast.AutoSize = true;
            this.m_rbLast.LocalizationKey = null;
            this.m_rbLast.Location = new System.Drawing.Point(25, 36);
            this.m_rbLast.Name = "m_rbLast";
            this.m_rbLast.Size = new System.Drawing.Size(82, 17);
            this.m_rbLast.TabIndex = 0;
            this.m_rbLast.TabStop = true;
            this.m_rbLast.Text = "Last objects";
            this.m_rbLast.UseVisualStyleBackColor = true;
            this.m_rbLast.CheckedChanged += new System.EventHandler(this.m_rbLast_CheckedChanged);
            // 
            // m_rbTablesAndViews
            // 
            this.m_rbTablesAndViews.AutoSize = true;
            this.m_rbTablesAndViews.LocalizationKey = null;
            this.m_rbTablesAndViews.Location = new System.Drawing.Point(140, 36);
            this.m_rbTablesAndViews.Name = "m_rbTablesAndViews";
            this.m_rbTablesAndViews.Size = new System.Drawing.Size(96, 17);
            this.m_rbTablesAndViews.TabIndex = 1;
            this.m_rbTablesAndViews.TabStop = true;
            this.m_rbTablesAndViews.Text = "Tables / Views";
            this.m_rbTablesAndViews.UseVisualStyleBackColor = true;
            this.m_rbTablesAndViews.CheckedChanged += new System.EventHandler(this.m_rbTablesAndViews_CheckedChanged);
            // 
            // m_lblColumns
            // 
            this.m_lblColumns.AutoSize = true;
            this.m_lblColumns.LocalizationKey = null;
            this.m_lblColumns.Location = new System.Drawing.Point(653, 37);
            this.m_lblColumns.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblColumns.Name = "m_lblColumns";
            this.m_lblColumns.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblColumns.Size = new System.Drawing.Size(47, 14);
            this.m_lblColumns.TabIndex = 5;
            this.m_lblColumns.Text = "Columns";
            this.m_lblColumns.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lbxColumnSet
            // 
            this.m_lbxColumnSet.FormattingEnabled = true;
            this.m_lbxColumnSet.LocalizationKey = null;
            this.m_lbxColumnSet.Location = new System.Drawing.Point(509, 74);
            this.m_lbxColumnSet.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lbxColumnSet.Name = "m_lbxColumnSet";
            this.m_lbxColumnSet.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.m_lbxColumnSet.Size = new System.Drawing.Size(323, 277);
            this.m_lbxColumnSet.TabIndex = 6;
            this.m_lbxColumnSet.SelectedIndexChanged += new System.EventHandler(this.m_lbxColumnSet_SelectedIndexChanged);
            // 
            // m_btnTabColSelect
            // 
            this.m_btnTabColSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnTabColSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnTabColSelect.Enabled = false;
            this.m_btnTabColSelect.GradientColorOne = System.Drawing.Color.FromArgb(245, 231, 188);
            this.m_btnTabColSelect.GradientColorTwo = System.Drawing.Color.FromArgb(240, 209, 98);
            this.m_btnTabColSelect.Image = null;
            this.m_btnTabColSelect.LocalizationKey = null;
            this.m_btnTabColSelect.Location = new System.Drawing.Point(309, 400);
            this.m_btnTabColSelect.Name = "m_btnTabColSelect";
            this.m_btnTabColSelect.Size = new System.Drawing.Size(238, 23);
            this.m_btnTabColSelect.TabIndex = 10;
            this.m_btnTabColSelect.Text = "Select Table/View and Columns";
            this.m_btnTabColSelect.UseVisualStyleBackColor = true;
            this.m_btnTabColSelect.Click += new System.EventHandler(this.m_btnTabColSelect_Click);
            // 
            // m_btnColSelect
            // 
            this.m_btnColSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnColSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnColSelect.Enabled = false;
            this.m_btnColSelect.GradientColorOne = System.Drawing.Color.FromArgb(245, 231, 188);
            this.m_btnColSelect.GradientColorTwo = System.Drawing.Color.FromArgb(240, 209, 98);
            this.m_btnColSelect.Image = null;
            this.m_btnColSelect.LocalizationKey = null;
            this.m_btnColSelect.Location = new System.Drawing.Point(677, 400);
            this.m_btnColSelect.Name = "m_btnColSelect";
            this.m_btnColSelect.Size = new System.Drawing.Size(155, 23);
            this.m_btnColSelect.TabIndex = 11;
            this.m_btnColSelect.Text = "Select Columns";
            this.m_btnColSelect.UseVisualStyleBackColor = true;
            this.m_btnColSelect.Click += new System.EventHandler(this.m_btnColSelect_Click);
            // 
            // m_chbCreateJoin
            // 
            this.m_chbCreateJoin.AutoSize = true;
            this.m_chbCreateJoin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbCreateJoin.LocalizationKey = null;
            this.m_chbCreateJoin.Location = new System.Drawing.Point(509, 368);
            this.m_chbCreateJoin.Name = "m_chbCreateJoin";
            this.m_chbCreateJoin.Size = new System.Drawing.Size(81, 17);
            this.m_chbCreateJoin.TabIndex = 7;
            this.m_chbCreateJoin.Text = "Create JOIN";
            this.m_chbCreateJoin.UseVisualStyleBackColor = true;
            this.m_chbCreateJoin.CheckedChanged += new System.EventHandler(this.m_chbCreateJoin_CheckedChanged);
            // 
            // m_chbCreateSelect
            // 
            this.m_chbCreateSelect.AutoSize = true;
            this.m_chbCreateSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbCreateSelect.LocalizationKey = null;
            this.m_chbCreateSelect.Location = new System.Drawing.Point(619, 368);
            this.m_chbCreateSelect.Name = "m_chbCreateSelect";
            this.m_chbCreateSelect.Size = new System.Drawing.Size(98, 17);
            this.m_chbCreateSelect.TabIndex = 8;
            this.m_chbCreateSelect.Text = "Create SELECT";
            this.m_chbCreateSelect.UseVisualStyleBackColor = true;
            this.m_chbCreateSelect.CheckedChanged += new System.EventHandler(this.m_chbCreateSelect_CheckedChanged);
            // 
            // m_lblTableAlias
            // 
            this.m_lblTableAlias.AutoSize = true;
            this.m_lblTableAlias.LocalizationKey = null;
            this.m_lblTableAlias.Location = new System.Drawing.Point(22, 369);
            this.m_lblTableAlias.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblTableAlias.Name = "m_lblTableAlias";
            this.m_lblTableAlias.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblTableAlias.Size = new System.Drawing.Size(87, 14);
            this.m_lblTableAlias.TabIndex = 3;
            this.m_lblTableAlias.Text = "Table alias name";
            this.m_lblTableAlias.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_tbTableAlias
            // 
            this.m_tbTableAlias.BackColor = System.Drawing.Color.White;
            this.m_tbTableAlias.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_tbTableAlias.Location = new System.Drawing.Point(122, 364);
            this.m_tbTableAlias.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_tbTableAlias.Multiline = true;
            this.m_tbTableAlias.Name = "m_tbTableAlias";
            this.m_tbTableAlias.Size = new System.Drawing.Size(222, 20);
            this.m_tbTableAlias.TabIndex = 4;
            // 
            // TabColSelectorForm
            // 
            this.AcceptButton = this.m_btnTabSelect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(864, 447);
            this.Controls.Add(this.m_tbTableAlias);
            this.Controls.Add(this.m_lblTableAlias);
            this.Controls.Add(this.m_chbCreateSelect);
            this.Controls.Add(this.m_chbCreateJoin);
            this.Controls.Add(this.m_btnColSelect);
            this.Controls.Add(this.m_btnTabColSelect);
            this.Controls.Add(this.m_lbxColumnSet);
            this.Controls.Add(this.m_lblColumns);
            this.Controls.Add(this.m_rbTablesAndViews);
            this.Controls.Add(this.m_rbLast);
            this.Controls.Add(this.m_cbxTableSet);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnTabSelect);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(408, 266);
            this.Name = "TabColSelectorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "TabColSelectorForm";
            this.Shown += new System.EventHandler(this.TabColSelectorForm_Shown);
            this.Controls.SetChildIndex(this.m_btnTabSelect, 0);
            this.Controls.SetChildIndex(this.m_btnCancel, 0);
            this.Controls.SetChildIndex(this.m_cbxTableSet, 0);
            this.Controls.SetChildIndex(this.m_rbLast, 0);
            this.Controls.SetChildIndex(this.m_rbTablesAndViews, 0);
            this.Controls.SetChildIndex(this.m_lblColumns, 0);
            this.Controls.SetChildIndex(this.m_lbxColumnSet, 0);
            this.Controls.SetChildIndex(this.m_btnTabColSelect, 0);
            this.Controls.SetChildIndex(this.m_btnColSelect, 0);
            this.Controls.SetChildIndex(this.m_chbCreateJoin, 0);
            this.Controls.SetChildIndex(this.m_chbCreateSelect, 0);
            this.Controls.SetChildIndex(this.m_lblTableAlias, 0);
            this.Controls.SetChildIndex(this.m_tbTableAlias, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Fensanix.Foundation.WinGui.Sbo.Button m_btnTabSelect;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnCancel;
        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cbxTableSet;
        private Fensanix.Foundation.WinGui.Sbo.RadioButton m_rbLast;
        private Fensanix.Foundation.WinGui.Sbo.RadioButton m_rbTablesAndViews;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblColumns;
        private Fensanix.Foundation.WinGui.Sbo.ListBox m_lbxColumnSet;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnTabColSelect;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnColSelect;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbCreateJoin;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbCreateSelect;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblTableAlias;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_tbTableAlias;
    }
}
