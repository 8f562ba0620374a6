/*
 * Lists paper sizes in a read-only grid and edits one size's code and name in text boxes, plugging
 * into the base list control through overridden hooks. LoadBOs fetches every size through the
 * provider into BindingListBO. Grid selection goes to the base handler, LoadDetailsBO fills the
 * text boxes from a chosen size, and CopyInputData writes them back. A saved size's code is fixed,
 * and changing it throws.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using FensanixErrors = Fensanix.Foundation.Data.Sbo.FensanixErrors;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    /// <summary>
    /// Shows paper sizes in a read-only grid and edits the selected size's code and name in the
    /// text boxes below it.
    /// </summary>
    public class PaperSizesControl : BaseListUserControl
    {
        private System.ComponentModel.IContainer components;
        private Fensanix.Foundation.WinGui.Sbo.DataGridView m_grdBOs;
        private System.Windows.Forms.DataGridViewTextBoxColumn codeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtName;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtCode;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblCode;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblName;
        /// <summary>
        /// Passed into the error built when CopyInputData sees a saved code being changed.
        /// </summary>
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public PaperSizesControl()
        {
            // Creates the grid, text boxes and labels and binds the grid to m_bindingSourceBO.
            this.InitializeComponent();
            this.BusinessObjectType = typeof(TordeniaPageSize);
        }

        private void m_grdBOs_SelectionChanged(object sender, EventArgs e)
        {
            // Grid selection goes to the shared base handler unchanged.
            base.GridSelectionChanged(sender, e);
        }

        protected override void LoadBOs(TordeniaDbConnection connection)
        {
            TordeniaPageSizeProvider pageSizesProvider = new TordeniaPageSizeProvider(connection);
            Collection<TordeniaPageSize> pageSizes = pageSizesProvider.GetAllPageSizes();

            // The BindingList wraps the fetched collection so the bound grid is told when sizes
            // are added or removed.
            BindingListBO = new BindingList<TordeniaPageSize>(pageSizes);
        }

        protected override void LoadDetailsBO(SboBusinessObject bo)
        {
            // bo must be a TordeniaPageSize; the as-cast gives null for any other type.
            TordeniaPageSize pageSize = bo as TordeniaPageSize;
            this.m_txtCode.Text = pageSize.Code;
            this.m_txtName.Text = pageSize.Name;
        }

        protected override void RefreshGrid()
        {
            // Repaints the grid so edits made through the text boxes show in its rows.
            this.m_grdBOs.Refresh();
        }

        /// <summary>
        /// Copies the text box values into bo and returns true when they are accepted. bo must be a
        /// TordeniaPageSize.
        /// </summary>
        protected override bool CopyInputData(SboBusinessObject bo)
        {
            TordeniaPageSize pageSize = bo as TordeniaPageSize;

            // A null or empty Code marks a size not yet saved, so the typed code is taken as is,
            // up to the 8 characters the text box allows.
            if (String.IsNullOrEmpty(pageSize.Code))
            {
                pageSize.Code = this.m_txtCode.Text;
            }
            else
            {
                // A saved size keeps its code. Differing text throws rather than returning false,
                // so nothing is copied, not even Name.
                if (pageSize.Code != this.m_txtCode.Text)
                {
                    throw new FensanixException(FensanixErrors.CodeValueUserTableMasterDataChanged(s_log, bo.GetType().ToString(), pageSize.Code, this.m_txtCode.Text));
                }
            }

            // For a saved size this writes back the same code, since any difference already threw
            // at the check above.
            pageSize.Code = this.m_txtCode.Text;
            pageSize.Name = this.m_txtName.Text;

            // No path returns false; a rejected code is reported only by the exception.
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // components is private and never assigned in this class, so it stays null and only
            // the base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// AutoGenerateColumns is off, so the grid shows only the Code and Name columns bound by
        /// DataPropertyName. Editing happens only in the text boxes, which cap Code at 8 characters
        /// and Name at 100.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_grdBOs = new Fensanix.Foundation.WinGui.Sbo.DataGridView();
            this.codeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_txtName = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_txtCode = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblCode = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblName = new Fensanix.Foundation.WinGui.Sbo.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceBO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdBOs)).BeginInit();
            this.SuspendLayout();
            // 
            // m_bindingSourceBO
            // 
            this.m_bindingSourceBO.DataSource = typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaPageSize);
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.TabIndex = 5;
            // 
            // m_btnUpdate
            // 
            this.m_btnUpdate.TabIndex = 6;
            // 
            // m_btnDelete
            // 
            this.m_btnDelete.TabIndex = 7;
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
            this.nameDataGridViewTextBoxColumn});
            this.m_grdBOs.DataSource = this.m_bindingSourceBO;
            this.m_grdBOs.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.m_grdBOs.LocalizationKey = "Logex.AddOn.PageSizesControl.GridBOs";
            this.m_grdBOs.Location = new System.Drawing.Point(0, 0);
            this.m_grdBOs.MultiSelect = false;
            this.m_grdBOs.Name = "m_grdBOs";
            this.m_grdBOs.ReadOnly = true;
            this.m_grdBOs.RowTemplate.ReadOnly = true;
            this.m_grdBOs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_grdBOs.Size = new System.Drawing.Size(503, 144);
            this.m_grdBOs.TabIndex = 0;
            this.m_grdBOs.SelectionChanged += new System.EventHandler(this.m_grdBOs_SelectionChanged);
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
            // m_txtName
            // 
            this.m_txtName.AcceptsReturn = true;
            this.m_txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtName.BackColor = System.Drawing.Color.White;
            this.m_txtName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtName.Location = new System.Drawing.Point(100, 169);
            this.m_txtName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtName.MaxLength = 100;
            this.m_txtName.Name = "m_txtName";
            this.m_txtName.Size = new System.Drawing.Size(297, 20);
            this.m_txtName.TabIndex = 4;
            // 
            // m_txtCode
            // 
            this.m_txtCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtCode.BackColor = System.Drawing.Color.White;
            this.m_txtCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtCode.Location = new System.Drawing.Point(100, 147);
            this.m_txtCode.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtCode.MaxLength = 8;
            this.m_txtCode.Name = "m_txtCode";
            this.m_txtCode.Size = new System.Drawing.Size(297, 20);
            this.m_txtCode.TabIndex = 2;
            // 
            // m_lblCode
            // 
            this.m_lblCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblCode.LocalizationKey = "Logex.AddOn.PageSizesControl.LblCode";
            this.m_lblCode.Location = new System.Drawing.Point(0, 147);
            this.m_lblCode.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblCode.Name = "m_lblCode";
            this.m_lblCode.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblCode.Size = new System.Drawing.Size(100, 20);
            this.m_lblCode.TabIndex = 1;
            this.m_lblCode.Text = "Code";
            this.m_lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblName
            // 
            this.m_lblName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblName.LocalizationKey = "Logex.AddOn.PageSizesControl.LblName";
            this.m_lblName.Location = new System.Drawing.Point(0, 169);
            this.m_lblName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblName.Name = "m_lblName";
            this.m_lblName.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblName.Size = new System.Drawing.Size(100, 20);
            this.m_lblName.TabIndex = 3;
            this.m_lblName.Text = "Name";
            this.m_lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PaperSizesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_txtName);
            this.Controls.Add(this.m_txtCode);
            this.Controls.Add(this.m_lblCode);
            this.Controls.Add(this.m_lblName);
            this.Controls.Add(this.m_grdBOs);
            this.Name = "PaperSizesControl";
            this.Controls.SetChildIndex(this.m_btnDelete, 0);
            this.Controls.SetChildIndex(this.m_btnUpdate, 0);
            this.Controls.SetChildIndex(this.m_btnAdd, 0);
            this.Controls.SetChildIndex(this.m_grdBOs, 0);
            this.Controls.SetChildIndex(this.m_lblName, 0);
            this.Controls.SetChildIndex(this.m_lblCode, 0);
            this.Controls.SetChildIndex(this.m_txtCode, 0);
            this.Controls.SetChildIndex(this.m_txtName, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceBO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdBOs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
