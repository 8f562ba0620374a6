using System;
using System.Windows.Forms;
using System.ComponentModel;
using Fensanix.Foundation.SlimScreen;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.WinGui;
using System.Reflection;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Represents a type-safe screen capable of entering a quantity.
    /// </summary>
    public class EnterQuantityWithProductPricesScreen : BaseScreen, Interfaces.IEnterQuantityWithProductPricesScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private IEnterQuantityWithProductPricesScreenReply m_replyChannel;
        private Double m_initialQuantity;

        private Double m_maximumQuantity;

        private String m_uom;
        private String m_innerUom;
        private Double m_innerQuantity;

        private String m_itemBarCode;
        private String m_batchNumber;
        private DateTime? m_bestBeforeDate;

        private Int32 m_numberOfDigitsAfterDecimal;
        private ProductInfo m_productInfo;

        private Boolean m_setFocusToQuantityControl;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Characters typed or scanned while the quantity control lacks focus are gathered here
        /// until Enter ends the scan; it is reset after each Enter.
        /// </summary>
        private String m_gs1DataValue = "";

        private QuantityProvider m_quantityProvider;

        [ControlCustomization("lblMaxQuantityToProduce", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblMaxQuantityToProduce;

        private ProductPriceVisualizer m_productPriceVisualizer;
        [ControlCustomization("lblMaxQty", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblMaxQty;
        
        #region Public setter

        /// <summary>
        /// Gets or sets the reply channel.
        /// </summary>
        public IEnterQuantityWithProductPricesScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        /// <summary>
        /// Gets or sets the number of digits after decimal.
        /// </summary>
        public Int32 NumberOfDigitsAfterDecimal
        {
            set { m_numberOfDigitsAfterDecimal = value; }
        }

        /// <summary>
        /// Gets or sets the initial quantity.
        /// </summary>
        public Double InitialQuantity
        {
            set { m_initialQuantity = value; }
        }

        /// <summary>
        /// Gets or sets the maximum quantity.
        /// </summary>
        public Double MaximumQuantity
        {
            set { m_maximumQuantity = value; }
        }

        /// <summary>
        /// Gets or sets the unit of measure of quantity.
        /// </summary>
        public String UOM
        {
            set { m_uom = value; }
        }

        /// <summary>
        /// Gets or sets the inner UOM.
        /// </summary>
        /// <value>The inner UOM.</value>
        public String InnerUOM
        {
            set { m_innerUom = value; }
        }

        /// <summary>
        /// Gets or sets the inner quantity.
        /// </summary>
        /// <value>The inner quantity.</value>
        public Double InnerQuantity
        {
            set { m_innerQuantity = value; }
        }

        /// <summary>
        /// Gets or sets the item bar code.
        /// </summary>
        /// <value>The item bar code.</value>
        public String ItemBarCode
        {
            set { m_itemBarCode = value; }
        }

        /// <summary>
        /// Sets the batch number.
        /// </summary>
        /// <value>The batch number.</value>
        public String BatchNumber
        {
            set { m_batchNumber = value; }
        }

        /// <summary>
        /// Gets or sets the best before date.
        /// </summary>
        /// <value>The best before date.</value>
        public DateTime? BestBeforeDate
        {
            set { m_bestBeforeDate = value; }
        }

        /// <summary>
        /// Gets or sets the product info.
        /// </summary>
        public ProductInfo ProductInfo
        {
            set { m_productInfo = value; }
        }

        /// <summary>
        /// Sets the set focus to quantity control.
        /// </summary>
        /// <value>The set focus to quantity control.</value>
        public bool SetFocusToQuantityControl
        {
            set { m_setFocusToQuantityControl = value; }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="EnterQuantityWithProductPricesScreen"/> class.
        /// </summary>
        public EnterQuantityWithProductPricesScreen()
        {
            InitializeComponent();
            
            // From the BaseScreen control we will always have these two toolbar buttons enabled
            // The user can go forward to the next screens or go back to some other screen
            EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Load"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnLoad(System.EventArgs e)
        {
            // Set the quantity provider parameters
            m_quantityProvider.SetCurrentQuantity(m_initialQuantity, m_numberOfDigitsAfterDecimal, m_maximumQuantity);
            m_quantityProvider.UOM = m_uom;
            m_quantityProvider.InnerQuantity = m_innerQuantity;
            m_quantityProvider.InnerUOM = m_innerUom;

            // A maximum of zero or less hides both maximum labels. Any positive value is shown
            // formatted with the UOM.
            if (m_maximumQuantity > 0)
            {
                m_lblMaxQty.Visible = true;
                m_lblMaxQuantityToProduce.Visible = true;
                m_lblMaxQty.Text = GetMessage("MSG_LBL_MAXIMUM_QUANTITY");
                m_lblMaxQuantityToProduce.Text = FormattingHelper.BuildQuantity(m_maximumQuantity, m_uom, false);
            }
            else
            {
                m_lblMaxQty.Visible = false;
                m_lblMaxQuantityToProduce.Visible = false;
            }

            // The price visualizer takes focus first so that, when GS1 data was given, keystrokes
            // bypass the quantity control and are gathered by InterceptKeyPress. SetFocus may move
            // focus to the quantity control afterwards.
            m_productPriceVisualizer.Focus();

            //Set displayed parameters
            m_productPriceVisualizer.QuantityAvailable = m_productInfo.AvailableQuantity;
            m_productPriceVisualizer.QuantityAvailableLabelText = GetMessage("MSG_LBL_PRODUCT_QUANTITY_AVAILABLE");

            m_productPriceVisualizer.ItemDescription = m_productInfo.ItemDescription;
            m_productPriceVisualizer.ItemCode = m_productInfo.ItemCode;
            m_productPriceVisualizer.Uom = m_productInfo.Uom;

            m_productPriceVisualizer.NumberOfItems = m_productInfo.NumberOfItems;
            m_productPriceVisualizer.NumberOfItemsLabelText = GetMessage("MSG_LBL_NUMBER_OF_ITEMS");

            m_productPriceVisualizer.Price = m_productInfo.Price;
            m_productPriceVisualizer.PriceLabelText = GetMessage("MSG_LBL_PRICE");

            m_productPriceVisualizer.CustomerPrice = m_productInfo.CustomerPrice;
            m_productPriceVisualizer.CustomerPriceLabelText = GetMessage("MSG_LBL_CUSTOMER_PRICE");

            m_productPriceVisualizer.ItemCost = m_productInfo.ItemCost;
            m_productPriceVisualizer.ItemCostLabelText = GetMessage("MSG_LBL_ITEM_COST");

            m_productPriceVisualizer.Currency = m_productInfo.Currency;
            m_productPriceVisualizer.CustomerCurrency = m_productInfo.CustomerCurrency;
            m_productPriceVisualizer.ItemCostCurrency = m_productInfo.ItemCostCurrency;

            base.OnLoad(e);
            // The focus decision runs after base.OnLoad, so it is the last focus change made
            // during loading.
            SetFocus();
        }

        /// <summary>
        /// Sets the focus.
        /// </summary>
        private void SetFocus()
        {
            // Focus moves to the quantity control when this is requested, or when no item barcode,
            // batch number or best-before date was given. Otherwise the visualizer keeps focus and
            // scanner input is gathered for ValueScanned.
            if (m_setFocusToQuantityControl ||
                (string.IsNullOrEmpty(m_itemBarCode) && string.IsNullOrEmpty(m_batchNumber) && !m_bestBeforeDate.HasValue))
            {
                // If we should set the focus to quantity control OR
                // if no gs1 data was given, set the focus explicitly to quantity control
                m_quantityProvider.Focus();
            }
        }

        /// <summary>
        /// Performs the appropriate tasks after a Forward toolbar button click.
        /// </summary>
        protected override void Forward()
        {
            SendQuantityEntered();
        }

        /// <summary>
        /// Performs the appropriate tasks after a Back toolbar button click.
        /// </summary>
        protected override void Back()
        {
            SendBackRequested();
        }

        /// <summary>
        /// Sends the back requested.
        /// </summary>
        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Sends the quantity entered.
        /// </summary>
        private void SendQuantityEntered()
        {
            // Nothing is prepared or replied when validation fails, and the screen stays open.
            if (!ForwardValidation()) return;
            PrepareToSendReply();
            m_replyChannel.QuantityEntered(m_quantityProvider.CurrentQuantity);
        }

        #region Focus handling

        /// <summary>
        /// The screen behaves a little differently to user input depending on the control on which the focus is.
        /// The following method "intercepts" user input and performs the appropriate steps.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            //This is the default behaviour. This way we will react to the keys pressed while the 
            //quantity control does not have the focus
            if (!m_quantityProvider.Focused)
            {
                // Enter ends a scan and processes the gathered characters. Every other key is
                // appended. Keys reach the buffer only while the quantity control is not focused.
                if (e.KeyChar == (Char)Keys.Enter)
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
        #endregion

        private void ValueScanned()
        {
            // The gathered scan is evaluated together with the item barcode, batch number and
            // best-before date given to the screen. The result can carry an error, an increment,
            // an absolute quantity and a request to move forward.
            ScreenHelper.ScannedQuantityResult screenResult = ScreenHelper.ScannedQuantityToIncrement(
                m_gs1DataValue,
                false,
                TordeniaItemGS1MeasureType.None,
                m_barcodeController,
                m_itemBarCode,
                null,
                m_batchNumber,
                m_bestBeforeDate);

            // An error message stops all quantity changes and the automatic move forward.
            if (!string.IsNullOrEmpty(screenResult.ErrorMessage))
            {
                DisplayMessage(screenResult.ErrorMessage);
            }
            else
            {
                if (screenResult.QuantityToIncrement.HasValue)
                {
                    // A rejected increment shows the maximum-exceeded message and cancels the
                    // automatic move forward. Any quantity to set is still applied below.
                    if (!m_quantityProvider.TryIncrementCurrentQuantityFloor(screenResult.QuantityToIncrement.Value))
                    {
                        DisplayMessage("MSG_ERROR_MAXIMUM_QUANTITY_EXCEEDED");
                        screenResult.GoForward = false;
                    }
                }

                // This runs after the increment, so when a result carries both, the set value
                // replaces the incremented one.
                if (screenResult.QuantityToSet.HasValue)
                {
                    m_quantityProvider.SetCurrentQuantity(screenResult.QuantityToSet.Value, m_numberOfDigitsAfterDecimal, -1);
                }

                // This goes through Forward, so ForwardValidation still decides whether the
                // quantity is sent.
                if (screenResult.GoForward)
                {
                    Forward();
                }
            }

            // This runs after both success and error, so the next scan again starts with an empty
            // buffer in an unfocused quantity control.
            m_gs1DataValue = "";
            m_productPriceVisualizer.Focus();
        }

        private void DisplayMessage(string messageKey)
        {
            String message = GetMessage(messageKey);
            // This takes a message key, not display text. ScannedQuantityResult.ErrorMessage is
            // also looked up as a key.
            NotifyInvalidInput(message, false);
        }

        #region Windows Forms Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            m_quantityProvider = new QuantityProvider();
            m_lblMaxQuantityToProduce = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            m_productPriceVisualizer = new ProductPriceVisualizer();
            m_lblMaxQty = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.SuspendLayout();
            //
            // m_quantityProvider
            //
            this.m_quantityProvider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_quantityProvider.InnerQuantity = 0;
            this.m_quantityProvider.InnerUOM = null;
            this.m_quantityProvider.Location = new System.Drawing.Point(0, 35);
            this.m_quantityProvider.Margin = new System.Windows.Forms.Padding(0);
            this.m_quantityProvider.Name = "m_quantityProvider";
            this.m_quantityProvider.Size = new System.Drawing.Size(240, 63);
            this.m_quantityProvider.TabIndex = 26;
            this.m_quantityProvider.UOM = "";
            //
            // m_lblMaxQuantityToProduce
            //
            this.m_lblMaxQuantityToProduce.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblMaxQuantityToProduce.LocalizationKey = null;
            this.m_lblMaxQuantityToProduce.Location = new System.Drawing.Point(119, 105);
            this.m_lblMaxQuantityToProduce.Name = "m_lblMaxQuantityToProduce";
            this.m_lblMaxQuantityToProduce.Size = new System.Drawing.Size(119, 18);
            this.m_lblMaxQuantityToProduce.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Value;
            this.m_lblMaxQuantityToProduce.TabIndex = 30;
            this.m_lblMaxQuantityToProduce.Text = "10000";
            this.m_lblMaxQuantityToProduce.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblMaxQuantityToProduce.UseMnemonic = false;
            //m_productPriceVisualizer
            //
            this.m_productPriceVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_productPriceVisualizer.Currency = null;
            this.m_productPriceVisualizer.CustomerCurrency = null;
            this.m_productPriceVisualizer.CustomerPrice = null;
            this.m_productPriceVisualizer.CustomerPriceLabelText = null;
            this.m_productPriceVisualizer.Uom = null;
            this.m_productPriceVisualizer.ItemCode = null;
            this.m_productPriceVisualizer.ItemCost = null;
            this.m_productPriceVisualizer.ItemCostCurrency = null;
            this.m_productPriceVisualizer.ItemCostLabelText = null;
            this.m_productPriceVisualizer.ItemDescription = null;
            this.m_productPriceVisualizer.Location = new System.Drawing.Point(0, 133);
            this.m_productPriceVisualizer.Name = "m_productPriceVisualizer";
            this.m_productPriceVisualizer.NumberOfItems = 1;
            this.m_productPriceVisualizer.NumberOfItemsLabelText = null;
            this.m_productPriceVisualizer.Price = 0;
            this.m_productPriceVisualizer.PriceLabelText = null;
            this.m_productPriceVisualizer.QuantityAvailable = 0;
            this.m_productPriceVisualizer.QuantityAvailableLabelText = null;
            this.m_productPriceVisualizer.Size = new System.Drawing.Size(240, 150);
            this.m_productPriceVisualizer.TabIndex = 31;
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
            // EnterQuantityWithProductPricesScreen
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_productPriceVisualizer);
            this.Controls.Add(this.m_lblMaxQuantityToProduce);
            this.Controls.Add(this.m_lblMaxQty);
            this.Controls.Add(this.m_quantityProvider);
            this.Name = "EnterQuantityWithProductPricesScreen";
            this.Controls.SetChildIndex(this.m_quantityProvider, 0);
            this.Controls.SetChildIndex(this.m_lblMaxQty, 0);
            this.Controls.SetChildIndex(this.m_lblMaxQuantityToProduce, 0);
            this.Controls.SetChildIndex(m_productPriceVisualizer, 0);

            this.ResumeLayout(false);
        }

        #endregion

        #region IEnterQuantityWithProductPricesScreen Members


        /// <summary>
        /// These explicit interface members forward to the BaseScreen setters.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel { set { BaseReplyChannel = value; } }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow { set { CallingWorkflow = value; } }
        #endregion
    }
}
