/*
 * Workflow instance tests on minimal flows whose lifecycle overrides do nothing, so only
 * base-class behaviour is exercised. Script's Execute waits for one message, which shows message
 * queueing and stop handling. The factory creates flows by cache key and sub-flows through the
 * parent's Create, and scope parameters are then read and written along the parent chain.
 * BindParameters is checked for matching binders to binder fields by name and for the text of its
 * error.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Messages;
using Fensanix.Foundation.Workflows;
using Fensanix.Foundation.Workflows.Parameters;
using Xunit;

namespace Fensanix.Tests.Services
{
    public class WorkflowInstanceTests
    {
        [FlowCustomization("Receive")]
        public class Flow : WorkflowInstanceBase
        {
            /// <summary>
            /// BindParameters matches these fields by name. The error text below lists
            /// ReadOnlyBinder fields as Input and ReadWriteBinder fields as Output.
            /// </summary>
            public ReadOnlyBinder<int> Quantity;
            public ReadWriteBinder<string> Result;

            public Flow(WorkflowInstanceBase parent, WorkflowInstanceFactory factory) : base(parent, factory) { }
            public override void Start() { }
            public override void StartAndWait() { }
            public override void Stop() { }
            protected override void DoPostMessageToFlow(Message message) { }
            protected override void DoResetMessages() { }
        }

        [FlowCustomization("Scan")]
        public class SubFlow : Flow
        {
            public SubFlow(WorkflowInstanceBase parent, WorkflowInstanceFactory factory) : base(parent, factory) { }
        }

        public class Script : WorkflowInstanceScriptBase
        {
            public string Received;

            public Script() : base(null, new WorkflowInstanceFactory()) { }
            /// <summary>
            /// Stores the name of the first message taken from the queue, then returns, which
            /// completes the script.
            /// </summary>
            protected override void Execute() { Received = WaitForMessage().Name; }
        }

        [Fact]
        public void ScriptFlow_TakesPostedMessagesAndEndsOnStop()
        {
            var script = new Script();
            bool completed = false;
            script.OnCompleted += (s, e) => completed = true;
            // The message is posted before the script starts; it waits in the queue until
            // WaitForMessage takes it.
            script.PostMessageToFlow(new Message("Go"));
            script.StartAndWait();
            Assert.True(completed);
            Assert.Equal("Go", script.Received);

            var stopped = new Script();
            // When Stop comes before any start, StartAndWait throws WorkflowTerminated with a
            // ThreadInterruptedException as its inner exception.
            stopped.Stop();
            var ex = Assert.Throws<Fensanix.Foundation.FensanixException>(() => stopped.StartAndWait());
            Assert.Equal(Fensanix.Foundation.Workflows.FensanixErrorCodes.WorkflowTerminated, ex.Error.ErrorCode);
            Assert.IsType<System.Threading.ThreadInterruptedException>(ex.InnerException);
        }

        [Fact]
        public void Factory_CreatesSubFlowsThatSeeTheParentsScope()
        {
            var factory = new WorkflowInstanceFactory();
            factory.AddToCache("main", false, typeof(Flow));
            factory.AddToCache("scan", false, typeof(SubFlow));
            var main = factory.Create(null, "main");
            main.DeclareAndSetScopeParameter("A", 1);
            main.DeclareAndSetScopeParameter("B", 2);

            var sub = main.Create("scan");
            // Receive|Scan joins main's customization with SubFlow's own, separated by '|'.
            Assert.Equal("Receive|Scan", sub.WorkflowId);
            // A key missing from the factory's cache yields null rather than an exception.
            Assert.Null(main.Create("unknown"));

            // Sub declares its own B, which shadows main's: main still reads 2 while sub's view
            // shows 3. Sub declares no A, so setting A reaches main.
            sub.DeclareAndSetScopeParameter("B", 3);
            sub.SetScopeParameter("A", 10);                  // updates the parent's entry
            Assert.Equal(10, main.GetScopeParameter("A"));
            Assert.Equal(2, main.GetScopeParameter("B"));
            // "*" returns every visible parameter as a dictionary, with sub's own entries over the
            // parent's.
            var all = (IDictionary<string, object>)sub.GetScopeParameter("*");
            Assert.Equal(10, all["A"]);
            Assert.Equal(3, all["B"]);
            // C is declared nowhere in the chain, so both set and get throw MissingFieldException
            // rather than creating it.
            Assert.Throws<MissingFieldException>(() => sub.SetScopeParameter("C", 1));
            Assert.Throws<MissingFieldException>(() => sub.GetScopeParameter("C"));
        }

        [Fact]
        public void BindParameters_BindsByNameAndReportsUnknownOnes()
        {
            var flow = new Flow(null, new WorkflowInstanceFactory());
            flow.BindParameters(ReadOnlyBinder.Make("Quantity", 4));
            Assert.Equal(4, flow.Quantity.Get());

            // Qty matches no field, and a ReadOnlyBinder cannot bind to Result, a
            // ReadWriteBinder<string> field. The exception lists both failures, then the flow's
            // parameters with their direction.
            var ex = Assert.Throws<ArgumentException>(() => flow.BindParameters(new ValueBinder<int>("Qty", 1), ReadOnlyBinder.Make("Result", "x")));
            Assert.Contains("'System.Int32 Qty' is not known", ex.Message);
            Assert.Contains("'System.String Result' failed to bind", ex.Message);
            Assert.Contains("Int32 Flow.Quantity' (Input)", ex.Message);
            Assert.Contains("String Flow.Result' (Output)", ex.Message);
        }
    }
}
