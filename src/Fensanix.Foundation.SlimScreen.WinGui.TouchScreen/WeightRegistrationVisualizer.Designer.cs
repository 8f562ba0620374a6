namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    partial class WeightRegistrationVisualizer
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
            this.m_lblWeightRegistration = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblCreateDateTime = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblScaleName = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblWeightRegistration
            // 
            this.m_lblWeightRegistration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblWeightRegistration.LocalizationKey = null;
            this.m_lblWeightRegistration.Location = new System.Drawing.Point(0, 25);
            this.m_lblWeightRegistration.Name = "m_lblWeightRegistration";
            this.m_lblWeightRegistration.Size = new System.Drawing.Size(793, 35);
            this.m_lblWeightRegistration.Style = Foundation.WinGui.TransparentLabelStyle.WeightBasic;
            this.m_lblWeightRegistration.TabIndex = 1;
            this.m_lblWeightRegistration.Text = "WeightRegistration";
            this.m_lblWeightRegistration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblWeightRegistration.UseMnemonic = false;
            // 
            // m_lblCreateDateTime
            // 
            this.m_lblCreateDateTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblCreateDateTime.LocalizationKey = null;
            this.m_lblCreateDateTime.Location = new System.Drawing.Point(365, -2);
            this.m_lblCreateDateTime.Name = "m_lblCreateDateTime";
            this.m_lblCreateDateTime.Size = new System.Drawing.Size(428, 35);
            this.m_lblCreateDateTime.Style = Foundation.WinGui.TransparentLabelStyle.CreateDateTime;
            this.m_lblCreateDateTime.TabIndex = 2;
            this.m_lblCreateDateTime.Text = "CreateDateTime";
            this.m_lblCreateDateTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_lblCreateDateTime.UseMnemonic = false;
            // 
            // m_lblScaleName
            // 
            this.m_lblScaleName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblScaleName.LocalizationKey = null;
            this.m_lblScaleName.Location = new System.Drawing.Point(1, -2);
            this.m_lblScaleName.Name = "m_lblScaleName";
            this.m_lblScaleName.Size = new System.Drawing.Size(549, 35);
            this.m_lblScaleName.Style = Foundation.WinGui.TransparentLabelStyle.ScaleName;
            this.m_lblScaleName.TabIndex = 3;
            this.m_lblScaleName.Text = "Scale Name";
            this.m_lblScaleName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblScaleName.UseMnemonic = false;
            // 
            // WeightRegistrationVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblScaleName);
            this.Controls.Add(this.m_lblCreateDateTime);
            this.Controls.Add(this.m_lblWeightRegistration);
            this.Name = "WeightRegistrationVisualizer";
            this.Size = new System.Drawing.Size(793, 60);
            this.ResumeLayout(false);
        }
    }
}
