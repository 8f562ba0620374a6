/*
 * Shows a wave list from Parameters.DataSet with the pending error key and a title, waits for one
 * reply, and stores the chosen wave key. ".WaveSelected" sets SelectedWave, and ".BackRequested"
 * lets the base reset it to null and raise Helper.GoBack. Any other reply leaves the store
 * unchanged.
 */
namespace Fensanix.Sbo.Logex.WorkFlowSteps.Screens
{
    using System.Globalization;
    using Fensanix.Foundation.Common;
    using Fensanix.Foundation.Messages;
    using Fensanix.Foundation.SlimScreen.Interfaces;
    using Fensanix.Foundation.SlimScreen.Interfaces.Picking;
    using Fensanix.Foundation.Workflows;

    public class SelectWaveScreen : ScreenStepBase<SelectWaveScreen.StepParameters, SelectWaveScreen.StepDataStore>
    {
        public override void Execute()
        {
            Helper.ShowCustomizedScreen(typeof(ISelectWaveScreen), (System.Globalization.CultureInfo)Helper.DefaultCultureInfo,
                WorkflowInstanceBase.BuildParamCollection(
                    "InitialErrorKey", Helper.InitialErrorKey,
                    "TitleKey", Parameters.TitleKey, 
                    "WaveDS", Parameters.DataSet), 
                WorkflowId,
                ScreenId);
            base.Execute();
        }

        protected override void ClearDataStore()
        {
            DataStore.SelectedWave = null;
        }

        protected override void EvaluateMessage(Message message)
        {
            if (message.Name.EndsWith(".WaveSelected"))
            {
                // The key is read as an int but kept nullable, so callers can tell "no wave
                // chosen" (null) from a real key.
                this.DataStore.SelectedWave = WorkflowInstanceBase.ExtractParameter<int>(message.Parameters, "waveKey");
            }
            base.EvaluateMessage(message);
        }

        public class StepDataStore : ScreenStepDataStoreBase
        {
            public int? SelectedWave;
        }

        public class StepParameters : ScreenStepParametersBase
        {
        }

        internal SelectWaveScreen(StepHelper helper, string workflowId, string screenId, StepParameters parameters, StepDataStore dataStore = null) : base(helper, workflowId, screenId, parameters, dataStore)
        {
        }
    }
}
