namespace Fensanix.Sbo.Logex.Gui.Controls
{
    partial class InterfaceMonitorLineControl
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
            this.components = new System.ComponentModel.Container();
            this.m_btnClose = new Foundation.WinGui.Sbo.Button();
            this.m_grdInterface = new Foundation.WinGui.Sbo.DataGridView();
            this.createDateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.createTimeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.processTypeDataGridViewComboBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.messageDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Filler = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_bsInterfaceMonitorLine = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_grdInterface)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bsInterfaceMonitorLine)).BeginInit();
            this.SuspendLayout();
            // 
            // m_btnClose
            // 
            this.m_btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnClose.Image = null;
            this.m_btnClose.LocalizationKey = "Logex.AddOn.InterfaceMonitorLineControl.BtnClose";
            this.m_btnClose.Location = new System.Drawing.Point(709, 329);
            this.m_btnClose.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Size = new System.Drawing.Size(119, 20);
            this.m_btnClose.TabIndex = 8;
            this.m_btnClose.Text = "_Close";
            this.m_btnClose.UseVisualStyleBackColor = true;
            this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
            // 
            // m_grdInterface
            // 
            this.m_grdInterface.AllowUserToAddRows = false;
            this.m_grdInterface.AllowUserToDeleteRows = false;
            this.m_grdInterface.AllowUserToOrderColumns = true;
            this.m_grdInterface.AllowUserToResizeColumns = false;
            this.m_grdInterface.AllowUserToResizeRows = false;
            this.m_grdInterface.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grdInterface.AutoGenerateColumns = false;
            this.m_grdInterface.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_grdInterface.BackgroundColor = System.Drawing.Color.White;
            this.m_grdInterface.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_grdInterface.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.m_grdInterface.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_grdInterface.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.createDateDataGridViewTextBoxColumn,
            this.createTimeDataGridViewTextBoxColumn,
            this.processTypeDataGridViewComboBoxColumn,
            this.messageDataGridViewTextBoxColumn,
            this.Filler});
            this.m_grdInterface.DataSource = this.m_bsInterfaceMonitorLine;
            this.m_grdInterface.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.m_grdInterface.LocalizationKey = "Logex.AddOn.InterfaceMonitorLineControl.Grid";
            this.m_grdInterface.Location = new System.Drawing.Point(3, 3);
            this.m_grdInterface.MultiSelect = false;
            this.m_grdInterface.Name = "m_grdInterface";
            this.m_grdInterface.ReadOnly = true;
            this.m_grdInterface.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_grdInterface.Size = new System.Drawing.Size(829, 320);
            this.m_grdInterface.TabIndex = 10;
            // 
            // createDateDataGridViewTextBoxColumn
            // 
            this.createDateDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.createDateDataGridViewTextBoxColumn.Frozen = true;
            this.createDateDataGridViewTextBoxColumn.HeaderText = "CreateDate";
            this.createDateDataGridViewTextBoxColumn.MinimumWidth = 100;
            this.createDateDataGridViewTextBoxColumn.Name = "createDateDataGridViewTextBoxColumn";
            this.createDateDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // createTimeDataGridViewTextBoxColumn
            // 
            this.createTimeDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.createTimeDataGridViewTextBoxColumn.Frozen = true;
            this.createTimeDataGridViewTextBoxColumn.HeaderText = "CreateTime";
            this.createTimeDataGridViewTextBoxColumn.MinimumWidth = 100;
            this.createTimeDataGridViewTextBoxColumn.Name = "createTimeDataGridViewTextBoxColumn";
            this.createTimeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // processTypeDataGridViewComboBoxColumn
            // 
            this.processTypeDataGridViewComboBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.processTypeDataGridViewComboBoxColumn.DataPropertyName = "ProcessType";
            this.processTypeDataGridViewComboBoxColumn.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.processTypeDataGridViewComboBoxColumn.Frozen = true;
            this.processTypeDataGridViewComboBoxColumn.HeaderText = "ProcessType";
            this.processTypeDataGridViewComboBoxColumn.MinimumWidth = 100;
            this.processTypeDataGridViewComboBoxColumn.Name = "processTypeDataGridViewComboBoxColumn";
            this.processTypeDataGridViewComboBoxColumn.ReadOnly = true;
            this.processTypeDataGridViewComboBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.processTypeDataGridViewComboBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // messageDataGridViewTextBoxColumn
            // 
            this.messageDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.messageDataGridViewTextBoxColumn.DataPropertyName = "Message";
            this.messageDataGridViewTextBoxColumn.HeaderText = "Message";
            this.messageDataGridViewTextBoxColumn.MinimumWidth = 300;
            this.messageDataGridViewTextBoxColumn.Name = "messageDataGridViewTextBoxColumn";
            this.messageDataGridViewTextBoxColumn.ReadOnly = true;
            this.messageDataGridViewTextBoxColumn.Width = 300;
            // 
            // Filler
            // 
            this.Filler.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Filler.HeaderText = "";
            this.Filler.Name = "Filler";
            this.Filler.ReadOnly = true;
            // 
            // m_bsInterfaceMonitorLine
            // 
            this.m_bsInterfaceMonitorLine.DataSource = typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaInterfaceMonitorLine);
            // 
            // InterfaceMonitorLineControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_grdInterface);
            this.Controls.Add(this.m_btnClose);
            this.Name = "InterfaceMonitorLineControl";
            this.Size = new System.Drawing.Size(835, 356);
            ((System.ComponentModel.ISupportInitialize)(this.m_grdInterface)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bsInterfaceMonitorLine)).EndInit();
            this.ResumeLayout(false);

        }        
        
        #endregion

        private Foundation.WinGui.Sbo.Button m_btnClose;
        private Foundation.WinGui.Sbo.DataGridView m_grdInterface;
        private System.Windows.Forms.BindingSource m_bsInterfaceMonitorLine;
        private System.Windows.Forms.DataGridViewTextBoxColumn createDateDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn createTimeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn processTypeDataGridViewComboBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn messageDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn Filler;
    }
}
