namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Reception
{
	partial class SelectPOLineScreen
    {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private Fensanix.Foundation.WinGui.TouchScreen.DataGrid m_dgProduct;
		[Customization.ControlCustomizationAttribute("txtFilter", false)]
		private Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint m_txtFilter;
		private System.Windows.Forms.TableLayoutPanel tlpProduct;
		[Customization.ControlCustomizationAttribute("btn1", false)]
		private Fensanix.Foundation.WinGui.TouchScreen.Button m_btn1;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.m_dgProduct = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            this.m_txtFilter = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.tlpProduct = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn1 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.tlpProduct.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_dgProduct
            // 
            this.m_dgProduct.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_dgProduct.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgProduct.ColumnHeadersHeight = 23;
            this.m_dgProduct.ColumnHeadersVisible = false;
            this.m_dgProduct.DataSource = null;
            this.m_dgProduct.Location = new System.Drawing.Point(0, 0);
            this.m_dgProduct.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgProduct.MultiSelect = false;
            this.m_dgProduct.Name = "m_dgProduct";
            this.m_dgProduct.RowHeight = 70;
            this.m_dgProduct.Size = new System.Drawing.Size(1024, 499);
            this.m_dgProduct.TabIndex = 25;
            this.m_dgProduct.Enter += new System.EventHandler(this.m_dgProduct_Enter);
            // 
            // m_txtFilter
            // 
            this.m_txtFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtFilter.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_txtFilter.ForeColor = System.Drawing.Color.Black;
            this.m_txtFilter.LocalizationKey = null;
            this.m_txtFilter.Location = new System.Drawing.Point(12, 98);
            this.m_txtFilter.Name = "m_txtFilter";
            this.m_txtFilter.Size = new System.Drawing.Size(1000, 40);
            this.m_txtFilter.TabIndex = 26;
            this.m_txtFilter.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtFilter.TextChanged += new System.EventHandler(this.m_txtProduct_TextChanged);
            // 
            // tlpProduct
            // 
            this.tlpProduct.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.tlpProduct.ColumnCount = 1;
            this.tlpProduct.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpProduct.Controls.Add(this.m_btn1, 0, 1);
            this.tlpProduct.Controls.Add(this.m_dgProduct, 0, 0);
            this.tlpProduct.Location = new System.Drawing.Point(0, 146);
            this.tlpProduct.Name = "tlpProduct";
            this.tlpProduct.RowCount = 2;
            this.tlpProduct.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpProduct.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpProduct.Size = new System.Drawing.Size(1024, 561);
            this.tlpProduct.TabIndex = 27;
            // 
            // m_btn1
            // 
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(350, 502);
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = global::Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(324, 56);
            this.m_btn1.TabIndex = 5;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.btn_Click);
            // 
            // SelectPOLineScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tlpProduct);
            this.Controls.Add(this.m_txtFilter);
            this.Name = "SelectPOLineScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_txtFilter, 0);
            this.Controls.SetChildIndex(this.tlpProduct, 0);
            this.tlpProduct.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
