/*
 * Lets the operator pick a driver on a touch screen, either by typing or scanning into a text box
 * or by tapping or arrow-keying through a grid whose rows are each drawn by a DriverVisualizer.
 * Choosing a grid row copies its DRIVER column into the text box and returns focus there, so the
 * text box always holds the value that will be sent. Pressing Enter in the text box, or the
 * Forward button, reports the text through the reply channel, and Back reports a back request.
 * DriverDS, AllowToGoBack and EnabledToolBarButtons are read in OnLoad, so they take effect only
 * if set before the screen loads; ReplyChannel must be set before any reply is sent.
 */
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    /// <summary>
    /// Screen of slim screen for selecting drivers.
    /// </summary>
    public partial class SelectDriverScreen : BaseScreen, ISelectDriverScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private ISelectDriverScreenReply m_replyChannel;
        private bool m_allowEmptyDriverName;
        private bool m_allowToGoBack;
        /// <summary>
        /// Holds the flags given through EnabledToolBarButtons; None means OnLoad chooses the
        /// buttons from m_allowToGoBack.
        /// </summary>
        private ToolBarButtons m_enabledToolBarButtons;

        /// <summary>
        /// The explicit IBaseScreen setters pass each value straight to the matching BaseScreen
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

        /// <remarks>
        /// Required by the WinForms designer.
        /// </remarks>
        [ControlCustomization("txtDriver", false)]
        private TextBoxWithHint m_txtDriver;

        /// <summary>
        /// Sets the Enabled ToolBar Buttons for the view.
        /// </summary>
        /// <value>
        /// The Enabled ToolBar Buttons set for the view.
        /// </value>
        public int EnabledToolBarButtons
        {
            set
            {
                // The integer is cast directly to the ToolBarButtons flags, so callers pass the
                // combined flag bits.
                this.m_enabledToolBarButtons = (ToolBarButtons) value;
            }
        }

        /// <summary>
        /// The list of driver
        /// </summary>
        private DataSet m_dsDriver = new DataSet();

        /// <summary>
        /// Initializes a new instance of the SelectDriverScreen class.
        /// </summary>
        public SelectDriverScreen()
        {
            this.InitializeComponent();

            // Each grid row is drawn by a DriverVisualizer, and the row's DRIVER column value is
            // written into its DriverName property, which sets the visualizer's label text.
            var controlRenderer = new DataGridControlRowRenderer(typeof(DriverVisualizer));
            controlRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.DriverDataSet.Columns.DRIVER.Name, "DriverName"));
            this.m_dgDriver.ControlRowRenderer = controlRenderer;
        }

        protected override void OnLoad(EventArgs e)
        {
            ToolBarButtons enabledButtons = this.m_enabledToolBarButtons;
            // With no buttons configured, AllowToGoBack true gives Forward | Back and false gives
            // Forward only; any other configured set is used unchanged.
            if (enabledButtons == ToolBarButtons.None)
            {
                enabledButtons |= this.m_allowToGoBack ? ToolBarButtons.Forward | ToolBarButtons.Back : ToolBarButtons.Forward;
            }

            base.OnLoad(e);

            // Only the first table is bound; a DataSet with no tables leaves the grid without
            // data.
            if (this.m_dsDriver.Tables.Count > 0)
            {
                this.m_dgDriver.DataSource = this.m_dsDriver.Tables[0];
            }

            this.EnableToolBarButtons(enabledButtons);
            // Focus starts in the text box so typed or scanned input lands there at once.
            this.m_txtDriver.Focus();
            this.m_txtDriver.SelectAll();
        }

        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            // Enter in the text box submits the same way as Forward; marking it handled keeps the
            // key from reaching the text box.
            if (this.m_txtDriver.Focused && e.KeyChar == '\r')
            {
                this.SendDriverSelected();
                e.Handled = true;
            }

            base.OnKeyPress(e);
        }

        protected override void Forward()
        {
            this.SendDriverSelected();
        }

        protected override void Back()
        {
            this.SendBackRequested();
        }

        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // ProcessKey reports whether the grid used the key; only then is the newly selected
            // row's DRIVER value copied into the text box.
            e.Handled = this.m_dgDriver.ProcessKey(e.KeyCode);
            if (e.Handled)
            {
                this.m_txtDriver.Text = this.m_dgDriver.DataGridView.SelectedRows[0].Cells[KnownDataSets.DriverDataSet.Columns.DRIVER.Name].Value.ToString();
                this.m_txtDriver.Focus();
                this.m_txtDriver.SelectAll();
            }

            base.InterceptKeyDown(e);
        }

        /// <summary>
        /// The grid never keeps focus: entering it sends focus back to the text box, so Enter and
        /// scanner input still reach the text box.
        /// </summary>
        private void m_dgDriver_Enter(object sender, EventArgs e)
        {
            this.m_txtDriver.Focus();
            this.m_txtDriver.SelectAll();
        }

        private void m_dgDriver_MouseDown(object sender, MouseEventArgs e)
        {
            // A tap that leaves no row selected changes nothing except restoring focus to the text
            // box.
            if (this.m_dgDriver.DataGridView.SelectedRows.Count > 0)
            {
                this.m_txtDriver.Text = this.m_dgDriver.DataGridView.SelectedRows[0].Cells[KnownDataSets.DriverDataSet.Columns.DRIVER.Name].Value.ToString();
            }
            this.m_txtDriver.Focus();
            this.m_txtDriver.SelectAll();
        }

        #region ISelectDriverScreen Member
        /// <summary>
        /// Gets or sets the reply channel.
        /// </summary>
        /// <value>The reply channel.</value>
        public ISelectDriverScreenReply ReplyChannel
        {
            set
            {
                this.m_replyChannel = value;
            }
        }

        /// <summary>
        /// Gets or sets the list of drivers to be selected.
        /// </summary>
        /// <value>The list of driver to be selected.</value>
        /// <exception cref="Fensanix.Foundation.Exceptions.ValidationFailedException">If <paramref name="value"/> does not match the defined DataSet.</exception>
        public DataSet DriverDS
        {
            set
            {
                // Validation runs before the assignment, so a DataSet that fails validation does
                // not replace the current one.
                KnownDataSets.DriverDataSet.ValidateMatchesDataSet(value);
                this.m_dsDriver = value;
            }
        }

        /// <summary>
        /// Gets or sets whether back is allowed.
        /// </summary>
        /// <value>Whether back is allowed.</value>
        public bool AllowToGoBack
        {
            set
            {
                this.m_allowToGoBack = value;
            }
        }

        /// <summary>
        /// Gets or sets whether empty driver name is allowed.
        /// </summary>
        /// <value>Whether empty driver name is allowed.</value>
        public bool AllowEmptyDriverName
        {
            set
            {
                this.m_allowEmptyDriverName = value;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Sends the back requested.
        /// </summary>
        private void SendBackRequested()
        {
            // PrepareToSendReply is called before each reply-channel call, here and in
            // SendDriverSelected.
            this.PrepareToSendReply();
            this.m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Sends the driver selected.
        /// </summary>
        private void SendDriverSelected()
        {
            // For example, empty text with AllowEmptyDriverName false shows the no-item error and
            // sends nothing, while the same text with it true is sent as an empty name.
            if (!string.IsNullOrEmpty(this.m_txtDriver.Text) ||
                m_allowEmptyDriverName)
            {
                // If ForwardValidation fails, the method returns without sending a reply and
                // without showing this method's error message.
                if (!this.ForwardValidation())
                {
                    return;
                }
                this.PrepareToSendReply();
                // AIM identifiers are stripped so a scanned barcode is sent with the same text as
                // a typed value.
                this.m_replyChannel.DriverSelected(BarcodeHelper.StripAimIds(this.m_txtDriver.Text));
            }
            else
            {
                this.NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                this.m_txtDriver.Focus();
            }
        }
        #endregion       
    }
}
