/*
 * Shows the pick-list selection screen and, when it reports a choice, loads that pick list from
 * the database into the step's data store. Execute hands the screen its culture, initial error
 * key, title, destination-location flag and data set, then defers to the base step. ClearDataStore
 * empties the stored pick list, and EvaluateMessage fills it before passing each reply on to the
 * base class.
 */
using System.Data;
using System.Globalization;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Messages;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Picking;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.WorkFlowSteps.Screens;
using Fensanix.Foundation.Workflows;

namespace Fensanix.Sbo.Logex.WorkFlowSteps.Screens
{
    public class SelectPicklistScreen : ScreenStepBase<SelectPicklistScreen.StepParameters, SelectPicklistScreen.StepDataStore>
    {
        public override void Execute()
        {
            // The culture binder is cast to CultureInfo here, and the parameters' data set goes to
            // the screen under the key "PickListDS".
            Helper.ShowCustomizedScreen(typeof(ISelectPickListScreen), (CultureInfo)Helper.DefaultCultureInfo,
                WorkflowInstanceBase.BuildParamCollection(
                    "InitialErrorKey", Helper.InitialErrorKey,
                    "ShowDestinationLocation", Parameters.ShowDestinationLocation,
                    "TitleKey", Parameters.TitleKey, 
                    "PickListDS", Parameters.DataSet), 
                WorkflowId,
                ScreenId);

            base.Execute();
        }

        protected override void ClearDataStore()
        {
            // After clearing, the field stays null until a later PickListSelected reply loads a
            // pick list.
            DataStore.TordeniaPickList = null;
        }

        protected override void EvaluateMessage(Message message)
        {
            // Other replies leave the stored pick list as it is.
            if (message.Name.EndsWith(".PickListSelected"))
            {
                // Only the document entry is sent; the full pick list is loaded from the database
                // below.
                var tordeniaPickListDocEntry = WorkflowInstanceBase.ExtractParameter<int>(message.Parameters, "pickListDocEntry");
                // The load runs on a database connection while the screen waits; the pick list
                // object it returns is stored.
                this.DataStore.TordeniaPickList = Helper.SboProviderService.InvokeMethodWithDbConnection<TordeniaPickList>(false, false, null, null,
                                                                 (conn, parameters) => new TordeniaPickListProvider(conn).GetBO(tordeniaPickListDocEntry));
            }

            // The load runs before this call, so an exception from the provider skips the base
            // handling of the reply.
            base.EvaluateMessage(message);
        }

        public class StepDataStore : ScreenStepDataStoreBase
        {
            public TordeniaPickList TordeniaPickList;
        }

        public class StepParameters : ScreenStepParametersBase
        {
            public bool ShowDestinationLocation;
        }

        internal SelectPicklistScreen(StepHelper helper, string workflowId, string screenId, StepParameters parameters, StepDataStore dataStore = null) : base(helper, workflowId, screenId, parameters, dataStore)
        {
        }
    }
}
