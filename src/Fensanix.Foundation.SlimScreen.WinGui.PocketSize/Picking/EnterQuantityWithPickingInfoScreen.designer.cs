using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    partial class EnterQuantityWithPickingInfoScreen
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
            this.m_qpQuantity = new QuantityProvider();
            this.m_nextItemVisualizer = new NextItemStatusVisualizer();
            this.m_lblMaxQuantityToProduce = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblMaxQty = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_rbnDummy = new Fensanix.Foundation.WinGui.RadioButton();
            this.m_lblInfoValue = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblInfo = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblDefaultQuantity = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblDefaultQuantityLBL = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_qpQuantity
            // 
            this.m_qpQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_qpQuantity.InnerQuantity = 0D;
            this.m_qpQuantity.InnerUOM = null;
            this.m_qpQuantity.Location = new System.Drawing.Point(0, 36);
            this.m_qpQuantity.Margin = new System.Windows.Forms.Padding(0);
            this.m_qpQuantity.Name = "m_qpQuantity";
            this.m_qpQuantity.Size = new System.Drawing.Size(240, 63);
            this.m_qpQuantity.TabIndex = 26;
            this.m_qpQuantity.UOM = "";
            // 
            // m_nextItemVisualizer
            // 
            this.m_nextItemVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_nextItemVisualizer.Location = new System.Drawing.Point(0, 160);
            this.m_nextItemVisualizer.Name = "m_nextItemVisualizer";
            this.m_nextItemVisualizer.Size = new System.Drawing.Size(240, 123);
            this.m_nextItemVisualizer.TabIndex = 27;
            // 
            // m_lblMaxQuantityToProduce
            // 
            this.m_lblMaxQuantityToProduce.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblMaxQuantityToProduce.LocalizationKey = null;
            this.m_lblMaxQuantityToProduce.Location = new System.Drawing.Point(117, 104);
            this.m_lblMaxQuantityToProduce.Name = "m_lblMaxQuantityToProduce";
            this.m_lblMaxQuantityToProduce.Size = new System.Drawing.Size(121, 18);
            this.m_lblMaxQuantityToProduce.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Contents;
            this.m_lblMaxQuantityToProduce.TabIndex = 30;
            this.m_lblMaxQuantityToProduce.Text = "10000";
            this.m_lblMaxQuantityToProduce.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblMaxQuantityToProduce.UseMnemonic = false;
            this.m_lblMaxQuantityToProduce.Click += new System.EventHandler(this.m_lblMaxQuantityToProduce_Click);
            // 
            // m_lblMaxQty
            // 
            this.m_lblMaxQty.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblMaxQty.LocalizationKey = null;
            this.m_lblMaxQty.Location = new System.Drawing.Point(3, 103);
            this.m_lblMaxQty.Name = "m_lblMaxQty";
            this.m_lblMaxQty.Size = new System.Drawing.Size(127, 21);
            this.m_lblMaxQty.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Title;
            this.m_lblMaxQty.TabIndex = 29;
            this.m_lblMaxQty.Text = "Maximum";
            this.m_lblMaxQty.UseMnemonic = false;
            // 
            // m_rbnDummy
            // 
            this.m_rbnDummy.AutoSize = true;
            this.m_rbnDummy.Location = new System.Drawing.Point(7, 127);
            this.m_rbnDummy.Name = "m_rbnDummy";
            this.m_rbnDummy.Size = new System.Drawing.Size(14, 13);
            this.m_rbnDummy.TabIndex = 31;
            this.m_rbnDummy.TabStop = true;
            this.m_rbnDummy.UseVisualStyleBackColor = true;
            this.m_rbnDummy.Visible = false;
            // 
            // m_lblInfoValue
            // 
            this.m_lblInfoValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblInfoValue.LocalizationKey = null;
            this.m_lblInfoValue.Location = new System.Drawing.Point(117, 122);
            this.m_lblInfoValue.Name = "m_lblInfoValue";
            this.m_lblInfoValue.Size = new System.Drawing.Size(121, 18);
            this.m_lblInfoValue.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Contents;
            this.m_lblInfoValue.TabIndex = 32;
            this.m_lblInfoValue.Text = "Value of info";
            this.m_lblInfoValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblInfoValue.UseMnemonic = false;
            // 
            // m_lblInfo
            // 
            this.m_lblInfo.LocalizationKey = null;
            this.m_lblInfo.Location = new System.Drawing.Point(3, 121);
            this.m_lblInfo.Name = "m_lblInfo";
            this.m_lblInfo.Size = new System.Drawing.Size(144, 21);
            this.m_lblInfo.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Title;
            this.m_lblInfo.TabIndex = 33;
            this.m_lblInfo.Text = "Info:";
            this.m_lblInfo.UseMnemonic = false;
            // 
            // m_lblDefaultQuantity
            // 
            this.m_lblDefaultQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDefaultQuantity.LocalizationKey = null;
            this.m_lblDefaultQuantity.Location = new System.Drawing.Point(117, 140);
            this.m_lblDefaultQuantity.Name = "m_lblDefaultQuantity";
            this.m_lblDefaultQuantity.Size = new System.Drawing.Size(121, 18);
            this.m_lblDefaultQuantity.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Contents;
            this.m_lblDefaultQuantity.TabIndex = 35;
            this.m_lblDefaultQuantity.Text = "10000";
            this.m_lblDefaultQuantity.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblDefaultQuantity.UseMnemonic = false;
            this.m_lblDefaultQuantity.Click += new System.EventHandler(this.m_lblDefaultQuantity_Click);
            // 
            // m_lblDefaultQuantityLBL
            // 
            this.m_lblDefaultQuantityLBL.LocalizationKey = null;
            this.m_lblDefaultQuantityLBL.Location = new System.Drawing.Point(3, 139);
            this.m_lblDefaultQuantityLBL.Name = "m_lblDefaultQuantityLBL";
            this.m_lblDefaultQuantityLBL.Size = new System.Drawing.Size(127, 21);
            this.m_lblDefaultQuantityLBL.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Title;
            this.m_lblDefaultQuantityLBL.TabIndex = 34;
            this.m_lblDefaultQuantityLBL.Text = "Default quantity";
            this.m_lblDefaultQuantityLBL.UseMnemonic = false;
            // 
            // EnterQuantityWithPickingInfoScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblDefaultQuantity);
            this.Controls.Add(this.m_lblDefaultQuantityLBL);
            this.Controls.Add(this.m_lblInfoValue);
            this.Controls.Add(this.m_lblInfo);
            this.Controls.Add(this.m_rbnDummy);
            this.Controls.Add(this.m_lblMaxQuantityToProduce);
            this.Controls.Add(this.m_lblMaxQty);
            this.Controls.Add(this.m_nextItemVisualizer);
            this.Controls.Add(this.m_qpQuantity);
            this.Name = "EnterQuantityWithPickingInfoScreen";
            this.Controls.SetChildIndex(this.m_qpQuantity, 0);
            this.Controls.SetChildIndex(this.m_nextItemVisualizer, 0);
            this.Controls.SetChildIndex(this.m_lblMaxQty, 0);
            this.Controls.SetChildIndex(this.m_lblMaxQuantityToProduce, 0);
            this.Controls.SetChildIndex(this.m_rbnDummy, 0);
            this.Controls.SetChildIndex(this.m_lblInfo, 0);
            this.Controls.SetChildIndex(this.m_lblInfoValue, 0);
            this.Controls.SetChildIndex(this.m_lblDefaultQuantityLBL, 0);
            this.Controls.SetChildIndex(this.m_lblDefaultQuantity, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private QuantityProvider m_qpQuantity;
        private NextItemStatusVisualizer m_nextItemVisualizer;
        [ControlCustomization("lblMaxQuantityToProduce")]
        private TransparentStyledLabel m_lblMaxQuantityToProduce;
        [ControlCustomization("lblMaxQty")]
        private TransparentStyledLabel m_lblMaxQty;
        private Fensanix.Foundation.WinGui.RadioButton m_rbnDummy;
        [ControlCustomization("lblInfoValue")]
        private TransparentStyledLabel m_lblInfoValue;
        [ControlCustomization("lblInfo")]
        private TransparentStyledLabel m_lblInfo;
        [ControlCustomization("lblDefaultQuantity")]
        private TransparentStyledLabel m_lblDefaultQuantity;
        [ControlCustomization("lblDefaultQuantityLBL")]
        private TransparentStyledLabel m_lblDefaultQuantityLBL;
    }
}
