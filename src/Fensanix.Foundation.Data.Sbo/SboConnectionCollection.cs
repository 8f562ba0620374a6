namespace Fensanix.Foundation.Data.Sbo
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Reflection;
    using System.Transactions;
    using Fensanix.Foundation.Diagnostics;

    /// <summary>
    /// Class SboConnectionCollection.
    /// </summary>
    internal class SboConnectionCollection : IDisposable
    {
        /// <summary>
        /// The log
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constants

        /// <summary>
        /// Class Definitions.
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// The number of retries
            /// </summary>
            public const int NUMBER_OF_RETRIES = 2;
        }

        #endregion

        /// <summary>
        /// The free connections.
        /// </summary>
        private Queue<SboConnection> m_freeConnections;

        /// <summary>
        /// The used connections.
        /// </summary>
        private System.Collections.Hashtable m_usedConnections;

        /// <summary>
        /// The connection string.
        /// </summary>
        private SboConnectionString m_connectionString;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SboConnectionCollection"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="minimumSize">The minimum size.</param>
        /// <param name="maximumSize">The maximum size.</param>
        public SboConnectionCollection(SboConnectionString connectionString, int minimumSize, int maximumSize)
        {
            // Only the maximum is enforced, when creating sessions in GetLocalConnection. The
            // minimum is stored and logged.
            this.m_minCollSize = minimumSize;
            this.m_maxCollSize = maximumSize;

            this.m_freeConnections = new Queue<SboConnection>();
            this.m_usedConnections = new System.Collections.Hashtable();

            this.m_connectionString = connectionString;

            s_log.DebugFormat("Created new SboConnectionCollection for the connections with connection string '{0}' and minimum '{1}' and maximum '{2}' number of connections in the collection.", this.m_connectionString, this.m_minCollSize, this.m_maxCollSize);
        }

        #endregion

    
        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <returns>A new SboConnection.</returns>
        public SboConnection GetLocalConnection()
        {
            // NUMBER_OF_RETRIES counts retries after the first attempt.
            int numberOfRetries = Definitions.NUMBER_OF_RETRIES;
            return GetLocalConnection(ref numberOfRetries);
        }

        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <param name="numberOfRetries">The number of retries.</param>
        /// <returns>A new SboConnection.</returns>
        /// <exception cref="FensanixException">
        /// Maximum number of connecttions reached in the collection.
        /// or
        /// Unknown error occured when connecting.
        /// </exception>
        private SboConnection GetLocalConnection(ref int numberOfRetries)
        {
            s_log.DebugFormat("Get a new connection from the collection for connection string '{0}'.", this.m_connectionString);

            // key for the all connections is the id of the transaction.
            // If there is no transaction (case of no transaction) then create new id.
            try
            {
                // Lookup, dequeue and add run under one lock, so a free session is never handed
                // out twice.
                lock (this)
                {
                    string transactionIdentifier;
                    if (Transaction.Current != null)
                    {
                        // Sessions are keyed by the ambient transaction's local identifier, so
                        // every connection opened within one transaction shares one Company
                        // session.
                        transactionIdentifier = Transaction.Current.TransactionInformation.LocalIdentifier;
                    }
                    else
                    {
                        // Without a transaction, a fresh GUID makes the key unique and the session
                        // is not shared. DoEnlistTransaction re-keys it if it later joins a
                        // transaction.
                        transactionIdentifier = Guid.NewGuid().ToString();
                    }

                    SboConnection sboConnection = null;
                    if (this.m_usedConnections.Contains(transactionIdentifier))
                    {
                        s_log.DebugFormat("Used connection found with the same transaction identifier '{0}'. This connection will be returned for the connection string '{1}'", transactionIdentifier, this.m_connectionString);

                        // Returned as it is, with no second enlistment and no second entry in the
                        // used table.
                        sboConnection = (SboConnection)this.m_usedConnections[transactionIdentifier];
                        return sboConnection;
                    }

                    // Free sessions are reused before any new one is made. A new session is only
                    // created while free plus used stays below the maximum; for example, with a
                    // maximum of 10 and 10 in use, the request throws.
                    if (this.m_freeConnections.Count > 0)
                    {
                        s_log.DebugFormat("There are free connections ({0}). A free connection is used for the connection string '{1}'.", this.m_freeConnections.Count, this.m_connectionString);

                        sboConnection = GetConnectionFromFreeConnections();

                        // A free session whose Company lost its connection is disposed and
                        // replaced. The nested call takes this lock again on the same thread,
                        // which Monitor allows, and starts with a fresh retry count.
                        if (sboConnection.State != ConnectionState.Open)
                        {
                            s_log.Warn("The connection state of the free connection is not Open. So we dispose that connection and get a new one.");

                            DisposeConnection(sboConnection);
                            sboConnection = null;
                            return GetLocalConnection();
                        }
                    }
                    else
                    {
                        // check if maximum connections reached. If so then a new connection cannot be taken and exception is thrown.
                        if (NumberOfConnectionsInTheCollection >= this.m_maxCollSize)
                        {
                            // max connections reached. No new connections allowed.
                            throw new FensanixException(FensanixErrors.MaximumNumberOfConnectionsReachedInCollection(s_log, this.m_maxCollSize, this.m_connectionString));
                        }

                        // Create new connection in case we have to.
                        sboConnection = CreateNewSboConnection(this.m_connectionString);
                    }

                    // set the transaction identifier so that we can identify the connection later
                    sboConnection.TransactionIdentifier = transactionIdentifier;

                    // enlists given connection to the current transaction. so we can use the same SBO connection for all transactions.
                    if (Transaction.Current != null)
                    {
                        // Enlistment comes before registration, so if it throws, the session is
                        // not added under this identifier.
                        sboConnection.EnlistTransaction(Transaction.Current);
                    }

                    // Add connection to the used connections. 
                    AddConnectionToUsedConnections(sboConnection);

                    return sboConnection;
                }
            }
            catch (FensanixException pex)
            {
                // These two error codes are rethrown at once without using a retry. Any other
                // FensanixException consumes one retry.
                if (pex.Error.ErrorCode == FensanixErrorCodes.InvalidUsernameOrPassword ||
                    pex.Error.ErrorCode == FensanixErrorCodes.SboConnectingError)
                {
                    // It is not possible to connect this error when using the SBO connection pool 
                    throw;
                }
                else
                {
                    // if it was the last retry.
                    if (numberOfRetries == 0)
                    {
                        // numberOfRetries is passed by ref, so the count falls across the
                        // recursive calls as 2, 1, 0 and then throws. A failing request is tried
                        // up to 3 times in all.
                        throw;
                    }
                    
                    // we retry to get the connection. perhaps next time it will work
                    // or it will be changed
                    --numberOfRetries;

                    s_log.InfoFormat("Error when getting the connection for connection string '{0}'. The error is '{1}'. Still {2} retrie(s) left.", this.m_connectionString, pex.Error, numberOfRetries);

                    // retry
                    return GetLocalConnection(ref numberOfRetries);
                }                
            }
            catch (Exception ex)
            {
                // Any exception other than FensanixException is wrapped and not retried.
                throw new FensanixException(FensanixErrors.UnknownErrorWhenConnecting(s_log, ex));
            }
        }

        /// <summary>
        /// Adds the connection to used connections.
        /// </summary>
        /// <param name="conn">The connection.</param>
        private void AddConnectionToUsedConnections(SboConnection conn)
        {
            s_log.DebugFormat("Add the connection with transaction identifier '{0}' to the used connections queue for connection string '{1}'.", conn.TransactionIdentifier, this.m_connectionString);

            // Hashtable.Add throws ArgumentException on a duplicate identifier. The catch for
            // general exceptions below wraps that without retrying.
            this.m_usedConnections.Add(conn.TransactionIdentifier, conn);
        }

        /// <summary>
        /// Removes the connection from used connections.
        /// </summary>
        /// <param name="conn">The connection.</param>
        private void RemoveConnectionFromUsedConnections(SboConnection conn)
        {
            s_log.DebugFormat("Remove the connection with transaction identifier '{0}' from the used connections queue for connection string '{1}'.", conn.TransactionIdentifier, this.m_connectionString);

            // Removing a key that is not present does nothing.
            this.m_usedConnections.Remove(conn.TransactionIdentifier);
        }

        /// <summary>
        /// Adds the connection to free connections.
        /// </summary>
        /// <param name="conn">The connection.</param>
        private void AddConnectionToFreeConnections(SboConnection conn)
        {
            this.m_freeConnections.Enqueue(conn);

            s_log.DebugFormat("Added connection to the free connections list for the connection string '{1}'. Number of free connections is now ={0}", this.m_freeConnections.Count, this.m_connectionString);
        }

        /// <summary>
        /// Gets the connection from free connections.
        /// </summary>
        /// <returns>A new SboConnection.</returns>
        private SboConnection GetConnectionFromFreeConnections()
        {
            var conn = this.m_freeConnections.Dequeue();

            s_log.DebugFormat("Get connection from the free connections list for the connection string '{1}'. Number of free connections is now ={0}", this.m_freeConnections.Count, this.m_connectionString);

            return conn;
        }

        /// <summary>
        /// Gets the number of connections in the collection.
        /// </summary>
        /// <value>
        /// The number of connections in the collection.
        /// </value>
        private int NumberOfConnectionsInTheCollection
        {
            get
            {
                lock (this)
                {
                    // Monitor locks are re-entrant, so this can be read from inside the lock held
                    // in GetLocalConnection.
                    return this.m_freeConnections.Count + this.m_usedConnections.Count;
                }
            }
        }

        /// <summary>
        /// Renames the transaction identifier for the local connection.
        /// </summary>
        /// <param name="originalTransactionIdentifier">The original transaction identifier.</param>
        /// <param name="newTransactionIdentifier">The new transaction identifier.</param>
        public void RenameTransactionIdentifierLocalConnection(string originalTransactionIdentifier, string newTransactionIdentifier)
        {
            // The same connection object moves to the new key, under the lock that getting and
            // returning a connection take. An unknown original key only logs a warning.
            lock (this)
            {
                if (this.m_usedConnections.Contains(originalTransactionIdentifier))
                {
                    s_log.DebugFormat("Renaming the transaction identifier from '{0}' to '{1}'.", originalTransactionIdentifier, newTransactionIdentifier);

                    object connection = this.m_usedConnections[originalTransactionIdentifier];

                    this.m_usedConnections.Remove(originalTransactionIdentifier);
                    this.m_usedConnections.Add(newTransactionIdentifier, connection);
                }
                else
                {
                    s_log.WarnFormat("Can not rename the transaction identifier from '{0}' to '{1}' because '{0}' can not be found in the used connections.", originalTransactionIdentifier, newTransactionIdentifier);
                }
            }
        }

        /// <summary>
        /// Returns the connection. This is not a pooling connection but a connection to all transaction in the pool.
        /// </summary>
        /// <param name="conn">The connection.</param>
        /// <param name="forceReturn">True if the connection should be returned even if there is a currecnt transacion in progress. Used when closing the connection.</param>
        public void ReturnLocalConnection(SboConnection conn, bool forceReturn)
        {
            lock (this)
            {
                // Check if there is nor current transaction or else forceReturn is set then return the connection.
                // the connection might be returned in the SboTransaction when calling Commit/Rollback.
                if (Transaction.Current == null | forceReturn)
                {
                    // Must run before the identifier is reset below, because the used table is
                    // keyed by it.
                    RemoveConnectionFromUsedConnections(conn);

                    // reset the transaction identifier and current transaction
                    conn.TransactionIdentifier = null;
                    // A returned session keeps its Company connected so that the next request can
                    // reuse it.
                    conn.CurrentTransaction = null;

                    // add connection to free list
                    AddConnectionToFreeConnections(conn);
                }
            }
        }

        /// <summary>
        /// Creates a new SBO connection.
        /// </summary>
        /// <param name="cs">The connection string.</param>
        /// <returns>A new SBO</returns>
        private static SboConnection CreateNewSboConnection(SboConnectionString cs)
        {
            // Make new connection
            var conn = new SboConnection
            {
                ConnectionStringObject = cs
            };

            // Connects at once. A connect failure throws here, before the session is counted in
            // either list.
            conn.MakeConnection(cs);

            s_log.DebugFormat("A new connection with connection string '{0}' is created and added to the collection", conn.ConnectionString);

            return conn;
        }

        /// <summary>
        /// Disposes the connection if the connection is not null.
        /// </summary>
        /// <param name="conn">The connection to close and dispose.</param>
        private static void DisposeConnection(SboConnection conn)
        {
            if (conn != null)
            {
                s_log.DebugFormat("Disposing a connection with transactionIdentifier '{0}'", conn.TransactionIdentifier);

                // Close on a non-pooled session disconnects and releases its Company before
                // Dispose.
                conn.Close();
                conn.Dispose();
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
            if (!this.m_disposed)
            {
                if (disposing)
                {
                    // get rid of managed resources
                    lock (this)
                    {
                        // Close all free connections
                        while (this.m_freeConnections.Count > 0)
                        {
                            DisposeConnection(GetConnectionFromFreeConnections());
                        }

                        // Close all used connections
                        foreach (string transactionIdentifier in new System.Collections.ArrayList(this.m_usedConnections.Keys))
                        {
                            // The keys are copied first, because removing from a Hashtable while
                            // enumerating its Keys would throw.
                            var temp = (SboConnection)this.m_usedConnections[transactionIdentifier];
                            this.m_usedConnections.Remove(transactionIdentifier);
                            DisposeConnection(temp);
                        }
                    }
                }
            }

            this.m_disposed = true;
        }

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
        /// Finalizes an instance of the <see cref="SboConnectionCollection"/> class.
        /// </summary>
        ~SboConnectionCollection()
        {
            this.Dispose(false);
        }

        #endregion


        #region Properties

        /// <summary>
        /// The minimum size of connection collection.
        /// </summary>
        private int m_minCollSize;
        /// <summary>
        /// The maximum size of connection collection.
        /// </summary>
        private int m_maxCollSize;

        #endregion
    }
}
