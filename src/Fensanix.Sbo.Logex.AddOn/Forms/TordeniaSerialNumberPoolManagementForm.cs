/*
 * Shows one serial number pool record at a time: a header with code, sorting sequence, status and
 * item, a grid of the pool's serial numbers, and counters worked out from that grid. Every load
 * goes through LoadFormData, which opens a transaction scope and a direct connection, lets
 * SetSerialNumberPoolBO pick the record by a LoadMethod, fills the header when a record comes
 * back, and then refills the grid and counters in either case. The field m_serialNumberPoolBO is
 * the shared state: navigation steps from its Code, the grid query uses its Code, and saving
 * writes the header into it. The OK button acts by form mode: in Find it searches with a where
 * clause built from the header fields, and in Add or Update it checks the fields and writes the
 * record. Form mode also decides which header fields can be edited, and the generate button is
 * enabled only in OK mode, rechecked after every item and menu event.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Transactions;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Grid;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.AddOn.Forms {
    /// <summary>
    /// The layout is loaded from the named embedded resource file, and InitializeItems then binds
    /// the form's items by the unique IDs used in that layout.
    /// </summary>
    [SboForm(
        SboFormLoadType.XmlFile,
        "TORDENIA_0070",
        "TORDENIA_0062",
        SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaSerialNumberPoolManagementForm.srf"
    )]
    public class TordeniaSerialNumberPoolManagementForm : SboForm {
        #region members
        private FormEditText m_codeEditText;

        private FormEditText m_sortingSequenceEditText;

        private FormComboBox m_docStatusComboBox;

        private FormEditText m_itemCodeEditText;

        private FormEditText m_totalEditText;

        private FormEditText m_reservedEditText;

        private FormEditText m_freeEditText;

        private FormEditText m_inStockEditText;

        private FormEditText m_notInStockEditText;

        private FormEditText m_itemNameEditText;

        private FormGrid m_serialNumberPoolGrid;

        private FormButton m_okButton;

        private FormButton m_generateSerialNumbersButton;

        /// <summary>
        /// The pool record on screen, or null after ClearForm or a load that returned nothing.
        /// Navigation, Refresh, the grid query and saving all read it, so it is reassigned on every
        /// load and on every Add save.
        /// </summary>
        private TordeniaSerialNumberPool m_serialNumberPoolBO;
        #endregion

        public TordeniaSerialNumberPoolManagementForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm) {
        }

        /// <summary>
        /// Tells SetSerialNumberPoolBO how to pick the record: by an explicit code, by re-reading
        /// the current record, by moving relative to the current record, or by a search built from
        /// the header fields.
        /// </summary>
        public enum LoadMethod {
            ByCode,
            Refresh,
            First,
            Previous,
            Next,
            Last,
            ByWhereClause
        }

        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public override void Initialize() {
            base.Initialize();

            this.ShouldAskForChangesMayBeLost = true;

            this.LocalizationKey = "Logex.AddOn.Forms.SerialNumberPool";

            // Items must exist before the load below, because LoadFormData and FillHeader read and
            // write these fields.
            this.InitializeItems();

            // Loads whatever code the code field holds right after initialization. If no record
            // comes back, the header is left as it is and the grid is queried with a null code.
            this.LoadFormData(LoadMethod.ByCode, this.m_codeEditText.SboEditText.Value);
        }

        #region localization

        /// <summary>
        /// Maps the column names returned by the serial number query to localization keys.
        /// FillBottomStatisticFields also depends on the Status and InStock columns. Each access
        /// builds a new dictionary.
        /// </summary>
        private static TordeniaDictionary<string, string> ColumnLocalizationKeys => new TordeniaDictionary<string, string> {
            { "SerialNumber", "Logex.AddOn.Forms.SerialNumberPool.Grid.SerialNumber" },
            { "Status", "Logex.AddOn.Forms.SerialNumberPool.Grid.Status" },
            { "ReservationBaseType", "Logex.AddOn.Forms.SerialNumberPool.Grid.ReservationBaseType" },
            { "ReservationBaseEntry", "Logex.AddOn.Forms.SerialNumberPool.Grid.ReservationBaseEntry" },
            { "InStock", "Logex.AddOn.Forms.SerialNumberPool.Grid.InStock" }
        };

        #endregion

        #region DataTable handling

        /// <summary>
        /// Record lookup and grid query share one freeze, one transaction scope and one direct
        /// connection. Returns true only when SetSerialNumberPoolBO found a record. The OK handler
        /// in Find mode relies on that to cancel the press.
        /// </summary>
        private bool LoadFormData(LoadMethod loadMethod, string code = null) {
            bool result = false;
            using (new Freezer(this)) {
                using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope()) {
                    using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct)) {
                        TordeniaSerialNumberPoolProvider serialNumberPoolProv = new TordeniaSerialNumberPoolProvider(dbConn);
                        // Menu 1304 is enabled only once a record is loaded. Add and Find disable
                        // it again.
                        if (SetSerialNumberPoolBO(loadMethod, code, serialNumberPoolProv)) {
                            this.FillHeader();
                            this.EnableMenu("1304");
                            result = true;
                        }
                        // Runs even when no record was found, so the grid and counters never show
                        // a previous pool's data.
                        this.FillSerialNumberPoolGrid(dbConn);
                    }
                    // Disposing the scope without Complete would abort the transaction, so
                    // Complete must come after all reads.
                    transactionScope.Complete();
                }
            }
            return result;
        }

        /// <summary>
        /// The item name comes from a separate item provider on the add-on's connection, not the
        /// direct connection that LoadFormData opened. The status goes through the same convertor
        /// that FillBO uses in reverse, so the combo box holds column values and not enum values.
        /// </summary>
        private void FillHeader() {
            using (new Freezer(this)) {
                this.m_codeEditText.UserDataSource.Value = this.m_serialNumberPoolBO.Code;
                this.m_sortingSequenceEditText.UserDataSource.Value = Convert.ToString(this.m_serialNumberPoolBO.SortingSequence);
                this.m_itemCodeEditText.UserDataSource.Value = this.m_serialNumberPoolBO.ItemCode;
                TordeniaItemProvider itemProv = new TordeniaItemProvider(this.Parent.SboConnection);
                this.m_itemNameEditText.UserDataSource.Value = itemProv.GetBO(this.m_serialNumberPoolBO.ItemCode).ItemName;
                this.m_docStatusComboBox.UserDataSource.Value = Convert.ToString(new TordeniaDocumentStatusConvertor().ConvertBOPropertyToColumn(m_serialNumberPoolBO.DocStatus));
            }
        }

        /// <summary>
        /// Stores its result in m_serialNumberPoolBO in every branch, including null, so a failed
        /// lookup also drops the current record. Previous and Next wrap around. On the first
        /// record, Previous gets null from GetPreviousBO and falls back to GetLastBO. With no
        /// current record, Previous starts at the last record and Next at the first.
        /// </summary>
        private bool SetSerialNumberPoolBO(LoadMethod loadMethod, string code, TordeniaSerialNumberPoolProvider poolProv) {
            TordeniaSerialNumberPool serialNumberPoolBO = null;
            switch (loadMethod) {
                case LoadMethod.ByCode:
                    serialNumberPoolBO = poolProv.GetBO(code);
                    break;
                case LoadMethod.Refresh:
                    // Expects a current record, since it reads that record's Code before it is
                    // replaced.
                    serialNumberPoolBO = poolProv.GetBO(m_serialNumberPoolBO.Code);
                    break;
                case LoadMethod.First:
                    serialNumberPoolBO = poolProv.GetFirstBO();
                    break;
                case LoadMethod.Previous:
                    serialNumberPoolBO = m_serialNumberPoolBO != null ? poolProv.GetPreviousBO(m_serialNumberPoolBO.Code) : poolProv.GetLastBO();
                    if (serialNumberPoolBO == null) {
                        serialNumberPoolBO = poolProv.GetLastBO();
                    }
                    break;
                case LoadMethod.Next:
                    serialNumberPoolBO = m_serialNumberPoolBO != null ? poolProv.GetNextBO(m_serialNumberPoolBO.Code) : poolProv.GetFirstBO();
                    if (serialNumberPoolBO == null) {
                        serialNumberPoolBO = poolProv.GetFirstBO();
                    }
                    break;
                case LoadMethod.Last:
                    serialNumberPoolBO = poolProv.GetLastBO();
                    break;
                // One match is loaded directly. Several matches open the choose-from-list and
                // still return false, so the OK press is cancelled and the chosen record arrives
                // later through LoadFormDataByCode. No match puts an error on the status bar.
                case LoadMethod.ByWhereClause:
                    List<TordeniaSerialNumberPool> serialNumberPools = new List<TordeniaSerialNumberPool>();
                    poolProv.GetBOsByWhereClause(s_log, this.GetWhereClauseForFind(), null, false, serialNumberPools);
                    if (serialNumberPools.Count == 1) {
                        serialNumberPoolBO = serialNumberPools[0];
                    } else if (serialNumberPools.Count > 0) {
                        this.ShowChooseFromList();
                    } else {
                        this.Parent.SetStatusBarErrorMessageLocalized(FensanixErrors.NoMatchingRecordsFound(s_log, this.Title));
                    }
                    break;
            }
            this.m_serialNumberPoolBO = serialNumberPoolBO;
            return serialNumberPoolBO != null;
        }

        /// <summary>
        /// Adds a condition only for each non-empty header field and joins them with AND once an
        /// earlier condition exists. Code and ItemCode match with LIKE: '*' becomes '%' and a
        /// trailing '%' is appended, so "AB*1" becomes LIKE 'AB%1%'. SortingSequence and DocStatus
        /// must match exactly. With every field empty the clause is empty.
        /// </summary>
        private string GetWhereClauseForFind() {
            DbQueryBuilder clauseBuilder = this.Parent.SboConnection.DbTool.GetQueryBuilder();
            if (!string.IsNullOrEmpty(this.m_codeEditText.SboEditText.Value)) {
                clauseBuilder.EscColumnName("Code").Like.String_(this.m_codeEditText.SboEditText.Value.Replace("*", "%") + "%");
            }
            if (!string.IsNullOrEmpty(this.m_sortingSequenceEditText.SboEditText.Value)) {
                if (clauseBuilder.Length > 0) {
                    clauseBuilder.Append(" AND ");
                }
                clauseBuilder.EscColumnName("SortingSequence").Eq.Append(Convertor.ConvertToInt32(this.m_sortingSequenceEditText.SboEditText.Value));
            }
            if (!string.IsNullOrEmpty(this.m_docStatusComboBox.SboComboBox.SelectedValue)) {
                if (clauseBuilder.Length > 0) {
                    clauseBuilder.Append(" AND ");
                }
                clauseBuilder.EscColumnName("DocStatus").Eq.String_(this.m_docStatusComboBox.SboComboBox.SelectedValue);
            }
            if (!string.IsNullOrEmpty(this.m_itemCodeEditText.SboEditText.Value)) {
                if (clauseBuilder.Length > 0) {
                    clauseBuilder.Append(" AND ");
                }
                clauseBuilder.EscColumnName("ItemCode").Like.String_(this.m_itemCodeEditText.SboEditText.Value.Replace("*", "%") + "%");
            }
            return clauseBuilder.ToString();
        }

        /// <summary>
        /// Runs the same where clause through a pool-list query. Code is the key column, and
        /// LoadFormDataByCode is the callback for the chosen row. The list is modal to this form.
        /// </summary>
        private void ShowChooseFromList() {
            string query = SboCommands.GetSerialNumberPoolsByWhere(Parent.SboConnection.DbTool, this.GetWhereClauseForFind());
            TordeniaChooseFromListForm listOfDocuments = new TordeniaChooseFromListForm(this.Parent, this, "Logex.AddOn.Forms.ListOfSerialNumberPools", query, "Code", this.LoadFormDataByCode, ChooseFromListColumnLocalizationKeys);
            listOfDocuments.SetModalForParentForm(this);
            this.Parent.AddUserForm(listOfDocuments);
        }

        private static TordeniaDictionary<string, string> ChooseFromListColumnLocalizationKeys => new TordeniaDictionary<string, string> {
            { "Code", "Logex.AddOn.Forms.ListOfSerialNumberPools.Code" },
            { "SortingSequence", "Logex.AddOn.Forms.ListOfSerialNumberPools.SortingSequence" },
            { "DocStatus", "Logex.AddOn.Forms.ListOfSerialNumberPools.DocStatus" },
            { "ItemCode", "Logex.AddOn.Forms.ListOfSerialNumberPools.ItemCode" }
        };

        /// <summary>
        /// Callback for the choose-from-list and the generation form. It reloads by the given code
        /// and then sets OK mode whether or not a record was found. The code argument must not be
        /// null, because ToString is called on it.
        /// </summary>
        private void LoadFormDataByCode(object code) {
            this.LoadFormData(LoadMethod.ByCode, code.ToString());
            this.SetFormMode(SboFormMode.OK);
        }

        /// <summary>
        /// Passes a null code when no record is loaded. Columns are localized after each query run,
        /// so the captions apply to the columns that query produced.
        /// </summary>
        private void FillSerialNumberPoolGrid(TordeniaDbConnection dbConn) {
            using (new Freezer(this)) {
                string query = SboCommands.GetSerialNumbersByPoolCode(dbConn.DbTool, this.m_serialNumberPoolBO?.Code);
                this.m_serialNumberPoolGrid.SboDataTable.ExecuteQuery(query);
                this.m_serialNumberPoolGrid.SboGrid.LocalizeColumns(ColumnLocalizationKeys, this.Parent.ScreenLocalizer);
                this.FillBottomStatisticFields();
            }
        }

        /// <summary>
        /// Counts rows with DataTable.Select filter expressions on a string copy of the grid data.
        /// The total is the in-stock count plus the not-in-stock count, so a row with any other
        /// InStock value is left out. For example, 10 rows with 6 'Y', 3 'N' and 1 other give a
        /// total of 9. Reserved and free are counted separately from stock.
        /// </summary>
        private void FillBottomStatisticFields() {
            DataTable serialNumberPoolGridValues = this.m_serialNumberPoolGrid.SboDataTable.GetAsDotNetDataTableWithStrings();
            int reservedCount = serialNumberPoolGridValues.Select("Status = 'R'").Length;
            int freeCount = serialNumberPoolGridValues.Select("Status = 'F'").Length;
            int inStockCount = serialNumberPoolGridValues.Select("InStock = 'Y'").Length;
            int notInStockCount = serialNumberPoolGridValues.Select("InStock = 'N'").Length;

            this.m_totalEditText.UserDataSource.Value = (inStockCount + notInStockCount).ToString();
            this.m_reservedEditText.UserDataSource.Value = reservedCount.ToString();
            this.m_freeEditText.UserDataSource.Value = freeCount.ToString();
            this.m_inStockEditText.UserDataSource.Value = inStockCount.ToString();
            this.m_notInStockEditText.UserDataSource.Value = notInStockCount.ToString();
        }
        #endregion

        #region init items
        /// <summary>
        /// Fields come first because later steps, and the event wiring, use the created items. The
        /// form starts in Add mode, ready for a new pool.
        /// </summary>
        private void InitializeItems() {
            this.InitializeItems_Fields();
            this.InitializeItems_Grids();
            this.InitializeItems_Buttons();
            this.InitializeItems_Events();
            this.EnableNavigationToolbarMenus();
            this.SetFormMode(SboFormMode.Add);
        }

        private void InitializeItems_Grids() {
            this.m_serialNumberPoolGrid = base.AddGrid("GRD_SNPM", "DT_SNPM");
        }

        /// <summary>
        /// Each item ID must match the resource layout. Sorting sequence and the five counters use
        /// numeric data sources. Item code is tied to an item choose-from-list on its ItemCode
        /// field. Item name has no localization key and binds to the DS_ITMNAM data source.
        /// </summary>
        private void InitializeItems_Fields() {
            this.m_codeEditText = base.AddEditText("CODE", "Logex.AddOn.Forms.SerialNumberPool.Code");
            this.m_sortingSequenceEditText = base.AddEditText("SORSEQ", "Logex.AddOn.Forms.SerialNumberPool.SortingSequence", SboUserDataSourceDataType.Numeric);
            this.m_docStatusComboBox = base.AddComboBox("DOCSTA", "Logex.AddOn.Forms.SerialNumberPool.DocStatus");
            this.m_itemCodeEditText = base.AddEditText("ITMCOD", "Logex.AddOn.Forms.SerialNumberPool.ItemCode", SboUserDataSourceDataType.ShortText, SboBusinessObjectType.Items, "ItemCode");
            this.m_itemNameEditText = base.AddEditText("EDT_ITMNAM", null, null, "DS_ITMNAM");
            this.m_totalEditText = base.AddEditText("TOT", "Logex.AddOn.Forms.SerialNumberPool.Total", SboUserDataSourceDataType.Numeric);
            this.m_reservedEditText = base.AddEditText("RES", "Logex.AddOn.Forms.SerialNumberPool.Reserved", SboUserDataSourceDataType.Numeric);
            this.m_freeEditText = base.AddEditText("FREE", "Logex.AddOn.Forms.SerialNumberPool.Free", SboUserDataSourceDataType.Numeric);
            this.m_inStockEditText = base.AddEditText("INS", "Logex.AddOn.Forms.SerialNumberPool.InStock", SboUserDataSourceDataType.Numeric);
            this.m_notInStockEditText = base.AddEditText("NINS", "Logex.AddOn.Forms.SerialNumberPool.NotInStock", SboUserDataSourceDataType.Numeric);
            // Status offers two values, O and C, and selecting index 0 makes Open the default for
            // a new record.
            this.m_docStatusComboBox.SboComboBox.ValidValues.Add('O'.ToString(), "Open");
            this.m_docStatusComboBox.SboComboBox.ValidValues.Add('C'.ToString(), "Closed");
            this.m_docStatusComboBox.SboComboBox.SetSelection(0);
            SboConditionCollection conditionCollection = this.m_itemCodeEditText.ChooseFromList.Conditions;
            // The item picker offers only items with ManSerNum = 'Y' and U_TORDENIA_HSER = 'Y'.
            conditionCollection.Add("ManSerNum", SboConditionOperation.Equal, "Y", 
                SboConditionReleationship.And);
            // The first condition's And relationship joins it to this one. This last condition
            // carries None.
            conditionCollection.Add("U_TORDENIA_HSER", SboConditionOperation.Equal, "Y",
                SboConditionReleationship.None);
        }

        private void InitializeItems_Buttons() {
            this.m_okButton = base.AddOkButton();
            this.m_generateSerialNumbersButton = base.AddButton("BTN_GSN", "Logex.AddOn.Forms.SerialNumberPool.GenerateSerialNumbers");
        }

        /// <summary>
        /// Runs after the fields and buttons are created, since every handler attaches to one of
        /// those items.
        /// </summary>
        private void InitializeItems_Events() {
            this.m_okButton.SboButton.ItemPressed += new EventHandler<SboButtonEventArgs>(this.m_okButton_ItemPressed);
            this.m_generateSerialNumbersButton.SboButton.ItemPressed += new EventHandler<SboButtonEventArgs>(this.m_generateSerialNumbersButton_ItemPressed);
            this.m_itemCodeEditText.SboEditText.ChooseFromList += this.m_itemCodeEditText_ChooseFromList;
        }

        /// <summary>
        /// Only after the choice is made does it copy the selected code and name into the data
        /// sources. The before-action call does nothing.
        /// </summary>
        private void m_itemCodeEditText_ChooseFromList(object sender, SboChooseFromListEventArgs e) {
            if (!e.BeforeAction) {
                this.m_itemCodeEditText.UserDataSource.Value = e.SelectedCodeValue;
                this.m_itemNameEditText.UserDataSource.Value = e.SelectedNameValue;
            }
        }

        /// <summary>
        /// Passes the current pool and LoadFormDataByCode, so the generation form can reload this
        /// form once it is done. The button is enabled only in OK mode.
        /// </summary>
        private void m_generateSerialNumbersButton_ItemPressed(object sender, SboButtonEventArgs e) {
            if (!e.BeforeAction) {
                TordeniaSerialNumberGenerationForm serialNumberGenerationForm = new TordeniaSerialNumberGenerationForm(this.Parent, this, this.m_serialNumberPoolBO, this.LoadFormDataByCode);
                serialNumberGenerationForm.SetModalForParentForm(this);
                this.Parent.AddUserForm(serialNumberGenerationForm);
            }
        }

        /// <summary>
        /// The before-action call does the work and sets Cancel when the search or the save fails,
        /// which stops the press. The after-action call only switches to OK mode. In OK mode,
        /// neither call does anything.
        /// </summary>
        private void m_okButton_ItemPressed(object sender, SboButtonEventArgs e) {
            if (e.BeforeAction) {
                switch (this.FormMode) {
                    case SboFormMode.Find:
                        if (!this.LoadFormData(LoadMethod.ByWhereClause)) {
                            e.Cancel = true;
                            return;
                        }
                        break;
                    case SboFormMode.Add:
                    case SboFormMode.Update:
                        if (!this.AddOrUpdateToDB()) {
                            e.Cancel = true;
                            return;
                        }
                        break;
                }
            } else {
                switch (this.FormMode) {
                    case SboFormMode.Find:
                    case SboFormMode.Add:
                    case SboFormMode.Update:
                        this.SetFormMode(SboFormMode.OK);
                        break;
                }
            }
        }

        /// <summary>
        /// Enables the navigation menus with the given IDs so that the navigation handlers below
        /// can be reached.
        /// </summary>
        private void EnableNavigationToolbarMenus() {
            this.EnableMenu("1290");
            this.EnableMenu("1289");
            this.EnableMenu("1288");
            this.EnableMenu("1291");
        }
        #endregion

        #region form code
        /// <summary>
        /// Find and Add unlock code and item code. OK and Update lock them. Any other mode leaves
        /// the items as they are.
        /// </summary>
        private void EnableOrDisableItemsBasedOnFormMode() {
            switch (this.FormMode) {
                case SboFormMode.Find:
                case SboFormMode.Add:
                    this.EnableOrDisableItems(true);
                    break;
                case SboFormMode.OK:
                case SboFormMode.Update:
                    this.EnableOrDisableItems(false);
                    break;
            }
        }

        private void SetFormMode(SboFormMode formMode) {
            using (new Freezer(this)) {
                this.FormMode = formMode;
                this.EnableOrDisableItemsBasedOnFormMode();
            }
        }

        /// <summary>
        /// Saves the form mode and restores it afterwards, so re-selecting the combo value and
        /// toggling items cannot leave the form in a different mode than the caller set. Only code
        /// and item code are toggled, so in Update only the sorting sequence and status can change.
        /// </summary>
        private void EnableOrDisableItems(bool enable) {
            using (new Freezer(this)) {
                SboFormMode originalFormMode = this.FormMode;
                this.m_docStatusComboBox.SboComboBox.SetSelection(this.m_docStatusComboBox.SboComboBox.SelectedValue);
                this.m_codeEditText.SboEditText.Enabled = enable;
                this.m_itemCodeEditText.SboEditText.Enabled = enable;
                this.FormMode = originalFormMode;
            }
        }

        /// <summary>
        /// Dropping the current record also resets navigation: Previous then starts from the last
        /// record and Next from the first.
        /// </summary>
        private void ClearForm() {
            using (new Freezer(this)) {
                this.ClearHeader();
                this.m_serialNumberPoolBO = null;
                this.ClearSerialNumberPoolGrid();
                this.ClearBottomStatisticFields();
            }
        }

        private void ClearSerialNumberPoolGrid() {
            this.m_serialNumberPoolGrid.SboDataTable.Rows.Clear();
        }

        private void ClearBottomStatisticFields() {
            this.m_totalEditText.UserDataSource.Value = 0.ToString();
            this.m_reservedEditText.UserDataSource.Value = 0.ToString();
            this.m_freeEditText.UserDataSource.Value = 0.ToString();
            this.m_inStockEditText.UserDataSource.Value = 0.ToString();
            this.m_notInStockEditText.UserDataSource.Value = 0.ToString();
        }

        private void ClearHeader() {
            this.m_codeEditText.SboEditText.Value = null;
            this.m_sortingSequenceEditText.SboEditText.Value = null;
            this.m_itemCodeEditText.SboEditText.Value = null;
            this.m_docStatusComboBox.SboComboBox.SetSelection(0);
        }

        /// <summary>
        /// Runs the base handler first. After the action it disables menu 1304, locks or unlocks
        /// fields for the new mode, and clears the form.
        /// </summary>
        protected override void OnAddPressed(bool beforeAction) {
            base.OnAddPressed(beforeAction);
            if (!beforeAction) {
                this.DisableMenu("1304");
                this.EnableOrDisableItemsBasedOnFormMode();
                this.ClearForm();
            }
        }

        /// <summary>
        /// Same steps as Add, so Find starts from empty fields, and those empty fields become the
        /// search conditions.
        /// </summary>
        protected override void OnFindPressed(bool beforeAction) {
            base.OnFindPressed(beforeAction);
            if (!beforeAction) {
                this.DisableMenu("1304");
                this.EnableOrDisableItemsBasedOnFormMode();
                this.ClearForm();
            }
        }

        /// <summary>
        /// Reloads the current record by its code and reapplies field locking for the current mode.
        /// </summary>
        protected override void OnRefreshPressed(MenuEventArgs e) {
            base.OnRefreshPressed(e);
            if (!e.BeforeAction) {
                this.LoadFormData(LoadMethod.Refresh);
                this.EnableOrDisableItemsBasedOnFormMode();
            }
        }

        /// <summary>
        /// The navigation handlers each load by their LoadMethod after the action and then reapply
        /// field locking. The wrap-around rules are in SetSerialNumberPoolBO.
        /// </summary>
        protected override void OnFirstRecordPressed(bool beforeAction) {
            base.OnFirstRecordPressed(beforeAction);
            if (!beforeAction) {
                this.LoadFormData(LoadMethod.First);
                this.EnableOrDisableItemsBasedOnFormMode();
            }
        }

        protected override void OnPreviousRecordPressed(bool beforeAction) {
            base.OnPreviousRecordPressed(beforeAction);
            if (!beforeAction) {
                this.LoadFormData(LoadMethod.Previous);
                this.EnableOrDisableItemsBasedOnFormMode();
            }
        }

        protected override void OnNextRecordPressed(bool beforeAction) {
            base.OnNextRecordPressed(beforeAction);
            if (!beforeAction) {
                this.LoadFormData(LoadMethod.Next);
                this.EnableOrDisableItemsBasedOnFormMode();
            }
        }

        protected override void OnLastRecordPressed(bool beforeAction) {
            base.OnLastRecordPressed(beforeAction);
            if (!beforeAction) {
                this.LoadFormData(LoadMethod.Last);
                this.EnableOrDisableItemsBasedOnFormMode();
            }
        }

        /// <summary>
        /// Refuses to save when the combo box says Closed or the loaded record is already closed,
        /// so this form can neither save a closed pool nor close one. The mandatory fields are then
        /// checked in order, and the first empty one stops the save. For example, an empty Code
        /// with status Open reports the code label's caption and returns false, which cancels OK.
        /// </summary>
        private bool AddOrUpdateToDB() {
            if (this.m_docStatusComboBox.SboComboBox.SelectedValue == 'C'.ToString() || this.m_serialNumberPoolBO?.DocStatus == TordeniaDocumentStatus.Closed) {
                this.Parent.SetStatusBarErrorMessageLocalized(FensanixErrors.ObjectIsClosed(s_log, this.Title));
                return false;
            }

            if (!ShowErrorIfFieldIsEmpty(this.m_codeEditText.SboEditText.Value, this.m_codeEditText.SboStaticText)) {
                return false;
            }
            if (!ShowErrorIfFieldIsEmpty(this.m_sortingSequenceEditText.SboEditText.Value, this.m_sortingSequenceEditText.SboStaticText)) {
                return false;
            }
            if (!ShowErrorIfFieldIsEmpty(this.m_docStatusComboBox.SboComboBox.SelectedValue, this.m_docStatusComboBox.SboStaticText)) {
                return false;
            }
            if (!ShowErrorIfFieldIsEmpty(this.m_itemCodeEditText.SboEditText.Value, this.m_itemCodeEditText.SboStaticText)) {
                return false;
            }

            // Update mode changes the loaded record. Any other mode that gets here (Add) writes a
            // new record.
            bool updateExistingBO = (this.FormMode == SboFormMode.Update);

            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope()) {
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct)) {
                    TordeniaSerialNumberPoolProvider serialNumberPoolProv = new TordeniaSerialNumberPoolProvider(dbConn);
                    if (!updateExistingBO) {
                        // Replaces the current record with a new object from the provider, so an
                        // Add never overwrites the pool that was on screen.
                        this.m_serialNumberPoolBO = serialNumberPoolProv.GetNewBO();
                    }
                    this.FillBO(updateExistingBO);
                    if (updateExistingBO) {
                        serialNumberPoolProv.UpdateBO(this.m_serialNumberPoolBO);
                    } else {
                        serialNumberPoolProv.AddBO(this.m_serialNumberPoolBO);
                    }
                }
                transactionScope.Complete();
            }

            return true;
        }

        /// <summary>
        /// Returns true when the value is present. A missing label gives a null field name in the
        /// error message.
        /// </summary>
        private bool ShowErrorIfFieldIsEmpty(string value, SboStaticText staticText) {
            if (string.IsNullOrEmpty(value)) {
                string fieldName = staticText?.Caption;
                this.Parent.SetStatusBarErrorMessageLocalized(FensanixErrors.FieldIsMandatory(s_log, fieldName));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Code and Name are both taken from the code field, and only on add. On update the stored
        /// code is kept, and the code field is locked in Update mode anyway. The status is
        /// converted back from the combo's column value.
        /// </summary>
        private void FillBO(bool forUpdate) {
            if (!forUpdate) {
                this.m_serialNumberPoolBO.Code = this.m_serialNumberPoolBO.Name = this.m_codeEditText.SboEditText.Value;
            }
            this.m_serialNumberPoolBO.SortingSequence = Convertor.ConvertToInt32(this.m_sortingSequenceEditText.SboEditText.Value);
            this.m_serialNumberPoolBO.DocStatus = (TordeniaDocumentStatus)new TordeniaDocumentStatusConvertor().ConvertColumnToBOProperty(this.m_docStatusComboBox.SboComboBox.SelectedValue);
            this.m_serialNumberPoolBO.ItemCode = this.m_itemCodeEditText.SboEditText.Value;
        }

        /// <summary>
        /// Rechecks the generate button after every item event, so it follows form mode changes
        /// made by the client as well as by this class.
        /// </summary>
        protected override void OnAllItemEvents(ItemEventArgs e) {
            base.OnAllItemEvents(e);
            this.EnableOrDisableGenerateSerialNumberButton();
        }

        /// <summary>
        /// The null check covers events that arrive before InitializeItems_Buttons has created the
        /// button.
        /// </summary>
        private void EnableOrDisableGenerateSerialNumberButton() {
            using (new Freezer(this)) {
                if (this.m_generateSerialNumbersButton != null) {
                    this.m_generateSerialNumbersButton.SboButton.Enabled = (this.FormMode == SboFormMode.OK);
                }
            }
        }

        /// <summary>
        /// Menu events such as Add, Find and navigation change the form mode, so the button is
        /// rechecked after them too.
        /// </summary>
        protected override void OnAllMenuEvents(MenuEventArgs e) {
            base.OnAllMenuEvents(e);
            this.EnableOrDisableGenerateSerialNumberButton();
        }
        #endregion
    }
}
