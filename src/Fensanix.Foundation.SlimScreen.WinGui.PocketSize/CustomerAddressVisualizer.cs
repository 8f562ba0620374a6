/*
 * Shows a customer's code and name on a header label and the customer's address on a second label
 * beside a mail icon. Each of the three property setters stores its value and then calls
 * LoadLabelText, which rebuilds both labels from all three stored fields, so the values can be set
 * in any order. The labels are created by InitializeComponent through the Init override, and they
 * must exist before any setter runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Visualizer for the customer code and name, plus the customer address.
    /// </summary>
    public class CustomerAddressVisualizer : VisualizerBase
    {

        /// <summary>
        /// Backing fields that LoadLabelText reads together. Changing any one of them redraws both
        /// labels.
        /// </summary>
        private String m_cardCode;
        private String m_cardName;
        private String m_address;
        private System.ComponentModel.IContainer components;
        [ControlCustomization("lblCardDescription", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel
            m_lblCardDescription;
        [ControlCustomization("lblAddress", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel
            m_lblAddress;
        private System.Windows.Forms.PictureBox pictureBox1;

        /// <summary>
        /// Initializes a new instance of CustomerAddressVisualizer
        /// </summary>
        public CustomerAddressVisualizer()
            : base()
        {
        }

        /// <summary>
        /// Needed for designer usage.
        /// </summary>
        protected override void Init()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The text to be shown on the customer code.
        /// </summary>
        public String CardCode
        {
            get { return m_cardCode; }
            set
            {
                m_cardCode = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// The text to be shown on the customer name label.
        /// </summary>
        public String CardName
        {
            get { return m_cardName; }
            set
            {
                m_cardName = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// The text to be shown on the address label.
        /// </summary>
        public String Address
        {
            get { return m_address; }
            set
            {
                m_address = value;
                LoadLabelText();
            }
        }

        protected override void LoadLabelText()
        {
            // Null parts are joined as empty strings. For example, "C001" and "Acme" give "C001 -
            // Acme", and two nulls give " - ".
            this.m_lblCardDescription.Text = this.m_cardCode + " - " + this.m_cardName;
            // Each "\r" becomes ", " and then ", ," is collapsed to ",". For example, "Main St
            // 1\r\rTown" becomes "Main St 1, , Town" and then "Main St 1, Town". A "\n" is not
            // replaced, and a null or empty address clears the label.
            this.m_lblAddress.Text = string.IsNullOrEmpty(this.m_address) ? null : this.m_address.Replace("\r", ", ").Replace(", ,", ",");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class is disposed whether or not a components container exists.
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_lblCardDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblAddress = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblCardDescription
            // 
            this.m_lblCardDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblCardDescription.LocalizationKey = null;
            this.m_lblCardDescription.Location = new System.Drawing.Point(0, 0);
            this.m_lblCardDescription.Name = "m_lblCardDescription";
            this.m_lblCardDescription.Size = new System.Drawing.Size(190, 25);
            this.m_lblCardDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.ColumnHeader;
            this.m_lblCardDescription.TabIndex = 1;
            this.m_lblCardDescription.Text = "Code - Name";
            this.m_lblCardDescription.UseMnemonic = false;
            // 
            // m_lblAddress
            // 
            this.m_lblAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblAddress.LocalizationKey = null;
            this.m_lblAddress.Location = new System.Drawing.Point(27, 20);
            this.m_lblAddress.Name = "m_lblAddress";
            this.m_lblAddress.Size = new System.Drawing.Size(161, 50);
            this.m_lblAddress.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Prompt;
            this.m_lblAddress.TabIndex = 1;
            this.m_lblAddress.Text = "Streetstreet 1, 1234 Citycity, Countrycountry";
            this.m_lblAddress.UseMnemonic = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox1.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.mail2;
            this.pictureBox1.Location = new System.Drawing.Point(2, 14);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(24, 24);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // CustomerAddressVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblAddress);
            this.Controls.Add(this.m_lblCardDescription);
            this.Controls.Add(this.pictureBox1);
            this.Name = "CustomerAddressVisualizer";
            this.Size = new System.Drawing.Size(190, 70);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
