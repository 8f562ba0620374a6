namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.tvData = new Fensanix.Foundation.WinGui.Sbo.TreeView();
            this.imgForTreeView = new System.Windows.Forms.ImageList(this.components);
            this.pbBuildTree = new System.Windows.Forms.ProgressBar();
            this.dgvNodeData = new Fensanix.Foundation.WinGui.Sbo.DataGridView();
            this.cMenuOnTreeView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmiTvCollectSupportData = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvCollapse = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvExpand = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvRelogin = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvTopLeftPosition = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvActivateDevMode = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvCheckForUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmiTvAddOrEditSomething = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvChangeLogLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvHideSomething = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvDuplicateQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvRelinkCustomProject = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvSboDbSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.cmiTvSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvResetManagerPwd = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvSetLowPasswordPolicy = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvSetLanguageToEnglish = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvSwitchOffLicenseInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmiTvChangeSpecialSettingsOnWms = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvGenerateConnectionString = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvCheckWorkflowScripts = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvBuildWorkflowStruct = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvCheckWMSStoredProcedures = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvStartDevelopment = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuOnGridView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmiGvCollectSupportData = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvColumnAutoSize = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvSetFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvClearFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvKeepSelectedColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvHideColumn = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvShowAllColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.cmiGvAddOnHandling = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvRemoveAddOn = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvSetAddOnToManualStart = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvResetManPwd = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvSetLowPwdPolicy = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvSetLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvSwitchOffLicenseInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvSetupSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmiGvChangeWmsSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvGenerateConnectionString = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvCheckWorkflowScripts = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvBuildWorkflowStruct = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvCheckWMSStoredProcedures = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvOpenFile = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvOpenExplorer = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvAddFolderToWatchedGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvServiceHandling = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvEditAppConfigs = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvEditAppConfigFile = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvChangeLogLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvRelinkCustomProject = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmiGvAddQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvShowQueryDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvManageQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvRemoveQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvDuplicateQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.timerToClose = new System.Windows.Forms.Timer(this.components);
            this.timerToUpdate = new System.Windows.Forms.Timer(this.components);
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.mmiApplication = new System.Windows.Forms.ToolStripMenuItem();
            this.smiRelogin = new System.Windows.Forms.ToolStripMenuItem();
            this.smiTopLeftPosition = new System.Windows.Forms.ToolStripMenuItem();
            this.smiActivateDevMode = new System.Windows.Forms.ToolStripMenuItem();
            this.smiCheckForUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.sepApp = new System.Windows.Forms.ToolStripSeparator();
            this.smiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mmiGridView = new System.Windows.Forms.ToolStripMenuItem();
            this.smiRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.smiAutosizeAllColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.smiShowAllColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.sepGridView = new System.Windows.Forms.ToolStripSeparator();
            this.smiSetFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.smiClearFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.mmiAction = new System.Windows.Forms.ToolStripMenuItem();
            this.smiCollectSupportData = new System.Windows.Forms.ToolStripMenuItem();
            this.smiCompareDBs = new System.Windows.Forms.ToolStripMenuItem();
            this.sepAction0 = new System.Windows.Forms.ToolStripSeparator();
            this.smiLicenceServerTester = new System.Windows.Forms.ToolStripMenuItem();
            this.smiCheckWorkflowScripts = new System.Windows.Forms.ToolStripMenuItem();
            this.smiBuildWorkflowStruct = new System.Windows.Forms.ToolStripMenuItem();
            this.smiCheckWMSStoredProcedures = new System.Windows.Forms.ToolStripMenuItem();
            this.sepAction1 = new System.Windows.Forms.ToolStripSeparator();
            this.smiAddQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.smiAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.smiChangeLogLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.smiHide = new System.Windows.Forms.ToolStripMenuItem();
            this.smiManageQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.smiRemoveQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.smiDuplicateQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.sepAction2 = new System.Windows.Forms.ToolStripSeparator();
            this.smiRunExecutable = new System.Windows.Forms.ToolStripMenuItem();
            this.smiOpenFile = new System.Windows.Forms.ToolStripMenuItem();
            this.smiOpenFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.smiServiceHandling = new System.Windows.Forms.ToolStripMenuItem();
            this.smiEditAppConfigFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.smiStartScanDevelopment = new System.Windows.Forms.ToolStripMenuItem();
            this.smiRelinkCustomProject = new System.Windows.Forms.ToolStripMenuItem();
            this.smiStartWMSDevelopment = new System.Windows.Forms.ToolStripMenuItem();
            this.mmiDbSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.smiResetManagerPassword = new System.Windows.Forms.ToolStripMenuItem();
            this.smiSetLowPasswordPolicy = new System.Windows.Forms.ToolStripMenuItem();
            this.smiSetLanguageToEnglish = new System.Windows.Forms.ToolStripMenuItem();
            this.smiSwitchOffLicenseInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.sepDbSetup = new System.Windows.Forms.ToolStripSeparator();
            this.smiChangeSpecialSettingsOnWMS = new System.Windows.Forms.ToolStripMenuItem();
            this.smiAddOnHandling = new System.Windows.Forms.ToolStripMenuItem();
            this.smiRemoveAddOn = new System.Windows.Forms.ToolStripMenuItem();
            this.smiSetAddOnToManualStart = new System.Windows.Forms.ToolStripMenuItem();
            this.smiGenerateConnectionString = new System.Windows.Forms.ToolStripMenuItem();
            this.mmtxtSboDb = new System.Windows.Forms.ToolStripTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNodeData)).BeginInit();
            this.cMenuOnTreeView.SuspendLayout();
            this.cMenuOnGridView.SuspendLayout();
            this.mainMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(4, 48);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.tvData);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.pbBuildTree);
            this.splitContainer.Panel2.Controls.Add(this.dgvNodeData);
            this.splitContainer.Size = new System.Drawing.Size(632, 428);
            this.splitContainer.SplitterDistance = 248;
            this.splitContainer.TabIndex = 0;
            // 
            // tvData
            // 
            this.tvData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvData.ImageIndex = 0;
            this.tvData.ImageList = this.imgForTreeView;
            this.tvData.Location = new System.Drawing.Point(0, 0);
            this.tvData.Name = "tvData";
            this.tvData.SelectedImageIndex = 0;
            this.tvData.ShowNodeToolTips = true;
            this.tvData.Size = new System.Drawing.Size(248, 428);
            this.tvData.TabIndex = 0;
            this.tvData.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvData_BeforeExpand);
            this.tvData.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvData_AfterSelect);
            this.tvData.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvData_NodeMouseClick);
            this.tvData.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvData_NodeMouseDoubleClick);
            this.tvData.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvData_KeyDown);
            // 
            // imgForTreeView
            // 
            this.imgForTreeView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgForTreeView.ImageStream")));
            this.imgForTreeView.TransparentColor = System.Drawing.Color.Transparent;
            this.imgForTreeView.Images.SetKeyName(0, "SourceBrowserDatabase_16x.png");
            this.imgForTreeView.Images.SetKeyName(1, "RedGroup_16x.png");
            this.imgForTreeView.Images.SetKeyName(2, "Group_16x.png");
            this.imgForTreeView.Images.SetKeyName(3, "GreenGroup_16x.png");
            this.imgForTreeView.Images.SetKeyName(4, "Database_16x.png");
            this.imgForTreeView.Images.SetKeyName(5, "Registry_16x.png");
            this.imgForTreeView.Images.SetKeyName(6, "GridToggle_16xLG.png");
            this.imgForTreeView.Images.SetKeyName(7, "Table_16x.png");
            this.imgForTreeView.Images.SetKeyName(8, "Assembly_16x.png");
            this.imgForTreeView.Images.SetKeyName(9, "Deploy_16x.png");
            this.imgForTreeView.Images.SetKeyName(10, "Process_16x.png");
            this.imgForTreeView.Images.SetKeyName(11, "FolderBrowserDialogControl_16x.png");
            this.imgForTreeView.Images.SetKeyName(12, "Folder_16x.png");
            this.imgForTreeView.Images.SetKeyName(13, "Application_16x.png");
            this.imgForTreeView.Images.SetKeyName(14, "SourceFileGroup_16x.png");
            this.imgForTreeView.Images.SetKeyName(15, "Procedure_16x.png");
            this.imgForTreeView.Images.SetKeyName(16, "ODatabase_16x.png");
            this.imgForTreeView.Images.SetKeyName(17, "GreyDatabase_16x.png");
            this.imgForTreeView.Images.SetKeyName(18, "RedDatabase_16x.png");
            this.imgForTreeView.Images.SetKeyName(19, "BlueDatabase_16x.png");
            this.imgForTreeView.Images.SetKeyName(20, "ORegistry_16x.png");
            this.imgForTreeView.Images.SetKeyName(21, "OGridToggle_16xLG.png");
            this.imgForTreeView.Images.SetKeyName(22, "GreenDatabase_16x.png");
            this.imgForTreeView.Images.SetKeyName(23, "Column_16x.png");
            this.imgForTreeView.Images.SetKeyName(24, "GridPane_16x.png");
            this.imgForTreeView.Images.SetKeyName(25, "Grid_16x.png");
            // 
            // pbBuildTree
            // 
            this.pbBuildTree.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pbBuildTree.Location = new System.Drawing.Point(0, 405);
            this.pbBuildTree.Name = "pbBuildTree";
            this.pbBuildTree.Size = new System.Drawing.Size(380, 23);
            this.pbBuildTree.TabIndex = 1;
            this.pbBuildTree.Visible = false;
            // 
            // dgvNodeData
            // 
            this.dgvNodeData.AllowUserToAddRows = false;
            this.dgvNodeData.AllowUserToDeleteRows = false;
            this.dgvNodeData.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvNodeData.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvNodeData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(221)))), ((int)(((byte)(130)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvNodeData.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvNodeData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvNodeData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.None;
            this.dgvNodeData.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.dgvNodeData.LocalizationKey = null;
            this.dgvNodeData.Location = new System.Drawing.Point(0, 0);
            this.dgvNodeData.Name = "dgvNodeData";
            this.dgvNodeData.ReadOnly = true;
            this.dgvNodeData.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(209)))), ((int)(((byte)(214)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvNodeData.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvNodeData.RowHeadersWidth = 20;
            this.dgvNodeData.Size = new System.Drawing.Size(380, 428);
            this.dgvNodeData.TabIndex = 0;
            this.dgvNodeData.UseBackColorOfColumn = false;
            this.dgvNodeData.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvNodeData_CellEndEdit);
            this.dgvNodeData.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvNodeData_CellEnter);
            this.dgvNodeData.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvNodeData_CellMouseClick);
            this.dgvNodeData.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvNodeData_CellMouseDoubleClick);
            this.dgvNodeData.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dgvNodeData_ColumnWidthChanged);
            this.dgvNodeData.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvNodeData_KeyDown);
            // 
            // cMenuOnTreeView
            // 
            this.cMenuOnTreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiTvCollectSupportData,
            this.cmiTvCollapseAll,
            this.cmiTvCollapse,
            this.cmiTvExpand,
            this.cmiTvRelogin,
            this.cmiTvTopLeftPosition,
            this.cmiTvActivateDevMode,
            this.cmiTvCheckForUpdate,
            this.cmiTvSep1,
            this.cmiTvAddOrEditSomething,
            this.cmiTvChangeLogLevel,
            this.cmiTvHideSomething,
            this.cmiTvDuplicateQuery,
            this.cmiTvRelinkCustomProject,
            this.cmiTvSboDbSeparator,
            this.cmiTvSetup,
            this.cmiTvCheckWorkflowScripts,
            this.cmiTvBuildWorkflowStruct,
            this.cmiTvCheckWMSStoredProcedures,
            this.cmiTvStartDevelopment});
            this.cMenuOnTreeView.Name = "cMenuOnTreeView";
            this.cMenuOnTreeView.Size = new System.Drawing.Size(238, 412);
            // 
            // cmiTvCollectSupportData
            // 
            this.cmiTvCollectSupportData.Name = "cmiTvCollectSupportData";
            this.cmiTvCollectSupportData.ShortcutKeyDisplayString = "F1";
            this.cmiTvCollectSupportData.Size = new System.Drawing.Size(237, 22);
            this.cmiTvCollectSupportData.Text = "Collect Support Data";
            this.cmiTvCollectSupportData.Click += new System.EventHandler(this.cmiTvCollectSupportData_Click);
            // 
            // cmiTvCollapseAll
            // 
            this.cmiTvCollapseAll.Name = "cmiTvCollapseAll";
            this.cmiTvCollapseAll.ShortcutKeyDisplayString = "F2";
            this.cmiTvCollapseAll.Size = new System.Drawing.Size(237, 22);
            this.cmiTvCollapseAll.Text = "Collapse All";
            this.cmiTvCollapseAll.Click += new System.EventHandler(this.cmiTvCollapseAll_Click);
            // 
            // cmiTvCollapse
            // 
            this.cmiTvCollapse.Name = "cmiTvCollapse";
            this.cmiTvCollapse.Size = new System.Drawing.Size(237, 22);
            this.cmiTvCollapse.Text = "Collapse";
            this.cmiTvCollapse.Click += new System.EventHandler(this.cmiTvCollapse_Click);
            // 
            // cmiTvExpand
            // 
            this.cmiTvExpand.Name = "cmiTvExpand";
            this.cmiTvExpand.Size = new System.Drawing.Size(237, 22);
            this.cmiTvExpand.Text = "Expand";
            this.cmiTvExpand.Click += new System.EventHandler(this.cmiTvExpand_Click);
            // 
            // cmiTvRelogin
            // 
            this.cmiTvRelogin.Name = "cmiTvRelogin";
            this.cmiTvRelogin.ShortcutKeyDisplayString = "F3";
            this.cmiTvRelogin.Size = new System.Drawing.Size(237, 22);
            this.cmiTvRelogin.Text = "Relogin";
            this.cmiTvRelogin.Click += new System.EventHandler(this.cmiTvRelogin_Click);
            // 
            // cmiTvTopLeftPosition
            // 
            this.cmiTvTopLeftPosition.Name = "cmiTvTopLeftPosition";
            this.cmiTvTopLeftPosition.ShortcutKeyDisplayString = "F4";
            this.cmiTvTopLeftPosition.Size = new System.Drawing.Size(237, 22);
            this.cmiTvTopLeftPosition.Text = "Top Left Position";
            this.cmiTvTopLeftPosition.Click += new System.EventHandler(this.cmiTvTopLeftPosition_Click);
            // 
            // cmiTvActivateDevMode
            // 
            this.cmiTvActivateDevMode.Name = "cmiTvActivateDevMode";
            this.cmiTvActivateDevMode.ShortcutKeyDisplayString = "F10";
            this.cmiTvActivateDevMode.Size = new System.Drawing.Size(237, 22);
            this.cmiTvActivateDevMode.Text = "Activate Dev Mode";
            this.cmiTvActivateDevMode.Click += new System.EventHandler(this.cmiTvActivateDevMode_Click);
            // 
            // cmiTvCheckForUpdate
            // 
            this.cmiTvCheckForUpdate.Name = "cmiTvCheckForUpdate";
            this.cmiTvCheckForUpdate.Size = new System.Drawing.Size(237, 22);
            this.cmiTvCheckForUpdate.Text = "Check For Update";
            this.cmiTvCheckForUpdate.Click += new System.EventHandler(this.cmiTvCheckForUpdate_Click);
            // 
            // cmiTvSep1
            // 
            this.cmiTvSep1.Name = "cmiTvSep1";
            this.cmiTvSep1.Size = new System.Drawing.Size(234, 6);
            // 
            // cmiTvAddOrEditSomething
            // 
            this.cmiTvAddOrEditSomething.Name = "cmiTvAddOrEditSomething";
            this.cmiTvAddOrEditSomething.Size = new System.Drawing.Size(237, 22);
            this.cmiTvAddOrEditSomething.Text = "Add Table";
            this.cmiTvAddOrEditSomething.Click += new System.EventHandler(this.cmiTvAddOrEditSomething_Click);
            // 
            // cmiTvChangeLogLevel
            // 
            this.cmiTvChangeLogLevel.Name = "cmiTvChangeLogLevel";
            this.cmiTvChangeLogLevel.Size = new System.Drawing.Size(237, 22);
            this.cmiTvChangeLogLevel.Text = "Change Log Level";
            this.cmiTvChangeLogLevel.Click += new System.EventHandler(this.cmiTvChangeLogLevel_Click);
            // 
            // cmiTvHideSomething
            // 
            this.cmiTvHideSomething.Name = "cmiTvHideSomething";
            this.cmiTvHideSomething.Size = new System.Drawing.Size(237, 22);
            this.cmiTvHideSomething.Text = "Hide Table";
            this.cmiTvHideSomething.Click += new System.EventHandler(this.cmiTvHideSomething_Click);
            // 
            // cmiTvDuplicateQuery
            // 
            this.cmiTvDuplicateQuery.Name = "cmiTvDuplicateQuery";
            this.cmiTvDuplicateQuery.Size = new System.Drawing.Size(237, 22);
            this.cmiTvDuplicateQuery.Text = "Duplicate Query";
            this.cmiTvDuplicateQuery.Click += new System.EventHandler(this.cmiTvDuplicateQuery_Click);
            // 
            // cmiTvRelinkCustomProject
            // 
            this.cmiTvRelinkCustomProject.Name = "cmiTvRelinkCustomProject";
            this.cmiTvRelinkCustomProject.Size = new System.Drawing.Size(237, 22);
            this.cmiTvRelinkCustomProject.Text = "Relink Custom Project";
            this.cmiTvRelinkCustomProject.Click += new System.EventHandler(this.cmiTvRelinkCustomProject_Click);
            // 
            // cmiTvSboDbSeparator
            // 
            this.cmiTvSboDbSeparator.Name = "cmiTvSboDbSeparator";
            this.cmiTvSboDbSeparator.Size = new System.Drawing.Size(234, 6);
            // 
            // cmiTvSetup
            // 
            this.cmiTvSetup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiTvResetManagerPwd,
            this.cmiTvSetLowPasswordPolicy,
            this.cmiTvSetLanguageToEnglish,
            this.cmiTvSwitchOffLicenseInfo,
            this.toolStripSeparator1,
            this.cmiTvChangeSpecialSettingsOnWms,
            this.cmiTvGenerateConnectionString});
            this.cmiTvSetup.Name = "cmiTvSetup";
            this.cmiTvSetup.Size = new System.Drawing.Size(237, 22);
            this.cmiTvSetup.Text = "Setup";
            // 
            // cmiTvResetManagerPwd
            // 
            this.cmiTvResetManagerPwd.Name = "cmiTvResetManagerPwd";
            this.cmiTvResetManagerPwd.Size = new System.Drawing.Size(253, 22);
            this.cmiTvResetManagerPwd.Text = "Reset Manager Password";
            this.cmiTvResetManagerPwd.Click += new System.EventHandler(this.cmiTvResetManagerPwd_Click);
            // 
            // cmiTvSetLowPasswordPolicy
            // 
            this.cmiTvSetLowPasswordPolicy.Name = "cmiTvSetLowPasswordPolicy";
            this.cmiTvSetLowPasswordPolicy.Size = new System.Drawing.Size(253, 22);
            this.cmiTvSetLowPasswordPolicy.Text = "Set Low Password Policy";
            this.cmiTvSetLowPasswordPolicy.Click += new System.EventHandler(this.cmiTvSetLowPasswordPolicy_Click);
            // 
            // cmiTvSetLanguageToEnglish
            // 
            this.cmiTvSetLanguageToEnglish.Name = "cmiTvSetLanguageToEnglish";
            this.cmiTvSetLanguageToEnglish.Size = new System.Drawing.Size(253, 22);
            this.cmiTvSetLanguageToEnglish.Text = "Set Language to English";
            this.cmiTvSetLanguageToEnglish.Click += new System.EventHandler(this.cmiTvSetLanguageToEnglish_Click);
            // 
            // cmiTvSwitchOffLicenseInfo
            // 
            this.cmiTvSwitchOffLicenseInfo.Name = "cmiTvSwitchOffLicenseInfo";
            this.cmiTvSwitchOffLicenseInfo.Size = new System.Drawing.Size(253, 22);
            this.cmiTvSwitchOffLicenseInfo.Text = "Switch off License Info for S-Users";
            this.cmiTvSwitchOffLicenseInfo.Click += new System.EventHandler(this.cmiTvSwitchOffLicenseInfo_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(250, 6);
            // 
            // cmiTvChangeSpecialSettingsOnWms
            // 
            this.cmiTvChangeSpecialSettingsOnWms.Name = "cmiTvChangeSpecialSettingsOnWms";
            this.cmiTvChangeSpecialSettingsOnWms.Size = new System.Drawing.Size(253, 22);
            this.cmiTvChangeSpecialSettingsOnWms.Text = "Change Special Settings on WMS";
            this.cmiTvChangeSpecialSettingsOnWms.Click += new System.EventHandler(this.cmiTvChangeSpecialSettingsOnWms_Click);
            // 
            // cmiTvGenerateConnectionString
            // 
            this.cmiTvGenerateConnectionString.Name = "cmiTvGenerateConnectionString";
            this.cmiTvGenerateConnectionString.Size = new System.Drawing.Size(253, 22);
            this.cmiTvGenerateConnectionString.Text = "Generate Connection String";
            this.cmiTvGenerateConnectionString.Click += new System.EventHandler(this.cmiTvGenerateConnectionString_Click);
            // 
            // cmiTvCheckWorkflowScripts
            // 
            this.cmiTvCheckWorkflowScripts.Name = "cmiTvCheckWorkflowScripts";
            this.cmiTvCheckWorkflowScripts.Size = new System.Drawing.Size(237, 22);
            this.cmiTvCheckWorkflowScripts.Text = "Check WMS Workflow Scripts";
            this.cmiTvCheckWorkflowScripts.Click += new System.EventHandler(this.cmiTvCheckWorkflowScripts_Click);
            // 
            // cmiTvBuildWorkflowStruct
            // 
            this.cmiTvBuildWorkflowStruct.Name = "cmiTvBuildWorkflowStruct";
            this.cmiTvBuildWorkflowStruct.Size = new System.Drawing.Size(237, 22);
            this.cmiTvBuildWorkflowStruct.Text = "Build WMS Workflow Struct";
            this.cmiTvBuildWorkflowStruct.Click += new System.EventHandler(this.cmiTvBuildWorkflowStruct_Click);
            // 
            // cmiTvCheckWMSStoredProcedures
            // 
            this.cmiTvCheckWMSStoredProcedures.Name = "cmiTvCheckWMSStoredProcedures";
            this.cmiTvCheckWMSStoredProcedures.Size = new System.Drawing.Size(237, 22);
            this.cmiTvCheckWMSStoredProcedures.Text = "Check WMS Stored Procedures";
            this.cmiTvCheckWMSStoredProcedures.Click += new System.EventHandler(this.cmiTvCheckWMSStoredProcedures_Click);
            // 
            // cmiTvStartDevelopment
            // 
            this.cmiTvStartDevelopment.Name = "cmiTvStartDevelopment";
            this.cmiTvStartDevelopment.Size = new System.Drawing.Size(237, 22);
            this.cmiTvStartDevelopment.Text = "Start Development";
            this.cmiTvStartDevelopment.Click += new System.EventHandler(this.cmiTvStartDevelopment_Click);
            // 
            // cMenuOnGridView
            // 
            this.cMenuOnGridView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiGvCollectSupportData,
            this.cmiGvRefresh,
            this.cmiGvColumnAutoSize,
            this.cmiGvSetFilter,
            this.cmiGvClearFilter,
            this.cmiGvKeepSelectedColumns,
            this.cmiGvHideColumn,
            this.cmiGvShowAllColumns,
            this.cmiGvSep0,
            this.cmiGvAddOnHandling,
            this.cmiGvSetup,
            this.cmiGvCheckWorkflowScripts,
            this.cmiGvBuildWorkflowStruct,
            this.cmiGvCheckWMSStoredProcedures,
            this.cmiGvOpenFile,
            this.cmiGvOpenExplorer,
            this.cmiGvAddFolderToWatchedGroup,
            this.cmiGvServiceHandling,
            this.cmiGvEditAppConfigs,
            this.cmiGvChangeLogLevel,
            this.cmiGvRelinkCustomProject,
            this.cmiGvSep1,
            this.cmiGvAddQuery,
            this.cmiGvShowQueryDetails,
            this.cmiGvManageQuery,
            this.cmiGvRemoveQuery,
            this.cmiGvDuplicateQuery});
            this.cMenuOnGridView.Name = "cMenuOnGridView";
            this.cMenuOnGridView.Size = new System.Drawing.Size(238, 588);
            // 
            // cmiGvCollectSupportData
            // 
            this.cmiGvCollectSupportData.Name = "cmiGvCollectSupportData";
            this.cmiGvCollectSupportData.ShortcutKeyDisplayString = "F1";
            this.cmiGvCollectSupportData.Size = new System.Drawing.Size(237, 22);
            this.cmiGvCollectSupportData.Text = "Collect Support Data";
            this.cmiGvCollectSupportData.Click += new System.EventHandler(this.cmiGvCollectSupportData_Click);
            // 
            // cmiGvRefresh
            // 
            this.cmiGvRefresh.Name = "cmiGvRefresh";
            this.cmiGvRefresh.ShortcutKeyDisplayString = "F5";
            this.cmiGvRefresh.Size = new System.Drawing.Size(237, 22);
            this.cmiGvRefresh.Text = "Refresh";
            this.cmiGvRefresh.Click += new System.EventHandler(this.cmiDgRefresh_Click);
            // 
            // cmiGvColumnAutoSize
            // 
            this.cmiGvColumnAutoSize.Name = "cmiGvColumnAutoSize";
            this.cmiGvColumnAutoSize.ShortcutKeyDisplayString = "F6";
            this.cmiGvColumnAutoSize.Size = new System.Drawing.Size(237, 22);
            this.cmiGvColumnAutoSize.Text = "Autosize All Columns";
            this.cmiGvColumnAutoSize.Click += new System.EventHandler(this.cmiGvColumnAutoSize_Click);
            // 
            // cmiGvSetFilter
            // 
            this.cmiGvSetFilter.Name = "cmiGvSetFilter";
            this.cmiGvSetFilter.ShortcutKeyDisplayString = "F7";
            this.cmiGvSetFilter.Size = new System.Drawing.Size(237, 22);
            this.cmiGvSetFilter.Text = "Set Filter";
            this.cmiGvSetFilter.Click += new System.EventHandler(this.cmiGvSetFilter_Click);
            // 
            // cmiGvClearFilter
            // 
            this.cmiGvClearFilter.Name = "cmiGvClearFilter";
            this.cmiGvClearFilter.ShortcutKeyDisplayString = "Del";
            this.cmiGvClearFilter.Size = new System.Drawing.Size(237, 22);
            this.cmiGvClearFilter.Text = "Clear Filter";
            this.cmiGvClearFilter.Click += new System.EventHandler(this.cmiGvClearFilter_Click);
            // 
            // cmiGvKeepSelectedColumns
            // 
            this.cmiGvKeepSelectedColumns.Name = "cmiGvKeepSelectedColumns";
            this.cmiGvKeepSelectedColumns.Size = new System.Drawing.Size(237, 22);
            this.cmiGvKeepSelectedColumns.Text = "Keep the Selected Columns";
            this.cmiGvKeepSelectedColumns.Click += new System.EventHandler(this.cmiGvKeepSelectedColumns_Click);
            // 
            // cmiGvHideColumn
            // 
            this.cmiGvHideColumn.Name = "cmiGvHideColumn";
            this.cmiGvHideColumn.Size = new System.Drawing.Size(237, 22);
            this.cmiGvHideColumn.Text = "Hide Column";
            this.cmiGvHideColumn.Click += new System.EventHandler(this.cmiGvHideColumn_Click);
            // 
            // cmiGvShowAllColumns
            // 
            this.cmiGvShowAllColumns.Name = "cmiGvShowAllColumns";
            this.cmiGvShowAllColumns.ShortcutKeyDisplayString = "F8";
            this.cmiGvShowAllColumns.Size = new System.Drawing.Size(237, 22);
            this.cmiGvShowAllColumns.Text = "Show All Columns";
            this.cmiGvShowAllColumns.Click += new System.EventHandler(this.cmiGvShowAllColumns_Click);
            // 
            // cmiGvSep0
            // 
            this.cmiGvSep0.Name = "cmiGvSep0";
            this.cmiGvSep0.Size = new System.Drawing.Size(234, 6);
            // 
            // cmiGvAddOnHandling
            // 
            this.cmiGvAddOnHandling.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiGvRemoveAddOn,
            this.cmiGvSetAddOnToManualStart});
            this.cmiGvAddOnHandling.Name = "cmiGvAddOnHandling";
            this.cmiGvAddOnHandling.Size = new System.Drawing.Size(237, 22);
            this.cmiGvAddOnHandling.Text = "AddOn Handling";
            // 
            // cmiGvRemoveAddOn
            // 
            this.cmiGvRemoveAddOn.Name = "cmiGvRemoveAddOn";
            this.cmiGvRemoveAddOn.Size = new System.Drawing.Size(215, 22);
            this.cmiGvRemoveAddOn.Text = "Remove AddOn";
            this.cmiGvRemoveAddOn.Click += new System.EventHandler(this.cmiGvRemoveAddOn_Click);
            // 
            // cmiGvSetAddOnToManualStart
            // 
            this.cmiGvSetAddOnToManualStart.Name = "cmiGvSetAddOnToManualStart";
            this.cmiGvSetAddOnToManualStart.Size = new System.Drawing.Size(215, 22);
            this.cmiGvSetAddOnToManualStart.Text = "Set AddOn to Manual Start";
            this.cmiGvSetAddOnToManualStart.Click += new System.EventHandler(this.cmiGvSetAddOnToManualStart_Click);
            // 
            // cmiGvSetup
            // 
            this.cmiGvSetup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiGvResetManPwd,
            this.cmiGvSetLowPwdPolicy,
            this.cmiGvSetLanguage,
            this.cmiGvSwitchOffLicenseInfo,
            this.cmiGvSetupSep1,
            this.cmiGvChangeWmsSettings,
            this.cmiGvGenerateConnectionString});
            this.cmiGvSetup.Name = "cmiGvSetup";
            this.cmiGvSetup.Size = new System.Drawing.Size(237, 22);
            this.cmiGvSetup.Text = "Setup";
            // 
            // cmiGvResetManPwd
            // 
            this.cmiGvResetManPwd.Name = "cmiGvResetManPwd";
            this.cmiGvResetManPwd.Size = new System.Drawing.Size(253, 22);
            this.cmiGvResetManPwd.Text = "Reset Manager Password";
            this.cmiGvResetManPwd.Click += new System.EventHandler(this.cmiGvResetManPwd_Click);
            // 
            // cmiGvSetLowPwdPolicy
            // 
            this.cmiGvSetLowPwdPolicy.Name = "cmiGvSetLowPwdPolicy";
            this.cmiGvSetLowPwdPolicy.Size = new System.Drawing.Size(253, 22);
            this.cmiGvSetLowPwdPolicy.Text = "Set Low Password Policy";
            this.cmiGvSetLowPwdPolicy.Click += new System.EventHandler(this.cmiGvSetLowPwdPolicy_Click);
            // 
            // cmiGvSetLanguage
            // 
            this.cmiGvSetLanguage.Name = "cmiGvSetLanguage";
            this.cmiGvSetLanguage.Size = new System.Drawing.Size(253, 22);
            this.cmiGvSetLanguage.Text = "Set Language to English";
            this.cmiGvSetLanguage.Click += new System.EventHandler(this.cmiGvSetLanguage_Click);
            // 
            // cmiGvSwitchOffLicenseInfo
            // 
            this.cmiGvSwitchOffLicenseInfo.Name = "cmiGvSwitchOffLicenseInfo";
            this.cmiGvSwitchOffLicenseInfo.Size = new System.Drawing.Size(253, 22);
            this.cmiGvSwitchOffLicenseInfo.Text = "Switch off License Info for S-Users";
            this.cmiGvSwitchOffLicenseInfo.Click += new System.EventHandler(this.cmiGvSwitchOffLicenseInfo_Click);
            // 
            // cmiGvSetupSep1
            // 
            this.cmiGvSetupSep1.Name = "cmiGvSetupSep1";
            this.cmiGvSetupSep1.Size = new System.Drawing.Size(250, 6);
            // 
            // cmiGvChangeWmsSettings
            // 
            this.cmiGvChangeWmsSettings.Name = "cmiGvChangeWmsSettings";
            this.cmiGvChangeWmsSettings.Size = new System.Drawing.Size(253, 22);
            this.cmiGvChangeWmsSettings.Text = "Change Special Settings on WMS";
            this.cmiGvChangeWmsSettings.Click += new System.EventHandler(this.cmiGvChangeWmsSettings_Click);
            // 
            // cmiGvGenerateConnectionString
            // 
            this.cmiGvGenerateConnectionString.Name = "cmiGvGenerateConnectionString";
            this.cmiGvGenerateConnectionString.Size = new System.Drawing.Size(253, 22);
            this.cmiGvGenerateConnectionString.Text = "Generate Connection String";
            this.cmiGvGenerateConnectionString.Click += new System.EventHandler(this.cmiGvGenerateConnectionString_Click);
            // 
            // cmiGvCheckWorkflowScripts
            // 
            this.cmiGvCheckWorkflowScripts.Name = "cmiGvCheckWorkflowScripts";
            this.cmiGvCheckWorkflowScripts.Size = new System.Drawing.Size(237, 22);
            this.cmiGvCheckWorkflowScripts.Text = "Check WMS Workflow Scripts";
            this.cmiGvCheckWorkflowScripts.Click += new System.EventHandler(this.cmiGvCheckWorkflowScripts_Click);
            // 
            // cmiGvBuildWorkflowStruct
            // 
            this.cmiGvBuildWorkflowStruct.Name = "cmiGvBuildWorkflowStruct";
            this.cmiGvBuildWorkflowStruct.Size = new System.Drawing.Size(237, 22);
            this.cmiGvBuildWorkflowStruct.Text = "Build WMS Workflow Struct";
            this.cmiGvBuildWorkflowStruct.Click += new System.EventHandler(this.cmiGvBuildWorkflowStruct_Click);
            // 
            // cmiGvCheckWMSStoredProcedures
            // 
            this.cmiGvCheckWMSStoredProcedures.Name = "cmiGvCheckWMSStoredProcedures";
            this.cmiGvCheckWMSStoredProcedures.Size = new System.Drawing.Size(237, 22);
            this.cmiGvCheckWMSStoredProcedures.Text = "Check WMS Stored Procedures";
            this.cmiGvCheckWMSStoredProcedures.Click += new System.EventHandler(this.cmiGvCheckWMSStoredProcedures_Click);
            // 
            // cmiGvOpenFile
            // 
            this.cmiGvOpenFile.Name = "cmiGvOpenFile";
            this.cmiGvOpenFile.ShortcutKeyDisplayString = "Dbl Click";
            this.cmiGvOpenFile.Size = new System.Drawing.Size(237, 22);
            this.cmiGvOpenFile.Text = "Open File";
            this.cmiGvOpenFile.Click += new System.EventHandler(this.cmiGvOpenFile_Click);
            // 
            // cmiGvOpenExplorer
            // 
            this.cmiGvOpenExplorer.Name = "cmiGvOpenExplorer";
            this.cmiGvOpenExplorer.Size = new System.Drawing.Size(237, 22);
            this.cmiGvOpenExplorer.Text = "Open Folder in Explorer";
            this.cmiGvOpenExplorer.Click += new System.EventHandler(this.cmiGvOpenExplorer_Click);
            // 
            // cmiGvAddFolderToWatchedGroup
            // 
            this.cmiGvAddFolderToWatchedGroup.Name = "cmiGvAddFolderToWatchedGroup";
            this.cmiGvAddFolderToWatchedGroup.Size = new System.Drawing.Size(237, 22);
            this.cmiGvAddFolderToWatchedGroup.Text = "Add Folder to Watched Group";
            this.cmiGvAddFolderToWatchedGroup.Click += new System.EventHandler(this.cmiGvAddFolderToWatchedGroup_Click);
            // 
            // cmiGvServiceHandling
            // 
            this.cmiGvServiceHandling.Name = "cmiGvServiceHandling";
            this.cmiGvServiceHandling.Size = new System.Drawing.Size(237, 22);
            this.cmiGvServiceHandling.Text = "Service Handling";
            this.cmiGvServiceHandling.Click += new System.EventHandler(this.cmiGvServiceHandling_Click);
            // 
            // cmiGvEditAppConfigs
            // 
            this.cmiGvEditAppConfigs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiGvEditAppConfigFile});
            this.cmiGvEditAppConfigs.Name = "cmiGvEditAppConfigs";
            this.cmiGvEditAppConfigs.Size = new System.Drawing.Size(237, 22);
            this.cmiGvEditAppConfigs.Text = "Edit App.config file";
            // 
            // cmiGvEditAppConfigFile
            // 
            this.cmiGvEditAppConfigFile.Name = "cmiGvEditAppConfigFile";
            this.cmiGvEditAppConfigFile.Size = new System.Drawing.Size(100, 22);
            this.cmiGvEditAppConfigFile.Text = "app1";
            this.cmiGvEditAppConfigFile.Click += new System.EventHandler(this.cmiGvEditAppConfigFile_Click);
            // 
            // cmiGvChangeLogLevel
            // 
            this.cmiGvChangeLogLevel.Name = "cmiGvChangeLogLevel";
            this.cmiGvChangeLogLevel.Size = new System.Drawing.Size(237, 22);
            this.cmiGvChangeLogLevel.Text = "Change Log Level";
            this.cmiGvChangeLogLevel.Click += new System.EventHandler(this.cmiGvChangeLogLevel_Click);
            // 
            // cmiGvRelinkCustomProject
            // 
            this.cmiGvRelinkCustomProject.Name = "cmiGvRelinkCustomProject";
            this.cmiGvRelinkCustomProject.Size = new System.Drawing.Size(237, 22);
            this.cmiGvRelinkCustomProject.Text = "Relink Custom Project";
            this.cmiGvRelinkCustomProject.Click += new System.EventHandler(this.cmiGvRelinkCustomProject_Click);
            // 
            // cmiGvSep1
            // 
            this.cmiGvSep1.Name = "cmiGvSep1";
            this.cmiGvSep1.Size = new System.Drawing.Size(234, 6);
            // 
            // cmiGvAddQuery
            // 
            this.cmiGvAddQuery.Name = "cmiGvAddQuery";
            this.cmiGvAddQuery.Size = new System.Drawing.Size(237, 22);
            this.cmiGvAddQuery.Text = "Add Query";
            this.cmiGvAddQuery.Click += new System.EventHandler(this.cmiGvAddQuery_Click);
            // 
            // cmiGvShowQueryDetails
            // 
            this.cmiGvShowQueryDetails.Name = "cmiGvShowQueryDetails";
            this.cmiGvShowQueryDetails.Size = new System.Drawing.Size(237, 22);
            this.cmiGvShowQueryDetails.Text = "Show Query Details";
            this.cmiGvShowQueryDetails.Click += new System.EventHandler(this.cmiGvShowQueryDetails_Click);
            // 
            // cmiGvManageQuery
            // 
            this.cmiGvManageQuery.Name = "cmiGvManageQuery";
            this.cmiGvManageQuery.Size = new System.Drawing.Size(237, 22);
            this.cmiGvManageQuery.Text = "Manage Query";
            this.cmiGvManageQuery.Click += new System.EventHandler(this.cmiGvManageQuery_Click);
            // 
            // cmiGvRemoveQuery
            // 
            this.cmiGvRemoveQuery.Name = "cmiGvRemoveQuery";
            this.cmiGvRemoveQuery.Size = new System.Drawing.Size(237, 22);
            this.cmiGvRemoveQuery.Text = "Remove Query";
            this.cmiGvRemoveQuery.Click += new System.EventHandler(this.cmiGvRemoveQuery_Click);
            // 
            // cmiGvDuplicateQuery
            // 
            this.cmiGvDuplicateQuery.Name = "cmiGvDuplicateQuery";
            this.cmiGvDuplicateQuery.Size = new System.Drawing.Size(237, 22);
            this.cmiGvDuplicateQuery.Text = "Duplicate Query";
            this.cmiGvDuplicateQuery.Click += new System.EventHandler(this.cmiGvDuplicateQuery_Click);
            // 
            // timerToClose
            // 
            this.timerToClose.Interval = 1000;
            this.timerToClose.Tick += new System.EventHandler(this.timerToClose_Tick);
            // 
            // timerToUpdate
            // 
            this.timerToUpdate.Interval = 3000;
            this.timerToUpdate.Tick += new System.EventHandler(this.timerToUpdate_Tick);
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mmiApplication,
            this.mmiGridView,
            this.mmiAction,
            this.mmiDbSetup,
            this.mmtxtSboDb});
            this.mainMenuStrip.Location = new System.Drawing.Point(4, 24);
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.mainMenuStrip.Size = new System.Drawing.Size(632, 24);
            this.mainMenuStrip.TabIndex = 17;
            this.mainMenuStrip.Text = "menuStrip1";
            // 
            // mmiApplication
            // 
            this.mmiApplication.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.smiRelogin,
            this.smiTopLeftPosition,
            this.smiActivateDevMode,
            this.smiCheckForUpdate,
            this.sepApp,
            this.smiExit});
            this.mmiApplication.Name = "mmiApplication";
            this.mmiApplication.Size = new System.Drawing.Size(80, 20);
            this.mmiApplication.Text = "Application";
            // 
            // smiRelogin
            // 
            this.smiRelogin.Name = "smiRelogin";
            this.smiRelogin.ShortcutKeyDisplayString = "F3";
            this.smiRelogin.Size = new System.Drawing.Size(199, 22);
            this.smiRelogin.Text = "Relogin";
            this.smiRelogin.Click += new System.EventHandler(this.smiRelogin_Click);
            // 
            // smiTopLeftPosition
            // 
            this.smiTopLeftPosition.Name = "smiTopLeftPosition";
            this.smiTopLeftPosition.ShortcutKeyDisplayString = "F4";
            this.smiTopLeftPosition.Size = new System.Drawing.Size(199, 22);
            this.smiTopLeftPosition.Text = "Top Left Position";
            this.smiTopLeftPosition.Click += new System.EventHandler(this.smiTopLeftPosition_Click);
            // 
            // smiActivateDevMode
            // 
            this.smiActivateDevMode.Name = "smiActivateDevMode";
            this.smiActivateDevMode.ShortcutKeyDisplayString = "F10";
            this.smiActivateDevMode.Size = new System.Drawing.Size(199, 22);
            this.smiActivateDevMode.Text = "Activate Dev Mode";
            this.smiActivateDevMode.Click += new System.EventHandler(this.smiActivateDevMode_Click);
            // 
            // smiCheckForUpdate
            // 
            this.smiCheckForUpdate.Name = "smiCheckForUpdate";
            this.smiCheckForUpdate.Size = new System.Drawing.Size(199, 22);
            this.smiCheckForUpdate.Text = "Check for Update";
            this.smiCheckForUpdate.Click += new System.EventHandler(this.smiCheckForUpdate_Click);
            // 
            // sepApp
            // 
            this.sepApp.Name = "sepApp";
            this.sepApp.Size = new System.Drawing.Size(196, 6);
            // 
            // smiExit
            // 
            this.smiExit.Name = "smiExit";
            this.smiExit.Size = new System.Drawing.Size(199, 22);
            this.smiExit.Text = "Exit";
            this.smiExit.Click += new System.EventHandler(this.smiExit_Click);
            // 
            // mmiGridView
            // 
            this.mmiGridView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.smiRefresh,
            this.smiAutosizeAllColumns,
            this.smiShowAllColumns,
            this.sepGridView,
            this.smiSetFilter,
            this.smiClearFilter});
            this.mmiGridView.Name = "mmiGridView";
            this.mmiGridView.Size = new System.Drawing.Size(66, 20);
            this.mmiGridView.Text = "GridView";
            // 
            // smiRefresh
            // 
            this.smiRefresh.Name = "smiRefresh";
            this.smiRefresh.ShortcutKeyDisplayString = "F5";
            this.smiRefresh.Size = new System.Drawing.Size(206, 22);
            this.smiRefresh.Text = "Refresh";
            this.smiRefresh.Click += new System.EventHandler(this.smiRefresh_Click);
            // 
            // smiAutosizeAllColumns
            // 
            this.smiAutosizeAllColumns.Name = "smiAutosizeAllColumns";
            this.smiAutosizeAllColumns.ShortcutKeyDisplayString = "F6";
            this.smiAutosizeAllColumns.Size = new System.Drawing.Size(206, 22);
            this.smiAutosizeAllColumns.Text = "Autosize All Columns";
            this.smiAutosizeAllColumns.Click += new System.EventHandler(this.smiAutosizeAllColumns_Click);
            // 
            // smiShowAllColumns
            // 
            this.smiShowAllColumns.Name = "smiShowAllColumns";
            this.smiShowAllColumns.ShortcutKeyDisplayString = "F8";
            this.smiShowAllColumns.Size = new System.Drawing.Size(206, 22);
            this.smiShowAllColumns.Text = "Show All Columns";
            this.smiShowAllColumns.Click += new System.EventHandler(this.smiShowAllColumns_Click);
            // 
            // sepGridView
            // 
            this.sepGridView.Name = "sepGridView";
            this.sepGridView.Size = new System.Drawing.Size(203, 6);
            // 
            // smiSetFilter
            // 
            this.smiSetFilter.Name = "smiSetFilter";
            this.smiSetFilter.ShortcutKeyDisplayString = "F7";
            this.smiSetFilter.Size = new System.Drawing.Size(206, 22);
            this.smiSetFilter.Text = "Set Filter";
            this.smiSetFilter.Click += new System.EventHandler(this.smiSetFilter_Click);
            // 
            // smiClearFilter
            // 
            this.smiClearFilter.Name = "smiClearFilter";
            this.smiClearFilter.ShortcutKeyDisplayString = "Del";
            this.smiClearFilter.Size = new System.Drawing.Size(206, 22);
            this.smiClearFilter.Text = "Clear Filter";
            this.smiClearFilter.Click += new System.EventHandler(this.smiClearFilter_Click);
            // 
            // mmiAction
            // 
            this.mmiAction.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.smiCollectSupportData,
            this.smiCompareDBs,
            this.sepAction0,
            this.smiLicenceServerTester,
            this.smiCheckWorkflowScripts,
            this.smiBuildWorkflowStruct,
            this.smiCheckWMSStoredProcedures,
            this.sepAction1,
            this.smiAddQuery,
            this.smiAdd,
            this.smiChangeLogLevel,
            this.smiHide,
            this.smiManageQuery,
            this.smiRemoveQuery,
            this.smiDuplicateQuery,
            this.sepAction2,
            this.smiRunExecutable,
            this.smiOpenFile,
            this.smiOpenFolder,
            this.smiServiceHandling,
            this.smiEditAppConfigFiles,
            this.smiStartScanDevelopment,
            this.smiRelinkCustomProject,
            this.smiStartWMSDevelopment});
            this.mmiAction.Name = "mmiAction";
            this.mmiAction.Size = new System.Drawing.Size(54, 20);
            this.mmiAction.Text = "Action";
            this.mmiAction.ToolTipText = "ACTIONS!!!";
            // 
            // smiCollectSupportData
            // 
            this.smiCollectSupportData.Name = "smiCollectSupportData";
            this.smiCollectSupportData.ShortcutKeyDisplayString = "F1";
            this.smiCollectSupportData.Size = new System.Drawing.Size(237, 22);
            this.smiCollectSupportData.Text = "Collect Support Data";
            this.smiCollectSupportData.Click += new System.EventHandler(this.smiCollectSupportData_Click);
            // 
            // smiCompareDBs
            // 
            this.smiCompareDBs.Name = "smiCompareDBs";
            this.smiCompareDBs.Size = new System.Drawing.Size(237, 22);
            this.smiCompareDBs.Text = "Compare DBs";
            this.smiCompareDBs.Click += new System.EventHandler(this.smiCompareDBs_Click);
            // 
            // sepAction0
            // 
            this.sepAction0.Name = "sepAction0";
            this.sepAction0.Size = new System.Drawing.Size(234, 6);
            // 
            // smiLicenceServerTester
            // 
            this.smiLicenceServerTester.Name = "smiLicenceServerTester";
            this.smiLicenceServerTester.Size = new System.Drawing.Size(237, 22);
            this.smiLicenceServerTester.Text = "WMS Licence Server Tester";
            this.smiLicenceServerTester.Click += new System.EventHandler(this.smiLicenceServerTester_Click);
            // 
            // smiCheckWorkflowScripts
            // 
            this.smiCheckWorkflowScripts.Name = "smiCheckWorkflowScripts";
            this.smiCheckWorkflowScripts.Size = new System.Drawing.Size(237, 22);
            this.smiCheckWorkflowScripts.Text = "Check WMS Workflow Scripts";
            this.smiCheckWorkflowScripts.Click += new System.EventHandler(this.smiCheckWorkflowScripts_Click);
            // 
            // smiBuildWorkflowStruct
            // 
            this.smiBuildWorkflowStruct.Name = "smiBuildWorkflowStruct";
            this.smiBuildWorkflowStruct.Size = new System.Drawing.Size(237, 22);
            this.smiBuildWorkflowStruct.Text = "Build WMS Workflow Struct";
            this.smiBuildWorkflowStruct.Click += new System.EventHandler(this.smiBuildWorkflowStruct_Click);
            // 
            // smiCheckWMSStoredProcedures
            // 
            this.smiCheckWMSStoredProcedures.Name = "smiCheckWMSStoredProcedures";
            this.smiCheckWMSStoredProcedures.Size = new System.Drawing.Size(237, 22);
            this.smiCheckWMSStoredProcedures.Text = "Check WMS Stored Procedures";
            this.smiCheckWMSStoredProcedures.Click += new System.EventHandler(this.smiCheckWMSStoredProcedures_Click);
            // 
            // sepAction1
            // 
            this.sepAction1.Name = "sepAction1";
            this.sepAction1.Size = new System.Drawing.Size(234, 6);
            // 
            // smiAddQuery
            // 
            this.smiAddQuery.Name = "smiAddQuery";
            this.smiAddQuery.Size = new System.Drawing.Size(237, 22);
            this.smiAddQuery.Text = "Add Query";
            this.smiAddQuery.Click += new System.EventHandler(this.smiAddQuery_Click);
            // 
            // smiAdd
            // 
            this.smiAdd.Name = "smiAdd";
            this.smiAdd.Size = new System.Drawing.Size(237, 22);
            this.smiAdd.Text = "Add";
            this.smiAdd.Click += new System.EventHandler(this.smiAdd_Click);
            // 
            // smiChangeLogLevel
            // 
            this.smiChangeLogLevel.Name = "smiChangeLogLevel";
            this.smiChangeLogLevel.Size = new System.Drawing.Size(237, 22);
            this.smiChangeLogLevel.Text = "Change Log Level";
            this.smiChangeLogLevel.Click += new System.EventHandler(this.smiChangeLogLevel_Click);
            // 
            // smiHide
            // 
            this.smiHide.Name = "smiHide";
            this.smiHide.Size = new System.Drawing.Size(237, 22);
            this.smiHide.Text = "Hide";
            this.smiHide.Click += new System.EventHandler(this.smiHide_Click);
            // 
            // smiManageQuery
            // 
            this.smiManageQuery.Name = "smiManageQuery";
            this.smiManageQuery.Size = new System.Drawing.Size(237, 22);
            this.smiManageQuery.Text = "Manage Query";
            this.smiManageQuery.Click += new System.EventHandler(this.smiManageQuery_Click);
            // 
            // smiRemoveQuery
            // 
            this.smiRemoveQuery.Name = "smiRemoveQuery";
            this.smiRemoveQuery.Size = new System.Drawing.Size(237, 22);
            this.smiRemoveQuery.Text = "Remove Query";
            this.smiRemoveQuery.Click += new System.EventHandler(this.smiRemoveQuery_Click);
            // 
            // smiDuplicateQuery
            // 
            this.smiDuplicateQuery.Name = "smiDuplicateQuery";
            this.smiDuplicateQuery.Size = new System.Drawing.Size(237, 22);
            this.smiDuplicateQuery.Text = "Duplicate Query";
            this.smiDuplicateQuery.Click += new System.EventHandler(this.smiDuplicateQuery_Click);
            // 
            // sepAction2
            // 
            this.sepAction2.Name = "sepAction2";
            this.sepAction2.Size = new System.Drawing.Size(234, 6);
            // 
            // smiRunExecutable
            // 
            this.smiRunExecutable.Name = "smiRunExecutable";
            this.smiRunExecutable.Size = new System.Drawing.Size(237, 22);
            this.smiRunExecutable.Text = "Run Executable";
            this.smiRunExecutable.Click += new System.EventHandler(this.smiRunExecutable_Click);
            // 
            // smiOpenFile
            // 
            this.smiOpenFile.Name = "smiOpenFile";
            this.smiOpenFile.Size = new System.Drawing.Size(237, 22);
            this.smiOpenFile.Text = "Open File";
            this.smiOpenFile.Click += new System.EventHandler(this.smiOpenFile_Click);
            // 
            // smiOpenFolder
            // 
            this.smiOpenFolder.Name = "smiOpenFolder";
            this.smiOpenFolder.Size = new System.Drawing.Size(237, 22);
            this.smiOpenFolder.Text = "Open Folder in Explorer";
            this.smiOpenFolder.Click += new System.EventHandler(this.smiOpenFolder_Click);
            // 
            // smiServiceHandling
            // 
            this.smiServiceHandling.Name = "smiServiceHandling";
            this.smiServiceHandling.Size = new System.Drawing.Size(237, 22);
            this.smiServiceHandling.Text = "Service Handling";
            this.smiServiceHandling.Click += new System.EventHandler(this.smiServiceHandling_Click);
            // 
            // smiEditAppConfigFiles
            // 
            this.smiEditAppConfigFiles.Name = "smiEditAppConfigFiles";
            this.smiEditAppConfigFiles.Size = new System.Drawing.Size(237, 22);
            this.smiEditAppConfigFiles.Text = "Edit App.config file";
            // 
            // smiStartScanDevelopment
            // 
            this.smiStartScanDevelopment.Name = "smiStartScanDevelopment";
            this.smiStartScanDevelopment.Size = new System.Drawing.Size(237, 22);
            this.smiStartScanDevelopment.Text = "Start Scan Development";
            this.smiStartScanDevelopment.Click += new System.EventHandler(this.smiStartScanDevelopment_Click);
            // 
            // smiRelinkCustomProject
            // 
            this.smiRelinkCustomProject.Name = "smiRelinkCustomProject";
            this.smiRelinkCustomProject.Size = new System.Drawing.Size(237, 22);
            this.smiRelinkCustomProject.Text = "Relink Custom Project";
            this.smiRelinkCustomProject.Click += new System.EventHandler(this.smiRelinkCustomProject_Click);
            // 
            // smiStartWMSDevelopment
            // 
            this.smiStartWMSDevelopment.Name = "smiStartWMSDevelopment";
            this.smiStartWMSDevelopment.ShortcutKeyDisplayString = "F11";
            this.smiStartWMSDevelopment.Size = new System.Drawing.Size(237, 22);
            this.smiStartWMSDevelopment.Text = "Start WMS Development";
            this.smiStartWMSDevelopment.Click += new System.EventHandler(this.smiStartWMSDevelopment_Click);
            // 
            // mmiDbSetup
            // 
            this.mmiDbSetup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.smiResetManagerPassword,
            this.smiSetLowPasswordPolicy,
            this.smiSetLanguageToEnglish,
            this.smiSwitchOffLicenseInfo,
            this.sepDbSetup,
            this.smiChangeSpecialSettingsOnWMS,
            this.smiAddOnHandling,
            this.smiGenerateConnectionString});
            this.mmiDbSetup.Name = "mmiDbSetup";
            this.mmiDbSetup.Size = new System.Drawing.Size(67, 23);
            this.mmiDbSetup.Text = "DB Setup";
            this.mmiDbSetup.Visible = false;
            // 
            // smiResetManagerPassword
            // 
            this.smiResetManagerPassword.Name = "smiResetManagerPassword";
            this.smiResetManagerPassword.Size = new System.Drawing.Size(253, 22);
            this.smiResetManagerPassword.Text = "Reset Manager Password";
            this.smiResetManagerPassword.Click += new System.EventHandler(this.smiResetManagerPassword_Click);
            // 
            // smiSetLowPasswordPolicy
            // 
            this.smiSetLowPasswordPolicy.Name = "smiSetLowPasswordPolicy";
            this.smiSetLowPasswordPolicy.Size = new System.Drawing.Size(253, 22);
            this.smiSetLowPasswordPolicy.Text = "Set Low Password Policy";
            this.smiSetLowPasswordPolicy.Click += new System.EventHandler(this.smiSetLowPasswordPolicy_Click);
            // 
            // smiSetLanguageToEnglish
            // 
            this.smiSetLanguageToEnglish.Name = "smiSetLanguageToEnglish";
            this.smiSetLanguageToEnglish.Size = new System.Drawing.Size(253, 22);
            this.smiSetLanguageToEnglish.Text = "Set Language to English";
            this.smiSetLanguageToEnglish.Click += new System.EventHandler(this.smiSetLanguageToEnglish_Click);
            // 
            // smiSwitchOffLicenseInfo
            // 
            this.smiSwitchOffLicenseInfo.Name = "smiSwitchOffLicenseInfo";
            this.smiSwitchOffLicenseInfo.Size = new System.Drawing.Size(253, 22);
            this.smiSwitchOffLicenseInfo.Text = "Switch off License Info for S-Users";
            this.smiSwitchOffLicenseInfo.Click += new System.EventHandler(this.smiSwitchOffLicenseInfo_Click);
            // 
            // sepDbSetup
            // 
            this.sepDbSetup.Name = "sepDbSetup";
            this.sepDbSetup.Size = new System.Drawing.Size(250, 6);
            // 
            // smiChangeSpecialSettingsOnWMS
            // 
            this.smiChangeSpecialSettingsOnWMS.Name = "smiChangeSpecialSettingsOnWMS";
            this.smiChangeSpecialSettingsOnWMS.Size = new System.Drawing.Size(253, 22);
            this.smiChangeSpecialSettingsOnWMS.Text = "Change Special Settings on WMS";
            this.smiChangeSpecialSettingsOnWMS.Click += new System.EventHandler(this.smiChangeSpecialSettingsOnWMS_Click);
            // 
            // smiAddOnHandling
            // 
            this.smiAddOnHandling.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.smiRemoveAddOn,
            this.smiSetAddOnToManualStart});
            this.smiAddOnHandling.Name = "smiAddOnHandling";
            this.smiAddOnHandling.Size = new System.Drawing.Size(253, 22);
            this.smiAddOnHandling.Text = "AddOn Handling";
            // 
            // smiRemoveAddOn
            // 
            this.smiRemoveAddOn.Name = "smiRemoveAddOn";
            this.smiRemoveAddOn.Size = new System.Drawing.Size(215, 22);
            this.smiRemoveAddOn.Text = "Remove AddOn";
            this.smiRemoveAddOn.Click += new System.EventHandler(this.smiRemoveAddOn_Click);
            // 
            // smiSetAddOnToManualStart
            // 
            this.smiSetAddOnToManualStart.Name = "smiSetAddOnToManualStart";
            this.smiSetAddOnToManualStart.Size = new System.Drawing.Size(215, 22);
            this.smiSetAddOnToManualStart.Text = "Set AddOn to Manual Start";
            this.smiSetAddOnToManualStart.Click += new System.EventHandler(this.smiSetAddOnToManualStart_Click);
            // 
            // smiGenerateConnectionString
            // 
            this.smiGenerateConnectionString.Name = "smiGenerateConnectionString";
            this.smiGenerateConnectionString.Size = new System.Drawing.Size(253, 22);
            this.smiGenerateConnectionString.Text = "Generate Connection String";
            this.smiGenerateConnectionString.Click += new System.EventHandler(this.smiGenerateConnectionString_Click);
            // 
            // mmtxtSboDb
            // 
            this.mmtxtSboDb.BackColor = System.Drawing.SystemColors.Info;
            this.mmtxtSboDb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mmtxtSboDb.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.mmtxtSboDb.Name = "mmtxtSboDb";
            this.mmtxtSboDb.ReadOnly = true;
            this.mmtxtSboDb.Size = new System.Drawing.Size(100, 23);
            this.mmtxtSboDb.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mmtxtSboDb.Visible = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.mainMenuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mainMenuStrip;
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "MainForm";
            this.Text = "Elderix IT Support Information Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.Controls.SetChildIndex(this.mainMenuStrip, 0);
            this.Controls.SetChildIndex(this.splitContainer, 0);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvNodeData)).EndInit();
            this.cMenuOnTreeView.ResumeLayout(false);
            this.cMenuOnGridView.ResumeLayout(false);
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
