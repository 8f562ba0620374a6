using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Formation of the connections to the database
    /// </summary>
    public class SboConnection : TordeniaDbConnection, ICloneable
    {
        /// <summary>
        /// SAP Company object
        /// </summary>
        private Company m_company;
        /// <summary>
        /// Holds the enlistment for this connection only while it has no pooled inner connection.
        /// Otherwise the pooled connection's field is the one that counts.
        /// </summary>
        private ISinglePhaseTransaction m_currentTransaction;
        private string m_transactionIdentifier;
        /// <summary>
        /// Pooled connection this wrapper delegates to. When set, Company, TransactionIdentifier,
        /// CurrentTransaction and BeginDbTransaction all forward to it.
        /// </summary>
        private SboConnection m_sboConnectionPooling;
        private string m_sboUserName;
        private int? m_internalKeySboUser;

        /// <summary>
        /// Empty constructor
        /// </summary>
        public SboConnection() : base() { }
        /// <summary>
        /// Constructor with connection string of base class TordeniaDbConnection
        /// </summary>
        /// <param name="connectionString">Connection string</param>
        public SboConnection(string connectionString)
            : this()
        {
            this.ConnectionString = connectionString;
        }

        /// <summary>
        /// Constructor with SAP company object
        /// </summary>
        /// <param name="company">SAP company object</param>
        [CLSCompliant(false)]
        public SboConnection(Company company)
            : this()
        {
            // Must be set first, because the setter throws once a company is already set. This
            // constructor leaves m_sboConnectionPooling unset, so the field is assigned directly.
            this.Company = company;

            //- Fill the SboConnectionString object with parameters from the Company
            SboConnectionString cs = new SboConnectionString();
            cs.CompanyDB = company.CompanyDB;
            cs.DbUserName = company.DbUserName;
            cs.DbPassword = company.DbPassword;
            cs.LicenseServer = company.LicenseServer;
            cs.Password = company.Password;
            // Pooling is off, so Open and Close on this connection never touch the pool, and the
            // caller's Company is never handed to other users.
            cs.Pooling = false;  //- Initialize pooling to false so it can not return a connection to the pool
            cs.Server = company.Server;
            cs.ServerType = company.DbServerType;
            cs.UserName = company.UserName;
            cs.UseTrusted = company.UseTrusted;

            this.ConnectionStringObject = cs;

            // The reference is taken here, so Close returns early while m_RefCount stays above
            // one.
            this.AddRef();
        }

        /// <summary>
        /// Indicates the database type of the connection
        /// </summary>
        public override TordeniaDbConnectionType ConnectionType
        {
            get { return TordeniaDbConnectionType.Sbo; }
        }

        /// <summary>
        /// SAP Company object
        /// </summary>
        [CLSCompliant(false)]
        public Company Company
        {
            get
            {
                if (m_sboConnectionPooling != null)
                {
                    return m_sboConnectionPooling.Company;
                }
                else
                {
                    return m_company;
                }
            }
            set
            {
                // Only a first assignment or a clear is allowed. Assigning a company over another
                // throws. Clearing also drops the cached user name and key, so they are read again
                // from the next company.
                if (m_company == null || value == null)
                {
                    m_company = value;
                    m_sboUserName = null;
                    m_internalKeySboUser = null;
                }
                else
                {
                    throw new FensanixException(FensanixErrors.CompanyAlreadySetOnSboConnection(s_log));
                }
            }
        }

        protected internal string TransactionIdentifier
        {
            get
            {
                if (m_sboConnectionPooling != null)
                {
                    return m_sboConnectionPooling.TransactionIdentifier;
                }
                else
                {
                    return m_transactionIdentifier;
                }
            }
            // The identifier is written to both this wrapper and the pooled connection. The pool
            // keys used connections by it, so the two have to agree.
            set
            {
                if (m_sboConnectionPooling != null)
                {
                    m_sboConnectionPooling.TransactionIdentifier = value;
                }
                m_transactionIdentifier = value;
            }
        }

        internal ISinglePhaseTransaction CurrentTransaction
        {
            get
            {
                if (m_sboConnectionPooling != null)
                {
                    return m_sboConnectionPooling.CurrentTransaction;
                }
                else
                {
                    return m_currentTransaction;
                }
            }
            // Unlike TransactionIdentifier, only one field is written here: the pooled one when
            // pooling, otherwise the local one.
            set
            {
                if (m_sboConnectionPooling != null)
                {
                    m_sboConnectionPooling.CurrentTransaction = value;
                }
                else
                {
                    m_currentTransaction = value;
                }
            }
        }

        protected override DbTransaction BeginDbTransaction(System.Data.IsolationLevel isolationLevel)
        {
            if (m_sboConnectionPooling != null)
            {
                return m_sboConnectionPooling.BeginDbTransaction(isolationLevel);
            }
            else
            {
                SboTransaction transaction = new SboTransaction(this);
                s_log.DebugFormat("New transaction was started with isolationLevel '{0}'", isolationLevel.ToString());
                return transaction;
            }
        }

        protected internal bool IsPoolingConnection
        {
            get { return ConnectionStringObject != null && ConnectionStringObject.Pooling; }
        }

        /// <summary>
        /// Nothing to implement here.
        /// </summary>
        public override void ChangeDatabase(string databaseName)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Close the connection
        /// </summary>
        /// <remarks>Nothing happens if the connection is already closed</remarks>
        public override void Close()
        {
            // While other holders still reference this connection, Close does nothing.
            if (m_RefCount > 1)
            {
                s_log.DebugFormat("Close() called but connection not closed");
                return;
            }
            if (m_sboConnectionPooling != null)
            {
                // A pooled connection that still has an identifier is handed back to the pool and
                // this wrapper is detached. The Company is cleared rather than disconnected, so
                // the COM session stays alive for the next user.
                if (m_sboConnectionPooling.TransactionIdentifier != null)
                {
                    s_log.Info("This connection belongs to a connection pool. So the connection is not closed.");
                    SboConnectionPool.ReturnConnection(m_sboConnectionPooling);
                    m_sboConnectionPooling = null;
                    // The pooling link was dropped one line earlier, so this clears the local
                    // m_company field and not the pooled one.
                    Company = null;
                    DatabaseUserName = null;
                    HostName = null;
                    ConnectionStringObject = null;
                    m_currentTransaction = null;
                }
                else
                {
                    // A pooled connection with no identifier is closed only when it is not open.
                    // An open one is left as it is.
                    if (m_sboConnectionPooling.State != ConnectionState.Open)
                    {
                        m_sboConnectionPooling.Close();
                    }
                }
            }
            else
            {
                if (State == ConnectionState.Open)
                {
                    s_log.Info("Closing connection.");
                }
                else
                {
                    s_log.Warn("Closing a connection that was already closed.");
                }

                // On a direct connection Close disconnects and releases the COM object, so the
                // next Open has to make a brand-new Company.
                CleanupCompany();
                m_currentTransaction = null;
                DatabaseUserName = null;
                HostName = null;
            }
        }

        /// <summary>
        /// Cleanup the Company
        /// </summary>
        public void CleanupCompany()
        {
            if (Company != null)
            {
                // Disconnect failures are swallowed so that the COM release and the reset of
                // Company still run.
                try 
                { 
                    if (Company.Connected) Company.Disconnect(); 
                }
                catch { }
                Marshal.ReleaseComObject(Company);
                Company = null;
            }
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~SboConnection()
        {
            // The finalizer uses the same path as Close, so an unclosed direct connection still
            // releases its COM object once it is collected. A pooled wrapper leaves the shared
            // Company to its pool.
            if (m_sboConnectionPooling == null)
            {
                CleanupCompany();
            }
        }

        /// <summary>
        /// Create a new command for this connection
        /// </summary>
        /// <returns>Returns the new command object created</returns>
        protected override DbCommand CreateDbCommand()
        {
            // It is possible that there is a transaction.Current but the transaction.Current's status is no longer
            // active, although still provided by the transaction.Current. For instance when a 
            // process is running in multi-threaded way via a while loop (which is quite plausible in Fensanix). 
            // The processes are bundled using one transaction scope (to know whether they all succeed or not).
            // Because there are multiple threads the next creation of a new command can take place while a transaction.Current
            // other thread is being completed. This transaction.Current finishes (aborts or commits) while the other transaction
            // is not completed. This next transaction is then still providing the transaction.Current, but since the current 
            // one is finished the transaction.Current != null would return true, but for the current one we don't need the
            // transaction.Current anymore.
            if (System.Transactions.Transaction.Current != null &&
                System.Transactions.Transaction.Current.TransactionInformation.Status != TransactionStatus.Active)
            {
                // An ambient transaction that has already committed or aborted can still show up
                // as current on a thread. Handing out a command then would run work outside a live
                // transaction, so this throws instead.
                throw new System.Transactions.TransactionException("Transaction.Current exists and is not in the Active state.");
            }

            return new SboCommand() { Connection = this };
        }

        /// <summary>
        /// Nothing to implement here.
        /// </summary>
        public override string DataSource
        {
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Nothing to implement here.
        /// </summary>
        public override string Database
        {
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Constants for use in SboConnection (and SboConnectionPool classes)
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// -1 is an unset for internal key that is available in SBO
            /// </summary>
            public const int INTERNALKEY_SBOUSE_NOTSET = -1;

            /// <summary>
            /// Key for the app config setting
            /// </summary>
            public const string DI_API_LANGUAGE_CONFIG_KEY = "Fensanix.DI_API.Language";
        }

        /// <summary>
        /// Method that makes the real connection to sbo instead of mock object.
        /// </summary>
        /// <param name="cs">Instance of the <see cref="SboConnectionString"/> which carry all the settings needed for the connection. Can be <c>null</c> if you set the company to a existing company. Then this company will be used.</param>
        protected internal void MakeConnection(SboConnectionString cs)
        {
            // A Company set through the constructor is reused as it is. cs is only required, and
            // only read, when a new COM object has to be built.
            if(this.Company == null)
            {
                Fensanix.Foundation.Validate.IsNotNull(cs, "MakeConnection.ConnectionString");
                s_log.Debug("Connecting to SBO using the connection string.");

                this.Company = new SAPbobsCOM.Company();

                this.Company.Server = cs.Server;
                this.Company.CompanyDB = cs.CompanyDB;
                this.Company.UseTrusted = cs.UseTrusted;
                this.Company.DbUserName = cs.DbUserName;
                this.Company.DbPassword = cs.DbPassword;
                this.Company.UserName = cs.UserName;
                this.Company.Password = cs.Password;

                // The server type goes through a mapping helper because the connection string
                // holds its own enum, not the DI API one.
                this.Company.DbServerType = SboServerTypeHelper.SboServerTypeFensanixEnumToSboEnum(cs.ServerType);

                this.Company.LicenseServer = cs.LicenseServer;
                this.Company.AddonIdentifier = cs.AddonIdentifier;

                // The language comes from app settings under
                // Definitions.DI_API_LANGUAGE_CONFIG_KEY. A missing key passes null to the helper.
                this.Company.language = SboCompanyLanguageHelper.GetSboCompanyLanguageEnum(ConfigurationManager.AppSettings[Definitions.DI_API_LANGUAGE_CONFIG_KEY]);
            }
            else
            {
                s_log.DebugFormat("Connecting to SBO using the Company that is already set");
            }

            int retCode = this.Company.Connect();

            if(0 != retCode)
            {
                // A non-zero return from Connect is mapped to a specific error using the DI API
                // last-error code.
                int errorCode = this.Company.GetLastErrorCode();
                //- The user does not exist or the password is incorrect. (image ref: DB -1)
                if(-107 == errorCode)
                {
                    throw new FensanixException(FensanixErrors.InvalidUsernameOrPassword(s_log));
                }
                //100000029 -- System initialization failure, the License server is connecting... Wait a moment, and check for any message from SAP Business One.
                else if(100000029 == errorCode)
                {
                    throw new FensanixException(FensanixErrors.SAPLicenseServerInitializing(s_log));
                }
                //100000001 -- User license is not valid. Use the License Administrator or the User Administrator to enter a valid license for the user name.
                else if(100000001 == errorCode)
                {
                    throw new FensanixException(FensanixErrors.ConnectionSAPLicenseServerFailed(s_log));
                }
                else
                {
                    // This branch reads cs.Server and cs.CompanyDB, so it relies on cs being
                    // non-null even when a preset Company was used.
                    throw new FensanixException(FensanixErrors.SboConnectingError(
                        s_log,
                        cs.Server,
                        cs.CompanyDB,
                        this.Company.GetLastErrorCode(),
                        this.Company.GetLastErrorDescription())
                    );
                }
            }
            else
            {
                s_log.DebugFormat("Connected to company '{0}' on server '{1}' of SBO", this.Company.CompanyName, this.Company.Server);
            }
        }

        /// <summary>
        /// Open the connection
        /// </summary>
        /// <remarks>Nothing happens if the connection is already open</remarks>
        public override void Open()
        {
            // Opening an already open connection first runs Close, so a direct connection is
            // always reconnected from scratch.
            if (State == ConnectionState.Open) // if connection is open while we want to open a new connection
            {
                s_log.Warn("Opening a connection while the connection is already open. So we close the connection again.");
                Close(); // Close the connection
            }

            // ConnectionStringObject must be set before Open is called, or this line throws.
            if (this.ConnectionStringObject.Pooling)
            {
                s_log.Debug("Pooling is set. Get connection from the pool.");
                m_sboConnectionPooling = SboConnectionPool.GetConnection(this.ConnectionStringObject);
                //we are done, inTransaction will be enlisted when the connection is in use (call again EnlistTransaction())
            }
            else
            {
                s_log.Debug("Pooling is not set. Make a new connection to SBO.");
                m_sboConnectionPooling = null;
                this.MakeConnection(this.ConnectionStringObject);
            }

            // Both paths enlist in the ambient transaction. For a pooled connection, the
            // enlistment is forwarded to the pooled instance.
            if (System.Transactions.Transaction.Current != null)
            {
                this.EnlistTransaction(System.Transactions.Transaction.Current);
            }
        }

        /// <summary>
        /// Gets a string that represents the version of the server to which the object is connected.
        /// </summary>
        /// <remarks>This is needed as a property because ADO's DataAdapter can use this to depending on version to perform functions. (.NET 1.0 or 1.1 specific)</remarks>
        public override string ServerVersion
        {
            get { return Convert.ToString(this.Company.Version, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Check the state of the connection
        /// </summary>
        /// <remarks>A new instance of SboConnection has a default state as closed.</remarks>
        public override ConnectionState State
        {
            get 
            {
                // The state is read live from the COM object, so a session dropped by the server
                // shows as Closed.
                if (this.Company != null && this.Company.Connected)
                    return ConnectionState.Open;
                else
                    return ConnectionState.Closed;
            }
        }

        /// <summary>
        /// Check if the database returns null values.
        /// </summary>
        public override bool ReturnsNullValues
        {
            get { return false; }
        }

        /// <summary>
        /// Should be implemented as deep copy.
        /// </summary>
        public object Clone()
        {
            throw new NotImplementedException();
        }

        protected override void DoEnlistTransaction(Transaction transaction)
        {
            if (transaction == null)
            {
                s_log.DebugFormat("There is no transaction to enlist.");
                return;
            }

            // Enlistment is delegated so that a pooled connection holds a single enlistment for
            // every wrapper that shares it.
            if (m_sboConnectionPooling != null)
            {
                m_sboConnectionPooling.EnlistTransaction(transaction);
            }
            else
            {
                //If the connection is already enlisted to another transaction then raise an exception.
                if(m_currentTransaction != null)
                {
                    // Enlisting again in the same transaction does nothing. Enlisting in a
                    // different one throws, because a connection serves one transaction at a time.
                    if (m_currentTransaction.BaseTransaction == transaction)
                    {
                        s_log.DebugFormat("The connection is already enlisted to this transaction {0}", transaction.TransactionInformation.LocalIdentifier);
                    } 
                    else
                    {
                        throw new FensanixException(FensanixErrors.ConnectionAlreadyEnlistedToOtherTransaction(s_log, transaction.TransactionInformation.LocalIdentifier, m_currentTransaction.BaseTransaction.TransactionInformation.LocalIdentifier));
                    }
                }
                else
                {
                    // When the transaction's identifier differs from the one stored, the pool's
                    // used-connections key is renamed to match. This keeps later lookups for this
                    // transaction finding this connection.
                    if (string.CompareOrdinal(m_transactionIdentifier, transaction.TransactionInformation.LocalIdentifier) != 0)
                    {
                        if (this.IsPoolingConnection && m_transactionIdentifier != null)
                        {
                            SboConnectionPool.GetInstance.RenameTransactionIdentifierLocalConnection(this.ConnectionStringObject, m_transactionIdentifier, transaction.TransactionInformation.LocalIdentifier);
                        }
                        m_transactionIdentifier = transaction.TransactionInformation.LocalIdentifier;
                    }
                    m_currentTransaction = new SboEnlistmentTransaction(this, transaction);

                    // The enlistment is volatile and single-resource. The DI API session is not
                    // durable across a failure.
                    transaction.EnlistVolatile((SboEnlistmentTransaction)m_currentTransaction, EnlistmentOptions.None);

                    s_log.Debug("Transaction enlist as volatile.");
                    s_log.DebugFormat("Connection enlisted to the transaction with local identifier '{0}'", transaction.TransactionInformation.LocalIdentifier);
                }
            }
        }

        /// <summary>
        /// Indicates whether the SAP Company we are using is in a transaction or not.
        /// Not only the method EnlistTransaction should be used if a transaction scope is used in Fensanix.
        /// </summary>
        public override bool InTransaction
        {
            get { return this.Company?.InTransaction ?? false; }
        }
        public string SboUserName 
        {
            get
            {
                // Both user values are cached on first read and kept until Company is assigned
                // again. They can only be read while the connection is open.
                if (this.m_sboUserName == null)
                {
                    if (this.Company == null || this.State != System.Data.ConnectionState.Open)
                    {
                        throw new FensanixException(FensanixErrors.CanNotGetSboUserNameIfConnectionNotOpen(s_log));
                    }

                    m_sboUserName = this.Company.UserName;
                }
                return m_sboUserName;
            }
        }

        public override int InternalKeySboUser
        {
            get
            {
                if (this.m_internalKeySboUser == null)
                {
                    if (this.Company == null || this.State != System.Data.ConnectionState.Open)
                    {
                        throw new FensanixException(FensanixErrors.CanNotGetInternalKeySboUserIfConnectionNotOpen(s_log));
                    }

                    // UserSignature is cached as the internal key of the logged-in user.
                    m_internalKeySboUser = this.Company.UserSignature;
                }
                return (int)m_internalKeySboUser;
            }
        }

        /// <summary>
        /// These three getters read Company without a null check, so they throw on a closed direct
        /// connection.
        /// </summary>
        public bool SboCompanyConnected
        {
            get
            {
                return this.Company.Connected;
            }
        }

        public string SboCompanyName
        {
            get
            {
                return this.Company.CompanyName;
            }
        }

        public string SboCompanyDB
        {
            get
            {
                return this.Company.CompanyDB;
            }
        }

        /// <summary>
        /// Class' logger
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
