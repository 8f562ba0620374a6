/*
 * Adds a localized menu branch to the SBO client and opens the open purchase order lines form when
 * its entry is chosen. AddMenuItems builds a top popup under the root menu, a nested popup inside
 * it, and a string item whose UID is the shared menu constant. OnMenuEvent watches for that same
 * UID, so the item must have been added by AddMenuItems before a click can reach the form-opening
 * code. InitializePlugin stores the add-on's form helper after the base setup runs.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.AddOn.Forms;
using Fensanix.Sbo.Logex.Galdebex.AddOnPlugin.Definitions;
using SAPbouiCOM;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Fensanix.Sbo.Logex.Galdebex.AddOnPlugin
{
    /// <summary>
    /// Logex plugin called TORDENIA Galdebex.
    /// </summary>
    public class TordeniaParis8AddOnPlugin : SboAddOnPlugin
    {
        #region Constants, Static Fields

        /// <summary>
        /// The logger is keyed to this class through the declaring type of the current method and
        /// is used only for menu image errors.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #endregion


        #region Fields

        /// <summary>
        /// Form helper instance.
        /// </summary>
        private FormHelper m_formHelper;

        private string m_mainLicenseType = "AddOnUser";

        #endregion


        #region Construction

        public TordeniaParis8AddOnPlugin(SboAddOn addOn)
            : base(addOn)
        {
        }

        #endregion


        #region SboAddOnPlugin implementation

        /// <summary>
        /// Initializes the plugin.
        /// </summary>
        public override void InitializePlugin()
        {
            base.InitializePlugin();

            this.m_formHelper = this.AddOn.FormHelper;
        }

        /// <summary>
        /// Occurs after a menu event.
        /// </summary>
        public override void OnMenuEvent(MenuEventArgs e)
        {
            Debug.Assert(null != e, "MenuEventArgs is null!");

            base.OnMenuEvent(e);

            // The menu event arrives in a before phase and an after phase; acting only in the
            // after phase opens one form per click.
            if (false == e.BeforeAction)
            {
                // Add-on menu items
                var menuUid = e.MenuUID;
                if (menuUid == TordeniaMenuUIDGaldebex.OPEN_PURCHASE_ORDER_LINES)
                {
                    // Each click builds a new form with a fresh unique ID, so several copies can
                    // be open at once.
                    var openPurchaseOrderLinesForm = new ParOpenPurchaseOrderLinesForm(this.AddOn,
                        SboApplicationHelper.GetUniqueID(), null);
                    this.AddOn.AddUserForm(openPurchaseOrderLinesForm);
                }
            }
        }

        public override void AddMenuItems(Application application, MenuItem rootMenuItem, MenuItem addOnMenuItem)
        {
            base.AddMenuItems(application, rootMenuItem, addOnMenuItem);

            var mainMenu = SboApplicationHelper.AddMenuItem(application,
                rootMenuItem, "TORDENIA_ROOT", LocalizerHelper.GetMessage(this.AddOn.ScreenLocalizer, "Logex.AddOn.Menu.Root"), BoMenuType.mt_POPUP, false);

            // This nested popup uses the same localized caption key as its parent, so both levels
            // show the same text.
            var fensanix = SboApplicationHelper.AddMenuItem(application,
                mainMenu, "TORDENIA_0040", LocalizerHelper.GetMessage(this.AddOn.ScreenLocalizer, "Logex.AddOn.Menu.Root"), BoMenuType.mt_POPUP, false);
            try
            {
                // The image is looked up in a Resources folder next to this plugin's assembly; if
                // setting it throws, the error and path are logged and menu building goes on
                // without it.
                mainMenu.Image = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"Resources\Fensanix.jpg");
            }
            catch (Exception exception)
            {
                s_log.Error("", exception);
                s_log.ErrorFormat("Load image failed. Path: '{0}'", Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"Resources\Fensanix.jpg"));
            }
            // This leaf item's UID is the constant that OnMenuEvent checks, which ties the entry
            // to opening the form.
            SboApplicationHelper.AddMenuItem(application,
                fensanix, TordeniaMenuUIDGaldebex.OPEN_PURCHASE_ORDER_LINES, LocalizerHelper.GetMessage(this.AddOn.ScreenLocalizer, "Logex.Galdebex.AddOn.Menu.OpenPurchaseOrderLines"), BoMenuType.mt_STRING);
        }

        #endregion
        public override void SaveFeedbackDataToDatabase()
        {
        }
    }
}
