namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Reception
{
    partial class IdentifySSCCScreen
    {
        private System.Windows.Forms.TableLayoutPanel tlpButtons;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("btnNoSSCC", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button btnNoSSCC;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("btnSameSSCC", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button btnSameSSCC;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("lblInformation", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel lblInformation;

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
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnSameSSCC = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.btnNoSSCC = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.lblInformation = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.tlpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpButtons
            // 
            this.tlpButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpButtons.ColumnCount = 1;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpButtons.Controls.Add(this.btnSameSSCC, 0, 1);
            this.tlpButtons.Controls.Add(this.btnNoSSCC, 0, 0);
            this.tlpButtons.Location = new System.Drawing.Point(293, 307);
            this.tlpButtons.Margin = new System.Windows.Forms.Padding(2);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 2;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpButtons.Size = new System.Drawing.Size(438, 367);
            this.tlpButtons.TabIndex = 25;
            // 
            // btnSameSSCC
            // 
            this.btnSameSSCC.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnSameSSCC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSameSSCC.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSameSSCC.LocalizationKey = null;
            this.btnSameSSCC.Location = new System.Drawing.Point(59, 232);
            this.btnSameSSCC.Margin = new System.Windows.Forms.Padding(2);
            this.btnSameSSCC.Name = "btnSameSSCC";
            this.btnSameSSCC.Size = new System.Drawing.Size(320, 86);
            this.btnSameSSCC.TabIndex = 6;
            this.btnSameSSCC.Text = "button2";
            this.btnSameSSCC.UseVisualStyleBackColor = false;
            this.btnSameSSCC.Click += new System.EventHandler(this.btnSameSSCC_Click);
            // 
            // btnNoSSCC
            // 
            this.btnNoSSCC.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnNoSSCC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNoSSCC.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNoSSCC.LocalizationKey = null;
            this.btnNoSSCC.Location = new System.Drawing.Point(59, 48);
            this.btnNoSSCC.Margin = new System.Windows.Forms.Padding(2);
            this.btnNoSSCC.Name = "btnNoSSCC";
            this.btnNoSSCC.Size = new System.Drawing.Size(320, 86);
            this.btnNoSSCC.TabIndex = 5;
            this.btnNoSSCC.Text = "button1";
            this.btnNoSSCC.UseVisualStyleBackColor = false;
            this.btnNoSSCC.Click += new System.EventHandler(this.btnNoSSCC_Click);
            // 
            // lblInformation
            // 
            this.lblInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInformation.LocalizationKey = null;
            this.lblInformation.Location = new System.Drawing.Point(17, 177);
            this.lblInformation.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblInformation.Name = "lblInformation";
            this.lblInformation.Size = new System.Drawing.Size(986, 128);
            this.lblInformation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Screen;
            this.lblInformation.TabIndex = 26;
            this.lblInformation.Text = "styledLabel1";
            this.lblInformation.UseMnemonic = false;
            // 
            // IdentifySSCCScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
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
    }
}
