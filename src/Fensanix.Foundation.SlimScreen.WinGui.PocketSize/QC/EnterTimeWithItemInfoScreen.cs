/*
 * Collects a time of day on a pocket-size screen, with optional item details shown below it, and
 * hands the result back through a reply channel. The caller sets the write-only properties first,
 * and OnLoad reads them to choose toolbar buttons, prefill the time picker and fill the item
 * panel. Enter and Forward both go through SendTime, which replies only when the picker holds a
 * time, while Back sends a back request. While the screen lives, DateTimeHelper.CultureToUse holds
 * the localizer's default culture, and the Disposed handler clears it.
 */
using System;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.QC;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.QC {
    /// <summary>
    /// Concrete implementation of <see cref="IEnterTimeWithItemInfoScreen"/> for Pocket Size devices.
    /// </summary>
    public partial class EnterTimeWithItemInfoScreen : BaseScreen, IEnterTimeWithItemInfoScreen {
        /// <summary>
        /// Must be set before the user can confirm or go back, since SendTime and SendBackRequested
        /// call it directly.
        /// </summary>
        private IEnterTimeWithItemInfoScreenReply m_replyChannel;

        private TimeSpan? m_defaultTime;
        private string m_information;
        private bool m_allowToGoBack;
        /// <summary>
        /// None here means OnLoad chooses the buttons from m_allowToGoBack.
        /// </summary>
        private ToolBarButtons m_enabledToolBarButtons;

        private string m_batchNumber;
        private int m_docNum;
        private string m_itemCode;
        private string m_itemDescription;

        public EnterTimeWithItemInfoScreen() {
            this.InitializeComponent();
            this.Disposed += new EventHandler(EnterTimeScreen_Disposed);
        }

        /// <summary>
        /// Undoes the culture set in OnLoad so DateTimeHelper stops using this screen's culture
        /// once the screen is gone.
        /// </summary>
        private void EnterTimeScreen_Disposed(Object sender, EventArgs e) {
            DateTimeHelper.CultureToUse = null;
        }

        #region IEnterTimeWithItemInfoScreen Members

        public IEnterTimeWithItemInfoScreenReply ReplyChannel {
            set {
                m_replyChannel = value;
            }
        }

        public string Information {
            set { m_information = value; }
        }

        public TimeSpan? DefaultTime {
            set { m_defaultTime = value; }
        }

        public Boolean AllowToGoBack {
            set { m_allowToGoBack = value; }
        }

        public Int32 EnabledToolBarButtons {
            set { m_enabledToolBarButtons = (ToolBarButtons)value; }
        }

        public Int32 DocNum {
            set { m_docNum = value; }
        }

        public String ItemCode {
            set { m_itemCode = value; }
        }

        public String ItemDescription {
            set { m_itemDescription = value; }
        }

        public String BatchNumber {
            set { m_batchNumber = value; }
        }
        #endregion

        /// <summary>
        /// Only a carriage return is taken: it submits the time like Forward and is marked handled
        /// so it goes no further, while other keys are left alone.
        /// </summary>
        public override void InterceptKeyPress(System.Windows.Forms.KeyPressEventArgs e) {
            if (e.KeyChar == '\r') {
                SendTime();
                e.Handled = true;
            }
        }

        protected override void OnLoad(EventArgs e) {
            DateTimeHelper.CultureToUse = this.ScreenLocalizer.ResourceStore.DefaultCulture;

            ToolBarButtons enabledToolBarButtons = m_enabledToolBarButtons;
            // Explicit buttons are used as given; with None, going back allowed gives Back |
            // Forward and otherwise Forward alone.
            if (enabledToolBarButtons == ToolBarButtons.None) {
                enabledToolBarButtons |= (m_allowToGoBack) ? (ToolBarButtons.Back | ToolBarButtons.Forward) : ToolBarButtons.Forward;
            }
            EnableToolBarButtons(enabledToolBarButtons);

            // With a default time and an information key, the label shows the localized message
            // and the time on two lines, so a default of 8:30 prints 08:30:00; with no default the
            // label is blank and the picker starts at the current time of day.
            if (m_defaultTime.HasValue) {
                if (!String.IsNullOrEmpty(m_information)) {
                    m_lblInformation.Text = GetMessage(m_information) + Environment.NewLine + m_defaultTime.Value.ToString();
                } else {
                    m_lblInformation.Text = "";
                }
                m_timeProvider.Time = m_defaultTime.Value;
            } else {
                m_lblInformation.Text = "";
                m_timeProvider.Time = System.DateTime.Now.TimeOfDay;
            }

            this.m_timeProvider.EnterHours = GetMessage("MSG_LBL_ENTER_TIME_INFO_HOUR");
            this.m_timeProvider.EnterMinutes = GetMessage("MSG_LBL_ENTER_TIME_INFO_MINUTES");
            this.m_timeProvider.EnterSeconds = GetMessage("MSG_LBL_ENTER_TIME_INFO_SECONDS");

            m_itemInfoVisualizer.Focus();
            m_itemInfoVisualizer.BatchNumberLabelText = this.GetMessage("MSG_LBL_QUALITY_INFO_VISUALIZER_BATCH_NUMBER");
            m_itemInfoVisualizer.ItemCode = m_itemCode;
            m_itemInfoVisualizer.ItemDescription = m_itemDescription;
            m_itemInfoVisualizer.BatchNumber = m_batchNumber;
            m_itemInfoVisualizer.DocNum = m_docNum;

            // The item values are still assigned above, but the panel is hidden when there is no
            // item code.
            if (String.IsNullOrEmpty(m_itemCode)) {
                m_itemInfoVisualizer.Visible = false;
            }

            base.OnLoad(e);

            // Focus is set after base.OnLoad so the time picker, not the item panel focused above,
            // ends up with it.
            m_timeProvider.Focus();
        }

        protected override void Forward() {
            SendTime();
        }

        protected override void Back() {
            this.SendBackRequested();
        }

        private void SendTime() {
            // A null Time means the picker holds no valid time, so the user gets an error and
            // focus back and no reply is sent. PrepareToSendReply runs before every reply.
            if (m_timeProvider.Time.HasValue) {
                PrepareToSendReply();
                m_replyChannel.TimeEntered(m_timeProvider.Time.Value);
            } else {
                NotifyInvalidInput(this.GetMessage("MSG_ERROR_ENTERED_TIME_INCORRECT"), false);
                this.m_timeProvider.Focus();
            }
        }

        private void SendBackRequested() {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        #region IBaseScreen Members

        IBaseScreenReply IBaseScreen.BaseReplyChannel {
            set { base.BaseReplyChannel = value; }
        }

        TordeniaDictionary<String, String[]> IBaseScreen.ListOfQuickAccessButtons {
            set { base.ListOfQuickAccessButtons = value; }

        }

        string IBaseScreen.CallingWorkflow {
            set { CallingWorkflow = value; }
        }

        #endregion
    }
}
