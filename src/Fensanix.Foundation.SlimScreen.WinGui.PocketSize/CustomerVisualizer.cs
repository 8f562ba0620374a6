/*
 * Shows a customer's code and name together in one styled label, as "code - name". Setting either
 * property stores the value and at once rebuilds the label text through the LoadLabelText
 * override. Init builds the label in InitializeComponent. LoadLabelText writes to that label, so
 * it relies on Init having run before either property is set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    public class CustomerVisualizer : VisualizerBase
    {
        #region Members, properties

        private String m_customerName;
        private String m_customerCode;

        #region Controls

        private IContainer components;
        [ControlCustomizationAttribute("lblCustomerDescription", false)]
        private TransparentStyledLabel m_lblCustomerDescription;
        #endregion

        public string CustomerName
        {
            get { return m_customerName; }
            set
            {
                // Each property change redraws from both stored fields, so the label always shows
                // the latest code and name pair.
                m_customerName = value;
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

            
        ///<summary>
        ///Creates a new customer visualizer
        ///</summary>
        public CustomerVisualizer()
        {
        }

        protected override void Init()
        {
            InitializeComponent();
        }

        protected override void LoadLabelText()
        {
            // String concatenation turns null into empty text, so code "C01" with no name set
            // gives "C01 - ".
            m_lblCustomerDescription.Text = m_customerCode + " - " + m_customerName;
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose and when it exists;
            // the base class then releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblCustomerDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblCustomerDescription
            // 
            this.m_lblCustomerDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblCustomerDescription.LocalizationKey = null;
            this.m_lblCustomerDescription.Location = new System.Drawing.Point(2, 0);
            this.m_lblCustomerDescription.Name = "m_lblCustomerDescription";
            this.m_lblCustomerDescription.Size = new System.Drawing.Size(165, 33);
            this.m_lblCustomerDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.ProductHeading;
            this.m_lblCustomerDescription.TabIndex = 1;
            this.m_lblCustomerDescription.Text = "CustomerDescription";
            this.m_lblCustomerDescription.UseMnemonic = false;
            // 
            // CustomerVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblCustomerDescription);
            this.Name = "CustomerVisualizer";
            this.Size = new System.Drawing.Size(170, 36);
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code
    }
}
