/*
 * Runs the module's database upgrade and holds the helpers its version steps call.
 * UpdateToLatestVersion reads the stored version row. It then either installs a new database in
 * full or calls each UpdateDbToVersionN method it finds by reflection, saving the version after
 * every step, and afterwards refreshes extensions, keys, indices, views, procedures and workflow
 * scripts. Progress and questions go out through the events, and an unattended run passes
 * TordeniaDbVersionUpdaterParameters instead. Many AddUpdate* helpers share a get-or-create
 * pattern (AddUpdateByCode), so a rerun updates existing rows rather than adding duplicates.
 * Embedded SQL scripts pass through PreprocessSqlScript, which keeps only the blocks written for
 * the connected server type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Utilities;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// The updater's run (UpdateToLatestVersion, HasLatestVersion), its events and the
    /// AddUpdate* helpers the version steps call.
    /// </summary>
    public partial class TordeniaDbVersionUpdaterProvider
    {
        /// <summary>
        /// How often a HANA procedure is compiled again before the upgrade gives up.
        /// </summary>
        private const int TORDENIA_SP_INSTALL_MAX_RETRIES_HANA = 3;

        /// <summary>
        /// Null until the user (or the parameters) answered whether user defined fields are
        /// created.
        /// </summary>
        private bool? m_updateUDF;

        /// <summary>
        /// Set for an unattended run; null when the questions go to the event handlers.
        /// </summary>
        private readonly TordeniaDbVersionUpdaterParameters m_parameters;

        /// <summary>
        /// Each event is raised through its On* method or the ConsoleWrite* helpers below, and
        /// raising one with no subscriber does nothing.
        /// </summary>
        public event EventHandler<AskQuestionEventArgs> AskQuestion;
        public event EventHandler<AfterAskQuestionEventArgs> AfterAskQuestion;
        public event EventHandler<GetInputEventArgs> GetInput;
        /// <summary>
        /// Handlers get Format and Arg unformatted, so each handler does its own string.Format with
        /// the same placeholders.
        /// </summary>
        public event EventHandler<StringFormatEventArgs> ConsoleWriteLineEvent;
        public event EventHandler<StringFormatEventArgs> ConsoleWriteEvent;
        public event EventHandler<StringFormatEventArgs> ShowPopup;

        /// <summary>
        /// Without parameters m_parameters stays null, so this instance never replaces
        /// SBO_SP_TransactionNotification in AddUpdateFunctionsAndProcedures.
        /// </summary>
        public TordeniaDbVersionUpdaterProvider(TordeniaDbConnection conn)
            : base(conn)
        {
        }

        public TordeniaDbVersionUpdaterProvider(TordeniaDbConnection conn, TordeniaDbVersionUpdaterParameters parameters)
            : base(conn)
        {
            // May be null as well, with the same effect as the one-argument constructor.
            m_parameters = parameters;
        }

        #region Events

        protected virtual void OnAskQuestion(AskQuestionEventArgs e)
        {
            // The null-conditional invoke reads the delegate once, so a handler removed by another
            // thread between the check and the call does not cause a NullReferenceException.
            AskQuestion?.Invoke(this, e);
        }

        protected virtual void OnAfterAskQuestion(AfterAskQuestionEventArgs e)
        {
            AfterAskQuestion?.Invoke(this, e);
        }

        protected virtual void OnGetInput(GetInputEventArgs e)
        {
            GetInput?.Invoke(this, e);
        }

        protected virtual void OnShowPopup(StringFormatEventArgs e)
        {
            ShowPopup?.Invoke(this, e);
        }

        /// <summary>
        /// Passes no arguments, so ConsoleWriteLine logs the empty format as it is and handlers
        /// receive an empty Arg array.
        /// </summary>
        private void ConsoleWriteLine()
        {
            ConsoleWriteLine(string.Empty);
        }

        private void ConsoleWriteLine(string format, params object[] arg)
        {
            // Without arguments the format is logged verbatim, so a message with literal braces
            // cannot throw a FormatException here. With arguments it is formatted, so ("Upgrading
            // the database to version {0}...", 792) logs "Upgrading the database to version
            // 792...".
            s_log.DebugFormat("{0}", arg == null || arg.Length == 0 ? format : string.Format(format, arg));
            ConsoleWriteLineEvent?.Invoke(this, new StringFormatEventArgs { Format = format, Arg = arg });
        }

        private void ConsoleWrite(string format, params object[] arg)
        {
            // Unlike ConsoleWriteLine, nothing is written to the log; the text reaches only the
            // event handlers.
            ConsoleWriteEvent?.Invoke(this, new StringFormatEventArgs { Format = format, Arg = arg });
        }

        #endregion

        #region Version

        /// <summary>
        /// Compares the version stored for this module with the version this software is built
        /// for. dbVersion is never null afterwards: a database without a version row gets an
        /// unsaved row with version 0.
        /// </summary>
        public static bool HasLatestVersion(out TordeniaDbVersion dbVersion, out int currentVersion, out int currentBranch, TordeniaDbConnection conn)
        {
            // Both values are consts of Definitions, so they are the numbers this assembly was
            // compiled with.
            currentVersion = Definitions.MODULE_DB_VERSION_NUMBER;
            currentBranch = Definitions.MODULE_BRANCH_VERSION_NUMBER;

            var provider = new TordeniaDbVersionProvider(conn);
            // When the database is not prepared for versions, GetBO is not called at all and the
            // database is treated like one without a row.
            dbVersion = provider.DoesDbSupportVersionNumber() ? provider.GetBO(Definitions.MODULE_NAME) : null;

            if (dbVersion == null)
            {
                dbVersion = provider.GetNewBO();
                dbVersion.Code = Definitions.MODULE_NAME;
                dbVersion.Name = Definitions.MODULE_NAME;
                dbVersion.DbVersion = 0;
                dbVersion.BranchVersion = 0;
            }

            // Both numbers must be equal. A stored 793.0 and a stored 795.0 both return false
            // against 794.0, so false does not tell older from newer; UpdateToLatestVersion makes
            // that distinction.
            return dbVersion.DbVersion == currentVersion && dbVersion.BranchVersion == currentBranch;
        }

        /// <summary>
        /// Brings the database to MODULE_DB_VERSION_NUMBER: a database without a version row is
        /// installed in full (UpdateNewDbToLatestVersion), an older one runs every
        /// UpdateDbToVersionNNN step after its stored version. Returns false when the database
        /// cannot be upgraded by this software.
        /// </summary>
        public bool UpdateToLatestVersion()
        {
            // Connection is the connection handed to the constructor through the base provider.
            var versionProvider = new TordeniaDbVersionProvider(Connection);

            // The version storage is prepared first, so the GetBO call below has something to
            // read, even on a database that has never had a version.
            if (!versionProvider.DoesDbSupportVersionNumber())
            {
                ConsoleWriteLine("Preparing the database for versions...");
                versionProvider.PrepareDbForVersions();
            }

            // Null here means this module has never been installed in the database.
            TordeniaDbVersion dbVersion = versionProvider.GetBO(Definitions.MODULE_NAME);

            try
            {
                if (dbVersion == null)
                {
                    ConsoleWriteLine("New database, installing version {0}...", Definitions.MODULE_DB_VERSION_NUMBER);
                    // The full install runs before the version row is written. If it throws, no
                    // row is saved, and the next run treats the database as new again.
                    UpdateNewDbToLatestVersion();
                    dbVersion = SaveDbVersion(versionProvider, dbVersion, Definitions.MODULE_DB_VERSION_NUMBER);
                }
                else
                {
                    // Either number being above the software's stops the run before any change.
                    // Stored 795.0 against 794.0 is refused, and so is stored 794.1 against branch
                    // 0.
                    if (dbVersion.DbVersion > Definitions.MODULE_DB_VERSION_NUMBER || dbVersion.BranchVersion > Definitions.MODULE_BRANCH_VERSION_NUMBER)
                    {
                        ConsoleWriteLine("The database version {0}.{1} is newer than this software ({2}.{3}).", dbVersion.DbVersion, dbVersion.BranchVersion, Definitions.MODULE_DB_VERSION_NUMBER, Definitions.MODULE_BRANCH_VERSION_NUMBER);
                        return false;
                    }

                    // Only DbVersion drives the steps. A stored 791 runs 792, 793 and 794 in that
                    // order, and a stored 794 runs no step but still goes through the refresh
                    // below.
                    for (int version = dbVersion.DbVersion + 1; version <= Definitions.MODULE_DB_VERSION_NUMBER; version++)
                    {
                        // The step must be a non-public instance method without parameters, named
                        // with the plain number, such as "UpdateDbToVersion792". A public step is
                        // not found with these binding flags, and an overloaded name makes
                        // GetMethod throw an AmbiguousMatchException.
                        MethodInfo step = GetType().GetMethod("UpdateDbToVersion" + version, BindingFlags.Instance | BindingFlags.NonPublic);
                        if (step == null)
                        {
                            // dbVersion.DbVersion is the last version saved at this point, version
                            // - 1, because SaveDbVersion updates that same object after each step.
                            ConsoleWriteLine("The database version {0} cannot be upgraded by this software.", dbVersion.DbVersion);
                            return false;
                        }

                        ConsoleWriteLine("Upgrading the database to version {0}...", version);
                        try
                        {
                            // A step is invoked with no arguments on this instance, so it can use
                            // Connection and every helper of the class.
                            step.Invoke(this, null);
                        }
                        catch (TargetInvocationException ex) when (ex.InnerException != null)
                        {
                            // Reflection wraps a step's exception in TargetInvocationException.
                            // Rethrowing the inner exception through ExceptionDispatchInfo gives
                            // callers the step's own exception type with its original stack trace.
                            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                        }
                        // The version is saved after every single step. A failure in step 793
                        // therefore leaves the database recorded at 792, and the next run starts
                        // again at 793.
                        dbVersion = SaveDbVersion(versionProvider, dbVersion, version);
                    }

                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        // Connection joins the ambient transaction of the scope. If anything below
                        // throws before Complete, the scope's dispose rolls these writes back
                        // together.
                        Connection.EnlistTransaction(Transaction.Current);

                        ConsoleWriteLine(@"Updating extensions...");
                        // The configuration entries name their convertors (TORDENIA_CNFG.ConvertorCode).
                        AddConvertor();
                        AddPrologCode();
                        AddPrintReportFilter();
                        // False because this branch only handles databases that already hold the
                        // module.
                        AddUpdateAllExtensions(false);

                        scope.Complete();
                    }

                    // Foreign keys and indices are updated outside the transaction scope, after
                    // the extension data is committed.
                    UpdatingForeignKeys();
                    UpdatingIndices();

                    // Views and SP must be recreated since they may contain new columns
                    AddUpdateViewsFunctionsSP();
                }

                // From here on, both new and upgraded databases take the same path.
                AddUpdateViewsAfterUpdate();
                UpdatingSPs();

                // The hook flow default code is written through a separate direct connection,
                // which is closed when the using block ends.
                using (TordeniaDbConnectionDirect connection = TordeniaDbConnectionMgr.GetDirectConnection(Connection.ConnectionStringObject))
                {
                    connection.Open();
                    UpdateHookFlowDefaultCode(connection);
                }

                // The LINQ Contains is an exact, case-sensitive match on the full resource name,
                // so the XML import runs only when that resource is embedded under exactly this
                // name.
                if (LogexDataSboAssembly.GetManifestResourceNames().Contains("Fensanix.Sbo.Logex.Data.Scripts.WorkFlowScriptList.xml"))
                {
                    UpdateWorkFlowScriptDataFromXml();
                }

                // Script files from the application's base directory run last, after every
                // built-in step.
                ExecuteScripts(AppDomain.CurrentDomain.BaseDirectory);
            }
            finally
            {
                // Disposes whichever object dbVersion holds by now, including one that
                // SaveDbVersion created, even when a step threw.
                dbVersion?.Dispose();
            }

            // True also when the database was already current and only the refresh steps ran.
            return true;
        }

        /// <summary>
        /// Adds the row when dbVersion is null and updates it otherwise. Either way the row gets
        /// the given version and the software's branch, and the object is returned so the caller
        /// holds the row from then on.
        /// </summary>
        private TordeniaDbVersion SaveDbVersion(TordeniaDbVersionProvider versionProvider, TordeniaDbVersion dbVersion, int version)
        {
            // Like the updater's other writes, the version row is written in a transaction.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                if (dbVersion == null)
                {
                    dbVersion = versionProvider.GetNewBO();
                    dbVersion.Code = Definitions.MODULE_NAME;
                    dbVersion.Name = Definitions.MODULE_NAME;
                    dbVersion.DbVersion = version;
                    dbVersion.BranchVersion = Definitions.MODULE_BRANCH_VERSION_NUMBER;
                    // The object created here is the one returned, so later saves of the same run
                    // update it instead of adding a second row.
                    versionProvider.AddBO(dbVersion);
                }
                else
                {
                    dbVersion.DbVersion = version;
                    dbVersion.BranchVersion = Definitions.MODULE_BRANCH_VERSION_NUMBER;
                    versionProvider.UpdateBO(dbVersion);
                }

                // Without Complete, disposing the scope rolls the version write back.
                scope.Complete();
            }

            return dbVersion;
        }

        /// <summary>
        /// Imports the localization resources of the Foundation.Data.Sbo and Logex.Data
        /// assemblies (embedded resources whose name holds ".Localizations." and ends with
        /// ".xml").
        /// </summary>
        public static void AddUpdateLocalizations(TordeniaDbConnection conn, ProgressMessageDelegate progressMessageDelegate)
        {
            // One provider serves every resource of both assemblies.
            var provider = new TordeniaLocalizationKeyProvider(conn);

            // Foundation resources come first, from the names read once into
            // m_foundationResourceNames, and the Logex names follow and are read again on each
            // call.
            foreach (var resource in m_foundationResourceNames.Select(name => new { Assembly = s_foundationDataSboAssembly, Name = name })
                .Concat(LogexDataSboAssembly.GetManifestResourceNames().Select(name => new { Assembly = LogexDataSboAssembly, Name = name })))
            {
                // Both tests ignore case. "A.Localizations.nl.xml" and "A.localizations.NL.XML"
                // both match, while "A.Localization.nl.xml" does not.
                if (resource.Name.IndexOf(".Localizations.", StringComparison.OrdinalIgnoreCase) >= 0 &&
                    resource.Name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                {
                    progressMessageDelegate?.Invoke("Updating localizations from " + resource.Name);
                    // The lambda checks the delegate on each message, so a null
                    // progressMessageDelegate turns every progress report into a no-op.
                    provider.AddUpdateLocalizations(resource.Assembly, resource.Name, msg => progressMessageDelegate?.Invoke(msg));
                }
            }
        }

        #endregion

        #region Initial data

        /// <summary>
        /// The base data every other step relies on: quality and inventory locking statuses,
        /// application types, configuration, interfacing and the valid values of the general
        /// parameters.
        /// </summary>
        private void AddPrologCode()
        {
            // This list is used only to build the transition targets of each status.
            string[] qualityStatuses =
            {
                TordeniaQualityStatusCodes.RELEASED_CODE,
                TordeniaQualityStatusCodes.QUARANTINE_CODE,
                TordeniaQualityStatusCodes.REJECTED_CODE,
                TordeniaQualityStatusCodes.RETURNED_CODE,
                TordeniaQualityStatusCodes.BLOCKED_CODE,
                TordeniaQualityStatusCodes.SHIPPING_UNDER_QUARANTINE_CODE
            };
            // A transition points at its target status (foreign key on TORDENIA_QSTT): every status is
            // added first, without transitions, and the transitions in a second pass.
            foreach (bool withTransitions in new[] { false, true })
            {
                // In the first pass otherStatuses returns null. In the second it returns the five
                // other codes, so for RELEASED_CODE that is quarantine, rejected, returned,
                // blocked and shipping under quarantine.
                Func<string, string[]> otherStatuses = code => withTransitions ? qualityStatuses.Where(c => c != code).ToArray() : null;

                // Released and Shipping under quarantine use the overload with explicit flags, and
                // the other statuses use the shorter overload.
                AddUpdateQualityStatus(TordeniaQualityStatusCodes.RELEASED_CODE, "Released", true, true, true, true, false, otherStatuses(TordeniaQualityStatusCodes.RELEASED_CODE));
                AddUpdateQualityStatus(TordeniaQualityStatusCodes.QUARANTINE_CODE, "Quarantine", false, otherStatuses(TordeniaQualityStatusCodes.QUARANTINE_CODE));
                AddUpdateQualityStatus(TordeniaQualityStatusCodes.REJECTED_CODE, "Rejected", false, otherStatuses(TordeniaQualityStatusCodes.REJECTED_CODE));
                AddUpdateQualityStatus(TordeniaQualityStatusCodes.RETURNED_CODE, "Returned", false, otherStatuses(TordeniaQualityStatusCodes.RETURNED_CODE));
                AddUpdateQualityStatus(TordeniaQualityStatusCodes.BLOCKED_CODE, "Blocked", false, otherStatuses(TordeniaQualityStatusCodes.BLOCKED_CODE));
                AddUpdateQualityStatus(TordeniaQualityStatusCodes.SHIPPING_UNDER_QUARANTINE_CODE, "Shipping under quarantine", false, false, false, false, true, otherStatuses(TordeniaQualityStatusCodes.SHIPPING_UNDER_QUARANTINE_CODE));
            }

            AddUpdateInventoryLockStatus(TordeniaInventoryLockingStatusCodes.FREE_CODE, "Free");
            AddUpdateInventoryLockStatus(TordeniaInventoryLockingStatusCodes.RESERVED_CODE, "Reserved");
            AddUpdateInventoryLockStatus(TordeniaInventoryLockingStatusCodes.LOCKED_CODE, "Locked");

            // Application types are stored by fixed code, so a rerun finds the same rows.
            AddUpdateApplicationType("SBOGUIAP", "SBO GUI add-on");
            AddUpdateApplicationType("SLIM_SCR", "SlimScreen client");

            // These three run after the statuses and application types above.
            AddTORDENIAConfig();
            AddUpdateInterfacing();
            AddParameterValidValues();
        }

        /// <summary>
        /// Registers every extension type, extension, property and parameter of the product.
        /// isNewDb is passed to the steps that take over settings of an existing database.
        /// </summary>
        private void AddUpdateAllExtensions(bool isNewDb)
        {
            // The verbatim string holds a literal tab character, which indents the message like
            // the "\t" of other messages.
            ConsoleWriteLine(@"	Adding extensions...");
            // isNew reaches only four of these steps: the pick list proposal generator, the sales
            // delivery note generator, the put-away generator and the batch number reception.
            AddPickListProposalGenerator(isNewDb);
            AddSalesDeliveryNoteGenerator(isNewDb);
            AddInventoryController();
            AddOpenSalesOrderController();
            AddPickListController();
            AddReceiveFromWHSController();
            AddPickingForProductionController();
            AddProductionController();
            AddProofOfDeliveryController();
            AddPackingController();
            AddMoveController();
            AddMinimumCustomerStockLevelController();
            AddPutAwayGenerator(isNewDb);
            AddPutAwayProductionGenerator();
            AddPutAwayReceiveFromWarehouseGenerator();
            AddConsumptionAlgorithm();
            AddAdditionalExpenses();
            AddOSEParameterSet();
            AddArchivingController();
            AddBatchNumberProduction();
            AddBatchNumberReception(isNewDb);
            AddIncomingPayment();
            AddWarehouseAutomationController();
            AddFormatBatchNumberSalesReturn();
            AddThreePLInvoiceController();
            AddThreePLInvoiceItemTypes();
            AddPicklistRobot();
            AddTrackAndTrace();
            AddSamples();
            AddBestBeforeDate();
            AddShowRoomClient();
            AddCycleCountController();
            AddPurchaseDeliveryGenerator();
            AddQualityStatusReceptionController();
            AddSerialNumberController();
            AddReplenishment();
            AddContainerMgmtController();
            AddFreightChargesController();
            AddReleaseController();
            AddSalesDeliveryCreationController();
            AddDocumentSeriesController();
            AddBarCodeController();
            AddCreateDeliveryController();
            AddSalesReturnGenerator();
            AddBestBeforeDateReceptionGenerator();
            AddRouteController();
            AddStockAllocationController();
            AddPicklistProposalManagerController();
            AddLocationController();
            AddChecksController();
            AddConsumeProductionController();
            AddOpenDocumentScreenController();
            AddInvoiceController();
        }

        /// <summary>
        /// One GS1 application identifier row per identifier the GS1 parser knows.
        /// </summary>
        private void AddUpdateApplicationIdentifiers()
        {
            // Enum.GetValues yields each defined identifier. The code is the identifier's string
            // from GS1Helper, and the name is the enum member's name.
            foreach (GS1ApplicationIdentifier ai in Enum.GetValues(typeof(GS1ApplicationIdentifier)))
            {
                AddUpdateUserDefinedObjectData(new TordeniaApplicationIdentifier { Code = GS1Helper.GetStringFromAI(ai), Name = ai.ToString() });
            }
        }

        private void AddContainerShippingStatus()
        {
            // Fixed codes, so a rerun goes through AddUpdateUserDefinedObjectData for the same
            // three rows.
            AddUpdateUserDefinedObjectData(new TordeniaContainerShippingStatus { Code = "OPEN", Name = "Open" });
            AddUpdateUserDefinedObjectData(new TordeniaContainerShippingStatus { Code = "SHIPPED", Name = "Shipped" });
            AddUpdateUserDefinedObjectData(new TordeniaContainerShippingStatus { Code = "ARRIVED", Name = "Arrived" });
        }

        /// <summary>
        /// Adds the link of the user survey when one is configured (appSetting "SurveyUrl").
        /// </summary>
        private void CreateSurveyEntry()
        {
            // The value is read from the running process's application configuration, and a
            // missing or empty setting skips the entry.
            string url = ConfigurationManager.AppSettings["SurveyUrl"];
            if (!string.IsNullOrEmpty(url))
            {
                new TordeniaUserFeedbackLinkProvider(Connection).AddLink(url);
            }
        }

        /// <summary>
        /// Imports rows of a user defined object from an embedded CSV file of this assembly
        /// (first line: column names).
        /// </summary>
        private void ImportUserDefinedObjectData<T>(string fileName) where T : new()
        {
            // fileName is appended to the Scripts.DataManipulations prefix, so "Foo.csv" becomes
            // "<assembly name>.Scripts.DataManipulations.Foo.csv".
            string resourceName = Definitions.LOCATION_DATA_MANIPULATION_SCRIPTS + fileName;
            if (!IsScriptAvailable(LogexDataSboAssembly, resourceName))
            {
                return;
            }

            // Splitting on both "\r\n" and "\n" handles either line ending, and RemoveEmptyEntries
            // drops blank lines, including a trailing one.
            string[] lines = ResourceHelper.ReadResourceContentAsString(LogexDataSboAssembly, resourceName)
                .Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (T bo in SboBusinessObjectHelper.ReadFromCSV<T>(lines, true))
            {
                AddUpdateUserDefinedObjectData(bo);
            }
        }

        #endregion

        #region Extensions

        /// <summary>
        /// Gets the object of the code, or a new one with that code; fill sets its values (told whether
        /// it is new), then the object is added or updated.
        /// </summary>
        private static void AddUpdateByCode<T>(TordeniaUserTableMasterDataProvider<T> provider, string code, Action<T, bool> fill)
            where T : TordeniaUserTableMasterData, new()
        {
            // A null result means no row with this code exists yet.
            T bo = provider.GetBO(code);
            try
            {
                bool isNew = bo == null;
                if (isNew)
                {
                    bo = provider.GetNewBO();
                    bo.Code = code;
                }

                // fill runs before the add or update, so it can set a field only on creation, as
                // AddUpdateProperty does.
                fill(bo, isNew);

                if (isNew)
                    provider.AddBO(bo);
                else
                    provider.UpdateBO(bo);
            }
            finally
            {
                // The object is disposed in every case, also when fill, AddBO or UpdateBO throws.
                bo?.Dispose();
            }
        }

        public void AddUpdateExtensionType(string code, string name, Type interfaceType)
        {
            // The interface is stored by type and assembly name, which the private overload reads
            // back with Type.GetType.
            AddUpdateByCode(new TordeniaExtensionTypeProvider(Connection), code, (bo, isNew) =>
            {
                bo.Name = name;
                bo.InterfaceType = ReflectionHelper.GetTypeAndAssemblyName(interfaceType);
            });
        }

        private void AddUpdateExtensionType(TordeniaExtensionType extensionType)
        {
            if (extensionType != null)
            {
                // Type.GetType with throwOnError true throws when the stored interface cannot be
                // loaded, rather than storing a null type.
                AddUpdateExtensionType(extensionType.Code, extensionType.Name, Type.GetType(extensionType.InterfaceType, true));
            }
        }

        public void AddUpdateExtension(string code, string name, Type type, string extensionTypeCode)
        {
            AddUpdateByCode(new TordeniaExtensionProvider(Connection), code, (bo, isNew) =>
            {
                bo.Name = name;
                bo.ExtensionTypeCode = extensionTypeCode;
                bo.Type = ReflectionHelper.GetTypeAndAssemblyName(type);
            });
        }

        private void AddUpdateExtension(TordeniaExtension extension)
        {
            if (extension != null)
            {
                // As with extension types, the stored type must be loadable here, or Type.GetType
                // throws.
                AddUpdateExtension(extension.Code, extension.Name, Type.GetType(extension.Type, true), extension.ExtensionTypeCode);
            }
        }

        public void AddUpdateProperty(string code, string name, string extensionTypeCode)
        {
            // With a null default, a new property gets no extension and an existing one keeps its
            // own.
            AddUpdateProperty(code, name, extensionTypeCode, null);
        }

        /// <summary>
        /// The default extension is set only when the property is created, so a rerun keeps the
        /// extension the user chose.
        /// </summary>
        public void AddUpdateProperty(string code, string name, string extensionTypeCode, string defaultNewExtensionCode)
        {
            AddUpdateByCode(new TordeniaPropertyProvider(Connection), code, (bo, isNew) =>
            {
                bo.Name = name;
                bo.ExtensionTypeCode = extensionTypeCode;
                if (isNew && !string.IsNullOrEmpty(defaultNewExtensionCode))
                    bo.ExtensionCode = defaultNewExtensionCode;
            });
        }

        private void AddUpdateProperty(TordeniaProperty property)
        {
            if (property != null)
            {
                AddUpdateProperty(property.Code, property.Name, property.ExtensionTypeCode, property.ExtensionCode);
            }
        }

        /// <summary>
        /// The parameter code is also its general parameter code.
        /// </summary>
        public void AddUpdateExtensionParameter(string code, string name, string extensionCode, string convertorCode, string defaultValue, string grouping)
        {
            // The sequence defaults to 0 in this overload and the next one.
            AddUpdateExtensionParameter(code, name, extensionCode, convertorCode, defaultValue, code, 0, grouping);
        }

        public void AddUpdateExtensionParameter(string code, string name, string extensionCode, string convertorCode, string defaultValue, string generalParameterCode, string grouping)
        {
            AddUpdateExtensionParameter(code, name, extensionCode, convertorCode, defaultValue, generalParameterCode, 0, grouping);
        }

        /// <summary>
        /// Every field except the code is overwritten on update.
        /// </summary>
        public void AddUpdateExtensionParameter(string code, string name, string extensionCode, string convertorCode, string defaultValue, string generalParameterCode, int sequence, string grouping)
        {
            AddUpdateByCode(new TordeniaExtensionParameterProvider(Connection), code, (bo, isNew) =>
            {
                bo.Name = name;
                bo.ExtensionCode = extensionCode;
                bo.ConvertorCode = convertorCode;
                bo.GeneralParameterCode = generalParameterCode;
                bo.DefaultValue = defaultValue;
                bo.Sequence = sequence;
                bo.Grouping = grouping;
            });
        }

        private void AddUpdateExtensionParameter(string code, string name, string extensionCode, TordeniaParameterType convertor, string defaultValue, string grouping)
        {
            // The convertor code stored is the enum member's name, as produced by ToString.
            AddUpdateExtensionParameter(code, name, extensionCode, convertor.ToString(), defaultValue, grouping);
        }

        private void AddUpdateExtensionParameter(string code, string name, string extensionCode, TordeniaParameterType convertor, string defaultValue, string generalParameterCode, string grouping)
        {
            AddUpdateExtensionParameter(code, name, extensionCode, convertor.ToString(), defaultValue, generalParameterCode, grouping);
        }

        private void AddUpdateExtensionParameter(string code, string name, string extensionCode, TordeniaParameterType convertor, string defaultValue, string generalParameterCode, int sequence, string grouping)
        {
            AddUpdateExtensionParameter(code, name, extensionCode, convertor.ToString(), defaultValue, generalParameterCode, sequence, grouping);
        }

        private void AddUpdateExtensionParameters(IEnumerable<TordeniaExtensionParameter> extensionParameters)
        {
            // A null list is treated as empty.
            foreach (var p in extensionParameters ?? Enumerable.Empty<TordeniaExtensionParameter>())
            {
                AddUpdateExtensionParameter(p.Code, p.Name, p.ExtensionCode, p.ConvertorCode, p.DefaultValue, p.GeneralParameterCode, p.Sequence, p.Grouping);
            }
        }

        /// <summary>
        /// Looked up by parameter code and value; only the description changes on update.
        /// </summary>
        public void AddUpdateParameterValidValue(string parameterCode, string parameterValidValue, string parameterValidValueDescription)
        {
            var provider = new TordeniaParameterValidValuesProvider(Connection);
            TordeniaParameterValidValues bo = null;

            try
            {
                bool isNew = false;
                // The pair of parameter code and value identifies the row, so one parameter can
                // hold many valid values.
                bo = provider.GetParameterValidValue(parameterCode, parameterValidValue);

                if (bo == null)
                {
                    isNew = true;
                    bo = provider.GetNewBO();
                    bo.ParameterCode = parameterCode;
                    bo.ParameterValidValue = parameterValidValue;
                }

                bo.ParameterValidValueDescription = parameterValidValueDescription;

                if (isNew)
                    provider.AddBO(bo);
                else
                    provider.UpdateBO(bo);
            }
            finally
            {
                bo?.Dispose();
            }
        }

        private void AddUpdateParameterValidValues(IEnumerable<TordeniaParameterValidValues> parameterValidValues)
        {
            foreach (var v in parameterValidValues ?? Enumerable.Empty<TordeniaParameterValidValues>())
            {
                AddUpdateParameterValidValue(v.ParameterCode, v.ParameterValidValue, v.ParameterValidValueDescription);
            }
        }

        /// <summary>
        /// The add-on's user query category and the user queries its forms look up by name: the move and
        /// perform move forms' formatted search on the storage locations ("TORDENIA: Active locations"), the
        /// audit trail search's on its user (TORDENIA_USER), the route template form's on its code
        /// ("TORDENIA_ROUTE_TEMPLATES") and the inventory report selection's on its locations, inactive
        /// ones too (TORDENIA_LOCATIONS).
        /// </summary>
        private void AddUserQueries()
        {
            // The category and all four user queries are written in one transaction, which rolls
            // back as a whole if any of them throws.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                var categoryProvider = new SboUserQueryCategoryProvider(SboConnection);
                int categoryCode;
                // The category is looked up by name. A company that already has it reuses its
                // code, and otherwise the category is created.
                using (SboUserQueryCategory category = categoryProvider.GetUserQueryCategoryByName(TordeniaUserQueryCategoryName.TORDENIA_ADDON))
                {
                    if (category != null)
                    {
                        categoryCode = category.Code;
                    }
                    else
                    {
                        using (SboUserQueryCategory newCategory = categoryProvider.GetNewBO())
                        {
                            newCategory.Name = TordeniaUserQueryCategoryName.TORDENIA_ADDON;
                            // AddBO returns the new category's key, which Convert.ToInt32 turns
                            // into the code the user queries refer to.
                            categoryCode = Convert.ToInt32(categoryProvider.AddBO(newCategory));
                        }
                    }
                }

                AddUpdateUserQuery(TordeniaUserQueryName.ACTIVE_LOCATIONS, categoryCode, SboCommands.GetQuerySelectLocation(true));
                AddUpdateUserQuery(TordeniaUserQueryName.USERS, categoryCode, SboCommands.GetQuerySelectUsers());
                AddUpdateUserQuery(TordeniaUserQueryName.ROUTE_TEMPLATES, categoryCode, SboCommands.GetQuerySelectRouteTemplates());
                AddUpdateUserQuery(TordeniaUserQueryName.LOCATIONS, categoryCode, SboCommands.GetQuerySelectLocation(false));
                scope.Complete();
            }
        }

        /// <summary>
        /// The element types of the organisation structure, one per kind of element the structure's
        /// providers make (TordeniaOseBaseProvider takes an element's type from its business object
        /// type), with the structure editor's designer where Logex.Gui has one and its icon. A kind
        /// the company already has a type for keeps it.
        /// </summary>
        private void AddOseTypes()
        {
            // The designer's class name is appended to this prefix, and ", Fensanix.Sbo.Logex.Gui"
            // is added in the loop as the assembly name.
            const string designers = "Fensanix.Sbo.Logex.Gui.Designers.";
            const string icon = "Fensanix.Sbo.Logex.Gui.Icons.OseRootIcon, Fensanix.Sbo.Logex.Gui";
            var types = new[]
            {
                new { Code = "COMPANY", Name = "Company", Type = typeof(TordeniaOseCompany), Designer = "OseCompanyDesigner" },
                new { Code = "WHS", Name = "Warehouse", Type = typeof(TordeniaOseWarehouse), Designer = "OseWarehouseDesigner" },
                new { Code = "ZONE", Name = "Zone", Type = typeof(TordeniaOseZone), Designer = "OseZoneDesigner" },
                new { Code = "BIN", Name = "Bin", Type = typeof(TordeniaOseBin), Designer = (string)null },
                new { Code = "DOCK", Name = "Dock", Type = typeof(TordeniaOseDock), Designer = "OseDockDesigner" },
                new { Code = "MOVLOC", Name = "Movable location", Type = typeof(TordeniaOseMovableLocation), Designer = "OseMovableLocationDesigner" },
                new { Code = "PRODLINE", Name = "Production line", Type = typeof(TordeniaOseProductionLine), Designer = "OseProductionLineDesigner" },
                new { Code = "PACKLINE", Name = "Packing line", Type = typeof(TordeniaOsePackingLine), Designer = "OsePackingLineDesigner" },
                new { Code = "WEIGHRM", Name = "Weighing room", Type = typeof(TordeniaOseWeighingRoom), Designer = "OseWeighingRoomDesigner" },
                new { Code = "SCALE", Name = "Scale", Type = typeof(TordeniaOseScale), Designer = "OseScaleDesigner" },
                new { Code = "PRINTER", Name = "Printer", Type = typeof(TordeniaOsePrinter), Designer = (string)null },
                new { Code = "THINCL", Name = "Thin client", Type = typeof(TordeniaOseThinClient), Designer = (string)null },
                new { Code = "SILOTANK", Name = "Silo tank", Type = typeof(TordeniaOseSiloTank), Designer = (string)null },
                new { Code = "AUTOSTOR", Name = "Automated storage", Type = typeof(TordeniaOseAutomatedStorage), Designer = (string)null },
                new { Code = "WHSAUTO", Name = "Warehouse automation", Type = typeof(TordeniaOseWarehouseAutomation), Designer = (string)null },
            };

            // All new types are added in one transaction.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                var provider = new TordeniaOseTypeProvider(Connection);
                foreach (var type in types)
                {
                    // A kind already mapped to a type is skipped entirely, so its name, designer
                    // and icon are not updated on a rerun.
                    if (provider.GetCodeForBOType(type.Type) != null)
                    {
                        continue;
                    }

                    using (TordeniaOseType bo = provider.GetNewBO())
                    {
                        bo.Code = type.Code;
                        bo.Name = type.Name;
                        // Stored as "Namespace.Type, AssemblyName", with the simple assembly name
                        // only.
                        bo.BusinessObjectType = type.Type.FullName + ", " + type.Type.Assembly.GetName().Name;
                        // A kind without a designer stores null rather than a type name.
                        bo.DesignerType = type.Designer == null ? null : designers + type.Designer + ", Fensanix.Sbo.Logex.Gui";
                        bo.IconType = icon;
                        provider.AddBO(bo);
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Binds user query userQueryId as formatted search to an item (and column, "-1" when none)
        /// of a form type. With refreshFieldId the search runs again when that field changes.
        /// </summary>
        public void AddUpdateFormattedSearch(string formType, string itemId, string columnId, int userQueryId, string refreshFieldId = null, bool forceRefresh = false)
        {
            var provider = new SboFormattedSearchProvider(SboConnection);
            // A null or empty columnId becomes "-1", the column value used for an item that is not
            // a column.
            string column = string.IsNullOrEmpty(columnId) ? "-1" : columnId;

            using (SboFormattedSearch existing = provider.GetFormattedSearchIndex(formType, itemId, column))
            using (SboFormattedSearch bo = existing ?? provider.GetNewBO())
            {
                // Form, item and column are set only on a new object, because an existing one was
                // found by exactly these values.
                if (existing == null)
                {
                    bo.FormType = formType;
                    bo.ItemID = itemId;
                    bo.ColumnID = column;
                }

                bo.ActionType = SboFormattedSearchAction.Query;
                bo.UserQueryID = userQueryId;
                // Refresh follows refreshFieldId. Without it, FieldID, ByField and ForceRefresh
                // are left as they were.
                bo.Refresh = !string.IsNullOrEmpty(refreshFieldId);
                if (bo.Refresh)
                {
                    bo.FieldID = refreshFieldId;
                    bo.ByField = true;
                    bo.ForceRefresh = forceRefresh;
                }

                if (existing == null)
                    provider.AddBO(bo);
                else
                    provider.UpdateBO(bo, false, false);
            }
        }

        #endregion

        #region Scripts

        /// <summary>
        /// A script that is not embedded in this build is reported and skipped.
        /// </summary>
        private bool IsScriptAvailable(Assembly assembly, string resourceName)
        {
            // A script that is embedded returns true without logging anything.
            if (ResourceHelper.IsResourceExists(assembly, resourceName))
            {
                return true;
            }

            // The missing script is reported in the log and to the ConsoleWriteLine handlers, and
            // the caller then skips it.
            s_log.WarnFormat("Script '{0}' is not embedded in '{1}', skipped", resourceName, assembly.GetName().Name);
            ConsoleWriteLine("\tScript '{0}' not found, skipped", resourceName);
            return false;
        }

        /// <summary>
        /// Keeps the "--&lt;?DB:HANA ... --?&gt;" or "--&lt;?DB:MSSQL ... --?&gt;" blocks that match
        /// the server type, drops the others and fills in the HANA schema.
        /// </summary>
        public string PreprocessSqlScript(string query)
        {
            // Uses the provider's own Connection to tell the server type.
            return PreprocessSqlScript(query, Connection);
        }

        private static string PreprocessSqlScript(string query, TordeniaDbConnection conn)
        {
            string dbType;

            if (conn.ConnectionStringObject.ServerType == SboServerType.HANA)
            {
                dbType = "HANA";
                // The placeholder is replaced only on HANA, so an MSSQL script that contains
                // "{DB-SCHEMA}" keeps the text as it is. The schema name is put in double quotes,
                // so MYSCHEMA becomes "MYSCHEMA".
                query = query.Replace("{DB-SCHEMA}", "\"" + conn.ConnectionStringObject.CompanyDBSchema.SchemaName + "\"");
            }
            else
            {
                dbType = "MSSQL";
            }

            const string startToken = "--<?DB:";
            const string endToken = "--?>";
            // All token searches are ordinal, so the markers must match exactly, including case.
            int p = query.IndexOf(startToken, StringComparison.Ordinal);
            while (p >= 0)
            {
                int p2 = query.IndexOf(endToken, p, StringComparison.Ordinal);
                if (p2 < 0)
                {
                    // A block with no closing marker stops processing, and the rest of the script
                    // stays as it is, start marker included.
                    break;
                }

                // The server type is compared with the characters right after "--<?DB:". On HANA,
                // "SELECT 1--<?DB:HANA FROM DUMMY--?>" becomes "SELECT 1 FROM DUMMY", and on MSSQL
                // it becomes "SELECT 1".
                if (string.CompareOrdinal(query, p + startToken.Length, dbType, 0, dbType.Length) == 0)
                {
                    // Only the markers are cut out: the text before the block, the block's content
                    // after the server type, and the text after "--?>".
                    query = query.Substring(0, p) +
                            query.Substring(p + startToken.Length + dbType.Length, p2 - p - startToken.Length - dbType.Length) +
                            query.Substring(p2 + endToken.Length);
                    // p2 moves back by the characters removed, so the next search starts no later
                    // than the end of the kept text and finds any block that follows.
                    p2 -= startToken.Length + dbType.Length + endToken.Length;
                }
                else
                {
                    // A block for another server is removed with its content, and the search
                    // resumes where the block began.
                    query = query.Substring(0, p) + query.Substring(p2 + endToken.Length);
                    p2 = p;
                }

                p = query.IndexOf(startToken, p2, StringComparison.Ordinal);
            }

            return query;
        }

        private void CreateUpdateView(string viewName, Assembly assembly, TordeniaDbConnection conn)
        {
            // The resource name is derived from the view name, so view V_X is read from
            // Scripts.Views.V_X.sql of the given assembly.
            CreateUpdateView(viewName, assembly, Definitions.LOCATION_VIEW_SCRIPTS + viewName + ".sql", conn);
        }

        private void CreateUpdateView(string viewName, Assembly assembly, string resourceName, TordeniaDbConnection conn)
        {
            if (IsScriptAvailable(assembly, resourceName))
            {
                CreateUpdateView(viewName, ResourceHelper.ReadResourceContentAsString(assembly, resourceName), conn);
            }
        }

        private void CreateUpdateView(string viewName, string sqlScript, TordeniaDbConnection conn)
        {
            // The script is preprocessed for the server type before DbTool receives it.
            conn.DbTool.CreateUpdateView(viewName, PreprocessSqlScript(sqlScript, conn));
        }

        private void CreateUpdateFunction(string functionName, Assembly assembly, TordeniaDbConnection conn)
        {
            // Functions are read from the same Scripts.StoredProcedures folder as procedures.
            string resourceName = Definitions.LOCATION_SP_SCRIPTS + functionName + ".sql";
            if (IsScriptAvailable(assembly, resourceName))
            {
                conn.DbTool.CreateUpdateFunction(functionName, PreprocessSqlScript(ResourceHelper.ReadResourceContentAsString(assembly, resourceName), conn));
            }
        }

        private void CreateUpdateStoredProc(string procedureName, Assembly assembly, TordeniaDbConnection conn, bool onlyCreate)
        {
            string resourceName = Definitions.LOCATION_SP_SCRIPTS + procedureName + ".sql";
            if (IsScriptAvailable(assembly, resourceName))
            {
                conn.DbTool.CreateUpdateStoredProc(procedureName, PreprocessSqlScript(ResourceHelper.ReadResourceContentAsString(assembly, resourceName), conn), onlyCreate);
            }
        }

        /// <summary>
        /// A procedure of Scripts.StoredProcedures that fills a temporary table for the statement after its
        /// CALL, after the table (Scripts.Tables, a global temporary table) where it is missing.
        /// </summary>
        private void CreateUpdateInTmpProcedure(string procedureName, string tableName, TordeniaDbConnection conn)
        {
            // The table is created before the procedure that fills it.
            CreateTmpTable(tableName, conn);
            CreateUpdateStoredProc(procedureName, LogexDataSboAssembly, conn, false);
        }

        /// <summary>
        /// A global temporary table of Scripts.Tables, where it is missing.
        /// </summary>
        private void CreateTmpTable(string tableName, TordeniaDbConnection conn)
        {
            string resourceName = Definitions.LOCATION_TABLE_SCRIPTS + tableName + ".sql";
            bool tableExists;
            // Any row returned by the table info query counts as an existing table. The reader is
            // closed before the create command runs on the same connection.
            using (DbDataReader reader = conn.CreateCommand(conn.DbTool.GetQueryFactory().GetTableInfo(tableName)).ExecuteReader())
            {
                tableExists = reader.Read();
            }
            if (!tableExists && IsScriptAvailable(LogexDataSboAssembly, resourceName))
            {
                // The whole script runs as one command.
                conn.CreateCommand(PreprocessSqlScript(ResourceHelper.ReadResourceContentAsString(LogexDataSboAssembly, resourceName), conn)).ExecuteNonQuery();
            }
        }

        private void CreateUpdateUserType(string typeName, string definition, TordeniaDbConnection conn)
        {
            conn.DbTool.CreateUpdateType(typeName, definition);
        }

        /// <summary>
        /// The product's temporary tables (the Temp* tables of TordeniaTables), and the work tables the free stock
        /// fills on HANA before its combined query (SboCommands.GetFreeStockPreQueries_HANA), inventory and locked
        /// quantities per grouping level.
        /// </summary>
        private void CreateTempTablesForHANA(TordeniaDbConnectionDirect dbConn)
        {
            // The Ordinal prefix test selects the classes in TordeniaTables whose names start with
            // "TordeniaTemp", at present TordeniaTempInventoryLockingTable and
            // TordeniaTempAllowedItriKeyTable. A new table with that prefix is included without
            // changes here.
            foreach (Type tableDefType in TordeniaTables.Where(t => t.Name.StartsWith("TordeniaTemp", StringComparison.Ordinal)))
            {
                dbConn.DbTool.CreateUpdateTableNotInTransaction(tableDefType);
            }
            // Two kinds times four levels gives eight tables, from
            // TMP_TN_GetFreeStockInventoryDetail to TMP_TN_GetFreeStockLockedItem.
            foreach (string kind in new[] { "Inventory", "Locked" })
            {
                foreach (string level in new[] { "Detail", "LUID", "Batch", "Item" })
                {
                    CreateTmpTable("TMP_TN_GetFreeStock" + kind + level, dbConn);
                }
            }
        }

        /// <summary>
        /// The product's transaction notification procedure; the ERP's own
        /// SBO_SP_TransactionNotification is only replaced when the run asks for it.
        /// </summary>
        private void AddUpdateFunctionsAndProcedures(TordeniaDbConnectionDirect dbConn)
        {
            // The procedure names come from DbTool, so each server type supplies its own name.
            CreateUpdateStoredProc(dbConn.DbTool.TORDENIA_SP_TransactionNotification, LogexDataSboAssembly, dbConn, false);

            // A run without parameters, or with the flag off, leaves the ERP's procedure as it is.
            if (m_parameters != null && m_parameters.ForceToInstallTransactionNotification)
            {
                CreateUpdateStoredProc(dbConn.DbTool.SBO_SP_TransactionNotification, LogexDataSboAssembly, dbConn, false);
            }
        }

        /// <summary>
        /// Runs one embedded data fix script (Scripts.DataManipulations) on Connection.
        /// </summary>
        private void RunDataManipulationSqlScript(string fileName)
        {
            string resourceName = Definitions.LOCATION_DATA_MANIPULATION_SCRIPTS + fileName;
            if (IsScriptAvailable(LogexDataSboAssembly, resourceName))
            {
                ConsoleWriteLine("\tRunning {0}...", fileName);
                // The script runs on Connection as a single command, within whatever transaction
                // Connection is enlisted in at the time.
                Connection.CreateCommand(PreprocessSqlScript(ResourceHelper.ReadResourceContentAsString(LogexDataSboAssembly, resourceName), Connection)).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// On HANA the table is turned into a row table (rowStore) or a column table; other
        /// servers have one table type only.
        /// </summary>
        private void AlterTableType(string tableName, bool rowStore)
        {
            if (Connection.ConnectionStringObject.ServerType == SboServerType.HANA)
            {
                // The table name is put in double quotes, so ("X", true) runs ALTER TABLE "X" ROW.
                Connection.CreateCommand("ALTER TABLE \"" + tableName + "\" " + (rowStore ? "ROW" : "COLUMN")).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Adds or updates a workflow script from its embedded source (Scripts.WorkflowScripts of
        /// the entry assembly) or a file of that name, and compiles it. A workflow of that name
        /// that is not a script is left alone.
        /// </summary>
        private void AddUpdateWorkflowScript(string executionType, string name, string sourceFileName, TordeniaDbConnectionDirect conn)
        {
            string sourceCode;
            Assembly entryAssembly = Assembly.GetEntryAssembly();
            // The embedded source in the entry assembly is tried first, and only then a file at
            // sourceFileName, where a relative path resolves against the process's current
            // directory.
            if (entryAssembly != null && ResourceHelper.IsResourceExists(entryAssembly, Definitions.LOCATION_WORKFLOW_SCRIPTS + sourceFileName))
                sourceCode = ResourceHelper.ReadResourceContentAsString(entryAssembly, Definitions.LOCATION_WORKFLOW_SCRIPTS + sourceFileName);
            else if (File.Exists(sourceFileName))
                sourceCode = File.ReadAllText(sourceFileName);
            else
            {
                // Neither source exists. The call is used only for its warning and console
                // message, with the entry assembly, or this one when there is none.
                IsScriptAvailable(entryAssembly ?? LogexDataSboAssembly, sourceFileName);
                return;
            }

            // The name is looked up across all workflows, whatever their kind.
            TordeniaWorkflow existingWorkflow = new TordeniaWorkflowProvider(conn).GetWorkflowByName(name);
            var provider = new TordeniaWorkflowScriptProvider(conn);
            TordeniaWorkflowScript wf = null;

            if (existingWorkflow == null)
            {
                wf = provider.GetNewBO();
                wf.Name = name;
                // A new script workflow is added first, without source, and the source is set and
                // compiled below.
                provider.AddBO(wf);
            }
            else if (existingWorkflow.ObjType == "TORDENIA_WFSC")
            {
                // The script row is loaded by the workflow's internal key.
                wf = provider.GetBO(existingWorkflow.InternalKey);
            }

            if (wf != null)
            {
                // The execution type and the source are written again on every run, so a rerun
                // replaces the stored script with the current one and compiles it anew.
                wf.ExecutionType = executionType;
                provider.UpdateSourceFromCodeAndCompile(wf, sourceCode, conn, true);
            }
        }

        #endregion
    }
}
