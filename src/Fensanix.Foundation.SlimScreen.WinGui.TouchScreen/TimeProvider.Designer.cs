namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    partial class TimeProvider
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Panel pnlTop;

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
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.m_txtFirst = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.m_txtSecond = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.m_txtThird = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.styledLabel1 = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.styledLabel2 = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblFirst = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblSecond = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblThird = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.SuspendLayout();
            // 
            // pnlBottom
            // 
            this.pnlBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBottom.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.pnlBottom.Location = new System.Drawing.Point(0, 85);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(1024, 1);
            this.pnlBottom.TabIndex = 1;
            // 
            // pnlTop
            // 
            this.pnlTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTop.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1024, 1);
            this.pnlTop.TabIndex = 2;
            // 
            // m_txtFirst
            // 
            this.m_txtFirst.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_txtFirst.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtFirst.Font = new System.Drawing.Font("Verdana", 25F);
            this.m_txtFirst.ForeColor = System.Drawing.Color.Black;
            this.m_txtFirst.LocalizationKey = "Foundation.WinGui.DateProvider.m_txtFirst";
            this.m_txtFirst.Location = new System.Drawing.Point(358, 7);
            this.m_txtFirst.MaxLength = 2;
            this.m_txtFirst.Name = "m_txtFirst";
            this.m_txtFirst.Size = new System.Drawing.Size(54, 48);
            this.m_txtFirst.TabIndex = 3;
            this.m_txtFirst.Text = "00";
            this.m_txtFirst.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtFirst.TextChanged += new System.EventHandler(this.m_txt_TextChanged);
            this.m_txtFirst.Enter += new System.EventHandler(this.m_txt_Enter);
            this.m_txtFirst.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txt_KeyPress);
            // 
            // m_txtSecond
            // 
            this.m_txtSecond.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_txtSecond.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtSecond.Font = new System.Drawing.Font("Verdana", 25F);
            this.m_txtSecond.ForeColor = System.Drawing.Color.Black;
            this.m_txtSecond.LocalizationKey = "Foundation.WinGui.DateProvider.m_txtSecond";
            this.m_txtSecond.Location = new System.Drawing.Point(459, 7);
            this.m_txtSecond.MaxLength = 2;
            this.m_txtSecond.Name = "m_txtSecond";
            this.m_txtSecond.Size = new System.Drawing.Size(54, 48);
            this.m_txtSecond.TabIndex = 4;
            this.m_txtSecond.Text = "00";
            this.m_txtSecond.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtSecond.TextChanged += new System.EventHandler(this.m_txt_TextChanged);
            this.m_txtSecond.Enter += new System.EventHandler(this.m_txt_Enter);
            this.m_txtSecond.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txt_KeyPress);
            // 
            // m_txtThird
            // 
            this.m_txtThird.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_txtThird.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtThird.Font = new System.Drawing.Font("Verdana", 25F);
            this.m_txtThird.ForeColor = System.Drawing.Color.Black;
            this.m_txtThird.LocalizationKey = "Foundation.WinGui.DateProvider.m_txtThird";
            this.m_txtThird.Location = new System.Drawing.Point(555, 7);
            this.m_txtThird.MaxLength = 4;
            this.m_txtThird.Name = "m_txtThird";
            this.m_txtThird.Size = new System.Drawing.Size(54, 48);
            this.m_txtThird.TabIndex = 5;
            this.m_txtThird.Text = "00";
            this.m_txtThird.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtThird.TextChanged += new System.EventHandler(this.m_txt_TextChanged);
            this.m_txtThird.Enter += new System.EventHandler(this.m_txt_Enter);
            this.m_txtThird.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txt_KeyPress);
            // 
            // styledLabel1
            // 
            this.styledLabel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.styledLabel1.AutoSize = true;
            this.styledLabel1.LocalizationKey = null;
            this.styledLabel1.Location = new System.Drawing.Point(420, 14);
            this.styledLabel1.Name = "styledLabel1";
            this.styledLabel1.Size = new System.Drawing.Size(32, 38);
            this.styledLabel1.Style = Foundation.WinGui.TransparentLabelStyle.NormalBlackBig;
            this.styledLabel1.TabIndex = 6;
            this.styledLabel1.Text = ":";
            this.styledLabel1.UseMnemonic = false;
            // 
            // styledLabel2
            // 
            this.styledLabel2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.styledLabel2.AutoSize = true;
            this.styledLabel2.LocalizationKey = null;
            this.styledLabel2.Location = new System.Drawing.Point(516, 14);
            this.styledLabel2.Name = "styledLabel2";
            this.styledLabel2.Size = new System.Drawing.Size(32, 38);
            this.styledLabel2.Style = Foundation.WinGui.TransparentLabelStyle.NormalBlackBig;
            this.styledLabel2.TabIndex = 7;
            this.styledLabel2.Text = ":";
            this.styledLabel2.UseMnemonic = false;
            // 
            // m_lblFirst
            // 
            this.m_lblFirst.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_lblFirst.LocalizationKey = null;
            this.m_lblFirst.Location = new System.Drawing.Point(335, 58);
            this.m_lblFirst.Name = "m_lblFirst";
            this.m_lblFirst.Size = new System.Drawing.Size(100, 23);
            this.m_lblFirst.Style = Foundation.WinGui.LabelStyle.Daily;
            this.m_lblFirst.TabIndex = 8;
            this.m_lblFirst.Text = "Hours";
            this.m_lblFirst.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblFirst.UseMnemonic = false;
            // 
            // m_lblSecond
            // 
            this.m_lblSecond.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_lblSecond.LocalizationKey = null;
            this.m_lblSecond.Location = new System.Drawing.Point(442, 58);
            this.m_lblSecond.Name = "m_lblSecond";
            this.m_lblSecond.Size = new System.Drawing.Size(106, 25);
            this.m_lblSecond.Style = Foundation.WinGui.LabelStyle.BasicBlack16;
            this.m_lblSecond.TabIndex = 9;
            this.m_lblSecond.Text = "Minutes";
            this.m_lblSecond.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblSecond.UseMnemonic = false;
            // 
            // m_lblThird
            // 
            this.m_lblThird.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_lblThird.LocalizationKey = null;
            this.m_lblThird.Location = new System.Drawing.Point(550, 58);
            this.m_lblThird.Name = "m_lblThird";
            this.m_lblThird.Size = new System.Drawing.Size(119, 25);
            this.m_lblThird.Style = Foundation.WinGui.LabelStyle.BasicBlack16;
            this.m_lblThird.TabIndex = 10;
            this.m_lblThird.Text = "Seconds";
            this.m_lblThird.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblThird.UseMnemonic = false;
            // 
            // TimeProvider
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblThird);
            this.Controls.Add(this.m_lblSecond);
            this.Controls.Add(this.m_lblFirst);
            this.Controls.Add(this.styledLabel2);
            this.Controls.Add(this.styledLabel1);
            this.Controls.Add(this.m_txtThird);
            this.Controls.Add(this.m_txtSecond);
            this.Controls.Add(this.m_txtFirst);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlBottom);
            this.Name = "TimeProvider";
            this.Size = new System.Drawing.Size(1024, 88);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
