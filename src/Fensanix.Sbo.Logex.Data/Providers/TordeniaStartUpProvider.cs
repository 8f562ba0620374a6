/*
 * Runs the start-up sequence of the application against an SAP Business One company database.
 * PerformStartupTasks reads, in a fixed order, the database and HANA versions, administration and
 * company settings, branches, sequences, hidden buttons, user and workflow customizations and the
 * BEAS_SYS_SETUP version. Results go to the StartUpValues returned by
 * GetStartUpValues(Connection), to the values returned by GetStartUpValuesForClient(), and to
 * static properties such as SapDbVersion, SapHanaVersionString and IsHana. Later steps read what
 * earlier steps wrote, so the call order inside PerformStartupTasks matters.
 * SaveGeneralFeedbackDataIntoMemory separately loads feedback data into a module and logs it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SAPbobsCOM;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Feedback.Model;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Providers;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaStartUpProvider : TordeniaStartUpProviderBase
    {
        /// <summary>
        /// Null until LogDocumentAsXML first runs; after that it holds the parsed setting for the
        /// rest of the process.
        /// </summary>
        private static bool? s_logDocumentAsXML;

        /// <summary>
        /// Returns true if the RMA document types are supported by the version of SAP B1 we run on 
        /// HAS To Be called after the version is retrieved in PerformStartupTasks
        /// </summary>
        public static bool IsRmaSupported
        {
            // SapDbVersion keeps its default until GetSapDBVersion has read the version column, so
            // before that this compares the default against the fixed threshold.
            get { return SapDbVersion >= 930100; }
        }

        /// <summary>
        /// Contains if we want to save the documents on localhost as xml files 
        /// </summary>
        /// <returns>Returns false by default</returns>
        public static bool LogDocumentAsXML()
        {
			// The setting is read and parsed only on the first call. A missing value, an
			// unparseable value or "false" caches false, and later configuration changes are not
			// picked up in the same process.
			if (!s_logDocumentAsXML.HasValue)
			{
                string setting = ConfigMgr.GI.GetAppSetting("LogDocumentAsXML");
                bool result;
                s_logDocumentAsXML = (bool.TryParse(setting, out result) && result);
			}
            return s_logDocumentAsXML.Value;
        }

        public static class FormDefinitions
        {
            public const string ITEM_MASTER_DATA_UOM2_EDIT_TEXT_ID = "TORDENIA_0111";
        }

		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        static TordeniaStartUpProvider()
        {
            // Forces the static initializer of SboRecordsetHelper to run before any member of this
            // class is used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SboRecordsetHelper).TypeHandle);
        }
		
        /// <summary>
        /// Looked up again on every access rather than stored, so every write below goes to the
        /// StartUpValues instance that GetStartUpValues returns for the current Connection.
        /// </summary>
        private Foundation.Data.Sbo.DataObjects.StartUpValues _startUpValues
        {
            get { return StartUpValues.GetStartUpValues(Connection); }
        }
		
        public TordeniaStartUpProvider()
            : base()
        {
        }

        public TordeniaStartUpProvider(TordeniaDbConnection conn)
            : base(conn)
        {
        }

        /// <summary>
        /// Order matters here. GetSapDBVersion must run before any use of IsRmaSupported,
        /// GetAdminInfo before SetBranch because SetBranch reads UseMultipleBranches, and
        /// GetCompanyInfo before the SPNEnabled check. An exception from any unguarded step stops
        /// the sequence, and the remaining steps, including GetBeasVersion, do not run.
        /// </summary>
        public void PerformStartupTasks()
        {
            // A failure to read the assembly version is only logged, so start-up goes on.
            try
            {
                s_log.Warn(string.Format("Fensanix WMS {0}", Assembly.GetExecutingAssembly().GetName().Version));
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }

            CacheDisallowedLocationsForPicking();
            GetSapDBVersion();
            GetSapHanaVersion();
            GetAdminInfo();
            TordeniaGeneralProvider generalProvider = new TordeniaGeneralProvider(Connection);
            generalProvider.SetVariableGTINConfiguration();
            // Set from the server type independently of GetSapHanaVersion, which tests the same
            // server type itself.
            IsHana = Connection.DbTool.DbServerType == Foundation.Data.DbClient.DbServerType.HANA;

            SetBranch();
            SetSequenceCodes();
            SetSetEnableReturnCostForReturnLines();
            SetHiddenButtons();
            SetWorkflowCustomizations();
            GetCompanyInfo();

            // Only the exact value "N" stops start-up; a null left when the company query returned
            // no row lets it pass.
            if (_startUpValues.SPNEnabled == "N")
            {
                throw new FensanixException("The SP 'SBO_SP_TransactionNotification' is disabled. Fensanix requires this SP to be enabled. Please enabled it! (CINF.SPNEnabled)");
            }

            // Runs last and swallows its own errors, so a missing or unreadable setup table never
            // blocks start-up.
            GetBeasVersion();
        }

        /// <summary>
        /// Copies administration settings from the first row only; with no row every field keeps
        /// its previous value. Fields compared with "Y" become true only for that exact value.
        /// </summary>
        private void GetAdminInfo()
        {
            string sqlCommand = SboCommands.GetAdminInfo();
            using (ISboRecordset recordset = SboRecordsetHelperCommon.RunQuery(s_log, sqlCommand, Connection))
            {
                if (!recordset.EoF)
                {
                    _startUpValues.ContinuousStockManagement = recordset.GetTypedValue<string>("ContInvnt") == "Y";
                    _startUpValues.StandardUnitOfLength = recordset.GetTypedValue<int>("DefLengthU");
                    _startUpValues.StandardUnitOfWeight = recordset.GetTypedValue<int>("DefWeightU");
                    _startUpValues.LocalCurrency = recordset.GetTypedValue<string>("MainCurncy");
                    _startUpValues.ThousandsSeparator = recordset.GetTypedValue<string>("ThousSep");
                    _startUpValues.DecimalsSeparator = recordset.GetTypedValue<string>("DecSep");
                    _startUpValues.TotalsDecimals = recordset.GetTypedValue<int>("SumDec");
                    _startUpValues.PriceDecimals = recordset.GetTypedValue<int>("PriceDec");
                    _startUpValues.MeasuringDecimals = recordset.GetTypedValue<int>("MeasureDec");
                    _startUpValues.QuantityDecimals = recordset.GetTypedValue<int>("QtyDec");
                    _startUpValues.UseMultipleBranches = recordset.GetTypedValue<string>("MltpBrnchs") == "Y";
                    _startUpValues.DisplayBatchUOM = recordset.GetTypedValue<string>("DspBUoM");
                }
            }
        }

        /// <summary>
        /// Kept per instance, so a new provider queries again even if another instance already did.
        /// </summary>
        private bool m_companyInfoAlreadyRetrieved = false;

        public void GetCompanyInfo()
        {
            // Queries once per instance. The flag is set even when no row came back, so later
            // calls do not retry and SPNEnabled stays as it was.
            if (m_companyInfoAlreadyRetrieved == false)
            {
                string sqlCommand = SboCommands.GetSboCompanyInfo(Connection.DbTool);
                using (ISboRecordset recordset = SboRecordsetHelperCommon.RunQuery(s_log, sqlCommand, Connection))
                {
                    if (!recordset.EoF)
                    {
                        _startUpValues.SPNEnabled = recordset.GetTypedValue<string>("SPNEnabled");
                        string setting = recordset.GetTypedValue<string>("LawsSet");
                        // FolioNumbering is true only when LawsSet is exactly "AR".
                        _startUpValues.FolioNumbering = setting == "AR"; //Argentina
                    }
                }
                m_companyInfoAlreadyRetrieved = true;
            }
        }

        private void SetHiddenButtons()
        {
            // The list is replaced before filling, so each call starts from an empty set rather
            // than appending to earlier results.
            StartUpValues.GetStartUpValuesForClient().ButtonsToHide = new System.Collections.Generic.List<string>();

            var connection = Connection;
            // Buttons are queried for the user whose internal key the connection holds; each row
            // becomes one lookup key built by CreateKeyForHidingButtons from workflow, title key
            // and button key.
            string sqlCommand = SboCommands.GetQueryFatClientHiddenButtons(connection.InternalKeySboUser, Connection.DbTool);
            using (ISboRecordset recordset = SboRecordsetHelperCommon.RunQuery(s_log, sqlCommand, connection))
            {
                while (!recordset.EoF)
                {
                    string workflow = recordset.GetTypedValue<string>("U_TORDENIA_Workflow");
                    string titleKey = recordset.GetTypedValue<string>("U_TORDENIA_TitleKey");
                    string buttonKey = recordset.GetTypedValue<string>("U_TORDENIA_ButtonKey");

                    StartUpValues.GetStartUpValuesForClient().ButtonsToHide.Add(
                        StartUpValues.GetStartUpValuesForClient().CreateKeyForHidingButtons(workflow, titleKey, buttonKey));

                    recordset.MoveNext();
                }
            }
        }

        /// <summary>
        /// Rebuilds the user, group and customization tables from TordeniaCustomizationProvider.
        /// Items that reference unknown user queries are still added without query text, and the
        /// method throws only after all customizations are built, listing every missing id.
        /// </summary>
        public void SetWorkflowCustomizations()
        {
            List<string> missingQueryEntries = new List<string>();
            TordeniaCustomizationProvider cp = new TordeniaCustomizationProvider(Connection);

            TordeniaDictionary<int, UserQuery> userQueries = cp.GetCustomizationQueries();

            _startUpValues.Users = new TordeniaDictionary<int, UserInfo>();
            _startUpValues.UserGroups = cp.GetUserGroups();
            _startUpValues.GroupUserAssociation = new TordeniaDictionary<int, List<int>>();
            // Every known group gets an empty list first. Memberships are added below only to
            // groups already present, so membership in a group not returned by GetUserGroups is
            // dropped.
            foreach (int groupId in _startUpValues.UserGroups.Keys)
            {
                _startUpValues.GroupUserAssociation.Add(groupId, new List<int>());
            }

            foreach (KeyValuePair<int, UserInfo> pair in cp.GetGroupUserAssociations())
            {
                // If a user id comes more than once, the first UserInfo is kept, but the group
                // memberships of every occurrence are still added below.
                if (!_startUpValues.Users.ContainsKey(pair.Key))
                {
                    _startUpValues.Users.Add(pair.Key, pair.Value);

                    //Set logged in user info
                    if (pair.Value.UserCode == SboHelper.SboUsernameWithoutSingleSignOn)
                    {
                        StartUpValues.GetStartUpValuesForClient().LoggedInUserId = pair.Key;
                        StartUpValues.GetStartUpValuesForClient().LoggedInUserIsSuperUser = pair.Value.IsSuperUser;
                    }
                }

                foreach (int groupId in pair.Value.UserGroupIDs)
                {
                    List<int> users;
                    if (_startUpValues.GroupUserAssociation.TryGetValue(groupId, out users))
                    {
                        users.Add(pair.Key);
                    }
                }
            }

            StartUpValues.GetStartUpValuesForClient().Customizations = new List<Customization>();
            foreach (TordeniaCustomization pxc in cp.GetAllCustomizations())
            {
                Customization c = new Customization
                {
                    ControlId = pxc.ControlID,
                    ScreenId = pxc.ScreenID,
                    WorkflowId = pxc.WorkflowID
                };
                c.ResetState();

                foreach (TordeniaCustomizationLine pxcl in pxc.Lines)
                {
                    CustomizationItem cp2 = new CustomizationItem
                    {
                        Visible = pxcl.Visible,
                        DefaultButtonId = pxcl.DefaultButtonID,
                        Timeout = pxcl.Timeout,
                        UserQueryEventType = pxcl.UserQueryEventType,
                        UserQueryId = pxcl.UserQueryId,
                        Active = pxcl.Active,
                        UserGroupId = pxcl.UserGroupId,
                        UserId = pxcl.UserId
                    };
                    // Only items with a query id are checked; an id absent from userQueries is
                    // collected and the item is added with UserQuery and UserQueryName unset.
                    if (cp2.UserQueryId != null)
                    {
                        UserQuery userQuery;
                        if (!userQueries.TryGetValue(cp2.UserQueryId.Value, out userQuery))
                        {
                            //User queryes not found
                            missingQueryEntries.Add(cp2.UserQueryId.ToString());
                        }
                        else
                        {
                            cp2.UserQuery = userQuery.Query;
                            // Only the "TORDENIA_" prefix is removed from the name. Every occurrence of
                            // "TORDENIA_" in the name is removed.
                            cp2.UserQueryName = userQuery.Name.Replace("TORDENIA_", "");
                        }
                    }

                    cp2.ResetState();
                    c.CustomizationItems.Add(cp2);
                }

                StartUpValues.GetStartUpValuesForClient().Customizations.Add(c);
            }

            // Thrown after the loop, so the client customizations and the user tables are already
            // filled when it propagates. Example: missing ids 4 and 9 give "User queries with ids
            // 4, 9 not found...".
            if (missingQueryEntries.Count > 0)
            {
                throw new Exception("User queries with ids " + String.Join(", ", missingQueryEntries) + " not found. Please remove the entries from the Customization manager where the \"User Query Event Type\" is 'Load' and the \"User Query name\" is missing.");
            }
        }

        /// <summary>
        /// Sets SetEnableReturnCostForReturnLines to true when ADP1 has at least one row for the
        /// return object type with both EnSetCost and Enitemcost equal to "Y". Errors are logged,
        /// and the flag then keeps its previous value.
        /// </summary>
        private void SetSetEnableReturnCostForReturnLines()
        {
            try
            {
                // ObjType is compared with the numeric value of BoObjectTypes.oReturns turned into
                // a string.
                DbQueryBuilder query = Connection.DbTool.GetQueryBuilder(false);
                query.Append(
                    "SELECT ",
                    SqlCommandHelper.EscapeColumnName("EnSetCost"),
                    ", ",
                    SqlCommandHelper.EscapeColumnName("Enitemcost"),
                    " FROM ",
                    SqlCommandHelper.EscapeTableName("ADP1"),
                    " WHERE ",
                    SqlCommandHelper.EscapeColumnName("EnSetCost"),
                    " = ",
                    query.AsOwnType("Y"),
                    " AND ",
                    SqlCommandHelper.EscapeColumnName("Enitemcost"),
                    " = ",
                    query.AsOwnType("Y"),
                    " AND ",
                    SqlCommandHelper.EscapeColumnName("ObjType"),
                    " = ",
                    query.AsOwnType(((int)BoObjectTypes.oReturns).ToString())
                );

                using (ISboRecordset recordset = SboRecordsetHelperCommon.RunQuery(s_log, query.ToString(), Connection))
                {
                    _startUpValues.SetEnableReturnCostForReturnLines = !recordset.EoF;
                }
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
            }
        }

        /// <summary>
        /// Selects the current branch from UserBranches, which must already be loaded and
        /// non-empty; both conditions are checked before the lookup.
        /// </summary>
        public void SetBranch(int branchID)
        {
            Validate.IsNotNull(_startUpValues.UserBranches, "UserBranches");
            Validate.IsGreater(_startUpValues.UserBranches.Count, "UserBranches.Count", 0);

            try
            {
                // Single throws when the ID matches no branch or more than one. Both cases are
                // rethrown as FensanixException.
                _startUpValues.CurrentBranch = _startUpValues.UserBranches.Single(i => i.BranchID == branchID);
            }
            catch (Exception ex)
            {
                throw new FensanixException("Error setting branch", ex);
            }
        }

        /// <summary>
        /// Does nothing unless GetAdminInfo set UseMultipleBranches. Branch and warehouse data are
        /// loaded only when not yet present, so repeated calls do not query again.
        /// </summary>
        private void SetBranch()
        {
            if (_startUpValues.UseMultipleBranches)
            {
                if (_startUpValues.UserBranches == null)
                {
                    string sqlCommand = SboCommands.GetBranchesOfUser(Connection.InternalKeySboUser, Connection.DbTool);
                    using (ISboRecordset recordset = SboRecordsetHelperCommon.RunQuery(s_log, sqlCommand, Connection))
                    {
                        while (!recordset.EoF)
                        {
                            BranchInfo branchInfo = new BranchInfo();
                            branchInfo.BranchID = recordset.GetTypedValue<int>("BPLId");
                            branchInfo.BranchName = recordset.GetTypedValue<string>("BPLName");

                            // The collection is created on the first row only, so a user with no
                            // branches leaves UserBranches null, and the public SetBranch then
                            // fails its null check.
                            if (_startUpValues.UserBranches == null)
                            {
                                _startUpValues.UserBranches = new System.Collections.ObjectModel.Collection<BranchInfo>();
                            }
                            _startUpValues.UserBranches.Add(branchInfo);
                            recordset.MoveNext();
                        }
                    }
                }

                if (StartUpValues.GetStartUpValues(Connection).ListOfBranchBySAPWhsCode == null)
                {
                    string sqlCommand = SboCommands.GetSAPWhsInfo(null, Connection.DbTool);
                    using (ISboRecordset recordset = SboRecordsetHelperCommon.RunQuery(s_log, sqlCommand, Connection))
                    {
                        while (!recordset.EoF)
                        {
                            int branchID = recordset.GetTypedValue<int>("BPLid");
                            string whsCode = recordset.GetTypedValue<string>("WhsCode");

                            if (_startUpValues.ListOfBranchBySAPWhsCode == null)
                            {
                                _startUpValues.ListOfBranchBySAPWhsCode = new TordeniaDictionary<string, int>();
                            }
                            // If a warehouse code comes more than once, the first branch id read
                            // is kept.
                            if (!_startUpValues.ListOfBranchBySAPWhsCode.ContainsKey(whsCode))
                            {
                                _startUpValues.ListOfBranchBySAPWhsCode.Add(whsCode, branchID);
                            }
                            recordset.MoveNext();
                        }
                    }
                }

                // A branch is chosen automatically only when none is set and the user has exactly
                // one; with several, the caller must use SetBranch(int).
                if (_startUpValues.CurrentBranch == null && _startUpValues.UserBranches != null && _startUpValues.UserBranches.Count == 1)
                {
                    _startUpValues.CurrentBranch = _startUpValues.UserBranches[0];
                }
            }
        }

        /// <summary>
        /// Appends sequence rows to ListOfSequences, creating the list on the first row; existing
        /// entries are not cleared. Errors are logged and not rethrown.
        /// </summary>
        private void SetSequenceCodes()
        {
            try
            {
                string sqlCommand = SboCommands.GetSequences(Connection.DbTool);
                using (ISboRecordset recordset = SboRecordsetHelperCommon.RunQuery(s_log, sqlCommand, Connection))
                {
                    while (!recordset.EoF)
                    {
                        SequenceInfo sequenceInfo = new SequenceInfo();
                        sequenceInfo.BranchID = recordset.GetTypedValue<int?>("U_BranchID");
                        sequenceInfo.SequenceCode = recordset.GetTypedValue<int>("U_SequenceCode");
                        sequenceInfo.DocumentType = recordset.GetTypedValue<string>("U_DocumentType");

                        // Zero or negative branch ids become null, and a null id stays null
                        // because a comparison with null is false. Example: U_BranchID 0 is stored
                        // as null, while 3 stays 3.
                        if (sequenceInfo.BranchID <= 0) { sequenceInfo.BranchID = null; }
                        if (_startUpValues.ListOfSequences == null) { _startUpValues.ListOfSequences = new List<SequenceInfo>(); }
                        _startUpValues.ListOfSequences.Add(sequenceInfo);
                        recordset.MoveNext();
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }
        }

        /// <summary>
        /// Reads the version column from CINF as an integer into the static SapDbVersion; with no
        /// row the previous value stays.
        /// </summary>
        private void GetSapDBVersion()
        {
            string sqlCommand = "SELECT \"Version\" FROM \"CINF\"";
            using (ISboRecordset recordset = SboRecordsetHelperCommon.RunQuery(s_log, sqlCommand, Connection))
            {
                if (!recordset.EoF)
                {
                    SapDbVersion = recordset.GetTypedValue<int>(0);
                }
            }
        }

        private void GetSapHanaVersion()
        {
            // Runs only on HANA; otherwise SapHanaVersionString is left untouched.
            if (Connection.DbTool.DbServerType == DbServerType.HANA)
            {
                string sqlCommand = "SELECT \"VERSION\" FROM \"M_DATABASE\"";
                using (ISboRecordset recordset = SboRecordsetHelperCommon.RunQuery(s_log, sqlCommand, Connection))
                {
                    if (!recordset.EoF)
                    {
                        SapHanaVersionString = recordset.GetTypedValue<string>(0);
                    }
                }
            }
        }

        /// <summary>
        /// Static, so it is shared by every provider instance; PerformStartupTasks sets it.
        /// </summary>
        public static bool IsHana { get; set; }

        /// <summary>
        /// Returns the fourth part of the SAP Hana version string
        /// E.g. if the version is 1.00.71.0.132053 it will return 0
        /// If there is no minor version retrieved it will return -1
        /// </summary>
        public static int SapHanaMinorVersion
        {
            get
            {
                if (!string.IsNullOrEmpty(SapHanaVersionString))
                {
                    // Empty parts are dropped by the split, so "2..00.5.1" yields four parts, and
                    // the fourth, "1", is returned.
                    string[] versions = SapHanaVersionString.Split(new String[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                    int minorversion;
                    if (versions.Length >= 4 && Int32.TryParse(versions[3], out minorversion))
                    {
                        return minorversion;
                    }
                }
                return -1;
            }
        }

        /// <summary>
        /// Returns the third part of the SAP Hana version string
        /// E.g. if the version is 2.00.097.00.1682 it will return 97
        /// If there is no major version retrieved it will return -1
        /// </summary>
        public static int SapHanaMajorVersion
        {
            get
            {
                if (!string.IsNullOrEmpty(SapHanaVersionString))
                {
                    // Example: "2.00.059" splits into three parts, so this returns 59, while
                    // SapHanaMinorVersion returns -1 because there is no fourth part.
                    string[] versions = SapHanaVersionString.Split(new String[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                    int majorversion;
                    if (versions.Length >= 3 && Int32.TryParse(versions[2], out majorversion))
                    {
                        return majorversion;
                    }
                }
                return -1;
            }
        }

        /// <summary>
        /// The table is queried only if it exists. Any failure, including a value that
        /// Convert.ToInt32 cannot parse, sets the version to 0.
        /// </summary>
        private void GetBeasVersion()
        {
            try
            {
                if (SboRecordsetHelperCommon.CheckIfTableExist(s_log, "BEAS_SYS_SETUP", this.Connection))
                {
                    string sqlCommand = "SELECT \"INHALT\" FROM \"BEAS_SYS_SETUP\" WHERE \"VARIABLE_ID\" = 'dbversion2'";
                    using (ISboRecordset recordset = SboRecordsetHelperCommon.RunQuery(s_log, sqlCommand, Connection))
                    {
                        // No matching row gives 0, and so does a null value, because
                        // Convert.ToInt32 of a null string returns 0.
                        _startUpValues.BeasVersionNumber = recordset.EoF ? 0 : Convert.ToInt32(recordset.GetTypedValue<string>(0));
                    }
                }
                else
                {
                    _startUpValues.BeasVersionNumber = 0;
                }
            }
            catch
            {
                _startUpValues.BeasVersionNumber = 0;
            }

            _startUpValues.IsBeasInstalled = _startUpValues.BeasVersionNumber > 0;
            // Both flags come from the number: any positive value counts as installed, and support
            // requires reaching the fixed threshold, so a version of 0 sets neither.
            _startUpValues.IsBeasVersionSupportedByWMS = _startUpValues.BeasVersionNumber >= 2023060000;
        }

        /// <summary>
        /// Fills a feedback module named "WMS_GENERAL" for companyDb from two queries, integer
        /// values first and string values second. It then adds general system data and logs every
        /// entry.
        /// </summary>
        public void SaveGeneralFeedbackDataIntoMemory(string companyDb = null)
        {
            var query = SboCommands.GetFeedbackGeneralDataWithIntTypeValue(Connection.DbTool);
            var feedbackModule = Controller.AddFeedbackModule("WMS_GENERAL",
                "WMS General Data", companyDb);
            using (var recordSet = SboRecordsetHelperCommon.RunQuery(s_log, query, Connection))
            {
                if (!recordSet.EoF)
                {
                    while (!recordSet.EoF)
                    {
                        ModuleEntry entry = new ModuleEntry(recordSet.GetTypedValue<string>("EntryKey"),
                            recordSet.GetTypedValue<int>("Value"), recordSet.GetTypedValue<int>("Operation") == 1 ? Operation.Overwrite : Operation.Append);
                        feedbackModule.AddEntry(entry);
                        recordSet.MoveNext();
                    }
                }
            }

            query = SboCommands.GetFeedbackGeneralDataWithStringTypeValue(Connection.DbTool);
            using (var recordSet = SboRecordsetHelperCommon.RunQuery(s_log, query, Connection))
            {
                if (!recordSet.EoF)
                {
                    while (!recordSet.EoF)
                    {
                        ModuleEntry entry = new ModuleEntry(recordSet.GetTypedValue<string>("EntryKey"),
                            recordSet.GetTypedValue<string>("Value"), recordSet.GetTypedValue<int>("Operation") == 1 ? Operation.Overwrite : Operation.Append);
                        feedbackModule.AddEntry(entry);
                        recordSet.MoveNext();
                    }
                }
            }

            TordeniaFeedbackProvider feedbackProvider = new TordeniaFeedbackProvider(Connection);
            // Runs after both query results are added, so its entries follow them in the module.
            feedbackProvider.CollectGeneralSystemData(feedbackModule);
            feedbackModule.LogEntries(s_log);
        }
    }
}
