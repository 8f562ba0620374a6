/*
 * Lets the user pick stock for one row of a parent document matrix and writes that choice back
 * into the row. Each pick is a location, quality status, LUID, batch and quantity, with serial
 * numbers where shown. Initialize binds the form's data-table columns to the matrix columns, sets
 * up the GUI and DB cultures and finds the parent matrix, then calls LoadFormData. LoadFormData
 * either queries current stock (ShowCurrentStockForIssue true) or rebuilds rows from a correction
 * invoice's base document; both fill m_currentStockSelection, and m_currentSerialStockSelection
 * when serials are shown, and LoadLineInfo pushes them into the grids. On OK the selected rows are
 * checked against free quantities and joined with "|" into fields of the parent row, while batch
 * and serial picks go into static collections on other forms. ItemCode, SboWhsCode,
 * ParentItemGridID, LineUomCode and the Base* properties are all read during Initialize, so they
 * must be set before it runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Shared;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.InvoiceController;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.Providers;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;
using SboAttributeHelper = Fensanix.Foundation.SboGui.Utilities.SboAttributeHelper;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    #region AddOn form for StockSelection screen (TORDENIA_0049)

    /// <summary>
    /// AddOn form for StockSelection screen
    /// </summary>
    [SboForm(SboFormLoadType.XmlFile, "TORDENIA_0049", SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaStockSelectionForm.srf")]
    public class TordeniaStockSelectionForm : SboForm
    {
        #region Definitions

        /// <summary>
        /// Definitions of SboForm's members
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// Button Cancel item ID
            /// </summary>
            public const String BTN_CANCEL_ID = "2";

            /// <summary>
            /// Button Ok item ID
            /// </summary>
            public const String BTN_OK_ID = "1";

            /// <summary>
            /// Serial numbers static text item ID
            /// </summary>
            public const String LBL_SERIAL_STATIC_TEXT_ID = "LBL_SN";

            /// <summary>
            /// Grid lines item ID
            /// </summary>
            public const String GRID_LINES_ID = "GRID_LINES";

            /// <summary>
            /// Grid serial numbers item ID
            /// </summary>
            public const String GRID_SERIAL_NUMBERS_ID = "GRID_SN";

            /// <summary>
            /// DataTable Stock ID
            /// </summary>
            public const String DATA_TABLE_STOCK_ID = "DT_STOCK";

            /// <summary>
            /// DataTable Serial numbers ID
            /// </summary>
            public const String DATA_TABLE_SERIAL_NUMBERS_ID = "DT_SN";

            /// <summary>
            /// Column item code ID
            /// </summary>
            public const String COLUMN_ITEM_CODE = "COL_ITC";

            /// <summary>
            /// Column item name ID
            /// </summary>            
            public const String COLUMN_ITEM_NAME = "COL_ITN";

            /// <summary>
            /// Column quantity ID
            /// </summary>
            public const String COLUMN_QUANTITY = "COL_QTY";

            /// <summary>
            /// Column quantity to adjust ID
            /// </summary>
            public const String COLUMN_QUANTITY_TO_ADJUST = "COL_QTY_AJ";

            /// <summary>
            /// Column UOM ID
            /// </summary>            
            public const String COLUMN_UOM = "COL_UOM";

            /// <summary>
            /// Column quantity2 ID
            /// </summary>
            public const String COLUMN_QUANTITY2 = "COL_QTY2";

            /// <summary>
            /// Column quantity to adjust2 ID
            /// </summary>
            public const String COLUMN_QUANTITY_TO_ADJUST2 = "COL_QTY_A2";

            /// <summary>
            /// Column UOM2 ID
            /// </summary>            
            public const String COLUMN_UOM2 = "COL_UOM2";

            /// <summary>
            /// Column batch ID
            /// </summary>
            public const String COLUMN_BATCH = "COL_BATCH";

            /// <summary>
            /// Column batch2 ID
            /// </summary>
            public const String COLUMN_BATCH2 = "COL_BATC2";

            /// <summary>
            /// Column best before date ID
            /// </summary>
            public const String COLUMN_BBD = "COL_BBD";

            /// <summary>
            /// Column location ID
            /// </summary>
            public const String COLUMN_LOCATION = "COL_LOC";

            /// <summary>
            /// Column quality status ID
            /// </summary>
            public const String COLUMN_QUALITY_STATUS = "COL_QST";

            /// <summary>
            /// Column SSCC ID
            /// </summary>
            public const String COLUMN_SSCC = "COL_SSCC";

            /// <summary>
            /// Column LUID ID
            /// </summary>
            public const String COLUMN_LUID = "COL_LUID";

            /// <summary>
            /// Column ITRI ID
            /// </summary>
            public const String COLUMN_ITRI = "COL_ITRI";

            /// <summary>
            /// Column serial number ID
            /// </summary>
            public const String COLUMN_SERIAL_NUMBER = "COL_SN";

            /// <summary>
            /// Column serial number LUID ID
            /// </summary>
            public const String COLUMN_SERIAL_NUMBER_LUID = "COL_SLU";

            /// <summary>
            /// DataTable Column ItemCode ID
            /// </summary>
            public const String DATA_TABLE_COL_ITEM_CODE_ID = "ItemCode";

            /// <summary>
            /// DataTable Column ItemName ID
            /// </summary>
            public const String DATA_TABLE_COL_ITEM_NAME_ID = "ItemName";

            /// <summary>
            /// DataTable Column Quantity ID
            /// </summary>
            public const String DATA_TABLE_COL_QUANTITY_ID = "Quantity";

            /// <summary>
            /// DataTable Column Quantity To Adjust ID
            /// </summary>
            public const String DATA_TABLE_COL_QUANTITY_TO_ADJUST_ID = "QuantityToAdjust";

            /// <summary>
            /// DataTable Column UOM ID
            /// </summary>
            public const String DATA_TABLE_COL_UOM_ID = "Uom";

            /// <summary>
            /// DataTable Column Quantity2 ID
            /// </summary>
            public const String DATA_TABLE_COL_QUANTITY2_ID = "Quantity2";

            /// <summary>
            /// DataTable Column Quantity To Adjust2 ID
            /// </summary>
            public const String DATA_TABLE_COL_QUANTITY_TO_ADJUST2_ID = "QuantityToAdjust2";

            /// <summary>
            /// DataTable Column UOM2 ID
            /// </summary>
            public const String DATA_TABLE_COL_UOM2_ID = "Uom2";

            /// <summary>
            /// DataTable Column Batch ID
            /// </summary>
            public const String DATA_TABLE_COL_BATCH_ID = "Batch";

            /// <summary>
            /// DataTable Column Batch2 ID
            /// </summary>
            public const String DATA_TABLE_COL_BATCH2_ID = "Batch2";

            /// <summary>
            /// DataTable Column BBD ID
            /// </summary>
            public const String DATA_TABLE_COL_BBD_ID = "BBD";

            /// <summary>
            /// DataTable Column Location ID
            /// </summary>
            public const String DATA_TABLE_COL_LOCATION_ID = "Location";

            /// <summary>
            /// DataTable Column QualityStatus ID
            /// </summary>
            public const String DATA_TABLE_COL_QUALITY_STATUS_ID = "QualityStatus";

            /// <summary>
            /// DataTable Column SSCC ID
            /// </summary>
            public const String DATA_TABLE_COL_SSCC_ID = "SSCC";

            /// <summary>
            /// DataTable Column LUID ID
            /// </summary>
            public const String DATA_TABLE_COL_LUID_ID = "LUID";

            /// <summary>
            /// DataTable Column ITRI ID
            /// </summary>
            public const String DATA_TABLE_COL_ITRI_ID = "ItriKey";

            /// <summary>
            /// DataTable Column serial number ID
            /// </summary>
            public const String DATA_TABLE_COL_SERIAL_NUMBER_ID = "SerialNumber";

            /// <summary>
            /// DataTable Column serial number LUID ID
            /// </summary>
            public const String DATA_TABLE_COL_SERIAL_NUMBER_LUID_ID = "LUID";
        }
        #endregion

        #region Fields

        /// <summary>
        /// Log instance (static -> one per type).
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Grid lines matrix item
        /// </summary>
        private SboMatrix m_matrixLines;

        /// <summary>
        /// Serial numbers matrix item
        /// </summary>
        private SboMatrix m_matrixSerialNumbers;

        /// <summary>
        /// Button cancel item
        /// </summary>
        private SboButton m_btnCancel;

        /// <summary>
        /// Button OK item
        /// </summary>
        private SboButton m_btnOk;

        /// <summary>
        /// Lines DataTable
        /// </summary>
        private SboDataTable m_stockLinesDataTable;

        /// <summary>
        /// Serial numbers DataTable
        /// </summary>
        private SboDataTable m_serialNumbersDataTable;

        /// <summary>
        /// Current stock selection data table
        /// </summary>
        private DataTable m_currentStockSelection;

        /// <summary>
        /// Current stock selection data table for serial numbers
        /// </summary>
        private DataTable m_currentSerialStockSelection;

        /// <summary>
        /// Serial numbers StaticText item
        /// </summary>
        private SboStaticText m_lblSerialNumberStaticText;

        /// <summary>
        /// Grid lines Column ItemCode item
        /// </summary>
        private SboMatrixLinkedButtonColumn m_matrixItemCodeColumn;

        /// <summary>
        /// Grid lines Column ItemName item
        /// </summary>
        private SboMatrixEditTextColumn m_matrixItemNameColumn;

        /// <summary>
        /// Grid lines Column Quantity item
        /// </summary>
        private SboMatrixEditTextColumn m_matrixQuantityColumn;

        /// <summary>
        /// Grid lines Column Quantity To Adjust item
        /// </summary>
        private SboMatrixEditTextColumn m_matrixQuantityToAdjustColumn;

        /// <summary>
        /// Grid lines Column UOM item
        /// </summary>
        private SboMatrixEditTextColumn m_matrixUomColumn;

        /// <summary>
        /// Grid lines Column Quantity2 item
        /// </summary>
        private SboMatrixEditTextColumn m_matrixQuantity2Column;

        /// <summary>
        /// Grid lines Column Quantity To Adjust2 item
        /// </summary>
        private SboMatrixEditTextColumn m_matrixQuantityToAdjust2Column;

        /// <summary>
        /// Grid lines Column UOM2 item
        /// </summary>
        private SboMatrixEditTextColumn m_matrixUom2Column;

        /// <summary>
        /// Grid lines Column Batch item
        /// </summary>
        private SboMatrixEditTextColumn m_matrixBatchColumn;

        /// <summary>
        /// Grid lines Column Batch2 item
        /// </summary>
        private SboMatrixEditTextColumn m_matrixBatch2Column;

        /// <summary>
        /// Grid lines Column BBD item
        /// </summary>
        private SboMatrixEditTextColumn m_matrixBBDColumn;

        /// <summary>
        /// Grid lines Column Location item
        /// </summary>
        private SboMatrixEditTextColumn m_matrixLocationColumn;

        /// <summary>
        /// Grid lines Column QualityStatus item
        /// </summary>
        private SboMatrixEditTextColumn m_matrixQualityStatusColumn;

        /// <summary>
        /// Grid lines Column SSCC item
        /// </summary>
        private SboMatrixEditTextColumn m_matrixSSCCColumn;

        /// <summary>
        /// Grid lines Column LUID item
        /// </summary>
        private SboMatrixEditTextColumn m_matrixLUIDColumn;

        /// <summary>
        /// Grid lines Column ITRI item
        /// </summary>
        private SboMatrixEditTextColumn m_matrixItriColumn;

        /// <summary>
        /// Grid serial numbers Column serial number item
        /// </summary>
        private SboMatrixEditTextColumn m_matrixSerialNumberColumn;

        /// <summary>
        /// Grid serial numbers Column LUID item
        /// </summary>
        private SboMatrixEditTextColumn m_matrixSerialNumberLUIDColumn;

        /// <summary>
        /// Data table Column ItemCode
        /// </summary>
        private SboDataTableColumn m_dataTableItemCodeColumn;

        /// <summary>
        /// Data table Column ItemName
        /// </summary>
        private SboDataTableColumn m_dataTableItemNameColumn;

        /// <summary>
        /// Data table Column Quantity
        /// </summary>
        private SboDataTableColumn m_dataTableQuantityColumn;

        /// <summary>
        /// Data table Column Quantity To Adjust
        /// </summary>
        private SboDataTableColumn m_dataTableQuantityToAdjustColumn;

        /// <summary>
        /// Data table Column UOM
        /// </summary>
        private SboDataTableColumn m_dataTableUomColumn;

        /// <summary>
        /// Data table Column Quantity2
        /// </summary>
        private SboDataTableColumn m_dataTableQuantity2Column;

        /// <summary>
        /// Data table Column Quantity To Adjust2
        /// </summary>
        private SboDataTableColumn m_dataTableQuantityToAdjust2Column;

        /// <summary>
        /// Data table Column UOM2
        /// </summary>
        private SboDataTableColumn m_dataTableUom2Column;

        /// <summary>
        /// Data table Column Batch
        /// </summary>
        private SboDataTableColumn m_dataTableBatchColumn;

        /// <summary>
        /// Data table Column Batch2
        /// </summary>
        private SboDataTableColumn m_dataTableBatch2Column;

        /// <summary>
        /// Data table Column BBD
        /// </summary>
        private SboDataTableColumn m_dataTableBBDColumn;

        /// <summary>
        /// Data table Column Location
        /// </summary>
        private SboDataTableColumn m_dataTableLocationColumn;

        /// <summary>
        /// Data table Column QualityStatus
        /// </summary>
        private SboDataTableColumn m_dataTableQualityStatusColumn;

        /// <summary>
        /// Data table Column SSCC
        /// </summary>
        private SboDataTableColumn m_dataTableSSCCColumn;

        /// <summary>
        /// Data table Column LUID
        /// </summary>
        private SboDataTableColumn m_dataTableLUIDColumn;

        /// <summary>
        /// Data table Column ITRI
        /// </summary>
        private SboDataTableColumn m_dataTableItriColumn;

        /// <summary>
        /// Data table Column serial number
        /// </summary>
        private SboDataTableColumn m_dataTableSerialNumberColumn;

        /// <summary>
        /// Data table Column serial number LUID
        /// </summary>
        private SboDataTableColumn m_dataTableSerialNumberLUIDColumn;

        /// <summary>
        /// Parent matrix
        /// </summary>
        private SboMatrix m_parentMatrix;

        /// <summary>
        /// GUI culture info
        /// </summary>
        private CultureInfo m_fmtProvGui;

        /// <summary>
        /// DB culture info
        /// </summary>
        private CultureInfo m_fmtProvDb;

        /// <summary>
        /// Show serial numbers flag
        /// </summary>
        private Boolean m_showSerialNumbers;

        /// <summary>
        /// Parent matrix row number
        /// </summary>
        private int m_parentMatrixRowNumber = -1;

        /// <summary>
        /// Item info data.
        /// </summary>
        private TordeniaItemInfo m_itemInfo;

        /// <summary>
        /// Determines if new rows can be added in adjustment screen
        /// </summary>
        private bool m_allowReceptionOfNewBatchNumbersInSelectStockScreen;
        #endregion

        #region Properties

        /// <summary>
        /// GUI culture info
        /// </summary>
        public IFormatProvider FormatProviderGui
        {
            // Null until Initialize has run, because m_fmtProvGui is assigned only there.
            get { return m_fmtProvGui; }
        }

        /// <summary>
        /// DB culture info
        /// </summary>
        public IFormatProvider FormatProviderDb
        {
            // Taken from the database connection in Initialize. Every quantity cell is parsed with
            // it and every value written to the parent row is formatted with it.
            get { return m_fmtProvDb; }
        }

        /// <summary>
        /// Item code
        /// </summary>
        public String ItemCode { get; set; }
        
        /// <summary>
        /// SBO warehouse code
        /// </summary>
        public String SboWhsCode { get; set; }
        
        /// <summary>
        /// Parent item grid ID
        /// </summary>
        public String ParentItemGridID { get; set; }

        /// <summary>
        /// Parent item grid Quantity ID
        /// </summary>
        public String ParentItemGridQuantityID { get; set; }

        /// <summary>
        /// Original quantity
        /// </summary>
        public Double OriginalQuantity { get; set; }

        /// <summary>
        /// Base type
        /// </summary>
        public int? BaseType { private get; set; }

        /// <summary>
        /// Base entry
        /// </summary>
        public int? BaseEntry { private get; set; }

        /// <summary>
        /// Base line
        /// </summary>
        public int? BaseLine { private get; set; }

        /// <summary>
        /// Determine if we should show current stock for issue or show all warehouses in case of receive.
        /// </summary>
        public Boolean ShowCurrentStockForIssue { private get; set; } = true;

        /// <summary>
        /// Line UOM.
        /// </summary>
        public String LineUomCode { private get; set; }

        /// <summary>
        /// UOM conversion factor from product UOM to line UOM.
        /// </summary>
        private double m_lineUomConversionFactor = 1.0;

        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="parent">Parent AddOn object</param>
        /// <param name="formUID">Form UID</param>
        /// <param name="parentForm">Parent form</param>
        /// <param name="parentMatrixRowNumber">Parent matrix row number</param>
        public TordeniaStockSelectionForm(SboAddOn parent, string formUID, SboForm parentForm, int parentMatrixRowNumber)
            : base(parent, formUID, parentForm)
        {
            // The row of m_parentMatrix that m_btnOk_Click writes into; this replaces the field's
            // default of -1.
            m_parentMatrixRowNumber = parentMatrixRowNumber;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="parent">Parent AddOn object</param>
        /// <param name="parentForm">Parent form</param>
        /// <param name="parentMatrixRowNumber">Parent matrix row number</param>
        public TordeniaStockSelectionForm(SboAddOn parent, SboForm parentForm, int parentMatrixRowNumber)
            : base(parent, parentForm)
        {
            // Same as the other constructor: the parent row index is kept for the write-back in
            // m_btnOk_Click.
            m_parentMatrixRowNumber = parentMatrixRowNumber;
        }

        #endregion
        
        #region SBO events

        /// <summary>
        /// Initialize form and all controls inside the form
        /// </summary>
        public override void Initialize()
        {
            base.InternalSboFormObject.Settings.Enabled = true;
            // All the Controls.Get and DataTables.Get lookups below run after this base call.
            base.Initialize();

            // setting form mode
            this.FormMode = SboFormMode.Find;

            // grid lines
            m_matrixLines = this.Controls.Get<SboMatrix>(Definitions.GRID_LINES_ID);
            m_matrixLines.LocalizationKey = "Logex.AddOn.StockSelectionForm.MatrixLines";
            // Grid edits are kept from changing the form mode, because m_btnOk_Click only acts
            // while the mode is Find or Add.
            m_matrixLines.AffectsFormMode = false;
            // The Validate handler checks entered quantities before the change and can append a
            // new row after it.
            m_matrixLines.Validate += m_matrixLines_Validate;
            // After a click, the Click handler filters the serial grid to the LUID of the selected
            // stock row.
            m_matrixLines.Click += m_matrixLines_Click;

            // serial numbers
            m_lblSerialNumberStaticText = this.Controls.Get<SboStaticText>(Definitions.LBL_SERIAL_STATIC_TEXT_ID);
            m_lblSerialNumberStaticText.LocalizationKey = "Logex.AddOn.InvReportForm.LblSerialNumbers";
            // Stays hidden until OnResize sees m_showSerialNumbers set to true.
            m_lblSerialNumberStaticText.Visible = false;

            m_matrixSerialNumbers = this.Controls.Get<SboMatrix>(Definitions.GRID_SERIAL_NUMBERS_ID);
            m_matrixSerialNumbers.AffectsFormMode = false;
            m_matrixSerialNumbers.Validate += m_matrixSerialNumbers_Validate;
            // At this point m_showSerialNumbers still holds its default of false, so the serial
            // grid starts hidden. EnableSerialNumbersMatrix later sets the flag and calls
            // OnResize, which shows both the grid and its label.
            m_matrixSerialNumbers.Visible = m_showSerialNumbers;

            // Data table
            m_stockLinesDataTable = this.DataTables.Get(Definitions.DATA_TABLE_STOCK_ID);
            // Two form data tables: one feeds the stock lines grid and one feeds the serial grid.
            // Each receives the matching in-memory DataTable through SetDataSourceAndLoad in
            // LoadLineInfo.
            m_serialNumbersDataTable = this.DataTables.Get(Definitions.DATA_TABLE_SERIAL_NUMBERS_ID);

            // Each block below follows the same three steps: add a typed column to the form data
            // table, bind it under the same name, then bind the matrix column to it. The same name
            // strings are used for the DataTable built in
            // InitializeCurrentStockSelectionDataTableIfNeeded and for the row fields read in the
            // other methods, so renaming one means changing it everywhere.
            m_dataTableItemCodeColumn = m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_ITEM_CODE_ID, SboDataTableColumnType.AlphaNumeric);
            m_dataTableItemCodeColumn.Bind(Definitions.DATA_TABLE_COL_ITEM_CODE_ID);
            // The item code column is fetched as a linked-button column; every other column is an
            // edit-text column.
            m_matrixItemCodeColumn = m_matrixLines.Columns.Get<SboMatrixLinkedButtonColumn>(Definitions.COLUMN_ITEM_CODE);
            m_matrixItemCodeColumn.BindDataTable(m_dataTableItemCodeColumn);
            
            m_dataTableItemNameColumn = m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_ITEM_NAME_ID, SboDataTableColumnType.AlphaNumeric);
            m_dataTableItemNameColumn.Bind(Definitions.DATA_TABLE_COL_ITEM_NAME_ID);
            m_matrixItemNameColumn = m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_ITEM_NAME);
            m_matrixItemNameColumn.BindDataTable(m_dataTableItemNameColumn);

            // Quantity is the available amount. In issue mode the validate handler checks entries
            // against it; in the correction-invoice path every row ends with Quantity set to 0.
            m_dataTableQuantityColumn = m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_QUANTITY_ID, SboDataTableColumnType.Float);
            m_dataTableQuantityColumn.Bind(Definitions.DATA_TABLE_COL_QUANTITY_ID);
            m_matrixQuantityColumn = m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_QUANTITY);
            m_matrixQuantityColumn.BindDataTable(m_dataTableQuantityColumn);

            // QuantityToAdjust is the amount the user enters. m_btnOk_Click sums it, checks it
            // against free quantities and writes it to the parent row.
            m_dataTableQuantityToAdjustColumn = m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_QUANTITY_TO_ADJUST_ID, SboDataTableColumnType.Float);
            m_dataTableQuantityToAdjustColumn.Bind(Definitions.DATA_TABLE_COL_QUANTITY_TO_ADJUST_ID);
            m_matrixQuantityToAdjustColumn = m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_QUANTITY_TO_ADJUST);
            m_matrixQuantityToAdjustColumn.BindDataTable(m_dataTableQuantityToAdjustColumn);

            m_dataTableUomColumn = m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_UOM_ID, SboDataTableColumnType.AlphaNumeric);
            m_dataTableUomColumn.Bind(Definitions.DATA_TABLE_COL_UOM_ID);
            m_matrixUomColumn = m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_UOM);
            m_matrixUomColumn.BindDataTable(m_dataTableUomColumn);

            m_dataTableQuantity2Column = m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_QUANTITY2_ID, SboDataTableColumnType.Float);
            m_dataTableQuantity2Column.Bind(Definitions.DATA_TABLE_COL_QUANTITY2_ID);
            m_matrixQuantity2Column = m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_QUANTITY2);
            m_matrixQuantity2Column.BindDataTable(m_dataTableQuantity2Column);

            // The second entered quantity can be edited only for catch-weight items (set at the
            // end of LoadLineInfo), and only then is it appended to the U_TORDENIA_PQY2 value.
            m_dataTableQuantityToAdjust2Column = m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_QUANTITY_TO_ADJUST2_ID, SboDataTableColumnType.Float);
            m_dataTableQuantityToAdjust2Column.Bind(Definitions.DATA_TABLE_COL_QUANTITY_TO_ADJUST2_ID);
            m_matrixQuantityToAdjust2Column = m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_QUANTITY_TO_ADJUST2);
            m_matrixQuantityToAdjust2Column.BindDataTable(m_dataTableQuantityToAdjust2Column);

            m_dataTableUom2Column = m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_UOM2_ID, SboDataTableColumnType.AlphaNumeric);
            m_dataTableUom2Column.Bind(Definitions.DATA_TABLE_COL_UOM2_ID);
            m_matrixUom2Column = m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_UOM2);
            m_matrixUom2Column.BindDataTable(m_dataTableUom2Column);

            // The Batch value is the key under which SetBatchesInParentDocument adds up the
            // selected quantities.
            m_dataTableBatchColumn = m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_BATCH_ID, SboDataTableColumnType.AlphaNumeric);
            m_dataTableBatchColumn.Bind(Definitions.DATA_TABLE_COL_BATCH_ID);
            m_matrixBatchColumn = m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_BATCH);
            m_matrixBatchColumn.BindDataTable(m_dataTableBatchColumn);

            m_dataTableBatch2Column = m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_BATCH2_ID, SboDataTableColumnType.AlphaNumeric);
            m_dataTableBatch2Column.Bind(Definitions.DATA_TABLE_COL_BATCH2_ID);
            m_matrixBatch2Column = m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_BATCH2);
            m_matrixBatch2Column.BindDataTable(m_dataTableBatch2Column);

            // BBD is the only Date column in the stock lines table.
            m_dataTableBBDColumn = m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_BBD_ID, SboDataTableColumnType.Date);
            m_dataTableBBDColumn.Bind(Definitions.DATA_TABLE_COL_BBD_ID);
            m_matrixBBDColumn = m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_BBD);
            m_matrixBBDColumn.BindDataTable(m_dataTableBBDColumn);

            m_dataTableLocationColumn = m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_LOCATION_ID, SboDataTableColumnType.AlphaNumeric);
            m_dataTableLocationColumn.Bind(Definitions.DATA_TABLE_COL_LOCATION_ID);
            m_matrixLocationColumn = m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_LOCATION);
            m_matrixLocationColumn.BindDataTable(m_dataTableLocationColumn);

            m_dataTableQualityStatusColumn = m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_QUALITY_STATUS_ID, SboDataTableColumnType.AlphaNumeric);
            m_dataTableQualityStatusColumn.Bind(Definitions.DATA_TABLE_COL_QUALITY_STATUS_ID);
            m_matrixQualityStatusColumn = m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_QUALITY_STATUS);
            m_matrixQualityStatusColumn.BindDataTable(m_dataTableQualityStatusColumn);

            m_dataTableSSCCColumn = m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_SSCC_ID, SboDataTableColumnType.AlphaNumeric);
            m_dataTableSSCCColumn.Bind(Definitions.DATA_TABLE_COL_SSCC_ID);
            m_matrixSSCCColumn = m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_SSCC);
            m_matrixSSCCColumn.BindDataTable(m_dataTableSSCCColumn);

            // LUID is a Float column. LoadLineInfo replaces empty LUID values with DBNull before
            // loading, so this column never gets an empty string.
            m_dataTableLUIDColumn = m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_LUID_ID, SboDataTableColumnType.Float);
            m_dataTableLUIDColumn.Bind(Definitions.DATA_TABLE_COL_LUID_ID);
            m_matrixLUIDColumn = m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_LUID);
            m_matrixLUIDColumn.BindDataTable(m_dataTableLUIDColumn);

            // The ITRI value is the first part of the "ITRI|status|LUID" key used for the
            // per-batch free-quantity check on OK.
            m_dataTableItriColumn = m_stockLinesDataTable.Columns.Add(Definitions.DATA_TABLE_COL_ITRI_ID, SboDataTableColumnType.Float);
            m_dataTableItriColumn.Bind(Definitions.DATA_TABLE_COL_ITRI_ID);
            m_matrixItriColumn = m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_ITRI);
            m_matrixItriColumn.BindDataTable(m_dataTableItriColumn);

            // The serial grid has its own data table with two columns: the serial number and the
            // LUID it belongs to.
            m_dataTableSerialNumberColumn = m_serialNumbersDataTable.Columns.Add(Definitions.DATA_TABLE_COL_SERIAL_NUMBER_ID, SboDataTableColumnType.AlphaNumeric);
            m_dataTableSerialNumberColumn.Bind(Definitions.DATA_TABLE_COL_SERIAL_NUMBER_ID);
            m_matrixSerialNumberColumn = m_matrixSerialNumbers.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_SERIAL_NUMBER);
            m_matrixSerialNumberColumn.BindDataTable(m_dataTableSerialNumberColumn);

            // This column shares the name "LUID" with the stock column, and the Click handler
            // filters on it with an expression such as "LUID = 42".
            m_dataTableSerialNumberLUIDColumn = m_serialNumbersDataTable.Columns.Add(Definitions.DATA_TABLE_COL_SERIAL_NUMBER_LUID_ID, SboDataTableColumnType.Float);
            m_dataTableSerialNumberLUIDColumn.Bind(Definitions.DATA_TABLE_COL_SERIAL_NUMBER_LUID_ID);
            m_matrixSerialNumberLUIDColumn = m_matrixSerialNumbers.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_SERIAL_NUMBER_LUID);
            m_matrixSerialNumberLUIDColumn.BindDataTable(m_dataTableSerialNumberLUIDColumn);

            // form buttons declarations
            m_btnCancel = this.Controls.Get<SboButton>(Definitions.BTN_CANCEL_ID);
            // Cancel only closes the form; nothing is written to the parent row or to the static
            // batch and serial collections.
            m_btnCancel.Click += new EventHandler<SboButtonEventArgs>(m_btnCancel_Click);

            m_btnOk = this.Controls.Get<SboButton>(Definitions.BTN_OK_ID);
            // OK runs validation and the write-back; every failure sets e.Cancel.
            m_btnOk.Click += new EventHandler<SboButtonEventArgs>(m_btnOk_Click);

            // disabling reorder menu
            this.DisableMenu("1290");
            // These menu IDs are disabled for this form. 1292 is not among them; the add-row
            // helpers enable it and OnAllMenuEvents handles it.
            this.DisableMenu("1289");
            this.DisableMenu("1288");
            this.DisableMenu("1291");
            this.DisableMenu("1293");

            // setting culture info
            m_fmtProvGui = (CultureInfo)this.Parent.Language.Clone();
            // The clone matters because framework CultureInfo instances can be read-only; changing
            // the copy's separators leaves Parent.Language untouched. The client's decimal and
            // thousands separators replace the ones the language supplies.
            m_fmtProvGui.NumberFormat.NumberDecimalSeparator = StartUpValues.GetStartUpValuesForClient().DecimalsSeparator;
            m_fmtProvGui.NumberFormat.NumberGroupSeparator = StartUpValues.GetStartUpValuesForClient().ThousandsSeparator;

            // A direct connection is opened only to read the DB culture and is disposed right
            // after.
            using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
            {
                // From here on, m_fmtProvDb is what every quantity conversion in the form uses.
                m_fmtProvDb = conn.DbCultureInfo;

                // ParentItemGridID must name a matrix on the parent form; m_btnOk_Click writes to
                // it using m_parentMatrixRowNumber.
                m_parentMatrix = this.ParentForm.Controls.Get<SboMatrix>(ParentItemGridID);
            }

            // LoadFormData catches its own exceptions and reports them on the status bar, so
            // Initialize still completes when loading fails.
            LoadFormData();

            this.SupportedModes = (int)SboFormMode.Find; // We should not allow to show second instance of Stock selection
        }

        #endregion

        #region Events/Methods

        /// <summary>
        /// Acts only after the click, and only when the serial grid is shown, the item tracks
        /// location serial numbers and the form is in issue mode. Lines selection is single once
        /// serials are enabled (see EnableSerialNumbersMatrix), so the first selected row is the
        /// clicked row. Example: a LUID cell of "42" reloads the serial grid with only the serials
        /// whose LUID is 42.
        /// </summary>
        private void m_matrixLines_Click(object sender, SboMatrixEventArgs e)
        {
            if (!e.BeforeAction && m_showSerialNumbers && m_itemInfo.TrackLocationSerialNumber && this.ShowCurrentStockForIssue)
            {
                // Fill serial number matrix from data table with index filter
                int nLineNum = m_matrixLines.GetNextSelectedMatrixRow(0);
                // A value that does not parse as an integer, such as an empty cell, leaves the
                // serial grid as it was. A negative row index means no row is selected.
                if (nLineNum >= 0 && Int32.TryParse(m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_LUID, nLineNum).Value, out int luid))
                {
                    // LUID 0 or below means the stock row has no load unit, so no filter is
                    // applied.
                    if (luid > 0)
                    {
                        // Redraw of the parent form is held while the serial grid reloads.
                        using (new SboForm.Freezer(this.ParentForm))
                        {
                            // The filter is passed as a row-filter expression over
                            // m_currentSerialStockSelection, built as "LUID = <luid>".
                            m_serialNumbersDataTable.SetDataSourceAndLoad(m_currentSerialStockSelection, $"{Definitions.DATA_TABLE_COL_SERIAL_NUMBER_LUID_ID} = {luid}");
                            // The grid is cleared before it is reloaded, so serials from the
                            // previous LUID do not remain.
                            m_matrixSerialNumbers.Clear();
                            m_matrixSerialNumbers.LoadFromDataSource();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After the user fills in a serial on the last row, an empty row is appended so another
        /// serial can be typed. This happens only in receive mode and only when
        /// m_allowReceptionOfNewBatchNumbersInSelectStockScreen is set. Example: with RowCount 3, a
        /// value entered on row 3 adds row 4; an edit on row 2 or an empty value adds nothing.
        /// </summary>
        private void m_matrixSerialNumbers_Validate(object sender, SboMatrixEventArgs e)
        {
            if (!e.BeforeAction &&
                e.ColumnID == Definitions.COLUMN_SERIAL_NUMBER &&
                e.Row == m_matrixSerialNumbers.RowCount &&
                !string.IsNullOrEmpty(m_matrixSerialNumbers.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value)
                && !this.ShowCurrentStockForIssue
                && m_allowReceptionOfNewBatchNumbersInSelectStockScreen)
            {
                m_matrixSerialNumbers.AddRow();
            }
        }

        /// <summary>
        /// Matrix lines validate event
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event data</param>
        private void m_matrixLines_Validate(object sender, SboMatrixEventArgs e)
        {
            // Before the edit is accepted, QuantityToAdjust must parse as a number. In issue mode
            // it also may not exceed the row's Quantity: with Quantity 5, entering 7 is rejected,
            // and 5 is accepted.
            if (e.BeforeAction && e.ColumnID == Definitions.COLUMN_QUANTITY_TO_ADJUST)
            {
                Double parsedResults;
                // The text is parsed with the DB culture, so the user must type the decimal
                // separator of m_fmtProvDb, not the one set up in m_fmtProvGui.
                if (!double.TryParse(m_matrixLines.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value, NumberStyles.Float, m_fmtProvDb, out parsedResults))
                {
                    // indicate that the qty field failed validation
                    e.Cancel = true;
                    this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                    return;
                }
                else if (this.ShowCurrentStockForIssue && Convert.ToDouble(m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_QUANTITY, e.Row).Value, m_fmtProvDb) < parsedResults)
                {
                    // This rejection sets no status message, unlike the parse failure above.
                    e.Cancel = true;
                    return;
                }
            }
            else if (e.BeforeAction && e.ColumnID == Definitions.COLUMN_QUANTITY_TO_ADJUST2)
            {
                // The same two checks apply to the second quantity, which is compared against
                // Quantity2 of the same row.
                Double parsedResults;
                if (!double.TryParse(m_matrixLines.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value, NumberStyles.Float, m_fmtProvDb, out parsedResults))
                {
                    // indicate that the qty field failed validation
                    e.Cancel = true;
                    this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NotNumeric", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                    return;
                }
                else if (this.ShowCurrentStockForIssue && Convert.ToDouble(m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_QUANTITY2, e.Row).Value, m_fmtProvDb) < parsedResults)
                {
                    e.Cancel = true;
                    return;
                }
            }
            else if (!e.BeforeAction && e.ColumnID == Definitions.COLUMN_QUANTITY_TO_ADJUST && e.Row == m_matrixLines.RowCount && Convert.ToDouble(m_matrixLines.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value, m_fmtProvDb) > 0
                && !this.ShowCurrentStockForIssue
                && m_allowReceptionOfNewBatchNumbersInSelectStockScreen)
            {
                // After a positive quantity is entered on the last row in receive mode, with new
                // batches allowed, a row is appended. Its QuantityToAdjust is set to "0" and the
                // edited cell is clicked again. Example: RowCount 4, value 3 on row 4 gives a new
                // row 5 holding 0. A zero or negative value adds nothing.
                m_matrixLines.AddRow();
                try
                {
                    // Convert.ToString(0, m_fmtProvDb) always yields "0". Any exception from these
                    // cell accesses is swallowed, so the row added above stays.
                    m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_QUANTITY_TO_ADJUST, e.Row + 1).Value = Convert.ToString(0, m_fmtProvDb);
                    m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_QUANTITY_TO_ADJUST, e.Row).InternalSboCellObject.Click();
                }
                catch { }
            }
        }

        /// <summary>
        /// Button OK click event
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event data</param>
        private void m_btnOk_Click(object sender, SboButtonEventArgs e)
        {
            // Any exception in the checks below, including the NoRowSelected exception and
            // conversion errors on empty or non-numeric cells, is caught at the end of this
            // method. There it is logged and shown, and the click is cancelled.
            try
            {
                // Initialize sets the mode to Find and limits the supported modes to Find, so
                // normally this check passes; in any other mode the click does nothing.
                if (this.FormMode == SboFormMode.Find || this.FormMode == SboFormMode.Add)
                {
                    // Redraw of the parent form is held while its cells are written.
                    using (new SboForm.Freezer(this.ParentForm))
                    {
                        // dictionary where key is batch in which field should be returned and value is quantity that should be returned
                        TordeniaDictionary<String, Double> currentQuantitiesSelectedForBatch = new TordeniaDictionary<string, double>();

                        // currentQuantitiesSelectedForBatch holds the free quantity for each
                        // "ITRI|status|LUID" key. This dictionary holds the running total the user
                        // entered for the same keys.
                        // currentQuantitiesSelectedForAllQualityStatusesTogether holds the free
                        // quantity for each quality status on its own.
                        TordeniaDictionary<String, Double> currentQuantitiesSelectedForQualityStatus = new TordeniaDictionary<string, double>();
                        TordeniaDictionary<String, Double> currentQuantitiesSelectedForAllQualityStatusesTogether = new TordeniaDictionary<string, double>(); //key is quality status, value is quantity

                        // The free-quantity limits come only from the loaded rows, and only in
                        // issue mode. In receive mode both limit dictionaries stay empty, so
                        // neither free-quantity check below can fail.
                        if (m_currentStockSelection != null && m_currentStockSelection.Rows.Count > 0)
                        {
                            foreach (DataRow row in m_currentStockSelection.Rows)
                            {
                                // ITRI and LUID are read only in issue mode; in receive mode both
                                // count as 0.
                                int currItriKey = this.ShowCurrentStockForIssue ? row[Definitions.DATA_TABLE_COL_ITRI_ID].ConvertToInt32() : 0;
                                String currQualityStatus = Convert.ToString(row[Definitions.DATA_TABLE_COL_QUALITY_STATUS_ID]);
                                int currLUID = this.ShowCurrentStockForIssue ? row[Definitions.DATA_TABLE_COL_LUID_ID].ConvertToInt32() : 0;
                                // Example: ITRI 17, quality status "A" and LUID 305 give the key
                                // "17|A|305".
                                String currentKey = currItriKey + "|" + currQualityStatus + "|" + currLUID;
                                if (!currentQuantitiesSelectedForBatch.ContainsKey(currentKey) && this.ShowCurrentStockForIssue)
                                {
                                    // FreeQuantityBatch and FreeQuantityItem are read only in
                                    // issue mode, where the table comes from the
                                    // GetStockLinesForStockSelection query. They are not among the
                                    // columns built by
                                    // InitializeCurrentStockSelectionDataTableIfNeeded. The first
                                    // row for each key sets its limit.
                                    currentQuantitiesSelectedForBatch.Add(currentKey, Convert.ToDouble(row["FreeQuantityBatch"]));
                                }
                                if (!currentQuantitiesSelectedForAllQualityStatusesTogether.ContainsKey(currQualityStatus) && this.ShowCurrentStockForIssue)
                                {
                                    // The first row seen for a quality status sets that status's
                                    // free quantity; later rows with the same status do not change
                                    // it.
                                    currentQuantitiesSelectedForAllQualityStatusesTogether.Add(currQualityStatus, Convert.ToDouble(row["FreeQuantityItem"]));
                                }
                            }
                        }

                        // Each accumulator below gets one segment per selected row, with "|"
                        // between rows. Example: two rows at locations L1 and L2 give "L1|L2".
                        String warehouses = "";
                        String qualityStatuses = "";
                        String luids = "";
                        String quantities = "";
                        String quantities2 = "";
                        String batches = "";
                        String batches2 = "";
                        String bbds = "";
                        // Sum of the entered QuantityToAdjust values before UOM division. It sets
                        // the parent quantity and must equal the number of selected serial rows.
                        Double totalQuantitySelected = 0;

                        String sscc = "";

                        // Running total entered per quality status, compared against the
                        // per-status free quantity as each row is added.
                        TordeniaDictionary<String, Double> localQuantitiesSumForEachQualityStatusInCurrentCollection = new TordeniaDictionary<String, Double>();
                        // A negative result means no row is selected in the lines grid.
                        int selectedRow = m_matrixLines.GetNextSelectedMatrixRow(0);

                        if (selectedRow < 0)
                        {
                            e.Cancel = true;
                            // Thrown rather than returned, so the catch at the end of the method
                            // logs it and shows it on the status bar.
                            throw new FensanixException(FensanixErrors.NoRowSelected(s_log));
                        }

                        // The mode is set back to Find before any row is read, even when a later
                        // check cancels the click.
                        this.FormMode = SboFormMode.Find;

                        // Rows are visited in the order GetNextSelectedMatrixRow returns them,
                        // starting after each row just processed.
                        while (selectedRow >= 0)
                        {
                            int itriKey = 0;
                            // An empty ITRI cell leaves the key at 0, the same value used for rows
                            // in receive mode.
                            if (!string.IsNullOrEmpty(m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_ITRI, selectedRow).Value))
                            {
                                itriKey = Convert.ToInt32(m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_ITRI, selectedRow).Value, m_fmtProvDb);
                            }
                            String qualityStatus = m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_QUALITY_STATUS, selectedRow).Value;
                            String location = m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_LOCATION, selectedRow).Value;
                            // The Location cell is what goes into U_TORDENIA_LOCO.
                            warehouses += location;
                            qualityStatuses += qualityStatus;
                            String luid = m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_LUID, selectedRow).Value;
                            // A LUID of "0" counts as none. The segment appended to luids is then
                            // empty, and the key ends in "|", for example "17|A|".
                            if (luid == "0")
                            {
                                luid = null;
                            }
                            String currentKey = itriKey.ToString() + "|" + qualityStatus + "|" + luid;
                            luids += luid;
                            // The entered quantity is converted with the DB culture; an empty or
                            // non-numeric cell throws and ends up in the catch below.
                            double currentQuantity = Convert.ToDouble(m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_QUANTITY_TO_ADJUST, selectedRow).Value, m_fmtProvDb);

                            // Exactly zero rejects the whole OK. The check stops at the first such
                            // row, so rows after it are not validated.
                            if (currentQuantity == 0)
                            {
                                this.Parent.SetStatusBarMessage(string.Format("Quantity in line {0} should be greater than 0.", selectedRow), SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                                e.Cancel = true;
                                return;
                            }

                            // Read for every row, but added to quantities2 only when that column
                            // can be edited.
                            double currentQuantity2 = Convert.ToDouble(m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_QUANTITY_TO_ADJUST2, selectedRow).Value, m_fmtProvDb);

                            totalQuantitySelected += currentQuantity;

                            if (!localQuantitiesSumForEachQualityStatusInCurrentCollection.ContainsKey(qualityStatus))
                            {
                                localQuantitiesSumForEachQualityStatusInCurrentCollection.Add(qualityStatus, 0);
                            }
                            // Example: two rows with status "A" and quantities 6 and 5 give a
                            // total of 11 for "A" after the second row.
                            localQuantitiesSumForEachQualityStatusInCurrentCollection[qualityStatus] += currentQuantity;

                            // Continuing the example, a free quantity of 10 for "A" fails on the
                            // second row with 11 > 10. Earlier rows have already gone through
                            // SetBatchesInParentDocument by then, while the parent row fields are
                            // written only after the loop.
                            if (currentQuantitiesSelectedForAllQualityStatusesTogether.ContainsKey(qualityStatus) && localQuantitiesSumForEachQualityStatusInCurrentCollection[qualityStatus] > currentQuantitiesSelectedForAllQualityStatusesTogether[qualityStatus])
                            {
                                this.Parent.SetStatusBarMessageLocalized("Sbo.AddOn.Error.TotalQuantityExceedsFreeQuantity", "The total entered quantity exceeds the free quantity (={0}) for quality status '{1}'.", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error, currentQuantitiesSelectedForAllQualityStatusesTogether[qualityStatus], qualityStatus);
                                e.Cancel = true;
                                return;
                            }

                            if (!currentQuantitiesSelectedForQualityStatus.ContainsKey(currentKey))
                            {
                                currentQuantitiesSelectedForQualityStatus.Add(currentKey, 0);
                            }
                            currentQuantitiesSelectedForQualityStatus[currentKey] += currentQuantity;
                            // The same running-total test per "ITRI|status|LUID" key against the
                            // batch's free quantity. Keys with no limit, such as all keys in
                            // receive mode, are never rejected.
                            if (currentQuantitiesSelectedForBatch.ContainsKey(currentKey) && currentQuantitiesSelectedForQualityStatus[currentKey] > currentQuantitiesSelectedForBatch[currentKey])
                            {
                                this.Parent.SetStatusBarMessageLocalized("Sbo.AddOn.Error.TotalQuantityExceedsFreeQuantityForBatch", "The total entered quantity exceeds the free quantity (={0}) for batch ID '{1}' and quality status '{2}'.", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error, currentQuantitiesSelectedForBatch[currentKey], itriKey, qualityStatus);
                                e.Cancel = true;
                                return;
                            }

                            double currentQuantityPrecion = currentQuantity;
                            // The stored quantity is divided by the line UOM factor. Example: 12
                            // entered with factor 6 is stored as "2". A factor of 0 or less leaves
                            // the value as entered.
                            currentQuantityPrecion = m_lineUomConversionFactor > 0 ? (currentQuantityPrecion / m_lineUomConversionFactor) : currentQuantityPrecion;
                            quantities += currentQuantityPrecion.ToString(this.m_fmtProvDb);
                            // For items that are not catch-weight, no value is appended, but the
                            // separator still is; three rows then give quantities2 as "||", which
                            // keeps the positions aligned with the other fields.
                            if (m_matrixQuantityToAdjust2Column.Editable)
                            {
                                quantities2 += currentQuantity2.ToString(this.m_fmtProvDb);
                            }

                            batches += m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_BATCH, selectedRow).Value;
                            batches2 += m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_BATCH2, selectedRow).Value;
                            bbds += m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_BBD, selectedRow).Value;

                            sscc += m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_SSCC, selectedRow).Value;
                            // The batch total gets the quantity as entered, before the UOM
                            // division applied to quantities.
                            this.SetBatchesInParentDocument(selectedRow, currentQuantity);

                            selectedRow = m_matrixLines.GetNextSelectedMatrixRow(selectedRow);

                            // Separators go only between rows, so no field ends with "|".
                            if (selectedRow >= 0)
                            {
                                warehouses += "|";
                                qualityStatuses += "|";
                                luids += "|";
                                quantities += "|";
                                quantities2 += "|";
                                batches += "|";
                                batches2 += "|";
                                bbds += "|";
                                sscc += "|";
                            }
                        }
                        // The number of selected serial rows must equal the total entered
                        // quantity. Example: a total of 3 needs exactly three selected serials.
                        // SetSerialsInParentDocument has already added the serials to the static
                        // list before this comparison.
                        if (m_showSerialNumbers && SetSerialsInParentDocument(e) != totalQuantitySelected)
                        {
                            this.Parent.SetStatusBarMessage("Number of selected serial number lines should equal the total Quantity of the top grid.", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                            e.Cancel = true;
                            return;
                        }

                        // Every parent field holds one segment per selected row, separated by "|"
                        // and in the same order. SplitRowsByTordeniaFieldsIfSeparatorIsUsed
                        // depends on these positions lining up when it reads them back.
                        m_parentMatrix.InternalSboMatrixObject.SetCellWithoutValidation(m_parentMatrixRowNumber, "U_TORDENIA_PQY2", quantities2);
                        m_parentMatrix.InternalSboMatrixObject.SetCellWithoutValidation(m_parentMatrixRowNumber, "U_TORDENIA_QUAN", quantities);
                        m_parentMatrix.InternalSboMatrixObject.SetCellWithoutValidation(m_parentMatrixRowNumber, "U_TORDENIA_LOCO", warehouses);
                        // A LUID cell of "0" appears here as an empty segment.
                        m_parentMatrix.InternalSboMatrixObject.SetCellWithoutValidation(m_parentMatrixRowNumber, "U_TORDENIA_LUID", luids);
                        m_parentMatrix.InternalSboMatrixObject.SetCellWithoutValidation(m_parentMatrixRowNumber, "U_TORDENIA_QYSC", qualityStatuses);
                        m_parentMatrix.InternalSboMatrixObject.SetCellWithoutValidation(m_parentMatrixRowNumber, "U_TORDENIA_BATC", batches);
                        m_parentMatrix.InternalSboMatrixObject.SetCellWithoutValidation(m_parentMatrixRowNumber, "U_TORDENIA_BAT2", batches2);
                        m_parentMatrix.InternalSboMatrixObject.SetCellWithoutValidation(m_parentMatrixRowNumber, "U_TORDENIA_BBDT", bbds);
                        m_parentMatrix.InternalSboMatrixObject.SetCellWithoutValidation(m_parentMatrixRowNumber, "U_TORDENIA_SSCC", sscc);

                        // The parent's form type is read from the SboForm attribute on the parent
                        // form's class and decides how the parent quantity is set.
                        var formType = SboAttributeHelper.GetSboFormAttribute(this.ParentForm.GetType()).FormType;
                        // The original quantity is multiplied by the line UOM factor to match the
                        // units of totalQuantitySelected. Example: OriginalQuantity 2 with factor
                        // 6 gives 12.
                        var originalQty = m_lineUomConversionFactor > 0 ? (this.OriginalQuantity * m_lineUomConversionFactor) : this.OriginalQuantity;

                        // Issue mode: purchase correction gives original minus selected, sales
                        // correction gives original plus selected, and any other form gets the
                        // selected total. Example: original 12 and 5 selected give 7, 17 or 5.
                        if (this.ShowCurrentStockForIssue)
                        {
                            if (formType == SboFormType.PURCHASE_CORRECTION_INVOICE)
                            {
                                m_parentMatrix.GetCell<SboMatrixEditTextCell>(ParentItemGridQuantityID, m_parentMatrixRowNumber).Value = (originalQty - totalQuantitySelected).ToString(m_fmtProvDb);
                            }
                            else if (formType == SboFormType.SALES_CORRECTION_INVOICE)
                            {
                                m_parentMatrix.GetCell<SboMatrixEditTextCell>(ParentItemGridQuantityID, m_parentMatrixRowNumber).Value = (originalQty + totalQuantitySelected).ToString(m_fmtProvDb);
                            }
                            else
                            {
                                m_parentMatrix.GetCell<SboMatrixEditTextCell>(ParentItemGridQuantityID, m_parentMatrixRowNumber).Value = totalQuantitySelected.ToString(m_fmtProvDb);
                            }
                        }
                        else
                        {
                            // Receive mode reverses the signs: purchase correction adds and sales
                            // correction subtracts. Any other form type leaves the parent quantity
                            // unchanged.
                            if (formType == SboFormType.PURCHASE_CORRECTION_INVOICE)
                            {
                                m_parentMatrix.GetCell<SboMatrixEditTextCell>(ParentItemGridQuantityID, m_parentMatrixRowNumber).Value = (originalQty + totalQuantitySelected).ToString(m_fmtProvDb);
                            }
                            else if (formType == SboFormType.SALES_CORRECTION_INVOICE)
                            {
                                m_parentMatrix.GetCell<SboMatrixEditTextCell>(ParentItemGridQuantityID, m_parentMatrixRowNumber).Value = (originalQty - totalQuantitySelected).ToString(m_fmtProvDb);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged at Error level, shown on the status bar, and the click is cancelled.
                s_log.Error(ex.Message, ex);
                this.Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Set Serials in parent document
        /// </summary>
        /// <param name="e">Button event arguments</param>
        /// <returns>Serial step total qty</returns>
        private int SetSerialsInParentDocument(SboButtonEventArgs e)
        {
            // The return value counts every selected serial row, including rows with an empty
            // serial, which are counted but not added. Example: three selected rows, one of them
            // blank, return 3 but add two serials.
            var serialStepQty = 0;
            // With no serial grid shown the result is 0.
            if (m_showSerialNumbers) // If we have serial numbers.
            {
                int selectedRow = m_matrixSerialNumbers.GetNextSelectedMatrixRow(0);
                if (selectedRow < 0)
                {
                    e.Cancel = true;
                    // An empty serial selection throws; the caller's catch shows the message.
                    throw new FensanixException(FensanixErrors.NoRowSelected(s_log));
                }

                var formType = SboAttributeHelper.GetSboFormAttribute(this.ParentForm.GetType()).FormType;
                while (selectedRow >= 0)
                {
                    serialStepQty++;
                    String serial = m_matrixSerialNumbers.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_SERIAL_NUMBER, selectedRow).Value;
                    // The condition reduces to issue mode or a sales correction invoice. In those
                    // cases serials go to TordeniaSerialNumberSelectionForm.SerialsToSelect;
                    // otherwise they go to TordeniaSerialNumbersSetupForm.SerialsToSelect.
                    if (this.ShowCurrentStockForIssue || (!this.ShowCurrentStockForIssue && formType == SboFormType.SALES_CORRECTION_INVOICE))
                    {
                        // Serials already in the static list and empty serials are skipped, so the
                        // list holds no duplicates.
                        if (!TordeniaSerialNumberSelectionForm.SerialsToSelect.Contains(serial) && !string.IsNullOrEmpty(serial))
                        {
                            TordeniaSerialNumberSelectionForm.SerialsToSelect.Add(serial);
                        }
                    }
                    else
                    {
                        if (!TordeniaSerialNumbersSetupForm.SerialsToSelect.Contains(serial) && !string.IsNullOrEmpty(serial))
                        {
                            TordeniaSerialNumbersSetupForm.SerialsToSelect.Add(serial);
                        }
                    }

                    selectedRow = m_matrixSerialNumbers.GetNextSelectedMatrixRow(selectedRow);
                }
            }
            return serialStepQty;
        }

        /// <summary>
        /// Set batches in parent document
        /// In case of collections we save information in field separted with delimiters
        /// </summary>
        /// <param name="rowNumber">number of row in serial selection document</param>
        /// <param name="currentQuantity">Entered Quantity</param>
        private void SetBatchesInParentDocument(int rowNumber, double currentQuantity)
        {
            // The Batch cell is the key. Rows with an empty batch add nothing to either
            // dictionary.
            String batchKey = m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_BATCH, rowNumber).Value;
            var formType = SboAttributeHelper.GetSboFormAttribute(this.ParentForm.GetType()).FormType;
            // Same routing as the serials: issue mode or sales correction invoice uses
            // TordeniaBatchNumberSelectionForm; anything else uses TordeniaBatchesSetupForm.
            if (this.ShowCurrentStockForIssue || (!this.ShowCurrentStockForIssue && formType == SboFormType.SALES_CORRECTION_INVOICE))
            {
                if (!TordeniaBatchNumberSelectionForm.BatchQuantitiesToSelect.ContainsKey(batchKey))
                {
                    if (!string.IsNullOrEmpty(batchKey))
                    {
                        TordeniaBatchNumberSelectionForm.BatchQuantitiesToSelect.Add(batchKey, currentQuantity);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(batchKey))
                    {
                        // A batch already present gets the new quantity added. Example: rows B1 =
                        // 3 and B1 = 2 add 5 to any amount already held, since nothing here clears
                        // the static dictionary.
                        TordeniaBatchNumberSelectionForm.BatchQuantitiesToSelect[batchKey] += currentQuantity;
                    }
                }
            }
            else
            {
                if (!TordeniaBatchesSetupForm.BatchQuantitiesToSelect.ContainsKey(batchKey))
                {
                    if (!string.IsNullOrEmpty(batchKey))
                    {
                        TordeniaBatchesSetupForm.BatchQuantitiesToSelect.Add(batchKey, currentQuantity);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(batchKey))
                    {
                        TordeniaBatchesSetupForm.BatchQuantitiesToSelect[batchKey] += currentQuantity;
                    }
                }
            }
        }

        /// <summary>
        /// Button cancel click event
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event data</param>
        private void m_btnCancel_Click(object sender, SboButtonEventArgs e)
        {
            // Closing writes nothing back to the parent row.
            this.Close();
        }

        /// <summary>
        /// Loads in form data
        /// </summary>
        private void LoadFormData()
        {
            // Loads the item data, the line UOM factor, the new-batch flag and the allowed quality
            // statuses. It then fills the grids from current stock or from a correction invoice's
            // base document. Errors are caught here, so the form stays open with whatever was
            // loaded.
            try
            {
                using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                {
                    TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(conn);
                    // The cached item info supplies the flags read later: HasBatchnumber,
                    // HasSAPSerialNumber, TrackLocationSerialNumber, IsCatchWeightItem and
                    // UomGroupEntry.
                    m_itemInfo = itemProvider.GetCachedItemInfo(this.ItemCode);
                    m_lineUomConversionFactor = 1.0; // 1.0 represents the base UOM of the item; overwritten below when a line UOM is set.
                    if (!String.IsNullOrEmpty(LineUomCode))
                    {
                        // The factor comes from the first record's ConversionFactor; a null or
                        // empty result keeps 1.0. In issue mode ShowDataFromCurrentStockForIssue
                        // resets and replaces this value from its own query.
                        String queryUomConversion = SboCommands.GetUomConversionFactor(m_itemInfo.UomGroupEntry, this.LineUomCode, conn.DbCultureInfo);
                        using (ISboRecordset rsUomConversion = SboRecordsetHelper.RunQuery(s_log, queryUomConversion, conn))
                        {
                            if (!rsUomConversion.EoF)
                            {
                                double? value = rsUomConversion.GetTypedValue<double?>("ConversionFactor");
                                if (value.HasValue) m_lineUomConversionFactor = value.Value;
                            }
                        }
                    }

                    //
                    // Collection of quality statuses valid for the specific stock selection flow.
                    Collection<String> listOfQualityStatus = new Collection<string>();
                    TordeniaQualityStatusProvider qualityStatusProvider = new TordeniaQualityStatusProvider(conn);
                    // Only sales deliveries and sales invoices ask the stock query to check
                    // disallowed locations.
                    Boolean checkDisallowedLocations = false;
                    var formType = SboAttributeHelper.GetSboFormAttribute(this.ParentForm.GetType()).FormType;
                    
                    // Computed before either branch, because AddNewLineToLinesMatrixIfNeeded, both
                    // validate handlers and OnAllMenuEvents read it.
                    m_allowReceptionOfNewBatchNumbersInSelectStockScreen = IsReceptionOfNewBatchNumbersInSelectStockScreenAllowed(formType, conn);

                    // Sales deliveries and invoices allow the union of the statuses that can be
                    // shipped under quarantine and those that can be shipped, without duplicates.
                    // Each provider method is called twice, once for the null test and once to
                    // enumerate.
                    if (formType == SboFormType.SALES_DELIVERY ||
                        formType == SboFormType.SALES_INVOICE)
                    {
                        if (qualityStatusProvider.GetQualityStatusesCanBeShippedUnderQuarantineAsCollection() != null)
                        {
                            foreach (String qs in qualityStatusProvider.GetQualityStatusesCanBeShippedUnderQuarantineAsCollection())
                            {
                                if (!listOfQualityStatus.Contains(qs))
                                {
                                    listOfQualityStatus.Add(qs);
                                }
                            }
                        }
                        if (qualityStatusProvider.GetQualityStatusesCanBeShippedAsCollection() != null)
                        {
                            foreach (String qs in qualityStatusProvider.GetQualityStatusesCanBeShippedAsCollection())
                            {
                                if (!listOfQualityStatus.Contains(qs))
                                {
                                    listOfQualityStatus.Add(qs);
                                }
                            }
                        }

                        checkDisallowedLocations = true;
                    }
                    else if (formType == SboFormType.ISSUE_FOR_PRODUCTION)
                    {
                        // Issue for production allows only the production statuses. Other form
                        // types pass an empty list to the stock query.
                        if (qualityStatusProvider.GetQualityStatusesCanBeUsedForProductionAsCollection() != null)
                        {
                            foreach (String qs in qualityStatusProvider.GetQualityStatusesCanBeUsedForProductionAsCollection())
                            {
                                if (!listOfQualityStatus.Contains(qs))
                                {
                                    listOfQualityStatus.Add(qs);
                                }
                            }
                        }
                    }

                    // Issue mode reads current stock; otherwise rows are rebuilt from a correction
                    // invoice's base document.
                    if (this.ShowCurrentStockForIssue)
                    {
                        ShowDataFromCurrentStockForIssue(conn, listOfQualityStatus, checkDisallowedLocations, formType);
                    }
                    else
                    {
                        ShowDataFromBaseDocumentOfCorrectionInvoiceForPurchaseIfNeeded(conn, formType);
                    }

                    // Pushes whatever table was built into the grids; if neither path produced a
                    // table, an empty one with the standard columns is created and loaded.
                    LoadLineInfo();
                }
            }
            catch (Exception ex)
            {
                // Logged only at Debug level, shown on the status bar, and not rethrown.
                s_log.Debug(ex.Message, ex);
                this.Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
        }

        /// <summary>
        /// Shows data from base document of correction invoice.
        /// </summary>
        /// <param name="conn">Connection</param>
        /// <param name="formType">Form type.</param>
        private void ShowDataFromBaseDocumentOfCorrectionInvoiceForPurchaseIfNeeded(TordeniaDbConnection conn, string formType)
        {
            // A base query is built only when BaseType, BaseEntry and BaseLine are all set, and
            // only for sales correction invoices. For purchase correction invoices no base query
            // is run. The rows then come from the batch and serial helpers, or stay empty.
            string correctionQueryBaseDocumentInfo = null;
            if (this.BaseType != null && this.BaseEntry != null && this.BaseLine != null)
            {
                if (formType == SboFormType.SALES_CORRECTION_INVOICE)
                {
                    if (this.BaseType == (int)SboObjectType.SalesInvoice) // AR invoice
                    {
                        // Returns null when the invoice line was not based on a delivery, which
                        // leads to the fallback below.
                        correctionQueryBaseDocumentInfo = GetDeliveryLineInfoForInvoiceQuery(conn, SboObjectType.SalesInvoice, "INV1", SboObjectType.SalesDelivery, "DLN1");
                    }
                    else if (this.BaseType == 165)
                    {
                        // For base type 165 the base line is read directly from CSI1 with the same
                        // query builder.
                        correctionQueryBaseDocumentInfo = SboCommands.GetDocumentLineInfoForSelectStock(this.BaseEntry.Value, this.BaseLine, "CSI1", conn.DbCultureInfo);
                    }
                }

                if (correctionQueryBaseDocumentInfo != null)
                {
                    using (ISboRecordset rsCorrectionQueryBaseDocumentInfo = SboRecordsetHelper.RunQuery(s_log, correctionQueryBaseDocumentInfo, conn))
                    {
                        if (!rsCorrectionQueryBaseDocumentInfo.EoF)
                        {
                            // The first table of the converted recordset is kept only when at
                            // least one record came back.
                            m_currentStockSelection = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, rsCorrectionQueryBaseDocumentInfo).Tables[0];
                        }
                    }
                }

                // When delivery note related to AR invoice was not found, we try processing of base document.
                if (m_currentStockSelection == null || m_currentStockSelection.Rows.Count == 0)
                {
                    // For a sales correction invoice the fallback reads the INV1 line with the
                    // same entry and line. This happens whether the first attempt used INV1 via
                    // delivery or CSI1.
                    if (formType == SboFormType.SALES_CORRECTION_INVOICE)
                    {
                        correctionQueryBaseDocumentInfo = SboCommands.GetDocumentLineInfoForSelectStock(this.BaseEntry.Value, this.BaseLine, "INV1", conn.DbCultureInfo);
                    }
                    else
                    {
                        correctionQueryBaseDocumentInfo = null;
                    }

                    if (correctionQueryBaseDocumentInfo != null)
                    {
                        using (ISboRecordset rsLastLine = SboRecordsetHelper.RunQuery(s_log, correctionQueryBaseDocumentInfo, conn))
                        {
                            if (!rsLastLine.EoF)
                            {
                                m_currentStockSelection = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, rsLastLine).Tables[0];
                            }
                        }
                    }
                }
            }

            // Splitting must come first, because the batch and serial helpers then work on one row
            // per batch segment.
            SplitRowsByTordeniaFieldsIfSeparatorIsUsed();
            ShowBatchesFromCorrectionInvoiceBaseDocument(formType, conn);
            ShowSerialsFromCorrectionInvoiceBaseDocument(formType, conn);

            if (m_currentStockSelection != null)
            {
                for (int i = 0; i < m_currentStockSelection.Rows.Count; i++)
                {
                    // This runs after the batch and serial helpers, so every row ends with
                    // Quantity 0 whatever they set. In receive mode the validate handler does not
                    // compare entries against Quantity.
                    m_currentStockSelection.Rows[i][Definitions.DATA_TABLE_COL_QUANTITY_ID] = 0;                    
                }
                // Batch stays editable only without a serial grid. This overrides the true set by
                // AddNewLineToLinesMatrixIfNeeded when serials are shown.
                m_matrixLines.Columns[Definitions.COLUMN_BATCH].Editable = !m_showSerialNumbers;
                
                m_matrixLines.Columns[Definitions.COLUMN_BATCH2].Editable = true;
                m_matrixLines.Columns[Definitions.COLUMN_BBD].Editable = true;
                m_matrixLines.Columns[Definitions.COLUMN_LOCATION].Editable = true;
                m_matrixLines.Columns[Definitions.COLUMN_QUALITY_STATUS].Editable = true;
                m_matrixLines.Columns[Definitions.COLUMN_LUID].Editable = true;
                m_matrixLines.Columns[Definitions.COLUMN_SSCC].Editable = true;

                // ITRI is hidden in this mode; the OK handler still reads it, and an empty cell
                // counts as 0.
                m_matrixLines.Columns[Definitions.COLUMN_ITRI].Visible = false;
            }
        }

        /// <summary>
        /// Shows batches from correction invoice base document.
        /// </summary>
        /// <param name="formType">Form type.</param>
        /// <param name="conn">Connection.</param>
        private void ShowBatchesFromCorrectionInvoiceBaseDocument(string formType, TordeniaDbConnection conn)
        {
            // Runs only for correction invoices of batch-managed items, and works from the batch
            // availability left in TordeniaBatchNumberSelectionForm.BatchQuantitiesAvailable.
            if (formType == SboFormType.SALES_CORRECTION_INVOICE ||
                formType == SboFormType.PURCHASE_CORRECTION_INVOICE)
            {
                if (m_itemInfo.HasBatchnumber)
                {
                    // Ensures there is a table to add rows to when the base-document query
                    // returned nothing.
                    InitializeCurrentStockSelectionDataTableIfNeeded();

                    // The static dictionary is read once and set to null at the end, so a later
                    // opening of the form does not reuse it.
                    TordeniaDictionary<String, double> currentQuantitiesAvailableForBatch = TordeniaBatchNumberSelectionForm.BatchQuantitiesAvailable;
                    if (currentQuantitiesAvailableForBatch != null)
                    {
                        List<String> currentBatchesInlines = new List<String>();
                        // Walking backwards lets RemoveAt drop rows without shifting rows not yet
                        // visited. Example: with rows B1, B2 and availability {B2: 4}, B2 gets
                        // Quantity 4 and B1 is removed.
                        for (int i = m_currentStockSelection.Rows.Count - 1; i >= 0; i--)
                        {
                            String currentBatch = m_currentStockSelection.Rows[i]["Batch"].ConvertToStringOrNull();
                            currentBatchesInlines.Add(currentBatch);
                            if (!currentQuantitiesAvailableForBatch.ContainsKey(currentBatch))
                            {
                                m_currentStockSelection.Rows.RemoveAt(i);
                            }
                            else
                            {
                                m_currentStockSelection.Rows[i]["Quantity"] = currentQuantitiesAvailableForBatch[currentBatch];
                            }
                        }
                        
                        // Available batches with no existing row get a new row with item code,
                        // name, batch and quantity. Continuing the example, availability {B2: 4,
                        // B3: 1} also adds a B3 row.
                        foreach(KeyValuePair<String, Double> batch in currentQuantitiesAvailableForBatch)
                        {
                            if (!currentBatchesInlines.Contains(batch.Key))
                            {
                                DataRow row = m_currentStockSelection.NewRow();
                                row["Batch"] = batch.Key;
                                row["ItemCode"] = m_itemInfo.ItemCode;
                                row["ItemName"] = m_itemInfo.Description;
                                row["Quantity"] = batch.Value;                                
                                m_currentStockSelection.Rows.Add(row);
                            }
                        }

                        TordeniaBatchNumberSelectionForm.BatchQuantitiesAvailable = null;
                    }

                    // Called even when no availability dictionary was set.
                    AddNewLineToLinesMatrixIfNeeded(formType, conn);
                }
            }
        }

        /// <summary>
        /// When new batches are allowed, enables menu 1292, appends an empty row with only the item
        /// code and name, makes Batch editable and reloads the grids.
        /// </summary>
        private void AddNewLineToLinesMatrixIfNeeded(string formType, TordeniaDbConnection conn)
        {
            if (m_allowReceptionOfNewBatchNumbersInSelectStockScreen)
            {
                this.EnableMenu("1292"); //Add row
                //
                // Add new row to be able to edit new batch.
                DataRow row = m_currentStockSelection.NewRow();
                row["ItemCode"] = m_itemInfo.ItemCode;
                row["ItemName"] = m_itemInfo.Description;
                m_currentStockSelection.Rows.Add(row);
                m_matrixLines.Columns[Definitions.COLUMN_BATCH].Editable = true;
                LoadLineInfo();
            }
        }

        /// <summary>
        /// For sales correction invoices the flag follows the extension parameter, and only the
        /// exact text "True" enables it; a missing parameter yields null and false. Purchase
        /// correction invoices allow it only in receive mode. Every other form type gets false.
        /// </summary>
        private bool IsReceptionOfNewBatchNumbersInSelectStockScreenAllowed(string formType, TordeniaDbConnection conn)
        {
            TordeniaParameterValueProvider paramValueProvider = new TordeniaParameterValueProvider(conn);
            bool result = false;
            if (formType == SboFormType.SALES_CORRECTION_INVOICE)
            {
                // The ?. yields null when no parameter record is found for the "DEFAULT" code.
                string sParamValue = paramValueProvider.GetParameterValueByFilteringOnCodes(InvoiceController.IDs.ExtParamSalesAllowReceptionOfNewBatchNumbersInSelectStockScreen, "DEFAULT")?.ParameterValue;
                result = sParamValue == "True";
            }
            else if (formType == SboFormType.PURCHASE_CORRECTION_INVOICE)
            {
                result = !this.ShowCurrentStockForIssue;
            }

            return result;
        }

        /// <summary>
        /// Shows serials from correction invoice base document.
        /// </summary>
        /// <param name="formType">Form type.</param>
        /// <param name="conn">Connection.</param>
        private void ShowSerialsFromCorrectionInvoiceBaseDocument(string formType, TordeniaDbConnection conn)
        {
            // Runs only for correction invoices of items with SAP serial numbers; it turns on the
            // serial grid and builds its table.
            if (formType == SboFormType.SALES_CORRECTION_INVOICE ||
                formType == SboFormType.PURCHASE_CORRECTION_INVOICE)
            {
                if (m_itemInfo.HasSAPSerialNumber)
                {
                    InitializeCurrentStockSelectionDataTableIfNeeded();
                    // With no stock rows at all, a placeholder row with item code, name and
                    // QuantityToAdjust 0 is added, so the lines grid has a row for the selection.
                    if (m_currentStockSelection.Rows.Count == 0)
                    {
                        DataRow row = m_currentStockSelection.NewRow();
                        row["ItemCode"] = m_itemInfo.ItemCode;
                        row["ItemName"] = m_itemInfo.Description;
                        row["QuantityToAdjust"] = 0;
                        m_currentStockSelection.Rows.Add(row);
                    }

                    for (int i = 0; i < m_currentStockSelection.Rows.Count; i++)
                    {
                        m_currentStockSelection.Rows[i][Definitions.DATA_TABLE_COL_QUANTITY_ID] = 0;

                        // Empty LUIDs become DBNull, which the Float LUID column in the form data
                        // table can hold.
                        if (string.IsNullOrEmpty(m_currentStockSelection.Rows[i][Definitions.DATA_TABLE_COL_LUID_ID].ConvertToStringOrNull()))
                        {
                            m_currentStockSelection.Rows[i][Definitions.DATA_TABLE_COL_LUID_ID] = System.DBNull.Value;
                        }
                    }

                    // Must run before LoadLineInfo, because LoadLineInfo loads the serial grid
                    // only when m_showSerialNumbers is true.
                    EnableSerialNumbersMatrix();

                    // The serial table is rebuilt from scratch here, which discards any earlier
                    // content.
                    m_currentSerialStockSelection = new DataTable();
                    m_currentSerialStockSelection.Columns.Add(Definitions.DATA_TABLE_COL_SERIAL_NUMBER_ID);
                    m_currentSerialStockSelection.Columns.Add(Definitions.DATA_TABLE_COL_SERIAL_NUMBER_LUID_ID);

                    if (formType == SboFormType.SALES_CORRECTION_INVOICE)
                    {
                        if (TordeniaSerialNumberSelectionForm.SerialsAvailable != null)
                        {
                            // For sales correction invoices the serials come from the static
                            // SerialsAvailable list, each with a DBNull LUID. The list is then set
                            // to null so it is used only once.
                            foreach (String serialNo in TordeniaSerialNumberSelectionForm.SerialsAvailable)
                            {
                                m_currentSerialStockSelection.Rows.Add(serialNo, System.DBNull.Value);
                            }
                            TordeniaSerialNumberSelectionForm.SerialsAvailable = null;
                        }
                    }                    

                    // Adds an editable blank serial row when reception of new serials is allowed.
                    AddNewLineToSerialMatrixIfNeeded(formType, conn);
                }
            }
        }

        /// <summary>
        /// Creates the table only when none exists, with the same 16 column names as the stock
        /// lines form data table. DataColumnCollection.Add(string) creates string columns, so all
        /// values are held as text; query results keep their own schema.
        /// </summary>
        private void InitializeCurrentStockSelectionDataTableIfNeeded()
        {
            if (m_currentStockSelection == null)
            {
                m_currentStockSelection = new DataTable();
                m_currentStockSelection.Columns.Add(Definitions.DATA_TABLE_COL_ITEM_CODE_ID);
                m_currentStockSelection.Columns.Add(Definitions.DATA_TABLE_COL_ITEM_NAME_ID);
                m_currentStockSelection.Columns.Add(Definitions.DATA_TABLE_COL_QUANTITY_ID);
                m_currentStockSelection.Columns.Add(Definitions.DATA_TABLE_COL_QUANTITY_TO_ADJUST_ID);
                m_currentStockSelection.Columns.Add(Definitions.DATA_TABLE_COL_UOM_ID);
                m_currentStockSelection.Columns.Add(Definitions.DATA_TABLE_COL_QUANTITY2_ID);
                m_currentStockSelection.Columns.Add(Definitions.DATA_TABLE_COL_QUANTITY_TO_ADJUST2_ID);
                m_currentStockSelection.Columns.Add(Definitions.DATA_TABLE_COL_UOM2_ID);
                m_currentStockSelection.Columns.Add(Definitions.DATA_TABLE_COL_BATCH_ID);
                m_currentStockSelection.Columns.Add(Definitions.DATA_TABLE_COL_BATCH2_ID);
                m_currentStockSelection.Columns.Add(Definitions.DATA_TABLE_COL_BBD_ID);
                m_currentStockSelection.Columns.Add(Definitions.DATA_TABLE_COL_LOCATION_ID);
                m_currentStockSelection.Columns.Add(Definitions.DATA_TABLE_COL_QUALITY_STATUS_ID);
                m_currentStockSelection.Columns.Add(Definitions.DATA_TABLE_COL_SSCC_ID);
                m_currentStockSelection.Columns.Add(Definitions.DATA_TABLE_COL_LUID_ID);
                m_currentStockSelection.Columns.Add(Definitions.DATA_TABLE_COL_ITRI_ID);
            }
        }

        /// <summary>
        /// Adds new line to serial matrix if reception of new serial numbers in select stock screen is allowed
        /// </summary>
        /// <param name="formType">From type</param>
        /// <param name="conn">Connection</param>
        private void AddNewLineToSerialMatrixIfNeeded(string formType, TordeniaDbConnection conn)
        {
            // This decision is separate from the batch flag: sales correction invoices follow
            // their own serial parameter, and purchase correction invoices always allow new
            // serials here. The result stays local; OnAllMenuEvents and the serial validate
            // handler read m_allowReceptionOfNewBatchNumbersInSelectStockScreen.
            TordeniaParameterValueProvider paramValueProvider = new TordeniaParameterValueProvider(conn);
            bool allowReceptionOfNewSerialNumbersInSelectStockScreen= false;
            if (formType == SboFormType.SALES_CORRECTION_INVOICE)
            {
                string sParamValue = paramValueProvider.GetParameterValueByFilteringOnCodes(InvoiceController.IDs.ExtParamSalesAllowReceptionOfNewSerialNumbersInSelectStockScreen, "DEFAULT")?.ParameterValue;
                allowReceptionOfNewSerialNumbersInSelectStockScreen = sParamValue == "True";
            }
            else if (formType == SboFormType.PURCHASE_CORRECTION_INVOICE)
            {
                allowReceptionOfNewSerialNumbersInSelectStockScreen = true;
            }

            if (allowReceptionOfNewSerialNumbersInSelectStockScreen)
            {
                this.EnableMenu("1292"); //Add row
                // Adds a blank serial row with a DBNull LUID, makes the serial column editable and
                // reloads both grids.
                DataRow row = m_currentSerialStockSelection.NewRow();
                row[Definitions.DATA_TABLE_COL_SERIAL_NUMBER_ID] = "";
                row[Definitions.DATA_TABLE_COL_SERIAL_NUMBER_LUID_ID] = System.DBNull.Value;
                m_currentSerialStockSelection.Rows.Add(row);
                m_matrixSerialNumbers.Columns[Definitions.COLUMN_SERIAL_NUMBER].Editable = true;
                LoadLineInfo();
            }
        }

        /// <summary>
        /// On Menu Event
        /// </summary>
        /// <param name="e">MenuEventArgs</param>
        protected override void OnAllMenuEvents(MenuEventArgs e)
        {
            // Acts after the menu action, and only for menu 1292 while new batches are allowed;
            // the row is added to whichever grid is active.
            base.OnAllMenuEvents(e);

            if (!e.BeforeAction)
            {
                // With no active control, the ?. makes both comparisons false and nothing happens.
                if (this.ActiveControl?.UniqueID == m_matrixLines.UniqueID)
                {
                    if (e.MenuUID == "1292" && m_allowReceptionOfNewBatchNumbersInSelectStockScreen)
                    {
                        m_matrixLines.AddRow();
                        try
                        {
                            // After AddRow, RowCount is the index of the new row, so its
                            // QuantityToAdjust cell is clicked.
                            m_matrixLines.Columns[Definitions.COLUMN_QUANTITY_TO_ADJUST].GetInternalSboCellObject(m_matrixLines.RowCount).Click();
                        }
                        catch { } // It's okay, as it means we added a row at a time when batch was not yet selected(clicked) in the item first column.
                    }
                }
                else if (this.ActiveControl?.UniqueID == m_matrixSerialNumbers.UniqueID)
                {
                    if (e.MenuUID == "1292" && m_allowReceptionOfNewBatchNumbersInSelectStockScreen)
                    {
                        m_matrixSerialNumbers.AddRow();
                        try
                        {
                            // Same for the serial grid: the new row's serial number cell is
                            // clicked.
                            m_matrixSerialNumbers.Columns[Definitions.COLUMN_SERIAL_NUMBER].GetInternalSboCellObject(m_matrixSerialNumbers.RowCount).Click();
                        }
                        catch { } // It's okay, as it means we added a row at a time when serial number was not yet selected(clicked) in the item first column.
                    }
                }
            }
        }

        /// <summary>
        /// Gets delivery line query referenced from invoice
        /// </summary>
        /// <param name="conn">Connection</param>
        /// <param name="invoiceType">Invoice sbo type</param>
        /// <param name="invoiceLineTableName">Line table name of invoice</param>
        /// <param name="deliveryNoteType">Delivery note type</param>
        /// <param name="deliveryNoteLineTableName">Delivery note line table name</param>
        /// <returns>Query or null</returns>
        private string GetDeliveryLineInfoForInvoiceQuery(TordeniaDbConnection conn,
                                   SboObjectType invoiceType,
                                   string invoiceLineTableName,
                                   SboObjectType deliveryNoteType,
                                   string deliveryNoteLineTableName)
        {
            string deliveryNoteQuery = null;
            if (this.BaseType != null && this.BaseEntry != null && this.BaseLine != null)
            {
                if (this.BaseType == (int)invoiceType) // AR invoice
                {
                    deliveryNoteQuery = (String)SboCommands.GetBaseDocTypeEntryLineNumOfDocumentLine(conn.DbTool, invoiceLineTableName, this.BaseEntry.Value, this.BaseLine.Value);

                    int? baseType = null;
                    int? baseEntry = null;
                    int? baseLine = null;
                    // Only the first record of the base-document lookup is read.
                    using (ISboRecordset rsDeliveryNoteInfo = SboRecordsetHelper.RunQuery(s_log, deliveryNoteQuery, conn))
                    {
                        if (!rsDeliveryNoteInfo.EoF)
                        {
                            baseType = rsDeliveryNoteInfo.GetTypedValue<int?>("BaseType");
                            baseEntry = rsDeliveryNoteInfo.GetTypedValue<int?>("BaseEntry");
                            baseLine = rsDeliveryNoteInfo.GetTypedValue<int?>("BaseLine");
                        }
                    }

                    // A base that is not the delivery type, such as an invoice entered without a
                    // delivery, yields null.
                    if (baseType != null && baseType == (int)deliveryNoteType && baseEntry != null && baseLine != null)
                    {
                        deliveryNoteQuery = SboCommands.GetDocumentLineInfoForSelectStock(baseEntry.Value, baseLine, deliveryNoteLineTableName, conn.DbCultureInfo);
                    }
                    else
                    {
                        deliveryNoteQuery = null;
                    }
                }
            }

            return deliveryNoteQuery;
        }

        /// <summary>
        /// Split rows by tordenia fields if Separator is used
        /// </summary>
        private void SplitRowsByTordeniaFieldsIfSeparatorIsUsed()
        {
            // Reverses the "|" joining done on OK: each row whose U_TORDENIA_QUAN holds "|" is
            // replaced by one row per segment. Each new row copies all values and takes the j-th
            // segment of Batch, Batch2, BBD, Location, QualityStatus, LUID and SSCC. Example: QUAN
            // "2|3" with Batch "B1|B2" gives two rows, B1 and B2. Every field needs at least as
            // many segments as QUAN; fewer segments or a null field throw, and LoadFormData
            // catches the exception.
            if (m_currentStockSelection != null)
            {
                for (int i = 0; i < m_currentStockSelection.Rows.Count; i++)
                {
                    string tordeniaQuantityValues = m_currentStockSelection.Rows[i]["U_TORDENIA_QUAN"].ConvertToStringOrNull();
                    if (tordeniaQuantityValues != null)
                    {
                        if (tordeniaQuantityValues.Contains("|"))
                        {
                            string[] tordeniaQuantityValuesSplit = tordeniaQuantityValues.Split('|');
                            if (tordeniaQuantityValuesSplit.Length > 1)
                            {
                                string[] currentBatches = m_currentStockSelection.Rows[i]["Batch"].ConvertToStringOrNull().Split('|');
                                string[] currentBatches2 = m_currentStockSelection.Rows[i]["Batch2"].ConvertToStringOrNull().Split('|');
                                string[] currentBBDs = m_currentStockSelection.Rows[i]["BBD"].ConvertToStringOrNull().Split('|');
                                string[] currentLocations = m_currentStockSelection.Rows[i]["Location"].ConvertToStringOrNull().Split('|');
                                string[] currentQualityStatuses = m_currentStockSelection.Rows[i]["QualityStatus"].ConvertToStringOrNull().Split('|');
                                string[] currentLUIDs = m_currentStockSelection.Rows[i]["LUID"].ConvertToStringOrNull().Split('|');
                                string[] currentSSCCs = m_currentStockSelection.Rows[i]["SSCC"].ConvertToStringOrNull().Split('|');

                                for (int j = 0; j < tordeniaQuantityValuesSplit.Length; j++)
                                {
                                    DataRow row = m_currentStockSelection.NewRow();
                                    // ItemArray copies every value of the original row, so the
                                    // fields not split keep their values.
                                    row.ItemArray = m_currentStockSelection.Rows[i].ItemArray;
                                    //We wont need this separators as the grid defines lines so we need to have seperated rows from here on.
                                    row["U_TORDENIA_QUAN"] = tordeniaQuantityValuesSplit[j];
                                    row["Batch"] = currentBatches[j];
                                    row["Batch2"] = currentBatches2[j];
                                    row["BBD"] = currentBBDs[j];
                                    row["Location"] = currentLocations[j];
                                    row["QualityStatus"] = currentQualityStatuses[j];
                                    // An empty LUID segment becomes DBNull, matching the LUID
                                    // normalisation in LoadLineInfo.
                                    if(String.IsNullOrEmpty(currentLUIDs[j]))
                                    {
                                        row["LUID"] = System.DBNull.Value;
                                    }
                                    else
                                    {
                                        row["LUID"] = currentLUIDs[j];
                                    }
                                    row["SSCC"] = currentSSCCs[j];

                                    // New rows go in after the original. Trace for i = 0 and two
                                    // segments: they land at 1 and 2, the original at 0 is
                                    // removed, and they shift to 0 and 1.
                                    m_currentStockSelection.Rows.InsertAt(row, i + j + 1);
                                }

                                m_currentStockSelection.Rows.RemoveAt(i);

                                // Continuing the trace, i becomes 1 and the loop's increment moves
                                // it to 2, past both new rows, so they are not split again.
                                i += (tordeniaQuantityValuesSplit.Length - 1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows data from current stock for issue
        /// </summary>
        /// <param name="conn">Connection</param>
        /// <param name="listOfQualityStatus">List of quality statuses.</param>
        /// <param name="checkDisallowedLocations">Should we check disallowed locations.</param>
        /// <param name="formType">TORDENIA form type</param>        
        private void ShowDataFromCurrentStockForIssue(TordeniaDbConnection conn, Collection<String> listOfQualityStatus, Boolean checkDisallowedLocations, string formType)
        {
            // The query is built from the item, warehouse, allowed quality statuses, the
            // disallowed-location flag, the DB culture and tool, and the line UOM.
            String query = SboCommands.GetStockLinesForStockSelection(this.ItemCode, this.SboWhsCode, listOfQualityStatus, checkDisallowedLocations, conn.DbCultureInfo, conn.DbTool, LineUomCode);

            // The factor is reset and then taken from the first row's ConversionFactor when that
            // column exists and is not null. Example: 6 there makes the OK handler divide entered
            // quantities by 6.
            m_lineUomConversionFactor = 1.0;
            using (ISboRecordset rsGoodsDeliveries = SboRecordsetHelper.RunQuery(s_log, query, conn))
            {
                m_currentStockSelection = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, rsGoodsDeliveries).Tables[0];                
            }

            if (m_currentStockSelection.Columns.Contains("ConversionFactor") && m_currentStockSelection.Rows.Count > 0)
            {
                object value = m_currentStockSelection.Rows[0]["ConversionFactor"];
                if (value != DBNull.Value)
                {
                    m_lineUomConversionFactor = Convert.ToDouble(value);
                }
            }

            // For correction invoices of serial-managed items, the serial grid is turned on and
            // filled with the serials in stock for the warehouse.
            if (formType == SboFormType.SALES_CORRECTION_INVOICE ||
                formType == SboFormType.PURCHASE_CORRECTION_INVOICE)
            {
                if (m_itemInfo.HasSAPSerialNumber)
                {
                    EnableSerialNumbersMatrix();
                    SetCurrentSerialStockDataTableFromDB(this.ItemCode, this.SboWhsCode, conn);
                }
            }
        }

        /// <summary>
        /// Enables serial numbers matrix
        /// </summary>
        private void EnableSerialNumbersMatrix()
        {
            // Single selection makes the first selected row the clicked row in the lines Click
            // handler. OnResize then shows the serial grid and its label and lays them out.
            m_showSerialNumbers = true;
            m_matrixLines.SelectionMode = SboMatrixSelectionMode.Single;
            this.OnResize();
        }

        /// <summary>
        /// Loads the stock lines and serial numbers into the matrices
        /// </summary>
        private void LoadLineInfo()
        {
            // Callers can reach this without a table, so an empty one is created first.
            InitializeCurrentStockSelectionDataTableIfNeeded();

            for (int i = 0; i < m_currentStockSelection.Rows.Count; i++)
            {
                // Empty LUIDs become DBNull, so the Float LUID column never receives an empty
                // string.
                if (string.IsNullOrEmpty(m_currentStockSelection.Rows[i][Definitions.DATA_TABLE_COL_LUID_ID].ConvertToStringOrNull()))
                {
                    m_currentStockSelection.Rows[i][Definitions.DATA_TABLE_COL_LUID_ID] = System.DBNull.Value;
                }
            }
            // The in-memory table becomes the source of the stock form data table.
            m_stockLinesDataTable.SetDataSourceAndLoad(m_currentStockSelection);
            if (m_showSerialNumbers)
            {
                // When serials are shown, m_currentSerialStockSelection must already exist; both
                // paths that enable serials create it first.
                for (int i = 0; i < m_currentSerialStockSelection.Rows.Count; i++)
                {
                    if (string.IsNullOrEmpty(m_currentSerialStockSelection.Rows[i][Definitions.DATA_TABLE_COL_SERIAL_NUMBER_LUID_ID].ConvertToStringOrNull()))
                    {
                        m_currentSerialStockSelection.Rows[i][Definitions.DATA_TABLE_COL_SERIAL_NUMBER_LUID_ID] = System.DBNull.Value;
                    }
                }
                m_serialNumbersDataTable.SetDataSourceAndLoad(m_currentSerialStockSelection);
            }

            // Each grid is cleared before reloading, so rows from an earlier load do not remain.
            m_matrixLines.Clear();
            m_matrixLines.LoadFromDataSource();

            if (m_showSerialNumbers)
            {
                m_matrixSerialNumbers.Clear();
                m_matrixSerialNumbers.LoadFromDataSource();
            }
            // The second entered quantity is editable only for catch-weight items; missing item
            // info makes it read-only. The OK handler reads this same flag.
            m_matrixQuantityToAdjust2Column.Editable = m_itemInfo?.IsCatchWeightItem == true;
        }

        /// <summary>
        /// Sets sizes and locations of serial numbers dependent controls. Matrix, label.
        /// </summary>
        protected override void OnResize()
        {
            // Buttons sit at the bottom left with 5-pixel margins: Cancel goes to the right of OK.
            // When serials are shown, the lines grid gets two thirds of the space below its top
            // edge. The label and serial grid share the remaining third, with a 10-pixel gap.
            // Without serials the grid sizes are left unchanged.
            base.OnResize();
            using (new SboForm.Freezer(this))
            {
                m_matrixSerialNumbers.Visible = m_showSerialNumbers;
                this.m_lblSerialNumberStaticText.Visible = m_showSerialNumbers;

                Size tmpSize = this.ClientSize;
                m_btnOk.Location = new Point(5, this.ClientSize.Height - 5 - m_btnOk.Size.Height);
                m_btnCancel.Location = new Point(m_btnOk.Location.X + m_btnOk.Size.Width + 5, this.ClientSize.Height - 5 - m_btnCancel.Size.Height);

                // Example: client height 600, grid top 50 and button height 20 give 600 - 50 - 20
                // - 5 = 525 pixels of space.
                int matrixAvailableSpace = (tmpSize.Height - m_matrixLines.Location.Y - m_btnOk.Size.Height - 5);
                if (m_showSerialNumbers)
                {
                    // Continuing: (525 / 3) * 2 = 175 * 2 = 350 pixels for the lines grid, using
                    // integer division.
                    m_matrixLines.Size = new Size(tmpSize.Width - 10, (matrixAvailableSpace / 3) * 2);

                    int offsetBetweenSerialMatrixAndLabel = 10;
                    m_lblSerialNumberStaticText.Location = new Point(5, m_matrixLines.Size.Height + m_matrixLines.Location.Y);

                    m_matrixSerialNumbers.Location = new Point(5, m_matrixLines.Size.Height + m_matrixLines.Location.Y + m_lblSerialNumberStaticText.Size.Height + offsetBetweenSerialMatrixAndLabel);
                    // Continuing with a 14-pixel label: the serial grid starts at 50 + 350 + 14 +
                    // 10 = 424 and is 175 - 24 = 151 pixels high.
                    m_matrixSerialNumbers.Size = new Size(tmpSize.Width - 10, (matrixAvailableSpace / 3) - (offsetBetweenSerialMatrixAndLabel + m_lblSerialNumberStaticText.Size.Height));
                }
            }
        }

        /// <summary>
        /// Sets m_currentSerialStockSelection with serials from db
        /// </summary>
        /// <param name="itemCode">Item code</param>
        /// <param name="sboWhsCode">Whs code</param>
        /// <param name="dbConn">Open database connection</param>
        public void SetCurrentSerialStockDataTableFromDB(String itemCode, String sboWhsCode, TordeniaDbConnection dbConn)
        {
            // get warehouse
            TordeniaOseWarehouseProvider warehouseProvider = new TordeniaOseWarehouseProvider(dbConn);
            // The SBO warehouse code is first mapped to the Tordenia warehouse code, which the
            // serial query needs.
            String tordeniaWhsCode = warehouseProvider.GetTordeniaWarehouseCodeForSboWarehouse(sboWhsCode);

            // get serial numbers
            String query = SboCommands.GetAllSerialNumbersInStock(itemCode, null, null, tordeniaWhsCode, dbConn);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, dbConn))
            {
                // Replaces the whole serial table with the query result. Its columns must include
                // SerialNumber and LUID, which the Click filter and LoadLineInfo read.
                m_currentSerialStockSelection = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, rs).Tables[0];
            }
        }

        #endregion
    }

    #endregion
}
