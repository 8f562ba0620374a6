/*
 * Shows one label that fills the 177 by 35 control and, being anchored to all four edges,
 * stretches with it. Description reads and writes that label's text directly. The constructor is
 * empty, so the label exists only after Init runs InitializeComponent, and Description must not be
 * used before then.
 */
using System.ComponentModel;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    public class GeneralVisualizer : VisualizerBase
    {
        public GeneralVisualizer()
        {
        }

        protected override void Init()
        {
            InitializeComponent(); 
        }

        /// <summary>
        /// No separate copy of the text is kept; the label alone holds it.
        /// </summary>
        public string Description
        {
            get { return this.m_lblDescription.Text; }
            set { this.m_lblDescription.Text = value; }
        }
         
        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Visual Components

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_lblDescription = new Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblDescription
            // 
            this.m_lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDescription.LocalizationKey = null;
            this.m_lblDescription.Location = new System.Drawing.Point(0, 0);
            this.m_lblDescription.Name = "m_lblProductDescription";
            this.m_lblDescription.Size = new System.Drawing.Size(177, 35);
            this.m_lblDescription.Style = TransparentLabelStyle.Label;
            this.m_lblDescription.TabIndex = 0;
            this.m_lblDescription.Text = "GTIN - Product Description";
            this.m_lblDescription.UseMnemonic = false;
            // 
            // ProductVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblDescription);
            this.Name = "ProductVisualizer";
            this.Size = new System.Drawing.Size(177, 35);
            this.ResumeLayout(false);
        }

        #endregion

        private IContainer components;
        [ControlCustomization("lblDescription", false)]
        private Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblDescription;
        
        #endregion
       
    }
}
