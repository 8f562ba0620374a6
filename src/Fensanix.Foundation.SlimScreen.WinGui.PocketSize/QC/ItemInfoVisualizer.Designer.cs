using Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.QC
{
    partial class ItemInfoVisualizer
    {
        private System.ComponentModel.IContainer components = null;
        private TransparentStyledLabel m_lblDocNum;
        private TransparentStyledLabel m_lblItem;
        private TransparentStyledLabel m_lblBatchNumber_lbl;
        private TransparentStyledLabel m_lblBatchNumber;
        private PictureBox m_pbInfo;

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
            this.m_lblDocNum = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblItem = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblBatchNumber_lbl = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblBatchNumber = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_pbInfo = new Fensanix.Foundation.WinGui.PocketSize.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblDocNum
            // 
            this.m_lblDocNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDocNum.LocalizationKey = null;
            this.m_lblDocNum.Location = new System.Drawing.Point(0, 4);
            this.m_lblDocNum.Name = "m_lblDocNum";
            this.m_lblDocNum.Size = new System.Drawing.Size(240, 18);
            this.m_lblDocNum.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Bold;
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
            this.m_lblItem.Location = new System.Drawing.Point(0, 23);
            this.m_lblItem.Name = "m_lblItem";
            this.m_lblItem.Size = new System.Drawing.Size(240, 35);
            this.m_lblItem.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.SemiBold;
            this.m_lblItem.TabIndex = 9;
            this.m_lblItem.Text = "Item Barcode - Item name, Item descr";
            this.m_lblItem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblItem.UseMnemonic = false;
            // 
            // m_lblBatchNumber_lbl
            // 
            this.m_lblBatchNumber_lbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblBatchNumber_lbl.LocalizationKey = "SlimScreen.ItemInfoVisualizer.LblBatchNumber";
            this.m_lblBatchNumber_lbl.Location = new System.Drawing.Point(0, 58);
            this.m_lblBatchNumber_lbl.Name = "m_lblBatchNumber_lbl";
            this.m_lblBatchNumber_lbl.Size = new System.Drawing.Size(125, 18);
            this.m_lblBatchNumber_lbl.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Regular;
            this.m_lblBatchNumber_lbl.TabIndex = 14;
            this.m_lblBatchNumber_lbl.Text = "Batchnumber:";
            this.m_lblBatchNumber_lbl.UseMnemonic = false;
            // 
            // m_lblBatchNumber
            // 
            this.m_lblBatchNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblBatchNumber.LocalizationKey = null;
            this.m_lblBatchNumber.Location = new System.Drawing.Point(116, 58);
            this.m_lblBatchNumber.Name = "m_lblBatchNumber";
            this.m_lblBatchNumber.Size = new System.Drawing.Size(124, 18);
            this.m_lblBatchNumber.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.SemiBold;
            this.m_lblBatchNumber.TabIndex = 16;
            this.m_lblBatchNumber.Text = "P988973883";
            this.m_lblBatchNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblBatchNumber.UseMnemonic = false;
            // 
            // m_pbInfo
            // 
            this.m_pbInfo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_pbInfo.BackgroundImage = Properties.Resources.about;
            this.m_pbInfo.LocalizationKey = null;
            this.m_pbInfo.Location = new System.Drawing.Point(214, 3);
            this.m_pbInfo.Name = "m_pbInfo";
            this.m_pbInfo.Size = new System.Drawing.Size(24, 24);
            this.m_pbInfo.TabIndex = 18;
            this.m_pbInfo.TabStop = false;
            this.m_pbInfo.Visible = false;
            // 
            // ItemInfoVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_pbInfo);
            this.Controls.Add(this.m_lblBatchNumber);
            this.Controls.Add(this.m_lblBatchNumber_lbl);
            this.Controls.Add(this.m_lblItem);
            this.Controls.Add(this.m_lblDocNum);
            this.Name = "ItemInfoVisualizer";
            this.Size = new System.Drawing.Size(240, 86);
            this.Controls.SetChildIndex(this.m_lblDocNum, 0);
            this.Controls.SetChildIndex(this.m_lblItem, 0);
            this.Controls.SetChildIndex(this.m_lblBatchNumber_lbl, 0);
            this.Controls.SetChildIndex(this.m_lblBatchNumber, 0);
            this.Controls.SetChildIndex(this.m_pbInfo, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbInfo)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
