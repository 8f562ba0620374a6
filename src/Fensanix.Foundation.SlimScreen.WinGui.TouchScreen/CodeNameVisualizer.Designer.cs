using System.Drawing;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    partial class CodeNameVisualizer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Methods

        #region Base Members

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.m_lblDescription = new TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblDescription
            // 
            this.m_lblDescription.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom)
                        | global::System.Windows.Forms.AnchorStyles.Left)
                        | global::System.Windows.Forms.AnchorStyles.Right));
            this.m_lblDescription.LocalizationKey = null;
            this.m_lblDescription.Location = new System.Drawing.Point(0, 0);
            this.m_lblDescription.Name = "m_lblDescription";
            this.m_lblDescription.Size = new System.Drawing.Size(741, 50);
            this.m_lblDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Header;
            this.m_lblDescription.TabIndex = 0;
            this.m_lblDescription.Text = "Test - 123";
            this.m_lblDescription.TextAlign = ContentAlignment.MiddleCenter;
            this.m_lblDescription.UseMnemonic = false;
            // 
            // CodeNameVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblDescription);
            this.Name = "CodeNameVisualizer";
            this.Size = new System.Drawing.Size(741, 50);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
