/*
 * Runs an SAP Business One UI add-on: the constructor connects to the UI API and, through the
 * client's login context, to the DI API, subscribes to the client's events and sets the static GI
 * instance. Each event is wrapped in event args and passed first to the SboForm wrappers listed
 * under the SAP form's unique ID in OpenSboForms, then to the registered plugins, with Cancel
 * results OR-ed into the bubbleEvent answer. Form classes and menu actions are registered by form
 * type or menu UID. They are created or run from menu and form-load events, gated by a license
 * client, a daily fallback code and user permissions. Two timers watch that the client window
 * still exists and shut the process down, with escalating force, when it is gone. .NET forms are
 * shown on their own STA threads or embedded in SBO container forms, depending on a delegate.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Globalization;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Licensing;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.SboGui.Globalization;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.Sbo;
using SAPbobsCOM;
using SAPbouiCOM;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Application = SAPbouiCOM.Application;
using Company = SAPbobsCOM.Company;
using Form = SAPbouiCOM.Form;
using SboAttributeHelper = Fensanix.Foundation.SboGui.Utilities.SboAttributeHelper;
using MessageBox = Fensanix.Foundation.WinGui.Sbo.MessageBox;
using WinGuiForm = Fensanix.Foundation.WinGui.Sbo.Form;

namespace Fensanix.Foundation.SboGui
{
	public abstract partial class SboAddOn : IShowFormProvider, IDisposable
	{
        /// <summary>
        /// Points at the most recently constructed add-on; the constructor sets it only after
        /// connection, localization and the form helper are ready, so a constructor that throws
        /// leaves it unset or at an earlier instance.
        /// </summary>
        public static SboAddOn GI;

        #region Definitions

        /// <summary>
        /// Holds the fixed values for the connection and liveness checks; the check interval is
        /// used as milliseconds by both timers, while the timeout is added as seconds to the safe
        /// time in Initialize.
        /// </summary>
        private static class Definitions
        {
            public const string DEVELOPERS_CONNECTION_STRING = "0030002C0030002C00530041005000420044005F00440061007400650076002C0050004C006F006D0056004900490056";
            public const string EXTENSION = ".srf";

            /// <summary>
            /// Both timers use this period: the liveness timer fires every 30 s once enabled, and
            /// the watchdog fires first after 30 s and then every 30 s.
            /// </summary>
            public const int SAP_ISALIVE_CHECK_INTERVAL = 30000;
            /// <summary>
            /// Used with AddSeconds, so the client gets a 100 s grace period after start-up before
            /// a missing window can trigger a shutdown.
            /// </summary>
            public const int SAP_ISALIVE_TIMEOUT = 100;
        }

        #endregion
        ////////////////////////

        #region Static

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
        ////////////////////////

        [CLSCompliant(false)]
        protected Application m_application;

        /// <summary>
        /// Counts calls to TryToShutdown; each further call escalates, from a normal exit, to
        /// disposing thread objects, to killing the process.
        /// </summary>
        private int m_shutdownTriesCount;

        #region PUBLIC

        #region License

        /// <summary>
        /// Null until EnableLicensing runs and again after DisableLicensing; TestLicense treats a
        /// null client as unlicensed and falls back to the daily code.
        /// </summary>
        public TordeniaLicenseServerClient LicenseClient { get; private set; }

        /// <summary>
        /// Three-state license status: 0 while nothing is known (set by the constructor and
        /// EnableLicensing), 1 once a license was received, and -1 after the main license failed
        /// with no retries left.
        /// </summary>
        public int LicenseStatus { get; private set; }

        /// <summary>
        /// When false, every UI event handler returns at once with bubbleEvent false, so those
        /// events are not passed on for standard processing rather than merely ignored; the
        /// application event handler only returns.
        /// </summary>
        public bool EnabledEvents = true;

        /// <summary>
        /// The one license type whose failure moves LicenseStatus to -1; failures of the other
        /// types leave the status alone.
        /// </summary>
        private const string m_mainLicenseType = "AddOnUser";

        private IList<string> m_mainLicenseTypeAsList = new List<string>() { m_mainLicenseType };

        /// <summary>
        /// The full list handed to the license client's Start in EnableLicensing; TestLicense can
        /// still be asked about any type name.
        /// </summary>
        private readonly IList<string> m_allLicenseTypes = new List<string>() { m_mainLicenseType, "Mod_3PL", "Mod_EDI", "Mod_TNT" };

        /// <summary>
        /// Compared with the code IsLicenseValid derives from the local date; while it matches,
        /// license checks pass even without a license client.
        /// </summary>
        public string LicenseCode { get; set; }

		/// <summary>
		/// Lets the add-on run without a license server when LicenseCode equals a code derived from
		/// the local date, so the expected code changes at midnight and is the same for every user
		/// on a given day.
		/// </summary>
		public bool IsLicenseValid()
		{
            // The date as a yyyyMMdd number is increased by 3 and multiplied by 97, a fixed suffix
            // is appended, the MD5 hash helper is applied, and the result is padded with '1' to
            // four characters, cut to the first four and upper-cased; a null LicenseCode never
            // matches.
            bool success = (this.LicenseCode == CryptographyHelper.GetMd5Hash((((Convert.ToInt64(DateTime.Now.ToString("yyyyMMdd"))) + 3) * 97).ToString() + "RANDOM").PadRight(4, '1').Substring(0, 4).ToUpper());

			return success;
        }

        #endregion
        ////////////////////////

        #region Forms
        private readonly IDictionary<WinGuiForm, SboForm> m_sboFormForWinForm = new TordeniaDictionary<WinGuiForm, SboForm>();
        /// <summary>
        /// Kept together with the container map above by RegisterNewEmbeddedDotNETForm and cleared
        /// per form by UnregisterNewEmbeddedDotNETForm; this one holds the SBO form that is the
        /// parent of an embedded .NET form.
        /// </summary>
        private readonly IDictionary<WinGuiForm, SboForm> m_parentSboFormForWinForm = new TordeniaDictionary<WinGuiForm, SboForm>();
        /// <summary>
        /// Holds the parent .NET form of an embedded form; on unregister that parent is re-enabled
        /// before the entry is removed.
        /// </summary>
        private readonly IDictionary<WinGuiForm, WinGuiForm> m_parentWinFormForWinForm = new TordeniaDictionary<WinGuiForm, WinGuiForm>();

        /// <summary>
        /// Keyed by SAP form type: the last LogicOnly wrapper created on a FORM_LOAD of that type,
        /// so a later form whose type is '-' plus that type can be bound to it.
        /// </summary>
        private readonly IDictionary<string, SboForm> m_lastLoadedFormByType = new TordeniaDictionary<string, SboForm>();
        /// <summary>
        /// Keyed by the unique ID of such a '-'-prefixed form: the wrapper it was bound to, so its
        /// FORM_UNLOAD can clear the binding.
        /// </summary>
        private readonly IDictionary<string, SboForm> m_udfBindings = new TordeniaDictionary<string, SboForm>();

        #endregion

        #endregion
        ////////////////////////

        [CLSCompliant(false)]
		public SboAddOn(string addOnName, bool useLocalization,
                        string addonIdentifier, Application application,
                        Company company) : base()
		{
            // Any failure while connecting or localizing is logged, licensing is shut down and the
            // exception is rethrown, so GI is never set to a half-built instance.
            try
            {
                this.AddOnName = addOnName;
                AddOnIdentifier = addonIdentifier;
                this.m_application = application;
                InternalSboCompanyObject = company;
                //licence client
                LicenseClient = null;
                LicenseStatus = 0;
                // Initialize connects to the UI and DI APIs and creates the form lists and timers;
                // the localizer below needs the connection set up there.
                Initialize();

                // Without a connection, or with localization off, ScreenLocalizer stays null; the
                // methods below check for null and fall back to default texts.
                if (this.Connected && useLocalization)
                {
                    // The resource store reads three resource groups through the shared connection
                    // manager, which ConnectToSbo has just given the DI company.
                    ScreenLocalizer = new SboLocalizer(new TordeniaResourceStore(new[] { "SBOGUIAP", "ERROR", "GENERAL" }, TordeniaDbConnectionMgr.GI, this.Language));
                    try
                    {
                        // A failure to set the culture is only logged, so the add-on still starts
                        // with the store's own default.
                        ScreenLocalizer.ResourceStore.DefaultCulture = this.Language;
                    }
                    catch (Exception ex)
                    {
                        s_log.Error(ex);
                    }
                    
                }
                // FormHelper receives the localizer even when it is null.
                FormHelper = new FormHelper(true, this.ScreenLocalizer);

                SBOShutdownReceived = false;
                SboAddOn.GI = this;
                SboFormHelper.SetGUICulture(this);
            }
            catch (Exception ex)
            {
                // Logging is wrapped so a logging failure cannot replace the original exception,
                // which the bare throw rethrows with its stack trace.
                try
                {
                    s_log.Error(ex);
                }
                catch { }

                this.DisableLicensing();

                throw;
            }
		}

        /// <summary>
        /// Watchdog on a thread-pool timer: its first tick enables the liveness timer and stamps
        /// m_lastSAPCheckTime, and each later tick checks that the liveness timer ran within the
        /// last 150 s. Example: if the last liveness tick was 160 s ago, OnCheckSAPCheckFailed
        /// runs; at 140 s nothing happens.
        /// </summary>
        private void m_timCheckSAPCheck_Tick(Object state)
        {
            // With the check turned off in configuration the liveness timer is disabled on each
            // tick; the watchdog itself keeps ticking, so turning the setting back on re-enables
            // the liveness timer on its next tick.
            if (!ConfigMgr.GI.DontCheckSAPUIConnection)
            {
                if (!m_timSAPCheck.Enabled)
                {
                    // Stamping the time before enabling gives the liveness timer a full 150 s
                    // before the first stale check can fire.
                    m_lastSAPCheckTime = DateTime.Now;
                    m_timSAPCheck.Enabled = true;
                    s_log.Debug($"m_timSAPCheck has been enabled");
                    return;
                }

                const int intervalMilliseconds = 150000;
                bool tooLongFromLastTick = (DateTime.Now - m_lastSAPCheckTime).TotalMilliseconds > intervalMilliseconds;
                if (tooLongFromLastTick)
                {
                    OnCheckSAPCheckFailed();
                }
            }
            else
            {
                m_timSAPCheck.Enabled = false;
                s_log.Debug($"m_timSAPCheck has been disabled");
                return;
            }
        }

        /// <summary>
        /// Overridable reaction to a stalled liveness timer; the base class logs and starts the
        /// escalating shutdown.
        /// </summary>
        protected virtual void OnCheckSAPCheckFailed()
        {
            s_log.Error("Last SAPCheck too long ago, exiting...");
            this.TryToShutdown();
        }

        /// <summary>
        /// Closes and drops the client; a second call finds null and does nothing, which the
        /// constructor's error path relies on since the client may not exist yet.
        /// </summary>
        public void DisableLicensing()
        {
            if (this.LicenseClient != null)
            {
                this.LicenseClient.Close();
                this.LicenseClient = null;
            }
        }

		/// <summary>
		/// Starts a new license client after resetting the status to 0, so the next received or
		/// failed event sets it again; the caller passes only a host name, since a fixed port is
		/// appended here.
		/// </summary>
		public void EnableLicensing(string licenseServer)
		{
            LicenseStatus = 0;

            LicenseClient = new TordeniaLicenseServerClient();
            // Appends the client's fixed port; when the resulting address does not form a valid
            // URI, the catch below treats it as a server name that already had a port and falls
            // back.
            LicenseClient.LicenseServerAddress = licenseServer + ":9997";
            try
            {
                Uri parseURI = new Uri(LicenseClient.LicenseServerUri);
            }
            catch
            {
                // The fallback address carries no port suffix, unlike the normal path.
                LicenseClient.LicenseServerAddress = "localhost";
                ShowMessageBox("Warning: Fensanix license server contains a port number, which is not allowed."
                               + Environment.NewLine
                               + "Using localhost instead of " + licenseServer
                               , MessageBoxButtons.OK);
            }
            // Handlers are attached before Start so results raised while starting reach them.
            LicenseClient.OnLicenseReceived += m_licenseClient_LicenseReceived;
            LicenseClient.OnLicenseFailed += m_licenseClient_LicenseFailed;
            // Requests every type in m_allLicenseTypes for the current DI user.
            LicenseClient.Start(m_allLicenseTypes, SboConnection.SboUserName);
		}

        /// <summary>
        /// Reacts only when the main license type has no retries left and the status is not already
        /// -1, so the failure is reported once per failure streak; TestLicense then shows the error
        /// on the status bar unless the daily code is valid, and never throws here.
        /// </summary>
        private void m_licenseClient_LicenseFailed(object sender, Licensing.TordeniaLicenseServerClient.LicenseFailedEventArgs e)
        {
            if (e.LicenseType == m_mainLicenseType
                && e.RetriesLeft < 1
                && LicenseStatus >= 0)
            {
                this.LicenseStatus = -1;
                this.TestLicense(m_mainLicenseType, false, true);
            }
        }

        /// <summary>
        /// Moves the status to 1 from 0 or -1 and shows the success message; further receipts while
        /// already at 1 stay silent.
        /// </summary>
        private void m_licenseClient_LicenseReceived(object sender, EventArgs e)
        {
            if (this.LicenseStatus <= 0)
            {
                this.LicenseStatus = 1;
                this.SetStatusBarMessageLocalized("Fensanix.Foundation.Licensing.AddOnLicenseAssigned", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Success);
            }
        }

        /// <summary>
        /// True when a client window for the company name and database recorded in Initialize can
        /// be found; any exception counts as not running, after logging.
        /// </summary>
        private bool IsSBORunning
        {
            get
            {
                try
                {
                    return SboDotNetContainerHelper.FindSBOClientWindow(m_companyName, m_databaseName) != IntPtr.Zero;
                }
                catch (Exception e)
                {
                    s_log.Error("Exception when checking SAP Business One existence", e);
                }
                return false;
            }
        }

        /// <summary>
        /// Liveness check on a System.Timers timer, every 30 s once the watchdog enabled it. It
        /// stamps m_lastSAPCheckTime for the watchdog, and each detection of the client window
        /// pushes the safe time 100 s ahead. Example: found at 0 s, then gone; the ticks at 30, 60
        /// and 90 s are still before the safe time, and the tick at 120 s shuts down.
        /// </summary>
        private void m_timSAPCheck_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (!ConfigMgr.GI.DontCheckSAPUIConnection)
            {
                m_lastSAPCheckTime = DateTime.Now;
                try
                {
                    if (this.IsSBORunning)
                    {
                        m_sapCheckSafeTime = DateTime.Now.AddSeconds(100);
                        return;
                    }

                    // timeout SAP
                    if (DateTime.Now > m_sapCheckSafeTime)
                    {
                        s_log.Warn("SAP Business One can't be found, shutting down...");
                        this.TryToShutdown();
                    }
                }

                catch(Exception ex)
                {
                    // An exception during the check is treated as a missing client and shuts down
                    // at once, without waiting for the safe time.
                    s_log.Error("Exception when checking SAP Business One existence, shutting down...", ex);
                    this.TryToShutdown();
                }
            }
        }

        /// <summary>
        /// Escalates with each call: the first call only asks the WinForms application to exit, the
        /// second also disposes the process's thread objects before exiting, and from the third
        /// call on the process is killed. Example: count 0 gives Exit and count 1; count 1 gives
        /// dispose, Exit and count 2; count 2 gives Kill.
        /// </summary>
        private void TryToShutdown()
        {
            s_log.Debug($"{nameof(m_shutdownTriesCount)} : {m_shutdownTriesCount}");
            if (m_shutdownTriesCount > 1)
            {
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }

            if (m_shutdownTriesCount > 0)
            {
                try
                {
                    // Failures while disposing thread objects are ignored so that Application.Exit
                    // still runs.
                    foreach (System.Diagnostics.ProcessThread thread in System.Diagnostics.Process.GetCurrentProcess().Threads)
                    {
                        thread.Dispose();
                    }
                }catch { }
            }
            m_shutdownTriesCount++;

            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Connects to the client and the database on the first call and creates the form, plugin
        /// and registration lists and the timers that check the client is still running; a later
        /// call (after a language change) keeps what is already there.
        /// </summary>
        private void Initialize()
        {
            // ConnectToSbo subscribes the UI event handlers, so it must run only once; the
            // Connected check keeps a later call from a language change from subscribing them a
            // second time.
            if (!this.Connected)
            {
                this.ConnectToSbo();
            }

            // OpenSboForms doubles as the marker that the lists and timers exist; they are created
            // together here and not replaced by later calls.
            if (this.OpenSboForms == null)
            {
                this.OpenSboForms = new TordeniaDictionary<string, List<SboForm>>();
                this.m_openDotNetForms = new TordeniaDictionary<Guid, WinGuiForm>();
                this.m_deferredFormDisposalList = new CollectionWithDispose<SboForm>();
                this.AddOnPlugins = new List<ISboAddOnPlugin>();
                this.RegisteredForms = new SortedList<string, List<FormRegistration>>();
                this.RegisteredMenuEventActions = new SortedList<string, MenuEventActionRegistration>();

                // Company name and database are recorded once, because IsSBORunning looks the
                // client window up by them on every liveness tick.
                m_companyName = this.SboConnection.Company.CompanyName;
                m_databaseName = this.SboConnection.Company.CompanyDB;

                m_sapCheckSafeTime = DateTime.Now.AddSeconds(Definitions.SAP_ISALIVE_TIMEOUT);
                // A System.Timers timer built with only an interval starts disabled; the
                // watchdog's first tick enables it.
                m_timSAPCheck = new System.Timers.Timer(Definitions.SAP_ISALIVE_CHECK_INTERVAL);
                m_timSAPCheck.Elapsed += m_timSAPCheck_Tick;
                // The watchdog starts after one interval and then repeats at the same interval,
                // with no state object.
                m_timCheckSAPCheck = new System.Threading.Timer(m_timCheckSAPCheck_Tick, null, Definitions.SAP_ISALIVE_CHECK_INTERVAL, Definitions.SAP_ISALIVE_CHECK_INTERVAL);
            }
        }

		/// <summary>
		/// Order matters: the UI application must exist before its events are attached, and the
		/// connection manager needs the DI company before SboConnection can be opened. Connected is
		/// set only after all of this succeeded, so a failure leaves it false.
		/// </summary>
		public void ConnectToSbo()
		{
			this.ConnectToUIAPI();
			m_application.ItemEvent += m_application_ItemEvent;
			m_application.MenuEvent += m_application_MenuEvent;
			m_application.AppEvent += m_application_AppEvent;
			m_application.RightClickEvent += m_application_RightClickEvent;
			m_application.PrintEvent += m_application_PrintEvent;
			m_application.FormDataEvent += m_application_FormDataEvent;
			m_application.ProgressBarEvent += m_application_ProgressBarEvent;
            // connect to DIAPI
			TordeniaDbConnectionMgr.GI.SetConnectionSource(this.GetConnectedDICompany());
			this.SboConnection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection();
			this.Connected = true;

            s_log.InfoFormat("The AddOn '{0}' is connected to DIAPI and UIAPI", this.AddOnName);
		}
		
		/// <summary>
		/// Builds a DI API company that logs on with the running client's session rather than a
		/// user name and password: a context cookie from the new company is passed to the UI
		/// company, whose returned login context is given back to the DI company before Connect.
		/// </summary>
		private Company GetConnectedDICompany()
		{
			var dicompany = new CompanyClass();
			var context = dicompany.GetContextCookie();
			var login = InternalSboApplicationObject.Company.GetConnectionContext(context);
			dicompany.SetSboLoginContext(login);

            // set language
            if (dicompany.language == BoSuppLangs.ln_Null)
            {
                // Only a company with no language set gets the client's language, cast straight
                // into the DI language enum; a failure while setting it is logged and the language
                // stays unset.
                try
                {
                    dicompany.language = (BoSuppLangs)InternalSboApplicationObject.Language;
                }
                catch (Exception ex)
                {
                    string msg = $"Cannot convert from {Enum.GetName(typeof(BoLanguages), InternalSboApplicationObject.Language)} to BoSuppLanguage";
                    s_log.Error(msg, ex);
                }
            }

            int lErrCode;
            string sErrDesc;
            // A non-zero result from Connect is a failure; the DI API's last error code and text
            // form the message, e.g. code 5 with text 'x' gives '5 - x'.
            if (dicompany.Connect() != 0)
            {
                dicompany.GetLastError(out lErrCode, out sErrDesc);
                throw new Exception(lErrCode + " - " + sErrDesc);
            }
            

            return dicompany;
		}

		/// <summary>
		/// Uses the application passed to the constructor when there is one; otherwise connects
		/// through the GUI API with the first command-line argument as the connection string.
		/// </summary>
		private void ConnectToUIAPI()
		{
            try
            {
                s_log.Debug("Method ConnectToUIAPI called");

                if (this.m_application != null)
                {
                    s_log.Info("SAPbouiCOM.Application supplied by AddOnloader");
                    return;
                }

                var sboGuiApi = new SboGuiApi();
                sboGuiApi.AddonIdentifier = this.AddOnIdentifier;

                // GetValue(1) throws when the process was started without arguments; that
                // exception is caught below and turned into a connection error.
                object cmdArguments = Environment.GetCommandLineArgs().GetValue(1);
                var connectionString = Convert.ToString(cmdArguments, CultureInfo.InvariantCulture);

                sboGuiApi.Connect(connectionString);

                m_application = sboGuiApi.GetApplication();

                s_log.InfoFormat("AddOn with name '{0}' is connected to UIAPI.", this.AddOnName);
            }
            catch (Exception e)
            {
                s_log.Error("Error connecting to UIAPI.", e);
                // Any failure is rethrown as the library's own exception type carrying the
                // original message.
                throw new FensanixException(FensanixErrors.ErrorConnectingToUIAPI(s_log, e.Message));
            }
		}

        /// <summary>
        /// Assigned only in the constructor; null when not connected or when localization is off.
        /// </summary>
        public SboLocalizer ScreenLocalizer { get; }

		public string UserName
        {
            get { return InternalSboCompanyObject.UserName; }
        }

		public string AddOnIdentifier { get; }

		/// <summary>
		/// Recomputed from the client's current language on each read, so it follows a language
		/// change without being reset.
		/// </summary>
		public CultureInfo Language
        {
            get { return SboLanguageHelper.GetCultureInfo(m_application.Language); }
        }

        public FormHelper FormHelper { get; }

		/// <summary>
		/// Keyed by SAP form unique ID; a list because several wrapper classes can attach to one
		/// SAP form. Entries are added by AddForm, GetSboFormByUID and FORM_LOAD handling, and
		/// removed on FORM_UNLOAD.
		/// </summary>
		protected internal TordeniaDictionary<string, List<SboForm>> OpenSboForms { get; private set; }

        protected internal TordeniaDictionary<Guid, WinGuiForm> OpenDotNetForms
        {
            get { return m_openDotNetForms; }
        }

        /// <summary>
        /// Keyed by each .NET form's UniqueID; filled on the forms' own threads in
        /// ShowDotNetFormInternal and emptied by their FormClosed handler.
        /// </summary>
        private TordeniaDictionary<Guid, WinGuiForm> m_openDotNetForms;

        /// <summary>
        /// Nesting depth of OnItemEvent; wrappers unloaded during nested events are disposed only
        /// when it drops back to zero.
        /// </summary>
        private int m_deferredFormDisposalEntryCount;
        /// <summary>
        /// Wrappers whose SAP form unloaded, waiting to be disposed once no item event is in
        /// progress.
        /// </summary>
        private CollectionWithDispose<SboForm> m_deferredFormDisposalList;
        /// <summary>
        /// Set when the list above gained entries, so the outermost OnItemEvent knows it must
        /// dispose them.
        /// </summary>
        private bool m_deferredFormDisposalRequired;

        /// <summary>
        /// Liveness timer; each tick stamps m_lastSAPCheckTime.
        /// </summary>
        private System.Timers.Timer m_timSAPCheck;
        /// <summary>
        /// Watchdog that enables the liveness timer and checks m_lastSAPCheckTime.
        /// </summary>
        private System.Threading.Timer m_timCheckSAPCheck;
        /// <summary>
        /// Moment after which a missing client window causes a shutdown.
        /// </summary>
        private DateTime m_sapCheckSafeTime;
        /// <summary>
        /// Time of the last liveness tick, or of its enabling, read by the watchdog.
        /// </summary>
        private DateTime m_lastSAPCheckTime;

        /// <summary>
        /// Recorded in Initialize for the window lookup in IsSBORunning.
        /// </summary>
        private string m_companyName;
        private string m_databaseName;


        /// <summary>
        /// Plugins receive each event after the add-on's own wrappers, in the order they were
        /// added.
        /// </summary>
        [CLSCompliant(false)]
        protected internal List<ISboAddOnPlugin> AddOnPlugins { get; private set; }

        /// <summary>
        /// Keyed by SAP form type from the form class's attribute; each list holds at most one
        /// registration per class, because FormRegistration equality compares only the class.
        /// </summary>
        protected internal SortedList<string, List<FormRegistration>> RegisteredForms { get; private set; }

        /// <summary>
        /// Keyed by menu UID; OnMenuEvent looks up only UIDs with its fixed prefix, and only before
        /// the action.
        /// </summary>
        protected internal SortedList<string, MenuEventActionRegistration> RegisteredMenuEventActions { get; private set; }

        [CLSCompliant(false)]
        public Application InternalSboApplicationObject => m_application;

        /// <summary>
        /// Builds a new wrapper around the same application and localizer on every read.
        /// </summary>
        public SboApplication Host => new SboApplication(m_application, this.ScreenLocalizer);

        //system
        [CLSCompliant(false)]
        protected internal Company InternalSboCompanyObject { get; }

        public SboConnection SboConnection { get; private set; }

        /// <summary>
        /// The company's administration settings (currency, separators, decimals), read once.
        /// </summary>
        public SboCompanyAdminInfo CompanyAdminInfo => new SboCompanyProvider(SboConnection).GetAdminInfo();

        /// <summary>
        /// Opens a connection of the given kind from the connection manager: a direct one for a
        /// TordeniaDbConnectionDirect type (with the DI API connection beside it where
        /// useSecondarySboConnection is set), else one through the DI API. The caller disposes it.
        /// </summary>
        public TordeniaDbConnection GetOpenDbConnection(Type connectionType, bool useSecondarySboConnection = false)
        {
            if (typeof(TordeniaDbConnectionDirect).IsAssignableFrom(connectionType))
            {
                return TordeniaDbConnectionMgr.GI.GetOpenDirectConnection(useSecondarySboConnection);
            }

            return TordeniaDbConnectionMgr.GI.GetOpenSboConnection();
        }

        /// <summary>
        /// Set at the end of ConnectToSbo; status bar messages and message boxes reach the client
        /// only while it is true.
        /// </summary>
        public bool Connected { get; private set; }

        /// <summary>
        /// Set when the client's shut-down event arrives, before the exit starts.
        /// </summary>
        public bool SBOShutdownReceived { get; protected set; }

        public string AddOnName { get; }

        [CLSCompliant(false)]
        public void AddPlugin(ISboAddOnPlugin plugin)
        {
            // No duplicate check: adding the same plugin twice makes it receive each event twice.
            this.AddOnPlugins.Add(plugin);
        }

        [CLSCompliant(false)]
        public void RemovePlugin(ISboAddOnPlugin plugin)
        {
            this.AddOnPlugins.Remove(plugin);
        }

        /// <summary>
        /// Creates or updates a user permission entry by ID: an existing one is loaded and
        /// overwritten, otherwise a new one is built; the given form type is linked only if not
        /// already linked, compared ordinally so case matters.
        /// </summary>
        public void AddUpdateUserPermission(string permissionID, string name, string formID, SboUserPermissionOptions option = SboUserPermissionOptions.FullReadNone, string parentUserPermission = null, bool isItem = false)
        {
            SboUserPermissionTreeProvider provider = new SboUserPermissionTreeProvider(SboConnection);

            SboUserPermissionTree userPermission = null;
            try
            {
                bool isNewBO = false;
                userPermission = provider.GetBO(permissionID);
                if (userPermission == null)
                {
                    isNewBO = true;
                    userPermission = provider.GetNewBO();
                }

                userPermission.PermissionID = permissionID;
                userPermission.Name = name;
                userPermission.Options = option;
                userPermission.ParentID = parentUserPermission;
                userPermission.IsItem = isItem;

                // A null or empty formID leaves the permission's form links unchanged.
                if (!string.IsNullOrEmpty(formID))
                {
                    bool wasFormFound = false;
                    foreach (SboUserPermissionForm permForm in userPermission.UserPermissionForms)
                    {
                        if (string.CompareOrdinal(permForm.FormType,formID) == 0)
                        {
                            wasFormFound = true;
                            break;
                        }
                    }

                    if (!wasFormFound)
                    {
                        // The provider returns a new form link for this permission, which only
                        // needs its form type set before the save below.
                        var userPerm = provider.GetNewAddedUserPermissionForm(userPermission);
                        userPerm.FormType = formID;
                    }
                }

                // New entries are added and existing ones updated; both paths save everything set
                // above.
                if (isNewBO)
                {
                    provider.AddBO(userPermission);
                }
                else
                {
                    provider.UpdateBO(userPermission, false, false);
                }
            }
            finally
            {
                // The business object is disposed whether the save worked or threw;
                // null-conditional because GetBO or GetNewBO may throw before it is assigned.
                userPermission?.Dispose();
            }
        }

        /// <summary>
        /// Records or overwrites the mappings for an embedded .NET form. A null parent argument
        /// skips that map, so an earlier parent entry for the same form stays in place.
        /// </summary>
        public void RegisterNewEmbeddedDotNETForm(WinGuiForm winForm, SboForm sboForm, SboForm parentSboForm, WinGuiForm parentWinForm)
        {
            if (!m_sboFormForWinForm.ContainsKey(winForm))
            {
                m_sboFormForWinForm.Add(winForm, sboForm);
            }
            else
                m_sboFormForWinForm[winForm] = sboForm;

            if (parentSboForm != null)
            {
                if (!m_parentSboFormForWinForm.ContainsKey(winForm))
                {
                    m_parentSboFormForWinForm.Add(winForm, parentSboForm);
                }
                else
                    m_parentSboFormForWinForm[winForm] = parentSboForm;
            }

            if (parentWinForm != null)
            {
                if (!m_parentWinFormForWinForm.ContainsKey(winForm))
                {
                    m_parentWinFormForWinForm.Add(winForm, parentWinForm);
                }
                else
                    m_parentWinFormForWinForm[winForm] = parentWinForm;
            }
        }

        /// <summary>
        /// Returns the wrapper registered as the form's container, taken from the container map and
        /// not the parent map, or null when the form is not registered.
        /// </summary>
        public SboForm GetEmbeddedDotNETFormSboParent(WinGuiForm winForm)
        {
            if (!m_sboFormForWinForm.ContainsKey(winForm))
                return null;

            return m_sboFormForWinForm[winForm];
        }

        /// <summary>
        /// Re-enables the parent .NET form before dropping the mappings, since the parent entry is
        /// needed to find it; each map is cleared on its own, so partial registrations are handled.
        /// </summary>
        public void UnregisterNewEmbeddedDotNETForm(WinGuiForm winForm)
        {
            if (m_parentWinFormForWinForm.ContainsKey(winForm))
            {
                m_parentWinFormForWinForm[winForm].SetFormEnabled(true);    
            }

            if (m_sboFormForWinForm.ContainsKey(winForm))
            {
                m_sboFormForWinForm.Remove(winForm);
            }
            if (m_parentSboFormForWinForm.ContainsKey(winForm))
            {
                m_parentSboFormForWinForm.Remove(winForm);
            }
            if (m_parentWinFormForWinForm.ContainsKey(winForm))
            {
                m_parentWinFormForWinForm.Remove(winForm);
            }
        }

        /// <summary>
        /// Finds the .NET form by scanning the container map; if several forms map to the same
        /// wrapper, the last one found is unregistered, and with no match null is passed on.
        /// </summary>
        public void UnregisterNewEmbeddedDotNETForm(SboForm sboForm)
        {
            WinGuiForm winForm = null;
            foreach (var keyValuePair in m_sboFormForWinForm)
            {
                if (keyValuePair.Value == sboForm)
                    winForm = keyValuePair.Key;
            }

            UnregisterNewEmbeddedDotNETForm(winForm);
        }

        /// <summary>
        /// Creates a .NET form by reflection. args[0] must be the Type; if args[1] is an object
        /// array it becomes the constructor arguments and later items are ignored, otherwise
        /// args[1..] are used. Example: (typeof(F), "a", 5) and (typeof(F), new object[] { "a", 5
        /// }) both call F("a", 5); (typeof(F)) alone calls F().
        /// </summary>
        public WinGuiForm CreateDotNetForm(params object[] args)
        {
			Type winGuiFormType = args[0] as Type;

			if (winGuiFormType == null)
                throw new FensanixException(Fensanix.Foundation.FensanixErrors.ObjectHasUnexpectedType(s_log, "args[0]", args[0].GetType()));

            object[] initializerArgs = null;
            if (args.Length > 1)
            {
                if (args[1] is object[])
                    initializerArgs = args[1] as object[];
                else
                {
                    initializerArgs = new object[args.Length - 1];
                    for (int i = 1; i < args.Length; i++)
                        initializerArgs[i - 1] = args[i];
                }
            }

            object instance = initializerArgs != null ? Activator.CreateInstance(winGuiFormType, initializerArgs) : Activator.CreateInstance(winGuiFormType);
            // A WinGuiForm is returned as built, a user control is wrapped in a standard form by
            // CreateForm, and any other result throws.
            if (instance is WinGuiForm)
                return (WinGuiForm)instance;
            else if (instance is Controls.BaseUserControl)
                return this.CreateForm((Controls.BaseUserControl) instance);
            else
                throw new FensanixException(Fensanix.Foundation.FensanixErrors.ObjectHasUnexpectedType(s_log, "args[0]", instance.GetType()));
        }

        /// <summary>
        /// Runs the batch action XML in the client and returns its result XML; xml is passed by
        /// reference as the API requires, and changes to it are not returned.
        /// </summary>
        public string LoadBatchActions(string xml)
        {
            m_application.LoadBatchActions(ref xml);

            return  m_application.GetLastBatchResults();
        }

        /// <summary>
        /// Wraps the right-click info, runs OnRightClickEvent and answers bubbleEvent as the
        /// negation of Cancel; errors go to the status bar and also stop the event.
        /// </summary>
        private void m_application_RightClickEvent(ref ContextMenuInfo eventInfo, out bool bubbleEvent)
        {
            if (this.EnabledEvents == false)
            {
                bubbleEvent = false;
                return;
            }
            #region try/catch

            try
            {
                s_log.Debug("A right click event has been caught");

                SboRightClickEventArgs args = new SboRightClickEventArgs(eventInfo);
                this.OnRightClickEvent(args);
                bubbleEvent = !args.Cancel;
            }
            catch (Exception e)
            {
                s_log.Error("Error when catching a right click event.", e);
                this.SetStatusBarMessageLocalized("Sbo.AddOn.Error.MenuEvent", "Error when catching a menu event. Error: '{0}'", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, e.Message);
                bubbleEvent = false;
            }

            #endregion
        }
        
        /// <summary>
        /// Wrappers of the clicked form receive the event as ItemEventArgs and their return values
        /// are not folded into Cancel here; plugins run afterwards.
        /// </summary>
        protected virtual void OnRightClickEvent(SboRightClickEventArgs e)
        {
            if (this.OpenSboForms.ContainsKey(e.FormUID))
            {
                ItemEventArgs args = new ItemEventArgs(e);

                foreach (SboForm currentForm in OpenSboForms[e.FormUID])
                {
                    currentForm.GenerateFormEvents(args);
                }          
            }

            foreach (ISboAddOnPlugin plugin in this.AddOnPlugins)
            {
                // Each plugin may set Cancel but cannot clear an earlier cancel, because the value
                // from before the call is OR-ed back in. Example: true before, plugin sets false,
                // result true.
                var previousState = e.Cancel;
                plugin.OnRightClick(e);
                e.Cancel |= previousState;
            }
        }

        /// <summary>
        /// Runs OnMenuEvent; a thrown library exception carrying an error object shows that error's
        /// localized text, any other exception a generic message, and both stop the event.
        /// </summary>
        private void m_application_MenuEvent(ref MenuEvent pVal, out bool bubbleEvent)
        {
            if (this.EnabledEvents == false)
            {
                bubbleEvent = false;
                return;
            }
            #region try/catch

            try
            {
                s_log.Debug("A menu event has been caught");

                MenuEventArgs args = new MenuEventArgs(pVal.BeforeAction, pVal.InnerEvent, pVal.MenuUID, pVal);
                this.OnMenuEvent(args);
                bubbleEvent = !args.Cancel;
            }
            catch (Exception e)
            {
                s_log.Error("Error while handling a menu event.", e);
                if (e is FensanixException && ((FensanixException)e).Error != null)
                    this.SetStatusBarErrorMessageLocalized(((FensanixException)e).Error);
                else
                    this.SetStatusBarMessageLocalized("Sbo.AddOn.Error.MenuEvent", "Error while handling a menu event. Error: '{0}'", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, e.Message);
                bubbleEvent = false;
            }

            #endregion
        }

        /// <summary>
        /// Lets every plugin save feedback data first, so this happens before a shut-down or
        /// company change ends the process, then dispatches by event type; other types are only
        /// logged.
        /// </summary>
        private void m_application_AppEvent(BoAppEventTypes eventType)
        {
            if (this.EnabledEvents == false)
            {
                return;
            }
            #region try/catch

            try
            {
                s_log.DebugFormat("An application event has been caught of type '{0}'", eventType);

                foreach (ISboAddOnPlugin plugin in this.AddOnPlugins)
                    plugin.SaveFeedbackDataToDatabase();

                AppEventArgs args = new AppEventArgs((AppEventTypes)eventType);

                switch (args.EventType)
                {
                    case AppEventTypes.ShutDown:
                        this.OnShutDown(this, EventArgs.Empty);
                        break;
                    case AppEventTypes.CompanyChanged:
                        this.OnCompanyChanged(this, EventArgs.Empty);
                        break;
                    case AppEventTypes.LanguageChanged:
                        this.OnLanguageChanged(this, EventArgs.Empty);
                        break;
                    case AppEventTypes.ServerTerminition:
						this.OnServerTermination(this, EventArgs.Empty);
						break;
                }

                // Both user name values in SboHelper are reset to null after every application
                // event, whatever its type.
                SboHelper.SboUsername = null;
                SboHelper.SboUsernameWithoutSingleSignOn = null;
            }
            catch (Exception e)
            {
                s_log.Error("Error while processing an application event.", e);
                this.SetStatusBarMessageLocalized("Sbo.AddOn.Error.AppEvent", "Error while processing an application event. Error: '{0}'", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, e.Message);
            }

            #endregion
        }

        /// <summary>
        /// Wraps form UID and event in ApplicationItemEventArgs and runs OnItemEvent, which does
        /// its own debug logging per event.
        /// </summary>
        private void m_application_ItemEvent(string formUID, ref ItemEvent pVal, out bool bubbleEvent)
        {
            if (this.EnabledEvents == false)
            {
                bubbleEvent = false;
                return;
            }
            #region try/catch

            try
            {
                ApplicationItemEventArgs args = new ApplicationItemEventArgs(formUID, pVal);
                this.OnItemEvent(args);
                bubbleEvent = !(args.Cancel);
            }
            catch (Exception e)
            {
                s_log.Error("Error when processing an item event.", e);
                this.SetStatusBarMessageLocalized("Sbo.AddOn.Error.ItemEvent", "Error when processsing an item event. Error: '{0}'", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, e.Message);
                bubbleEvent = false;
            }

            #endregion
        }

		/// <summary>
		/// Copies the print info into event args and runs OnPrintEvent, which is empty in the base
		/// class, so the event is stopped only when an override sets Cancel or throws.
		/// </summary>
		private void m_application_PrintEvent(ref PrintEventInfo eventInfo, out bool bubbleEvent)
		{
			if (this.EnabledEvents == false)
			{
				bubbleEvent = false;
				return;
			}

			#region try/catch

			try
			{
				s_log.Debug("A print event event has been caught");

                PrintEventArgs args = new PrintEventArgs(eventInfo);
				this.OnPrintEvent(args);
				bubbleEvent = !args.Cancel;
			}
			catch (Exception e)
			{
				s_log.Error("Error when processing a form data event.", e);
				this.SetStatusBarMessageLocalized("Sbo.AddOn.Error.FormDataEvent", "Error when processsing a form data event. Error: '{0}'", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, e.Message);
				bubbleEvent = false;
			}

			#endregion
		}

        /// <summary>
        /// Wraps the business object info, keeping the live info object available to handlers, then
        /// runs OnFormDataEvent.
        /// </summary>
        private void m_application_FormDataEvent(ref SAPbouiCOM.BusinessObjectInfo businessObjectInfo, out bool bubbleEvent)
        {
            if (this.EnabledEvents == false)
            {
                bubbleEvent = false;
                return;
            }
            #region try/catch

            try
            {
                FormDataEventArgs args = new FormDataEventArgs(businessObjectInfo);
                this.OnFormDataEvent(args);
                bubbleEvent = !args.Cancel;
            }
            catch (Exception e)
            {
                s_log.Error("Error when processing a form data event.", e);
                this.SetStatusBarMessageLocalized("Sbo.AddOn.Error.FormDataEvent", "Error when processsing a form data event. Error: '{0}'", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, e.Message);
                bubbleEvent = false;
            }

            #endregion
        }

        /// <summary>
        /// OnProgressBarEvent's result becomes bubbleEvent directly: true lets the progress bar
        /// action go on.
        /// </summary>
        private void m_application_ProgressBarEvent(ref ProgressBarEvent pVal, out bool bubbleEvent)
        {
            if (this.EnabledEvents == false)
            {
                bubbleEvent = false;
                return;
            }
            #region try/catch

            try
            {
                s_log.Debug("A progressbar event has been caught");

                bubbleEvent = this.OnProgressBarEvent(pVal);
            }
            catch (Exception e)
            {
                s_log.Error("Error when processing a progressbar event.", e);
                this.SetStatusBarMessageLocalized("Sbo.AddOn.Error.ProgressBarEvent", "Error when processsing a progressbar event. Error: '{0}'", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, e.Message);
                bubbleEvent = false;
            }

            #endregion
        }

		/// <summary>
		/// Shows a blocking message first, then starts the escalating shutdown.
		/// </summary>
		protected virtual void OnServerTermination(SboAddOn parent, EventArgs eventArgs)
		{
			ShowMessageBox("The UIServer, which is essential for Add-On functionalities\n" +
				"has been stopped. The Add-On " + AddOnName + " is closing down.\n" +
				"Please restart SAP Business One.", MessageBoxButtons.OK);
			this.TryToShutdown();
		}

        /// <summary>
        /// Closes .NET windows because their texts were localized in the old language; the
        /// localizer gets the new culture, and Initialize finds the connection and lists already in
        /// place, so nothing is reconnected.
        /// </summary>
        protected virtual void OnLanguageChanged(SboAddOn parent, EventArgs eventArgs)
        {
            this.CloseAllOpenDotNetForms();

            if (this.ScreenLocalizer != null)
            {
                this.ScreenLocalizer.ResourceStore.DefaultCulture = this.Language;
            }

            this.Initialize();
        }

        /// <summary>
        /// A company change ends the add-on instead of reconnecting to the new company.
        /// </summary>
        protected virtual void OnCompanyChanged(SboAddOn parent, EventArgs eventArgs)
        {
            this.TryToShutdown();
        }

        /// <summary>
        /// The flag is set before the exit starts, so code running during shutdown can see the
        /// client asked for it.
        /// </summary>
        protected virtual void OnShutDown(SboAddOn parent, EventArgs e)
        {
            this.SBOShutdownReceived = true;
            this.TryToShutdown();
        }

        /// <summary>
        /// Collects the license types of the form registrations and menu action tied to the menu
        /// and tests them without throwing or messages; no types means licensed, and the loop stops
        /// at the first missing license.
        /// </summary>
        public virtual bool MenuIsLicensed(string menuID)
        {
            IList<string> licenseTypes = GetLicenseTypesForMenuID(menuID);

            bool licensed = true;

            foreach (var licenseType in licenseTypes)
            {
                licensed = TestLicense(licenseType, false, false);
                if (!licensed)
                {
                    break;
                }
            }

            return licensed;
        }

        /// <summary>
        /// Tests each registration of the form type that needs licenses; TestLicenses is called
        /// with throwOnFail true, so a missing license surfaces as an exception unless the daily
        /// code is valid, and an unregistered type passes.
        /// </summary>
        public bool TestFormForLicense (string formID)
        {
            if (RegisteredForms.TryGetValue(formID, out List<FormRegistration> formRegistrationList) == true)
            {
                foreach (FormRegistration currentRegistration in formRegistrationList)
                {
                    if (currentRegistration.LicenseRequired == true)
                    {
                        if (this.TestLicenses(currentRegistration.LicenseTypesRequired, true) == false)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Runs in four stages: before-action creation of registered forms subscribed to the menu,
        /// registered custom menu actions, plugins, and finally the wrappers of the active form.
        /// </summary>
        protected virtual void OnMenuEvent(MenuEventArgs e)
        {
            #region Opening close sbo forms

            if (e.BeforeAction)
            {
                foreach (KeyValuePair<string, List<FormRegistration>> x in RegisteredForms)
                {
                    foreach (FormRegistration reg in x.Value)
                    {
                        // A form class can subscribe to several menu UIDs through its attributes,
                        // and every registration of every form type is checked, so one menu can
                        // open several forms.
                        if (SboAttributeHelper.GetSubscribedMenuUID(reg.FormType).Contains(e.MenuUID))
                        {
                            // LogicOnly forms attach to an SAP form, so the SAP form is opened
                            // through its creation menu and the wrapper is created later on
                            // FORM_LOAD; here the license is checked leniently, through the status
                            // or the daily code.
                            if (SboAttributeHelper.GetFormLoadType(reg.FormType) == SboFormLoadType.LogicOnly)
                            {
                                if ((reg.LicenseRequired == false)
                                    || LicenseStatus > 0
                                    || IsLicenseValid())
                                {
                                    OpenExistingForm(reg.FormType);
                                }
                            }
                            else
                            {
                                // Other forms are created here; a missing license throws unless
                                // the daily code is valid, the menu event handler reports it, and
                                // the form is not built.
                                if (reg.LicenseRequired)
                                    TestLicenses(reg.LicenseTypesRequired, true);

                                // Each new form gets a fresh unique ID; the form class must have a
                                // constructor taking the add-on, the unique ID and a third
                                // argument.
                                SboForm form = (SboForm)Activator.CreateInstance(reg.FormType, this, SboApplicationHelper.GetUniqueID(), null);
                                AddUserForm(form);
                            }
                        }
                    }
                }
            }

            #endregion

            #region Handling registered custom menu events

            // Only menu UIDs with this fixed prefix, and only before the action, are looked up in
            // the registered actions.
            if (e.BeforeAction && e.MenuUID.StartsWith("TORDENIA_"))
            {
                if (RegisteredMenuEventActions.TryGetValue(e.MenuUID, out MenuEventActionRegistration reg))
                {
                    // Permission is checked before license and both throw, so an unauthorized user
                    // never reaches the license test or the action.
                    if (!string.IsNullOrEmpty(reg.PermissionRequired))
                    {
                        if (!SboHelper.HasReadPermission(reg.PermissionRequired, SboConnection))
                            throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.UserHasNoAuthorization(s_log, SboConnection.SboUserName, reg.PermissionRequired));
                    }

                    if (reg.LicenseRequired)
                        TestLicenses(reg.LicenseTypesRequired, true);

                    reg.Action(this, e);
                }
            }
            #endregion

            foreach (ISboAddOnPlugin plugin in this.AddOnPlugins)
            {
                var previousState = e.Cancel;
                plugin.OnMenuEvent(e);
                e.Cancel |= previousState;
            }

            #region invoke form events (OnMenuEvent)

            // Reading the active form throws when there is none; that is caught and treated as no
            // active form.
            bool activeFormExists = false;
            try
            {
                activeFormExists = this.m_application.Forms.ActiveForm != null;
            }
            catch (Exception ex)
            {
                s_log.InfoFormat("Error when getting active form. Propably there is no active form. Exception '{0}'", ex);
            }
            

            // The active form is read again here rather than kept from the check above.
            if (activeFormExists && this.OpenSboForms.ContainsKey(this.m_application.Forms.ActiveForm.UniqueID))
            {
                foreach (SboForm currentForm in this.OpenSboForms[this.m_application.Forms.ActiveForm.UniqueID])
                {
                    currentForm.GenerateMenuEvents(e);
                }
            }

            #endregion
        }

        /// <summary>
        /// Each wrapper attached to the form's UID may cancel the event; results are OR-ed, so one
        /// cancel is enough and plugins afterwards cannot undo it.
        /// </summary>
        protected virtual void OnFormDataEvent(FormDataEventArgs e)
        {
            s_log.DebugFormat("Form data event catched on form type '{0}' : '{1}' ", e.FormType, e.EventType);

            // ReSharper disable once InconsistentNaming
            if (this.OpenSboForms.TryGetValue(e.FormUID, out var sboFormsForID))
            {
                foreach (SboForm currentForm in sboFormsForID)
                {
                    e.Cancel |= currentForm.GenerateFormDataEvents(e);
                }
            }

            foreach (ISboAddOnPlugin plugin in this.AddOnPlugins)
            {
                var previousState = e.Cancel;
                plugin.OnFormDataEvent(e);
                e.Cancel |= previousState;
            }
        }

		/// <summary>
		/// Empty in the base class; overrides decide whether to cancel a print event.
		/// </summary>
		protected virtual void OnPrintEvent(PrintEventArgs e)
		{
		}

        /// <summary>
        /// Adds a form without a form type ID; isUserForm decides whether a new SAP form is created
        /// or an existing one is wrapped.
        /// </summary>
        public void AddSboForm(SboForm sboForm, bool isUserForm)
        {
            this.AddForm(sboForm, null, isUserForm, false);
		}

		public void AddSboForm(SboForm sboForm, bool isUserForm, bool isModal)
		{
			this.AddForm(sboForm, null, isUserForm, isModal);
		}

        /// <summary>
        /// For a user form a new SAP form is created from the wrapper; otherwise the SAP form with
        /// the wrapper's unique ID must already exist. The wrapper is listed in OpenSboForms before
        /// its Initialize runs, so events raised during Initialize already reach it.
        /// </summary>
        private void AddForm(SboForm sboForm, string formTypeID, bool isUserForm, bool isModal)
        {
            string uniqueID = sboForm.UniqueID;

            List<SboForm> openSboFormForID = null;

            try
            {
                Form sboInternalForm = isUserForm ? SboApplicationHelper.AddForm(this.m_application, sboForm, uniqueID, formTypeID, this.ScreenLocalizer, isModal) : this.m_application.Forms.Item(uniqueID);

                sboForm.SetSAPForm(sboInternalForm);

                // All setup runs inside the form's Freezer scope, which is disposed when the block
                // ends, also on failure.
                using (new SboForm.Freezer(sboForm))
                {
                    if (!this.OpenSboForms.TryGetValue(uniqueID, out openSboFormForID))
                    {
                        openSboFormForID = new List<SboForm>();
                        this.OpenSboForms.Add(uniqueID, openSboFormForID);
                    }
                    openSboFormForID.Add(sboForm);

                    sboForm.Initialize();

                    // the sbo form could be null if it is for example a redirected sap form
                    if (sboForm.InternalSboFormObject != null)
                    {
                        if (!(this.ScreenLocalizer == null))
                        {
                            // Localization runs on a thread-pool task that is not awaited, so
                            // AddForm returns before it finishes and exceptions from it are not
                            // seen here.
                            Task.Run(() => this.ScreenLocalizer.LocalizeSboForm(sboForm));
                        }
                            

                        // Only forms created by this add-on are made visible and reported to the
                        // external event sender; wrapped SAP forms keep their own state.
                        if (isUserForm)
                        {
                            sboForm.Visible = true;
                        }

                        if (isUserForm)
                        {
                            ElderixExternalEventSender.InformEventToElderixAddonLoad(this.m_application.AppId, uniqueID, this.m_application.Company.UserName, Environment.UserName);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                s_log.Error(e.ToString());
                SetStatusBarMessage(e.Message);
                // On failure the wrapper is taken out of the list again, but the list stays under
                // the unique ID, possibly empty; the exception is rethrown to the caller.
                openSboFormForID?.Remove(sboForm);
                throw;
            }
        }

        /// <summary>
        /// An interlocked counter tracks nesting so wrappers unloaded during a nested item event
        /// are disposed only after the outermost call finishes; plugins run after that disposal.
        /// </summary>
        protected virtual void OnItemEvent(ApplicationItemEventArgs e)
        {
            s_log.DebugFormat("Form item event catched on form type '{0}' item '{1}' : '{2}' ", e.ItemEventArgs.FormType, e.ItemEventArgs.ItemUID, e.ItemEventArgs.EventType);

            Interlocked.Increment(ref m_deferredFormDisposalEntryCount);
            try
            {
                #region Creating and disposing sbo forms

                ItemEventArgs args = e.ItemEventArgs;

                // Only before-action FORM_LOAD and FORM_UNLOAD events create, bind or release
                // wrappers; every event then goes to the wrappers still listed.
                if (args.BeforeAction)
                {
                    switch (args.EventType)
                    {
                        case SboItemEventType.FORM_LOAD:
                            {
                                s_log.DebugFormat("Form item event catched of form type '{0}' in sbo addon '{1}' ", args.FormType, AddOnName);
                                // ReSharper disable once InconsistentNaming
                                if (this.RegisteredForms.TryGetValue(args.FormType, out var regFormsWithType) == true)
                                {
                                    // Registrations whose license check fails are skipped quietly;
                                    // only LogicOnly registrations are created here, the others
                                    // come from menu events.
                                    foreach (FormRegistration reg in regFormsWithType)
                                    {
                                        if (IsLicenseForFormValid(reg) == false)
                                        {
                                            continue;
                                        }
                                            
                                        if (SboAttributeHelper.GetFormLoadType(reg.FormType) == SboFormLoadType.LogicOnly)
                                        {
                                            try
                                            {
                                                s_log.DebugFormat("Subscribed to internal form type '{0}' in SBO addon: {1}, trying to create parallel form.", args.FormType, this.AddOnName);
                                                // The wrapper gets the SAP form's own UID, so
                                                // AddSboForm wraps the existing form instead of
                                                // creating one.
                                                SboForm form = (SboForm)Activator.CreateInstance(reg.FormType, this, e.FormUID, null);
                                                this.AddSboForm(form, false);

                                                // Remembering the last wrapper per type is what lets
                                                // a following '-'-prefixed form find its main form.
                                                if (m_lastLoadedFormByType.ContainsKey(args.FormType))
                                                {
                                                    m_lastLoadedFormByType[args.FormType] = form;
                                                }
                                                else
                                                {
                                                    m_lastLoadedFormByType.Add(args.FormType, form);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                s_log.Error("Error when subscribing to item event.", ex);
                                                this.SetStatusBarMessageLocalized("Fensanix.Foundation.SboGui.SboAddOn.Messages.ErrorItemEvent", "Error when subscribing to item event.", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                                                // On failure the whole entry for the form UID is
                                                // removed, including wrappers of other registrations
                                                // already added for it.
                                                this.OpenSboForms.Remove(e.FormUID);
                                            }
                                        }
                                    }
                                }
                                else if (args.FormType.StartsWith("-") && m_lastLoadedFormByType.ContainsKey(args.FormType.Substring(1)))
                                {
                                    // A form whose type is '-' plus a recorded type is bound to
                                    // the last wrapper of that type. Example: a wrapper was
                                    // recorded for type 'X'; a form of type '-X' then becomes that
                                    // wrapper's UDFForm and is stored under its own UID.
                                    SboForm formToBind = m_lastLoadedFormByType[args.FormType.Substring(1)];
                                    formToBind.UDFForm = InternalSboApplicationObject.Forms.Item(e.FormUID);

                                    if (!(this.m_udfBindings.ContainsKey(e.FormUID)))
                                    {
                                        m_udfBindings.Add(e.FormUID, formToBind);
                                    }
                                    else
                                    {
                                        m_udfBindings[e.FormUID] = formToBind;
                                    }
                                }
                            }
                            break;
                        // The wrappers are queued for disposal and removed from OpenSboForms
                        // before the dispatch below, so they do not receive this unload event
                        // themselves.
                        case SboItemEventType.FORM_UNLOAD:
                            {
                                // ReSharper disable once InconsistentNaming
                                if (this.OpenSboForms.TryGetValue(e.FormUID, out var sboFormsForID))
                                {
                                    foreach (SboForm currentForm in sboFormsForID)
                                    {
                                        m_deferredFormDisposalList.Add(currentForm);
                                        m_deferredFormDisposalRequired = true;
                                    }

                                    this.OpenSboForms.Remove(e.FormUID);
                                }
                                else if (args.FormType.StartsWith("-") && m_udfBindings.ContainsKey(e.FormUID))
                                {
                                    // Unloading a bound '-'-prefixed form only clears the
                                    // wrapper's UDFForm; the binding entry stays in the map.
                                    m_udfBindings[e.FormUID].UDFForm = null;
                                }
                            }
                            break;
                    }
                }

                #endregion
                
                #region invoke form events (OnItemEvent)

                if (this.OpenSboForms.TryGetValue(e.FormUID, out var openSboFormForID))
                {
                    foreach (SboForm currentForm in openSboFormForID)
                    {
                        // Cancel results of all wrappers are OR-ed together.
                        e.Cancel |= currentForm.GenerateFormEvents(args);
                    }
                }

                #endregion
            }
            finally
            {
                // Only the outermost call, with the counter back at zero, disposes the queued
                // wrappers; the flag is cleared before disposal so an exception there does not
                // leave it set.
                if (Interlocked.Decrement(ref m_deferredFormDisposalEntryCount) <= 0)
                {
                    if (m_deferredFormDisposalRequired)
                    {
                        m_deferredFormDisposalRequired = false;
                        m_deferredFormDisposalList.ClearItemsWithDispose();
                    }
                }
            }


            #region Invoke plugin methods

            // Plugins run after the wrappers and after any deferred disposal.
            foreach (ISboAddOnPlugin plugin in this.AddOnPlugins)
            {
                var previousState = e.Cancel;
                plugin.OnItemEvent(e);
                e.Cancel |= previousState;
            }

            #endregion
        }

        /// <summary>
        /// Lenient check used on FORM_LOAD: no license requirement passes, otherwise the types are
        /// tested without throwing or messages, with the daily code as fallback.
        /// </summary>
        private bool IsLicenseForFormValid(FormRegistration formReg)
        {
            if (formReg.LicenseRequired == false)
            {
                return true;
            }

            return this.TestLicenses(formReg.LicenseTypesRequired, false, false) || this.IsLicenseValid();
        }

        #region Form item events

        /// <summary>
        /// Forwards to the wrapper built by Host; its result decides whether the progress bar
        /// action proceeds.
        /// </summary>
        private bool OnProgressBarEvent(ProgressBarEvent args)
        {
            return this.Host.GenerateProgressBarEvents(args);
        }

        #endregion

        #region Status bar

        /// <summary>
        /// Uses the error's localized text when a localizer exists, else its ToString, and always
        /// shows it as a medium error message.
        /// </summary>
        public void SetStatusBarErrorMessageLocalized(FensanixError error)
		{
            string msg;
            if(this.ScreenLocalizer != null)
            {
                msg = this.ScreenLocalizer.ResourceStore.GetFensanixErrorMessage(error);
            }
            else
            {
                msg = error.ToString();
            }
            this.SetStatusBarMessage(msg, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
        }

        /// <summary>
        /// The localizer helper receives the arguments, so they are not passed on to
        /// SetStatusBarMessage again.
        /// </summary>
        public void SetStatusBarMessageLocalized(string localizationKey, SboStatusBarMessageTime time = SboStatusBarMessageTime.Medium, SboStatusBarMessageType type = SboStatusBarMessageType.Error, params object[] args)
		{
			SetStatusBarMessage(LocalizerHelper.GetMessage(ScreenLocalizer, localizationKey, args), time, type);
		}

		/// <summary>
		/// Falls back to defaultMessage, formatted with args, when there is no localizer or when
		/// the lookup returns nothing or just the key, which counts as a missing entry.
		/// </summary>
		public void SetStatusBarMessageLocalized(string localizationKey, string defaultMessage, SboStatusBarMessageTime time = SboStatusBarMessageTime.Medium, SboStatusBarMessageType type = SboStatusBarMessageType.Error, params object[] args)
        {
            if (this.ScreenLocalizer == null)
            {
                SetStatusBarMessage(defaultMessage, time, type, args);
                return;
            }

            string msg = LocalizerHelper.GetMessage(ScreenLocalizer, localizationKey, args);
            if (string.IsNullOrEmpty(msg) || msg == localizationKey)
                SetStatusBarMessage(defaultMessage, time, type, args);
            else
                SetStatusBarMessage(msg, time, type);
        }

        /// <summary>
        /// Formats message with args and keeps the raw message if formatting fails. When args were
        /// given but none of '{0}' to '{n-1}' occurs in the message, they are appended in
        /// parentheses. Example: 'Saved' with args 'A' and 3 becomes 'Saved (A, 3)'.
        /// </summary>
        public void SetStatusBarMessage(string message, SboStatusBarMessageTime time, SboStatusBarMessageType type, params object[] args)
        {
            string msgText = message;
            try
            {
                msgText = string.Format(message, args);
            }
            catch(Exception ex)
            {
                s_log.Error("Error when setting status bar message: ", ex);
            }

            if (args != null && args.Length > 0)
            {
                bool isArgInline = false;
                for (int i = 0; i < args.Length; i++)
                {
                    if (message.IndexOf("{" + i, StringComparison.Ordinal) >= 0)
                    {
                        isArgInline = true;
                        break;
                    }
                }
                if (!isArgInline)
                {
                    try
                    {
                        msgText = msgText + " (" + string.Join(", ", Array.ConvertAll(args, Convert.ToString)) + ")";
                    }
                    catch
                    {
                    }
                }
            }

            // Logs at a level chosen by type: errors as errors, warnings as warnings, none and
            // success at debug, anything else at info.
            switch (type)
            {
                case SboStatusBarMessageType.None:
                    s_log.DebugFormat("Showing none message in status bar: '{0}'.", msgText);
                    break;
                case SboStatusBarMessageType.Warning:
                    s_log.WarnFormat("Showing warning message in status bar: '{0}'.", msgText);
                    break;
                case SboStatusBarMessageType.Error:
                    s_log.ErrorFormat("Showing error message in status bar: '{0}'.", msgText);
                    break;
                case SboStatusBarMessageType.Success:
                    s_log.DebugFormat("Showing success message in status bar: '{0}'.", msgText);
                    break;
                default:
                    s_log.InfoFormat("Showing message in status bar: '{0}'", msgText);
                    break;
            }

            // Before the connection exists, messages are only logged.
            if (this.Connected)
                SboApplicationHelper.SetStatusBarMessage(m_application, msgText, time, type);
        }

        /// <summary>
        /// Shown briefly as a success message.
        /// </summary>
        public void SetStatusBarMessage(string message)
        {
            SetStatusBarMessage(message, SboStatusBarMessageTime.Short, SboStatusBarMessageType.Success);
        }

        /// <summary>
        /// Always formats message with args, so literal braces must be escaped even without args;
        /// returns None without showing anything when not connected.
        /// </summary>
        public DialogResult ShowMessageBox(string message, MessageBoxButtons buttons = MessageBoxButtons.OK, params object[] args)
        {
            string formattedMessage = string.Format(message, args);
            s_log.DebugFormat("Showing message box with message '{0}'", formattedMessage);
            var result = DialogResult.None;

            if(this.Connected)
                result = SboApplicationHelper.ShowMessageBox(m_application, formattedMessage, buttons);

            return result;
        }

		/// <summary>
		/// The localizer helper formats the arguments, so ShowMessageBox is called without them.
		/// </summary>
		public DialogResult ShowMessageBoxLocalized(string localizationKey, MessageBoxButtons buttons = MessageBoxButtons.OK, params object[] args)
		{
			return this.ShowMessageBox(LocalizerHelper.GetMessage(ScreenLocalizer, localizationKey, args), buttons);
		}

		/// <summary>
		/// Without a localizer the default message is shown with args formatted in.
		/// </summary>
		protected DialogResult ShowMessageBoxLocalized(string localizationKey, string defaultMessage, MessageBoxButtons buttons, params object[] args)
		{
			if (this.ScreenLocalizer == null)
			{
				return ShowMessageBox(defaultMessage, buttons, args);
			}
			return ShowMessageBoxLocalized(localizationKey, buttons, args);
		}

        #endregion

        #region Forms

        /// <summary>
        /// Null picks the string overload: no form type ID, not modal.
        /// </summary>
        public void AddUserForm(SboForm sboForm)
        {
            this.AddUserForm(sboForm, null);
        }

        public void AddUserForm(SboForm sboForm, bool isModal)
        {
            this.AddForm(sboForm, null, true, isModal);
        }

        public void AddUserForm(SboForm sboForm, string formTypeID)
        {
            this.AddForm(sboForm, formTypeID, true, false);
        }

        /// <summary>
        /// Wraps an already open SAP form found by unique ID or by type, the first match in the
        /// client's form list; returns null when none matches, and does not register the wrapper.
        /// </summary>
        protected SboForm CreateDummySboFormByUID(string formUID)
        {
            SboForm sboForm = new SboForm(this, formUID, null);
            SAPbouiCOM.Forms forms = this.m_application.Forms;
            Form sboInternalForm = null;
            for (int i = 0, length = forms.Count; i < length; i++)
            {
                Form formItem = forms.Item(i);
                if (formItem.UniqueID == formUID
                    || formItem.TypeEx == formUID)
                {
                    sboInternalForm = formItem;
                    break;
                }
            }

            if (sboInternalForm == null)
                return null;

            sboForm.SetSAPForm(sboInternalForm);
            return sboForm;
        }

        /// <summary>
        /// Returns the first wrapper listed for the UID, creating an empty list first when needed;
        /// if the list has no non-null first entry, a wrapper of the open SAP form is built and
        /// appended.
        /// </summary>
        public SboForm GetSboFormByUID(string formUID)
        {
            if (!this.OpenSboForms.TryGetValue(formUID, out var openForms))
            {
                openForms = new List<SboForm>();
                this.OpenSboForms.Add(formUID, openForms);
            }

            // atm only 1 form instance is supported
            if (openForms.Count > 0 && openForms[0] != null)
                return openForms[0];

            SboForm result = this.CreateDummySboFormByUID(formUID);
            openForms.Add(result);

            return result;
        }

        /// <summary>
        /// Opens a form through the menu named by the form class's attribute; a class without that
        /// menu does nothing.
        /// </summary>
        public void OpenExistingForm(Type form)
        {
            string iD = SboAttributeHelper.GetInternalFormCreationMenuUID(form);
            if (!string.IsNullOrEmpty(iD))
                this.m_application.ActivateMenuItem(iD);
        }

        public void ActivateMenuItem(string menuUID)
        {
            this.m_application.ActivateMenuItem(menuUID);
        }

        public void ShowSystemForm(SboObjectType objectType, SboObjectType baseType, int docNum, bool isReserve)
        {
            ShowSystemForm(objectType, baseType, docNum.ToString(), isReserve);
        }

        /// <summary>
        /// Opens the client form for the object type through its menu, switches the new active form
        /// to find mode with Ctrl+F, writes the key into the item that takes it and presses Enter.
        /// The item ID differs by form, baseType and isReserve pick the menu for receipts, issues
        /// and invoices, and unlisted types throw.
        /// </summary>
        public void ShowSystemForm(SboObjectType objectType, SboObjectType baseType, string key, bool isReserve)
        {
            // The wait cursor stays for the whole sequence and is restored when the block ends.
            using (new CursorHelper(Cursors.WaitCursor))
            {
                switch (objectType)
                {
                    case SboObjectType.PurchaseDelivery:
                        this.m_application.ActivateMenuItem(SboMenuUID.PURCHASE_GOODS_RECEIVED);
                        // The form is taken right after the menu call, so this relies on the menu
                        // making its form the active one.
                        var FormPDlvr = this.m_application.Forms.ActiveForm;
                        this.m_application.SendKeys("^F");
                        ((EditText)FormPDlvr.Items.Item("8").Specific).Value = key;
                        this.m_application.SendKeys("{ENTER}");
                        break;
                    case SboObjectType.PurchaseReturn:
                        this.m_application.ActivateMenuItem(SboMenuUID.PURCHASE_GOODS_RETURNS);
                        var FormPRtrn = this.m_application.Forms.ActiveForm;
                        this.m_application.SendKeys("^F");
                        ((EditText)FormPRtrn.Items.Item("8").Specific).Value = key;
                        this.m_application.SendKeys("{ENTER}");
                        break;
                    case SboObjectType.oInventoryGenEntry:
						if (baseType == SboObjectType.ProductionOrders)
						{
							this.m_application.ActivateMenuItem(SboMenuUID.PRODUCTION_RECEIPT);
						}
						else
						{
							this.m_application.ActivateMenuItem(SboMenuUID.INVENTORY_GOODS_RECEIPT);
						}
                        var FormGr = this.m_application.Forms.ActiveForm;
                        this.m_application.SendKeys("^F");
                        ((EditText)FormGr.Items.Item("7").Specific).Value = key;
                        this.m_application.SendKeys("{ENTER}");
                        break;
                    case SboObjectType.oInventoryGenExit:
						if (baseType == SboObjectType.ProductionOrders)
						{
							this.m_application.ActivateMenuItem(SboMenuUID.PRODUCTION_ISSUE);
						}
						else
						{
							this.m_application.ActivateMenuItem(SboMenuUID.INVENTORY_GOODS_ISSUE);
						}
                        var FormGi = this.m_application.Forms.ActiveForm;
                        this.m_application.SendKeys("^F");
                        ((EditText)FormGi.Items.Item("7").Specific).Value = key;
                        this.m_application.SendKeys("{ENTER}");
                        break;
                    case SboObjectType.SalesOrder:
                        this.m_application.ActivateMenuItem(SboMenuUID.SALES_ORDER);
                        var FormSO = this.m_application.Forms.ActiveForm;
                        this.m_application.SendKeys("^F");
                        ((EditText)FormSO.Items.Item("8").Specific).Value = key;
                        this.m_application.SendKeys("{ENTER}");
                        break;
                    case SboObjectType.PurchaseOrder:
                        this.m_application.ActivateMenuItem(SboMenuUID.PURCHASE_ORDER);
                        var FormPO = this.m_application.Forms.ActiveForm;
                        this.m_application.SendKeys("^F");
                        ((EditText)FormPO.Items.Item("8").Specific).Value = key;
                        this.m_application.SendKeys("{ENTER}");
                        break;
                    case SboObjectType.SalesDelivery:
                        this.m_application.ActivateMenuItem(SboMenuUID.SALES_DELIVERY);
                        var FormSDlvr = this.m_application.Forms.ActiveForm;
                        this.m_application.SendKeys("^F");
                        ((EditText)FormSDlvr.Items.Item("8").Specific).Value = key;
                        this.m_application.SendKeys("{ENTER}");
                        break;
                    case SboObjectType.SalesReturn:
                        this.m_application.ActivateMenuItem(SboMenuUID.SALES_GOODS_RETURNS);
                        var FormSRtrn = this.m_application.Forms.ActiveForm;
                        this.m_application.SendKeys("^F");
                        ((EditText)FormSRtrn.Items.Item("8").Specific).Value = key;
                        this.m_application.SendKeys("{ENTER}");
                        break;
                    case SboObjectType.SalesInvoice:
                        if (isReserve)
                        {
                            this.m_application.ActivateMenuItem(SboMenuUID.SALES_RESERVE_INVOICE);
                        }
                        else
                        {
                            this.m_application.ActivateMenuItem(SboMenuUID.SALES_INVOICE);
                        }
                        var FormSI = this.m_application.Forms.ActiveForm;
                        this.m_application.SendKeys("^F");
                        ((EditText)FormSI.Items.Item("8").Specific).Value = key;
                        this.m_application.SendKeys("{ENTER}");
                        break;
                    case SboObjectType.SalesCreditNote:
                        this.m_application.ActivateMenuItem(SboMenuUID.SALES_CREDIT_NOTE);
                        var FormSICrdt = this.m_application.Forms.ActiveForm;
                        this.m_application.SendKeys("^F");
                        ((EditText)FormSICrdt.Items.Item("8").Specific).Value = key;
                        this.m_application.SendKeys("{ENTER}");
                        break;
                    case SboObjectType.PurchaseInvoice:
                        this.m_application.ActivateMenuItem(SboMenuUID.PURCHASE_INVOICE);
                        var FormPI = this.m_application.Forms.ActiveForm;
                        this.m_application.SendKeys("^F");
                        ((EditText)FormPI.Items.Item("8").Specific).Value = key;
                        this.m_application.SendKeys("{ENTER}");
                        break;
                    case SboObjectType.PurchaseCreditNote:
                        this.m_application.ActivateMenuItem(SboMenuUID.PURCHASE_CREDIT_NOTE);
                        var FormPICrdt = this.m_application.Forms.ActiveForm;
                        this.m_application.SendKeys("^F");
                        ((EditText)FormPICrdt.Items.Item("8").Specific).Value = key;
                        this.m_application.SendKeys("{ENTER}");
                        break;
                    case SboObjectType.oItems:
                        this.m_application.ActivateMenuItem(SboMenuUID.ITEM_MASTER_DATA);
                        var FormIt = this.m_application.Forms.ActiveForm;
                        this.m_application.SendKeys("^F");
                        ((EditText)FormIt.Items.Item("5").Specific).Value = key;
                        this.m_application.SendKeys("{ENTER}");
                        break;
                    case SboObjectType.BusinessPartner:
                        this.m_application.ActivateMenuItem(SboMenuUID.BUSINESS_PARTNER_MASTER_DATA);
                        var FormBp = this.m_application.Forms.ActiveForm;
                        this.m_application.SendKeys("^F");
                        ((EditText)FormBp.Items.Item("5").Specific).Value = key;
                        this.m_application.SendKeys("{ENTER}");
                        break;
                    case SboObjectType.StockTransfer:
                        this.m_application.ActivateMenuItem(SboMenuUID.STOCK_TRANSFER);
                        var FormStTrnsfr = this.m_application.Forms.ActiveForm;
                        this.m_application.SendKeys("^F");
                        ((EditText)FormStTrnsfr.Items.Item("11").Specific).Value = key;
                        this.m_application.SendKeys("{ENTER}");
                        break;
                    case SboObjectType.ProductionOrders:
                        this.m_application.ActivateMenuItem(SboMenuUID.PRODUCTION_ORDER);
                        var FormPO2 = this.m_application.Forms.ActiveForm;
                        this.m_application.SendKeys("^F");
                        ((EditText)FormPO2.Items.Item("18").Specific).Value = key;
                        this.m_application.SendKeys("{ENTER}");
                        break;
                    default:
                        // Types without a case throw before anything is opened.
                        throw new FensanixException(FensanixErrors.FormCreationFailed(s_log, Enum.GetName(typeof(SboBusinessObjectType), objectType)));
                }
            }
        }

        /// <summary>
        /// Errors are logged as warnings and not passed on, so callers cannot tell whether the
        /// refresh happened.
        /// </summary>
        public void PressRefreshButton()
        {
            try
            {
                using(new CursorHelper(Cursors.WaitCursor))
                {
                    this.m_application.ActivateMenuItem(SboMenuUID.REFRESH);
                }
                
            }
            catch(Exception e)
            {
                s_log.WarnFormat("Error when pressing refresh button: {0}", e);
            }
        }

        /// <summary>
        /// Selecting the sales form first makes the report menu apply to it; the caller form is
        /// selected next and the report last, so the report ends up on top.
        /// </summary>
        public void ShowAvailableToPromise(SboForm salesForm, SboForm callerForm)
        {
            salesForm.Select();
            this.ActivateMenuItem(SboMenuUID.AVAILABLE_TO_PROMISE);
            var available = this.m_application.Forms.ActiveForm;
            callerForm.Select();
            available.Select();
       }

	    /// <summary>
	    /// Adds a string menu entry with a localized caption under the client's Data menu.
	    /// </summary>
	    public void AddRightClickMenuItem(string menuID, string localizationKey)
		{
			SAPbouiCOM.MenuItem mnItemSystem = m_application.Menus.Item(SboMenuUID.DATA);
			SboApplicationHelper.AddMenuItem(m_application, mnItemSystem, menuID, LocalizerHelper.GetMessage(ScreenLocalizer, localizationKey), BoMenuType.mt_STRING);
		}

		/// <summary>
		/// Removing a menu that does not exist is skipped.
		/// </summary>
		public void RemoveRightClickMenuItem(string menuID)
		{
            if (m_application.Menus.Exists(menuID))
            {
                m_application.Menus.RemoveEx(menuID);
            }
		}

		/// <summary>
		/// Opens the item master in find mode, looks up the item, opens the report for it, brings
		/// the report forward and closes the item master form.
		/// </summary>
		public void ShowAvailableToPromise(string itemCode)
        {
            this.ActivateMenuItem(SboMenuUID.ITEM_MASTER_DATA);
            var FormIt = this.m_application.Forms.ActiveForm;
            this.m_application.SendKeys("^F");
            ((EditText)FormIt.Items.Item("5").Specific).Value = itemCode;
            this.m_application.SendKeys("{ENTER}");
            this.ActivateMenuItem(SboMenuUID.AVAILABLE_TO_PROMISE);
            this.m_application.Forms.ActiveForm.Select();
            FormIt.Close();
        }

        /// <summary>
        /// Registers a form class under its SAP form type. A class already registered keeps its
        /// entry unless new license types are given, which replace it. Example: registering F with
        /// 'Mod_EDI' and then F again with none keeps the 'Mod_EDI' requirement; a third call with
        /// 'Mod_TNT' replaces it.
        /// </summary>
        public void RegisterSboForm(Type form, params string[] licenseTypesRequired)
        {
            string formType = SboAttributeHelper.GetFormType(form);
            if (!this.RegisteredForms.TryGetValue(formType, out var formTypeList))
            {
                formTypeList = new List<FormRegistration>();
                this.RegisteredForms.Add(formType, formTypeList);
            }
            var reg = new FormRegistration(form, new List<string>(licenseTypesRequired));

            // IndexOf uses FormRegistration's IEquatable Equals, which compares only the form
            // class.
            int index = formTypeList.IndexOf(reg);

            if(index < 0)
            {
                formTypeList.Add(reg);
            }
            else
            {
                if(licenseTypesRequired.Length > 0)
                {
                    formTypeList[index] = reg;
                }
            }
        }

        /// <summary>
        /// Registering the same menu UID again replaces the earlier action.
        /// </summary>
        public void RegisterMenuItemEventAction(string menuUid, string permissionRequired, EventHandler<MenuEventArgs> action, params string[] licenseTypesRequired)
        {
            this.RegisteredMenuEventActions[menuUid] = new MenuEventActionRegistration(permissionRequired, new List<string>(licenseTypesRequired), action);
        }

        public delegate WinGuiForm DotNetFormInitialize(object[] args);

        /// <summary>
        /// Shows the specified form. With the specified arguments. This method returns immediately. 
        /// The form is running in a separate thread and is not modal.
        /// </summary>
        public void ShowDotNetForm(DotNetFormInitialize initializer, params object[] initializerArgs)
        {
            var dotNetFormParam = new DotNetFormParam();
            dotNetFormParam.Initializer = initializer;
            dotNetFormParam.InitializerArgs = initializerArgs;

            // WinForms windows need a single-threaded apartment; each form gets its own thread,
            // and ShowDialog runs that thread's message loop until the form closes.
            Thread myStartThread = new Thread(this.ShowDotNetFormInternal);
            myStartThread.SetApartmentState(ApartmentState.STA);
            myStartThread.Start(dotNetFormParam);
        }

        /// <summary>
        /// The 'o' parameter of the method is always of the type 'DotNetFormParam'
        /// The 'o' parameter can't be of that type because this method is called by a myStartThread.
        /// The constructor of the thread needs a parameter of type 'ParameterizedThreadStart' and we can't change that.
        /// </summary>
        private void ShowDotNetFormInternal(object o)
        {
            // Declared outside the try so the catch can remove the entry; it stays Guid.Empty when
            // the failure happens before the form is built.
            Guid uniqueID = Guid.Empty;
            try
            {
                Validate.IsNotNull(o, "DotNetForm");
                DotNetFormParam dotNetFormParam = o as DotNetFormParam;
                if (dotNetFormParam == null)
                {
                    s_log.WarnFormat("The method ShowDotNetFormInternal is called but the argument is of the type '{0}' and not of the type '{1}'", o.GetType(), typeof(DotNetFormParam));

                    return;
                }

                WinGuiForm dotNetForm = dotNetFormParam.Initializer(dotNetFormParam.InitializerArgs);
                dotNetForm.BackColor = SboFormHelper.GetBackColor(SboConnection);
                uniqueID = dotNetForm.UniqueID;

                // Subscribed before the form is shown, so closing it removes its entry.
                dotNetForm.FormClosed += dotNetForm_FormClosed;

                // Forms already using this localizer are not localized again.
                if (this.ScreenLocalizer != null && dotNetForm.ScreenLocalizer != this.ScreenLocalizer)
                {
                    dotNetForm.ScreenLocalizer = this.ScreenLocalizer;
                    this.ScreenLocalizer.LocalizeControl(dotNetForm);
                }

                s_log.DebugFormat("Adding the form of type '{0}' with unique ID '{1} to the dictionary of open forms.'", dotNetForm.GetType(), dotNetForm.UniqueID);

                // The entry is added before ShowDialog, which blocks this thread until the form
                // closes.
                this.m_openDotNetForms.Add(uniqueID, dotNetForm);
                
                // TopMost keeps this separate-thread window above other windows while it is open.
                dotNetForm.TopMost = true;
                dotNetForm.ShowDialog();
            }
            catch (Exception e)
            {
                s_log.Error("Error when showing .NET form. Removing the form again from the dictionary of open forms.", e);
                s_log.DebugFormat("After error removing the form with unique ID '{0} from the dictionary of open forms.'", uniqueID);

                this.m_openDotNetForms.Remove(uniqueID);

                MessageBox.Show(this.ScreenLocalizer, "Logex.AddOn.Error.ShowDotNetForm", e);
            }
        }

        /// <summary>
        /// Runs on the form's own thread when it closes; senders that are not WinGuiForm are
        /// ignored.
        /// </summary>
        private void dotNetForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            WinGuiForm closedForm = sender as WinGuiForm;
            if (closedForm != null)
            {
                s_log.DebugFormat("Removing the form of type '{0}' with unique ID '{1} from the dictionary of open forms.'", closedForm.GetType(), closedForm.UniqueID);

                
                this.m_openDotNetForms.Remove(closedForm.UniqueID);               
            }
        }

        /// <summary>
        /// Iterates over a copy because each close raises FormClosed, which removes entries;
        /// BeginInvoke runs Close on each form's own thread without waiting.
        /// </summary>
        private void CloseAllOpenDotNetForms()
        {
            foreach (var openForm in this.OpenDotNetForms.Values.ToList())
            {
                openForm.BeginInvoke(new MethodInvoker(openForm.Close));
            }
        }

        /// <summary>
        /// Returns the active form's extended type, or null when reading the active form fails or
        /// gives null.
        /// </summary>
        public string GetTypeExActiveForm()
        {
            bool activeFormExists = false;
            try
            {
                activeFormExists = this.m_application.Forms.ActiveForm != null;
            }
            catch (Exception ex)
            {
                s_log.InfoFormat("Error when getting active form. Propably there is no active form. Exception '{0}'", ex);
            }

            return activeFormExists ? this.m_application.Forms.ActiveForm.TypeEx : null;
        }

        /// <summary>
        /// Reads the active form's business object key, which is XML, and returns the inner text of
        /// the root element's first child, e.g.
        /// '&lt;Root&gt;&lt;Key&gt;12&lt;/Key&gt;&lt;/Root&gt;' gives '12'. No active form, an
        /// empty root or any failure gives null.
        /// </summary>
        public string GetBusinessObjectKeyActiveForm()
        {
            try
            {
                if (this.m_application.Forms.ActiveForm == null)
                {
                    return null;
                }
                

                string keyValueAttributes = this.m_application.Forms.ActiveForm.BusinessObject.Key;

                XmlDocument docKeyValueAttributes = new XmlDocument();
                docKeyValueAttributes.LoadXml(keyValueAttributes);
                var value = docKeyValueAttributes.DocumentElement?.FirstChild;
                return value?.InnerText;
            }
            catch (Exception ex)
            {
                s_log.InfoFormat("Error when getting active form. Propably there is no active form. Exception '{0}'", ex);
            }

            return null;
        }

        public string GetUniqueIDActiveForm()
        {
            try
            {
                if (this.m_application.Forms.ActiveForm != null)
                {
                    return this.m_application.Forms.ActiveForm.UniqueID;
                }
            }
            catch (Exception ex)
            {
                s_log.InfoFormat("Error when getting active form. Propably there is no active form. Exception '{0}'", ex);
            }

            return null;
        }

        /// <summary>
        /// Wraps a user control in a standard form sized 12 px wider and 36 px taller than the
        /// control, e.g. a 400×300 control gives a 412×336 form, then localizes it and hands the
        /// control the form helper and form.
        /// </summary>
        public WinGuiForm CreateForm(Fensanix.Foundation.SboGui.Controls.BaseUserControl userControl)
        {
            Size formSize = new Size(userControl.Size.Width + 12, userControl.Size.Height + 36);
            WinGuiForm form = new TordeniaStandardControlForm(this, userControl);
            form.Size = formSize;

            if(this.ScreenLocalizer != null)
            {
                form.ScreenLocalizer = this.ScreenLocalizer;
                this.ScreenLocalizer.LocalizeControl(form);
            }

            (userControl as IFormControl)?.SetFormParameters(this.FormHelper, form);

            return form;
        }

        public event EventHandler<SboShowUserFormEventArgs> DoShowUserForm;

        /// <summary>
        /// Raises DoShowUserForm with a wait cursor shown; with no subscriber nothing happens.
        /// </summary>
        public virtual void ShowUserForm(object sender, SboShowUserFormEventArgs e)
        {
            if(this.DoShowUserForm != null)
            {
                using (new CursorHelper(Cursors.WaitCursor))
                {
                    this.DoShowUserForm(sender, e);
                }
            }
        }
        #endregion

        #region Licenses

        /// <summary>
        /// Shows a status bar message on failure.
        /// </summary>
        private bool TestLicenses(IList<string> licenseTypes, bool throwOnFail)
		{
            return this.TestLicenses(licenseTypes, throwOnFail, true);
		}


        /// <summary>
        /// Null or empty lists pass; otherwise types are tested in order and the loop stops at the
        /// first failure, so later types produce no messages.
        /// </summary>
        public bool TestLicenses(IList<string> licenseTypes, bool throwOnFail, bool errorMessageOnFail)
        {
            if(licenseTypes == null || licenseTypes.Count == 0)
            {
                return true;
            }

            bool result = true;

            foreach (string currLicenseType in licenseTypes)
            {
                result &= TestLicense(currLicenseType, throwOnFail, errorMessageOnFail);

                if (!result)
                {
                    break;
                }
            }

            return result;
        }

        private bool TestLicense(string licenseType, bool throwOnFail)
        {
            return this.TestLicense(licenseType, throwOnFail, true);
        }

        /// <summary>
        /// A license counts as present when the client reports it, or, when there is no client or
        /// it says no, when the daily code is valid. Otherwise an error is built from the client's
        /// last error entry naming this type, with a fixed fallback code when none does, and is
        /// thrown or shown as the flags ask.
        /// </summary>
        private bool TestLicense(string licenseType, bool throwOnFail, bool errorMessageOnFail)
		{
            // Initialized so the lookup below still works when the client is null and
            // ClientIsLicensed is never called.
            List<KeyValuePair<int, string[]>> licenseErrorInfos = new List<KeyValuePair<int, string[]>>();

            if (this.LicenseClient == null || this.LicenseClient.ClientIsLicensed(licenseType, out licenseErrorInfos) == false)
            {
                if (IsLicenseValid())
				{
					return true;
				}

				// LastOrDefault yields a default pair, Key 0 and Value null, when nothing matches,
				// which is what the Key check below relies on.
				var info = licenseErrorInfos.LastOrDefault(x => x.Value != null && x.Value.Contains(licenseType));

                // The first two format arguments are the license type and the DI user name; a
                // matching entry's own strings follow.
                List<object> args = new List<object>();
                args.Add(licenseType);
                args.Add(this.SboConnection.SboUserName);

                FensanixError error;
                if (info.Key != 0)
                {
                    args.AddRange(info.Value);

                    error = new FensanixError(info.Key, "No '{0}' license available for '{1}'!  {2}", args.ToArray());
                }
                else
                {
                    error = new FensanixError(52999, "No '{0}' license available for '{1}'!  {2}", args.ToArray());
                }

                // Throwing takes precedence: with throwOnFail set no status bar message is shown.
                if (throwOnFail)
                    throw new FensanixException(error);

                if (errorMessageOnFail)
                {
                    this.SetStatusBarErrorMessageLocalized(error);
                }

                return false;
            }

            return true;
		}

        /// <summary>
        /// Union of license types from form registrations subscribed to the menu and from the
        /// action registered under it, without duplicates and in first-seen order.
        /// </summary>
        public IList<string> GetLicenseTypesForMenuID(string menuID)
        {
            IList<string> licenseTypes = new List<string>();

            foreach (KeyValuePair<string, List<FormRegistration>> item in RegisteredForms)
            {
                foreach (FormRegistration reg in item.Value)
                {
                    if (SboAttributeHelper.GetSubscribedMenuUID(reg.FormType).Contains(menuID))
                    {
                        foreach (string currLicenseType in reg.LicenseTypesRequired)
                        {
                            if (!licenseTypes.Contains(currLicenseType))
                            {
                                licenseTypes.Add(currLicenseType);
                            } 
                        }
                    }
                }
            }

            foreach (KeyValuePair<string, MenuEventActionRegistration> menuEventActionRegistration in RegisteredMenuEventActions)
            {
                if (menuEventActionRegistration.Key == menuID)
                {
                    foreach (string currLicenseType in menuEventActionRegistration.Value.LicenseTypesRequired)
                    {
                        if (!licenseTypes.Contains(currLicenseType))
                        {
                            licenseTypes.Add(currLicenseType);
                        } 
                    }
                }
            }

            return licenseTypes;
        }

        public void SendKeys(string text)
        {
            this.m_application.SendKeys(text);
        }

        #endregion

        #region .NET Form embedding

        public delegate bool ShouldEmbedDotNetForms();

        protected ShouldEmbedDotNetForms m_shouldEmbedDotNetFormsDelegate;
        

        /// <summary>
        /// The delegate is asked on each call; with none set, .NET forms are shown as separate
        /// windows instead of inside SBO container forms.
        /// </summary>
        public void SetShouldEmbedDotNetFormsDelegate(ShouldEmbedDotNetForms d)
        {
            this.m_shouldEmbedDotNetFormsDelegate = d;
        }
        
        public void ShowDotNetFormOrSboContainer(Type sboFormType, Type winFormType)
        {
            ShowDotNetFormOrSboContainer(sboFormType, winFormType, null);
        }

        public void ShowDotNetFormOrSboContainer(Type sboFormType, Type winFormType, string formTypeID)
        {
            ShowDotNetFormOrSboContainer(sboFormType, winFormType, formTypeID, null, null, null);
        }

        public bool IsDotNetFormEmbeddingEnabled => this.m_shouldEmbedDotNetFormsDelegate != null && this.m_shouldEmbedDotNetFormsDelegate();

        public delegate void FormCreationMethod();

        /// <summary>
        /// With embedding on, builds a container wrapper and adds it as a user form, made modal to
        /// parentSboForm when given; the standard container type gets the .NET form type and both
        /// parents, other types only winFormParams. Otherwise the alternative method runs, or
        /// ShowDotNetForm with CreateDotNetForm, which receives { winFormType, winFormParams } and
        /// so uses winFormParams as constructor arguments. Only the embedded path returns a form.
        /// </summary>
        public SboForm ShowDotNetFormOrSboContainer(Type sboFormType, Type winFormType, string formTypeID, FormCreationMethod alternativeWinFormCreationMethod, SboForm parentSboForm, WinGuiForm parentWinForm, params object[] winFormParams)
        {
            if (this.m_shouldEmbedDotNetFormsDelegate != null && this.m_shouldEmbedDotNetFormsDelegate())
            {
                var sboForm = sboFormType == typeof(TordeniaStandardDotNETControlSboForm) ? 
                    (SboForm)Activator.CreateInstance(sboFormType, this, SboApplicationHelper.GetUniqueID(), null, winFormType, parentSboForm, parentWinForm, winFormParams) : 
                    (SboForm)Activator.CreateInstance(sboFormType, this, SboApplicationHelper.GetUniqueID(), null, winFormParams);

                this.AddUserForm(sboForm, formTypeID);

                if (parentSboForm != null)
                {
                    sboForm.SetModalForParentForm(parentSboForm);
                }

                return sboForm;
            }
            else
            {
                if (alternativeWinFormCreationMethod != null)
                {
                    alternativeWinFormCreationMethod();
                }
                else
                {
                    ShowDotNetForm(CreateDotNetForm, winFormType, winFormParams);  
                }
            }

            return null;
        }
        #endregion
        

        #region Dispose pattern

        /// <summary>
        /// Implements cleanup code required by IDisposable and may be used by subclasses that implement their own disposal pattern
        /// </summary>
        /// <remarks>
        /// When overriding this, always invoke the base class implementation. Generally, your code should be in the
        /// finally section of a construct that ensures it is always called, even if there is an exception.
        /// </remarks>
        public virtual void Dispose()
        {
            // Closes the license client and the SBO connection; every exception is swallowed, so
            // Dispose does not throw.
            try
            {
                this.DisableLicensing();

                this.SboConnection.Close();
                this.SboConnection.CleanupCompany();
            }
            catch { }
        }

        #endregion
        #region Nested helper classes


        /// <summary>
        /// A form class with its license types; equality compares the class only, so two
        /// registrations of one class with different licenses are equal.
        /// </summary>
        protected internal class FormRegistration : IEquatable<FormRegistration>
        {
            public Type FormType { get; }

            public IList<string> LicenseTypesRequired { get; }

            /// <summary>
            /// A null or empty list means no license is needed.
            /// </summary>
            public bool LicenseRequired => this.LicenseTypesRequired != null && this.LicenseTypesRequired.Count > 0;
            

            public FormRegistration(Type formType, IList<string> licenseTypesRequired)
            {
                FormType = formType;
                LicenseTypesRequired = licenseTypesRequired;
            }

            public bool Equals(FormRegistration other)
            {
                return FormType == other.FormType;
            }
        }

        /// <summary>
        /// A menu action with an optional permission ID, where null or empty means none, and
        /// license types, checked in that order before Action runs.
        /// </summary>
        protected internal class MenuEventActionRegistration
        {
            public string PermissionRequired { get; }

            public IList<string> LicenseTypesRequired { get; }

            public bool LicenseRequired => this.LicenseTypesRequired != null && this.LicenseTypesRequired.Count > 0;

            public EventHandler<MenuEventArgs> Action { get; }

            public MenuEventActionRegistration(string permissionRequired, IList<string> licenseTypesRequired, EventHandler<MenuEventArgs> action)
            {
                this.PermissionRequired = permissionRequired;
                this.LicenseTypesRequired = licenseTypesRequired;
                this.Action = action;
            }
        }

        #endregion

        /// <summary>
        /// Carries the initializer and its arguments to the form thread, since a thread start takes
        /// a single object.
        /// </summary>
        private class DotNetFormParam
        {
            public DotNetFormInitialize Initializer;
            public object[] InitializerArgs;
        }
	}
}
