/*
 * Dialog that shows a read-only conflict message and reports the user's choice; call SetMessage
 * before showing it, then read the properties (OK means Proceed, Cancel means Abort).
 */
using Fensanix.Foundation.WinGui.Sbo;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Tools.ImportTool
{
    public partial class AskForResolveConflict : Fensanix.Foundation.WinGui.Sbo.Form
    {
        public AskForResolveConflict()
        {
            InitializeComponent();
        }

        public void SetMessage(string msg)
        {
            m_tbMessage.Text = msg;
        }

        /// <summary>
        /// False means Skip, the preselected option.
        /// </summary>
        public bool IsOverrideMode { get { return m_rbOverride.Checked; } }
        public bool DoTheSameForAll { get { return m_chDoTheSame.Checked; } }
    }
}
