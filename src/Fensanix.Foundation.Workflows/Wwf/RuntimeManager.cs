/*
 * Builds one workflow runtime on first use, with its services and event handlers, and keeps a map
 * from runtime instance IDs to the WorkflowInstanceWwf objects that own them. CreateWorkflow adds
 * each new instance to the map. The aborted, completed and terminated events look up the owner by
 * ID and pass the outcome to its Completed or Terminated method. Unregister removes an entry.
 * Runtime creation locks on the manager, and every access to the map locks on the map itself.
 */
using System;
using System.Collections.Generic;
using System.Workflow.Activities;
using WWRuntime = System.Workflow.Runtime.WorkflowRuntime;
using WWInstance = System.Workflow.Runtime.WorkflowInstance;
using Fensanix.Foundation.Wwf.Runtime.Hosting;
using Fensanix.Foundation.Wwf;
using Fensanix.Foundation.Wwf.LocalServices;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Workflows.Wwf
{
	/// <summary>
	/// Encapsulates the underlying workflow runtime.
	/// </summary>
	public class RuntimeManager 
	{
		#region Members

		/// <summary>
		/// Passed to the error factory when a runtime event names an instance ID that is not in the
		/// map.
		/// </summary>
		static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

		#endregion
		
		#region Members

		WWRuntime m_workflowRuntime = null;
		/// <summary>
		/// Entries are added only by CreateWorkflow and removed only by Unregister.
		/// </summary>
		Dictionary<Guid, WorkflowInstanceWwf> m_workflowInstances = new Dictionary<Guid, WorkflowInstanceWwf>();

		#endregion

		#region WWF Runtime

		private DummyPersistenceService m_persService;
		private STAThreadWorkflowSchedulerService m_staThreadWorkflowSchedulerService;    
		private ExternalDataExchangeService m_externalDataExchangeService;
		private MessageService m_messageService;

		/// <summary>
		/// Returns, and lazily creates, the underlying WWF runtime
		/// </summary>
		public WWRuntime GetRuntime()
		{
			// Makes concurrent first callers share a single runtime and a single set of services
			// instead of each building its own.
			lock(this)
			{
				if(m_workflowRuntime == null)
				{
					m_persService = new DummyPersistenceService();
					m_staThreadWorkflowSchedulerService = new STAThreadWorkflowSchedulerService();
					m_externalDataExchangeService = new ExternalDataExchangeService();
					m_messageService = new MessageService();
					m_workflowRuntime = new WWRuntime();

					// Handlers are attached before any workflow can be created, so no outcome
					// event fires unobserved.
					m_workflowRuntime.WorkflowAborted += new EventHandler<System.Workflow.Runtime.WorkflowEventArgs>(m_workflowRuntime_WorkflowAborted);
					m_workflowRuntime.WorkflowCompleted += new EventHandler<System.Workflow.Runtime.WorkflowCompletedEventArgs>(m_workflowRuntime_WorkflowCompleted);
					m_workflowRuntime.WorkflowTerminated += new EventHandler<System.Workflow.Runtime.WorkflowTerminatedEventArgs>(m_workflowRuntime_WorkflowTerminated);
				   
					m_workflowRuntime.AddService(m_persService);
					m_workflowRuntime.AddService(m_staThreadWorkflowSchedulerService);
					m_workflowRuntime.AddService(m_externalDataExchangeService);
					// The message service is registered with the data exchange service, not with
					// the runtime directly, once that exchange service has joined the runtime.
					m_externalDataExchangeService.AddService(m_messageService);
				}
			}

			return m_workflowRuntime;
		}

		/// <summary>
		/// Adds the specified service instances to the underlying workflow runtime iff not already added
		/// </summary>
		public void AddServices(object[] services)
		{
			// A WorkflowService is tied to this manager even when its type is already hosted, so
			// SetRuntimeManager can throw for a service already owned by another manager.
			foreach(object service in services)
			{
				WorkflowService workflowService = service as WorkflowService;
				if(workflowService != null)
					workflowService.SetRuntimeManager(this);

				// Duplicates are detected by exact type: a second service of the same type is
				// skipped, and the first one stays active.
				if(GetRuntime().GetService(service.GetType()) == null)
				{
					GetRuntime().AddService(service);
				}
			}
		}

		/// <summary>
		/// Creates an underlying WWF workflow instance and associates it with the specified instance of WorkflowInstanceWwf
		/// </summary>
		/// <param name="flowInstance"></param>
		/// <param name="type"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		public WWInstance CreateWorkflow(WorkflowInstanceWwf flowInstance, Type type, Dictionary<string, object> args)
		{
			WWInstance instance = GetRuntime().CreateWorkflow(type, args);
			// The map is keyed by the runtime's InstanceId, so a repeated ID overwrites the
			// earlier owner.
			lock(m_workflowInstances)
				m_workflowInstances[instance.InstanceId] = flowInstance;
			return instance;
		}

		#region WWF Runtime Events

		void m_workflowRuntime_WorkflowAborted(object sender, System.Workflow.Runtime.WorkflowEventArgs e)
		{
			Validate.IsNotNull(e, "e");
			Guid instanceId = e.WorkflowInstance.InstanceId;

			// If the ID is missing, for example after Unregister, the handler throws on the
			// runtime's event thread.
			WorkflowInstanceWwf workflowInstance = GetWorkflowInstance(instanceId);
			if (workflowInstance == null)
				throw new FensanixException(FensanixErrors.UnknownWorkflowInstanceId(s_log, instanceId));

			// An abort carries no exception, so it is reported as a termination with a null
			// exception object.
			workflowInstance.Terminated(new UnhandledExceptionEventArgs(null, true));
		}

		void m_workflowRuntime_WorkflowCompleted(object sender, System.Workflow.Runtime.WorkflowCompletedEventArgs e)
		{
			Validate.IsNotNull(e, "e");
			Guid instanceId = e.WorkflowInstance.InstanceId;

			WorkflowInstanceWwf workflowInstance = GetWorkflowInstance(instanceId);
			if (workflowInstance == null)
				throw new FensanixException(FensanixErrors.UnknownWorkflowInstanceId(s_log, instanceId));

			workflowInstance.Completed(e);
		}

		void m_workflowRuntime_WorkflowTerminated(object sender, System.Workflow.Runtime.WorkflowTerminatedEventArgs e)
		{
			Validate.IsNotNull(e, "e");
			Guid instanceId = e.WorkflowInstance.InstanceId;

			WorkflowInstanceWwf workflowInstance = GetWorkflowInstance(instanceId);
			if (workflowInstance == null)
				throw new FensanixException(FensanixErrors.UnknownWorkflowInstanceId(s_log, instanceId));

			// Unlike an abort, this passes on the exception the runtime reports.
			workflowInstance.Terminated(new UnhandledExceptionEventArgs(e.Exception, true));
		}

		#endregion


		/// <summary>
		/// Returns instance of WorkflowInstanceWwf corresponding to the specified GUID.
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		public WorkflowInstanceWwf GetWorkflowInstance(Guid guid)
		{
			WorkflowInstanceWwf res = null;
			lock(m_workflowInstances)
				res = m_workflowInstances.ContainsKey(guid) ? m_workflowInstances[guid] : null;

			return res;
		}

		/// <summary>
		/// Unregisters (i.e removes) the specified instance GUID from the collection of known GUIDs
		/// </summary>
		/// <param name="guid"></param>
		public void Unregister(Guid guid)
		{
			// Removing an ID that is not present does nothing.
			lock(m_workflowInstances)
				m_workflowInstances.Remove(guid);
		}


		#endregion

	
	}
}
