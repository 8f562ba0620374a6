namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Production
{
    partial class ProductionOrderLineVisualizer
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
            this.m_lblQuantity = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblProductDescription
            // 
            this.m_lblProductDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblProductDescription.LocalizationKey = null;
            this.m_lblProductDescription.Location = new System.Drawing.Point(2, -1);
            this.m_lblProductDescription.Name = "m_lblProductDescription";
            this.m_lblProductDescription.Size = new System.Drawing.Size(146, 43);
            this.m_lblProductDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.BoldFourHundred;
            this.m_lblProductDescription.TabIndex = 0;
            this.m_lblProductDescription.Text = "Product description";
            this.m_lblProductDescription.UseMnemonic = false;
            // 
            // m_lblQuantity
            // 
            this.m_lblQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantity.LocalizationKey = null;
            this.m_lblQuantity.Location = new System.Drawing.Point(154, 2);
            this.m_lblQuantity.Name = "m_lblQuantity";
            this.m_lblQuantity.Size = new System.Drawing.Size(81, 20);
            this.m_lblQuantity.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.StyleNormalQuantity;
            this.m_lblQuantity.TabIndex = 15;
            this.m_lblQuantity.Text = "12345678";
            this.m_lblQuantity.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblQuantity.UseMnemonic = false;
            // 
            // ProductionOrderLineVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblProductDescription);
            this.Controls.Add(this.m_lblQuantity);
            this.Name = "ProductionOrderLineVisualizer";
            this.Size = new System.Drawing.Size(235, 42);
            this.ResumeLayout(false);

        }

        #endregion

        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lblQuantity", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblQuantity;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lblProductDescription", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblProductDescription;
    }
}
