/*
 * Displays one product's details in a fixed pocket-size panel built on StatusVisualizer. Callers
 * assign properties, and each setter stores its field and calls LoadLabelText. LoadLabelText turns
 * every stored value into label text, formatting amounts through FormattingHelper. The labels and
 * divider panels are created only in InitializeComponent, which the Init override calls, so all
 * setters depend on Init having run. The nullable customer price and item cost decide whether
 * their rows show text or stay blank. Dispose releases the component container before handing over
 * to the base class.
 */
namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    using Fensanix.Foundation.SlimScreen.Customization;
    using Fensanix.Foundation.Utilities;
    using Fensanix.Foundation.WinGui;
    using Fensanix.Foundation.WinGui.PocketSize;
    using FormattingHelper = Fensanix.Foundation.SlimScreen.WinGui.FormattingHelper;

    /// <summary>
    /// Panel showing a product's code, description, item count, price, optional customer price and
    /// item cost, and available stock. Every property setter stores its value and then rewrites all
    /// labels through LoadLabelText, so setting several properties in a row repaints the whole
    /// panel each time.
    /// </summary>
    public class ProductPriceVisualizer : StatusVisualizer
    {
        private string m_itemDescription;
        private string m_itemCode;
        /// <summary>
        /// Unit of measure. It reaches only the available-quantity label, where it is passed with
        /// the amount to BuildQuantity.
        /// </summary>
        private string m_uom;
        private string m_quantityAvailableLabelText;
        private double m_quantityAvailable;
        private string m_numberOfItemsLabelText;
        /// <summary>
        /// Starts at 1, so the count label shows "1" until NumberOfItems is set.
        /// </summary>
        private double m_numberOfItems = 1;
        private string m_priceLabelText;
        private double m_price;
        /// <summary>
        /// Each price row has its own currency field, so the price, customer price and item cost
        /// can show different currencies.
        /// </summary>
        private string m_currency;
        private string m_customerCurrency;
        private string m_itemCostCurrency;
        private string m_itemCostLabelText;
        /// <summary>
        /// Null blanks the item-cost row. Any value, zero included, makes the row show both its
        /// caption and its amount.
        /// </summary>
        private double? m_itemCost;
        private string m_customerPriceLabelText;
        /// <summary>
        /// Null blanks the customer-price row. Zero still counts as a price and is shown.
        /// </summary>
        private double? m_customerPrice;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Each label field carries a ControlCustomization attribute naming it by the field name
        /// without its "m_" prefix, with false as the second argument.
        /// </summary>
        [ControlCustomization("lblProductDescription", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblProductDescription;
        [ControlCustomization("lblQtyAvailableLabel", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblQtyAvailableLabel;
        [ControlCustomization("lblNumberOfItems", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblNumberOfItems;
        [ControlCustomization("lblQuantityAvailable", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblQuantityAvailable;
        [ControlCustomization("lblNumberOfItemsLabel", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblNumberOfItemsLabel;
        [ControlCustomization("lblPriceLabel", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblPriceLabel;
        [ControlCustomization("lblPrice", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblPrice;
        [ControlCustomization("lblCustomerPrice", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblCustomerPrice;
        [ControlCustomization("lblCustomerPriceLabel", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblCustomerPriceLabel;
        [ControlCustomization("lblItemCostLabel", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblItemCostLabel;
        [ControlCustomization("lblItemCost", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblItemCost;
        /// <summary>
        /// Both panels are 1 pixel high and 240 wide, drawn as grey divider lines. panel1 sits at y
        /// 69, between the item count and the price rows, and panel2 sits at y 126, above the stock
        /// row.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;

        /// <summary>
        /// Does no work, because the child controls are created in Init, not here.
        /// </summary>
        public ProductPriceVisualizer()
        {

        }

        /// <summary>
        /// The labels are created only in InitializeComponent, and every setter writes to them. A
        /// property set before Init has run would therefore reach null labels, so base.Init must
        /// come first and the controls must exist before any value is assigned.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            this.InitializeComponent();
        }

        /// <summary>
        /// Used only with Price in the main price label. The customer price and item cost use their
        /// own currency properties.
        /// </summary>
        public string Currency
        {
            get { return m_currency; }
            set
            {
                m_currency = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Read only while CustomerPrice is non-null, so a value set while the price is null has no
        /// visible effect until a price is assigned.
        /// </summary>
        public string CustomerCurrency
        {
            get { return m_customerCurrency; }
            set
            {
                m_customerCurrency = value;
                LoadLabelText();
            }
        }


        public string ItemCostCurrency
        {
            get { return m_itemCostCurrency; }
            set
            {
                m_itemCostCurrency = value;
                LoadLabelText();
            }
        }


        /// <summary>
        /// The caption text is copied to its label unchanged, with no formatting.
        /// </summary>
        public string QuantityAvailableLabelText
        {
            get { return m_quantityAvailableLabelText; }
            set
            {
                m_quantityAvailableLabelText = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Shown after a "#" prefix together with Uom, so Uom must also be set for the unit to
        /// appear in the text.
        /// </summary>
        public double QuantityAvailable
        {
            get { return m_quantityAvailable; }
            set
            {
                m_quantityAvailable = value;
                LoadLabelText();
            }
        }

        public string PriceLabelText
        {
            get { return m_priceLabelText; }
            set
            {
                m_priceLabelText = value;
                LoadLabelText();
            }
        }

        public double Price
        {
            get { return m_price; }
            set
            {
                m_price = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Only the null check decides whether the row is visible. CustomerPriceLabelText and
        /// CustomerCurrency are read only while this holds a value.
        /// </summary>
        public double? CustomerPrice
        {
            get { return m_customerPrice; }
            set
            {
                m_customerPrice = value;
                LoadLabelText();
            }
        }

        public string CustomerPriceLabelText
        {
            get { return m_customerPriceLabelText; }
            set
            {
                m_customerPriceLabelText = value;
                LoadLabelText();
            }
        }


        public string ItemCostLabelText
        {
            get { return m_itemCostLabelText; }
            set
            {
                m_itemCostLabelText = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Formatted with ItemCostCurrency and shown with ItemCostLabelText only while this is
        /// non-null.
        /// </summary>
        public double? ItemCost
        {
            get { return m_itemCost; }
            set
            {
                m_itemCost = value;
                LoadLabelText();
            }
        }


        /// <summary>
        /// Replaces the initial 1 with any value, including 0 or a negative number, because no
        /// range check is made.
        /// </summary>
        public double NumberOfItems
        {
            get { return m_numberOfItems; }
            set
            {
                m_numberOfItems = value;
                LoadLabelText();
            }
        }

        public string NumberOfItemsLabelText
        {
            get { return m_numberOfItemsLabelText; }
            set
            {
                m_numberOfItemsLabelText = value;
                LoadLabelText();
            }
        }

        public string ItemDescription
        {
            get { return m_itemDescription; }
            set
            {
                m_itemDescription = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Combined with ItemDescription into the title label, so changing either one rebuilds the
        /// whole title.
        /// </summary>
        public string ItemCode
        {
            get { return m_itemCode; }
            set
            {
                m_itemCode = value;
                LoadLabelText();
            }
        }

        public string Uom
        {
            get { return m_uom; }
            set
            {
                m_uom = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Rebuilds every label from the stored fields rather than only the changed one. This keeps
        /// the labels consistent whichever property changed last.
        /// </summary>
        protected override void LoadLabelText()
        {
            // The third argument to BuildItemDescription is always null here.
            this.m_lblProductDescription.Text = FormattingHelper.BuildItemDescription(m_itemCode, m_itemDescription, null);
            this.m_lblQtyAvailableLabel.Text = m_quantityAvailableLabelText;
            // The quantity text gets a "#" prefix ahead of the formatted amount and unit.
            this.m_lblQuantityAvailable.Text = "#" + FormattingHelper.BuildQuantity(m_quantityAvailable, m_uom, false);

            // Plain ToString uses the current culture, so 2.5 shows as "2,5" under a comma-decimal
            // culture.
            this.m_lblNumberOfItems.Text = m_numberOfItems.ToString();
            this.m_lblNumberOfItemsLabel.Text = m_numberOfItemsLabelText;

            this.m_lblPriceLabel.Text = m_priceLabelText;
            // Price is always shown, even when it is 0, because it is not nullable.
            this.m_lblPrice.Text = FormattingHelper.BuildPrice(m_price, m_currency);

            // Without a customer price, both the caption and the value are blanked so the row
            // shows nothing. The caption text stays in its field, so setting a price later brings
            // the row back with its caption.
            if (this.m_customerPrice != null)
            {
                this.m_lblCustomerPriceLabel.Text = m_customerPriceLabelText;
                // The cast cannot fail here because the null case goes to the else branch.
                this.m_lblCustomerPrice.Text = FormattingHelper.BuildPrice((double)m_customerPrice, m_customerCurrency);
            }
            else
            {
                this.m_lblCustomerPriceLabel.Text = "";
                this.m_lblCustomerPrice.Text = "";
            }

            // Item cost follows the same rule as customer price: a null cost clears both its
            // caption and its value.
            if (this.m_itemCost != null)
            {
                this.m_lblItemCostLabel.Text = m_itemCostLabelText;
                this.m_lblItemCost.Text = FormattingHelper.BuildPrice((double)m_itemCost, m_itemCostCurrency);
            }
            else
            {
                this.m_lblItemCostLabel.Text = "";
                this.m_lblItemCost.Text = "";
            }
        }

        /// <summary>
        /// The container is disposed only on an explicit dispose call (disposing is true) and only
        /// when it exists. base.Dispose runs in both cases, and it runs last.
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
        /// Creates eleven labels and two divider panels on a 240 by 150 surface. Captions are
        /// anchored bottom-left and values bottom-right with right-aligned text, while the
        /// description stretches on all four sides, so resizing widens the title and keeps the rows
        /// against the bottom edge. Sample texts such as "20" and "10,5€" stay visible until the
        /// first property setter calls LoadLabelText. SuspendLayout and ResumeLayout(false) hold
        /// layout until every control is added. Each SetChildIndex(..., 0) call moves its control
        /// to the front, so the last one, panel2, ends up on top.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblQtyAvailableLabel = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblProductDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblPriceLabel = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblNumberOfItemsLabel = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblNumberOfItems = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblPrice = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblQuantityAvailable = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblCustomerPrice = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblCustomerPriceLabel = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblItemCostLabel = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblItemCost = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // m_lblQtyAvailableLabel
            // 
            this.m_lblQtyAvailableLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_lblQtyAvailableLabel.LocalizationKey = null;
            this.m_lblQtyAvailableLabel.Location = new System.Drawing.Point(0, 129);
            this.m_lblQtyAvailableLabel.Name = "m_lblQtyAvailableLabel";
            this.m_lblQtyAvailableLabel.Size = new System.Drawing.Size(106, 20);
            this.m_lblQtyAvailableLabel.Style = TransparentLabelStyle.Label;
            this.m_lblQtyAvailableLabel.TabIndex = 0;
            this.m_lblQtyAvailableLabel.Text = "Available:";
            this.m_lblQtyAvailableLabel.UseMnemonic = false;
            // 
            // m_lblProductDescription
            // 
            this.m_lblProductDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_lblProductDescription.LocalizationKey = null;
            this.m_lblProductDescription.Location = new System.Drawing.Point(5, 2);
            this.m_lblProductDescription.Name = "m_lblProductDescription";
            this.m_lblProductDescription.Size = new System.Drawing.Size(235, 48);
            this.m_lblProductDescription.Style = TransparentLabelStyle.Title;
            this.m_lblProductDescription.TabIndex = 0;
            this.m_lblProductDescription.Text = "Product description Product description Product description Product description Product description Product description Product description ";
            this.m_lblProductDescription.UseMnemonic = false;
            // 
            // m_lblPriceLabel
            // 
            this.m_lblPriceLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_lblPriceLabel.LocalizationKey = null;
            this.m_lblPriceLabel.Location = new System.Drawing.Point(1, 73);
            this.m_lblPriceLabel.Name = "m_lblPriceLabel";
            this.m_lblPriceLabel.Size = new System.Drawing.Size(105, 17);
            this.m_lblPriceLabel.Style = TransparentLabelStyle.Label;
            this.m_lblPriceLabel.TabIndex = 0;
            this.m_lblPriceLabel.Text = "Price:";
            this.m_lblPriceLabel.UseMnemonic = false;
            // 
            // m_lblNumberOfItemsLabel
            // 
            this.m_lblNumberOfItemsLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_lblNumberOfItemsLabel.LocalizationKey = null;
            this.m_lblNumberOfItemsLabel.Location = new System.Drawing.Point(2, 50);
            this.m_lblNumberOfItemsLabel.Name = "m_lblNumberOfItemsLabel";
            this.m_lblNumberOfItemsLabel.Size = new System.Drawing.Size(104, 15);
            this.m_lblNumberOfItemsLabel.Style = TransparentLabelStyle.Label;
            this.m_lblNumberOfItemsLabel.TabIndex = 0;
            this.m_lblNumberOfItemsLabel.Text = "# Items:";
            this.m_lblNumberOfItemsLabel.UseMnemonic = false;
            // 
            // m_lblNumberOfItems
            // 
            this.m_lblNumberOfItems.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_lblNumberOfItems.LocalizationKey = null;
            this.m_lblNumberOfItems.Location = new System.Drawing.Point(114, 50);
            this.m_lblNumberOfItems.Name = "m_lblNumberOfItems";
            this.m_lblNumberOfItems.Size = new System.Drawing.Size(124, 15);
            this.m_lblNumberOfItems.Style = TransparentLabelStyle.Label;
            this.m_lblNumberOfItems.TabIndex = 0;
            this.m_lblNumberOfItems.Text = "20";
            this.m_lblNumberOfItems.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblNumberOfItems.UseMnemonic = false;
            // 
            // m_lblPrice
            // 
            this.m_lblPrice.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_lblPrice.LocalizationKey = null;
            this.m_lblPrice.Location = new System.Drawing.Point(138, 70);
            this.m_lblPrice.Name = "m_lblPrice";
            this.m_lblPrice.Size = new System.Drawing.Size(103, 20);
            this.m_lblPrice.Style = TransparentLabelStyle.Value;
            this.m_lblPrice.TabIndex = 15;
            this.m_lblPrice.Text = "10,5€";
            this.m_lblPrice.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblPrice.UseMnemonic = false;
            // 
            // m_lblQuantityAvailable
            // 
            this.m_lblQuantityAvailable.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_lblQuantityAvailable.LocalizationKey = null;
            this.m_lblQuantityAvailable.Location = new System.Drawing.Point(88, 128);
            this.m_lblQuantityAvailable.Name = "m_lblQuantityAvailable";
            this.m_lblQuantityAvailable.Size = new System.Drawing.Size(152, 26);
            this.m_lblQuantityAvailable.Style = TransparentLabelStyle.Value;
            this.m_lblQuantityAvailable.TabIndex = 15;
            this.m_lblQuantityAvailable.Text = "890 stuks";
            this.m_lblQuantityAvailable.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblQuantityAvailable.UseMnemonic = false;
            // 
            // m_lblCustomerPrice
            // 
            this.m_lblCustomerPrice.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_lblCustomerPrice.LocalizationKey = null;
            this.m_lblCustomerPrice.Location = new System.Drawing.Point(138, 87);
            this.m_lblCustomerPrice.Name = "m_lblCustomerPrice";
            this.m_lblCustomerPrice.Size = new System.Drawing.Size(103, 20);
            this.m_lblCustomerPrice.Style = TransparentLabelStyle.Value;
            this.m_lblCustomerPrice.TabIndex = 15;
            this.m_lblCustomerPrice.Text = "10,5€";
            this.m_lblCustomerPrice.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblCustomerPrice.UseMnemonic = false;
            // 
            // m_lblCustomerPriceLabel
            // 
            this.m_lblCustomerPriceLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_lblCustomerPriceLabel.LocalizationKey = null;
            this.m_lblCustomerPriceLabel.Location = new System.Drawing.Point(1, 90);
            this.m_lblCustomerPriceLabel.Name = "m_lblCustomerPriceLabel";
            this.m_lblCustomerPriceLabel.Size = new System.Drawing.Size(153, 17);
            this.m_lblCustomerPriceLabel.Style = TransparentLabelStyle.Label;
            this.m_lblCustomerPriceLabel.TabIndex = 0;
            this.m_lblCustomerPriceLabel.Text = "Customer price:";
            this.m_lblCustomerPriceLabel.UseMnemonic = false;
            // 
            // m_lblItemCostLabel
            // 
            this.m_lblItemCostLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_lblItemCostLabel.LocalizationKey = null;
            this.m_lblItemCostLabel.Location = new System.Drawing.Point(1, 106);
            this.m_lblItemCostLabel.Name = "m_lblItemCostLabel";
            this.m_lblItemCostLabel.Size = new System.Drawing.Size(141, 17);
            this.m_lblItemCostLabel.Style = TransparentLabelStyle.Label;
            this.m_lblItemCostLabel.TabIndex = 16;
            this.m_lblItemCostLabel.Text = "Item cost:";
            this.m_lblItemCostLabel.UseMnemonic = false;
            // 
            // m_lblItemCost
            // 
            this.m_lblItemCost.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_lblItemCost.LocalizationKey = null;
            this.m_lblItemCost.Location = new System.Drawing.Point(138, 103);
            this.m_lblItemCost.Name = "m_lblItemCost";
            this.m_lblItemCost.Size = new System.Drawing.Size(103, 20);
            this.m_lblItemCost.Style = TransparentLabelStyle.Value;
            this.m_lblItemCost.TabIndex = 17;
            this.m_lblItemCost.Text = "10,5€";
            this.m_lblItemCost.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblItemCost.UseMnemonic = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel1.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.panel1.Location = new System.Drawing.Point(0, 69);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 1);
            this.panel1.TabIndex = 18;
            // 
            // panel2
            // 
            this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel2.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.panel2.Location = new System.Drawing.Point(1, 126);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 1);
            this.panel2.TabIndex = 19;
            // 
            // ProductPriceVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_lblItemCostLabel);
            this.Controls.Add(this.m_lblItemCost);
            this.Controls.Add(this.m_lblQtyAvailableLabel);
            this.Controls.Add(this.m_lblProductDescription);
            this.Controls.Add(this.m_lblCustomerPriceLabel);
            this.Controls.Add(this.m_lblPriceLabel);
            this.Controls.Add(this.m_lblNumberOfItemsLabel);
            this.Controls.Add(this.m_lblCustomerPrice);
            this.Controls.Add(this.m_lblNumberOfItems);
            this.Controls.Add(this.m_lblPrice);
            this.Controls.Add(this.m_lblQuantityAvailable);
            this.Name = "ProductPriceVisualizer";
            this.Size = new System.Drawing.Size(240, 150);
            this.Controls.SetChildIndex(this.m_lblQuantityAvailable, 0);
            this.Controls.SetChildIndex(this.m_lblPrice, 0);
            this.Controls.SetChildIndex(this.m_lblNumberOfItems, 0);
            this.Controls.SetChildIndex(this.m_lblCustomerPrice, 0);
            this.Controls.SetChildIndex(this.m_lblNumberOfItemsLabel, 0);
            this.Controls.SetChildIndex(this.m_lblPriceLabel, 0);
            this.Controls.SetChildIndex(this.m_lblCustomerPriceLabel, 0);
            this.Controls.SetChildIndex(this.m_lblProductDescription, 0);
            this.Controls.SetChildIndex(this.m_lblQtyAvailableLabel, 0);
            this.Controls.SetChildIndex(this.m_lblItemCost, 0);
            this.Controls.SetChildIndex(this.m_lblItemCostLabel, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.panel2, 0);
            this.ResumeLayout(false);
        }
    }
}
