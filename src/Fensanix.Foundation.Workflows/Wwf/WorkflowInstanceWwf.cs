using System;
using System.Collections.Generic;
using System.Workflow.Runtime;
using Fensanix.Foundation.Messages;
using Fensanix.Foundation.Wwf;
using Fensanix.Foundation.Wwf.LocalServices;
using Fensanix.Foundation.Wwf.Runtime.Hosting;
using Fensanix.Foundation.Workflows.Parameters;


namespace Fensanix.Foundation.Workflows.Wwf
{
	/// <summary>
	/// Instance of a workflow
	/// </summary>
	public class WorkflowInstanceWwf : WorkflowInstanceBase, IDisposable
	{
		#region Members

		/// <summary>
		/// One RuntimeManager, and so one WWF runtime, is shared by every instance of this class in
		/// the process.
		/// </summary>
		static readonly RuntimeManager m_runtimeManager = new RuntimeManager();

		WorkflowInstance m_wwfInstance;
		WorkflowStatus m_workflowStatus;
		Type m_wwfType;

		Binder[] m_binders = null;

		System.Threading.ManualResetEvent m_workflowStopEvent = new System.Threading.ManualResetEvent(false);

		#endregion

		#region Constructor(s)

		/// <summary>
		/// Create a workflow instance based on the given runtime Type.
		/// </summary>
		/// <param name="wwfType">A Type derived from WWF SequentialWorkflowActivity</param>
		public WorkflowInstanceWwf(WorkflowInstanceBase parent, WorkflowInstanceFactory factory, Type wwfType)
			: base(parent, factory)
		{
			m_wwfType = wwfType;
			// An instance is created here so BindParameters can read the workflow definition;
			// Start replaces it with a new one carrying the bound arguments.
			m_wwfInstance = m_runtimeManager.CreateWorkflow(this, m_wwfType, null);
			m_workflowStatus = WorkflowStatus.Created;
		}

		#endregion

		#region Disposable

		/// <summary>
		/// Unregisters the underlying WWF WorkflowInstance instance
		/// </summary>
		public void Dispose()
		{
			m_runtimeManager.Unregister(m_wwfInstance.InstanceId);
		}

		#endregion

		/// <summary>
		/// Adds the specified services to the underlying workflow runtime
		/// </summary>
		public void AddServices(object[] services)
		{
			m_runtimeManager.AddServices(services);
		}

