namespace Fensanix.Sbo.Logex.Gui.Controls
{
    partial class InterfaceMonitorControl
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_cmbType = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblType = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbStatus = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblStatus = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_btnReprocess = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnLog = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnRefresh = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnClose = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_lblFromDate = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblToDate = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.m_dtpTo = new System.Windows.Forms.DateTimePicker();
            this.m_grdInterface = new Fensanix.Foundation.WinGui.Sbo.DataGridView();
            this.m_bsInterfaceMonitor = new System.Windows.Forms.BindingSource(this.components);
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn3 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_btnShowFile = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblTextFilter = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtTextFilter = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.createDateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.createTimeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.interfaceTypeCodeDataGridViewComboBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.m_grdInterface_FileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.interfaceStatusDataGridViewComboBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.directionDataGridViewComboBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColumnDocEntry = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLinkedDocEntry = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdInterface)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bsInterfaceMonitor)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_cmbType
            // 
            this.m_cmbType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbType.BackColor = System.Drawing.Color.White;
            this.m_cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbType.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbType.FormattingEnabled = true;
            this.m_cmbType.LinkedLabelID = null;
            this.m_cmbType.Location = new System.Drawing.Point(104, 4);
            this.m_cmbType.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.m_cmbType.Name = "m_cmbType";
            this.m_cmbType.Size = new System.Drawing.Size(269, 21);
            this.m_cmbType.TabIndex = 5;
            // 
            // m_lblType
            // 
            this.m_lblType.LocalizationKey = "Logex.AddOn.InterfaceMonitorControl.LblType";
            this.m_lblType.Location = new System.Drawing.Point(4, 4);
            this.m_lblType.Margin = new System.Windows.Forms.Padding(1, 1, 0, 1);
            this.m_lblType.Name = "m_lblType";
            this.m_lblType.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblType.Size = new System.Drawing.Size(100, 21);
            this.m_lblType.TabIndex = 4;
            this.m_lblType.Text = "_Type";
            this.m_lblType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbStatus
            // 
            this.m_cmbStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbStatus.BackColor = System.Drawing.Color.White;
            this.m_cmbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbStatus.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbStatus.FormattingEnabled = true;
            this.m_cmbStatus.LinkedLabelID = null;
            this.m_cmbStatus.Location = new System.Drawing.Point(104, 27);
            this.m_cmbStatus.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.m_cmbStatus.Name = "m_cmbStatus";
            this.m_cmbStatus.Size = new System.Drawing.Size(269, 21);
            this.m_cmbStatus.TabIndex = 7;
            // 
            // m_lblStatus
            // 
            this.m_lblStatus.LocalizationKey = "Logex.AddOn.InterfaceMonitorControl.LblStatus";
            this.m_lblStatus.Location = new System.Drawing.Point(4, 27);
            this.m_lblStatus.Margin = new System.Windows.Forms.Padding(1, 1, 0, 1);
            this.m_lblStatus.Name = "m_lblStatus";
            this.m_lblStatus.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblStatus.Size = new System.Drawing.Size(100, 21);
            this.m_lblStatus.TabIndex = 6;
            this.m_lblStatus.Text = "_Status";
            this.m_lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_btnReprocess
            // 
            this.m_btnReprocess.Enabled = false;
            this.m_btnReprocess.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnReprocess.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnReprocess.Image = null;
            this.m_btnReprocess.LocalizationKey = "Logex.AddOn.InterfaceMonitorControl.BtnReprocess";
            this.m_btnReprocess.Location = new System.Drawing.Point(246, 4);
            this.m_btnReprocess.Margin = new System.Windows.Forms.Padding(1);
            this.m_btnReprocess.Name = "m_btnReprocess";
            this.m_btnReprocess.Size = new System.Drawing.Size(119, 20);
            this.m_btnReprocess.TabIndex = 8;
            this.m_btnReprocess.Text = "_Reprocess";
            this.m_btnReprocess.UseVisualStyleBackColor = true;
            this.m_btnReprocess.Click += new System.EventHandler(this.m_btnReprocess_Click);
            // 
            // m_btnLog
            // 
            this.m_btnLog.Enabled = false;
            this.m_btnLog.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnLog.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnLog.Image = null;
            this.m_btnLog.LocalizationKey = "Logex.AddOn.InterfaceMonitorControl.BtnLog";
            this.m_btnLog.Location = new System.Drawing.Point(4, 4);
            this.m_btnLog.Margin = new System.Windows.Forms.Padding(1);
            this.m_btnLog.Name = "m_btnLog";
            this.m_btnLog.Size = new System.Drawing.Size(119, 20);
            this.m_btnLog.TabIndex = 8;
            this.m_btnLog.Text = "_Log";
            this.m_btnLog.UseVisualStyleBackColor = true;
            this.m_btnLog.Click += new System.EventHandler(this.m_btnLog_Click);
            // 
            // m_btnRefresh
            // 
            this.m_btnRefresh.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnRefresh.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnRefresh.Image = null;
            this.m_btnRefresh.LocalizationKey = "Logex.AddOn.InterfaceMonitorControl.BtnRefresh";
            this.m_btnRefresh.Location = new System.Drawing.Point(685, 4);
            this.m_btnRefresh.Margin = new System.Windows.Forms.Padding(10, 1, 1, 1);
            this.m_btnRefresh.Name = "m_btnRefresh";
            this.m_btnRefresh.Size = new System.Drawing.Size(119, 20);
            this.m_btnRefresh.TabIndex = 8;
            this.m_btnRefresh.Text = "_Refresh";
            this.m_btnRefresh.UseVisualStyleBackColor = true;
            this.m_btnRefresh.Click += new System.EventHandler(this.m_btnRefresh_Click);
            // 
            // m_btnClose
            // 
            this.m_btnClose.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnClose.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnClose.Image = null;
            this.m_btnClose.LocalizationKey = "Logex.AddOn.InterfaceMonitorControl.BtnClose";
            this.m_btnClose.Location = new System.Drawing.Point(685, 4);
            this.m_btnClose.Margin = new System.Windows.Forms.Padding(1);
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Size = new System.Drawing.Size(119, 20);
            this.m_btnClose.TabIndex = 8;
            this.m_btnClose.Text = "_Close";
            this.m_btnClose.UseVisualStyleBackColor = true;
            this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
            // 
            // m_lblFromDate
            // 
            this.m_lblFromDate.LocalizationKey = "Logex.AddOn.InterfaceMonitorControl.LblFromDate";
            this.m_lblFromDate.Location = new System.Drawing.Point(384, 4);
            this.m_lblFromDate.Margin = new System.Windows.Forms.Padding(10, 1, 0, 1);
            this.m_lblFromDate.Name = "m_lblFromDate";
            this.m_lblFromDate.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblFromDate.Size = new System.Drawing.Size(100, 20);
            this.m_lblFromDate.TabIndex = 4;
            this.m_lblFromDate.Text = "_FromDate";
            this.m_lblFromDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblToDate
            // 
            this.m_lblToDate.LocalizationKey = "Logex.AddOn.InterfaceMonitorControl.LblToDate";
            this.m_lblToDate.Location = new System.Drawing.Point(384, 27);
            this.m_lblToDate.Margin = new System.Windows.Forms.Padding(10, 1, 0, 1);
            this.m_lblToDate.Name = "m_lblToDate";
            this.m_lblToDate.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblToDate.Size = new System.Drawing.Size(100, 20);
            this.m_lblToDate.TabIndex = 4;
            this.m_lblToDate.Text = "_ToDate";
            this.m_lblToDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_dtpFrom
            // 
            this.m_dtpFrom.Location = new System.Drawing.Point(484, 4);
            this.m_dtpFrom.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.m_dtpFrom.Name = "m_dtpFrom";
            this.m_dtpFrom.Size = new System.Drawing.Size(190, 20);
            this.m_dtpFrom.TabIndex = 9;
            // 
            // m_dtpTo
            // 
            this.m_dtpTo.Location = new System.Drawing.Point(484, 27);
            this.m_dtpTo.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.m_dtpTo.Name = "m_dtpTo";
            this.m_dtpTo.Size = new System.Drawing.Size(190, 20);
            this.m_dtpTo.TabIndex = 9;
            // 
            // m_grdInterface
            // 
            this.m_grdInterface.AllowUserToAddRows = false;
            this.m_grdInterface.AllowUserToDeleteRows = false;
            this.m_grdInterface.AllowUserToOrderColumns = true;
            this.m_grdInterface.AllowUserToResizeRows = false;
            this.m_grdInterface.AutoGenerateColumns = false;
            this.m_grdInterface.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_grdInterface.BackgroundColor = System.Drawing.Color.White;
            this.m_grdInterface.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_grdInterface.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.m_grdInterface.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdInterface.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_grdInterface.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_grdInterface.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.createDateDataGridViewTextBoxColumn,
            this.createTimeDataGridViewTextBoxColumn,
            this.interfaceTypeCodeDataGridViewComboBoxColumn,
            this.m_grdInterface_FileName,
            this.interfaceStatusDataGridViewComboBoxColumn,
            this.directionDataGridViewComboBoxColumn,
            this.ColumnDocEntry,
            this.ColumnLinkedDocEntry,
            this.ColumnKey});
            this.m_grdInterface.DataSource = this.m_bsInterfaceMonitor;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(221)))), ((int)(((byte)(130)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_grdInterface.DefaultCellStyle = dataGridViewCellStyle2;
            this.m_grdInterface.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_grdInterface.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.m_grdInterface.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_grdInterface.LocalizationKey = "Logex.AddOn.InterfaceMonitorControl.Grid";
            this.m_grdInterface.Location = new System.Drawing.Point(0, 74);
            this.m_grdInterface.MultiSelect = false;
            this.m_grdInterface.Name = "m_grdInterface";
            this.m_grdInterface.ReadOnly = true;
            this.m_grdInterface.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(209)))), ((int)(((byte)(214)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdInterface.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.m_grdInterface.RowHeadersWidth = 20;
            this.m_grdInterface.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_grdInterface.Size = new System.Drawing.Size(808, 229);
            this.m_grdInterface.TabIndex = 10;
            this.m_grdInterface.UseBackColorOfColumn = false;
            this.m_grdInterface.SelectionChanged += new System.EventHandler(this.m_grdInterface_SelectionChanged);
            this.m_grdInterface.DoubleClick += new System.EventHandler(this.m_grdInterface_DoubleClick);
            // 
            // m_bsInterfaceMonitor
            // 
            this.m_bsInterfaceMonitor.DataSource = typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaInterfaceMonitor);
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.DataPropertyName = "Direction";
            this.dataGridViewComboBoxColumn1.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.dataGridViewComboBoxColumn1.HeaderText = "Direction";
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            this.dataGridViewComboBoxColumn1.ReadOnly = true;
            this.dataGridViewComboBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewComboBoxColumn1.Width = 269;
            // 
            // dataGridViewComboBoxColumn2
            // 
            this.dataGridViewComboBoxColumn2.DataPropertyName = "Direction";
            this.dataGridViewComboBoxColumn2.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.dataGridViewComboBoxColumn2.HeaderText = "Direction";
            this.dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
            this.dataGridViewComboBoxColumn2.ReadOnly = true;
            this.dataGridViewComboBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewComboBoxColumn2.Width = 269;
            // 
            // dataGridViewComboBoxColumn3
            // 
            this.dataGridViewComboBoxColumn3.DataPropertyName = "Direction";
            this.dataGridViewComboBoxColumn3.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.dataGridViewComboBoxColumn3.HeaderText = "Direction";
            this.dataGridViewComboBoxColumn3.Name = "dataGridViewComboBoxColumn3";
            this.dataGridViewComboBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewComboBoxColumn3.Width = 269;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.m_btnClose, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_btnLog, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_btnReprocess, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_btnShowFile, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 303);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(808, 28);
            this.tableLayoutPanel1.TabIndex = 11;
            // 
            // m_btnShowFile
            // 
            this.m_btnShowFile.Enabled = false;
            this.m_btnShowFile.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnShowFile.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnShowFile.Image = null;
            this.m_btnShowFile.LocalizationKey = "Logex.AddOn.InterfaceMonitorControl.BtnShowFile";
            this.m_btnShowFile.Location = new System.Drawing.Point(125, 4);
            this.m_btnShowFile.Margin = new System.Windows.Forms.Padding(1);
            this.m_btnShowFile.Name = "m_btnShowFile";
            this.m_btnShowFile.Size = new System.Drawing.Size(119, 20);
            this.m_btnShowFile.TabIndex = 8;
            this.m_btnShowFile.Text = "_Show file";
            this.m_btnShowFile.UseVisualStyleBackColor = true;
            this.m_btnShowFile.Click += new System.EventHandler(this.m_btnShowFile_Click);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 5;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.m_lblType, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.m_cmbType, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.m_btnRefresh, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.m_dtpFrom, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.m_dtpTo, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.m_lblStatus, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.m_cmbStatus, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.m_lblFromDate, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.m_lblToDate, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.m_lblTextFilter, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.m_txtTextFilter, 1, 2);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(3);
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(808, 74);
            this.tableLayoutPanel2.TabIndex = 12;
            // 
            // m_lblTextFilter
            // 
            this.m_lblTextFilter.LocalizationKey = "Logex.AddOn.InterfaceMonitorControl.LblTextFilter";
            this.m_lblTextFilter.Location = new System.Drawing.Point(4, 50);
            this.m_lblTextFilter.Margin = new System.Windows.Forms.Padding(1, 1, 0, 1);
            this.m_lblTextFilter.Name = "m_lblTextFilter";
            this.m_lblTextFilter.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblTextFilter.Size = new System.Drawing.Size(100, 20);
            this.m_lblTextFilter.TabIndex = 6;
            this.m_lblTextFilter.Text = "_TextFilter";
            this.m_lblTextFilter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtTextFilter
            // 
            this.m_txtTextFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtTextFilter.BackColor = System.Drawing.Color.White;
            this.m_txtTextFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtTextFilter.Location = new System.Drawing.Point(104, 50);
            this.m_txtTextFilter.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.m_txtTextFilter.Multiline = true;
            this.m_txtTextFilter.Name = "m_txtTextFilter";
            this.m_txtTextFilter.Size = new System.Drawing.Size(269, 20);
            this.m_txtTextFilter.TabIndex = 10;
            // 
            // createDateDataGridViewTextBoxColumn
            // 
            this.createDateDataGridViewTextBoxColumn.HeaderText = "CreateDate";
            this.createDateDataGridViewTextBoxColumn.Name = "createDateDataGridViewTextBoxColumn";
            this.createDateDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // createTimeDataGridViewTextBoxColumn
            // 
            this.createTimeDataGridViewTextBoxColumn.HeaderText = "CreateTime";
            this.createTimeDataGridViewTextBoxColumn.Name = "createTimeDataGridViewTextBoxColumn";
            this.createTimeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // interfaceTypeCodeDataGridViewComboBoxColumn
            // 
            this.interfaceTypeCodeDataGridViewComboBoxColumn.DataPropertyName = "InterfaceTypeCode";
            this.interfaceTypeCodeDataGridViewComboBoxColumn.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.interfaceTypeCodeDataGridViewComboBoxColumn.HeaderText = "InterfaceTypeCode";
            this.interfaceTypeCodeDataGridViewComboBoxColumn.Name = "interfaceTypeCodeDataGridViewComboBoxColumn";
            this.interfaceTypeCodeDataGridViewComboBoxColumn.ReadOnly = true;
            this.interfaceTypeCodeDataGridViewComboBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.interfaceTypeCodeDataGridViewComboBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // m_grdInterface_FileName
            // 
            this.m_grdInterface_FileName.DataPropertyName = "FileName";
            this.m_grdInterface_FileName.HeaderText = "FileName";
            this.m_grdInterface_FileName.Name = "m_grdInterface_FileName";
            this.m_grdInterface_FileName.ReadOnly = true;
            // 
            // interfaceStatusDataGridViewComboBoxColumn
            // 
            this.interfaceStatusDataGridViewComboBoxColumn.DataPropertyName = "InterfaceStatus";
            this.interfaceStatusDataGridViewComboBoxColumn.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.interfaceStatusDataGridViewComboBoxColumn.HeaderText = "InterfaceStatus";
            this.interfaceStatusDataGridViewComboBoxColumn.Name = "interfaceStatusDataGridViewComboBoxColumn";
            this.interfaceStatusDataGridViewComboBoxColumn.ReadOnly = true;
            this.interfaceStatusDataGridViewComboBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.interfaceStatusDataGridViewComboBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // directionDataGridViewComboBoxColumn
            // 
            this.directionDataGridViewComboBoxColumn.DataPropertyName = "Direction";
            this.directionDataGridViewComboBoxColumn.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.directionDataGridViewComboBoxColumn.HeaderText = "Direction";
            this.directionDataGridViewComboBoxColumn.Name = "directionDataGridViewComboBoxColumn";
            this.directionDataGridViewComboBoxColumn.ReadOnly = true;
            this.directionDataGridViewComboBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.directionDataGridViewComboBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ColumnDocEntry
            // 
            this.ColumnDocEntry.DataPropertyName = "DocEntry";
            this.ColumnDocEntry.HeaderText = "DocEntry";
            this.ColumnDocEntry.Name = "ColumnDocEntry";
            this.ColumnDocEntry.ReadOnly = true;
            this.ColumnDocEntry.Visible = false;
            // 
            // ColumnLinkedDocEntry
            // 
            this.ColumnLinkedDocEntry.DataPropertyName = "LinkedDocEntry";
            this.ColumnLinkedDocEntry.HeaderText = "LinkedDocEntry";
            this.ColumnLinkedDocEntry.Name = "ColumnLinkedDocEntry";
            this.ColumnLinkedDocEntry.ReadOnly = true;
            // 
            // ColumnKey
            // 
            this.ColumnKey.DataPropertyName = "Key";
            this.ColumnKey.HeaderText = "Key";
            this.ColumnKey.Name = "ColumnKey";
            this.ColumnKey.ReadOnly = true;
            // 
            // InterfaceMonitorControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_grdInterface);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "InterfaceMonitorControl";
            this.Size = new System.Drawing.Size(808, 331);
            ((System.ComponentModel.ISupportInitialize)(this.m_grdInterface)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bsInterfaceMonitor)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbType;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblType;
        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbStatus;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblStatus;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnReprocess;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnLog;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnRefresh;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnClose;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblFromDate;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblToDate;
        private System.Windows.Forms.DateTimePicker m_dtpFrom;
        private System.Windows.Forms.DateTimePicker m_dtpTo;
        private Fensanix.Foundation.WinGui.Sbo.DataGridView m_grdInterface;
        private System.Windows.Forms.BindingSource m_bsInterfaceMonitor;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnShowFile;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblTextFilter;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtTextFilter;
        private System.Windows.Forms.DataGridViewTextBoxColumn createDateDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn createTimeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn interfaceTypeCodeDataGridViewComboBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdInterface_FileName;
        private System.Windows.Forms.DataGridViewComboBoxColumn interfaceStatusDataGridViewComboBoxColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn directionDataGridViewComboBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDocEntry;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLinkedDocEntry;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnKey;
    }
}
