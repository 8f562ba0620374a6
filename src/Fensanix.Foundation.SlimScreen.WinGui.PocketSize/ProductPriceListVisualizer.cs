/*
 * A list-item control shows a product's description, quantity and price in three styled labels.
 * Each display property setter stores its value and rebuilds all three labels through
 * LoadLabelText. The base class calls Init, which creates the labels, so the labels must exist
 * before any display property is set.
 */
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.PocketSize;
using Label = Fensanix.Foundation.WinGui.PocketSize.Label;
using TransparentLabelStyle = Fensanix.Foundation.WinGui.TransparentLabelStyle;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    public class ProductPriceListVisualizer : VisualizerBase
    {
        protected override void Init()
        {
           // The labels are created only here; a setter that runs before this would call
           // LoadLabelText with the labels still null.
           InitializeComponent();
        }

        private string m_itemDescription;
        private string m_itemCode;
        private string m_uom;
        private double m_quantity;
        private double m_price;
        private string m_currency;
        /// <summary>
        /// InternalKey is stored for the caller only: no label shows it, and setting it does not
        /// redraw.
        /// </summary>
        private int m_internalKey;

        private System.ComponentModel.IContainer components;

        public ProductPriceListVisualizer()
            : base()
        {
        }

        public int InternalKey
        {
            get { return m_internalKey; }
            set { m_internalKey = value; }
        }

        /// <summary>
        /// Each display setter rebuilds all three labels, so fields that have not been set yet
        /// appear with their defaults, null or 0.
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

        public double Quantity
        {
            get { return m_quantity; }
            set
            {
                m_quantity = value;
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

        public string ItemDescription
        {
            get { return m_itemDescription; }
            set
            {
                m_itemDescription = value;
                LoadLabelText();
            }
        }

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

        protected override void LoadLabelText()
        {
            // Item code and description are combined into one label, and the price is built with
            // its currency.
            this.m_lblProductDescription.Text = FormattingHelper.BuildItemDescription(m_itemCode, m_itemDescription);
            // The quantity text gets a leading "#" ahead of the amount formatted with its unit.
            this.m_lblQuantity.Text = "#" + FormattingHelper.BuildQuantity(m_quantity, m_uom, false);
            this.m_lblPrice.Text = FormattingHelper.BuildPrice(m_price, m_currency);
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The description label is anchored on all sides and grows with the control, while the
        /// quantity and price labels stay pinned to the bottom left and bottom right corners.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblProductDescription = new TransparentStyledLabel();
            this.m_lblPrice = new TransparentStyledLabel();
            this.m_lblQuantity = new TransparentStyledLabel();
            this.SuspendLayout();
            //
            // m_lblProductDescription
            //
            this.m_lblProductDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                                                                          | System.Windows.Forms.AnchorStyles.Left)
                                                                                         | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblProductDescription.LocalizationKey = null;
            this.m_lblProductDescription.Location = new System.Drawing.Point(0, -1);
            this.m_lblProductDescription.Name = "m_lblProductDescription";
            this.m_lblProductDescription.Size = new System.Drawing.Size(168, 51);
            this.m_lblProductDescription.Style = TransparentLabelStyle.ElementTextBig;
            this.m_lblProductDescription.TabIndex = 0;
            this.m_lblProductDescription.Text = "Product description Product description Product description Product description";
            this.m_lblProductDescription.UseMnemonic = false;
            //
            // m_lblPrice
            //
            this.m_lblPrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblPrice.LocalizationKey = null;
            this.m_lblPrice.Location = new System.Drawing.Point(72, 45);
            this.m_lblPrice.Name = "m_lblPrice";
            this.m_lblPrice.Size = new System.Drawing.Size(99, 20);
            this.m_lblPrice.Style = TransparentLabelStyle.ElementTextTransparentSmall;
            this.m_lblPrice.TabIndex = 15;
            this.m_lblPrice.Text = "10,5€";
            this.m_lblPrice.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblPrice.UseMnemonic = false;
            //
            // m_lblQuantity
            //
            this.m_lblQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblQuantity.LocalizationKey = null;
            this.m_lblQuantity.Location = new System.Drawing.Point(2, 45);
            this.m_lblQuantity.Name = "m_lblQuantity";
            this.m_lblQuantity.Size = new System.Drawing.Size(103, 20);
            this.m_lblQuantity.Style = TransparentLabelStyle.ElementTextTransparentSmall;
            this.m_lblQuantity.TabIndex = 15;
            this.m_lblQuantity.Text = "890 stuks";
            this.m_lblQuantity.UseMnemonic = false;
            //
            // SalesOrderLineVisualizer
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblProductDescription);
            this.Controls.Add(this.m_lblPrice);
            this.Controls.Add(this.m_lblQuantity);
            this.Name = "SalesOrderLineVisualizer";
            this.Size = new System.Drawing.Size(171, 65);
            this.ResumeLayout(false);
        }

        [ControlCustomization("lblProductDescription", false)]
        private TransparentStyledLabel m_lblProductDescription;

        [ControlCustomization("lblQuantity", false)]
        private TransparentStyledLabel m_lblQuantity;

        [ControlCustomization("lblPrice", false)]
        private TransparentStyledLabel m_lblPrice;

        #endregion
    }
}
