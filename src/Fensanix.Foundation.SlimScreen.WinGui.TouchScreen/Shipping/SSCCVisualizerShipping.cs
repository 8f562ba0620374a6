/*
 * Shows a shipping unit's SSCC, an optional master SSCC, a storage location code and a customer
 * code and name on four touch-screen labels. Each property setter stores its value and rewrites
 * the matching label at once, so the labels always show the latest assignment. SSCC and MasterSSCC
 * share one routine that picks the layout: with a master SSCC present, the master fills the main
 * label and the SSCC moves to a secondary label. Otherwise the secondary label is hidden. CardCode
 * and CardName likewise share one routine that joins them into the customer label. The setters
 * dereference labels created in InitializeComponent, so Init must run before any property is set.
 */
using System.ComponentModel;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Shipping
{
    public class SSCCVisualizerShipping : VisualizerBase
    {
        /// <summary>
        /// Stores what SSCC is viewed
        /// </summary>
        private string m_sscc;
        /// <summary>
        /// When non-empty, this takes the main label and moves m_sscc to the secondary label.
        /// </summary>
        private string m_masterSscc;
        /// <summary>
        /// Holds what is the current selected location.
        /// </summary>
        private string m_storageLocationCode;
        /// <summary>
        /// Card properties for sales order
        /// </summary>
        private string m_cardCode;
        /// <summary>
        /// Appended after the customer code only when non-empty.
        /// </summary>
        private string m_cardName;

        /// <summary>
        /// Default ctor
        /// </summary>
        public SSCCVisualizerShipping()
        {
        }

        #region Visualizer

        /// <summary>
        /// Initializes this visualizer.
        /// </summary>
        protected override void Init()
        {
            // Creates all four labels; every setter writes to them, so this must run before any
            // property is assigned.
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Sets or gets the displayed SSCC
        /// </summary>
        public string SSCC
        {
            get
            {
                return m_sscc;
            }

            set
            {
                m_sscc = value;
                // Both SSCC fields are rendered together, so the final display is the same
                // whichever of SSCC and MasterSSCC is set first.
                SetSSCC();
            }
        }

        /// <summary>
        /// Sets or gets the displayed master SSCC
        /// </summary>
        public string MasterSSCC
        {
            get
            {
                return m_masterSscc;
            }

            set
            {
                m_masterSscc = value;
                SetSSCC();
            }
        }

        /// <summary>
        /// Example: master "M1" and SSCC "S1" give main label "M1" with "S1" visible on the right;
        /// a null or empty master gives main label "S1" with the secondary label hidden.
        /// </summary>
        private void SetSSCC()
        {
            if (!string.IsNullOrEmpty(m_masterSscc))
            {
                m_lblSSCCDescription.Text = m_masterSscc;
                m_lblSubSSCC.Text = m_sscc;
                m_lblSubSSCC.Visible = true;
            }
            else
            { 
                // The secondary label keeps its old text but is not shown.
                m_lblSubSSCC.Visible = false;
                m_lblSSCCDescription.Text = m_sscc;
            }
        }

        /// <summary>
        /// Sets or gets the displayed storage location code
        /// </summary>
        public string StorageLocationCode
        {
            get { return m_storageLocationCode; }
            set { m_storageLocationCode = value; m_lblLocation.Text = value; }
        }

        /// <summary>
        /// Sets or gets the customer name
        /// </summary>
        public string CardName
        {
            get { return m_cardName; }
            set
            {
                m_cardName = value;
                // Rebuilds from both fields, so setting CardCode and CardName in either order
                // gives the same text.
                this.LoadLabelText();
            }
        }

        /// <summary>
        /// Sets or gets the customer code
        /// </summary>
        public string CardCode
        {
            get { return m_cardCode; }
            set
            {
                m_cardCode = value;
                this.LoadLabelText();
            }
        }

        /// <summary>
        /// Loads the current text into the m_lblCustomer label
        /// </summary>
        protected override void LoadLabelText()
        {
            // Example: code "C1" with name "Acme" gives "C1 - Acme"; with a null or empty name,
            // only "C1" is shown.
            m_lblCustomer.Text = m_cardCode;
            if (!string.IsNullOrEmpty(m_cardName))
            {
                m_lblCustomer.Text += " - " + m_cardName; 
            }
        }
        #endregion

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
            this.m_lblSSCCDescription = new Fensanix.Foundation.WinGui.TouchScreen.
                TransparentStyledLabel();
            this.m_lblLocation = new Fensanix.Foundation.WinGui.TouchScreen.
                TransparentStyledLabel();
            this.m_lblCustomer = new Fensanix.Foundation.WinGui.TouchScreen.
                TransparentStyledLabel();
            this.m_lblSubSSCC = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblSSCCDescription
            // 
            this.m_lblSSCCDescription.Anchor = ((System.Windows.Forms.AnchorStyles)
                        (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.
                AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblSSCCDescription.LocalizationKey = null;
            this.m_lblSSCCDescription.Location = new System.Drawing.Point(0, 45);
            this.m_lblSSCCDescription.Name = "m_lblSSCCDescription";
            this.m_lblSSCCDescription.Size = new System.Drawing.Size(369, 37);
            this.m_lblSSCCDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.SemiTransparent;
            this.m_lblSSCCDescription.TabIndex = 1;
            this.m_lblSSCCDescription.Text = "SSCC";
            this.m_lblSSCCDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblSSCCDescription.UseMnemonic = false;
            // 
            // m_lblLocation
            // 
            this.m_lblLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.
              Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblLocation.LocalizationKey = null;
            this.m_lblLocation.Location = new System.Drawing.Point(1, 0);
            this.m_lblLocation.Name = "m_lblLocation";
            this.m_lblLocation.Size = new System.Drawing.Size(781, 27);
            this.m_lblLocation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Warning;
            this.m_lblLocation.TabIndex = 2;
            this.m_lblLocation.Text = "Location";
            this.m_lblLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblLocation.UseMnemonic = false;
            // 
            // m_lblCustomer
            // 
            this.m_lblCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)
              ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblCustomer.LocalizationKey = null;
            this.m_lblCustomer.Location = new System.Drawing.Point(3, 23);
            this.m_lblCustomer.Name = "m_lblCustomer";
            this.m_lblCustomer.Size = new System.Drawing.Size(781, 38);
            this.m_lblCustomer.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Transparent;
            this.m_lblCustomer.TabIndex = 2;
            this.m_lblCustomer.Text = "C000002 - Customer AZERTYUIOP AZERTYUIOP";
            this.m_lblCustomer.UseMnemonic = false;
            // 
            // m_lblSubSSCC
            // 
            this.m_lblSubSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)
                        ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.
                AnchorStyles.Right)));
            this.m_lblSubSSCC.LocalizationKey = null;
            this.m_lblSubSSCC.Location = new System.Drawing.Point(403, 45);
            this.m_lblSubSSCC.Name = "m_lblSubSSCC";
            this.m_lblSubSSCC.Size = new System.Drawing.Size(379, 37);
            this.m_lblSubSSCC.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.SemiTransparentWarning;
            this.m_lblSubSSCC.TabIndex = 1;
            this.m_lblSubSSCC.Text = "SSCC";
            this.m_lblSubSSCC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_lblSubSSCC.UseMnemonic = false;
            // 
            // SSCCVisualizerShipping
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblCustomer);
            this.Controls.Add(this.m_lblLocation);
            this.Controls.Add(this.m_lblSubSSCC);
            this.Controls.Add(this.m_lblSSCCDescription);
            this.Name = "SSCCVisualizerShipping";
            this.Size = new System.Drawing.Size(781, 82);
            this.ResumeLayout(false);

        }

        #endregion

        #region Controls

        /// <summary>
        /// Stores the Sscc displayer label
        /// </summary>
        [ControlCustomization("lblSSCCDescription", false)]
        private TransparentStyledLabel m_lblSSCCDescription;

        /// <summary>
        /// Stores the storage location code displayer label
        /// </summary>
        [ControlCustomization("lblLocation", false)]
        private TransparentStyledLabel m_lblLocation;

        /// <summary>
        /// Stores the customer displayer label
        /// </summary>
        [ControlCustomization("lblCustomer", false)]
        private TransparentStyledLabel m_lblCustomer;

        /// <summary>
        /// Stores the sub SSCC displayer's label
        /// </summary>
        [ControlCustomization("lblSubSSCC", false)]
        private TransparentStyledLabel m_lblSubSSCC;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion
    }
}
