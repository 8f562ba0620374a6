/*
 * Shows a scale as one line of text, "code - name", in a single stretched label. Setting either
 * Code or ScaleName stores the value and rebuilds the whole label text from both stored parts.
 */
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public partial class ScaleVisualizer : VisualizerBase
    {
        private string m_code;
        private string m_name;

        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lblScaleDescription")]
        TransparentStyledLabel m_lblScaleDescription;
        public ScaleVisualizer()
        {
        }

        #region Overridden Methods

        protected override void Init()
        {
            // Creates the label. The Code and ScaleName setters write to it, so this must run
            // before either is set.
            InitializeComponent();
        }
        #endregion Overridden Methods

        #region Public Methods

        public string Code
        {
            get { return m_code; }
            set
            {
                m_code = value;
                this.LoadLabelText();
            }
        }

        public string ScaleName
        {
            get { return m_name; }
            set
            {
                m_name = value;
                this.LoadLabelText();
            }
        }
        #endregion Public Methods

        protected override void LoadLabelText()
        {
            // A null part joins as empty text, so a code of "S1" with no name yet shows "S1 - ".
            m_lblScaleDescription.Text = m_code + " - " + m_name;
        }
    }
}
