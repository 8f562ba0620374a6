/*
 * Shows a GS1 barcode prompt with up to three choice buttons, an optional picture and two optional
 * text lines, and reports the outcome through a reply channel. Callers fill the write-only
 * properties, and OnLoad builds a fresh BarcodeContainer around the GS1 data, sizes the button
 * rows and toolbar, and shows the texts and picture. Forward and scans both go through
 * SendGS1DataEntered, which replies only after the base validation passes. Back, Stop and the
 * choice buttons reply directly. All four reply paths call PrepareToSendReply before the channel
 * call.
 */
using System;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui.PocketSize;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties;
using Button = Fensanix.Foundation.WinGui.PocketSize.Button;
using Label = System.Windows.Forms.Label;
using PictureBox = System.Windows.Forms.PictureBox;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Screen that asks for a GS1 barcode scan. The write-only setters below are only read in
    /// OnLoad, so they must all be set before the screen loads.
    /// </summary>
    public class IdentifyGS1DataScreen : BarcodeBaseScreen, IIdentifyGS1DataScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets every outcome of the screen. It stays null until ReplyChannel is set, and each Send
        /// method and btn_Click dereference it without a check.
        /// </summary>
        private IIdentifyGS1DataScreenReply m_replyChannel;
        private string[] m_allowedButtons; //text contains the button names, tag contains the returned code
        /// <summary>
        /// Fixed order btn1, btn2, btn3, so index i matches AllowedButtons[i] and table row i + 1.
        /// </summary>
        private Button[] m_listOfButtons;
        private bool m_allowStopButton;
        private bool m_enableForwardButton;
        /// <summary>
        /// Copied into the new container on each load; null is passed on as it is.
        /// </summary>
        private GS1Data m_gs1DataObject = null;
        private GS1ImageType m_imageTypeToShow = GS1ImageType.NoImage;
        private string m_additionalText = null;
        private string m_additionalText2 = null;

        private System.ComponentModel.IContainer components = null;
        private PictureBox m_image;
        private TableLayoutPanel tlpButtons;
        [ControlCustomization("btn2", false)]
        private Button m_btn2;
        [ControlCustomization("btn1", false)]
        private Button m_btn1;
        [ControlCustomization("btn3", false)]
        private Button m_btn3;
        private Panel panel1;
        [ControlCustomization("lblAdditionalText", false)]
        private Label lblAdditionalText;
        [ControlCustomization("lblAdditionalText2", false)]
        private Label lblAdditionalText2;

        public IdentifyGS1DataScreen()
        {
            InitializeComponent();

            // Only Back at first; OnLoad recomputes the toolbar once the Stop and Forward flags
            // are set.
            EnableToolBarButtons(ToolBarButtons.Back);

            // Must follow InitializeComponent, because the button fields are still null before it
            // runs.
            LoadListOfButtons();
        }

        public IIdentifyGS1DataScreenReply ReplyChannel
        {
            set
            {
                m_replyChannel = value;
            }
        }

        /// <summary>
        /// These explicit interface setters pass values straight to the base screen, so callers
        /// that only hold an IBaseScreen still reach them.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel { set => base.BaseReplyChannel = value; }
        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons { set => base.ListOfQuickAccessButtons = value; }
        string IBaseScreen.CallingWorkflow { set => base.CallingWorkflow = value; }

        /// <summary>
        /// Shared by all three choice buttons. The Tag holds the code from AllowedButtons, and
        /// Convert.ToString turns a null Tag into an empty string. ReplyChannel must be set before
        /// any click.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            // The framework button type is used only to read Tag, the code that
            // SetButtonVisibility stored for this button.
            m_replyChannel.ButtonClicked(Convert.ToString(((System.Windows.Forms.Button)sender).Tag));
        }

        protected override void OnLoad(EventArgs e)
        {
            // A new container is built on every load, so GS1 data assigned after load is not
            // picked up.
            m_barcodeContainer = new BarcodeContainer();
            // The container is built and handed to the base before base.OnLoad runs, and
            // SendGS1DataEntered later reads it back through BarcodeContainerObject.
            m_barcodeContainer.GS1DataObject = m_gs1DataObject;
            BarcodeContainerObject = m_barcodeContainer;

            base.OnLoad(e);

            // Runs before ShowImage, which then sets the top row after the button rows are done.
            SetButtonVisibility();

            // Back is always offered; Stop and Forward are added by flag.
            ToolBarButtons tbButton = ToolBarButtons.Back;
            if (m_allowStopButton)
            {
                tbButton |= ToolBarButtons.Stop;
            }
            if (m_enableForwardButton)
            {
                tbButton |= ToolBarButtons.Forward;
            }
            // Example: Stop allowed and Forward not enabled gives Back | Stop, replacing the
            // Back-only set from the constructor.
            EnableToolBarButtons(tbButton);

            // Null or empty text hides the label rather than showing a blank line.
            if (string.IsNullOrEmpty(m_additionalText))
            {
                lblAdditionalText.Visible = false;
            }
            else
            {
                lblAdditionalText.Text = m_additionalText;
            }

            if (string.IsNullOrEmpty(m_additionalText2))
            {
                lblAdditionalText2.Visible = false;
            }
            else
            {
                lblAdditionalText2.Text = m_additionalText2;
            }

            ShowImage();
        }

        protected override void Forward()
        {
            SendGS1DataEntered();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        protected override void Stop()
        {
            SendStopRequested();
        }

        /// <summary>
        /// A scan takes the same path as Forward, including its validation.
        /// </summary>
        protected override void BarCodeScanned()
        {
            SendGS1DataEntered();
        }

        public string[] AllowedButtons
        {
            set { m_allowedButtons = value; }
        }

        public bool AllowStopButton
        {
            set { m_allowStopButton = value; }
        }

        public bool EnableForwardButton
        {
            set { m_enableForwardButton = value; }
        }

        public GS1ImageType ImageType
        {
            set { m_imageTypeToShow = value; }
        }

        public GS1Data GS1DataObject
        {
            set { m_gs1DataObject = value; }
        }

        public string AdditionalText
        {
            set { m_additionalText = value; }
        }

        public string AdditionalText2
        {
            set { m_additionalText2 = value; }
        }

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

        private void SendGS1DataEntered()
        {
            // When validation fails, no reply is sent and the screen stays open.
            if (!base.ForwardValidation())
                return;

            // Read back from the base property, which OnLoad pointed at the container that holds
            // the GS1 data.
            BarcodeContainer scannedContainer = this.BarcodeContainerObject;

            PrepareToSendReply();
            m_replyChannel.DataEntered(scannedContainer);
        }

        private void SetButtonVisibility()
        {
            // Button i uses AllowedButtons[i] for its Tag and text and sits in table row i + 1,
            // since row 0 holds the picture and text panel. Entries past the third are ignored. A
            // null or empty array hides all three buttons and collapses their rows to 0.
            for (int i = 0; i < m_listOfButtons.Length; i++)
            {
                if (m_allowedButtons != null && m_allowedButtons.Length > i)
                {
                    m_listOfButtons[i].Visible = true;
                    m_listOfButtons[i].Tag = m_allowedButtons[i];
                    m_listOfButtons[i].SetHideKeyAndButtonText(this, m_allowedButtons[i]);
                    // Rows 1 to 3 use Percent sizing, so 20 is a relative share. Example: with
                    // three buttons the rows are 40:20:20:20, so the top row gets 40 of 100. With
                    // one button the rows are 40:20, so the top row gets two thirds and the button
                    // row one third.
                    tlpButtons.RowStyles[i + 1].Height = 20;
                }
                else
                {
                    m_listOfButtons[i].Visible = false;
                    // A zero share gives the hidden button's row no space, and the visible rows
                    // split the height between them.
                    tlpButtons.RowStyles[i + 1].Height = 0;
                }
            }

            // Called directly because the visibility changes above do not raise Resize.
            tlpButtons_Resize(null, null);
        }

        /// <summary>
        /// Called once from the constructor. The array holds the designer's button instances, so
        /// later property changes act on the visible controls.
        /// </summary>
        private void LoadListOfButtons()
        {
            m_listOfButtons = new Button[] { m_btn1, m_btn2, m_btn3 };
        }

        private void ShowImage()
        {
            // The top row gets 40 even when the picture is hidden.
            tlpButtons.RowStyles[0].Height = 40;

            // Only GS1ImageType is switched on here, and the picture comes from the project
            // resources.
            switch (m_imageTypeToShow)
            {
                case GS1ImageType.NoImage:
                    {
                        // Only this case hides the picture box. Other cases leave its visibility
                        // as it was.
                        m_image.Image = null;
                        m_image.Visible = false;
                        break;
                    }
                case GS1ImageType.PalletImage:
                    {
                        // SizeMode Zoom from InitializeComponent scales the resource image to fit
                        // the 200 by 95 maximum while keeping its proportions.
                        m_image.Image = Properties.Resources.paletWithGS1Label_ScanAllBarcodes;
                        break;
                    }
                case GS1ImageType.BoxImage:
                    {
                        m_image.Image = Properties.Resources.boxWithBarcode_ScanBarcode;
                        break;
                    }
                default:
                    {
                        // An unknown type clears the picture but leaves the box visible.
                        m_image.Image = null;
                        break;
                    }
            }
        }

        /// <summary>
        /// Puts every button back to its maximum size whenever the table is resized.
        /// </summary>
        private void tlpButtons_Resize(object sender, EventArgs e)
        {
            // The designer gives each button a MaximumSize of 194 by 60. Example: btn1 starts at
            // 194 by 41 and becomes 194 by 60, with Anchor None keeping it centred in its cell.
            m_btn1.Size = m_btn1.MaximumSize;
            m_btn2.Size = m_btn2.MaximumSize;
            m_btn3.Size = m_btn3.MaximumSize;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a one-column table with the text and picture panel in row 0 and btn1, btn2 and
        /// btn3 in rows 1 to 3, all three wired to btn_Click. The percent row heights set here are
        /// replaced in OnLoad by SetButtonVisibility and ShowImage. The inherited m_txtBarCode is
        /// only moved here. Both it and the table are placed at child index 0, so the table ends up
        /// first in the controls list.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_image = new System.Windows.Forms.PictureBox();
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn2 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_btn3 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblAdditionalText2 = new System.Windows.Forms.Label();
            this.lblAdditionalText = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_image)).BeginInit();
            this.tlpButtons.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_txtBarCode
            // 
            this.m_txtBarCode.Location = new System.Drawing.Point(3, 38);
            // 
            // m_image
            // 
            this.m_image.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_image.Location = new System.Drawing.Point(63, 0);
            this.m_image.Margin = new System.Windows.Forms.Padding(0);
            this.m_image.MaximumSize = new System.Drawing.Size(200, 95);
            this.m_image.Name = "m_image";
            this.m_image.Size = new System.Drawing.Size(67, 64);
            this.m_image.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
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
            this.tlpButtons.Controls.Add(this.m_btn2, 0, 2);
            this.tlpButtons.Controls.Add(this.m_btn1, 0, 1);
            this.tlpButtons.Controls.Add(this.m_btn3, 0, 3);
            this.tlpButtons.Controls.Add(this.panel1, 0, 0);
            this.tlpButtons.Location = new System.Drawing.Point(20, 67);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 4;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33332F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22.22223F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22.22223F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22.22222F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpButtons.Size = new System.Drawing.Size(200, 213);
            this.tlpButtons.TabIndex = 30;
            this.tlpButtons.Resize += new System.EventHandler(this.tlpButtons_Resize);
            // 
            // m_btn2
            // 
            this.m_btn2.AllowResizeOfFont = true;
            this.m_btn2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn2.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn2.ForeColor = System.Drawing.Color.Black;
            this.m_btn2.HideKey = null;
            this.m_btn2.LocalizationKey = null;
            this.m_btn2.Location = new System.Drawing.Point(3, 120);
            this.m_btn2.MaximumSize = new System.Drawing.Size(194, 60);
            this.m_btn2.MinimumFontSize = 8F;
            this.m_btn2.Name = "m_btn2";
            this.m_btn2.Icon = Button.SampleIcon;
            this.m_btn2.Size = new System.Drawing.Size(194, 41);
            this.m_btn2.TabIndex = 5;
            this.m_btn2.Text = "button2";
            this.m_btn2.UseMnemonic = false;
            this.m_btn2.UseVisualStyleBackColor = false;
            this.m_btn2.Click += new System.EventHandler(this.btn_Click);
            // 
            // m_btn1
            // 
            this.m_btn1.AllowResizeOfFont = true;
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn1.ForeColor = System.Drawing.Color.Black;
            this.m_btn1.HideKey = null;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(3, 73);
            this.m_btn1.MaximumSize = new System.Drawing.Size(194, 60);
            this.m_btn1.MinimumFontSize = 8F;
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(194, 41);
            this.m_btn1.TabIndex = 4;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseMnemonic = false;
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.btn_Click);
            // 
            // m_btn3
            // 
            this.m_btn3.AllowResizeOfFont = true;
            this.m_btn3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn3.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn3.ForeColor = System.Drawing.Color.Black;
            this.m_btn3.HideKey = null;
            this.m_btn3.LocalizationKey = null;
            this.m_btn3.Location = new System.Drawing.Point(3, 167);
            this.m_btn3.MaximumSize = new System.Drawing.Size(194, 60);
            this.m_btn3.MinimumFontSize = 8F;
            this.m_btn3.Name = "m_btn3";
            this.m_btn3.Icon = Button.SampleIcon;
            this.m_btn3.Size = new System.Drawing.Size(194, 43);
            this.m_btn3.TabIndex = 5;
            this.m_btn3.Text = "button3";
            this.m_btn3.UseMnemonic = false;
            this.m_btn3.UseVisualStyleBackColor = false;
            this.m_btn3.Click += new System.EventHandler(this.btn_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblAdditionalText2);
            this.panel1.Controls.Add(this.lblAdditionalText);
            this.panel1.Controls.Add(this.m_image);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(194, 64);
            this.panel1.TabIndex = 28;
            // 
            // lblAdditionalText2
            // 
            this.lblAdditionalText2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAdditionalText2.Location = new System.Drawing.Point(3, 22);
            this.lblAdditionalText2.Name = "lblAdditionalText2";
            this.lblAdditionalText2.Size = new System.Drawing.Size(188, 40);
            this.lblAdditionalText2.TabIndex = 29;
            // 
            // lblAdditionalText
            // 
            this.lblAdditionalText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAdditionalText.Location = new System.Drawing.Point(3, 0);
            this.lblAdditionalText.Name = "lblAdditionalText";
            this.lblAdditionalText.Size = new System.Drawing.Size(188, 18);
            this.lblAdditionalText.TabIndex = 28;
            // 
            // IdentifyGS1DataScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tlpButtons);
            this.Name = "IdentifyGS1DataScreen";
            this.Controls.SetChildIndex(this.m_txtBarCode, 0);
            this.Controls.SetChildIndex(this.tlpButtons, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_image)).EndInit();
            this.tlpButtons.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
