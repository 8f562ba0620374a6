namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.QC {
    partial class SelectCodeNameWithItemInfoScreen {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_txtCodeName = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.m_dgCodeName = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
            this.m_itemInfoVisualizer = new Fensanix.Foundation.SlimScreen.WinGui.PocketSize.QC.ItemInfoVisualizer();
            this.m_tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.m_tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_txtCodeName
            // 
            this.m_txtCodeName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtCodeName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtCodeName.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtCodeName.ForeColor = System.Drawing.Color.Black;
            this.m_txtCodeName.LocalizationKey = null;
            this.m_txtCodeName.Location = new System.Drawing.Point(2, 2);
            this.m_txtCodeName.Margin = new System.Windows.Forms.Padding(2);
            this.m_txtCodeName.Name = "m_txtCodeName";
            this.m_txtCodeName.Size = new System.Drawing.Size(240, 26);
            this.m_txtCodeName.TabIndex = 26;
            this.m_txtCodeName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtCodeName.TextChanged += new System.EventHandler(this.m_txtCodeName_TextChanged);
            // 
            // m_dgCodeName
            // 
            this.m_dgCodeName.ActiveAlternateBackGroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.m_dgCodeName.ActiveBackGroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.m_dgCodeName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgCodeName.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgCodeName.ColumnHeadersHeight = 23;
            this.m_dgCodeName.ColumnHeadersVisible = false;
            this.m_dgCodeName.DataSource = null;
            this.m_dgCodeName.Location = new System.Drawing.Point(0, 17);
            this.m_dgCodeName.MultiSelect = false;
            this.m_dgCodeName.Name = "m_dgCodeName";
            this.m_dgCodeName.RowHeight = 50;
            this.m_dgCodeName.Size = new System.Drawing.Size(240, 113);
            this.m_dgCodeName.TabIndex = 28;
            this.m_dgCodeName.Enter += new System.EventHandler(this.m_dgCodeName_Enter);
            // 
            // m_itemInfoVisualizer
            // 
            this.m_itemInfoVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_itemInfoVisualizer.BackColor = System.Drawing.Color.Silver;
            this.m_itemInfoVisualizer.Location = new System.Drawing.Point(0, 194);
            this.m_itemInfoVisualizer.Name = "m_itemInfoVisualizer";
            this.m_itemInfoVisualizer.Size = new System.Drawing.Size(240, 85);
            this.m_itemInfoVisualizer.TabIndex = 27;
            // 
            // m_tlpMain
            // 
            this.m_tlpMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpMain.ColumnCount = 1;
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.Controls.Add(this.m_txtCodeName, 0, 0);
            this.m_tlpMain.Controls.Add(this.m_dgCodeName, 0, 1);
            this.m_tlpMain.Controls.Add(this.m_itemInfoVisualizer, 0, 2);
            this.m_tlpMain.Location = new System.Drawing.Point(0, 35);
            this.m_tlpMain.Name = "m_tlpMain";
            this.m_tlpMain.RowCount = 3;
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlpMain.Size = new System.Drawing.Size(240, 245);
            this.m_tlpMain.TabIndex = 31;
            // 
            // SelectCodeNameWithItemInfoScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlpMain);
            this.Name = "SelectCodeNameWithItemInfoScreen";
            this.Controls.SetChildIndex(this.m_tlpMain, 0);
            this.m_tlpMain.ResumeLayout(false);
            this.m_tlpMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ItemInfoVisualizer m_itemInfoVisualizer;
        private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtCodeName;
        private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgCodeName;
        private System.Windows.Forms.TableLayoutPanel m_tlpMain;
    }
}
