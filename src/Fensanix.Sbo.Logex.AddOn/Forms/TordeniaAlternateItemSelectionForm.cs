/*
 * Shows the stock lines that can stand in for one pick-list line, lets the user select some of
 * them with quantities, and writes that choice back as an adjustment of the line. Initialize binds
 * each matrix column to a column of the stock data table, sets up the number formats and then
 * calls LoadFormData. LoadFormData finds the line named by PickListDocEntry and PickListLineID,
 * caches the item data and the quantity to pick, and asks the pick-list provider for alternates,
 * which LoadLineInfo copies into the data table and matrix. Matrix clicks and edits of the adjust
 * column keep the selected-quantity total current, and the edit check rejects input that is not
 * numeric or exceeds a row's stock. The OK button turns the selected rows into PickingItemInfo
 * objects, checks catch weight and, unless over-picking is allowed, the total against the quantity
 * to pick, then applies them in one transaction and closes.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Transactions;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// The form layout is read from the embedded XML resource named here, so every control and
    /// column ID in Definitions must exist in that file or the Controls.Get and Columns.Get lookups
    /// in Initialize cannot resolve them.
    /// </summary>
    [SboForm(SboFormLoadType.XmlFile, "TORDENIA_0060", SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaAlternateItemSelectionForm.srf")]
    public class TordeniaAlternateItemSelectionForm : SboForm
    {
        /// <summary>
        /// Logger for this form; both catch blocks write the caught exception to it at debug level
        /// before showing the message on the status bar.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Holds two sets of IDs: the COLUMN_ constants name matrix columns from the form layout,
        /// and the DATA_TABLE_COL_ constants name columns created at run time in the stock data
        /// table; Initialize pairs them one to one, except the quantity-per-UoM column, which
        /// exists only in the data table.
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// ID of the cancel button; its click handler closes the form without writing anything.
            /// </summary>
            public const string BTN_CANCEL_ID = "2";
            /// <summary>
            /// ID of the OK button, whose click handler performs the whole adjustment.
            /// </summary>
            public const string BTN_OK_ID = "1";
            public const string GRID_ID = "GRID_LINES";
            public const string DATA_TABLE_STOCK_ID = "DT_STOCK";
            /// <summary>
            /// Read-only display of the quantity to pick, filled once by LoadFormData.
            /// </summary>
            public const string TXT_QTY_TO_PICK = "TORDENIA_T_01";
            /// <summary>
            /// Display of the summed adjust quantity of the selected rows, recomputed by
            /// FillSelectedQuantity.
            /// </summary>
            public const string TXT_SELECTED_QTY = "TORDENIA_T_02";
            public const string LBL_QTY_TO_PICK = "TORDENIA_L_01";
            public const string LBL_SELECTED_QTY = "TORDENIA_L_02";
            public const string COLUMN_ITEM_CODE = "COL_ITC";
            public const string COLUMN_ITEM_NAME = "COL_ITN";
            public const string COLUMN_QUANTITY = "COL_QTY";
            /// <summary>
            /// The editable column in which the user enters how much to take from a row, in
            /// inventory units; the OK handler divides it by the row's quantity per UoM.
            /// </summary>
            public const string COLUMN_QUANTITY_TO_ADJUST = "COL_QTY_AJ";
            public const string COLUMN_UOM = "COL_UOM";
            public const string COLUMN_QUANTITY2 = "COL_QTY2";
            /// <summary>
            /// Second-unit (catch-weight) quantity to take from a row; LoadFormData makes it
            /// editable only for catch-weight items.
            /// </summary>
            public const string COLUMN_QUANTITY_TO_ADJUST2 = "COL_QTY_A2";
            public const string COLUMN_UOM2 = "COL_UOM2";
            public const string COLUMN_BATCH = "COL_BATCH";
            public const string COLUMN_BATCH2 = "COL_BATC2";
            public const string COLUMN_BBD = "COL_BBD";
            public const string COLUMN_LOCATION = "COL_LOC";
            public const string COLUMN_QUALITY_STATUS = "COL_QST";
            public const string COLUMN_SSCC = "COL_SSCC";
            public const string COLUMN_LUID = "COL_LUID";
            /// <summary>
            /// Holds the transactional-info key of the row, which the OK handler copies to
            /// ItemTransactionalInfoKey when the cell is not empty.
            /// </summary>
            public const string COLUMN_ITRI = "COL_ITRI";
            public const string DATA_TABLE_COL_ITEM_CODE_ID = "ItemCode";
            public const string DATA_TABLE_COL_ITEM_NAME_ID = "ItemName";
            public const string DATA_TABLE_COL_QUANTITY_ID = "Quantity";
            public const string DATA_TABLE_COL_QUANTITY_TO_ADJUST_ID = "QuantityToAdjust";
            public const string DATA_TABLE_COL_UOM_ID = "Uom";
            public const string DATA_TABLE_COL_QUANTITY2_ID = "Quantity2";
            public const string DATA_TABLE_COL_QUANTITY_TO_ADJUST2_ID = "QuantityToAdjust2";
            public const string DATA_TABLE_COL_UOM2_ID = "Uom2";
            public const string DATA_TABLE_COL_BATCH_ID = "Batch";
            public const string DATA_TABLE_COL_BATCH2_ID = "Batch2";
            public const string DATA_TABLE_COL_BBD_ID = "BBD";
            public const string DATA_TABLE_COL_LOCATION_ID = "Location";
            public const string DATA_TABLE_COL_QUALITY_STATUS_ID = "QualityStatus";
            public const string DATA_TABLE_COL_SSCC_ID = "SSCC";
            public const string DATA_TABLE_COL_LUID_ID = "LUID";
            public const string DATA_TABLE_COL_ITRI_ID = "ItriKey";
            /// <summary>
            /// Has no matching matrix column, so the factor stays hidden and the OK handler reads
            /// it straight from the data table by row index.
            /// </summary>
            public const string DATA_TABLE_COL_QTY_PER_UOM_ID = "QuantityPerUom";
        }

        /// <summary>
        /// The matrix that lists the alternate stock lines; its selection decides which rows the OK
        /// handler processes.
        /// </summary>
        private SboMatrix m_matrixLines;
        private SboButton m_btnCancel;
        private SboButton m_btnOk;
        /// <summary>
        /// Backing store of the matrix; LoadLineInfo fills it and the matrix is then reloaded from
        /// it.
        /// </summary>
        private SboDataTable m_stockLinesDataTable;
        /// <summary>
        /// Alternates returned by GetAlternateItems for the current line; stays null if the pick
        /// list or the line is not found, in which case LoadLineInfo leaves the table empty.
        /// </summary>
        private Collection<PickingItemInfo> m_listOfAlternateItems = null;
        /// <summary>
        /// Quantity still to pick for the line in inventory units, line Quantity times
        /// QuantityPerUom rounded to the item's UoM decimals; it caps each row's default adjust
        /// quantity and, without over-picking, the OK total.
        /// </summary>
        private double m_quantityToPick = 0;
        /// <summary>
        /// Cached data of the line's item; its catch-weight flag, tolerance and inventory UoM are
        /// used by LoadFormData, LoadLineInfo and the OK handler.
        /// </summary>
        private TordeniaItemInfo m_itemInfo = null;
        private SboEditText m_txtQtyToPick;
        private SboEditText m_txtSelectedQty;
        private SboMatrixLinkedButtonColumn m_matrixItemCodeColumn;
        private SboMatrixEditTextColumn m_matrixItemNameColumn;
        private SboMatrixEditTextColumn m_matrixQuantityColumn;
        private SboMatrixEditTextColumn m_matrixQuantityToAdjustColumn;
        private SboMatrixEditTextColumn m_matrixUomColumn;
        private SboMatrixEditTextColumn m_matrixQuantity2Column;
        private SboMatrixEditTextColumn m_matrixQuantityToAdjust2Column;
        private SboMatrixEditTextColumn m_matrixUom2Column;
        private SboMatrixEditTextColumn m_matrixBatchColumn;
        private SboMatrixEditTextColumn m_matrixBatch2Column;
        private SboMatrixEditTextColumn m_matrixBBDColumn;
        private SboMatrixEditTextColumn m_matrixLocationColumn;
        private SboMatrixEditTextColumn m_matrixQualityStatusColumn;
        private SboMatrixEditTextColumn m_matrixSSCCColumn;
        private SboMatrixEditTextColumn m_matrixLUIDColumn;
        private SboMatrixEditTextColumn m_matrixItriColumn;
        private SboDataTableColumn m_dataTableItemCodeColumn;
        private SboDataTableColumn m_dataTableItemNameColumn;
        private SboDataTableColumn m_dataTableQuantityColumn;
        private SboDataTableColumn m_dataTableQuantityToAdjustColumn;
        private SboDataTableColumn m_dataTableUomColumn;
        private SboDataTableColumn m_dataTableQuantity2Column;
        private SboDataTableColumn m_dataTableQuantityToAdjust2Column;
        private SboDataTableColumn m_dataTableUom2Column;
        private SboDataTableColumn m_dataTableBatchColumn;
        private SboDataTableColumn m_dataTableBatch2Column;
        private SboDataTableColumn m_dataTableBBDColumn;
        private SboDataTableColumn m_dataTableLocationColumn;
        private SboDataTableColumn m_dataTableQualityStatusColumn;
        private SboDataTableColumn m_dataTableSSCCColumn;
        private SboDataTableColumn m_dataTableLUIDColumn;
        private SboDataTableColumn m_dataTableItriColumn;
        private SboDataTableColumn m_dataTableQtyPerUomColumn;
        /// <summary>
        /// Copy of the client language with the client's decimal and thousands separators applied.
        /// </summary>
        private CultureInfo m_fmtProvGui = null;
        /// <summary>
        /// Culture of the database connection; every parse and conversion of matrix cell text in
        /// this form uses it.
        /// </summary>
        private CultureInfo m_fmtProvDb = null;
        /// <summary>
        /// Company settings loaded on first use by GetCompanyInfo and kept for the life of the
        /// form.
        /// </summary>
        private TordeniaOseCompanyInfo m_companyInfo = null;

        /// <summary>
        /// Exposes the client-separator culture built in Initialize; the shown handlers parse with
        /// FormatProviderDb instead.
        /// </summary>
        public IFormatProvider FormatProviderGui
        {
            get
            {
                return m_fmtProvGui;
            }
        }

        /// <summary>
        /// Exposes the database culture used to parse matrix cell values in the validation and
        /// summing code.
        /// </summary>
        public IFormatProvider FormatProviderDb
        {
            get
            {
                return m_fmtProvDb;
            }
        }


        /// <summary>
        /// Line number of the pick-list line to replace; it must be set before Initialize, because
        /// Initialize loads the data at once.
        /// </summary>
        public Int32 PickListLineID
        {
            get; set;
        }

        /// <summary>
        /// Document entry of the pick list; like PickListLineID it has to be set before Initialize
        /// runs.
        /// </summary>
        public Int32 PickListDocEntry
        {
            get; set;
        }


        /// <summary>
        /// Both constructors only pass their arguments to SboForm; all setup happens in Initialize.
        /// </summary>
        public TordeniaAlternateItemSelectionForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        public TordeniaAlternateItemSelectionForm(SboAddOn parent, SboForm parentForm)
            : base(parent, parentForm)
        {
        }
        /// <summary>
        /// Builds the form in a fixed order: control lookups and bindings first, then the number
        /// formats, then LoadFormData, because LoadLineInfo writes by data-table column ID and
        /// reloads the matrix from the bound columns.
        /// </summary>
        public override void Initialize()
        {
            // Set before base.Initialize so the base setup sees the form settings already enabled.
            InternalSboFormObject.Settings.Enabled = true;
            base.Initialize();
            // The form starts in OK mode; FillSelectedQuantity moves it to Update once a row is
            // selected, and the OK handler accepts both modes.
            FormMode = SboFormMode.OK;

            this.m_txtQtyToPick = Controls.Get<SboEditText>(Definitions.TXT_QTY_TO_PICK);
            // The two quantity boxes are filled by code, so their changes must not switch the form
            // mode.
            m_txtQtyToPick.AffectsFormMode = false;
            this.m_txtSelectedQty = Controls.Get<SboEditText>(Definitions.TXT_SELECTED_QTY);
            m_txtSelectedQty.AffectsFormMode = false;
            Controls.Get<SboStaticText>(Definitions.LBL_SELECTED_QTY).LocalizationKey = "Logex.AddOn.AlternateItemSelectionForm.LblSelectedQty";
            Controls.Get<SboStaticText>(Definitions.LBL_QTY_TO_PICK).LocalizationKey = "Logex.AddOn.AlternateItemSelectionForm.LblQtyToPick";


            m_matrixLines = Controls.Get<SboMatrix>(Definitions.GRID_ID);
            this.m_matrixLines.LocalizationKey = "Logex.AddOn.AlternateItemSelectionForm.MatrixLines";
            // Selecting and editing rows should not change the form mode by itself;
            // FillSelectedQuantity sets the mode explicitly.
            this.m_matrixLines.AffectsFormMode = false;
            // Validate checks edited quantities before they are accepted, and Click refreshes the
            // selected total whenever the selection may have changed.
            this.m_matrixLines.Validate += new EventHandler<SboMatrixEventArgs>(m_matrixLines_Validate);
            this.m_matrixLines.Click += new EventHandler<SboMatrixEventArgs>(m_matrixLines_Click);
            // The data table comes from the form layout, but its columns are added here, so they
            // exist only after Initialize.
            this.m_stockLinesDataTable = DataTables.Get(Definitions.DATA_TABLE_STOCK_ID);

            // Each block below adds a typed data-table column, binds it under the same name and
            // attaches the matching matrix column to it; the column type decides how values
            // written by LoadLineInfo are stored, e.g. Float for quantities and Date for the
            // best-before date.
            this.m_dataTableItemCodeColumn = this.m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_ITEM_CODE_ID, SboDataTableColumnType.AlphaNumeric);
            this.m_dataTableItemCodeColumn.Bind(Definitions.DATA_TABLE_COL_ITEM_CODE_ID);
            this.m_matrixItemCodeColumn = this.m_matrixLines.Columns.Get<SboMatrixLinkedButtonColumn>(Definitions.COLUMN_ITEM_CODE);
            this.m_matrixItemCodeColumn.BindDataTable(this.m_dataTableItemCodeColumn);

            this.m_dataTableItemNameColumn = this.m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_ITEM_NAME_ID, SboDataTableColumnType.AlphaNumeric);
            this.m_dataTableItemNameColumn.Bind(Definitions.DATA_TABLE_COL_ITEM_NAME_ID);
            this.m_matrixItemNameColumn = this.m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_ITEM_NAME);
            this.m_matrixItemNameColumn.BindDataTable(this.m_dataTableItemNameColumn);

            this.m_dataTableQuantityColumn = this.m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_QUANTITY_ID, SboDataTableColumnType.Float);
            this.m_dataTableQuantityColumn.Bind(Definitions.DATA_TABLE_COL_QUANTITY_ID);
            this.m_matrixQuantityColumn = this.m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_QUANTITY);
            this.m_matrixQuantityColumn.BindDataTable(this.m_dataTableQuantityColumn);

            this.m_dataTableQuantityToAdjustColumn = this.m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_QUANTITY_TO_ADJUST_ID, SboDataTableColumnType.Float);
            this.m_dataTableQuantityToAdjustColumn.Bind(Definitions.DATA_TABLE_COL_QUANTITY_TO_ADJUST_ID);
            this.m_matrixQuantityToAdjustColumn = this.m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_QUANTITY_TO_ADJUST);
            this.m_matrixQuantityToAdjustColumn.BindDataTable(this.m_dataTableQuantityToAdjustColumn);

            this.m_dataTableUomColumn = this.m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_UOM_ID, SboDataTableColumnType.AlphaNumeric);
            this.m_dataTableUomColumn.Bind(Definitions.DATA_TABLE_COL_UOM_ID);
            this.m_matrixUomColumn = this.m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_UOM);
            this.m_matrixUomColumn.BindDataTable(this.m_dataTableUomColumn);

            this.m_dataTableQuantity2Column = this.m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_QUANTITY2_ID, SboDataTableColumnType.Float);
            this.m_dataTableQuantity2Column.Bind(Definitions.DATA_TABLE_COL_QUANTITY2_ID);
            this.m_matrixQuantity2Column = this.m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_QUANTITY2);
            this.m_matrixQuantity2Column.BindDataTable(this.m_dataTableQuantity2Column);

            this.m_dataTableQuantityToAdjust2Column = this.m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_QUANTITY_TO_ADJUST2_ID, SboDataTableColumnType.Float);
            this.m_dataTableQuantityToAdjust2Column.Bind(Definitions.DATA_TABLE_COL_QUANTITY_TO_ADJUST2_ID);
            this.m_matrixQuantityToAdjust2Column = this.m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_QUANTITY_TO_ADJUST2);
            this.m_matrixQuantityToAdjust2Column.BindDataTable(this.m_dataTableQuantityToAdjust2Column);

            this.m_dataTableUom2Column = this.m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_UOM2_ID, SboDataTableColumnType.AlphaNumeric);
            this.m_dataTableUom2Column.Bind(Definitions.DATA_TABLE_COL_UOM2_ID);
            this.m_matrixUom2Column = this.m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_UOM2);
            this.m_matrixUom2Column.BindDataTable(this.m_dataTableUom2Column);

            this.m_dataTableBatchColumn = this.m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_BATCH_ID, SboDataTableColumnType.AlphaNumeric);
            this.m_dataTableBatchColumn.Bind(Definitions.DATA_TABLE_COL_BATCH_ID);
            this.m_matrixBatchColumn = this.m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_BATCH);
            this.m_matrixBatchColumn.BindDataTable(this.m_dataTableBatchColumn);

            this.m_dataTableBatch2Column = this.m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_BATCH2_ID, SboDataTableColumnType.AlphaNumeric);
            this.m_dataTableBatch2Column.Bind(Definitions.DATA_TABLE_COL_BATCH2_ID);
            this.m_matrixBatch2Column = this.m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_BATCH2);
            this.m_matrixBatch2Column.BindDataTable(this.m_dataTableBatch2Column);

            this.m_dataTableBBDColumn = this.m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_BBD_ID, SboDataTableColumnType.Date);
            this.m_dataTableBBDColumn.Bind(Definitions.DATA_TABLE_COL_BBD_ID);
            this.m_matrixBBDColumn = this.m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_BBD);
            this.m_matrixBBDColumn.BindDataTable(this.m_dataTableBBDColumn);

            this.m_dataTableLocationColumn = this.m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_LOCATION_ID, SboDataTableColumnType.AlphaNumeric);
            this.m_dataTableLocationColumn.Bind(Definitions.DATA_TABLE_COL_LOCATION_ID);
            this.m_matrixLocationColumn = this.m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_LOCATION);
            this.m_matrixLocationColumn.BindDataTable(this.m_dataTableLocationColumn);

            this.m_dataTableQualityStatusColumn = this.m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_QUALITY_STATUS_ID, SboDataTableColumnType.AlphaNumeric);
            this.m_dataTableQualityStatusColumn.Bind(Definitions.DATA_TABLE_COL_QUALITY_STATUS_ID);
            this.m_matrixQualityStatusColumn = this.m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_QUALITY_STATUS);
            this.m_matrixQualityStatusColumn.BindDataTable(this.m_dataTableQualityStatusColumn);

            this.m_dataTableSSCCColumn = this.m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_SSCC_ID, SboDataTableColumnType.AlphaNumeric);
            this.m_dataTableSSCCColumn.Bind(Definitions.DATA_TABLE_COL_SSCC_ID);
            this.m_matrixSSCCColumn = this.m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_SSCC);
            this.m_matrixSSCCColumn.BindDataTable(this.m_dataTableSSCCColumn);

            this.m_dataTableLUIDColumn = this.m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_LUID_ID, SboDataTableColumnType.Integer);
            this.m_dataTableLUIDColumn.Bind(Definitions.DATA_TABLE_COL_LUID_ID);
            this.m_matrixLUIDColumn = this.m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_LUID);
            this.m_matrixLUIDColumn.BindDataTable(this.m_dataTableLUIDColumn);
            this.m_dataTableItriColumn = this.m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_ITRI_ID, SboDataTableColumnType.Integer);
            this.m_dataTableItriColumn.Bind(Definitions.DATA_TABLE_COL_ITRI_ID);
            this.m_matrixItriColumn = this.m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_ITRI);
            this.m_matrixItriColumn.BindDataTable(this.m_dataTableItriColumn);
            // The quantity-per-UoM column is added and bound, but no matrix column is attached,
            // keeping the conversion factor off screen while still one row per matrix row.
            this.m_dataTableQtyPerUomColumn = this.m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_QTY_PER_UOM_ID, SboDataTableColumnType.Float);
            this.m_dataTableQtyPerUomColumn.Bind(Definitions.DATA_TABLE_COL_QTY_PER_UOM_ID);

            this.m_btnCancel = Controls.Get<SboButton>(Definitions.BTN_CANCEL_ID);
            this.m_btnCancel.Click += new EventHandler<SboButtonEventArgs>(m_btnCancel_Click);

            this.m_btnOk = Controls.Get<SboButton>(Definitions.BTN_OK_ID);
            this.m_btnOk.Click += new EventHandler<SboButtonEventArgs>(m_btnOk_Click);

            // Disables these menu entries while this form is active.
            DisableMenu("1290");
            DisableMenu("1289");
            DisableMenu("1288");
            DisableMenu("1291");
            DisableMenu("1293");

            // The language culture is cloned because a shared culture can be read-only, and a
            // CultureInfo clone can always take new separator settings.
            m_fmtProvGui = (CultureInfo)Parent.Language.Clone();
            m_fmtProvGui.NumberFormat.NumberDecimalSeparator = Fensanix.Foundation.Data.Sbo.DataObjects.StartUpValues.GetStartUpValuesForClient().DecimalsSeparator;
            m_fmtProvGui.NumberFormat.NumberGroupSeparator = Fensanix.Foundation.Data.Sbo.DataObjects.StartUpValues.GetStartUpValuesForClient().ThousandsSeparator;
            // A connection is opened only to read its culture and is disposed right after.
            using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                m_fmtProvDb = conn.DbCultureInfo;
            }
            // Loads the pick-list line and its alternates; errors there are reported on the status
            // bar and leave the matrix empty rather than aborting Initialize.
            LoadFormData();

            SupportedModes = 1;
        }

        /// <summary>
        /// Any click can change the selection, so the selected total is recomputed from scratch
        /// each time.
        /// </summary>
        private void m_matrixLines_Click(object sender, SboMatrixEventArgs e)
        {
            FillSelectedQuantity();
        }

        /// <summary>
        /// Runs before a matrix cell value is accepted; setting e.Cancel keeps the user in the
        /// cell, and only the two adjust columns are checked.
        /// </summary>
        private void m_matrixLines_Validate(object sender, SboMatrixEventArgs e)
        {
            // The adjust value is parsed with the database culture, the same one used when the
            // stored quantity is read, so both sides of the comparison use one format.
            if (e.BeforeAction && e.ColumnID == Definitions.COLUMN_QUANTITY_TO_ADJUST)
            {
                Double adjustQty;
                if (!Double.TryParse(m_matrixLines.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value, NumberStyles.Float, FormatProviderDb, out adjustQty))
                {
                    e.Cancel = true;
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                    return;
                }
                else
                {
                    // A negative value, or one above the row's available quantity, is rejected
                    // without a status message.
                    if (adjustQty < 0 || Convert.ToDouble(m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_QUANTITY, e.Row).Value, FormatProviderDb) < adjustQty)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                // Once the value is accepted, the selected total is refreshed so it reflects the
                // new entry.
                FillSelectedQuantity();
            }
            else if (e.BeforeAction && e.ColumnID == Definitions.COLUMN_QUANTITY_TO_ADJUST2)
            {
                Double adjustQty2;
                if (!Double.TryParse(m_matrixLines.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value, NumberStyles.Float, FormatProviderDb, out adjustQty2))
                {
                    e.Cancel = true;
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                    return;
                }
                else
                {
                    if (Convert.ToDouble(m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_QUANTITY2, e.Row).Value, FormatProviderDb) < adjustQty2)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Turns the selected rows into an adjustment of the pick-list line; any exception is
        /// caught at the end, shown on the status bar and cancels the click.
        /// </summary>
        private void m_btnOk_Click(object sender, SboButtonEventArgs e)
        {
            try
            {
                // Only OK and Update mode take part; any other mode leaves the click without
                // effect.
                switch (FormMode)
                {
                    case SboFormMode.OK:
                    case SboFormMode.Update:
                        {
                            // Starting the search at 0 returns the first selected matrix row, or a
                            // negative value when nothing is selected, which cancels the click.
                            Int32 selectedRowIndex = m_matrixLines.GetNextSelectedMatrixRow(0);
                            if (selectedRowIndex < 0)
                            {
                                e.Cancel = true;
                                return;
                            }
                            // If the user answers No, the method returns without cancelling and
                            // without changing anything.
                            if (Parent.ShowMessageBoxLocalized("Logex.AddOn.Questions.PickList.AdjustAlternate", MessageBoxButtons.YesNo) == 
                                DialogResult.No)
                            {
                                return;
                            }
                            // Collects the rows with a positive quantity; the total also sums rows
                            // whose adjust quantity is zero.
                            Collection<PickingItemInfo> listAdjustedItems = new Collection<PickingItemInfo>();
                            double totalSelectedQty = 0;
                            // Walks the selection row by row until GetNextSelectedMatrixRow
                            // returns a negative value; any row can end the whole click early if
                            // its catch weight is out of tolerance.
                            while (selectedRowIndex >= 0)
                            {
                                PickingItemInfo selectedItemInfo = new PickingItemInfo();
                                // Empty key cells are skipped so that ItemTransactionalInfoKey and
                                // LogisticUnitIdentKey stay unset rather than failing the
                                // conversion.
                                if (!String.IsNullOrEmpty(m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_ITRI, selectedRowIndex).Value))
                                {
                                    selectedItemInfo.ItemTransactionalInfoKey = Convert.ToInt32(m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_ITRI, selectedRowIndex).Value, m_fmtProvDb);
                                }
                                selectedItemInfo.ItemCode = m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_ITEM_CODE, selectedRowIndex).Value;
                                selectedItemInfo.LocationCode = m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_LOCATION, selectedRowIndex).Value;
                                selectedItemInfo.QualityStatusCode = m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_QUALITY_STATUS, selectedRowIndex).Value;
                                if (!String.IsNullOrEmpty(m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_LUID, selectedRowIndex).Value))
                                {
                                    selectedItemInfo.LogisticUnitIdentKey = Convert.ToInt32(m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_LUID, selectedRowIndex).Value, m_fmtProvDb);
                                }
                                // Matrix rows are counted from 1 and data-table rows from 0, so
                                // matrix row 1 is read from data-table row 0.
                                selectedItemInfo.QuantityPerUom = System.Convert.ToDouble(m_stockLinesDataTable.GetValue(Definitions.DATA_TABLE_COL_QTY_PER_UOM_ID, selectedRowIndex - 1), m_fmtProvDb);

                                // The adjust value is in inventory units; dividing by the factor
                                // gives the quantity in the line's unit, e.g. 24 entered with a
                                // factor of 12 gives Quantity 2.
                                double quantityAdjusted = System.Convert.ToDouble(m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_QUANTITY_TO_ADJUST, selectedRowIndex).Value, m_fmtProvDb);
                                totalSelectedQty += quantityAdjusted;
                                selectedItemInfo.Quantity = quantityAdjusted / selectedItemInfo.QuantityPerUom;

                                if (m_itemInfo.IsCatchWeightItem)// catch weight item
                                {
                                    // check if the entered catch weight quantity is within the defined tolerance
                                    selectedItemInfo.QuantityUom2 = Convert.ToDouble(m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_QUANTITY_TO_ADJUST2, selectedRowIndex).Value, m_fmtProvDb);
                                    // Quantity times QuantityPerUom converts the quantity back to
                                    // inventory units, so the tolerance check compares the entered
                                    // second-unit value with the entered adjust quantity.
                                    if (!TordeniaItemAllConnectionsProvider.IsCatchWeightWithinTolerance(selectedItemInfo.Quantity * selectedItemInfo.QuantityPerUom, selectedItemInfo.QuantityUom2.Value, m_itemInfo))
                                    {
                                        Parent.SetStatusBarMessageLocalized("Logex.AddOn.CatchWeight.NotWithinTolerance",
                                            SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error, selectedItemInfo.QuantityUom2.Value, selectedItemInfo.Quantity * selectedItemInfo.QuantityPerUom,
                                            m_itemInfo.CatchWeightWeightTolerancePercentage);
                                        e.Cancel = true;
                                        return;
                                    }

                                }
                                // Rows left at zero are dropped, so selecting a row without giving
                                // it a quantity has no effect on the adjustment.
                                if (selectedItemInfo.Quantity > 0)
                                {
                                    listAdjustedItems.Add(selectedItemInfo);
                                }
                                selectedRowIndex = m_matrixLines.GetNextSelectedMatrixRow(selectedRowIndex);
                            }
                            // With no positive row the database is not touched and the form simply
                            // closes.
                            if (listAdjustedItems.Count > 0)
                            {
                                // The check and the adjustment share one transaction scope;
                                // returning before scope.Complete disposes it uncompleted, so
                                // nothing written in it is kept.
                                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                                {
                                    using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                                    {
                                        // Without over-picking, the selected total must not exceed
                                        // the quantity to pick, e.g. with 30 to pick, rows of 20
                                        // and 15 (total 35) are refused.
                                        if (!GetCompanyInfo(conn).AllowOverPicking)
                                        {
                                            if (totalSelectedQty > m_quantityToPick)
                                            {
                                                Parent.SetStatusBarMessageLocalized("Logex.AddOn.AlternateItemSelectionForm.Messages.SelectedTooMuchQuantity", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                                                e.Cancel = true;
                                                return;
                                            }
                                        }
                                        // Hands the collected rows to the provider, which adjusts
                                        // the line given by PickListDocEntry and PickListLineID.
                                        TordeniaPickListProvider plProvider = new TordeniaPickListProvider(conn);
                                        plProvider.AdjustPickListLineForAlternates(PickListDocEntry, PickListLineID, listAdjustedItems);
                                    }
                                    // Reached only when the adjustment call returned without an
                                    // exception.
                                    scope.Complete();
                                }
                            }
                            // Closes after a successful adjustment or when no row had a positive
                            // quantity.
                            Close();
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors from parsing cells, the database or the provider all end here and keep
                // the form open.
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Closes the form; nothing has been written at this point.
        /// </summary>
        private void m_btnCancel_Click(object sender, SboButtonEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Sums the adjust quantity of all selected rows into the selected-quantity box; with no
        /// selection the box is emptied.
        /// </summary>
        private void FillSelectedQuantity()
        {
            Int32 selectedRow = m_matrixLines.GetNextSelectedMatrixRow(0);
            if (selectedRow < 0)
            {
                m_txtSelectedQty.Value = "";
                return;
            }
            double totalSelectedQty = 0;
            // Any selection switches the form from OK to Update mode; other modes are left as they
            // are.
            if (FormMode == SboFormMode.OK)
            {
                FormMode = SboFormMode.Update;
            }
            while (selectedRow >= 0)
            {
                // Reads the cell text with the database culture, as the validation does; a cell
                // that cannot be converted throws here.
                double selectedQty = Convert.ToDouble(m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_QUANTITY_TO_ADJUST, selectedRow).Value, FormatProviderDb);
                totalSelectedQty += selectedQty;
                selectedRow = m_matrixLines.GetNextSelectedMatrixRow(selectedRow);
            }

            // The total is formatted with the current thread culture, e.g. rows of 12 and 18 show
            // 30.
            m_txtSelectedQty.Value = totalSelectedQty.ToString();
        }

        /// <summary>
        /// Finds the requested line in the pick list, builds a PickingItemInfo describing it, and
        /// asks for the alternates; LoadLineInfo then runs even if the pick list or line was not
        /// found.
        /// </summary>
        private void LoadFormData()
        {
            try
            {
                using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                {
                    TordeniaPickListProvider plProvider = new TordeniaPickListProvider(conn);
                    TordeniaItemTransactionalInfoProviderBase itriProvider = new TordeniaItemTransactionalInfoProviderBase(conn);
                    TordeniaItemAllConnectionsProvider itcProvider = new TordeniaItemAllConnectionsProvider(conn);
                    // If the pick list does not exist, no alternates are read and the matrix stays
                    // empty.
                    using (TordeniaPickList bo = plProvider.GetBO(PickListDocEntry))
                    {
                        if (bo != null)
                        {
                            foreach (TordeniaPickListLine line in bo.Lines)
                            {
                                // Only the first line whose LineNum equals PickListLineID is used;
                                // the loop breaks after it.
                                if (line.LineNum.Value == PickListLineID)
                                {
                                    PickingItemInfo lineInfo = new PickingItemInfo();
                                    // Batch numbers and best-before date come from the line's
                                    // transactional info, so the alternates can be looked up with
                                    // the same values.
                                    if (line.ItemTransactionalInfoKey.HasValue)
                                    {
                                        using (TordeniaItemTransactionalInfo bo2 = itriProvider.GetBO(line.ItemTransactionalInfoKey.Value))
                                        {
                                            lineInfo.BatchNumber = bo2.BatchNumber1;
                                            lineInfo.BatchNumber2 = bo2.BatchNumber2;
                                            lineInfo.BestBeforeDate = bo2.BestBeforeDate;
                                            lineInfo.ItemTransactionalInfoKey = line.ItemTransactionalInfoKey;
                                        }
                                    }
                                    lineInfo.CustomerCode = bo.CardCode;
                                    lineInfo.DestinationStorLocCode = bo.DestinationStorageLocationCode;
                                    lineInfo.ItemCode = line.ItemCode;
                                    // The item data is cached here and later used for UoM
                                    // decimals, the inventory UoM and the catch-weight checks.
                                    m_itemInfo = itcProvider.GetCachedItemInfo(line.ItemCode);
                                    // The second-unit adjust column is editable only for
                                    // catch-weight items.
                                    if (!m_itemInfo.IsCatchWeightItem)
                                    {
                                        this.m_matrixQuantityToAdjust2Column.Editable = false;
                                    }
                                    else
                                    {
                                        this.m_matrixQuantityToAdjust2Column.Editable = true;
                                    }
                                    lineInfo.LocationCode = line.StorageLocationCode;
                                    lineInfo.LogisticUnitIdentKey = line.LogisticUnitIdentKey;
                                    lineInfo.MoveToWarehouse = bo.MoveToWarehouse;
                                    lineInfo.PickListDocEntry = bo.DocEntry.Value;
                                    lineInfo.PickListDueDate = bo.DueDate;
                                    lineInfo.PickListLineID = line.LineNum.Value;
                                    lineInfo.QualityStatusCode = line.QualityStatusCode;
                                    // Example: a line Quantity of 2.5 with 12 per UoM gives 30 to
                                    // pick, rounded to the item's UoM decimals.
                                    m_quantityToPick = FormattingHelper.RoundSAPDecimal(line.Quantity*line.QuantityPerUom, m_itemInfo.UomDecimals);
                                    // Without over-picking the request carries the line quantity;
                                    // with it, Double.MaxValue is passed as the quantity in the
                                    // request.
                                    if (!GetCompanyInfo(conn).AllowOverPicking)
                                    {
                                        lineInfo.Quantity = line.Quantity;
                                    }
                                    else
                                    {
                                        lineInfo.Quantity = Double.MaxValue;
                                    }
                                    lineInfo.QuantityPerUom = line.QuantityPerUom;
                                    lineInfo.RouteKey = bo.RouteKey;
                                    lineInfo.Sequence = line.Sequence;
                                    lineInfo.ShipToAddress = bo.ShipToAddress;
                                    // Both the request data and the document entry go to the
                                    // provider, which returns the candidate stock lines shown in
                                    // the matrix.
                                    m_listOfAlternateItems = plProvider.GetAlternateItems(PickListDocEntry, lineInfo);
                                    m_txtQtyToPick.Value = m_quantityToPick.ToString();
                                    break;
                                }
                            }
                        }
                    }
                    // Called after the connection work, inside the same try, so a failure while
                    // filling the matrix is also reported on the status bar.
                    LoadLineInfo();
                }
            }
            catch (Exception ex)
            {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
            }
        }

        /// <summary>
        /// Loads the company settings on the first call and returns the cached value afterwards, so
        /// later calls ignore the connection passed in.
        /// </summary>
        private TordeniaOseCompanyInfo GetCompanyInfo(TordeniaDbConnection conn)
        {
            if (m_companyInfo == null)
            {
                TordeniaOseCompanyProvider provider = new TordeniaOseCompanyProvider(conn);
                m_companyInfo = provider.GetCompanyInfo();
            }
            return m_companyInfo;
        }

        /// <summary>
        /// Resets the loaded state: alternates, quantity to pick, matrix and data-table rows.
        /// </summary>
        private void ClearFormData()
        {
            m_listOfAlternateItems = null;
            m_quantityToPick = 0;
            m_matrixLines.Clear();
            m_stockLinesDataTable.Rows.Clear();
        }

        /// <summary>
        /// Reloading is safe to repeat, because LoadLineInfo clears the data-table rows before
        /// adding new ones.
        /// </summary>
        private void RefreshFormData()
        {
            LoadFormData();
        }

        /// <summary>
        /// Rebuilds the data table from m_listOfAlternateItems, one row per alternate, and reloads
        /// the matrix from it.
        /// </summary>
        private void LoadLineInfo()
        {
            this.m_stockLinesDataTable.Rows.Clear();
            if (m_listOfAlternateItems != null)
            {
                foreach (PickingItemInfo item in m_listOfAlternateItems)
                {
                    // Rows.Add appends an empty row, which is then fetched as the last row to be
                    // filled.
                    m_stockLinesDataTable.Rows.Add();
                    SboDataTableRow newLine = m_stockLinesDataTable.Rows[m_stockLinesDataTable.Rows.Count - 1];
                    // Optional fields are written only when set, so their cells keep the column
                    // default otherwise.
                    if (!String.IsNullOrEmpty(item.BatchNumber))
                    {
                        newLine[Definitions.DATA_TABLE_COL_BATCH_ID] = item.BatchNumber;
                    }
                    if (!String.IsNullOrEmpty(item.BatchNumber2))
                    {
                        newLine[Definitions.DATA_TABLE_COL_BATCH2_ID] = item.BatchNumber2;
                    }
                    if (item.BestBeforeDate.HasValue)
                    {
                        newLine[Definitions.DATA_TABLE_COL_BBD_ID] = item.BestBeforeDate.Value;
                    }
                    newLine[Definitions.DATA_TABLE_COL_ITEM_CODE_ID] = item.ItemCode;
                    if (item.ItemDescription != null)
                    {
                        newLine[Definitions.DATA_TABLE_COL_ITEM_NAME_ID] = item.ItemDescription;
                    }
                    if (item.ItemTransactionalInfoKey.HasValue)
                    {
                        newLine[Definitions.DATA_TABLE_COL_ITRI_ID] = item.ItemTransactionalInfoKey.Value;
                    }
                    newLine[Definitions.DATA_TABLE_COL_LOCATION_ID] = item.LocationCode;
                    if (item.LogisticUnitIdentKey.HasValue)
                    {
                        newLine[Definitions.DATA_TABLE_COL_LUID_ID] = item.LogisticUnitIdentKey.Value;
                    }
                    newLine[Definitions.DATA_TABLE_COL_QUALITY_STATUS_ID] = item.QualityStatusCode;
                    // The available quantity is shown in inventory units, e.g. 4 with 12 per UoM
                    // shows 48.
                    newLine[Definitions.DATA_TABLE_COL_QUANTITY_ID] = item.Quantity* item.QuantityPerUom;
                    // Each row defaults to the smaller of the quantity to pick and its stock, e.g.
                    // 30 to pick with 48 available gives 30, with 20 available gives 20; several
                    // selected rows can together exceed the quantity to pick, which the OK handler
                    // checks.
                    newLine[Definitions.DATA_TABLE_COL_QUANTITY_TO_ADJUST_ID] = Math.Min(this.m_quantityToPick,item.Quantity * item.QuantityPerUom);
                    // The second-unit value fills both the display and the adjust column, so the
                    // default catch weight is the row's full second quantity.
                    if (item.QuantityUom2.HasValue)
                    {
                        newLine[Definitions.DATA_TABLE_COL_QUANTITY_TO_ADJUST2_ID] = item.QuantityUom2.Value;
                        newLine[Definitions.DATA_TABLE_COL_QUANTITY2_ID] = item.QuantityUom2.Value;
                    }
                    if (!String.IsNullOrEmpty(item.SSCC))
                    {
                        newLine[Definitions.DATA_TABLE_COL_SSCC_ID] = item.SSCC;
                    }
                    // Every row gets the item's inventory UoM, the unit in which the quantity
                    // columns are shown.
                    if (!String.IsNullOrEmpty(this.m_itemInfo.InventoryUom))
                    {
                        newLine[Definitions.DATA_TABLE_COL_UOM_ID] = this.m_itemInfo.InventoryUom;
                    }
                    if (!String.IsNullOrEmpty(item.Uom2))
                    {
                        newLine[Definitions.DATA_TABLE_COL_UOM2_ID] = item.Uom2;
                    }
                    // Stores the conversion factor that the OK handler reads back by row index.
                    newLine[Definitions.DATA_TABLE_COL_QTY_PER_UOM_ID] = item.QuantityPerUom;
                }
            }
            // The matrix is cleared first so LoadFromDataSource shows exactly the rows now in the
            // data table.
            this.m_matrixLines.Clear();
            this.m_matrixLines.LoadFromDataSource();
        }
    }
}
