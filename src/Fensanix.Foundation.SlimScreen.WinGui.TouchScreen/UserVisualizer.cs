/*
 * Shows a user name in one label; the UserName setter stores the value and then calls
 * LoadLabelText, which copies the stored name into the label.
 */
using Fensanix.Foundation.SlimScreen.Customization;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public partial class UserVisualizer : VisualizerBase
    {
        private string m_userName;

        public UserVisualizer()
        {
        }

        protected override void Init()
        {
            InitializeComponent();
        }

        public string UserName
        {
            get { return m_userName; }
            set
            {
                m_userName = value;
                LoadLabelText();
            }
        }

        protected override void LoadLabelText()
        {
            m_lblUserName.Text = m_userName;
        }
    }
}
