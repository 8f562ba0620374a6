/*
 * Runs the cycle count robot. It first opens an SboConnection to set the shared
 * SboHelper.SboUsername, then opens a direct database connection from the parsed connection
 * string. That connection goes to TordeniaCycleCountProvider, which does the work. The direct
 * connection sits in a using block, so it is disposed whether the provider finishes or fails.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Data.SqlClient;
using System.Reflection;


namespace Fensanix.Sbo.Logex.Tools.Robot {
    public class CycleCountRobot {
        /// <summary>
        /// The raw string opens the SboConnection, and the parsed object below builds the direct
        /// connection.
        /// </summary>
        private string                          m_connectionString;
        private SboConnectionString             m_connectionStringObject;

        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public CycleCountRobot(string connectionString) {
            m_connectionString = connectionString;
            m_connectionStringObject = SboConnectionString.ParseStringToObject(connectionString, true);
        }

        private TordeniaDbConnection GetOpenTordeniaDbConnection() {
            // The direct connection finds the user it writes as from the signed-in user, as the other robots set it.
            using (SboConnection sboConnection = new SboConnection(m_connectionString)) {
                sboConnection.Open();
                SboHelper.SboUsername = sboConnection.SboUserName;
            }

            // Built from the parsed object rather than the raw string, and opened before it is
            // returned for the caller to dispose.
            TordeniaDbConnectionDirect tordeniaDbConnectionDirect = TordeniaDbConnectionMgr.GetDirectConnection(m_connectionStringObject);
            tordeniaDbConnectionDirect.Open();
            return tordeniaDbConnectionDirect;
        }

        public void PerformCycleCountRobot() {
            try {
                using (TordeniaDbConnection tordeniaDbConnection = GetOpenTordeniaDbConnection()) {
                    TordeniaCycleCountProvider cycleCountProvider = new TordeniaCycleCountProvider(tordeniaDbConnection);

                    cycleCountProvider.PerformCycleCountRobot();
                }
            }
            catch (Exception exc) {
                s_log.Error("Error performing cycle count  robot", exc);
            }
        }
    }
}
