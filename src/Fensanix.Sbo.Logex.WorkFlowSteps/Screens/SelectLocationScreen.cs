/*
 * Shows a location list built from Parameters.DataSet with the stop button hidden, waits for one
 * reply, and stores the chosen location code. ".LocationSelected" copies the message's
 * locationCode into SelectedLocation, and ".BackRequested" lets the base clear it and set
 * Helper.GoBack. Other replies leave the store untouched, so a new store stays null.
 */
namespace Fensanix.Sbo.Logex.WorkFlowSteps.Screens
{
    using System.Globalization;
    using Fensanix.Foundation.Common;
    using Fensanix.Foundation.Messages;
    using Fensanix.Foundation.SlimScreen.Interfaces;
    using Fensanix.Foundation.Workflows;

    public class SelectLocationScreen : ScreenStepBase<SelectLocationScreen.StepParameters, SelectLocationScreen.StepDataStore>
    {
        public override void Execute()
        {
            Helper.ShowCustomizedScreen(typeof(ISelectLocationScreen), (CultureInfo)Helper.DefaultCultureInfo,
                WorkflowInstanceBase.BuildParamCollection(
                    "InitialErrorKey", Helper.InitialErrorKey,
                    "TitleKey", Parameters.TitleKey, 
                    "LocationDS", Parameters.DataSet,
                    "ShowStopButton", false), 
                WorkflowId,
                ScreenId);

            base.Execute();
        }

        protected override void ClearDataStore()
        {
            DataStore.SelectedLocation = null;
        }

        protected override void EvaluateMessage(Message message)
        {
            if (message.Name.EndsWith(".LocationSelected"))
            {
                // The code is taken as sent and is not checked against the data set here.
                // ScanLocationScreen uses this value directly when its list button is pressed.
                this.DataStore.SelectedLocation = WorkflowInstanceBase.ExtractParameter<string>(message.Parameters, "locationCode");
            }

            base.EvaluateMessage(message);
        }

        public class StepDataStore : ScreenStepDataStoreBase
        {
            public string SelectedLocation;
        }

        public class StepParameters : ScreenStepParametersBase
        {
        }

        internal SelectLocationScreen(StepHelper helper, string workflowId, string screenId, StepParameters parameters, StepDataStore dataStore = null) : base(helper, workflowId, screenId, parameters, dataStore)
        {
        }
    }
}
