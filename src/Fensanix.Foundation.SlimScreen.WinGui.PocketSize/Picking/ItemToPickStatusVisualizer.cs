/*
 * Shows one item to pick in a fixed 240×120 panel: storage locations, description, packaging
 * types, batch number and best-before date, plus a camera icon that opens a picture window.
 * InitializeComponent builds every control from Init, and the setters then write straight into
 * those labels and toggle their visibility. The raw description and the image path are kept in
 * fields for the click handler. That handler uses the camera icon's visibility, set by ImagePath,
 * to decide whether to open a modal PictureWindow sized to the parent form.
 */
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SlimScreen;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.PocketSize;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PictureBox = System.Windows.Forms.PictureBox;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    /// <summary>
    /// ItemToPickStatusVisualizer
    /// </summary>
    public class ItemToPickStatusVisualizer : StatusVisualizer
    {
        #region Private fields

        private string m_itemCode;

        /// <summary>
        /// Unformatted text as given to ItemDescription. The label shows a formatted copy, but
        /// PictureWindow receives this value.
        /// </summary>
        private string m_itemDescription;

        /// <summary>
        /// Handed to PictureWindow, which can only open while m_pbCamera is visible.
        /// </summary>
        private string m_imagePath;

        /// <summary>
        /// Dispose only disposes this when it is non-null.
        /// </summary>
        private IContainer components;

        [ControlCustomizationAttribute("lblLocation", false)]
        private TransparentStyledLabel m_lblLocation = null;
                
        [ControlCustomizationAttribute("lblProductDescription", false)]
        private TransparentStyledLabel m_lblProductDescription = null;

        [ControlCustomizationAttribute("lblBestBeforeDate", false)]
        private TransparentStyledLabel m_lblBestBeforeDate = null;

        [ControlCustomizationAttribute("lblBatchNumber", false)]
        private TransparentStyledLabel m_lblBatchNumber = null;

        [ControlCustomizationAttribute("lblBestBeforeDate_lbl", false)]
        private TransparentStyledLabel m_lblBestBeforeDate_lbl = null;

        [ControlCustomizationAttribute("lblBatchNumber_lbl", false)]
        private TransparentStyledLabel m_lblBatchNumber_lbl = null;

        /// <summary>
        /// Step icon at the top left, followed by the arrow and then the location label.
        /// </summary>
        private PictureBox m_pbStep;
        private PictureBox m_pbArrow;
        /// <summary>
        /// Hidden at start and shown by ImagePath. Its click event runs the same handler as the
        /// description label.
        /// </summary>
        private PictureBox m_pbCamera;

        [ControlCustomizationAttribute("lblPackagingTypes", false)]
        private TransparentStyledLabel m_lblPackagingTypes;

        #endregion

        #region Instance constructor

        /// <summary>
        /// ItemToPickStatusVisualizer constructor
        /// </summary>
        public ItemToPickStatusVisualizer()
        {
        }

        #endregion

        #region StatusVisualizer methods

        protected override void Init()
        {
            base.Init();
            // Controls are created here, not in the constructor, so the property setters must only
            // be called after Init or they reach null fields.
            this.InitializeComponent();
        }

        #endregion
        
        #region Public properties

        /// <summary>
        /// Write-only. The code is stored in m_itemCode but is not shown in any label.
        /// </summary>
        public string ItemCode
        {
            set { m_itemCode = value; }
        }

        public string ItemDescription
        {
            set 
            { 
                m_itemDescription = value;
                // The raw description is kept for the picture window; only the label gets the
                // formatted text.
                this.FormatItemDescription();
            }
        }

        /// <summary>
        /// Goes straight to the label with no visibility change, so an empty value leaves a blank
        /// 39-pixel band at y 56.
        /// </summary>
        public string ItemPackagingTypes
        {
            set
            {
                m_lblPackagingTypes.Text = value;
            }
        }

        public string StorageLocations
        {
            set 
            { 
                m_lblLocation.Text = value;
                // The arrow (x 24–45) overlaps the start of the location label (x 38), so the
                // arrow goes behind and the label in front to keep the location text readable over
                // it.
                m_pbArrow.SendToBack();
                m_lblLocation.BringToFront();
            }
        }

        public string ImagePath
        {
            set
            {
                // This visibility is the flag the click handler reads. Null and empty paths both
                // hide the icon.
                m_pbCamera.Visible = !string.IsNullOrEmpty(value);
                m_imagePath = value;
            }
        }

        public string BatchNumber
        {
            set 
            { 
                m_lblBatchNumber.Text = value;
                // Reads the label back instead of value, so null and empty both count as empty.
                // Only the caption is hidden; the value label stays visible with no text.
                if (string.IsNullOrEmpty(m_lblBatchNumber.Text))
                {
                    this.m_lblBatchNumber_lbl.Visible = false;
                }
                else
                {
                    this.m_lblBatchNumber_lbl.Visible = true;
                }
            }
        }

        public DateTime? BestBeforeDate
        {
            set 
            { 
                // On null the previous date text stays in the hidden label until a new date is
                // set.
                if(value != null)
                {
                    this.m_lblBestBeforeDate.Visible = true;
                    this.m_lblBestBeforeDate_lbl.Visible = true;
                    this.m_lblBestBeforeDate.Text = FormattingHelper.BuildDate(value); 
                }
                else
                {
                    this.m_lblBestBeforeDate.Visible = false;
                    this.m_lblBestBeforeDate_lbl.Visible = false;
                }          
            }
        }

        /// <summary>
        /// Sets only the caption text. BatchNumber separately decides whether the caption is
        /// visible, so these two setters can be called in either order.
        /// </summary>
        public string BatchNumberLabelText
        {
            set
            {
                this.m_lblBatchNumber_lbl.Text = value;
            }
        }
        /// <summary>
        /// Sets only the caption text. BestBeforeDate decides whether it is visible, so a caption
        /// set here stays hidden while the date is null.
        /// </summary>
        public string BestBeforeDateLabelText
        {
            set
            {
                this.m_lblBestBeforeDate_lbl.Text = value;
            }
        }

        #endregion

        #region Private methods
        
        #region m_lblProductDescription methods

        /// <summary>
        /// Passes null for the first and third arguments, so only the description feeds the
        /// formatted label text. It runs again on every ItemDescription assignment.
        /// </summary>
        private void FormatItemDescription()
        {
            m_lblProductDescription.Text = FormattingHelper.BuildItemDescription(null, m_itemDescription, null);
        }
        
        #endregion

        #endregion

        #region Event handlers

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        private void m_lblProductDescription_Click(object sender, EventArgs e)
        {
            // The camera icon and the description label share this handler. The camera's
            // visibility is the only check, so tapping the description does nothing when no image
            // path was set.
            if (this.m_pbCamera.Visible)
            {
                // Needs the control to be hosted on a form, because ParentForm supplies both the
                // window size and the dialog owner.
                PictureWindow pw = new PictureWindow(m_itemDescription, m_imagePath, this.ParentForm.Size);
                DialogResult result = pw.ShowDialog(this.ParentForm);
            }
        }
        
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows.Forms.Designer

        /// <summary>
        /// Lays out the 240×120 panel. The sample texts set here stay visible only until the
        /// setters overwrite them.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblLocation = new Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblProductDescription = new Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblBestBeforeDate = new Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblBatchNumber = new Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblBestBeforeDate_lbl = new Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblBatchNumber_lbl = new Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblPackagingTypes = new Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_pbArrow = new System.Windows.Forms.PictureBox();
            this.m_pbStep = new System.Windows.Forms.PictureBox();
            this.m_pbCamera = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCamera)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblLocation
            // 
            this.m_lblLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblLocation.LocalizationKey = null;
            this.m_lblLocation.Location = new System.Drawing.Point(38, 2);
            this.m_lblLocation.Name = "m_lblLocation";
            this.m_lblLocation.Size = new System.Drawing.Size(202, 36);
            this.m_lblLocation.Style = Foundation.WinGui.TransparentLabelStyle.Value;
            this.m_lblLocation.TabIndex = 3;
            this.m_lblLocation.Text = "Loc1, Loc2, Loc3, Loc4, Loc5, Loc6, Loc7, Loc8, Loc9, Loc10";
            this.m_lblLocation.UseMnemonic = false;
            // 
            // m_lblProductDescription
            // 
            this.m_lblProductDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblProductDescription.LocalizationKey = null;
            this.m_lblProductDescription.Location = new System.Drawing.Point(0, 28);
            this.m_lblProductDescription.Name = "m_lblProductDescription";
            this.m_lblProductDescription.Size = new System.Drawing.Size(227, 32);
            this.m_lblProductDescription.Style = Foundation.WinGui.TransparentLabelStyle.Title;
            this.m_lblProductDescription.TabIndex = 4;
            this.m_lblProductDescription.Text = "Product Description - Product Description ";
            this.m_lblProductDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblProductDescription.UseMnemonic = false;
            this.m_lblProductDescription.Click += new System.EventHandler(this.m_lblProductDescription_Click);
            // 
            // m_lblBestBeforeDate
            // 
            this.m_lblBestBeforeDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblBestBeforeDate.LocalizationKey = null;
            this.m_lblBestBeforeDate.Location = new System.Drawing.Point(119, 101);
            this.m_lblBestBeforeDate.Name = "m_lblBestBeforeDate";
            this.m_lblBestBeforeDate.Size = new System.Drawing.Size(121, 18);
            this.m_lblBestBeforeDate.Style = Foundation.WinGui.TransparentLabelStyle.Sum;
            this.m_lblBestBeforeDate.TabIndex = 11;
            this.m_lblBestBeforeDate.Text = "10/12/2007";
            this.m_lblBestBeforeDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblBestBeforeDate.UseMnemonic = false;
            // 
            // m_lblBatchNumber
            // 
            this.m_lblBatchNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblBatchNumber.LocalizationKey = null;
            this.m_lblBatchNumber.Location = new System.Drawing.Point(99, 89);
            this.m_lblBatchNumber.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblBatchNumber.Name = "m_lblBatchNumber";
            this.m_lblBatchNumber.Size = new System.Drawing.Size(141, 17);
            this.m_lblBatchNumber.Style = Foundation.WinGui.TransparentLabelStyle.Sum;
            this.m_lblBatchNumber.TabIndex = 10;
            this.m_lblBatchNumber.Text = "LOT001";
            this.m_lblBatchNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblBatchNumber.UseMnemonic = false;
            // 
            // m_lblBestBeforeDate_lbl
            // 
            this.m_lblBestBeforeDate_lbl.LocalizationKey = null;
            this.m_lblBestBeforeDate_lbl.Location = new System.Drawing.Point(0, 101);
            this.m_lblBestBeforeDate_lbl.Name = "m_lblBestBeforeDate_lbl";
            this.m_lblBestBeforeDate_lbl.Size = new System.Drawing.Size(145, 18);
            this.m_lblBestBeforeDate_lbl.Style = Foundation.WinGui.TransparentLabelStyle.Title;
            this.m_lblBestBeforeDate_lbl.TabIndex = 9;
            this.m_lblBestBeforeDate_lbl.Text = "Best Before Date:";
            this.m_lblBestBeforeDate_lbl.UseMnemonic = false;
            // 
            // m_lblBatchNumber_lbl
            // 
            this.m_lblBatchNumber_lbl.LocalizationKey = null;
            this.m_lblBatchNumber_lbl.Location = new System.Drawing.Point(0, 88);
            this.m_lblBatchNumber_lbl.Name = "m_lblBatchNumber_lbl";
            this.m_lblBatchNumber_lbl.Size = new System.Drawing.Size(122, 18);
            this.m_lblBatchNumber_lbl.Style = Foundation.WinGui.TransparentLabelStyle.Title;
            this.m_lblBatchNumber_lbl.TabIndex = 8;
            this.m_lblBatchNumber_lbl.Text = "Batch Number:";
            this.m_lblBatchNumber_lbl.UseMnemonic = false;
            // 
            // m_lblPackagingTypes
            // 
            this.m_lblPackagingTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblPackagingTypes.LocalizationKey = null;
            this.m_lblPackagingTypes.Location = new System.Drawing.Point(0, 56);
            this.m_lblPackagingTypes.Name = "m_lblPackagingTypes";
            this.m_lblPackagingTypes.Size = new System.Drawing.Size(240, 39);
            this.m_lblPackagingTypes.Style = Foundation.WinGui.TransparentLabelStyle.Sum;
            this.m_lblPackagingTypes.TabIndex = 18;
            this.m_lblPackagingTypes.Text = "100 pallet, 300 trays, 500 boxes, 700 pieces";
            this.m_lblPackagingTypes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblPackagingTypes.UseMnemonic = false;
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
            // m_pbCamera
            // 
            this.m_pbCamera.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pbCamera.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.camera2;
            this.m_pbCamera.Location = new System.Drawing.Point(214, 35);
            this.m_pbCamera.Name = "m_pbCamera";
            this.m_pbCamera.Size = new System.Drawing.Size(24, 24);
            this.m_pbCamera.TabIndex = 17;
            this.m_pbCamera.TabStop = false;
            this.m_pbCamera.Visible = false;
            this.m_pbCamera.Click += new System.EventHandler(this.m_lblProductDescription_Click);
            // 
            // ItemToPickStatusVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblPackagingTypes);
            this.Controls.Add(this.m_lblProductDescription);
            this.Controls.Add(this.m_lblLocation);
            this.Controls.Add(this.m_pbArrow);
            this.Controls.Add(this.m_lblBestBeforeDate_lbl);
            this.Controls.Add(this.m_lblBatchNumber_lbl);
            this.Controls.Add(this.m_lblBatchNumber);
            this.Controls.Add(this.m_pbStep);
            this.Controls.Add(this.m_lblBestBeforeDate);
            this.Controls.Add(this.m_pbCamera);
            this.Name = "ItemToPickStatusVisualizer";
            this.Size = new System.Drawing.Size(240, 120);
            this.Controls.SetChildIndex(this.m_pbCamera, 0);
            this.Controls.SetChildIndex(this.m_lblBestBeforeDate, 0);
            this.Controls.SetChildIndex(this.m_pbStep, 0);
            this.Controls.SetChildIndex(this.m_lblBatchNumber, 0);
            this.Controls.SetChildIndex(this.m_lblBatchNumber_lbl, 0);
            this.Controls.SetChildIndex(this.m_lblBestBeforeDate_lbl, 0);
            this.Controls.SetChildIndex(this.m_pbArrow, 0);
            this.Controls.SetChildIndex(this.m_lblLocation, 0);
            this.Controls.SetChildIndex(this.m_lblProductDescription, 0);
            this.Controls.SetChildIndex(this.m_lblPackagingTypes, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCamera)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
