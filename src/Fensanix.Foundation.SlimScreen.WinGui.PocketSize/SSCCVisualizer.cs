/*
 * Displays a pallet's codes in a four-row table. Row 0 holds a nested one-row table with the
 * storage location on the left and the pallet location on the right. Row 1 shows the warehouse as
 * name(code), row 2 the parent or own code, and row 3 the own code or a quantity. LoadLabelText
 * fills rows 2 and 3 from stored fields and switches row 3 between a 25 percent share and zero
 * height, so callers set SSCC, MasterSSCC and Quantity before EndInit.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Shows a pallet code with its location, warehouse, and either a parent code or a quantity.
    /// The location and warehouse setters update their labels at once. SSCC, MasterSSCC and
    /// Quantity appear only when LoadLabelText runs, as it does from EndInit.
    /// </summary>
    public class SSCCVisualizer : VisualizerBase, ISupportInitialize
    {
        #region Members, properties

        private string m_sscc;
        private string m_masterSscc;
        private string m_storageLocationCode;
        private string m_warehouseCode;
        private string m_warehouseName;
        /// <summary>
        /// Shown in the right-hand cell of the location row, beside the storage location.
        /// </summary>
        private string m_ssccLocationCode;

        #region Controls

        private IContainer components;
        [ControlCustomizationAttribute("lblSSCCDescription", false)]
        private TransparentStyledLabel m_lblSSCCDescription;
        [ControlCustomizationAttribute("lblLocation", false)]
        private TransparentStyledLabel m_lblLocation;
        [ControlCustomizationAttribute("lblWhs", false)]
        private TransparentStyledLabel m_lblWhs;
        /// <summary>
        /// Four rows at 25 percent each; only row 3's share is changed after construction.
        /// </summary>
        private TableLayoutPanel m_tlp;
        [ControlCustomizationAttribute("lblMasterSSCC", false)]
        private TransparentStyledLabel m_lblMasterSSCC;
        [ControlCustomizationAttribute("lblSSCCLocation", false)]
        private TransparentStyledLabel m_lblSSCCLocation;
        /// <summary>
        /// One row with two auto-sized columns: storage location in column 0, pallet location in
        /// column 1.
        /// </summary>
        private TableLayoutPanel m_tlpLocation;

        #endregion

        public String SSCC
        {
            get
            {
                return m_sscc;
            }
            set
            {
                // Only stored; the label shows it after the next LoadLabelText, so a change after
                // EndInit stays hidden until EndInit runs again.
                m_sscc = value;
            }
        }

        public string MasterSSCC
        {
            get
            {
                return m_masterSscc;
            }
            set
            {
                m_masterSscc = value;
            }
        }

        public String StorageLocationCode
        {
            get
            {
                return m_storageLocationCode;
            }
            set
            {
                m_storageLocationCode = value;
                // Passes the value straight to the label, with none of the emptiness check the
                // warehouse setters use.
                m_lblLocation.Text = value;
            }
        }

        public String WarehouseCode
        {
            get
            {
                return m_warehouseCode;
            }
            set
            {
                m_warehouseCode = value;
                // Concatenating nulls gives an empty string, so the label changes only once code
                // or name is non-empty, and clearing both leaves the old text. Name "Main" with
                // code "W1" gives "Main(W1)".
                if (!String.IsNullOrEmpty(m_warehouseCode + m_warehouseName))
                    m_lblWhs.Text = String.Format("{0}({1})", m_warehouseName, m_warehouseCode);
            }
        }

        public String WarehouseName
        {
            get
            {
                return m_warehouseName;
            }
            set
            {
                m_warehouseName = value;
                // Same rule as WarehouseCode, so the label always reflects the pair as it stands
                // after the later setter. Setting name "Main" first shows "Main()", because
                // String.Format writes a null code as empty; then code "W1" gives "Main(W1)".
                if (!String.IsNullOrEmpty(m_warehouseCode + m_warehouseName))
                    m_lblWhs.Text = String.Format("{0}({1})", m_warehouseName, m_warehouseCode);
            }
        }

        public string SSCCLocationCode
        {
            get
            {
                return m_ssccLocationCode;
            }
            set
            {
                m_ssccLocationCode = value;
                m_lblSSCCLocation.Text = value;
            }
        }

        /// <summary>
        /// Read only when MasterSSCC is null or empty; null then leaves row 3 collapsed.
        /// </summary>
        public double? Quantity { get; set; }
        #endregion Members, properties

        public SSCCVisualizer()
        {
            // m_lblWhs is created in InitializeComponent through Init, so this line relies on Init
            // having run before this body.
            m_lblWhs.Text = "";
        }

        protected override void Init()
        {
            // Leaves the designer placeholder texts in place until the setters or LoadLabelText
            // replace them.
            InitializeComponent();
        }

        protected override void LoadLabelText()
        {
            m_lblSSCCDescription.Text = m_sscc;
            // Row 3 holds m_lblSSCCDescription. Heights here are percent shares, and 0 collapses
            // the row.
            if (!String.IsNullOrEmpty(m_masterSscc))
            {
                // Parent "P1" with own code "C1" puts "P1" in row 2 and "C1" in row 3; Quantity is
                // not read on this path.
                m_lblMasterSSCC.Text = m_masterSscc;
                m_lblSSCCDescription.Text = m_sscc;
                // Restores the share in case an earlier call collapsed the row to 0.
                m_tlp.RowStyles[3].Height = 25;
            }
            else
            {
                // With no parent, the pallet's own code moves up into the parent row, and row 3
                // stays hidden unless a quantity is set.
                m_lblMasterSSCC.Text = m_sscc;
                m_lblSSCCDescription.Text = "";
                m_tlp.RowStyles[3].Height = 0;
                if (Quantity.HasValue)
                {
                    // No parent and Quantity 12 puts the own code in row 2 and the formatted 12 in
                    // row 3.
                    m_lblSSCCDescription.Text = FormattingHelper.BuildQuantity(Quantity.Value, null, false);
                    m_tlp.RowStyles[3].Height = 25;
                }
            }
        }

        #region ISupportInitialize Members

        /// <summary>
        /// Does nothing, so any deferral depends only on when EndInit is called.
        /// </summary>
        public void BeginInit()
        {

        }

        /// <summary>
        /// Applies the stored codes and quantity once initialization ends.
        /// </summary>
        public void EndInit()
        {
            // Each call recomputes both labels and the row height from the current fields, so
            // repeated calls match the latest values.
            LoadLabelText();
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs on both the disposing and non-disposing paths, after the container is released.
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblSSCCDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblLocation = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblSSCCLocation = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblWhs = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_tlpLocation = new System.Windows.Forms.TableLayoutPanel();
            this.m_tlp = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblMasterSSCC = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_tlpLocation.SuspendLayout();
            this.m_tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lblSSCCDescription
            // 
            this.m_lblSSCCDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblSSCCDescription.LocalizationKey = null;
            this.m_lblSSCCDescription.Location = new System.Drawing.Point(3, 48);
            this.m_lblSSCCDescription.Name = "m_lblSSCCDescription";
            this.m_lblSSCCDescription.Size = new System.Drawing.Size(144, 18);
            this.m_lblSSCCDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.ProductBody;
            this.m_lblSSCCDescription.TabIndex = 1;
            this.m_lblSSCCDescription.Text = "SSCC";
            this.m_lblSSCCDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_lblSSCCDescription.UseMnemonic = false;
            // 
            // m_lblLocation
            // 
            this.m_lblLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblLocation.AutoSize = true;
            this.m_lblLocation.LocalizationKey = null;
            this.m_lblLocation.Location = new System.Drawing.Point(3, 0);
            this.m_lblLocation.Name = "m_lblLocation";
            this.m_lblLocation.Size = new System.Drawing.Size(75, 16);
            this.m_lblLocation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.ProductHeading;
            this.m_lblLocation.TabIndex = 2;
            this.m_lblLocation.Text = "Location";
            this.m_lblLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblLocation.UseMnemonic = false;
            // 
            // m_lblSSCCLocation
            // 
            this.m_lblSSCCLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblSSCCLocation.AutoSize = true;
            this.m_lblSSCCLocation.LocalizationKey = null;
            this.m_lblSSCCLocation.Location = new System.Drawing.Point(71, 0);
            this.m_lblSSCCLocation.Name = "m_lblSSCCLocation";
            this.m_lblSSCCLocation.Size = new System.Drawing.Size(75, 16);
            this.m_lblSSCCLocation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.ProductHeading;
            this.m_lblSSCCLocation.TabIndex = 3;
            this.m_lblSSCCLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblSSCCLocation.UseMnemonic = false;
            // 
            // m_lblWhs
            // 
            this.m_lblWhs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblWhs.LocalizationKey = null;
            this.m_lblWhs.Location = new System.Drawing.Point(3, 16);
            this.m_lblWhs.Name = "m_lblWhs";
            this.m_lblWhs.Size = new System.Drawing.Size(144, 16);
            this.m_lblWhs.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.ProductSubtitle;
            this.m_lblWhs.TabIndex = 3;
            this.m_lblWhs.Text = "Warehouse";
            this.m_lblWhs.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_lblWhs.UseMnemonic = false;
            // 
            // m_tlpLocation
            // 
            this.m_tlpLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpLocation.AutoSize = true;
            this.m_tlpLocation.ColumnCount = 2;
            this.m_tlpLocation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tlpLocation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tlpLocation.Controls.Add(this.m_lblLocation, 0, 0);
            this.m_tlpLocation.Controls.Add(this.m_lblSSCCLocation, 1, 0);
            this.m_tlpLocation.Location = new System.Drawing.Point(0, 0);
            this.m_tlpLocation.Margin = new System.Windows.Forms.Padding(0);
            this.m_tlpLocation.Name = "m_tlpLocation";
            this.m_tlpLocation.RowCount = 1;
            this.m_tlpLocation.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlpLocation.Size = new System.Drawing.Size(150, 16);
            this.m_tlpLocation.TabIndex = 4;
            // 
            // m_tlp
            // 
            this.m_tlp.ColumnCount = 1;
            this.m_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp.Controls.Add(this.m_tlpLocation, 0, 0);
            this.m_tlp.Controls.Add(this.m_lblWhs, 0, 1);
            this.m_tlp.Controls.Add(this.m_lblSSCCDescription, 0, 3);
            this.m_tlp.Controls.Add(this.m_lblMasterSSCC, 0, 2);
            this.m_tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tlp.Location = new System.Drawing.Point(0, 0);
            this.m_tlp.Margin = new System.Windows.Forms.Padding(0);
            this.m_tlp.Name = "m_tlp";
            this.m_tlp.RowCount = 4;
            this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tlp.Size = new System.Drawing.Size(150, 66);
            this.m_tlp.TabIndex = 4;
            // 
            // m_lblMasterSSCC
            // 
            this.m_lblMasterSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblMasterSSCC.LocalizationKey = null;
            this.m_lblMasterSSCC.Location = new System.Drawing.Point(3, 32);
            this.m_lblMasterSSCC.Name = "m_lblMasterSSCC";
            this.m_lblMasterSSCC.Size = new System.Drawing.Size(144, 16);
            this.m_lblMasterSSCC.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.ProductDetail;
            this.m_lblMasterSSCC.TabIndex = 1;
            this.m_lblMasterSSCC.Text = "SSCC";
            this.m_lblMasterSSCC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblMasterSSCC.UseMnemonic = false;
            // 
            // SSCCVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlp);
            this.Name = "SSCCVisualizer";
            this.Size = new System.Drawing.Size(150, 66);
            this.m_tlpLocation.ResumeLayout(false);
            this.m_tlpLocation.PerformLayout();
            this.m_tlp.ResumeLayout(false);
            this.m_tlp.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code
    }
}
