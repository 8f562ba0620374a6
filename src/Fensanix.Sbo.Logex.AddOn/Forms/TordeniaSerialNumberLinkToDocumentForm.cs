/*
 * Shows the serial number slots of one document line and lets the user link, edit, remove or
 * import serial numbers for them. Initialize sets up controls and table columns, then LoadFormData
 * sets m_objectType from BaseType, builds one items row per slot in LoadForSAPDocument, lists
 * linkable serial numbers for sales orders only in LoadAvailableSerialNumbers, and binds both
 * matrices in RefreshFormData. The arrow buttons add or delete link records for selected rows in a
 * transaction and then reload. OK in Add mode runs SaveData, which writes each slot's serial
 * number to a link record. The handlers rely on m_objectType, m_allowToLink,
 * m_numberOfFreeSerialLinks and m_allowChanges from the last load.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Transactions;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Sbo.Logex.AddOn.Definitions;
    using Fensanix.Sbo.Logex.Data.DataObjects;
    using Fensanix.Sbo.Logex.Data.Providers;
    using System.Data;

    /// <summary>
    /// Form for linking serial numbers to documents
    /// </summary>
    [SboFormAttribute(SboFormLoadType.XmlFile, "TORDENIA_0036",
                      SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaSerialNumberLinkToDocumentForm.srf")]
    public class TordeniaSerialNumberLinkToDocumentForm : SboForm
    {
        #region Logging
        /// <summary>
        /// Logger named after this form class: GetCurrentMethod runs inside the static field
        /// initializer, whose declaring type is this class.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion

        #region Definitions
        /// <summary>
        /// Control, matrix column and data table IDs used by this form. Control and matrix column
        /// IDs must match the item IDs in the .srf resource named in the attribute above. Data
        /// table column IDs must match the column names added to the tables in Initialize, because
        /// reads and writes go through these constants.
        /// </summary>
        private static class Definitions
        {
            public const string OK_BUTTON_ID = "1";
            public const string CANCEL_BUTTON_ID = "2";

            /// <summary>
            /// Items table: one row per serial slot of the document line, built by
            /// LoadForSAPDocument and read back by SaveData.
            /// </summary>
            public const string ITEMS_DATA_TABLE_ID = "TORDENIA_0002";
            public const string ITEMS_DATA_TABLE_BASETYPE_COLUMN_ID = "BaseType";
            public const string ITEMS_DATA_TABLE_BASEENTRY_COLUMN_ID = "BaseEntry";
            public const string ITEMS_DATA_TABLE_BASEDOCNUM_COLUMN_ID = "BaseDocNum";
            public const string ITEMS_DATA_TABLE_BASELINE_COLUMN_ID = "BaseLine";
            public const string ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID = "ItemCode";
            public const string ITEMS_DATA_TABLE_ITEM_NAME_COLUMN_ID = "ItemDescription";
            public const string ITEMS_DATA_TABLE_ITEM_BARCODE_COLUMN_ID = "CodeBars";
            public const string ITEMS_DATA_TABLE_BATCH_NUMBER_COLUMN_ID = "BatchNumber";
            public const string ITEMS_DATA_TABLE_BATCH_NUMBER2_COLUMN_ID = "InternalBatchNumber";
            public const string ITEMS_DATA_TABLE_BEST_BEFORE_DATE_COLUMN_ID = "BestBeforeDate";
            public const string ITEMS_DATA_TABLE_INTERNAL_KEY_COLUMN_ID = "InternalKey";
            public const string ITEMS_DATA_TABLE_SERIAL_NUMBER_COLUMN_ID = "SerialNumber";
            public const string ITEMS_DATA_TABLE_ORIGINAL_SERIAL_NUMBER_COLUMN_ID = "OriginalSerialNumber";
            public const string ITEMS_DATA_TABLE_SERIAL_INFORMATION1_COLUMN_ID = "Information1";
            public const string ITEMS_DATA_TABLE_SERIAL_INFORMATION2_COLUMN_ID = "Information2";
            public const string ITEMS_DATA_TABLE_SAP_SERIAL_NUMBER_COLUMN_ID = "SAPSerialNumber";
            public const string ITEMS_DATA_TABLE_SERIAL_KEY_COLUMN_ID = "SerialKey";
            /// <summary>
            /// Holds "N" for each row after a load and "Y" once its serial cell is validated or
            /// SaveData copies the active row.
            /// </summary>
            public const string ITEMS_DATA_TABLE_IS_CHANGED_COLUMN_ID = "IS_CHANGED";
            public const string ITEMS_DATA_TABLE_INDEX_COLUMN_ID = "Index";

            /// <summary>
            /// Items matrix and its columns; RefreshFormData binds each of them to the items table
            /// column of the same meaning.
            /// </summary>
            public const string ITEMS_MATRIX_ID = "TORDENIA_MATRIX";
            public const string ITEMS_MATRIX_INDEX_COLUMN_ID = "TORDENIA_0014";
            public const string ITEMS_MATRIX_ITEM_CODE_COLUMN_ID = "TORDENIA_0015";
            public const string ITEMS_MATRIX_ITEM_BARCODE_COLUMN_ID = "TORDENIA_0020";
            public const string ITEMS_MATRIX_ITEM_NAME_COLUMN_ID = "TORDENIA_0016";
            public const string ITEMS_MATRIX_SERIAL_NUMBER_COLUMN_ID = "TORDENIA_0017";
            public const string ITEMS_MATRIX_BATCH_NUMBER_COLUMN_ID = "TORDENIA_0018";
            public const string ITEMS_MATRIX_BEST_BEFORE_DATE_COLUMN_ID = "TORDENIA_0019";
            /// <summary>
            /// Hidden column holding the key of the row's existing link record; the up button reads
            /// it from the cell to delete that record.
            /// </summary>
            public const string ITEMS_MATRIX_INTERNALKEY_COLUMN_ID = "TORDENIA_0033";
            public const string ITEMS_MATRIX_SERIAL_KEY_COLUMN_ID = "TORDENIA_0133";
            public const string ITEMS_MATRIX_INFORMATION1_COLUMN_ID = "V_2";
            public const string ITEMS_MATRIX_INFORMATION2_COLUMN_ID = "V_1";

            /// <summary>
            /// Serial table: serial numbers that can still be linked, filled only for sales orders
            /// by LoadAvailableSerialNumbers.
            /// </summary>
            public const string SERIAL_DATA_TABLE_ID = "TORDENIA_DT_01";
            public const string SERIAL_DATA_TABLE_ITEM_CODE_COLUMN_ID = "ItemCode";
            public const string SERIAL_DATA_TABLE_ITEM_NAME_COLUMN_ID = "ItemName";
            public const string SERIAL_DATA_TABLE_ITEM_BARCODE_COLUMN_ID = "CodeBars";
            public const string SERIAL_DATA_TABLE_BATCH_NUMBER_COLUMN_ID = "BatchNumber";
            public const string SERIAL_DATA_TABLE_BATCH_NUMBER2_COLUMN_ID = "InternalBatchNumber";
            public const string SERIAL_DATA_TABLE_BEST_BEFORE_DATE_COLUMN_ID = "BestBeforeDate";
            public const string SERIAL_DATA_TABLE_SERIAL_NUMBER_COLUMN_ID = "SerialNumber";
            public const string SERIAL_DATA_TABLE_SERIAL_INFORMATION1_COLUMN_ID = "Information1";
            public const string SERIAL_DATA_TABLE_SERIAL_INFORMATION2_COLUMN_ID = "Information2";
            public const string SERIAL_DATA_TABLE_SERIAL_KEY_COLUMN_ID = "SerialKey";
            public const string SERIAL_DATA_TABLE_INDEX_COLUMN_ID = "Index";

            /// <summary>
            /// Serial matrix, whose selected rows the down button links to the document line.
            /// </summary>
            public const string SERIAL_MATRIX_ID = "TORDENIA_MTX_S";
            public const string SERIAL_MATRIX_INDEX_COLUMN_ID = "V_03";
            public const string SERIAL_MATRIX_ITEM_CODE_COLUMN_ID = "V_05";
            public const string SERIAL_MATRIX_ITEM_BARCODE_COLUMN_ID = "V_06";
            public const string SERIAL_MATRIX_ITEM_NAME_COLUMN_ID = "V_07";
            public const string SERIAL_MATRIX_SERIAL_NUMBER_COLUMN_ID = "V_08";
            public const string SERIAL_MATRIX_INFORMATION1_COLUMN_ID = "V_09";
            public const string SERIAL_MATRIX_INFORMATION2_COLUMN_ID = "V_10";
            public const string SERIAL_MATRIX_BATCH_NUMBER_COLUMN_ID = "V_11";
            public const string SERIAL_MATRIX_BEST_BEFORE_DATE_COLUMN_ID = "V_12";
            public const string SERIAL_MATRIX_SERIAL_KEY_COLUMN_ID = "V_13";

            public const string DOC_NUM_STATIC_TEXT_ID = "TORDENIA_0040";
            public const string DOC_NUM_EDIT_TEXT_ID = "TORDENIA_0041";

            public const string DOC_TYPE_STATIC_TEXT_ID = "TORDENIA_0140";
            public const string DOC_TYPE_COMBO_ID = "TORDENIA_0142";

            public const string BTN_UP_ID = "TORDENIA_B_01";
            public const string BTN_DOWN_ID = "TORDENIA_B_02";
            public const string BTN_IMPORT_ID = "TORDENIA_B_03";

            public const string LBL_SERIAL_ID = "TORDENIA_L_01";
            public const string LBL_SERIAL_LINKS_ID = "TORDENIA_L_02";

            public const int RIGHT_LOCATION_FOR_LABEL = 420;
            public const int RIGHT_LOCATION_FOR_EDIT = 480;
            public const int LABEL_HEIGHT = 14;
            public const int EDIT_HEIGHT = 14;
            public const int EDIT_WIDTH = 100;
            public const int LABEL_WIDTH = 55;
        }

        #endregion

        #region Variables

        private SboButton m_okButton;
        private SboButton m_cancelButton;

        private SboDataTable m_itemsDataTable;
        private SboDataTable m_serialDataTable;

        private SboMatrix m_itemsMatrix;
        private SboMatrixEditTextColumn m_itemsMatrixIndexColumn;
        private SboMatrixLinkedButtonColumn m_itemsMatrixItemCodeColumn;
        private SboMatrixEditTextColumn m_itemsMatrixItemNameColumn;
        private SboMatrixEditTextColumn m_itemsMatrixSerialNumberColumn;
        private SboMatrixEditTextColumn m_itemsMatrixBatchNumberColumn;
        private SboMatrixEditTextColumn m_itemsMatrixBestBeforeDateColumn;
        private SboMatrixEditTextColumn m_itemsMatrixInternalKeyColumn;
        private SboMatrixEditTextColumn m_itemsMatrixSerialKeyColumn;
        private SboMatrixEditTextColumn m_itemsMatrixItemBarcodeColumn;
        private SboMatrixEditTextColumn m_itemsMatrixInformation1Column;
        private SboMatrixEditTextColumn m_itemsMatrixInformation2Column;

        private SboMatrix m_serialMatrix;
        private SboMatrixLinkedButtonColumn m_serialMatrixItemCodeColumn;
        private SboMatrixEditTextColumn m_serialMatrixItemNameColumn;
        private SboMatrixEditTextColumn m_serialMatrixSerialNumberColumn;
        private SboMatrixEditTextColumn m_serialMatrixBatchNumberColumn;
        private SboMatrixEditTextColumn m_serialMatrixBestBeforeDateColumn;
        private SboMatrixEditTextColumn m_serialMatrixSerialKeyColumn;
        private SboMatrixEditTextColumn m_serialMatrixItemBarcodeColumn;
        private SboMatrixEditTextColumn m_serialMatrixInformation1Column;
        private SboMatrixEditTextColumn m_serialMatrixInformation2Column;

        private SboStaticText m_lblSerial;
        private SboStaticText m_lblSerialLink;

        private SboStaticText m_docNumStaticText;
        private SboEditText m_docNumEditText;

        private SboStaticText m_docTypeStaticText;
        private SboComboBox m_docTypeComboBox;

        private SboButton m_btnUp;
        private SboButton m_btnDown;
        private SboButton m_btnImport;

        /// <summary>
        /// Gates both arrow buttons. Only LoadAvailableSerialNumbers sets it, and that runs only
        /// for sales orders, so for other base types it keeps its previous value, which is false on
        /// a new form.
        /// </summary>
        private Boolean m_allowToLink;

        /// <summary>
        /// Document entry, line and base type select what LoadFormData loads; they are read on
        /// every reload.
        /// </summary>
        private int m_docEntry;
        private TordeniaSerialNumberFormBaseTypes m_baseType;
        /// <summary>
        /// Serial matrix height as loaded from the form resource, kept fixed by OnResize.
        /// </summary>
        private int m_matrixHeight;
        private int m_lineNum;

        private string m_itemCode;
        /// <summary>
        /// Item info for m_itemCode, filled by the ItemCode setter; LoadAvailableSerialNumbers
        /// reads its location tracking flag.
        /// </summary>
        private TordeniaItemInfo m_itemInfo;
        private string m_sboWhsCode;
        /// <summary>
        /// Object type code as text, set by LoadFormData from m_baseType. It is stored as BaseType
        /// on new link records, passed to the import, and given to the combo's SetSelection.
        /// </summary>
        private string m_objectType;

        /// <summary>
        /// Decides whether the serial number column is editable. LoadForSAPDocument clears it for
        /// items with SAP serial numbers or location tracking, and nothing in this class sets it
        /// back, so it stays false on later reloads unless AllowChanges is assigned again.
        /// </summary>
        private bool m_allowChanges;
        /// <summary>
        /// Number of slots left without a link after the last LoadForSAPDocument; the down button
        /// refuses a selection larger than this.
        /// </summary>
        private int m_numberOfFreeSerialLinks;
        
        private TordeniaOseCompanyInfo m_companyInfo;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the document entry.
        /// </summary>
        /// <value>The document entry.</value>
        public int DocEntry
        {
            get { return m_docEntry; }
            set { m_docEntry = value; }
        }

        /// <summary>
        /// Document line whose slots are shown; it is used for the line query, the pick list check,
        /// the import and as BaseLine for links added by the down button.
        /// </summary>
        public int LineNum
        {
            get { return m_lineNum; }
            set { m_lineNum = value; }
        }

        /// <summary>
        /// Gets or sets the item code.
        /// </summary>
        /// <value>The item code.</value>
        public string ItemCode
        {
            get { return m_itemCode; }
            set
            {
                m_itemCode = value;
                // Setting the code opens a default connection at once to look up the cached item
                // info, so the database must be reachable when the property is assigned; the
                // connection is disposed when the using block ends.
                using (var conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    var itemInfoProvider = new TordeniaItemAllConnectionsProvider(conn);
                    m_itemInfo = itemInfoProvider.GetCachedItemInfo(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the sboWhsCode.
        /// </summary>
        public string SboWhsCode
        {
            // Warehouse passed to the available serial number query, only for items that track
            // serial numbers by location.
            get { return m_sboWhsCode; }
            set { m_sboWhsCode = value; }
        }

        /// <summary>
        /// Document type
        /// </summary>
        public TordeniaSerialNumberFormBaseTypes BaseType
        {
            // Only SalesDelivery, PurchaseDelivery, SalesOrder and SalesReturn are handled by
            // LoadFormData; any other value leaves the items table empty.
            get { return m_baseType; }
            set { m_baseType = value; }
        }

        /// <summary>
        /// Initial editability of the serial column; LoadForSAPDocument can force it to false.
        /// </summary>
        public bool AllowChanges
        {
            get { return m_allowChanges; }
            set { m_allowChanges = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Create an instance of the TordeniaSerialNumberLinkToDocumentForm class.
        /// </summary>
        public TordeniaSerialNumberLinkToDocumentForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm) { }

        #endregion

        #region SboForm Logic

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override void Initialize()
        {
            this.InternalSboFormObject.Settings.Enabled = true;
            base.Initialize();
            this.Title = "Serial number link to document";
            this.LocalizationKey = "Logex.AddOn.TordeniaSerialNumberLinkToDocumentForm";

            // Document number and type are display fields written by the load code. Both are set
            // with AffectsFormMode off, as are the arrow and import buttons, whereas the items
            // matrix is the one control here set to affect the form mode.
            this.m_docNumEditText = Controls.Get<SboEditText>(Definitions.DOC_NUM_EDIT_TEXT_ID);
            this.m_docNumEditText.AffectsFormMode = false;
            this.m_docNumStaticText = Controls.Get<SboStaticText>(Definitions.DOC_NUM_STATIC_TEXT_ID);
            this.m_docNumStaticText.LocalizationKey = "Logex.AddOn.TordeniaSerialNumberLinkToDocumentForm.LblDocNum";

            this.m_docTypeComboBox = Controls.Get<SboComboBox>(Definitions.DOC_TYPE_COMBO_ID);
            this.m_docTypeComboBox.AffectsFormMode = false;

            this.m_lblSerial = Controls.Get<SboStaticText>(Definitions.LBL_SERIAL_ID);
            this.m_lblSerial.LocalizationKey = "Logex.AddOn.TordeniaSerialNumberLinkToDocumentForm.LblSerial";

            this.m_lblSerialLink = Controls.Get<SboStaticText>(Definitions.LBL_SERIAL_LINKS_ID);
            this.m_lblSerialLink.LocalizationKey = "Logex.AddOn.TordeniaSerialNumberLinkToDocumentForm.LblSerialLink";
            
            this.m_btnUp = Controls.Get<SboButton>(Definitions.BTN_UP_ID);
            // Up removes the links of rows selected in the items matrix; down links rows selected
            // in the serial matrix. Both handlers act only when m_allowToLink is true.
            this.m_btnUp.Click += this.m_btnUp_Click;
            this.m_btnUp.ImagePath = "BUTTONUP";
            this.m_btnUp.AffectsFormMode = false;
            
            this.m_btnDown = Controls.Get<SboButton>(Definitions.BTN_DOWN_ID);
            this.m_btnDown.Click += this.m_btnDown_Click;
            this.m_btnDown.ImagePath = "BUTTONDOWN";
            this.m_btnDown.AffectsFormMode = false;
            
            // Visibility of the import button is decided in LoadFormData by the object type.
            this.m_btnImport = Controls.Get<SboButton>(Definitions.BTN_IMPORT_ID);
            this.m_btnImport.Click += this.m_btnImport_Click;
            this.m_btnImport.AffectsFormMode = false;
            this.m_btnImport.LocalizationKey = "Logex.AddOn.TordeniaSerialNumberLinkToDocumentForm.BtnImport";

            this.m_docTypeStaticText = Controls.Get<SboStaticText>(Definitions.DOC_TYPE_STATIC_TEXT_ID);
            this.m_docTypeStaticText.LocalizationKey = "Logex.AddOn.TordeniaSerialNumberLinkToDocumentForm.LblDocType";

            // The combo lists seven document types. Values are object type codes as text and
            // descriptions come from localization keys built from the enum number; LoadFormData
            // passes m_objectType to SetSelection.
            m_docTypeComboBox.DisplayValidValueDescription = true;
            m_docTypeComboBox.ValidValues.AddLocalizedDescription("17", string.Format("SboObjectType.{0}", (int)SboObjectType.SalesOrder), this.Parent.ScreenLocalizer);
            m_docTypeComboBox.ValidValues.AddLocalizedDescription("16", string.Format("SboObjectType.{0}", (int)SboObjectType.SalesReturn), this.Parent.ScreenLocalizer);
            m_docTypeComboBox.ValidValues.AddLocalizedDescription("13", string.Format("SboObjectType.{0}", (int)SboObjectType.SalesInvoice), this.Parent.ScreenLocalizer);
            m_docTypeComboBox.ValidValues.AddLocalizedDescription("20", string.Format("SboObjectType.{0}", (int)SboObjectType.PurchaseDelivery), this.Parent.ScreenLocalizer);
            m_docTypeComboBox.ValidValues.AddLocalizedDescription("22", string.Format("SboObjectType.{0}", (int)SboObjectType.PurchaseOrder), this.Parent.ScreenLocalizer);
            m_docTypeComboBox.ValidValues.AddLocalizedDescription("15", string.Format("SboObjectType.{0}", (int)SboObjectType.SalesDelivery), this.Parent.ScreenLocalizer);
            // This entry uses a text value and a separate localization prefix instead of an object
            // type number.
            m_docTypeComboBox.ValidValues.AddLocalizedDescription("TORDENIA_PLHE", string.Format("TordeniaObjectType.{0}", "TORDENIA_PLHE"), this.Parent.ScreenLocalizer);

            m_okButton = Controls.Get<SboButton>(Definitions.OK_BUTTON_ID);
            m_okButton.Click += this.m_okButton_Click;
            // OK is the form's default button; its click handler saves only in Add mode.
            this.DefButton = Definitions.OK_BUTTON_ID;

            m_cancelButton = Controls.Get<SboButton>(Definitions.CANCEL_BUTTON_ID);
            m_cancelButton.Click += this.m_cancelButton_Click;

            m_itemsDataTable = DataTables.Get(Definitions.ITEMS_DATA_TABLE_ID);

            m_itemsMatrix = Controls.Get<SboMatrix>(Definitions.ITEMS_MATRIX_ID);
            m_itemsMatrix.LinkPressed += this.m_itemsMatrix_LinkPressed;
            m_itemsMatrix.LocalizationKey = "Logex.AddOn.TordeniaSerialNumberLinkToDocumentForm.MatrixItems";
            m_itemsMatrix.SelectionMode = SboMatrixSelectionMode.Auto;
            // The Validate handler copies serial number edits into the items table, which SaveData
            // reads.
            m_itemsMatrix.Validate += this.m_itemsMatrix_Validate;
            m_itemsMatrix.AffectsFormMode = true;

            m_itemsMatrixIndexColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_INDEX_COLUMN_ID);
            m_itemsMatrixItemCodeColumn = m_itemsMatrix.Columns.Get<SboMatrixLinkedButtonColumn>(Definitions.ITEMS_MATRIX_ITEM_CODE_COLUMN_ID);
            m_itemsMatrixItemNameColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_ITEM_NAME_COLUMN_ID);
            m_itemsMatrixItemBarcodeColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_ITEM_BARCODE_COLUMN_ID);
            m_itemsMatrixInformation1Column = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_INFORMATION1_COLUMN_ID);
            m_itemsMatrixInformation2Column = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_INFORMATION2_COLUMN_ID);

            m_itemsMatrixSerialNumberColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_SERIAL_NUMBER_COLUMN_ID);
            m_itemsMatrixSerialNumberColumn.Editable = true;
            m_itemsMatrixBatchNumberColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_BATCH_NUMBER_COLUMN_ID);
            m_itemsMatrixBestBeforeDateColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_BEST_BEFORE_DATE_COLUMN_ID);

            m_itemsMatrixInternalKeyColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_INTERNALKEY_COLUMN_ID);
            // An empty title and zero width hide the key column while keeping it in the matrix, so
            // code can still read its cell values.
            m_itemsMatrixInternalKeyColumn.Title = "";
            m_itemsMatrixInternalKeyColumn.Width = 0;

            m_itemsMatrixSerialKeyColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.ITEMS_MATRIX_SERIAL_KEY_COLUMN_ID);
            m_itemsMatrixSerialKeyColumn.Title = "";
            m_itemsMatrixSerialKeyColumn.Width = 0;

            // Items table layout. Names must equal the ITEMS_DATA_TABLE_* constants.
            // OriginalSerialNumber, SAPSerialNumber, IS_CHANGED, SerialKey and the Base columns
            // are never bound to the matrix and live only in the table.
            m_itemsDataTable.Columns.Add("BaseDocNum", SboDataTableColumnType.Integer);
            m_itemsDataTable.Columns.Add("BaseEntry", SboDataTableColumnType.Integer);
            m_itemsDataTable.Columns.Add("BaseLine", SboDataTableColumnType.Integer);
            m_itemsDataTable.Columns.Add("BaseType", SboDataTableColumnType.AlphaNumeric);
            m_itemsDataTable.Columns.Add("BatchNumber", SboDataTableColumnType.AlphaNumeric);
            m_itemsDataTable.Columns.Add("InternalBatchNumber", SboDataTableColumnType.AlphaNumeric);
            m_itemsDataTable.Columns.Add("BestBeforeDate", SboDataTableColumnType.Date);
            m_itemsDataTable.Columns.Add("InternalKey", SboDataTableColumnType.Integer);
            m_itemsDataTable.Columns.Add("ItemCode", SboDataTableColumnType.AlphaNumeric);
            m_itemsDataTable.Columns.Add("CodeBars", SboDataTableColumnType.AlphaNumeric);
            m_itemsDataTable.Columns.Add("ItemDescription", SboDataTableColumnType.AlphaNumeric);
            m_itemsDataTable.Columns.Add("SerialKey", SboDataTableColumnType.Integer);
            m_itemsDataTable.Columns.Add("SerialNumber", SboDataTableColumnType.AlphaNumeric);
            m_itemsDataTable.Columns.Add("Index", SboDataTableColumnType.Integer);
            m_itemsDataTable.Columns.Add("IS_CHANGED", SboDataTableColumnType.AlphaNumeric);
            m_itemsDataTable.Columns.Add("SAPSerialNumber", SboDataTableColumnType.AlphaNumeric);
            m_itemsDataTable.Columns.Add("OriginalSerialNumber", SboDataTableColumnType.AlphaNumeric);
            m_itemsDataTable.Columns.Add("Information1", SboDataTableColumnType.AlphaNumeric);
            m_itemsDataTable.Columns.Add("Information2", SboDataTableColumnType.AlphaNumeric);
            
            // The serial table gets the columns the serial matrix binds in RefreshFormData; its
            // rows come from the query in LoadAvailableSerialNumbers.
            m_serialDataTable = DataTables.Get(Definitions.SERIAL_DATA_TABLE_ID);
            
            m_serialMatrix = Controls.Get<SboMatrix>(Definitions.SERIAL_MATRIX_ID);
            m_serialMatrix.LocalizationKey = "Logex.AddOn.TordeniaSerialNumberLinkToDocumentForm.MatrixSerial";
            m_serialMatrix.SelectionMode = SboMatrixSelectionMode.Auto;
            m_serialMatrix.AffectsFormMode = false;

            // Height is taken here, before any resize, so OnResize can restore it.
            this.m_matrixHeight = this.m_serialMatrix.Height;

            m_serialMatrixItemCodeColumn = m_serialMatrix.Columns.Get<SboMatrixLinkedButtonColumn>(Definitions.SERIAL_MATRIX_ITEM_CODE_COLUMN_ID);
            m_serialMatrixItemNameColumn = m_serialMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.SERIAL_MATRIX_ITEM_NAME_COLUMN_ID);
            m_serialMatrixItemBarcodeColumn = m_serialMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.SERIAL_MATRIX_ITEM_BARCODE_COLUMN_ID);
            m_serialMatrixInformation1Column = m_serialMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.SERIAL_MATRIX_INFORMATION1_COLUMN_ID);
            m_serialMatrixInformation2Column = m_serialMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.SERIAL_MATRIX_INFORMATION2_COLUMN_ID);

            m_serialMatrixSerialNumberColumn = m_serialMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.SERIAL_MATRIX_SERIAL_NUMBER_COLUMN_ID);
            m_serialMatrixBatchNumberColumn = m_serialMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.SERIAL_MATRIX_BATCH_NUMBER_COLUMN_ID);
            m_serialMatrixBestBeforeDateColumn = m_serialMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.SERIAL_MATRIX_BEST_BEFORE_DATE_COLUMN_ID);

            m_serialMatrixSerialKeyColumn = m_serialMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.SERIAL_MATRIX_SERIAL_KEY_COLUMN_ID);
            // Hidden serial key column; the down button parses its cell to get the key to link.
            m_serialMatrixSerialKeyColumn.Title = "";
            m_serialMatrixSerialKeyColumn.Width = 0;

            m_serialDataTable.Columns.Add("BatchNumber", SboDataTableColumnType.AlphaNumeric);
            m_serialDataTable.Columns.Add("InternalBatchNumber", SboDataTableColumnType.AlphaNumeric);
            m_serialDataTable.Columns.Add("BestBeforeDate", SboDataTableColumnType.Date);
            m_serialDataTable.Columns.Add("ItemCode", SboDataTableColumnType.AlphaNumeric);
            m_serialDataTable.Columns.Add("CodeBars", SboDataTableColumnType.AlphaNumeric);
            m_serialDataTable.Columns.Add("ItemName", SboDataTableColumnType.AlphaNumeric);
            m_serialDataTable.Columns.Add("SerialKey", SboDataTableColumnType.Integer);
            m_serialDataTable.Columns.Add("SerialNumber", SboDataTableColumnType.AlphaNumeric);
            m_serialDataTable.Columns.Add("Index", SboDataTableColumnType.Integer);
            m_serialDataTable.Columns.Add("Information1", SboDataTableColumnType.AlphaNumeric);
            m_serialDataTable.Columns.Add("Information2", SboDataTableColumnType.AlphaNumeric);

            // Data loads only after every control, column and event is in place, because
            // LoadFormData and RefreshFormData use them; the properties it reads need their values
            // by this point.
            this.LoadFormData();

            this.DisableMenu("1281"); //Find
            this.DisableMenu("1282"); //Add

        }

        /// <summary>
        /// Handles the Click event of the m_btnImport control for PDA screen.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SboButtonEventArgs"/> instance containing the event data.</param>
        void m_btnImport_Click(object sender, SboButtonEventArgs e)
        {
            // The import runs on its own thread, so the click handler returns at once while the
            // file browser is open; the reload and status message then come from that thread.
            System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(this.ImportTest));
            // Apartment state can only be set before Start, so it is set here as single-threaded.
            t.SetApartmentState(System.Threading.ApartmentState.STA);
            t.Start();
        }

        /// <summary>
        /// Imports serial numbers from a selected file.
        /// </summary>
        public void ImportTest()
        {
            // Any exception is logged and shown in the status bar, because this method runs on its
            // own thread where no caller would handle it.
            try
            {
                using (var conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    var serialNumbersProvider = new TordeniaSerialNumberProvider(conn);
                    // The offered file extension depends on m_objectType, so a prior load must
                    // have set it.
                    TordeniaFileBrowserForm frmBrowser = new TordeniaFileBrowserForm(serialNumbersProvider.GetImportFileExtension(this.m_objectType));
                    frmBrowser.ShowDialog();

                    // An empty file name means no file was chosen; nothing is imported.
                    if (!String.IsNullOrEmpty(frmBrowser.FileName))
                    {
                        // Import targets the current document entry and line. Only a true result
                        // reloads the form and shows success; a false result leaves the form as it
                        // is with no message.
                        if (serialNumbersProvider.ImportSerialNumbers(frmBrowser.FileName, m_objectType, m_docEntry, m_lineNum))
                        {
                            this.LoadFormData();
                            this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.TordeniaSerialNumberLinkToDocumentForm.ImportSuccessful", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Success);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Error(ex.Message, ex);
                this.Parent.SetStatusBarMessage(ExceptionHelper.Format(ex, CultureInfo.InvariantCulture), SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
        }

        /// <summary>
        /// Handles the event of add serial numbers to document
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SboButtonEventArgs"/> instance containing the event data.</param>
        private void m_btnDown_Click(object sender, SboButtonEventArgs e)
        {
            // Linking is possible only when the last load found no open pick list proposals for
            // this sales order line.
            if (m_allowToLink)
            {
                // All new links share one transaction scope completed after the loop; if any row
                // throws, the scope is disposed without Complete and none of the links is
                // committed.
                using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (var data = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                    {
                        // GetNextSelectedMatrixRow returns a negative value when no further row is
                        // selected; a negative first result means nothing is selected, so the
                        // handler returns before writing anything and skips the reload.
                        int selectedRow = m_serialMatrix.GetNextSelectedMatrixRow(0);
                        if (selectedRow < 0)
                        {
                            return;
                        }
                        // Selected rows are counted before any record is written so the limit can
                        // be checked first. Example: with three free slots, selecting four rows
                        // shows the error message and adds nothing.
                        int selectedCount = 0;
                        while (selectedRow >= 0)
                        {
                            selectedCount++;
                            selectedRow = this.m_serialMatrix.GetNextSelectedMatrixRow(selectedRow);
                        }

                        if (selectedCount > m_numberOfFreeSerialLinks)
                        {
                            this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.TordeniaSerialNumberLinkToDocumentForm.MoreSerialNumbersSelectedThanWhatIsOpenOnDocument", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                            return;
                        }

                        var serialNumberLinkToDocumentProvider = new TordeniaSerialNumberLinkToDocumentProvider(data);

                        selectedRow = m_serialMatrix.GetNextSelectedMatrixRow(0);
                        while (selectedRow >= 0)
                        {
                            // Serial key comes from the hidden column of the serial matrix, parsed
                            // with the database culture; a non-numeric cell throws out of the
                            // handler.
                            int batchKey = Int32.Parse(m_serialMatrix.GetCell<SboMatrixEditTextCell>(Definitions.SERIAL_MATRIX_SERIAL_KEY_COLUMN_ID, selectedRow).Value, NumberStyles.Integer, data.DbCultureInfo);
                            
                            // Each link ties the serial key to the current document entry, line
                            // and object type; the entity is disposed after AddBO.
                            using (var entity = serialNumberLinkToDocumentProvider.GetNewBO())
                            {
                                entity.BaseEntry = m_docEntry;
                                entity.BaseLine = m_lineNum;
                                entity.BaseType = m_objectType;
                                entity.SerialKey = batchKey;
                                serialNumberLinkToDocumentProvider.AddBO(entity);

                            }
                            selectedRow = this.m_serialMatrix.GetNextSelectedMatrixRow(selectedRow);
                        }
                    }
                    transactionScope.Complete();
                }
                // Reloading after the commit refreshes both matrices and recounts the free slots.
                this.LoadFormData();
            }
        }

        /// <summary>
        /// Handles the event of remove internal keys from document
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SboButtonEventArgs"/> instance containing the event data.</param>
        private void m_btnUp_Click(object sender, SboButtonEventArgs e)
        {
            if (m_allowToLink)
            {
                using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (var data = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                    {
                        int selectedRow = m_itemsMatrix.GetNextSelectedMatrixRow(0);
                        if (selectedRow < 0)
                        {
                            return;
                        }

                        var serialNumberLinkToDocumentProvider = new TordeniaSerialNumberLinkToDocumentProvider(data);

                        selectedRow = m_itemsMatrix.GetNextSelectedMatrixRow(0);
                        while (selectedRow >= 0)
                        {
                            // Reads the hidden InternalKey cell, the key of the link record behind
                            // the row, and deletes that record.
                            int linkKey = Int32.Parse(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.ITEMS_MATRIX_INTERNALKEY_COLUMN_ID, selectedRow).Value, NumberStyles.Integer, data.DbCultureInfo);

                            using (var entity = serialNumberLinkToDocumentProvider.GetBO(linkKey))
                            {
                                serialNumberLinkToDocumentProvider.DeleteBO(entity);
                            }
                            selectedRow = this.m_itemsMatrix.GetNextSelectedMatrixRow(selectedRow);
                        }
                    }
                    // The deletions commit together, only after every selected row has been
                    // processed.
                    transactionScope.Complete();
                }
                this.LoadFormData();
            }
        }

        /// <summary>
        /// Handles the LinkPressed event of the m_itemsMatrix control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SboLinkPressedEventArgs"/> instance containing the event data.</param>
        private void m_itemsMatrix_LinkPressed(object sender, SboLinkPressedEventArgs e)
        {
        }

        /// <summary>
        /// Keeps the items table in step with edits in the serial number column, because SaveData
        /// reads the table, not the matrix. Matrix rows are 1-based and table rows 0-based, so
        /// matrix row 3 maps to table row 2.
        /// </summary>
        private void m_itemsMatrix_Validate(object sender, SboMatrixEventArgs e)
        {
            if (e.ColumnID == Definitions.ITEMS_MATRIX_SERIAL_NUMBER_COLUMN_ID)
            {
                if (e.BeforeAction)
                {
                    // Before validation the row is flagged as changed.
                    m_itemsDataTable.SetValue(Definitions.ITEMS_DATA_TABLE_IS_CHANGED_COLUMN_ID, (e.Row - 1), "Y");
                }
                else
                {

                    // After validation the edited cell value is copied into the SerialNumber
                    // column of the same table row.
                    m_itemsDataTable.SetValue(Definitions.ITEMS_DATA_TABLE_SERIAL_NUMBER_COLUMN_ID, (e.Row - 1), m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.ITEMS_MATRIX_SERIAL_NUMBER_COLUMN_ID, e.Row).Value);
                }
            }
        }

        /// <summary>
        /// Handles the ok button event - Saves the serial number links of the document
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SboButtonEventArgs"/> instance containing the event data.</param>
        private void m_okButton_Click(object sender, SboButtonEventArgs e)
        {
            // Saving happens only in Add mode; in any other mode this handler does nothing.
            if (this.FormMode == SboFormMode.Add)
            {
                // Focus moves to the OK button before saving; SaveData also copies the active
                // row's serial cell into the table itself.
                this.ActiveControl = m_okButton;

                this.SaveData();

                // Reloading shows the new and updated link keys in the rows.
                this.LoadFormData();
            }
        }

        /// <summary>
        /// Handles the cancel button event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SboButtonEventArgs"/> instance containing the event data.</param>
        private void m_cancelButton_Click(object sender, SboButtonEventArgs e)
        {
        }
        #endregion
        
        #region Help Functions
        /// <summary>
        /// Loads the data of the documents
        /// <remarks>The query is based on the selected object type</remarks>
        /// </summary>
        private void LoadFormData()
        {
            // Rebuilds both tables from the database and rebinds the matrices. Any exception is
            // logged and its message shown in the status bar, and the method returns without
            // refreshing the matrices.
            try
            {
                // The items table is emptied before the type switch, so for an unsupported base
                // type it stays empty.
                m_itemsDataTable.Rows.Clear();
            
                using (var conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    var serialNumbersProvider = new TordeniaSerialNumberProvider(conn);
                    // Each supported base type sets m_objectType to its object type number as
                    // invariant text and loads the slots of the document line.
                    switch (m_baseType)
                    {
                        case TordeniaSerialNumberFormBaseTypes.SalesDelivery:
                            m_objectType = ((int)SboObjectType.SalesDelivery).ToString(CultureInfo.InvariantCulture);
                            LoadForSAPDocument(m_objectType, conn);
                            break;
                        case TordeniaSerialNumberFormBaseTypes.PurchaseDelivery:
                            m_objectType = ((int)SboObjectType.PurchaseDelivery).ToString(CultureInfo.InvariantCulture);
                            LoadForSAPDocument(m_objectType, conn);
                            break;
                        case TordeniaSerialNumberFormBaseTypes.SalesOrder:
                            m_objectType = ((int)SboObjectType.SalesOrder).ToString(CultureInfo.InvariantCulture);
                            LoadForSAPDocument(m_objectType, conn);
                            break;
                        case TordeniaSerialNumberFormBaseTypes.SalesReturn:
                            m_objectType = ((int)SboObjectType.SalesReturn).ToString(CultureInfo.InvariantCulture);
                            LoadForSAPDocument(m_objectType, conn);
                            break;
                        // Any other base type returns here: import visibility, editability, combo
                        // selection, the serial table and the matrix binding are not updated.
                        default:
                            return;
                    }
                    
                    // The import button shows only where the provider can import for this object
                    // type.
                    this.m_btnImport.Visible = serialNumbersProvider.CanImportSerialNumber(m_objectType);
                    // Editability is applied after LoadForSAPDocument, which may have cleared
                    // m_allowChanges.
                    this.m_itemsMatrixSerialNumberColumn.Editable = m_allowChanges;
                    this.m_docTypeComboBox.SetSelection(m_objectType);
                }

                // The serial table is cleared for every supported type but refilled only for sales
                // orders, so for the others the serial matrix ends up empty and m_allowToLink is
                // not touched.
                m_serialDataTable.Rows.Clear();
                using (var conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    switch (m_baseType)
                    {
                        case TordeniaSerialNumberFormBaseTypes.SalesOrder:
                            m_objectType = ((int)SboObjectType.SalesOrder).ToString(CultureInfo.InvariantCulture);
                            LoadAvailableSerialNumbers(conn);
                            break;
                    }
                }
                // Binding and matrix loading come last, after both tables hold their rows.
                this.RefreshFormData();
                

            }
            catch (Exception ex)
            {
                s_log.Error(ex.Message, ex);
                this.Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
        }
        
        /// <summary>
        /// Builds one items table row per serial slot of the document line. Quantities come from
        /// the split user fields or the line quantity, existing links fill slots in order, and each
        /// slot left open raises m_numberOfFreeSerialLinks. Only items flagged for serial numbers
        /// produce rows.
        /// </summary>
        private void LoadForSAPDocument(string objectType, TordeniaDbConnection conn)
        {
            TordeniaDictionary<string, TordeniaItemInfo> itemInfoDictionary;
            // The count restarts on every load, so it covers only the current document line.
            this.m_numberOfFreeSerialLinks = 0;

            string query = null;
            // Picks the line and header tables for the object type; codes other than 20, 17 and 16
            // all read the delivery tables.
            switch (objectType)
            {
                case "20": // OPDN,PDN1
                    query = SboCommands.GetDocumentLineInfo(m_docEntry, "PDN1", "OPDN", m_lineNum, conn.DbCultureInfo);
                    break;
                case "17": // ORDR,RDR1
                    query = SboCommands.GetDocumentLineInfo(m_docEntry, "RDR1", "ORDR", m_lineNum, conn.DbCultureInfo);
                    break;
                case "16": // ORDN,RDN1
                    query = SboCommands.GetDocumentLineInfo(m_docEntry, "RDN1", "ORDN", m_lineNum, conn.DbCultureInfo);
                    break;
                default: // DLN1, ODLN
                    query = SboCommands.GetDocumentLineInfo(m_docEntry, "DLN1", "ODLN", m_lineNum, conn.DbCultureInfo);
                    break;
            }

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, conn))
            {
                var provider = new TordeniaItemAllConnectionsProvider(conn);

                var itemCodeList = new List<string>();
                // First pass collects each distinct item code once, so item info is fetched in a
                // single call for all of them.
                while (!rs.EoF)
                {
                    var itemCode = rs.GetTypedValue<string>("ItemCode");
                    if (!itemCodeList.Contains(itemCode))
                    {
                        itemCodeList.Add(itemCode);
                    }
                    rs.MoveNext();
                }
                // Rewind so the second loop walks the same records again.
                rs.MoveFirst();

                itemInfoDictionary = provider.GetItemInfosInDictionary(itemCodeList);

                // All serial links of the document for this object type are read once into a
                // DataSet; they are matched to lines later.
                string queryGetSerialNumbers = SboCommands.GetQueryGetSerialNumbersLinkedToDocument(m_docEntry, objectType, conn.DbCultureInfo, conn.DbTool);
                DataSet dsSerial = default(DataSet);
                using (var rs1 = SboRecordsetHelper.RunQuery(s_log, queryGetSerialNumbers, conn))
                {
                    dsSerial = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, rs1);
                }
                // Matched link rows are removed from this copy, so each link fills exactly one
                // slot and the next slot of the same line gets the next link.
                DataSet dsClone = dsSerial.Copy();

                while (!rs.EoF)
                {
                    // Each record overwrites the field, so the last record's DocNum is shown.
                    this.m_docNumEditText.Value = rs.GetTypedValue<int>("DocNum").ToString();

                    string itemCode = rs.GetTypedValue<string>("ItemCode");
                    string itemName = rs.GetTypedValue<string>("Dscription");
                    string itemBarcode = rs.GetTypedValue<string>("CodeBars");
                    double docQuantity = rs.GetTypedValue<double>("Quantity");

                    // Items without either serial flag get no rows and add nothing to the free
                    // count.
                    if (itemInfoDictionary[itemCode].HasSerialNumber || itemInfoDictionary[itemCode].HasSAPSerialNumber)
                    {
                        // One item with SAP serial numbers or location tracking turns off editing
                        // of the serial column for the whole form.
                        if (itemInfoDictionary[itemCode].HasSAPSerialNumber || itemInfoDictionary[itemCode].TrackLocationSerialNumber)
                        {
                            this.m_allowChanges = false;
                        }
                        // The user fields hold '|'-separated lists read in parallel: part i of
                        // quantity, batch, internal batch and best before date belong together, so
                        // any list that is present needs a part for every quantity position.
                        string[] quantity = null;
                        if (!String.IsNullOrEmpty(rs.GetTypedValue<string>("U_TORDENIA_QUAN")))
                        {
                            quantity = rs.GetTypedValue<string>("U_TORDENIA_QUAN").Split('|');
                        }
                        string[] batchNumber = null;
                        if (!String.IsNullOrEmpty(rs.GetTypedValue<string>("U_TORDENIA_BATC")))
                        {
                            batchNumber = rs.GetTypedValue<string>("U_TORDENIA_BATC").Split('|');
                        }
                        string[] internalBatchNumber = null;
                        if (!String.IsNullOrEmpty(rs.GetTypedValue<string>("U_TORDENIA_BAT2")))
                        {
                            internalBatchNumber = rs.GetTypedValue<string>("U_TORDENIA_BAT2").Split('|');
                        }
                        string[] bestBeforeDate = null;
                        if (!String.IsNullOrEmpty(rs.GetTypedValue<string>("U_TORDENIA_BBDT")))
                        {
                            bestBeforeDate = rs.GetTypedValue<string>("U_TORDENIA_BBDT").Split('|');
                        }
                        // Without a split quantity, the line quantity formatted with the database
                        // culture becomes a single position.
                        if (quantity == null)
                        {
                            quantity = docQuantity.ToString(conn.DbCultureInfo).Split('|');
                        }
                        for (int i = 0; i < quantity.Length; i++)
                        {
                            // Each part of the split quantity is the number of serial slots for
                            // one batch position. Index i also picks that position's batch,
                            // internal batch and best before date. For example, U_TORDENIA_QUAN "2|1"
                            // with U_TORDENIA_BATC "A|B" gives three slots: two with batch A and one
                            // with batch B. Every part must be a whole number, or Convert.ToInt32
                            // throws and LoadFormData reports the error.
                            var count = Convert.ToInt32(quantity[i]);
                            for (int j = 0; j < count; j++)
                            {
                                // The row is added first and then addressed by the last index,
                                // which is its position in the table.
                                m_itemsDataTable.Rows.Add();
                                var rowIndex = m_itemsDataTable.Rows.Count - 1;
                                // Index is the 1-based row number shown in the matrix: the first
                                // slot gets 1, the fifth gets 5.
                                m_itemsDataTable.Rows[rowIndex][Definitions.ITEMS_DATA_TABLE_INDEX_COLUMN_ID] = rowIndex + 1;
                                m_itemsDataTable.Rows[rowIndex][Definitions.ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID] = itemCode;
                                if (!String.IsNullOrEmpty(itemBarcode))
                                    m_itemsDataTable.Rows[rowIndex][Definitions.ITEMS_DATA_TABLE_ITEM_BARCODE_COLUMN_ID] = itemBarcode;
                                m_itemsDataTable.Rows[rowIndex][Definitions.ITEMS_DATA_TABLE_ITEM_NAME_COLUMN_ID] = itemName;
                                // Rows start as unchanged; the Validate handler and SaveData set
                                // "Y".
                                m_itemsDataTable.Rows[rowIndex][Definitions.ITEMS_DATA_TABLE_IS_CHANGED_COLUMN_ID] = "N";
                                // Stores the item's SAP serial flag on each row as Y or N.
                                m_itemsDataTable.Rows[rowIndex][Definitions.ITEMS_DATA_TABLE_SAP_SERIAL_NUMBER_COLUMN_ID] = itemInfoDictionary[itemCode].HasSAPSerialNumber ? "Y" : "N";

                                // Looks for an unused link of this document line, keyed by the
                                // record's LineNum rather than m_lineNum.
                                DataRow dr = GetSerialNumberRow(dsClone, m_docEntry, rs.GetTypedValue<int>("LineNum"));

                                if (dr != null)
                                {
                                    // SerialNumber and OriginalSerialNumber both get the linked
                                    // value; only SerialNumber is bound to the matrix and changed
                                    // by edits.
                                    m_itemsDataTable.Rows[rowIndex][Definitions.ITEMS_DATA_TABLE_SERIAL_NUMBER_COLUMN_ID] = dr["SerialNumber"];
                                    m_itemsDataTable.Rows[rowIndex][Definitions.ITEMS_DATA_TABLE_ORIGINAL_SERIAL_NUMBER_COLUMN_ID] = dr["SerialNumber"];
                                    m_itemsDataTable.Rows[rowIndex][Definitions.ITEMS_DATA_TABLE_SERIAL_KEY_COLUMN_ID] = dr["SerialKey"];
                                    // InternalKey is the link record's key: SaveData updates that
                                    // record instead of adding one, and the up button deletes it.
                                    m_itemsDataTable.Rows[rowIndex][Definitions.ITEMS_DATA_TABLE_INTERNAL_KEY_COLUMN_ID] = dr["InternalKey"];
                                    // Batch and information fields are copied only when the link
                                    // holds text, so the table cell stays empty otherwise.
                                    if (!String.IsNullOrEmpty(dr["BatchNumber"] as String))
                                    {
                                        m_itemsDataTable.Rows[rowIndex][Definitions.ITEMS_DATA_TABLE_BATCH_NUMBER_COLUMN_ID] = dr["BatchNumber"];
                                    }
                                    if (!String.IsNullOrEmpty(dr["InternalBatchNumber"] as String))
                                    {
                                        m_itemsDataTable.Rows[rowIndex][Definitions.ITEMS_DATA_TABLE_BATCH_NUMBER2_COLUMN_ID] = dr["InternalBatchNumber"];
                                    }
                                    // The best before date is copied only when the field holds a
                                    // DateTime, so a database null is skipped.
                                    if (dr["BestBeforeDate"] is DateTime)
                                    {
                                        m_itemsDataTable.Rows[rowIndex][Definitions.ITEMS_DATA_TABLE_BEST_BEFORE_DATE_COLUMN_ID] = dr["BestBeforeDate"];
                                    }
                                    if (!String.IsNullOrEmpty(dr["Information1"] as String))
                                    {
                                        m_itemsDataTable.Rows[rowIndex][Definitions.ITEMS_DATA_TABLE_SERIAL_INFORMATION1_COLUMN_ID] = dr["Information1"];
                                    }
                                    if (!String.IsNullOrEmpty(dr["Information2"] as String))
                                    {
                                        m_itemsDataTable.Rows[rowIndex][Definitions.ITEMS_DATA_TABLE_SERIAL_INFORMATION2_COLUMN_ID] = dr["Information2"];
                                    }

                                    // Remove plus AcceptChanges takes the matched row out of the
                                    // copy, so GetSerialNumberRow cannot return it again. Example:
                                    // a line with quantity 3 and two links fills slots 1 and 2 and
                                    // leaves slot 3 open.
                                    dsClone.Tables[0].Rows.Remove(dr);
                                    dsClone.AcceptChanges();
                                }
                                else
                                {
                                    // An open slot takes batch, internal batch and best before
                                    // date from part i of the split user fields, when those lists
                                    // exist.
                                    if (batchNumber != null)
                                        m_itemsDataTable.Rows[rowIndex]["BatchNumber"] = batchNumber[i];
                                    if (internalBatchNumber != null)
                                        m_itemsDataTable.Rows[rowIndex]["InternalBatchNumber"] = internalBatchNumber[i];
                                    if (bestBeforeDate != null && !String.IsNullOrEmpty(bestBeforeDate[i]))
                                        m_itemsDataTable.Rows[rowIndex]["BestBeforeDate"] = DateTime.ParseExact(bestBeforeDate[i], "yyyyMMdd", null);

                                    // Each open slot counts toward the limit the down button
                                    // checks.
                                    this.m_numberOfFreeSerialLinks++;
                                }
                            }
                        }
                    }

                    rs.MoveNext();
                }
            }
        }
        
        /// <summary>
        /// Fills the serial table with serial numbers that can be linked, unless the sales document
        /// line has open pick list proposals; in that case linking is disabled and the table stays
        /// empty.
        /// </summary>
        private void LoadAvailableSerialNumbers(TordeniaDbConnection conn)
        {
            //Add condition here, because in some cases, there can be an order/pick list for part or whole of the received item
            string query1 = SboCommands.GetAllOpenPickListProposalEntriesFromSalesDocument(m_objectType, m_docEntry, m_lineNum, conn.DbCultureInfo);
            // Linking counts as allowed until the check below finds a proposal entry.
            this.m_allowToLink = true;

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query1, conn))
            {
                // A single returned row is enough to block linking.
                if (!rs.EoF)
                {
                    this.m_allowToLink = false;
                }
            }
            if (m_allowToLink)
            {
                // A second default connection is opened only to supply the culture for building
                // the query; the query itself runs through the form's data table after this
                // connection is closed.
                using (var conn1 = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    // The warehouse is passed only when the item tracks serial numbers by
                    // location, null otherwise. m_itemInfo comes from the ItemCode setter, so
                    // ItemCode must be assigned before a sales order load.
                    query1 = SboCommands.GetAvailableSerialNumbersForSales(m_itemCode, m_itemInfo.TrackLocationSerialNumber ? m_sboWhsCode : null, null, m_objectType, m_docEntry, m_lineNum, conn1.DbCultureInfo);
                }
                // ExecuteQuery fills the serial table directly from the query text.
                this.m_serialDataTable.ExecuteQuery(query1);
            }
        }

        /// <summary>
        /// Returns the first row of the first table whose BaseEntry and BaseLine equal the given
        /// values, or null when the DataSet is null, has no table or no rows, or nothing matches.
        /// The table needs BaseEntry and BaseLine columns for the filter to work.
        /// </summary>
        private DataRow GetSerialNumberRow(DataSet dsSerial, int docEntry, int lineNum)
        {
            if (dsSerial != null && dsSerial.Tables.Count > 0 && dsSerial.Tables[0].Rows.Count > 0)
            {
                // Filter example: docEntry 120 and lineNum 2 give "BaseEntry = 120 AND BaseLine =
                // 2".
                DataRow[] dr = dsSerial.Tables[0].Select(string.Format("{0} = {1} AND {2} = {3}", "BaseEntry", docEntry, "BaseLine", lineNum));
                if (dr.Length > 0)
                {
                    return dr[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the company info.
        /// </summary>
        private TordeniaOseCompanyInfo GetCompanyInfo()
        {
            if (this.m_companyInfo == null)
            {
                var oseCompanyProvider = new TordeniaOseCompanyProvider(this.Parent.SboConnection);
                m_companyInfo = oseCompanyProvider.GetCompanyInfo();
            }
            return m_companyInfo;
        }

        /// <summary>
        /// Save data
        /// </summary>
        private void SaveData()
        {
            // ActiveRow is 1-based and 0 means no active row. The active row's serial cell is
            // copied into the table and flagged, covering an edit the Validate handler has not yet
            // stored.
            if (this.m_itemsMatrix.ActiveRow > 0)
            {
                m_itemsDataTable.Rows[this.m_itemsMatrix.ActiveRow - 1][Definitions.ITEMS_DATA_TABLE_IS_CHANGED_COLUMN_ID] = "Y";
                m_itemsDataTable.Rows[this.m_itemsMatrix.ActiveRow - 1][Definitions.ITEMS_DATA_TABLE_SERIAL_NUMBER_COLUMN_ID] = m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.ITEMS_MATRIX_SERIAL_NUMBER_COLUMN_ID, this.m_itemsMatrix.ActiveRow).Value;
            }
            // All updates and inserts share one transaction; nothing commits unless every row
            // succeeds.
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var data = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    var serialNumbersProvider = new TordeniaSerialNumberProvider(data);
                    var serialNumberLinkToDocumentProvider = new TordeniaSerialNumberLinkToDocumentProvider(data);
                    var itemTransactionalInfoProvider = new TordeniaItemTransactionalInfoProviderBase(data);
                    // Every row is processed, whatever its IS_CHANGED value.
                    foreach (SboDataTableRow docRow in m_itemsDataTable.Rows)
                    {
                        int? internalKey = Foundation.Data.Convertor.ConvertToInt32Nullable(docRow[Definitions.ITEMS_DATA_TABLE_INTERNAL_KEY_COLUMN_ID]);
                        string itemCode = Convert.ToString(docRow[Definitions.ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID]);
                        string serialNumber = Convert.ToString(docRow[Definitions.ITEMS_DATA_TABLE_SERIAL_NUMBER_COLUMN_ID]);
                        string batchNumber = Convert.ToString(docRow[Definitions.ITEMS_DATA_TABLE_BATCH_NUMBER_COLUMN_ID]);
                        string internalBatchNumber = Convert.ToString(docRow[Definitions.ITEMS_DATA_TABLE_BATCH_NUMBER2_COLUMN_ID]);
                        DateTime? bestBeforeDate = Foundation.Data.Convertor.ConvertToDateTimeNullable(docRow[Definitions.ITEMS_DATA_TABLE_BEST_BEFORE_DATE_COLUMN_ID]);
                        int? serKey = Foundation.Data.Convertor.ConvertToInt32Nullable(docRow[Definitions.ITEMS_DATA_TABLE_SERIAL_KEY_COLUMN_ID]);
                        int baseLine = Foundation.Data.Convertor.ConvertToInt32(docRow[Definitions.ITEMS_DATA_TABLE_BASELINE_COLUMN_ID]);

                        // Resolves a key for the batch, internal batch and best before date
                        // combination, creating it when needed, then a serial number key for the
                        // serial under that key.
                        int? statusKey = itemTransactionalInfoProvider.GetCreateItemTransactionalInfoKey(itemCode, batchNumber, internalBatchNumber, bestBeforeDate, null);
                        int serialKey = serialNumbersProvider.GetCreateSerialNumberKey(itemCode, serialNumber, statusKey, false, null);

                        // A positive InternalKey means the slot already has a link record.
                        if (internalKey != null && internalKey > 0)
                        {

                            // The link is updated only when the row had no serial key or the
                            // resolved key differs. Example: a link with SerialKey 900 whose
                            // serial now resolves to 901 is updated to 901; if it still resolves
                            // to 900, nothing is written.
                            if (!serKey.HasValue || (serialKey != serKey.Value))
                            {
                                using (var entity = serialNumberLinkToDocumentProvider.GetBO(internalKey.Value))
                                {
                                    entity.SerialKey = serialKey;
                                    serialNumberLinkToDocumentProvider.UpdateBO(entity, false, false);
                                }
                            }
                        }
                        else
                        {
                            // A slot without a link gets a new link record for the document entry,
                            // the row's BaseLine and m_objectType.
                            using (var entity = serialNumberLinkToDocumentProvider.GetNewBO())
                            {
                                entity.BaseEntry = m_docEntry;
                                entity.BaseLine = baseLine;
                                entity.BaseType = m_objectType;
                                entity.SerialKey = serialKey;
                                serialNumberLinkToDocumentProvider.AddBO(entity);
                            }
                        }
                    }
                }
                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Refreshes the form data.
        /// </summary>
        private void RefreshFormData()
        {
            // Binds each visible items column to its table column, then loads the matrix from the
            // table; binding is repeated on every load.
            m_itemsMatrixItemCodeColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_ITEM_CODE_COLUMN_ID);
            m_itemsMatrixItemNameColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_ITEM_NAME_COLUMN_ID);
            m_itemsMatrixSerialNumberColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_SERIAL_NUMBER_COLUMN_ID);
            m_itemsMatrixBatchNumberColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_BATCH_NUMBER_COLUMN_ID);
            m_itemsMatrixBestBeforeDateColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_BEST_BEFORE_DATE_COLUMN_ID);
            m_itemsMatrixInternalKeyColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_INTERNAL_KEY_COLUMN_ID);
            m_itemsMatrixIndexColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_INDEX_COLUMN_ID);
            m_itemsMatrixItemBarcodeColumn.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_ITEM_BARCODE_COLUMN_ID);
            m_itemsMatrixInformation1Column.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_SERIAL_INFORMATION1_COLUMN_ID);
            m_itemsMatrixInformation2Column.BindDataTable(Definitions.ITEMS_DATA_TABLE_ID, Definitions.ITEMS_DATA_TABLE_SERIAL_INFORMATION2_COLUMN_ID);
            this.m_itemsMatrix.LoadFromDataSource();

            // The serial matrix is bound the same way; its index column is not bound.
            m_serialMatrixItemCodeColumn.BindDataTable(Definitions.SERIAL_DATA_TABLE_ID, Definitions.SERIAL_DATA_TABLE_ITEM_CODE_COLUMN_ID);
            m_serialMatrixItemNameColumn.BindDataTable(Definitions.SERIAL_DATA_TABLE_ID, Definitions.SERIAL_DATA_TABLE_ITEM_NAME_COLUMN_ID);
            m_serialMatrixSerialNumberColumn.BindDataTable(Definitions.SERIAL_DATA_TABLE_ID, Definitions.SERIAL_DATA_TABLE_SERIAL_NUMBER_COLUMN_ID);
            m_serialMatrixBatchNumberColumn.BindDataTable(Definitions.SERIAL_DATA_TABLE_ID, Definitions.SERIAL_DATA_TABLE_BATCH_NUMBER_COLUMN_ID);
            m_serialMatrixBestBeforeDateColumn.BindDataTable(Definitions.SERIAL_DATA_TABLE_ID, Definitions.SERIAL_DATA_TABLE_BEST_BEFORE_DATE_COLUMN_ID);
            m_serialMatrixSerialKeyColumn.BindDataTable(Definitions.SERIAL_DATA_TABLE_ID, Definitions.SERIAL_DATA_TABLE_SERIAL_KEY_COLUMN_ID);
            m_serialMatrixItemBarcodeColumn.BindDataTable(Definitions.SERIAL_DATA_TABLE_ID, Definitions.SERIAL_DATA_TABLE_ITEM_BARCODE_COLUMN_ID);
            m_serialMatrixInformation1Column.BindDataTable(Definitions.SERIAL_DATA_TABLE_ID, Definitions.SERIAL_DATA_TABLE_SERIAL_INFORMATION1_COLUMN_ID);
            m_serialMatrixInformation2Column.BindDataTable(Definitions.SERIAL_DATA_TABLE_ID, Definitions.SERIAL_DATA_TABLE_SERIAL_INFORMATION2_COLUMN_ID);
            this.m_serialMatrix.LoadFromDataSource();
        }
        #endregion

        /// <summary>
        /// After the base handling, the serial matrix takes the items matrix's width while its
        /// height stays at the value recorded in Initialize.
        /// </summary>
        protected override void OnResize()
        {
            base.OnResize();

            this.m_serialMatrix.Size = new Size(m_itemsMatrix.Size.Width, this.m_matrixHeight);
            
        }
    }
}
