/*
 * A handheld screen lets the user pick one sales delivery note from a list by typing or scanning a
 * filter text. A data set given through SalesDeliveryNoteDS is bound to the grid when the screen
 * loads. Each text change then rebinds the grid to a filtered copy of the first table, matching
 * the customer code, the customer name or the document number. Forward, or Enter while the text
 * box has focus and exactly one row is listed, reports the selected row's DOC_ENTRY as an integer
 * through the reply channel, and Back reports a back request.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.Interfaces.Retour;
using Fensanix.Foundation.WinGui;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Retour
{
    //================================================================ CLASS SelectSalesDeliveryNoteScreen

    public class SelectSalesDeliveryNoteScreen : BaseScreen, ISelectSalesDeliveryNoteScreen
    {
        //====================================================== CONSTRUCTOR

        #region CONSTRUCTOR

        public SelectSalesDeliveryNoteScreen()
        {
            InitializeComponent();
            EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);

            // Each grid row is drawn through SalesDeliveryNoteVisualizer, with four data set
            // columns mapped to its properties; DOC_DUE_DATE feeds the property named DocDate.
            DataGridControlRowRenderer renderer = new DataGridControlRowRenderer(typeof(SalesDeliveryNoteVisualizer));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SalesDeliveryNoteDataSet.Columns.CUSTOMER_CODE.Name, "CustomerCode"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SalesDeliveryNoteDataSet.Columns.CUSTOMER_NAME.Name, "CustomerName"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SalesDeliveryNoteDataSet.Columns.DOC_DUE_DATE.Name, "DocDate"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SalesDeliveryNoteDataSet.Columns.DOC_NUM.Name, "DocNum"));
            m_dgSalesDeliveryNote.ControlRowRenderer = renderer;
        }

        #endregion CONSTRUCTOR

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Callback interface that is used to send answers and request to the caller side.
        /// </summary>
        public ISelectSalesDeliveryNoteScreenReply ReplyChannel
        {
            // Not checked for null here; both reply paths call it directly, so it must be set
            // before Back, Forward or an Enter selection can happen.
            set { m_replyChannel = value; }
        }

        /// <summary>
        /// Write-only; the grid is bound from it only in OnLoad and on text changes, so a data set
        /// assigned after loading appears only after the next text change.
        /// </summary>
        public DataSet SalesDeliveryNoteDS
        {
            set
            {
                //Validation.
                SalesDeliveryNoteDataSet.ValidateMatchesDataSet(value);
                m_dsSalesDeliveryNotes = value;
            }
        }

        #endregion PUBLIC PROPERTIES

        //====================================================== PUBLIC FUNCTION LIST

        #region PUBLIC METHOD

        /// <summary>
        /// Intercepts the Enter key while the code is being entered to select the only listed item.
        /// The key press is then marked as handled.
        /// </summary>
        /// <param name="e">Parameter which is passed to the KeyPress event.</param>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            //if SalesDeliveryNoteCode is being entered, make selection when enter is pressed
            if (m_txtSalesDeliveryNoteCode.Focused && e.KeyChar == '\r')
            {
                //invoke selection only if one item is available and selected
                if (m_dgSalesDeliveryNote.DataGridView.SelectedRows.Count > 0 && m_dgSalesDeliveryNote.DataGridView.RowCount == 1)
                {
                    SendSalesDeliveryNoteSelected();
                }
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The default data set has no tables, so without an assigned data set the grid stays
            // unbound.
            if (m_dsSalesDeliveryNotes.Tables.Count > 0)
            {
                m_dgSalesDeliveryNote.DataSource = this.m_dsSalesDeliveryNotes.Tables[0];
            }
            m_txtSalesDeliveryNoteCode.Focus();
        }
        #endregion PUBLIC METHOD

        #region PRIVATE METHOD

        private void m_SalesDeliveryNoteCode_TextChanged(object sender, EventArgs e)
        {
            if (m_dsSalesDeliveryNotes.Tables.Count == 0)
            {
                return;
            }
            // Clone copies only the schema, so matching rows are added to a fresh table by value;
            // the grid is rebound to that copy and the original table is left untouched.
            DataSet dsRowsSet = m_dsSalesDeliveryNotes.Clone();
            // For input "12" the filter reads CUSTOMER_CODE like '*12*' OR CUSTOMER_NAME like
            // '*12*' OR CONVERT(DOC_NUM,'System.String') like '*12*', with the actual column names
            // in place; AIM identifiers are stripped from scanned text first.
            string query =
                SalesDeliveryNoteDataSet.Columns.CUSTOMER_CODE.Name
                + " like '*" + EscapeLikeValue(Barcode.BarcodeHelper.StripAimIds(m_txtSalesDeliveryNoteCode.Text)) + "*' OR "
                + SalesDeliveryNoteDataSet.Columns.CUSTOMER_NAME.Name
                + " like '*" + EscapeLikeValue(Barcode.BarcodeHelper.StripAimIds(m_txtSalesDeliveryNoteCode.Text)) + "*' ";
            // Entries are numbers so wildards does not work... as a workaround type replacing can be used
            query += string.Format(" OR CONVERT({0},'System.String') like '*{1}*'", SalesDeliveryNoteDataSet.Columns.DOC_NUM.Name,
                EscapeLikeValue(Barcode.BarcodeHelper.StripAimIds(m_txtSalesDeliveryNoteCode.Text)));
            DataRow[] rows = m_dsSalesDeliveryNotes.Tables[0].Select(query);
            foreach (DataRow row in rows)
            {
                dsRowsSet.Tables[0].Rows.Add(row.ItemArray);
            }
            m_dgSalesDeliveryNote.DataSource = dsRowsSet.Tables[0];
        }

        /// <summary>
        /// Makes user text literal inside a DataColumn LIKE pattern. The characters '[', ']', '*'
        /// and '%' are wrapped in brackets, and a single quote is doubled so it cannot close the
        /// string literal; for example, a*b'c becomes a[*]b''c. Null or empty input is returned
        /// unchanged.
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

        protected override void Forward()
        {
            SendSalesDeliveryNoteSelected();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        private void m_dgSalesDeliveryNote_Enter(object sender, EventArgs e)
        {
            // Focus is sent back to the text box whenever the grid is entered, so typing and
            // scanning keep driving the filter; rows are moved through InterceptKeyDown instead.
            m_txtSalesDeliveryNoteCode.Focus();
        }

        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // Keys are offered to the grid even while the text box has focus; Handled reports
            // whether the grid consumed the key, such as for row navigation.
            e.Handled = m_dgSalesDeliveryNote.ProcessKey(e.KeyCode);
            base.InterceptKeyDown(e);
        }

        private void SendBackRequested()
        {
            // Each reply path calls PrepareToSendReply before it calls the reply channel.
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        private void SendSalesDeliveryNoteSelected()
        //Checks first if a row of the datagrid is selected
        {
            // With no selected row the user gets an error message and focus moves to the grid,
            // which hands it back to the text box.
            if (m_dgSalesDeliveryNote.DataGridView.SelectedRows.Count > 0)
            {
                // A false result from ForwardValidation ends the selection before any reply is
                // sent.
                if (ForwardValidation() == false)
                {
                    return;
                }
                PrepareToSendReply();
                // DOC_ENTRY is read from the bound table's cell through its string form and
                // converted to int; a null or non-numeric value makes the conversion throw.
                m_replyChannel.SalesDeliveryNoteSelected(Convert.ToInt32(m_dgSalesDeliveryNote.DataGridView.SelectedRows[0].Cells[SalesDeliveryNoteDataSet.Columns.DOC_ENTRY.Name].Value.ToString()));
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                m_dgSalesDeliveryNote.Focus();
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor
        /// </summary>
        private void InitializeComponent()
        {
            this.m_dgSalesDeliveryNote = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
            this.m_txtSalesDeliveryNoteCode = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.SuspendLayout();
            // 
            // m_dgSalesDeliveryNote
            // 
            this.m_dgSalesDeliveryNote.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgSalesDeliveryNote.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_dgSalesDeliveryNote.DataSource = null;
            this.m_dgSalesDeliveryNote.Location = new System.Drawing.Point(0, 81);
            this.m_dgSalesDeliveryNote.Margin = new System.Windows.Forms.Padding(6);
            this.m_dgSalesDeliveryNote.MultiSelect = false;
            this.m_dgSalesDeliveryNote.Name = "m_dgSalesDeliveryNote";
            this.m_dgSalesDeliveryNote.Size = new System.Drawing.Size(240, 202);
            this.m_dgSalesDeliveryNote.TabIndex = 25;
            this.m_dgSalesDeliveryNote.Enter += new System.EventHandler(this.m_dgSalesDeliveryNote_Enter);
            // 
            // m_txtSalesDeliveryNoteCode
            // 
            this.m_txtSalesDeliveryNoteCode.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtSalesDeliveryNoteCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtSalesDeliveryNoteCode.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_txtSalesDeliveryNoteCode.ForeColor = System.Drawing.Color.Black;
            this.m_txtSalesDeliveryNoteCode.LocalizationKey = null;
            this.m_txtSalesDeliveryNoteCode.Location = new System.Drawing.Point(3, 46);
            this.m_txtSalesDeliveryNoteCode.Name = "m_txtSalesDeliveryNoteCode";
            this.m_txtSalesDeliveryNoteCode.Size = new System.Drawing.Size(234, 26);
            this.m_txtSalesDeliveryNoteCode.TabIndex = 26;
            this.m_txtSalesDeliveryNoteCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtSalesDeliveryNoteCode.TextChanged += new System.EventHandler(this.m_SalesDeliveryNoteCode_TextChanged);
            // 
            // SelectSalesDeliveryNoteScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_txtSalesDeliveryNoteCode);
            this.Controls.Add(this.m_dgSalesDeliveryNote);
            this.Name = "SelectSalesDeliveryNoteScreen";
            this.Controls.SetChildIndex(this.m_dgSalesDeliveryNote, 0);
            this.Controls.SetChildIndex(this.m_txtSalesDeliveryNoteCode, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Windows Form Designer generated code

        #endregion PRIVATE METHOD

        //======================================================= PRIVATE ATTRIBUTE LIST

        #region PRIVATE ATTRIBUTE

        // This attribute is common among the classes.This attribute holds the current
        // namespace and class.It's used in logging to indentify the source of the log.
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private ISelectSalesDeliveryNoteScreenReply m_replyChannel;

        private System.ComponentModel.IContainer components;

        [ControlCustomization("txtSalesDeliveryNoteCode")]
        private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtSalesDeliveryNoteCode;

        private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgSalesDeliveryNote;

        /// <summary>
        /// Starts as an empty data set with no tables, which makes OnLoad and the text change
        /// handler do nothing until a real data set is assigned.
        /// </summary>
        private DataSet m_dsSalesDeliveryNotes = new DataSet();

        /// <summary>
        /// These explicit IBaseScreen setters forward to the inherited members of the same names.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { BaseReplyChannel = value; }
        }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow
        {
            set { CallingWorkflow = value; }
        }


        #endregion PRIVATE ATTRIBUTE
    }
}
