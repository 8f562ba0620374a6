/*
 * Runs a WCF license server in-process. The constructor sets up a net.tcp endpoint that uses TLS
 * transport with user-name message credentials, loads the server certificate from an embedded
 * resource, and starts a background thread. That thread re-downloads license data on a schedule
 * and releases sessions that have gone idle. Clients call ProcessMsg, which checks the container
 * and the per-session sequence numbers, reads the XML payload by its type name, and hands it to
 * the license-request, usage-report, license-listing or web API login and logout handlers.
 * Sessions and in-use counters are guarded by lock(this), license lists by
 * TordeniaLicenseData.LockObject, and the token map by its own lock. Set the file names before
 * calling Start; call Close or Dispose to stop the host and the thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Text;
using System.Threading;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Licensing.Contracts;
using Fensanix.Foundation.Licensing.Data;
using Fensanix.Foundation.Licensing.Messages;
using Fensanix.Foundation.Licensing.Providers;
using Fensanix.Foundation.Convertors;

using System.ServiceModel.Description;
using System.Security.Cryptography.X509Certificates;
using System.IdentityModel.Selectors;
using System.Security.Authentication;

namespace Fensanix.Foundation.Licensing
{
    /// <summary>
    /// A single instance with multiple concurrency means one object serves every call in parallel,
    /// so the handlers serialize shared state through lock(this). Passing an instance to
    /// ServiceHost also requires InstanceContextMode.Single.
    /// </summary>
    [ServiceBehavior(
    InstanceContextMode = InstanceContextMode.Single,
    ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class TordeniaLicenseServerService : ITordeniaLicenseServer, IDisposable
    {
        private struct Defs
        {
            /// <summary>
            /// The Global\ prefix puts the named mutex in the machine-wide namespace, so it is
            /// visible from every logon session.
            /// </summary>
            public const string SingletonMutexName = "Global\\TordeniaLicenseServerService";

            /// <summary>
            /// Sequence numbers wrap modulo this value: after 1999999999 the next expected number
            /// is 0.
            /// </summary>
            public const int SeqNrOverflow = 2000000000;
            /// <summary>
            /// ProcessMsg uses ++SeqNrCheckErrors &lt; 3, so the first and second consecutive
            /// repeated requests pass and the third is rejected.
            /// </summary>
            public const int MaxSeqNrCheckErrors = 3;

            /// <summary>
            /// Seconds without a message before the execution loop releases a session's licenses
            /// and drops the session.
            /// </summary>
            public const int SessionTimeout = 120;

            public static readonly TimeSpan SendTimeout = new TimeSpan(0, 0, 15);
        }

        /// <summary>
        /// Each RequestLicense must carry this same version, otherwise the reply has status 52008.
        /// The value is also echoed in every RequestLicenseReply.
        /// </summary>
        public const int LICENSE_SERVICE_VERSION = 2;
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #region singletonMutex

        /// <summary>
        /// Created in the constructor with initial ownership requested, and held for the lifetime
        /// of the object.
        /// </summary>
        private readonly Mutex m_singletonMutex;

        #endregion


        /// <summary>
        /// Hosts this very instance, matching the singleton instance mode.
        /// </summary>
        private readonly ServiceHost m_svcHost;

        /// <summary>
        /// Sessions keyed by id. The execution loop walks them by index from the end so it can call
        /// RemoveAt while scanning.
        /// </summary>
        private readonly SortedList<Guid, Session> m_activeSessions;

        /// <summary>
        /// Overwritten on every pass of the execution loop and used as the reference time for the
        /// timeout check.
        /// </summary>
        private DateTime m_lastSessionScan;
        /// <summary>
        /// Updated only after a successful download; it drives the 30-minute refresh.
        /// </summary>
        private DateTime m_lastLicenceDownloadTime;

        /// <summary>
        /// Stays null until the first successful download. While it is null, ProcessRequestLicense
        /// answers with status 52000.
        /// </summary>
        private TordeniaLicenseData m_tordeniaLicenseData;
        /// <summary>
        /// Null until config XML is set. It is needed for the assignment checks, the web API users
        /// and the download port.
        /// </summary>
        private TordeniaLicenseConfigData m_tordeniaLicenseConfigData;
        private bool m_useManualLicensing;

        /// <summary>
        /// Supplies the random Salt written into every reply.
        /// </summary>
        private readonly Random m_random;

        private readonly Thread m_executionThread;
        private readonly ManualResetEvent m_terminateEvent;

        /// <summary>
        /// Maps each web API token to a user name. Login removes a user's previous token before
        /// adding a new one.
        /// </summary>
        private TordeniaDictionary<string, string> m_tokens = new TordeniaDictionary<string, string>();

        /// <summary>
        /// Rebuilt from the active sessions on every GetAllLicenses request. Each entry has the
        /// form RequesterIdent|AssignedName#type.
        /// </summary>
        public List<string> Licenses = new List<string>();

        public EventHandler<ReadHostSystemKeyEventArgs> OnReadHostSystemKey;

        public string LicenseDataFileName { get; set; }
        public string LicenseConfigDataFileName { get; set; }

        /// <summary>
        /// Parses the XML and copies UseManualLicensing only when parsing gives an object. It then
        /// releases every session's licenses so the counts restart against the new config. The
        /// sessions themselves stay registered.
        /// </summary>
        public string LicenseConfigDataAsXml
        {
            set
            {
                lock (this)
                {
                    this.m_tordeniaLicenseConfigData = Helper.ReadXml<TordeniaLicenseConfigData>(value);
                    if (this.m_tordeniaLicenseConfigData != null)
                    {
                        this.m_useManualLicensing = this.m_tordeniaLicenseConfigData.UseManualLicensing;
                    }
                    this.ClearLicenseUsage();
                }
            }
        }

        /// <summary>
        /// Sets up host, binding, credentials and thread. The host is not opened here; Start does
        /// that.
        /// </summary>
        public TordeniaLicenseServerService()
        {
            bool bSingletonMutexNew;
            // Requests initial ownership of the machine-wide named mutex.
            this.m_singletonMutex = new Mutex(true, Defs.SingletonMutexName, out bSingletonMutexNew);

            this.m_svcHost = new ServiceHost(this);

            this.m_activeSessions = new SortedList<Guid, Session>();
            this.m_lastSessionScan = DateTime.Now;

            this.m_tordeniaLicenseData = null;
            this.m_tordeniaLicenseConfigData = null;
            #region svchost

            // Assumes the host description already contains an endpoint for ITordeniaLicenseServer
            // with a NetTcpBinding. Without one, Find returns null or the cast fails.
            NetTcpBinding binding = (NetTcpBinding)this.m_svcHost.Description.Endpoints.Find(typeof(ITordeniaLicenseServer)).Binding;
            // String content, buffer and message size are all capped at 50000 bytes, and 20
            // concurrent connections are allowed.
            binding.ReaderQuotas.MaxStringContentLength = 50000;
            binding.MaxBufferSize = 50000;
            binding.MaxReceivedMessageSize = 50000;
            binding.MaxConnections = 20;
            binding.ListenBacklog = 20;
            binding.ReceiveTimeout = new TimeSpan(0, 1, 0);
            binding.SendTimeout = Defs.SendTimeout;

            // TLS secures the transport while user name and password travel in the message. The
            // custom validator below checks them before any operation runs.
            binding.Security.Mode = SecurityMode.TransportWithMessageCredential;
            binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            binding.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Basic256;

            // Reads the whole embedded certificate resource into memory and uses it as the TLS
            // server certificate.
            using (var s = Assembly.GetExecutingAssembly().GetManifestResourceStream("Fensanix.Foundation.Licensing.TordeniaLicenseServer.pfx"))
            {
                var bs = new byte[s.Length];
                s.Read(bs, 0, (int)s.Length);
                this.m_svcHost.Credentials.ServiceCertificate.Certificate = new X509Certificate2(bs, "<certificate-password>");
            }

            // Custom mode makes WCF call MyUserNamePasswordValidator.Validate for every client
            // credential.
            this.m_svcHost.Credentials.UserNameAuthentication.UserNamePasswordValidationMode = UserNamePasswordValidationMode.Custom;
            this.m_svcHost.Credentials.UserNameAuthentication.CustomUserNamePasswordValidator = new MyUserNamePasswordValidator();
            #endregion

            this.m_random = new Random();

            // The thread starts at construction, so it runs, downloads and scans sessions even
            // before Start opens the host.
            this.m_executionThread = new Thread(this.ExecutionThreadLoop);

            this.m_terminateEvent = new ManualResetEvent(false);

            this.m_executionThread.Start();
        }

        /// <summary>
        /// Loads the config file when a name is set, then opens the host. A missing or invalid file
        /// is only logged, and the host still opens with whatever config it had.
        /// </summary>
        public void Start()
        {
            if (!string.IsNullOrEmpty(this.LicenseConfigDataFileName))
            {
                try
                {
                    // Goes through the property setter, so usage counts are cleared and the
                    // manual-licensing flag is refreshed.
                    LicenseConfigDataAsXml = File.ReadAllText(this.LicenseConfigDataFileName);
                }
                catch (Exception ex)
                {
                    s_log.Warn(string.Format("File '{0}' not valid.", this.LicenseConfigDataFileName), ex);
                }
            }

            lock (this)
            {
                this.m_svcHost.Open();
            }
        }

        public void Stop()
        {
            lock (this)
            {
                this.m_svcHost.Close();
            }
        }

        /// <summary>
        /// Closes the host first, ignoring and logging failures, then signals the execution loop.
        /// It waits up to 3 seconds for the thread before aborting it.
        /// </summary>
        public void Close()
        {
            try
            {
                this.Stop();
            }
            catch (Exception ex)
            {
                s_log.Error("Exception while calling Stop() from Close()", ex);
            }

            this.m_terminateEvent.Set();

            if (!this.m_executionThread.Join(3000))
            {
                this.m_executionThread.Abort();
            }
        }

        /// <summary>
        /// Releases every license of every session but leaves the sessions registered. Callers must
        /// hold lock(this), as the LicenseConfigDataAsXml setter does.
        /// </summary>
        private void ClearLicenseUsage()
        {
            foreach (var session in this.m_activeSessions.Values)
            {
                ReleaseLicense(session, null);
            }
        }

        /// <summary>
        /// Each pass waits downloadWait ms on the terminate event, so Close ends the loop without
        /// waiting a full interval. The pass then refreshes license data if needed and expires idle
        /// sessions.
        /// </summary>
        private void ExecutionThreadLoop()
        {
            // Starts at 1 second and switches to 60 seconds after repeated failed downloads.
            var downloadWait = 1000;
            var errorCounter = 0;
            while (!this.m_terminateEvent.WaitOne(downloadWait))
            {
                // Downloads when no data exists yet or 30 minutes have passed since the last
                // success. The config's port is read here, so with no config loaded the call
                // throws, the exception is logged, and nothing is fetched.
                if (this.m_tordeniaLicenseData == null || (this.m_tordeniaLicenseData!= null && (DateTime.Now-m_lastLicenceDownloadTime).TotalMinutes >= 30 ))
                {
                    try
                    {
                        var retVal = ElderixLicensingProvider.GetLicense(this.m_tordeniaLicenseData, this.m_useManualLicensing, m_tordeniaLicenseConfigData.SAPLicenseServerPort);
                        
                        // A non-empty message in Item2 marks a failed download. The previous
                        // license data and timestamp are kept.
                        if (string.IsNullOrEmpty(retVal.Item2))
                        {
                            this.m_tordeniaLicenseData = retVal.Item1;
                            m_lastLicenceDownloadTime = DateTime.Now;
                        }
                    }
                    catch (Exception x)
                    {
                        s_log.Error(x.ToString());
                    }

                    // Trace: the first four failing passes raise errorCounter from 0 to 4 at a 1 s
                    // wait; on the fifth, 4 > 3, so the wait becomes 60 s.
                    if (this.m_tordeniaLicenseData == null)
                    {
                        if (errorCounter > 3)
                        {
                            downloadWait = 60000;
                        }
                        else
                        {
                            errorCounter++;
                        }
                    }
                }

                var start = DateTime.Now;
                lock (this)
                {
                    try
                    {
                        // Only warns when the clock went backwards; the scan continues with the
                        // new time.
                        if (DateTime.Now < this.m_lastSessionScan)
                        {
                            s_log.WarnFormat("Last session scan {0:yyyy-MM-dd hh:mm:ss} was in the future", this.m_lastSessionScan);
                        }

                        this.m_lastSessionScan = DateTime.Now;
                        // Iterates backwards so that RemoveAt(i) shifts only entries that have
                        // already been visited.
                        for (int i = this.m_activeSessions.Values.Count - 1; i >= 0; i--)
                        {
                            var session = this.m_activeSessions.Values[i];
                            // Example: a session last active 121 s ago meets 121 >= 120, so its
                            // licenses are released and it is removed.
                            if ((m_lastSessionScan - session.LastActivityTs).TotalSeconds >= Defs.SessionTimeout)
                            {
                                ReleaseLicense(session, null);
                                this.m_activeSessions.RemoveAt(i);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        s_log.DebugFormat("Exception: {0}", ex.ToString());
                    }
                }

                // Measured from before lock(this), so the figure includes the time spent waiting
                // for the lock.
                var lockDurationMs = (DateTime.Now - start).TotalMilliseconds;
                if (lockDurationMs > 500)
                {
                    s_log.WarnFormat("Lock duration of {0} ms", lockDurationMs);
                }
            }
        }

        /// <summary>
        /// Logs the string followed by each UTF-16 code unit as four hex digits, built from the
        /// little-endian byte pair. Example: "A" gives " 0041".
        /// </summary>
        private void LogNumber(string systemNumber)
        {
            StringBuilder sb = new StringBuilder();
            var bytes = Encoding.Unicode.GetBytes(systemNumber);
            for (int i = 0; i < bytes.Length; i += 2)
            {
                sb.AppendFormat(" {0:X4}", bytes[i] + (bytes[i + 1] << 8));
            }
            s_log.DebugFormat("SystemHostKey:'{0}'{1}", systemNumber, sb);
        }

        /// <summary>
        /// Finds the assignment whose type matches and whose name matches case-insensitively. A
        /// positive acquireOrRelease claims the first match that is not in use, so each assignment
        /// is held at most once. A negative value frees the first match that is in use, and zero
        /// only looks it up. Returns null when nothing fits.
        /// </summary>
        private Assignment GetAssignmentByTypeAndName(string licenseType, string assignedName, int acquireOrRelease)
        {
            foreach (var licenseConfig in this.m_tordeniaLicenseConfigData.LicenseConfigs)
            {
                if (licenseConfig.Type == licenseType)
                {
                    foreach (var assignment in licenseConfig.Assignments)
                    {
                        if (String.Compare(assignment.Name, assignedName, true) == 0)
                        {
                            if (acquireOrRelease > 0)
                            {
                                // Example: two assignments named "bob" for one type, the first in
                                // use. Acquire skips it and sets the second to 1.
                                if (assignment.InUseCount >= 1)
                                {
                                    continue;
                                }
                                assignment.InUseCount++;
                                return assignment;
                            }
                            else if (acquireOrRelease < 0)
                            {
                                if (assignment.InUseCount <= 0)
                                {
                                    continue;
                                }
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
        /// A null licenseType releases every license the session holds; otherwise only that type is
        /// released. Assigned-name licenses also free their name assignment.
        /// </summary>
        private void ReleaseLicense(Session session, string licenseType)
        {
            foreach (var kv in session.Licenses)
            {
                if (kv.Value.Type == licenseType || licenseType == null)
                {
                    if (kv.Value.UseAssignedName)
                    {
                        s_log.DebugFormat("Releasing {0} license for '{1}'", kv.Value.Type, session.AssignedName);
                        GetAssignmentByTypeAndName(kv.Value.Type, session.AssignedName, -1);
                    }
                    else
                    {
                        s_log.DebugFormat("Releasing {0} license for {1}", kv.Value.Type, session.SessionId);
                    }
                    // Math.Max keeps the shared counter from going below zero.
                    kv.Value.InUseCount = Math.Max(0, kv.Value.InUseCount - 1);
                    s_log.InfoFormat("Used {0} of {1} '{2}' licenses valid till {3:yyyy-MM-dd}",
                        kv.Value.InUseCount, kv.Value.Count, kv.Value.Type, kv.Value.ValidTill);
                }
            }

            // Entries are removed after the loop, because changing session.Licenses while
            // enumerating it would break the enumeration.
            if (licenseType == null)
            {
                session.Licenses.Clear();
            }
            else
            {
                session.Licenses.Remove(licenseType);
            }
        }

        public string[] GetAllLicences()
        {
            return this.Licenses.ToArray();
        }

        /// <summary>
        /// Tries two passes over the license data. The first uses licenses bound to an assigned
        /// name; the second, reached only if nothing was granted, uses pooled licenses. Flags set
        /// along the way choose the error status when neither pass grants.
        /// </summary>
        private RequestLicenseReply ProcessRequestLicense(Session session, RequestLicense requestLicense)
        {
            int status = 0;
            string[] exceptions = null;

            if (this.m_tordeniaLicenseData == null)
            {
                s_log.ErrorFormat("ServerNotReady: Could not retrieve license");
                status = 52000;
                exceptions = new string[] { "ServerNotReady: Could not retrieve license" };
            }
            else if (requestLicense.LicenseServiceVersion != LICENSE_SERVICE_VERSION)
            {
                var errorMessage = string.Format("License service version does not match: License service = {0}; Requester license service = {1}", LICENSE_SERVICE_VERSION, requestLicense.LicenseServiceVersion);
                s_log.Error(errorMessage);
                status = 52008;
                exceptions = new string[] { errorMessage };
            }
            else
            {
                // Releases any license of this type the session already holds, so a repeated
                // request does not count twice.
                this.ReleaseLicense(session, requestLicense.Type);

                var today = DateTime.Today;
                bool tooHighVersion = false;
                bool licenseFound = false;
                bool licenseValid = false;
                bool licenseGranted = false;
                bool isLicenseRequiredWithAssignedName = false;
                Assignment assignment = null;
                Version licenseMaxSuppVersion = null;
                // Locks the shared object that guards the license list while counters are read and
                // changed.
                lock (TordeniaLicenseData.LockObject)
                {
                    foreach (var license in this.m_tordeniaLicenseData.Licenses)
                    {
                        // The first pass considers only assigned-name licenses of the requested
                        // type.
                        if (license.Type != requestLicense.Type || !license.UseAssignedName)
                        {
                            continue;
                        }

                        licenseFound = true;
                        isLicenseRequiredWithAssignedName = true;

                        // Example: MaxSupportedVersion 5.2 and request 5.3 marks tooHighVersion
                        // and moves on to the next license.
                        if ((license.MaxSupportedVersion != null) &&
                            (license.MaxSupportedVersion < new Version(requestLicense.ApplicationMajorVersion, requestLicense.ApplicationMinorVersion)))
                        {
                            tooHighVersion = true;
                            licenseMaxSuppVersion = license.MaxSupportedVersion;
                            continue;
                        }

                        if (license.ValidTill < today)
                        {
                            continue;
                        }
                        licenseValid = true;

                        // Without config no name assignment can be checked. The first valid
                        // assigned-name license ends this pass without a grant, and the pooled
                        // pass follows.
                        if (this.m_tordeniaLicenseConfigData == null)
                        {
                            break;
                        }
                        if (license.InUseCount >= license.Count)
                        {
                            continue;
                        }
                        if (String.IsNullOrEmpty(requestLicense.AssignedName))
                        {
                            continue;
                        }
                        // Claims a free assignment for the name. Null means the name is unknown
                        // for this type or already in use.
                        if (GetAssignmentByTypeAndName(requestLicense.Type, requestLicense.AssignedName, 1) == null)
                        {
                            continue;
                        }
                        session.Licenses.Add(requestLicense.Type, license);
                        session.AssignedName = requestLicense.AssignedName;
                        session.RequesterIdent = requestLicense.RequesterIdent;
                        license.InUseCount++;
                        licenseGranted = true;

                        s_log.InfoFormat("Used {0} of {1} '{2}' licenses valid till {3:yyyy-MM-dd}",
                            license.InUseCount, license.Count, license.Type, license.ValidTill);
                        break;
                    }
                }

                if (!licenseGranted)
                {
                    // Lookup only, with counts unchanged. A non-null result means the name is
                    // configured for this type, and it is used below to report the current holder.
                    assignment = GetAssignmentByTypeAndName(requestLicense.Type, requestLicense.AssignedName, 0);

                    lock (TordeniaLicenseData.LockObject)
                    {
                        foreach (var license in this.m_tordeniaLicenseData.Licenses)
                        {
                            if (license.Type != requestLicense.Type || license.UseAssignedName)
                            {
                                continue;
                            }

                            licenseFound = true;

                            // Cleared so that, once a pooled license of the type exists, a failure
                            // reports exhaustion rather than a missing assigned name.
                            isLicenseRequiredWithAssignedName = false;

                            if ((license.MaxSupportedVersion != null) &&
                                (license.MaxSupportedVersion < new Version(requestLicense.ApplicationMajorVersion, requestLicense.ApplicationMinorVersion)))
                            {
                                tooHighVersion = true;
                                licenseMaxSuppVersion = license.MaxSupportedVersion;
                                continue;
                            }

                            if (license.ValidTill < today)
                            {
                                continue;
                            }
                            licenseValid = true;

                            if (license.InUseCount < license.Count)
                            {
                                session.Licenses.Add(requestLicense.Type, license);
                                session.AssignedName = requestLicense.AssignedName;
                                session.RequesterIdent = requestLicense.RequesterIdent;
                                license.InUseCount++;
                                licenseGranted = true;

                                s_log.InfoFormat("Used {0} of {1} '{2}' licenses valid till {3:yyyy-MM-dd}",
                                                 license.InUseCount, license.Count, license.Type, license.ValidTill);
                                break;
                            }
                        }
                    }
                }

                
                // Error precedence is: version too high (52009), type not found (52002), expired
                // (52006), assigned name required (52003), and otherwise exhausted (52004).
                if (!licenseGranted)
                {
                                        
                    if (tooHighVersion)
                    {
                        status = 52009;
                        exceptions = new string[]
                        {
                            string.Format("The version of the software {0} is too high for your current license. Max supported version = {1}",
                            new Version(requestLicense.ApplicationMajorVersion, requestLicense.ApplicationMinorVersion),
                            licenseMaxSuppVersion)
                        };
                    }
                    else if (!licenseFound)
                    {
                        status = 52002;
                        exceptions = new[] { "The license type was not found." };
                    }
                    else if (!licenseValid)
                    {
                        status = 52006;
                        exceptions = new[] { "License is expired." };
                    }
                    else if (isLicenseRequiredWithAssignedName)
                    {
                        status = 52003;
                        exceptions = new[] { "The license requires an assigned name." };
                    }
                    else
                    {
                        status = 52004;
                        exceptions = new[] { "License exhausted." };
                    }

                    // When the name is configured, the message is replaced with RI= and the
                    // RequesterIdent of a session already holding this type under the same name
                    // (case-insensitive). The status stays unchanged.
                    if (assignment != null)
                    {
                        foreach (var session_ in this.m_activeSessions)
                        {
                            if (session_.Value.Licenses.ContainsKey(requestLicense.Type) &&
                                (String.Compare(session_.Value.AssignedName, requestLicense.AssignedName, true) == 0))
                            {
                                exceptions = new string[] { string.Format("RI={0}", session_.Value.RequesterIdent) };
                                break;
                            }
                        }
                    }
                }
            }

            return new RequestLicenseReply(requestLicense.Type, requestLicense.AssignedName, status, LICENSE_SERVICE_VERSION, exceptions);
        }

        /// <summary>
        /// If InUse is true, the reply confirms the session still holds a valid license. A missing
        /// license gives 52005; one outside ValidFrom to ValidTill is released and gives 52006. If
        /// InUse is false, the named type is released, or every type when LicenseType is null.
        /// </summary>
        private ReportUsageReply ProcessReportUsage(Session session, ReportUsage reportUsage)
        {
            int status = 0;

            if (reportUsage.InUse)
            {
                if (reportUsage.LicenseType != null)
                {
                    License license;
                    if (!session.Licenses.TryGetValue(reportUsage.LicenseType, out license))
                    {
                        status = 52005;
                    }
                    else if (license.ValidTill < DateTime.Today)
                    {
                        ReleaseLicense(session, reportUsage.LicenseType);
                        status = 52006;
                    }
                    else if (license.ValidFrom > DateTime.Today)
                    {
                        ReleaseLicense(session, reportUsage.LicenseType);
                        status = 52006;
                    }
                }
                else if (session.Licenses.Count == 0)
                {
                    status = 52005;
                }
                else if (session.Licenses.Values[0].ValidTill < DateTime.Today)
                {
                    // LicenseType is null on this path, so all of the session's licenses are
                    // released.
                    ReleaseLicense(session, reportUsage.LicenseType);
                    status = 52006;
                }
            }
            else
            {
                ReleaseLicense(session, reportUsage.LicenseType);
            }

            return new ReportUsageReply(status, null);
        }

        /// <summary>
        /// Rebuilds the public Licenses list from every active session. Example: RequesterIdent
        /// "R1", AssignedName "bob" and type "X" give "R1|bob#X". On an exception the reply has
        /// status 1 and whatever was collected so far.
        /// </summary>
        private GetAllLicensesReply ProcessAllLicenses(Session session, GetAllLicenses getAllLicenses)
        {
            try
            {
                Licenses.Clear();
                foreach (var s in this.m_activeSessions.Values)
                {
                    foreach (string l in s.Licenses.Keys)
                    {
                        string license = s.RequesterIdent + "|" + s.AssignedName + "#" + l;
                        Licenses.Add(license);
                        // Entries longer than 8000 characters are also logged at warning level.
                        if (license.Length > 8000)
                        {
                            s_log.Warn("License: " + license);

                        }
                        s_log.Debug("License: " + license);
                    }
                }
                return new GetAllLicensesReply(Licenses.ToArray(), 0, null);
            }
            catch (Exception e)
            {
                return new GetAllLicensesReply(Licenses.ToArray(), 1, new[] { e.Message });
            }
        }

        /// <summary>
        /// Copies the token keys under the token lock, so the array can be sent without holding it.
        /// User names are not returned.
        /// </summary>
        private GetAllTokensReply GetWebApiTokens(Session session, GetAllTokens allTokens)
        {
            string[] tokens;

            lock (this.m_tokens)
            {
                tokens = this.m_tokens.Keys.ToArray();
            }

            return new GetAllTokensReply(0,null, tokens);
        }

        /// <summary>
        /// After the credentials are checked, any existing token of the user is removed and a new
        /// GUID token is stored, so each user has at most one token. Any exception, such as one
        /// from missing config, becomes status 1 with its message.
        /// </summary>
        private LoginReply Login(Session session, Login login)
        {
            try
            {
                // Only logs which part of the config is missing; it neither throws nor returns a
                // result.
                CheckLicenseConfig();

                if (IsUserLoginDataValid(login.UserName, login.Password))
                {
                    var webApiToken = GetTokenByUser(login.UserName);
                    
                    if (!string.IsNullOrEmpty(webApiToken))
                    {
                        RemoveToken(webApiToken);
                    }

                    webApiToken = Guid.NewGuid().ToString();

                    lock (this.m_tokens)
                    {
                        this.m_tokens[webApiToken] = login.UserName;
                    }

                    return new LoginReply(webApiToken, 0, null);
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

        /// <summary>
        /// Compares the plain password with each configured user's decrypted password, and also
        /// requires an exact user name match and a user that is not disabled. A null user list
        /// makes the ?. yield null, and == true turns that into false.
        /// </summary>
        private bool IsUserLoginDataValid(string userName, string password)
        {
            var passwordConvertor = new SystemPasswordConvertor();

            var apiServerLicenseConfig = m_tordeniaLicenseConfigData.WebApiLicenseConfigs;

            if (apiServerLicenseConfig == null)
                return false;

            var apiServerUsers = apiServerLicenseConfig.Users;

            var isValid = apiServerUsers?.Any(user => 
                                                      password == passwordConvertor.Decrypt(user.Password) && 
                                                      user.User == userName &&
                                                      !user.Disabled);

            return isValid == true;
        }

        private void CheckLicenseConfig()
        {
            if (this.m_tordeniaLicenseConfigData == null)
            {
                s_log.Error("License config data is not loaded");
                return;
            }

            if (this.m_tordeniaLicenseConfigData.WebApiLicenseConfigs == null)
            {
                s_log.Error("WebApiLicenseConfigs is not loaded");
                return;
            }

            if (this.m_tordeniaLicenseConfigData.WebApiLicenseConfigs.Users == null)
            {
                s_log.Error("Api Users is not loaded");
                return;
            }
        }

        /// <summary>
        /// With a token, removes it and fails with "Invalid token" if it is unknown. Without a
        /// token, checks the credentials and removes that user's current token. On success, replies
        /// with the removed token.
        /// </summary>
        private LogoutReply Logout(Session session, Logout logout)
        {
            try
            {
                if (!string.IsNullOrEmpty(logout.Token))
                {
                    lock (this.m_tokens)
                    {
                        if (this.m_tokens.ContainsKey(logout.Token))
                        {
                            this.m_tokens.Remove(logout.Token);
                        }
                        else
                        {
                            return new LogoutReply(null, 1, new string[] { "Invalid token" });
                        }
                    }
                }
                else
                {
                    var passwordConvertor = new SystemPasswordConvertor();

                    if (IsUserLoginDataValid(logout.UserName, logout.Password))
                    {
                        // The token is written into the request object so the success reply at the
                        // end can return it.
                        logout.Token = GetTokenByUser(logout.UserName);

                        if (string.IsNullOrEmpty(logout.Token))
                        {
                            return new LogoutReply(null, 1, new string[] { "User not logged in" });
                        }

                        RemoveToken(logout.Token);
                    }
                    else
                    {
                        return new LogoutReply(null, 1, new string[] { "Invalid username/password or disabled user" });
                    }

                    
                }

                return new LogoutReply(logout.Token, 0, null);
            }
            catch (Exception ex)
            {
                return new LogoutReply(null, 1, new string[] { ex.Message });
            }
        }

        private void RemoveToken(string token)
        {
            lock (this.m_tokens)
            {
                this.m_tokens.Remove(token);
            }
        }

        /// <summary>
        /// Returns the token of the first entry whose user name matches with ordinal equality.
        /// Callers use string.IsNullOrEmpty on the result to find users without a token.
        /// </summary>
        private string GetTokenByUser(string userName)
        {
            lock (this.m_tokens)
            {
                var pair = this.m_tokens.FirstOrDefault(x => x.Value == userName);
                return pair.Key;
            }
        }

        /// <summary>
        /// Single entry point for clients. It checks the container, finds or creates the session,
        /// enforces sequence order, dispatches by type name under lock(this), then fills in the
        /// reply in the same container.
        /// </summary>
        public MessageContainer ProcessMsg(MessageContainer msg)
        {
            s_log.DebugFormat("ProcessMsg(\r\n{0})", msg);

            // A null reply rejects malformed or invalid containers without touching any session.
            if ((msg == null) || !InternalHelper.IsValid(msg))
            {
                s_log.WarnFormat("Received an invalid message '{0}'", msg);
                return null;
            }

            object result = null;

            var start = DateTime.Now;
            lock (this)
            {
                Session session;
                // An empty or unknown SessionId opens a new session. Its id is written back so the
                // client uses it from then on.
                if ((msg.SessionId == Guid.Empty) ||
                    !this.m_activeSessions.TryGetValue(msg.SessionId, out session))
                {
                    session = new Session();
                    this.m_activeSessions.Add(session.SessionId, session);
                    msg.SessionId = session.SessionId;
                }
                else if (msg.SeqNr != ((session.LastSeqNr + 1) % Defs.SeqNrOverflow))
                {
                    bool allowed = false;
                    if (((msg.SeqNr + 1) % Defs.SeqNrOverflow) == session.LastSeqNr)
                    {
                        if (++session.SeqNrCheckErrors < Defs.MaxSeqNrCheckErrors)
                        {
                            s_log.WarnFormat("Allowing ({0}x) an invalid message '{1}'", session.SeqNrCheckErrors, msg);
                            allowed = true;
                        }
                    }

                    if (!allowed)
                    {
                        s_log.WarnFormat("Received an invalid message '{0}'", msg);

                        return null;
                    }
                }
                else
                {
                    // Any in-order message resets the count of tolerated repeats.
                    session.SeqNrCheckErrors = 0;
                }

                // A tolerated resend moves LastSeqNr back to the client's number, so the reply is
                // numbered as before.
                session.LastSeqNr = msg.SeqNr;
                session.LastActivityTs = DateTime.Now;

                // MessageType holds the request's class name, and the payload is XML of that
                // class.
                if (msg.MessageType == typeof(RequestLicense).Name)
                {
                    var requestLicense = Helper.ReadXml<RequestLicense>(msg.Message);
                    result = ProcessRequestLicense(session, requestLicense);
                }
                else if (msg.MessageType == typeof(ReportUsage).Name)
                {
                    var reportUsage = Helper.ReadXml<ReportUsage>(msg.Message);
                    result = ProcessReportUsage(session, reportUsage);
                }
                else if (msg.MessageType == typeof(GetAllLicenses).Name)
                {
                    var getAllLicenses = Helper.ReadXml<GetAllLicenses>(msg.Message);
                    result = this.ProcessAllLicenses(session, getAllLicenses);
                }
                else if (msg.MessageType == typeof(Login).Name)
                {
                    var login = Helper.ReadXml<Login>(msg.Message);
                    result = this.Login(session, login);
                }
                else if (msg.MessageType == typeof(Logout).Name)
                {
                    var logout = Helper.ReadXml<Logout>(msg.Message);
                    result = this.Logout(session, logout);
                }
                else if (msg.MessageType == typeof(GetAllTokens).Name)
                {
                    var allTokens = Helper.ReadXml<GetAllTokens>(msg.Message);
                    result = this.GetWebApiTokens(session, allTokens);
                }
                else
                {
                    // Returns no reply, but the session's sequence number and activity time have
                    // already been updated.
                    s_log.WarnFormat("Received an unknown message type '{0}'", msg.MessageType);
                    return null;
                }

                // The reply is numbered one above the request and wraps to 0. Example: a request
                // with 1999999999 gives 2000000000 >= overflow, so the reply uses 0.
                if (++session.LastSeqNr >= Defs.SeqNrOverflow)
                {
                    session.LastSeqNr = 0;
                }
                msg.SeqNr = session.LastSeqNr;
            }

            var lockDurationMs = (DateTime.Now - start).TotalMilliseconds;
            if (lockDurationMs > 500)
            {
                s_log.WarnFormat("Lock duration of {0} ms", lockDurationMs);
            }

            // The reply's type name is taken from the result's runtime type so the client can
            // deserialize it. MakeValid runs after MessageType, Message and Salt are all set,
            // counterpart to the IsValid check at entry.
            msg.MessageType = result.GetType().Name;
            msg.Message = Helper.WriteXml(result);
            msg.Salt = this.m_random.Next();
            InternalHelper.MakeValid(msg);

            s_log.DebugFormat("RESULT:\r\n{0}", msg);

            return msg;
        }

        /// <summary>
        /// Routes to Close and logs any exception instead of throwing, so disposal does not fail.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                s_log.DebugFormat("Exception: {0}", ex.ToString());
            }
        }

        public class ReadHostSystemKeyEventArgs : EventArgs
        {
            public string InstallationNumber { get; set; }
            public string SystemNumber { get; set; }

            public bool ServerDown { get; set; }

            public string SapLicenseServer { get; set; }
        }

        /// <summary>
        /// Runs in the WCF security layer before ProcessMsg. A non-matching credential logs the
        /// user name and throws AuthenticationException, which rejects the call.
        /// </summary>
        class MyUserNamePasswordValidator : UserNamePasswordValidator
        {
            public override void Validate(string userName, string password)
            {
                if (userName != "<service-user>" || password != "<service-password>")
                {
                    s_log.WarnFormat("U:{0}", userName);
                    throw new AuthenticationException();
                }
            }
        }
    }
}
