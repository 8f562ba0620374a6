/*
 * Lets the user pick a purchase order from a touch grid that is filtered live by the text typed or
 * scanned into a search box, and reports the choice through an ISelectPOScreenReply channel. The
 * caller sets PODS, ReplyChannel and optionally ButtonKey before the screen loads. OnLoad then
 * adds display columns to the first table, binds it through a BindingSource and shows or hides the
 * extra button. Focus is kept in the search box, whose TextChanged handler rebuilds the filter,
 * while InterceptKeyDown hands key-downs to the grid. Forward, Enter with a single match, Back,
 * Refresh and the extra button each end in PrepareToSendReply plus one reply-channel call.
 */
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.Interfaces.Reception;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;
using System;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Reception
{
    public partial class SelectPOScreen : BaseScreen, ISelectPOScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region members

        /// <summary>
        /// OnLoad reads this without a null check, so PODS must be set before the screen loads.
        /// </summary>
        private DataSet m_dsPO;
        /// <summary>
        /// Created in OnLoad only when the data set has a table. Both the search filter and the
        /// Enter shortcut work on it.
        /// </summary>
        private BindingSource m_bindingSource;

        private ISelectPOScreenReply m_replyChannel;
        /// <summary>
        /// Also stored in the button's Tag, from which it is sent back unchanged when the button is
        /// clicked.
        /// </summary>
        private string m_buttonKey;

        #endregion // members

        #region properties

        Fensanix.Foundation.SlimScreen.Interfaces.IBaseScreenReply IBaseScreen.BaseReplyChannel { set { base.BaseReplyChannel = value; } }
        Fensanix.Foundation.Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons { set { base.ListOfQuickAccessButtons = value; } }


        public ISelectPOScreenReply ReplyChannel
        {
            set
            {
                this.m_replyChannel = value;
            }
        }

        public string ButtonKey
        {
            set
            {
                m_buttonKey = value;
            }
        }

        public DataSet PODS
        {
            set
            {
                PurchaseOrderDataSet.ValidateMatchesDataSet(value);
                m_dsPO = value;
            }
        }

        string IBaseScreen.CallingWorkflow { set { base.CallingWorkflow = value; } }
        #endregion // properties

        #region constructor
        public SelectPOScreen()
        {
            InitializeComponent();
            // enable all release except keyboard, as there is no need to show keyboard and could use the
            // keyboard as an expandable container instead layout
            this.EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back | ToolBarButtons.RefreshContent);
            // Each mapping pairs a data set column name with a POVisualizer property name. The
            // DocObjType_L column used by the first mapping is created in OnLoad when it is
            // missing.
            DataGridControlRowRenderer rowRenderer = new DataGridControlRowRenderer(typeof(POVisualizer));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping("DocObjType_L", "DocObjType"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(PurchaseOrderDataSet.Columns.PO_NUMBER.Name, "DocNum"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(PurchaseOrderDataSet.Columns.SUPPLIER_NAME.Name, "SupplierName"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(PurchaseOrderDataSet.Columns.SUPPLIER_REFERENCE.Name, "POReference"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(PurchaseOrderDataSet.Columns.SUPPLIER_LINE_REF.Name, "SupplierLineRef"));
            this.m_dgPO.ControlRowRenderer = rowRenderer;
        }

        private void SendBackRequested()
        {
            this.PrepareToSendReply();
            this.m_replyChannel.BackRequested();
        }

        private void SendPOSelected()
        {
            // The grid disallows multi-select, so row 0 is the chosen order. With no row selected,
            // an error is shown and focus goes to the grid, whose Enter handler passes it back to
            // the search box.
            if (m_dgPO.DataGridView.SelectedRows.Count > 0)
            {
                if (!this.ForwardValidation())
                {
                    return;
                }

                this.PrepareToSendReply();

                // The document type is sent as text, and the PO id and number are sent through
                // Convert.ToInt32. All three are read from the selected row's cells by column
                // name.
                this.m_replyChannel.POSelected(Convert.ToString(m_dgPO.DataGridView.SelectedRows[0].Cells[PurchaseOrderDataSet.Columns.DOC_OBJ_TYPE.Name].Value)
                                              ,Convert.ToInt32(m_dgPO.DataGridView.SelectedRows[0].Cells[PurchaseOrderDataSet.Columns.PO_ID.Name].Value)
                                              ,Convert.ToInt32(m_dgPO.DataGridView.SelectedRows[0].Cells[PurchaseOrderDataSet.Columns.PO_NUMBER.Name].Value));
            }
            else
            {
                this.NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                this.m_dgPO.Focus();
            }
        }
        #endregion

        #region method overrides
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Only the first table is shown; with no tables the grid stays unbound.
            if (m_dsPO.Tables.Count > 0)
            {
                DataTable dt = m_dsPO.Tables[0];
                // add supplier line ref if does not exists
                if (!dt.Columns.Contains("SupplierLineRef"))
                {
                    dt.Columns.Add("SupplierLineRef");
                }

                // add DocObjType_L if does not exists
                if (!dt.Columns.Contains("DocObjType_L"))
                {
                    dt.Columns.Add("DocObjType_L");

                    // Abbreviations are filled only when the column is created here. A
                    // DocObjType_L column already in the data is kept as supplied.
                    foreach (DataRow row in dt.Rows)
                    {
                        // Types starting with TORDENIA take their abbreviation from the
                        // TordeniaObjectType messages and all others from SboObjectType, so a type
                        // X looks up "SboObjectType.X.Abbreviation".
                        if (row[PurchaseOrderDataSet.Columns.DOC_OBJ_TYPE.Name].ToString().StartsWith("TORDENIA"))
                        {
                            // TORDENIA object localized doc type
                            row["DocObjType_L"] = GetMessage($"TordeniaObjectType.{row[PurchaseOrderDataSet.Columns.DOC_OBJ_TYPE.Name]}.Abbreviation");
                        }
                        else
                        {
                            // SBO object localized doc type
                            row["DocObjType_L"] = GetMessage($"SboObjectType.{row[PurchaseOrderDataSet.Columns.DOC_OBJ_TYPE.Name]}.Abbreviation");
                        }
                    }
                }

                // A null data member binds the table itself, so the Filter set in
                // m_txtPO_TextChanged narrows the rows the grid shows.
                this.m_bindingSource = new BindingSource(dt, null);
                this.m_dgPO.DataSource = this.m_bindingSource;
            }

            // in case of not defined button key, hide whole area
            if (!string.IsNullOrEmpty(m_buttonKey))
            {
                this.m_btn1.Tag = m_buttonKey;
                // hide button if no text defined
                this.m_btn1.SetHideKeyAndButtonText(this, m_buttonKey);
            }
            else
            {
                // Collapsing the 84-pixel absolute row lets the percent-sized grid row take the
                // whole panel.
                this.m_tlpMain.RowStyles[1].Height = 0;
                this.m_btn1.Visible = false;
            }

            // Focus input
            m_txtPO.Focus();
        }

        /// <summary>
        /// Pressed Enter in po search back send selected PO's table id to process.
        /// </summary>
        /// <param name="e"></param>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            // Enter in the search box picks the order only when the filter leaves exactly one row.
            // For example, text that matches three rows makes Enter do nothing, yet the key is
            // still marked handled.
            if (m_txtPO.Focused && e.KeyChar == '\r')
            {
                if (this.m_bindingSource.Count == 1)
                {
                    this.SendPOSelected();
                }
                e.Handled = true; // refused to focus on keyboard after Enter key was pressed
            }
            base.OnKeyPress(e);
        }

        private void m_txtPO_TextChanged(object sender, EventArgs e)
        {
            // Builds one OR of four LIKE tests, each with * on both sides, so the text can match
            // anywhere in any of the columns. For example, typing 45 keeps every row where one of
            // them contains 45. The text goes through BarcodeHelper.StripAimIds and then
            // EscapeFilterValue first.
            m_bindingSource.Filter = string.Format(" {1} LIKE '*{0}*' OR {2} LIKE '*{0}*' OR {3} LIKE '*{0}*' OR {4} LIKE '*{0}*'",
                                                    EscapeFilterValue(BarcodeHelper.StripAimIds(m_txtPO.Text)),
                                                    PurchaseOrderDataSet.Columns.PO_NUMBER_ASSTRING.Name,
                                                    PurchaseOrderDataSet.Columns.SUPPLIER_NAME.Name,
                                                    PurchaseOrderDataSet.Columns.SUPPLIER_REFERENCE.Name,
                                                    PurchaseOrderDataSet.Columns.SUPPLIER_LINE_REF.Name);
        }

        /// <summary>
        /// Escapes quotes and wildcard characters so the value is matched literally in a LIKE filter.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            // Brackets make *, %, [ and ] literal in a LIKE pattern, and a doubled quote keeps the
            // value inside its quotes; for example, 50%'A becomes 50[%]''A. Null is treated as
            // empty.
            StringBuilder sb = new StringBuilder();
            foreach (char c in value ?? string.Empty)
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


        protected override void Forward()
        {
            this.SendPOSelected();
        }

        protected override void RefreshContent()
        {
            this.PrepareToSendReply();
            this.m_replyChannel.RefreshRequested();
        }

        protected override void Back()
        {
            this.SendBackRequested();
        }

        private void m_dgPO_Enter(object sender, EventArgs e)
        {
            // Focus is pushed back to the search box so typed and scanned characters keep feeding
            // the filter.
            this.m_txtPO.Focus();
        }

        /// <summary>
        /// datagrid pro\jde na key down, ostatni na key up -> problem pri assingementu z touchteminalu
        /// DataGrid.cs ma rozvinuty key down vyklad, nebudou se promrhavat zdroje na dalsi propsani
        /// </summary>
        /// <param name="e"></param>
        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // Because the search box keeps focus, this is how key-downs reach the grid. The key
            // counts as handled only when the grid's ProcessKey reports that it used it.
            e.Handled = m_dgPO.ProcessKey(e.KeyCode);

            base.InterceptKeyDown(e);
        }
        #endregion // method overrides

        private void m_btn1_Click(object sender, EventArgs e)
        {
            this.PrepareToSendReply();
            // The Tag holds ButtonKey and is set in OnLoad only when that key is non-empty;
            // otherwise the button is hidden.
            this.m_replyChannel.ButtonClicked(this.m_btn1.Tag.ToString());
        }
    }
}
