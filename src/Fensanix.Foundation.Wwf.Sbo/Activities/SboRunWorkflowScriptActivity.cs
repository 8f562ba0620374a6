/*
 * Starts another workflow by name as a sub-flow of the running workflow and waits for it. The
 * current instance comes from ISboProviderService, and it creates the sub-flow from FlowName.
 * Before the start, the BindParameters event lets attached handlers prepare the sub-flow, for
 * example by setting its inputs. An empty FlowName makes the activity close at once without
 * touching the service.
 */
using System.ComponentModel;
using System.Workflow.ComponentModel;
using Fensanix.Foundation.Wwf.Sbo.LocalServices;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using Fensanix.Foundation.Wwf.Activities;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using Fensanix.Foundation.Workflows.Wwf;
using Fensanix.Foundation.Wwf.Sbo.Utilities;
using Fensanix.Foundation.Workflows;
using System.Workflow.ComponentModel.Design;
using Fensanix.Foundation.Data.Sbo.Providers;
using System.Reflection.Emit;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using System.IO;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System.Workflow.Runtime;

namespace Fensanix.Foundation.Wwf.Sbo.Activities
{
    public class SboRunWorkflowScriptActivity : BaseActivity 
    {
        private static Fensanix.Foundation.Diagnostics.ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructor

		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent()
		{
            this.Name = "SboRunWorkflowScriptActivity";
		}

        public SboRunWorkflowScriptActivity()
		{
			InitializeComponent();
		}




        #endregion


        /// <summary>
        /// Kept in a plain field, unlike the dependency-property inputs of the Sbo activities.
        /// </summary>
        private string m_flowName;
        /// <summary>
        /// Gets or sets the name of the flow to run
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)] //! the Description attribute is required for customised design-time dialogs
        [Description("Gets or sets the name of the flow to run")]
        [Category("Input")]
        [Browsable(true)]
        public string FlowName
        {
            get { return m_flowName; }
            set { m_flowName = value; }
        }
        
        /// <summary>
        /// Handlers receive the sub-flow after it has been created and before it is started.
        /// </summary>
        public delegate void BindParametersDelegate(WorkflowInstanceBase subFlow);

        public event BindParametersDelegate BindParameters;
        
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {

            s_log.Debug("Execute -- Start");

            string flowName = this.FlowName;
            // A null or empty name closes the activity without starting anything.
            if (string.IsNullOrEmpty(flowName))
            {
                s_log.Debug("GetPropertyDescriptors -- No FlowName specified -- Nothing to do");
                return ActivityExecutionStatus.Closed;
            }

            // This class derives from BaseActivity, not SboBaseActivity, so it fetches the service
            // directly instead of through GetSboProviderService.
            ISboProviderService sboService = executionContext.GetService<ISboProviderService>();
            Validate.IsNotNull(sboService, "SboProviderService");

            s_log.Debug("Execute -- Local ISboProviderService found");


            WorkflowInstanceWwf currentFlow = sboService.GetCurrentWorkflowInstanceWwf();
            // The sub-flow is created through the running instance, which later also starts it.
            WorkflowInstanceBase subFlow = currentFlow.Create(flowName);
            // BindParameters is raised only when a handler is attached to it.
            BindParametersDelegate bindParameters = BindParameters;
            if (bindParameters != null)
                bindParameters(subFlow);

            // Runs only after any handlers have finished, so their bindings apply to the started
            // sub-flow.
            currentFlow.StartSubFlowAndWait(subFlow, true);
            
            return ActivityExecutionStatus.Closed;
        }



    }
}
