#region

using System.ComponentModel;
using Fensanix.Foundation.WinGui.PocketSize;

#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Reception
{
	/// <summary> This class represents a component that is used to visualize PO in Reception screen. </summary>
	partial class POVisualizer
	{
		#region Variables

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_lblPODescription = new TransparentStyledLabel();
            this.m_lblPORef = new TransparentStyledLabel();
            this.m_lblLineRef = new TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblPODescription
            // 
            this.m_lblPODescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblPODescription.LocalizationKey = null;
            this.m_lblPODescription.Location = new System.Drawing.Point(0, 0);
            this.m_lblPODescription.Name = "m_lblPODescription";
            this.m_lblPODescription.Size = new System.Drawing.Size(195, 33);
            this.m_lblPODescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Default;
            this.m_lblPODescription.TabIndex = 0;
            this.m_lblPODescription.Text = "PO Number - Supplier Description";
            this.m_lblPODescription.UseMnemonic = false;
            // 
            // m_lblPORef
            // 
            this.m_lblPORef.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_lblPORef.LocalizationKey = null;
            this.m_lblPORef.Location = new System.Drawing.Point(0, 33);
            this.m_lblPORef.Name = "m_lblPORef";
            this.m_lblPORef.Size = new System.Drawing.Size(195, 17);
            this.m_lblPORef.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Subheader;
            this.m_lblPORef.TabIndex = 0;
            this.m_lblPORef.Text = "PO reference";
            this.m_lblPORef.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblPORef.UseMnemonic = false;
            // 
            // m_lblLineRef
            // 
            this.m_lblLineRef.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_lblLineRef.LocalizationKey = null;
            this.m_lblLineRef.Location = new System.Drawing.Point(0, 50);
            this.m_lblLineRef.Name = "m_lblLineRef";
            this.m_lblLineRef.Size = new System.Drawing.Size(195, 17);
            this.m_lblLineRef.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Subheader;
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
            this.Size = new System.Drawing.Size(195, 67);
            this.ResumeLayout(false);

		}
		#endregion


        #region Controls static text

		/// <summary>
		/// Label containing description for received document
		/// </summary>
		[SlimScreen.Customization.ControlCustomization("lblPODescription", false)]
		private TransparentStyledLabel m_lblPODescription;
        
		/// <summary>
		/// Label containing PO supplier reference.
		/// </summary>
		[SlimScreen.Customization.ControlCustomization("lblPORef", false)]
		private TransparentStyledLabel m_lblPORef;
        
        /// <summary>
        /// The lbl item reference
        /// </summary>
		[SlimScreen.Customization.ControlCustomization("lblLineRef", false)]
		private TransparentStyledLabel m_lblLineRef;

        #endregion
    }
}
