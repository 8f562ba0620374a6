/*
 * A touch-screen form lists weigh order lines from a supplied DataSet and narrows them by text
 * typed or scanned into a search box. It reports the chosen line's internal key through a reply
 * channel. The caller sets WeighOrderLineDS and ReplyChannel, and OnLoad binds the first table to
 * the grid. Each text change rebuilds a filtered copy of that table and rebinds the grid. Enter
 * with exactly one match, or the Forward button, sends the selection, while Back and Refresh send
 * their own replies, each after PrepareToSendReply.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Weighing;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.Barcode;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Weighing
{
    public class SelectWeighOrderLineScreen : BaseScreen, ISelectWeighOrderLineScreen, IBaseScreen
    {
        // Fields

        // ReSharper disable once UnusedMember.Local
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Must be set through ReplyChannel before any toolbar action or Enter sends a reply, since
        /// every send method calls it directly.
        /// </summary>
        private ISelectWeighOrderLineScreenReply m_replyChannel;
        private IContainer components;
        private Fensanix.Foundation.WinGui.TouchScreen.DataGrid m_dgWeighOrderLine;
        [ControlCustomization("txtWeighOrderLine")]
        private Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint m_txtWeighOrderLine;
        /// <summary>
        /// Starts as an empty DataSet, so the table-count checks in OnLoad and the filter handler
        /// find no table until WeighOrderLineDS is assigned.
        /// </summary>
        private DataSet m_dsWeighOrderLine = new DataSet();

        // Fields

        // Constructor

        public SelectWeighOrderLineScreen()
        {
            InitializeComponent();

            // These three buttons lead to the RefreshContent, Back and Forward overrides further
            // down.
            EnableToolBarButtons(ToolBarButtons.RefreshContent |
                                 ToolBarButtons.Back |
                                 ToolBarButtons.Forward);

            // Each row is drawn by a WeighOrderLineVisualizer; every mapping below pairs a data
            // set column name with the visualizer property that receives its value.
            Fensanix.Foundation.WinGui.DataGridControlRowRenderer dataGridRowRenderer =
                new Fensanix.Foundation.WinGui.DataGridControlRowRenderer(typeof(WeighOrderLineVisualizer));

            dataGridRowRenderer.PropertyMappings.Add(new Fensanix.Foundation.WinGui.DataGridControlRowRendererPropertyMapping(
                KnownDataSets.WeighOrderLineDataSet.Columns.ORDER_LINE_AS_STRING.Name, "WeighOrderLineNumber"));

            dataGridRowRenderer.PropertyMappings.Add(new Fensanix.Foundation.WinGui.DataGridControlRowRendererPropertyMapping(
                KnownDataSets.WeighOrderLineDataSet.Columns.QUANTITY_TO_WEIGH.Name, "QuantityToWeigh"));

            dataGridRowRenderer.PropertyMappings.Add(new Fensanix.Foundation.WinGui.DataGridControlRowRendererPropertyMapping(
                KnownDataSets.WeighOrderLineDataSet.Columns.TOTAL_QUANTITY.Name, "TotalQuantity"));

            dataGridRowRenderer.PropertyMappings.Add(new Fensanix.Foundation.WinGui.DataGridControlRowRendererPropertyMapping(
                KnownDataSets.WeighOrderLineDataSet.Columns.LINE_ITEM_CODE.Name, "LineItemCode"));

            dataGridRowRenderer.PropertyMappings.Add(new Fensanix.Foundation.WinGui.DataGridControlRowRendererPropertyMapping(
                KnownDataSets.WeighOrderLineDataSet.Columns.LINE_ITEM_DESCR.Name, "LineItemDescription"));

            dataGridRowRenderer.PropertyMappings.Add(new Fensanix.Foundation.WinGui.DataGridControlRowRendererPropertyMapping(
                KnownDataSets.WeighOrderLineDataSet.Columns.PROD_ITEM_DESCR.Name, "ProdItemDescription"));

            dataGridRowRenderer.PropertyMappings.Add(new Fensanix.Foundation.WinGui.DataGridControlRowRendererPropertyMapping(
                KnownDataSets.WeighOrderLineDataSet.Columns.PROD_ORDER_NUM_AS_STRING.Name, "ProdOrderNumber"));

            dataGridRowRenderer.PropertyMappings.Add(new Fensanix.Foundation.WinGui.DataGridControlRowRendererPropertyMapping(
                KnownDataSets.WeighOrderLineDataSet.Columns.ORDER_NUM_AS_STRING.Name, "WeighOrderNumber"));

            dataGridRowRenderer.PropertyMappings.Add(new Fensanix.Foundation.WinGui.DataGridControlRowRendererPropertyMapping(
                KnownDataSets.WeighOrderLineDataSet.Columns.UOM.Name, "Uom"));

            dataGridRowRenderer.PropertyMappings.Add(new Fensanix.Foundation.WinGui.DataGridControlRowRendererPropertyMapping(
                KnownDataSets.WeighOrderLineDataSet.Columns.DECIMALS.Name, "Decimals"));

            m_dgWeighOrderLine.ControlRowRenderer = dataGridRowRenderer;

            // Row heights are supplied per row by the handler below.
            m_dgWeighOrderLine.DataGridView.RowHeightInfoNeeded +=
                DataGridView_RowHeightInfoNeeded;
        }

        private void DataGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
        {
            var item = m_dgWeighOrderLine.DataGridView.Rows[e.RowIndex].Tag as WeighOrderLineVisualizer;
            // A row whose Tag is not a visualizer, or is null, gets 121; otherwise the
            // visualizer's own preferred height is used.
            e.Height = item?.PreferredHeight ?? 121;
        }

        // Constructor

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // If WeighOrderLineDS was never set, the grid stays unbound and shows nothing.
            if (m_dsWeighOrderLine.Tables.Count > 0)
                m_dgWeighOrderLine.DataSource = m_dsWeighOrderLine.Tables[0];
            
            // Focus goes to the search box so scanner input lands there and the Enter handling in
            // InterceptKeyPress applies.
            m_txtWeighOrderLine.Focus();
        }

        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, nameof(e));
            if (m_txtWeighOrderLine.Focused)
            {
                if (e.KeyChar == (char) Keys.Enter)
                {
                    // Only a single remaining row is sent automatically; with zero or several
                    // matches Enter is swallowed and nothing is sent.
                    if (m_dgWeighOrderLine.DataSource is DataTable && ((DataTable) m_dgWeighOrderLine.DataSource).Rows.Count == 1)
                        SendWeighOrderLineSelected();

                    e.Handled = true;
                }
            }

            base.OnKeyPress(e);
        }

        private void m_txtWeighOrderLine_TextChanged(object sender, EventArgs e)
        {
            // Matches rows whose line item or production item description contains the entered
            // text, after AIM identifiers are stripped and LIKE special characters are escaped.
            string sQuery =
                $"{KnownDataSets.WeighOrderLineDataSet.Columns.LINE_ITEM_DESCR.Name} like '*{EscapeFilterValue(BarcodeHelper.
                    StripAimIds(m_txtWeighOrderLine.Text))}*' OR {KnownDataSets.WeighOrderLineDataSet.Columns.PROD_ITEM_DESCR.Name} like '*{
                    EscapeFilterValue(BarcodeHelper.StripAimIds(m_txtWeighOrderLine.Text))}*'";

            // Nothing can be filtered before a data set with a table has been supplied.
            if (m_dsWeighOrderLine.Tables.Count == 0)
                return;

            // Clone copies only the schema, so matching rows are copied in by value and the
            // original table stays complete for the next keystroke.
            DataSet dsClone = m_dsWeighOrderLine.Clone();
            foreach (DataRow row in m_dsWeighOrderLine.Tables[0].Select(sQuery))
                dsClone.Tables[0].Rows.Add(row.ItemArray);

            // Rebinding to the filtered table makes the row count seen by InterceptKeyPress
            // reflect the current filter.
            m_dgWeighOrderLine.DataSource = dsClone.Tables[0];
        }

        /// <summary>
        /// Makes text literal inside a DataTable LIKE pattern: wildcards and brackets are wrapped
        /// in brackets, and a single quote is doubled so it cannot close the string literal. For
        /// example, 5*[x]' becomes 5[*][[]x[]]''. Null or empty input is returned as is.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                    escaped.Append('[').Append(c).Append(']');
                else if (c == '\'')
                    escaped.Append("''");
                else
                    escaped.Append(c);
            }
            return escaped.ToString();
        }

        protected override void Forward()
        {
            SendWeighOrderLineSelected();
        }

        protected override void RefreshContent()
        {
            SendRefreshRequested();
        }

        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // The grid gets the first chance at the key, such as for row navigation, and its
            // result decides Handled before the base handler runs.
            e.Handled = m_dgWeighOrderLine.ProcessKey(e.KeyCode);

            base.InterceptKeyDown(e);
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        private void m_dgWave_Enter(object sender, EventArgs e)
        {
            // Entering the grid hands focus straight back to the search box, so further typed or
            // scanned input keeps driving the filter.
            m_txtWeighOrderLine.Focus();
        }

        // Properties

        public ISelectWeighOrderLineScreenReply ReplyChannel
        {
            set
            {
                m_replyChannel = value;
            }
        }

        public DataSet WeighOrderLineDS
        {
            set
            {
                // The schema is checked before it is accepted; the grid picks up the new data only
                // in OnLoad or on the next text change.
                WeighOrderLineDataSet.ValidateMatchesDataSet(value);

                m_dsWeighOrderLine = value;
            }
        }

        // Properties

        // Send Reply

        private void SendRefreshRequested()
        {
            // Each reply is preceded by PrepareToSendReply.
            PrepareToSendReply();
            m_replyChannel.RefreshRequested();
        }

        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        private void SendWeighOrderLineSelected()
        {
            // A reply needs a selected grid row; MultiSelect is off, so only the first selected
            // row is used.
            if (m_dgWeighOrderLine.DataGridView.SelectedRows.Count > 0)
            {
                // ForwardValidation can veto the reply, in which case nothing is sent.
                if (!ForwardValidation())
                    return;

                PrepareToSendReply();
                // The key is read by column name from the selected row's INTERNAL_KEY cell and
                // converted to an int for the reply.
                m_replyChannel.WeighOrderLineSelected(
                    Convert.ToInt32(m_dgWeighOrderLine.DataGridView.SelectedRows[0].Cells[WeighOrderLineDataSet.Columns.INTERNAL_KEY.Name].Value));
            }
            else
            {
                // Without a selection an error is shown; focusing the grid then fires its Enter
                // handler, which moves focus back to the search box.
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                m_dgWeighOrderLine.Focus();
            }
        }

        // Send Reply

        protected override void Dispose(bool disposing)
        {
            // Only the designer's components container is disposed here; everything else is left
            // to the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            m_dgWeighOrderLine = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            this.m_txtWeighOrderLine = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.SuspendLayout();
            // 
            // m_dgWeighOrderLine
            // 
            m_dgWeighOrderLine.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            m_dgWeighOrderLine.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            m_dgWeighOrderLine.ColumnHeadersHeight = 23;
            m_dgWeighOrderLine.ColumnHeadersVisible = false;
            m_dgWeighOrderLine.DataSource = null;
            m_dgWeighOrderLine.Location = new System.Drawing.Point(0, 149);
            m_dgWeighOrderLine.Margin = new Padding(2);
            m_dgWeighOrderLine.MultiSelect = false;
            m_dgWeighOrderLine.Name = "m_dgWeighOrderLine";
            m_dgWeighOrderLine.RowHeight = 104;
            m_dgWeighOrderLine.Size = new System.Drawing.Size(1024, 559);
            m_dgWeighOrderLine.TabIndex = 26;
            m_dgWeighOrderLine.Enter += new System.EventHandler(this.m_dgWave_Enter);
            // 
            // m_txtWeighOrderLine
            // 
            this.m_txtWeighOrderLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtWeighOrderLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtWeighOrderLine.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtWeighOrderLine.ForeColor = System.Drawing.Color.Black;
            this.m_txtWeighOrderLine.LocalizationKey = null;
            this.m_txtWeighOrderLine.Location = new System.Drawing.Point(3, 96);
            this.m_txtWeighOrderLine.Margin = new System.Windows.Forms.Padding(2);
            this.m_txtWeighOrderLine.Name = "m_txtWeighOrderLine";
            this.m_txtWeighOrderLine.Size = new System.Drawing.Size(1018, 40);
            this.m_txtWeighOrderLine.TabIndex = 27;
            this.m_txtWeighOrderLine.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtWeighOrderLine.TextChanged += new System.EventHandler(this.m_txtWeighOrderLine_TextChanged);
            // 
            // SelectWeighOrderLineScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_txtWeighOrderLine);
            this.Controls.Add(this.m_dgWeighOrderLine);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SelectWeighOrderLineScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_dgWeighOrderLine, 0);
            this.Controls.SetChildIndex(this.m_txtWeighOrderLine, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region " Implementation of IBaseScreen "

        /// <summary>
        /// These explicit IBaseScreen members pass each value straight to the matching BaseScreen
        /// property.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { base.BaseReplyChannel = value; }
        }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { base.ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow
        {
            set { base.CallingWorkflow = value; }
        }

        #endregion
    }
}
