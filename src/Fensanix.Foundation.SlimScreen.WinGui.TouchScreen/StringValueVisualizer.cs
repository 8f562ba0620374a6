/*
 * A visualizer that shows one string in a label. Setting StringValue stores the text and pushes it
 * to the label right away, and LoadLabelText repeats that push when called again.
 */
using System.Windows.Forms;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public partial class StringValueVisualizer : VisualizerBase
    {
        private string m_stringValue;

        public StringValueVisualizer()
        {
        }

        /// <summary>
        /// The controls are built here rather than in the empty constructor.
        /// </summary>
        protected override void Init()
        {
            this.InitializeComponent();
        }

        public string StringValue
        {
            get { return m_stringValue; }
            set
            {
                m_stringValue = value;
                LoadLabelText();
            }
        }

        protected override void LoadLabelText()
        {
            m_lblDescription.Text = m_stringValue;
        }
    }
}
