/*
 * Shows one storage location as a small card of three labels: a location description, a warehouse
 * line and a free-stock quantity. Each public property stores its string and at once rebuilds only
 * the label it feeds. Properties can therefore be set in any order, and each label reflects
 * whatever has been set so far.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.WinGui.PocketSize;
using Label = System.Windows.Forms.Label;
using Fensanix.Foundation.SlimScreen.Customization;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    public class LocationVisualizer : VisualizerBase
    {
        string m_code;
        string m_name;
        string m_whsName = null;
        string m_whsCode = null;
        string m_actualFreeQty = null;
        string m_quantityUoM = null;

        private System.ComponentModel.IContainer components = null;
        [ControlCustomization("lblLocationDescription", false)]
        private TransparentStyledLabel m_lblLocationDescription;
        [ControlCustomization("lblWhs", false)]
        private TransparentStyledLabel m_lblWhs;
        [ControlCustomization("lblStockInfo", false)]
        private TransparentStyledLabel m_lblStockInfo;

        public LocationVisualizer() : base()
        {
        }
        
        protected override void Init()
        {
            InitializeComponent();
        }
        
        public string Code
        {
            get { return m_code; }
            set { m_code = value; this.LoadLabelText(); }
        }

        public string LocationName
        {
            get { return m_name; }
            set { m_name = value; this.LoadLabelText(); }
        }

        public string WhsCode
        {
            get { return m_whsCode; }
            set { m_whsCode = value; this.LoadWhsLabelText(); }
        }

        public string WhsName
        {
            get { return m_whsName; }
            set { m_whsName = value; this.LoadWhsLabelText(); }
        }

        protected override void LoadLabelText()
        {
            // The name is shown after the code only when it differs: code "A1" and name "A1" give
            // "A1", name "Shelf" gives "A1, Shelf", and a null name with code "A1" gives "A1, ".
            if (m_code != m_name)
            { 
                m_lblLocationDescription.Text = m_code + ", " + m_name;
            }
            else
            {
                m_lblLocationDescription.Text = m_code;
            }
        }

        private void LoadWhsLabelText()
        {
            // Nulls format as empty, so name "Main" with code "01" gives "Main(01)", and a code
            // alone gives "(01)".
            m_lblWhs.Text = string.Format("{0}({1})", m_whsName, m_whsCode);
        }

        public string ActualFreeQuantity
        {
            get { return m_actualFreeQty; }
            set { m_actualFreeQty = value; this.LoadQuantityLabelText(); }
        }

        public string UoM
        {
            get { return m_quantityUoM; }
            set { m_quantityUoM = value; this.LoadQuantityLabelText(); }
        }

        private void LoadQuantityLabelText()
        {
            m_lblStockInfo.Text = FormattingHelper.BuildQuantity(Convert.ToDouble(m_actualFreeQty), m_quantityUoM, false);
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
        /// The stock and warehouse labels are anchored to the bottom and right-aligned, so on
        /// resize they stay on the lower edge while the description label grows.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblLocationDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblWhs = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblStockInfo = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblLocationDescription
            // 
            this.m_lblLocationDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblLocationDescription.LocalizationKey = null;
            this.m_lblLocationDescription.Location = new System.Drawing.Point(0, 0);
            this.m_lblLocationDescription.Name = "m_lblLocationDescription";
            this.m_lblLocationDescription.Size = new System.Drawing.Size(177, 35);
            this.m_lblLocationDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Normal;
            this.m_lblLocationDescription.TabIndex = 1;
            this.m_lblLocationDescription.Text = "Code - Location Description";
            this.m_lblLocationDescription.UseMnemonic = false;
            // 
            // m_lblWhs
            // 
            this.m_lblWhs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblWhs.LocalizationKey = null;
            this.m_lblWhs.Location = new System.Drawing.Point(0, 33);
            this.m_lblWhs.Name = "m_lblWhs";
            this.m_lblWhs.Size = new System.Drawing.Size(177, 17);
            this.m_lblWhs.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Small;
            this.m_lblWhs.TabIndex = 2;
            this.m_lblWhs.Text = "Code - Location Description";
            this.m_lblWhs.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblWhs.UseMnemonic = false;
            // 
            // m_lblStockInfo
            // 
            this.m_lblStockInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblStockInfo.LocalizationKey = null;
            this.m_lblStockInfo.Location = new System.Drawing.Point(0, 18);
            this.m_lblStockInfo.Name = "m_lblStockInfo";
            this.m_lblStockInfo.Size = new System.Drawing.Size(177, 17);
            this.m_lblStockInfo.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Normal;
            this.m_lblStockInfo.TabIndex = 3;
            this.m_lblStockInfo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblStockInfo.UseMnemonic = false;
            // 
            // LocationVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblStockInfo);
            this.Controls.Add(this.m_lblWhs);
            this.Controls.Add(this.m_lblLocationDescription);
            this.Name = "LocationVisualizer";
            this.Size = new System.Drawing.Size(177, 52);
            this.ResumeLayout(false);
        }
    }
}
