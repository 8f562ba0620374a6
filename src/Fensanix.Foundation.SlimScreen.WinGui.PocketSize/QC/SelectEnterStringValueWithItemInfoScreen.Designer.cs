namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.QC
{
    partial class SelectEnterStringValueWithItemInfoScreen
    {
        #region Designer generated code
        /// <summary>
        /// Designer-variable
        /// </summary>
        private System.ComponentModel.IContainer components;

        private ItemInfoVisualizer m_itemInfoVisualizer;
        private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtStringValue;
        private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgStringValue;
        private System.Windows.Forms.TableLayoutPanel m_tlpMain;

        /// <summary>
        /// Initializes the component
        /// </summary>
        private void InitializeComponent()
        {
            this.m_txtStringValue = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.m_dgStringValue = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
            this.m_itemInfoVisualizer = new Fensanix.Foundation.SlimScreen.WinGui.PocketSize.QC.ItemInfoVisualizer();
            this.m_tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.m_tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_txtStringValue
            // 
            this.m_txtStringValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtStringValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtStringValue.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_txtStringValue.ForeColor = System.Drawing.Color.Black;
            this.m_txtStringValue.LocalizationKey = null;
            this.m_txtStringValue.Location = new System.Drawing.Point(2, 2);
            this.m_txtStringValue.Name = "m_txtStringValue";
            this.m_txtStringValue.Size = new System.Drawing.Size(234, 26);
            this.m_txtStringValue.TabIndex = 26;
            this.m_txtStringValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtStringValue.TextChanged += new System.EventHandler(this.m_txtStringValue_TextChanged);
            // 
            // m_dgStringValue
            // 
            this.m_dgStringValue.ActiveAlternateBackGroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.m_dgStringValue.ActiveBackGroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.m_dgStringValue.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgStringValue.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgStringValue.ColumnHeadersHeight = 23;
            this.m_dgStringValue.ColumnHeadersVisible = false;
            this.m_dgStringValue.DataSource = null;
            this.m_dgStringValue.Location = new System.Drawing.Point(0, 17);
            this.m_dgStringValue.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgStringValue.MultiSelect = false;
            this.m_dgStringValue.Name = "m_dgStringValue";
            this.m_dgStringValue.RowHeight = 50;
            this.m_dgStringValue.Size = new System.Drawing.Size(240, 113);
            this.m_dgStringValue.TabIndex = 28;
            this.m_dgStringValue.Enter += new System.EventHandler(this.m_dgStringValue_Enter);
            this.m_dgStringValue.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_dgStringValue_MouseDown);
            // 
            // m_itemInfoVisualizer
            // 
            this.m_itemInfoVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_itemInfoVisualizer.BackColor = System.Drawing.Color.Silver;
            this.m_itemInfoVisualizer.DocNum = 0;
            this.m_itemInfoVisualizer.Location = new System.Drawing.Point(3, 194);
            this.m_itemInfoVisualizer.Name = "m_itemInfoVisualizer";
            this.m_itemInfoVisualizer.Size = new System.Drawing.Size(234, 85);
            this.m_itemInfoVisualizer.TabIndex = 27;
            // 
            // m_tlpMain
            // 
            this.m_tlpMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpMain.ColumnCount = 1;
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.Controls.Add(this.m_txtStringValue, 0, 0);
            this.m_tlpMain.Controls.Add(this.m_dgStringValue, 0, 1);
            this.m_tlpMain.Controls.Add(this.m_itemInfoVisualizer, 0, 2);
            this.m_tlpMain.Location = new System.Drawing.Point(0, 35);
            this.m_tlpMain.Name = "m_tlpMain";
            this.m_tlpMain.RowCount = 3;
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlpMain.Size = new System.Drawing.Size(240, 245);
            this.m_tlpMain.TabIndex = 29;
            // 
            // SelectEnterStringValueWithItemInfoScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlpMain);
            this.Name = "SelectEnterStringValueWithItemInfoScreen";
            this.Controls.SetChildIndex(this.m_tlpMain, 0);
            this.m_tlpMain.ResumeLayout(false);
            this.m_tlpMain.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
