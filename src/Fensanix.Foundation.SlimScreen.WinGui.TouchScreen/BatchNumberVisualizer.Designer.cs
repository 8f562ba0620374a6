using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    partial class BatchNumberVisualizer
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
            this.m_lblBatchNumberDescription = new TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblBatchNumberDescription
            // 
            this.m_lblBatchNumberDescription.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom)
                        | global::System.Windows.Forms.AnchorStyles.Left)
                        | global::System.Windows.Forms.AnchorStyles.Right));
            this.m_lblBatchNumberDescription.LocalizationKey = null;
            this.m_lblBatchNumberDescription.Location = new System.Drawing.Point(0, 0);
            this.m_lblBatchNumberDescription.Name = "m_lblBatchNumberDescription";
            this.m_lblBatchNumberDescription.Size = new System.Drawing.Size(960, 54);
            this.m_lblBatchNumberDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.BoldBig;
            this.m_lblBatchNumberDescription.TabIndex = 2;
            this.m_lblBatchNumberDescription.Text = "Batch Number";
            this.m_lblBatchNumberDescription.UseMnemonic = false;
            // 
            // BatchNumberVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblBatchNumberDescription);
            this.Name = "BatchNumberVisualizer";
            this.Size = new System.Drawing.Size(960, 54);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

    }
}
