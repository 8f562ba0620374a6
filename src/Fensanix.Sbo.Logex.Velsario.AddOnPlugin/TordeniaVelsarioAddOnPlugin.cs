/*
 * Hooks the pick-list robot into the add-on host. On start-up it writes a user permission, calls
 * the menu-action and master-data steps, and registers the form type. In a separate step it adds a
 * Sales popup with the robot entry under the add-on menu. The permission, the menu entry and the
 * form all share the identifier from TordeniaFormTypeSF.
 */
using System;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Velsario.AddOnPlugin.Definitions;
using Fensanix.Sbo.Logex.Velsario.AddOnPlugin.Forms;
using SAPbouiCOM;
using Application = SAPbouiCOM.Application;

namespace Fensanix.Sbo.Logex.Velsario.AddOnPlugin
{
    public class TordeniaVelsarioAddOnPlugin : SboAddOnPlugin
    {
        public TordeniaVelsarioAddOnPlugin(SboAddOn addOn) : base(addOn) { }

        public override void InitializePlugin()
        {
            base.InitializePlugin();

             // Permissions are written first, before menu actions, master data and forms.
             AddUpdateUserPermissions();

            RegisterMenuItemEventActions();

            LoadMasterData();

            RegisterForms();

        }

        private void RegisterForms()
        {
            this.AddOn.RegisterSboForm(typeof(TordeniaRunPickListRobotForm));
         }

        private void LoadMasterData()
        {

            // Opens and disposes a connection inside a transaction scope and then completes it;
            // nothing is read or written within it.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (this.AddOn.GetOpenDbConnection(typeof(TordeniaDbConnectionSql), false))
                {
                   
                }
                scope.Complete();
            }
             

        }

        private void AddUpdateUserPermissions()
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Enlists the SBO connection in the ambient transaction, so the permission write
                // commits only when scope.Complete runs; an exception before that point rolls it
                // back.
                this.AddOn.SboConnection.EnlistTransaction(Transaction.Current);
                // The permission is keyed to the robot menu UID, which has the same value as the
                // form type.
                this.AddOn.AddUpdateUserPermission("TORDENIA_SF_PR", "Pick list robot", TordeniaMenuUIDSF.PICK_LIST_ROBOT,
                SboUserPermissionOptions.csk_Within_OSE_Addon_Permissions, "TORDENIA_PR", false);
              scope.Complete();
            }
        }

        private void RegisterMenuItemEventActions()
        {
           
        }

        [CLSCompliant(false)]
        public override void AddMenuItems(Application application, MenuItem rootMenuItem, MenuItem addOnMenuItem)
        {
            base.AddMenuItems(application, rootMenuItem, addOnMenuItem);

            // Creates the Sales popup TORDENIA_0031 under the add-on menu and then places the
            // robot item inside it with the menu UID.
            MenuItem mnuSalesVelsario = SboApplicationHelper.AddMenuItem(application, addOnMenuItem , "TORDENIA_0031",
              LocalizerHelper.GetMessage(this.AddOn.ScreenLocalizer, "Logex.AddOn.Menu.Sales"), BoMenuType.mt_POPUP , false);

            SboApplicationHelper.AddMenuItem(application, mnuSalesVelsario, TordeniaMenuUIDSF.PICK_LIST_ROBOT,
               LocalizerHelper.GetMessage(this.AddOn.ScreenLocalizer, "Logex.AddOn.Menu.Velsario.PickListRobot"),
               BoMenuType.mt_STRING);
            

           }

        /// <summary>
        /// These overrides have empty bodies, so the plugin takes no action for item events or
        /// feedback saving.
        /// </summary>
        public override void OnItemEvent(ApplicationItemEventArgs e)
        {
        }
        public override void SaveFeedbackDataToDatabase()
        {
        }
    }
}
