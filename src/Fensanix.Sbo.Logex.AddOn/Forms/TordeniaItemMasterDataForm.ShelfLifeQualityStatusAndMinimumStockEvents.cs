/*
 * Handles the item master data form's events for tab switching, the two unit-decimal fields, and
 * the shelf-life, quality-status and minimum-stock matrices. It also loads those three matrices
 * and fills the inventory matrix's second-unit columns. Each matrix is edited through its backing
 * data table: a matrix row N maps to table row N - 1. Edits set a per-matrix changed flag and
 * switch the form to Update mode, and deletions record the removed row's InternalKey in a
 * per-matrix list. Each load method runs a query into its table, appends one blank row for new
 * entries, then calls the matching Refresh method. After a press of item "1" or "26", the
 * second-unit columns are recalculated from the item's conversion fields and per-warehouse
 * quantities.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Transactions;
using log4net;
using Microsoft.Win32;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Gui;
using Fensanix.Sbo.Logex.Shared;
using DataTable = Fensanix.Foundation.SboGui.Data.SboDataTable;

namespace Fensanix.Sbo.Logex.AddOn.Forms {
    /// <summary>
    /// Item data form
    /// </summary>
    public partial class TordeniaItemMasterDataForm : SboForm {
        #region Event methods

        /// <summary>
        /// Acts only after the click, and only when the sender is a tab control. The tab-to-pane
        /// mapping is not in order: TAB101 shows pane 102, TAB102 pane 103 and TAB103 pane 101. A
        /// tab ID not listed leaves PaneLevel unchanged.
        /// </summary>
        private void folder_Click(object sender, ItemEventArgs e) {
            if (e.BeforeAction) {
                return;
            }
            if (sender is SboTabControl) {
                switch (((SboTabControl)sender).UniqueID) {
                    case "TORDENIA_TAB102":
                        PaneLevel = 103;
                        break;
                    case "TORDENIA_TAB104":
                        PaneLevel = 104;
                        break;
                    case "TORDENIA_TAB103":
                        PaneLevel = 101;
                        break;
                    case "TORDENIA_TAB101":
                        PaneLevel = 102;
                        break;
                    case "TORDENIA_TAB105":
                        PaneLevel = 105;
                        break;
                    case "TORDENIA_TAB106":
                        PaneLevel = 106; //No data available yet -> do it when tab is selected
                        // Runs on every after-action click of this tab, not only the first one.
                        RefreshAllergenData();
                        break;
                    case "TORDENIA_TAB107":
                        PaneLevel = 107;
                        break;
                }
            }
        }

        /// <summary>
        /// Opens a detail inventory report limited to this one item by setting the from and to item
        /// codes to the same value. The report covers only the visible warehouses. With an empty
        /// item code, nothing opens.
        /// </summary>
        private void m_btnShowTordeniaInventory_Click(object sender, SboButtonEventArgs e) {
            if (!string.IsNullOrEmpty(m_itemCodeEditText.Value)) {
                var searchParams = new InventoryReportParams();

                searchParams.ItemCodeFrom = m_itemCodeEditText.Value;
                searchParams.ItemCodeTo = m_itemCodeEditText.Value;
                searchParams.SboWarehouses = LogexGuiData.GI.VisibleSboWarehouses.Keys;
                searchParams.GroupBy = InventoryReportGroupByParameter.Detail;

                TordeniaFormFactory.Me.CreateTordeniaInventoryReportForm(this, searchParams);
            }
        }

        /// <summary>
        /// The base handling always runs first. The second-unit and free-column refreshes follow
        /// only after the action, and only for items "1" and "26".
        /// </summary>
        protected override void OnItemPressed(string itemUID, bool beforeAction) {
            base.OnItemPressed(itemUID, beforeAction);

            if ((itemUID == "1") || (itemUID == "26")) {
                if (!beforeAction) {
                    RefreshInventoryMatrixUom2();
                    RefreshInventoryMatrixTordeniaFreeColumn();
                }
            }
        }

        /// <summary>
        /// Sets ActionSucces only for a whole number from 0 to 6; for example, "7" shows the
        /// UomDecimal error and "2.5" fails int.TryParse and shows NotNumeric. An empty field shows
        /// no message and does not set ActionSucces.
        /// </summary>
        private void m_uomDecimalsEditText_Validate(object sender, ItemEventArgs e) {
            if (e.BeforeAction) {
                if (!String.IsNullOrEmpty(m_uomDecimalsEditText.Value)) {
                    int val;
                    if (int.TryParse(m_uomDecimalsEditText.Value, out val)) {
                        if (val >= 0 && val <= 6) {
                            e.ActionSucces = true;
                        } else {
                            Parent.SetStatusBarMessageLocalized("Logex.AddOn.TordeniaItemMasterDataForm.Errors.UomDecimal", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                        }
                    } else {
                        Parent.SetStatusBarMessageLocalized("Logex.AddOn.TordeniaItemMasterDataForm.Errors.NotNumeric", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same 0 to 6 whole-number rule as the first decimals field, here to the
        /// second unit's decimals.
        /// </summary>
        private void m_uom2DecimalsEditText_Validate(object sender, ItemEventArgs e) {
            if (e.BeforeAction) {
                if (!String.IsNullOrEmpty(m_uom2DecimalsEditText.Value)) {
                    int val;
                    if (int.TryParse(m_uom2DecimalsEditText.Value, out val)) {
                        if (val >= 0 && val <= 6) {
                            e.ActionSucces = true;
                        } else {
                            Parent.SetStatusBarMessageLocalized("Logex.AddOn.TordeniaItemMasterDataForm.Errors.UomDecimal", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                        }
                    } else {
                        Parent.SetStatusBarMessageLocalized("Logex.AddOn.TordeniaItemMasterDataForm.Errors.NotNumeric", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the first selected row only while the table holds more than one row, so the
        /// table never becomes empty. The row's InternalKey is added to m_deletedShelfLifes
        /// whatever its value, unlike the quality-status delete, which requires a positive key. The
        /// Freezer suspends redrawing while the table and matrix are rebuilt.
        /// </summary>
        private void m_deleteButton_Click(object sender, SboButtonEventArgs e) {
            int selectedRow = m_shelfLifeMatrix.GetFirstSelectedMatrixRow();
            if (selectedRow >= 0) {
                using (new SboForm.Freezer(this)) {
                    var row = m_shelfLifeDataTable.Rows[selectedRow];
                    var id = Convert.ToInt32(row["InternalKey"]);
                    if (m_shelfLifeDataTable.Rows.Count > 1) {
                        row.Remove();
                        m_deletedShelfLifes.Add(id);
                        RefreshShelfLifeData();
                        m_shelfLifeChanged = true;
                        FormMode = SboFormMode.Update;
                    }
                }
            }
        }

        /// <summary>
        /// Only rows with an InternalKey above 0 can be removed. A row whose key converts to 0 or
        /// less stays, and nothing is recorded for it.
        /// </summary>
        private void m_deleteButtonQualityStatus_Click(object sender, SboButtonEventArgs e) {
            int selectedRow = m_qualityStatusMatrix.GetFirstSelectedMatrixRow();
            if (selectedRow >= 0) {
                using (new SboForm.Freezer(this)) {
                    var row = m_qualityStatusDataTable.Rows[selectedRow];
                    var id = Convert.ToInt32(row["InternalKey"]);
                    if (id > 0) {
                        row.Remove();
                        m_deletedQualityStatusses.Add(id);
                        RefreshQualityStatusData();
                        m_qualityStatusChanged = true;
                        FormMode = SboFormMode.Update;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same rule as the shelf-life delete: at least one row always remains, and the
        /// key is recorded without checking its value.
        /// </summary>
        private void m_deleteButtonMinimumStock_Click(object sender, SboButtonEventArgs e) {
            int selectedRow = m_minimumStockMatrix.GetFirstSelectedMatrixRow();
            if (selectedRow >= 0) {
                using (new SboForm.Freezer(this)) {
                    var row = m_minimumStockDataTable.Rows[selectedRow];
                    var id = Convert.ToInt32(row["InternalKey"]);
                    if (m_minimumStockDataTable.Rows.Count > 1) {
                        row.Remove();
                        m_deletedMinimumStocks.Add(id);
                        RefreshMinimumStockData();
                        m_minimumStockChanged = true;
                        FormMode = SboFormMode.Update;
                    }
                }
            }
        }

        /// <summary>
        /// Runs only after the action and only when something was chosen. It writes the code and
        /// name into table row e.Row - 1 and sets LineNum to the 1-based matrix row. For example,
        /// choosing on matrix row 3 of a three-row table fills table row 2 and appends a fourth,
        /// blank row, so a blank entry row always stays at the end.
        /// </summary>
        private void m_shelfLifeMatrix_ChooseFromList(object sender, SboChooseFromListEventArgs e) {
            if (e.SelectedObjects != null && !e.BeforeAction) {
                string cardCode = e.SelectedCodeValue;
                string cardName = e.SelectedNameValue;

                m_shelfLifeDataTable.SetValue("LineNum", (e.Row - 1), e.Row);
                m_shelfLifeDataTable.SetValue("CardCode", e.Row - 1, cardCode);
                m_shelfLifeDataTable.SetValue("CardName", e.Row - 1, cardName);

                if (m_shelfLifeDataTable.Rows.Count == e.Row) {
                    m_shelfLifeDataTable.Rows.Add();
                }
                RefreshShelfLifeData();
                m_shelfLifeChanged = true;
                FormMode = SboFormMode.Update;
            }
        }

        /// <summary>
        /// Applies the same write-and-append logic as the shelf-life chooser, to the quality-status
        /// table.
        /// </summary>
        private void m_qualityStatusMatrix_ChooseFromList(object sender, SboChooseFromListEventArgs e) {
            if (e.SelectedObjects != null && !e.BeforeAction) {
                string cardCode = e.SelectedCodeValue;
                string cardName = e.SelectedNameValue;

                m_qualityStatusDataTable.SetValue("LineNum", (e.Row - 1), e.Row);
                m_qualityStatusDataTable.SetValue("CardCode", e.Row - 1, cardCode);
                m_qualityStatusDataTable.SetValue("CardName", e.Row - 1, cardName);

                if (m_qualityStatusDataTable.Rows.Count == e.Row) {
                    m_qualityStatusDataTable.Rows.Add();
                }
                RefreshQualityStatusData();
                m_qualityStatusChanged = true;
                FormMode = SboFormMode.Update;
            }
        }

        /// <summary>
        /// Before the action, a non-empty shelf-life value is copied to the table, while clearing
        /// that cell leaves the old value in the table. The country code is copied even when empty.
        /// </summary>
        private void m_shelfLifeMatrix_Validate(object sender, SboMatrixEventArgs e) {
            if (e.ColumnID == "TORDENIA_00007" && e.BeforeAction) {
                string val = this.m_shelfLifeMatrix.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value;
                if (!string.IsNullOrEmpty(val)) {
                    m_shelfLifeDataTable.SetValue("ShelfLife", e.Row - 1, val);
                    m_shelfLifeChanged = true;
                }
            } else if (e.ColumnID == "TORDENIA_00008") {
                if (e.BeforeAction) {
                    string val = this.m_shelfLifeMatrix.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value;
                    m_shelfLifeDataTable.SetValue("CountryCode", e.Row - 1, val);
                    m_shelfLifeChanged = true;
                } else
                if (!string.IsNullOrEmpty(this.m_shelfLifeMatrix.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value) &&
                    m_shelfLifeDataTable.Rows.Count == e.Row) {

                    using (new SboForm.Freezer(this)) {
                        m_shelfLifeDataTable.Rows.Add();
                        m_shelfLifeMatrix.AddRow();

                        // The new matrix row is e.Row + 1; all five of its visible columns are
                        // blanked.
                        m_shelfLifeMatrixInternalKeyColumn.GetCell(e.Row + 1).Value = "";
                        m_shelfLifeMatrixCountryCodeColumn.GetCell(e.Row + 1).Value = "";
                        m_shelfLifeMatrixCardCodeColumn.GetCell(e.Row + 1).Value = "";
                        m_shelfLifeMatrixCardNameColumn.GetCell(e.Row + 1).Value = "";
                        m_shelfLifeMatrixShelfLifeColumn.GetCell(e.Row + 1).Value = "";
                        ((SboMatrixEditTextCell)this.m_shelfLifeMatrixCountryCodeColumn.GetCell(e.Row)).Active = true;
                    }
                }
            }
        }

        /// <summary>
        /// Only the status combo column is handled, and only before the action. No selection or an
        /// empty value leaves the table and the changed flag as they were.
        /// </summary>
        private void m_qualityStatusMatrix_Validate(object sender, SboMatrixEventArgs e) {
            if (e.ColumnID == "TORDENIA_Q_007" && e.BeforeAction) {
                var comboBoxSelectedValue = this.m_qualityStatusMatrix.GetCell<SboMatrixComboBoxCell>(e.ColumnID, e.Row).Selected;
                if (comboBoxSelectedValue != null && !string.IsNullOrEmpty(comboBoxSelectedValue.Value)) {
                    m_qualityStatusDataTable.SetValue("QualityStatusCode", e.Row - 1, comboBoxSelectedValue.Value);
                    m_qualityStatusChanged = true;
                }
            }
        }

        /// <summary>
        /// A click on the header row (row 0) is cancelled. Selecting the clicked row here is what
        /// lets the delete button find it through GetFirstSelectedMatrixRow.
        /// </summary>
        private void m_shelfLifeMatrix_Click(object sender, SboMatrixEventArgs e) {
            if (e.Row == 0) {
                e.Cancel = true;
            } else if (e.BeforeAction) {
                m_shelfLifeMatrix.SelectRow(e.Row);
            }
        }

        /// <summary>
        /// All three columns are copied to the table before the action only. The card code is
        /// copied only when non-empty, but the warehouse and quantity are copied even when empty,
        /// and the quantity is stored as the cell's text.
        /// </summary>
        private void m_minimumStockMatrix_Validate(object sender, SboMatrixEventArgs e) {
            if (e.ColumnID == "TORDENIA_00289" && e.BeforeAction) {
                string val = this.m_minimumStockMatrix.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value;
                if (!string.IsNullOrEmpty(val)) {
                    m_minimumStockDataTable.SetValue("CardCode", e.Row - 1, val);
                    m_minimumStockChanged = true;
                }
            } else if (e.ColumnID == "TORDENIA_00291" && e.BeforeAction) {
                string val = this.m_minimumStockMatrix.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value;
                m_minimumStockDataTable.SetValue("SboWhsCode", e.Row - 1, val);
                m_minimumStockChanged = true;
            } else if (e.ColumnID == "TORDENIA_00292" && e.BeforeAction) {
                string val = this.m_minimumStockMatrix.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value;
                m_minimumStockDataTable.SetValue("Quantity", e.Row - 1, val);
                m_minimumStockChanged = true;
            }
        }

        /// <summary>
        /// Cancels header-row clicks and selects the clicked row, so the minimum-stock delete has a
        /// row to act on.
        /// </summary>
        private void m_minimumStockMatrix_Click(object sender, SboMatrixEventArgs e) {
            if (e.Row == 0) {
                e.Cancel = true;
            } else if (e.BeforeAction) {
                m_minimumStockMatrix.SelectRow(e.Row);
            }
        }

        /// <summary>
        /// The changed flag is cleared on every call, before and after the action. The refresh and
        /// Update mode at the end therefore happen only when this event itself wrote a value.
        /// </summary>
        private void m_minimumStockMatrix_ChooseFromList(object sender, SboChooseFromListEventArgs e) {
            m_minimumStockChanged = false;
            if (e.ColumnID == "TORDENIA_00289") {
                if (e.SelectedObjects != null && !e.BeforeAction) {
                    string cardCode = e.SelectedCodeValue;
                    string cardName = e.SelectedNameValue;

                    m_minimumStockDataTable.SetValue("LineNum", (e.Row - 1), e.Row);
                    m_minimumStockDataTable.SetValue("CardCode", e.Row - 1, cardCode);
                    m_minimumStockDataTable.SetValue("CardName", e.Row - 1, cardName);

                    // A pick on the last row adds a blank row to both the table and the matrix,
                    // inside one Freezer.
                    if (m_minimumStockDataTable.Rows.Count == e.Row) {
                        using (new SboForm.Freezer(this)) {
                            m_minimumStockDataTable.Rows.Add();
                            m_minimumStockMatrix.AddRow();
                        }
                    }
                    m_minimumStockChanged = true;
                }
            } else if (e.ColumnID == "TORDENIA_00291") {
                if (e.SelectedObjects != null && !e.BeforeAction) {
                    string whsCode = e.SelectedCodeValue;
                    m_minimumStockDataTable.SetValue("SboWhsCode", e.Row - 1, whsCode);
                    m_minimumStockChanged = true;
                }
            }
            if (m_minimumStockChanged) {
                RefreshMinimumStockData();
                FormMode = SboFormMode.Update;
            }
        }

        private void m_qualityStatusMatrix_Click(object sender, SboMatrixEventArgs e) {
            if (e.Row == 0) {
                e.Cancel = true;
            } else if (e.BeforeAction) {
                m_qualityStatusMatrix.SelectRow(e.Row);
            }
        }

        /// <summary>
        /// The counter is raised for the body and lowered in finally. A nested call runs while one
        /// is in progress, but a third nested call does nothing, because the counter check fails
        /// once it reaches 2. When the tab is not yet selected, it selects that tab and the
        /// inventory sub-tab and shows pane 101, the same pane TAB103 maps to.
        /// </summary>
        private void m_fensanixTabControl_Click(object sender, ItemEventArgs e) {
            if (!e.BeforeAction && m_isSelectingFensanixTabControl < 2) {
                try {
                    m_isSelectingFensanixTabControl++;
                    using (new SboForm.Freezer(this)) {
                        if (!m_fensanixTabControl.Selected) {
                            m_fensanixTabControl.Select();
                            m_subTabInventoryControl.Select();
                            PaneLevel = 101;
                        }
                    }
                } finally {
                    m_isSelectingFensanixTabControl--;
                }
            }
        }
        #endregion


        /// <summary>
        /// Any failure is logged at Debug level and shown in the status bar, and is not rethrown.
        /// In that case the blank row and refresh may not happen.
        /// </summary>
        private void LoadShelfLifeData() {
            try {
                string query = SboCommands.GetQueryGetAllShelfLifesOfItem( m_itemCodeEditText.Value, this.Parent.SboConnection.DbCultureInfo);
                this.m_shelfLifeDataTable.ExecuteQuery(query);
                // Adds the blank entry row that the chooser and validate handlers fill in and
                // extend.
                m_shelfLifeDataTable.Rows.Add();
                RefreshShelfLifeData();

            } catch (Exception ex) {
                s_log.Debug(ex.Message, ex);
                this.Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
        }

        /// <summary>
        /// Loads the quality-status table the same way: query, one blank entry row, then refresh,
        /// with errors shown but not rethrown.
        /// </summary>
        private void LoadQualityStatusData() {
            try {
                string query = SboCommands.GetAllQualityStatussesOfItem( m_itemCodeEditText.Value, this.Parent.SboConnection.DbCultureInfo);
                this.m_qualityStatusDataTable.ExecuteQuery(query);
                m_qualityStatusDataTable.Rows.Add();
                RefreshQualityStatusData();

            } catch (Exception ex) {
                s_log.Debug(ex.Message, ex);
                this.Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
        }

        private void LoadMinimumStockData() {
            try {
                string query;
                // The separate SBO connection is used only to build the query text. It is disposed
                // before the query runs through the data table.
                using (var sboConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection()) {
                    query = (new TordeniaMinimumCustomerStockLevelProvider(sboConn)).GetQueryGetMinimumStockLevelForItem(m_itemCodeEditText.Value);
                }
                this.m_minimumStockDataTable.ExecuteQuery(query);
                m_minimumStockDataTable.Rows.Add();
                RefreshMinimumStockData();

            } catch (Exception ex) {
                s_log.Debug(ex.Message, ex);
                this.Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
        }

        /// <summary>
        /// Runs only while the inventory matrix is visible and m_refreshUom2 is set. The flag is
        /// cleared before any work, so later calls skip until it is set to true again.
        /// </summary>
        private void RefreshInventoryMatrixUom2() {
            if (!m_inventoryMatrix.Visible || !m_refreshUom2) {
                return;
            }
            m_refreshUom2 = false;

            // Item fields are parsed with the database culture, while results are formatted with
            // the form's language. A field that fails to parse leaves its variable at 0.
            var dbCulture = this.Parent.SboConnection.DbCultureInfo;
            var theCulture = this.Parent.Language;
            double unitsPerUom2;
            double.TryParse(m_itemDBDataSource.GetValue("U_TORDENIA_DQU2", 0), NumberStyles.Float, dbCulture, out unitsPerUom2);
            int uom2Decimals;
            int.TryParse(m_itemDBDataSource.GetValue("U_TORDENIA_UM2D", 0), NumberStyles.Integer, dbCulture, out uom2Decimals);
            // Only the exact value "Y" selects the inverse branch. In that branch stock comes
            // straight in the second unit, and the document quantities are multiplied by
            // U_TORDENIA_DQUM instead of divided by U_TORDENIA_DQU2.
            bool isInverseConversion = m_itemDBDataSource.GetValue("U_TORDENIA_ICAW", 0) == "Y";
            double uomPerUom2;
            double.TryParse(m_itemDBDataSource.GetValue("U_TORDENIA_DQUM", 0), NumberStyles.Float, dbCulture, out uomPerUom2);

            var quantityByWhs = new TordeniaSortedDictionary<string, double>();
            var quantityInUom2ByWhs = new TordeniaSortedDictionary<string, double>();

            if (!isInverseConversion) {
                // 5e-07 is the zero threshold used throughout this method; a missing or unparsable
                // U_TORDENIA_DQU2 leaves unitsPerUom2 at 0, so no shippable query runs and every
                // second-unit cell is cleared.
                if (unitsPerUom2 > 5e-07) {
                    using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo)) {
                        string deleteQuery;
                        string shippableQuery = SboCommands.GetShippableItemQuantityPerWarehouse(m_itemCodeEditText.Value, dbConnection.DbCultureInfo, dbConnection.DbTool, out deleteQuery);

                        // On MSSQL, the optional delete query and the shippable query run in one
                        // TransactionScope. If either throws, Complete is never reached, so the
                        // scope does not commit. On other servers only the shippable query runs,
                        // and deleteQuery is not used.
                        if (dbConnection.DbTool.DbServerType == DbServerType.MSSQL) {
                            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope()) {
                                System.Data.Common.DbCommand command = dbConnection.CreateCommand();

                                if (!StringHelper.IsNullOrEmptyOrWhitespace(Whitespace.All, deleteQuery)) {
                                    command.CommandText = "--[RA-]\r\n"
                                                        + deleteQuery;
                                    command.ExecuteNonQuery();
                                }

                                using (var recordset = SboRecordsetHelper.RunQuery(s_log, shippableQuery, dbConnection)) {
                                    while (!recordset.EoF) {
                                        // A warehouse code that appears twice keeps the later
                                        // row's quantity.
                                        quantityByWhs[recordset.GetTypedValue<string>("SboWhsCode")] = recordset.GetTypedValue<double>("Quantity");
                                        recordset.MoveNext();
                                    }
                                }
                                ts.Complete();
                            }
                        } else {
                            using (var recordset = SboRecordsetHelper.RunQuery(s_log, shippableQuery, dbConnection)) {
                                while (!recordset.EoF) {
                                    quantityByWhs[recordset.GetTypedValue<string>("SboWhsCode")] = recordset.GetTypedValue<double>("Quantity");
                                    recordset.MoveNext();
                                }
                            }
                        }
                    }
                }
                using (new SboForm.Freezer(this)) {
                    int rowsCount = this.m_inventoryMatrix.RowCount;
                    // Matrix rows are 1-based, and the loop stops before RowCount, so the last
                    // matrix row is not updated.
                    for (int mtxRow = 1; mtxRow < rowsCount; mtxRow++) {
                        string uom2QtyWHS = null;
                        double qtyWHSValue;
                        double.TryParse(this.m_inventoryMatrix.GetCell<SboMatrixEditTextCell>("7", mtxRow).Value, NumberStyles.Float, dbCulture, out qtyWHSValue);
                        if (unitsPerUom2 > 5e-07) {
                            if (qtyWHSValue <= -5e-07 || qtyWHSValue >= 5e-07) {
                                // For example, with unitsPerUom2 = 12 and column 7 = 30, the cell
                                // gets 30 / 12 = 2.5, formatted as "2.50" when uom2Decimals is 2.
                                // Values within ±5e-07 write null and clear the cell.
                                uom2QtyWHS = (qtyWHSValue / unitsPerUom2).ToString("N" + uom2Decimals, theCulture);
                            }
                        }
                        m_inventoryMatrix.InternalSboMatrixObject
                                         .SetCellWithoutValidation(mtxRow, "U_TORDENIA_UOM2QTY_WH", uom2QtyWHS);

                        uom2QtyWHS = null;
                        double qtyCFValue;
                        double.TryParse(this.m_inventoryMatrix.GetCell<SboMatrixEditTextCell>("6", mtxRow).Value, NumberStyles.Float, dbCulture, out qtyCFValue);
                        if (unitsPerUom2 > 5e-07) {
                            if (qtyCFValue <= -5e-07 || qtyCFValue >= 5e-07) {
                                uom2QtyWHS = (qtyCFValue / unitsPerUom2).ToString("N" + uom2Decimals, theCulture);
                            }
                        }
                        m_inventoryMatrix.InternalSboMatrixObject
                                         .SetCellWithoutValidation(mtxRow, "U_TORDENIA_UOM2QTY_CF", uom2QtyWHS);

                        uom2QtyWHS = null;
                        double.TryParse(this.m_inventoryMatrix.GetCell<SboMatrixEditTextCell>("5", mtxRow).Value, NumberStyles.Float, dbCulture, out qtyWHSValue);
                        if (unitsPerUom2 > 5e-07) {
                            if (qtyWHSValue <= -5e-07 || qtyWHSValue >= 5e-07) {
                                uom2QtyWHS = (qtyWHSValue / unitsPerUom2).ToString("N" + uom2Decimals, theCulture);
                            }
                        }
                        m_inventoryMatrix.InternalSboMatrixObject
                                         .SetCellWithoutValidation(mtxRow, "U_TORDENIA_UOM2QTY_OR", uom2QtyWHS);

                        uom2QtyWHS = null;
                        string whsCode = this.m_inventoryMatrix.GetCell<SboMatrixEditTextCell>("1", mtxRow).Value;
                        // A warehouse missing from the shippable results sets the quantity to 0,
                        // which clears the available cell.
                        quantityByWhs.TryGetValue(whsCode, out qtyWHSValue);
                        if (unitsPerUom2 > 5e-07) {
                            if (qtyWHSValue <= -5e-07 || qtyWHSValue >= 5e-07) {
                                // Available equals shippable minus the column 6 value parsed
                                // earlier in this iteration, converted. For example, with
                                // shippable 60, column 6 = 24 and unitsPerUom2 = 12, the result is
                                // (60 - 24) / 12 = 3, shown as "3.00".
                                uom2QtyWHS = ((qtyWHSValue - qtyCFValue) / unitsPerUom2).ToString("N" + uom2Decimals, theCulture);
                            }
                        }
                        m_inventoryMatrix.InternalSboMatrixObject
                                         .SetCellWithoutValidation(mtxRow, "U_TORDENIA_UOM2QTY_AV", uom2QtyWHS);
                    }
                }
            } else {
                using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo)) {
                    // The query returns each warehouse's stock in both units. This branch reads
                    // only QuantityUom2 later.
                    string query = SboCommands.GetQueryGetStockQuantityByWarehouse(m_itemCodeEditText.Value, dbConnection.DbTool);
                    using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, dbConnection)) {
                        while (!recordset.EoF) {
                            quantityByWhs[recordset.GetTypedValue<string>("SboWhsCode")] = recordset.GetTypedValue<double>("Quantity");
                            quantityInUom2ByWhs[recordset.GetTypedValue<string>("SboWhsCode")] = recordset.GetTypedValue<double>("QuantityUom2");
                            recordset.MoveNext();
                        }
                    }
                }
                using (new SboForm.Freezer(this)) {
                    int rowsCount = this.m_inventoryMatrix.RowCount;
                    for (int mtxRow = 1; mtxRow < rowsCount; mtxRow++) {
                        double doubleValue;
                        double qtyCFUom2 = 0.0, qtyCFUom1 = 0.0;
                        string whsCode = this.m_inventoryMatrix.GetCell<SboMatrixEditTextCell>("1", mtxRow).Value;
                        quantityInUom2ByWhs.TryGetValue(whsCode, out doubleValue);
                        string uom2QtyWHS = null;

                        // The stored second-unit stock is shown as is, without conversion. A
                        // warehouse missing from the query results gives 0, which clears the cell.
                        if (doubleValue <= -5e-07 || doubleValue >= 5e-07) {
                            uom2QtyWHS = doubleValue.ToString("N" + uom2Decimals, theCulture);
                        }
                        m_inventoryMatrix.InternalSboMatrixObject
                                         .SetCellWithoutValidation(mtxRow, "U_TORDENIA_UOM2QTY_WH", uom2QtyWHS);

                        uom2QtyWHS = null;
                        double.TryParse(this.m_inventoryMatrix.GetCell<SboMatrixEditTextCell>("6", mtxRow).Value, NumberStyles.Float, dbCulture, out qtyCFUom1);
                        // Without a usable U_TORDENIA_DQUM factor, the column 6 and column 5 values
                        // stay 0 in the second unit.
                        if (uomPerUom2 > 5e-07) {
                            if (qtyCFUom1 <= -5e-07 || qtyCFUom1 >= 5e-07) {
                                qtyCFUom2 = qtyCFUom1 * uomPerUom2;
                                uom2QtyWHS = qtyCFUom2.ToString("N" + uom2Decimals, theCulture);
                            }
                        }
                        m_inventoryMatrix.InternalSboMatrixObject
                                         .SetCellWithoutValidation(mtxRow, "U_TORDENIA_UOM2QTY_CF", uom2QtyWHS);

                        uom2QtyWHS = null;
                        double qtyOrUom1 = 0.0, qtyOrUom2 = 0.0;
                        // The value is converted like column 6: for example, column 5 = 6 with
                        // uomPerUom2 = 0.5 gives 3.
                        double.TryParse(this.m_inventoryMatrix.GetCell<SboMatrixEditTextCell>("5", mtxRow).Value, NumberStyles.Float, dbCulture, out qtyOrUom1);
                        if (uomPerUom2 > 5e-07) {
                            if (qtyOrUom1 <= -5e-07 || qtyOrUom1 >= 5e-07) {
                                qtyOrUom2 = qtyOrUom1 * uomPerUom2;
                                uom2QtyWHS = qtyOrUom2.ToString("N" + uom2Decimals, theCulture);
                            }
                        }
                        m_inventoryMatrix.InternalSboMatrixObject
                                         .SetCellWithoutValidation(mtxRow, "U_TORDENIA_UOM2QTY_OR", uom2QtyWHS);

                        uom2QtyWHS = null;
                        // Both converted values stay 0 when their cell is near zero or the factor
                        // is unusable, and the total then falls back to the stored second-unit
                        // stock. For example, 40 stored plus 3 from column 5 minus 5 from column 6
                        // (10 × 0.5) gives 38.
                        var qtyAV = doubleValue + qtyOrUom2 - qtyCFUom2;
                        if (qtyAV <= -5e-07 || qtyAV >= 5e-07) {
                            uom2QtyWHS = qtyAV.ToString("N" + uom2Decimals, theCulture);
                        }
                        m_inventoryMatrix.InternalSboMatrixObject
                                         .SetCellWithoutValidation(mtxRow, "U_TORDENIA_UOM2QTY_AV", uom2QtyWHS);
                    }
                }
            }
        }
    }
}
