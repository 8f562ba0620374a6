namespace Fensanix.Foundation.Data.Sbo
{
    using System;
    using System.Reflection;
    using Fensanix.Foundation.Diagnostics;

    /// <summary>
    /// Class SboConnectionPool.
    /// </summary>
    internal class SboConnectionPool : IDisposable
    {
        /// <summary>
        /// The log
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constants

        /// <summary>
        /// Class Definitions.
        /// </summary>
        internal static class Definitions
        {
            /// <summary>
            /// The minimum pool size
            /// </summary>
            public const int MINIMUM_POOL_SIZE = 2;

            /// <summary>
            /// The maximum pool size
            /// </summary>
            public const int MAXIMUM_POOL_SIZE = 10;
        }

        #endregion

        /// <summary>
        /// The SBO connection pool instance.
        /// </summary>
        private static SboConnectionPool s_pool;

        /// <summary>
        /// The connection collections.
        /// The key is the Connection string and the value is a queue to the SBO connections.
        /// </summary>
        private System.Collections.Hashtable m_connectionCollections;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SboConnectionPool"/> class.
        /// </summary>
        private SboConnectionPool()
        {
            // Keys are SboConnectionString objects, so lookup relies on that type's Equals and
            // GetHashCode. Equal connection strings share one collection and so one set of
            // sessions.
            m_connectionCollections = new System.Collections.Hashtable();

            s_log.Info("Create new SBO Connection pool.");
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static SboConnectionPool GetInstance
        {
            get
            {
                // Created lazily on first use.
                if (s_pool == null)
                {
                    s_pool = new SboConnectionPool();
                }

                return s_pool;
            }
        }
        #endregion

        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <param name="cs">The connection string.</param>
        /// <returns>A new SboConnection object.</returns>
        public static SboConnection GetConnection(SboConnectionString cs)
        {
            // Sessions are grouped per connection string. Within a group, the ambient transaction
            // decides which session is handed out.
            return GetInstance.GetLocalConnection(cs);
        }

        /// <summary>
        /// Returns the connection.
        /// </summary>
        /// <param name="conn">The connection.</param>
        public static void ReturnConnection(SboConnection conn, bool forceReturn)
        {
            GetInstance.ReturnLocalConnection(conn, forceReturn);
        }

        /// <summary>
        /// Returns the connection.
        /// </summary>
        /// <param name="conn">The connection.</param>
        public static void ReturnConnection(SboConnection conn)
        {
            // Without force, a session stays in the used list while a transaction is ambient.
            GetInstance.ReturnLocalConnection(conn, false);
        }

        #region Private methods

        /// <summary>
        /// Gets the connection collection for the des info.
        /// If the connection collection does not exist then it creates the collection for the connection string.
        /// </summary>
        /// <param name="cs">The connection string.</param>
        /// <returns>A new instance of the connection collection.</returns>
        private SboConnectionCollection GetConnectionCollection(SboConnectionString cs)
        {
            SboConnectionCollection connectionCollection;
            // The lock makes check-and-add one step, so concurrent first requests for the same
            // connection string end up with a single collection.
            lock (this.m_connectionCollections)
            {
                // check if we need to create new connection for updation
                if (this.m_connectionCollections.Contains(cs))
                {
                    connectionCollection = (SboConnectionCollection)this.m_connectionCollections[cs];
                }
                else
                {
                    // Create new SBO connection collection for the connection string
                    var newConnectionCollection = new SboConnectionCollection(cs, cs.MinPoolSize, cs.MaxPoolSize);

                    // Pool limits come from the connection string and apply to this collection
                    // only.
                    this.m_connectionCollections.Add(cs, newConnectionCollection);

                    connectionCollection = newConnectionCollection;
                }
            }

            return connectionCollection;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets a SBO connection from the connection pool.
        /// </summary>
        /// <param name="cs">The connection string.</param>
        /// <returns>A new SBO connection.</returns>
        public SboConnection GetLocalConnection(SboConnectionString cs)
        {
            s_log.Debug("Get a new connection from the pool.");

            s_log.Debug("Getting the connection collection for the ");
            return this.GetConnectionCollection(cs).GetLocalConnection();
        }

        /// <summary>
        /// Renames the transaction identifier for the local connection.
        /// </summary>
        /// <param name="cs">The connection string</param>
        /// <param name="originalTransactionIdentifier">The original transaction identifier.</param>
        /// <param name="newTransactionIdentifier">The new transaction identifier.</param>
        public void RenameTransactionIdentifierLocalConnection(SboConnectionString cs, string originalTransactionIdentifier, string newTransactionIdentifier)
        {
            s_log.DebugFormat("Trying to rename the transaction identifier from '{0}' to '{1}'", originalTransactionIdentifier, newTransactionIdentifier);

            this.GetConnectionCollection(cs).RenameTransactionIdentifierLocalConnection(originalTransactionIdentifier, newTransactionIdentifier);
        }

        /// <summary>
        /// Returns the local connection.
        /// </summary>
        /// <param name="conn">The connection.</param>
        /// <param name="forceReturn"> True if the connection should be returned even if there is a currecnt transacion in progress. Used when closing the connection.</param>
        public void ReturnLocalConnection(SboConnection conn, bool forceReturn)
        {
            // The collection is looked up by the connection's own string object, so that object
            // must still be set when returning. SboConnection.Close clears it only after this
            // call.
            this.GetConnectionCollection(conn.ConnectionStringObject).ReturnLocalConnection(conn, forceReturn);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        private void Dispose(bool disposing)
        {
            // Only the disposing path touches the collections, because from the finalizer other
            // managed objects may already have been finalized.
            if (!this.m_disposed)
            {
                if (disposing)
                {
                    // get rid of managed resources
                    this.Cleanup();
                }
            }

            this.m_disposed = true;
        }

        /// <summary>
        /// Cleanups the connection pool.
        /// </summary>
        public void Cleanup()
        {
            // Disposes every collection, which closes their free and used connections. The table
            // is then emptied, so later requests build fresh collections.
            lock (this.m_connectionCollections)
            {
                foreach (var connectionCollection in this.m_connectionCollections.Values)
                {
                    ((SboConnectionCollection)connectionCollection).Dispose();
                }

                this.m_connectionCollections.Clear();
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// <c>true</c> if this object is disposed.
        /// </summary>
        private bool m_disposed;

        /// <summary>
        /// Finalizes an instance of the <see cref="SboConnectionPool"/> class.
        /// </summary>
        ~SboConnectionPool()
        {
            this.Dispose(false);
        }

        #endregion

    }
}
