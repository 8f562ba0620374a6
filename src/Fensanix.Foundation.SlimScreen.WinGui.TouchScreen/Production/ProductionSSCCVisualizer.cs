/*
 * Shows one SSCC entry as three stacked labels: the SSCC with its optional location, the item, and
 * the quantity with its unit. Every property setter stores its value and then rebuilds all three
 * label texts through LoadLabelText, so the labels follow the latest field values. The labels are
 * created only in InitializeComponent, which Init calls, so setting a property before Init has run
 * reaches labels that are still null.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    /// <summary>
    /// Shows one SSCC that can be consumed for production: the SSCC and its location, the item, and
    /// the quantity in its unit of measure, rounded to the unit's decimals.
    /// </summary>
    public class ProductionSSCCVisualizer : VisualizerBase
    {
        private string m_sscc;
        private string m_locationCode;
        private string m_itemCode;
        private string m_itemName;
        private double m_quantity;
        private string m_uom;
        /// <summary>
        /// Decimals passed with the quantity to RoundSAPDecimal; it stays 0 until set.
        /// </summary>
        private int m_uomDecimals;

        private IContainer components = null;
        [ControlCustomization("lblSSCC", false)]
        private TransparentStyledLabel m_lblSSCC;
        [ControlCustomization("lblItem", false)]
        private TransparentStyledLabel m_lblItem;
        [ControlCustomization("lblQuantity", false)]
        private TransparentStyledLabel m_lblQuantity;

        protected override void Init()
        {
            InitializeComponent();
        }

        public string SSCC
        {
            get { return m_sscc; }
            set { m_sscc = value; LoadLabelText(); }
        }

        public string LocationCode
        {
            get { return m_locationCode; }
            set { m_locationCode = value; LoadLabelText(); }
        }

        public string ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; LoadLabelText(); }
        }

        public string ItemName
        {
            get { return m_itemName; }
            set { m_itemName = value; LoadLabelText(); }
        }

        public double Quantity
        {
            get { return m_quantity; }
            set { m_quantity = value; LoadLabelText(); }
        }

        public string Uom
        {
            get { return m_uom; }
            set { m_uom = value; LoadLabelText(); }
        }

        public int UomDecimals
        {
            get { return m_uomDecimals; }
            set { m_uomDecimals = value; LoadLabelText(); }
        }

        /// <summary>
        /// "SSCC (location)", "item code - item name" and "#quantity uom".
        /// </summary>
        protected override void LoadLabelText()
        {
            // A null or empty location shows the SSCC alone. Otherwise SSCC "S1" with location
            // "L2" shows "S1 (L2)".
            m_lblSSCC.Text = string.IsNullOrEmpty(m_locationCode) ? m_sscc : string.Format("{0} ({1})", m_sscc, m_locationCode);
            m_lblItem.Text = Fensanix.Foundation.Utilities.FormattingHelper.BuildItemDescription(m_itemCode, m_itemName);
            // RoundSAPDecimal receives the quantity and UomDecimals, and the result is formatted
            // before the "#" prefix is added.
            m_lblQuantity.Text = "#" + FormattingHelper.BuildQuantity(Fensanix.Foundation.Utilities.FormattingHelper.RoundSAPDecimal(m_quantity, m_uomDecimals), m_uom);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls added later dock first. m_lblSSCC therefore takes the top 30 pixels, m_lblItem
        /// the next 30, and the quantity label fills the remaining 30 of the 90.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblSSCC = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblItem = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblQuantity = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.SuspendLayout();
            this.m_lblSSCC.Dock = DockStyle.Top;
            this.m_lblSSCC.Name = "m_lblSSCC";
            this.m_lblSSCC.Size = new System.Drawing.Size(500, 30);
            this.m_lblSSCC.UseMnemonic = false;
            this.m_lblItem.Dock = DockStyle.Top;
            this.m_lblItem.Name = "m_lblItem";
            this.m_lblItem.Size = new System.Drawing.Size(500, 30);
            this.m_lblItem.UseMnemonic = false;
            this.m_lblQuantity.Dock = DockStyle.Fill;
            this.m_lblQuantity.Name = "m_lblQuantity";
            this.m_lblQuantity.UseMnemonic = false;
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.m_lblQuantity);
            this.Controls.Add(this.m_lblItem);
            this.Controls.Add(this.m_lblSSCC);
            this.Name = "ProductionSSCCVisualizer";
            this.Size = new System.Drawing.Size(500, 90);
            this.ResumeLayout(false);
        }
    }
}
