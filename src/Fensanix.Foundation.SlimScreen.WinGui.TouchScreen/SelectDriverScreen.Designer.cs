namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    partial class SelectDriverScreen
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Fensanix.Foundation.WinGui.TouchScreen.DataGrid m_dgDriver;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_txtDriver = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.m_dgDriver = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            this.SuspendLayout();
            // 
            // m_txtDriver
            // 
            this.m_txtDriver.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtDriver.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtDriver.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtDriver.ForeColor = System.Drawing.Color.Black;
            this.m_txtDriver.LocalizationKey = null;
            this.m_txtDriver.Location = new System.Drawing.Point(18, 96);
            this.m_txtDriver.Margin = new System.Windows.Forms.Padding(2);
            this.m_txtDriver.Name = "m_txtDriver";
            this.m_txtDriver.Size = new System.Drawing.Size(988, 40);
            this.m_txtDriver.TabIndex = 26;
            this.m_txtDriver.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            // 
            // m_dgDriver
            // 
            this.m_dgDriver.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgDriver.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgDriver.ColumnHeadersHeight = 23;
            this.m_dgDriver.ColumnHeadersVisible = false;
            this.m_dgDriver.DataSource = null;
            this.m_dgDriver.Location = new System.Drawing.Point(0, 151);
            this.m_dgDriver.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgDriver.MultiSelect = false;
            this.m_dgDriver.Name = "m_dgDriver";
            this.m_dgDriver.RowHeight = 50;
            this.m_dgDriver.Size = new System.Drawing.Size(1024, 557);
            this.m_dgDriver.TabIndex = 28;
            this.m_dgDriver.Enter += new System.EventHandler(this.m_dgDriver_Enter);
            this.m_dgDriver.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_dgDriver_MouseDown);
            // 
            // SelectDriverScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_dgDriver);
            this.Controls.Add(this.m_txtDriver);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SelectDriverScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_txtDriver, 0);
            this.Controls.SetChildIndex(this.m_dgDriver, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
