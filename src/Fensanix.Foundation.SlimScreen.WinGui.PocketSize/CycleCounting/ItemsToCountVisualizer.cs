/*
 * Shows one item to count on a handheld tile: description, quantity with an optional second unit,
 * batch text, SSCC and master SSCC rows, and an optional location row. The properties only store
 * values. LoadLabelText, run by EndInit, copies those values into the labels, picks the arrow
 * image from the sign of the quantity, toggles the pallet icons and collapses empty rows of
 * m_tlpMain. Init builds the controls through InitializeComponent, and LoadLabelText needs them to
 * exist. The static S_showLocationCode is read on every load and is shared by all tiles.
 */
#region

using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.Utilities;

#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.CycleCounting
{
    /// <summary>
    /// Handheld tile for one item to count. Call EndInit or LoadLabelText after setting the
    /// properties, because the labels are filled only there.
    /// </summary>
    public class ItemsToCountVisualizer : VisualizerBase, ISupportInitialize
    {
        #region Fields

        /// <summary>
        /// Only whether this is null matters here, not its value: it selects which arrow scheme
        /// LoadLabelText uses.
        /// </summary>
        private int? m_internalKey;
        /// <summary>
        /// Its sign picks the arrow image, and it is formatted with m_uom for the quantity label.
        /// </summary>
        private double m_quantity;
        /// <summary>
        /// Null means no second unit is shown, even when m_uom2 is set.
        /// </summary>
        private double? m_quantityUom2;

        private string m_itemDescription;
        /// <summary>
        /// Holds the Item Code indexed in the grid.
        /// </summary>
        private string m_itemCode;

        /// <summary>
        /// Holds the UOM indexed in the grid.
        /// </summary>
        private string m_uom;

        private string m_uom2;
        /// <summary>
        /// Holds the Batch Number indexed in the grid.
        /// </summary>
        private string m_batchNumber;

        /// <summary>
        /// Passed with m_batchNumber and m_bestBefore to FormattingHelper.BuildBatchDescription,
        /// which builds the batch label text.
        /// </summary>
        private string m_batchNumber2;
        /// <summary>
        /// Holds the BB Date indexed in the grid.
        /// </summary>
        private DateTime? m_bestBefore;
        /// <summary>
        /// Null or empty collapses row 2 and hides the plain pallet icon.
        /// </summary>
        private string m_sscc;
        /// <summary>
        /// A non-empty value keeps row 1 open, shows the master pallet icon and hides the plain
        /// pallet icon.
        /// </summary>
        private string m_masterSSCC;

        /// <summary>
        /// Shared by every tile. LoadLabelText only ever shows the location row, so setting this
        /// back to false does not hide rows already shown.
        /// </summary>
        public static bool S_showLocationCode = false;

        #endregion Fields

        public ItemsToCountVisualizer()
            : base()
        {
        }

        #region Form Methods

        /// <summary>
        /// Creates every control that LoadLabelText writes to, so it has to run before any label
        /// load.
        /// </summary>
        protected override void Init()
        {
            InitializeComponent();
        }
        #endregion Form Methods

        #region Properties

        /// <summary>
        /// Each setter below only stores its value. Nothing on screen changes until LoadLabelText
        /// runs again.
        /// </summary>
        public int? InternalKey
        {
            get { return m_internalKey; }
            set { m_internalKey = value; }
        }
        public string ItemDescription
        {
            get { return m_itemDescription; }
            set { m_itemDescription = value; }
        }

        public string ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }

        public string Uom
        {
            get { return m_uom; }
            set { m_uom = value; }
        }

        public string Uom2
        {
            get { return m_uom2; }
            set { m_uom2 = value; }
        }

        public string SSCC
        {
            get { return m_sscc; }
            set { m_sscc = value; }
        }

        public string MasterSSCC
        {
            get { return m_masterSSCC; }
            set { m_masterSSCC = value; }
        }

        public string BatchNumber
        {
            get { return m_batchNumber; }
            set { m_batchNumber = value; }
        }

        public string BatchNumber2
        {
            get { return m_batchNumber2; }
            set { m_batchNumber2 = value; }
        }

        public DateTime? BestBeforeDate
        {
            get { return m_bestBefore; }
            set { m_bestBefore = value; }
        }

        public double Quantity
        {
            get { return m_quantity; }
            set
            {
                m_quantity = value;
            }
        }

        public double? QuantityUom2
        {
            get { return m_quantityUom2; }
            set { m_quantityUom2 = value; }
        }

        /// <summary>
        /// Shown only when S_showLocationCode is true at the time LoadLabelText runs.
        /// </summary>
        public string LocationCode
        {
            get;
            set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies the fields into the labels and collapses empty rows. Rows in m_tlpMain: 0 item
        /// and quantity, 1 master SSCC, 2 SSCC, 3 location.
        /// </summary>
        protected override void LoadLabelText()
        {
            // When the flag is false, the location panel and label keep their current visibility.
            // The designer starts both hidden.
            if (S_showLocationCode)
            {
                m_pnlLocation.Visible = true;
                m_lblLocation.Visible = true;
                m_lblLocation.Text = LocationCode;
            }

            // With an internal key the arrow shows the sign of the adjustment: -3 gives red down,
            // 5 gives green up, 0 gives no image.
            if (m_internalKey != null)
            {
                if (m_quantity < 0)
                    m_pbQuantityType.Image = Properties.Resources.nav_down_right_red;
                else if (m_quantity > 0)
                    m_pbQuantityType.Image = Properties.Resources.nav_up_right_green;
                else
                    m_pbQuantityType.Image = null;
            }
            else
            {
                // Without an internal key only a positive quantity gets an arrow (blue up). Zero
                // or negative shows none.
                m_pbQuantityType.Image = (m_quantity > 0 ? Properties.Resources.nav_up_blue : null);
            }

            m_lblProductDescription.Text = FormattingHelper.BuildItemDescription(m_itemCode, m_itemDescription);
            // Text is assigned here rather than appended, so the " / " suffix below does not build
            // up over repeated loads.
            m_lblQuantityToPick.Text = FormattingHelper.BuildQuantity(m_quantity, m_uom, false);

            // The second unit is added only when QuantityUom2 has a value, after " / ". A second
            // unit with no quantity is never shown.
            if (m_quantityUom2 != null)
            {
                m_lblQuantityToPick.Text += " / " + FormattingHelper.BuildQuantity(m_quantityUom2.Value, m_uom2, false);
            }

            m_lblBatchDescription.Text = FormattingHelper.BuildBatchDescription(m_batchNumber, m_batchNumber2, m_bestBefore);
            // Raw strings are shown unformatted, and a null value leaves the label empty.
            m_lblSSCC.Text = m_sscc;
            m_lblMasterSSCC.Text = m_masterSSCC;
            // The pallet icon appears only for a plain pallet. With both SSCC and MasterSSCC set,
            // only the master pallet icon is visible.
            m_pbPallet.Visible = !string.IsNullOrEmpty(m_sscc) && string.IsNullOrEmpty(m_masterSSCC);
            // Depends on the master SSCC alone, whatever m_sscc holds.
            m_pbMasterPallet.Visible = !string.IsNullOrEmpty(m_masterSSCC);

            // Rows 1 and 2 start at 18 px. A row without data is set to 0 and a row with data back
            // to 18, so a collapsed row shows again on later calls.
            if (String.IsNullOrEmpty(m_masterSSCC))
            {
                m_tlpMain.RowStyles[1].Height = 0;
            }
            else
            {
                m_tlpMain.RowStyles[1].Height = 18;
            }

            if (String.IsNullOrEmpty(m_sscc))
            {
                m_tlpMain.RowStyles[2].Height = 0; ;
            }
            else
            {
                m_tlpMain.RowStyles[2].Height = 18;
            }
        }

        /// <summary>
        /// Nothing is deferred between BeginInit and EndInit, because the setters only store values
        /// anyway.
        /// </summary>
        public void BeginInit()
        {

        }

        /// <summary>
        /// Refreshes the labels once initialization ends, so property values set during
        /// BeginInit/EndInit appear together.
        /// </summary>
        public void EndInit()
        {
            LoadLabelText();
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components;
        [ControlCustomization("lblProductDescription", false)]
        private TransparentStyledLabel m_lblProductDescription;
        [ControlCustomization("lblQuantityToPick", false)]
        private TransparentStyledLabel m_lblQuantityToPick;
        [ControlCustomization("lblBatchDescription", false)]
        private TransparentStyledLabel m_lblBatchDescription;
        [ControlCustomization("lblSSCC", false)]
        private TransparentStyledLabel m_lblSSCC;
        private System.Windows.Forms.PictureBox m_pbPallet;
        private System.Windows.Forms.Panel m_pnlMain;
        private System.Windows.Forms.TableLayoutPanel m_tlpMain;
        private System.Windows.Forms.Panel m_pnlSSCC;
        private System.Windows.Forms.Panel m_pnlMasterSSCC;
        [ControlCustomization("lblMasterSSCC", false)]
        private TransparentStyledLabel m_lblMasterSSCC;
        private System.Windows.Forms.PictureBox m_pbMasterPallet;
        private TransparentStyledLabel m_lblLocation;
        private Panel m_pnlLocation;
        private Fensanix.Foundation.WinGui.PocketSize.PictureBox m_pbQuantityType;

        /// <summary>
        /// Frees the components container when it exists, then lets the base class dispose the
        /// child controls.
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
        /// Layout is suspended on each container while the controls are built and added, and
        /// resumed in the same order at the end. The tile is 120 px high. Rows 1 and 2 are fixed at
        /// 18 px each, and row 3 autosizes to the 18 px location panel. Row 0, at 100 percent, gets
        /// the rest: 120 - 18 - 18 - 18 = 66, which is m_pnlMain's height. When LoadLabelText sets
        /// a row to 0, row 0 takes the freed height.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblProductDescription = new TransparentStyledLabel();
            this.m_lblQuantityToPick = new TransparentStyledLabel();
            this.m_lblBatchDescription = new TransparentStyledLabel();
            this.m_lblSSCC = new TransparentStyledLabel();
            this.m_pnlMain = new System.Windows.Forms.Panel();
            this.m_pbQuantityType = new Fensanix.Foundation.WinGui.PocketSize.PictureBox();
            this.m_lblLocation = new TransparentStyledLabel();
            this.m_tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.m_pnlLocation = new System.Windows.Forms.Panel();
            this.m_pnlSSCC = new System.Windows.Forms.Panel();
            this.m_pbPallet = new System.Windows.Forms.PictureBox();
            this.m_pnlMasterSSCC = new System.Windows.Forms.Panel();
            this.m_lblMasterSSCC = new TransparentStyledLabel();
            this.m_pbMasterPallet = new System.Windows.Forms.PictureBox();
            this.m_pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbQuantityType)).BeginInit();
            this.m_tlpMain.SuspendLayout();
            this.m_pnlLocation.SuspendLayout();
            this.m_pnlSSCC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbPallet)).BeginInit();
            this.m_pnlMasterSSCC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbMasterPallet)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblProductDescription
            // 
            this.m_lblProductDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblProductDescription.LocalizationKey = null;
            this.m_lblProductDescription.Location = new System.Drawing.Point(-1, 17);
            this.m_lblProductDescription.Name = "m_lblProductDescription";
            this.m_lblProductDescription.Size = new System.Drawing.Size(188, 19);
            this.m_lblProductDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Strong;
            this.m_lblProductDescription.TabIndex = 0;
            this.m_lblProductDescription.Text = "Product description\r\n Product description\r\n Product description";
            this.m_lblProductDescription.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblProductDescription.UseMnemonic = false;
            // 
            // m_lblQuantityToPick
            // 
            this.m_lblQuantityToPick.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantityToPick.LocalizationKey = null;
            this.m_lblQuantityToPick.Location = new System.Drawing.Point(12, 0);
            this.m_lblQuantityToPick.Name = "m_lblQuantityToPick";
            this.m_lblQuantityToPick.Size = new System.Drawing.Size(178, 22);
            this.m_lblQuantityToPick.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Indentified;
            this.m_lblQuantityToPick.TabIndex = 0;
            this.m_lblQuantityToPick.Text = "100";
            this.m_lblQuantityToPick.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_lblQuantityToPick.UseMnemonic = false;
            // 
            // m_lblBatchDescription
            // 
            this.m_lblBatchDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblBatchDescription.LocalizationKey = null;
            this.m_lblBatchDescription.Location = new System.Drawing.Point(-1, 33);
            this.m_lblBatchDescription.Name = "m_lblBatchDescription";
            this.m_lblBatchDescription.Size = new System.Drawing.Size(188, 33);
            this.m_lblBatchDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Optional;
            this.m_lblBatchDescription.TabIndex = 2;
            this.m_lblBatchDescription.Text = "Batch description Batch description Batch description";
            this.m_lblBatchDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblBatchDescription.UseMnemonic = false;
            // 
            // m_lblSSCC
            // 
            this.m_lblSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblSSCC.LocalizationKey = null;
            this.m_lblSSCC.Location = new System.Drawing.Point(28, 0);
            this.m_lblSSCC.Name = "m_lblSSCC";
            this.m_lblSSCC.Size = new System.Drawing.Size(159, 16);
            this.m_lblSSCC.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Indentified;
            this.m_lblSSCC.TabIndex = 3;
            this.m_lblSSCC.Text = "SSCC";
            this.m_lblSSCC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_lblSSCC.UseMnemonic = false;
            // 
            // m_pnlMain
            // 
            this.m_pnlMain.Controls.Add(this.m_pbQuantityType);
            this.m_pnlMain.Controls.Add(this.m_lblBatchDescription);
            this.m_pnlMain.Controls.Add(this.m_lblProductDescription);
            this.m_pnlMain.Controls.Add(this.m_lblQuantityToPick);
            this.m_pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlMain.Location = new System.Drawing.Point(0, 0);
            this.m_pnlMain.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlMain.Name = "m_pnlMain";
            this.m_pnlMain.Size = new System.Drawing.Size(190, 66);
            this.m_pnlMain.TabIndex = 16;

            this.m_pbQuantityType.LocalizationKey = null;
            this.m_pbQuantityType.Location = new System.Drawing.Point(0, 0);
            this.m_pbQuantityType.Name = "m_pbQuantityType";
            this.m_pbQuantityType.Size = new System.Drawing.Size(16, 16);
            this.m_pbQuantityType.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbQuantityType.TabIndex = 3;
            this.m_pbQuantityType.TabStop = false;
            // 
            // m_lblLocation
            // 
            this.m_lblLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblLocation.LocalizationKey = null;
            this.m_lblLocation.Location = new System.Drawing.Point(2, 0);
            this.m_lblLocation.Name = "m_lblLocation";
            this.m_lblLocation.Size = new System.Drawing.Size(100, 18);
            this.m_lblLocation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Value;
            this.m_lblLocation.TabIndex = 17;
            this.m_lblLocation.Text = "Z1-A-032-D1";
            this.m_lblLocation.UseMnemonic = false;
            this.m_lblLocation.Visible = false;
            // 
            // m_tlpMain
            //
            this.m_tlpMain.ColumnCount = 1;
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.Controls.Add(this.m_pnlLocation, 0, 3);
            this.m_tlpMain.Controls.Add(this.m_pnlSSCC, 0, 2);
            this.m_tlpMain.Controls.Add(this.m_pnlMasterSSCC, 0, 1);
            this.m_tlpMain.Controls.Add(this.m_pnlMain, 0, 0);
            this.m_tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tlpMain.Location = new System.Drawing.Point(0, 0);
            this.m_tlpMain.Margin = new System.Windows.Forms.Padding(0);
            this.m_tlpMain.Name = "m_tlpMain";
            this.m_tlpMain.RowCount = 4;
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlpMain.Size = new System.Drawing.Size(190, 120);
            this.m_tlpMain.TabIndex = 17;
            // 
            // m_pnlLocation
            // 
            this.m_pnlLocation.Controls.Add(this.m_lblLocation);
            this.m_pnlLocation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlLocation.Location = new System.Drawing.Point(0, 102);
            this.m_pnlLocation.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlLocation.Name = "m_pnlLocation";
            this.m_pnlLocation.Size = new System.Drawing.Size(190, 18);
            this.m_pnlLocation.TabIndex = 19;
            this.m_pnlLocation.Visible = false;
            // 
            // m_pnlSSCC
            // 
            this.m_pnlSSCC.Controls.Add(this.m_lblSSCC);
            this.m_pnlSSCC.Controls.Add(this.m_pbPallet);
            this.m_pnlSSCC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlSSCC.Location = new System.Drawing.Point(0, 84);
            this.m_pnlSSCC.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlSSCC.Name = "m_pnlSSCC";
            this.m_pnlSSCC.Size = new System.Drawing.Size(190, 18);
            this.m_pnlSSCC.TabIndex = 18;
            // 
            // m_pbPallet
            // 
            this.m_pbPallet.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.package;
            this.m_pbPallet.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbPallet.InitialImage = null;
            this.m_pbPallet.Location = new System.Drawing.Point(2, 1);
            this.m_pbPallet.Name = "m_pbPallet";
            this.m_pbPallet.Size = new System.Drawing.Size(19, 18);
            this.m_pbPallet.TabIndex = 15;
            this.m_pbPallet.TabStop = false;
            this.m_pbPallet.Visible = false;
            // 
            // m_pnlMasterSSCC
            // 
            this.m_pnlMasterSSCC.Controls.Add(this.m_lblMasterSSCC);
            this.m_pnlMasterSSCC.Controls.Add(this.m_pbMasterPallet);
            this.m_pnlMasterSSCC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlMasterSSCC.Location = new System.Drawing.Point(0, 66);
            this.m_pnlMasterSSCC.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlMasterSSCC.Name = "m_pnlMasterSSCC";
            this.m_pnlMasterSSCC.Size = new System.Drawing.Size(190, 18);
            this.m_pnlMasterSSCC.TabIndex = 17;
            // 
            // m_lblMasterSSCC
            // 
            this.m_lblMasterSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblMasterSSCC.LocalizationKey = null;
            this.m_lblMasterSSCC.Location = new System.Drawing.Point(31, 1);
            this.m_lblMasterSSCC.Name = "m_lblMasterSSCC";
            this.m_lblMasterSSCC.Size = new System.Drawing.Size(159, 16);
            this.m_lblMasterSSCC.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Indentified;
            this.m_lblMasterSSCC.TabIndex = 3;
            this.m_lblMasterSSCC.Text = "Master SSCC";
            this.m_lblMasterSSCC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblMasterSSCC.UseMnemonic = false;
            // 
            // m_pbMasterPallet
            // 
            this.m_pbMasterPallet.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.package;
            this.m_pbMasterPallet.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbMasterPallet.InitialImage = null;
            this.m_pbMasterPallet.Location = new System.Drawing.Point(3, 0);
            this.m_pbMasterPallet.Name = "m_pbMasterPallet";
            this.m_pbMasterPallet.Size = new System.Drawing.Size(19, 18);
            this.m_pbMasterPallet.TabIndex = 15;
            this.m_pbMasterPallet.TabStop = false;
            this.m_pbMasterPallet.Visible = false;
            // 
            // ItemsToCountVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlpMain);
            this.Name = "ItemsToCountVisualizer";
            this.Size = new System.Drawing.Size(190, 120);
            this.m_pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbQuantityType)).EndInit();
            this.m_tlpMain.ResumeLayout(false);
            this.m_pnlLocation.ResumeLayout(false);
            this.m_pnlSSCC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbPallet)).EndInit();
            this.m_pnlMasterSSCC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbMasterPallet)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
