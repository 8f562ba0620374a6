namespace Fensanix.Sbo.Logex.Gui.Controls.ProductionClient
{
    partial class ProdOrdersControl
    {
        /// <summary>
        ///Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_btnClose = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnProdLineDetails = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnStartProdOrder = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnReleaseProdOrder = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_cmbProductionLine = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblProducionLine = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_grdProdOrders = new Fensanix.Foundation.WinGui.Sbo.DataGridView();
            this.m_tordeniaProductionOrdersBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_dgLinkArrow = new System.Windows.Forms.DataGridViewImageColumn();
            this.m_grdProdOrders_ProdOrderDocEntry = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdProdOrders_ProdOrderDocNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdProdOrders_DueDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdProdOrders_ItemCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdProdOrders_ItemDescr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdProdOrders_QtyToDo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdProdOrders_ProdOrderState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdProdOrders_LocalizedState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_grdProdOrders_ProdLineCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdProdOrders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tordeniaProductionOrdersBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // m_btnClose
            // 
            this.m_btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnClose.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnClose.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnClose.Image = null;
            this.m_btnClose.LocalizationKey = "Logex.AddOn.ProdOrdersControl.BtnClose";
            this.m_btnClose.Location = new System.Drawing.Point(588, 397);
            this.m_btnClose.Margin = new System.Windows.Forms.Padding(8);
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Size = new System.Drawing.Size(120, 23);
            this.m_btnClose.TabIndex = 6;
            this.m_btnClose.Text = "Sluit scherm";
            this.m_btnClose.UseVisualStyleBackColor = true;
            this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
            // 
            // m_btnProdLineDetails
            // 
            this.m_btnProdLineDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnProdLineDetails.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnProdLineDetails.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnProdLineDetails.Image = null;
            this.m_btnProdLineDetails.LocalizationKey = "Logex.AddOn.ProdOrdersControl.BtnProductionLineDetail";
            this.m_btnProdLineDetails.Location = new System.Drawing.Point(284, 397);
            this.m_btnProdLineDetails.Margin = new System.Windows.Forms.Padding(8);
            this.m_btnProdLineDetails.Name = "m_btnProdLineDetails";
            this.m_btnProdLineDetails.Size = new System.Drawing.Size(120, 23);
            this.m_btnProdLineDetails.TabIndex = 5;
            this.m_btnProdLineDetails.Text = "Detail productielijn";
            this.m_btnProdLineDetails.UseVisualStyleBackColor = true;
            this.m_btnProdLineDetails.Click += new System.EventHandler(this.m_btnProdLineDetails_Click);
            // 
            // m_btnStartProdOrder
            // 
            this.m_btnStartProdOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnStartProdOrder.Enabled = false;
            this.m_btnStartProdOrder.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnStartProdOrder.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnStartProdOrder.Image = null;
            this.m_btnStartProdOrder.LocalizationKey = "Logex.AddOn.ProdOrdersControl.BtnStartOrder";
            this.m_btnStartProdOrder.Location = new System.Drawing.Point(148, 397);
            this.m_btnStartProdOrder.Margin = new System.Windows.Forms.Padding(8);
            this.m_btnStartProdOrder.Name = "m_btnStartProdOrder";
            this.m_btnStartProdOrder.Size = new System.Drawing.Size(120, 23);
            this.m_btnStartProdOrder.TabIndex = 4;
            this.m_btnStartProdOrder.Text = "Start productie order";
            this.m_btnStartProdOrder.UseVisualStyleBackColor = true;
            this.m_btnStartProdOrder.Click += new System.EventHandler(this.m_btnStartProdOrder_Click);
            // 
            // m_btnReleaseProdOrder
            // 
            this.m_btnReleaseProdOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnReleaseProdOrder.Enabled = false;
            this.m_btnReleaseProdOrder.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnReleaseProdOrder.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnReleaseProdOrder.Image = null;
            this.m_btnReleaseProdOrder.LocalizationKey = "Logex.AddOn.ProdOrdersControl.BtnReleaseOrder";
            this.m_btnReleaseProdOrder.Location = new System.Drawing.Point(12, 397);
            this.m_btnReleaseProdOrder.Margin = new System.Windows.Forms.Padding(8);
            this.m_btnReleaseProdOrder.Name = "m_btnReleaseProdOrder";
            this.m_btnReleaseProdOrder.Size = new System.Drawing.Size(120, 23);
            this.m_btnReleaseProdOrder.TabIndex = 3;
            this.m_btnReleaseProdOrder.Text = "Order vrijgeven";
            this.m_btnReleaseProdOrder.UseVisualStyleBackColor = true;
            this.m_btnReleaseProdOrder.Click += new System.EventHandler(this.m_btnReleaseProdOrder_Click);
            // 
            // m_cmbProductionLine
            // 
            this.m_cmbProductionLine.BackColor = System.Drawing.Color.White;
            this.m_cmbProductionLine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbProductionLine.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbProductionLine.FormattingEnabled = true;
            this.m_cmbProductionLine.Location = new System.Drawing.Point(116, 12);
            this.m_cmbProductionLine.Margin = new System.Windows.Forms.Padding(0, 8, 8, 8);
            this.m_cmbProductionLine.Name = "m_cmbProductionLine";
            this.m_cmbProductionLine.Size = new System.Drawing.Size(160, 21);
            this.m_cmbProductionLine.TabIndex = 2;
            this.m_cmbProductionLine.SelectionChangeCommitted += new System.EventHandler(this.m_cmbProductionLine_SelectionChangeCommitted);
            // 
            // m_lblProducionLine
            // 
            this.m_lblProducionLine.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblProducionLine.LocalizationKey = "Logex.AddOn.ProdOrdersControl.LblProductionLine";
            this.m_lblProducionLine.Location = new System.Drawing.Point(12, 12);
            this.m_lblProducionLine.Margin = new System.Windows.Forms.Padding(8, 8, 0, 8);
            this.m_lblProducionLine.Name = "m_lblProducionLine";
            this.m_lblProducionLine.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblProducionLine.Size = new System.Drawing.Size(104, 21);
            this.m_lblProducionLine.TabIndex = 1;
            this.m_lblProducionLine.Text = "Productielijn";
            this.m_lblProducionLine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_grdProdOrders
            // 
            this.m_grdProdOrders.AllowUserToAddRows = false;
            this.m_grdProdOrders.AllowUserToDeleteRows = false;
            this.m_grdProdOrders.AllowUserToResizeRows = false;
            this.m_grdProdOrders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grdProdOrders.AutoGenerateColumns = false;
            this.m_grdProdOrders.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_grdProdOrders.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_dgLinkArrow,
            this.m_grdProdOrders_ProdOrderDocEntry,
            this.m_grdProdOrders_ProdOrderDocNum,
            this.m_grdProdOrders_DueDate,
            this.m_grdProdOrders_ItemCode,
            this.m_grdProdOrders_ItemDescr,
            this.m_grdProdOrders_QtyToDo,
            this.m_grdProdOrders_ProdOrderState,
            this.m_grdProdOrders_LocalizedState,
            this.m_grdProdOrders_ProdLineCode});
            this.m_grdProdOrders.DataSource = this.m_tordeniaProductionOrdersBindingSource;
            this.m_grdProdOrders.LocalizationKey = "Logex.ProdOrdersControl.GrdProdOrders";
            this.m_grdProdOrders.Location = new System.Drawing.Point(12, 49);
            this.m_grdProdOrders.Margin = new System.Windows.Forms.Padding(8);
            this.m_grdProdOrders.MultiSelect = false;
            this.m_grdProdOrders.Name = "m_grdProdOrders";
            this.m_grdProdOrders.ReadOnly = true;
            this.m_grdProdOrders.RowHeadersVisible = false;
            this.m_grdProdOrders.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_grdProdOrders.Size = new System.Drawing.Size(696, 332);
            this.m_grdProdOrders.TabIndex = 0;
            this.m_grdProdOrders.SelectionChanged += new System.EventHandler(this.m_grdProdOrders_SelectionChanged);
            this.m_grdProdOrders.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_grdProdOrders_CellContentClick);
            // 
            // m_tordeniaProductionOrdersBindingSource
            // 
            this.m_tordeniaProductionOrdersBindingSource.DataSource = typeof(Fensanix.Sbo.Logex.Data.ViewObjects.TordeniaProductionOrdersView);
            // 
            // m_dgLinkArrow
            // 
            this.m_dgLinkArrow.HeaderText = "";
            this.m_dgLinkArrow.Image = global::Fensanix.Sbo.Logex.Gui.Properties.Resources.sbo_link_arrow_transparant;
            this.m_dgLinkArrow.Name = "m_dgLinkArrow";
            this.m_dgLinkArrow.ReadOnly = true;
            this.m_dgLinkArrow.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.m_dgLinkArrow.Width = 20;
            // 
            // m_grdProdOrders_ProdOrderDocEntry
            // 
            this.m_grdProdOrders_ProdOrderDocEntry.DataPropertyName = "ProdOrderDocEntry";
            this.m_grdProdOrders_ProdOrderDocEntry.HeaderText = "ProdOrderDocEntry";
            this.m_grdProdOrders_ProdOrderDocEntry.Name = "m_grdProdOrders_ProdOrderDocEntry";
            this.m_grdProdOrders_ProdOrderDocEntry.ReadOnly = true;
            this.m_grdProdOrders_ProdOrderDocEntry.Visible = false;
            // 
            // m_grdProdOrders_ProdOrderDocNum
            // 
            this.m_grdProdOrders_ProdOrderDocNum.DataPropertyName = "ProdOrderDocNum";
            this.m_grdProdOrders_ProdOrderDocNum.HeaderText = "ProdOrderDocNum";
            this.m_grdProdOrders_ProdOrderDocNum.Name = "m_grdProdOrders_ProdOrderDocNum";
            this.m_grdProdOrders_ProdOrderDocNum.ReadOnly = true;
            // 
            // m_grdProdOrders_DueDate
            // 
            this.m_grdProdOrders_DueDate.DataPropertyName = "DueDate";
            this.m_grdProdOrders_DueDate.HeaderText = "DueDate";
            this.m_grdProdOrders_DueDate.Name = "m_grdProdOrders_DueDate";
            this.m_grdProdOrders_DueDate.ReadOnly = true;
            // 
            // m_grdProdOrders_ItemCode
            // 
            this.m_grdProdOrders_ItemCode.DataPropertyName = "ItemCode";
            this.m_grdProdOrders_ItemCode.HeaderText = "ItemCode";
            this.m_grdProdOrders_ItemCode.Name = "m_grdProdOrders_ItemCode";
            this.m_grdProdOrders_ItemCode.ReadOnly = true;
            // 
            // m_grdProdOrders_ItemDescr
            // 
            this.m_grdProdOrders_ItemDescr.DataPropertyName = "ItemDescr";
            this.m_grdProdOrders_ItemDescr.HeaderText = "ItemDescr";
            this.m_grdProdOrders_ItemDescr.Name = "m_grdProdOrders_ItemDescr";
            this.m_grdProdOrders_ItemDescr.ReadOnly = true;
            // 
            // m_grdProdOrders_QtyToDo
            // 
            this.m_grdProdOrders_QtyToDo.DataPropertyName = "QtyToDo";
            this.m_grdProdOrders_QtyToDo.HeaderText = "QtyToDo";
            this.m_grdProdOrders_QtyToDo.Name = "m_grdProdOrders_QtyToDo";
            this.m_grdProdOrders_QtyToDo.ReadOnly = true;
            // 
            // m_grdProdOrders_ProdOrderState
            // 
            this.m_grdProdOrders_ProdOrderState.DataPropertyName = "ProdOrderState";
            this.m_grdProdOrders_ProdOrderState.HeaderText = "ProdOrderState";
            this.m_grdProdOrders_ProdOrderState.Name = "m_grdProdOrders_ProdOrderState";
            this.m_grdProdOrders_ProdOrderState.ReadOnly = true;
            this.m_grdProdOrders_ProdOrderState.Visible = false;
            // 
            // m_grdProdOrders_LocalizedState
            // 
            this.m_grdProdOrders_LocalizedState.DataPropertyName = "LocalizedState";
            this.m_grdProdOrders_LocalizedState.HeaderText = "Status";
            this.m_grdProdOrders_LocalizedState.Name = "m_grdProdOrders_LocalizedState";
            this.m_grdProdOrders_LocalizedState.ReadOnly = true;
            // 
            // m_grdProdOrders_ProdLineCode
            // 
            this.m_grdProdOrders_ProdLineCode.DataPropertyName = "ProdLineCode";
            this.m_grdProdOrders_ProdLineCode.HeaderText = "ProdLineCode";
            this.m_grdProdOrders_ProdLineCode.Name = "m_grdProdOrders_ProdLineCode";
            this.m_grdProdOrders_ProdLineCode.ReadOnly = true;
            // 
            // ProdOrdersControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_btnClose);
            this.Controls.Add(this.m_btnProdLineDetails);
            this.Controls.Add(this.m_btnStartProdOrder);
            this.Controls.Add(this.m_btnReleaseProdOrder);
            this.Controls.Add(this.m_cmbProductionLine);
            this.Controls.Add(this.m_lblProducionLine);
            this.Controls.Add(this.m_grdProdOrders);
            this.Name = "ProdOrdersControl";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Size = new System.Drawing.Size(720, 432);
            this.VisibleChanged += new System.EventHandler(this.ProdOrdersControl_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.m_grdProdOrders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tordeniaProductionOrdersBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Foundation.WinGui.Sbo.DataGridView m_grdProdOrders;
        private System.Windows.Forms.BindingSource m_tordeniaProductionOrdersBindingSource;
        private Foundation.WinGui.Sbo.Label m_lblProducionLine;
        private Foundation.WinGui.Sbo.ComboBox m_cmbProductionLine;
        private Foundation.WinGui.Sbo.Button m_btnReleaseProdOrder;
        private Foundation.WinGui.Sbo.Button m_btnStartProdOrder;
        private Foundation.WinGui.Sbo.Button m_btnProdLineDetails;
        private Foundation.WinGui.Sbo.Button m_btnClose;
        private System.Windows.Forms.DataGridViewImageColumn m_dgLinkArrow;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdProdOrders_ProdOrderDocEntry;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdProdOrders_ProdOrderDocNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdProdOrders_DueDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdProdOrders_ItemCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdProdOrders_ItemDescr;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdProdOrders_QtyToDo;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdProdOrders_ProdOrderState;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdProdOrders_LocalizedState;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdProdOrders_ProdLineCode;
    }
}
