/*
 * A touch-screen form where the operator enters a quantity, either through the quantity control or
 * by scanning or typing a value while a hidden radio button holds focus. The caller sets the
 * write-only properties before the form loads, and OnLoad copies them into the quantity provider,
 * the maximum labels, the optional button and the info panel. While the hidden radio button has
 * focus, keystrokes collect in m_gs1DataValue until Enter hands the text to ValueScanned.
 * ValueScanned adjusts or replaces the quantity and may move forward. Every reply first calls
 * PrepareToSendReply and then calls a method on m_replyChannel, so ReplyChannel must be assigned
 * before the operator can act.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public class EnterQuantityScreen : BaseScreen, IEnterQuantityScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private IEnterQuantityScreenReply m_replyChannel;
        /// <summary>
        /// Shown to the operator only as text; OnLoad treats exactly -1.0 as having no maximum and
        /// clears both maximum labels.
        /// </summary>
        private double m_initialQuantity;
        private double m_maximumQuantity;
        private string m_label1;
        private string m_info1;
        private string m_label2;
        private string m_info2;
        private string m_label3;
        private string m_info3;
        private string m_uom;
        private string m_innerUom;
        private double m_innerQuantity;
        private string m_itemBarcode;
        private string m_batchNumber;
        private DateTime? m_bestBeforeDate;
        private int m_numberOfDigitsAfterDecimal;
        /// <summary>
        /// ValueScanned casts this to int: 3100–3106 selects a weight measure, 3200–3206 a volume
        /// measure, and anything else selects no measure.
        /// </summary>
        private GS1ApplicationIdentifier m_applicationIdentifierForQuantity;
        private bool m_useWeightAsReturnQty;
        private double? m_scannedWeight;
        private string m_buttonKey;
        private bool m_allowNegative;
        private bool m_setFocusToQuantityControl;

        private System.ComponentModel.IContainer components;
        private QuantityProvider m_quantityProvider;
        [ControlCustomization("lblDummy", false)]
        private System.Windows.Forms.Label m_lblDummy;
        private Fensanix.Foundation.WinGui.TouchScreen.NumericKeyboard m_numericKeyboard;
        [ControlCustomization("lblMaxQuantityToProduce", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblMaxQuantityToProduce;
        [ControlCustomization("lblMaxQty", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblMaxQty;
        [ControlCustomization("btn1", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btn1;
        private System.Windows.Forms.RadioButton m_rbnDummy;
        private InfoVisualizer infoVisualizer;

        /// <summary>
        /// Holds the characters typed or scanned while the quantity provider lacks focus;
        /// ValueScanned empties it after each Enter.
        /// </summary>
        private string m_gs1DataValue = "";
        // this variable is used when the on-screen keyboard is used inside quantity provider instead of the rt_numericKeyboard
        private bool m_allowToGoBack = true;

        public EnterQuantityScreen()
        {
            InitializeComponent();
            // Both buttons start enabled; OnLoad may then disable Back according to AllowToGoBack.
            EnableToolBarButtons((ToolBarButtons.Forward | ToolBarButtons.Back));
        }

        public IEnterQuantityScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        public int NumberOfDigitsAfterDecimal
        {
            set { m_numberOfDigitsAfterDecimal = value; }
        }

        public double InitialQuantity
        {
            set { m_initialQuantity = value; }
        }

        public double MaximumQuantity
        {
            set { m_maximumQuantity = value; }
        }

        public string UOM
        {
            set { m_uom = value; }
        }

        public string InnerUOM
        {
            set { m_innerUom = value; }
        }

        public double InnerQuantity
        {
            set { m_innerQuantity = value; }
        }

        public string ItemBarCode
        {
            set { m_itemBarcode = value; }
        }

        public string BatchNumber
        {
            set { m_batchNumber = value; }
        }

        public DateTime? BestBeforeDate
        {
            set { m_bestBeforeDate = value; }
        }

        public bool AllowToGoBack
        {
            set { m_allowToGoBack = value; }
        }

        public bool SetFocusToQuantityControl
        {
            set { m_setFocusToQuantityControl = value; }
        }

        public bool AllowNegative
        {
            set { m_allowNegative = value; }
        }

        public GS1ApplicationIdentifier ApplicationIdentifierForQuantity
        {
            set { m_applicationIdentifierForQuantity = value; }
        }

        public string ButtonKey
        {
            set { m_buttonKey = value; }
        }

        public string Label1
        {
            set { m_label1 = value; }
        }

        public string Info1
        {
            set { m_info1 = value; }
        }

        public string Label2
        {
            set { m_label2 = value; }
        }

        public string Info2
        {
            set { m_info2 = value; }
        }

        public string Label3
        {
            set { m_label3 = value; }
        }

        public string Info3
        {
            set { m_info3 = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            // The provider gets its value, precision and maximum in one call before the unit and
            // sign settings, so the values set through properties take effect only if they are set
            // before the form loads.
            m_quantityProvider.SetCurrentQuantity(m_initialQuantity, m_numberOfDigitsAfterDecimal, m_maximumQuantity);
            m_quantityProvider.UOM = m_uom;
            m_quantityProvider.InnerQuantity = m_innerQuantity;
            m_quantityProvider.InnerUOM = m_innerUom;
            m_quantityProvider.AllowNegative = m_allowNegative;
            m_lblDummy.Focus();
            EnableBackButton(m_allowToGoBack);
            // The same key both hides the button when it is null or empty and, when set, labels
            // the button and is reported back through ButtonClicked.
            if (string.IsNullOrEmpty(m_buttonKey))
            {
                m_btn1.Visible = false;
            }
            else
            {
                m_btn1.Visible = true;
                m_btn1.SetHideKeyAndButtonText(this, m_buttonKey);
            }
            // With a maximum of 50, the caption shows the localized maximum message and the value
            // label shows "50"; with -1.0, both labels are cleared.
            if (m_maximumQuantity != -1.0)
            {
                m_lblMaxQty.Text = GetMessage("MSG_LBL_MAXIMUM_QUANTITY");
                m_lblMaxQuantityToProduce.Text = m_maximumQuantity.ToString();
            }
            else
            {
                m_lblMaxQty.Text = "";
                m_lblMaxQuantityToProduce.Text = "";
            }
            // The panel is hidden only when all three info values are null; an empty string still
            // shows it, and each label is passed through GetMessage as a message key.
            if (m_info1 == null && m_info2 == null && m_info3 == null)
            {
                infoVisualizer.Visible = false;
            }
            else
            {
                infoVisualizer.Label1 = GetMessage(m_label1);
                infoVisualizer.Label2 = GetMessage(m_label2);
                infoVisualizer.Label3 = GetMessage(m_label3);
                infoVisualizer.Info1 = m_info1;
                infoVisualizer.Info2 = m_info2;
                infoVisualizer.Info3 = m_info3;
            }
            base.OnLoad(e);
            m_useWeightAsReturnQty = GS1Helper.HasWeightAI(m_applicationIdentifierForQuantity);

            if (m_scannedWeight == null)
                m_scannedWeight = 0.0;

            SetFocus();
        }

        private void SetFocus()
        {
            // For example, when a batch number is expected and the flag is false, the radio button
            // takes focus, so scanner input reaches InterceptKeyPress instead of the quantity
            // control.
            if (m_setFocusToQuantityControl || (string.IsNullOrEmpty(m_itemBarcode) && string.IsNullOrEmpty(m_batchNumber) && !m_bestBeforeDate.HasValue))
            {
                // Quantity provider gets focus only when batch number, best before date and item barcode is not requested.
                m_quantityProvider.Focus();
            }
            else
            {
                // radio button does not draw selection and it does not require button input; therefore, it is selected
                // and receives focus (hidden element is used as primary focus element for correct keyboard input receiving)
                m_rbnDummy.Select();
            }
        }

        #region Implementation of BaseScreen

        protected override void Forward()
        {
            SendQuantityEntered();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        /// <summary>
        /// Handles keys in one of two ways depending on which control holds focus; only Enter is
        /// consumed when the quantity provider has focus, and other keys are left for the provider.
        /// </summary>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            if (m_quantityProvider.Focused)
            {
                // Enter submits the quantity only when focus was forced onto the quantity control;
                // otherwise it passes through unhandled.
                if (m_setFocusToQuantityControl && e.KeyChar == '\r')
                {
                    e.Handled = true;
                    SendQuantityEntered();
                }
            }
            else
            {
                // The carriage return ends the scanned text and is never added to the buffer; for
                // example, "0103…\r" sends "0103…" to ValueScanned.
                if (e.KeyChar == '\r')
                {
                    // If m_rbnDummy has focus. It is used when we enter quantity from key-board, the value is the entered string
                    ValueScanned();
                    m_gs1DataValue = "";
                }
                else
                {
                    // If m_rbnDummy has focus. It is used when we enter quantity from key-board, the value is the entered string
                    m_gs1DataValue += e.KeyChar;
                }
            }
        }

        #endregion

        /// <summary>
        /// Releases the container of designer-created components before the base class cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and positions the child controls at fixed pixel sizes. Each SetChildIndex(…, 0)
        /// call moves a control to the front, so the last one called (infoVisualizer) ends up on
        /// top and m_keyboard ends up behind the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_quantityProvider = new QuantityProvider();
            this.m_lblDummy = new System.Windows.Forms.Label();
            this.m_numericKeyboard = new Fensanix.Foundation.WinGui.TouchScreen.NumericKeyboard();
            this.m_lblMaxQuantityToProduce = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblMaxQty = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_btn1 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_rbnDummy = new Fensanix.Foundation.WinGui.RadioButton();
            this.infoVisualizer = new InfoVisualizer();
            this.SuspendLayout();
            // 
            // m_quantityProvider
            // 
            this.m_quantityProvider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.m_quantityProvider.InnerQuantity = 0D;
            this.m_quantityProvider.InnerUOM = null;
            this.m_quantityProvider.Location = new System.Drawing.Point(0, 120);
            this.m_quantityProvider.Margin = new System.Windows.Forms.Padding(0);
            this.m_quantityProvider.Name = "m_quantityProvider";
            this.m_quantityProvider.Size = new System.Drawing.Size(1024, 121);
            this.m_quantityProvider.TabIndex = 26;
            this.m_quantityProvider.UOM = "";
            // 
            // m_lblDummy
            // 
            this.m_lblDummy.Location = new System.Drawing.Point(0, 100);
            this.m_lblDummy.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_lblDummy.Name = "m_lblDummy";
            this.m_lblDummy.Size = new System.Drawing.Size(23, 9);
            this.m_lblDummy.TabIndex = 27;
            this.m_lblDummy.Visible = false;
            // 
            // m_numericKeyboard
            // 
            this.m_numericKeyboard.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_numericKeyboard.Location = new System.Drawing.Point(357, 294);
            this.m_numericKeyboard.Name = "m_numericKeyboard";
            this.m_numericKeyboard.Size = new System.Drawing.Size(311, 280);
            this.m_numericKeyboard.TabIndex = 32;
            // 
            // m_lblMaxQuantityToProduce
            // 
            this.m_lblMaxQuantityToProduce.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblMaxQuantityToProduce.LocalizationKey = null;
            this.m_lblMaxQuantityToProduce.Location = new System.Drawing.Point(155, 78);
            this.m_lblMaxQuantityToProduce.Name = "m_lblMaxQuantityToProduce";
            this.m_lblMaxQuantityToProduce.Size = new System.Drawing.Size(321, 42);
            this.m_lblMaxQuantityToProduce.Style = TransparentLabelStyle.Value;
            this.m_lblMaxQuantityToProduce.TabIndex = 35;
            this.m_lblMaxQuantityToProduce.Text = "100";
            this.m_lblMaxQuantityToProduce.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblMaxQuantityToProduce.UseMnemonic = false;
            // 
            // m_lblMaxQty
            // 
            this.m_lblMaxQty.LocalizationKey = null;
            this.m_lblMaxQty.Location = new System.Drawing.Point(3, 78);
            this.m_lblMaxQty.Name = "m_lblMaxQty";
            this.m_lblMaxQty.Size = new System.Drawing.Size(146, 42);
            this.m_lblMaxQty.Style = TransparentLabelStyle.Caption;
            this.m_lblMaxQty.TabIndex = 34;
            this.m_lblMaxQty.Text = "Maximum";
            this.m_lblMaxQty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblMaxQty.UseMnemonic = false;
            // 
            // m_btn1
            // 
            this.m_btn1.AllowResizeOfFont = false;
            this.m_btn1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btn1.HideKey = null;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(691, 494);
            this.m_btn1.Margin = new System.Windows.Forms.Padding(20, 3, 20, 3);
            this.m_btn1.MinimumFontSize = 8F;
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(323, 80);
            this.m_btn1.TabIndex = 36;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
            // 
            // m_rbnDummy
            // 
            this.m_rbnDummy.AutoSize = true;
            this.m_rbnDummy.Location = new System.Drawing.Point(9, 190);
            this.m_rbnDummy.Name = "m_rbnDummy";
            this.m_rbnDummy.Size = new System.Drawing.Size(14, 13);
            this.m_rbnDummy.TabIndex = 37;
            this.m_rbnDummy.TabStop = true;
            this.m_rbnDummy.UseVisualStyleBackColor = true;
            this.m_rbnDummy.Visible = false;
            // 
            // infoVisualizer
            // 
            this.infoVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.infoVisualizer.Location = new System.Drawing.Point(0, 612);
            this.infoVisualizer.Name = "infoVisualizer";
            this.infoVisualizer.Size = new System.Drawing.Size(1024, 98);
            this.infoVisualizer.TabIndex = 40;
            // 
            // EnterQuantityScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.infoVisualizer);
            this.Controls.Add(this.m_rbnDummy);
            this.Controls.Add(this.m_btn1);
            this.Controls.Add(this.m_lblMaxQuantityToProduce);
            this.Controls.Add(this.m_lblMaxQty);
            this.Controls.Add(this.m_numericKeyboard);
            this.Controls.Add(this.m_lblDummy);
            this.Controls.Add(this.m_quantityProvider);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "EnterQuantityScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_quantityProvider, 0);
            this.Controls.SetChildIndex(this.m_lblDummy, 0);
            this.Controls.SetChildIndex(this.m_numericKeyboard, 0);
            this.Controls.SetChildIndex(this.m_lblMaxQty, 0);
            this.Controls.SetChildIndex(this.m_lblMaxQuantityToProduce, 0);
            this.Controls.SetChildIndex(this.m_btn1, 0);
            this.Controls.SetChildIndex(this.m_rbnDummy, 0);
            this.Controls.SetChildIndex(this.infoVisualizer, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Sends the configured key so the receiver can tell which optional action was chosen.
        /// </summary>
        private void m_btn1_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            m_replyChannel.ButtonClicked(m_buttonKey);
        }

        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// When ForwardValidation fails nothing is sent and the screen stays open; the quantity is
        /// read after PrepareToSendReply runs.
        /// </summary>
        private void SendQuantityEntered()
        {
            if (ForwardValidation())
            {
                PrepareToSendReply();
                m_replyChannel.QuantityEntered(m_quantityProvider.CurrentQuantity);
            }
        }

        private void ValueScanned()
        {
            // Example: identifier 3103 maps to Weight, 3202 to Volume, and any identifier outside
            // both ranges leaves None.
            TordeniaItemGS1MeasureType measureByType = TordeniaItemGS1MeasureType.None;

            int applicationIdentifier = (int)m_applicationIdentifierForQuantity;
            if (applicationIdentifier >= 3100 && applicationIdentifier <= 3106)
            {
                measureByType = TordeniaItemGS1MeasureType.Weight;
            }
            else if (applicationIdentifier >= 3200 && applicationIdentifier <= 3206)
            {
                measureByType = TordeniaItemGS1MeasureType.Volume;
            }

            // The helper receives the buffered text together with the expected item barcode, batch
            // and best-before date, and returns either an error message or an increment, a value
            // to set and whether to move forward.
            var scannedQuantityResult = ScreenHelper.ScannedQuantityToIncrement(m_gs1DataValue, m_forceGS1_128,
                measureByType, m_barcodeController, m_itemBarcode, null, m_batchNumber, m_bestBeforeDate);
            if(!string.IsNullOrEmpty(scannedQuantityResult.ErrorMessage))
            {
                DisplayMessage(scannedQuantityResult.ErrorMessage);
            }
            else
            {
                if (scannedQuantityResult.QuantityToIncrement != null)
                {
                    // A failed increment is reported as exceeding the maximum, and forwarding is
                    // cancelled so an over-limit quantity is not submitted.
                    if (!m_quantityProvider.TryIncrementCurrentQuantityFloor(
                            scannedQuantityResult.QuantityToIncrement.Value))
                    {
                        DisplayMessage("MSG_ERROR_MAXIMUM_QUANTITY_EXCEEDED");
                        scannedQuantityResult.GoForward = false;
                    }
                }
                
                // This runs after the increment, so when the result carries both values, the set
                // value replaces the incremented one.
                if (scannedQuantityResult.QuantityToSet != null)
                {
                    m_quantityProvider.SetCurrentQuantity(scannedQuantityResult.QuantityToSet.Value,
                        m_numberOfDigitsAfterDecimal);
                }

                if (scannedQuantityResult.GoForward)
                {
                    // Goes through SendQuantityEntered, so ForwardValidation still decides whether
                    // a reply is sent.
                    Forward();
                }
            }
            
            // The buffer is cleared and the hidden radio button is selected again on every path,
            // so the next scan starts from empty text.
            m_gs1DataValue = "";
            // radio button does not draw selection and it does not require button input; therefore, it is selected
            // and receives focus (hidden element is used as primary focus element for correct keyboard input receiving)
            m_rbnDummy.Select();
        }

        /// <summary>
        /// The argument is treated as a message key; GetMessage turns it into text before it is
        /// shown as invalid input.
        /// </summary>
        private void DisplayMessage(string messageKey)
        {
            string message = GetMessage(messageKey);
            NotifyInvalidInput(message, false);
        }
    }
}
