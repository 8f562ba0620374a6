using System;
using System.Collections;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using System.Transactions;
using SAPbobsCOM;
using System.Data.Common;

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Class to manage multiple connectionS to one SBO database
    /// </summary>
    internal class SboConnectionPool : IDisposable
    {
        /// <summary>
        /// The connection pool itself
        /// </summary>
        static private SboConnectionPool s_pool;

        // A collection containing collections of available connections and the used connection, with a unique connection string as key.
        private Hashtable m_connectionCollections;

        /// <summary>
        /// Default constructor
        /// </summary>
        private SboConnectionPool()
        {
            // Initialize the collections.
            m_connectionCollections = new Hashtable();

            // There is one pool per process. Each entry maps a connection-string object to its own
            // collection.
            s_log.Info("Create new SBO Connection pool.");
        }

        /// <summary>
        /// Get the singleton object
        /// </summary>
        static public SboConnectionPool GetInstance
        {
            get
            {
                // The lazy creation here takes no lock. Two threads arriving together could each
                // build a pool, and only the last one assigned is kept.
                if (s_pool == null)
                {
                    s_pool = new SboConnectionPool();
                }
                return s_pool;
            }
        }

        /// <summary>
        /// Get a new connection from the connection collection matching the specified connection string.
        /// </summary>
        /// <param name="cs">The connection string to which the connection should connect to.</param>
        /// <returns>A new SBO connection.</returns>
        public static SboConnection GetConnection(SboConnectionString cs)
        {
            return GetInstance.GetLocalConnection(cs);
        }

        public static void ReturnConnection(SboConnection conn, bool forceReturn)
        {
            GetInstance.ReturnLocalConnection(conn, forceReturn);
        }

        public static void ReturnConnection(SboConnection conn)
        {
            GetInstance.ReturnLocalConnection(conn, false);
        }

        /// <summary>
        /// Retrieve the collection of the stored connections.
        /// </summary>
        private SboConnectionCollection GetConnectionCollection(SboConnectionString cs)
        {
            // The collection is looked up by key through SboConnectionString equality and hash.
            // Equal settings share one collection.
            SboConnectionCollection wantedResultConnCollection = null;

            // Lock, otherwise another process could have already created it after 
            // the Contains checks and before the actual 'add'. (adding to a queue).
            lock (m_connectionCollections)
            {
                // Contains and Add are done under a single lock, so two callers can never create
                // duplicate collections for the same settings.
                if (m_connectionCollections.Contains(cs))
                {
                    wantedResultConnCollection = (SboConnectionCollection)m_connectionCollections[cs];
                }
                else
                {
                    // No connection present for the wanted database, so make a new one.
                    SboConnectionCollection newConnectionCollection = new SboConnectionCollection(cs, cs.MinPoolSize, cs.MaxPoolSize);

                    m_connectionCollections.Add(cs, newConnectionCollection);
                    wantedResultConnCollection = newConnectionCollection;
                }
            }
            return wantedResultConnCollection;
        }

        /// <summary>
        /// Retrieve a new connection from the singleton class SboConnectionPool. (without using the static member)
        /// </summary>
        public SboConnection GetLocalConnection(SboConnectionString cs)
        {
            s_log.Debug("Get a new connection from the pool.");

            s_log.Debug("Getting the connection collection for the ");
            SboConnectionCollection conCollection = GetConnectionCollection(cs);
            
            return conCollection.GetLocalConnection();
        }

        public void RenameTransactionIdentifierLocalConnection(SboConnectionString cs, string originalTransactionIdentifier, string newTransactionIdentifier)
        {
            s_log.DebugFormat("Trying to rename the transaction identifier from '{0}' to '{1}'", originalTransactionIdentifier, newTransactionIdentifier);
            SboConnectionCollection conCollection = GetConnectionCollection(cs);
            conCollection.RenameTransactionIdentifierLocalConnection(originalTransactionIdentifier, newTransactionIdentifier);
        }

        public void ReturnLocalConnection(SboConnection conn, bool forceReturn)
        {
            // The connection is returned to the collection chosen by its own connection-string
            // object. Because of this, Close must not clear that object until after
            // ReturnConnection has run.
            GetConnectionCollection(conn.ConnectionStringObject).ReturnLocalConnection(conn, forceReturn);
        }

        /// <summary>
        /// To release all allocated connections and the collection itself.
        /// </summary>
        /// <param name="disposing">Called because of explicit call or self destruct by the gc.</param>
        private void Dispose(bool disposing)
        {
            // Make this class Dispose save and thread save.
            // only dispose the connections if this is an explicit call.
            if (!this.m_disposed)
            {
                // Connections are closed only on an explicit Dispose. The finalizer just marks the
                // pool as disposed.
                if (disposing)
                {
                    Cleanup();
                }

                // Note disposing has been done.
                this.m_disposed = true;
            }
        }

        public void Cleanup()
        {
            lock (m_connectionCollections)
            {
                // Each collection disposes its free and used connections. The map is then emptied,
                // so later calls build fresh collections.
                foreach (object connCollObj in m_connectionCollections.Values)
                {
                    // Close the connection.
                    ((SboConnectionCollection)connCollObj).Dispose();
                }

                //release all connections
                m_connectionCollections.Clear();
            }
        }

        /// <summary>
        /// This class allow the usage of the using keyword to close the connection
        /// automatically.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // take this object of the list for the GC (GarbageCollector).
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destructor of the connection class.
        /// </summary>
        ~SboConnectionPool()
        {
            Dispose(false);
        }

        private bool m_disposed;

        /// <summary>
        /// Class' logger
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Constants for use with this class (SboConnectionPool)
        /// </summary>
        internal static class Definitions
        {
            /// <summary>
            /// The minimum number of connections in each connection collection
            /// </summary>
            public const int MINIMUM_POOL_SIZE = 2;
            /// <summary>
            /// The maximum number of connections in each connection collection
            /// </summary>
            public const int MAXIMUM_POOL_SIZE = 10;
        }
    }
}
