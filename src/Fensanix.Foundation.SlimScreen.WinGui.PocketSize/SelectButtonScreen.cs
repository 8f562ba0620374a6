using System;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.Collections;
using Button = Fensanix.Foundation.WinGui.PocketSize.Button;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// A screen control displaying a set of buttons.
    /// </summary>
    public partial class SelectButtonScreen : BaseScreen, ISelectButtonScreen
    {
        #region private fields

        /// <summary>
        /// Reply channel.
        /// </summary>
        private ISelectButtonScreenReply m_replyChannel = null;

        /// <summary>
        /// Allowed Buttons.
        /// </summary>
        private string[] m_allowedButtons;

        /// <summary>
        /// Flag for showing the stop button.
        /// </summary>
        private bool m_showStopButton;

        /// <summary>
        /// All buttons enabled state list.
        /// </summary>
        private ToolBarButtons m_enabledToolBarButtons;

        /// <summary>
        /// The localized buttons text key.
        /// </summary>
        private string[] m_prefixTitleKey;

        /// <summary>
        /// List of Buttons.
        /// </summary>
        private Button[] m_listOfButtons;

        /// <summary>
        /// Number of active buttons.
        /// </summary>
        private int m_buttonCounter;

        #endregion private fields

        #region .ctor

        /// <summary>
        /// Initiates a new instance of <see cref="SelectButtonScreen"/>.
        /// </summary>
        public SelectButtonScreen()
        {
            s_log.Debug(".ctor -- Start");
            InitializeComponent();
            // The button array is filled from the designer fields, so it must run after
            // InitializeComponent has created them.
            LoadListOfButtons();
            s_log.Debug(".ctor -- End");
        }

        #endregion .ctor

        #region properties

        /// <summary>
        /// Sets the flag of showing the stop button.
        /// </summary>
        public bool ShowStopButton
        {
            // Used only when EnabledToolBarButtons is None. It then picks Stop over Exit.
            set { m_showStopButton = value; }
        }

        /// <summary>
        /// Sets the reply channel for the screen.
        /// </summary>
        public ISelectButtonScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        /// <summary>
        /// Sets the allowed buttons.
        /// </summary>
        public string[] AllowedButtons
        {
            set { m_allowedButtons = value; }
        }

        /// <summary>
        /// Sets the Title before the default one.
        /// </summary>
        public string[] PrefixTitleKey
        {
            set { m_prefixTitleKey = value; }
        }

        /// <summary>
        /// Toolbars buttons state
        /// </summary>
        public int EnabledToolBarButtons
        {
            // The integer is cast to the flags enum without a range check. Zero means None, which
            // falls back to Stop or Exit on load.
            set { m_enabledToolBarButtons = (ToolBarButtons)value; }
        }

        #endregion properties

        #region events

        /// <summary>
        /// Builds the title, enables the toolbar buttons, calls the base class's OnLoad method and shows the allowed buttons.
        /// </summary>
        /// <param name="e">An EventArgs containing the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            string title = "";

            // A null or empty key list leaves the title as it is.
            if (m_prefixTitleKey == null || m_prefixTitleKey.Length == 0)
            {
                title = this.Title;
            }
            else
            {
                StringBuilder sbTitle = new StringBuilder();
                string prefix = "";
                foreach (string titleKey in m_prefixTitleKey)
                {
                    sbTitle.Append(prefix);
                    sbTitle.Append(GetMessage(titleKey));
                    prefix = " -> ";
                }

                // Keys "A" and "B" with messages "Order" and "Pick", and title "Item", give "Order
                // -> Pick: Item".
                sbTitle.AppendFormat(": {0}", this.Title);
                title = sbTitle.ToString();
            }

            Title = title;

            // ToolBarButtons settings
            ToolBarButtons enabledToolbarButtons = m_enabledToolBarButtons;
            // The default applies only when no toolbar button was requested. Any explicit set is
            // used unchanged, even without Stop or Exit.
            if (enabledToolbarButtons == ToolBarButtons.None)
            {
                enabledToolbarButtons |= m_showStopButton ? ToolBarButtons.Stop : ToolBarButtons.Stop;
            }
            EnableToolBarButtons(enabledToolbarButtons);

            base.OnLoad(e);
            SetButtonVisibility();
            // The first button is visible only when at least one allowed entry is non-empty.
            if (this.m_btn1.Visible)
            {
                this.m_btn1.Focus();
            }
        }

        /// <summary>
        /// Handler for clicking a left side button.
        /// </summary>
        /// <param name="sender">The caller object.</param>
        /// <param name="e">The event arguments.</param>
        private void btn_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            // Tag holds the allowed-button string assigned in SetButtonVisibility, so the reply
            // carries that key.
            m_replyChannel.ButtonClicked(Convert.ToString(((System.Windows.Forms.Button)sender).Tag));
        }

        /// <summary>
        /// Intercepts keyup.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        public override void InterceptKeyUp(KeyEventArgs e)
        {
            // Down on the first button goes forward. Up on the last visible button goes back.
            // Math.Min keeps the index within the four buttons.
            if (e.KeyCode == Keys.Down && m_listOfButtons[0].Focused && this.ForwardButton.Enabled)
            {
                Forward();
            }
            else
                if (e.KeyCode == Keys.Up && m_buttonCounter > 0 && m_listOfButtons[Math.Min(m_buttonCounter, m_listOfButtons.Length) - 1].Focused && this.BackButton.Enabled)
                {
                    Back();
                }
                else
                    if (e.KeyCode == Keys.Right && (RealActiveControl == null || !(RealActiveControl is TextBox) || string.IsNullOrEmpty(((TextBox)RealActiveControl).Text))
                        && ForwardButton.Enabled)
                    {
                        Forward();
                    }
                    else
                        if (e.KeyCode == Keys.Left && (RealActiveControl == null || !(RealActiveControl is TextBox) || string.IsNullOrEmpty(((TextBox)RealActiveControl).Text))
                            && BackButton.Enabled)
                        {
                            Back();
                        }
                        else
                        {
                            base.InterceptKeyUp(e);
                        }
        }
        #endregion events

        #region protected and private methods

        /// <summary>
        /// Sets the specific screen back event.
        /// </summary>
        protected override void Back()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Sets the specific screen close event.
        /// </summary>
        protected override void Stop()
        {
            PrepareToSendReply();
            m_replyChannel.StopRequested();
        }

        /// <summary>
        /// Sets the specific screen return event.
        /// </summary>
        protected override void Forward()
        {
            // A failed validation sends no reply, so the screen stays open.
            if (!ForwardValidation())
            {
                return;
            }

            PrepareToSendReply();
            m_replyChannel.ForwardRequested();
        }

        /// <summary>
        /// Hides the unused buttons.
        /// </summary>
        private void SetButtonVisibility()
        {
            m_buttonCounter = 0;
            int i = 0;
            // Null or empty entries are skipped, so visible buttons pack to the top. {"A", "",
            // "B"} shows A and B on buttons 1 and 2, and the counter becomes 2. The array must be
            // non-null with at most four non-empty entries.
            foreach (string button in m_allowedButtons)
            {
                if (!string.IsNullOrEmpty(button))
                {
                    m_listOfButtons[i].Visible = true;
                    m_listOfButtons[i].Tag = button;
                    m_listOfButtons[i].SetHideKeyAndButtonText(this, button, null);
                    // Rows are percent-sized. Hidden rows get 0, so the visible rows share the
                    // panel height.
                    this.tlpButtons.RowStyles[i].Height = 25F;
                    i++;
                    m_buttonCounter++;
                }
            }

            // Four matches the array length and the panel's row count.
            for (; i < 4; i++)
            {
                m_listOfButtons[i].Visible = false;
                this.tlpButtons.RowStyles[i].Height = 0F;
            }
        }

        /// <summary>
        /// Array index equals the panel row of each button, which SetButtonVisibility relies on.
        /// </summary>
        private void LoadListOfButtons()
        {
            m_listOfButtons = new Button[4];
            m_listOfButtons[0] = m_btn1;
            m_listOfButtons[1] = m_btn2;
            m_listOfButtons[2] = m_btn3;
            m_listOfButtons[3] = m_btn4;
        }

        #endregion protected and private methods
    }
}
