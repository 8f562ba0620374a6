using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.Interfaces.Production;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    /// <summary>
    /// Screen for identifying multiple SSCC on production stock receipt.
    /// </summary>
    public partial class IdentifyMultipleSSCCScreen : BarcodeBaseScreen, IIdentifyMultipleSSCCScreen, IBaseScreen
    {
        /// <summary>
        /// Logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The actually used reply channel.
        /// </summary>
        private IIdentifyMultipleSSCCScreenReply m_replyChannel;

        /// <summary>
        /// When set, Forward needs a selected grid row and passes its SSCC on. When clear, Forward
        /// passes an empty string and ignores the grid selection.
        /// </summary>
        private bool m_forceDataEntry;

        /// <summary>
        /// SSCC list.
        /// </summary>
        private DataSet m_dsSSCC = new DataSet();

        /// <summary>
        /// GS1 data.
        /// </summary>
        private GS1.GS1Data m_gs1DataObject = new GS1.GS1Data();

        /// <summary>
        /// Initializes a new instance of the <see cref="IdentifyMultipleSSCCScreen"/> class.
        /// </summary>
        public IdentifyMultipleSSCCScreen()
            : base()
        {
            InitializeComponent();

            EnableToolBarButtons(ToolBarButtons.Back);

            // Each mapping pairs an SSCCDataSet column with the name it is given on SSCCVisualizer
            // rows.
            DataGridControlRowRenderer renderer = new DataGridControlRowRenderer(typeof(SSCCVisualizer));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SSCCDataSet.Columns.SSCC.Name, "SSCC"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SSCCDataSet.Columns.STORAGE_LOCATION_CODE.Name, "StorageLocationCode"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SSCCDataSet.Columns.TORDENIA_WAREHOUSE_CODE.Name, "WarehouseCode"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(SSCCDataSet.Columns.TORDENIA_WAREHOUSE_NAME.Name, "WarehouseName"));

            m_dgSSCC.ControlRowRenderer = renderer;
        }

        /// <summary>
        /// Raises the <see cref="Control.Load"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs" /> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Set before base.OnLoad so the base load already sees this GS1 object and the GS1-128
            // setting. SendGS1DataEntered reads the same object back after a scan.
            BarcodeContainerObject.GS1DataObject = m_gs1DataObject;
            ForceGS1_128 = true;

            base.OnLoad(e);

            // The data set is bound only here, so SSCCDS must be set before the screen loads. Next
            // is enabled only when the first table has at least one row; otherwise only Back is
            // offered.
            if (m_dsSSCC.Tables.Count > 0)
            {
                m_dgSSCC.DataSource = m_dsSSCC.Tables[0];

                if (m_dsSSCC.Tables[0].Rows.Count > 0)
                {
                    EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
                }
            }

            m_txtBarCode.Focus();
        }

        /// <summary>
        /// Handles the 'Forward' action.
        /// </summary>
        protected override void Forward()
        {
            SendForward();
        }

        /// <summary>
        /// Handles the 'Back' action.
        /// </summary>
        protected override void Back()
        {
            SendBackRequested();
        }

        /// <summary>
        /// Handles the scanning of barcode.
        /// </summary>
        protected override void BarCodeScanned()
        {
            SendGS1DataEntered();
        }

        /// <summary>
        /// Gets or sets the reply channel.
        /// </summary>
        public IIdentifyMultipleSSCCScreenReply ReplyChannel
        {
            set
            {
                m_replyChannel = value;
            }
        }

        /// <summary>
        /// SSCC list to be displayed.
        /// </summary>
        public DataSet SSCCDS
        {
            set
            {
                // Checked against the SSCCDataSet layout before it is kept.
                SSCCDataSet.ValidateMatchesDataSet(value);
                m_dsSSCC = value;
            }
        }

        /// <summary>
        /// Send Back requested event.
        /// </summary>
        private void SendBackRequested()
        {
            // m_replyChannel must be set before any action, because every reply call here
            // dereferences it without a null check.
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Send Forward requested event.
        /// </summary>
        private void SendForward()
        {
            // In forced mode, Forward with no selected row returns without a message or a reply.
            if (m_forceDataEntry)
            {
                if (m_dgSSCC.DataGridView.SelectedRows.Count > 0)
                {
                    // Validation runs before PrepareToSendReply, so a failed check leaves the
                    // screen as it is and sends nothing.
                    if (!ForwardValidation()) 
                    {
                        return;
                    }
                    PrepareToSendReply();
                    // Reads the grid column named "SSCC", so the bound table must expose a column
                    // under that exact name.
                    m_replyChannel.ForwardRequested(m_dgSSCC.DataGridView.SelectedRows[0].Cells["SSCC"].Value.ToString());
                }
            }
            else
            {
                if (!ForwardValidation())
                {
                    return;
                }
                PrepareToSendReply();
                m_replyChannel.ForwardRequested(string.Empty);
            }
        }

        /// <summary>
        /// Send SSCC scanned event.
        /// </summary>
        private void SendGS1DataEntered()
        {
            GS1.GS1Data gs1Data = BarcodeContainerObject.GS1DataObject;
            // A null, empty or whitespace-only SSCC counts as a barcode without an SSCC.
            if (gs1Data.Sscc != null && gs1Data.Sscc.Trim() != "")
            {
                PrepareToSendReply();
                m_replyChannel.SSCCScanned(gs1Data.Sscc);
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_SSCC_ON_BARCODE"), false);

                // Selecting the rejected text lets the next scan replace it instead of appending
                // to it.
                m_txtBarCode.Focus();
                m_txtBarCode.SelectAll();
            }
        }

        /// <summary>
        /// Handles the Click event of the m_dgSSCC control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_dgSSCC_Click(object sender, EventArgs e)
        {
            // Touching the grid hands focus straight back to the barcode box, so scanner input
            // keeps landing there.
            m_txtBarCode.Focus();
            m_txtBarCode.SelectAll();
        }

        /// <summary>
        /// Handles the Enter event of the m_dgSSCC control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_dgSSCC_Enter(object sender, EventArgs e)
        {
            m_txtBarCode.Focus();
            m_txtBarCode.SelectAll();
        }

        /// <summary>
        /// Gets or sets a value indicating whether to force data entry.
        /// </summary>
        /// <value><c>true</c> if force data entry; otherwise, <c>false</c>.</value>
        public bool ForceDataEntry 
        {
            set 
            {
                m_forceDataEntry = value;
            }
        }

        /// <summary>
        /// Sets the base reply channel.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set
            {
                base.BaseReplyChannel = value;
            }
        }

        /// <summary>
        /// Sets the list of quick access buttons.
        /// </summary>
        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set
            {
                base.ListOfQuickAccessButtons = value;
            }
        }

        /// <summary>
        /// Sets the calling workflow.
        /// </summary>
        string IBaseScreen.CallingWorkflow
        {
            set
            {
                base.CallingWorkflow = value;
            }
        }
    }
}
