namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    partial class StatusVisualizer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region - Component Designer generated code

        /// <summary>
        /// Required method for Designer support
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
            this.m_pnlBottom.Location = new System.Drawing.Point(0, 134);
            this.m_pnlBottom.Name = "m_pnlBottom";
            this.m_pnlBottom.Size = new System.Drawing.Size(1024, 1);
            this.m_pnlBottom.TabIndex = 0;

            this.m_pnlTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlTop.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.m_pnlTop.Location = new System.Drawing.Point(0, 0);
            this.m_pnlTop.Name = "m_pnlTop";
            this.m_pnlTop.Size = new System.Drawing.Size(1024, 1);
            this.m_pnlTop.TabIndex = 1;

            // 
            // StatusVisualizer
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_pnlTop);
            this.Controls.Add(this.m_pnlBottom);
            this.Name = "StatusVisualizer";
            this.Size = new System.Drawing.Size(1024, 137);
            this.ResumeLayout(false);

        }

        #endregion

          #region - Controls

        private System.Windows.Forms.Panel m_pnlBottom;
        private System.Windows.Forms.Panel m_pnlTop;
        #endregion
    }
}
