using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Reception
{
	partial class POVisualizer
	{
		private System.ComponentModel.IContainer components = null;

		[Customization.ControlCustomizationAttribute("lblPODescription", false)]
		private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblPODescription;
        [Customization.ControlCustomizationAttribute("lblPORef", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblPORef;
        [Customization.ControlCustomizationAttribute("lblLineRef", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblLineRef;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer

		private void InitializeComponent()
		{
			m_lblPODescription = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
			m_lblPORef = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
			this.m_lblLineRef = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
			this.SuspendLayout();
			// 
			// m_lblPODescription
			// 
			this.m_lblPODescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.m_lblPODescription.LocalizationKey = null;
            this.m_lblPODescription.Location = new System.Drawing.Point(0, 0);
			this.m_lblPODescription.Name = "m_lblPODescription";
			this.m_lblPODescription.Size = new System.Drawing.Size(766, 33);
			this.m_lblPODescription.Style = Foundation.WinGui.TransparentLabelStyle.Title;
			this.m_lblPODescription.TabIndex = 0;
			this.m_lblPODescription.Text = "PO Number - Supplier Description";
			this.m_lblPODescription.UseMnemonic = false;
			// 
			// m_lblPORef
			// 
			this.m_lblPORef.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblPORef.LocalizationKey = null;
			this.m_lblPORef.Location = new System.Drawing.Point(0, 26);
			this.m_lblPORef.Name = "m_lblPORef";
			this.m_lblPORef.Size = new System.Drawing.Size(418, 28);
			this.m_lblPORef.Style = Foundation.WinGui.TransparentLabelStyle.Secondary;
			this.m_lblPORef.TabIndex = 0;
			this.m_lblPORef.Text = "PO reference";
			this.m_lblPORef.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_lblPORef.UseMnemonic = false;
            // 
            // m_lblLineRef
            // 
            this.m_lblLineRef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblLineRef.LocalizationKey = null;
			this.m_lblLineRef.Location = new System.Drawing.Point(424, 26);
			this.m_lblLineRef.Name = "m_lblLineRef";
			this.m_lblLineRef.Size = new System.Drawing.Size(342, 28);
			this.m_lblLineRef.Style = Foundation.WinGui.TransparentLabelStyle.Secondary;
			this.m_lblLineRef.TabIndex = 1;
			this.m_lblLineRef.Text = "Line ref.";
			this.m_lblLineRef.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.m_lblLineRef.UseMnemonic = false;
			// 
			// POVisualizer
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblPODescription);
            this.Controls.Add(this.m_lblPORef);
            this.Controls.Add(this.m_lblLineRef);
			this.Name = "POVisualizer";
			this.Size = new System.Drawing.Size(766, 57);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
