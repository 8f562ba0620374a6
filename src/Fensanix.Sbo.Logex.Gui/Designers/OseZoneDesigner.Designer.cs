namespace Fensanix.Sbo.Logex.Gui.Designers
{

    partial class OseZoneDesigner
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
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_grdZoneTypes = new Fensanix.Foundation.WinGui.Sbo.DataGridView();
            this.m_bindingZoneType = new System.Windows.Forms.BindingSource(this.components);
            this.m_btnAdd = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnDelete = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_cmbZoneType = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblZoneType = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cbCanBeDestinationForPicking = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_cbUseForZonePicking = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_tcZone = new Fensanix.Foundation.WinGui.Sbo.TabControl();
            this.m_tpGeneral = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_tpAttributes = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_binAndZoneAttributesControl = new Fensanix.Sbo.Logex.Gui.Controls.BinAndZoneAttributesControl();
            this.ZoneTypeCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lockedDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdZoneTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingZoneType)).BeginInit();
            this.m_tcZone.SuspendLayout();
            this.m_tpGeneral.SuspendLayout();
            this.m_tpAttributes.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grdZoneTypes
            // 
            this.m_grdZoneTypes.AllowUserToAddRows = false;
            this.m_grdZoneTypes.AllowUserToOrderColumns = true;
            this.m_grdZoneTypes.AllowUserToResizeColumns = false;
            this.m_grdZoneTypes.AllowUserToResizeRows = false;
            this.m_grdZoneTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grdZoneTypes.AutoGenerateColumns = false;
            this.m_grdZoneTypes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_grdZoneTypes.BackgroundColor = System.Drawing.Color.White;
            this.m_grdZoneTypes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_grdZoneTypes.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.m_grdZoneTypes.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdZoneTypes.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_grdZoneTypes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_grdZoneTypes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ZoneTypeCode,
            this.lockedDataGridViewCheckBoxColumn});
            this.m_grdZoneTypes.DataSource = this.m_bindingZoneType;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(221)))), ((int)(((byte)(130)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_grdZoneTypes.DefaultCellStyle = dataGridViewCellStyle2;
            this.m_grdZoneTypes.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.m_grdZoneTypes.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_grdZoneTypes.LocalizationKey = "Logex.AddOn.OseZoneDesigner.GridZoneTypes";
            this.m_grdZoneTypes.Location = new System.Drawing.Point(6, 29);
            this.m_grdZoneTypes.MultiSelect = false;
            this.m_grdZoneTypes.Name = "m_grdZoneTypes";
            this.m_grdZoneTypes.ReadOnly = true;
            this.m_grdZoneTypes.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(209)))), ((int)(((byte)(214)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdZoneTypes.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.m_grdZoneTypes.RowHeadersWidth = 20;
            this.m_grdZoneTypes.RowTemplate.Height = 20;
            this.m_grdZoneTypes.RowTemplate.ReadOnly = true;
            this.m_grdZoneTypes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_grdZoneTypes.Size = new System.Drawing.Size(428, 128);
            this.m_grdZoneTypes.TabIndex = 1;
            this.m_grdZoneTypes.UseBackColorOfColumn = false;
            this.m_grdZoneTypes.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.m_grdZoneTypes_CellFormatting);
            this.m_grdZoneTypes.SelectionChanged += new System.EventHandler(this.m_grdZoneTypes_SelectionChanged);
            // 
            // m_bindingZoneType
            // 
            this.m_bindingZoneType.AllowNew = true;
            this.m_bindingZoneType.DataSource = typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaLinkZoneZoneType);
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnAdd.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnAdd.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnAdd.Image = null;
            this.m_btnAdd.LocalizationKey = "Logex.AddOn.OseZoneDesigner.BtnAdd";
            this.m_btnAdd.Location = new System.Drawing.Point(359, 159);
            this.m_btnAdd.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnAdd.Name = "m_btnAdd";
            this.m_btnAdd.Size = new System.Drawing.Size(75, 20);
            this.m_btnAdd.TabIndex = 4;
            this.m_btnAdd.Text = "Add";
            this.m_btnAdd.UseVisualStyleBackColor = true;
            this.m_btnAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
            // 
            // m_btnDelete
            // 
            this.m_btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnDelete.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnDelete.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnDelete.Image = null;
            this.m_btnDelete.LocalizationKey = "Logex.AddOn.OseZoneDesigner.BtnDelete";
            this.m_btnDelete.Location = new System.Drawing.Point(359, 180);
            this.m_btnDelete.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnDelete.Name = "m_btnDelete";
            this.m_btnDelete.Size = new System.Drawing.Size(75, 20);
            this.m_btnDelete.TabIndex = 5;
            this.m_btnDelete.Text = "Delete";
            this.m_btnDelete.UseVisualStyleBackColor = true;
            this.m_btnDelete.Click += new System.EventHandler(this.m_btnDelete_Click);
            // 
            // m_cmbZoneType
            // 
            this.m_cmbZoneType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbZoneType.BackColor = System.Drawing.Color.White;
            this.m_cmbZoneType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbZoneType.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbZoneType.FormattingEnabled = true;
            this.m_cmbZoneType.LinkedLabelID = null;
            this.m_cmbZoneType.Location = new System.Drawing.Point(103, 160);
            this.m_cmbZoneType.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbZoneType.Name = "m_cmbZoneType";
            this.m_cmbZoneType.Size = new System.Drawing.Size(235, 21);
            this.m_cmbZoneType.TabIndex = 3;
            // 
            // m_lblZoneType
            // 
            this.m_lblZoneType.LocalizationKey = "Logex.AddOn.OseZoneDesigner.LblZoneType";
            this.m_lblZoneType.Location = new System.Drawing.Point(3, 161);
            this.m_lblZoneType.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblZoneType.Name = "m_lblZoneType";
            this.m_lblZoneType.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblZoneType.Size = new System.Drawing.Size(100, 20);
            this.m_lblZoneType.TabIndex = 2;
            this.m_lblZoneType.Text = "Zone Type";
            this.m_lblZoneType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cbCanBeDestinationForPicking
            // 
            this.m_cbCanBeDestinationForPicking.AutoSize = true;
            this.m_cbCanBeDestinationForPicking.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_cbCanBeDestinationForPicking.LocalizationKey = "Logex.AddOn.OseZoneDesigner.CbCanBeDestinationForPicking";
            this.m_cbCanBeDestinationForPicking.Location = new System.Drawing.Point(3, 219);
            this.m_cbCanBeDestinationForPicking.Name = "m_cbCanBeDestinationForPicking";
            this.m_cbCanBeDestinationForPicking.Size = new System.Drawing.Size(163, 17);
            this.m_cbCanBeDestinationForPicking.TabIndex = 0;
            this.m_cbCanBeDestinationForPicking.Text = "Can be destination for picking";
            this.m_cbCanBeDestinationForPicking.UseVisualStyleBackColor = true;
            this.m_cbCanBeDestinationForPicking.Visible = false;
            this.m_cbCanBeDestinationForPicking.CheckedChanged += new System.EventHandler(this.m_cbCanBeDestinationForPicking_CheckedChanged);
            // 
            // m_cbUseForZonePicking
            // 
            this.m_cbUseForZonePicking.AutoSize = true;
            this.m_cbUseForZonePicking.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_cbUseForZonePicking.LocalizationKey = "Logex.AddOn.OseZoneDesigner.CbUseForZonePicking";
            this.m_cbUseForZonePicking.Location = new System.Drawing.Point(6, 6);
            this.m_cbUseForZonePicking.Name = "m_cbUseForZonePicking";
            this.m_cbUseForZonePicking.Size = new System.Drawing.Size(120, 17);
            this.m_cbUseForZonePicking.TabIndex = 0;
            this.m_cbUseForZonePicking.Text = "Use for zone picking";
            this.m_cbUseForZonePicking.UseVisualStyleBackColor = true;
            this.m_cbUseForZonePicking.CheckedChanged += new System.EventHandler(this.m_cbUseForZonePicking_CheckedChanged);
            // 
            // m_tcZone
            // 
            this.m_tcZone.Controls.Add(this.m_tpGeneral);
            this.m_tcZone.Controls.Add(this.m_tpAttributes);
            this.m_tcZone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tcZone.LocalizationKey = null;
            this.m_tcZone.Location = new System.Drawing.Point(0, 0);
            this.m_tcZone.Name = "m_tcZone";
            this.m_tcZone.SelectedIndex = 0;
            this.m_tcZone.Size = new System.Drawing.Size(448, 377);
            this.m_tcZone.TabIndex = 6;
            // 
            // m_tpGeneral
            // 
            this.m_tpGeneral.Controls.Add(this.m_cbUseForZonePicking);
            this.m_tpGeneral.Controls.Add(this.m_grdZoneTypes);
            this.m_tpGeneral.Controls.Add(this.m_cbCanBeDestinationForPicking);
            this.m_tpGeneral.Controls.Add(this.m_btnDelete);
            this.m_tpGeneral.Controls.Add(this.m_cmbZoneType);
            this.m_tpGeneral.Controls.Add(this.m_btnAdd);
            this.m_tpGeneral.Controls.Add(this.m_lblZoneType);
            this.m_tpGeneral.LocalizationKey = "Logex.AddOn.OseBinDesigner.TabPageGeneral";
            this.m_tpGeneral.Location = new System.Drawing.Point(4, 22);
            this.m_tpGeneral.Name = "m_tpGeneral";
            this.m_tpGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.m_tpGeneral.Size = new System.Drawing.Size(440, 351);
            this.m_tpGeneral.TabIndex = 0;
            this.m_tpGeneral.Text = "General";
            this.m_tpGeneral.UseVisualStyleBackColor = true;
            // 
            // m_tpAttributes
            // 
            this.m_tpAttributes.Controls.Add(this.m_binAndZoneAttributesControl);
            this.m_tpAttributes.LocalizationKey = "Logex.AddOn.OseBinAndZoneDesigner.TabPageAttributes";
            this.m_tpAttributes.Location = new System.Drawing.Point(4, 22);
            this.m_tpAttributes.Name = "m_tpAttributes";
            this.m_tpAttributes.Padding = new System.Windows.Forms.Padding(3);
            this.m_tpAttributes.Size = new System.Drawing.Size(440, 351);
            this.m_tpAttributes.TabIndex = 1;
            this.m_tpAttributes.Text = "Attributes";
            this.m_tpAttributes.UseVisualStyleBackColor = true;
            // 
            // m_binAndZoneAttributesControl
            // 
            this.m_binAndZoneAttributesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_binAndZoneAttributesControl.IsZone = false;
            this.m_binAndZoneAttributesControl.Location = new System.Drawing.Point(3, 3);
            this.m_binAndZoneAttributesControl.Name = "m_binAndZoneAttributesControl";
            this.m_binAndZoneAttributesControl.OseCode = null;
            this.m_binAndZoneAttributesControl.SboAddOn = null;
            this.m_binAndZoneAttributesControl.ScreenLocalizer = null;
            this.m_binAndZoneAttributesControl.ShowFormProvider = null;
            this.m_binAndZoneAttributesControl.Size = new System.Drawing.Size(434, 345);
            this.m_binAndZoneAttributesControl.TabIndex = 0;
            this.m_binAndZoneAttributesControl.UserControlChanged += new System.EventHandler<System.EventArgs>(this.m_binAndZoneAttributesControl_UserControlChanged);
            // 
            // ZoneTypeCode
            // 
            this.ZoneTypeCode.DataPropertyName = "ZoneTypeCode";
            this.ZoneTypeCode.HeaderText = "ZoneTypeCode";
            this.ZoneTypeCode.Name = "ZoneTypeCode";
            this.ZoneTypeCode.ReadOnly = true;
            // 
            // lockedDataGridViewCheckBoxColumn
            // 
            this.lockedDataGridViewCheckBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.lockedDataGridViewCheckBoxColumn.DataPropertyName = "Locked";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.lockedDataGridViewCheckBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.lockedDataGridViewCheckBoxColumn.HeaderText = "Inherited";
            this.lockedDataGridViewCheckBoxColumn.Name = "lockedDataGridViewCheckBoxColumn";
            this.lockedDataGridViewCheckBoxColumn.ReadOnly = true;
            this.lockedDataGridViewCheckBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.lockedDataGridViewCheckBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.lockedDataGridViewCheckBoxColumn.Width = 120;
            // 
            // OseZoneDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tcZone);
            this.Name = "OseZoneDesigner";
            this.Size = new System.Drawing.Size(448, 377);
            ((System.ComponentModel.ISupportInitialize)(this.m_grdZoneTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingZoneType)).EndInit();
            this.m_tcZone.ResumeLayout(false);
            this.m_tpGeneral.ResumeLayout(false);
            this.m_tpGeneral.PerformLayout();
            this.m_tpAttributes.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Fensanix.Foundation.WinGui.Sbo.DataGridView m_grdZoneTypes;
        private System.Windows.Forms.BindingSource m_bindingZoneType;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnAdd;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnDelete;
        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbZoneType;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblZoneType;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_cbCanBeDestinationForPicking;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_cbUseForZonePicking;
        private Fensanix.Foundation.WinGui.Sbo.TabControl m_tcZone;
        private Fensanix.Foundation.WinGui.Sbo.TabPage m_tpGeneral;
        private Fensanix.Foundation.WinGui.Sbo.TabPage m_tpAttributes;
        private Fensanix.Sbo.Logex.Gui.Controls.BinAndZoneAttributesControl m_binAndZoneAttributesControl;
        private System.Windows.Forms.DataGridViewTextBoxColumn ZoneTypeCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn lockedDataGridViewCheckBoxColumn;

    }
}
