namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    partial class ListWindow
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_pnlTop = new System.Windows.Forms.Panel();
            this.m_pnlBottom = new System.Windows.Forms.Panel();
            this.m_pnlLeft = new System.Windows.Forms.Panel();
            this.m_pnlRight = new System.Windows.Forms.Panel();
            this.m_pbCog = new Fensanix.Foundation.WinGui.TransparentPictureBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_dgItems = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
            this.btnAbout = new Fensanix.Foundation.WinGui.PocketSize.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCog)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_pnlTop
            // 
            this.m_pnlTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlTop.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.m_pnlTop.Location = new System.Drawing.Point(2, 2);
            this.m_pnlTop.Name = "m_pnlTop";
            this.m_pnlTop.Size = new System.Drawing.Size(236, 1);
            this.m_pnlTop.TabIndex = 2;
            // 
            // m_pnlBottom
            // 
            this.m_pnlBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlBottom.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.m_pnlBottom.Location = new System.Drawing.Point(2, 236);
            this.m_pnlBottom.Name = "m_pnlBottom";
            this.m_pnlBottom.Size = new System.Drawing.Size(236, 1);
            this.m_pnlBottom.TabIndex = 3;
            // 
            // m_pnlLeft
            // 
            this.m_pnlLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_pnlLeft.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.m_pnlLeft.Location = new System.Drawing.Point(2, 2);
            this.m_pnlLeft.Name = "m_pnlLeft";
            this.m_pnlLeft.Size = new System.Drawing.Size(1, 236);
            this.m_pnlLeft.TabIndex = 4;
            // 
            // m_pnlRight
            // 
            this.m_pnlRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlRight.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.m_pnlRight.Location = new System.Drawing.Point(236, 2);
            this.m_pnlRight.Name = "m_pnlRight";
            this.m_pnlRight.Size = new System.Drawing.Size(1, 236);
            this.m_pnlRight.TabIndex = 5;
            // 
            // m_pbCog
            // 
            this.m_pbCog.Customizable = true;
            this.m_pbCog.Image = Properties.Resources.cog_grey;
            this.m_pbCog.LocalizationKey = null;
            this.m_pbCog.Location = new System.Drawing.Point(204, 5);
            this.m_pbCog.Name = "m_pbCog";
            this.m_pbCog.Size = new System.Drawing.Size(31, 31);
            this.m_pbCog.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbCog.TabIndex = 6;
            this.m_pbCog.TabStop = false;
            this.m_pbCog.Click += new System.EventHandler(this.m_pbCog_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.m_dgItems, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnAbout, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(240, 240);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // m_dgItems
            // 
            this.m_dgItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgItems.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgItems.ColumnHeadersHeight = 23;
            this.m_dgItems.ColumnHeadersVisible = false;
            this.m_dgItems.DataSource = null;
            this.m_dgItems.Location = new System.Drawing.Point(3, 48);
            this.m_dgItems.MultiSelect = false;
            this.m_dgItems.Name = "m_dgItems";
            this.m_dgItems.RowHeight = 50;
            this.m_dgItems.Size = new System.Drawing.Size(234, 200);
            this.m_dgItems.TabIndex = 0;
            // 
            // btnAbout
            // 
            this.btnAbout.AllowResizeOfFont = true;
            this.btnAbout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAbout.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnAbout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAbout.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnAbout.ForeColor = System.Drawing.Color.Black;
            this.btnAbout.HideKey = null;
            this.btnAbout.Image = Properties.Resources.about32;
            this.btnAbout.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAbout.LocalizationKey = null;
            this.btnAbout.Location = new System.Drawing.Point(3, 3);
            this.btnAbout.MinimumFontSize = 8F;
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(234, 39);
            this.btnAbout.TabIndex = 1;
            this.btnAbout.Text = "button1";
            this.btnAbout.UseVisualStyleBackColor = false;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // ListWindow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(240, 240);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.m_pbCog);
            this.Controls.Add(this.m_pnlRight);
            this.Controls.Add(this.m_pnlLeft);
            this.Controls.Add(this.m_pnlBottom);
            this.Controls.Add(this.m_pnlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ListWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Confirm";
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCog)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel m_pnlTop;
        private System.Windows.Forms.Panel m_pnlBottom;
        private System.Windows.Forms.Panel m_pnlLeft;
        private System.Windows.Forms.Panel m_pnlRight;
        private Fensanix.Foundation.WinGui.TransparentPictureBox m_pbCog;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgItems;
        private Fensanix.Foundation.WinGui.PocketSize.Button btnAbout;
    }
}
