namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    partial class LicensePlateVisualizer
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
            this.m_lblDescription = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblDescription
            // 
            this.m_lblDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_lblDescription.LocalizationKey = null;
            this.m_lblDescription.Location = new System.Drawing.Point(0, 0);
            this.m_lblDescription.Name = "m_lblDescription";
            this.m_lblDescription.Size = new System.Drawing.Size(726, 50);
            this.m_lblDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Fill;
            this.m_lblDescription.TabIndex = 0;
            this.m_lblDescription.Text = "Test - 123";
            this.m_lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblDescription.UseMnemonic = false;
            // 
            // LicensePlateVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblDescription);
            this.Name = "LicensePlateVisualizer";
            this.Size = new System.Drawing.Size(726, 50);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
