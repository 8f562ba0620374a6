using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Provider class for accessing TORDENIA_WFWW tables
    /// </summary>
    public class TordeniaWorkflowWwfProvider : TordeniaWorkflowBaseProvider<TordeniaWorkflowWwf>
    {
        #region Logging

        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion

        #region Constructors
        /// <summary>
        /// Empty constructor
        /// </summary>
        public TordeniaWorkflowWwfProvider() { }

        /// <summary>
        /// Constructor with connection initialization
        /// </summary>
        /// <param name="conn"></param>
        public TordeniaWorkflowWwfProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Gets new instance of WWF workflow
        /// </summary>
        /// <returns>Returns new instance of WWF workflow</returns>
        public override TordeniaWorkflowWwf GetNewBO()
        {
            var item = base.GetNewBO();
            // Marks the new workflow as a WWF entry rather than a script.
            item.Workflow.ObjType = "TORDENIA_WFWW";
            // Like scripts, WWF workflows are created as sub flows.
            item.Workflow.ExecutionType = "SUB_FLOW";
            return item;
        }
        #endregion
    }
}
