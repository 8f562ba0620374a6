/*
 * Collects audit trail filters (table, column, date range and user) and opens
 * TordeniaAuditTrailForm with them. Initialize creates the user data sources, binds the combo
 * boxes and date fields to them, adds a choose button beside the user field, writes a formatted
 * search for that field to the database, and fills the table combo. Choosing a table refills the
 * column combo from the history configuration. The OK button copies the current selections into a
 * new audit trail form, hands it to the add-on and closes this form.
 */
using System;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Utilities;
using SAPbouiCOM;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{

    /// <summary>
    /// Two form ids are given; the first, TORDENIA_0020, is also the form type that
    /// AddFormattedSearch registers the user field search under.
    /// </summary>
    [SboForm(SboFormLoadType.XmlFile, "TORDENIA_0020", "TORDENIA_0019", SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaAuditTrailSearchForm.srf")]
    public class TordeniaAuditTrailSearchForm : SboForm
    {
        public TordeniaAuditTrailSearchForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        public TordeniaAuditTrailSearchForm(SboAddOn parent, SboForm parentForm)
            : base(parent, parentForm)
        {
        }

        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Ids of items, user data sources and the choose-from-list used by the .srf layout; a few
        /// ids only match the layout and are not otherwise referenced here.
        /// </summary>
        private static class Definitions
        {
            public const string BTN_OK_ID = "1";
            public const string BTN_CANCEL_ID = "2";
            public const string BTN_USER_ID = "TORDENIA_005";

            public const string LBL_FROM_ID = "TORDENIA_0012";
            public const string TXT_FROM_ID = "TORDENIA_0014";
            public const string LBL_TO_ID = "TORDENIA_0013";
            public const string TXT_TO_ID = "TORDENIA_0015";

            public const string AUDIT_TABLE_BUTTON_ID = "TORDENIA_0016";

            public const string USER_DATA_SOURCE_FROM_DATE = "TORDENIA_0017";
            public const string USER_DATA_SOURCE_TILL_DATE = "TORDENIA_0018";

            public const string LBL_AUDIT_TABLE_ID = "TORDENIA_0026";
            public const string CMB_AUDIT_TABLE_ID = "TORDENIA_0020";
            public const string AUDIT_TABLE_USER_DATA_SOURCE_ID = "TORDENIA_0021";

            public const string LBL_AUDIT_COLUMN_ID = "TORDENIA_001";
            public const string CMB_AUDIT_COLUMN_ID = "TORDENIA_002";
            public const string AUDIT_COLUMN_USER_DATA_SOURCE_ID = "TORDENIA_0022";

            public const string LBL_USER_ID = "TORDENIA_003";
            public const string TXT_USER_ID = "TORDENIA_004";
            public const string CHOOSE_FROM_LIST_USER_ID = "CFL_USER";
            public const string USER_DS_ID = "UserDS";
        }

        /// <summary>
        /// Control wrappers fetched or created once in Initialize and read later by PressOkButton
        /// and the combo helpers.
        /// </summary>
        private SboEditText m_dtFrom;
        private SboEditText m_dtTo;
        private SboComboBox m_cmbAuditTrailTable;
        private SboComboBox m_cmbAuditTrailColumn;
        private SboButton m_btnCancel;
        private SboButton m_btnOk;

        private SboEditText m_txtUser;
        private SboButton m_userButton;

        /// <summary>
        /// The user data sources are added before any control binds to them, because each binding
        /// refers to a data source by id.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            FormMode = SboFormMode.Find;

            UserDataSources.Add(Definitions.USER_DS_ID, 25);

            UserDataSources.Add(Definitions.USER_DATA_SOURCE_FROM_DATE, SboUserDataSourceDataType.Date);
            UserDataSources.Add(Definitions.USER_DATA_SOURCE_TILL_DATE, SboUserDataSourceDataType.Date);
            UserDataSources.Add(Definitions.AUDIT_TABLE_USER_DATA_SOURCE_ID, SboUserDataSourceDataType.LongText);
            UserDataSources.Add(Definitions.AUDIT_COLUMN_USER_DATA_SOURCE_ID, SboUserDataSourceDataType.LongText);

            m_cmbAuditTrailTable = Controls.Get<SboComboBox>(Definitions.CMB_AUDIT_TABLE_ID);
            m_cmbAuditTrailTable.BindToUserDataSource(Definitions.AUDIT_TABLE_USER_DATA_SOURCE_ID);
            m_cmbAuditTrailTable.Select += m_cmbAuditTrailTable_Select;

            m_cmbAuditTrailColumn = Controls.Get<SboComboBox>(Definitions.CMB_AUDIT_COLUMN_ID);
            m_cmbAuditTrailColumn.BindToUserDataSource(Definitions.AUDIT_COLUMN_USER_DATA_SOURCE_ID);

            m_dtFrom = Controls.Get<SboEditText>(Definitions.TXT_FROM_ID);
            m_dtFrom.Validate += m_dtFrom_Event;
            m_dtFrom.BindToDataSource(string.Empty, Definitions.USER_DATA_SOURCE_FROM_DATE);

            m_dtTo = Controls.Get<SboEditText>(Definitions.TXT_TO_ID);
            m_dtTo.Validate += m_dtTill_Event;
            m_dtTo.BindToDataSource(string.Empty, Definitions.USER_DATA_SOURCE_TILL_DATE);

            m_txtUser = Controls.Get<SboEditText>(Definitions.TXT_USER_ID);

            // The button is created at runtime and placed directly right of the user field: X is
            // the field's X plus its width, Y is the same, so a field at X=100 and width 80 gets
            // the button at X=180, drawn 14 by 14.
            m_userButton = Controls.Add<SboButton>(Definitions.BTN_USER_ID);
            m_userButton.Location = new System.Drawing.Point(m_txtUser.Location.X + m_txtUser.Size.Width, m_txtUser.Location.Y);
            m_userButton.Size = new System.Drawing.Size(14, 14);
            m_userButton.ImagePath = @"CHOOSE_ICON";
            m_userButton.Click += m_userButton_Click;

            // Runs on every Initialize and writes to the database, so opening this form creates or
            // overwrites the formatted search record.
            AddFormattedSearch();

            m_btnCancel = Controls.Get<SboButton>(Definitions.BTN_CANCEL_ID);
            m_btnCancel.Click += m_btnCancel_Click;

            m_btnOk = Controls.Get<SboButton>(Definitions.BTN_OK_ID);
            m_btnOk.Click += m_btnOk_Click;

            DefButton = Definitions.BTN_OK_ID;

            // Only the table combo is filled now; the column combo stays empty until a table is
            // selected.
            FillAuditTrailComboBox(m_cmbAuditTrailTable);
            m_cmbAuditTrailTable.DisplayValidValueDescription = true;
        }

        /// <summary>
        /// Acts only when this form is the active form: the user field is focused first so the sent
        /// keys apply to it. Errors are logged and shown as a localized status bar message with the
        /// exception text.
        /// </summary>
        private void m_userButton_Click(object sender, SboButtonEventArgs e)
        {
            try
            {
                if (((IForm)((IForms)InternalSboApplicationObject.Forms).ActiveForm).UniqueID == UniqueID)
                {
                    ((IForm)((IForms)InternalSboApplicationObject.Forms).ActiveForm).ActiveItem = Definitions.TXT_USER_ID;
                    InternalSboApplicationObject.SendKeys(@"+{F2}");
                }
            }
            catch (Exception ex)
            {
                s_log.Error(@"Error when clicking user button", ex);
                Parent.SetStatusBarMessageLocalized(@"Logex.AddOn.AuditTrailSearchForm.Errors.UserButtonClick", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// After the action, the chosen code is written into the UserDS user data source through
        /// the raw form object.
        /// </summary>
        private void m_txtUser_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            if (!e.BeforeAction)
            {
                ((IUserDataSource)((IUserDataSources)((IDataSource)InternalSboFormObject.DataSources).UserDataSources).Item(Definitions.USER_DS_ID)).ValueEx = e.SelectedCodeValue;
            }
        }

        /// <summary>
        /// Every table selection rebuilds the column list for the newly selected table.
        /// </summary>
        private void m_cmbAuditTrailTable_Select(object sender, SboComboBoxEventArgs e)
        {
            FillAuditTrailColumnComboBox(m_cmbAuditTrailColumn);
        }

        /// <summary>
        /// Any exception from PressOkButton is logged, shown on the status bar, and cancels the
        /// click.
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
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                e.Cancel = true;
            }
        }

        private void m_btnCancel_Click(object sender, SboButtonEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Both date handlers mark the before-action validation as successful, so any entered value
        /// passes.
        /// </summary>
        private static void m_dtFrom_Event(object sender, ItemEventArgs e)
        {
            if (e.BeforeAction)
            {
                e.ActionSucces = true;
            }
        }

        private static void m_dtTill_Event(object sender, ItemEventArgs e)
        {
            if (e.BeforeAction)
            {
                e.ActionSucces = true;
            }
        }

        #region Helper methods

        /// <summary>
        /// Adds the formatted search.
        /// </summary>
        private void AddFormattedSearch()
        {
            // All database writes run in one transaction scope; Complete is reached only if no
            // exception occurs, so the record is either added or updated fully, or nothing is
            // committed.
            using (TransactionScope newTransactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (SboConnection connection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection(null, null))
                {
                    int userQueryKeyVariable;
                    // The internal key of the user query named TORDENIA_USER becomes the query
                    // that the formatted search runs.
                    using (SboUserQuery soUserQueryTORDENIAUser = new SboUserQueryProvider(connection).GetUserQueryByName(@"TORDENIA_USER"))
                    {
                        userQueryKeyVariable = soUserQueryTORDENIAUser.InternalKey;
                    }

                    SboFormattedSearchProvider sboProvider = new SboFormattedSearchProvider(connection);
                    // Looks up an existing formatted search for this form type and the user field;
                    // none found means a new record is added, otherwise the existing one is
                    // overwritten with the same four values.
                    using (var sboFormattedSearchIndex = sboProvider.GetFormattedSearchIndex("TORDENIA_0020", Definitions.TXT_USER_ID, null))
                    {
                        if (sboFormattedSearchIndex == null)
                        {
                            using (var sboFormattedSearch = sboProvider.GetNewBO())
                            {
                                sboFormattedSearch.ActionType = SboFormattedSearchAction.Query;
                                sboFormattedSearch.FormType = "TORDENIA_0020";
                                sboFormattedSearch.ItemID = Definitions.TXT_USER_ID;
                                sboFormattedSearch.UserQueryID = userQueryKeyVariable;

                                sboProvider.AddBO(sboFormattedSearch);
                            }
                        }
                        else
                        {
                            sboFormattedSearchIndex.ActionType = SboFormattedSearchAction.Query;
                            sboFormattedSearchIndex.FormType = "TORDENIA_0020";
                            sboFormattedSearchIndex.ItemID = Definitions.TXT_USER_ID;
                            sboFormattedSearchIndex.UserQueryID = userQueryKeyVariable;

                            sboProvider.UpdateBO(sboFormattedSearchIndex, false, false);
                        }
                    }
                }

                newTransactionScope.Complete();
            }
        }

        /// <summary>
        /// Presses the ok button.
        /// </summary>
        private void PressOkButton()
        {
            // A fresh unique id lets several audit trail forms be open side by side, each with
            // this form as its parent.
            TordeniaAuditTrailForm tordeniaAuditTrailForm = new TordeniaAuditTrailForm(Parent, SboApplicationHelper.GetUniqueID(), this);

            // An empty combo leaves TableName or ColumnName null; the leading empty column entry
            // gives an empty string instead.
            if (m_cmbAuditTrailTable.Selected != null)
            {
                tordeniaAuditTrailForm.TableName = m_cmbAuditTrailTable.Selected.Value;
            }

            if (m_cmbAuditTrailColumn.Selected != null)
            {
                tordeniaAuditTrailForm.ColumnName = m_cmbAuditTrailColumn.Selected.Value;
            }

            // Empty date fields give null; User gets the text unchanged, so an empty field passes
            // an empty string.
            tordeniaAuditTrailForm.FromDate = GetDateTimeValue(m_dtFrom);
            tordeniaAuditTrailForm.ToDate = GetDateTimeValue(m_dtTo);
            tordeniaAuditTrailForm.User = m_txtUser.Value;
            // The new form is handed to the add-on before this search form closes.
            Parent.AddUserForm(tordeniaAuditTrailForm);
            Close();
        }

        /// <summary>
        /// Each row adds the table name as the value and its description as the text; the caller
        /// then sets DisplayValidValueDescription so the descriptions are shown.
        /// </summary>
        private void FillAuditTrailComboBox(SboComboBox comboBox)
        {
            comboBox.ValidValues.Clear();

            using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct, null, null))
            {
                TordeniaHistoryConfigProvider provider = new TordeniaHistoryConfigProvider(dbConnection);
                using (var result = provider.GetAllTableNamesNames())
                {
                    while (!result.EoF)
                    {
                        comboBox.ValidValues.Add(result.TableName, result.TableDescription);
                        result.MoveNext();
                    }
                }
            }
        }

        /// <summary>
        /// The list is always cleared first; with no table selected it stays empty. Otherwise a
        /// leading empty entry allows choosing no column, followed by each configured column, with
        /// the name used as both value and description.
        /// </summary>
        private void FillAuditTrailColumnComboBox(SboComboBox comboBox)
        {
            comboBox.ValidValues.Clear();
            if (m_cmbAuditTrailTable.Selected == null)
            {
                return;
            }

            comboBox.ValidValues.Add(string.Empty, string.Empty);
            using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct, null, null))
            {
                TordeniaHistoryConfigProvider provider = new TordeniaHistoryConfigProvider(dbConnection);
                foreach (var columnName in provider.GetColumnNamesForTable(m_cmbAuditTrailTable.Selected.Value))
                {
                    comboBox.ValidValues.Add(columnName, columnName);
                }
            }
        }

        /// <summary>
        /// Maps an empty or null field value to null and returns any other text unchanged.
        /// </summary>
        private string GetStringValue(SboEditText editText)
        {
            if (string.IsNullOrEmpty(editText.Value))
            {
                return null;
            }

            return editText.Value;
        }

        /// <summary>
        /// Gets the date time value.
        /// </summary>
        /// <param name="editText">The edit text.</param>
        private DateTime? GetDateTimeValue(SboEditText editText)
        {
            if (string.IsNullOrEmpty(editText.Value))
            {
                return null;
            }

            return SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(editText.Value));
        }

        #endregion Helper methods
    }
}
