/*
 * Shows an SSCC identification list with a title, a barcode controller and the SSCC data set, then
 * waits for one reply. ".SSCCEntered" stores the unit's luid and the location code sent with it.
 * ".BackRequested" makes the base clear both values and set Helper.GoBack. Unlike the location
 * screens, no InitialErrorKey is passed, although the base Execute still clears it.
 */
namespace Fensanix.Sbo.Logex.WorkFlowSteps.Screens
{
    using System.Globalization;
    using Fensanix.Foundation.Common;
    using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
    using Fensanix.Foundation.Messages;
    using Fensanix.Foundation.SlimScreen.Interfaces;
    using Fensanix.Foundation.Workflows;

    public class SelectSSCCScreen : ScreenStepBase<SelectSSCCScreen.StepParameters, SelectSSCCScreen.StepDataStore>
    {
        public override void Execute()
        {
            Helper.ShowCustomizedScreen(typeof(IIdentifySSCCListScreen), (System.Globalization.CultureInfo)Helper.DefaultCultureInfo,
                WorkflowInstanceBase.BuildParamCollection(
                    "TitleKey", Parameters.TitleKey,
                    "BarcodeController", Parameters.BarcodeController,
                    "SSCCDS", Parameters.DataSet), 
                WorkflowId,
                ScreenId);
            base.Execute();
        }

        protected override void ClearDataStore()
        {
            DataStore.SelectedLUID = null;
            DataStore.SelectedLUIDLocationCode = null;
        }

        protected override void EvaluateMessage(Message message)
        {
            if (message.Name.EndsWith(".SSCCEntered"))
            {
                // The luid is extracted as a non-nullable int and stored in a nullable field, so
                // null means no SSCC was entered rather than id 0.
                this.DataStore.SelectedLUID = WorkflowInstanceBase.ExtractParameter<int>(message.Parameters, "luid");
                this.DataStore.SelectedLUIDLocationCode = WorkflowInstanceBase.ExtractParameter<string>(message.Parameters, "ssccLocationCode");
            }
            base.EvaluateMessage(message);
        }

        public class StepDataStore : ScreenStepDataStoreBase
        {
            /// <summary>
            /// Null after Execute means the user went back or sent a message other than
            /// ".SSCCEntered". SelectedLUIDLocationCode is set and cleared together with it.
            /// </summary>
            public int? SelectedLUID;
            public string SelectedLUIDLocationCode;
        }

        public class StepParameters : ScreenStepParametersBase
        {
            public IBarcodeController BarcodeController;
        }

        internal SelectSSCCScreen(StepHelper helper, string workflowId, string screenId, StepParameters parameters, StepDataStore dataStore = null) : base(helper, workflowId, screenId, parameters, dataStore)
        {
        }
    }
}
