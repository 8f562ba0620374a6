/*
 * Plugs the Tordenia Garritix customizations into the SBO add-on host. On initialization it
 * registers four customized forms under one license type. When menus are built it adds a popup
 * with two entries, and when one of those entries is clicked it opens the matching administration
 * form. The menu UID constants connect the entries created in AddMenuItems to the cases handled in
 * OnMenuEvent.
 */
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Utilities;
using System;
using System.IO;
using System.Reflection;

namespace Fensanix.Sbo.Logex.Garritix.AddOnPlugin
{
    public class TordeniaGarritixAddOnPlugin : SboAddOnPlugin
    {
        /// <summary>
        /// Menu UIDs shared by AddMenuItems and OnMenuEvent; an entry added with one of these UIDs
        /// opens a form only if OnMenuEvent has a case for that same constant.
        /// </summary>
        internal static class TordeniaMenuUID
        {
            public const string GLOSSARIES = "GARRITIX_GLOSSARY";
            public const string GLOSSARY_ADMINISTRATION = "GARRITIX_GLOSSARY_ADMINISTRATION";
            public const string PRINT_LABELS = "GARRITIX_PRINT_LABELS";
            public const string PRINT_LABELS_ADMINISTRATION = "GARRITIX_PRINT_LABELS_ADMINISTRATION";
        }
        public TordeniaGarritixAddOnPlugin(SboAddOn addOn) : base(addOn)
        {
        }

        /// <summary>
        /// The logger is keyed to the declaring type of the executing method, which is this plugin
        /// class.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private FormHelper m_formHelper;
        private string m_mainLicenseType = "AddOnUser";

        #region ISboAddOnPlugin Members
        public override void InitializePlugin()
        {
            base.InitializePlugin();

            m_formHelper = AddOn.FormHelper;
            // All customized screens are registered under the same single license type,
            // "AddOnUser".
            AddOn.RegisterSboForm(typeof(Forms.TordeniaPurchaseReserveInvoiceFormGarritix), new string[] { m_mainLicenseType });
            AddOn.RegisterSboForm(typeof(Forms.TordeniaReceiptFromProductionFormGarritix), new string[] { m_mainLicenseType });
            AddOn.RegisterSboForm(typeof(Forms.TordeniaWhsTransferRequestFormGarritix), new string[] { m_mainLicenseType });
            AddOn.RegisterSboForm(typeof(Forms.TordeniaItemMasterDataFormGarritix), new string[] { m_mainLicenseType });
        }

        public override void OnMenuEvent(MenuEventArgs e)
        {
            base.OnMenuEvent(e);
            // Forms open only on the after-action pass, so each click opens a form once; the
            // before-action pass only runs the base handling.
            if (!e.BeforeAction)
            {
                switch (e.MenuUID)
                {
                    case TordeniaMenuUID.GLOSSARY_ADMINISTRATION:
                        // A new form with a fresh unique ID is built on every click, so repeated
                        // clicks open separate form instances.
                        var tordeniaGarritixGlossaryAdministration = new Forms.GarritixGlossaryAdministration(
                            AddOn, SboApplicationHelper.GetUniqueID(), null);
                        AddOn.AddSboForm(tordeniaGarritixGlossaryAdministration, true);
                        break;
                    case TordeniaMenuUID.PRINT_LABELS_ADMINISTRATION:
                        var tordeniaGarritixPrintProductLabelsForm = new Forms.GarritixPrintProductLabelsForm(
                            AddOn, SboApplicationHelper.GetUniqueID(), null);
                        AddOn.AddSboForm(tordeniaGarritixPrintProductLabelsForm, true);
                        break;
                }
            }
        }
        [System.CLSCompliant(false)]
        public override void AddMenuItems(SAPbouiCOM.Application application, SAPbouiCOM.MenuItem rootMenuItem, SAPbouiCOM.MenuItem addOnMenuItem)
        {
            base.AddMenuItems(application, rootMenuItem, addOnMenuItem);

            SAPbouiCOM.MenuItem menuItem = null;

            // The popup is created under the host's root menu, and both entries below are attached
            // to the returned item rather than to rootMenuItem.
            menuItem = SboApplicationHelper.AddMenuItem(application, rootMenuItem, "TORDENIA_ROOT", LocalizerHelper.GetMessage(AddOn.ScreenLocalizer, "Logex.AddOn.Menu.Root"), SAPbouiCOM.BoMenuType.mt_POPUP, false);
            try
            {
                // The image path is built from the folder of the executing assembly, so
                // Resources\Fensanix.jpg must be deployed next to the plugin DLL.
                menuItem.Image = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Resources\\Fensanix.jpg");
            }
            catch (Exception e)
            {
                // A missing or unloadable image is only logged; execution continues, so the two
                // submenu entries are still added without the icon.
                s_log.Error("", e);
                // The path is rebuilt here so the log shows exactly where the image was expected.
                s_log.ErrorFormat("Load image failed. Path: '{0}'", Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Resources\\Fensanix.jpg"));
            }
            SboApplicationHelper.AddMenuItem(application, menuItem, TordeniaMenuUID.GLOSSARY_ADMINISTRATION, LocalizerHelper.GetMessage(AddOn.ScreenLocalizer, "Logex.Garritix.AddOn.Menu.GlossaryAdministration"), SAPbouiCOM.BoMenuType.mt_STRING);
            SboApplicationHelper.AddMenuItem(application, menuItem, TordeniaMenuUID.PRINT_LABELS_ADMINISTRATION, LocalizerHelper.GetMessage(AddOn.ScreenLocalizer, "Logex.Garritix.AddOn.Menu.PrintProductionLabels"), SAPbouiCOM.BoMenuType.mt_STRING);
        }
        /// <summary>
        /// The override is empty, so this plugin writes no feedback data when the host calls it.
        /// </summary>
        public override void SaveFeedbackDataToDatabase()
        {
        }
        #endregion
    }
}
