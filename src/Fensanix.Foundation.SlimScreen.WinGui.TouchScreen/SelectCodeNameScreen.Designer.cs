using Fensanix.Foundation.SlimScreen.Customization;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    partial class SelectCodeNameScreen
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_txtCodeName = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.m_dgCodeName = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            this.m_tlp1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn1 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_tlp1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_txtCodeName
            // 
            this.m_txtCodeName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtCodeName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtCodeName.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtCodeName.ForeColor = System.Drawing.Color.Black;
            this.m_txtCodeName.LocalizationKey = null;
            this.m_txtCodeName.Location = new System.Drawing.Point(14, 95);
            this.m_txtCodeName.Margin = new System.Windows.Forms.Padding(2);
            this.m_txtCodeName.Name = "m_txtCodeName";
            this.m_txtCodeName.Size = new System.Drawing.Size(997, 40);
            this.m_txtCodeName.TabIndex = 26;
            this.m_txtCodeName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtCodeName.TextChanged += new System.EventHandler(this.m_txtCodeName_TextChanged);
            // 
            // m_dgCodeName
            // 
            this.m_dgCodeName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgCodeName.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgCodeName.ColumnHeadersHeight = 23;
            this.m_dgCodeName.ColumnHeadersVisible = false;
            this.m_dgCodeName.DataSource = null;
            this.m_dgCodeName.Location = new System.Drawing.Point(0, 0);
            this.m_dgCodeName.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgCodeName.MultiSelect = false;
            this.m_dgCodeName.Name = "m_dgCodeName";
            this.m_dgCodeName.RowHeight = 50;
            this.m_dgCodeName.Size = new System.Drawing.Size(1024, 477);
            this.m_dgCodeName.TabIndex = 28;
            this.m_dgCodeName.Enter += new System.EventHandler(this.m_dgCodeName_Enter);
            // 
            // m_tlp1
            // 
            this.m_tlp1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlp1.ColumnCount = 1;
            this.m_tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp1.Controls.Add(this.m_btn1, 0, 1);
            this.m_tlp1.Controls.Add(this.m_dgCodeName, 0, 0);
            this.m_tlp1.Location = new System.Drawing.Point(0, 151);
            this.m_tlp1.Margin = new System.Windows.Forms.Padding(2);
            this.m_tlp1.Name = "m_tlp1";
            this.m_tlp1.RowCount = 2;
            this.m_tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tlp1.Size = new System.Drawing.Size(1024, 557);
            this.m_tlp1.TabIndex = 31;
            // 
            // m_btn1
            // 
            this.m_btn1.AllowResizeOfFont = false;
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btn1.HideKey = null;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(314, 479);
            this.m_btn1.Margin = new System.Windows.Forms.Padding(2);
            this.m_btn1.MinimumFontSize = 8F;
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(395, 76);
            this.m_btn1.TabIndex = 5;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
            // 
            // SelectCodeNameScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlp1);
            this.Controls.Add(this.m_txtCodeName);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SelectCodeNameScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_txtCodeName, 0);
            this.Controls.SetChildIndex(this.m_tlp1, 0);
            this.m_tlp1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        [ControlCustomization("txtCodeName", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint m_txtCodeName;
        private Fensanix.Foundation.WinGui.TouchScreen.DataGrid m_dgCodeName;
        private System.Windows.Forms.TableLayoutPanel m_tlp1;
        [ControlCustomization("btn1", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btn1;
    }
}
