/*
 * Asks the user to scan an SSCC or to answer with one of up to two buttons, and reports the choice
 * through a reply channel. Before load, the caller sets the reply channel, an information message
 * key, flags for the "no SSCC" and "same SSCC" buttons, an optional AllowedButtons list and the
 * stop option. OnLoad first lays out both buttons from the flags, then runs the base load, and
 * then SetButtonVisibility re-lays them out from AllowedButtons when that list is given. A scan or
 * Forward reads the SSCC from the parsed GS1 data. A button click sends its tag through
 * ButtonClicked when AllowedButtons is set, or otherwise the fixed NoSSCC or SameSSCC reply.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.WinGui;
using Fensanix.Foundation.SlimScreen.Interfaces.Reception;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.GS1;
using Button = Fensanix.Foundation.WinGui.PocketSize.Button;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Reception
{
    /// <summary>Screen class for identifying SSCC number.</summary>
    public partial class IdentifySSCCScreen : BarcodeBaseScreen, IIdentifySSCCScreen, IBaseScreen
    {
        #region Logger

        // lazy initialized logger
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Members

        private IIdentifySSCCScreenReply m_replyChannel;
        /// <summary>
        /// Set through ButtonNoSSCC and ButtonSameSSCC and read only in OnLoad; an AllowedButtons
        /// list set later in OnLoad overrides the layout they produce.
        /// </summary>
        private bool m_button1;
        private bool m_button2;
        /// <summary>
        /// Message keys for generic buttons. When not null, both click handlers report the clicked
        /// button's tag through ButtonClicked instead of the fixed replies.
        /// </summary>
        private string[] m_allowedButtons;
        /// <summary>
        /// Already-resolved message text, not a key: InformationKey looks it up through GetMessage
        /// when it is set.
        /// </summary>
        private string m_information;
        private bool m_allowStopButton;
        /// <summary>
        /// Two slots, holding m_btn1 for table row 0 and m_btn2 for row 1. SetButtonVisibility uses
        /// the same index for the button and its row style.
        /// </summary>
        private Button[] m_listOfButtons;
        private Int32 m_buttonCounter;

        #endregion

        #region Construction & destruction

        /// <summary>
        /// Public constructor.
        /// </summary>
        public IdentifySSCCScreen()
            : base()
        {
            InitializeComponent();
            EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);

            // Runs after InitializeComponent because it stores the button instances created there.
            LoadListOfButtons();
        }

        #endregion

        #region Functions and methods

        /// <summary>
        /// On load.
        ///</summary>
        protected override void OnLoad(EventArgs e)
        {
            // Set before base.OnLoad runs, so the barcode base screen has the value when it loads.
            ForceGS1_128 = true;

            if (m_button1)
            {
                m_btn1.Visible = true;
                // The tag holds the same message key shown on the button. The row gets 50 percent,
                // while a hidden button's row drops to 0 so the other button takes the space.
                m_btn1.SetHideKeyAndButtonText(this, "MSG_BUTTON_NO_SSCC");
                m_btn1.Tag = "MSG_BUTTON_NO_SSCC";
                tlpButtons.RowStyles[0].Height = 50;
            }
            else
            {
                m_btn1.Visible = false;
                tlpButtons.RowStyles[0].Height = 0;
            }

            if (m_button2)
            {
                m_btn2.Visible = true;
                m_btn2.SetHideKeyAndButtonText(this, "MSG_BUTTON_SAME_SSCC");
                m_btn2.Tag = "MSG_BUTTON_SAME_SSCC";
                tlpButtons.RowStyles[1].Height = 50;
            }
            else
            {
                m_btn2.Visible = false;
                tlpButtons.RowStyles[1].Height = 0;
            }

            // Adds Stop to the toolbar; otherwise the Forward and Back buttons from the
            // constructor remain.
            if (m_allowStopButton)
            {
                EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Stop | ToolBarButtons.Back);
            }

            lblInformation.Text = m_information;

            // The base load runs after the flag layout and before SetButtonVisibility, so the
            // AllowedButtons layout is applied last.
            base.OnLoad(e);

            SetButtonVisibility();
        }

        /// <summary>
        /// Event handler for no SSCC button.
        /// </summary>
        private void btnNoSSCC_Click(object sender, EventArgs e)
        {
            if (m_allowedButtons != null)
            {
                // The tag set at load is sent as the button's key; Convert.ToString turns a null
                // tag into an empty string.
                SendButtonClicked(Convert.ToString(((System.Windows.Forms.Button)sender).Tag));
            }
            else
            {
                SendNoSSCC();
            }
        }

        /// <summary>
        /// Event handler for same SSCC button.
        /// </summary>
        private void btnSameSSCC_Click(object sender, EventArgs e)
        {
            if (m_allowedButtons != null)
            {
                SendButtonClicked(Convert.ToString(((System.Windows.Forms.Button)sender).Tag));
            }
            else
            {
                SendSameSSCC();
            }

        }
        #endregion

        #region IIdentifySSCCScreen Members

        /// <summary>
        /// Sets reply channel.
        /// </summary>
        public IIdentifySSCCScreenReply ReplyChannel
        {
            set
            {
                m_replyChannel = value;
            }
        }

        /// <summary>
        /// Sets allowed buttons.
        /// </summary>
        public String[] AllowedButtons
        {
            set
            {
                m_allowedButtons = value;
            }
        }

        /// <summary>
        /// Sets information key.
        /// </summary>
        public string InformationKey
        {
            set
            {
                // A null key is stored as null, so the information label shows no text.
                if (value != null)
                {
                    m_information = GetMessage(value);
                }
                else
                {
                    m_information = value;
                }
            }
        }

        /// <summary>
        /// Sets ButtonNoSSCC enabled.
        /// </summary>
        public bool ButtonNoSSCC
        {
            set
            {
                m_button1 = value;
            }
        }

        /// <summary>
        /// Sets ButtonSameSSCC enabled.
        /// </summary>
        public bool ButtonSameSSCC
        {
            set
            {
                m_button2 = value;
            }
        }

        /// <summary>
        /// Sets AllowStopButton enabled.
        /// </summary>
        public bool AllowStopButton
        {
            set
            {
                m_allowStopButton = value;
            }
        }

        #endregion

        #region Reply channel methods

        #region Reply channel methods

        /// <summary>
        /// Fires BackRequested in m_replyChannel. 
        /// </summary>
        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Fires ButtonClicked in m_replyChannel. 
        /// </summary>
        private void SendButtonClicked(string sender)
        {
            PrepareToSendReply();
            m_replyChannel.ButtonClicked(sender);
        }

        /// <summary>
        /// Sends sscc number.
        /// </summary>
        protected override void BarCodeScanned()
        {
            SendSSCCEntered();
        }

        /// <summary>
        /// Sends sscc number.
        /// </summary>
        private void SendSSCCEntered()
        {
            GS1Data gs1Data = BarcodeContainerObject.GS1DataObject;

            // Without an SSCC in the GS1 data, an error is shown and the barcode box is refocused
            // and selected for a rescan, and no reply is sent.
            if (gs1Data.Sscc == null)
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_SSCC_ON_BARCODE"), true);
                m_txtBarCode.Focus();
                m_txtBarCode.SelectAll();
                return;
            }
            // Validation runs only once an SSCC is present, and a failure returns without a reply.
            if (!ForwardValidation())
            {
                return;
            }
            PrepareToSendReply();
            m_replyChannel.SSCCEntered(gs1Data.Sscc);
        }


        /// <summary>
        /// Sends that there is no sscc.
        /// </summary>
        private void SendNoSSCC()
        {
            PrepareToSendReply();
            m_replyChannel.NoSSCC();
        }

        /// <summary>
        /// Sends that sscc is the same.
        /// </summary>
        private void SendSameSSCC()
        {
            PrepareToSendReply();
            m_replyChannel.SameSSCC();
        }

        /// <summary>
        /// Fires Stop in reply channel. 
        /// </summary>
        protected override void Stop()
        {
            // Reachable from the toolbar only when AllowStopButton was true at load, since that is
            // when Stop is enabled.
            PrepareToSendReply();
            m_replyChannel.StopRequested();
        }

        #endregion
        #endregion

        #region IBaseScreen Members

        /// <summary>
        /// Handles yes: pressed.
        /// </summary>
        protected override void Forward()
        {
            SendSSCCEntered();
        }

        /// <summary>
        /// Handles no: pressed.
        /// </summary>
        protected override void Back()
        {
            SendBackRequested();
        }

        #endregion

        #region Private methods

        private void LoadListOfButtons()
        {
            m_listOfButtons = new Button[2];
            m_listOfButtons[0] = this.m_btn1;
            m_listOfButtons[1] = this.m_btn2;
        }

        private void SetButtonVisibility()
        {
            m_buttonCounter = 0;
            Int32 buttonIter = 0;

            // Empty keys are skipped without using a slot. For example, {"A", "", "B"} gives
            // m_btn1 "A" and m_btn2 "B" with both rows at 25 percent and a count of 2, while {"A"}
            // shows m_btn1 and hides m_btn2 with a row height of 0. A null list leaves the flag
            // layout from OnLoad in place.
            if (m_allowedButtons != null)
            {
                foreach (string allowedButton in m_allowedButtons)
                {
                    if (!String.IsNullOrEmpty(allowedButton))
                    {
                        m_listOfButtons[buttonIter].Visible = true;
                        m_listOfButtons[buttonIter].Tag = allowedButton;
                        m_listOfButtons[buttonIter].SetHideKeyAndButtonText(this, allowedButton);
                        tlpButtons.RowStyles[buttonIter].Height = 25;
                        buttonIter++;
                        m_buttonCounter++;
                    }
                }

                // Hides the slots that no key filled and collapses their rows, so the shown
                // buttons share the panel.
                while (buttonIter < m_listOfButtons.Length)
                {
                    m_listOfButtons[buttonIter].Visible = false;
                    tlpButtons.RowStyles[buttonIter].Height = 0;
                    buttonIter++;
                }
            }
        }

        #endregion
    }
}
