using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;
using SAPbouiCOM;
using InvalidCastException = System.InvalidCastException;
using Fensanix.Foundation.SboGui.Globalization;
using System.Security.Permissions;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Utilities;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MenuItem = SAPbouiCOM.MenuItem;
#if DEBUG
using System.Diagnostics;
#endif

namespace Fensanix.Foundation.SboGui
{
    // Comment: base SBO AddOn object. To be inherited from by a new concrete SBO AddOn.

    public class SboAddOnMaster : SboAddOn, IDisposable
    {
        private MenuItem m_tordeniaRootMenu;
        private StringBuilder m_pluginLoadFailures = null;
        private const string TORDENIA_STANDARD_ADDONPLUGIN_DLL = "Fensanix.Sbo.Logex.AddOnPlugin.dll";

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static class Definitions
        {
            public const string ADDON_IDENTIFIER = "";
        }

        [System.CLSCompliant(false)]
        public SboAddOnMaster(string addonName, SAPbouiCOM.Application application, SAPbobsCOM.Company company) :
            this(addonName, true, application, company) { }

        [System.CLSCompliant(false)]
        public SboAddOnMaster(string addonName, bool useLocalization, SAPbouiCOM.Application application, SAPbobsCOM.Company company) :
            base(addonName, useLocalization, Definitions.ADDON_IDENTIFIER, application, company) {
            try {
                this.Initialize();
            }
            catch {
                base.Dispose();
                throw;
            }

            if (m_pluginLoadFailures != null) {
                try {
                    SboApplicationHelper.ShowMessageBox(m_application, LocalizerHelper.GetMessage(ScreenLocalizer, "Foundation.SboAddOnMaster.Error.LoadingPlugins", m_pluginLoadFailures), MessageBoxButtons.OK);    
                }
                catch(Exception e) {
                    s_log.Error(e);
                    SboApplicationHelper.ShowMessageBox(m_application, m_pluginLoadFailures.ToString(), MessageBoxButtons.OK);
                }
            }
            else {
                this.SetStatusBarMessageLocalized("Foundation.SboAddOnMaster.SuccessfullyLoaded", "Fensanix add-on successfully loaded.", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Success);
            }
        }

        public override void Dispose() {
            try
            {
                this.Deinitialize();
            }
            catch (Exception e)
            {
                s_log.DebugFormat("Exception: {0}", e.ToString());
            }

            base.Dispose();
        }

        private void Initialize() {
            this.LoadPlugins();
            this.InitializePlugins();
            this.AddMenuItems();
        }
        private void Deinitialize() {
            this.RemoveMenuItems();
        }

        private void AddMenuItems() {
            // detect proper menu plugin to create root menu entry for all plugins
            ISboAddOnPlugin pluginToCreateRootMenu = null;

            SboAddOnPlugin.MenuCreatorPriority currentPriority = SboAddOnPlugin.MenuCreatorPriority.NoMenu;


            foreach (ISboAddOnPlugin currentPlugin in this.AddOnPlugins)
            {
                if (currentPlugin.AddOnMenuCreatorPriority > currentPriority)
                {
                    pluginToCreateRootMenu = currentPlugin;
                    currentPriority = pluginToCreateRootMenu.AddOnMenuCreatorPriority;
                }
            }

            if (currentPriority == SboAddOnPlugin.MenuCreatorPriority.NoMenu)
            {
                return;
            }

            try {
                SboApplicationHelper.FreezeMenu(this.InternalSboApplicationObject, true);

                MenuItem menuItemCreator = InternalSboApplicationObject.Menus.Item(SboMenuUID.MODULES);

                // add root tordenia menu entry
                pluginToCreateRootMenu.CreateAddOnMenu(this.InternalSboApplicationObject, menuItemCreator, ref m_tordeniaRootMenu);
                foreach (ISboAddOnPlugin addOnPlugin in this.AddOnPlugins) {
                    addOnPlugin.AddMenuItems(this.InternalSboApplicationObject, menuItemCreator, m_tordeniaRootMenu);
                }

            }
            catch (Exception e) {
                s_log.Error("Error adding menu items.", e);
                this.SetStatusBarMessageLocalized("Foundation.SboAddOnMaster.Error.AddingMenus", "Error adding Fensanix add-on menu items: {0}",
                                                  SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, e.Message);
            }
            finally {
                SboApplicationHelper.FreezeMenu(this.InternalSboApplicationObject, false);
            }
        }

