namespace Fensanix.Foundation.Sbo.AddOnInstaller
{
    partial class BaseInstallerForm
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseInstallerForm));
            this.m_folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.m_pnlInstall = new System.Windows.Forms.Panel();
            this.m_btnBrowseForInstallFolder = new System.Windows.Forms.Button();
            this.m_lblInstallFolder = new System.Windows.Forms.Label();
            this.m_txtInstallFolder = new System.Windows.Forms.TextBox();
            this.m_pnlButtons = new System.Windows.Forms.Panel();
            this.m_btnFinish = new System.Windows.Forms.Button();
            this.m_btnNext = new System.Windows.Forms.Button();
            this.m_pnlProgress = new System.Windows.Forms.Panel();
            this.m_txtProgressLog = new System.Windows.Forms.TextBox();
            this.m_pnlUnInstall = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.m_txtUnInstallFolder = new System.Windows.Forms.TextBox();
            this.m_pnlHeader = new System.Windows.Forms.Panel();
            this.m_lblTitle = new System.Windows.Forms.Label();
            this.m_pnlInstall.SuspendLayout();
            this.m_pnlButtons.SuspendLayout();
            this.m_pnlProgress.SuspendLayout();
            this.m_pnlUnInstall.SuspendLayout();
            this.m_pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_folderBrowserDialog
            // 
            this.m_folderBrowserDialog.Description = "Select folder to install Add-on";
            // 
            // m_pnlInstall
            // 
            this.m_pnlInstall.Controls.Add(this.m_btnBrowseForInstallFolder);
            this.m_pnlInstall.Controls.Add(this.m_lblInstallFolder);
            this.m_pnlInstall.Controls.Add(this.m_txtInstallFolder);
            this.m_pnlInstall.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_pnlInstall.Location = new System.Drawing.Point(0, 69);
            this.m_pnlInstall.Name = "m_pnlInstall";
            this.m_pnlInstall.Padding = new System.Windows.Forms.Padding(10);
            this.m_pnlInstall.Size = new System.Drawing.Size(497, 150);
            this.m_pnlInstall.TabIndex = 7;
            this.m_pnlInstall.Visible = false;
            // 
            // m_btnBrowseForInstallFolder
            // 
            this.m_btnBrowseForInstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnBrowseForInstallFolder.Location = new System.Drawing.Point(461, 13);
            this.m_btnBrowseForInstallFolder.Name = "m_btnBrowseForInstallFolder";
            this.m_btnBrowseForInstallFolder.Size = new System.Drawing.Size(24, 20);
            this.m_btnBrowseForInstallFolder.TabIndex = 6;
            this.m_btnBrowseForInstallFolder.Text = "...";
            this.m_btnBrowseForInstallFolder.Click += new System.EventHandler(this.m_btnBrowse_Click);
            // 
            // m_lblInstallFolder
            // 
            this.m_lblInstallFolder.AutoSize = true;
            this.m_lblInstallFolder.Location = new System.Drawing.Point(13, 17);
            this.m_lblInstallFolder.Margin = new System.Windows.Forms.Padding(3);
            this.m_lblInstallFolder.Name = "m_lblInstallFolder";
            this.m_lblInstallFolder.Size = new System.Drawing.Size(89, 13);
            this.m_lblInstallFolder.TabIndex = 5;
            this.m_lblInstallFolder.Text = "Installation folder:";
            // 
            // m_txtInstallFolder
            // 
            this.m_txtInstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtInstallFolder.Location = new System.Drawing.Point(108, 13);
            this.m_txtInstallFolder.Name = "m_txtInstallFolder";
            this.m_txtInstallFolder.Size = new System.Drawing.Size(354, 20);
            this.m_txtInstallFolder.TabIndex = 4;
            // 
            // m_pnlButtons
            // 
            this.m_pnlButtons.AutoSize = true;
            this.m_pnlButtons.Controls.Add(this.m_btnFinish);
            this.m_pnlButtons.Controls.Add(this.m_btnNext);
            this.m_pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_pnlButtons.Location = new System.Drawing.Point(0, 547);
            this.m_pnlButtons.Name = "m_pnlButtons";
            this.m_pnlButtons.Padding = new System.Windows.Forms.Padding(10);
            this.m_pnlButtons.Size = new System.Drawing.Size(497, 49);
            this.m_pnlButtons.TabIndex = 8;
            // 
            // m_btnFinish
            // 
            this.m_btnFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnFinish.Enabled = false;
            this.m_btnFinish.Location = new System.Drawing.Point(410, 13);
            this.m_btnFinish.Name = "m_btnFinish";
            this.m_btnFinish.Size = new System.Drawing.Size(75, 23);
            this.m_btnFinish.TabIndex = 7;
            this.m_btnFinish.Text = "Finish";
            this.m_btnFinish.UseVisualStyleBackColor = true;
            this.m_btnFinish.Click += new System.EventHandler(this.m_btnFinish_Click);
            // 
            // m_btnNext
            // 
            this.m_btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnNext.Enabled = false;
            this.m_btnNext.Location = new System.Drawing.Point(329, 13);
            this.m_btnNext.Name = "m_btnNext";
            this.m_btnNext.Size = new System.Drawing.Size(75, 23);
            this.m_btnNext.TabIndex = 6;
            this.m_btnNext.Text = "Next >";
            this.m_btnNext.UseVisualStyleBackColor = true;
            this.m_btnNext.Click += new System.EventHandler(this.m_btnNext_Click);
            // 
            // m_pnlProgress
            // 
            this.m_pnlProgress.Controls.Add(this.m_txtProgressLog);
            this.m_pnlProgress.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_pnlProgress.Location = new System.Drawing.Point(0, 219);
            this.m_pnlProgress.Name = "m_pnlProgress";
            this.m_pnlProgress.Padding = new System.Windows.Forms.Padding(10);
            this.m_pnlProgress.Size = new System.Drawing.Size(497, 150);
            this.m_pnlProgress.TabIndex = 9;
            this.m_pnlProgress.Visible = false;
            // 
            // m_txtProgressLog
            // 
            this.m_txtProgressLog.Location = new System.Drawing.Point(13, 13);
            this.m_txtProgressLog.Multiline = true;
            this.m_txtProgressLog.Name = "m_txtProgressLog";
            this.m_txtProgressLog.ReadOnly = true;
            this.m_txtProgressLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.m_txtProgressLog.Size = new System.Drawing.Size(472, 124);
            this.m_txtProgressLog.TabIndex = 0;
            this.m_txtProgressLog.WordWrap = false;
            // 
            // m_pnlUnInstall
            // 
            this.m_pnlUnInstall.Controls.Add(this.label1);
            this.m_pnlUnInstall.Controls.Add(this.m_txtUnInstallFolder);
            this.m_pnlUnInstall.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_pnlUnInstall.Location = new System.Drawing.Point(0, 369);
            this.m_pnlUnInstall.Name = "m_pnlUnInstall";
            this.m_pnlUnInstall.Padding = new System.Windows.Forms.Padding(10);
            this.m_pnlUnInstall.Size = new System.Drawing.Size(497, 150);
            this.m_pnlUnInstall.TabIndex = 10;
            this.m_pnlUnInstall.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Enabled = false;
            this.label1.Location = new System.Drawing.Point(13, 16);
            this.label1.Margin = new System.Windows.Forms.Padding(3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Installation folder:";
            // 
            // m_txtUnInstallFolder
            // 
            this.m_txtUnInstallFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtUnInstallFolder.Enabled = false;
            this.m_txtUnInstallFolder.Location = new System.Drawing.Point(108, 13);
            this.m_txtUnInstallFolder.Name = "m_txtUnInstallFolder";
            this.m_txtUnInstallFolder.Size = new System.Drawing.Size(354, 20);
            this.m_txtUnInstallFolder.TabIndex = 6;
            // 
            // m_pnlHeader
            // 
            this.m_pnlHeader.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_pnlHeader.BackgroundImage")));
            this.m_pnlHeader.Controls.Add(this.m_lblTitle);
            this.m_pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.m_pnlHeader.MaximumSize = new System.Drawing.Size(497, 69);
            this.m_pnlHeader.MinimumSize = new System.Drawing.Size(497, 69);
            this.m_pnlHeader.Name = "m_pnlHeader";
            this.m_pnlHeader.Padding = new System.Windows.Forms.Padding(10);
            this.m_pnlHeader.Size = new System.Drawing.Size(497, 69);
            this.m_pnlHeader.TabIndex = 6;
            // 
            // m_lblTitle
            // 
            this.m_lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.m_lblTitle.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblTitle.Location = new System.Drawing.Point(10, 10);
            this.m_lblTitle.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblTitle.Name = "m_lblTitle";
            this.m_lblTitle.Size = new System.Drawing.Size(409, 49);
            this.m_lblTitle.TabIndex = 5;
            this.m_lblTitle.Text = "Confirm settings";
            // 
            // BaseInstallerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(497, 596);
            this.Controls.Add(this.m_pnlUnInstall);
            this.Controls.Add(this.m_pnlProgress);
            this.Controls.Add(this.m_pnlButtons);
            this.Controls.Add(this.m_pnlInstall);
            this.Controls.Add(this.m_pnlHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(497, 25);
            this.Name = "BaseInstallerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Fensanix SAP Business One Add-on installer";
            this.m_pnlInstall.ResumeLayout(false);
            this.m_pnlInstall.PerformLayout();
            this.m_pnlButtons.ResumeLayout(false);
            this.m_pnlProgress.ResumeLayout(false);
            this.m_pnlProgress.PerformLayout();
            this.m_pnlUnInstall.ResumeLayout(false);
            this.m_pnlUnInstall.PerformLayout();
            this.m_pnlHeader.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FolderBrowserDialog m_folderBrowserDialog;
        private System.Windows.Forms.Panel m_pnlHeader;
        private System.Windows.Forms.Label m_lblTitle;
        private System.Windows.Forms.Panel m_pnlInstall;
        private System.Windows.Forms.Button m_btnBrowseForInstallFolder;
        private System.Windows.Forms.Label m_lblInstallFolder;
        private System.Windows.Forms.TextBox m_txtInstallFolder;
        private System.Windows.Forms.Panel m_pnlButtons;
        private System.Windows.Forms.Button m_btnFinish;
        private System.Windows.Forms.Button m_btnNext;
        private System.Windows.Forms.Panel m_pnlProgress;
        private System.Windows.Forms.TextBox m_txtProgressLog;
        private System.Windows.Forms.Panel m_pnlUnInstall;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox m_txtUnInstallFolder;
    }
}
