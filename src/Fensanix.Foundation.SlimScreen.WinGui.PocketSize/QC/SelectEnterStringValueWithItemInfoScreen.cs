/*
 * A screen where the user types a string value or picks one from a code/name grid, with item
 * details shown below it. The workflow sets the write-only properties (data set, flags, item data,
 * reply channel) before the form loads, and OnLoad pushes them into the controls and the toolbar.
 * m_onlySelectStringValue switches between two modes. In select-only mode, typing filters the grid
 * and the reply is the selected row's string value. In free mode, picking a row copies its code
 * into the text box and the reply is the typed text with AIM ids stripped. Enter in the text box
 * and Forward both end in SendStringValueSelected, while Back sends BackRequested, always after
 * PrepareToSendReply.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Fensanix.Foundation;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.Interfaces.QC;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.QC
{
    /// <summary>
    /// Screen for entering and/or selecting string values.
    /// </summary>
    public partial class SelectEnterStringValueWithItemInfoScreen : BaseScreen, ISelectEnterStringValueWithItemInfoScreen
    {
        #region Private data members
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Reply channel to send reply asynchrone.
        /// </summary>
        private ISelectEnterStringValueWithItemInfoScreenReply m_replyChannel;
        /// <summary>
        /// Dataset being displayed.
        /// </summary>
        private DataSet m_dsStringValue = new DataSet();
        /// <summary>
        /// Indicates whether its is allowed to confirm empty input.
        /// </summary>
        private bool m_allowEmptyStringValue;
        /// <summary>
        /// Indicates if it is only possible to select an already existing value.
        /// </summary>
        private bool m_onlySelectStringValue;
        /// <summary>
        /// Indicates whether it is allowed to use the back arrow button when this screen runs.
        /// </summary>
        private bool m_allowToGoBack;

        /// <summary>
        /// Item details are held here until OnLoad copies them into m_itemInfoVisualizer.
        /// </summary>
        private string m_batchNumber;
        private int m_docNum;
        private string m_itemCode;

        private string m_itemDescription;
        
        /// <summary>
        /// Applied to the text box only when it is neither null nor empty.
        /// </summary>
        private string m_defaultValue;
        
        
        
        /// <summary>
        /// Enabled button in the toolbar.
        /// </summary>
        private ToolBarButtons m_enabledToolBarButtons;


        #endregion

        #region Constructors
        /// <summary>
        /// C'TOR.
        /// </summary>
        public SelectEnterStringValueWithItemInfoScreen()
        {
            // Must run first so that m_dgStringValue exists before the renderer is assigned. The
            // renderer maps each row's CODE and NAME columns onto CodeNameVisualizer's CodeValue
            // and NameValue.
            InitializeComponent();

            // set the row rendered
            var rr = new DataGridControlRowRenderer(typeof(CodeNameVisualizer));
            // add the code
            rr.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(CodeNameDataSet.Columns.CODE.Name,
                                                          nameof(CodeNameVisualizer.CodeValue)));
            // add the name
            rr.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(CodeNameDataSet.Columns.NAME.Name,
                                                          nameof(CodeNameVisualizer.NameValue)));
            // finnaly -> set the renderer
            m_dgStringValue.ControlRowRenderer = rr;
        }
        #endregion

        #region Underlying control methods

        protected override void OnLoad(EventArgs e)
        {
            // The field is copied to a local so the configured value is left unchanged. For
            // example, with None and back allowed the toolbar gets Back|Forward, and with back not
            // allowed it gets Forward only. Any non-zero value is used as given.
            ToolBarButtons enabledButtons = m_enabledToolBarButtons;

            if (enabledButtons == ToolBarButtons.None)
            {
                enabledButtons |= (m_allowToGoBack) ? (ToolBarButtons.Back | ToolBarButtons.Forward) : ToolBarButtons.Forward;
            }

            base.OnLoad(e);

            // Only the first table is bound. An empty data set leaves the grid with the null
            // DataSource set in the designer.
            if(m_dsStringValue.Tables.Count > 0)
            {
                m_dgStringValue.DataSource = m_dsStringValue.Tables[0];
            }

            EnableToolBarButtons(enabledButtons);
            m_dgStringValue.AllowNoSelection = m_allowEmptyStringValue;
            m_itemInfoVisualizer.Focus();

            m_itemInfoVisualizer.BatchNumberLabelText = GetMessage("MSG_LBL_QUALITY_INFO_VISUALIZER_BATCH_NUMBER");
            m_itemInfoVisualizer.ItemCode = m_itemCode;
            m_itemInfoVisualizer.ItemDescription = m_itemDescription;
            m_itemInfoVisualizer.BatchNumber = m_batchNumber;
            m_itemInfoVisualizer.DocNum = m_docNum;
            

            // Setting Text raises TextChanged, so in select-only mode a default value also filters
            // the grid straight away.
            if (!String.IsNullOrEmpty(m_defaultValue))
            {
                m_txtStringValue.Text = m_defaultValue;
            }

            m_txtStringValue.Focus();
            m_txtStringValue.SelectAll();
            // AfterLoad is queued on the UI thread's message loop, so it runs after OnLoad returns
            // rather than during it.
            BeginInvoke(new MethodInvoker(AfterLoad));
        }

        private void AfterLoad()
        {
            // With empty input allowed, no row stays preselected. In select-only mode, confirming
            // without picking a row then sends null.
            if (m_allowEmptyStringValue)
            {
                m_dgStringValue.DataGridView.ClearSelection();
            }
        }

        /// <summary>
        /// Handles the character input.
        /// </summary>
        /// <param name="e">Event arguments of the press character interception event.</param>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, nameof(e));

            // Enter is acted on only while the text box has focus. The event is marked handled and
            // still passed to the base.
            if (m_txtStringValue.Focused)
            {
                if (e.KeyChar == Convert.ToChar(Keys.Enter))
                {
                    SendStringValueSelected();
                    e.Handled = true;
                }
            }

            base.InterceptKeyPress(e);
        }

        protected override void Forward()
        {
            SendStringValueSelected();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        /// <summary>
        /// Intercept arrow keys (up/down) to handle grid navigation.
        /// </summary>
        /// <param name="e">Event arguments of the key down event.</param>
        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // ProcessKey reports whether the grid used the key. In free mode, the code of the
            // newly selected row is copied into the text box and selected so the next keystroke
            // replaces it.
            e.Handled = m_dgStringValue.ProcessKey(e.KeyCode);
            if(e.Handled && !m_onlySelectStringValue)
            {
                m_txtStringValue.Text = m_dgStringValue.DataGridView.SelectedRows[0].Cells[ CodeNameDataSet.Columns.CODE.Name ].Value.ToString();
                m_txtStringValue.Focus();
                m_txtStringValue.SelectAll();
            }
            base.InterceptKeyDown(e);
        }

        /// <summary>
        /// Focus goes straight back to the text box, so typing always lands there while the grid is
        /// moved by arrow keys.
        /// </summary>
        private void m_dgStringValue_Enter(object sender, EventArgs e)
        {
            //When we navigate to the grid with the arrow, select all items in the textbox.
            m_txtStringValue.Focus();
            m_txtStringValue.SelectAll();
        }

        private void m_dgStringValue_MouseDown(object sender, MouseEventArgs e)
        {
            // The code is copied only in free mode and only when a row is selected.
            if(!m_onlySelectStringValue && m_dgStringValue.DataGridView.SelectedRows.Count > 0)
            {
                m_txtStringValue.Text = m_dgStringValue.DataGridView.SelectedRows[0].Cells[ CodeNameDataSet.Columns.CODE.Name ].Value.ToString();
                m_txtStringValue.Focus();
                m_txtStringValue.SelectAll();
            }
        }

        private void m_txtStringValue_TextChanged(object sender, EventArgs e)
        {
            // Clone copies the schema but no rows. Rows of the first table whose CODE contains the
            // typed text are copied into the clone, which then becomes the grid source. For
            // example, typing A1 builds the filter CODE like '*A1*'. The unfiltered table is kept
            // in m_dsStringValue, so each keystroke filters from the full list.
            if(m_onlySelectStringValue)
            {
                // only one condition: keyword must be part of the code
                var filterDS = m_dsStringValue.Clone();
                foreach (DataRow dr in m_dsStringValue.Tables[ 0 ].Select( CodeNameDataSet.Columns.CODE.Name + " like '*" + EscapeLikeValue(m_txtStringValue.Text) + "*'" ))
                {
                    filterDS.Tables[ 0 ].Rows.Add( dr.ItemArray );
                }
                m_dgStringValue.DataSource = filterDS.Tables[ 0 ];
            }
        }

        /// <summary>
        /// Escapes a value so it can be used literally inside a LIKE filter expression.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            // Null and empty input both yield an empty string.
            if (String.IsNullOrEmpty(value))
            {
                return String.Empty;
            }

            var sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    // Wildcard and bracket characters are wrapped in brackets so the LIKE filter
                    // matches them literally. A single quote is doubled because the value sits
                    // inside a quoted literal. For example, 50%'x becomes 50[%]''x.
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        sb.Append('[').Append(c).Append(']');
                        break;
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

        #endregion

        #region ISelectEnterStringValueWithItemInfoScreen Members

        /// <summary>
        /// Sets the reply channel for the screen.
        /// </summary>
        public ISelectEnterStringValueWithItemInfoScreenReply ReplyChannel
        {
            // Read only when a reply is sent, so it must be set before the user can confirm or go
            // back.
            set { m_replyChannel = value; }
        }

        public DataSet StringValueDS
        {
            // Replaces the empty DataSet created at construction. It takes effect only if set
            // before OnLoad binds the grid.
            set { m_dsStringValue = value; }
        }

        public bool AllowEmptyStringValue
        {
            set { m_allowEmptyStringValue = value; }
        }

        public bool OnlySelectStringValue
        {
            set { m_onlySelectStringValue = value; }
        }

        public bool AllowToGoBack
        {
            set { m_allowToGoBack = value; }
        }

        public int EnabledToolBarButtons
        {
            // The int is cast to the ToolBarButtons flags. A value of 0 is None, which makes
            // OnLoad fall back to Forward, or Back|Forward.
            set { m_enabledToolBarButtons = (ToolBarButtons)value; }
        }

        public string DefaultValue
        {
            // This and the properties below are only stored; OnLoad applies them, so they must be
            // set before the form loads.
            set { m_defaultValue = value; }
        }

        public int DocNum
        {
            set { m_docNum = value; }
        }

        public string ItemCode
        {
            set { m_itemCode = value; }
        }

        public string ItemDescription
        {
            set { m_itemDescription = value; }
        }

        public string BatchNumber
        {
            set { m_batchNumber = value; }
        }

        #endregion

        #region Private members

        /// <summary>
        /// Sends the back request back to the workflow
        /// </summary>
        private void SendBackRequested()
        {
            // PrepareToSendReply runs before every call on m_replyChannel in this class.
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Sends the values entered back to the workflow.
        /// </summary>
        private void SendStringValueSelected()
        {
            // In select-only mode, the reply is taken from the STRING_VALUE column, not the CODE
            // column used for filtering. With no row selected, null is sent if empty input is
            // allowed; otherwise an error is shown and focus returns to the text box.
            if(m_onlySelectStringValue)
            {
                if(m_dgStringValue.DataGridView.SelectedRows.Count > 0)
                {
                    PrepareToSendReply();
                    m_replyChannel.StringValueSelected(m_dgStringValue.DataGridView.SelectedRows[0].Cells[KnownDataSets.StringValueDataSet.Columns.STRING_VALUE.Name].Value.ToString());
                }
                else if (m_allowEmptyStringValue)
                {
                    PrepareToSendReply();
                    m_replyChannel.StringValueSelected(null);
                }
                else
                {
                    NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                    m_txtStringValue.Focus();
                    m_txtStringValue.SelectAll();
                }
            }
            else
            {
                // In free mode, text that is empty after AIM ids are stripped is rejected unless
                // empty input is allowed, in which case an empty string or null may be sent.
                if (!String.IsNullOrEmpty(BarcodeHelper.StripAimIds(m_txtStringValue.Text)) || m_allowEmptyStringValue)
                {
                    PrepareToSendReply();
                    m_replyChannel.StringValueSelected(BarcodeHelper.StripAimIds(m_txtStringValue.Text));
                }
                else
                {
                    NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                    m_txtStringValue.Focus();
                    m_txtStringValue.SelectAll();
                }
            }
        }
        #endregion

        #region Dispose and finalizer
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Implementation of IBaseScreen
        /// <summary>
        /// Sets the reply channel to send the reply asynchrone to the workflow.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            // Explicit interface members forward to the base screen's own members, so workflow
            // code holding IBaseScreen reaches the same state.
            set { BaseReplyChannel = value; }
        }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow
        {
            set { base.CallingWorkflow = value; }
        }
        #endregion
    }
}
