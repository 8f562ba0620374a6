using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.SboGui.Utilities;
using SAPbouiCOM;
using System;
using System.IO;
using System.Reflection;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Sbo.Logex.QualaRex.AddOnPlugin
{
 /// <summary>
 /// The main class of the add-on      
 /// </summary>
 public class TordeniaQualaRexAddOnPlugin : SboAddOnPlugin
 {
     #region Properties

     /// <summary>
     /// The logger instance used in the class.
     /// </summary>
     private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

     /// <summary>
     /// The form helper instance used to handle and create forms
     /// </summary>
     private FormHelper m_formHelper;

     /// <summary>
     /// The main license type that is registered with the License Server (and the user must have when calling the license server.)
     /// </summary>
     private string m_mainLicenseType = "AddOnUser";
     #endregion

     /// <summary>
     /// Initializes a new instance of the <see cref="TordeniaQualaRexAddOnPlugin"/> class.
     /// </summary>
     /// <param name="addOn"></param>
     public TordeniaQualaRexAddOnPlugin(SboAddOn addOn)
         : base(addOn)
     {
     }

     /// <summary>
     /// Initializes the plugin and the helper modules.
     /// </summary>
     public override void InitializePlugin()
     {
         base.InitializePlugin();

         // The form helper is only available once the base initialization has run, so this
         // assignment must follow it.
         this.m_formHelper = this.AddOn.FormHelper;
     }

     /// <summary>
     /// The add on calls this method after a menu event was sent to the add-on
     /// </summary>
     /// <param name="e">Contains information about the menu event.</param>
     public override void OnMenuEvent(MenuEventArgs e)
     {
         base.OnMenuEvent(e);
     }

     /// <summary>
     /// Adds the menu item of the add-on.
     /// </summary>
     /// <param name="application"></param>
     /// <param name="rootMenuItem"></param>
     /// <param name="addOnMenuItem"></param>
     public override void AddMenuItems(Application application, MenuItem rootMenuItem, MenuItem addOnMenuItem)
     {
         // The base call runs first so the add-on's standard menu entries exist before the custom
         // ones are added.
         base.AddMenuItems(application, rootMenuItem, addOnMenuItem);

         // Both items are popups created under fixed unique IDs; the sub-menu hangs under the new
         // root rather than under rootMenuItem, so the root must be created first.
         MenuItem newMainItem = SboApplicationHelper.AddMenuItem(application, rootMenuItem, "TORDENIA_ROOT", LocalizerHelper.GetMessage(this.AddOn.ScreenLocalizer, "Garratec.AddOn.Menu.Root"), BoMenuType.mt_POPUP, false);
         MenuItem newMenuItem = SboApplicationHelper.AddMenuItem(application, newMainItem, "TORDENIA_0031", LocalizerHelper.GetMessage(this.AddOn.ScreenLocalizer, "Garratec.AddOn.Menu.Root"), BoMenuType.mt_POPUP, false);

         try
         {
             // The image path is built from the folder of the executing assembly, so
             // Resources\Fensanix.jpg must be deployed beside the add-on DLL, not in the working
             // directory.
             newMainItem.Image = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"Resources\Fensanix.jpg");
         }
         catch (Exception ex)
         {
             // A failed logo load is logged and swallowed so the menus added above stay in place
             // and startup continues.
             s_log.Error(String.Empty, ex);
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
