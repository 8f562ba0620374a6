using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    partial class EnterStringValueScreen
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
            this.m_alphaNumericKeyboard = new Fensanix.Foundation.WinGui.TouchScreen.AlphaNumericKeyboard();
            this.m_txtStringValue = new Fensanix.Foundation.WinGui.TouchScreen.TextBox();
            this.m_lblInformation = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_btn1 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn2 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_keyboard
            // 
            this.m_keyboard.Location = new System.Drawing.Point(35, 343);
            // 
            // m_alphaNumericKeyboard
            // 
            this.m_alphaNumericKeyboard.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_alphaNumericKeyboard.Location = new System.Drawing.Point(32, 403);
            this.m_alphaNumericKeyboard.Name = "m_alphaNumericKeyboard";
            this.m_alphaNumericKeyboard.Size = new System.Drawing.Size(960, 300);
            this.m_alphaNumericKeyboard.TabIndex = 28;
            // 
            // m_txtStringValue
            // 
            this.m_txtStringValue.BackColor = System.Drawing.Color.White;
            this.m_txtStringValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtStringValue.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_txtStringValue.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_txtStringValue.ForeColor = System.Drawing.Color.Black;
            this.m_txtStringValue.LocalizationKey = null;
            this.m_txtStringValue.Location = new System.Drawing.Point(3, 3);
            this.m_txtStringValue.Name = "m_txtStringValue";
            this.m_txtStringValue.Size = new System.Drawing.Size(1010, 40);
            this.m_txtStringValue.TabIndex = 29;
            this.m_txtStringValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // m_lblInformation
            // 
            this.m_lblInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblInformation.LocalizationKey = null;
            this.m_lblInformation.Location = new System.Drawing.Point(3, 47);
            this.m_lblInformation.Name = "m_lblInformation";
            this.m_lblInformation.Size = new System.Drawing.Size(1010, 97);
            this.m_lblInformation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Normal;
            this.m_lblInformation.TabIndex = 30;
            this.m_lblInformation.Text = "Information Comes Here";
            this.m_lblInformation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblInformation.UseMnemonic = false;
            // 
            // m_btn1
            // 
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(259, 147);
            this.m_btn1.Margin = new System.Windows.Forms.Padding(20, 3, 20, 3);
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(497, 79);
            this.m_btn1.TabIndex = 31;
            this.m_btn1.Text = "button1 button1 button1 button1 button1 button1 ";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
            // 
            // m_tlpMain
            // 
            this.m_tlpMain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_tlpMain.ColumnCount = 1;
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.Controls.Add(this.m_btn1, 0, 2);
            this.m_tlpMain.Controls.Add(this.m_txtStringValue, 0, 0);
            this.m_tlpMain.Controls.Add(this.m_lblInformation, 0, 1);
            this.m_tlpMain.Controls.Add(this.m_btn2, 0, 3);
            this.m_tlpMain.Location = new System.Drawing.Point(3, 82);
            this.m_tlpMain.Name = "m_tlpMain";
            this.m_tlpMain.RowCount = 4;
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 27F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 27F));
            this.m_tlpMain.Size = new System.Drawing.Size(1016, 315);
            this.m_tlpMain.TabIndex = 32;
            // 
            // m_btn2
            // 
            this.m_btn2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn2.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btn2.LocalizationKey = null;
            this.m_btn2.Location = new System.Drawing.Point(259, 232);
            this.m_btn2.Margin = new System.Windows.Forms.Padding(20, 3, 20, 3);
            this.m_btn2.Name = "m_btn2";
            this.m_btn2.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn2.Size = new System.Drawing.Size(497, 80);
            this.m_btn2.TabIndex = 31;
            this.m_btn2.Text = "button2";
            this.m_btn2.UseVisualStyleBackColor = false;
            this.m_btn2.Click += new System.EventHandler(this.m_btn1_Click);
            // 
            // EnterStringValueScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlpMain);
            this.Controls.Add(this.m_alphaNumericKeyboard);
            this.Name = "EnterStringValueScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_alphaNumericKeyboard, 0);
            this.Controls.SetChildIndex(this.m_tlpMain, 0);
            this.m_tlpMain.ResumeLayout(false);
            this.m_tlpMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomizationAttribute("txtStringValue", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TextBox m_txtStringValue;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomizationAttribute("lblInformation", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblInformation;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomizationAttribute("btn1", false)]
        private Button m_btn1;
        private AlphaNumericKeyboard m_alphaNumericKeyboard;
        private System.Windows.Forms.TableLayoutPanel m_tlpMain;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomizationAttribute("btn2", false)]
        private Button m_btn2;
    }
}
