/*
 * Shows every 3PL invoicing configuration record in a read-only grid and lets the user edit the
 * selected one's item code and active flag. LoadBOs fills the binding list from the provider.
 * Selecting a row goes through the base class's selection handling, which calls LoadDetailsBO to
 * copy the record into the item lookup and checkbox. CopyInputData writes those two inputs back
 * onto a record. Add and Delete are hidden, so existing records are changed only through the
 * remaining buttons.
 */
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Label = Fensanix.Foundation.WinGui.Sbo.Label;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    public class ThreePLInvoicingControl
        : BaseListUserControl
    {
        #region Construction

        public ThreePLInvoicingControl()
        {
            this.InitializeComponent();
            this.BusinessObjectType = typeof(TordeniaThreePLInvoicingConfig);
            // Setting both Enabled and Visible to false keeps these buttons from being clicked or
            // shown, whatever layout the designer assigned them.
            this.m_btnAdd.Enabled = false;
            this.m_btnAdd.Visible = false;
            this.m_btnDelete.Enabled = false;
            this.m_btnDelete.Visible = false;
        }

        #endregion Construction

        #region Events
        
        private void m_grdBOs_SelectionChanged_1(object sender, EventArgs e)
        {
            // The designer wires the grid's SelectionChanged event here, and the handler simply
            // passes the event to the base class.
            this.GridSelectionChanged(sender, e);
        }
        #endregion

        #region Db methods

        protected override void LoadBOs(TordeniaDbConnection connection)
        {
            // The provider is built on the connection the caller passes in, and every record it
            // returns is wrapped in a BindingList for the grid's binding source.
            Collection<TordeniaThreePLInvoicingConfig> collection = new TordeniaThreePLInvoicingProvider(connection).GetAllThreePLInvoicingItems();
            this.BindingListBO = new BindingList<TordeniaThreePLInvoicingConfig>(collection);
        }

        #endregion

        #region Gui show/collect data methods

        protected override void LoadDetailsBO(SboBusinessObject bo)
        {
            // bo must be a TordeniaThreePLInvoicingConfig; any other type gives null here and the
            // next line throws.
            TordeniaThreePLInvoicingConfig threePLInvoicingConfig = bo as TordeniaThreePLInvoicingConfig;

            // A non-empty code goes through ForceLookup so the editor can show the matching item.
            // A null or empty code is assigned directly and the name is blanked, so no text from
            // the previous row remains.
            if (!String.IsNullOrEmpty(threePLInvoicingConfig.ItemCode))
            {
                this.m_luItem.ForceLookup(threePLInvoicingConfig.ItemCode);
            }
            else
            {
                this.m_luItem.ItemCode = threePLInvoicingConfig.ItemCode;
                this.m_luItem.ItemName = "";
            }

            this.m_cbIsActive.Checked = threePLInvoicingConfig.IsActive;
        }
        
        protected override void RefreshGrid()
        {
            this.m_grdBOs.Refresh();
        }

        /// <summary>
        /// No input is validated, so this always returns true. A bo of any other type makes the
        /// casts yield null and throws.
        /// </summary>
        protected override bool CopyInputData(SboBusinessObject bo)
        {
            bool result = true;            

            (bo as TordeniaThreePLInvoicingConfig).ItemCode = this.m_luItem.ItemCode;
            (bo as TordeniaThreePLInvoicingConfig).IsActive = this.m_cbIsActive.Checked;
           
            return result;
        }

        #endregion


        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblItemCode = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_grdBOs = new Fensanix.Foundation.WinGui.Sbo.DataGridView();
            this.codeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ItemCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsActive = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.m_cbIsActive = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_luItem = new Fensanix.Sbo.Logex.Gui.Controls.LookUp.ItemLookupEditor();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceBO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdBOs)).BeginInit();
            this.SuspendLayout();
            // 
            // m_bindingSourceBO
            // 
            this.m_bindingSourceBO.DataSource = typeof(TordeniaThreePLInvoicingConfig);
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.Location = new System.Drawing.Point(488, 287);
            this.m_btnAdd.TabIndex = 5;
            // 
            // m_btnUpdate
            // 
            this.m_btnUpdate.Location = new System.Drawing.Point(488, 308);
            this.m_btnUpdate.TabIndex = 6;
            // 
            // m_btnDelete
            // 
            this.m_btnDelete.Location = new System.Drawing.Point(488, 329);
            this.m_btnDelete.TabIndex = 7;
            // 
            // m_lblItemCode
            // 
            this.m_lblItemCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblItemCode.LocalizationKey = "Logex.AddOn.3PLInvoicingControl.LblItemCode";
            this.m_lblItemCode.Location = new System.Drawing.Point(0, 287);
            this.m_lblItemCode.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblItemCode.Name = "m_lblItemCode";
            this.m_lblItemCode.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblItemCode.Size = new System.Drawing.Size(100, 20);
            this.m_lblItemCode.TabIndex = 1;
            this.m_lblItemCode.Text = "Item Code";
            this.m_lblItemCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_grdBOs
            // 
            this.m_grdBOs.AllowUserToAddRows = false;
            this.m_grdBOs.AllowUserToOrderColumns = true;
            this.m_grdBOs.AllowUserToResizeColumns = false;
            this.m_grdBOs.AllowUserToResizeRows = false;
            this.m_grdBOs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grdBOs.AutoGenerateColumns = false;
            this.m_grdBOs.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_grdBOs.BackgroundColor = System.Drawing.Color.White;
            this.m_grdBOs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_grdBOs.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.m_grdBOs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_grdBOs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.codeDataGridViewTextBoxColumn,
            this.nameDataGridViewTextBoxColumn,
            this.ItemCode,
            this.IsActive});
            this.m_grdBOs.DataSource = this.m_bindingSourceBO;
            this.m_grdBOs.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.m_grdBOs.LocalizationKey = "Logex.AddOn.3PLInvoicingControl.GridBOs";
            this.m_grdBOs.Location = new System.Drawing.Point(0, 0);
            this.m_grdBOs.MultiSelect = false;
            this.m_grdBOs.Name = "m_grdBOs";
            this.m_grdBOs.ReadOnly = true;
            this.m_grdBOs.RowTemplate.ReadOnly = true;
            this.m_grdBOs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_grdBOs.Size = new System.Drawing.Size(564, 284);
            this.m_grdBOs.TabIndex = 0;
            this.m_grdBOs.SelectionChanged += new System.EventHandler(this.m_grdBOs_SelectionChanged_1);
            // 
            // codeDataGridViewTextBoxColumn
            // 
            this.codeDataGridViewTextBoxColumn.DataPropertyName = "Code";
            this.codeDataGridViewTextBoxColumn.HeaderText = "Code";
            this.codeDataGridViewTextBoxColumn.Name = "codeDataGridViewTextBoxColumn";
            this.codeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // ItemCode
            // 
            this.ItemCode.DataPropertyName = "ItemCode";
            this.ItemCode.HeaderText = "ItemCode";
            this.ItemCode.Name = "ItemCode";
            this.ItemCode.ReadOnly = true;
            // 
            // IsActive
            // 
            this.IsActive.DataPropertyName = "IsActive";
            this.IsActive.HeaderText = "IsActive";
            this.IsActive.Name = "IsActive";
            this.IsActive.ReadOnly = true;
            // 
            // m_cbIsActive
            // 
            this.m_cbIsActive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_cbIsActive.AutoSize = true;
            this.m_cbIsActive.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_cbIsActive.LocalizationKey = "Logex.AddOn.3PLInvoicingControl.CbIsActive";
            this.m_cbIsActive.Location = new System.Drawing.Point(100, 308);
            this.m_cbIsActive.MinimumSize = new System.Drawing.Size(109, 17);
            this.m_cbIsActive.Name = "m_cbIsActive";
            this.m_cbIsActive.Size = new System.Drawing.Size(109, 17);
            this.m_cbIsActive.TabIndex = 8;
            this.m_cbIsActive.Text = "Is Active?";
            this.m_cbIsActive.UseVisualStyleBackColor = true;
            // 
            // m_luItem
            // 
            this.m_luItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_luItem.BackColor = System.Drawing.Color.White;
            this.m_luItem.Description = null;
            this.m_luItem.ExtendedWhereClause = null;
            this.m_luItem.ItemCode = null;
            this.m_luItem.ItemName = null;
            this.m_luItem.Key = null;
            this.m_luItem.LineNum = null;
            this.m_luItem.Location = new System.Drawing.Point(100, 287);
            this.m_luItem.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_luItem.Name = "m_luItem";
            this.m_luItem.ObjType = "4";
            this.m_luItem.OnlyInventoryItems = false;
            this.m_luItem.OnlyPurchaseItems = null;
            this.m_luItem.OnlySalesItems = true;
            this.m_luItem.Size = new System.Drawing.Size(358, 20);
            this.m_luItem.TabIndex = 23;
            // 
            // ThreePLInvoicingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_luItem);
            this.Controls.Add(this.m_cbIsActive);
            this.Controls.Add(this.m_grdBOs);
            this.Controls.Add(this.m_lblItemCode);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ThreePLInvoicingControl";
            this.Size = new System.Drawing.Size(564, 360);
            this.Controls.SetChildIndex(this.m_btnDelete, 0);
            this.Controls.SetChildIndex(this.m_btnUpdate, 0);
            this.Controls.SetChildIndex(this.m_btnAdd, 0);
            this.Controls.SetChildIndex(this.m_lblItemCode, 0);
            this.Controls.SetChildIndex(this.m_grdBOs, 0);
            this.Controls.SetChildIndex(this.m_cbIsActive, 0);
            this.Controls.SetChildIndex(this.m_luItem, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceBO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdBOs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        #endregion

        private System.ComponentModel.IContainer components;
        private Label m_lblItemCode;
        private DataGridView m_grdBOs;
        private CheckBox m_cbIsActive;
        private System.Windows.Forms.DataGridViewTextBoxColumn codeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemCode;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsActive;
        private LookUp.ItemLookupEditor m_luItem;
    }
}
