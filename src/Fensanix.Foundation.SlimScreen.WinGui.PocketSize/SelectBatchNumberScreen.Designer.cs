namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    partial class SelectBatchNumberScreen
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
            this.m_tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.m_dgBatchNumber = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
            this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_txtBatchNumber = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.m_tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tlpMain
            // 
            this.m_tlpMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpMain.ColumnCount = 1;
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.Controls.Add(this.m_btn1, 0, 1);
            this.m_tlpMain.Controls.Add(this.m_dgBatchNumber, 0, 0);
            this.m_tlpMain.Location = new System.Drawing.Point(0, 73);
            this.m_tlpMain.Name = "m_tlpMain";
            this.m_tlpMain.RowCount = 2;
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.m_tlpMain.Size = new System.Drawing.Size(240, 210);
            this.m_tlpMain.TabIndex = 28;
            // 
            // m_dgBatchNumber
            // 
            this.m_dgBatchNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgBatchNumber.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgBatchNumber.ColumnHeadersHeight = 23;
            this.m_dgBatchNumber.ColumnHeadersVisible = false;
            this.m_dgBatchNumber.DataSource = null;
            this.m_dgBatchNumber.Location = new System.Drawing.Point(0, 0);
            this.m_dgBatchNumber.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgBatchNumber.MultiSelect = false;
            this.m_dgBatchNumber.Name = "m_dgBatchNumber";
            this.m_dgBatchNumber.RowHeight = 50;
            this.m_dgBatchNumber.Size = new System.Drawing.Size(240, 164);
            this.m_dgBatchNumber.TabIndex = 27;
            // 
            // m_btn1
            // 
            this.m_btn1.AllowResizeOfFont = true;
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn1.ForeColor = System.Drawing.Color.Black;
            this.m_btn1.HideKey = null;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(23, 167);
            this.m_btn1.MinimumFontSize = 8F;
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(194, 40);
            this.m_btn1.TabIndex = 28;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseMnemonic = false;
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
            // 
            // m_txtBatchNumber
            // 
            this.m_txtBatchNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtBatchNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtBatchNumber.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_txtBatchNumber.ForeColor = System.Drawing.Color.Black;
            this.m_txtBatchNumber.LocalizationKey = null;
            this.m_txtBatchNumber.Location = new System.Drawing.Point(3, 41);
            this.m_txtBatchNumber.Name = "m_txtBatchNumber";
            this.m_txtBatchNumber.Size = new System.Drawing.Size(234, 26);
            this.m_txtBatchNumber.TabIndex = 28;
            this.m_txtBatchNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtBatchNumber.TextChanged += new System.EventHandler(this.m_txtBatch_TextChanged);
            // 
            // SelectBatchNumberScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlpMain);
            this.Controls.Add(this.m_txtBatchNumber);
            this.Name = "SelectBatchNumberScreen";
            this.Controls.SetChildIndex(this.m_txtBatchNumber, 0);
            this.Controls.SetChildIndex(this.m_tlpMain, 0);
            this.m_tlpMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel m_tlpMain;
        private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgBatchNumber;
    }
}
