/*
 * Shows a route as one title label, made of the description and the date joined by " - ". Setting
 * either property stores the value and rebuilds the label at once. The label control is created in
 * Init, so the label can only be updated after Init has run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;

using TransparentStyledLabel = Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Shipping
{
	#region RouteVisualizer

	public class RouteVisualizer : VisualizerBase
	{
		#region Variables

		private string m_routeDescription;
		private string m_routeDate;

		private IContainer components = null;

		[ControlCustomization("lblRouteDescription", false)]
		private TransparentStyledLabel m_lblRouteDescription;

		#endregion

		#region Constructor

		public RouteVisualizer() : base() { }

		protected override void Init()
		{
			InitializeComponent();
		}

		#endregion

		#region Properties

		public string RouteDescription
		{
			get { return this.m_routeDescription; }
			set
			{
				m_routeDescription = value;
				LoadLabelText();
			}
		}

		public DateTime RouteDate
		{
			set
			{
				// Only the formatted text is kept, as four-digit year, month and day joined by
				// hyphens, so the property has no getter that returns a DateTime.
				m_routeDate = value.ToString("yyyy-MM-dd");
				LoadLabelText();
			}
		}

		#endregion

		#region UI

		protected override void LoadLabelText()
		{
			// A part that has not been set yet is null and adds nothing to the text. With only a
			// description set, the label ends in " - ".
			this.m_lblRouteDescription.Text = this.m_routeDescription + " - " + this.m_routeDate;
		}

		#endregion

		#region Component Designer generated code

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
			this.m_lblRouteDescription = new TransparentStyledLabel();
			this.SuspendLayout();
			// 
			// m_lblRouteDescription
			// 
			this.m_lblRouteDescription.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
			| AnchorStyles.Left)
			| AnchorStyles.Right)));
			this.m_lblRouteDescription.LocalizationKey = null;
			this.m_lblRouteDescription.Location = new Point(0, 0);
			this.m_lblRouteDescription.Name = "m_lblRouteDescription";
			this.m_lblRouteDescription.Size = new Size(772, 55);
			this.m_lblRouteDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Title;
			this.m_lblRouteDescription.TabIndex = 1;
			this.m_lblRouteDescription.Text = "Customer name - Customer address";
			this.m_lblRouteDescription.UseMnemonic = false;
			// 
			// RouteVisualizer
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.None;
			this.Controls.Add(this.m_lblRouteDescription);
			this.Name = "RouteVisualizer";
			this.Size = new Size(772, 55);
			this.ResumeLayout(false);
		}

		#endregion
	}

	#endregion
}
