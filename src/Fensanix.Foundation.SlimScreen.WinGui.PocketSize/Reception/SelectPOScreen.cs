/*
 * Lists purchase orders from the dataset given through PODS, lets the user narrow the list by
 * typing or scanning into m_txtPO, and reports the chosen PO, Back, Refresh or the optional button
 * through the reply channel. The constructor sets up per-row rendering with POVisualizer, and
 * OnLoad then derives extra columns, binds the first table through m_bindingSource and configures
 * the button, so PODS must be set before the screen loads. Each text change rebuilds the binding
 * source filter, and Enter or Forward sends the selected row. Every reply call is preceded by
 * PrepareToSendReply.
 */
#region

using System;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.Interfaces.Reception;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Reception
{
            /// <summary> This class represents a UI to select PO for which receipt should be created. </summary>
    public partial class SelectPOScreen : BaseScreen, ISelectPOScreen
    {
        #region Variables

        /// <summary>
        /// Logger used to record barcode parsing failures in m_txtPO_TextChanged.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Constructor & Initialization
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectPOScreen" /> class.
        /// </summary>
        public SelectPOScreen()
        {
            InitializeComponent();
            EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Back | ToolBarButtons.Forward);

            // Each grid row is drawn as a POVisualizer; every mapping copies a column value into
            // the named visualizer property, whose setter refreshes the label text. DocObjType_L
            // is not part of the dataset definition and is added in OnLoad.
            var dgCr = new DataGridControlRowRenderer(typeof(POVisualizer));
            dgCr.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping("DocObjType_L", "DocObjType"));
            dgCr.PropertyMappings.Add(
                new DataGridControlRowRendererPropertyMapping(KnownDataSets.PurchaseOrderDataSet.Columns.PO_NUMBER.Name, "DocNum"));
            dgCr.PropertyMappings.Add(
                    new DataGridControlRowRendererPropertyMapping(KnownDataSets.PurchaseOrderDataSet.Columns.SUPPLIER_NAME.Name, "SupplierName"));
            dgCr.PropertyMappings.Add(
                    new DataGridControlRowRendererPropertyMapping(KnownDataSets.PurchaseOrderDataSet.Columns.SUPPLIER_REFERENCE.Name, "POReference"));
            dgCr.PropertyMappings.Add(
                new DataGridControlRowRendererPropertyMapping(KnownDataSets.PurchaseOrderDataSet.Columns.SUPPLIER_LINE_REF.Name, "SupplierLineRef"));
            m_dgPO.ControlRowRenderer = dgCr;
        }

        #endregion

        #region Data Set & Properties

        /// <summary>
        /// m_bindingSource is created in OnLoad over the first table, and m_txtPO_TextChanged and
        /// InterceptKeyPress read and filter it.
        /// </summary>
        private DataSet m_dsPO;
        private BindingSource m_bindingSource;

        /// <summary>
        /// Write-only; every Send method and the button handler call into it after
        /// PrepareToSendReply.
        /// </summary>
        private ISelectPOScreenReply m_replyChannel;

        /// <summary>
        /// Gets or sets the <see cref="ISelectPOScreenReply" /> used to communicate
        /// with the <see cref="ISelectPOScreen" />.
        /// </summary>
        public ISelectPOScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        /// <summary>
        /// When non-empty, OnLoad shows m_btn1 with this key as its Tag, and the click handler
        /// sends it back through ButtonClicked.
        /// </summary>
        private string m_buttonKey;
        
        /// <summary>
        /// Gets or sets the button key.
        /// </summary>
        public string ButtonKey
        {
            set
            {
                m_buttonKey = value;
            }
        }

        /// <summary>
        /// Sets the PO dataset.
        /// </summary>
        public DataSet PODS
        {
            set
            {
                // The value is checked against the PurchaseOrderDataSet definition before it is
                // stored.
                KnownDataSets.PurchaseOrderDataSet.ValidateMatchesDataSet(value);
                m_dsPO = value;
            }
        }

        #endregion

        #region Logic
        
        /// <summary>
        /// Raises the <see cref='Control.Load' /> event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
		protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Only the first table is shown; with no tables the grid gets no data source.
            if (m_dsPO.Tables.Count > 0)
            {
                DataTable t = m_dsPO.Tables[0];
                if (!t.Columns.Contains("SupplierLineRef"))
                {
                    t.Columns.Add("SupplierLineRef", typeof(String));
                }
                // The localized abbreviation is computed only when the column is first added, so a
                // table that already has DocObjType_L keeps its existing values.
                if (!t.Columns.Contains("DocObjType_L"))
                {
                    t.Columns.Add("DocObjType_L", typeof(String));
                    foreach (DataRow r in t.Rows)
                    {
                        // Types starting with "TORDENIA" use the TordeniaObjectType keys and all others use
                        // SboObjectType, e.g. type "T1" looks up "SboObjectType.T1.Abbreviation".
                        if  (r[KnownDataSets.PurchaseOrderDataSet.Columns.DOC_OBJ_TYPE.Name].ToString().StartsWith("TORDENIA"))
                        {
                            r["DocObjType_L"] = GetMessage(String.Format("TordeniaObjectType.{0}.Abbreviation",r[KnownDataSets.PurchaseOrderDataSet.Columns.DOC_OBJ_TYPE.Name]));
                        }
                        else
                        {
                            r["DocObjType_L"] = GetMessage(String.Format("SboObjectType.{0}.Abbreviation", r[KnownDataSets.PurchaseOrderDataSet.Columns.DOC_OBJ_TYPE.Name]));
                        }
                    }

                }
                // Row heights come per row from DataGridView_RowHeightInfoNeeded, since each
                // visualizer shows a variable number of labels.
                m_dgPO.DataGridView.RowHeightInfoNeeded += DataGridView_RowHeightInfoNeeded;
                m_bindingSource = new BindingSource(t, null);
                m_dgPO.DataSource = m_bindingSource;
            }

            if (!String.IsNullOrEmpty(m_buttonKey))
            {
                m_btn1.Tag = m_buttonKey;
                m_btn1.SetHideKeyAndButtonText(this, m_buttonKey);
            }
            else
            {
                // Without a button key, the 50-pixel button row is collapsed to zero so the grid
                // fills the whole table layout.
                m_tlpMain.RowStyles[1].Height = 0;
                m_btn1.Visible = false;
            }
            
            m_txtPO.Focus();
        }

        void DataGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
        {
            // The base height 33 matches the description label; 34 adds room for both 17-pixel
            // labels when a line reference exists, and 17 only for the PO reference. For example,
            // a row with a supplier reference but no line reference gets 33 + 17 = 50.
            e.Height = 33 +
            (!Tester.IsNullOrEmpty(m_dgPO.DataGridView[KnownDataSets.PurchaseOrderDataSet.Columns.SUPPLIER_LINE_REF.Name, e.RowIndex].Value) ? 
            34 : Tester.IsNullOrEmpty(m_dgPO.DataGridView[KnownDataSets.PurchaseOrderDataSet.Columns.SUPPLIER_REFERENCE.Name, e.RowIndex].Value) ? 
            0 : 17);
        }

	    /// <summary>
        /// Processes a key message and generates the appropriate control events.
        /// </summary>
        /// <param name="e">A <see cref="KeyPressEventArgs" /> that contains the event data.</param>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");
            // Enter in the text box selects a PO only when the filter leaves exactly one row; with
            // zero or several rows it is still marked handled and nothing is sent.
            if (m_txtPO.Focused)
            {
                if (e.KeyChar == '\r')
                {
                    if (m_bindingSource.Count == 1)
                    {
                        SendPOSelected();
                    }

                    e.Handled = true;
                }
            }
            
            base.OnKeyPress(e);
        }

        /// <summary>
        /// A scan that the barcode controller resolves to a supplier code filters by that code
        /// instead of the raw text; a parsing exception is logged and the raw text is used.
        /// </summary>
        private void m_txtPO_TextChanged(object sender, EventArgs e)
        {
            string text = m_txtPO.Text;
            if (m_barcodeController != null)
            {
                try
                {
                    m_barcodeContainer = m_barcodeController.GetScannedData(text, false, m_barcodeContainer);
                    if (m_barcodeContainer != null && !String.IsNullOrEmpty(m_barcodeContainer.SupplierCode))
                    {
                        text = m_barcodeContainer.SupplierCode;
                    }
                }
                catch (Exception ex)
                {
                    s_log.Error("Error during barcode parsing", ex);
                }
            }
            // Builds one OR'ed LIKE expression so the text matches as a substring in any of the
            // five columns; AIM identifiers are stripped and the value escaped first, so typing
            // "12" keeps rows where any of those columns contains "12".
            m_bindingSource.Filter = String.Format(
                " {1} LIKE '*{0}*' OR {2} LIKE '*{0}*' OR {3} LIKE '*{0}*' OR {4} LIKE '*{0}*' OR {5} LIKE '*{0}*'",
                EscapeLikeValue(BarcodeHelper.StripAimIds(text)), KnownDataSets.PurchaseOrderDataSet.Columns.PO_NUMBER_ASSTRING.Name,
                KnownDataSets.PurchaseOrderDataSet.Columns.SUPPLIER_NAME.Name, KnownDataSets.PurchaseOrderDataSet.Columns.SUPPLIER_REFERENCE.Name,
                KnownDataSets.PurchaseOrderDataSet.Columns.SUPPLIER_LINE_REF.Name,
                KnownDataSets.PurchaseOrderDataSet.Columns.SUPPLIER_CODE.Name
                );
        }

        /// <summary>
        /// Makes user text literal inside a DataColumn LIKE pattern: the wildcards and brackets are
        /// wrapped in brackets and single quotes are doubled, so "O'B%" becomes "O''B[%]". Null or
        /// empty input is returned as is.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return value;
            }

            var sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '[':
                    case ']':
                    case '*':
                    case '%':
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
        
        /// <summary> 
        /// Processes the Forward navigation control event.
        /// If callbacks are configured, provides/raises <see cref="ISelectPOScreenReply.ForwardRequested" />.
        /// </summary>
        protected override void Forward()
        {
            // Unlike Enter in the text box, Forward does not require the filter to leave exactly
            // one row; it uses the current selection.
            SendPOSelected();
        }

        /// <summary>
        /// Refreshes the content of the screen.
        /// </summary>
        protected override void RefreshContent()
        {
            PrepareToSendReply();
            m_replyChannel.RefreshRequested();
        }
        
        /// <summary> 
        /// Processes the Back navigation control event.
        /// </summary>
        protected override void Back()
        {
            SendBackRequested();
        }

        private void m_dgPO_Enter(object sender, EventArgs e)
        {
            // Focus is sent back to the text box so typed and scanned input always reaches the
            // filter; grid movement comes through InterceptKeyDown instead.
            m_txtPO.Focus();
        }

        /// <summary>
        /// Processes a key message and generates the appropriate control events.
        /// </summary>
        /// <param name="e">A <see cref="KeyEventArgs" /> that contains the event data.</param>
        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // The key goes to the grid first, and Handled records whether the grid consumed it
            // before the base handling runs.
            e.Handled = m_dgPO.ProcessKey(e.KeyCode);

            base.InterceptKeyDown(e);
        }

        private void m_btn1_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            // Tag holds the button key assigned in OnLoad.
            m_replyChannel.ButtonClicked(m_btn1.Tag.ToString());
        }

        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }
        
        private void SendPOSelected()
        {
            // With no selected row an error is shown and the grid is focused, which its Enter
            // handler redirects back to the text box.
            if (m_dgPO.DataGridView.SelectedRows.Count > 0)
            {
                if (!ForwardValidation())
                {
                    return;
                }

                PrepareToSendReply();
                // The reply carries the document object type as text plus the PO id and PO number
                // converted to integers, all read from the first selected row.
                m_replyChannel.POSelected(
                    Convert.ToString(
                    m_dgPO.DataGridView.SelectedRows[0].Cells[
                        KnownDataSets.PurchaseOrderDataSet.Columns.DOC_OBJ_TYPE.Name].Value),
                    Convert.ToInt32(
                    m_dgPO.DataGridView.SelectedRows[0].Cells[
                        KnownDataSets.PurchaseOrderDataSet.Columns.PO_ID.Name].Value),
                    Convert.ToInt32(
                    m_dgPO.DataGridView.SelectedRows[0].Cells[
                        KnownDataSets.PurchaseOrderDataSet.Columns.PO_NUMBER.Name].Value));
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"));
                m_dgPO.Focus();
            }
        }

        #endregion

        #region IBaseScreen Members

        /// <summary>
        /// These explicit interface setters pass the values straight to the matching BaseScreen
        /// properties.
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
