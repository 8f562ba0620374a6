using System;

using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
	partial class SelectButtonScreen
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.TableLayoutPanel tlpButtons;
		[Customization.ControlCustomization("btn4", false)]
		private Button m_btn4;
		[Customization.ControlCustomization("btn1", false)]
		private Button m_btn1;
		[Customization.ControlCustomization("btn2", false)]
		private Button m_btn2;
		[Customization.ControlCustomization("btn3", false)]
		private Button m_btn3;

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
			this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
			this.m_btn4 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
			this.m_btn1 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
			this.m_btn2 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
			this.m_btn3 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
			this.tlpButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// tlpButtons
			// 
			this.tlpButtons.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tlpButtons.ColumnCount = 1;
			this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpButtons.Controls.Add(this.m_btn4, 0, 3);
			this.tlpButtons.Controls.Add(this.m_btn1, 0, 0);
			this.tlpButtons.Controls.Add(this.m_btn2, 0, 1);
			this.tlpButtons.Controls.Add(this.m_btn3, 0, 2);
			this.tlpButtons.Location = new System.Drawing.Point(301, 97);
			this.tlpButtons.Margin = new System.Windows.Forms.Padding(2);
			this.tlpButtons.Name = "tlpButtons";
			this.tlpButtons.RowCount = 4;
			this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 14F));
			this.tlpButtons.Size = new System.Drawing.Size(422, 575);
			this.tlpButtons.TabIndex = 25;
			// 
			// m_btn4
			// 
			this.m_btn4.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.m_btn4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn4.Font = new System.Drawing.Font("Verdana", 20.25F);
			this.m_btn4.LocalizationKey = null;
			this.m_btn4.Location = new System.Drawing.Point(20, 449);
			this.m_btn4.Margin = new System.Windows.Forms.Padding(20);
			this.m_btn4.Name = "m_btn4";
			this.m_btn4.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
			this.m_btn4.Size = new System.Drawing.Size(382, 106);
			this.m_btn4.TabIndex = 3;
			this.m_btn4.Text = "button4";
			this.m_btn4.UseVisualStyleBackColor = false;
			this.m_btn4.Click += new System.EventHandler(this.btn_Click);
			// 
			// m_btn1
			// 
			this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn1.Font = new System.Drawing.Font("Verdana", 20.25F);
			this.m_btn1.LocalizationKey = null;
			this.m_btn1.Location = new System.Drawing.Point(20, 20);
			this.m_btn1.Margin = new System.Windows.Forms.Padding(20);
			this.m_btn1.Name = "m_btn1";
			this.m_btn1.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
			this.m_btn1.Size = new System.Drawing.Size(382, 103);
			this.m_btn1.TabIndex = 0;
			this.m_btn1.Text = "button1";
			this.m_btn1.UseVisualStyleBackColor = false;
			this.m_btn1.Click += new System.EventHandler(this.btn_Click);
			// 
			// m_btn2
			// 
			this.m_btn2.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.m_btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn2.Font = new System.Drawing.Font("Verdana", 20.25F);
			this.m_btn2.LocalizationKey = null;
			this.m_btn2.Location = new System.Drawing.Point(20, 163);
			this.m_btn2.Margin = new System.Windows.Forms.Padding(20);
			this.m_btn2.Name = "m_btn2";
			this.m_btn2.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
			this.m_btn2.Size = new System.Drawing.Size(382, 103);
			this.m_btn2.TabIndex = 1;
			this.m_btn2.Text = "button2";
			this.m_btn2.UseVisualStyleBackColor = false;
			this.m_btn2.Click += new System.EventHandler(this.btn_Click);
			// 
			// m_btn3
			// 
			this.m_btn3.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.m_btn3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn3.Font = new System.Drawing.Font("Verdana", 20.25F);
			this.m_btn3.LocalizationKey = null;
			this.m_btn3.Location = new System.Drawing.Point(20, 306);
			this.m_btn3.Margin = new System.Windows.Forms.Padding(20);
			this.m_btn3.Name = "m_btn3";
			this.m_btn3.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
			this.m_btn3.Size = new System.Drawing.Size(382, 103);
			this.m_btn3.TabIndex = 2;
			this.m_btn3.Text = "button3";
			this.m_btn3.UseVisualStyleBackColor = false;
			this.m_btn3.Click += new System.EventHandler(this.btn_Click);
			// 
			// SelectButtonScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.tlpButtons);
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "SelectButtonScreen";
			this.Load += new System.EventHandler(this.SelectButtonScreen_Load);
			this.Controls.SetChildIndex(this.tlpButtons, 0);
			this.tlpButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
