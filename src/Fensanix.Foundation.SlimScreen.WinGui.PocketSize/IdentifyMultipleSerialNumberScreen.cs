/*
 * A pocket-size data-entry screen that collects serial numbers for one item, either one scan at a
 * time, as a start and end pair, or as a locally built list. It can also show that list read-only.
 * The host sets configuration through write-only properties, and OnLoad turns them into the
 * layout, captions and item details. Enter presses arrive through InterceptKeyPress and the
 * Forward toolbar action calls Forward. Both paths end in the Send* methods, which parse the box
 * text with GS1DataEntered into a BarcodeContainer kept per box, then call PrepareToSendReply
 * followed by one method on m_replyChannel. The serial number DataSet is held by reference, so
 * rows added in bulk mode are seen by whoever supplied it, and the grid bound to its first table
 * shows them at once.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.WinGui;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Screen for capturing an item's serial numbers in one of three modes: single scan, start–end
    /// range, or bulk list. It can also show the current list read-only. All results go back
    /// through m_replyChannel.
    /// </summary>
    public class IdentifyMultipleSerialNumberScreen : BaseScreen, IIdentifyMultipleSerialNumberScreen, IBaseScreen
    {
        /// <summary>
        /// Only the warning in GS1DataEntered's catch block writes to this logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Mode flags. Forward tests m_onlyShowList first, then m_useRange, then m_useBulk, and
        /// OnLoad also lets list-only win over range. Setting several flags together therefore
        /// gives the behaviour of the first one in that order.
        /// </summary>
        private bool m_useRange = false;
        private bool m_useBulk = false;
        private bool m_useUppercase = false;
        private bool m_onlyShowList = false;
        private bool m_showListButton = false;
        private bool m_allowSerialNumberSkipping = false;
        private IIdentifyMultipleSerialNumberScreenReply m_replyChannel;
        /// <summary>
        /// Starts with no tables. OnLoad binds the grid only when at least one table exists, so the
        /// grid stays unbound until SerialNumberDS supplies a set with a table.
        /// </summary>
        private DataSet m_dsSerialNumber = new DataSet();
        private string m_uom;
        private string m_itemCode;
        private string m_itemDescription;
        private string m_itemBarcode;
        private string m_docNum;
        /// <summary>
        /// Read by SetQuantity to choose the counter format, and also passed to the item info panel
        /// as its Quantity.
        /// </summary>
        private double m_stillToQuantity;
        private string m_sscc;
        /// <summary>
        /// Each message key is resolved with GetMessage in OnLoad only when it is non-null. A null
        /// key leaves that caption of the item info panel as it is.
        /// </summary>
        private string m_messageKeyStillQuantity;
        private string m_messageKeyBatchnumber;
        private string m_messageKeyBestBeforeDate;
        private string m_messageKeySSCC;
        private string m_batchnumber;
        private DateTime? m_bestBeforeDate;
        /// <summary>
        /// Starts true and is changed only through SetListClickEnabled, which also swaps the button
        /// image.
        /// </summary>
        private bool m_btnListClickEnabled = true;
        private GS1Data m_gs1DataObject = new GS1Data();
        /// <summary>
        /// Parsed result of the last Enter in each box. Null means the box has not been parsed yet,
        /// and the Send* methods then parse on demand. The single-value container is set back to
        /// null at the end of every completed send attempt.
        /// </summary>
        private BarcodeContainer m_barcodeContainerStringValue;
        private BarcodeContainer m_barcodeContainerStartRange;
        private BarcodeContainer m_barcodeContainerEndRange;

        /// <summary>
        /// Designer component container, released in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgSerialNumber;
        [ControlCustomization("txtStringValue", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TextBox m_txtStringValue;
        private ItemInfoVisualizer m_itemInfoVisualizer;
        [ControlCustomization("btnInfo", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btnInfo;
        [ControlCustomization("txtStartRange", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TextBox m_txtStartRange;
        [ControlCustomization("txtEndRange", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TextBox m_txtEndRange;
        [ControlCustomization("lblStartRange", false)]
        private Fensanix.Foundation.WinGui.PocketSize.StyledLabel m_lblStartRange;
        [ControlCustomization("lblEndRange", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblEndRange;
        private System.Windows.Forms.Panel m_pnl1;
        /// <summary>
        /// One column and three rows: the single-value box in row 0, the range panel in row 1 and
        /// the grid in row 2. OnLoad collapses rows by setting their absolute height to 0.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel m_tlp1;
        [ControlCustomization("btnList", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btnList;
        
        #region IBaseScreen explicit members

        /// <summary>
        /// The explicit IBaseScreen setters only forward to the same members of the base class.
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

        public IdentifyMultipleSerialNumberScreen()
        {
            // Must run first, because it creates m_dgSerialNumber, which the renderer setup below
            // uses.
            InitializeComponent();

            // Starting toolbar state. OnLoad adds DeleteContent only when the bound table has rows
            // and the list is editable.
            EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
            
            // Maps serial number data set columns to SerialNumberVisualizer properties, so each
            // grid row is drawn by that visualizer.
            DataGridControlRowRenderer rowRenderer = new DataGridControlRowRenderer(typeof(SerialNumberVisualizer));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SerialNumberDataSet.Columns.SERIALNUMBER.Name, "SerialNumber"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SerialNumberDataSet.Columns.INFO1.Name, "Info1"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SerialNumberDataSet.Columns.INFO2.Name, "Info2"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SerialNumberDataSet.Columns.IS_SCANNED.Name, "IsScanned"));
            // The renderer uses each mapping to copy a column value into the visualizer property
            // of the same row.
            m_dgSerialNumber.ControlRowRenderer = rowRenderer;

            // Lets each row size itself to the info lines it actually shows.
            m_dgSerialNumber.DataGridView.RowHeightInfoNeeded += new DataGridViewRowHeightInfoNeededEventHandler(DataGridView_RowHeightInfoNeeded);
        }

        /// <summary>
        /// Configuration setters are applied here, so they must be set before the screen loads.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Set before base.OnLoad so that the value is already in effect while the base load
            // runs.
            m_showErrorAsync = false;

            base.OnLoad(e);

            m_btnList.Visible = m_showListButton;

            // Casing is applied to all three boxes whatever the mode, so a hidden box also gets
            // it.
            if (m_useUppercase)
            {
                m_txtStartRange.CharacterCasing = CharacterCasing.Upper;
                m_txtEndRange.CharacterCasing = CharacterCasing.Upper;
                m_txtStringValue.CharacterCasing = CharacterCasing.Upper;
            }

            // A data set with no tables leaves the grid unbound and the toolbar as the constructor
            // set it.
            if (m_dsSerialNumber.Tables.Count > 0)
            {
                m_dgSerialNumber.DataSource = m_dsSerialNumber.Tables[0];

                if (m_dsSerialNumber.Tables[0].Rows.Count > 0)
                {
                    // Delete is offered only when there are rows to delete and the list is
                    // editable.
                    if (m_onlyShowList)
                        EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
                    else
                        EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward | ToolBarButtons.DeleteContent);
                }
            }

            // The item details are copied into the panel on every load. They are therefore current
            // only if the setters were called before that load.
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

            if (m_messageKeyBatchnumber != null)
                m_itemInfoVisualizer.MessageBatchnumber = GetMessage(m_messageKeyBatchnumber);
            if (m_messageKeyBestBeforeDate != null)
                m_itemInfoVisualizer.MessageBestBeforeDate = GetMessage(m_messageKeyBestBeforeDate);
            if (m_messageKeyStillQuantity != null)
                m_itemInfoVisualizer.MessageQuantity = GetMessage(m_messageKeyStillQuantity);
            if (m_messageKeySSCC != null)
                m_itemInfoVisualizer.MessageSSCC = GetMessage(m_messageKeySSCC);

            // The info button caption is the item description; clicking it toggles the detail
            // panel.
            m_btnInfo.Text = m_itemDescription;

            if (m_onlyShowList)
            {
                m_lblEndRange.Visible = false;
                m_lblStartRange.Visible = false;
                m_txtStartRange.Visible = false;
                m_txtEndRange.Visible = false;
                m_txtStringValue.Visible = false;
                // Setting a row height to 0 hides that table row. Row 0 (26) holds the
                // single-value box and row 1 (72) the range panel. Row 2 is percent-sized, so the
                // grid takes the rest: 0/0 in list-only mode, 0/72 in range mode, 26/0 otherwise.
                m_tlp1.RowStyles[0].Height = 0;
                m_tlp1.RowStyles[1].Height = 0;
            }
            else
            {
                // m_lblStartRange is left out here because it stays visible in every editable
                // mode, as the range caption or as the counter.
                m_lblEndRange.Visible = m_useRange;
                m_txtStartRange.Visible = m_useRange;
                m_txtEndRange.Visible = m_useRange;
                m_txtStringValue.Visible = !m_useRange;

                if (m_useRange)
                {
                    // In range mode focus starts in the start box; the end box gets focus after
                    // the start value parses on Enter.
                    m_txtStartRange.Focus();
                    m_txtStartRange.SelectAll();
                    m_lblStartRange.Text = GetMessage("MSG_LBL_SERIAL_NUMBER_START_RANGE");
                    m_lblEndRange.Text = GetMessage("MSG_LBL_SERIAL_NUMBER_END_RANGE");
                    m_tlp1.RowStyles[0].Height = 0;
                    m_tlp1.RowStyles[1].Height = 72;
                }
                else
                {
                    // Row heights match the designer sizes of the single-value box (26) and the
                    // range panel (72).
                    m_tlp1.RowStyles[0].Height = 26;
                    m_tlp1.RowStyles[1].Height = 0;

                    // In single and bulk modes m_lblStartRange is reused as the counter label; in
                    // range mode it shows the start caption.
                    int rowCount = GetRowCount();
                    SetQuantity(rowCount);
                    if (rowCount > 0)
                        m_dgSerialNumber.DataGridView[0, 0].Selected = true;
                    m_txtStringValue.Focus();
                    m_txtStringValue.SelectAll();


                }
            }
        }

        /// <summary>
        /// Shows how many serial numbers are listed against the quantity still to do. Example: 3
        /// rows with 10 to go shows "3/10". With a quantity of 0 or less it shows "#: 3".
        /// </summary>
        private void SetQuantity(int rowCount)
        {
            // The quantity is a double and is formatted as is. Example: 4 rows with 2.5 still to
            // do shows "4/2.5", and a quantity of 0 with 4 rows shows "#: 4".
            if(m_stillToQuantity > 0)
                m_lblStartRange.Text = $"{rowCount}/{m_stillToQuantity}";
            else
                m_lblStartRange.Text = $"#: {rowCount}";
        }

        /// <summary>
        /// Returns 0 when the data set is null or has no tables, so callers never touch Tables[0]
        /// in those cases.
        /// </summary>
        private int GetRowCount()
        {
            int rowCount = 0;
            if (m_dsSerialNumber != null && m_dsSerialNumber.Tables.Count > 0)
            {
                rowCount = m_dsSerialNumber.Tables[0].Rows.Count;
            }

            return rowCount;
        }

        /// <summary>
        /// The branch order sets mode precedence: list-only, then range, then bulk, then single.
        /// </summary>
        protected override void Forward()
        {
            // List-only mode has no input boxes, so Forward only validates and passes on.
            if (m_onlyShowList)
            {
                // A failed ForwardValidation sends nothing and leaves the screen as it is.
                if (!ForwardValidation())
                    return;

                 PrepareToSendReply();
                 m_replyChannel.ForwardRequested();
            }
            else
                if (m_useRange)
            {
                //SCANPH-2669 stop button instead of the OK button
                if (m_dsSerialNumber != null && m_dsSerialNumber.Tables.Count > 0 && m_dsSerialNumber.Tables[0].Rows.Count > 0 && 
                     string.IsNullOrEmpty(m_txtStartRange.Text.Replace("--> BarCode <--","").Replace("--> BARCODE <--","")) && 
                     string.IsNullOrEmpty(m_txtEndRange.Text.Replace("--> BarCode <--", "").Replace("--> BARCODE <--", "")))
                {
                    // Both casings of the placeholder are stripped before the emptiness test.
                    // Example: 5 rows, start box "--> BarCode <--" and end box empty sends
                    // StopRequested. With 0 rows, or with either box holding real text, the range
                    // is sent instead.
                    PrepareToSendReply();
                    m_replyChannel.StopRequested();
                }
                else
                    SendSerialNumberRangeEntered();
            }
            else
                    if (m_useBulk)
            {
                // In bulk mode Forward behaves like Enter in the value box: text adds a row, and
                // an empty box sends the list.
                SendSerialNumberBulkEntered();
            }
            else
            {
                //SCANPH-2669 stop button instead of the OK button
                if (m_dsSerialNumber != null && m_dsSerialNumber.Tables.Count > 0 && m_dsSerialNumber.Tables[0].Rows.Count > 0 && 
                    string.IsNullOrEmpty(m_txtStringValue.Text.Replace("--> BarCode <--", "").Replace("--> BARCODE <--", "")))
                {
                    // Same stop rule as in range mode, applied to the single value box. Example:
                    // rows exist and the box shows only the placeholder, so Forward ends the
                    // capture.
                    PrepareToSendReply();
                    m_replyChannel.StopRequested();
                }
                else
                    SendSerialNumberEntered();  
            }
        }

        /// <summary>
        /// Unlike Forward, this always sends StopRequested, whatever the boxes hold and whether or
        /// not rows exist.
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

        #region IBaseScreen memebers

        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Focus decides which box the Enter belongs to. If none of the three boxes has
                // focus, the key is swallowed and nothing is sent.
                if (m_txtStringValue.Focused) // string value
                {
                    // In bulk mode Enter goes on when the box is empty, but not after a parse
                    // error. An empty Enter is how the collected list is sent; see
                    // SendSerialNumberBulkEntered.
                    if (GS1DataEntered(ref m_barcodeContainerStringValue, m_txtStringValue) || (m_useBulk == true && m_barcodeContainerStringValue != null))
                    {
                        // The bulk condition relies on GS1DataEntered: it creates the container
                        // before checking for blank text and sets it to null only on a parse
                        // error. A blank Enter therefore leaves the container non-null and reaches
                        // SendSerialNumberBulkEntered, while a failed parse does not.
                        if (m_useBulk)
                            SendSerialNumberBulkEntered();
                        else 
                            SendSerialNumberEntered();
                    }
                }
                else if (m_txtStartRange.Focused)
                {
                    // start range
                    if (GS1DataEntered(ref m_barcodeContainerStartRange, m_txtStartRange))
                    {
                        // A start value that parses moves focus to the end box. The range is sent
                        // only on Enter in the end box or through Forward.
                        m_txtEndRange.Focus();
                        m_txtEndRange.SelectAll();
                    }
                }
                else if (m_txtEndRange.Focused)
                {
                    // end range
                    if (GS1DataEntered(ref m_barcodeContainerEndRange, m_txtEndRange))
                        SendSerialNumberRangeEntered();
                }

                // Every Enter is marked handled, whichever control has focus, so the carriage
                // return never reaches a text box.
                e.Handled = true;
            }
        }
        #endregion

        #region IIdentifyMultipleSerialNumberScreen members

        public IIdentifyMultipleSerialNumberScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        /// <summary>
        /// The data set is stored by reference after validation. OnLoad binds the grid to
        /// Tables[0], and bulk mode inserts rows into it directly.
        /// </summary>
        public DataSet SerialNumberDS
        {
            // The set is validated against the serial number data set layout before it is stored.
            set 
            {
                SerialNumberDataSet.ValidateMatchesDataSet(value);
                m_dsSerialNumber = value; 
            }
        }

        /// <summary>
        /// The configuration setters are write-only and are read later, by OnLoad or by the key and
        /// toolbar handlers.
        /// </summary>
        public bool UseSerialNumberRange
        {
            set { m_useRange = value; }
        }

        public bool UseSerialNumberBulk
        {
            set { m_useBulk = value; }
        }
        
        public bool UseUppercase
        {
            set { m_useUppercase = value; }
        }
        
        /// <summary>
        /// When true, every input box is hidden, Delete is never offered, and Forward only
        /// validates before sending ForwardRequested.
        /// </summary>
        public bool OnlyShowList
        {
            set { m_onlyShowList = value; }
        }

        public bool ShowListButton
        {
            set { m_showListButton = value; }
        }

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

        /// <summary>
        /// Parses the box's text as GS1 data into barcodeContainer, creating it if null. Returns
        /// true only for non-blank text that parsed. Blank text returns false with no message. A
        /// parse error returns false after showing the message and reselecting the text.
        /// </summary>
        private bool GS1DataEntered(ref BarcodeContainer barcodeContainer, Fensanix.Foundation.WinGui.PocketSize.TextBox txtBarCode)
        {
            // The container is created before the blank check. Blank text therefore returns false
            // but still leaves a new, empty container in the caller's field.
            if (barcodeContainer == null)
            {
                barcodeContainer = new BarcodeContainer();
            }

            if (barcodeContainer.GS1DataObject == null)
                barcodeContainer.GS1DataObject = new GS1Data();

            try
            {
                // The selected text (if any) should be replaced with the barcode data.
                if (txtBarCode.SelectionLength != 0)
                    txtBarCode.Text = txtBarCode.Text.Replace(txtBarCode.SelectedText, "");

                // Whitespace-only text counts as blank and skips parsing.
                if (txtBarCode.Text.Trim() != "")
                {
                    // GS1 decomposition.
                    if (m_barcodeController != null)
                    {
                        // The controller returns the container to keep. It is written back through
                        // the ref parameter, so the caller's field is updated.
                        barcodeContainer = m_barcodeController.GetSerialNumber(txtBarCode.Text.Trim(), barcodeContainer);
                    }
                    else
                    {
                        // Without a controller the container is filled in place. An error is
                        // turned into an exception so it takes the same warning-and-reselect path
                        // as a controller failure.
                        FensanixError error = BarcodeHelper.ParseElementString(txtBarCode.Text.Trim(), false, barcodeContainer);
                        if (error != null)
                            throw new FensanixException(error);
                    }
                    
                    // Success is reported only after the controller or the parser has run without
                    // throwing.
                    return true;
                }
            }
            catch (Exception ex)
            {
                s_log.Warn($"GS1DataEntered -- GS1 Barcode component threw an error:", ex);
                // Setting the ref field to null is how a parse failure reaches the caller's
                // container field. The bulk Enter check in InterceptKeyPress depends on it.
                barcodeContainer = null;
                NotifyInvalidInput(ex.Message.ToString(), false);
                txtBarCode.Focus();
                txtBarCode.SelectAll();
                return false;
            }

            // Reached only for blank text; no message is shown and the box keeps focus.
            return false;
        }

        /// <summary>
        /// Each reply in this class calls PrepareToSendReply before the reply channel method. New
        /// replies should keep that order.
        /// </summary>
        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        private void SendSerialNumberEntered()
        {
            //SCANPH-1616 replace String.Empty also for String.Contains()
            string serialNumber = m_txtStringValue.Text.Replace("--> BarCode <--","").Replace("--> BARCODE <--", "");
            // The placeholder alone counts as empty, so Forward with an untouched box shows the
            // no-value message.
            if (string.IsNullOrEmpty(serialNumber) == false)
            {
                // Pressing Enter has already parsed the scan into m_barcodeContainerStringValue.
                // Parsing happens here only when the send comes from the Forward button.
                if (m_barcodeContainerStringValue == null && !GS1DataEntered(ref m_barcodeContainerStringValue, m_txtStringValue))
                {
                    m_txtStringValue.Focus();
                    m_txtStringValue.SelectAll();
                    // A failed parse may leave a newly created, half-filled container behind.
                    // Clearing it makes the next attempt parse from scratch.
                    m_barcodeContainerStringValue = null;
                    return;
                }

                // When the GS1 data carries a serial number, that value replaces the whole scanned
                // text. Otherwise the raw text (placeholder removed) is sent.
                if (m_barcodeContainerStringValue != null &&
                    string.IsNullOrEmpty(m_barcodeContainerStringValue.SerialNumber) == false)
                {
                    serialNumber = m_barcodeContainerStringValue.SerialNumber;
                }

                // Validation runs after parsing. A failed check returns before the reset at the
                // end of this method, so the parsed container survives for the next attempt.
                if (!ForwardValidation())
                    return;

                PrepareToSendReply();
                // The container goes out with the value even when it carries no serial number, so
                // the receiver can read any other GS1 data it holds.
                m_replyChannel.SerialNumberScanned(serialNumber, m_barcodeContainerStringValue);
            }
            else
            {
                // An empty box sends nothing and shows the no-value message.
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_VALUE_ENTERED"), false);
                m_txtStringValue.Focus();
                m_txtStringValue.SelectAll();
            }

            // The container is cleared after each send attempt so data from one scan never carries
            // over to the next.
            m_barcodeContainerStringValue = null;
        }

        /// <summary>
        /// Bulk mode collects serial numbers locally. Each non-empty Enter adds one row and resets
        /// the box. An empty Enter with at least one row sends the list; an empty Enter with no
        /// rows is an error.
        /// </summary>
        private void SendSerialNumberBulkEntered()
        {
            //SCANPH-1616 replace String.Empty also for String.Contains()
            string serialNumber = m_txtStringValue.Text.Replace("--> BarCode <--","").Replace("--> BARCODE <--", "");
            // Same placeholder rule as the single mode: after stripping, a box showing only the
            // placeholder counts as empty and takes the send-the-list branch below.
            if(string.IsNullOrEmpty(serialNumber) == false)
            {
                // Same parse-on-demand step as in SendSerialNumberEntered; on failure the row is
                // not added and the box is reselected.
                if (m_barcodeContainerStringValue == null && !GS1DataEntered(ref m_barcodeContainerStringValue, m_txtStringValue))
                {
                    m_txtStringValue.Focus();
                    m_txtStringValue.SelectAll();
                    m_barcodeContainerStringValue = null;
                    return;
                }

                if (m_barcodeContainerStringValue != null &&
                    string.IsNullOrEmpty(m_barcodeContainerStringValue.SerialNumber) == false)
                {
                    serialNumber = m_barcodeContainerStringValue.SerialNumber;
                }

                // The box is reset to the placeholder and selected before the row is added, so the
                // next scan replaces it.
                m_txtStringValue.Text = "--> BarCode <--";
                // Focus and selection come after the reset, so the whole placeholder is selected
                // and the next scanner input replaces it.
                m_txtStringValue.Focus();
                m_txtStringValue.SelectAll();
                
                // A serial number already in the table is skipped without a message, so scanning
                // the same label twice counts once. The value is escaped because it sits inside
                // quotes in a DataTable filter expression.
                if (m_dsSerialNumber.Tables[0].Select(SerialNumberDataSet.Columns.SERIALNUMBER.Name + " = '" + SqlCommandHelper.EscapeColumnValue(serialNumber) + "'").Length == 0)
                {
                    // Only the serial number column is filled; the other columns of the new row
                    // keep their defaults.
                    DataRow drSerialNumber = m_dsSerialNumber.Tables[0].NewRow();
                    drSerialNumber[SerialNumberDataSet.Columns.SERIALNUMBER.Name] = serialNumber;
                    // New rows go in at index 0, so the latest scan shows at the top of the grid.
                    m_dsSerialNumber.Tables[0].Rows.InsertAt(drSerialNumber, 0);
                }

                // The counter is refreshed even when the scan was a duplicate. Example: 3 rows,
                // the same label scanned again, and the label still shows 3 against the quantity
                // still to do.
                int rowCount = GetRowCount();
                SetQuantity(rowCount);
            }
            else if (m_dsSerialNumber.Tables[0].Rows.Count > 0)
            {
                // The list is sent only after ForwardValidation passes; otherwise the collected
                // rows stay on screen.
                if (!ForwardValidation())
                    return;

                PrepareToSendReply();
                // serialNumber is always empty on this path. The collected numbers are the rows of
                // the data set passed in through SerialNumberDS, which this screen holds by
                // reference.
                m_replyChannel.SerialNumberBulkScanned(serialNumber);
            }
            else
            {
                // An empty box with an empty list is refused, so an empty list is never sent.
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_VALUE_ENTERED"), false);
                m_txtStringValue.Focus();
                m_txtStringValue.SelectAll();
            }

            // Cleared after every path that does not return early, so each new scan is parsed
            // fresh.
            m_barcodeContainerStringValue = null;
        }

        private void SendSerialNumberRangeEntered()
        {
            //SCANPH-1616 replace String.Empty also for String.Contains()
            string startRange = m_txtStartRange.Text.Replace("--> BarCode <--", "").Replace("--> BARCODE <--", "");
            // Both casings of the placeholder are removed from each box before the emptiness test,
            // as in the single and bulk paths.
            string endRange = m_txtEndRange.Text.Replace("--> BarCode <--", "").Replace("--> BARCODE <--", "");
            // Both range ends are required. When one is missing, focus goes to the start box if it
            // is empty, otherwise to the end box.
            if (string.IsNullOrEmpty(startRange) == false && string.IsNullOrEmpty(endRange) == false)
            {
                // Each end is parsed on demand only if Enter has not parsed it already; a failure
                // reselects the box that failed and sends nothing.
                if (m_barcodeContainerStartRange == null && !GS1DataEntered(ref m_barcodeContainerStartRange, m_txtStartRange))
                {
                    m_txtStartRange.Focus();
                    m_txtStartRange.SelectAll();
                    return;
                }

                if (m_barcodeContainerEndRange == null && !GS1DataEntered(ref m_barcodeContainerEndRange, m_txtEndRange))
                {
                    m_txtEndRange.Focus();
                    m_txtEndRange.SelectAll();
                    return;
                }

                if (m_barcodeContainerStartRange != null &&
                    string.IsNullOrEmpty(m_barcodeContainerStartRange.SerialNumber) == false)
                {
                    // As in the single mode, a GS1 serial number replaces the raw text. The two
                    // ends are resolved independently, so one end can be the raw text and the
                    // other the GS1 serial number.
                    startRange = m_barcodeContainerStartRange.SerialNumber;
                }

                if (m_barcodeContainerEndRange != null &&
                    string.IsNullOrEmpty(m_barcodeContainerEndRange.SerialNumber) == false)
                {
                    endRange = m_barcodeContainerEndRange.SerialNumber;
                }

                if (!ForwardValidation())
                    return;

                PrepareToSendReply();
                // The start value and the end value are sent together with both parsed containers.
                m_replyChannel.SerialNumberRangeScanned(startRange, endRange, m_barcodeContainerStartRange, m_barcodeContainerEndRange);
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_VALUE_ENTERED"), false);

                // Example: start box empty and end box filled puts focus on the start box; start
                // filled and end empty puts it on the end box.
                if (string.IsNullOrEmpty(startRange))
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

        private void SendDeleteContent()
        {
            // Deletes by the serial number of the first selected grid row. With nothing selected,
            // no reply is sent.
            if (m_dgSerialNumber.DataGridView.SelectedRows.Count > 0)
            {
                PrepareToSendReply();
                // Only the serial number text of the first selected row is sent. This method does
                // not remove the row from the table itself.
                m_replyChannel.DeleteSerialNumber(m_dgSerialNumber.DataGridView.SelectedRows[0].Cells[SerialNumberDataSet.Columns.SERIALNUMBER.Name].Value.ToString());
            }
        }

        /// <summary>
        /// The group-separator key inserts GS1Helper.GS, the separator between variable-length GS1
        /// element strings. Marking the key handled keeps its own character out of the box. Only
        /// the focused box is affected.
        /// </summary>
        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // Throws on a null argument before any box is checked.
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            // Each box is checked on its own, but at most one can have focus, so at most one
            // separator is inserted per key.
            if (m_txtStartRange.Focused && IsGSSymbol(e.KeyValue, e.KeyCode))
            {
                // The selected text (if any) should be replaced with the barcode data.
                if (m_txtStartRange.SelectionLength != 0)
                    m_txtStartRange.Text = m_txtStartRange.Text.Replace(m_txtStartRange.SelectedText, "");
                // AppendText adds the separator at the end of the text, not at the caret.
                m_txtStartRange.AppendText(GS1Helper.GS);
                e.Handled = true;
            }
            if (m_txtStringValue.Focused && IsGSSymbol(e.KeyValue, e.KeyCode))
            {
                // The selected text (if any) should be replaced with the barcode data.
                if (m_txtStringValue.SelectionLength != 0)
                    m_txtStringValue.Text = m_txtStringValue.Text.Replace(m_txtStringValue.SelectedText, "");
                m_txtStringValue.AppendText(GS1Helper.GS);
                e.Handled = true;
            }
            if (m_txtEndRange.Focused && IsGSSymbol(e.KeyValue, e.KeyCode))
            {
                // The selected text (if any) should be replaced with the barcode data.
                if (m_txtEndRange.SelectionLength != 0)
                    m_txtEndRange.Text = m_txtEndRange.Text.Replace(m_txtEndRange.SelectedText, "");
                m_txtEndRange.AppendText(GS1Helper.GS);
                e.Handled = true;
            }
        }

        /// <summary>
        /// The grid is not a tab stop and hands focus straight back, so scanner input and Enter
        /// keep landing in the value box.
        /// </summary>
        private void m_dgSerialNumber_Click(object sender, EventArgs e)
        {
            // Click and Enter on the grid both bounce focus back to the value box, even in range
            // mode where that box is hidden.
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
            // Selecting all on focus lets the next scan overwrite the box instead of appending to
            // it.
            m_txtStringValue.SelectAll();
        }

        /// <summary>
        /// Also wired to the visualizer's own Click, so tapping the opened panel closes it. Focus
        /// then returns to whichever input the current mode uses.
        /// </summary>
        private void m_btnInfo_Click(object sender, EventArgs e)
        {
            // The panel starts hidden (designer Visible = false), so the first click shows it.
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

        private void m_txtStartRange_Enter(object sender, EventArgs e)
        {
            m_txtStartRange.SelectAll();
        }

        private void m_txtEndRange_Enter(object sender, EventArgs e)
        {
            m_txtEndRange.SelectAll();
        }

        /// <summary>
        /// Shared Click handler of all three input boxes; the sender is the clicked box.
        /// </summary>
        private void m_txt_Click(object sender, EventArgs e)
        {
            ((System.Windows.Forms.TextBox)sender).SelectAll();
        }

        /// <summary>
        /// Rows grow by 18 for each non-empty info line. With the designer row height of 50, a row
        /// showing both INFO1 and INFO2 is 86 high.
        /// </summary>
        private void DataGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
        {
            // Heights start from the grid's base RowHeight, so a row with no info lines keeps that
            // height.
            e.Height = m_dgSerialNumber.RowHeight;
            // The as-string cast yields null for DBNull or for a non-string value, so such a cell
            // adds no height.
            if (!string.IsNullOrEmpty(m_dgSerialNumber.DataGridView[SerialNumberDataSet.Columns.INFO1.Name, e.RowIndex].Value as string))
            {
                e.Height += 18;
            }

            if (!string.IsNullOrEmpty(m_dgSerialNumber.DataGridView[SerialNumberDataSet.Columns.INFO2.Name, e.RowIndex].Value as string))
            {
                e.Height += 18;
            }
        }

        #region ShowList Button Methods

        private void m_btnList_Click(object sender, EventArgs e)
        {
            // m_btnListClickEnabled blocks the reply while the button shows its disabled image;
            // SetListClickEnabled keeps flag and image in step.
            if (!m_btnListClickEnabled)
            {
                return;
            }
            PrepareToSendReply();
            m_replyChannel.ShowList();
        }

        /// <summary>
        /// The flag and the image are changed together, so the button never looks enabled while
        /// clicks are ignored, or the other way round.
        /// </summary>
        private void SetListClickEnabled(bool enabled)
        {
            m_btnListClickEnabled = enabled;
            m_btnList.Image = enabled ? Properties.Resources.text_align_justified : Properties.Resources.text_align_justified_DISABLED;
        }

        #endregion //ShowList Button Methods

        #region Component Designer generated code

        /// <summary>
        /// Standard designer dispose: the component container is released only on an explicit
        /// dispose, then the base class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The SetChildIndex calls put m_itemInfoVisualizer last at index 0, so it
        /// sits above the grid and the boxes when shown. m_lblStartRange and m_btnList share the
        /// line at y 37, with the 24-pixel list button to the right of the 210-pixel label.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_dgSerialNumber = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
            this.m_txtStringValue = new Fensanix.Foundation.WinGui.PocketSize.TextBox();
            this.m_itemInfoVisualizer = new ItemInfoVisualizer();
            this.m_btnInfo = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_txtStartRange = new Fensanix.Foundation.WinGui.PocketSize.TextBox();
            this.m_txtEndRange = new Fensanix.Foundation.WinGui.PocketSize.TextBox();
            this.m_lblStartRange = new Fensanix.Foundation.WinGui.PocketSize.StyledLabel();
            this.m_lblEndRange = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_pnl1 = new System.Windows.Forms.Panel();
            this.m_tlp1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_btnList = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_pnl1.SuspendLayout();
            this.m_tlp1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_dgSerialNumber
            // 
            this.m_dgSerialNumber.AllowNoSelection = true;
            this.m_dgSerialNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgSerialNumber.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgSerialNumber.ColumnHeadersHeight = 23;
            this.m_dgSerialNumber.ColumnHeadersVisible = false;
            this.m_dgSerialNumber.DataSource = null;
            this.m_dgSerialNumber.Location = new System.Drawing.Point(0, 101);
            this.m_dgSerialNumber.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.m_dgSerialNumber.MultiSelect = false;
            this.m_dgSerialNumber.Name = "m_dgSerialNumber";
            this.m_dgSerialNumber.RowHeight = 50;
            this.m_dgSerialNumber.Size = new System.Drawing.Size(240, 80);
            this.m_dgSerialNumber.TabIndex = 26;
            this.m_dgSerialNumber.TabStop = false;
            this.m_dgSerialNumber.Click += new System.EventHandler(this.m_dgSerialNumber_Click);
            this.m_dgSerialNumber.Enter += new System.EventHandler(this.m_dgSerialNumber_Enter);
            // 
            // m_txtStringValue
            // 
            this.m_txtStringValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtStringValue.BackColor = System.Drawing.Color.White;
            this.m_txtStringValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtStringValue.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_txtStringValue.ForeColor = System.Drawing.Color.Black;
            this.m_txtStringValue.LocalizationKey = null;
            this.m_txtStringValue.Location = new System.Drawing.Point(3, 0);
            this.m_txtStringValue.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.m_txtStringValue.MaxLength = 1000;
            this.m_txtStringValue.Name = "m_txtStringValue";
            this.m_txtStringValue.Size = new System.Drawing.Size(234, 26);
            this.m_txtStringValue.TabIndex = 30;
            this.m_txtStringValue.Text = "--> BarCode <--";
            this.m_txtStringValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtStringValue.Click += new System.EventHandler(this.m_txt_Click);
            this.m_txtStringValue.Enter += new System.EventHandler(this.m_txtStringValue_Enter);
            // 
            // m_itemInfoVisualizer
            // 
            this.m_itemInfoVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_itemInfoVisualizer.Location = new System.Drawing.Point(0, 112);
            this.m_itemInfoVisualizer.Name = "m_itemInfoVisualizer";
            this.m_itemInfoVisualizer.Size = new System.Drawing.Size(240, 132);
            this.m_itemInfoVisualizer.TabIndex = 31;
            this.m_itemInfoVisualizer.Visible = false;
            this.m_itemInfoVisualizer.Click += new System.EventHandler(this.m_btnInfo_Click);
            // 
            // m_btnInfo
            // 
            this.m_btnInfo.AllowResizeOfFont = true;
            this.m_btnInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnInfo.FlatAppearance.BorderSize = 0;
            this.m_btnInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnInfo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnInfo.ForeColor = System.Drawing.Color.Black;
            this.m_btnInfo.Image = Properties.Resources.about32;
            this.m_btnInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btnInfo.LocalizationKey = null;
            this.m_btnInfo.Location = new System.Drawing.Point(0, 245);
            this.m_btnInfo.Margin = new System.Windows.Forms.Padding(0);
            this.m_btnInfo.MinimumFontSize = 8F;
            this.m_btnInfo.Name = "m_btnInfo";
            this.m_btnInfo.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btnInfo.Selectable = false;
            this.m_btnInfo.Size = new System.Drawing.Size(240, 35);
            this.m_btnInfo.TabIndex = 32;
            this.m_btnInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btnInfo.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.m_btnInfo.UseVisualStyleBackColor = false;
            this.m_btnInfo.Click += new System.EventHandler(this.m_btnInfo_Click);
            // 
            // m_txtStartRange
            // 
            this.m_txtStartRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtStartRange.BackColor = System.Drawing.Color.White;
            this.m_txtStartRange.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtStartRange.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_txtStartRange.ForeColor = System.Drawing.Color.Black;
            this.m_txtStartRange.LocalizationKey = null;
            this.m_txtStartRange.Location = new System.Drawing.Point(3, 3);
            this.m_txtStartRange.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.m_txtStartRange.MaxLength = 1000;
            this.m_txtStartRange.Name = "m_txtStartRange";
            this.m_txtStartRange.Size = new System.Drawing.Size(235, 26);
            this.m_txtStartRange.TabIndex = 30;
            this.m_txtStartRange.Text = "--> BarCode <--";
            this.m_txtStartRange.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtStartRange.Click += new System.EventHandler(this.m_txt_Click);
            this.m_txtStartRange.Enter += new System.EventHandler(this.m_txtStartRange_Enter);
            // 
            // m_txtEndRange
            // 
            this.m_txtEndRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtEndRange.BackColor = System.Drawing.Color.White;
            this.m_txtEndRange.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtEndRange.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_txtEndRange.ForeColor = System.Drawing.Color.Black;
            this.m_txtEndRange.LocalizationKey = null;
            this.m_txtEndRange.Location = new System.Drawing.Point(3, 46);
            this.m_txtEndRange.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.m_txtEndRange.MaxLength = 1000;
            this.m_txtEndRange.Name = "m_txtEndRange";
            this.m_txtEndRange.Size = new System.Drawing.Size(235, 26);
            this.m_txtEndRange.TabIndex = 30;
            this.m_txtEndRange.Text = "--> BarCode <--";
            this.m_txtEndRange.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtEndRange.Click += new System.EventHandler(this.m_txt_Click);
            this.m_txtEndRange.Enter += new System.EventHandler(this.m_txtEndRange_Enter);
            // 
            // m_lblStartRange
            // 
            this.m_lblStartRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblStartRange.LocalizationKey = null;
            this.m_lblStartRange.Location = new System.Drawing.Point(3, 37);
            this.m_lblStartRange.Name = "m_lblStartRange";
            this.m_lblStartRange.Size = new System.Drawing.Size(210, 22);
            this.m_lblStartRange.Style = Fensanix.Foundation.WinGui.LabelStyle.Title;
            this.m_lblStartRange.TabIndex = 33;
            this.m_lblStartRange.Text = "Start range:";
            this.m_lblStartRange.UseMnemonic = false;
            // 
            // m_lblEndRange
            // 
            this.m_lblEndRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblEndRange.LocalizationKey = null;
            this.m_lblEndRange.Location = new System.Drawing.Point(3, 27);
            this.m_lblEndRange.Name = "m_lblEndRange";
            this.m_lblEndRange.Size = new System.Drawing.Size(233, 22);
            this.m_lblEndRange.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Normal;
            this.m_lblEndRange.TabIndex = 34;
            this.m_lblEndRange.Text = "End range:";
            this.m_lblEndRange.UseMnemonic = false;
            // 
            // m_pnl1
            // 
            this.m_pnl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnl1.Controls.Add(this.m_txtStartRange);
            this.m_pnl1.Controls.Add(this.m_txtEndRange);
            this.m_pnl1.Controls.Add(this.m_lblEndRange);
            this.m_pnl1.Location = new System.Drawing.Point(0, 26);
            this.m_pnl1.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnl1.Name = "m_pnl1";
            this.m_pnl1.Size = new System.Drawing.Size(240, 72);
            this.m_pnl1.TabIndex = 35;
            // 
            // m_tlp1
            // 
            this.m_tlp1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlp1.ColumnCount = 1;
            this.m_tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp1.Controls.Add(this.m_txtStringValue, 0, 0);
            this.m_tlp1.Controls.Add(this.m_pnl1, 0, 1);
            this.m_tlp1.Controls.Add(this.m_dgSerialNumber, 0, 2);
            this.m_tlp1.Location = new System.Drawing.Point(0, 61);
            this.m_tlp1.Margin = new System.Windows.Forms.Padding(0);
            this.m_tlp1.Name = "m_tlp1";
            this.m_tlp1.RowCount = 3;
            this.m_tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.m_tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 72F));
            this.m_tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp1.Size = new System.Drawing.Size(240, 181);
            this.m_tlp1.TabIndex = 36;
            // 
            // m_btnList
            // 
            this.m_btnList.AllowResizeOfFont = true;
            this.m_btnList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnList.FlatAppearance.BorderSize = 0;
            this.m_btnList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnList.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnList.ForeColor = System.Drawing.Color.Black;
            this.m_btnList.Image = Properties.Resources.text_align_justified;
            this.m_btnList.LocalizationKey = null;
            this.m_btnList.Location = new System.Drawing.Point(214, 37);
            this.m_btnList.Margin = new System.Windows.Forms.Padding(0);
            this.m_btnList.MinimumFontSize = 8F;
            this.m_btnList.Name = "m_btnList";
            this.m_btnList.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btnList.Selectable = false;
            this.m_btnList.Size = new System.Drawing.Size(24, 23);
            this.m_btnList.TabIndex = 37;
            this.m_btnList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btnList.UseVisualStyleBackColor = false;
            this.m_btnList.Click += new System.EventHandler(this.m_btnList_Click);
            // 
            // IdentifyMultipleSerialNumberScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_itemInfoVisualizer);
            this.Controls.Add(this.m_tlp1);
            this.Controls.Add(this.m_btnInfo);
            this.Controls.Add(this.m_lblStartRange);
            this.Controls.Add(this.m_btnList);
            this.Name = "IdentifyMultipleSerialNumberScreen";
            this.Controls.SetChildIndex(this.m_btnList, 0);
            this.Controls.SetChildIndex(this.m_lblStartRange, 0);
            this.Controls.SetChildIndex(this.m_btnInfo, 0);
            this.Controls.SetChildIndex(this.m_tlp1, 0);
            this.Controls.SetChildIndex(this.m_itemInfoVisualizer, 0);
            this.m_pnl1.ResumeLayout(false);
            this.m_pnl1.PerformLayout();
            this.m_tlp1.ResumeLayout(false);
            this.m_tlp1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
