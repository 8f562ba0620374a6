/*
 * Displays one packing step as a 960x97 touch-screen strip showing a location code, one or two
 * SSCC labels and a customer/ship-to line. Setting SSCC, MasterSSCC, CardName or ShipToAddress
 * rebuilds the description and both SSCC labels from all four stored values together, while
 * LocationCode refreshes only the location label. The setters write to labels created in
 * InitializeComponent, so Init must have run before any property is set.
 */
using System;
using Fensanix.Foundation.SlimScreen.Customization;
using System.Windows.Forms;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Packing
{
    public class PackingSSCCVisualizer : VisualizerBase
    {
        #region Member Variables
        private string m_sscc;
        private string m_cardName;
        private string m_shipToAddress;
        private string m_locationCode;
        private string m_masterSSCC;
        #endregion Member Variables

        #region Constructors
        public PackingSSCCVisualizer()
            : base()
        {
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Builds the designer-created child controls that every setter writes to.
        /// </summary>
        protected override void Init()
        {
            this.InitializeComponent();
        }
        #endregion Methods

        #region Properties

        public string SSCC
        {
            get { return m_sscc; }
            set
            {
                m_sscc = value;
                this.LoadLabelText();
            }
        }
        public string MasterSSCC
        {
            get { return m_masterSSCC; }
            set
            {
                m_masterSSCC = value;
                this.LoadLabelText();
            }
        }
        public string CardName
        {
            get { return m_cardName; }
            set
            {
                m_cardName = value;
                this.LoadLabelText();
            }
        }
        public string ShipToAddress
        {
            get { return m_shipToAddress; }
            set
            {
                m_shipToAddress = value;
                this.LoadLabelText();
            }
        }

        public string LocationCode
        {
            get { return m_locationCode; }
            set
            {
                m_locationCode = value;
                this.LoadLocationLabelText();
            }
        }

        #endregion Properties

        protected override void LoadLabelText()
        {
            // An empty or null name or address shows a placeholder in angle brackets instead. Each
            // carriage return becomes ", ", then doubled separators collapse, e.g. "Street
            // 1\r\r1234 City" becomes "Street 1, , 1234 City" and then "Street 1, 1234 City".
            this.m_lbDescription.Text  = (string.IsNullOrEmpty(m_cardName) ? "<CardName>" : m_cardName) + " - " +
                                         (string.IsNullOrEmpty(m_shipToAddress)
                                             ? "<ShipToAddress>"
                                             : m_shipToAddress.Replace("\r", ", ").Replace(", , ", ", "));
            // Without a master SSCC, the single SSCC moves into the upper master label and the
            // lower label is blanked, so only one number appears.
            if (string.IsNullOrEmpty(m_masterSSCC))
            {
                this.m_lblSSCCMaster.Text = m_sscc;
                this.m_lblSSCC.Text       = "";
            }
            else
            {
                // With a master SSCC, the master goes on top and the SSCC itself on the lower
                // line.
                this.m_lblSSCCMaster.Text = m_masterSSCC;
                this.m_lblSSCC.Text       = m_sscc;
            }
        }

        private void LoadLocationLabelText()
        {
            this.m_lblLocation.Text = m_locationCode;
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit dispose, not from a
            // finalizer, and may be null.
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
            this.m_lbDescription = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblSSCCMaster = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_pbArrow = new System.Windows.Forms.PictureBox();
            this.m_lblLocation = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_pbStep = new System.Windows.Forms.PictureBox();
            this.m_lblSSCC = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbStep)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lbDescription
            // 
            this.m_lbDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_lbDescription.LocalizationKey = null;
            this.m_lbDescription.Location = new System.Drawing.Point(393, 0);
            this.m_lbDescription.Name = "m_lbDescription";
            this.m_lbDescription.Size = new System.Drawing.Size(564, 97);
            this.m_lbDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.TransparentBlackLabel16Points;
            this.m_lbDescription.TabIndex = 1;
            this.m_lbDescription.Text = "Customer Name - Street 1, 1234 City, Country";
            this.m_lbDescription.UseMnemonic = false;
            // 
            // m_lblSSCCMaster
            // 
            this.m_lblSSCCMaster.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblSSCCMaster.LocalizationKey = null;
            this.m_lblSSCCMaster.Location = new System.Drawing.Point(3, 31);
            this.m_lblSSCCMaster.Name = "m_lblSSCCMaster";
            this.m_lblSSCCMaster.Size = new System.Drawing.Size(370, 39);
            this.m_lblSSCCMaster.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.TransparentBlack12Points;
            this.m_lblSSCCMaster.TabIndex = 1;
            this.m_lblSSCCMaster.Text = "123456789012345678";
            this.m_lblSSCCMaster.UseMnemonic = false;
            // 
            // m_pbArrow
            // 
            this.m_pbArrow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbArrow.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.FromToArrow;
            this.m_pbArrow.InitialImage = null;
            this.m_pbArrow.Location = new System.Drawing.Point(30, 9);
            this.m_pbArrow.Name = "m_pbArrow";
            this.m_pbArrow.Size = new System.Drawing.Size(32, 27);
            this.m_pbArrow.TabIndex = 16;
            this.m_pbArrow.TabStop = false;
            // 
            // m_lblLocation
            // 
            this.m_lblLocation.LocalizationKey = null;
            this.m_lblLocation.Location = new System.Drawing.Point(58, -2);
            this.m_lblLocation.Name = "m_lblLocation";
            this.m_lblLocation.Size = new System.Drawing.Size(343, 39);
            this.m_lblLocation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.TransparentBlackBold16Points;
            this.m_lblLocation.TabIndex = 14;
            this.m_lblLocation.Text = "Z1-A-032-D1234";
            this.m_lblLocation.UseMnemonic = false;
            // 
            // m_pbStep
            // 
            this.m_pbStep.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbStep.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.step;
            this.m_pbStep.InitialImage = null;
            this.m_pbStep.Location = new System.Drawing.Point(5, 7);
            this.m_pbStep.Name = "m_pbStep";
            this.m_pbStep.Size = new System.Drawing.Size(27, 28);
            this.m_pbStep.TabIndex = 15;
            this.m_pbStep.TabStop = false;
            // 
            // m_lblSSCC
            // 
            this.m_lblSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblSSCC.LocalizationKey = null;
            this.m_lblSSCC.Location = new System.Drawing.Point(31, 62);
            this.m_lblSSCC.Name = "m_lblSSCC";
            this.m_lblSSCC.Size = new System.Drawing.Size(370, 39);
            this.m_lblSSCC.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.TransparentBlack;
            this.m_lblSSCC.TabIndex = 1;
            this.m_lblSSCC.Text = "123456789012345678";
            this.m_lblSSCC.UseMnemonic = false;
            // 
            // PackingSSCCVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblLocation);
            this.Controls.Add(this.m_pbArrow);
            this.Controls.Add(this.m_pbStep);
            this.Controls.Add(this.m_lbDescription);
            this.Controls.Add(this.m_lblSSCC);
            this.Controls.Add(this.m_lblSSCCMaster);
            this.Name = "PackingSSCCVisualizer";
            this.Size = new System.Drawing.Size(960, 97);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbStep)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        [ControlCustomizationAttribute("lbDescription", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lbDescription;
        [ControlCustomizationAttribute("lblSSCCMaster", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblSSCCMaster;
        private PictureBox m_pbArrow;
        [ControlCustomizationAttribute("lblLocation", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblLocation;
        private PictureBox m_pbStep;
        [ControlCustomizationAttribute("lblSSCC", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblSSCC;

    }
}
