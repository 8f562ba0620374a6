/*
 * Runs a device session in-process over a direct database connection. The constructor builds the
 * provider service from the connection string and hooks the connection manager's request for
 * direct-connection strings. TryBeginSession checks the schema version and the required stored
 * procedure, reads the license server address, builds the device's root workflow and starts a
 * Session wired to this controller. ProcessMessage forwards server replies to that session and
 * EndSession stops it, so both depend on TryBeginSession having created it. Start failures are
 * reported through progress events and a false return instead of being thrown.
 */
using System;
using System.ComponentModel;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Messages;
using Fensanix.Foundation.SlimScreen;
using Fensanix.Foundation.Wwf.Sbo.LocalServices;
using Fensanix.Foundation.Workflows;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Wwf
{
	public class DeviceControllerFatClient : DeviceControllerBase
	{
		#region [ ----- Class members ----- ]

        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private string m_deviceType;
        private string m_deviceInstanceId;
        private string m_sboConnectionString;
        /// <summary>
        /// Null until TryBeginSession runs, then 'localhost' unless the company info supplies a
        /// non-empty address.
        /// </summary>
        private string m_licenseServerAddress;

        /// <summary>
        /// Created once in the constructor; handed out by GetDbConnectionProvider and published to
        /// the root workflow as a scope parameter.
        /// </summary>
        private SboProviderService m_sboService;
        /// <summary>
        /// Assigned only by TryBeginSession, so ProcessMessage must not be called before a session
        /// has begun; EndSession checks it for null.
        /// </summary>
        private Session m_session;
        private WorkflowInstanceFactory m_workflowFactory;

		#endregion
		#region [ ----- Properties ----- ]

        public override string LicenseServerAddress
        {
            get
            {
                return m_licenseServerAddress;
            }
        }

		#endregion
		#region [ ----- Class methods ----- ]

        /// <summary>
        /// Determine the device controller to be used.
        /// </summary>
        public DeviceControllerFatClient(string deviceType, string deviceInstanceId, string connectionString, WorkflowInstanceFactory workflowFactory)
            : base(deviceType, deviceInstanceId, null)
        {
            m_deviceType = deviceType;
            m_deviceInstanceId = deviceInstanceId;
            m_sboConnectionString = connectionString;
            m_workflowFactory = workflowFactory;

            s_log.Debug("ctr -- About to initialize SboProviderService");
            m_sboService = new SboProviderService(m_sboConnectionString);

            // Each constructed controller adds its own handler to the shared connection manager,
            // which then asks it for the direct-connection string.
            TordeniaDbConnectionMgr.GI.OnGetSboConnectionStringForDirectConnection += new TordeniaDbConnectionMgr.GetSboConnectionStringForDirectConnectionDelegate(TordeniaDbConnectionMgr_OnGetSboConnectionStringForDirectConnection);
        }

        void TordeniaDbConnectionMgr_OnGetSboConnectionStringForDirectConnection(SboConnection sboConn, ref SboConnectionString connStr)
        {
            // Replaces the caller's ref value with a new object parsed from the connection's own
            // string form, so the result is built from sboConn rather than from the incoming
            // value.
            connStr = SboConnectionString.ParseStringToObject(sboConn.ConnectionStringObject.ToString(true, false), false);
        }

        public ITordeniaDbConnectionProvider GetDbConnectionProvider()
        {
            return m_sboService;
        }


        /// <summary>
        /// Called when a message from the server was received.
        /// </summary>
        /// <param name="message"></param>
        public override void ProcessMessage(Message message)
        {
            m_session.ProcessScreenReply(message);
        }

        /// <summary>
        /// To be called by the server; return true if the physical device accepts the new session.
        /// </summary>
        public override bool TryBeginSession()
        {
            try
            {
                s_log.Debug("TryBeginSession -- Start");

                s_log.Debug("TryBeginSession -- Checking if the Fensanix stored procedure is installed and the database is up to date.");
                // The source must be set before GetOpenDirectConnection; the checks below share
                // this connection, and the using block closes it before the workflow is built.
                TordeniaDbConnectionMgr.GI.SetConnectionSource(m_sboConnectionString);
                using (var conn = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection())
                {
                    var updaterProvider = new TordeniaDbVersionUpdaterProvider(conn);

                    OnBeginSessionProgressChanged(new ProgressChangedEventArgs(0, "Checking server state..."));

                    //check if the database is up to date
                    TordeniaDbVersion tordeniaVersion = null;
                    try
                    {
                        s_log.Debug("TryBeginSession -- Checking if the database is up to date.");
                        int dbLatestVersion, branchLatestVersion;
                        // On a mismatch the direction picks the error: a database behind
                        // (DbVersion 4 against latest 5) needs upgrading, one ahead (6 against 5)
                        // means the software is older. The first test uses OR, so a mixed case
                        // with the database behind and the branch ahead takes the first error; if
                        // neither comparison holds, nothing is thrown.
                        if (!TordeniaDbVersionUpdaterProvider.HasLatestVersion(out tordeniaVersion, out dbLatestVersion, out branchLatestVersion, conn))
                        {
                            if ((tordeniaVersion.DbVersion < dbLatestVersion) || (tordeniaVersion.BranchVersion < branchLatestVersion))
                            {
                                throw new Fensanix.Foundation.FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.DbVersionIncorrect(s_log));
                            }
                            else if ((tordeniaVersion.DbVersion > dbLatestVersion) || (tordeniaVersion.BranchVersion > branchLatestVersion))
                            {
                                throw new Fensanix.Foundation.FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.SoftwareVersionIncorrect(s_log));
                            }
                        }
                    }
                    finally
                    {
                        // tordeniaVersion is released whether the check passed or threw.
                        if (tordeniaVersion != null)
                        {
                            tordeniaVersion.Dispose();
                            tordeniaVersion = null;
                        }
                    }
                    s_log.Debug("TryBeginSession -- Done checking if the database is up to date -- Checking if the Fensanix stored procedure is installed");

                    //check if the stored procedure is installed
                    if (!TordeniaDbVersionUpdaterProvider.IsStoredProcedureOfFensanixInstalled(conn))
                    {
                        throw new Fensanix.Foundation.FensanixException(Fensanix.Sbo.Logex.Data.FensanixErrors.FensanixStoredProcedureIsNotInstalled(s_log));
                    }
                    s_log.Debug("TryBeginSession -- Done checking if the Fensanix stored procedure is installed.");

                    // Kept as the default when the company info cannot be read or has an empty
                    // address; lookup errors are only logged, so they never stop the session.
                    m_licenseServerAddress = "localhost";
                    // try to get licenseServerAddress from TordeniaOseCompanyInfo
                    try
                    {
                        TordeniaOseCompanyInfo info = new TordeniaOseCompanyProvider(conn).GetCompanyInfo();
                        if (!string.IsNullOrEmpty(info.SboLicenseServerAddress))
                        {
                            m_licenseServerAddress = info.SboLicenseServerAddress;
                        }
                    }
                    catch (Exception ex)
                    {
                        s_log.Warn("Exception trying to get SboLicenseServerAddress from TordeniaOseCompanyInfo", ex);
                    }
                }

                OnBeginSessionProgressChanged(new ProgressChangedEventArgs(50, "Starting session..."));

                //Prepare the root WorkflowInstance
                WorkflowInstanceBase rootWorkflowInstance = m_workflowFactory.CreateForDevice(m_deviceInstanceId);
                rootWorkflowInstance.DeclareAndSetScopeParameter("<WwfService>ISboService", m_sboService);

                //Create the session
                m_session = new Session("FatClient", m_deviceType, m_deviceInstanceId, this, null, rootWorkflowInstance);

                //Start the session
                m_session.Start();

                s_log.Debug("TryBeginSession -- Done -- Executing TryBeginSession of base");

                // The session is already running when the base result is returned, and it stays
                // running even if the base returns false.
                return base.TryBeginSession();
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                OnBeginSessionProgressChanged(new ProgressChangedEventArgs(0, e.InnerException.ToString()));
                s_log.Warn("TryBeginSession -- Failed, exception: ", e.InnerException);
                return false;
            }
            catch (Exception e)
            {
                OnBeginSessionProgressChanged(new ProgressChangedEventArgs(0, e.ToString()));
                s_log.Warn("TryBeginSession -- Failed, exception: ", e);
                return false;
            }
        }

        /// <summary>
        /// To be called by the server; ends the session on the device.
        /// </summary>
        public override void EndSession()
        {
            // Base cleanup runs first; when no session was ever created, only that part runs.
            base.EndSession();
            if (m_session != null)
            {
                m_session.Stop();
            }
        }

        #endregion
    }
}
