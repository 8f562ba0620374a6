/*
 * Shows serial numbers that are still marked in stock but no longer appear in the stock records,
 * and lets the user clear their in-stock flag. The user picks an adjusting type in the combo box
 * and, optionally, an item from the choose-from-list. Either change calls LoadFormData, which
 * builds the query for that type, restricts the item list to items the query can return, runs the
 * query into a form data table and binds it to the grid. The update button reads the keys of the
 * selected grid rows, passes them to TordeniaSerialNumberProvider.SetInStock with false, and
 * reloads the grid with the same item code.
 */
using System;
using Fensanix.Foundation;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Grid;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.SboGui.SboXml;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Gui;
using Fensanix.Sbo.Logex.Shared;
using Fensanix.Foundation.Data.DbClient;
using SAPbouiCOM;
using System.Collections.ObjectModel;
using System.Text;
using System.Xml;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// The layout comes from the embedded .srf resource named here. Because the class implements
    /// IFormXmlProcessor, its ProcessFormXml method localizes form XML text before it is returned.
    /// </summary>
    [SboForm(SboFormLoadType.XmlFile, "TORDENIA_0051", "TORDENIA_0049", SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaCycleCountTordeniaSerialNumbersForm.srf")]
    public class TordeniaCycleCountTordeniaSerialNumbersForm : SboForm, IFormXmlProcessor
    {
        #region private static fields

        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region private static class Definitions

        /// <summary>
        /// Control, data source and data table ids used by the form, plus the grid column positions
        /// that the queries in BuildQuery produce.
        /// </summary>
        private static class Definitions
        {
            public const string BTN_UPDATE_ID = "TORDENIA_B_01";
            public const string CANCEL_BUTTON_ID = "2";

            public const string LBL_TYPE_ID = "TORDENIA_L_01";
            public const string CMB_TYPE_ID = "TORDENIA_C_01";

            public const string ITEM_DS_ID = "OITMDS";

            public const string LBL_ITEM_ID = "TORDENIA_L_02";
            public const string TXT_ITEM_ID = "TORDENIA_E_02";
            public const string TXT_ITEM_NAME_ID = "TORDENIA_E_02_2";
            public const string CFL_ITEM_ID = "TORDENIA_CL_01";

            public const string GRD_SERIAL_NUMBERS_ID = "TORDENIA_G_01";

            public const string DATA_TABLE_ID = "TORDENIA_D_01";

            /// <summary>
            /// Both queries shown below select InternalKey first, so column 0 holds the key that
            /// GetSelectedSerialKeys reads. InternalKey, SerialNumber, Information1 and
            /// Information2 come before ItemCode, which puts ItemCode at index 4. Reordering the
            /// SELECT lists means updating these two indices.
            /// </summary>
            public const int GRID_COLUMN_INDEX_SERIAL_KEY = 0;
            public const int GRID_COLUMN_INDEX_ITEM_CODE = 4;
        }

        #endregion

        #region private enums

        /// <summary>
        /// The numeric values become the combo box valid values ("1", "2", "3"). LoadFormData and
        /// the update handler read them back with int.TryParse and a cast.
        /// </summary>
        private enum AdjustingTypes
        {
            SerialNumbersWithTrackLocationWithoutLUID = 1,
            SAPSerialNumbersWithTrackLocation = 2,
            TORDENIASerialNumbersWithoutTrackLocationWithBatch = 3
        }

        #endregion

        #region private objects / controls

        private SboComboBox m_cmbType;

        /// <summary>
        /// Holds the chosen item code. The item edit text is bound to it in Initialize, and the
        /// choose-from-list handler writes to it.
        /// </summary>
        private SboUserDataSource m_itemDS;
        private SboChooseFromList m_itemChooseFromList;
        private SboEditText m_txtItem;
        private SboEditText m_txtItemName;

        private SboButton m_btnUpdate;

        private SboGrid m_grdSerialNumbers;

        /// <summary>
        /// Created on the first LoadFormData call and reused after that, so it is null until data
        /// has been loaded once.
        /// </summary>
        private SboDataTable m_tblSerialNumbers;

        #endregion
        
        #region constructors and destructors

        public TordeniaCycleCountTordeniaSerialNumbersForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        #endregion


        #region public override methods

        /// <summary>
        /// Wires controls and handlers, fills the type combo, then binds the item field. The valid
        /// values have to exist before SetSelection(0) selects the first one, and the user data
        /// source has to be added before BindToUserDataSource refers to its id.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // Button Update
            this.m_btnUpdate = this.Controls.Get<SboButton>(Definitions.BTN_UPDATE_ID);
            this.m_btnUpdate.Click += new EventHandler<SboButtonEventArgs>(this.m_btnUpdate_Click);

            // Grid
            this.m_grdSerialNumbers = this.Controls.Get<SboGrid>(Definitions.GRD_SERIAL_NUMBERS_ID);

            this.m_cmbType = this.Controls.Get<SboComboBox>(Definitions.CMB_TYPE_ID);
            this.m_cmbType.Select += new EventHandler<SboComboBoxEventArgs>(this.m_cmbType_Select);
            // Keeps a type change from altering the form mode, since this selection is a filter
            // and not data to save.
            this.m_cmbType.AffectsFormMode = false;
            // add valid values
            this.m_cmbType.DisplayValidValueDescription = true;
            // Each valid value stores the enum number as its value and a localized text as its
            // description. DisplayValidValueDescription makes the combo show that text.
            this.m_cmbType.ValidValues.AddLocalizedDescription(((int)AdjustingTypes.SerialNumbersWithTrackLocationWithoutLUID).ToString(),
                                                               @"Logex.AddOn.CycleCountTordeniaSerialNumbersForm.SerialNumbersWithTrackLocationWithoutLUID",
                                                               this.Parent.ScreenLocalizer);
            this.m_cmbType.ValidValues.AddLocalizedDescription(((int)AdjustingTypes.SAPSerialNumbersWithTrackLocation).ToString(),
                                                               @"Logex.AddOn.CycleCountTordeniaSerialNumbersForm.SAPSerialNumbersWithTrackLocation",
                                                               this.Parent.ScreenLocalizer);
            this.m_cmbType.ValidValues.AddLocalizedDescription(((int)AdjustingTypes.TORDENIASerialNumbersWithoutTrackLocationWithBatch).ToString(),
                                                               @"Logex.AddOn.CycleCountTordeniaSerialNumbersForm.TORDENIASerialNumbersWithoutTrackLocationWithBatch",
                                                               this.Parent.ScreenLocalizer);

            // cfl for item
            this.m_itemChooseFromList = this.ChooseFromLists.Get(Definitions.CFL_ITEM_ID);

            // User Data Source
            this.m_itemDS = this.UserDataSources.Add(Fensanix.Sbo.Logex.AddOn.Forms.TordeniaCycleCountTordeniaSerialNumbersForm.Definitions.ITEM_DS_ID, 20);
            // Edit Text
            this.m_txtItem = this.Controls.Get<SboEditText>(Definitions.TXT_ITEM_ID);
            // Like the combo box, the item field is a filter, so editing it should not change the
            // form mode.
            this.m_txtItem.AffectsFormMode = false;
            this.m_txtItem.ChooseFromList += new EventHandler<SboChooseFromListEventArgs>(this.m_txtItem_ChooseFromList);
            // the item name added to the form, because the item code should be change to the rigth ugly item code
            this.m_txtItemName = this.Controls.Get<SboEditText>(Definitions.TXT_ITEM_NAME_ID);
            // The chosen item code is written to the data source in the choose-from-list handler,
            // and this binding makes the edit text show it. The ItemCode alias ties the list to
            // the item code field.
            this.m_txtItem.BindToUserDataSource(Definitions.ITEM_DS_ID);
            this.m_txtItem.SetChooseFromList(Definitions.CFL_ITEM_ID, @"ItemCode");

            // set first value
            this.m_cmbType.SetSelection(0);

            //Desabling some menu items
            this.DisableMenu("1290");
            this.DisableMenu("1289");
            this.DisableMenu("1288");
            this.DisableMenu("1291");
            this.DisableMenu("1293");
            this.DisableMenu("1281");
        }

        #endregion

        #region private methods

        /// <summary>
        /// Does nothing when no type is selected, when no grid row is selected, or when the type is
        /// not one of the three enum values. Otherwise it sends the selected keys to SetInStock
        /// with false inside one open connection, then rebuilds the grid from the database. All
        /// three types share the same update; they differ only in which rows LoadFormData lists.
        /// </summary>
        private void m_btnUpdate_Click(object sender, SboButtonEventArgs e)
        {
            int type;
            if (!int.TryParse(this.m_cmbType.SelectedValue, out type))
            {
                return;
            }

            using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                // GetSelectedSerialKeys returns null, not an empty collection, when nothing is
                // selected, so both checks below are needed.
                Collection<int> serialKeys = this.GetSelectedSerialKeys();
                TordeniaSerialNumberProvider serialNumberProvider = new TordeniaSerialNumberProvider(dbConnection);

                if (serialKeys != null && serialKeys.Count > 0)
                {
                    switch ((AdjustingTypes)type)
                    {
                        case AdjustingTypes.SerialNumbersWithTrackLocationWithoutLUID:
                        case AdjustingTypes.SAPSerialNumbersWithTrackLocation:
                        case AdjustingTypes.TORDENIASerialNumbersWithoutTrackLocationWithBatch:
                            {
                                serialNumberProvider.SetInStock(serialKeys, false);
                                // Reloads with the item currently in the edit text, so the item
                                // filter stays the same after the update.
                                this.LoadFormData(this.m_txtItem.Value);
                            }
                            break;
                        default:
                            {
                                return;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Reloads only after the selection has been applied (BeforeAction false), because
        /// SelectedValue holds the new type only then. An empty item field lists serial numbers of
        /// every matching item, since the queries add the ItemCode filter only for a non-empty
        /// code.
        /// </summary>
        private void m_cmbType_Select(object sender, SboComboBoxEventArgs e)
        {
            if (!e.BeforeAction)
            {
                this.LoadFormData(this.m_txtItem.Value);
            }
        }

        /// <summary>
        /// Acts after the user has confirmed a choice. A cancelled or empty choice leaves the form
        /// as it was. The code goes to the bound data source and the name to the separate name
        /// field, and the grid is reloaded for that code.
        /// </summary>
        private void m_txtItem_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            if (!e.BeforeAction && !string.IsNullOrEmpty(e.SelectedCodeValue))
            {
                this.m_itemDS.Value = e.SelectedCodeValue; //retrieves the CODE of user choice
                this.m_txtItemName.Value = e.SelectedNameValue; // retrieves the NAME of user choice
                this.LoadFormData(e.SelectedCodeValue);
            }
        }

        protected override void OnFormClose(SboForm sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// The grid can be sorted, so a grid row number need not equal the data table row. Each
        /// selected row is mapped through GetDataTableRowIndex before column 0 is read. For
        /// example, if sorting puts table row 3 in grid row 0, selecting grid row 0 returns the
        /// InternalKey stored in table row 3.
        /// </summary>
        private Collection<int> GetSelectedSerialKeys()
        {
            int[] selectedRows = this.m_grdSerialNumbers.GetSelectedRows();

            if (selectedRows.Length == 0)
            {
                return null;
            }

            Collection<int> selectedSerialKeys = new Collection<int>();

            foreach (int row in selectedRows)
            {
                int dataTableRowIndex = this.m_grdSerialNumbers.GetDataTableRowIndex(row);
                selectedSerialKeys.Add(Convert.ToInt32(this.m_tblSerialNumbers.GetValue(Definitions.GRID_COLUMN_INDEX_SERIAL_KEY, dataTableRowIndex)));
            }

            return selectedSerialKeys;
        }

        /// <summary>
        /// Rebuilds the item choose-from-list conditions and the grid for the selected type inside
        /// one Freezer scope. The form's settings are disabled while this runs and re-enabled at
        /// the end with MatrixUID pointing at the serial number grid. If no type is selected, it
        /// returns before touching anything.
        /// </summary>
        private void LoadFormData(string itemCode)
        {
            using (new Freezer(this))
            {
                int type;
                if (!int.TryParse(this.m_cmbType.SelectedValue, out type))
                {
                    return;
                }

                this.InternalSboFormObject.Settings.Enabled = false;

                //removing all conditions except 'Item of group'
                this.m_itemChooseFromList.ClearConditions();
                using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                {
                    string keysQuery = null;
                    switch ((AdjustingTypes)type)
                    {
                        // The query for this type is built by SboCommands; the other two come from
                        // BuildQuery in this class.
                        case AdjustingTypes.SerialNumbersWithTrackLocationWithoutLUID:
                            keysQuery = SboCommands.GetSerialNumberWithTrackLocationWithoutLUIDInStock(itemCode, dbConnection.DbCultureInfo, dbConnection.DbTool);
                            // Each type limits the choose-from-list to items whose ManSerNum,
                            // U_TORDENIA_HSER and U_TORDENIA_TLSN flags match what that type's query filters
                            // on. This way the user can only pick items that can appear in the
                            // list.
                            this.m_itemChooseFromList.Conditions.ChangeCondition("ManSerNum", SboConditionOperation.Equal, "N", SboConditionReleationship.And);
                            this.m_itemChooseFromList.Conditions.ChangeCondition("U_TORDENIA_HSER", SboConditionOperation.Equal, "Y", SboConditionReleationship.And);
                            this.m_itemChooseFromList.Conditions.ChangeCondition("U_TORDENIA_TLSN", SboConditionOperation.Equal, "Y", SboConditionReleationship.And);
                            break;
                        case AdjustingTypes.SAPSerialNumbersWithTrackLocation:
                            keysQuery = BuildQuery.GetSAPSerialNumbersWithTrackLocation(itemCode, dbConnection.DbCultureInfo, dbConnection.DbTool);
                            this.m_itemChooseFromList.Conditions.ChangeCondition("ManSerNum", SboConditionOperation.Equal, "Y", SboConditionReleationship.And);
                            this.m_itemChooseFromList.Conditions.ChangeCondition("U_TORDENIA_HSER", SboConditionOperation.Equal, "N", SboConditionReleationship.And);
                            this.m_itemChooseFromList.Conditions.ChangeCondition("U_TORDENIA_TLSN", SboConditionOperation.Equal, "Y", SboConditionReleationship.And);
                            break;
                        case AdjustingTypes.TORDENIASerialNumbersWithoutTrackLocationWithBatch:
                            keysQuery = BuildQuery.GetTORDENIASerialNumbersWithoutTrackLocationWithBatch(itemCode, dbConnection.DbCultureInfo, dbConnection.DbTool);
                            this.m_itemChooseFromList.Conditions.ChangeCondition("ManSerNum", SboConditionOperation.Equal, "N", SboConditionReleationship.And);
                            this.m_itemChooseFromList.Conditions.ChangeCondition("U_TORDENIA_HSER", SboConditionOperation.Equal, "Y", SboConditionReleationship.And);
                            this.m_itemChooseFromList.Conditions.ChangeCondition("U_TORDENIA_TLSN", SboConditionOperation.Equal, "N", SboConditionReleationship.And);
                            break;
                    }

                    // The type conditions above end in And, so the conditions added here are
                    // chained to them. With visible item groups, the list is limited to inventory
                    // items in those groups. Without any, it is limited to inventory items only.
                    if (LogexGuiData.GI.VisibleItemGroups.Count > 0)
                    {
                        this.m_itemChooseFromList.Conditions.Add(@"InvntItem", SboConditionOperation.Equal, @"Y", SboConditionReleationship.And);
                        if (LogexGuiData.GI.VisibleItemGroups.Count > 1)
                        {
                            // In this group (OR)
                            this.m_itemChooseFromList.Conditions.Add(1, @"ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[0].ToString(), SboConditionReleationship.Or, 0);
                            for (int index = 1; index < LogexGuiData.GI.VisibleItemGroups.Count - 1; index++)
                            {
                                this.m_itemChooseFromList.Conditions.Add(@"ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[index].ToString(), SboConditionReleationship.Or);
                            }

                            // Relationship None ends the chain, since no condition follows this
                            // one.
                            this.m_itemChooseFromList.Conditions.Add(0, @"ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[LogexGuiData.GI.VisibleItemGroups.Count - 1].ToString(), SboConditionReleationship.None, 1);
                        } else
                        {
                            // In this group
                            this.m_itemChooseFromList.Conditions.Add(@"ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[0].ToString());
                        }
                    } else
                    {
                        this.m_itemChooseFromList.Conditions.Add(@"InvntItem", SboConditionOperation.Equal, @"Y");
                    }

                    // The table is added once and reused. It is added again if the form's
                    // DataTables no longer contains it, so ExecuteQuery always runs against a
                    // table that belongs to the form.
                    if (this.m_tblSerialNumbers == null || !this.DataTables.Contains(this.m_tblSerialNumbers))
                    {
                        this.m_tblSerialNumbers = this.DataTables.Add(Definitions.DATA_TABLE_ID);
                    }
                    this.m_tblSerialNumbers.ExecuteQuery(keysQuery);
                }

                // Column settings are applied again after each binding so that every reload looks
                // the same.
                if (this.m_grdSerialNumbers != null)
                {
                    this.m_grdSerialNumbers.DataTable(this.m_tblSerialNumbers);
                    // The key column is hidden but stays in the data table, where
                    // GetSelectedSerialKeys reads it.
                    this.m_grdSerialNumbers.Columns[Definitions.GRID_COLUMN_INDEX_SERIAL_KEY].Visible = false;
                    this.m_grdSerialNumbers.Columns.GetColumn<SboGridEditTextColumn>(Definitions.GRID_COLUMN_INDEX_ITEM_CODE).LinkedObjectType = SboBusinessObjectTypeHelper.BusinessObjectTypeAsString(SboBusinessObjectType.Items); //In order to open item masterdata on double click
                    //ENG: Set columns as sortable
                    //POL: Ustawia kolumny jako możliwe do sortowania
                    for (int columnIndex = 0; columnIndex < this.m_grdSerialNumbers.Columns.Count; columnIndex++)
                    {
                        // Sortable columns are the reason GetSelectedSerialKeys maps grid rows to
                        // data table rows. Cells are read-only because the only change this form
                        // makes is through the update button.
                        this.m_grdSerialNumbers.Columns[columnIndex].Sortable = true;
                        this.m_grdSerialNumbers.Columns[columnIndex].Editable = false;
                    }

                    this.m_grdSerialNumbers.LocalizationKey = @"Logex.AddOn.TordeniaCycleCountTordeniaSerialNumbersForm.GridSerialNumbers";
                    this.Parent.ScreenLocalizer.LocalizeSboControl(this.m_grdSerialNumbers);
                }

                this.InternalSboFormObject.Settings.MatrixUID = Definitions.GRD_SERIAL_NUMBERS_ID;
                this.InternalSboFormObject.Settings.Enabled = true;
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Parses the form XML and localizes the form title (null element id) and the two labels
        /// from the resource store. It then serializes the document back to a string.
        /// </summary>
        public string ProcessFormXml(string formXml)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(formXml);

            var xmlLocalizer = new SboFormXmlLocalizer(xmlDocument, this.Parent.FormHelper.Localizer.ResourceStore);

            xmlLocalizer.Localize(null, @"Logex.AddOn.CycleCountTordeniaSerialNumbersForm");
            xmlLocalizer.Localize(Definitions.LBL_ITEM_ID, @"Logex.AddOn.CycleCountTordeniaSerialNumbersForm.LblItem"); //editable label
            xmlLocalizer.Localize(Definitions.LBL_TYPE_ID, @"Logex.AddOn.CycleCountTordeniaSerialNumbersForm.LblType");

            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            // Writing to a StringBuilder produces a UTF-16 string, which matches the Unicode
            // encoding set here.
            xmlSettings.Encoding = Encoding.Unicode;
            StringBuilder buffer = new StringBuilder();
            using (XmlWriter xmlWriter = XmlWriter.Create(buffer, xmlSettings))
            {
                xmlDocument.Save(xmlWriter);
            }

            return buffer.ToString();
        }

        #endregion

        #region BuildQuery class

        private static class BuildQuery
        {
            #region public static methods

            /// <summary>
            /// Lists serial numbers of items flagged U_TORDENIA_HSER = 'N' and U_TORDENIA_TLSN = 'Y' whose
            /// logistic unit has no TORDENIA_INVT row.
            /// </summary>
            public static string GetSAPSerialNumbersWithTrackLocation(string itemCode, System.Globalization.CultureInfo cultureDatabase, DbTool dbTool)
            {
                // Every query here selects the same eleven columns in the same order, so the grid
                // layout and the Definitions column indices fit every type.
                DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

                queryBuilder.Append(@"SELECT ");

                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, @"TORDENIA_SENU", @"InternalKey", @"InternalKey");
                queryBuilder.Append(@", ");
                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, @"TORDENIA_SENU", @"SerialNumber", @"SerialNumber");
                queryBuilder.Append(@", ");
                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, @"TORDENIA_SENU", @"Information1", @"Information1");
                queryBuilder.Append(@", ");
                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, @"TORDENIA_SENU", @"Information2", @"Information2");
                queryBuilder.Append(@", ");
                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, @"TORDENIA_OITM_MANAGED_BY_TORDENIA", @"ItemCode", @"ItemCode");
                queryBuilder.Append(@", ");
                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, @"TORDENIA_OITM_MANAGED_BY_TORDENIA", @"ItemName", @"ItemName");
                queryBuilder.Append(@", ");

                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, @"TORDENIA_SENU", @"LUID", @"LUID");
                queryBuilder.Append(@", ");

                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, @"TORDENIA_LUID", @"SSCC", @"SSCC");
                queryBuilder.Append(@", ");

                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, @"TORDENIA_ITRI", @"BatchNumber", @"BatchNumber");
                queryBuilder.Append(@", ");
                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, @"TORDENIA_ITRI", @"InternalBatchNumber", @"InternalBatchNumber");
                queryBuilder.Append(@", ");
                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, @"TORDENIA_ITRI", @"BestBeforeDate", @"BestBeforeDate");

                // TORDENIA_SENU is the base table. Each listed row is one serial number, joined to
                // its item, its logistic unit, any inventory row and its batch.
                queryBuilder.Append(@"
  FROM ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName(@"TORDENIA_SENU"));
                queryBuilder.Append(@"
  INNER JOIN ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName(@"TORDENIA_OITM_MANAGED_BY_TORDENIA"));
                // The join to TORDENIA_OITM_MANAGED_BY_TORDENIA reads without locks. The listed rows can
                // therefore reflect uncommitted changes.
                queryBuilder.Append(queryBuilder.WITH_NOLOCK);
                queryBuilder.Append(@" ON ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
                queryBuilder.Append(@" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_SENU", @"ItemCode");

                queryBuilder.Append(@"
  INNER JOIN ");
                // This is an inner join, so a serial number whose LUID has no TORDENIA_LUID row is not
                // listed for this type.
                queryBuilder.Append(SqlCommandHelper.EscapeTableName(@"TORDENIA_LUID"));
                queryBuilder.Append(@" ON ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_LUID", @"InternalKey");
                queryBuilder.Append(@" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_SENU", @"LUID");
                // Rows with no match here are the ones the WHERE clause keeps, through the IS NULL
                // test below. Because only unmatched rows remain, several inventory rows for one
                // LUID cannot multiply the output.
                queryBuilder.Append(@"
  LEFT JOIN ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName(@"TORDENIA_INVT"));
                queryBuilder.Append(@" ON ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_INVT", @"LogUnitIdentKey");
                queryBuilder.Append(@" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_SENU", @"LUID");
                // A LEFT JOIN, so serial numbers without a batch are still listed, with null batch
                // columns.
                queryBuilder.Append(@"
  LEFT JOIN ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName(@"TORDENIA_ITRI"));
                queryBuilder.Append(@" ON ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_ITRI", @"InternalKey");
                queryBuilder.Append(@" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_SENU", @"ItriKey");
                queryBuilder.Append(@"
  WHERE ");
                // Item flags U_TORDENIA_TLSN = 'Y' and U_TORDENIA_HSER = 'N' are the same values
                // LoadFormData sets on the choose-from-list for this type.
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_OITM_MANAGED_BY_TORDENIA", @"U_TORDENIA_TLSN");
                queryBuilder.Append(@" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(@"Y", cultureDatabase));

                // With an empty or null item code there is no item filter, and serial numbers of
                // all matching items are listed.
                if (!string.IsNullOrEmpty(itemCode))
                {
                    queryBuilder.Append(@"
  AND ");
                    SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_SENU", @"ItemCode");
                    queryBuilder.Append(@" = ");
                    queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
                }

                queryBuilder.Append(@"
  AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_OITM_MANAGED_BY_TORDENIA", @"U_TORDENIA_HSER");
                queryBuilder.Append(@" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(@"N", cultureDatabase));
                queryBuilder.Append(@"
  AND ");
                // Together with the LEFT JOIN on TORDENIA_INVT, this keeps only serial numbers whose
                // logistic unit has no inventory row. These are still marked in stock but are no
                // longer in the stock records.
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_INVT", "LogUnitIdentKey");
                // Example: a serial number with LUID 500 and InStock 'Y' is listed when
                // TORDENIA_INVT has no row with LogUnitIdentKey 500, and it drops out as soon as
                // such a row exists.
                queryBuilder.Append(@" IS NULL ");

                queryBuilder.Append(@"
  AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_SENU", @"LUID");
                // Only serial numbers attached to a logistic unit qualify for this type. Those
                // without a LUID belong to the batch-based type handled by the next method.
                queryBuilder.Append(@" IS NOT NULL ");
                queryBuilder.Append(@"
  AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_SENU", @"InStock");
                queryBuilder.Append(@" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(@"Y", cultureDatabase));

                // Ordering by item code and then key groups each item's serial numbers together in
                // a stable order.
                queryBuilder.Append(@"
  ORDER BY ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_SENU", @"ItemCode");
                queryBuilder.Append(@", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_SENU", @"InternalKey");

                return queryBuilder.ToString();
            }

            /// <summary>
            /// Lists serial numbers of items flagged U_TORDENIA_HSER = 'Y' and U_TORDENIA_TLSN = 'N' that
            /// carry a batch which no longer appears in TORDENIA_INVT.
            /// </summary>
            public static string GetTORDENIASerialNumbersWithoutTrackLocationWithBatch(string itemCode, System.Globalization.CultureInfo cultureDatabase, DbTool dbTool)
            {
                DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

                queryBuilder.Append(@"SELECT ");

                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, @"TORDENIA_SENU", @"InternalKey", @"InternalKey");
                queryBuilder.Append(@", ");
                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, @"TORDENIA_SENU", @"SerialNumber", @"SerialNumber");
                queryBuilder.Append(@", ");
                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, @"TORDENIA_SENU", @"Information1", @"Information1");
                queryBuilder.Append(@", ");
                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, @"TORDENIA_SENU", @"Information2", @"Information2");
                queryBuilder.Append(@", ");
                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, @"TORDENIA_OITM_MANAGED_BY_TORDENIA", @"ItemCode", @"ItemCode");
                queryBuilder.Append(@", ");
                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, @"TORDENIA_OITM_MANAGED_BY_TORDENIA", @"ItemName", @"ItemName");
                queryBuilder.Append(@", ");

                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, @"TORDENIA_SENU", @"LUID", @"LUID");
                queryBuilder.Append(@", ");

                // This type requires LUID to be null and has no TORDENIA_LUID join, so SSCC is
                // selected as a null column. That keeps the column count and positions equal to
                // the other query.
                SqlCommandHelper.AddNullColumnWithName(queryBuilder, @"SSCC");
                queryBuilder.Append(@", ");

                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, @"TORDENIA_ITRI", @"BatchNumber", @"BatchNumber");
                queryBuilder.Append(@", ");
                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, @"TORDENIA_ITRI", @"InternalBatchNumber", @"InternalBatchNumber");
                queryBuilder.Append(@", ");
                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, @"TORDENIA_ITRI", @"BestBeforeDate", @"BestBeforeDate");

                queryBuilder.Append(@"
  FROM ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName(@"TORDENIA_SENU"));
                queryBuilder.Append(@"
  INNER JOIN ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName(@"TORDENIA_OITM_MANAGED_BY_TORDENIA"));
                queryBuilder.Append(queryBuilder.WITH_NOLOCK);
                queryBuilder.Append(@" ON ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_OITM_MANAGED_BY_TORDENIA", @"ItemCode");
                queryBuilder.Append(@" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_SENU", @"ItemCode");

                queryBuilder.Append(@"
  LEFT JOIN ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName(@"TORDENIA_INVT"));
                queryBuilder.Append(@" ON ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_INVT", @"LogUnitIdentKey");
                queryBuilder.Append(@" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_SENU", @"LUID");
                queryBuilder.Append(@"
  LEFT JOIN ");
                // The LEFT JOIN keeps serial numbers whose ItriKey has no TORDENIA_ITRI row, with
                // empty batch columns. The IS NOT NULL test below only requires the key itself to
                // be set.
                queryBuilder.Append(SqlCommandHelper.EscapeTableName(@"TORDENIA_ITRI"));
                queryBuilder.Append(@" ON ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_ITRI", @"InternalKey");
                queryBuilder.Append(@" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_SENU", @"ItriKey");
                queryBuilder.Append(@"
  WHERE ");
                // Flags U_TORDENIA_TLSN = 'N' and U_TORDENIA_HSER = 'Y' match the choose-from-list
                // conditions LoadFormData sets for this type.
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_OITM_MANAGED_BY_TORDENIA", @"U_TORDENIA_TLSN");
                queryBuilder.Append(@" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(@"N", cultureDatabase));
                if (!string.IsNullOrEmpty(itemCode))
                {
                    queryBuilder.Append(@"
  AND ");
                    SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_SENU", @"ItemCode");
                    queryBuilder.Append(@" = ");
                    queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
                }
                queryBuilder.Append(@"
  AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_OITM_MANAGED_BY_TORDENIA", @"U_TORDENIA_HSER");
                queryBuilder.Append(@" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(@"Y", cultureDatabase));
                queryBuilder.Append(@"
  AND ");
                // Serial numbers on a logistic unit are excluded here. They belong to the
                // track-location types.
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_SENU", @"LUID");
                queryBuilder.Append(@" IS NULL ");
                queryBuilder.Append(@"
  AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_SENU", @"InStock");
                queryBuilder.Append(@" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(@"Y", cultureDatabase));

                queryBuilder.Append(@"
  AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_SENU", @"ItriKey");
                queryBuilder.Append(@" IS NOT NULL ");
                // The batch is treated as gone from stock when no TORDENIA_INVT row uses its
                // ItemTransactionalInfoKey.
                queryBuilder.AppendFormat(@"
  AND {0} NOT IN (", SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_SENU", @"ItriKey"));
                queryBuilder.AppendFormat(@"
  SELECT {0} FROM {1}", SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_INVT", @"ItemTransactionalInfoKey"), SqlCommandHelper.EscapeTableName(@"TORDENIA_INVT"));
                // Null keys have to be kept out of the subquery: if it returned a single NULL, NOT
                // IN would never be true and no rows would be listed. Example: a serial number
                // with ItriKey 42 is hidden when the subquery returns {17, 42} and listed when it
                // returns {17}.
                queryBuilder.AppendFormat(@"
  WHERE {0} IS NOT NULL", SqlCommandHelper.EscapeTableColumnName(@"TORDENIA_INVT", @"ItemTransactionalInfoKey"));
                // The subquery is narrowed to the same item as the outer filter. It still gives
                // the same result, because TORDENIA_SENU.ItemCode is already restricted to that item.
                if (!string.IsNullOrEmpty(itemCode))
                {
                    queryBuilder.Append(@"
  AND ");
                    SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_INVT", @"ItemCode");
                    queryBuilder.Append(@" = ");
                    queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
                }
                // Closes the NOT IN subquery opened above, with or without the item filter.
                queryBuilder.Append(@")");

                // Same ordering as the other query: by item code, then by serial number key.
                queryBuilder.Append(@"
  ORDER BY ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_SENU", @"ItemCode");
                queryBuilder.Append(@", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, @"TORDENIA_SENU", @"InternalKey");

                return queryBuilder.ToString();
            }

            #endregion
        }

        #endregion
    }
}
