namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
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
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblProductDescription = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblProductDescription
            // 
            this.m_lblProductDescription.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblProductDescription.LocalizationKey = null;
            this.m_lblProductDescription.Location = new System.Drawing.Point(2, -1);
            this.m_lblProductDescription.Name = "m_lblProductDescription";
            this.m_lblProductDescription.Size = new System.Drawing.Size(727, 51);
            this.m_lblProductDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.TransparentHeader;
            this.m_lblProductDescription.TabIndex = 0;
            this.m_lblProductDescription.Text = "Product description";
            this.m_lblProductDescription.UseMnemonic = false;
            // 
            // ProductionOrderLineVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblProductDescription);
            this.Name = "ProductionOrderLineVisualizer";
            this.Size = new System.Drawing.Size(732, 50);
            this.ResumeLayout(false);

        }
        #endregion

        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lblProductDescription", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblProductDescription;
    }
}
