/*
 * Collects tracking-and-tracing search criteria and opens a traceability report from them.
 * Initialize gets the form's controls and binds some of them to user data sources. It filters the
 * item choose-from-list by the visible item groups, fills the production-line combo from the
 * database, removes one formatted search, and fills the traceability-type combo from the
 * TraceabilityType enum. When OK is pressed, the control values are read into a
 * TraceabilityReportParams, with empty text turned into null, and TordeniaFormFactory opens the
 * report. Initialize must run before any button handler, because it assigns every control field
 * those handlers read.
 */
using System;
using System.Data.Common;
using System.Transactions;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Gui;
using Fensanix.Sbo.Logex.Shared;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.SearchParams;
using DateTime = System.DateTime;
using Cursors = System.Windows.Forms.Cursors;
using Fensanix.Foundation.WinGui.Sbo;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// The layout comes from the embedded .srf resource named here, so every id in Definitions has
    /// to match an item or data source that the .srf or Initialize creates.
    /// </summary>
    [SboFormAttribute(SboFormLoadType.XmlFile, "TORDENIA_0017", "TORDENIA_0016", SBOResourceFileName = @"Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaTrackingTracingSearchForm.srf")]
    public class TordeniaTrackingTracingSearchForm : SboForm
    {
        #region Definitions

        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Item, choose-from-list and user data source ids used by Initialize; changing one without
        /// changing the .srf breaks Controls.Get lookups.
        /// </summary>
        private static class Definitions
        {
            public const string BTN_CANCEL_ID = "2";

            public const string LBL_ITEM_ID = "TORDENIA_0001";
            public const string TXT_ITEM_ID = "TORDENIA_0005";

            public const string LBL_BARCODE_ID = "TORDENIA_0002";
            public const string TXT_BARCODE_ID = "TORDENIA_0006";

            public const string LBL_BATCH_ID = "LBL_BATCH";
            public const string TXT_BATCH_ID = "TXT_BATCH";

            public const string LBL_BATCH2_ID = "LBL_BATCH2";
            public const string TXT_BATCH2_ID = "TXT_BATCH2";

            public const string LBL_SERAIL_ID = "LBL_SER";
            public const string TXT_SERIAL_ID = "TXT_SER";

            public const string LBL_PRODUCTIONLINE_ID = "TORDENIA_0003";
            public const string CMB_PRODUCTIONLINE_ID = "TORDENIA_0007";

            public const string LBL_FROM_ID = "TORDENIA_0012";
            public const string TXT_FROM_ID = "TORDENIA_0014";

            public const string LBL_TILL_ID = "TORDENIA_0013";
            public const string TXT_TILL_ID = "TORDENIA_0015";

            public const string CFL_ITEMS_ID = @"TORDENIA_L_001";
            public const string ITEM_DS_ID = @"ItemDS";

            public const string LOCATION_BUTTON_ID = "TORDENIA_0016";

            /// <summary>
            /// Besides naming the from-date data source, this value is passed as the form id when
            /// AddFormattedSearch looks up the formatted search.
            /// </summary>
            public const string USER_DATA_SOURCE_FROM_DATE = "TORDENIA_0017";
            public const string USER_DATA_SOURCE_TILL_DATE = "TORDENIA_0018";

            public const string TXT_TRACEABILITY_TYPE_ID = "TORDENIA_0020";
            public const string TRACEABILITY_TYPE_USER_DATA_SOURCE_ID = "TORDENIA_0021";
            public const string LBL_TRACEABILITY_TYPE_ID = "TORDENIA_0026";

            public const string BTN_OK_ID = "TORDENIA_0027";
        }
        #endregion

        #region Controls

        private SboEditText m_txtItem;
        private SboEditText m_txtBarCode;
        private SboEditText m_txtBatchNumber;
        private SboEditText m_txtBatchNumber2;
        private SboEditText m_txtSerialNumber;
        private SboComboBox m_cmbProductionLine;
        private SboEditText m_dtFrom;
        private SboEditText m_dtTill;
        private SboComboBox m_traceabilityType;
        private SboButton m_btnCancel;
        private SboButton m_btnOk;

        /// <summary>
        /// Created in Initialize on the Items business object; its conditions restrict the picker
        /// to inventory items and, when any are configured, to the visible item groups.
        /// </summary>
        private Fensanix.Foundation.SboGui.Data.SboChooseFromList m_itemChooseFromList;

        #endregion

        #region Constractors

        public TordeniaTrackingTracingSearchForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
        {
        }

        public TordeniaTrackingTracingSearchForm(SboAddOn parent, SboForm parentForm) : base(parent, parentForm)
        {
        }

        #endregion

        #region Init

        /// <summary>
        /// Opens one database connection for the choose-from-list setup and the production-line
        /// query, and releases it before AddFormattedSearch opens its own SBO connection inside a
        /// transaction.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
            {
                FormMode = SboFormMode.OK;

                // The literal equals Definitions.ITEM_DS_ID; the item field binds to it and the
                // choose-from-list handler writes to it, so all three must stay the same.
                UserDataSources.Add(@"ItemDS", 50);
                UserDataSources.Add(Definitions.USER_DATA_SOURCE_FROM_DATE, Fensanix.Foundation.SboGui.Data.SboUserDataSourceDataType.Date);
                UserDataSources.Add(Definitions.USER_DATA_SOURCE_TILL_DATE, Fensanix.Foundation.SboGui.Data.SboUserDataSourceDataType.Date);
                // Holds the selected traceability type as a long number; the traceability-type
                // combo is bound to it further down.
                UserDataSources.Add(Definitions.TRACEABILITY_TYPE_USER_DATA_SOURCE_ID, Fensanix.Foundation.SboGui.Data.SboUserDataSourceDataType.LongNumber);

                m_itemChooseFromList = ChooseFromLists.Add(Definitions.CFL_ITEMS_ID, SboBusinessObjectType.Items, false);

                // Builds the picker filter as InvntItem = Y AND a group filter. For example, with
                // groups 10, 20 and 30 the loop adds only index 1, which gives InvntItem = Y AND
                // (10 OR 20 OR 30).
                if (LogexGuiData.GI.VisibleItemGroups.Count > 0)
                {
                    m_itemChooseFromList.Conditions.Add("InvntItem", SboConditionOperation.Equal, "Y", SboConditionReleationship.And);

                    if (LogexGuiData.GI.VisibleItemGroups.Count > 1)
                    {
                        // The numeric arguments 1 and 0 here, and 0 and 1 on the last condition,
                        // bracket the OR chain so it is evaluated as one unit after the AND. With
                        // exactly two groups the loop runs zero times and only these two
                        // conditions are added.
                        m_itemChooseFromList.Conditions.Add(1, "ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[0].ToString(), SboConditionReleationship.Or, 0);
                        for (int index = 1; index < LogexGuiData.GI.VisibleItemGroups.Count - 1; index++)
                        {
                            m_itemChooseFromList.Conditions.Add("ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[index].ToString(), SboConditionReleationship.Or);
                        }
                        m_itemChooseFromList.Conditions.Add(0, "ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[LogexGuiData.GI.VisibleItemGroups.Count - 1].ToString(), SboConditionReleationship.None, 1);
                    }
                    else
                    {
                        // One visible group: the filter is InvntItem = Y AND ItmsGrpCod = that
                        // group's key.
                        m_itemChooseFromList.Conditions.Add("ItmsGrpCod", SboConditionOperation.Equal, LogexGuiData.GI.VisibleItemGroups.Keys[0].ToString());
                    }
                }
                else
                {
                    // With no visible item groups, the picker filters only on inventory items and
                    // not on any group.
                    m_itemChooseFromList.Conditions.Add("InvntItem", SboConditionOperation.Equal, "Y");
                }

                m_txtItem = Controls.Get<SboEditText>(Definitions.TXT_ITEM_ID);
                // Typing an item code does not change the form mode, which stays at the OK set
                // above.
                m_txtItem.AffectsFormMode = false;
                m_txtItem.BindToUserDataSource(@"ItemDS");
                // Choosing a row in the picker fills the field with the ItemCode column; the
                // handler below also stores it in ItemDS.
                m_txtItem.SetChooseFromList(Definitions.CFL_ITEMS_ID, @"ItemCode");
                m_txtItem.ChooseFromList += m_txtItem_ChooseFromList;

                m_txtBarCode = Controls.Get<SboEditText>(Definitions.TXT_BARCODE_ID);

                m_txtBatchNumber = Controls.Get<SboEditText>(Definitions.TXT_BATCH_ID);
                m_txtBatchNumber2 = Controls.Get<SboEditText>(Definitions.TXT_BATCH2_ID);
                m_txtSerialNumber = Controls.Get<SboEditText>(Definitions.TXT_SERIAL_ID);

                m_cmbProductionLine = Controls.Get<SboComboBox>(Definitions.CMB_PRODUCTIONLINE_ID);
                // Production lines are queried only for the visible warehouses. Each row adds Code
                // as the value and Name as the description, and Code is what later becomes
                // ProductionLineCode.
                using (DbDataReader reader = dbConnection.CreateCommand(SboCommands.GetProductionLines(LogexGuiData.GI.VisibleSboWarehouses.Keys, dbConnection.DbCultureInfo)).ExecuteReader())
                {
                    while (reader.Read())
                    {
                        m_cmbProductionLine.ValidValues.Add(Convert.ToString(reader[@"Code"]), Convert.ToString(reader["Name"]));
                    }
                }
            }


            // Runs on every Initialize, before the date fields are bound. It deletes any formatted
            // search found for the production line combo, looked up with "TORDENIA_0017", the same
            // string as this form's type in the attribute. If none is found, nothing changes.
            AddFormattedSearch();
            m_dtFrom = Controls.Get<SboEditText>(Definitions.TXT_FROM_ID);
            // The date fields are bound to date-typed user data sources, which gives them the
            // bound text format that GetDateTimeValue parses.
            m_dtFrom.BindToDataSource("", Definitions.USER_DATA_SOURCE_FROM_DATE);
            m_dtTill = Controls.Get<SboEditText>(Definitions.TXT_TILL_ID);
            m_dtTill.BindToDataSource("", Definitions.USER_DATA_SOURCE_TILL_DATE);

            m_btnCancel = Controls.Get<SboButton>(Definitions.BTN_CANCEL_ID);
            m_btnCancel.Click += m_btnCancel_Click;

            m_btnOk = Controls.Get<SboButton>(Definitions.BTN_OK_ID);
            m_btnOk.Click += m_btnOk_Click;
            // Pressing OK only opens the report form, so it is kept from changing this form's
            // mode.
            m_btnOk.AffectsFormMode = false;

            m_traceabilityType = Controls.Get<SboComboBox>(Definitions.TXT_TRACEABILITY_TYPE_ID);
            m_traceabilityType.BindToUserDataSource(Definitions.TRACEABILITY_TYPE_USER_DATA_SOURCE_ID);
            // Clearing first leaves the combo holding only the enum values added below.
            m_traceabilityType.ValidValues.Clear();
            // Each valid value is the enum member's numeric value as a string. Its description is
            // looked up in ScreenLocalizer under a key built from the member name.
            foreach (int traceabilityTypeEnumValue in Enum.GetValues(typeof(TraceabilityType)))
            {
                m_traceabilityType.ValidValues.AddLocalizedDescription(
                    traceabilityTypeEnumValue.ToString(),
                    $"Logex.AddOn.TrackingTracing.TracabilityType.ValidValue.{Enum.GetName(typeof(TraceabilityType), traceabilityTypeEnumValue)}",
                    Parent.ScreenLocalizer);
            }
            // Enum.GetValues returns members sorted by value, so the enum member with the lowest
            // value is preselected.
            m_traceabilityType.SetSelection(0);
            m_traceabilityType.DisplayValidValueDescription = true;
            m_txtItem.Active = true;
        }

        /// <summary>
        /// Any failure while building the parameters or opening the report is logged at debug
        /// level, shown as an error on the status bar, and cancels the click.
        /// </summary>
        private void m_btnOk_Click(object sender, SboButtonEventArgs e)
        {
            try
            {
                PressOkButton();
            }
            catch (Exception ex)
            {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                e.Cancel = true;
            }
        }

        private void m_btnCancel_Click(object sender, SboButtonEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Acts only after the selection is made: it writes the chosen code straight into the
        /// ItemDS user data source on the underlying SBO form object. The before-action event is
        /// ignored.
        /// </summary>
        private void m_txtItem_ChooseFromList(object sender, Fensanix.Foundation.SboGui.Data.SboChooseFromListEventArgs e)
        {
            if (!e.BeforeAction)
            {
                InternalSboFormObject.DataSources.UserDataSources.Item(@"ItemDS").ValueEx = e.SelectedCodeValue;
            }
        }
        #endregion

        #region TORDENIA ID 000001067
        /// <summary>
        /// Runs the lookup and the delete inside one transaction scope. If the lookup or the delete
        /// throws, the scope is disposed without Complete and the deletion is rolled back.
        /// </summary>
        private static void AddFormattedSearch()
        {
            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (SboConnection sboConnection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                {
                    SboFormattedSearchProvider formattedSearchProvider = new SboFormattedSearchProvider(sboConnection);

                    using (SboFormattedSearch sboFormattedSearch = formattedSearchProvider.GetFormattedSearchIndex(Definitions.USER_DATA_SOURCE_FROM_DATE, Definitions.CMB_PRODUCTIONLINE_ID, null))
                    {
                        if (sboFormattedSearch != null)
                        {
                            formattedSearchProvider.DeleteBO(sboFormattedSearch);
                        }
                    }
                }

                // Called only after the SBO connection has been disposed and the delete has
                // succeeded; without this call, disposing the scope rolls back the delete.
                transactionScope.Complete();
            }
        }
        #endregion

        private void PressOkButton()
        {
            // The wait cursor is reset when the helper is disposed, even if an exception is
            // thrown; the exception then goes on to m_btnOk_Click.
            using (new CursorHelper(Cursors.WaitCursor))
            {
                TraceabilityReportParams parameters = CreateTraceabilityReportParams(Parent.IsDotNetFormEmbeddingEnabled);
                TordeniaFormFactory.Me.CreateTordeniaTraceabilityForm(parameters);
            }
        }

        /// <summary>
        /// Every empty text field becomes null rather than an empty string, so only the criteria
        /// the user actually filled in are passed to the report. The visible item groups and
        /// warehouses are passed as well, to scope the search.
        /// </summary>
        private TraceabilityReportParams CreateTraceabilityReportParams(bool isEmbeddedInSboForm)
        {
            TraceabilityReportParams parameters = new TraceabilityReportParams
            {
                AddOn = Parent,
                IsEmbeddedInSboForm = isEmbeddedInSboForm,
                ItemCode = GetStringValue(m_txtItem),
                SerialNumber = GetStringValue(m_txtSerialNumber),
                Barcode = GetStringValue(m_txtBarCode),
                BatchNumber = GetStringValue(m_txtBatchNumber),
                BatchNumber2 = GetStringValue(m_txtBatchNumber2),
                ProductionLineCode = m_cmbProductionLine.Selected == null ? null : m_cmbProductionLine.Selected.Value ,
                DateFrom = GetDateTimeValue(m_dtFrom),
                DateTill = GetDateTimeValue(m_dtTill),
                IsBackwards = m_traceabilityType.Selected == null || m_traceabilityType.Selected.Value == "0" ? true : false,
                ItemGroups = LogexGuiData.GI.VisibleItemGroups.Keys,
                SboWarehouses = LogexGuiData.GI.VisibleSboWarehouses.Keys
            };
            return parameters;
        }

        /// <summary>
        /// Both null and empty text give null; text made up only of spaces is returned unchanged.
        /// </summary>
        private string GetStringValue(SboEditText editText)
        {
            if (string.IsNullOrEmpty(editText.Value))
            {
                return null;
            }
            else
            {
                return editText.Value;
            }
        }

        /// <summary>
        /// An empty field gives null. Otherwise the bound text is parsed into a date and then
        /// converted with ConvertDateToSboDate, and an unparsable value throws to the OK handler.
        /// </summary>
        private DateTime? GetDateTimeValue(SboEditText editText)
        {
            if (string.IsNullOrEmpty(editText.Value))
            {
                return null;
            }
            else
            {
                return SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(editText.Value));
            }
        }
    }
}
