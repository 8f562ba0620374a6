/*
 * Shows stock and order figures for one item in one warehouse on a small screen. The caller fills
 * write-only properties and ReplyChannel, and OnLoad turns the stored values into label texts:
 * quantities go through FormattingHelper with the shared unit, and the date gets a placeholder
 * when it is missing. The Back and Forward hooks inherited from BaseScreen lead to two helpers.
 * Each helper runs PrepareToSendReply and then answers through the reply channel, though the
 * forward path first has to pass ForwardValidation. The fields are the only state shared between
 * the setters, OnLoad and the reply helpers.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Screen for showing summary global information for a selected item
    /// </summary>
    public class ShowGlobalInformationScreen : BaseScreen, IShowGlobalInformationScreen
    {
        #region private fields

        /// <summary>
        /// One logger per class, shared by every instance and named after the declaring type, which
        /// is found by reflection at type initialization.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Holds whatever ReplyChannel last received. It is read only by SendBackRequested and
        /// SendForward when the user leaves the screen.
        /// </summary>
        private IShowGlobalInformationScreenReply m_replyChannel;

        #endregion

        #region IBaseScreen Members

        /// <summary>
        /// The IBaseScreen members are implemented explicitly and only pass the value on to
        /// BaseScreen. A caller holding the interface and one holding the base class therefore set
        /// the same state.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { base.BaseReplyChannel = value; }
        }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { base.ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow
        {
            set { base.CallingWorkflow = value; }
        }

        #endregion

        /// <summary>
        /// The designer code must run before anything touches the labels, because every m_lbl field
        /// is null until InitializeComponent creates it.
        /// </summary>
        public ShowGlobalInformationScreen()
        {
            InitializeComponent();

            // Back and Forward are combined as bit flags in one call, so both toolbar buttons are
            // enabled together when the screen is built.
            EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
        }

        /// <summary>
        /// ReplyChannel must be assigned before the user goes back or forward. Both replies are
        /// sent through it with no null check.
        /// </summary>
        public IShowGlobalInformationScreenReply ReplyChannel
        {
            set { this.m_replyChannel = value; }
        }
        /// <summary>
        /// These setters only store the value. The labels are filled once in OnLoad, so a value set
        /// after the screen has loaded is not shown until the next load.
        /// </summary>
        public string WhsName
        {
            set { this.m_whsName = value; }
        }
        public string WhsCode
        {
            set { this.m_whsCode = value; }
        }
        public double QtyStock
        {
            set { this.m_qtyStock = value; }
        }
        public double QtySO
        {
            set { this.m_qtySO = value; }
        }
        public double QtyPicklistProposal
        {
            set { this.m_qtyPicklistProposal = value; }
        }
        public double QtyPO
        {
            set { this.m_qtyPO = value; }
        }
        /// <summary>
        /// Null here is meaningful, not an error: OnLoad then shows "/" in the receive-date label
        /// instead of calling BuildDate.
        /// </summary>
        public DateTime? FirstShipDate
        {
            set { this.m_firstShipDate = value; }
        }
        /// <summary>
        /// Like the other quantities, this is a double that is formatted without rounding here. How
        /// it looks depends only on what BuildQuantity makes of it together with UOM.
        /// </summary>
        public double FreeQty
        {
            set { this.m_freeQty = value; }
        }
        public string StandardLocationOrZone
        {
            set { this.m_standardLocationOrZone = value; }
        }
        public string ButtonKey
        {
            set { this.m_buttonKey = value; }
        }

        public int NumberOfDigitsAfterDecimal
        {
            set { this.m_numberOfDigitsAfterDecimal = value; }
        }

        public string ItemDescription
        {
            set { this.m_itemDescription = value; }
        }

        public string ItemCode
        {
            set { this.m_itemCode = value; }
        }

        public string ItemBarcode
        {
            set { this.m_itemBarcode = value; }
        }
        public string UOM
        {
            set { this.m_uom = value; }
        }

        #region private params

        private string m_whsName;
        private string m_whsCode;
        private double m_qtyStock;
        private double m_qtySO;
        private double m_qtyPicklistProposal;
        private double m_qtyPO;
        private DateTime? m_firstShipDate;
        private double m_freeQty;
        private string m_standardLocationOrZone;
        private string m_buttonKey;
        private int m_numberOfDigitsAfterDecimal;
        private string m_itemCode;
        private string m_itemDescription;
        private string m_itemBarcode;
        private string m_uom;
        #endregion

        #region overriden methods

        /// <summary>
        /// Copies the stored values into the labels and sets the localized captions. base.OnLoad
        /// runs first, and these texts then replace whatever the designer put in the same labels.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            //Fill header values
            this.m_lblItem.Text = this.m_itemDescription;
            // Shows the name, then the code in parentheses. For example, "Warehouse 1" and "WH01"
            // give "Warehouse 1 (WH01)". A null name gives " (WH01)", because string.Format
            // renders null as empty.
            this.m_lblWhs.Text = string.Format("{0} ({1})", m_whsName, m_whsCode);

            //Fill info values
            this.m_lblQtyStock.Text = FormattingHelper.BuildQuantity(m_qtyStock, m_uom, false);
            // All five quantities are formatted with the same unit taken from UOM and the same
            // false flag, so they read alike in the column.
            this.m_lblQtySO.Text = FormattingHelper.BuildQuantity(m_qtySO, m_uom, false);
            this.m_lblQtyPicklistProposal.Text = FormattingHelper.BuildQuantity(m_qtyPicklistProposal, m_uom, false);
            this.m_lblQtyPO.Text = FormattingHelper.BuildQuantity(m_qtyPO, m_uom, false);
            this.m_lblFreeQty.Text = FormattingHelper.BuildQuantity(m_freeQty, m_uom, false);
            // The location text is copied as it is, with no formatting. A null value leaves the
            // label empty, because a Windows Forms label shows null Text as an empty string.
            this.m_lblStandardLocation.Text = this.m_standardLocationOrZone;
            // When there is no expected receipt date, the label shows "/" instead of being left
            // blank.
            if (m_firstShipDate != null)
            {
                // The nullable value itself is passed, not its Value. This branch is reached only
                // when it holds a date, so BuildDate never sees null from this call.
                this.m_lblNextReceiveDate.Text = FormattingHelper.BuildDate(m_firstShipDate);
            }
            else
            {
                this.m_lblNextReceiveDate.Text = "/";
            }

            //Set up captions
            this.m_lblFreeQty_lbl.Text = GetMessage("MSG_LBL_FREE_QUANTITY");
            // Captions are looked up by message key on every load. Renaming a key changes what the
            // user sees, not the designer text.
            this.m_lblQtyPicklistProposal_lbl.Text = GetMessage("MSG_LBL_QUANTITY_ON_PROPOSAL");
            this.m_lblQtyPO_lbl.Text = GetMessage("MSG_LBL_QUANTITY_ON_PO");
            this.m_lblQtySO_lbl.Text = GetMessage("MSG_LBL_QUANTITY_ON_SO");
            this.m_lblQtyStock_lbl.Text = GetMessage("MSG_LBL_STOCK_QUANTITY");
            this.m_lblNextReceiveDate_lbl.Text = GetMessage("MSG_LBL_FIRST_RECEIVE_DATE");
            this.m_lblWhs_lbl.Text = GetMessage("MSG_LBL_WHS");
            this.m_lblStandardLocation_lbl.Text = GetMessage("MSG_LBL_STANDARD_LOCATION");
        }

        /// <summary>
        /// Overrides the base toolbar hook. Whether a reply is actually sent depends on the
        /// validation in SendForward.
        /// </summary>
        protected override void Forward()
        {
            SendForward();
        }

        /// <summary>
        /// Overrides the base toolbar hook for going back, and leads unconditionally to a
        /// BackRequested reply.
        /// </summary>
        protected override void Back()
        {
            SendBackRequested();
        }
        #endregion

        #region helper methods

        /// <summary>
        /// Called only from Back. The reply goes out after PrepareToSendReply, so the base class
        /// can settle its state before the channel reacts.
        /// </summary>
        private void SendBackRequested()
        {
            // PrepareToSendReply always runs before the reply goes out, both going back and going
            // forward.
            PrepareToSendReply();
            this.m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Called only from Forward. Validation is checked first so that a rejected forward leaves
        /// both the base state and the reply channel untouched.
        /// </summary>
        private void SendForward()
        {
            // When ForwardValidation fails, no reply is sent and PrepareToSendReply is not called.
            // Going back has no such check.
            if (!ForwardValidation())
            {
                // Returning here keeps the user on this screen. Nothing is reported through the
                // reply channel for a failed validation.
                return;
            }

            // The same order as going back is kept: prepare first, then Forward on the channel.
            PrepareToSendReply();
            this.m_replyChannel.Forward();
        }
        #endregion

        #region Visual Studio designer-generated code

        /// <summary>
        /// When disposing is false, as on the finalizer path, only the base cleanup runs and the
        /// components container is left alone.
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
        /// Builds 18 labels: one hidden Label and 17 styled ones laid out as caption and value
        /// pairs. Captions sit at x 3, and values sit near x 102, right-aligned and anchored to the
        /// right edge so they follow the screen width. Rows are spaced about 18 pixels apart from y
        /// 82 to y 208, below the item label at y 40. The designer texts are only sample values,
        /// and OnLoad overwrites those on every labelled row. SuspendLayout and ResumeLayout(false)
        /// batch the changes so no layout runs part way through. Each SetChildIndex(…, 0) moves a
        /// control to the front, so the last control set ends up on top.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblDummy = new System.Windows.Forms.Label();
            this.m_lblQtyStock = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblQtySO_lbl = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblWhs_lbl = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblWhs = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblQtyPicklistProposal_lbl = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblQtyStock_lbl = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblQtySO = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblQtyPicklistProposal = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblQtyPO_lbl = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblQtyPO = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblNextReceiveDate_lbl = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblNextReceiveDate = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblFreeQty_lbl = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblFreeQty = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblItem = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblStandardLocation = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblStandardLocation_lbl = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblDummy
            // 
            this.m_lblDummy.Location = new System.Drawing.Point(0, 139);
            this.m_lblDummy.Name = "m_lblDummy";
            this.m_lblDummy.Size = new System.Drawing.Size(35, 13);
            this.m_lblDummy.TabIndex = 27;
            this.m_lblDummy.Visible = false;
            // 
            // m_lblQtyStock
            // 
            this.m_lblQtyStock.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQtyStock.LocalizationKey = null;
            this.m_lblQtyStock.Location = new System.Drawing.Point(102, 100);
            this.m_lblQtyStock.Name = "m_lblQtyStock";
            this.m_lblQtyStock.Size = new System.Drawing.Size(135, 18);
            this.m_lblQtyStock.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.OrderInfoPositiveNumeral;
            this.m_lblQtyStock.TabIndex = 30;
            this.m_lblQtyStock.Text = "10000";
            this.m_lblQtyStock.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblQtyStock.UseMnemonic = false;
            // 
            // m_lblQtySO_lbl
            // 
            this.m_lblQtySO_lbl.LocalizationKey = "";
            this.m_lblQtySO_lbl.Location = new System.Drawing.Point(3, 118);
            this.m_lblQtySO_lbl.Name = "m_lblQtySO_lbl";
            this.m_lblQtySO_lbl.Size = new System.Drawing.Size(185, 21);
            this.m_lblQtySO_lbl.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.OrderInfo;
            this.m_lblQtySO_lbl.TabIndex = 29;
            this.m_lblQtySO_lbl.Text = "# on sales order:";
            this.m_lblQtySO_lbl.UseMnemonic = false;
            // 
            // m_lblWhs_lbl
            // 
            this.m_lblWhs_lbl.LocalizationKey = "";
            this.m_lblWhs_lbl.Location = new System.Drawing.Point(3, 82);
            this.m_lblWhs_lbl.Name = "m_lblWhs_lbl";
            this.m_lblWhs_lbl.Size = new System.Drawing.Size(138, 18);
            this.m_lblWhs_lbl.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.OrderInfo;
            this.m_lblWhs_lbl.TabIndex = 31;
            this.m_lblWhs_lbl.Text = "Warehouse:";
            this.m_lblWhs_lbl.UseMnemonic = false;
            // 
            // m_lblWhs
            // 
            this.m_lblWhs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblWhs.LocalizationKey = null;
            this.m_lblWhs.Location = new System.Drawing.Point(99, 82);
            this.m_lblWhs.Name = "m_lblWhs";
            this.m_lblWhs.Size = new System.Drawing.Size(138, 18);
            this.m_lblWhs.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.OrderInfoPositiveNumeral;
            this.m_lblWhs.TabIndex = 32;
            this.m_lblWhs.Text = "Warehouse 1 (WH01)";
            this.m_lblWhs.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblWhs.UseMnemonic = false;
            // 
            // m_lblQtyPicklistProposal_lbl
            // 
            this.m_lblQtyPicklistProposal_lbl.LocalizationKey = "";
            this.m_lblQtyPicklistProposal_lbl.Location = new System.Drawing.Point(3, 136);
            this.m_lblQtyPicklistProposal_lbl.Name = "m_lblQtyPicklistProposal_lbl";
            this.m_lblQtyPicklistProposal_lbl.Size = new System.Drawing.Size(185, 18);
            this.m_lblQtyPicklistProposal_lbl.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.OrderInfo;
            this.m_lblQtyPicklistProposal_lbl.TabIndex = 33;
            this.m_lblQtyPicklistProposal_lbl.Text = "# picklist proposal:";
            this.m_lblQtyPicklistProposal_lbl.UseMnemonic = false;
            // 
            // m_lblQtyStock_lbl
            // 
            this.m_lblQtyStock_lbl.LocalizationKey = "";
            this.m_lblQtyStock_lbl.Location = new System.Drawing.Point(3, 100);
            this.m_lblQtyStock_lbl.Name = "m_lblQtyStock_lbl";
            this.m_lblQtyStock_lbl.Size = new System.Drawing.Size(164, 21);
            this.m_lblQtyStock_lbl.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.OrderInfo;
            this.m_lblQtyStock_lbl.TabIndex = 34;
            this.m_lblQtyStock_lbl.Text = "# in stock:";
            this.m_lblQtyStock_lbl.UseMnemonic = false;
            // 
            // m_lblQtySO
            // 
            this.m_lblQtySO.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQtySO.LocalizationKey = null;
            this.m_lblQtySO.Location = new System.Drawing.Point(102, 118);
            this.m_lblQtySO.Name = "m_lblQtySO";
            this.m_lblQtySO.Size = new System.Drawing.Size(135, 18);
            this.m_lblQtySO.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.OrderInfoPositiveNumeral;
            this.m_lblQtySO.TabIndex = 35;
            this.m_lblQtySO.Text = "10000";
            this.m_lblQtySO.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblQtySO.UseMnemonic = false;
            // 
            // m_lblQtyPicklistProposal
            // 
            this.m_lblQtyPicklistProposal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQtyPicklistProposal.LocalizationKey = null;
            this.m_lblQtyPicklistProposal.Location = new System.Drawing.Point(102, 136);
            this.m_lblQtyPicklistProposal.Name = "m_lblQtyPicklistProposal";
            this.m_lblQtyPicklistProposal.Size = new System.Drawing.Size(135, 18);
            this.m_lblQtyPicklistProposal.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.OrderInfoPositiveNumeral;
            this.m_lblQtyPicklistProposal.TabIndex = 36;
            this.m_lblQtyPicklistProposal.Text = "10000";
            this.m_lblQtyPicklistProposal.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblQtyPicklistProposal.UseMnemonic = false;
            // 
            // m_lblQtyPO_lbl
            // 
            this.m_lblQtyPO_lbl.LocalizationKey = "";
            this.m_lblQtyPO_lbl.Location = new System.Drawing.Point(3, 154);
            this.m_lblQtyPO_lbl.Name = "m_lblQtyPO_lbl";
            this.m_lblQtyPO_lbl.Size = new System.Drawing.Size(199, 18);
            this.m_lblQtyPO_lbl.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.OrderInfo;
            this.m_lblQtyPO_lbl.TabIndex = 37;
            this.m_lblQtyPO_lbl.Text = "# on purchase order:";
            this.m_lblQtyPO_lbl.UseMnemonic = false;
            // 
            // m_lblQtyPO
            // 
            this.m_lblQtyPO.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQtyPO.LocalizationKey = null;
            this.m_lblQtyPO.Location = new System.Drawing.Point(102, 154);
            this.m_lblQtyPO.Name = "m_lblQtyPO";
            this.m_lblQtyPO.Size = new System.Drawing.Size(135, 18);
            this.m_lblQtyPO.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.OrderInfoPositiveNumeral;
            this.m_lblQtyPO.TabIndex = 38;
            this.m_lblQtyPO.Text = "10000";
            this.m_lblQtyPO.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblQtyPO.UseMnemonic = false;
            // 
            // m_lblNextReceiveDate_lbl
            // 
            this.m_lblNextReceiveDate_lbl.LocalizationKey = "";
            this.m_lblNextReceiveDate_lbl.Location = new System.Drawing.Point(3, 172);
            this.m_lblNextReceiveDate_lbl.Name = "m_lblNextReceiveDate_lbl";
            this.m_lblNextReceiveDate_lbl.Size = new System.Drawing.Size(199, 16);
            this.m_lblNextReceiveDate_lbl.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.OrderInfo;
            this.m_lblNextReceiveDate_lbl.TabIndex = 39;
            this.m_lblNextReceiveDate_lbl.Text = "First due date:";
            this.m_lblNextReceiveDate_lbl.UseMnemonic = false;
            // 
            // m_lblNextReceiveDate
            // 
            this.m_lblNextReceiveDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblNextReceiveDate.LocalizationKey = null;
            this.m_lblNextReceiveDate.Location = new System.Drawing.Point(77, 172);
            this.m_lblNextReceiveDate.Name = "m_lblNextReceiveDate";
            this.m_lblNextReceiveDate.Size = new System.Drawing.Size(160, 18);
            this.m_lblNextReceiveDate.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.OrderInfoPositiveNumeral;
            this.m_lblNextReceiveDate.TabIndex = 40;
            this.m_lblNextReceiveDate.Text = "08/07/2016";
            this.m_lblNextReceiveDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblNextReceiveDate.UseMnemonic = false;
            // 
            // m_lblFreeQty_lbl
            // 
            this.m_lblFreeQty_lbl.LocalizationKey = "";
            this.m_lblFreeQty_lbl.Location = new System.Drawing.Point(3, 190);
            this.m_lblFreeQty_lbl.Name = "m_lblFreeQty_lbl";
            this.m_lblFreeQty_lbl.Size = new System.Drawing.Size(199, 18);
            this.m_lblFreeQty_lbl.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.OrderInfo;
            this.m_lblFreeQty_lbl.TabIndex = 41;
            this.m_lblFreeQty_lbl.Text = "Free quantity:";
            this.m_lblFreeQty_lbl.UseMnemonic = false;
            // 
            // m_lblFreeQty
            // 
            this.m_lblFreeQty.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblFreeQty.LocalizationKey = null;
            this.m_lblFreeQty.Location = new System.Drawing.Point(102, 190);
            this.m_lblFreeQty.Name = "m_lblFreeQty";
            this.m_lblFreeQty.Size = new System.Drawing.Size(135, 18);
            this.m_lblFreeQty.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.OrderInfoPositiveNumeral;
            this.m_lblFreeQty.TabIndex = 42;
            this.m_lblFreeQty.Text = "10000";
            this.m_lblFreeQty.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblFreeQty.UseMnemonic = false;
            // 
            // m_lblItem
            // 
            this.m_lblItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblItem.LocalizationKey = null;
            this.m_lblItem.Location = new System.Drawing.Point(0, 40);
            this.m_lblItem.Name = "m_lblItem";
            this.m_lblItem.Size = new System.Drawing.Size(240, 35);
            this.m_lblItem.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.OrderInfoPositiveNumeral;
            this.m_lblItem.TabIndex = 43;
            this.m_lblItem.Text = "Item Barcode - Item name, Item descr\r\nTest\r\n";
            this.m_lblItem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblItem.UseMnemonic = false;
            // 
            // m_lblStandardLocation
            // 
            this.m_lblStandardLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblStandardLocation.LocalizationKey = null;
            this.m_lblStandardLocation.Location = new System.Drawing.Point(102, 208);
            this.m_lblStandardLocation.Name = "m_lblStandardLocation";
            this.m_lblStandardLocation.Size = new System.Drawing.Size(135, 19);
            this.m_lblStandardLocation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.OrderInfoPositiveNumeral;
            this.m_lblStandardLocation.TabIndex = 45;
            this.m_lblStandardLocation.Text = "10000";
            this.m_lblStandardLocation.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblStandardLocation.UseMnemonic = false;
            // 
            // m_lblStandardLocation_lbl
            // 
            this.m_lblStandardLocation_lbl.LocalizationKey = "";
            this.m_lblStandardLocation_lbl.Location = new System.Drawing.Point(3, 208);
            this.m_lblStandardLocation_lbl.Name = "m_lblStandardLocation_lbl";
            this.m_lblStandardLocation_lbl.Size = new System.Drawing.Size(199, 19);
            this.m_lblStandardLocation_lbl.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.OrderInfo;
            this.m_lblStandardLocation_lbl.TabIndex = 44;
            this.m_lblStandardLocation_lbl.Text = "Standard location:";
            this.m_lblStandardLocation_lbl.UseMnemonic = false;
            // 
            // ShowGlobalInformationScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblStandardLocation);
            this.Controls.Add(this.m_lblStandardLocation_lbl);
            this.Controls.Add(this.m_lblItem);
            this.Controls.Add(this.m_lblFreeQty);
            this.Controls.Add(this.m_lblFreeQty_lbl);
            this.Controls.Add(this.m_lblNextReceiveDate);
            this.Controls.Add(this.m_lblNextReceiveDate_lbl);
            this.Controls.Add(this.m_lblQtyPO);
            this.Controls.Add(this.m_lblQtyPO_lbl);
            this.Controls.Add(this.m_lblQtyPicklistProposal);
            this.Controls.Add(this.m_lblQtySO);
            this.Controls.Add(this.m_lblQtyStock_lbl);
            this.Controls.Add(this.m_lblQtyPicklistProposal_lbl);
            this.Controls.Add(this.m_lblWhs);
            this.Controls.Add(this.m_lblWhs_lbl);
            this.Controls.Add(this.m_lblQtyStock);
            this.Controls.Add(this.m_lblQtySO_lbl);
            this.Controls.Add(this.m_lblDummy);
            this.Name = "ShowGlobalInformationScreen";
            this.Controls.SetChildIndex(this.m_lblDummy, 0);
            this.Controls.SetChildIndex(this.m_lblQtySO_lbl, 0);
            this.Controls.SetChildIndex(this.m_lblQtyStock, 0);
            this.Controls.SetChildIndex(this.m_lblWhs_lbl, 0);
            this.Controls.SetChildIndex(this.m_lblWhs, 0);
            this.Controls.SetChildIndex(this.m_lblQtyPicklistProposal_lbl, 0);
            this.Controls.SetChildIndex(this.m_lblQtyStock_lbl, 0);
            this.Controls.SetChildIndex(this.m_lblQtySO, 0);
            this.Controls.SetChildIndex(this.m_lblQtyPicklistProposal, 0);
            this.Controls.SetChildIndex(this.m_lblQtyPO_lbl, 0);
            this.Controls.SetChildIndex(this.m_lblQtyPO, 0);
            this.Controls.SetChildIndex(this.m_lblNextReceiveDate_lbl, 0);
            this.Controls.SetChildIndex(this.m_lblNextReceiveDate, 0);
            this.Controls.SetChildIndex(this.m_lblFreeQty_lbl, 0);
            this.Controls.SetChildIndex(this.m_lblFreeQty, 0);
            this.Controls.SetChildIndex(this.m_lblItem, 0);
            this.Controls.SetChildIndex(this.m_lblStandardLocation_lbl, 0);
            this.Controls.SetChildIndex(this.m_lblStandardLocation, 0);
            this.ResumeLayout(false);

        }

        #region Visual Studio Form Designer controls

        /// <summary>
        /// Each customization key is the field name without its "m_" prefix. Renaming a field
        /// without its key breaks that pairing.
        /// </summary>
        [ControlCustomization("lblDummy", false)]
        private System.Windows.Forms.Label m_lblDummy;
        [ControlCustomization("lblQtyStock", false)]
        private TransparentStyledLabel m_lblQtyStock;
        [ControlCustomization("lblQtySO_lbl", false)]
        private TransparentStyledLabel m_lblQtySO_lbl;
        [ControlCustomization("lblWhs_lbl", false)]
        private TransparentStyledLabel m_lblWhs_lbl;
        [ControlCustomization("lblWhs", false)]
        private TransparentStyledLabel m_lblWhs;
        [ControlCustomization("lblQtyPicklistProposal_lbl", false)]
        private TransparentStyledLabel m_lblQtyPicklistProposal_lbl;
        [ControlCustomization("lblQtyStock_lbl", false)]
        private TransparentStyledLabel m_lblQtyStock_lbl;
        [ControlCustomization("lblQtySO", false)]
        private TransparentStyledLabel m_lblQtySO;
        [ControlCustomization("lblQtyPicklistProposal", false)]
        private TransparentStyledLabel m_lblQtyPicklistProposal;
        [ControlCustomization("lblQtyPO_lbl", false)]
        private TransparentStyledLabel m_lblQtyPO_lbl;
        [ControlCustomization("lblQtyPO", false)]
        private TransparentStyledLabel m_lblQtyPO;
        [ControlCustomization("lblNextReceiveDate_lbl", false)]
        private TransparentStyledLabel m_lblNextReceiveDate_lbl;
        [ControlCustomization("lblNextReceiveDate", false)]
        private TransparentStyledLabel m_lblNextReceiveDate;
        [ControlCustomization("lblFreeQty_lbl", false)]
        private TransparentStyledLabel m_lblFreeQty_lbl;
        [ControlCustomization("lblFreeQty", false)]
        private TransparentStyledLabel m_lblFreeQty;
        [ControlCustomization("lblItem", false)]
        private TransparentStyledLabel m_lblItem;
        [ControlCustomization("lblStandardLocation", false)]
        private TransparentStyledLabel m_lblStandardLocation;
        [ControlCustomization("lblStandardLocation_lbl", false)]
        private TransparentStyledLabel m_lblStandardLocation_lbl;

        #endregion

        /// <summary>
        /// Checked for null in Dispose before it is disposed, and released only on the disposing
        /// path.
        /// </summary>
        private IContainer components;
        #endregion
    }
}
