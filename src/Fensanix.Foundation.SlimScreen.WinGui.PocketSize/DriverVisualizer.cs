/*
 * A small visualizer control shows a driver name in one centered, transparent label that fills the
 * control. Init builds the label, and only after that does DriverName read and write its text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.WinGui;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    public class DriverVisualizer : VisualizerBase
    {
        /// <summary>
        /// InitializeComponent never assigns this field, so it stays null and the check in Dispose
        /// skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        [ControlCustomizationAttribute("lblDescription", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblDescription;

        public DriverVisualizer()
        {
        }

        /// <summary>
        /// Creates the label here, not in the constructor, so it is null until Init runs.
        /// </summary>
        protected override void Init()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Backed only by the label text: throws before Init, and returns the designer sample text
        /// until set.
        /// </summary>
        public String DriverName
        {
            get { return m_lblDescription.Text; }
            set { m_lblDescription.Text = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The label is anchored on all four sides and starts at the control's own 177 by 35 size,
        /// so it stays stretched over the whole control when the control resizes.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.m_lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDescription.LocalizationKey = null;
            this.m_lblDescription.Location = new System.Drawing.Point(0, 0);
            this.m_lblDescription.Name = "m_lblDescription";
            this.m_lblDescription.Size = new System.Drawing.Size(177, 35);
            this.m_lblDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Black;
            this.m_lblDescription.TabIndex = 0;
            this.m_lblDescription.Text = "Jan Met De Pet";
            this.m_lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblDescription.UseMnemonic = false;
            // 
            // GeneralVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblDescription);
            this.Name = "GeneralVisualizer";
            this.Size = new System.Drawing.Size(177, 35);
            this.ResumeLayout(false);

        }
    }
}
