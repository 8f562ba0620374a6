using Fensanix.Foundation.WinGui.Sbo;
namespace Fensanix.Sbo.Logex.Gui.Controls
{
	partial class ParameterValueControl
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
            this.m_cmbParameter = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblValue = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblInformation = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_grdParameterValues = new Fensanix.Foundation.WinGui.Sbo.DataGridView();
            this.internalKeyDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PropertyCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ExtensionParameterCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParameterValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_txtValue = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblParameter = new Fensanix.Foundation.WinGui.Sbo.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceBO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdParameterValues)).BeginInit();
            this.SuspendLayout();
            // 
            // m_bindingSourceBO
            // 
            this.m_bindingSourceBO.DataSource = typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.TordeniaParameterValue);
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.TabIndex = 6;
            // 
            // m_btnUpdate
            // 
            this.m_btnUpdate.TabIndex = 7;
            // 
            // m_btnDelete
            // 
            this.m_btnDelete.TabIndex = 8;
            // 
            // m_cmbParameter
            // 
            this.m_cmbParameter.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_cmbParameter.BackColor = System.Drawing.Color.White;
            this.m_cmbParameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbParameter.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbParameter.FormattingEnabled = true;
            this.m_cmbParameter.Location = new System.Drawing.Point(99, 146);
            this.m_cmbParameter.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbParameter.Name = "m_cmbParameter";
            this.m_cmbParameter.Size = new System.Drawing.Size(320, 21);
            this.m_cmbParameter.TabIndex = 2;
            // 
            // m_lblValue
            // 
            this.m_lblValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblValue.LocalizationKey = "Logex.AddOn.ParameterValueControl.LblValue";
            this.m_lblValue.Location = new System.Drawing.Point(-1, 170);
            this.m_lblValue.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblValue.Name = "m_lblValue";
            this.m_lblValue.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblValue.Size = new System.Drawing.Size(100, 20);
            this.m_lblValue.TabIndex = 3;
            this.m_lblValue.Text = "Value";
            this.m_lblValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblInformation
            // 
            this.m_lblInformation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblInformation.LocalizationKey = "Logex.AddOn.ParameterValueControl.LblInformation";
            this.m_lblInformation.Location = new System.Drawing.Point(-1, 197);
            this.m_lblInformation.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblInformation.Name = "m_lblInformation";
            this.m_lblInformation.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblInformation.Size = new System.Drawing.Size(420, 20);
            this.m_lblInformation.TabIndex = 5;
            this.m_lblInformation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_grdParameterValues
            // 
            this.m_grdParameterValues.AllowUserToAddRows = false;
            this.m_grdParameterValues.AllowUserToOrderColumns = true;
            this.m_grdParameterValues.AllowUserToResizeColumns = false;
            this.m_grdParameterValues.AllowUserToResizeRows = false;
            this.m_grdParameterValues.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grdParameterValues.AutoGenerateColumns = false;
            this.m_grdParameterValues.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_grdParameterValues.BackgroundColor = System.Drawing.Color.White;
            this.m_grdParameterValues.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_grdParameterValues.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.m_grdParameterValues.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_grdParameterValues.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.internalKeyDataGridViewTextBoxColumn,
            this.PropertyCode,
            this.ExtensionParameterCode,
            this.ParameterValue});
            this.m_grdParameterValues.DataSource = this.m_bindingSourceBO;
            this.m_grdParameterValues.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.m_grdParameterValues.LocalizationKey = "Logex.AddOn.ParameterValueControl.GridParameterValues";
            this.m_grdParameterValues.Location = new System.Drawing.Point(0, 0);
            this.m_grdParameterValues.MultiSelect = false;
            this.m_grdParameterValues.Name = "m_grdParameterValues";
            this.m_grdParameterValues.ReadOnly = true;
            this.m_grdParameterValues.RowTemplate.ReadOnly = true;
            this.m_grdParameterValues.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_grdParameterValues.Size = new System.Drawing.Size(503, 143);
            this.m_grdParameterValues.TabIndex = 0;
            this.m_grdParameterValues.SelectionChanged += new System.EventHandler(this.m_grdParameterValues_SelectionChanged);
            // 
            // internalKeyDataGridViewTextBoxColumn
            // 
            this.internalKeyDataGridViewTextBoxColumn.DataPropertyName = "InternalKey";
            this.internalKeyDataGridViewTextBoxColumn.FillWeight = 75.66368F;
            this.internalKeyDataGridViewTextBoxColumn.HeaderText = "InternalKey";
            this.internalKeyDataGridViewTextBoxColumn.Name = "internalKeyDataGridViewTextBoxColumn";
            this.internalKeyDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // PropertyCode
            // 
            this.PropertyCode.DataPropertyName = "PropertyCode";
            this.PropertyCode.FillWeight = 80.25471F;
            this.PropertyCode.HeaderText = "PropertyCode";
            this.PropertyCode.Name = "PropertyCode";
            this.PropertyCode.ReadOnly = true;
            // 
            // ExtensionParameterCode
            // 
            this.ExtensionParameterCode.DataPropertyName = "ParameterCode";
            this.ExtensionParameterCode.FillWeight = 61.34051F;
            this.ExtensionParameterCode.HeaderText = "ParameterCode";
            this.ExtensionParameterCode.Name = "ExtensionParameterCode";
            this.ExtensionParameterCode.ReadOnly = true;
            // 
            // ParameterValue
            // 
            this.ParameterValue.DataPropertyName = "ParameterValue";
            this.ParameterValue.FillWeight = 182.7411F;
            this.ParameterValue.HeaderText = "ParameterValue";
            this.ParameterValue.Name = "ParameterValue";
            this.ParameterValue.ReadOnly = true;
            // 
            // m_txtValue
            // 
            this.m_txtValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtValue.BackColor = System.Drawing.Color.White;
            this.m_txtValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtValue.Location = new System.Drawing.Point(99, 170);
            this.m_txtValue.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtValue.Name = "m_txtValue";
            this.m_txtValue.Size = new System.Drawing.Size(320, 20);
            this.m_txtValue.TabIndex = 4;
            // 
            // m_lblParameter
            // 
            this.m_lblParameter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblParameter.LocalizationKey = "Logex.AddOn.ParameterValueControl.LblParameter";
            this.m_lblParameter.Location = new System.Drawing.Point(-1, 147);
            this.m_lblParameter.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblParameter.Name = "m_lblParameter";
            this.m_lblParameter.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblParameter.Size = new System.Drawing.Size(100, 20);
            this.m_lblParameter.TabIndex = 1;
            this.m_lblParameter.Text = "Parameter";
            this.m_lblParameter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ParameterValueControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_txtValue);
            this.Controls.Add(this.m_grdParameterValues);
            this.Controls.Add(this.m_lblInformation);
            this.Controls.Add(this.m_lblParameter);
            this.Controls.Add(this.m_lblValue);
            this.Controls.Add(this.m_cmbParameter);
            this.Name = "ParameterValueControl";
            this.Controls.SetChildIndex(this.m_btnDelete, 0);
            this.Controls.SetChildIndex(this.m_btnUpdate, 0);
            this.Controls.SetChildIndex(this.m_btnAdd, 0);
            this.Controls.SetChildIndex(this.m_cmbParameter, 0);
            this.Controls.SetChildIndex(this.m_lblValue, 0);
            this.Controls.SetChildIndex(this.m_lblParameter, 0);
            this.Controls.SetChildIndex(this.m_lblInformation, 0);
            this.Controls.SetChildIndex(this.m_grdParameterValues, 0);
            this.Controls.SetChildIndex(this.m_txtValue, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceBO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdParameterValues)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
