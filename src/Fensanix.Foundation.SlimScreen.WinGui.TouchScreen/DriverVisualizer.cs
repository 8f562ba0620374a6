using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    /// <summary>
    /// Visualizer of a driver data.
    /// </summary>
    public partial class DriverVisualizer : VisualizerBase
    {
        [ControlCustomization("lblDescription", false)]
        private TransparentStyledLabel m_lblDescription;

        /// <summary>
        /// Initializes a new instance of the <see cref="DriverVisualizer"/> class.
        /// </summary>
        public DriverVisualizer()
        {
        }

        /// <summary>
        /// Initializes the visualizer.
        /// </summary>
        protected override void Init()
        {
            // The label is created here rather than in the constructor, so DriverName must not be
            // used before the base class has called Init.
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the name of the driver.
        /// </summary>
        /// <value>
        /// The driver's name.
        /// </value>
        public string DriverName
        {
            // DriverName has no backing field because the label text is the value, which is why
            // LoadLabelText has nothing to reload.
            get { return this.m_lblDescription.Text; }
            set { this.m_lblDescription.Text = value; }
        }

        /// <summary>
        /// Loads the visualizer's labels.
        /// </summary>
        protected override void LoadLabelText()
        {
        }
    }
}
