#region

using System.ComponentModel;
using System.Windows.Forms;
using Button = Fensanix.Foundation.WinGui.PocketSize.Button;
using DataGrid = Fensanix.Foundation.WinGui.PocketSize.DataGrid;
using TextBoxWithHint = Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint;

#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Reception
{
    /// <summary> This class represents a UI to select PO for which receipt should be created. </summary>
    partial class SelectPOScreen
    {
        #region Variables
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #endregion
        
        #region Dispose
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        
        #region Component Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_dgPO = new DataGrid();
            this.m_txtPO = new TextBoxWithHint();
            this.m_tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn1 = new Button();
            this.m_tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_dgPO
            // 
            this.m_dgPO.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgPO.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgPO.ColumnHeadersHeight = 23;
            this.m_dgPO.ColumnHeadersVisible = false;
            this.m_dgPO.DataSource = null;
            this.m_dgPO.Location = new System.Drawing.Point(0,0);
            this.m_dgPO.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgPO.MultiSelect = false;
            this.m_dgPO.Name = "m_dgPO";
            this.m_dgPO.RowHeight = 50;
            this.m_dgPO.Size = new System.Drawing.Size(240, 160);
            this.m_dgPO.TabIndex = 25;
            this.m_dgPO.Enter += new System.EventHandler(this.m_dgPO_Enter);
            // 
            // m_txtPO
            // 
            this.m_txtPO.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtPO.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtPO.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_txtPO.ForeColor = System.Drawing.Color.Black;
            this.m_txtPO.LocalizationKey = null;
            this.m_txtPO.Location = new System.Drawing.Point(3, 40);
            this.m_txtPO.Name = "m_txtPO";
            this.m_txtPO.Size = new System.Drawing.Size(234, 26);
            this.m_txtPO.TabIndex = 26;
            this.m_txtPO.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtPO.TextChanged += new System.EventHandler(this.m_txtPO_TextChanged);
            // 
            // m_tlpMain
            // 
            this.m_tlpMain.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.m_tlpMain.ColumnCount = 1;
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.Controls.Add(this.m_btn1, 0, 1);
            this.m_tlpMain.Controls.Add(this.m_dgPO, 0, 0);
            this.m_tlpMain.Location = new System.Drawing.Point(0, 69);
            this.m_tlpMain.Name = "m_tlpMain";
            this.m_tlpMain.RowCount = 2;
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.m_tlpMain.Size = new System.Drawing.Size(240, 210);
            this.m_tlpMain.TabIndex = 27;
            // 
            // m_btn1
            // 
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn1.ForeColor = System.Drawing.Color.Black;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(23, 162);
            this.m_btn1.Margin = new System.Windows.Forms.Padding(2);
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(194, 46);
            this.m_btn1.TabIndex = 26;
            this.m_btn1.Text = "button1 button button button";
            this.m_btn1.UseMnemonic = false;
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
            // 
            // SelectPOScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlpMain);
            this.Controls.Add(this.m_txtPO);
            this.Name = "SelectPOScreen";
            this.Controls.SetChildIndex(this.m_txtPO, 0);
            this.Controls.SetChildIndex(this.m_tlpMain, 0);
            this.m_tlpMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        [SlimScreen.Customization.ControlCustomization("btn1", false)]
        private Button m_btn1;
        private DataGrid m_dgPO;
        [SlimScreen.Customization.ControlCustomization("txtPO", false)]
        private TextBoxWithHint m_txtPO;
        private TableLayoutPanel m_tlpMain;
    }
}
