/*
 * Shows a customer as one bold label reading "code - name", rebuilt each time either property is
 * set. Init creates the label through InitializeComponent, so Init must run before either property
 * is assigned.
 */
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public class CustomerVisualizer : VisualizerBase
    {
        private string m_customerName;
        private string m_customerCode;
        private System.ComponentModel.IContainer components;
        [ControlCustomization("lblCustomerDescription", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblCustomerDescription;


        public CustomerVisualizer()
        {
        }

        protected override void Init()
        {
            InitializeComponent();
        }

        #region Properties

        public string CustomerName
        {
            get { return m_customerName; }
            set
            {
                m_customerName = value;
                // Rebuilding on every assignment keeps the label matched to both values, whatever
                // order they are set in.
                LoadLabelText();
            }
        }

        public string CustomerCode
        {
            get { return m_customerCode; }
            set
            {
                m_customerCode = value;
                LoadLabelText();
            }
        }

        #endregion
        protected override void LoadLabelText()
        {
            // A null value joins as empty text, so with code "C7" and no name yet the label reads
            // "C7 - ".
            m_lblCustomerDescription.Text = this.CustomerCode + " - " + this.CustomerName;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call runs whether or not components exists.
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_lblCustomerDescription = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblCustomerDescription
            // 
            this.m_lblCustomerDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblCustomerDescription.LocalizationKey = null;
            this.m_lblCustomerDescription.Location = new System.Drawing.Point(2, 0);
            this.m_lblCustomerDescription.Name = "m_lblCustomerDescription";
            this.m_lblCustomerDescription.Size = new System.Drawing.Size(712, 33);
            this.m_lblCustomerDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Bold;
            this.m_lblCustomerDescription.TabIndex = 1;
            this.m_lblCustomerDescription.Text = "CustomerDescription";
            this.m_lblCustomerDescription.UseMnemonic = false;
            // 
            // CustomerVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblCustomerDescription);
            this.Name = "CustomerVisualizer";
            this.Size = new System.Drawing.Size(717, 32);
            this.ResumeLayout(false);
        }
    }
}
