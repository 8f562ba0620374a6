/*
 * Shows an image from a path, with an optional description and an optional barcode field, and
 * reports the scanned barcode container or a back request through a reply channel. The caller sets
 * the write-only properties before the screen loads. OnLoad builds a barcode container tied to the
 * screen's GS1Data, then sets up the toolbar, description, scan prompt and image before calling
 * the base load. Forward and a completed scan both take the same sending path.
 */
using System;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.WinGui;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public partial class ShowImageScreen : BarcodeBaseScreen, IShowImageScreen, IBaseScreen
    {
        #region Fields

        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private IShowImageScreenReply m_replyChannel;
        private string m_messageKey;
        private bool m_allowToScan = false;
        private string m_scanLabelKey;
        private ToolBarButtons m_enabledToolBarButtons;
        private string m_imagePath;
        /// <summary>
        /// One GS1Data instance per screen, attached to the container built in each OnLoad.
        /// </summary>
        private GS1Data m_gs1DataObject = new GS1Data();
        #endregion

        #region Constructors

        public ShowImageScreen()
        {
            InitializeComponent();
        }

        #endregion

        #region Events Handlers

        protected override void OnLoad(EventArgs e)
        {
            // A new container is built on every load and handed to the base class through
            // BarcodeContainerObject. SendGS1DataEntered reads it back from there.
            m_barcodeContainer = new BarcodeContainer();
            m_barcodeContainer.GS1DataObject = m_gs1DataObject;
            BarcodeContainerObject = m_barcodeContainer;

            ForceGS1_128 = true;
            const string arrowLeft = "-->";
            const string arrowRight = "<--";

            // None means the caller chose no buttons, so Back and Forward are the default. Any
            // other value is used exactly as given.
            if (m_enabledToolBarButtons == ToolBarButtons.None)
            {
                EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
            }
            else
            {
                EnableToolBarButtons(m_enabledToolBarButtons);
            }

            // The barcode box is visible only when AllowToScan was set; the field default of false
            // hides it.
            if (m_allowToScan)
            {
                m_txtBarCode.Visible = true;
            }
            else
            {
                m_txtBarCode.Visible = false;
            }

            // Without a message key, the description label keeps the designer's empty text.
            if (!string.IsNullOrEmpty(m_messageKey))
            {
                m_lblDescription.Text = GetMessage(m_messageKey);
            }

            // The prompt is framed by arrows, as in "--> prompt <--". MSG__SCAN_BARCODE is used
            // when no scan label key was given.
            if (!string.IsNullOrEmpty(m_scanLabelKey))
            {
                m_txtBarCode.Text = arrowLeft + " " + GetMessage(m_scanLabelKey) + " " + arrowRight;

            }
            else
            {
                m_txtBarCode.Text = arrowLeft + " " + GetMessage("MSG__SCAN_BARCODE") + " " + arrowRight;
            }

            // Setting ImageLocation makes the PictureBox load from that path; a null or empty path
            // shows no image.
            m_pbImage.ImageLocation = m_imagePath;

            // The base load runs last, after all settings above are in place.
            base.OnLoad(e);
        }

        protected override void Forward()
        {
            SendGS1DataEntered();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        protected override void BarCodeScanned()
        {
            SendGS1DataEntered();
        }
        #endregion

        #region IShowImageScreen Members

        public IShowImageScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        public string ImagePath
        {
            set { m_imagePath = value; }
        }

        public string MessageKey
        {
            set { m_messageKey = value; }
        }

        public bool AllowToScan
        {
            set { m_allowToScan = value; }
        }

        public string ScanLabelKey
        {
            set { m_scanLabelKey = value; }
        }

        public int EnabledToolBarButtons
        {
            // The integer is cast directly to the ToolBarButtons flags, so callers pass the
            // combined flag value.
            set { m_enabledToolBarButtons = (ToolBarButtons)value; }
        }

        #endregion

        #region IBaseScreen Members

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

        #region Private Methods

        private void SendBackRequested()
        {
            PrepareToSendReply();
            // ReplyChannel must be set before Back is used.
            m_replyChannel.BackRequested();
        }

        private void SendGS1DataEntered()
        {
            // ForwardValidation can block sending; in that case no reply is made.
            if (!ForwardValidation())
            {
                return;
            }

            // The container sent is the one the base class currently holds, which OnLoad set to
            // this screen's container.
            BarcodeContainer barcodeContainer = BarcodeContainerObject;
            PrepareToSendReply();
            m_replyChannel.BarcodeScanned(barcodeContainer);
        }
        #endregion
    }
}
