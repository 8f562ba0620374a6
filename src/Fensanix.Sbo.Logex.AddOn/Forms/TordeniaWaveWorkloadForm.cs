using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Transactions;
using System.Reflection;

using SAPbobsCOM;

using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// WaveWorkloadForm.
    /// </summary>
    [SboForm(SboFormLoadType.XmlFile, "TORDENIA_0045", "TORDENIA_0045", SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaWaveWorkloadForm.srf")]
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1405:DebugAssertMustProvideMessageText", Justification = "Reviewed.")]
    public class TordeniaWaveWorkloadForm : SboForm
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constants
        /// <summary>
        /// Item and data source UIDs must match the ones in the form's .srf resource, or the
        /// Controls.Get and DataTables.Get lookups in Initialize fail.
        /// </summary>
        private static class Definitions
        {
            #region System

            #region Uids
            /// <summary>
            /// Button OK.
            /// </summary>
            public const string BTN_OK = "1";

            /// <summary>
            /// Button Cancel.
            /// </summary>
            public const string BTN_CANCEL = "2";

            /// <summary>
            /// Static text (label) "FromDueDate".
            /// </summary>
            public const string STATIC_TEXT_FROMDUEDATE = "TORDENIA_0001";

            /// <summary>
            /// Static text (label) "ToDueDate".
            /// </summary>
            public const string STATIC_TEXT_TODUEDATE = "TORDENIA_0002";

            /// <summary>
            /// Matrix with Waves
            /// </summary>
            public const string MATRIX_WAVES = "TORDENIA_0003";

            /// <summary>
            /// Static text (label) "Totals".
            /// </summary>
            public const string STATIC_TEXT_TOTALS = "TORDENIA_0004";

            /// <summary>
            /// Static text (label) for the total amount of waves.
            /// </summary>
            public const string STATIC_TEXT_TOTAL_WAVES_INFO = "TORDENIA_0005";

            /// <summary>
            /// Static text (label) for the total amount of picklists.
            /// </summary>
            public const string STATIC_TEXT_TOTAL_PICKLISTS_INFO = "TORDENIA_0006";

            /// <summary>
            /// Static text (label) for the total quantity.
            /// </summary>
            public const string STATIC_TEXT_TOTAL_QUANTITY_INFO = "TORDENIA_0007";

            /// <summary>
            /// Edit field "FromDueDate".
            /// </summary>
            public const string EDIT_TEXT_FROMDUEDATE = "TORDENIA_1001";

            /// <summary>
            /// Edit field "ToDueDate".
            /// </summary>
            public const string EDIT_TEXT_TODUEDATE = "TORDENIA_1002";

            /// <summary>
            /// Total Amount of Waves for the selected dates
            /// </summary>
            public const string EDIT_TEXT_TOTAL_WAVES = "TORDENIA_1003";

            /// <summary>
            /// Total Amount of Picklists for the selected dates
            /// </summary>
            public const string EDIT_TEXT_TOTAL_PICKLISTS = "TORDENIA_1004";

            /// <summary>
            /// The total quantity of all waves and pickls for the selected dates
            /// </summary>
            public const string EDIT_TEXT_TOTAL_QUANTITY = "TORDENIA_1005";

            /// <summary>
            /// Static text (label) for the total volume.
            /// </summary>
            public const string STATIC_TEXT_TOTAL_VOLUME_INFO = "TORDENIA_2001";

            /// <summary>
            /// Static text (label) for the total weight.
            /// </summary>
            public const string STATIC_TEXT_TOTAL_WEIGHT_INFO = "TORDENIA_2002";

            /// <summary>
            /// Static text (label) for the total price.
            /// </summary>
            public const string STATIC_TEXT_TOTAL_PRICE_INFO = "TORDENIA_2003";

            /// <summary>
            /// The total volume of all waves and pickls for the selected dates
            /// </summary>
            public const string EDIT_TEXT_TOTAL_VOLUME = "TORDENIA_3001";

            /// <summary>
            /// The total weight of all waves and pickls for the selected dates
            /// </summary>
            public const string EDIT_TEXT_TOTAL_WEIGHT = "TORDENIA_3002";

            /// <summary>
            /// The total price of all waves and pickls for the selected dates
            /// </summary>
            public const string EDIT_TEXT_TOTAL_PRICE = "TORDENIA_3003";

            /// <summary>
            /// Button to refresh the query
            /// </summary>
            public const string BTN_REFRESH = "TORDENIA_3004";

            /// <summary>
            /// The waves DataTable
            /// </summary>
            public const string DATA_TABLE_WAVES = "DT_S_WAVE";

            /// <summary>
            /// The matrix column "WaveNr".
            /// </summary>
            public const string COLUMN_WAVE_NR = "V_0";

            /// <summary>
            /// The matrix column "Wave Description".
            /// </summary>
            public const string COLUMN_WAVE_DESCRIPTION = "V_1";

            /// <summary>
            /// The matrix column "DueDate".
            /// </summary>
            public const string COLUMN_DUE_DATE = "V_10";

            /// <summary>
            /// The matrix column "Wave status".
            /// </summary>
            public const string COLUMN_WAVE_STATUS = "V_11";

            /// <summary>
            /// The matrix column "Pick status".
            /// </summary>
            public const string COLUMN_PICK_STATUS = "V_13";

            /// <summary>
            /// The matrix column "Priority".
            /// </summary>
            public const string COLUMN_PRIORITY = "V_9";

            /// <summary>
            /// The matrix column "Locked By".
            /// </summary>
            public const string COLUMN_LOCKED_BY = "V_8";

            /// <summary>
            /// The matrix column "Amount of Picklists".
            /// </summary>
            public const string COLUMN_AMOUNT_PICKLISTS = "V_7";

            /// <summary>
            /// The matrix column "Total Quantity".
            /// </summary>
            public const string COLUMN_TOTAL_QUANTITY = "V_6";

            /// <summary>
            /// The matrix column "Unique Items".
            /// </summary>
            public const string COLUMN_UNIQUE_ITEMS = "V_5";

            /// <summary>
            /// The matrix column "Total Volume".
            /// </summary>
            public const string COLUMN_TOTAL_VOLUME = "V_4";

            /// <summary>
            /// The matrix column "Total Weight".
            /// </summary>
            public const string COLUMN_TOTAL_WEIGHT = "V_3";

            /// <summary>
            /// The matrix column "Total Price".
            /// </summary>
            public const string COLUMN_TOTAL_PRICE = "V_2";

            /// <summary>
            /// The matrix column "Picklist Types".
            /// </summary>
            public const string COLUMN_PICKLIST_TYPES = "V_12";

            /// <summary>
            /// The dataTable column for "WaveNr".
            /// </summary>
            public const string DATA_TABLE_COL_WAVE_NR = "DTC_WAVENR";

            /// <summary>
            /// The dataTable column for "Wave Description".
            /// </summary>
            public const string DATA_TABLE_COL_WAVE_DESCRIPTION = "DTC_WADESC";

            /// <summary>
            /// The dataTable column for "DueDate".
            /// </summary>
            public const string DATA_TABLE_COL_DUE_DATE = "DTC_DUDATE";

            /// <summary>
            /// The dataTable column for "Wave Status".
            /// </summary>
            public const string DATA_TABLE_COL_WAVE_STATUS = "DTC_WASTAT";

            /// <summary>
            /// The dataTable column for "Pick Status".
            /// </summary>
            public const string DATA_TABLE_COL_PICK_STATUS = "DTC_PISTAT";

            /// <summary>
            /// The dataTable column for "Priority".
            /// </summary>
            public const string DATA_TABLE_COL_PRIORITY = "DTC_WAPRIO";

            /// <summary>
            /// The dataTable column for "Locked By".
            /// </summary>
            public const string DATA_TABLE_COL_LOCKED_BY = "DTC_LOCKBY";

            /// <summary>
            /// The dataTable column for "Picklists".
            /// </summary>
            public const string DATA_TABLE_COL_AMOUNT_PICKLISTS = "DTC_AMPICK";

            /// <summary>
            /// The dataTable column for "Total Quantity".
            /// </summary>
            public const string DATA_TABLE_COL_TOTAL_QUANTITY = "DTC_TOTQTY";

            /// <summary>
            /// The dataTable column for "Unique items".
            /// </summary>
            public const string DATA_TABLE_COL_UNIQUE_ITEMS = "DTC_UNITEM";

            /// <summary>
            /// The dataTable column for "Total volume".
            /// </summary>
            public const string DATA_TABLE_COL_TOTAL_VOLUME = "DTC_TOTVOL";

            /// <summary>
            /// The dataTable column for "Total weight".
            /// </summary>
            public const string DATA_TABLE_COL_TOTAL_WEIGHT = "DTC_TOTWEI";

            /// <summary>
            /// The dataTable column for "Total price".
            /// </summary>
            public const string DATA_TABLE_COL_TOTAL_PRICE = "DTC_TOTPRI";

            /// <summary>
            /// The dataTable column for "Picklist Types".
            /// </summary>
            public const string DATA_TABLE_COL_PICKLIST_TYPES = "DTC_PICTYP"; 
            #endregion

            #region User data source UIDs
            /// <summary>
            /// User data source for FromDueDate.
            /// </summary>
            public const string USER_DATA_FROM_DUE_DATE = "TORDENIA_9001";

            /// <summary>
            /// User data source for ToDueDate.
            /// </summary>
            public const string USER_DATA_TO_DUE_DATE = "TORDENIA_9002";
            #endregion
            #endregion
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates instance of form.
        /// </summary>
        /// <param name="parent">The <see cref="SboAddOn"/> object owning this <see cref="SboForm"/> object.</param>
        /// <param name="formUID">Unique identifier for SBO form.</param>
        /// <param name="parentForm">Parent form.</param>
        public TordeniaWaveWorkloadForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        /// <summary>
        /// Creates instance of form.
        /// </summary>
        /// <param name="parent">The <see cref="SboAddOn"/> object owning this <see cref="SboForm"/> object.</param>
		/// <param name="parentForm">Parent form.</param>
        public TordeniaWaveWorkloadForm(SboAddOn parent, SboForm parentForm)
			: base(parent, parentForm)
        {
        }
        #endregion

        #region Fields
        /// <summary>
        /// Due Date Filter From
        /// </summary>
        private DateTime? m_fromDueDate;

        /// <summary>
        /// Due Date Filter To
        /// </summary>
        private DateTime? m_toDueDate;

        /// <summary>
        /// The from due date.
        /// </summary>
        private SboStaticText m_lblFromDueDate;

        /// <summary>
        /// Edit text for the from due date filter.
        /// </summary>
        private SboEditText m_txtFromDueDate;

        /// <summary>
        /// The to due date.
        /// </summary>
        private SboStaticText m_lblToDueDate;

        /// <summary>
        /// Edit text for the to due date filter.
        /// </summary>
        private SboEditText m_txtToDueDate;

        /// <summary>
        /// The waves data table
        /// </summary>
        private SboDataTable m_dtWaves;

        /// <summary>
        /// The wave workload data to be loaded into the data table (m_dtWaves).
        /// </summary>
        private DataTable m_currentWavesDataTable;

        /// <summary>
        /// Matrix for waves.
        /// </summary>
        private SboMatrix m_matrixWaves;

        /// <summary>
        /// The wave status column of the matrix.
        /// </summary>
        private SboMatrixComboBoxColumn m_matrixWaveStatusColumn;

        /// <summary>
        /// The pick status column of the matrix.
        /// </summary>
        private SboMatrixComboBoxColumn m_matrixPickStatusColumn;

        /// <summary>
        /// The data table column for "Wave Nr".
        /// </summary>
        private SboDataTableColumn m_dataTableWaveNrColumn;

        /// <summary>
        /// The data table column for "Wave Description".
        /// </summary>
        private SboDataTableColumn m_dataTableDescriptionColumn;

        /// <summary>
        /// The data table column for "Wave Status".
        /// </summary>
        private SboDataTableColumn m_dataTableWaveStatusColumn;

        /// <summary>
        /// The data table column for "Pick Status".
        /// </summary>
        private SboDataTableColumn m_dataTablePickStatusColumn;

        /// <summary>
        /// The data table column for "Due Date".
        /// </summary>
        private SboDataTableColumn m_dataTableDueDateColumn;

        /// <summary>
        /// The data table column for "Priority".
        /// </summary>
        private SboDataTableColumn m_dataTablePriorityColumn;

        /// <summary>
        /// The data table column for "Locked By".
        /// </summary>
        private SboDataTableColumn m_dataTableLockedByColumn;

        /// <summary>
        /// The data table column for "Picklists".
        /// </summary>
        private SboDataTableColumn m_dataTableAmountPicklistsColumn;

        /// <summary>
        /// The data table column for "Total Quantity".
        /// </summary>
        private SboDataTableColumn m_dataTableTotalQuantityColumn;

        /// <summary>
        /// The data table column for "Unique Items".
        /// </summary>
        private SboDataTableColumn m_dataTableUniqueItemsColumn;

        /// <summary>
        /// The data table column for "Total volume".
        /// </summary>
        private SboDataTableColumn m_dataTableTotalVolumeColumn;

        /// <summary>
        /// The data table column for "Total weight".
        /// </summary>
        private SboDataTableColumn m_dataTableTotalWeightColumn;

        /// <summary>
        /// The data table column for "Total Price".
        /// </summary>
        private SboDataTableColumn m_dataTableTotalPriceColumn;

        /// <summary>
        /// The data table column for "Picklist Types".
        /// </summary>
        private SboDataTableColumn m_dataTablePickListTypeColumn;

		/// <summary>
		/// True only while Initialize runs. Refresh treats both date fields as empty while it is
		/// set.
		/// </summary>
		bool isLoading;

        /// <summary>
        /// The order by string.
        /// </summary>
        private string m_orderByFields = string.Empty;

        /// <summary>
        /// The total amount waves.
        /// </summary>
        private SboEditText m_txtTotalWaves;

        /// <summary>
        /// The total amount picklists
        /// </summary>
        private SboEditText m_txtTotalPicklists;

        /// <summary>
        /// The total amount quantity
        /// </summary>
        private SboEditText m_txtTotalQuantity;

        /// <summary>
        /// The total volume
        /// </summary>
        private SboEditText m_txtTotalVolume;

        /// <summary>
        /// The total weight
        /// </summary>
        private SboEditText m_txtTotalWeight;

        /// <summary>
        /// The total price
        /// </summary>
        private SboEditText m_txtTotalPrice;

        /// <summary>
        /// Unit notation for the total weight.
        /// </summary>
        private string m_weightNotation = string.Empty;

        /// <summary>
        /// Unit notation for the total volume.
        /// </summary>
        private string m_volumeNotation = string.Empty;

        /// <summary>
        /// Button "OK".
        /// </summary>
        private SboButton m_btnOk;

        /// <summary>
        /// Button "Cancel".
        /// </summary>
        private SboButton m_btnCancel;

        /// <summary>
        /// Button "Refresh".
        /// </summary>
        private SboButton m_btnRefresh;
        #endregion

        #region Override SboForm methods
        /// <summary> 
        /// Initialize form - assing variables, preset user date sources, set mode, bind controls and so on.
        /// </summary>
        public override void Initialize()
        {
            // The finally block clears isLoading even when Initialize throws, so a later Refresh
            // still reads the date fields.
            try
            {
                ((SAPbouiCOM.IForm)this.InternalSboFormObject).Settings.Enabled = true;
                // Set before base.Initialize so any handler raised during setup sees the form as
                // loading.
                this.isLoading = true;

                // The base setup must run first. The user data sources, controls and data tables
                // used below are reached through it.
                base.Initialize();

                // data sources
                this.UserDataSources.Add(Definitions.USER_DATA_FROM_DUE_DATE, SboUserDataSourceDataType.Date);
                // Both date sources have to exist before the edit texts are bound to them further
                // down.
                this.UserDataSources.Add(Definitions.USER_DATA_TO_DUE_DATE, SboUserDataSourceDataType.Date);

                // The filter and total fields all set AffectsFormMode to false, so typing in them
                // keeps the form in OK mode.
                this.FormMode = SboFormMode.OK;

                // get controls
                this.m_txtFromDueDate = this.Controls.Get<SboEditText>(Definitions.EDIT_TEXT_FROMDUEDATE);
                this.m_txtFromDueDate.AffectsFormMode = false;
                // The empty table name binds the edit text to a user data source instead of a
                // database table.
                this.m_txtFromDueDate.BindToDataSource(string.Empty, Definitions.USER_DATA_FROM_DUE_DATE);

                this.m_txtToDueDate = this.Controls.Get<SboEditText>(Definitions.EDIT_TEXT_TODUEDATE);
                this.m_txtToDueDate.AffectsFormMode = false;
                this.m_txtToDueDate.BindToDataSource(string.Empty, Definitions.USER_DATA_TO_DUE_DATE);

                this.m_matrixWaves = this.Controls.Get<SboMatrix>(Definitions.MATRIX_WAVES);
                this.m_matrixWaves.LocalizationKey = "Logex.AddOn.TordeniaWaveWorkloadForm.Matrix";
                // The handler is attached here, before any rows are loaded, so a link press on the
                // first load is already handled.
                this.m_matrixWaves.LinkPressed += this.m_matrixWaves_LinkPressed;

                // get data tables
                this.m_dtWaves = this.DataTables.Get("DT_S_WAVE");
                // m_currentWavesDataTable is still null at this point. The rows are supplied later
                // through SetDataSourceAndLoad in LoadLineInfo.
                this.m_dtWaves.DataSource = this.m_currentWavesDataTable;

                // bind matrix data columns
                this.m_dataTableWaveNrColumn = this.m_dtWaves.Columns.Get(Definitions.DATA_TABLE_COL_WAVE_NR);
                // The names passed to Bind are result column names from the wave workload query.
                // They must match that query's output exactly.
                this.m_dataTableWaveNrColumn.Bind("WaveNr");

                this.m_dataTableDescriptionColumn = this.m_dtWaves.Columns.Get(Definitions.DATA_TABLE_COL_WAVE_DESCRIPTION);
                this.m_dataTableDescriptionColumn.Bind("Description");

                this.m_dataTableWaveStatusColumn = this.m_dtWaves.Columns.Get(Definitions.DATA_TABLE_COL_WAVE_STATUS);
                // The bound values "O" and "C" are the codes the wave status combo column maps to
                // text further down.
                this.m_dataTableWaveStatusColumn.Bind("DocStatus");

                this.m_dataTablePickStatusColumn = this.m_dtWaves.Columns.Get(Definitions.DATA_TABLE_COL_PICK_STATUS);
                // The bound values "I", "N" and "S" are the codes the pick status combo column
                // maps to text further down.
                this.m_dataTablePickStatusColumn.Bind("PickStatus");

                this.m_dataTableDueDateColumn = this.m_dtWaves.Columns.Get(Definitions.DATA_TABLE_COL_DUE_DATE);
                this.m_dataTableDueDateColumn.Bind("DueDate");

                this.m_dataTablePriorityColumn = this.m_dtWaves.Columns.Get(Definitions.DATA_TABLE_COL_PRIORITY);
                this.m_dataTablePriorityColumn.Bind("Priority");

                this.m_dataTableLockedByColumn = this.m_dtWaves.Columns.Get(Definitions.DATA_TABLE_COL_LOCKED_BY);
                this.m_dataTableLockedByColumn.Bind("LockedBy");

                this.m_dataTableAmountPicklistsColumn = this.m_dtWaves.Columns.Get(Definitions.DATA_TABLE_COL_AMOUNT_PICKLISTS);
                this.m_dataTableAmountPicklistsColumn.Bind("Picklists");

                this.m_dataTableTotalQuantityColumn = this.m_dtWaves.Columns.Get(Definitions.DATA_TABLE_COL_TOTAL_QUANTITY);
                this.m_dataTableTotalQuantityColumn.Bind("TotalQty");

                this.m_dataTableUniqueItemsColumn = this.m_dtWaves.Columns.Get(Definitions.DATA_TABLE_COL_UNIQUE_ITEMS);
                this.m_dataTableUniqueItemsColumn.Bind("UniqueItems");

                this.m_dataTableTotalVolumeColumn = this.m_dtWaves.Columns.Get(Definitions.DATA_TABLE_COL_TOTAL_VOLUME);
                this.m_dataTableTotalVolumeColumn.Bind("TotalVolume");

                this.m_dataTableTotalWeightColumn = this.m_dtWaves.Columns.Get(Definitions.DATA_TABLE_COL_TOTAL_WEIGHT);
                this.m_dataTableTotalWeightColumn.Bind("TotalWeight");

                this.m_dataTableTotalPriceColumn = this.m_dtWaves.Columns.Get(Definitions.DATA_TABLE_COL_TOTAL_PRICE);
                this.m_dataTableTotalPriceColumn.Bind("TotalPrice");

                this.m_dataTablePickListTypeColumn = this.m_dtWaves.Columns.Get(Definitions.DATA_TABLE_COL_PICKLIST_TYPES);
                this.m_dataTablePickListTypeColumn.Bind("PicklistTypes");

                // get matrix columns
                this.m_matrixWaveStatusColumn = this.m_matrixWaves.Columns.Get<SboMatrixComboBoxColumn>(Definitions.COLUMN_WAVE_STATUS);
                this.m_matrixWaveStatusColumn.ValidValues.AddLocalizedDescription("O", "Logex.AddOn.TordeniaWaveWorkloadForm.DocStatus.Open", this.Parent.ScreenLocalizer);
                this.m_matrixWaveStatusColumn.ValidValues.AddLocalizedDescription("C", "Logex.AddOn.TordeniaWaveWorkloadForm.DocStatus.Closed", this.Parent.ScreenLocalizer);
                // The matrix shows the localized description instead of the raw one-letter code. A
                // code not listed here has no description to show.
                this.m_matrixWaveStatusColumn.DisplayValidValueDescription = true;

                this.m_matrixPickStatusColumn = this.m_matrixWaves.Columns.Get<SboMatrixComboBoxColumn>(Definitions.COLUMN_PICK_STATUS);
                this.m_matrixPickStatusColumn.ValidValues.AddLocalizedDescription("I", "Logex.AddOn.TordeniaWaveWorkloadForm.PickStatus.InProgress", this.Parent.ScreenLocalizer);
                this.m_matrixPickStatusColumn.ValidValues.AddLocalizedDescription("N", "Logex.AddOn.TordeniaWaveWorkloadForm.PickStatus.NotStarted", this.Parent.ScreenLocalizer);
                this.m_matrixPickStatusColumn.ValidValues.AddLocalizedDescription("S", "Logex.AddOn.TordeniaWaveWorkloadForm.PickStatus.Shipped", this.Parent.ScreenLocalizer);
                this.m_matrixPickStatusColumn.DisplayValidValueDescription = true;

                this.m_lblFromDueDate = this.Controls.Get<SboStaticText>(Definitions.STATIC_TEXT_FROMDUEDATE);
                this.m_lblFromDueDate.AffectsFormMode = false;
                this.m_lblFromDueDate.LocalizationKey = "Logex.Addon.TordeniaWaveWorkloadForm.LblFromDueDate";

                this.m_lblToDueDate = this.Controls.Get<SboStaticText>(Definitions.STATIC_TEXT_TODUEDATE);
                this.m_lblToDueDate.AffectsFormMode = false;
                this.m_lblToDueDate.LocalizationKey = "Logex.Addon.TordeniaWaveWorkloadForm.LblToDueDate";


                this.m_txtTotalWaves = this.Controls.Get<SboEditText>(Definitions.EDIT_TEXT_TOTAL_WAVES);
                this.m_txtTotalWaves.AffectsFormMode = false;
                // The totals are computed by LoadTotalInfo and ClearLineTotals. They are disabled
                // so the user cannot edit them.
                this.m_txtTotalWaves.Enabled = false;

                this.m_txtTotalPicklists = this.Controls.Get<SboEditText>(Definitions.EDIT_TEXT_TOTAL_PICKLISTS);
                this.m_txtTotalPicklists.AffectsFormMode = false;
                this.m_txtTotalPicklists.Enabled = false;

                this.m_txtTotalQuantity = this.Controls.Get<SboEditText>(Definitions.EDIT_TEXT_TOTAL_QUANTITY);
                this.m_txtTotalQuantity.AffectsFormMode = false;
                this.m_txtTotalQuantity.Enabled = false;

                this.m_txtTotalVolume = this.Controls.Get<SboEditText>(Definitions.EDIT_TEXT_TOTAL_VOLUME);
                this.m_txtTotalVolume.AffectsFormMode = false;
                this.m_txtTotalVolume.Enabled = false;

                this.m_txtTotalWeight = this.Controls.Get<SboEditText>(Definitions.EDIT_TEXT_TOTAL_WEIGHT);
                this.m_txtTotalWeight.AffectsFormMode = false;
                this.m_txtTotalWeight.Enabled = false;

                this.m_txtTotalPrice = this.Controls.Get<SboEditText>(Definitions.EDIT_TEXT_TOTAL_PRICE);
                this.m_txtTotalPrice.AffectsFormMode = false;
                this.m_txtTotalPrice.Enabled = false;

                // The From date starts at today and the To date starts empty, so the first load
                // lists waves due from today with no upper limit.
                this.m_fromDueDate = SboHelper.ConvertDateToSboDate(DateTime.Today);
                // The field shows the same date that the first LoadFormData call filters on.
                this.m_txtFromDueDate.Value = SboHelper.ConvertDateToBoundEditTextValue(this.m_fromDueDate.Value);
               
                this.m_btnOk = this.Controls.Get<SboButton>(Definitions.BTN_OK);
                this.m_btnOk.LocalizationKey = "Logex.AddOn.TordeniaWaveWorkloadForm.BtnOk";

                this.m_btnOk.Click += this.m_btnOk_Click;

                this.m_btnCancel = this.Controls.Get<SboButton>(Definitions.BTN_CANCEL);
                this.m_btnCancel.LocalizationKey = "Logex.AddOn.TordeniaWaveWorkloadForm.BtnCancel";
                this.m_btnCancel.Click += this.m_btnCancel_Click;

                this.m_btnRefresh = this.Controls.Get<SboButton>(Definitions.BTN_REFRESH);
                this.m_btnRefresh.LocalizationKey = "Logex.AddOn.TordeniaWaveWorkloadForm.BtnRefresh";
                this.m_btnRefresh.Click += this.m_btnRefresh_Click;

                // These menu entries are turned off for this read-only list.
                this.DisableMenu("1290");
                this.DisableMenu("1289");
                this.DisableMenu("1288");
                this.DisableMenu("1291");
                this.DisableMenu("1293");

                // The unit strings are read once from the localized resources here and then
                // appended to the volume and weight totals.
                this.m_weightNotation = this.Parent.ScreenLocalizer.ResourceStore.GetValue("Logex.AddOn.TordeniaWaveWorkloadForm.TotalWeightNotation").ToString();
                this.m_volumeNotation = this.Parent.ScreenLocalizer.ResourceStore.GetValue("Logex.AddOn.TordeniaWaveWorkloadForm.TotalVolumeNotation").ToString();

                // This runs while isLoading is still true. It uses m_fromDueDate as set above, not
                // the values typed into the date fields.
                this.LoadFormData();
            }
            finally
            {
                isLoading = false;
            }
        }
        #endregion

        /// <summary>
        /// Opens the picklists of the clicked wave. A wave with exactly one picklist opens that
        /// picklist, a wave with several opens the proposal view, and a wave with none only shows a
        /// status bar error.
        /// </summary>
        private void m_matrixWaves_LinkPressed(object sender, SboLinkPressedEventArgs e)
        {
            // This only acts after SBO has processed the link press.
            if (e.BeforeAction)
            {
                return;
            }

            try
            {
                // The read runs inside its own transaction scope and connection. Both are disposed
                // before the handler returns.
                using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (var dataConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                    {
                        // A wave can return the same picklist DocEntry on several rows. The list
                        // is kept distinct so that the count decides which form opens.
                        var pickListDocEntries = new List<int>();

                        // get all pick lists on wave.
                        var query = SboCommands.GetAllPickListsOnWaveKey(Convert.ToInt32(m_dtWaves.GetValue(0, e.Row - 1)), dataConnection.DbCultureInfo);
                        using (ISboRecordset pickListDataReader = SboRecordsetHelper.RunQuery(s_log, query, dataConnection))
                        {   
                            while (!pickListDataReader.EoF)
                            {
                                int pickListDocEntry = pickListDataReader.GetTypedValue<int>("DocEntry");

                                // Contains is a linear scan. A repeated DocEntry is skipped, so a
                                // single picklist spread over many rows still counts as one.
                                if (!pickListDocEntries.Contains(pickListDocEntry))
                                {
                                    pickListDocEntries.Add(pickListDocEntry);
                                }

                                pickListDataReader.MoveNext();
                            }
                        }

                        if (pickListDocEntries.Count == 1)
                        {
                            TordeniaFormFactory.Me.CreateTordeniaPickListForm(this, null, pickListDocEntries[0]);
                        }
                        else if (pickListDocEntries.Count == 0)
                        {
                            Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NoPickListsFound", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                        }
                        else
                        {
                            TordeniaFormFactory.Me.CreateTordeniaGeneratedPickListProposalForm(this, true, null, null, pickListDocEntries);
                        }
                    }

                    // Complete is reached only when opening the form did not throw. On an
                    // exception the scope is disposed without completing.
                    transactionScope.Complete();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a bad wave number conversion, is logged and reported on
                // the status bar and is not rethrown to SBO.
                s_log.Error("Error when opening waveworkload form", ex);
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.OpenDocumentsReportForm.Errors.OpenForm", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, ex.Message);
            }            
        }

        /// <summary>
        /// Raised when user clicks on Cancel button.
        /// </summary>
        /// <param name="sender">The System.Object on which the Event is called.</param>
        /// <param name="e">Event arguments.</param>
        private void m_btnCancel_Click(object sender, SboButtonEventArgs e)
        {
        }

        /// <summary>
        /// Raised when user clicks on OK button.
        /// </summary>
        /// <param name="sender">The System.Object on which the Event is called.</param>
        /// <param name="e">Event arguments.</param>
        private void m_btnOk_Click(object sender, SboButtonEventArgs e)
        {
        }

        /// <summary>
        /// Raised when user clicks on Refresh button.
        /// </summary>
        /// <param name="sender">The System.Object on which the Event is called.</param>
        /// <param name="e">Event arguments.</param>
        private void m_btnRefresh_Click(object sender, SboButtonEventArgs e)
        {
            // An empty From field removes the lower bound of the filter.
            if (!string.IsNullOrEmpty(this.m_txtFromDueDate.Value) && !isLoading)
            {
                this.m_fromDueDate = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(this.m_txtFromDueDate.Value));
            }
            else
            {
                this.m_fromDueDate = null;
            }

            // An empty To field removes the upper bound of the filter.
            if (!string.IsNullOrEmpty(this.m_txtToDueDate.Value) && !isLoading)
            {
                this.m_toDueDate = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(this.m_txtToDueDate.Value));
                // The To date is moved to the last second of its day so that waves due at any time
                // on that day are included. For example, a To date of the 10th becomes the 10th at
                // 23:59:59.
                this.m_toDueDate = this.m_toDueDate.Value.Add(new TimeSpan(23, 59, 59));
            }
            else
            {
                this.m_toDueDate = null;
            }

            // The range is checked only when both bounds are set. A single open bound is always
            // accepted.
            if (this.m_toDueDate.HasValue && this.m_fromDueDate.HasValue)
            {
                // Because To is pushed to the end of its day, From and To on the same day pass
                // this check. Only a To date on an earlier day than From is rejected.
                if (this.m_toDueDate.Value.CompareTo(this.m_fromDueDate) == -1)
                {
                    this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.TordeniaWaveWorkloadForm.Errors.DateTimeIncorrect", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, "Incorrect timespan entered.");
                    // A rejected range empties the matrix rather than keeping the rows of the
                    // previous range. The totals fields keep their earlier values.
                    this.ClearFormData();
                    return;
                }
            }
            
            this.LoadFormData();
        }

        /// <summary>
        /// load form data function which calls the ready made wms wave workload query and loads it into the datatable.
        /// </summary>
        private void LoadFormData()
        {
            // rowCount stays 0 if the query throws, but the catch block returns before it is read.
            int rowCount = 0;
            try
            {
                // The old rows are dropped first, so a failed query leaves an empty matrix and not
                // stale data.
                this.ClearFormData();

                // The Freezer suspends form redraw while the rows are rebuilt and restores it when
                // disposed.
                using (new SboForm.Freezer(this))
                {
                    // A fresh empty table replaces the null left by ClearFormData, so the totals
                    // code never sees null after this point.
                    this.m_currentWavesDataTable = new DataTable();

                    var query = string.Empty;

                    // get query.
                    query = SboCommands.GetWaveWorkLoad(m_fromDueDate, m_toDueDate, m_orderByFields, Parent.SboConnection.DbCultureInfo, Parent.SboConnection.DbTool);

                    using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (var dataConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                        {
                            using (var whareHouseWorkLoadCollection = new TordeniaCommandProviderInternal(dataConnection).RunQuery<TordeniaWaveWorkLoadView>(query))
                            {
                                // The result is copied into m_currentWavesDataTable only when this
                                // count is above zero. Otherwise the empty table from above is
                                // kept.
                                rowCount = whareHouseWorkLoadCollection.FieldCount;

                                if (rowCount > 0)
                                {
                                    // Only the first table of the converted dataset is used.
                                    this.m_currentWavesDataTable = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, whareHouseWorkLoadCollection).Tables[0];
                                }
                            }

                            // The read's transaction scope is completed before the matrix is
                            // filled, so no transaction is open while the UI updates.
                            transactionScope.Complete();
                        }
                    }

                    // With results, both the lines and the totals are filled. Without them, only
                    // the totals are reset to zero and the matrix stays as ClearFormData left it.
                    if (rowCount > 0)
                    {
                        LoadLineInfo();
                        LoadTotalInfo();
                    }
                    else
                    {
                        ClearLineTotals();
                    }
                }
            }
            catch (Exception ex)
            {
                // Load errors are logged only at Debug level. The user sees the raw exception
                // message on the status bar.
                s_log.Debug(ex.Message, ex);
                this.Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
        }
        /// <summary>
        /// Reloads the matrix from the rows already held, without querying again. It does nothing
        /// after ClearFormData, which sets the table to null.
        /// </summary>
        private void RefreshFormData()
        {
            if (this.m_currentWavesDataTable != null)
            {
                LoadLineInfo();
            }
        }

		private void LoadLineInfo()
		{
			// The DataTable is pushed into the SBO data table first. The matrix then has to be
			// cleared and reloaded, because a matrix does not pick up data table changes by
			// itself.
			this.m_dtWaves.SetDataSourceAndLoad(m_currentWavesDataTable, string.Empty, null);
			m_matrixWaves.Clear();
			m_matrixWaves.LoadFromDataSource();
		}

        /// <summary>
        /// Load the total info.
        /// </summary>
        private void LoadTotalInfo()
        {
            // The wave total is the row count, one row per wave. The other totals are sums over
            // the rows.
            this.m_txtTotalWaves.Value = this.m_currentWavesDataTable.Rows.Count.ToString();
            // Each total is rounded to the decimal places set for the client: picklists and
            // quantity use TotalsDecimals, volume and weight use MeasuringDecimals, and price uses
            // PriceDecimals.
            this.m_txtTotalPicklists.Value = Convert.ToString(FormattingHelper.RoundSAPDecimal(
                CalculateTotalsFromColumn("Picklists"), StartUpValues.GetStartUpValuesForClient().TotalsDecimals));
            this.m_txtTotalQuantity.Value = Convert.ToString(FormattingHelper.RoundSAPDecimal(
                CalculateTotalsFromColumn("TotalQty"), StartUpValues.GetStartUpValuesForClient().TotalsDecimals));
            this.m_txtTotalVolume.Value = string.Format("{0} {1}", FormattingHelper.RoundSAPDecimal(
                CalculateTotalsFromColumn("TotalVolume"), StartUpValues.GetStartUpValuesForClient().MeasuringDecimals), m_volumeNotation);
            this.m_txtTotalWeight.Value = string.Format("{0} {1}", FormattingHelper.RoundSAPDecimal(
                CalculateTotalsFromColumn("TotalWeight"), StartUpValues.GetStartUpValuesForClient().MeasuringDecimals), m_weightNotation);
            // The format puts the currency code before the amount (for example "EUR 12.5"), unlike
            // volume and weight, which put the unit after the number. ClearLineTotals uses the
            // same order.
            this.m_txtTotalPrice.Value = string.Format("{1} {0}", FormattingHelper.RoundSAPDecimal(
                CalculateTotalsFromColumn("TotalPrice"), StartUpValues.GetStartUpValuesForClient().PriceDecimals), StartUpValues.GetStartUpValuesForClient().LocalCurrency);
        }

        /// <summary>
        /// Calculate the datatable totals for the total info.
        /// </summary>
        /// <param name="ColumnName">Name of the column to calculate the total for.</param>
        /// <returns>double with the total for the column.</returns>
        private double CalculateTotalsFromColumn(string ColumnName)
        {
            double returnValue = 0.0;

            foreach (DataRow dr in this.m_currentWavesDataTable.Rows)
            {
                returnValue += Convert.ToDouble(dr[ColumnName]);
            }

            return returnValue;
        }

        /// <summary>
        /// Clear all data from form.
        /// </summary>
        private void ClearFormData()
        {
            // Setting the table to null is what tells RefreshFormData that there is nothing to
            // redraw.
            this.m_currentWavesDataTable = null;
            this.m_matrixWaves.Clear();
            this.m_dtWaves.Rows.Clear();
        }
        
        /// <summary>
        /// clear the totals and is used when nothing could be found.
        /// </summary>
        private void ClearLineTotals()
        {
            this.m_txtTotalWaves.Value = "0";
            this.m_txtTotalPicklists.Value = "0";
            this.m_txtTotalQuantity.Value = "0";
            this.m_txtTotalVolume.Value = "0 " + m_volumeNotation;
            this.m_txtTotalWeight.Value = "0 " + m_weightNotation;
            this.m_txtTotalPrice.Value = StartUpValues.GetStartUpValuesForClient().LocalCurrency + " 0";
        }
    }
}
