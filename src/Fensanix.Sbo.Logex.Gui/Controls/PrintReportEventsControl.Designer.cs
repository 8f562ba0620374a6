namespace Fensanix.Sbo.Logex.Gui.Controls
{
    partial class PrintReportEventsControl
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
            this.m_cmbFilter = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblEvent = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbEvent = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblReport = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblNumberOfCopies = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblFilter = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbReport = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_txtNumberOfCopies = new Fensanix.Foundation.WinGui.Sbo.NumericEdit();
            this.m_grdBOs = new Fensanix.Foundation.WinGui.Sbo.DataGridView();
            this.printReportEventTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.reportKeyDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.numberOfCopiesDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.printReportFilterCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AskReprint = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.AskChoosePrinter = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.m_btnEditFilterScript = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_txtFilterScript = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblFilterScript = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cbAskReprint = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_cbAskChoosePrinter = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceBO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdBOs)).BeginInit();
            this.SuspendLayout();
            // 
            // m_bindingSourceBO
            // 
            this.m_bindingSourceBO.DataSource = typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaPrintReportEvent);
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.Location = new System.Drawing.Point(408, 176);
            this.m_btnAdd.TabIndex = 12;
            // 
            // m_btnUpdate
            // 
            this.m_btnUpdate.Location = new System.Drawing.Point(408, 197);
            this.m_btnUpdate.TabIndex = 13;
            // 
            // m_btnDelete
            // 
            this.m_btnDelete.Location = new System.Drawing.Point(408, 218);
            this.m_btnDelete.TabIndex = 14;
            // 
            // m_cmbFilter
            // 
            this.m_cmbFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbFilter.BackColor = System.Drawing.Color.White;
            this.m_cmbFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbFilter.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbFilter.FormattingEnabled = true;
            this.m_cmbFilter.LinkedLabelID = null;
            this.m_cmbFilter.Location = new System.Drawing.Point(100, 193);
            this.m_cmbFilter.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbFilter.Name = "m_cmbFilter";
            this.m_cmbFilter.Size = new System.Drawing.Size(251, 21);
            this.m_cmbFilter.TabIndex = 8;
            this.m_cmbFilter.SelectedValueChanged += new System.EventHandler(this.m_cmbFilter_SelectedValueChanged);
            // 
            // m_lblEvent
            // 
            this.m_lblEvent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblEvent.LocalizationKey = "Logex.AddOn.PrintReportEventsControl.LblEvent";
            this.m_lblEvent.Location = new System.Drawing.Point(0, 88);
            this.m_lblEvent.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblEvent.Name = "m_lblEvent";
            this.m_lblEvent.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblEvent.Size = new System.Drawing.Size(100, 20);
            this.m_lblEvent.TabIndex = 1;
            this.m_lblEvent.Text = "Event";
            this.m_lblEvent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbEvent
            // 
            this.m_cmbEvent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbEvent.BackColor = System.Drawing.Color.White;
            this.m_cmbEvent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbEvent.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbEvent.FormattingEnabled = true;
            this.m_cmbEvent.LinkedLabelID = null;
            this.m_cmbEvent.Location = new System.Drawing.Point(100, 87);
            this.m_cmbEvent.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbEvent.Name = "m_cmbEvent";
            this.m_cmbEvent.Size = new System.Drawing.Size(251, 21);
            this.m_cmbEvent.TabIndex = 2;
            // 
            // m_lblReport
            // 
            this.m_lblReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblReport.LocalizationKey = "Logex.AddOn.PrintReportEventsControl.LblReport";
            this.m_lblReport.Location = new System.Drawing.Point(0, 110);
            this.m_lblReport.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblReport.Name = "m_lblReport";
            this.m_lblReport.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblReport.Size = new System.Drawing.Size(100, 20);
            this.m_lblReport.TabIndex = 3;
            this.m_lblReport.Text = "Report";
            this.m_lblReport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblNumberOfCopies
            // 
            this.m_lblNumberOfCopies.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblNumberOfCopies.LocalizationKey = "Logex.AddOn.PrintReportEventsControl.LblNumberOfCopies";
            this.m_lblNumberOfCopies.Location = new System.Drawing.Point(0, 131);
            this.m_lblNumberOfCopies.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblNumberOfCopies.Name = "m_lblNumberOfCopies";
            this.m_lblNumberOfCopies.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblNumberOfCopies.Size = new System.Drawing.Size(100, 20);
            this.m_lblNumberOfCopies.TabIndex = 5;
            this.m_lblNumberOfCopies.Text = "Number of copies";
            this.m_lblNumberOfCopies.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblFilter
            // 
            this.m_lblFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblFilter.LocalizationKey = "Logex.AddOn.PrintReportEventsControl.LblFilter";
            this.m_lblFilter.Location = new System.Drawing.Point(0, 195);
            this.m_lblFilter.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblFilter.Name = "m_lblFilter";
            this.m_lblFilter.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblFilter.Size = new System.Drawing.Size(100, 20);
            this.m_lblFilter.TabIndex = 7;
            this.m_lblFilter.Text = "Filter";
            this.m_lblFilter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbReport
            // 
            this.m_cmbReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbReport.BackColor = System.Drawing.Color.White;
            this.m_cmbReport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbReport.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbReport.FormattingEnabled = true;
            this.m_cmbReport.LinkedLabelID = null;
            this.m_cmbReport.Location = new System.Drawing.Point(100, 109);
            this.m_cmbReport.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbReport.Name = "m_cmbReport";
            this.m_cmbReport.Size = new System.Drawing.Size(251, 21);
            this.m_cmbReport.TabIndex = 4;
            // 
            // m_txtNumberOfCopies
            // 
            this.m_txtNumberOfCopies.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtNumberOfCopies.BackColor = System.Drawing.Color.White;
            this.m_txtNumberOfCopies.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtNumberOfCopies.InputType = Fensanix.Foundation.WinGui.Sbo.NumEditType.NumbersOnlyInt;
            this.m_txtNumberOfCopies.Location = new System.Drawing.Point(100, 131);
            this.m_txtNumberOfCopies.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtNumberOfCopies.Multiline = true;
            this.m_txtNumberOfCopies.Name = "m_txtNumberOfCopies";
            this.m_txtNumberOfCopies.Size = new System.Drawing.Size(10, 20);
            this.m_txtNumberOfCopies.TabIndex = 6;
            this.m_txtNumberOfCopies.Text = "0";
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
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdBOs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_grdBOs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_grdBOs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.printReportEventTypeDataGridViewTextBoxColumn,
            this.reportKeyDataGridViewTextBoxColumn,
            this.numberOfCopiesDataGridViewTextBoxColumn,
            this.printReportFilterCodeDataGridViewTextBoxColumn,
            this.AskReprint,
            this.AskChoosePrinter});
            this.m_grdBOs.DataSource = this.m_bindingSourceBO;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(221)))), ((int)(((byte)(130)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_grdBOs.DefaultCellStyle = dataGridViewCellStyle2;
            this.m_grdBOs.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.m_grdBOs.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_grdBOs.LocalizationKey = "Logex.AddOn.PrintReportEventsControl.GridBOs";
            this.m_grdBOs.Location = new System.Drawing.Point(0, 0);
            this.m_grdBOs.MultiSelect = false;
            this.m_grdBOs.Name = "m_grdBOs";
            this.m_grdBOs.ReadOnly = true;
            this.m_grdBOs.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(209)))), ((int)(((byte)(214)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdBOs.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.m_grdBOs.RowHeadersWidth = 20;
            this.m_grdBOs.RowTemplate.Height = 20;
            this.m_grdBOs.RowTemplate.ReadOnly = true;
            this.m_grdBOs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_grdBOs.Size = new System.Drawing.Size(483, 84);
            this.m_grdBOs.TabIndex = 0;
            this.m_grdBOs.UseBackColorOfColumn = false;
            this.m_grdBOs.SelectionChanged += new System.EventHandler(this.m_grdBOs_SelectionChanged_1);
            // 
            // printReportEventTypeDataGridViewTextBoxColumn
            // 
            this.printReportEventTypeDataGridViewTextBoxColumn.DataPropertyName = "PrintReportEventType";
            this.printReportEventTypeDataGridViewTextBoxColumn.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.printReportEventTypeDataGridViewTextBoxColumn.FillWeight = 105.9645F;
            this.printReportEventTypeDataGridViewTextBoxColumn.HeaderText = "Event";
            this.printReportEventTypeDataGridViewTextBoxColumn.Name = "printReportEventTypeDataGridViewTextBoxColumn";
            this.printReportEventTypeDataGridViewTextBoxColumn.ReadOnly = true;
            this.printReportEventTypeDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.printReportEventTypeDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // reportKeyDataGridViewTextBoxColumn
            // 
            this.reportKeyDataGridViewTextBoxColumn.DataPropertyName = "ReportKey";
            this.reportKeyDataGridViewTextBoxColumn.FillWeight = 105.9645F;
            this.reportKeyDataGridViewTextBoxColumn.HeaderText = "Report";
            this.reportKeyDataGridViewTextBoxColumn.Name = "reportKeyDataGridViewTextBoxColumn";
            this.reportKeyDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // numberOfCopiesDataGridViewTextBoxColumn
            // 
            this.numberOfCopiesDataGridViewTextBoxColumn.DataPropertyName = "NumberOfCopies";
            this.numberOfCopiesDataGridViewTextBoxColumn.FillWeight = 105.9645F;
            this.numberOfCopiesDataGridViewTextBoxColumn.HeaderText = "# of copies";
            this.numberOfCopiesDataGridViewTextBoxColumn.Name = "numberOfCopiesDataGridViewTextBoxColumn";
            this.numberOfCopiesDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // printReportFilterCodeDataGridViewTextBoxColumn
            // 
            this.printReportFilterCodeDataGridViewTextBoxColumn.DataPropertyName = "PrintReportFilterCode";
            this.printReportFilterCodeDataGridViewTextBoxColumn.FillWeight = 105.9645F;
            this.printReportFilterCodeDataGridViewTextBoxColumn.HeaderText = "Filter";
            this.printReportFilterCodeDataGridViewTextBoxColumn.Name = "printReportFilterCodeDataGridViewTextBoxColumn";
            this.printReportFilterCodeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // AskReprint
            // 
            this.AskReprint.DataPropertyName = "AskReprint";
            this.AskReprint.FillWeight = 76.14214F;
            this.AskReprint.HeaderText = "Ask Reprint";
            this.AskReprint.Name = "AskReprint";
            this.AskReprint.ReadOnly = true;
            // 
            // AskChoosePrinter
            // 
            this.AskChoosePrinter.DataPropertyName = "AskChoosePrinter";
            this.AskChoosePrinter.FillWeight = 76.14214F;
            this.AskChoosePrinter.HeaderText = "Ask operator choose printer";
            this.AskChoosePrinter.Name = "AskChoosePrinter";
            this.AskChoosePrinter.ReadOnly = true;
            // 
            // m_btnEditFilterScript
            // 
            this.m_btnEditFilterScript.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnEditFilterScript.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnEditFilterScript.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnEditFilterScript.Image = null;
            this.m_btnEditFilterScript.LocalizationKey = "Logex.AddOn.PrintReportEventsControl.btnEditScript";
            this.m_btnEditFilterScript.Location = new System.Drawing.Point(331, 214);
            this.m_btnEditFilterScript.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnEditFilterScript.Name = "m_btnEditFilterScript";
            this.m_btnEditFilterScript.Size = new System.Drawing.Size(20, 20);
            this.m_btnEditFilterScript.TabIndex = 11;
            this.m_btnEditFilterScript.Text = "...";
            this.m_btnEditFilterScript.UseVisualStyleBackColor = true;
            this.m_btnEditFilterScript.Visible = false;
            this.m_btnEditFilterScript.Click += new System.EventHandler(this.m_btnEditFilterScript_Click);
            // 
            // m_txtFilterScript
            // 
            this.m_txtFilterScript.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtFilterScript.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.m_txtFilterScript.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtFilterScript.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.m_txtFilterScript.Location = new System.Drawing.Point(100, 215);
            this.m_txtFilterScript.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtFilterScript.Multiline = true;
            this.m_txtFilterScript.Name = "m_txtFilterScript";
            this.m_txtFilterScript.ReadOnly = true;
            this.m_txtFilterScript.Size = new System.Drawing.Size(231, 20);
            this.m_txtFilterScript.TabIndex = 10;
            this.m_txtFilterScript.Visible = false;
            // 
            // m_lblFilterScript
            // 
            this.m_lblFilterScript.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblFilterScript.LocalizationKey = "Logex.AddOn.PrintReportEventsControl.LblFilterScript";
            this.m_lblFilterScript.Location = new System.Drawing.Point(0, 214);
            this.m_lblFilterScript.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblFilterScript.Name = "m_lblFilterScript";
            this.m_lblFilterScript.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblFilterScript.Size = new System.Drawing.Size(100, 20);
            this.m_lblFilterScript.TabIndex = 9;
            this.m_lblFilterScript.Text = "_Filter script";
            this.m_lblFilterScript.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblFilterScript.Visible = false;
            // 
            // m_cbAskReprint
            // 
            this.m_cbAskReprint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_cbAskReprint.AutoSize = true;
            this.m_cbAskReprint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_cbAskReprint.LocalizationKey = "Logex.AddOn.PrintReportEventsControl.CbAskReprint";
            this.m_cbAskReprint.Location = new System.Drawing.Point(0, 153);
            this.m_cbAskReprint.Name = "m_cbAskReprint";
            this.m_cbAskReprint.Size = new System.Drawing.Size(226, 17);
            this.m_cbAskReprint.TabIndex = 16;
            this.m_cbAskReprint.Text = "Ask operator for reprint in the mobile client?";
            this.m_cbAskReprint.UseVisualStyleBackColor = true;
            // 
            // m_cbAskChoosePrinter
            // 
            this.m_cbAskChoosePrinter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_cbAskChoosePrinter.AutoSize = true;
            this.m_cbAskChoosePrinter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_cbAskChoosePrinter.LocalizationKey = "Logex.AddOn.PrintReportEventsControl.CbAskChoosePrinter";
            this.m_cbAskChoosePrinter.Location = new System.Drawing.Point(0, 175);
            this.m_cbAskChoosePrinter.Name = "m_cbAskChoosePrinter";
            this.m_cbAskChoosePrinter.Size = new System.Drawing.Size(261, 17);
            this.m_cbAskChoosePrinter.TabIndex = 15;
            this.m_cbAskChoosePrinter.Text = "Ask operator to choose printer in the mobile client?";
            this.m_cbAskChoosePrinter.UseVisualStyleBackColor = true;
            // 
            // PrintReportEventsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_cbAskChoosePrinter);
            this.Controls.Add(this.m_cbAskReprint);
            this.Controls.Add(this.m_lblFilterScript);
            this.Controls.Add(this.m_txtFilterScript);
            this.Controls.Add(this.m_btnEditFilterScript);
            this.Controls.Add(this.m_grdBOs);
            this.Controls.Add(this.m_lblEvent);
            this.Controls.Add(this.m_txtNumberOfCopies);
            this.Controls.Add(this.m_cmbEvent);
            this.Controls.Add(this.m_cmbFilter);
            this.Controls.Add(this.m_lblReport);
            this.Controls.Add(this.m_lblFilter);
            this.Controls.Add(this.m_lblNumberOfCopies);
            this.Controls.Add(this.m_cmbReport);
            this.Name = "PrintReportEventsControl";
            this.Size = new System.Drawing.Size(503, 239);
            this.Controls.SetChildIndex(this.m_btnDelete, 0);
            this.Controls.SetChildIndex(this.m_btnUpdate, 0);
            this.Controls.SetChildIndex(this.m_btnAdd, 0);
            this.Controls.SetChildIndex(this.m_cmbReport, 0);
            this.Controls.SetChildIndex(this.m_lblNumberOfCopies, 0);
            this.Controls.SetChildIndex(this.m_lblFilter, 0);
            this.Controls.SetChildIndex(this.m_lblReport, 0);
            this.Controls.SetChildIndex(this.m_cmbFilter, 0);
            this.Controls.SetChildIndex(this.m_cmbEvent, 0);
            this.Controls.SetChildIndex(this.m_txtNumberOfCopies, 0);
            this.Controls.SetChildIndex(this.m_lblEvent, 0);
            this.Controls.SetChildIndex(this.m_grdBOs, 0);
            this.Controls.SetChildIndex(this.m_btnEditFilterScript, 0);
            this.Controls.SetChildIndex(this.m_txtFilterScript, 0);
            this.Controls.SetChildIndex(this.m_lblFilterScript, 0);
            this.Controls.SetChildIndex(this.m_cbAskReprint, 0);
            this.Controls.SetChildIndex(this.m_cbAskChoosePrinter, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceBO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdBOs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbFilter;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblEvent;
        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbEvent;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblReport;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblNumberOfCopies;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblFilter;
        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbReport;
        private Fensanix.Foundation.WinGui.Sbo.NumericEdit m_txtNumberOfCopies;
        private Fensanix.Foundation.WinGui.Sbo.DataGridView m_grdBOs;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnEditFilterScript;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtFilterScript;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblFilterScript;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_cbAskReprint;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_cbAskChoosePrinter;
        private System.Windows.Forms.DataGridViewComboBoxColumn printReportEventTypeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn reportKeyDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn numberOfCopiesDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn printReportFilterCodeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn AskReprint;
        private System.Windows.Forms.DataGridViewCheckBoxColumn AskChoosePrinter;


    }
}
