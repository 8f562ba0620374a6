namespace Fensanix.Sbo.Logex.Gui.Controls
{
    partial class RouteEditorControl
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_lblTitle = new Fensanix.Foundation.WinGui.Label();
            this.m_lblDesignation = new Fensanix.Foundation.WinGui.Label();
            this.m_btnMaximize = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_grdRouteLines = new Fensanix.Foundation.WinGui.Sbo.DataGridView();
            this.m_tordeniaRouteLinesWithDetailsViewBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_btnRefreshRouteLines = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.m_btnRemoveLine = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_buttonMoveToBottom = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_buttonMoveOneDown = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnMoveOneUp = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnMoveToTop = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_cscRoute = new ContainerStatusControl();
            this.m_grdRouteLines_Link = new System.Windows.Forms.DataGridViewImageColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdRouteLines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tordeniaRouteLinesWithDetailsViewBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblTitle
            // 
            this.m_lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblTitle.LocalizationKey = null;
            this.m_lblTitle.Location = new System.Drawing.Point(32, 3);
            this.m_lblTitle.Margin = new System.Windows.Forms.Padding(3);
            this.m_lblTitle.Name = "m_lblTitle";
            this.m_lblTitle.Size = new System.Drawing.Size(331, 24);
            this.m_lblTitle.TabIndex = 16;
            this.m_lblTitle.Text = "Detail X : ...";
            this.m_lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblDesignation
            // 
            this.m_lblDesignation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_lblDesignation.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblDesignation.LocalizationKey = null;
            this.m_lblDesignation.Location = new System.Drawing.Point(3, 3);
            this.m_lblDesignation.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblDesignation.Name = "m_lblDesignation";
            this.m_lblDesignation.Size = new System.Drawing.Size(24, 24);
            this.m_lblDesignation.TabIndex = 26;
            this.m_lblDesignation.Text = "8";
            this.m_lblDesignation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_btnMaximize
            // 
            this.m_btnMaximize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnMaximize.Bistable = true;
            this.m_btnMaximize.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnMaximize.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnMaximize.Image = null;
            this.m_btnMaximize.LocalizationKey = "Logex.AddOn.RouteEditorControl.BtnMaximize";
            this.m_btnMaximize.Location = new System.Drawing.Point(366, 3);
            this.m_btnMaximize.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnMaximize.Name = "m_btnMaximize";
            this.m_btnMaximize.Size = new System.Drawing.Size(75, 20);
            this.m_btnMaximize.TabIndex = 27;
            this.m_btnMaximize.Text = "_Maximize";
            this.m_btnMaximize.Click += new System.EventHandler(this.m_btnMaximize_Click);
            // 
            // m_grdRouteLines
            // 
            this.m_grdRouteLines.AllowDrop = true;
            this.m_grdRouteLines.AllowUserToAddRows = false;
            this.m_grdRouteLines.AllowUserToDeleteRows = false;
            this.m_grdRouteLines.AllowUserToOrderColumns = true;
            this.m_grdRouteLines.AllowUserToResizeRows = false;
            this.m_grdRouteLines.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grdRouteLines.AutoGenerateColumns = false;
            this.m_grdRouteLines.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.m_grdRouteLines.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdRouteLines.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_grdRouteLines.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_grdRouteLines.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_grdRouteLines_Link});
            this.m_grdRouteLines.DataSource = this.m_tordeniaRouteLinesWithDetailsViewBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(221)))), ((int)(((byte)(130)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_grdRouteLines.DefaultCellStyle = dataGridViewCellStyle2;
            this.m_grdRouteLines.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_grdRouteLines.LocalizationKey = "";
            this.m_grdRouteLines.Location = new System.Drawing.Point(3, 54);
            this.m_grdRouteLines.Name = "m_grdRouteLines";
            this.m_grdRouteLines.ReadOnly = true;
            this.m_grdRouteLines.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(209)))), ((int)(((byte)(214)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdRouteLines.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.m_grdRouteLines.RowHeadersVisible = false;
            this.m_grdRouteLines.RowHeadersWidth = 20;
            this.m_grdRouteLines.RowTemplate.Height = 20;
            this.m_grdRouteLines.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_grdRouteLines.Size = new System.Drawing.Size(553, 344);
            this.m_grdRouteLines.TabIndex = 20;
            this.m_grdRouteLines.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_grdRouteLines_MouseDown);
            this.m_grdRouteLines.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_grdRouteLines_MouseMove);
            this.m_grdRouteLines.DragOver += new System.Windows.Forms.DragEventHandler(this.m_grdRouteLines_DragOver);
            this.m_grdRouteLines.DragLeave += new System.EventHandler(this.m_grdRouteLines_DragLeave);
            this.m_grdRouteLines.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_grdRouteLines_DragDrop);
            this.m_grdRouteLines.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_grdRouteLines_CellContentClick);
            // 
            // m_btnRefreshRouteLines
            // 
            this.m_btnRefreshRouteLines.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnRefreshRouteLines.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnRefreshRouteLines.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnRefreshRouteLines.Image = null;
            this.m_btnRefreshRouteLines.LocalizationKey = "Logex.AddOn.RouteEditorControl.BtnRefresh";
            this.m_btnRefreshRouteLines.Location = new System.Drawing.Point(481, 3);
            this.m_btnRefreshRouteLines.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnRefreshRouteLines.Name = "m_btnRefreshRouteLines";
            this.m_btnRefreshRouteLines.Size = new System.Drawing.Size(75, 20);
            this.m_btnRefreshRouteLines.TabIndex = 17;
            this.m_btnRefreshRouteLines.Text = "_Refresh";
            this.m_btnRefreshRouteLines.Click += new System.EventHandler(this.btnRefreshRouteLines_Click);
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.HeaderText = "->";
            this.dataGridViewImageColumn1.Image = global::Fensanix.Sbo.Logex.Gui.Properties.Resources.sbo_link_arrow;
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewImageColumn1.Width = 30;
            // 
            // m_btnRemoveLine
            // 
            this.m_btnRemoveLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnRemoveLine.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnRemoveLine.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnRemoveLine.Image = global::Fensanix.Sbo.Logex.Gui.Properties.Resources.navigate_minus;
            this.m_btnRemoveLine.LocalizationKey = "Logex.AddOn.RouteEditorControl.BtnRemoveLine";
            this.m_btnRemoveLine.Location = new System.Drawing.Point(559, 372);
            this.m_btnRemoveLine.Margin = new System.Windows.Forms.Padding(0);
            this.m_btnRemoveLine.Name = "m_btnRemoveLine";
            this.m_btnRemoveLine.Size = new System.Drawing.Size(26, 26);
            this.m_btnRemoveLine.TabIndex = 25;
            this.m_btnRemoveLine.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_btnRemoveLine.UseVisualStyleBackColor = true;
            this.m_btnRemoveLine.Click += new System.EventHandler(this.m_btnRemoveLine_Click);
            // 
            // m_buttonMoveToBottom
            // 
            this.m_buttonMoveToBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonMoveToBottom.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_buttonMoveToBottom.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_buttonMoveToBottom.Image = global::Fensanix.Sbo.Logex.Gui.Properties.Resources.navigate_down2;
            this.m_buttonMoveToBottom.LocalizationKey = "Logex.AddOn.RouteEditorControl.BtnMoveToBottom";
            this.m_buttonMoveToBottom.Location = new System.Drawing.Point(559, 135);
            this.m_buttonMoveToBottom.Margin = new System.Windows.Forms.Padding(0);
            this.m_buttonMoveToBottom.Name = "m_buttonMoveToBottom";
            this.m_buttonMoveToBottom.Size = new System.Drawing.Size(26, 26);
            this.m_buttonMoveToBottom.TabIndex = 24;
            this.m_buttonMoveToBottom.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_buttonMoveToBottom.UseVisualStyleBackColor = true;
            this.m_buttonMoveToBottom.Click += new System.EventHandler(this.m_buttonMoveToBottom_Click);
            // 
            // m_buttonMoveOneDown
            // 
            this.m_buttonMoveOneDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonMoveOneDown.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_buttonMoveOneDown.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_buttonMoveOneDown.Image = global::Fensanix.Sbo.Logex.Gui.Properties.Resources.navigate_down;
            this.m_buttonMoveOneDown.LocalizationKey = "Logex.AddOn.RouteEditorControl.BtnMoveOneDown";
            this.m_buttonMoveOneDown.Location = new System.Drawing.Point(559, 109);
            this.m_buttonMoveOneDown.Margin = new System.Windows.Forms.Padding(0);
            this.m_buttonMoveOneDown.Name = "m_buttonMoveOneDown";
            this.m_buttonMoveOneDown.Size = new System.Drawing.Size(26, 26);
            this.m_buttonMoveOneDown.TabIndex = 23;
            this.m_buttonMoveOneDown.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_buttonMoveOneDown.UseVisualStyleBackColor = true;
            this.m_buttonMoveOneDown.Click += new System.EventHandler(this.m_buttonMoveOneDown_Click);
            // 
            // m_btnMoveOneUp
            // 
            this.m_btnMoveOneUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnMoveOneUp.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnMoveOneUp.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnMoveOneUp.Image = global::Fensanix.Sbo.Logex.Gui.Properties.Resources.navigate_up;
            this.m_btnMoveOneUp.LocalizationKey = "Logex.AddOn.RouteEditorControl.BtnMoveOneUp";
            this.m_btnMoveOneUp.Location = new System.Drawing.Point(559, 80);
            this.m_btnMoveOneUp.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnMoveOneUp.Name = "m_btnMoveOneUp";
            this.m_btnMoveOneUp.Size = new System.Drawing.Size(26, 26);
            this.m_btnMoveOneUp.TabIndex = 19;
            this.m_btnMoveOneUp.UseVisualStyleBackColor = true;
            this.m_btnMoveOneUp.Click += new System.EventHandler(this.m_btnMoveOneUp_Click);
            // 
            // m_btnMoveToTop
            // 
            this.m_btnMoveToTop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnMoveToTop.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnMoveToTop.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnMoveToTop.Image = global::Fensanix.Sbo.Logex.Gui.Properties.Resources.navigate_up2;
            this.m_btnMoveToTop.LocalizationKey = "Logex.AddOn.RouteEditorControl.BtnMoveToTop";
            this.m_btnMoveToTop.Location = new System.Drawing.Point(559, 54);
            this.m_btnMoveToTop.Margin = new System.Windows.Forms.Padding(0);
            this.m_btnMoveToTop.Name = "m_btnMoveToTop";
            this.m_btnMoveToTop.Size = new System.Drawing.Size(26, 26);
            this.m_btnMoveToTop.TabIndex = 18;
            this.m_btnMoveToTop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_btnMoveToTop.UseVisualStyleBackColor = true;
            this.m_btnMoveToTop.Click += new System.EventHandler(this.m_btnMoveToTop_Click);
            // 
            // m_cscRoute
            // 
            this.m_cscRoute.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cscRoute.ContainerAllCalculationInfos = null;
            this.m_cscRoute.Location = new System.Drawing.Point(4, 29);
            this.m_cscRoute.Name = "m_cscRoute";
            this.m_cscRoute.ScreenLocalizer = null;
            this.m_cscRoute.Size = new System.Drawing.Size(579, 24);
            this.m_cscRoute.TabIndex = 28;
            this.m_cscRoute.TordeniaShowUserForm += new System.EventHandler<Fensanix.Foundation.SboGui.Forms.SboShowUserFormEventArgs>(this.m_cscRoute_TordeniaShowUserForm);
            // 
            // m_grdRouteLines_Link
            // 
            this.m_grdRouteLines_Link.HeaderText = "->";
            this.m_grdRouteLines_Link.Image = global::Fensanix.Sbo.Logex.Gui.Properties.Resources.sbo_link_arrow_transparant;
            this.m_grdRouteLines_Link.Name = "m_grdRouteLines_Link";
            this.m_grdRouteLines_Link.ReadOnly = true;
            this.m_grdRouteLines_Link.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.m_grdRouteLines_Link.Width = 21;
            // 
            // RouteEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_cscRoute);
            this.Controls.Add(this.m_btnMaximize);
            this.Controls.Add(this.m_lblDesignation);
            this.Controls.Add(this.m_btnRemoveLine);
            this.Controls.Add(this.m_buttonMoveToBottom);
            this.Controls.Add(this.m_buttonMoveOneDown);
            this.Controls.Add(this.m_grdRouteLines);
            this.Controls.Add(this.m_btnMoveOneUp);
            this.Controls.Add(this.m_btnMoveToTop);
            this.Controls.Add(this.m_btnRefreshRouteLines);
            this.Controls.Add(this.m_lblTitle);
            this.Enabled = false;
            this.Name = "RouteEditorControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(588, 401);
            ((System.ComponentModel.ISupportInitialize)(this.m_grdRouteLines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tordeniaRouteLinesWithDetailsViewBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Fensanix.Foundation.WinGui.Sbo.DataGridView m_grdRouteLines;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnMoveOneUp;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnMoveToTop;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnRefreshRouteLines;
        private Fensanix.Foundation.WinGui.Label m_lblTitle;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private Fensanix.Foundation.WinGui.Sbo.Button m_buttonMoveOneDown;
        private Fensanix.Foundation.WinGui.Sbo.Button m_buttonMoveToBottom;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnRemoveLine;
        private System.Windows.Forms.BindingSource m_tordeniaRouteLinesWithDetailsViewBindingSource;
        private Fensanix.Foundation.WinGui.Label m_lblDesignation;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnMaximize;
        private ContainerStatusControl m_cscRoute;
        private System.Windows.Forms.DataGridViewImageColumn m_grdRouteLines_Link;
    }
}
