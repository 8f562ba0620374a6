namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    partial class SSCCQuantityVisualizer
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

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblSSCCDescription = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblQuantity = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lblSSCCDescription
            // 
            this.m_lblSSCCDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblSSCCDescription.LocalizationKey = null;
            this.m_lblSSCCDescription.Location = new System.Drawing.Point(3, 0);
            this.m_lblSSCCDescription.Name = "m_lblSSCCDescription";
            this.m_lblSSCCDescription.Size = new System.Drawing.Size(594, 35);
            this.m_lblSSCCDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Title;
            this.m_lblSSCCDescription.TabIndex = 1;
            this.m_lblSSCCDescription.Text = "123456789123456789";
            this.m_lblSSCCDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblSSCCDescription.UseMnemonic = false;
            // 
            // m_lblQuantity
            // 
            this.m_lblQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.m_lblQuantity.LocalizationKey = null;
            this.m_lblQuantity.Location = new System.Drawing.Point(3, 35);
            this.m_lblQuantity.Name = "m_lblQuantity";
            this.m_lblQuantity.Size = new System.Drawing.Size(594, 35);
            this.m_lblQuantity.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Header;
            this.m_lblQuantity.TabIndex = 2;
            this.m_lblQuantity.Text = "123456789,123456 kg";
            this.m_lblQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_lblQuantity.UseMnemonic = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.m_lblQuantity, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_lblSSCCDescription, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(600, 70);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // SSCCQuantityVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SSCCQuantityVisualizer";
            this.Size = new System.Drawing.Size(600, 70);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
