/*
 * Shows one unit as a 190x44 control: a bold description line above a normal-weight SSCC line.
 * Each property setter stores its value and then rewrites both labels, so setting any property
 * only works once the labels created in InitializeComponent exist. Until a description or SSCC is
 * set, the labels keep their designer text.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.SlimScreen.Customization;
using TransparentLabelStyle = Fensanix.Foundation.WinGui.TransparentLabelStyle;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.MoveOrder
{
	/// <summary>
	/// Two-line display of one unit: the item description on top and the SSCC below it.
	/// </summary>
	public class MOVisualizerSSCC : VisualizerBase
	{
		#region Private fields

		private string m_sscc;
		private string m_itemCode;
        private string m_itemDescription;
        private string m_itemBarCode;

		private IContainer components = null;
		#endregion

		#region Controls

		[ControlCustomization("lblMODescription", false)]
		private TransparentStyledLabel m_lblMODescription;
        [ControlCustomization("lblSSCC", false)]
        private TransparentStyledLabel m_lblSSCC;

		#endregion

		#region Constructors
		public MOVisualizerSSCC()
			: base()
		{
		}
		#endregion

		#region Protected methods
		/// <summary>
		/// The labels exist only after Init has run InitializeComponent; a property set before that
		/// would find them null.
		/// </summary>
		protected override void Init()
		{
			InitializeComponent();
		}

		#endregion

		#region Public properties
		public string SSCC
		{
			get { return m_sscc; }
			set
			{
				m_sscc = value;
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

        public string ItemBarCode
        {
            get { return m_itemBarCode; }
            set
            {
                m_itemBarCode = value;
                LoadLabelText();
            }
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


		#endregion

		#region Private methods

		/// <summary>
		/// Only the description and the SSCC are shown; ItemCode and ItemBarCode are stored and
		/// returned but never displayed. Any property change refreshes both labels.
		/// </summary>
		protected override void LoadLabelText()
		{
			// Setting a null description or SSCC leaves the label empty, because a null Text on a
			// Windows Forms control reads back as an empty string.
			m_lblMODescription.Text = m_itemDescription;
            m_lblSSCC.Text = m_sscc;
		}
		#endregion

		#region Designer
		/// <summary>
		/// InitializeComponent never assigns components, so the guard skips it; the labels sit in
		/// Controls and are disposed through the base call.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The description fills y 0 to 26 and is anchored on all sides, so it absorbs any height
		/// change. The SSCC (y 26, height 18, ending at 44) is anchored to the bottom and stays on
		/// the lower edge.
		/// </summary>
		private void InitializeComponent()
		{
            m_lblMODescription = new TransparentStyledLabel();
            m_lblSSCC = new TransparentStyledLabel();
            SuspendLayout();
            // 
            // m_lblMODescription
            // 
            m_lblMODescription.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            m_lblMODescription.LocalizationKey = null;
            m_lblMODescription.Location = new Point(0, 0);
            m_lblMODescription.Name = "m_lblMODescription";
            m_lblMODescription.Size = new Size(190, 26);
            m_lblMODescription.Style = TransparentLabelStyle.MediumBoldBlack;
            m_lblMODescription.TabIndex = 0;
            m_lblMODescription.Text = "Product description";
            m_lblMODescription.UseMnemonic = false;
            // 
            // m_lblSSCC
            // 
            m_lblSSCC.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            m_lblSSCC.LocalizationKey = null;
            m_lblSSCC.Location = new Point(0, 26);
            m_lblSSCC.Name = "m_lblSSCC";
            m_lblSSCC.Size = new Size(190, 18);
            m_lblSSCC.Style = TransparentLabelStyle.NormalBlack;
            m_lblSSCC.TabIndex = 15;
            m_lblSSCC.Text = "123456789012345678";
            m_lblSSCC.UseMnemonic = false;
            // 
            // MOVisualizerSSCC
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_lblSSCC);
            Controls.Add(m_lblMODescription);
            Name = "MOVisualizerSSCC";
            Size = new Size(190, 44);
            ResumeLayout(false);

		}

		#endregion
	}
}
