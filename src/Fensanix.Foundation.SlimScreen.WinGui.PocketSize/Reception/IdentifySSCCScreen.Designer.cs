using Fensanix.Foundation.SlimScreen.Customization;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Reception
{
    partial class IdentifySSCCScreen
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
            this.lblInformation = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.tlpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpButtons
            // 
            this.tlpButtons.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tlpButtons.ColumnCount = 1;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpButtons.Controls.Add(this.m_btn2, 0, 1);
            this.tlpButtons.Controls.Add(this.m_btn1, 0, 0);
            this.tlpButtons.Location = new System.Drawing.Point(49, 149);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 2;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpButtons.Size = new System.Drawing.Size(142, 126);
            this.tlpButtons.TabIndex = 25;
            // 
            // m_btn2
            // 
            this.m_btn2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn2.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn2.ForeColor = System.Drawing.Color.Black;
            this.m_btn2.LocalizationKey = null;
            this.m_btn2.Location = new System.Drawing.Point(3, 68);
            this.m_btn2.Name = "btnSameSSCC";
            this.m_btn2.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn2.Size = new System.Drawing.Size(136, 52);
            this.m_btn2.TabIndex = 6;
            this.m_btn2.Text = "button2";
            this.m_btn2.UseVisualStyleBackColor = false;
            this.m_btn2.Click += new System.EventHandler(this.btnSameSSCC_Click);
            // 
            // m_btn1
            // 
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn1.ForeColor = System.Drawing.Color.Black;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(3, 5);
            this.m_btn1.Name = "btnNoSSCC";
            this.m_btn1.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(136, 52);
            this.m_btn1.TabIndex = 5;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.btnNoSSCC_Click);
            // 
            // lblInformation
            // 
            this.lblInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInformation.LocalizationKey = null;
            this.lblInformation.Location = new System.Drawing.Point(4, 91);
            this.lblInformation.Name = "lblInformation";
            this.lblInformation.Size = new System.Drawing.Size(233, 55);
            this.lblInformation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Information;
            this.lblInformation.TabIndex = 26;
            this.lblInformation.Text = "styledLabel1";
            this.lblInformation.UseMnemonic = false;
            // 
            // IdentifySSCCScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lblInformation);
            this.Controls.Add(this.tlpButtons);
            this.Name = "IdentifySSCCScreen";
            this.Controls.SetChildIndex(this.tlpButtons, 0);
            this.Controls.SetChildIndex(this.lblInformation, 0);
            this.Controls.SetChildIndex(this.m_txtBarCode, 0);
            this.tlpButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpButtons;
        [ControlCustomization("btn1", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btn1;
        [ControlCustomization("btn2", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btn2;
        [ControlCustomization("lblInformation", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel lblInformation;
    }
}
