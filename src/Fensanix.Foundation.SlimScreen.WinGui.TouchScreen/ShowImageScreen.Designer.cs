using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui;
using PictureBox = System.Windows.Forms.PictureBox;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public partial class ShowImageScreen
    {
        #region Fields

        private IContainer components = null;

        private TableLayoutPanel tlpScreen;

        private PictureBox m_pbImage;


        [ControlCustomization("lblDescription")]
        private Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblDescription;

        private Foundation.WinGui.TouchScreen.AlphaNumericKeyboard alphaNumericKeyboard1;
        #endregion

        #region Component Designer generated code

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
            this.tlpScreen = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblDescription = new Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_pbImage = new System.Windows.Forms.PictureBox();
            this.alphaNumericKeyboard1 = new Foundation.WinGui.TouchScreen.AlphaNumericKeyboard();
            this.tlpScreen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbImage)).BeginInit();
            this.SuspendLayout();
            // 
            // m_txtBarCode
            // 
            this.m_txtBarCode.Location = new Point(1, 1);
            this.m_txtBarCode.Size = new Size(1022, 40);
            // 
            // tlpScreen
            // 
            this.tlpScreen.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tlpScreen.BackColor = System.Drawing.Color.Transparent;
            this.tlpScreen.ColumnCount = 1;
            this.tlpScreen.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpScreen.Controls.Add(this.m_lblDescription, 0, 2);
            this.tlpScreen.Controls.Add(this.m_pbImage, 0, 1);
            this.tlpScreen.Controls.Add(this.m_txtBarCode, 0, 0);
            this.tlpScreen.Location = new System.Drawing.Point(0, 82);
            this.tlpScreen.Name = "tlpScreen";
            this.tlpScreen.RowCount = 3;
            this.tlpScreen.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpScreen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpScreen.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpScreen.Size = new System.Drawing.Size(1024, 625);
            this.tlpScreen.TabIndex = 31;
            this.tlpScreen.Controls.SetChildIndex(this.m_txtBarCode, 0);
            this.tlpScreen.Controls.SetChildIndex(this.m_pbImage, 0);
            this.tlpScreen.Controls.SetChildIndex(this.m_lblDescription, 0);
            // 
            // m_lblDescription
            // 
            this.m_lblDescription.LocalizationKey = null;
            this.m_lblDescription.Location = new System.Drawing.Point(3, 575);
            this.m_lblDescription.Name = "m_lblDescription";
            this.m_lblDescription.Size = new System.Drawing.Size(1024, 63);
            this.m_lblDescription.Style = Foundation.WinGui.TransparentLabelStyle.Normal;
            this.m_lblDescription.TabIndex = 0;
            this.m_lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblDescription.UseMnemonic = false;
            // 
            // m_pbImage
            // 
            this.m_pbImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pbImage.ImageLocation = "";
            this.m_pbImage.Location = new System.Drawing.Point(3, 45);
            this.m_pbImage.Name = "m_pbImage";
            this.m_pbImage.Size = new System.Drawing.Size(1018, 527);
            this.m_pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbImage.TabIndex = 55;
            this.m_pbImage.TabStop = false;
            // 
            // alphaNumericKeyboard1
            // 
            this.alphaNumericKeyboard1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.alphaNumericKeyboard1.Location = new System.Drawing.Point(10, 207);
            this.alphaNumericKeyboard1.Margin = new System.Windows.Forms.Padding(10);
            this.alphaNumericKeyboard1.Name = "alphaNumericKeyboard1";
            this.alphaNumericKeyboard1.Size = new System.Drawing.Size(1004, 280);
            this.alphaNumericKeyboard1.TabIndex = 26;
            // 
            // ShowImageScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tlpScreen);
            this.Name = "ShowImageScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.tlpScreen, 0);
            this.tlpScreen.ResumeLayout(false);
            this.tlpScreen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbImage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