		public override WorkflowInstanceBase BindParameters(params Binder[] binders)
		{
			// The array is cloned so later changes to the caller's array do not alter which
			// parameters are passed in or copied back.
			m_binders = binders.Clone() as Binder[];

			System.Workflow.ComponentModel.Activity wf = m_wwfInstance.GetWorkflowDefinition();
			string errorMessage = string.Empty;
			for (int i = 0; i < m_binders.Length; i++)
			{
				bool matched = false;
				Binder binder = m_binders[i];

				// Non-public members are searched too, but only a single Property match counts; a
				// field, a method or an overloaded name is reported as unknown.
				System.Reflection.MemberInfo[] memberInfos = wf.GetType().GetMember(binder.Name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
				if (memberInfos != null && memberInfos.Length == 1)
				{
					try
					{
						switch (memberInfos[0].MemberType)
						{
							case System.Reflection.MemberTypes.Property:
								matched = true;
								break;

							default:
								break;
						}
					}
					catch (Exception ex)
					{
						errorMessage += string.Format("\r\n * Parameter '{0} {1}' failed to bind:\r\n{2}", binder.BindingType, binder.Name, ex.Message);
					}
				}

				// Every binder is checked before throwing, so one exception lists all bad
				// parameters.
				if (!matched)
				{
					errorMessage += string.Format("\r\n * Parameter '{0} {1}' is not known or multiples found in '{2}'", binder.BindingType, binder.Name, GetType().Name);
				}
			}

			if (errorMessage != string.Empty)
			{
				throw new ArgumentException("The following errors occurred during parameter binding:" + errorMessage);
			}

			return this;
		}

		/// <summary>
		/// WWF workflow has completed
		/// </summary>
		/// <param name="e"></param>
		public void Completed(WorkflowCompletedEventArgs e)
		{
			m_workflowStatus = WorkflowStatus.Completed;

			// The sub-flow is unregistered before outputs are copied and before Completed handlers
			// run.
			if (m_parent != null)
				m_parent.UnregisterSubFlow(this);

			//copy output parameters
			if (m_binders != null)
			{
				foreach (Binder parameter in m_binders)
				{
					object value;
					if (e.OutputParameters.TryGetValue(parameter.Name, out value))
					{
						// Set is found by reflection because Binder is used here only by name;
						// binders without a public Set are skipped silently.
						System.Reflection.MethodInfo setter = parameter.GetType().GetMethod("Set");
						if (setter != null)
						{
							setter.Invoke(parameter, new[] { value });
						}
					}
				}
			}
			try
			{
				CallCompleted();
			}
			finally
			{
				// The event is set in finally so StartAndWait is released even when a completion
				// handler throws.
				m_workflowStopEvent.Set();
			}
		}

		/// <summary>
		/// WWF workflow has terminated
		/// </summary>
		/// <param name="e"></param>
		public void Terminated(EventArgs e)
		{
			m_workflowStatus = WorkflowStatus.Terminated;

			if (m_parent != null)
				m_parent.UnregisterSubFlow(this);

			try
			{
				CallTerminated(e);
			}
			finally
			{
				m_workflowStopEvent.Set();
			}
		}

		/// <summary>
		/// Launch the WWF runtime instance by starting it
		/// </summary>
		public override void Start()
		{
			// Clearing the previous termination result lets a restarted run report only its own
			// outcome.
			m_terminationEventArgs = null;

			// Scope entries whose key starts with "<WwfService>" are added as runtime services;
			// the runtime skips any service whose type it already holds.
			var services = (Dictionary<string, object>)GetScopeParameter("*");
			foreach (var service in services)
			{
				if (service.Key.StartsWith("<WwfService>"))
					m_runtimeManager.AddServices(new[] { service.Value });
			}

			if (m_parent != null)
				m_parent.RegisterSubFlow(this);

			Dictionary<string, object> args = null;
			if (m_binders != null)
			{
				args = new Dictionary<string, object>(m_binders.Length);
				foreach (Binder binder in m_binders)
				{
					var gt = binder.GetType().GetMethod("Get");
					args[binder.Name] = gt.Invoke(binder, null);
				}
			}

			// A fresh WWF instance is created on every Start because the bound arguments can only
			// be supplied at creation.
			m_runtimeManager.Unregister(m_wwfInstance.InstanceId);
			m_wwfInstance = m_runtimeManager.CreateWorkflow(this, m_wwfType, args);
			// The event is reset before Start so a completion from an earlier run cannot release a
			// new wait.
			m_workflowStopEvent.Reset();

			m_workflowStatus = WorkflowStatus.Running;
			m_wwfInstance.Start();
		}

		public override void StartAndWait()
		{
			Start();
			// This waits with no timeout; it returns only once Completed or Terminated sets the
			// event.
			m_workflowStopEvent.WaitOne();
			CheckTerminationEventArgs();
		}

		/// <summary>
		/// Send a message (synchronously) to the underlying WWF workflow instance... via the MessageService instance
		/// </summary>
		/// <param name="message"></param>
		protected override void DoPostMessageToFlow(Message message)
		{
			// The stop message is handled locally and never reaches the WWF message service.
			if (message.Name == "WorkflowInstanceBase.Stop()")
			{
				TerminateFlow();
			}
			else
			{
				var msgService = m_runtimeManager.GetRuntime().GetService<MessageService>();

				Validate.IsNotNull(msgService, "messageService");

				msgService.SendMessageToWorkflow(this.m_wwfInstance.InstanceId, message);
			}
		}

		/// <summary>
		/// Messages are handed to the WWF instance at once by the MessageService, so none wait
		/// here to be dropped.
		/// </summary>
		protected override void DoResetMessages()
		{
		}

		private void TerminateFlow()
		{
			// A flow that was created but never started has no running WWF instance, so only its
			// status is changed.
			if (m_workflowStatus != WorkflowStatus.Running && m_workflowStatus != WorkflowStatus.Suspended)
			{
				//Not running... must be a subFlow... its in memory only at the moment
				m_workflowStatus = WorkflowStatus.Terminated;
				return;
			}

			//The WorkflowInstance.Terminate(string) method never seems to terminate the WWF runtime... so we've implemented our
			//own mechanism... and if the workflow doesn't die... KABLAMM

			var terminateThread = new System.Threading.Thread(
				new System.Threading.ThreadStart(
					() =>
					{
						try
						{
							m_wwfInstance.Terminate("WorkflowInstanceWwf.Stop() called");
						}
						catch
						{
						}
					}
				));
			terminateThread.Start();

			// Terminate runs on its own thread so the caller waits at most 50 seconds before
			// falling back to Abort.
			if (!terminateThread.Join(50000))
			{
				try
				{
					// Abort may throw if the instance has already ended, and that case is ignored.
					m_wwfInstance.Abort();
				}
				catch
				{
				}

				// After Abort the thread gets 2 more seconds before it is aborted.
				if (!terminateThread.Join(2000))
				{
					terminateThread.Abort();
				}
			}
		}


		
		public void StartSubFlowAndWait(WorkflowInstanceBase subFlow, bool forwardMessages)
		{
			base.StartSubFlowAndWait(subFlow, forwardMessages);
		}

		/// <summary>
		/// Stops the underlying WWF workflow instance
		/// </summary>
		public override void Stop()
		{
			Message message = new Message("WorkflowInstanceBase.Stop()");
			PostMessageToFlow(message);
			// Stop reaches TerminateFlow twice, once through the posted message and once directly.
			TerminateFlow();
		}

	}
}
