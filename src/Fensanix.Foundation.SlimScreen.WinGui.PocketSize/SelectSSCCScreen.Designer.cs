namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	using System;
	using System.Windows.Forms;
	using Fensanix.Foundation.WinGui.PocketSize;
	using Button = Fensanix.Foundation.WinGui.PocketSize.Button;
	using DataGrid = Fensanix.Foundation.WinGui.PocketSize.DataGrid;

	/// <summary>
    /// SelectSSCCScreen implementation
    /// </summary>
    public partial class SelectSSCCScreen
    {
        #region Private Methods

        #region Screen Designer

		/// <summary>
		/// Required by the designer
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// SSCC grid
		/// </summary>
		private DataGrid m_dgSSCC;

		/// <summary>
		/// SSCC panel
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel m_tlpSSCC;

		/// <summary>
		/// No SSCC button
		/// </summary>
		[Customization.ControlCustomization("btn1", false)]
		private Button m_btn1;

		/// <summary>
		/// SSCC button
		/// </summary>
		[Customization.ControlCustomization("btn2", false)]
		private Button m_btn2;

		/// <summary>
		/// Sscc text.
		/// </summary>
		[Customization.ControlCustomization("txtSscc", false)]
		private TextBoxWithHint m_txtSscc;

		/// <summary>
		/// Sets initial layout of the form.
		/// </summary>
		private void InitializeComponent()
        {
			this.m_dgSSCC = new DataGrid();
			this.m_tlpSSCC = new System.Windows.Forms.TableLayoutPanel();
			this.m_btn2 = new Button();
			this.m_btn1 = new Button();
			this.m_txtSscc = new TextBoxWithHint();
			this.m_tlpSSCC.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_dgSSCC
			// 
			this.m_dgSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_dgSSCC.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.m_dgSSCC.ColumnHeadersHeight = 23;
			this.m_dgSSCC.ColumnHeadersVisible = false;
			this.m_dgSSCC.DataSource = null;
			this.m_dgSSCC.Location = new System.Drawing.Point(0, 0);
			this.m_dgSSCC.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
			this.m_dgSSCC.MultiSelect = false;
			this.m_dgSSCC.Name = "m_dgSSCC";
			this.m_dgSSCC.RowHeight = 50;
			this.m_dgSSCC.Size = new System.Drawing.Size(240, 116);
			this.m_dgSSCC.TabIndex = 26;
			this.m_dgSSCC.TabStop = false;
			// 
			// m_tlpSSCC
			// 
			this.m_tlpSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_tlpSSCC.ColumnCount = 1;
			this.m_tlpSSCC.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tlpSSCC.Controls.Add(this.m_btn2, 0, 2);
			this.m_tlpSSCC.Controls.Add(this.m_btn1, 0, 1);
			this.m_tlpSSCC.Controls.Add(this.m_dgSSCC, 0, 0);
			this.m_tlpSSCC.Location = new System.Drawing.Point(0, 73);
			this.m_tlpSSCC.Name = "m_tlpSSCC";
			this.m_tlpSSCC.RowCount = 3;
			this.m_tlpSSCC.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tlpSSCC.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
			this.m_tlpSSCC.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
			this.m_tlpSSCC.Size = new System.Drawing.Size(240, 208);
			this.m_tlpSSCC.TabIndex = 27;
			// 
			// m_btn2
			// 
			this.m_btn2.AllowResizeOfFont = true;
			this.m_btn2.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.m_btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn2.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_btn2.ForeColor = System.Drawing.Color.Black;
			this.m_btn2.HideKey = null;
			this.m_btn2.LocalizationKey = null;
			this.m_btn2.Location = new System.Drawing.Point(23, 165);
			this.m_btn2.MinimumFontSize = 8F;
			this.m_btn2.Name = "m_btn2";
			this.m_btn2.Icon = Button.SampleIcon;
			this.m_btn2.Size = new System.Drawing.Size(194, 40);
			this.m_btn2.TabIndex = 28;
			this.m_btn2.Text = "button2";
			this.m_btn2.UseVisualStyleBackColor = false;
			this.m_btn2.Click += new System.EventHandler(this.m_btn2_Click);
			// 
			// m_btn1
			// 
			this.m_btn1.AllowResizeOfFont = true;
			this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_btn1.ForeColor = System.Drawing.Color.Black;
			this.m_btn1.HideKey = null;
			this.m_btn1.LocalizationKey = null;
			this.m_btn1.Location = new System.Drawing.Point(23, 119);
			this.m_btn1.MinimumFontSize = 8F;
			this.m_btn1.Name = "m_btn1";
			this.m_btn1.Icon = Button.SampleIcon;
			this.m_btn1.Size = new System.Drawing.Size(194, 40);
			this.m_btn1.TabIndex = 27;
			this.m_btn1.Text = "button1";
			this.m_btn1.UseVisualStyleBackColor = false;
			this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
			// 
			// m_txtSscc
			// 
			this.m_txtSscc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_txtSscc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_txtSscc.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_txtSscc.ForeColor = System.Drawing.Color.Black;
			this.m_txtSscc.LocalizationKey = null;
			this.m_txtSscc.Location = new System.Drawing.Point(3, 41);
			this.m_txtSscc.Name = "m_txtSscc";
			this.m_txtSscc.Size = new System.Drawing.Size(234, 26);
			this.m_txtSscc.TabIndex = 30;
			this.m_txtSscc.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_txtSscc.TextChanged += new System.EventHandler(this.m_txtSscc_TextChanged);
			// 
			// SelectSSCCScreen
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_txtSscc);
			this.Controls.Add(this.m_tlpSSCC);
			this.Name = "SelectSSCCScreen";
			this.Controls.SetChildIndex(this.m_tlpSSCC, 0);
			this.Controls.SetChildIndex(this.m_txtSscc, 0);
			this.m_tlpSSCC.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

        #endregion

        #endregion
    }
}
