/*
 * Runs the form that moves inventory records, chosen by their keys, from a source warehouse to a
 * destination location that the user types. Callers set FromSboWarehouseCode and
 * ListOfInventoryKeysToMove before Initialize runs, because Initialize reads the key count and,
 * for exactly one key, loads that record's quantities as editable limits. With several keys, the
 * quantity fields are disabled and each record moves whole. The Execute click parses the
 * quantities and builds one MoveItemInfo per record. It then checks the destination's storage
 * rules per item code and, inside one transaction scope, moves either by key within a warehouse or
 * by item list across warehouses. ProcessFormXml localizes the form XML before it loads.
 */
namespace Fensanix.Sbo.Logex.AddOnPlugin.Forms
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using System.Transactions;
    using System.Windows.Forms;
    using System.Xml;

    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.DataObjects;
    using Fensanix.Foundation.Data.Sbo.Providers;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.Diagnostics;
    using Fensanix.Foundation.SboGui;
    using Fensanix.Foundation.SboGui.Attributes;
    using Fensanix.Foundation.SboGui.Controls;
    using Fensanix.Foundation.SboGui.Forms;
    using Fensanix.Foundation.SboGui.SboXml;
    using Fensanix.Foundation.Utilities;
    using Fensanix.Foundation.WinGui;
    using Fensanix.Sbo.Logex.Data;
    using Fensanix.Sbo.Logex.Data.DataObjects;
    using Fensanix.Sbo.Logex.Data.Providers;
    using Fensanix.Sbo.Logex.Data.ViewObjects;

    /// <summary>
    /// The form type string here is also written into the formatted search in AddFormattedSearch,
    /// so the two must stay equal for the search to attach to this form.
    /// </summary>
    [SboForm(SboFormLoadType.XmlFile, "TORDENIA_0043", SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaPerformMoveForm.srf")]
    public class TordeniaPerformMoveForm : SboForm, IFormXmlProcessor
    {
        #region Static fields

        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Private fields

        /// <summary>
        /// Destination location typed by the user; its value is passed to the storage-location
        /// check and to both move paths.
        /// </summary>
        private SboEditText m_txtDstLocation;

        private SboButton m_btnExecute;

        /// <summary>
        /// Culture used to parse and print quantities, holding the add-on's configured decimal and
        /// thousands separators; filled in Initialize before any parsing happens.
        /// </summary>
        private CultureInfo m_fmtProvGui;

        private SboEditText m_txtQuantity;

        private SboStaticText m_lblMaxQuantity;

        private SboEditText m_txtQuantityUom2;

        private SboStaticText m_lblMaxQuantityUom2;

        /// <summary>
        /// Quantity of the single record being moved, read in Initialize; it is the upper bound
        /// used by the quantity validation and by Execute, and stays 0 when several keys are moved
        /// or the record was not found.
        /// </summary>
        private double m_maxQty;

        /// <summary>
        /// Second unit-of-measure quantity of the single record; may be null, and its value is only
        /// read for catch-weight items.
        /// </summary>
        private double? m_maxQtyUom2;

        #endregion

        #region Constructors

        public TordeniaPerformMoveForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm) { }

        public TordeniaPerformMoveForm(SboAddOn parent, SboForm parentForm)
            : base(parent, parentForm) { }

        #endregion

        #region Public properties

        public string FromSboWarehouseCode { get; set; }

        /// <summary>
        /// Inventory record keys to move; must be set before Initialize, which reads Count without
        /// a null check.
        /// </summary>
        public IList<int> ListOfInventoryKeysToMove { get; set; }

        #endregion

        #region Private static methods

        /// <summary>
        /// Makes sure the destination textbox has a formatted search bound to the user query found
        /// by name, so the user can pick an active location. A missing search is created. An
        /// existing one is rewritten only when any of its four fields differs, so repeated calls
        /// leave a matching search untouched.
        /// </summary>
        private static void AddFormattedSearch()
        {
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            using (var sboCon = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
            {
                int usrQueryId;

                // The query is resolved by name on each call, so its internal key is compared
                // against the one stored on the formatted search.
                using (var usrQuery = new SboUserQueryProvider(sboCon).GetUserQueryByName("TORDENIA: Active locations"))
                {
                    usrQueryId = usrQuery.InternalKey;
                }

                var fmsProvider = new SboFormattedSearchProvider(sboCon);

                using (var fms = fmsProvider.GetFormattedSearchIndex("TORDENIA_0043", Defs.DST_LOCATION_TEXTBOX_ID, null))
                {
                    if (fms == null)
                    {
                        using (var newFms = fmsProvider.GetNewBO())
                        {
                            newFms.ActionType = SboFormattedSearchAction.Query;

                            newFms.FormType = "TORDENIA_0043";
                            newFms.ItemID = Defs.DST_LOCATION_TEXTBOX_ID;
                            newFms.UserQueryID = usrQueryId;

                            fmsProvider.AddBO(newFms);
                        }
                    }
                    else
                    {
                        if (fms.ActionType != SboFormattedSearchAction.Query
                            || fms.FormType != "TORDENIA_0043"
                            || fms.ItemID != Defs.DST_LOCATION_TEXTBOX_ID
                            || fms.UserQueryID != usrQueryId)
                        {
                            fms.ActionType = SboFormattedSearchAction.Query;
                            fms.FormType = "TORDENIA_0043";
                            fms.ItemID = Defs.DST_LOCATION_TEXTBOX_ID;
                            fms.UserQueryID = usrQueryId;

                            fmsProvider.UpdateBO(fms, false, false);
                        }
                    }
                }

                // Without Complete the scope rolls back, so a new or updated formatted search
                // would not be kept.
                scope.Complete();
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Binds the controls and handlers first, then builds the number format. For a single key
        /// it pre-fills the quantity fields from the database and finally registers the formatted
        /// search. The quantity handlers depend on m_fmtProvGui and m_maxQty, which are set here.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            m_txtDstLocation  = this.Controls.Get<SboEditText>(Defs.DST_LOCATION_TEXTBOX_ID);

            m_btnExecute = this.Controls.Get<SboButton>(Defs.EXECUTE_BUTTON_ID);
            m_btnExecute.Click += m_btnExecute_Click;

            m_txtQuantity = this.Controls.Get<SboEditText>(Defs.TXT_QTY_ID);
            m_txtQuantity.Validate += m_txtQuantity_Validate;

            m_lblMaxQuantity = this.Controls.Get<SboStaticText>(Defs.LBL_MAX_QTY_ID);

            m_txtQuantityUom2 = this.Controls.Get<SboEditText>(Defs.TXT_QTY_UOM2_ID);
            m_txtQuantityUom2.Validate += m_txtQuantityUom2_Validate;

            m_lblMaxQuantityUom2 = this.Controls.Get<SboStaticText>(Defs.LBL_MAX_QTY_UOM2_ID);

            // Partial quantities are only allowed for exactly one record; with more keys each
            // record is moved whole with its stored quantity.
            m_txtQuantity.Enabled = this.ListOfInventoryKeysToMove.Count == 1;
            m_txtQuantityUom2.Enabled = this.ListOfInventoryKeysToMove.Count == 1;

            // The culture is cloned because a shared CultureInfo may be read-only and changing its
            // NumberFormat would then throw; the copy also keeps the separator change local to
            // this form.
            m_fmtProvGui = (CultureInfo)this.Parent.Language.Clone();
            m_fmtProvGui.NumberFormat.NumberDecimalSeparator = StartUpValues.DecimalsSeparator;
            m_fmtProvGui.NumberFormat.NumberGroupSeparator = StartUpValues.ThousandsSeparator;

            if (this.ListOfInventoryKeysToMove.Count==1)
            {
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                using (var tordeniaCon = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    var itemInfoProvider = new TordeniaItemAllConnectionsProvider(tordeniaCon);

                    string queryGetInventoryForKey =
                        SboCommands.GetQueryGetInventoryForKey(this.ListOfInventoryKeysToMove, tordeniaCon.DbTool);

                    using (var rsInventoryForKey = SboRecordsetHelper.RunQuery(s_log, queryGetInventoryForKey, tordeniaCon))
                    {
                        // If the key matches no record, the limits keep their defaults (0 and
                        // null) and the labels and textboxes keep their design values.
                        if (!rsInventoryForKey.EoF)
                        {
                            m_maxQtyUom2 = rsInventoryForKey.GetTypedValue<double?>("QuantityUom2");
                            m_maxQty = rsInventoryForKey.GetTypedValue<double>("Quantity");

                            var itemInfo = itemInfoProvider.GetCachedItemInfo(rsInventoryForKey.GetTypedValue<string>("ItemCode"));

                            m_lblMaxQuantity.Caption = LocalizerHelper.GetMessage(this.Parent.ScreenLocalizer, "Logex.AddOn.PerformMoveForm.LblMaxQuantity", m_maxQty, rsInventoryForKey.GetTypedValue<string>("InvntryUom"));

                            // The textbox starts at the full quantity, so pressing Execute without
                            // editing moves the whole record; with the decimal separator set to a
                            // comma, 12.5 shows as "12,5".
                            m_txtQuantity.Value = m_maxQty.ToString(m_fmtProvGui);

                            // Only catch-weight items use the second quantity; for other items it
                            // is disabled, so Execute passes a null second quantity.
                            if (itemInfo.IsCatchWeightItem)
                            {
                                m_lblMaxQuantityUom2.Caption = LocalizerHelper.GetMessage(this.Parent.ScreenLocalizer, "Logex.AddOn.PerformMoveForm.LblInventoryWeight", m_maxQtyUom2.Value, rsInventoryForKey.GetTypedValue<string>("U_TORDENIA_UOM2"));
                                m_txtQuantityUom2.Value = m_maxQtyUom2.Value.ToString(m_fmtProvGui);
                            }
                            else
                            {
                                m_txtQuantityUom2.Enabled = false;
                            }
                        }
                    }

                    scope.Complete();
                }
            }

            // Runs on every Initialize, in its own transaction scope after the inventory scope has
            // completed.
            AddFormattedSearch();

            this.ActiveControl = m_txtDstLocation;
        }

        /// <summary>
        /// Runs before the value is accepted and rejects non-numeric text or a value above
        /// m_maxQty; for example, with a maximum of 10, entering 12 shows the message and cancels
        /// the change. An empty value is not checked here.
        /// </summary>
        void m_txtQuantity_Validate(object sender, ItemEventArgs e)
        {
            if (e.BeforeAction && !string.IsNullOrEmpty(m_txtQuantity.Value))
            {
                double val;

                // When parsing fails, val is 0, so the maximum check below does not fire as well
                // unless m_maxQty is negative.
                if (!double.TryParse(m_txtQuantity.Value, NumberStyles.Float, m_fmtProvGui, out val))
                {
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                    e.ActionSucces = false;
                }

                if (val > m_maxQty)
                {
                    this.Parent.ShowMessageBoxLocalized("Logex.AddOn.ChangeQualityStatusForm.Errors.ExceededMaxQuantity", MessageBoxButtons.OK);
                    e.ActionSucces = false;
                }
            }
        }

        /// <summary>
        /// Checks only that the second quantity is numeric; no upper limit is applied to it.
        /// </summary>
        void m_txtQuantityUom2_Validate(object sender, ItemEventArgs e)
        {
            if (e.BeforeAction && !string.IsNullOrEmpty(m_txtQuantityUom2.Value))
            {
                double val;
                if (!double.TryParse(m_txtQuantityUom2.Value, NumberStyles.Float, m_fmtProvGui, out val))
                {
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                    e.ActionSucces = false;
                }
            }
        }

        /// <summary>
        /// Parses and re-checks both quantities, because the Validate events skip empty text. It
        /// then builds the move list, evaluates the destination's storage rules and performs the
        /// move in one transaction scope. Every early return leaves the form open and skips the
        /// success message.
        /// </summary>
        void m_btnExecute_Click(object sender, SboButtonEventArgs e)
        {
            double? quantity = null;
            double? quantityUom2 = null;

            using (new CursorHelper(Cursors.WaitCursor))
            {
                // Enabled is used as the single-key test, so quantity has a value whenever later
                // code reads quantity.Value in the single-key branches.
                if (m_txtQuantity.Enabled)
                {
                    double qty;

                    if (!double.TryParse(m_txtQuantity.Value, NumberStyles.Float, m_fmtProvGui, out qty))
                    {
                        Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                        e.Cancel = true;
                        return;
                    }

                    if (qty > m_maxQty)
                    {
                        this.Parent.ShowMessageBoxLocalized("Logex.AddOn.ChangeQualityStatusForm.Errors.ExceededMaxQuantity", MessageBoxButtons.OK);
                        e.Cancel = true;
                        return;
                    }

                    // Parsed again with the default number styles of double.Parse; TryParse above
                    // has already confirmed the text is a valid number.
                    quantity = double.Parse(m_txtQuantity.Value, m_fmtProvGui);
                }

                if (m_txtQuantityUom2.Enabled)
                {
                    double qtyUom2;

                    if (!double.TryParse(m_txtQuantityUom2.Value, NumberStyles.Float, m_fmtProvGui, out qtyUom2))
                    {
                        Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                        e.Cancel = true;
                        return;
                    }

                    quantityUom2 = double.Parse(m_txtQuantityUom2.Value, m_fmtProvGui);
                }

                var dstOSEWhsCode = m_txtDstLocation.Value;

                string srcStorCode;
                string dstStorCode;

                // Warehouse codes are resolved on a separate connection before the transaction
                // scope opens; comparing them later decides which move path runs.
                using (var tordeniaCon = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    var whsProv = new TordeniaOseWarehouseProvider(tordeniaCon);

                    srcStorCode = whsProv.GetTordeniaWarehouseCodeForSboWarehouse(this.FromSboWarehouseCode);
                    dstStorCode = whsProv.GetWarehouseOfElement(dstOSEWhsCode);
                }

                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    var moveItemInfoList = new List<MoveItemInfo>();

                    // Keyed by item code, so records of the same item share one entry; for
                    // example, two records of one item with quantities 3 and 5 give a single entry
                    // with Quantity 8, holding both transactional keys.
                    var checkStorConstrains = new TordeniaDictionary<string, TordeniaStorageLocationCanItemBeStoredInfo>();

                    using (var tordeniaCon = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                    {
                        using (var rsForKeys = new TordeniaInventoryProvider(tordeniaCon).GetInventoryForKeys(this.ListOfInventoryKeysToMove))
                        {
                            while (!rsForKeys.EoF)
                            {
                                var moveItemInfo = new MoveItemInfo();

                                TordeniaStorageLocationCanItemBeStoredInfo itemLocType;
                                if (!checkStorConstrains.TryGetValue(rsForKeys.ItemCode, out itemLocType))
                                {
                                    // A new entry starts at quantity 0 with no transactional keys
                                    // and no status; quantities are added below.
                                    itemLocType = new TordeniaStorageLocationCanItemBeStoredInfo(0, null, null);
                                    checkStorConstrains.Add(rsForKeys.ItemCode, itemLocType);
                                }

                                moveItemInfo.ItemCode = rsForKeys.ItemCode;
                                moveItemInfo.ItemDescription = rsForKeys.ItemName;

                                moveItemInfo.ItemTransactionalInfoKey = rsForKeys.ItemTransactionalKey;
                                if (rsForKeys.ItemTransactionalKey.HasValue)
                                {
                                    if (itemLocType.ItriKeys == null)
                                    {
                                        itemLocType.ItriKeys = new List<int>();
                                    }

                                    itemLocType.ItriKeys.Add(rsForKeys.ItemTransactionalKey.Value);
                                }

                                moveItemInfo.SourceQualityStatusCode = rsForKeys.QualityStatusCode;
                                moveItemInfo.SourceLogisticUnitIdentKey = rsForKeys.LUID;
                                moveItemInfo.SourceLocationCode = rsForKeys.StorLocCode;
                                moveItemInfo.SourceTordeniaWhsCode = srcStorCode;

                                // Destination quality status and logistic unit copy the source, so
                                // a full move keeps the record's logistic unit.
                                moveItemInfo.DestinationQualityStatusCode = moveItemInfo.SourceQualityStatusCode;
                                moveItemInfo.DestinationLogisticUnitIdentKey = moveItemInfo.SourceLogisticUnitIdentKey;
                                moveItemInfo.DestinationLocationCode = dstOSEWhsCode;
                                moveItemInfo.DestinationTordeniaWhsCode = dstStorCode;

                                if (this.ListOfInventoryKeysToMove.Count == 1)
                                {
                                    moveItemInfo.Quantity = quantity.Value;
                                    moveItemInfo.QuantityUom2 = quantityUom2;

                                    // A partial move does not carry the logistic unit; for
                                    // example, moving 4 of a record of 10 clears the destination
                                    // unit.
                                    if (quantity.Value != rsForKeys.Quantity)
                                    {
                                        moveItemInfo.DestinationLogisticUnitIdentKey = null;
                                    }

                                    itemLocType.Quantity += quantity.Value;
                                }
                                else
                                {
                                    // With several keys, each record moves its full stored
                                    // quantities, and the quantity textboxes are ignored.
                                    moveItemInfo.Quantity = rsForKeys.Quantity;
                                    moveItemInfo.QuantityUom2 = rsForKeys.QuantityUom2;

                                    itemLocType.Quantity += rsForKeys.Quantity;
                                }

                                // Quantity is always stated per base unit here, so one per unit of
                                // measure.
                                moveItemInfo.QuantityPerUom = 1;
                                moveItemInfo.Uom = rsForKeys.Uom;
                                moveItemInfo.Uom2 = rsForKeys.Uom2;

                                moveItemInfo.MasterLUID = rsForKeys.MasterLUID;

                                moveItemInfoList.Add(moveItemInfo);

                                rsForKeys.MoveNext();
                            }
                        }

                        var storageLocProv = new TordeniaOseStorageLocationProvider(tordeniaCon);

                        // The provider fills each entry's Status, which the loops below read.
                        if (!storageLocProv.CanItemsBeStoredOnStorageLocation(dstOSEWhsCode, checkStorConstrains))
                        {
                            // When the check returns false, the move is refused with a message if
                            // any entry carries status 10002.
                            foreach (var locTypePair in checkStorConstrains)
                            {
                                if ((int)locTypePair.Value.Status == 10002)
                                {
                                    this.Parent.ShowMessageBoxLocalized("Logex.AddOn.PerformMove.Error.BlockMoveWhenLocationNotEmpty", MessageBoxButtons.OK);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // Block takes precedence: the loop stops at the first blocking entry,
                            // while a warning is remembered and scanning goes on in case a later
                            // item blocks.
                            var criticalStatus = TordeniaStorageLocationCanItemBeStored.Yes;

                            foreach (var locTypePair in checkStorConstrains)
                            {
                                if (locTypePair.Value.Status == TordeniaStorageLocationCanItemBeStored.BlockDifferentItemOrBatch)
                                {
                                    criticalStatus = locTypePair.Value.Status;
                                    break;
                                }

                                if (locTypePair.Value.Status == TordeniaStorageLocationCanItemBeStored.WarnDifferentItemOrBatch)
                                {
                                    criticalStatus = locTypePair.Value.Status;
                                }
                            }

                            if (criticalStatus == TordeniaStorageLocationCanItemBeStored.BlockDifferentItemOrBatch)
                            {
                                this.Parent.ShowMessageBoxLocalized("Logex.AddOn.PerformMove.Error.BlockDifferentItemOrBatch", MessageBoxButtons.OK);
                                return;
                            }

                            if (criticalStatus == TordeniaStorageLocationCanItemBeStored.WarnDifferentItemOrBatch)
                            {
                                // A warning is only accepted for a single item code; with two or
                                // more distinct items the move is refused instead of asking.
                                if (checkStorConstrains.Count > 1)
                                {
                                    this.Parent.ShowMessageBoxLocalized("Logex.AddOn.PerformMove.Error.BlockMoveMultipleItems", MessageBoxButtons.OK);
                                    return;
                                }

                                // Any answer other than Yes returns without completing the scope,
                                // so nothing is committed.
                                if (this.Parent.ShowMessageBoxLocalized("Logex.AddOn.PerformMove.Question.WarnDifferentItemOrBatch", MessageBoxButtons.YesNo) != DialogResult.Yes)
                                {
                                    return;
                                }
                            }
                        }
                    }

                    // An ordinal comparison of the resolved warehouse codes picks the path: the
                    // same warehouse moves records by key to the new location, while different
                    // warehouses move the built MoveItemInfo list over an SBO connection.
                    if (string.CompareOrdinal(srcStorCode, dstStorCode) == 0)
                    {
                        using (var tordeniaCon = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                        {
                            var storageLocProv = new TordeniaOseStorageLocationProvider(tordeniaCon);

                            storageLocProv.CanItemsBeStoredOnStorageLocation(dstOSEWhsCode, checkStorConstrains);

                            var moveProvider = new TordeniaMoveProvider(tordeniaCon);

                            if (this.ListOfInventoryKeysToMove.Count == 1)
                            {
                                var lukQtys = new TordeniaDictionary<int, MoveItemInfo>();

                                var itemQtys = new MoveItemInfo();
                                itemQtys.Quantity = quantity.Value;
                                itemQtys.QuantityUom2 = quantityUom2;

                                // The destination logistic unit is cleared whenever the entered
                                // quantity differs from the record's full quantity read in
                                // Initialize.
                                itemQtys.ClearDestinationLUID = quantity.Value != m_maxQty;

                                lukQtys.Add(this.ListOfInventoryKeysToMove[0], itemQtys);

                                moveProvider.MoveInventoryByKey(lukQtys, dstOSEWhsCode);
                            }
                            else
                            {
                                // With several keys, records are moved whole by key, so the
                                // per-record MoveItemInfo list is only used for the
                                // cross-warehouse path.
                                moveProvider.MoveInventoryByKey(this.ListOfInventoryKeysToMove, dstOSEWhsCode);
                            }
                        }
                    }
                    else
                    {
                        using (var sboCon = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                        {
                            var moveProvider = new TordeniaMoveProvider(sboCon);
                            moveProvider.MakeMoveFromMoveItemInfoList(moveItemInfoList);
                        }                        
                    }

                    // Both move paths run inside this scope, and Complete commits them together
                    // with the checks done above.
                    scope.Complete();
                }
            }

            // Reached only after a completed move; the message is shown after the wait cursor has
            // been restored.
            this.Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.MoveExecuted", MessageBoxButtons.OK);

            this.Close();
        }

        /// <summary>
        /// Receives the form XML before it loads, replaces the form title and the two item captions
        /// with localized resources, and returns the XML re-serialized to a string.
        /// </summary>
        public string ProcessFormXml(string formXml)
        {
            var xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(formXml);

            var sboLocalizer = new SboFormXmlLocalizer(xmlDocument, this.Parent.FormHelper.Localizer.ResourceStore);

            // A null item id targets the form itself, such as its title, not a single item.
            sboLocalizer.Localize(null, "Logex.AddOn.PerformMoveForm");
            sboLocalizer.Localize(Defs.DST_LOCATION_LABEL_ID, "Logex.AddOn.PerformMoveForm.LblDstLocation");
            sboLocalizer.Localize(Defs.EXECUTE_BUTTON_ID, "Logex.AddOn.PerformMoveForm.BtnExecute");

            var settings = new XmlWriterSettings { Encoding = Encoding.Unicode };

            var sb = new StringBuilder();

            using (var writer = XmlWriter.Create(sb, settings))
            {
                xmlDocument.Save(writer);
            }

            return sb.ToString();
        }

        #endregion

        /// <summary>
        /// Item ids from the form resource file; they must match the ids in the srf, or
        /// Controls.Get and the formatted search target the wrong item.
        /// </summary>
        private static class Defs
        {
            public const string DST_LOCATION_LABEL_ID = "TORDENIA_LBL002";
            public const string DST_LOCATION_TEXTBOX_ID = "TORDENIA_TXT002";
            public const string EXECUTE_BUTTON_ID = "TORDENIA_BTN101";

            public const string LBL_QTY_ID = "TORDENIA_L_01";
            public const string TXT_QTY_ID = "TORDENIA_T_01";
            public const string LBL_MAX_QTY_ID = "TORDENIA_L_01_2";

            public const string LBL_QTY_UOM2_ID = "TORDENIA_L_02";
            public const string TXT_QTY_UOM2_ID = "TORDENIA_T_02";
            public const string LBL_MAX_QTY_UOM2_ID = "TORDENIA_L_02_2";
        }
    }
}
