/*
 * Shows a list of either pick list proposals or pick lists and lets the user open, close or turn
 * them into pick lists. The caller sets ProposalEntries or PickListEntries, IsForOverView and
 * ArchiveUse before Initialize runs, because Initialize reads them to pick the title, button
 * visibility and which query LoadFormData runs. LoadFormData queries the entries into one of two
 * in-memory DataTables. LoadLineInfo then copies that table, sorted by card code, into the form's
 * data table and reloads the matrix. The generate and close button handlers change the database
 * inside one transaction each, then drop the affected rows from the in-memory table and call
 * LoadLineInfo again so the matrix matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Transactions;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Generators.PickListGenerators;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.AddOn.Forms {
    [SboForm(SboFormLoadType.XmlFile, "TORDENIA_0019", "TORDENIA_0018", SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaGeneratedPickListProposalForm.srf")]
    public class TordeniaGeneratedPickListProposalForm : SboForm {
        /// <summary>
        /// Logger shared by every instance of the form; the error and debug calls in the handlers
        /// and in LoadFormData write to it before a status bar message is shown.
        /// </summary>
        private static readonly Fensanix.Foundation.Diagnostics.ILog s_log = Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        #region DEFINITIONS

        /// <summary>
        /// UIDs of the controls, data table and data table columns defined in the form's resource
        /// file; they must match the ids in that file or the Get calls in Initialize will not find
        /// the items.
        /// </summary>
        private static class Definitions {
            public const string BTN_CANCEL_ID = "2";
            public const string BTN_OK_ID = "1";
            public const string GRID_ID = "GRID_LINES";

            public const string COLUMN_PICKLIST_PROPOSAL_ID = "COL_PL_P";
            public const string COLUMN_CARD_CODE_ID = "COL_C_CODE";
            public const string COLUMN_CARD_NAME_ID = "COL_C_NAME";
            public const string COLUMN_ADDRESS_ID = "COL_ADDRES";

            public const string DATA_TABLE_PICKLIST_PROPOSAL_ID = "DT_PL_P";

            public const string DATA_TABLE_COL_PICKLIST_PROPOSAL_ID = "DT_CL_PL_P";
            public const string DATA_TABLE_COL_CARD_CODE_ID = "DT_CL_CCOD";
            public const string DATA_TABLE_COL_CARD_NAME_ID = "DT_CL_CNAM";
            public const string DATA_TABLE_COL_ADDRESS_ID = "DT_CL_ADDR";

            public const string BTN_DELETE_ID = "BTN_DEL";
            public const string BTN_GENERATE_PICKLIST_ID = "BTN_GEN_PL";
        }
        #endregion

        #region FIELDS

        private SboMatrix m_matrixLines;

        private SboButton m_btnCancel;
        private SboButton m_btnOk;
        private SboButton m_btnGeneratePickList;
        private SboDataTable m_pickListProposalDataTable;
        /// <summary>
        /// Rows loaded for proposal entries; when this is non-null the close button closes
        /// proposals and LoadLineInfo shows these rows.
        /// </summary>
        private DataTable m_currentPickListProposals;
        /// <summary>
        /// Rows loaded for pick list entries; the close button uses this table only when the
        /// proposal table is null.
        /// </summary>
        private DataTable m_currentPickLists;
        private SboButton m_btnDelete;
        private SboMatrixEditTextColumn m_matrixAddressColumn;
        private SboDataTableColumn m_dataTablePickListProposalColumn;
        private SboDataTableColumn m_dataTableCardCodeColumn;
        private SboDataTableColumn m_dataTableCardNameColumn;
        private SboDataTableColumn m_dataTableAddressColumn;
        /// <summary>
        /// Filled from the user's group authorizations in Initialize; if the key is absent
        /// TryGetValue leaves the enum's default value, which the switches there treat like any
        /// value other than Disabled or Hidden.
        /// </summary>
        private TordeniaUserGroupAuthorizationCodes m_closePickListProposalButtonAuthorization;
        private TordeniaUserGroupAuthorizationCodes m_closePickListButtonAuthorization;

        /// <summary>
        /// Records the UniqueID of the OK or Cancel button from their click handlers.
        /// </summary>
        private string m_lastButtonClicked;
        /// <summary>
        /// When true, OnFormClose cancels one close request and then resets the flag.
        /// </summary>
        private bool m_suppressNextFormClose;

        /// <summary>
        /// Entries the form lists; read in Initialize and LoadFormData, so they must be assigned
        /// before the form is initialized.
        /// </summary>
        private IList<int> m_pickListProposalEntries;
        private IList<int> m_pickListEntries;
        private bool m_isForOverView;

        public IList<int> ProposalEntries {
            get { return m_pickListProposalEntries; }
            set { m_pickListProposalEntries = value; }
        }

        public IList<int> PickListEntries {
            get { return m_pickListEntries; }
            set { m_pickListEntries = value; }
        }

        public ArchiveUse ArchiveUse { get; set; }

        public bool IsForOverView {
            get { return m_isForOverView; }
            set { m_isForOverView = value; }
        }

        /// <summary>
        /// Pick list mode is chosen by PickListEntries being assigned at all, so an empty but
        /// non-null list still counts as pick list mode even though LoadFormData then loads
        /// nothing.
        /// </summary>
        private bool IsForPickList() {
            if (m_pickListEntries != null) {
                return true;
            }

            return false;
        }

        #endregion

        #region *CONSTRUCTORS*

        /// <summary>
        /// Both constructors default to non-archived documents; a caller can change ArchiveUse
        /// afterwards, and LoadFormData passes it into the pick list query.
        /// </summary>
        public TordeniaGeneratedPickListProposalForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
        {
            ArchiveUse = ArchiveUse.NonArchivedOnly;
        }

        public TordeniaGeneratedPickListProposalForm(SboAddOn parent, SboForm parentForm) : base(parent, parentForm)
        {
            ArchiveUse = ArchiveUse.NonArchivedOnly;
        }
        #endregion

        #region DEFAULT OVERRIDES

        /// <summary>
        /// Settings are enabled before base.Initialize, and the form starts in View mode because it
        /// only lists documents. Controls and data table columns are looked up and bound to the
        /// DocEntry, CardCode, CardName and ShipToAddress fields of the query results. After that
        /// the mode and the user's authorizations set the title and button visibility, and the data
        /// is loaded last.
        /// </summary>
        public override void Initialize() {
            InternalSboFormObject.Settings.Enabled = true;

            base.Initialize();

            FormMode = SboFormMode.View;

            m_matrixLines = Controls.Get<SboMatrix>("GRID_LINES");
            m_matrixLines.LocalizationKey = "Logex.AddOn.GeneratedPickListProposalForm.MatrixLines";
            m_matrixLines.LinkPressed += this.m_matrixLines_LinkPressed;

            m_pickListProposalDataTable = DataTables.Get(Definitions.DATA_TABLE_PICKLIST_PROPOSAL_ID);
            // m_currentPickListProposals is not loaded yet at this point; LoadFormData assigns the
            // data source again once the query has run.
            m_pickListProposalDataTable.DataSource = m_currentPickListProposals;

            m_dataTablePickListProposalColumn = m_pickListProposalDataTable.Columns.Get(Definitions.DATA_TABLE_COL_PICKLIST_PROPOSAL_ID);
            m_dataTablePickListProposalColumn.Bind("DocEntry");

            m_dataTableCardCodeColumn = m_pickListProposalDataTable.Columns.Get(Definitions.DATA_TABLE_COL_CARD_CODE_ID);
            m_dataTableCardCodeColumn.Bind("CardCode");
            m_dataTableCardNameColumn = m_pickListProposalDataTable.Columns.Get(Definitions.DATA_TABLE_COL_CARD_NAME_ID);
            m_dataTableCardNameColumn.Bind("CardName");
            m_dataTableAddressColumn = m_pickListProposalDataTable.Columns.Get(Definitions.DATA_TABLE_COL_ADDRESS_ID);
            m_dataTableAddressColumn.Bind("ShipToAddress");

            // These column lookups are not kept in fields; they fetch the columns by UID from the
            // matrix, and only the address column is kept so that its width can be set.
            var col_PEntry = m_matrixLines.Columns.Get<SboMatrixLinkedButtonColumn>(Definitions.COLUMN_PICKLIST_PROPOSAL_ID);

            var col_cCode = m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_CARD_CODE_ID);
            var col_cName = m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_CARD_NAME_ID);
            m_matrixAddressColumn = m_matrixLines.Columns.Get<SboMatrixEditTextColumn>(Definitions.COLUMN_ADDRESS_ID);
            m_matrixAddressColumn.Width = 187;

            m_btnCancel = this.Controls.Get<SboButton>("2");
            m_btnCancel.Click += m_btnCancel_Click;

            m_btnGeneratePickList = Controls.Get<SboButton>(Definitions.BTN_GENERATE_PICKLIST_ID);
            m_btnGeneratePickList.Click += this.m_btnGeneratePickList_Click;
            // Generating pick lists only applies to proposals being worked on, so the button is
            // hidden in pick list mode and in overview mode.
            if (m_pickListEntries != null || m_isForOverView) {
                m_btnGeneratePickList.Visible = false;
            } else {
                m_btnGeneratePickList.Visible = true;
            }

            m_btnOk = this.Controls.Get<SboButton>("1");
            m_btnOk.Click += m_btnOk_Click;

            m_btnDelete = this.Controls.Get<SboButton>(Definitions.BTN_DELETE_ID);
            m_btnDelete.Click += this.m_btnDelete_Click;
            m_btnDelete.Enabled = true;

            using (var dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct)) {
                TordeniaUserProvider userProvider = new TordeniaUserProvider();
                // Reads the current SBO user's group authorizations on a direct connection that is
                // disposed once both codes have been copied into fields.
                var authorizations = userProvider.GetAllTordeniaGroupAuthorizationsOfUser(null, dbConnection.InternalKeySboUser, dbConnection);
                authorizations.TryGetValue("PROPOSAL_CLOSE_BUTTON", out m_closePickListProposalButtonAuthorization);
                authorizations.TryGetValue("PICK_LIST_CLOSE_BUTTON", out m_closePickListButtonAuthorization);
            }

            // Four layouts: pick list overview hides the close button; pick lists being worked on
            // show a "Close pick list" button; proposal overview hides it; proposals being worked
            // on show it. In both editable cases Disabled greys the button out and Hidden removes
            // it. Any other authorization value leaves it visible and enabled.
            if (IsForPickList()) {
                if (m_isForOverView) {
                    m_btnDelete.Visible = false;
                    this.Title = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.PickListsForm.Title");
                } else {
                    m_btnDelete.Visible = true;
                    switch (m_closePickListButtonAuthorization) {
                        case TordeniaUserGroupAuthorizationCodes.Disabled:
                            m_btnDelete.Enabled = false;
                            break;
                        case TordeniaUserGroupAuthorizationCodes.Hidden:
                            m_btnDelete.Visible = false;
                            break;
                    }

                    this.Title = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.OpenPickListsForm.Title");
                    m_btnDelete.Caption = "Close pick list";
                    m_btnDelete.LocalizationKey = "Logex.AddOn.GeneratedPickListProposalForm.BtnDeletePickList";
                }

                m_matrixLines.LocalizationKey = "Logex.AddOn.OpenPickListsForm.MatrixLines";
            } else if (m_isForOverView) {
                m_btnDelete.Visible = false;
                this.Title = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.OpenPickListProposalsForm.Title");
            } else {
                m_btnDelete.Visible = true;
                switch (m_closePickListProposalButtonAuthorization) {
                    case TordeniaUserGroupAuthorizationCodes.Disabled:
                        m_btnDelete.Enabled = false;
                        break;
                    case TordeniaUserGroupAuthorizationCodes.Hidden:
                        m_btnDelete.Visible = false;
                        break;
                }
            }

            // Five menu entries are disabled by UID for this form before any data is loaded.
            this.DisableMenu("1290");
            this.DisableMenu("1289");
            this.DisableMenu("1288");
            this.DisableMenu("1291");
            this.DisableMenu("1293");

            LoadFormData();
        }

        #region EVENT LISTENERS

        /// <summary>
        /// Cancelling the event stops the default link handling, and the form opens the document
        /// itself. The entry number is read from the link column of the clicked row. The same
        /// column holds proposal entries or pick list entries, so IsForPickList decides which
        /// document form is opened.
        /// </summary>
        private void m_matrixLines_LinkPressed(object sender, SboLinkPressedEventArgs e) {
            e.Cancel = true;

            try {
                // A cell value that is not a number makes Convert.ToInt32 throw; the catch below
                // logs it and shows it on the status bar instead of opening a form.
                var value = Convert.ToInt32(m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_PICKLIST_PROPOSAL_ID, e.Row).Value);
                if (IsForPickList()) {
                    TordeniaFormFactory.Me.CreateTordeniaPickListForm(this, null, value);
                } else {
                    TordeniaFormFactory.Me.CreateTordeniaPickListProposalForm(this, null, value);
                }
            } catch (Exception ex) {
                s_log.Error("Error when opening document form", ex);
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.GeneratedPickListProposalForm.Errors.OpenForm", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Turns each selected proposal into a pick list. Every proposal is generated inside one
        /// transaction scope, so an exception from any of them skips scope.Complete and lands in
        /// the catch with nothing committed. A null result means that proposal produced no pick
        /// list and it is not counted.
        /// </summary>
        void m_btnGeneratePickList_Click(object sender, SboButtonEventArgs e) {
            try {
                Collection<int?> pickLists = new Collection<int?>();
                Collection<int> proposals = GetListOfProposals();

                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope()) {
                    using (var dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct)) {
                        PickListProposalToPickListGenerator generator = new PickListProposalToPickListGenerator(dbConnection);

                        foreach (var proposal in proposals) {
                            var resultEntry = generator.GeneratePickList(proposal);
                            if (resultEntry != null) {
                                pickLists.Add(resultEntry);
                            }
                        }
                    }

                    scope.Complete();
                }

                // Example: three proposals selected and only one generator call returns an entry
                // gives a count of 1, which shows the success message. An empty selection never
                // calls the generator and shows the warning.
                if (pickLists.Count == 0) {
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.GeneratedPickListProposalForm.Messages.NoPickListGenerated", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Warning);
                } else {
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.GeneratedPickListProposalForm.Messages.PickListGenerated", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Success);
                }

                // Outside overview mode, the processed proposals are removed from the entry list
                // and from the in-memory table, and the matrix is reloaded. All selected proposals
                // are removed, including those that produced no pick list.
                if (!m_isForOverView) {
                    foreach (var proposal in proposals) {
                        if (ProposalEntries.Contains(proposal)) {
                            ProposalEntries.Remove(proposal);
                        }

                        // DataTable.Select filter such as "DocEntry = 42"; only the first match is
                        // removed, because an entry is expected to appear once.
                        var foundRow = m_currentPickListProposals.Select(String.Format("{0} = {1}", "DocEntry", proposal.ToString()));
                        if (foundRow.Length > 0) {
                            m_currentPickListProposals.Rows.Remove(foundRow[0]);
                        }
                    }

                    LoadLineInfo();
                }
            } catch (Exception ex) {
                s_log.Error("Error when generating pick list", ex);
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.PickListProposalForm.Errors.GeneratePickList", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Closes every selected document in one transaction. The matrix is not reloaded until
        /// after the loop, so the row indices returned by GetNextSelectedMatrixRow stay valid while
        /// rows are removed from the in-memory table.
        /// </summary>
        void m_btnDelete_Click(object sender, SboButtonEventArgs e) {
            var row = -1;
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope()) {
                using (var dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct)) {
                    TordeniaPickListProposalProviderBase propProvider = new TordeniaPickListProposalProviderBase(dbConnection);
                    TordeniaPickListProvider provider = new TordeniaPickListProvider(dbConnection);
                    // Starting at -1, each pass asks for the next selected row after the current
                    // one; the loop ends when the matrix returns a negative index, which means
                    // there are no more selections.
                    while (m_matrixLines.GetNextSelectedMatrixRow(row) >= 0) {
                        row = m_matrixLines.GetNextSelectedMatrixRow(row);

                        var entry = Convert.ToInt32(m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_PICKLIST_PROPOSAL_ID, row).Value);

                        // The proposal table takes priority: pick lists are closed only when no
                        // proposal table has been loaded. A missing business object is skipped,
                        // but its row is still removed from the table.
                        if (m_currentPickListProposals != null) {
                            using (var plPorposal = propProvider.GetBO(entry)) {
                                if (plPorposal != null) {
                                    propProvider.CloseDocument(plPorposal);
                                }
                            }

                            var foundRow = m_currentPickListProposals.Select(string.Format("{0} = {1}", "DocEntry", entry.ToString()));
                            if (foundRow.Length > 0) {
                                m_currentPickListProposals.Rows.Remove(foundRow[0]);
                            }
                        } else if (m_currentPickLists != null) {
                            using (var pl = provider.GetBO(entry)) {
                                if (pl != null) {
                                    provider.CloseDocument(pl);
                                }
                            }

                            var foundRow = m_currentPickLists.Select(string.Format("{0} = {1}", "DocEntry", entry.ToString()));
                            if (foundRow.Length > 0) {
                                m_currentPickLists.Rows.Remove(foundRow[0]);
                            }
                        }
                    }
                }

                scope.Complete();
            }

            // The freezer wraps the reload so the matrix is rebuilt in one step after the
            // transaction has been committed.
            using (new Freezer(this))
            {
                LoadLineInfo();
            }
        }

        /// <summary>
        /// An exception from PressOkButton is logged and shown on the status bar, and the click is
        /// cancelled so the default OK action does not go ahead.
        /// </summary>
        void m_btnOk_Click(object sender, SboButtonEventArgs e) {
            m_lastButtonClicked = ((SboButton)sender).UniqueID;
            try {
                PressOkButton();
            } catch (Exception ex) {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                e.Cancel = true;
            }
        }

        void m_btnCancel_Click(object sender, SboButtonEventArgs e) {
            m_lastButtonClicked = ((SboButton)sender).UniqueID;
            Close();
        }

        protected override void OnAddPressed(bool beforeAction) {
            base.OnAddPressed(beforeAction);
        }

        /// <summary>
        /// Cancels exactly one close request while the flag is set, then clears it so the next
        /// close goes through.
        /// </summary>
        protected override void OnFormClose(SboForm sender, CancelEventArgs e) {
            if (m_suppressNextFormClose) {
                e.Cancel = true;
                m_suppressNextFormClose = false;
            }
        }
        #endregion
        #endregion

        #region HELPER METHODS
        /// <summary>
        /// Collects the entry numbers of the selected matrix rows in selection order. It returns an
        /// empty collection when nothing is selected, and throws if a cell does not hold a number.
        /// </summary>
        private Collection<int> GetListOfProposals() {
            Collection<int> proposals = new Collection<int>();
            var row = -1;
            while (m_matrixLines.GetNextSelectedMatrixRow(row) >= 0) {
                row = m_matrixLines.GetNextSelectedMatrixRow(row);

                var entryCell = m_matrixLines.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_PICKLIST_PROPOSAL_ID, row);

                proposals.Add(Convert.ToInt32(entryCell.Value));
            }
            return proposals;
        }

        /// <summary>
        /// Runs the proposal query and then the pick list query, each only for a non-null,
        /// non-empty entry list and each on its own connection. If both lists are given, the pick
        /// list table is assigned as data source last. Any failure is shown on the status bar, and
        /// the form stays with whatever was loaded before.
        /// </summary>
        void LoadFormData() {
            try {
                if (m_pickListProposalEntries != null && m_pickListProposalEntries.Count > 0) {
                    using (var dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct)) {
                        var query = SboCommands.GetQueryGetAllPickListProposals(m_pickListProposalEntries, dbConnection.DbCultureInfo);
                        using (ISboRecordset sboRecordset = new TordeniaCommandProviderInternal(dbConnection).RunQuery(query)) {
                            // Only the first table of the converted data set is used; it becomes
                            // the source that the delete and generate handlers edit in place.
                            m_currentPickListProposals = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, sboRecordset).Tables[0];
                            m_pickListProposalDataTable.DataSource = m_currentPickListProposals;
                        }
                        LoadLineInfo();
                    }
                }
                if (m_pickListEntries != null && m_pickListEntries.Count > 0) {
                    using (var dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct)) {
                        // The pick list query also takes the archive filter derived from
                        // ArchiveUse, which is non-archived only unless the caller changed it.
                        var query = SboCommands.GetQueryGetAllPickLists(m_pickListEntries, dbConnection.DbTool,
                            ArchivingInfo.GI.Derive(ArchiveUse));
                        using (ISboRecordset sboRecordset = new TordeniaCommandProviderInternal(dbConnection).RunQuery(query)) {
                            m_currentPickLists = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, sboRecordset).Tables[0];
                            m_pickListProposalDataTable.DataSource = m_currentPickLists;
                        }
                        LoadLineInfo();
                    }
                }
            } catch (Exception ex) {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
            }
        }

        private void PressOkButton() {
            switch (FormMode) {
                case SboFormMode.Find:
                    break;
                case SboFormMode.View:
                    break;
                case SboFormMode.Add:
                    break;
                case SboFormMode.Update:
                    break;
                case SboFormMode.OK:
                    break;
                case SboFormMode.Print:
                    break;
            }
        }

        /// <summary>
        /// Drops both in-memory tables and empties the matrix and the form data table, so
        /// LoadLineInfo shows nothing until LoadFormData runs again.
        /// </summary>
        void ClearFormData() {
            m_currentPickListProposals = null;
            m_currentPickLists = null;
            m_matrixLines.Clear();
            m_pickListProposalDataTable.Rows.Clear();
        }

        void RefreshFormData() {
            if (m_currentPickListProposals != null && m_currentPickListProposals != null) {
                LoadLineInfo();
            }
            if (m_currentPickLists != null && m_currentPickLists != null) {
                LoadLineInfo();
            }
        }

        /// <summary>
        /// Clears the form data table, then loads each non-null in-memory table with no filter,
        /// sorted by CardCode ascending, and rebuilds the matrix from it. If both tables exist, the
        /// pick list table is loaded second and is the one left on screen.
        /// </summary>
        void LoadLineInfo() {
            m_pickListProposalDataTable.Rows.Clear();
            if (m_currentPickListProposals != null) {
                m_pickListProposalDataTable.SetDataSourceAndLoad(m_currentPickListProposals, String.Empty, String.Format("{0} ASC", "CardCode"));
                m_matrixLines.Clear();
                m_matrixLines.LoadFromDataSource();
            }

            if (m_currentPickLists != null) {
                m_pickListProposalDataTable.SetDataSourceAndLoad(m_currentPickLists, String.Empty, String.Format("{0} ASC", "CardCode"));
                m_matrixLines.Clear();
                m_matrixLines.LoadFromDataSource();
            }
        }
        #endregion
    }
}
