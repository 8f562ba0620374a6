/*
 * A pocket-size WinForms screen where the user types or scans a storage location while picking an
 * item ad hoc, with up to two configurable action buttons. Callers push the item data, the allowed
 * button keys and the reply channel in through write-only properties. OnLoad then copies that data
 * onto the item visualizer and sets up the buttons. Every user action (a button click, Enter in
 * the location box, or the toolbar Forward or Back) calls PrepareToSendReply and then exactly one
 * method on the reply channel. A location is sent only when it is not blank and ForwardValidation
 * passes.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Button = Fensanix.Foundation.WinGui.PocketSize.Button;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    /// <summary>
    /// Screen that asks for a storage location during ad hoc picking. All properties are only read
    /// in OnLoad, so they must be set before the screen loads.
    /// </summary>
    public class IdentifyLocationAdHocPickingScreen : BaseScreen, Interfaces.Picking.IIdentifyLocationAdHocPickingScreen
    {
        private static readonly Fensanix.Foundation.Diagnostics.ILog s_log = Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Must be set before any button, Enter or toolbar action, because every reply goes through
        /// it.
        /// </summary>
        private Interfaces.Picking.IIdentifyLocationAdHocPickingScreenReply m_replyChannel;
        /// <summary>
        /// Button keys in slot order: key i is shown on m_listOfButtons[i] and echoed back as that
        /// button's Tag when it is clicked.
        /// </summary>
        string[] m_allowedButtons;
        /// <summary>
        /// Fixed slots filled by LoadListOfButtons, where index i is also the row index in
        /// tlpButtons, so the two must stay in the same order.
        /// </summary>
        Button[] m_listOfButtons;

        /// <summary>
        /// The item fields below are copied into the visualizer only once, in OnLoad, so setting
        /// them after load does not change what is shown.
        /// </summary>
        string m_itemCode;
        string m_itemDescription;
        string m_itemPackagingTypes;
        string m_batchNumber;
        /// <summary>
        /// A null or empty key falls back to the default batch-number label key in OnLoad.
        /// </summary>
        string m_messageKeyLabelBatchNumber;
        DateTime? m_bestBeforeDate;
        string m_locationCodes;
        string m_imagePath;

        public IdentifyLocationAdHocPickingScreen()
            : base()
        {
            InitializeComponent();
            // Only Back and Forward are enabled, and they lead to the Back and Forward overrides
            // below.
            EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
            // Must run after InitializeComponent, because m_btn1 and m_btn2 are created there.
            // Earlier, the array would hold nulls.
            LoadListOfButtons();
        }

        private void btn_Click(object sender, EventArgs e)
        {
            // The reply is always sent after PrepareToSendReply, in the same order used by
            // SendBackRequested and SendLocationEntered.
            this.PrepareToSendReply();
            // Tag holds the allowed-button key assigned in SetButtonVisibility. A null Tag is sent
            // as an empty string.
            m_replyChannel.ButtonClicked(Convert.ToString(((System.Windows.Forms.Button)sender).Tag));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Runs here rather than in the constructor because AllowedButtons is assigned after
            // construction.
            this.SetButtonVisibility();
            // Focus matters beyond convenience: InterceptKeyPress treats Enter as a submit only
            // while this box is focused. SelectAll lets a new scan replace any earlier text.
            this.m_txtLocationCode.Focus();
            this.m_txtLocationCode.SelectAll();

            // Initialie properties of the item visualizer
            this.m_itemToPickVisualizer.BatchNumberLabelText = this.GetMessage(String.IsNullOrEmpty(m_messageKeyLabelBatchNumber) ? "MSG_LBL_NEXT_ITEM_VISUALIZER_BATCH_NUMBER" : m_messageKeyLabelBatchNumber);
            this.m_itemToPickVisualizer.BestBeforeDateLabelText = this.GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_BEST_BEFORE_DATE");
            this.m_itemToPickVisualizer.BatchNumber = m_batchNumber;
            this.m_itemToPickVisualizer.BestBeforeDate = m_bestBeforeDate;
            this.m_itemToPickVisualizer.ItemDescription = m_itemDescription;
            this.m_itemToPickVisualizer.ItemCode = m_itemCode;
            this.m_itemToPickVisualizer.ItemPackagingTypes = m_itemPackagingTypes;
            this.m_itemToPickVisualizer.ImagePath = m_imagePath;
            // A null or empty location list shows a "no location available" message instead.
            if (!String.IsNullOrEmpty(m_locationCodes))
                this.m_itemToPickVisualizer.StorageLocations = m_locationCodes;
            else
                this.m_itemToPickVisualizer.StorageLocations = this.GetMessage("MSG_NO_PICK_LOCATION_AVAILABLE");
        }

        /// <summary>
        /// Any key other than Enter, or Enter pressed while another control has focus, is passed to
        /// OnKeyPress unhandled.
        /// </summary>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            // Enter in the location box submits the location. The key press is still passed to
            // OnKeyPress, now marked handled.
            if ((this.m_txtLocationCode.Focused) && (e.KeyChar == '\r'))
            {
                this.SendLocationEntered();
                e.Handled = true;
            }

            this.OnKeyPress(e);
        }

        /// <summary>
        /// Takes the same path as Enter in the location box, including the blank-input check and
        /// ForwardValidation.
        /// </summary>
        protected override void Forward()
        {
            SendLocationEntered();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        #region Interface methods

        /// <summary>
        /// All interface properties are write-only, so the screen exposes none of this state back
        /// to callers.
        /// </summary>
        public Interfaces.Picking.IIdentifyLocationAdHocPickingScreenReply ReplyChannel
        {
            set
            {
                m_replyChannel = value;
            }
        }

        /// <summary>
        /// A null array hides both buttons, and an array with more than two keys shows only the
        /// first two.
        /// </summary>
        public string[] AllowedButtons
        {
            set
            {
                m_allowedButtons = value;
            }
        }

        public string ItemCode
        {
            set
            {
                this.m_itemCode = value;
            }
        }

        public string ItemDescription
        {
            set
            {
                this.m_itemDescription = value;
            }
        }

        public string ItemPackagingTypes
        {
            set
            {
                this.m_itemPackagingTypes = value;
            }
        }

        public string BatchNumber
        {
            set
            {
                this.m_batchNumber = value;
            }
        }

        public string MessageKeyLabelBatchNumber
        {
            set
            {
                this.m_messageKeyLabelBatchNumber = value;
            }
        }

        public DateTime? BestBeforeDate
        {
            set
            {
                this.m_bestBeforeDate = value;
            }
        }

        public string LocationCodes
        {
            set
            {
                this.m_locationCodes = value;
            }
        }

        public string ImagePath
        {
            set
            {
                this.m_imagePath = value;
            }
        }

        #endregion

        #region Helper methods

        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        private void SendLocationEntered()
        {
            // This local is used only for the blank check, and the value that is sent is read from
            // Text again.
            string io_locationCode = this.m_txtLocationCode.Text;
            // Whitespace-only input counts as empty. The value sent is the untrimmed text with
            // only AIM identifiers stripped.
            if (io_locationCode.Trim() != String.Empty)
            {
                // ForwardValidation runs only for non-empty input. When it fails, no reply is
                // sent.
                if (this.ForwardValidation())
                {
                    PrepareToSendReply();
                    // StripAimIds removes AIM symbology identifiers from the scanned text before
                    // it reaches the reply channel.
                    m_replyChannel.LocationEntered(Barcode.BarcodeHelper.StripAimIds(this.m_txtLocationCode.Text));
                }
            }
            else
            {
                // No reply is sent for blank input. The user sees the error and focus returns to
                // the box so they can enter the location again.
                this.NotifyInvalidInput(this.GetMessage("MSG_ERROR_LOCATION_CANNOT_BE_EMPTY"));
                this.m_txtLocationCode.Focus();
            }
        }

        private void SetButtonVisibility()
        {
            // The loop is bounded by the button slots, not by m_allowedButtons, which is why extra
            // keys are never read.
            for (int i = 0; i < m_listOfButtons.Length; i++)
            {
                // With a null list, every button is hidden. Keys beyond the second are ignored.
                // For example, three keys show m_btn1 and m_btn2 only.
                if ((m_allowedButtons != null) && (m_allowedButtons.Length > i))
                {
                    // For example, with a single key "X", m_btn1 becomes visible with Tag "X" and
                    // row 0 gets height 50, while m_btn2 is hidden and row 1 gets height 0.
                    m_listOfButtons[i].Visible = true;
                    m_listOfButtons[i].Tag = m_allowedButtons[i];
                    // Applies the key to the button and to this screen, which drives the button's
                    // hide key and its text.
                    ButtonExtensions.SetHideKeyAndButtonText(m_listOfButtons[i], this
                                                                        , m_allowedButtons[i]
                                                                        , null);
                    // Row heights use each row's SizeType, which is Percent for rows 0 and 1. So
                    // two visible buttons share the space equally, and a hidden row collapses to
                    // zero.
                    tlpButtons.RowStyles[i].Height = 50;
                }
                else
                {
                    m_listOfButtons[i].Visible = false;
                    tlpButtons.RowStyles[i].Height = 0;
                }
            }
        }

        /// <summary>
        /// The order here sets the key mapping: key 0 goes to m_btn1 in row 0, and key 1 goes to
        /// m_btn2 in row 1.
        /// </summary>
        private void LoadListOfButtons()
        {
            //This button list contains every available buttons on this screen
            this.m_listOfButtons = new Button[]
                {
                    this.m_btn1,
                    this.m_btn2,
                };
        }

        #endregion

        #region Designer generated code

        /// <summary>
        /// Holds designer components, which are released in Dispose only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tlpButtons;
        [ControlCustomization("btn2", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btn2;
        [ControlCustomization("btn1", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btn1;
        [ControlCustomization("txtLocationCode", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtLocationCode;
        private ItemToPickStatusVisualizer m_itemToPickVisualizer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: m_btn1 in row 0 and m_btn2 in row 1 of tlpButtons, both wired to
        /// btn_Click. The third row has an absolute height of 20, and SetButtonVisibility never
        /// changes it. Button texts set here are placeholders that SetButtonVisibility replaces on
        /// load.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn2 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_txtLocationCode = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.m_itemToPickVisualizer = new ItemToPickStatusVisualizer();
            this.tlpButtons.SuspendLayout();
            this.SuspendLayout();
            // tlpButtons
            this.tlpButtons.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tlpButtons.BackColor = System.Drawing.Color.Transparent;
            this.tlpButtons.ColumnCount = 1;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.Controls.Add(this.m_btn2, 0, 1);
            this.tlpButtons.Controls.Add(this.m_btn1, 0, 0);
            this.tlpButtons.Location = new System.Drawing.Point(20, 64);
            this.tlpButtons.Margin = new System.Windows.Forms.Padding(2);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 2;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpButtons.Size = new System.Drawing.Size(200, 100);
            this.tlpButtons.TabIndex = 30;
            // m_btn2
            this.m_btn2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn2.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn2.ForeColor = System.Drawing.Color.Black;
            this.m_btn2.LocalizationKey = null;
            this.m_btn2.Location = new System.Drawing.Point(3, 52);
            this.m_btn2.Margin = new System.Windows.Forms.Padding(2);
            this.m_btn2.Name = "m_btn2";
            this.m_btn2.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn2.Size = new System.Drawing.Size(194, 46);
            this.m_btn2.TabIndex = 5;
            this.m_btn2.Text = "button2 button button button";
            this.m_btn2.UseVisualStyleBackColor = false;
            this.m_btn2.Click += new System.EventHandler(this.btn_Click);
            // m_btn1
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn1.ForeColor = System.Drawing.Color.Black;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(3, 2);
            this.m_btn1.Margin = new System.Windows.Forms.Padding(2);
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(194, 46);
            this.m_btn1.TabIndex = 4;
            this.m_btn1.Text = "button1 button button button";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.btn_Click);
            // m_txtLocationCode
            this.m_txtLocationCode.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_txtLocationCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtLocationCode.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.m_txtLocationCode.ForeColor = System.Drawing.Color.Black;
            this.m_txtLocationCode.LocalizationKey = null;
            this.m_txtLocationCode.Location = new System.Drawing.Point(3, 37);
            this.m_txtLocationCode.Name = "m_txtLocationCode";
            this.m_txtLocationCode.Size = new System.Drawing.Size(234, 26);
            this.m_txtLocationCode.TabIndex = 32;
            this.m_txtLocationCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // m_itemToPickVisualizer
            this.m_itemToPickVisualizer.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_itemToPickVisualizer.Location = new System.Drawing.Point(0, 165);
            this.m_itemToPickVisualizer.Name = "m_itemToPickVisualizer";
            this.m_itemToPickVisualizer.Size = new System.Drawing.Size(240, 120);
            this.m_itemToPickVisualizer.TabIndex = 33;
            // IdentifyLocationAdHocPickingScreen
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_itemToPickVisualizer);
            this.Controls.Add(this.m_txtLocationCode);
            this.Controls.Add(this.tlpButtons);
            this.Name = "IdentifyLocationAdHocPickingScreen";
            this.Controls.SetChildIndex(this.tlpButtons, 0);
            this.Controls.SetChildIndex(this.m_txtLocationCode, 0);
            this.Controls.SetChildIndex(this.m_itemToPickVisualizer, 0);
            this.tlpButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
