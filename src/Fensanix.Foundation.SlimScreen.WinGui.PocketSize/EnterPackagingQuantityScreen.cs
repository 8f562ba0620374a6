/*
 * Collects an item's quantities per packaging level on a handheld screen, in one of two modes:
 * entering how many of each level were counted, or entering how many of one level fit into the
 * next. The caller fills the setter-only properties first, then OnLoad builds one QuantityProvider
 * per level in a scrollable panel, fills the item info panel and decides where focus starts. While
 * no provider has focus, key presses are buffered as scanner input until Enter and then turned
 * into an increment or a set quantity. Each provider's Tag holds its PackagingTypeInfo, and
 * Forward writes the entered values back into those same objects before sending them through the
 * reply channel; Back sends a back request instead.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <inheritdoc cref="IEnterPackagingQuantityScreen" />
    public partial class EnterPackagingQuantityScreen : BaseScreen, IEnterPackagingQuantityScreen
    {
        /// <summary>
        /// Dereferenced without a null check by every send method, so it has to be set before the
        /// user can go back or forward.
        /// </summary>
        private IEnterPackagingQuantityScreenReply m_replyChannel; //channel to send replies
        /// <summary>
        /// Base unit of the item; it is shown in the item info panel and labels the first row in
        /// default-packaging mode.
        /// </summary>
        private string m_uom;
        /// <summary>
        /// Used only to format the maximum quantity on the info button.
        /// </summary>
        private string m_maximumUom;
        private string m_itemCode;
        private string m_itemDescription;
        private string m_itemBarcode;
        /// <summary>
        /// Read as an ordered list in which each entry contains the one before it, because each row
        /// takes its inner unit and divisor from the previous entry.
        /// </summary>
        private Collection<PackagingTypeInfo> m_listOfPackagingTypeInfos;
        private string m_additionalInfo = null;
        /// <summary>
        /// Built by the FillPanel methods during OnLoad; scanning, focus and sending all iterate
        /// it, so they rely on OnLoad having run first.
        /// </summary>
        private Collection<QuantityProvider> m_listOfQuantityProviders;
        /// <summary>
        /// Chooses the panel layout built in OnLoad, the focus rule in SetFocus and which reply
        /// Forward sends.
        /// </summary>
        private bool m_isForEnteringDefaultPackagingQuantity;
        private string m_docNum;
        /// <summary>
        /// Shown as the quantity in the item info panel.
        /// </summary>
        private double m_stillToQuantity;
        private string m_sscc;
        private string m_messageKeyStillQuantity;
        private string m_messageKeyBatchnumber;
        private string m_messageKeyBestBeforeDate;
        private string m_messageKeySSCC;
        private string m_batchnumber = null;
        private DateTime? m_bestBeforeDate = null;

        /// <summary>
        /// When false, SendQuantityEntered rejects a total of zero base units.
        /// </summary>
        private bool m_allowZero = false;
        /// <summary>
        /// Upper bound on the total in base units; zero or less disables the check and blanks the
        /// info button.
        /// </summary>
        private double m_maximumQuantity = 0;

        /// <summary>
        /// Pixels the panel moves per press of the up or down button.
        /// </summary>
        private int m_scrollStep = 20;

        /// <summary>
        /// Panel Y position when fully scrolled up; scrolling up clamps to it.
        /// </summary>
        private int m_top = 36;

        private int m_quantityProviderHeight = 63;

        private int m_quantityProviderSpacing = 5;

        /// <summary>
        /// Caption height above each provider; only the default-packaging layout adds captions.
        /// </summary>
        private int m_labelHeight = 18;
        /// <summary>
        /// When true, SetFocus focuses a provider even if the item carries a barcode, batch number
        /// or best-before date.
        /// </summary>
        private bool m_setFocusToQuantityControl;
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Characters typed since the last Enter, read as one scanned value when Enter arrives.
        /// </summary>
        private string m_gs1DataValue = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        public EnterPackagingQuantityScreen()
        {
            InitializeComponent();
            EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
        }

        #region constructor

        #region IEnterPackagingQuantityScreen fields

        /// <inheritdoc />
        public IEnterPackagingQuantityScreenReply ReplyChannel
        {
            set
            {
                m_replyChannel = value;
            }
        }

        /// <inheritdoc />
        public string AdditionalInfo
        {
            set
            {
                m_additionalInfo = value;
            }
        }

        /// <inheritdoc />
        public String UOM
        {
            set
            {
                m_uom = value;
            }
        }

        /// <inheritdoc />
        public String MaximumUOM
        {
            set
            {
                m_maximumUom = value;
            }
        }

        /// <inheritdoc />
        public String ItemDescription
        {
            set
            {
                m_itemDescription = value;
            }
        }

        /// <inheritdoc />
        public String ItemCode
        {
            set
            {
                m_itemCode = value;
            }
        }

        /// <inheritdoc />
        public String ItemBarcode
        {
            set
            {
                m_itemBarcode = value;
            }
        }

        /// <inheritdoc />
        public bool IsForEnteringDefaultPackagingQuantity
        {
            // Must be set before OnLoad, since it picks the layout that is built and the reply
            // that Forward sends.
            set
            {
                m_isForEnteringDefaultPackagingQuantity = value;
            }
        }

        /// <inheritdoc />
        public Collection<PackagingTypeInfo> ListOfPackagingTypeInfos
        {
            // Kept by reference; both send methods assign Quantity on these same objects through
            // the providers' Tags.
            set
            {
                m_listOfPackagingTypeInfos = value;
            }
        }

        /// <inheritdoc />
        public String DocNum
        {
            set
            {
                m_docNum = value;
            }
        }

        /// <inheritdoc />
        public string BatchNumber
        {
            set
            {
                m_batchnumber = value;
            }
        }

        /// <inheritdoc />
        public DateTime? BestBeforeDate
        {
            set
            {
                m_bestBeforeDate = value;
            }
        }

        /// <inheritdoc />
        public double StillToQuantity
        {
            set
            {
                m_stillToQuantity = value;
            }
        }

        /// <inheritdoc />
        public string SSCC
        {
            set
            {
                m_sscc = value;
            }
        }

        /// <inheritdoc />
        public String MessageKeyStillQuantity
        {
            set
            {
                m_messageKeyStillQuantity = value;
            }
        }

        /// <inheritdoc />
        public String MessageKeyBatchnumber
        {
            set
            {
                m_messageKeyBatchnumber = value;
            }
        }

        /// <inheritdoc />
        public string MessageKeySSCC
        {
            set
            {
                m_messageKeySSCC = value;
            }
        }
        /// <inheritdoc />
        public String MessageKeyBestBeforeDate
        {
            set
            {
                m_messageKeyBestBeforeDate = value;
            }
        }

        /// <inheritdoc />
        public bool AllowZero
        {
            set
            {
                m_allowZero = value;
            }
        }
        /// <inheritdoc />
        public double MaximumQuantity
        {
            set
            {
                m_maximumQuantity = value;
            }
        }
        #endregion

        #endregion
        #region Events

        #region Event Handlers
        /// <inheritdoc />
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Puts the panel at the bottom of the z-order, so sibling controls draw over it where
            // it scrolls beneath them.
            m_pnlQuantities.SendToBack();

            // Providers are built before SetFocus runs at the end of this method, which searches
            // them.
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

            // Each label text is replaced only when a message key was supplied; otherwise the
            // visualizer's label is left untouched.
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

            // The info button shows the localized maximum-quantity label followed by the maximum
            // formatted with its unit; with no maximum it is blank.
            if (m_maximumQuantity > 0)
            {
                m_btnInfo.Text = string.Format("{0}: {1}", GetMessage("MSG_LBL_MAXIMUM_QUANTITY"), FormattingHelper.BuildQuantity(m_maximumQuantity, m_maximumUom, false));
            }
            else
            {
                m_btnInfo.Text = "";
            }

            // Focus rests on the panel rather than on a provider unless SetFocus moves it; while
            // no provider is focused, InterceptKeyPress buffers key presses as scanner input.
            m_pnlQuantities.Focus();
            SetFocus();
        }
        /// <inheritdoc />
        protected override void Forward()
        {
            // Default-packaging mode returns per-level totals built from level-to-level counts;
            // the other mode returns counts checked against zero and the maximum.
            if (m_isForEnteringDefaultPackagingQuantity)
            {
                SendPackQuantitiesEntered();
                return;
            }
            SendQuantityEntered();
        }
        /// <inheritdoc />
        protected override void Back()
        {
            SendBackRequested();
        }

        private void m_btnUp_Click(object sender, EventArgs e)
        {
            // Moves the panel down by one step, clamped at m_top; for example with m_top 36, Y 26
            // becomes 36 and Y 0 becomes 20.
            m_pnlQuantities.Location = new Point(0, (m_pnlQuantities.Location.Y + m_scrollStep > m_top) ? m_top : (m_pnlQuantities.Location.Y + m_scrollStep));
        }

        private void m_btnDown_Click(object sender, EventArgs e)
        {
            // Moves the panel up by one step until its bottom edge is above the bottom of the
            // table layout; for example Y 36, height 300 against a table bottom of 250 gives 336,
            // not below 250, so Y becomes 16.
            m_pnlQuantities.Location = new Point(0, (m_pnlQuantities.Location.Y + m_pnlQuantities.Height < (m_tableLayoutPanel.Location.Y + m_tableLayoutPanel.Height)) ? m_pnlQuantities.Location.Y : (m_pnlQuantities.Location.Y - m_scrollStep));
        }
        private void m_btnInfo_Click(object sender, EventArgs e)
        {
            // Toggles the item info panel and hands focus back to the panel so scanning keeps
            // working.
            m_itemInfoVisualizer.Visible = !m_itemInfoVisualizer.Visible;
            m_pnlQuantities.Focus();
        }

        /// <inheritdoc />
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            //prevent double input
            if (IsQuantityProviderFocused())
            {
                return;
            }

            // Enter ends a scan: the buffer is processed and then emptied. Any other character is
            // appended, so stray key presses become part of the next scanned value.
            if (e.KeyChar == '\r')
            {
                ValueScanned();
                m_gs1DataValue = string.Empty;
            }
            else
            {
                m_gs1DataValue += e.KeyChar;
            }
        }

        /// <inheritdoc />
        public bool SetFocusToQuantityControl
        {
            set { m_setFocusToQuantityControl = value; }
        }

        #endregion end Event Handlers

        #endregion end events

        #region Methods

        /// <summary>
        /// Rebuilds the providers for the current mode; called from OnLoad before focus is set.
        /// </summary>
        private void FillPanelQuantities()
        {
            if (m_isForEnteringDefaultPackagingQuantity)
            {
                FillPanelQuantitiesForDefaultPackagingType();
            }
            else
            {
                FillPanelQuantitiesForEnteringQuantity();
            }
        }

        private void FillPanelQuantitiesForDefaultPackagingType()
        {
            // A fresh list and an emptied panel mean a rebuild leaves no providers from an earlier
            // call.
            m_listOfQuantityProviders = new Collection<QuantityProvider>();
            m_pnlQuantities.Controls.Clear();
            //add quantity providers for specific packaging type
            if (m_listOfPackagingTypeInfos != null)
            {
                // Shown levels are counted first so the panel fits exactly the shown rows; each
                // row is 18 + 63 + 5 = 86 pixels, so three shown levels give 258.
                int count = 0;
                foreach (PackagingTypeInfo pack in m_listOfPackagingTypeInfos)
                {
                    if (pack.ShowOnScreen)
                    {
                        count++;
                    }
                }

                int counter = 1;
                int y = 5;
                // currentpacking and multiplier trail one shown level behind, so each row asks how
                // many of the previous level fit into this one. Example: base unit PCS, Box with
                // Quantity 12, Pallet with Quantity 480: the first row is PCS in Box at 12 / 1 =
                // 12, the second Box in Pallet at 480 / 12 = 40.
                string currentpacking = m_uom;
                double multiplier = 1;

                m_pnlQuantities.Size = new System.Drawing.Size(m_pnlQuantities.Size.Width, (m_quantityProviderHeight + m_quantityProviderSpacing + m_labelHeight) * count);

                foreach (PackagingTypeInfo pack in m_listOfPackagingTypeInfos)
                {
                    if (!pack.ShowOnScreen)
                        continue;

                    var transparentStyledLabel = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();

                    transparentStyledLabel.Anchor = (((AnchorStyles.Top
                                                       | AnchorStyles.Left)
                                                         | AnchorStyles.Right));
                    transparentStyledLabel.LocalizationKey = null;
                    transparentStyledLabel.Location = new Point(0, y);
                    transparentStyledLabel.Name = "transparentStyledLabel" + counter;
                    transparentStyledLabel.Size = new System.Drawing.Size(m_pnlQuantities.Size.Width, m_labelHeight);
                    transparentStyledLabel.Style = TransparentLabelStyle.Football;
                    // Label and provider tab indexes interleave: the label of row n gets 2n and
                    // its provider 2n + 1.
                    transparentStyledLabel.TabIndex = counter * 2;
                    transparentStyledLabel.Text = GetMessage("MSG_FILL_IN_NUMBER_OF_PACKAGING_TYPE_IN_PACKAGING_TYPE", currentpacking, pack.PackagingTypeName);
                    transparentStyledLabel.UseMnemonic = false;

                    QuantityProvider quantityProvider = new QuantityProvider();

                    quantityProvider.Anchor = (((AnchorStyles.Top
                              | AnchorStyles.Left)
                    | AnchorStyles.Right));
                    quantityProvider.InnerQuantity = 0;
                    quantityProvider.InnerUOM = null;
                    quantityProvider.Name = "quantityProvider" + counter;
                    quantityProvider.Size = new System.Drawing.Size(m_pnlQuantities.Size.Width, m_quantityProviderHeight);
                    quantityProvider.TabIndex = counter * 2 + 1;
                    quantityProvider.UOM = currentpacking;
                    quantityProvider.Tag = pack;
                    quantityProvider.SetCounter(counter);
                    // The level's base-unit total divided by the previous shown level's total
                    // gives the count of the previous level per pack, passed through
                    // FloorForDecimals with the level's number of decimals.
                    quantityProvider.SetCurrentQuantity(Fensanix.Foundation.Utilities.FormattingHelper.FloorForDecimals(pack.Quantity / multiplier, pack.NumberOfDecimals), pack.NumberOfDecimals, -1);
                    quantityProvider.Location = new Point(0, y + m_labelHeight);
                    // Advances y by a full row of caption, provider and spacing.
                    y = y + m_quantityProviderHeight + m_quantityProviderSpacing + m_labelHeight;

                    // Only providers go into m_listOfQuantityProviders, so scanning and sending
                    // never see the captions.
                    m_pnlQuantities.Controls.Add(quantityProvider);
                    m_pnlQuantities.Controls.Add(transparentStyledLabel);
                    m_listOfQuantityProviders.Add(quantityProvider);
                    counter++;
                    // Hidden levels are skipped by the continue above, so they never become the
                    // unit or divisor of a later row.
                    currentpacking = pack.PackagingTypeName;
                    multiplier = pack.Quantity;
                }
            }
        }

        private void FillPanelQuantitiesForEnteringQuantity()
        {
            m_listOfQuantityProviders = new Collection<QuantityProvider>();
            m_pnlQuantities.Controls.Clear();
            //add quantity providers for specific packaging type
            if (m_listOfPackagingTypeInfos != null)
            {
                int counter = 1;
                int y = 5;
                PackagingTypeInfo containingPackagingTypeInfo = null;
                double multiplier = 1;
                // Height allows one 68-pixel row per entry, hidden entries included, although
                // hidden rows do not advance y; four entries give 272 pixels.
                m_pnlQuantities.Size = new System.Drawing.Size(m_pnlQuantities.Size.Width, (m_quantityProviderHeight + m_quantityProviderSpacing) * m_listOfPackagingTypeInfos.Count);
                
                foreach (PackagingTypeInfo pack in m_listOfPackagingTypeInfos)
                {
                    QuantityProvider quantityProvider = new QuantityProvider();
                    quantityProvider.Anchor = (((AnchorStyles.Top
                    | AnchorStyles.Left)
                    | AnchorStyles.Right));

                    // The first level has no inner unit; each later level shows the previous entry
                    // as its inner unit.
                    if (containingPackagingTypeInfo == null)
                    {
                        quantityProvider.InnerUOM = null;
                    }
                    else
                    {
                        quantityProvider.InnerUOM = containingPackagingTypeInfo.PackagingTypeName;
                    }

                    // QuantityPerPack is in base units, so dividing by the previous entry's value
                    // gives the inner count; Box 12 and Pallet 480 make the Pallet row show 40
                    // Box, and the first row divides by 1.
                    quantityProvider.InnerQuantity = pack.QuantityPerPack / multiplier;
                    quantityProvider.Name = "quantityProvider" + counter;
                    quantityProvider.Size = new System.Drawing.Size(m_pnlQuantities.Size.Width, m_quantityProviderHeight);
                    quantityProvider.TabIndex = counter;
                    quantityProvider.UOM = pack.PackagingTypeName;
                    quantityProvider.Tag = pack;
                    // Each provider may hold zero; whether the whole entry may be zero is checked
                    // in SendQuantityEntered.
                    quantityProvider.AllowZero = true;
                    quantityProvider.SetCounter(counter);
                    // A level with no initial quantity starts at 0.
                    quantityProvider.SetCurrentQuantity(pack.InitialQuantity.HasValue ? pack.InitialQuantity.Value : 0.0, pack.NumberOfDecimals, -1);

                    quantityProvider.Location = new Point(0, y);
                    quantityProvider.SetTag(counter);
                    m_pnlQuantities.Controls.Add(quantityProvider);
                    m_listOfQuantityProviders.Add(quantityProvider);
                    counter++;
                    // Hidden providers stay in the panel and in the list, so they still carry
                    // their values into the reply; y is not advanced, so the next visible row
                    // takes their place.
                    quantityProvider.Visible = !pack.HideDuringEnteringQuantity;
                    if (!pack.HideDuringEnteringQuantity)
                    {
                        y += m_quantityProviderHeight + m_quantityProviderSpacing;
                    }
                    // Unlike the default-packaging layout, hidden entries here still become the
                    // inner unit and divisor for the next entry.
                    containingPackagingTypeInfo = pack;
                    multiplier = pack.QuantityPerPack;
                }
            }
        }

        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        private void SendQuantityEntered()
        {
            // Nothing is written back or sent when the base validation fails.
            if (!ForwardValidation())
            {
                return;
            }

            PackagingTypeInfos resultList = new PackagingTypeInfos();

            double sum = 0;

            // Each provider's current value is written into its PackagingTypeInfo and added to a
            // base-unit sum; 2 Box of 12 plus 3 PCS of 1 give 27.
            foreach (QuantityProvider quantityProvider in m_listOfQuantityProviders)
            {
                PackagingTypeInfo tag = null;

                if (quantityProvider.Tag is PackagingTypeInfo)
                {
                    tag = (PackagingTypeInfo)quantityProvider.Tag;
                    tag.Quantity = quantityProvider.CurrentQuantity;
                }

                if (tag != null)
                {
                    sum += tag.Quantity * tag.QuantityPerPack;
                    // Entries are keyed by packaging type code, falling back to the name when the
                    // code is empty.
                    resultList.PackagingTypeInfoList.Add(String.IsNullOrEmpty(tag.PackagingTypeCode) ? tag.PackagingTypeName : tag.PackagingTypeCode, tag);
                }
            }

            // Checked after the write-back, so a rejected entry still leaves the new quantities on
            // the tags although no reply is sent.
            if (!m_allowZero && sum == 0)
            {
                DisplayMessage("MSG_ERROR_ENTER_QUANTITY");
                return;
            }

            // The maximum is compared against the base-unit sum, not against any single level.
            if (m_maximumQuantity > 0 && sum > m_maximumQuantity)
            {
                DisplayMessage("MSG_ERROR_MAXIMUM_QUANTITY_EXCEEDED");
                return;
            }

            // Reached only when zero and maximum checks both pass.
            PrepareToSendReply();
            m_replyChannel.QuantitiesEntered(resultList);
        }

        private void SendPackQuantitiesEntered()
        {
            if (!ForwardValidation())
            {
                return;
            }

            // Unlike SendQuantityEntered, the reply is prepared before the result is built,
            // because no further check can stop it.
            PrepareToSendReply();
            PackagingTypeInfos resultList = new PackagingTypeInfos();

            // Undoes the division in FillPanelQuantitiesForDefaultPackagingType: each count is
            // multiplied by the previous level's total. Entering 12 PCS in Box and 40 Box in
            // Pallet gives Box 12 and Pallet 40 × 12 = 480.
            double multiplier = 1;
            foreach (QuantityProvider quantityProvider in m_listOfQuantityProviders)
            {
                PackagingTypeInfo tag = null;

                if (quantityProvider.Tag is PackagingTypeInfo)
                {
                    tag = (PackagingTypeInfo)quantityProvider.Tag;
                    tag.Quantity = quantityProvider.CurrentQuantity * multiplier;
                }

                if (tag != null)
                {
                    // A level left at zero gets Quantity 0 and leaves the multiplier unchanged, so
                    // the next level is scaled by the last nonzero total.
                    if (tag.Quantity > 0)
                    {
                        multiplier = tag.Quantity;
                    }
                    resultList.PackagingTypeInfoList.Add(String.IsNullOrEmpty(tag.PackagingTypeCode) ? tag.PackagingTypeName : tag.PackagingTypeCode, tag);
                }
            }
            m_replyChannel.QuantitiesEntered(resultList);
        }

        /// <summary>
        /// The argument is a message key, resolved through GetMessage before it is shown as invalid
        /// input.
        /// </summary>
        private void DisplayMessage(String messageKey)
        {
            string message = GetMessage(messageKey);
            NotifyInvalidInput(message, false);
        }

        private void ValueScanned()
        {
            // Every barcode of every level is collected with the value 1; when levels share a
            // code, only its first occurrence is added.
            TordeniaDictionary<string, double> listOfBarcodes = new TordeniaDictionary<string, double>();
            foreach (QuantityProvider quantityProvider in m_listOfQuantityProviders)
            {
                if (quantityProvider.Tag is PackagingTypeInfo)
                {
                    foreach (string code in ((PackagingTypeInfo)quantityProvider.Tag).Barcode)
                    {
                        if (!listOfBarcodes.ContainsKey(code))
                        {
                            listOfBarcodes.Add(code, 1);
                        }
                    }
                }
            }

            // The buffered text is evaluated against the item barcode, the level barcodes, the
            // batch number and the best-before date. An error message key wins; otherwise an
            // increment and a set quantity can each apply, the increment first.
            ScreenHelper.ScannedQuantityResult scannedResult = ScreenHelper.ScannedQuantityToIncrement(m_gs1DataValue, false, TordeniaItemGS1MeasureType.Net_Weight_Measuring, m_barcodeController, m_itemBarcode, listOfBarcodes, m_batchnumber, m_bestBeforeDate);
            if (!String.IsNullOrEmpty(scannedResult.ErrorMessage))
            {
                DisplayMessage(scannedResult.ErrorMessage);
            }
            else
            {
                if (scannedResult.QuantityToIncrement.HasValue)
                {
                    // The increment uses the barcode reported in the result, not the raw buffer;
                    // whether a provider changed is ignored here.
                    IncrementQuantity(scannedResult.ItemBarcode);
                }
                if (scannedResult.QuantityToSet.HasValue)
                {
                    SetInventoryQuantity(scannedResult.QuantityToSet.Value);
                }
            }

            // Emptied and focus returned to the panel so the next scan again goes through
            // InterceptKeyPress.
            m_gs1DataValue = string.Empty;
            m_pnlQuantities.Focus();
        }

        /// <summary>
        /// Returns whether any provider was incremented.
        /// </summary>
        private bool IncrementQuantity(string barcode)
        {
            double innerQuantity = 0;
            //increment packagingQuantityProviders
            foreach (QuantityProvider quantityProvider in m_listOfQuantityProviders)
            {
                if (quantityProvider.Tag is PackagingTypeInfo)
                {
                    PackagingTypeInfo packaging = (PackagingTypeInfo)quantityProvider.Tag;

                    // A visible level whose barcodes include the scanned one is counted by one and
                    // the search ends there.
                    if (packaging.Barcode.Contains(barcode))
                    {
                        if (!packaging.HideDuringEnteringQuantity)
                        {
                            quantityProvider.IncrementCurrentQuantity(1);
                            return true;
                        }

                        // A hidden level cannot be counted directly, so its size in base units is
                        // kept for the second pass; a later hidden match replaces an earlier one.
                        // Scanning a hidden inner pack of 6 adds 6 to the visible level whose
                        // QuantityPerPack is 1.
                        innerQuantity = packaging.QuantityPerPack;
                    }
                }
            }

            foreach (QuantityProvider quantityProvider in m_listOfQuantityProviders)
            {
                if (quantityProvider.Tag is PackagingTypeInfo)
                {
                    PackagingTypeInfo packaging = (PackagingTypeInfo)quantityProvider.Tag;

                    // The first visible base-unit level (QuantityPerPack 1) takes the recorded
                    // size. When nothing matched, innerQuantity is still 0 and the item barcode
                    // check below runs.
                    if (innerQuantity > 0 && packaging.QuantityPerPack == 1 && !packaging.HideDuringEnteringQuantity)
                    {
                        quantityProvider.IncrementCurrentQuantity(innerQuantity);
                        return true;
                    }
                }
            }

            // This is reached when no hidden level matched or no visible level has QuantityPerPack
            // 1. The list must then hold at least one provider, or the indexer throws.
            if (barcode == m_itemBarcode)
            {
                m_listOfQuantityProviders[0].IncrementCurrentQuantity(1);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears every provider, each keeping its own number of decimals, then puts the whole
        /// quantity into the first provider in the list, which may be hidden in the entering
        /// layout.
        /// </summary>
        private void SetInventoryQuantity(double quantity)
        {
            foreach (QuantityProvider quantityProvider in m_listOfQuantityProviders)
            {
                quantityProvider.SetCurrentQuantity(0, quantityProvider.NumbersOfDigitsAfterDecimal, -1);
            }

            m_listOfQuantityProviders[0].SetCurrentQuantity(quantity, m_listOfQuantityProviders[0].NumbersOfDigitsAfterDecimal, -1);
        }

        /// <summary>
        /// Lets InterceptKeyPress ignore keys typed into a provider, so they are not also buffered
        /// as a scan.
        /// </summary>
        private bool IsQuantityProviderFocused()
        {
            foreach (QuantityProvider quantityProvider in m_listOfQuantityProviders)
            {
                if (quantityProvider.Focused)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Picks the first provider, or in the entering layout the first whose level is not hidden
        /// or that has no packaging tag. Focus moves there only if the flag is set or the item has
        /// no barcode, batch number and best-before date; with an item barcode and the flag false,
        /// focus stays on the panel so scans are buffered.
        /// </summary>
        private void SetFocus()
        {
            QuantityProvider quantityControlToFocus = null;
            foreach (QuantityProvider quantityProvider in m_listOfQuantityProviders)
            {
                PackagingTypeInfo pack = quantityProvider.Tag as PackagingTypeInfo;
                if (m_isForEnteringDefaultPackagingQuantity || pack == null || !pack.HideDuringEnteringQuantity)
                {
                    quantityControlToFocus = quantityProvider;
                    break;
                }
            }

            if (quantityControlToFocus != null && (m_setFocusToQuantityControl || ((String.IsNullOrEmpty(m_itemBarcode)) && (String.IsNullOrEmpty(m_batchnumber)) && (m_bestBeforeDate == null))))
            {
                quantityControlToFocus.Focus();
            }
        }

        #endregion
    }
}
