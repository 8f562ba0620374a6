/*
 * Shows the next item to pick on a small screen: location, quantity, description, batch,
 * best-before date, SSCC and a status text. Callers push values through write-only setters, and
 * only after Init has built the labels. Item code, barcode and description are cached so that any
 * one of their setters can rebuild the combined description, and quantity and unit are cached the
 * same way. ImagePath decides whether the camera icon is visible, and that visibility is the flag
 * the shared click handler checks before it opens a modal PictureWindow.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using TransparentStyledLabel = Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel;
using PictureBox = System.Windows.Forms.PictureBox;
using Panel = System.Windows.Forms.Panel;


namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    /// <summary>
    /// A write-only status panel in which each setter updates its labels right away.
    /// </summary>
    public class NextItemStatusWithSSCCVisualizer : StatusVisualizer
    {
        /// <summary>
        /// These fields cache setter inputs because some labels combine several values. Each setter
        /// stores its value here first and then reformats, so a value that has not been set yet is
        /// passed on as null (or 0 for the quantity).
        /// </summary>
        private string m_itemCode;
        private string m_itemDescription;
        private string m_itemBarcode;
        private string m_itemUom;
        private double m_quantity;
        private string m_imagePath;
        private string m_sscc;

        #region Controls

        #region Components

        private IContainer components;

        #endregion

        #region ControlsToCustomize
        


        [ControlCustomizationAttribute("lblLocation", false)]
        private TransparentStyledLabel m_lblLocation;
        
        [ControlCustomizationAttribute("lblProductDescription", false)]
        private TransparentStyledLabel m_lblProductDescription;
        
        [ControlCustomizationAttribute("lblBestBeforeDate", false)]
        private TransparentStyledLabel m_lblBestBeforeDate;
        
        [ControlCustomizationAttribute("lblBatchNumber", false)]
        private TransparentStyledLabel m_lblBatchNumber;
        
        [ControlCustomizationAttribute("lblBestBeforeDate_lbl", false)]
        private TransparentStyledLabel m_lblBestBeforeDate_lbl;
        
        [ControlCustomizationAttribute("lblBatchNumber_lbl", false)]
        private TransparentStyledLabel m_lblBatchNumber_lbl;
        
        /// <summary>
        /// The step and arrow images are fixed by InitializeComponent, and no member changes them
        /// afterwards.
        /// </summary>
        private PictureBox m_pbStep;

        private PictureBox m_pbArrow;

        [ControlCustomizationAttribute("lblQuantity", false)]
        private TransparentStyledLabel m_lblQuantity;

        /// <summary>
        /// This is a one-pixel-high grey separator at y=80, between the batch/date rows and the
        /// SSCC label.
        /// </summary>
        private Panel panel1;

        private PictureBox m_pbCamera;


        [ControlCustomizationAttribute("lblSSCC", false)]
        private TransparentStyledLabel m_lblSSCC;

        [ControlCustomizationAttribute("lblBeasReserved", false)]
        private TransparentStyledLabel m_lblBeasReserved;
        #endregion
        #endregion

        #region Ctor
        public NextItemStatusWithSSCCVisualizer()
        {
        }
        #endregion

        #region Init
        /// <summary>
        /// The labels are created in InitializeComponent, so every setter below throws until Init
        /// has run.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            this.InitializeComponent();
        }

        #endregion

        public string ItemCode
        {
            set
            {
                m_itemCode = value;
                // ItemCode, ItemBarcode and ItemDescription all rebuild the label, so the last one
                // set produces the final text.
                FormatItemDescription();
            }
        }

        /// <summary>
        /// The SSCC is shown exactly as given, with no formatting helper, unlike the quantity and
        /// the description.
        /// </summary>
        public string SSCC
        {
            set
            {
                m_sscc = value;
                m_lblSSCC.Text = m_sscc;
            }
        }

        public string ItemBarcode
        {
            set
            {
                m_itemBarcode = value;
                FormatItemDescription();
            }
        }

        public string ItemUOM
        {
            set
            {
                m_itemUom = value;
                FormatQuantity();
            }
        }

        public string ItemDescription
        {
            set
            {
                m_itemDescription = value;
                FormatItemDescription();
            }
        }

        public double Quantity
        {
            set
            {
                m_quantity = value;
                FormatQuantity();
            }
        }

        /// <summary>
        /// The location is not cached. It goes straight to the label, so nothing else can rebuild
        /// it later.
        /// </summary>
        public string StorageLocation
        {
            set
            {
                m_lblLocation.Text = value;
            }
        }

        public string ImagePath
        {
            set
            {
                // A null or empty path hides the icon, and that also turns off the description
                // click.
                m_pbCamera.Visible = !String.IsNullOrEmpty(value);
                // The path is kept only for the click handler, which passes it to PictureWindow.
                m_imagePath = value;
            }
        }

        public String BatchNumber
        {
            set
            {
                // Caption visibility is decided by reading the label's Text back after it is
                // assigned, not by testing the value directly.
                m_lblBatchNumber.Text = value;

                // Only the caption is hidden here. The value label stays visible, with empty text.
                if (String.IsNullOrEmpty(m_lblBatchNumber.Text))
                {
                    m_lblBatchNumber_lbl.Visible = false;
                }
                else
                {
                    m_lblBatchNumber_lbl.Visible = true;
                }
            }
        }

        public DateTime? BestBeforeDate
        {
            set
            {
                // Without a date, both caption and value are hidden. The previous date text is
                // kept but is not shown.
                if (value.HasValue)
                {
                    m_lblBestBeforeDate.Visible = true ;
                    m_lblBestBeforeDate_lbl.Visible = true;
                    // The nullable value itself is handed to BuildDate, even though HasValue has
                    // just been checked.
                    m_lblBestBeforeDate.Text = FormattingHelper.BuildDate(value);
                }
                else
                {
                    m_lblBestBeforeDate.Visible = false;
                    m_lblBestBeforeDate_lbl.Visible = false;
                }
            }
        }

        /// <summary>
        /// This changes only the caption wording. The caption's visibility is still controlled by
        /// the BatchNumber setter, so setting this text does not reveal a caption that was hidden.
        /// </summary>
        public string BatchNumberLabelText
        {
            set
            {
                m_lblBatchNumber_lbl.Text = value;
            }
        }

        /// <summary>
        /// As with the batch caption, visibility comes only from BestBeforeDate. A null date keeps
        /// this text hidden.
        /// </summary>
        public string BestBeforeDateLabelText
        {
            set
            {
                m_lblBestBeforeDate_lbl.Text = value;
            }
        }

        /// <summary>
        /// The status label is never hidden by this class. An empty string leaves a blank row at
        /// the bottom.
        /// </summary>
        public String BeasReservedLabel
        {
            set
            {
                m_lblBeasReserved.Text = value;
            }
        }

        /// <summary>
        /// The result is always "#" followed by whatever BuildQuantity returns. The third argument
        /// is false on every call.
        /// </summary>
        private void FormatQuantity()
        {
            // Both the Quantity and ItemUOM setters call this, so they can be set in any order.
            // Before the unit is set, a null unit is passed to the helper.
            m_lblQuantity.Text = "#" + FormattingHelper.BuildQuantity(m_quantity, m_itemUom, false);
        }

        /// <summary>
        /// Shows the description alone when it already contains the item code, so the code is not
        /// printed twice. Otherwise the helper combines code, description and barcode. The null
        /// checks come first because string.Contains throws on a null argument; any null value goes
        /// to the helper instead.
        /// </summary>
        private void FormatItemDescription()
        {
            // string.Contains is ordinal and case-sensitive. For example, code "A100" with
            // description "A100 Widget" shows "A100 Widget", while "a100 widget" goes to the
            // helper. An empty code always matches, because every string contains "", so the
            // description is shown alone.
            if (m_itemDescription != null && m_itemCode != null && m_itemDescription.Contains(m_itemCode))
            {
                m_lblProductDescription.Text = m_itemDescription;
                return;
            }

            m_lblProductDescription.Text = Fensanix.Foundation.Utilities.FormattingHelper.BuildItemDescription(m_itemCode, m_itemDescription, m_itemBarcode);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        #region Initialize Component
        /// <summary>
        /// Both the description label and the camera icon use this handler. It does nothing unless
        /// the camera is visible, which happens only when ImagePath is non-empty. The photo window
        /// is sized to the parent form and shown modally over it.
        /// </summary>
        private void m_lblProductDescription_Click(object sender, EventArgs e)
        {
            if (m_pbCamera.Visible)
            {
                // The window receives the cached raw description, not the combined label text,
                // together with the parent form's current size.
                PictureWindow pw = new PictureWindow(
                    m_itemDescription,
                    m_imagePath,
                    this.ParentForm.Size);

                // ShowDialog blocks here until the photo window is closed, with the parent form as
                // its owner.
                pw.ShowDialog(this.ParentForm);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when it was assigned. The child controls
            // added in InitializeComponent are disposed through base.Dispose as part of the
            // Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_lblLocation = new TransparentStyledLabel();
            this.m_lblProductDescription = new TransparentStyledLabel();
            this.m_lblBestBeforeDate = new TransparentStyledLabel();
            this.m_lblBatchNumber = new TransparentStyledLabel();
            this.m_lblBestBeforeDate_lbl = new TransparentStyledLabel();
            this.m_lblBatchNumber_lbl = new TransparentStyledLabel();
            this.m_pbStep = new PictureBox();
            this.m_pbArrow = new PictureBox();
            this.m_lblQuantity = new TransparentStyledLabel();
            this.panel1 = new Panel();
            this.m_pbCamera = new System.Windows.Forms.PictureBox();
            this.m_lblSSCC = new TransparentStyledLabel();
            this.m_lblBeasReserved = new TransparentStyledLabel();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCamera)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblLocation
            // 
            this.m_lblLocation.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblLocation.LocalizationKey = null;
            this.m_lblLocation.Location = new System.Drawing.Point(38, 3);
            this.m_lblLocation.Name = "m_lblLocation";
            this.m_lblLocation.Size = new System.Drawing.Size(122, 18);
            this.m_lblLocation.Style = TransparentLabelStyle.PickingStatus;
            this.m_lblLocation.TabIndex = 3;
            this.m_lblLocation.Text = "Z1-A-032-D1234";
            this.m_lblLocation.UseMnemonic = false;
            // 
            // m_lblProductDescription
            // 
            this.m_lblProductDescription.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblProductDescription.LocalizationKey = null;
            this.m_lblProductDescription.Location = new System.Drawing.Point(0, 21);
            this.m_lblProductDescription.Name = "m_lblProductDescription";
            this.m_lblProductDescription.Size = new System.Drawing.Size(227, 32);
            this.m_lblProductDescription.Style = TransparentLabelStyle.PickingItemDescription;
            this.m_lblProductDescription.TabIndex = 4;
            this.m_lblProductDescription.Text = "Product Description - Product Description ";
            this.m_lblProductDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblProductDescription.UseMnemonic = false;
            this.m_lblProductDescription.Click += new System.EventHandler(this.m_lblProductDescription_Click);
            // 
            // m_lblBestBeforeDate
            // 
            this.m_lblBestBeforeDate.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblBestBeforeDate.LocalizationKey = null;
            this.m_lblBestBeforeDate.Location = new System.Drawing.Point(119, 65);
            this.m_lblBestBeforeDate.Name = "m_lblBestBeforeDate";
            this.m_lblBestBeforeDate.Size = new System.Drawing.Size(121, 18);
            this.m_lblBestBeforeDate.Style = TransparentLabelStyle.PickingItemDescription;
            this.m_lblBestBeforeDate.TabIndex = 11;
            this.m_lblBestBeforeDate.Text = "10/12/2007";
            this.m_lblBestBeforeDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblBestBeforeDate.UseMnemonic = false;
            // 
            // m_lblBatchNumber
            // 
            this.m_lblBatchNumber.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblBatchNumber.LocalizationKey = null;
            this.m_lblBatchNumber.Location = new System.Drawing.Point(99, 52);
            this.m_lblBatchNumber.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblBatchNumber.Name = "m_lblBatchNumber";
            this.m_lblBatchNumber.Size = new System.Drawing.Size(141, 17);
            this.m_lblBatchNumber.Style = TransparentLabelStyle.PickingItemDescription;
            this.m_lblBatchNumber.TabIndex = 10;
            this.m_lblBatchNumber.Text = "LOT001";
            this.m_lblBatchNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblBatchNumber.UseMnemonic = false;
            // 
            // m_lblBestBeforeDate_lbl
            // 
            this.m_lblBestBeforeDate_lbl.LocalizationKey = null;
            this.m_lblBestBeforeDate_lbl.Location = new System.Drawing.Point(0, 65);
            this.m_lblBestBeforeDate_lbl.Name = "m_lblBestBeforeDate_lbl";
            this.m_lblBestBeforeDate_lbl.Size = new System.Drawing.Size(145, 18);
            this.m_lblBestBeforeDate_lbl.Style = TransparentLabelStyle.PickingStatusLabel;
            this.m_lblBestBeforeDate_lbl.TabIndex = 9;
            this.m_lblBestBeforeDate_lbl.Text = "Best Before Date:";
            this.m_lblBestBeforeDate_lbl.UseMnemonic = false;
            // 
            // m_lblBatchNumber_lbl
            // 
            this.m_lblBatchNumber_lbl.LocalizationKey = null;
            this.m_lblBatchNumber_lbl.Location = new System.Drawing.Point(0, 51);
            this.m_lblBatchNumber_lbl.Name = "m_lblBatchNumber_lbl";
            this.m_lblBatchNumber_lbl.Size = new System.Drawing.Size(122, 18);
            this.m_lblBatchNumber_lbl.Style = TransparentLabelStyle.PickingStatusLabel;
            this.m_lblBatchNumber_lbl.TabIndex = 8;
            this.m_lblBatchNumber_lbl.Text = "Batch Number:";
            this.m_lblBatchNumber_lbl.UseMnemonic = false;
            // 
            // m_pbStep
            // 
            this.m_pbStep.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbStep.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.step;
            this.m_pbStep.InitialImage = null;
            this.m_pbStep.Location = new System.Drawing.Point(1, 3);
            this.m_pbStep.Name = "m_pbStep";
            this.m_pbStep.Size = new System.Drawing.Size(22, 22);
            this.m_pbStep.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbStep.TabIndex = 12;
            this.m_pbStep.TabStop = false;
            // 
            // m_pbArrow
            // 
            this.m_pbArrow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbArrow.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.FromToArrow;
            this.m_pbArrow.InitialImage = null;
            this.m_pbArrow.Location = new System.Drawing.Point(24, 4);
            this.m_pbArrow.Name = "m_pbArrow";
            this.m_pbArrow.Size = new System.Drawing.Size(21, 18);
            this.m_pbArrow.TabIndex = 13;
            this.m_pbArrow.TabStop = false;
            // 
            // m_lblQuantity
            // 
            this.m_lblQuantity.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblQuantity.LocalizationKey = null;
            this.m_lblQuantity.Location = new System.Drawing.Point(119, 1);
            this.m_lblQuantity.Name = "m_lblQuantity";
            this.m_lblQuantity.Size = new System.Drawing.Size(124, 20);
            this.m_lblQuantity.Style = TransparentLabelStyle.PickingQuantity;
            this.m_lblQuantity.TabIndex = 10;
            this.m_lblQuantity.Text = "#10000 Kg";
            this.m_lblQuantity.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblQuantity.UseMnemonic = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.panel1.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.panel1.Location = new System.Drawing.Point(0, 80);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 1);
            this.panel1.TabIndex = 14;
            // 
            // m_pbCamera
            // 
            this.m_pbCamera.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
            this.m_pbCamera.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.camera2;
            this.m_pbCamera.Location = new System.Drawing.Point(214, 33);
            this.m_pbCamera.Name = "m_pbCamera";
            this.m_pbCamera.Size = new System.Drawing.Size(24, 24);
            this.m_pbCamera.TabIndex = 17;
            this.m_pbCamera.TabStop = false;
            this.m_pbCamera.Visible = false;
            this.m_pbCamera.Click += new System.EventHandler(this.m_lblProductDescription_Click);
            // 
            // m_lblSSCC
            // 
            this.m_lblSSCC.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblSSCC.LocalizationKey = null;
            this.m_lblSSCC.Location = new System.Drawing.Point(2, 81);
            this.m_lblSSCC.Name = "m_lblSSCC";
            this.m_lblSSCC.Size = new System.Drawing.Size(237, 19);
            this.m_lblSSCC.Style = TransparentLabelStyle.PickingSSCC;
            this.m_lblSSCC.TabIndex = 18;
            this.m_lblSSCC.Text = "123456789000000123";
            this.m_lblSSCC.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblSSCC.UseMnemonic = false;
            // 
            // m_lblBeasReserved
            // 
            this.m_lblBeasReserved.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblBeasReserved.LocalizationKey = null;
            this.m_lblBeasReserved.Location = new System.Drawing.Point(0, 100);
            this.m_lblBeasReserved.Name = "m_lblBeasReserved";
            this.m_lblBeasReserved.Size = new System.Drawing.Size(240, 18);
            this.m_lblBeasReserved.Style = TransparentLabelStyle.PickingBeasStatus;
            this.m_lblBeasReserved.TabIndex = 19;
            this.m_lblBeasReserved.Text = "RESERVED";
            this.m_lblBeasReserved.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblBeasReserved.UseMnemonic = false;
            // 
            // NextItemStatusWithSSCCVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblBeasReserved);
            this.Controls.Add(this.m_lblSSCC);
            this.Controls.Add(this.m_lblProductDescription);
            this.Controls.Add(this.m_lblLocation);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_pbArrow);
            this.Controls.Add(this.m_lblBestBeforeDate_lbl);
            this.Controls.Add(this.m_lblBatchNumber_lbl);
            this.Controls.Add(this.m_lblBatchNumber);
            this.Controls.Add(this.m_pbStep);
            this.Controls.Add(this.m_lblBestBeforeDate);
            this.Controls.Add(this.m_lblQuantity);
            this.Controls.Add(this.m_pbCamera);
            this.Name = "NextItemStatusWithSSCCVisualizer";
            this.Size = new System.Drawing.Size(240, 123);
            this.Controls.SetChildIndex(this.m_pbCamera, 0);
            this.Controls.SetChildIndex(this.m_lblQuantity, 0);
            this.Controls.SetChildIndex(this.m_lblBestBeforeDate, 0);
            this.Controls.SetChildIndex(this.m_pbStep, 0);
            this.Controls.SetChildIndex(this.m_lblBatchNumber, 0);
            this.Controls.SetChildIndex(this.m_lblBatchNumber_lbl, 0);
            this.Controls.SetChildIndex(this.m_lblBestBeforeDate_lbl, 0);
            this.Controls.SetChildIndex(this.m_pbArrow, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.m_lblLocation, 0);
            this.Controls.SetChildIndex(this.m_lblProductDescription, 0);
            this.Controls.SetChildIndex(this.m_lblSSCC, 0);
            this.Controls.SetChildIndex(this.m_lblBeasReserved, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCamera)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
