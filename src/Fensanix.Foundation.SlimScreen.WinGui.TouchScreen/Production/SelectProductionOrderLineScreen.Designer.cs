namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    partial class SelectProductionOrderLineScreen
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
            this.m_dgProductionOrderLine = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            this.m_txtProductionOrderLine = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.SuspendLayout();
            // 
            // m_dgProductionOrderLine
            // 
            this.m_dgProductionOrderLine.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgProductionOrderLine.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgProductionOrderLine.ColumnHeadersHeight = 23;
            this.m_dgProductionOrderLine.ColumnHeadersVisible = false;
            this.m_dgProductionOrderLine.DataSource = null;
            this.m_dgProductionOrderLine.Location = new System.Drawing.Point(0, 146);
            this.m_dgProductionOrderLine.Margin = new System.Windows.Forms.Padding(2);
            this.m_dgProductionOrderLine.MultiSelect = false;
            this.m_dgProductionOrderLine.Name = "m_dgProductionOrderLine";
            this.m_dgProductionOrderLine.RowHeight = 50;
            this.m_dgProductionOrderLine.Size = new System.Drawing.Size(1024, 562);
            this.m_dgProductionOrderLine.TabIndex = 25;
            this.m_dgProductionOrderLine.Enter += new System.EventHandler(this.m_dgProductionOrderLine_Enter);
            // 
            // m_txtProductionOrderLine
            // 
            this.m_txtProductionOrderLine.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtProductionOrderLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtProductionOrderLine.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.m_txtProductionOrderLine.ForeColor = System.Drawing.Color.Black;
            this.m_txtProductionOrderLine.LocalizationKey = null;
            this.m_txtProductionOrderLine.Location = new System.Drawing.Point(4, 93);
            this.m_txtProductionOrderLine.Margin = new System.Windows.Forms.Padding(2);
            this.m_txtProductionOrderLine.Name = "m_txtProductionOrderLine";
            this.m_txtProductionOrderLine.Size = new System.Drawing.Size(1016, 40);
            this.m_txtProductionOrderLine.TabIndex = 26;
            this.m_txtProductionOrderLine.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtProductionOrderLine.TextChanged += new System.EventHandler(this.m_txtProductionOrder_TextChanged);
            // 
            // SelectProductionOrderLineScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_txtProductionOrderLine);
            this.Controls.Add(this.m_dgProductionOrderLine);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SelectProductionOrderLineScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_dgProductionOrderLine, 0);
            this.Controls.SetChildIndex(this.m_txtProductionOrderLine, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Fensanix.Foundation.WinGui.TouchScreen.DataGrid m_dgProductionOrderLine;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("txtProductionOrderLine", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint m_txtProductionOrderLine;
    }
}
