using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    /// <summary>
    /// Template for visualizing production order line items.
    /// </summary>
    public partial class ProductionOrderLineVisualizer : VisualizerBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductionOrderLineVisualizer"/> class.
        /// </summary>
        public ProductionOrderLineVisualizer()
            : base()
        {
        }

        /// <summary>
        /// Initializes the visualizer.
        /// </summary>
        protected override void Init()
        {
            // The controls exist only after Init runs; setting ItemCode or ItemDescription earlier
            // would hit a null label.
            InitializeComponent();
        }

        /// <summary>
        /// ItemDescription
        /// </summary>
        private string m_itemDescription;

        /// <summary>
        /// Gets or sets the item description.
        /// </summary>
        /// <value>The item description.</value>
        public string ItemDescription
        {
            get
            {
                return m_itemDescription;
            }

            set
            {
                // Both setters rebuild the whole label, so the two can be set in either order.
                m_itemDescription = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// ItemCode
        /// </summary>
        private string m_itemCode;

        /// <summary>
        /// Gets or sets the item code.
        /// </summary>
        /// <value>The item code.</value>
        public string ItemCode
        {
            get
            {
                return m_itemCode;
            }

            set
            {
                m_itemCode = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Loads the label text.
        /// </summary>
        protected override void LoadLabelText()
        {
            // Null parts turn into empty text: code "A100" with a null description shows "A100 -
            // ".
            m_lblProductDescription.Text = m_itemCode + " - " + m_itemDescription;
        }
    }
}
