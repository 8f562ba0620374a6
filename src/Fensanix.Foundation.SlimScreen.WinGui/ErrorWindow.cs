/*
 * Modal error window built on MessageWindow that shows the error text in a label with an OK
 * button. A click on OK and a call to MaxTimeExceeded both end the window the same way:
 * DialogResult is set to OK and the window is closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fensanix.Foundation.SlimScreen.WinGui
{
    /// <summary>
    /// Modal window showing an error or message text over a screen until the user confirms it, or
    /// until the screen's maximum time runs out.
    /// </summary>
    public class ErrorWindow : MessageWindow
    {
        private Label m_lblError;
        private Button m_btnOk;

        public ErrorWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The parent size goes to the base class, which applies it in OnLoad in place of the
        /// 240x240 designer size.
        /// </summary>
        public ErrorWindow(string workflowId, string screenId, Size parentSize) : base(workflowId, screenId, parentSize)
        {
            InitializeComponent();
        }

        public string ErrorText
        {
            get { return m_lblError.Text; }
            set { m_lblError.Text = value; }
        }

        /// <summary>
        /// Called by the screen when its maximum time is exceeded: the window closes as if confirmed.
        /// </summary>
        public void MaxTimeExceeded()
        {
            // When the call comes from a thread other than the window's own, the method queues
            // itself onto the UI thread and returns at once, so the window closes later.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(MaxTimeExceeded));
                return;
            }
            // Setting OK here makes ShowDialog return the same result as a confirmation, so the
            // caller cannot tell a timeout from a click.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void m_btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            m_lblError = new Label();
            m_btnOk = new Button();
            SuspendLayout();
            m_lblError.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_lblError.Location = new Point(9, 9);
            m_lblError.Name = "m_lblError";
            m_lblError.Size = new Size(222, 171);
            m_lblError.TextAlign = ContentAlignment.MiddleCenter;
            m_lblError.UseMnemonic = false;
            m_btnOk.Anchor = AnchorStyles.Bottom;
            m_btnOk.FlatStyle = FlatStyle.Flat;
            m_btnOk.Location = new Point(80, 183);
            m_btnOk.Name = "m_btnOk";
            m_btnOk.Size = new Size(80, 45);
            m_btnOk.Text = "OK";
            m_btnOk.Click += m_btnOk_Click;
            AcceptButton = m_btnOk;
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(240, 240);
            Controls.Add(m_lblError);
            Controls.Add(m_btnOk);
            Name = "ErrorWindow";
            ResumeLayout(false);
        }
    }
}
