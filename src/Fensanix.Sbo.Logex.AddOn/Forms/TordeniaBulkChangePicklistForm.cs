/*
 * Shows a set of pick lists, chosen by their keys, in a read-only grid and lets the user set a new
 * priority, pick list type or destination storage location for all of them at once. Initialize
 * builds the controls in code, and LoadData fills the grid from PicklistKeyCollection, so that
 * collection must be set before Initialize runs. FillComboBox then loads each combo from the
 * database. On Update, each non-empty selection is written to every pick list, each in its own
 * transaction. Failed pick lists become the new key set and the form reloads them; if none fail,
 * the form closes and refreshes a parent open documents report.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Grid;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;
using SAPbouiCOM;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// The attribute states that the form is built in code and gives it the form type id
    /// "TORDENIA_0065".
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, "TORDENIA_0065")]
    public class TordeniaBulkChangePicklistForm : SboForm
    {
        /// <summary>
        /// Logger for this form type; RunQuery receives it, and the link handler writes open
        /// failures to it.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Item, data source and data table ids for the controls this form creates; each must be
        /// unique within the form.
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// The SAP Business One UI API reserves item id "2" for a form's Cancel button.
            /// </summary>
            public const string BTN_CANCEL_ID = "2";

            public const string LBL_PRIORITY_ID = "TORDENIA_0001";

            public const string CMB_PRIORITY_ID = "TORDENIA_0002";

            public const string BTN_CHANGE_ID = "TORDENIA_0003";

            public const string LBL_PICKLIST_TYPE_ID = "TORDENIA_0004";

            public const string CMB_PICKLIST_TYPE_ID = "TORDENIA_0005";

            public const string LBL_STORAGE_LOCATION_ID = "TORDENIA_0006";

            public const string CMB_STORAGE_LOCATION_ID = "TORDENIA_0007";

            /// <summary>
            /// These user data sources hold the selected value of the matching combo box; the
            /// Update handler reads the selections through the combos.
            /// </summary>
            public const string USER_DATA_PRIORITY_ID = "TORDENIA_0008";

            public const string USER_DATA_PICKLIST_TYPE_ID = "TORDENIA_0009";

            public const string USER_DATA_STORAGE_LOCATION_ID = "TORDENIA_0010";

            public const string GRID_ID = "TORDENIA_0011";

            public const string DATA_TABLE_ID = "TORDENIA_0012";

            /// <summary>
            /// Column positions follow the column order of the GetPickLists query result; only the
            /// DocEntry index is read in this form, by the link handler.
            /// </summary>
            public const int GRID_COLUMN_INDEX_DOC_ENTRY = 0;

            public const int GRID_COLUMN_INDEX_DUE_DATE = 1;

            public const int GRID_COLUMN_INDEX_CARD_CODE = 2;

            public const int GRID_COLUMN_INDEX_CARD_NAME = 3;

            public const int GRID_COLUMN_INDEX_SHIP_TO_ADDRESS = 4;

            public const int GRID_COLUMN_INDEX_DEST_STORAGE_LOCATION = 5;

            public const int GRID_COLUMN_INDEX_PICKLIST_STATUS = 6;

            public const int GRID_COLUMN_INDEX_PRIORITY = 7;
            
            /// <summary>
            /// Layout coordinates in pixels. OnResize also reuses LEFT_EDIT to place the grid top
            /// at 130 / 2 = 65, the same top that Initialize uses.
            /// </summary>
            public static class Sizes
            {
                public const int LEFT_STATIC = 10;

                public const int LEFT_EDIT = 130;

                public const int RIGHT_STATIC = 270;

                public const int RIGHT_EDIT = 375;

                public const int WITH_STATIC = 120;

                public const int WITH_EDIT = 120;
            }
        }

        /// <summary>
        /// Used when the caller supplies the form's unique id; both constructors only pass their
        /// arguments to the base form.
        /// </summary>
        public TordeniaBulkChangePicklistForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
        {
        }

        public TordeniaBulkChangePicklistForm(SboAddOn parent, SboForm parentForm) : base(parent, parentForm)
        {
        }

        private SboComboBox m_cmbPriority;

        private SboComboBox m_cmbPicklistType;

        private SboComboBox m_cmbStorageLocation;

        private SboButton m_btnChange;

        private SboButton m_btnCancel;

        private SboStaticText m_priorityStaticText;

        private SboStaticText m_picklistTypeStaticText;

        private SboStaticText m_storageLocationStaticText;

        /// <summary>
        /// Document keys of the pick lists being edited. It is read by LoadData, by FillComboBox
        /// and by the Update handler, and a partly failed update replaces it with just the failed
        /// keys.
        /// </summary>
        private Collection<int> m_picklistKeyCollection;

        public Collection<int> PicklistKeyCollection
        {
            get { return m_picklistKeyCollection; }
            set { m_picklistKeyCollection = value; }
        }

        private SboGrid m_grdPickList;

        private SboDataTable m_tblPickList;
        
        /// <summary>
        /// Builds the form in code. The grid must exist before LoadData binds it, and the combos
        /// are filled only after the grid is loaded. The first combo takes focus, and OnResize runs
        /// last to lay out against the real client size.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // The form only supports update mode.
            InternalSboFormObject.SupportedModes = (int)BoAutoFormMode.afm_Update;

            LocalizationKey = "Logex.AddOn.BulkChangePicklistForm";
            Title = "Bulk change pick lists";

            Size = new Size(600, 400);

            m_btnChange = Controls.Add<SboButton>(Definitions.BTN_CHANGE_ID);
            m_btnChange.Size = new Size(65, 19);
            // Bottom-left placement from the form's outer size: 400 - 19 = 381. OnResize later
            // corrects this with the client size.
            m_btnChange.Location = new Point(Definitions.Sizes.LEFT_STATIC, Size.Height - m_btnChange.Height);
            m_btnChange.Click += m_btnChange_Click;
            m_btnChange.Caption = "Update";
            m_btnChange.LocalizationKey = "Logex.AddOn.BulkChangePicklistForm.BtnChange";

            m_btnCancel = Controls.Add<SboButton>(Definitions.BTN_CANCEL_ID);
            m_btnCancel.Size = new Size(65, 19);
            // Right-aligned with a 10 px margin: 600 - (65 + 10) = 525.
            m_btnCancel.Location = new Point(Width - (m_btnCancel.Width + 10), m_btnChange.Top);
            m_btnCancel.Click += m_btnCancel_Click;
            m_btnCancel.LocalizationKey = "Logex.AddOn.BulkChangePicklistForm.BtnCancel";
            
            // Each combo binds to its own LongText source; the stored value is the combo's key,
            // such as a priority sequence or a type code.
            UserDataSources.Add(Definitions.USER_DATA_PRIORITY_ID, SboUserDataSourceDataType.LongText);
            UserDataSources.Add(Definitions.USER_DATA_PICKLIST_TYPE_ID, SboUserDataSourceDataType.LongText);
            UserDataSources.Add(Definitions.USER_DATA_STORAGE_LOCATION_ID, SboUserDataSourceDataType.LongText);
            
            m_priorityStaticText = Controls.Add<SboStaticText>(Definitions.LBL_PRIORITY_ID);
            m_priorityStaticText.Location = new Point(Definitions.Sizes.LEFT_STATIC, 10);
            m_priorityStaticText.Size = new Size(Definitions.Sizes.WITH_STATIC, 14);
            // The label and the combo point at each other through LinkTo, and the same pairing is
            // repeated for the other two rows.
            m_priorityStaticText.LinkTo = Definitions.CMB_PRIORITY_ID;
            m_priorityStaticText.Caption = "Priority";
            m_priorityStaticText.LocalizationKey = "Logex.AddOn.BulkChangePicklistForm.LblPriority";

            m_cmbPriority = Controls.Add<SboComboBox>(Definitions.CMB_PRIORITY_ID);
            m_cmbPriority.Location = new Point(Definitions.Sizes.LEFT_EDIT, 10);
            m_cmbPriority.Size = new Size(Definitions.Sizes.WITH_EDIT, 14);
            m_cmbPriority.LinkTo = Definitions.LBL_PRIORITY_ID;
            // The combo shows the description, such as a name, while the selected value remains
            // the code.
            m_cmbPriority.DisplayValidValueDescription = true;
            m_cmbPriority.BindToUserDataSource(Definitions.USER_DATA_PRIORITY_ID);

            m_picklistTypeStaticText = Controls.Add<SboStaticText>(Definitions.LBL_PICKLIST_TYPE_ID);
            m_picklistTypeStaticText.Location = new Point(Definitions.Sizes.LEFT_STATIC, 25);
            m_picklistTypeStaticText.Size = new Size(Definitions.Sizes.WITH_STATIC, 14);
            m_picklistTypeStaticText.LinkTo = Definitions.CMB_PICKLIST_TYPE_ID;
            m_picklistTypeStaticText.Caption = "Picklist type";
            m_picklistTypeStaticText.LocalizationKey = "Logex.AddOn.BulkChangePicklistForm.LblPicklistType";

            m_cmbPicklistType = Controls.Add<SboComboBox>(Definitions.CMB_PICKLIST_TYPE_ID);
            m_cmbPicklistType.Location = new Point(Definitions.Sizes.LEFT_EDIT, 25);
            m_cmbPicklistType.Size = new Size(Definitions.Sizes.WITH_EDIT, 14);
            m_cmbPicklistType.LinkTo = Definitions.LBL_PICKLIST_TYPE_ID;
            m_cmbPicklistType.DisplayValidValueDescription = true;
            m_cmbPicklistType.BindToUserDataSource(Definitions.USER_DATA_PICKLIST_TYPE_ID);
            
            m_storageLocationStaticText = Controls.Add<SboStaticText>(Definitions.LBL_STORAGE_LOCATION_ID);
            m_storageLocationStaticText.Location = new Point(Definitions.Sizes.LEFT_STATIC, 40);
            m_storageLocationStaticText.Size = new Size(Definitions.Sizes.WITH_STATIC, 14);
            m_storageLocationStaticText.LinkTo = Definitions.CMB_STORAGE_LOCATION_ID;
            m_storageLocationStaticText.Caption = "Storage Location";
            m_storageLocationStaticText.LocalizationKey = "Logex.AddOn.BulkChangePicklistForm.LblStorageLocation";
            
            m_cmbStorageLocation = Controls.Add<SboComboBox>(Definitions.CMB_STORAGE_LOCATION_ID);
            m_cmbStorageLocation.Location = new Point(Definitions.Sizes.LEFT_EDIT, 40);
            m_cmbStorageLocation.Size = new Size(Definitions.Sizes.WITH_EDIT, 14);
            m_cmbStorageLocation.LinkTo = Definitions.LBL_STORAGE_LOCATION_ID;
            m_cmbStorageLocation.DisplayValidValueDescription = true;
            m_cmbStorageLocation.BindToUserDataSource(Definitions.USER_DATA_STORAGE_LOCATION_ID);
            
            // LoadData is called right after the grid is added because it binds m_grdPickList to
            // the data table and needs the grid to exist.
            m_grdPickList = Controls.Add<SboGrid>(Definitions.GRID_ID);
            LoadData();
            m_grdPickList.Location = new Point(Definitions.Sizes.LEFT_STATIC, 65);
            // The grid height is the Update button's Y minus 110; with the initial size that is
            // 381 - 110 = 271.
            m_grdPickList.Size = new Size(Width - Definitions.Sizes.LEFT_STATIC - Definitions.Sizes.LEFT_STATIC, m_btnChange.Location.Y - 110);
            // The grid is disabled so it only displays rows; the user makes changes through the
            // combos.
            m_grdPickList.Enabled = false;
            m_grdPickList.LocalizationKey = "Logex.AddOn.BulkChangePicklistForm.GridPickList";
            m_grdPickList.SelectionMode = SboGridSelectionMode.Auto;
            m_grdPickList.LinkPressed += m_grdPickList_LinkPressed;
            
            // The picklist type and storage location combos depend on m_picklistKeyCollection, so
            // the key set must already be final here.
            FillComboBox(m_cmbPriority, Definitions.CMB_PRIORITY_ID);
            FillComboBox(m_cmbPicklistType, Definitions.CMB_PICKLIST_TYPE_ID);
            FillComboBox(m_cmbStorageLocation, Definitions.CMB_STORAGE_LOCATION_ID);
            
            ActiveControl = m_cmbPriority;
            
            OnResize();
        }

        /// <summary>
        /// Clears the combo, opens an Sbo connection and fills the list according to which combo id
        /// is given. A leading empty entry means "leave unchanged", because the Update handler
        /// skips empty selections. The type and location branches enable or disable the
        /// m_cmbPicklistType and m_cmbStorageLocation fields directly rather than the comboBox
        /// argument.
        /// </summary>
        private void FillComboBox(SboComboBox comboBox, string typeCmb)
        {
            comboBox.ValidValues.Clear();
            using (var cn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                switch (typeCmb)
                {
                    case Definitions.CMB_PRIORITY_ID:
                        {
                            var priorityProvider = new TordeniaPriorityProvider(cn);

                            var priorities = new Collection<TordeniaPriority>();
                            // The result of GetAllPriorities replaces the empty collection created
                            // on the line above.
                            priorities = priorityProvider.GetAllPriorities();

                            comboBox.ValidValues.Add(string.Empty, string.Empty);
                            foreach (TordeniaPriority priority in priorities)
                            {
                                // The value is the priority Sequence as text and the description
                                // is its Name; the Update handler converts this value back with
                                // Convert.ToInt32.
                                comboBox.ValidValues.Add(Convert.ToString(priority.Sequence), priority.Name);
                            }

                            break;
                        }
                    case Definitions.CMB_PICKLIST_TYPE_ID:
                        {
                            var objectConv = new TordeniaPickObjectTypeConvertor();
                            // Queries the pick object types of the selected pick lists, so the
                            // choice of type list depends on what kind of documents are being
                            // edited.
                            var query = SboCommands.GetQueryGetAllPicklistObjectTypeFromPickListEntries(m_picklistKeyCollection, cn.DbCultureInfo);
                            using (var objects = SboRecordsetHelper.RunQuery(s_log, query, cn))
                            {
                                // When the query returns more than one row, the combo is disabled
                                // and left with no entries at all, not even the empty one, so no
                                // type change can be chosen.
                                if (objects.RecordCount > 1)
                                {
                                    m_cmbPicklistType.Enabled = false;
                                    return;
                                }

                                // With a single row, the converter maps the PickObjType column to
                                // the enum that decides between sales and production types.
                                var pickObject = (TordeniaPickObjectType)objectConv.ConvertColumnToBOProperty(objects.GetTypedValue<string>("PickObjType"));

                                m_cmbPicklistType.Enabled = true;

                                if (pickObject == TordeniaPickObjectType.Sales
                                    || pickObject == TordeniaPickObjectType.Sales)
                                {
                                    // The sales type query is built from the connection's DbTool,
                                    // while the production query below uses DbCultureInfo.
                                    query = SboCommands.GetAllPickListTypesForSales(cn.DbTool);
                                }
                                else
                                {
                                    query = SboCommands.GetAllPickListTypesForProduction(cn.DbCultureInfo);
                                }
                            }
                            using (var recordSet = SboRecordsetHelper.RunQuery(s_log, query, cn))
                            {
                                comboBox.ValidValues.Add(string.Empty, string.Empty);
                                while (!recordSet.EoF)
                                {
                                    // Each row becomes one entry: Code is the stored value and
                                    // Name is the shown description.
                                    comboBox.ValidValues.Add(recordSet.GetTypedValue<string>("Code"), recordSet.GetTypedValue<string>("Name"));
                                    recordSet.MoveNext();
                                }
                            }

                            break;
                        }
                    case Definitions.CMB_STORAGE_LOCATION_ID:
                        {
                            // This case follows the same pattern as the type combo, but keys on
                            // the warehouse of the selected pick lists.
                            var query = SboCommands.GetQueryGetAllWarehousesForPickLists(m_picklistKeyCollection, cn.DbCultureInfo);
                            using (var warehouses = SboRecordsetHelper.RunQuery(s_log, query, cn))
                            {
                                // When the query returns more than one row, the combo is disabled
                                // without entries, so no destination can be chosen.
                                if (warehouses.RecordCount > 1)
                                {
                                    m_cmbStorageLocation.Enabled = false;
                                    return;
                                }
                                // With a single row, the TordeniaWhsCode column picks the
                                // warehouse whose destinations are offered.
                                var warehouse = warehouses.GetTypedValue<string>("TordeniaWhsCode");
                                
                                m_cmbStorageLocation.Enabled = true;
                                query = Logex.Data.SboCommands.GetQueryGetAllDestinationsForPickList(warehouse, null, false, cn.DbTool);
                            }
                            // Unlike the type branch, the empty entry is added before the
                            // destination query runs.
                            comboBox.ValidValues.Add(string.Empty, string.Empty);
                            using (var recordSet = SboRecordsetHelper.RunQuery(s_log, query, cn))
                            {
                                while (!recordSet.EoF)
                                {
                                    comboBox.ValidValues.Add(recordSet.GetTypedValue<string>("Code"), recordSet.GetTypedValue<string>("Name"));
                                    recordSet.MoveNext();
                                }
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Runs the GetPickLists query for the current keys in a data table and binds the grid to
        /// it. The data table is created once, and created again only if the form no longer holds
        /// it. When the query text is empty, the table keeps its previous rows. m_grdPickList must
        /// already exist, since it is bound unconditionally below.
        /// </summary>
        private void LoadData()
        {
            using (var cn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            using (TordeniaDbConnection.GetNewTransactionScope())
            {
                var query = SboCommands.GetPickLists(
                    m_picklistKeyCollection,
                    cn.DbCultureInfo);

                // This path is reused after a partly failed update, when the same table is
                // refilled with the remaining keys.
                if (m_tblPickList == null || !this.DataTables.Contains(m_tblPickList))
                {
                    m_tblPickList = DataTables.Add(Definitions.DATA_TABLE_ID);
                }

                if (!String.IsNullOrEmpty(query))
                {
                    m_tblPickList.ExecuteQuery(query);
                }

                if (m_grdPickList != null)
                {
                    m_grdPickList.DataTable(m_tblPickList);
                }

                m_grdPickList.DataTable(m_tblPickList);

                // Column 0 holds the DocEntry; marking it as a PickList link gives the cell a link
                // arrow, whose press raises LinkPressed.
                m_grdPickList.Columns.GetColumn<SboGridEditTextColumn>(0).LinkedObjectType =
                    Fensanix.Foundation.SboGui.Utilities.SboBusinessObjectTypeHelper.BusinessObjectTypeAsString(SboBusinessObjectType.PickList);
            }
        }

        /// <summary>
        /// Applies the non-empty combo selections to every pick list in m_picklistKeyCollection.
        /// Each key gets its own transaction scope and connection, so a failure affects only that
        /// pick list. Keys whose business object is not found are skipped without being recorded as
        /// errors.
        /// </summary>
        private void m_btnChange_Click(object sender, Foundation.SboGui.Controls.SboButtonEventArgs e)
        {
            var errorpicklists = new Collection<int>();
            errorpicklists.Clear();
            foreach (var picklistKey in m_picklistKeyCollection)
            {
                using (var ts = TordeniaDbConnection.GetNewTransactionScope())
                using (var cn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                {
                    var pickListProvider = new TordeniaPickListProvider(cn);
                    using (var picklist = pickListProvider.GetBO(picklistKey, true))
                    {
                        if (picklist != null)
                        {
                            // An empty selection leaves the field as it is; the priority is also
                            // written only when it differs.
                            if (!String.IsNullOrEmpty(m_cmbPriority.SelectedValue))
                            {
                                var val = Convert.ToInt32(m_cmbPriority.Selected.Value);
                                if (picklist.Priority != val)
                                {
                                    picklist.Priority = val;
                                }
                            }

                            if (!string.IsNullOrEmpty(m_cmbPicklistType.SelectedValue))
                            {
                                // The type value is the Code taken from the combo, as filled by
                                // FillComboBox.
                                picklist.PickListType = m_cmbPicklistType.Selected.Value;
                            }

                            if (!string.IsNullOrEmpty(m_cmbStorageLocation.SelectedValue))
                            {
                                // The storage location value is the destination Code from the
                                // combo.
                                picklist.DestinationStorageLocationCode = Convert.ToString(m_cmbStorageLocation.Selected.Value);
                            }

                            // An exception from UpdateBO is caught and its key recorded. The scope
                            // below is still completed, so processing continues with the next key.
                            try
                            {
                                pickListProvider.UpdateBO(picklist, false, false);
                            }
                            catch (Exception)
                            {
                                errorpicklists.Add(picklistKey);
                            }
                        }
                    }
                    ts.Complete();
                }
            }

            // Example: if 2 of 5 pick lists fail, the form is reloaded showing just those 2. The
            // combos are rebuilt because the remaining set may now share a single type or
            // warehouse.
            if (errorpicklists.Count > 0)
            {
                m_picklistKeyCollection = errorpicklists;
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.BulkChangePicklistForm.Errors.SomePicklistFailed",
                    SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);

                LoadData();

                FillComboBox(m_cmbPriority, Definitions.CMB_PRIORITY_ID);
                FillComboBox(m_cmbPicklistType, Definitions.CMB_PICKLIST_TYPE_ID);
                FillComboBox(m_cmbStorageLocation, Definitions.CMB_STORAGE_LOCATION_ID);
            }
            else
            {
                // When every update succeeded, the form closes, and if it was opened from the open
                // documents report, that report reloads its data.
                Close();

                if (ParentForm is TordeniaOpenDocumentsReportForm)
                {
                    ((TordeniaOpenDocumentsReportForm)ParentForm).LoadFormData(null);
                }
            }
        }

        private void m_btnCancel_Click(object sender, Foundation.SboGui.Controls.SboButtonEventArgs e)
        {
        }

        /// <summary>
        /// Repositions the buttons and the grid inside a Freezer so the moves are drawn once. The
        /// null check covers resize calls made before Initialize has created the controls.
        /// </summary>
        protected override void OnResize()
        {
            using (new SboForm.Freezer(this))
            {
                base.OnResize();

                Size size = ClientSize;

                if (m_btnChange == null)
                {
                    return;
                }

                // The Update button sits at the bottom-left of the client area, and the Cancel
                // button lines up on the right edge at the same top.
                m_btnChange.Location = new Point(Definitions.Sizes.LEFT_STATIC,
                    size.Height - m_btnChange.Height);

                m_btnCancel.Location = new Point(size.Width - (m_btnCancel.Width + 10),
                    m_btnChange.Top);

                m_grdPickList.Location = new Point(
                    Definitions.Sizes.LEFT_STATIC,
                    Definitions.Sizes.LEFT_EDIT / 2);

                // The grid height is again derived from the Update button's Y minus 110, keeping a
                // fixed gap above the buttons.
                m_grdPickList.Size = new Size(Width - Definitions.Sizes.LEFT_STATIC - Definitions.Sizes.LEFT_STATIC, m_btnChange.Location.Y - 110);
            }
        }

        private void m_grdPickList_LinkPressed(object sender, SboLinkPressedEventArgs e)
        {
            // Cancelling the default link action lets the form open the pick list through
            // TordeniaFormFactory instead.
            e.Cancel = true;
            try
            {
                // The pressed grid row is translated to its data table row before the DocEntry is
                // read, so the form opens for the row the user clicked.
                int docEntry = Convert.ToInt32(m_tblPickList.GetValue(Definitions.GRID_COLUMN_INDEX_DOC_ENTRY, m_grdPickList.GetDataTableRowIndex(e.Row)));

                TordeniaFormFactory.Me.CreateTordeniaPickListForm(
                    this,
                    null,
                    docEntry);
            }
            catch (Exception ex)
            {
                // Failures are logged and also shown in the status bar, using a message key from
                // the open documents report form with the exception text.
                s_log.Error("Error when opening document form", ex);
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.OpenDocumentsReportForm.Errors.OpenForm",
                    SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, ex.Message);
            }
        }
    }
}
