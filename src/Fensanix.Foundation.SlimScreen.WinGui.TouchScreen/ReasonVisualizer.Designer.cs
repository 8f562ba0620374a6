namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    partial class ReasonVisualizer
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
            this.m_lblReasonDescription = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblReasonDescription
            // 
            this.m_lblReasonDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_lblReasonDescription.LocalizationKey = null;
            this.m_lblReasonDescription.Location = new System.Drawing.Point(0, 0);
            this.m_lblReasonDescription.Name = "m_lblReasonDescription";
            this.m_lblReasonDescription.Size = new System.Drawing.Size(615, 50);
            this.m_lblReasonDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Default;
            this.m_lblReasonDescription.TabIndex = 3;
            this.m_lblReasonDescription.Text = "NO_STOCK - There is no stock available";
            this.m_lblReasonDescription.UseMnemonic = false;
            // 
            // ReasonVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblReasonDescription);
            this.Name = "ReasonVisualizer";
            this.Size = new System.Drawing.Size(615, 50);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
