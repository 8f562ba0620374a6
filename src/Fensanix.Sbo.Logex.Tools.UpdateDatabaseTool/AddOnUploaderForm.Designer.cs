namespace Fensanix.Sbo.Logex.Tools.UpdateDatabaseTool
{
    partial class AddOnUploaderForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.DataGridView grdAddOnSources;
        private System.Data.DataSet dsAddOnSources;
        private System.Data.DataTable tblAddOnSources;
        private System.Data.DataColumn tblAddOnSources_Version;
        private System.Data.DataColumn tblAddOnSources_Directory;
        private System.Windows.Forms.Timer timWork;
        private System.Windows.Forms.Label m_lblStatus;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label m_lblAddOnVersionInDb;
        private System.Windows.Forms.Label m_lblDatabase;
        private System.Windows.Forms.Button m_btnUpload;
        private System.Windows.Forms.Button m_btnStopScan;
        private System.Windows.Forms.Button m_btnBrowse;
        private System.Data.DataColumn tblAddOnSources_Upload;
        private System.Data.DataColumn tblAddOnSources_FileName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn grdAddOnSources_Upload;
        private System.Windows.Forms.DataGridViewTextBoxColumn grdAddOnSources_Version;
        private System.Windows.Forms.DataGridViewTextBoxColumn grdAddOnSources_Directory;
        private System.Windows.Forms.DataGridViewTextBoxColumn grdAddOnSources_FileName;
        private System.Windows.Forms.Button m_btnSelectAll;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_btnStopScan = new System.Windows.Forms.Button();
            this.m_btnUpload = new System.Windows.Forms.Button();
            this.m_lblStatus = new System.Windows.Forms.Label();
            this.grdAddOnSources = new System.Windows.Forms.DataGridView();
            this.grdAddOnSources_Upload = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.grdAddOnSources_Version = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grdAddOnSources_Directory = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grdAddOnSources_FileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dsAddOnSources = new System.Data.DataSet();
            this.tblAddOnSources = new System.Data.DataTable();
            this.tblAddOnSources_Upload = new System.Data.DataColumn();
            this.tblAddOnSources_Version = new System.Data.DataColumn();
            this.tblAddOnSources_Directory = new System.Data.DataColumn();
            this.tblAddOnSources_FileName = new System.Data.DataColumn();
            this.timWork = new System.Windows.Forms.Timer(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_btnBrowse = new System.Windows.Forms.Button();
            this.m_lblAddOnVersionInDb = new System.Windows.Forms.Label();
            this.m_lblDatabase = new System.Windows.Forms.Label();
            this.m_btnSelectAll = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdAddOnSources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsAddOnSources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblAddOnSources)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_btnStopScan
            // 
            this.m_btnStopScan.Location = new System.Drawing.Point(9, 28);
            this.m_btnStopScan.Name = "m_btnStopScan";
            this.m_btnStopScan.Size = new System.Drawing.Size(80, 30);
            this.m_btnStopScan.TabIndex = 2;
            this.m_btnStopScan.Text = "Stop scan";
            this.m_btnStopScan.UseVisualStyleBackColor = true;
            this.m_btnStopScan.Click += new System.EventHandler(this.m_btnStopScan_Click);
            // 
            // m_btnUpload
            // 
            this.m_btnUpload.Enabled = false;
            this.m_btnUpload.Location = new System.Drawing.Point(181, 28);
            this.m_btnUpload.Name = "m_btnUpload";
            this.m_btnUpload.Size = new System.Drawing.Size(80, 30);
            this.m_btnUpload.TabIndex = 1;
            this.m_btnUpload.Text = "Upload !";
            this.m_btnUpload.UseVisualStyleBackColor = true;
            this.m_btnUpload.Click += new System.EventHandler(this.m_btnUpload_Click);
            // 
            // m_lblStatus
            // 
            this.m_lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblStatus.Location = new System.Drawing.Point(6, 67);
            this.m_lblStatus.Margin = new System.Windows.Forms.Padding(6);
            this.m_lblStatus.Name = "m_lblStatus";
            this.m_lblStatus.Size = new System.Drawing.Size(741, 13);
            this.m_lblStatus.TabIndex = 0;
            this.m_lblStatus.Text = "m_lblStatus";
            // 
            // grdAddOnSources
            // 
            this.grdAddOnSources.AllowUserToAddRows = false;
            this.grdAddOnSources.AllowUserToDeleteRows = false;
            this.grdAddOnSources.AllowUserToResizeRows = false;
            this.grdAddOnSources.AutoGenerateColumns = false;
            this.grdAddOnSources.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdAddOnSources.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.grdAddOnSources_Upload,
            this.grdAddOnSources_Version,
            this.grdAddOnSources_Directory,
            this.grdAddOnSources_FileName});
            this.grdAddOnSources.DataMember = "AddOnSourcesTable";
            this.grdAddOnSources.DataSource = this.dsAddOnSources;
            this.grdAddOnSources.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdAddOnSources.Location = new System.Drawing.Point(4, 122);
            this.grdAddOnSources.Name = "grdAddOnSources";
            this.grdAddOnSources.RowHeadersVisible = false;
            this.grdAddOnSources.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdAddOnSources.Size = new System.Drawing.Size(753, 207);
            this.grdAddOnSources.TabIndex = 0;
            // 
            // grdAddOnSources_Upload
            // 
            this.grdAddOnSources_Upload.DataPropertyName = "Upload";
            this.grdAddOnSources_Upload.HeaderText = "Upload";
            this.grdAddOnSources_Upload.Name = "grdAddOnSources_Upload";
            this.grdAddOnSources_Upload.Width = 50;
            // 
            // grdAddOnSources_Version
            // 
            this.grdAddOnSources_Version.DataPropertyName = "Version";
            this.grdAddOnSources_Version.HeaderText = "Version";
            this.grdAddOnSources_Version.Name = "grdAddOnSources_Version";
            this.grdAddOnSources_Version.ReadOnly = true;
            this.grdAddOnSources_Version.Width = 80;
            // 
            // grdAddOnSources_Directory
            // 
            this.grdAddOnSources_Directory.DataPropertyName = "Directory";
            this.grdAddOnSources_Directory.HeaderText = "Directory";
            this.grdAddOnSources_Directory.Name = "grdAddOnSources_Directory";
            this.grdAddOnSources_Directory.ReadOnly = true;
            this.grdAddOnSources_Directory.Width = 500;
            // 
            // grdAddOnSources_FileName
            // 
            this.grdAddOnSources_FileName.DataPropertyName = "FileName";
            this.grdAddOnSources_FileName.HeaderText = "FileName";
            this.grdAddOnSources_FileName.Name = "grdAddOnSources_FileName";
            this.grdAddOnSources_FileName.ReadOnly = true;
            this.grdAddOnSources_FileName.Width = 200;
            // 
            // dsAddOnSources
            // 
            this.dsAddOnSources.DataSetName = "NewDataSet";
            this.dsAddOnSources.Tables.AddRange(new System.Data.DataTable[] {
            this.tblAddOnSources});
            // 
            // tblAddOnSources
            // 
            this.tblAddOnSources.Columns.AddRange(new System.Data.DataColumn[] {
            this.tblAddOnSources_Upload,
            this.tblAddOnSources_Version,
            this.tblAddOnSources_Directory,
            this.tblAddOnSources_FileName});
            this.tblAddOnSources.TableName = "AddOnSourcesTable";
            // 
            // tblAddOnSources_Upload
            // 
            this.tblAddOnSources_Upload.ColumnName = "Upload";
            this.tblAddOnSources_Upload.DataType = typeof(bool);
            // 
            // tblAddOnSources_Version
            // 
            this.tblAddOnSources_Version.ColumnName = "Version";
            // 
            // tblAddOnSources_Directory
            // 
            this.tblAddOnSources_Directory.ColumnName = "Directory";
            // 
            // tblAddOnSources_FileName
            // 
            this.tblAddOnSources_FileName.ColumnName = "FileName";
            // 
            // timWork
            // 
            this.timWork.Interval = 10;
            this.timWork.Tick += new System.EventHandler(this.timWork_Tick);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_btnSelectAll);
            this.panel2.Controls.Add(this.m_lblStatus);
            this.panel2.Controls.Add(this.m_btnUpload);
            this.panel2.Controls.Add(this.m_btnBrowse);
            this.panel2.Controls.Add(this.m_btnStopScan);
            this.panel2.Controls.Add(this.m_lblAddOnVersionInDb);
            this.panel2.Controls.Add(this.m_lblDatabase);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(4, 24);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(753, 98);
            this.panel2.TabIndex = 1;
            // 
            // m_btnBrowse
            // 
            this.m_btnBrowse.Enabled = false;
            this.m_btnBrowse.Location = new System.Drawing.Point(95, 28);
            this.m_btnBrowse.Name = "m_btnBrowse";
            this.m_btnBrowse.Size = new System.Drawing.Size(80, 30);
            this.m_btnBrowse.TabIndex = 4;
            this.m_btnBrowse.Text = "Browse";
            this.m_btnBrowse.UseVisualStyleBackColor = true;
            this.m_btnBrowse.Click += new System.EventHandler(this.m_btnBrowse_Click);
            // 
            // m_lblAddOnVersionInDb
            // 
            this.m_lblAddOnVersionInDb.AutoSize = true;
            this.m_lblAddOnVersionInDb.Location = new System.Drawing.Point(250, 6);
            this.m_lblAddOnVersionInDb.Margin = new System.Windows.Forms.Padding(6);
            this.m_lblAddOnVersionInDb.Name = "m_lblAddOnVersionInDb";
            this.m_lblAddOnVersionInDb.Size = new System.Drawing.Size(0, 13);
            this.m_lblAddOnVersionInDb.TabIndex = 1;
            // 
            // m_lblDatabase
            // 
            this.m_lblDatabase.AutoSize = true;
            this.m_lblDatabase.Location = new System.Drawing.Point(6, 6);
            this.m_lblDatabase.Margin = new System.Windows.Forms.Padding(6);
            this.m_lblDatabase.Name = "m_lblDatabase";
            this.m_lblDatabase.Size = new System.Drawing.Size(77, 13);
            this.m_lblDatabase.TabIndex = 0;
            this.m_lblDatabase.Text = "m_lblDatabase";
            // 
            // m_btnSelectAll
            // 
            this.m_btnSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnSelectAll.Enabled = false;
            this.m_btnSelectAll.Location = new System.Drawing.Point(661, 28);
            this.m_btnSelectAll.Name = "m_btnSelectAll";
            this.m_btnSelectAll.Size = new System.Drawing.Size(80, 30);
            this.m_btnSelectAll.TabIndex = 5;
            this.m_btnSelectAll.Text = "Select All";
            this.m_btnSelectAll.UseVisualStyleBackColor = true;
            this.m_btnSelectAll.Click += new System.EventHandler(this.m_btnSelectAll_Click);
            // 
            // AddOnUploaderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(761, 333);
            this.Controls.Add(this.grdAddOnSources);
            this.Controls.Add(this.panel2);
            this.MinimizeBox = false;
            this.Name = "AddOnUploaderForm";
            this.Text = "AddOnUploaderForm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.AddOnUploaderForm_Load);
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.grdAddOnSources, 0);
            ((System.ComponentModel.ISupportInitialize)(this.grdAddOnSources)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsAddOnSources)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblAddOnSources)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
