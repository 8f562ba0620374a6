using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;
using TransparentLabelStyle = Fensanix.Foundation.WinGui.TransparentLabelStyle;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    partial class UserVisualizer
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
            this.m_lblUserName = new TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblUserName
            // 
            this.m_lblUserName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblUserName.LocalizationKey = null;
            this.m_lblUserName.Location = new System.Drawing.Point(0, 0);
            this.m_lblUserName.Name = "m_lblUserName";
            this.m_lblUserName.Size = new System.Drawing.Size(960, 32);
            this.m_lblUserName.Style = TransparentLabelStyle.Workflow;
            this.m_lblUserName.TabIndex = 1;
            this.m_lblUserName.Text = "User name";
            this.m_lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblUserName.UseMnemonic = false;
            // 
            // UserVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblUserName);
            this.Name = "UserVisualizer";
            this.Size = new System.Drawing.Size(960, 32);
            this.ResumeLayout(false);

        }
        #endregion
        [ControlCustomization("lblUserName")]
        private TransparentStyledLabel m_lblUserName;
    }
}
