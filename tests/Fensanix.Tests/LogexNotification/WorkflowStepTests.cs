/*
 * Runs workflow steps inside a minimal script flow. Replies are posted to the flow before it
 * starts. Execute then builds a step helper whose screen callback records each screen's name with
 * its workflow and screen ids instead of showing it, runs the step, and keeps the step object for
 * the assertions. The decision tests cover yes, no and going back. The location test follows a
 * button click through to the select screen. The last test checks that the script flow factory
 * requires its setting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fensanix.Foundation.Messages;
using Fensanix.Foundation.Workflows;
using Fensanix.Foundation.Workflows.Parameters;
using Fensanix.Sbo.Logex.WorkFlowSteps;
using Fensanix.Sbo.Logex.WorkFlowSteps.Screens;
using Xunit;

namespace Fensanix.Tests.LogexNotification
{
    /// <summary>
    /// Workflow steps of Fensanix.Sbo.Logex.WorkFlowSteps run inside a script flow, as a workflow script
    /// runs them: each step shows its screen through the helper and takes the operator's reply from the flow.
    /// </summary>
    public class WorkflowStepTests
    {
        class StepFlow : WorkflowInstanceScriptBase
        {
            readonly Func<StepHelper, object> m_step;
            public readonly List<string> Shown = new List<string>();
            public StepHelper Helper;
            public object Step;

            /// <summary>
            /// The base receives null and a new instance factory. The step delegate runs only when
            /// the flow executes.
            /// </summary>
            public StepFlow(Func<StepHelper, object> step) : base(null, new WorkflowInstanceFactory()) { m_step = step; }

            protected override void Execute()
            {
                // WaitForMessage is the flow's own, so the step takes the replies that Run posted.
                Helper = new StepHelper { WaitForMessage = WaitForMessage, DefaultCultureInfo = ReadOnlyBinder.Make("Culture", CultureInfo.InvariantCulture) };
                Helper.ShowCustomizedScreen = (screen, culture, parameters, workflowId, screenId) => Shown.Add(screen.Name + " " + workflowId + "/" + screenId);
                Step = m_step(Helper);
            }
        }

        static StepFlow Run(Func<StepHelper, object> step, params Message[] replies)
        {
            var flow = new StepFlow(step);
            foreach (Message reply in replies)
            {
                // Replies are queued before StartAndWait, so the step finds them waiting instead
                // of blocking for an operator.
                flow.PostMessageToFlow(reply);
            }
            flow.StartAndWait();
            return flow;
        }

        static StepFlow Decide(string reply)
        {
            // The workflow id "Move" and the screen id "Confirm" reappear in the recorded screen
            // entry.
            return Run(h => h.StepFactory.Execute(new DecisionScreen.StepParameters { TitleKey = "Title", MessageKey = "Confirm.Move" }, "Move", "Confirm"), new Message(reply));
        }

        [Fact]
        public void DecisionStep_ShowsItsScreenAndTakesTheOperatorsYes()
        {
            StepFlow flow = Decide("Decision.Yes");
            Assert.Equal(new[] { "IDecisionScreen Move/Confirm" }, flow.Shown);
            Assert.True(((DecisionScreen)flow.Step).DataStore.Decision);
            Assert.False(flow.Helper.GoBack);
        }

        [Fact]
        public void DecisionStep_GoesBackWithoutADecisionAndTakesAnyOtherReplyAsNo()
        {
            StepFlow back = Decide("Decision.BackRequested");
            Assert.True(back.Helper.GoBack);
            // Going back leaves Decision at false.
            Assert.False(((DecisionScreen)back.Step).DataStore.Decision);

            // "Decision.No" also yields false.
            Assert.False(((DecisionScreen)Decide("Decision.No").Step).DataStore.Decision);
        }

        [Fact]
        public void ScanLocationStep_TakesTheLocationChosenOnItsSelectScreenWhenTheButtonIsClicked()
        {
            var selected = new Message("SelectLocation.LocationSelected");
            selected.Parameters.Add(new Parameter("locationCode", "DOCK1"));

            StepFlow flow = Run(h => h.StepFactory.Execute(new ScanLocationScreen.StepParameters { TitleKey = "Dock" }, "Load", "Dock"),
                new Message("IdentifyLocation.ButtonClicked"), selected);

            // The select screen's id is the identify screen's id with "__" appended.
            Assert.Equal(new[] { "IIdentifyLocationScreen Load/Dock", "ISelectLocationScreen Load/Dock__" }, flow.Shown);
            Assert.Equal("DOCK1", ((ScanLocationScreen)flow.Step).DataStore.SelectedLocation);
            Assert.False(flow.Helper.GoBack);
        }

        [Fact]
        public void ScriptFlowFactory_RefusesToStartWithoutItsScriptCacheFolderSetting()
        {
            Type factory = LogexServices.LogexAssemblies.Load("Fensanix.Sbo.Logex.Wwf").GetType("Fensanix.Sbo.Logex.Wwf.TordeniaConfigWorkflowInstanceFactory", true);
            // Activator wraps the exception thrown by the constructor in
            // TargetInvocationException. The inner exception names the missing setting.
            var ex = Assert.Throws<System.Reflection.TargetInvocationException>(() => Activator.CreateInstance(factory, new object[] { null }));
            Assert.IsType<Fensanix.Foundation.FensanixException>(ex.InnerException);
            Assert.Contains("Fensanix.ScriptAssembliesPath", ex.InnerException.Message);
        }
    }
}
