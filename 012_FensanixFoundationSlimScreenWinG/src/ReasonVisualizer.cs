using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    /// <summary>
    /// Visualizer of reason data.
    /// </summary>
    public partial class ReasonVisualizer : VisualizerBase
    {
        /// <summary>
        /// Both code and name are stored, but only the name is shown. Setting either one still
        /// refreshes the label.
        /// </summary>
        private string m_reasonCode;
        private string m_reasonName;

        [ControlCustomization("lblReasonDescription", false)]
        private TransparentStyledLabel m_lblReasonDescription;

        /// <summary>
        /// Initializes a new instance of the ReasonVisualizer.
        /// </summary>
        public ReasonVisualizer()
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
        /// Gets or sets the Reason Code.
        /// </summary>
        /// <value>The Reason Code.</value>
        public string ReasonCode
        {
            get
            {
                return this.m_reasonCode;
            }
            set
            {
                this.m_reasonCode = value;
                this.LoadLabelText();
            }
        }

        /// <summary>
        /// Gets or sets the Reason Name.
        /// </summary>
        /// <value>The Reason Name.</value>
        public string ReasonName
        {
            get
            {
                return this.m_reasonName;
            }
            set
            {
                this.m_reasonName = value;
                this.LoadLabelText();
            }
        }

        /// <summary>
        /// Loads the visualizer's labels.
        /// </summary>
        protected override void LoadLabelText()
        {
            // Only the name is displayed, so a reason that has a code but no name shows an empty
            // label.
            this.m_lblReasonDescription.Text = this.m_reasonName;
        }
    }
}
