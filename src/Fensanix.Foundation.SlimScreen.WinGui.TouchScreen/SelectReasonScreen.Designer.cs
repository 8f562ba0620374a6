using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public partial class SelectReasonScreen
    {
        #region Fields

        private IContainer components = null;

        [ControlCustomization("lblMessage")]
        private Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblMessage;

        private Foundation.WinGui.TouchScreen.DataGrid m_dgReason;

        [ControlCustomization("txtReason")]
        private Foundation.WinGui.TouchScreen.TextBoxWithHint m_txtReason;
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
            this.m_dgReason = new Foundation.WinGui.TouchScreen.DataGrid();
            this.m_lblMessage = new Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_txtReason = new Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.SuspendLayout();
            // 
            // m_dgReason
            // 
            this.m_dgReason.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgReason.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgReason.ColumnHeadersHeight = 23;
            this.m_dgReason.ColumnHeadersVisible = false;
            this.m_dgReason.DataSource = null;
            this.m_dgReason.Location = new System.Drawing.Point(1, 180);
            this.m_dgReason.Margin = new System.Windows.Forms.Padding(2);
            this.m_dgReason.MultiSelect = false;
            this.m_dgReason.Name = "m_dgReason";
            this.m_dgReason.RowHeight = 50;
            this.m_dgReason.Size = new System.Drawing.Size(1023, 528);
            this.m_dgReason.TabIndex = 28;
            // 
            // m_lblMessage
            // 
            this.m_lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblMessage.LocalizationKey = null;
            this.m_lblMessage.Location = new System.Drawing.Point(2, 87);
            this.m_lblMessage.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_lblMessage.Name = "m_lblMessage";
            this.m_lblMessage.Size = new System.Drawing.Size(1005, 41);
            this.m_lblMessage.Style = Foundation.WinGui.TransparentLabelStyle.PopUp;
            this.m_lblMessage.TabIndex = 29;
            this.m_lblMessage.Text = "Gelieve een reden te selecteren waarom u niet de volledige hoeveelheid pickt:";
            this.m_lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblMessage.UseMnemonic = false;
            // 
            // m_txtReason
            // 
            this.m_txtReason.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtReason.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtReason.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtReason.ForeColor = System.Drawing.Color.Black;
            this.m_txtReason.LocalizationKey = null;
            this.m_txtReason.Location = new System.Drawing.Point(4, 130);
            this.m_txtReason.Margin = new System.Windows.Forms.Padding(2);
            this.m_txtReason.Name = "m_txtReason";
            this.m_txtReason.Size = new System.Drawing.Size(1016, 40);
            this.m_txtReason.TabIndex = 32;
            this.m_txtReason.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtReason.TextChanged += new System.EventHandler(this.m_txtReason_TextChanged);
            // 
            // SelectReasonScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_txtReason);
            this.Controls.Add(this.m_dgReason);
            this.Controls.Add(this.m_lblMessage);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SelectReasonScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_lblMessage, 0);
            this.Controls.SetChildIndex(this.m_dgReason, 0);
            this.Controls.SetChildIndex(this.m_txtReason, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
