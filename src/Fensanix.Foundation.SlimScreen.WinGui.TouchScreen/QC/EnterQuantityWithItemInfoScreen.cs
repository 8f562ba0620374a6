/*
 * A touch-screen step that lets the user enter a quantity for an item, either by keying it into
 * the quantity control or by scanning barcodes that add to or replace it. The caller fills the
 * write-only properties before the screen loads, and OnLoad copies them into the quantity control
 * and the label rows once. Key presses that arrive while the quantity control lacks focus are
 * collected in m_gs1DataValue until a carriage return. ValueScanned then hands the collected text
 * to ScreenHelper and applies the result. Forward checks the quantity against zero and the minimum
 * before replying on m_replyChannel, and Back replies at once; PrepareToSendReply runs before
 * either reply.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen.Interfaces.QC;
using Fensanix.Foundation.WinGui.TouchScreen;
using TransparentLabelStyle = Fensanix.Foundation.WinGui.TransparentLabelStyle;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.QC
{
    /// <summary>
    /// Screen shown through IEnterQuantityWithItemInfoScreen; its answer goes out only through the
    /// reply channel, which must be set before Forward or Back can run.
    /// </summary>
    public class EnterQuantityWithItemInfoScreen : BaseScreen, IEnterQuantityWithItemInfoScreen
    {
        /// <summary>
        /// Logger used only to write the key-down trace when Enter is pressed.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private IEnterQuantityWithItemInfoScreenReply m_replyChannel;
        /// <summary>
        /// A maximum of zero or less hides the maximum row, and clicking the maximum value then
        /// does nothing.
        /// </summary>
        private double m_initialQuantity = 0;
        private double m_maximumQuantity = 0;
        private String m_uom;
        private int m_numberOfDigitsAfterDecimal;
        private TordeniaItemGS1MeasureType m_gs1WeightAI;
        /// <summary>
        /// Scan buffer, cleared after every carriage return, at the end of ValueScanned and by
        /// DisplayMessage, so that text from a failed scan never joins the next one.
        /// </summary>
        private string m_gs1DataValue = "";

        private bool m_allowZero;
        private bool m_allowNegative;
        private DateTime? m_bestBeforeDate;
        private string m_itemBarcode;
        private TordeniaDictionary<string, double> m_barcodesAndUomQuantities;
        /// <summary>
        /// Trace of key codes for one scan, written to the debug log and emptied on each Enter.
        /// </summary>
        private StringBuilder m_barcodeKeyDownLog = new StringBuilder();
        private double? m_defaultQuantity;
        private string m_defaultQuantityMessageKey;
        private string m_infoMessageKey;
        private string m_infoValue;
        /// <summary>
        /// Null means no lower bound. OnLoad hands it to the quantity control and shows it,
        /// ValueScanned checks it after an increment, and SendQuantityEntered checks it again.
        /// </summary>
        private double? m_minQuantity;
        private string m_minQuantityMessageKey;
        private string m_batchNumber;
        private int m_docNum;
        private string m_itemCode;
        private string m_itemDescription;
        public EnterQuantityWithItemInfoScreen()
        {
            InitializeComponent();
            // Only the back and forward toolbar buttons are enabled, so these are the screen's
            // only ways out.
            this.EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
        }

        /// <summary>
        /// The setters here are read by OnLoad only once, so values set after the screen has loaded
        /// do not reach the controls.
        /// </summary>
        public int NumberOfDigitsAfterDecimal
        {
            set { m_numberOfDigitsAfterDecimal = value; }
        }
        public IEnterQuantityWithItemInfoScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }
        public bool AllowZero
        {
            set { m_allowZero = value; }
        }
        public bool AllowNegative
        {
            set { m_allowNegative = value; }
        }
        public double InitialQuantity
        {
            set { m_initialQuantity = value; }
        }
        public double MaximumQuantity
        {
            set { m_maximumQuantity = value; }
        }
        public String UOM
        {
            set { m_uom = value; }
        }
        public TordeniaItemGS1MeasureType GS1WeightAI
        {
            set { m_gs1WeightAI = value; }
        }
        public string ItemBarcode
        {
            set { m_itemBarcode = value; }
        }
        public TordeniaDictionary<string, double> BarcodesAndUomQuantities
        {
            set { m_barcodesAndUomQuantities = value; }
        }

        public DateTime? BestBeforeDate
        {
            set { m_bestBeforeDate = value; }
        }

        public double? DefaultQuantity
        {
            set { m_defaultQuantity = value; }
        }

        public string DefaultQuantityMessageKey
        {
            set { m_defaultQuantityMessageKey = value; }
        }

        public string InfoMessageKey
        {
            set { m_infoMessageKey = value; }
        }

        public string InfoValue
        {
            set { m_infoValue = value; }
        }

        public double? MinQuantity
        {
            set { m_minQuantity = value; }
        }

        public string MinQuantityMessageKey
        {
            set { m_minQuantityMessageKey = value; }
        }

        public int DocNum
        {
            set { m_docNum = value; }
        }

        public string ItemCode
        {
            set { m_itemCode = value; }
        }

        public string ItemDescription
        {
            set { m_itemDescription = value; }
        }

        public string BatchNumber
        {
            set { m_batchNumber = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            // The initial quantity is set together with its precision and both limits, so the
            // control can enforce them when the user types.
            m_qpQuantity.SetCurrentQuantity(m_initialQuantity, m_numberOfDigitsAfterDecimal, m_maximumQuantity, m_minQuantity);
            m_qpQuantity.UOM = m_uom;
            m_qpQuantity.AllowZero = m_allowZero;
            m_qpQuantity.AllowNegative = m_allowNegative;

            m_itemInfoVisualizer.Focus();

            m_itemInfoVisualizer.BatchNumberLabelText = GetMessage("MSG_LBL_QUALITY_INFO_VISUALIZER_BATCH_NUMBER");
            m_itemInfoVisualizer.ItemCode = m_itemCode;
            m_itemInfoVisualizer.ItemDescription = m_itemDescription;
            m_itemInfoVisualizer.BatchNumber = m_batchNumber;
            m_itemInfoVisualizer.DocNum = m_docNum;

            // The maximum row appears only for a positive maximum. For example, a maximum of 0
            // hides both labels.
            if (m_maximumQuantity > 0)
	        {
                m_lblMaxQty_LBL.Visible = true;
                m_lblMaxQty.Visible = true;
                m_lblMaxQty_LBL.Text = this.GetMessage("MSG_LBL_MAXIMUM_QUANTITY");
                m_lblMaxQty.Text = FormattingHelper.BuildQuantity(m_maximumQuantity, this.m_uom);
	        }
            else
            {
                m_lblMaxQty_LBL.Visible = false;
                m_lblMaxQty.Visible = false;
            }

            // The info row is shown only when a message key is given; the value text is displayed
            // exactly as it was set.
            if (!string.IsNullOrEmpty(m_infoMessageKey))
            {
                m_lblInfoValue_LBL.Text = this.GetMessage(m_infoMessageKey);
                m_lblInfoValue.Text = m_infoValue;
                m_lblInfoValue_LBL.Visible = true;
                m_lblInfoValue.Visible = true;
            }
            else
            {
                m_lblInfoValue_LBL.Visible = false;
                m_lblInfoValue.Visible = false;
            }

            if (m_defaultQuantity.HasValue)
            {
                // Without its own key, the default row falls back to the standard default-quantity
                // caption; the same pattern is used for the minimum row below.
                m_lblDefaultQuantity_LBL.Text = this.GetMessage(string.IsNullOrEmpty(m_defaultQuantityMessageKey) ? "MSG_LBL_DEFAULT_QUANTITY" : m_defaultQuantityMessageKey);
                m_lblDefaultQuantity.Text = FormattingHelper.BuildQuantity(m_defaultQuantity.Value, this.m_uom);
                m_lblDefaultQuantity.Visible = true;
                m_lblDefaultQuantity_LBL.Visible = true;
            }
            else
            {
                m_lblDefaultQuantity.Visible = false;
                m_lblDefaultQuantity_LBL.Visible = false;
            }

            if (m_minQuantity.HasValue)
            {
                m_lblMinQuantity_LBL.Text = this.GetMessage(string.IsNullOrEmpty(m_minQuantityMessageKey) ? "MSG_LBL_MINIMUM_QUANTITY" : m_minQuantityMessageKey);
                m_lblMinQuantity.Text = FormattingHelper.BuildQuantity(m_minQuantity.Value, this.m_uom);
                m_lblMinQuantity.Visible = true;
                m_lblMinQuantity_LBL.Visible = true;
            }
            else
            {
                m_lblMinQuantity.Visible = false;
                m_lblMinQuantity_LBL.Visible = false;
            }
            // The visualizer was filled above in any case, but it is hidden when there is no item
            // code.
            if (String.IsNullOrEmpty(m_itemCode))
            {
                m_itemInfoVisualizer.Visible = false;
            }
            // The hidden radio button is selected before base.OnLoad, and focus moves to the
            // quantity control afterwards.
            m_rbnDummy.Select();
            base.OnLoad(e);
            m_qpQuantity.Focus();
        }

        protected override void Forward()
        {
            SendQuantityEntered();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            // Characters are buffered only while the quantity control does not have focus. For
            // example, the keys 1, 2, 3 and Enter make ValueScanned see "123", and the buffer is
            // then emptied.
            if (!this.m_qpQuantity.Focused)
            {
                if (e.KeyChar == '\r')
                {
                    ValueScanned();
                    m_gs1DataValue = "";
                }
                else
                    m_gs1DataValue += e.KeyChar;
            }
        }

        /// <summary>
        /// Intercepts the KeyDown.
        /// </summary>
        public override void InterceptKeyDown(KeyEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            // Each key is logged as "[KeyCode]", with "+" added for Shift, Control and Alt. For
            // example, Shift, A and Enter log as "[ShiftKey+][A][Enter]".
            m_barcodeKeyDownLog.Append('[');
            m_barcodeKeyDownLog.Append(e.KeyCode);
            switch (e.KeyCode)
            {
                case Keys.ShiftKey:
                case Keys.ControlKey:
                case Keys.Menu:
                    m_barcodeKeyDownLog.Append('+');
                    break;
                default:
                    break;
            }
            m_barcodeKeyDownLog.Append(']');
            if (e.KeyCode == Keys.Enter)
            {
                s_log.Debug(m_barcodeKeyDownLog.ToString());
                m_barcodeKeyDownLog.Clear();
            }
	        
            // Handles GS characters messing with the receive logic
            if (IsGSSymbol(e.KeyValue, e.KeyCode))
            {
				// The separator is put into the buffer directly, and the key is marked handled.
				m_gs1DataValue += GS1Helper.GS;
                e.Handled = true;
            }
        }

        private void ValueScanned()
        {
            double currentEnteredQuantity = m_qpQuantity.CurrentQuantity;
            // The buffer is parsed together with the item's barcode, the per-barcode quantities,
            // the batch and the best-before date. The result can carry an error, an amount to add,
            // an amount to set and a go-forward flag.
            var scanResult = ScreenHelper.ScannedQuantityToIncrement(m_gs1DataValue, m_forceGS1_128, m_gs1WeightAI, m_barcodeController, m_itemBarcode, m_barcodesAndUomQuantities, m_batchNumber, m_bestBeforeDate);


            if (!String.IsNullOrEmpty(scanResult.ErrorMessage))
            {
                // DisplayMessage also clears the buffer, so an unparsable scan is dropped
                // completely.
                this.DisplayMessage(scanResult.ErrorMessage);
                return;
            }

            if (scanResult.QuantityToIncrement.HasValue)
            {
                // If the increment fails, the error is shown and automatic forwarding is
                // cancelled; the scan still continues to the steps below.
                if (!this.m_qpQuantity.TryIncrementCurrentQuantityFloor(scanResult.QuantityToIncrement.Value))
                {
                    this.DisplayMessage("MSG_ERROR_MAXIMUM_QUANTITY_EXCEEDED");
                    scanResult.GoForward = false;
                }

                // With no minimum set, the lifted comparison is false and nothing is shown. With a
                // minimum of 5 and a quantity of 3 after the increment, the error is shown and no
                // forward happens.
                if (this.m_minQuantity > this.m_qpQuantity.CurrentQuantity)
                {
                    this.DisplayMessage("MSG_ERROR_MINIMUM_QUANTITY_EXCEEDED");
                    scanResult.GoForward = false;
                }
            }

            if (scanResult.QuantityToSet.HasValue)
            {
                // A set value replaces the current quantity and is applied after the increment
                // checks. It may exceed the maximum, but the control keeps its maximum for later
                // increments.
                this.m_qpQuantity.SetCurrentQuantity(scanResult.QuantityToSet.Value, this.m_numberOfDigitsAfterDecimal);
            }

            if (scanResult.GoForward)
            {
                // Forward goes through SendQuantityEntered, so the zero and minimum checks still
                // apply to scanned quantities.
                Forward();
            }

            m_gs1DataValue = "";
        }

        private void SendBackRequested()
        {
            // Runs before the reply in both reply paths.
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        private void SendQuantityEntered()
        {
            // The comparison is exact. For example, with AllowZero false and a quantity of 0, a
            // message is shown and no reply is sent.
            if (!m_allowZero && this.m_qpQuantity.CurrentQuantity == 0)
            {
                this.DisplayMessage("MSG_ERROR_ENTER_QUANTITY");
                return;
            }

            // This check is skipped when no minimum is set. For example, a minimum of 2 and a
            // quantity of 1.5 block the reply.
            if (this.m_minQuantity.HasValue && this.m_qpQuantity.CurrentQuantity < this.m_minQuantity)
            {
                this.DisplayMessage("MSG_ERROR_MINIMUM_QUANTITY_NOT_REACHED");
                return;
            }

            PrepareToSendReply();
            m_replyChannel.QuantityEntered(this.m_qpQuantity.CurrentQuantity);
        }

        /// <summary>
        /// Turns a message key into text, passes it to NotifyInvalidInput with false, and then
        /// discards any partial scan.
        /// </summary>
        private void DisplayMessage(String messageKey)
        {
            string message = GetMessage(messageKey);
            NotifyInvalidInput(message, false);
            m_gs1DataValue = "";
        }

        #region Event handlers
        private void EnterQuantityWithItemInfoScreen_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // The Left and Right arrows act as Back and Forward only when Alt is not held and the
            // matching toolbar button is enabled.
            if (e.KeyCode == Keys.Left && !e.Alt && BackButton.Enabled)
            {
                Back();
            }
            else if (e.KeyCode == Keys.Right && !e.Alt && ForwardButton.Enabled)
            {
                Forward();
            }
        }

        private void m_lblMaxQty_Click(object sender, EventArgs e)
        {
            if (m_maximumQuantity > 0)
            {
                // Clicking the maximum value fills the quantity with the maximum and keeps the
                // maximum as the limit. For example, a maximum of 12.5 sets the quantity to 12.5.
                this.m_qpQuantity.SetCurrentQuantity(this.m_maximumQuantity, this.m_numberOfDigitsAfterDecimal, this.m_maximumQuantity);
            }
        }

        #endregion Event handlers

        #region Non Public Methods

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases designer components only when called from Dispose rather than from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_qpQuantity = new QuantityProvider();
            this.m_itemInfoVisualizer = new ItemInfoVisualizer();
            this.m_numericKeyboard = new NumericKeyboard();
            this.m_lblMaxQty = new TransparentStyledLabel();
            this.m_lblMaxQty_LBL = new TransparentStyledLabel();
            this.m_lblInfoValue_LBL = new TransparentStyledLabel();
            this.m_lblInfoValue = new TransparentStyledLabel();
            this.m_rbnDummy = new System.Windows.Forms.RadioButton();
            this.m_lblDefaultQuantity_LBL = new TransparentStyledLabel();
            this.m_lblDefaultQuantity = new TransparentStyledLabel();
            this.m_lblMinQuantity_LBL = new TransparentStyledLabel();
            this.m_lblMinQuantity = new TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_qpQuantity
            // 
            this.m_qpQuantity.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.m_qpQuantity.InnerQuantity = 0;
            this.m_qpQuantity.InnerUOM = null;
            this.m_qpQuantity.Location = new System.Drawing.Point(0, 81);
            this.m_qpQuantity.Name = "m_qpQuantity";
            this.m_qpQuantity.Size = new System.Drawing.Size(1024, 118);
            this.m_qpQuantity.TabIndex = 27;
            this.m_qpQuantity.TabStop = false;
            this.m_qpQuantity.UOM = "";
            // 
            // m_itemInfoVisualizer
            // 
            this.m_itemInfoVisualizer.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.m_itemInfoVisualizer.BackColor = System.Drawing.Color.Silver;
            this.m_itemInfoVisualizer.Location = new System.Drawing.Point(0, 280);
            this.m_itemInfoVisualizer.Name = "m_itemInfoVisualizer";
            this.m_itemInfoVisualizer.Size = new System.Drawing.Size(1024, 150);
            this.m_itemInfoVisualizer.TabIndex = 27;
            // 
            // m_numericKeyboard
            // 
            this.m_numericKeyboard.Anchor = ((AnchorStyles)((AnchorStyles.Bottom)));
            this.m_numericKeyboard.Location = new System.Drawing.Point(360, 432);
            this.m_numericKeyboard.Name = "m_numericKeyboard";
            this.m_numericKeyboard.Size = new System.Drawing.Size(320, 270);
            this.m_numericKeyboard.TabIndex = 35;
            // 
            // m_lblMaxQty
            // 
            this.m_lblMaxQty.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.m_lblMaxQty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_lblMaxQty.LocalizationKey = null;
            this.m_lblMaxQty.Location = new System.Drawing.Point(208, 200);
            this.m_lblMaxQty.Name = "m_lblMaxQty";
            this.m_lblMaxQty.Size = new System.Drawing.Size(385, 42);
            this.m_lblMaxQty.Style = TransparentLabelStyle.Cell;
            this.m_lblMaxQty.TabIndex = 33;
            this.m_lblMaxQty.Text = "100";
            this.m_lblMaxQty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblMaxQty.UseMnemonic = false;
            this.m_lblMaxQty.Click += new System.EventHandler(this.m_lblMaxQty_Click);
            // 
            // m_lblMaxQty_LBL
            // 
            this.m_lblMaxQty_LBL.LocalizationKey = null;
            this.m_lblMaxQty_LBL.Location = new System.Drawing.Point(2, 200);
            this.m_lblMaxQty_LBL.Name = "m_lblMaxQty_LBL";
            this.m_lblMaxQty_LBL.Size = new System.Drawing.Size(146, 42);
            this.m_lblMaxQty_LBL.Style = TransparentLabelStyle.Labels;
            this.m_lblMaxQty_LBL.TabIndex = 32;
            this.m_lblMaxQty_LBL.Text = "Maximum:";
            this.m_lblMaxQty_LBL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblMaxQty_LBL.UseMnemonic = false;
            // 
            // m_lblInfoValue_LBL
            // 
            this.m_lblInfoValue_LBL.Anchor = ((AnchorStyles)((AnchorStyles.Top 
            | AnchorStyles.Right)));
            this.m_lblInfoValue_LBL.LocalizationKey = null;
            this.m_lblInfoValue_LBL.Location = new System.Drawing.Point(506, 229);
            this.m_lblInfoValue_LBL.Name = "m_lblInfoValue_LBL";
            this.m_lblInfoValue_LBL.Size = new System.Drawing.Size(285, 42);
            this.m_lblInfoValue_LBL.Style = TransparentLabelStyle.Labels;
            this.m_lblInfoValue_LBL.TabIndex = 36;
            this.m_lblInfoValue_LBL.Text = "Info:";
            this.m_lblInfoValue_LBL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblInfoValue_LBL.UseMnemonic = false;
            // 
            // m_lblInfoValue
            // 
            this.m_lblInfoValue.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.m_lblInfoValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_lblInfoValue.LocalizationKey = null;
            this.m_lblInfoValue.Location = new System.Drawing.Point(773, 229);
            this.m_lblInfoValue.Name = "m_lblInfoValue";
            this.m_lblInfoValue.Size = new System.Drawing.Size(813, 42);
            this.m_lblInfoValue.Style = TransparentLabelStyle.Cell;
            this.m_lblInfoValue.TabIndex = 37;
            this.m_lblInfoValue.Text = "Info value";
            this.m_lblInfoValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblInfoValue.UseMnemonic = false;
            // 
            // m_rbnDummy
            // 
            this.m_rbnDummy.AutoSize = true;
            this.m_rbnDummy.Location = new System.Drawing.Point(881, 675);
            this.m_rbnDummy.Name = "m_rbnDummy";
            this.m_rbnDummy.Size = new System.Drawing.Size(14, 13);
            this.m_rbnDummy.TabIndex = 38;
            this.m_rbnDummy.TabStop = true;
            this.m_rbnDummy.UseVisualStyleBackColor = true;
            this.m_rbnDummy.Visible = false;
            // 
            // m_lblDefaultQuantity_LBL
            // 
            this.m_lblDefaultQuantity_LBL.Anchor = ((AnchorStyles)((AnchorStyles.Top 
            | AnchorStyles.Right)));
            this.m_lblDefaultQuantity_LBL.LocalizationKey = null;
            this.m_lblDefaultQuantity_LBL.Location = new System.Drawing.Point(506, 200);
            this.m_lblDefaultQuantity_LBL.Name = "m_lblDefaultQuantity_LBL";
            this.m_lblDefaultQuantity_LBL.Size = new System.Drawing.Size(285, 42);
            this.m_lblDefaultQuantity_LBL.Style = TransparentLabelStyle.Labels;
            this.m_lblDefaultQuantity_LBL.TabIndex = 36;
            this.m_lblDefaultQuantity_LBL.Text = "Default quantity:";
            this.m_lblDefaultQuantity_LBL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblDefaultQuantity_LBL.UseMnemonic = false;
            // 
            // m_lblDefaultQuantity
            // 
            this.m_lblDefaultQuantity.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.m_lblDefaultQuantity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_lblDefaultQuantity.LocalizationKey = null;
            this.m_lblDefaultQuantity.Location = new System.Drawing.Point(773, 200);
            this.m_lblDefaultQuantity.Name = "m_lblDefaultQuantity";
            this.m_lblDefaultQuantity.Size = new System.Drawing.Size(248, 42);
            this.m_lblDefaultQuantity.Style = TransparentLabelStyle.Cell;
            this.m_lblDefaultQuantity.TabIndex = 37;
            this.m_lblDefaultQuantity.Text = "100";
            this.m_lblDefaultQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblDefaultQuantity.UseMnemonic = false;
            // 
            // m_lblMinQuantity_LBL
            // 
            this.m_lblMinQuantity_LBL.Anchor = ((AnchorStyles)((AnchorStyles.Top 
            | AnchorStyles.Right)));
            this.m_lblMinQuantity_LBL.LocalizationKey = null;
            this.m_lblMinQuantity_LBL.Location = new System.Drawing.Point(2, 229);
            this.m_lblMinQuantity_LBL.Name = "m_lblMinQuantity_LBL";
            this.m_lblMinQuantity_LBL.Size = new System.Drawing.Size(300, 42);
            this.m_lblMinQuantity_LBL.Style = TransparentLabelStyle.Labels;
            this.m_lblMinQuantity_LBL.TabIndex = 25;
            this.m_lblMinQuantity_LBL.Text = "MINIMUM:";
            this.m_lblMinQuantity_LBL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblMinQuantity_LBL.UseMnemonic = false;
            // 
            // m_lblMinQuantity
            // 
            this.m_lblMinQuantity.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.m_lblMinQuantity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_lblMinQuantity.LocalizationKey = null;
            this.m_lblMinQuantity.Location = new System.Drawing.Point(208, 229);
            this.m_lblMinQuantity.Name = "m_lblMinQuantity";
            this.m_lblMinQuantity.Size = new System.Drawing.Size(248, 42);
            this.m_lblMinQuantity.Style = TransparentLabelStyle.Cell;
            this.m_lblMinQuantity.TabIndex = 26;
            this.m_lblMinQuantity.Text = "100";
            this.m_lblMinQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblMinQuantity.UseMnemonic = false;
            // 
            // EnterQuantityWithItemInfoScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblMinQuantity_LBL);
            this.Controls.Add(this.m_lblMinQuantity);
            this.Controls.Add(this.m_lblMaxQty_LBL);
            this.Controls.Add(this.m_lblMaxQty);
            this.Controls.Add(this.m_numericKeyboard);
            this.Controls.Add(this.m_itemInfoVisualizer);
            this.Controls.Add(this.m_qpQuantity);
            this.Controls.Add(this.m_lblDefaultQuantity);
            this.Controls.Add(this.m_lblDefaultQuantity_LBL);
            this.Controls.Add(this.m_lblInfoValue);
            this.Controls.Add(this.m_lblInfoValue_LBL);
            this.Name = "EnterQuantityWithItemInfoScreen";
            this.Controls.SetChildIndex(this.m_lblInfoValue_LBL, 0);
            this.Controls.SetChildIndex(this.m_lblInfoValue, 0);
            this.Controls.SetChildIndex(this.m_lblDefaultQuantity_LBL, 0);
            this.Controls.SetChildIndex(this.m_lblDefaultQuantity, 0);
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_qpQuantity, 0);
            this.Controls.SetChildIndex(this.m_itemInfoVisualizer, 0);
            this.Controls.SetChildIndex(this.m_numericKeyboard, 0);
            this.Controls.SetChildIndex(this.m_lblMaxQty, 0);
            this.Controls.SetChildIndex(this.m_lblMaxQty_LBL, 0);
            this.Controls.SetChildIndex(this.m_lblMinQuantity, 0);
            this.Controls.SetChildIndex(this.m_lblMinQuantity_LBL, 0);
            this.ResumeLayout(false);

        }

        private IContainer components;
        /// <summary>
        /// Holds the current quantity that ValueScanned, SendQuantityEntered and the maximum-label
        /// click read and change.
        /// </summary>
        private QuantityProvider m_qpQuantity;
        private ItemInfoVisualizer m_itemInfoVisualizer;
        private NumericKeyboard m_numericKeyboard;
        private TransparentStyledLabel m_lblMaxQty_LBL;
        private TransparentStyledLabel m_lblMaxQty;
        private TransparentStyledLabel m_lblInfoValue_LBL;
        private TransparentStyledLabel m_lblInfoValue;
        /// <summary>
        /// Hidden radio button that OnLoad selects during loading.
        /// </summary>
        private System.Windows.Forms.RadioButton m_rbnDummy;
        private TransparentStyledLabel m_lblDefaultQuantity_LBL;
        private TransparentStyledLabel m_lblDefaultQuantity;
        private TransparentStyledLabel m_lblMinQuantity_LBL;
        private TransparentStyledLabel m_lblMinQuantity;

        #endregion
        #endregion Non Public Methods

    }
}
