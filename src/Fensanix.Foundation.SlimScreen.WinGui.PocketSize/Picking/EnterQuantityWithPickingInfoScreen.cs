/*
 * Screen on which a picker enters or scans the quantity taken for one item. The host sets its data
 * through write-only properties, and OnLoad copies those values into the quantity provider, the
 * next-item visualizer and the optional info, default-quantity and maximum labels. While the
 * quantity control lacks focus, keystrokes collect in a scan buffer (key-down adds the GS
 * separator) until Return passes it to ScreenHelper.ScannedQuantityToIncrement. That result
 * increments, sets or rejects the quantity and may move forward. Forward checks the zero and
 * maximum rules and then sends the quantity on the reply channel, while Back sends BackRequested;
 * both replies call PrepareToSendReply first.
 */
using System;
using System.Windows.Forms;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Picking;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    public partial class EnterQuantityWithPickingInfoScreen : BaseScreen, IEnterQuantityWithPickingInfoScreen, IBaseScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Receives the screen's result; Forward and Back call it directly, so the host has to set
        /// ReplyChannel before the user can press either button.
        /// </summary>
        private IEnterQuantityWithPickingInfoScreenReply m_replyChannel;
        private double m_initialQuantity;
        /// <summary>
        /// Above zero, this shows the clickable maximum labels on load. In SendQuantityEntered, -1
        /// turns off the exceed check, while any other value, including zero, is enforced: with a
        /// maximum of 0, any quantity above 0 counts as exceeding it.
        /// </summary>
        private double m_maximumQuantity;
        private string m_uom;
        private string m_innerUom;
        private double m_innerQuantity;
        private string m_totalQuantityToPickMessageKey;
        private string m_itemDescription;
        private string m_itemCode;
        private string m_itemBarcode;
        private string m_batchNumber;
        private Nullable<DateTime> m_bestBeforeDate;
        private string m_locationCode;
        private double m_stillToPick;
        private double m_totalQuantityToPick;
        private int m_numberOfDigitsAfterDecimal;
        private string m_imagePath;
        private bool m_allowZero;
        private TordeniaItemGS1MeasureType m_gs1WeightAI;
        private bool m_hidePickingLocation;
        /// <summary>
        /// When set, the visualizer shows this value as the quantity and m_stillToPick as the
        /// total; when null, it shows m_stillToPick alone.
        /// </summary>
        private Nullable<double> m_qtyEntered;
        private string m_uomToDisplayOnQtyProvider;
        /// <summary>
        /// Passed to the scan evaluation together with the item barcode, batch and best-before
        /// date; OnLoad replaces null with an empty dictionary so the scan helper always gets an
        /// instance.
        /// </summary>
        private TordeniaDictionary<string, double> m_barcodesAndUomQuantities;
        private string m_infoMessageKey;
        private string m_infoValue;
        private string m_sscc;
        private bool m_isAlternate;
        private Nullable<double> m_defaultQuantity;
        private string m_defaultQuantityMessageKey;
        /// <summary>
        /// Read only after base.OnLoad, so focus on the quantity control is the last focus change
        /// made while loading.
        /// </summary>
        private bool m_setFocusToQuantityControl;

        /// <summary>
        /// The explicit IBaseScreen setters forward to the base screen, so the host can configure
        /// it through the interface without a cast.
        /// </summary>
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
        
        /// <summary>
        /// Only the Forward and Back toolbar buttons are enabled; they map to the Forward and Back
        /// overrides below.
        /// </summary>
        public EnterQuantityWithPickingInfoScreen()
        {
            InitializeComponent();
            EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);
        }

        public IEnterQuantityWithPickingInfoScreenReply ReplyChannel
        {
            set
            {
                m_replyChannel = value;
            }
        }

        public int NumberOfDigitsAfterDecimal
        {
            set
            {
                m_numberOfDigitsAfterDecimal = value;
            }
        }

        public double InitialQuantity
        {
            set
            {
                m_initialQuantity = value;
            }
        }

        public double MaximumQuantity
        {
            set
            {
                m_maximumQuantity = value;
            }
        }

        public string UOM
        {
            set
            {
                m_uom = value;
            }
        }
         
        public string ItemCode
        {
            set
            {
                m_itemCode = value;
            }
        }

        public string InnerUOM
        {
            set
            {
                m_innerUom = value;
            }
        }

        public double InnerQuantity
        {
            set
            {
                m_innerQuantity = value;
            }
        }

        public string ItemDescription
        {
            set
            {
                m_itemDescription = value;
            }
        }

        public string BatchNumber
        {
            set
            {
                m_batchNumber = value;
            }
        }

        public Nullable<DateTime> BestBeforeDate
        {
            set
            {
                m_bestBeforeDate = value;
            }
        }
        
        public string LocationCode
        {
            set
            {
                m_locationCode = value;
            }
        }

        public double StillToPick
        {
            set
            {
                m_stillToPick = value;
            }
        }

        public double TotalQuantityToPick
        {
            set
            {
                m_totalQuantityToPick = value;
            }
        }
        
        public string TotalQuantityToPickMessageKey
        {
            set
            {
                m_totalQuantityToPickMessageKey = value;
            }
        }

        public string ItemBarcode
        {
            set
            {
                m_itemBarcode = value;
            }
        }

        public string SSCC
        {
            set
            {
                m_sscc = value;
            }
        }

        public bool IsAlternate
        {
            set
            {
                m_isAlternate = value;
            }
        }

        public string ImagePath
        {
            set
            {
                m_imagePath = value;
            }
        }

        public bool AllowZero
        {
            set { m_allowZero = value; }
        }

        public string UomToDisplayOnQtyProvider
        {
            set
            {
                m_uomToDisplayOnQtyProvider = value;
            }
        }

        public bool HidePickingLocation
        {
            set
            {
                m_hidePickingLocation = value;
            }
        }

        public TordeniaItemGS1MeasureType GS1WeightAI
        {
            set
            {
                m_gs1WeightAI = value;
            }
        }

        public Nullable<double> QtyEntered
        {
            set
            {
                m_qtyEntered = value;
            }
        }

        public TordeniaDictionary<string, double> BarcodesAndUomQuantities
        {
            set
            {
                m_barcodesAndUomQuantities = value;
            }
        }

        public string InfoMessageKey
        {
            set
            {
                m_infoMessageKey = value;
            }
        }

        public string InfoValue
        {
            set
            {
                m_infoValue = value;
            }
        }

        public Nullable<double> DefaultQuantity
        {
            set
            {
                m_defaultQuantity = value;
            }
        }

        public string DefaultQuantityMessageKey
        {
            set
            {
                m_defaultQuantityMessageKey = value;
            }
        }

        public bool SetFocusToQuantityControl
        {
            set
            {
                m_setFocusToQuantityControl = value;
            }
        }

        /// <summary>
        /// Accumulates scanner keystrokes between two Return keys; ValueScanned empties it after
        /// each evaluation, so every scan is evaluated on its own.
        /// </summary>
        private string m_gs1DataValue = "";

        /// <summary>
        /// Every setter must run before the form loads, because this method only reads the fields
        /// once, and later property changes do not reach the controls.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Nullcheck: in unexpected edge cases the member variable is null although it should be set by the host.
            if (m_barcodesAndUomQuantities is null)
            {
                m_barcodesAndUomQuantities = new TordeniaDictionary<string, double>();
            }

            // Seeds the quantity provider with the initial value, the decimal precision and the
            // maximum before the UOM is assigned.
            m_qpQuantity.SetCurrentQuantity(m_initialQuantity, m_numberOfDigitsAfterDecimal, m_maximumQuantity);
            // Nullcheck: in unexpected edge cases the member variable is null although it should be set by the host.
            if (m_barcodesAndUomQuantities is null)
            {
                m_barcodesAndUomQuantities = new TordeniaDictionary<string, double>();
            }

            // An explicit display UOM replaces the item UOM, and the inner UOM and inner quantity
            // are then left at their designer values of null and 0.
            if (!String.IsNullOrEmpty(m_uomToDisplayOnQtyProvider))
            {
                m_qpQuantity.UOM = m_uomToDisplayOnQtyProvider;
            }
            else
            {
                m_qpQuantity.UOM = m_uom;
                m_qpQuantity.InnerUOM = m_innerUom;
                m_qpQuantity.InnerQuantity = m_innerQuantity;
            }

            // The info label pair appears only when a message key is given; the value text is
            // shown as it was received, without lookup.
            if (!string.IsNullOrEmpty(m_infoMessageKey))
            {
                m_lblInfo.Text = GetMessage(m_infoMessageKey);
                m_lblInfoValue.Text = m_infoValue;
                m_lblInfo.Visible = true;
                m_lblInfoValue.Visible = true;
            }
            else
            {
                m_lblInfo.Visible = false;
                m_lblInfoValue.Visible = false;
            }

            // The default-quantity caption falls back to MSG_LBL_DEFAULT_QUANTITY when no key is
            // given. The value label is formatted with the item UOM and can be clicked to apply
            // it.
            if (m_defaultQuantity.HasValue)
            {
                m_lblDefaultQuantityLBL.Text = 
                    GetMessage(String.IsNullOrEmpty(m_defaultQuantityMessageKey) ? "MSG_LBL_DEFAULT_QUANTITY" : m_defaultQuantityMessageKey);
                m_lblDefaultQuantity.Text = FormattingHelper.BuildQuantity(m_defaultQuantity.Value, m_uom);
                m_lblDefaultQuantity.Visible = true;
                m_lblDefaultQuantityLBL.Visible = true;
            }
            else
            {
                m_lblDefaultQuantity.Visible = false;
                m_lblDefaultQuantityLBL.Visible = false;
            }

            m_qpQuantity.AllowZero = m_allowZero;

            // Focus briefly goes to the visualizer; it is moved again to m_rbnDummy and possibly
            // to the quantity control further down.
            m_nextItemVisualizer.Focus();
            m_nextItemVisualizer.BatchNumberLabelText = GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_BATCH_NUMBER");
            m_nextItemVisualizer.BestBeforeDateLabelText = GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_BEST_BEFORE_DATE");
            m_nextItemVisualizer.TotalQuantityToPickLabelText = GetMessage(String.IsNullOrEmpty(m_totalQuantityToPickMessageKey) ?
                "MSG_LBL_NEXT_ITEM_VISUALIZER_TOTAL_QUANTITY" :
                m_totalQuantityToPickMessageKey);
            m_nextItemVisualizer.SSCCLabelText = GetMessage("MSG_LBL_NEXT_ITEM_VISUALIZER_SSCC");
            m_nextItemVisualizer.TotalQuantityToPick = m_totalQuantityToPick;
            m_nextItemVisualizer.BatchNumber = m_batchNumber;
            m_nextItemVisualizer.BestBeforeDate = m_bestBeforeDate;
            // An empty location code is replaced by a localized "no pick location" message rather
            // than left blank.
            if (!String.IsNullOrEmpty(m_locationCode))
            {
                m_nextItemVisualizer.StorageLocation = m_locationCode;
            }
            else
            {
                m_nextItemVisualizer.StorageLocation = GetMessage("MSG_NO_PICK_LOCATION_AVAILABLE");
            }
            m_nextItemVisualizer.HidePickingLocation = m_hidePickingLocation;
            // Example: with m_qtyEntered 3 and m_stillToPick 10, Quantity shows 3 and
            // QuantityTotal shows 10; with m_qtyEntered null, Quantity shows 10 and QuantityTotal
            // is null.
            m_nextItemVisualizer.Quantity = m_qtyEntered.HasValue ? m_qtyEntered.Value : m_stillToPick;
            m_nextItemVisualizer.QuantityTotal = m_qtyEntered.HasValue ? m_stillToPick : null;
            m_nextItemVisualizer.ItemUOM = m_uom;
            m_nextItemVisualizer.ItemDescription = m_itemDescription;
            m_nextItemVisualizer.ItemBarcode = m_itemBarcode;
            m_nextItemVisualizer.ItemCode = m_itemCode;
            m_nextItemVisualizer.SSCC = m_sscc;
            m_nextItemVisualizer.IsAlternate = m_isAlternate;
            m_nextItemVisualizer.ImagePath = m_imagePath;
            m_nextItemVisualizer.BeasReservedLabel = string.Empty;

            // Both zero and -1 hide the maximum labels, so the click shortcut on the value label
            // is available only for a positive maximum.
            if (m_maximumQuantity > 0)
            {
                m_lblMaxQty.Visible = true;
                m_lblMaxQuantityToProduce.Visible = true;
                m_lblMaxQty.Text = GetMessage("MSG_LBL_MAXIMUM_QUANTITY");
                m_lblMaxQuantityToProduce.Text = FormattingHelper.BuildQuantity(m_maximumQuantity, m_uom);
            }
            else
            {
                m_lblMaxQty.Visible = false;
                m_lblMaxQuantityToProduce.Visible = false;
            }
            // fixes losing focus
            m_rbnDummy.Select();

            // The base load runs before SetFocus, so the requested focus on the quantity control
            // wins over the dummy selection above.
            base.OnLoad(e);
            SetFocus();
        }

        protected override void Forward()
        {
            SendQuantityEntered();
        }

        protected override void Back()
        {
            SendBackRequested();
        }
        
        /// <summary>
        /// Keys typed into the focused quantity control are not buffered, so manual entry does not
        /// feed the scan parser; any other key goes to m_gs1DataValue until Return triggers
        /// evaluation.
        /// </summary>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            if (!m_qpQuantity.Focused)
            {
                if (e.KeyChar == (char)Keys.Return)
                {
                    ValueScanned();
                    //clear the buffer
                    m_gs1DataValue = "";
                }
                else
                {
                    m_gs1DataValue += e.KeyChar;
                }
            }
        }

        // The GS (group separator) character of GS1 barcodes sent by the scanner
        // can only be caught on key down, so it is added to the buffer here.
        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // The base handler runs first; a GS key is then appended to the scan buffer and marked
            // handled.
            base.InterceptKeyDown(e);
            if (IsGSSymbol(e.KeyValue, e.KeyCode))
            {
                m_gs1DataValue += GS1Helper.GS;
                e.Handled = true;
            }
        }

        private void SetFocus()
        {
            if (m_setFocusToQuantityControl)
            {
                m_qpQuantity.Focus();
            }
        }

        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// The zero check is skipped when AllowZero is set. Example: with a maximum of 5 and 7
        /// entered, the error is shown and a back request is sent instead of the quantity; with a
        /// maximum of -1, any quantity continues on to ForwardValidation.
        /// </summary>
        private void SendQuantityEntered()
        {
            if (!m_allowZero && m_qpQuantity.CurrentQuantity == 0)
            {
                DisplayMessage("MSG_ERROR_ENTER_QUANTITY");
                return;
            }

            if (m_qpQuantity.CurrentQuantity > m_maximumQuantity && m_maximumQuantity != -1)
            {
                DisplayMessage("MSG_ERROR_MAXIMUM_QUANTITY_EXCEEDED");
                SendBackRequested();
            }
            else
            {
                // A failed base validation leaves the screen open without any reply being sent.
                if (!ForwardValidation())
                {
                    return;
                }

                PrepareToSendReply();

                // Sends both the entered quantity and the provider's conversion to the inventory
                // UOM, so the receiver does not need to convert.
                m_replyChannel.QuantityEntered(m_qpQuantity.CurrentQuantity, m_qpQuantity.CurrentQuantityByInventoryUOM);
            }
        }

        /// <summary>
        /// The helper receives the buffered scan and the item context, and returns either an error
        /// message or a quantity to add or set, plus whether to go forward.
        /// </summary>
        private void ValueScanned()
        {
            var result = ScreenHelper.ScannedQuantityToIncrement(m_gs1DataValue,
                m_forceGS1_128,
                m_gs1WeightAI,
                m_barcodeController,
                m_itemBarcode,
                m_barcodesAndUomQuantities,
                m_batchNumber,
                m_bestBeforeDate);

            // Data capture error, input is not processed, visualizing error message
            if (!String.IsNullOrEmpty(result.ErrorMessage))
            {
                // On an error, the quantity is left unchanged and the screen does not move
                // forward.
                DisplayMessage(result.ErrorMessage);
            }
            else
            {
                // Barcode found in datamatrix, increment scanned value to the quantity provider.
                if (result.QuantityToIncrement != null)
                {
                    // A failed increment shows the maximum-exceeded error and cancels the forward
                    // move, so an over-limit scan never submits on its own.
                    if (!m_qpQuantity.TryIncrementCurrentQuantityFloor(result.QuantityToIncrement.Value))
                    {
                        DisplayMessage("MSG_ERROR_MAXIMUM_QUANTITY_EXCEEDED");
                        result.GoForward = false;
                    }
                }

                // GS1-128 without weight value, set the scanned value to the quantity provider
                if (result.QuantityToSet != null)
                {
                    // Passes -1 as the maximum instead of m_maximumQuantity; this is the same
                    // value SendQuantityEntered treats as no limit.
                    m_qpQuantity.SetCurrentQuantity(result.QuantityToSet.Value, m_numberOfDigitsAfterDecimal, -1);
                }

                // Going forward runs SendQuantityEntered, so the zero and maximum rules still
                // apply to scanned quantities.
                if (result.GoForward)
                    Forward();
            }

            // Runs on both the error path and the success path, so the next scan starts from an
            // empty buffer and focus returns to the hidden dummy control.
            m_gs1DataValue = "";
            m_rbnDummy.Select();
        }

        private void DisplayMessage(string messageKey)
        {
            string msg = GetMessage(messageKey);
            NotifyInvalidInput(msg);
        }

        /// <summary>
        /// Clicking the maximum value fills the quantity with the maximum; the guard matches
        /// OnLoad, where this label is visible only for a positive maximum.
        /// </summary>
        private void m_lblMaxQuantityToProduce_Click(object sender, EventArgs e)
        {
            if (m_maximumQuantity > 0)
            {
                m_qpQuantity.SetCurrentQuantity(m_maximumQuantity, m_numberOfDigitsAfterDecimal, m_maximumQuantity);
            }
        }

        private void m_lblDefaultQuantity_Click(object sender, EventArgs e)
        {
            // GetValueOrDefault turns a missing default into 0, so a click on a hidden or
            // non-positive default does nothing.
            if (m_defaultQuantity.GetValueOrDefault() > 0)
            {
                m_qpQuantity.SetCurrentQuantity(m_defaultQuantity.Value, m_numberOfDigitsAfterDecimal, m_maximumQuantity);
            }
        }

    }
}
