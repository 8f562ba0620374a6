using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Utilities;
using SAPbouiCOM;
using System;
using System.IO;
using System.Reflection;

namespace Fensanix.Sbo.Logex.RennoVio.AddOnPlugin
{
    public class TordeniaRennoVioAddOnPlugin : SboAddOnPlugin
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private FormHelper m_formHelper;

        private string m_mainLicenseType = "AddOnUser";

        public TordeniaRennoVioAddOnPlugin(SboAddOn addOn) : base(addOn)
        {
            
        }

        public override void InitializePlugin()
        {
            base.InitializePlugin();
            // The form helper is read only after base initialization has run.
            m_formHelper = AddOn.FormHelper;
        }

        public override void OnMenuEvent(MenuEventArgs e)
        {
            // Menu events are passed to the base plugin with no handling of their own.
            base.OnMenuEvent(e);
        }

        public override void AddMenuItems(SAPbouiCOM.Application application, MenuItem rootMenuItem, MenuItem addOnMenuItem)
        {
            base.AddMenuItems(application, rootMenuItem, addOnMenuItem);

            // The top-level popup is created first because the submenu below is attached to it.
            // Both menu entries take their caption from the same localizer key; an existing one
            // (the product's root and its Purchase submenu TORDENIA_0040) is kept with its entries.
            var rootMenu = SboApplicationHelper.AddMenuItem(application, rootMenuItem, "TORDENIA_ROOT", LocalizerHelper.GetMessage(AddOn.ScreenLocalizer, "Garratec.AddOn.Menu.Root"), BoMenuType.mt_POPUP, false);
            
            var fensanixMenu = SboApplicationHelper.AddMenuItem(application, rootMenu, string.Format("TORDENIA_0040"), LocalizerHelper.GetMessage(AddOn.ScreenLocalizer, "Garratec.AddOn.Menu.Root"), BoMenuType.mt_POPUP, false);

            try
            {
                // The icon path is built from the folder of this assembly, so
                // Resources\Fensanix.jpg must ship next to the plugin DLL. A failure to set the
                // image is logged and swallowed, so the menu still appears without an icon.
                rootMenu.Image = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"Resources\Fensanix.jpg");
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                s_log.ErrorFormat("Load image failed. Path: '{0}'", Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"Resources\Fensanix.jpg"));
            }
        }
        /// <summary>
        /// Nothing is saved here.
        /// </summary>
        public override void SaveFeedbackDataToDatabase()
        {
        }
    }
}
