using System;
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.WinGui.TouchScreen;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;
using DataGridViewColumn = System.Windows.Forms.DataGridViewColumn;
using DataSet = System.Data.DataSet;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    /// <summary>
    /// Shows a set of weight registrations, where you can remove all or one particular
    /// </summary>
    public partial class BatchWeighingTaskScreen : BaseScreen, IBatchWeighingTaskScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The channel we'll be using to send back requests.
        /// </summary>
        private IBatchWeighingTaskScreenReply m_replyChannel = null;

        /// <summary>
        /// Set from outside before the screen loads. It chooses both the start/stop button text in
        /// OnLoad and which request a click sends, and this screen never changes it itself.
        /// </summary>
        private bool m_isAlreadyStarted;

        /// <summary>
        /// The <see cref="DataSet"/> to show all weight registrations.
        /// </summary>
        private DataSet m_dsWeightRegistration = new DataSet();

        /// <summary>
        /// Refresh time in sec for time spent on this screen
        /// </summary>
        private int m_refreshTimeInSeconds = 30;

        private DocumentObjectInfo m_docInfo;

        /// <summary>
        /// Stays at MinValue until OnLoad sets the deadline, and any tick compared against MinValue
        /// would request a refresh at once.
        /// </summary>
        private DateTime m_maxRefreshTime = DateTime.MinValue;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchWeighingTaskScreen"/> class.
        /// </summary>
        public BatchWeighingTaskScreen()
        {
            InitializeComponent();

            //Grid row renderer to show the values
            var wrRowRenderer = new DataGridControlRowRenderer(typeof(WeightRegistrationVisualizer));
            // The second argument names a WeightRegistrationVisualizer property as a string, so
            // renaming that property breaks the mapping without a compile error.
            wrRowRenderer.PropertyMappings.Add(
                new DataGridControlRowRendererPropertyMapping(KnownDataSets.WeightRegistrationDataSet.Columns.UOM.Name, "Uom"));
            wrRowRenderer.PropertyMappings.Add(
                new DataGridControlRowRendererPropertyMapping(KnownDataSets.WeightRegistrationDataSet.Columns.NET_QUANTITY.Name, "NetQuantity"));
            wrRowRenderer.PropertyMappings.Add(
                new DataGridControlRowRendererPropertyMapping(KnownDataSets.WeightRegistrationDataSet.Columns.TARE_QUANTITY.Name, "TareQuantity"));
            wrRowRenderer.PropertyMappings.Add(
                new DataGridControlRowRendererPropertyMapping(KnownDataSets.WeightRegistrationDataSet.Columns.GROSS_QUANTITY.Name, "GrossQuantity"));
            wrRowRenderer.PropertyMappings.Add(
                new DataGridControlRowRendererPropertyMapping(KnownDataSets.WeightRegistrationDataSet.Columns.WEIGHT_DATE.Name, "CreateDateTime"));
            wrRowRenderer.PropertyMappings.Add(
                new DataGridControlRowRendererPropertyMapping(KnownDataSets.WeightRegistrationDataSet.Columns.SCALE_NAME.Name, "ScaleName"));
            m_dgWeightRegistration.ControlRowRenderer = wrRowRenderer;
        }

        #endregion

        #region Events

        /// <summary>
        /// Called when [load].
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            //Call Base class
            base.OnLoad(e);

            EnableToolBarButtons(ToolBarButtons.Back);

            //Bind the items and show them
            if (m_dsWeightRegistration.Tables.Count > 0)
            {
                // Only the first table is shown. With no tables the grid keeps the null data
                // source from the designer.
                this.m_dgWeightRegistration.DataSource = m_dsWeightRegistration.Tables[0];
            }

            // Must match the choice in the start/stop click handler, which reads the same flag.
            if (!m_isAlreadyStarted)
            {
                m_btnStartStop.SetHideKeyAndButtonText(this, "MSG_BUTTON_START_WEIGHT_REGISTRATION");
            }
            else
            {
                m_btnStartStop.SetHideKeyAndButtonText(this, "MSG_BUTTON_STOP_WEIGHT_REGISTRATION");
            }
            m_btnDeleteRegistration.SetHideKeyAndButtonText(this, "MSG_BUTTON_DELETE_REGISTRATION");
            m_btnDeleteAllRegistrations.SetHideKeyAndButtonText(this, "MSG_BUTTON_DELETE_ALL_REGISTRATIONS");

            // The deadline is set before the timer starts so the first tick does not compare
            // against MinValue. With the default 30 s and a 1000 ms tick, the refresh request goes
            // out on the first tick more than 30 s after load, up to about a second late. Zero or
            // a negative value makes the first tick send it.
            m_maxRefreshTime = DateTime.Now.AddSeconds(Convert.ToDouble(m_refreshTimeInSeconds));
            m_timerRefresh.Enabled = true;
        }

        /// <summary>
        /// Back this instance.
        /// </summary>
        protected override void Back()
        {
            // SendBackRequested stops the refresh timer before replying so no refresh request
            // follows the back request.
            SendBackRequested();
        }

        /// <summary>
        /// Intercepts the key down.
        /// </summary>
        /// <param name="e">The e.</param>
        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // The grid gets the key first, and the base handler is still called whether or not the
            // grid used it.
            e.Handled = m_dgWeightRegistration.ProcessKey(e.KeyCode);

            base.InterceptKeyDown(e);
        }

        /// <summary>
        /// Handles the Enter event of the m_dgWeightRegistration control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_dgScale_Enter(object sender, EventArgs e)
        {
        }

        #region Implementation of IBatchWeighingTaskScreen

        /// <summary>
        /// Sets the reply channel.
        /// </summary>
        /// <value>
        /// The reply channel.
        /// </value>
        public IBatchWeighingTaskScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        public bool IsAlreadyStarted
        {
            set { m_isAlreadyStarted = value; }
        }
        /// <summary>
        /// Sets refresh time
        /// </summary>
        /// <value>
        /// The time in sec
        /// </value>
        public int RefreshTimeInSeconds
        {
            // Read only in OnLoad, so a change after the screen has loaded takes effect on the
            // next load.
            set { m_refreshTimeInSeconds = value; }
        }

        public DocumentObjectInfo DocInfo
        {
            set { m_docInfo = value; }
        }

        /// <summary>
        /// Sets the weight registration DS.
        /// </summary>
        /// <value>
        /// The weight registration DS.
        /// </value>
        public DataSet WeightRegistrationDS
        {
            set
            {
                // The schema is checked before the current set is replaced.
                KnownDataSets.WeightRegistrationDataSet.ValidateMatchesDataSet(value);
                m_dsWeightRegistration = value;
            }
        }

        /// <summary>
        /// Sends the back requested.
        /// </summary>
        private void SendBackRequested()
        {
            //Disable the different timers
            m_timerRefresh.Enabled = false;
            //Prepare the reply
            PrepareToSendReply();
            //Send it
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Sends the refresh requested.
        /// </summary>
        private void SendRefreshRequested()
        {
            // Does not stop the timer itself; the tick handler does that before calling it.
            PrepareToSendReply();
            m_replyChannel.RefreshRequested();
        }

        /// <summary>
        /// Sends the request to delete the selected registration.
        /// </summary>
        private void SendDeleteRegistration()
        {
            //Disable the different timers
            m_timerRefresh.Enabled = false;
            //Value changed so check if there is a selected row
            if (m_dgWeightRegistration.DataGridView.SelectedRows.Count > 0)
            {
                //Request a change
                PrepareToSendReply();
                //Send the request
                m_replyChannel.DeleteRegistration((int)m_dgWeightRegistration.DataGridView.SelectedRows[0].Cells[KnownDataSets.WeightRegistrationDataSet.Columns.INTERNAL_KEY.Name].Value);
            }
            else
            {
                //No item selected give feedback so the user can select an item
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"));
                //Set the focus to the registration list so the user can select an item
                m_dgWeightRegistration.Focus();

                //Enable the different timers
                m_timerRefresh.Enabled = true;
            }
        }

        #endregion
        #endregion

        #region Private events

        /// <summary>
        /// Handles the Click event of the m_btnDeleteAllRegistrations control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_btnDeleteAllRegistrations_Click(object sender, EventArgs e)
        {
            //Disable the different timers
            m_timerRefresh.Enabled = false;
            //Prepare the reply
            PrepareToSendReply();
            //Send it
            m_replyChannel.DeleteAllRegistrations();
        }

        /// <summary>
        /// Handles the Click event of the m_btnStartStop control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_btnStartStop_Click(object sender, EventArgs e)
        {
            //Disable the different timers
            m_timerRefresh.Enabled = false;
            //Prepare the reply
            PrepareToSendReply();
            //Send it
            if (m_isAlreadyStarted)
            {
                // The flag is not flipped here. The button text and this choice change only when
                // IsAlreadyStarted is set again and OnLoad runs.
                m_replyChannel.StopWeighing();
            }
            else
            {
                m_replyChannel.StartWeighing();
            }
        }

        /// <summary>
        /// Handles the Click event of the m_btnDeleteRegistration control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_btnDeleteRegistration_Click(object sender, EventArgs e)
        {
            // When no row is selected the timer is turned back on without a new deadline, so if
            // the deadline has passed the next tick requests a refresh.
            SendDeleteRegistration();
        }

        /// <summary>
        /// Handles the Tick event of the refresh timer.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_timerRefresh_Tick(object sender, EventArgs e)
        {
            if (DateTime.Now > m_maxRefreshTime)
            {
                // Stopping first means one expired deadline sends one refresh request. Only OnLoad
                // or a delete with no selection turns the timer on again.
                m_timerRefresh.Enabled = false;
                SendRefreshRequested();
            }
        }
        #endregion
    }
}
