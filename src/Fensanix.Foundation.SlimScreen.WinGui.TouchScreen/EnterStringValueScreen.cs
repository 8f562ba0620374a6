/*
 * Lets the user type a string, which is checked and then sent back, or pick one of up to two extra
 * buttons. The caller sets the reply channel and the options before the screen loads. OnLoad
 * applies casing, toolbar buttons, the information text, the default value, button labels and row
 * heights. Enter (when multi-line is off) and Forward both go through SendStringValue, which
 * validates the text before replying StringEntered. Back, Time and the extra buttons reply through
 * the channel, and each one calls PrepareToSendReply first.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui.TouchScreen;
using Button = Fensanix.Foundation.WinGui.TouchScreen.Button;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public partial class EnterStringValueScreen : BaseScreen, IEnterStringValueScreen
    {
        IEnterStringValueScreenReply m_replyChannel;
        string m_messageAddendum;
        string m_information;
        bool m_forceDataEntry;
        bool m_allowToGoBack;
        bool m_forceUppercase;
        string m_defaultValue;
        string m_buttonKey;
        string[] m_buttonKeys;
        bool m_allowMultiLine;
        ToolBarButtons m_enabledToolBarButtons;

        /// <summary>
        /// With -1 the minimum check never fails, and with int.MaxValue the maximum check never
        /// fails, so both limits start out off.
        /// </summary>
        int m_minimumNumberOfCharacters = -1;
        int m_maximumNumberOfCharacters = int.MaxValue;
        object[] m_parameters = new object[0];
        
        public EnterStringValueScreen()
        {
            InitializeComponent();
        }

        #region IEnterStringValueScreen Members

        public IEnterStringValueScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        public string Information
        {
            set { m_information = value; }
        }

        public string MessageAddendum
        {
            set { m_messageAddendum = value; } 
        }

        public bool ForceDataEntry
        {
            set { m_forceDataEntry = value; }
        }

        public bool ForceUppercase
        {
            set { m_forceUppercase = value; }
        }
 
        public bool AllowToGoBack
        {
            set { m_allowToGoBack = value; }
        }

        public string DefaultValue
        {
            set { m_defaultValue = value; }
        }

        public string ButtonKey
        {
            set { m_buttonKey = value; }
        }

        public string[] ButtonKeys
        {
            set { m_buttonKeys = value; }
        }

        public bool AllowMultiLine
        {
            set { m_allowMultiLine = value; }
        }

        public int MinimumNumberOfCharacters 
        {
            set { m_minimumNumberOfCharacters = value; } 
        }

        public int MaximumNumberOfCharacters 
        {
            set { m_maximumNumberOfCharacters = value; }
        }

        public object[] Parameters
        {
            set { m_parameters = value; }
        }

        public int EnabledToolBarButtons
        {
            // The int is cast straight to ToolBarButtons flags. If it is left at None, OnLoad
            // picks the default buttons.
            set { m_enabledToolBarButtons = (ToolBarButtons)value; }
        }

        #endregion

        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            // Without multi-line, Enter submits the value and is marked handled so the text box
            // does not get it. With multi-line, the key passes through unhandled.
            if (e.KeyChar == '\r')
            {
                if (!m_allowMultiLine)
                {
                    SendStringValue();
                    e.Handled = true;
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            if (m_forceUppercase)
            {
                m_txtStringValue.CharacterCasing = CharacterCasing.Upper;
            }
            else
            {
                m_txtStringValue.CharacterCasing = CharacterCasing.Normal;
            }

            var toolBarButton = m_enabledToolBarButtons;
            // The default is Forward only, or Back|Forward when going back is allowed. Any
            // explicit EnabledToolBarButtons value replaces both defaults, so AllowToGoBack is
            // then ignored.
            if (toolBarButton == ToolBarButtons.None)
            {
                toolBarButton |= m_allowToGoBack ? ToolBarButtons.Back | ToolBarButtons.Forward : ToolBarButtons.Forward;
            }
            EnableToolBarButtons(toolBarButton);

            // The formatted information and the addendum are joined with a line break between
            // them.
            m_lblInformation.Text = GetMessage(m_information, m_parameters) +
                Environment.NewLine + m_messageAddendum;
            
            base.OnLoad(e);

            m_txtStringValue.Text = m_defaultValue;

            // The list holds ButtonKey first, then each ButtonKeys entry in order. Duplicates and
            // null entries are kept.
            var keys = new System.Collections.Generic.List<string>();
            if (!String.IsNullOrEmpty(m_buttonKey))
            {             
                keys.Add(m_buttonKey);
            }
            if (m_buttonKeys != null) 
            {
                foreach (var key in m_buttonKeys) 
                {
                    keys.Add(key);
                }
            }
            // Keys fill the buttons in order. Example: ButtonKey "A" and ButtonKeys {"B","C"} give
            // btn1 "A" and btn2 "B", and "C" is dropped. With no keys, both buttons are hidden and
            // rows 2 and 3 collapse to height 0.
            var buttons = new Collection<Button>() { m_btn1, m_btn2 };
            for (var i = 0; i < buttons.Count; i++) 
            {
                if (i >= keys.Count) 
                {
                    buttons[i].Visible = false;
                    // 2 is an offset for non button components (top textbox and label)
                    m_tlpMain.RowStyles[i + 2].Height = 0;
                    continue;
                } 
                buttons[i].SetHideKeyAndButtonText(this, keys[i]);
                buttons[i].Visible = true;
                // Both buttons share one click handler, which reads this Tag to report which key
                // was chosen.
                buttons[i].Tag = keys[i];
            }
            
            if (String.IsNullOrEmpty(m_lblInformation.Text))
            {
                m_tlpMain.RowStyles[1].Height = 0;
            }

            if (m_allowMultiLine)
            {
                m_txtStringValue.Multiline = true;
                // The text row's percent weight rises from 15 to 60 so there is room for several
                // lines.
                m_tlpMain.RowStyles[0].Height = 60;
            }
            
            m_txtStringValue.Focus();
            // Selecting everything lets new typing replace the default value.
            m_txtStringValue.SelectAll();
        }
        
        void m_btn1_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            // The sender's Tag holds the button's key, as set in OnLoad.
            m_replyChannel.ButtonClicked(Convert.ToString(((System.Windows.Forms.Button)sender).Tag));
        }

        #region ScreenBase override

        protected override void Forward()
        {
            SendStringValue();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        protected override void Time()
        {
            PrepareToSendReply();
            m_replyChannel.TimeRequested();
        }

        #endregion

        /// <summary>
        /// When data entry is not forced, only the maximum length and ForwardValidation are
        /// checked. An empty or short value is accepted, and the text is sent unstripped. When it
        /// is forced, the checks run empty, then minimum, then maximum, then ForwardValidation, and
        /// the text is sent after StripAimIds. Example with min 3 and max 5: "AB" fails the minimum
        /// check, "ABCDEF" fails the maximum check, and "ABCD" is sent. Each failure refocuses the
        /// box and selects its text.
        /// </summary>
        void SendStringValue()
        {
            if (!m_forceDataEntry)
            {
                if (m_txtStringValue != null && m_txtStringValue.Text.Length > m_maximumNumberOfCharacters)
                {
                    NotifyInvalidInput(GetMessage("MSG_ERROR_VALUE_ENTERED_DOES_NOT_MEET_MAXIMUM_REQUIREMENT", m_maximumNumberOfCharacters));
                    m_txtStringValue.Focus();
                    m_txtStringValue.SelectAll();
                }
                else if (ForwardValidation())
                {
                    PrepareToSendReply();
                    m_replyChannel.StringEntered(m_txtStringValue.Text);
                }
                return;
            }

            if (String.IsNullOrEmpty(m_txtStringValue.Text))
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_VALUE_ENTERED"));
                m_txtStringValue.Focus();
                m_txtStringValue.SelectAll();
            }
            else if (m_txtStringValue.Text.Length < m_minimumNumberOfCharacters)
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_VALUE_ENTERED_DOES_NOT_MEET_MINIMUM_REQUIREMENT", m_minimumNumberOfCharacters));
                m_txtStringValue.Focus();
                m_txtStringValue.SelectAll();
            }
            else if (m_txtStringValue.Text.Length > m_maximumNumberOfCharacters)
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_VALUE_ENTERED_DOES_NOT_MEET_MAXIMUM_REQUIREMENT", 
                    m_maximumNumberOfCharacters));
                m_txtStringValue.Focus();
                m_txtStringValue.SelectAll();
            }
            else if (ForwardValidation())
            {
                PrepareToSendReply();
                // The length checks above count the text before StripAimIds is applied.
                m_replyChannel.StringEntered(m_txtStringValue.Text.StripAimIds());
            }
        }

        void SendBackRequested()
        {
            // Going back skips all validation.
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }
    }
}
