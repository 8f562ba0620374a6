/*
 * A grid row control that shows one supplier as "code - name" in a single label. Each property
 * setter stores its value and then rebuilds the label, so the text is always built from both
 * fields. For example, code "S01" with name "North" shows "S01 - North".
 */
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Reception
{
	/// <summary>
	/// Visualizer for the selectina supplier
	/// </summary>
	public class SupplierVisualizer : VisualizerBase
	{
		#region Class Variables
		string m_supplierName;
		string m_supplierCode;
		private System.ComponentModel.IContainer components;
		[ControlCustomization("lblSupplierDescription", false)]
		private TransparentStyledLabel m_lblSupplierDescription;
		#endregion


		#region Constructor

		/// <summary>
		/// Creates a new instance of <see cref="SupplierVisualizer"/> class.
		/// </summary>
		public SupplierVisualizer()
		{
		}
		#endregion

		/// <summary>
		/// The label is created here rather than in the constructor. LoadLabelText uses the label,
		/// so the properties can be set only after Init has run.
		/// </summary>
		protected override void Init()
		{
			InitializeComponent();
		}

		#region Public methods

		/// <summary>
		/// gets or sets supplier name
		/// </summary>
		public string SupplierName
		{
			get
			{
				return m_supplierName;
			}
			set
			{
				m_supplierName = value;
				this.LoadLabelText();
			}
		}

		/// <summary>
		/// gets or sets supplier code 
		/// </summary>
		public string SupplierCode
		{
			get
			{
				return m_supplierCode;
			}
			set
			{
				m_supplierCode = value;
				this.LoadLabelText();
			}
		}
		#endregion

		protected override void LoadLabelText()
		{
			// A null part concatenates as empty: with code "S01" and no name yet, the label reads
			// "S01 - ".
			m_lblSupplierDescription.Text = m_supplierCode + " - " + m_supplierName;
		}

		#region Designer code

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

		private void InitializeComponent()
		{
			this.m_lblSupplierDescription = new TransparentStyledLabel();
			this.SuspendLayout();
			// 
			// m_lblSupplierDescription
			// 
			this.m_lblSupplierDescription.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			this.m_lblSupplierDescription.LocalizationKey = null;
			this.m_lblSupplierDescription.Location = new System.Drawing.Point(2, 0);
			this.m_lblSupplierDescription.Name = "m_lblSupplierDescription";
			this.m_lblSupplierDescription.Size = new System.Drawing.Size(165, 33);
			this.m_lblSupplierDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.LabelOnSelectedRow;
			this.m_lblSupplierDescription.TabIndex = 1;
			this.m_lblSupplierDescription.Text = "SupplierDescription";
			this.m_lblSupplierDescription.UseMnemonic = false;
			// 
			// SupplierVisualizer
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.Controls.Add(this.m_lblSupplierDescription);
			this.Name = "SupplierVisualizer";
			this.Size = new System.Drawing.Size(170, 36);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
