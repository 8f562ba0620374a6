using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Messages;
using System;
using System.Reflection;
using System.ServiceModel;

namespace Fensanix.Foundation.SlimScreen
{
    /// <summary>
    /// One instance serves every client and Reentrant lets a call be re-entered while it waits on a
    /// callback, so m_sessions is shared across all sessions and must tolerate interleaved calls.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Reentrant)]
    public class SessionManagerWCF : ISlimScreenService, ISessionManager, IDisposable
    {
        #region Fields

        /// <summary>
        /// Reference to the provider of <see cref="ISessionDriver"/> instances.
        /// </summary>
        private ISessionDriverProvider m_sessionDriverProvider;

        /// <summary>
        /// The sessions that are currently active, keyed by their ID.
        /// </summary>
        private TordeniaDictionary<string, Session> m_sessions = new TordeniaDictionary<string, Session>();

        /// <summary>
        /// The class that handles the hosting of the application (WCF ServiceHost)
        /// </summary>
        private ServiceHost m_serviceHost;

        /// <summary>
        /// Logger for this class.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Fields

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="SessionManagerWCF"/> class.
        /// </summary>
        /// <param name="sessionDriverProvider">
        /// The instance of <see cref="ISessionDriverProvider"/>
        /// that will be responsible for providing instances of <see cref="ISessionDriver"/>.
        /// </param>
        public SessionManagerWCF(ISessionDriverProvider sessionDriverProvider)
        {
            Validate.IsNotNull(sessionDriverProvider, nameof(sessionDriverProvider));

            s_log.Debug(".ctor -- Start");

            m_sessionDriverProvider = sessionDriverProvider;

            s_log.Debug(".ctor -- Done");
        }

        #endregion Constructor(s)

        #region Public methods

        /// <summary>
        /// Does nothing with the data; a completed call is enough for the client to see the channel
        /// is alive.
        /// </summary>
        public void Ping(byte[] data)
        {

        }

        /// <summary>
        /// Begins a new session with the client device.
        /// </summary>
        /// <param name="deviceType">The device type.</param>
        /// <param name="deviceInstanceId">The device instance id.</param>
        /// <param name="licenseServerAddress">Returns the address of the license server.</param>
        /// <exception cref="TordeniaValidationException">Thrown if the device is not valid.</exception>
        /// <exception cref="ImpooException">Thrown when an error occurs.</exception>
        public void BeginSession(string deviceType, string deviceInstanceId, out string licenseServerAddress)
        {
            // Check input parameters
            Validate.IsNotNullOrEmpty(deviceType, nameof(deviceType));
            Validate.IsNotNullOrEmpty(deviceInstanceId, nameof(deviceInstanceId));

            // An out parameter must be assigned before any exit, including the validation throws
            // below.
            licenseServerAddress = null;

            s_log.DebugFormat("BeginSession -- Start -- About to start a new session.   deviceType='{0}'; deviceInstanceId='{1}",
                                deviceType,
                                deviceInstanceId);

            // Get reference to the device object
            var device = OperationContext.Current.GetCallbackChannel<ISlimScreenDevice>();
            // The callback channel comes from the current WCF call, so this method only works
            // inside a service operation on a duplex contract.
            Validate.IsNotNull(device, nameof(device));

            // The WCF session ID is the key in m_sessions; later calls on the same channel find
            // their session through it.
            var sessionId = GetCurrentSessionId();
            Validate.IsNotNullOrEmpty(sessionId, nameof(sessionId));

            // Get related session driver
            var driver = m_sessionDriverProvider.GetDriver(deviceType, deviceInstanceId);
            Validate.IsNotNull(driver, nameof(driver));

            var session = new Session(sessionId, deviceType, deviceInstanceId, device, driver, null);

            // Subscribe before Start so a session that stops at once still gets removed from
            // m_sessions.
            session.Stopped += session_Stopped;

            // Add throws on a duplicate key, which keeps one session per channel; the session is
            // stored before Start so replies arriving during start-up can find it.
            m_sessions.Add(sessionId, session);

            session.Start();

            s_log.DebugFormat("BeginSession -- Done -- Session started, session ID = {0} -- Currently {1} open sessions",
                                sessionId,
                                m_sessions.Count);

            s_log.InfoFormat("New session started, session ID = {0} -- Currently {1} open sessions",
                                sessionId,
                                m_sessions.Count);

            // Reached only after the session is added and started, so the session stays in
            // m_sessions even though the caller receives a fault.
            throw new Exception("Retrieving LicenseServerAddress from database not yet implemented");
        }
        /// <summary>
        /// Processes messages that are sent by the screen
        /// </summary>
        /// <param name="message">The received message to process.</param>
        /// <exception cref="TordeniaValidationException">Thrown if message is not valid or if receiver is unknown.</exception>
        /// <exception cref="CommunicationException">Thrown if unable to connect to the receiver of the message.</exception>
        /// <exception cref="ImpooException">Thrown when an error occurs.</exception>
        public void ProcessScreenReply(Message message)
        {
            s_log.DebugFormat("ProcessScreenReply -- Start -- Message: {0}", message);

            // Returns null when this channel never began a session or it has already stopped, and
            // the validation then rejects the reply.
            var session = GetCurrentSession();
            Validate.IsNotNull(session, nameof(session));

            session.ProcessScreenReply(message);

            s_log.Debug("ProcessScreenReply -- Done");
        }

