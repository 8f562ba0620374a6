/*
 * Lets the user pick one customer from a grid that narrows as text is typed or scanned into the
 * code box, then reports the result through the reply channel. Callers set CustomerDS,
 * ShowStopButton and ReplyChannel before the screen loads, because OnLoad reads the first two and
 * every reply path calls m_replyChannel. Each text change builds a filtered copy of the first
 * table and rebinds the grid to it, leaving m_dsCustomers unchanged. Each reply is
 * PrepareToSendReply followed by one reply-channel call.
 */
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using System;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public partial class SelectCustomerScreen : BaseScreen, ISelectCustomerScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        ISelectCustomerScreenReply m_replyChannel;
        /// <summary>
        /// Starts with no tables, so OnLoad and the text filter skip grid binding until CustomerDS
        /// supplies data.
        /// </summary>
        DataSet m_dsCustomers = new DataSet();
        bool m_showStopButton = false;

        public SelectCustomerScreen() : base()
        {
            InitializeComponent();
            // Each grid row is drawn as a CustomerVisualizer, with the code and name columns
            // copied into its CustomerCode and CustomerName properties.
            Fensanix.Foundation.WinGui.DataGridControlRowRenderer renderer = new Fensanix.Foundation.WinGui.DataGridControlRowRenderer(typeof(CustomerVisualizer));
            renderer.PropertyMappings.Add(
                        new Fensanix.Foundation.WinGui.DataGridControlRowRendererPropertyMapping(CustomerDataSet.Columns.CUSTOMER_CODE.Name, "CustomerCode"));
            renderer.PropertyMappings.Add(
                        new Fensanix.Foundation.WinGui.DataGridControlRowRendererPropertyMapping(CustomerDataSet.Columns.CUSTOMER_NAME.Name, "CustomerName"));
            m_dgCustomer.ControlRowRenderer = renderer;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Stop is offered only when ShowStopButton was set true before the screen loads.
            if (m_showStopButton)
            {
                EnableToolBarButtons(ToolBarButtons.Stop | ToolBarButtons.Forward | ToolBarButtons.Back);
            }
            else
            {
                EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);
            }

            base.OnLoad(e);
            if (m_dsCustomers.Tables.Count > 0)
            {
                m_dgCustomer.DataSource = m_dsCustomers.Tables[0];
            }

            // Focus goes to the code box so typed or scanned input drives the filter.
            m_txtCustomerCode.Focus();
        }

        private void m_CustomerCode_TextChanged(object sender, EventArgs e)
        {
            if (m_dsCustomers.Tables.Count == 0)
            {
                return;
            }
            // Clone copies only the schema, and rows are re-added by ItemArray because a DataRow
            // cannot belong to a second table. For the text "ab" the filter reads "code like
            // '*ab*' OR name like '*ab*'", matching either column anywhere.
            DataSet temp = m_dsCustomers.Clone();
            foreach (DataRow row in m_dsCustomers.Tables[0].Select(CustomerDataSet.Columns.CUSTOMER_CODE.Name + " like '*" +
                EscapeFilterValue(BarcodeHelper.StripAimIds(m_txtCustomerCode.Text)) + "*' OR " + CustomerDataSet.Columns.CUSTOMER_NAME.Name + " like '*" +
                EscapeFilterValue(BarcodeHelper.StripAimIds(m_txtCustomerCode.Text)) + "*'"))
            {
                temp.Tables[0].Rows.Add(row.ItemArray);
            }
            m_dgCustomer.DataSource = temp.Tables[0];
        }

        /// <summary>
        /// Wraps '[', ']', '*' and '%' in brackets so they match literally, and doubles a quote so
        /// it stays inside the string literal; "a'b*" becomes "a''b[*]". Null or empty input is
        /// returned unchanged.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                if (c == '[' || c == ']' || c == '*' || c == '%')
                    sb.Append('[').Append(c).Append(']');
                else if (c == '\'')
                    sb.Append("''");
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        protected override void Forward()
        {
            SendCustomerSelected();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        protected override void Stop()
        {
            PrepareToSendReply();
            m_replyChannel.StopRequested();
        }

        /// <summary>
        /// The grid never keeps focus, so keystrokes keep reaching the code box.
        /// </summary>
        private void m_dgCustomer_Enter(object sender, EventArgs e)
        {
            m_txtCustomerCode.Focus();
        }

        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // The grid gets first chance at each key, for example to move the selection, and
            // Handled reflects whether it used the key.
            e.Handled = m_dgCustomer.ProcessKey(e.KeyCode);
            base.InterceptKeyDown(e);
        }

        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            // Enter in the code box selects only when the filter left exactly one row, and the key
            // is consumed either way.
            if (m_txtCustomerCode.Focused && e.KeyChar == (Char)Keys.Enter)
            {
                if (m_dgCustomer.DataSource is System.Data.DataTable && ((System.Data.DataTable)m_dgCustomer.DataSource).Rows.Count == 1)
                {
                    SendCustomerSelected();
                }
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        public ISelectCustomerScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        public DataSet CustomerDS
        {
            set
            {
                // The set is checked against the customer layout before it replaces the current
                // one.
                CustomerDataSet.ValidateMatchesDataSet(value);
                m_dsCustomers = value;
            }
        }

        public bool ShowStopButton
        {
            set { m_showStopButton = value; }
        }

        /// <summary>
        /// These explicit interface setters forward to the base screen's own properties.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { this.BaseReplyChannel = value; }
        }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { this.ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow
        {
            set { this.CallingWorkflow = value; }
        }

        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        private void SendCustomerSelected()
        {
            // MultiSelect is off, so the first selected row is the choice; its customer code cell
            // is sent as text. If ForwardValidation fails, nothing is sent and no message is shown
            // here.
            if (m_dgCustomer.DataGridView.SelectedRows.Count > 0)
            {
                if (!ForwardValidation())
                    return;

                PrepareToSendReply();
                m_replyChannel.CustomerSelected(m_dgCustomer.DataGridView.SelectedRows[0].Cells[CustomerDataSet.Columns.CUSTOMER_CODE.Name].Value.ToString());
            }
            else
            {
                // With no row selected, the user is told so and focus moves to the grid.
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                m_dgCustomer.Focus();
            }
        }
    }
}
