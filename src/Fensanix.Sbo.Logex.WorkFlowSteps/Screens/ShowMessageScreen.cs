/*
 * Displays a message key, or an error object, with flags for error styling, the button and
 * translation. When the button is shown it waits for the user's reply through the base step.
 */
using System.Globalization;
using Fensanix.Foundation.Messages;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.Workflows;

namespace Fensanix.Sbo.Logex.WorkFlowSteps.Screens
{
    public class ShowMessageScreen : ScreenStepBase<ShowMessageScreen.StepParameters, ShowMessageScreen.StepDataStore>
    {
        public override void Execute()
        {
            Helper.ShowCustomizedScreen(typeof(IShowMessageScreen), (CultureInfo)Helper.DefaultCultureInfo,
                WorkflowInstanceBase.BuildParamCollection(
                    "MessageKey", Parameters.MessageKey,
                    "TordeniaError", Parameters.TordeniaError,
                    "ShowButton", Parameters.ShowButton,
                    "IsError", Parameters.IsError,
                    "NoTranslationOfMessageKey", Parameters.NoTranslationOfMessageKey), 
                WorkflowId,
                ScreenId);

            // With ShowButton false the step returns right after showing the screen and never
            // calls WaitForMessage. Helper.InitialErrorKey is then not cleared, and GoBack is not
            // touched.
            if (Parameters.ShowButton)
            {
                base.Execute();
            }
        }

        /// <summary>
        /// Left empty because this store has no fields, so a Back reply only sets Helper.GoBack.
        /// </summary>
        protected override void ClearDataStore()
        {

        }

        protected override void EvaluateMessage(Message message)
        {
            base.EvaluateMessage(message);
        }

        public class StepDataStore : ScreenStepDataStoreBase
        {
        }

        public class StepParameters : ScreenStepParametersBase
        {
            public string MessageKey;
            /// <summary>
            /// Defaults to true, so a message shown without setting it blocks until the user
            /// answers, as with the invalid-dock message in ScanLocationScreen.
            /// </summary>
            public bool ShowButton = true;
            public Foundation.FensanixError TordeniaError;
            public bool IsError;
            public bool NoTranslationOfMessageKey;
        }

        internal ShowMessageScreen(StepHelper helper, string workflowId, string screenId, StepParameters parameters, StepDataStore dataStore = null) : base(helper, workflowId, screenId, parameters, dataStore)
        {
        }
    }
}
