/*
 * Shows one item to pick as two labels: the item code and description on the left, and a
 * "#"-prefixed quantity with its unit of measure on the right. Each of the four property setters
 * stores its value and rebuilds both label texts at once. LoadLabelText dereferences both labels,
 * so the setters depend on Init having run InitializeComponent first.
 */
#region Using directives

using System.ComponentModel;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.WinGui;

#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Production
{
	public class ItemsToPickVisualizer : VisualizerBase
	{
		private double m_quantity;
		private string m_itemDescription;
		private string m_itemCode;
		private string m_uom;
		private IContainer components;

		public ItemsToPickVisualizer()
		{
		}

		protected override void Init()
		{
			InitializeComponent();
		}

		public string ItemDescription
		{
			get { return m_itemDescription; }
			set
			{
				m_itemDescription = value;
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

		public string Uom
		{
			get { return m_uom; }
			set
			{
				m_uom = value;
				LoadLabelText();
			}
		}

		public double Quantity
		{
			get { return m_quantity; }
			set
			{
				m_quantity = value;
				LoadLabelText();
			}
		}

		/// <summary>
		/// Both labels are rebuilt from all four fields on every call, so fields not yet set go to
		/// the formatters as null, or 0 for the quantity. The description never gets a third value,
		/// and BuildQuantity always gets false.
		/// </summary>
		protected override void LoadLabelText()
		{
			m_lblProductDescription.Text = Fensanix.Foundation.Utilities.FormattingHelper.BuildItemDescription(m_itemCode, m_itemDescription, null);
			m_lblQuantityToPick.Text = "#" + FormattingHelper.BuildQuantity(m_quantity, m_uom, false);
		}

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
			m_lblProductDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			m_lblQuantityToPick = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			SuspendLayout();
			// 
			// m_lblProductDescription
			// 
			m_lblProductDescription.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			m_lblProductDescription.LocalizationKey = null;
			m_lblProductDescription.Location = new System.Drawing.Point(2, 2);
			m_lblProductDescription.Name = "m_lblProductDescription";
			m_lblProductDescription.Size = new System.Drawing.Size(138, 43);
			m_lblProductDescription.Style = (Fensanix.Foundation.WinGui.TransparentLabelStyle)1;
			m_lblProductDescription.TabIndex = 0;
			m_lblProductDescription.Text = "Product description";
			m_lblProductDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_lblProductDescription.UseMnemonic = false;
			// 
			// m_lblQuantityToPick
			// 
			m_lblQuantityToPick.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			m_lblQuantityToPick.LocalizationKey = null;
			m_lblQuantityToPick.Location = new System.Drawing.Point(146, 2);
			m_lblQuantityToPick.Name = "m_lblQuantityToPick";
			m_lblQuantityToPick.Size = new System.Drawing.Size(76, 43);
			m_lblQuantityToPick.Style = (Fensanix.Foundation.WinGui.TransparentLabelStyle)3;
			m_lblQuantityToPick.TabIndex = 0;
			m_lblQuantityToPick.Text = "100";
			m_lblQuantityToPick.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			m_lblQuantityToPick.UseMnemonic = false;
			// 
			// ItemsToPickVisualizer
			// 
			AutoScaleMode = AutoScaleMode.None;
			Controls.Add(m_lblQuantityToPick);
			Controls.Add(m_lblProductDescription);
			Name = "ItemsToPickVisualizer";
			Size = new System.Drawing.Size(222, 45);
			ResumeLayout(false);
		}

		#region Form elements declaration

		/// <summary>
		/// The first argument is the customization key for this label, which is the field name
		/// without its "m_" prefix.
		/// </summary>
		[ControlCustomization("lblProductDescription", false)]
		private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblProductDescription;
		[ControlCustomization("lblQuantityToPick", false)]
		private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblQuantityToPick;
		#endregion
	}
}
