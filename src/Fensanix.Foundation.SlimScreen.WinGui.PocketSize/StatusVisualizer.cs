/*
 * Draws a one-pixel grey line along the top and bottom edges of the control and keeps both lines
 * in place when the control is resized. Init builds the two panels. OnSizeChanged moves the bottom
 * line and stretches both lines to the new width. LoadLabelText is left empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    public class StatusVisualizer : VisualizerBase
    {
        #region Controls

        private IContainer components;

        private System.Windows.Forms.Panel m_pnlBottom;
        private System.Windows.Forms.Panel m_pnlTop;
        #endregion Controls

        public StatusVisualizer()
        {
        }

        protected override void Init()
        {
            InitializeComponent();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The top panel's height serves as the line thickness. With height 103 and a 1-pixel
            // line, the bottom line sits at 102. Math.Max keeps it at 0 when the control is
            // shorter than the line.
            m_pnlBottom.Top = Math.Max(this.Height - m_pnlTop.Height, 0);
            m_pnlBottom.Width = this.Width;
            m_pnlTop.Width = this.Width;
        }

        protected override void LoadLabelText()
        {
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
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
            this.m_pnlBottom = new System.Windows.Forms.Panel();
            this.m_pnlTop = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // m_pnlBottom
            // 
            this.m_pnlBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlBottom.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.m_pnlBottom.Location = new System.Drawing.Point(0, 100);
            this.m_pnlBottom.Name = "m_pnlBottom";
            this.m_pnlBottom.Size = new System.Drawing.Size(240, 1);
            this.m_pnlBottom.TabIndex = 0;
            // 
            // m_pnlTop
            // 
            this.m_pnlTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlTop.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.m_pnlTop.Location = new System.Drawing.Point(0, 0);
            this.m_pnlTop.Name = "m_pnlTop";
            this.m_pnlTop.Size = new System.Drawing.Size(240, 1);
            this.m_pnlTop.TabIndex = 1;
            // 
            // StatusVisualizer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_pnlTop);
            this.Controls.Add(this.m_pnlBottom);
            this.Name = "StatusVisualizer";
            this.Size = new System.Drawing.Size(240, 103);
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code
    }
}
