/*
 * Lets the user pick one code and name pair from a list that filters as they type, shows optional
 * item details below it, and sends the choice back through a reply channel. The caller sets
 * CodeNameDS, DefaultValue and the item properties before load. OnLoad binds the first table to
 * the grid and fills the item panel, then queues AfterLoad to preselect the row whose code equals
 * DefaultValue. Each text change builds a filtered copy of the data set and rebinds the grid to
 * it. Forward replies with the selected row's code and name, and Back sends a back request.
 */
using System;
using System.Data;
using System.Text;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.Interfaces.QC;
using Fensanix.Foundation.WinGui;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.QC
{
    /// <summary>
    /// Implementation of <see cref="ISelectCodeNameWithItemInfoScreen"/> for Pocket Size devices.
    /// </summary>
    public partial class SelectCodeNameWithItemInfoScreen : BaseScreen, ISelectCodeNameWithItemInfoScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private ISelectCodeNameWithItemInfoScreenReply m_replyChannel;

        /// <summary>
        /// Starts as an empty data set, so the Tables.Count checks in OnLoad and the filter hold
        /// before CodeNameDS is set.
        /// </summary>
        private DataSet m_dsCodeName = new DataSet();

        private string m_batchNumber;
        private int m_docNum;
        private string m_itemCode;
        private string m_itemDescription;
        private string m_defaultValue;

        public SelectCodeNameWithItemInfoScreen()
        {
            this.InitializeComponent();
            EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
            // Each grid row is drawn as a CodeNameVisualizer whose CodeValue and NameValue
            // properties receive the row's code and name columns.
            DataGridControlRowRenderer gridRowRenderer = new DataGridControlRowRenderer(typeof(CodeNameVisualizer));
            {
                gridRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.CodeNameDataSet.Columns.CODE.Name, "CodeValue"));
                gridRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.CodeNameDataSet.Columns.NAME.Name, "NameValue"));
            }
            m_dgCodeName.ControlRowRenderer = gridRowRenderer;
        }

        #region IScreen Members

        protected override void OnLoad( EventArgs e )
        {
            base.OnLoad( e );

            // With no table the grid keeps its null data source.
            if(m_dsCodeName.Tables.Count > 0)
            {
                m_dgCodeName.DataSource = m_dsCodeName.Tables[0];    
            }
            m_itemInfoVisualizer.Focus();
            m_itemInfoVisualizer.BatchNumberLabelText = this.GetMessage("MSG_LBL_QUALITY_INFO_VISUALIZER_BATCH_NUMBER");
            m_itemInfoVisualizer.ItemCode = m_itemCode;
            m_itemInfoVisualizer.ItemDescription = m_itemDescription;
            m_itemInfoVisualizer.BatchNumber = m_batchNumber;
            m_itemInfoVisualizer.DocNum = m_docNum;

            if (String.IsNullOrEmpty(m_itemCode))
            {
                m_itemInfoVisualizer.Visible = false;
            }

            m_txtCodeName.Focus();
            m_txtCodeName.SelectAll();

            // AfterLoad is queued to the UI thread rather than called here, so it runs after
            // OnLoad returns and after messages already queued are handled.
            BeginInvoke(new System.Windows.Forms.MethodInvoker(AfterLoad));
        }

        /// <summary>
        /// Selects the first row whose code cell, as a string, equals DefaultValue, then stops;
        /// with no default or no match the selection is left as it is.
        /// </summary>
        private void AfterLoad()
        {
            if (!String.IsNullOrEmpty(m_defaultValue))
            {
                foreach (System.Windows.Forms.DataGridViewRow iRow in m_dgCodeName.DataGridView.Rows)
                {
                    if (iRow.Cells[KnownDataSets.CodeNameDataSet.Columns.CODE.Name].Value.ToString() == m_defaultValue)
                    {
                        iRow.Selected = true;
                        return;
                    }
                }
            }
        }
        
        protected override void Forward()
        {
            this.SendCodeNameSelected();
        }

        protected override void Back()
        {
            this.SendBackRequested();
        }

        /// <summary>
        /// Entering the grid returns focus to the text box with its text selected, so typing keeps
        /// driving the filter.
        /// </summary>
        private void m_dgCodeName_Enter( object sender, EventArgs e )
        {
            m_txtCodeName.Focus();
            m_txtCodeName.SelectAll();
        }

        private void m_txtCodeName_TextChanged( object sender, EventArgs e )
        {
            if (m_dsCodeName.Tables.Count == 0)
            {
                return;
            }
            // Clone copies the schema without rows, so matches are copied by ItemArray into a
            // table of the same shape and the original rows stay untouched.
            DataSet filteredDS = m_dsCodeName.Clone();
            // Example: typing A*1, with nothing for StripAimIds to remove, escapes to A[*]1 and
            // builds <code> like '*A[*]1*' OR <name> like '*A[*]1*', a substring match on either
            // column.
            string strFilter = KnownDataSets.CodeNameDataSet.Columns.CODE.Name + " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtCodeName.Text)) + "*'" + " OR " +
                KnownDataSets.CodeNameDataSet.Columns.NAME.Name + " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtCodeName.Text)) + "*'";
            DataRow[] foundRows;
            // The check at the top has returned if the code and name data set holds no table.
            foundRows = m_dsCodeName.Tables[0].Select(strFilter);

            foreach (DataRow iRow in foundRows)
            {
                filteredDS.Tables[0].Rows.Add(iRow.ItemArray);
            }

            m_dgCodeName.DataSource = filteredDS.Tables[0];
        }


        #endregion

        #region ISelectCodeNameWithItemInfoScreen Members

        public ISelectCodeNameWithItemInfoScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        public DataSet CodeNameDS
        {
            set 
            {
                // The data set is validated against the code and name layout before it replaces
                // the current one.
                KnownDataSets.CodeNameDataSet.ValidateMatchesDataSet(value);
                m_dsCodeName = value;
            }
        }

        public String DefaultValue
        {
            set { m_defaultValue = value; }
        }

        public Int32 DocNum
        {
            set { m_docNum = value; }
        }

        public String ItemCode
        {
            set { m_itemCode = value; }
        }

        public String ItemDescription
        {
            set { m_itemDescription = value; }
        }

        public String BatchNumber
        {
            set { m_batchNumber = value; }
        }

        #endregion

        #region Private Methods

        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        private void SendCodeNameSelected()
        {
            // Sends the code and name cells of the first selected row as strings; with nothing
            // selected it shows an error and returns focus to the filter text.
            if (m_dgCodeName.DataGridView.SelectedRows.Count > 0)
            {
                PrepareToSendReply();
                m_replyChannel.CodeNameSelected(m_dgCodeName.DataGridView.SelectedRows[0].Cells[KnownDataSets.CodeNameDataSet.Columns.CODE.Name].Value.ToString(), m_dgCodeName.DataGridView.SelectedRows[0].Cells[KnownDataSets.CodeNameDataSet.Columns.NAME.Name].Value.ToString());
            }
            else
            {
                this.NotifyInvalidInput(this.GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                m_txtCodeName.Focus();
                m_txtCodeName.SelectAll();
            }
        }

        /// <summary>
        /// Wraps *, %, [ and ] in brackets so they match literally in a LIKE pattern, and doubles
        /// single quotes so they stay inside the string literal; for example 50% o'clock becomes
        /// 50[%] o''clock. Null or empty input is returned unchanged.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return value;
            }
            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    escaped.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    escaped.Append("''");
                }
                else
                {
                    escaped.Append(c);
                }
            }
            return escaped.ToString();
        }

        #endregion
        #region IBaseScreen Members

        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { base.BaseReplyChannel = value; }
        }

        TordeniaDictionary<String, String[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { base.ListOfQuickAccessButtons = value; }

        }

        string IBaseScreen.CallingWorkflow
        {
            set { CallingWorkflow = value; }
        }

        #endregion
    }
}
