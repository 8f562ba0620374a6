/*
 * Collects a batch number for an item being received and returns it through a reply channel. The
 * caller sets the item details, the initial batch number, AllowToSelect and an optional list of
 * possible batch numbers through write-only properties before the screen loads, and OnLoad copies
 * them into the text box, the item info panel and the grid. Pressing Enter in the text box or
 * pressing Forward sends the trimmed text to BatchNumberEntered after validation; an empty entry
 * shows an error instead, and Back sends BackRequested. When selection is allowed, tapping a grid
 * row copies its text into the box, and the info button swaps in the item panel. Each interaction
 * puts focus back on the text box.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces.Reception;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties;
using Fensanix.Foundation;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Reception
{
    /// <summary>Screen class for Identify batch number for lot number controlled item operation.</summary>
    public partial class IdentifyBatchNumberScreen : BaseScreen, IIdentifyBatchNumberScreen, IBaseScreen
    {
        #region Logger

        // lazy initialized logger
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        #endregion

        #region Members

        /// <summary>
        /// Receives every outcome of the screen. It must be set before the user can press Forward,
        /// Back or Enter, because the send methods call it directly.
        /// </summary>
        private IIdentifyBatchNumberScreenReply m_replyChannel;
        private string m_currentSSCC = String.Empty;
        /// <summary>
        /// Kept as text because the PONumber setter converts the int and the item panel's DocNum
        /// takes a string; for example, 4711 is stored as "4711".
        /// </summary>
        private string m_poNumber = String.Empty;
        private double m_stillToReceive;
        private string m_itemDescription = String.Empty;
        private string m_itemCode = String.Empty;
        private string m_itemBarcode = String.Empty;
        private string m_initialBatchNumber = String.Empty;
        private string m_uom = String.Empty;
        /// <summary>
        /// When true, the grid of possible batch numbers and the info button are shown and the item
        /// panel is hidden; when false, only the item panel is shown.
        /// </summary>
        private bool m_allowToSelect;
        /// <summary>
        /// Starts as an empty DataSet, so with no tables OnLoad binds nothing. BatchDS may replace
        /// it with null, which OnLoad's check also handles.
        /// </summary>
        private DataSet m_dsText = new DataSet();

        #endregion

        #region Construction & destruction

        /// <summary>
        /// Public constructor.
        /// </summary>
        public IdentifyBatchNumberScreen()
            : base()
        {
            InitializeComponent();
            // Only Forward and Back are enabled, and they map to the Forward and Back overrides
            // below.
            EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);

            // Each grid row is drawn by a TextVisualizer whose TextValue comes from the TEXT
            // column, so the table bound in OnLoad must have the TextDataSet shape.
            DataGridControlRowRenderer renderer = new DataGridControlRowRenderer(typeof(TextVisualizer));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.TextDataSet.Columns.TEXT.Name, "TextValue"));
            m_dgList.ControlRowRenderer = renderer;
        }

        #endregion

        #region IIdentifyBatchNumberScreen Members

        /// <summary>
        /// Sets reply channel.
        /// </summary>
        public IIdentifyBatchNumberScreenReply ReplyChannel
        {
            set
            {
                m_replyChannel = value;
            }
        }

        /// <summary>
        /// Sets item description.
        /// </summary>
        public string ItemDescription
        {
            set
            {
                m_itemDescription = value;
            }
        }

        /// <summary>
        /// Sets item UOM.
        /// </summary>
        public string Uom
        {
            set
            {
                m_uom = value;
            }
        }

        /// <summary>
        /// Sets item code.
        /// </summary>
        public string ItemCode
        {
            set
            {
                m_itemCode = value;
            }
        }

        /// <summary>
        /// Sets item barcode
        /// </summary>
        public string ItemBarcode
        {
            set
            {
                m_itemBarcode = value;
            }
        }

        /// <summary>
        /// Sets po number.
        /// </summary>
        public int PONumber
        {
            set
            {
                m_poNumber = value.ToString();
            }
        }

        /// <summary>
        /// Sets current SSCC.
        /// </summary>
        public string CurrentSSCC
        {
            set
            {
                m_currentSSCC = value;
            }
        }

        /// <summary>
        /// Sets still to receive quantity.
        /// </summary>
        public double StillToReceive
        {
            set
            {
                m_stillToReceive = value;
            }
        }

        /// <summary>
        /// Sets initial batch number.
        /// </summary>
        public string InitialBatchNumber
        {
            set
            {
                m_initialBatchNumber = value;
            }
        }

        /// <summary>
        /// Set which allows to see choose for possible batchnumbers
        /// </summary>
        public bool AllowToSelect
        {
            set
            {
                m_allowToSelect = value;
            }
        }

        /// <summary>
        /// Set possible batchnumber list
        /// </summary>
        public DataSet BatchDS
        {
            set
            {
                // A null value skips the check and is stored as is; a non-null value is checked
                // against the TextDataSet layout before the field is replaced.
                if (value != null)
                {
                    KnownDataSets.TextDataSet.ValidateMatchesDataSet(value);
                }

                m_dsText = value;
            }
        }

        #endregion

        #region IBaseScreen Members

        /// <summary>
        /// Sends the batch number when enter is pressed in the batch number box.
        /// </summary>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            // Only a carriage return while the batch box has focus triggers a send. Handled is set
            // so later handling can see that the key was consumed, and the event still goes on to
            // the base handler.
            if (m_txtBatchNumber.Focused && e.KeyChar == '\r')
            {
                SendBatchNumberEntered();
                e.Handled = true;
            }

            // pass key to base
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Initializes controls on screen load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The base load runs first. The stored property values are pushed into the controls
            // only here, so they must be set before the screen loads.
            base.OnLoad(e);

            m_txtBatchNumber.Text = m_initialBatchNumber;

            m_itemInfoVisualizer.DocNum = m_poNumber;
            m_itemInfoVisualizer.Quantity = m_stillToReceive;
            m_itemInfoVisualizer.ItemBarcode = m_itemBarcode;
            m_itemInfoVisualizer.ItemCode = m_itemCode;
            m_itemInfoVisualizer.ItemDescription = m_itemDescription;
            m_itemInfoVisualizer.ItemUOM = m_uom;
            // Batch number and best-before date are cleared and their labels blanked, because the
            // batch is still being asked for on this screen.
            m_itemInfoVisualizer.BatchNumber = null;
            m_itemInfoVisualizer.BestBeforeDate = null;
            m_itemInfoVisualizer.SSCC = m_currentSSCC;
            m_itemInfoVisualizer.MessageQuantity = GetMessage("MSG_LBL_STILL_TO_RECEIVE");
            m_itemInfoVisualizer.MessageBestBeforeDate = "";
            m_itemInfoVisualizer.MessageBatchnumber = "";

            // The item panel is shown exactly when the grid and the info button are not.
            m_itemInfoVisualizer.Visible = !m_allowToSelect;
            m_btnInfo.Visible = m_allowToSelect;
            m_dgList.Visible = m_allowToSelect;

            // Only the first table is bound. If selection is off, the set is null or it has no
            // tables, the grid keeps the null data source from the designer.
            if (m_allowToSelect && m_dsText != null && m_dsText.Tables.Count > 0)
            {
                m_dgList.DataSource = m_dsText.Tables[0];
            }

            // With the text focused and fully selected, typing or a scan replaces the initial
            // batch number instead of appending to it.
            m_txtBatchNumber.Focus();
            m_txtBatchNumber.SelectAll();
        }

        /// <summary>
        /// Handles yes: pressed.
        /// </summary>
        protected override void Forward()
        {
            SendBatchNumberEntered();
        }

        /// <summary>
        /// Handles no: pressed.
        /// </summary>
        protected override void Back()
        {
            SendBackRequested();
        }

        #endregion

        #region Reply channel methods

        /// <summary>
        /// Fires BackRequested in reply channel. 
        /// </summary>
        private void SendBackRequested()
        {
            // PrepareToSendReply from the base screen runs before each reply call in this class.
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Sends batch number.
        /// </summary>
        private void SendBatchNumberEntered()
        {
            // Whitespace-only text counts as empty. For example, "  " trims to "", so the error is
            // shown and the box refocused, while " AB12 " is sent as "AB12" once it passes
            // validation and AIM-id stripping.
            if (m_txtBatchNumber.Text.Trim() != "")
            {
                // When validation fails, the method returns without a message of its own or a
                // reply.
                if (!ForwardValidation())
                {
                    return;
                }

                PrepareToSendReply();
                // The reply gets the trimmed text with AIM identifiers stripped, while the text
                // box keeps what was typed.
                m_replyChannel.BatchNumberEntered(BarcodeHelper.StripAimIds(m_txtBatchNumber.Text.Trim()));
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_BATCH_NUMBER_CANNOT_BE_EMPTY"), false);
                m_txtBatchNumber.Focus();
            }
        }

        #endregion
        private void m_btnInfo_Click(object sender, EventArgs e)
        {
            // Toggling happens only in select mode. The button's visibility is always set to the
            // opposite of the panel's, and because the panel's Click uses this handler too,
            // tapping the panel hides it and brings the button back.
            if (m_allowToSelect)
            {
                m_itemInfoVisualizer.Visible = !m_itemInfoVisualizer.Visible;
                m_btnInfo.Visible = !m_itemInfoVisualizer.Visible;
            }

            m_txtBatchNumber.Focus();
            m_txtBatchNumber.SelectAll();
        }

        /// <summary>
        /// Entering the grid sends focus straight back to the text box, so Enter and scans keep
        /// going to the batch number.
        /// </summary>
        private void m_dgList_Enter(object sender, EventArgs e)
        {
            m_txtBatchNumber.Focus();
            m_txtBatchNumber.SelectAll();
        }

        private void m_dgList_MouseDown(object sender, MouseEventArgs e)
        {
            // The row selected at mouse-down supplies its TEXT cell. If no row is selected, the
            // box keeps its text and only regains focus.
            if (m_dgList.DataGridView.SelectedRows.Count > 0)
            {
                m_txtBatchNumber.Text = m_dgList.DataGridView.SelectedRows[0].Cells[KnownDataSets.TextDataSet.Columns.TEXT.Name].Value.ToString();
            }
            m_txtBatchNumber.Focus();
            m_txtBatchNumber.SelectAll();
        }
    }
}
