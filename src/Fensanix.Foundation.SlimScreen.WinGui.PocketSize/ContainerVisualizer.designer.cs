using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	partial class ContainerVisualizer
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		[ControlCustomization("lblContainerDescription", false)]
		private TransparentStyledLabel m_lblContainerDescription;
		[ControlCustomization("lblContainerCode", false)]
		private TransparentStyledLabel m_lblContainerCode;
		[ControlCustomization("lblDocEntry", false)]
		private TransparentStyledLabel m_lblDocEntry;
		[ControlCustomization("lblEta", false)]
		private TransparentStyledLabel m_lblEta;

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
			this.m_lblContainerDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_lblContainerCode = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_lblDocEntry = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_lblEta = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.SuspendLayout();

			this.m_lblContainerDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top 
			           			| System.Windows.Forms.AnchorStyles.Bottom)
			           			| System.Windows.Forms.AnchorStyles.Left)
			           			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblContainerDescription.LocalizationKey = null;
			this.m_lblContainerDescription.Location = new System.Drawing.Point(-1, 31);
			this.m_lblContainerDescription.Name = "m_lblContainerDescription";
			this.m_lblContainerDescription.Size = new System.Drawing.Size(150, 37);
			this.m_lblContainerDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.RegularPopup;
			this.m_lblContainerDescription.TabIndex = 0;
			this.m_lblContainerDescription.Text = "Container Description Container Description Container Description Container Description Container Description Container Description ";
			this.m_lblContainerDescription.UseMnemonic = false;
			
			this.m_lblContainerCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top 
			           			| System.Windows.Forms.AnchorStyles.Left)
			           			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblContainerCode.LocalizationKey = null;
			this.m_lblContainerCode.Location = new System.Drawing.Point(0, 18);
			this.m_lblContainerCode.Name = "m_lblContainerCode";
			this.m_lblContainerCode.Size = new System.Drawing.Size(150, 20);
			this.m_lblContainerCode.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.RegularNone5;
			this.m_lblContainerCode.TabIndex = 0;
			this.m_lblContainerCode.Text = "Container reference";
			this.m_lblContainerCode.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_lblContainerCode.UseMnemonic = false;
			
			this.m_lblDocEntry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			           							| System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblDocEntry.LocalizationKey = null;
			this.m_lblDocEntry.Location = new System.Drawing.Point(61, 0);
			this.m_lblDocEntry.Name = "m_lblDocEntry";
			this.m_lblDocEntry.Size = new System.Drawing.Size(90, 20);
			this.m_lblDocEntry.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.RegularNone2;
			this.m_lblDocEntry.TabIndex = 1;
			this.m_lblDocEntry.Text = "12345678";
			this.m_lblDocEntry.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.m_lblDocEntry.UseMnemonic = false;
			
			this.m_lblEta.LocalizationKey = null;
			this.m_lblEta.Location = new System.Drawing.Point(-3, 0);
			this.m_lblEta.Name = "m_lblEta";
			this.m_lblEta.Size = new System.Drawing.Size(78, 20);
			this.m_lblEta.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.RegularNone;
			this.m_lblEta.TabIndex = 1;
			this.m_lblEta.Text = "16/08/2012";
			this.m_lblEta.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.m_lblEta.UseMnemonic = false;
			
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_lblEta);
			this.Controls.Add(this.m_lblDocEntry);
			this.Controls.Add(this.m_lblContainerCode);
			this.Controls.Add(this.m_lblContainerDescription);
			this.Name = "ContainerVisualizer";
			this.Size = new System.Drawing.Size(150, 68);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
