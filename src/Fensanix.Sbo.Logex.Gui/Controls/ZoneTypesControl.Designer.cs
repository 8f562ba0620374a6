using System.ComponentModel;
namespace Fensanix.Sbo.Logex.Gui.Controls
{
  partial class ZoneTypesControl
  {
    private IContainer components = null;

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.m_txtName = new Fensanix.Foundation.WinGui.Sbo.TextBox();
      this.m_txtCode = new Fensanix.Foundation.WinGui.Sbo.TextBox();
      this.m_lblCode = new Fensanix.Foundation.WinGui.Sbo.Label();
      this.m_lblName = new Fensanix.Foundation.WinGui.Sbo.Label();
      this.m_grdBOs = new Fensanix.Foundation.WinGui.Sbo.DataGridView();
      this.codeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.ShowZoneType = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.m_cbNeedsReason = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
      this.m_cbShowZoneTypes = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
      ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceBO)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_grdBOs)).BeginInit();
      this.SuspendLayout();
      // 
      // m_bindingSourceBO
      // 
      this.m_bindingSourceBO.DataSource = typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaZoneType);
      // 
      // m_btnAdd
      // 
      this.m_btnAdd.Location = new System.Drawing.Point(488, 287);
      this.m_btnAdd.TabIndex = 5;
      // 
      // m_btnUpdate
      // 
      this.m_btnUpdate.Location = new System.Drawing.Point(488, 308);
      this.m_btnUpdate.TabIndex = 6;
      // 
      // m_btnDelete
      // 
      this.m_btnDelete.Location = new System.Drawing.Point(488, 329);
      this.m_btnDelete.TabIndex = 7;
      // 
      // m_txtName
      // 
      this.m_txtName.AcceptsReturn = true;
      this.m_txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_txtName.BackColor = System.Drawing.Color.White;
      this.m_txtName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.m_txtName.Location = new System.Drawing.Point(100, 309);
      this.m_txtName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
      this.m_txtName.MaxLength = 100;
      this.m_txtName.Name = "m_txtName";
      this.m_txtName.Size = new System.Drawing.Size(358, 20);
      this.m_txtName.TabIndex = 4;
      // 
      // m_txtCode
      // 
      this.m_txtCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_txtCode.BackColor = System.Drawing.Color.White;
      this.m_txtCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.m_txtCode.Location = new System.Drawing.Point(100, 287);
      this.m_txtCode.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
      this.m_txtCode.MaxLength = 50;
      this.m_txtCode.Name = "m_txtCode";
      this.m_txtCode.Size = new System.Drawing.Size(358, 20);
      this.m_txtCode.TabIndex = 2;
      // 
      // m_lblCode
      // 
      this.m_lblCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.m_lblCode.LocalizationKey = "Logex.AddOn.ZoneTypesControl.LblCode";
      this.m_lblCode.Location = new System.Drawing.Point(0, 287);
      this.m_lblCode.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
      this.m_lblCode.Name = "m_lblCode";
      this.m_lblCode.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
      this.m_lblCode.Size = new System.Drawing.Size(100, 20);
      this.m_lblCode.TabIndex = 1;
      this.m_lblCode.Text = "Code";
      this.m_lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_lblName
      // 
      this.m_lblName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.m_lblName.LocalizationKey = "Logex.AddOn.ZoneTypesControl.LblName";
      this.m_lblName.Location = new System.Drawing.Point(0, 309);
      this.m_lblName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
      this.m_lblName.Name = "m_lblName";
      this.m_lblName.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
      this.m_lblName.Size = new System.Drawing.Size(100, 20);
      this.m_lblName.TabIndex = 3;
      this.m_lblName.Text = "Name";
      this.m_lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_grdBOs
      // 
      this.m_grdBOs.AllowUserToAddRows = false;
      this.m_grdBOs.AllowUserToOrderColumns = true;
      this.m_grdBOs.AllowUserToResizeColumns = false;
      this.m_grdBOs.AllowUserToResizeRows = false;
      this.m_grdBOs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_grdBOs.AutoGenerateColumns = false;
      this.m_grdBOs.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.m_grdBOs.BackgroundColor = System.Drawing.Color.White;
      this.m_grdBOs.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.m_grdBOs.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
      this.m_grdBOs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.m_grdBOs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.codeDataGridViewTextBoxColumn,
            this.nameDataGridViewTextBoxColumn,
            this.dataGridViewCheckBoxColumn1,
            this.ShowZoneType});
      this.m_grdBOs.DataSource = this.m_bindingSourceBO;
      this.m_grdBOs.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
      this.m_grdBOs.LocalizationKey = "Logex.AddOn.ZoneTypesControl.GridBOs";
      this.m_grdBOs.Location = new System.Drawing.Point(0, 0);
      this.m_grdBOs.MultiSelect = false;
      this.m_grdBOs.Name = "m_grdBOs";
      this.m_grdBOs.ReadOnly = true;
      this.m_grdBOs.RowTemplate.ReadOnly = true;
      this.m_grdBOs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.m_grdBOs.Size = new System.Drawing.Size(564, 284);
      this.m_grdBOs.TabIndex = 0;
      this.m_grdBOs.SelectionChanged += new System.EventHandler(this.m_grdBOs_SelectionChanged_1);
      // 
      // codeDataGridViewTextBoxColumn
      // 
      this.codeDataGridViewTextBoxColumn.DataPropertyName = "Code";
      this.codeDataGridViewTextBoxColumn.HeaderText = "Code";
      this.codeDataGridViewTextBoxColumn.Name = "codeDataGridViewTextBoxColumn";
      this.codeDataGridViewTextBoxColumn.ReadOnly = true;
      // 
      // nameDataGridViewTextBoxColumn
      // 
      this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
      this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
      this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
      this.nameDataGridViewTextBoxColumn.ReadOnly = true;
      // 
      // dataGridViewCheckBoxColumn1
      // 
      this.dataGridViewCheckBoxColumn1.DataPropertyName = "NeedsReason";
      this.dataGridViewCheckBoxColumn1.HeaderText = "NeedsReason";
      this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
      this.dataGridViewCheckBoxColumn1.ReadOnly = true;
      // 
      // ShowZoneType
      // 
      this.ShowZoneType.DataPropertyName = "ShowZoneType";
      this.ShowZoneType.HeaderText = "ShowZoneType";
      this.ShowZoneType.Name = "ShowZoneType";
      this.ShowZoneType.ReadOnly = true;
      // 
      // m_cbNeedsReason
      // 
      this.m_cbNeedsReason.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.m_cbNeedsReason.AutoSize = true;
      this.m_cbNeedsReason.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_cbNeedsReason.LocalizationKey = "Logex.AddOn.ZoneTypesControl.CbNeedsReason";
      this.m_cbNeedsReason.Location = new System.Drawing.Point(100, 333);
      this.m_cbNeedsReason.MinimumSize = new System.Drawing.Size(109, 17);
      this.m_cbNeedsReason.Name = "m_cbNeedsReason";
      this.m_cbNeedsReason.Size = new System.Drawing.Size(109, 17);
      this.m_cbNeedsReason.TabIndex = 8;
      this.m_cbNeedsReason.Text = "Needs Reason?";
      this.m_cbNeedsReason.UseVisualStyleBackColor = true;
      // 
      // m_cbShowZoneTypes
      // 
      this.m_cbShowZoneTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.m_cbShowZoneTypes.AutoSize = true;
      this.m_cbShowZoneTypes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_cbShowZoneTypes.LocalizationKey = "Logex.AddOn.ZoneTypesControl.CbShowZoneTypes";
      this.m_cbShowZoneTypes.Location = new System.Drawing.Point(215, 333);
      this.m_cbShowZoneTypes.MinimumSize = new System.Drawing.Size(109, 17);
      this.m_cbShowZoneTypes.Name = "m_cbShowZoneTypes";
      this.m_cbShowZoneTypes.Size = new System.Drawing.Size(109, 17);
      this.m_cbShowZoneTypes.TabIndex = 9;
      this.m_cbShowZoneTypes.Text = "Show Zonetypes?";
      this.m_cbShowZoneTypes.UseVisualStyleBackColor = true;
      // 
      // ZoneTypesControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.m_cbShowZoneTypes);
      this.Controls.Add(this.m_cbNeedsReason);
      this.Controls.Add(this.m_grdBOs);
      this.Controls.Add(this.m_txtName);
      this.Controls.Add(this.m_txtCode);
      this.Controls.Add(this.m_lblCode);
      this.Controls.Add(this.m_lblName);
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "ZoneTypesControl";
      this.Size = new System.Drawing.Size(564, 360);
      this.Controls.SetChildIndex(this.m_btnDelete, 0);
      this.Controls.SetChildIndex(this.m_btnUpdate, 0);
      this.Controls.SetChildIndex(this.m_btnAdd, 0);
      this.Controls.SetChildIndex(this.m_lblName, 0);
      this.Controls.SetChildIndex(this.m_lblCode, 0);
      this.Controls.SetChildIndex(this.m_txtCode, 0);
      this.Controls.SetChildIndex(this.m_txtName, 0);
      this.Controls.SetChildIndex(this.m_grdBOs, 0);
      this.Controls.SetChildIndex(this.m_cbNeedsReason, 0);
      this.Controls.SetChildIndex(this.m_cbShowZoneTypes, 0);
      ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceBO)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_grdBOs)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private Foundation.WinGui.Sbo.TextBox m_txtName;
    private Foundation.WinGui.Sbo.TextBox m_txtCode;
    private Foundation.WinGui.Sbo.Label m_lblCode;
    private Foundation.WinGui.Sbo.Label m_lblName;
    private Foundation.WinGui.Sbo.DataGridView m_grdBOs;
    private Foundation.WinGui.Sbo.CheckBox m_cbNeedsReason;
    private Foundation.WinGui.Sbo.CheckBox m_cbShowZoneTypes;
    private System.Windows.Forms.DataGridViewTextBoxColumn codeDataGridViewTextBoxColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
    private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
    private System.Windows.Forms.DataGridViewCheckBoxColumn ShowZoneType;
  }
}
