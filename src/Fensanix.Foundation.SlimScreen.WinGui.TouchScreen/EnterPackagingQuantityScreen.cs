/*
 * Lets the user enter packaging quantities for one item in one of two modes, chosen by
 * IsForEnteringDefaultPackagingQuantity: defining how many inner units each packaging type holds,
 * or counting how many of each packaging type are present. The caller assigns the setters before
 * the screen loads. OnLoad then builds one QuantityProvider per packaging type inside a scrollable
 * panel, tags each provider with its PackagingTypeInfo, and fills the item info view. Key presses
 * typed while no provider has focus are collected as scanner input, and on Enter they either bump
 * or overwrite provider values. Forward writes the entered values back into the tagged
 * PackagingTypeInfo objects, validates them and passes them to the reply channel.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.GS1;
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects;
using Fensanix.Foundation.SlimScreen.WinGui;
using Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;
using Button = Fensanix.Foundation.WinGui.TouchScreen.Button;
using Panel = Fensanix.Foundation.WinGui.Panel;
using TransparentStyledLabel = Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen {
  public class EnterPackagingQuantityScreen : BaseScreen, IEnterPackagingQuantityScreen {

    private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private IEnterPackagingQuantityScreenReply m_replyChannel;
    private string m_uom;
    private string m_maximumUom;
    private string m_itemCode;
    private string m_itemDescription;
    private string m_itemBarcode;
    private Collection<PackagingTypeInfo> m_listOfPackagingTypeInfos;
    private string m_additionalInfo;
    private Collection<QuantityProvider> m_listOfQuantityProviders;
    private bool m_isForEnteringDefaultPackagingQuantity;
    private string m_docNum;
    private double m_stillToQuantity;
    private string m_sscc;
    private string m_messageKeyStillQuantity;
    private string m_messageKeyBatchnumber;
    private string m_messageKeyBestBeforeDate;
    private string m_messageKeySSCC;
    private string m_batchnumber;
    private DateTime? m_bestBeforeDate;
    private bool m_allowZero;
    private double m_maximumQuantity;
    private bool m_setFocusToQuantityControl;
    /// <summary>
    /// Buffer for characters typed while no quantity provider has focus; it holds one scan until a
    /// carriage return ends it, and it is emptied after each scan.
    /// </summary>
    private string m_gs1DataValue = "";
    private int m_scrollStep = 20;
    /// <summary>
    /// Resting Y position of the quantities panel, the same as the panel's initial location set in
    /// InitializeComponent, so scrolling up never moves the panel above this line.
    /// </summary>
    private int m_top = 82;

    /// <summary>
    /// Layout sizes used when stacking providers (and, in default-packaging mode, their labels) in
    /// the panel. The panel height is computed from these values, and the down-scroll limit depends
    /// on that height.
    /// </summary>
    private int m_quantityProviderHeight = 132;
    private int m_quantityProviderSpacing = 10;
    private int m_labelHeight = 32;

    /// <summary>
    /// These setters only store values. OnLoad builds the panel and the info view from them, so
    /// they must be assigned before the screen loads.
    /// </summary>
    public IEnterPackagingQuantityScreenReply ReplyChannel {
      set { m_replyChannel = value; }
    }

    public string AdditionalInfo {
      set { m_additionalInfo = value; }
    }

    public string UOM {
      set { m_uom = value; }
    }

    public string MaximumUOM {
      set { m_maximumUom = value; }
    }

    public string ItemDescription {
      set { m_itemDescription = value; }
    }

    public string ItemCode {
      set { m_itemCode = value; }
    }

    public string ItemBarcode {
      set { m_itemBarcode = value; }
    }

    public bool IsForEnteringDefaultPackagingQuantity {
      set { m_isForEnteringDefaultPackagingQuantity = value; }
    }

    public Collection<PackagingTypeInfo> ListOfPackagingTypeInfos {
      set { m_listOfPackagingTypeInfos = value; }
    }

    public string DocNum {
      set { m_docNum = value; }
    }

    public string BatchNumber {
      set { m_batchnumber = value; }
    }

    public DateTime? BestBeforeDate {
      set { m_bestBeforeDate = value; }
    }

    public double StillToQuantity {
      set { m_stillToQuantity = value; }
    }

    public string SSCC {
      set { m_sscc = value; }
    }

    public string MessageKeyStillQuantity {
      set { m_messageKeyStillQuantity = value; }
    }

    public string MessageKeyBatchnumber {
      set { m_messageKeyBatchnumber = value; }
    }

    public string MessageKeySSCC {
      set { m_messageKeySSCC = value; }
    }

    public string MessageKeyBestBeforeDate {
      set { m_messageKeyBestBeforeDate = value; }
    }

    public bool AllowZero {
      set { m_allowZero = value; }
    }

    public double MaximumQuantity {
      set { m_maximumQuantity = value; }
    }

    #region IBaseScreen explicit interface implementation

    /// <summary>
    /// Explicit interface members forward straight to the base screen's settable properties.
    /// </summary>
    IBaseScreenReply IBaseScreen.BaseReplyChannel { set { base.BaseReplyChannel = value; } }

    TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons { set { base.ListOfQuickAccessButtons = value; } }

    string IBaseScreen.CallingWorkflow { set { base.CallingWorkflow = value; } }

    #endregion

    /// <summary>
    /// The Back and Forward toolbar buttons enabled here lead to the Back and Forward overrides
    /// below.
    /// </summary>
    public EnterPackagingQuantityScreen() {
      InitializeComponent();
      EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Keyboard | ToolBarButtons.Forward);
    }

    /// <summary>
    /// FillPanelQuantities must run before SetFocus, because SetFocus reads the provider list it
    /// builds. The panel is sent to the back so the item info view, which overlaps it, can cover it
    /// when shown.
    /// </summary>
    protected override void OnLoad(EventArgs e) {
      base.OnLoad(e);
      m_pnlQuantities.SendToBack();
      FillPanelQuantities();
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
      m_itemInfoVisualizer.AdditionalInfo = m_additionalInfo;
      if (m_messageKeyBatchnumber != null) {
        m_itemInfoVisualizer.MessageBatchnumber = GetMessage(m_messageKeyBatchnumber);
      }

      if (m_messageKeyBestBeforeDate != null) {
        m_itemInfoVisualizer.MessageBestBeforeDate = GetMessage(m_messageKeyBestBeforeDate);
      }

      if (m_messageKeyStillQuantity != null) {
        m_itemInfoVisualizer.MessageQuantity = GetMessage(m_messageKeyStillQuantity);
      }

      if (m_messageKeySSCC != null) {
        m_itemInfoVisualizer.MessageSSCC = GetMessage(m_messageKeySSCC);
      }

      // The info button shows the maximum only when a positive maximum is set. Zero or less means
      // no limit, which matches the check in SendQuantityEntered.
      if (m_maximumQuantity > 0) {
        m_btnInfo.Text =
            string.Format("{0}: {1}", GetMessage("MSG_LBL_MAXIMUM_QUANTITY"),
                          FormattingHelper.BuildQuantity(m_maximumQuantity, m_maximumUom, false));
      } else {
        m_btnInfo.Text = "";
      }

      // The panel gets focus first. SetFocus may then move focus into the first provider, and that
      // decides whether typed characters go to the provider or into the scan buffer.
      m_pnlQuantities.Focus();
      SetFocus();
    }

    /// <summary>
    /// Picks the reply that matches the mode the panel was built in, so each reply reads the
    /// providers in the layout it expects.
    /// </summary>
    protected override void Forward() {
      if (m_isForEnteringDefaultPackagingQuantity) {
        SendPackQuantitiesEntered();
      } else {
        SendQuantityEntered();
      }

    }

    protected override void Back() {
      SendBackRequested();
    }

    #region Event Handlers
    /// <summary>
    /// Moves the panel down by one step, stopping at m_top. For example, at Y=72 the result 92
    /// would exceed 82, so the panel is placed at 82.
    /// </summary>
    private void m_btnUp_Click(object sender, EventArgs e) {
      m_pnlQuantities.Location = new Point(0, (m_pnlQuantities.Location.Y + m_scrollStep > m_top)
                                                ? m_top
                                                : m_pnlQuantities.Location.Y + m_scrollStep);
    }

    /// <summary>
    /// Moves the panel up by one step unless that would push its bottom above the visible area. The
    /// limit is -(panel height - (screen height - m_top)). With a panel 852 high and a screen 708
    /// high the limit is -226, so from Y=-220 the step to -240 is refused and the panel stays at
    /// -220 rather than moving part of a step.
    /// </summary>
    private void m_btnDown_Click(object sender, EventArgs e) {
      m_pnlQuantities.Location =
          new Point(0, (m_pnlQuantities.Location.Y - m_scrollStep < -(m_pnlQuantities.Size.Height - (Height - m_top)))
                           ? m_pnlQuantities.Location.Y
                           : m_pnlQuantities.Location.Y - m_scrollStep);
    }

    /// <summary>
    /// Toggles the overlapping item info view. The view's own Click is wired to this handler too,
    /// so tapping the view hides it again.
    /// </summary>
    private void m_btnInfo_Click(object sender, EventArgs e) {
      m_itemInfoVisualizer.Visible = !m_itemInfoVisualizer.Visible;
      m_pnlQuantities.Focus();
    }
    #endregion

    #region Overrides of BaseScreen
    /// <summary>
    /// Scanner input arrives as key presses ending in a carriage return. Presses are buffered only
    /// while no provider has focus, so typing into a provider is never taken as a scan.
    /// </summary>
    public override void InterceptKeyPress(KeyPressEventArgs e) {
      if (!IsQuantityProviderFocused()) {
        if (e.KeyChar == '\r') {
          ValueScanned();
          m_gs1DataValue = "";
          return;
        }
        m_gs1DataValue += e.KeyChar.ToString();
      }
    }

    #endregion

    #region Private

    /// <summary>
    /// Read by SetFocus. When true, the first provider takes focus even if the item has barcode,
    /// batch or best-before data.
    /// </summary>
    public bool SetFocusToQuantityControl {
      set { m_setFocusToQuantityControl = value; }
    }

    private void FillPanelQuantities() {
      if (m_isForEnteringDefaultPackagingQuantity) {
        FillPanelQuantitiesForDefaultPackagingType();
      } else {
        FillPanelQuantitiesForEnteringQuantity();
      }
    }

    /// <summary>
    /// Builds one label and one provider per packaging type whose ShowOnScreen is set; the panel
    /// height counts only those. Each provider asks how many of the previous unit fit into this
    /// packaging type. Hidden entries still advance innerUOM and prevQuantity, so the next visible
    /// label refers to them. Example: box Quantity 12 and pallet Quantity 480 on a piece item give
    /// 12/1 = 12 pieces per box, then prevQuantity 12 and 480/12 = 40 boxes per pallet.
    /// </summary>
    private void FillPanelQuantitiesForDefaultPackagingType() {
      m_listOfQuantityProviders = new Collection<QuantityProvider>();
      m_pnlQuantities.Controls.Clear();
      string innerUOM = m_uom;
      double prevQuantity = 1.0;
      if (m_listOfPackagingTypeInfos != null) {
        int numberOfPackaging = 0;
        foreach (var packagingTypeInfo in m_listOfPackagingTypeInfos) {
          if (packagingTypeInfo.ShowOnScreen) {
            numberOfPackaging++;
          }
        }
        int counter = 1;
        int y = 5; // Offset (top margin)
        m_pnlQuantities.Size = new Size(m_pnlQuantities.Size.Width,
                                        (m_quantityProviderHeight + m_quantityProviderSpacing + m_labelHeight) *
                                        numberOfPackaging);
        foreach (var pti in m_listOfPackagingTypeInfos) {
          if (pti.ShowOnScreen) {
            var transparentStyledLabel = new TransparentStyledLabel {
                                                                      Anchor =
                                                                          (AnchorStyles.Top | AnchorStyles.Left) |
                                                                          AnchorStyles.Right,
                                                                      LocalizationKey = null,
                                                                      Location = new Point(0, y),
                                                                      Name = "transparentStyledLabel" + counter,
                                                                      Size =
                                                                          new Size(m_pnlQuantities.Size.Width,
                                                                                   m_labelHeight),
                                                                      Style = TransparentLabelStyle.Tiny,
                                                                      TabIndex = counter*2,
                                                                      Text =
                                                                          GetMessage("MSG_FILL_IN_NUMBER_OF_PACKAGING_TYPE_IN_PACKAGING_TYPE", innerUOM, pti.PackagingTypeName),
                                                                      UseMnemonic = false
                                                                    };

            var quantityProvider = new QuantityProvider {
                                                          Anchor =
                                                              (AnchorStyles.Top | AnchorStyles.Left) |
                                                              AnchorStyles.Right,
                                                          InnerQuantity = 0,
                                                          InnerUOM = null,
                                                          Name = "quantityProvider" + counter,
                                                          Size = new Size(m_pnlQuantities.Size.Width, m_quantityProviderHeight),
                                                          TabIndex = counter*2+1,
                                                          UOM = innerUOM,
                                                          Tag = pti,
                                                        };
            // Labels take even tab indexes and providers odd ones, so tabbing alternates label,
            // provider.
            quantityProvider.SetCounter(counter);

            //set innerUOM to previous UOM
            innerUOM = pti.PackagingTypeName;

            // The default is floored to the packaging type's decimals, so a ratio that does not
            // divide evenly is rounded down, not up.
            quantityProvider.SetCurrentQuantity(
                FormattingHelper.FloorForDecimals(pti.Quantity / prevQuantity, pti.NumberOfDecimals), pti.NumberOfDecimals,
                -1);

            quantityProvider.Location = new Point(0, y + m_labelHeight);
            y += m_quantityProviderHeight + m_quantityProviderSpacing + m_labelHeight;
            m_pnlQuantities.Controls.Add(quantityProvider);
            m_pnlQuantities.Controls.Add(transparentStyledLabel);
            m_listOfQuantityProviders.Add(quantityProvider);
            counter++;
          }
          innerUOM = pti.PackagingTypeName;
          prevQuantity *= pti.Quantity;
        }
      }
    }

    /// <summary>
    /// Builds one provider per packaging type, with no labels. Each provider shows how many of the
    /// previous type one pack contains: InnerQuantity is QuantityPerPack divided by the product of
    /// all earlier QuantityPerPack values. Example: piece 1, box 12, pallet 480 gives 1, then 12
    /// pieces per box (factor becomes 12), then 480/12 = 40 boxes per pallet.
    /// </summary>
    private void FillPanelQuantitiesForEnteringQuantity() {
      m_listOfQuantityProviders = new Collection<QuantityProvider>();
      m_pnlQuantities.Controls.Clear();
      if (m_listOfPackagingTypeInfos != null) {
        int counter = 1;
        int y = 5; // Offset (top margin)
        PackagingTypeInfo prevPti = null;
        double conversionFactor = 1;
        m_pnlQuantities.Size = new Size(m_pnlQuantities.Size.Width,
                                        (m_quantityProviderHeight + m_quantityProviderSpacing) *
                                        m_listOfPackagingTypeInfos.Count);
        foreach (var pti in m_listOfPackagingTypeInfos) {
          var quantityProvider = new QuantityProvider {
                                                        Anchor =
                                                            (AnchorStyles.Top | AnchorStyles.Left) |
                                                            AnchorStyles.Right,
                                                      };
          if (prevPti == null) {
            quantityProvider.InnerUOM = null;
          } else {
            quantityProvider.InnerUOM = prevPti.PackagingTypeName;
          }
          quantityProvider.InnerQuantity = pti.QuantityPerPack/conversionFactor;
          quantityProvider.Name = "quantityProvider" + counter;
          quantityProvider.Size = new Size(m_pnlQuantities.Size.Width, m_quantityProviderHeight);
          quantityProvider.TabIndex = counter;
          quantityProvider.UOM = pti.PackagingTypeName;
          quantityProvider.Tag = pti;
          // Each single field accepts zero. Whether an all-zero total is accepted is decided later
          // in SendQuantityEntered through m_allowZero.
          quantityProvider.AllowZero = true;
          quantityProvider.SetCounter(counter);
          quantityProvider.SetTag(counter);
          quantityProvider.SetCurrentQuantity(pti.InitialQuantity.HasValue ? pti.InitialQuantity.Value : 0, pti.NumberOfDecimals, -1);
          quantityProvider.Location = new Point(0, y);
          y += m_quantityProviderHeight + m_quantityProviderSpacing;
          m_pnlQuantities.Controls.Add(quantityProvider);
          conversionFactor *= pti.QuantityPerPack;
          m_listOfQuantityProviders.Add(quantityProvider);
          prevPti = pti;
          counter++;
        }
      }
    }

    private void SendBackRequested() {
      PrepareToSendReply();
      m_replyChannel.BackRequested();
    }

    /// <summary>
    /// Sums all providers into base units as Quantity times QuantityPerPack. For example, 2 pallets
    /// of 480, 3 boxes of 12 and 5 pieces give 1001. The checks then run in order: zero total,
    /// maximum, then ForwardValidation. Quantities are written into the tagged objects before these
    /// checks, so they keep the entered values even when the reply is not sent.
    /// </summary>
    private void SendQuantityEntered() {
      var packagingTypeInfos = new PackagingTypeInfos();
      double totalQuantity = 0;
      foreach (var quantityProvider in m_listOfQuantityProviders) {
        var pti = quantityProvider.Tag as PackagingTypeInfo;
        if (pti != null) {
          pti.Quantity = quantityProvider.CurrentQuantity;
          totalQuantity += pti.Quantity * pti.QuantityPerPack;
          // The list is keyed by packaging type code, or by name when the code is empty.
          packagingTypeInfos.PackagingTypeInfoList.Add(string.IsNullOrEmpty(pti.PackagingTypeCode) ? pti.PackagingTypeName : pti.PackagingTypeCode, pti);
        }
      }

      if (!m_allowZero) {
        if (totalQuantity == 0) {
          DisplayMessage("MSG_ERROR_ENTER_QUANTITY");
          return;
        }
      }
      if (m_maximumQuantity > 0) {
        if (totalQuantity > m_maximumQuantity) {
          DisplayMessage("MSG_ERROR_MAXIMUM_QUANTITY_EXCEEDED");
          return;
        }
      }
      if (!ForwardValidation()) {
        return;
      }
      PrepareToSendReply();
      m_replyChannel.QuantitiesEntered(packagingTypeInfos);
    }

    /// <summary>
    /// Converts the per-level answers back into cumulative amounts. Each entered value is
    /// multiplied by the product of the levels before it. Entering 12 pieces per box and 40 boxes
    /// per pallet yields box 12 and pallet 480. A zero entry leaves the factor unchanged.
    /// </summary>
    private void SendPackQuantitiesEntered() {
      if (!ForwardValidation()) {
        return;
      }
      PrepareToSendReply();
      var packagingTypeInfos = new PackagingTypeInfos();
      double conversionFactor = 1;
      foreach (var quantityProvider in m_listOfQuantityProviders) {
        var pti = quantityProvider.Tag as PackagingTypeInfo;
        if (pti != null) {
          pti.Quantity = quantityProvider.CurrentQuantity * conversionFactor;
          if (pti.Quantity > 0) {
            conversionFactor *= pti.Quantity;
          }
          packagingTypeInfos.PackagingTypeInfoList.Add(string.IsNullOrEmpty(pti.PackagingTypeCode) ? pti.PackagingTypeName : pti.PackagingTypeCode, pti);
        }
      }
      m_replyChannel.QuantitiesEntered(packagingTypeInfos);
    }

    /// <summary>
    /// The key is resolved to localized text before display. Scan results also pass their error
    /// message through here, so it is looked up as a key.
    /// </summary>
    private void DisplayMessage(string messageKey) {
      var messageLabelText = GetMessage(messageKey);
      NotifyInvalidInput(messageLabelText, false);
    }

    /// <summary>
    /// Gathers every barcode of the packaging types on screen, each mapped to 1 and added once, and
    /// hands them with the buffered scan to ScreenHelper. The result either sets an error, asks for
    /// an increment of the scanned barcode's provider, or gives an absolute quantity for the first
    /// provider.
    /// </summary>
    private void ValueScanned() {
      var barcodes = new TordeniaDictionary<string, double>();
      foreach (var quantityProvider in m_listOfQuantityProviders) {
        var pti = quantityProvider.Tag as PackagingTypeInfo;
        if (pti != null) {
          foreach(string barcode in pti.Barcode) {
            if (!barcodes.ContainsKey(barcode)) {
              barcodes.Add(barcode, 1);
            }
          }
        }
      }

      var scannedQuantityInfo = ScreenHelper.ScannedQuantityToIncrement(m_gs1DataValue, false, TordeniaItemGS1MeasureType.None,
                                                              m_barcodeController, m_itemBarcode, barcodes, m_batchnumber, m_bestBeforeDate);

      if (!string.IsNullOrEmpty(scannedQuantityInfo.ErrorMessage)) {
        DisplayMessage(scannedQuantityInfo.ErrorMessage);
      } else {
        if (scannedQuantityInfo.QuantityToIncrement.HasValue) {
          IncrementQuantity(scannedQuantityInfo.ItemBarcode);
        }
        if (scannedQuantityInfo.QuantityToSet.HasValue) {
          SetInventoryQuantity(scannedQuantityInfo.QuantityToSet.Value);
        }
      }

      m_gs1DataValue = "";
      m_pnlQuantities.Focus();
    }

    /// <summary>
    /// Adds one pack to the first visible provider whose packaging type carries the scanned
    /// barcode. If the barcode matches only hidden packaging, the second loop adds that hidden
    /// pack's QuantityPerPack to the first visible single-unit provider. The item's own barcode
    /// adds one to the first provider. The return value reports whether anything changed.
    /// </summary>
    private bool IncrementQuantity(string barcode) {
      double skipQuantityPerPack = 0;
      foreach (var quantityProvider in m_listOfQuantityProviders) {
        var pti = quantityProvider.Tag as PackagingTypeInfo;
        if (pti != null) {
          if (pti.Barcode.Contains(barcode)) {
            if (!pti.HideDuringEnteringQuantity) {
              quantityProvider.IncrementCurrentQuantity(1);
              return true;
            } else {
              skipQuantityPerPack = pti.QuantityPerPack;
            }
          }
        }
      }
      //hack for EU pallets
      foreach (var quantityProvider in m_listOfQuantityProviders) {
        var pti = quantityProvider.Tag as PackagingTypeInfo;
        if (pti != null) {
          if ((skipQuantityPerPack > 0) && (pti.QuantityPerPack == 1) && (!pti.HideDuringEnteringQuantity)) {
            quantityProvider.IncrementCurrentQuantity(skipQuantityPerPack);
            return true;
          }
        }
      }

      if (barcode == m_itemBarcode) {
        m_listOfQuantityProviders[0].IncrementCurrentQuantity(1);
        return true;
      }

      return false;
    }

    /// <summary>
    /// An absolute scanned quantity replaces the whole entry: every provider is reset to zero, and
    /// the amount goes into the first provider with that provider's own decimals.
    /// </summary>
    private void SetInventoryQuantity(double quantity) {
      //set others to be 0
      foreach (var quantityProvider in m_listOfQuantityProviders) {
        quantityProvider.SetCurrentQuantity(0, quantityProvider.NumbersOfDigitsAfterDecimal, -1);
      }

      m_listOfQuantityProviders[0].SetCurrentQuantity(quantity, m_listOfQuantityProviders[0].NumbersOfDigitsAfterDecimal, -1);
    }

    private bool IsQuantityProviderFocused() {
      foreach (var quantityProvider in m_listOfQuantityProviders) {
        if (quantityProvider.Focused) {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// The first provider takes focus only when it is asked for, or when the item has no barcode,
    /// batch number or best-before date. Otherwise focus stays off the providers so scans reach
    /// InterceptKeyPress.
    /// </summary>
    private void SetFocus() {
      var quantityProvider = m_listOfQuantityProviders.Count > 0 ? m_listOfQuantityProviders[0] : null;
      if (quantityProvider != null && (m_setFocusToQuantityControl || (string.IsNullOrEmpty(m_itemBarcode) && string.IsNullOrEmpty(m_batchnumber) && (m_bestBeforeDate == null)))) {
        quantityProvider.Focus();
      }
    }

    #endregion

    #region Components

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;

    [ControlCustomization("btnUp", false)]
    private Button m_btnUp;

    [ControlCustomization("btnDown", false)]
    private Button m_btnDown;

    private Panel m_pnlQuantities;
    private ItemInfoVisualizer m_itemInfoVisualizer;
    [ControlCustomization("btnInfo", false)]
    private Button m_btnInfo;

    /// <summary>
    /// Each SetChildIndex call at index 0 brings a control to the front, so the last call wins. The
    /// keyboard ends up on top, then the info view, the info button, the quantities panel and the
    /// button table. The info view therefore covers the lower part of the panel while it is
    /// visible.
    /// </summary>
    private void InitializeComponent() {
      this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.m_btnUp = new Button();
      this.m_btnDown = new Button();
      this.m_pnlQuantities = new Panel();
      this.m_itemInfoVisualizer = new ItemInfoVisualizer();
      this.m_btnInfo = new Button();
      this.m_tableLayoutPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_tableLayoutPanel
      // 
      this.m_tableLayoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
      this.m_tableLayoutPanel.ColumnCount = 1;
      this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 63F));
      this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 13F));
      this.m_tableLayoutPanel.Controls.Add(this.m_btnUp, 0, 0);
      this.m_tableLayoutPanel.Controls.Add(this.m_btnDown, 0, 1);
      this.m_tableLayoutPanel.Location = new Point(961, 82);
      this.m_tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
      this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
      this.m_tableLayoutPanel.RowCount = 2;
      this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 50F));
      this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 50F));
      this.m_tableLayoutPanel.Size = new System.Drawing.Size(63, 564);
      this.m_tableLayoutPanel.TabIndex = 25;
      // 
      // m_btnUp
      // 
      this.m_btnUp.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)
            | AnchorStyles.Right;
      this.m_btnUp.BackgroundImage = Properties.Resources.nav_up;
      this.m_btnUp.RoundedCorners = RoundedCorners.TopRight | RoundedCorners.TopLeft;
      this.m_btnUp.BackgroundImageLayout = ImageLayout.Center;
      this.m_btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_btnUp.Font = new System.Drawing.Font("Verdana", 11.25F);
      this.m_btnUp.LocalizationKey = null;
      this.m_btnUp.Location = new Point(0, 0);
      this.m_btnUp.Margin = new System.Windows.Forms.Padding(0);
      this.m_btnUp.Name = "m_btnUp";
      this.m_btnUp.Selectable = false;
      this.m_btnUp.Size = new System.Drawing.Size(63, 282);
      this.m_btnUp.TabIndex = 1;
      this.m_btnUp.UseVisualStyleBackColor = false;
      this.m_btnUp.Click += new System.EventHandler(this.m_btnUp_Click);
      // 
      // m_btnDown
      // 
      this.m_btnDown.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)
            | AnchorStyles.Right;
      this.m_btnDown.BackgroundImage = Properties.Resources.nav_down;
      this.m_btnDown.RoundedCorners = RoundedCorners.BottomRight | RoundedCorners.BottomLeft;
      this.m_btnDown.BackgroundImageLayout = ImageLayout.Center;
      this.m_btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_btnDown.Font = new System.Drawing.Font("Verdana", 11.25F);
      this.m_btnDown.LocalizationKey = null;
      this.m_btnDown.Location = new Point(0, 282);
      this.m_btnDown.Margin = new System.Windows.Forms.Padding(0);
      this.m_btnDown.Name = "m_btnDown";
      this.m_btnDown.Selectable = false;
      this.m_btnDown.Size = new System.Drawing.Size(63, 282);
      this.m_btnDown.TabIndex = 2;
      this.m_btnDown.UseVisualStyleBackColor = false;
      this.m_btnDown.Click += new System.EventHandler(this.m_btnDown_Click);
      // 
      // m_pnlQuantities
      // 
      this.m_pnlQuantities.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
      this.m_pnlQuantities.Location = new Point(0, 82);
      this.m_pnlQuantities.Margin = new System.Windows.Forms.Padding(2);
      this.m_pnlQuantities.Name = "m_pnlQuantities";
      this.m_pnlQuantities.Size = new Size(961, 412);
      this.m_pnlQuantities.TabIndex = 26;
      // 
      // m_itemInfoVisualizer
      // 
      this.m_itemInfoVisualizer.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left)
            | AnchorStyles.Right);
      this.m_itemInfoVisualizer.Location = new Point(0, 437);
      this.m_itemInfoVisualizer.Margin = new System.Windows.Forms.Padding(2);
      this.m_itemInfoVisualizer.Name = "m_itemInfoVisualizer";
      this.m_itemInfoVisualizer.Size = new Size(1024, 212);
      this.m_itemInfoVisualizer.TabIndex = 0;
      this.m_itemInfoVisualizer.Visible = false;
      this.m_itemInfoVisualizer.Click += new System.EventHandler(this.m_btnInfo_Click);
      // 
      // m_btnInfo
      // 
      this.m_btnInfo.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left)
            | AnchorStyles.Right);
      this.m_btnInfo.BackgroundImageLayout = ImageLayout.Center;
      this.m_btnInfo.FlatAppearance.BorderSize = 0;
      this.m_btnInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_btnInfo.Font = new System.Drawing.Font("Verdana", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.m_btnInfo.Image = Properties.Resources.about48;
      this.m_btnInfo.ImageAlign = ContentAlignment.MiddleRight;
      this.m_btnInfo.LocalizationKey = null;
      this.m_btnInfo.Location = new Point(0, 651);
      this.m_btnInfo.Margin = new System.Windows.Forms.Padding(0);
      this.m_btnInfo.Name = "m_btnInfo";
      this.m_btnInfo.Icon = Button.SampleIcon;
      this.m_btnInfo.Selectable = false;
      this.m_btnInfo.Size = new Size(1024, 57);
      this.m_btnInfo.TabIndex = 2;
      this.m_btnInfo.UseVisualStyleBackColor = false;
      this.m_btnInfo.Click += new System.EventHandler(this.m_btnInfo_Click);
      // 
      // EnterPackagingQuantityScreen
      // 
      m_keyboardStyle = KeyboardStyle.NumericKeyPad;
      m_keyboardAlignment = ContentAlignment.TopLeft;
      this.AutoScaleMode = AutoScaleMode.None;
      this.Controls.Add(this.m_itemInfoVisualizer);
      this.Controls.Add(this.m_btnInfo);
      this.Controls.Add(this.m_pnlQuantities);
      this.Controls.Add(this.m_tableLayoutPanel);
      this.Margin = new System.Windows.Forms.Padding(1);
      this.Name = "EnterPackagingQuantityScreen";
      this.Controls.SetChildIndex(this.m_tableLayoutPanel, 0);
      this.Controls.SetChildIndex(this.m_pnlQuantities, 0);
      this.Controls.SetChildIndex(this.m_btnInfo, 0);
      this.Controls.SetChildIndex(this.m_itemInfoVisualizer, 0);
      this.Controls.SetChildIndex(this.m_keyboard, 0);
      this.m_tableLayoutPanel.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

  }
}
