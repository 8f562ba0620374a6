using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fensanix.Foundation.SlimScreen.WinGui
{
    /// <summary>
    /// Shown by the ScreenContainer in place of the screen when the device controller reports an
    /// error; the user reads the error text and confirms it with the OK button, which raises Ok.
    /// </summary>
    public class ErrorControl : UserControl
    {
        private TextBox m_txtError;
        private Button m_btnOk;

        /// <summary>
        /// Occurs when the user confirms the error.
        /// </summary>
        public event EventHandler Ok;

        public ErrorControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the error text shown.
        /// </summary>
        public string ErrorText
        {
            get { return m_txtError.Text; }
            set { m_txtError.Text = value; }
        }

        private void m_btnOk_Click(object sender, EventArgs e)
        {
            if (Ok != null)
            {
                Ok(this, EventArgs.Empty);
            }
        }

        private void InitializeComponent()
        {
            m_txtError = new TextBox();
            m_btnOk = new Button();
            SuspendLayout();
            m_txtError.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_txtError.Location = new Point(3, 3);
            m_txtError.Multiline = true;
            m_txtError.Name = "m_txtError";
            m_txtError.ReadOnly = true;
            m_txtError.ScrollBars = ScrollBars.Vertical;
            m_txtError.Size = new Size(234, 186);
            m_btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_btnOk.Location = new Point(157, 195);
            m_btnOk.Name = "m_btnOk";
            m_btnOk.Size = new Size(80, 42);
            m_btnOk.Text = "OK";
            m_btnOk.Click += m_btnOk_Click;
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_txtError);
            Controls.Add(m_btnOk);
            Name = "ErrorControl";
            Size = new Size(240, 240);
            ResumeLayout(false);
        }
    }
}
