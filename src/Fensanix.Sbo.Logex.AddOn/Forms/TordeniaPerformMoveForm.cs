/*
 * Moves one or more inventory records to a destination storage location, optionally carrying their
 * reservations along. Initialize reads the stock rows for ListOfInventoryKeysToMove, sets the
 * quantity limits and, for a single record, fills a reservation combo from a DataSet that the
 * execute handler later reads by row index. The execute handler validates the input again, asks
 * for confirmation, moves reservations, builds one MoveItemInfo per inventory row, checks the
 * destination location and posts the move, all inside one transaction scope. The validate handlers
 * and the combo handler keep m_selectMaxQty and the quantity text in step. ProcessFormXml fills
 * localized texts into the form XML.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Transactions;
using System.Windows.Forms;
using System.Xml;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.SboGui.SboXml;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.PickListController;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;
using FensanixException = Fensanix.Foundation.FensanixException;

using FormattingHelper = Fensanix.Foundation.SlimScreen.WinGui.FormattingHelper;

namespace Fensanix.Sbo.Logex.AddOn.Forms {
    /// <summary>
    /// The form comes from the embedded .srf resource. Implementing IFormXmlProcessor lets
    /// ProcessFormXml localize that XML, and the form type string here is repeated as a literal in
    /// AddFormattedSearch.
    /// </summary>
    [SboForm(SboFormLoadType.XmlFile, "TORDENIA_0043", SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaPerformMoveForm.srf")]
    public class TordeniaPerformMoveForm : SboForm, IFormXmlProcessor {
        /// <summary>
        /// Shared logger, passed into the query helpers and used for exceptions caught in the
        /// execute handler.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Item IDs of the controls in the .srf file, plus the special values used as keys in the
        /// reservation combo.
        /// </summary>
        private static class Defs {
            public const string DST_LOCATION_LABEL_ID     = "TORDENIA_LBL002";
            public const string DST_LOCATION_TEXTBOX_ID   = "TORDENIA_TXT002";
            public const string EXECUTE_BUTTON_ID         = "TORDENIA_BTN101";
            public const string LBL_QTY_ID                = "TORDENIA_L_01"; 
            public const string TXT_QTY_ID                = "TORDENIA_T_01";
            public const string LBL_MAX_QTY_ID            = "TORDENIA_L_01_2";
            public const string LBL_QTY_UOM2_ID           = "TORDENIA_L_02"; 
            public const string TXT_QTY_UOM2_ID           = "TORDENIA_T_02";
            public const string LBL_MAX_QTY_UOM2_ID       = "TORDENIA_L_02_2";

            public const string LBL_SELECT_RESERVATION = "TORDENIA_LBL_RE";
            public const string CMB_SELECT_RESERVATION = "TORDENIA_CMB_RE"; 
            /// <summary>
            /// Key of the combo entry that moves the whole stock. The execute handler tests it with
            /// StartsWith in the partial-quantity check and with equality when choosing the
            /// reservation move.
            /// </summary>
            public const string SELECT_RESERVATION_ALL = "ALL";
            /// <summary>
            /// Each reservation entry key starts with this character followed by the 1-based row
            /// number, and the execute handler parses that number back.
            /// </summary>
            public const char SELECT_RESERVATION_PREFIX = 'R'; 

        }

        /// <summary>
        /// The free-stock label is also used as the free-stock combo key. That key is neither ALL
        /// nor an R-number, so choosing it moves no reservation in the execute handler.
        /// </summary>
        public static string s_labelFreeStock;
        public static string s_labelReservationForBeasWorkOrder;
        public static string s_labelReservationForSalesOrder;

        private SboEditText m_txtDstLocation;
        private SboButton m_btnExecute;
        /// <summary>
        /// Client culture with the client's separators. It is used to format every quantity written
        /// into the text boxes and to parse every value read from them.
        /// </summary>
        private CultureInfo m_fmtProvGui;

        private SboEditText m_txtQuantity;
        private SboStaticText m_lblMaxQuantity;

        private SboEditText m_txtQuantityUom2;
        private SboStaticText m_lblMaxQuantityUom2;

        private SboStaticText m_lblSelectReservation;
        private SboComboBox m_cmbSelectReservation;

        /// <summary>
        /// These four source fields are set only when reservations are listed row by row, and they
        /// feed the per-row reservation moves in the execute handler.
        /// </summary>
        private string m_sourceLocationCode;
        private string m_itemCode;
        private string m_sourceQualityStatusCode;
        private int? m_itemTransactionalInfoKey;
        /// <summary>
        /// Null when there is nothing to carry along. Otherwise Tables[0] holds one row per
        /// reservation, and combo entries R1 to Rn map to rows 0 to n-1.
        /// </summary>
        private DataSet m_dsBeasReservationsAndFreeStock;
        /// <summary>
        /// LUIDs whose reservations may move. The list is empty when none was found, and it becomes
        /// null once LoadComboBoxSelectReservation finds no reservations.
        /// </summary>
        private List<int> m_luids;
        /// <summary>
        /// Filled only when several keys are moved, with the keys of rows that have no LUID.
        /// </summary>
        private List<int> m_listOfInventoryKeysWithoutLuidToMove;
        /// <summary>
        /// Quantity of the single stock row. It stays at zero when several keys are moved, because
        /// only the single-key path sets it.
        /// </summary>
        private double m_maxQty;
        /// <summary>
        /// Upper limit of the currently selected combo entry. It is never larger than m_maxQty
        /// after Initialize, since both start at the same value.
        /// </summary>
        private double m_selectMaxQty; 
        /// <summary>
        /// Only read for catch-weight items, where it fills the second quantity field.
        /// </summary>
        private double? m_maxQtyUom2;
        /// <summary>
        /// Codes of the statuses that can be shipped or shipped under quarantine. They are loaded
        /// once per Initialize and drive the free-stock check in the execute handler.
        /// </summary>
        private List<string> m_canBeShippedQualityStatuses;
        /// <summary>
        /// Null when several keys are moved.
        /// </summary>
        private TordeniaItemInfo m_iteminfo; 

        public TordeniaPerformMoveForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm) {}
        public TordeniaPerformMoveForm(SboAddOn parent, SboForm parentForm) : base(parent, parentForm) { }

        /// <summary>
        /// The SBO warehouse the stock comes from. It decides the source Tordenia warehouse and is
        /// the warehouse whose free quantity is checked.
        /// </summary>
        public string FromSboWarehouseCode { get; set; }

        /// <summary>
        /// Must be set before Initialize runs. Its count decides between single-record behaviour
        /// (editable quantities, reservation combo) and multi-record behaviour everywhere in this
        /// class.
        /// </summary>
        public IList<int> ListOfInventoryKeysToMove { get; set; } 

        /// <summary>
        /// Binds the controls and handlers first, because the stock read below writes into the
        /// labels, text boxes and combo.
        /// </summary>
        public override void Initialize() {
            base.Initialize();

            m_txtDstLocation = Controls.Get<SboEditText>(Defs.DST_LOCATION_TEXTBOX_ID);
            
            m_cmbSelectReservation = Controls.Get<SboComboBox>(Defs.CMB_SELECT_RESERVATION);
            m_cmbSelectReservation.AffectsFormMode = false;
            m_cmbSelectReservation.Select += SelectReservationCombo_Select;
            m_lblSelectReservation = Controls.Get<SboStaticText>(Defs.LBL_SELECT_RESERVATION);

            m_btnExecute = Controls.Get<SboButton>(Defs.EXECUTE_BUTTON_ID);
            m_btnExecute.Click += m_btnExecute_Click;
            
            m_txtQuantity = Controls.Get<SboEditText>(Defs.TXT_QTY_ID);
            m_txtQuantity.Validate += m_txtQuantity_Validate;
            m_lblMaxQuantity = Controls.Get<SboStaticText>(Defs.LBL_MAX_QTY_ID);

            m_txtQuantityUom2 = Controls.Get<SboEditText>(Defs.TXT_QTY_UOM2_ID);
            m_txtQuantityUom2.Validate += m_txtQuantityUom2_Validate;
            m_lblMaxQuantityUom2 = Controls.Get<SboStaticText>(Defs.LBL_MAX_QTY_UOM2_ID);

            // Quantities can be edited only for one record. With several records both fields stay
            // disabled, the execute handler skips them, and each record moves its full quantity.
            m_txtQuantity.Enabled = ListOfInventoryKeysToMove.Count == 1;
            m_txtQuantityUom2.Enabled = ListOfInventoryKeysToMove.Count == 1;

            // The culture is cloned so that setting the client's separators does not change the
            // shared Parent.Language. With decimal "," and group ".", "1.234,5" parses as 1234.5.
            m_fmtProvGui = (CultureInfo)Parent.Language.Clone();
            m_fmtProvGui.NumberFormat.NumberDecimalSeparator = StartUpValues.GetStartUpValuesForClient().DecimalsSeparator;
            m_fmtProvGui.NumberFormat.NumberGroupSeparator = StartUpValues.GetStartUpValuesForClient().ThousandsSeparator;

            // Reset on each Initialize, so values from an earlier use of the form do not carry
            // over.
            m_dsBeasReservationsAndFreeStock = null;
            m_luids = new List<int>();
            m_listOfInventoryKeysWithoutLuidToMove = new List<int>();
            // The scope is completed even though it only reads, so disposing it does not abort.
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope()) {
                using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct)) {
                    string sourceLocationCode = null;
                    string itemCode = null;
                    string sourceQualityStatusCode = null;
                    string invntryUom = null;
                    int? itemTransactionalInfoKey = null;
                    int? sourceLogisticUnitIdentKey = null;

                    TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(dbConn);
                    // One query covers all keys. In the single-key case only the first row is
                    // read, while the multi-key loop walks every row.
                    string query = SboCommands.GetQueryGetInventoryForKey(ListOfInventoryKeysToMove, dbConn.DbTool);
                    using (var dt = SboRecordsetHelper.RunQuery(s_log, query, dbConn)) {
                        // An empty result leaves both limits at zero and the combo empty.
                        if (!dt.EoF) {
                            if (ListOfInventoryKeysToMove.Count == 1) {
                                // Kept nullable because the second unit of measure is optional.
                                m_maxQtyUom2 = dt.GetTypedValue<double?>("QuantityUom2");
                                // Both limits start at the full quantity. m_selectMaxQty is then
                                // narrowed to the chosen reservation entry.
                                m_selectMaxQty = m_maxQty = dt.GetTypedValue<double>("Quantity");
                                m_iteminfo = itemProvider.GetCachedItemInfo(dt.GetTypedValue<string>("ItemCode"));
                                itemCode = m_iteminfo.ItemCode;
                                sourceLocationCode = dt.GetTypedValue<string>("StorLocCode");
                                sourceQualityStatusCode = dt.GetTypedValue<string>("QualityStatusCode");
                                sourceLogisticUnitIdentKey = dt.GetTypedValue<int?>("LogUnitIdentKey");
                                itemTransactionalInfoKey = dt.GetTypedValue<int?>("ItemTransactionalInfoKey");
                                invntryUom = dt.GetTypedValue<string>("InvntryUom");

                                // The caption shows the full quantity of the row with its
                                // inventory unit, and the text box starts at that full amount.
                                m_lblMaxQuantity.Caption = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.PerformMoveForm.LblMaxQuantity", m_maxQty, dt.GetTypedValue<string>("InvntryUom"));
                                m_txtQuantity.Value = m_maxQty.ToString(m_fmtProvGui);
                                // For items without catch weight the second quantity field is
                                // disabled, so the execute handler later passes a null second
                                // quantity.
                                if(m_iteminfo.IsCatchWeightItem) {
                                    m_lblMaxQuantityUom2.Caption = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.PerformMoveForm.LblInventoryWeight", m_maxQtyUom2.Value, dt.GetTypedValue<string>("U_TORDENIA_UOM2"));
                                    m_txtQuantityUom2.Value = m_maxQtyUom2.Value.ToString(m_fmtProvGui);
                                }
                                else {
                                    m_txtQuantityUom2.Enabled = false;
                                }
                                // Reservations are only loaded when the integration is supported
                                // and the item and location are known. The LUID is kept so
                                // reservations can follow the unit.
                                if(StartUpValues.GetStartUpValuesForClient().IsBeasVersionSupportedByWMS && !(itemCode == null || sourceLocationCode == null)) {
                                    // A row without a LUID adds nothing here, so m_luids can stay
                                    // empty while reservations are still loaded.
                                    if(sourceLogisticUnitIdentKey != null)
                                        m_luids.Add(sourceLogisticUnitIdentKey.Value);
                                    LoadComboBoxSelectReservation(dbConn, sourceLocationCode, sourceLogisticUnitIdentKey, itemCode, itemTransactionalInfoKey, sourceQualityStatusCode, invntryUom);
                                }
                            }
                            else {
                                // With several keys there is no single item. Distinct LUIDs and
                                // the keys of rows without a LUID are collected separately for the
                                // reservation moves.
                                m_iteminfo = null; 
                                // When the integration flag is off, both lists stay empty and the
                                // multi-key path moves no reservations.
                                if(StartUpValues.GetStartUpValuesForClient().IsBeasVersionSupportedByWMS) {
                                    while(!dt.EoF) {
                                        var luid = dt.GetTypedValue<int?>("LogUnitIdentKey");
                                        if(luid != null) {
                                            // Several rows on the same LUID add it once. For
                                            // example, three rows on LUID 7 and one on LUID 9 give
                                            // the list 7 and 9.
                                            if(!m_luids.Contains(luid.Value))
                                                m_luids.Add(luid.Value);
                                        }
                                        else {
                                            // Rows without a LUID are collected by their inventory
                                            // key, so their reservations can later be fetched by
                                            // key.
                                            m_listOfInventoryKeysWithoutLuidToMove.Add(dt.GetTypedValue<int>("InternalKey"));
                                        }
                                        dt.MoveNext();
                                    }
                                }
                            }
                        }
                    }
                }
                ts.Complete();
            }

            // Loaded on its own connection after the scope above has completed.
            m_canBeShippedQualityStatuses = GetCanBeShippedQualityStatuses();

            AddFormattedSearch();

            // Focus starts on the destination box, the one field that must always be filled in.
            this.ActiveControl = m_txtDstLocation;
        }

        /// <summary>
        /// Builds the combo for a single stock row. When all entries are added, they come in this
        /// order: ALL, free stock if MC_FFRST is set, one entry per reservation, then free stock if
        /// MC_FFRST is not set. The first entry is then selected.
        /// </summary>
        private void LoadComboBoxSelectReservation(TordeniaDbConnection dbConn, string locationCode, int? luid, string itemCode, int? itriKey, string qualityStatusCode, string uom) { 
            var pVals = new TordeniaMoveProvider(dbConn).GetParametersMoveController();
            // The parameter defaults to false, so free stock is listed after the reservations
            // unless it is configured otherwise.
            var freeFirst = TordeniaParameterValueProvider.GetParameterValue(pVals, "MC_FFRST", false);

            var itemProvider = new TordeniaItemAllConnectionsProvider(dbConn);
            var itemInfo = itemProvider.GetCachedItemInfo(itemCode);

            // Cleared before any early return, so an earlier fill never survives a reload.
            m_cmbSelectReservation.ValidValues.Clear();
            var beasProvider = new BeasIntegrationProviderBase(dbConn);
            // Reservations are read for the exact combination of location, LUID, item,
            // transactional info and quality status of the stock row.
            m_dsBeasReservationsAndFreeStock = beasProvider.GetBeasReservation(locationCode, luid, itemCode, itriKey, qualityStatusCode);
            // No reservations means there is nothing to select or carry along. m_luids is set to
            // null as well, and the execute path then skips all reservation moves for a single
            // key.
            if (m_dsBeasReservationsAndFreeStock == null || m_dsBeasReservationsAndFreeStock.Tables[0].Rows.Count == 0) {
                m_dsBeasReservationsAndFreeStock = null;
                m_luids = null; 
                return;
            }

            // Serial numbers tracked per location cannot be split by reservation. Only an "ALL"
            // entry with the full quantity is offered, and the method returns before the source
            // fields below are set.
            if(((itemInfo.HasSAPSerialNumber || itemInfo.HasSerialNumber) && itemInfo.TrackLocationSerialNumber)) {
                // Every combo description starts with "#" followed by the formatted quantity.
                // SelectReservationCombo_Select parses that text back, so changing this format
                // breaks the parse.
                m_cmbSelectReservation.ValidValues.Add(Defs.SELECT_RESERVATION_ALL, "#" + FormattingHelper.BuildQuantity(m_maxQty, uom, false));
                m_cmbSelectReservation.Enabled = true;
                m_cmbSelectReservation.SetSelection(0);
                return; 
            }

            // Stored for the execute handler, which passes them to the per-row reservation moves.
            m_sourceLocationCode = locationCode;
            m_itemCode = itemCode;
            m_sourceQualityStatusCode = qualityStatusCode;
            m_itemTransactionalInfoKey = itriKey;
        
            // The labels are cached in static fields on the first load and shared by all later
            // instances of the form.
            if (string.IsNullOrEmpty(s_labelFreeStock)) {
                s_labelFreeStock = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.PerformMoveForm.FreeStockLabel");
                s_labelReservationForBeasWorkOrder = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.PerformMoveForm.ReservedBeasWo");
                s_labelReservationForSalesOrder = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.PerformMoveForm.ReservedBeasSo");
            }

            var tordeniaWarehouseProvider = new TordeniaOseWarehouseProvider(dbConn);
            // Free stock is queried for the same key fields as the reservations, with the
            // warehouse taken from the location.
            string query = SboCommands.GetFreeStockFromViewForMove(itemCode, tordeniaWarehouseProvider.GetWarehouseOfElement(locationCode), locationCode, luid, itriKey, qualityStatusCode, dbConn.DbTool); 
            double freeQtyDetail = 0;
            using (var dt = SboRecordsetHelper.RunQuery(s_log, query, dbConn)) {
                if (!dt.EoF) {
                    // Only the first row of the result is used. The sum starts at 0, so an empty
                    // result means no free stock.
                    freeQtyDetail += dt.GetTypedValue<double>("FreeQuantityDetail");
                }
            }

            // Total reserved quantity over every reservation row, used only for the ALL entry.
            double sumReservedQty = 0;
            for (int i = 0; i < m_dsBeasReservationsAndFreeStock.Tables[0].Rows.Count; i++) {
                sumReservedQty += Convert.ToDouble(this.m_dsBeasReservationsAndFreeStock.Tables[0].Rows[i]["ReservedQty"]); 
            }

            // "ALL" is offered only when there is more than one reservation or some free stock.
            // Its quantity is the free stock plus all reservations. For example, 5 free plus
            // reservations of 3 and 2 shows 10.
            if(m_dsBeasReservationsAndFreeStock.Tables[0].Rows.Count > 1 || freeQtyDetail > 0) {
                m_cmbSelectReservation.ValidValues.Add(Defs.SELECT_RESERVATION_ALL, "#" + FormattingHelper.BuildQuantity(freeQtyDetail + sumReservedQty, uom, false));
            }
            // The free-stock entry uses the free quantity alone, without the reservations.
            if (freeFirst && freeQtyDetail > 0) 
                m_cmbSelectReservation.ValidValues.Add(s_labelFreeStock, "#" + FormattingHelper.BuildQuantity(freeQtyDetail, uom, false));

            for (int i = 0; i < m_dsBeasReservationsAndFreeStock.Tables[0].Rows.Count; i++) {
                // The value is trimmed before the switch so that padded column values still match
                // "wo" or "17".
                string baseType = m_dsBeasReservationsAndFreeStock.Tables[0].Rows[i]["BaseType"].ToString().Trim();
                string reservationLabel;
                switch (baseType) {
                    // BaseType "wo" is labeled as a work order and "17" as a sales order. Any
                    // other value shows its raw code.
                    case "wo":
                        reservationLabel = s_labelReservationForBeasWorkOrder;
                        break;
                    case "17":
                        reservationLabel = s_labelReservationForSalesOrder;
                        break;
                    default:
                        reservationLabel = $"Unknown BaseType ({baseType})";
                        break;
                }
                string reservationKey;
                int baseEntry = Convert.ToInt32(this.m_dsBeasReservationsAndFreeStock.Tables[0].Rows[i]["BaseEntry"]);
                int baseLine = Convert.ToInt32(this.m_dsBeasReservationsAndFreeStock.Tables[0].Rows[i]["BaseLine"]);
                // A label with a placeholder receives "entry/line" for work orders and the entry
                // for others. Otherwise the entry is appended only when positive.
                if (reservationLabel.Contains("{0}")) {
                    reservationKey = string.Format(reservationLabel, baseType == "wo" ? string.Format("{0}/{1}", baseEntry, baseLine) : baseEntry.ToString());
                }
                else {                  
                    // For example, a label without a placeholder and entry 34 gives "<label>: 34".
                    // An entry of 0 or less shows the label alone.
                    if (baseEntry > 0) 
                        reservationKey = string.Format("{0}: {1}", reservationLabel, baseEntry);
                    else
                        reservationKey = reservationLabel;
                }
                // The description shows the quantity of this one reservation row.
                string comboBoxDesc = "#" + FormattingHelper.BuildQuantity(Convert.ToDouble(this.m_dsBeasReservationsAndFreeStock.Tables[0].Rows[i]["ReservedQty"]), uom, false);
                string distNumber = this.m_dsBeasReservationsAndFreeStock.Tables[0].Rows[i]["DistNumber"].ToString().Trim();
                // The distribution number is shown only when there is no batch number and it is
                // not "-".
                if (string.IsNullOrEmpty(this.m_dsBeasReservationsAndFreeStock.Tables[0].Rows[i]["BatchNumber"].ToString()) && !string.IsNullOrEmpty(distNumber) && distNumber != "-") 
                    comboBoxDesc += " [ " + distNumber + " ]";
                // The number before the colon is the only link from a combo entry back to its
                // DataSet row. It also keeps two reservations with the same label distinct. For
                // example, row index 2 gets the key "R3: ..." .
                m_cmbSelectReservation.ValidValues.Add($"{Defs.SELECT_RESERVATION_PREFIX}{i + 1}: " + reservationKey, comboBoxDesc);
            }

            // Free stock is added last when MC_FFRST is off, so it follows every reservation.
            if(!freeFirst && freeQtyDetail > 0)
                m_cmbSelectReservation.ValidValues.Add(s_labelFreeStock, "#" + FormattingHelper.BuildQuantity(freeQtyDetail, uom, false));

            // The label and combo are shown only when there is a choice. A single entry is still
            // selected, so execution can read it.
            if (m_cmbSelectReservation.ValidValues.Count > 0) {
                if(m_cmbSelectReservation.ValidValues.Count > 1) {
                    m_lblSelectReservation.Visible = true;
                    m_cmbSelectReservation.Visible = true;
                }
                m_cmbSelectReservation.Enabled = true;
                // The first entry is always selected, whether or not the combo is visible.
                m_cmbSelectReservation.SetSelection(0);
            }
        }


        /// <summary>
        /// Runs after a combo entry has been chosen. It sets the quantity limit and the quantity
        /// text to the quantity of that entry.
        /// </summary>
        private void SelectReservationCombo_Select(object sender, SboComboBoxEventArgs e) {
            if (!e.BeforeAction) {
                // The quantity is read back from the description: the text after "#" up to the
                // first space.
                var qty = Convert.ToDouble(m_cmbSelectReservation.Selected.Description.Substring(1).Split(' ')[0].Replace(',', '.'), CultureInfo.InvariantCulture);
                m_lblMaxQuantity.Caption = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.PerformMoveForm.LblMaxQuantity", qty, m_iteminfo.InventoryUom);
                // The text box is set to the whole entry, so by default the full entry moves. When
                // ALL is chosen, a smaller quantity is later rejected.
                m_selectMaxQty = qty;
                m_txtQuantity.Value = qty.ToString(m_fmtProvGui);
            }
        }

        /// <summary>
        /// Opens its own connection and returns the codes of all statuses flagged as shippable, in
        /// either form.
        /// </summary>
        private List<string> GetCanBeShippedQualityStatuses() {
            List<string> lst = new List<string>();
            using(var dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct)) {
                var qualityStatusProvider = new TordeniaQualityStatusProvider(dbConn);
                var qualityStatuses = qualityStatusProvider.GetAllQualityStatuses();

                foreach(var item in qualityStatuses) {
                    if(item.CanBeShipped || item.CanBeShippedUnderQuarantine) {
                        lst.Add(item.Code);
                    }
                }
            }

            return lst;
        }
        
        /// <summary>
        /// This runs before the value is accepted. An empty value passes, and the entered quantity
        /// is bounded by both the stock row and the selected entry.
        /// </summary>
        private void m_txtQuantity_Validate(object sender, ItemEventArgs e) {
            // Only checked before the value is accepted. An empty value always passes here, and
            // the execute handler catches it at parse time.
            if (!e.BeforeAction || string.IsNullOrEmpty(m_txtQuantity.Value)) 
                return;
            double txtQuantity;
            // Parsed with the client's separators, the same culture used to fill the box.
            if (!double.TryParse(m_txtQuantity.Value, NumberStyles.Float, m_fmtProvGui, out txtQuantity)) {
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                e.ActionSucces = false;
            }
            // Both limits are compared. For example, with 10 in stock and a selected reservation
            // of 4, entering 5 fails because 5 is greater than 4.
            if (txtQuantity > m_maxQty || txtQuantity > m_selectMaxQty) {
                Parent.ShowMessageBoxLocalized("Logex.AddOn.ChangeQualityStatusForm.Errors.ExceededMaxQuantity", MessageBoxButtons.OK);
                e.ActionSucces = false;
            }
        }

        /// <summary>
        /// Unlike the first quantity, this field is only checked for a numeric format.
        /// </summary>
        private void m_txtQuantityUom2_Validate(object sender, ItemEventArgs e) {
            if (!e.BeforeAction || string.IsNullOrEmpty(m_txtQuantityUom2.Value))
                return;
            double txtQuantityUom2;
            if (!double.TryParse(m_txtQuantityUom2.Value, NumberStyles.Float, m_fmtProvGui, out txtQuantityUom2)) {
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                e.ActionSucces = false;
            }
        }

        /// <summary>
        /// Runs in stages. It parses and bounds the quantities, resolves the destination location
        /// and both warehouses, and asks to confirm reserved stock. Then, inside one transaction
        /// scope, it moves reservations, builds the move records, checks the destination location
        /// and posts the move.
        /// </summary>
        private void m_btnExecute_Click(object sender, SboButtonEventArgs e) {
            try {
                // The helper restores the previous cursor when it is disposed, also on the early
                // returns.
                using (new CursorHelper(Cursors.WaitCursor)) {
                    double? quantity = null;
                    double? quantityUom2 = null;
                    double txtQuantity;
                    // Only enabled for a single key. With several keys the quantity stays null,
                    // and the code below uses each record's own quantity.
                    if (m_txtQuantity.Enabled) {
                        if (!double.TryParse(m_txtQuantity.Value, NumberStyles.Float, m_fmtProvGui, out txtQuantity)) {
                            Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                            e.Cancel = true;
                            return;
                        }
                        // The same limits are checked again here, because execution reads the
                        // field directly.
                        if (txtQuantity > m_maxQty || txtQuantity > m_selectMaxQty) {
                            Parent.ShowMessageBoxLocalized("Logex.AddOn.ChangeQualityStatusForm.Errors.ExceededMaxQuantity", MessageBoxButtons.OK);
                            e.Cancel = true;
                            return;
                        }

                        // A single entry that is ALL can only come from the serial-number path,
                        // because otherwise ALL is always accompanied by reservation entries. That
                        // is why a partial quantity there gets the partial-serial message.
                        if(m_cmbSelectReservation != null && m_cmbSelectReservation.ValidValues.Count > 0 && m_cmbSelectReservation.Selected.Value.StartsWith(Defs.SELECT_RESERVATION_ALL) && txtQuantity < m_selectMaxQty) {
                            Parent.ShowMessageBoxLocalized(m_cmbSelectReservation.ValidValues.Count == 1 ? "Logex.AddOn.PerformMoveForm.Errors.NoMovePartialSerial" : "Logex.AddOn.PerformMoveForm.Errors.AllAndPartialConflict", MessageBoxButtons.OK);
                            e.Cancel = true;
                            return;
                        }
                              
                        // The value is parsed again with the same culture, and that parse already
                        // succeeded just above.
                        quantity = Double.Parse(m_txtQuantity.Value, m_fmtProvGui);
                    }
                    if (m_txtQuantityUom2.Enabled) {
                        if (!double.TryParse(m_txtQuantityUom2.Value, NumberStyles.Float, m_fmtProvGui, out var txtQuantityUom2)) {
                            Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                            e.Cancel = true;
                            return;
                        }
                        quantityUom2 = Double.Parse(m_txtQuantityUom2.Value, m_fmtProvGui);
                    }

                    // Taken as typed. An unknown code throws below and ends up in the status bar
                    // through the catch blocks.
                    string dstLocation = m_txtDstLocation.Value;
                    bool dstLocationIsDisallowed = false;
                    bool srcLocationIsDisallowed = false;
                    bool containsQuarantinedItem = false;
                    using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct)) {
                        var oseLocation = new TordeniaOseStorageLocationProvider(dbConn).GetOseStorageLocationByCode(dstLocation);
                        if (oseLocation == null) throw new FensanixException(FensanixErrors.OseStorageLocationNotFoundWithCode(s_log, dstLocation));
                        // Whether the destination is on the disallowed list. It is combined per
                        // row with the source check further down.
                        dstLocationIsDisallowed = IsDisallowedLocation(oseLocation.Code);
                    }
                    string sourceTordeniaWhsCode;
                    string destinationTordeniaWhsCode;
                    using(var dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct)) {
                        var tordeniaWarehouseProvider = new TordeniaOseWarehouseProvider(dbConn);
                        // The source Tordenia warehouse comes from the SBO warehouse the form was
                        // opened for, and the destination warehouse from the entered location.
                        sourceTordeniaWhsCode = tordeniaWarehouseProvider.GetTordeniaWarehouseCodeForSboWarehouse(FromSboWarehouseCode);
                        destinationTordeniaWhsCode = tordeniaWarehouseProvider.GetWarehouseOfElement(dstLocation);
                    }

                    List<BeasReservation> beasReservationsOfLuids = null;
                    List<BeasReservation> beasReservations = null;
                    // Confirmation is asked only when the integration flag is set. Otherwise no
                    // reservation lists are fetched here.
                    if (StartUpValues.GetStartUpValuesForClient().IsBeasVersionSupportedByWMS) {
                        bool askContinue = false;
                        // One entry means the stock is either serial-tracked or fully reserved
                        // with no free part, so the user must confirm moving reserved stock.
                        if (m_cmbSelectReservation.ValidValues.Count == 1) {
                            askContinue = true;
                        }
                        else if (m_cmbSelectReservation.ValidValues.Count == 0 && ListOfInventoryKeysToMove.Count > 1) {
                            using(var dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct)) {
                                var beasProvider = new BeasIntegrationProviderBase(dbConn);
                                if (this.m_luids != null && this.m_luids.Count > 0)
                                    beasReservationsOfLuids = beasProvider.GetBeasReservations(this.m_luids);
                                if (this.m_listOfInventoryKeysWithoutLuidToMove != null && this.m_listOfInventoryKeysWithoutLuidToMove.Count > 0)
                                    beasReservations = beasProvider.GetBeasReservationsByInventoryKeys(this.m_listOfInventoryKeysWithoutLuidToMove);
                                askContinue = (beasReservationsOfLuids != null && beasReservationsOfLuids.Count > 0) || (beasReservations != null && beasReservations.Count > 0);
                            }
                        }
                        // Answering No cancels the click before anything has been written.
                        if (askContinue && Parent.ShowMessageBoxLocalized("Logex.AddOn.PerformMoveForm.Messages.AskContinueMove", MessageBoxButtons.YesNo) != DialogResult.Yes) {
                            e.Cancel = true;
                            return;
                        }
                    }

                    // Reservations are moved inside this scope before the location checks further
                    // down. Every early return below skips ts.Complete(), so disposing the scope
                    // aborts the ambient transaction instead of committing a half-done move.
                    using (var ts = TordeniaDbConnection.GetNewTransactionScope()) {
                        // Used only when the move crosses Tordenia warehouses and is posted as a
                        // list.
                        List<MoveItemInfo> moveInfoList = new List<MoveItemInfo>(); 
                        // Keyed by item code. It totals the quantity and collects the
                        // transactional info keys per item for the location check.
                        TordeniaDictionary<string, TordeniaStorageLocationCanItemBeStoredInfo> itemsPerStorageLocations = new TordeniaDictionary<string, TordeniaStorageLocationCanItemBeStoredInfo>();
                        // Set only on the single-key path, where a partial move or a shared SSCC
                        // detaches the LUID.
                        bool loseLUID = false;
                        using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct)) {
                            var beasProvider = new BeasIntegrationProviderBase(dbConn);
                            var invProvider = new TordeniaInventoryProvider(dbConn);
                            // Non-null only for a single key whose stock has reservations.
                            if (m_dsBeasReservationsAndFreeStock != null) { 
                                // Reservations move as a whole when "ALL" is chosen, or when the
                                // combo has a single entry and the full quantity is moved.
                                if(m_cmbSelectReservation.Selected.Value == Defs.SELECT_RESERVATION_ALL || (m_cmbSelectReservation.ValidValues.Count == 1 && quantity.Value == m_maxQty)) {
                                    bool hasNoLuid = false;
                                    // hasNoLuid is true only for one LUID, the full quantity
                                    // selected, and an SSCC holding exactly one product record. In
                                    // that case the reservations move with the LUID. Otherwise
                                    // each reservation row is moved on its own with its reserved
                                    // quantity and locking key.
                                    if(this.m_luids.Count == 1 && m_selectMaxQty == m_maxQty) {
                                        hasNoLuid = invProvider.GetProductsOnSSCC(this.m_luids[0]).RecordCount == 1;
                                    }
                                    if (hasNoLuid) {                                    
                                        // This rule repeats for every reservation and stock move:
                                        // the same Tordenia warehouse uses the SQL connection, and a
                                        // different warehouse uses a new SBO connection.
                                        if(string.CompareOrdinal(sourceTordeniaWhsCode, destinationTordeniaWhsCode) == 0) {
                                            beasProvider.MoveBeasReservationsOfLuids(this.m_luids, dstLocation);
                                        }
                                        else {
                                            using (SboConnection sboConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection()) {
                                                var beasProviderSbo = new BeasIntegrationProviderBase(sboConn);
                                                beasProviderSbo.MoveBeasReservationsOfLuids(this.m_luids, dstLocation);
                                            }
                                        }
                                    }
                                    else {                                     
                                        // Each reservation row moves with its own reserved
                                        // quantity and locking key, so the sum moved equals the
                                        // total reserved.
                                        foreach (DataRow dr in this.m_dsBeasReservationsAndFreeStock.Tables[0].Rows) {
                                            var lockingKey = Convert.ToInt32(dr["LockingKey"]);
                                            var distNumber = dr["DistNumber"].ToString().Trim();
                                            double reservedQty = Convert.ToDouble(dr["ReservedQty"]);
                                            if(string.CompareOrdinal(sourceTordeniaWhsCode, destinationTordeniaWhsCode) == 0) {
                                                beasProvider.MoveBeasReservationsOfLuids(this.m_luids, dstLocation, this.m_sourceLocationCode, this.m_itemCode,
                                                    this.m_sourceQualityStatusCode, this.m_itemTransactionalInfoKey, null, reservedQty, lockingKey);
                                            }
                                            else {
                                                using(SboConnection sboConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection()) {
                                                    var beasProviderSbo = new BeasIntegrationProviderBase(sboConn);
                                                    beasProviderSbo.MoveBeasReservationsOfLuids(this.m_luids, dstLocation, this.m_sourceLocationCode, this.m_itemCode,
                                                    this.m_sourceQualityStatusCode, this.m_itemTransactionalInfoKey, null, reservedQty, lockingKey);
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (m_cmbSelectReservation.Selected.Value.Length > 1 && m_cmbSelectReservation.Selected.Value.StartsWith($"{Defs.SELECT_RESERVATION_PREFIX}") && char.IsDigit(m_cmbSelectReservation.Selected.Value[1])) {
                                    // "R3: Work order 12/1" gives Substring(1) = "3: Work order
                                    // 12/1", split on ':' gives "3", and minus one gives row 2.
                                    int dsRowId = Convert.ToInt32(m_cmbSelectReservation.Selected.Value.Substring(1).Split(':')[0]) - 1;
                                    // The locking key and reserved quantity come from the row
                                    // selected by the parsed number.
                                    int lockingKey = Convert.ToInt32(m_dsBeasReservationsAndFreeStock.Tables[0].Rows[dsRowId]["LockingKey"]);
                                    double reservedQty = Convert.ToDouble(m_dsBeasReservationsAndFreeStock.Tables[0].Rows[dsRowId]["ReservedQty"]);
                                    // A reservation never moves more than the quantity being
                                    // moved. With 8 reserved and 5 moved, only 5 of the
                                    // reservation is carried along.
                                    if (reservedQty > quantity.Value)
                                        reservedQty = quantity.Value;
                                    if(string.CompareOrdinal(sourceTordeniaWhsCode, destinationTordeniaWhsCode) == 0) {
                                        beasProvider.MoveBeasReservationsOfLuids(this.m_luids, dstLocation, this.m_sourceLocationCode, this.m_itemCode,
                                        this.m_sourceQualityStatusCode, this.m_itemTransactionalInfoKey, null, reservedQty, lockingKey);
                                    }
                                    else {
                                        using (SboConnection sboConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection()) {
                                            var beasProviderSbo = new BeasIntegrationProviderBase(sboConn);
                                            beasProviderSbo.MoveBeasReservationsOfLuids(this.m_luids, dstLocation, this.m_sourceLocationCode, this.m_itemCode,
                                            this.m_sourceQualityStatusCode, this.m_itemTransactionalInfoKey, null, reservedQty, lockingKey);
                                        }
                                    }
                                }
                            }
                            else {
                                // With several keys, reservations on LUIDs move by LUID, and
                                // reservations of rows without a LUID move from the list fetched
                                // for the confirmation. That list stays null when the integration
                                // flag is off.
                                if(ListOfInventoryKeysToMove.Count > 1) { 
                                    if(this.m_luids != null && this.m_luids.Count > 0) {
                                        if (string.CompareOrdinal(sourceTordeniaWhsCode, destinationTordeniaWhsCode) == 0) {
                                            beasProvider.MoveBeasReservationsOfLuids(this.m_luids, dstLocation);
                                        }
                                        else {
                                            using (SboConnection sboConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection()) {
                                                var beasProviderSbo = new BeasIntegrationProviderBase(sboConn);
                                                beasProviderSbo.MoveBeasReservationsOfLuids(this.m_luids, dstLocation);
                                            }
                                        }
                                    }  
                                    if(beasReservations != null && beasReservations.Count > 0) {
                                        if (string.CompareOrdinal(sourceTordeniaWhsCode, destinationTordeniaWhsCode) == 0) {
                                            beasProvider.MoveBeasReservationsWithoutLuids(beasReservations, dstLocation);
                                        }
                                        else {
                                            using (SboConnection sboConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection()) {
                                                var beasProviderSbo = new BeasIntegrationProviderBase(sboConn);
                                                beasProviderSbo.MoveBeasReservationsWithoutLuids(beasReservations, dstLocation);
                                            }
                                        }
                                    }
                                }
                            }
                            // The records are read again inside the scope, on the same connection
                            // as the reservation moves above.
                            var inventories = invProvider.GetInventoryForKeys(ListOfInventoryKeysToMove);
                            using (inventories) {
                                while (!inventories.EoF) {
                                    var mii = new MoveItemInfo();

                                    TordeniaStorageLocationCanItemBeStoredInfo infoPerSL;
                                    // The first row of an item creates its entry with zero
                                    // quantity. Later rows of the same item add to it.
                                    if(!itemsPerStorageLocations.TryGetValue(inventories.ItemCode, out infoPerSL)) {
                                        infoPerSL = new TordeniaStorageLocationCanItemBeStoredInfo(0, null, null);
                                        itemsPerStorageLocations.Add(inventories.ItemCode, infoPerSL);
                                    }
                                    mii.ItemCode = inventories.ItemCode;
                                    mii.ItemDescription = inventories.ItemName;
                                    mii.ItemTransactionalInfoKey = inventories.ItemTransactionalKey;
                                    if (inventories.ItemTransactionalKey != null) {
                                        if(infoPerSL.ItriKeys == null)
                                            infoPerSL.ItriKeys = new List<int>();
                                        infoPerSL.ItriKeys.Add(inventories.ItemTransactionalKey.Value);
                                    }

                                    mii.SourceQualityStatusCode = inventories.QualityStatusCode;
                                    // isCantShipBefore holds whether the source status is in
                                    // m_canBeShippedQualityStatuses.
                                    var isCantShipBefore = m_canBeShippedQualityStatuses.Contains(inventories.QualityStatusCode); 
                                    mii.SourceLogisticUnitIdentKey = inventories.LUID;
                                    // Overwritten on every row, so it reflects only the current
                                    // record when the check below runs.
                                    srcLocationIsDisallowed = IsDisallowedLocation(inventories.StorLocCode);
                                    mii.SourceLocationCode = inventories.StorLocCode;
                                    mii.SourceTordeniaWhsCode = sourceTordeniaWhsCode;
                                    // Status and LUID are carried over unchanged unless the LUID
                                    // is cleared below.
                                    mii.DestinationQualityStatusCode = mii.SourceQualityStatusCode;
                                    mii.DestinationLogisticUnitIdentKey = mii.SourceLogisticUnitIdentKey;                               
                                    mii.DestinationLocationCode = dstLocation;
                                    mii.DestinationTordeniaWhsCode = destinationTordeniaWhsCode;
                                    if (ListOfInventoryKeysToMove.Count == 1) {
                                        // For example, a stock row of 10 with 4 entered is a
                                        // partial move. The destination LUID is cleared, and
                                        // loseLUID is true if the row had one.
                                        mii.Quantity = quantity.Value;
                                        mii.QuantityUom2 = quantityUom2;
                                        // A partial move cannot take the logistic unit along. The
                                        // destination LUID is cleared, and the LUID is only
                                        // reported lost when the source actually had one.
                                        if (quantity.Value != inventories.Quantity) {
                                            mii.DestinationLogisticUnitIdentKey = null; 
                                            loseLUID = inventories.LUID != null;
                                        }
                                        else if(inventories.LUID != null) {
                                            // A full move still detaches the LUID when the SSCC
                                            // also holds other products, because those stay
                                            // behind.
                                            if(invProvider.GetProductsOnSSCC(inventories.LUID.Value).RecordCount > 1) {
                                                mii.DestinationLogisticUnitIdentKey = null;
                                                loseLUID = true;
                                            }
                                        }
                                        // A single key adds the entered quantity, not the stock
                                        // quantity, to the item total.
                                        infoPerSL.Quantity += quantity.Value;
                                    } else {
                                        // With several keys each record moves in full, with its
                                        // own second quantity.
                                        mii.Quantity = inventories.Quantity;
                                        mii.QuantityUom2 = inventories.QuantityUom2;
                                        infoPerSL.Quantity += inventories.Quantity;
                                    }
                                    // Every record is moved in its own unit with a factor of 1.
                                    mii.QuantityPerUom = 1;
                                    mii.Uom = inventories.Uom;
                                    mii.Uom2 = inventories.Uom2;

                                    mii.MasterLUID = inventories.MasterLUID;

                                    // The move is checked only from an allowed location into a
                                    // disallowed one, for a status in the can-be-shipped list. If
                                    // the free quantity in the SBO warehouse is below the moved
                                    // quantity, the move is blocked. For example, 10 free and 12
                                    // moved is blocked.
                                    if (dstLocationIsDisallowed && !srcLocationIsDisallowed && isCantShipBefore) {
                                        // The free quantity is always taken from
                                        // FromSboWarehouseCode, not from the row's own location.
                                        if (GetFreeInventoryQuantity(mii.ItemCode, FromSboWarehouseCode) < mii.Quantity) {
                                            containsQuarantinedItem = true;
                                        }
                                    }

                                    moveInfoList.Add(mii);
                                    inventories.MoveNext();
                                }
                            }

                            // Uses the same connection as the moves above, so the check sees them.
                            var oseStorLocProvider = new TordeniaOseStorageLocationProvider(dbConn);

                            // The check fills a status per item in itemsPerStorageLocations. Only
                            // inactive and not-empty statuses are blocking when the check fails.
                            if (!oseStorLocProvider.CanItemsBeStoredOnStorageLocation(dstLocation, itemsPerStorageLocations)) {
                                foreach (var item in itemsPerStorageLocations) {
                                    if (item.Value.Status == TordeniaStorageLocationCanItemBeStored.LocationNotActive) {
                                        Parent.ShowMessageBoxLocalized("Logex.AddOn.PerformMove.Error.BlockMoveWhenLocationInactive", MessageBoxButtons.OK);
                                        // This return leaves the whole handler, so the scope is
                                        // disposed without Complete, and neither the success
                                        // message nor Close runs.
                                        return;
                                    }
                                    else if (item.Value.Status == TordeniaStorageLocationCanItemBeStored.LocationNotEmpty) {
                                        Parent.ShowMessageBoxLocalized("Logex.AddOn.PerformMove.Error.BlockMoveWhenLocationNotEmpty", MessageBoxButtons.OK);
                                        return;
                                    }
                                }
                            }
                            else {
                                // BlockDifferentItemOrBatch takes priority and stops the scan.
                                // WarnDifferentItemOrBatch is kept only if no item has the
                                // stronger status.
                                var combinedStatus = TordeniaStorageLocationCanItemBeStored.Yes;
                                foreach (var item in itemsPerStorageLocations) {
                                    if (item.Value.Status == TordeniaStorageLocationCanItemBeStored.BlockDifferentItemOrBatch) {
                                        combinedStatus = item.Value.Status;
                                        break;
                                    }
                                    else if (item.Value.Status == TordeniaStorageLocationCanItemBeStored.WarnDifferentItemOrBatch) {
                                        combinedStatus = item.Value.Status;
                                    }
                                }

                                if (combinedStatus == TordeniaStorageLocationCanItemBeStored.BlockDifferentItemOrBatch) {
                                    Parent.ShowMessageBoxLocalized("Logex.AddOn.PerformMove.Error.BlockDifferentItemOrBatch", MessageBoxButtons.OK);
                                    // Returns without completing the scope, which undoes the
                                    // reservation moves already made.
                                    return;
                                }
                                else if (combinedStatus == TordeniaStorageLocationCanItemBeStored.WarnDifferentItemOrBatch) {
                                    // Several items on a location that is only empty because of
                                    // quantities are blocked outright. A single item gets a yes/no
                                    // warning instead.
                                    if (itemsPerStorageLocations.Count > 1) {
                                        Parent.ShowMessageBoxLocalized("Logex.AddOn.PerformMove.Error.BlockMoveMultipleItems", MessageBoxButtons.OK);
                                        return;
                                    }
                                    else if (Parent.ShowMessageBoxLocalized("Logex.AddOn.PerformMove.Question.WarnDifferentItemOrBatch", MessageBoxButtons.YesNo) != DialogResult.Yes) {
                                        return;
                                    }
                                }
                            }
                        }
                        
                        // The quarantine block is reported only after the location checks, so a
                        // location error wins when both apply.
                        if (containsQuarantinedItem) {
                            Parent.SetStatusBarMessageLocalized("Logex.AddOn.PerformMove.Error.StockCantBeNegative", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                            e.Cancel = true;
                            return;
                        }
                        
                        // Within one Tordenia warehouse, stock moves by inventory key. Only a single
                        // key carries an explicit quantity and the LUID flag. Across warehouses,
                        // the full MoveItemInfo list built above is posted.
                        if(string.CompareOrdinal(sourceTordeniaWhsCode, destinationTordeniaWhsCode) == 0) {
                            using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct)) {
                                TordeniaMoveProvider provider = new TordeniaMoveProvider(dbConn);
                                // For a single key only the quantity, the second quantity and the
                                // LUID flag are filled in. The provider works from the inventory
                                // key.
                                if (ListOfInventoryKeysToMove.Count == 1) {
                                    TordeniaDictionary<int, MoveItemInfo> inventoryKeysToQuantity = new TordeniaDictionary<int, MoveItemInfo>();
                                    MoveItemInfo moveItem = new MoveItemInfo();
                                    moveItem.Quantity = quantity.Value;
                                    moveItem.QuantityUom2 = quantityUom2;
                                    moveItem.ClearDestinationLUID = loseLUID;
                                    inventoryKeysToQuantity.Add(ListOfInventoryKeysToMove[0], moveItem);
                                    provider.MoveInventoryByKey(inventoryKeysToQuantity, dstLocation);
                                }
                                else {
                                    // With several keys only the keys are passed, so each record
                                    // moves in full.
                                    provider.MoveInventoryByKey(ListOfInventoryKeysToMove, dstLocation);
                                }
                            }
                        }
                        else {
                            using (SboConnection sboConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection()) {
                                TordeniaMoveProvider provider = new TordeniaMoveProvider(sboConn);
                                // Across warehouses every field built in the loop above is used,
                                // posted on an SBO connection.
                                provider.MakeMoveFromMoveItemInfoList(moveInfoList);
                            }
                        }

                        // The only commit point. Everything above, reservation moves included,
                        // persists only if execution reaches this line.
                        ts.Complete();
                    }
                }

                // The success message appears only after the scope has completed. Any exception
                // leaves the form open with a status bar error.
                Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.MoveExecuted", MessageBoxButtons.OK);
                // Closes only after success. Every exception path leaves the form open.
                Close();
            }
            catch (FensanixException ex) {
                s_log.Error(ex);
                Parent.SetStatusBarErrorMessageLocalized(ex.Error);
            }
            catch (Exception ex) {
                s_log.Error(ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
            }
        }

        /// <summary>
        /// This runs on every Initialize. It makes sure the destination box's formatted search runs
        /// the "TORDENIA: Active locations" user query, adding the entry or rewriting it when any field
        /// differs.
        /// </summary>
        private static void AddFormattedSearch() {
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope()) {
                using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection()) {
                    var userQueryProvider = new SboUserQueryProvider(dbConn);
                    int userQueryId;
                    using (var uQuery = userQueryProvider.GetUserQueryByName("TORDENIA: Active locations")) {
                        userQueryId = uQuery.InternalKey;
                    }

                    var formattedSearchProvider = new SboFormattedSearchProvider(dbConn);
                    // Looks up the existing search for this form type and destination item.
                    using (var formSearch = formattedSearchProvider.GetFormattedSearchIndex("TORDENIA_0043", Defs.DST_LOCATION_TEXTBOX_ID, null)) {
                        // When no search exists, a new one is created with all four fields set.
                        if (formSearch == null) {
                            using (var newFormSearch = formattedSearchProvider.GetNewBO()) {
                                newFormSearch.ActionType = SboFormattedSearchAction.Query;
                                // This must match the form type in the SboForm attribute for the
                                // search to attach to this form.
                                newFormSearch.FormType = "TORDENIA_0043";
                                newFormSearch.ItemID = Defs.DST_LOCATION_TEXTBOX_ID;
                                newFormSearch.UserQueryID = userQueryId;
                                formattedSearchProvider.AddBO(newFormSearch);
                            }

                        }
                        else if (formSearch.ActionType != SboFormattedSearchAction.Query || formSearch.FormType != "TORDENIA_0043"
                            || formSearch.ItemID != Defs.DST_LOCATION_TEXTBOX_ID || formSearch.UserQueryID != userQueryId) {
                            formSearch.ActionType = SboFormattedSearchAction.Query;
                            formSearch.FormType = "TORDENIA_0043";
                            formSearch.ItemID = Defs.DST_LOCATION_TEXTBOX_ID;
                            formSearch.UserQueryID = userQueryId;
                            formattedSearchProvider.UpdateBO(formSearch, false, false);
                        }
                    }
                }
                ts.Complete();
            }
        }

        /// <summary>
        /// Free quantity of the item in the given warehouse: total quantity minus locked quantity.
        /// </summary>
        public double GetFreeInventoryQuantity(string itemCode, string warehouseCode) {
            TordeniaSortedDictionary<string, double> warehouses = new TordeniaSortedDictionary<string, double>();
            TordeniaSortedDictionary<string, double> totalQuantities = new TordeniaSortedDictionary<string, double>();

            TordeniaItemMasterDataForm.GetTotalQtyTotalLockedQtyPerWarehouse(totalQuantities, warehouses, itemCode);

            double total;
            totalQuantities.TryGetValue(warehouseCode, out total);
            double lockedQty;
            warehouses.TryGetValue(warehouseCode, out lockedQty);

            return total - lockedQty;
        }

        /// <summary>
        /// The disallowed list is reloaded on a new connection for every call, and this is called
        /// once per inventory row.
        /// </summary>
        public bool IsDisallowedLocation(string destinatonLocation) {
            Collection<string> disallowedLocations = new Collection<string>();
            using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct)) {
                disallowedLocations = PickListController.GetDisallowedLocations(dbConn);
            }
            return (disallowedLocations.Contains(destinatonLocation));
        }

        #region IFormXmlProcessor Members

        /// <summary>
        /// Parses the form XML, localizes the form-level key and three items, and serializes the
        /// document back to a string.
        /// </summary>
        public string ProcessFormXml(string formXml) {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(formXml);

            SboFormXmlLocalizer localizer = new SboFormXmlLocalizer(doc, Parent.FormHelper.Localizer.ResourceStore);
            localizer.Localize(null, "Logex.AddOn.PerformMoveForm");
            localizer.Localize(Defs.DST_LOCATION_LABEL_ID, "Logex.AddOn.PerformMoveForm.LblDstLocation");
            localizer.Localize(Defs.LBL_SELECT_RESERVATION, "Logex.AddOn.PerformMoveForm.LblSelectReservation");
            localizer.Localize(Defs.EXECUTE_BUTTON_ID, "Logex.AddOn.PerformMoveForm.BtnExecute");
  
            XmlWriterSettings settings = new XmlWriterSettings();
            // The XML declaration then reports UTF-16, which matches the string the StringBuilder
            // holds.
            settings.Encoding = Encoding.Unicode;

            StringBuilder sb = new StringBuilder();

            // The writer is disposed before the builder is read, so all output has been flushed
            // into it.
            using (XmlWriter writer = XmlWriter.Create(sb, settings)) {
                doc.Save(writer);
            }

            return sb.ToString();
        }

        #endregion

    }

}
