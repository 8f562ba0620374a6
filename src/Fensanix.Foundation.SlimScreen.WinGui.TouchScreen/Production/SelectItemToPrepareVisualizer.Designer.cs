namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    partial class SelectItemToPrepareVisualizer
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

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblProductDescription = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblBestBeforeDate = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblBatchNumber = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblSSCC = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblQtyAvailable = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblQtyPlanned = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblQtyDone = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.m_lblProductDescription, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_lblBestBeforeDate, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_lblBatchNumber, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_lblSSCC, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_lblQtyAvailable, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_lblQtyPlanned, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_lblQtyDone, 4, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(950, 50);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // m_lblProductDescription
            // 
            this.m_lblProductDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.m_lblProductDescription, 3);
            this.m_lblProductDescription.LocalizationKey = null;
            this.m_lblProductDescription.Location = new System.Drawing.Point(0, 0);
            this.m_lblProductDescription.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblProductDescription.Name = "m_lblProductDescription";
            this.m_lblProductDescription.Size = new System.Drawing.Size(500, 25);
            this.m_lblProductDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Header;
            this.m_lblProductDescription.TabIndex = 1;
            this.m_lblProductDescription.Text = "Product description";
            this.m_lblProductDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblProductDescription.UseMnemonic = false;
            // 
            // m_lblBestBeforeDate
            // 
            this.m_lblBestBeforeDate.LocalizationKey = null;
            this.m_lblBestBeforeDate.Location = new System.Drawing.Point(260, 25);
            this.m_lblBestBeforeDate.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblBestBeforeDate.Name = "m_lblBestBeforeDate";
            this.m_lblBestBeforeDate.Size = new System.Drawing.Size(150, 25);
            this.m_lblBestBeforeDate.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Header;
            this.m_lblBestBeforeDate.TabIndex = 2;
            this.m_lblBestBeforeDate.Text = "01/01/2008";
            this.m_lblBestBeforeDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblBestBeforeDate.UseMnemonic = false;
            // 
            // m_lblBatchNumber
            // 
            this.m_lblBatchNumber.LocalizationKey = null;
            this.m_lblBatchNumber.Location = new System.Drawing.Point(10, 25);
            this.m_lblBatchNumber.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.m_lblBatchNumber.Name = "m_lblBatchNumber";
            this.m_lblBatchNumber.Size = new System.Drawing.Size(250, 25);
            this.m_lblBatchNumber.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Header;
            this.m_lblBatchNumber.TabIndex = 1;
            this.m_lblBatchNumber.Text = "{BatchNum}";
            this.m_lblBatchNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblBatchNumber.UseMnemonic = false;
            // 
            // m_lblSSCC
            // 
            this.m_lblSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.m_lblSSCC, 4);
            this.m_lblSSCC.LocalizationKey = null;
            this.m_lblSSCC.Location = new System.Drawing.Point(410, 25);
            this.m_lblSSCC.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblSSCC.Name = "m_lblSSCC";
            this.m_lblSSCC.Size = new System.Drawing.Size(540, 25);
            this.m_lblSSCC.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Header;
            this.m_lblSSCC.TabIndex = 1;
            this.m_lblSSCC.Text = "123456789123456789";
            this.m_lblSSCC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblSSCC.UseMnemonic = false;
            // 
            // m_lblQtyAvailable
            // 
            this.m_lblQtyAvailable.LocalizationKey = null;
            this.m_lblQtyAvailable.Location = new System.Drawing.Point(500, 0);
            this.m_lblQtyAvailable.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblQtyAvailable.Name = "m_lblQtyAvailable";
            this.m_lblQtyAvailable.Size = new System.Drawing.Size(150, 25);
            this.m_lblQtyAvailable.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Content;
            this.m_lblQtyAvailable.TabIndex = 3;
            this.m_lblQtyAvailable.Text = "100";
            this.m_lblQtyAvailable.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblQtyAvailable.UseMnemonic = false;
            // 
            // m_lblQtyPlanned
            // 
            this.m_lblQtyPlanned.LocalizationKey = null;
            this.m_lblQtyPlanned.Location = new System.Drawing.Point(800, 0);
            this.m_lblQtyPlanned.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblQtyPlanned.Name = "m_lblQtyPlanned";
            this.m_lblQtyPlanned.Size = new System.Drawing.Size(150, 25);
            this.m_lblQtyPlanned.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Content;
            this.m_lblQtyPlanned.TabIndex = 5;
            this.m_lblQtyPlanned.Text = "100";
            this.m_lblQtyPlanned.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblQtyPlanned.UseMnemonic = false;
            // 
            // m_lblQtyDone
            // 
            this.m_lblQtyDone.LocalizationKey = null;
            this.m_lblQtyDone.Location = new System.Drawing.Point(650, 0);
            this.m_lblQtyDone.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblQtyDone.Name = "m_lblQtyDone";
            this.m_lblQtyDone.Size = new System.Drawing.Size(150, 25);
            this.m_lblQtyDone.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Content;
            this.m_lblQtyDone.TabIndex = 3;
            this.m_lblQtyDone.Text = "100";
            this.m_lblQtyDone.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblQtyDone.UseMnemonic = false;
            // 
            // SelectItemToPrepareVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SelectItemToPrepareVisualizer";
            this.Size = new System.Drawing.Size(950, 50);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
