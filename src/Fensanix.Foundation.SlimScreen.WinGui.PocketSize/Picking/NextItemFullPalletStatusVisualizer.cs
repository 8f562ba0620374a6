/*
 * A fixed-size picking status panel that shows a location, a code and a reserved marker as styled
 * labels beside a step icon and an arrow image. Init runs the base Init and then builds the child
 * controls, and only then can callers push text through the three write-only properties, which
 * each assign straight to one label.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Fensanix.Foundation;
using Fensanix.Foundation.HWInterfacing;
using Fensanix.Foundation.SlimScreen;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.WinGui;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    /// <summary>
    /// Status panel for the next full pallet, showing its storage location, shipping container code
    /// and a reserved marker on a 240 x 58 surface.
    /// </summary>
    public class NextItemFullPalletStatusVisualizer : StatusVisualizer
    {
        public NextItemFullPalletStatusVisualizer()
        {
        }

        protected override void Init()
        {
            base.Init();
            // The labels are created here, not in the constructor, so the text setters below throw
            // NullReferenceException if called before Init has run.
            this.InitializeComponent();
        }

        /// <summary>
        /// Write-only; until it is set, the label keeps the sample text assigned in
        /// InitializeComponent.
        /// </summary>
        public string SSCC
        {
            set
            {
                m_lblSSCC.Text = value;
            }
        }

        /// <summary>
        /// Replaces the sample text "Z1-A-032-D1234"; the label is anchored left and right, so it
        /// widens with the panel from x 45.
        /// </summary>
        public string StorageLocation
        {
            set
            {
                m_lblLocation.Text = value;
            }
        }
        /// <summary>
        /// Sets the bottom centered italic line, which reads "RESERVED" until assigned.
        /// </summary>
        public string BeasReservedLabel
        {
            set
            {
                m_lblBeasReserved.Text = value;
            }
        }


        /// <summary>
        /// Child controls in Controls are disposed by the base class; only the components container
        /// needs handling here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Three rows: icon, arrow and location at y 3 to 4, the code at y 19, the marker at y 38
        /// to 56 inside the 58-pixel height. Each SetChildIndex moves a control to index 0, so the
        /// last one moved, m_lblBeasReserved, ends up frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            m_lblLocation = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            m_lblSSCC = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            m_pbStep = new Fensanix.Foundation.WinGui.PocketSize.PictureBox();
            m_pbArrow = new Fensanix.Foundation.WinGui.PocketSize.PictureBox();
            m_lblBeasReserved = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            ((System.ComponentModel.ISupportInitialize)(m_pbStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_pbArrow)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblLocation
            // 
            this.m_lblLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblLocation.LocalizationKey = null;
            this.m_lblLocation.Location = new System.Drawing.Point(45, 3);
            this.m_lblLocation.Name = "m_lblLocation";
            this.m_lblLocation.Size = new System.Drawing.Size(190, 18);
            this.m_lblLocation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.StepBoldGray;
            this.m_lblLocation.TabIndex = 3;
            this.m_lblLocation.Text = "Z1-A-032-D1234";
            this.m_lblLocation.UseMnemonic = false;
            // 
            // m_lblSSCC
            // 
            this.m_lblSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblSSCC.LocalizationKey = null;
            this.m_lblSSCC.Location = new System.Drawing.Point(0, 19);
            this.m_lblSSCC.Name = "m_lblSSCC";
            this.m_lblSSCC.Size = new System.Drawing.Size(237, 19);
            this.m_lblSSCC.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.StepBoldNormal;
            this.m_lblSSCC.TabIndex = 4;
            this.m_lblSSCC.Text = "123456789000000123";
            this.m_lblSSCC.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblSSCC.UseMnemonic = false;
            // 
            // m_pbStep
            // 
            this.m_pbStep.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbStep.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.step;
            this.m_pbStep.InitialImage = null;
            this.m_pbStep.LocalizationKey = null;
            this.m_pbStep.Location = new System.Drawing.Point(1, 3);
            this.m_pbStep.Name = "m_pbStep";
            this.m_pbStep.Size = new System.Drawing.Size(22, 22);
            this.m_pbStep.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbStep.TabIndex = 12;
            this.m_pbStep.TabStop = false;
            // 
            // m_pbArrow
            // 
            this.m_pbArrow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_pbArrow.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.FromToArrow;
            this.m_pbArrow.InitialImage = null;
            this.m_pbArrow.LocalizationKey = null;
            this.m_pbArrow.Location = new System.Drawing.Point(25, 4);
            this.m_pbArrow.Name = "m_pbArrow";
            this.m_pbArrow.Size = new System.Drawing.Size(21, 18);
            this.m_pbArrow.TabIndex = 13;
            this.m_pbArrow.TabStop = false;
            // 
            // m_lblBeasReserved
            // 
            this.m_lblBeasReserved.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblBeasReserved.LocalizationKey = null;
            this.m_lblBeasReserved.Location = new System.Drawing.Point(1, 38);
            this.m_lblBeasReserved.Name = "m_lblBeasReserved";
            this.m_lblBeasReserved.Size = new System.Drawing.Size(238, 18);
            this.m_lblBeasReserved.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.StepItalicTitle;
            this.m_lblBeasReserved.TabIndex = 14;
            this.m_lblBeasReserved.Text = "RESERVED";
            this.m_lblBeasReserved.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblBeasReserved.UseMnemonic = false;
            // 
            // NextItemFullPalletStatusVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblBeasReserved);
            this.Controls.Add(this.m_lblLocation);
            this.Controls.Add(this.m_pbStep);
            this.Controls.Add(this.m_lblSSCC);
            this.Controls.Add(this.m_pbArrow);
            this.Name = "NextItemFullPalletStatusVisualizer";
            this.Size = new System.Drawing.Size(240, 58);
            this.Controls.SetChildIndex(this.m_pbArrow, 0);
            this.Controls.SetChildIndex(this.m_lblSSCC, 0);
            this.Controls.SetChildIndex(this.m_pbStep, 0);
            this.Controls.SetChildIndex(this.m_lblLocation, 0);
            this.Controls.SetChildIndex(this.m_lblBeasReserved, 0);
            ((System.ComponentModel.ISupportInitialize)(m_pbStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_pbArrow)).EndInit();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Customization keys are the field names without the m_ prefix; the two picture boxes
        /// carry no attribute.
        /// </summary>
        [ControlCustomization("lblLocation", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblLocation;
        [ControlCustomization("lblSSCC", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblSSCC;
        private Fensanix.Foundation.WinGui.PocketSize.PictureBox m_pbStep;
        private Fensanix.Foundation.WinGui.PocketSize.PictureBox m_pbArrow;
        [ControlCustomization("lblBeasReserved", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblBeasReserved;

    }
}
