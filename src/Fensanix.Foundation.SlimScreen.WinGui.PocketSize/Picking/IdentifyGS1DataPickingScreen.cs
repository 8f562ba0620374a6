using System;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Picking;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    /// <summary>
    /// Represents the IdentifyGS1DataPickingScreen in the picking process.
    /// </summary>
    public partial class IdentifyGS1DataPickingScreen : BarcodeBaseScreen, IIdentifyGS1DataPickingScreen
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
        private IIdentifyGS1DataPickingScreenReply m_replyChannel;

        /// <summary>
        /// The allowed keys for hide key and button.
        /// </summary>
        private string[] m_allowedButtons;

        /// <summary>
        /// The list of available buttons.
        /// </summary>
        private Button[] m_listOfButtons;

        /// <summary>
        /// The gs1 data object.
        /// </summary>
        private GS1Data m_gs1DataObject;

        /// <summary>
        /// The next snapshot item code.
        /// </summary>
        private string m_itemCode;

        /// <summary>
        /// The next snapshot item description.
        /// </summary>
        private string m_itemDescription;

        /// <summary>
        /// The next snapshot item barcode.
        /// </summary>
        private string m_itemBarcode;

        /// <summary>
        /// The next snapshot item UOM.
        /// </summary>
        private string m_uom;

        /// <summary>
        /// The next snapshot item batch number.
        /// </summary>
        private string m_batchNumber;

        /// <summary>
        /// The next snapshot item best before date.
        /// </summary>
        private DateTime? m_bestBeforeDate;

        /// <summary>
        /// The next snapshot item location bin code.
        /// </summary>
        private string m_locationCode;

        /// <summary>
        /// The next snapshot item still to pick.
        /// </summary>
        private double m_stillToPick;

        /// <summary>
        /// The next snapshot item total quantity to pick.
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

        /// <summary>
        /// Indicates whether the suggested pick location is alternate (suggested in place of specific location) or not.
        /// </summary>
        private bool m_isAlternate;

        /// <summary>
        /// The TableLayoutPanel for buttons.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpButtons;

        /// <summary>
        /// The second button.
        /// </summary>
        [ControlCustomization("btn2", isWidthCustomizable: false)]
        private Button m_btn2;

        /// <summary>
        /// The first button.
        /// </summary>
        [ControlCustomization("btn1", isWidthCustomizable: false)]
        private Button m_btn1;

        /// <summary>
        /// The visualizer of the picking item status.
        /// </summary>
        private NextItemStatusVisualizer m_nextItemVisualizer;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="IdentifyGS1DataPickingScreen"/> class.
        /// </summary>
        public IdentifyGS1DataPickingScreen()
        {
            // This must run before LoadListOfButtons, which reads the buttons created here.
            InitializeComponent();

            EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);

            // The array order set here must match the table rows, because SetButtonVisibility
            // indexes both with the same i.
            LoadListOfButtons();
        }

        #endregion

        #region Properties
        #region IIdentifyGS1DataPickingScreen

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
        public IIdentifyGS1DataPickingScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        /// <inheritdoc />            
        public string[] AllowedButtons
        {
            set { m_allowedButtons = value; }
        }

        /// <inheritdoc />            
        public GS1Data GS1DataObject
        {
            set { m_gs1DataObject = value; }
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
        public bool IsAlternate
        {
            set { m_isAlternate = value; }
        }

        /// <inheritdoc />
        public bool IsBeasReserved
        {
            set { m_isBeasReserved = value; }
        }

        /// <inheritdoc />            
        public string ImagePath
        {
            set { m_imagePath = value; }
        }

        #endregion
        #endregion

        #region Methods

        #region ConfirmVisualizer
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
            m_replyChannel.ButtonClicked(Convert.ToString(((System.Windows.Forms.Button)sender).Tag));
        }

        #endregion
        #endregion

        #region Overridden Methods

        #region BaseScreen 

        /// <inheritdoc />
        protected override void OnLoad(EventArgs e)
        {
            // A new container carrying the preset GS1 data is built on every load. It is assigned
            // before base.OnLoad so the base barcode screen loads with this container.
            m_barcodeContainer = new BarcodeContainer();
            m_barcodeContainer.GS1DataObject = m_gs1DataObject;
            BarcodeContainerObject = m_barcodeContainer;
            
            base.OnLoad(e);
            
            // AllowedButtons must be set before the screen loads, because keys are applied only
            // here.
            SetButtonVisibility();

            m_nextItemVisualizer.BatchNumberLabelText = GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_BATCH_NUMBER");
            m_nextItemVisualizer.BestBeforeDateLabelText = GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_BEST_BEFORE_DATE");
            m_nextItemVisualizer.TotalQuantityToPickLabelText = GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_TOTAL_QUANTITY");
            // This screen always uses the default SSCC label key and has no message-key override.
            m_nextItemVisualizer.SSCCLabelText = GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_SSCC");
            m_nextItemVisualizer.TotalQuantityToPick = m_totalQuantityToPick;
            m_nextItemVisualizer.BatchNumber = m_batchNumber;
            m_nextItemVisualizer.BestBeforeDate = m_bestBeforeDate;
            m_nextItemVisualizer.ItemDescription = m_itemDescription;
            m_nextItemVisualizer.ItemCode = m_itemCode;
            m_nextItemVisualizer.ItemBarcode = m_itemBarcode;
            m_nextItemVisualizer.ItemUOM = m_uom;
            m_nextItemVisualizer.SSCC = m_sscc;
            m_nextItemVisualizer.IsAlternate = m_isAlternate;
            m_nextItemVisualizer.ImagePath = m_imagePath;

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
        }

        /// <inheritdoc />
        protected override void Forward()
        {
            SendGS1DataEntered();
        }

        /// <inheritdoc />
        protected override void Back()
        {
            SendBackRequested();
        }

        /// <inheritdoc />
        protected override void BarCodeScanned()
        {
            // A scan submits straight away and takes the same path as Forward.
            SendGS1DataEntered();
        }
        #endregion
        #endregion

        /// <summary>
        /// Sets the focus on the barcode text box when clicked on the visualizer.
        /// </summary>
        /// <param name="sender">
        /// The sender of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.EventArgs"/> instance containing the event data.
        /// </param>
        private void m_nextItemVisualizer_Click(object sender, EventArgs e)
        {
            // Focusing the box and selecting its text lets the next scan or typed entry replace
            // the current content.
            m_txtBarCode.Focus();
            m_txtBarCode.SelectAll();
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
        /// Sends the data entered reply.
        /// </summary>
        private void SendGS1DataEntered()
        {
            // Unlike the location screen, there is no empty-input check here; ForwardValidation
            // alone decides. When it fails, nothing is sent.
            if (!ForwardValidation())
            {
                return;
            }

            // The property is read before PrepareToSendReply, so the reply carries the container
            // returned at that point.
            BarcodeContainer barcodeContainer = BarcodeContainerObject;
            PrepareToSendReply();
            m_replyChannel.DataEntered(barcodeContainer);
        }

        /// <summary>
        /// Sets the button visibility and their tags.
        /// </summary>
        private void SetButtonVisibility()
        {
            for (int i = 0; i < m_listOfButtons.Length; i++)
            {
                // This uses the same index mapping as the location screen, but visible rows get
                // 50. Only the ratio between percentage rows matters. For example, one key gives
                // 50 and 0, so that button takes all the space, and two keys give 50:50, half
                // each. Keys beyond two are ignored, and a null array hides both buttons.
                if (m_allowedButtons != null && m_allowedButtons.Length > i)
                {
                    m_listOfButtons[i].Visible = true;
                    m_listOfButtons[i].Tag = m_allowedButtons[i];
                    m_listOfButtons[i].SetHideKeyAndButtonText(this, m_allowedButtons[i]);
                    tlpButtons.RowStyles[i].Height = 50;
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
            // Index 0 is row 0 and index 1 is row 1, regardless of the order in which the designer
            // adds the buttons to the table.
            m_listOfButtons = new Button[2];
            m_listOfButtons[0] = m_btn1;
            m_listOfButtons[1] = m_btn2;
        }
    }
}
