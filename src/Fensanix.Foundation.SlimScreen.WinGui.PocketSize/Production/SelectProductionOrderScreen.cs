/*
 * A pocket-size WinForms screen lists production orders from a caller-supplied DataSet in a grid,
 * narrows them as text is typed or scanned, and reports the user's choice through a reply channel.
 * The caller sets ReplyChannel, ProductionOrderDS and EnabledToolBarButtons. OnLoad then binds the
 * first table and enables the toolbar buttons. Each keystroke rebuilds a filtered copy of that
 * table with a LIKE match on three columns. Back, Forward, Time and RefreshContent each call
 * PrepareToSendReply before the matching reply method; Forward and Time send the selected row's
 * doc entry.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.Interfaces.Production;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.SlimScreen.Customization;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Production
{
    public class SelectProductionOrderScreen : BaseScreen, ISelectProductionOrderScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set only through ReplyChannel; every send path dereferences it, so it must be assigned
        /// before any toolbar action runs.
        /// </summary>
        private ISelectProductionOrderScreenReply m_replyChannel;
        /// <summary>
        /// Raw flags from EnabledToolBarButtons; None (the default) tells OnLoad to use its own
        /// default set.
        /// </summary>
        private ToolBarButtons m_enabledToolBarButtons;
        private System.ComponentModel.IContainer components = null;

        public SelectProductionOrderScreen()
        {
            InitializeComponent();

            // The renderer builds a ProductionOrderVisualizer per row, copying each mapped dataset
            // column into the named visualizer property.
            DataGridControlRowRenderer rowRenderer = new DataGridControlRowRenderer(typeof(ProductionOrderVisualizer));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ProductionOrderDataSet.Columns.DUE_DATE.Name, "DueDate"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ProductionOrderDataSet.Columns.ITEMDESCRIPTION.Name, "ItemDescription"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ProductionOrderDataSet.Columns.DOC_NUM.Name, "DocNum"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ProductionOrderDataSet.Columns.PRODUCTION_LINE_CODE.Name, "ProductionLine"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ProductionOrderDataSet.Columns.PRODUCTION_ORDER_TYPE.Name, "ProductionOrderType"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ProductionOrderDataSet.Columns.TORDENIA_PRODUCTION_STATUS.Name, "TordeniaProductionStatus"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ProductionOrderDataSet.Columns.TORDENIA_BATCH_NUM.Name, "TordeniaBatchNum"));
            m_dgProductionOrder.ControlRowRenderer = rowRenderer;
            m_dgProductionOrder.DataGridView.RowHeightInfoNeeded += this.DataGridView_RowHeightInfoNeeded;
        }

        /// <summary>
        /// Row height comes from the visualizer's PreferredHeight once one is attached to the row's
        /// Tag. Before that it falls back on the bound data: 75 when the batch number is null or
        /// empty, otherwise 90 (for example, a batch "B-17" gives 90).
        /// </summary>
        void DataGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
        {
            DataGridViewRow row = m_dgProductionOrder.DataGridView.Rows[e.RowIndex];
            ProductionOrderVisualizer visualizer = row.Tag as ProductionOrderVisualizer;
            if (visualizer != null)
            {
                e.Height = visualizer.PreferredHeight;
            }
            else
            {
                DataRowView data = row.DataBoundItem as DataRowView;
                e.Height = data[KnownDataSets.ProductionOrderDataSet.Columns.TORDENIA_BATCH_NUM.Name].IsNullOrEmpty() ? 75 : 90;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Works on a copy so the stored flags stay unchanged; the default set leaves Time
            // disabled.
            ToolBarButtons buttonsToEnable = m_enabledToolBarButtons;
            if (buttonsToEnable == ToolBarButtons.None)
            {
                buttonsToEnable |= ToolBarButtons.Back;
                buttonsToEnable |= ToolBarButtons.Forward;
                buttonsToEnable |= ToolBarButtons.RefreshContent;
            }

            EnableToolBarButtons(buttonsToEnable);

            // The field starts as an empty DataSet, so without ProductionOrderDS the grid simply
            // stays unbound.
            if (m_dsProductionOrder.Tables.Count > 0)
            {
                m_dgProductionOrder.DataSource = m_dsProductionOrder.Tables[0];
            }
            // Focus goes to the text box so the first typed or scanned input starts filtering at
            // once.
            m_txtProductionOrder.Focus();
        }

        private void m_txtProductionOrder_TextChanged(object sender, EventArgs e)
        {
            if (m_dsProductionOrder.Tables.Count == 0)
            {
                return;
            }
            // Clone copies the schema only. Matches go into this fresh table, leaving the source
            // intact so each keystroke filters the full list again.
            DataSet newds = m_dsProductionOrder.Clone();
            // The same escaped text is matched as a substring against customer description, item
            // description or the doc number as string.
            foreach (DataRow row in m_dsProductionOrder.Tables[0].Select(KnownDataSets.ProductionOrderDataSet.Columns.CUSTOMER_DESCRIPTION.Name + " like '*" + EscapeLikeValue(m_txtProductionOrder.Text.StripAimIds()) + "*' OR " + 
                KnownDataSets.ProductionOrderDataSet.Columns.ITEMDESCRIPTION.Name + " like '*" + EscapeLikeValue(m_txtProductionOrder.Text.StripAimIds()) + "*' OR " + 
                KnownDataSets.ProductionOrderDataSet.Columns.PRODUCTION_ORDER_DOC_NUM_AS_STRING.Name + " like '*" + EscapeLikeValue(m_txtProductionOrder.Text.StripAimIds()) + "*'"))
            {
                newds.Tables[0].Rows.Add(row.ItemArray);
            }
            m_dgProductionOrder.DataSource = newds.Tables[0];
        }

        /// <summary>
        /// Makes typed text literal inside a DataColumn LIKE expression. Wildcards and brackets are
        /// wrapped in brackets, and single quotes are doubled so they cannot close the string
        /// literal. Example: 50%'A becomes 50[%]''A. Null or empty input is returned as is.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            if (string.IsNullOrEmpty(value))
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

        protected override void Forward()
        {
            SendProductionOrderSelected();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        /// <summary>
        /// Unlike Forward, this path does not call ForwardValidation. It only needs a selected row.
        /// </summary>
        protected override void Time()
        {
            if (m_dgProductionOrder.DataGridView.SelectedRows.Count > 0)
            {
                PrepareToSendReply();
                // MultiSelect is false, so the first selected row is the only one; its doc entry
                // cell is converted to int.
                m_replyChannel.TimeRequested(Convert.ToInt32(m_dgProductionOrder.DataGridView.SelectedRows[0].Cells[KnownDataSets.ProductionOrderDataSet.Columns.PRODUCTION_ORDER_DOC_ENTRY.Name].Value));
            }
            else
            {
                // Without a selection, text is selected so the next scan replaces it instead of
                // appending.
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                m_txtProductionOrder.Focus();
                m_txtProductionOrder.SelectAll();
            }
        }

        protected override void RefreshContent()
        {
            PrepareToSendReply();
            m_replyChannel.RefreshRequested();
        }

        /// <summary>
        /// The grid gets the key first, for example for row navigation, and its result sets Handled
        /// before the base handling runs.
        /// </summary>
        public override void InterceptKeyDown(KeyEventArgs e)
        {
            e.Handled = m_dgProductionOrder.ProcessKey(e.KeyCode);
            base.InterceptKeyDown(e);
        }

        /// <summary>
        /// Entering the grid sends focus back to the text box so typing always filters; grid rows
        /// are moved by keys through InterceptKeyDown.
        /// </summary>
        private void m_dgProductionOrder_Enter(object sender, EventArgs e)
        {
            m_txtProductionOrder.Focus();
        }

        #region ISelectProductionOrderScreen Members

        public ISelectProductionOrderScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        /// <summary>
        /// The schema is checked against the ProductionOrderDataSet definition before it is kept.
        /// The grid binds it only in OnLoad or on the next text change, not at assignment.
        /// </summary>
        public DataSet ProductionOrderDS
        {
            set
            {
                KnownDataSets.ProductionOrderDataSet.ValidateMatchesDataSet(value);
                m_dsProductionOrder = value;
            }
        }

        /// <summary>
        /// The int is cast straight to ToolBarButtons flags and read only in OnLoad.
        /// </summary>
        public int EnabledToolBarButtons
        {
            set { m_enabledToolBarButtons = (ToolBarButtons)value; }
        }
        #endregion

        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// With a row selected, the reply is sent only if ForwardValidation passes. With none, the
        /// grid gets focus, and its Enter handler passes focus on to the text box.
        /// </summary>
        private void SendProductionOrderSelected()
        {
            if (m_dgProductionOrder.DataGridView.SelectedRows.Count > 0)
            {
                if (ForwardValidation())
                {
                    PrepareToSendReply();
                    m_replyChannel.ProductionOrderSelected(Convert.ToInt32(m_dgProductionOrder.DataGridView.SelectedRows[0].Cells[KnownDataSets.ProductionOrderDataSet.Columns.PRODUCTION_ORDER_DOC_ENTRY.Name].Value));
                }
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"),false);
                m_dgProductionOrder.Focus();
            }
        }

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Starts empty so the Tables.Count checks in OnLoad and TextChanged hold before data
        /// arrives.
        /// </summary>
        private DataSet m_dsProductionOrder = new DataSet();             

        private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgProductionOrder;
        [ControlCustomization("txtProductionOrder", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtProductionOrder;
    
        private void InitializeComponent()
        {
            this.m_dgProductionOrder = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
            this.m_txtProductionOrder = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.SuspendLayout();
            // 
            // m_dgProductionOrder
            // 
            this.m_dgProductionOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgProductionOrder.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgProductionOrder.ColumnHeadersHeight = 23;
            this.m_dgProductionOrder.ColumnHeadersVisible = false;
            this.m_dgProductionOrder.DataSource = null;
            this.m_dgProductionOrder.Location = new System.Drawing.Point(0, 72);
            this.m_dgProductionOrder.Margin = new System.Windows.Forms.Padding(2);
            this.m_dgProductionOrder.MultiSelect = false;
            this.m_dgProductionOrder.Name = "m_dgProductionOrder";
            this.m_dgProductionOrder.RowHeight = 60;
            this.m_dgProductionOrder.Size = new System.Drawing.Size(240, 209);
            this.m_dgProductionOrder.TabIndex = 25;
            this.m_dgProductionOrder.Enter += new System.EventHandler(this.m_dgProductionOrder_Enter);
            // 
            // m_txtProductionOrder
            // 
            this.m_txtProductionOrder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtProductionOrder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtProductionOrder.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_txtProductionOrder.ForeColor = System.Drawing.Color.Black;
            this.m_txtProductionOrder.LocalizationKey = null;
            this.m_txtProductionOrder.Location = new System.Drawing.Point(3, 42);
            this.m_txtProductionOrder.Margin = new System.Windows.Forms.Padding(2);
            this.m_txtProductionOrder.Name = "m_txtProductionOrder";
            this.m_txtProductionOrder.Size = new System.Drawing.Size(234, 26);
            this.m_txtProductionOrder.TabIndex = 26;
            this.m_txtProductionOrder.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtProductionOrder.TextChanged += new System.EventHandler(this.m_txtProductionOrder_TextChanged);
            // 
            // SelectProductionOrderScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_txtProductionOrder);
            this.Controls.Add(this.m_dgProductionOrder);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SelectProductionOrderScreen";
            this.Controls.SetChildIndex(this.m_dgProductionOrder, 0);
            this.Controls.SetChildIndex(this.m_txtProductionOrder, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region ISelectProductionOrderScreen Members


        /// <summary>
        /// These explicit interface setters forward to the BaseScreen properties of the same name.
        /// </summary>
        Fensanix.Foundation.SlimScreen.Interfaces.IBaseScreenReply Fensanix.Foundation.SlimScreen.Interfaces.IBaseScreen.BaseReplyChannel
        {
            set { base.BaseReplyChannel = value; }
        }

        Fensanix.Foundation.Collections.TordeniaDictionary<string, string[]> Fensanix.Foundation.SlimScreen.Interfaces.IBaseScreen.ListOfQuickAccessButtons
        {
            set { base.ListOfQuickAccessButtons = value; }
        }

        string Fensanix.Foundation.SlimScreen.Interfaces.IBaseScreen.CallingWorkflow
        {
            set { base.CallingWorkflow = value; }
        }


        #endregion
        #endregion
    }
}
