namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.MoveOrder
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
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
			this.m_btn2 = new Fensanix.Foundation.WinGui.PocketSize.Button();
			this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
			this.m_btn3 = new Fensanix.Foundation.WinGui.PocketSize.Button();
			this.defaultLocationStatusVisualizer1 = new DefaultLocationStatusVisualizer();
			this.m_txtLocationCode = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
			this.tlpButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// tlpButtons
			// 
			this.tlpButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tlpButtons.BackColor = System.Drawing.Color.Transparent;
			this.tlpButtons.ColumnCount = 1;
			this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpButtons.Controls.Add(this.m_btn2, 0, 1);
			this.tlpButtons.Controls.Add(this.m_btn1, 0, 0);
			this.tlpButtons.Controls.Add(this.m_btn3, 0, 2);
			this.tlpButtons.Location = new System.Drawing.Point(20, 70);
			this.tlpButtons.Name = "tlpButtons";
			this.tlpButtons.RowCount = 3;
			this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tlpButtons.Size = new System.Drawing.Size(200, 148);
			this.tlpButtons.TabIndex = 30;
			// 
			// m_btn2
			// 
			this.m_btn2.AllowResizeOfFont = true;
			this.m_btn2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.m_btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn2.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_btn2.ForeColor = System.Drawing.Color.Black;
			this.m_btn2.LocalizationKey = null;
			this.m_btn2.Location = new System.Drawing.Point(3, 52);
			this.m_btn2.MinimumFontSize = 8F;
			this.m_btn2.Name = "m_btn2";
			this.m_btn2.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
			this.m_btn2.Size = new System.Drawing.Size(194, 43);
			this.m_btn2.TabIndex = 5;
			this.m_btn2.Text = "button2";
			this.m_btn2.UseVisualStyleBackColor = false;
			this.m_btn2.Click += new System.EventHandler(this.btn_Click);
			// 
			// m_btn1
			// 
			this.m_btn1.AllowResizeOfFont = true;
			this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_btn1.ForeColor = System.Drawing.Color.Black;
			this.m_btn1.LocalizationKey = null;
			this.m_btn1.Location = new System.Drawing.Point(3, 3);
			this.m_btn1.MinimumFontSize = 8F;
			this.m_btn1.Name = "m_btn1";
			this.m_btn1.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
			this.m_btn1.Size = new System.Drawing.Size(194, 43);
			this.m_btn1.TabIndex = 4;
			this.m_btn1.Text = "button1";
			this.m_btn1.UseVisualStyleBackColor = false;
			this.m_btn1.Click += new System.EventHandler(this.btn_Click);
			// 
			// m_btn3
			// 
			this.m_btn3.AllowResizeOfFont = true;
			this.m_btn3.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.m_btn3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn3.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_btn3.ForeColor = System.Drawing.Color.Black;
			this.m_btn3.LocalizationKey = null;
			this.m_btn3.Location = new System.Drawing.Point(3, 101);
			this.m_btn3.MinimumFontSize = 8F;
			this.m_btn3.Name = "m_btn3";
			this.m_btn3.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
			this.m_btn3.Size = new System.Drawing.Size(194, 44);
			this.m_btn3.TabIndex = 5;
			this.m_btn3.Text = "button3";
			this.m_btn3.UseVisualStyleBackColor = false;
			this.m_btn3.Click += new System.EventHandler(this.btn_Click);
			// 
			// defaultLocationStatusVisualizer1
			// 
			this.defaultLocationStatusVisualizer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.defaultLocationStatusVisualizer1.Location = new System.Drawing.Point(0, 223);
			this.defaultLocationStatusVisualizer1.Margin = new System.Windows.Forms.Padding(4);
			this.defaultLocationStatusVisualizer1.Name = "defaultLocationStatusVisualizer1";
			this.defaultLocationStatusVisualizer1.Size = new System.Drawing.Size(240, 60);
			this.defaultLocationStatusVisualizer1.TabIndex = 31;
			// 
			// m_txtLocationCode
			// 
			this.m_txtLocationCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_txtLocationCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_txtLocationCode.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_txtLocationCode.ForeColor = System.Drawing.Color.Black;
			this.m_txtLocationCode.LocalizationKey = null;
			this.m_txtLocationCode.Location = new System.Drawing.Point(3, 39);
			this.m_txtLocationCode.Name = "m_txtLocationCode";
			this.m_txtLocationCode.Size = new System.Drawing.Size(234, 26);
			this.m_txtLocationCode.TabIndex = 1;
			this.m_txtLocationCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// IdentifyLocationScreen
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_txtLocationCode);
			this.Controls.Add(this.defaultLocationStatusVisualizer1);
			this.Controls.Add(this.tlpButtons);
			this.Name = "IdentifyLocationScreen";
			this.Controls.SetChildIndex(this.tlpButtons, 0);
			this.Controls.SetChildIndex(this.defaultLocationStatusVisualizer1, 0);
			this.Controls.SetChildIndex(this.m_txtLocationCode, 0);
			this.tlpButtons.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tlpButtons;
		[Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("btn2", false)]
		private Fensanix.Foundation.WinGui.PocketSize.Button m_btn2;
		[Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("btn1", false)]
		private Fensanix.Foundation.WinGui.PocketSize.Button m_btn1;
		private DefaultLocationStatusVisualizer defaultLocationStatusVisualizer1;
		[Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("txtLocationCode", false)]
		private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtLocationCode;
		[Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("btn3", false)]
		private Fensanix.Foundation.WinGui.PocketSize.Button m_btn3;
	}
}
