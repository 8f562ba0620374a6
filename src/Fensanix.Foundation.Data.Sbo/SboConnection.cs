namespace Fensanix.Foundation.Data.Sbo
{
    using System;
    using System.Configuration;
    using System.Data;
    using System.Data.Common;
    using System.Globalization;
    using System.Reflection;
    using System.Transactions;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.Diagnostics;
    
    /// <summary>
    /// SBO implementation of connection class.
    /// </summary>
    public class SboConnection : TordeniaDbConnection, ISboConnection
    {
        /// <summary>
        /// The log
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    
        #region Constants

        /// <summary>
        /// DI_API_LANGUAGE_CONFIG_KEY is the app setting read by MakeConnection to choose the
        /// language of a new Company.
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// The internal key sbo user use not set
            /// </summary>
            public const int INTERNALKEY_SBOUSE_NOTSET = -1;

            /// <summary>
            /// The di API language Config key
            /// </summary>
            public const string DI_API_LANGUAGE_CONFIG_KEY = "Fensanix.DI_API.Language";
        }

        #endregion

        #region Private members

        /// <summary>
        /// The company (SBO).
        /// </summary>
        private SAPbobsCOM.Company m_company;

        /// <summary>
        /// The current transaction
        /// </summary>
        private ISinglePhaseTransaction m_currentTransaction;

        /// <summary>
        /// The transaction identifier.
        /// </summary>
        private string m_transactionIdentifier;

        /// <summary>
        /// The SBO connection pooling.
        /// </summary>
        private SboConnection m_sboConnectionPooling;

        /// <summary>
        /// The SBO user name.
        /// </summary>
        private string m_sboUserName;

        /// <summary>
        /// The internal key SBO user.
        /// </summary>
        private int? m_internalKeySboUser;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SboConnection"/> class.
        /// </summary>
        public SboConnection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>SboConnection</c> class and sets the connection string from the parameter.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        ///   <Related>IDbConnection.ConnectionString</Related>
        public SboConnection(string connectionString)
            : this()
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Initializes a new instance of the <c>SboConnection</c> class and sets the connection string to the connectionstring of the input company.
        /// </summary>
        /// <param name="company">The company (SBO).</param>
        ///   <Related>Company.Connection</Related>
        [CLSCompliant(false)]
        public SboConnection(SAPbobsCOM.Company company)
            : this()
        {
            // The Company is assigned before the connection string. MakeConnection then connects
            // this existing object instead of building a new one from the string.
            Company = company;

            SboConnectionString cs = new SboConnectionString();
            cs.CompanyDB = company.CompanyDB;
            cs.DbUserName = company.DbUserName;
            cs.DbPassword = company.DbPassword;
            cs.LicenseServer = company.LicenseServer;
            cs.Password = company.Password;
            // Pooling off makes Open connect this Company through MakeConnection instead of
            // replacing it with a pooled session.
            cs.Pooling = false;
            cs.Server = company.Server;
            cs.ServerType = (SboServerType)company.DbServerType;
            cs.UserName = company.UserName;
            cs.UseTrusted = company.UseTrusted;

            ConnectionStringObject = cs;

            // set the reference counter on 1. Otherwise we will never be able to close this connection.
            AddRef();
        }

        #endregion

        #region TordeniaDbConnection implementation

        /// <summary>
        /// Gets the connection type.
        /// </summary>
        /// <value>
        /// The connection type.
        /// </value>
        public override TordeniaDbConnectionType ConnectionType
        {
            get { return TordeniaDbConnectionType.Sbo; }
        }
        
        #endregion

        #region Company

        /// <summary>
        /// Gets or sets the company (SBO).
        /// </summary>
        /// <value>
        /// The company (SBO).
        /// </value>
        [CLSCompliant(false)]
        public SAPbobsCOM.Company Company
        {
            get
            {
                // When this wrapper holds a pooled session, every Company-based member reads the
                // pooled connection's Company, not m_company. This covers State, InTransaction,
                // the user info and CleanupCompany.
                if (m_sboConnectionPooling != null)
                {
                    return m_sboConnectionPooling.Company;
                }

                return m_company;
            }

            set
            {
                // Write-once rule: a set Company can only be replaced by null first, and assigning
                // a second Company throws. Every assignment also drops the cached user name and
                // key, so they are read again from the next Company.
                if (m_company == null || value == null)
                {
                    // if the company is set then it must be only possible to set the Company to null again.
                    m_company = value;
                    m_sboUserName = null;
                    this.m_internalKeySboUser = null;
                }
                else
                {
                    throw new FensanixException(FensanixErrors.CompanyAlreadySetOnSboConnection(s_log));
                }
            }
        }

        #endregion
        
        /// <summary>
        /// Gets or sets the transaction identifier.
        /// </summary>
        /// <value>
        /// The transaction identifier.
        /// </value>
        ///   <Related>TransactionInformation.LocalIdentifier</Related>
        protected internal string TransactionIdentifier
        {
            get 
            {
                if (m_sboConnectionPooling != null)
                {
                    return m_sboConnectionPooling.TransactionIdentifier;
                }

                return m_transactionIdentifier;
            }

            set 
            {
                // The setter writes both the pooled connection and the local field.
                // CurrentTransaction, by contrast, writes only to the pooled one.
                if (m_sboConnectionPooling != null)
                {
                    m_sboConnectionPooling.TransactionIdentifier = value;
                }

                m_transactionIdentifier = value;
            }
        }

        /// <summary>
        /// Gets or sets the current transaction.
        /// </summary>
        /// <value>
        /// The current transaction.
        /// </value>
        internal ISinglePhaseTransaction CurrentTransaction
        {
            get 
            {
                if (m_sboConnectionPooling != null)
                {
                    return m_sboConnectionPooling.CurrentTransaction;
                }

                return m_currentTransaction;
            }

            set 
            {
                // With a pooled session the transaction is stored only on the pooled connection,
                // so every wrapper sharing it sees the same one.
                if (m_sboConnectionPooling != null)
                {
                    m_sboConnectionPooling.CurrentTransaction = value;

                    return;
                }

                m_currentTransaction = value;
            }
        }

        /// <summary>
        /// Creates a TordeniaDbTransaction object.
        /// </summary>
        /// <param name="isolationLevel">The isolation level.</param>
        /// <returns>A new instance of a TordeniaDbTransaction object.</returns>
        protected override DbTransaction BeginDbTransaction(System.Data.IsolationLevel isolationLevel)
        {
            // Delegates so that the SboTransaction is bound to the pooled connection that owns the
            // Company.
            if (m_sboConnectionPooling != null)
            {
                return m_sboConnectionPooling.BeginDbTransaction(isolationLevel);
            }

            var transaction = new SboTransaction(this);

            s_log.DebugFormat("New transaction was started with isolationLevel '{0}'", isolationLevel.ToString());

            return transaction;
        }

        /// <summary>
        /// Gets a value indicating whether this connection is a pooling connection.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is pooling connection; otherwise, <c>false</c>.
        /// </value>
        protected internal bool IsPoolingConnection
        {
            get
            {
                return (ConnectionStringObject != null && ConnectionStringObject.Pooling);
            }
        }

        /// <summary>
        /// Changes database for the connection.
        /// </summary>
        /// <param name="databaseName">The name of database(SBO) to be used in the transaction (Actually, it should be interface, but some interface method misses).</param>
        /// <exception cref="System.NotImplementedException">Not yet implemented</exception>
        public override void ChangeDatabase(string databaseName)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Closes the connection to the database and gives back to the pool (in case of pooling).
        /// </summary>
        public override void Close()
        {
            // in case on nested connection in the the SBO operations we call close inside the operation and we need to close the connection after all close call has ended
            if (m_RefCount > 1)
            {
                s_log.DebugFormat("Close() called but connection not closed");
                return;
            }

            if (m_sboConnectionPooling != null)
            {
                // close the connection
                if (m_sboConnectionPooling.TransactionIdentifier == null)
                {
                    if (m_sboConnectionPooling.State != ConnectionState.Open)
                    {
                        m_sboConnectionPooling.Close();
                    }
                }
                else
                {
                    // Only reached with a pooled session and an identifier set. The session goes
                    // back to the pool instead of being disconnected. It must be passed back
                    // before m_sboConnectionPooling is cleared. Without force, the pool keeps it
                    // under its identifier while a transaction is ambient.
                    s_log.Info("This connection belongs to a connection pool. So the connection is not closed.");

                    // Reset all variables.
                    SboConnectionPool.ReturnConnection(m_sboConnectionPooling);

                    // Free this connection.
                    m_sboConnectionPooling = null;
 
                    // Reset all variables
                    Company = null;
                    DatabaseUserName = null;
                    HostName = null;
                    ConnectionStringObject = null;
                    m_currentTransaction = null;
                }
            }
            else
            {
                // Non-pooled path: this wrapper's own Company is disconnected and its COM object
                // released.
                if (this.State == ConnectionState.Open)
                {
                    s_log.Info("Closing connection.");
                }
                else
                {
                    s_log.Warn("Closing a connection that was already closed.");
                }

                // Resets all.
                CleanupCompany();
                m_currentTransaction = null;
                DatabaseUserName = null;
                HostName = null;
            }
        }

        /// <summary>
        /// Cleanups the company.
        /// </summary>
        public void CleanupCompany()
        {
            // Company resolves through the pooled connection when one is held, so in that case
            // this disconnects and releases the shared Company.
            if (Company != null)
            {
                // disconnect company
                try
                {
                    // Disconnect failures are ignored so that the COM object is still released
                    // below.
                    if (Company.Connected)
                    {
                        Company.Disconnect();
                    }
                }
                catch
                {
                }

                // release the com object
                Marshal.ReleaseComObject(Company);
                // Clearing through the setter also resets the cached user name and key.
                Company = null;
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="SboConnection"/> class.
        /// </summary>
        ~SboConnection()
        {
            // Runs on the finalizer thread and releases the COM Company if Close never did.
            // A Company of a pooled session belongs to the pool and is left alone.
            if (m_sboConnectionPooling == null)
            {
                CleanupCompany();
            }
        }

        /// <summary>
        /// Creates a new SboCommand object.
        /// </summary>
        /// <returns>A new TordeniaDbCommand object.</returns>
        protected override DbCommand CreateDbCommand()
        {
            // when the transaction is started/enlisted to this connection, than the next command has to be executed with Transaction.Current transaction id not to cause deadlocks.
            if (Transaction.Current != null
                && Transaction.Current.TransactionInformation.Status != TransactionStatus.Active)
            {
                // it should not occur. so we see it if it does
                throw new TransactionException("Transaction.Current exists and is not in the Active state.");
            }

            // Only reached while no ambient transaction exists or it is still Active. A committed
            // or aborted scope throws above instead of running the command outside it.
            var command = new SboCommand 
            {
                Connection = this
            };

            return command;
        }

        /// <summary>
        /// Gets the name of the database server to which to connect.
        /// </summary>
        /// <value>
        /// The database server to which to connect.
        /// </value>
        /// <exception cref="System.NotImplementedException">Not yet implemented</exception>
        public override string DataSource
        {
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Gets the name of the current database or the database to be used after a connection is opened.
        /// </summary>
        /// <value>
        /// The name of the current database or the database to be used after a connection is opened.
        /// </value>
        /// <exception cref="System.NotImplementedException">Not yet implemented</exception>
        public override string Database
        {
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Makes the connection with the server and initializes the <see cref="Company" />.
        /// </summary>
        /// <param name="cs">The connection string.</param>
        protected internal void MakeConnection(SboConnectionString cs)
        {
            int returnCode = 0;

            // Check if the Company is not set already.The Company might not be connected.
            if (Company == null)
            {
                // the company is not set. so we need to get the connection string and set the company
                // validate the input connection string
                Validate.IsNotNull(cs, "MakeConnection.ConnectionString");

                // A Company set beforehand, for example by the Company constructor, is connected
                // as it is. Its properties are not overwritten from cs.
                s_log.Debug("Connecting to SBO using the connection string.");

                // Create a new company
                Company = new SAPbobsCOM.CompanyClass();
                Company.Server = cs.Server;
                Company.CompanyDB = cs.CompanyDB;
                Company.UseTrusted = cs.UseTrusted;
                Company.DbUserName = cs.DbUserName;
                Company.DbPassword = cs.DbPassword;
                Company.UserName = cs.UserName;
                Company.Password = cs.Password;
                Company.DbServerType = SboServerTypeHelper.SboServerTypeFensanixEnumToSboEnum(cs.ServerType);
                Company.LicenseServer = cs.LicenseServer;
                Company.AddonIdentifier = cs.AddonIdentifier;
                // The language comes from the app setting, not from the connection string. A
                // missing setting passes null to the helper.
                Company.language = SboCompanyLanguageHelper.GetSboCompanyLanguageEnum(ConfigurationManager.AppSettings[Definitions.DI_API_LANGUAGE_CONFIG_KEY]);
            }
            else
            {
                s_log.DebugFormat("Connecting to SBO using the Company that is already set");
            }

            // Connect returns 0 on success. Any other value is mapped through GetLastErrorCode to
            // one of the named errors below. Unknown codes are reported with the server, the
            // database and the DI API description.
            returnCode = Company.Connect();
            if (returnCode != 0)
            {
                int returnError = Company.GetLastErrorCode();
                switch (returnError)
                {
                    case 100000001:
                        throw new FensanixException(FensanixErrors.ConnectionSAPLicenseServerFailed(s_log));
                    case 100000029:
                        throw new FensanixException(FensanixErrors.SAPLicenseServerInitializing(s_log));
                    case -107:
                        throw new FensanixException(FensanixErrors.InvalidUsernameOrPassword(s_log));
                    default:
                        throw new FensanixException(FensanixErrors.SboConnectingError(s_log
                            , cs.Server
                            , cs.CompanyDB
                            , Company.GetLastErrorCode()
                            , Company.GetLastErrorDescription()));
                }
            }

            s_log.DebugFormat("Connected to company '{0}' on server '{1}' of SBO", this.Company.CompanyName, this.Company.Server);
        }

        #region Open Methods

        /// <summary>
        /// Opens the connection to the database with the current <see cref="P:System.Data.Common.DbConnection.ConnectionString" />.
        /// </summary>
        public override void Open()
        {
            // first check if the connection is already opened
            if (State == ConnectionState.Open)
            {
                // Reopening first runs Close on the current session.
                s_log.Warn("Opening a connection while the connection is already open. So we close the connection again.");
                Close();
            }

            // Requires ConnectionStringObject to be set before Open.
            if (ConnectionStringObject.Pooling)
            {
                // The pool returns the session already enlisted in the ambient transaction, and
                // the EnlistTransaction below is forwarded to it.
                s_log.Debug("Pooling is set. Get connection from the pool.");

                // get a new SBO connection from the pool
                m_sboConnectionPooling = SboConnectionPool.GetConnection(ConnectionStringObject); 
            }
            else
            {
                s_log.Debug("Pooling is not set. Make a new connection to SBO.");

                // it will be a local connection
                m_sboConnectionPooling = null;

                // set the SBO Connection
                MakeConnection(ConnectionStringObject);
            }

            // check if there is a transaction
            if (Transaction.Current != null)
            {
                // For a pooled session this call is forwarded, and the pooled connection accepts
                // the same transaction again without error.
                EnlistTransaction(Transaction.Current);
            }
        }
  
        #endregion

        /// <summary>
        /// Gets a string that represents the version of the SAP Business One Software.
        /// </summary>
        /// <value>
        /// A string that represents the version of the SAP Business One Software.
        /// </value>
        public override string ServerVersion
        {
            // The invariant culture keeps the version text independent of the thread culture.
            get { return System.Convert.ToString(Company.Version, CultureInfo.InvariantCulture); }
        }

        #region IDbConnection Implementation

        /// <summary>
        /// Indicates the current state of the connection.
        /// </summary>
        public override ConnectionState State
        {
            get
            {
                // State comes only from the Company. With a pooled session it reflects the shared
                // connection.
                if (Company == null)
                {
                    return ConnectionState.Closed;    
                }

                if (Company.Connected)
                {
                    // if there is a company it has to be connected
                    return ConnectionState.Open;
                }

                return ConnectionState.Closed;   
            }
        }

        #endregion

        /// <summary>
        /// Gets a value that indicates whether the connection supports a method that returns null values in their own data type.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the connection supports methods that return null values in their own data type; <c>false</c> otherwise.
        /// </value>
        public override bool ReturnsNullValues
        {
            get { return false; }
        }

        /// <summary>
        /// Creates a new object that is a clone of the current instance.
        /// </summary>
        /// <returns>A new object that is a clone of this instance.</returns>
        public object Clone()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Does enlist transaction.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        /// <exception cref="Fensanix.Foundation.FensanixException">dev: Connection is already enlisted.
        ///   or
        ///   dev: Connection can not be enlisted to more than one transaction.</exception>
        protected override void DoEnlistTransaction(Transaction transaction)
        {
            if (transaction == null)
            {
                s_log.DebugFormat("There is no transaction to enlist.");
                return;
            }

            // A pooled wrapper keeps no enlistment of its own. The pooled connection holds it, so
            // all wrappers in one transaction share a single enlistment.
            if (m_sboConnectionPooling != null)
            {
                // A session that the end of an earlier transaction gave back to the pool is taken from the pool
                // again, as Open takes it, so that no other user is handed it while this transaction holds it.
                if (m_sboConnectionPooling.TransactionIdentifier == null)
                {
                    m_sboConnectionPooling = SboConnectionPool.GetConnection(ConnectionStringObject);
                }

                // transaction is enlist to the main connection. So set the transaction for the main connection.
                m_sboConnectionPooling.EnlistTransaction(transaction);

                return;
            }

            // check if the connection is already enlisted to a transaction.
            if (m_currentTransaction != null)
            {
                // Enlisting again in the same transaction is a no-op. A different transaction
                // while one is held throws, so a session serves one transaction at a time.
                if (m_currentTransaction.BaseTransaction == transaction)
                {
                    s_log.DebugFormat("The connection is already enlisted to this transaction {0}", transaction.TransactionInformation.LocalIdentifier);
                    return;
                }
                else
                {
                    // connection was already enlisted to another transaction
                    throw new FensanixException(FensanixErrors.ConnectionAlreadyEnlistedToOtherTransaction(s_log
                        , transaction.TransactionInformation.LocalIdentifier
                        , m_currentTransaction.BaseTransaction.TransactionInformation.LocalIdentifier));
                }
            }
            else
            {
                // the start was already enlist to the transaction
                if (String.CompareOrdinal(m_transactionIdentifier, transaction.TransactionInformation.LocalIdentifier) != 0)
                {
                    // The pool keys used sessions by identifier. A pooled session taken with no
                    // ambient transaction is keyed by a GUID, so when it joins a transaction its
                    // pool entry is re-keyed. Later requests in that transaction then find it
                    // under the transaction's local identifier.
                    if (this.IsPoolingConnection && m_transactionIdentifier != null)
                    {
                        SboConnectionPool.GetInstance.RenameTransactionIdentifierLocalConnection(ConnectionStringObject, m_transactionIdentifier, transaction.TransactionInformation.LocalIdentifier);
                    }

                    m_transactionIdentifier = transaction.TransactionInformation.LocalIdentifier;
                }

                // set the current transaction
                m_currentTransaction = new SboEnlistmentTransaction(this, transaction);

                // Do enlist for the transaction
                transaction.EnlistVolatile((SboEnlistmentTransaction)m_currentTransaction, EnlistmentOptions.None);

                // A volatile enlistment: the transaction manager drives SboEnlistmentTransaction
                // through commit or rollback without durable recovery.
                s_log.Debug("Transaction enlist as volatile.");
                s_log.DebugFormat("Connection enlisted to the transaction with local identifier '{0}'", transaction.TransactionInformation.LocalIdentifier);
            }
        }

        /// <summary>
        /// Indicates whether this connection has an active local transaction.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has active transaction; otherwise, <c>false</c>.
        /// </value>
        public override bool InTransaction
        {
            // Returns false when no Company is set, instead of throwing.
            get { return Company?.InTransaction ?? false; }
        }

        /// <summary>
        /// Gets the SBO user name.
        /// </summary>
        /// <value>
        /// The user name of the current connected SBO user.
        /// If the connection is closed or company is not connected then an exception is thrown.
        /// </value>
        public string SboUserName
        {
            get
            {
                // Cached on first read and reset whenever Company is assigned. An open connection
                // is required only for that first read.
                if (m_sboUserName == null)
                {
                    if (Company == null || State != ConnectionState.Open)
                    {
                        throw new FensanixException(FensanixErrors.CanNotGetSboUserNameIfConnectionNotOpen(s_log));
                    }

                    m_sboUserName = Company.UserName;
                }

                return m_sboUserName;
            }
        }

        /// <summary>
        /// Gets the internal key of the current connected SBO user.
        /// </summary>
        /// <value>
        /// The internal key SBO user.
        /// If the connection is closed or company is not connected then an exception is thrown.
        /// </value>
        public override int InternalKeySboUser
        {
            get
            {
                // Cached like SboUserName: UserSignature is read once while the connection is
                // open.
                if (!m_internalKeySboUser.HasValue)
                {
                    if (Company == null || State != System.Data.ConnectionState.Open)
                    {
                        throw new FensanixException(FensanixErrors.CanNotGetInternalKeySboUserIfConnectionNotOpen(s_log));
                    }

                    m_internalKeySboUser = Company.UserSignature;
                }

                return m_internalKeySboUser.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the SBO company is connected.
        /// Actually this is connection status to the server.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the SBO company is connected; otherwise, <c>false</c>.
        /// </value>
        public bool SboCompanyConnected
        {
            // Needs a Company. Without one this and the two properties below throw a
            // NullReferenceException, unlike State and InTransaction.
            get { return Company.Connected; }
        }

        /// <summary>
        /// Gets the SBO company name.
        /// This is not the Company DB name.
        /// </summary>
        /// <value>
        /// The SBO company name.
        /// </value>
        public string SboCompanyName
        {
            get { return Company.CompanyName; }
        }

        /// <summary>
        /// Gets the SBO company DB.
        /// This is the Company DB name.
        /// </summary>
        /// <value>
        /// The SBO company DB.
        /// </value>
        public string SboCompanyDB
        {
            get { return Company.CompanyDB; }
        }
    }
}
