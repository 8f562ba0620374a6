using System;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen;
using Fensanix.Foundation;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    public partial class SelectProductWithQuantityScreen : BaseScreen, ISelectProductWithQuantityScreen, IBaseScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private ISelectProductWithQuantityScreenReply m_replyChannel;
        private bool m_allowNoSelection;
        private string m_buttonKey;
        private bool m_allowToSendEnteredText;
        private bool m_sendSelectedRow;
        private DataSet m_dsProduct = new DataSet();

        private ToolBarButtons m_enabledToolBarButtons = ToolBarButtons.Forward | ToolBarButtons.Stop;

        public SelectProductWithQuantityScreen()
        {
            InitializeComponent();

            this.EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Stop);

            // Maps the data set columns onto the properties of ProductWithQuantityVisualizer that
            // draw each row.
            DataGridControlRowRenderer cr = new DataGridControlRowRenderer(typeof(ProductWithQuantityVisualizer));

            cr.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ProductDataSet.Columns.PRODUCT_DESCRIPTION.Name, "ItemDescription"));
            cr.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ProductDataSet.Columns.PRODUCT_CODE.Name, "ItemCode"));
            cr.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ProductDataSet.Columns.QUANTITY.Name, "Quantity"));
            cr.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ProductDataSet.Columns.UOM.Name, "Uom"));

            m_dgProduct.ControlRowRenderer = cr;
        }

        protected override void OnLoad(EventArgs e)
        {
            m_showErrorAsync = false;

            base.OnLoad(e);

            // ProductDS must be set before the screen loads for the grid to be bound here.
            if (m_dsProduct.Tables.Count > 0)
            {
                m_dgProduct.DataSource = m_dsProduct.Tables[0];
            }
            // in case that our optional parameter ButtonKey is empty then the custom button will not display
            if (String.IsNullOrEmpty(m_buttonKey))
            {
                // Without a button key the grid takes the full panel height.
                tlpProduct.RowStyles[0].Height = 100;
                tlpProduct.RowStyles[1].Height = 0;    // to make second row smaller
                m_btn1.Visible = false;                // also hide button
            }
            else
            {
                m_btn1.SetHideKeyAndButtonText(this, m_buttonKey);

                // Set the tag to the button key so we can determine which button was pressed
                m_btn1.Tag = m_buttonKey;
            }

            m_txtProduct.Focus();
            this.EnableToolBarButtons(m_enabledToolBarButtons);
        }

        /// <summary>
        /// Method for intercepting the key press.
        /// </summary>
        /// <param name="e">The <see cref="KeyPressEventArgs"/> instance containing the event data.</param>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            // On keypress Enter, select the product when it is the only one in the grid
            if (m_txtProduct.Focused && e.KeyChar == '\r')
            {
                //If there is only 1 row in the grid
                if (m_dgProduct.DataSource is DataTable && ((DataTable)m_dgProduct.DataSource).Rows.Count == 1)
                {
                    SendProductSelected();
                }
                // If we are allowed to send the text written in the box
                else if (m_allowToSendEnteredText && !String.IsNullOrEmpty(BarcodeHelper.StripAimIds(m_txtProduct.Text)))
                {
                    SendEnteredText();
                }

                //Indicates that the char was handled
                e.Handled = true;
            }

            base.OnKeyPress(e);
        }

        /// <summary>
        /// Handles the TextChanged event of the m_txtProduct control.
        /// </summary>
        /// <param name="sender">The <see cref="T:System.Object"></see> instance containing the event data.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"></see> instance containing the event data.</param>
        private void m_txtProduct_TextChanged(object sender, EventArgs e)
        {
            if (m_dsProduct.Tables.Count == 0)
            {
                return;
            }
            DataSet temp = m_dsProduct.Clone();

            // Filters on code, description and GTIN with the typed text stripped of AIM
            // identifiers, so a scanned barcode with its symbology prefix still matches.
            // Clone copies only the schema, so the grid
            // shows a copy of the matching rows; after filtering, a row sent by RowSelected
            // belongs to that copy, not to ProductDS.
            foreach (DataRow dr in m_dsProduct.Tables[0].Select(KnownDataSets.ProductDataSet.Columns.PRODUCT_CODE.Name + " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtProduct.Text)) + "*' OR " + KnownDataSets.ProductDataSet.Columns.PRODUCT_DESCRIPTION.Name + " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtProduct.Text)) + "*' OR " + KnownDataSets.ProductDataSet.Columns.GTIN.Name + " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtProduct.Text)) + "*'"))
            {
                temp.Tables[0].Rows.Add(dr.ItemArray);
            }

            m_dgProduct.DataSource = temp.Tables[0];
        }

        /// <summary>
        /// Escapes a value so that it is matched literally inside a LIKE filter expression.
        /// </summary>
        /// <param name="value">The value to escape.</param>
        /// <returns>The escaped value.</returns>
        private static string EscapeLikeValue(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return String.Empty;
            }

            // Escapes the text for a DataTable.Select LIKE pattern inside single quotes: wildcard
            // and bracket characters go in brackets and a quote is doubled. Example: A*B' becomes
            // A[*]B''. Null or empty input gives an empty string.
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

        protected override void Forward()
        {
            this.SendProductSelected();
        }

        protected override void Stop()
        {
            this.SendStopSelected();
        }

        protected override void Back()
        {
            this.SendBackRequested();
        }

        private void btn_Click(object sender, EventArgs e)
        {
            // Every reply calls PrepareToSendReply first and needs ReplyChannel to be set.
            PrepareToSendReply();
            m_replyChannel.ButtonClicked();
        }

        /// <summary>
        /// Handles the Enter event of the control m_dgProduct.
        /// </summary>
        /// <param name="sender">The parent (sender) of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void m_dgProduct_Enter(object sender, EventArgs e)
        {
            //Once the user enters the control, he is able to navigate only through the grid,
            //therefore we set focus instantly on the textbox
            m_txtProduct.Focus();
        }

        /// <summary>
        /// Intercepts the key down.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs" /> instance containing the event data.</param>
        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // The grid handles navigation keys while focus stays in the text box, so arrows move
            // the selection as the operator keeps typing or scanning.
            e.Handled = m_dgProduct.ProcessKey(e.KeyCode);

            base.InterceptKeyDown(e);
        }

        private void m_txtProduct_KeyDown(object sender, KeyEventArgs e)
        {
            // The GS1 group separator is inserted at the caret, replacing any selection. The key
            // is marked handled so its own character is not typed as well.
            if (IsGSSymbol(e.KeyValue, e.KeyCode))
            {
                m_txtProduct.SelectedText = GS1Helper.GS;
                e.Handled = true;
            }
        }

        #region ISelectProductWithQuantityScreen Members

        public bool AllowNoSelection
        {
            set
            {
                this.m_allowNoSelection = value;
            }
        }

        public bool AllowToSendEnteredText
        {
            set
            {
                this.m_allowToSendEnteredText = value;
            }
        }

        public ISelectProductWithQuantityScreenReply ReplyChannel
        {
            set
            {
                m_replyChannel = value;
            }
        }

        public DataSet ProductDS
        {
            set
            {
                // The set is validated before it replaces the current one.
                KnownDataSets.ProductDataSet.ValidateMatchesDataSet(value, KnownDataSets.ProductDataSet.Columns.PRODUCT_QUANTITY_INFO);
                m_dsProduct = value;
            }
        }

        public string ButtonKey
        {
            set { m_buttonKey = value; }
        }

        public bool SendBackSelectedRow
        {
            set { m_sendSelectedRow = value; }
        }

        public int EnabledToolBarButtons
        {
            set
            {
                // Negative values fall back to Forward and Stop, e.g. -1 gives Forward | Stop. Any
                // non-negative value is cast as is, so 0 enables no buttons.
                if (value >= 0)
                {
                    m_enabledToolBarButtons = (ToolBarButtons)value;
                }
                else
                {
                    m_enabledToolBarButtons = ToolBarButtons.Forward | ToolBarButtons.Stop;
                }
            }
        }

        #endregion

        #region Screen navigation

        /// <summary>
        /// Sends the back requested.
        /// </summary>
        private void SendBackRequested()
        {
            this.PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Sends the stop selected.
        /// </summary>
        private void SendStopSelected()
        {
            this.PrepareToSendReply();
            m_replyChannel.StopRequested();
        }

        /// <summary>
        /// Sends the product selected.
        /// </summary>
        private void SendProductSelected()
        {
            if (m_dgProduct.DataGridView.SelectedRows.Count > 0)
            {
                // Validation runs before PrepareToSendReply, so a failed check sends nothing and
                // the screen stays open.
                if (!ForwardValidation())
                {
                    return;
                }

                PrepareToSendReply();
                // SendBackSelectedRow chooses between replying with the product code and replying
                // with the whole data row.
                if (!m_sendSelectedRow)
                {
                    m_replyChannel.ProductSelected(m_dgProduct.DataGridView.SelectedRows[0].Cells[KnownDataSets.ProductDataSet.Columns.PRODUCT_CODE.Name].Value.ToString());
                }
                else
                {
                    m_replyChannel.RowSelected(((DataRowView)m_dgProduct.DataGridView.SelectedRows[0].DataBoundItem).Row);
                }
            }
            else
            {
                // No selected row: a null product code is sent only when AllowNoSelection is set.
                if (m_allowNoSelection)
                {
                    if (!ForwardValidation())
                    {
                        return;
                    }

                    PrepareToSendReply();
                    m_replyChannel.ProductSelected(null);
                }
                else
                {
                    NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                    // Focusing the grid raises its Enter event, which moves focus back to the text
                    // box.
                    m_dgProduct.Focus();
                }
            }
        }

        private void SendEnteredText()
        {
            // The flag is checked here too, so this never replies unless AllowToSendEnteredText is
            // set.
            if (m_allowToSendEnteredText)
            {
                this.PrepareToSendReply();
                m_replyChannel.TextEntered(BarcodeHelper.StripAimIds(this.m_txtProduct.Text));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set
            {
                base.BaseReplyChannel = value;
            }
        }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set
            {
                base.ListOfQuickAccessButtons = value;
            }
        }

        string IBaseScreen.CallingWorkflow
        {
            set
            {
                base.CallingWorkflow = value;
            }
        }
    }
}
