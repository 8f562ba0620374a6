namespace Fensanix.Sbo.Logex.Gui.Controls.ProductionClient
{
    using System.Collections.Generic;
    using System.Transactions;
    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Foundation.Globalization;
    using Fensanix.Foundation.SboGui.Controls;
    using Fensanix.Foundation.SboGui.Forms;
    using Fensanix.Foundation.WinGui;
    using Fensanix.Foundation.WinGui.Sbo;
    using Fensanix.Sbo.Logex.Data;
    using Fensanix.Sbo.Logex.Data.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.DataObjects;
    using Fensanix.Sbo.Logex.Data.Providers;

    partial class MultiProductionLineConsumeInputStop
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
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            m_btnCancel = new global::Fensanix.Foundation.WinGui.Sbo.Button();
            m_gbLinedUpIngredients = new global::Fensanix.Foundation.WinGui.Sbo.GroupBox();
            m_grdLinedUpItems = new global::Fensanix.Foundation.WinGui.Sbo.DataGridView();
            m_linedUpItemsBindingSource = new System.Windows.Forms.BindingSource(components);
            m_gbIngredients = new global::Fensanix.Foundation.WinGui.Sbo.GroupBox();
            m_grdPickingItems = new global::Fensanix.Foundation.WinGui.Sbo.DataGridView();
            m_pickingItemsBindingSource = new System.Windows.Forms.BindingSource(components);
            m_gbActiveProdOrders = new global::Fensanix.Foundation.WinGui.Sbo.GroupBox();
            m_grdProdOrders = new global::Fensanix.Foundation.WinGui.Sbo.DataGridView();
            m_tordeniaProductionOrdersViewBindingSource = new System.Windows.Forms.BindingSource(components);
            m_btnStop = new global::Fensanix.Foundation.WinGui.Sbo.Button();
            m_grdLinedUpItems_ItemCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdLinedUpItems_ItemDescr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdLinedUpItems_QtyTheoreticalStr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdLinedUpItems_QtyConsumedStr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdLinedUpItems_QtyUom2ConsumedStr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdLinedUpItems_QtyRestStr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdLinedUpItems_StorLoc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdPickingItems_ItemCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdPickingItems_ItemDescr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdPickingItems_QtyTheoreticalStr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdPickingItems_QtyConsumedStr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdPickingItems_QtyUom2ConsumedStr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdPickingItems_SerialNumbers = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdProdOrders_ProdLineCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdProdOrders_ProdLineName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdProdOrders_LinkArrow = new System.Windows.Forms.DataGridViewImageColumn();
            m_grdProdOrders_ProdOrderDocEntry = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdProdOrders_ProdOrderDocNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdProdOrders_ItemCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdProdOrders_ItemDescr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdProdOrders_QtyDone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdProdOrders_QtyPlanned = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdProdOrders_UomDecimals = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdProdOrders_Uom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            m_grdProdOrders_Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel1.SuspendLayout();
            this.m_gbLinedUpIngredients.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdLinedUpItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_linedUpItemsBindingSource)).BeginInit();
            this.m_gbIngredients.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdPickingItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pickingItemsBindingSource)).BeginInit();
            this.m_gbActiveProdOrders.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdProdOrders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tordeniaProductionOrdersViewBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.m_btnCancel, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_gbLinedUpIngredients, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_gbIngredients, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_gbActiveProdOrders, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_btnStop, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(789, 522);
            this.tableLayoutPanel1.TabIndex = 13;
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_btnCancel.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnCancel.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnCancel.Image = null;
            this.m_btnCancel.LocalizationKey = "Logex.AddOn.ProductionLineStop.BtnCancel";
            this.m_btnCancel.Location = new System.Drawing.Point(581, 480);
            this.m_btnCancel.Margin = new System.Windows.Forms.Padding(8);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(200, 34);
            this.m_btnCancel.TabIndex = 16;
            this.m_btnCancel.Text = "Annuleren";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_gbLinedUpIngredients
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.m_gbLinedUpIngredients, 2);
            this.m_gbLinedUpIngredients.Controls.Add(this.m_grdLinedUpItems);
            this.m_gbLinedUpIngredients.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gbLinedUpIngredients.LocalizationKey = "Logex.AddOn.ProductionLineStop.GbLineUpIngredients";
            this.m_gbLinedUpIngredients.Location = new System.Drawing.Point(8, 330);
            this.m_gbLinedUpIngredients.Margin = new System.Windows.Forms.Padding(8);
            this.m_gbLinedUpIngredients.Name = "m_gbLinedUpIngredients";
            this.m_gbLinedUpIngredients.Padding = new System.Windows.Forms.Padding(8);
            this.m_gbLinedUpIngredients.Size = new System.Drawing.Size(773, 134);
            this.m_gbLinedUpIngredients.TabIndex = 13;
            this.m_gbLinedUpIngredients.TabStop = false;
            this.m_gbLinedUpIngredients.Text = "Grondstoffen (opgelijnd) voor alle lijnen";
            // 
            // m_grdLinedUpItems
            // 
            this.m_grdLinedUpItems.AllowUserToAddRows = false;
            this.m_grdLinedUpItems.AllowUserToDeleteRows = false;
            this.m_grdLinedUpItems.AllowUserToResizeRows = false;
            this.m_grdLinedUpItems.AutoGenerateColumns = false;
            this.m_grdLinedUpItems.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdLinedUpItems.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_grdLinedUpItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_grdLinedUpItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_grdLinedUpItems_ItemCode,
            this.m_grdLinedUpItems_ItemDescr,
            this.m_grdLinedUpItems_QtyTheoreticalStr,
            this.m_grdLinedUpItems_QtyConsumedStr,
            this.m_grdLinedUpItems_QtyUom2ConsumedStr,
            this.m_grdLinedUpItems_QtyRestStr,
            this.m_grdLinedUpItems_StorLoc});
            this.m_grdLinedUpItems.DataSource = this.m_linedUpItemsBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(221)))), ((int)(((byte)(130)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_grdLinedUpItems.DefaultCellStyle = dataGridViewCellStyle2;
            this.m_grdLinedUpItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_grdLinedUpItems.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_grdLinedUpItems.LocalizationKey = "Logex.MultiProductionLineConsumeInputStop.GrdLinedUpItems";
            this.m_grdLinedUpItems.Location = new System.Drawing.Point(8, 21);
            this.m_grdLinedUpItems.MultiSelect = false;
            this.m_grdLinedUpItems.Name = "m_grdLinedUpItems";
            this.m_grdLinedUpItems.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(209)))), ((int)(((byte)(214)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdLinedUpItems.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.m_grdLinedUpItems.RowHeadersVisible = false;
            this.m_grdLinedUpItems.RowHeadersWidth = 20;
            this.m_grdLinedUpItems.Size = new System.Drawing.Size(757, 105);
            this.m_grdLinedUpItems.TabIndex = 0;
            this.m_grdLinedUpItems.UseBackColorOfColumn = false;
            this.m_grdLinedUpItems.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_grdLinedUpItems_CellEnter);
            this.m_grdLinedUpItems.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.m_grdLinedUpItems_CellFormatting);
            this.m_grdLinedUpItems.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.m_grdLinedUpItems_CellParsing);
            this.m_grdLinedUpItems.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.m_grdLinedUpItems_CellBeginEdit);
            this.m_grdLinedUpItems.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_grdLinedUpItems_CellValueChanged);
            // 
            // m_grdLinedUpItems_ItemCode
            // 
            this.m_grdLinedUpItems_ItemCode.DataPropertyName = "ItemCode";
            this.m_grdLinedUpItems_ItemCode.HeaderText = "ItemCode";
            this.m_grdLinedUpItems_ItemCode.Name = "m_grdLinedUpItems_ItemCode";
            this.m_grdLinedUpItems_ItemCode.ReadOnly = true;
            // 
            // m_grdLinedUpItems_ItemDescr
            // 
            this.m_grdLinedUpItems_ItemDescr.DataPropertyName = "ItemDescr";
            this.m_grdLinedUpItems_ItemDescr.HeaderText = "ItemDescr";
            this.m_grdLinedUpItems_ItemDescr.Name = "m_grdLinedUpItems_ItemDescr";
            this.m_grdLinedUpItems_ItemDescr.ReadOnly = true;
            // 
            // m_grdLinedUpItems_QtyTheoreticalStr
            // 
            this.m_grdLinedUpItems_QtyTheoreticalStr.DataPropertyName = "QtyTheoreticalStr";
            this.m_grdLinedUpItems_QtyTheoreticalStr.HeaderText = "QtyTheoreticalStr";
            this.m_grdLinedUpItems_QtyTheoreticalStr.Name = "m_grdLinedUpItems_QtyTheoreticalStr";
            this.m_grdLinedUpItems_QtyTheoreticalStr.ReadOnly = true;
            // 
            // m_grdLinedUpItems_QtyConsumedStr
            // 
            this.m_grdLinedUpItems_QtyConsumedStr.DataPropertyName = "QtyConsumedStr";
            this.m_grdLinedUpItems_QtyConsumedStr.HeaderText = "QtyConsumedStr";
            this.m_grdLinedUpItems_QtyConsumedStr.Name = "m_grdLinedUpItems_QtyConsumedStr";
            // 
            // m_grdLinedUpItems_QtyUom2ConsumedStr
            // 
            this.m_grdLinedUpItems_QtyUom2ConsumedStr.DataPropertyName = "QtyUom2ConsumedStr";
            this.m_grdLinedUpItems_QtyUom2ConsumedStr.HeaderText = "QtyUom2ConsumedStr";
            this.m_grdLinedUpItems_QtyUom2ConsumedStr.Name = "m_grdLinedUpItems_QtyUom2ConsumedStr";
            this.m_grdLinedUpItems_QtyUom2ConsumedStr.ReadOnly = true;
            // 
            // m_grdLinedUpItems_QtyRestStr
            // 
            this.m_grdLinedUpItems_QtyRestStr.DataPropertyName = "QtyRestStr";
            this.m_grdLinedUpItems_QtyRestStr.HeaderText = "QtyRestStr";
            this.m_grdLinedUpItems_QtyRestStr.Name = "m_grdLinedUpItems_QtyRestStr";
            // 
            // m_grdLinedUpItems_StorLoc
            // 
            this.m_grdLinedUpItems_StorLoc.DataPropertyName = "StorLoc";
            this.m_grdLinedUpItems_StorLoc.HeaderText = "StorLoc";
            this.m_grdLinedUpItems_StorLoc.Name = "m_grdLinedUpItems_StorLoc";
            this.m_grdLinedUpItems_StorLoc.ReadOnly = true;
            // 
            // m_gbIngredients
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.m_gbIngredients, 2);
            this.m_gbIngredients.Controls.Add(this.m_grdPickingItems);
            this.m_gbIngredients.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gbIngredients.LocalizationKey = "Logex.AddOn.ProductionLineStop.GbIngredients";
            this.m_gbIngredients.Location = new System.Drawing.Point(8, 158);
            this.m_gbIngredients.Margin = new System.Windows.Forms.Padding(8);
            this.m_gbIngredients.Name = "m_gbIngredients";
            this.m_gbIngredients.Padding = new System.Windows.Forms.Padding(8);
            this.m_gbIngredients.Size = new System.Drawing.Size(773, 156);
            this.m_gbIngredients.TabIndex = 12;
            this.m_gbIngredients.TabStop = false;
            this.m_gbIngredients.Text = "Grondstoffen (niet opgelijnd)";
            // 
            // m_grdPickingItems
            // 
            this.m_grdPickingItems.AllowUserToAddRows = false;
            this.m_grdPickingItems.AllowUserToDeleteRows = false;
            this.m_grdPickingItems.AllowUserToResizeRows = false;
            this.m_grdPickingItems.AutoGenerateColumns = false;
            this.m_grdPickingItems.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdPickingItems.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.m_grdPickingItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_grdPickingItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_grdPickingItems_ItemCode,
            this.m_grdPickingItems_ItemDescr,
            this.m_grdPickingItems_QtyTheoreticalStr,
            this.m_grdPickingItems_QtyConsumedStr,
            this.m_grdPickingItems_QtyUom2ConsumedStr,
            this.m_grdPickingItems_SerialNumbers});
            this.m_grdPickingItems.DataSource = this.m_pickingItemsBindingSource;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(221)))), ((int)(((byte)(130)))));
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_grdPickingItems.DefaultCellStyle = dataGridViewCellStyle5;
            this.m_grdPickingItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_grdPickingItems.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_grdPickingItems.LocalizationKey = "Logex.MultiProductionLineConsumeInputStop.GrdPickingItems";
            this.m_grdPickingItems.Location = new System.Drawing.Point(8, 21);
            this.m_grdPickingItems.Margin = new System.Windows.Forms.Padding(8);
            this.m_grdPickingItems.MultiSelect = false;
            this.m_grdPickingItems.Name = "m_grdPickingItems";
            this.m_grdPickingItems.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(209)))), ((int)(((byte)(214)))));
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdPickingItems.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.m_grdPickingItems.RowHeadersVisible = false;
            this.m_grdPickingItems.RowHeadersWidth = 20;
            this.m_grdPickingItems.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_grdPickingItems.Size = new System.Drawing.Size(757, 127);
            this.m_grdPickingItems.TabIndex = 0;
            this.m_grdPickingItems.UseBackColorOfColumn = false;
            this.m_grdPickingItems.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_grdPickingItems_CellClick);
            this.m_grdPickingItems.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.m_grdPickingItems_CellFormatting);
            // 
            // m_grdPickingItems_ItemCode
            // 
            this.m_grdPickingItems_ItemCode.DataPropertyName = "ItemCode";
            this.m_grdPickingItems_ItemCode.HeaderText = "ItemCode";
            this.m_grdPickingItems_ItemCode.Name = "m_grdPickingItems_ItemCode";
            this.m_grdPickingItems_ItemCode.ReadOnly = true;
            this.m_grdPickingItems_ItemCode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // m_grdPickingItems_ItemDescr
            // 
            this.m_grdPickingItems_ItemDescr.DataPropertyName = "ItemDescr";
            this.m_grdPickingItems_ItemDescr.HeaderText = "ItemDescr";
            this.m_grdPickingItems_ItemDescr.Name = "m_grdPickingItems_ItemDescr";
            this.m_grdPickingItems_ItemDescr.ReadOnly = true;
            this.m_grdPickingItems_ItemDescr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // m_grdPickingItems_QtyTheoreticalStr
            // 
            this.m_grdPickingItems_QtyTheoreticalStr.DataPropertyName = "QtyTheoreticalStr";
            this.m_grdPickingItems_QtyTheoreticalStr.HeaderText = "QtyTheoreticalStr";
            this.m_grdPickingItems_QtyTheoreticalStr.Name = "m_grdPickingItems_QtyTheoreticalStr";
            this.m_grdPickingItems_QtyTheoreticalStr.ReadOnly = true;
            this.m_grdPickingItems_QtyTheoreticalStr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // m_grdPickingItems_QtyConsumedStr
            // 
            this.m_grdPickingItems_QtyConsumedStr.DataPropertyName = "QtyConsumedStr";
            this.m_grdPickingItems_QtyConsumedStr.HeaderText = "QtyConsumedStr";
            this.m_grdPickingItems_QtyConsumedStr.Name = "m_grdPickingItems_QtyConsumedStr";
            this.m_grdPickingItems_QtyConsumedStr.ReadOnly = true;
            this.m_grdPickingItems_QtyConsumedStr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // m_grdPickingItems_QtyUom2ConsumedStr
            // 
            this.m_grdPickingItems_QtyUom2ConsumedStr.DataPropertyName = "QtyUom2ConsumedStr";
            this.m_grdPickingItems_QtyUom2ConsumedStr.HeaderText = "QtyUom2ConsumedStr";
            this.m_grdPickingItems_QtyUom2ConsumedStr.Name = "m_grdPickingItems_QtyUom2ConsumedStr";
            this.m_grdPickingItems_QtyUom2ConsumedStr.ReadOnly = true;
            this.m_grdPickingItems_QtyUom2ConsumedStr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // m_grdPickingItems_SerialNumbers
            // 
            this.m_grdPickingItems_SerialNumbers.HeaderText = "SerialNumbers";
            this.m_grdPickingItems_SerialNumbers.MaxInputLength = 10;
            this.m_grdPickingItems_SerialNumbers.Name = "m_grdPickingItems_SerialNumbers";
            this.m_grdPickingItems_SerialNumbers.ReadOnly = true;
            this.m_grdPickingItems_SerialNumbers.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // m_gbActiveProdOrders
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.m_gbActiveProdOrders, 2);
            this.m_gbActiveProdOrders.Controls.Add(this.m_grdProdOrders);
            this.m_gbActiveProdOrders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gbActiveProdOrders.LocalizationKey = "Logex.AddOn.ProductionLineStop.ActiveProdOrders";
            this.m_gbActiveProdOrders.Location = new System.Drawing.Point(8, 8);
            this.m_gbActiveProdOrders.Margin = new System.Windows.Forms.Padding(8);
            this.m_gbActiveProdOrders.Name = "m_gbActiveProdOrders";
            this.m_gbActiveProdOrders.Padding = new System.Windows.Forms.Padding(8);
            this.m_gbActiveProdOrders.Size = new System.Drawing.Size(773, 134);
            this.m_gbActiveProdOrders.TabIndex = 14;
            this.m_gbActiveProdOrders.TabStop = false;
            this.m_gbActiveProdOrders.Text = "Actieve productieorders";
            // 
            // m_grdProdOrders
            // 
            this.m_grdProdOrders.AllowUserToAddRows = false;
            this.m_grdProdOrders.AllowUserToDeleteRows = false;
            this.m_grdProdOrders.AllowUserToResizeRows = false;
            this.m_grdProdOrders.AutoGenerateColumns = false;
            this.m_grdProdOrders.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdProdOrders.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.m_grdProdOrders.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_grdProdOrders.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_grdProdOrders_ProdLineCode,
            this.m_grdProdOrders_ProdLineName,
            this.m_grdProdOrders_LinkArrow,
            this.m_grdProdOrders_ProdOrderDocEntry,
            this.m_grdProdOrders_ProdOrderDocNum,
            this.m_grdProdOrders_ItemCode,
            this.m_grdProdOrders_ItemDescr,
            this.m_grdProdOrders_QtyDone,
            this.m_grdProdOrders_QtyPlanned,
            this.m_grdProdOrders_UomDecimals,
            this.m_grdProdOrders_Uom,
            this.m_grdProdOrders_Type});
            this.m_grdProdOrders.DataSource = this.m_tordeniaProductionOrdersViewBindingSource;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(221)))), ((int)(((byte)(130)))));
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_grdProdOrders.DefaultCellStyle = dataGridViewCellStyle8;
            this.m_grdProdOrders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_grdProdOrders.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_grdProdOrders.LocalizationKey = "Logex.MultiProductionLineConsumeInputStop.GrdProdOrders";
            this.m_grdProdOrders.Location = new System.Drawing.Point(8, 21);
            this.m_grdProdOrders.MultiSelect = false;
            this.m_grdProdOrders.Name = "m_grdProdOrders";
            this.m_grdProdOrders.ReadOnly = true;
            this.m_grdProdOrders.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(209)))), ((int)(((byte)(214)))));
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdProdOrders.RowHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.m_grdProdOrders.RowHeadersVisible = false;
            this.m_grdProdOrders.RowHeadersWidth = 20;
            this.m_grdProdOrders.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_grdProdOrders.Size = new System.Drawing.Size(757, 105);
            this.m_grdProdOrders.TabIndex = 7;
            this.m_grdProdOrders.UseBackColorOfColumn = false;
            this.m_grdProdOrders.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_grdProdOrders_CellContentClick);
            this.m_grdProdOrders.SelectionChanged += new System.EventHandler(this.m_grdProdOrders_SelectionChanged);
            // 
            // m_grdProdOrders_ProdLineCode
            // 
            this.m_grdProdOrders_ProdLineCode.DataPropertyName = "ProdLineCode";
            this.m_grdProdOrders_ProdLineCode.HeaderText = "ProdLineCode";
            this.m_grdProdOrders_ProdLineCode.Name = "m_grdProdOrders_ProdLineCode";
            this.m_grdProdOrders_ProdLineCode.ReadOnly = true;
            this.m_grdProdOrders_ProdLineCode.Visible = false;
            // 
            // m_grdProdOrders_ProdLineName
            // 
            this.m_grdProdOrders_ProdLineName.DataPropertyName = "ProdLineName";
            this.m_grdProdOrders_ProdLineName.HeaderText = "ProdLineName";
            this.m_grdProdOrders_ProdLineName.Name = "m_grdProdOrders_ProdLineName";
            this.m_grdProdOrders_ProdLineName.ReadOnly = true;
            // 
            // m_grdProdOrders_LinkArrow
            // 
            this.m_grdProdOrders_LinkArrow.HeaderText = "";
            this.m_grdProdOrders_LinkArrow.Image = global::Fensanix.Sbo.Logex.Gui.Properties.Resources.sbo_link_arrow_transparant;
            this.m_grdProdOrders_LinkArrow.Name = "m_grdProdOrders_LinkArrow";
            this.m_grdProdOrders_LinkArrow.ReadOnly = true;
            this.m_grdProdOrders_LinkArrow.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.m_grdProdOrders_LinkArrow.Width = 20;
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
            this.m_grdProdOrders_ItemDescr.Visible = false;
            // 
            // m_grdProdOrders_QtyDone
            // 
            this.m_grdProdOrders_QtyDone.DataPropertyName = "QtyDone";
            this.m_grdProdOrders_QtyDone.HeaderText = "QtyDone";
            this.m_grdProdOrders_QtyDone.Name = "m_grdProdOrders_QtyDone";
            this.m_grdProdOrders_QtyDone.ReadOnly = true;
            // 
            // m_grdProdOrders_QtyPlanned
            // 
            this.m_grdProdOrders_QtyPlanned.DataPropertyName = "QtyPlanned";
            this.m_grdProdOrders_QtyPlanned.HeaderText = "QtyPlanned";
            this.m_grdProdOrders_QtyPlanned.Name = "m_grdProdOrders_QtyPlanned";
            this.m_grdProdOrders_QtyPlanned.ReadOnly = true;
            // 
            // m_grdProdOrders_UomDecimals
            // 
            this.m_grdProdOrders_UomDecimals.DataPropertyName = "UomDecimals";
            this.m_grdProdOrders_UomDecimals.HeaderText = "UomDecimals";
            this.m_grdProdOrders_UomDecimals.Name = "m_grdProdOrders_UomDecimals";
            this.m_grdProdOrders_UomDecimals.ReadOnly = true;
            this.m_grdProdOrders_UomDecimals.Visible = false;
            // 
            // m_grdProdOrders_Uom
            // 
            this.m_grdProdOrders_Uom.DataPropertyName = "Uom";
            this.m_grdProdOrders_Uom.HeaderText = "Uom";
            this.m_grdProdOrders_Uom.Name = "m_grdProdOrders_Uom";
            this.m_grdProdOrders_Uom.ReadOnly = true;
            this.m_grdProdOrders_Uom.Visible = false;
            // 
            // m_grdProdOrders_Type
            // 
            this.m_grdProdOrders_Type.DataPropertyName = "ProdOrderType";
            this.m_grdProdOrders_Type.HeaderText = "ProdOrderType";
            this.m_grdProdOrders_Type.Name = "m_grdProdOrders_Type";
            this.m_grdProdOrders_Type.ReadOnly = true;
            this.m_grdProdOrders_Type.Visible = false;
            // 
            // m_tordeniaProductionOrdersViewBindingSource
            // 
            this.m_tordeniaProductionOrdersViewBindingSource.DataSource = typeof(Fensanix.Sbo.Logex.Data.ViewObjects.TordeniaProductionOrdersView);
            // 
            // m_btnStop
            // 
            this.m_btnStop.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_btnStop.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnStop.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnStop.Image = null;
            this.m_btnStop.LocalizationKey = "Logex.AddOn.ProductionLineStop.BtnStop";
            this.m_btnStop.Location = new System.Drawing.Point(8, 480);
            this.m_btnStop.Margin = new System.Windows.Forms.Padding(8);
            this.m_btnStop.Name = "m_btnStop";
            this.m_btnStop.Size = new System.Drawing.Size(200, 34);
            this.m_btnStop.TabIndex = 15;
            this.m_btnStop.Text = "Stop productie";
            this.m_btnStop.UseVisualStyleBackColor = true;
            this.m_btnStop.Click += new System.EventHandler(this.m_btnStop_Click);
            // 
            // MultiProductionLineConsumeInputStop
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "MultiProductionLineConsumeInputStop";
            this.Size = new System.Drawing.Size(789, 522);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.m_gbLinedUpIngredients.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_grdLinedUpItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_linedUpItemsBindingSource)).EndInit();
            this.m_gbIngredients.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_grdPickingItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pickingItemsBindingSource)).EndInit();
            this.m_gbActiveProdOrders.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_grdProdOrders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tordeniaProductionOrdersViewBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private readonly TordeniaDictionary<string, TordeniaItemInfo> m_listOfItemInfos = new TordeniaDictionary<string, TordeniaItemInfo>();
        private readonly TordeniaDictionary<string, TordeniaDictionary<string, SerialNumberDetails>> m_serialNumbersByRowKey = new TordeniaDictionary<string, TordeniaDictionary<string, SerialNumberDetails>>(System.StringComparer.OrdinalIgnoreCase);
        private TordeniaDictionary<string, double> originalRemainingInventoryQuantitiesByLoc = new TordeniaDictionary<string, double>();
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Fensanix.Foundation.WinGui.Sbo.GroupBox m_gbLinedUpIngredients;
        private Fensanix.Foundation.WinGui.Sbo.DataGridView m_grdLinedUpItems;
        private Fensanix.Foundation.WinGui.Sbo.GroupBox m_gbIngredients;
        private Fensanix.Foundation.WinGui.Sbo.DataGridView m_grdPickingItems;
        private Fensanix.Foundation.WinGui.Sbo.GroupBox m_gbActiveProdOrders;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnCancel;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnStop;
        private Fensanix.Foundation.WinGui.Sbo.DataGridView m_grdProdOrders;
        private System.Windows.Forms.BindingSource m_tordeniaProductionOrdersViewBindingSource;
        private System.Windows.Forms.BindingSource m_pickingItemsBindingSource;
        private System.Windows.Forms.BindingSource m_linedUpItemsBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdProdOrders_ProdLineCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdProdOrders_ProdLineName;
        private System.Windows.Forms.DataGridViewImageColumn m_grdProdOrders_LinkArrow;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdProdOrders_ProdOrderDocEntry;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdProdOrders_ProdOrderDocNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdProdOrders_ItemCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdProdOrders_ItemDescr;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdProdOrders_QtyDone;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdProdOrders_QtyPlanned;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdProdOrders_UomDecimals;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdProdOrders_Uom;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdProdOrders_Type;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdLinedUpItems_ItemCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdLinedUpItems_ItemDescr;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdLinedUpItems_QtyTheoreticalStr;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdLinedUpItems_QtyConsumedStr;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdLinedUpItems_QtyUom2ConsumedStr;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdLinedUpItems_QtyRestStr;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdLinedUpItems_StorLoc;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdPickingItems_ItemCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdPickingItems_ItemDescr;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdPickingItems_QtyTheoreticalStr;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdPickingItems_QtyConsumedStr;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdPickingItems_QtyUom2ConsumedStr;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_grdPickingItems_SerialNumbers;
    }
}
