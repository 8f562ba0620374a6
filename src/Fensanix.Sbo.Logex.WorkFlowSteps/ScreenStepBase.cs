using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Messages;
using Fensanix.Foundation.Workflows;
using System;
using System.Data;



namespace Fensanix.Sbo.Logex.WorkFlowSteps
{
    using System.Data.Common;
    using Fensanix.Foundation.Common;
    using Fensanix.Foundation.SlimScreen.Interfaces;

    /// <summary>
    /// The Screen workflowstep implementing <see cref="StepBase&lt;P, D&gt;"/>
    /// </summary>
    public abstract class ScreenStepBase<P, D> : StepBase<P, D> where P : ScreenStepBase<P, D>.ScreenStepParametersBase where D : ScreenStepBase<P, D>.ScreenStepDataStoreBase, new()
    {
        /// <summary>
        /// Runs the screen and performs the a chosen command.
        /// </summary>
        public override void Execute()
        {
            // Blocks until the terminal sends a reply, so Execute returns only after the operator
            // has answered.
            var message = this.Helper.WaitForMessage();

            // Reset after the reply arrives, so an error key set for this screen is shown once and
            // does not carry into the next screen.
            this.Helper.InitialErrorKey = null;

            // Subclasses read their own reply first, then call this base version so back handling
            // always runs last.
            EvaluateMessage(message);
        }

        /// <summary>
        /// Evaluate the message that was subscribed.
        /// </summary>
        protected virtual void EvaluateMessage(Message message)
        {
            // Matched by suffix so any screen's back message is handled here, whatever prefix the
            // screen puts before the name.
            if (message.Name.EndsWith(".BackRequested"))
            {
                // Clears the result first, so a caller that reads the data store after going back
                // sees no stale choice.
                ClearDataStore();

                this.Helper.GoBack = true;
            }
        }
        /// <summary>
        /// Each screen resets only its own result fields; it is called just before GoBack is set.
        /// </summary>
        protected abstract void ClearDataStore();

        /// <summary>
        /// DataStoreBase class for screen steps.
        /// </summary>
        public abstract class ScreenStepDataStoreBase : StepBase<P, D>.StepDataStoreBase
        {
        }

        /// <summary>
        /// Parameters base class for screen steps.
        /// </summary>
        public abstract class ScreenStepParametersBase : StepBase<P, D>.StepParametersBase
        {
            public string TitleKey;

            public DataSet DataSet;

            public string[] AllowedButtons;
        }

        /// <summary>
        /// A null data store makes the base class create a fresh one.
        /// </summary>
        protected ScreenStepBase(StepHelper helper, string workflowId, string screenId, P parameters, D dataStore = null) : base(helper, workflowId, screenId, parameters, dataStore)
        {
        }
    }
}
