/*
 * Shows the packaging quantities stored for one item transactional record and saves edits made to
 * them. A caller sets the write-only properties, then Initialize builds the header captions from
 * them and calls LoadFormData. LoadFormData runs a query into the form's data table and binds that
 * table to the grid. When OK is pressed, OnItemPressed walks the table rows inside one
 * transaction, inserting some rows and updating the quantity of the others, then clears and
 * reloads the table. SetColumns hides the key columns and leaves only the quantity editable; it
 * runs after each load and on every resize.
 */
using System;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Grid;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Loads the form layout from an embedded XML resource named here, together with the two string
    /// ids passed to the base form infrastructure.
    /// </summary>
    [SboFormAttribute(SboFormLoadType.XmlFile, "TORDENIA_0028", "TORDENIA_0029", SBOResourceFileName =
        "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaChangePackagingQuantityForm.srf")]
    public class TordeniaChangePackagingQuantityForm : SboForm
    {
        /// <summary>
        /// One logger shared by all instances and named after this form type; LoadFormData writes
        /// caught exceptions to it at debug level.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private SboGrid m_gridPackagingQuantity;
        private SboButton m_btnCancel;
        private SboDataTable m_packagingQuantityDataTable;
        private SboStaticText m_lblItemLabel;
        private SboStaticText m_lblItem;
        private SboStaticText m_lblBatchLabel;
        private SboStaticText m_lblBatch;

        
        private SboStaticText m_lblBatch2Label;
        private SboStaticText m_lblBatch2;
        private SboStaticText m_lblBestBeforeDateLabel;
        private SboStaticText m_lblBestBeforeDate;
        /// <summary>
        /// These values are set through the write-only properties below and read only in Initialize
        /// and LoadFormData, so they must be set before Initialize runs or the captions and the
        /// query use null or zero.
        /// </summary>
        private string m_itemCode;
        private string m_itemDescription;
        private string m_batchNumber;
        private string m_batchNumber2;
        /// <summary>
        /// Null means there is no best-before date, and Initialize then shows an empty caption
        /// instead of a formatted date.
        /// </summary>
        private DateTime? m_bestBeforeDate;
        /// <summary>
        /// Key of the transactional info record; it filters the query in LoadFormData and is stored
        /// on every row inserted in OnItemPressed.
        /// </summary>
        private int m_itriKey;

        /// <summary>
        /// Combined with ItemDescription in the item caption, so "A100" and "Carton" give "A100 -
        /// Carton".
        /// </summary>
        public string ItemCode
        {
            set { this.m_itemCode = value; }
        }

        public string ItemDescription
        {
            set { this.m_itemDescription = value; }
        }

        public string BatchNumber
        {
            set { this.m_batchNumber = value; }
        }
        public string BatchNumber2
        {
            set { this.m_batchNumber2 = value; }
        }
        public DateTime? BestBeforeDate
        {
            set { this.m_bestBeforeDate = value; }
        }
        public int ItriKey
        {
            set { this.m_itriKey = value; }
        }

        public TordeniaChangePackagingQuantityForm(
          SboAddOn parent,
          string formUID,
          SboForm parentForm)
          : base(parent, formUID, parentForm)
        {
        }

        public TordeniaChangePackagingQuantityForm(
          SboAddOn parent,
          SboForm parentForm = null)
          : base(parent, parentForm)
        {
        }

        /// <summary>
        /// Order matters here: the grid and data table fields are resolved before LoadFormData uses
        /// them, and the captions read fields the caller set beforehand.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            this.FormMode = SboFormMode.Add;
            this.m_gridPackagingQuantity = this.Controls.Get<SboGrid>(Definitions.GRID_ID);
            this.m_gridPackagingQuantity.LocalizationKey = "Logex.AddOn.ChangePackagingQuantityForm.Grid";
            this.m_packagingQuantityDataTable = this.DataTables.Get(Definitions.DATA_TABLE_PACKAGING_QUANTITY_ID);
            this.m_btnCancel = this.Controls.Get<SboButton>(Definitions.BTN_CANCEL_ID);
            this.m_btnCancel.Click += new EventHandler<SboButtonEventArgs>(m_btnCancelClick);
            this.m_btnCancel.Enabled = true;

            m_lblItem = this.Controls.Get<SboStaticText>(Definitions.ITEM_EDIT_TEXT_ID);
            m_lblItem.Caption = m_itemCode + " - " + m_itemDescription;
            m_lblItemLabel = this.Controls.Get<SboStaticText>(Definitions.ITEM_STATIC_TEXT_ID);
            m_lblItemLabel.LocalizationKey = "Logex.AddOn.ChangePackagingQuantityForm.Item";

            m_lblBatch = this.Controls.Get<SboStaticText>(Definitions.BATCH_EDIT_TEXT_ID);
            m_lblBatch.Caption = m_batchNumber;
            m_lblBatchLabel = this.Controls.Get<SboStaticText>(Definitions.BATCH_STATIC_TEXT_ID);
            m_lblBatchLabel.LocalizationKey = "Logex.AddOn.ChangePackagingQuantityForm.BatchNumber";

            m_lblBatch2 = this.Controls.Get<SboStaticText>(Definitions.BATCH2_EDIT_TEXT_ID);
            m_lblBatch2.Caption = m_batchNumber2;
            m_lblBatch2Label = this.Controls.Get<SboStaticText>(Definitions.BATCH2_STATIC_TEXT_ID);
            m_lblBatch2Label.LocalizationKey = "Logex.AddOn.ChangePackagingQuantityForm.BatchNumber2";

            m_lblBestBeforeDate = this.Controls.Get<SboStaticText>(Definitions.BESTBEFORE_EDIT_TEXT_ID);
            m_lblBestBeforeDate.Caption = m_bestBeforeDate == null ? ""  : ((DateTime)m_bestBeforeDate).ToString(DateTimeHelper.DateTimeFormat);
            m_lblBestBeforeDateLabel = this.Controls.Get<SboStaticText>(Definitions.BESTBEFORE_STATIC_TEXT_ID);
            m_lblBestBeforeDateLabel.LocalizationKey = "Logex.AddOn.ChangePackagingQuantityForm.BestBeforeDate";

            // Disables five menu entries by id for this form.
            this.DisableMenu("1290");
            this.DisableMenu("1289");
            this.DisableMenu("1288");
            this.DisableMenu("1291");
            this.DisableMenu("1293");

            // Fills the grid last, once every control it touches has been looked up.
            this.LoadFormData();
        }

        /// <summary>
        /// Column widths depend on the grid width, so they are recalculated each time the form is
        /// resized.
        /// </summary>
        protected override void OnResize()
        {
            base.OnResize();
            this.SetColumns();
        }

        protected override void OnItemPressed(string itemUID, bool beforeAction)
        {
            base.OnItemPressed(itemUID, beforeAction);
            // Acts only after the platform has processed the press, and only for the OK button;
            // every other item and the before-action pass do nothing here.
            if (!beforeAction && itemUID == Definitions.BTN_OK_ID)
            {
                // The transaction scope is opened before the connection so the connection's work
                // runs inside it; if any row throws, Complete is never reached and disposing the
                // scope rolls back every insert and update from this pass.
                using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                    {
                        var provider = new TordeniaItemTransactionalPackagingTypeProvider(connection);
                        for (int i = 0; i < this.m_packagingQuantityDataTable.Rows.Count; i++)
                        {
                            // Column 3 holds a flag read from the query: 1 means the row has no
                            // stored record yet and must be inserted, and any other value is
                            // treated as an existing record found by its internal key.
                            if (Convert.ToInt32(this.m_packagingQuantityDataTable.Rows[i][Definitions.GRID_COLUMN_INDEX_INTERNALKEY_ISNULL]) == 1)
                            {
                                using (var businessObject = provider.GetNewBO())
                                {
                                    // New records get the form's key, the row's packaging type
                                    // code and its quantity; only the quantity column is editable,
                                    // so the code comes from the query rather than user input.
                                    businessObject.ItemTransactionalInfoKey = this.m_itriKey;
                                    businessObject.PackagingTypeCode = Convert.ToString(this.m_packagingQuantityDataTable.Rows[i][Definitions.GRID_COLUMN_INDEX_PACKAGINGTYPECODE]);
                                    businessObject.Quantity = Convert.ToDouble(this.m_packagingQuantityDataTable.Rows[i][Definitions.GRID_COLUMN_INDEX_QUANTITY]);
                                    provider.AddBO(businessObject);
                                }
                            }
                            else
                            {
                                // Existing records are loaded by their internal key, and only
                                // their quantity is changed before the update.
                                using (var businessObject = provider.GetBO(Convert.ToInt32(this.m_packagingQuantityDataTable.Rows[i][Definitions.GRID_COLUMN_INDEX_INTERNALKEY])))
                                {
                                    businessObject.Quantity = Convert.ToDouble(this.m_packagingQuantityDataTable.Rows[i][Definitions.GRID_COLUMN_INDEX_QUANTITY]);
                                    provider.UpdateBO(businessObject, false, false);
                                }
                            }
                        }
                    }
                    transaction.Complete();
                }
                // Reloading after commit makes the grid show what is now stored, so rows just
                // inserted are read back through the query instead of being kept as edited.
                this.ClearFormData();
                this.LoadFormData();
            }
        }        
        private void m_btnCancelClick(object sender, SboButtonEventArgs e)
        {
        }                
        /// <summary>
        /// Runs the packaging quantity query for the current item and key into the data table and
        /// binds it to the grid; errors are logged and shown on the status bar instead of being
        /// thrown.
        /// </summary>
        private void LoadFormData()
        {
            try
            {
                using (var _dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                {
                    // The grid starts disabled and is re-enabled below only when the loaded data
                    // allows editing.
                    this.m_gridPackagingQuantity.Enabled = false;
                    string _queryPackagingQuantityLines = SboCommands.GetQueryGetPackagingQuantity(this.m_itriKey, this.m_itemCode, _dbConnection.DbCultureInfo, _dbConnection.DbTool);
                    this.m_packagingQuantityDataTable.ExecuteQuery(_queryPackagingQuantityLines);
                }
                if (this.m_gridPackagingQuantity != null)
                {
                    this.m_gridPackagingQuantity.DataTable(this.m_packagingQuantityDataTable);
                    // Editing is allowed only when at least one row exists and the first row has a
                    // packaging type code; an empty result or a blank first code leaves the grid
                    // read-only.
                    if (this.m_packagingQuantityDataTable.Rows.Count > 0)
                        if (!String.IsNullOrEmpty(Convert.ToString(this.m_packagingQuantityDataTable.Rows[0][Definitions.GRID_COLUMN_INDEX_PACKAGINGTYPECODE])))
                            this.m_gridPackagingQuantity.Enabled = true;                    
                }
                // Column settings are applied after binding so they act on the columns of the
                // table just bound.
                SetColumns();
            }
            catch (Exception ex)
            {
                s_log.Debug(ex.Message, ex);
                this.Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
        }

        /// <summary>
        /// Grid üzerindeki sütunların durumunu ayarlar
        /// </summary>
        private void SetColumns()
        {
            // Captions are localized first, then widths and editability are set; columns 0 to 3
            // are hidden with width 0 and locked, and only the quantity column stays editable.
            this.Parent.ScreenLocalizer.LocalizeSboControl(this.m_gridPackagingQuantity);
            this.m_gridPackagingQuantity.Columns[Definitions.GRID_COLUMN_INDEX_ITEM].Width = 0;
            this.m_gridPackagingQuantity.Columns[Definitions.GRID_COLUMN_INDEX_ITEM].Editable = false;

            this.m_gridPackagingQuantity.Columns[Definitions.GRID_COLUMN_INDEX_INTERNALKEY_ISNULL].Width = 0;
            this.m_gridPackagingQuantity.Columns[Definitions.GRID_COLUMN_INDEX_INTERNALKEY_ISNULL].Editable = false;

            this.m_gridPackagingQuantity.Columns[Definitions.GRID_COLUMN_INDEX_INTERNALKEY].Editable = false;
            this.m_gridPackagingQuantity.Columns[Definitions.GRID_COLUMN_INDEX_INTERNALKEY].Width = 0;

            this.m_gridPackagingQuantity.Columns[Definitions.GRID_COLUMN_INDEX_ITRIKEY].Editable = false;
            this.m_gridPackagingQuantity.Columns[Definitions.GRID_COLUMN_INDEX_ITRIKEY].Width = 0;

            this.m_gridPackagingQuantity.Columns[Definitions.GRID_COLUMN_INDEX_PACKAGINGTYPECODE].Editable = false;
            this.m_gridPackagingQuantity.Columns[Definitions.GRID_COLUMN_INDEX_PACKAGINGTYPECODE].Width = 120;

            this.m_gridPackagingQuantity.Columns[Definitions.GRID_COLUMN_INDEX_QUANTITY].Editable = true;
            this.m_gridPackagingQuantity.Columns[Definitions.GRID_COLUMN_INDEX_QUANTITY].Width = 100;

            this.m_gridPackagingQuantity.Columns[Definitions.GRID_COLUMN_INDEX_UOM].Editable = false;
            // The unit column takes the width left after subtracting 260, so a grid 500 wide gives
            // it 240; a grid narrower than 260 would give a negative value.
            this.m_gridPackagingQuantity.Columns[Definitions.GRID_COLUMN_INDEX_UOM].Width = this.m_gridPackagingQuantity.Width - 260;
        }
        /// <summary>
        /// Empties only the data table rows; the grid stays bound, and LoadFormData refills the
        /// same table.
        /// </summary>
        private void ClearFormData()
        {
            this.m_packagingQuantityDataTable.Rows.Clear();
        }
        /// <summary>
        /// Control ids and column positions shared by all methods; rows are read by position, so
        /// the column indexes must match the column order the query returns.
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// OnItemPressed compares the pressed item against this id to detect the OK button.
            /// </summary>
            public const string BTN_OK_ID = "1";
            public const string GRID_ID = "TORDENIA_G_PACK";
            public const string DATA_TABLE_PACKAGING_QUANTITY_ID = "TORDENIA_DT_PAC";
            public const string BTN_CANCEL_ID = "2";
            public const string ITEM_STATIC_TEXT_ID = "TORDENIA_1001";
            public const string ITEM_EDIT_TEXT_ID = "TORDENIA_1002";
            public const string BATCH_STATIC_TEXT_ID = "TORDENIA_1003";
            public const string BATCH_EDIT_TEXT_ID = "TORDENIA_1004";
            public const string BATCH2_STATIC_TEXT_ID = "TORDENIA_1005";
            public const string BATCH2_EDIT_TEXT_ID = "TORDENIA_1006";
            public const string BESTBEFORE_STATIC_TEXT_ID = "TORDENIA_1007";
            public const string BESTBEFORE_EDIT_TEXT_ID = "TORDENIA_1008";
            public const int GRID_COLUMN_INDEX_ITEM = 0;
            public const int GRID_COLUMN_INDEX_ITRIKEY = 1;
            public const int GRID_COLUMN_INDEX_INTERNALKEY = 2;
            public const int GRID_COLUMN_INDEX_INTERNALKEY_ISNULL = 3;
            public const int GRID_COLUMN_INDEX_PACKAGINGTYPECODE = 4;
            public const int GRID_COLUMN_INDEX_QUANTITY = 5;
            public const int GRID_COLUMN_INDEX_UOM = 6;

        }
    }
}
