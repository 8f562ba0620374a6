/*
 * A device controller that passes session start and screen replies to a WCF duplex service through
 * a lazily created proxy. The proxy is built on first use inside a lock, with an InstanceContext
 * wrapping this controller so the service can call back into it. TryBeginSession opens the remote
 * session, stores any non-empty license server address, then runs the base session logic. On any
 * failure it discards the proxy so the next call builds a fresh one. ProcessMessage sends replies
 * through the same proxy and either raises an exception event or rethrows, and Dispose closes the
 * proxy before base disposal.
 */
using System;
using System.Reflection;
using System.ServiceModel;

using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Messages;

namespace Fensanix.Foundation.SlimScreen {
	public class DeviceControllerSlimScreenService : DeviceControllerBase {

	    #region Private fields

	    private InstanceContext m_instanceContext;
	    /// <summary>
	    /// Volatile so the unlocked null check in GetSlimScreenServiceProxy sees a proxy published
	    /// by another thread.
	    /// </summary>
	    volatile SlimScreenServiceProxy m_slimScreenServiceProxy;
	    private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	    private string m_licenseServerAddress;

	    #endregion

	    #region Public methods and properties

	    public override string LicenseServerAddress 	{
		    get	{
			    return m_licenseServerAddress;
		    }
	    }

	    public DeviceControllerSlimScreenService(string deviceType, string deviceInstanceId, IScreenContainer screenContainer)
		    : base(deviceType, deviceInstanceId, screenContainer) {}

		public override bool TryBeginSession() {
			try {
				s_log.Debug("TryBeginSession -- About to get service proxy");
				ISlimScreenService serviceProxy = GetSlimScreenServiceProxy();

				s_log.Debug("TryBeginSession -- About to begin session");
			    string licenseServerAddress;
				serviceProxy.BeginSession(DeviceType, DeviceInstanceId, out licenseServerAddress);
			    // A null or empty address keeps the previously stored value instead of clearing
			    // it.
			    if (!string.IsNullOrEmpty(licenseServerAddress)) {
			        m_licenseServerAddress = licenseServerAddress;
			    }

				s_log.Debug("TryBeginSession -- Done -- Executing TryBeginSession of base");
				return base.TryBeginSession();


			}
			catch (Exception ex) {
				//We need to cleanup our SlimScreenServiceProxy so that the next time user calls BeginSession to create a new Proxy
				CleanupSlimScreenServiceProxy();

				s_log.Warn("TryBeginSession -- Failed, exception: ", ex);
				return false;
			}
		}

		public override void ProcessMessage(Message message) {
			try {
				s_log.Debug("ProcessMessage -- Start");

				ISlimScreenService serviceProxy = GetSlimScreenServiceProxy();

				s_log.Debug("ProcessMessage -- About to call ISlimScreenService.ProcessScreenReply");
				serviceProxy.ProcessScreenReply(message);
	
				s_log.Debug("ProcessMessage -- Done");
			}
			catch (Exception ex) {
				s_log.Error("ProcessMessage -- Caught exception: ", ex);
				FensanixException pdfex = new FensanixException(FensanixErrors.FailedToProcessMessage(null), ex);
				// If OnExceptionInDeviceController returns true, the wrapped exception goes out as
				// the event and the method returns normally. Otherwise the original exception is
				// rethrown, not the wrapper.
				if (OnExceptionInDeviceController(pdfex)) {
					s_log.Error("ProcessMessage -- Exception fired as event -- Done");
				} else {
					s_log.Error("ProcessMessage -- No subscribers for the ExceptionInDeviceController event -- about to rethrow the exception");
					throw;
				}
			}
		}

		protected override void Dispose(bool disposing) {
			CleanupSlimScreenServiceProxy();
			base.Dispose(disposing);
		}

		#endregion

		#region Private methods

		private void CleanupSlimScreenServiceProxy() {
			s_log.Debug("CleanupSlimScreenServiceProxy -- Start");

			if (m_slimScreenServiceProxy != null) {
				// Only an opened proxy is closed; in any other state the reference is simply
				// dropped.
				if (m_slimScreenServiceProxy.State == CommunicationState.Opened) {
					m_slimScreenServiceProxy.Close();
				}
				m_slimScreenServiceProxy = null;
			}

			s_log.Debug("CleanupSlimScreenServiceProxy -- Done");
		}

		private ISlimScreenService GetSlimScreenServiceProxy() {
			s_log.Debug("GetSlimScreenServiceProxy -- Start");
			// Double-checked locking: the outer check skips the lock once a proxy exists, and the
			// inner check stops two threads from both creating one.
			if (m_slimScreenServiceProxy == null) {
				lock (this) {
					if (m_slimScreenServiceProxy == null) {
						s_log.Debug("GetSlimScreenServiceProxy -- Creating new Proxy");
						m_instanceContext = new InstanceContext(this); //We need this due to SlimScreenService callbacks
						m_slimScreenServiceProxy = new SlimScreenServiceProxy(m_instanceContext);

						s_log.Debug("GetSlimScreenServiceProxy -- Created new Proxy");
					}
				}
			}
			
			s_log.Debug("GetSlimScreenServiceProxy -- Done");
			return m_slimScreenServiceProxy;
		}

		#endregion

	}
}
