using System.ComponentModel;
using System.Security.Permissions;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Class containing all the logic to display the product information - Item Code, Item Name and GTIN.
    /// </summary>
    [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public class ProductVisualizer : VisualizerBase
    {
        /// <summary>
        /// Each setter rebuilds the label from all three fields, so they can be set in any order.
        /// Between calls the label shows the partial text.
        /// </summary>
        private string m_gtin;
        private string m_itemCode;
        private string m_itemName;

        /// <summary>
        /// Initializes a new instance of the <c>ProductVisualizer</c> class.
        /// </summary>
        public ProductVisualizer()
        {
        }

        /// <summary>
        /// Method that is called in the constructor.
        /// </summary>
        protected override void Init()
        {
            // The label is created here, and every setter writes to it, so no property may be set
            // before Init has run.
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the GTIN - global trade identification number.
        /// </summary>
        public string GTIN
        {
            get
            {
                return m_gtin;
            }

            set
            {               
                m_gtin = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Gets or sets the item code.
        /// </summary>
        public string ItemCode
        {
            get
            {
                return m_itemCode;
            }

            set
            { 
                m_itemCode = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Gets or sets the item name.
        /// </summary>
        public string ItemName
        {
            get
            {
                return m_itemName;
            }

            set
            {
                m_itemName = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Load the label text with the information about the product - Item Code - Item Name.
        /// </summary>
        protected override void LoadLabelText()
        {
            // Replaces the designer sample text the first time any of the three properties is set.
            // Null fields are passed through unchanged.
            m_lblProductDescription.Text = FormattingHelper.BuildItemDescription(m_itemCode, m_itemName, m_gtin);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblProductDescription = new Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblProductDescription
            // 
            this.m_lblProductDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblProductDescription.LocalizationKey = null;
            this.m_lblProductDescription.Location = new System.Drawing.Point(0, 0);
            this.m_lblProductDescription.Name = "m_lblProductDescription";
            this.m_lblProductDescription.Size = new System.Drawing.Size(177, 35);
            this.m_lblProductDescription.Style = Foundation.WinGui.TransparentLabelStyle.Solid;
            this.m_lblProductDescription.TabIndex = 0;
            this.m_lblProductDescription.Text = "GTIN - Product Description";
            this.m_lblProductDescription.UseMnemonic = false;
            // 
            // ProductVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblProductDescription);
            this.Name = "ProductVisualizer";
            this.Size = new System.Drawing.Size(177, 35);
            this.ResumeLayout(false);

        }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Visual element which displayes the products Description.
        /// </summary>
        [ControlCustomization("lblProductDescription", false)]
        private Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblProductDescription; 
        #endregion
    }
}
