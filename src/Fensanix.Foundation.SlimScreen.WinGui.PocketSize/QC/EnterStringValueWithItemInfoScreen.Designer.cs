using Fensanix.Foundation.WinGui.PocketSize;
using System.Drawing;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.QC
{
    partial class EnterStringValueWithItemInfoScreen
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ItemInfoVisualizer m_itemInfoVisualizer;
        private TextBoxWithHint m_txtValue;
        private TransparentStyledLabel m_lblInformation;
        private System.Windows.Forms.TableLayoutPanel m_tlpMain;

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
            this.m_txtValue = new TextBoxWithHint();
            this.m_lblInformation = new TransparentStyledLabel();
            this.m_itemInfoVisualizer = new ItemInfoVisualizer();
            this.m_tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.m_tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_txtValue
            //
            this.m_txtValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtValue.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtValue.ForeColor = System.Drawing.Color.Black;
            this.m_txtValue.LocalizationKey = null;
            this.m_txtValue.Location = new System.Drawing.Point(3, 3);
            this.m_txtValue.Name = "m_txtValue";
            this.m_txtValue.Size = new System.Drawing.Size(234, 26);
            this.m_txtValue.TabIndex = 26;
            this.m_txtValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // m_lblInformation
            // 
            this.m_lblInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblInformation.LocalizationKey = null;
            this.m_lblInformation.Location = new System.Drawing.Point(3, 15);
            this.m_lblInformation.Name = "m_lblInformation";
            this.m_lblInformation.Size = new System.Drawing.Size(234, 143);
            this.m_lblInformation.Style = default(Fensanix.Foundation.WinGui.TransparentLabelStyle);
            this.m_lblInformation.TabIndex = 27;
            this.m_lblInformation.Text = "Information Comes Here";
            this.m_lblInformation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblInformation.UseMnemonic = false;
            // 
            // m_itemInfoVisualizer
            // 
            this.m_itemInfoVisualizer.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_itemInfoVisualizer.BackColor = Color.Silver;
            this.m_itemInfoVisualizer.Location = new System.Drawing.Point(3, 162);
            this.m_itemInfoVisualizer.Name = "m_itemInfoVisualizer";
            this.m_itemInfoVisualizer.Size = new System.Drawing.Size(234, 85);
            this.m_itemInfoVisualizer.TabIndex = 27;
            // 
            // m_tlpMain
            // 
            this.m_tlpMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpMain.ColumnCount = 1;
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.Controls.Add(this.m_txtValue, 0, 0);
            this.m_tlpMain.Controls.Add(this.m_lblInformation, 0, 1);
            this.m_tlpMain.Controls.Add(this.m_itemInfoVisualizer, 0, 2);
            this.m_tlpMain.Location = new System.Drawing.Point(0, 36);
            this.m_tlpMain.Name = "m_tlpMain";
            this.m_tlpMain.RowCount = 3;
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.90909F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlpMain.Size = new System.Drawing.Size(240, 250);
            this.m_tlpMain.TabIndex = 29;
            // 
            // EnterStringValueWithItemInfoScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlpMain);
            this.Name = "EnterStringValueWithItemInfoScreen";
            this.Controls.SetChildIndex(this.m_tlpMain, 0);
            this.m_tlpMain.ResumeLayout(false);
            this.m_tlpMain.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
