/*
 * Plugs the SELNERIO features into the host add-on: on initialization it registers two user
 * permissions and four form types, and it adds a SELNERIO popup menu with one localized entry.
 * InitializePlugin runs the base initialization first, then the plugin's own steps in a fixed
 * order. The permission writes run inside a transaction scope that the SBO connection is enlisted
 * in, so both writes commit or roll back together.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.SELNERIO.AddOnPlugin.Forms;
using SAPbouiCOM;
using System.Data.Common;
using System.Transactions;

namespace Fensanix.Sbo.Logex.SELNERIO.AddOnPlugin
{
	/// <summary>
	/// Plugin entry point: registers permissions, menu actions, master data and forms, and adds the
	/// SELNERIO menu.
	/// </summary>
	public class TordeniaSELNERIOAddOnPlugin : SboAddOnPlugin
	{
		#region Constructors
		public TordeniaSELNERIOAddOnPlugin(SboAddOn addOn)
			: base(addOn)
		{
		}
		#endregion

		#region Initialize plugin
		public override void InitializePlugin()
		{
			// Base initialization runs before the plugin's own steps, so those steps see an
			// initialized add-on.
			base.InitializePlugin();

			AddUpdateUserPermissions();
			RegisterMenuItemEventActions();
			LoadMasterData();
			RegisterForms();
		}

		private void RegisterForms()
		{
			AddOn.RegisterSboForm(typeof(TordeniaItemMasterDataFormSELNERIO));
			AddOn.RegisterSboForm(typeof(TordeniaPurchaseOrderPopupFormSELNERIO));
			AddOn.RegisterSboForm(typeof(TordeniaGeneratePriceAgreementsFormSELNERIO));
            AddOn.RegisterSboForm(typeof(TordeniaPurchaseOrderForm));
        }

		private void LoadMasterData()
		{
			using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
			{
				using (DbConnection dbConnection = AddOn.GetOpenDbConnection(typeof(TordeniaDbConnectionSql)))
				{
                }
				transactionScope.Complete();
			}
		}
		#endregion
        
		#region Add update user permissions
		private void AddUpdateUserPermissions()
		{
			using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
			{
				// Enlisting the SBO connection in Transaction.Current puts both permission writes
				// in one transaction. If an exception occurs before Complete, disposing the scope
				// rolls both writes back.
				AddOn.SboConnection.EnlistTransaction(Transaction.Current);
				AddOn.AddUpdateUserPermission("TORDENIA_SELNERIO_POP", "PurchaseOrderPopup", null, SboUserPermissionOptions.Both);
				// This permission ID is the same string used as the menu item ID in AddMenuItems,
				// so renaming one requires renaming the other.
				AddOn.AddUpdateUserPermission("TORDENIA_SELNERIO_GPA", "GeneratePriceAgreement", null, SboUserPermissionOptions.Both);
				transactionScope.Complete();
			}
		}
		#endregion
        
		#region Register menu item event actions
		private void RegisterMenuItemEventActions()
		{
		}
		#endregion

		#region Set initialised menu items
		[System.CLSCompliant(false)]
		public override void AddMenuItems(Application application, MenuItem rootMenuItem, MenuItem addOnMenuItem)
		{			
			// The base menu items are added first; the SELNERIO popup is then attached under
			// addOnMenuItem.
			base.AddMenuItems(application, rootMenuItem, addOnMenuItem);

            MenuItem selnerioMenuItemRoot = SboApplicationHelper.AddMenuItem(application, addOnMenuItem, "TORDENIA_SELNERIO_ROOT", "SELNERIO", BoMenuType.mt_POPUP);

            // The label is looked up in the screen localizer by key, while the menu unique ID
            // stays fixed.
            SboApplicationHelper.AddMenuItem(application, selnerioMenuItemRoot,
                "TORDENIA_SELNERIO_GPA", LocalizerHelper.GetMessage(AddOn.ScreenLocalizer, "Garratec.AddOn.SELNERIO.Menu.GeneratePriceAgreements"), BoMenuType.mt_STRING);
        }


        #endregion

        public override void OnItemEvent(ApplicationItemEventArgs e)
        {
        }
	    public override void SaveFeedbackDataToDatabase()
	    {
	    }
	}
}
