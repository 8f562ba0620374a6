using System;

namespace Fensanix.Foundation.Workflows.Wwf
{
	/// <summary>
	/// Root class for any service to be hosted within the workflow runtime.
	/// </summary>
	public class WorkflowService
	{
		#region Members

		/// <summary>
		/// The RuntimeManager which is hosting the service
		/// </summary>
		protected RuntimeManager m_runtimeManager = null;

		#endregion

		/// <summary>
		/// Sets the RuntimeManager to which the service has been assigned.
		/// Exception is thrown if service is assigned to two RuntimeManagers.
		/// </summary>
		/// <param name="runtimeManager"></param>
		public void SetRuntimeManager(RuntimeManager runtimeManager)
		{
            // Assigning the same manager again is allowed; only a second, different manager is
            // refused.
            if (runtimeManager != m_runtimeManager && m_runtimeManager != null)
			{
				throw new FensanixException("A WorkflowService cannot be assigned to more than one RuntimeManager !");
			}
			// Passing null while a manager is already set throws; with none set it leaves the
			// field null.
			m_runtimeManager = runtimeManager;
		}
	}
}
