namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    partial class ScaleVisualizer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_lblScaleDescription = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblScaleDescription
            // 
            this.m_lblScaleDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)))));
            this.m_lblScaleDescription.LocalizationKey = null;
            this.m_lblScaleDescription.Location = new System.Drawing.Point(0, 0);
            this.m_lblScaleDescription.Name = "m_lblScaleDescription";
            this.m_lblScaleDescription.Size = new System.Drawing.Size(960, 36);
            this.m_lblScaleDescription.Style = Foundation.WinGui.TransparentLabelStyle.ScaleName;
            this.m_lblScaleDescription.TabIndex = 1;
            this.m_lblScaleDescription.Text = "Code - Description";
            this.m_lblScaleDescription.UseMnemonic = false;
            // 
            // ScaleVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblScaleDescription);
            this.Name = "ScaleVisualizer";
            this.Size = new System.Drawing.Size(960, 36);
            this.ResumeLayout(false);

        }
    }
}
