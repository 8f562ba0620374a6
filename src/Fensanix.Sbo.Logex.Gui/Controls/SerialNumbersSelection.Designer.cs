using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.WinGui.Sbo;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    partial class SerialNumbersSelection
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        	DataGridViewCellStyle m_grdSelectedSerialNumbersStyle = new DataGridViewCellStyle();
        	DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
        	DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
        	DataGridViewCellStyle m_grdAvailableSerialNumbersStyle = new DataGridViewCellStyle();
        	DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
        	DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
        	this.m_lblItemCode = new Fensanix.Foundation.WinGui.Sbo.Label();
        	this.m_lblQuantity = new Fensanix.Foundation.WinGui.Sbo.Label();
        	this.m_txtItemCode = new Fensanix.Foundation.WinGui.Sbo.TextBox();
        	this.m_txtQuantity = new Fensanix.Foundation.WinGui.Sbo.TextBox();
        	this.m_btnOk = new Fensanix.Foundation.WinGui.Sbo.Button();
        	this.m_btnCancel = new Fensanix.Foundation.WinGui.Sbo.Button();
        	this.m_gbSelectedSerialNumbers = new Fensanix.Foundation.WinGui.Sbo.GroupBox();
        	this.m_grdSelectedSerialNumbers = new Fensanix.Foundation.WinGui.Sbo.DataGridView();
        	this.m_grdSelectedSerialNumbers_Key = new System.Windows.Forms.DataGridViewTextBoxColumn();
        	this.m_grdSelectedSerialNumbers_SerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
        	this.m_lblFind = new Fensanix.Foundation.WinGui.Sbo.Label();
        	this.m_txtSerialNumber = new Fensanix.Foundation.WinGui.Sbo.TextBox();
        	this.m_btnAutoSelect = new Fensanix.Foundation.WinGui.Sbo.Button();
        	this.m_gbAvailableSerialNumbers = new Fensanix.Foundation.WinGui.Sbo.GroupBox();
        	this.m_grdAvailableSerialNumbers = new Fensanix.Foundation.WinGui.Sbo.DataGridView();
        	this.m_grdAvailableSerialNumbers_Key = new System.Windows.Forms.DataGridViewTextBoxColumn();
        	this.m_grdAvailableSerialNumbers_SerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
        	this.m_btnRight = new Fensanix.Foundation.WinGui.Sbo.Button();
        	this.m_btnLeft = new Fensanix.Foundation.WinGui.Sbo.Button();
        	this.m_lblSSCC = new Fensanix.Foundation.WinGui.Sbo.Label();
        	this.m_txtLuid = new Fensanix.Foundation.WinGui.Sbo.TextBox();
        	this.m_gbSelectedSerialNumbers.SuspendLayout();
        	((System.ComponentModel.ISupportInitialize)(this.m_grdSelectedSerialNumbers)).BeginInit();
        	this.m_gbAvailableSerialNumbers.SuspendLayout();
        	((System.ComponentModel.ISupportInitialize)(this.m_grdAvailableSerialNumbers)).BeginInit();
        	this.SuspendLayout();
        	// 
        	// m_lblItemCode
        	// 
        	this.m_lblItemCode.LocalizationKey = "Logex.AddOn.SerialNumbersSelection.LblItemCode";
        	this.m_lblItemCode.Location = new System.Drawing.Point(8, 8);
        	this.m_lblItemCode.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
        	this.m_lblItemCode.Name = "m_lblItemCode";
        	this.m_lblItemCode.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
        	this.m_lblItemCode.Size = new System.Drawing.Size(103, 20);
        	this.m_lblItemCode.TabIndex = 0;
        	this.m_lblItemCode.Text = "Item code";
        	this.m_lblItemCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

        	// 
        	// m_lblQuantity
        	// 
        	this.m_lblQuantity.LocalizationKey = "Logex.AddOn.SerialNumbersSelection.LblQuantity";
        	this.m_lblQuantity.Location = new System.Drawing.Point(8, 29);
        	this.m_lblQuantity.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
        	this.m_lblQuantity.Name = "m_lblQuantity";
        	this.m_lblQuantity.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
        	this.m_lblQuantity.Size = new System.Drawing.Size(103, 20);
        	this.m_lblQuantity.TabIndex = 2;
        	this.m_lblQuantity.Text = "Quantity";
        	this.m_lblQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

        	// 
        	// m_txtItemCode
        	// 
        	this.m_txtItemCode.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
        	this.m_txtItemCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        	this.m_txtItemCode.Enabled = false;
        	this.m_txtItemCode.Location = new System.Drawing.Point(111, 8);
        	this.m_txtItemCode.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
        	this.m_txtItemCode.Multiline = true;
        	this.m_txtItemCode.Name = "m_txtItemCode";
        	this.m_txtItemCode.ReadOnly = true;
        	this.m_txtItemCode.Size = new System.Drawing.Size(604, 20);
        	this.m_txtItemCode.TabIndex = 1;


        	// 
        	// m_txtQuantity
        	// 
        	this.m_txtQuantity.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
        	this.m_txtQuantity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        	this.m_txtQuantity.Enabled = false;
        	this.m_txtQuantity.Location = new System.Drawing.Point(111, 29);
        	this.m_txtQuantity.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
        	this.m_txtQuantity.Multiline = true;
        	this.m_txtQuantity.Name = "m_txtQuantity";
        	this.m_txtQuantity.ReadOnly = true;
        	this.m_txtQuantity.Size = new System.Drawing.Size(219, 20);
        	this.m_txtQuantity.TabIndex = 3;


        	// 
        	// m_btnOk
        	// 
        	this.m_btnOk.GradientColorOne = System.Drawing.Color.FromArgb(245, 231, 188);
        	this.m_btnOk.GradientColorTwo = System.Drawing.Color.FromArgb(240, 209, 98);
        	this.m_btnOk.Image = null;
        	this.m_btnOk.LocalizationKey = "Logex.AddOn.SerialNumbersSelection.BtnOk";
        	this.m_btnOk.Location = new System.Drawing.Point(7, 383);
        	this.m_btnOk.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
        	this.m_btnOk.Name = "m_btnOk";
        	this.m_btnOk.Size = new System.Drawing.Size(75, 23);
        	this.m_btnOk.TabIndex = 6;
        	this.m_btnOk.Text = "OK";
        	this.m_btnOk.UseVisualStyleBackColor = true;
        	this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);

        	// 
        	// m_btnCancel
        	// 
        	this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        	this.m_btnCancel.GradientColorOne = System.Drawing.Color.FromArgb(245, 231, 188);
        	this.m_btnCancel.GradientColorTwo = System.Drawing.Color.FromArgb(240, 209, 98);
        	this.m_btnCancel.Image = null;
        	this.m_btnCancel.LocalizationKey = "Logex.AddOn.SerialNumbersSelection.BtnCancel";
        	this.m_btnCancel.Location = new System.Drawing.Point(91, 383);
        	this.m_btnCancel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
        	this.m_btnCancel.Name = "m_btnCancel";
        	this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
        	this.m_btnCancel.TabIndex = 7;
        	this.m_btnCancel.Text = "Cancel";
        	this.m_btnCancel.UseVisualStyleBackColor = true;
        	this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);

        	// 
        	// m_gbSelectedSerialNumbers
        	// 
        	this.m_gbSelectedSerialNumbers.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                                                           | System.Windows.Forms.AnchorStyles.Right)));
        	this.m_gbSelectedSerialNumbers.Controls.Add(this.m_grdSelectedSerialNumbers);
        	this.m_gbSelectedSerialNumbers.LocalizationKey = "Logex.AddOn.SerialNumbersSelection.GbSelectedSerialNumbers";
        	this.m_gbSelectedSerialNumbers.Location = new System.Drawing.Point(393, 82);
        	this.m_gbSelectedSerialNumbers.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
        	this.m_gbSelectedSerialNumbers.Name = "m_gbSelectedSerialNumbers";
        	this.m_gbSelectedSerialNumbers.Padding = new System.Windows.Forms.Padding(8);
        	this.m_gbSelectedSerialNumbers.Size = new System.Drawing.Size(330, 293);
        	this.m_gbSelectedSerialNumbers.TabIndex = 11;
        	this.m_gbSelectedSerialNumbers.TabStop = false;
        	this.m_gbSelectedSerialNumbers.Text = "Selected Serial Numbers";

        	// 
        	// m_grdSelectedSerialNumbers
        	// 
        	this.m_grdSelectedSerialNumbers.AllowUserToAddRows = false;
        	this.m_grdSelectedSerialNumbers.AllowUserToDeleteRows = false;
        	this.m_grdSelectedSerialNumbers.AllowUserToResizeRows = false;
        	this.m_grdSelectedSerialNumbers.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
        	m_grdSelectedSerialNumbersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        	m_grdSelectedSerialNumbersStyle.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
        	m_grdSelectedSerialNumbersStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	m_grdSelectedSerialNumbersStyle.ForeColor = System.Drawing.SystemColors.WindowText;
        	m_grdSelectedSerialNumbersStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        	m_grdSelectedSerialNumbersStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        	m_grdSelectedSerialNumbersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        	this.m_grdSelectedSerialNumbers.ColumnHeadersDefaultCellStyle = m_grdSelectedSerialNumbersStyle;
        	this.m_grdSelectedSerialNumbers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        	this.m_grdSelectedSerialNumbers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
					this.m_grdSelectedSerialNumbers_Key,
					this.m_grdSelectedSerialNumbers_SerialNumber});
        	dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        	dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
        	dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
        	dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(252, 221, 130);
        	dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
        	dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        	this.m_grdSelectedSerialNumbers.DefaultCellStyle = dataGridViewCellStyle2;
        	this.m_grdSelectedSerialNumbers.Dock = System.Windows.Forms.DockStyle.Fill;
        	this.m_grdSelectedSerialNumbers.GridColor = System.Drawing.Color.FromArgb(204, 204, 204);
        	this.m_grdSelectedSerialNumbers.LocalizationKey = "Logex.AddOn.SerialNumbersSelection.GrdSelectedSerialNumbers";
        	this.m_grdSelectedSerialNumbers.Location = new System.Drawing.Point(8, 21);
        	this.m_grdSelectedSerialNumbers.MultiSelect = false;
        	this.m_grdSelectedSerialNumbers.Name = "m_grdSelectedSerialNumbers";
        	this.m_grdSelectedSerialNumbers.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
        	dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        	dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
        	dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
        	dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(202, 209, 214);
        	dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        	dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        	this.m_grdSelectedSerialNumbers.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
        	this.m_grdSelectedSerialNumbers.RowHeadersVisible = false;
        	this.m_grdSelectedSerialNumbers.RowHeadersWidth = 20;
        	this.m_grdSelectedSerialNumbers.RowTemplate.Height = 20;
        	this.m_grdSelectedSerialNumbers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        	this.m_grdSelectedSerialNumbers.Size = new System.Drawing.Size(314, 264);
        	this.m_grdSelectedSerialNumbers.TabIndex = 0;
        	this.m_grdSelectedSerialNumbers.UseBackColorOfColumn = false;

        	// 
        	// m_grdSelectedSerialNumbers_Key
        	// 
        	this.m_grdSelectedSerialNumbers_Key.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        	this.m_grdSelectedSerialNumbers_Key.FillWeight = 20F;
        	this.m_grdSelectedSerialNumbers_Key.HeaderText = "Key";
        	this.m_grdSelectedSerialNumbers_Key.Name = "m_grdSelectedSerialNumbers_Key";
        	this.m_grdSelectedSerialNumbers_Key.ReadOnly = true;

        	// 
        	// m_grdSelectedSerialNumbers_SerialNumber
        	// 
        	this.m_grdSelectedSerialNumbers_SerialNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        	this.m_grdSelectedSerialNumbers_SerialNumber.HeaderText = "SerialNumber";
        	this.m_grdSelectedSerialNumbers_SerialNumber.MaxInputLength = 36;
        	this.m_grdSelectedSerialNumbers_SerialNumber.Name = "m_grdSelectedSerialNumbers_SerialNumber";
        	this.m_grdSelectedSerialNumbers_SerialNumber.ReadOnly = true;


        	// 
        	// m_lblFind
        	// 
        	this.m_lblFind.LocalizationKey = "Logex.AddOn.SerialNumbersSelection.LblFind";
        	this.m_lblFind.Location = new System.Drawing.Point(8, 50);
        	this.m_lblFind.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
        	this.m_lblFind.Name = "m_lblFind";
        	this.m_lblFind.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
        	this.m_lblFind.Size = new System.Drawing.Size(103, 20);
        	this.m_lblFind.TabIndex = 12;
        	this.m_lblFind.Text = "Find";
        	this.m_lblFind.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

        	// 
        	// m_txtSerialNumber
        	// 
        	this.m_txtSerialNumber.BackColor = System.Drawing.Color.White;
        	this.m_txtSerialNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        	this.m_txtSerialNumber.Location = new System.Drawing.Point(111, 50);
        	this.m_txtSerialNumber.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
        	this.m_txtSerialNumber.Multiline = true;
        	this.m_txtSerialNumber.Name = "m_txtSerialNumber";
        	this.m_txtSerialNumber.Size = new System.Drawing.Size(219, 20);
        	this.m_txtSerialNumber.TabIndex = 13;
        	this.m_txtSerialNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txtSerialNumber_KeyPress);
        	this.m_txtSerialNumber.Leave += new System.EventHandler(this.m_txtSerialNumber_Leave);

        	// 
        	// m_btnAutoSelect
        	// 
        	this.m_btnAutoSelect.GradientColorOne = System.Drawing.Color.FromArgb(245, 231, 188);
        	this.m_btnAutoSelect.GradientColorTwo = System.Drawing.Color.FromArgb(240, 209, 98);
        	this.m_btnAutoSelect.Image = null;
        	this.m_btnAutoSelect.LocalizationKey = "Logex.AddOn.SerialNumbersSelection.BtnAutoSelect";
        	this.m_btnAutoSelect.Location = new System.Drawing.Point(632, 383);
        	this.m_btnAutoSelect.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
        	this.m_btnAutoSelect.Name = "m_btnAutoSelect";
        	this.m_btnAutoSelect.Size = new System.Drawing.Size(91, 23);
        	this.m_btnAutoSelect.TabIndex = 14;
        	this.m_btnAutoSelect.Text = "Auto Select";
        	this.m_btnAutoSelect.UseVisualStyleBackColor = true;
        	this.m_btnAutoSelect.Click += new System.EventHandler(this.m_btnAutoSelect_Click);

        	// 
        	// m_gbAvailableSerialNumbers
        	// 
        	this.m_gbAvailableSerialNumbers.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                                                            | System.Windows.Forms.AnchorStyles.Right)));
        	this.m_gbAvailableSerialNumbers.Controls.Add(this.m_grdAvailableSerialNumbers);
        	this.m_gbAvailableSerialNumbers.LocalizationKey = "Logex.AddOn.SerialNumbersSelection.GbAvailableSerialNumbers";
        	this.m_gbAvailableSerialNumbers.Location = new System.Drawing.Point(8, 82);
        	this.m_gbAvailableSerialNumbers.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
        	this.m_gbAvailableSerialNumbers.Name = "m_gbAvailableSerialNumbers";
        	this.m_gbAvailableSerialNumbers.Padding = new System.Windows.Forms.Padding(8);
        	this.m_gbAvailableSerialNumbers.Size = new System.Drawing.Size(330, 293);
        	this.m_gbAvailableSerialNumbers.TabIndex = 12;
        	this.m_gbAvailableSerialNumbers.TabStop = false;
        	this.m_gbAvailableSerialNumbers.Text = "Available Serial Numbers";

        	// 
        	// m_grdAvailableSerialNumbers
        	// 
        	this.m_grdAvailableSerialNumbers.AllowUserToAddRows = false;
        	this.m_grdAvailableSerialNumbers.AllowUserToDeleteRows = false;
        	this.m_grdAvailableSerialNumbers.AllowUserToResizeRows = false;
        	this.m_grdAvailableSerialNumbers.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
        	m_grdAvailableSerialNumbersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        	m_grdAvailableSerialNumbersStyle.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
        	m_grdAvailableSerialNumbersStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	m_grdAvailableSerialNumbersStyle.ForeColor = System.Drawing.SystemColors.WindowText;
        	m_grdAvailableSerialNumbersStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        	m_grdAvailableSerialNumbersStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        	m_grdAvailableSerialNumbersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        	this.m_grdAvailableSerialNumbers.ColumnHeadersDefaultCellStyle = m_grdAvailableSerialNumbersStyle;
        	this.m_grdAvailableSerialNumbers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        	this.m_grdAvailableSerialNumbers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
					this.m_grdAvailableSerialNumbers_Key,
					this.m_grdAvailableSerialNumbers_SerialNumber});
        	dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        	dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
        	dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
        	dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(252, 221, 130);
        	dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
        	dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        	this.m_grdAvailableSerialNumbers.DefaultCellStyle = dataGridViewCellStyle5;
        	this.m_grdAvailableSerialNumbers.Dock = System.Windows.Forms.DockStyle.Fill;
        	this.m_grdAvailableSerialNumbers.GridColor = System.Drawing.Color.FromArgb(204, 204, 204);
        	this.m_grdAvailableSerialNumbers.LocalizationKey = "Logex.AddOn.SerialNumbersSelection.GrdAvailableSerialNumbers";
        	this.m_grdAvailableSerialNumbers.Location = new System.Drawing.Point(8, 21);
        	this.m_grdAvailableSerialNumbers.MultiSelect = false;
        	this.m_grdAvailableSerialNumbers.Name = "m_grdAvailableSerialNumbers";
        	this.m_grdAvailableSerialNumbers.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
        	dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        	dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
        	dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
        	dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(202, 209, 214);
        	dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        	dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        	this.m_grdAvailableSerialNumbers.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
        	this.m_grdAvailableSerialNumbers.RowHeadersVisible = false;
        	this.m_grdAvailableSerialNumbers.RowHeadersWidth = 20;
        	this.m_grdAvailableSerialNumbers.RowTemplate.Height = 20;
        	this.m_grdAvailableSerialNumbers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        	this.m_grdAvailableSerialNumbers.Size = new System.Drawing.Size(314, 264);
        	this.m_grdAvailableSerialNumbers.TabIndex = 0;
        	this.m_grdAvailableSerialNumbers.UseBackColorOfColumn = false;

        	// 
        	// m_grdAvailableSerialNumbers_Key
        	// 
        	this.m_grdAvailableSerialNumbers_Key.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        	this.m_grdAvailableSerialNumbers_Key.FillWeight = 20F;
        	this.m_grdAvailableSerialNumbers_Key.HeaderText = "Key";
        	this.m_grdAvailableSerialNumbers_Key.Name = "m_grdAvailableSerialNumbers_Key";
        	this.m_grdAvailableSerialNumbers_Key.ReadOnly = true;
        	// 
        	// m_grdAvailableSerialNumbers_SerialNumber
        	// 
        	this.m_grdAvailableSerialNumbers_SerialNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        	this.m_grdAvailableSerialNumbers_SerialNumber.HeaderText = "SerialNumber";
        	this.m_grdAvailableSerialNumbers_SerialNumber.MaxInputLength = 36;
        	this.m_grdAvailableSerialNumbers_SerialNumber.Name = "m_grdAvailableSerialNumbers_SerialNumber";
        	this.m_grdAvailableSerialNumbers_SerialNumber.ReadOnly = true;




        	// 
        	// m_btnRight
        	// 
        	this.m_btnRight.GradientColorOne = System.Drawing.Color.FromArgb(245, 231, 188);
        	this.m_btnRight.GradientColorTwo = System.Drawing.Color.FromArgb(240, 209, 98);
        	this.m_btnRight.Image = null;
        	this.m_btnRight.LocalizationKey = "";
        	this.m_btnRight.Location = new System.Drawing.Point(346, 202);
        	this.m_btnRight.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
        	this.m_btnRight.Name = "m_btnRight";
        	this.m_btnRight.Size = new System.Drawing.Size(38, 23);
        	this.m_btnRight.TabIndex = 15;
        	this.m_btnRight.Text = ">";
        	this.m_btnRight.UseVisualStyleBackColor = true;
        	this.m_btnRight.Click += new System.EventHandler(this.m_btnRight_Click);

        	// 
        	// m_btnLeft
        	// 
        	this.m_btnLeft.GradientColorOne = System.Drawing.Color.FromArgb(245, 231, 188);
        	this.m_btnLeft.GradientColorTwo = System.Drawing.Color.FromArgb(240, 209, 98);
        	this.m_btnLeft.Image = null;
        	this.m_btnLeft.LocalizationKey = "";
        	this.m_btnLeft.Location = new System.Drawing.Point(346, 237);
        	this.m_btnLeft.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
        	this.m_btnLeft.Name = "m_btnLeft";
        	this.m_btnLeft.Size = new System.Drawing.Size(38, 23);
        	this.m_btnLeft.TabIndex = 16;
        	this.m_btnLeft.Text = "<";
        	this.m_btnLeft.UseVisualStyleBackColor = true;
        	this.m_btnLeft.Click += new System.EventHandler(this.m_btnLeft_Click);

        	// 
        	// m_lblSSCC
        	// 
        	this.m_lblSSCC.LocalizationKey = "Logex.AddOn.SerialNumbersSelection.LblSSCC";
        	this.m_lblSSCC.Location = new System.Drawing.Point(398, 29);
        	this.m_lblSSCC.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
        	this.m_lblSSCC.Name = "m_lblSSCC";
        	this.m_lblSSCC.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
        	this.m_lblSSCC.Size = new System.Drawing.Size(103, 20);
        	this.m_lblSSCC.TabIndex = 17;
        	this.m_lblSSCC.Text = "SSCC";
        	this.m_lblSSCC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

        	// 
        	// m_txtLuid
        	// 
        	this.m_txtLuid.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
        	this.m_txtLuid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        	this.m_txtLuid.Enabled = false;
        	this.m_txtLuid.Location = new System.Drawing.Point(501, 29);
        	this.m_txtLuid.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
        	this.m_txtLuid.Multiline = true;
        	this.m_txtLuid.Name = "m_txtLuid";
        	this.m_txtLuid.ReadOnly = true;
        	this.m_txtLuid.Size = new System.Drawing.Size(214, 20);
        	this.m_txtLuid.TabIndex = 18;
        	// 
        	// SerialNumbersSelection
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.Controls.Add(this.m_txtLuid);
        	this.Controls.Add(this.m_lblSSCC);
        	this.Controls.Add(this.m_btnLeft);
        	this.Controls.Add(this.m_btnRight);
        	this.Controls.Add(this.m_gbAvailableSerialNumbers);
        	this.Controls.Add(this.m_btnAutoSelect);
        	this.Controls.Add(this.m_txtSerialNumber);
        	this.Controls.Add(this.m_lblFind);
        	this.Controls.Add(this.m_gbSelectedSerialNumbers);
        	this.Controls.Add(this.m_btnCancel);
        	this.Controls.Add(this.m_btnOk);
        	this.Controls.Add(this.m_txtQuantity);
        	this.Controls.Add(this.m_txtItemCode);
        	this.Controls.Add(this.m_lblQuantity);
        	this.Controls.Add(this.m_lblItemCode);
        	this.Name = "SerialNumbersSelection";
        	this.Padding = new System.Windows.Forms.Padding(8);
        	this.Size = new System.Drawing.Size(731, 415);
        	this.m_gbSelectedSerialNumbers.ResumeLayout(false);
        	((System.ComponentModel.ISupportInitialize)(this.m_grdSelectedSerialNumbers)).EndInit();
        	this.m_gbAvailableSerialNumbers.ResumeLayout(false);
        	((System.ComponentModel.ISupportInitialize)(this.m_grdAvailableSerialNumbers)).EndInit();
        	this.ResumeLayout(false);
        	this.PerformLayout();
        }

        private DataGridViewTextBoxColumn m_grdSelectedSerialNumbers_Key;
        private DataGridViewTextBoxColumn m_grdSelectedSerialNumbers_SerialNumber;
        private DataGridViewTextBoxColumn m_grdAvailableSerialNumbers_Key;
        private DataGridViewTextBoxColumn m_grdAvailableSerialNumbers_SerialNumber;
        #endregion

        private Fensanix.Foundation.WinGui.Sbo.Label m_lblItemCode;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblQuantity;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtItemCode;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtQuantity;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnOk;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnCancel;
        private Fensanix.Foundation.WinGui.Sbo.GroupBox m_gbSelectedSerialNumbers;
        private Fensanix.Foundation.WinGui.Sbo.DataGridView m_grdSelectedSerialNumbers;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblFind;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtSerialNumber;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnAutoSelect;
        private Fensanix.Foundation.WinGui.Sbo.GroupBox m_gbAvailableSerialNumbers;
        private Fensanix.Foundation.WinGui.Sbo.DataGridView m_grdAvailableSerialNumbers;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnRight;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnLeft;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblSSCC;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtLuid;
    }
}
