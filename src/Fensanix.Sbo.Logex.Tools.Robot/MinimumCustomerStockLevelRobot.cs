/*
 * Runs the customer minimum stock level robot. It first opens and closes an SboConnection to fill
 * SboHelper.SboUsername. It then opens a direct database connection from the parsed connection
 * string and passes it to TordeniaMinimumCustomerStockLevelProvider, which does the work. A using
 * block disposes that connection afterwards. Any exception along the way is logged and swallowed.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Data.SqlClient;
using System.Reflection;


namespace Fensanix.Sbo.Logex.Tools.Robot {
    public class MinimumCustomerStockLevelRobot {
        private string                          m_connectionString;
        private SboConnectionString             m_connectionStringObject;

        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public MinimumCustomerStockLevelRobot(string connectionString) {
            m_connectionString = connectionString;
            m_connectionStringObject = SboConnectionString.ParseStringToObject(connectionString, true);
        }

        /// <summary>
        /// Returns normally even when a step fails, and the error log entry is the only trace.
        /// </summary>
        public void PerformMinimumCustomerStockLevel() {
            try {
                using (TordeniaDbConnection tordeniaDbConnection = GetOpenTordeniaDbConnection()) {
                    TordeniaMinimumCustomerStockLevelProvider minimumCustomerStockLevelProvider = new TordeniaMinimumCustomerStockLevelProvider(tordeniaDbConnection);

                    minimumCustomerStockLevelProvider.PerformMinimumCustomerStockLevelRobot();
                }
            }
            catch (Exception exc) {
                s_log.Error("Error performing customer minimum stock robot", exc);
            }
        }

        /// <summary>
        /// Returns an opened connection that the caller must dispose.
        /// </summary>
        private SboConnection GetOpenSboConnection() {
            SboConnection sboConnection = new SboConnection(m_connectionString);
            sboConnection.Open();
            return sboConnection;
        }

        /// <summary>
        /// The SBO connection is opened and closed only to read the user name into
        /// SboHelper.SboUsername before the direct connection is created.
        /// </summary>
        private TordeniaDbConnection GetOpenTordeniaDbConnection() {
            using (SboConnection sboConnection = GetOpenSboConnection()) {
                SboHelper.SboUsername = sboConnection.SboUserName;
            }

            // The direct connection is built from the parsed object.
            TordeniaDbConnectionDirect tordeniaDbConnectionDirect = TordeniaDbConnectionMgr.GetDirectConnection(m_connectionStringObject);
            // The connection manager also receives the raw connection string, after the direct
            // connection is created and before it is opened.
            TordeniaDbConnectionMgr.GI.SetConnectionSource(m_connectionString);
            tordeniaDbConnectionDirect.Open();
            return tordeniaDbConnectionDirect;
        }
    }
}
