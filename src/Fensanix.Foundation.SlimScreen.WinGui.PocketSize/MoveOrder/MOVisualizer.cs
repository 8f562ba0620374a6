/*
 * A compact WinForms control that displays a single move order: its document entry, its source and
 * destination locations, the item description with an optional SSCC, and a master SSCC. Property
 * setters only store values in fields. The labels change only when LoadLabelText copies those
 * fields into them, which EndInit triggers. The labels are created in InitializeComponent, reached
 * through Init, so Init must run before LoadLabelText.
 */
#region

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties;

#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.MoveOrder
{
    public class MOVisualizer : VisualizerBase, ISupportInitialize
    {
        #region private data

        private string m_sscc;
        private string m_masterSscc;
        private string m_locationCode;
        private string m_itemCode;
        private string m_itemDescription;
        private int m_docEntry;
        private string m_srcLocationCode;
        private string m_srcWhs;
        private string m_destWhs;

        #endregion

        
        #region constructor

        public MOVisualizer()
        {
        }

        #endregion

        #region VisualizerBase Members

        protected override void Init()
        {
            InitializeComponent();
        }

        #endregion
        /// <summary>
        /// Get/set the mo sscc.
        /// </summary>
        public string SSCC { get => m_sscc; set => m_sscc = value; }
        /// <summary>
        /// Get/set the mo master sscc.
        /// </summary>
        public string MasterSSCC { get => m_masterSscc; set => m_masterSscc = value; }
        public int DocEntry { get => m_docEntry; set => m_docEntry = value; }

        public string LocationCode { get => m_locationCode; set => m_locationCode = value; }

        public string SourceLocationCode { get => m_srcLocationCode; set => m_srcLocationCode = value; }

        public string ItemCode { get => m_itemCode; set => m_itemCode = value; }

        public string ItemDescription
        {
            set => m_itemDescription = value;
            get => m_itemDescription;
        }

        protected override void LoadLabelText()
        {
            // An unset DocEntry keeps its default of 0 and shows as "0".
            m_lblDocEntry.Text = m_docEntry.ToString();
            // The SSCC is appended only when it is non-empty. For example, description "Bolt" and
            // SSCC "123" give "Bolt - 123", while a null SSCC gives just "Bolt". A null
            // description formats as an empty string.
            m_lblMODescription.Text = string.Format("{0}{1}", m_itemDescription, (string.IsNullOrEmpty(m_sscc) ? "" : " - " + m_sscc));
            // A null or empty location code falls back to the destination warehouse, so the label
            // shows the most specific destination known.
            m_lblLocation.Text = string.IsNullOrEmpty(m_locationCode) ? m_destWhs : m_locationCode;
            // This is the same fallback for the source: the source warehouse appears when no
            // source location code is set.
            m_lblSourceLocation.Text = string.IsNullOrEmpty(m_srcLocationCode) ? m_srcWhs : m_srcLocationCode;
            m_lblMasterSSCC.Text = m_masterSscc;

        }

        public string SourceWhs { get => m_srcWhs; set => m_srcWhs = value; }

        public string DestinationWhs { get => m_destWhs; set => m_destWhs = value; }

        #region "Design-time support methods"

        #region ISupportInitialize Members

        /// <summary>
        /// Nothing is deferred at the start of a batch. EndInit alone refreshes the labels once
        /// every property has been assigned.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
            LoadLabelText();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The components container is released only on explicit disposal and only when it
            // exists. Base disposal runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds a one-column table with three rows. The top row is a fixed 32 px panel holding
        /// the source location, the arrow, the destination and the document entry. The middle row
        /// holds the description and takes the remaining space. The bottom row is 18 px for the
        /// master SSCC. With 32 + 32 + 18 this fills the 82 px height.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblMODescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblLocation = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblDocEntry = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_pbArrow = new Fensanix.Foundation.WinGui.PocketSize.PictureBox();
            this.m_lblSourceLocation = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_tlp = new System.Windows.Forms.TableLayoutPanel();
            this.m_pnlMain = new System.Windows.Forms.Panel();
            this.m_lblMasterSSCC = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).BeginInit();
            this.m_tlp.SuspendLayout();
            this.m_pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lblMODescription
            // 
            this.m_lblMODescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblMODescription.LocalizationKey = null;
            this.m_lblMODescription.Location = new System.Drawing.Point(0, 32);
            this.m_lblMODescription.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblMODescription.Name = "m_lblMODescription";
            this.m_lblMODescription.Size = new System.Drawing.Size(190, 32);
            this.m_lblMODescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Black12Regular;
            this.m_lblMODescription.TabIndex = 0;
            this.m_lblMODescription.Text = "Product description Product description Product description";
            this.m_lblMODescription.UseMnemonic = false;
            // 
            // m_lblLocation
            // 
            this.m_lblLocation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_lblLocation.LocalizationKey = null;
            this.m_lblLocation.Location = new System.Drawing.Point(33, 15);
            this.m_lblLocation.Name = "m_lblLocation";
            this.m_lblLocation.Size = new System.Drawing.Size(145, 18);
            this.m_lblLocation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Black12Bold;
            this.m_lblLocation.TabIndex = 15;
            this.m_lblLocation.Text = "A01B01";
            this.m_lblLocation.UseMnemonic = false;
            // 
            // m_lblDocEntry
            // 
            this.m_lblDocEntry.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_lblDocEntry.LocalizationKey = null;
            this.m_lblDocEntry.Location = new System.Drawing.Point(87, 2);
            this.m_lblDocEntry.Name = "m_lblDocEntry";
            this.m_lblDocEntry.Size = new System.Drawing.Size(94, 18);
            this.m_lblDocEntry.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Blue16Bold;
            this.m_lblDocEntry.TabIndex = 15;
            this.m_lblDocEntry.Text = "1234567890";
            this.m_lblDocEntry.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblDocEntry.UseMnemonic = false;
            // 
            // m_pbArrow
            // 
            this.m_pbArrow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbArrow.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.FromToArrow;
            this.m_pbArrow.InitialImage = null;
            this.m_pbArrow.LocalizationKey = null;
            this.m_pbArrow.Location = new System.Drawing.Point(16, 16);
            this.m_pbArrow.Name = "m_pbArrow";
            this.m_pbArrow.Size = new System.Drawing.Size(21, 18);
            this.m_pbArrow.TabIndex = 14;
            this.m_pbArrow.TabStop = false;
            // 
            // m_lblSourceLocation
            // 
            this.m_lblSourceLocation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_lblSourceLocation.LocalizationKey = null;
            this.m_lblSourceLocation.Location = new System.Drawing.Point(3, 0);
            this.m_lblSourceLocation.Name = "m_lblSourceLocation";
            this.m_lblSourceLocation.Size = new System.Drawing.Size(102, 18);
            this.m_lblSourceLocation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Black12Bold;
            this.m_lblSourceLocation.TabIndex = 16;
            this.m_lblSourceLocation.Text = "A01B01";
            this.m_lblSourceLocation.UseMnemonic = false;
            // 
            // m_tlp
            // 
            this.m_tlp.ColumnCount = 1;
            this.m_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp.Controls.Add(this.m_pnlMain, 0, 0);
            this.m_tlp.Controls.Add(this.m_lblMODescription, 0, 1);
            this.m_tlp.Controls.Add(this.m_lblMasterSSCC, 0, 2);
            this.m_tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tlp.Location = new System.Drawing.Point(0, 0);
            this.m_tlp.Margin = new System.Windows.Forms.Padding(0);
            this.m_tlp.Name = "m_tlp";
            this.m_tlp.RowCount = 3;
            this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.m_tlp.Size = new System.Drawing.Size(190, 82);
            this.m_tlp.TabIndex = 17;
            // 
            // m_pnlMain
            // 
            this.m_pnlMain.Controls.Add(this.m_lblSourceLocation);
            this.m_pnlMain.Controls.Add(this.m_pbArrow);
            this.m_pnlMain.Controls.Add(this.m_lblLocation);
            this.m_pnlMain.Controls.Add(this.m_lblDocEntry);
            this.m_pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlMain.Location = new System.Drawing.Point(0, 0);
            this.m_pnlMain.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlMain.Name = "m_pnlMain";
            this.m_pnlMain.Size = new System.Drawing.Size(190, 32);
            this.m_pnlMain.TabIndex = 0;
            // 
            // m_lblMasterSSCC
            // 
            this.m_lblMasterSSCC.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_lblMasterSSCC.LocalizationKey = null;
            this.m_lblMasterSSCC.Location = new System.Drawing.Point(0, 64);
            this.m_lblMasterSSCC.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblMasterSSCC.Name = "m_lblMasterSSCC";
            this.m_lblMasterSSCC.Size = new System.Drawing.Size(190, 18);
            this.m_lblMasterSSCC.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Black12Bold;
            this.m_lblMasterSSCC.TabIndex = 15;
            this.m_lblMasterSSCC.Text = "123456789012345678";
            this.m_lblMasterSSCC.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblMasterSSCC.UseMnemonic = false;
            // 
            // MOVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlp);
            this.Name = "MOVisualizer";
            this.Size = new System.Drawing.Size(190, 82);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).EndInit();
            this.m_tlp.ResumeLayout(false);
            this.m_pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region controls
        [ControlCustomization("lblMODescription", false)]
        private TransparentStyledLabel m_lblMODescription;
        private Fensanix.Foundation.WinGui.PocketSize.PictureBox m_pbArrow;
        [ControlCustomization("lblLocation", false)]
        private TransparentStyledLabel m_lblLocation;
        private System.ComponentModel.IContainer components;
        [ControlCustomization("lblDocEntry", false)]
        private TransparentStyledLabel m_lblDocEntry;
        [ControlCustomization("lblSourceLocation", false)]
        private TransparentStyledLabel m_lblSourceLocation;
        private TableLayoutPanel m_tlp;
        private Panel m_pnlMain;
        [ControlCustomization("lblMasterSSCC", false)]
        private TransparentStyledLabel m_lblMasterSSCC;
        #endregion
    }
}
