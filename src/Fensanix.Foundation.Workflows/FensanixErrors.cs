/*
 * Workflow-specific error factories, each passing a FensanixErrorCodes value, a composite-format
 * message and its arguments to the root FensanixErrors.CreateError.
 */
using System;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Workflows
{
    /// <summary>
    /// Each factory logs through the shared CreateError and returns the error, so callers must
    /// still throw or return it; codes 22000 to 22004 belong to workflows.
    /// </summary>
    public static class FensanixErrors
    {
        public static FensanixError UnknownWorkflowInstanceId(ILog log, Guid workflowInstanceId)
        {
            // The full namespace is required because inside this namespace the bare name
            // FensanixErrors resolves to this class, not to the root class that owns CreateError.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.UnknownWorkflowInstanceId,
                "The requested workflow instance could not be found in the workflow run-time.  Workflow instance ID = {0}.",
                workflowInstanceId);
        }

        public static FensanixError WorkflowTerminated(ILog log, EventArgs e)
        {
            // The event arguments fill {0}, so the message shows whatever text that object formats
            // to.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.WorkflowTerminated, "The workflow terminated. EventArgs = {0}.", e);
        }

        /// <summary>
        /// Internal, so only this assembly can raise it; arguments fill the placeholders in order,
        /// with the requested version at {2} and the loaded one at {3}.
        /// </summary>
        internal static FensanixError IncorrectAssemblyVersion(ILog log, string flowName, string assemblyName,
            string assemblyVersion, string availableVersion)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.IncorrectAssemblyVersion,
                "The flow {0} requested (in)directly to load assembly {1} {2} while the available version is {3}.",
                flowName, assemblyName, assemblyVersion, availableVersion);
        }

        public static FensanixError QuickAccessMenuButtonClicked(ILog log)
        {
            // Takes no format arguments because the message has no placeholders.
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.QuickAccessMenuButtonClicked, "Quick access menu button clicked");
        }
    }
}
