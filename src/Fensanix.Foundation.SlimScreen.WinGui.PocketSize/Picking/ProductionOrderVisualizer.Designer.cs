namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    partial class ProductionOrderVisualizer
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
            this.m_lblProductDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblDueDate = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblInputLocation = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.layPickLocAndDueDate = new System.Windows.Forms.TableLayoutPanel();
            this.m_pbStep = new System.Windows.Forms.PictureBox();
            this.m_lblBatchNum = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.layDocStat = new System.Windows.Forms.TableLayoutPanel();
            this.m_pbStarted = new Fensanix.Foundation.WinGui.PocketSize.PictureBox();
            this.m_lblDocStatus = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblDocNum = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_pnlAssembly = new System.Windows.Forms.Panel();
            this.m_pbCubes = new System.Windows.Forms.PictureBox();
            this.m_pbArrow = new System.Windows.Forms.PictureBox();
            this.m_pbCubeBlue = new System.Windows.Forms.PictureBox();
            this.m_pbCubeYellow = new System.Windows.Forms.PictureBox();
            this.m_pbCubeGreen = new System.Windows.Forms.PictureBox();
            this.layDocNum = new System.Windows.Forms.TableLayoutPanel();
            this.m_pnlBeasProduction = new System.Windows.Forms.Panel();
            this.m_pbBeas = new System.Windows.Forms.PictureBox();
            this.m_pnlDisassembly = new System.Windows.Forms.Panel();
            this.m_pbCubesD = new System.Windows.Forms.PictureBox();
            this.m_pbArrowD = new System.Windows.Forms.PictureBox();
            this.m_pbCubeBlueD = new System.Windows.Forms.PictureBox();
            this.m_pbCubeYellowD = new System.Windows.Forms.PictureBox();
            this.m_pbCubeGreenD = new System.Windows.Forms.PictureBox();
            this.layPickLocAndDueDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbStep)).BeginInit();
            this.layDocStat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbStarted)).BeginInit();
            this.m_pnlAssembly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeBlue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeYellow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeGreen)).BeginInit();
            this.layDocNum.SuspendLayout();
            this.m_pnlBeasProduction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbBeas)).BeginInit();
            this.m_pnlDisassembly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubesD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrowD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeBlueD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeYellowD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeGreenD)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblProductDescription
            // 
            this.m_lblProductDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_lblProductDescription.LocalizationKey = null;
            this.m_lblProductDescription.Location = new System.Drawing.Point(0, 48);
            this.m_lblProductDescription.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblProductDescription.Name = "m_lblProductDescription";
            this.m_lblProductDescription.Size = new System.Drawing.Size(195, 34);
            this.m_lblProductDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.FormSecondary;
            this.m_lblProductDescription.TabIndex = 0;
            this.m_lblProductDescription.Text = "Product description Product description Product description Product description\r\n" +
    "1\r\n" +
    "2\r\n";
            this.m_lblProductDescription.UseMnemonic = false;
            // 
            // m_lblDueDate
            // 
            this.m_lblDueDate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_lblDueDate.AutoSize = true;
            this.m_lblDueDate.LocalizationKey = null;
            this.m_lblDueDate.Location = new System.Drawing.Point(112, 3);
            this.m_lblDueDate.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblDueDate.Name = "m_lblDueDate";
            this.m_lblDueDate.Size = new System.Drawing.Size(83, 16);
            this.m_lblDueDate.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.FormSecondary;
            this.m_lblDueDate.TabIndex = 0;
            this.m_lblDueDate.Text = "01/01/2008";
            this.m_lblDueDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_lblDueDate.UseMnemonic = false;
            // 
            // m_lblInputLocation
            // 
            this.m_lblInputLocation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_lblInputLocation.AutoSize = true;
            this.m_lblInputLocation.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblInputLocation.LocalizationKey = null;
            this.m_lblInputLocation.Location = new System.Drawing.Point(22, 3);
            this.m_lblInputLocation.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblInputLocation.Name = "m_lblInputLocation";
            this.m_lblInputLocation.Size = new System.Drawing.Size(59, 16);
            this.m_lblInputLocation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.FormSecondaryEmphasis;
            this.m_lblInputLocation.TabIndex = 16;
            this.m_lblInputLocation.Text = "A01B03";
            this.m_lblInputLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblInputLocation.UseMnemonic = false;
            // 
            // layPickLocAndDueDate
            // 
            this.layPickLocAndDueDate.AutoSize = true;
            this.layPickLocAndDueDate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.layPickLocAndDueDate.ColumnCount = 3;
            this.layPickLocAndDueDate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layPickLocAndDueDate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layPickLocAndDueDate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layPickLocAndDueDate.Controls.Add(this.m_pbStep, 0, 0);
            this.layPickLocAndDueDate.Controls.Add(this.m_lblInputLocation, 1, 0);
            this.layPickLocAndDueDate.Controls.Add(this.m_lblDueDate, 2, 0);
            this.layPickLocAndDueDate.Dock = System.Windows.Forms.DockStyle.Top;
            this.layPickLocAndDueDate.Location = new System.Drawing.Point(0, 82);
            this.layPickLocAndDueDate.Name = "layPickLocAndDueDate";
            this.layPickLocAndDueDate.RowCount = 1;
            this.layPickLocAndDueDate.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layPickLocAndDueDate.Size = new System.Drawing.Size(195, 22);
            this.layPickLocAndDueDate.TabIndex = 22;
            // 
            // m_pbStep
            // 
            this.m_pbStep.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_pbStep.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbStep.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.step;
            this.m_pbStep.InitialImage = null;
            this.m_pbStep.Location = new System.Drawing.Point(0, 0);
            this.m_pbStep.Margin = new System.Windows.Forms.Padding(0);
            this.m_pbStep.Name = "m_pbStep";
            this.m_pbStep.Size = new System.Drawing.Size(22, 22);
            this.m_pbStep.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbStep.TabIndex = 17;
            this.m_pbStep.TabStop = false;
            // 
            // m_lblBatchNum
            // 
            this.m_lblBatchNum.AutoSize = true;
            this.m_lblBatchNum.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_lblBatchNum.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblBatchNum.LocalizationKey = null;
            this.m_lblBatchNum.Location = new System.Drawing.Point(0, 104);
            this.m_lblBatchNum.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblBatchNum.Name = "m_lblBatchNum";
            this.m_lblBatchNum.Size = new System.Drawing.Size(104, 16);
            this.m_lblBatchNum.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.FormSecondaryEmphasis;
            this.m_lblBatchNum.TabIndex = 23;
            this.m_lblBatchNum.Text = "BatchNumgpq";
            this.m_lblBatchNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblBatchNum.UseMnemonic = false;
            // 
            // layDocStat
            // 
            this.layDocStat.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.layDocStat.ColumnCount = 2;
            this.layDocStat.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layDocStat.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layDocStat.Controls.Add(this.m_pbStarted, 0, 0);
            this.layDocStat.Controls.Add(this.m_lblDocStatus, 1, 0);
            this.layDocStat.Location = new System.Drawing.Point(176, 16);
            this.layDocStat.Name = "layDocStat";
            this.layDocStat.RowCount = 1;
            this.layDocNum.SetRowSpan(this.layDocStat, 3);
            this.layDocStat.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layDocStat.Size = new System.Drawing.Size(16, 16);
            this.layDocStat.TabIndex = 24;
            // 
            // m_pbStarted
            // 
            this.m_pbStarted.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_pbStarted.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.media_play;
            this.m_pbStarted.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbStarted.LocalizationKey = null;
            this.m_pbStarted.Location = new System.Drawing.Point(0, 0);
            this.m_pbStarted.Margin = new System.Windows.Forms.Padding(0);
            this.m_pbStarted.Name = "m_pbStarted";
            this.m_pbStarted.Size = new System.Drawing.Size(16, 16);
            this.m_pbStarted.TabIndex = 20;
            this.m_pbStarted.TabStop = false;
            this.m_pbStarted.Visible = false;
            // 
            // m_lblDocStatus
            // 
            this.m_lblDocStatus.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_lblDocStatus.AutoSize = true;
            this.m_lblDocStatus.LocalizationKey = null;
            this.m_lblDocStatus.Location = new System.Drawing.Point(19, 0);
            this.m_lblDocStatus.Name = "m_lblDocStatus";
            this.m_lblDocStatus.Size = new System.Drawing.Size(17, 16);
            this.m_lblDocStatus.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.StatusHighlight;
            this.m_lblDocStatus.TabIndex = 21;
            this.m_lblDocStatus.Text = "S";
            this.m_lblDocStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblDocStatus.UseMnemonic = false;
            this.m_lblDocStatus.Visible = false;
            // 
            // m_lblDocNum
            // 
            this.m_lblDocNum.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_lblDocNum.AutoSize = true;
            this.m_lblDocNum.LocalizationKey = null;
            this.m_lblDocNum.Location = new System.Drawing.Point(111, 15);
            this.m_lblDocNum.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblDocNum.Name = "m_lblDocNum";
            this.layDocNum.SetRowSpan(this.m_lblDocNum, 3);
            this.m_lblDocNum.Size = new System.Drawing.Size(62, 18);
            this.m_lblDocNum.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.FormSecondaryEmphasizedStrong;
            this.m_lblDocNum.TabIndex = 15;
            this.m_lblDocNum.Text = "123456";
            this.m_lblDocNum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_lblDocNum.UseMnemonic = false;
            // 
            // m_pnlAssembly
            // 
            this.m_pnlAssembly.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_pnlAssembly.Controls.Add(this.m_pbCubes);
            this.m_pnlAssembly.Controls.Add(this.m_pbArrow);
            this.m_pnlAssembly.Controls.Add(this.m_pbCubeBlue);
            this.m_pnlAssembly.Controls.Add(this.m_pbCubeYellow);
            this.m_pnlAssembly.Controls.Add(this.m_pbCubeGreen);
            this.m_pnlAssembly.Location = new System.Drawing.Point(0, 0);
            this.m_pnlAssembly.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlAssembly.Name = "m_pnlAssembly";
            this.m_pnlAssembly.Size = new System.Drawing.Size(81, 16);
            this.m_pnlAssembly.TabIndex = 18;
            // 
            // m_pbCubes
            // 
            this.m_pbCubes.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.cubes;
            this.m_pbCubes.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbCubes.Location = new System.Drawing.Point(64, 0);
            this.m_pbCubes.Name = "m_pbCubes";
            this.m_pbCubes.Size = new System.Drawing.Size(16, 16);
            this.m_pbCubes.TabIndex = 4;
            this.m_pbCubes.TabStop = false;
            // 
            // m_pbArrow
            // 
            this.m_pbArrow.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.FromToArrow;
            this.m_pbArrow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbArrow.Location = new System.Drawing.Point(48, 0);
            this.m_pbArrow.Name = "m_pbArrow";
            this.m_pbArrow.Size = new System.Drawing.Size(16, 16);
            this.m_pbArrow.TabIndex = 3;
            this.m_pbArrow.TabStop = false;
            // 
            // m_pbCubeBlue
            // 
            this.m_pbCubeBlue.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.cube_blue;
            this.m_pbCubeBlue.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbCubeBlue.Location = new System.Drawing.Point(17, 0);
            this.m_pbCubeBlue.Name = "m_pbCubeBlue";
            this.m_pbCubeBlue.Size = new System.Drawing.Size(16, 16);
            this.m_pbCubeBlue.TabIndex = 2;
            this.m_pbCubeBlue.TabStop = false;
            // 
            // m_pbCubeYellow
            // 
            this.m_pbCubeYellow.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.cube_yellow;
            this.m_pbCubeYellow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbCubeYellow.Location = new System.Drawing.Point(33, 0);
            this.m_pbCubeYellow.Name = "m_pbCubeYellow";
            this.m_pbCubeYellow.Size = new System.Drawing.Size(16, 16);
            this.m_pbCubeYellow.TabIndex = 1;
            this.m_pbCubeYellow.TabStop = false;
            // 
            // m_pbCubeGreen
            // 
            this.m_pbCubeGreen.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.cube_green;
            this.m_pbCubeGreen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbCubeGreen.Location = new System.Drawing.Point(0, 0);
            this.m_pbCubeGreen.Name = "m_pbCubeGreen";
            this.m_pbCubeGreen.Size = new System.Drawing.Size(16, 16);
            this.m_pbCubeGreen.TabIndex = 0;
            this.m_pbCubeGreen.TabStop = false;
            // 
            // layDocNum
            // 
            this.layDocNum.AutoSize = true;
            this.layDocNum.ColumnCount = 3;
            this.layDocNum.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layDocNum.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layDocNum.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layDocNum.Controls.Add(this.m_pnlBeasProduction, 0, 2);
            this.layDocNum.Controls.Add(this.m_pnlAssembly, 0, 0);
            this.layDocNum.Controls.Add(this.m_pnlDisassembly, 0, 1);
            this.layDocNum.Controls.Add(this.m_lblDocNum, 1, 0);
            this.layDocNum.Controls.Add(this.layDocStat, 2, 0);
            this.layDocNum.Dock = System.Windows.Forms.DockStyle.Top;
            this.layDocNum.Location = new System.Drawing.Point(0, 0);
            this.layDocNum.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.layDocNum.Name = "layDocNum";
            this.layDocNum.RowCount = 3;
            this.layDocNum.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layDocNum.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layDocNum.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layDocNum.Size = new System.Drawing.Size(195, 48);
            this.layDocNum.TabIndex = 21;
            // 
            // m_pnlBeasProduction
            // 
            this.m_pnlBeasProduction.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_pnlBeasProduction.Controls.Add(this.m_pbBeas);
            this.m_pnlBeasProduction.Location = new System.Drawing.Point(0, 32);
            this.m_pnlBeasProduction.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlBeasProduction.Name = "m_pnlBeasProduction";
            this.m_pnlBeasProduction.Size = new System.Drawing.Size(81, 16);
            this.m_pnlBeasProduction.TabIndex = 25;
            // 
            // m_pbBeas
            // 
            this.m_pbBeas.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.beas;
            this.m_pbBeas.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_pbBeas.Location = new System.Drawing.Point(0, 0);
            this.m_pbBeas.Name = "m_pbBeas";
            this.m_pbBeas.Size = new System.Drawing.Size(58, 16);
            this.m_pbBeas.TabIndex = 3;
            this.m_pbBeas.TabStop = false;
            // 
            // m_pnlDisassembly
            // 
            this.m_pnlDisassembly.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_pnlDisassembly.Controls.Add(this.m_pbCubesD);
            this.m_pnlDisassembly.Controls.Add(this.m_pbArrowD);
            this.m_pnlDisassembly.Controls.Add(this.m_pbCubeBlueD);
            this.m_pnlDisassembly.Controls.Add(this.m_pbCubeYellowD);
            this.m_pnlDisassembly.Controls.Add(this.m_pbCubeGreenD);
            this.m_pnlDisassembly.Location = new System.Drawing.Point(0, 16);
            this.m_pnlDisassembly.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlDisassembly.Name = "m_pnlDisassembly";
            this.m_pnlDisassembly.Size = new System.Drawing.Size(81, 16);
            this.m_pnlDisassembly.TabIndex = 19;
            // 
            // m_pbCubesD
            // 
            this.m_pbCubesD.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.cubes;
            this.m_pbCubesD.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbCubesD.Location = new System.Drawing.Point(0, 0);
            this.m_pbCubesD.Name = "m_pbCubesD";
            this.m_pbCubesD.Size = new System.Drawing.Size(16, 16);
            this.m_pbCubesD.TabIndex = 4;
            this.m_pbCubesD.TabStop = false;
            // 
            // m_pbArrowD
            // 
            this.m_pbArrowD.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.FromToArrow;
            this.m_pbArrowD.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbArrowD.Location = new System.Drawing.Point(16, 0);
            this.m_pbArrowD.Name = "m_pbArrowD";
            this.m_pbArrowD.Size = new System.Drawing.Size(16, 16);
            this.m_pbArrowD.TabIndex = 3;
            this.m_pbArrowD.TabStop = false;
            // 
            // m_pbCubeBlueD
            // 
            this.m_pbCubeBlueD.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.cube_blue;
            this.m_pbCubeBlueD.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbCubeBlueD.Location = new System.Drawing.Point(48, 0);
            this.m_pbCubeBlueD.Name = "m_pbCubeBlueD";
            this.m_pbCubeBlueD.Size = new System.Drawing.Size(16, 16);
            this.m_pbCubeBlueD.TabIndex = 2;
            this.m_pbCubeBlueD.TabStop = false;
            // 
            // m_pbCubeYellowD
            // 
            this.m_pbCubeYellowD.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.cube_yellow;
            this.m_pbCubeYellowD.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbCubeYellowD.Location = new System.Drawing.Point(64, 0);
            this.m_pbCubeYellowD.Name = "m_pbCubeYellowD";
            this.m_pbCubeYellowD.Size = new System.Drawing.Size(16, 16);
            this.m_pbCubeYellowD.TabIndex = 1;
            this.m_pbCubeYellowD.TabStop = false;
            // 
            // m_pbCubeGreenD
            // 
            this.m_pbCubeGreenD.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.cube_green;
            this.m_pbCubeGreenD.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbCubeGreenD.Location = new System.Drawing.Point(33, 0);
            this.m_pbCubeGreenD.Name = "m_pbCubeGreenD";
            this.m_pbCubeGreenD.Size = new System.Drawing.Size(16, 16);
            this.m_pbCubeGreenD.TabIndex = 0;
            this.m_pbCubeGreenD.TabStop = false;
            // 
            // ProductionOrderVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblBatchNum);
            this.Controls.Add(this.layPickLocAndDueDate);
            this.Controls.Add(this.m_lblProductDescription);
            this.Controls.Add(this.layDocNum);
            this.Name = "ProductionOrderVisualizer";
            this.Size = new System.Drawing.Size(195, 126);
            this.layPickLocAndDueDate.ResumeLayout(false);
            this.layPickLocAndDueDate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbStep)).EndInit();
            this.layDocStat.ResumeLayout(false);
            this.layDocStat.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbStarted)).EndInit();
            this.m_pnlAssembly.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeBlue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeYellow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeGreen)).EndInit();
            this.layDocNum.ResumeLayout(false);
            this.layDocNum.PerformLayout();
            this.m_pnlBeasProduction.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbBeas)).EndInit();
            this.m_pnlDisassembly.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubesD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrowD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeBlueD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeYellowD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeGreenD)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomizationAttribute("lblProductDescription", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblProductDescription;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomizationAttribute("lblDueDate", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblDueDate;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomizationAttribute("lblInputLocation", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblInputLocation;
        private System.Windows.Forms.PictureBox m_pbStep;
        private System.Windows.Forms.TableLayoutPanel layPickLocAndDueDate;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomizationAttribute("lblBatchNum", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblBatchNum;
        private System.Windows.Forms.TableLayoutPanel layDocStat;
        private Fensanix.Foundation.WinGui.PocketSize.PictureBox m_pbStarted;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomizationAttribute("lblDocStatus", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblDocStatus;
        private System.Windows.Forms.TableLayoutPanel layDocNum;
        private System.Windows.Forms.Panel m_pnlAssembly;
        private System.Windows.Forms.PictureBox m_pbCubes;
        private System.Windows.Forms.PictureBox m_pbArrow;
        private System.Windows.Forms.PictureBox m_pbCubeBlue;
        private System.Windows.Forms.PictureBox m_pbCubeYellow;
        private System.Windows.Forms.PictureBox m_pbCubeGreen;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomizationAttribute("lblDocNum", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblDocNum;
        private System.Windows.Forms.Panel m_pnlBeasProduction;
        private System.Windows.Forms.PictureBox m_pbBeas;
        private System.Windows.Forms.Panel m_pnlDisassembly;
        private System.Windows.Forms.PictureBox m_pbCubesD;
        private System.Windows.Forms.PictureBox m_pbArrowD;
        private System.Windows.Forms.PictureBox m_pbCubeBlueD;
        private System.Windows.Forms.PictureBox m_pbCubeYellowD;
        private System.Windows.Forms.PictureBox m_pbCubeGreenD;
    }
}
