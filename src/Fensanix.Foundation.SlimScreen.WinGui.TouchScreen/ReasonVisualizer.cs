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
        /// Both code and name are stored and shown together. Setting either one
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
            // The code and the name are displayed as "code - name", so a reason that has only a
            // code still shows that code.
            this.m_lblReasonDescription.Text = string.IsNullOrEmpty(this.m_reasonName) ? this.m_reasonCode : this.m_reasonCode + " - " + this.m_reasonName;
        }
    }
}
