/*
 * Sets up the add-on plugin: InitializePlugin runs base setup, then permissions, menu actions,
 * master data and form registration in that order. Registration makes the sales order form class
 * available under the "AddOnUser" license type.
 */
using Fensanix.Foundation.SboGui;
using System;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using SAPbouiCOM;

namespace Fensanix.Sbo.Logex.BelriLor.AddOnPlugin
{
	public class TordeniaBelriLorAddOnPlugin : SboAddOnPlugin
	{
        private string m_mainLicenseType = "AddOnUser";
        public TordeniaBelriLorAddOnPlugin(SboAddOn addOn)
			: base(addOn)
        {

        }

		public override void InitializePlugin()
		{
			base.InitializePlugin();

            AddUpdateUserPermissions();
			RegisterMenuItemEventActions();
			LoadMasterData();
			RegisterForms();
		}

		private void RegisterForms()
		{
            // m_mainLicenseType ties the form to the "AddOnUser" license.
            this.AddOn.RegisterSboForm(typeof(Forms.TordeniaSalesOrderFormSOLMEREX), m_mainLicenseType);
		}

		private void LoadMasterData()
		{

		}

		public override void SaveFeedbackDataToDatabase()
		{

		}

		private void AddUpdateUserPermissions()
		{
			// Complete is called with no statements inside the scope.
			using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
			{
				transactionScope.Complete();
			}
		}

		private void RegisterMenuItemEventActions()
		{
		}

		[CLSCompliant(false)]
		public override void AddMenuItems(SAPbouiCOM.Application application, MenuItem rootMenuItem, MenuItem addOnMenuItem)
		{
			base.AddMenuItems(application, rootMenuItem, addOnMenuItem);
		}

        /// <summary>
        /// Item events reaching this override are ignored; the sales order button is handled
        /// through its own Click subscription.
        /// </summary>
        public override void OnItemEvent(ApplicationItemEventArgs e)
        {
        }
    }
}
