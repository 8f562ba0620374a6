/*
 * Shows a touch screen that asks for an SSCC from a scanned or typed GS1-128 barcode and reports
 * the result through an IIdentifySSCCScreenReply channel. The caller first sets the write-only
 * properties, which only store values in fields. OnLoad then applies them: it shows or collapses
 * the "No SSCC" and "Same SSCC" buttons, adds Stop to the toolbar and fills the information label.
 * A scan and Forward both go through SendSSCCEntered, which rejects barcodes without an SSCC. The
 * buttons, Back and Stop each call PrepareToSendReply and then one method of the reply channel.
 */
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Reception;
using Fensanix.Foundation.WinGui.TouchScreen;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Reception
{
    public partial class IdentifySSCCScreen : BarcodeBaseScreen, IIdentifySSCCScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        Fensanix.Foundation.SlimScreen.Interfaces.IBaseScreenReply IBaseScreen.BaseReplyChannel { set { base.BaseReplyChannel = value; } }
        Fensanix.Foundation.Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons { set { base.ListOfQuickAccessButtons = value; } }

        #region members
        /// <summary>
        /// Must be set through ReplyChannel before any button, scan or toolbar action, because
        /// every Send method and Stop use it without a null check.
        /// </summary>
        private Fensanix.Foundation.SlimScreen.Interfaces.Reception.IIdentifySSCCScreenReply m_replyChannel;

        private bool m_buttonNoSSCC;
        private bool m_buttonSameSSCC;
        private string m_information;
        private bool m_allowStopButton;

        private string[] m_allowedButtons;

        #endregion // members

        #region method overrides
        /// <summary>
        /// Initialize new IdentifySSCC screen instance.
        /// </summary>
        public IdentifySSCCScreen()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.EnableToolBarButtons(ToolBarButtons.Keyboard | ToolBarButtons.Back | ToolBarButtons.Forward);
        }


        protected override void OnLoad(EventArgs e)
        {
            // Set first so it is already in place when base.OnLoad(e) runs at the end of this
            // method.
            this.ForceGS1_128 = true;

            if (m_buttonNoSSCC)
            {
                btnNoSSCC.Visible = true;
                this.btnNoSSCC.SetHideKeyAndButtonText(this, "MSG_BUTTON_NO_SSCC");

                // Both rows are percent-sized, so their heights are relative. At 50/50 the panel
                // is split; at 50/0 this row gets the whole panel and its Anchor-None button is
                // centred in it.
                tlpButtons.RowStyles[0].Height = 50;
            }
            else
            {
                btnNoSSCC.Visible = false;
                tlpButtons.RowStyles[0].Height = 0;
            }

            if (m_buttonSameSSCC)
            {
                btnSameSSCC.Visible = true;
                this.btnSameSSCC.SetHideKeyAndButtonText(this, "MSG_BUTTON_SAME_SSCC");

                tlpButtons.RowStyles[1].Height = 50;
            }
            else
            {
                btnSameSSCC.Visible = false;
                tlpButtons.RowStyles[1].Height = 0;
            }


            if (m_allowStopButton)
            {
                // Passes the constructor's set plus Stop. Without AllowStopButton, the set enabled
                // in the constructor stays in force.
                this.EnableToolBarButtons(ToolBarButtons.Keyboard | ToolBarButtons.Stop | ToolBarButtons.Back | ToolBarButtons.Forward);
            }

            // Null when InformationKey was never set or was set to null; the label then shows no
            // text.
            this.lblInformation.Text = m_information;


            base.OnLoad(e);
        }

        private void btnNoSSCC_Click(object sender, EventArgs e)
        {
            this.SendNoSSCC();
        }

        private void btnSameSSCC_Click(object sender, EventArgs e)
        {
            this.SendSameSSCC();
        }

        /// <summary>
        /// Barcode scanned, so we notify the ScreenReply implementation.
        /// </summary>
        protected override void BarCodeScanned()
        {
            // Scans and Forward share one path, so both get the same SSCC check and forward
            // validation.
            this.SendSSCCEntered();
        }

        protected override void Forward()
        {
            this.SendSSCCEntered();
        }

        protected override void Back()
        {
            this.SendBackRequested();
        }

        protected override void Stop()
        {
            this.PrepareToSendReply();
            this.m_replyChannel.StopRequested();
        }

        #endregion // method overrides        

        #region properties

        public Fensanix.Foundation.SlimScreen.Interfaces.Reception.IIdentifySSCCScreenReply ReplyChannel
        {
            set
            {
                this.m_replyChannel = value;
            }
        }

        public string[] AllowedButtons { set { m_allowedButtons = value; } }

        public string InformationKey
        {
            set
            {
                // A key is resolved through GetMessage when it is assigned, so the label later
                // shows the message text, not the key. Null is stored unchanged.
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
        /// Wites "No SSCC" button visibility.
        /// </summary>
        public bool ButtonNoSSCC
        {
            set
            {
                this.m_buttonNoSSCC = value;
            }
        }

        /// <summary>
        /// Wites "Same SSCC" button visibility.
        /// </summary>
        public bool ButtonSameSSCC
        {
            set
            {
                this.m_buttonSameSSCC = value;
            }
        }

        /// <summary>
        /// Wites "Stop" button visibility.
        /// </summary>
        public bool AllowStopButton
        {
            set
            {
                this.m_allowStopButton = value;
            }
        }

        string IBaseScreen.CallingWorkflow { set { base.CallingWorkflow = value; } }

        #endregion // properties

        #region methods

        private void SendBackRequested()
        {
            this.PrepareToSendReply();
            this.m_replyChannel.BackRequested();
        }

        private void SendSSCCEntered()
        {
            GS1Data gs1Data = this.BarcodeContainerObject.GS1DataObject;
            if (gs1Data.Sscc == null)
            {
                // When the parsed GS1 data has no SSCC, the error is shown and the barcode box is
                // focused with its text selected so the entry can be redone. Nothing is sent to
                // the reply channel.
                this.NotifyInvalidInput(GetMessage("MSG_ERROR_NO_SSCC_ON_BARCODE"), true);
                this.m_txtBarCode.Focus();
                m_txtBarCode.SelectAll();
                return;
            }
            // Runs only after the SSCC test, so a barcode without an SSCC never reaches
            // ForwardValidation. A failed validation also sends nothing.
            if (!this.ForwardValidation())
            {
                return;
            }
            // Every reply in this class is preceded by PrepareToSendReply; keep that order for any
            // new reply call.
            this.PrepareToSendReply();
            this.m_replyChannel.SSCCEntered(gs1Data.Sscc);
        }

        /// <summary>
        /// Sends NoSSCC method call to the reply channel.
        /// </summary>
        private void SendNoSSCC()
        {
            this.PrepareToSendReply();
            this.m_replyChannel.NoSSCC();
        }

        /// <summary>
        /// Sends SameSSCC method call to the reply channel.
        /// </summary>
        private void SendSameSSCC()
        {
            this.PrepareToSendReply();
            this.m_replyChannel.SameSSCC();
        }

        #endregion
    }
}
