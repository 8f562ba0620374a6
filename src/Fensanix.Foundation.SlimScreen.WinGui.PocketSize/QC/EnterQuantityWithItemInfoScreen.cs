/*
 * A quantity-entry screen with an item-info panel: the user types a quantity into a quantity
 * provider control or scans a barcode, and labels show the maximum, minimum, default quantity and
 * an optional info value. Callers fill the write-only properties before the form loads, and OnLoad
 * copies them into the controls and shows or hides each label pair. While the quantity control
 * lacks focus, typed characters collect in m_gs1DataValue, with GS separators added on key down.
 * Enter passes that buffer to ScreenHelper.ScannedQuantityToIncrement, whose result increments or
 * sets the quantity and may move forward. Forward and Back both end in a call on the reply
 * channel, and a zero quantity is refused unless AllowZero is set.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.QC;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using TransparentStyledLabel = Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel;
using IEnterQuantityWithItemInfoScreen = Fensanix.Foundation.SlimScreen.Interfaces.QC.IEnterQuantityWithItemInfoScreen;
using IEnterQuantityWithItemInfoScreenReply = Fensanix.Foundation.SlimScreen.Interfaces.QC.IEnterQuantityWithItemInfoScreenReply;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.QC
{
    /// <summary>
    /// Form for quantity entering
    /// </summary>
    public partial class EnterQuantityWithItemInfoScreen : BaseScreen, IEnterQuantityWithItemInfoScreen
    {
        #region Fields

        /// <summary>
        /// Characters scanned since the last Enter. InterceptKeyDown adds GS separators to it, and
        /// ValueScanned consumes it; InterceptKeyPress and DisplayMessage also reset it to empty,
        /// so a failed scan leaves nothing behind.
        /// </summary>
        private string m_gs1DataValue = "";
        /// <summary>
        /// Receives either BackRequested or QuantityEntered. It must be set before the user can
        /// navigate, because both send methods call it directly.
        /// </summary>
        private IEnterQuantityWithItemInfoScreenReply m_replyChannel;
        /// <summary>
        /// Configuration set through the write-only properties below. OnLoad pushes the UOM, flags
        /// and limits into m_qpQuantity, so a change made after load reaches only code that reads
        /// these fields directly: scan handling, the maximum-label click and the zero check.
        /// </summary>
        private double          m_initialQuantity;
        /// <summary>
        /// Only values above zero show the maximum labels and make a click on the value fill it in.
        /// Zero or less hides them, and it is still passed as the maximum to SetCurrentQuantity in
        /// OnLoad.
        /// </summary>
        private double          m_maximumQuantity;
        private string          m_uom;
        private int             m_numberOfDigitsAfterDecimal;
        private TordeniaItemGS1MeasureType m_gs1WeightAI;
        private bool            m_allowZero;
        private bool            m_allowNegative;
        private DateTime?       m_bestBeforeDate;
        private string          m_itemBarcode;
        /// <summary>
        /// Passed with m_itemBarcode to ScannedQuantityToIncrement, which turns a scanned barcode
        /// into a quantity.
        /// </summary>
        private TordeniaDictionary<string, double> m_barcodesAndUomQuantities;
        /// <summary>
        /// Debug trace of scanner key codes. Each code is wrapped in brackets, and Shift, Control
        /// and Menu get a trailing '+'. For example, Shift then D1 gives "[ShiftKey+][D1]". It is
        /// written to the log and emptied on Return.
        /// </summary>
        private StringBuilder m_barcodeKeyDownLog = new StringBuilder();

        //Info
        private double?         m_defaultQuantity;
        /// <summary>
        /// A null or empty key falls back to MSG_LBL_DEFAULT_QUANTITY when the default quantity is
        /// shown.
        /// </summary>
        private string          m_defaultQuantityMessageKey;
        /// <summary>
        /// When null or empty, the info label pair is hidden and m_infoValue is never displayed.
        /// </summary>
        private string          m_infoMessageKey;
        private string          m_infoValue;
        /// <summary>
        /// When set, the value is shown in the minimum label and passed as the lower limit to
        /// SetCurrentQuantity in OnLoad. A null value hides the label pair.
        /// </summary>
        private double?         m_minQuantity;
        private string          m_minQuantityMessageKey;
        private string m_batchNumber;
        /// <summary>
        /// Item fields are copied to m_itemInfoVisualizer in OnLoad, and an empty item code hides
        /// that panel.
        /// </summary>
        private int m_docNum;
        private string m_itemCode;
        private string m_itemDescription;

        /// <summary>
        /// Logger for the declaring type, found through reflection; it writes only the key-down
        /// trace.
        /// </summary>
        static private readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion


        #region Constructors

        /// <summary>
        /// Constructor method
        /// </summary>
        public EnterQuantityWithItemInfoScreen()
        {
            InitializeComponent();
            // The enabled state of these two buttons also decides whether the left and right arrow
            // keys navigate in the PreviewKeyDown handler.
            this.EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Sets the number of decimal digits after decimal separator in quantity
        /// </summary>
        public int NumberOfDigitsAfterDecimal
        {
            set { m_numberOfDigitsAfterDecimal = value; }
        }

        /// <summary>
        /// The reply channel for replying with quantity from this screen
        /// </summary>
        public IEnterQuantityWithItemInfoScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        /// <summary>
        /// Indicates if zero quantity is allowed
        /// </summary>
        public bool AllowZero
        {
            set { m_allowZero = value; }
        }

        /// <summary>
        /// Indicates if negative quantity is allowed
        /// </summary>
        public bool AllowNegative
        {
            set { m_allowNegative = value; }
        }

        /// <summary>
        /// The initial quantity to be set in the quantity control of the screen
        /// </summary>
        public double InitialQuantity
        {
            set { m_initialQuantity = value; }
        }

        /// <summary>
        /// The maximum quantity entering is allowed up to
        /// </summary>
        public double MaximumQuantity
        {
            set { m_maximumQuantity = value; }
        }

        /// <summary>
        /// The unit of measure of the quantity being changed by the screen
        /// </summary>
        public string UOM
        {
            set { m_uom = value; }
        }

        /// <summary>
        /// Set this property to a well-defined GS1 AI for measure type if you want to allow scanning of GS1 codes for this AI 
        /// to enter the quantity in the quantity provider directly.
        /// If you're dealing with weight, only weight-specific measure types make sense for this property, i.e. any of 
        /// TordeniaItemGS1MeasureType.Weight, TordeniaItemGS1MeasureType.FixedMeasureTradeItemWeight or 
        /// TordeniaItemGS1MeasureType.VariableMeasureTradeItemWeight.
        /// </summary>
        public TordeniaItemGS1MeasureType GS1WeightAI
        {
            set { m_gs1WeightAI = value; }
        }
        /// <summary>
        /// Gets or sets the items barcode.
        /// </summary>
        /// <value>
        /// The items barcode.
        /// </value>
        public string ItemBarcode
        {
            set { m_itemBarcode = value; }
        }

        /// <summary>
        /// Gets or sets the barcodes and UOM quantities.
        /// </summary>
        /// <value>
        /// The barcodes and UOM quantities.
        /// </value>
        public TordeniaDictionary<string, double> BarcodesAndUomQuantities
        {
            set { m_barcodesAndUomQuantities = value; }
        }

        /// <summary>
        /// Sets the <see cref="BestBeforeDate"/>.
        /// </summary>
        /// <value>
        /// The date or <c>null</c> if there's no such information.
        /// </value>
        public DateTime? BestBeforeDate
        {
            set { m_bestBeforeDate = value; }
        }

        /// <summary>
        /// Sets default quantity
        /// </summary>
        public double? DefaultQuantity
        {
            set { m_defaultQuantity = value; }
        }

        /// <summary>
        /// Sets message key to default quantity
        /// </summary>
        public string DefaultQuantityMessageKey
        {
            set { m_defaultQuantityMessageKey = value; }
        }

        /// <summary>
        /// Sets message key to additional info
        /// </summary>
        public string InfoMessageKey
        {
            set { m_infoMessageKey = value; }
        }

        /// <summary>
        /// Sets additional info
        /// </summary>
        public string InfoValue
        {
            set { m_infoValue = value; }
        }

        /// <summary>
        /// Sets minimum quantity
        /// </summary>
        public double? MinQuantity
        {
            set { m_minQuantity = value; }
        }

        /// <summary>
        /// Sets message key to minimum quantity
        /// </summary>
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

        #endregion


        #region Event handling

        /// <summary>
        /// Handling the form load
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            m_qpQuantity.UOM = m_uom;
            m_qpQuantity.AllowZero = m_allowZero;
            m_qpQuantity.AllowNegative = m_allowNegative;
            // The initial value goes in with the decimal count, the maximum and the optional
            // minimum. Any clamping or rejection of the value is done by QuantityProvider.
            m_qpQuantity.SetCurrentQuantity(m_initialQuantity, m_numberOfDigitsAfterDecimal, m_maximumQuantity, m_minQuantity);
            // The visualizer briefly gets focus here, but focus is moved again at the end of
            // OnLoad.
            m_itemInfoVisualizer.Focus();
            // Only the batch label text is localised here; the item values are assigned as given.
            m_itemInfoVisualizer.BatchNumberLabelText = this.GetMessage("MSG_LBL_QUALITY_INFO_VISUALIZER_BATCH_NUMBER");
            m_itemInfoVisualizer.ItemCode = m_itemCode;
            m_itemInfoVisualizer.ItemDescription = m_itemDescription;
            m_itemInfoVisualizer.BatchNumber = m_batchNumber;
            m_itemInfoVisualizer.DocNum = m_docNum;


            // For example, a maximum of 0 hides both labels, and m_lblMaxQty_Click then ignores
            // clicks. A maximum of 12.5 with UOM "kg" shows the text built by
            // FormattingHelper.BuildQuantity.
            if (m_maximumQuantity > 0)
            {
                m_lblMaxQty_LBL.Visible = true;
                m_lblMaxQty.Visible = true;
                m_lblMaxQty_LBL.Text = this.GetMessage("MSG_LBL_MAXIMUM_QUANTITY");
                m_lblMaxQty.Text = FormattingHelper.BuildQuantity(m_maximumQuantity, m_uom);
            }
            else
            {
                m_lblMaxQty_LBL.Visible = false;
                m_lblMaxQty.Visible = false;
            }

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

            // The default quantity is only displayed here and is never applied to the quantity
            // control.
            if (m_defaultQuantity != null)
            {
                m_lblDefaultQuantity_LBL.Text = this.GetMessage(
                    string.IsNullOrEmpty(m_defaultQuantityMessageKey) ? 
                    "MSG_LBL_DEFAULT_QUANTITY" :
                    m_defaultQuantityMessageKey);
                m_lblDefaultQuantity.Text = FormattingHelper.BuildQuantity(m_defaultQuantity.Value, m_uom);
                m_lblDefaultQuantity.Visible = true;
                m_lblDefaultQuantity_LBL.Visible = true;
            }
            else
            {
                m_lblDefaultQuantity.Visible = false;
                m_lblDefaultQuantity_LBL.Visible = false;
            }
            // Same pattern as the default quantity: an empty message key falls back to
            // MSG_LBL_MINIMUM_QUANTITY, and null hides the labels.
            if (m_minQuantity != null)
            {
                m_lblMinQuantity_LBL.Text = this.GetMessage(
                    string.IsNullOrEmpty(m_minQuantityMessageKey) ?
                    "MSG_LBL_MINIMUM_QUANTITY" :
                    m_minQuantityMessageKey);
                m_lblMinQuantity.Text = FormattingHelper.BuildQuantity(m_minQuantity.Value, m_uom);
                m_lblMinQuantity.Visible = true;
                m_lblMinQuantity_LBL.Visible = true;
            }
            else
            {
                m_lblMinQuantity.Visible = false;
                m_lblMinQuantity_LBL.Visible = false;
            }

            // The visualizer fields were assigned above even when it ends up hidden.
            if (string.IsNullOrEmpty(m_itemCode))
            {
                m_itemInfoVisualizer.Visible = false;
            }

            // The hidden dummy radio button is selected before base.OnLoad. After that, focus is
            // finally given to m_qpQuantity, so typed digits go to the control and
            // InterceptKeyPress buffers nothing until focus leaves it.
            m_rbnDummy.Select();
            base.OnLoad(e);
            m_qpQuantity.Focus();
        }

        protected override void Forward()
        {
            // Goes through the zero-quantity check before anything is sent.
            this.SendQuantityEntered();            
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            // Scanner input is collected only when the quantity control does not have focus. For
            // example, the keys "1", "2", "3", "\r" buffer "123", then ValueScanned processes it
            // and the buffer is reset.
            if (!m_qpQuantity.Focused)
            {
                if (e.KeyChar == '\r')
                {
                    ValueScanned();
                    m_gs1DataValue = "";
                }
                else
                {
                    m_gs1DataValue += e.KeyChar.ToString();
                }
            }
        }

        /// <summary>
        /// Intercepts the key down.
        /// </summary>
        /// <param name="e">The e.</param>
        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // Throws for a null argument before any logging.
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            // Every key down is logged, whether or not the quantity control has focus.
            m_barcodeKeyDownLog.Append('[');
            m_barcodeKeyDownLog.Append(e.KeyCode);
            switch (e.KeyCode)
            {
                case Keys.ShiftKey:
                case Keys.ControlKey:
                case Keys.Menu:
                    m_barcodeKeyDownLog.Append('+');
                    break;
            }
            m_barcodeKeyDownLog.Append(']');

            // The trace is flushed on Return and then emptied by setting Length to 0, which keeps
            // the StringBuilder for reuse.
            if (e.KeyCode == Keys.Return)
            {
                s_log.Debug(m_barcodeKeyDownLog.ToString());
                m_barcodeKeyDownLog.Length = 0;
            }


            // When the base class detects a GS key, the GS1 group separator goes into the buffer.
            // This lets ScannedQuantityToIncrement split variable-length GS1 fields, and the event
            // is marked handled.
            if (base.IsGSSymbol(e.KeyValue, e.KeyCode))
            {
                m_gs1DataValue += GS1Helper.GS;
                e.Handled = true;
            }

        }

        #endregion

        #region Helpers

        /// <summary>
        /// Called when a barcode has been scanned.
        /// Updates the current quantity from the scanned value and moves forward if requested.
        /// </summary>
        private void ValueScanned()
        {
            var oldValue = m_qpQuantity.CurrentQuantity;

            // Gets the raw buffer plus item context and returns an error key, an optional
            // increment, an optional absolute quantity and a flag for moving forward.
            var result = ScreenHelper.ScannedQuantityToIncrement(
                m_gs1DataValue, m_forceGS1_128, m_gs1WeightAI, m_barcodeController, m_itemBarcode,
                m_barcodesAndUomQuantities, m_batchNumber, m_bestBeforeDate);

            // The error text is used as a message key. Returning here skips every quantity change
            // and forward navigation.
            if (!string.IsNullOrEmpty(result.ErrorMessage))
            {
                DisplayMessage(result.ErrorMessage);
                return;
            }

            // the decrement/increment can also be in "no change" mode so NULL will mean there's nothing to do
            if (result.QuantityToIncrement != null)
            {
                // When the increment would exceed what the control accepts, a message is shown and
                // forward navigation is cancelled, so the user stays on the screen.
                if (!m_qpQuantity.TryIncrementCurrentQuantityFloor(result.QuantityToIncrement.Value))
                {
                    DisplayMessage("MSG_ERROR_MAXIMUM_QUANTITY_EXCEEDED");
                    result.GoForward = false;
                }
            }

            // ditto above
            if (result.QuantityToSet != null)
            {
                // don't provide the maximum quantity because we want to be able to set the current quantity even to a bigger value than the max quantity
                m_qpQuantity.SetCurrentQuantity(result.QuantityToSet.Value, m_numberOfDigitsAfterDecimal);
            }

            // Forward still runs the zero check in SendQuantityEntered, so a scan that leaves zero
            // is refused when zero is not allowed.
            if (result.GoForward)
            {
                this.Forward();
            }

            m_gs1DataValue = "";
        }

        private void SendBackRequested()
        {
            // PrepareToSendReply runs before the reply channel is called, in both send paths.
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        private void SendQuantityEntered()
        {
            // Only an exact zero is refused. Negative values pass this check, and any limit on
            // them is left to the quantity control's AllowNegative setting.
            if (m_allowZero == false)
            {
                if (m_qpQuantity.CurrentQuantity == 0)
                {
                    DisplayMessage("MSG_ERROR_ENTER_QUANTITY");
                    return;
                }
            }

            PrepareToSendReply();
            m_replyChannel.QuantityEntered(m_qpQuantity.CurrentQuantity);
        }

        /// <summary>
        /// Displays the message.
        /// </summary>
        /// <param name="messageKey">The message key.</param>
        private void DisplayMessage(string messageKey)
        {
            // The key is looked up through GetMessage and shown as invalid input. Clearing the
            // buffer discards any partial scan.
            string message = GetMessage(messageKey);
            NotifyInvalidInput(message, false);
            m_gs1DataValue = "";
        }

        private void EnterQuantityWithItemInfoScreen_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            //KeyDown does not get triggered with navigational keys, eg. arrow keys.Handling it here

            //Backward navigation with left arrow key pressed. Alt needs to be false, so forward navigation with alt left arrow
            //is not interpreted.
            if (e.KeyCode == Keys.Left && e.Alt == false && BackButton.Enabled)
            {
                Back();
                return;
            }

            //Forward navigation with right arrow key pressed. Alt needs to be false, so forward navigation with alt right arrow
            //is not interpreted.
            if (e.KeyCode == Keys.Right && e.Alt == false && ForwardButton.Enabled)
            {
                Forward();
                return;
            }
        }

        private void m_lblMaxQty_Click(object sender, EventArgs e)
        {
            // Clicking the maximum value copies the maximum into the control, passing it as the
            // upper limit too. This does nothing when no maximum is shown.
            if (m_maximumQuantity > 0)
            {
                m_qpQuantity.SetCurrentQuantity(m_maximumQuantity, m_numberOfDigitsAfterDecimal, m_maximumQuantity);               
            }
        }

        #endregion

        #region Windows Form Designer

        /// <summary>
        /// Designer container for components; it is disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Handling the form close by disposing
        /// </summary>
        /// <param name="disposing">Indicates if the form should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            // The base dispose always runs, even when components is null or disposing is false.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializing the form
        /// </summary>
        private void InitializeComponent()
        {
            this.m_qpQuantity = new QuantityProvider();
            this.m_itemInfoVisualizer = new ItemInfoVisualizer();
            this.m_lblMaxQty_LBL = new TransparentStyledLabel();
            this.m_lblMaxQty = new TransparentStyledLabel();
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
            this.m_qpQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_qpQuantity.InnerQuantity = 0;
            this.m_qpQuantity.InnerUOM = null;
            this.m_qpQuantity.Location = new System.Drawing.Point(0, 36);
            this.m_qpQuantity.Margin = new System.Windows.Forms.Padding(0);
            this.m_qpQuantity.Name = "m_qpQuantity";
            this.m_qpQuantity.Size = new System.Drawing.Size(240, 63);
            this.m_qpQuantity.TabIndex = 26;
            this.m_qpQuantity.UOM = "";
            // 
            // m_itemInfoVisualizer
            // 
            this.m_itemInfoVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_itemInfoVisualizer.BackColor = System.Drawing.Color.Silver;
            this.m_itemInfoVisualizer.Location = new System.Drawing.Point(0, 198);
            this.m_itemInfoVisualizer.Name = "m_itemInfoVisualizer";
            this.m_itemInfoVisualizer.Size = new System.Drawing.Size(240, 85);
            this.m_itemInfoVisualizer.TabIndex = 27;
            // 
            // m_lblMaxQty
            // 
            this.m_lblMaxQty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblMaxQty.LocalizationKey = null;
            this.m_lblMaxQty.Location = new System.Drawing.Point(117, 104);
            this.m_lblMaxQty.Name = "m_lblMaxQuantityToProduce";
            this.m_lblMaxQty.Size = new System.Drawing.Size(121, 18);
            this.m_lblMaxQty.Style = TransparentLabelStyle.StandardColorStandardFontBackColorInForm;
            this.m_lblMaxQty.TabIndex = 30;
            this.m_lblMaxQty.Text = "10000";
            this.m_lblMaxQty.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblMaxQty.UseMnemonic = false;
            this.m_lblMaxQty.Click += new System.EventHandler(this.m_lblMaxQty_Click);
            // 
            // m_lblMaxQty_LBL
            // 
            this.m_lblMaxQty_LBL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblMaxQty_LBL.LocalizationKey = null;
            this.m_lblMaxQty_LBL.Location = new System.Drawing.Point(3, 103);
            this.m_lblMaxQty_LBL.Name = "m_lblMaxQty";
            this.m_lblMaxQty_LBL.Size = new System.Drawing.Size(127, 21);
            this.m_lblMaxQty_LBL.Style = TransparentLabelStyle.StandardColorBoldFontBackColorInForm;
            this.m_lblMaxQty_LBL.TabIndex = 29;
            this.m_lblMaxQty_LBL.Text = "Maximum";
            this.m_lblMaxQty_LBL.UseMnemonic = false;
            // 
            // m_rbnDummy
            // 
            this.m_rbnDummy.Location = new System.Drawing.Point(7, 183);
            this.m_rbnDummy.Name = "m_rbnDummy";
            this.m_rbnDummy.Size = new System.Drawing.Size(10, 10);
            this.m_rbnDummy.TabIndex = 0;
            this.m_rbnDummy.TabStop = true;
            this.m_rbnDummy.UseVisualStyleBackColor = true;
            this.m_rbnDummy.Visible = false;
            // 
            // m_lblInfoValue_LBL
            // 
            this.m_lblInfoValue_LBL.LocalizationKey = null;
            this.m_lblInfoValue_LBL.Location = new System.Drawing.Point(3, 116);
            this.m_lblInfoValue_LBL.Name = "m_lblInfo";
            this.m_lblInfoValue_LBL.Size = new System.Drawing.Size(144, 21);
            this.m_lblInfoValue_LBL.Style = TransparentLabelStyle.StandardColorBoldFontBackColorInForm;
            this.m_lblInfoValue_LBL.TabIndex = 5;
            this.m_lblInfoValue_LBL.Text = "Info:";
            this.m_lblInfoValue_LBL.UseMnemonic = false;
            // 
            // m_lblInfoValue
            // 
            this.m_lblInfoValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblInfoValue.LocalizationKey = null;
            this.m_lblInfoValue.Location = new System.Drawing.Point(117, 117);
            this.m_lblInfoValue.Name = "m_lblInfoValue";
            this.m_lblInfoValue.Size = new System.Drawing.Size(121, 18);
            this.m_lblInfoValue.Style = TransparentLabelStyle.StandardColorStandardFontBackColorInForm;
            this.m_lblInfoValue.TabIndex = 4;
            this.m_lblInfoValue.Text = "Value of info";
            this.m_lblInfoValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblInfoValue.UseMnemonic = false;
            // 
            // m_lblDefaultQuantity
            // 
            this.m_lblDefaultQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDefaultQuantity.LocalizationKey = null;
            this.m_lblDefaultQuantity.Location = new System.Drawing.Point(117, 133);
            this.m_lblDefaultQuantity.Name = "m_lblDefaultQuantity";
            this.m_lblDefaultQuantity.Size = new System.Drawing.Size(121, 18);
            this.m_lblDefaultQuantity.Style = TransparentLabelStyle.StandardColorStandardFontBackColorInForm;
            this.m_lblDefaultQuantity.TabIndex = 26;
            this.m_lblDefaultQuantity.Text = "10000";
            this.m_lblDefaultQuantity.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblDefaultQuantity.UseMnemonic = false;
            // 
            // m_lblDefaultQuantity_LBL
            // 
            this.m_lblDefaultQuantity_LBL.LocalizationKey = null;
            this.m_lblDefaultQuantity_LBL.Location = new System.Drawing.Point(3, 132);
            this.m_lblDefaultQuantity_LBL.Name = "m_lblDefaultQuantityLBL";
            this.m_lblDefaultQuantity_LBL.Size = new System.Drawing.Size(127, 21);
            this.m_lblDefaultQuantity_LBL.Style = TransparentLabelStyle.StandardColorBoldFontBackColorInForm;
            this.m_lblDefaultQuantity_LBL.TabIndex = 25;
            this.m_lblDefaultQuantity_LBL.Text = "Default quantity";
            this.m_lblDefaultQuantity_LBL.UseMnemonic = false;
            // 
            // m_lblMinQuantity
            // 
            this.m_lblMinQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblMinQuantity.LocalizationKey = null;
            this.m_lblMinQuantity.Location = new System.Drawing.Point(117, 149);
            this.m_lblMinQuantity.Name = "m_lblMinQuantity";
            this.m_lblMinQuantity.Size = new System.Drawing.Size(121, 18);
            this.m_lblMinQuantity.Style = TransparentLabelStyle.StandardColorStandardFontBackColorInForm;
            this.m_lblMinQuantity.TabIndex = 26;
            this.m_lblMinQuantity.Text = "10000";
            this.m_lblMinQuantity.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblMinQuantity.UseMnemonic = false;
            // 
            // m_lblMinQuantity_LBL
            // 
            this.m_lblMinQuantity_LBL.LocalizationKey = null;
            this.m_lblMinQuantity_LBL.Location = new System.Drawing.Point(3, 148);
            this.m_lblMinQuantity_LBL.Name = "m_lblMinQuantityLBL";
            this.m_lblMinQuantity_LBL.Size = new System.Drawing.Size(127, 21);
            this.m_lblMinQuantity_LBL.Style = TransparentLabelStyle.StandardColorBoldFontBackColorInForm;
            this.m_lblMinQuantity_LBL.TabIndex = 25;
            this.m_lblMinQuantity_LBL.Text = "Min quantity";
            this.m_lblMinQuantity_LBL.UseMnemonic = false;
            // 
            // EnterQuantityWithItemInfoScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblDefaultQuantity);
            this.Controls.Add(this.m_lblDefaultQuantity_LBL);
            this.Controls.Add(this.m_lblMinQuantity);
            this.Controls.Add(this.m_lblMinQuantity_LBL);
            this.Controls.Add(this.m_lblInfoValue);
            this.Controls.Add(this.m_lblInfoValue_LBL);
            this.Controls.Add(this.m_lblMaxQty_LBL);
            this.Controls.Add(this.m_lblMaxQty);
            this.Controls.Add(this.m_itemInfoVisualizer);
            this.Controls.Add(this.m_qpQuantity);
            this.Name = "EnterQuantityWithPickingInfoScreen";
            this.Controls.SetChildIndex(this.m_qpQuantity, 0);
            this.Controls.SetChildIndex(this.m_itemInfoVisualizer, 0);
            this.Controls.SetChildIndex(this.m_lblMaxQty, 0);
            this.Controls.SetChildIndex(this.m_lblMaxQty_LBL, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Controls created in InitializeComponent and configured in OnLoad; the label fields come
        /// in pairs, a caption (_LBL) and its value.
        /// </summary>
        private QuantityProvider m_qpQuantity;
        private ItemInfoVisualizer m_itemInfoVisualizer;
        private TransparentStyledLabel m_lblMaxQty_LBL;
        private TransparentStyledLabel m_lblMaxQty;
        private TransparentStyledLabel m_lblInfoValue_LBL;
        private TransparentStyledLabel m_lblInfoValue;
        /// <summary>
        /// Hidden radio button used only as a focus target in OnLoad.
        /// </summary>
        private System.Windows.Forms.RadioButton m_rbnDummy;
        private TransparentStyledLabel m_lblDefaultQuantity_LBL;
        private TransparentStyledLabel m_lblDefaultQuantity;
        private TransparentStyledLabel m_lblMinQuantity_LBL;
        private TransparentStyledLabel m_lblMinQuantity;

        #endregion

    }
}
