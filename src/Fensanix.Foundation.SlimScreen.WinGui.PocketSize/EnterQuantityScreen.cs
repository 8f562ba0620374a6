/*
 * Runs a quantity entry screen for a handheld device and reports the result through a reply
 * channel. Callers set the write-only properties first; OnLoad then copies them into the quantity
 * control, labels and the extra button, and picks where focus goes. Keystrokes either reach the
 * quantity control or build a scan buffer that InterceptKeyDown and InterceptKeyPress share. On
 * Enter, ValueScanned passes the buffer to ScreenHelper together with the expected barcode, batch
 * and best-before date. The result can raise or replace the quantity and can submit the screen.
 * Each reply calls PrepareToSendReply before it calls the channel.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.WinGui.Sbo;
using GS1Helper = Fensanix.Foundation.GS1.GS1Helper;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Quantity entry screen. Keystrokes reach either the quantity control or, when another control
    /// has focus, a scan buffer that is parsed as GS1 data when Enter arrives. The settings below
    /// are write-only and are read in OnLoad, so set them before the screen loads.
    /// </summary>
    public class EnterQuantityScreen : BaseScreen, IEnterQuantityScreen, IBaseScreen
    {
        /// <summary>
        /// Writes the key-code trace built in InterceptKeyDown, once per Return key.
        /// </summary>
        private static readonly ILog s_log =
            LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Quantity, back and button replies all go through this channel with no check, so it must
        /// be set before the user can act.
        /// </summary>
        private IEnterQuantityScreenReply m_replyChannel;
        private double m_initialQuantity;
        private double m_maximumQuantity;
        private string m_uom;
        private string m_innerUom;
        private double m_innerQuantity;
        private string m_itemBarcode;
        private string m_batchNumber;
        private DateTime? m_bestBeforeDate;
        /// <summary>
        /// Used both when the control is set up at load and when a scan sets the quantity, so both
        /// paths show the same precision.
        /// </summary>
        private int m_numberOfDigitsAfterDecimal;
        /// <summary>
        /// Its numeric value picks the measure type in ValueScanned, and OnLoad also tests it with
        /// GS1Helper.HasWeightAI.
        /// </summary>
        private GS1ApplicationIdentifier m_applicationIdentifierForQuantity;
        private bool m_useWeightAsReturnQty;
        /// <summary>
        /// Scan buffer. Characters come from InterceptKeyPress and group separators from
        /// InterceptKeyDown, and it is emptied after each Enter.
        /// </summary>
        private string m_gs1DataValue = String.Empty;
        private double? m_scannedWeight;
        private string m_buttonKey;
        /// <summary>
        /// Back is allowed unless a caller turns it off before load.
        /// </summary>
        private bool m_allowToGoBack = true;
        private bool m_allowNegative;
        /// <summary>
        /// Besides forcing focus, this is the only case in which Enter on the quantity control
        /// submits the screen.
        /// </summary>
        private bool m_setFocusToQuantityControl = false;
        private string m_label1;
        private string m_info1;
        private string m_label2;
        private string m_info2;
        private string m_label3;
        private string m_info3;
        /// <summary>
        /// Gathers key codes across calls until a Return arrives, so each logged line covers one
        /// whole scan.
        /// </summary>
        private readonly StringBuilder m_barcodeKeyDownLog = new StringBuilder();

        
        /// <summary>
        /// Only Back and Forward are enabled here. OnLoad later decides from AllowToGoBack whether
        /// Back stays usable.
        /// </summary>
        public EnterQuantityScreen()
        {
            this.InitializeComponent();

            EnableToolBarButtons(ToolBarButtons.Back
                                 | ToolBarButtons.Forward);
            // Clears the designer placeholder text so it does not show before OnLoad fills it.
            this.m_lblAdditionalInfo.Text = "";
            this.m_lblAdditionalInfoLabel.Text = "";
        }

        /// <summary>
        /// Must be assigned before the screen can reply.
        /// </summary>
        public IEnterQuantityScreenReply ReplyChannel
        {
            set { this.m_replyChannel = value; }
        }

        public int NumberOfDigitsAfterDecimal
        {
            set { this.m_numberOfDigitsAfterDecimal = value; }
        }

        public double InitialQuantity
        {
            set { this.m_initialQuantity = value; }
        }

        /// <summary>
        /// Passed to the quantity control at load with the initial value, and it also controls
        /// whether the maximum labels show.
        /// </summary>
        public double MaximumQuantity
        {
            set { this.m_maximumQuantity = value; }
        }

        public string UOM
        {
            set { this.m_uom = value; }
        }

        public string InnerUOM
        {
            set { this.m_innerUom = value; }
        }

        public double InnerQuantity
        {
            set { this.m_innerQuantity = value; }
        }


        /// <summary>
        /// Any one of barcode, batch or best-before date being set sends focus away from the
        /// quantity control, so input is read as a scan. All three are passed on when a scan is
        /// parsed.
        /// </summary>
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
            set { this.m_allowToGoBack = value; }
        }

        public bool SetFocusToQuantityControl
        {
            set { m_setFocusToQuantityControl = value; }
        }

        public bool AllowNegative
        {
            set { this.m_allowNegative = value; }
        }

        /// <summary>
        /// For example 3103 makes scans read as weight, and 3202 makes them read as volume.
        /// </summary>
        public GS1ApplicationIdentifier ApplicationIdentifierForQuantity
        {
            set { this.m_applicationIdentifierForQuantity = value; }
        }

        /// <summary>
        /// Empty or null hides the extra button.
        /// </summary>
        public string ButtonKey
        {
            set { this.m_buttonKey = value; }
        }
        public string Info1
        {
            set { m_info1 = value; }
        }
        public string Label1
        {
            set { m_label1 = value; }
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


        /// <summary>
        /// The quantity control and labels are set up before base.OnLoad runs. The measure flag and
        /// focus are set after it, with focus last.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The initial value, decimals and maximum go in together, so the starting quantity is
            // bound by the same maximum as later increments.
            this.m_quantityProvider.SetCurrentQuantity(this.m_initialQuantity, this.m_numberOfDigitsAfterDecimal, this.m_maximumQuantity);
            this.m_quantityProvider.UOM = this.m_uom;
            this.m_quantityProvider.InnerQuantity = this.m_innerQuantity;
            this.m_quantityProvider.InnerUOM = this.m_innerUom;
            this.m_quantityProvider.AllowNegative = this.m_allowNegative;

            EnableBackButton(this.m_allowToGoBack);

            // The extra button appears only when a key is given, and the same key is returned when
            // it is clicked.
            if (string.IsNullOrEmpty(this.m_buttonKey))
            {
                this.m_btn1.Visible = false;
            }
            else
            {
                this.m_btn1.Visible = true;
                m_btn1.SetHideKeyAndButtonText(this, m_buttonKey, null);
            }

            // The maximum is shown only when it is positive. Zero or a negative value hides both
            // labels.
            if (this.m_maximumQuantity > 0)
            {
                this.m_lblMaxQty.Visible = true;
                this.m_lblMaxQuantityToProduce.Visible = true;
                this.m_lblMaxQty.Text = GetMessage("MSG_LBL_MAXIMUM_QUANTITY");
                this.m_lblMaxQuantityToProduce.Text = FormattingHelper.BuildQuantity(
                    this.m_maximumQuantity, this.m_uom, false);
            }
            else
            {
                this.m_lblMaxQty.Visible = false;
                this.m_lblMaxQuantityToProduce.Visible = false;
            }
            this.m_lblAdditionalInfo.Text = this.m_info1;

            // Label1 is a message key and is translated here, whereas Info1 is shown as given.
            if (!String.IsNullOrEmpty(this.m_label1))
            {
                this.m_lblAdditionalInfoLabel.Text = GetMessage(this.m_label1);
            }
            else
            {
                this.m_lblAdditionalInfoLabel.Text = "";
            }

            base.OnLoad(e);

            m_useWeightAsReturnQty = GS1Helper.HasWeightAI(m_applicationIdentifierForQuantity);

            if (!m_scannedWeight.HasValue)
            {
                m_scannedWeight = 0;
            }

            SetFocus();
        }

        /// <summary>
        /// With only BatchNumber set and SetFocusToQuantityControl false, the hidden radio button
        /// is selected, so typed digits fill the scan buffer instead of the quantity.
        /// </summary>
        private void SetFocus()
        {
            // Focus goes to the quantity control when forced, or when there is no barcode, batch
            // or best-before date to check a scan against. Otherwise a hidden radio button takes
            // focus so that keystrokes fill the scan buffer.
            if (m_setFocusToQuantityControl ||
               (string.IsNullOrEmpty(m_itemBarcode) &&
                string.IsNullOrEmpty(m_batchNumber) &&
                m_bestBeforeDate == null))
            {
                this.m_quantityProvider.Focus();
            }
            else
            {
                m_rbnDummy.Select(); //Just to ensure another control is selected other then quantitycontrol.
            }
        }

        /// <summary>
        /// Also reached from ValueScanned when a scan asks to go forward, so a scan submits only if
        /// ForwardValidation passes.
        /// </summary>
        protected override void Forward()
        {
            SendQuantityEntered();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        /// <summary>
        /// Routing depends only on which control has focus when the key arrives. With focus
        /// elsewhere, the keys '0', '1', '2' and then '\r' buffer "012" and parse it. While the
        /// quantity control has focus, the buffer is not touched here.
        /// </summary>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            if (this.m_quantityProvider.Focused)
            {
                // Enter submits only when focus was forced onto the quantity control. Otherwise it
                // passes through to the control.
                if (this.m_setFocusToQuantityControl && e.KeyChar == '\r')
                {
                    e.Handled = true;
                    SendQuantityEntered();
                }
            }
            else
            {
                // Enter ends a scan. The buffered data is parsed, then the buffer is cleared so
                // the next scan starts empty.
                if (e.KeyChar == '\r')
                {
                    ValueScanned();
                    m_gs1DataValue = String.Empty;
                }
                else
                {
                    // When the quantity control does not have focus, every character is taken as
                    // scanner input, not as a typed quantity.
                    m_gs1DataValue += e.KeyChar;
                }
            }
        }

        /// <summary>
        /// Runs for every key whatever has focus, so the trace and separator handling also happen
        /// while the quantity control is focused.
        /// </summary>
        public override void InterceptKeyDown(KeyEventArgs e)
        {
            #region Validation

            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            #endregion

            // Every key code of a scan is logged, with modifiers flagged by '+'. The log is
            // written and reset on Return.
            m_barcodeKeyDownLog.Append('[');
            // Appends the Keys enum name. A shifted digit followed by Enter gives
            // "[ShiftKey+][D1][Return]".
            m_barcodeKeyDownLog.Append(e.KeyCode);
            if (e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.Menu)
            {
                m_barcodeKeyDownLog.Append('+');
            }
            m_barcodeKeyDownLog.Append(']');
            if (e.KeyCode == Keys.Return)
            {
                s_log.Debug(m_barcodeKeyDownLog.ToString());
                // Resetting the length empties the builder for the next scan without making a new
                // one.
                m_barcodeKeyDownLog.Length = 0;
            }

            // Group separators are added to the scan buffer here, from the key code, and the key
            // is marked handled.
            if (IsGSSymbol(e.KeyValue, e.KeyCode))
            {
                m_gs1DataValue += GS1Helper.GS;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handler for the extra button, wired up in InitializeComponent.
        /// </summary>
        private void m_btn1_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            // Passes the configured key so the reply names which button was pressed.
            m_replyChannel.ButtonClicked(m_buttonKey);
        }

        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Unlike the back and button replies, this one is guarded by validation.
        /// </summary>
        private void SendQuantityEntered()
        {
            // A failed validation sends no reply.
            if (!ForwardValidation())
            {
                return;
            }
            PrepareToSendReply();
            // Sends the control's value as it stands, including any change made by a scan just
            // before.
            this.m_replyChannel.QuantityEntered(m_quantityProvider.CurrentQuantity);
        }

        /// <summary>
        /// Handles one complete scan. It maps the quantity AI to a measure type and asks
        /// ScreenHelper to parse the buffer. The result holds either an error message or optional
        /// increment and set values plus a forward flag, and these are applied in that order.
        /// </summary>
        private void ValueScanned()
        {
            TordeniaItemGS1MeasureType unitOfMeasure = 0;
            int applicationIdentifier = (int)m_applicationIdentifierForQuantity;
            // AIs 3100 to 3106 count as weight and 3200 to 3206 as volume. Any other AI leaves the
            // measure type at 0.
            if (applicationIdentifier >= 3100 && applicationIdentifier <= 3106)
            {
                unitOfMeasure = TordeniaItemGS1MeasureType.Weight;
            }
            else if (applicationIdentifier >= 3200 && applicationIdentifier <= 3206)
            {
                unitOfMeasure = TordeniaItemGS1MeasureType.Volume;
            }

            double currentQuantity = m_quantityProvider.CurrentQuantity;
            ScreenHelper.ScannedQuantityResult scannedQuantityResult = 
                ScreenHelper.ScannedQuantityToIncrement(
                    this.m_gs1DataValue, this.m_forceGS1_128, unitOfMeasure, m_barcodeController, m_itemBarcode,
                    null, m_batchNumber, m_bestBeforeDate);
            // On an error the quantity is left unchanged and the screen never goes forward.
            if (!String.IsNullOrEmpty(scannedQuantityResult.ErrorMessage))
            {
                DisplayMessage(scannedQuantityResult.ErrorMessage);
            }
            else
            {
                if (scannedQuantityResult.QuantityToIncrement.HasValue)
                {
                    // An increment beyond the maximum is refused and reported, and it cancels the
                    // automatic forward.
                    if (!m_quantityProvider.TryIncrementCurrentQuantityFloor(scannedQuantityResult.QuantityToIncrement.Value))
                    {
                        DisplayMessage("MSG_ERROR_MAXIMUM_QUANTITY_EXCEEDED");
                        scannedQuantityResult.GoForward = false;
                    }
                }
                // This is applied after any increment, so a quantity to set replaces the
                // incremented one.
                if (scannedQuantityResult.QuantityToSet.HasValue)
                {
                    m_quantityProvider.SetCurrentQuantity(scannedQuantityResult.QuantityToSet.Value, this.m_numberOfDigitsAfterDecimal, -1);
                }
                if (scannedQuantityResult.GoForward)
                {
                    // Checked after the maximum test, which may already have cleared the flag.
                    Forward();
                }
            }

            // The buffer is cleared and focus moved on every outcome, errors included, so the next
            // scan is buffered from empty.
            this.m_gs1DataValue = string.Empty;
            // Puts focus back on the hidden radio button, so the next keystrokes are buffered as a
            // scan again even if a message moved focus.
            this.m_rbnDummy.Select();
        }
       
        /// <summary>
        /// Error results from ScreenHelper are shown through this method as well, so they must be
        /// message keys.
        /// </summary>
        private void DisplayMessage(string messageKey)
        {
            
            // Callers pass message keys, including scan error results, and the text is looked up
            // here.
            var message = GetMessage(messageKey);
            NotifyInvalidInput(message, false); 
        }

        #region Dispose

        /// <summary>
        /// Disposes the designer container only during explicit disposal, then lets the base class
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Visual Components

        #region Component Designer generated code

        /// <summary>
        /// Designer layout. Placeholder texts such as "10000", "button1" and "Some text" are
        /// replaced or hidden in the constructor and OnLoad. The invisible radio button is the
        /// focus target that SetFocus and ValueScanned select.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_quantityProvider = new QuantityProvider();
            this.m_lblDummy = new System.Windows.Forms.Label();
            this.m_lblMaxQuantityToProduce = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblMaxQty = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_rbnDummy = new Fensanix.Foundation.WinGui.RadioButton();
            this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_lblAdditionalInfoLabel = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblAdditionalInfo = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_quantityProvider
            // 
            this.m_quantityProvider.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.m_quantityProvider.InnerQuantity = 0D;
            this.m_quantityProvider.InnerUOM = null;
            this.m_quantityProvider.Location = new System.Drawing.Point(0, 36);
            this.m_quantityProvider.Margin = new System.Windows.Forms.Padding(0);
            this.m_quantityProvider.Name = "m_quantityProvider";
            this.m_quantityProvider.Size = new System.Drawing.Size(240, 63);
            this.m_quantityProvider.TabIndex = 26;
            this.m_quantityProvider.UOM = "";
            // 
            // m_lblDummy
            // 
            this.m_lblDummy.Location = new System.Drawing.Point(0, 139);
            this.m_lblDummy.Name = "m_lblDummy";
            this.m_lblDummy.Size = new System.Drawing.Size(35, 13);
            this.m_lblDummy.TabIndex = 27;
            this.m_lblDummy.Visible = false;
            // 
            // m_lblMaxQuantityToProduce
            // 
            this.m_lblMaxQuantityToProduce.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblMaxQuantityToProduce.LocalizationKey = null;
            this.m_lblMaxQuantityToProduce.Location = new System.Drawing.Point(174, 105);
            this.m_lblMaxQuantityToProduce.Name = "m_lblMaxQuantityToProduce";
            this.m_lblMaxQuantityToProduce.Size = new System.Drawing.Size(64, 18);
            this.m_lblMaxQuantityToProduce.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Value;
            this.m_lblMaxQuantityToProduce.TabIndex = 30;
            this.m_lblMaxQuantityToProduce.Text = "10000";
            this.m_lblMaxQuantityToProduce.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblMaxQuantityToProduce.UseMnemonic = false;
            // 
            // m_lblMaxQty
            // 
            this.m_lblMaxQty.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblMaxQty.LocalizationKey = null;
            this.m_lblMaxQty.Location = new System.Drawing.Point(3, 104);
            this.m_lblMaxQty.Name = "m_lblMaxQty";
            this.m_lblMaxQty.Size = new System.Drawing.Size(127, 21);
            this.m_lblMaxQty.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Label;
            this.m_lblMaxQty.TabIndex = 29;
            this.m_lblMaxQty.Text = "Maximum";
            this.m_lblMaxQty.UseMnemonic = false;
            // 
            // m_rbnDummy
            // 
            this.m_rbnDummy.AutoSize = true;
            this.m_rbnDummy.Location = new System.Drawing.Point(7, 231);
            this.m_rbnDummy.Name = "m_rbnDummy";
            this.m_rbnDummy.Size = new System.Drawing.Size(14, 13);
            this.m_rbnDummy.TabIndex = 31;
            this.m_rbnDummy.TabStop = true;
            this.m_rbnDummy.UseVisualStyleBackColor = true;
            this.m_rbnDummy.Visible = false;
            // 
            // m_btn1
            // 
            this.m_btn1.AllowResizeOfFont = true;
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn1.ForeColor = System.Drawing.Color.Black;
            this.m_btn1.HideKey = null;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(23, 228);
            this.m_btn1.MinimumFontSize = 8F;
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(194, 47);
            this.m_btn1.TabIndex = 32;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
            // 
            // m_lblAdditionalInfoLabel
            // 
            this.m_lblAdditionalInfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblAdditionalInfoLabel.LocalizationKey = null;
            this.m_lblAdditionalInfoLabel.Location = new System.Drawing.Point(0, 139);
            this.m_lblAdditionalInfoLabel.Name = "m_lblAdditionalInfoLabel";
            this.m_lblAdditionalInfoLabel.Size = new System.Drawing.Size(89, 38);
            this.m_lblAdditionalInfoLabel.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Label;
            this.m_lblAdditionalInfoLabel.TabIndex = 29;
            this.m_lblAdditionalInfoLabel.Text = "Some label";
            this.m_lblAdditionalInfoLabel.UseMnemonic = false;
            // 
            // m_lblAdditionalInfo
            // 
            this.m_lblAdditionalInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblAdditionalInfo.LocalizationKey = null;
            this.m_lblAdditionalInfo.Location = new System.Drawing.Point(80, 139);
            this.m_lblAdditionalInfo.Name = "m_lblAdditionalInfo";
            this.m_lblAdditionalInfo.Size = new System.Drawing.Size(158, 86);
            this.m_lblAdditionalInfo.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Value;
            this.m_lblAdditionalInfo.TabIndex = 30;
            this.m_lblAdditionalInfo.Text = "Some text";
            this.m_lblAdditionalInfo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblAdditionalInfo.UseMnemonic = false;
            // 
            // EnterQuantityScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_btn1);
            this.Controls.Add(this.m_rbnDummy);
            this.Controls.Add(this.m_lblAdditionalInfo);
            this.Controls.Add(this.m_lblMaxQuantityToProduce);
            this.Controls.Add(this.m_lblAdditionalInfoLabel);
            this.Controls.Add(this.m_lblMaxQty);
            this.Controls.Add(this.m_lblDummy);
            this.Controls.Add(this.m_quantityProvider);
            this.Name = "EnterQuantityScreen";
            this.Controls.SetChildIndex(this.m_quantityProvider, 0);
            this.Controls.SetChildIndex(this.m_lblDummy, 0);
            this.Controls.SetChildIndex(this.m_lblMaxQty, 0);
            this.Controls.SetChildIndex(this.m_lblAdditionalInfoLabel, 0);
            this.Controls.SetChildIndex(this.m_lblMaxQuantityToProduce, 0);
            this.Controls.SetChildIndex(this.m_lblAdditionalInfo, 0);
            this.Controls.SetChildIndex(this.m_rbnDummy, 0);
            this.Controls.SetChildIndex(this.m_btn1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        [ControlCustomization("lblDummy", false)]
        private System.Windows.Forms.Label m_lblDummy;
        [ControlCustomization("lblMaxQuantityToProduce", false)]
        private Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblMaxQuantityToProduce;
        [ControlCustomization("lblMaxQty", false)]
        private Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblMaxQty;
        private IContainer components;
        /// <summary>
        /// Holds the current quantity that scans change and that QuantityEntered sends.
        /// </summary>
        private QuantityProvider m_quantityProvider;
        /// <summary>
        /// Hidden and never clicked. It only takes focus so keystrokes are routed to the scan
        /// buffer.
        /// </summary>
        private Foundation.WinGui.RadioButton m_rbnDummy;
        [ControlCustomization("btn1", false)]
        private Foundation.WinGui.PocketSize.Button m_btn1;
        [ControlCustomization("lblAdditionalInfoLabel", false)]
        private Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblAdditionalInfoLabel;
        [ControlCustomization("lblAdditionalInfo", false)]
        private Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblAdditionalInfo;

        #endregion
        /// <summary>
        /// These explicit interface setters forward to the base screen's properties, so callers
        /// using IBaseScreen reach the same state as the base class.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { BaseReplyChannel = value; }
        }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { base.ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow
        {
            set { base.CallingWorkflow = value; }
        }

    }
}
