using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    partial class DecisionScreen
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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblMessage = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_btnYes = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_btnNo = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.m_lblMessage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_btnYes, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_btnNo, 1, 1);
            this.tableLayoutPanel1.ForeColor = System.Drawing.Color.Black;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 83);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 80.3968F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19.6032F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1024, 622);
            this.tableLayoutPanel1.TabIndex = 28;
            // 
            // m_lblMessage
            // 
            this.m_lblMessage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tableLayoutPanel1.SetColumnSpan(this.m_lblMessage, 2);
            this.m_lblMessage.LocalizationKey = null;
            this.m_lblMessage.Location = new System.Drawing.Point(3, 0);
            this.m_lblMessage.Name = "m_lblMessage";
            this.m_lblMessage.Size = new System.Drawing.Size(1018, 500);
            this.m_lblMessage.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Normal;
            this.m_lblMessage.TabIndex = 28;
            this.m_lblMessage.Text = "Question comes here";
            this.m_lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblMessage.UseMnemonic = false;
            // 
            // m_btnYes
            // 
            this.m_btnYes.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btnYes.BackColor = System.Drawing.ColorTranslator.FromHtml("#D0F3D7");
            this.m_btnYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnYes.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btnYes.LocalizationKey = "MSG_BUTTON_YES";
            this.m_btnYes.Location = new System.Drawing.Point(63, 508);
            this.m_btnYes.Name = "m_btnYes";
            this.m_btnYes.Size = new System.Drawing.Size(385, 105);
            this.m_btnYes.TabIndex = 26;
            this.m_btnYes.Text = "Yes";
            this.m_btnYes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_btnYes.UseVisualStyleBackColor = true;
            this.m_btnYes.Click += new System.EventHandler(this.m_btnYes_Click);
            this.m_btnYes.SupportsIcon = false;
            // 
            // m_btnNo
            // 
            this.m_btnNo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btnNo.BackColor = System.Drawing.ColorTranslator.FromHtml("#FAD1D1");
            this.m_btnNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnNo.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btnNo.LocalizationKey = "MSG_BUTTON_NO";
            this.m_btnNo.Location = new System.Drawing.Point(575, 508);
            this.m_btnNo.Name = "m_btnNo";
            this.m_btnNo.Size = new System.Drawing.Size(385, 105);
            this.m_btnNo.TabIndex = 25;
            this.m_btnNo.Text = "No";
            this.m_btnNo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_btnNo.UseVisualStyleBackColor = true;
            this.m_btnNo.Click += new System.EventHandler(this.m_btnNo_Click);
            this.m_btnNo.SupportsIcon = false;
            // 
            // DecisionScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DecisionScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomizationAttribute("btnYes", false)]
        private Button m_btnYes;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomizationAttribute("btnNo", false)]
        private Button m_btnNo;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomizationAttribute("lblMessage", false)]
        private TransparentStyledLabel m_lblMessage;
    }
}
