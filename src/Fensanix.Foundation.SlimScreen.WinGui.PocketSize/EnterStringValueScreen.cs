using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// This screen is used to retrieve a string value from the user.
    /// </summary>
    public partial class EnterStringValueScreen : BaseScreen, IEnterStringValueScreen
    {
        #region Fields

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EnterStringValueScreen" /> class.
        /// </summary>
        public EnterStringValueScreen()
        {
            InitializeComponent();
        }
        #endregion

        #region Members

        private IEnterStringValueScreenReply m_replyChannel;

        private string m_information;

        private string m_messageAddendum;

        private bool m_forceDataEntry;

        /// <summary>
        /// int.MaxValue means no upper limit unless one is set.
        /// </summary>
        private int m_maximumNumberOfCharacters = int.MaxValue;

        private bool m_allowToGoBack;

        private bool m_forceUppercase;

        private string m_defaultValue;

        private string m_buttonKey;

        private string[] m_buttonKeys;

        private bool m_allowMultiLine;

        /// <summary>
        /// Defaults to 0, so the minimum check never fails until a value is set.
        /// </summary>
        private int m_minimumNumberOfCharacters;

        /// <summary>
        /// 0 makes OnLoad pick the default toolbar buttons.
        /// </summary>
        private ToolBarButtons m_enabledToolBarButtons = 0;

        private object[] m_parameters = new object[] { };

        #endregion

        #region Properties

        /// <summary>
        /// Property setter used to transfer the reply channel to the remote
        /// screen.
        /// </summary>
        public IEnterStringValueScreenReply ReplyChannel
        {
            set { this.m_replyChannel = value; }
        }

        /// <summary>
        /// Property setter used to transfer the contents of the information
        /// area to the remote screen.
        /// </summary>
        public string Information
        {
            set { this.m_information = value; }
        }

        /// <summary>
        /// Property setter used to transfer the forced data entry mode to the
        /// remote screen.
        /// </summary>
        public bool ForceDataEntry
        {
            set { this.m_forceDataEntry = value; }
        }

        /// <summary>
        /// Property setter used to transfer the forced uppercase mode to the
        /// remote screen.
        /// </summary>
        public bool ForceUppercase
        {
            set { this.m_forceUppercase = value; }
        }

        /// <summary>
        /// Property setter used to transfer the text appended to the
        /// information area to the remote screen.
        /// </summary>
        public string MessageAddendum
        {
            set { this.m_messageAddendum = value; }
        }

        /// <summary>
        /// Property setter used to transfer the ability to go back to the
        /// remote screen.
        /// </summary>
        public bool AllowToGoBack
        {
            set { this.m_allowToGoBack = value; }
        }

        /// <summary>
        /// Property setter used to transfer the default value to the
        /// remote screen.
        /// </summary>
        public string DefaultValue
        {
            set { this.m_defaultValue = value; }
        }

        /// <summary>
        /// Property setter used to transfer the button key which should be displayed
        /// in the primary button UI element.
        /// </summary>
        public string ButtonKey
        {
            set { this.m_buttonKey = value; }
        }

        /// <summary>
        /// Property setter used to transfer the button keys which should be displayed
        /// in the buttons UI element
        /// </summary>
        public string[] ButtonKeys
        {
            set { this.m_buttonKeys = value; }
        }

        /// <summary>
        /// Property setter used to transfer a flag enabling multi-line text in
        /// the input textbox to the remote screen.
        /// </summary>
        public bool AllowMultiLine
        {
            set { this.m_allowMultiLine = value; }
        }

        /// <summary>
        /// Property setter used to transfer the minimum number of allowed
        /// characters to the remote screen.
        /// </summary>
        public int MinimumNumberOfCharacters
        {
            set { this.m_minimumNumberOfCharacters = value; }
        }

        /// <summary>
        /// Property setter used to transfer the maximum number of allowed
        /// characters to the remote screen.
        /// </summary>
        public int MaximumNumberOfCharacters
        {
            set { this.m_maximumNumberOfCharacters = value; }
        }

        /// <summary>
        /// Property setter used to transfer the message parameters which
        /// will be replaced in the information label text.
        /// </summary>
        public object[] Parameters
        {
            set { this.m_parameters = value; }
        }

        /// <summary>
        /// Property setter used to transfer the enabled toolbar buttons.
        /// </summary>
        public int EnabledToolBarButtons
        {
            // The int is read as ToolBarButtons flags.
            set { this.m_enabledToolBarButtons = (ToolBarButtons)value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Overridden. Updates the default value of input in the input textbox
        /// and sets minimum and maximum number of characters.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.m_showErrorAsync = false;
            if (this.m_forceUppercase)
            {
                this.m_txtValue.CharacterCasing = CharacterCasing.Upper;
            }
            else
            {
                this.m_txtValue.CharacterCasing = CharacterCasing.Normal;
            }
            ToolBarButtons tbButtons = this.m_enabledToolBarButtons;
            // Zero means no explicit toolbar was set. Time is then always enabled and Back only
            // when AllowToGoBack is set. A nonzero value is used as given and AllowToGoBack is
            // ignored.
            if (tbButtons == 0)
            {
                tbButtons |= this.m_allowToGoBack
                    ? ToolBarButtons.Back | ToolBarButtons.TimeRegistration
                    : ToolBarButtons.TimeRegistration;
            }
            this.EnableToolBarButtons(tbButtons);
            // The addendum always goes on its own line after the formatted information text.
            this.m_lblInformation.Text = this.GetMessage(this.m_information, this.m_parameters)
                + Environment.NewLine + this.m_messageAddendum;
            base.OnLoad(e);

            this.m_txtValue.Text = this.m_defaultValue;

            // The primary key comes first, followed by ButtonKeys in their order. Only two buttons
            // exist, so keys beyond the second are never shown.
            var buttonKeys = new List<string>();
            if (!string.IsNullOrEmpty(this.m_buttonKey))
            {
                buttonKeys.Add(this.m_buttonKey);
            }

            if (this.m_buttonKeys != null)
            {
                foreach (var key in this.m_buttonKeys)
                {
                    buttonKeys.Add(key);
                }
            }

            Collection<Fensanix.Foundation.WinGui.PocketSize.Button> buttons = new Collection<Fensanix.Foundation.WinGui.PocketSize.Button>();
            buttons.Add(m_btn1);
            buttons.Add(m_btn2);

            // Button i sits in layout row i + 2. A button without a key is hidden and its row
            // collapsed. For example, with one key m_btn2 is hidden and row 3 gets height 0.
            for (var i = 0; i < buttons.Count; i++)
            {
                if (i >= buttonKeys.Count)
                {
                    buttons[i].Visible = false;
                    m_tlpMain.RowStyles[i + 2].Height = 0;
                    continue;
                }

                buttons[i].SetHideKeyAndButtonText(this, buttonKeys[i]);
                buttons[i].Visible = true;
                // Both buttons share m_btn1_Click, which reports this Tag as the pressed key.
                buttons[i].Tag = buttonKeys[i];
            }

            if (String.IsNullOrEmpty(m_lblInformation.Text))
            {   
                // Row 1 holds the information label; collapsing it gives its space to the other
                // rows.
                m_tlpMain.RowStyles[1].Height = 0;
            }

            // enable multi-line text and extend the height of the textbox
            // if allowed
            if (this.m_allowMultiLine)
            {
                this.m_txtValue.Multiline = true;
                // Row 0 holds the textbox; a larger share makes room for several lines.
                m_tlpMain.RowStyles[0].Height = 60;
            }

            // Selecting the default value lets the first typed or scanned input replace it.
            this.m_txtValue.Focus();
            this.m_txtValue.SelectAll();
        }

        /// <summary>
        /// Handler method for pressing the forward tool button.
        /// </summary>
        protected override void Forward()
        {
            this.SendDataEntered();
        }

        /// <summary>
        /// Handler method for pressing the previous tool button.
        /// </summary>
        protected override void Back()
        {
            this.SendBackRequested();
        }

        /// <summary>
        /// Handler method for pressing the time request tool button.
        /// </summary>
        protected override void Time()
        {
            this.PrepareToSendReply();
            this.m_replyChannel.TimeRequested();
        }

        /// <summary>
        /// Intercepts return key presses and sends them to the remote screen.
        /// </summary>
        /// <param name="e">The event data.</param>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            // Enter submits only from the focused single-line textbox; in multi-line mode it is
            // left unhandled.
            if (this.m_txtValue.Focused && e.KeyChar == '\r' && !this.m_allowMultiLine)
            {
                this.SendDataEntered();
                e.Handled = true;
            }
            // The base handler runs for every key, including an Enter already handled above.
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Button Click Event Handler - Method sends reply according to Tag of sender.
        /// </summary>
        /// <param name="sender">Sender of event</param>
        /// <param name="e">Event Arguments</param>
        void m_btn1_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            // Handles both buttons; the key stored in Tag at load tells which one was pressed.
            m_replyChannel.ButtonClicked(Convert.ToString(((System.Windows.Forms.Button)sender).Tag));
        }

        /// <summary>
        /// Sends the information that the user request to go back to the
        /// remote screen.
        /// </summary>
        private void SendBackRequested()
        {
            this.PrepareToSendReply();
            this.m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Sends the contents of the input textbox to the remote screen.
        /// </summary>
        private void SendDataEntered()
        {
            // Without forced entry only the maximum length is checked here, so an empty value or
            // one shorter than the minimum is still sent. With forced entry an empty value, a
            // too-short one and a too-long one are each rejected, in that order.
            if (!this.m_forceDataEntry)
            {
                if (this.m_txtValue != null && this.m_txtValue.Text.Length > m_maximumNumberOfCharacters)
                {
                    NotifyInvalidInput(GetMessage("MSG_ERROR_VALUE_ENTERED_DOES_NOT_MEET_MAXIMUM_REQUIREMENT", m_maximumNumberOfCharacters), false);
                    // Set cursor back into text box and select the text to enable quick corrections:
                    this.m_txtValue.Focus();
                    this.m_txtValue.SelectAll();
                    return;
                }
                // this pass is useful when local screen checks not needed
                if (!this.ForwardValidation())
                {
                    // ForwardValidation can still veto the reply after the local checks pass;
                    // nothing is sent then.
                    return;
                }

                // Every reply path calls PrepareToSendReply before using the reply channel.
                // ReplyChannel must be set by then, since it is used without a null check.
                this.PrepareToSendReply();
                this.m_replyChannel.StringEntered(BarcodeHelper.StripAimIds(this.m_txtValue.Text));
            }
            else
            {
                // Emptiness is judged after AIM identifiers are stripped, so a scan holding
                // nothing but such a prefix counts as empty.
                if (String.IsNullOrEmpty(BarcodeHelper.StripAimIds(m_txtValue.Text)))
                {
                    NotifyInvalidInput(GetMessage("MSG_ERROR_NO_VALUE_ENTERED"), false);
                    // Set cursor back into text box and select the text to enable quick corrections:
                    this.m_txtValue.Focus();
                    this.m_txtValue.SelectAll();
                    return;
                }
                // The length limits are measured on the raw text, AIM prefix included, while the
                // reply carries the stripped value.
                if (this.m_txtValue.Text.Length < m_minimumNumberOfCharacters)
                {
                    NotifyInvalidInput(GetMessage("MSG_ERROR_VALUE_ENTERED_DOES_NOT_MEET_MINIMUM_REQUIREMENT", m_minimumNumberOfCharacters), false);
                    // Set cursor back into text box and select the text to enable quick corrections:
                    this.m_txtValue.Focus();
                    this.m_txtValue.SelectAll();
                    return;
                }
                if (this.m_txtValue.Text.Length > m_maximumNumberOfCharacters)
                {
                    NotifyInvalidInput(GetMessage("MSG_ERROR_VALUE_ENTERED_DOES_NOT_MEET_MAXIMUM_REQUIREMENT", m_maximumNumberOfCharacters), false);
                    // Set cursor back into text box and select the text to enable quick corrections:
                    this.m_txtValue.Focus();
                    this.m_txtValue.SelectAll();
                    return;
                }
                // this pass is useful when local screen checks not needed
                if (!this.ForwardValidation())
                {
                    return;
                }

                this.PrepareToSendReply();
                this.m_replyChannel.StringEntered(BarcodeHelper.StripAimIds(this.m_txtValue.Text));
            }
        }
        #endregion

        #region Implementation of IBaseScreen
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { this.BaseReplyChannel = value; }
        }

        Fensanix.Foundation.Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { this.ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow
        {
            set { this.CallingWorkflow = value; }
        }
        #endregion
    }
}
