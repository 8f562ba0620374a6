/*
 * Runs a licensing service over WCF in which one shared instance hands out, checks and takes back
 * counted or name-assigned licenses, using license data that a background thread fetches through
 * ElderixLicensingProvider. ProcessMsg is the single entry point: under a lock on the service
 * object it finds or creates the client's session, checks its sequence-number chain, routes the
 * XML payload to the handler for its message type, and rewrites the same container as the reply.
 * The background thread refreshes the license data after 30 minutes and drops sessions idle for
 * two minutes, releasing their licenses, under the same lock. Config data, loaded in Start or
 * through LicenseConfigDataAsXml, supplies name assignments and web API users, whose login tokens
 * sit in a separate dictionary guarded by its own lock. The constructor configures the host and
 * starts the thread; Start opens the host and Close stops both.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IdentityModel.Selectors;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Text;
using System.Threading;

using ITordeniaLicenseServer = Fensanix.Foundation.Licensing.Contracts.ITordeniaLicenseServer;
using Session = Fensanix.Foundation.Licensing.Data.Session;
using License = Fensanix.Foundation.Licensing.Data.License;
using LicenseConfig = Fensanix.Foundation.Licensing.Data.LicenseConfig;
using GetAllLicenses = Fensanix.Foundation.Licensing.Messages.GetAllLicenses;
using GetAllTokens = Fensanix.Foundation.Licensing.Messages.GetAllTokens;
using GetAllLicensesReply = Fensanix.Foundation.Licensing.Messages.GetAllLicensesReply;
using GetAllTokensReply = Fensanix.Foundation.Licensing.Messages.GetAllTokensReply;
using Login = Fensanix.Foundation.Licensing.Messages.Login;
using LoginReply = Fensanix.Foundation.Licensing.Messages.LoginReply;
using Logout = Fensanix.Foundation.Licensing.Messages.Logout;
using LogoutReply = Fensanix.Foundation.Licensing.Messages.LogoutReply;
using MessageContainer = Fensanix.Foundation.Licensing.Data.MessageContainer;
using TordeniaLicenseData = Fensanix.Foundation.Licensing.Data.TordeniaLicenseData;
using TordeniaLicenseConfigData = Fensanix.Foundation.Licensing.Data.TordeniaLicenseConfigData;
using RequestLicense = Fensanix.Foundation.Licensing.Messages.RequestLicense;
using RequestLicenseReply = Fensanix.Foundation.Licensing.Messages.RequestLicenseReply;
using ReportUsage = Fensanix.Foundation.Licensing.Messages.ReportUsage;
using ReportUsageReply = Fensanix.Foundation.Licensing.Messages.ReportUsageReply;
using ElderixLicensingProvider = Fensanix.Foundation.Licensing.Providers.ElderixLicensingProvider;
using SystemPasswordConvertor = Fensanix.Foundation.Convertors.SystemPasswordConvertor;
using Helper = Fensanix.Foundation.Licensing.Helper;

#pragma warning disable 1591

namespace Fensanix.Foundation.Licensing
{
	/// <summary>
	/// LicenseServerService
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
	public class TordeniaLicenseServerService : ITordeniaLicenseServer, IDisposable
	{
		#region Private members

		private static readonly Fensanix.Foundation.Diagnostics.ILog s_log = Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Requests whose LicenseServiceVersion differs from this value are refused with code
		/// 52008, and every RequestLicenseReply carries it back.
		/// </summary>
		public const Int32 LICENSE_SERVICE_VERSION = 2;

		struct Defs
		{
			public const string SingletonMutexName = "Global\\TordeniaLicenseServerService";   // Global\ prefix is mandatory for system wide mutual exclusion: http://stackoverflow.com/questions/451079/win32-mutex-between-processes-running-on-localsystem-account-and-other-logged-i
			/// <summary>
			/// Sequence numbers wrap to 0 when they reach this value, so the check in ProcessMsg
			/// compares them modulo this number.
			/// </summary>
			public const Int32 SeqNrOverflow = 2000000000;
			/// <summary>
			/// With the pre-increment test in ProcessMsg, a value of 3 tolerates two consecutive
			/// replays of the previous message and rejects the third.
			/// </summary>
			public const int MaxSeqNrCheckErrors = 3;
			/// <summary>
			/// A session whose last activity is this many seconds or more older than the scan time
			/// is released and removed by the background loop.
			/// </summary>
			public const int SessionTimeout = 120;			// seconds
			/// <summary>
			/// Applied to the TCP binding in the constructor.
			/// </summary>
			public static readonly TimeSpan SendTimeout = new TimeSpan(0, 0, 15);
		}

		/// <summary>
		/// Named mutex created with initial ownership in the constructor; its name carries the
		/// machine-wide prefix so a second process sees it as existing.
		/// </summary>
		private Mutex m_singletonMutex;
		private ServiceHost m_svcHost;
		/// <summary>
		/// Sessions keyed by their SessionId; read and changed only inside lock(this), shared by
		/// ProcessMsg and the background scan.
		/// </summary>
		private SortedList<Guid, Session> m_activeSessions;
		private DateTime m_lastSessionScan;
		/// <summary>
		/// Set only after a download succeeds, so a failed refresh is retried on each later pass
		/// until one succeeds.
		/// </summary>
		private DateTime m_lastLicenceDownloadTime;
		private TordeniaLicenseData m_tordeniaLicenseData = null;
		private TordeniaLicenseConfigData m_tordeniaLicenseConfigData = null;
		/// <summary>
		/// Copied from the config data and passed to ElderixLicensingProvider.GetLicense on each
		/// download.
		/// </summary>
		private bool m_useManualLicensing = false;
		private Random m_random;
		private Thread m_executionThread;
		/// <summary>
		/// Set by Close to end ExecutionThreadLoop; the loop also uses it as its wait timer.
		/// </summary>
		private ManualResetEvent m_terminateEvent;
		public EventHandler<ReadHostSystemKeyEventArgs> OnReadHostSystemKey;

		public class ReadHostSystemKeyEventArgs : EventArgs
		{
			public string InstallationNumber { get; set; }
			public string SystemNumber { get; set; }
			public bool ServerDown { get; set; }
			public string SapLicenseServer { get; set; }
		}
		#endregion

		#region PublicProperties
		public string LicenseDataFileName { get; set; }
		public string LicenseConfigDataFileName { get; set; }
		public string LicenseConfigDataAsXml
		{
			// Replacing the config data releases every license held by every active session,
			// because name assignments and their in-use counts now come from the new data; the
			// sessions themselves stay open.
			set
			{
				// being called from TCP thread
				lock (this)
				{
					// A null result leaves m_useManualLicensing at its previous value, but the
					// licenses are still cleared.
					m_tordeniaLicenseConfigData = Helper.ReadXml<TordeniaLicenseConfigData>(value);
					if (m_tordeniaLicenseConfigData != null)
					{
						m_useManualLicensing = m_tordeniaLicenseConfigData.UseManualLicensing;
					}
					ClearLicenseUsage();
				}
			}
		}
		#endregion

		/// <summary>
		/// Maps each web API login token to its user name; every access is wrapped in
		/// lock(m_tokens) rather than lock(this).
		/// </summary>
		Fensanix.Foundation.Collections.TordeniaDictionary<string, string> m_tokens = new Fensanix.Foundation.Collections.TordeniaDictionary<string, string>();
		/// <summary>
		/// Filled by ProcessAllLicenses with one "RequesterIdent|AssignedName#Type" entry per held
		/// license and read back by GetAllLicences.
		/// </summary>
		public System.Collections.Generic.List<string> Licenses = new List<string>();

		#region PublicMethods

		/// <summary>
		/// Constructor
		/// </summary>
		public TordeniaLicenseServerService()
		{
			bool newInstance;
			// newInstance comes back false when the named mutex already exists; the assert below
			// only fires in debug builds.
			m_singletonMutex = new System.Threading.Mutex(true, Defs.SingletonMutexName, out newInstance);
			System.Diagnostics.Debug.Assert(newInstance == true); // Program.exe nem tud tobb peldanyban elindulni

			// Hosting this object directly is what requires the InstanceContextMode.Single
			// behaviour declared on the class.
			m_svcHost = new ServiceHost(this);
			m_activeSessions = new SortedList<Guid, Session>();
			m_lastSessionScan = DateTime.Now;
			m_tordeniaLicenseData = null;
			m_tordeniaLicenseConfigData = null;

			// Expects the host description to hold an endpoint for ITordeniaLicenseServer bound
			// with NetTcpBinding; with no such endpoint the cast or the member access throws and
			// the constructor fails.
			var tcp = (NetTcpBinding)m_svcHost.Description.Endpoints.Find(typeof(ITordeniaLicenseServer)).Binding;
			// Caps strings, buffers and whole messages at 50000 bytes, so a container larger than
			// that is rejected by the transport before ProcessMsg sees it.
			tcp.ReaderQuotas.MaxStringContentLength = 50000;
			tcp.MaxBufferSize = 50000;
			tcp.MaxReceivedMessageSize = 50000;
			tcp.MaxConnections = 20;
			tcp.ListenBacklog = 20;
			tcp.ReceiveTimeout = new TimeSpan(0, 1, 0); // 1 percig bent fog maradni a bejelentkezes utan
			tcp.SendTimeout = Defs.SendTimeout;
			// TLS on the transport carries a user name and password per message, which WCF checks
			// with MyUserNamePasswordValidator set below.
			tcp.Security.Mode = SecurityMode.TransportWithMessageCredential;
			tcp.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
			tcp.Security.Message.AlgorithmSuite = SecurityAlgorithmSuite.Basic256;

			// The service certificate is read from a PFX embedded as a manifest resource next to
			// this type's namespace.
			using (Stream strm = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(Fensanix.Foundation.Licensing.TordeniaLicenseServerService), "TordeniaLicenseServer.pfx"))
			{
				byte[] cert = new byte[strm.Length];
				strm.Read(cert, 0, (int)strm.Length);
				// https://msdn.microsoft.com/en-us/library/system.security.cryptography.x509certificates.x509certificate2.x509certificate2.asp
				m_svcHost.Credentials.ServiceCertificate.Certificate = new System.Security.Cryptography.X509Certificates.X509Certificate2(cert, "CERTIFICATE_PASSWORD");
			}

			m_svcHost.Credentials.UserNameAuthentication.UserNamePasswordValidationMode = UserNamePasswordValidationMode.Custom;
			m_svcHost.Credentials.UserNameAuthentication.CustomUserNamePasswordValidator = new MyUserNamePasswordValidator();

			m_random = new System.Random();
			// The thread starts here, not in Start, so license downloads and session scans run
			// from construction until Close.
			m_executionThread = new Thread(ExecutionThreadLoop);
			m_terminateEvent = new ManualResetEvent(false);
			m_executionThread.Start();
		}

		/// <summary>
		/// Start
		/// </summary>
		public void Start()
		{
			// A missing or unreadable config file is only logged; the host still opens, and
			// RequestLicense and Login requests then run without config data.
			if (!string.IsNullOrEmpty(LicenseConfigDataFileName))
			{
				try
				{
					LicenseConfigDataAsXml = System.IO.File.ReadAllText(LicenseConfigDataFileName);
				}
				catch (Exception ex)
				{
					s_log.Warn(string.Format("File '{0}' not valid.", LicenseConfigDataFileName), ex);
				}
			}

			// Opening under lock(this) keeps it from overlapping ProcessMsg, the session scan or a
			// config replacement.
			lock (this)
			{
				m_svcHost.Open();
			}
		}

		/// <summary>
		/// Stop
		/// </summary>
		public void Stop()
		{
			lock (this)
			{
				m_svcHost.Close();
			}
		}

		/// <summary>
		/// Close
		/// </summary>
		public void Close()
		{
			try
			{
				// Errors from closing the host are logged so the thread shutdown below still
				// happens.
				Stop();
			}
			catch (Exception ex)
			{
				s_log.Error("Exception while calling Stop() from Close()", ex);
			}

			m_terminateEvent.Set();
			// Waits up to three seconds for the loop to see the terminate event before aborting
			// the thread.
			if (!m_executionThread.Join(3000))
			{
				m_executionThread.Abort();
			}
		}
		#endregion

		#region PrivateMethods

		private void ClearLicenseUsage()
		{
			// Each ReleaseLicense call changes only that session's own license collection, so
			// enumerating m_activeSessions here is not disturbed.
			foreach (var session in m_activeSessions.Values)
			{
				ReleaseLicense(session, null);
			}
		}

		/// <summary>
		/// ExecutionThreadLoop
		/// </summary>
		private void ExecutionThreadLoop()
		{
			// Starts at one-second passes; after the fifth download attempt that ends with no
			// license data, the wait becomes 60 seconds and stays there.
			int waitTimeout = 1000;
			int repeats = 0;
			while (!m_terminateEvent.WaitOne(waitTimeout, false))
			{
				// Downloads when no data is held yet or 30 minutes have passed since the last
				// successful download.
				if (m_tordeniaLicenseData == null || (m_tordeniaLicenseData != null && (DateTime.Now - m_lastLicenceDownloadTime).TotalMinutes >= 30))
				{
					try
					{
						// Any exception here, including one from reading the port while config
						// data is still null, is logged and the download is retried on a later
						// pass.
						Tuple<TordeniaLicenseData, string> result = ElderixLicensingProvider.GetLicense(m_tordeniaLicenseData, m_useManualLicensing, m_tordeniaLicenseConfigData.SAPLicenseServerPort);
						// A non-empty Item2 is treated as an error text, and the previously held
						// data is kept.
						if (string.IsNullOrEmpty(result.Item2))
						{
							m_tordeniaLicenseData = result.Item1;
							m_lastLicenceDownloadTime = DateTime.Now;
						}
					}
					catch (Exception ex)
					{
						s_log.Error(ex.ToString());
					}

					if (m_tordeniaLicenseData == null)
					{
						// Trace: failures one to four raise repeats to 4; the fifth sees repeats >
						// 3 and switches the wait to 60000 ms.
						if (repeats > 3)
						{
							waitTimeout = 60000;
						}
						else
						{
							repeats++;
						}
					}
				}

				DateTime t0 = DateTime.Now;
				lock (this)
				{
					try
					{
						// A scan time later than now means the clock was moved back; it is only
						// logged, and the idle test below uses the new time.
						if (DateTime.Now < m_lastSessionScan)
						{
							s_log.WarnFormat("Last session scan {0:yyyy-MM-dd hh:mm:ss} was in the future", m_lastSessionScan);
						}
						m_lastSessionScan = DateTime.Now;

						// Walking backwards lets RemoveAt drop an entry without shifting the
						// indices still to be visited.
						for (int i = m_activeSessions.Values.Count - 1; i >= 0; i--)
						{
							Session session = m_activeSessions.Values[i];
							// Example: activity at 10:00:00 and a scan at 10:02:00 gives 120
							// seconds, so the session is released and removed.
							if ((m_lastSessionScan - session.LastActivityTs).TotalSeconds >= Defs.SessionTimeout)
							{
								ReleaseLicense(session, null);
								m_activeSessions.RemoveAt(i);
							}
						}
					}
					catch (Exception ex)
					{
						s_log.DebugFormat("Exception: {0}", ex.ToString());
					}
				}

				// Measures how long the scan held lock(this), which also blocks ProcessMsg, and
				// warns above 500 ms.
				double lockDuration = (DateTime.Now - t0).TotalMilliseconds;
				if (lockDuration > 500)
				{
					s_log.WarnFormat("Lock duration of {0} ms", lockDuration);
				}
			}
		}

		private void LogNumber(string systemNumber)
		{
			// Encoding.Unicode is UTF-16 little-endian, so each byte pair rebuilds one code unit;
			// "A" logs as " 0041", which shows hidden or look-alike characters in the key.
			var bytes = System.Text.Encoding.Unicode.GetBytes(systemNumber);
			var sb = new System.Text.StringBuilder();
			for (int i = 0; i < bytes.Length; i += 2)
			{
				sb.AppendFormat(" {0:X4}", (bytes[i] + (bytes[i + 1] << 8)));
			}
			s_log.DebugFormat("SystemHostKey:'{0}'{1}", systemNumber, sb);
		}

		/// <summary>
		/// Finds an assignment by exact license type and case-insensitive name. A positive
		/// acquireOrRelease takes the first matching assignment not yet in use and raises its
		/// count, a negative one takes the first with a count above zero and lowers it, and zero
		/// returns the first match unchanged; null means no match qualified.
		/// </summary>
		private Fensanix.Foundation.Licensing.Data.Assignment GetAssignmentByTypeAndName(string licenseType, string assignedName, int acquireOrRelease)
		{
			foreach (var licenseConfig in m_tordeniaLicenseConfigData.LicenseConfigs)
			{
				if (licenseConfig.Type == licenseType)
				{
					foreach (var assignment in licenseConfig.Assignments)
					{
						if (string.Compare(assignment.Name, assignedName, true) == 0)
						{
							if (acquireOrRelease > 0)
							{
								// Each assignment can be held once at a time, so a taken one is
								// skipped in favour of another assignment with the same name.
								if (assignment.InUseCount >= 1) continue;  // mint a feladatok soran, ez nem boviteheto, 1 ember 1 hozzarendelest hasznal
								assignment.InUseCount++;
								return assignment;
							}
							else if (acquireOrRelease < 0)
							{
								if (assignment.InUseCount <= 0) continue;
								assignment.InUseCount--;
								return assignment;
							}
							return assignment;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Releases license that has been acquired before
		/// </summary>
		/// <param name="session"></param>
		/// <param name="licenseType"></param>
		private void ReleaseLicense(Session session, string licenseType)
		{
			// With a null licenseType every license of the session is released; otherwise only the
			// entry whose License.Type matches.
			foreach (KeyValuePair<string, License> pair in session.Licenses)
			{
				if (licenseType == null || pair.Value.Type == licenseType)
				{
					if (pair.Value.UseAssignedName)
					{
						s_log.DebugFormat("Releasing {0} license for '{1}'", pair.Value.Type, session.AssignedName);
						// Name-bound licenses also give back their assignment slot; the returned
						// assignment is not needed.
						GetAssignmentByTypeAndName(pair.Value.Type, session.AssignedName, -1);

					}
					else
					{
						s_log.DebugFormat("Releasing {0} license for {1}", pair.Value.Type, session.SessionId);
					}
					// Clamped so a repeated release can never push the shared license count below
					// zero.
					pair.Value.InUseCount = Math.Max(0, pair.Value.InUseCount - 1);
					s_log.InfoFormat("Used {0} of {1} '{2}' licenses valid till {3:yyyy-MM-dd}", pair.Value.InUseCount, pair.Value.Count, pair.Value.Type, pair.Value.ValidTill);
				}
			}

			// Entries are removed only after the loop, since changing the collection while
			// enumerating it would throw.
			if (licenseType == null)
			{
				session.Licenses.Clear();
			}
			else
			{
				session.Licenses.Remove(licenseType);
			}
		}

		public String[] GetAllLicences()
		{
			// Returns a copy of the list as last built by ProcessAllLicenses, not a fresh scan of
			// the sessions.
			return Licenses.ToArray();
		}

		/// <summary>
		/// ProcessRequestLicense
		/// </summary>
		private RequestLicenseReply ProcessRequestLicense(Session session, RequestLicense requestLicense)
		{
			int resultCode = 0;
			string[] errors = null;

			// No license data has been downloaded yet, so nothing can be granted.
			if (m_tordeniaLicenseData == null)
			{
				s_log.ErrorFormat("ServerNotReady: Could not retrieve license");
				resultCode = 52000;
				errors = new string[] { "ServerNotReady: Could not retrieve license" };
			}
			else if (requestLicense.LicenseServiceVersion != LICENSE_SERVICE_VERSION)
			{
				string error = string.Format("License service version does not match: License service = {0}; Requester license service = {1}",
					LICENSE_SERVICE_VERSION, requestLicense.LicenseServiceVersion);
				s_log.Error(error);
				resultCode = 52008;
				errors = new string[] { error };
			}
			else
			{
				// Any license of this type already held by the session is released first, so a
				// repeated request swaps the license rather than holding two.
				ReleaseLicense(session, requestLicense.Type);

				// DateTime.Today is midnight, so a license whose ValidTill is a date stays valid
				// for the whole of that day.
				DateTime now = DateTime.Today;
				bool outdatedVersion = false;
				bool licenseTypeExist = false;
				bool licenseValidNow = false;
				bool licenseAllocated = false;
				bool assignedNameRequired = false;
				Data.Assignment assignment = null;
				System.Version maxSupportedVersion = null;

				#region CheckAssignedNameLicenses

				// First pass over the license entries that are bound to assigned names; the flags
				// gather across every matching entry until one is granted.
				lock (Data.TordeniaLicenseData.LockObject)
				{
					foreach (var license in m_tordeniaLicenseData.Licenses)
					{
						if (license.Type == requestLicense.Type && license.UseAssignedName)
						{
							licenseTypeExist = true;
							assignedNameRequired = true;

							// Example: a maximum of 3.2 and an application 3.5 gives 3.2 < 3.5, so
							// the entry is marked outdated and skipped.
							if (license.MaxSupportedVersion != null && license.MaxSupportedVersion < new System.Version(requestLicense.ApplicationMajorVersion, requestLicense.ApplicationMinorVersion))
							{
								outdatedVersion = true;
								maxSupportedVersion = license.MaxSupportedVersion;
							}
							else if (license.ValidTill >= now)
							{
								licenseValidNow = true;
								// Without config data there are no assignments, so the search
								// stops with licenseValidNow set and no license granted.
								if (m_tordeniaLicenseConfigData == null)
								{
									break;
								}
								if (license.InUseCount < license.Count)
								{
									// The assignment is claimed only here, where the grant follows
									// immediately, so a claimed slot always goes with a raised
									// license count.
									if (!string.IsNullOrEmpty(requestLicense.AssignedName) && GetAssignmentByTypeAndName(requestLicense.Type, requestLicense.AssignedName, 1) != null)
									{
										// ok: license
										session.Licenses.Add(requestLicense.Type, license);
										session.AssignedName = requestLicense.AssignedName;
										session.RequesterIdent = requestLicense.RequesterIdent;
										license.InUseCount++;
										licenseAllocated = true;
										s_log.InfoFormat("Used {0} of {1} '{2}' licenses valid till {3:yyyy-MM-dd}", license.InUseCount, license.Count, license.Type, license.ValidTill);
										break;
									}
								}
							}
						}
					}
				}

				#endregion

				// Second pass over plain counted licenses, run only when no name-bound license was
				// granted. The lookup with zero changes no count; it only records whether an
				// assignment exists for this name.
				if (!licenseAllocated)
				{
					assignment = GetAssignmentByTypeAndName(requestLicense.Type, requestLicense.AssignedName, 0);

					#region CheckCountLicenses
					lock (Data.TordeniaLicenseData.LockObject)
					{
						foreach (var license in m_tordeniaLicenseData.Licenses)
						{
							if (license.Type == requestLicense.Type && !license.UseAssignedName)
							{
								licenseTypeExist = true;
								// Reset because a counted license of this type exists, so the
								// failure below is reported as exhaustion rather than a missing
								// name.
								assignedNameRequired = false;

								if (license.MaxSupportedVersion != null && license.MaxSupportedVersion < new System.Version(requestLicense.ApplicationMajorVersion, requestLicense.ApplicationMinorVersion))
								{
									outdatedVersion = true;
									maxSupportedVersion = license.MaxSupportedVersion;
								}
								else if (license.ValidTill >= now)
								{
									licenseValidNow = true;
									if (license.InUseCount < license.Count)
									{
										// ok: license
										session.Licenses.Add(requestLicense.Type, license);
										session.AssignedName = requestLicense.AssignedName;
										session.RequesterIdent = requestLicense.RequesterIdent;
										license.InUseCount++;
										licenseAllocated = true;
										s_log.InfoFormat("Used {0} of {1} '{2}' licenses valid till {3:yyyy-MM-dd}", license.InUseCount, license.Count, license.Type, license.ValidTill);
										break;
									}
								}
							}
						}
					}

					#endregion
				}

				// The error is chosen in a fixed order: outdated version, unknown type, expired,
				// name required, and finally exhausted.
				if (!licenseAllocated)
				{
					if (outdatedVersion)
					{
						resultCode = 52009;
						errors = new string[] { string.Format("The version of the software {0} is too high for your current license. Max supported version = {1}", new System.Version(requestLicense.ApplicationMajorVersion, requestLicense.ApplicationMinorVersion), maxSupportedVersion) };
					}
					else if (!licenseTypeExist)
					{
						resultCode = 52002;
						errors = new string[] { "The license type was not found." };
					}
					else if (!licenseValidNow)
					{
						resultCode = 52006;
						errors = new string[] { "License is expired." };
					}
					else if (assignedNameRequired)
					{
						resultCode = 52003;
						errors = new string[] { "The license requires an assigned name." };
					}
					else
					{
						resultCode = 52004;
						errors = new string[] { "License exhausted." };
					}

					// When the name has an assignment, the text is replaced by "RI=" plus the
					// RequesterIdent of another active session holding this type under the same
					// name, which tells the caller who already has it.
					if (assignment != null)
					{
						foreach (KeyValuePair<Guid, Session> pair in m_activeSessions)
						{
							if (pair.Value.Licenses.ContainsKey(requestLicense.Type))
							{
								if (string.Compare(pair.Value.AssignedName, requestLicense.AssignedName, true) == 0)
								{
									errors = new string[] { string.Format("RI={0}", pair.Value.RequesterIdent) };
									break;
								}
							}
						}
					}
				}
			}

			return new RequestLicenseReply(requestLicense.Type, requestLicense.AssignedName, resultCode, LICENSE_SERVICE_VERSION, errors);
		}

		/// <summary>
		/// ProcessReportUsage
		/// </summary>
		private ReportUsageReply ProcessReportUsage(Session session, ReportUsage reportUsage)
		{
			// NOTE: If sessions could last through license data update then lock is required

			int resultCode = 0;

			// InUse true is a liveness check on held licenses; InUse false hands them back.
			if (reportUsage.InUse) // Report usage is being used to check if a session is still valid
			{
				if (reportUsage.LicenseType != null)
				{
					License license;
					// With a type given: 52005 when the session does not hold it, 52006 with
					// release when it has expired or its ValidFrom lies in the future.
					if (!session.Licenses.TryGetValue(reportUsage.LicenseType, out license))
					{
						// no license
						resultCode = 52005;
					}
					else if (license.ValidTill < DateTime.Today)
					{
						// expired
						ReleaseLicense(session, reportUsage.LicenseType);
						resultCode = 52006;
					}
					else if (license.ValidFrom > DateTime.Today)
					{
						// in queue
						ReleaseLicense(session, reportUsage.LicenseType);
						resultCode = 52006;
					}
				}
				else
				{
					// check if any licenses are expired

					if (session.Licenses.Count == 0)
					{
						// no license
						resultCode = 52005;
					}
					else if (session.Licenses.Values[0].ValidTill < DateTime.Today)
					{
						// expired
						ReleaseLicense(session, reportUsage.LicenseType);
						resultCode = 52006;
					}
				}
			}
			else // Report usage sent when license is no longer in use
			{
				// A null LicenseType releases every license of the session.
				ReleaseLicense(session, reportUsage.LicenseType);
			}

			return new ReportUsageReply(resultCode, null);
		}
		/// <summary>
		/// Get All Licences
		/// </summary>
		/// <param name="session"></param>
		/// <param name="getAllLicenses"></param>
		/// <returns></returns>
		private GetAllLicensesReply ProcessAllLicenses(Session session, GetAllLicenses getAllLicenses)
		{
			try
			{
				// The shared list is rebuilt from scratch from all active sessions on each call.
				this.Licenses.Clear();
				foreach (Session activeSession in m_activeSessions.Values)
				{
					foreach (string key in activeSession.Licenses.Keys)
					{
						// Example: RequesterIdent "ws1", AssignedName "user1" and type "Basic"
						// give "ws1|user1#Basic".
						string strLicesn = $"{activeSession.RequesterIdent}" + $"|{activeSession.AssignedName}#{key}";
						this.Licenses.Add(strLicesn);
						if (strLicesn.Length > 8000)
						{
							s_log.Warn("License: " + strLicesn);
						}
						s_log.Debug("License: " + strLicesn);
					}
				}
				return new GetAllLicensesReply(this.Licenses.ToArray(), 0, null);
			}
			catch (Exception ex)
			{
				// On failure the entries built so far are still returned, with code 1 and the
				// exception message.
				return new GetAllLicensesReply(this.Licenses.ToArray(), 1, new string[] { ex.Message });
			}

		}
		/// <summary>
		/// GetTokens
		/// </summary>
		/// <param name="session"></param>
		/// <param name="allTokens"></param>
		/// <returns></returns>
		private GetAllTokensReply GetWebApiTokens(Session session, GetAllTokens allTokens)
		{
			string[] tokens;
			lock (m_tokens)
			{
				// Copies the keys under the token lock so the reply does not enumerate the live
				// dictionary.
				tokens = m_tokens.Keys.ToArray();
			}
			return new GetAllTokensReply(0, null, tokens);
		}

		/// <summary>
		/// ProcessLogin
		/// </summary>
		/// <param name="session"></param>
		/// <param name="login"></param>
		/// <returns></returns>
		private LoginReply Login(Session session, Login login)
		{
			try
			{
				// Only logs which part of the config is missing; the check below then fails or
				// throws, and the catch turns a throw into code 1.
				CheckLicenseConfig();
				if (IsUserLoginDataValid(login.UserName, login.Password))
				{
					// One token per user: a token the user already has is dropped before a new
					// GUID token is issued.
					string token = GetTokenByUser(login.UserName);
					if (!string.IsNullOrEmpty(token))
					{
						RemoveToken(token);
					}

					token = Guid.NewGuid().ToString();
					lock (m_tokens)
					{
						m_tokens[token] = login.UserName;
					}
					return new LoginReply(token, 0, null);
				}
				else
				{
					return new LoginReply(null, 1, new string[] { "Invalid username/password or disabled user" });
				}
			}
			catch (Exception ex)
			{
				return new LoginReply(null, 1, new string[] { ex.Message });
			}
		}

		private bool IsUserLoginDataValid(string userName, string password)
		{
			var passwordConvertor = new SystemPasswordConvertor();
			// The user name must match exactly and the user must not be disabled; the stored
			// password is decrypted before an exact comparison. A missing WebApiLicenseConfigs or
			// Users list yields null, which counts as invalid.
			bool? userNameAndPasswordFound = m_tordeniaLicenseConfigData.WebApiLicenseConfigs?.Users?.Any(user => password == passwordConvertor.Decrypt(user.Password) && user.User == userName && !user.Disabled);
			return userNameAndPasswordFound == true;
		}
		private void CheckLicenseConfig()
		{
			if (m_tordeniaLicenseConfigData == null)
			{
				s_log.Error("License config data is not loaded");
				return;
			}

			if (m_tordeniaLicenseConfigData.WebApiLicenseConfigs == null)
			{
				s_log.Error("WebApiLicenseConfigs is not loaded");
				return;
			}

			if (m_tordeniaLicenseConfigData.WebApiLicenseConfigs.Users == null)
			{
				s_log.Error("Api Users is not loaded");
				return;
			}
		}
		private LogoutReply Logout(Session session, Logout logout)
		{
			try
			{
				// Without a token the caller must give valid credentials, and the user's current
				// token is looked up and removed.
				if (string.IsNullOrEmpty(logout.Token))
				{
					var passwordConvertor = new SystemPasswordConvertor();
					if (IsUserLoginDataValid(logout.UserName, logout.Password))
					{
						logout.Token = GetTokenByUser(logout.UserName);
						if (string.IsNullOrEmpty(logout.Token))
						{
							return new LogoutReply(null, 1, new string[] { "User not logged in" });
						}
						else
						{
							RemoveToken(logout.Token);
						}
					}
					else
					{
						return new LogoutReply(null, 1, new string[] { "Invalid username/password or disabled user" });
					}
				}
				else
				{
					// With a token, only that exact token is removed; an unknown one gives
					// "Invalid token".
					lock (m_tokens)
					{
						if (m_tokens.ContainsKey(logout.Token))
						{
							m_tokens.Remove(logout.Token);
						}
						else
						{
							return new LogoutReply(null, 1, new string[] { "Invalid token" });
						}
					}
				}
				// The reply echoes the token that was removed.
				return new LogoutReply(logout.Token, 0, null);
			}
			catch (Exception ex)
			{
				return new LogoutReply(null, 1, new string[] { ex.Message });

			}
		}

		private void RemoveToken(string token)
		{
			lock (m_tokens)
			{
				m_tokens.Remove(token);
			}
		}

		private string GetTokenByUser(string userName)
		{
			lock (m_tokens)
			{
				// Finds the first token mapped to this user name; callers treat a null or empty
				// result as meaning the user holds no token.
				var pair = m_tokens.FirstOrDefault(x => x.Value == userName);
				return pair.Key;
			}
		}
		/// <summary>
		/// ProcessMsg
		/// </summary>
		public MessageContainer ProcessMsg(MessageContainer msg)
		{
			s_log.DebugFormat("ProcessMsg(\r\n{0})", msg);

			// InternalHelper.IsValid must accept the container before it is looked at further; a
			// rejected message gets a null reply.
			if (msg == null || !InternalHelper.IsValid(msg))
			{
				s_log.WarnFormat("Received an invalid message '{0}'", msg);
				return null;
			}
			object result = null;
			DateTime t0 = DateTime.Now;

			lock (this)
			{
				Session session;
				// An empty or unknown SessionId opens a new session without checking sequence
				// numbers, and the new id is written back into the container so the reply carries
				// it.
				if (msg.SessionId == Guid.Empty || !m_activeSessions.TryGetValue(msg.SessionId, out session))
				{
					session = new Session();
					m_activeSessions.Add(session.SessionId, session);
					msg.SessionId = session.SessionId;
				}
				else
				{
					// Each request must carry the previous reply's number plus one. Example: a
					// reply with SeqNr 7 requires 8 next; a resent 6 satisfies 6 + 1 == 7 and
					// falls into the replay branch below.
					if (msg.SeqNr != (session.LastSeqNr + 1) % Defs.SeqNrOverflow)
					{
						// allow a fixed number of ocurrences of old packets
						// this is a workaround for a bug where some packets
						// got processed a second time
						if ((msg.SeqNr + 1) % Defs.SeqNrOverflow == session.LastSeqNr)
						{
							// The pre-increment means the first and second consecutive replays are
							// accepted and the third is rejected; a correct number resets the
							// counter.
							if (++session.SeqNrCheckErrors < Defs.MaxSeqNrCheckErrors)
							{
								s_log.WarnFormat("Allowing ({0}x) an invalid message '{1}'", session.SeqNrCheckErrors, msg);
							}
							else
							{
								s_log.WarnFormat("Received an invalid message '{0}'", msg);
								return null;
							}
						}
						else
						{
							s_log.WarnFormat("Received an invalid message '{0}'", msg);
							return null;
						}
					}
					else
					{
						session.SeqNrCheckErrors = 0;
					}
				}

				// Recorded before dispatch, so an unknown message type still updates the sequence
				// number and activity time of the session.
				session.LastSeqNr = msg.SeqNr;
				session.LastActivityTs = DateTime.Now;

				if (msg.MessageType == typeof(RequestLicense).Name)
				{
					RequestLicense requestLicense = Helper.ReadXml<RequestLicense>(msg.Message);
					result = ProcessRequestLicense(session, requestLicense);
				}
				else if (msg.MessageType == typeof(ReportUsage).Name)
				{
					ReportUsage reportUsage = Helper.ReadXml<ReportUsage>(msg.Message);
					result = ProcessReportUsage(session, reportUsage);
				}
				else if (msg.MessageType == typeof(GetAllLicenses).Name)
				{
					GetAllLicenses reportUsage = Helper.ReadXml<GetAllLicenses>(msg.Message);
					result = ProcessAllLicenses(session, reportUsage);
				}
				else if (msg.MessageType == typeof(Login).Name)
				{
					Login login = Helper.ReadXml<Login>(msg.Message);
					result = Login(session, login);
				}
				else if (msg.MessageType == typeof(Logout).Name)
				{
					Logout logout = Helper.ReadXml<Logout>(msg.Message);
					result = Logout(session, logout);
				}
				else if (msg.MessageType == typeof(GetAllTokens).Name)
				{
					GetAllTokens logout = Helper.ReadXml<GetAllTokens>(msg.Message);
					result = GetWebApiTokens(session, logout);
				}
				else
				{
					s_log.WarnFormat("Received an unknown message type '{0}'", msg.MessageType);
					return null;
				}

				// The reply number is the request number plus one, wrapping to 0 at SeqNrOverflow;
				// a request with 6 gets a reply with 7.
				if (++session.LastSeqNr >= Defs.SeqNrOverflow)
				{
					session.LastSeqNr = 0;
				}
				msg.SeqNr = session.LastSeqNr;
			}

			double lockDuration = (DateTime.Now - t0).TotalMilliseconds;
			if (lockDuration > 500)
			{
				s_log.WarnFormat("Lock duration of {0} ms", lockDuration);
			}

			// The incoming container is reused as the reply: type name, XML payload and a fresh
			// random salt are set before MakeValid.
			msg.MessageType = result.GetType().Name;
			msg.Message = Helper.WriteXml(result);
			msg.Salt = m_random.Next();
			InternalHelper.MakeValid(msg);

			s_log.DebugFormat("RESULT:\r\n{0}", msg);
			return msg;
		}

		public void Dispose()
		{
			try
			{
				// Errors from Close are only logged so disposal never throws.
				Close();
			}
			catch (Exception e)
			{
				s_log.DebugFormat("Exception: {0}", e.ToString());
			}
		}
		#endregion

		private class MyUserNamePasswordValidator : UserNamePasswordValidator
		{
			public override void Validate(string userName, string password)
			{
				// WCF calls this for each incoming message's credentials; anything other than the
				// constant pair logs the user name and throws, so the call is refused before
				// ProcessMsg runs.
				if (userName != "SERVICE_USER_NAME" || password != "SERVICE_PASSWORD")
				{
					s_log.WarnFormat("U:{0}", userName);
					throw new System.Security.Authentication.AuthenticationException();
				}
			}
		}
	}
}

#pragma warning restore 1591
