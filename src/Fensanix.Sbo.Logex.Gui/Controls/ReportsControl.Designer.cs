namespace Fensanix.Sbo.Logex.Gui.Controls
{
    partial class ReportsControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_cmbPageSize = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblName = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblPath = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_grdReports = new Fensanix.Foundation.WinGui.Sbo.DataGridView();
            this.internalKeyDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pathDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_txtName = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_txtPath = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblPageSize = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbOrientation = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblOrientation = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbReportType = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblReportType = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblReportFormat = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbReportFormat = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblFormType = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtFormType = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblPrintDef = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtPrintDef = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblLayoutID = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtLayoutID = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceBO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdReports)).BeginInit();
            this.SuspendLayout();
            // 
            // m_bindingSourceBO
            // 
            this.m_bindingSourceBO.DataSource = typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaReport);
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.Location = new System.Drawing.Point(508, 176);
            this.m_btnAdd.TabIndex = 14;
            // 
            // m_btnUpdate
            // 
            this.m_btnUpdate.Location = new System.Drawing.Point(508, 197);
            this.m_btnUpdate.TabIndex = 15;
            // 
            // m_btnDelete
            // 
            this.m_btnDelete.Location = new System.Drawing.Point(508, 218);
            this.m_btnDelete.TabIndex = 16;
            // 
            // m_cmbPageSize
            // 
            this.m_cmbPageSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbPageSize.BackColor = System.Drawing.Color.White;
            this.m_cmbPageSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbPageSize.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbPageSize.FormattingEnabled = true;
            this.m_cmbPageSize.LinkedLabelID = null;
            this.m_cmbPageSize.Location = new System.Drawing.Point(99, 221);
            this.m_cmbPageSize.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbPageSize.Name = "m_cmbPageSize";
            this.m_cmbPageSize.Size = new System.Drawing.Size(378, 21);
            this.m_cmbPageSize.TabIndex = 6;
            // 
            // m_lblName
            // 
            this.m_lblName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblName.LocalizationKey = "Logex.AddOn.ReportsControl.LblName";
            this.m_lblName.Location = new System.Drawing.Point(-1, 199);
            this.m_lblName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblName.Name = "m_lblName";
            this.m_lblName.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblName.Size = new System.Drawing.Size(100, 20);
            this.m_lblName.TabIndex = 1;
            this.m_lblName.Text = "Name";
            this.m_lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblPath
            // 
            this.m_lblPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblPath.LocalizationKey = "Logex.AddOn.ReportsControl.LblPath";
            this.m_lblPath.Location = new System.Drawing.Point(-1, 290);
            this.m_lblPath.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblPath.Name = "m_lblPath";
            this.m_lblPath.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblPath.Size = new System.Drawing.Size(100, 20);
            this.m_lblPath.TabIndex = 3;
            this.m_lblPath.Text = "Path";
            this.m_lblPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_grdReports
            // 
            this.m_grdReports.AllowUserToAddRows = false;
            this.m_grdReports.AllowUserToOrderColumns = true;
            this.m_grdReports.AllowUserToResizeColumns = false;
            this.m_grdReports.AllowUserToResizeRows = false;
            this.m_grdReports.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grdReports.AutoGenerateColumns = false;
            this.m_grdReports.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_grdReports.BackgroundColor = System.Drawing.Color.White;
            this.m_grdReports.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_grdReports.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.m_grdReports.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdReports.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_grdReports.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_grdReports.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.internalKeyDataGridViewTextBoxColumn,
            this.nameDataGridViewTextBoxColumn,
            this.pathDataGridViewTextBoxColumn});
            this.m_grdReports.DataSource = this.m_bindingSourceBO;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(221)))), ((int)(((byte)(130)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_grdReports.DefaultCellStyle = dataGridViewCellStyle2;
            this.m_grdReports.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.m_grdReports.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_grdReports.LocalizationKey = "Logex.AddOn.ReportsControl.GridReports";
            this.m_grdReports.Location = new System.Drawing.Point(0, 0);
            this.m_grdReports.MultiSelect = false;
            this.m_grdReports.Name = "m_grdReports";
            this.m_grdReports.ReadOnly = true;
            this.m_grdReports.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(209)))), ((int)(((byte)(214)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdReports.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.m_grdReports.RowHeadersWidth = 20;
            this.m_grdReports.RowTemplate.ReadOnly = true;
            this.m_grdReports.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_grdReports.Size = new System.Drawing.Size(584, 173);
            this.m_grdReports.TabIndex = 0;
            this.m_grdReports.UseBackColorOfColumn = false;
            this.m_grdReports.SelectionChanged += new System.EventHandler(this.m_grdReports_SelectionChanged);
            // 
            // internalKeyDataGridViewTextBoxColumn
            // 
            this.internalKeyDataGridViewTextBoxColumn.DataPropertyName = "InternalKey";
            this.internalKeyDataGridViewTextBoxColumn.HeaderText = "Key";
            this.internalKeyDataGridViewTextBoxColumn.Name = "internalKeyDataGridViewTextBoxColumn";
            this.internalKeyDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // pathDataGridViewTextBoxColumn
            // 
            this.pathDataGridViewTextBoxColumn.DataPropertyName = "Path";
            this.pathDataGridViewTextBoxColumn.HeaderText = "Path";
            this.pathDataGridViewTextBoxColumn.Name = "pathDataGridViewTextBoxColumn";
            this.pathDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // m_txtName
            // 
            this.m_txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtName.BackColor = System.Drawing.Color.White;
            this.m_txtName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtName.Location = new System.Drawing.Point(99, 199);
            this.m_txtName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtName.MaxLength = 100;
            this.m_txtName.Multiline = true;
            this.m_txtName.Name = "m_txtName";
            this.m_txtName.Size = new System.Drawing.Size(378, 20);
            this.m_txtName.TabIndex = 2;
            // 
            // m_txtPath
            // 
            this.m_txtPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtPath.BackColor = System.Drawing.Color.White;
            this.m_txtPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtPath.Location = new System.Drawing.Point(99, 290);
            this.m_txtPath.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtPath.MaxLength = 100;
            this.m_txtPath.Multiline = true;
            this.m_txtPath.Name = "m_txtPath";
            this.m_txtPath.Size = new System.Drawing.Size(378, 20);
            this.m_txtPath.TabIndex = 4;
            // 
            // m_lblPageSize
            // 
            this.m_lblPageSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblPageSize.LocalizationKey = "Logex.AddOn.ReportsControl.LblPageSize";
            this.m_lblPageSize.Location = new System.Drawing.Point(-1, 222);
            this.m_lblPageSize.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblPageSize.Name = "m_lblPageSize";
            this.m_lblPageSize.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblPageSize.Size = new System.Drawing.Size(100, 20);
            this.m_lblPageSize.TabIndex = 5;
            this.m_lblPageSize.Text = "Page size";
            this.m_lblPageSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbOrientation
            // 
            this.m_cmbOrientation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbOrientation.BackColor = System.Drawing.Color.White;
            this.m_cmbOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbOrientation.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbOrientation.FormattingEnabled = true;
            this.m_cmbOrientation.LinkedLabelID = null;
            this.m_cmbOrientation.Location = new System.Drawing.Point(99, 244);
            this.m_cmbOrientation.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbOrientation.Name = "m_cmbOrientation";
            this.m_cmbOrientation.Size = new System.Drawing.Size(378, 21);
            this.m_cmbOrientation.TabIndex = 8;
            // 
            // m_lblOrientation
            // 
            this.m_lblOrientation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblOrientation.LocalizationKey = "Logex.AddOn.ReportsControl.LblOrientation";
            this.m_lblOrientation.Location = new System.Drawing.Point(-1, 245);
            this.m_lblOrientation.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblOrientation.Name = "m_lblOrientation";
            this.m_lblOrientation.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblOrientation.Size = new System.Drawing.Size(100, 20);
            this.m_lblOrientation.TabIndex = 7;
            this.m_lblOrientation.Text = "Orientation";
            this.m_lblOrientation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbReportType
            // 
            this.m_cmbReportType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbReportType.BackColor = System.Drawing.Color.White;
            this.m_cmbReportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbReportType.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbReportType.FormattingEnabled = true;
            this.m_cmbReportType.LinkedLabelID = null;
            this.m_cmbReportType.Location = new System.Drawing.Point(99, 267);
            this.m_cmbReportType.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbReportType.Name = "m_cmbReportType";
            this.m_cmbReportType.Size = new System.Drawing.Size(378, 21);
            this.m_cmbReportType.TabIndex = 10;
            // 
            // m_lblReportType
            // 
            this.m_lblReportType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblReportType.LocalizationKey = "Logex.AddOn.ReportsControl.LblReportType";
            this.m_lblReportType.Location = new System.Drawing.Point(-1, 268);
            this.m_lblReportType.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblReportType.Name = "m_lblReportType";
            this.m_lblReportType.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblReportType.Size = new System.Drawing.Size(100, 20);
            this.m_lblReportType.TabIndex = 9;
            this.m_lblReportType.Text = "Type";
            this.m_lblReportType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblReportFormat
            // 
            this.m_lblReportFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblReportFormat.LocalizationKey = "Logex.AddOn.ReportsControl.LblReportFormat";
            this.m_lblReportFormat.Location = new System.Drawing.Point(-1, 177);
            this.m_lblReportFormat.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblReportFormat.Name = "m_lblReportFormat";
            this.m_lblReportFormat.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblReportFormat.Size = new System.Drawing.Size(100, 20);
            this.m_lblReportFormat.TabIndex = 11;
            this.m_lblReportFormat.Text = "Format";
            this.m_lblReportFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbReportFormat
            // 
            this.m_cmbReportFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbReportFormat.BackColor = System.Drawing.Color.White;
            this.m_cmbReportFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbReportFormat.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbReportFormat.FormattingEnabled = true;
            this.m_cmbReportFormat.LinkedLabelID = null;
            this.m_cmbReportFormat.Location = new System.Drawing.Point(99, 176);
            this.m_cmbReportFormat.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbReportFormat.Name = "m_cmbReportFormat";
            this.m_cmbReportFormat.Size = new System.Drawing.Size(378, 21);
            this.m_cmbReportFormat.TabIndex = 12;
            this.m_cmbReportFormat.SelectedIndexChanged += new System.EventHandler(this.m_cmbReportFormat_SelectedIndexChanged);
            // 
            // m_lblFormType
            // 
            this.m_lblFormType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblFormType.LocalizationKey = "Logex.AddOn.ReportsControl.LblFormType";
            this.m_lblFormType.Location = new System.Drawing.Point(-1, 290);
            this.m_lblFormType.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblFormType.Name = "m_lblFormType";
            this.m_lblFormType.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblFormType.Size = new System.Drawing.Size(100, 20);
            this.m_lblFormType.TabIndex = 17;
            this.m_lblFormType.Text = "Form type";
            this.m_lblFormType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtFormType
            // 
            this.m_txtFormType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtFormType.BackColor = System.Drawing.Color.White;
            this.m_txtFormType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtFormType.Location = new System.Drawing.Point(99, 290);
            this.m_txtFormType.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtFormType.MaxLength = 100;
            this.m_txtFormType.Multiline = true;
            this.m_txtFormType.Name = "m_txtFormType";
            this.m_txtFormType.Size = new System.Drawing.Size(378, 20);
            this.m_txtFormType.TabIndex = 18;
            // 
            // m_lblPrintDef
            // 
            this.m_lblPrintDef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblPrintDef.LocalizationKey = "Logex.AddOn.ReportsControl.LblPrintDef";
            this.m_lblPrintDef.Location = new System.Drawing.Point(-1, 312);
            this.m_lblPrintDef.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblPrintDef.Name = "m_lblPrintDef";
            this.m_lblPrintDef.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblPrintDef.Size = new System.Drawing.Size(100, 20);
            this.m_lblPrintDef.TabIndex = 19;
            this.m_lblPrintDef.Text = "Print definition";
            this.m_lblPrintDef.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtPrintDef
            // 
            this.m_txtPrintDef.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtPrintDef.BackColor = System.Drawing.Color.White;
            this.m_txtPrintDef.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtPrintDef.Location = new System.Drawing.Point(99, 312);
            this.m_txtPrintDef.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtPrintDef.MaxLength = 100;
            this.m_txtPrintDef.Multiline = true;
            this.m_txtPrintDef.Name = "m_txtPrintDef";
            this.m_txtPrintDef.Size = new System.Drawing.Size(378, 20);
            this.m_txtPrintDef.TabIndex = 20;
            // 
            // m_lblLayoutID
            // 
            this.m_lblLayoutID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblLayoutID.LocalizationKey = "Logex.AddOn.ReportsControl.LblLayoutID";
            this.m_lblLayoutID.Location = new System.Drawing.Point(-1, 334);
            this.m_lblLayoutID.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblLayoutID.Name = "m_lblLayoutID";
            this.m_lblLayoutID.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblLayoutID.Size = new System.Drawing.Size(100, 20);
            this.m_lblLayoutID.TabIndex = 21;
            this.m_lblLayoutID.Text = "LayoutID";
            this.m_lblLayoutID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtLayoutID
            // 
            this.m_txtLayoutID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtLayoutID.BackColor = System.Drawing.Color.White;
            this.m_txtLayoutID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtLayoutID.Location = new System.Drawing.Point(99, 334);
            this.m_txtLayoutID.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtLayoutID.MaxLength = 100;
            this.m_txtLayoutID.Multiline = true;
            this.m_txtLayoutID.Name = "m_txtLayoutID";
            this.m_txtLayoutID.Size = new System.Drawing.Size(378, 20);
            this.m_txtLayoutID.TabIndex = 22;
            // 
            // ReportsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_lblLayoutID);
            this.Controls.Add(this.m_txtLayoutID);
            this.Controls.Add(this.m_lblPrintDef);
            this.Controls.Add(this.m_txtPrintDef);
            this.Controls.Add(this.m_lblFormType);
            this.Controls.Add(this.m_txtFormType);
            this.Controls.Add(this.m_txtName);
            this.Controls.Add(this.m_grdReports);
            this.Controls.Add(this.m_lblPath);
            this.Controls.Add(this.m_cmbReportFormat);
            this.Controls.Add(this.m_lblReportFormat);
            this.Controls.Add(this.m_lblReportType);
            this.Controls.Add(this.m_cmbReportType);
            this.Controls.Add(this.m_lblOrientation);
            this.Controls.Add(this.m_cmbOrientation);
            this.Controls.Add(this.m_lblPageSize);
            this.Controls.Add(this.m_txtPath);
            this.Controls.Add(this.m_lblName);
            this.Controls.Add(this.m_cmbPageSize);
            this.Name = "ReportsControl";
            this.Size = new System.Drawing.Size(584, 386);
            this.Controls.SetChildIndex(this.m_btnDelete, 0);
            this.Controls.SetChildIndex(this.m_btnUpdate, 0);
            this.Controls.SetChildIndex(this.m_btnAdd, 0);
            this.Controls.SetChildIndex(this.m_cmbPageSize, 0);
            this.Controls.SetChildIndex(this.m_lblName, 0);
            this.Controls.SetChildIndex(this.m_txtPath, 0);
            this.Controls.SetChildIndex(this.m_lblPageSize, 0);
            this.Controls.SetChildIndex(this.m_cmbOrientation, 0);
            this.Controls.SetChildIndex(this.m_lblOrientation, 0);
            this.Controls.SetChildIndex(this.m_cmbReportType, 0);
            this.Controls.SetChildIndex(this.m_lblReportType, 0);
            this.Controls.SetChildIndex(this.m_lblReportFormat, 0);
            this.Controls.SetChildIndex(this.m_cmbReportFormat, 0);
            this.Controls.SetChildIndex(this.m_lblPath, 0);
            this.Controls.SetChildIndex(this.m_grdReports, 0);
            this.Controls.SetChildIndex(this.m_txtName, 0);
            this.Controls.SetChildIndex(this.m_txtFormType, 0);
            this.Controls.SetChildIndex(this.m_lblFormType, 0);
            this.Controls.SetChildIndex(this.m_txtPrintDef, 0);
            this.Controls.SetChildIndex(this.m_lblPrintDef, 0);
            this.Controls.SetChildIndex(this.m_txtLayoutID, 0);
            this.Controls.SetChildIndex(this.m_lblLayoutID, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceBO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdReports)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Foundation.WinGui.Sbo.ComboBox m_cmbPageSize;
        private Foundation.WinGui.Sbo.Label m_lblName;
        private Foundation.WinGui.Sbo.Label m_lblPath;
        private Foundation.WinGui.Sbo.DataGridView m_grdReports;
        private Foundation.WinGui.Sbo.TextBox m_txtName;
        private Foundation.WinGui.Sbo.TextBox m_txtPath;
        private Foundation.WinGui.Sbo.Label m_lblPageSize;
        private Foundation.WinGui.Sbo.ComboBox m_cmbOrientation;
        private Foundation.WinGui.Sbo.Label m_lblOrientation;
        private Foundation.WinGui.Sbo.ComboBox m_cmbReportType;
        private Foundation.WinGui.Sbo.Label m_lblReportType;
        private Foundation.WinGui.Sbo.Label m_lblReportFormat;
        private Foundation.WinGui.Sbo.ComboBox m_cmbReportFormat;
        private System.Windows.Forms.DataGridViewTextBoxColumn internalKeyDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pathDataGridViewTextBoxColumn;
        private Foundation.WinGui.Sbo.Label m_lblFormType;
        private Foundation.WinGui.Sbo.TextBox m_txtFormType;
        private Foundation.WinGui.Sbo.Label m_lblPrintDef;
        private Foundation.WinGui.Sbo.TextBox m_txtPrintDef;
        private Foundation.WinGui.Sbo.Label m_lblLayoutID;
        private Foundation.WinGui.Sbo.TextBox m_txtLayoutID;
    }
}
