/*
 * A barcode entry screen that can also show up to three option buttons and an image above them.
 * The caller sets ReplyChannel, AllowedButtons, AllowStopButton and ImageType before the screen
 * loads. OnLoad then creates a barcode container, shows one button per allowed entry, adds Stop to
 * the toolbar if asked and picks the image. Every user action calls PrepareToSendReply and then
 * exactly one reply-channel method. A typed or scanned barcode, Forward, Back, Stop and an option
 * button each lead to one such call, which carries the cleaned barcode or the clicked button's
 * tag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties;
using Fensanix.Foundation.WinGui;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Visualizer for listing more option to identify an object in a data receiving situation.
    /// </summary>
    public class IdentifyBarcodeScreen : BarcodeBaseScreen, IIdentifyBarcodeScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private IIdentifyBarcodeScreenReply m_replyChannel;
        /// <summary>
        /// Entry i is shown on button i. Entries beyond the third are ignored, and a null array
        /// hides all three buttons.
        /// </summary>
        private string[] m_allowedButtons;
        /// <summary>
        /// The buttons in table-row order, filled by LoadListOfButtons.
        /// </summary>
        private Fensanix.Foundation.WinGui.PocketSize.Button[] m_listOfButtons;
        private bool m_allowStopButton;
        private GS1ImageType m_imageTypeToShow;


        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox m_image;
        private System.Windows.Forms.TableLayoutPanel tlpButtons;
        [ControlCustomization("btn2", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btn2;
        [ControlCustomization("btn1", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btn1;
        [ControlCustomization("btn3", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btn3;

        /// <summary>
        /// Initializes the screen.
        /// </summary>
        public IdentifyBarcodeScreen()
        {
            // Must run before LoadListOfButtons, which copies the button field references. In the
            // reverse order the array would hold nulls.
            InitializeComponent();

            // Only Back is enabled at first. OnLoad may add Stop.
            this.EnableToolBarButtons(ToolBarButtons.Back);
            this.LoadListOfButtons();

            this.ReturnScannedValue = true;
        }

        private void btn_Click(Object sender, EventArgs e)
        {
            PrepareToSendReply();
            // The tag that SetButtonVisibility copied from AllowedButtons is returned as the
            // button's identity. Convert.ToString turns a null tag into an empty string.
            // ReplyChannel must already be set, or this throws.
            m_replyChannel.ButtonClicked(Convert.ToString(((System.Windows.Forms.Button)sender).Tag));
        }

        #region Screen visualizer callback implementation

        /// <summary>
        /// Reply channel.
        /// </summary>
        public IIdentifyBarcodeScreenReply ReplyChannel { set { m_replyChannel = value; } }

        /// <summary>
        /// Sets buttons to be shown to the user.
        /// </summary>
        public String[] AllowedButtons { set { m_allowedButtons = value; } }

        /// <summary>
        /// This option sets if we want to show or hide the stop button.
        /// </summary>
        public Boolean AllowStopButton { set { m_allowStopButton = value; } }

        /// <summary>
        /// Provide the image which will be shown on the screen.
        /// </summary>
        public GS1ImageType ImageType { set { m_imageTypeToShow = value; } }

        #endregion

        #region Base screen implementation

        /// <summary>
        /// Sends the entered barcode.
        /// </summary>
        protected override void Forward()
        {
            SendBarcodeEntered();
        }

        /// <summary>
        /// Sends the back request.
        /// </summary>
        protected override void Back()
        {
            SendBackRequested();
        }

        /// <summary>
        /// Sends the stop request.
        /// </summary>
        protected override void Stop()
        {
            SendStopRequested();
        }

        /// <summary>
        /// Sends the scanned barcode.
        /// </summary>
        protected override void BarCodeScanned()
        {
            SendBarcodeEntered();
        }


        /// <summary>
        /// Creates the barcode container, sets the button visibility and shows the image.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // A fresh container is created on every load and handed to the base screen.
            m_barcodeContainer = new BarcodeContainer();
            BarcodeContainerObject = m_barcodeContainer;


            base.OnLoad(e);
            this.SetButtonVisibility();
            // Without this flag the toolbar keeps only the Back button set in the constructor.
            if (m_allowStopButton)
            {
                this.EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Stop);
            }

            ShowImage();
        }
        #endregion

        #region Private methods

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
            // Input that is empty after StripAimIds is ignored and sends nothing. The same
            // stripping is applied again to the value that is sent.
            if (!string.IsNullOrEmpty(BarcodeHelper.StripAimIds(m_txtBarCode.Text)))
            {
                // A failed ForwardValidation ends here with no reply and no PrepareToSendReply.
                if (!ForwardValidation()) return;
                PrepareToSendReply();
                m_replyChannel.DataEntered(BarcodeHelper.StripAimIds((m_txtBarCode.Text)));
            }
        }

        private void SetButtonVisibility()
        {
            // Row i+1 belongs to button i because row 0 holds the image. For example, {"A","B"}
            // shows btn1 tagged "A" and btn2 tagged "B", each with a row weight of 20. It also
            // hides btn3 and gives its row a weight of 0, so the table collapses that row.
            for (Int32 i = 0; i < m_listOfButtons.Length; i++)
            {
                if (m_allowedButtons != null && m_allowedButtons.Length > i)
                {
                    m_listOfButtons[i].Visible = true;
                    m_listOfButtons[i].Tag = m_allowedButtons[i];
                    m_listOfButtons[i].SetHideKeyAndButtonText(this, m_allowedButtons[i]);
                    this.tlpButtons.RowStyles[i + 1].Height = 20;
                }
                else
                {
                    m_listOfButtons[i].Visible = false;
                    this.tlpButtons.RowStyles[i + 1].Height = 0;
                }
            }
            // Called directly so the buttons regain full size after the row weights change.
            this.tlpButtons_Resize(null, null);
        }

        private void LoadListOfButtons()
        {
            m_listOfButtons = new Fensanix.Foundation.WinGui.PocketSize.Button[3];
            m_listOfButtons[0] = m_btn1;
            m_listOfButtons[1] = m_btn2;
            m_listOfButtons[2] = m_btn3;
        }

        private void ShowImage()
        {
            // The rows use percent sizing, so 40 is a weight relative to the 20s given to the
            // button rows, not pixels.
            this.tlpButtons.RowStyles[0].Height = 40;
            // Any unlisted value falls to default and shows no image.
            switch (m_imageTypeToShow)
            {
                case GS1ImageType.NoImage:
                    this.m_image.Image = null;
                    break;
                case GS1ImageType.PalletImage:
                    this.m_image.Image = Properties.Resources.paletWithGS1Label_ScanAllBarcodes;
                    break;
                case GS1ImageType.BoxImage:
                    this.m_image.Image = Properties.Resources.boxWithBarcode_ScanBarcode;
                    break;
                default:
                    this.m_image.Image = null;
                    break;
            }
        }

        /// <summary>
        /// Every button is reset to its MaximumSize on each panel resize. Because their Anchor is
        /// None, they stay centred in their cells. The handler ignores its arguments, so it can be
        /// called with nulls.
        /// </summary>
        private void tlpButtons_Resize(Object sender, EventArgs e)
        {
            this.m_btn1.Size = this.m_btn1.MaximumSize;
            this.m_btn2.Size = this.m_btn2.MaximumSize;
            this.m_btn3.Size = this.m_btn3.MaximumSize;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a four-row panel with the image in row 0 and btn1, btn2 and btn3 in rows 1 to
        /// 3. SetButtonVisibility and ShowImage depend on that row order. All three buttons share
        /// btn_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_image = new System.Windows.Forms.PictureBox();
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn2 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_btn3 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_image)).BeginInit();
            this.tlpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_txtBarCode
            // 
            this.m_txtBarCode.Location = new System.Drawing.Point(3, 38);
            // 
            // m_image
            // 
            this.m_image.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.m_image.Location = new System.Drawing.Point(75, 0);
            this.m_image.Margin = new System.Windows.Forms.Padding(0);
            this.m_image.MaximumSize = new System.Drawing.Size(200, 95);
            this.m_image.Name = "m_image";
            this.m_image.Size = new System.Drawing.Size(50, 50);
            this.m_image.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_image.TabIndex = 27;
            this.m_image.TabStop = false;
            // 
            // tlpButtons
            // 
            this.tlpButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpButtons.BackColor = System.Drawing.Color.Transparent;
            this.tlpButtons.ColumnCount = 1;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.Controls.Add(this.m_image, 0, 0);
            this.tlpButtons.Controls.Add(this.m_btn2, 0, 2);
            this.tlpButtons.Controls.Add(this.m_btn1, 0, 1);
            this.tlpButtons.Controls.Add(this.m_btn3, 0, 3);
            this.tlpButtons.Location = new System.Drawing.Point(20, 67);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 4;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22.22223F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22.22223F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22.22222F));
            this.tlpButtons.Size = new System.Drawing.Size(200, 213);
            this.tlpButtons.TabIndex = 30;
            this.tlpButtons.Resize += new System.EventHandler(this.tlpButtons_Resize);
            // 
            // m_btn2
            // 
            this.m_btn2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn2.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn2.ForeColor = System.Drawing.Color.Black;
            this.m_btn2.LocalizationKey = null;
            this.m_btn2.Location = new System.Drawing.Point(3, 120);
            this.m_btn2.MaximumSize = new System.Drawing.Size(194, 60);
            this.m_btn2.Name = "m_btn2";
            this.m_btn2.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn2.Size = new System.Drawing.Size(194, 41);
            this.m_btn2.TabIndex = 5;
            this.m_btn2.Text = "button2";
            this.m_btn2.UseMnemonic = false;
            this.m_btn2.UseVisualStyleBackColor = false;
            this.m_btn2.Click += new System.EventHandler(this.btn_Click);
            // 
            // m_btn1
            // 
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn1.ForeColor = System.Drawing.Color.Black;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(3, 73);
            this.m_btn1.MaximumSize = new System.Drawing.Size(194, 60);
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(194, 41);
            this.m_btn1.TabIndex = 4;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseMnemonic = false;
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.btn_Click);
            // 
            // m_btn3
            // 
            this.m_btn3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn3.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn3.ForeColor = System.Drawing.Color.Black;
            this.m_btn3.LocalizationKey = null;
            this.m_btn3.Location = new System.Drawing.Point(3, 167);
            this.m_btn3.MaximumSize = new System.Drawing.Size(194, 60);
            this.m_btn3.Name = "m_btn3";
            this.m_btn3.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn3.Size = new System.Drawing.Size(194, 43);
            this.m_btn3.TabIndex = 5;
            this.m_btn3.Text = "button3";
            this.m_btn3.UseMnemonic = false;
            this.m_btn3.UseVisualStyleBackColor = false;
            this.m_btn3.Click += new System.EventHandler(this.btn_Click);
            // 
            // IdentifyBarcodeScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tlpButtons);
            this.Name = "IdentifyBarcodeScreen";
            this.Controls.SetChildIndex(this.m_txtBarCode, 0);
            this.Controls.SetChildIndex(this.tlpButtons, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_image)).EndInit();
            this.tlpButtons.ResumeLayout(false);
            this.tlpButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }

}
