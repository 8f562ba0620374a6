/*
 * Lays out a 400 by 390 window with a question label filling the top and Yes and No buttons
 * anchored to the bottom corners; each button's click handler stores its answer in DialogResult
 * and closes the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    /// <summary>
    /// Touch-screen yes/no question window shown by BaseScreen.AskYesNoQuestion; the caller reads
    /// the answer from the dialog result. The touch-screen counterpart of the pocket-size
    /// ConfirmWindow.
    /// </summary>
    public class ConfirmWindow : MessageWindow
    {
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btnYes;
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btnNo;
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblQuestion;

        public ConfirmWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands these values to the MessageWindow base constructor, then builds the same controls
        /// as the parameterless constructor.
        /// </summary>
        public ConfirmWindow(string workflowId, string screenId, Size parentSize) : base(workflowId, screenId, parentSize)
        {
            InitializeComponent();
        }

        /// <summary>
        /// The text is shown as entered, because the label does not treat &amp; as a mnemonic.
        /// </summary>
        public string Question
        {
            get { return m_lblQuestion.Text; }
            set { m_lblQuestion.Text = value; }
        }

        private void m_btnYes_Click(object sender, EventArgs e)
        {
            // DialogResult is set before Close, so the caller reads Yes once the window has
            // closed.
            DialogResult = DialogResult.Yes;
            Close();
        }

        private void m_btnNo_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
            Close();
        }

        /// <summary>
        /// No has TabIndex 0, so it comes before Yes and the label in tab order.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_btnYes = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_lblQuestion = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_btnNo = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.SuspendLayout();
            this.m_btnYes.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_btnYes.LocalizationKey = "MSG_BUTTON_YES";
            this.m_btnYes.Location = new Point(12, 303);
            this.m_btnYes.Name = "m_btnYes";
            this.m_btnYes.Size = new Size(150, 75);
            this.m_btnYes.TabIndex = 1;
            this.m_btnYes.Text = "Yes";
            this.m_btnYes.Click += new EventHandler(this.m_btnYes_Click);
            this.m_lblQuestion.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_lblQuestion.Location = new Point(12, 12);
            this.m_lblQuestion.Name = "m_lblQuestion";
            this.m_lblQuestion.Size = new Size(376, 285);
            this.m_lblQuestion.TabIndex = 2;
            this.m_lblQuestion.Text = "Question comes here";
            this.m_lblQuestion.TextAlign = ContentAlignment.MiddleCenter;
            this.m_lblQuestion.UseMnemonic = false;
            this.m_btnNo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_btnNo.LocalizationKey = "MSG_BUTTON_NO";
            this.m_btnNo.Location = new Point(238, 303);
            this.m_btnNo.Name = "m_btnNo";
            this.m_btnNo.Size = new Size(150, 75);
            this.m_btnNo.TabIndex = 0;
            this.m_btnNo.Text = "No";
            this.m_btnNo.Click += new EventHandler(this.m_btnNo_Click);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(400, 390);
            this.Controls.Add(this.m_btnNo);
            this.Controls.Add(this.m_lblQuestion);
            this.Controls.Add(this.m_btnYes);
            this.Name = "ConfirmWindow";
            this.ResumeLayout(false);
        }
    }
}
