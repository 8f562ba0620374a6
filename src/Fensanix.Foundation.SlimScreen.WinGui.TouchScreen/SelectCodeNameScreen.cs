/*
 * Shows a searchable list of code and name rows and replies with the row the user picks. The
 * caller sets CodeNameDS, which is checked against the known code/name layout, plus an optional
 * ButtonKey; OnLoad then binds the first table and either shows the extra button or gives its row
 * to the grid. Each change of the search text rebuilds a filtered copy of the table, keeping rows
 * whose CODE or NAME contains the text, and binds that copy to the grid while the original stays
 * whole. Forward sends the selected row's code and name through CodeNameSelected; the extra button
 * sends ButtonClicked or, in parameter mode, ButtonClickedWithParameters.
 */
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.SlimScreen.Customization;
using System.Reflection;
using Fensanix.Foundation.WinGui.TouchScreen;
using Fensanix.Foundation.Barcode;
using System;
using Fensanix.Foundation.WinGui;
using System.Data;
using System.Text;
using Fensanix.Foundation.Collections;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public partial class SelectCodeNameScreen : BaseScreen, ISelectCodeNameScreen, IBaseScreen
    {
        ISelectCodeNameScreenReply m_replyChannel;
        /// <summary>
        /// Starts as an empty DataSet so the Tables.Count checks work even if CodeNameDS is never
        /// set.
        /// </summary>
        DataSet m_dsCodeName = new DataSet();
        /// <summary>
        /// Null or empty hides the extra button in OnLoad.
        /// </summary>
        private string m_buttonKey;
        /// <summary>
        /// When true, the extra button needs a selected row and sends its code and name.
        /// </summary>
        private bool m_useButtonWithParameters;
        private string m_buttonTextData;

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructor
        public SelectCodeNameScreen()
        {
            InitializeComponent();
            EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);
            // Bind row item renderer
            DataGridControlRowRenderer renderer = new DataGridControlRowRenderer(typeof(CodeNameVisualizer));
            // The CODE and NAME columns are mapped to the CodeValue and NameValue properties of
            // CodeNameVisualizer.
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.CodeNameDataSet.Columns.CODE.Name, "CodeValue"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.CodeNameDataSet.Columns.NAME.Name, "NameValue"));
            m_dgCodeName.ControlRowRenderer = renderer;
        }
        #endregion

        #region Initialization
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Only the first table is used; with no table the grid keeps its current data source.
            if (m_dsCodeName.Tables.Count > 0)
            {
                m_dgCodeName.DataSource = m_dsCodeName.Tables[0];
            }

            // The grid row takes the whole height and the button row collapses to zero.
            if (string.IsNullOrEmpty(m_buttonKey))
            {
                // hide button if no data is provided
                m_tlp1.RowStyles[0].Height = 100;
                m_tlp1.RowStyles[1].Height = 0;
                m_btn1.Visible = false;
            }
            else
            {
                m_btn1.SetHideKeyAndButtonText(this, m_buttonKey, m_buttonTextData);
                m_btn1.Tag = m_buttonKey;
            }

            // Focus goes to the search box so typing filters at once.
            m_txtCodeName.Focus();
            m_txtCodeName.SelectAll();
        }
        #endregion

        #region Button shortcuts events
        protected override void Forward()
        {
            SendCodeNameSelected();
        }

        protected override void Back()
        {
            SendBackRequested();
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Entering the grid hands focus back to the search box, so keystrokes keep feeding the
        /// filter.
        /// </summary>
        void m_dgCodeName_Enter(object sender, EventArgs e)
        {
            m_txtCodeName.Focus();
            m_txtCodeName.SelectAll();
        }

        void m_txtCodeName_TextChanged(object sender, EventArgs e)
        {
            // With no table there is nothing to filter.
            if (m_dsCodeName.Tables.Count == 0)
            {
                return;
            }
            // Clone copies the schema without rows, so the copy starts empty and receives only the
            // matches. Example: typing "4*" escapes to "4[*]", giving CODE like '*4[*]*' OR NAME
            // like '*4[*]*', which matches a literal asterisk after a 4.
            DataSet dsTemp = m_dsCodeName.Clone();
            foreach (DataRow item in m_dsCodeName.Tables[0].Select(
                KnownDataSets.CodeNameDataSet.Columns.CODE.Name + " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtCodeName.Text)) + "*'" +
                " OR " +
                KnownDataSets.CodeNameDataSet.Columns.NAME.Name + " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtCodeName.Text)) + "*'"
                ))
            {
                dsTemp.Tables[0].Rows.Add(item.ItemArray);
            }
            m_dgCodeName.DataSource = dsTemp.Tables[0];
        }

        /// <summary>
        /// In parameter mode with no selection, the user sees an error and no reply is sent.
        /// </summary>
        void m_btn1_Click(object sender, EventArgs e)
        {
            if (m_useButtonWithParameters && m_dgCodeName.DataGridView.SelectedRows.Count == 0)
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                m_txtCodeName.Focus();
                m_txtCodeName.SelectAll();
                return;
            }
            PrepareToSendReply();
            if (m_useButtonWithParameters)
            {
                m_replyChannel.ButtonClickedWithParameters(
                    m_dgCodeName.DataGridView.SelectedRows[0].Cells[KnownDataSets.CodeNameDataSet.Columns.CODE.Name].Value.ToString(),
                    m_dgCodeName.DataGridView.SelectedRows[0].Cells[KnownDataSets.CodeNameDataSet.Columns.NAME.Name].Value.ToString());
            }
            else
            {
                m_replyChannel.ButtonClicked();
            }
        }
        #endregion

        #region Filter helpers
        /// <summary>
        /// Makes user text literal inside a LIKE filter: *, %, [ and ] are wrapped in brackets, and
        /// a single quote is doubled so it cannot close the quoted pattern. Example: "a'b%" becomes
        /// "a''b[%]"; null or empty text is returned unchanged.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    sb.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    sb.Append("''");
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
        #endregion

        #region Sending messages to replychannel
        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// A selected row is required; without one the error is shown and the search box regains
        /// focus, and a failed ForwardValidation returns with no reply.
        /// </summary>
        private void SendCodeNameSelected()
        {
            if (m_dgCodeName.DataGridView.SelectedRows.Count > 0)
            {
                if (!ForwardValidation())
                {
                    return;
                }

                PrepareToSendReply();
                m_replyChannel.CodeNameSelected(
                    m_dgCodeName.DataGridView.SelectedRows[0].Cells[KnownDataSets.CodeNameDataSet.Columns.CODE.Name].Value.ToString(),
                    m_dgCodeName.DataGridView.SelectedRows[0].Cells[KnownDataSets.CodeNameDataSet.Columns.NAME.Name].Value.ToString());
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                m_txtCodeName.Focus();
                m_txtCodeName.SelectAll();
            }
        }
        #endregion

        #region ISelectCodeNameScreen Members

        public ISelectCodeNameScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        /// <summary>
        /// The layout check runs before the field is replaced; the grid is bound from this data
        /// only in OnLoad and on text changes.
        /// </summary>
        public DataSet CodeNameDS
        {
            set
            {
                KnownDataSets.CodeNameDataSet.ValidateMatchesDataSet(value);
                m_dsCodeName = value;
            }
        }

        public string ButtonKey
        {
            set { m_buttonKey = value; }
        }

        public bool UseButtonWithParameters
        {
            set { m_useButtonWithParameters = value; }
        }

        public string ButtonTextData
        {
            set { m_buttonTextData = value; }
        }
        #endregion

        #region IBaseScreen Members

        /// <summary>
        /// The explicit IBaseScreen members just forward to the base screen's properties.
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
