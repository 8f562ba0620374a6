/*
 * Hosts device screens in a Windows Forms window whose table layout reserves cells for a header
 * strip, a main screen area, an optional side panel and an on-screen keyboard, all sized from
 * constructor settings. On load, a background thread registers screen types from the configured
 * assemblies under their ScreenAttribute-marked interfaces. It then retries the device
 * controller's session start every 3000 ms until it succeeds, and starts license checks. Callers
 * on any thread ask for screens through InstantiateScreen and the Show methods, which move onto
 * the UI thread with Invoke, localize the new control, apply customization results, and then
 * either press default buttons or swap the control into its panel. Controls shown as persistent
 * stay in their panel across swaps; other controls are disposed when the next control is placed
 * there, and controller failures put up an error view whose confirmation closes the form.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.Licensing;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.WinGui.Providers;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Form = System.Windows.Forms.Form;
using MessageBox = System.Windows.Forms.MessageBox;
using Button = System.Windows.Forms.Button;

namespace Fensanix.Foundation.SlimScreen.WinGui
{
    /// <summary>
    /// Implements IScreenContainer on a Form. The methods that touch controls check InvokeRequired
    /// and, from another thread, re-enter themselves through Invoke, which blocks the caller until
    /// the UI thread has run them.
    /// </summary>
    public class ScreenContainer : Form, IScreenContainer
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once in the constructor. The controller gets a back reference to this form, and its
        /// Finished and exception events close the form or replace the current screen.
        /// </summary>
        private IDeviceController m_deviceController;
        /// <summary>
        /// Assembly names read by PreloadAssemblies on the background thread; each entry is parsed
        /// by the AssemblyName constructor before loading.
        /// </summary>
        private ReadOnlyCollection<string> m_screenAssemblies;
        private bool m_fullScreen;
        private bool m_sizable;
        private bool m_border;
        private Size m_initialClientSize;
        /// <summary>
        /// Whole-number percents that SetBorderStyle writes into the table's percent rows and
        /// columns.
        /// </summary>
        private int m_keyboardPercentage;
        private int m_screenPercentage;
        private bool m_keyboard;
        private bool m_headerInfo;
        private int m_headerInfoPercentage;
        private bool m_subInfo;
        /// <summary>
        /// Has effect only when m_subInfo is set; it moves the side panel from column 0 to column
        /// 4.
        /// </summary>
        private bool m_subInfoOnRightSide;

        /// <summary>
        /// Maps the FullName of each ScreenAttribute-marked interface to the type implementing it.
        /// PreloadAssemblies writes it on the background thread, LoadScreenAssembly adds to it, and
        /// InstantiateScreen reads it, so every access here is made under a lock on this instance.
        /// </summary>
        private TordeniaDictionary<string, Type> m_screenTypes = new TordeniaDictionary<string, Type>();
        /// <summary>
        /// Shown first in OnLoad and written by SetStatusText. It is never registered as
        /// persistent, so the next main-panel swap in ShowControl removes and disposes it.
        /// </summary>
        private StatusControl m_statusControl = new StatusControl();
        /// <summary>
        /// The controls last brought to the front of each of the three panels. m_currentScreen
        /// drives key interception and is handed to the customization provider as the previous
        /// screen before it is replaced.
        /// </summary>
        private Control m_currentScreen, m_currentScreenHeaderInfo, m_currentScreenSubInfo;
        /// <summary>
        /// Null when the constructor got no resource store. In that case InstantiateScreen and
        /// ShowControl skip their culture steps, and LocalizeScreen does nothing.
        /// </summary>
        private Localizer m_localizer;

        private static class Definitions
        {
            /// <summary>
            /// Milliseconds to sleep between failed TryBeginSession attempts in BeginSession; the
            /// retry loop has no attempt limit.
            /// </summary>
            public const int RECONNECT_TIMEOUT = 3000;
            /// <summary>
            /// Status texts chosen by the progress handler for progress 0 and 25; the connected
            /// text is set by the completion handler.
            /// </summary>
            public const string TEXT_INITIALIZING = "Initializing application...";
            public const string TEXT_CONNECTING = "Connecting to server...";
            public const string TEXT_CONNECTED = "Connected to server.  Waiting for instructions...";
        }

        #region properties

        /// <summary>
        /// Created only after a session has begun; it is null before that and after Dispose.
        /// </summary>
        private TordeniaLicenseServerClient m_licenseClient;
        /// <summary>
        /// The single license type requested from the license server and named in the failure
        /// message.
        /// </summary>
        private string m_mainLicenseType = "DeviceClient";
        private DateTime m_lastLicenseNotification;

        /// <summary>
        /// Controls in these lists survive the garbage pass of their own panel and are brought
        /// forward instead of being added again; ClearPersistentScreens disposes them and empties
        /// the lists.
        /// </summary>
        private Collection<Control> m_listOfPersistentControls = new Collection<Control>();
        private Collection<Control> m_listOfPersistentControlsHeaderInfo = new Collection<Control>();
        private Collection<Control> m_listOfPersistentControlsSubInfo = new Collection<Control>();
        #endregion

        #region Constructors

        /// <summary>
        /// Stores the layout and device settings, wires the controller events and builds the form.
        /// The controller is validated before its properties are logged.
        /// </summary>
        public ScreenContainer(
            ReadOnlyCollection<string> screenAssemblies,
            bool fullScreen,
            bool sizable,
            Size initialClientSize,
            bool keyboard,
            int keyboardPercentage,
            int screenPercentage,
            bool border,
            bool headerInfo,
            int headerInfoPercentage,
            bool subInfo,
            bool subInfoOnRightSide,
            IResourceStore resourceStore,
            IDeviceController deviceController)
        {
            Fensanix.Foundation.Validate.IsNotNull(deviceController, "DeviceController");
            s_log.DebugFormat(".ctor -- Start; deviceType = {0}; deviceInstanceId = {1}", deviceController.DeviceType, deviceController.DeviceInstanceId);

            m_screenAssemblies = screenAssemblies;
            m_fullScreen = fullScreen;
            m_sizable = sizable;
            m_initialClientSize = initialClientSize;
            m_keyboard = keyboard;
            m_keyboardPercentage = keyboardPercentage;
            m_border = border;
            m_headerInfo = headerInfo;
            m_headerInfoPercentage = headerInfoPercentage;
            m_subInfo = subInfo;
            m_subInfoOnRightSide = subInfoOnRightSide;
            m_screenPercentage = screenPercentage;
            m_licenseClient = null;

            m_deviceController = deviceController;
            // Gives the controller a reference back to this form before any of its events are
            // subscribed.
            m_deviceController.ScreenContainer = this;

            if (resourceStore == null)
            {
                s_log.Info(".ctor -- Start; no resourceStore is defined. This means that the localizer will NOT be initialized so NO screens will be translated.");
            }
            else
            {
                s_log.Info(".ctor -- Start; resourceStore is defined. This means that the localizer will be initialized so the screens will be translated.");
                m_localizer = new Localizer(resourceStore);
            }

            // Published as a static even when null, so GUI code that reads Localizer.GUILocalizer
            // gets the same localizer the screens here receive, or null when there is none.
            Localizer.GUILocalizer = m_localizer;

            // Finished closes the form; both exception events lead to the error screen.
            m_deviceController.Finished += m_deviceController_Finished;
            m_deviceController.UnhandledException += m_deviceController_UnhandledException;
            m_deviceController.ExceptionInDeviceController += m_deviceController_ExceptionInDeviceController;

            // Must run before SetBorderStyle, which rewrites the row styles, column styles and
            // panel visibility that the designer code creates.
            InitializeComponent();
            SetBorderStyle();
            s_log.Debug(".ctor -- Done");
        }

        /// <summary>
        /// Retrieves the licenses as specified in the properties and checks if these have a license.
        /// When we don't have a license, inform the user.
        /// </summary>
        private void m_licenseClient_LicenseFailed(object sender, TordeniaLicenseServerClient.LicenseFailedEventArgs e)
        {
            List<KeyValuePair<int, string[]>> lastErrors;

            // A warning is shown only when the client is still unlicensed for m_mainLicenseType
            // and the event reports no retries left (RetriesLeft below 1); earlier failures pass
            // without a message.
            if (!m_licenseClient.ClientIsLicensed(m_mainLicenseType, out lastErrors) &&
                e.RetriesLeft < 1)
            {
                // Invoke runs the message box on the UI thread with this form as owner, whichever
                // thread raised the event. The lambda captures lastErrors from the check above.
                this.Invoke(new EventHandler((sender2, e2) =>
                {
                    string errorText = string.Format("!!! No {0} license available for '{1}' !!!", m_mainLicenseType, m_deviceController.DeviceInstanceId);

                    if (lastErrors != null && lastErrors.Count > 0)
                    {
                        // Joins the string values of the last error, each preceded by a comma:
                        // values "A" and "B" give ", A, B". The result is appended to the default
                        // text and also passed as the third format argument.
                        string args = "";

                        if (lastErrors[lastErrors.Count - 1].Value != null)
                        {
                            foreach (string value in lastErrors[lastErrors.Count - 1].Value)
                            {
                                args += ", " + value;
                            }
                        }
                        // The key of the last error entry selects a message from the localizer's
                        // resource store. The default text plus args travels with the license
                        // type, the device id and args as format arguments.
                        errorText = m_localizer.ResourceStore.GetFensanixErrorMessage(new FensanixError(lastErrors[lastErrors.Count - 1].Key, errorText + args, new object[] { m_mainLicenseType, m_deviceController.DeviceInstanceId, args }));
                    }

                    MessageBox.Show(
                        this,
                        errorText,
                        "License Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }), sender, e);
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Applies the window mode and the table layout. Rows are 0 header, 1 header separator, 2
        /// screen, 3 keyboard separator and 4 keyboard. Columns are 0 left, 1 separator, 2 screen,
        /// 3 separator and 4 right. With the keyboard at 25 and the header at 10, row 2 gets 100 -
        /// 25 - 10 = 65 percent.
        /// </summary>
        private void SetBorderStyle()
        {
            // Full screen ignores m_sizable, m_border and the initial client size.
            if (m_fullScreen)
            {
                this.FormBorderStyle = FormBorderStyle.None;
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                // Sizable takes precedence over m_border; a fixed-size window gets a 3D border
                // only when m_border is set.
                if (m_sizable)
                {
                    this.FormBorderStyle = FormBorderStyle.Sizable;
                }
                else if (!m_border)
                {
                    this.FormBorderStyle = FormBorderStyle.None;
                }
                else
                {
                    this.FormBorderStyle = FormBorderStyle.Fixed3D;
                }

                this.WindowState = FormWindowState.Normal;
                this.ClientSize = m_initialClientSize;
                // center on screen
                this.StartPosition = FormStartPosition.CenterScreen;
            }

            // height for headerInfo
            m_tlpMain.RowStyles[0].SizeType = SizeType.Percent;
            // A zero height collapses the header row when there is no header; the 2-pixel
            // separator row below follows the same switch.
            m_tlpMain.RowStyles[0].Height = m_headerInfo ? m_headerInfoPercentage : 0;

            // separator for header info
            m_tlpMain.RowStyles[1].SizeType = SizeType.Absolute;
            m_tlpMain.RowStyles[1].Height = m_headerInfo ? 2 : 0;

            // visibility for subinfo and headerInfo
            m_pnlSubinfo.Visible = m_subInfo;
            m_pnlHeaderInfo.Visible = m_headerInfo;
            // The filler panels are the separator lines: m_pnlFiller spans the keyboard separator
            // row, m_pnlFiller2 and m_pnlFiller3 fill the vertical separator columns, and
            // m_pnlFiller4 is the header separator.
            m_pnlFiller.Visible = m_keyboard;
            m_pnlFiller2.Visible = m_keyboard || m_subInfo;
            m_pnlFiller3.Visible = m_keyboard || m_subInfo;
            m_pnlFiller4.Visible = m_headerInfo;

            // InitializeComponent puts m_pnlSubinfo in column 0 spanning rows 0 to 2; after the
            // move, column 0 is left empty and gets 0 width below.
            if (m_subInfo && m_subInfoOnRightSide)
            {
                m_tlpMain.SetColumn(m_pnlSubinfo, 4);
            }

            // height for screen
            m_tlpMain.RowStyles[2].SizeType = SizeType.Percent;
            m_tlpMain.RowStyles[2].Height = 100 - (m_keyboard ? m_keyboardPercentage : 0) - (m_headerInfo ? m_headerInfoPercentage : 0);

            // height for keyboard
            m_tlpMain.RowStyles[4].SizeType = SizeType.Percent;
            m_tlpMain.RowStyles[4].Height = m_keyboard ? m_keyboardPercentage : 0;

            // separator height
            m_tlpMain.RowStyles[3].SizeType = SizeType.Absolute;
            m_tlpMain.RowStyles[3].Height = m_keyboard ? 2 : 0;

            // width of screens
            if (m_keyboard || m_subInfo)
            {
                // Columns 1 and 3 keep the Absolute type set by InitializeComponent, so their
                // widths below are pixels while columns 0, 2 and 4 are percents.
                m_tlpMain.ColumnStyles[0].SizeType = SizeType.Percent;
                m_tlpMain.ColumnStyles[2].SizeType = SizeType.Percent;
                m_tlpMain.ColumnStyles[4].SizeType = SizeType.Percent;
            
                // With a side panel, the remaining percent goes to the panel's side and 0 to the
                // other: subinfo on the left at 70 gives 30 and 0. Without a side panel, the
                // remainder is split by integer division, so 75 gives 25 / 2 = 12 on each side.
                m_tlpMain.ColumnStyles[0].Width = m_subInfo ? !m_subInfoOnRightSide ? 100 - m_screenPercentage : 0 : (100 - m_screenPercentage) / 2;
                // At 100 percent the separator columns collapse to 0 pixels.
                m_tlpMain.ColumnStyles[1].Width = (m_screenPercentage == 100 ) ? 0 : 2;
                m_tlpMain.ColumnStyles[2].Width = m_screenPercentage;
                m_tlpMain.ColumnStyles[3].Width = (m_screenPercentage == 100 ) ? 0 : 2;
                m_tlpMain.ColumnStyles[4].Width = m_subInfo ? !m_subInfoOnRightSide ? 0 : 100 - m_screenPercentage : (100 - m_screenPercentage) / 2;
            }            
            else
            {
                // we create a layout with 5 columns where only the middle one is used and all the others have 0 width
                m_tlpMain.ColumnStyles[0].SizeType = SizeType.Percent;
                m_tlpMain.ColumnStyles[1].SizeType = SizeType.Absolute;
                m_tlpMain.ColumnStyles[2].SizeType = SizeType.Percent;
                m_tlpMain.ColumnStyles[3].SizeType = SizeType.Absolute;
                m_tlpMain.ColumnStyles[4].SizeType = SizeType.Percent;

                m_tlpMain.ColumnStyles[0].Width = 0;
                m_tlpMain.ColumnStyles[1].Width = 0;
                m_tlpMain.ColumnStyles[2].Width = 100;
                m_tlpMain.ColumnStyles[3].Width = 0;
                m_tlpMain.ColumnStyles[4].Width = 0;
            }
        }   

        /// <summary>
        /// Shows the status control and registers this form with SboHelper, then starts the
        /// background thread before base.OnLoad raises Load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Shown before the background thread starts, because the thread's progress texts are
            // displayed on it.
            ShowControl(m_statusControl, false);

            SboHelper.UiControl = this;
            
            // A plain background thread rather than the form's worker: it does not keep the process
            // alive while it retries the connection, and the RunWorkerCompleted and ProgressChanged
            // handlers below are not driven by it.
            Thread backgroundThread = new Thread(m_backgroundWorker_DoWork);
            backgroundThread.IsBackground = true;
            backgroundThread.Start();
            base.OnLoad(e);
        }

        /// <summary>
        /// Acts only while the current main screen is a BaseScreen that allows interception;
        /// otherwise the key is ignored here. Ctrl+Shift+R flips
        /// RuntimeHelperDesktop.EnableScreenCaptures. A failure in that toggle is logged at debug
        /// level and does not stop the key from being passed to the screen. KeyPreview is set in
        /// InitializeComponent, so the form sees keys before the focused control does.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            BaseScreen screen = m_currentScreen as BaseScreen;
            if (screen == null || !screen.AllowKeyInterception)
                return;
            
            try
            {
                if (e.Control && e.Shift && e.KeyCode == Keys.R)
                {
                    RuntimeHelperDesktop.EnableScreenCaptures = !RuntimeHelperDesktop.EnableScreenCaptures;
                }
            }
            catch (Exception ex)
            {
                s_log.Debug(ex);
            }
                   
            screen.InterceptKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            BaseScreen screen = m_currentScreen as BaseScreen;
            if (screen == null || !screen.AllowKeyInterception)
                return;
            
            // Enter asks RuntimeHelperDesktop to capture the application before the screen handles
            // the key.
            if (e.KeyChar == '\r')
            {
                RuntimeHelperDesktop.CaptureApplication();
            }
            screen.InterceptKeyPress(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            BaseScreen screen = m_currentScreen as BaseScreen;
            if (screen == null || !screen.AllowKeyInterception)
                return;

            screen.InterceptKeyUp(e);
        }

        #region IScreenContainer Members

        /// <summary>
        /// Registers screens from one more assembly at run time, on the calling thread. Unlike
        /// PreloadAssemblies, it does not log a failed Add before it propagates.
        /// </summary>
        public void LoadScreenAssembly(string assemblyFileName)
        {
            Assembly assembly = ReflectionHelper.LoadAssembly(new AssemblyName(assemblyFileName), true);
            // Registers each type under the full name of every interface it implements that
            // carries ScreenAttribute; Add on an existing name is left to TordeniaDictionary's
            // duplicate handling.
            foreach (Type type in assembly.GetTypes())
            {
                Type[] interfaces = type.GetInterfaces();
                foreach (Type interfaceType in interfaces)
                {
                    object[] attrs = interfaceType.GetCustomAttributes(typeof(ScreenAttribute), false);
                    if (attrs != null && attrs.Length > 0)
                    {
                        s_log.DebugFormat("LoadScreenAssembly -- Found screen: '{0}' implements interface '{1}'", type.FullName, interfaceType.FullName);

                        // Locked because PreloadAssemblies may be filling the same dictionary on
                        // the background thread.
                        lock (m_screenTypes)
                        {
                            m_screenTypes.Add(interfaceType.FullName, type);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the implementation registered for screenInterfaceType on the UI thread, where
        /// the new control and the culture changes belong. A call from another thread is forwarded
        /// with Invoke and gets the screen back as the Invoke result. The lookup key is the
        /// interface's FullName, which matches how both loaders register types.
        /// </summary>
        public object InstantiateScreen(Type screenInterfaceType, CultureInfo screenCultureInfo)
        {
            if (this.InvokeRequired)
            {
                return this.Invoke(new InstantiateScreenDelegate(InstantiateScreen), screenInterfaceType, screenCultureInfo);
            }

            s_log.DebugFormat("InstantiateScreen -- Start; screenInterfaceType = {0}; screenCultureInfo = {1}", screenInterfaceType.FullName, screenCultureInfo);

            Type screenType = null;

            lock (m_screenTypes)
            {
                // A missing key and a null entry both throw TypeLoadException carrying the
                // interface name.
                if (!m_screenTypes.TryGetValue(screenInterfaceType.FullName, out screenType) ||
                    screenType == null)
                {
                    throw new TypeLoadException(screenInterfaceType.FullName);
                }
            }

            if (screenCultureInfo != null)
            {
                // Both cultures are set on the UI thread, since the method only gets here after
                // the Invoke check; ShowControl later restores CurrentUICulture from the resource
                // store's DefaultCulture.
                Thread.CurrentThread.CurrentCulture = screenCultureInfo;
                Thread.CurrentThread.CurrentUICulture = screenCultureInfo;
                // Only set when a localizer exists; without a resource store m_localizer is null
                // here.
                if (m_localizer != null)
                    m_localizer.ResourceStore.DefaultCulture = screenCultureInfo;
                s_log.DebugFormat("InstantiateScreen -- The cultureInfo '{0}' is set on the current thread and on the resource store of the localizer.", screenCultureInfo);
            }
            else
            {
                s_log.Debug("InstantiateScreen -- No cultureInfo set on the current thread and resource store because no cultureInfo is given to the function.");
            }

            s_log.DebugFormat("InstantiateScreen -- Creating screen of type '{0}'", screenType);
            // The screen type needs a public parameterless constructor; otherwise
            // Activator.CreateInstance throws.
            object screen = Activator.CreateInstance(screenType);

            s_log.DebugFormat("InstantiateScreen -- Localize and set localizer on screen");
            // Localization errors are caught and logged inside LocalizeScreen and never reach the
            // caller.
            LocalizeScreen(screen, m_localizer);

            s_log.Debug("InstantiateScreen -- Done");
            return screen;
        }

        /// <summary>
        /// The second check catches an object that is not a Control, because the as cast yields
        /// null for it. The move to the UI thread happens inside ShowControl.
        /// </summary>
        public void ShowScreen(object initializedScreen, bool isPersistent)
        {
            s_log.Debug("ShowScreen -- Start");

            Fensanix.Foundation.Validate.IsNotNull(initializedScreen, "initializedScreen");
            Control control = initializedScreen as Control;
            Fensanix.Foundation.Validate.IsNotNull(control, "control");

            ShowControl(control, isPersistent);

            s_log.Debug("ShowScreen -- Done");
        }

        /// <summary>
        /// Same checks as ShowScreen, routed to the header panel.
        /// </summary>
        public void ShowHeaderInfoScreen(object initializedScreen, bool isPersistent)
        {
            s_log.Debug("ShowHeaderInfoScreen -- Start");

            Fensanix.Foundation.Validate.IsNotNull(initializedScreen, "initializedScreen");
            Control control = initializedScreen as Control;
            Fensanix.Foundation.Validate.IsNotNull(control, "control");

            ShowControlHeaderInfo(control, isPersistent);

            s_log.Debug("ShowHeaderInfoScreen -- Done");
        }

        /// <summary>
        /// Same checks as ShowScreen, routed to the side panel.
        /// </summary>
        public void ShowSubInfoScreen(object initializedScreen, bool isPersistent)
        {
            s_log.Debug("ShowSubControl -- Start");

            Fensanix.Foundation.Validate.IsNotNull(initializedScreen, "initializedScreen");
            Control control = initializedScreen as Control;
            Fensanix.Foundation.Validate.IsNotNull(control, "control");

            ShowControlSubInfo(control, isPersistent);
           
            s_log.Debug("ShowSubControl -- Done");
        }
        
        #endregion

        #region Reflection

        /// <summary>
        /// Runs on the background thread from m_backgroundWorker_DoWork. It first loads the
        /// executing assembly through ReflectionHelper, then each configured screen assembly. Names
        /// that load as null are logged and skipped, and only the assemblies that loaded are
        /// scanned. A type is keyed by the FullName of each of its interfaces that carries
        /// ScreenAttribute itself (inherit is false), so a type implementing two such interfaces is
        /// registered twice.
        /// </summary>
        private void PreloadAssemblies()
        {
            s_log.Debug("PreloadAssemblies -- Start");

            // load in referenced assemblies of this base assembly
            ReflectionHelper.LoadAssembly(Assembly.GetExecutingAssembly().GetName(), true);
            s_log.Debug("PreloadAssemblies -- Loaded all referenced assemblies");

            // load the device screen assemblies
            List<Assembly> assemblies = new List<Assembly>();
            foreach (string assemblyFile in m_screenAssemblies)
            {
                Assembly assembly = ReflectionHelper.LoadAssembly(new AssemblyName(assemblyFile), true);
                if (assembly == null)
                {
                    s_log.WarnFormat("PreloadAssemblies -- Failed to load screen assembly {0}", assemblyFile);
                    continue;
                }

                s_log.DebugFormat("PreloadAssemblies -- Loaded screen assembly {0}", assemblyFile);
                assemblies.Add(assembly);
            }

            // iterate over all assemblies that were loaded and register all the device screen types by interface 
            foreach (Assembly assembly in assemblies)
            {
                foreach (Type type in assembly.GetTypes())
                {
                    Type[] interfaces = type.GetInterfaces();
                    foreach (Type interfaceType in interfaces)
                    {
                        object[] attrs = interfaceType.GetCustomAttributes(typeof(ScreenAttribute), false);
                        if (attrs != null && attrs.Length > 0)
                        {
                            s_log.DebugFormat("PreloadAssemblies -- Found screen: '{0}' implements interface '{1}'", type.FullName, interfaceType.FullName);

                            lock (m_screenTypes)
                            {
                                try
                                {
                                    // A failing Add is logged with the interface name and
                                    // rethrown; this can happen, for example, with a second type
                                    // for the same interface if TordeniaDictionary rejects
                                    // duplicates. The rethrow ends the preload before BeginSession
                                    // runs.
                                    m_screenTypes.Add(interfaceType.FullName, type);
                                }
                                catch (Exception exc)
                                {
                                    s_log.Error(string.Format("PreloadAssemblies: Add screen type '{0}' failed", interfaceType.FullName), exc);
                                    throw;
                                }
                            }
                        }
                    }
                }
            }

            s_log.Debug("PreloadAssemblies -- Done");
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Thread entry started in OnLoad. Screen types are registered before the session loop
        /// starts, and the method returns only after a session has begun and licensing has started.
        /// </summary>
        private void m_backgroundWorker_DoWork()
        {
            s_log.Debug("m_backgroundWorker_DoWork -- Start");

            PreloadAssemblies();

            BeginSession();

            s_log.Info("m_backgroundWorker_DoWork -- Done -- Connected");
        }

        /// <summary>
        /// Sets the connected text through SetStatusText, which moves itself onto the UI thread
        /// when needed.
        /// </summary>
        private void m_backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            s_log.Debug("m_backgroundWorker_RunWorkerCompleted -- Start");
            SetStatusText(Definitions.TEXT_CONNECTED);
            s_log.Debug("m_backgroundWorker_RunWorkerCompleted -- Done");
        }

        /// <summary>
        /// Subscribes to progress before the first attempt, so status texts raised during
        /// TryBeginSession reach the status control. The loop blocks this thread until
        /// TryBeginSession returns true, sleeping RECONNECT_TIMEOUT between failures; five failures
        /// delay the start by about 15 seconds.
        /// </summary>
        private void BeginSession()
        {
            m_deviceController.BeginSessionProgressChanged += m_deviceController_BeginSessionProgressChanged;
            while (!m_deviceController.TryBeginSession())
            {
                s_log.InfoFormat("m_backgroundWorker_DoWork -- Failed to connect to server, retry in {0} ms", Definitions.RECONNECT_TIMEOUT);
                Thread.Sleep(Definitions.RECONNECT_TIMEOUT);
            }

            //licensing
            m_licenseClient = new TordeniaLicenseServerClient();
            // The host comes from the device controller and the port is fixed, so a host "srv"
            // becomes "srv:9997".
            m_licenseClient.LicenseServerAddress = string.Format("{0}:9997", m_deviceController.LicenseServerAddress);
            m_licenseClient.OnLicenseFailed += m_licenseClient_LicenseFailed;
            // Starts checks for the main license type under this device's instance id; failures
            // come back through m_licenseClient_LicenseFailed.
            m_licenseClient.Start(new List<string> { m_mainLicenseType }, m_deviceController.DeviceInstanceId);
            m_lastLicenseNotification = DateTime.Now;
        }

        /// <summary>
        /// Forwards the controller's UserState to SetStatusText on the UI thread. Invoke binds it
        /// to the string parameter, so UserState has to be a string or null, and the controller
        /// waits until the text is set.
        /// </summary>
        void m_deviceController_BeginSessionProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.Invoke(new SetStatusTextDelegate(SetStatusText), new object[] { e.UserState });
        }

        /// <summary>
        /// Re-enters itself through Invoke when called off the UI thread, so the status control is
        /// written only on the UI thread.
        /// </summary>
        private void SetStatusText(string text)
        {
            s_log.Debug("SetStatusText -- Start");

            if (this.InvokeRequired)
            {
                s_log.Debug("SetStatusText -- Invoke required, about to invoke");
                this.Invoke(new SetStatusTextDelegate(SetStatusText), text);
                s_log.Debug("SetStatusText -- Done (Invoked)");
                return;
            }

            s_log.Debug("SetStatusText -- No invoke required");
            m_statusControl.Message = text;
            s_log.Debug("SetStatusText -- Done");
        }

        /// <summary>
        /// Disposes every non-null control kept in the three persistent lists and empties the
        /// lists. Disposing a control also removes it from its panel.
        /// </summary>
        public void ClearPersistentScreens()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(ClearPersistentScreens));
            }
            else
            {
                foreach (Control control in m_listOfPersistentControls)
                {
                    if (control != null)
                    {
                        control.Dispose();
                    }
                }

                m_listOfPersistentControls.Clear();

                foreach (Control control in m_listOfPersistentControlsHeaderInfo)
                {
                    if (control != null)
                    {
                        control.Dispose();
                    }
                }

                m_listOfPersistentControlsHeaderInfo.Clear();

                foreach (Control control in m_listOfPersistentControlsSubInfo)
                {
                    if (control != null)
                    {
                        control.Dispose();
                    }
                }

                m_listOfPersistentControlsSubInfo.Clear();
            }
        }

        /// <summary>
        /// Places a control in the main screen panel, unless customization names default buttons to
        /// press at once; in that case it presses them instead of showing the control. For a
        /// BaseScreen it first applies customization parameters, the list row filter and sort, and
        /// the load-event component values; any other control, such as the status control, goes
        /// straight to the swap at the end. Exceptions are logged and rethrown, and a caller that
        /// came through Invoke receives them on its own thread.
        /// </summary>
        private void ShowControl(Control control, bool isPersistent)
        {
            try
            {
                Fensanix.Foundation.Validate.IsNotNull(control, "control");

                if (this.InvokeRequired)
                {
                    this.Invoke(new ShowControlDelegate(ShowControl), new object[] { control, isPersistent });
                    return;
                }
                // Restores the culture chosen in InstantiateScreen, because the UI thread's
                // culture may have been changed since; this is skipped without a localizer.
                if (m_localizer != null)
                    Thread.CurrentThread.CurrentUICulture = m_localizer.ResourceStore.DefaultCulture;

                List<Button> listOfDefaultButtonsToBeClicked = new List<Button>();

                BaseScreen baseScreen = control as BaseScreen;
                // A static slot: the screen being set up sees m_pnlScreens as its parent until the
                // slot is reset to null after the customization steps below.
                BaseScreen.ParentControl = m_pnlScreens;
                bool aBackButtonWasPressedBefore = false;
                FieldInfo dataSetField = null;
                DataSet inputParameterDataSet = null;
                if (baseScreen != null)
                {
                    // Takes the first instance field whose type is exactly DataSet, public or not,
                    // as the screen's input data; a field typed as a DataSet subclass does not
                    // match. A data set with no tables counts as no data, so the list
                    // customization below is skipped.
                    dataSetField = baseScreen.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Where(prop => prop.FieldType == typeof(DataSet)).FirstOrDefault();

                    if (dataSetField != null)
                    {
                        inputParameterDataSet = (System.Data.DataSet)dataSetField.GetValue(baseScreen);
                        if (inputParameterDataSet != null)
                        {
                            if (inputParameterDataSet.Tables.Count == 0)
                            {
                                inputParameterDataSet = null;
                            }
                        }
                    }

                    // The static back flag is consumed here: it is read once and cleared, so it
                    // affects only this show, where it stops default buttons from being pressed.
                    aBackButtonWasPressedBefore = BaseScreen.BackWasPressed;
                    BaseScreen.BackWasPressed = false;

                    bool updateCustomizationComplete = false;
                    //if screen's parameters are changed -> Update CustomizationSource's parameter with screen's parameter
                    if (!BaseScreen.DoNotUseCustomization || BaseScreen.IsCustomizable)
                    {
                        TordeniaDictionary<string, string> screenParameters;
                        List<string> parameterKeysToRetainFromSourceScreen;

                        CustomizationProvider.ExtractCustomizationValues(baseScreen, inputParameterDataSet,
                                                                        out screenParameters,
                                                                        out parameterKeysToRetainFromSourceScreen);

                        CustomizationProvider.SetCustomizationParameters(screenParameters,
                                                                        parameterKeysToRetainFromSourceScreen);
                        CustomizationProvider.UpdatePreviousScreenParameters(m_currentScreen,
                                                                        screenParameters,
                                                                        parameterKeysToRetainFromSourceScreen);
                        updateCustomizationComplete = true;
                    }

                    // List customization runs only for a non-customizable screen that has no
                    // initial error key and has table data; a null result changes nothing.
                    if (!BaseScreen.DoNotUseCustomization && !BaseScreen.IsCustomizable &&
                        (baseScreen != null && !baseScreen.HasInitialErrorKey && inputParameterDataSet != null))
                    {
                        TordeniaDictionary<string, string> customizationResult =
                            CustomizationProvider.GetCustomizationResult(baseScreen.WorkflowId,
                                                                         baseScreen.ScreenId,
                                                                         CustomizationProvider.ListDataLoadEvent,
                                                                         CustomizationProvider.GetCustomizationParameters());
                        if (customizationResult != null)
                        {
                            string rowFilter = "";
                            string sort = "";

                            // TryGetValue leaves null for a missing key, which IsNullOrWhiteSpace
                            // treats the same as an empty value.
                            customizationResult.TryGetValue("RowFilter", out rowFilter);
                            customizationResult.TryGetValue("Sort", out sort);

                            if (!string.IsNullOrWhiteSpace(rowFilter) || !string.IsNullOrWhiteSpace(sort))
                            {
                                ShowCustomizationNotificationForTextBox(baseScreen);

                                //if screen has a list -> It's dataset will be sorted and filtered
                                DataView dataView = new DataView(inputParameterDataSet.Tables[0])
                                {
                                    RowFilter = rowFilter,
                                    Sort = sort
                                };
                                // The filtered and sorted view is copied into a new table, which
                                // replaces every table of the input set. With RowFilter "Qty > 0"
                                // and Sort "Name", five rows where two have Qty 0 become three
                                // rows ordered by Name. Only Tables[0] is read, so any other
                                // tables are dropped.
                                DataTable sortedTable = dataView.ToTable();

                                inputParameterDataSet.Tables.Clear();
                                inputParameterDataSet.Tables.Add(sortedTable);

                                // The screen's RefreshDataSet method, public or not and found by
                                // name, is called with no arguments to pick up the new table; a
                                // screen without such a method is left as it is.
                                baseScreen.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                                                .Where(prop => prop.Name == "RefreshDataSet")
                                                .FirstOrDefault()?.Invoke(baseScreen, new object[] { });
                            }
                            else
                            {
                                s_log.DebugFormat("CustomizationProvider.GetCustomizationResult returned empty RowFilter and Sort for screen {0} in the {1} flow. No customization applied.", baseScreen.ScreenId, baseScreen.WorkflowId);
                            }
                        }
                    }

                    // Creates the control's handle before the notification icon is set and before
                    // the second parameter pass reads values from the screen.
                    baseScreen.CreateControl();
                    baseScreen.ShowTextBoxNotificationIconIfNeeded();


                    //update customization parameters
                    if (!BaseScreen.DoNotUseCustomization || BaseScreen.IsCustomizable)
                    {

                        TordeniaDictionary<string, string> screenParameters;
                        List<string> parameterKeysToRetainFromSourceScreen;

                        CustomizationProvider.ExtractCustomizationValues(baseScreen, inputParameterDataSet,
                                                                        out screenParameters,
                                                                        out parameterKeysToRetainFromSourceScreen);

                        if (updateCustomizationComplete)
                        {
                            CustomizationProvider.UpdateCustomizationParameters(screenParameters);
                        }
                        else
                        {
                            CustomizationProvider.SetCustomizationParameters(screenParameters,
                                                                            parameterKeysToRetainFromSourceScreen);
                            CustomizationProvider.UpdatePreviousScreenParameters(m_currentScreen,
                                                                             screenParameters,
                                                                             parameterKeysToRetainFromSourceScreen);
                        }

                    }                   

                }


                // Default-button and load-event customization apply to the same kind of screen as
                // the list step, but do not need table data.
                if (!BaseScreen.DoNotUseCustomization && !BaseScreen.IsCustomizable &&
                    (baseScreen != null && !baseScreen.HasInitialErrorKey))
                {
                    List<string> keyList = new List<string>();
                    // An empty id leaves no candidate; otherwise the id is turned into a button
                    // through GetButtonsFromIds.
                    string defaultButtonId = CustomizationProvider.GetDefaultButtonWithTimeZero(baseScreen.WorkflowId, baseScreen.ScreenId);
                    //This button should be clicked only, if we visited the screen for the first time, not, when we choose the Back Button
                    if (!string.IsNullOrEmpty(defaultButtonId))
                    {
                        keyList.Add(defaultButtonId);
                    }
                    if (keyList.Count > 0)
                    {
                        listOfDefaultButtonsToBeClicked = baseScreen.GetButtonsFromIds(keyList);
                    }

                    try
                    {
                        TordeniaDictionary<string, string> customizationResult = CustomizationProvider.GetCustomizationResult(baseScreen.WorkflowId,
                                                                                                                         baseScreen.ScreenId,
                                                                                                                         CustomizationProvider.LoadEvent,
                                                                                                                         CustomizationProvider.GetCustomizationParameters());
                        //Set customizable component values 
                        baseScreen.SetComponentValues(customizationResult);

                        //Do whatever is needed after customization has been completed
                        baseScreen.AfterCustomization();
                    }
                    catch (Exception ex)
                    {
                        // A customization failure does not stop the show: it is logged and its
                        // message is stored on the screen as the initial error key.
                        s_log.Error(ex);
                        baseScreen.SetInitialErrorKey(ex.Message);
                    }

                    // Ids the screen itself reports after customization override the time-zero
                    // button. A timeout of 0 presses them now; any other timeout empties the list,
                    // so nothing is pressed here.
                    if (baseScreen.DefaultButtonIdsToClick.Count > 0)
                    {
                        if (baseScreen.DefaultButtonClickTimeout == 0)
                        {
                            listOfDefaultButtonsToBeClicked = baseScreen.GetButtonsFromIds(baseScreen.DefaultButtonIdsToClick);
                        }
                        else
                        {
                            listOfDefaultButtonsToBeClicked = new List<Button>();
                        }
                    }
                }

                BaseScreen.ParentControl = null;

                //Check all default buttons
                bool allTheButtonsAreEnabled = true;

                // One hidden or disabled button cancels every click and the screen is shown
                // instead: with button A enabled and B disabled, neither is pressed.
                foreach (Button button in listOfDefaultButtonsToBeClicked)
                {
                    if (!button.Visible || !button.Enabled)
                    {
                        allTheButtonsAreEnabled = false;
                        s_log.Debug("Button with Id " + button.Name + " on screen " + baseScreen.ScreenId + " in the " + baseScreen.WorkflowId + " flow. Skipping every click");
                        break;
                    }
                }

                // When buttons are pressed, the control is not added to the panel and
                // m_currentScreen stays unchanged, so the screen shown before remains in front.
                if (listOfDefaultButtonsToBeClicked.Count > 0 && !aBackButtonWasPressedBefore && allTheButtonsAreEnabled)
                {
                    foreach (Button button in listOfDefaultButtonsToBeClicked)
                    {
                        if (button.Visible && button.Enabled)
                        {
                            button.PerformClick();
                        }
                    }
                }
                else
                {
                    // Clean garbage
                    for (int index = m_pnlScreens.Controls.Count - 1; index >= 0; index--)
                    {
                        // The loop walks backwards because Dispose removes the child from
                        // m_pnlScreens.Controls, which would shift later indexes in a forward
                        // loop; persistent children are kept.
                        if (!m_listOfPersistentControls.Contains(m_pnlScreens.Controls[index]))
                        {
                            m_pnlScreens.Controls[index].Dispose();
                        }
                    }

                    // A persistent control is still in the panel from an earlier show, so it is
                    // only docked and brought forward, not added again.
                    if (!m_listOfPersistentControls.Contains(control))
                    {
                        m_pnlScreens.Controls.Add(control);
                    }

                    control.Dock = DockStyle.Fill;
                    if (isPersistent && !m_listOfPersistentControls.Contains(control))
                    {
                        m_listOfPersistentControls.Add(control);
                    }

                    m_currentScreen = control;

                    m_currentScreen.Focus();
                    m_currentScreen.BringToFront();

                    // HandleDefaultButtonClick runs only outside customization mode, when no back
                    // press was consumed and all listed buttons were usable; for a control that is
                    // not a BaseScreen, baseScreen is null and the null-conditional call is
                    // skipped.
                    if (!BaseScreen.IsCustomizable && !aBackButtonWasPressedBefore && allTheButtonsAreEnabled)
                    {
                        baseScreen?.HandleDefaultButtonClick();
                    }
                }

            }
            catch (Exception ex)
            {
                s_log.Error("Error while showing control: ", ex);
                throw;
            }
        }

        /// <summary>
        /// Turns on the default notification image of the screen's customizable text box, found by
        /// reflection as a field of a Foundation.WinGui.TextBox type carrying
        /// ControlCustomizationAttribute. With zero such fields, several of them, or a null field
        /// value, nothing is shown.
        /// </summary>
        public void ShowCustomizationNotificationForTextBox(BaseScreen screen)
        {
            List<FieldInfo> textBoxFieldList = screen.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(f => typeof(Foundation.WinGui.TextBox).IsAssignableFrom(f.FieldType) && f.GetCustomAttributes(typeof(ControlCustomizationAttribute), false).Any()).ToList();
            if (textBoxFieldList.Count == 1)
            {
                if (textBoxFieldList[0].GetValue(screen) is Foundation.WinGui.TextBox textbox)
                {
                    //Use the default notification image
                    textbox.NotificationImage = textbox.DefaultNotificationImage;
                    //Shown
                    textbox.ShowNotification = true;
                }
            }
        }

        /// <summary>
        /// Uses the same garbage pass and persistence rule as the main panel, without customization
        /// or default buttons. The previous non-persistent header control is disposed before the
        /// new one is docked and added.
        /// </summary>
        private void ShowControlHeaderInfo(Control control, bool isPersistent)
        {
            try
            {
                Fensanix.Foundation.Validate.IsNotNull(control, "control");

                if (this.InvokeRequired)
                {
                    this.Invoke(new ShowControlDelegate(ShowControlHeaderInfo), new object[] { control, isPersistent });
                    return;
                }

                // Clean garbage
                for (int index = m_pnlHeaderInfo.Controls.Count - 1; index >= 0; index--)
                {
                    if (!m_listOfPersistentControlsHeaderInfo.Contains(m_pnlHeaderInfo.Controls[index]))
                    {
                        m_pnlHeaderInfo.Controls[index].Dispose();
                    }
                }

                control.Dock = DockStyle.Fill;

                if (!m_listOfPersistentControlsHeaderInfo.Contains(control))
                {
                    m_pnlHeaderInfo.Controls.Add(control);
                }

                if (isPersistent && !m_listOfPersistentControlsHeaderInfo.Contains(control))
                {
                    m_listOfPersistentControlsHeaderInfo.Add(control);
                }

                m_currentScreenHeaderInfo = control;

                m_currentScreenHeaderInfo.Focus();
                m_currentScreenHeaderInfo.BringToFront();
            }
            catch (Exception ex)
            {
                s_log.Error("Error while showing control for header info: ", ex);
                throw;
            }
        }

        /// <summary>
        /// Mirrors ShowControlHeaderInfo for the side panel, with its own persistent list; a
        /// control kept as persistent in one panel is not protected in another.
        /// </summary>
        private void ShowControlSubInfo(Control control, bool isPersistent)
        {
            try
            {
                Fensanix.Foundation.Validate.IsNotNull(control, "control");

                if (this.InvokeRequired)
                {
                    this.Invoke(new ShowSubControlDelegate(ShowControlSubInfo), new object[] { control, isPersistent });
                    return;
                }

                // Clean garbage
                for (int index = m_pnlSubinfo.Controls.Count - 1; index >= 0; index--)
                {
                    if (!m_listOfPersistentControlsSubInfo.Contains(m_pnlSubinfo.Controls[index]))
                    {
                        m_pnlSubinfo.Controls[index].Dispose();
                    }
                }

                control.Dock = DockStyle.Fill;

                if (!m_listOfPersistentControlsSubInfo.Contains(control))
                {
                    m_pnlSubinfo.Controls.Add(control);
                }

                if (isPersistent && !m_listOfPersistentControlsSubInfo.Contains(control))
                {
                    m_listOfPersistentControlsSubInfo.Add(control);
                }

                m_currentScreenSubInfo = control;

                m_currentScreenSubInfo.Focus();
                m_currentScreenSubInfo.BringToFront();
            }
            catch (Exception ex)
            {
                s_log.Error("Error while showing control for sub screens: ", ex);
                throw;
            }
        }

        /// <summary>
        /// Both controller exception events lead to the same error screen.
        /// </summary>
        private void m_deviceController_ExceptionInDeviceController(object sender, UnhandledExceptionEventArgs e)
        {
            s_log.Debug("m_deviceController_ExceptionInDeviceController -- Start");
            DisplayException(e.Exception);
            s_log.Debug("m_deviceController_ExceptionInDeviceController -- Done");
        }

        private void m_deviceController_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            s_log.Debug("m_deviceController_UnhandledException -- Start");
            DisplayException(e.Exception);
            s_log.Debug("m_deviceController_UnhandledException -- Done");
        }

        /// <summary>
        /// Builds a new error control and shows it through ShowControl as a non-persistent main
        /// screen; a null exception gets a fixed text. Its Ok event closes the form.
        /// </summary>
        private void DisplayException(Exception ex)
        {
            s_log.Debug("DisplayException -- Start");
            ErrorControl errorControl = new ErrorControl();
            if (ex == null)
            {
                s_log.Error("DisplayException -- No exception details available");
                errorControl.ErrorText = "An error occured in the application, but no further details are available.  The application will shut down.";
            }
            else
            {
                s_log.Error("DisplayException -- Exception: ", ex);
                errorControl.ErrorText = ex.ToString();
            }
            errorControl.Ok += errorControl_Ok;
            ShowControl(errorControl, false);
            s_log.Debug("DisplayException -- Done");
        }

        private void errorControl_Ok(object sender, EventArgs e)
        {
            s_log.Debug("errorControl_Ok -- Start");
            ExitApplication();
            s_log.Debug("errorControl_Ok -- Done");
        }

        /// <summary>
        /// The end of the session closes the form through ExitApplication.
        /// </summary>
        private void m_deviceController_Finished(object sender, EventArgs e)
        {
            s_log.Debug("m_deviceController_Finished -- Start");
            ExitApplication();
            s_log.Debug("m_deviceController_Finished -- Start");
        }

        #endregion

        #region Exiting

        /// <summary>
        /// Close must run on the form's thread; Invoke blocks the calling thread until Close has
        /// returned.
        /// </summary>
        private void ExitApplication()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(Close));
                return;
            }

            Close();
        }

        #endregion

        #region Localization

        /// <summary>
        /// Gives the localizer to screens implementing ILocalizableScreen and, when the screen is
        /// also a Control, translates it through LocalizeControl; any other object is left
        /// untranslated. Errors are logged and swallowed, so the caller always gets the screen back
        /// as created.
        /// </summary>
        private static void LocalizeScreen(object screen, Localizer screenLocalizer)
        {
            try
            {
                if (screenLocalizer != null)
                {
                    s_log.Debug("LocalizeScreen -- Localizer is available");
                    ILocalizableScreen localizableScreen = screen as ILocalizableScreen;
                    if (localizableScreen != null)
                    {
                        s_log.Debug("LocalizeScreen -- Setting localizer on screen.");
                        localizableScreen.ScreenLocalizer = screenLocalizer;
                        Control control = screen as Control;
                        if (control != null)
                        {
                            s_log.Debug("LocalizeScreen -- Localizing the control.");
                            screenLocalizer.LocalizeControl(control);
                            s_log.Debug("LocalizeScreen -- Done localizing the control.");
                        }
                    }
                    else
                    {
                        if (s_log.IsDebugEnabled)
                        {
                            s_log.DebugFormat("LocalizeScreen -- Screen has no ILocalizableScreen interface. So no localizer set.");
                        }
                    }
                }
                else
                {
                    if (s_log.IsDebugEnabled)
                    {
                        s_log.DebugFormat("LocalizeScreen -- No localizer found. So the localizer can not be set on screen");
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Error("LocalizeScreen -- Error when localization screen", ex);
            }
        }

        #endregion

        /// <summary>
        /// Maps progress to status text. 0 and 25 select fixed texts, and 50 or above shows
        /// UserState's text when there is one. Any other value, such as 10 or 30, leaves the status
        /// unchanged.
        /// </summary>
        private void m_backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            switch (e.ProgressPercentage)
            {
                case 0:
                    SetStatusText(Definitions.TEXT_INITIALIZING);
                    break;

                case 25:
                    SetStatusText(Definitions.TEXT_CONNECTING);
                    break;

                default:
                    if (e.ProgressPercentage >= 50)
                    {
                        if (e.UserState != null)
                        {
                            SetStatusText(e.UserState.ToString());
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Closes the license client when one was started. The finally clears the field even if
        /// Close throws, so a second Dispose does not call Close again.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (m_licenseClient != null)
                {
                    try
                    {
                        m_licenseClient.Close();
                    }
                    finally
                    {
                        m_licenseClient = null;
                    }
                }

            }
            base.Dispose(disposing);
        }
        #endregion

        #region delegates

        /// <summary>
        /// Signatures used to re-enter methods through Control.Invoke; the argument arrays passed
        /// with them must match these parameter lists.
        /// </summary>
        private delegate void SetStatusTextDelegate(string text);
        private delegate void ShowControlDelegate(Control control, bool isPersistent);
        private delegate void ShowControlHeaderInfoDelegate(Control control, bool isPersistent);
        private delegate void ShowSubControlDelegate(Control control, bool isPersistent);
        private delegate object InstantiateScreenDelegate(Type screenInterfaceType, CultureInfo screenCultureInfo);
        #endregion
        #region InitializeComponent

        /// <summary>
        /// Five-by-five layout grid. Row 0 holds the header panel in column 2, and the side panel
        /// sits in column 0 spanning rows 0 to 2. Row 2 holds the screen panel in column 2, and row
        /// 4 the keyboard across all columns. Rows 1 and 3 and columns 1 and 3 hold the separator
        /// fillers.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel m_tlpMain;
        private System.Windows.Forms.Panel m_pnlScreens;
        /// <summary>
        /// Spans all five columns of row 4; only that row's height changes with m_keyboard.
        /// </summary>
        private AlphaNumericKeyboard m_keyboardControl;
        private System.Windows.Forms.Panel m_pnlFiller;
        private System.Windows.Forms.Panel m_pnlFiller2;
        private System.Windows.Forms.Panel m_pnlFiller3;
        private System.Windows.Forms.Panel m_pnlFiller4;
        private System.Windows.Forms.Panel m_pnlHeaderInfo;
        private System.Windows.Forms.Panel m_pnlSubinfo;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Designer-built layout whose row styles, column styles and panel visibility
        /// SetBorderStyle later overwrites. KeyPreview lets the form's key overrides see keys
        /// before the focused control does.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScreenContainer));
            this.m_tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.m_pnlSubinfo = new System.Windows.Forms.Panel();
            this.m_pnlHeaderInfo = new System.Windows.Forms.Panel();
            this.m_pnlFiller4 = new System.Windows.Forms.Panel();
            this.m_pnlScreens = new System.Windows.Forms.Panel();
            this.m_keyboardControl = new AlphaNumericKeyboard();
            this.m_pnlFiller = new System.Windows.Forms.Panel();
            this.m_pnlFiller2 = new System.Windows.Forms.Panel();
            this.m_pnlFiller3 = new System.Windows.Forms.Panel();
            this.m_tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tlpMain
            // 
            this.m_tlpMain.ColumnCount = 5;
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.m_tlpMain.Controls.Add(this.m_pnlSubinfo, 0, 0);
            this.m_tlpMain.Controls.Add(this.m_pnlHeaderInfo, 2, 0);
            this.m_tlpMain.Controls.Add(this.m_pnlFiller4, 2, 1);
            this.m_tlpMain.Controls.Add(this.m_pnlScreens, 2, 2);
            this.m_tlpMain.Controls.Add(this.m_keyboardControl, 0, 4);
            this.m_tlpMain.Controls.Add(this.m_pnlFiller, 0, 3);
            this.m_tlpMain.Controls.Add(this.m_pnlFiller2, 1, 0);
            this.m_tlpMain.Controls.Add(this.m_pnlFiller3, 3, 0);
            this.m_tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tlpMain.Location = new System.Drawing.Point(0, 0);
            this.m_tlpMain.Margin = new System.Windows.Forms.Padding(0);
            this.m_tlpMain.Name = "m_tlpMain";
            this.m_tlpMain.RowCount = 5;
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tlpMain.Size = new System.Drawing.Size(553, 338);
            this.m_tlpMain.TabIndex = 0;
            // 
            // m_pnlSubinfo
            // 
            this.m_pnlSubinfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlSubinfo.Location = new System.Drawing.Point(0, 0);
            this.m_pnlSubinfo.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlSubinfo.Name = "m_pnlSubinfo";
            this.m_tlpMain.SetRowSpan(this.m_pnlSubinfo, 3);
            this.m_pnlSubinfo.Size = new System.Drawing.Size(54, 252);
            this.m_pnlSubinfo.TabIndex = 8;
            // 
            // m_pnlHeaderInfo
            // 
            this.m_pnlHeaderInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlHeaderInfo.Location = new System.Drawing.Point(56, 0);
            this.m_pnlHeaderInfo.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlHeaderInfo.Name = "m_pnlHeaderInfo";
            this.m_pnlHeaderInfo.Size = new System.Drawing.Size(439, 33);
            this.m_pnlHeaderInfo.TabIndex = 7;
            // 
            // m_pnlFiller4
            // 
            this.m_pnlFiller4.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.m_pnlFiller4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlFiller4.Location = new System.Drawing.Point(56, 33);
            this.m_pnlFiller4.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlFiller4.Name = "m_pnlFiller4";
            this.m_pnlFiller4.Size = new System.Drawing.Size(439, 1);
            this.m_pnlFiller4.TabIndex = 6;
            // 
            // m_pnlScreens
            // 
            this.m_pnlScreens.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlScreens.Location = new System.Drawing.Point(56, 35);
            this.m_pnlScreens.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlScreens.Name = "m_pnlScreens";
            this.m_pnlScreens.Size = new System.Drawing.Size(439, 217);
            this.m_pnlScreens.TabIndex = 2;
            // 
            // m_keyboardControl
            // 
            this.m_keyboardControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_tlpMain.SetColumnSpan(this.m_keyboardControl, 5);
            this.m_keyboardControl.Location = new System.Drawing.Point(23, 257);
            this.m_keyboardControl.Margin = new System.Windows.Forms.Padding(23, 3, 23, 3);
            this.m_keyboardControl.Name = "m_keyboardControl";
            this.m_keyboardControl.Size = new System.Drawing.Size(507, 78);
            this.m_keyboardControl.TabIndex = 1;
            // 
            // m_pnlFiller
            // 
            this.m_pnlFiller.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.m_tlpMain.SetColumnSpan(this.m_pnlFiller, 5);
            this.m_pnlFiller.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlFiller.Location = new System.Drawing.Point(0, 252);
            this.m_pnlFiller.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlFiller.Name = "m_pnlFiller";
            this.m_pnlFiller.Size = new System.Drawing.Size(553, 1);
            this.m_pnlFiller.TabIndex = 3;
            // 
            // m_pnlFiller2
            // 
            this.m_pnlFiller2.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.m_pnlFiller2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlFiller2.Location = new System.Drawing.Point(54, 0);
            this.m_pnlFiller2.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlFiller2.Name = "m_pnlFiller2";
            this.m_tlpMain.SetRowSpan(this.m_pnlFiller2, 3);
            this.m_pnlFiller2.Size = new System.Drawing.Size(1, 252);
            this.m_pnlFiller2.TabIndex = 4;
            // 
            // m_pnlFiller3
            // 
            this.m_pnlFiller3.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.m_pnlFiller3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlFiller3.Location = new System.Drawing.Point(495, 0);
            this.m_pnlFiller3.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlFiller3.Name = "m_pnlFiller3";
            this.m_tlpMain.SetRowSpan(this.m_pnlFiller3, 3);
            this.m_pnlFiller3.Size = new System.Drawing.Size(1, 252);
            this.m_pnlFiller3.TabIndex = 5;
            // 
            // ScreenContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(553, 338);
            this.Controls.Add(this.m_tlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "ScreenContainer";
            this.ShowIcon = false;
            this.Text = ":: Fensanix Windows Terminal ::";
            this.m_tlpMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
