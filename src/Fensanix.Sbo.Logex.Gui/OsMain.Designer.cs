namespace Fensanix.Sbo.Logex.Gui
{
    public partial class OsMain
    {
        /// <remarks>
        /// Required designer variable.
        /// </remarks>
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

        /// <remarks>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </remarks>
        private void InitializeComponent()
        {
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.txtSearchTreeView = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.btnSearchTreeView = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_osTreeView = new Fensanix.Sbo.Logex.Gui.OseTreeView();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.SuspendLayout();
            this.m_splitContainer.Panel1.Controls.Add(this.txtSearchTreeView);
            this.m_splitContainer.Panel1.Controls.Add(this.btnSearchTreeView);
            this.m_splitContainer.Panel1.Controls.Add(this.m_osTreeView);
            this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainer.Name = "m_splitContainer";
            this.m_splitContainer.SplitterDistance = 220;
            this.m_splitContainer.Size = new System.Drawing.Size(938, 644);
            this.m_splitContainer.TabIndex = 0;
            this.txtSearchTreeView.AcceptsReturn = true;
            this.txtSearchTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtSearchTreeView.BackColor = System.Drawing.Color.White;
            this.txtSearchTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSearchTreeView.Location = new System.Drawing.Point(3, 5);
            this.txtSearchTreeView.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.txtSearchTreeView.Multiline = true;
            this.txtSearchTreeView.Name = "txtSearchTreeView";
            this.txtSearchTreeView.Size = new System.Drawing.Size(139, 20);
            this.txtSearchTreeView.TabIndex = 4;
            this.txtSearchTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearchTreeView_KeyDown);
            this.txtSearchTreeView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearchTreeView_KeyPress);
            this.btnSearchTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearchTreeView.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.btnSearchTreeView.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.btnSearchTreeView.Image = null;
            this.btnSearchTreeView.LocalizationKey = "Logex.AddOn.OsMain.btnSearchTreeView.Text";
            this.btnSearchTreeView.Location = new System.Drawing.Point(144, 5);
            this.btnSearchTreeView.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.btnSearchTreeView.Name = "btnSearchTreeView";
            this.btnSearchTreeView.Size = new System.Drawing.Size(75, 20);
            this.btnSearchTreeView.TabIndex = 3;
            this.btnSearchTreeView.Text = "_Search";
            this.btnSearchTreeView.UseVisualStyleBackColor = true;
            this.btnSearchTreeView.Click += new System.EventHandler(this.btnSearchTreeView_Click);
            this.m_osTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_osTreeView.Location = new System.Drawing.Point(0, 29);
            this.m_osTreeView.Name = "m_osTreeView";
            this.m_osTreeView.Padding = new System.Windows.Forms.Padding(1);
            this.m_osTreeView.Size = new System.Drawing.Size(220, 615);
            this.m_osTreeView.TabIndex = 0;
            this.m_osTreeView.NewOse += new System.EventHandler<Fensanix.Sbo.Logex.Gui.OseNewTreeNodeEventArgs>(this.m_treeView_NewOse);
            this.m_osTreeView.DeleteOse += new System.EventHandler<Fensanix.Sbo.Logex.Gui.OseDeleteTreeNodeEventArgs>(this.m_treeView_DeleteOse);
            this.m_osTreeView.DragDropOse += new System.EventHandler<Fensanix.Sbo.Logex.Gui.OseDragDropTreeNodeEventArgs>(this.m_osTreeView_DragDropOse);
            this.m_osTreeView.BeforeOseSelected += new System.EventHandler<Fensanix.Sbo.Logex.Gui.OseBeforeSelectedTreeNodeEventArgs>(this.m_treeView_BeforeOseSelected);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_splitContainer);
            this.Name = "OsMain";
            this.Size = new System.Drawing.Size(938, 644);
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
            this.m_splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SplitContainer m_splitContainer;
        private OseTreeView m_osTreeView;
        private Foundation.WinGui.Sbo.TextBox txtSearchTreeView;
        private Foundation.WinGui.Sbo.Button btnSearchTreeView;
    }
}
