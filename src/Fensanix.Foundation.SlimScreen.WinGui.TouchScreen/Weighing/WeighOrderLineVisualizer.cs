/*
 * A touch-screen control that shows one weighing line as five labels. Every property setter stores
 * its value in a field and then calls LoadLabelText, which rewrites all five label texts from
 * those fields and three localized prefix strings. The labels are built by InitializeComponent,
 * which the Init override calls, and LoadLabelText writes to them directly, so they must exist
 * before any property is set.
 */
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TransparentLabelStyle = Fensanix.Foundation.WinGui.TransparentLabelStyle;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Weighing
{
    /// <summary>
    /// Shows one weighing line: the weigh order and line number, the production order, two item
    /// descriptions and remaining versus total quantity.
    /// </summary>
    public class WeighOrderLineVisualizer : VisualizerBase
    {
        int m_weighOrderLineNumber;
        double m_qantityToWeigh;
        double m_totalQuantity;
        string m_lineItemDescription;
        string m_lineItemCode;
        string m_prodItemDescription;
        string m_prodOrderNumber;
        string m_weighOrderNumber;
        string m_uom;
        int m_decimals;
        IContainer components;

        /// <summary>
        /// The constructor builds nothing; the labels and layout come from InitializeComponent
        /// through Init.
        /// </summary>
        public WeighOrderLineVisualizer()
        {
        }

        protected override void Init()
        {
            // Creates the five labels and sets the control to 788 by 121 pixels.
            InitializeComponent();
        }

        /// <summary>
        /// Shown after the slash in the weigh order label. It stays 0 until set, so the text ends
        /// in "/0" before then.
        /// </summary>
        public int WeighOrderLineNumber
        {
            get { return m_weighOrderLineNumber; }
            set
            {
                m_weighOrderLineNumber = value;
                // Each setter rebuilds every label, including three resource lookups, so assigning
                // all properties costs one full redraw per property.
                LoadLabelText();
            }
        }

        /// <summary>
        /// Remaining quantity: the first number in the quantities label, before the slash.
        /// </summary>
        public double QantityToWeigh
        {
            get { return m_qantityToWeigh; }
            set
            {
                m_qantityToWeigh = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Total quantity: the second number in the quantities label, after the slash.
        /// </summary>
        public double TotalQuantity
        {
            get { return m_totalQuantity; }
            set
            {
                m_totalQuantity = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Shown as it is, right-aligned, in the third row at y 57.
        /// </summary>
        public string LineItemDescription
        {
            get { return m_lineItemDescription; }
            set
            {
                m_lineItemDescription = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Shown as it is, left-aligned, in the second row at y 27.
        /// </summary>
        public string ProdItemDescription
        {
            get { return m_prodItemDescription; }
            set
            {
                m_prodItemDescription = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Appended after the localized production text in the top-left label.
        /// </summary>
        public string ProdOrderNumber
        {
            get { return m_prodOrderNumber; }
            set
            {
                m_prodOrderNumber = value;
                LoadLabelText();
            }
        }

        public string WeighOrderNumber
        {
            get { return m_weighOrderNumber; }
            set
            {
                m_weighOrderNumber = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Written as the last word of the quantities label, after a space.
        /// </summary>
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
        /// Stays 0 until set and is passed unchanged as the precision argument for both quantities.
        /// </summary>
        public int Decimals
        {
            get { return m_decimals; }
            set
            {
                m_decimals = value;
                // Decimals applies to both quantities, so remaining and total always share the
                // same precision.
                LoadLabelText();
            }
        }

        public string LineItemCode
        {
            get { return m_lineItemCode; }
            set
            {
                m_lineItemCode = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Overwrites every label text from the fields, so designer placeholders such as "1234567"
        /// last only until the first call.
        /// </summary>
        protected override void LoadLabelText()
        {
            // Texts are fetched on every call, so a changed resource value appears at the next
            // property set. The labels used below exist only after Init has run.
            string productionText = Localizer.GUILocalizer.ResourceStore.GetValue<string>("LBL_TEXT_PRODUCTION");
            string weighOrderText = Localizer.GUILocalizer.ResourceStore.GetValue<string>("LBL_TEXT_WEIGH_ORDER");
            string toDoText = Localizer.GUILocalizer.ResourceStore.GetValue<string>("LBL_TEXT_TO_DO");
            m_lblWeighOrderNumber.Text = weighOrderText + " " + m_weighOrderNumber + "/" + m_weighOrderLineNumber.ToString();
            // A null production order leaves only the production text and a trailing space.
            m_lblProdOrderNumber.Text = productionText + " " + m_prodOrderNumber;
            m_lblLineItemDescription.Text = m_lineItemDescription;
            m_lblProdItemDescription.Text = m_prodItemDescription;
            // Reads "<to-do text> <remaining>/<total> <uom>"; both numbers go through the same
            // FormatQuantity call, and an unset Uom adds nothing after the space.
            m_lblQuantities.Text = toDoText + " "
                + Fensanix.Foundation.Utilities.FormattingHelper.FormatQuantity(m_qantityToWeigh, Decimals, null, "---")
                + "/"
                + Fensanix.Foundation.Utilities.FormattingHelper.FormatQuantity(m_totalQuantity, Decimals, null, "---")
                + " " + Uom;
        }

        /// <summary>
        /// Returns the current height, 121 as designed, so it follows any resize and is not
        /// measured from the text.
        /// </summary>
        public int PreferredHeight
        {
            get { return Height; }
        }

        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on the Dispose() path, where disposing is true, and
            // never from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class is disposed on both paths, after the components.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fixed pixel layout without auto-scaling: the two order labels share the top row (x 0–306
        /// and 402–788), and the description and quantity rows are stacked below.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblProdOrderNumber = new TransparentStyledLabel();
            this.m_lblWeighOrderNumber = new TransparentStyledLabel();
            this.m_lblProdItemDescription = new TransparentStyledLabel();
            this.m_lblLineItemDescription = new TransparentStyledLabel();
            this.m_lblQuantities = new TransparentStyledLabel();
            this.SuspendLayout();
            // m_lblProdOrderNumber
            this.m_lblProdOrderNumber.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.m_lblProdOrderNumber.LocalizationKey = null;
            this.m_lblProdOrderNumber.Location = new Point(0, 0);
            this.m_lblProdOrderNumber.Name = "m_lblProdOrderNumber";
            this.m_lblProdOrderNumber.Size = new Size(306, 27);
            this.m_lblProdOrderNumber.Style = TransparentLabelStyle.LARGE_INLINE;
            this.m_lblProdOrderNumber.TabIndex = 1;
            this.m_lblProdOrderNumber.Text = "Production order number";
            this.m_lblProdOrderNumber.UseMnemonic = false;
            // m_lblWeighOrderNumber
            this.m_lblWeighOrderNumber.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.m_lblWeighOrderNumber.LocalizationKey = null;
            this.m_lblWeighOrderNumber.Location = new Point(402, 0);
            this.m_lblWeighOrderNumber.Name = "m_lblWeighOrderNumber";
            this.m_lblWeighOrderNumber.Size = new Size(386, 30);
            this.m_lblWeighOrderNumber.Style = TransparentLabelStyle.LARGE_INLINE;
            this.m_lblWeighOrderNumber.TabIndex = 1;
            this.m_lblWeighOrderNumber.Text = "1234567";
            this.m_lblWeighOrderNumber.TextAlign = ContentAlignment.TopRight;
            this.m_lblWeighOrderNumber.UseMnemonic = false;
            // m_lblProdItemDescription
            this.m_lblProdItemDescription.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.m_lblProdItemDescription.LocalizationKey = null;
            this.m_lblProdItemDescription.Location = new Point(0, 27);
            this.m_lblProdItemDescription.Name = "m_lblProdItemDescription";
            this.m_lblProdItemDescription.Size = new Size(788, 30);
            this.m_lblProdItemDescription.Style = TransparentLabelStyle.NORMAL;
            this.m_lblProdItemDescription.TabIndex = 2;
            this.m_lblProdItemDescription.Text = "Item description";
            this.m_lblProdItemDescription.UseMnemonic = false;
            // m_lblLineItemDescription
            this.m_lblLineItemDescription.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.m_lblLineItemDescription.LocalizationKey = null;
            this.m_lblLineItemDescription.Location = new Point(0, 57);
            this.m_lblLineItemDescription.Name = "m_lblLineItemDescription";
            this.m_lblLineItemDescription.Size = new Size(788, 30);
            this.m_lblLineItemDescription.Style = TransparentLabelStyle.NORMAL;
            this.m_lblLineItemDescription.TabIndex = 3;
            this.m_lblLineItemDescription.Text = "Line item description";
            this.m_lblLineItemDescription.TextAlign = ContentAlignment.TopRight;
            this.m_lblLineItemDescription.UseMnemonic = false;
            // m_lblQuantities
            this.m_lblQuantities.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.m_lblQuantities.LocalizationKey = null;
            this.m_lblQuantities.Location = new Point(-3, 87);
            this.m_lblQuantities.Name = "m_lblQuantities";
            this.m_lblQuantities.Size = new Size(788, 30);
            this.m_lblQuantities.Style = TransparentLabelStyle.NORMAL;
            this.m_lblQuantities.TabIndex = 5;
            this.m_lblQuantities.Text = "Quantities Remaining/Total";
            this.m_lblQuantities.TextAlign = ContentAlignment.TopRight;
            this.m_lblQuantities.UseMnemonic = false;
            // WeighOrderLineVisualizer
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.m_lblQuantities);
            this.Controls.Add(this.m_lblLineItemDescription);
            this.Controls.Add(this.m_lblProdItemDescription);
            this.Controls.Add(this.m_lblWeighOrderNumber);
            this.Controls.Add(this.m_lblProdOrderNumber);
            this.Name = "WeighOrderLineVisualizer";
            this.Size = new Size(788, 121);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Each label field is null until InitializeComponent assigns it. Each carries a
        /// ControlCustomization attribute whose name is the field name without its m_ prefix, and
        /// every one passes false.
        /// </summary>
        [ControlCustomization("lblProdOrderNumber", false)]
        TransparentStyledLabel m_lblProdOrderNumber;
        [ControlCustomization("lblWeighOrderNumber", false)]
        TransparentStyledLabel m_lblWeighOrderNumber;
        [ControlCustomization("lblProdItemDescription", false)]
        TransparentStyledLabel m_lblProdItemDescription;
        [ControlCustomization("lblLineItemDescription", false)]
        TransparentStyledLabel m_lblLineItemDescription;
        [ControlCustomization("lblQuantities", false)]
        TransparentStyledLabel m_lblQuantities;
    }
}
