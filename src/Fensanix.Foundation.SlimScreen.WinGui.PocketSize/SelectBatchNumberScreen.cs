/*
 * Lets the user pick one batch row from a data set handed in by the caller and reports that choice
 * through a reply channel. The caller sets BatchNumberDS, ButtonKey and ReplyChannel before the
 * screen is shown. OnLoad then binds the first table to the grid and shows or hides the optional
 * button. Each change to the text box, whether typed or scanned, first tries to read a lot number
 * out of a barcode and then refilters the grid to rows containing that text. Forward, Enter with a
 * single match, and the button all read the selected row and call back, while Back sends a back
 * request.
 */
using System.Windows.Forms;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DataSetClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using System;
using System.Data;
using System.Reflection;
using Fensanix.Foundation.WinGui.PocketSize;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    public partial class SelectBatchNumberScreen : BaseScreen, ISelectBatchNumberScreen
    {
        #region Constants, Static members

        /// <summary>
        /// Logger keyed to the declaring type; in this code it records barcode parsing failures
        /// only.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #endregion

        #region Members

        /// <summary>
        /// Every reply path calls through this field without checking it, so ReplyChannel must be
        /// set before the user can act.
        /// </summary>
        private ISelectBatchNumberScreenReply m_replyChannel;

        [ControlCustomization("btn1", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btn1;
        /// <summary>
        /// When this is null or empty, OnLoad hides the button and collapses its row; otherwise it
        /// becomes the button's tag and text key and is passed back on click.
        /// </summary>
        private string m_buttonKey;

        [ControlCustomization("txtBatchNumber", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtBatchNumber;
        /// <summary>
        /// Starts with no tables, so OnLoad and the text filter do nothing until BatchNumberDS
        /// supplies a data set.
        /// </summary>
        private DataSet m_dsBatchNumber = new DataSet();
        #endregion

        #region Construction

        public SelectBatchNumberScreen() : base()
        {
            InitializeComponent();

            // These toolbar buttons route to the Forward and Back overrides below.
            EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);

            // Data grid customization
            DataGridControlRowRenderer renderer = new DataGridControlRowRenderer(typeof(BatchNumberVisualizer));
            // Each mapping pairs a column name of the batch data set with a property name on the
            // row visualizer type used to draw grid rows.
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.BatchNumberDataSet.Columns.BATCH_NUMBER.Name, "BatchNumber"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.BatchNumberDataSet.Columns.BATCH_NUMBER2.Name, "BatchNumber2"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.BatchNumberDataSet.Columns.BEST_BEFORE_DATE.Name, "BestBeforeDate"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.BatchNumberDataSet.Columns.QUALITY_STATUS_CODE.Name, "QualityStatusCode"));
            m_dgBatchNumber.ControlRowRenderer = renderer;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Binding happens here rather than in the setter, so the data set can be assigned at
            // any point before the screen loads.
            if (m_dsBatchNumber.Tables.Count > 0)
            {
                m_dgBatchNumber.DataSource = m_dsBatchNumber.Tables[0];
            }
            if (!string.IsNullOrEmpty(m_buttonKey))
            {
                m_btn1.Tag = m_buttonKey;
                m_btn1.SetHideKeyAndButtonText(this, m_buttonKey);
            }
            else
            {
                // Row 1 of the layout holds the button at 46 pixels, and a height of 0 gives its
                // space to the grid.
                m_tlpMain.RowStyles[1].Height = 0;
                m_btn1.Visible = false;
            }
            m_txtBatchNumber.Visible = true;
            // Focus goes to the text box because InterceptKeyPress acts on Enter only while this
            // box is focused.
            m_txtBatchNumber.Focus();
        }

        #endregion

        #region Toolbar

        protected override void Forward()
        {
            SendBatchNumberSelected();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        #endregion

        #region IScreen
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            if (m_txtBatchNumber.Focused)
            {
                // Enter forwards only when the filter has left exactly one row. With three
                // matches, for example, the key is swallowed and nothing is sent.
                if (e.KeyChar == '\r')
                {
                    DataTable matchingRecords = m_dgBatchNumber.DataSource as DataTable;
                    if (matchingRecords != null && matchingRecords.Rows.Count == 1)
                    {
                        SendBatchNumberSelected();
                    }
                    e.Handled = true;
                }
            }
            base.OnKeyPress(e);
        }
        /// <summary>
        /// Handles key down events on this screen.
        /// </summary>
        /// <param name="e"> Event args.</param>
        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // The grid gets the key first, and its answer decides whether the event counts as
            // handled before base processing runs.
            e.Handled = m_dgBatchNumber.ProcessKey(e.KeyCode);
            base.InterceptKeyDown(e);
        }

        #endregion

        #region UI Event handlers

        void m_btn1_Click(object sender, EventArgs e)
        {
            // Each reply path calls PrepareToSendReply before it uses the reply channel.
            PrepareToSendReply();
            m_replyChannel.ButtonClicked(m_buttonKey);
        }

        #endregion

        #region ISelectBatchNumberScreen Members

        public ISelectBatchNumberScreenReply ReplyChannel
        {
            set
            {
                m_replyChannel = value;
            }
        }

        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set
            {
                BaseReplyChannel = value;
            }
        }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set
            {
                base.ListOfQuickAccessButtons = value;
            }

        }

        public DataSet BatchNumberDS
        {
            set
            {
                // The value is checked against the batch data set definition before it is stored,
                // because later code reads cells by those column names.
                KnownDataSets.BatchNumberDataSet.ValidateMatchesDataSet(value);
                m_dsBatchNumber = value;
            }
        }

        public string ButtonKey
        {
            set
            {
                m_buttonKey = value;
            }
        }

        string IBaseScreen.CallingWorkflow
        {
            set
            {
                base.CallingWorkflow = value;
            }
        }

        #endregion

        #region Private methods
        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        private void SendBatchNumberSelected()
        {
            // With no selected row, the screen shows the no-item message and refocuses the grid
            // instead of replying. ForwardValidation can also stop the reply.
            if (m_dgBatchNumber.DataGridView.SelectedRows.Count > 0)
            {
                if (!ForwardValidation())
                {
                    return;
                }

                PrepareToSendReply();

                // nullable
                DateTime? bestBeforeDate = null;
                double quantity = 0;

                // The date stays null unless the cell actually holds a DateTime, so a DBNull cell
                // gives a null date.
                if (m_dgBatchNumber.DataGridView.SelectedRows[0]
                    .Cells[KnownDataSets.BatchNumberDataSet.Columns.BEST_BEFORE_DATE.Name]
                    .Value is DateTime)
                {
                    bestBeforeDate =
                        Convert.ToDateTime(
                            m_dgBatchNumber.DataGridView.SelectedRows[0]
                                .Cells[KnownDataSets.BatchNumberDataSet.Columns.BEST_BEFORE_DATE.Name].Value);
                }

                quantity = Convertor.ConvertToDouble(
                        m_dgBatchNumber.DataGridView.SelectedRows[0]
                            .Cells[KnownDataSets.BatchNumberDataSet.Columns.QUANTITY.Name]
                            .Value);

                // The key is read as a nullable int, so the reply can carry no key at all.
                int? itemTransactionalInfoKey =
                         Convertor.ConvertToInt32Nullable(m_dgBatchNumber.DataGridView.SelectedRows[0]
                             .Cells[KnownDataSets.BatchNumberDataSet.Columns.ITEMTRANSACTIONALINFOKEY.Name]
                             .Value);

                // MultiSelect is off, so SelectedRows[0] is the only selection. The batch numbers
                // use 'as string', which turns DBNull into null, while the quality status code
                // goes through ToString. Once the text filter has run, the last argument is a row
                // of the cloned filter table, not a row of the data set passed in.
                m_replyChannel.BatchNumberSelected(
                    m_dgBatchNumber.DataGridView.SelectedRows[0]
                        .Cells[KnownDataSets.BatchNumberDataSet.Columns.BATCH_NUMBER.Name]
                        .Value as string,
                    m_dgBatchNumber.DataGridView.SelectedRows[0]
                        .Cells[KnownDataSets.BatchNumberDataSet.Columns.BATCH_NUMBER2.Name]
                        .Value as string,
                    bestBeforeDate,
                    quantity,
                    m_dgBatchNumber.DataGridView.SelectedRows[0]
                        .Cells[KnownDataSets.BatchNumberDataSet.Columns.QUALITY_STATUS_CODE.Name]
                        .Value.ToString(),
                    itemTransactionalInfoKey,
                    ((DataRowView)m_dgBatchNumber.DataGridView.SelectedRows[0].DataBoundItem).Row);


                return;
            }
            NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
            m_dgBatchNumber.Focus();
        }

        private void m_txtBatch_TextChanged(object sender, EventArgs e)
        {
            // With no table there is nothing to filter, and the grid keeps its current source.
            if (m_dsBatchNumber.Tables.Count == 0)
            {
                return;
            }
            string batchNumber = m_txtBatchNumber.Text;

            if (m_barcodeController != null)
            {
                try
                {

                    // Lot fields from the previous keystroke's parse are cleared because the same
                    // container is passed back into GetScannedData. Without this, a stale lot
                    // number could win the fallback chain below.
                    if (m_barcodeContainer?.GS1DataObject != null)
                    {
                        m_barcodeContainer.GS1DataObject.LotNumber = null;
                        m_barcodeContainer.GS1DataObject.LotNumber0 = null;
                        m_barcodeContainer.GS1DataObject.LotNumber1 = null;
                    }
                    m_barcodeContainer = m_barcodeController.GetScannedData(batchNumber, false, m_barcodeContainer);

                    // Lot fields are tried in the order LotNumber, LotNumber0, LotNumber1. If none
                    // is set, the raw text stays as the search value. For example, a parse that
                    // fills only LotNumber1 makes LotNumber1 the search value.
                    if (m_barcodeContainer != null)
                    {
                        if (!String.IsNullOrEmpty(m_barcodeContainer.GS1DataObject.LotNumber))
                        {
                            batchNumber = m_barcodeContainer.GS1DataObject.LotNumber;
                        }
                        else if (!String.IsNullOrEmpty(m_barcodeContainer.GS1DataObject.LotNumber0))
                        {
                            batchNumber = m_barcodeContainer.GS1DataObject.LotNumber0;
                        }
                        else if (!String.IsNullOrEmpty(m_barcodeContainer.GS1DataObject.LotNumber1))
                        {
                            batchNumber = m_barcodeContainer.GS1DataObject.LotNumber1;
                        }
                    }
                }
                catch (Exception exception)
                {
                    // After a parse failure, filtering goes on with the raw text from the box.
                    s_log.Error("Error during barcode parsing", exception);
                }
            }

            //escape reserved %
            string escapedBatch = DataSetCommandHelper.FormatAndEscapeColumnValue("*" + BarcodeHelper.StripAimIds(batchNumber) + "*", System.Globalization.CultureInfo.InvariantCulture);

            // Clone copies the schema without any rows, so the result table starts empty and gets
            // copies of the matching rows' values.
            DataSet filterResult = m_dsBatchNumber.Clone();

            // Tables[0] exists here, as the check at the top returns without it. The text,
            // wrapped in '*' on both sides, matches anywhere in any of the four columns. For
            // example, "A12" finds "XA123". The best-before date is converted to a string so that
            // typed date text can match.
            foreach (DataRow row in m_dsBatchNumber.Tables[0].Select(KnownDataSets.BatchNumberDataSet.Columns.BATCH_NUMBER.Name + " like " + escapedBatch + " OR " +
                KnownDataSets.BatchNumberDataSet.Columns.BATCH_NUMBER2.Name + " like " + escapedBatch + " OR Convert("+KnownDataSets.BatchNumberDataSet.Columns.BEST_BEFORE_DATE.Name+", 'System.String') like " + escapedBatch + " OR " +
                KnownDataSets.BatchNumberDataSet.Columns.QUALITY_STATUS_CODE.Name + " like " + escapedBatch))
            {
                // Values are copied through ItemArray because a DataRow cannot belong to two
                // tables.
                filterResult.Tables[0].Rows.Add(row.ItemArray);
            }
            // Every filter runs against the original data set, which is never changed, so wider
            // text later can bring back rows that an earlier filter dropped.
            m_dgBatchNumber.DataSource = filterResult.Tables[0];

        }
        #endregion
    }
}
