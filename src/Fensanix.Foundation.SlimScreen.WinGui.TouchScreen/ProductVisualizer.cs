/*
 * Displays one product as a single line of text: each of the GTIN, ItemCode and ItemName setters
 * stores its value and then rebuilds the label text from all three fields. Init creates the label
 * through InitializeComponent, so the setters rely on it having run before any value is set.
 */
using System.ComponentModel;
using Fensanix.Foundation.WinGui.TouchScreen;
using Label = Fensanix.Foundation.WinGui.Label;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
	public class ProductVisualizer : VisualizerBase
	{
		#region private members
		private string m_gtin;
		private string m_itemCode;
		private string m_itemName;
		private System.ComponentModel.IContainer components;
		#endregion

		#region constructor
		public ProductVisualizer()
		{
		}
		#endregion

		#region public properities
		public string GTIN
		{
			get { return m_gtin; }
			set
			{
				m_gtin = value;
				// Rebuilding on every set keeps the label in step with the latest values,
				// whichever property changes.
				LoadLabelText();
			}
		}

		public string ItemCode
		{
			get { return m_itemCode; }
			set
			{
				m_itemCode = value;
				LoadLabelText();
			}
		}

		public string ItemName
		{
			get { return m_itemName; }
			set
			{
				m_itemName = value;
				LoadLabelText();
			}
		}

		

		#endregion

		#region overrides

		protected override void Init()
		{
			InitializeComponent();
		}

		protected override void LoadLabelText()
		{
			// Null fields join as empty strings, so GTIN "123", a null item code and the name
			// "Milk" give "123 - , Milk".
			m_lblProductDescription.Text = m_gtin + " - " + m_itemCode + ", " + m_itemName;
		}
		#endregion

		#region Windows.Forms Designer Code 

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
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
			this.m_lblProductDescription = new TransparentStyledLabel();
			this.SuspendLayout();
			// 
			// m_lblProductDescription
			// 
			this.m_lblProductDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblProductDescription.LocalizationKey = null;
			this.m_lblProductDescription.Location = new System.Drawing.Point(0, 0);
			this.m_lblProductDescription.Name = "m_lblProductDescription";
			this.m_lblProductDescription.Size = new System.Drawing.Size(960, 54);
			this.m_lblProductDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Large;
			this.m_lblProductDescription.TabIndex = 0;
			this.m_lblProductDescription.Text = "GTIN - Product Description";
			this.m_lblProductDescription.UseMnemonic = false;
			// 
			// ProductVisualizer
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_lblProductDescription);
			this.Name = "ProductVisualizer";
			this.Size = new System.Drawing.Size(960, 54);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region controls
		[Customization.ControlCustomization("lblProductDescription", false)]
		private TransparentStyledLabel m_lblProductDescription;
		#endregion
	}
}