        private void InitializePlugins() {

            foreach (ISboAddOnPlugin addOnPlugin in this.AddOnPlugins) {
                try {

                    addOnPlugin.InitializePlugin();
                }
                catch(Exception e) {
                    s_log.ErrorFormat("Error initializing plugin: {0}", e);
                    if (m_pluginLoadFailures == null) m_pluginLoadFailures = new StringBuilder();
                    m_pluginLoadFailures.AppendFormat("Error initializing plugin: {0}", e.Message);
                }
            }
        }

        private void LoadPlugins() {
            #region AddOn plug-ok sorrendjének beállítása
            var pdfnames = Directory.GetFiles(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "*.AddOnPlugin.dll");
            // the standard plugin is loaded first
            if (pdfnames.Length > 0 && !pdfnames[0].EndsWith(TORDENIA_STANDARD_ADDONPLUGIN_DLL))
            {
                var tordenia_stadard_dll = pdfnames.FirstOrDefault(file => file.EndsWith(TORDENIA_STANDARD_ADDONPLUGIN_DLL));
                if (!string.IsNullOrEmpty(tordenia_stadard_dll))
                {
                    var pdflist = new List<string>(pdfnames);
                    pdflist.Remove(tordenia_stadard_dll);
                    pdflist.Insert(0, tordenia_stadard_dll);
                    pdfnames = pdflist.ToArray();
                }
            }
            #endregion

            #region Load AddOnPluing
            // the standard plugin is built into the add-on's own assembly, with which it cycles: it comes first
            var assemblies = new List<Assembly>();
            if (GetType().Assembly != typeof(SboAddOnMaster).Assembly) assemblies.Add(GetType().Assembly);
            assemblies.AddRange(pdfnames.Select(Assembly.LoadFile));
            foreach (Assembly assembly in assemblies)
            {
                string file = assembly.Location;
                var types = assembly.GetTypes();
                foreach (Type type in types)
                {
                    if (typeof(ISboAddOnPlugin).IsAssignableFrom(type))
                    {
                        try
                        {
                            s_log.DebugFormat("Loading plugin {0} ...", Path.GetFileNameWithoutExtension(file));
                            ISboAddOnPlugin plugin = (ISboAddOnPlugin)Activator.CreateInstance(type, this);
                            this.AddPlugin(plugin);
                            s_log.Debug("Load was successful.");
                        }
                        catch (TargetInvocationException e)
                        {
                            s_log.ErrorFormat("Error loading plugin {0} -> {1}", Path.GetFileNameWithoutExtension(file), e.InnerException);
                            if (m_pluginLoadFailures == null) m_pluginLoadFailures = new StringBuilder();
                            m_pluginLoadFailures.AppendFormat(" {0} -> {1}", Path.GetFileNameWithoutExtension(file), e.InnerException.Message);
                        }
                        catch (Exception e)
                        {
                            s_log.ErrorFormat("Error loading plugin {0} -> {1}", Path.GetFileNameWithoutExtension(file), e);
                            if (m_pluginLoadFailures == null) m_pluginLoadFailures = new StringBuilder();
                            m_pluginLoadFailures.AppendFormat(" {0} -> {1}", Path.GetFileNameWithoutExtension(file), e.Message);
                        }

                        break;
                    }
                }
            }
            #endregion
        }

        private void RemoveMenuItems() {
            try {
                MenuItem SboMenu = InternalSboApplicationObject.Menus.Item(SboMenuUID.MODULES);

                foreach (ISboAddOnPlugin addOnPlugin in AddOnPlugins) {
                    addOnPlugin.RemoveMenuItems(SboMenu);
                }

                SboMenu.SubMenus.Remove(m_tordeniaRootMenu);
            }
            catch {
                // no op
            }
        }
        #region Events

        protected override void OnLanguageChanged(SboAddOn parent, EventArgs eventArgs) {
            base.OnLanguageChanged(parent, eventArgs);

            this.AddMenuItems();
        }

        #endregion
    }
}
