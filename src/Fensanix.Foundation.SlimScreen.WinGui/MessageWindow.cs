using System;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.Globalization;

namespace Fensanix.Foundation.SlimScreen.WinGui
{
    /// <summary>
    /// Base of the modal windows a screen shows over itself (error, confirmation). The window takes
    /// the size of the screen that opens it; the screen places it with SetMessageWindowLocation.
    /// </summary>
    public class MessageWindow : Form, ILocalizableScreen
    {
        private Size m_parentSize;

        public MessageWindow()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
        }

        public MessageWindow(string workflowId, string screenId, Size parentSize) : this()
        {
            WorkflowId = workflowId;
            ScreenId = screenId;
            m_parentSize = parentSize;
        }

        public string WorkflowId { get; private set; }

        public string ScreenId { get; private set; }

        public Localizer ScreenLocalizer { get; set; }

        /// <summary>
        /// The designer size of the derived window is replaced by the size of the opening screen,
        /// when that is known.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (!m_parentSize.IsEmpty)
            {
                Size = m_parentSize;
            }
            base.OnLoad(e);
        }
    }
}
