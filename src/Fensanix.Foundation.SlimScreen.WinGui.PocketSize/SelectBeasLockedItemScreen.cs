/*
 * A pocket-size Windows Forms screen lists locked items from a data set in a grid, narrows the
 * list as the user types into a search box, and sends the chosen row's locking key back through a
 * reply channel. The caller hands over the reply channel and the data set through setters, and
 * OnLoad then binds the first table and focuses the search box. Each text change builds a filtered
 * copy of that table with a DataTable.Select expression. Forward, Back and Refresh each end in a
 * call on the reply channel after PrepareToSendReply, unless selection checks stop the forward
 * step first.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    public class SelectBeasLockedItemScreen : BaseScreen, ISelectBeasLockedItemScreen
    {
        #region Members

        private static readonly ILog s_log =
             LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// The Send methods call this directly, so ReplyChannel must be set before any toolbar
        /// action or Enter key reaches them.
        /// </summary>
        private ISelectBeasLockedItemScreenReply m_replyChannel;
        /// <summary>
        /// Starts with no tables, so OnLoad and the filter handler do nothing until
        /// BeasLockedItemDS replaces it.
        /// </summary>
        private DataSet m_dsBeasLockedItems = new DataSet();

        #endregion

        #region Controls

        private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgBeasLockedItems;
        [ControlCustomizationAttribute("txtSearchFor", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtSearchFor;
        private System.ComponentModel.IContainer components;

        #endregion

        public SelectBeasLockedItemScreen()
        {
            InitializeComponent();

            EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward | ToolBarButtons.RefreshContent);

            // Each grid row is drawn by a BeasLockedItemVisualizer. Every mapping below ties a
            // data set column to a property of that control by name, so renaming either side
            // breaks that field's display.
            DataGridControlRowRenderer controlRenderer = new DataGridControlRowRenderer(typeof(BeasLockedItemVisualizer));

            controlRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.BeasLockedItemDataSet.Columns.LOCKING_KEY.Name, "LockingKey"));
            controlRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.BeasLockedItemDataSet.Columns.BASE_TYPE.Name, "BaseType"));
            controlRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.BeasLockedItemDataSet.Columns.BASE_ENTRY.Name, "BaseEntry"));
            controlRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.BeasLockedItemDataSet.Columns.BASE_LINE.Name, "BaseLine"));
            controlRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.BeasLockedItemDataSet.Columns.RESERVED_QUANTITY.Name, "Quantity"));
            controlRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.BeasLockedItemDataSet.Columns.UOM.Name, "Uom"));
            controlRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.BeasLockedItemDataSet.Columns.CUSTOMER_CODE.Name, "CustomerCode"));
            controlRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.BeasLockedItemDataSet.Columns.CUSTOMER_NAME.Name, "CustomerName"));
            controlRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.BeasLockedItemDataSet.Columns.BATCH_NUMBER.Name, "BatchNumber"));
            controlRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.BeasLockedItemDataSet.Columns.DIST_NUMBER.Name, "DistNumber"));

            m_dgBeasLockedItems.ControlRowRenderer = controlRenderer;

            // Row heights are supplied per row by the handler below rather than taken from the
            // fixed RowHeight.
            m_dgBeasLockedItems.DataGridView.RowHeightInfoNeeded += new DataGridViewRowHeightInfoNeededEventHandler(DataGridView_RowHeightInfoNeeded);
        }

        /// <summary>
        /// A row with a non-empty customer code gets 70 pixels and any other row gets 50, which
        /// matches the designer's RowHeight. A DBNull value is not a string, so the cast gives null
        /// and the row takes 50.
        /// </summary>
        void DataGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
        {
            if (!String.IsNullOrEmpty(m_dgBeasLockedItems.DataGridView[KnownDataSets.BeasLockedItemDataSet.Columns.CUSTOMER_CODE.Name, e.RowIndex].Value as string))
            {
                e.Height = 70;
            }
            else
            {
                e.Height = 50;
            }
        }

        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            // Enter in the search box picks a row only when filtering has left exactly one row and
            // it is selected. In every case the key is marked handled, so the carriage return
            // never reaches the text box.
            if (m_txtSearchFor.Focused && e.KeyChar == '\r')
            {
                if (m_dgBeasLockedItems.DataGridView.SelectedRows.Count > 0 && m_dgBeasLockedItems.DataGridView.RowCount == 1)
                {
                    SendSalesDeliveryNoteSelected();
                }
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The data set has no table if BeasLockedItemDS was never set. Setting it after load
            // does not rebind the grid until the next text change.
            if (m_dsBeasLockedItems.Tables.Count > 0)
            {
                m_dgBeasLockedItems.DataSource = m_dsBeasLockedItems.Tables[0];
            }

            // The labels are static on the visualizer, so the first screen that loads fills them
            // and later loads skip the lookups.
            if (String.IsNullOrEmpty(BeasLockedItemVisualizer.LabelFreeStock))
            {
                BeasLockedItemVisualizer.LabelFreeStock = GetMessage("MSG_LBL_PART_MOVE_FREE_STOCK");
                BeasLockedItemVisualizer.LabelReservationForBeasWorkOrder = GetMessage("MSG_LBL_PART_MOVE_RESERVED_BEAS_WO");
                BeasLockedItemVisualizer.LabelReservationForSalesOrder = GetMessage("MSG_LBL_PART_MOVE_RESERVED_BEAS_SO");

            }
        
            m_txtSearchFor.Focus();
        }

        private void m_BeasLockedItemCode_TextChanged(object sender, EventArgs e)
        {
            if (m_dsBeasLockedItems.Tables.Count == 0)
            {
                return;
            }
            // Clone copies the schema without rows, which gives an empty table with the same
            // columns to receive the matches.
            DataSet filteredDs = m_dsBeasLockedItems.Clone();

            // The search text, after StripAimIds, is escaped and wrapped in '*' wildcards, so a
            // match anywhere in the customer code, customer name or distribution number counts.
            // For the text ab, each clause reads "column like '*ab*'".
            string filter = KnownDataSets.BeasLockedItemDataSet.Columns.CUSTOMER_CODE.Name + " like '*" +
                EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtSearchFor.Text)) + "*' OR "  +
                KnownDataSets.BeasLockedItemDataSet.Columns.CUSTOMER_NAME.Name + " like '*" +
                EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtSearchFor.Text)) + "*' OR " +
                KnownDataSets.BeasLockedItemDataSet.Columns.DIST_NUMBER.Name + " like '*" +
                EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtSearchFor.Text)) + "*' ";

            // The base entry is converted to text so that LIKE can apply to it. Typing 12
            // therefore matches an entry of 3125.
            filter += string.Format(" OR CONVERT({0},'System.String') like '*{1}*'", KnownDataSets.BeasLockedItemDataSet.Columns.BASE_ENTRY.Name, EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtSearchFor.Text)));

            // The check at the top has returned if the data set holds no table.
            DataRow[] filteredRows = m_dsBeasLockedItems.Tables[0].Select(filter);
            foreach (DataRow row in filteredRows)
            {
                // Only the values are copied through ItemArray, because a DataRow that belongs to
                // one table cannot be added to another.
                filteredDs.Tables[0].Rows.Add(row.ItemArray);
            }

            // The original table is left intact, so each change filters the full list again and
            // not the previous result.
            this.m_dgBeasLockedItems.DataSource = filteredDs.Tables[0];
        }

        /// <summary>
        /// Wraps '*', '%', '[' and ']' in brackets so the filter treats them literally, and doubles
        /// single quotes so they cannot end the string literal. For example, O'K* becomes O''K[*].
        /// A null value is returned unchanged.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            if (value == null)
            {
                return value;
            }

            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    escaped.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    escaped.Append("''");
                }
                else
                {
                    escaped.Append(c);
                }
            }
            return escaped.ToString();
        }

        #region Forward/Back

        protected override void Forward()
        {
            SendSalesDeliveryNoteSelected();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        protected override void RefreshContent()
        {
            SendRefreshRequested();
        }

        #endregion Forward/Back

        /// <summary>
        /// Focus always goes back to the search box so that typing keeps filtering. Movement in the
        /// grid comes through InterceptKeyDown instead.
        /// </summary>
        private void m_dgBeasLockedItems_Enter(object sender, EventArgs e)
        {
            m_txtSearchFor.Focus();
        }

        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // The grid's ProcessKey reports whether it consumed the key, for example to move the
            // selection, before the base handling runs.
            e.Handled = m_dgBeasLockedItems.ProcessKey(e.KeyCode);
            base.InterceptKeyDown(e);
        }

        #region Events

        #region ISelectBeasLockedItemScreen Members

        public ISelectBeasLockedItemScreenReply ReplyChannel
        {
            set
            {
                this.m_replyChannel = value;
            }
        }

        /// <summary>
        /// The value is checked against the known layout before it is stored, so the column names
        /// used by the filter and the renderer are expected to exist.
        /// </summary>
        public DataSet BeasLockedItemDS
        {
            set
            {
                KnownDataSets.BeasLockedItemDataSet.ValidateMatchesDataSet(value);

                this.m_dsBeasLockedItems = value;
            }
        }

        #region Send

        private void SendBackRequested()
        {
            PrepareToSendReply();

            m_replyChannel.BackRequested();
        }

        private void SendSalesDeliveryNoteSelected()
        {
            if (m_dgBeasLockedItems.DataGridView.SelectedRows.Count > 0)
            {

                // When the base class's ForwardValidation fails, nothing is sent.
                if (!ForwardValidation())
                {
                    return;
                }

                PrepareToSendReply();

                // MultiSelect is off, so at most one row is selected. Its locking key is turned
                // into text and parsed, so the cell must hold an integer.
                m_replyChannel.BeasLockedItemSelected(Convert.ToInt32(m_dgBeasLockedItems.DataGridView.SelectedRows[0]
                    .Cells[KnownDataSets.BeasLockedItemDataSet.Columns.LOCKING_KEY.Name].Value.ToString()));

            }
            else
            {
                // Focusing the grid raises its Enter handler, which moves focus back to the search
                // box.
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                m_dgBeasLockedItems.Focus();
                return;
            }
        }

        private void SendRefreshRequested()
        {
            PrepareToSendReply();

            m_replyChannel.RefreshRequested();
        }

        #endregion Send

        #endregion Events

        #region IBaseScreen Members

        /// <summary>
        /// These explicit interface setters only forward their values to the matching base class
        /// properties.
        /// </summary>
        Foundation.SlimScreen.Interfaces.IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set
            {
                base.BaseReplyChannel = value;
            }
        }

        Foundation.Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set
            {
                base.ListOfQuickAccessButtons = value;
            }
        }

        string IBaseScreen.CallingWorkflow
        {
            set
            {
                base.CallingWorkflow = value;
            }
        }

        #endregion

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The designer container exists only if components were added to it, so it is disposed
            // only when it is non-null and disposal is managed.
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
            this.m_dgBeasLockedItems = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
            this.m_txtSearchFor = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.SuspendLayout();
            // 
            // m_dgBeasLockedItems
            // 
            this.m_dgBeasLockedItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgBeasLockedItems.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_dgBeasLockedItems.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgBeasLockedItems.ColumnHeadersHeight = 23;
            this.m_dgBeasLockedItems.ColumnHeadersVisible = false;
            this.m_dgBeasLockedItems.DataSource = null;
            this.m_dgBeasLockedItems.Location = new System.Drawing.Point(0, 81);
            this.m_dgBeasLockedItems.Margin = new System.Windows.Forms.Padding(6);
            this.m_dgBeasLockedItems.MultiSelect = false;
            this.m_dgBeasLockedItems.Name = "m_dgBeasLockedItems";
            this.m_dgBeasLockedItems.RowHeight = 50;
            this.m_dgBeasLockedItems.Size = new System.Drawing.Size(240, 202);
            this.m_dgBeasLockedItems.TabIndex = 25;
            this.m_dgBeasLockedItems.Enter += new System.EventHandler(this.m_dgBeasLockedItems_Enter);
            // 
            // m_txtSearchFor
            // 
            this.m_txtSearchFor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtSearchFor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtSearchFor.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_txtSearchFor.ForeColor = System.Drawing.Color.Black;
            this.m_txtSearchFor.LocalizationKey = null;
            this.m_txtSearchFor.Location = new System.Drawing.Point(3, 46);
            this.m_txtSearchFor.Name = "m_txtSearchFor";
            this.m_txtSearchFor.Size = new System.Drawing.Size(234, 26);
            this.m_txtSearchFor.TabIndex = 26;
            this.m_txtSearchFor.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtSearchFor.TextChanged += new System.EventHandler(this.m_BeasLockedItemCode_TextChanged);
            // 
            // SelectBeasLockedItemScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_txtSearchFor);
            this.Controls.Add(this.m_dgBeasLockedItems);
            this.Name = "SelectBeasLockedItemScreen";
            this.Controls.SetChildIndex(this.m_dgBeasLockedItems, 0);
            this.Controls.SetChildIndex(this.m_txtSearchFor, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


    }
}
