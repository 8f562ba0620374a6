/*
 * Displays one production order line: the item code and description, a large quantity and a
 * smaller quantity-at-input with an icon, plus an optional-line icon. Every data setter stores its
 * value and calls LoadLabelText, which rebuilds all three labels from the current fields, so
 * properties can be set in any order. InitializeComponent, run from Init, must create the labels
 * before any setter runs, or LoadLabelText dereferences null labels.
 */
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    public class ProductionOrderLineVisualizer : VisualizerBase
    {
        private string m_itemCode;
        private string m_itemDescription;
        private double m_quantity;
        private double m_quantityAtInput;
        private string m_uom;
        private int m_uomDecimals;
        private string m_isOptional;

        private System.ComponentModel.IContainer components;
        [ControlCustomization("lblProductDescription")] private Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblProductDescription;
        [ControlCustomization("lblQuantity")] private Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblQuantity;
        [ControlCustomization("lblQuantityAtInput")] private Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblQuantityAtInput;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Foundation.WinGui.PocketSize.PictureBox m_pbOptional;

        protected override void Init()
        {
            InitializeComponent();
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

        public string ItemDescription
        {
            get { return m_itemDescription; }
            set
            {
                m_itemDescription = value;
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

        public double QuantityAtInput
        {
            get { return m_quantityAtInput; }
            set
            {
                m_quantityAtInput = value;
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

        public int UomDecimals
        {
            get { return m_uomDecimals; }
            set
            {
                m_uomDecimals = value;
                LoadLabelText();
            }
        }

        public string IsOptional
        {
            get { return m_isOptional; }
            set
            {
                m_isOptional = value;
                // Only the exact string "Y" shows the icon; null, empty, "y" or anything else
                // hides it.
                m_pbOptional.Visible = m_isOptional == "Y";
            }
        }

        /// <summary>
        /// Builds a format with m_uomDecimals fixed decimals. For example, Uom "kg" with 2 decimals
        /// gives "{0:F2} kg", so 3.14159 shows "3.14 kg"; with no unit the literal '#' prefix gives
        /// "#3.14".
        /// </summary>
        protected override void LoadLabelText()
        {
            string uomFormat;
            if (string.IsNullOrEmpty(m_uom))
            {
                uomFormat = "#{0:F" + m_uomDecimals + "}";
            }
            else
            {
                uomFormat = "{0:F" + m_uomDecimals + "} " + m_uom;
            }
            m_lblProductDescription.Text = m_itemCode + " - " + m_itemDescription;
            // Only the required quantity goes through FormattingHelper.CeilingForDecimals. The
            // input quantity is formatted directly, so plain F rounding applies to it.
            m_lblQuantity.Text = string.Format(uomFormat, FormattingHelper.CeilingForDecimals(m_quantity, m_uomDecimals));
            m_lblQuantityAtInput.Text = string.Format(uomFormat, m_quantityAtInput);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out fixed pixel positions in a 177x65 area with AutoScaleMode None. The anchors
        /// keep the quantities at the right while the description stretches. LoadLabelText replaces
        /// the sample texts.
        /// </summary>
        private void InitializeComponent()
        {
            m_lblQuantityAtInput = new Foundation.WinGui.PocketSize.TransparentStyledLabel();
            m_lblProductDescription = new Foundation.WinGui.PocketSize.TransparentStyledLabel();
            m_lblQuantity = new Foundation.WinGui.PocketSize.TransparentStyledLabel();
            m_pbOptional = new Foundation.WinGui.PocketSize.PictureBox();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)m_pbOptional).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // m_lblQuantityAtInput
            // 
            m_lblQuantityAtInput.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_lblQuantityAtInput.LocalizationKey = null;
            m_lblQuantityAtInput.Location = new Point(80, 45);
            m_lblQuantityAtInput.Name = "m_lblQuantityAtInput";
            m_lblQuantityAtInput.Size = new Size(94, 20);
            m_lblQuantityAtInput.Style = Foundation.WinGui.TransparentLabelStyle.Small;
            m_lblQuantityAtInput.TabIndex = 16;
            m_lblQuantityAtInput.Text = "12345678";
            m_lblQuantityAtInput.TextAlign = ContentAlignment.MiddleRight;
            m_lblQuantityAtInput.UseMnemonic = false;
            // 
            // m_lblProductDescription
            // 
            m_lblProductDescription.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_lblProductDescription.LocalizationKey = null;
            m_lblProductDescription.Location = new Point(2, 14);
            m_lblProductDescription.Name = "m_lblProductDescription";
            m_lblProductDescription.Size = new Size(175, 36);
            m_lblProductDescription.Style = Foundation.WinGui.TransparentLabelStyle.Header;
            m_lblProductDescription.TabIndex = 0;
            m_lblProductDescription.Text = "Product description Product description Product description";
            m_lblProductDescription.UseMnemonic = false;
            // 
            // m_lblQuantity
            // 
            m_lblQuantity.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_lblQuantity.LocalizationKey = null;
            m_lblQuantity.Location = new Point(54, 0);
            m_lblQuantity.Name = "m_lblQuantity";
            m_lblQuantity.Size = new Size(123, 20);
            m_lblQuantity.Style = Foundation.WinGui.TransparentLabelStyle.Large;
            m_lblQuantity.TabIndex = 15;
            m_lblQuantity.Text = "12345678";
            m_lblQuantity.TextAlign = ContentAlignment.TopRight;
            m_lblQuantity.UseMnemonic = false;
            // 
            // m_pbOptional
            // 
            m_pbOptional.Image = Properties.Resources.cube_blue_add;
            m_pbOptional.LocalizationKey = null;
            m_pbOptional.Location = new Point(2, 0);
            m_pbOptional.Name = "m_pbOptional";
            m_pbOptional.Size = new Size(16, 16);
            m_pbOptional.TabIndex = 18;
            m_pbOptional.TabStop = false;
            m_pbOptional.Visible = false;
            // 
            // pictureBox1
            // 
            pictureBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            pictureBox1.Image = Properties.Resources.cubes;
            pictureBox1.Location = new Point(57, 46);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(16, 16);
            pictureBox1.TabIndex = 17;
            pictureBox1.TabStop = false;
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // ProductionOrderLineVisualizer
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_pbOptional);
            Controls.Add(pictureBox1);
            Controls.Add(m_lblQuantityAtInput);
            Controls.Add(m_lblProductDescription);
            Controls.Add(m_lblQuantity);
            Name = "ProductionOrderLineVisualizer";
            Size = new Size(177, 65);
            ((System.ComponentModel.ISupportInitialize)m_pbOptional).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
        }
    }
}
