/*
 * A Windows Forms control that shows a wave's number, description and custom description in three
 * styled labels. Each property setter stores its value and then calls LoadLabelText, which
 * rewrites all three labels from the fields. The labels are created by InitializeComponent, which
 * runs from the Init override and not from the constructor. Until Init has run, the label fields
 * are null, so any setter called before then would fail in LoadLabelText.
 */
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    public class WaveVisualizer : VisualizerBase
    {
        string m_description;
        string m_customDescription;
        int m_waveNumber;

        [ControlCustomization("lblWaveDescription", false)]
        private TransparentStyledLabel m_lblWaveDescription;

        [ControlCustomization("lblWaveNumber", false)]
        private TransparentStyledLabel m_lblWaveNumber;

        [ControlCustomization("lblWaveCustomDescription", false)]
        private TransparentStyledLabel m_lblWaveCustomDescription;
        
        private IContainer components;

        public WaveVisualizer()
        {
        }

        protected override void Init()
        {
            InitializeComponent();
        }

        public string WaveDescription
        {
            get { return m_description; }
            set { m_description = value; LoadLabelText(); }
        }
        public string WaveCustomDescription
        {
            get { return m_customDescription; }
            set { m_customDescription = value; LoadLabelText(); }
        }
        public int WaveNumber
        {
            get { return m_waveNumber; }
            set { m_waveNumber = value; LoadLabelText(); }
        }
        /// <summary>
        /// Every setter refreshes all three labels, not just its own. For example, setting
        /// WaveNumber to 42 puts "42" in the number label and also rewrites both description labels
        /// from their current fields.
        /// </summary>
        protected override void LoadLabelText()
        {
            m_lblWaveNumber.Text = m_waveNumber.ToString();
            m_lblWaveDescription.Text = m_description;
            m_lblWaveCustomDescription.Text = m_customDescription;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose call (disposing is
            // true), not during finalization.
            if (disposing)
            {
                if (components != null)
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
            this.m_lblWaveDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblWaveNumber = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblWaveCustomDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblWaveDescription
            // 
            this.m_lblWaveDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblWaveDescription.LocalizationKey = null;
            this.m_lblWaveDescription.Location = new System.Drawing.Point(0, 12);
            this.m_lblWaveDescription.Name = "m_lblWaveDescription";
            this.m_lblWaveDescription.Size = new System.Drawing.Size(190, 34);
            this.m_lblWaveDescription.Style = Foundation.WinGui.TransparentLabelStyle.Title;
            this.m_lblWaveDescription.TabIndex = 1;
            this.m_lblWaveDescription.Text = "Customer name - Customer address";
            this.m_lblWaveDescription.UseMnemonic = false;
            // 
            // m_lblWaveNumber
            // 
            this.m_lblWaveNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblWaveNumber.LocalizationKey = null;
            this.m_lblWaveNumber.Location = new System.Drawing.Point(10, 0);
            this.m_lblWaveNumber.Name = "m_lblWaveNumber";
            this.m_lblWaveNumber.Size = new System.Drawing.Size(180, 15);
            this.m_lblWaveNumber.Style = Foundation.WinGui.TransparentLabelStyle.SmallText;
            this.m_lblWaveNumber.TabIndex = 1;
            this.m_lblWaveNumber.Text = "1234567";
            this.m_lblWaveNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblWaveNumber.UseMnemonic = false;
            // 
            // m_lblWaveCustomDescription
            // 
            this.m_lblWaveCustomDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblWaveCustomDescription.LocalizationKey = null;
            this.m_lblWaveCustomDescription.Location = new System.Drawing.Point(0, 46);
            this.m_lblWaveCustomDescription.Name = "m_lblWaveCustomDescription";
            this.m_lblWaveCustomDescription.Size = new System.Drawing.Size(190, 34);
            this.m_lblWaveCustomDescription.Style = Foundation.WinGui.TransparentLabelStyle.Title;
            this.m_lblWaveCustomDescription.TabIndex = 2;
            this.m_lblWaveCustomDescription.Text = "Custom description";
            this.m_lblWaveCustomDescription.UseMnemonic = false;
            // 
            // WaveVisualizer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblWaveCustomDescription);
            this.Controls.Add(this.m_lblWaveNumber);
            this.Controls.Add(this.m_lblWaveDescription);
            this.Name = "WaveVisualizer";
            this.Size = new System.Drawing.Size(190, 80);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
