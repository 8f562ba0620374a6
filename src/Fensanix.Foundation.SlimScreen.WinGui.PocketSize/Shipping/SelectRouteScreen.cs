using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Diagnostics;
using static Fensanix.Foundation.Globalization.Localizer;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.SlimScreen.Interfaces.Shipping;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Shipping
{
    /// <summary>
    /// Provides a Windows Mobile based implementation of <see cref="ISelectRouteScreen" />.
    /// </summary>
    public class SelectRouteScreen : BaseScreen, ISelectRouteScreen, IBaseScreen
    {
        private ISelectRouteScreenReply m_replyChannel;
        /// <summary>
        /// Starts with no tables. The grid is bound to it in OnLoad and in RouteDS, and only once
        /// RouteDS has supplied a table.
        /// </summary>
        private DataSet m_dsRoute = new DataSet();
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectRouteScreen" /> class.
        /// </summary>
        public SelectRouteScreen()
        {
            InitializeComponent();

            EnableToolBarButtons(ToolBarButtons.RefreshContent | ToolBarButtons.Forward | ToolBarButtons.Back);

            // The second argument of each mapping is a RouteVisualizer property name given as a
            // string, so renaming either side is not caught at compile time.
            DataGridControlRowRenderer renderer = new DataGridControlRowRenderer(typeof(RouteVisualizer));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                                                KnownDataSets.RouteDataSet.Columns.ROUTE_DESCRIPTION.Name, "RouteDescription"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                                                KnownDataSets.RouteDataSet.Columns.ROUTE_DATE.Name, "RouteDate"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                                                KnownDataSets.RouteDataSet.Columns.ROUTE_TEMPLATE.Name, "RouteTemplate"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                                                KnownDataSets.RouteDataSet.Columns.DOC_ENTRY.Name, "RouteDocEntry"));
            m_dgRoute.ControlRowRenderer = renderer;
        }

        #region BaseScreen overrides

        #region Form overrides

        /// <summary>
        /// Called after initializing the components.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Setting RouteDS after load rebinds the grid to the new set's first table.
            if (m_dsRoute.Tables.Count > 0)
            {
                m_dgRoute.DataSource = m_dsRoute.Tables[0];
            }

            // Focus starts in the filter box so that typed or scanned text goes straight to the
            // filter.
            m_txtRoute.Focus();
        }

        #endregion

        #region IBaseScreen Members

        /// <summary>
        /// Intercepts key events.
        /// Method cannot be final because if derived from in the SBO engine, it returns an exception.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyPressEventArgs" /> instance containing the event data.</param>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            // Enter is handled only while the filter box has focus.
            if (m_txtRoute.Focused)
            {
                if (e.KeyChar == '\r')
                {
                    // The check runs against whatever the grid shows: the full table before any
                    // typing, or the filtered copy after. So a single route in total is also
                    // picked on Enter.
                    if ((m_dgRoute.DataSource is DataTable) && (((DataTable)m_dgRoute.DataSource).Rows.Count == 1))
                    {
                        // There is only one route so it is automatically selected
                        SendRouteSelected();
                    }

                    // Enter is always consumed here, so with zero or several matching rows it does
                    // nothing.
                    e.Handled = true;
                }
            }

            base.OnKeyPress(e);
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Validates the items on the screen.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Arguments of the event.</param>
        private void m_txtRoute_TextChanged(object sender, EventArgs e)
        {
            if (m_dsRoute.Tables.Count == 0)
            {
                return;
            }

            // Make a new dataset
            DataSet ds = m_dsRoute.Clone();

            // Format and escape criteria.
            string criteria = Data.DataSetClient.DataSetCommandHelper.FormatAndEscapeColumnValue("*" + BarcodeHelper.StripAimIds(m_txtRoute.Text) + "*", CultureInfo.InvariantCulture);

            // Merge criteria, then filter
            string expression = KnownDataSets.RouteDataSet.Columns.ROUTE_TEMPLATE.Name + " like " + criteria + " OR " +
                                KnownDataSets.RouteDataSet.Columns.ROUTE_DESCRIPTION.Name + " like " + criteria + " OR " +
                                "CONVERT(" + KnownDataSets.RouteDataSet.Columns.DOC_ENTRY.Name + " ,'System.String') like " + criteria;

            // Apply filter
            DataRow[] rows = m_dsRoute.Tables[0].Select(expression, KnownDataSets.RouteDataSet.Columns.DOC_ENTRY.Name);

            // Fill up with filtered rows
            foreach (DataRow row in rows)
            {
                // A DataRow belongs to one table, so its values are copied through ItemArray into
                // the cloned table. Select has already sorted the rows by DOC_ENTRY, and that
                // order is kept.
                ds.Tables[0].Rows.Add(row.ItemArray);
            }

            // Set datagrid datasource
            m_dgRoute.DataSource = ds.Tables[0];
        }

        #endregion

        #region Toolbar buttons

        /// <summary>
        /// Called when the Forward toolbar button is clicked.
        /// </summary>
        protected override void Forward()
        {
            this.SendRouteSelected();
        }

        /// <summary>
        /// Called when the Back toolbar button is clicked.
        /// </summary>
        protected override void Back()
        {
            this.SendBackRequested();
        }

        /// <summary>
        /// Called when the Refresh toolbar button is clicked.
        /// </summary>
        protected override void RefreshContent()
        {
            this.SendRefreshRequested();
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Handles the Enter event of the m_dgRoute controls.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event arguments.</param>
        private void m_dgRoute_Enter(object sender, EventArgs e)
        {
            // Focus always goes back to the filter box, so scanner input never lands in the grid.
            // The grid is navigated through InterceptKeyDown instead.
            m_txtRoute.Focus();
        }

        #endregion

        #region Key event

        /// <summary>
        /// Intercepts key down events.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs" /> instance containing the event data.</param>
        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // Every key goes to the grid first, and what ProcessKey reports decides whether the
            // key counts as handled before the base class sees it.
            e.Handled = m_dgRoute.ProcessKey(e.KeyCode);
            base.InterceptKeyDown(e);
        }

        #endregion

        #endregion

        #region ISelectRouteScreen Members

        /// <summary>
        /// Sets the reply channel.
        /// </summary>
        public ISelectRouteScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        /// <summary>
        /// Sets the dataset containing routes.
        /// </summary>
        public DataSet RouteDS
        {
            set
            {
                // The set is checked before it replaces the current one.
                KnownDataSets.RouteDataSet.ValidateMatchesDataSet(value);
                m_dsRoute = value;

                if (m_dsRoute.Tables.Count > 0)
                {
                    m_dgRoute.DataSource = m_dsRoute.Tables[0];
                }
            }
        }

        #endregion

        #region Reply handling

        /// <summary>
        /// Sends the refresh requested message.
        /// </summary>
        private void SendRefreshRequested()
        {
            // ReplyChannel must be set before any toolbar button or Enter is used. Each reply is
            // preceded by PrepareToSendReply.
            this.PrepareToSendReply();
            m_replyChannel.RefreshRequested();
        }

        /// <summary>
        /// Sends the back requested message.
        /// </summary>
        private void SendBackRequested()
        {
            this.PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Sends the route selected message.
        /// </summary>
        private void SendRouteSelected()
        {
            // Only the first selected row is used, because the grid has MultiSelect off.
            if (m_dgRoute.DataGridView.SelectedRows.Count > 0)
            {
                // Forward validation.
                if (!ForwardValidation())
                {
                    return;
                }

                this.PrepareToSendReply();

                // Reads the DOC_ENTRY cell by column name, so that column must stay in the grid's
                // data source.
                m_replyChannel.RouteSelected(Convert.ToInt32(m_dgRoute.DataGridView.SelectedRows[0].Cells[KnownDataSets.RouteDataSet.Columns.DOC_ENTRY.Name].Value));
            }
            else
            {
                // With no row selected, the user gets an error and no reply is sent.
                this.NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                m_dgRoute.Focus();
            }
        }

        #endregion

        #region Dispose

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

            // dispose possible unmanaged resources
            base.Dispose(disposing);
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgRoute;

        [ControlCustomizationAttribute("txtRoute", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtRoute;

        /// <summary>
        /// The IBaseScreen setters are implemented explicitly and only forward to the inherited
        /// properties.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set
            {
                this.BaseReplyChannel = value;
            }
        }

        Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set
            {
                this.ListOfQuickAccessButtons = value;
            }
        }

        string IBaseScreen.CallingWorkflow
        {
            set
            {
                this.CallingWorkflow = value;
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_dgRoute = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
            this.m_txtRoute = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.SuspendLayout();
            // 
            // m_dgRoute
            // 
            this.m_dgRoute.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgRoute.DataSource = null;
            this.m_dgRoute.Location = new System.Drawing.Point(0, 80);
            this.m_dgRoute.MultiSelect = false;
            this.m_dgRoute.Name = "m_dgRoute";
            this.m_dgRoute.Size = new System.Drawing.Size(240, 203);
            this.m_dgRoute.TabIndex = 25;
            this.m_dgRoute.Enter += new System.EventHandler(this.m_dgRoute_Enter);
            // 
            // m_txtRoute
            // 
            this.m_txtRoute.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtRoute.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtRoute.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_txtRoute.ForeColor = System.Drawing.Color.Black;
            this.m_txtRoute.LocalizationKey = null;
            this.m_txtRoute.Location = new System.Drawing.Point(4, 44);
            this.m_txtRoute.Name = "m_txtRoute";
            this.m_txtRoute.Size = new System.Drawing.Size(233, 26);
            this.m_txtRoute.TabIndex = 26;
            this.m_txtRoute.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtRoute.TextChanged += new System.EventHandler(this.m_txtRoute_TextChanged);
            // 
            // SelectRouteScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_txtRoute);
            this.Controls.Add(this.m_dgRoute);
            this.Name = "SelectRouteScreen";
            this.Controls.SetChildIndex(this.m_dgRoute, 0);
            this.Controls.SetChildIndex(this.m_txtRoute, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
