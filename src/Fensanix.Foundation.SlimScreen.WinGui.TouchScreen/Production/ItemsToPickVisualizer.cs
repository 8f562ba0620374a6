/*
 * Shows one item to pick as a description label and a quantity label. Each of the four property
 * setters stores its value and then rebuilds both labels, so the text always reflects the latest
 * combination. Fields not yet assigned take part as null or zero until they are set.
 */
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    public partial class ItemsToPickVisualizer : VisualizerBase
    {
        private double m_quantity;

        private string m_itemDescription;

        private string m_itemCode;


        private string m_uom;

        public ItemsToPickVisualizer()
        {

        }

        /// <summary>
        /// Creates the two labels; LoadLabelText writes into them, so this must have run before any
        /// property is set.
        /// </summary>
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

        protected override void LoadLabelText()
        {
            // The description is built from the code and the description together, so setting
            // either one refreshes this same label.
            m_lblProductDescription.Text = FormattingHelper.BuildItemDescription(m_itemCode, m_itemDescription, null);
            // The quantity line is a '#' followed by the quantity formatted together with its
            // unit.
            m_lblQuantityToPick.Text = "#" + FormattingHelper.BuildQuantity(m_quantity, m_uom, false);
        }
    }
}
