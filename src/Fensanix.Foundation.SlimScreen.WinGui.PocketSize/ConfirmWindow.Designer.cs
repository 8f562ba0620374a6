namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    partial class ConfirmWindow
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
            this.m_btnYes = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_lblQuestion = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_btnNo = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.SuspendLayout();
            // 
            // m_btnYes
            // 
            this.m_btnYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnYes.BackColor = System.Drawing.ColorTranslator.FromHtml("#D0F3D7");
            this.m_btnYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnYes.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btnYes.ForeColor = System.Drawing.Color.Black;
            this.m_btnYes.LocalizationKey = "MSG_BUTTON_YES";
            this.m_btnYes.Location = new System.Drawing.Point(12, 183);
            this.m_btnYes.Name = "m_btnYes";
            this.m_btnYes.Size = new System.Drawing.Size(80, 45);
            this.m_btnYes.TabIndex = 1;
            this.m_btnYes.Text = "Yes";
            this.m_btnYes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_btnYes.HideKey = "MSG_BUTTON_YES";
            this.m_btnYes.UseVisualStyleBackColor = true;
            this.m_btnYes.Click += new System.EventHandler(this.m_btnYes_Click);
            // 
            // m_lblQuestion
            // 
            this.m_lblQuestion.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuestion.LocalizationKey = null;
            this.m_lblQuestion.Location = new System.Drawing.Point(9, 9);
            this.m_lblQuestion.Name = "m_lblQuestion";
            this.m_lblQuestion.Size = new System.Drawing.Size(219, 171);
            this.m_lblQuestion.Style = default(Fensanix.Foundation.WinGui.TransparentLabelStyle);
            this.m_lblQuestion.TabIndex = 1;
            this.m_lblQuestion.Text = "Question comes here";
            this.m_lblQuestion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblQuestion.UseMnemonic = false;
            // 
            // m_btnNo
            // 
            this.m_btnNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnNo.BackColor = System.Drawing.ColorTranslator.FromHtml("#FAD1D1");
            this.m_btnNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnNo.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btnNo.ForeColor = System.Drawing.Color.Black;
            this.m_btnNo.LocalizationKey = "MSG_BUTTON_NO";
            this.m_btnNo.Location = new System.Drawing.Point(148, 183);
            this.m_btnNo.Name = "m_btnNo";
            this.m_btnNo.Size = new System.Drawing.Size(80, 45);
            this.m_btnNo.TabIndex = 0;
            this.m_btnNo.Text = "No";
            this.m_btnNo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_btnNo.HideKey = "MSG_BUTTON_NO";
            this.m_btnNo.UseVisualStyleBackColor = true;
            this.m_btnNo.Click += new System.EventHandler(this.m_btnNo_Click);
            // 
            // ConfirmWindow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.ColorTranslator.FromHtml("#ECECEE");
            this.ClientSize = new System.Drawing.Size(240, 240);
            this.Controls.Add(this.m_btnNo);
            this.Controls.Add(this.m_lblQuestion);
            this.Controls.Add(this.m_btnYes);
            this.Name = "ConfirmWindow";
            this.Controls.SetChildIndex(this.m_btnYes, 0);
            this.Controls.SetChildIndex(this.m_lblQuestion, 0);
            this.Controls.SetChildIndex(this.m_btnNo, 0);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btnYes;
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblQuestion;
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btnNo;
    }
}
