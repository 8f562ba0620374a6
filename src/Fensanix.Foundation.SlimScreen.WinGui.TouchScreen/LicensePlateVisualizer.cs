using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    /// <summary>
    /// Visualizer of license plate data.
    /// </summary>
    public partial class LicensePlateVisualizer : VisualizerBase
    {
        /// <summary>
        /// The plate is kept in its own field so that LoadLabelText can rewrite the label whenever
        /// the base class asks for it, not only when the plate is set.
        /// </summary>
        private string m_licensePlate;

        [ControlCustomization("lblDescription", false)]
        private TransparentStyledLabel m_lblDescription;

        /// <summary>
        /// Initializes a new instance of the LicensePlateVisualizer.
        /// </summary>
        public LicensePlateVisualizer()
        {
        }

        /// <summary>
        /// Initializes the visualizer.
        /// </summary>
        protected override void Init()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the license plate.
        /// </summary>
        /// <value>
        /// The license plate.
        /// </value>
        public string LicensePlate
        {
            get
            {
                return this.m_licensePlate;
            }
            set
            {
                this.m_licensePlate = value;
                // Setting the plate refreshes the label at once, which uses m_lblDescription, so
                // it only works after Init has created the label.
                this.LoadLabelText();
            }
        }
        /// <summary>
        /// Loads the visualizer's labels.
        /// </summary>
        protected override void LoadLabelText()
        {
            this.m_lblDescription.Text = this.m_licensePlate;
        }
    }
}
