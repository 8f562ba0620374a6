/*
 * Shows one product's stock, prices and costs in a price visualizer, with up to two action buttons
 * and a Back action. The workflow sets ProductInfo, AllowedButtons and ReplyChannel before the
 * form loads. On Load, SetButtonVisibility maps the allowed keys onto the two button slots in
 * order. The product values and their localized labels are then copied into the visualizer. A
 * button click or Back runs PrepareToSendReply and then reports to the reply channel: a click
 * sends the button's tag key, and Back sends a back request.
 */
using System;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.ShowRoom;
using Fensanix.Foundation.WinGui.PocketSize;
using Button = Fensanix.Foundation.WinGui.PocketSize.Button;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.ShowRoom
{
    /// <summary>
    /// Shows one product's stock and prices and reports which action button or Back was chosen
    /// through the reply channel.
    /// </summary>
    public class ShowProductInfoScreen : BaseScreen, IShowProductInfoScreen, IBaseScreen
    {
        /// <summary>
        /// The logger is keyed by the declaring type and is only used for the constructor's start
        /// and end debug messages.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Used without a null check by btn_Click and SendBackRequested, so it must be set before
        /// the user can click a button or go back.
        /// </summary>
        private IShowProductInfoScreenReply m_replyChannel;
        /// <summary>
        /// Keys are matched to slots by position: index 0 goes to m_btn1 and index 1 to m_btn2. A
        /// null array is allowed and hides both buttons.
        /// </summary>
        private string[] m_allowedButtons;
        private Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects.ProductInfo m_productInfo;
        /// <summary>
        /// Runs parallel to the rows of tlpButtons, because SetButtonVisibility uses the same index
        /// for the button and for RowStyles.
        /// </summary>
        private Button[] m_listOfButtons;

        #region Controls

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tlpButtons;
        // Buttons
        [ControlCustomization("btn1", false)]
        private Button m_btn1;
        [ControlCustomization("btn2", false)]
        private Button m_btn2;

        //Visualizer
        private ProductPriceVisualizer m_productPriceVisualizer;

        #endregion Controls
        #region Constructor, Properties

        public ShowProductInfoScreen()
        {
            s_log.Debug(".ctor -- Start");
            InitializeComponent();

            // Back and Forward are enabled on the toolbar, and Back is routed through the Back
            // override further down.
            EnableToolBarButtons((ToolBarButtons.Back | ToolBarButtons.Forward));
            // Runs after InitializeComponent, because m_btn1 and m_btn2 are still null before it.
            LoadListOfButtons();

            s_log.Debug(".ctor -- End");
        }

        /// <exclude />
        public Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects.ProductInfo ProductInfo
        {
            // Write-only, and the value is read only in ShowProductInfoScreen_Load, so setting it
            // after the screen has loaded does not refresh the visualizer.
            set
            {
                m_productInfo = value;
            }
        }

        /// <exclude />
        public IShowProductInfoScreenReply ReplyChannel
        {
            set
            {
                m_replyChannel = value;
            }
        }

        /// <exclude />
        public string[] AllowedButtons
        {
            // Read only when the screen loads, so changing it afterwards leaves the buttons as
            // they were first laid out.
            set
            {
                m_allowedButtons = value;
            }
        }

        /// <exclude />
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            // Explicit interface setters forward to the base screen.
            set { base.BaseReplyChannel = value; }
        }

        /// <exclude />
        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { base.ListOfQuickAccessButtons = value; }
        }

        /// <exclude />
        string IBaseScreen.CallingWorkflow
        {
            set { base.CallingWorkflow = value; }
        }
        #endregion Constructor, Properties

        #region Public event handlers
        private void ShowProductInfoScreen_Load(object sender, EventArgs e)
        {
            // Visibility has to be set before the focus check below, which relies on it.
            SetButtonVisibility();

            // With no allowed buttons, m_btn1 is hidden and focus stays where it is.
            if (m_btn1.Visible)
            {
                m_btn1.Focus();
            }

            // ProductInfo must be set before the screen loads, because it is read here without a
            // null check.
            m_productPriceVisualizer.QuantityAvailable = m_productInfo.AvailableQuantity;
            // Label texts are looked up by message key through GetMessage, while the values are
            // copied straight from m_productInfo.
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
            // Currency values are passed separately from the amounts they go with, so each amount
            // keeps its own currency.
            m_productPriceVisualizer.Currency = m_productInfo.Currency;
            m_productPriceVisualizer.CustomerCurrency = m_productInfo.CustomerCurrency;
            m_productPriceVisualizer.ItemCostCurrency = m_productInfo.ItemCostCurrency;
        }

        private void btn_Click(object sender, EventArgs e)
        {
            // Both reply paths call PrepareToSendReply before reporting to the reply channel.
            PrepareToSendReply();
            // Both buttons share this handler, so the sender's tag tells them apart.
            m_replyChannel.ButtonClicked(Convert.ToString(((System.Windows.Forms.Button)sender).Tag));
        }
        #endregion Public event handlers

        #region Protected functions
        /// <summary>
        /// The toolbar's Back action goes through the same PrepareToSendReply path as a button
        /// click.
        /// </summary>
        protected override void Back()
        {
            SendBackRequested();
        }
        #endregion Protected functions

        #region Private functions

        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Fills slots in order from AllowedButtons. A null or short array hides the rest, and keys
        /// past the second are ignored. For example, {"A"} shows m_btn1 tagged "A" in row 0 at 25
        /// and hides m_btn2 with row 1 at 0.
        /// </summary>
        private void SetButtonVisibility()
        {
            // The loop runs over the slot count rather than the allowed keys. For example,
            // {"A","B","C"} shows both buttons tagged "A" and "B", and "C" is never read.
            for (int i = 0; i < m_listOfButtons.Length; i++)
            {
                if (m_allowedButtons != null && m_allowedButtons.Length > i)
                {
                    m_listOfButtons[i].Visible = true;
                    // The tag holds the key that btn_Click sends back to the workflow.
                    m_listOfButtons[i].Tag = m_allowedButtons[i];
                    m_listOfButtons[i].SetHideKeyAndButtonText(this, m_allowedButtons[i], null);
                    // Row styles are percent-sized, so a hidden button's row at 0 leaves the space
                    // to the shown one.
                    tlpButtons.RowStyles[i].Height = 25;
                }
                else
                {
                    m_listOfButtons[i].Visible = false;
                    // Setting the height to 0 as well as hiding the button keeps an empty row from
                    // taking up space in the panel.
                    tlpButtons.RowStyles[i].Height = 0;
                }
            }
        }

        private void LoadListOfButtons()
        {
            // The slot count must match the two rows of tlpButtons, since slot i sizes
            // RowStyles[i].
            m_listOfButtons = new Button[2];
            m_listOfButtons[0] = m_btn1;
            m_listOfButtons[1] = m_btn2;
        }

        /// <summary>
        /// Designer components are disposed only on explicit disposal, and base.Dispose runs in
        /// both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Both rows start at 20 percent, and SetButtonVisibility replaces these on Load with 25 or
        /// 0. Percent rows are scaled to the panel, so 25 and 25 split it evenly, while 25 and 0
        /// give the first row all of it. Both buttons share btn_Click, and Load is wired to
        /// ShowProductInfoScreen_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_btn2 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_productPriceVisualizer = new Fensanix.Foundation.SlimScreen.WinGui.PocketSize.ProductPriceVisualizer();
            this.tlpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpButtons
            // 
            this.tlpButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpButtons.ColumnCount = 1;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.Controls.Add(this.m_btn2, 0, 1);
            this.tlpButtons.Controls.Add(this.m_btn1, 0, 0);
            this.tlpButtons.Location = new System.Drawing.Point(26, 175);
            this.tlpButtons.Margin = new System.Windows.Forms.Padding(2);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 2;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpButtons.Size = new System.Drawing.Size(189, 106);
            this.tlpButtons.TabIndex = 25;
            // 
            // m_btn1
            // 
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btn1.ForeColor = System.Drawing.Color.Black;
            this.m_btn1.Icon = global::Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(5, 5);
            this.m_btn1.Margin = new System.Windows.Forms.Padding(5);
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Size = new System.Drawing.Size(179, 43);
            this.m_btn1.SupportsIcon = false;
            this.m_btn1.TabIndex = 4;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.btn_Click);
            // 
            // m_btn2
            // 
            this.m_btn2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn2.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btn2.ForeColor = System.Drawing.Color.Black;
            this.m_btn2.Icon = global::Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn2.LocalizationKey = null;
            this.m_btn2.Location = new System.Drawing.Point(5, 58);
            this.m_btn2.Margin = new System.Windows.Forms.Padding(5);
            this.m_btn2.Name = "m_btn2";
            this.m_btn2.Size = new System.Drawing.Size(179, 43);
            this.m_btn2.SupportsIcon = false;
            this.m_btn2.TabIndex = 5;
            this.m_btn2.Text = "button2";
            this.m_btn2.UseVisualStyleBackColor = false;
            this.m_btn2.Click += new System.EventHandler(this.btn_Click);
            // 
            // m_productPriceVisualizer
            // 
            this.m_productPriceVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_productPriceVisualizer.ItemDescription = null;
            this.m_productPriceVisualizer.Location = new System.Drawing.Point(0, 36);
            this.m_productPriceVisualizer.Name = "m_productVisualizer";
            this.m_productPriceVisualizer.Size = new System.Drawing.Size(240, 139);
            this.m_productPriceVisualizer.TabIndex = 29;
            // 
            // ShowProductInfoScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_productPriceVisualizer);
            this.Controls.Add(this.tlpButtons);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ShowProductInfoScreen";
            this.Load += new System.EventHandler(this.ShowProductInfoScreen_Load);
            this.Controls.SetChildIndex(this.tlpButtons, 0);
            this.Controls.SetChildIndex(this.m_productPriceVisualizer, 0);
            this.tlpButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion Private functions
    }
}
