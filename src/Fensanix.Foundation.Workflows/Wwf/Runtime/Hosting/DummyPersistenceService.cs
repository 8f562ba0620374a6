/*
 * Stores workflow state and completed-context state as serialized bytes in two in-memory
 * dictionaries keyed by Guid. The Save methods serialize outside the lock and then update the
 * dictionary. The Load methods fetch the bytes under the lock and restore them outside it, and
 * they throw PersistenceException when no entry exists.
 */
using System;
using System.Collections.Generic;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;

namespace Fensanix.Foundation.Wwf.Runtime.Hosting
{
	/// <summary>
	/// Persistence service that keeps workflow state in memory only, for the life of the process.
	/// It never asks the runtime to unload idle workflows, so flows stay loaded while they wait.
	/// </summary>
	public class DummyPersistenceService : WorkflowPersistenceService
	{
		private readonly Dictionary<Guid, byte[]> m_instanceStates = new Dictionary<Guid, byte[]>();
		private readonly Dictionary<Guid, byte[]> m_completedContexts = new Dictionary<Guid, byte[]>();

		protected override void SaveWorkflowInstanceState(Activity rootActivity, bool unlock)
		{
			Guid instanceId = WorkflowEnvironment.WorkflowInstanceId;
			byte[] state = GetDefaultSerializedForm(rootActivity);
			lock (m_instanceStates)
			{
				WorkflowStatus status = GetWorkflowStatus(rootActivity);
				// Completed and terminated instances are dropped, so only unfinished ones stay,
				// and a later load of a finished one throws.
				if (status == WorkflowStatus.Completed || status == WorkflowStatus.Terminated)
					m_instanceStates.Remove(instanceId);
				else
					m_instanceStates[instanceId] = state;
			}
		}

		protected override Activity LoadWorkflowInstanceState(Guid instanceId)
		{
			byte[] state;
			lock (m_instanceStates)
			{
				if (!m_instanceStates.TryGetValue(instanceId, out state))
					throw new PersistenceException(string.Format("No state is kept for workflow instance {0}.", instanceId));
			}
			// The outer activity is null because this is a root activity, not a nested context.
			return RestoreFromDefaultSerializedForm(state, null);
		}

		protected override void SaveCompletedContextActivity(Activity activity)
		{
			// Keyed by the context Guid, which LoadCompletedContextActivity receives back as
			// scopeId.
			Guid contextId = (Guid)activity.GetValue(Activity.ActivityContextGuidProperty);
			byte[] state = GetDefaultSerializedForm(activity);
			lock (m_completedContexts)
				m_completedContexts[contextId] = state;
		}

		protected override Activity LoadCompletedContextActivity(Guid scopeId, Activity outerActivity)
		{
			byte[] state;
			lock (m_completedContexts)
			{
				if (!m_completedContexts.TryGetValue(scopeId, out state))
					throw new PersistenceException(string.Format("No completed context {0} is kept.", scopeId));
			}
			// The outer activity is passed so the restored context is placed under it.
			return RestoreFromDefaultSerializedForm(state, outerActivity);
		}

		/// <summary>
		/// Instance state is never locked for ownership here, so unlocking has nothing to do.
		/// </summary>
		protected override void UnlockWorkflowInstanceState(Activity rootActivity)
		{
		}

		protected override bool UnloadOnIdle(Activity activity)
		{
			return false;
		}
	}
}
