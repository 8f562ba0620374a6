namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    partial class EnterItemQuantityCombinedScreen
    {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
            this.components = new System.ComponentModel.Container();
            this.m_quantityProvider = new QuantityProvider();
            this.m_lblDummy = new System.Windows.Forms.Label();
            this.m_numericKeyboard = new Fensanix.Foundation.WinGui.TouchScreen.NumericKeyboard();
            this.m_lblMaxQuantityToProduce = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblMaxQty = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn1 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.pnlScaleWeight = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_txtScaleWeight = new Fensanix.Foundation.WinGui.TouchScreen.TextBox();
            this.m_btnScale2Manual = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.tmrAnimation = new System.Windows.Forms.Timer(this.components);
            this.pnlScaleWeight.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_quantityProvider
            // 
            this.m_quantityProvider.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_quantityProvider.InnerQuantity = ((double)(0));
            this.m_quantityProvider.InnerUOM = null;
            this.m_quantityProvider.Location = new System.Drawing.Point(0, 80);
            this.m_quantityProvider.Margin = new System.Windows.Forms.Padding(0);
            this.m_quantityProvider.Name = "m_quantityProvider";
            this.m_quantityProvider.Size = new System.Drawing.Size(1024, 121);
            this.m_quantityProvider.TabIndex = 26;
            this.m_quantityProvider.UOM = "";
            // 
            // m_lblDummy
            // 
            this.m_lblDummy.Location = new System.Drawing.Point(0, 100);
            this.m_lblDummy.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_lblDummy.Name = "m_lblDummy";
            this.m_lblDummy.Size = new System.Drawing.Size(23, 9);
            this.m_lblDummy.TabIndex = 27;
            this.m_lblDummy.Visible = false;
            // 
            // m_numericKeyboard
            // 
            this.m_numericKeyboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericKeyboard.Location = new System.Drawing.Point(710, 212);
            this.m_numericKeyboard.Name = "m_numericKeyboard";
            this.m_numericKeyboard.Size = new System.Drawing.Size(311, 280);
            this.m_numericKeyboard.TabIndex = 32;
            // 
            // m_lblMaxQuantityToProduce
            // 
            this.m_lblMaxQuantityToProduce.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblMaxQuantityToProduce.LocalizationKey = null;
            this.m_lblMaxQuantityToProduce.Location = new System.Drawing.Point(709, 539);
            this.m_lblMaxQuantityToProduce.Name = "m_lblMaxQuantityToProduce";
            this.m_lblMaxQuantityToProduce.Size = new System.Drawing.Size(311, 42);
            this.m_lblMaxQuantityToProduce.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Bold;
            this.m_lblMaxQuantityToProduce.TabIndex = 37;
            this.m_lblMaxQuantityToProduce.Text = "100";
            this.m_lblMaxQuantityToProduce.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblMaxQuantityToProduce.UseMnemonic = false;
            // 
            // m_lblMaxQty
            // 
            this.m_lblMaxQty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblMaxQty.LocalizationKey = null;
            this.m_lblMaxQty.Location = new System.Drawing.Point(709, 497);
            this.m_lblMaxQty.Name = "m_lblMaxQty";
            this.m_lblMaxQty.Size = new System.Drawing.Size(146, 42);
            this.m_lblMaxQty.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Shadow;
            this.m_lblMaxQty.TabIndex = 36;
            this.m_lblMaxQty.Text = "Maximum";
            this.m_lblMaxQty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblMaxQty.UseMnemonic = false;
            // 
            // m_tlpButtons
            // 
            this.m_tlpButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpButtons.ColumnCount = 1;
            this.m_tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tlpButtons.Location = new System.Drawing.Point(5, 212);
            this.m_tlpButtons.Name = "m_tlpButtons";
            this.m_tlpButtons.RowCount = 1;
            this.m_tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tlpButtons.Size = new System.Drawing.Size(698, 490);
            this.m_tlpButtons.TabIndex = 38;
            // 
            // m_btn1
            // 
            this.m_btn1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(719, 621);
            this.m_btn1.Margin = new System.Windows.Forms.Padding(20);
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(294, 77);
            this.m_btn1.TabIndex = 39;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
            // 
            // pnlScaleWeight
            // 
            this.pnlScaleWeight.Controls.Add(this.tableLayoutPanel1);
            this.pnlScaleWeight.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlScaleWeight.Location = new System.Drawing.Point(0, 201);
            this.pnlScaleWeight.Name = "pnlScaleWeight";
            this.pnlScaleWeight.Size = new System.Drawing.Size(1024, 121);
            this.pnlScaleWeight.TabIndex = 40;
            this.pnlScaleWeight.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.m_txtScaleWeight, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_btnScale2Manual, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1024, 121);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // m_txtScaleWeight
            // 
            this.m_txtScaleWeight.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_txtScaleWeight.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtScaleWeight.Font = new System.Drawing.Font("Verdana", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtScaleWeight.ForeColor = System.Drawing.Color.Black;
            this.m_txtScaleWeight.LocalizationKey = null;
            this.m_txtScaleWeight.Location = new System.Drawing.Point(240, 36);
            this.m_txtScaleWeight.Name = "m_txtScaleWeight";
            this.m_txtScaleWeight.ReadOnly = true;
            this.m_txtScaleWeight.Size = new System.Drawing.Size(300, 49);
            this.m_txtScaleWeight.TabIndex = 5;
            this.m_txtScaleWeight.Text = "1234,123 kg";
            this.m_txtScaleWeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtScaleWeight.WordWrap = false;
            // 
            // m_btnScale2Manual
            // 
            this.m_btnScale2Manual.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None)));
            this.m_btnScale2Manual.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnScale2Manual.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btnScale2Manual.LocalizationKey = "MSG_BUTTON_ENTER_WEIGHT_MANUALLY";
            this.m_btnScale2Manual.Location = new System.Drawing.Point(788, 8);
            this.m_btnScale2Manual.Margin = new System.Windows.Forms.Padding(8);
            this.m_btnScale2Manual.Name = "m_btnScale2Manual";
            this.m_btnScale2Manual.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btnScale2Manual.Size = new System.Drawing.Size(228, 104);
            this.m_btnScale2Manual.TabIndex = 6;
            this.m_btnScale2Manual.Text = "_Enter weight manually_";
            this.m_btnScale2Manual.UseVisualStyleBackColor = true;
            this.m_btnScale2Manual.Click += new System.EventHandler(this.m_btnScale2Manual_Click);
            // 
            // tmrAnimation
            // 
            this.tmrAnimation.Enabled = true;
            this.tmrAnimation.Interval = 500;
            this.tmrAnimation.Tick += new System.EventHandler(this.tmrAnimation_Tick);
            // 
            // EnterItemQuantityCombinedScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pnlScaleWeight);
            this.Controls.Add(this.m_numericKeyboard);
            this.Controls.Add(this.m_tlpButtons);
            this.Controls.Add(this.m_btn1);
            this.Controls.Add(this.m_lblMaxQuantityToProduce);
            this.Controls.Add(this.m_lblMaxQty);
            this.Controls.Add(this.m_lblDummy);
            this.Controls.Add(this.m_quantityProvider);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "EnterItemQuantityCombinedScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_quantityProvider, 0);
            this.Controls.SetChildIndex(this.m_lblDummy, 0);
            this.Controls.SetChildIndex(this.m_lblMaxQty, 0);
            this.Controls.SetChildIndex(this.m_lblMaxQuantityToProduce, 0);
            this.Controls.SetChildIndex(this.m_btn1, 0);
            this.Controls.SetChildIndex(this.m_tlpButtons, 0);
            this.Controls.SetChildIndex(this.m_numericKeyboard, 0);
            this.Controls.SetChildIndex(this.pnlScaleWeight, 0);
            this.pnlScaleWeight.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

        private System.Windows.Forms.TableLayoutPanel m_tlpButtons;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("btn1", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btn1;
        private System.Windows.Forms.Panel pnlScaleWeight;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("txtScaleWeight", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TextBox m_txtScaleWeight;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("btnScale2Manual", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btnScale2Manual;
        private System.Windows.Forms.Timer tmrAnimation;
	}
}
