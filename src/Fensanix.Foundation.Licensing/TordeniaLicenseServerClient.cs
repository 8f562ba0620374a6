/*
 * Keeps a client's licenses active on a license server over a WCF net.tcp channel. A thread
 * started in the constructor wakes once per check period. For each license type given to Start, it
 * requests a license the client does not yet hold, or reports ongoing use of one it holds. The
 * results update a per-type licensed map and an error list that callers read through
 * ClientIsLicensed. Every server call goes through SendMessage, which wraps the payload with a
 * session id and a rolling sequence number. Stop reports release of held licenses, and Close or
 * Dispose also ends the thread.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Licensing.Contracts;
using Fensanix.Foundation.Licensing.Data;
using Fensanix.Foundation.Licensing.Messages;
using Fensanix.Foundation.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IdentityModel.Selectors;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using System.Threading;

namespace Fensanix.Foundation.Licensing
{
#pragma warning disable 1591

    public class TordeniaLicenseServerClient : IDisposable
    {
        static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private struct Defs
        {
            /// <summary>
            /// Sequence numbers wrap modulo this value, so they stay below two billion; a last
            /// number of 1999999999 is followed by 0.
            /// </summary>
            public const Int32 SeqNrOverflow = 2000000000;
            /// <summary>
            /// Milliseconds between license check rounds once a proxy exists.
            /// </summary>
            public const Int32 DefaultLicenseCheckPeriod = 20000;
            /// <summary>
            /// Start of the RetriesLeft countdown for exceptions: the first consecutive failure
            /// reports 2, the third 0, and a fourth reports -1 because nothing clamps it.
            /// </summary>
            public const Int32 AllowedCommErrors = 3;
            /// <summary>
            /// Applied as the binding's send timeout in CreateLicenseServerProxy.
            /// </summary>
            public readonly static TimeSpan SendTimeout = new TimeSpan(0, 0, 15);
        }

        /// <summary>
        /// Raised with null event args after a successful license request or usage report; the
        /// handlers run on the calling thread while the instance lock is held.
        /// </summary>
        public EventHandler OnLicenseReceived;
        public class LicenseFailedEventArgs: EventArgs
        {
            public String LicenseType { get; set; }
            /// <summary>
            /// Zero when the server returned an error; for exceptions, AllowedCommErrors minus the
            /// consecutive failure count.
            /// </summary>
            public Int32 RetriesLeft { get; set; }
        }
        public EventHandler<LicenseFailedEventArgs> OnLicenseFailed;
        /// <summary>
        /// Start stores the caller's list itself rather than a copy; Stop and the execution loop
        /// iterate it under the lock.
        /// </summary>
        private IList<String> m_licenseTypes = new List<String>();

        /// <summary>
        /// The setter rebuilds the proxy only when one already exists; before Start, the new
        /// address is used when Start creates the proxy.
        /// </summary>
        public String LicenseServerAddress
        {
            get
            {
                return m_licenseServerAddress;
            }
            set
            {
                m_licenseServerAddress = value;
                if (m_licenseServer != null)
                { // update 
                    CreateLicenseServerProxy();
                }
            }
        }
        public String LicenseServerUri => $"net.tcp://{m_licenseServerAddress}/TordeniaLicenseServer";
        /// <summary>
        /// Read only inside CreateLicenseServerProxy, so a change takes effect at the next Start,
        /// address change or proxy rebuild.
        /// </summary>
        public SecurityMode BindingSecurityMode { get; set; } = SecurityMode.TransportWithMessageCredential;
        private String m_licenseServerAddress;
        private TordeniaLicenseServerProxy m_licenseServer;
        private String m_assignedName;
        /// <summary>
        /// Guid.Empty until the first reply of a session, after which it follows the id the server
        /// returns.
        /// </summary>
        private Guid m_sessionId;
        /// <summary>
        /// Last sequence number sent or received; the next outgoing message uses this value plus
        /// one, modulo SeqNrOverflow.
        /// </summary>
        private Int32 m_lastSeqNr;
        private IDictionary<String, Boolean> m_clientIsLicensed;
        /// <summary>
        /// Pairs of error code and message parameters; for request failures the parameters end with
        /// the license type, which lets the per-type filters drop them once that type is licensed.
        /// </summary>
        private List<KeyValuePair<Int32, String[]>> m_lastErrors;
        /// <summary>
        /// Consecutive communication failures; SendMessage resets it to zero whenever a reply
        /// arrives.
        /// </summary>
        private Int32 m_commErrors;
        private Random m_random;
        private Thread m_executionThread;
        private ManualResetEvent m_terminateEvent;
        private Int32 m_licenseCheckPeriod;

        /// <summary>
        /// When the type is licensed, only errors whose parameters are null or do not name the type
        /// are returned; otherwise the whole list is returned. In both cases the caller receives a
        /// new list, not the internal one.
        /// </summary>
        public Boolean ClientIsLicensed(String licenseType, out List<KeyValuePair<Int32, String[]>> lastErrors)
        {
            lock (this)
            {
                if (ClientIsLicensed_Internal(licenseType))
                {
                    lastErrors = (from x in m_lastErrors where x.Value == null || !x.Value.Contains(licenseType) select x).ToList();
                    return true;
                }
                else
                {
                    lastErrors = new List<KeyValuePair<Int32, String[]>>(m_lastErrors);
                    return false;
                }
            }
        }
        /// <summary>
        /// A type with no entry counts as unlicensed.
        /// </summary>
        private Boolean ClientIsLicensed_Internal(String licenseType)
        {
            if (m_clientIsLicensed.ContainsKey(licenseType) && m_clientIsLicensed[licenseType])
            {
                return true;
            }
            return false;
        }
        private void SetClientIsLicensed_Internal(String licenseType, Boolean isLicensed)
        {
            if (m_clientIsLicensed.ContainsKey(licenseType))
            {
                m_clientIsLicensed[licenseType] = isLicensed;
            }
            else
            {
                m_clientIsLicensed.Add(licenseType, isLicensed);
            }
        }
        /// <summary>
        /// Holding the lock keeps this call from interleaving with the loop's messages and sequence
        /// numbers. Without a proxy, the failure inside SendMessage is caught in DoGetAllLicenses
        /// and comes back as a single "&lt;error&gt;" entry.
        /// </summary>
        public String[] GetAllLicenses()
        {
            lock (this)
            {
                return DoGetAllLicenses();
            }
        }

        /// <summary>
        /// The thread starts at once but only polls every second until Start or
        /// StartForGetAllLicenses creates a proxy.
        /// </summary>
        public TordeniaLicenseServerClient()
        {
            m_licenseServerAddress = "127.0.0.1:9997";
            m_licenseServer = null;
            m_clientIsLicensed = new TordeniaDictionary<String, Boolean>();
            m_lastErrors = new List<KeyValuePair<Int32, String[]>>();
            m_commErrors = 0;
            m_random = new Random();
            // Threads are foreground by default, so this thread keeps running until Close or
            // Dispose signals it.
            m_executionThread = new Thread(new ThreadStart(this.ExecutionThreadLoop));
            m_terminateEvent = new ManualResetEvent(false);
            m_licenseCheckPeriod = Defs.DefaultLicenseCheckPeriod;
            m_executionThread.Start();
        }
        /// <summary>
        /// Builds a binding with 50,000-byte message and string limits, a 60 s receive timeout, the
        /// 15 s send timeout, user-name message credentials and the Basic256 suite. It then points
        /// a new proxy at LicenseServerUri, with a DNS identity and a custom certificate check.
        /// </summary>
        private void CreateLicenseServerProxy()
        {
            NetTcpBinding clientBinding = new NetTcpBinding(SecurityMode.Message);
            clientBinding.ReaderQuotas.MaxStringContentLength = 50000;
            clientBinding.MaxBufferSize = 50000;
            clientBinding.MaxReceivedMessageSize = 50000;
            clientBinding.ReceiveTimeout = new TimeSpan(0, 0, 60);
            clientBinding.SendTimeout = Defs.SendTimeout;
            // Replaces the Message mode passed to the constructor with the configured mode.
            clientBinding.Security.Mode = BindingSecurityMode;
            clientBinding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            clientBinding.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Basic256;

            EndpointAddress address = new EndpointAddress(new Uri(LicenseServerUri), EndpointIdentity.CreateDnsIdentity("TordeniaLicenseServer"));
            m_licenseServer = new TordeniaLicenseServerProxy(clientBinding, address);
            m_licenseServer.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.Custom;
            m_licenseServer.ClientCredentials.ServiceCertificate.Authentication.CustomCertificateValidator = new MyX509CertificateValidator();
            m_licenseServer.ClientCredentials.UserName.UserName = "Fensanix";
            m_licenseServer.ClientCredentials.UserName.Password = "<license-server-password>";
        }
        /// <summary>
        /// Resets the session and the licensed map, picks a random nonzero starting sequence number
        /// and builds a fresh proxy; the execution loop starts requesting licenses on its next
        /// tick.
        /// </summary>
        public void Start(IList<String> licenseTypes, String assignedName)
        {
            lock (this)
            {
                m_licenseTypes = licenseTypes;
                m_assignedName = assignedName;
                m_sessionId = Guid.Empty;
                m_lastSeqNr = 0;
                // Random.Next(max) can return 0, so the loop draws again until the value is
                // nonzero.
                while (m_lastSeqNr == 0)
                {
                    m_lastSeqNr = m_random.Next(Defs.SeqNrOverflow);
                }
                m_clientIsLicensed = new TordeniaDictionary<String, Boolean>();
                CreateLicenseServerProxy();
            }
        }
        /// <summary>
        /// Builds only the proxy, without the lock, a session reset or license types, for callers
        /// that use GetAllLicenses, Login, Logout or GetWebApiTokens.
        /// </summary>
        public void StartForGetAllLicenses()
        {
            CreateLicenseServerProxy();
        }
        /// <summary>
        /// Releases each type currently held by reporting it as not in use. The proxy is closed
        /// only when it is opening or opened. The finally block clears the field even when a report
        /// or Close throws, or when the return inside the switch runs, which sends the loop back to
        /// idling.
        /// </summary>
        public void Stop()
        {
            lock (this)
            {
                if (m_licenseServer != null)
                {
                    try
                    {
                        foreach (var licenseType in m_licenseTypes)
                        {
                            if (ClientIsLicensed_Internal(licenseType))
                            {
                                DoReportUsage(licenseType, false);
                            }
                        }
                        // Created, Faulted and Closed channels are not closed here; the field is
                        // still cleared.
                        switch (m_licenseServer.State)
                        {
                            case CommunicationState.Opening:
                            case CommunicationState.Opened:
                                m_licenseServer.Close();
                                return;
                        }
                    }
                    finally
                    {
                        m_licenseServer = null;
                    }
                }
            }
        }
        /// <summary>
        /// Errors from Stop are logged rather than propagated so that the thread is still
        /// signalled. The thread then gets three seconds to exit before it is aborted.
        /// </summary>
        public void Close()
        {
            try
            {
                Stop();
            }
            catch (Exception e)
            {
                s_log.Error("Exception while calling Stop() from Close()", e);
            }
            m_terminateEvent.Set();
            if (!m_executionThread.Join(3000))
            {
                m_executionThread.Abort();
            }
        }

        /// <summary>
        /// Accepts a server certificate only when its subject is exactly the expected string; any
        /// other subject is logged and rejected by throwing.
        /// </summary>
        private class MyX509CertificateValidator : X509CertificateValidator
        {
            public override void Validate(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
            {
                if (certificate.Subject != "CN=TordeniaLicenseServer")
                {
                    s_log.WarnFormat("CS:{0}", certificate.Subject);
                    throw new System.Security.Authentication.AuthenticationException();
                }
            }
        }

        /// <summary>
        /// Opens the proxy lazily. A channel that is neither Opened nor Created is rebuilt first,
        /// because a WCF communication object cannot be reopened after closing or faulting. The
        /// method then sends one container and checks the reply's validity and sequence before
        /// deserializing it as R.
        /// </summary>
        private R SendMessage<R>(Object obj)
        {
            if (m_licenseServer.State != CommunicationState.Opened)
            {
                if (m_licenseServer.State != CommunicationState.Created)
                {
                    CreateLicenseServerProxy();
                }
                m_licenseServer.Open();
            }

            MessageContainer msgContainer = new MessageContainer();
            msgContainer.SessionId = m_sessionId;
            // For example, a last number of 41 sends 42.
            msgContainer.SeqNr = (m_lastSeqNr + 1) % Defs.SeqNrOverflow;
            msgContainer.MessageType = obj.GetType().Name;
            msgContainer.Message = Helper.WriteXml(obj);
            msgContainer.Salt = m_random.Next();
            // Applied after every field is set; the reply must pass InternalHelper.IsValid.
            InternalHelper.MakeValid(msgContainer);
            if (ConfigMgr.GI.DebugLicenseServerClientComm)
            {
                s_log.DebugFormat("TxMsg:\r\n{0}", msgContainer);
            }
            MessageContainer msgReply = m_licenseServer.ProcessMsg(msgContainer);
            if (ConfigMgr.GI.DebugLicenseServerClientComm)
            {
                s_log.DebugFormat("RxMsg:\r\n{0}", msgReply);
            }
            // The failure counter is cleared as soon as any reply arrives, before the reply is
            // validated.
            m_commErrors = 0;
            // Recording the sent number first means the expected reply number is the sent number
            // plus one.
            m_lastSeqNr = msgContainer.SeqNr;

            if (msgReply == null || !InternalHelper.IsValid(msgReply))
            {
                throw new FensanixException($"Received an invalid message '{msgReply}'");
            }

            // The first reply of a session adopts the server's session id, so the sequence check
            // that follows applies to it too.
            if (m_sessionId == Guid.Empty)
            {
                m_sessionId = msgReply.SessionId;
            }

            // Within the same session the reply must be exactly one past the request: after
            // sending 42, only 43 is accepted. A changed session id is adopted without the
            // sequence check.
            if (m_sessionId == msgReply.SessionId)
            {
                if (msgReply.SeqNr != ((m_lastSeqNr + 1) % Defs.SeqNrOverflow))
                {
                    throw new FensanixException($"Received an invalid message '{msgReply}'");
                }
            }
            else
            {
                m_sessionId = msgReply.SessionId;
            }

            // The next request continues from the reply's number, so after a reply of 43 the next
            // request uses 44.
            m_lastSeqNr = msgReply.SeqNr;
            return Helper.ReadXml<R>(msgReply.Message);
        }
        /// <summary>
        /// Suppresses only a repeat of the immediately preceding code: codes A, A, B, A are stored
        /// as A, B, A, and the repeat's parameters are discarded.
        /// </summary>
        private void AddToLastErrors(Int32 fensanixErrorCode, String[] errorMsgParams)
        {
            if (m_lastErrors.Count == 0 || m_lastErrors[m_lastErrors.Count - 1].Key != fensanixErrorCode)
            {
                m_lastErrors.Add(new KeyValuePair<Int32, String[]>(fensanixErrorCode, errorMsgParams));
            }
        }
        private void CallLicenseReceived()
        {
            if (OnLicenseReceived != null)
            {
                OnLicenseReceived(this, null);
            }
        }
        /// <summary>
        /// Nothing is built or raised when no handler is attached.
        /// </summary>
        private void CallLicenseFailed(String licenseType, Int32 retriesLeft)
        {
            if (OnLicenseFailed != null)
            {
                LicenseFailedEventArgs args = new LicenseFailedEventArgs();
                args.LicenseType = licenseType;
                args.RetriesLeft = retriesLeft;
                OnLicenseFailed(this, args);
            }
        }

        private void DoRequestLicense(String licenseType)
        {
            // Identifies the caller by domain, user, machine and process id.
            String clientName = $"{Environment.UserDomainName}\\{Environment.UserName}@{Environment.MachineName} PID {Process.GetCurrentProcess().Id}";
            // Sends the executing assembly's major and minor version, together with 2 as the
            // expected service version.
            RequestLicense requestLicense = new RequestLicense(licenseType, m_assignedName, clientName, Assembly.GetExecutingAssembly().GetName().Version.Major, Assembly.GetExecutingAssembly().GetName().Version.Minor, 2);

            try
            {
                RequestLicenseReply requestLicenseReply = SendMessage<RequestLicenseReply>(requestLicense);
                // A reply that reports success but carries a service version other than 2 is
                // turned into error 52008 with an explanatory parameter.
                if (requestLicenseReply.Error == 0 && requestLicenseReply.LicenseServiceVersion != 2)
                {
                    requestLicenseReply.Error = 52008;
                    requestLicenseReply.ErrorMsgParams = new String[] { "License service version does not match. Please install the license service of your current version." };
                }
                if (requestLicenseReply.Error != 0)
                {
                    List<String> errorMsgParams = new List<String>();
                    if (requestLicenseReply.ErrorMsgParams != null)
                    {
                        errorMsgParams.AddRange(requestLicenseReply.ErrorMsgParams);
                    }
                    // Appending the license type ties this error to the type so the success path
                    // can remove it later.
                    errorMsgParams.Add(licenseType);
                    SetClientIsLicensed_Internal(licenseType, false);
                    AddToLastErrors(requestLicenseReply.Error, errorMsgParams.ToArray());
                    s_log.InfoFormat("RequestLicense failed with error '{0}' for license type '{1}'", requestLicenseReply.Error, licenseType);
                    CallLicenseFailed(licenseType, 0);
                    return;
                }
            }
            catch (Exception ex)
            {
                SetClientIsLicensed_Internal(licenseType, false);
                AddToLastErrors(52007, new String[] { ex.Message });
                s_log.Warn("Exception executing RequestLicense", ex);
                // A communication exception marks the type unlicensed at once; only the
                // RetriesLeft value reflects the count of consecutive failures.
                CallLicenseFailed(licenseType, Defs.AllowedCommErrors - (++m_commErrors));
                return;
            }

            SetClientIsLicensed_Internal(licenseType, true);
            // Drops every error that names this type, while errors with null parameters stay.
            m_lastErrors = (from x in m_lastErrors where x.Value == null || !x.Value.Contains(licenseType) select x).ToList();
            if (OnLicenseReceived != null)
            {
                OnLicenseReceived(this, null);
            }
        }
        /// <summary>
        /// Follows the same pattern as DoRequestLicense. When inUse is false (the release sent by
        /// Stop), failures do not raise OnLicenseFailed. Server errors here are stored without the
        /// license type, so the per-type filters never remove them.
        /// </summary>
        private void DoReportUsage(String licenseType, Boolean inUse)
        {
            ReportUsage reportUsage = new ReportUsage(inUse);

            try
            {
                ReportUsageReply reportUsageReply = SendMessage<ReportUsageReply>(reportUsage);
                if (reportUsageReply.Error != 0)
                {
                    SetClientIsLicensed_Internal(licenseType, false);
                    AddToLastErrors(reportUsageReply.Error, reportUsageReply.ErrorMsgParams);
                    s_log.WarnFormat("ReportUsage failed with error '{0}'", reportUsageReply.Error);
                    if (inUse)
                    {
                        CallLicenseFailed(licenseType, 0);
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                SetClientIsLicensed_Internal(licenseType, false);
                AddToLastErrors(52007, new String[] { ex.Message });
                s_log.Warn("Exception executing ReportUsage", ex);
                if (inUse)
                {
                    CallLicenseFailed(licenseType, Defs.AllowedCommErrors - (++m_commErrors));
                }
                return;
            }

            // A successful report marks the type licensed again and raises OnLicenseReceived,
            // including after the release sent from Stop.
            SetClientIsLicensed_Internal(licenseType, true);
            m_lastErrors = (from x in m_lastErrors where x.Value == null || !x.Value.Contains(licenseType) select x).ToList();
            if (OnLicenseReceived != null)
            {
                OnLicenseReceived(this, null);
            }
        }

        /// <summary>
        /// Unlike the license calls, this runs without the lock and lets exceptions propagate. A
        /// server error is rethrown using its first message parameter as the message.
        /// </summary>
        public String Login(String username, String password)
        {
            var loginRequest = new Login(username, password);
            LoginReply loginReply = SendMessage<LoginReply>(loginRequest);
            if (loginReply.Error != 0)
            {
                throw new Exception(loginReply.ErrorMsgParams[0]);
            }
            return loginReply.Token;
        }
        /// <summary>
        /// Same pattern as Login: no lock, exceptions propagate, and a server error is rethrown
        /// using its first parameter as the message.
        /// </summary>
        public String Logout(String username, String password, String token)
        {
            var logoutRequest = new Logout(username, password, token);
            LogoutReply logoutReply = SendMessage<LogoutReply>(logoutRequest);
            if (logoutReply.Error != 0)
            {
                throw new Exception(logoutReply.ErrorMsgParams[0]);
            }
            return logoutReply.Token;
        }
        /// <summary>
        /// Same pattern as Login; on success it returns the reply's token array.
        /// </summary>
        public String[] GetWebApiTokens()
        {
            var getAllTokensRequest = new GetAllTokens();
            GetAllTokensReply getAllTokensReply = SendMessage<GetAllTokensReply>(getAllTokensRequest);
            if (getAllTokensReply.Error != 0)
            {
                throw new Exception(getAllTokensReply.ErrorMsgParams[0]);
            }
            return getAllTokensReply.AllTokens;
        }
        /// <summary>
        /// Reports failure as a single "&lt;error&gt;" entry instead of throwing, and records the
        /// error in the last-errors list.
        /// </summary>
        private String[] DoGetAllLicenses()
        {
            GetAllLicenses cmd = new GetAllLicenses();
            try
            {
                GetAllLicensesReply reply = SendMessage<GetAllLicensesReply>(cmd);
                if (reply.Error != 0)
                {
                    AddToLastErrors(reply.Error, reply.ErrorMsgParams);
                    s_log.WarnFormat("ReportUsage failed with error '{0}'", reply.Error);
                    return new String[] { "<error>" };

                }
                return reply.AllLicenses;
            }
            catch (Exception ex)
            {
                AddToLastErrors(52007, new String[] { ex.Message });
                s_log.Warn("Exception executing GetAllLicenses", ex);
                return new String[] { "<error>" };
            }
        }

        /// <summary>
        /// The first round runs immediately, because the initial target time is now. While waiting,
        /// the loop sleeps half the remaining time, at least 100 ms, so termination is noticed
        /// quickly: with 20,000 ms left it waits 10,000, then about 5,000, and so on until less
        /// than 50 ms remain.
        /// </summary>
        private void ExecutionThreadLoop()
        {
            Boolean terminate = false;
            DateTime checkLicenseTime = DateTime.Now;
            while (!terminate)
            {
                // check if we should terminate
                Double msecToSleep = (checkLicenseTime - DateTime.Now).TotalMilliseconds;
                while (msecToSleep >= 50)
                {
                    if (m_terminateEvent.WaitOne(Math.Max(100, (Int32)(msecToSleep / 2)), false))
                    {
                        terminate = true;
                        break;
                    }
                    msecToSleep = (checkLicenseTime - DateTime.Now).TotalMilliseconds;
                }
                if (!terminate)
                {
                    Int32 nextSleepPeriod;
                    lock (this)
                    {
                        // With no proxy, the loop checks again after one second.
                        if (m_licenseServer == null)
                        {
                            nextSleepPeriod = 1000;
                        }
                        else
                        {
                            nextSleepPeriod = m_licenseCheckPeriod;
                            try
                            {
                                // Each type is handled in turn; DoRequestLicense and DoReportUsage
                                // catch their own exceptions, and this catch covers whatever
                                // escapes them.
                                foreach (var licenseType in m_licenseTypes)
                                {
                                    if (!ClientIsLicensed_Internal(licenseType))
                                    {
                                        DoRequestLicense(licenseType);
                                    }
                                    else
                                    {
                                        DoReportUsage(licenseType, true);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                s_log.DebugFormat("Exception: {0}", ex.ToString());
                            }
                        }
                    }
                    // The next target advances from the previous target rather than from now,
                    // which keeps a fixed cadence. If a round overran, the target is reset to now,
                    // so only one round runs at once instead of a burst of catch-up rounds.
                    checkLicenseTime = checkLicenseTime.AddMilliseconds(nextSleepPeriod);
                    if (checkLicenseTime < DateTime.Now)
                    {
                        checkLicenseTime = DateTime.Now;
                    }
                }
            }
        }
        #region IDisposable Members

        /// <summary>
        /// Exceptions from Close are logged at debug level and not rethrown.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                s_log.DebugFormat("Exception: {0}", ex.ToString());
            }
        }

        #endregion
    }
#pragma warning restore 1591
}
