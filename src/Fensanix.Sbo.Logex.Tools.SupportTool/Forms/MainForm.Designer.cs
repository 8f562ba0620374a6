namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    partial class MainForm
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

            if (disposing)
            {
                TabColSelectorForm.TriggerFormInstanceWithObjectUpdate = null;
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
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.tvData = new Fensanix.Foundation.WinGui.Sbo.TreeView();
            this.cMenuOnTreeView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmiTvSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvCollapse = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvExpand = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvRelogin = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvAddOrEditSomething = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvHideSomething = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvCollectSupportData = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvActivateDevMode = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvCheckForUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvTopLeftPosition = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvResetManagerPwd = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvSetLowPasswordPolicy = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvSetLanguageToEnglish = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvSwitchOffLicenseInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmiTvChangeSpecialSettingsOnWms = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvGenerateConnectionString = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvChangeLogLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvSboDbSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.cmiTvCheckWorkflowScripts = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvBuildWorkflowStruct = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvCheckWMSStoredProcedures = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmiTvRelinkCustomProject = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvDuplicateQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiTvStartDevelopment = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiGvSetupSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.imgForTreeView = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.cMenuOnTreeView.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.tvData);
            // 
            // tvData
            // 
            this.tvData.BackColor = System.Drawing.SystemColors.Control;
            this.tvData.ContextMenuStrip = this.cMenuOnTreeView;
            this.tvData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvData.ForeColor = System.Drawing.Color.Black;
            this.tvData.ImageIndex = 0;
            this.tvData.ImageList = this.imgForTreeView;
            this.tvData.Location = new System.Drawing.Point(0, 0);
            this.tvData.Name = "tvData";
            this.tvData.SelectedImageIndex = 0;
            this.tvData.ShowLines = false;
            this.tvData.Size = new System.Drawing.Size(455, 439);
            this.tvData.TabIndex = 1;
            this.tvData.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvData_BeforeExpand);
            this.tvData.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvData_AfterSelect);
            this.tvData.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvData_NodeMouseDoubleClick);
            this.tvData.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvData_NodeMouseClick);
            this.tvData.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvData_KeyDown);
            // 
            // cMenuOnTreeView
            // 
            this.cMenuOnTreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiTvSetup,
            this.cmiTvCollapse,
            this.cmiTvExpand,
            this.cmiTvCollapseAll,
            this.cmiTvRelogin,
            this.cmiTvAddOrEditSomething,
            this.cmiTvHideSomething,
            this.cmiTvCollectSupportData,
            this.cmiTvActivateDevMode,
            this.cmiTvCheckForUpdate,
            this.cmiTvTopLeftPosition,
            this.cmiTvResetManagerPwd,
            this.cmiTvSetLowPasswordPolicy,
            this.cmiTvSetLanguageToEnglish,
            this.cmiTvSwitchOffLicenseInfo,
            this.toolStripSeparator1,
            this.cmiTvChangeSpecialSettingsOnWms,
            this.cmiTvGenerateConnectionString,
            this.cmiTvChangeLogLevel,
            this.cmiTvSboDbSeparator,
            this.cmiTvCheckWorkflowScripts,
            this.cmiTvBuildWorkflowStruct,
            this.cmiTvCheckWMSStoredProcedures,
            this.cmiTvSep1,
            this.cmiTvRelinkCustomProject,
            this.cmiTvDuplicateQuery,
            this.cmiTvStartDevelopment});
            this.cMenuOnTreeView.Name = "cMenuOnTreeView";
            this.cMenuOnTreeView.Size = new System.Drawing.Size(255, 456);
            // 
            // cmiTvSetup
            // 
            this.cmiTvSetup.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.gear_16x16;
            this.cmiTvSetup.Name = "cmiTvSetup";
            this.cmiTvSetup.Size = new System.Drawing.Size(254, 22);
            this.cmiTvSetup.Text = "Setup...";
            this.cmiTvSetup.Visible = false;
            this.cmiTvSetup.Click += new System.EventHandler(this.cmiTvAddOrEditSomething_Click);
            // 
            // cmiTvCollapse
            // 
            this.cmiTvCollapse.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.Collapse_16x16;
            this.cmiTvCollapse.Name = "cmiTvCollapse";
            this.cmiTvCollapse.Size = new System.Drawing.Size(254, 22);
            this.cmiTvCollapse.Text = "Collapse node";
            this.cmiTvCollapse.Click += new System.EventHandler(this.cmiTvCollapse_Click);
            // 
            // cmiTvExpand
            // 
            this.cmiTvExpand.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.Expand_16x16;
            this.cmiTvExpand.Name = "cmiTvExpand";
            this.cmiTvExpand.Size = new System.Drawing.Size(254, 22);
            this.cmiTvExpand.Text = "Expand node";
            this.cmiTvExpand.Click += new System.EventHandler(this.cmiTvExpand_Click);
            // 
            // cmiTvCollapseAll
            // 
            this.cmiTvCollapseAll.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.CollapseAll_16x16;
            this.cmiTvCollapseAll.Name = "cmiTvCollapseAll";
            this.cmiTvCollapseAll.Size = new System.Drawing.Size(254, 22);
            this.cmiTvCollapseAll.Text = "Collapse all";
            this.cmiTvCollapseAll.Click += new System.EventHandler(this.cmiTvCollapseAll_Click);
            // 
            // cmiTvRelogin
            // 
            this.cmiTvRelogin.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.Refresh_16x16;
            this.cmiTvRelogin.Name = "cmiTvRelogin";
            this.cmiTvRelogin.Size = new System.Drawing.Size(254, 22);
            this.cmiTvRelogin.Text = "Reload / Re-login";
            this.cmiTvRelogin.Click += new System.EventHandler(this.cmiTvRelogin_Click);
            // 
            // cmiTvAddOrEditSomething
            // 
            this.cmiTvAddOrEditSomething.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.Refresh_16x16;
            this.cmiTvAddOrEditSomething.Name = "cmiTvAddOrEditSomething";
            this.cmiTvAddOrEditSomething.Size = new System.Drawing.Size(254, 22);
            this.cmiTvAddOrEditSomething.Text = "Add or edit something...";
            this.cmiTvAddOrEditSomething.Visible = false;
            this.cmiTvAddOrEditSomething.Click += new System.EventHandler(this.cmiTvAddOrEditSomething_Click);
            // 
            // cmiTvHideSomething
            // 
            this.cmiTvHideSomething.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.Hide_16x16;
            this.cmiTvHideSomething.Name = "cmiTvHideSomething";
            this.cmiTvHideSomething.Size = new System.Drawing.Size(254, 22);
            this.cmiTvHideSomething.Text = "Hide something...";
            this.cmiTvHideSomething.Visible = false;
            this.cmiTvHideSomething.Click += new System.EventHandler(this.cmiTvAddOrEditSomething_Click);
            // 
            // cmiTvCollectSupportData
            // 
            this.cmiTvCollectSupportData.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.Save_16x16;
            this.cmiTvCollectSupportData.Name = "cmiTvCollectSupportData";
            this.cmiTvCollectSupportData.Size = new System.Drawing.Size(254, 22);
            this.cmiTvCollectSupportData.Text = "Collect Support Data...";
            this.cmiTvCollectSupportData.Visible = false;
            this.cmiTvCollectSupportData.Click += new System.EventHandler(this.cmiGvCollectSupportData_Click);
            // 
            // cmiTvActivateDevMode
            // 
            this.cmiTvActivateDevMode.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.Programming_16x16;
            this.cmiTvActivateDevMode.Name = "cmiTvActivateDevMode";
            this.cmiTvActivateDevMode.Size = new System.Drawing.Size(254, 22);
            this.cmiTvActivateDevMode.Text = "Activate Developer Mode...";
            this.cmiTvActivateDevMode.Visible = false;
            this.cmiTvActivateDevMode.Click += new System.EventHandler(this.smiActivateDevMode_Click);
            // 
            // cmiTvCheckForUpdate
            // 
            this.cmiTvCheckForUpdate.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.Info_16x16;
            this.cmiTvCheckForUpdate.Name = "cmiTvCheckForUpdate";
            this.cmiTvCheckForUpdate.Size = new System.Drawing.Size(254, 22);
            this.cmiTvCheckForUpdate.Text = "Check for update...";
            this.cmiTvCheckForUpdate.Click += new System.EventHandler(this.smiCheckForUpdate_Click);
            // 
            // cmiTvTopLeftPosition
            // 
            this.cmiTvTopLeftPosition.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.SupportToolIcon;
            this.cmiTvTopLeftPosition.Name = "cmiTvTopLeftPosition";
            this.cmiTvTopLeftPosition.Size = new System.Drawing.Size(254, 22);
            this.cmiTvTopLeftPosition.Text = "Support Tool top left position";
            this.cmiTvTopLeftPosition.Click += new System.EventHandler(this.smiTopLeftPosition_Click);
            // 
            // cmiTvResetManagerPwd
            // 
            this.cmiTvResetManagerPwd.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.System_16X16;
            this.cmiTvResetManagerPwd.Name = "cmiTvResetManagerPwd";
            this.cmiTvResetManagerPwd.Size = new System.Drawing.Size(254, 22);
            this.cmiTvResetManagerPwd.Text = "Reset Manager password...";
            this.cmiTvResetManagerPwd.Visible = false;
            this.cmiTvResetManagerPwd.Click += new System.EventHandler(this.cmiGvResetManPwd_Click);
            // 
            // cmiTvSetLowPasswordPolicy
            // 
            this.cmiTvSetLowPasswordPolicy.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.System_16X16;
            this.cmiTvSetLowPasswordPolicy.Name = "cmiTvSetLowPasswordPolicy";
            this.cmiTvSetLowPasswordPolicy.Size = new System.Drawing.Size(254, 22);
            this.cmiTvSetLowPasswordPolicy.Text = "Set low password policy...";
            this.cmiTvSetLowPasswordPolicy.Visible = false;
            this.cmiTvSetLowPasswordPolicy.Click += new System.EventHandler(this.cmiGvSetLowPwdPolicy_Click);
            // 
            // cmiTvSetLanguageToEnglish
            // 
            this.cmiTvSetLanguageToEnglish.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.Globe_16X16;
            this.cmiTvSetLanguageToEnglish.Name = "cmiTvSetLanguageToEnglish";
            this.cmiTvSetLanguageToEnglish.Size = new System.Drawing.Size(254, 22);
            this.cmiTvSetLanguageToEnglish.Text = "Set user language to English...";
            this.cmiTvSetLanguageToEnglish.Visible = false;
            this.cmiTvSetLanguageToEnglish.Click += new System.EventHandler(this.cmiGvSetLanguage_Click);
            // 
            // cmiTvSwitchOffLicenseInfo
            // 
            this.cmiTvSwitchOffLicenseInfo.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.Erase_16X16;
            this.cmiTvSwitchOffLicenseInfo.Name = "cmiTvSwitchOffLicenseInfo";
            this.cmiTvSwitchOffLicenseInfo.Size = new System.Drawing.Size(254, 22);
            this.cmiTvSwitchOffLicenseInfo.Text = "Switch Off License information...";
            this.cmiTvSwitchOffLicenseInfo.Click += new System.EventHandler(this.smiSwitchOffLicenseInfo_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(251, 6);
            // 
            // cmiTvChangeSpecialSettingsOnWms
            // 
            this.cmiTvChangeSpecialSettingsOnWms.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.System_16X16;
            this.cmiTvChangeSpecialSettingsOnWms.Name = "cmiTvChangeSpecialSettingsOnWms";
            this.cmiTvChangeSpecialSettingsOnWms.Size = new System.Drawing.Size(254, 22);
            this.cmiTvChangeSpecialSettingsOnWms.Text = "Change special settings on WMS...";
            this.cmiTvChangeSpecialSettingsOnWms.Visible = false;
            this.cmiTvChangeSpecialSettingsOnWms.Click += new System.EventHandler(this.cmiGvChangeWmsSettings_Click);
            // 
            // cmiTvGenerateConnectionString
            // 
            this.cmiTvGenerateConnectionString.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.SystemSettings_16X16;
            this.cmiTvGenerateConnectionString.Name = "cmiTvGenerateConnectionString";
            this.cmiTvGenerateConnectionString.Size = new System.Drawing.Size(254, 22);
            this.cmiTvGenerateConnectionString.Text = "Generate connection string...";
            this.cmiTvGenerateConnectionString.Visible = false;
            this.cmiTvGenerateConnectionString.Click += new System.EventHandler(this.cmiGvGenerateConnectionString_Click);
            // 
            // cmiTvChangeLogLevel
            // 
            this.cmiTvChangeLogLevel.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.Activation_16X16;
            this.cmiTvChangeLogLevel.Name = "cmiTvChangeLogLevel";
            this.cmiTvChangeLogLevel.Size = new System.Drawing.Size(254, 22);
            this.cmiTvChangeLogLevel.Text = "Set LogLevel...";
            this.cmiTvChangeLogLevel.Visible = false;
            this.cmiTvChangeLogLevel.Click += new System.EventHandler(this.cmiTvChangeLogLevel_Click);
            // 
            // cmiTvSboDbSeparator
            // 
            this.cmiTvSboDbSeparator.Name = "cmiTvSboDbSeparator";
            this.cmiTvSboDbSeparator.Size = new System.Drawing.Size(251, 6);
            // 
            // cmiTvCheckWorkflowScripts
            // 
            this.cmiTvCheckWorkflowScripts.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.MicrosoftOffice_16X16;
            this.cmiTvCheckWorkflowScripts.Name = "cmiTvCheckWorkflowScripts";
            this.cmiTvCheckWorkflowScripts.Size = new System.Drawing.Size(254, 22);
            this.cmiTvCheckWorkflowScripts.Text = "Test workflow scripts for WMS database";
            this.cmiTvCheckWorkflowScripts.Visible = false;
            this.cmiTvCheckWorkflowScripts.Click += new System.EventHandler(this.cmiGvCheckWorkflowScripts_Click);
            // 
            // cmiTvBuildWorkflowStruct
            // 
            this.cmiTvBuildWorkflowStruct.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.Map_16X16;
            this.cmiTvBuildWorkflowStruct.Name = "cmiTvBuildWorkflowStruct";
            this.cmiTvBuildWorkflowStruct.Size = new System.Drawing.Size(254, 22);
            this.cmiTvBuildWorkflowStruct.Text = "Save workflow structure for WMS database";
            this.cmiTvBuildWorkflowStruct.Visible = false;
            this.cmiTvBuildWorkflowStruct.Click += new System.EventHandler(this.cmiGvBuildWorkflowStruct_Click);
            // 
            // cmiTvCheckWMSStoredProcedures
            // 
            this.cmiTvCheckWMSStoredProcedures.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.MicrosoftOffice_16X16;
            this.cmiTvCheckWMSStoredProcedures.Name = "cmiTvCheckWMSStoredProcedures";
            this.cmiTvCheckWMSStoredProcedures.Size = new System.Drawing.Size(254, 22);
            this.cmiTvCheckWMSStoredProcedures.Text = "Re-install WMS stored procedures...";
            this.cmiTvCheckWMSStoredProcedures.Visible = false;
            this.cmiTvCheckWMSStoredProcedures.Click += new System.EventHandler(this.cmiGvCheckWMSStoredProcedures_Click);
            // 
            // cmiTvSep1
            // 
            this.cmiTvSep1.Name = "cmiTvSep1";
            this.cmiTvSep1.Size = new System.Drawing.Size(251, 6);
            this.cmiTvSep1.Visible = false;
            // 
            // cmiTvRelinkCustomProject
            // 
            this.cmiTvRelinkCustomProject.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.Link_16X16;
            this.cmiTvRelinkCustomProject.Name = "cmiTvRelinkCustomProject";
            this.cmiTvRelinkCustomProject.Size = new System.Drawing.Size(254, 22);
            this.cmiTvRelinkCustomProject.Text = "Relink project...";
            this.cmiTvRelinkCustomProject.Visible = false;
            this.cmiTvRelinkCustomProject.Click += new System.EventHandler(this.cmiGvRelinkCustomProject_Click);
            // 
            // cmiTvDuplicateQuery
            // 
            this.cmiTvDuplicateQuery.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.Add_16x16;
            this.cmiTvDuplicateQuery.Name = "cmiTvDuplicateQuery";
            this.cmiTvDuplicateQuery.Size = new System.Drawing.Size(254, 22);
            this.cmiTvDuplicateQuery.Text = "Save a duplicate of query...";
            this.cmiTvDuplicateQuery.Visible = false;
            this.cmiTvDuplicateQuery.Click += new System.EventHandler(this.cmiGvDuplicateQuery_Click);
            // 
            // cmiTvStartDevelopment
            // 
            this.cmiTvStartDevelopment.Image = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.Network_16X16;
            this.cmiTvStartDevelopment.Name = "cmiTvStartDevelopment";
            this.cmiTvStartDevelopment.Size = new System.Drawing.Size(254, 22);
            this.cmiTvStartDevelopment.Text = "Start Development with this source";
            this.cmiTvStartDevelopment.Visible = false;
            this.cmiTvStartDevelopment.Click += new System.EventHandler(this.smiStartWMSDevelopment_Click);
            // 
            // cmiGvSetupSep1
            // 
            this.cmiGvSetupSep1.Name = "cmiGvSetupSep1";
            this.cmiGvSetupSep1.Size = new System.Drawing.Size(193, 6);
            // 
            // imgForTreeView
            // 
            this.imgForTreeView.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
            this.imgForTreeView.ImageSize = new System.Drawing.Size(16, 16);
            this.imgForTreeView.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(714, 439);
            this.Controls.Add(this.splitContainer);
            this.Icon = global::Fensanix.Sbo.Logex.Tools.SupportTool.Properties.Resources.SupportToolIcon;
            this.MinimumSize = new System.Drawing.Size(290, 350);
            this.Name = "MainForm";
            this.Load += new System.EventHandler(this.MainForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.cMenuOnTreeView.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer;
        private Fensanix.Foundation.WinGui.Sbo.TreeView tvData;
        private Fensanix.Foundation.WinGui.Sbo.DataGridView dgvNodeData;
        private System.Windows.Forms.ContextMenuStrip cMenuOnTreeView;
        private System.Windows.Forms.ToolStripMenuItem cmiTvCollapse;
        private System.Windows.Forms.ToolStripMenuItem cmiTvExpand;
        private System.Windows.Forms.ToolStripMenuItem cmiTvRelogin;
        private System.Windows.Forms.ProgressBar pbBuildTree;
        private System.Windows.Forms.ToolStripMenuItem cmiTvCollapseAll;
        private System.Windows.Forms.ContextMenuStrip cMenuOnGridView;
        private System.Windows.Forms.ToolStripMenuItem cmiGvRefresh;
        private System.Windows.Forms.ToolStripMenuItem cmiGvHideColumn;
        private System.Windows.Forms.ToolStripMenuItem cmiGvSetup;
        private System.Windows.Forms.ToolStripMenuItem cmiGvResetManPwd;
        private System.Windows.Forms.ImageList imgForTreeView;
        private System.Windows.Forms.ToolStripMenuItem cmiGvChangeWmsSettings;
        private System.Windows.Forms.ToolStripMenuItem cmiGvSetLowPwdPolicy;
        private System.Windows.Forms.ToolStripMenuItem cmiGvCollectSupportData;
        private System.Windows.Forms.ToolStripMenuItem cmiGvShowAllColumns;
        private System.Windows.Forms.ToolStripMenuItem cmiTvAddOrEditSomething;
        private System.Windows.Forms.ToolStripMenuItem cmiTvHideSomething;
        private System.Windows.Forms.ToolStripMenuItem cmiGvSetFilter;
        private System.Windows.Forms.ToolStripMenuItem cmiGvColumnAutoSize;
        private System.Windows.Forms.ToolStripMenuItem cmiGvOpenExplorer;
        private System.Windows.Forms.ToolStripMenuItem cmiGvKeepSelectedColumns;
        
        private System.Windows.Forms.ToolStripMenuItem cmiGvSetLanguage;
        private System.Windows.Forms.ToolStripMenuItem cmiGvClearFilter;
        private System.Windows.Forms.ToolStripMenuItem cmiTvCollectSupportData;
        private System.Windows.Forms.ToolStripMenuItem cmiGvOpenFile;
        private System.Windows.Forms.ToolStripMenuItem cmiTvActivateDevMode;
        private System.Windows.Forms.Timer timerToClose;
        private System.Windows.Forms.ToolStripMenuItem cmiTvCheckForUpdate;
        private System.Windows.Forms.ToolStripMenuItem cmiGvServiceHandling;
        private System.Windows.Forms.ToolStripMenuItem cmiTvTopLeftPosition;
        private System.Windows.Forms.Timer timerToUpdate;
        private System.Windows.Forms.ToolStripMenuItem cmiGvAddOnHandling;
        private System.Windows.Forms.ToolStripMenuItem cmiGvRemoveAddOn;
        private System.Windows.Forms.ToolStripMenuItem cmiGvSetAddOnToManualStart;
        private System.Windows.Forms.ToolStripMenuItem cmiGvGenerateConnectionString;
        private System.Windows.Forms.MenuStrip mainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem mmiApplication;
        private System.Windows.Forms.ToolStripMenuItem smiRelogin;
        private System.Windows.Forms.ToolStripMenuItem smiActivateDevMode;
        private System.Windows.Forms.ToolStripMenuItem smiCheckForUpdate;
        private System.Windows.Forms.ToolStripMenuItem smiExit;
        private System.Windows.Forms.ToolStripMenuItem mmiGridView;
        private System.Windows.Forms.ToolStripMenuItem smiRefresh;
        private System.Windows.Forms.ToolStripMenuItem mmiAction;
        private System.Windows.Forms.ToolStripMenuItem mmiDbSetup;
        private System.Windows.Forms.ToolStripMenuItem smiTopLeftPosition;
        private System.Windows.Forms.ToolStripMenuItem smiAutosizeAllColumns;
        private System.Windows.Forms.ToolStripMenuItem smiShowAllColumns;
        private System.Windows.Forms.ToolStripMenuItem smiSetFilter;
        private System.Windows.Forms.ToolStripMenuItem smiClearFilter;
        private System.Windows.Forms.ToolStripMenuItem smiCollectSupportData;
        private System.Windows.Forms.ToolStripMenuItem smiAdd;
        private System.Windows.Forms.ToolStripMenuItem smiHide;
        private System.Windows.Forms.ToolStripMenuItem smiRunExecutable;
        private System.Windows.Forms.ToolStripMenuItem smiOpenFile;
        private System.Windows.Forms.ToolStripMenuItem smiOpenFolder;
        private System.Windows.Forms.ToolStripMenuItem smiServiceHandling;
        private System.Windows.Forms.ToolStripMenuItem smiResetManagerPassword;
        private System.Windows.Forms.ToolStripMenuItem smiSetLowPasswordPolicy;
        private System.Windows.Forms.ToolStripMenuItem smiSetLanguageToEnglish;
        private System.Windows.Forms.ToolStripMenuItem smiChangeSpecialSettingsOnWMS;
        private System.Windows.Forms.ToolStripMenuItem smiAddOnHandling;
        private System.Windows.Forms.ToolStripMenuItem smiRemoveAddOn;
        private System.Windows.Forms.ToolStripMenuItem smiSetAddOnToManualStart;
        private System.Windows.Forms.ToolStripMenuItem smiGenerateConnectionString;
        private System.Windows.Forms.ToolStripTextBox mmtxtSboDb;
        private System.Windows.Forms.ToolStripSeparator sepGridView;
        private System.Windows.Forms.ToolStripSeparator sepAction1;
        private System.Windows.Forms.ToolStripSeparator sepAction2;
        private System.Windows.Forms.ToolStripSeparator sepDbSetup;
        private System.Windows.Forms.ToolStripSeparator sepApp;
        private System.Windows.Forms.ToolStripMenuItem cmiGvEditAppConfigs;
        private System.Windows.Forms.ToolStripMenuItem cmiGvEditAppConfigFile;
        private System.Windows.Forms.ToolStripSeparator cmiGvSetupSep1;
        private System.Windows.Forms.ToolStripMenuItem smiEditAppConfigFiles;
        private System.Windows.Forms.ToolStripSeparator sepAction0;
        private System.Windows.Forms.ToolStripMenuItem smiLicenceServerTester;
        private System.Windows.Forms.ToolStripMenuItem smiCompareDBs;
        private System.Windows.Forms.ToolStripMenuItem smiStartScanDevelopment;
        private System.Windows.Forms.ToolStripMenuItem cmiGvRelinkCustomProject;
        private System.Windows.Forms.ToolStripMenuItem smiRelinkCustomProject;
        private System.Windows.Forms.ToolStripMenuItem cmiTvRelinkCustomProject;
        private System.Windows.Forms.ToolStripMenuItem cmiTvDuplicateQuery;
        private System.Windows.Forms.ToolStripMenuItem smiDuplicateQuery;
        private System.Windows.Forms.ToolStripMenuItem smiManageQuery;
        private System.Windows.Forms.ToolStripMenuItem smiAddQuery;
        private System.Windows.Forms.ToolStripMenuItem smiRemoveQuery;
        private System.Windows.Forms.ToolStripSeparator cmiGvSep1;
        private System.Windows.Forms.ToolStripMenuItem cmiGvAddQuery;
        private System.Windows.Forms.ToolStripMenuItem cmiGvShowQueryDetails;
        private System.Windows.Forms.ToolStripMenuItem cmiGvManageQuery;
        private System.Windows.Forms.ToolStripMenuItem cmiGvRemoveQuery;
        private System.Windows.Forms.ToolStripMenuItem cmiGvDuplicateQuery;
        private System.Windows.Forms.ToolStripMenuItem cmiTvSetup;
        private System.Windows.Forms.ToolStripMenuItem cmiTvResetManagerPwd;
        private System.Windows.Forms.ToolStripMenuItem cmiGvSwitchOffLicenseInfo;
        private System.Windows.Forms.ToolStripMenuItem smiSwitchOffLicenseInfo;
        private System.Windows.Forms.ToolStripMenuItem cmiTvSwitchOffLicenseInfo;
        private System.Windows.Forms.ToolStripMenuItem cmiTvSetLowPasswordPolicy;
        private System.Windows.Forms.ToolStripMenuItem cmiTvSetLanguageToEnglish;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem cmiTvChangeSpecialSettingsOnWms;
        private System.Windows.Forms.ToolStripMenuItem cmiTvGenerateConnectionString;
        private System.Windows.Forms.ToolStripMenuItem smiCheckWorkflowScripts;
        private System.Windows.Forms.ToolStripMenuItem smiBuildWorkflowStruct;
        private System.Windows.Forms.ToolStripSeparator cmiTvSboDbSeparator;
        private System.Windows.Forms.ToolStripMenuItem cmiTvCheckWorkflowScripts;
        private System.Windows.Forms.ToolStripMenuItem cmiTvBuildWorkflowStruct;
        private System.Windows.Forms.ToolStripSeparator cmiGvSep0;
        private System.Windows.Forms.ToolStripMenuItem cmiGvCheckWorkflowScripts;
        private System.Windows.Forms.ToolStripMenuItem cmiGvBuildWorkflowStruct;
        private System.Windows.Forms.ToolStripSeparator cmiTvSep1;
        private System.Windows.Forms.ToolStripMenuItem cmiTvChangeLogLevel;
        private System.Windows.Forms.ToolStripMenuItem cmiGvChangeLogLevel;
        private System.Windows.Forms.ToolStripMenuItem smiChangeLogLevel;
        private System.Windows.Forms.ToolStripMenuItem smiStartWMSDevelopment;
        private System.Windows.Forms.ToolStripMenuItem cmiTvStartDevelopment;
        private System.Windows.Forms.ToolStripMenuItem smiCheckWMSStoredProcedures;
        private System.Windows.Forms.ToolStripMenuItem cmiTvCheckWMSStoredProcedures;
        private System.Windows.Forms.ToolStripMenuItem cmiGvCheckWMSStoredProcedures;
        private System.Windows.Forms.ToolStripMenuItem cmiGvAddFolderToWatchedGroup;
    }
}
