/*
 * Shows a data set of time registrations in a touch grid, one TimeRegistrationVisualizer control
 * per row, and reports the user's choices through a reply channel. The caller sets the reply
 * channel, data set, object type and document number before the screen loads, because OnLoad reads
 * them once to bind the grid, localize the texts and fill the header visualizer. Each button
 * handler reads the DOC_ENTRY cell of the selected row and, after PrepareToSendReply, calls the
 * matching reply-channel method; with no row selected it shows an error instead. Back and Forward
 * go through the same channel, and Forward only does so once ForwardValidation passes.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.SlimScreen.Interfaces.TimeRegistration;
using Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.TimeRegistration
{
    /// <summary>
    /// Screen with options for time registration overview. 
    /// </summary>
    public partial class TimeRegistrationOverviewScreen : BaseScreen, ITimeRegistrationOverviewScreen
    {
        #region fields

        /// <summary>
        /// The logger is named after the declaring type, found by reflection.
        /// </summary>
        private static readonly Fensanix.Foundation.Diagnostics.ILog s_log = Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Must be assigned through ReplyChannel before the user can press a button, Back or
        /// Forward, since every one of those calls into it without a null check.
        /// </summary>
        private ITimeRegistrationOverviewScreenReply m_replyChannel;
        private string m_objectType;
        private int m_docEntry;
        private int m_docNum;
        private int? m_lineNum;
        
        /// <summary>
        /// Starts as an empty DataSet so the Tables.Count check in OnLoad still works when
        /// DSTimeRegistration is never set.
        /// </summary>
        DataSet m_dsTimeRegistrations = new DataSet();

        #endregion

        #region constructors
        /// <summary>
        /// Default constructor of Time Registration screen
        /// </summary>
        public TimeRegistrationOverviewScreen()
        {
            InitializeComponent();
            EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Keyboard | ToolBarButtons.Forward);

            // Each grid row is drawn by a TimeRegistrationVisualizer. Each mapping pairs a data
            // set column name with the name of a visualizer property.
            DataGridControlRowRenderer controlRowRenderer = new DataGridControlRowRenderer( typeof(TimeRegistrationVisualizer) );
            controlRowRenderer.PropertyMappings.Add( new DataGridControlRowRendererPropertyMapping( KnownDataSets.TimeRegistrationDataSet.Columns.HOURS.Name, "Hours" ) );
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.TimeRegistrationDataSet.Columns.HOURS_DOWN.Name, "HoursDown"));
            controlRowRenderer.PropertyMappings.Add( new DataGridControlRowRendererPropertyMapping( KnownDataSets.TimeRegistrationDataSet.Columns.ITEM_DESCRIPTION.Name, "Product" ) );
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.TimeRegistrationDataSet.Columns.ITEMCODE.Name, "ItemCode"));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.TimeRegistrationDataSet.Columns.OPERATORS.Name, "Operators"));
            this.m_dgTimeRegistrationOverview.ControlRowRenderer = controlRowRenderer;
        }

        #endregion

        #region Nested Properties

        public ITimeRegistrationOverviewScreenReply ReplyChannel {
            set
            {
                this.m_replyChannel = value;
            }
        }

        public DataSet DSTimeRegistration {
            set {
                // The value is checked against the OVERVIEW columns before it is stored, so if the
                // check throws, the previous data set stays in place.
                KnownDataSets.TimeRegistrationDataSet.ValidateMatchesDataSet( value, KnownDataSets.TimeRegistrationDataSet.Columns.OVERVIEW );
                this.m_dsTimeRegistrations = value;
            }
        }

        /// <summary>
        /// Read in OnLoad to build a message key: for example, "17" gives the key
        /// "SboObjectType.17".
        /// </summary>
        public string ObjectType
        {
            set {
                this.m_objectType = value;
            }
        }

        public int DocEntry {
            set {
                this.m_docEntry = value;
            }
        }

        /// <summary>
        /// Shown in the header visualizer during OnLoad, so it must be set before the screen loads.
        /// </summary>
        public int DocNum {
            set {
                this.m_docNum = value;
            }
        }

        public int? LineNum
        {
            set {
                this.m_lineNum = value;
            }
        }
        #endregion

        #region UI elements event handlers

        private void m_btnAdjustHours_Click( object sender, EventArgs e )
        {
            // When SetAdjustHoursClickEnabled has turned the flag off, the click is ignored
            // without any message.
            if (!m_btnAdjustHoursClickEnabled)
            {
                return;
            }
            // The grid has MultiSelect off, so index 0 is the only selected row.
            if ( this.m_dgTimeRegistrationOverview.DataGridView.SelectedRows.Count > 0 )
            {
                PrepareToSendReply();
                // Sends the registration's DOC_ENTRY and its current HOURS value. Convert turns a
                // null cell into 0.
                this.m_replyChannel.AdjustHours( Convert.ToInt32( this.m_dgTimeRegistrationOverview.DataGridView.SelectedRows[ 0 ].Cells[KnownDataSets.TimeRegistrationDataSet.Columns.DOC_ENTRY.Name].Value ), 
                Convert.ToDouble(this.m_dgTimeRegistrationOverview.DataGridView.SelectedRows[0].Cells[KnownDataSets.TimeRegistrationDataSet.Columns.HOURS.Name].Value));
            }
            else
            {
                // Shows the error and puts focus back on the grid so the user can pick a row.
                NotifyInvalidInput( GetMessage( "MSG_ERROR_NO_ITEM_SELECTED" ), false );
                this.m_dgTimeRegistrationOverview.Focus();
            }
        }

        private void m_btnAdjustOperators_Click( object sender, EventArgs e )
        {
            // Follows the same selection check as AdjustHours but has no enabled flag, and sends
            // only DOC_ENTRY.
            if ( this.m_dgTimeRegistrationOverview.DataGridView.SelectedRows.Count > 0 )
            {
                PrepareToSendReply();
                this.m_replyChannel.AdjustOperators( Convert.ToInt32( this.m_dgTimeRegistrationOverview.DataGridView.SelectedRows[ 0 ].Cells[KnownDataSets.TimeRegistrationDataSet.Columns.DOC_ENTRY.Name].Value ) );
            }
            else
            {
                NotifyInvalidInput( GetMessage( "MSG_ERROR_NO_ITEM_SELECTED" ), false );
                this.m_dgTimeRegistrationOverview.Focus();
            }
        }

        private void m_btnDelete_Click( object sender, EventArgs e )
        {
            // Same pattern; the reply channel receives only DOC_ENTRY of the selected row.
            if ( this.m_dgTimeRegistrationOverview.DataGridView.SelectedRows.Count > 0 )
            {
                PrepareToSendReply();
                this.m_replyChannel.DeleteRegistration( Convert.ToInt32( this.m_dgTimeRegistrationOverview.DataGridView.SelectedRows[ 0 ].Cells[KnownDataSets.TimeRegistrationDataSet.Columns.DOC_ENTRY.Name].Value ) );
            }
            else
            {
                NotifyInvalidInput( GetMessage( "MSG_ERROR_NO_ITEM_SELECTED" ), false );
                this.m_dgTimeRegistrationOverview.Focus();
            }
        }

        #endregion

        #region base screen overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Only the first table is bound; with no tables the grid keeps its null DataSource.
            if (this.m_dsTimeRegistrations.Tables.Count>0)
            {
                this.m_dgTimeRegistrationOverview.DataSource = this.m_dsTimeRegistrations.Tables[0];        
            }
            this.m_btnAdjustHours.SetHideKeyAndButtonText(this, "MSG_BUTTON_ADJUST_HOURS");
            this.m_btnAdjustOperators.SetHideKeyAndButtonText(this, "MSG_BUTTON_ADJUST_OPERATORS");
            this.m_btnDeleteRegistration.SetHideKeyAndButtonText(this, "MSG_BUTTON_DELETE");

            m_lblTimeRegistrationHeader.Text = GetMessage("MSG_COLUMN_TIME_REGISTRATION_TYPE");
            m_lblOperatorsHeader.Text = GetMessage("MSG_COLUMN_OPERATORS");
            m_lblHoursHeader.Text = GetMessage("MSG_COLUMN_HOURS_WORKED");
            m_lblHoursDownHeader.Text = GetMessage("MSG_COLUMN_HOURS_DOWN");

            // The object type is localized through a key built from its value.
            this.timeRegistrationOverviewHeaderStatusVisualizer1.ObjectType = GetMessage("SboObjectType." + m_objectType);
            this.timeRegistrationOverviewHeaderStatusVisualizer1.DocNum = m_docNum;
            
            this.m_dgTimeRegistrationOverview.Focus();

            // Defers AfterLoad until the pending binding and layout messages are handled. The
            // selection can then be cleared after the grid has filled, so no row starts selected
            // and the buttons report "no item selected" until the user taps a row.
            this.BeginInvoke(new MethodInvoker(AfterLoad));
        }

        protected override void Back()
        {
            PrepareToSendReply();
            this.m_replyChannel.BackRequested();
        }

        protected override void Forward()
        {
            // A failed validation keeps the user on this screen and sends no reply.
            if (!ForwardValidation())
            {
                return;
            }
            PrepareToSendReply();
            this.m_replyChannel.ForwardRequested();
        }

        /// <summary>
        /// Keeps the click guard and the button image in step: the disabled stopwatch image marks a
        /// button whose clicks are ignored.
        /// </summary>
        private void SetAdjustHoursClickEnabled(bool enabled)
        {
            this.m_btnAdjustHoursClickEnabled = enabled;
            this.m_btnAdjustHours.Image = enabled ? Properties.Resources.stopwatch : Properties.Resources.stopwatch_DISABLED;
        }

        private bool m_btnAdjustHoursClickEnabled = true;

        #endregion

        #region Private methods

        private void AfterLoad()
        {
            this.m_dgTimeRegistrationOverview.DataGridView.ClearSelection();
        }

        #endregion
    }
}
