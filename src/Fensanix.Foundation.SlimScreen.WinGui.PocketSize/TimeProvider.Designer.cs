namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    partial class TimeProvider
    {
        #region Declarations

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Bottom panel.
        /// </summary>
        private System.Windows.Forms.Panel pnlBottom;
        /// <summary>
        /// Top panel.
        /// </summary>
        private System.Windows.Forms.Panel pnlTop;

        #endregion Declarations

        #region Initialization

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Component constructor to initialize all the components of the user control.
        /// </summary>
        private void InitializeComponent() {
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.m_txtFirst = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.m_txtSecond = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.m_txtThird = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.styledLabel1 = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.styledLabel2 = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblFirst = new Fensanix.Foundation.WinGui.PocketSize.StyledLabel();
            this.m_lblSecond = new Fensanix.Foundation.WinGui.PocketSize.StyledLabel();
            this.m_lblThird = new Fensanix.Foundation.WinGui.PocketSize.StyledLabel();
            this.SuspendLayout();
            // 
            // pnlBottom
            // 
            this.pnlBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBottom.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.pnlBottom.Location = new System.Drawing.Point(0, 56);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(240, 1);
            this.pnlBottom.TabIndex = 1;
            // 
            // pnlTop
            // 
            this.pnlTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTop.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(240, 1);
            this.pnlTop.TabIndex = 2;
            // 
            // m_txtFirst
            // 
            this.m_txtFirst.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_txtFirst.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtFirst.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_txtFirst.ForeColor = System.Drawing.Color.Black;
            this.m_txtFirst.LocalizationKey = null;
            this.m_txtFirst.Location = new System.Drawing.Point(44, 8);
            this.m_txtFirst.MaxLength = 2;
            this.m_txtFirst.Name = "m_txtFirst";
            this.m_txtFirst.Size = new System.Drawing.Size(30, 26);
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
            this.m_txtSecond.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_txtSecond.ForeColor = System.Drawing.Color.Black;
            this.m_txtSecond.LocalizationKey = null;
            this.m_txtSecond.Location = new System.Drawing.Point(95, 8);
            this.m_txtSecond.MaxLength = 2;
            this.m_txtSecond.Name = "m_txtSecond";
            this.m_txtSecond.Size = new System.Drawing.Size(30, 26);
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
            this.m_txtThird.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_txtThird.ForeColor = System.Drawing.Color.Black;
            this.m_txtThird.LocalizationKey = null;
            this.m_txtThird.Location = new System.Drawing.Point(144, 8);
            this.m_txtThird.MaxLength = 2;
            this.m_txtThird.Name = "m_txtThird";
            this.m_txtThird.Size = new System.Drawing.Size(30, 26);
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
            this.styledLabel1.Location = new System.Drawing.Point(78, 10);
            this.styledLabel1.Name = "styledLabel1";
            this.styledLabel1.Size = new System.Drawing.Size(15, 18);
            this.styledLabel1.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.None;
            this.styledLabel1.TabIndex = 6;
            this.styledLabel1.Text = ":";
            this.styledLabel1.UseMnemonic = false;
            // 
            // styledLabel2
            // 
            this.styledLabel2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.styledLabel2.AutoSize = true;
            this.styledLabel2.LocalizationKey = null;
            this.styledLabel2.Location = new System.Drawing.Point(128, 11);
            this.styledLabel2.Name = "styledLabel2";
            this.styledLabel2.Size = new System.Drawing.Size(15, 18);
            this.styledLabel2.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.None;
            this.styledLabel2.TabIndex = 7;
            this.styledLabel2.Text = ":";
            this.styledLabel2.UseMnemonic = false;
            // 
            // m_lblFirst
            // 
            this.m_lblFirst.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_lblFirst.LocalizationKey = null;
            this.m_lblFirst.Location = new System.Drawing.Point(10, 37);
            this.m_lblFirst.Name = "m_lblFirst";
            this.m_lblFirst.Size = new System.Drawing.Size(67, 16);
            this.m_lblFirst.Style = Fensanix.Foundation.WinGui.LabelStyle.NormalBlackHalfMedium;
            this.m_lblFirst.TabIndex = 8;
            this.m_lblFirst.Text = "hours";
            this.m_lblFirst.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblFirst.UseMnemonic = false;
            // 
            // m_lblSecond
            // 
            this.m_lblSecond.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_lblSecond.LocalizationKey = null;
            this.m_lblSecond.Location = new System.Drawing.Point(80, 37);
            this.m_lblSecond.Name = "m_lblSecond";
            this.m_lblSecond.Size = new System.Drawing.Size(59, 16);
            this.m_lblSecond.Style = Fensanix.Foundation.WinGui.LabelStyle.NormalBlackHalfMedium;
            this.m_lblSecond.TabIndex = 9;
            this.m_lblSecond.Text = "minutes";
            this.m_lblSecond.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblSecond.UseMnemonic = false;
            // 
            // m_lblThird
            // 
            this.m_lblThird.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_lblThird.LocalizationKey = null;
            this.m_lblThird.Location = new System.Drawing.Point(148, 37);
            this.m_lblThird.Name = "m_lblThird";
            this.m_lblThird.Size = new System.Drawing.Size(92, 16);
            this.m_lblThird.Style = Fensanix.Foundation.WinGui.LabelStyle.NormalBlackHalfMedium;
            this.m_lblThird.TabIndex = 10;
            this.m_lblThird.Text = "seconds";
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
            this.Size = new System.Drawing.Size(240, 59);
            this.Load += new System.EventHandler(this.DateProvider_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Initialization
    }
}
