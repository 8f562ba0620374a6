/*
 * Shows the inventory locks for an item or a base document in a grid, and lets the user open a
 * lock's base document, delete locks, or pass one lock to an adjustment form. Initialize binds the
 * form data table to the columns of the locked-quantity query, hooks up the grid and buttons, and
 * calls LoadFormData. LoadFormData filters that query by the item code, object type and document
 * entry set through the write-only properties. The delete button checks each selected row's card
 * code, system flag and base document state before it removes the lock record. The adjust button
 * accepts exactly one selected row and hands its values to the adjustment form. Refresh, delete
 * and adjust each end by reloading the data while the form is frozen.
 */
using System;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;
using System.Globalization;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    [SboForm(SboFormLoadType.XmlFile, "TORDENIA_0022", "TORDENIA_0021", SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaLockedQuantityForm.srf")]
    public partial class TordeniaLockedQuantityForm : SboForm
    {
        /// <summary>
        /// Logger for the declaring type; the query helpers get it, and LoadFormData writes load
        /// failures to it at debug level.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #region UI Definitions
        /// <summary>
        /// Item and column UIDs that must match the items in the .srf resource named in the SboForm
        /// attribute. Grid columns (COL_nnn) and data table columns (DTC_nnn) pair up by number,
        /// except number 020, which exists only as a data table column.
        /// </summary>
        private static class Definitions
        {
            public const string BTN_OK_ID = "1";

            public const string GRID_ID = "TORDENIA_G_LOCK";

            public const string DATA_TABLE_LOCKED_QUANTITY_ID = "TORDENIA_DT_LCK";

            public const string BTN_DELETE_LOCK_ID = "TORDENIA_1001";

            public const string BTN_ADJUST_LOCK_ID = "TORDENIA_1002";

            /// <summary>
            /// Grid column UIDs; the link and delete handlers read cell values through these.
            /// </summary>
            public const string GRID_COLUMN_ID_ITEM = "COL_001";
            public const string GRID_COLUMN_ID_ITEMDESCR = "COL_002";
            public const string GRID_COLUMN_ID_BATCHNUMBER1 = "COL_003";
            public const string GRID_COLUMN_ID_BATCHNUMBER2 = "COL_004";
            public const string GRID_COLUMN_ID_BESTBEFOREDATE = "COL_005";
            public const string GRID_COLUMN_ID_ITEMTRANSACTIONALINFOKEY = "COL_006";
            public const string GRID_COLUMN_ID_QUALITYSTATUSCODE = "COL_007";
            public const string GRID_COLUMN_ID_LUID = "COL_008";
            public const string GRID_COLUMN_ID_SSCC = "COL_009";
            public const string GRID_COLUMN_ID_STORLOCCODE = "COL_010";
            public const string GRID_COLUMN_ID_QUANTITY = "COL_011";
            public const string GRID_COLUMN_ID_UOM = "COL_012";
            public const string GRID_COLUMN_ID_CARDCODE = "COL_013";
            public const string GRID_COLUMN_ID_CARDNAME = "COL_014";
            public const string GRID_COLUMN_ID_INTERNALKEY = "COL_015";
            public const string GRID_COLUMN_ID_BASETYPE = "COL_016";
            public const string GRID_COLUMN_ID_BASEENTRY = "COL_017";
            public const string GRID_COLUMN_ID_BASELINE = "COL_018";
            public const string GRID_COLUMN_ID_BASEDOCNUM = "COL_019";
            public const string GRID_COLUMN_ID_QUANTITY_UOM2 = "COL_021";
            public const string GRID_COLUMN_ID_UOM2 = "COL_022";
            public const string GRID_COLUMN_ID_WAREHOUSE = "COL_023";
            public const string GRID_COLUMN_ID_ISSYSTEM = "COL_024";

            /// <summary>
            /// Data table column UIDs; Initialize binds each one to a column name of the
            /// locked-quantity query result. The adjust handler reads row values by these IDs.
            /// </summary>
            public const string DATATABLE_COLUMN_ID_ITEM = "DTC_001";
            public const string DATATABLE_COLUMN_ID_ITEMDESCR = "DTC_002";
            public const string DATATABLE_COLUMN_ID_BATCHNUMBER1 = "DTC_003";
            public const string DATATABLE_COLUMN_ID_BATCHNUMBER2 = "DTC_004";
            public const string DATATABLE_COLUMN_ID_BESTBEFOREDATE = "DTC_005";
            public const string DATATABLE_COLUMN_ID_ITEMTRANSACTIONALINFOKEY = "DTC_006";
            public const string DATATABLE_COLUMN_ID_QUALITYSTATUSCODE = "DTC_007";
            public const string DATATABLE_COLUMN_ID_LUID = "DTC_008";
            public const string DATATABLE_COLUMN_ID_SSCC = "DTC_009";
            public const string DATATABLE_COLUMN_ID_STORLOCCODE = "DTC_010";
            public const string DATATABLE_COLUMN_ID_QUANTITY = "DTC_011";
            public const string DATATABLE_COLUMN_ID_UOM = "DTC_012";
            public const string DATATABLE_COLUMN_ID_CARDCODE = "DTC_013";
            public const string DATATABLE_COLUMN_ID_CARDNAME = "DTC_014";
            public const string DATATABLE_COLUMN_ID_INTERNALKEY = "DTC_015";
            public const string DATATABLE_COLUMN_ID_BASETYPE = "DTC_016";
            public const string DATATABLE_COLUMN_ID_BASEENTRY = "DTC_017";
            public const string DATATABLE_COLUMN_ID_BASELINE = "DTC_018";
            public const string DATATABLE_COLUMN_ID_BASEDOCNUM = "DTC_019";
            /// <summary>
            /// Locking level has no grid column. Only the adjust handler reads it, converting the
            /// stored text to TordeniaInventoryLockingLevel.
            /// </summary>
            public const string DATATABLE_COLUMN_ID_LOCKING_LEVEL = "DTC_020";
            public const string DATATABLE_COLUMN_ID_QUANTITY_UOM2 = "DTC_021";
            public const string DATATABLE_COLUMN_ID_UOM2 = "DTC_022";
            public const string DATATABLE_COLUMN_ID_WAREHOUSE = "DTC_023";
            public const string DATATABLE_COLUMN_ID_ISSYSTEM = "DTC_024";
        }
        #endregion

        #region Properties
        /// <summary>
        /// Write-only filters kept in the fields below. LoadFormData passes them to the
        /// locked-quantity query, so a new value shows only after the next load: at Initialize, on
        /// refresh, or after delete or adjust.
        /// </summary>
        public string ItemCode { set { m_itemCode = value; } }
        public int? DocEntry { set { m_docEntry = value; } }
        public string ObjType { set { m_objType = value; } }
        #endregion

        #region Fields

        /// <summary>
        /// Displays the data table rows. Its row selection drives the delete and adjust buttons.
        /// </summary>
        private SboMatrix m_gridLockedQuantity;
        private SboButton m_btnDeleteLock;
        private SboButton m_btnAdjustLock;

        /// <summary>
        /// Holds the query result for the grid. The adjust handler reads the selected row's values
        /// from here, while the delete handler reads grid cells.
        /// </summary>
        private SboDataTable m_lockedQuantityDataTable;

        /// <summary>
        /// Base type column. Initialize gives it the valid values that turn stored type codes into
        /// localized descriptions, and LinkPressed and delete read its selected value.
        /// </summary>
        private SboMatrixComboBoxColumn m_matrixDocTypeColumn;
        /// <summary>
        /// Linked button column whose LinkedBusinessObject is reset on each link press to the row's
        /// base type.
        /// </summary>
        private SboMatrixLinkedButtonColumn m_matrixBaseEntryColumn;

        /// <summary>
        /// References to the bound data table columns, assigned in Initialize after each Bind call.
        /// </summary>
        private SboDataTableColumn m_dataTableDocTypeColumn;
        private SboDataTableColumn m_dataTableItemCodeColumn;
        private SboDataTableColumn m_dataTableItemNameColumn;
        private SboDataTableColumn m_dataTableBatchColumn;
        private SboDataTableColumn m_dataTableBatch2Column;
        private SboDataTableColumn m_dataTableBestBeforeColumn;
        private SboDataTableColumn m_dataTableItriColumn;
        private SboDataTableColumn m_dataTableQualityStatusColumn;
        private SboDataTableColumn m_dataTableLuidColumn;
        private SboDataTableColumn m_dataTableSSCCColumn;
        private SboDataTableColumn m_dataTableLocationColumn;
        private SboDataTableColumn m_dataTableQuantityColumn;
        private SboDataTableColumn m_dataTableUomColumn;
        private SboDataTableColumn m_dataTableQuantityUom2Column;
        private SboDataTableColumn m_dataTableUom2Column;
        private SboDataTableColumn m_dataTableCardCodeColumn;
        private SboDataTableColumn m_dataTableCardNameColumn;
        private SboDataTableColumn m_dataTableInternalKeyColumn;
        private SboDataTableColumn m_dataTableBaseEntryColumn;
        private SboDataTableColumn m_dataTableBaseDocNumColumn;
        private SboDataTableColumn m_dataTableBaseLineColumn;
        private SboDataTableColumn m_dataTableLockingLevelColumn;
        private SboDataTableColumn m_dataTableWarehouseColumn;
        private SboDataTableColumn m_dataTableIsSystemColumn;
        #endregion
        /// <summary>
        /// Backing values for the write-only properties, read only by LoadFormData.
        /// </summary>
        private string m_itemCode;
        private int? m_docEntry;
        private string m_objType;

        /// <summary>
        /// Passes an explicit form UID to the base form, as the adjust handler does when it opens
        /// TordeniaAdjustLockedQuantityForm with SboApplicationHelper.GetUniqueID().
        /// </summary>
        public TordeniaLockedQuantityForm(SboAddOn parent, String formUID, SboForm parentForm) : base(parent, formUID, parentForm)
        {
        }
        public TordeniaLockedQuantityForm(SboAddOn parent, SboForm parentForm) : base(parent, parentForm)
        {
        }

        /// <summary>
        /// Sets up controls, bindings and menus, then runs the first load. The filter properties
        /// therefore need their values before this method runs, or the first load runs with empty
        /// filters.
        /// </summary>
        public override void Initialize()
        {
            InternalSboFormObject.Settings.Enabled = true;
            base.Initialize();
            // The form opens in OK mode. The grid is filled by code rather than edited by the
            // user.
            FormMode = SboFormMode.OK;
            m_gridLockedQuantity = Controls.Get<SboMatrix>(Definitions.GRID_ID);
            m_gridLockedQuantity.LocalizationKey = "Logex.AddOn.LockedQuantityForm.Grid";
            // Link presses on the base entry column are routed through
            // m_gridLockedQuantity_LinkPressed, which picks the target document per row.
            m_gridLockedQuantity.LinkPressed += m_gridLockedQuantity_LinkPressed;

            m_matrixDocTypeColumn = m_gridLockedQuantity.Columns.Get<SboMatrixComboBoxColumn>(Definitions.GRID_COLUMN_ID_BASETYPE);
            // Each valid value pairs a stored base type code with a localization key built from a
            // prefix and that code. For example, code 17 is looked up under "SboObjectType.17",
            // and TORDENIA_PLHE under "TordeniaObjectType." plus its value.
            m_matrixDocTypeColumn.ValidValues.AddLocalizedDescription(17.ToString(), string.Format("SboObjectType.{0}", 17), Parent.ScreenLocalizer);
            m_matrixDocTypeColumn.ValidValues.AddLocalizedDescription(((int)SboObjectType.SalesInvoice).ToString(), string.Format("SboObjectType.{0}", (int)SboObjectType.SalesInvoice), Parent.ScreenLocalizer);
            m_matrixDocTypeColumn.ValidValues.AddLocalizedDescription(TordeniaObjectType.TORDENIA_PLHE, string.Format("TordeniaObjectType.{0}", TordeniaObjectType.TORDENIA_PLHE), Parent.ScreenLocalizer);
            m_matrixDocTypeColumn.ValidValues.AddLocalizedDescription(TordeniaObjectType.TORDENIA_PLPH, string.Format("TordeniaObjectType.{0}", TordeniaObjectType.TORDENIA_PLPH), Parent.ScreenLocalizer);
            m_matrixDocTypeColumn.ValidValues.AddLocalizedDescription(((int)SboObjectType.ProductionOrders).ToString(), string.Format("SboObjectType.{0}", (int)SboObjectType.ProductionOrders), Parent.ScreenLocalizer);
            m_matrixDocTypeColumn.ValidValues.AddLocalizedDescription(1250000001.ToString(), string.Format("SboObjectType.{0}", 1250000001), Parent.ScreenLocalizer);
            // The grid shows the localized description instead of the raw type code.
            m_matrixDocTypeColumn.DisplayValidValueDescription = true;

            m_matrixBaseEntryColumn = m_gridLockedQuantity.Columns.Get<SboMatrixLinkedButtonColumn>(Definitions.GRID_COLUMN_ID_BASEENTRY);

            // Each Bind call names the query result column that fills the data table column when
            // LoadFormData loads the converted recordset.
            m_lockedQuantityDataTable = DataTables.Get(Definitions.DATA_TABLE_LOCKED_QUANTITY_ID);
            m_dataTableDocTypeColumn = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_BASETYPE);
            m_dataTableDocTypeColumn.Bind("BaseType");
            m_dataTableItemCodeColumn = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_ITEM);
            m_dataTableItemCodeColumn.Bind("ItemCode");
            m_dataTableItemNameColumn = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_ITEMDESCR);
            m_dataTableItemNameColumn.Bind("ItemName");
            m_dataTableBatchColumn = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_BATCHNUMBER1);
            m_dataTableBatchColumn.Bind("BatchNumber");
            m_dataTableBatch2Column = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_BATCHNUMBER2);
            m_dataTableBatch2Column.Bind("InternalBatchNumber");
            m_dataTableBestBeforeColumn = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_BESTBEFOREDATE);
            m_dataTableBestBeforeColumn.Bind("BestBeforeDate");
            m_dataTableItriColumn = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_ITEMTRANSACTIONALINFOKEY);
            m_dataTableItriColumn.Bind("ItemTransactionalInfoKey");
            m_dataTableQualityStatusColumn = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_QUALITYSTATUSCODE);
            m_dataTableQualityStatusColumn.Bind("QualityStatusCode");
            m_dataTableLuidColumn = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_LUID);
            m_dataTableLuidColumn.Bind("LogUnitIdentKey");
            m_dataTableSSCCColumn = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_SSCC);
            m_dataTableSSCCColumn.Bind("SSCC");
            m_dataTableLocationColumn = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_STORLOCCODE);
            m_dataTableLocationColumn.Bind("StorLocCode");
            m_dataTableQuantityColumn = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_QUANTITY);
            m_dataTableQuantityColumn.Bind("Quantity");
            m_dataTableUomColumn = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_UOM);
            m_dataTableUomColumn.Bind("InvntryUom");
            m_dataTableQuantityUom2Column = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_QUANTITY_UOM2);
            m_dataTableQuantityUom2Column.Bind("QuantityUom2");
            m_dataTableUom2Column = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_UOM2);
            m_dataTableUom2Column.Bind("U_TORDENIA_UOM2");
            m_dataTableCardCodeColumn = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_CARDCODE);
            m_dataTableCardCodeColumn.Bind("CardCode");
            m_dataTableCardNameColumn = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_CARDNAME);
            m_dataTableCardNameColumn.Bind("CardName");
            m_dataTableInternalKeyColumn = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_INTERNALKEY);
            m_dataTableInternalKeyColumn.Bind("InternalKey");
            m_dataTableBaseDocNumColumn = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_BASEDOCNUM);
            // The grid shows the document number bound from DocNum, but the link and delete
            // handlers use the separate BaseEntry column to identify the document.
            m_dataTableBaseDocNumColumn.Bind("DocNum");
            m_dataTableBaseEntryColumn = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_BASEENTRY);
            m_dataTableBaseEntryColumn.Bind("BaseEntry");
            m_dataTableBaseLineColumn = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_BASELINE);
            m_dataTableBaseLineColumn.Bind("BaseLine");
            m_dataTableLockingLevelColumn = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_LOCKING_LEVEL);
            m_dataTableLockingLevelColumn.Bind("InvLockLevel");
            m_dataTableWarehouseColumn = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_WAREHOUSE);
            m_dataTableWarehouseColumn.Bind("SboWhsCode");
            m_dataTableIsSystemColumn = m_lockedQuantityDataTable.Columns.Get(Definitions.DATATABLE_COLUMN_ID_ISSYSTEM);
            m_dataTableIsSystemColumn.Bind("IsSystem");

            // Both buttons stay enabled whatever is selected. The click handlers check the
            // selection and the row flags themselves.
            m_btnAdjustLock = Controls.Get<SboButton>(Definitions.BTN_ADJUST_LOCK_ID);
            m_btnAdjustLock.Click += m_btnAdjustLock_Click;
            m_btnAdjustLock.Enabled = true;

            m_btnDeleteLock = Controls.Get<SboButton>(Definitions.BTN_DELETE_LOCK_ID);
            m_btnDeleteLock.Click += m_btnDeleteLock_Click;
            m_btnDeleteLock.Enabled = true;

            DisableMenu("1290");
            DisableMenu("1289");
            DisableMenu("1288");
            DisableMenu("1291");
            DisableMenu("1293");
            EnableMenu("1304");

            // First load, using whatever item code, object type and document entry were set before
            // Initialize.
            LoadFormData();
        }
        /// <summary>
        /// The base handler runs first. The reload happens only in the after-action pass, inside a
        /// Freezer scope that ends with the using block, as in the delete and adjust handlers.
        /// </summary>
        protected override void OnRefreshPressed(MenuEventArgs e)
        {
            base.OnRefreshPressed(e);
            if (!e.BeforeAction)
            {
                using (new SboForm.Freezer(this))
                {
                    LoadFormData();
                }
            }
        }
        /// <summary>
        /// Works through every selected row in turn and decides per row. A row with a card code can
        /// always be deleted unless it is flagged as system. A row without a card code is checked
        /// against its base document type, and any type not listed in the switch stays deletable.
        /// </summary>
        /// <summary>
        /// The base entry opens the document of the row's base type: pick lists and pick list
        /// proposals in their own forms, other documents through the column's linked object.
        /// </summary>
        private void m_gridLockedQuantity_LinkPressed(object sender, SboLinkPressedEventArgs e)
        {
            // Only the before-action event of the base entry column is handled. After-action
            // events and other columns fall through to the default link behaviour.
            if (!e.BeforeAction || e.ColumnID != Definitions.GRID_COLUMN_ID_BASEENTRY)
            {
                return;
            }
            SboComboBoxValidValue baseType = m_gridLockedQuantity.GetCell<SboMatrixComboBoxCell>(Definitions.GRID_COLUMN_ID_BASETYPE, e.Row).Selected;
            // The base entry cell is converted with the invariant culture before the type is
            // examined, so it must hold an integer string for any row whose link is pressed.
            int docEntry = Convert.ToInt32(m_gridLockedQuantity.GetCell<SboMatrixEditTextCell>(Definitions.GRID_COLUMN_ID_BASEENTRY, e.Row).Value, CultureInfo.InvariantCulture);
            int objectType;
            // A null selection gives a null switch value and lands in default, where the null
            // check skips the parse.
            switch (baseType?.Value)
            {
                case TordeniaObjectType.TORDENIA_PLHE:
                    // Cancelling the event suppresses the column's own link, so only the pick list
                    // form opens with this doc entry.
                    e.Cancel = true;
                    TordeniaFormFactory.Me.CreateTordeniaPickListForm(this, null, docEntry);
                    break;
                case TordeniaObjectType.TORDENIA_PLPH:
                    e.Cancel = true;
                    TordeniaFormFactory.Me.CreateTordeniaPickListProposalForm(this, null, docEntry);
                    break;
                default:
                    // For any other numeric type, the column's linked object is switched before
                    // the default link runs. For example, base type "17" sets LinkedBusinessObject
                    // to 17, so the link opens that object type with the cell's entry.
                    if (baseType != null && int.TryParse(baseType.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out objectType))
                    {
                        m_matrixBaseEntryColumn.LinkedBusinessObject = (SboBusinessObjectType)objectType;
                    }
                    break;
            }
        }

        /// <summary>
        /// Deletes the locks behind the selected rows one row at a time. The rules are in the
        /// summary above. Rows that fail the check get a status bar error and the loop moves on to
        /// the next row.
        /// </summary>
        private void m_btnDeleteLock_Click(object sender, SboButtonEventArgs e)
        {
            // The overload without an argument returns the first selected row, and passing a row
            // returns the next selected one after it. A negative result ends the loop. For
            // example, with rows 2 and 5 selected, the loop visits 2, then 5, then stops.
            int _selectedRow = m_gridLockedQuantity.GetNextSelectedMatrixRow();
            while (_selectedRow >= 0)
            {
                SboComboBoxValidValue _valueSelected = m_gridLockedQuantity.GetCell<SboMatrixComboBoxCell>(Definitions.GRID_COLUMN_ID_BASETYPE, _selectedRow).Selected;
                string _docType = null;
                // A base type cell with no selected value leaves the doc type null, which matches
                // no case in the switch below.
                if (_valueSelected != null)
                {
                    _docType = _valueSelected.Value;
                }
                var _baseEntry = m_gridLockedQuantity.GetCell<SboMatrixEditTextCell>(Definitions.GRID_COLUMN_ID_BASEENTRY, _selectedRow).Value;
                var _storLoc = m_gridLockedQuantity.GetCell<SboMatrixEditTextCell>(Definitions.GRID_COLUMN_ID_STORLOCCODE, _selectedRow).Value;
                var _cardCode = m_gridLockedQuantity.GetCell<SboMatrixEditTextCell>(Definitions.GRID_COLUMN_ID_CARDCODE, _selectedRow).Value;
                bool _systemLock = m_gridLockedQuantity.GetCell<SboMatrixCheckBoxCell>(Definitions.GRID_COLUMN_ID_ISSYSTEM, _selectedRow).Checked;
                // Deletion is allowed unless one of the base document checks below blocks it.
                bool _deleteLock = true;
                if (string.IsNullOrEmpty(_cardCode))
                {
                    switch (_docType)
                    {
                        // Pick list: every line returned for the base entry is scanned, and any
                        // line whose LineStatus is "O" blocks the deletion.
                        case TordeniaObjectType.TORDENIA_PLHE:
                            using (var _dbCon = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                            {
                                var _plQuery = SboCommands.GetPickListLineForLocking(_baseEntry, _dbCon.DbCultureInfo);
                                using (var _rs = SboRecordsetHelper.RunQuery(s_log, _plQuery, _dbCon, null))
                                {
                                    while (!_rs.EoF)
                                    {
                                        if (_rs.GetTypedValue<string>("LineStatus") == "O")
                                        {
                                            _deleteLock = false;
                                        }
                                        _rs.MoveNext();
                                    }
                                }
                                // Breaking inside the using block disposes the connection and
                                // leaves the switch.
                                break;
                            }
                        // Pick list proposal: same rule as the pick list, using the proposal line
                        // query.
                        case TordeniaObjectType.TORDENIA_PLPH:
                            using (var _dbCon = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                            {
                                var _plQuery = SboCommands.GetPickListProposalLineForLocking(_baseEntry, _dbCon.DbCultureInfo);
                                using (var _rs = SboRecordsetHelper.RunQuery(s_log, _plQuery, _dbCon, null))
                                {
                                    while (!_rs.EoF)
                                    {
                                        if (_rs.GetTypedValue<string>("LineStatus") == "O")
                                        {
                                            _deleteLock = false;
                                        }
                                        _rs.MoveNext();
                                    }
                                }
                                break;
                            }
                        // Base type 202 is checked with the production order status query. A
                        // status text other than SboProductionOrderStatus.Released.ToString()
                        // blocks the deletion. If the query returns no row, the deletion stays
                        // allowed.
                        case "202":
                            using (var _dbCon = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                            {
                                var _proQuery = SboCommands.GetProductionOrderStatusForLocking(_baseEntry, _dbCon.DbCultureInfo);
                                using (var _rs = SboRecordsetHelper.RunQuery(s_log, _proQuery, _dbCon, null))
                                {
                                    if (!_rs.EoF)
                                    {
                                        if (_rs.GetTypedValue<string>("Status") != SboProductionOrderStatus.Released.ToString())
                                        {
                                            _deleteLock = false;
                                        }
                                    }
                                }
                                // A blocked production order row is allowed again if the query for
                                // this base entry and the row's storage location returns any row.
                                // For example, a non-released order that has a matching row for
                                // that location can still be deleted.
                                if (!_deleteLock)
                                {
                                    // This query takes the base entry as an int via
                                    // Convert.ToInt32 and the connection's DbTool, unlike the
                                    // status query, which takes the raw string and the culture
                                    // info.
                                    var _query = Fensanix.Sbo.Logex.Data.SboCommands.GetProductionOrderForLockingStockOnPickingToPickToLocation(Convert.ToInt32(_baseEntry), _storLoc, _dbCon.DbTool);
                                    using (var _rs = SboRecordsetHelper.RunQuery(s_log, _query, _dbCon, null))
                                    {
                                        if (!_rs.EoF)
                                        {
                                            _deleteLock = true;
                                        }
                                        // Leaves the switch from inside both using blocks, which
                                        // disposes the recordset and the connection.
                                        break;
                                    }
                                }
                                break;
                            }
                    }
                }
                else
                {
                    _deleteLock = true;
                }
                // Rows blocked by a base document check and rows flagged as system both get the
                // same system lock message, and no record is touched.
                if (!_deleteLock || _systemLock)
                {
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.TordeniaLockedQuantityForm.Errors.DeletingSystemLock", "You are trying to delete a system lock. This is not allowed.", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                }
                else
                {
                    // The hidden internal key identifies the locking-detail record that the
                    // provider loads and deletes.
                    var _internalKey = Convert.ToInt32(m_gridLockedQuantity.GetCell<SboMatrixEditTextCell>(Definitions.GRID_COLUMN_ID_INTERNALKEY, _selectedRow).Value);
                    // Each row gets its own transaction scope and connection. If a later row
                    // throws, the deletions already completed for earlier rows stay in place, and
                    // the final reload is skipped.
                    using (var _transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (var _dbCon = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                        {
                            var _locDetProvider = new TordeniaInventoryLockingDetailProvider(_dbCon);
                            var _boItem = _locDetProvider.GetBO(_internalKey);
                            // If the record is not found, for example because it was removed after
                            // the grid was loaded, nothing is deleted and the row is passed over
                            // without a message.
                            if (_boItem != null)
                            {
                                _locDetProvider.DeleteBO(_boItem);
                            }
                        }
                        // The scope is completed after the connection block closes, so the
                        // deletion is committed when the scope is disposed.
                        _transactionScope.Complete();
                    }
                }
                // Moves on to the next selected row after the one just handled.
                _selectedRow = m_gridLockedQuantity.GetNextSelectedMatrixRow(_selectedRow);
            }
            // Reloads once after all selected rows are processed, whether or not any deletion took
            // place.
            using (new SboForm.Freezer(this))
            {
                LoadFormData();
            }
        }

        /// <summary>
        /// Opens the adjustment form for exactly one selected row. With nothing selected, the
        /// handler does nothing and shows no message.
        /// </summary>
        private void m_btnAdjustLock_Click(object sender, SboButtonEventArgs e)
        {
            int _selectedRow = m_gridLockedQuantity.GetNextSelectedMatrixRow();
            if (_selectedRow != -1)
            {
                // Any second selected row stops the action with an error.
                var _nextRow = m_gridLockedQuantity.GetNextSelectedMatrixRow(_selectedRow);
                if (_nextRow >= 0)
                {
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.MultipleRowsSelected", "Muliple rows are selected. This is not supported for this action.", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                    return;
                }

                // The first selected row number is then used directly as the data table row index
                // for every value read below.
                _selectedRow = m_gridLockedQuantity.GetFirstSelectedMatrixRow();
                // Rows without a card code, or with IsSystem stored as "Y", are rejected as system
                // locks.
                if (String.IsNullOrEmpty(Convert.ToString(m_lockedQuantityDataTable.GetValue(Definitions.DATATABLE_COLUMN_ID_CARDCODE, _selectedRow))) ||
                    Convert.ToString(m_lockedQuantityDataTable.GetValue(Definitions.DATATABLE_COLUMN_ID_ISSYSTEM, _selectedRow)) == "Y")
                {
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.TordeniaLockedQuantityForm.Errors.AdjustingSystemLock", "You are trying to adjust a system lock. This is not allowed.", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                    return;
                }
                int _lockInternalKey = Convert.ToInt32(m_lockedQuantityDataTable.GetValue(Definitions.DATATABLE_COLUMN_ID_INTERNALKEY, _selectedRow));
                string _cardCode = Convert.ToString(m_lockedQuantityDataTable.GetValue(Definitions.DATATABLE_COLUMN_ID_CARDCODE, _selectedRow));
                // The base entry value, despite the local name, becomes SalesDocEntry below.
                string _docNum = Convert.ToString(m_lockedQuantityDataTable.GetValue(Definitions.DATATABLE_COLUMN_ID_BASEENTRY, _selectedRow));
                string _lockingLevel = Convert.ToString(m_lockedQuantityDataTable.GetValue(Definitions.DATATABLE_COLUMN_ID_LOCKING_LEVEL, _selectedRow));
                string _itemCode = Convert.ToString(m_lockedQuantityDataTable.GetValue(Definitions.DATATABLE_COLUMN_ID_ITEM, _selectedRow));
                string _uom = Convert.ToString(m_lockedQuantityDataTable.GetValue(Definitions.DATATABLE_COLUMN_ID_UOM, _selectedRow));
                Double _currentQuantity = Convert.ToDouble(m_lockedQuantityDataTable.GetValue(Definitions.DATATABLE_COLUMN_ID_QUANTITY, _selectedRow));
                string _baseType = Convert.ToString(m_lockedQuantityDataTable.GetValue(Definitions.DATATABLE_COLUMN_ID_BASETYPE, _selectedRow));

                TordeniaAdjustLockedQuantityForm _adjustFrm = new TordeniaAdjustLockedQuantityForm(Parent, SboApplicationHelper.GetUniqueID(), this);
                _adjustFrm.LockInternalKey = _lockInternalKey;
                _adjustFrm.CardCode = _cardCode;
                _adjustFrm.Uom = _uom;
                _adjustFrm.CurrentQuantity = _currentQuantity;
                _adjustFrm.ItemCode = _itemCode;
                _adjustFrm.BaseType = _baseType;
                int _docNumInt;
                // A numeric entry of 0 or less, or any non-numeric text, gives a null
                // SalesDocEntry. For example, "57" passes 57, while "0" and "" both pass null.
                if (Int32.TryParse(_docNum, out _docNumInt))
                {
                    _adjustFrm.SalesDocEntry = _docNumInt <= 0 ? null : _docNumInt;
                }
                else
                {
                    _adjustFrm.SalesDocEntry = null;
                }
                var _convertor = new TordeniaInventoryLockingLevelConvertor();
                // The converter maps the stored locking-level text to the enum value the
                // adjustment form expects.
                _adjustFrm.LockingLevel = (TordeniaInventoryLockingLevel)_convertor.ConvertColumnToBOProperty(_lockingLevel);
                // After the adjustment form is added, this form reloads at once under a Freezer
                // scope.
                Parent.AddUserForm(_adjustFrm);
                using (new SboForm.Freezer(this))
                {
                    LoadFormData();
                }
            }
        }

        #region Data Access...
        /// <summary>
        /// Rebuilds the grid from the database. It runs the locked-quantity query with the current
        /// filters, makes the first table of the converted recordset the data table's source, and
        /// reloads the grid from it.
        /// </summary>
        public void LoadFormData()
        {
            try
            {
                using (var _dbCon = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    // The query is built from the item code, object type and document entry
                    // fields. Null values are passed through unchanged to the query builder.
                    string _query = SboCommands.GetQueryGetLockedQuantity(m_itemCode, m_objType, m_docEntry, _dbCon.DbTool);
                    // Existing rows are cleared before the query runs, so a failure after this
                    // point leaves the data table empty.
                    m_lockedQuantityDataTable.Rows.Clear();
                    using (var _rs = new TordeniaCommandProviderInternal(_dbCon).RunQuery(_query))
                    {
                        m_lockedQuantityDataTable.DataSource = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, _rs).Tables[0];
                    }
                    // The data table is loaded before the grid is cleared and reloaded, so the
                    // grid is refilled from the new rows.
                    m_lockedQuantityDataTable.LoadFromDataSource();
                    m_gridLockedQuantity.Clear();
                    m_gridLockedQuantity.LoadFromDataSource();
                }
                // Localization is applied after every successful load, so column captions follow
                // the screen localizer.
                Parent.ScreenLocalizer.LocalizeSboControl(m_gridLockedQuantity);
            }
            catch (Exception ex)
            {
                // Any failure is logged at debug level and its message is shown on the status bar.
                // The exception is not rethrown, so callers such as Initialize or the button
                // handlers carry on.
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
            }
        }
        /// <summary>
        /// Empties only the data table rows. The grid is not reloaded here.
        /// </summary>
        private void ClearFormData()
        {
            m_lockedQuantityDataTable.Rows.Clear();
        }
        #endregion
    }
}
