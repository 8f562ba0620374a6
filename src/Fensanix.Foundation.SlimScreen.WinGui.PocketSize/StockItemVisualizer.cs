/*
 * Shows one stock item as a 190×125 panel built on a five-row, two-column table layout. Property
 * setters store values in fields. LoadLabelText then copies them into the labels, hides the icons
 * and labels that have no data, and collapses the SSCC rows to zero height. EndInit is the
 * ISupportInitialize route into LoadLabelText, and BeginInit does nothing. The BestBeforeDate
 * setter is the one setter that touches a control directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.WinGui;
using TransparentStyledLabel = Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Panel for one stock item. Property setters only store values, so call LoadLabelText (or
    /// EndInit) afterwards to show them.
    /// </summary>
    public class StockItemVisualizer : VisualizerBase, ISupportInitialize
    {
        #region private fields

        /// <summary>
        /// Backing values for the properties. Apart from the BestBeforeDate setter, changing them
        /// has no visible effect until LoadLabelText runs again.
        /// </summary>
        private String m_itemCode = null;
        private String m_itemBarcode = null;
        private String m_storageLocation = null;
        private String m_batchNumber = null;
        private String m_batchNumber2 = null;
        /// <summary>
        /// Not nullable, so an item that was never given a quantity still shows its default of
        /// zero.
        /// </summary>
        private double m_quantity;
        /// <summary>
        /// Null means there is no second-unit amount, and the quantity text ends after the first
        /// unit.
        /// </summary>
        private double? m_quantityUom2 = null;
        private String m_uom = null;
        private String m_uom2 = null;
        private String m_itemDescription = null;
        private String m_sscc = null;
        private DateTime? m_bestBeforeDate = null;               
        private String m_masterSSCC = null;
        #endregion

        #region constructor

        public StockItemVisualizer() : base()
        { 
        }

        #endregion

        #region properties

        /// <summary>
        /// Creates the child controls. The BestBeforeDate setter uses m_lblBestBeforeDate, so this
        /// must have run before that property is set.
        /// </summary>
        protected override void Init()
        {
            // The controls start out with sample texts such as "#10000" and "BATCH001". These stay
            // on screen until LoadLabelText overwrites them.
            InitializeComponent();
        }

        public String ItemCode
        {
            get
            {
                return m_itemCode;
            }
            set
            {
                m_itemCode = value;
            }
        }

        public String MasterSSCC
        {
            get
            {
                return m_masterSSCC;
            }
            set
            {
                m_masterSSCC = value;
            }
        }

        public String ItemBarcode
        {
            get
            {
                return m_itemBarcode;
            }
            set
            {
                m_itemBarcode = value;
            }
        }

        public String SSCC
        {
            get
            {
                return m_sscc;
            }
            set
            {
                m_sscc = value;
            }
        }

        public double Quantity
        {
            get
            {
                return m_quantity;
            }
            set
            {
                m_quantity = value;
            }
        }

        public double? QuantityUom2
        {
            get
            {
                return m_quantityUom2;
            }
            set
            {
                m_quantityUom2 = value;
            }
        }

        public String Uom
        {
            get
            {
                return m_uom;
            }
            set
            {
                m_uom = value;
            }
        }

        public String Uom2
        {
            get
            {
                return m_uom2;
            }
            set
            {
                m_uom2 = value;
            }
        }

        public String StorageLocation
        {
            get
            {
                return m_storageLocation;
            }
            set
            {
                m_storageLocation = value;
            }
        }

        public String BatchNumber
        {
            get
            {
                return m_batchNumber;
            }
            set
            {
                m_batchNumber = value;
            }
        }

		public String BatchNumber2
        {
            get
            {
				return m_batchNumber2;
            }
            set
            {
				m_batchNumber2 = value;
            }
        }

        public String ItemDescription
        {
            get
            {
                return m_itemDescription;
            }
            set
            {
                m_itemDescription = value;
            }
        }

        public DateTime? BestBeforeDate
        {
            get { return m_bestBeforeDate; }
            set
            {
                // The value is stored before the visibility is changed, so a later LoadLabelText
                // reads the same date that decided visibility here.
                m_bestBeforeDate = value;
                // This is the only place the best-before label's visibility is set. LoadLabelText
                // only fills in its text.
                if (m_bestBeforeDate.HasValue)
                {
                    this.m_lblBestBeforeDate.Visible = true;
                }
                else
                {
                    this.m_lblBestBeforeDate.Visible = false;
                }
            }
        }

        /// <summary>
        /// Shown in row 4, column 0, next to the best-before date panel in column 1.
        /// </summary>
        public string QualityStatus { get; set; }

        #endregion

        #region implementation

        /// <summary>
        /// Copies the stored values into the labels and hides the rows that have no data. Null or
        /// empty strings give empty labels.
        /// </summary>
        protected override void LoadLabelText()
        {
            this.m_lblLocation.Text = StorageLocation;
            this.m_lblItem.Text = ItemDescription;

            // Quantity is not nullable, so the first amount is always shown, even when it is zero.
            // The part after " / " appears only when QuantityUom2 has a value, and it uses Uom2 as
            // its unit.
            this.m_lblQuantity.Text = "#" + FormattingHelper.BuildQuantity(Quantity, this.Uom, false)
                + (m_quantityUom2 != null ? @" / " + FormattingHelper.BuildQuantity(m_quantityUom2.Value, this.m_uom2, false) : "");

            this.m_lblSSCC.Text = m_sscc;
            this.m_pbPallet.Visible = !string.IsNullOrEmpty(m_sscc);
            // Only when both batch values are null or empty is the label hidden. For example, "L7"
            // with an empty second batch gives "L7", and "L7" with "X2" gives "L7 - X2".
            if (string.IsNullOrEmpty(m_batchNumber2) && string.IsNullOrEmpty(m_batchNumber))
            {
                this.m_lblBatch.Visible = false;
            }
            else
            {
                this.m_lblBatch.Visible = true;
                // With both batches set, the text is "B1 - B2". With only the second one set, the
                // text starts with the " - " separator.
                this.m_lblBatch.Text = m_batchNumber + (string.IsNullOrEmpty(m_batchNumber2) ? "" : " - " + m_batchNumber2);
            }
            // ToShortDateString follows the current culture's short date pattern.
            this.m_lblBestBeforeDate.Text = m_bestBeforeDate.HasValue ? m_bestBeforeDate.Value.ToShortDateString() : string.Empty;
            // Row 4 is auto-sized and never collapsed, so a null status leaves an empty label in
            // column 0 while the best-before panel stays in column 1.
            this.m_lblQualityStatus.Text = this.QualityStatus;
            this.m_lblMasterSSCC.Text = m_masterSSCC;
            // This decides the final visibility of the pallet icon. The icon shows only when there
            // is an SSCC and no master SSCC.
            this.m_pbPallet.Visible = !string.IsNullOrEmpty(m_sscc) && string.IsNullOrEmpty(m_masterSSCC);
            // The master SSCC label gets no visibility change. When the master SSCC is empty, the
            // label is simply left with empty text and its row collapses below.
            this.m_pbMasterSSCC.Visible = !string.IsNullOrEmpty(m_masterSSCC);
            // Row 1 holds m_pnlMasterSSCC and row 2 holds m_pnlSSCC. Setting a row's height to 0
            // collapses it, and the percent-sized row 0 takes up the freed space.
            if (string.IsNullOrEmpty(m_masterSSCC))
            {
                // The indexes follow the order in which InitializeComponent added the row styles:
                // 0 is percent-sized, 1 and 2 are absolute 18, and 3 and 4 are auto-sized.
                m_tlpStockItem.RowStyles[1].Height = 0;
            }
            else
            {
                m_tlpStockItem.RowStyles[1].Height = 18;
            }
            if (string.IsNullOrEmpty(m_sscc))
            {
                // A row with data is set back to 18, so a collapsed row shows again on
                // later calls.
                m_tlpStockItem.RowStyles[2].Height = 0;
            }
            else
            {
                m_tlpStockItem.RowStyles[2].Height = 18;
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Dispose disposes this container only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// No code in this class touches the arrow and step icons after InitializeComponent, so
        /// they always keep their resource images.
        /// </summary>
        private System.Windows.Forms.PictureBox m_pbArrow;
        private System.Windows.Forms.PictureBox m_pbStep;
        [ControlCustomization("lblLocation", false)]
        private TransparentStyledLabel m_lblLocation;
        [ControlCustomization("lblItem", false)]
        private TransparentStyledLabel m_lblItem;
        [ControlCustomization("lblQuantity", false)]
        private TransparentStyledLabel m_lblQuantity;
        [ControlCustomization("lblSSCC", false)]
        private TransparentStyledLabel m_lblSSCC;
        /// <summary>
        /// Starts hidden. LoadLabelText turns it on only for an item that has an SSCC but no master
        /// SSCC.
        /// </summary>
        private System.Windows.Forms.PictureBox m_pbPallet;
        private System.Windows.Forms.Panel m_pnlDescription;
        private System.Windows.Forms.TableLayoutPanel m_tlpStockItem;
        [ControlCustomization("lblBestBeforeDate", false)]
        private TransparentStyledLabel m_lblBestBeforeDate;
        [ControlCustomization("lblBatch", false)]
        private TransparentStyledLabel m_lblBatch;
        /// <summary>
        /// The panel itself is never hidden. It disappears because LoadLabelText sets row 2's
        /// height to 0, and it takes both the SSCC label and the pallet icon with it.
        /// </summary>
        private System.Windows.Forms.Panel m_pnlSSCC;
        private System.Windows.Forms.Panel m_pnlMasterSSCC;
        [ControlCustomization("lblMasterSSCC", false)]
        private TransparentStyledLabel m_lblMasterSSCC;
        private System.Windows.Forms.PictureBox m_pbMasterSSCC;
        [ControlCustomization("lblQualityStatus", false)]
        private TransparentStyledLabel m_lblQualityStatus;
        /// <summary>
        /// Wrapping the best-before label in this panel keeps column 1 of row 4 filled even when
        /// the BestBeforeDate setter hides the label.
        /// </summary>
        private System.Windows.Forms.Panel m_pnlBBD;
        #endregion
        
        /// <summary>
        /// Base Control disposal also disposes the child controls added in InitializeComponent, so
        /// the labels and panels need no separate handling here.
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
        /// Layout is suspended while the controls are created and placed, then resumed without an
        /// immediate layout pass. Row 0 holds the description panel across both columns. Rows 1 and
        /// 2 hold the master SSCC and SSCC panels. Row 3 holds the batch label. Row 4 splits into
        /// quality status in column 0 and the 92-pixel best-before column 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblLocation = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblItem = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblQuantity = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblSSCC = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_pnlDescription = new System.Windows.Forms.Panel();
            this.m_pbArrow = new System.Windows.Forms.PictureBox();
            this.m_pbStep = new System.Windows.Forms.PictureBox();
            this.m_tlpStockItem = new System.Windows.Forms.TableLayoutPanel();
            this.m_pnlBBD = new System.Windows.Forms.Panel();
            this.m_lblBestBeforeDate = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();            
            this.m_lblBatch = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_pnlSSCC = new System.Windows.Forms.Panel();
            this.m_pbPallet = new System.Windows.Forms.PictureBox();
            this.m_pnlMasterSSCC = new System.Windows.Forms.Panel();
            this.m_lblMasterSSCC = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_pbMasterSSCC = new System.Windows.Forms.PictureBox();
            this.m_lblQualityStatus = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_pnlDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbStep)).BeginInit();
            this.m_tlpStockItem.SuspendLayout();
            this.m_pnlBBD.SuspendLayout();
            this.m_pnlSSCC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbPallet)).BeginInit();
            this.m_pnlMasterSSCC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbMasterSSCC)).BeginInit();
            this.SuspendLayout();
            // m_lblLocation
            this.m_lblLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblLocation.LocalizationKey = null;
            this.m_lblLocation.Location = new System.Drawing.Point(32, 0);
            this.m_lblLocation.Name = "m_lblLocation";
            this.m_lblLocation.Size = new System.Drawing.Size(158, 18);
            this.m_lblLocation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Lv1TransparentLabel;
            this.m_lblLocation.TabIndex = 16;
            this.m_lblLocation.Text = "Z1-A-032-D1";
            this.m_lblLocation.UseMnemonic = false;
            // m_lblItem
            this.m_lblItem.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblItem.LocalizationKey = null;
            this.m_lblItem.Location = new System.Drawing.Point(0, 26);
            this.m_lblItem.Name = "m_lblItem";
            this.m_lblItem.Size = new System.Drawing.Size(193, 27);
            this.m_lblItem.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.NormalTransparentLabel;
            this.m_lblItem.TabIndex = 17;
            this.m_lblItem.Text = "Product Description - Product Description ";
            this.m_lblItem.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblItem.UseMnemonic = false;
            // m_lblQuantity
            this.m_lblQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantity.LocalizationKey = null;
            this.m_lblQuantity.Location = new System.Drawing.Point(0, 14);
            this.m_lblQuantity.Name = "m_lblQuantity";
            this.m_lblQuantity.Size = new System.Drawing.Size(193, 18);
            this.m_lblQuantity.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Lv4TransparentLabelBold;
            this.m_lblQuantity.TabIndex = 18;
            this.m_lblQuantity.Text = "#10000";
            this.m_lblQuantity.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblQuantity.UseMnemonic = false;
            // m_lblSSCC
            this.m_lblSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblSSCC.LocalizationKey = null;
            this.m_lblSSCC.Location = new System.Drawing.Point(25, 1);
            this.m_lblSSCC.Name = "m_lblSSCC";
            this.m_lblSSCC.Size = new System.Drawing.Size(165, 18);
            this.m_lblSSCC.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Lv4TransparentLabelBold;
            this.m_lblSSCC.TabIndex = 18;
            this.m_lblSSCC.Text = "888888888888888888";
            this.m_lblSSCC.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblSSCC.UseMnemonic = false;
            // m_pnlDescription
            this.m_tlpStockItem.SetColumnSpan(this.m_pnlDescription, 2);
            this.m_pnlDescription.Controls.Add(this.m_lblQuantity);
            this.m_pnlDescription.Controls.Add(this.m_lblLocation);
            this.m_pnlDescription.Controls.Add(this.m_pbArrow);
            this.m_pnlDescription.Controls.Add(this.m_lblItem);
            this.m_pnlDescription.Controls.Add(this.m_pbStep);
            this.m_pnlDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlDescription.Location = new System.Drawing.Point(0, 0);
            this.m_pnlDescription.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlDescription.Name = "m_pnlDescription";
            this.m_pnlDescription.Size = new System.Drawing.Size(190, 53);
            this.m_pnlDescription.TabIndex = 19;
            // m_pbArrow
			this.m_pbArrow.BackgroundImageLayout = ImageLayout.Zoom;
            this.m_pbArrow.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.FromToArrow;
            this.m_pbArrow.InitialImage = null;
            this.m_pbArrow.Location = new System.Drawing.Point(19, 2);
            this.m_pbArrow.Name = "m_pbArrow";
            this.m_pbArrow.Size = new System.Drawing.Size(21, 18);
            this.m_pbArrow.TabIndex = 15;
            this.m_pbArrow.TabStop = false;
            // m_pbStep
			this.m_pbStep.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.step;
            this.m_pbStep.BackgroundImageLayout = ImageLayout.Zoom;
            this.m_pbStep.InitialImage = null;
            this.m_pbStep.Location = new System.Drawing.Point(0, 2);
            this.m_pbStep.Name = "m_pbStep";
            this.m_pbStep.Size = new System.Drawing.Size(19, 18);
            this.m_pbStep.TabIndex = 14;
            this.m_pbStep.TabStop = false;
            // m_tlpStockItem
            this.m_tlpStockItem.ColumnCount = 2;
            this.m_tlpStockItem.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpStockItem.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 92F));
            this.m_tlpStockItem.Controls.Add(this.m_pnlBBD, 1, 4);
            this.m_tlpStockItem.Controls.Add(this.m_pnlDescription, 0, 0);
            this.m_tlpStockItem.Controls.Add(this.m_lblBatch, 0, 3);
            this.m_tlpStockItem.Controls.Add(this.m_pnlSSCC, 0, 2);
            this.m_tlpStockItem.Controls.Add(this.m_pnlMasterSSCC, 0, 1);
            this.m_tlpStockItem.Controls.Add(this.m_lblQualityStatus, 0, 4);
            this.m_tlpStockItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tlpStockItem.Location = new System.Drawing.Point(0, 0);
            this.m_tlpStockItem.Margin = new System.Windows.Forms.Padding(0);
            this.m_tlpStockItem.Name = "m_tlpStockItem";
            this.m_tlpStockItem.RowCount = 5;
            this.m_tlpStockItem.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpStockItem.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.m_tlpStockItem.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.m_tlpStockItem.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlpStockItem.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlpStockItem.Size = new System.Drawing.Size(190, 125);
            this.m_tlpStockItem.TabIndex = 20;
            // m_pnlBBD
            this.m_pnlBBD.Controls.Add(this.m_lblBestBeforeDate);
            this.m_pnlBBD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlBBD.Location = new System.Drawing.Point(98, 107);
            this.m_pnlBBD.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlBBD.Name = "m_pnlBBD";
            this.m_pnlBBD.Size = new System.Drawing.Size(92, 18);
            this.m_pnlBBD.TabIndex = 25;
            // m_lblBestBeforeDate
            this.m_lblBestBeforeDate.LocalizationKey = null;
            this.m_lblBestBeforeDate.Location = new System.Drawing.Point(-3, -1);
            this.m_lblBestBeforeDate.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblBestBeforeDate.Name = "m_lblBestBeforeDate";
            this.m_lblBestBeforeDate.Size = new System.Drawing.Size(97, 15);
            this.m_lblBestBeforeDate.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Lv5TransparentLabel;
            this.m_lblBestBeforeDate.TabIndex = 21;
            this.m_lblBestBeforeDate.Text = "88-May-8888";
            this.m_lblBestBeforeDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblBestBeforeDate.UseMnemonic = false;
            // m_lblBatch
            this.m_tlpStockItem.SetColumnSpan(this.m_lblBatch, 2);
            this.m_lblBatch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblBatch.LocalizationKey = null;
            this.m_lblBatch.Location = new System.Drawing.Point(3, 89);
            this.m_lblBatch.Margin = new System.Windows.Forms.Padding(3, 0, 3, 2);
            this.m_lblBatch.Name = "m_lblBatch";
            this.m_lblBatch.Size = new System.Drawing.Size(184, 16);
            this.m_lblBatch.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Lv5TransparentLabel;
            this.m_lblBatch.TabIndex = 21;
            this.m_lblBatch.Text = "BATCH001";
            this.m_lblBatch.UseMnemonic = false;
            // m_pnlSSCC
            this.m_tlpStockItem.SetColumnSpan(this.m_pnlSSCC, 2);
            this.m_pnlSSCC.Controls.Add(this.m_lblSSCC);
            this.m_pnlSSCC.Controls.Add(this.m_pbPallet);
            this.m_pnlSSCC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlSSCC.Location = new System.Drawing.Point(0, 71);
            this.m_pnlSSCC.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlSSCC.Name = "m_pnlSSCC";
            this.m_pnlSSCC.Size = new System.Drawing.Size(190, 18);
            this.m_pnlSSCC.TabIndex = 22;
            // m_pbPallet
            this.m_pbPallet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_pbPallet.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.package;
            this.m_pbPallet.BackgroundImageLayout = ImageLayout.Zoom;
            this.m_pbPallet.InitialImage = null;
            this.m_pbPallet.Location = new System.Drawing.Point(0, -2);
            this.m_pbPallet.Name = "m_pbPallet";
            this.m_pbPallet.Size = new System.Drawing.Size(19, 18);
            this.m_pbPallet.TabIndex = 14;
            this.m_pbPallet.TabStop = false;
            this.m_pbPallet.Visible = false;
            // m_pnlMasterSSCC
            this.m_tlpStockItem.SetColumnSpan(this.m_pnlMasterSSCC, 2);
            this.m_pnlMasterSSCC.Controls.Add(this.m_lblMasterSSCC);
            this.m_pnlMasterSSCC.Controls.Add(this.m_pbMasterSSCC);
            this.m_pnlMasterSSCC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlMasterSSCC.Location = new System.Drawing.Point(0, 53);
            this.m_pnlMasterSSCC.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlMasterSSCC.Name = "m_pnlMasterSSCC";
            this.m_pnlMasterSSCC.Size = new System.Drawing.Size(190, 18);
            this.m_pnlMasterSSCC.TabIndex = 23;
            // m_lblMasterSSCC
            this.m_lblMasterSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblMasterSSCC.LocalizationKey = null;
            this.m_lblMasterSSCC.Location = new System.Drawing.Point(24, 0);
            this.m_lblMasterSSCC.Name = "m_lblMasterSSCC";
            this.m_lblMasterSSCC.Size = new System.Drawing.Size(163, 18);
            this.m_lblMasterSSCC.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Lv4TransparentLabelBold;
            this.m_lblMasterSSCC.TabIndex = 18;
            this.m_lblMasterSSCC.Text = "888888888888888888";
            this.m_lblMasterSSCC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblMasterSSCC.UseMnemonic = false;
            // m_pbMasterSSCC
            this.m_pbMasterSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_pbMasterSSCC.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.package;
            this.m_pbMasterSSCC.BackgroundImageLayout = ImageLayout.Zoom;
            this.m_pbMasterSSCC.InitialImage = null;
            this.m_pbMasterSSCC.Location = new System.Drawing.Point(0, -2);
            this.m_pbMasterSSCC.Name = "m_pbMasterSSCC";
            this.m_pbMasterSSCC.Size = new System.Drawing.Size(19, 18);
            this.m_pbMasterSSCC.TabIndex = 14;
            this.m_pbMasterSSCC.TabStop = false;
            this.m_pbMasterSSCC.Visible = false;
            // m_lblQualityStatus
			this.m_lblQualityStatus.Dock = DockStyle.Fill;
            this.m_lblQualityStatus.LocalizationKey = null;
            this.m_lblQualityStatus.Location = new System.Drawing.Point(3, 107);
            this.m_lblQualityStatus.Margin = new System.Windows.Forms.Padding(3, 0, 3, 2);
            this.m_lblQualityStatus.Name = "m_lblQualityStatus";
            this.m_lblQualityStatus.Size = new System.Drawing.Size(92, 16);
            this.m_lblQualityStatus.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Lv5TransparentLabel;
            this.m_lblQualityStatus.TabIndex = 24;
            this.m_lblQualityStatus.Text = "Released";
            this.m_lblQualityStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblQualityStatus.UseMnemonic = false;
            // StockItemVisualizer
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlpStockItem);
            this.Name = "StockItemVisualizer";
            this.Size = new System.Drawing.Size(190, 125);
            this.m_pnlDescription.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbStep)).EndInit();
            this.m_tlpStockItem.ResumeLayout(false);
            this.m_pnlBBD.ResumeLayout(false);
            this.m_pnlSSCC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbPallet)).EndInit();
            this.m_pnlMasterSSCC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbMasterSSCC)).EndInit();
            this.ResumeLayout(false);

        }
        #region ISupportInitialize Members

        /// <summary>
        /// Does nothing, so values set after it just build up in the fields until EndInit calls
        /// LoadLabelText.
        /// </summary>
        public void BeginInit()
        {
        }

        /// <summary>
        /// Fills the labels once the values set between BeginInit and EndInit are in place.
        /// </summary>
        public void EndInit()
        {
            // Works the same without a matching BeginInit, and each call reloads all labels from
            // the current field values.
            LoadLabelText();
        }

        #endregion
    }
}
