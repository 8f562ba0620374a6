/*
 * Drives a touch-screen form that collects several serial numbers for one item, in one of four
 * modes: single entry, bulk list building, start/end range, or list-only display. The host
 * supplies settings, the serial-number DataSet and a reply channel through write-only properties,
 * and OnLoad then shows or collapses layout rows and input boxes to suit the mode. When Enter is
 * pressed in an input box, GS1DataEntered parses the text into that box's BarcodeContainer, and
 * the Send methods turn the result into one reply-channel call, each preceded by
 * PrepareToSendReply. Only bulk mode adds rows to the DataSet itself; the first empty Enter after
 * that submits the collected list.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.HWInterfacing;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.Barcode;
using TouchScreenControls = Fensanix.Foundation.WinGui.TouchScreen;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Panel = System.Windows.Forms.Panel;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    /// <summary>
    /// Class representing an serial number advanced input screen.
    /// Implements <see cref="IIdentifyMultipleSerialNumberScreen"/> interface.
    /// </summary>
    public class IdentifyMultipleSerialNumberScreen : BaseScreen, IIdentifyMultipleSerialNumberScreen
    {
        #region Fields (from IIdentifyMultipleSerialNumberScreen interface)

        /// <summary>
        /// Starts as an empty DataSet so the Tables.Count checks in OnLoad and Forward work even if
        /// SerialNumberDS was never set. The setter replaces it with the host's set, and every
        /// method reads that set's first table.
        /// </summary>
        private DataSet m_dsSerialNumber = new DataSet();

        #endregion

        #region Private fields

        /// <summary>
        /// Range mode uses two boxes, for start and end, in place of the single box. Forward checks
        /// it before m_useBulk, so range wins when both flags are set.
        /// </summary>
        private bool m_useRange;
        /// <summary>
        /// In bulk mode each scanned value is added to the local table instead of being sent. An
        /// empty Enter then submits the collected list.
        /// </summary>
        private bool m_useBulk;
        private bool m_useUppercase;
        private bool m_onlyShowList;
        private bool m_showListButton;
        /// <summary>
        /// When false, OnLoad collapses the layout row that holds the two skip buttons to zero
        /// height.
        /// </summary>
        private bool m_allowSerialNumberSkipping;
        /// <summary>
        /// Gate for the list button. It starts true, and SetListClickEnabled changes it and swaps
        /// the button image at the same time.
        /// </summary>
        private bool m_btnListClickEnabled = true;

        private IIdentifyMultipleSerialNumberScreenReply m_replyChannel;
        private string m_uom;
        private string m_itemCode;
        private string m_itemDescription;
        private string m_itemBarcode;
        private string m_docNum;
        /// <summary>
        /// Passed to the item info panel and used as the denominator of the counter label. A value
        /// of zero or less switches the counter to the plain "#: n" form.
        /// </summary>
        private double m_stillToQuantity;
        private string m_sscc;
        /// <summary>
        /// Localization keys for the item info captions. Null leaves the panel's caption untouched;
        /// otherwise GetMessage resolves the key in OnLoad.
        /// </summary>
        private string m_messageKeyStillQuantity;
        private string m_messageKeyBatchnumber;
        private string m_messageKeyBestBeforeDate;
        private string m_messageKeySSCC;
        private string m_batchnumber;
        private DateTime? m_bestBeforeDate;
        private readonly GS1Data m_gs1DataObject = new GS1Data();
        /// <summary>
        /// Parse results for the three input boxes, filled by GS1DataEntered through its ref
        /// parameter. Null means nothing has been parsed yet or the last parse failed, and in that
        /// case the send methods parse again.
        /// </summary>
        private BarcodeContainer m_barcodeContainerStringValue;
        private BarcodeContainer m_barcodeContainerStartRange;
        private BarcodeContainer m_barcodeContainerEndRange;
        #endregion

        #region Controls

        private IContainer components;
        private TouchScreenControls.DataGrid m_dgSerialNumber;
        [ControlCustomization("txtStringValue", false)]
        private TouchScreenControls.TextBox m_txtStringValue;
        private ItemInfoVisualizer m_itemInfoVisualizer;
        [ControlCustomization("btnInfo", false)]
        private TouchScreenControls.Button m_btnInfo;
        [ControlCustomization("btnSkip", false)]
        private TouchScreenControls.Button m_btnSkip;
        [ControlCustomization("btnSkipAll", false)]
        private TouchScreenControls.Button m_btnSkipAll;
        [ControlCustomization("txtStartRange", false)]
        private TouchScreenControls.TextBox m_txtStartRange;
        [ControlCustomization("txtEndRange", false)]
        private TouchScreenControls.TextBox m_txtEndRange;
        private Panel m_pnl1;
        private TableLayoutPanel m_tlp1;
        private TableLayoutPanel m_tlp2;
        [ControlCustomization("lblStartRange", false)]
        private TouchScreenControls.StyledLabel m_lblStartRange;
        [ControlCustomization("lblEndRange", false)]
        private TouchScreenControls.StyledLabel m_lblEndRange;
        [ControlCustomization("btnList", false)]
        private TouchScreenControls.Button m_btnList;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for the <see cref="IdentifyMultipleSerialNumberScreen"/> class.
        /// </summary>
        public IdentifyMultipleSerialNumberScreen()
        {
            // Must run first, because the renderer setup below attaches to the grid this call
            // creates.
            InitializeComponent();
            // Starting toolbar state; OnLoad may add the keyboard button once the table is known
            // to hold rows.
            EnableToolBarButtons(ToolBarButtons.DeleteContent | ToolBarButtons.Forward);

            // Each grid row is drawn by a SerialNumberVisualizer. Every mapping copies the named
            // dataset column into the visualizer property given as its second argument.
            DataGridControlRowRenderer rowRenderer = new DataGridControlRowRenderer(typeof(SerialNumberVisualizer));
            rowRenderer.PropertyMappings.Add(
                new DataGridControlRowRendererPropertyMapping(
                    KnownDataSets.SerialNumberDataSet.Columns.SERIALNUMBER.Name,
                    "SerialNumber"));
            rowRenderer.PropertyMappings.Add(
                new DataGridControlRowRendererPropertyMapping(
                    KnownDataSets.SerialNumberDataSet.Columns.INFO1.Name,
                    "Info1"));
            rowRenderer.PropertyMappings.Add(
                new DataGridControlRowRendererPropertyMapping(
                    KnownDataSets.SerialNumberDataSet.Columns.INFO2.Name,
                    "Info2"));
            rowRenderer.PropertyMappings.Add(
                new DataGridControlRowRendererPropertyMapping(
                    KnownDataSets.SerialNumberDataSet.Columns.IS_SCANNED.Name,
                    "IsScanned"));
            m_dgSerialNumber.ControlRowRenderer = rowRenderer;
            // Row heights are computed per row, so rows with extra info lines grow; see
            // DataGridView_RowHeightInfoNeeded.
            m_dgSerialNumber.DataGridView.RowHeightInfoNeeded += DataGridView_RowHeightInfoNeeded;
        }
        /// <summary>
        /// Logger for this class, used to record barcode parse failures in GS1DataEntered.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #endregion

        #region Protected methods (from BaseScreen) overrides

        protected override void OnLoad(EventArgs e)
        {
            // Cleared before base.OnLoad so the base class already sees the value while it loads.
            m_showErrorAsync = false;
            base.OnLoad(e);

            m_btnList.Visible = m_showListButton;

            if (m_useUppercase)
            {
                m_txtStartRange.CharacterCasing = CharacterCasing.Upper;
                m_txtEndRange.CharacterCasing = CharacterCasing.Upper;
                m_txtStringValue.CharacterCasing = CharacterCasing.Upper;
            }

            // The grid is bound only when the set has a table. Extra toolbar buttons are enabled
            // only when that table already holds rows, and list-only mode never gets the keyboard
            // button.
            if (m_dsSerialNumber.Tables.Count > 0)
            {
                m_dgSerialNumber.DataSource = m_dsSerialNumber.Tables[0];
                if (m_dsSerialNumber.Tables[0].Rows.Count > 0)
                {
                    if (m_onlyShowList)
                    {
                        EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.DeleteContent);
                    }
                    else
                    {
                        EnableToolBarButtons(ToolBarButtons.Keyboard | ToolBarButtons.Forward | ToolBarButtons.DeleteContent);
                    }
                }
            }

            // The panel receives focus first; the input box for the active mode takes focus
            // further down.
            m_itemInfoVisualizer.Focus();
            m_itemInfoVisualizer.DocNum = m_docNum;
            m_itemInfoVisualizer.Quantity = m_stillToQuantity;
            m_itemInfoVisualizer.ItemBarcode = m_itemBarcode;
            m_itemInfoVisualizer.ItemCode = m_itemCode;
            m_itemInfoVisualizer.ItemDescription = m_itemDescription;
            m_itemInfoVisualizer.ItemUOM = m_uom;
            m_itemInfoVisualizer.BatchNumber = m_batchnumber;
            m_itemInfoVisualizer.BestBeforeDate = m_bestBeforeDate;
            m_itemInfoVisualizer.SSCC = m_sscc;

            // Each caption is replaced only when its key was supplied, so an unset key leaves the
            // panel's own caption.
            if (m_messageKeyBatchnumber != null)
            {
                m_itemInfoVisualizer.MessageBatchnumber = GetMessage(m_messageKeyBatchnumber);
            }
            if (m_messageKeyBestBeforeDate != null)
            {
                m_itemInfoVisualizer.MessageBestBeforeDate = GetMessage(m_messageKeyBestBeforeDate);
            }
            if (m_messageKeyStillQuantity != null)
            {
                m_itemInfoVisualizer.MessageQuantity = GetMessage(m_messageKeyStillQuantity);
            }
            if (m_messageKeySSCC != null)
            {
                m_itemInfoVisualizer.MessageSSCC = GetMessage(m_messageKeySSCC);
            }

            // The info button shows the item description and toggles the hidden item panel when
            // clicked.
            m_btnInfo.Text = m_itemDescription;

            m_btnSkip.SetHideKeyAndButtonText(this, "MSG_BUTTON_SKIP");
            m_btnSkipAll.SetHideKeyAndButtonText(this, "MSG_BUTTON_SKIP_ALL");

            // Row 3 of the outer table holds the skip-button table. AutoSize shows it, and an
            // absolute height of zero hides it.
            if (m_allowSerialNumberSkipping)
            {
                m_tlp1.RowStyles[3].SizeType = SizeType.AutoSize;
            }
            else
            {
                m_tlp1.RowStyles[3].SizeType = SizeType.Absolute;
                m_tlp1.RowStyles[3].Height = 0;
            }

            // Row 0 holds the single input box and row 1 the range panel. List-only mode zeroes
            // both rows, so only the grid remains.
            if (m_onlyShowList)
            {
                m_lblEndRange.Visible = false;
                m_lblStartRange.Visible = false;
                m_txtStartRange.Visible = false;
                m_txtEndRange.Visible = false;
                m_txtStringValue.Visible = false;
                m_tlp1.RowStyles[0].Height = 0;
                m_tlp1.RowStyles[1].Height = 0;
            }
            else
            {
                m_lblEndRange.Visible = m_useRange;
                m_txtStartRange.Visible = m_useRange;
                m_txtEndRange.Visible = m_useRange;
                // In range mode the single box is hidden and the start label shows a caption.
                // Otherwise the start label stays visible and doubles as the scan counter that
                // SetQuantity writes.
                m_txtStringValue.Visible = !m_useRange;

                if (m_useRange)
                {
                    m_txtStartRange.Focus();
                    m_txtStartRange.SelectAll();

                    m_lblStartRange.Text = GetMessage("MSG_LBL_SERIAL_NUMBER_START_RANGE");
                    m_lblEndRange.Text = GetMessage("MSG_LBL_SERIAL_NUMBER_END_RANGE");
                    m_tlp1.RowStyles[0].Height = 0;
                    // 114 matches the height of the panel that holds both range boxes and the end
                    // label.
                    m_tlp1.RowStyles[1].Height = 114;
                }
                else
                {
                    m_tlp1.RowStyles[0].Height = 40;
                    m_tlp1.RowStyles[1].Height = 0;
                    // The counter starts from the current row count, and the first cell is
                    // selected only when the table is not empty, since indexing cell 0,0 needs a
                    // row.
                    int rowCount = GetRowCount();
                    SetQuantity(rowCount);
                    if (rowCount > 0)
                    {
                        m_dgSerialNumber.DataGridView[0, 0].Selected = true;
                    }

                    m_txtStringValue.Focus();
                    m_txtStringValue.SelectAll();
                }
            }
        }

        /// <summary>
        /// Writes the progress counter into the start-range label, which has no other use outside
        /// range mode. With 3 rows and 5 still to do it shows "3/5"; with nothing still to do it
        /// shows "#: 3".
        /// </summary>
        private void SetQuantity(int rowCount)
        {
            if (m_stillToQuantity > 0)
            {
                m_lblStartRange.Text = $"{rowCount}/{m_stillToQuantity}";
            }
            else
            {
                m_lblStartRange.Text = $"#: {rowCount}";
            }
        }

        /// <summary>
        /// Returns 0 when there is no set or no table, so callers need no null checks.
        /// </summary>
        private int GetRowCount()
        {
            int result = 0;

            if (m_dsSerialNumber != null && m_dsSerialNumber.Tables.Count > 0)
            {
                result = m_dsSerialNumber.Tables[0].Rows.Count;
            }

            return result;
        }

        /// <summary>
        /// Picks the action by mode, in the order list-only, range, bulk, single. In range and
        /// single mode, input that is empty (or only the placeholder) while the table already has
        /// rows means the user is finished, so StopRequested is sent. Any other input is sent as a
        /// scan.
        /// </summary>
        protected override void Forward()
        {
            if (m_onlyShowList)
            {
                if (!ForwardValidation())
                {
                    return;
                }
                PrepareToSendReply();
                m_replyChannel.ForwardRequested();
            }
            else if (m_useRange)
            {
                // Both boxes must be empty once the placeholder is removed in either casing. If
                // only one box holds a value, the input goes to SendSerialNumberRangeEntered,
                // which reports the missing end.
                if ((m_dsSerialNumber != null) && (m_dsSerialNumber.Tables.Count > 0) &&
                        (m_dsSerialNumber.Tables[0].Rows.Count > 0) &&
                        string.IsNullOrEmpty(m_txtStartRange.Text.Replace("--> BarCode <--", "").Replace("--> BARCODE <--", "")) &&
                        string.IsNullOrEmpty(m_txtEndRange.Text.Replace("--> BarCode <--", "").Replace("--> BARCODE <--", "")))
                {
                    PrepareToSendReply();
                    m_replyChannel.StopRequested();
                }
                else
                {
                    SendSerialNumberRangeEntered();
                }
            }
            else if (m_useBulk)
            {
                SendSerialNumberBulkEntered();
            }
            else
            {
                // An empty box with an empty table goes to SendSerialNumberEntered, which shows
                // the no-value message instead of stopping.
                if ((m_dsSerialNumber != null) && (m_dsSerialNumber.Tables.Count > 0) &&
                        (m_dsSerialNumber.Tables[0].Rows.Count > 0) &&
                        string.IsNullOrEmpty(m_txtStringValue.Text.Replace("--> BarCode <--", "").Replace("--> BARCODE <--", "")))
                {
                    if (!ForwardValidation())
                    {
                        return;
                    }
                    PrepareToSendReply();
                    m_replyChannel.StopRequested();
                }
                else
                {
                    SendSerialNumberEntered();
                }
            }
        }

        /// <summary>
        /// The reply channel decides what stopping means; this screen only forwards the request.
        /// </summary>
        protected override void Stop()
        {
            PrepareToSendReply();
            m_replyChannel.StopRequested();
        }

        protected override void DeleteContent()
        {
            SendDeleteContent();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        /// <summary>
        /// Handles Enter only, and the focused input box decides what happens. After a good parse,
        /// the start box moves focus to the end box, and the end box sends the range. Every Enter
        /// is marked handled, whichever control has focus.
        /// </summary>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') // Enter was pressed
            {
                if (m_txtStringValue.Focused)
                {
                    // GS1DataEntered runs first, so the text is parsed before the bulk check. In
                    // bulk mode the send happens when parsing returns false without an error,
                    // because an empty Enter in bulk mode is how the collected list is finished.
                    if (GS1DataEntered(ref m_barcodeContainerStringValue, m_txtStringValue) ||
                        (m_useBulk && m_barcodeContainerStringValue != null))
                    {
                        if (m_useBulk)
                        {
                            SendSerialNumberBulkEntered();
                        }
                        else
                        {
                            SendSerialNumberEntered();
                        }
                    }
                }
                else if (m_txtStartRange.Focused)
                {
                    if (GS1DataEntered(ref m_barcodeContainerStartRange, m_txtStartRange))
                    {
                        m_txtEndRange.Focus();
                        m_txtEndRange.SelectAll();
                    }
                }
                else if (m_txtEndRange.Focused && GS1DataEntered(ref m_barcodeContainerEndRange, m_txtEndRange))
                {
                    SendSerialNumberRangeEntered();
                }

                e.Handled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Parses the box text into barcodeContainer, creating the container and its GS1Data when
        /// they are missing. Returns true only when non-empty text was parsed. Empty text returns
        /// false but leaves a non-null container. A parse error returns false, sets the container
        /// to null, shows the message and reselects the box. InterceptKeyPress relies on that
        /// difference to treat an empty Enter in bulk mode as submit.
        /// </summary>
        private bool GS1DataEntered(ref BarcodeContainer barcodeContainer, TouchScreenControls.TextBox txtBarCode)
        {
            if (barcodeContainer == null)
            {
                barcodeContainer = new BarcodeContainer();
            }
            if (barcodeContainer.GS1DataObject == null)
            {
                barcodeContainer.GS1DataObject = new GS1Data();
            }
            try
            {
                // Selected text is removed first, so a placeholder that is still fully selected
                // counts as empty rather than being parsed. Replace removes every occurrence of
                // the selected text, not only the selected span.
                if (txtBarCode.SelectionLength != 0)
                {
                    txtBarCode.Text = txtBarCode.Text.Replace(txtBarCode.SelectedText, String.Empty);
                }
                if (txtBarCode.Text.Trim() != String.Empty)
                {
                    // A configured barcode controller takes precedence. Otherwise the built-in
                    // element-string parser fills the container, and its error is raised as an
                    // exception so both paths end in the same catch block.
                    if (m_barcodeController != null)
                    {
                        barcodeContainer = m_barcodeController.GetSerialNumber(txtBarCode.Text.Trim(), barcodeContainer);
                    }
                    else
                    {
                        FensanixError err = Barcode.BarcodeHelper.ParseElementString(txtBarCode.Text.Trim(), false, barcodeContainer);
                        if (err != null)
                        {
                            throw new FensanixException(err);
                        }
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                s_log.Warn("GS1DataEntered -- GS1 Barcode component threw an error:", ex);
                barcodeContainer = null;
                NotifyInvalidInput(ex.Message.ToString());
                txtBarCode.Focus();
                txtBarCode.SelectAll();
                return false;
            }
            return false;
        }

        #region Send methods
        /// <summary>
        /// Calls appropriate methods to notify reply channel that user requested back action.
        /// </summary>
        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Calls appropriate methods to notify reply channel that new serial number was entered.
        /// </summary>
        private void SendSerialNumberEntered()
        {
            // The placeholder is removed in both casings. When the container holds a parsed serial
            // number, that value replaces the raw text, so a composite barcode is reduced to the
            // serial number it contains.
            string serialNumber = m_txtStringValue.Text.Replace("--> BarCode <--", "").Replace("--> BARCODE <--", "");
            if (!String.IsNullOrEmpty(serialNumber))
            {
                // Parses only when no earlier Enter left a container. A failed parse clears the
                // container so the next attempt starts fresh.
                if (m_barcodeContainerStringValue == null &&
                    !GS1DataEntered(ref m_barcodeContainerStringValue, m_txtStringValue))
                {

                    m_txtStringValue.Focus();
                    m_txtStringValue.SelectAll();
                    m_barcodeContainerStringValue = null;
                    return;
                }
                if (m_barcodeContainerStringValue != null && !String.IsNullOrEmpty(m_barcodeContainerStringValue.SerialNumber))
                {
                    serialNumber = m_barcodeContainerStringValue.SerialNumber;
                }
                // Validation runs after parsing, so a rejected value stays in the box for the user
                // to correct.
                if (!ForwardValidation())
                {
                    return;
                }
                PrepareToSendReply();
                m_replyChannel.SerialNumberScanned(serialNumber, m_barcodeContainerStringValue);
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_VALUE_ENTERED"));

                m_txtStringValue.Focus();
                m_txtStringValue.SelectAll();
            }
            // Cleared after every attempt so the next value in the box is parsed again and not
            // matched to an old result.
            m_barcodeContainerStringValue = null;
        }

        /// <summary>
        /// Calls appropriate methods to notify reply channel that new serial number was entered and send it as bulk.
        /// </summary>
        private void SendSerialNumberBulkEntered()
        {
            string serialNumber = m_txtStringValue.Text.Replace("--> BarCode <--", "").Replace("--> BARCODE <--", "");
            if (!String.IsNullOrEmpty(serialNumber))
            {
                if (m_barcodeContainerStringValue == null &&
                    !GS1DataEntered(ref m_barcodeContainerStringValue, m_txtStringValue))
                {

                    m_txtStringValue.Focus();
                    m_txtStringValue.SelectAll();
                    m_barcodeContainerStringValue = null;
                    return;
                }
                if (m_barcodeContainerStringValue != null && !String.IsNullOrEmpty(m_barcodeContainerStringValue.SerialNumber))
                {
                    serialNumber = m_barcodeContainerStringValue.SerialNumber;
                }
                // The box returns to the placeholder, selected, so the next scan replaces it
                // straight away.
                m_txtStringValue.Text = "--> BarCode <--";
                m_txtStringValue.Focus();
                m_txtStringValue.SelectAll();

                // Check for duplicity (because Distinct() method for dataTable exists only through linq, so simple way is to check directly into the datatable)
                if (m_dsSerialNumber.Tables[0].Select($"{KnownDataSets.SerialNumberDataSet.Columns.SERIALNUMBER.Name} = '{(SqlCommandHelper.EscapeColumnValue(serialNumber))}'").Length == 0)
                {
                    DataRow newRow = m_dsSerialNumber.Tables[0].NewRow();
                    newRow[KnownDataSets.SerialNumberDataSet.Columns.SERIALNUMBER.Name] = serialNumber;
                    // Inserted at index 0, so the latest scan appears at the top of the grid.
                    m_dsSerialNumber.Tables[0].Rows.InsertAt(newRow, 0);
                }

                // Refreshes the counter after every scan, duplicates included; a duplicate leaves
                // the count unchanged.
                int rowCount = GetRowCount();
                SetQuantity(rowCount);
            }
            else
            {
                // Empty input submits the collected rows after validation. An empty table shows
                // the no-value message instead.
                if (m_dsSerialNumber.Tables[0].Rows.Count > 0)
                {
                    if (!ForwardValidation())
                    {
                        return;
                    }
                    PrepareToSendReply();
                    m_replyChannel.SerialNumberBulkScanned(serialNumber);
                }
                else
                {
                    NotifyInvalidInput(GetMessage("MSG_ERROR_NO_VALUE_ENTERED"));

                    m_txtStringValue.Focus();
                    m_txtStringValue.SelectAll();
                }
            }
            m_barcodeContainerStringValue = null;
        }

        /// <summary>
        /// Calls appropriate methods to notify reply channel that serial number range was entered.
        /// </summary>
        private void SendSerialNumberRangeEntered()
        {
            // Both ends must be non-empty. Each end is parsed only if its box has no container
            // yet, and a failed parse refocuses that box before anything is sent.
            string serialNumberStart = m_txtStartRange.Text.Replace("--> BarCode <--", "").Replace("--> BARCODE <--", "");
            string serialNumberEnd = m_txtEndRange.Text.Replace("--> BarCode <--", "").Replace("--> BARCODE <--", "");
            if (!String.IsNullOrEmpty(serialNumberStart) && !String.IsNullOrEmpty(serialNumberEnd))
            {
                if (m_barcodeContainerStartRange == null &&
                    !GS1DataEntered(ref m_barcodeContainerStartRange, m_txtStartRange))
                {

                    m_txtStartRange.Focus();
                    m_txtStartRange.SelectAll();
                    return;
                }
                if (m_barcodeContainerEndRange == null &&
                    !GS1DataEntered(ref m_barcodeContainerEndRange, m_txtEndRange))
                {

                    m_txtEndRange.Focus();
                    m_txtEndRange.SelectAll();
                    return;
                }
                // Parsed serial numbers replace the raw box text for each end independently, so
                // one end can be a composite barcode and the other plain text.
                if (m_barcodeContainerStartRange != null && !String.IsNullOrEmpty(m_barcodeContainerStartRange.SerialNumber))
                {
                    serialNumberStart = m_barcodeContainerStartRange.SerialNumber;
                }
                if (m_barcodeContainerEndRange != null && !String.IsNullOrEmpty(m_barcodeContainerEndRange.SerialNumber))
                {
                    serialNumberEnd = m_barcodeContainerEndRange.SerialNumber;
                }
                if (!ForwardValidation())
                {
                    return;
                }
                PrepareToSendReply();
                m_replyChannel.SerialNumberRangeScanned(serialNumberStart, serialNumberEnd, m_barcodeContainerStartRange, m_barcodeContainerEndRange);
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_VALUE_ENTERED"));

                // The no-value message refocuses the first empty box: the start box if it is
                // empty, otherwise the end box.
                if (String.IsNullOrEmpty(serialNumberStart))
                {
                    m_txtStartRange.Focus();
                    m_txtStartRange.SelectAll();
                }
                else
                {
                    m_txtEndRange.Focus();
                    m_txtEndRange.SelectAll();
                }
            }
        }

        /// <summary>
        /// Calls appropriate methods to notify reply channel that user requested to delete content of the data grid.
        /// </summary>
        private void SendDeleteContent()
        {
            // MultiSelect is off in the designer, so at most one row can be selected. The reply
            // names that row's serial number; the screen removes nothing itself.
            if (m_dgSerialNumber.DataGridView.SelectedRows.Count > 0)
            {
                PrepareToSendReply();
                m_replyChannel.DeleteSerialNumber(
                    m_dgSerialNumber.DataGridView.SelectedRows[0].Cells[
                        KnownDataSets.SerialNumberDataSet.Columns.SERIALNUMBER.Name].Value.ToString());
            }
        }
        #endregion

        /// <summary>
        /// When IsGSSymbol recognizes the key in one of the three input boxes, any selected text is
        /// removed, the GS1Helper.GS character is appended at the end of the text whatever the
        /// caret position, and the key is marked handled.
        /// </summary>
        public override void InterceptKeyDown(KeyEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");
            if (m_txtStartRange.Focused && IsGSSymbol(e.KeyValue, e.KeyCode))
            {
                if (m_txtStartRange.SelectionLength != 0)
                {
                    m_txtStartRange.Text = m_txtStartRange.Text.Replace(m_txtStartRange.SelectedText, String.Empty);
                }
                m_txtStartRange.AppendText(GS1Helper.GS);
                e.Handled = true;
            }
            if (m_txtStringValue.Focused && IsGSSymbol(e.KeyValue, e.KeyCode))
            {
                if (m_txtStringValue.SelectionLength != 0)
                {
                    m_txtStringValue.Text = m_txtStringValue.Text.Replace(m_txtStringValue.SelectedText, String.Empty);
                }
                m_txtStringValue.AppendText(GS1Helper.GS);
                e.Handled = true;
            }
            if (m_txtEndRange.Focused && IsGSSymbol(e.KeyValue, e.KeyCode))
            {
                if (m_txtEndRange.SelectionLength != 0)
                {
                    m_txtEndRange.Text = m_txtEndRange.Text.Replace(m_txtEndRange.SelectedText, String.Empty);
                }
                m_txtEndRange.AppendText(GS1Helper.GS);
                e.Handled = true;
            }
        }
        #endregion

        #region EVENT HANDLERS

        /// <summary>
        /// The grid has TabStop off and hands focus back to the input box on click or enter, so
        /// scans always land in the box.
        /// </summary>
        private void m_dgSerialNumber_Click(object sender, EventArgs e)
        {
            m_txtStringValue.Focus();
            m_txtStringValue.SelectAll();
        }

        private void m_dgSerialNumber_Enter(object sender, EventArgs e)
        {
            m_txtStringValue.Focus();
            m_txtStringValue.SelectAll();
        }
        private void m_txtStringValue_Enter(object sender, EventArgs e)
        {
            m_txtStringValue.SelectAll();
        }

        /// <summary>
        /// Also wired to the info panel's own Click, so tapping the open panel hides it again.
        /// Focus then returns to the box that matches the mode.
        /// </summary>
        private void m_btnInfo_Click(object sender, EventArgs e)
        {
            m_itemInfoVisualizer.Visible = !m_itemInfoVisualizer.Visible;
            if (m_useRange)
            {
                m_txtStartRange.Focus();
                m_txtStartRange.SelectAll();
            }
            else
            {
                m_txtStringValue.Focus();
                m_txtStringValue.SelectAll();
            }
        }

        /// <summary>
        /// Skip actions need no input; the reply channel alone decides what they do.
        /// </summary>
        private void m_btnSkipAll_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            m_replyChannel.SkipAll();
        }

        private void m_btnSkip_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            m_replyChannel.Skip();
        }
        private void m_txtStartRange_Enter(object sender, EventArgs e)
        {
            m_txtStartRange.SelectAll();
        }

        private void m_txtEndRange_Enter(object sender, EventArgs e)
        {
            m_txtEndRange.SelectAll();
        }

        /// <summary>
        /// Shared click handler for all three input boxes. It selects the whole text so the next
        /// scan replaces it.
        /// </summary>
        private void m_txt_Click(object sender, EventArgs e)
        {
            ((System.Windows.Forms.TextBox)sender).SelectAll();
        }
        /// <summary>
        /// The base height is the grid's RowHeight, set to 50 in the designer. Each non-empty INFO1
        /// or INFO2 value adds 24, so a row with both is 98 high.
        /// </summary>
        private void DataGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
        {
            e.Height = m_dgSerialNumber.RowHeight;
            string val = m_dgSerialNumber.DataGridView[KnownDataSets.SerialNumberDataSet.Columns.INFO1.Name, e.RowIndex].Value as string;
            if (!String.IsNullOrEmpty(val))
            {
                e.Height += 24;
            }

            val = m_dgSerialNumber.DataGridView[KnownDataSets.SerialNumberDataSet.Columns.INFO2.Name, e.RowIndex].Value as string;
            if (!String.IsNullOrEmpty(val))
            {
                e.Height += 24;
            }
        }

        /// <summary>
        /// Ignored while the gate is off, so a disabled-looking button never sends ShowList.
        /// </summary>
        private void m_btnList_Click(object sender, EventArgs e)
        {
            if (!m_btnListClickEnabled)
            {
                return;
            }
            PrepareToSendReply();
            m_replyChannel.ShowList();
        }

        /// <summary>
        /// Keeps the gate and the button image in step, so the image shows whether a click will do
        /// anything.
        /// </summary>
        private void SetListClickEnabled(bool enabled)
        {
            m_btnListClickEnabled = enabled;
            m_btnList.Image = enabled ? Properties.Resources.text_align_justified
                : Properties.Resources.text_align_justified_DISABLED;
        }
        #endregion

        #region Properties from IIdentifyMultipleSerialNumberScreen interface

        /// <summary>
        /// Write-only, and it must be set before any user action, since every send path calls it
        /// without a null check.
        /// </summary>
        public IIdentifyMultipleSerialNumberScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        /// <summary>
        /// Validated against the known serial number schema before it is stored, so the column
        /// names used throughout exist in the set.
        /// </summary>
        public DataSet SerialNumberDS
        {
            set
            {
                KnownDataSets.SerialNumberDataSet.ValidateMatchesDataSet(value);
                m_dsSerialNumber = value;
            }
        }

        public bool UseSerialNumberRange
        {
            set { m_useRange = value; }
        }
        public bool UseSerialNumberBulk
        {
            set { m_useBulk = value; }
        }

        /// <summary>
        /// Read only in OnLoad, where it switches all three boxes to upper case, so setting it
        /// after load has no effect.
        /// </summary>
        public bool UseUppercase
        {
            set { m_useUppercase = value; }
        }

        public bool OnlyShowList
        {
            set { m_onlyShowList = value; }
        }

        public bool ShowListButton
        {
            set { m_showListButton = value; }
        }

        /// <summary>
        /// This and the item fields below are copied to the info panel only in OnLoad.
        /// </summary>
        public string UOM
        {
            set { m_uom = value; }
        }

        public string ItemDescription
        {
            set { m_itemDescription = value; }
        }
        public string ItemCode
        {
            set { m_itemCode = value; }
        }

        public string ItemBarcode
        {
            set { m_itemBarcode = value; }
        }

        public string DocNum
        {
            set { m_docNum = value; }
        }

        public string BatchNumber
        {
            set { m_batchnumber = value; }
        }

        public DateTime? BestBeforeDate
        {
            set { m_bestBeforeDate = value; }
        }

        /// <summary>
        /// Also read by SetQuantity every time the counter is refreshed.
        /// </summary>
        public double StillToQuantity
        {
            set { m_stillToQuantity = value; }
        }

        public string SSCC
        {
            set { m_sscc = value; }
        }

        public string MessageKeyStillQuantity
        {
            set { m_messageKeyStillQuantity = value; }
        }

        public string MessageKeyBatchnumber
        {
            set { m_messageKeyBatchnumber = value; }
        }

        public string MessageKeySSCC
        {
            set { m_messageKeySSCC = value; }
        }

        public string MessageKeyBestBeforeDate
        {
            set { m_messageKeyBestBeforeDate = value; }
        }

        public bool AllowSerialNumberSkipping
        {
            set { m_allowSerialNumberSkipping = value; }
        }
        #endregion

        #region Properties from IBaseScreen interface
        /// <summary>
        /// Explicit IBaseScreen members that pass each value straight to the base class.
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the layout. The outer table holds, from top to bottom, the single input box, the
        /// range panel, the grid and the skip-button table, and OnLoad resizes those rows for each
        /// mode. The counter label, info button, list button and info panel sit directly on the
        /// form, and the SetChildIndex calls set their stacking order against the table and the
        /// base keyboard.
        /// </summary>
        private void InitializeComponent()
        {
            m_dgSerialNumber = new TouchScreenControls.DataGrid();
            m_txtStringValue = new TouchScreenControls.TextBox();
            m_itemInfoVisualizer = new ItemInfoVisualizer();
            m_btnInfo = new TouchScreenControls.Button();
            m_btnSkip = new TouchScreenControls.Button();
            m_btnSkipAll = new TouchScreenControls.Button();
            m_txtStartRange = new TouchScreenControls.TextBox();
            m_txtEndRange = new TouchScreenControls.TextBox();
            m_lblStartRange = new TouchScreenControls.StyledLabel();
            m_lblEndRange = new TouchScreenControls.StyledLabel();
            m_pnl1 = new Panel();
            m_tlp1 = new TableLayoutPanel();
            m_tlp2 = new TableLayoutPanel();
            m_btnList = new TouchScreenControls.Button();
            m_pnl1.SuspendLayout();
            m_tlp1.SuspendLayout();
            m_tlp2.SuspendLayout();
            SuspendLayout();
            // 
            // m_dgSerialNumber
            // 
            m_dgSerialNumber.AllowNoSelection = true;
            m_dgSerialNumber.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_dgSerialNumber.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            m_dgSerialNumber.ColumnHeadersHeight = 23;
            m_dgSerialNumber.ColumnHeadersVisible = false;
            m_dgSerialNumber.DataSource = null;
            m_dgSerialNumber.Location = new Point(0, 164);
            m_dgSerialNumber.Margin = new Padding(0, 10, 0, 0);
            m_dgSerialNumber.MultiSelect = false;
            m_dgSerialNumber.Name = "m_dgSerialNumber";
            m_dgSerialNumber.RowHeight = 50;
            m_dgSerialNumber.Size = new Size(1024, 276);
            m_dgSerialNumber.TabIndex = 26;
            m_dgSerialNumber.TabStop = false;
            m_dgSerialNumber.Click += m_dgSerialNumber_Click;
            m_dgSerialNumber.Enter += m_dgSerialNumber_Enter;
            // 
            // m_txtStringValue
            // 
            m_txtStringValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_txtStringValue.BackColor = Color.White;
            m_txtStringValue.BorderStyle = BorderStyle.FixedSingle;
            m_txtStringValue.Font = new Font("Verdana", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            m_txtStringValue.ForeColor = Color.Black;
            m_txtStringValue.LocalizationKey = null;
            m_txtStringValue.Location = new Point(10, 0);
            m_txtStringValue.Margin = new Padding(10, 0, 10, 0);
            m_txtStringValue.MaxLength = 1000;
            m_txtStringValue.Name = "m_txtStringValue";
            m_txtStringValue.Size = new Size(1004, 40);
            m_txtStringValue.TabIndex = 30;
            m_txtStringValue.Text = "--> BarCode <--";
            m_txtStringValue.TextAlign = HorizontalAlignment.Center;
            m_txtStringValue.Click += m_txt_Click;
            m_txtStringValue.Enter += m_txtStringValue_Enter;
            // 
            // m_itemInfoVisualizer
            // 
            m_itemInfoVisualizer.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_itemInfoVisualizer.Location = new Point(0, 460);
            m_itemInfoVisualizer.Margin = new Padding(0);
            m_itemInfoVisualizer.Name = "m_itemInfoVisualizer";
            m_itemInfoVisualizer.Size = new Size(1024, 206);
            m_itemInfoVisualizer.TabIndex = 31;
            m_itemInfoVisualizer.Visible = false;
            m_itemInfoVisualizer.Click += m_btnInfo_Click;
            // 
            // m_btnInfo
            // 
            m_btnInfo.AllowResizeOfFont = false;
            m_btnInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_btnInfo.FlatAppearance.BorderSize = 0;
            m_btnInfo.FlatStyle = FlatStyle.Flat;
            m_btnInfo.Font = new Font("Verdana", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            m_btnInfo.HideKey = null;
            m_btnInfo.Image = Properties.Resources.about48;
            m_btnInfo.ImageAlign = ContentAlignment.MiddleRight;
            m_btnInfo.LocalizationKey = null;
            m_btnInfo.Location = new Point(0, 664);
            m_btnInfo.Margin = new Padding(2);
            m_btnInfo.MinimumFontSize = 8F;
            m_btnInfo.Name = "m_btnInfo";
            m_btnInfo.Icon = TouchScreenControls.Button.SampleIcon;
            m_btnInfo.IconSize = new Size(36, 36);
            m_btnInfo.Selectable = false;
            m_btnInfo.Size = new Size(1024, 44);
            m_btnInfo.TabIndex = 32;
            m_btnInfo.TextAlign = ContentAlignment.MiddleLeft;
            m_btnInfo.TextImageRelation = TextImageRelation.TextBeforeImage;
            m_btnInfo.UseVisualStyleBackColor = false;
            m_btnInfo.Click += m_btnInfo_Click;
            // 
            // m_btnSkip
            // 
            m_btnSkip.AllowResizeOfFont = false;
            m_btnSkip.Anchor = AnchorStyles.None;
            m_btnSkip.FlatStyle = FlatStyle.Flat;
            m_btnSkip.Font = new Font("Verdana", 20.25F);
            m_btnSkip.HideKey = null;
            m_btnSkip.LocalizationKey = null;
            m_btnSkip.Location = new Point(141, 21);
            m_btnSkip.Margin = new Padding(20, 3, 20, 3);
            m_btnSkip.MinimumFontSize = 8F;
            m_btnSkip.Name = "m_btnSkip";
            m_btnSkip.Icon = TouchScreenControls.Button.SampleIcon;
            m_btnSkip.Size = new Size(226, 57);
            m_btnSkip.TabIndex = 31;
            m_btnSkip.Text = "btnSkip";
            m_btnSkip.UseVisualStyleBackColor = false;
            m_btnSkip.Click += m_btnSkip_Click;
            // 
            // m_btnSkipAll
            // 
            m_btnSkipAll.AllowResizeOfFont = false;
            m_btnSkipAll.Anchor = AnchorStyles.None;
            m_btnSkipAll.FlatStyle = FlatStyle.Flat;
            m_btnSkipAll.Font = new Font("Verdana", 20.25F);
            m_btnSkipAll.HideKey = null;
            m_btnSkipAll.LocalizationKey = null;
            m_btnSkipAll.Location = new Point(650, 21);
            m_btnSkipAll.Margin = new Padding(20, 3, 20, 3);
            m_btnSkipAll.MinimumFontSize = 8F;
            m_btnSkipAll.Name = "m_btnSkipAll";
            m_btnSkipAll.Icon = TouchScreenControls.Button.SampleIcon;
            m_btnSkipAll.Size = new Size(227, 57);
            m_btnSkipAll.TabIndex = 31;
            m_btnSkipAll.Text = "btnSkipAll";
            m_btnSkipAll.UseVisualStyleBackColor = false;
            m_btnSkipAll.Click += m_btnSkipAll_Click;
            // 
            // m_txtStartRange
            // 
            m_txtStartRange.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_txtStartRange.BackColor = Color.White;
            m_txtStartRange.BorderStyle = BorderStyle.FixedSingle;
            m_txtStartRange.Font = new Font("Verdana", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            m_txtStartRange.ForeColor = Color.Black;
            m_txtStartRange.LocalizationKey = null;
            m_txtStartRange.Location = new Point(0, 0);
            m_txtStartRange.Margin = new Padding(0);
            m_txtStartRange.MaxLength = 1000;
            m_txtStartRange.Name = "m_txtStartRange";
            m_txtStartRange.Size = new Size(1004, 40);
            m_txtStartRange.TabIndex = 30;
            m_txtStartRange.Text = "--> BarCode <--";
            m_txtStartRange.TextAlign = HorizontalAlignment.Center;
            m_txtStartRange.Click += m_txt_Click;
            m_txtStartRange.Enter += m_txtStartRange_Enter;
            // 
            // m_txtEndRange
            // 
            m_txtEndRange.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_txtEndRange.BackColor = Color.White;
            m_txtEndRange.BorderStyle = BorderStyle.FixedSingle;
            m_txtEndRange.Font = new Font("Verdana", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            m_txtEndRange.ForeColor = Color.Black;
            m_txtEndRange.LocalizationKey = null;
            m_txtEndRange.Location = new Point(0, 73);
            m_txtEndRange.Margin = new Padding(0);
            m_txtEndRange.MaxLength = 1000;
            m_txtEndRange.Name = "m_txtEndRange";
            m_txtEndRange.Size = new Size(1004, 40);
            m_txtEndRange.TabIndex = 30;
            m_txtEndRange.Text = "--> BarCode <--";
            m_txtEndRange.TextAlign = HorizontalAlignment.Center;
            m_txtEndRange.Click += m_txt_Click;
            m_txtEndRange.Enter += m_txtEndRange_Enter;
            // 
            // m_lblStartRange
            // 
            m_lblStartRange.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_lblStartRange.LocalizationKey = null;
            m_lblStartRange.Location = new Point(12, 85);
            m_lblStartRange.Margin = new Padding(2, 0, 2, 0);
            m_lblStartRange.Name = "m_lblStartRange";
            m_lblStartRange.Size = new Size(965, 35);
            m_lblStartRange.Style = LabelStyle.Title;
            m_lblStartRange.TabIndex = 33;
            m_lblStartRange.Text = "Start range:";
            m_lblStartRange.UseMnemonic = false;
            // 
            // m_lblEndRange
            // 
            m_lblEndRange.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_lblEndRange.LocalizationKey = null;
            m_lblEndRange.Location = new Point(2, 37);
            m_lblEndRange.Margin = new Padding(2, 0, 2, 0);
            m_lblEndRange.Name = "m_lblEndRange";
            m_lblEndRange.Size = new Size(968, 36);
            m_lblEndRange.Style = LabelStyle.Title;
            m_lblEndRange.TabIndex = 34;
            m_lblEndRange.Text = "End range:";
            m_lblEndRange.UseMnemonic = false;
            // 
            // m_pnl1
            // 
            m_pnl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_pnl1.Controls.Add(m_txtStartRange);
            m_pnl1.Controls.Add(m_txtEndRange);
            m_pnl1.Controls.Add(m_lblEndRange);
            m_pnl1.Location = new Point(10, 40);
            m_pnl1.Margin = new Padding(10, 0, 10, 0);
            m_pnl1.Name = "m_pnl1";
            m_pnl1.Size = new Size(1004, 114);
            m_pnl1.TabIndex = 35;
            // 
            // m_tlp1
            // 
            m_tlp1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_tlp1.ColumnCount = 1;
            m_tlp1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            m_tlp1.Controls.Add(m_txtStringValue, 0, 0);
            m_tlp1.Controls.Add(m_pnl1, 0, 1);
            m_tlp1.Controls.Add(m_dgSerialNumber, 0, 2);
            m_tlp1.Controls.Add(m_tlp2, 0, 3);
            m_tlp1.Location = new Point(0, 120);
            m_tlp1.Margin = new Padding(0);
            m_tlp1.Name = "m_tlp1";
            m_tlp1.RowCount = 3;
            m_tlp1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            m_tlp1.RowStyles.Add(new RowStyle(SizeType.Absolute, 114F));
            m_tlp1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            m_tlp1.RowStyles.Add(new RowStyle());
            m_tlp1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            m_tlp1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            m_tlp1.Size = new Size(1024, 546);
            m_tlp1.TabIndex = 36;
            // 
            // m_tlp2
            // 
            m_tlp2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_tlp2.ColumnCount = 2;
            m_tlp2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            m_tlp2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            m_tlp2.Controls.Add(m_btnSkip, 0, 0);
            m_tlp2.Controls.Add(m_btnSkipAll, 1, 0);
            m_tlp2.Location = new Point(3, 443);
            m_tlp2.Name = "m_tlp2";
            m_tlp2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            m_tlp2.Size = new Size(1018, 100);
            m_tlp2.TabIndex = 36;
            // 
            // m_btnList
            // 
            m_btnList.AllowResizeOfFont = false;
            m_btnList.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_btnList.BackColor = Color.FromArgb(221, 219, 224);
            m_btnList.FlatAppearance.BorderSize = 0;
            m_btnList.FlatStyle = FlatStyle.Flat;
            m_btnList.Font = new Font("Verdana", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            m_btnList.HideKey = null;
            m_btnList.Image = Properties.Resources.text_align_justified;
            m_btnList.LocalizationKey = null;
            m_btnList.Location = new Point(981, 84);
            m_btnList.Margin = new Padding(2);
            m_btnList.MinimumFontSize = 8F;
            m_btnList.Name = "m_btnList";
            m_btnList.Icon = TouchScreenControls.Button.SampleIcon;
            m_btnList.Selectable = false;
            m_btnList.Size = new Size(32, 32);
            m_btnList.TabIndex = 37;
            m_btnList.TextAlign = ContentAlignment.MiddleLeft;
            m_btnList.UseVisualStyleBackColor = false;
            m_btnList.Click += m_btnList_Click;
            // 
            // IdentifyMultipleSerialNumberScreen
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_btnList);
            Controls.Add(m_tlp1);
            Controls.Add(m_btnInfo);
            Controls.Add(m_lblStartRange);
            Controls.Add(m_itemInfoVisualizer);
            Margin = new Padding(2);
            Name = "IdentifyMultipleSerialNumberScreen";
            Controls.SetChildIndex(m_keyboard, 0);
            Controls.SetChildIndex(m_lblStartRange, 0);
            Controls.SetChildIndex(m_btnInfo, 0);
            Controls.SetChildIndex(m_tlp1, 0);
            Controls.SetChildIndex(m_btnList, 0);
            Controls.SetChildIndex(m_itemInfoVisualizer, 0);
            m_pnl1.ResumeLayout(false);
            m_pnl1.PerformLayout();
            m_tlp1.ResumeLayout(false);
            m_tlp1.PerformLayout();
            m_tlp2.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
