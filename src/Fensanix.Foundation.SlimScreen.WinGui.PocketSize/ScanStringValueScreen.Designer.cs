using System;
using System.Windows.Forms;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui.PocketSize;
using Button = Fensanix.Foundation.WinGui.PocketSize.Button;
using Label = Fensanix.Foundation.WinGui.Label;
using TextBox = Fensanix.Foundation.WinGui.PocketSize.TextBox;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
  partial class ScanStringValueScreen
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
    private System.ComponentModel.IContainer components = null;

		[ControlCustomization("txtStringValue", false)]
		private TextBox m_txtStringValue;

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

		#region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
		m_txtStringValue = new TextBox();
		this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
		this.m_btn1 = new Button();
		this.m_btn2 = new Button();
		this.m_btn3 = new Button();
		this.m_lblInformation = new TransparentStyledLabel();
		this.tlpButtons.SuspendLayout();
		this.SuspendLayout();
		// 
		// m_txtStringValue
		// 
		m_txtStringValue.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.m_txtStringValue.BackColor = System.Drawing.Color.White;
		this.m_txtStringValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.m_txtStringValue.Font = new System.Drawing.Font("Verdana", 11.25F);
		this.m_txtStringValue.ForeColor = System.Drawing.Color.Black;
		this.m_txtStringValue.LocalizationKey = null;
		this.m_txtStringValue.Location = new System.Drawing.Point(3, 41);
		this.m_txtStringValue.Name = "m_txtStringValue";
		this.m_txtStringValue.Size = new System.Drawing.Size(235, 26);
		this.m_txtStringValue.TabIndex = 29;
		this.m_txtStringValue.Text = "--> BarCode <--";
		this.m_txtStringValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.m_txtStringValue.Click += new System.EventHandler(this.m_txtStringValue_Click);
		this.m_txtStringValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_txtStringValue_KeyDown);
		this.m_txtStringValue.Enter += new System.EventHandler(this.m_txtStringValue_Enter);
		// 
		// tlpButtons
		// 
		this.tlpButtons.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.tlpButtons.ColumnCount = 1;
		this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tlpButtons.Controls.Add(this.m_btn1, 0, 0);
		this.tlpButtons.Controls.Add(this.m_btn2, 0, 1);
		this.tlpButtons.Controls.Add(this.m_btn3, 0, 2);
		this.tlpButtons.Location = new System.Drawing.Point(20, 114);
		this.tlpButtons.Margin = new System.Windows.Forms.Padding(2);
		this.tlpButtons.Name = "tlpButtons";
		this.tlpButtons.RowCount = 3;
		this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
		this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
		this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
		this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
		this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 14F));
		this.tlpButtons.Size = new System.Drawing.Size(200, 164);
		this.tlpButtons.TabIndex = 30;
		// 
		// m_btn1
		// 
		this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
		this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
		this.m_btn1.ForeColor = System.Drawing.Color.Black;
		this.m_btn1.LocalizationKey = null;
		this.m_btn1.Location = new System.Drawing.Point(3, 3);
		this.m_btn1.Name = "m_btn1";
		this.m_btn1.Icon = Button.SampleIcon;
		this.m_btn1.Size = new System.Drawing.Size(194, 48);
		this.m_btn1.TabIndex = 0;
		this.m_btn1.Text = "button1";
		this.m_btn1.UseVisualStyleBackColor = false;
		this.m_btn1.Click += new System.EventHandler(this.m_btn_Click);
		// 
		// m_btn2
		// 
		this.m_btn2.Anchor = System.Windows.Forms.AnchorStyles.None;
		this.m_btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.m_btn2.Font = new System.Drawing.Font("Verdana", 11.25F);
		this.m_btn2.ForeColor = System.Drawing.Color.Black;
		this.m_btn2.LocalizationKey = null;
		this.m_btn2.Location = new System.Drawing.Point(3, 57);
		this.m_btn2.Name = "m_btn2";
		this.m_btn2.Icon = Button.SampleIcon;
		this.m_btn2.Size = new System.Drawing.Size(194, 48);
		this.m_btn2.TabIndex = 1;
		this.m_btn2.Text = "button2";
		this.m_btn2.UseVisualStyleBackColor = false;
		this.m_btn2.Click += new System.EventHandler(this.m_btn_Click);
		// 
		// m_btn3
		// 
		this.m_btn3.Anchor = System.Windows.Forms.AnchorStyles.None;
		this.m_btn3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.m_btn3.Font = new System.Drawing.Font("Verdana", 11.25F);
		this.m_btn3.ForeColor = System.Drawing.Color.Black;
		this.m_btn3.LocalizationKey = null;
		this.m_btn3.Location = new System.Drawing.Point(3, 111);
		this.m_btn3.Name = "m_btn3";
		this.m_btn3.Icon = Button.SampleIcon;
		this.m_btn3.Size = new System.Drawing.Size(194, 50);
		this.m_btn3.TabIndex = 2;
		this.m_btn3.Text = "button3";
		this.m_btn3.UseVisualStyleBackColor = false;
		this.m_btn3.Click += new System.EventHandler(this.m_btn_Click);
		// 
		// m_lblInformation
		// 
		this.m_lblInformation.Anchor = ((System.Windows.Forms.AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
		this.m_lblInformation.LocalizationKey = null;
		this.m_lblInformation.Location = new System.Drawing.Point(3, 71);
		this.m_lblInformation.Name = "m_lblInformation";
		this.m_lblInformation.Size = new System.Drawing.Size(234, 39);
		this.m_lblInformation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Normal;
		this.m_lblInformation.TabIndex = 31;
		this.m_lblInformation.Text = "Information Comes Here";
		this.m_lblInformation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.m_lblInformation.UseMnemonic = false;
		// 
		// ScanStringValueScreen
		// 
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		this.Controls.Add(this.m_lblInformation);
		this.Controls.Add(this.tlpButtons);
		this.Controls.Add(this.m_txtStringValue);
		this.Name = "ScanStringValueScreen";
		this.Controls.SetChildIndex(this.m_txtStringValue, 0);
		this.Controls.SetChildIndex(this.tlpButtons, 0);
		this.Controls.SetChildIndex(this.m_lblInformation, 0);
		this.tlpButtons.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();

    }
		#endregion
		#region Interface type conversion for reply channels and so on
		IBaseScreenReply IBaseScreen.BaseReplyChannel
		{
			set
			{
				BaseReplyChannel = value;
			}
		}

		Fensanix.Foundation.Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
		{
			set
			{
				ListOfQuickAccessButtons = value;
			}
		}

		string IBaseScreen.CallingWorkflow
		{
			set
			{
				CallingWorkflow = value;
			}
		}
		#endregion
	}
}
