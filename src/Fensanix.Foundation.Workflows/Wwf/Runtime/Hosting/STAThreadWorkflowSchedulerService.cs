using System;
using System.Collections.Generic;
using System.Threading;
using System.Workflow.Runtime.Hosting;

namespace Fensanix.Foundation.Wwf.Runtime.Hosting
{
	/// <summary>
	/// Runs every work item of the workflow runtime on a thread of its own in a single-threaded
	/// apartment, so workflows can use apartment-bound COM objects. Each item gets its own thread,
	/// so a flow that waits for a sub-flow does not block the sub-flow's work.
	/// </summary>
	public class STAThreadWorkflowSchedulerService : WorkflowSchedulerService
	{
		private readonly Dictionary<Guid, Timer> m_timers = new Dictionary<Guid, Timer>();

		protected override void Schedule(WaitCallback callback, Guid workflowInstanceId)
		{
			Thread thread = new Thread(() => callback(workflowInstanceId));
			thread.SetApartmentState(ApartmentState.STA);
			thread.IsBackground = true;
			thread.Name = "WWF " + workflowInstanceId;
			thread.Start();
		}

		protected override void Schedule(WaitCallback callback, Guid workflowInstanceId, DateTime whenUtc, Guid timerId)
		{
			TimeSpan due = whenUtc - DateTime.UtcNow;
			if (due < TimeSpan.Zero)
				due = TimeSpan.Zero;

			lock (m_timers)
			{
				Cancel(timerId);
				m_timers[timerId] = new Timer(state =>
					{
						lock (m_timers)
						{
							Timer timer;
							if (!m_timers.TryGetValue(timerId, out timer))
								return;
							m_timers.Remove(timerId);
							timer.Dispose();
						}
						Schedule(callback, workflowInstanceId);
					}, null, due, TimeSpan.FromMilliseconds(-1));
			}
		}

		protected override void Cancel(Guid timerId)
		{
			lock (m_timers)
			{
				Timer timer;
				if (m_timers.TryGetValue(timerId, out timer))
				{
					m_timers.Remove(timerId);
					timer.Dispose();
				}
			}
		}
	}
}
