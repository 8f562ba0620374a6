using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Packing
{
	partial class PackingDataVisualizer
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_lblQuantityToPack = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
			this.m_pbMinus = new Fensanix.Foundation.WinGui.TouchScreen.PictureBox();
			this.m_pbPlus = new Fensanix.Foundation.WinGui.TouchScreen.PictureBox();
			this.m_lblProduct = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
			this.m_lblBatchNumber = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
			this.m_lblBestBeforeDate = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
			this.m_lblTotalQuantity = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
			this.m_lblUom = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
			this.m_tlpItem = new System.Windows.Forms.TableLayoutPanel();
			this.m_pbItemImage = new Fensanix.Foundation.WinGui.TouchScreen.PictureBox();
			this.m_pbPackingInfo = new Fensanix.Foundation.WinGui.TouchScreen.PictureBox();
			this.m_pnl = new System.Windows.Forms.Panel();
			this.m_tlpItem.SuspendLayout();
			this.m_pnl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_pbPlus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbMinus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbPackingInfo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbItemImage)).BeginInit();
			this.SuspendLayout();
			// 
			// m_lblQuantityToPack
			// 
			this.m_lblQuantityToPack.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Right);
			this.m_lblQuantityToPack.Location = new System.Drawing.Point(407, 0);
			this.m_lblQuantityToPack.LocalizationKey = null;
			this.m_lblQuantityToPack.Name = "m_lblQuantityToPack";
			this.m_lblQuantityToPack.Size = new System.Drawing.Size(127, 79);
			this.m_lblQuantityToPack.Style = Fensanix.Foundation.WinGui.LabelStyle.ProductNumberDisplayer;
			this.m_lblQuantityToPack.TabIndex = 0;
			this.m_lblQuantityToPack.Text = "0";
			this.m_lblQuantityToPack.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_lblQuantityToPack.UseMnemonic = false;
			this.m_lblQuantityToPack.Click += new System.EventHandler(this.m_lblQuantityToPack_Click);
			// 
			// m_pbMinus
			// 
			this.m_pbMinus.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Right);
			this.m_pbMinus.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.navigate_minus;
			this.m_pbMinus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.m_pbMinus.Location = new System.Drawing.Point(338, 0);
			this.m_pbMinus.LocalizationKey = null;
			this.m_pbMinus.Name = "m_pbMinus";
			this.m_pbMinus.Size = new System.Drawing.Size(60, 79);
			this.m_pbMinus.TabIndex = 1;
			this.m_pbMinus.TabStop = false;
			this.m_pbMinus.Click += new System.EventHandler(this.m_pbMinus_Click);
			// 
			// m_pbPlus
			// 
			this.m_pbPlus.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Right);
			this.m_pbPlus.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.navigate_plus;
			this.m_pbPlus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.m_pbPlus.Location = new System.Drawing.Point(540, 0);
			this.m_pbPlus.LocalizationKey = null;
			this.m_pbPlus.Name = "m_pbPlus";
			this.m_pbPlus.Size = new System.Drawing.Size(60, 79);
			this.m_pbPlus.TabIndex = 1;
			this.m_pbPlus.TabStop = false;
			this.m_pbPlus.Click += new System.EventHandler(this.m_pbPlus_Click);
			// 
			// m_lblProduct
			// 
			this.m_lblProduct.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lblProduct.Location = new System.Drawing.Point(83, 0);
			this.m_lblProduct.LocalizationKey = null;
			this.m_lblProduct.Name = "m_lblProduct";
			this.m_lblProduct.Size = new System.Drawing.Size(264, 79);
			this.m_lblProduct.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.HeadlineBackground;
			this.m_lblProduct.TabIndex = 0;
			this.m_lblProduct.Text = "Product Product Product Product Product Product Product Product Product Product Pr" +
				"oduct ";
			this.m_lblProduct.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_lblProduct.UseMnemonic = false;
			// 
			// m_lblBatchNumber
			// 
			this.m_lblBatchNumber.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.m_lblBatchNumber.Location = new System.Drawing.Point(2, 1);
			this.m_lblBatchNumber.LocalizationKey = null;
			this.m_lblBatchNumber.Name = "m_lblBatchNumber";
			this.m_lblBatchNumber.Size = new System.Drawing.Size(166, 28);
			this.m_lblBatchNumber.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.HeadlineBackground;
			this.m_lblBatchNumber.TabIndex = 0;
			this.m_lblBatchNumber.Text = "BatchNumber";
			this.m_lblBatchNumber.UseMnemonic = false;
			// 
			// m_lblBestBeforeDate
			// 
			this.m_lblBestBeforeDate.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.m_lblBestBeforeDate.Location = new System.Drawing.Point(2, 21);
			this.m_lblBestBeforeDate.LocalizationKey = null;
			this.m_lblBestBeforeDate.Name = "m_lblBestBeforeDate";
			this.m_lblBestBeforeDate.Size = new System.Drawing.Size(143, 28);
			this.m_lblBestBeforeDate.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.HeadlineBackground;
			this.m_lblBestBeforeDate.TabIndex = 0;
			this.m_lblBestBeforeDate.Text = "21/09/2008";
			this.m_lblBestBeforeDate.UseMnemonic = false;
			// 
			// m_lblTotalQuantity
			// 
			this.m_lblTotalQuantity.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.m_lblTotalQuantity.Location = new System.Drawing.Point(147, 11);
			this.m_lblTotalQuantity.LocalizationKey = null;
			this.m_lblTotalQuantity.Name = "m_lblTotalQuantity";
			this.m_lblTotalQuantity.Size = new System.Drawing.Size(185, 30);
			this.m_lblTotalQuantity.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Headline;
			this.m_lblTotalQuantity.TabIndex = 0;
			this.m_lblTotalQuantity.Text = "10";
			this.m_lblTotalQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_lblTotalQuantity.UseMnemonic = false;
			// 
			// m_lblUom
			// 
			this.m_lblUom.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.m_lblUom.Location = new System.Drawing.Point(147, 38);
			this.m_lblUom.LocalizationKey = null;
			this.m_lblUom.Name = "m_lblUom";
			this.m_lblUom.Size = new System.Drawing.Size(185, 25);
			this.m_lblUom.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.HeadlineSmall;
			this.m_lblUom.TabIndex = 2;
			this.m_lblUom.Text = "Box (10 piece)";
			this.m_lblUom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_lblUom.UseMnemonic = false;
			// 
			// m_tlpItem
			// 
			this.m_tlpItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_tlpItem.ColumnCount = 3;
            this.m_tlpItem.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_tlpItem.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpItem.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.m_tlpItem.Controls.Add(this.m_pnl, 2, 0);
			this.m_tlpItem.Controls.Add(this.m_lblProduct, 1, 0);
			this.m_tlpItem.Controls.Add(this.m_pbItemImage, 0, 0);
			this.m_tlpItem.Location = new System.Drawing.Point(0, 0);
			this.m_tlpItem.Name = "m_tlpItem";
			this.m_tlpItem.RowCount = 1;
			this.m_tlpItem.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tlpItem.Size = new System.Drawing.Size(950, 79);
			this.m_tlpItem.TabIndex = 3;
			// 
			// m_pbItemImage
			// 
			this.m_pbItemImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.m_pbItemImage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pbItemImage.Image = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.text_align_justified;
			this.m_pbItemImage.Location = new System.Drawing.Point(0, 0);
			this.m_pbItemImage.Margin = new System.Windows.Forms.Padding(0);
			this.m_pbItemImage.LocalizationKey = null;
			this.m_pbItemImage.Name = "m_pbItemImage";
			this.m_pbItemImage.Size = new System.Drawing.Size(80, 79);
			this.m_pbItemImage.TabIndex = 1;
			this.m_pbItemImage.TabStop = false;
			this.m_pbItemImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.m_pbItemImage.Click += new System.EventHandler(this.m_pbItemImage_Click);
			// 
			// m_pbPackingInfo
			// 
			this.m_pbPackingInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_pbPackingInfo.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.box_info;
			this.m_pbPackingInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.m_pbPackingInfo.Location = new System.Drawing.Point(4, 46);
			this.m_pbPackingInfo.LocalizationKey = null;
			this.m_pbPackingInfo.Name = "m_pbPackingInfo";
			this.m_pbPackingInfo.Size = new System.Drawing.Size(136, 32);
			this.m_pbPackingInfo.TabIndex = 1;
			this.m_pbPackingInfo.TabStop = false;
			this.m_pbPackingInfo.Click += new System.EventHandler(this.m_pbPackingInfo_Click);
			// 
			// m_pnl
			// 
			this.m_pnl.Controls.Add(this.m_pbPlus);
			this.m_pnl.Controls.Add(this.m_lblBestBeforeDate);
			this.m_pnl.Controls.Add(this.m_pbMinus);
			this.m_pnl.Controls.Add(this.m_lblQuantityToPack);
			this.m_pnl.Controls.Add(this.m_pbPackingInfo);
			this.m_pnl.Controls.Add(this.m_lblUom);
			this.m_pnl.Controls.Add(this.m_lblBatchNumber);
			this.m_pnl.Controls.Add(this.m_lblTotalQuantity);
			this.m_pnl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.m_pnl.Location = new System.Drawing.Point(350, 0);
			this.m_pnl.Margin = new System.Windows.Forms.Padding(0);
			this.m_pnl.Name = "m_pnl";
			this.m_pnl.Size = new System.Drawing.Size(600, 79);
			this.m_pnl.TabIndex = 4;
			// 
			// PackingDataVisualizer
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.m_tlpItem);
			this.Name = "PackingDataVisualizer";
			this.Size = new System.Drawing.Size(950, 80);
			this.Load += new System.EventHandler(this.PackingDataVisualizer_Load);
			this.BackColorChanged += new System.EventHandler(this.PackingDataVisualizer_BackColorChanged);
			this.m_tlpItem.ResumeLayout(false);
			this.m_pnl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_pbPlus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbMinus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbPackingInfo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbItemImage)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		[ControlCustomization("lblQuantityToPack", false)]
		private StyledLabel m_lblQuantityToPack;
		private PictureBox m_pbMinus;
		private PictureBox m_pbPlus;
		[ControlCustomization("lblProduct", false)]
		private TransparentStyledLabel m_lblProduct;
		[ControlCustomization("lblBatchNumber", false)]
		private TransparentStyledLabel m_lblBatchNumber;
		[ControlCustomization("lblBestBeforeDate", false)]
		private TransparentStyledLabel m_lblBestBeforeDate;
		[ControlCustomization("lblTotalQuantity", false)]
		private TransparentStyledLabel m_lblTotalQuantity;
		[ControlCustomization("lblUom", false)]
		private TransparentStyledLabel m_lblUom;
		private System.Windows.Forms.TableLayoutPanel m_tlpItem;
		private PictureBox m_pbItemImage;
		private PictureBox m_pbPackingInfo;
		private System.Windows.Forms.Panel m_pnl;
	}
}
