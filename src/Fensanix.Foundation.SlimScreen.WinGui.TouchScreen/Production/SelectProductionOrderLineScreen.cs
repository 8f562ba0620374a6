using System;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.Interfaces.Production;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    /// <summary>
    /// Screen for selection of Production Order Line.
    /// </summary>
    public partial class SelectProductionOrderLineScreen : BaseScreen, ISelectProductionOrderLineScreen, IBaseScreen
    {
        /// <summary>
        /// Logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The actually used reply channel.
        /// </summary>
        private ISelectProductionOrderLineScreenReply m_replyChannel;

        /// <summary>
        /// Production order lines list.
        /// </summary>
        private DataSet m_dsProductionOrderLine = new DataSet();

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectProductionOrderLineScreen"/> class.
        /// </summary>
        public SelectProductionOrderLineScreen()
            : base()
        {
            InitializeComponent();

            EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward | ToolBarButtons.RefreshContent);

            DataGridControlRowRenderer renderer = new DataGridControlRowRenderer(typeof(ProductionOrderLineVisualizer));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                ProductionOrderLineDataSet.Columns.ITEMDESCRIPTION.Name,
                "ItemDescription"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                ProductionOrderLineDataSet.Columns.QUANTITY.Name,
                "Quantity"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                ProductionOrderLineDataSet.Columns.ITEMCODE.Name,
                "ItemCode"));

            m_dgProductionOrderLine.ControlRowRenderer = renderer;
        }

        /// <summary>
        /// Raises the <see cref="Control.Load"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs" /> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Bound only on load, so ProductionOrderLineDS must be set before the screen is shown.
            if (m_dsProductionOrderLine.Tables.Count > 0)
            {
                m_dgProductionOrderLine.DataSource = m_dsProductionOrderLine.Tables[0];
            }

            m_txtProductionOrderLine.Focus();
        }

        /// <summary>
        /// Handles the TextChanged event of the m_txtProductionOrderLine control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_txtProductionOrder_TextChanged(object sender, EventArgs e)
        {
            if (m_dsProductionOrderLine.Tables.Count == 0)
            {
                return;
            }
            // Clone copies the schema but no rows. The filtered rows go into this copy so the full
            // list stays intact for the next keystroke.
            DataSet dsTemp = m_dsProductionOrderLine.Clone();

            // AIM identifiers are stripped so a scanned code matches as if it were typed. The text
            // is then escaped so wildcard and quote characters match literally.
            string filterValue = EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtProductionOrderLine.Text));

            // A row matches when the text occurs anywhere in the item code or in the description,
            // ignoring case under the DataTable default. Typing "ab" builds <code column> like
            // '*ab*' OR <description column> like '*ab*'.
            foreach (DataRow dr in m_dsProductionOrderLine.Tables[0].Select(ProductionOrderLineDataSet.Columns.ITEMCODE.Name + " like '*" + filterValue + "*' OR " + ProductionOrderLineDataSet.Columns.ITEMDESCRIPTION.Name + " like '*" + filterValue + "*'"))
            {
                // ItemArray copies the values, so the rows shown in the grid are separate from
                // those in m_dsProductionOrderLine.
                dsTemp.Tables[0].Rows.Add(dr.ItemArray);
            }

            m_dgProductionOrderLine.DataSource = dsTemp.Tables[0];
        }

        /// <summary>
        /// Escapes a value for use inside a quoted LIKE pattern of a row filter.
        /// </summary>
        /// <param name="value">The value to escape.</param>
        /// <returns>The escaped value.</returns>
        private static string EscapeLikeValue(string value)
        {
            // Null or empty input comes back unchanged.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    // In a row filter LIKE, * and % are wildcards and brackets escape. Wrapping
                    // the character in brackets makes it literal, e.g. "50%" becomes "50[%]".
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        sb.Append('[').Append(c).Append(']');
                        break;
                    // A doubled quote keeps the quoted filter literal closed, e.g. "O'Neil"
                    // becomes "O''Neil".
                    case '\'':
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Handles the 'Forward' action.
        /// </summary>
        protected override void Forward()
        {
            SendProductionOrderLineSelected();
        }

        /// <summary>
        /// Handles the 'Back' action.
        /// </summary>
        protected override void Back()
        {
            SendBackRequested();
        }

        /// <summary>
        /// Handles the 'Refresh' action.
        /// </summary>
        protected override void RefreshContent()
        {
            // Refresh skips ForwardValidation and needs no selection.
            PrepareToSendReply();
            m_replyChannel.RefreshRequested();
        }

        /// <summary>
        /// Captures key press messages.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // The grid gets the key first and Handled records whether it used it. The base handler
            // runs in either case.
            e.Handled = m_dgProductionOrderLine.ProcessKey(e.KeyCode);
            base.InterceptKeyDown(e);
        }

        /// <summary>
        /// Handles the Enter event of the m_dgProductionOrderLine control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_dgProductionOrderLine_Enter(object sender, EventArgs e)
        {
            // Focus goes back to the text box so typing keeps filtering the list.
            m_txtProductionOrderLine.Focus();
        }

        /// <summary>
        /// Gets or sets the reply channel.
        /// </summary>
        public ISelectProductionOrderLineScreenReply ReplyChannel
        {
            set
            {
                this.m_replyChannel = value;
            }
        }

        /// <summary>
        /// Production order lines to be selected.
        /// </summary>
        public DataSet ProductionOrderLineDS
        {
            set
            {
                ProductionOrderLineDataSet.ValidateMatchesDataSet(value);
                this.m_dsProductionOrderLine = value;
            }
        }

        /// <summary>
        /// Send Back requested event.
        /// </summary>
        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Send production order line selected event.
        /// </summary>
        private void SendProductionOrderLineSelected()
        {
            // A line must be selected. Validation runs before PrepareToSendReply, so a failed
            // check sends nothing.
            if (m_dgProductionOrderLine.DataGridView.SelectedRows.Count > 0)
            {
                if (!ForwardValidation())
                {
                    return;
                }

                PrepareToSendReply();
                // The line number comes from the selected row of the table currently shown, which
                // may be filtered. A DBNull or non-numeric value makes Convert.ToInt32 throw.
                m_replyChannel.ProductionOrderLineSelected(
                    Convert.ToInt32(m_dgProductionOrderLine.DataGridView.SelectedRows[0].Cells[ProductionOrderLineDataSet.Columns.PRODUCTION_ORDER_LINE_NUM.Name].Value));
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                m_dgProductionOrderLine.Focus();
            }
        }

        /// <summary>
        /// Sets the base reply channel.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set
            {
                base.BaseReplyChannel = value;
            }
        }

        /// <summary>
        /// Sets the list of quick access buttons.
        /// </summary>
        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set
            {
                base.ListOfQuickAccessButtons = value;
            }
        }

        /// <summary>
        /// Sets the calling workflow.
        /// </summary>
        string IBaseScreen.CallingWorkflow
        {
            set
            {
                base.CallingWorkflow = value;
            }
        }
    }
}
