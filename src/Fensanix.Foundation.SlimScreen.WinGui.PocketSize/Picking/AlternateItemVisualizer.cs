/*
 * A Windows Forms control that shows one pick candidate: storage location, item description,
 * quantity in one or two units, SSCC, batch numbers, best-before date, a pallet icon and a
 * reserved banner. Callers set plain properties that only store values, and nothing reaches the
 * screen until LoadLabelText copies them into the child labels, which EndInit triggers. Init
 * builds those child controls, so it must run before BestBeforeDate is set or labels are loaded.
 * The reserved banner text is static and shared by every instance. The layout is a one-column
 * table: a filling description panel, then rows for batch, best-before date and reserved panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;
using System.Windows.Forms;
using Label=Fensanix.Foundation.WinGui.Label;
using PictureBox = System.Windows.Forms.PictureBox;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    public class AlternateItemVisualizer : VisualizerBase, ISupportInitialize, Fensanix.Foundation.WinGui.IRenderControl
    {
        private string m_itemCode;
        private string m_itemBarcode;
        private string m_storageLocation;
        private string m_batchNumber;
        private string m_batchNumber2;
        private double m_quantity;
        /// <summary>
        /// Null means no second unit; LoadLabelText then shows only the first quantity.
        /// </summary>
        private double? m_quantityUom2;
        private string m_uom;
        private string m_uom2;
        private string m_itemDescription;
        private string m_sscc;
        /// <summary>
        /// Null keeps the best-before label hidden; see the BestBeforeDate setter.
        /// </summary>
        private DateTime? m_bestBeforeDate = null;
        /// <summary>
        /// Only the exact, case-sensitive string "Y" shows the pallet icon; null or any other value
        /// hides it.
        /// </summary>
        private string m_isFullPallet;
        
        /// <summary>
        /// Static, so one value serves all instances, and each picks it up on its next
        /// LoadLabelText.
        /// </summary>
        private static string s_beasReservedLabel;

        /// <summary>
        /// Any value above zero shows the reserved panel; zero or negative hides it.
        /// </summary>
        public double BeasReservedQuantity { get; set; }

        private System.ComponentModel.IContainer components;
        private PictureBox m_pbArrow;
        private PictureBox m_pbStep;

        [ControlCustomization("lblLocation", false)]
        private TransparentStyledLabel m_lblLocation;
        [ControlCustomization("lblItem", false)]
        private TransparentStyledLabel m_lblItem;
        [ControlCustomization("lblQuantity", false)]
        private TransparentStyledLabel m_lblQuantity;
        [ControlCustomization("lblSSCC", false)]
        private TransparentStyledLabel m_lblSSCC;

        /// <summary>
        /// Any positive value blanks the quantity label instead of formatting it.
        /// </summary>
        public int HideQuantity { get; set; }

        private PictureBox m_pbPallet;
        private Panel m_pnlDescription;
        private TableLayoutPanel m_tlpAlternateItem;

        [ControlCustomization("lblBestBeforeDate", false)]
        private TransparentStyledLabel m_lblBestBeforeDate;
        [ControlCustomization("lblBatch", false)]
        private TransparentStyledLabel m_lblBatch;
        private Panel m_pnlBeasReserved;
        [ControlCustomization("lblBeasReserved", false)]
        private TransparentStyledLabel m_lblBeasReserved;
       
        public AlternateItemVisualizer()
        {
            
        }

        /// <summary>
        /// Initialize the control.
        /// </summary>
        protected override void Init()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets item code on the scanned location
        /// </summary>
        public string ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }

        /// <summary>
        /// Gets or sets item barcode on the scanned location
        /// </summary>
        public string ItemBarcode
        {
            get { return m_itemBarcode; }
            set { m_itemBarcode = value; }
        }
        
        /// <summary>
        /// Gets or sets SSCC barcode on the scanned location
        /// </summary>
        public string SSCC
        {
            get { return m_sscc; }
            set { m_sscc = value; }
        }

        /// <summary>
        /// Gets or sets IsFullPallet on the scanned location
        /// </summary>
        public string IsFullPallet
        {
            get { return m_isFullPallet; }
            set { m_isFullPallet = value; }
        }

        /// <summary>
        /// Gets or sets quantity on the scanned location
        /// </summary>
        public double Quantity
        {
            get { return m_quantity; }
            set { m_quantity = value; }
        }

        /// <summary>
        /// Gets or sets quantity in second UoM on the scanned location
        /// </summary>
        public double? QuantityUom2
        {
            get { return m_quantityUom2; }
            set { m_quantityUom2 = value; }
        }

        /// <summary>
        /// Gets or sets UoM on the scanned location
        /// </summary>
        public string Uom
        {
            get { return m_uom; }
            set { m_uom = value; }
        }

        /// <summary>
        /// Gets or sets second UoM on the scanned location
        /// </summary>
        public string Uom2
        {
            get { return m_uom2; }
            set { m_uom2 = value; }
        }

        /// <summary>
        /// Gets or sets storage location on the scanned location
        /// </summary>
        public string StorageLocation
        {
            get { return m_storageLocation; }
            set { m_storageLocation = value; }
        }

        /// <summary>
        /// Gets or sets batch number on the scanned location
        /// </summary>
        public string BatchNumber
        {
            get { return m_batchNumber; }
            set { m_batchNumber = value; }
        }

        /// <summary>
        /// Gets or sets second batch number on the scanned location
        /// </summary>
        public string BatchNumber2
        {
            get { return m_batchNumber2; }
            set { m_batchNumber2 = value; }
        }

        /// <summary>
        /// Gets or sets item description on the scanned location
        /// </summary>
        public string ItemDescription
        {
            get { return m_itemDescription; }
            set { m_itemDescription = value; }
        }
 
        /// <summary>
        /// Gets or sets item best before date on the scanned location
        /// </summary>
        public DateTime? BestBeforeDate
        {
            get { return m_bestBeforeDate; }
            
            // This setter writes to m_lblBestBeforeDate, so it needs Init to have created the
            // label first. It sets only visibility; the date text is written later by
            // LoadLabelText.
            set 
            {
                m_bestBeforeDate = value;
                if(value.HasValue)
                {
                    m_lblBestBeforeDate.Visible = true;
                    return; 
                }
                m_lblBestBeforeDate.Visible = false;
            }		 
        }

        /// <summary>
        /// Write-only; it changes the banner text for every instance, seen after each one reloads
        /// its labels.
        /// </summary>
        public static string BeasReservedLabel
        {
            set { s_beasReservedLabel = value; }
        }

        /// <summary>
        /// Gets or sets active item
        /// </summary>
        public int ActiveItem
        {
            get;
            set;
        }
	
        
        #region ISupportInitialize Members

        /// <summary>
        /// Begin initializing the control
        /// </summary>
        public void BeginInit()
        {
            
        }

        /// <summary>
        /// Stop the initializing and load the content.
        /// </summary>
        public void EndInit()
        {
            // Set label text
            LoadLabelText();
        }

        
        #endregion

        /// <summary>
        /// Copies the stored property values into the child controls; property setters do not
        /// refresh the display themselves, so call this after changing data.
        /// </summary>
        protected override void LoadLabelText()
        {
            this.m_lblLocation.Text = this.StorageLocation;
            this.m_lblItem.Text = this.ItemDescription;
            // With Quantity 10 in Uom "PCS" and QuantityUom2 2 in "BOX", the text is "#", the
            // first formatted quantity, " / ", then the second; with QuantityUom2 null the " / "
            // part is left out.
            this.m_lblQuantity.Text = HideQuantity > 0 ? "" : "#"+ FormattingHelper.BuildQuantity(this.Quantity, this.Uom, false) + (this.m_quantityUom2.HasValue ? " / " + FormattingHelper.BuildQuantity(this.m_quantityUom2.Value, this.m_uom2, false) : "");
            this.m_lblSSCC.Text = m_sscc;

            // if isfullpallet then show pallet icon
            m_pbPallet.Visible = this.m_isFullPallet == "Y";
            // The batch row is hidden only when both batch numbers are null or empty, which lets
            // the table row collapse.
            if(String.IsNullOrEmpty(this.m_batchNumber2) && String.IsNullOrEmpty(this.m_batchNumber))
            {
                m_lblBatch.Visible = false;
            }
            else
            {                
                m_lblBatch.Visible = true;
                // With batch "A1" and second batch "B2" the text is "A1 - B2"; with only "A1" it
                // is "A1".
                m_lblBatch.Text = this.m_batchNumber + (String.IsNullOrEmpty(this.m_batchNumber2) ? "" : (" - " + this.m_batchNumber2));
            }
            // The date uses the current culture's short format; an empty string is written when
            // there is no date, and visibility stays with the BestBeforeDate setter.
            m_lblBestBeforeDate.Text = m_bestBeforeDate.HasValue ? m_bestBeforeDate.Value.ToShortDateString() : String.Empty;
            // The panel text comes from the shared static label, not from the quantity itself,
            // whose value only decides visibility.
            if (BeasReservedQuantity > 0)
            {
                m_lblBeasReserved.Text = s_beasReservedLabel;
                m_pnlBeasReserved.Visible = true;
            }
            else
            {
                m_pnlBeasReserved.Visible = false;
            }
        }
	
        /// <summary>
        /// An item counts as active when ActiveItem is above zero; zero or negative means inactive.
        /// </summary>
        public bool IsActive()
        {
            return ActiveItem > 0;
        }

        #region Designer layout

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base disposal runs whether or not disposing is true, so the base class always gets
            // to release its own resources.
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_pbArrow = new System.Windows.Forms.PictureBox();
            this.m_pbStep = new System.Windows.Forms.PictureBox();
            this.m_lblLocation = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblItem = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblQuantity = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblSSCC = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_pbPallet = new System.Windows.Forms.PictureBox();
            this.m_pnlDescription = new System.Windows.Forms.Panel();
            this.m_tlpAlternateItem = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblBestBeforeDate = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblBatch = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_pnlBeasReserved = new System.Windows.Forms.Panel();
            this.m_lblBeasReserved = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbPallet)).BeginInit();
            this.m_pnlDescription.SuspendLayout();
            this.m_tlpAlternateItem.SuspendLayout();
            this.m_pnlBeasReserved.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_pbArrow
            // 
            this.m_pbArrow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbArrow.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.FromToArrow;
            this.m_pbArrow.InitialImage = null;
            this.m_pbArrow.Location = new System.Drawing.Point(19, 2);
            this.m_pbArrow.Name = "m_pbArrow";
            this.m_pbArrow.Size = new System.Drawing.Size(21, 18);
            this.m_pbArrow.TabIndex = 15;
            this.m_pbArrow.TabStop = false;
            // 
            // m_pbStep
            // 
            this.m_pbStep.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.step;
            this.m_pbStep.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbStep.InitialImage = null;
            this.m_pbStep.Location = new System.Drawing.Point(0, 2);
            this.m_pbStep.Name = "m_pbStep";
            this.m_pbStep.Size = new System.Drawing.Size(19, 18);
            this.m_pbStep.TabIndex = 14;
            this.m_pbStep.TabStop = false;
            // 
            // m_lblLocation
            // 
            this.m_lblLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblLocation.LocalizationKey = null;
            this.m_lblLocation.Location = new System.Drawing.Point(32, 0);
            this.m_lblLocation.Name = "m_lblLocation";
            this.m_lblLocation.Size = new System.Drawing.Size(158, 18);
            this.m_lblLocation.Style = Foundation.WinGui.TransparentLabelStyle.ItemTitle;
            this.m_lblLocation.TabIndex = 16;
            this.m_lblLocation.Text = "Z1-A-032-D1";
            this.m_lblLocation.UseMnemonic = false;
            // 
            // m_lblItem
            // 
            this.m_lblItem.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblItem.LocalizationKey = null;
            this.m_lblItem.Location = new System.Drawing.Point(0, 26);
            this.m_lblItem.Name = "m_lblItem";
            this.m_lblItem.Size = new System.Drawing.Size(193, 29);
            this.m_lblItem.Style = Foundation.WinGui.TransparentLabelStyle.MainText;
            this.m_lblItem.TabIndex = 17;
            this.m_lblItem.Text = "Product Description - Product Description ";
            this.m_lblItem.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblItem.UseMnemonic = false;
            // 
            // m_lblQuantity
            // 
            this.m_lblQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantity.LocalizationKey = null;
            this.m_lblQuantity.Location = new System.Drawing.Point(0, 14);
            this.m_lblQuantity.Name = "m_lblQuantity";
            this.m_lblQuantity.Size = new System.Drawing.Size(193, 18);
            this.m_lblQuantity.Style = Foundation.WinGui.TransparentLabelStyle.QuantityInfo;
            this.m_lblQuantity.TabIndex = 18;
            this.m_lblQuantity.Text = "#10000";
            this.m_lblQuantity.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblQuantity.UseMnemonic = false;
            // 
            // m_lblSSCC
            // 
            this.m_lblSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblSSCC.LocalizationKey = null;
            this.m_lblSSCC.Location = new System.Drawing.Point(19, 51);
            this.m_lblSSCC.Name = "m_lblSSCC";
            this.m_lblSSCC.Size = new System.Drawing.Size(171, 18);
            this.m_lblSSCC.Style = Foundation.WinGui.TransparentLabelStyle.QuantityInfo;
            this.m_lblSSCC.TabIndex = 18;
            this.m_lblSSCC.Text = "123456789012345678";
            this.m_lblSSCC.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblSSCC.UseMnemonic = false;
            // 
            // m_pbPallet
            // 
            this.m_pbPallet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_pbPallet.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.package;
            this.m_pbPallet.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbPallet.InitialImage = null;
            this.m_pbPallet.Location = new System.Drawing.Point(0, 51);
            this.m_pbPallet.Name = "m_pbPallet";
            this.m_pbPallet.Size = new System.Drawing.Size(19, 18);
            this.m_pbPallet.TabIndex = 14;
            this.m_pbPallet.TabStop = false;
            this.m_pbPallet.Visible = false;
            // 
            // m_pnlDescription
            // 
            this.m_pnlDescription.Controls.Add(this.m_lblLocation);
            this.m_pnlDescription.Controls.Add(this.m_lblSSCC);
            this.m_pnlDescription.Controls.Add(this.m_pbArrow);
            this.m_pnlDescription.Controls.Add(this.m_lblQuantity);
            this.m_pnlDescription.Controls.Add(this.m_lblItem);
            this.m_pnlDescription.Controls.Add(this.m_pbPallet);
            this.m_pnlDescription.Controls.Add(this.m_pbStep);
            this.m_pnlDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlDescription.Location = new System.Drawing.Point(0, 0);
            this.m_pnlDescription.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlDescription.Name = "m_pnlDescription";
            this.m_pnlDescription.Size = new System.Drawing.Size(190, 69);
            this.m_pnlDescription.TabIndex = 19;
            // 
            // m_tlpAlternateItem
            // 
            this.m_tlpAlternateItem.ColumnCount = 1;
            this.m_tlpAlternateItem.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpAlternateItem.Controls.Add(this.m_lblBestBeforeDate, 0, 2);
            this.m_tlpAlternateItem.Controls.Add(this.m_pnlDescription, 0, 0);
            this.m_tlpAlternateItem.Controls.Add(this.m_lblBatch, 0, 1);
            this.m_tlpAlternateItem.Controls.Add(this.m_pnlBeasReserved, 0, 3);
            this.m_tlpAlternateItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tlpAlternateItem.Location = new System.Drawing.Point(0, 0);
            this.m_tlpAlternateItem.Margin = new System.Windows.Forms.Padding(0);
            this.m_tlpAlternateItem.Name = "m_tlpAlternateItem";
            this.m_tlpAlternateItem.RowCount = 4;
            this.m_tlpAlternateItem.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpAlternateItem.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlpAlternateItem.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlpAlternateItem.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlpAlternateItem.Size = new System.Drawing.Size(190, 120);
            this.m_tlpAlternateItem.TabIndex = 20;
            // 
            // m_lblBestBeforeDate
            // 
            this.m_lblBestBeforeDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblBestBeforeDate.LocalizationKey = null;
            this.m_lblBestBeforeDate.Location = new System.Drawing.Point(3, 85);
            this.m_lblBestBeforeDate.Margin = new System.Windows.Forms.Padding(3, 0, 3, 2);
            this.m_lblBestBeforeDate.Name = "m_lblBestBeforeDate";
            this.m_lblBestBeforeDate.Size = new System.Drawing.Size(184, 13);
            this.m_lblBestBeforeDate.Style = Foundation.WinGui.TransparentLabelStyle.GreenText;
            this.m_lblBestBeforeDate.TabIndex = 21;
            this.m_lblBestBeforeDate.Text = "12/03/45";
            this.m_lblBestBeforeDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblBestBeforeDate.UseMnemonic = false;
            // 
            // m_lblBatch
            // 
            this.m_lblBatch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblBatch.LocalizationKey = null;
            this.m_lblBatch.Location = new System.Drawing.Point(3, 69);
            this.m_lblBatch.Margin = new System.Windows.Forms.Padding(3, 0, 3, 1);
            this.m_lblBatch.Name = "m_lblBatch";
            this.m_lblBatch.Size = new System.Drawing.Size(184, 15);
            this.m_lblBatch.Style = Foundation.WinGui.TransparentLabelStyle.GreenText;
            this.m_lblBatch.TabIndex = 21;
            this.m_lblBatch.Text = "BATCH001";
            this.m_lblBatch.UseMnemonic = false;
            // 
            // m_pnlBeasReserved
            // 
            this.m_pnlBeasReserved.Controls.Add(this.m_lblBeasReserved);
            this.m_pnlBeasReserved.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlBeasReserved.Location = new System.Drawing.Point(0, 100);
            this.m_pnlBeasReserved.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlBeasReserved.Name = "m_pnlReserved";
            this.m_pnlBeasReserved.Size = new System.Drawing.Size(190, 20);
            this.m_pnlBeasReserved.TabIndex = 22;
            // 
            // m_lblBeasReserved
            // 
            this.m_lblBeasReserved.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblBeasReserved.LocalizationKey = null;
            this.m_lblBeasReserved.Location = new System.Drawing.Point(1, 0);
            this.m_lblBeasReserved.Name = "m_lblReserved";
            this.m_lblBeasReserved.Size = new System.Drawing.Size(186, 18);
            this.m_lblBeasReserved.Style = Foundation.WinGui.TransparentLabelStyle.BeasReservedLabel;
            this.m_lblBeasReserved.TabIndex = 17;
            this.m_lblBeasReserved.Text = "RESERVED";
            this.m_lblBeasReserved.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblBeasReserved.UseMnemonic = false;
            // 
            // AlternateItemVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlpAlternateItem);
            this.Name = "AlternateItemVisualizer";
            this.Size = new System.Drawing.Size(190, 120);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbPallet)).EndInit();
            this.m_pnlDescription.ResumeLayout(false);
            this.m_tlpAlternateItem.ResumeLayout(false);
            this.m_pnlBeasReserved.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
