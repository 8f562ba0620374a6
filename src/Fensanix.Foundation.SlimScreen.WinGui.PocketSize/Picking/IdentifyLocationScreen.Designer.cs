namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    partial class IdentifyLocationScreen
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
            this.m_nextItemVisualizer = new Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking.NextItemStatusVisualizer();
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_btn2 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_txtLocationCode = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.tlpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_nextItemVisualizer
            // 
            this.m_nextItemVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.m_nextItemVisualizer.Location = new System.Drawing.Point(0, 163);
            this.m_nextItemVisualizer.Name = "m_nextItemVisualizer";
            this.m_nextItemVisualizer.Size = new System.Drawing.Size(240, 122);
            this.m_nextItemVisualizer.TabIndex = 25;
            this.m_nextItemVisualizer.Click += this.m_nextItemVisualizer_Click;
            // 
            // tlpButtons
            // 
            this.tlpButtons.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tlpButtons.ColumnCount = 1;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.Controls.Add(this.m_btn1, 0, 0);
            this.tlpButtons.Controls.Add(this.m_btn2, 0, 1);
            this.tlpButtons.Location = new System.Drawing.Point(20, 63);
            this.tlpButtons.Margin = new System.Windows.Forms.Padding(2);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 2;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpButtons.Size = new System.Drawing.Size(200, 100);
            this.tlpButtons.TabIndex = 26;
            // 
            // m_btn1
            // 
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn1.ForeColor = System.Drawing.Color.Black;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(3, 2);
            this.m_btn1.Margin = new System.Windows.Forms.Padding(2);
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(194, 46);
            this.m_btn1.TabIndex = 4;
            this.m_btn1.Text = "button1 button button button";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += this.btn_Click;
            // 
            // m_btn2
            // 
            this.m_btn2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn2.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn2.ForeColor = System.Drawing.Color.Black;
            this.m_btn2.LocalizationKey = null;
            this.m_btn2.Location = new System.Drawing.Point(3, 52);
            this.m_btn2.Margin = new System.Windows.Forms.Padding(2);
            this.m_btn2.Name = "m_btn2";
            this.m_btn2.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn2.Size = new System.Drawing.Size(194, 46);
            this.m_btn2.TabIndex = 5;
            this.m_btn2.Text = "button2 button button button";
            this.m_btn2.UseVisualStyleBackColor = false;
            this.m_btn2.Click += this.btn_Click;
            // 
            // m_txtLocationCode
            // 
            this.m_txtLocationCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtLocationCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtLocationCode.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtLocationCode.ForeColor = System.Drawing.Color.Black;
            this.m_txtLocationCode.LocalizationKey = null;
            this.m_txtLocationCode.Location = new System.Drawing.Point(3, 37);
            this.m_txtLocationCode.Name = "m_txtLocationCode";
            this.m_txtLocationCode.Size = new System.Drawing.Size(234, 26);
            this.m_txtLocationCode.TabIndex = 27;
            this.m_txtLocationCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // IdentifyLocationScreen
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_txtLocationCode);
            this.Controls.Add(this.tlpButtons);
            this.Controls.Add(this.m_nextItemVisualizer);
            this.Name = "IdentifyLocationScreen";
            this.Controls.SetChildIndex(this.m_nextItemVisualizer, 0);
            this.Controls.SetChildIndex(this.tlpButtons, 0);
            this.Controls.SetChildIndex(this.m_txtLocationCode, 0);
            this.tlpButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
