/*
 * Shows a yes/no question and reports the user's choice. The caller sets MessageKey, Parameters,
 * ReplyChannel and, optionally, ButtonKeyYes, ButtonKeyNo and AllowToGoBack before the screen
 * loads, because OnLoad reads them only once. Each Yes, No or Back action calls PrepareToSendReply
 * and then one matching method on the reply channel. ReplyChannel must therefore be set before the
 * user can act.
 */
using System;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public partial class DecisionScreen : BaseScreen, IDecisionScreen
    {
        IDecisionScreenReply m_replyChannel;
        string m_messageKey;
        /// <summary>
        /// Defaults to an empty array, so GetMessage still gets a non-null argument list when
        /// Parameters is never set.
        /// </summary>
        object[] m_parameters = new object[0];

        public DecisionScreen()
        {
            InitializeComponent();
            // The toolbar starts with no buttons; OnLoad adds Back only when AllowToGoBack is
            // true.
            EnableToolBarButtons(ToolBarButtons.None);
            Title = "";
        }

        #region IDecisionScreen Members

        public string MessageKey
        {
            set { m_messageKey = value; }
        }

        public IDecisionScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        public object[] Parameters
        {
            set { m_parameters = value; }
        }

        public string ButtonKeyYes { get; set; }

        public string ButtonKeyNo { get; set; }

        public bool AllowToGoBack { get; set; }

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            m_lblMessage.Text = GetMessage(m_messageKey, m_parameters);

            // A null or empty key keeps the designer text and localization key ("No" /
            // "MSG_BUTTON_NO"). The Yes button below follows the same rule.
            if (!String.IsNullOrEmpty(ButtonKeyNo))
            {
                m_btnNo.SetHideKeyAndButtonText(this, ButtonKeyNo);
            }
            if (!String.IsNullOrEmpty(ButtonKeyYes))
            {
                m_btnYes.SetHideKeyAndButtonText(this, ButtonKeyYes);
            }

            if (AllowToGoBack)
            {
                EnableToolBarButtons(ToolBarButtons.Back);
            }

            // No gets the initial focus, so the negative answer is the default.
            m_btnNo.Focus();
            base.OnLoad(e);
        }

        #region ScreenBase override

        protected override void Back()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        #endregion

        void m_btnYes_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            m_replyChannel.Yes();
        }

        void m_btnNo_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            m_replyChannel.No();
        }
    }
}
