/*
 * Displays a document number on one label and a warehouse name followed by its code in parentheses
 * on a second label. Init builds both labels, so it has to run before any property is set.
 * Otherwise LoadLabelText would write to labels that do not exist yet.
 */
using System;
using System.Windows.Forms;

using Fensanix.Foundation.WinGui;
using System.Drawing;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.SlimScreen.Customization;
using System.ComponentModel;
using TransparentStyledLabel = Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Reception
{
	public class WTRVisualizer : VisualizerBase
	{
		int m_docNum;
		string m_fromWhsCode;
		string m_fromWhsName;

		private IContainer components;

		[ControlCustomization("lblWTRDescription")]
		private TransparentStyledLabel m_lblWTRDescription;
		[ControlCustomization("lblWhs")]
		private TransparentStyledLabel m_lblWhs;

		#region Constructor

		public WTRVisualizer()
			: base()
		{}

		#endregion

		protected override void Init()
		{
			InitializeComponent();
		}

		#region Properties

		public int DocNum
		{
			get { return m_docNum; }
			// Each setter reformats both labels, so the display stays current whichever of the
			// three values changes.
			set { m_docNum = value; LoadLabelText(); }
		}

		public string FromWhsCode
		{
			get { return m_fromWhsCode; }
			set { m_fromWhsCode = value; LoadLabelText(); }
		}

		public string FromWhsName
		{
			get { return m_fromWhsName; }
			set { m_fromWhsName = value; LoadLabelText(); }
		}

		#endregion

		#region Overrided methods

		protected override void LoadLabelText()
		{
			m_lblWTRDescription.Text = String.Format("{0}",
				m_docNum);
			// A name "Main" with code "01" shows "Main (01)". String.Format renders a null
			// argument as empty text, so an unset code gives "Main ()".
			m_lblWhs.Text = String.Format("{0} ({1})",
				m_fromWhsName, m_fromWhsCode);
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
			this.m_lblWTRDescription = new TransparentStyledLabel();
			this.m_lblWhs = new TransparentStyledLabel();
			this.SuspendLayout();
			// m_lblWTRDescription
			this.m_lblWTRDescription.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
									| AnchorStyles.Right)));
			this.m_lblWTRDescription.LocalizationKey = null;
			this.m_lblWTRDescription.Location = new Point(0, 0);
			this.m_lblWTRDescription.Name = "m_lblWTRDescription";
			this.m_lblWTRDescription.Size = new Size(195, 20);
			this.m_lblWTRDescription.Style = TransparentLabelStyle.MediumGrayBoldLeftAligned;
			this.m_lblWTRDescription.TabIndex = 0;
			this.m_lblWTRDescription.Text = "WTR Number - Supplier Description";
			this.m_lblWTRDescription.UseMnemonic = false;
			// m_lblWhs
			this.m_lblWhs.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
									| AnchorStyles.Left)
									| AnchorStyles.Right)));
			this.m_lblWhs.LocalizationKey = null;
			this.m_lblWhs.Location = new Point(0, 16);
			this.m_lblWhs.Name = "m_lblWhs";
			this.m_lblWhs.Size = new Size(195, 35);
			this.m_lblWhs.Style = TransparentLabelStyle.MediumGrayLeftAligned;
			this.m_lblWhs.TabIndex = 0;
			this.m_lblWhs.Text = "WTR reference";
			this.m_lblWhs.TextAlign = ContentAlignment.TopRight;
			this.m_lblWhs.UseMnemonic = false;
			// WTRVisualizer
			this.AutoScaleMode = AutoScaleMode.None;
			this.Controls.Add(this.m_lblWTRDescription);
			this.Controls.Add(this.m_lblWhs);
			this.Name = "WTRVisualizer";
			this.Size = new Size(195, 50);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
