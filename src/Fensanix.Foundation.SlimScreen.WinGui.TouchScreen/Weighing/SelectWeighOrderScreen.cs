/*
 * Shows a list of weigh orders, filters it as the operator types or scans, and returns the
 * internal key of the chosen order through a reply channel. WeighOrderDS stores the data set,
 * OnLoad binds its first table to the grid, and each change of the search text binds a new
 * filtered copy instead. Forward, Enter with a single row left, Back and Refresh each reach the
 * reply channel through PrepareToSendReply, so ReplyChannel must be set before any of them runs.
 * Focus is kept in the search box so that scanner input always reaches the filter.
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
    /// <summary>
    /// The explicit IBaseScreen members at the end pass their values on to the base class, so a
    /// caller holding only IBaseScreen can still configure the screen.
    /// </summary>
    public class SelectWeighOrderScreen : BaseScreen, ISelectWeighOrderScreen, IBaseScreen
    {
        // Fields

        // ReSharper disable once UnusedMember.Local
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Read by each Send method without a null check.
        /// </summary>
        private ISelectWeighOrderScreenReply m_replyChannel;
        private IContainer components;
        /// <summary>
        /// Its DataSource is null until load, then the stored table, then a filtered copy after the
        /// first text change.
        /// </summary>
        private Fensanix.Foundation.WinGui.TouchScreen.DataGrid m_dgWeighOrder;
        [ControlCustomization("txtWeighOrder")]
        private Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint m_txtWeighOrder;
        /// <summary>
        /// Starts with no tables, so OnLoad and the filter both skip their work until WeighOrderDS
        /// supplies a set.
        /// </summary>
        private DataSet m_dsWeighOrder = new DataSet();

        // Fields

        // Constructor

        public SelectWeighOrderScreen()
        {
            // Must come first, because the grid is created here and the constructor then assigns
            // its row renderer.
            InitializeComponent();

            EnableToolBarButtons(ToolBarButtons.RefreshContent |
                                 ToolBarButtons.Back |
                                 ToolBarButtons.Forward);

            // The internal key is shown as the weigh order number. Mapped names must match
            // properties of WeighOrderVisualizer.
            Fensanix.Foundation.WinGui.DataGridControlRowRenderer dataGridRowRenderer =
                new Fensanix.Foundation.WinGui.DataGridControlRowRenderer(typeof(WeighOrderVisualizer));

            dataGridRowRenderer.PropertyMappings.Add(new Fensanix.Foundation.WinGui.DataGridControlRowRendererPropertyMapping(
                KnownDataSets.WeighOrderDataSet.Columns.INTERNAL_KEY.Name, "WeighOrderNumber"));

            dataGridRowRenderer.PropertyMappings.Add(new Fensanix.Foundation.WinGui.DataGridControlRowRendererPropertyMapping(
                KnownDataSets.WeighOrderDataSet.Columns.PROD_ORDER_NUM.Name, "ProdOrderNumber"));

            dataGridRowRenderer.PropertyMappings.Add(new Fensanix.Foundation.WinGui.DataGridControlRowRendererPropertyMapping(
                KnownDataSets.WeighOrderDataSet.Columns.ITEM_DESCR.Name, "ItemDescription"));

            m_dgWeighOrder.ControlRowRenderer = dataGridRowRenderer;
        }

        // Constructor

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Nothing is bound until WeighOrderDS has supplied a set with a table.
            if (m_dsWeighOrder.Tables.Count > 0)
                m_dgWeighOrder.DataSource = m_dsWeighOrder.Tables[0];

            m_txtWeighOrder.Focus();
        }

        /// <summary>
        /// Enter in the search box selects only when exactly one row is left, and is marked handled
        /// either way.
        /// </summary>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, nameof(e));
            if (m_txtWeighOrder.Focused)
            {
                if (e.KeyChar == (char)Keys.Enter)
                {
                    // The type test also covers a null source. One row left sends a selection;
                    // zero or several rows send nothing. If the single row is not selected,
                    // SendWeighOrderSelected shows the no-item message instead.
                    if (m_dgWeighOrder.DataSource is DataTable && ((DataTable)m_dgWeighOrder.DataSource).Rows.Count == 1)
                        SendWeighOrderSelected();

                    e.Handled = true;
                }
            }

            // The event is passed on after Handled has been set, so the base sees whether Enter
            // was consumed.
            base.OnKeyPress(e);
        }

        /// <summary>
        /// A row stays when the production order number, the internal key or the item description
        /// contains the search text. AIM identifiers are stripped first, so scans and typing filter
        /// alike.
        /// </summary>
        private void m_txtWeighOrder_TextChanged(object sender, EventArgs e)
        {
            // The same stripped and escaped text is tested against all three columns. For example,
            // typing 12 keeps any row whose production order number, internal key or item
            // description contains 12.
            string sQuery =
                $"{KnownDataSets.WeighOrderDataSet.Columns.PROD_ORDER_NUM_AS_STRING.Name} like '*{EscapeFilterValue(BarcodeHelper.
                    StripAimIds(m_txtWeighOrder.Text))}*' OR {KnownDataSets.WeighOrderDataSet.Columns.INTERNAL_KEY_AS_STRING.Name} like '*{
                    EscapeFilterValue(BarcodeHelper.StripAimIds(m_txtWeighOrder.Text))}*' OR {KnownDataSets.WeighOrderDataSet.Columns.ITEM_DESCR.Name} like '*{EscapeFilterValue(BarcodeHelper.StripAimIds(m_txtWeighOrder.Text))}*'";

            // Clone copies only the schema, so matching rows are copied in. The full data set
            // stays untouched for the next keystroke.
            if (m_dsWeighOrder.Tables.Count == 0)
                return;

            DataSet dsClone = m_dsWeighOrder.Clone();
            foreach (DataRow row in m_dsWeighOrder.Tables[0].Select(sQuery))
                dsClone.Tables[0].Rows.Add(row.ItemArray);

            // From here on the grid never shows the stored table itself, only copies of its
            // matching rows.
            m_dgWeighOrder.DataSource = dsClone.Tables[0];
        }

        /// <summary>
        /// Same escaping as the order line screen. Each of * % [ ] is wrapped in brackets, and ' is
        /// doubled, so 50%'x becomes 50[%]''x. Null or empty input is returned as is.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            // Null gives nothing between the stars in the filter pattern.
            if (string.IsNullOrEmpty(value))
                return value;

            // The length is only a starting capacity; escaping can make the text longer, e.g.
            // 50%'x grows from 5 to 8 characters.
            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                // The brackets must be wrapped as well, because an unpaired [ would otherwise be
                // read as the start of a bracket group.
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
            SendWeighOrderSelected();
        }

        protected override void RefreshContent()
        {
            SendRefreshRequested();
        }

        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // The grid sees the key first; the base call then receives the Handled value the grid
            // set.
            e.Handled = m_dgWeighOrder.ProcessKey(e.KeyCode);

            base.InterceptKeyDown(e);
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        /// <summary>
        /// Focus sent to the grid is moved back to the search box so input keeps filtering.
        /// </summary>
        private void m_dgWeighOrder_Enter(object sender, EventArgs e)
        {
            m_txtWeighOrder.Focus();
        }

        // Properties

        public ISelectWeighOrderScreenReply ReplyChannel
        {
            // Must be set before any reply is sent.
            set
            {
                m_replyChannel = value;
            }
        }

        public DataSet WeighOrderDS
        {
            set
            {
                // A set that fails validation never replaces the current one. The grid picks it up
                // on load or the next filter change.
                WeighOrderDataSet.ValidateMatchesDataSet(value);

                // The caller's DataSet object is stored as it is, so changes the caller later
                // makes to it show up at the next filter.
                m_dsWeighOrder = value;
            }
        }

        // Properties

        // Send Reply

        private void SendRefreshRequested()
        {
            // Each Send method calls PrepareToSendReply before it calls the reply channel.
            PrepareToSendReply();
            m_replyChannel.RefreshRequested();
        }

        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Only one row can be selected, and its internal key is returned. A failed
        /// ForwardValidation returns before PrepareToSendReply runs.
        /// </summary>
        private void SendWeighOrderSelected()
        {
            if (m_dgWeighOrder.DataGridView.SelectedRows.Count > 0)
            {
                // Nothing is sent and nothing is reset when validation fails.
                if (!ForwardValidation())
                    return;

                PrepareToSendReply();
                // The key is read by column name from the single selected row and converted to an
                // int.
                m_replyChannel.WeighOrderSelected(
                    Convert.ToInt32(m_dgWeighOrder.DataGridView.SelectedRows[0].Cells[WeighOrderDataSet.Columns.INTERNAL_KEY.Name].Value));
            }
            else
            {
                // The grid's Enter handler then moves focus straight back to the search box, so
                // the operator can keep filtering after the message.
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                m_dgWeighOrder.Focus();
            }
        }

        // Send Reply

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the search box at the top, at y 96, with the grid below it from y 149 across the
        /// full width. The SetChildIndex calls run in turn, so the search box ends up in front,
        /// then the grid, then the keyboard.
        /// </summary>
        private void InitializeComponent()
        {
            m_dgWeighOrder = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            this.m_txtWeighOrder = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.SuspendLayout();
            // 
            // m_dgWeighOrder
            // 
            m_dgWeighOrder.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            m_dgWeighOrder.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            m_dgWeighOrder.ColumnHeadersHeight = 23;
            m_dgWeighOrder.ColumnHeadersVisible = false;
            m_dgWeighOrder.DataSource = null;
            m_dgWeighOrder.Location = new System.Drawing.Point(0, 149);
            m_dgWeighOrder.Margin = new Padding(2);
            m_dgWeighOrder.MultiSelect = false;
            m_dgWeighOrder.Name = "m_dgWeighOrder";
            m_dgWeighOrder.RowHeight = 104;
            m_dgWeighOrder.Size = new System.Drawing.Size(1024, 559);
            m_dgWeighOrder.TabIndex = 26;
            m_dgWeighOrder.Enter += new System.EventHandler(this.m_dgWeighOrder_Enter);
            // 
            // m_txtWeighOrder
            // 
            this.m_txtWeighOrder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtWeighOrder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtWeighOrder.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtWeighOrder.ForeColor = System.Drawing.Color.Black;
            this.m_txtWeighOrder.LocalizationKey = null;
            this.m_txtWeighOrder.Location = new System.Drawing.Point(3, 96);
            this.m_txtWeighOrder.Margin = new System.Windows.Forms.Padding(2);
            this.m_txtWeighOrder.Name = "m_txtWeighOrder";
            this.m_txtWeighOrder.Size = new System.Drawing.Size(1018, 40);
            this.m_txtWeighOrder.TabIndex = 27;
            this.m_txtWeighOrder.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtWeighOrder.TextChanged += new System.EventHandler(this.m_txtWeighOrder_TextChanged);
            // 
            // SelectWeighOrderScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_txtWeighOrder);
            this.Controls.Add(this.m_dgWeighOrder);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SelectWeighOrderScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_dgWeighOrder, 0);
            this.Controls.SetChildIndex(this.m_txtWeighOrder, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region " Implementation of IBaseScreen "

        /// <summary>
        /// Each of these members only sets the matching base property and adds no logic.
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
