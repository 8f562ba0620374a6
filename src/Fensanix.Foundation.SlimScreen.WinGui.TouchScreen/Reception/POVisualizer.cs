/*
 * Shows a purchase order header in three labels: a description line built from the document type,
 * number and supplier name, a PO reference, and a supplier line reference. Each property setter
 * stores its value and refreshes its label right away, so callers may set the properties in any
 * order without a separate refresh call. The two reference labels are hidden whenever their text
 * is null or empty.
 */
using System.Windows.Forms;

using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Reception
{
	public partial class POVisualizer : VisualizerBase
	{
		protected override void Init()
		{
			InitializeComponent();
		}

		#region Search criteria

		string m_docObjType;
		public string DocObjType
		{
			get { return m_docObjType; }
			set
			{
				m_docObjType = value;
				LoadLabelText();
			}
		}

		int m_docNum;
		public int DocNum
		{
			get { return m_docNum; }
			set
			{
				m_docNum = value;
				LoadLabelText();
			}
		}

		string m_supplierName;
		public string SupplierName
		{
			get { return m_supplierName; }
			set
			{
				m_supplierName = value;
				LoadLabelText();
			}
		}

		string m_poReference;
		public string POReference
		{
			set
			{
                m_poReference = value;
                LoadPoRefText();
            }
            get { return m_poReference; }
		}

        /// <summary>
        /// Le libellé du numéro de ligne est simplement le lblLineRef
        /// On peut donc accéder à son texte directement
        /// </summary>
        public string SupplierLineRef
        {
            set
            {
                // No backing field is kept: the label itself holds the value, and the getter reads
                // it back.
                m_lblLineRef.Text = value;
                m_lblLineRef.Visible = !string.IsNullOrEmpty(value);
            }
            get
            {
                return m_lblLineRef.Text;
            }
        }
		#endregion

		protected override void LoadLabelText()
		{
			// Any of the three values may be unset, in which case it formats as empty; for example
			// "PO", 42 and "Supplier" give "PO 42 - Supplier".
			m_lblPODescription.Text = string.Format("{0} {1} - {2}", m_docObjType, m_docNum, m_supplierName);
		}

        private void LoadPoRefText()
        {
            m_lblPORef.Text = m_poReference;
            m_lblPORef.Visible = !string.IsNullOrEmpty(m_poReference);
        }
	}
}
