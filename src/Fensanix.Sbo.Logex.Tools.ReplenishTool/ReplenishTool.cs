/*
 * Creates replenishment move orders over a database connection built from one connection string.
 * Opening the connection is a two-step sequence: first a short-lived SBO connection, only to read
 * its user name into SboHelper.SboUsername, then a direct Tordenia connection. That direct
 * connection is passed to TordeniaMoveOrderProvider. Failures during the order run are logged, not
 * rethrown.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System.Data.Common;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Sbo.Logex.Tools.ReplenishTool
{
    public class ReplenishTool
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Both forms are kept. The raw string opens the SboConnection, and the parsed object opens
        /// the direct connection.
        /// </summary>
        private string m_connectionString;
        private SboConnectionString m_connectionStringObject;

        public ReplenishTool(string connectionString)
        {
            m_connectionString = connectionString;
            // Parsing happens here, outside the try in CreateReplenismentOrders, so a parse
            // exception reaches the caller.
            m_connectionStringObject = SboConnectionString.ParseStringToObject(connectionString, true);
        }

        private SboConnection GetOpenSboConnection(string connectionString)
        {
            SboConnection connection = new SboConnection(connectionString);
            connection.Open();

            return connection;
        }

        private TordeniaDbConnection GetOpenTordeniaDbConnection()
        {
            SboConnection sboConnection;
            // This connection is opened only to copy the user name. It is disposed before the
            // direct connection is opened, so the two never stay open together.
            using (sboConnection = GetOpenSboConnection(m_connectionString))
            {
                SboHelper.SboUsername = sboConnection.SboUserName;
            }

            TordeniaDbConnectionDirect tordeniaConnection = TordeniaDbConnectionMgr.GetDirectConnection(m_connectionStringObject);
            tordeniaConnection.Open();

            // The caller owns the returned open connection and must dispose it.
            return tordeniaConnection;
        }

        public void CreateReplenismentOrders()
        {
            // Failures from opening either connection or from creating orders all land in this
            // catch. They are logged, and the method returns normally.
            try
            {
                using (TordeniaDbConnection tordeniaDbConnection = GetOpenTordeniaDbConnection())
                {
                    TordeniaMoveOrderProvider orderProvider = new TordeniaMoveOrderProvider(tordeniaDbConnection);
                    orderProvider.CreateReplenishOrders();
                }
            }
            catch (Exception ex)
            {
                s_log.Error("Error creating replenishment orders", ex);
            }
        }
    }
}
