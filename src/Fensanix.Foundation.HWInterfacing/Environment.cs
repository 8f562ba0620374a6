/*
 * Hosts a named hardware-interfacing environment that keeps connected clients, providers created
 * by name and type, and a time-ordered job queue. The constructor starts one work thread and three
 * job threads. The work thread calls Process roughly every 100 ms to pump clients, and logs
 * per-thread CPU time every 15 minutes. The job threads take due jobs from the queue and requeue
 * those whose Execute returns true. Client commands reach ProcessCommand, which routes "env"
 * blocks to device listing or creation and "dev" blocks to the named provider, and answers with a
 * "result:"-prefixed block. Terminate closes clients and then terminates providers; a forced stop
 * also waits for them and lets the job threads exit.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Threading;

using Fensanix.Foundation.HWInterfacing.Clients;
using Fensanix.Foundation.HWInterfacing.Data;
using Fensanix.Foundation.HWInterfacing.Jobs;
using Fensanix.Foundation.HWInterfacing.Providers;

namespace Fensanix.Foundation.HWInterfacing
{
	public class Environment : IEnvironment
	{
		/// <summary>
		/// All three job threads share one queue, and each blocks in GetNextJob until a job is due.
		/// </summary>
		public Environment(string name)
		{
			Name = name;
			m_listeners = new List<Listener>();
			m_clients = new List<Client>();
			m_jobEvent = new AutoResetEvent(false);
			m_jobThreads = new List<Thread>();
			m_providers = new Collections.TordeniaDictionary<string, Provider>();

			m_workThread = new Thread(WorkThreadExecute);
			m_workThread.Name = "Env WT";
			m_workThread.Start();
			for (int i = 0; i < 3; i++)
			{
				Thread thread = new Thread(JobThreadExecute);
				thread.Name = string.Format("Env JT {0}", i);
				thread.Start();
				m_jobThreads.Add(thread);
			}

			m_state = State.Running;
		}

		public string Name
		{ get; private set; }

		public State State
		{ get { return m_state; } }

		public long GetTime()
		{ return Stopwatch.GetTimestamp(); }

		public long GetTimeFrequency()
		{ return Stopwatch.Frequency; }

		/// <summary>
		/// Converts milliseconds to Stopwatch ticks: at a frequency of 10,000,000 and delayInMs
		/// 250, the start moves 2,500,000 ticks past now, or past the job's current StartTime when
		/// relative, so repeated calls step from the previous start rather than from now.
		/// </summary>
		public void SetJobStartTime(Job job, int delayInMs, bool relative = false)
		{
			job.StartTime = (relative ? job.StartTime : GetTime())
				+ GetTimeFrequency() * delayInMs / 1000;
		}

		/// <summary>
		/// State becomes Terminated here only for a forced stop; otherwise it stays Terminating.
		/// </summary>
		public void Terminate(bool forced)
		{
			s_log.InfoFormat("Terminate({0})", forced);

			m_state = State.Terminating;
			DoTerminate(forced);
			if (forced)
			{ m_state = State.Terminated; }
		}

		/// <summary>
		/// Clients are closed first, then each provider is asked to terminate, in reverse of the
		/// dictionary's value order; the copy is taken under the lock so provider calls run without
		/// holding it.
		/// </summary>
		protected virtual void DoTerminate(bool forced)
		{
			Provider[] providers;

			lock (m_clients)
			{
				for (int i = 0; i < m_clients.Count; i++)
				{ m_clients[i].Close(); }
				m_clients.Clear();
			}

			lock (m_providers)
			{ providers = new Provider[m_providers.Values.Count]; m_providers.Values.CopyTo(providers, 0); }

			for (int i = providers.Length - 1; i >= 0; i--)
			{ providers[i].Terminate(forced); }

			if (forced)
			{
				// The deadline is 30 s ahead; the subtraction test below stays correct when
				// TickCount wraps past int.MaxValue.
				int firstTime = System.Environment.TickCount + 30000;

				while ((System.Environment.TickCount - firstTime) < 0)
				{
					lock (m_providers)
					{ providers = new Provider[m_providers.Values.Count]; m_providers.Values.CopyTo(providers, 0); }

					// Providers that reached Terminated are dropped; the loop ends early once none
					// remain, and otherwise polls every 100 ms.
					for (int i = providers.Length - 1; i >= 0; i--)
					{
						if (providers[i].State == State.Terminated)
						{ m_providers.Remove(providers[i].Name); }
					}

					if (m_providers.Count < 1)
					{ break; }

					Thread.Sleep(100);
				}

				// Whatever is still present after the wait is terminated with forced set to true,
				// then the map is cleared.
				lock (m_providers)
				{ providers = new Provider[m_providers.Values.Count]; m_providers.Values.CopyTo(providers, 0); }
				for (int i = providers.Length - 1; i >= 0; i--)
				{ providers[i].Terminate(true); }

				m_providers.Clear();
				// Lets GetNextJob's loop end while State is Terminating, so the job threads
				// return.
				m_providersTerminated = true;
			}
		}

		/// <summary>
		/// Past Running, the client gets a connect result carrying EnvironmentNotRunning and is
		/// detached. A client already in the list is left as is and receives no second greeting.
		/// </summary>
		public void AddClient(Client client)
		{
			if (State > State.Running)
			{
				IDataBlock result = client.DataParser.GetNewDataBlock("env");
				result.SetAttribute("cmd", "result:connect");
				result.SetAttribute("error", FensanixErrorCodes.EnvironmentNotRunning.ToString());
				result.SetAttribute("msg", string.Format("Hello '{0}', '{1}' is not running", client, Name));
				client.SendData(result);

				client.Environment = null;
			}
			else
			{
				bool added = false;

				lock (m_clients)
				{
					if (!m_clients.Contains(client))
					{
						m_clients.Add(client);
						client.Environment = this;

						added = true;
					}
				}

				if (added)
				{
					IDataBlock result = client.DataParser.GetNewDataBlock("env");
					result.SetAttribute("cmd", "result:connect");
					result.SetAttribute("error", "0");
					result.SetAttribute("msg", string.Format("Hello '{0}', welcome to '{1}'", client, Name));
					client.SendData(result);

					client.Environment = this;

					s_log.DebugFormat("Client added: {0}", client.ToString());
				}
			}
		}

		/// <summary>
		/// The lock is reentrant, so RemoveClient can take it again; i-- makes the loop revisit the
		/// slot that the next client shifts into.
		/// </summary>
		public void ProcessClients()
		{
			lock (m_clients)
			{
				for (int i = 0; i < m_clients.Count; i++)
				{
					m_clients[i].Process();
					if (m_clients[i].IsClosed)
					{
						RemoveClient(m_clients[i]);
						i--;
					}
				}
			}
		}

		public void RemoveClient(Client client)
		{
			lock (m_clients)
			{
				if (m_clients.Remove(client))
				{
					client.Environment = null;

					s_log.DebugFormat("Client removed: {0}", client.ToString());
				}
			}
		}

		/// <summary>
		/// Returns how many clients were in the list when sending began; the same block goes to
		/// each.
		/// </summary>
		internal int SendToClients(IDataBlock data)
		{
			int cnt;

			lock (m_clients)
			{
				cnt = m_clients.Count;

				for (int i = 0; i < m_clients.Count; i++)
				{ m_clients[i].SendData(data); }
			}

			return cnt;
		}

		/// <summary>
		/// Keeps a singly linked list sorted by StartTime. Differences are compared instead of raw
		/// values so tick wraparound still orders correctly, and a job equal in time to queued ones
		/// goes after them. The event is set only when the head changes, waking a job thread to
		/// recompute its wait.
		/// </summary>
		public void EnqueueJob(Job job)
		{
			lock (m_jobLock)
			{
				if (m_firstJob == null)
				{
					job.NextJob = null;
					m_firstJob = job;

					m_jobEvent.Set();
				}
				else
				if (job.StartTime - m_firstJob.StartTime < 0)
				{
					job.NextJob = m_firstJob;
					m_firstJob = job;

					m_jobEvent.Set();
				}
				else
				{
					Job j0 = m_firstJob;
					while (j0.NextJob != null && (job.StartTime - j0.NextJob.StartTime) >= 0)
					{ j0 = j0.NextJob; }

					job.NextJob = j0.NextJob;
					j0.NextJob = job;
				}
			}
		}

		/// <summary>
		/// Loops until a job is due or the environment shuts down. With an empty queue it waits 100
		/// ms; otherwise the wait is the head's remaining ticks in ms, e.g. 5,000,000 ticks at
		/// 10,000,000 Hz gives 500 ms. EnqueueJob of an earlier job cuts the wait short. Returns
		/// null once the state passes Running and, while Terminating, once providers are
		/// terminated.
		/// </summary>
		internal Job GetNextJob()
		{
			while (State <= State.Running ||
				(State == State.Terminating && !m_providersTerminated))
			{
				long timeout = 100;
				lock (m_jobLock)
				{
					if (m_firstJob != null)
					{
						timeout = m_firstJob.StartTime - GetTime();
						if (timeout <= 0)
						{
							Job job = m_firstJob;
							m_firstJob = m_firstJob.NextJob;
							job.NextJob = null;
							return job;
						}
						else
						{ timeout = (timeout * 1000) / GetTimeFrequency(); }
					}
				}
				m_jobEvent.WaitOne((int) timeout);
			}
			return null;
		}

		private void JobThreadExecute()
		{
			s_log.Info("Job Thread started");

			Job job;
			while ((job = GetNextJob()) != null)
			{
				try
				{
					// A true result requeues the same job with whatever StartTime it now has; a
					// job that throws is logged and not requeued.
					if (job.Execute())
					{ EnqueueJob(job); }
				}
				catch (Exception ex)
				{ s_log.Error("", ex); }
			}

			s_log.Info("Job Thread finished");
		}

		/// <summary>
		/// Looks a provider up by name, creating it from type when it is absent and a type is
		/// given. Every path writes "error" into result, with "0" on success. A new provider is
		/// added to the map before Init runs, all under the providers lock.
		/// </summary>
		protected internal Provider GetProvider(string name, string type, IDataBlock data, IDataBlock result)
		{
			lock (m_providers)
			{
				if (State != State.Running)
				{
					result.SetAttribute("error", FensanixErrorCodes.EnvironmentNotRunning.ToString());
					return null;
				}
				if (string.IsNullOrEmpty(name))
				{
					result.SetAttribute("error", FensanixErrorCodes.UnknownDevice.ToString());
					return null;
				}

				Provider provider = null;
				if (m_providers.TryGetValue(name, out provider))
				{
					result.SetAttribute("error", "0");
					return provider;
				}

				if (string.IsNullOrEmpty(type))
				{
					result.SetAttribute("error", FensanixErrorCodes.ProviderNotFound.ToString());
					return null;
				}

				provider = Provider.Create(type);

				if (provider == null)
				{
					result.SetAttribute("error", FensanixErrorCodes.ProviderNotFound.ToString());
					return null;
				}

				m_providers.Add(name, provider);
				provider.Init(this, name, data, result);

				result.SetAttribute("error", "0");
				return provider;
			}
		}

		private void WorkThreadExecute()
		{
			int tick = System.Environment.TickCount;

			// Joining its own thread cannot succeed while it runs, so Join(100) acts as a 100 ms
			// pause per pass; the loop ends when State passes Running.
			while (!m_workThread.Join(100) && State <= State.Running)
			{
				Process();

				// 900000 ms is 15 minutes; the dump lists each process thread by ID, sorted, with
				// its total CPU time.
				if ((System.Environment.TickCount - tick) >= 900000)
				{
					List<ProcessThread> threads = new List<ProcessThread>();
					foreach (ProcessThread thread in System.Diagnostics.Process.GetCurrentProcess().Threads)
					{ threads.Add(thread); }
					threads.Sort((ProcessThread a, ProcessThread b) => { return a.Id - b.Id; });

					StringBuilder builder = new StringBuilder();
					tick = System.Environment.TickCount;
					for (int i = 0; i < threads.Count; i++)
					{
						builder.AppendFormat("{0,5:D} : {1}\r\n", threads[i].Id, threads[i].TotalProcessorTime);
					}
					s_log.Info(builder);
				}
			}
		}

		public void Process()
		{
			ProcessClients();
		}

		/// <summary>
		/// The result block carries the request's item name and "result:" plus the command. Unknown
		/// item names get a result without an error attribute, and any exception becomes
		/// ExceptionOccurred with its message.
		/// </summary>
		public void ProcessCommand(Client client, IDataBlock data)
		{
			string itemName = data.GetName();
			IDataBlock result = client.DataParser.GetNewDataBlock(itemName);
			string cmd = data.GetAttribute("cmd");
			result.SetAttribute("cmd", "result:" + cmd);

			try
			{
				switch (itemName)
				{
				case "env":
					switch (cmd)
					{
					case "add-devices":
						ProcessCommandAddDevices(client, data, result);
						break;
					case "list-devices":
						ProcessCommandListDevices(client, data, result);
						break;
					default:
						result.SetAttribute("error", FensanixErrorCodes.UnknownCommand.ToString());
						break;
					}
					break;
				case "dev":
					{
						string name = data.GetAttribute("name");
						result.SetAttribute("name", name);

						// A null type means lookup only, so a "dev" command never creates a
						// provider. A false return from the provider means it did not handle the
						// command.
						Provider provider = GetProvider(name, null, data, result);
						if (provider != null)
						{
							if (!provider.ProcessCommand(client, data, result))
							{ result.SetAttribute("error", FensanixErrorCodes.UnknownCommand.ToString()); }
						}
						else
						{ result.SetAttribute("error", FensanixErrorCodes.ProviderNotFound.ToString()); }
					}
					break;
				default:
					break;
				}
			}
			catch (Exception ex)
			{
				result.SetAttribute("error", FensanixErrorCodes.ExceptionOccurred.ToString());
				result.SetAttribute("msg", ex.Message);
			}

			client.SendData(result);
		}

		/// <summary>
		/// Each child of the request produces a "dev" child in result holding its name and the
		/// error that GetProvider set. Children are walked through GetChild with cursor i starting
		/// at -1 until it returns null.
		/// </summary>
		private void ProcessCommandAddDevices(Client client, IDataBlock data, IDataBlock result)
		{
			int i = -1;
			IDataBlock child;
			while ((child = data.GetChild(null, ref i)) != null)
			{
				IDataBlock devResult = result.GetNewChild("dev");
				string name = child.GetAttribute("name");
				devResult.SetAttribute("name", name);

				GetProvider(name, child.GetAttribute("provider"), child, devResult);
			}
		}

		/// <summary>
		/// Adds one "dev" child with the provider's name for each provider in the map.
		/// </summary>
		private void ProcessCommandListDevices(Client client, IDataBlock data, IDataBlock result)
		{
			lock (m_providers)
			{
				foreach (KeyValuePair<string, Provider> keyValue in m_providers)
				{
					IDataBlock devResult = result.GetNewChild("dev");
					devResult.SetAttribute("name", keyValue.Value.Name);
				}
			}
		}

		protected List<Listener> m_listeners;
		protected List<Client> m_clients;
		protected Collections.TordeniaDictionary<string, Provider> m_providers;
		/// <summary>
		/// Set only at the end of a forced DoTerminate.
		/// </summary>
		private bool m_providersTerminated = false;

		private Thread m_workThread;
		private List<Thread> m_jobThreads;
		/// <summary>
		/// Head of the StartTime-ordered job list, guarded by m_jobLock.
		/// </summary>
		private Job m_firstJob;
		private AutoResetEvent m_jobEvent;
		private object m_jobLock = new object();

		/// <summary>
		/// Marked volatile because the work and job threads read it in their loop conditions.
		/// </summary>
		private volatile State m_state;

		private static readonly Foundation.Diagnostics.ILog s_log = Foundation.Diagnostics.LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
