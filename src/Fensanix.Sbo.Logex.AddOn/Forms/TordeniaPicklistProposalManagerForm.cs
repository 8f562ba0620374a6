/*
 * Drives a SAP Business One form that lists open documents of one kind and turns the rows the user
 * selects into pick list proposals. The kind is sales, warehouse transfer or production, and
 * Parameters.DocumentType fixes it once for the life of the form. Initialize builds only the data
 * table and grid for that kind, fills the loading-dock combo (except for production) and a map
 * from SBO warehouse codes to Tordenia codes, then calls LoadData. LoadData binds the query result
 * to the grid, and both refresh and generation call it again. The generate button turns the
 * selected rows into document and line references: sales and transfer go through
 * GeneratePickListProposals, while production is grouped by production line and first creates
 * inventory transfer requests.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Grid;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Sbo.Logex.Data.Generators;
using PicklistProposalManagerController = Fensanix.Sbo.Logex.Data.Generators.PicklistProposalManagerController;
using System.Collections.Generic;
using SAPbouiCOM;
using static Fensanix.Foundation.SboGui.SboForm;
using System.Reflection;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Utilities;
using System.Linq;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Form = SAPbouiCOM.Form;
using DataTable = System.Data.DataTable;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    #region Form
    /// <summary>
    /// Registers the form to be built in code under this form type ID. Every control below is added
    /// by code in Initialize, not loaded from a layout.
    /// </summary>
    [SboFormAttribute(SboFormLoadType.GuiByCode, "TORDENIA_0063")]
    public class TordeniaPicklistProposalManagerForm : TordeniaPicklistProposalGeneratorFormBase
    {
        #region Private static class definitions
        /// <summary>
        /// Item and data table UIDs plus pixel positions for the layout. Each document kind has its
        /// own data table and grid pair, and item IDs must be unique within one form.
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// SAP Business One gives its built-in OK and Cancel handling to items with these two
            /// UIDs, so this form attaches no click handlers to them.
            /// </summary>
            public const String OK_BUTTON_ID = "1";
            public const String CANCEL_BUTTON_ID = "2";

            /// <summary>
            /// Only the pair that matches Parameters.DocumentType is created, so the other two
            /// pairs stay null for the whole life of the form.
            /// </summary>
            public const String SALES_ORDER_DATA_TABLE_ID = "TORDENIA_DT1";
            public const String SALES_ORDER_MATRIX_ID = "TORDENIA_M1";

            public const String TRANSFER_DATA_TABLE_ID = "TORDENIA_DT2";
            public const String TRANSFER_MATRIX_ID = "TORDENIA_M2";

            public const String PRODUCTION_DATA_TABLE_ID = "TORDENIA_DT3";
            public const String PRODUCTION_MATRIX_ID = "TORDENIA_M3";

            /// <summary>
            /// The combo created with this ID holds loading docks: LoadComboBoxDock fills it, and
            /// GeneratePickListProposals reads its selection.
            /// </summary>
            public const String CMB_DOCUMENT_TYPE_ID = "TORDENIA_0001";
            public const String LBL_DOCUMENT_TYPE_ID = "TORDENIA_0002";

            /// <summary>
            /// Left position and width of the dock combo. Its label sits at x 5 with WIDTH_LBL, so
            /// the combo starts after the 120-pixel label.
            /// </summary>
            public const Int32 X_LOCATION_LEFT_TXT = 140;
            public const Int32 WIDTH_LEFT_TXT = 180;
            public const Int32 COLUMN_2_LABEL_LEFT = 575;
            public const Int32 COLUMN_2_EDIT_LEFT = 715;

            public const Int32 LABEL_TO_LEFT = 325;
            public const Int32 EDIT_TO_LEFT = 380;

            /// <summary>
            /// Added to the running top offset after the dock row, so with a dock row the grid
            /// starts at 5 + 15 = 20 instead of 5.
            /// </summary>
            public const Int32 VERTICAL_SPACER = 15;

            public const Int32 WIDTH_LBL = 120;

            /// <summary>
            /// ID of the button whose Click handler runs the whole generation flow.
            /// </summary>
            public const String BTN_GENERATE_PICK_LIST_PROPOSAL_ID = "TORDENIA_BTN_GP";
        }
        #endregion

        #region Private static fields
        /// <summary>
        /// Passed to every SboRecordsetHelper call and used for the location-problem warning, so
        /// query activity is logged under this form's type.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion

        #region Public Properties
        /// <summary>
        /// Never null after construction. DocumentType selects which grid exists and which branch
        /// each handler takes. SboWarehouse feeds the dock query, the warehouse map lookup and the
        /// production warehouse resolution.
        /// </summary>
        public PicklistProposalManagerParams Parameters { get; }
        #endregion

        #region Private fields
        /// <summary>
        /// Maps SBO warehouse code to Tordenia warehouse code. It is filled once in Initialize and
        /// read in GeneratePickListProposals to turn Parameters.SboWarehouse into the code the
        /// providers expect.
        /// </summary>
        readonly TordeniaDictionary<String, String> m_listOfWhsBySboCode = new TordeniaDictionary<string, string>();
        #endregion

        #region Controls
        private SboButton m_btnOk;
        private SboButton m_btnCancel;
        /// <summary>
        /// At most one of these data table and grid pairs is assigned, set in Initialize according
        /// to the document kind.
        /// </summary>
        private SboDataTable m_salesOrderDataTable;
        private SboGrid m_salesOrderGrid;
        private SboDataTable m_transferDataTable;
        private SboGrid m_transferGrid;
        private SboDataTable m_productionDataTable;
        private SboGrid m_productionGrid;
        private SboButton m_btnGeneratePickListProposal;
        /// <summary>
        /// Exists only while GeneratePickListProposals runs. It is null outside that window, which
        /// is why the progress handler checks for null.
        /// </summary>
        private SboProgressBar m_progressBar;
        /// <summary>
        /// Created only for sales and transfer. For production it stays null, and only
        /// non-production paths touch it.
        /// </summary>
        private SboComboBox m_cmbDock;
        private SboStaticText m_lblDock;
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaPicklistProposalManagerForm"/> class.
        /// </summary>
        public TordeniaPicklistProposalManagerForm(SboAddOn parent, string formUID, SboForm parentForm, PicklistProposalManagerParams parameters) : base(parent, formUID, parentForm)
        {
            // A null argument is replaced by default parameters, so every later Parameters.X read
            // can skip a null check.
            Parameters = (parameters ?? new PicklistProposalManagerParams());  //safety for nulls
        }
        #endregion

        #region Base Overrides
        /// <summary>
        /// Builds the controls and then loads the data, in this order: the grid and data table must
        /// exist before LoadData writes into them, and the warehouse map must be filled before any
        /// generation can look up a code.
        /// </summary>
        public override void Initialize()
        {
            // Runs base setup first so the underlying form object exists before its title, size
            // and controls are set.
            base.Initialize();

            Title = "Picklist Proposal Manager";
            Size = new System.Drawing.Size(930, 500);
            Location = new System.Drawing.Point(400, 100);
            LocalizationKey = "Logex.AddOn.PicklistProposalManagerForm";

            // Running vertical offset. It starts at 5 and grows by VERTICAL_SPACER only when a
            // dock row is placed above the grid.
            Int32 top = 5;

            // The loading dock row is only offered for sales and transfer. Production picks its
            // warehouses per transfer request instead.
            if (Parameters.DocumentType != PicklistProposalManagerController.PicklistProposalManagerOptions.Production)
            {
                m_cmbDock = Controls.Add<SboComboBox>(Definitions.CMB_DOCUMENT_TYPE_ID);
                m_cmbDock.Size = new System.Drawing.Size(Definitions.WIDTH_LEFT_TXT, 14);
                m_cmbDock.Location = new System.Drawing.Point(Definitions.X_LOCATION_LEFT_TXT, top);
                // Label and combo point at each other through LinkTo, tying the caption to its
                // field.
                m_cmbDock.LinkTo = Definitions.LBL_DOCUMENT_TYPE_ID;
                // Picking a dock must not switch the form to Update mode, because the generate
                // handler refuses to run in Update mode.
                m_cmbDock.AffectsFormMode = false;
                m_cmbDock.DisplayValidValueDescription = true;

                m_lblDock = Controls.Add<SboStaticText>(Definitions.LBL_DOCUMENT_TYPE_ID);
                m_lblDock.Size = new System.Drawing.Size(Definitions.WIDTH_LBL, 14);
                m_lblDock.Location = new System.Drawing.Point(5, top);
                m_lblDock.LinkTo = Definitions.CMB_DOCUMENT_TYPE_ID;
                m_lblDock.Caption = "Loading dock";
                m_lblDock.LocalizationKey = "Logex.AddOn.PicklistProposalManagerForm.LblDock";

                top += Definitions.VERTICAL_SPACER;
            }

            // Only one data table and grid pair is created. Each grid shares the same geometry and
            // gets its own LinkPressed handler for the DocEntry link.
            switch (Parameters.DocumentType)
            {
                case PicklistProposalManagerController.PicklistProposalManagerOptions.Sales:

                    m_salesOrderDataTable = DataTables.Add(Definitions.SALES_ORDER_DATA_TABLE_ID);
                    m_salesOrderGrid = Controls.Add<SboGrid>(Definitions.SALES_ORDER_MATRIX_ID);
                    m_salesOrderGrid.Location = new System.Drawing.Point(10, top);
                    // Fills the form below the offset. With the 930x500 form and a dock row (top
                    // 20), the grid is 902 wide and 500 - 20 - 80 = 400 high. For production (top
                    // 5) it is 415 high.
                    m_salesOrderGrid.Size = new System.Drawing.Size(Width - 28, Height - top - 80);
                    m_salesOrderGrid.SelectionMode = SboGridSelectionMode.Auto;
                    m_salesOrderGrid.LocalizationKey = "Logex.AddOn.PicklistProposalManagerForm.SalesGrid";
                    // Sets the per-row document type just before the DocEntry link opens. See the
                    // handler.
                    m_salesOrderGrid.LinkPressed += M_salesOrderGrid_LinkPressed;
                    m_salesOrderGrid.Enabled = false;
                    break;
                case PicklistProposalManagerController.PicklistProposalManagerOptions.Transfer:
                    m_transferDataTable = DataTables.Add(Definitions.TRANSFER_DATA_TABLE_ID);
                    m_transferGrid = Controls.Add<SboGrid>(Definitions.TRANSFER_MATRIX_ID);
                    m_transferGrid.Location = new System.Drawing.Point(10, top);
                    m_transferGrid.Size = new System.Drawing.Size(Width - 28, Height - top - 80);
                    m_transferGrid.SelectionMode = SboGridSelectionMode.Auto;
                    m_transferGrid.LocalizationKey = "Logex.AddOn.PicklistProposalManagerForm.TransferGrid";
                    m_transferGrid.LinkPressed += M_transferGrid_LinkPressed;
                    m_transferGrid.Enabled = false;
                    break;
                case PicklistProposalManagerController.PicklistProposalManagerOptions.Production:
                    m_productionDataTable = DataTables.Add(Definitions.PRODUCTION_DATA_TABLE_ID);
                    m_productionGrid = Controls.Add<SboGrid>(Definitions.PRODUCTION_MATRIX_ID);
                    m_productionGrid.Location = new System.Drawing.Point(10, top);
                    m_productionGrid.Size = new System.Drawing.Size(Width - 28, Height - top - 80);
                    m_productionGrid.SelectionMode = SboGridSelectionMode.Auto;
                    m_productionGrid.LocalizationKey = "Logex.AddOn.PicklistProposalManagerForm.ProductionGrid";
                    m_productionGrid.LinkPressed += M_productionGrid_LinkPressed;
                    m_productionGrid.Enabled = false;
                    break;
                // Any other document kind gets no grid, and LoadData and the click handler then do
                // nothing for it.
                default:
                    break;
            }

            m_btnOk = Controls.Add<SboButton>(Definitions.OK_BUTTON_ID);
            // Buttons sit in a row near the bottom. At height 500 the row is at y 438, with OK at
            // x 5, Cancel at x 80 and Generate at x 155, each 75 pixels apart.
            m_btnOk.Location = new System.Drawing.Point(5, Height - 62);
            m_btnOk.Size = new System.Drawing.Size(65, 19);

            m_btnCancel = Controls.Add<SboButton>(Definitions.CANCEL_BUTTON_ID);
            m_btnCancel.Location = new System.Drawing.Point(m_btnOk.Location.X + 75, m_btnOk.Location.Y);
            m_btnCancel.Size = new System.Drawing.Size(65, 19);

            m_btnGeneratePickListProposal = Controls.Add<SboButton>(Definitions.BTN_GENERATE_PICK_LIST_PROPOSAL_ID);
            m_btnGeneratePickListProposal.Location = new System.Drawing.Point(m_btnCancel.Location.X + 75, m_btnCancel.Location.Y);
            m_btnGeneratePickListProposal.Size = new System.Drawing.Size(125, 19);
            // The whole generation flow hangs off this handler.
            m_btnGeneratePickListProposal.Click += M_btnGeneratePickListProposal_Click;
            m_btnGeneratePickListProposal.Caption = "Generate pick list proposal";
            m_btnGeneratePickListProposal.LocalizationKey = "Logex.AddOn.PicklistProposalManagerForm.BtnGeneratePickListProposal";

            DisableMenu("1290");
            DisableMenu("1289");
            DisableMenu("1288");
            DisableMenu("1291");
            DisableMenu("1281");
            DisableMenu("1282");
            EnableMenu("1304");

            // One open connection serves the localization key, the warehouse map and the initial
            // load, and the using block releases it when Initialize ends.
            using (TordeniaDbConnection tordeniaDbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo, null, null))
            {
                // The provider's key per document kind replaces the fixed localization key set on
                // the grid above, so the grid must already exist at this point.
                TordeniaPickListProposalProviderBase tordeniaPickListProposalProviderBase = new TordeniaPickListProposalProviderBase(tordeniaDbConnection);
                switch (Parameters.DocumentType)
                {
                    case PicklistProposalManagerController.PicklistProposalManagerOptions.Sales:
                        m_salesOrderGrid.LocalizationKey = tordeniaPickListProposalProviderBase.GetPicklistProposalManagerScreenLocalizationKey(PicklistProposalManagerController.PicklistProposalManagerOptions.Sales);
                        break;
                    case PicklistProposalManagerController.PicklistProposalManagerOptions.Transfer:
                        m_transferGrid.LocalizationKey = tordeniaPickListProposalProviderBase.GetPicklistProposalManagerScreenLocalizationKey(PicklistProposalManagerController.PicklistProposalManagerOptions.Transfer);
                        break;
                    case PicklistProposalManagerController.PicklistProposalManagerOptions.Production:
                        m_productionGrid.LocalizationKey = tordeniaPickListProposalProviderBase.GetPicklistProposalManagerScreenLocalizationKey(PicklistProposalManagerController.PicklistProposalManagerOptions.Production);
                        break;
                    default:
                        break;
                }

                // Guarded the same way as the combo's creation, because m_cmbDock is null for
                // production.
                if (Parameters.DocumentType != PicklistProposalManagerController.PicklistProposalManagerOptions.Production)
                {
                    LoadComboBoxDock();
                }

                // We fill the dictionary of warehouses by sboWhsCode
                using (TordeniaGetAllOseWarehousesView sboGetAllOseWarehousesViewResult = new TordeniaOseWarehouseProvider(tordeniaDbConnection).GetAllOseWarehousesNotCancelled(true))
                {
                    // Walks the warehouse view one record at a time until end of file.
                    while (!sboGetAllOseWarehousesViewResult.EoF)
                    {
                        // On a duplicate SBO code the first Tordenia code seen is kept and later
                        // ones are skipped, so Add never meets an existing key.
                        if (!m_listOfWhsBySboCode.ContainsKey(sboGetAllOseWarehousesViewResult.SboWarehouseCode))
                        {
                            m_listOfWhsBySboCode.Add(sboGetAllOseWarehousesViewResult.SboWarehouseCode, sboGetAllOseWarehousesViewResult.Code);
                        }

                        sboGetAllOseWarehousesViewResult.MoveNext();
                    }
                }

                // Reuses the connection already open instead of letting the parameterless overload
                // open another one.
                LoadData(tordeniaDbConnection);
            }
        }

        /// <summary>
        /// Reloads the grid when the user refreshes, keeping the current parameters and document
        /// kind.
        /// </summary>
        protected override void OnRefreshPressed(MenuEventArgs e)
        {
            base.OnRefreshPressed(e);

            // Reloads only on the after-action pass, once base handling of the refresh has run.
            // The freezer suppresses redraw while the grid is rebound.
            if (!e.BeforeAction)
            {
                using (new SboForm.Freezer(this))
                {
                    LoadData();
                }
            }
        }

        /// <summary>
        /// Fills the dock combo with the destinations for the single warehouse in
        /// Parameters.SboWarehouse. Each record's Code becomes the stored value and its Name the
        /// description, which the combo shows because DisplayValidValueDescription is set. It opens
        /// its own connection even when called from inside Initialize's open connection.
        /// </summary>
        private void LoadComboBoxDock()
        {
            using (TordeniaDbConnection tordeniaDbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo, null, null))
            {
                List<string> listOfWarehouse = new List<string>();
                listOfWarehouse.Clear();
                // The destination query takes a list of warehouses, and here it always gets
                // exactly one.
                listOfWarehouse.Add(Parameters.SboWarehouse);

                string query = SboCommands.GetQueryGetAllDestinationsForPickList(null, listOfWarehouse, tordeniaDbConnection.DbTool);

                using (ISboRecordset result = SboRecordsetHelper.
                            RunQuery(s_log,
                            query,
                            tordeniaDbConnection,
                            null))
                {
                    while (!result.EoF)
                    {
                        string value = result.GetTypedValue<string>("Code");
                        string display = result.GetTypedValue<string>("Name");
                        m_cmbDock.ValidValues.Add(value, display);

                        result.MoveNext();
                    }
                }
            }
        }

        /// <summary>
        /// Overload for callers without a connection (refresh and after generation). It opens a
        /// connection for the duration of the load.
        /// </summary>
        private void LoadData()
        {
            using (TordeniaDbConnection tordeniaDbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo, null, null))
            {
                LoadData(tordeniaDbConnection);
            }
        }

        /// <summary>
        /// Runs the provider's query for the current document kind into the matching data table,
        /// replaces type and status codes with localized text, and binds the result to the grid.
        /// </summary>
        private void LoadData(TordeniaDbConnection dbConn)
        {
            // The form's settings are switched off during the reload and switched back on at the
            // end.
            InternalSboFormObject.Settings.Enabled = false;

            using (new SboForm.Freezer(this))
            {
                // Switched on first. LoadData_LoadDataTable then sets the final state from whether
                // rows came back, and an unknown document kind leaves it on.
                m_btnGeneratePickListProposal.Enabled = true;

                TordeniaPickListProposalProviderBase tordeniaPickListProposalProviderBase = new TordeniaPickListProposalProviderBase(dbConn);

                switch (Parameters.DocumentType)
                {
                    case PicklistProposalManagerController.PicklistProposalManagerOptions.Sales:
                        String query = tordeniaPickListProposalProviderBase.GetPicklistProposalManagerQuery(
                                        Parameters,
                                        Parameters.DocumentType);

                        // Fills the grid's data table from the query.
                        m_salesOrderDataTable.ExecuteQuery(query);

                        // The same query is run again as a recordset only to read ObjType. Its
                        // i-th record is written into row i of the data table, so this relies on
                        // both runs returning the same rows in the same order. For example,
                        // recordset record 0 labels data table row 0.
                        using (ISboRecordset queryResult = SboRecordsetHelper.RunQuery(s_log, query, dbConn, null))
                        {
                            int i = 0;

                            while (!queryResult.EoF)
                            {
                                String sObjType = queryResult.GetTypedValue<String>("ObjType");
                                // Builds a localization key such as "SboObjectType.<code>" from
                                // the raw object type and stores the text in a separate
                                // ObjTypeString column, leaving ObjType intact for links and
                                // selection.
                                String objType = LocalizerHelper.GetMessage(base.Parent.ScreenLocalizer, "SboObjectType." + sObjType);

                                m_salesOrderDataTable.Rows[i++]["ObjTypeString"] = objType;

                                queryResult.MoveNext();
                            }
                        }

                        LoadData_LoadDataTable(m_salesOrderDataTable, m_salesOrderGrid);


                        break;
                    case PicklistProposalManagerController.PicklistProposalManagerOptions.Transfer:
                        // Transfer reads ObjType straight from the filled data table instead of
                        // running the query a second time as the sales branch does.
                        m_transferDataTable.ExecuteQuery(tordeniaPickListProposalProviderBase.GetPicklistProposalManagerQuery(
                                        Parameters,
                                        Parameters.DocumentType));

                        // Convert codes to strings
                        if (!m_transferDataTable.InternalSboDataTableObject.IsEmpty)
                        {
                            Int32 recordCount = m_transferDataTable.Rows.Count;
                            for (Int32 i = 0; i < recordCount; i++)
                            {
                                m_transferDataTable.Rows[i]["ObjTypeString"] = LocalizerHelper.GetMessage(base.Parent.ScreenLocalizer, $"SboObjectType.{m_transferDataTable.Rows[i]["ObjType"]}");
                            }
                        }

                        LoadData_LoadDataTable(m_transferDataTable, m_transferGrid);
                        break;
                    case PicklistProposalManagerController.PicklistProposalManagerOptions.Production:
                        m_productionDataTable.ExecuteQuery(tordeniaPickListProposalProviderBase.GetPicklistProposalManagerQuery(
                                        Parameters,
                                        Parameters.DocumentType));
                        
                        // Convert codes to strings
                        if (!m_productionDataTable.InternalSboDataTableObject.IsEmpty)
                        {
                            Int32 recordCount = m_productionDataTable.Rows.Count;
                            for (Int32 i = 0; i < recordCount; i++)
                            {
                                // Overwrites the code columns in place with localized text, so
                                // after this the grid holds display strings, not codes. OriginType
                                // and Type must be present in the query, while Status is optional.
                                m_productionDataTable.Rows[i]["OriginType"] = LocalizerHelper.GetMessage(base.Parent.ScreenLocalizer, $"SboProdOriginTypes.{m_productionDataTable.Rows[i]["OriginType"]}");
                                m_productionDataTable.Rows[i]["Type"] = LocalizerHelper.GetMessage(base.Parent.ScreenLocalizer, $"SboProdType.{m_productionDataTable.Rows[i]["Type"]}");

                                // Status is checked for because the production query may not
                                // return it, and indexing a missing column would fail.
                                if (m_productionDataTable.Columns.Contains("Status"))
                                {
                                    m_productionDataTable.Rows[i]["Status"] = LocalizerHelper.GetMessage(base.Parent.ScreenLocalizer, $"SboProdStatus.{m_productionDataTable.Rows[i]["Status"]}");
                                }

                            }
                        }

                        LoadData_LoadDataTable(m_productionDataTable, m_productionGrid);
                        break;
                    default:
                        break;
                }

            }
            // Restores the settings that were turned off at the start of the load.
            InternalSboFormObject.Settings.Enabled = true;
        }

        /// <summary>
        /// Shared final step of LoadData: binds the table, sets column sorting and links, points
        /// the form settings at this grid, sets the generate button's state and localizes the grid
        /// headers.
        /// </summary>
        private void LoadData_LoadDataTable(SboDataTable dt, SboGrid grid)
        {
            grid.DataTable(dt);
            LayoutColumns(grid);

            // Points the form's settings at the grid just bound, the only grid on this form.
            InternalSboFormObject.Settings.MatrixUID = grid.UniqueID;

            // The button is enabled only when the table has rows. For example, a query with no
            // open documents leaves it disabled until the next reload.
            m_btnGeneratePickListProposal.Enabled = !(dt.InternalSboDataTableObject.IsEmpty);
            // Localization runs after binding, so it applies to the columns the query produced.
            Parent.ScreenLocalizer.LocalizeSboControl(grid);
        }

        /// <summary>
        /// Forwards generator progress (0 to 100, matching the bar's maximum) to the bar. The null
        /// check covers events arriving when no bar exists.
        /// </summary>
        private void pickListProposalGenerator_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (m_progressBar != null)
            {
                m_progressBar.Value = e.ProgressPercentage;
            }
        }

        /// <summary>
        /// To show the order as a pop-up window after click on doc.no cell of the grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void M_salesOrderGrid_LinkPressed(object sender, SboLinkPressedEventArgs e)
        {
            // Acts before the platform follows the link. One grid can hold rows of different
            // object types, so the DocEntry column's link type is set to the clicked row's ObjType
            // each time, replacing the default set in LayoutColumns.
            if (e.BeforeAction == true)
            {
                if (e.ColumnID == "DocEntry")
                {
                    // Maps the visible row to the data table row, which can differ once the user
                    // sorts the sortable columns.
                    Int32 row = m_salesOrderGrid.GetDataTableRowIndex(e.Row);
                    m_salesOrderGrid.Columns.GetColumn<SboGridEditTextColumn>(e.ColumnID).LinkedObjectType = m_salesOrderDataTable.Rows[row]["ObjType"].ToString();
                }
            }
        }

        /// <summary>
        /// To show the production order as a pop-up window after click on doc.no cell of the grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void M_productionGrid_LinkPressed(object sender, SboLinkPressedEventArgs e)
        {
            if (e.BeforeAction == true)
            {
                if (e.ColumnID == "DocEntry")
                {
                    Int32 row = m_productionGrid.GetDataTableRowIndex(e.Row);
                    m_productionGrid.Columns.GetColumn<SboGridEditTextColumn>(e.ColumnID).LinkedObjectType = m_productionDataTable.Rows[row]["ObjType"].ToString();
                }
            }
        }

        /// <summary>
        /// To show the transfer as a pop-up window after click on doc.no cell of the grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void M_transferGrid_LinkPressed(object sender, SboLinkPressedEventArgs e)
        {
            if (e.BeforeAction == true)
            {
                if (e.ColumnID == "DocEntry")
                {
                    Int32 row = m_transferGrid.GetDataTableRowIndex(e.Row);
                    m_transferGrid.Columns.GetColumn<SboGridEditTextColumn>(e.ColumnID).LinkedObjectType = m_transferDataTable.Rows[row]["ObjType"].ToString();
                }
            }            
        }
        #endregion
        #region Base SBO events
        /// <summary>
        /// The M btn generate pick list proposal_ click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void M_btnGeneratePickListProposal_Click(object sender, SboButtonEventArgs e)
        {
            // Generation is refused in Update mode: the click is cancelled and an error is shown
            // in the status bar.
            if (FormMode == SboFormMode.Update)
            {
                e.Cancel = true;
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.PicklistProposalManagerForm.Messages.GeneratePickListProposal.FormModeNotOK", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                return;
            }

            // Redraw stays frozen for the whole generation, including the reload at the end of
            // each branch.
            using (new SboForm.Freezer(this))
            {
                switch (Parameters.DocumentType)
                {
                    case PicklistProposalManagerController.PicklistProposalManagerOptions.Sales:

                        // No rows at all means nothing can be selected, so the click is cancelled
                        // with the no-rows message.
                        if (m_salesOrderDataTable.InternalSboDataTableObject.IsEmpty)
                        {
                            e.Cancel = true;
                            Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.NoRowsSelected", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                            return;
                        }

                        // Both lists come from the current grid selection. Refs hold one entry per
                        // distinct document, and lines hold one entry per selected row.
                        Collection<DocumentRef> listOfSalesDocEntries = GetListOfDocEntries();

                        List<DocumentLineRef> listOfSalesDocEntryLines = GetListOfDocumentLines();

                        // Rows exist but none are selected, so the same no-rows message is shown.
                        if (listOfSalesDocEntries.Count == 0)
                        {
                            e.Cancel = true;
                            Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.NoRowsSelected", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                            return;
                        }

                        GeneratePickListProposals(listOfSalesDocEntries, listOfSalesDocEntryLines);

                        // Reloads so the grid reflects the documents after the proposals were
                        // created.
                        LoadData();

                        break;
                    case PicklistProposalManagerController.PicklistProposalManagerOptions.Transfer:

                        // Same checks as for sales, against the transfer data table.
                        if (m_transferDataTable.InternalSboDataTableObject.IsEmpty)
                        {
                            e.Cancel = true;
                            Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.NoRowsSelected", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                            return;
                        }

                        Collection<DocumentRef> listOfTransferDocEntries = GetListOfDocEntries();
                        List<DocumentLineRef> listOfTransferDocEntryLines = GetListOfDocumentLines();

                        if (listOfTransferDocEntries.Count == 0)
                        {
                            e.Cancel = true;
                            Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.NoRowsSelected", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                            return;
                        }

                        GeneratePickListProposals(listOfTransferDocEntries, listOfTransferDocEntryLines);

                        LoadData();

                        break;
                    case PicklistProposalManagerController.PicklistProposalManagerOptions.Production:

                        // Production groups selected orders by production line, because each line
                        // gets its own transfer requests and proposals.
                        if (m_productionDataTable.InternalSboDataTableObject.IsEmpty)
                        {
                            e.Cancel = true;
                            Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.NoRowsSelected", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                            return;
                        }

                        TordeniaDictionary<string, Collection<DocumentRef>> listOfProdDocEntries = GetListOfProductionDocEntriesByProductionLine();

                        if (listOfProdDocEntries.Count == 0)
                        {
                            e.Cancel = true;
                            Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.NoRowsSelected", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                            return;
                        }

                        // Parameters.SboWarehouse holds the SBO warehouse. It is resolved once to
                        // the Tordenia warehouse code used for every production line below.
                        string whsName = Parameters.SboWarehouse;
                        string whsCode = String.Empty;

                        using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            using (var cmpDbConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection(null, null))
                            {
                                whsCode = new TordeniaOseWarehouseProvider(cmpDbConn).GetTordeniaWarehouseCodeForSboWarehouse(whsName);
                            }
                        }

                        // Collects every proposal created across all production lines so they can
                        // be shown together at the end.
                        List<int> listOfDocMade = new List<int>();

                        // Each production line runs in two separate scopes. The first creates
                        // inventory transfer requests and completes, and the second creates the
                        // proposals, so the requests are committed before proposals are built from
                        // them.
                        foreach (var prodDocEntryKeyValuePair in listOfProdDocEntries)
                        {
                            Collection<int> listOfTransferDocCreated;
                            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                            {
                                using (var cmpDbConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection(null, null))
                                {
                                    // Returns the doc entries of the transfer requests just
                                    // created for this line's orders, or null.
                                    listOfTransferDocCreated = new TordeniaPickListProposalProviderBase(cmpDbConn).GenerateInventoryTransferRequestForProductionOrders(prodDocEntryKeyValuePair.Value, whsCode, prodDocEntryKeyValuePair.Key, null, null);
                                }
                                scope.Complete();
                            }

                            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                            {
                                using (var tordeniaDbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo, null, null))
                                {
                                    var pickListProposalProviderBase = new TordeniaPickListProposalProviderBase(tordeniaDbConn);
                                    var tordeniaOseWarehouseProvider = new TordeniaOseWarehouseProvider(tordeniaDbConn);

                                    // Proposals for the production orders are added without a
                                    // duplicate check, while proposals from transfer requests
                                    // below are added only if not already listed.
                                    listOfDocMade.AddRange(pickListProposalProviderBase.GeneratePickListProposalsForProduction(prodDocEntryKeyValuePair.Value, whsCode, prodDocEntryKeyValuePair.Key, null, null));

                                    if (listOfTransferDocCreated != null)
                                    {
                                        foreach (int docEntry in listOfTransferDocCreated)
                                        {
                                            // Distinct from-warehouses of one transfer request.
                                            // For example, lines from warehouses A, B and A give
                                            // [A, B], which yields two proposal runs.
                                            Collection<string> uniqueFromWarehouses = new Collection<string>();

                                            string query = SboCommands.GetQueryGetFromWarehouseCodesFromInventoryTransferRequest(docEntry, tordeniaDbConn.DbTool);
                                            using (ISboRecordset dataResult = SboRecordsetHelper.
                                                RunQuery(s_log,
                                                query,
                                                tordeniaDbConn,
                                                null))
                                            {
                                                while (!dataResult.EoF)
                                                {
                                                    string fromWarehouseCode = dataResult.GetTypedValue<string>("FromWhsCod");

                                                    if (!uniqueFromWarehouses.Contains(fromWarehouseCode))
                                                    {
                                                        uniqueFromWarehouses.Add(fromWarehouseCode);
                                                    }

                                                    dataResult.MoveNext();
                                                }
                                            }

                                            Collection<DocumentRef> documentRefTransferRequests = new Collection<DocumentRef>();
                                            // A single-element list holding just this request,
                                            // passed to the generator for each of its
                                            // from-warehouses.
                                            documentRefTransferRequests.Add(new DocumentRef(SboObjectType.StockTransferRequest, docEntry));

                                            //make a pick list proposal for each FromWarehouse of the same document
                                            foreach (string whsCodeFrom in uniqueFromWarehouses)
                                            {
                                                // Each SBO from-warehouse is mapped to its Tordenia
                                                // code, so the proposal is generated for the
                                                // warehouse the goods leave from.
                                                string cmpWhsCode = tordeniaOseWarehouseProvider.GetTordeniaWarehouseCodeForSboWarehouse(whsCodeFrom);

                                                foreach (int pickListProposalCreated in pickListProposalProviderBase.GeneratePickListProposalsForWarehouseTransferRequests(documentRefTransferRequests, cmpWhsCode, null, null, null))
                                                {
                                                    if (!listOfDocMade.Contains(pickListProposalCreated))
                                                    {
                                                        listOfDocMade.Add(pickListProposalCreated);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // Completes the scope for this production line, covering the
                                // production proposals and the transfer request proposals.
                                scope.Complete();
                            }
                        }

                        // The click is cancelled when showing the created proposals reports false,
                        // but the grid is still reloaded.
                        if (!ShowCreatedProposals(listOfDocMade))
                        {
                            e.Cancel = true;
                        }

                        LoadData();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Creates proposals for the selected sales or transfer documents in one scope, then
        /// reports documents with location problems, shows what was created, and opens a dialog
        /// listing selected documents or lines that still have no proposal. The progress bar
        /// created here is always released, either after generation or in the finally block.
        /// </summary>
        private void GeneratePickListProposals(Collection<DocumentRef> listOfSalesDocEntries,
                                               List<DocumentLineRef> listOfSalesDocEntryLines)
        {
            try
            {
                // Bar scaled 0 to 100, matching the percentages passed to
                // pickListProposalGenerator_ProgressChanged.
                m_progressBar = Parent.Host.CreateProgressBarLocalized("Logex.AddOn.TordeniaOpenSalesOrderForm.Messages.GeneratingNewPickListProposal", 100, false);

                // Only the sales generator fills this through its out parameter. For transfer it
                // stays an empty collection, so no problem message appears.
                Collection<DocumentRef> locationProblems = new Collection<DocumentRef>();
                // Translates the form's SBO warehouse through the map built in Initialize into the
                // code the providers expect.
                string whsCode = m_listOfWhsBySboCode[Parameters.SboWarehouse];

                if (listOfSalesDocEntries != null && listOfSalesDocEntries.Count > 0)
                {
                    Collection<int> listOfDocCreated = new Collection<int>();

                    using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection tordeniaDbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(
                                TordeniaDbConnectionType.Sbo,
                                null,
                                null))
                        {
                            TordeniaPickListProposalProviderBase tordeniaPickListProposalProviderBase = new TordeniaPickListProposalProviderBase(tordeniaDbConnection);

                            // The chosen dock is used when the combo has a non-empty selection.
                            // m_cmbDock exists here because this method is only reached for sales
                            // and transfer.
                            String loadingDock = null;
                            if (m_cmbDock.Selected != null && !String.IsNullOrEmpty(m_cmbDock.Selected.Value))
                            {
                                loadingDock = m_cmbDock.Selected.Value;
                            }

                            if (String.IsNullOrEmpty(loadingDock))
                            {
                                TordeniaOseDockProvider tordeniaOseDockProvider = new TordeniaOseDockProvider(tordeniaDbConnection);
                                // With no selection, the first loading dock of the warehouse is
                                // used.
                                loadingDock = tordeniaOseDockProvider.GetFirstLoadingDockOfWarehouse(whsCode);
                            }

                            switch (Parameters.DocumentType)
                            {
                                case PicklistProposalManagerController.PicklistProposalManagerOptions.Sales:
                                    // This only works if no transfer or production  type.

                                    listOfDocCreated = tordeniaPickListProposalProviderBase.GeneratePickListProposalsForSalesOrders(
                                                          listOfSalesDocEntries,
                                                          listOfSalesDocEntryLines,
                                                          whsCode,
                                                          loadingDock,
                                                          new ProgressChangedEventHandler(pickListProposalGenerator_ProgressChanged),
                                                          null,
                                                          out locationProblems);
                                    break;
                                case PicklistProposalManagerController.PicklistProposalManagerOptions.Transfer:
                                    listOfDocCreated = tordeniaPickListProposalProviderBase.GeneratePickListProposalsForWarehouseTransferRequests(
                                                          listOfSalesDocEntries,
                                                          listOfSalesDocEntryLines,
                                                          whsCode,
                                                          loadingDock,
                                                          new ProgressChangedEventHandler(pickListProposalGenerator_ProgressChanged),
                                                          null);
                                    break;
                                default:
                                    break;
                            }
                        }
                        // Completed only after the provider calls return. An exception before this
                        // point skips Complete.
                        scope.Complete();
                    }

                    if (Parameters.DocumentType != PicklistProposalManagerController.PicklistProposalManagerOptions.Production)
                    {
                       
                        // Builds one message listing every document with location problems. For
                        // example, two problems give "<heading> <type> - 100, <type> - 205": the
                        // first item gets no comma and each later one is preceded by ",".
                        if (locationProblems != null &&
                            locationProblems.Count > 0)
                        {
                            string errorMessage = GetLocalizedMessage("Sbo.AddOn.TordeniaOpenSalesOrderForm.SalesDocumentsInError");
                            string divider = string.Empty;

                            foreach (DocumentRef locationProblem in locationProblems)
                            {
                                errorMessage += divider + " " + GetLocalizedMessage("SboObjectType." + locationProblem.DocType) + " - " + locationProblem.DocEntry.ToString();
                                divider = ",";
                            }

                            s_log.Warn(errorMessage);

                            // The message is logged as a warning and also shown to the user in a
                            // message box.
                            Parent.ShowMessageBox(errorMessage, MessageBoxButtons.OK);
                        }

                        // Stops and releases the bar before dialogs open, so it does not stay on
                        // screen behind them. The finally block then finds it null.
                        if (m_progressBar != null)
                        {
                            m_progressBar.Stop();
                            m_progressBar.Dispose();
                            m_progressBar = null;
                        }

                        // The created proposal entries are copied into a list for the display
                        // call.
                        List<int> listOfPickListProposals = listOfDocCreated.ToList();

                        // display created pick list proposals, if any created
                        ShowCreatedProposalsAndInfo(listOfSalesDocEntries, listOfSalesDocEntryLines, listOfPickListProposals);

                        // in case anything is left, display it in the form.
                        using (TordeniaDbConnection tordeniaDbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(
                                TordeniaDbConnectionType.Sbo,
                                null,
                                null))
                        {
                            TordeniaCommandProviderInternal tordeniaCommandProviderInternal = new TordeniaCommandProviderInternal(tordeniaDbConnection);

                            String noProposalMadeQuery = null;
                            switch (Parameters.DocumentType)
                            {
                                case PicklistProposalManagerController.PicklistProposalManagerOptions.Sales:
                                    noProposalMadeQuery = SboCommands.GetAllSalesDocumentsNoProposalsMade(listOfSalesDocEntries, System.Globalization.CultureInfo.CurrentCulture);
                                    break;
                                case PicklistProposalManagerController.PicklistProposalManagerOptions.Transfer:
                                    noProposalMadeQuery = SboCommands.GetAllWhsTransferDocumentsNoProposalsMade(listOfSalesDocEntries, System.Globalization.CultureInfo.CurrentCulture);
                                    break;
                                default:
                                    break;
                            }

                            bool showForm = false;

                            // The dialog is always constructed but only added to the application
                            // when one of the two queries below returns rows.
                            TordeniaSalesNoProposalsMadeForm tordeniaSalesNoProposalsDlg = new TordeniaSalesNoProposalsMadeForm(Parent,
                                                                                                                 SboApplicationHelper.GetUniqueID(),
                                                                                                                 this);
                            
                            // Headers of the selected documents for which no proposal was made at
                            // all.
                            using (ISboRecordset dataResult = tordeniaCommandProviderInternal.RunQuery(noProposalMadeQuery))
                            {
                                if (dataResult.RecordCount > 0)
                                {
                                    // Convert Recordset to DataTable to be loaded into the datatable.
                                    showForm = true;
                                    // The first table of the converted data set becomes the
                                    // dialog's header data.
                                    tordeniaSalesNoProposalsDlg.SalesHeaders = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, dataResult).Tables[0];
                                }
                            }

                            String noLinesProposalMadeQuery = null;
                            switch (Parameters.DocumentType)
                            {
                                case PicklistProposalManagerController.PicklistProposalManagerOptions.Sales:
                                    noLinesProposalMadeQuery = SboCommands.GetAllSalesDocumentsPartiallyProposalsMade(listOfSalesDocEntries, System.Globalization.CultureInfo.CurrentCulture, tordeniaDbConnection.DbTool);
                                    break;
                                case PicklistProposalManagerController.PicklistProposalManagerOptions.Transfer:
                                    noLinesProposalMadeQuery = SboCommands.GetAllWhsTransferDocumentsPartiallyProposalsMade(listOfSalesDocEntries, System.Globalization.CultureInfo.CurrentCulture, tordeniaDbConnection.DbTool);
                                    break;
                                default:
                                    break;
                            }

                            // Lines of the selected documents that received only part of a
                            // proposal.
                            using (ISboRecordset dataResult = tordeniaCommandProviderInternal.RunQuery(noLinesProposalMadeQuery))
                            {
                                if (dataResult.RecordCount > 0)
                                {
                                    // The query could also bring ones already done earlier, have to remove them.
                                    showForm = true;

                                    // Convert Recordset to DataTable to be loaded into the datatable.
                                    DataTable dataTable = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, dataResult).Tables[0];

                                    // prepare for deletion.
                                    List<DataRow> forDeletion = new List<DataRow>();

                                    // go over all rows calculated, if not present in the list of lines processed, delete it
                                    foreach (DataRow dataRow in dataTable.Rows)
                                    {
                                        // Direct unboxing casts, so DocEntry and LineNum must come
                                        // back as Int32 or the cast throws.
                                        int docEntry = (int)dataRow["DocEntry"];
                                        int lineNum = (int)dataRow["LineNum"];

                                        // we did something, keep it.
                                        if (listOfSalesDocEntries.Count > 0 &&
                                            listOfSalesDocEntryLines.Where(dlr => dlr.DocEntry == docEntry && dlr.LineNum == lineNum).ToList().Count > 0 )
                                        {
                                            continue;
                                        }

                                        // we did not move it, delete it.
                                        forDeletion.Add(dataRow);
                                    }

                                    // delete from the internal data source.
                                    foreach (DataRow dataRow in forDeletion)
                                    {
                                        dataTable.Rows.Remove(dataRow);
                                    }

                                    // and accept the result
                                    dataTable.AcceptChanges();
                                    tordeniaSalesNoProposalsDlg.SalesLines = dataTable;
                                }
                            }

                            // The dialog appears only if either query found something to report.
                            if (showForm)
                            {
                                Parent.AddUserForm(tordeniaSalesNoProposalsDlg);
                            }
                        }
                    }
                }
            }
            finally
            {
                // Releases the bar when generation throws before the normal cleanup above. After a
                // normal run it is already null.
                if (m_progressBar != null)
                {
                    m_progressBar.Stop();
                    m_progressBar.Dispose();
                    m_progressBar = null;
                }
            }
        }

        private Collection<DocumentRef> GetListOfDocEntries()
        {
            Collection<DocumentRef> documentRefList = new Collection<DocumentRef>();
            // The set gives constant-time duplicate checks using DocumentRef equality, and the
            // collection keeps the order rows were selected.
            HashSet<DocumentRef> uniqueKeys = new HashSet<DocumentRef>();

            switch (Parameters.DocumentType)
            {
                case PicklistProposalManagerController.PicklistProposalManagerOptions.Sales:
                    // An empty grid returns an empty list, which the click handler reports as no
                    // rows selected.
                    if (m_salesOrderGrid.RowCount > 0)
                    {
                        foreach (Int32 rowIndex in m_salesOrderGrid.GetSelectedRows())
                        {
                            Int32 row = m_salesOrderGrid.GetDataTableRowIndex(rowIndex);
                            Int32 value = Convert.ToInt32(m_salesOrderDataTable.Rows[row]["DocEntry"]);
                            // ObjType is kept as its string form, as read from the row, for the
                            // document reference.
                            DocumentRef piece = new DocumentRef(Convert.ToString(m_salesOrderDataTable.Rows[row]["ObjType"]), value);

                            if (!uniqueKeys.Contains(piece))
                            {
                                uniqueKeys.Add(piece);
                                documentRefList.Add(piece);
                            }
                        }
                    }
                    break;
                case PicklistProposalManagerController.PicklistProposalManagerOptions.Transfer:
                    if (m_transferGrid.RowCount > 0)
                    {
                        foreach (Int32 rowIndex in m_transferGrid.GetSelectedRows())
                        {
                            Int32 row = m_transferGrid.GetDataTableRowIndex(rowIndex);
                            Int32 value = Convert.ToInt32(m_transferDataTable.Rows[row]["DocEntry"]);
                            DocumentRef piece = new DocumentRef(Convert.ToString(m_transferDataTable.Rows[row]["ObjType"]), value);
                            if (!uniqueKeys.Contains(piece))
                            {
                                uniqueKeys.Add(piece);
                                documentRefList.Add(piece);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            return documentRefList;
        }

        /// <summary>
        /// Groups the selected production orders by production line.
        /// </summary>
        /// <returns></returns>
        private TordeniaDictionary<string, Collection<DocumentRef>> GetListOfProductionDocEntriesByProductionLine()
        {
            TordeniaDictionary<string, Collection<DocumentRef>> documentRefListByProdcutionLine = new TordeniaDictionary<string, Collection<DocumentRef>>();

            if (m_productionGrid.RowCount > 0)
            {
                foreach (Int32 rowIndex in m_productionGrid.GetSelectedRows())
                {
                    Int32 row = m_productionGrid.GetDataTableRowIndex(rowIndex);
                    Int32 value = Convert.ToInt32(m_productionDataTable.Rows[row]["DocEntry"]);
                    DocumentRef piece = new DocumentRef(Convert.ToString(m_productionDataTable.Rows[row]["ObjType"]), value);

                    string productionLine = Convert.ToString(m_productionDataTable.Rows[row]["ProductionLineCode"]);

                    // Existing line: the order is added unless already present by DocumentRef
                    // equality. New line: a fresh collection is started.
                    if (documentRefListByProdcutionLine.TryGetValue(productionLine, out Collection<DocumentRef> existingDocumentRefList))
                    {
                        if (!existingDocumentRefList.Contains(piece))
                        {
                            existingDocumentRefList.Add(piece);
                        }
                    }
                    else
                    {
                        existingDocumentRefList = new Collection<DocumentRef>();
                        existingDocumentRefList.Add(piece);

                        documentRefListByProdcutionLine.Add(productionLine, existingDocumentRefList);
                    }
                }
            }

            return documentRefListByProdcutionLine;
        }

        /// <summary>
        /// Returns one line reference per selected row with no duplicate removal. Unlike
        /// GetListOfDocEntries it has no RowCount guard, and it converts ObjType to a number, so
        /// that column must hold a numeric code.
        /// </summary>
        private List<DocumentLineRef> GetListOfDocumentLines()
        {
            List<DocumentLineRef> documentLineRefList = new List<DocumentLineRef>();

            switch (Parameters.DocumentType)
            {
                case PicklistProposalManagerController.PicklistProposalManagerOptions.Sales:
                    foreach (Int32 rowIndex in m_salesOrderGrid.GetSelectedRows())
                    {
                        Int32 row = m_salesOrderGrid.GetDataTableRowIndex(rowIndex);
                        Int32 docEntry = Convert.ToInt32(m_salesOrderDataTable.Rows[row]["DocEntry"]);
                        Int32 orderLine = Convert.ToInt32(m_salesOrderDataTable.Rows[row]["LineNum"]);
                        // ObjType is parsed to Int32 and cast to SboObjectType, so a non-numeric
                        // value makes Convert.ToInt32 throw.
                        SboObjectType sboObjType = (SboObjectType)Convert.ToInt32(m_salesOrderDataTable.Rows[row]["ObjType"]);

                        documentLineRefList.Add(new DocumentLineRef(sboObjType, docEntry, orderLine));

                    }
                    break;
                case PicklistProposalManagerController.PicklistProposalManagerOptions.Transfer:
                    foreach (Int32 rowIndex in m_transferGrid.GetSelectedRows())
                    {
                        Int32 row = m_transferGrid.GetDataTableRowIndex(rowIndex);
                        Int32 docEntry = Convert.ToInt32(m_transferDataTable.Rows[row]["DocEntry"]);
                        Int32 orderLine = Convert.ToInt32(m_transferDataTable.Rows[row]["LineNum"]);
                        SboObjectType sboObjType = (SboObjectType)Convert.ToInt32(m_transferDataTable.Rows[row]["ObjType"]);

                        documentLineRefList.Add(new DocumentLineRef(sboObjType, docEntry, orderLine));
                    }
                    break;
                default:
                    break;
            }

            return documentLineRefList;
        }

        /// <summary>
        /// Sets sorting, links and visibility of the grid columns.
        /// </summary>
        /// <param name="grid"></param>
        private static void LayoutColumns(SboGrid grid)
        {
            // Applied after every bind, so sorting and links are reset whenever the grid is
            // reloaded.
            Int32 columnCount = grid.Columns.Count;

            for (Int32 index = 0; index < columnCount; index++)
            {
                SboGridColumn column = grid.Columns[index];
                // Every column is sortable, which is why handlers map grid rows through
                // GetDataTableRowIndex.
                column.Sortable = true;

                // ItemCode and CardCode link to items and business partners. The continue skips
                // the checks that cannot match those columns.
                if (column.UniqueID == "ItemCode")
                {
                    ((SboGridEditTextColumn)column).LinkedObjectType = SboBusinessObjectTypeHelper.BusinessObjectTypeAsString(SboBusinessObjectType.Items);
                    continue;
                }

                if (column.UniqueID == "CardCode")
                {
                    ((SboGridEditTextColumn)column).LinkedObjectType = SboBusinessObjectTypeHelper.BusinessObjectTypeAsString(SboBusinessObjectType.BusinessPartner);
                    continue;
                }

                // Order is only the default target. Each grid's LinkPressed handler replaces it
                // with the clicked row's ObjType before the link opens.
                if (column.UniqueID == "DocEntry")
                {
                    ((SboGridEditTextColumn)column).LinkedObjectType = SboBusinessObjectTypeHelper.BusinessObjectTypeAsString(SboBusinessObjectType.Order);
                }

                if (column.UniqueID == "ObjType")
                {
                    // Hidden from view but kept in the data table, where the link handlers and
                    // selection readers still read it.
                    column.Visible = false;
                }
            }
        }
        #endregion
    }
    #endregion
}
