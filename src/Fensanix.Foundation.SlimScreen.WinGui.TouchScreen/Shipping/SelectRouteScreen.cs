using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Data.DataSetClient;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.Interfaces.Shipping;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Shipping
{
    /// <summary>
    /// The screen for selecting which route from the Route List, we want to move from it.
    /// </summary>
    /// <remarks>
    /// The application will send a <see cref="ISelectRouteScreenReply"/> interface for 
    /// user interactions. Back, Forward, and Refresh buttons visible. A text box for input 
    /// and the data grid control showing the route list.
    /// </remarks>
    public partial class SelectRouteScreen : BaseScreen, ISelectRouteScreen
    {
        #region Members

        /// <summary>
        /// The application UI agent will send interface commands from this variable.
        /// </summary>
        private ISelectRouteScreenReply m_replyChannel;

        /// <summary>
        /// Starts as an empty DataSet, so the grid stays unbound until RouteDS supplies the route
        /// tables.
        /// </summary>
        private DataSet m_dsRoute = new DataSet();

        #endregion

        #region Constructor and class overrides

        /// <summary>
        /// The default constructor of screen.
        /// </summary>
        public SelectRouteScreen()
        {
            InitializeComponent();

            //set visible the buttons Back, Refresh and Forward 
            this.EnableToolBarButtons(ToolBarButtons.Back |
                                        ToolBarButtons.Forward |
                                        ToolBarButtons.RefreshContent);

            // Each grid row is drawn by a RouteVisualizer, and only the description and date
            // columns are mapped onto it.
            DataGridControlRowRenderer rowRenderer = new DataGridControlRowRenderer(typeof(RouteVisualizer));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
              KnownDataSets.RouteDataSet.Columns.ROUTE_DESCRIPTION.Name, "RouteDescription"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
              KnownDataSets.RouteDataSet.Columns.ROUTE_DATE.Name, "RouteDate"));

            m_dgRoute.ControlRowRenderer = rowRenderer;
        }

        /// <summary>
        /// Initializes the screen, shows them from the <see cref="m_dsRoute"/> dataset, and set the focus
        /// to the text box of input.
        /// </summary>
        /// <param name="e">The Load event arguments.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Without a table, the grid keeps no data source and the Enter shortcut finds nothing
            // to accept.
            if (this.m_dsRoute.Tables.Count > 0)
            {
                this.m_dgRoute.DataSource = this.m_dsRoute.Tables[0];
            }

            this.m_txtRoute.Focus();
        }

        /// <summary>
        /// Intercepts the key press of user, and sets the pre-selected route, if further only one line present in the data table.
        /// </summary>
        /// <param name="e">KeyPress event arguments including the pressed key's value and flags.</param>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, nameof(e));

            // KeyChar 13 is Enter. It is only acted on while the filter box has focus.
            if (this.m_txtRoute.Focused && e.KeyChar == (char)Keys.Enter)
            {
                // Enter accepts only when the filter leaves exactly one row. With zero or several
                // rows nothing is sent.
                if (this.m_dgRoute.DataSource is DataTable &&
                    (this.m_dgRoute.DataSource as DataTable).Rows.Count == 1)
                {
                    this.SendRouteSelected();
                }

                // Enter is consumed even when no route was sent.
                e.Handled = true;
            }

            base.OnKeyPress(e);
        }

        /// <summary>
        /// Filters the route list by the input text, matching the route template, the route description or the document entry.
        /// </summary>
        /// <param name="sender">The TextChanged event sender.</param>
        /// <param name="e">The TextChanged event arguments. Not used.</param>
        private void m_txtRoute_TextChanged(object sender, EventArgs e)
        {
            if (this.m_dsRoute.Tables.Count == 0)
            {
                return;
            }

            //clone the current dataset, so we might not need to reload it, if the filtering changes
            DataSet ds = this.m_dsRoute.Clone();

            // The '*' on both sides makes LIKE a substring match, e.g. text "12" matches "3124".
            string escapedText = DataSetCommandHelper.FormatAndEscapeColumnValue(
              "*" + BarcodeHelper.StripAimIds(this.m_txtRoute.Text) + "*", CultureInfo.InvariantCulture);
            // CONVERT turns DOC_ENTRY into text, so LIKE can match digits of the number.
            string filter = KnownDataSets.RouteDataSet.Columns.ROUTE_TEMPLATE.Name + " like " + escapedText +
              " OR " + KnownDataSets.RouteDataSet.Columns.ROUTE_DESCRIPTION.Name + " like " + escapedText +
              " OR CONVERT(" + KnownDataSets.RouteDataSet.Columns.DOC_ENTRY.Name + " ,'System.String') like " + escapedText;

            // The filter always runs against the full m_dsRoute, not the last result, so deleting
            // characters widens the list again. Matches are ordered by DOC_ENTRY.
            DataRow[] rows = this.m_dsRoute.Tables[0].Select(filter, KnownDataSets.RouteDataSet.Columns.DOC_ENTRY.Name);

            foreach (DataRow row in rows)
            {
                // A DataRow belongs to one table only, so its values are copied into the
                // schema-only clone.
                ds.Tables[0].Rows.Add(row.ItemArray);
            }

            // The Enter shortcut reads the row count of this filtered table.
            m_dgRoute.DataSource = ds.Tables[0];
        }

        /// <summary>
        /// Once the Forward button is pressed, we need to accept the value from the route selection.
        /// </summary>
        /// <remarks>
        /// <para>
        /// <u>Display</u>: On UI thread.
        /// </para>
        /// </remarks>
        protected override void Forward()
        {
            this.SendRouteSelected();
        }

        /// <summary>
        /// When the Back button is pressed, we notify the UI agent that the user wants to go back.
        /// </summary>
        /// <remarks>
        /// <para>
        /// <u>Display</u>: On UI thread.
        /// </para>
        /// </remarks>
        protected override void Back()
        {
            this.SendBackRequested();
        }

        /// <summary>
        /// Asks the UI Agent to refresh the screen content
        /// </summary>
        protected override void RefreshContent()
        {
            SendRefreshRequested();
        }

        /// <summary>
        /// When the grid is entered, we set the focus to the input box. Entering the grid using the Back-Tab key is
        /// not possible, therefore we need to enter this way that list of users too.
        /// </summary>
        /// <param name="sender">This instance.</param>
        /// <param name="e">Not used.</param>
        private void m_dgRoute_Enter(object sender, EventArgs e)
        {
            this.m_txtRoute.Focus();
        }

        /// <summary>
        /// Intercepts and handles keys that allow keyboard-only navigation of the route grid.
        /// </summary>
        /// <param name="e">KeyDown event arguments including the pressed key's value and flags.</param>
        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // Only keys the grid used are marked handled; the rest still reach the base handling.
            e.Handled = this.m_dgRoute.ProcessKey(e.KeyCode);

            base.InterceptKeyDown(e);
        }

        /// <summary>
        /// Registering an <see cref="ISelectRouteScreenReply"/> interface for communication purposes.
        /// </summary>
        public ISelectRouteScreenReply ReplyChannel
        {
            set
            {
                this.m_replyChannel = value;
            }
        }

        /// <summary>
        /// Stores the dataset containing the available route list.
        /// </summary>
        public DataSet RouteDS
        {
            set
            {
                KnownDataSets.RouteDataSet.ValidateMatchesDataSet(value);
                m_dsRoute = value;

                if (m_dsRoute.Tables.Count > 0)
                {
                    m_dgRoute.DataSource = m_dsRoute.Tables[0];
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Notifies the UI agent that the user wants to refresh the screen.
        /// </summary>
        private void SendRefreshRequested()
        {
            PrepareToSendReply();
            this.m_replyChannel.RefreshRequested();
        }

        /// <summary>
        /// Notifies the UI agent about, user wants to do back a screen.
        /// </summary>
        private void SendBackRequested()
        {
            PrepareToSendReply();
            this.m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Notifies the UI agent, which route to move from, that was selected by the user.
        /// Method checks whether the user has selected which row to move from.
        /// </summary>
        private void SendRouteSelected()
        {
            // At most one row can be selected because the grid has MultiSelect off.
            if (this.m_dgRoute.DataGridView.SelectedRows.Count > 0)
            {
                // A failed validation returns without any reply.
                if (!ForwardValidation())
                {
                    return;
                }

                PrepareToSendReply();
                // The route is identified to the agent by the integer DOC_ENTRY of the selected
                // row.
                this.m_replyChannel.RouteSelected(Convert.ToInt32(this.m_dgRoute.DataGridView.SelectedRows[0].Cells[KnownDataSets.RouteDataSet.Columns.DOC_ENTRY.Name].Value));
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                // Focusing the grid raises its Enter event, which hands focus back to the filter
                // box.
                this.m_dgRoute.Focus();
            }
        }

        #endregion
    }
}