        /// <summary>
        /// End the current session.
        /// </summary>
        public void EndSession()
        {
            s_log.Debug("EndSession -- Start");

            var session = GetCurrentSession();
            Validate.IsNotNull(session, nameof(session));

            // Stop dispatching for this session
            session.Stop();

            s_log.Debug("EndSession -- Done");

            s_log.InfoFormat("Session stopped, session ID = {0} -- Currently {1} open sessions",
                                session.Id,
                                m_sessions.Count);
        }

        #endregion Public methods

        #region Private methods
        /// <summary>
        /// Gets active session instance for the current WCF call.
        /// </summary>
        /// <returns>The session object for the current WCF call.</returns>
        private Session GetCurrentSession()
        {
            var id = GetCurrentSessionId();

            Session session = null;
            // TryGetValue leaves session null for an unknown ID instead of throwing.
            m_sessions.TryGetValue(id, out session);

            return session;
        }

        /// <summary>
        /// Removes the specified session.
        /// </summary>
        /// <param name="session">The session to remove.</param>
        private void RemoveSession(Session session)
        {
            /// Remove the specified session
            m_sessions.Remove(session.Id);

            /// Unsubscribe from events
            session.Stopped -= session_Stopped;
        }

        /// <summary>
        /// Depends on OperationContext.Current, which is set only on a WCF call thread; the
        /// session-required contract makes SessionId non-null on calls that came through it.
        /// </summary>
        private static string GetCurrentSessionId()
        {
            var sessionId = OperationContext.Current.SessionId;

            s_log.DebugFormat("GetCurrentSessionId -- SessionId = {0}", sessionId);

            return sessionId;
        }


        #endregion Private methods

        #region Event handlers

        /// <summary>
        /// Handles the session stopped event (e.g. parent script closed)
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void session_Stopped(object sender, EventArgs e)
        {
            /// Get sender as a session
            var session = sender as Session;
            // Only Session senders are tracked; anything else is ignored.
            if (session == null)
            {
                /// Unable to who has stopped us
                s_log.Debug("session_Stopped -- Sender is not a session -- Nothing to do");
                return;
            }

            s_log.DebugFormat("session_Stopped -- Start -- SessionId = {0}", session.Id);

            /// Remove current session
            RemoveSession(session);

            s_log.Debug("session_Stopped -- Done");
        }
        #endregion Event handlers

        #region ISessionManager Members

        /// <summary>
        /// The device comes from the WCF callback channel, so this overload is not supported by
        /// this class.
        /// </summary>
        public void BeginSession(string deviceType, string deviceInstanceId, out string licenseServerAddress, ISlimScreenDevice device)
        {
            throw new NotImplementedException("Use the BeginSession function with 2 parameters.");
        }

        #endregion ISessionManager Members

        #region Service host part
        public void Start()
        {
            s_log.Debug("Start -- About to instantiate ServiceHost for SessionManager");

            // Passing this instance to ServiceHost requires the Single instance mode declared on
            // the class.
            m_serviceHost = new ServiceHost(this);

            s_log.Debug("Start -- ServiceHost instantiated -- About to open ServiceHost");

            m_serviceHost.Open();

            s_log.Debug("Start -- ServiceHost opened");
        }

        #endregion

        #region IDisposable implementation
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        ~SessionManagerWCF()
        {
            Dispose(false);
        }
        /// <summary>
        /// The host is closed only on explicit Dispose; the finalizer path does not touch managed
        /// objects.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_serviceHost != null)
                {
                    m_serviceHost.Close();
                    m_serviceHost = null;
                }
            }
        }
        #endregion
    }
}
