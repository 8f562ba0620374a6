/*
 * A form lets the user move one or more inventory records to a new quality status, with an
 * optional reason. Initialize wires the control events. When exactly one inventory key is given,
 * it reads that record's quantity and second-unit quantity to prefill and cap the quantity fields.
 * The status combo lists the transitions allowed from SourceQualityStatusCode, and the reason
 * combo lists all reasons. Choosing a status enables reasons only for transitions flagged as
 * asking for one, and choosing a reason enables free text only if that reason requires it. The
 * Change button checks these rules, calls the move provider inside one transaction scope,
 * refreshes an inventory report parent and closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using SAPbouiCOM;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// The layout is loaded from the embedded .srf resource named here, so every item ID in
    /// Definitions must exist in that layout or the Controls.Get calls in Initialize cannot find
    /// their controls.
    /// </summary>
    [SboForm(SboFormLoadType.XmlFile, "TORDENIA_0015", SBOResourceFileName = @"Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaChangeQualityStatusForm.srf")]
    public class TordeniaChangeQualityStatusForm : SboForm
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase
            .GetCurrentMethod()
            .DeclaringType
            );

        #region Field declaration and initialization section

        /// <summary>
        /// Item UIDs from the form layout, used to look up the wrapped controls.
        /// </summary>
        private static class Definitions
        {
            public const string BTN_CANCEL_ID = "2";
            public const string LBL_QUALITYSTATUS_ID = @"TORDENIA_0001";
            public const string CMB_QUALITYSTATUS_ID = @"TORDENIA_0002";
            public const string BTN_CHANGE_ID = @"TORDENIA_0003";
            public const string LBL_REASONS_ID = @"TORDENIA_0004";
            public const string CMB_REASONS_ID = @"TORDENIA_0005";
            public const string LBL_REASONFREETEXT_ID = @"TORDENIA_0006";
            public const string TXT_REASONFREETEXT_ID = @"TORDENIA_0007";
            public const string LBL_QTY_ID = @"TORDENIA_L_01";
            public const string TXT_QTY_ID = @"TORDENIA_T_01";
            public const string LBL_MAX_QTY_ID = @"TORDENIA_L_01_2";
            public const string LBL_QTY_UOM2_ID = @"TORDENIA_L_02";
            public const string TXT_QTY_UOM2_ID = @"TORDENIA_T_02";
            public const string LBL_MAX_QTY_UOM2_ID = @"TORDENIA_L_02_2";
        }

        /// <summary>
        /// A copy of the UI language culture with the client's decimal and thousands separators,
        /// used both to format the prefilled maximums and to parse what the user types, so the two
        /// always agree.
        /// </summary>
        private System.Globalization.CultureInfo m_fmtProvGui;
        private SboComboBox m_cmbQualityStatus;
        private SboButton m_btnChange;
        private SboComboBox m_cmbReasons;
        private SboMultiLineEditText m_txtReasonFreeText;
        /// <summary>
        /// The shortest free-text reason accepted when the free-text box is enabled.
        /// </summary>
        private const int m_minimumNumberOfCharacters = 10;
        /// <summary>
        /// Maps each reason code to whether it needs free text; filled once in Initialize and read
        /// on every reason selection.
        /// </summary>
        private TordeniaDictionary<string, bool> m_reasonCodesRequireFreeText;
        private SboEditText m_txtQuantity;
        private SboStaticText m_lblMaxQuantity;
        private SboEditText m_txtQuantityUom2;
        private SboStaticText m_lblMaxQuantityUom2;
        /// <summary>
        /// The upper bound for the quantity field, read from the single inventory record; it stays
        /// 0 when several keys are given or no row is found.
        /// </summary>
        private double m_maxQty;
        /// <summary>
        /// Nullable because the second-unit column can be empty; the value is only dereferenced for
        /// catch-weight items.
        /// </summary>
        private double? m_maxQtyUom2;
        /// <summary>
        /// Target status codes whose transition asks for a reason; rebuilt each time
        /// FillQualityStatusComboBox runs and read by the status Select handler.
        /// </summary>
        private Collection<string> m_listOfTransitionsWithReason;
        #endregion

        #region Property declaration section

        private String m_sourceQualityStatusCode = null;
        /// <summary>
        /// The status the records are currently in; it is passed to the provider to get the allowed
        /// target statuses, so it must be set before Initialize.
        /// </summary>
        public String SourceQualityStatusCode
        {
            get { return m_sourceQualityStatusCode; }
            set { m_sourceQualityStatusCode = value; }
        }

        private Collection<int> m_inventoryKeyCollection;
        /// <summary>
        /// Must be set before Initialize, which reads its Count. One key allows partial quantities,
        /// while more keys move the records without quantities.
        /// </summary>
        public Collection<int> InventoryKeyCollection
        {
            get { return m_inventoryKeyCollection; }
            set { m_inventoryKeyCollection = value; }
        }
        #endregion

        #region Constructors
        
        /// <summary>
        /// Class constructor for a copied form
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="formUID"></param>
        /// <param name="parentForm"></param>
        public TordeniaChangeQualityStatusForm(SboAddOn parent, String formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
            
        }

        /// <summary> 
        /// Class constructor
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="parentForm"></param>
        public TordeniaChangeQualityStatusForm(SboAddOn parent, SboForm parentForm)
            : base(parent, parentForm)
        {
            
        }

        #endregion

        #region Initialization

        public override void Initialize()
        {
            base.Initialize();

            m_cmbQualityStatus = Controls.Get<SboComboBox>(Definitions.CMB_QUALITYSTATUS_ID);
            m_cmbQualityStatus.Select += this.m_cmbQualityStatus_Select;

            m_btnChange = Controls.Get<SboButton>(Definitions.BTN_CHANGE_ID);
            m_btnChange.Click += this.m_btnChange_Click;

            m_cmbReasons = Controls.Get<SboComboBox>(Definitions.CMB_REASONS_ID);
            m_cmbReasons.Select += this.m_cmbReasons_Select;
            m_cmbReasons.DisplayValidValueDescription = true;
            
            m_txtReasonFreeText = Controls.Get<SboMultiLineEditText>(Definitions.TXT_REASONFREETEXT_ID);
            m_txtReasonFreeText.Enabled = false;
            
            m_txtQuantity = Controls.Get<SboEditText>(Definitions.TXT_QTY_ID);
            m_txtQuantity.Validate += this.m_txtQuantity_Validate;

            m_lblMaxQuantity = Controls.Get<SboStaticText>(Definitions.LBL_MAX_QTY_ID);
            
            m_txtQuantityUom2 = Controls.Get<SboEditText>(Definitions.TXT_QTY_UOM2_ID);
            m_txtQuantityUom2.Validate += this.m_txtQuantityUom2_Validate;

            m_lblMaxQuantityUom2 = Controls.Get<SboStaticText>(Definitions.LBL_MAX_QTY_UOM2_ID);
            // Quantities are only entered for a single record; with several keys the click handler
            // passes just the key collection to the provider.
            m_txtQuantity.Enabled = (m_inventoryKeyCollection.Count == 1);
            m_txtQuantityUom2.Enabled = (m_inventoryKeyCollection.Count == 1);
            
            // The culture is cloned so that changing the separators below does not alter the
            // shared Parent.Language object.
            m_fmtProvGui = (System.Globalization.CultureInfo)Parent.Language.Clone();

            m_fmtProvGui.NumberFormat.NumberDecimalSeparator = StartUpValues.GetStartUpValuesForClient().DecimalsSeparator;
            m_fmtProvGui.NumberFormat.NumberGroupSeparator = StartUpValues.GetStartUpValuesForClient().ThousandsSeparator;

            if (m_inventoryKeyCollection.Count == 1)
            {
                // The read runs inside its own transaction scope, which is completed only after
                // the recordset has been consumed.
                using (var tScope = TordeniaDbConnection.GetNewTransactionScope())
                using (var conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    var providerItem = new TordeniaItemAllConnectionsProvider(conn);
                    string getInventoryQuery = SboCommands.GetQueryGetInventoryForKey(m_inventoryKeyCollection, conn.DbTool);
                    using (var rs = SboRecordsetHelper.RunQuery(s_log, getInventoryQuery, conn, null))
                    {
                        // With no row, both quantity fields stay empty and m_maxQty stays 0.
                        if (!rs.EoF)
                        {
                            m_maxQtyUom2 = rs.GetTypedValue<double?>("QuantityUom2");
                            m_maxQty = rs.GetTypedValue<double>("Quantity");
                            var forItem = providerItem.GetCachedItemInfo(rs.GetTypedValue<string>("ItemCode"));
                            m_lblMaxQuantity.Caption = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.ChangeQualityStatusForm.LblMaxQuantity", m_maxQty, rs.GetTypedValue<string>("InvntryUom"));
                            m_txtQuantity.Value = m_maxQty.ToString(m_fmtProvGui);

                            // Only catch-weight items get a second-unit value. For other items the
                            // field is disabled, so the click handler sends null as qtyUom2.
                            if (forItem.IsCatchWeightItem)
                            {
                                m_lblMaxQuantityUom2.Caption = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.ChangeQualityStatusForm.LblInventoryWeight", m_maxQtyUom2.Value, rs.GetTypedValue<string>("U_TORDENIA_UOM2"));
                                m_txtQuantityUom2.Value = m_maxQtyUom2.Value.ToString(m_fmtProvGui);
                            }
                            else
                            {
                                m_txtQuantityUom2.Enabled = false;
                            }
                        }
                    }
                    tScope.Complete();
                }
            }

            // The dictionary must exist before the reason combo's Select handler can fire, because
            // that handler indexes it directly.
            m_reasonCodesRequireFreeText = new TordeniaDictionary<string, bool>();
            FillReasonComboBoxAndFillDictionary(m_cmbReasons, m_reasonCodesRequireFreeText);

            // The status combo is filled last, because filling it also builds
            // m_listOfTransitionsWithReason, which the status Select handler needs.
            FillQualityStatusComboBox(m_cmbQualityStatus);
            ActiveControl = m_cmbQualityStatus;
        }

        /// <summary>
        /// Runs before the value is accepted. An empty value passes. A non-numeric value shows a
        /// status-bar error and fails validation. A value above m_maxQty shows a message box and
        /// fails. Example: with m_maxQty 12.5, typing 13 is rejected, while 12.5 passes.
        /// </summary>
        private void m_txtQuantity_Validate(object sender, ItemEventArgs e)
        {
            if (e.BeforeAction)
            {
                if (!string.IsNullOrEmpty(m_txtQuantity.Value))
                {
                    double result;
                    if (!double.TryParse(m_txtQuantity.Value, System.Globalization.NumberStyles.Float, m_fmtProvGui, out result))
                    {
                        Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric",
                                                                 SboStatusBarMessageTime.Medium,
                                                                 SboStatusBarMessageType.Error);
                        e.ActionSucces = false;
                    }

                    if (result > m_maxQty)
                    {
                        Parent.ShowMessageBoxLocalized("Logex.AddOn.ChangeQualityStatusForm.Errors.ExceededMaxQuantity", System.Windows.Forms.MessageBoxButtons.OK);
                        e.ActionSucces = false;
                    }
                }
            }
        }   
        /// <summary>
        /// Checks only that a non-empty value parses with the GUI culture; unlike the first
        /// quantity, there is no maximum check here.
        /// </summary>
        private void m_txtQuantityUom2_Validate(object sender, ItemEventArgs e)
        {
            if (e.BeforeAction)
            {
                if (!string.IsNullOrEmpty(m_txtQuantityUom2.Value))
                {
                    double result;
                    if (!double.TryParse(m_txtQuantityUom2.Value, System.Globalization.NumberStyles.Float, m_fmtProvGui, out result))
                    {
                        Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric",
                                                                 SboStatusBarMessageTime.Medium,
                                                                 SboStatusBarMessageType.Error);
                        e.ActionSucces = false;
                    }
                }
            }
        }
        /// <summary>
        /// Runs after the selection. A code not in the dictionary, such as the blank first entry,
        /// leaves the free-text box enabled or disabled as it was.
        /// </summary>
        private void m_cmbReasons_Select(object sender, SboComboBoxEventArgs e)
        {
            if (!e.BeforeAction)
            {
                if (m_reasonCodesRequireFreeText.ContainsKey(m_cmbReasons.Selected.Value))
                {
                    m_txtReasonFreeText.Enabled = m_reasonCodesRequireFreeText[m_cmbReasons.Selected.Value];
                }
            }
        }
        
        /// <summary>
        /// Runs after the selection. Both branches reset the reason to the first entry, the blank
        /// value added first when the reasons were filled, so a reason picked for an earlier status
        /// never carries over.
        /// </summary>
        private void m_cmbQualityStatus_Select(object sender, SboComboBoxEventArgs e)
        {
            if (!e.BeforeAction)
            {
                if (m_listOfTransitionsWithReason.Contains(m_cmbQualityStatus.Selected.Value))
                {
                    m_cmbReasons.Enabled = true;
                    m_cmbReasons.SetSelection(0);
                }
                else
                {
                    //Have to empty reason, because Quality status moves doesn't require reasons
                    m_cmbReasons.Enabled = false;
                    m_txtReasonFreeText.Enabled = false;
                    // Resetting to blank matters even while the combo is disabled, because the
                    // click handler still copies any non-blank selected reason into ReasonInfo.
                    m_cmbReasons.SetSelection(0);
                    
                }
            }
        }

        /// <summary>
        /// Lists the target statuses allowed from SourceQualityStatusCode for the current user. A
        /// transition counts as asking for a reason only when AskForReason is exactly "Y"; any
        /// other value, including null, means no reason is needed.
        /// </summary>
        private void FillQualityStatusComboBox(SboComboBox comboBox)
        {
            comboBox.ValidValues.Clear();

            m_listOfTransitionsWithReason = new Collection<string>();

            using (var conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {
                using (TordeniaGetAllQualityStatusesView view = new TordeniaQualityStatusProvider(conn).GetQualityStatusTransitions(this.SourceQualityStatusCode, conn.InternalKeySboUser))
                {
                    while (!view.EoF)
                    {
                        comboBox.ValidValues.Add(view.Code, view.Name);

                        if (view.GetTypedValue<String>("AskForReason") == "Y")
                        {
                            m_listOfTransitionsWithReason.Add(view.Code);
                        }

                        view.MoveNext();
                    }
                }
            }
        }

        #region Reason

        /// <summary>
        /// This method is responsible for filling combobox and dictionary with reason's code and information if this reasons needs free text.
        /// </summary>
        /// <param name="comboBox">comboBox that should be filled.</param>
        private void FillReasonComboBoxAndFillDictionary(SboComboBox comboBox, TordeniaDictionary<String, bool> reasonsCodesNeedsFreeText)
        {
            // Clears old entries so repeated calls do not duplicate values.
            comboBox.ValidValues.Clear();

            //TORDENIA_BUGFIX: dodanie pustego stringa dla defaultowej wartosci
            comboBox.ValidValues.Add("", "");

            using (var conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {
                using (ISboRecordset view = new Fensanix.Sbo.Logex.Data.Providers.TordeniaReasonProvider(conn).GetAllReasonsView(true))
                {
                    while (!view.EoF)
                    {
                        comboBox.ValidValues.Add(view.GetTypedValue<string>("Code"), view.GetTypedValue<string>("Name"));
                        // The same Code read above is the dictionary key, and RequiresFreeText "Y"
                        // maps to true while anything else maps to false.
                        reasonsCodesNeedsFreeText.Add(view.GetTypedValue<string>("Code"), view.GetTypedValue<string>("RequiresFreeText") == "Y");
                        view.MoveNext();
                    }
                }
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// The checks run in order: a selected status, a non-empty quantity when that field is
        /// enabled, a reason when the reason combo is enabled, then the free-text length when that
        /// box is enabled. Each failure returns before any database work is done.
        /// </summary>
        private void m_btnChange_Click(object sender, SboButtonEventArgs e)
        {
            var reasonInfo = new ReasonInfo();
            double? qty = null;
            double? qtyUom2 = null;

            if (m_cmbQualityStatus.Selected == null)
            {
                // With no status chosen, focus moves back to the status combo and nothing else
                // happens.
                ActiveControl = m_cmbQualityStatus;
                return;
            }
            
            if (m_txtQuantity.Enabled)
            {
                if (string.IsNullOrEmpty(m_txtQuantity.Value))
                {
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                    return;
                }
                // The value has already passed the Validate handler, so only emptiness is checked
                // here before parsing with the same culture.
                qty = double.Parse(m_txtQuantity.Value, m_fmtProvGui);
            }

            if (m_txtQuantityUom2.Enabled)
            {
                qtyUom2 = double.Parse(m_txtQuantityUom2.Value, m_fmtProvGui);
            }

            if (m_cmbReasons.Enabled)
            {
                if (m_cmbReasons.Selected == null || String.IsNullOrEmpty(m_cmbReasons.Selected.Value))
                {
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.TordeniaChangeQualityStatusForm.Errors.ReasonRequired", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                    return;
                }
            }

            // Example: with the box enabled, "damaged" has 7 characters, fewer than 10, so it is
            // rejected and the minimum is shown in the message.
            if (m_txtReasonFreeText.Enabled && m_txtReasonFreeText.Value.Length < m_minimumNumberOfCharacters)
            {
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.TordeniaChangeQualityStatusForm.Errors.ReasonFreeTextMininumNumberOfCharacters", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, m_minimumNumberOfCharacters.ToString());
                return;
            }

            using (var tScope = TordeniaDbConnection.GetNewTransactionScope())
            using (var conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {   
                // ReasonInfo stays at its default when no real reason is selected, so transitions
                // without a reason send an empty ReasonInfo.
                if (m_cmbReasons.Selected != null && !String.IsNullOrEmpty(m_cmbReasons.Selected.Value))
                {
                    reasonInfo.ReasonCode = m_cmbReasons.Selected.Value;
                    reasonInfo.ReasonFreeText = m_txtReasonFreeText.Value;
                }

                var moveProvider = new TordeniaMoveProvider(conn);
                // A single key goes in a dictionary mapping the key to the pair (qty, qtyUom2),
                // where qtyUom2 is null for items that are not catch-weight. Several keys use the
                // overload that takes only the key collection.
                if (InventoryKeyCollection.Count == 1)
                {
                    var qtyAndUom2 = new TordeniaDictionary<int, KeyValuePair<double?, double?>>();
                    qtyAndUom2.Add(InventoryKeyCollection[0], new KeyValuePair<double?, double?>(qty, qtyUom2));
                    moveProvider.ChangeQualityStatus(qtyAndUom2, m_cmbQualityStatus.Selected.Value, reasonInfo, null);
                }
                else
                {
                    moveProvider.ChangeQualityStatus(InventoryKeyCollection, m_cmbQualityStatus.Selected.Value, reasonInfo);
                }

                // The scope is completed only after the provider call returns, so the move is not
                // committed if that call throws.
                tScope.Complete();
            }
            // After the change is committed, an inventory report parent reloads its data so it
            // shows the new statuses before this form closes.
            if (ParentForm is TordeniaInventoryReportForm)
            {
                ((TordeniaInventoryReportForm)ParentForm).GetDataFromDB(false);
            }

            Close();
        }
    }
}
