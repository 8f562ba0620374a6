/*
 * Shows one production order line as two labels: the item code with its description, and a
 * quantity marked with "#". Each property setter stores its value and then rebuilds both label
 * texts through LoadLabelText. The labels are created in InitializeComponent, which Init runs, so
 * they must exist before any property is set.
 */
using System;
using System.Windows.Forms;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Production
{
    public partial class ProductionOrderLineVisualizer : VisualizerBase
    {
        public ProductionOrderLineVisualizer()
        {
        }

        protected override void Init()
        {
            InitializeComponent();
        }

        #region Properties

        public double Quantity
        {
            get { return m_quantity; }
            set
            {
                m_quantity = value;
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

        public string ItemCode
        {
            get { return m_itemCode; }
            set
            {
                m_itemCode = value;
                LoadLabelText();
            }
        }

        #endregion

        protected override void LoadLabelText()
        {
            // Null fields format as empty text, so code "A1" with no description gives "A1 - ".
            m_lblProductDescription.Text = String.Format("{0} - {1}", m_itemCode, m_itemDescription);

            // The double is formatted with the current culture, so 12.5 shows as "#12.5" or
            // "#12,5".
            m_lblQuantity.Text = String.Format("#{0}", m_quantity);
        }

        #region Fields

        private double m_quantity;
        private string m_itemDescription;
        private string m_itemCode;

        #endregion
    }
}
