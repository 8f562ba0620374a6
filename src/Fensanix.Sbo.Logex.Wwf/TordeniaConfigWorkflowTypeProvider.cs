using System;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen;
using Fensanix.Foundation.SlimScreen.Wwf;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using System.Transactions;

namespace Fensanix.Sbo.Logex.Wwf
{
    /// <summary>
    /// Determine the type of workflow used for a device connected form LOGEX, depending on the device instance id. The 
    /// value of workflow type is taken from the SAP protected table @PMO_OSETHINC (fetched by TordeniaOseThinClientProvider) and then
    /// is used to retrieve the whole row from the WFLW table protected in SAP (fetched by TordeniaWorkflowProvider).
    /// </summary>
    public class TordeniaConfigWorkflowTypeProvider : IWorkflowTypeProvider
    {
        readonly string m_sboConnectionString;

        public TordeniaConfigWorkflowTypeProvider(string sboConnectionString)
        {
            m_sboConnectionString = sboConnectionString;
        }

        private string SboConnectionString { get { return m_sboConnectionString; } }

        public Type GetWorkflowType(string deviceType, string deviceInstanceId)
        {
            Type returningType = null;
            // The connection is opened inside the scope so that it enlists in this transaction.
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var con = new SboConnection(SboConnectionString))
                {
                    con.Open();
                    var thinClientProvider = new TordeniaOseThinClientProvider(con);
                    var thinClient = thinClientProvider.GetBO(deviceInstanceId);
                    if (thinClient == null)
                    {
                        throw new FensanixException(Fensanix.Foundation.SlimScreen.FensanixErrors.UnknownDeviceInstanceId(s_log, deviceInstanceId));
                    }
                    var workflowProvider = new TordeniaWorkflowProvider(con);
                    // The "as" cast yields null when the workflow code resolves to a workflow that
                    // is not a TordeniaWorkflowWwf, so that case fails the same check as a missing
                    // workflow.
                    var workflow = workflowProvider.GetSpecializedWorkflow(thinClient.WorkflowCode) as TordeniaWorkflowWwf;
                    Foundation.Validate.IsNotNull(workflow, "Workflow");
                    // Type.GetType returns null rather than throwing when the name cannot be
                    // resolved, so the check below is what turns an unknown workflow type into a
                    // clear failure.
                    returningType = Type.GetType(workflow.TypeName);
                    Foundation.Validate.IsNotNull(returningType, "Workflow.TypeName");
                }
                // Complete is reached only when every lookup succeeded; any exception leaves the
                // scope uncompleted and it is rolled back on dispose.
                scope.Complete();
            }
            return returningType;
        }

        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
