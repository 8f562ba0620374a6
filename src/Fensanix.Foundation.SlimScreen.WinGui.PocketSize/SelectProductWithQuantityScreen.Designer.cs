using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    partial class SelectProductWithQuantityScreen
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_dgProduct = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
            this.m_txtProduct = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.tlpProduct = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.tlpProduct.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_dgProduct
            // 
            this.m_dgProduct.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgProduct.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgProduct.ColumnHeadersHeight = 23;
            this.m_dgProduct.ColumnHeadersVisible = false;
            this.m_dgProduct.DataSource = null;
            this.m_dgProduct.Location = new System.Drawing.Point(0, 0);
            this.m_dgProduct.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgProduct.MultiSelect = false;
            this.m_dgProduct.Name = "m_dgProduct";
            this.m_dgProduct.RowHeight = 49;
            this.m_dgProduct.Size = new System.Drawing.Size(240, 157);
            this.m_dgProduct.TabIndex = 25;
            this.m_dgProduct.Enter += new System.EventHandler(this.m_dgProduct_Enter);
            // 
            // txtProduct
            // 
            this.m_txtProduct.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtProduct.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtProduct.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular);
            this.m_txtProduct.ForeColor = System.Drawing.Color.Black;
            this.m_txtProduct.LocalizationKey = null;
            this.m_txtProduct.Location = new System.Drawing.Point(3, 42);
            this.m_txtProduct.Name = "m_txtProduct";
            this.m_txtProduct.Size = new System.Drawing.Size(234, 26);
            this.m_txtProduct.TabIndex = 26;
            this.m_txtProduct.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtProduct.TextChanged += new System.EventHandler(this.m_txtProduct_TextChanged);
            this.m_txtProduct.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_txtProduct_KeyDown);
            // 
            // tlpProduct
            // 
            this.tlpProduct.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpProduct.ColumnCount = 1;
            this.tlpProduct.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpProduct.Controls.Add(this.m_btn1, 0, 1);
            this.tlpProduct.Controls.Add(this.m_dgProduct, 0, 0);
            this.tlpProduct.Location = new System.Drawing.Point(0, 72);
            this.tlpProduct.Name = "tlpProduct";
            this.tlpProduct.RowCount = 2;
            this.tlpProduct.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 74.67812F));
            this.tlpProduct.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25.32189F));
            this.tlpProduct.Size = new System.Drawing.Size(240, 211);
            this.tlpProduct.TabIndex = 27;
            // 
            // m_btn1
            // 
            this.m_btn1.AllowResizeOfFont = true;
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular);
            this.m_btn1.ForeColor = System.Drawing.Color.Black;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(19, 161);
            this.m_btn1.MinimumFontSize = 8F;
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(201, 47);
            this.m_btn1.TabIndex = 5;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.btn_Click);
            // 
            // SelectProductWithQuantityScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tlpProduct);
            this.Controls.Add(this.m_txtProduct);
            this.Name = "SelectProductWithQuantityScreen";
            this.Controls.SetChildIndex(this.m_txtProduct, 0);
            this.Controls.SetChildIndex(this.tlpProduct, 0);
            this.tlpProduct.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DataGrid m_dgProduct;
        [ControlCustomization("txtProduct", false)]
        private TextBoxWithHint m_txtProduct;
        private System.Windows.Forms.TableLayoutPanel tlpProduct;        
        [ControlCustomization("btn1", false)]
        private Button m_btn1;

    }
}
