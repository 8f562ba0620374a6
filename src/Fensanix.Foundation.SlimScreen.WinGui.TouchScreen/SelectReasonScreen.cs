/*
 * Shows a reason list for the user to pick from and reports the chosen reason code, or a back
 * request, through a reply channel. The caller sets ReplyChannel, MessageKey, MessageParams and
 * ReasonDS before the screen loads. OnLoad then fills the prompt label and binds the first reason
 * table to the grid. Each edit of the filter box binds the grid to a fresh filtered copy of that
 * table. Forward, or Enter in the filter box when exactly one row is left, sends the code of the
 * selected row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DataSetClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.WinGui;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public partial class SelectReasonScreen : BaseScreen, ISelectReasonScreen, IBaseScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Fields

        
        private ISelectReasonScreenReply m_replyChannel;
        private string m_messageKey;
        private Object[] m_messageParams;
        /// <summary>
        /// Starts as an empty DataSet, so the Tables.Count checks in OnLoad and the filter handler
        /// work even when ReasonDS was never set.
        /// </summary>
        private DataSet m_dsReason = new DataSet();
        #endregion

        #region Constructors

        public SelectReasonScreen()
        {
            InitializeComponent();
            EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward | ToolBarButtons.Keyboard);

            // Each grid row is rendered with ReasonVisualizer, and the REASON_CODE and REASON_NAME
            // columns feed its ReasonCode and ReasonName properties.
            DataGridControlRowRenderer renderer = new DataGridControlRowRenderer(typeof(ReasonVisualizer));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ReasonDataSet.Columns.REASON_CODE.Name, "ReasonCode"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ReasonDataSet.Columns.REASON_NAME.Name, "ReasonName"));
            m_dgReason.ControlRowRenderer = renderer;
        }
        #endregion

        #region Events Handlers
        protected override void OnLoad(EventArgs e)
        {
            // The message is resolved at load time, so MessageKey and MessageParams must already
            // be set by then.
            m_lblMessage.Text = GetMessage(m_messageKey, m_messageParams); 
            base.OnLoad(e);
            // Only the first table is shown; with no tables the grid keeps the null DataSource
            // from the designer.
            if (m_dsReason.Tables.Count > 0)
            {
                m_dgReason.DataSource = m_dsReason.Tables[0];
            }
            m_txtReason.Focus();
        }

        protected override void Forward()
        {
            SendReasonSelected();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // Keys that the grid's ProcessKey reports as used are marked handled before the base
            // class sees the event.
            e.Handled = m_dgReason.ProcessKey(e.KeyCode);
            base.InterceptKeyDown(e);
        }

        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");
            // Enter in the filter box is always swallowed, and it only tries to send when the
            // filter leaves one row. With two matches, for example, nothing is sent.
            if (m_txtReason.Focused && e.KeyChar == '\r') // Enter
            {
                if (m_dgReason.DataSource is DataTable && ((DataTable)m_dgReason.DataSource).Rows.Count == 1)
                {
                    SendReasonSelected();
                }
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        #endregion

        private void m_txtReason_TextChanged(object sender, EventArgs e)
        {
            // With no reason table there is nothing to filter, so typing leaves the grid as it is.
            if (m_dsReason.Tables.Count == 0)
            {
                return;
            }
            string filterValue = m_txtReason.Text;
            // Any AIM identifiers are stripped from the typed text, which is then wrapped in *
            // wildcards and escaped into a LIKE literal. Typing "12" matches every row whose code
            // or name contains 12.
            string validValue = DataSetCommandHelper.FormatAndEscapeColumnValue("*" + BarcodeHelper.StripAimIds(filterValue) + "*", CultureInfo.InvariantCulture);
            // Clone copies only the schema, so each keystroke filters the full list again rather
            // than the previous result.
            DataSet filteredDataSet = m_dsReason.Clone();

            foreach (DataRow row in m_dsReason.Tables[0].Select(Interfaces.Definitions.KnownDataSets.ReasonDataSet.Columns.REASON_CODE.Name + " like " + validValue + " OR "
                                                              + Interfaces.Definitions.KnownDataSets.ReasonDataSet.Columns.REASON_NAME.Name + " like " + validValue))
            {
                // Adding the ItemArray creates a new row in the copy, because a DataRow cannot
                // belong to two tables.
                filteredDataSet.Tables[0].Rows.Add(row.ItemArray);
            }
            m_dgReason.DataSource = filteredDataSet.Tables[0];
        }

        protected override void Keyboard(ref BaseScreenWithToolbar.KeyboardStyle style, ref ContentAlignment align, ref Point location)
        {
            align = ContentAlignment.BottomCenter;
            // The keyboard is centred horizontally and its bottom edge sits 70 pixels above the
            // screen's bottom. A screen at (0,0) sized 1024×768 gives the point (512, 698).
            location = new Point(this.Location.X + this.Width / 2, this.Location.Y + this.Height - 70);
            // Makes the filter box the active control whenever the keyboard is positioned.
            ActiveControl = m_txtReason;
        }

        #region ISelectReasonScreen Members

        public ISelectReasonScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        public string MessageKey
        {
            set { m_messageKey = value; }
        }

        public object[] MessageParams
        {
            set { m_messageParams = value; }
        }

        public DataSet ReasonDS
        {
            set
            {
                // The set is checked against the ReasonDataSet definition before it replaces the
                // current one, so the column names used by the filter and renderer are expected to
                // exist.
                ReasonDataSet.ValidateMatchesDataSet(value);
                m_dsReason = value;
            }
        }
        #endregion

        #region IBaseScreen Members

        /// <summary>
        /// These explicit interface setters only forward to the matching base-class properties.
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

        private void SendBackRequested()
        {
            // PrepareToSendReply runs before every reply. ReplyChannel must be set before Back can
            // be used.
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        private void SendReasonSelected()
        {
            // Without a selected row, an error message is shown and focus returns to the grid, so
            // the user can pick a row.
            if (m_dgReason.DataGridView.SelectedRows.Count > 0)
            {
                // ForwardValidation can block sending; in that case nothing else happens.
                if (!ForwardValidation())
                {
                    return;
                }
                PrepareToSendReply();
                // MultiSelect is off in the designer, so the first selected row is the only one.
                // Its REASON_CODE cell is sent as a string.
                m_replyChannel.ReasonSelected(m_dgReason.DataGridView.SelectedRows[0].Cells[ReasonDataSet.Columns.REASON_CODE.Name].Value.ToString());
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                m_dgReason.Focus();
            }
        }
    }
}
