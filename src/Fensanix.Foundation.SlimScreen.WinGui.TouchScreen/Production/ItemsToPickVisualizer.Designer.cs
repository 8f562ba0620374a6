using Fensanix.Foundation.SlimScreen.Customization;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    partial class ItemsToPickVisualizer
    {
        private System.ComponentModel.IContainer components = null;

        [ControlCustomization("lblProductDescription", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblProductDescription;
        [ControlCustomization("lblQuantityToPick", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblQuantityToPick;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_lblProductDescription = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblQuantityToPick = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblProductDescription
            // 
            this.m_lblProductDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblProductDescription.LocalizationKey = null;
            this.m_lblProductDescription.Location = new System.Drawing.Point(2, 2);
            this.m_lblProductDescription.Name = "m_lblProductDescription";
            this.m_lblProductDescription.Size = new System.Drawing.Size(480, 50);
            this.m_lblProductDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Normal;
            this.m_lblProductDescription.TabIndex = 0;
            this.m_lblProductDescription.Text = "Product description";
            this.m_lblProductDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblProductDescription.UseMnemonic = false;
            // 
            // m_lblQuantityToPick
            // 
            this.m_lblQuantityToPick.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantityToPick.LocalizationKey = null;
            this.m_lblQuantityToPick.Location = new System.Drawing.Point(467, 2);
            this.m_lblQuantityToPick.Name = "m_lblQuantityToPick";
            this.m_lblQuantityToPick.Size = new System.Drawing.Size(190, 50);
            this.m_lblQuantityToPick.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Bold;
            this.m_lblQuantityToPick.TabIndex = 0;
            this.m_lblQuantityToPick.Text = "100";
            this.m_lblQuantityToPick.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblQuantityToPick.UseMnemonic = false;
            // 
            // ItemsToPickVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblQuantityToPick);
            this.Controls.Add(this.m_lblProductDescription);
            this.Name = "ItemsToPickVisualizer";
            this.Size = new System.Drawing.Size(660, 52);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
