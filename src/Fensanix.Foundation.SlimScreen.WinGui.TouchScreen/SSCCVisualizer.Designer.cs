namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    partial class SSCCVisualizer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region - Component Designer generated code

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblSSCCDescription = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblLocation = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblWhs = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // lblSSCCDescription
            // 
            this.m_lblSSCCDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblSSCCDescription.LocalizationKey = null;
            this.m_lblSSCCDescription.Location = new System.Drawing.Point(0, 25);
            this.m_lblSSCCDescription.Name = "m_lblSSCCDescription";
            this.m_lblSSCCDescription.Size = new System.Drawing.Size(793, 35);
            this.m_lblSSCCDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.SmallLabel;
            this.m_lblSSCCDescription.TabIndex = 1;
            this.m_lblSSCCDescription.Text = "SSCC";
            this.m_lblSSCCDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblSSCCDescription.UseMnemonic = false;
            // 
            // lblLocation
            // 
            this.m_lblLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblLocation.LocalizationKey = null;
            this.m_lblLocation.Location = new System.Drawing.Point(1, -2);
            this.m_lblLocation.Name = "m_lblLocation";
            this.m_lblLocation.Size = new System.Drawing.Size(492, 35);
            this.m_lblLocation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.CurrentStorageLocation;
            this.m_lblLocation.TabIndex = 2;
            this.m_lblLocation.Text = "Location";
            this.m_lblLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblLocation.UseMnemonic = false;
            // 
            // lblWhs
            // 
            this.m_lblWhs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblWhs.LocalizationKey = null;
            this.m_lblWhs.Location = new System.Drawing.Point(499, -1);
            this.m_lblWhs.Name = "m_lblWhs";
            this.m_lblWhs.Size = new System.Drawing.Size(294, 35);
            this.m_lblWhs.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.CurrentWarehouse;
            this.m_lblWhs.TabIndex = 3;
            this.m_lblWhs.Text = "Location";
            this.m_lblWhs.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_lblWhs.UseMnemonic = false;
            // 
            // SSCCVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblWhs);
            this.Controls.Add(this.m_lblLocation);
            this.Controls.Add(this.m_lblSSCCDescription);
            this.Name = "SSCCVisualizer";
            this.Size = new System.Drawing.Size(793, 60);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
