using Fensanix.Foundation.WinGui.TouchScreen;
using TransparentLabelStyle = Fensanix.Foundation.WinGui.TransparentLabelStyle;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    partial class SerialNumberVisualizer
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
            this.m_lblSerialNumberDescription = new TransparentStyledLabel();
            this.m_tlpSerial = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblInfo1 = new TransparentStyledLabel();
            this.m_lblInfo2 = new TransparentStyledLabel();
            this.m_tlpSerial.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lblSerialNumberDescription
            // 
            this.m_lblSerialNumberDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblSerialNumberDescription.LocalizationKey = null;
            this.m_lblSerialNumberDescription.Location = new System.Drawing.Point(3, 0);
            this.m_lblSerialNumberDescription.Name = "m_lblSerialNumberDescription";
            this.m_lblSerialNumberDescription.Size = new System.Drawing.Size(787, 42);
            this.m_lblSerialNumberDescription.Style = TransparentLabelStyle.WhiteLabelEntryPart;
            this.m_lblSerialNumberDescription.TabIndex = 1;
            this.m_lblSerialNumberDescription.Text = "SerialNumber";
            this.m_lblSerialNumberDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblSerialNumberDescription.UseMnemonic = false;
            // 
            // m_tlpSerial
            // 
            this.m_tlpSerial.ColumnCount = 1;
            this.m_tlpSerial.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpSerial.Controls.Add(this.m_lblSerialNumberDescription, 0, 0);
            this.m_tlpSerial.Controls.Add(this.m_lblInfo1, 0, 1);
            this.m_tlpSerial.Controls.Add(this.m_lblInfo2, 0, 2);
            this.m_tlpSerial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tlpSerial.Location = new System.Drawing.Point(0, 0);
            this.m_tlpSerial.Margin = new System.Windows.Forms.Padding(0);
            this.m_tlpSerial.Name = "m_tlpSerial";
            this.m_tlpSerial.RowCount = 3;
            this.m_tlpSerial.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpSerial.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlpSerial.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlpSerial.Size = new System.Drawing.Size(793, 86);
            this.m_tlpSerial.TabIndex = 2;
            // 
            // m_lblInfo1
            // 
            this.m_lblInfo1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblInfo1.LocalizationKey = null;
            this.m_lblInfo1.Location = new System.Drawing.Point(3, 42);
            this.m_lblInfo1.Name = "m_lblInfo1";
            this.m_lblInfo1.Size = new System.Drawing.Size(787, 22);
            this.m_lblInfo1.Style = TransparentLabelStyle.WhiteLabelEntrySmall;
            this.m_lblInfo1.TabIndex = 1;
            this.m_lblInfo1.Text = "Information 1";
            this.m_lblInfo1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblInfo1.UseMnemonic = false;
            // 
            // m_lblInfo2
            // 
            this.m_lblInfo2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblInfo2.LocalizationKey = null;
            this.m_lblInfo2.Location = new System.Drawing.Point(3, 64);
            this.m_lblInfo2.Name = "m_lblInfo2";
            this.m_lblInfo2.Size = new System.Drawing.Size(787, 22);
            this.m_lblInfo2.Style = TransparentLabelStyle.WhiteLabelEntrySmall;
            this.m_lblInfo2.TabIndex = 1;
            this.m_lblInfo2.Text = "Information 2";
            this.m_lblInfo2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblInfo2.UseMnemonic = false;
            // 
            // SerialNumberVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlpSerial);
            this.Name = "SerialNumberVisualizer";
            this.Size = new System.Drawing.Size(793, 86);
            this.m_tlpSerial.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomizationAttribute("lblSerialNumberDescription")]
        private TransparentStyledLabel m_lblSerialNumberDescription;
        private System.Windows.Forms.TableLayoutPanel m_tlpSerial;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomizationAttribute("lblInfo1")]
        private TransparentStyledLabel m_lblInfo1;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomizationAttribute("lblInfo2")]
        private TransparentStyledLabel m_lblInfo2;
    }
}
