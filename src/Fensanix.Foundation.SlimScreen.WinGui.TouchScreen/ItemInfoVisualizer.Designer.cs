using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    partial class ItemInfoVisualizer
    {
        /// <summary>
        /// Needed for Winforms Designer support
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region <= Wingui controls =>

        [Customization.ControlCustomization("lblDocNum", false)]
        private TransparentStyledLabel m_lblDocNum;
        [Customization.ControlCustomization("lblItem", false)]
        private TransparentStyledLabel m_lblItem;
        [Customization.ControlCustomization("lblQuantity", false)]
        private TransparentStyledLabel m_lblQuantity;
        [Customization.ControlCustomization("lblQuantity_lbl", false)]
        private TransparentStyledLabel m_lblQuantity_lbl;
        [Customization.ControlCustomization("lblSSCC_lbl", false)]
        private TransparentStyledLabel m_lblSSCC_lbl;
        [Customization.ControlCustomization("lblSSCC", false)]
        private TransparentStyledLabel m_lblSSCC;
        [Customization.ControlCustomization("lblBatchNumber_lbl", false)]
        private TransparentStyledLabel m_lblBatchNumber_lbl;
        [Customization.ControlCustomization("lblBestBeforeDate_lbl", false)]
        private TransparentStyledLabel m_lblBestBeforeDate_lbl;
        [Customization.ControlCustomization("lblBatchNumber", false)]
        private TransparentStyledLabel m_lblBatchNumber;
        [Customization.ControlCustomization("lblBestBeforeDate", false)]
        private TransparentStyledLabel m_lblBestBeforeDate;
        [Customization.ControlCustomization("lblAdditionalInfo", false)]
        private StyledLabel m_lblAdditionalInfo;
        private PictureBox m_pbInfo;

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblDocNum = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblItem = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblQuantity = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblQuantity_lbl = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblSSCC_lbl = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblSSCC = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblBatchNumber_lbl = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblBestBeforeDate_lbl = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblBatchNumber = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblBestBeforeDate = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblAdditionalInfo = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_pbInfo = new Fensanix.Foundation.WinGui.TouchScreen.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblDocNum
            // 
            this.m_lblDocNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDocNum.LocalizationKey = null;
            this.m_lblDocNum.Location = new System.Drawing.Point(4, 4);
            this.m_lblDocNum.Name = "m_lblDocNum";
            this.m_lblDocNum.Size = new System.Drawing.Size(1014, 39);
            this.m_lblDocNum.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.LargeBold;
            this.m_lblDocNum.TabIndex = 8;
            this.m_lblDocNum.Text = "DocNumber";
            this.m_lblDocNum.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblDocNum.UseMnemonic = false;
            // 
            // m_lblItem
            // 
            this.m_lblItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblItem.LocalizationKey = null;
            this.m_lblItem.Location = new System.Drawing.Point(1, 40);
            this.m_lblItem.Name = "m_lblItem";
            this.m_lblItem.Size = new System.Drawing.Size(1021, 56);
            this.m_lblItem.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.HeaderColored;
            this.m_lblItem.TabIndex = 9;
            this.m_lblItem.Text = "Item Barcode - Item name, Item descr";
            this.m_lblItem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblItem.UseMnemonic = false;
            // 
            // m_lblQuantity
            // 
            this.m_lblQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantity.LocalizationKey = null;
            this.m_lblQuantity.Location = new System.Drawing.Point(265, 150);
            this.m_lblQuantity.Name = "m_lblQuantity";
            this.m_lblQuantity.Size = new System.Drawing.Size(700, 27);
            this.m_lblQuantity.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.HeaderColored;
            this.m_lblQuantity.TabIndex = 12;
            this.m_lblQuantity.Text = "400";
            this.m_lblQuantity.UseMnemonic = false;
            // 
            // m_lblQuantity_lbl
            // 
            this.m_lblQuantity_lbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblQuantity_lbl.LocalizationKey = "SlimScreen.ItemInfoVisualizer.LblQuantity";
            this.m_lblQuantity_lbl.Location = new System.Drawing.Point(-3, 150);
            this.m_lblQuantity_lbl.Name = "m_lblQuantity_lbl";
            this.m_lblQuantity_lbl.Size = new System.Drawing.Size(262, 27);
            this.m_lblQuantity_lbl.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.SmallBold;
            this.m_lblQuantity_lbl.TabIndex = 10;
            this.m_lblQuantity_lbl.Text = "Quantity:";
            this.m_lblQuantity_lbl.UseMnemonic = false;
            // 
            // m_lblSSCC_lbl
            // 
            this.m_lblSSCC_lbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblSSCC_lbl.LocalizationKey = "SlimScreen.ItemInfoVisualizer.LblSSCC";
            this.m_lblSSCC_lbl.Location = new System.Drawing.Point(-3, 177);
            this.m_lblSSCC_lbl.Name = "m_lblSSCC_lbl";
            this.m_lblSSCC_lbl.Size = new System.Drawing.Size(262, 24);
            this.m_lblSSCC_lbl.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.SmallBold;
            this.m_lblSSCC_lbl.TabIndex = 11;
            this.m_lblSSCC_lbl.Text = "SSCC:";
            this.m_lblSSCC_lbl.UseMnemonic = false;
            // 
            // m_lblSSCC
            // 
            this.m_lblSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblSSCC.LocalizationKey = null;
            this.m_lblSSCC.Location = new System.Drawing.Point(265, 177);
            this.m_lblSSCC.Name = "m_lblSSCC";
            this.m_lblSSCC.Size = new System.Drawing.Size(697, 24);
            this.m_lblSSCC.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.HeaderColored;
            this.m_lblSSCC.TabIndex = 13;
            this.m_lblSSCC.Text = "987654321098765432";
            this.m_lblSSCC.UseMnemonic = false;
            // 
            // m_lblBatchNumber_lbl
            // 
            this.m_lblBatchNumber_lbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblBatchNumber_lbl.LocalizationKey = "SlimScreen.ItemInfoVisualizer.LblBatchNumber";
            this.m_lblBatchNumber_lbl.Location = new System.Drawing.Point(-3, 96);
            this.m_lblBatchNumber_lbl.Name = "m_lblBatchNumber_lbl";
            this.m_lblBatchNumber_lbl.Size = new System.Drawing.Size(262, 27);
            this.m_lblBatchNumber_lbl.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.SmallBold;
            this.m_lblBatchNumber_lbl.TabIndex = 14;
            this.m_lblBatchNumber_lbl.Text = "Batchnumber:";
            this.m_lblBatchNumber_lbl.UseMnemonic = false;
            // 
            // m_lblBestBeforeDate_lbl
            // 
            this.m_lblBestBeforeDate_lbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblBestBeforeDate_lbl.LocalizationKey = "SlimScreen.ItemInfoVisualizer.LblBestBeforeDate";
            this.m_lblBestBeforeDate_lbl.Location = new System.Drawing.Point(-3, 123);
            this.m_lblBestBeforeDate_lbl.Name = "m_lblBestBeforeDate_lbl";
            this.m_lblBestBeforeDate_lbl.Size = new System.Drawing.Size(262, 27);
            this.m_lblBestBeforeDate_lbl.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.SmallBold;
            this.m_lblBestBeforeDate_lbl.TabIndex = 15;
            this.m_lblBestBeforeDate_lbl.Text = "BestBefore date:";
            this.m_lblBestBeforeDate_lbl.UseMnemonic = false;
            // 
            // m_lblBatchNumber
            // 
            this.m_lblBatchNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblBatchNumber.LocalizationKey = null;
            this.m_lblBatchNumber.Location = new System.Drawing.Point(265, 96);
            this.m_lblBatchNumber.Name = "m_lblBatchNumber";
            this.m_lblBatchNumber.Size = new System.Drawing.Size(759, 27);
            this.m_lblBatchNumber.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.HeaderColored;
            this.m_lblBatchNumber.TabIndex = 16;
            this.m_lblBatchNumber.Text = "P988973883";
            this.m_lblBatchNumber.UseMnemonic = false;
            // 
            // m_lblBestBeforeDate
            // 
            this.m_lblBestBeforeDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblBestBeforeDate.LocalizationKey = null;
            this.m_lblBestBeforeDate.Location = new System.Drawing.Point(265, 123);
            this.m_lblBestBeforeDate.Name = "m_lblBestBeforeDate";
            this.m_lblBestBeforeDate.Size = new System.Drawing.Size(759, 27);
            this.m_lblBestBeforeDate.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.HeaderColored;
            this.m_lblBestBeforeDate.TabIndex = 17;
            this.m_lblBestBeforeDate.Text = "10/1/2008";
            this.m_lblBestBeforeDate.UseMnemonic = false;
            // 
            // m_lblAdditionalInfo
            // 
            this.m_lblAdditionalInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblAdditionalInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_lblAdditionalInfo.LocalizationKey = "SlimScreen.ItemInfoVisualizer.LblBatchNumber";
            this.m_lblAdditionalInfo.Location = new System.Drawing.Point(41, 54);
            this.m_lblAdditionalInfo.Name = "m_lblAdditionalInfo";
            this.m_lblAdditionalInfo.Size = new System.Drawing.Size(943, 146);
            this.m_lblAdditionalInfo.Style = Fensanix.Foundation.WinGui.LabelStyle.HeaderColored;
            this.m_lblAdditionalInfo.TabIndex = 14;
            this.m_lblAdditionalInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblAdditionalInfo.UseMnemonic = false;
            this.m_lblAdditionalInfo.Click += new System.EventHandler(this.m_lblAdditionalInfo_Click);
            // 
            // m_pbInfo
            // 
            this.m_pbInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pbInfo.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.about48;
            this.m_pbInfo.LocalizationKey = null;
            this.m_pbInfo.Location = new System.Drawing.Point(974, 3);
            this.m_pbInfo.Name = "m_pbInfo";
            this.m_pbInfo.Size = new System.Drawing.Size(48, 48);
            this.m_pbInfo.TabIndex = 18;
            this.m_pbInfo.TabStop = false;
            this.m_pbInfo.Visible = false;
            this.m_pbInfo.Click += new System.EventHandler(this.m_pbInfo_Click);
            // 
            // ItemInfoVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_pbInfo);
            this.Controls.Add(this.m_lblBestBeforeDate);
            this.Controls.Add(this.m_lblBatchNumber);
            this.Controls.Add(this.m_lblBestBeforeDate_lbl);
            this.Controls.Add(this.m_lblBatchNumber_lbl);
            this.Controls.Add(this.m_lblSSCC);
            this.Controls.Add(this.m_lblQuantity);
            this.Controls.Add(this.m_lblSSCC_lbl);
            this.Controls.Add(this.m_lblQuantity_lbl);
            this.Controls.Add(this.m_lblItem);
            this.Controls.Add(this.m_lblDocNum);
            this.Controls.Add(this.m_lblAdditionalInfo);
            this.Name = "ItemInfoVisualizer";
            this.Size = new System.Drawing.Size(1024, 207);
            this.Controls.SetChildIndex(this.m_lblAdditionalInfo, 0);
            this.Controls.SetChildIndex(this.m_lblDocNum, 0);
            this.Controls.SetChildIndex(this.m_lblItem, 0);
            this.Controls.SetChildIndex(this.m_lblQuantity_lbl, 0);
            this.Controls.SetChildIndex(this.m_lblSSCC_lbl, 0);
            this.Controls.SetChildIndex(this.m_lblQuantity, 0);
            this.Controls.SetChildIndex(this.m_lblSSCC, 0);
            this.Controls.SetChildIndex(this.m_lblBatchNumber_lbl, 0);
            this.Controls.SetChildIndex(this.m_lblBestBeforeDate_lbl, 0);
            this.Controls.SetChildIndex(this.m_lblBatchNumber, 0);
            this.Controls.SetChildIndex(this.m_lblBestBeforeDate, 0);
            this.Controls.SetChildIndex(this.m_pbInfo, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbInfo)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
