/*
 * Shows a yes/no screen with a title key and a message key, then records whether the answer was
 * yes. Execute displays the screen before the base Execute blocks for the reply, so
 * EvaluateMessage handles that single message. A name ending in ".Yes" sets Decision, and
 * ".BackRequested" makes the base reset Decision to false and set Helper.GoBack.
 */
using System;
using Fensanix.Foundation.Messages;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.Workflows;

namespace Fensanix.Sbo.Logex.WorkFlowSteps.Screens
{
    public class DecisionScreen : ScreenStepBase<DecisionScreen.StepParameters, DecisionScreen.StepDataStore>
    {
        public override void Execute()
        {
            Helper.ShowCustomizedScreen(typeof(IDecisionScreen), Helper.DefaultCultureInfo.Get(), WorkflowInstanceBase.BuildParamCollection("TitleKey", Parameters.TitleKey,
                "MessageKey", Parameters.MessageKey),
                WorkflowId, ScreenId);

            base.Execute();
        }

        protected override void ClearDataStore()
        {
            DataStore.Decision = false;
        }

        protected override void EvaluateMessage(Message message)
        {
            if (message.Name.EndsWith(".Yes"))
            {
                this.DataStore.Decision = true;
            }

            base.EvaluateMessage(message);
        }

        public class StepDataStore : ScreenStepDataStoreBase
        {
            /// <summary>
            /// A new store starts false. Any reply other than ".Yes" or ".BackRequested" leaves a
            /// passed-in store's earlier value in place.
            /// </summary>
            public bool Decision;
        }

        public class StepParameters : ScreenStepParametersBase
        {
            public string MessageKey;
        }

        internal DecisionScreen(StepHelper helper, string workflowId, string screenId, StepParameters parameters, StepDataStore dataStore = null) : base(helper, workflowId, screenId, parameters, dataStore)
        {
        }
    }
}
