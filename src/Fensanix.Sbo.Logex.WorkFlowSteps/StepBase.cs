using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Messages;
using Fensanix.Foundation.Wwf.Sbo;
using Fensanix.Foundation.Wwf.Sbo.LocalServices;
using System.Transactions;
using Fensanix.Foundation.Workflows;

namespace Fensanix.Sbo.Logex.WorkFlowSteps
{
    /// <summary>
    /// The base class for all work flow steps
    /// </summary>
    public abstract class StepBase<P, D>
        where P : StepBase<P, D>.StepParametersBase
        where D : StepBase<P, D>.StepDataStoreBase, new()
    {
        /// <summary>
        /// The <see cref="StepHelper"/> containing all common functionality required by the steps.
        /// </summary>
        protected StepHelper Helper;
        /// <summary>
        /// The step parameters for this step.
        /// </summary>
        protected P Parameters;
        /// <summary>
        /// The step DataStore for this step.
        /// </summary>
        public D DataStore;
        /// <summary>
        /// The id of the workflow.
        /// </summary>
        protected string WorkflowId;
        /// <summary>
        /// The id of the screen.
        /// </summary>
        protected string ScreenId;
        /// <summary>
        /// Executes the step logic.
        /// </summary>
        public abstract void Execute();

        /// <summary>
        /// All state is set once here; the fields are not reassigned anywhere in the shown steps.
        /// </summary>
        private void Initialize(StepHelper helper, string workflowId, string screenId, P parameters, D dataStore)
        {
            this.Helper = helper;
            this.Parameters = parameters;
            // A caller may pass an existing store to keep earlier results; otherwise a new, empty
            // store is made, so DataStore is never null.
            this.DataStore = dataStore ?? new D();
            this.ScreenId = screenId;
            this.WorkflowId = workflowId;
        }

        /// <summary>
        /// Parameters base class for all steps.
        /// </summary>
        public abstract class StepParametersBase
        {
        }

        /// <summary>
        /// DataStoreBase class for all steps.
        /// </summary>
        public abstract class StepDataStoreBase
        {
        }

        /// <summary>
        /// Parameters are stored without checks, so a null value fails only when a screen reads one
        /// of its fields.
        /// </summary>
        protected StepBase(StepHelper helper, string workflowId, string screenId, P parameters, D dataStore)
        {
            Initialize(helper, workflowId, screenId, parameters, dataStore);
        }
    }
}
