using System;
using System.Globalization;
using System.Transactions;

using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.DbClient;
using System.Data.Common;

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Represents the default connection used in the data access layer
    /// </summary>
    public interface ITordeniaDbConnection : IDisposable
    {
        #region Public properties

        /// <summary>
        /// Returns the transaction on the connection if linked to a <see cref="System.Transactions.TransactionScope"/>
        /// otherwise it will return null.
        /// </summary>
        Transaction AmbientTransaction
        {
            // Null when the connection is not linked to a transaction scope.
            get;
        }

        /// <summary>
        /// Gets/Sets the connection string
        /// </summary>
        string ConnectionString
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the connection string for the SBO Connection as an object
        /// </summary>
        SboConnectionString ConnectionStringObject
        {
            get;
        }

        /// <summary>
        /// Gets the type of the connection.
        /// </summary>
        /// <value>The type of the connection.</value>
        TordeniaDbConnectionType ConnectionType
        {
            get;
        }

        /// <summary>
        /// The user that started the SBO connection
        /// </summary>
        string DatabaseUserName
        {
            get;
        }

        /// <summary>
        /// Gets the db culture info.
        /// </summary>
        /// <value>The db culture info.</value>
        CultureInfo DbCultureInfo
        {
            get;
        }

        /// <summary>
        /// Gets the a wrapper around ODBC connections
        /// </summary>
        DbTool DbTool
        {
            get;
        }

        /// <summary>
        /// Gets the host name.
        /// </summary>
        /// <value>The host name.</value>
        string HostName
        {
            get;
        }

        /// <summary>
        /// Gets the internal key sbo user.
        /// </summary>
        /// <value>The internal key sbo user.</value>
        int InternalKeySboUser
        {
            get;
        }

        /// <summary>
        /// Indicates if the database connection has a transaction running.
        /// </summary>
        bool InTransaction
        {
            get;
        }

        /// <summary>
        /// Settable, unlike the ambient transaction, so callers can attach or clear a local
        /// transaction directly.
        /// </summary>
        DbTransaction LocalTransaction
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether the query returns null values otherwise it returns <see cref="DBNull"/>
        /// </summary>
        bool ReturnsNullValues
        {
            // Callers must check this to know whether an empty column comes back as null or as
            // DBNull, because comparing against the wrong one will miss it.
            get;
        }

        /// <summary>
        /// Gets the secondary connection when the recordset is done inside a transaction. We need to do it this way, because the sbo api needs its own connection.
        /// </summary>
        TordeniaDbConnection SecondaryConnection
        {
            // Needed during a transaction because the sbo api holds its own connection; queries
            // made then go through this secondary connection.
            get;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a ODBC Command
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns></returns>
        DbCommand CreateCommand(string query);

        /// <summary>
        /// Enlists the transaction.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        void EnlistTransaction(Transaction transaction);

        /// <summary>
        /// Invokes a method in transaction with retries.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="methodDelegate">The method delegate.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        T InvokeMethodInTransactionWithRetries<T>(DelegateWithTordeniaDbConnection<T> methodDelegate, params object[] parameters);

        /// <summary>
        /// Opens the connection.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        void Open(string userName, string password);

        /// <summary>
        /// Runs the query.
        /// </summary>
        /// <param name="log">The log.</param>
        /// <param name="dbQueryBuilder">The db query builder.</param>
        /// <returns></returns>
        ISboRecordset RunQuery(ILog log, DbQueryBuilder dbQueryBuilder);

        /// <summary>
        /// Sets the command timeout.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        void SetCommandTimeout(TimeSpan timeout);

        /// <summary>
        /// Sets the secondary connection. We need it because the sbo connection is already busy.
        /// </summary>
        /// <param name="connection">The connection.</param>
        void SetSecondaryConnection(TordeniaDbConnection connection);

        #endregion          
    }
}
