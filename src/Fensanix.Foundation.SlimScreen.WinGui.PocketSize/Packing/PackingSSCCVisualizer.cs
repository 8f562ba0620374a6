/*
 * Shows one packing unit on a small panel: a location label beside step and arrow images, a
 * customer-and-address line, and one or two SSCC labels. The SSCC, MasterSSCC, CardName and
 * ShipToAddress setters each store their value and rebuild the description and SSCC labels at
 * once, so they can be set in any order and the panel is current after each one. LocationCode
 * refreshes only the location label.
 */
using System;
using System.Windows.Forms;

using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Packing
{
	public class PackingSSCCVisualizer : VisualizerBase
	{
		#region Constructors
		public PackingSSCCVisualizer()
		{
		}
		#endregion Constructors

		#region Public/protected/private methods
		protected override void Init()
		{
			this.InitializeComponent();
		}

		public string SSCC
		{
			get
			{
				return m_sscc;
			}
			set
			{
				m_sscc = value;

				this.LoadLabelText();
			}
		}

		public string MasterSSCC
		{
			get
			{
				return m_masterSSCC;
			}
			set
			{
				m_masterSSCC = value;

				this.LoadLabelText();
			}
		}

		public string CardName
		{
			get
			{
				return m_cardName;
			}
			set
			{
				m_cardName = value;

				this.LoadLabelText();
			}
		}

		public string ShipToAddress
		{
			get
			{
				return m_shipToAddress;
			}
			set
			{
				m_shipToAddress = value;

				this.LoadLabelText();
			}
		}

		public string LocationCode
		{
			get
			{
				return m_locationCode;
			}
			set
			{
				m_locationCode = value;

				this.LoadLocationLabelText();
			}
		}

		/// <summary>
		/// Missing parts are shown as placeholders, so an unset card name appears as
		/// "&lt;CardName&gt;". The address lines are joined with commas, and a ", , " left by an
		/// empty line is collapsed once: "Street 1\r\r1234 City" becomes "Street 1, , 1234 City"
		/// and then "Street 1, 1234 City".
		/// </summary>
		protected override void LoadLabelText()
		{
			this.m_lbDescription.Text = (string.IsNullOrEmpty(m_cardName) ? "<CardName>" : m_cardName)
				+ " - " + (string.IsNullOrEmpty(m_shipToAddress) ? "<ShipToAddress>" : m_shipToAddress.Replace("\r", ", ").Replace(", , ", ", "));
			this.m_lblSSCC.Text = m_sscc;

			// With no master SSCC the unit's own SSCC goes into the larger Transparent14 master
			// label and the smaller label is cleared, so the same number never shows twice. With a
			// master SSCC, the master is shown large and the unit's own SSCC is shown small below
			// it.
			if(string.IsNullOrEmpty(m_masterSSCC)) {
				this.m_lblMasterSSCC.Text = m_sscc;
				this.m_lblSSCC.Text = "";
			}
			else {
				this.m_lblMasterSSCC.Text = m_masterSSCC;
				this.m_lblSSCC.Text = m_sscc;
			}
		}

		/// <summary>
		/// Kept apart from LoadLabelText so that changing the location leaves the description and
		/// SSCC labels alone.
		/// </summary>
		private void LoadLocationLabelText()
		{
			this.m_lblLocation.Text = this.m_locationCode;
		}
		#endregion Public/protected/private methods

		#region Protected fields
		private string m_sscc;
		private string m_cardName;
		private string m_shipToAddress;
		private string m_locationCode;
		private string m_masterSSCC; 
		#endregion Protected fields

		#region Designer generated Fields
        private System.ComponentModel.IContainer components;
		#endregion Designer generated Fields

		#region Designer generated code
		[ControlCustomization("lbDescription")]
		private TransparentStyledLabel m_lbDescription;
		[ControlCustomization("lblSSCC")]
		private TransparentStyledLabel m_lblSSCC;
		private System.Windows.Forms.PictureBox m_pbArrow;
		[ControlCustomization("lblLocation")]
		private TransparentStyledLabel m_lblLocation;
		private System.Windows.Forms.PictureBox m_pbStep;
		[ControlCustomization("lblMasterSSCC")]
		private TransparentStyledLabel m_lblMasterSSCC;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.m_lbDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_lblSSCC = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_pbArrow = new System.Windows.Forms.PictureBox();
			this.m_lblLocation = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_pbStep = new System.Windows.Forms.PictureBox();
			this.m_lblMasterSSCC = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbStep)).BeginInit();
			this.SuspendLayout();
			// 
			// m_lbDescription
			// 
			this.m_lbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lbDescription.LocalizationKey = null;
			this.m_lbDescription.Location = new System.Drawing.Point(-2, 19);
			this.m_lbDescription.Name = "m_lbDescription";
			this.m_lbDescription.Size = new System.Drawing.Size(189, 34);
			this.m_lbDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Transparent10;
			this.m_lbDescription.TabIndex = 1;
			this.m_lbDescription.Text = "Customer Name - Street 1, 1234 City, Country";
			this.m_lbDescription.UseMnemonic = false;
			// 
			// m_lblSSCC
			// 
			this.m_lblSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblSSCC.LocalizationKey = null;
			this.m_lblSSCC.Location = new System.Drawing.Point(3, 63);
			this.m_lblSSCC.Name = "m_lblSSCC";
			this.m_lblSSCC.Size = new System.Drawing.Size(187, 16);
			this.m_lblSSCC.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Transparent8;
			this.m_lblSSCC.TabIndex = 1;
			this.m_lblSSCC.Text = "123456789012345678";
			this.m_lblSSCC.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.m_lblSSCC.UseMnemonic = false;
			// 
			// m_pbArrow
			// 
			this.m_pbArrow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.m_pbArrow.Image = (System.Drawing.Image)(Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.FromToArrow);
			this.m_pbArrow.InitialImage = null;
			this.m_pbArrow.Location = new System.Drawing.Point(25, 1);
			this.m_pbArrow.Name = "m_pbArrow";
			this.m_pbArrow.Size = new System.Drawing.Size(15, 19);
			this.m_pbArrow.TabIndex = 16;
			this.m_pbArrow.TabStop = false;
			// 
			// m_lblLocation
			// 
			this.m_lblLocation.LocalizationKey = null;
			this.m_lblLocation.Location = new System.Drawing.Point(39, 0);
			this.m_lblLocation.Name = "m_lblLocation";
			this.m_lblLocation.Size = new System.Drawing.Size(162, 22);
			this.m_lblLocation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Transparent14;
			this.m_lblLocation.TabIndex = 14;
			this.m_lblLocation.Text = "Z1-A-032-D1234";
			this.m_lblLocation.UseMnemonic = false;
			// 
			// m_pbStep
			// 
			this.m_pbStep.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.m_pbStep.Image = (System.Drawing.Image)(Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.step);
			this.m_pbStep.InitialImage = null;
			this.m_pbStep.Location = new System.Drawing.Point(1, 0);
			this.m_pbStep.Name = "m_pbStep";
			this.m_pbStep.Size = new System.Drawing.Size(27, 28);
			this.m_pbStep.TabIndex = 15;
			this.m_pbStep.TabStop = false;
			// 
			// m_lblMasterSSCC
			// 
			this.m_lblMasterSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblMasterSSCC.LocalizationKey = null;
			this.m_lblMasterSSCC.Location = new System.Drawing.Point(2, 48);
			this.m_lblMasterSSCC.Name = "m_lblMasterSSCC";
			this.m_lblMasterSSCC.Size = new System.Drawing.Size(187, 20);
			this.m_lblMasterSSCC.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Transparent14;
			this.m_lblMasterSSCC.TabIndex = 1;
			this.m_lblMasterSSCC.Text = "123456789012345678";
			this.m_lblMasterSSCC.UseMnemonic = false;
			// 
			// PackingSSCCVisualizer
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_lbDescription);
			this.Controls.Add(this.m_lblLocation);
			this.Controls.Add(this.m_pbArrow);
			this.Controls.Add(this.m_pbStep);
			this.Controls.Add(this.m_lblMasterSSCC);
			this.Controls.Add(this.m_lblSSCC);
			this.Name = "PackingSSCCVisualizer";
			this.Size = new System.Drawing.Size(190, 80);
			((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbStep)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion Windows Form Designer generated code

		#endregion
	}
}
