/*
 * Runs the pick list robot: the constructor keeps the connection string both as text and parsed,
 * and PerformPickListRobot opens a direct database connection, runs startup tasks and then the
 * pick list job on it. Before that connection opens, a short SBO connection is opened and closed
 * just to copy its user name into SboHelper, and the connection source is registered. Any
 * exception is logged and swallowed.
 */
using System;
using System.Data.SqlClient;
using System.Reflection;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.CommandLine;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Tools.Robot
{
    public class PickListRobot
    {
        private string m_connectionString;
        /// <summary>
        /// Used only to get the direct connection; the raw string opens the SBO connection and
        /// registers the connection source.
        /// </summary>
        private SboConnectionString m_connectionStringObject;

        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        public PickListRobot(string connectionString) {
            m_connectionString = connectionString;
            m_connectionStringObject = SboConnectionString.ParseStringToObject(connectionString, true);
        }

        private SboConnection GetOpenSboConnection() {
            SboConnection sboConnection = new SboConnection(m_connectionString);
            sboConnection.Open();
            return sboConnection;
        }
        /// <summary>
        /// Sets SboHelper.SboUsername from a short-lived SBO connection, registers the
        /// connection source, then opens the direct connection, which the caller disposes.
        /// </summary>
        private TordeniaDbConnection GetOpenTordeniaDbConnection() {
            using (SboConnection sboConnection = GetOpenSboConnection()) {
                SboHelper.SboUsername = sboConnection.SboUserName;
            }

            TordeniaDbConnectionDirect tordeniaDbConnectionDirect = TordeniaDbConnectionMgr.GetDirectConnection(m_connectionStringObject);
            TordeniaDbConnectionMgr.GI.SetConnectionSource(m_connectionString);
            tordeniaDbConnectionDirect.Open();
            return tordeniaDbConnectionDirect;
        }

        /// <summary>
        /// Both codes may be null, since Main passes empty command-line values as null.
        /// </summary>
        public void PerformPickListRobot(string tordeniaWarehouseCode, string cardCode) {
            try {
                // Both providers share this one connection, which is disposed after the job or as
                // soon as either step throws.
                using (TordeniaDbConnection tordeniaDbConnection = GetOpenTordeniaDbConnection()) {
                    TordeniaStartUpProvider startUpProvider = new TordeniaStartUpProvider(tordeniaDbConnection);
                    TordeniaPickListProvider pickListProvider = new TordeniaPickListProvider(tordeniaDbConnection);

                    // Startup tasks run on the same connection before the pick list job.
                    startUpProvider.PerformStartupTasks();
                    pickListProvider.PerformPickListRobot(tordeniaWarehouseCode, cardCode);
                }
            }
            catch (Exception exc) {
                // Main ends normally even after a failure, and if startup tasks throw, the pick
                // list job never runs.
                s_log.Error("Error performing pick list robot", exc);
            }
        }
    }
}
