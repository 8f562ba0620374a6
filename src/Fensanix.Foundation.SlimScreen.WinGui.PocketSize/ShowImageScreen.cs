/*
 * Shows an image with an optional description and an optional barcode box, then replies with the
 * barcode container on Forward or on a scan, or with a back request on Back. The setters only
 * store values, and OnLoad applies them, so they must be assigned before the screen loads. Forward
 * and BarCodeScanned both go through SendGS1DataEntered, which validates, reads the container,
 * calls PrepareToSendReply and then the reply channel. ReplyChannel must be set before any of
 * these sends, since each one calls m_replyChannel directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.SlimScreen.Customization;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// m_txtBarCode and m_barcodeContainer are not declared here; they come from BarcodeBaseScreen,
    /// and InitializeComponent moves m_txtBarCode into the top row of tlpScreen.
    /// </summary>
    public class ShowImageScreen : BarcodeBaseScreen, IShowImageScreen
    {
        #region Private members

        private static readonly ILog s_log =
            LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private IShowImageScreenReply m_replyChannel;

        private string m_messageKey;
        private bool m_allowToScan;
        private string m_scanLabelKey;
        /// <summary>
        /// Stays zero when EnabledToolBarButtons is never set, and OnLoad treats zero as Back |
        /// Forward.
        /// </summary>
        private ToolBarButtons m_enabledToolBarButtons;
        private string m_imagePath;

        /// <summary>
        /// Created once per screen instance and handed to each new BarcodeContainer in OnLoad, so
        /// every load of this instance works on the same GS1 data object.
        /// </summary>
        private Fensanix.Foundation.GS1.GS1Data m_gs1DataObject = new Fensanix.Foundation.GS1.GS1Data();

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tlpScreen;
        private System.Windows.Forms.PictureBox m_pbImage;
        [ControlCustomization("lblDescription", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblDescription;

        #endregion

        public ShowImageScreen()
        {
            InitializeComponent();
        }

        #region Public

        public IShowImageScreenReply ReplyChannel
        {
            set { this.m_replyChannel = value; }
        }

        public string ImagePath
        {
            set
            {
                this.m_imagePath = value;
            }
        }
        public string MessageKey
        {
            set
            {
                this.m_messageKey = value;
            }
        }

        public bool AllowToScan
        {
            set
            {
                this.m_allowToScan = value;
            }
        }

        public string ScanLabelKey
        {
            set
            {
                this.m_scanLabelKey = value;
            }
        }

        /// <summary>
        /// This takes an int and casts it to the ToolBarButtons flags.
        /// </summary>
        public int EnabledToolBarButtons
        {
            set
            {
                // For example, passing 0 has the same effect as never calling this setter, since
                // OnLoad then enables Back and Forward.
                this.m_enabledToolBarButtons = (ToolBarButtons)value;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// All settings from the setters take effect here, so they must be assigned before the
        /// screen loads. base.OnLoad runs last, after the barcode container, toolbar and texts are
        /// in place.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Each load gets a new barcode container that shares m_gs1DataObject.
            this.m_barcodeContainer = new BarcodeContainer();
            this.m_barcodeContainer.GS1DataObject = this.m_gs1DataObject;
            this.BarcodeContainerObject = this.m_barcodeContainer;
            base.ForceGS1_128 = true;

            // The prompt is shown between these markers, as in "--> text <--".
            string leftBracket = "-->";
            string rightBracket = "<--";

            // A value of zero means no buttons were given, and Back and Forward are used instead.
            if (this.m_enabledToolBarButtons == 0)
            {
                EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
            }
            else
            {
                EnableToolBarButtons(m_enabledToolBarButtons);
            }

            // AllowToScan defaults to false, which hides the barcode box; its prompt text below is
            // still assigned either way.
            if (m_allowToScan)
            {
                m_txtBarCode.Visible = true;
            }
            else
            {
                m_txtBarCode.Visible = false;
            }

            
            // An empty key leaves the description label with the text it already has.
            if (!string.IsNullOrEmpty(this.m_messageKey))
            {
                this.m_lblDescription.Text = GetMessage(this.m_messageKey);
            }
            // Without a scan label key, the generic scan message is used. Either way, the text
            // sits between the arrow markers.
            if (!string.IsNullOrEmpty(this.m_scanLabelKey))
            {
                
                this.m_txtBarCode.Text = leftBracket + " " + GetMessage(this.m_scanLabelKey) + " " + rightBracket;
            }
            else
            {
                this.m_txtBarCode.Text = leftBracket + " " + GetMessage("MSG__SCAN_BARCODE") + " " + rightBracket;
            }
            // The PictureBox loads from this path in Zoom mode, so the image is scaled to fit its
            // area while keeping its aspect ratio.
            this.m_pbImage.ImageLocation = this.m_imagePath;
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

        /// <summary>
        /// A scan takes the same path as Forward, including ForwardValidation.
        /// </summary>
        protected override void BarCodeScanned()
        {
            SendGS1DataEntered();
        }
        #endregion

        #region Private methods

        private void SendBackRequested()
        {
            PrepareToSendReply();

            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Forward and a scan both end here and send the current barcode container. Nothing is sent
        /// when ForwardValidation fails.
        /// </summary>
        private void SendGS1DataEntered()
        {
            if (!ForwardValidation())
            {
                return;
            }

            // The container is read before PrepareToSendReply runs.
            BarcodeContainer barcodeContainer = this.BarcodeContainerObject;

            PrepareToSendReply();

            // The container sent is the one whose GS1DataObject was assigned in OnLoad.
            m_replyChannel.BarcodeScanned(barcodeContainer);
        }
        #endregion

        #region IBaseScreen Members

        Foundation.SlimScreen.Interfaces.IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set
            {
                base.BaseReplyChannel = value;
            }
        }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set
            {
                base.ListOfQuickAccessButtons = value;
            }
        }

        string IBaseScreen.CallingWorkflow
        {
            set
            {
                base.CallingWorkflow = value;
            }
        }

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// tlpScreen has three rows: the barcode box on top, sized to its content; the image in the
        /// middle, taking all remaining height; and the description at the bottom, sized to its
        /// content.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpScreen = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_pbImage = new System.Windows.Forms.PictureBox();
            this.tlpScreen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbImage)).BeginInit();
            this.SuspendLayout();
            // 
            // m_txtBarCode
            // 
            this.m_txtBarCode.Location = new System.Drawing.Point(2, 2);
            this.m_txtBarCode.Size = new System.Drawing.Size(236, 26);
            // 
            // tlpScreen
            // 
            this.tlpScreen.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tlpScreen.BackColor = System.Drawing.Color.Transparent;
            this.tlpScreen.ColumnCount = 1;
            this.tlpScreen.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpScreen.Controls.Add(this.m_lblDescription, 0, 2);
            this.tlpScreen.Controls.Add(this.m_pbImage, 0, 1);
            this.tlpScreen.Controls.Add(this.m_txtBarCode, 0, 0);
            this.tlpScreen.Location = new System.Drawing.Point(0, 36);
            this.tlpScreen.Name = "tlpScreen";
            this.tlpScreen.RowCount = 3;
            this.tlpScreen.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpScreen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpScreen.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpScreen.Size = new System.Drawing.Size(240, 245);
            this.tlpScreen.TabIndex = 31;
            this.tlpScreen.Controls.SetChildIndex(this.m_txtBarCode, 0);
            this.tlpScreen.Controls.SetChildIndex(this.m_pbImage, 0);
            this.tlpScreen.Controls.SetChildIndex(this.m_lblDescription, 0);
            // 
            // m_lblDescription
            // 
            this.m_lblDescription.LocalizationKey = null;
            this.m_lblDescription.Location = new System.Drawing.Point(3, 171);
            this.m_lblDescription.Name = "m_lblDescription";
            this.m_lblDescription.Size = new System.Drawing.Size(240, 48);
            this.m_lblDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Normal;
            this.m_lblDescription.TabIndex = 0;
            this.m_lblDescription.UseMnemonic = false;
            this.m_lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_pbImage
            // 
            this.m_pbImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pbImage.ImageLocation = "";
            this.m_pbImage.Location = new System.Drawing.Point(3, 28);
            this.m_pbImage.Name = "m_pbImage";
            this.m_pbImage.Size = new System.Drawing.Size(240, 140);
            this.m_pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbImage.TabIndex = 55;
            this.m_pbImage.TabStop = false;
            // 
            // ShowImageScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tlpScreen);
            this.Name = "ShowImageScreen";
            this.Controls.SetChildIndex(this.tlpScreen, 0);
            this.tlpScreen.ResumeLayout(false);
            this.tlpScreen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbImage)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
