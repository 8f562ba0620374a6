using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    partial class SelectCustomerScreen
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
            this.m_dgCustomer = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            this.m_txtCustomerCode = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.alphaNumericKeyboard1 = new Fensanix.Foundation.WinGui.TouchScreen.AlphaNumericKeyboard();
            this.SuspendLayout();
            // 
            // m_dgCustomer
            // 
            this.m_dgCustomer.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgCustomer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_dgCustomer.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgCustomer.ColumnHeadersHeight = 23;
            this.m_dgCustomer.ColumnHeadersVisible = false;
            this.m_dgCustomer.DataSource = null;
            this.m_dgCustomer.Location = new System.Drawing.Point(0, 147);
            this.m_dgCustomer.Margin = new System.Windows.Forms.Padding(4);
            this.m_dgCustomer.MultiSelect = false;
            this.m_dgCustomer.Name = "m_dgCustomer";
            this.m_dgCustomer.RowHeight = 32;
            this.m_dgCustomer.Size = new System.Drawing.Size(1024, 244);
            this.m_dgCustomer.TabIndex = 25;
            this.m_dgCustomer.Enter += new System.EventHandler(this.m_dgCustomer_Enter);
            // 
            // m_txtCustomerCode
            // 
            this.m_txtCustomerCode.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtCustomerCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtCustomerCode.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.m_txtCustomerCode.ForeColor = System.Drawing.Color.Black;
            this.m_txtCustomerCode.LocalizationKey = null;
            this.m_txtCustomerCode.Location = new System.Drawing.Point(31, 95);
            this.m_txtCustomerCode.Margin = new System.Windows.Forms.Padding(2);
            this.m_txtCustomerCode.Name = "m_txtCustomerCode";
            this.m_txtCustomerCode.Size = new System.Drawing.Size(962, 40);
            this.m_txtCustomerCode.TabIndex = 26;
            this.m_txtCustomerCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtCustomerCode.TextChanged += new System.EventHandler(this.m_CustomerCode_TextChanged);
            // 
            // alphaNumericKeyboard1
            // 
            this.alphaNumericKeyboard1.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.alphaNumericKeyboard1.Location = new System.Drawing.Point(34, 405);
            this.alphaNumericKeyboard1.Name = "alphaNumericKeyboard1";
            this.alphaNumericKeyboard1.Size = new System.Drawing.Size(957, 300);
            this.alphaNumericKeyboard1.TabIndex = 27;
            // 
            // SelectCustomerScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.alphaNumericKeyboard1);
            this.Controls.Add(this.m_txtCustomerCode);
            this.Controls.Add(this.m_dgCustomer);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SelectCustomerScreen";
            this.Controls.SetChildIndex(this.m_dgCustomer, 0);
            this.Controls.SetChildIndex(this.m_txtCustomerCode, 0);
            this.Controls.SetChildIndex(this.alphaNumericKeyboard1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Fensanix.Foundation.WinGui.TouchScreen.DataGrid m_dgCustomer;
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomizationAttribute("txtCustomerCode")]
        private TextBoxWithHint m_txtCustomerCode;
        private AlphaNumericKeyboard alphaNumericKeyboard1;
    }
}
