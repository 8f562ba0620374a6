/*
 * Shows the next item to pick as a fixed-size panel of styled labels and icons: the location, the
 * description, the quantity, the batch, the best-before date, the SSCC, the total to pick and a
 * reserved marker. Some setters write straight into a label. Item code, barcode, description,
 * unit, quantity and total are kept in fields instead, and two shared format methods rebuild the
 * description and quantity texts from those fields each time any of them changes. Clicking the
 * description or the camera icon opens a picture window for the stored image path, but only while
 * the camera icon is visible.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.Data;
using TransparentLabelStyle = Fensanix.Foundation.WinGui.TransparentLabelStyle;
using PictureBox = System.Windows.Forms.PictureBox;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    /// <summary>
    /// Status panel for the next item to pick. Every public member is write-only and updates its
    /// labels as soon as it is set.
    /// </summary>
    public class NextItemStatusVisualizer : StatusVisualizer
    {
        /// <summary>
        /// The code, description and barcode fields feed only FormatItemDescription and start as
        /// null until their setters run.
        /// </summary>
        private String m_itemCode = null;
        private String m_itemDescription = null;
        private String m_itemBarcode = null;
        /// <summary>
        /// The unit is used only by FormatQuantity, so it does not appear in the total-to-pick
        /// label.
        /// </summary>
        private String m_itemUom = null;
        /// <summary>
        /// Starts at 0, so the quantity label shows a zero quantity until Quantity is set.
        /// </summary>
        private Double m_quantity = 0;
        /// <summary>
        /// A null value means there is no total, and the quantity is shown on its own.
        /// </summary>
        private double? m_quantityTotal = null;
        /// <summary>
        /// Formatted on its own, with no unit and no link to m_quantity or m_quantityTotal.
        /// </summary>
        private Double m_totalQuantityToPick = 0;
        /// <summary>
        /// This is read only when the camera picture is visible.
        /// </summary>
        private string m_imagePath = null;

        private IContainer components;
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
        private PictureBox m_pbStep;
        private PictureBox m_pbArrow;
        [ControlCustomizationAttribute("lblQuantity", false)]
        private TransparentStyledLabel m_lblQuantity;
        private Panel panel1;
        [ControlCustomizationAttribute("lblTotalQuantityToPick_lbl", false)]
        private TransparentStyledLabel m_lblTotalQuantityToPick_lbl;
        [ControlCustomizationAttribute("lblTotalQuantityToPick", false)]
        private TransparentStyledLabel m_lblTotalQuantityToPick;
        private PictureBox m_pbCamera;
        [ControlCustomizationAttribute("lblSSCC_lbl", false)]       
        private TransparentStyledLabel m_lblSSCC_lbl;
        [ControlCustomizationAttribute("lblSSCC", false)]
        private TransparentStyledLabel m_lblSSCC;
        private PictureBox m_pbAlternate;
        [ControlCustomizationAttribute("lblBeasReserved", false)]
        private TransparentStyledLabel m_lblBeasReserved;

        /// <summary>
        /// Nothing is built here; the child controls exist only after Init calls
        /// InitializeComponent.
        /// </summary>
        public NextItemStatusVisualizer():base()
        {
        }

        protected override void Init()
        {
            base.Init();
            // The labels and pictures are created here, so the setters below must not be called
            // before Init has run.
            InitializeComponent();
        }

        /// <summary>
        /// Setting the code re-runs the description check, so a description set earlier may switch
        /// between raw text and helper-built text.
        /// </summary>
        public String ItemCode
        {
            set
            {
                m_itemCode = value;
                FormatItemDescription();
            }
        }

        public String ItemBarcode
        {
            set
            {
                m_itemBarcode = value;
                FormatItemDescription();
            }
        }

        /// <summary>
        /// The unit changes only the quantity label; the total-to-pick label keeps its bare number.
        /// </summary>
        public String ItemUOM
        {
            set
            {
                m_itemUom = value;
                FormatQuantity();
            }
        }

        public String ItemDescription
        {
            set
            {
                m_itemDescription = value;
                FormatItemDescription();
            }
        }

        public Double Quantity
        {
            set
            {
                m_quantity = value;
                FormatQuantity();
            }
        }

        /// <summary>
        /// Unlike Quantity, this value is never combined with the unit or with QuantityTotal.
        /// </summary>
        public Double TotalQuantityToPick
        {
            set
            {
                m_totalQuantityToPick = value;
                FormatTotalQuantityToPick();
            }
        }

        /// <summary>
        /// The caption setters change only text; none of them changes visibility.
        /// </summary>
        public String TotalQuantityToPickLabelText
        {
            set
            {
                m_lblTotalQuantityToPick_lbl.Text = value;
            }
        }

        public String StorageLocation
        {
            set
            {
                m_lblLocation.Text = value;
            }
        }

        /// <summary>
        /// True hides the group and false shows it again; nothing else in the panel moves to fill
        /// the gap.
        /// </summary>
        public Boolean HidePickingLocation
        {
            set
            {
                // The location, its arrow and its step icon are hidden and shown together.
                m_lblLocation.Visible = !value;
                m_pbArrow.Visible = !value;
                m_pbStep.Visible = !value;
            }
        }

        public String ImagePath
        {
            // The icon is shown or hidden on every call, so setting null or an empty string after
            // a real path turns the click action off again.
            set
            {
                m_pbCamera.Visible = !String.IsNullOrEmpty(value);
                m_imagePath = value;
            }
        }

        public string BatchNumber
        {
            set
            {
                this.m_lblBatchNumber.Text = value;
                // Only the caption follows the batch text. The value label stays visible and shows
                // empty text when the batch is null or empty.
                if (String.IsNullOrEmpty(this.m_lblBatchNumber.Text))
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
                // A null date hides the value and its caption but leaves the previous date text in
                // the hidden label.
                if (value.HasValue)
                {
                    m_lblBestBeforeDate.Visible = true;
                    m_lblBestBeforeDate_lbl.Visible = true;
                    // The helper gets the nullable value itself, which is known to hold a date in
                    // this branch.
                    this.m_lblBestBeforeDate.Text = FormattingHelper.BuildDate(value);
                }
                else
                {
                    m_lblBestBeforeDate.Visible = false;
                    m_lblBestBeforeDate_lbl.Visible = false;
                }

            }
        }

        public String BatchNumberLabelText
        {
            set
            {
                m_lblBatchNumber_lbl.Text = value;
            }
        }

        public String BestBeforeDateLabelText
        {
            set
            {
                m_lblBestBeforeDate_lbl.Text = value;
            }
        }

        public String SSCCLabelText
        {
            set
            {
                m_lblSSCC_lbl.Text = value;
            }
        }

        /// <summary>
        /// Only the information icon follows this flag; it starts hidden in the layout.
        /// </summary>
        public Boolean IsAlternate
        {
            set
            {
                m_pbAlternate.Visible = value;
            }
        }

        public double? QuantityTotal
        {
            set
            {
                m_quantityTotal = value;
                FormatQuantity();
            }
        }

        public string SSCC
        {
            set
            {
                // A null or empty SSCC hides both labels and keeps the old text without showing
                // it.
                if (!String.IsNullOrEmpty(value))
                {
                    m_lblSSCC.Visible = true;
                    m_lblSSCC_lbl.Visible = true;
                    m_lblSSCC.Text = value;
                }
                else
                {
                    m_lblSSCC.Visible = false;
                    m_lblSSCC_lbl.Visible = false;
                }
            }
        }

        /// <summary>
        /// Only the text changes; the label stays visible and shows its layout text until this is
        /// set.
        /// </summary>
        public String BeasReservedLabel
        {
            set
            {
                m_lblBeasReserved.Text = value;
            }
        }

        #region Formatting methods

        /// <summary>
        /// Quantity, ItemUOM and QuantityTotal each call this, so they can be set in any order and
        /// the label always shows their latest combination.
        /// </summary>
        private void FormatQuantity()
        {
            // A missing or non-positive total falls back to the single-quantity text. For example,
            // QuantityTotal 0 or null with Quantity 5 shows only 5, while QuantityTotal 12 uses
            // the quantity-and-total text.
            if (!m_quantityTotal.HasValue || m_quantityTotal.Value <= 0)
            {
                // Both branches prefix the helper text with "#", and the unit may still be null if
                // ItemUOM was never set.
                m_lblQuantity.Text = "#" + FormattingHelper.BuildQuantity(m_quantity, m_itemUom, false);
            }
            else
            {
                // With Quantity 3, QuantityTotal 10 and unit Kg, the label shows "#" followed by
                // whatever BuildQuantityTotalDescription builds from 3, 10 and Kg.
                m_lblQuantity.Text = "#" + FormattingHelper.BuildQuantityTotalDescription(m_quantity, m_quantityTotal.Value, m_itemUom);
            }
        }

        /// <summary>
        /// The barcode is used only in the helper branch; when the description already holds the
        /// code, the barcode is left out of the text.
        /// </summary>
        private void FormatItemDescription()
        {
            // If the description already contains the item code, it is shown as it is so the code
            // does not appear twice. A null code or description always goes to the helper.
            if (m_itemDescription != null && m_itemCode != null && m_itemDescription.Contains(m_itemCode))
            {
                m_lblProductDescription.Text = m_itemDescription;
            }
            else
            {
                m_lblProductDescription.Text = Fensanix.Foundation.Utilities.FormattingHelper.BuildItemDescription(m_itemCode, m_itemDescription, m_itemBarcode);
            }
        }

        private void FormatTotalQuantityToPick()
        {
            // The empty unit keeps the total as a bare number.
            m_lblTotalQuantityToPick.Text = FormattingHelper.BuildQuantity(m_totalQuantityToPick, "", false);
        }

        #endregion

        /// <summary>
        /// Only forwards to the base class.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        private void m_lblProductDescription_Click(object sender, EventArgs e)
        {
            // This handler serves both the description label and the camera picture. Camera
            // visibility is the only gate, and ImagePath turns it on for a non-empty path.
            if (m_pbCamera.Visible)
            {
                // The dialog is sized from ParentForm, so the panel must be hosted on a form when
                // it is clicked.
                PictureWindow pw = new PictureWindow(m_itemDescription, m_imagePath, this.ParentForm.Size);
                // ShowDialog blocks here until the window closes, with the parent form as owner.
                pw.ShowDialog(this.ParentForm);
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the container is released here; the child controls go with base.Dispose, which
            // runs in both the disposing and the finalizer paths.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblLocation = new TransparentStyledLabel();
            this.m_lblProductDescription = new TransparentStyledLabel();
            this.m_lblBestBeforeDate = new TransparentStyledLabel();
            this.m_lblBatchNumber = new TransparentStyledLabel();
            this.m_lblBestBeforeDate_lbl = new TransparentStyledLabel();
            this.m_lblBatchNumber_lbl = new TransparentStyledLabel();
            this.m_lblQuantity = new TransparentStyledLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_lblTotalQuantityToPick_lbl = new TransparentStyledLabel();
            this.m_lblTotalQuantityToPick = new TransparentStyledLabel();
            this.m_lblSSCC_lbl = new TransparentStyledLabel();
            this.m_lblSSCC = new TransparentStyledLabel();
            this.m_pbArrow = new System.Windows.Forms.PictureBox();
            this.m_pbStep = new System.Windows.Forms.PictureBox();
            this.m_pbCamera = new System.Windows.Forms.PictureBox();
            this.m_pbAlternate = new System.Windows.Forms.PictureBox();
            this.m_lblBeasReserved = new TransparentStyledLabel();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCamera)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbAlternate)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblLocation
            // 
            this.m_lblLocation.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right);
            this.m_lblLocation.LocalizationKey = null;
            this.m_lblLocation.Location = new System.Drawing.Point(38, 3);
            this.m_lblLocation.Name = "m_lblLocation";
            this.m_lblLocation.Size = new System.Drawing.Size(179, 18);
            this.m_lblLocation.Style = TransparentLabelStyle.Location;
            this.m_lblLocation.TabIndex = 3;
            this.m_lblLocation.Text = "Z1-A-032-D1234";
            this.m_lblLocation.UseMnemonic = false;
            // 
            // m_lblProductDescription
            // 
            this.m_lblProductDescription.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right);
            this.m_lblProductDescription.LocalizationKey = null;
            this.m_lblProductDescription.Location = new System.Drawing.Point(0, 32);
            this.m_lblProductDescription.Name = "m_lblProductDescription";
            this.m_lblProductDescription.Size = new System.Drawing.Size(217, 32);
            this.m_lblProductDescription.Style = TransparentLabelStyle.ItemName;
            this.m_lblProductDescription.TabIndex = 4;
            this.m_lblProductDescription.Text = "Product Description - Product Description ";
            this.m_lblProductDescription.TextAlign = ContentAlignment.MiddleCenter;
            this.m_lblProductDescription.UseMnemonic = false;
            this.m_lblProductDescription.Click += new System.EventHandler(this.m_lblProductDescription_Click);
            // 
            // m_lblBestBeforeDate
            // 
            this.m_lblBestBeforeDate.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right);
            this.m_lblBestBeforeDate.LocalizationKey = null;
            this.m_lblBestBeforeDate.Location = new System.Drawing.Point(119, 75);
            this.m_lblBestBeforeDate.Name = "m_lblBestBeforeDate";
            this.m_lblBestBeforeDate.Size = new System.Drawing.Size(121, 18);
            this.m_lblBestBeforeDate.Style = TransparentLabelStyle.ItemName;
            this.m_lblBestBeforeDate.TabIndex = 11;
            this.m_lblBestBeforeDate.Text = "10/12/2007";
            this.m_lblBestBeforeDate.TextAlign = ContentAlignment.TopRight;
            this.m_lblBestBeforeDate.UseMnemonic = false;
            // 
            // m_lblBatchNumber
            // 
            this.m_lblBatchNumber.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right);
            this.m_lblBatchNumber.LocalizationKey = null;
            this.m_lblBatchNumber.Location = new System.Drawing.Point(99, 62);
            this.m_lblBatchNumber.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblBatchNumber.Name = "m_lblBatchNumber";
            this.m_lblBatchNumber.Size = new System.Drawing.Size(141, 17);
            this.m_lblBatchNumber.Style = TransparentLabelStyle.ItemName;
            this.m_lblBatchNumber.TabIndex = 10;
            this.m_lblBatchNumber.Text = "LOT001";
            this.m_lblBatchNumber.TextAlign = ContentAlignment.TopRight;
            this.m_lblBatchNumber.UseMnemonic = false;
            // 
            // m_lblBestBeforeDate_lbl
            // 
            this.m_lblBestBeforeDate_lbl.LocalizationKey = null;
            this.m_lblBestBeforeDate_lbl.Location = new System.Drawing.Point(0, 75);
            this.m_lblBestBeforeDate_lbl.Name = "m_lblBestBeforeDate_lbl";
            this.m_lblBestBeforeDate_lbl.Size = new System.Drawing.Size(145, 18);
            this.m_lblBestBeforeDate_lbl.Style = TransparentLabelStyle.FieldTitle;
            this.m_lblBestBeforeDate_lbl.TabIndex = 9;
            this.m_lblBestBeforeDate_lbl.Text = "Best Before Date:";
            this.m_lblBestBeforeDate_lbl.UseMnemonic = false;
            // 
            // m_lblBatchNumber_lbl
            // 
            this.m_lblBatchNumber_lbl.LocalizationKey = null;
            this.m_lblBatchNumber_lbl.Location = new System.Drawing.Point(0, 61);
            this.m_lblBatchNumber_lbl.Name = "m_lblBatchNumber_lbl";
            this.m_lblBatchNumber_lbl.Size = new System.Drawing.Size(122, 18);
            this.m_lblBatchNumber_lbl.Style = TransparentLabelStyle.FieldTitle;
            this.m_lblBatchNumber_lbl.TabIndex = 8;
            this.m_lblBatchNumber_lbl.Text = "Batch Number:";
            this.m_lblBatchNumber_lbl.UseMnemonic = false;
            // 
            // m_lblQuantity
            // 
            this.m_lblQuantity.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right);
            this.m_lblQuantity.LocalizationKey = null;
            this.m_lblQuantity.Location = new System.Drawing.Point(102, 16);
            this.m_lblQuantity.Name = "m_lblQuantity";
            this.m_lblQuantity.Size = new System.Drawing.Size(140, 20);
            this.m_lblQuantity.Style = TransparentLabelStyle.Quantity;
            this.m_lblQuantity.TabIndex = 10;
            this.m_lblQuantity.Text = "#10000000 Kg";
            this.m_lblQuantity.TextAlign = ContentAlignment.TopRight;
            this.m_lblQuantity.UseMnemonic = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right);
            this.panel1.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.panel1.Location = new System.Drawing.Point(0, 104);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 1);
            this.panel1.TabIndex = 14;
            // 
            // m_lblTotalQuantityToPick_lbl
            // 
            this.m_lblTotalQuantityToPick_lbl.LocalizationKey = null;
            this.m_lblTotalQuantityToPick_lbl.Location = new System.Drawing.Point(0, 104);
            this.m_lblTotalQuantityToPick_lbl.Name = "m_lblTotalQuantityToPick_lbl";
            this.m_lblTotalQuantityToPick_lbl.Size = new System.Drawing.Size(187, 17);
            this.m_lblTotalQuantityToPick_lbl.Style = TransparentLabelStyle.FieldTitle;
            this.m_lblTotalQuantityToPick_lbl.TabIndex = 15;
            this.m_lblTotalQuantityToPick_lbl.Text = "Total quantity to pick:";
            this.m_lblTotalQuantityToPick_lbl.UseMnemonic = false;
            // 
            // m_lblTotalQuantityToPick
            // 
            this.m_lblTotalQuantityToPick.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right);
            this.m_lblTotalQuantityToPick.LocalizationKey = null;
            this.m_lblTotalQuantityToPick.Location = new System.Drawing.Point(116, 104);
            this.m_lblTotalQuantityToPick.Name = "m_lblTotalQuantityToPick";
            this.m_lblTotalQuantityToPick.Size = new System.Drawing.Size(124, 16);
            this.m_lblTotalQuantityToPick.Style = TransparentLabelStyle.ItemName;
            this.m_lblTotalQuantityToPick.TabIndex = 16;
            this.m_lblTotalQuantityToPick.Text = "10000";
            this.m_lblTotalQuantityToPick.TextAlign = ContentAlignment.TopRight;
            this.m_lblTotalQuantityToPick.UseMnemonic = false;
            // 
            // m_lblSSCC_lbl
            // 
            this.m_lblSSCC_lbl.LocalizationKey = null;
            this.m_lblSSCC_lbl.Location = new System.Drawing.Point(0, 88);
            this.m_lblSSCC_lbl.Name = "m_lblSSCC_lbl";
            this.m_lblSSCC_lbl.Size = new System.Drawing.Size(122, 18);
            this.m_lblSSCC_lbl.Style = TransparentLabelStyle.FieldTitle;
            this.m_lblSSCC_lbl.TabIndex = 18;
            this.m_lblSSCC_lbl.Text = "SSCC:";
            this.m_lblSSCC_lbl.UseMnemonic = false;
            // 
            // m_lblSSCC
            // 
            this.m_lblSSCC.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right);
            this.m_lblSSCC.LocalizationKey = null;
            this.m_lblSSCC.Location = new System.Drawing.Point(78, 88);
            this.m_lblSSCC.Name = "m_lblSSCC";
            this.m_lblSSCC.Size = new System.Drawing.Size(162, 18);
            this.m_lblSSCC.Style = TransparentLabelStyle.ItemName;
            this.m_lblSSCC.TabIndex = 19;
            this.m_lblSSCC.Text = "123456789012345678";
            this.m_lblSSCC.TextAlign = ContentAlignment.TopRight;
            this.m_lblSSCC.UseMnemonic = false;
            // 
            // m_pbArrow
            // 
            this.m_pbArrow.BackgroundImageLayout = ImageLayout.Zoom;
            this.m_pbArrow.Image = (System.Drawing.Image)Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.FromToArrow;
            this.m_pbArrow.InitialImage = null;
            this.m_pbArrow.Location = new System.Drawing.Point(24, 4);
            this.m_pbArrow.Name = "m_pbArrow";
            this.m_pbArrow.Size = new System.Drawing.Size(21, 18);
            this.m_pbArrow.TabIndex = 13;
            this.m_pbArrow.TabStop = false;
            // 
            // m_pbStep
            // 
            this.m_pbStep.BackgroundImageLayout = ImageLayout.Zoom;
            this.m_pbStep.Image = (System.Drawing.Image)Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.step;
            this.m_pbStep.InitialImage = null;
            this.m_pbStep.Location = new System.Drawing.Point(1, 3);
            this.m_pbStep.Name = "m_pbStep";
            this.m_pbStep.Size = new System.Drawing.Size(22, 22);
            this.m_pbStep.SizeMode = PictureBoxSizeMode.Zoom;
            this.m_pbStep.TabIndex = 12;
            this.m_pbStep.TabStop = false;
            // 
            // m_pbCamera
            // 
            this.m_pbCamera.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right))); 
            this.m_pbCamera.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.camera2;
            this.m_pbCamera.Location = new System.Drawing.Point(214, 40);
            this.m_pbCamera.Name = "m_pbCamera";
            this.m_pbCamera.Size = new System.Drawing.Size(24, 24);
            this.m_pbCamera.TabIndex = 17;
            this.m_pbCamera.TabStop = false;
            this.m_pbCamera.Visible = false;
            this.m_pbCamera.Click += new System.EventHandler(this.m_lblProductDescription_Click);
            // 
            // m_pbAlternate
            // 
            this.m_pbAlternate.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_pbAlternate.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.information1;
            this.m_pbAlternate.Location = new System.Drawing.Point(223, 3);
            this.m_pbAlternate.Name = "m_pbAlternate";
            this.m_pbAlternate.Size = new System.Drawing.Size(16, 16);
            this.m_pbAlternate.TabIndex = 20;
            this.m_pbAlternate.TabStop = false;
            this.m_pbAlternate.Visible = false;
            // 
            // m_lblBeasReserved
            // 
            this.m_lblBeasReserved.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right);
            this.m_lblBeasReserved.LocalizationKey = null;
            this.m_lblBeasReserved.Location = new System.Drawing.Point(0, 18);
            this.m_lblBeasReserved.Name = "m_lblBeasReserved";
            this.m_lblBeasReserved.Size = new System.Drawing.Size(122, 18);
            this.m_lblBeasReserved.Style = TransparentLabelStyle.BeasReserved;
            this.m_lblBeasReserved.TabIndex = 21;
            this.m_lblBeasReserved.Text = "RESERVED";
            this.m_lblBeasReserved.TextAlign = ContentAlignment.MiddleCenter;
            this.m_lblBeasReserved.UseMnemonic = false;
            // 
            // NextItemStatusVisualizer
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.m_lblBeasReserved);
            this.Controls.Add(this.m_lblQuantity);
            this.Controls.Add(this.m_lblSSCC);
            this.Controls.Add(this.m_lblSSCC_lbl);
            this.Controls.Add(this.m_lblProductDescription);
            this.Controls.Add(this.m_lblLocation);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_pbArrow);
            this.Controls.Add(this.m_lblBestBeforeDate_lbl);
            this.Controls.Add(this.m_lblBatchNumber_lbl);
            this.Controls.Add(this.m_lblBatchNumber);
            this.Controls.Add(this.m_pbStep);
            this.Controls.Add(this.m_lblTotalQuantityToPick_lbl);
            this.Controls.Add(this.m_lblBestBeforeDate);
            this.Controls.Add(this.m_lblTotalQuantityToPick);
            this.Controls.Add(this.m_pbCamera);
            this.Controls.Add(this.m_pbAlternate);
            this.Name = "NextItemStatusVisualizer";
            this.Size = new System.Drawing.Size(240, 122);
            this.Controls.SetChildIndex(this.m_pbAlternate, 0);
            this.Controls.SetChildIndex(this.m_pbCamera, 0);
            this.Controls.SetChildIndex(this.m_lblTotalQuantityToPick, 0);
            this.Controls.SetChildIndex(this.m_lblBestBeforeDate, 0);
            this.Controls.SetChildIndex(this.m_lblTotalQuantityToPick_lbl, 0);
            this.Controls.SetChildIndex(this.m_pbStep, 0);
            this.Controls.SetChildIndex(this.m_lblBatchNumber, 0);
            this.Controls.SetChildIndex(this.m_lblBatchNumber_lbl, 0);
            this.Controls.SetChildIndex(this.m_lblBestBeforeDate_lbl, 0);
            this.Controls.SetChildIndex(this.m_pbArrow, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.m_lblLocation, 0);
            this.Controls.SetChildIndex(this.m_lblProductDescription, 0);
            this.Controls.SetChildIndex(this.m_lblSSCC_lbl, 0);
            this.Controls.SetChildIndex(this.m_lblSSCC, 0);
            this.Controls.SetChildIndex(this.m_lblQuantity, 0);
            this.Controls.SetChildIndex(this.m_lblBeasReserved, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCamera)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbAlternate)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion            
    }
}
