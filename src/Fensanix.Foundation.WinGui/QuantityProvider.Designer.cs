namespace Fensanix.Foundation.WinGui
{
    partial class QuantityProvider
    {
        private System.ComponentModel.IContainer components;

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
            this.pnlTop = new System.Windows.Forms.Panel();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.m_txtQuantity = new TextBox();
            this.m_lblQuantityUom = new Label();
            this.m_btnMinus = new Button();
            this.m_btnPlus = new Button();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTop.BackColor = System.Drawing.Color.MidnightBlue;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(240, 3);
            this.pnlTop.TabIndex = 50;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBottom.BackColor = System.Drawing.Color.MidnightBlue;
            this.pnlBottom.Location = new System.Drawing.Point(0, 60);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(240, 3);
            this.pnlBottom.TabIndex = 51;
            // 
            // m_txtQuantity
            // 
            this.m_txtQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtQuantity.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_txtQuantity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtQuantity.CausesValidation = false;
            this.m_txtQuantity.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtQuantity.ForeColor = System.Drawing.Color.Black;
            this.m_txtQuantity.LocalizationKey = null;
            this.m_txtQuantity.Location = new System.Drawing.Point(60, 5);
            this.m_txtQuantity.Multiline = true;
            this.m_txtQuantity.Name = "m_txtQuantity";
            this.m_txtQuantity.Size = new System.Drawing.Size(118, 27);
            this.m_txtQuantity.TabIndex = 48;
            this.m_txtQuantity.TabStop = false;
            this.m_txtQuantity.Text = "0";
            this.m_txtQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtQuantity.TextChanged += new System.EventHandler(this.m_txtQuantity_TextChanged);
            this.m_txtQuantity.Click += new System.EventHandler(this.m_txtQuantity_Click);
            this.m_txtQuantity.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_txtQuantity_KeyEvent);
            this.m_txtQuantity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txtQuantity_KeyPress);
            this.m_txtQuantity.Enter += new System.EventHandler(this.m_txtQuantity_Enter);
            // 
            // m_lblQuantityUom
            // 
            this.m_lblQuantityUom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantityUom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblQuantityUom.LocalizationKey = null;
            this.m_lblQuantityUom.Location = new System.Drawing.Point(57, 30);
            this.m_lblQuantityUom.Name = "m_lblQuantityUom";
            this.m_lblQuantityUom.Size = new System.Drawing.Size(123, 33);
            this.m_lblQuantityUom.TabIndex = 49;
            this.m_lblQuantityUom.Text = "Pieces";
            this.m_lblQuantityUom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblQuantityUom.UseMnemonic = false;
            // 
            // m_btnMinus
            // 
            this.m_btnMinus.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_btnMinus.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btnMinus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnMinus.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btnMinus.ForeColor = System.Drawing.Color.Black;
            this.m_btnMinus.Image = global::Fensanix.Foundation.WinGui.Properties.Resources.navigate_minus;
            this.m_btnMinus.LocalizationKey = null;
            this.m_btnMinus.Location = new System.Drawing.Point(3, 5);
            this.m_btnMinus.Name = "m_btnMinus";
            this.m_btnMinus.Size = new System.Drawing.Size(54, 52);
            this.m_btnMinus.TabIndex = 47;
            this.m_btnMinus.TabStop = false;
            this.m_btnMinus.UseVisualStyleBackColor = false;
            this.m_btnMinus.Click += new System.EventHandler(this.m_btnMinus_Click);
            // 
            // m_btnPlus
            // 
            this.m_btnPlus.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_btnPlus.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_btnPlus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnPlus.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btnPlus.ForeColor = System.Drawing.Color.Black;
            this.m_btnPlus.Image = global::Fensanix.Foundation.WinGui.Properties.Resources.navigate_plus;
            this.m_btnPlus.LocalizationKey = null;
            this.m_btnPlus.Location = new System.Drawing.Point(181, 5);
            this.m_btnPlus.Name = "m_btnPlus";
            this.m_btnPlus.Size = new System.Drawing.Size(57, 52);
            this.m_btnPlus.TabIndex = 46;
            this.m_btnPlus.TabStop = false;
            this.m_btnPlus.UseVisualStyleBackColor = false;
            this.m_btnPlus.Click += new System.EventHandler(this.m_btnPlus_Click);
            // 
            // QuantityProvider
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.m_txtQuantity);
            this.Controls.Add(this.m_lblQuantityUom);
            this.Controls.Add(this.m_btnMinus);
            this.Controls.Add(this.m_btnPlus);
            this.Name = "QuantityProvider";
            this.Size = new System.Drawing.Size(240, 63);
            this.Load += new System.EventHandler(this.QuantityProvider_Load);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.QuantityProvider_Validating);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public TextBox m_txtQuantity;
        public Label m_lblQuantityUom;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("btnMinus", false)]
        public Button m_btnMinus;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("btnPlus", false)]
        public Button m_btnPlus;
        public System.Windows.Forms.Panel pnlTop;
        public System.Windows.Forms.Panel pnlBottom;
    }
}
