using System;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Picking;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    /// <summary>
    /// Represents the Identify location screen in the picking process.
    /// </summary>
    public partial class IdentifyLocationScreen : BaseScreen, IIdentifyLocationScreen
    {
        #region Fields

        #region Static Fields

        /// <summary>
        /// A logging object to log the events and activities of the application for debugging purposes.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        #endregion

        /// <summary>
        /// The reply channel for buttons.
        /// </summary>
        private IIdentifyLocationScreenReply m_replyChannel;

        /// <summary>
        /// The allowed keys for hide key and button.
        /// </summary>
        private string[] m_buttonKeys;

        /// <summary>
        /// The list of available buttons.
        /// </summary>
        private Button[] m_listOfButtons;

        /// <summary>
        /// The next snapshot item code.
        /// </summary>
        private string m_itemCode;

        /// <summary>
        /// The next snapshot item description.
        /// </summary>
        private string m_itemDescription;

        /// <summary>
        /// The next snapshot item uom.
        /// </summary>
        private string m_uom;

        /// <summary>
        /// The next item barcode.
        /// </summary>
        private string m_itemBarcode;

        /// <summary>
        /// The next item batch number.
        /// </summary>
        private string m_batchNumber;

        /// <summary>
        /// The next item best before date.
        /// </summary>
        private DateTime? m_bestBeforeDate;

        /// <summary>
        /// The next snapshot location bin code.
        /// </summary>
        private string m_locationCode;

        /// <summary>
        /// The next item still to pick.
        /// </summary>
        private double m_stillToPick;

        /// <summary>
        /// The next item total quantity to pick.
        /// </summary>
        private double m_totalQuantityToPick;

        /// <summary>
        /// The image path of the item.
        /// </summary>
        private string m_imagePath;

        /// <summary>
        /// Indicates whether the Beas reserved label should be shown in the visualizer or not.
        /// </summary>
        private bool m_isBeasReserved;

        /// <summary>
        /// The sscc.
        /// </summary>
        private string m_sscc;

        ///<summary>
        /// The ssccMessageKey.
        ///</summary>
        private string m_ssccMessageKey;

        /// <summary>
        /// Indicates whether the suggested pick location is alternate (suggested in place of specific location) or not.
        /// </summary>
        private bool m_isAlternate;

        /// <summary>
        /// The visualizer of picking item status.
        /// </summary>
        private NextItemStatusVisualizer m_nextItemVisualizer;

        /// <summary>
        /// The TableLayoutPanel for buttons.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpButtons;

        /// <summary>
        /// The first button.
        /// </summary>
        [ControlCustomization("btn1", isWidthCustomizable: false)]
        private Button m_btn1;

        /// <summary>
        /// The second button.
        /// </summary>
        [ControlCustomization("btn2", isWidthCustomizable: false)]
        private Button m_btn2;

        /// <summary>
        /// The location code text box.
        /// </summary>
        [ControlCustomization("txtLocationCode", isWidthCustomizable: false)]
        private TextBoxWithHint m_txtLocationCode;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="IdentifyLocationScreen"/> class.
        /// </summary>
        public IdentifyLocationScreen()
        {
            // InitializeComponent must run first, because LoadListOfButtons reads m_btn1 and
            // m_btn2, which stay null until the designer code creates them.
            InitializeComponent();

            EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);

            // The button order in the array must match the table rows. SetButtonVisibility uses
            // the same index i for m_listOfButtons and for tlpButtons.RowStyles.
            LoadListOfButtons();
        }

        #endregion

        #region Properties
        #region IIdentifyLocationScreen

        /// <inheritdoc />
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { BaseReplyChannel = value; }
        }

        /// <inheritdoc />
        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { ListOfQuickAccessButtons = value; }
        }

        /// <inheritdoc />
        string IBaseScreen.CallingWorkflow
        {
            set { CallingWorkflow = value; }
        }

        /// <inheritdoc />
        public IIdentifyLocationScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        /// <inheritdoc />            
        public string[] ButtonKeys
        {
            set { m_buttonKeys = value; }
        }

        /// <inheritdoc />            
        public string ImagePath
        {
            set { m_imagePath = value; }
        }

        /// <inheritdoc />            
        public string ItemCode
        {
            set { m_itemCode = value; }
        }

        /// <inheritdoc />            
        public string ItemBarcode
        {
            set { m_itemBarcode = value; }
        }

        /// <inheritdoc />            
        public string Uom
        {
            set { m_uom = value; }
        }

        /// <inheritdoc />            
        public string ItemDescription
        {
            set { m_itemDescription = value; }
        }

        /// <inheritdoc />            
        public string BatchNumber
        {
            set { m_batchNumber = value; }
        }

        /// <inheritdoc />            
        public DateTime? BestBeforeDate
        {
            set { m_bestBeforeDate = value; }
        }

        /// <inheritdoc />            
        public string LocationCode
        {
            set { m_locationCode = value; }
        }

        /// <inheritdoc />            
        public double StillToPick
        {
            set { m_stillToPick = value; }
        }

        /// <inheritdoc />            
        public double TotalQuantityToPick
        {
            set { m_totalQuantityToPick = value; }
        }

        /// <inheritdoc />
        public string SSCC
        {
            set { m_sscc = value; }
        }

        /// <inheritdoc />
        public string SSCCMessageKey
        {
            set { m_ssccMessageKey = value; }
        }

        /// <inheritdoc />
        public bool IsAlternate
        {
            set { m_isAlternate = value; }
        }

        /// <inheritdoc />
        public bool IsBeasReserved
        {
            set { m_isBeasReserved = value; }
        }

        #endregion      
        #endregion

        #region Overridden Methods

        #region BaseScreen

        /// <inheritdoc />
        protected override void OnLoad(EventArgs e)
        {
            // This is set before base.OnLoad so the value is already in place while the base
            // screen loads.
            m_showErrorAsync = false;
            
            base.OnLoad(e);
            
            m_nextItemVisualizer.BatchNumberLabelText = GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_BATCH_NUMBER");
            m_nextItemVisualizer.BestBeforeDateLabelText = GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_BEST_BEFORE_DATE");
            m_nextItemVisualizer.TotalQuantityToPickLabelText = GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_TOTAL_QUANTITY");
            // A null or empty SSCCMessageKey falls back to the default SSCC label key. Otherwise
            // the given key is looked up instead.
            m_nextItemVisualizer.SSCCLabelText = string.IsNullOrEmpty(m_ssccMessageKey) ? GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_SSCC") : GetMessage(m_ssccMessageKey);
            m_nextItemVisualizer.TotalQuantityToPick = m_totalQuantityToPick;
            m_nextItemVisualizer.BatchNumber = m_batchNumber;
            m_nextItemVisualizer.BestBeforeDate = m_bestBeforeDate;
            m_nextItemVisualizer.ItemDescription = m_itemDescription;
            m_nextItemVisualizer.ItemCode = m_itemCode;
            m_nextItemVisualizer.ItemBarcode = m_itemBarcode;
            m_nextItemVisualizer.ItemUOM = m_uom;
            m_nextItemVisualizer.SSCC = m_sscc;
            m_nextItemVisualizer.IsAlternate = m_isAlternate;

            // A null or empty location code shows the localized no-location message instead of a
            // blank field.
            if (!string.IsNullOrEmpty(m_locationCode))
            {
                m_nextItemVisualizer.StorageLocation = m_locationCode;
            }
            else
            {
                m_nextItemVisualizer.StorageLocation = GetMessage("MSG_NO_PICK_LOCATION_AVAILABLE");
            }

            m_nextItemVisualizer.Quantity = m_stillToPick;
            // The label gets text only when the item is reserved. Otherwise it is set to an empty
            // string.
            m_nextItemVisualizer.BeasReservedLabel = m_isBeasReserved ? GetMessage("MSG_LBL_BEAS_RESERVED") : string.Empty;

            // Button keys are applied only here, so ButtonKeys must be set before the screen
            // loads.
            SetButtonVisibility();

            m_nextItemVisualizer.ImagePath = m_imagePath;

            // Focus goes to the location box so the Enter handling in InterceptKeyPress applies to
            // the first scanned or typed code.
            m_txtLocationCode.Focus();

        }

        /// <summary>
        /// The event handler of the buttons click event.
        /// </summary>
        /// <param name="sender">
        /// The sender of the event.
        /// </param>
        /// <param name="e">The <see cref="System.EventArgs"/> that contains the event data.</param>
        private void btn_Click(object sender, System.EventArgs e)
        {
            PrepareToSendReply();
            // Tag holds the key assigned by SetButtonVisibility, which sets it only for visible
            // buttons. Convert.ToString turns a null Tag into an empty string.
            m_replyChannel.ButtonClicked(Convert.ToString(((System.Windows.Forms.Button)sender).Tag));
        }

        /// <inheritdoc />
        protected override void Forward()
        {
            SendLocationEntered();
        }

        /// <inheritdoc />
        protected override void Back()
        {
            SendBackRequested();
        }

        /// <inheritdoc />
        public override void InterceptKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            if (m_txtLocationCode.Focused)
            {
                // Enter in the location box submits the same way as Forward. The key is marked
                // handled whether or not the submit succeeds. Other keys, and Enter while another
                // control has focus, pass through unchanged.
                if (e.KeyChar == '\r')
                {
                    SendLocationEntered();
                    e.Handled = true;
                }
            }
            // This runs for every key, including an Enter already handled above.
            base.OnKeyPress(e);
        }
        #endregion

        #endregion
        /// <summary>
        /// Sets the focus on the location code text box when clicked on the visualizer.
        /// </summary>
        /// <param name="sender">
        /// The sender of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.EventArgs"/> instance containing the event data.
        /// </param>
        private void m_nextItemVisualizer_Click(object sender, EventArgs e)
        {
            m_txtLocationCode.Focus();
        }

        /// <summary>
        /// Sends the location entered reply.
        /// </summary>
        private void SendLocationEntered()
        {
            // Input made only of whitespace counts as empty.
            if (m_txtLocationCode.Text.Trim() != "")
            {
                // ForwardValidation runs only for non-empty input. When it fails, no reply is sent
                // and the screen stays open.
                if (!ForwardValidation())
                {
                    return;
                }

                PrepareToSendReply();
                // AIM symbology identifiers added by the scanner are stripped, so the reply
                // carries only the location code itself.
                m_replyChannel.LocationEntered(BarcodeHelper.StripAimIds(m_txtLocationCode.Text));
            }
            else
            {
                // The error is shown synchronously, then focus returns to the box so the operator
                // can scan again.
                NotifyInvalidInput(GetMessage("MSG_ERROR_LOCATION_CANNOT_BE_EMPTY"), false);
                m_txtLocationCode.Focus();
            }
        }

        /// <summary>
        /// Sends the back requested reply.
        /// </summary>
        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Sets the button visibility and their tags.
        /// </summary>
        private void SetButtonVisibility()
        {
            // Key i drives button i and table row i. A null array or a missing key hides the
            // button and collapses its row to 0, and keys beyond the two buttons are ignored. For
            // example, one key gives rows of 25 and 0, so the single visible button takes all the
            // percentage space. Two keys give 25:25, which is half each.
            for (int i = 0; i < m_listOfButtons.Length; i++)
            {
                if (m_buttonKeys != null && m_buttonKeys.Length > i)
                {
                    m_listOfButtons[i].Visible = true;
                    m_listOfButtons[i].Tag = m_buttonKeys[i];
                    m_listOfButtons[i].SetHideKeyAndButtonText(this, m_buttonKeys[i]);
                    tlpButtons.RowStyles[i].Height = 25;
                }
                else
                {
                    m_listOfButtons[i].Visible = false;
                    tlpButtons.RowStyles[i].Height = 0;
                }
            }            
        }

        /// <summary>
        /// Loads the available buttons in an array.
        /// </summary>
        private void LoadListOfButtons()
        {
            // Index 0 is the top row and index 1 the second row, matching the designer layout.
            m_listOfButtons = new Button[2];
            m_listOfButtons[0] = m_btn1;
            m_listOfButtons[1] = m_btn2;
        }
    }
}
