namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Production
{
    partial class ProductionOrderStatusVisualizer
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
            this.m_lbDocNum = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblCustomer = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblDueDate = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblQuantityToProduce = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblComments_LBL = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblComments = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblDueDateLabel = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblProductDescription
            // 
            this.m_lblProductDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblProductDescription.LocalizationKey = null;
            this.m_lblProductDescription.Location = new System.Drawing.Point(2, 18);
            this.m_lblProductDescription.Name = "m_lblProductDescription";
            this.m_lblProductDescription.Size = new System.Drawing.Size(235, 32);
            this.m_lblProductDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.StyleItemDescription;
            this.m_lblProductDescription.TabIndex = 0;
            this.m_lblProductDescription.Text = "Product description Product description Product description Product description Pro" +
    "duct description ";
            this.m_lblProductDescription.UseMnemonic = false;
            // 
            // m_lbDocNum
            // 
            this.m_lbDocNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lbDocNum.LocalizationKey = null;
            this.m_lbDocNum.Location = new System.Drawing.Point(1, 3);
            this.m_lbDocNum.Name = "m_lbDocNum";
            this.m_lbDocNum.Size = new System.Drawing.Size(165, 25);
            this.m_lbDocNum.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.StyleNormalQuantity;
            this.m_lbDocNum.TabIndex = 15;
            this.m_lbDocNum.Text = "1234567890";
            this.m_lbDocNum.UseMnemonic = false;
            // 
            // m_lblCustomer
            // 
            this.m_lblCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblCustomer.LocalizationKey = null;
            this.m_lblCustomer.Location = new System.Drawing.Point(2, 49);
            this.m_lblCustomer.Name = "m_lblCustomer";
            this.m_lblCustomer.Size = new System.Drawing.Size(235, 50);
            this.m_lblCustomer.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.BoldFourHundred;
            this.m_lblCustomer.TabIndex = 0;
            this.m_lblCustomer.Text = "Customer Customer Customer Customer Customer Customer Customer Customer Customer C" +
    "ustomer ";
            this.m_lblCustomer.UseMnemonic = false;
            // 
            // m_lblDueDate
            // 
            this.m_lblDueDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDueDate.LocalizationKey = null;
            this.m_lblDueDate.Location = new System.Drawing.Point(113, 97);
            this.m_lblDueDate.Name = "m_lblDueDate";
            this.m_lblDueDate.Size = new System.Drawing.Size(124, 15);
            this.m_lblDueDate.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.BoldFourHundred;
            this.m_lblDueDate.TabIndex = 0;
            this.m_lblDueDate.Text = "Due Date";
            this.m_lblDueDate.UseMnemonic = false;
            // 
            // m_lblQuantityToProduce
            // 
            this.m_lblQuantityToProduce.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantityToProduce.LocalizationKey = null;
            this.m_lblQuantityToProduce.Location = new System.Drawing.Point(137, 3);
            this.m_lblQuantityToProduce.Name = "m_lblQuantityToProduce";
            this.m_lblQuantityToProduce.Size = new System.Drawing.Size(103, 26);
            this.m_lblQuantityToProduce.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.StyleNormalQuantity;
            this.m_lblQuantityToProduce.TabIndex = 15;
            this.m_lblQuantityToProduce.Text = "#890";
            this.m_lblQuantityToProduce.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblQuantityToProduce.UseMnemonic = false;
            // 
            // m_lblComments_LBL
            // 
            this.m_lblComments_LBL.LocalizationKey = null;
            this.m_lblComments_LBL.Location = new System.Drawing.Point(2, 111);
            this.m_lblComments_LBL.Name = "m_lblComments_LBL";
            this.m_lblComments_LBL.Size = new System.Drawing.Size(105, 17);
            this.m_lblComments_LBL.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.StyleLightDeliveryAddress;
            this.m_lblComments_LBL.TabIndex = 0;
            this.m_lblComments_LBL.Text = "Remarks:";
            this.m_lblComments_LBL.UseMnemonic = false;
            // 
            // m_lblComments
            // 
            this.m_lblComments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblComments.LocalizationKey = null;
            this.m_lblComments.Location = new System.Drawing.Point(3, 126);
            this.m_lblComments.Name = "m_lblComments";
            this.m_lblComments.Size = new System.Drawing.Size(235, 30);
            this.m_lblComments.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.BoldFourHundred;
            this.m_lblComments.TabIndex = 0;
            this.m_lblComments.UseMnemonic = false;
            // 
            // m_lblDueDateLabel
            // 
            this.m_lblDueDateLabel.LocalizationKey = null;
            this.m_lblDueDateLabel.Location = new System.Drawing.Point(2, 97);
            this.m_lblDueDateLabel.Name = "m_lblDueDateLabel";
            this.m_lblDueDateLabel.Size = new System.Drawing.Size(104, 15);
            this.m_lblDueDateLabel.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.StyleLightDeliveryAddress;
            this.m_lblDueDateLabel.TabIndex = 0;
            this.m_lblDueDateLabel.Text = "Due Date";
            this.m_lblDueDateLabel.UseMnemonic = false;
            // 
            // ProductionOrderStatusVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblCustomer);
            this.Controls.Add(this.m_lblProductDescription);
            this.Controls.Add(this.m_lblComments_LBL);
            this.Controls.Add(this.m_lblDueDateLabel);
            this.Controls.Add(this.m_lblDueDate);
            this.Controls.Add(this.m_lbDocNum);
            this.Controls.Add(this.m_lblQuantityToProduce);
            this.Controls.Add(this.m_lblComments);
            this.Name = "ProductionOrderStatusVisualizer";
            this.Size = new System.Drawing.Size(240, 156);
            this.Controls.SetChildIndex(this.m_lblComments, 0);
            this.Controls.SetChildIndex(this.m_lblQuantityToProduce, 0);
            this.Controls.SetChildIndex(this.m_lbDocNum, 0);
            this.Controls.SetChildIndex(this.m_lblDueDate, 0);
            this.Controls.SetChildIndex(this.m_lblDueDateLabel, 0);
            this.Controls.SetChildIndex(this.m_lblComments_LBL, 0);
            this.Controls.SetChildIndex(this.m_lblProductDescription, 0);
            this.Controls.SetChildIndex(this.m_lblCustomer, 0);
            this.ResumeLayout(false);

        }

        #endregion

        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lblComments", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblComments;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lblComments_LBL", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblComments_LBL;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lblDueDate", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblDueDate;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lblDueDateLabel", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblDueDateLabel;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lblCustomer", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblCustomer;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lbDocNum", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lbDocNum;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lblProductDescription", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblProductDescription;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lblQuantityToProduce", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblQuantityToProduce;
    }
}
