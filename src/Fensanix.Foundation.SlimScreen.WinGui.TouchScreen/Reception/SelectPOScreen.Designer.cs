namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Reception
{
    partial class SelectPOScreen
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region controls
        private Fensanix.Foundation.WinGui.TouchScreen.DataGrid m_dgPO;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("txtPO", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint m_txtPO;
        private System.Windows.Forms.TableLayoutPanel m_tlpMain;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("btn1", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btn1;
        #endregion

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
            this.m_dgPO = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            this.m_txtPO = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.m_tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn1 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_dgPO
            // 
            this.m_dgPO.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgPO.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgPO.ColumnHeadersHeight = 23;
            this.m_dgPO.ColumnHeadersVisible = false;
            this.m_dgPO.DataSource = null;
            this.m_dgPO.Location = new System.Drawing.Point(0, 0);
            this.m_dgPO.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgPO.MultiSelect = false;
            this.m_dgPO.Name = "m_dgPO";
            this.m_dgPO.RowHeight = 56;
            this.m_dgPO.Size = new System.Drawing.Size(1020, 489);
            this.m_dgPO.TabIndex = 25;
            this.m_dgPO.Enter += new System.EventHandler(this.m_dgPO_Enter);
            // 
            // m_txtPO
            // 
            this.m_txtPO.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtPO.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtPO.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtPO.ForeColor = System.Drawing.Color.Black;
            this.m_txtPO.LocalizationKey = null;
            this.m_txtPO.Location = new System.Drawing.Point(21, 88);
            this.m_txtPO.Name = "m_txtPO";
            this.m_txtPO.Size = new System.Drawing.Size(983, 40);
            this.m_txtPO.TabIndex = 26;
            this.m_txtPO.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtPO.TextChanged += new System.EventHandler(this.m_txtPO_TextChanged);
            // 
            // m_tlpMain
            // 
            this.m_tlpMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpMain.ColumnCount = 1;
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.Controls.Add(this.m_btn1, 0, 1);
            this.m_tlpMain.Controls.Add(this.m_dgPO, 0, 0);
            this.m_tlpMain.Location = new System.Drawing.Point(1, 134);
            this.m_tlpMain.Name = "m_tlpMain";
            this.m_tlpMain.RowCount = 2;
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 84F));
            this.m_tlpMain.Size = new System.Drawing.Size(1020, 573);
            this.m_tlpMain.TabIndex = 27;
            // 
            // m_btn1
            // 
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(334, 494);
            this.m_btn1.Margin = new System.Windows.Forms.Padding(5);
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = global::Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(352, 74);
            this.m_btn1.TabIndex = 26;
            this.m_btn1.Text = "button1 button button button";
            this.m_btn1.UseMnemonic = false;
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
            // 
            // SelectPOScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlpMain);
            this.Controls.Add(this.m_txtPO);
            this.Name = "SelectPOScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_txtPO, 0);
            this.Controls.SetChildIndex(this.m_tlpMain, 0);
            this.m_tlpMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
