using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fensanix.Foundation.SlimScreen.WinGui
{
    /// <summary>
    /// Shown by the ScreenContainer while it loads the screen assemblies and connects to the server;
    /// displays the current status text in the middle of the screen area.
    /// </summary>
    public class StatusControl : UserControl
    {
        private Label m_lblMessage;

        public StatusControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the status text shown.
        /// </summary>
        public string Message
        {
            get { return m_lblMessage.Text; }
            set { m_lblMessage.Text = value; }
        }

        private void InitializeComponent()
        {
            m_lblMessage = new Label();
            SuspendLayout();
            m_lblMessage.Dock = DockStyle.Fill;
            m_lblMessage.Name = "m_lblMessage";
            m_lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            m_lblMessage.UseMnemonic = false;
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_lblMessage);
            Name = "StatusControl";
            Size = new Size(240, 240);
            ResumeLayout(false);
        }
    }
}
