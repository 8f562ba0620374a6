using Fensanix.Foundation.SlimScreen.Customization;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	partial class BaseScreen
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
			this.components = new System.ComponentModel.Container();
			this.m_lblTitle = new Fensanix.Foundation.WinGui.PocketSize.StyledLabel();
			this.m_tblBottomBar = new System.Windows.Forms.TableLayoutPanel();
			this.m_btnBack = new Fensanix.Foundation.WinGui.PocketSize.Button();
			this.m_btnStop = new Fensanix.Foundation.WinGui.PocketSize.Button();
			this.m_btnRefreshContent = new Fensanix.Foundation.WinGui.PocketSize.Button();
			this.m_btnForward = new Fensanix.Foundation.WinGui.PocketSize.Button();
			this.m_pnlSeparatorTop = new System.Windows.Forms.Panel();
			this.m_pnlSeparatorBottom = new System.Windows.Forms.Panel();
			this.m_btnDelete = new Fensanix.Foundation.WinGui.PocketSize.Button();
			this.m_timerMaxScreenTime = new System.Windows.Forms.Timer(this.components);
			this.m_pnlQuickAccess = new Fensanix.Foundation.WinGui.ExtendedPanel();
			this.m_pbHideQuickMenu = new Fensanix.Foundation.WinGui.TransparentPictureBox();
			this.m_btn4QuickAccess = new Fensanix.Foundation.WinGui.PocketSize.Button();
			this.m_btn1QuickAccess = new Fensanix.Foundation.WinGui.PocketSize.Button();
			this.m_btn2QuickAccess = new Fensanix.Foundation.WinGui.PocketSize.Button();
			this.m_btn3QuickAccess = new Fensanix.Foundation.WinGui.PocketSize.Button();
			this.m_timerQuickAccess = new System.Windows.Forms.Timer(this.components);
			this.m_pbShowQuickMenu = new Fensanix.Foundation.WinGui.TransparentPictureBox();
			this.m_pnlSupportAccess = new Fensanix.Foundation.WinGui.ExtendedPanel();
			this.m_tlpSupport = new System.Windows.Forms.TableLayoutPanel();
			this.m_pbHideQuickMenu2 = new Fensanix.Foundation.WinGui.TransparentPictureBox();
			this.m_pbQuickAccessSupport = new Fensanix.Foundation.WinGui.TransparentPictureBox();
			this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
			this.m_pbCog = new Fensanix.Foundation.WinGui.TransparentPictureBox();
			this.m_progressBar = new Fensanix.Foundation.WinGui.ProgressBar();
			this.m_tblBottomBar.SuspendLayout();
			this.m_pnlQuickAccess.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_pbHideQuickMenu)).BeginInit();
			this.m_pnlSupportAccess.SuspendLayout();
			this.m_tlpSupport.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_pbHideQuickMenu2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbShowQuickMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbQuickAccessSupport)).BeginInit();
			this.tlpButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_pbCog)).BeginInit();
			this.SuspendLayout();
			// 
			// m_lblTitle
			// 
			this.m_lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.m_lblTitle.LocalizationKey = null;
			this.m_lblTitle.Location = new System.Drawing.Point(0, 0);
			this.m_lblTitle.Margin = new System.Windows.Forms.Padding(0);
			this.m_lblTitle.Name = "m_lblTitle";
			this.m_lblTitle.Size = new System.Drawing.Size(240, 37);
			this.m_lblTitle.Style = Fensanix.Foundation.WinGui.LabelStyle.WindowHeader;
			this.m_lblTitle.ForeColor = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");
			this.m_lblTitle.TabIndex = 8;
			this.m_lblTitle.Text = "Screen Title Comes Here";
			this.m_lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_lblTitle.UseMnemonic = false; // BarcodeReader parses & incorrectly, we need to disable its parsing. 
			this.m_lblTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lblTitle_MouseDown);
			this.m_lblTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_lblTitle_MouseDown);
			// m_tblBottomBar
			// 
			this.m_tblBottomBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_tblBottomBar.BackColor = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");
			this.m_tblBottomBar.ColumnCount = 5;
			this.m_tblBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 45F));
			this.m_tblBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.m_tblBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
			this.m_tblBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.m_tblBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 45F));
			this.m_tblBottomBar.Controls.Add(this.m_btnBack, 0, 0);
			this.m_tblBottomBar.Controls.Add(this.m_btnStop, 1, 0);
			this.m_tblBottomBar.Controls.Add(this.m_btnRefreshContent, 2, 0);
			this.m_tblBottomBar.Controls.Add(this.m_btnForward, 4, 0);
			this.m_tblBottomBar.Controls.Add(this.m_btnDelete, 3, 0);
			this.m_tblBottomBar.Location = new System.Drawing.Point(0, 281);
			this.m_tblBottomBar.Name = "m_tblBottomBar";
			this.m_tblBottomBar.RowCount = 1;
			this.m_tblBottomBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tblBottomBar.Size = new System.Drawing.Size(240, 39);
			this.m_tblBottomBar.TabIndex = 21;
			// 
			// m_btnBack
			// 
			this.m_btnBack.AllowResizeOfFont = true;
			this.m_btnBack.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.m_btnBack.FlatAppearance.BorderSize = 0;
			this.m_btnBack.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_btnBack.ForeColor = System.Drawing.Color.Black;
			this.m_btnBack.HideKey = null;
			this.m_btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btnBack.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.nav_left_blue;
			this.m_btnBack.DisabledImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.nav_left_blue_disabled;
			this.m_btnBack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.m_btnBack.Location = new System.Drawing.Point(0, 2);
			this.m_btnBack.LocalizationKey = null;
			this.m_btnBack.Margin = new System.Windows.Forms.Padding(0);
			this.m_btnBack.MaximumSize = new System.Drawing.Size(40, 35);
			this.m_btnBack.MinimumFontSize = 8F;
			this.m_btnBack.MinimumSize = new System.Drawing.Size(40, 35);
			this.m_btnBack.Name = "m_btnBack";
			this.m_btnBack.Size = new System.Drawing.Size(40, 35);
			this.m_btnBack.TabIndex = 1;
			this.m_btnBack.UseVisualStyleBackColor = false;
			this.m_btnBack.Click += new System.EventHandler(this.m_btnBack_Click);
			// 
			// m_btnStop
			// 
			this.m_btnStop.AllowResizeOfFont = true;
			this.m_btnStop.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.m_btnStop.FlatAppearance.BorderSize = 0;
			this.m_btnStop.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_btnStop.ForeColor = System.Drawing.Color.Black;
			this.m_btnStop.HideKey = null;
			this.m_btnStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btnStop.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.stop;
			this.m_btnStop.DisabledImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.stop_disabled;
			this.m_btnStop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.m_btnStop.Location = new System.Drawing.Point(49, 3);
			this.m_btnStop.LocalizationKey = null;
			this.m_btnStop.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.m_btnStop.MaximumSize = new System.Drawing.Size(40, 35);
			this.m_btnStop.MinimumFontSize = 8F;
			this.m_btnStop.MinimumSize = new System.Drawing.Size(40, 35);
			this.m_btnStop.Name = "m_btnStop";
			this.m_btnStop.Size = new System.Drawing.Size(40, 35);
			this.m_btnStop.TabIndex = 2;
			this.m_btnStop.UseVisualStyleBackColor = false;
			this.m_btnStop.Click += new System.EventHandler(this.m_btnStop_Click);
			// 
			// m_btnRefreshContent
			// 
			this.m_btnRefreshContent.AllowResizeOfFont = true;
			this.m_btnRefreshContent.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.m_btnRefreshContent.FlatAppearance.BorderSize = 0;
			this.m_btnRefreshContent.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_btnRefreshContent.ForeColor = System.Drawing.Color.Black;
			this.m_btnRefreshContent.HideKey = null;
			this.m_btnRefreshContent.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btnRefreshContent.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.refresh;
			this.m_btnRefreshContent.DisabledImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.refresh_disabled;
			this.m_btnRefreshContent.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.m_btnRefreshContent.Location = new System.Drawing.Point(99, 3);
			this.m_btnRefreshContent.LocalizationKey = null;
			this.m_btnRefreshContent.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.m_btnRefreshContent.MaximumSize = new System.Drawing.Size(40, 35);
			this.m_btnRefreshContent.MinimumFontSize = 8F;
			this.m_btnRefreshContent.MinimumSize = new System.Drawing.Size(40, 35);
			this.m_btnRefreshContent.Name = "m_btnRefreshContent";
			this.m_btnRefreshContent.Size = new System.Drawing.Size(40, 35);
			this.m_btnRefreshContent.TabIndex = 3;
			this.m_btnRefreshContent.UseVisualStyleBackColor = false;
			this.m_btnRefreshContent.Click += new System.EventHandler(this.m_btnRefreshContent_Click);
			// 
			// m_btnForward
			// 
			this.m_btnForward.AllowResizeOfFont = true;
			this.m_btnForward.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.m_btnForward.FlatAppearance.BorderSize = 0;
			this.m_btnForward.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_btnForward.ForeColor = System.Drawing.Color.Black;
			this.m_btnForward.HideKey = null;
			this.m_btnForward.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btnForward.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.nav_right_blue;
			this.m_btnForward.DisabledImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.nav_right_blue_disabled;
			this.m_btnForward.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.m_btnForward.Location = new System.Drawing.Point(198, 3);
			this.m_btnForward.LocalizationKey = null;
			this.m_btnForward.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.m_btnForward.MaximumSize = new System.Drawing.Size(40, 35);
			this.m_btnForward.MinimumFontSize = 8F;
			this.m_btnForward.MinimumSize = new System.Drawing.Size(40, 35);
			this.m_btnForward.Name = "m_btnForward";
			this.m_btnForward.Size = new System.Drawing.Size(40, 35);
			this.m_btnForward.TabIndex = 0;
			this.m_btnForward.UseVisualStyleBackColor = false;
			this.m_btnForward.Click += new System.EventHandler(this.m_btnForward_Click);
			// 
			// m_pnlSeparatorTop
			// 
			this.m_pnlSeparatorTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_pnlSeparatorTop.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
			this.m_pnlSeparatorTop.Location = new System.Drawing.Point(0, 35);
			this.m_pnlSeparatorTop.Name = "m_pnlSeparatorTop";
			this.m_pnlSeparatorTop.Size = new System.Drawing.Size(240, 1);
			this.m_pnlSeparatorTop.TabIndex = 22;
			// 
			// m_pnlSeparatorBottom
			// 
			this.m_pnlSeparatorBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_pnlSeparatorBottom.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
			this.m_pnlSeparatorBottom.Location = new System.Drawing.Point(0, 281);
			this.m_pnlSeparatorBottom.Name = "m_pnlSeparatorBottom";
			this.m_pnlSeparatorBottom.Size = new System.Drawing.Size(240, 1);
			this.m_pnlSeparatorBottom.TabIndex = 23;
			// 
			// m_btnDelete
			// 
			this.m_btnDelete.AllowResizeOfFont = true;
			this.m_btnDelete.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.m_btnDelete.FlatAppearance.BorderSize = 0;
			this.m_btnDelete.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_btnDelete.ForeColor = System.Drawing.Color.Black;
			this.m_btnDelete.HideKey = null;
			this.m_btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btnDelete.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.delete;
			this.m_btnDelete.DisabledImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.delete_disabled;
			this.m_btnDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.m_btnDelete.Location = new System.Drawing.Point(148, 3);
			this.m_btnDelete.LocalizationKey = null;
			this.m_btnDelete.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.m_btnDelete.MaximumSize = new System.Drawing.Size(40, 35);
			this.m_btnDelete.MinimumFontSize = 8F;
			this.m_btnDelete.MinimumSize = new System.Drawing.Size(40, 35);
			this.m_btnDelete.Name = "m_btnDelete";
			this.m_btnDelete.Size = new System.Drawing.Size(40, 35);
			this.m_btnDelete.TabIndex = 0;
			this.m_btnDelete.UseVisualStyleBackColor = false;
			this.m_btnDelete.Click += new System.EventHandler(this.m_btnDelete_Click);
			// 
			// m_progressBar
			// 
			this.m_progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_progressBar.Enabled = false;
			this.m_progressBar.ForeColor = System.Drawing.ColorTranslator.FromHtml("#0AA85F");
			this.m_progressBar.Location = new System.Drawing.Point(0, 0);
			this.m_progressBar.Name = "m_progressBar";
			this.m_progressBar.Size = new System.Drawing.Size(240, 35);
			this.m_progressBar.TabIndex = 24;
			// 
			// m_timerMaxScreenTime
			// 
			this.m_timerMaxScreenTime.Interval = 1000;
			this.m_timerMaxScreenTime.Tick += new System.EventHandler(this.m_timerMaxScreenTime_Tick);
			// 
			// m_pnlQuickAccess
			// 
			this.m_pnlQuickAccess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.m_pnlQuickAccess.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.m_pnlQuickAccess.Controls.Add(this.m_pbQuickAccessSupport);
			this.m_pnlQuickAccess.Controls.Add(this.tlpButtons);
			this.m_pnlQuickAccess.Controls.Add(this.m_pbHideQuickMenu);
			this.m_pnlQuickAccess.CornerSize = 21;
			this.m_pnlQuickAccess.Location = new System.Drawing.Point(0, -294);
			this.m_pnlQuickAccess.Name = "m_pnlQuickAccess";
			this.m_pnlQuickAccess.Size = new System.Drawing.Size(240, 294);
			this.m_pnlQuickAccess.TabIndex = 25;
			this.m_pnlQuickAccess.Visible = false;
			// 
			// m_pbHideQuickMenu
			// 
			this.m_pbHideQuickMenu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
			this.m_pbHideQuickMenu.Customizable = true;
			this.m_pbHideQuickMenu.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.navigate_open_48;
			this.m_pbHideQuickMenu.LocalizationKey = null;
			this.m_pbHideQuickMenu.Location = new System.Drawing.Point(97, 255);
			this.m_pbHideQuickMenu.Name = "m_pbHideQuickMenu";
			this.m_pbHideQuickMenu.Size = new System.Drawing.Size(47, 43);
			this.m_pbHideQuickMenu.TabIndex = 26;
			this.m_pbHideQuickMenu.TabStop = false;
			this.m_pbHideQuickMenu.Click += new System.EventHandler(this.m_pbHideQuickMenu_Click);
			// 
			// m_btn4QuickAccess
			// 
			this.m_btn4QuickAccess.AllowResizeOfFont = true;
			this.m_btn4QuickAccess.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.m_btn4QuickAccess.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn4QuickAccess.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_btn4QuickAccess.ForeColor = System.Drawing.Color.Black;
			this.m_btn4QuickAccess.HideKey = null;
			this.m_btn4QuickAccess.LocalizationKey = null;
			this.m_btn4QuickAccess.Location = new System.Drawing.Point(3, 177);
			this.m_btn4QuickAccess.MinimumFontSize = 8F;
			this.m_btn4QuickAccess.Name = "m_btn4QuickAccess";
			this.m_btn4QuickAccess.Size = new System.Drawing.Size(194, 52);
			this.m_btn4QuickAccess.TabIndex = 3;
			this.m_btn4QuickAccess.TabStop = false;
			this.m_btn4QuickAccess.Text = "button4";
			this.m_btn4QuickAccess.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_btn4QuickAccess.UseMnemonic = false;
			this.m_btn4QuickAccess.UseVisualStyleBackColor = false;
			this.m_btn4QuickAccess.Click += new System.EventHandler(this.m_btnQuickAccess_Click);
			// 
			// m_btn1QuickAccess
			// 
			this.m_btn1QuickAccess.AllowResizeOfFont = true;
			this.m_btn1QuickAccess.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.m_btn1QuickAccess.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn1QuickAccess.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_btn1QuickAccess.ForeColor = System.Drawing.Color.Black;
			this.m_btn1QuickAccess.HideKey = null;
			this.m_btn1QuickAccess.LocalizationKey = null;
			this.m_btn1QuickAccess.Location = new System.Drawing.Point(3, 3);
			this.m_btn1QuickAccess.MinimumFontSize = 8F;
			this.m_btn1QuickAccess.Name = "m_btn1QuickAccess";
			this.m_btn1QuickAccess.Size = new System.Drawing.Size(194, 52);
			this.m_btn1QuickAccess.TabIndex = 0;
			this.m_btn1QuickAccess.TabStop = false;
			this.m_btn1QuickAccess.Text = "button1";
			this.m_btn1QuickAccess.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_btn1QuickAccess.UseMnemonic = false;
			this.m_btn1QuickAccess.UseVisualStyleBackColor = false;
			this.m_btn1QuickAccess.Click += new System.EventHandler(this.m_btnQuickAccess_Click);
			// 
			// m_btn2QuickAccess
			// 
			this.m_btn2QuickAccess.AllowResizeOfFont = true;
			this.m_btn2QuickAccess.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.m_btn2QuickAccess.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn2QuickAccess.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_btn2QuickAccess.ForeColor = System.Drawing.Color.Black;
			this.m_btn2QuickAccess.HideKey = null;
			this.m_btn2QuickAccess.LocalizationKey = null;
			this.m_btn2QuickAccess.Location = new System.Drawing.Point(3, 61);
			this.m_btn2QuickAccess.MinimumFontSize = 8F;
			this.m_btn2QuickAccess.Name = "m_btn2QuickAccess";
			this.m_btn2QuickAccess.Size = new System.Drawing.Size(194, 52);
			this.m_btn2QuickAccess.TabIndex = 1;
			this.m_btn2QuickAccess.TabStop = false;
			this.m_btn2QuickAccess.Text = "button2";
			this.m_btn2QuickAccess.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_btn2QuickAccess.UseMnemonic = false;
			this.m_btn2QuickAccess.UseVisualStyleBackColor = false;
			this.m_btn2QuickAccess.Click += new System.EventHandler(this.m_btnQuickAccess_Click);
			// 
			// m_btn3QuickAccess
			// 
			this.m_btn3QuickAccess.AllowResizeOfFont = true;
			this.m_btn3QuickAccess.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.m_btn3QuickAccess.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn3QuickAccess.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_btn3QuickAccess.ForeColor = System.Drawing.Color.Black;
			this.m_btn3QuickAccess.HideKey = null;
			this.m_btn3QuickAccess.LocalizationKey = null;
			this.m_btn3QuickAccess.Location = new System.Drawing.Point(3, 119);
			this.m_btn3QuickAccess.MinimumFontSize = 8F;
			this.m_btn3QuickAccess.Name = "m_btn3QuickAccess";
			this.m_btn3QuickAccess.Size = new System.Drawing.Size(194, 52);
			this.m_btn3QuickAccess.TabIndex = 2;
			this.m_btn3QuickAccess.TabStop = false;
			this.m_btn3QuickAccess.Text = "button3";
			this.m_btn3QuickAccess.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_btn3QuickAccess.UseMnemonic = false;
			this.m_btn3QuickAccess.UseVisualStyleBackColor = false;
			this.m_btn3QuickAccess.Click += new System.EventHandler(this.m_btnQuickAccess_Click);
			// 
			// m_timerQuickAccess
			// 
			this.m_timerQuickAccess.Interval = 10;
			this.m_timerQuickAccess.Tick += new System.EventHandler(this.m_timerQuickAccess_Tick);
			// 
			// m_pbShowQuickMenu
			// 
			this.m_pbShowQuickMenu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.m_pbShowQuickMenu.Customizable = true;
			this.m_pbShowQuickMenu.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.navigate_close48;
			this.m_pbShowQuickMenu.LocalizationKey = null;
			this.m_pbShowQuickMenu.Location = new System.Drawing.Point(97, -13);
			this.m_pbShowQuickMenu.Name = "m_pbShowQuickMenu";
			this.m_pbShowQuickMenu.Size = new System.Drawing.Size(47, 40);
			this.m_pbShowQuickMenu.TabIndex = 26;
			this.m_pbShowQuickMenu.TabStop = false;
			this.m_pbShowQuickMenu.Visible = false;
			this.m_pbShowQuickMenu.Click += new System.EventHandler(this.m_pbShowQuickMenu_Click);
			// 
			// m_pnlSupportAccess
			// 
			this.m_pnlSupportAccess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.m_pnlSupportAccess.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.m_pnlSupportAccess.Controls.Add(this.m_tlpSupport);
			this.m_pnlSupportAccess.Controls.Add(this.m_pbHideQuickMenu2);
			this.m_pnlSupportAccess.CornerSize = 21;
			this.m_pnlSupportAccess.Location = new System.Drawing.Point(0, -294);
			this.m_pnlSupportAccess.Name = "m_pnlSupportAccess";
			this.m_pnlSupportAccess.Size = new System.Drawing.Size(240, 294);
			this.m_pnlSupportAccess.TabIndex = 27;
			this.m_pnlSupportAccess.Visible = false;
			// 
			// m_tlpSupport
			// 
			this.m_tlpSupport.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.m_tlpSupport.ColumnCount = 1;
			this.m_tlpSupport.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tlpSupport.Location = new System.Drawing.Point(20, 26);
			this.m_tlpSupport.Name = "m_tlpSupport";
			this.m_tlpSupport.RowCount = 4;
			this.m_tlpSupport.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.m_tlpSupport.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.m_tlpSupport.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.m_tlpSupport.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.m_tlpSupport.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.m_tlpSupport.Size = new System.Drawing.Size(200, 232);
			this.m_tlpSupport.TabIndex = 26;
			// 
			// m_pbHideQuickMenu2
			// 
			this.m_pbHideQuickMenu2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
			this.m_pbHideQuickMenu2.Customizable = true;
			this.m_pbHideQuickMenu2.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.navigate_open_48;
			this.m_pbHideQuickMenu2.LocalizationKey = null;
			this.m_pbHideQuickMenu2.Location = new System.Drawing.Point(97, 255);
			this.m_pbHideQuickMenu2.Name = "m_pbHideQuickMenu2";
			this.m_pbHideQuickMenu2.Size = new System.Drawing.Size(47, 43);
			this.m_pbHideQuickMenu2.TabIndex = 26;
			this.m_pbHideQuickMenu2.TabStop = false;
			this.m_pbHideQuickMenu2.Click += new System.EventHandler(this.m_pbHideQuickMenu2_Click);
			// 
			// m_pbQuickAccessSupport
			// 
			this.m_pbQuickAccessSupport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_pbQuickAccessSupport.Customizable = true;
			this.m_pbQuickAccessSupport.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.help2;
			this.m_pbQuickAccessSupport.LocalizationKey = null;
			this.m_pbQuickAccessSupport.Location = new System.Drawing.Point(185, 258);
			this.m_pbQuickAccessSupport.Name = "m_pbQuickAccessSupport";
			this.m_pbQuickAccessSupport.Size = new System.Drawing.Size(32, 33);
			this.m_pbQuickAccessSupport.TabIndex = 27;
			this.m_pbQuickAccessSupport.TabStop = false;
			this.m_pbQuickAccessSupport.Click += new System.EventHandler(this.m_pbQuickAccessSupport_Click);
			// 
			// tlpButtons
			// 
			this.tlpButtons.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.tlpButtons.ColumnCount = 1;
			this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpButtons.Controls.Add(this.m_btn4QuickAccess, 0, 3);
			this.tlpButtons.Controls.Add(this.m_btn1QuickAccess, 0, 0);
			this.tlpButtons.Controls.Add(this.m_btn2QuickAccess, 0, 1);
			this.tlpButtons.Controls.Add(this.m_btn3QuickAccess, 0, 2);
			this.tlpButtons.Location = new System.Drawing.Point(20, 26);
			this.tlpButtons.Name = "tlpButtons";
			this.tlpButtons.RowCount = 4;
			this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpButtons.Size = new System.Drawing.Size(200, 232);
			this.tlpButtons.TabIndex = 26;
			// 
			// m_pbCog
			// 
			this.m_pbCog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_pbCog.Customizable = true;
			this.m_pbCog.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.cog_grey;
			this.m_pbCog.LocalizationKey = null;
			this.m_pbCog.Location = new System.Drawing.Point(205, 3);
			this.m_pbCog.Name = "m_pbCog";
			this.m_pbCog.Size = new System.Drawing.Size(31, 31);
			this.m_pbCog.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.m_pbCog.TabIndex = 28;
			this.m_pbCog.TabStop = false;
			this.m_pbCog.Click += new System.EventHandler(this.m_pbCog_Click);
			// 
			// BaseScreen
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.ColorTranslator.FromHtml("#ECECEE");
			this.Controls.Add(this.m_pbCog);
			this.Controls.Add(this.m_pnlSupportAccess);
			this.Controls.Add(this.m_pbShowQuickMenu);
			this.Controls.Add(this.m_pnlQuickAccess);
			this.Controls.Add(this.m_pnlSeparatorBottom);
			this.Controls.Add(this.m_pnlSeparatorTop);
			this.Controls.Add(this.m_tblBottomBar);
			this.Controls.Add(this.m_lblTitle);
			this.Controls.Add(this.m_progressBar);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = System.Drawing.Color.Black;
			this.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.Name = "BaseScreen";
			this.Size = new System.Drawing.Size(240, 320);
			this.BackColorChanged += new System.EventHandler(this.BaseScreen_BackColorChanged);
			this.Enter += new System.EventHandler(this.BaseScreen_Enter);
			this.Resize += new System.EventHandler(this.BaseScreen_Resize);
			this.m_tblBottomBar.ResumeLayout(false);
			this.m_pnlQuickAccess.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_pbHideQuickMenu)).EndInit();
			this.m_pnlSupportAccess.ResumeLayout(false);
			this.m_tlpSupport.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_pbHideQuickMenu2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbShowQuickMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbQuickAccessSupport)).EndInit();
			this.tlpButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_pbCog)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		[ControlCustomization("lblTitle", false)]
		private Fensanix.Foundation.WinGui.PocketSize.StyledLabel m_lblTitle;
		[ControlCustomization("btnBack", true)]
		private Fensanix.Foundation.WinGui.PocketSize.Button m_btnBack;
		[ControlCustomization("btnForward", true)]
		private Fensanix.Foundation.WinGui.PocketSize.Button m_btnForward;
		[ControlCustomization("btnStop", true)]
		private Fensanix.Foundation.WinGui.PocketSize.Button m_btnStop;
		[ControlCustomization("btnRefreshContent", true)]
		private Fensanix.Foundation.WinGui.PocketSize.Button m_btnRefreshContent;
		private System.Windows.Forms.TableLayoutPanel m_tblBottomBar;
		private System.Windows.Forms.Panel m_pnlSeparatorTop;
		private System.Windows.Forms.Panel m_pnlSeparatorBottom;
		public Fensanix.Foundation.WinGui.ProgressBar m_progressBar;
		[ControlCustomization("btnDelete", true)]
		private Fensanix.Foundation.WinGui.PocketSize.Button m_btnDelete;
		private System.Windows.Forms.Timer m_timerMaxScreenTime;
		private Fensanix.Foundation.WinGui.ExtendedPanel m_pnlQuickAccess;
		private System.Windows.Forms.TableLayoutPanel tlpButtons;
		[ControlCustomization("btn4QuickAccess", true)]
		private Fensanix.Foundation.WinGui.PocketSize.Button m_btn4QuickAccess;
		[ControlCustomization("btn1QuickAccess", true)]
		private Fensanix.Foundation.WinGui.PocketSize.Button m_btn1QuickAccess;
		[ControlCustomization("btn2QuickAccess", true)]
		private Fensanix.Foundation.WinGui.PocketSize.Button m_btn2QuickAccess;
		[ControlCustomization("btn3QuickAccess", true)]
		private Fensanix.Foundation.WinGui.PocketSize.Button m_btn3QuickAccess;
		private Fensanix.Foundation.WinGui.TransparentPictureBox m_pbShowQuickMenu;
		private Fensanix.Foundation.WinGui.TransparentPictureBox m_pbHideQuickMenu;
		private System.Windows.Forms.Timer m_timerQuickAccess;
		private Fensanix.Foundation.WinGui.TransparentPictureBox m_pbQuickAccessSupport;
		private Fensanix.Foundation.WinGui.ExtendedPanel m_pnlSupportAccess;
		private System.Windows.Forms.TableLayoutPanel m_tlpSupport;
		private Fensanix.Foundation.WinGui.TransparentPictureBox m_pbHideQuickMenu2;
		private Fensanix.Foundation.WinGui.TransparentPictureBox m_pbCog;
	}
}
