/*
 * Runs a touch screen that takes a barcode typed or scanned into the inherited m_txtBarCode box,
 * and offers up to two extra buttons and an optional picture. The caller sets ReplyChannel,
 * AllowedButtons, AllowStopButton and ImageType before the screen loads, because OnLoad reads the
 * last three to choose visible buttons, toolbar buttons and image. Forward and a completed scan
 * both lead to SendBarcodeEntered, which passes the text through BarcodeHelper.StripAimIds before
 * calling DataEntered. Every reply method calls PrepareToSendReply before it calls the reply
 * channel.
 */
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System;
using Fensanix.Foundation.Messages;
using Fensanix.Foundation.WinGui.TouchScreen;
using Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public partial class IdentifyBarcodeScreen : BarcodeBaseScreen, IIdentifyBarcodeScreen, IBaseScreen
    {
        IIdentifyBarcodeScreenReply m_replyChannel;
        /// <summary>
        /// Button keys in display order: entry i drives m_listOfButtons[i]; a null array or one
        /// shorter than the button list hides the extra buttons.
        /// </summary>
        string[] m_allowedButtons;
        bool m_allowStopButton;
        /// <summary>
        /// Holds m_btn1 then m_btn2, so index i also matches row i of tlpButtons in
        /// SetButtonVisibility.
        /// </summary>
        Fensanix.Foundation.WinGui.TouchScreen.Button[] m_listOfButtons;
        GS1ImageType m_imageTypeToShow;

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructor
        public IdentifyBarcodeScreen()
        {
            InitializeComponent();
            // Only Back is on at construction; Stop is added in OnLoad once AllowStopButton has
            // been read.
            EnableToolBarButtons(ToolBarButtons.Back);
            // Needs InitializeComponent to have run first, since m_btn1 and m_btn2 are created
            // there.
            LoadListOfButtons();
            ReturnScannedValue = true;
        }

        /// <summary>
        /// Both buttons share this handler; the Tag set from AllowedButtons in SetButtonVisibility
        /// is the key sent, and a null Tag gives an empty string through Convert.ToString.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            m_replyChannel.ButtonClicked(Convert.ToString(((System.Windows.Forms.Button)sender).Tag));
        }
        #endregion

        #region Current object life cycle methods
        protected override void OnLoad(EventArgs e)
        {
            // A fresh container is made on each load and assigned before base.OnLoad runs.
            m_barcodeContainer = new Barcode.BarcodeContainer();
            BarcodeContainerObject = m_barcodeContainer;

            base.OnLoad(e);
            SetButtonVisibility();

            if (m_allowStopButton)
            {
                EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Stop);
            }
            ShowImage();
        }
        #endregion

        #region Button shortcuts events
        protected override void Forward()
        {
            SendBarcodeEntered();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        protected override void Stop()
        {
            SendStopRequested();
        }
        #endregion

        #region Event handlers
        protected override void BarCodeScanned()
        {
            SendBarcodeEntered();
        }

        #endregion

        #region Sending messages to replychannel
        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        private void SendStopRequested()
        {
            PrepareToSendReply();
            m_replyChannel.StopRequested();
        }

        private void SendBarcodeEntered()
        {
            // Empty text sends nothing and shows nothing; a failed ForwardValidation also returns
            // without a reply.
            if ((!string.IsNullOrEmpty(m_txtBarCode.Text)))
            {
                if (!ForwardValidation())
                {
                    return;
                }

                PrepareToSendReply();
                m_replyChannel.DataEntered(Barcode.BarcodeHelper.StripAimIds(m_txtBarCode.Text));
            }
        }
        #endregion

        #region Set buttons and labels
        private void SetButtonVisibility()
        {
            // Example: AllowedButtons = {"OK"} makes m_btn1 visible with Tag "OK" and row 0 at 50,
            // while m_btn2 is hidden and row 1 drops to 0, so the single button has the rows to
            // itself.
            for (int i = 0; i < m_listOfButtons.Length; i++)
            {
                if (m_allowedButtons != null && m_allowedButtons.Length > i)
                {
                    m_listOfButtons[i].Visible = true;
                    m_listOfButtons[i].Tag = m_allowedButtons[i];
                    m_listOfButtons[i].SetHideKeyAndButtonText(this, m_allowedButtons[i], null);
                    tlpButtons.RowStyles[i].Height = 50f;
                }
                else
                {
                    m_listOfButtons[i].Visible = false;
                    tlpButtons.RowStyles[i].Height = 0f;
                }
            }
        }

        private void LoadListOfButtons()
        {
            m_listOfButtons = new Fensanix.Foundation.WinGui.TouchScreen.Button[2];
            m_listOfButtons[0] = m_btn1;
            m_listOfButtons[1] = m_btn2;
        }
        #endregion

        /// <summary>
        /// NoImage and any value not listed both clear the picture.
        /// </summary>
        private void ShowImage()
        {
            switch (m_imageTypeToShow)
            {
                case GS1ImageType.NoImage:
                    m_image.Image = null;
                    break;
                case GS1ImageType.PalletImage:
                    m_image.Image = Properties.Resources.paletWithGS1Label_ScanAllBarcodes;
                    break;
                case GS1ImageType.BoxImage:
                    m_image.Image = Properties.Resources.boxWithBarcode_ScanBarcode;
                    break;
                default:
                    m_image.Image = null;
                    break;
            }
        }

        #region IIdentifyBarcodeScreen Members

        /// <summary>
        /// These setters only store values; apart from ReplyChannel they take effect when OnLoad
        /// runs, so setting them later has no visible effect.
        /// </summary>
        public IIdentifyBarcodeScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        public string[] AllowedButtons
        {
            set { m_allowedButtons = value; }
        }

        public bool AllowStopButton
        {
            set { m_allowStopButton = value; }
        }

        public GS1ImageType ImageType
        {
            set { m_imageTypeToShow = value; }
        }
        #endregion

        #region IBaseScreen Members

        /// <summary>
        /// The explicit IBaseScreen members just forward to the base screen's properties.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { base.BaseReplyChannel = value; }
        }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { base.ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow
        {
            set { base.CallingWorkflow = value; }
        }
        #endregion
    }
}
