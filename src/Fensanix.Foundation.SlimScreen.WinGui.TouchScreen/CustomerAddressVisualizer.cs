/*
 * Shows one customer address as a grid row: a top label with the card code and name joined by " -
 * ", and a lower label with the address flattened onto one line beside an icon. Each of the three
 * property setters stores its value and then rebuilds both labels through LoadLabelText, so the
 * properties can be set in any order. The labels are created in Init, and they must exist before
 * any setter runs.
 */
using System;
using System.ComponentModel;

using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public class CustomerAddressVisualizer : VisualizerBase
    {
        private string m_cardCode;
        private string m_cardName;
        private string m_address;
        private IContainer components;

        [ControlCustomization("lblCardDescription", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblCardDescription;
        [ControlCustomization("lblAddress", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblAddress;
        private System.Windows.Forms.PictureBox pictureBox1;

        public CustomerAddressVisualizer()
        {
        }

        protected override void Init()
        {
            InitializeComponent();
        }

        public string CardCode
        {
            get
            {
                return m_cardCode;
            }
            set
            {
                m_cardCode = value;
                LoadLabelText();
            }
        }

        public string CardName
        {
            get
            {
                return m_cardName;
            }
            set
            {
                m_cardName = value;
                LoadLabelText();
            }
        }

        public string Address
        {
            get
            {
                return m_address;
            }
            set
            {
                m_address = value;
                LoadLabelText();
            }
        }

        protected override void LoadLabelText()
        {
            // A null code or name adds nothing to the text, so code "A1" with a null name shows
            // "A1 - ".
            m_lblCardDescription.Text = m_cardCode + " - " + m_cardName;
            // An empty or null address gives a null label text. Each carriage return becomes ", ",
            // and then ", ," collapses to ",". For example, "Street 1\r\rCity" becomes "Street 1,
            // , City" and then "Street 1, City".
            m_lblAddress.Text = string.IsNullOrEmpty(m_address) ? null : m_address.Replace("\r", ", ").Replace(", ,", ",");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            m_lblCardDescription = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            m_lblAddress = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblCardDescription
            // 
            m_lblCardDescription.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            m_lblCardDescription.LocalizationKey = null;
            m_lblCardDescription.Location = new System.Drawing.Point(0, 0);
            m_lblCardDescription.Name = "m_lblCardDescription";
            m_lblCardDescription.Size = new System.Drawing.Size(960, 25);
            m_lblCardDescription.Style = TransparentLabelStyle.CampaignArea;
            m_lblCardDescription.TabIndex = 1;
            m_lblCardDescription.Text = "Code - Name";
            m_lblCardDescription.UseMnemonic = false;
            // 
            // m_lblAddress
            // 
            m_lblAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            m_lblAddress.LocalizationKey = null;
            m_lblAddress.Location = new System.Drawing.Point(71, 25);
            m_lblAddress.Name = "m_lblAddress";
            m_lblAddress.Size = new System.Drawing.Size(889, 39);
            m_lblAddress.Style = TransparentLabelStyle.CampaignArea;
            m_lblAddress.TabIndex = 1;
            m_lblAddress.Text = "Street 1, 1234 City, Country";
            m_lblAddress.UseMnemonic = false;
            // 
            // pictureBox1
            // 
            pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            pictureBox1.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.mail2;
            pictureBox1.Location = new System.Drawing.Point(4, 20);
            pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(50, 43);
            pictureBox1.TabIndex = 2;
            pictureBox1.TabStop = false;
            // 
            // CustomerAddressVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(m_lblAddress);
            this.Controls.Add(m_lblCardDescription);
            this.Controls.Add(pictureBox1);
            this.Name = "CustomerAddressVisualizer";
            this.Size = new System.Drawing.Size(960, 64);
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
