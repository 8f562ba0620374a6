/*
 * Abstract base for a main workflow script that holds a log-on flow and a list of menu options,
 * each pairing a button key with a flow.
 */
using System.Collections.Generic;

namespace Fensanix.Foundation.Workflows
{
    public abstract class WorkflowInstanceMainScriptBase : WorkflowInstanceScriptBase
    {
        protected WorkflowInstanceBase m_logOnFlow;
        protected List<MenuOption> m_MenuOptions = new List<MenuOption>();

        protected WorkflowInstanceMainScriptBase(WorkflowInstanceBase parent, WorkflowInstanceFactory factory)
            : base(parent, factory)
        {
        }

        protected class MenuOption
        {
            public string ButtonKey;
            public WorkflowInstanceBase Flow;

            public MenuOption(string buttonKey, WorkflowInstanceBase flow, string parameterSet = null)
            {
                ButtonKey = buttonKey;
                Flow = flow;

                // A null flow drops the parameter set; otherwise it overwrites the flow's
                // ParameterSet, clearing it to null when omitted.
                if (Flow != null)
                    Flow.ParameterSet = parameterSet;
            }
        }
    }
}
