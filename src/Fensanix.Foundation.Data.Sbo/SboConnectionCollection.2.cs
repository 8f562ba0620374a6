using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using System.Transactions;

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Class to manage multiple connectionS to one SBO database
    /// </summary>
    internal class SboConnectionCollection : IDisposable
    {
        /// <summary>
        /// Constants for use with this class (SboConnectionCollection)
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// The number of retries when getting a connection fails
            /// </summary>
            public const int NUMBER_OF_RETRIES = 2;
        }

        // A queue containing the available connections.
        private Queue<SboConnection> m_freeConnections;

        // A hashtable with allocated indication for each connection, with a unique connection transaction identifier as key.
        private Hashtable m_usedConnections;

        /// <summary>
        /// These are settings shared by every connection in this collection, used whenever a new
        /// connection is created.
        /// </summary>
        private SboConnectionString m_connectionString;
        private bool m_disposed;
        private int m_minCollSize;
        private int m_maxCollSize;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="connectionString">A SboConnectionString instance that represents the connection string to the databse.</param>
        /// <param name="minimumSize">The minimum number of connections in the collection.</param>
        /// <param name="maximumSize">The maximum number of connections in the collection. An exception will be thrown if this number is reached and a connection is requested.</param>
        public SboConnectionCollection(SboConnectionString connectionString, int minimumSize, int maximumSize)
        {
            m_minCollSize = minimumSize;
            m_maxCollSize = maximumSize;

            // Initialize the collections
            m_freeConnections = new Queue<SboConnection>();
            m_usedConnections = new Hashtable();

            m_connectionString = connectionString;

            s_log.DebugFormat("Created new SboConnectionCollection for the connections with connection string '{0}' and minimum '{1}' and maximum '{2}' number of connections in the collection.", m_connectionString, m_minCollSize, m_maxCollSize);
        }

        /// <summary>
        /// To retrieve a new connection from the collection controlled by this connection pool class.
        /// The connection is supposed to connect to the same database to this particular collection.
        /// </summary>
        /// <returns>A new sbo connection.</returns>
        public SboConnection GetLocalConnection()
        {
            // A failed request is retried up to this many more times, so at most three attempts
            // are made.
            const int numberOfRetries = Definitions.NUMBER_OF_RETRIES;
            return GetLocalConnection(numberOfRetries);
        }

        /// <summary>
        /// To retrieve a new connection from the collection controlled by this connection pool class.
        /// The connection is supposed to connect to the same database to this particular collection.
        /// </summary>
        /// <returns>A new sbo connection.</returns>
        private SboConnection GetLocalConnection(int numberOfRetries)
        {
            s_log.DebugFormat("Get a new connection from the collection for connection string '{0}'.", m_connectionString);
            try
            {
                // Only one thread of execution may enter at the same time so the
                // next actions are save.
                lock (this)
                {
                    string transactionIdentifier;

                    // The ambient transaction's local identifier is used as the key. With no
                    // transaction, a fresh GUID is used, so such a request never matches a used
                    // connection.
                    if (System.Transactions.Transaction.Current != null)
                    {
                        transactionIdentifier = System.Transactions.Transaction.Current.TransactionInformation.LocalIdentifier;
                    }
                    else
                    {
                        transactionIdentifier = Guid.NewGuid().ToString();
                    }
                    SboConnection connection = null;

                    // Check if a connection in the used connections matches with the transaction identifier. 
                    // If so return this connnection. Meaning: A connection with the same transaction identifier is only returned once. 
                    // You cannot use the same connection to be used multiple times in the same transaction. 
                    // The 'CurrentTransaction' property matters here.
                    if (m_usedConnections.Contains(transactionIdentifier))
                    {
                        s_log.DebugFormat("Used connection found with the same transaction identifier '{0}'. This connection will be returned for the connection string '{1}'", transactionIdentifier, m_connectionString);
                        connection = (SboConnection)m_usedConnections[transactionIdentifier];
                        return connection;
                    }

                    // Check if there are free connections.
                    if (m_freeConnections.Count > 0)
                    {
                        s_log.DebugFormat("There are free connections ({0}). A free connection is used for the connection string '{1}'.", m_freeConnections.Count, m_connectionString);
                        connection = GetConnectionFromFreeConnections();

                        // Check if the connection is open.
                        if (connection.State != ConnectionState.Open)
                        {
                            s_log.Warn("The connection state of the free connection is not Open. So we dispose that connection and get a new one.");
                            // Dispose and try again
                            DisposeConnection(connection);
                            return GetLocalConnection();
                        }
                    }
                    else
                    {
                        // Check if there are too many connections allocated, so throw an exception.
                        if (NumberOfConnectionsInTheCollection >= m_maxCollSize)
                        {
                            throw new FensanixException(FensanixErrors.MaximumNumberOfConnectionsReachedInCollection(s_log, m_maxCollSize, m_connectionString));
                        }
                        else
                        {
                            //create a new connection, we have room.
                            connection = CreateNewSboConnection(m_connectionString);
                        }
                    }

                    // Set the transactionIdentifier for the new connection
                    connection.TransactionIdentifier = transactionIdentifier;

                    // Enlist the connection in the current transaction
                    if (System.Transactions.Transaction.Current != null) connection.EnlistTransaction(System.Transactions.Transaction.Current);

                    // move the connection to the used collection.
                    AddConnectionToUsedConnections(connection);

                    // return the connection object.
                    return connection;
                }
            }
            catch (FensanixException ex)
            {
                // These two error codes are rethrown at once, without retrying.
                if (ex.Error.ErrorCode == 41082 || ex.Error.ErrorCode == 41000)
                {
                    // These are messages that won't resolve themselves. No need to retry. Also don't want the logging. Get it out of the try catch.
                    throw;
                }

                // When no retries are left. Get it out of the try catch.
                if (numberOfRetries == 0)
                {
                    throw;
                }

                // Do the retry
                numberOfRetries--;
                s_log.InfoFormat("Error when getting the connection for connection string '{0}'. The error is '{1}'. Still {2} retrie(s) left.", m_connectionString, ex.Error, numberOfRetries);

                // Retry
                return GetLocalConnection(numberOfRetries);
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorWhenConnecting(s_log, ex));
            }
        }

        /// <summary>
        /// Method to add a connection to the used conn collection.
        /// </summary>
        private void AddConnectionToUsedConnections(SboConnection conn)
        {
            s_log.DebugFormat("Add the connection with transaction identifier '{0}' to the used connections queue for connection string '{1}'.", conn.TransactionIdentifier, m_connectionString);
            m_usedConnections.Add(conn.TransactionIdentifier, conn);
        }

        /// <summary>
        /// Method to remove a connection from the used consection collection.
        /// </summary>
        private void RemoveConnectionFromUsedConnections(SboConnection conn)
        {
            s_log.DebugFormat("Remove the connection with transaction identifier '{0}' from the used connections queue for connection string '{1}'.", conn.TransactionIdentifier, m_connectionString);
            m_usedConnections.Remove(conn.TransactionIdentifier);
        }

        /// <summary>
        /// Method to move a connection from the used conn collection to the free conn collection.
        /// </summary>
        private void AddConnectionToFreeConnections(SboConnection conn)
        {
            m_freeConnections.Enqueue(conn);
            s_log.DebugFormat("Added connection to the free connections list for the connection string '{1}'. Number of free connections is now ={0}", m_freeConnections.Count, m_connectionString);
        }

        private SboConnection GetConnectionFromFreeConnections()
        {
            SboConnection conn = m_freeConnections.Dequeue();
            s_log.DebugFormat("Get connection from the free connections list for the connection string '{1}'. Number of free connections is now ={0}", m_freeConnections.Count, m_connectionString);

            return conn;
        }

        private int NumberOfConnectionsInTheCollection
        {
            get
            {
                lock (this)
                {
                    return m_freeConnections.Count + m_usedConnections.Count;
                }
            }
        }

        public void RenameTransactionIdentifierLocalConnection(string originalTransactionIdentifier, string newTransactionIdentifier)
        {
            // This runs under the collection lock, as getting and returning a connection do. A
            // missing key is only logged.
            lock (this)
            {
                if (m_usedConnections.Contains(originalTransactionIdentifier))
                {
                    s_log.DebugFormat("Renaming the transaction identifier from '{0}' to '{1}'.", originalTransactionIdentifier, newTransactionIdentifier);
                    object conn = m_usedConnections[originalTransactionIdentifier];
                    m_usedConnections.Remove(originalTransactionIdentifier);
                    m_usedConnections.Add(newTransactionIdentifier, conn);
                }
                else
                {
                    s_log.WarnFormat("Can not rename the transaction identifier from '{0}' to '{1}' because '{0}' can not be found in the used connections.", originalTransactionIdentifier, newTransactionIdentifier);
                }
            }
        }

        public void ReturnLocalConnection(SboConnection conn, bool forceReturn)
        {
            lock (this)
            {
                // While an ambient transaction is active, a connection stays used so the rest of
                // that transaction reuses it. forceReturn releases it regardless.
                if (System.Transactions.Transaction.Current == null || forceReturn)
                {
                    RemoveConnectionFromUsedConnections(conn);
                    // The identifier is cleared only after the used connection has been removed
                    // under it. Clearing it first would remove the wrong key.
                    conn.TransactionIdentifier = null;
                    conn.CurrentTransaction = null;
                    AddConnectionToFreeConnections(conn);
                }
            }
        }

        /// <summary>
        /// Create a new SboConnection.
        /// </summary>
        /// <returns>New SboConnection</returns>
        private static SboConnection CreateNewSboConnection(SboConnectionString cs)
        {
            // Make a new connection and set the connection string, then connect to the database.
            SboConnection conn = new SboConnection();
            // The connection string is set before MakeConnection, so the connection later goes
            // back to the collection for these settings.
            conn.ConnectionStringObject = cs;
            conn.MakeConnection(cs);

            s_log.DebugFormat("A new connection with connection string '{0}' is created and added to the collection", conn.ConnectionString);
            return conn;
        }

        /// <summary>
        /// Close and dispose the connection
        /// </summary>
        /// <param name="conn">The connection to close.</param>
        private static void DisposeConnection(SboConnection conn)
        {
            if (conn != null)
            {
                s_log.DebugFormat("Disposing a connection with transactionIdentifier '{0}'", conn.TransactionIdentifier);
                // Close this connection
                conn.Close();

                // Dispose
                conn.Dispose();
            }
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
                if (disposing)
                {
                    // Lock the collection.
                    lock (this)
                    {
                        // All free connections.
                        while (m_freeConnections.Count > 0)
                        {
                            DisposeConnection(GetConnectionFromFreeConnections());
                        }

                        // All non free connections, enumerated from a copy of the keys.
                        foreach (string transactionIdentifier in new ArrayList(m_usedConnections.Keys))
                        {
                            SboConnection conn = (SboConnection)m_usedConnections[transactionIdentifier];
                            // Take it out of the collection.
                            m_usedConnections.Remove(transactionIdentifier);
                            DisposeConnection(conn);
                        }
                    }
                }
            }
            // Note disposing has been done.
            this.m_disposed = true;
        }

        /// <summary>
        /// This class allow the usage of the using keyword to close the connection
        /// automatically.
        /// </summary>
        public void Dispose()
        {
            // Dispose this class.
            Dispose(true);

            // take this object of the list for the GC (GarbageCollector).
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destructor of the connection class.
        /// </summary>
        ~SboConnectionCollection()
        {
            // Disposing is false because the finalizer is only used
            // in a crash case.
            Dispose(false);
        }

        /// <summary>
        /// Class' logger
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }

    
}
