using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Reception
{
	public class ZoneTypeVisualizer : VisualizerBase
	{
		#region -[Private members]-

		private string m_zoneTypeCode;

		private string m_zoneTypeName;

		private string m_reasonCode;

		private string m_reasonName;

		private string m_needsReason;

		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region -[Component members]-

		/// <summary>
		/// Zone type description
		/// </summary>
		[ControlCustomization("lblZoneTypeDescription")]
		private TransparentStyledLabel m_lblZoneTypeDescription;

		/// <summary>
		/// Description of reason code
		/// </summary>
		[ControlCustomization("lblReasonDescription")]
		private TransparentStyledLabel m_lblReasonDescription;

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public ZoneTypeVisualizer()
		{
		}

		/// <summary>
		/// Initializes the visualizer
		/// </summary>
		protected override void Init()
		{
			InitializeComponent();
		}

		#region -[Public Properties]-
        
		/// <summary>
		/// Depo zone type code used to load the depo zone type description
		/// </summary>
		public string ZoneTypeCode
		{
			set
			{
				m_zoneTypeCode = value;

				LoadZoneTypeDescription();
			}
			get
			{
				return (m_zoneTypeCode);
			}
		}

		/// <summary>
		/// Depo zone type name. 
		/// </summary>
		public string ZoneTypeName
		{
			set
			{
				m_zoneTypeName = value;

				LoadZoneTypeDescription();
			}
			get
			{
				return (m_zoneTypeName);
			}
		}

		/// <summary>
		/// Reason code
		/// </summary>
		public string ReasonCode
		{
			set
			{
				m_reasonCode = value;

				LoadReasonDescription();
			}
			get
			{
				return (m_reasonCode);
			}
		}

		/// <summary>
		/// Reason name.
		/// </summary>
		public string ReasonName
		{
			set
			{
				m_reasonName = value;

				LoadReasonDescription();
			}
			get
			{
				return (m_reasonName);
			}
		}

		/// <summary>
		/// "Needs reason" value
		/// </summary>
		public string NeedsReason
		{
			set
			{
				m_needsReason = value;

				LoadReasonDescription();
			}
			get
			{
				return (m_needsReason);
			}
		}

		#endregion

		#region -[Private Methods]-

		
		/// <summary>
		/// Loads depo zone type description
		/// </summary>
		private void LoadZoneTypeDescription()
		{
			m_lblZoneTypeDescription.Text = "(" + Localizer.GUILocalizer.ResourceStore.GetValue<string>("LBL_TEXT_NOT_YET_COMPLETED") + ")";

			if (!string.IsNullOrEmpty(m_zoneTypeCode))
			{
				m_lblZoneTypeDescription.Text = m_zoneTypeName;
			}
		}

		/// <summary>
		/// Loads reason description
		/// </summary>
		private void LoadReasonDescription()
		{
			m_lblReasonDescription.Text = "";

			if (!string.IsNullOrEmpty(m_reasonName))
			{
				m_lblReasonDescription.Text = m_reasonName;
			}
		}

		#endregion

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

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_lblZoneTypeDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_lblReasonDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.SuspendLayout();
			// 
			// m_lblZoneTypeDescription
			// 
			this.m_lblZoneTypeDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblZoneTypeDescription.LocalizationKey = null;
			this.m_lblZoneTypeDescription.Location = new System.Drawing.Point(0, -2);
			this.m_lblZoneTypeDescription.Margin = new System.Windows.Forms.Padding(0);
			this.m_lblZoneTypeDescription.Name = "m_lblZoneTypeDescription";
			this.m_lblZoneTypeDescription.Size = new System.Drawing.Size(162, 44);
			this.m_lblZoneTypeDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Small;
			this.m_lblZoneTypeDescription.TabIndex = 2;
			this.m_lblZoneTypeDescription.Text = "Cold Area - Line 22222222222222";
			this.m_lblZoneTypeDescription.UseMnemonic = false;
			// 
			// m_lblReasonDescription
			// 
			this.m_lblReasonDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblReasonDescription.LocalizationKey = null;
			this.m_lblReasonDescription.Location = new System.Drawing.Point(0, 34);
			this.m_lblReasonDescription.Margin = new System.Windows.Forms.Padding(0);
			this.m_lblReasonDescription.Name = "m_lblReasonDescription";
			this.m_lblReasonDescription.Size = new System.Drawing.Size(162, 34);
			this.m_lblReasonDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Description;
			this.m_lblReasonDescription.TabIndex = 3;
			this.m_lblReasonDescription.Text = "Reason Description - Line 22222";
			this.m_lblReasonDescription.UseMnemonic = false;
			// 
			// ZoneTypeVisualizer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_lblReasonDescription);
			this.Controls.Add(this.m_lblZoneTypeDescription);
			this.Name = "ZoneTypeVisualizer";
			this.Size = new System.Drawing.Size(162, 68);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
