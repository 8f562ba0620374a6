namespace Fensanix.Sbo.Logex.Gui.Controls.LookUp
{
    partial class BaseLookUpEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this.m_txtBase = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_btnLookUp = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_pbArrow = new Fensanix.Foundation.WinGui.PictureBox();
            this.m_tlpLookUp = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).BeginInit();
            this.m_tlpLookUp.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_txtBase
            // 
            this.m_txtBase.BackColor = System.Drawing.Color.White;
            this.m_txtBase.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_txtBase.Location = new System.Drawing.Point(20, 0);
            this.m_txtBase.Margin = new System.Windows.Forms.Padding(0);
            this.m_txtBase.Name = "m_txtBase";
            this.m_txtBase.Size = new System.Drawing.Size(34, 20);
            this.m_txtBase.TabIndex = 0;
            this.m_txtBase.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_txtBase.Leave += new System.EventHandler(this.m_txtBase_Leave);
            this.m_txtBase.Enter += new System.EventHandler(this.m_txtBase_Enter);
            this.m_txtBase.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtBase_Validating);
            // 
            // m_btnLookUp
            // 
            this.m_btnLookUp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btnLookUp.Image = null;
            this.m_btnLookUp.LocalizationKey = null;
            this.m_btnLookUp.Location = new System.Drawing.Point(54, 0);
            this.m_btnLookUp.Margin = new System.Windows.Forms.Padding(0);
            this.m_btnLookUp.Name = "m_btnLookUp";
            this.m_btnLookUp.Size = new System.Drawing.Size(20, 20);
            this.m_btnLookUp.TabIndex = 8;
            this.m_btnLookUp.TabStop = false;
            this.m_btnLookUp.Text = "...";
            this.m_btnLookUp.UseVisualStyleBackColor = true;
            this.m_btnLookUp.Click += new System.EventHandler(this.m_btnLookUp_Click);
            // 
            // m_pbArrow
            // 
            this.m_pbArrow.BackColor = System.Drawing.Color.Transparent;
            this.m_pbArrow.BackgroundImage = global::Fensanix.Sbo.Logex.Gui.Properties.Resources.sbo_link_arrow_transparant;
            this.m_pbArrow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_pbArrow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pbArrow.InitialImage = null;
            this.m_pbArrow.LocalizationKey = null;
            this.m_pbArrow.Location = new System.Drawing.Point(0, 0);
            this.m_pbArrow.Margin = new System.Windows.Forms.Padding(0);
            this.m_pbArrow.Name = "m_pbArrow";
            this.m_pbArrow.Size = new System.Drawing.Size(20, 20);
            this.m_pbArrow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbArrow.TabIndex = 0;
            this.m_pbArrow.TabStop = false;
            this.m_pbArrow.Visible = false;
            this.m_pbArrow.VisibleChanged += new System.EventHandler(this.m_pbArrow_VisibleChanged);
            this.m_pbArrow.Click += new System.EventHandler(this.m_pbArrow_Click);
            // 
            // m_tlpLookUp
            // 
            this.m_tlpLookUp.ColumnCount = 3;
            this.m_tlpLookUp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tlpLookUp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpLookUp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tlpLookUp.Controls.Add(this.m_pbArrow, 0, 0);
            this.m_tlpLookUp.Controls.Add(this.m_btnLookUp, 2, 0);
            this.m_tlpLookUp.Controls.Add(this.m_txtBase, 1, 0);
            this.m_tlpLookUp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tlpLookUp.Location = new System.Drawing.Point(0, 0);
            this.m_tlpLookUp.Margin = new System.Windows.Forms.Padding(0);
            this.m_tlpLookUp.Name = "m_tlpLookUp";
            this.m_tlpLookUp.RowCount = 1;
            this.m_tlpLookUp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpLookUp.Size = new System.Drawing.Size(74, 20);
            this.m_tlpLookUp.TabIndex = 9;
            // 
            // BaseLookUpEditor
            //            
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;            
            this.Controls.Add(this.m_tlpLookUp);
            this.Name = "BaseLookUpEditor";
            this.Size = new System.Drawing.Size(74, 20);
            this.Leave += new System.EventHandler(this.BaseLookUpEditor_Leave);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbArrow)).EndInit();
            this.m_tlpLookUp.ResumeLayout(false);
            this.m_tlpLookUp.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtBase;
        private Fensanix.Foundation.WinGui.PictureBox m_pbArrow;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnLookUp;
        private System.Windows.Forms.TableLayoutPanel m_tlpLookUp;
    }
}
