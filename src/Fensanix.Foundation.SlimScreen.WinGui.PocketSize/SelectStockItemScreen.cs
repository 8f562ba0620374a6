/*
 * Shows a filterable list of stock items on a small screen and reports the user's choice through a
 * reply channel. Callers set the data set, master SSCC, button keys and toolbar flags through
 * write-only properties before the screen loads. OnLoad reads them once to bind table 0, collapse
 * unused layout rows, set up the extra buttons and focus the filter box. Each text change rebuilds
 * a filtered copy of the full table, and a GS1 value parsed from scanned text is preferred over
 * the raw text. Forward, back, stop, delete and the extra buttons each call PrepareToSendReply and
 * then one reply-channel method, passing the selected row's INTERNAL_KEY where one is needed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Data.DataSetClient;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Stock item picker screen. Typed or scanned text filters the grid. The chosen row's
    /// INTERNAL_KEY, or a configured button key, is sent back through the reply channel.
    /// </summary>
    public class SelectStockItemScreen : BaseScreen, ISelectStockItemScreen
    {
        #region fields
        /// <summary>
        /// Logger for the declaring type. In this class it only records barcode parse failures from
        /// the filter handler.
        /// </summary>
        private static readonly Foundation.Diagnostics.ILog s_log = Foundation.Diagnostics.LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set through ReplyChannel. Every Send method calls into it, so it must be assigned before
        /// any forward, back, stop, delete or button action can run.
        /// </summary>
        private ISelectStockItemScreenReply m_replyChannel;
        
        /// <summary>
        /// Starts as a data set with no tables. OnLoad and the filter handler check Tables.Count so
        /// they do nothing until DSStockItem supplies a table.
        /// </summary>
        private DataSet m_dsStockItem = new DataSet();
        /// <summary>
        /// Default flags until EnabledToolBarButtons replaces them. OnLoad applies whichever value
        /// is set at that point.
        /// </summary>
        private ToolBarButtons m_enabledToolBarButtons = (ToolBarButtons.Back | ToolBarButtons.Forward);
        /// <summary>
        /// Key for the first extra button. Null or empty hides both buttons and collapses the
        /// button row in OnLoad.
        /// </summary>
        private string m_buttonKey;
        private string m_buttonKey2;
        /// <summary>
        /// Shown in m_lblSSCC. Null or empty also collapses layout row 1.
        /// </summary>
        private string m_masterSSCC;

        private System.Windows.Forms.TableLayoutPanel m_tlpMain;
        [ControlCustomization("btn1", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btn1;
        private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgStockItem;
        private System.Windows.Forms.Panel m_pnlMasterSSCC;
        [ControlCustomization("lblSSCC", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblSSCC;
        private System.Windows.Forms.PictureBox m_pbPallet;
        [ControlCustomization("txtStockItem", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtStockItem;
        private System.Windows.Forms.TableLayoutPanel m_tlpButton;
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btn2;
        #endregion fields

        #region constructors

        /// <summary>
        /// InitializeComponent must run first because the renderer is attached to m_dgStockItem,
        /// which it creates. Each grid row is then drawn through a StockItemVisualizer filled from
        /// the mapped columns.
        /// </summary>
        public SelectStockItemScreen()
        {
            InitializeComponent();

            // initialize the row renderer
            Foundation.WinGui.DataGridControlRowRenderer rowRenderer = new Foundation.WinGui.DataGridControlRowRenderer(typeof(StockItemVisualizer));

            // Each mapping pairs a data column name with the property name the row renderer fills
            // on StockItemVisualizer. Renaming either side breaks the binding for that field.
            rowRenderer.PropertyMappings.Add(new Foundation.WinGui.DataGridControlRowRendererPropertyMapping(StockItemDataSet.Columns.ITEMCODE.Name, "ItemCode"));
            rowRenderer.PropertyMappings.Add(new Foundation.WinGui.DataGridControlRowRendererPropertyMapping(StockItemDataSet.Columns.ITEM_DESCRIPTION.Name, "ItemDescription"));
            rowRenderer.PropertyMappings.Add(new Foundation.WinGui.DataGridControlRowRendererPropertyMapping(StockItemDataSet.Columns.ITEM_BARCODE.Name, "ItemBarcode"));
            rowRenderer.PropertyMappings.Add(new Foundation.WinGui.DataGridControlRowRendererPropertyMapping(StockItemDataSet.Columns.BATCHNUMBER.Name, "BatchNumber"));
            rowRenderer.PropertyMappings.Add(new Foundation.WinGui.DataGridControlRowRendererPropertyMapping(StockItemDataSet.Columns.STORAGE_LOCATION.Name, "StorageLocation"));
            rowRenderer.PropertyMappings.Add(new Foundation.WinGui.DataGridControlRowRendererPropertyMapping(StockItemDataSet.Columns.QUANTITY.Name, "Quantity"));
            rowRenderer.PropertyMappings.Add(new Foundation.WinGui.DataGridControlRowRendererPropertyMapping(StockItemDataSet.Columns.UOM.Name, "Uom"));
            rowRenderer.PropertyMappings.Add(new Foundation.WinGui.DataGridControlRowRendererPropertyMapping(StockItemDataSet.Columns.SSCC.Name, "SSCC"));
            rowRenderer.PropertyMappings.Add(new Foundation.WinGui.DataGridControlRowRendererPropertyMapping(StockItemDataSet.Columns.MASTER_SSCC.Name, "MasterSSCC"));
            rowRenderer.PropertyMappings.Add(new Foundation.WinGui.DataGridControlRowRendererPropertyMapping(StockItemDataSet.Columns.BESTBEFOREDATE.Name, "BestBeforeDate"));
            rowRenderer.PropertyMappings.Add(new Foundation.WinGui.DataGridControlRowRendererPropertyMapping(StockItemDataSet.Columns.BATCHNUMBER2.Name, "BatchNumber2"));
            rowRenderer.PropertyMappings.Add(new Foundation.WinGui.DataGridControlRowRendererPropertyMapping(StockItemDataSet.Columns.UOM2.Name, "Uom2"));
            rowRenderer.PropertyMappings.Add(new Foundation.WinGui.DataGridControlRowRendererPropertyMapping(StockItemDataSet.Columns.QUANTITY_UOM2.Name, "QuantityUom2"));
            rowRenderer.PropertyMappings.Add(new Foundation.WinGui.DataGridControlRowRendererPropertyMapping(StockItemDataSet.Columns.QUALITYSTATUS_DESCRIPTION.Name, "QualityStatus"));
            m_dgStockItem.ControlRowRenderer = rowRenderer;
        }
        #endregion constructors

        #region protected methods

        /// <summary>
        /// Property values are read only here. Setting ButtonKey, MasterSSCC or DSStockItem after
        /// load does not change the layout or the initial binding.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            EnableToolBarButtons(m_enabledToolBarButtons);
            base.OnLoad(e);

            // With no table set, the grid stays unbound and no variable row heights are requested.
            if (m_dsStockItem.Tables.Count > 0)
            {
                m_dgStockItem.DataSource = m_dsStockItem.Tables[0];
                // The handler is attached once. Later DataSource swaps in the filter handler keep
                // it, so rows of each filtered copy are sized the same way.
                m_dgStockItem.DataGridView.RowHeightInfoNeeded += DataGridView_RowHeightInfoNeeded;
            }

            // The second button is only considered when the first has a key. A lone ButtonKey2
            // shows no buttons.
            if (!string.IsNullOrEmpty(m_buttonKey))
            {
                // The click handlers read this Tag back as the key they report.
                m_btn1.Tag = m_buttonKey;
                m_btn1.SetHideKeyAndButtonText(this, m_buttonKey);
                if (!string.IsNullOrEmpty(m_buttonKey2))
                {
                    // m_btn2 gets its key only when both keys are set, so its click handler never
                    // runs without a Tag.
                    m_btn2.Tag = m_buttonKey2;
                    m_btn2.SetHideKeyAndButtonText(this, m_buttonKey2);
                }
                else
                {
                    // Collapsing column 1 lets the first button take the whole button row.
                    m_tlpButton.ColumnStyles[1].Width = 0;
                    m_btn2.Visible = false;
                }
            }
            else
            {
                // Row 3 of m_tlpMain holds the button panel. A zero height removes its 50 px.
                m_tlpMain.RowStyles[3].Height = 0;
                m_btn1.Visible = false; 
                m_btn2.Visible = false;
            }

            if (string.IsNullOrEmpty(m_masterSSCC))
            {
                // Row 1 holds the master SSCC panel. It is collapsed when there is no master SSCC
                // so the grid gains its 20 px.
                m_tlpMain.RowStyles[1].Height = 0;
            }

            // Assigned even when empty, which replaces the label text set in InitializeComponent.
            m_lblSSCC.Text = m_masterSSCC;
            // Focus matters because InterceptKeyPress only treats Return as a submit while this
            // box is focused.
            m_txtStockItem.Focus();
        }

        /// <summary>
        /// Row height grows by which optional lines the row shows. From a base of 54, a row with
        /// every optional line is 54 + 16 + 16 + 18 + 18 = 122.
        /// </summary>
        private void DataGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
        {
            // Base is the grid's RowHeight, 54 from InitializeComponent. Example: a row with a
            // batch number and an SSCC but no date, status or master SSCC gets 54 + 16 + 18 = 88.
            e.Height = m_dgStockItem.RowHeight;

            // add height for batch
            if (!string.IsNullOrEmpty(m_dgStockItem.DataGridView[StockItemDataSet.Columns.BATCHNUMBER.Name, e.RowIndex].Value as string)
                || !string.IsNullOrEmpty(m_dgStockItem.DataGridView[StockItemDataSet.Columns.BATCHNUMBER2.Name, e.RowIndex].Value as string))
            {
                // The batch test uses "as string", so a non-string cell counts as empty. The later
                // tests use Convert.ToString, so any non-null date or status value adds height.
                e.Height += 16;
            }

            // add height for best before date and quantitystatus
            if (!string.IsNullOrEmpty(Convert.ToString(m_dgStockItem.DataGridView[StockItemDataSet.Columns.BESTBEFOREDATE.Name, e.RowIndex].Value))
                || !string.IsNullOrEmpty(Convert.ToString(m_dgStockItem.DataGridView[StockItemDataSet.Columns.QUALITYSTATUSCODE.Name, e.RowIndex].Value)))
            {
                e.Height += 16;
            }

            // add height for sscc
            if (!string.IsNullOrEmpty(Convert.ToString(m_dgStockItem.DataGridView[StockItemDataSet.Columns.SSCC.Name, e.RowIndex].Value)))
            {
                e.Height += 18;
            }

            // add height for mastersscc
            if (!string.IsNullOrEmpty(Convert.ToString(m_dgStockItem.DataGridView[StockItemDataSet.Columns.MASTER_SSCC.Name, e.RowIndex].Value)))
            {
                e.Height += 18;
            }
        }

        #region BaseScreenMethods

        /// <summary>
        /// Calls with no button key, so this path runs ForwardValidation before replying.
        /// </summary>
        protected override void Forward()
        {
            SendStockItemSelected();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        protected override void Stop()
        {
            SendStopRequested();
        }
        
        /// <summary>
        /// Routed to SendDeleteContentRequested, which needs a selected row.
        /// </summary>
        protected override void DeleteContent()
        {
            SendDeleteContentRequested();
        }
        #endregion BaseScreenMethods

        #endregion protected methods

        #region public methods

        /// <summary>
        /// The grid gets the key first. Handled reflects only whether the grid consumed it before
        /// the base screen sees the event.
        /// </summary>
        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // Handled is overwritten, not combined, so any Handled value set before this call is
            // lost.
            e.Handled = m_dgStockItem.ProcessKey(e.KeyCode);
            base.InterceptKeyDown(e);
        }

        #endregion public methods

        #region private methods
        /// <summary>
        /// PreviewKeyDown only fires while the grid has focus, so these arrow shortcuts do not
        /// apply in the filter box.
        /// </summary>
        private void m_dgStockItem_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Arrow keys on the grid act as forward and back, but only while the matching toolbar
            // button is enabled and Alt is not held.
            if (e.KeyCode == Keys.Right && !e.Alt && ForwardButton.Enabled)
            {
                Forward();
            }
            else if (e.KeyCode == Keys.Left && !e.Alt && BackButton.Enabled)
            {
                Back();
            }
        }

        /// <summary>
        /// Reports the key with the selected row's INTERNAL_KEY, or with a null item when the grid
        /// is empty.
        /// </summary>
        private void m_btn1_Click(object sender, EventArgs e)
        {
            // Tag is set to the button key in OnLoad. The button is only visible when that key is
            // non-empty.
            SendStockItemSelected(m_btn1.Tag.ToString());
        }

        private void m_btn2_Click(object sender, EventArgs e)
        {
            // Same path as the first button with its own key. It is visible only when ButtonKey
            // and ButtonKey2 are both non-empty.
            SendStockItemSelected(m_btn2.Tag.ToString());
        }

        /// <summary>
        /// The event is passed on to the base OnKeyPress whether or not Return was swallowed here.
        /// </summary>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Foundation.Validate.IsNotNull(e, nameof(e));

            // Return in the filter box is always swallowed. It submits only when the filter leaves
            // exactly one row.
            if (m_txtStockItem.Focused && e.KeyChar == (char)Keys.Return)
            {
                // DataSource is table 0 before any typing and the filtered copy afterwards. With
                // one row, SendStockItemSelected still needs that row selected, or it shows the
                // no-item message.
                if (m_dgStockItem.DataSource is DataTable && ((DataTable)m_dgStockItem.DataSource).Rows.Count == 1)
                {
                    SendStockItemSelected();
                }
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Wired to m_txtStockItem.TextChanged in InitializeComponent. It runs on every change, so
        /// a scanner that types characters one at a time refilters for each one.
        /// </summary>
        private void m_txtFilter_TextChanged(object sender, EventArgs e)
        {
            // Nothing to filter before DSStockItem has supplied a table.
            if (m_dsStockItem.Tables.Count == 0)
            {
                return;
            }
            // Holds the filter text. It can end up as an SSCC, a GTIN or raw typed text, not only
            // a batch.
            string batch = null;

            // Scanned GS1 data takes priority. If there is no controller, nothing parses, or
            // parsing throws, the raw text is used below.
            if (m_barcodeController != null)
            {
                // m_barcodeController and m_barcodeContainer are not declared in this class. The
                // container is reused across calls.
                try
                {
                    // Reset the GS1 data object if not null
                    if (m_barcodeContainer?.GS1DataObject != null)
                    {
                        m_barcodeContainer.GS1DataObject.LotNumber = null;
                        m_barcodeContainer.GS1DataObject.LotNumber0 = null;
                        m_barcodeContainer.GS1DataObject.LotNumber1 = null;
                        m_barcodeContainer.GS1DataObject.Sscc = null;
                        m_barcodeContainer.GS1DataObject.GTIN = null;
                        m_barcodeContainer.GS1DataObject.VariableGTIN = null;
                    }

                    // The previous container is passed back in. The fields were cleared above so
                    // values from the last scan cannot leak into this one.
                    m_barcodeContainer = m_barcodeController.GetScannedData(m_txtStockItem.Text, false, m_barcodeContainer);

                    // A null container leaves batch null, which sends control to the raw-text
                    // branch below.
                    if (m_barcodeContainer != null)
                    {
                        // Precedence is lot, lot0, lot1, SSCC, GTIN, then variable GTIN. Only the
                        // first non-empty one becomes the filter text.
                        if (!string.IsNullOrEmpty(m_barcodeContainer.GS1DataObject.LotNumber))
                        {
                            batch = m_barcodeContainer.GS1DataObject.LotNumber;
                        }
                        else if (!string.IsNullOrEmpty(m_barcodeContainer.GS1DataObject.LotNumber0))
                        {
                            batch = m_barcodeContainer.GS1DataObject.LotNumber0;
                        }
                        else if (!string.IsNullOrEmpty(m_barcodeContainer.GS1DataObject.LotNumber1))
                        {
                            batch = m_barcodeContainer.GS1DataObject.LotNumber1;
                        }
                        else if (!string.IsNullOrEmpty(m_barcodeContainer.GS1DataObject.Sscc))
                        {
                            batch = m_barcodeContainer.GS1DataObject.Sscc;
                        }
                        else if (!string.IsNullOrEmpty(m_barcodeContainer.GS1DataObject.GTIN))
                        {
                            batch = m_barcodeContainer.GS1DataObject.GTIN;
                        }
                        else if (!string.IsNullOrEmpty(m_barcodeContainer.GS1DataObject.VariableGTIN))
                        {
                            batch = m_barcodeContainer.GS1DataObject.VariableGTIN;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Parse failures are logged and swallowed, so typing never breaks filtering.
                    s_log.Error("Error during barcode parsing", ex);
                }
            }

            // Reached when no GS1 field produced a value. Example: a 20-character result of "00"
            // followed by 18 digits is cut to those 18 digits. Any other length or prefix is used
            // as stripped.
            if (string.IsNullOrEmpty(batch))
            {
                batch = BarcodeHelper.StripAimIds(m_txtStockItem.Text);
                // StripAimId does not handle starting 00 of serialized GTIN, may remove after SBO models updated
                if (batch.Length == 20 && batch.StartsWith("00"))
                {
                    // Substring(2) keeps characters 2 to 19, leaving 18.
                    batch = batch.Substring(2);
                }
            }

            // Wildcards on both sides make every column test a "contains" match. Escaping keeps
            // quotes and LIKE special characters in scanned text from breaking the expression.
            string filter = DataSetCommandHelper.FormatAndEscapeColumnValue("*" + batch + "*", CultureInfo.InvariantCulture);

            // Clone copies only the schema. Filtering always starts from the full m_dsStockItem,
            // so deleting characters widens the list again.
            DataSet newDataSet = m_dsStockItem.Clone();

            // Fourteen columns are tested with OR. A row matches if any one of them contains the
            // text. Quantity, best before date and UOM2 quantity are converted to strings so LIKE
            // can test them, and their text form decides what typed numbers or dates match.
            // Example: typing A1 matches a row whose storage location contains A1 even if no other
            // field does.
            foreach (DataRow row in m_dsStockItem.Tables[0].Select(StockItemDataSet.Columns.BATCHNUMBER.Name + " like " + filter
                + " OR " + StockItemDataSet.Columns.BATCHNUMBER2.Name + " like " + filter
                + " OR " + StockItemDataSet.Columns.ITEMCODE.Name + " like " + filter
                + " OR " + StockItemDataSet.Columns.ITEM_DESCRIPTION.Name + " like " + filter
                + " OR " + StockItemDataSet.Columns.ITEM_BARCODE.Name + " like " + filter
                + " OR " + StockItemDataSet.Columns.STORAGE_LOCATION.Name + " like " + filter
                + " OR " + "Convert(" + StockItemDataSet.Columns.QUANTITY.Name + ", 'System.String')" + " like " + filter
                + " OR " + StockItemDataSet.Columns.UOM.Name + " like " + filter
                + " OR " + StockItemDataSet.Columns.SSCC.Name + " like " + filter
                + " OR " + StockItemDataSet.Columns.MASTER_SSCC.Name + " like " + filter
                + " OR " + "Convert(" + StockItemDataSet.Columns.BESTBEFOREDATE.Name + ", 'System.String')" + " like " + filter
                + " OR " + StockItemDataSet.Columns.UOM2.Name + " like " + filter
                + " OR " + "Convert(" + StockItemDataSet.Columns.QUANTITY_UOM2.Name + ", 'System.String')" + " like " + filter
                + " OR " + StockItemDataSet.Columns.QUALITYSTATUS_DESCRIPTION.Name + " like " + filter))
            {
                // ItemArray copies values into the new table. The rows in m_dsStockItem are left
                // untouched.
                newDataSet.Tables[0].Rows.Add(row.ItemArray);
            }
            // The grid shows the copy. m_dsStockItem keeps the full list for the next keystroke
            // and for the Tables.Count checks.
            m_dgStockItem.DataSource = newDataSet.Tables[0];
        }
        #endregion private methods

        #region properties

        /// <summary>
        /// Write-only. It must be set before any user action reaches a Send method.
        /// </summary>
        public ISelectStockItemScreenReply ReplyChannel { set { m_replyChannel = value; } }
        /// <summary>
        /// Read in OnLoad for the label text and to decide whether row 1 is collapsed.
        /// </summary>
        public string MasterSSCC { set { m_masterSSCC = value; } }
        /// <summary>
        /// The schema is checked on assignment. It must be set before the screen loads, because
        /// OnLoad binds table 0.
        /// </summary>
        public DataSet DSStockItem { set { StockItemDataSet.ValidateMatchesDataSet(value); m_dsStockItem = value; } }
        /// <summary>
        /// The int is cast to the ToolBarButtons flags and applied in OnLoad.
        /// </summary>
        public int EnabledToolBarButtons { set { m_enabledToolBarButtons = (ToolBarButtons)value; } }
        /// <summary>
        /// Checked in OnLoad. An empty value hides both buttons, whatever ButtonKey2 holds.
        /// </summary>
        public string ButtonKey { set { m_buttonKey = value; } }
        /// <summary>
        /// Has effect only when ButtonKey is also non-empty.
        /// </summary>
        public string ButtonKey2 { set { m_buttonKey2 = value; } }

        /// <summary>
        /// Explicit IBaseScreen setters forward to the base screen's own members, so callers using
        /// the interface reach the same state.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel { set { BaseReplyChannel = value; } }
        Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons { set { ListOfQuickAccessButtons = value; } }
        string IBaseScreen.CallingWorkflow { set { CallingWorkflow = value; } }
        #endregion properties

        #region other screen methods

        /// <summary>
        /// Every reply in this class calls PrepareToSendReply before the reply-channel method.
        /// </summary>
        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Like back, stop needs no selection and sends no item key.
        /// </summary>
        private void SendStopRequested()
        {
            PrepareToSendReply();
            m_replyChannel.StopRequested();
        }

        /// <summary>
        /// With an empty grid, forward continues with no item and a button click reports a null
        /// key. With rows present, a selected row is required. ForwardValidation runs only on the
        /// plain forward path, never for the extra buttons.
        /// </summary>
        private void SendStockItemSelected(string buttonKey = null)
        {
            // RowCount reflects the currently bound table, so a filter that matches nothing takes
            // this branch even when the full list has rows.
            if (m_dgStockItem.DataGridView.RowCount == 0)
            {
                if (string.IsNullOrEmpty(buttonKey))
                {
                    if (!ForwardValidation())
                    {
                        return;
                    }
                    PrepareToSendReply();
                    // Forward with an empty list reports no item.
                    m_replyChannel.ForwardRequested();
                }
                else
                {
                    PrepareToSendReply();
                    // The button key is reported with a null item because there is no row to take
                    // a key from.
                    m_replyChannel.ButtonClicked(buttonKey, null);
                }
            }
            else
            {
                // Rows exist but none may be selected, for example after the user moves focus
                // without choosing.
                if (m_dgStockItem.DataGridView.SelectedRows.Count > 0)
                {
                    if (string.IsNullOrEmpty(buttonKey))
                    {
                        if (!ForwardValidation())
                        {
                            return;
                        }
                        PrepareToSendReply();
                        // INTERNAL_KEY of the first selected row is the value handed back.
                        // MultiSelect is off, so there is at most one.
                        m_replyChannel.StockItemSelected(Convert.ToInt32(m_dgStockItem.DataGridView.SelectedRows[0].Cells[StockItemDataSet.Columns.INTERNAL_KEY.Name].Value));
                    }
                    else
                    {
                        PrepareToSendReply();
                        // Button replies skip ForwardValidation and still carry the selected row's
                        // key.
                        m_replyChannel.ButtonClicked(buttonKey, Convert.ToInt32(m_dgStockItem.DataGridView.SelectedRows[0].Cells[StockItemDataSet.Columns.INTERNAL_KEY.Name].Value));
                    }
                }
                else
                {
                    // The message is looked up by key, and focus moves to the grid so the user can
                    // choose a row.
                    NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                    m_dgStockItem.Focus();
                }
            }
        }

        /// <summary>
        /// The key comes from the first selected row of the bound table. With MultiSelect off there
        /// is at most one.
        /// </summary>
        private void SendDeleteContentRequested()
        {
            // Unlike selecting, delete always needs a selected row, even when the grid is empty.
            if (m_dgStockItem.DataGridView.SelectedRows.Count > 0)
            {
                PrepareToSendReply();
                m_replyChannel.DeleteContentRequested(Convert.ToInt32(m_dgStockItem.DataGridView.SelectedRows[0].Cells[StockItemDataSet.Columns.INTERNAL_KEY.Name].Value));
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                m_dgStockItem.Focus();
            }
        }

        /// <summary>
        /// Disposes the designer container when present, then lets the base dispose the screen and
        /// its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion other screen methods

        #region initialization

        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// m_tlpMain has four rows: 32 px filter box, 20 px master SSCC panel, the grid filling the
        /// rest, and 50 px buttons. OnLoad zeroes rows 1 and 3 by index, so reordering rows here
        /// must be matched there. The grid's RowHeight of 54 is the base used by the row height
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.m_txtStockItem = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.m_dgStockItem = new Foundation.WinGui.PocketSize.DataGrid();
            this.m_pnlMasterSSCC = new System.Windows.Forms.Panel();
            this.m_lblSSCC = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_pbPallet = new System.Windows.Forms.PictureBox();
            this.m_tlpButton = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn2 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_tlpMain.SuspendLayout();
            this.m_pnlMasterSSCC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbPallet)).BeginInit();
            this.m_tlpButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tlpMain
            // 
            this.m_tlpMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpMain.ColumnCount = 1;
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.Controls.Add(this.m_txtStockItem, 0, 0);
            this.m_tlpMain.Controls.Add(this.m_dgStockItem, 0, 2);
            this.m_tlpMain.Controls.Add(this.m_pnlMasterSSCC, 0, 1);
            this.m_tlpMain.Controls.Add(this.m_tlpButton, 0, 3);
            this.m_tlpMain.Location = new System.Drawing.Point(0, 35);
            this.m_tlpMain.Name = "m_tlpMain";
            this.m_tlpMain.RowCount = 4;
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));

            this.m_tlpMain.Size = new System.Drawing.Size(240, 248);
            this.m_tlpMain.TabIndex = 28;
            // 
            // m_txtStockItem
            // 
            this.m_txtStockItem.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
            this.m_txtStockItem.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtStockItem.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_txtStockItem.ForeColor = System.Drawing.Color.Black;
            this.m_txtStockItem.LocalizationKey = null;
            this.m_txtStockItem.Location = new System.Drawing.Point(3, 3);
            this.m_txtStockItem.Name = "m_txtStockItem";
            this.m_txtStockItem.Size = new System.Drawing.Size(234, 26);
            this.m_txtStockItem.TabIndex = 31;
            this.m_txtStockItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtStockItem.TextChanged += new System.EventHandler(this.m_txtFilter_TextChanged);
            // 
            // m_dgStockItem
            // 
            this.m_dgStockItem.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgStockItem.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgStockItem.ColumnHeadersHeight = 23;
            this.m_dgStockItem.ColumnHeadersVisible = false;
            this.m_dgStockItem.DataSource = null;
            this.m_dgStockItem.Location = new System.Drawing.Point(0, 52);
            this.m_dgStockItem.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgStockItem.MultiSelect = false;
            this.m_dgStockItem.Name = "m_dgStockItem";
            this.m_dgStockItem.RowHeight = 54;
            this.m_dgStockItem.Size = new System.Drawing.Size(240, 146);
            this.m_dgStockItem.TabIndex = 27;
            this.m_dgStockItem.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.m_dgStockItem_PreviewKeyDown);
            // 
            // m_pnlMasterSSCC
            // 
            this.m_pnlMasterSSCC.Controls.Add(this.m_lblSSCC);
            this.m_pnlMasterSSCC.Controls.Add(this.m_pbPallet);
            this.m_pnlMasterSSCC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlMasterSSCC.Location = new System.Drawing.Point(0, 32);
            this.m_pnlMasterSSCC.Name = "m_pnlMasterSSCC";
            this.m_pnlMasterSSCC.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlMasterSSCC.Size = new System.Drawing.Size(240, 20);
            this.m_pnlMasterSSCC.TabIndex = 28;
            // 
            // m_lblSSCC
            // 
            this.m_lblSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblSSCC.LocalizationKey = null;
            this.m_lblSSCC.Location = new System.Drawing.Point(30, 1);
            this.m_lblSSCC.Name = "m_lblSSCC";
            this.m_lblSSCC.Size = new System.Drawing.Size(206, 18);
            this.m_lblSSCC.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.EmptyContent;
            this.m_lblSSCC.TabIndex = 20;
            this.m_lblSSCC.Text = "123456789012345678";
            this.m_lblSSCC.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblSSCC.UseMnemonic = false;
            // 
            // m_pbPallet
            // 
            this.m_pbPallet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_pbPallet.BackgroundImage = Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.package;
            this.m_pbPallet.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_pbPallet.InitialImage = null;
            this.m_pbPallet.Location = new System.Drawing.Point(5, 1);
            this.m_pbPallet.Name = "m_pbPallet";
            this.m_pbPallet.Size = new System.Drawing.Size(19, 18);
            this.m_pbPallet.TabIndex = 19;
            this.m_pbPallet.TabStop = false;
            // 
            // m_tlpButton
            // 
            this.m_tlpButton.ColumnCount = 2;
            this.m_tlpButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tlpButton.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tlpButton.Controls.Add(this.m_btn2, 0, 0);
            this.m_tlpButton.Controls.Add(this.m_btn1, 0, 0);
            this.m_tlpButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tlpButton.Location = new System.Drawing.Point(0, 198);
            this.m_tlpButton.Margin = new System.Windows.Forms.Padding(0);
            this.m_tlpButton.Name = "m_tlpButton";
            this.m_tlpButton.RowCount = 1;
            this.m_tlpButton.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tlpButton.Size = new System.Drawing.Size(240, 50);
            this.m_tlpButton.TabIndex = 32;
            // 
            // m_btn2
            // 
            this.m_btn2.AllowResizeOfFont = true;
            this.m_btn2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn2.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn2.ForeColor = System.Drawing.Color.Black;
            this.m_btn2.HideKey = null;
            this.m_btn2.LocalizationKey = null;
            this.m_btn2.Location = new System.Drawing.Point(122, 2);
            this.m_btn2.Margin = new System.Windows.Forms.Padding(2);
            this.m_btn2.MinimumFontSize = 8F;
            this.m_btn2.Name = "m_btn2";
            this.m_btn2.Size = new System.Drawing.Size(116, 46);
            this.m_btn2.TabIndex = 27;
            this.m_btn2.Text = "button2 button button button";
            this.m_btn2.UseMnemonic = false;
            this.m_btn2.UseVisualStyleBackColor = false;
            this.m_btn2.Click += new System.EventHandler(this.m_btn2_Click);
            this.m_btn2.SupportsIcon = false;
            // 
            // m_btn1
            // 
            this.m_btn1.AllowResizeOfFont = true;
            this.m_btn1.AutoSize = true;
            this.m_btn1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn1.ForeColor = System.Drawing.Color.Black;
            this.m_btn1.HideKey = null;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(2, 2);
            this.m_btn1.Margin = new System.Windows.Forms.Padding(2);
            this.m_btn1.MinimumFontSize = 8F;
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Size = new System.Drawing.Size(116, 46);
            this.m_btn1.TabIndex = 26;
            this.m_btn1.Text = "button1 button button button";
            this.m_btn1.UseMnemonic = false;
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
            this.m_btn1.SupportsIcon = false;
            // 
            // SelectStockItemScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlpMain);
            this.Name = "SelectStockItemScreen";
            this.Controls.SetChildIndex(this.m_tlpMain, 0);
            this.m_tlpMain.ResumeLayout(false);
            this.m_tlpMain.PerformLayout();
            this.m_pnlMasterSSCC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbPallet)).EndInit();
            this.m_tlpButton.ResumeLayout(false);
            this.m_tlpButton.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion initialization
    }
}
