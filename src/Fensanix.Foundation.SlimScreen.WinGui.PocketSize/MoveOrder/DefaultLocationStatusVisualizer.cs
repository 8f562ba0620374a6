/*
 * Shows a default storage location as two stacked labels, with an optional stock row beneath them.
 * Its write-only properties put text straight into the labels. The Uom and stock setters store
 * their value and rebuild the stock text through SetLabelText, so these three can be set in any
 * order. The stock row is shown only while a current stock value is present, by resizing the third
 * row of the table layout.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.SlimScreen.Customization;
using TransparentLabelStyle = Fensanix.Foundation.WinGui.TransparentLabelStyle;


namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.MoveOrder
{
    public class DefaultLocationStatusVisualizer : StatusVisualizer
    {
        #region Private fields

        private string m_uom;
        /// <summary>
        /// Null means no current stock is known, and the stock row is then collapsed.
        /// </summary>
        private double? m_locationCurrentStock;
        /// <summary>
        /// The maximum is only shown when a current stock value is also present.
        /// </summary>
        private double? m_locationMaximumStock;

        private IContainer components = null;
        #endregion

        #region Controls

        [ControlCustomization("lblLabelDefaultLocation", false)]
        private TransparentStyledLabel m_lblLabelDefaultLocation;
        [ControlCustomization("lblDefaultLocation", false)]
        private TransparentStyledLabel m_lblDefaultLocation;
        private TableLayoutPanel m_tlp;
        private Panel m_pnl;
        [ControlCustomization("lblCurrentStock", false)]
        private TransparentStyledLabel m_lblCurrentStock;
        [ControlCustomization("lblCurrentStockLBL", false)]
        private TransparentStyledLabel m_lblCurrentStockLBL;


        #endregion

        #region Constructors
        public DefaultLocationStatusVisualizer()
            : base()
        {
            // SetLabelText uses m_tlp and the stock label, so InitializeComponent must already
            // have run through Init. Both stock values are null at this point, so the stock row
            // starts collapsed with empty text.
            SetLabelText();
        }
        #endregion

        #region Protected methods
        protected override void Init()
        {
            base.Init();
            InitializeComponent();
        }

        #endregion

        #region Public properties

        public string DefaultLocationLabel
        {
            set { m_lblLabelDefaultLocation.Text = value; }
        }
        public string DefaultLocation
        {
            set { m_lblDefaultLocation.Text = value; }
        }
        public string StockLabelText
        {
            set { m_lblCurrentStockLBL.Text = value; }
        }

        public string Uom
        {
            set
            {
                m_uom = value;

                SetLabelText();
            }
        }

        public double? LocationCurrentStock
        {
            set
            {
                m_locationCurrentStock = value;
                SetLabelText();
            }
        }

        public double? LocationMaximumStock
        {
            set
            {
                m_locationMaximumStock = value;
                SetLabelText();
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// With current 100, uom "pcs" and maximum 200, the text is BuildQuantity(100, "pcs")
        /// followed by "/" and BuildQuantity(200, null), so the maximum carries no unit. A maximum
        /// without a current value is ignored.
        /// </summary>
        private void SetLabelText()
        {
            if (m_locationCurrentStock.HasValue)
            {
                // Row 2 holds the stock panel. The designer gives it an absolute 16, and it is
                // widened to 20 whenever stock is shown.
                m_tlp.RowStyles[2].Height = 20;

                m_lblCurrentStock.Text = FormattingHelper.BuildQuantity(m_locationCurrentStock.Value, m_uom, false);
                if (m_locationMaximumStock.HasValue)
                {
                    m_lblCurrentStock.Text += "/" + FormattingHelper.BuildQuantity(m_locationMaximumStock.Value, null, false);
                }
            }
            else
            {
                m_lblCurrentStock.Text = "";

                // A height of 0 hides the stock panel, so both location label rows share the
                // table's height.
                m_tlp.RowStyles[2].Height = 0;
            }
        }

        #endregion

        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            m_lblLabelDefaultLocation = new TransparentStyledLabel();
            m_lblDefaultLocation = new TransparentStyledLabel();
            m_tlp = new TableLayoutPanel();
            m_pnl = new Panel();
            m_lblCurrentStock = new TransparentStyledLabel();
            m_lblCurrentStockLBL = new TransparentStyledLabel();
            m_tlp.SuspendLayout();
            m_pnl.SuspendLayout();
            SuspendLayout();
            // 
            // m_lblLabelDefaultLocation
            // 
            m_lblLabelDefaultLocation.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            m_lblLabelDefaultLocation.LocalizationKey = null;
            m_lblLabelDefaultLocation.Location = new Point(3, 0);
            m_lblLabelDefaultLocation.Name = "m_lblLabelDefaultLocation";
            m_lblLabelDefaultLocation.Size = new Size(234, 19);
            m_lblLabelDefaultLocation.Style = TransparentLabelStyle.NormalBlack;
            m_lblLabelDefaultLocation.TabIndex = 32;
            m_lblLabelDefaultLocation.Text = "Default Location";
            m_lblLabelDefaultLocation.TextAlign = ContentAlignment.TopCenter;
            m_lblLabelDefaultLocation.UseMnemonic = false;
            // 
            // m_lblDefaultLocation
            // 
            m_lblDefaultLocation.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            m_lblDefaultLocation.LocalizationKey = null;
            m_lblDefaultLocation.Location = new Point(3, 19);
            m_lblDefaultLocation.Name = "m_lblDefaultLocation";
            m_lblDefaultLocation.Size = new Size(234, 19);
            m_lblDefaultLocation.Style = TransparentLabelStyle.MediumBlue;
            m_lblDefaultLocation.TabIndex = 33;
            m_lblDefaultLocation.Text = "Default Location";
            m_lblDefaultLocation.TextAlign = ContentAlignment.TopCenter;
            m_lblDefaultLocation.UseMnemonic = false;
            // 
            // m_tlp
            // 
            m_tlp.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            m_tlp.ColumnCount = 1;
            m_tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            m_tlp.Controls.Add(m_lblLabelDefaultLocation, 0, 0);
            m_tlp.Controls.Add(m_lblDefaultLocation, 0, 1);
            m_tlp.Controls.Add(m_pnl, 0, 2);
            m_tlp.Location = new Point(0, 3);
            m_tlp.Margin = new Padding(0, 2, 0, 2);
            m_tlp.Name = "m_tlp";
            m_tlp.RowCount = 3;
            m_tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            m_tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            m_tlp.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
            m_tlp.Size = new Size(240, 54);
            m_tlp.TabIndex = 34;
            // 
            // m_pnl
            // 
            m_pnl.Controls.Add(m_lblCurrentStock);
            m_pnl.Controls.Add(m_lblCurrentStockLBL);
            m_pnl.Dock = DockStyle.Fill;
            m_pnl.Location = new Point(0, 38);
            m_pnl.Margin = new Padding(0);
            m_pnl.Name = "m_pnl";
            m_pnl.Size = new Size(240, 16);
            m_pnl.TabIndex = 34;
            // 
            // m_lblCurrentStock
            // 
            m_lblCurrentStock.LocalizationKey = null;
            m_lblCurrentStock.Location = new Point(60, 0);
            m_lblCurrentStock.Name = "m_lblCurrentStock";
            m_lblCurrentStock.Size = new Size(177, 18);
            m_lblCurrentStock.Style = TransparentLabelStyle.ExtraSmallNormalBlack;
            m_lblCurrentStock.TabIndex = 35;
            m_lblCurrentStock.Text = "100 pcs/200";
            m_lblCurrentStock.TextAlign = ContentAlignment.TopRight;
            m_lblCurrentStock.UseMnemonic = false;
            // 
            // m_lblCurrentStockLBL
            // 
            m_lblCurrentStockLBL.LocalizationKey = null;
            m_lblCurrentStockLBL.Location = new Point(4, 0);
            m_lblCurrentStockLBL.Name = "m_lblCurrentStockLBL";
            m_lblCurrentStockLBL.Size = new Size(73, 18);
            m_lblCurrentStockLBL.Style = TransparentLabelStyle.ExtraSmallNormalBlack;
            m_lblCurrentStockLBL.TabIndex = 34;
            m_lblCurrentStockLBL.Text = "Stock:";
            m_lblCurrentStockLBL.UseMnemonic = false;
            // 
            // DefaultLocationStatusVisualizer
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_tlp);
            Name = "DefaultLocationStatusVisualizer";
            Size = new Size(240, 60);
            Controls.SetChildIndex(m_tlp, 0);
            m_tlp.ResumeLayout(false);
            m_pnl.ResumeLayout(false);
            ResumeLayout(false);

        }

        #endregion
    }
}
