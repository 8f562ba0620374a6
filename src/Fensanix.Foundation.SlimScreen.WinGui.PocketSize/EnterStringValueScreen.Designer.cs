using Fensanix.Foundation.SlimScreen.Customization;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    partial class EnterStringValueScreen
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnterStringValueScreen));
            this.m_txtValue = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.m_lblInformation = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn2 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_txtValue
            // 
            this.m_txtValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(195)))), ((int)(((byte)(202)))));
            this.m_txtValue.BorderColorFocused = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(100)))), ((int)(((byte)(217)))));
            this.m_txtValue.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.m_txtValue.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_txtValue.Lines = new string[0];
            this.m_txtValue.LocalizationKey = null;
            this.m_txtValue.Location = new System.Drawing.Point(3, 3);
            this.m_txtValue.Margin = new System.Windows.Forms.Padding(3, 3, 1, 0);
            this.m_txtValue.MaxLength = 32767;
            this.m_txtValue.Multiline = false;
            this.m_txtValue.Name = "m_txtValue";
            this.m_txtValue.NotificationImage = ((System.Drawing.Image)(resources.GetObject("m_txtValue.NotificationImage")));
            this.m_txtValue.PasswordChar = '\0';
            this.m_txtValue.ReadOnly = false;
            this.m_txtValue.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.m_txtValue.SecondaryNotificationImage = null;
            this.m_txtValue.SelectedText = "";
            this.m_txtValue.SelectionLength = 0;
            this.m_txtValue.SelectionStart = 0;
            this.m_txtValue.ShowNotification = false;
            this.m_txtValue.ShowSecondaryNotification = false;
            this.m_txtValue.Size = new System.Drawing.Size(232, 26);
            this.m_txtValue.TabIndex = 26;
            this.m_txtValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtValue.WordWrap = true;
            // 
            // m_lblInformation
            // 
            this.m_lblInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblInformation.LocalizationKey = null;
            this.m_lblInformation.Location = new System.Drawing.Point(3, 30);
            this.m_lblInformation.Name = "m_lblInformation";
            this.m_lblInformation.Size = new System.Drawing.Size(232, 98);
            this.m_lblInformation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle._0_Label;
            this.m_lblInformation.TabIndex = 27;
            this.m_lblInformation.Text = "Information Comes Here";
            this.m_lblInformation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblInformation.UseMnemonic = false;
            // 
            // m_btn1
            // 
            this.m_btn1.AllowResizeOfFont = true;
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn1.ForeColor = System.Drawing.Color.Black;
            this.m_btn1.HideKey = null;
            this.m_btn1.Icon = global::Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn1.IconSize = new System.Drawing.Size(32, 32);
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(22, 131);
            this.m_btn1.MinimumFontSize = 8F;
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Size = new System.Drawing.Size(194, 47);
            this.m_btn1.TabIndex = 28;
            this.m_btn1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
            // 
            // m_tlpMain
            // 
            this.m_tlpMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpMain.ColumnCount = 1;
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.Controls.Add(this.m_txtValue, 0, 0);
            this.m_tlpMain.Controls.Add(this.m_btn1, 0, 2);
            this.m_tlpMain.Controls.Add(this.m_lblInformation, 0, 1);
            this.m_tlpMain.Controls.Add(this.m_btn2, 0, 3);
            this.m_tlpMain.Location = new System.Drawing.Point(0, 38);
            this.m_tlpMain.Name = "m_tlpMain";
            this.m_tlpMain.RowCount = 4;
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.90909F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 41.63636F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22.72727F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22.72727F));
            this.m_tlpMain.Size = new System.Drawing.Size(238, 237);
            this.m_tlpMain.TabIndex = 29;
            // 
            // m_btn2
            // 
            this.m_btn2.AllowResizeOfFont = true;
            this.m_btn2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.m_btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn2.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn2.ForeColor = System.Drawing.Color.Black;
            this.m_btn2.HideKey = null;
            this.m_btn2.Icon = global::Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn2.IconSize = new System.Drawing.Size(32, 32);
            this.m_btn2.LocalizationKey = null;
            this.m_btn2.Location = new System.Drawing.Point(22, 185);
            this.m_btn2.MinimumFontSize = 8F;
            this.m_btn2.Name = "m_btn2";
            this.m_btn2.Size = new System.Drawing.Size(194, 47);
            this.m_btn2.TabIndex = 28;
            this.m_btn2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btn2.UseVisualStyleBackColor = false;
            this.m_btn2.Click += new System.EventHandler(this.m_btn1_Click);
            // 
            // EnterStringValueScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlpMain);
            this.Name = "EnterStringValueScreen";
            this.Controls.SetChildIndex(this.m_tlpMain, 0);
            this.m_tlpMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        [ControlCustomization("txtValue", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtValue;
        [ControlCustomization("lblInformation", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblInformation;
        [ControlCustomization("btn1", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btn1;
        private System.Windows.Forms.TableLayoutPanel m_tlpMain;
        [ControlCustomization("btn2", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btn2;
    }

}
