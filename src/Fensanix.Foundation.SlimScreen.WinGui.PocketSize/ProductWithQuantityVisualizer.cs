using System;
using System.ComponentModel;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.WinGui;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties;
using Fensanix.Foundation.WinGui.PocketSize;
using System.Drawing;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.Utilities;
using PictureBox = System.Windows.Forms.PictureBox;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Visualizer showing a product's description and quantity. When clicked it opens a popup dialog showing the product's image.
    /// </summary>
    public class ProductWithQuantityVisualizer : VisualizerBase
    {
        private string m_itemCode;
        private string m_itemDescription;
        private string m_imagePath;
        private double m_quantity;
        private string m_uom;

        #region Construction

        /// <summary>
        /// Creates a new instance of the visualizer.
        /// </summary>
        public ProductWithQuantityVisualizer() : base() { }

        /// <summary>
        /// Performs extra initialization tasks that are common to all constructors.
        /// </summary>
        protected override void Init()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Sets the product's identification code.
        /// </summary>
        public string ItemCode
        {
            set { m_itemCode = value; }
        }

        /// <summary>
        /// Sets the product's description.
        /// </summary>
        public string ItemDescription
        {
            // Every setter reformats both labels, so the values can be set in any order. Whatever
            // is not set yet shows as its default: a null description or a quantity of 0.
            set { m_itemDescription = value; FormatItemDescription(); }
        }

        /// <summary>
        /// Formats the quantity and the m_UOM then displays the items quantity and unit of measure.
        /// </summary>
        public double Quantity
        {
            set { m_quantity = value; FormatItemDescription(); }
        }

        /// <summary>
        /// Sets the UoM related to the quantity.
        /// </summary>
        public string Uom
        {
            set { m_uom = value; FormatItemDescription(); }
        }

        /// <summary>
        /// Sets the local path to the product's image. This will be shown as a popup dialog when clicked.
        /// </summary>
        public string ImagePath
        {
            set
            {
                // The camera icon's visibility is the only flag the click handler checks. A null
                // or empty path hides the icon, and clicks then open nothing.
                m_pbCamera.Visible = !String.IsNullOrEmpty(value);
                m_imagePath = value;
            }
        }
        #endregion

        #region Private Methods

        private void FormatItemDescription()
        {
            // Only the description is passed to the builder. The other two arguments are null, so
            // the code stored by ItemCode does not reach the label.
            m_lblProductDescription.Text = FormattingHelper.BuildItemDescription(null, m_itemDescription, null);
            m_lblQuantity.Text = FormattingHelper.BuildQuantity(m_quantity, m_uom, false);
        }

        /// <summary>
        /// Raises the Load event.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Handles the description label/image click by opening a popup window when the corresponding image is set.
        /// </summary>
        /// <param name="sender">Event source object. Parameter is not used.</param>
        /// <param name="e">Event arguments. Parameter is not used.</param>
        private void m_lblProductDescription_Click(object sender, EventArgs e)
        {
            // The label and the camera icon both use this handler. A visible icon means a
            // non-empty image path was set.
            if (m_pbCamera.Visible)
            {
                // The window is sized from the hosting form and shown modally over it. The using
                // block disposes it once the dialog closes.
                using (Form window = new PictureWindow(m_itemDescription, m_imagePath, ParentForm.Size))
                {
                    window.ShowDialog(ParentForm);
                }
            }
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Indicates whether this method was explicitly called.</param>
        protected override void Dispose(bool disposing)
        {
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
            this.m_lblProductDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_pbCamera = new System.Windows.Forms.PictureBox();
            this.m_lblQuantity = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCamera)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblProductDescription
            // 
            this.m_lblProductDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblProductDescription.LocalizationKey = null;
            this.m_lblProductDescription.Location = new System.Drawing.Point(0, 0);
            this.m_lblProductDescription.Name = "m_lblProductDescription";
            this.m_lblProductDescription.Size = new System.Drawing.Size(161, 35);
            this.m_lblProductDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.CaptionLarge;
            this.m_lblProductDescription.TabIndex = 4;
            this.m_lblProductDescription.Text = "Product Description - Product Description ";
            this.m_lblProductDescription.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblProductDescription.UseMnemonic = false;
            this.m_lblProductDescription.Click += new System.EventHandler(this.m_lblProductDescription_Click);
            // 
            // m_pbCamera
            // 
            this.m_pbCamera.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pbCamera.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.camera2;
            this.m_pbCamera.Location = new System.Drawing.Point(151, 2);
            this.m_pbCamera.Name = "m_pbCamera";
            this.m_pbCamera.Size = new System.Drawing.Size(24, 24);
            this.m_pbCamera.TabIndex = 17;
            this.m_pbCamera.TabStop = false;
            this.m_pbCamera.Visible = false;
            this.m_pbCamera.Click += new System.EventHandler(this.m_lblProductDescription_Click);
            // 
            // m_lblQuantity
            // 
            this.m_lblQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantity.LocalizationKey = null;
            this.m_lblQuantity.Location = new System.Drawing.Point(0, 30);
            this.m_lblQuantity.Name = "m_lblQuantity";
            this.m_lblQuantity.Size = new System.Drawing.Size(177, 20);
            this.m_lblQuantity.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.CaptionRight;
            this.m_lblQuantity.TabIndex = 18;
            this.m_lblQuantity.Text = "100 pieces";
            this.m_lblQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_lblQuantity.UseMnemonic = false;
            // 
            // ProductWithQuantityVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblQuantity);
            this.Controls.Add(this.m_lblProductDescription);
            this.Controls.Add(this.m_pbCamera);
            this.Name = "ProductWithQuantityVisualizer";
            this.Size = new System.Drawing.Size(177, 49);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCamera)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        [ControlCustomization("lblProductDescription", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblProductDescription;
        private PictureBox m_pbCamera;
        [ControlCustomization("lblQuantity", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblQuantity;
    }
}
