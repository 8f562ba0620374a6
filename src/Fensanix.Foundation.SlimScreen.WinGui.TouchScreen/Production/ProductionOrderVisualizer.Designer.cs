namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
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
            this.m_lblProductDescription = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblDocNum = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblCustomer = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblDueDate = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_pnlDisassembly = new System.Windows.Forms.Panel();
            this.m_pbCubesD = new System.Windows.Forms.PictureBox();
            this.m_pbArrowD = new System.Windows.Forms.PictureBox();
            this.m_pbCubeBlueD = new System.Windows.Forms.PictureBox();
            this.m_pbCubeYellowD = new System.Windows.Forms.PictureBox();
            this.m_pbCubeGreenD = new System.Windows.Forms.PictureBox();
            this.m_pnlAssembly = new System.Windows.Forms.Panel();
            this.m_pbCubes = new System.Windows.Forms.PictureBox();
            this.m_pbArrow = new System.Windows.Forms.PictureBox();
            this.m_pbCubeBlue = new System.Windows.Forms.PictureBox();
            this.m_pbCubeYellow = new System.Windows.Forms.PictureBox();
            this.m_pbCubeGreen = new System.Windows.Forms.PictureBox();
            this.m_pbStarted = new Fensanix.Foundation.WinGui.TouchScreen.PictureBox();
            this.layMain = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblBatchNum = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_pnlDisassembly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubesD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrowD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeBlueD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeYellowD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeGreenD)).BeginInit();
            this.m_pnlAssembly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeBlue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeYellow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeGreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbStarted)).BeginInit();
            this.layMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lblProductDescription
            // 
            this.m_lblProductDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblProductDescription.AutoSize = true;
            this.m_lblProductDescription.LocalizationKey = null;
            this.m_lblProductDescription.Location = new System.Drawing.Point(166, 0);
            this.m_lblProductDescription.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblProductDescription.Name = "m_lblProductDescription";
            this.layMain.SetRowSpan(this.m_lblProductDescription, 3);
            this.m_lblProductDescription.Size = new System.Drawing.Size(558, 89);
            this.m_lblProductDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.StyleProductDescription;
            this.m_lblProductDescription.TabIndex = 0;
            this.m_lblProductDescription.Text = "Product description Product description Product description Product description";
            this.m_lblProductDescription.UseMnemonic = false;
            // 
            // m_lblDocNum
            // 
            this.m_lblDocNum.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_lblDocNum.LocalizationKey = null;
            this.m_lblDocNum.Location = new System.Drawing.Point(724, 15);
            this.m_lblDocNum.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblDocNum.Name = "m_lblDocNum";
            this.layMain.SetRowSpan(this.m_lblDocNum, 2);
            this.m_lblDocNum.Size = new System.Drawing.Size(212, 34);
            this.m_lblDocNum.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.StyleItemCode;
            this.m_lblDocNum.TabIndex = 15;
            this.m_lblDocNum.Text = "1234567890";
            this.m_lblDocNum.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblDocNum.UseMnemonic = false;
            // 
            // m_lblCustomer
            // 
            this.m_lblCustomer.AutoSize = true;
            this.m_lblCustomer.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_lblCustomer.LocalizationKey = null;
            this.m_lblCustomer.Location = new System.Drawing.Point(0, 89);
            this.m_lblCustomer.Name = "m_lblCustomer";
            this.m_lblCustomer.Size = new System.Drawing.Size(114, 25);
            this.m_lblCustomer.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.StyleProductDescription;
            this.m_lblCustomer.TabIndex = 0;
            this.m_lblCustomer.Text = "Customer";
            this.m_lblCustomer.UseMnemonic = false;
            // 
            // m_lblDueDate
            // 
            this.m_lblDueDate.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_lblDueDate.AutoSize = true;
            this.layMain.SetColumnSpan(this.m_lblDueDate, 2);
            this.m_lblDueDate.LocalizationKey = null;
            this.m_lblDueDate.Location = new System.Drawing.Point(849, 64);
            this.m_lblDueDate.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblDueDate.Name = "m_lblDueDate";
            this.m_lblDueDate.Size = new System.Drawing.Size(111, 25);
            this.m_lblDueDate.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.StyleProductDescription;
            this.m_lblDueDate.TabIndex = 0;
            this.m_lblDueDate.Text = "Due Date";
            this.m_lblDueDate.UseMnemonic = false;
            // 
            // m_pnlDisassembly
            // 
            this.m_pnlDisassembly.Controls.Add(this.m_pbCubesD);
            this.m_pnlDisassembly.Controls.Add(this.m_pbArrowD);
            this.m_pnlDisassembly.Controls.Add(this.m_pbCubeBlueD);
            this.m_pnlDisassembly.Controls.Add(this.m_pbCubeYellowD);
            this.m_pnlDisassembly.Controls.Add(this.m_pbCubeGreenD);
            this.m_pnlDisassembly.Location = new System.Drawing.Point(0, 32);
            this.m_pnlDisassembly.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlDisassembly.Name = "m_pnlDisassembly";
            this.m_pnlDisassembly.Size = new System.Drawing.Size(124, 32);
            this.m_pnlDisassembly.TabIndex = 20;
            // 
            // m_pbCubesD
            // 
            this.m_pbCubesD.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.cubes;
            this.m_pbCubesD.Location = new System.Drawing.Point(0, 0);
            this.m_pbCubesD.Name = "m_pbCubesD";
            this.m_pbCubesD.Size = new System.Drawing.Size(32, 32);
            this.m_pbCubesD.TabIndex = 4;
            this.m_pbCubesD.TabStop = false;
            // 
            // m_pbArrowD
            // 
            this.m_pbArrowD.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.FromToArrow;
            this.m_pbArrowD.Location = new System.Drawing.Point(32, 5);
            this.m_pbArrowD.Name = "m_pbArrowD";
            this.m_pbArrowD.Size = new System.Drawing.Size(18, 15);
            this.m_pbArrowD.TabIndex = 3;
            this.m_pbArrowD.TabStop = false;
            // 
            // m_pbCubeBlueD
            // 
            this.m_pbCubeBlueD.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.cube_blue;
            this.m_pbCubeBlueD.Location = new System.Drawing.Point(74, 0);
            this.m_pbCubeBlueD.Name = "m_pbCubeBlueD";
            this.m_pbCubeBlueD.Size = new System.Drawing.Size(24, 24);
            this.m_pbCubeBlueD.TabIndex = 2;
            this.m_pbCubeBlueD.TabStop = false;
            // 
            // m_pbCubeYellowD
            // 
            this.m_pbCubeYellowD.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.cube_yellow;
            this.m_pbCubeYellowD.Location = new System.Drawing.Point(98, 0);
            this.m_pbCubeYellowD.Name = "m_pbCubeYellowD";
            this.m_pbCubeYellowD.Size = new System.Drawing.Size(24, 24);
            this.m_pbCubeYellowD.TabIndex = 1;
            this.m_pbCubeYellowD.TabStop = false;
            // 
            // m_pbCubeGreenD
            // 
            this.m_pbCubeGreenD.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.cube_green;
            this.m_pbCubeGreenD.Location = new System.Drawing.Point(50, 0);
            this.m_pbCubeGreenD.Name = "m_pbCubeGreenD";
            this.m_pbCubeGreenD.Size = new System.Drawing.Size(24, 24);
            this.m_pbCubeGreenD.TabIndex = 0;
            this.m_pbCubeGreenD.TabStop = false;
            // 
            // m_pnlAssembly
            // 
            this.m_pnlAssembly.Controls.Add(this.m_pbCubes);
            this.m_pnlAssembly.Controls.Add(this.m_pbArrow);
            this.m_pnlAssembly.Controls.Add(this.m_pbCubeBlue);
            this.m_pnlAssembly.Controls.Add(this.m_pbCubeYellow);
            this.m_pnlAssembly.Controls.Add(this.m_pbCubeGreen);
            this.m_pnlAssembly.Location = new System.Drawing.Point(0, 0);
            this.m_pnlAssembly.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlAssembly.Name = "m_pnlAssembly";
            this.m_pnlAssembly.Size = new System.Drawing.Size(124, 32);
            this.m_pnlAssembly.TabIndex = 21;
            // 
            // m_pbCubes
            // 
            this.m_pbCubes.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.cubes;
            this.m_pbCubes.Location = new System.Drawing.Point(92, 0);
            this.m_pbCubes.Name = "m_pbCubes";
            this.m_pbCubes.Size = new System.Drawing.Size(32, 32);
            this.m_pbCubes.TabIndex = 4;
            this.m_pbCubes.TabStop = false;
            // 
            // m_pbArrow
            // 
            this.m_pbArrow.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.FromToArrow;
            this.m_pbArrow.Location = new System.Drawing.Point(73, 4);
            this.m_pbArrow.Name = "m_pbArrow";
            this.m_pbArrow.Size = new System.Drawing.Size(18, 19);
            this.m_pbArrow.TabIndex = 3;
            this.m_pbArrow.TabStop = false;
            // 
            // m_pbCubeBlue
            // 
            this.m_pbCubeBlue.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.cube_blue;
            this.m_pbCubeBlue.Location = new System.Drawing.Point(24, 0);
            this.m_pbCubeBlue.Name = "m_pbCubeBlue";
            this.m_pbCubeBlue.Size = new System.Drawing.Size(24, 24);
            this.m_pbCubeBlue.TabIndex = 2;
            this.m_pbCubeBlue.TabStop = false;
            // 
            // m_pbCubeYellow
            // 
            this.m_pbCubeYellow.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.cube_yellow;
            this.m_pbCubeYellow.Location = new System.Drawing.Point(48, 0);
            this.m_pbCubeYellow.Name = "m_pbCubeYellow";
            this.m_pbCubeYellow.Size = new System.Drawing.Size(24, 24);
            this.m_pbCubeYellow.TabIndex = 1;
            this.m_pbCubeYellow.TabStop = false;
            // 
            // m_pbCubeGreen
            // 
            this.m_pbCubeGreen.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.cube_green;
            this.m_pbCubeGreen.Location = new System.Drawing.Point(0, 0);
            this.m_pbCubeGreen.Name = "m_pbCubeGreen";
            this.m_pbCubeGreen.Size = new System.Drawing.Size(24, 24);
            this.m_pbCubeGreen.TabIndex = 0;
            this.m_pbCubeGreen.TabStop = false;
            // 
            // m_pbStarted
            // 
            this.m_pbStarted.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_pbStarted.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.media_play;
            this.m_pbStarted.LocalizationKey = null;
            this.m_pbStarted.Location = new System.Drawing.Point(936, 20);
            this.m_pbStarted.Margin = new System.Windows.Forms.Padding(0);
            this.m_pbStarted.Name = "m_pbStarted";
            this.layMain.SetRowSpan(this.m_pbStarted, 2);
            this.m_pbStarted.Size = new System.Drawing.Size(24, 24);
            this.m_pbStarted.TabIndex = 22;
            this.m_pbStarted.TabStop = false;
            this.m_pbStarted.Visible = false;
            // 
            // layMain
            // 
            this.layMain.AutoSize = true;
            this.layMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.layMain.ColumnCount = 4;
            this.layMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layMain.Controls.Add(this.m_lblBatchNum, 0, 2);
            this.layMain.Controls.Add(this.m_pnlAssembly, 0, 0);
            this.layMain.Controls.Add(this.m_pnlDisassembly, 0, 1);
            this.layMain.Controls.Add(this.m_lblDocNum, 2, 0);
            this.layMain.Controls.Add(this.m_lblProductDescription, 1, 0);
            this.layMain.Controls.Add(this.m_pbStarted, 3, 0);
            this.layMain.Controls.Add(this.m_lblDueDate, 2, 2);
            this.layMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.layMain.Location = new System.Drawing.Point(0, 0);
            this.layMain.Name = "layMain";
            this.layMain.RowCount = 3;
            this.layMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.layMain.Size = new System.Drawing.Size(960, 89);
            this.layMain.TabIndex = 23;
            // 
            // m_lblBatchNum
            // 
            this.m_lblBatchNum.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_lblBatchNum.AutoSize = true;
            this.m_lblBatchNum.LocalizationKey = null;
            this.m_lblBatchNum.Location = new System.Drawing.Point(0, 64);
            this.m_lblBatchNum.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblBatchNum.Name = "m_lblBatchNum";
            this.m_lblBatchNum.Size = new System.Drawing.Size(166, 25);
            this.m_lblBatchNum.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.StyleProductDescription;
            this.m_lblBatchNum.TabIndex = 24;
            this.m_lblBatchNum.Text = "BatchNum gpq";
            this.m_lblBatchNum.UseMnemonic = false;
            // 
            // ProductionOrderVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblCustomer);
            this.Controls.Add(this.layMain);
            this.Name = "ProductionOrderVisualizer";
            this.Size = new System.Drawing.Size(960, 145);
            this.m_pnlDisassembly.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubesD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrowD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeBlueD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeYellowD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeGreenD)).EndInit();
            this.m_pnlAssembly.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeBlue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeYellow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCubeGreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbStarted)).EndInit();
            this.layMain.ResumeLayout(false);
            this.layMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lblProductDescription")]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblProductDescription;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lblDocNum")]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblDocNum;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lblCustomer")]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblCustomer;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lblDueDate")]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblDueDate;
        private System.Windows.Forms.Panel m_pnlDisassembly;
        private System.Windows.Forms.PictureBox m_pbCubesD;
        private System.Windows.Forms.PictureBox m_pbArrowD;
        private System.Windows.Forms.PictureBox m_pbCubeBlueD;
        private System.Windows.Forms.PictureBox m_pbCubeYellowD;
        private System.Windows.Forms.PictureBox m_pbCubeGreenD;
        private System.Windows.Forms.Panel m_pnlAssembly;
        private System.Windows.Forms.PictureBox m_pbCubes;
        private System.Windows.Forms.PictureBox m_pbArrow;
        private System.Windows.Forms.PictureBox m_pbCubeBlue;
        private System.Windows.Forms.PictureBox m_pbCubeYellow;
        private System.Windows.Forms.PictureBox m_pbCubeGreen;
        private Foundation.WinGui.TouchScreen.PictureBox m_pbStarted;
        private System.Windows.Forms.TableLayoutPanel layMain;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lblBatchNum")]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblBatchNum;
    }
}
