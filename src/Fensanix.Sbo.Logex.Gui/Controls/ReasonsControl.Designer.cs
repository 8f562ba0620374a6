using System.ComponentModel;
using System.Windows.Forms;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.Sbo;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    partial class ReasonsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_txtName = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_txtCode = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblCode = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblName = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_grdBOs = new Fensanix.Foundation.WinGui.Sbo.DataGridView();
            this.codeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SequenceNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_cbUseForShipping = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_cbUseForPicking = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_cbUseForSalesReturn = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_cbUseForPurchaseReturn = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_cbUseForQualityStatusChange = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_cbUseForPurchaseReceipt = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_cbUseForDirectCycleCount = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_cbUseForZoneTypes = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_lblSequenceNumber = new Fensanix.Foundation.WinGui.Label();
            this.m_txtSequenceNumber = new Fensanix.Foundation.WinGui.Sbo.NumericEdit();
            this.m_cbRequiresReasonFreeText = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_cbUseWhenDeviatingFromStandardProcess = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_cbUseForContainer = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_cbUseForQuality = new Fensanix.Foundation.WinGui.Sbo.CheckBox();

            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceBO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdBOs)).BeginInit();
            this.SuspendLayout();
            // 
            // m_bindingSourceBO
            // 
            this.m_bindingSourceBO.DataSource = typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaReason);
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.Location = new System.Drawing.Point(520, 192);
            this.m_btnAdd.TabIndex = 9;
            // 
            // m_btnUpdate
            // 
            this.m_btnUpdate.Location = new System.Drawing.Point(520, 213);
            this.m_btnUpdate.TabIndex = 10;
            // 
            // m_btnDelete
            // 
            this.m_btnDelete.Location = new System.Drawing.Point(520, 234);
            this.m_btnDelete.TabIndex = 11;
            // 
            // m_txtName
            // 
            this.m_txtName.AcceptsReturn = true;
            this.m_txtName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)); 
            this.m_txtName.BackColor = System.Drawing.Color.White;
            this.m_txtName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtName.Location = new System.Drawing.Point(100, 214);
            this.m_txtName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtName.MaxLength = 100;
            this.m_txtName.Multiline = true;
            this.m_txtName.Name = "m_txtName";
            this.m_txtName.Size = new System.Drawing.Size(390, 20);
            this.m_txtName.TabIndex = 4;
            // 
            // m_txtCode
            // 
            this.m_txtCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)); 
            this.m_txtCode.BackColor = System.Drawing.Color.White;
            this.m_txtCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtCode.Location = new System.Drawing.Point(100, 192);
            this.m_txtCode.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtCode.MaxLength = 8;
            this.m_txtCode.Multiline = true;
            this.m_txtCode.Name = "m_txtCode";
            this.m_txtCode.Size = new System.Drawing.Size(156, 20);
            this.m_txtCode.TabIndex = 2;
            // 
            // m_lblCode
            // 
            this.m_lblCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblCode.LocalizationKey = "Logex.AddOn.ReasonsControl.LblCode";
            this.m_lblCode.Location = new System.Drawing.Point(0, 192);
            this.m_lblCode.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblCode.Name = "m_lblCode";
            this.m_lblCode.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblCode.Size = new System.Drawing.Size(100, 20);
            this.m_lblCode.TabIndex = 1;
            this.m_lblCode.Text = @"Code";
            this.m_lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblName
            // 
            this.m_lblName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblName.LocalizationKey = "Logex.AddOn.ReasonsControl.LblName";
            this.m_lblName.Location = new System.Drawing.Point(0, 214);
            this.m_lblName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblName.Name = "m_lblName";
            this.m_lblName.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblName.Size = new System.Drawing.Size(100, 20);
            this.m_lblName.TabIndex = 3;
            this.m_lblName.Text = @"Name";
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
            this.m_grdBOs.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdBOs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.m_grdBOs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_grdBOs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.codeDataGridViewTextBoxColumn,
            this.nameDataGridViewTextBoxColumn,
            this.SequenceNumber});
            this.m_grdBOs.DataSource = this.m_bindingSourceBO;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(221)))), ((int)(((byte)(130)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_grdBOs.DefaultCellStyle = dataGridViewCellStyle4;
            this.m_grdBOs.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.m_grdBOs.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_grdBOs.LocalizationKey = "Logex.AddOn.ReasonsControl.GridBOs";
            this.m_grdBOs.Location = new System.Drawing.Point(0, 0);
            this.m_grdBOs.MultiSelect = false;
            this.m_grdBOs.Name = "m_grdBOs";
            this.m_grdBOs.ReadOnly = true;
            this.m_grdBOs.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(209)))), ((int)(((byte)(214)))));
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdBOs.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.m_grdBOs.RowHeadersWidth = 20;
            this.m_grdBOs.RowTemplate.Height = 20;
            this.m_grdBOs.RowTemplate.ReadOnly = true;
            this.m_grdBOs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_grdBOs.Size = new System.Drawing.Size(596, 189);
            this.m_grdBOs.TabIndex = 0;
            this.m_grdBOs.UseBackColorOfColumn = false;
            this.m_grdBOs.SelectionChanged += new System.EventHandler(this.m_grdBOs_SelectionChanged);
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
            // SequenceNumber
            // 
            this.SequenceNumber.DataPropertyName = "SequenceNumber";
            this.SequenceNumber.HeaderText = "SequenceNumber";
            this.SequenceNumber.Name = "SequenceNumber";
            this.SequenceNumber.ReadOnly = true;
            // 
            // m_cbUseForShipping
            // 
            this.m_cbUseForShipping.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_cbUseForShipping.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_cbUseForShipping.LocalizationKey = "Logex.AddOn.ReasonsControl.CbUseForShipping";
            this.m_cbUseForShipping.Location = new System.Drawing.Point(3, 257);
            this.m_cbUseForShipping.Name = "m_cbUseForShipping";
            this.m_cbUseForShipping.Size = new System.Drawing.Size(276, 24);
            this.m_cbUseForShipping.TabIndex = 6;
            this.m_cbUseForShipping.Text = @"Gebruik om te verzenden";
            this.m_cbUseForShipping.UseVisualStyleBackColor = true;
            // 
            // m_cbUseForPicking
            // 
            this.m_cbUseForPicking.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_cbUseForPicking.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_cbUseForPicking.LocalizationKey = "Logex.AddOn.ReasonsControl.CbUseForPicking";
            this.m_cbUseForPicking.Location = new System.Drawing.Point(3, 239);
            this.m_cbUseForPicking.Name = "m_cbUseForPicking";
            this.m_cbUseForPicking.Size = new System.Drawing.Size(269, 24);
            this.m_cbUseForPicking.TabIndex = 5;
            this.m_cbUseForPicking.Text = @"Gebruik om te picken";
            this.m_cbUseForPicking.UseVisualStyleBackColor = true;
            // 
            // m_cbUseForSalesReturn
            // 
            this.m_cbUseForSalesReturn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_cbUseForSalesReturn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_cbUseForSalesReturn.LocalizationKey = "Logex.AddOn.ReasonsControl.CbUseForSalesReturn";
            this.m_cbUseForSalesReturn.Location = new System.Drawing.Point(3, 274);
            this.m_cbUseForSalesReturn.Name = "m_cbUseForSalesReturn";
            this.m_cbUseForSalesReturn.Size = new System.Drawing.Size(285, 24);
            this.m_cbUseForSalesReturn.TabIndex = 7;
            this.m_cbUseForSalesReturn.Text = @"Gebruik voor verkoops retour";
            this.m_cbUseForSalesReturn.UseVisualStyleBackColor = true;
            // 
            // m_cbUseForPurchaseReturn
            // 
            this.m_cbUseForPurchaseReturn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_cbUseForPurchaseReturn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_cbUseForPurchaseReturn.LocalizationKey = "Logex.AddOn.ReasonsControl.CbUseForPurchaseReturn";
            this.m_cbUseForPurchaseReturn.Location = new System.Drawing.Point(3, 291);
            this.m_cbUseForPurchaseReturn.Name = "m_cbUseForPurchaseReturn";
            this.m_cbUseForPurchaseReturn.Size = new System.Drawing.Size(276, 24);
            this.m_cbUseForPurchaseReturn.TabIndex = 8;
            this.m_cbUseForPurchaseReturn.Text = @"Gebruik voor aankoop retour";
            this.m_cbUseForPurchaseReturn.UseVisualStyleBackColor = true;
            // 
            // m_cbUseForQualityStatusChange
            // 
            this.m_cbUseForQualityStatusChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_cbUseForQualityStatusChange.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_cbUseForQualityStatusChange.LocalizationKey = "Logex.AddOn.ReasonsControl.CbUseForQualityStatusChange";
            this.m_cbUseForQualityStatusChange.Location = new System.Drawing.Point(249, 239);
            this.m_cbUseForQualityStatusChange.Name = "m_cbUseForQualityStatusChange";
            this.m_cbUseForQualityStatusChange.Size = new System.Drawing.Size(271, 24);
            this.m_cbUseForQualityStatusChange.TabIndex = 8;
            this.m_cbUseForQualityStatusChange.Text = @"Gebruik voor kwaliteitstatus verandering";
            this.m_cbUseForQualityStatusChange.UseVisualStyleBackColor = true;
            // 
            // m_cbUseForPurchaseReceipt
            // 
            this.m_cbUseForPurchaseReceipt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_cbUseForPurchaseReceipt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_cbUseForPurchaseReceipt.LocalizationKey = "Logex.AddOn.ReasonsControl.CbUseForPurchaseReceipt";
            this.m_cbUseForPurchaseReceipt.Location = new System.Drawing.Point(249, 257);
            this.m_cbUseForPurchaseReceipt.Name = "m_cbUseForPurchaseReceipt";
            this.m_cbUseForPurchaseReceipt.Size = new System.Drawing.Size(284, 24);
            this.m_cbUseForPurchaseReceipt.TabIndex = 8;
            this.m_cbUseForPurchaseReceipt.Text = @"Gebruik voor aankoopontvangst";
            this.m_cbUseForPurchaseReceipt.UseVisualStyleBackColor = true;
            // 
            // m_cbUseForDirectCycleCount
            // 
            this.m_cbUseForDirectCycleCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_cbUseForDirectCycleCount.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_cbUseForDirectCycleCount.LocalizationKey = "Logex.AddOn.ReasonsControl.CbUseForDirectCycleCount";
            this.m_cbUseForDirectCycleCount.Location = new System.Drawing.Point(249, 275);
            this.m_cbUseForDirectCycleCount.Name = "m_cbUseForDirectCycleCount";
            this.m_cbUseForDirectCycleCount.Size = new System.Drawing.Size(284, 24);
            this.m_cbUseForDirectCycleCount.TabIndex = 8;
            this.m_cbUseForDirectCycleCount.Text = @"Gebruik voor onmiddelijke telling";
            this.m_cbUseForDirectCycleCount.UseVisualStyleBackColor = true;
            // 
            // m_cbUseForZoneTypes
            // 
            this.m_cbUseForZoneTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_cbUseForZoneTypes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_cbUseForZoneTypes.LocalizationKey = "Logex.AddOn.ReasonsControl.CbUseForZoneTypes";
            this.m_cbUseForZoneTypes.Location = new System.Drawing.Point(249, 293);
            this.m_cbUseForZoneTypes.Name = "m_cbUseForZoneTypes";
            this.m_cbUseForZoneTypes.Size = new System.Drawing.Size(284, 20);
            this.m_cbUseForZoneTypes.TabIndex = 9;
            this.m_cbUseForZoneTypes.Text = @"Gebruik voor zone types";
            this.m_cbUseForZoneTypes.UseVisualStyleBackColor = true;
            // 
            // m_lblSequenceNumber
            // 
            this.m_lblSequenceNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblSequenceNumber.AutoSize = true;
            this.m_lblSequenceNumber.LocalizationKey = "Logex.AddOn.ReasonsControl.LblSequenceNumber";
            this.m_lblSequenceNumber.Location = new System.Drawing.Point(262, 196);
            this.m_lblSequenceNumber.MinimumSize = new System.Drawing.Size(150, 13);
            this.m_lblSequenceNumber.Name = "m_lblSequenceNumber";
            this.m_lblSequenceNumber.Size = new System.Drawing.Size(150, 13);
            this.m_lblSequenceNumber.TabIndex = 13;
            this.m_lblSequenceNumber.Text = @"SequenceNumber:";
            this.m_lblSequenceNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_txtSequenceNumber
            // 
            this.m_txtSequenceNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtSequenceNumber.BackColor = System.Drawing.Color.White;
            this.m_txtSequenceNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtSequenceNumber.InputType = Fensanix.Foundation.WinGui.Sbo.NumEditType.Number;
            this.m_txtSequenceNumber.Location = new System.Drawing.Point(416, 192);
            this.m_txtSequenceNumber.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtSequenceNumber.MaxLength = 8;
            this.m_txtSequenceNumber.Multiline = true;
            this.m_txtSequenceNumber.Name = "m_txtSequenceNumber";
            this.m_txtSequenceNumber.Size = new System.Drawing.Size(74, 20);
            this.m_txtSequenceNumber.TabIndex = 14;
            // 
            // m_cbRequiresReasonFreeText
            // 
            this.m_cbRequiresReasonFreeText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_cbRequiresReasonFreeText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_cbRequiresReasonFreeText.LocalizationKey = "Logex.AddOn.ReasonsControl.CbRequiresFreeReasonText";
            this.m_cbRequiresReasonFreeText.Location = new System.Drawing.Point(3, 325);
            this.m_cbRequiresReasonFreeText.Name = "m_cbRequiresReasonFreeText";
            this.m_cbRequiresReasonFreeText.Size = new System.Drawing.Size(271, 24);
            this.m_cbRequiresReasonFreeText.TabIndex = 15;
            this.m_cbRequiresReasonFreeText.Text = @"Requires user-entered reason text";
            this.m_cbRequiresReasonFreeText.UseVisualStyleBackColor = true;
            // 
            // m_cbUseWhenDeviatingFromStandardProcess
            // 
            this.m_cbUseWhenDeviatingFromStandardProcess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_cbUseWhenDeviatingFromStandardProcess.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_cbUseWhenDeviatingFromStandardProcess.LocalizationKey = "Logex.AddOn.ReasonsControl.CbUseWhenDeviatingFromStandardProcess";
            this.m_cbUseWhenDeviatingFromStandardProcess.Location = new System.Drawing.Point(3, 308);
            this.m_cbUseWhenDeviatingFromStandardProcess.Name = "m_cbUseWhenDeviatingFromStandardProcess";
            this.m_cbUseWhenDeviatingFromStandardProcess.Size = new System.Drawing.Size(269, 24);
            this.m_cbUseWhenDeviatingFromStandardProcess.TabIndex = 16;
            this.m_cbUseWhenDeviatingFromStandardProcess.Text = @"Gebruik voor verschil in standaard flow";
            this.m_cbUseWhenDeviatingFromStandardProcess.UseVisualStyleBackColor = true;
            // 
            // m_cbUseForContainer
            // 
            this.m_cbUseForContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_cbUseForContainer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_cbUseForContainer.LocalizationKey = "Logex.AddOn.ReasonsControl.CbUseForContainer";
            this.m_cbUseForContainer.Location = new System.Drawing.Point(249, 309);
            this.m_cbUseForContainer.Name = "m_cbUseForContainer";
            this.m_cbUseForContainer.Size = new System.Drawing.Size(271, 22);
            this.m_cbUseForContainer.TabIndex = 15;
            this.m_cbUseForContainer.Text = @"Use for containers";
            this.m_cbUseForContainer.UseVisualStyleBackColor = true;
            // 
            // m_cbUseForQuality
            // 
            this.m_cbUseForQuality.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_cbUseForQuality.BackColor = System.Drawing.Color.Transparent;
            this.m_cbUseForQuality.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_cbUseForQuality.LocalizationKey = "Logex.AddOn.ReasonsControl.CbUseForQualityModule";
            this.m_cbUseForQuality.Location = new System.Drawing.Point(249, 328);
            this.m_cbUseForQuality.Name = "m_cbUseForQuality";
            this.m_cbUseForQuality.Size = new System.Drawing.Size(271, 18);
            this.m_cbUseForQuality.TabIndex = 17;
            this.m_cbUseForQuality.Text = @"Use for Quality module";
            this.m_cbUseForQuality.UseVisualStyleBackColor = false;
            // 
            // ReasonsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_cbUseForQuality);
            this.Controls.Add(this.m_cbUseForZoneTypes);
            this.Controls.Add(this.m_cbUseForContainer);
            this.Controls.Add(this.m_cbRequiresReasonFreeText);
            this.Controls.Add(this.m_cbUseWhenDeviatingFromStandardProcess);
            this.Controls.Add(this.m_txtSequenceNumber);
            this.Controls.Add(this.m_lblSequenceNumber);
            this.Controls.Add(this.m_cbUseForDirectCycleCount);
            this.Controls.Add(this.m_cbUseForPurchaseReceipt);
            this.Controls.Add(this.m_cbUseForQualityStatusChange);
            this.Controls.Add(this.m_cbUseForPurchaseReturn);
            this.Controls.Add(this.m_cbUseForSalesReturn);
            this.Controls.Add(this.m_cbUseForPicking);
            this.Controls.Add(this.m_cbUseForShipping);
            this.Controls.Add(this.m_grdBOs);
            this.Controls.Add(this.m_txtName);
            this.Controls.Add(this.m_txtCode);
            this.Controls.Add(this.m_lblCode);
            this.Controls.Add(this.m_lblName);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ReasonsControl";
            this.Size = new System.Drawing.Size(596, 360);
            this.Controls.SetChildIndex(this.m_btnDelete, 0);
            this.Controls.SetChildIndex(this.m_btnUpdate, 0);
            this.Controls.SetChildIndex(this.m_btnAdd, 0);
            this.Controls.SetChildIndex(this.m_lblName, 0);
            this.Controls.SetChildIndex(this.m_lblCode, 0);
            this.Controls.SetChildIndex(this.m_txtCode, 0);
            this.Controls.SetChildIndex(this.m_txtName, 0);
            this.Controls.SetChildIndex(this.m_grdBOs, 0);
            this.Controls.SetChildIndex(this.m_cbUseForShipping, 0);
            this.Controls.SetChildIndex(this.m_cbUseForPicking, 0);
            this.Controls.SetChildIndex(this.m_cbUseForSalesReturn, 0);
            this.Controls.SetChildIndex(this.m_cbUseForPurchaseReturn, 0);
            this.Controls.SetChildIndex(this.m_cbUseForQualityStatusChange, 0);
            this.Controls.SetChildIndex(this.m_cbUseForPurchaseReceipt, 0);
            this.Controls.SetChildIndex(this.m_cbUseForDirectCycleCount, 0);
            this.Controls.SetChildIndex(this.m_lblSequenceNumber, 0);
            this.Controls.SetChildIndex(this.m_txtSequenceNumber, 0);
            this.Controls.SetChildIndex(this.m_cbUseWhenDeviatingFromStandardProcess, 0);
            this.Controls.SetChildIndex(this.m_cbRequiresReasonFreeText, 0);
            this.Controls.SetChildIndex(this.m_cbUseForContainer, 0);
            this.Controls.SetChildIndex(this.m_cbUseForZoneTypes, 0);
            this.Controls.SetChildIndex(this.m_cbUseForQuality, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceBO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdBOs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtName;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtCode;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblCode;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblName;
        private Fensanix.Foundation.WinGui.Sbo.DataGridView m_grdBOs;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_cbUseForShipping;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_cbUseForPicking;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_cbUseForSalesReturn;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_cbUseForPurchaseReturn;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_cbUseForQualityStatusChange;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_cbUseForPurchaseReceipt;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_cbUseForDirectCycleCount;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_cbUseForZoneTypes;
        private Fensanix.Foundation.WinGui.Label m_lblSequenceNumber;
        private Fensanix.Foundation.WinGui.Sbo.NumericEdit m_txtSequenceNumber;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_cbRequiresReasonFreeText;
        private System.Windows.Forms.DataGridViewTextBoxColumn codeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn SequenceNumber;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_cbUseWhenDeviatingFromStandardProcess;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_cbUseForContainer;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_cbUseForQuality;
        #endregion
    }
}
