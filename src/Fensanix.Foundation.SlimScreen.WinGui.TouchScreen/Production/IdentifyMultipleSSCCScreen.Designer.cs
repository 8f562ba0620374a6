namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    partial class IdentifyMultipleSSCCScreen
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_dgSSCC = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            this.SuspendLayout();
            // 
            // m_txtBarCode
            // 
            this.m_txtBarCode.Location = new System.Drawing.Point(22, 114);
            // 
            // m_dgSSCC
            // 
            this.m_dgSSCC.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgSSCC.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgSSCC.ColumnHeadersHeight = 23;
            this.m_dgSSCC.ColumnHeadersVisible = false;
            this.m_dgSSCC.DataSource = null;
            this.m_dgSSCC.Location = new System.Drawing.Point(0, 178);
            this.m_dgSSCC.Margin = new System.Windows.Forms.Padding(2);
            this.m_dgSSCC.MultiSelect = false;
            this.m_dgSSCC.Name = "m_dgSSCC";
            this.m_dgSSCC.RowHeight = 57;
            this.m_dgSSCC.Size = new System.Drawing.Size(1024, 525);
            this.m_dgSSCC.TabIndex = 26;
            this.m_dgSSCC.TabStop = false;
            this.m_dgSSCC.Click += new System.EventHandler(this.m_dgSSCC_Click);
            this.m_dgSSCC.Enter += new System.EventHandler(this.m_dgSSCC_Enter);
            // 
            // IdentifyMultipleSSCCScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_dgSSCC);
            this.Name = "IdentifyMultipleSSCCScreen";
            this.Controls.SetChildIndex(this.m_txtBarCode, 0);
            this.Controls.SetChildIndex(this.m_dgSSCC, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private Fensanix.Foundation.WinGui.TouchScreen.DataGrid m_dgSSCC;
    }
}
