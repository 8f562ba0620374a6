using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Transactions;
using System.Xml.Linq;
using System.Configuration;
using Microsoft.Data.SqlClient;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Collections;
using IsolationLevel = System.Transactions.IsolationLevel;

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Keeps the designer from treating this DbConnection subclass as a component.
    /// </summary>
    [DesignerCategory("Code")]
    public abstract class TordeniaDbConnection : DbConnection, ITordeniaDbConnection
    {
        public abstract TordeniaDbConnectionType ConnectionType { get; }
        public abstract bool ReturnsNullValues { get; }
        public abstract int InternalKeySboUser { get; }
        public abstract bool InTransaction { get; }

        private SboConnectionString m_connectionStringObj;

        public SboConnectionString ConnectionStringObject
        {
            get => m_connectionStringObj;
            set => m_connectionStringObj = value;
        }

        public override string ConnectionString
        {
            // Convert.ToString returns an empty string while no connection string object is set.
            get => Convert.ToString(m_connectionStringObj);
            set => m_connectionStringObj = SboConnectionString.ParseStringToObject(value, true);
        }

        public CultureInfo DbCultureInfo => m_connectionStringObj?.DbCultureInfo;

        private DbTool m_dbTool;

        public virtual DbTool DbTool
        {
            get
            {
                // Created lazily from the server type and then cached; changing the connection
                // string afterwards does not rebuild it.
                if (m_dbTool == null)
                    switch (m_connectionStringObj.ServerType)
                    {
                        case SboServerType.HANA:
                            m_dbTool = new HanaTool(this, DbCultureInfo);
                            break;
                        case SboServerType.MSSQL:
                        case SboServerType.MSSQL2005:
                        case SboServerType.MSSQL2008:
                        case SboServerType.MSSQL2012:
                        case SboServerType.MSSQL2014:
                        case SboServerType.MSSQL2016:
                        case SboServerType.MSSQL2017:
                        case SboServerType.MSSQL2019:
                        case SboServerType.MSSQL2022:
                            m_dbTool = new SqlTool(this, DbCultureInfo);
                            break;
                        default:
                            throw new InvalidOperationException($"Cannot create a DbTool for ServerType {m_connectionStringObj.ServerType}");
                    }
                return m_dbTool;
            }
        }

        #region fields

        /// <summary>
        ///     The ambient transaction of this connection.
        /// </summary>
        public Transaction AmbientTransaction { get; private set; }

        private DbTransaction localTransaction;

        public DbTransaction LocalTransaction
        {
            get => localTransaction;
            set
            {
                // Only a change between null and non-null touches the count, so replacing one
                // local transaction with another neither adds nor releases a reference.
                if (value != null && localTransaction == null)
                    AddRef();
                else if (value == null && localTransaction != null)
                    Release();
                localTransaction = value;
            }
        }

        private string m_databaseUserName;
        private string m_hostName;

        public string DatabaseUserName
        {
            get
            {
                // Returns null while the connection is not open instead of running the lookup
                // query.
                if (State != ConnectionState.Open)
                    return null;
                GetDatabaseInformationAboutTheConnection();
                return m_databaseUserName;
            }
            protected set => m_databaseUserName = value;
        }

        public string HostName
        {
            get
            {
                if (State != ConnectionState.Open)
                    return null;
                GetDatabaseInformationAboutTheConnection();
                return m_hostName;
            }
            protected set => m_hostName = value;
        }

        #endregion

        #region static fields

        /// <summary>
        ///     The number of retries for a deadlock.
        /// </summary>
        private static readonly int s_numberOfRetriesDeadlock = GetNumberOfRetriesDeadlock();

        /// <summary>
        ///     The transaction options that this connection is going to have if a transaction is started.
        /// </summary>
        private static TransactionOptions? s_transactionOptions;

        /// <summary>
        ///     The cached property that gets incremented everytime the value of the <see cref="ConfigMgr"/> changes.
        /// </summary>
        private static int s_configMgrVersion;

        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        ///     Contains the definitions that are used internally in this connection class.
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            ///     The key that is used to define how many times this transaction is retried if we get a deadlock.
            /// </summary>
            public const string CONFIG_KEY_NUMBER_OF_RETRIES_DEADLOCK = "NumberOfRetriesDeadlock";

            /// <summary>
            ///     The default number of retries deadlock.
            /// </summary>
            public const int DEFAULT_NUMBER_OF_RETRIES_DEADLOCK = 3;

            /// <summary>
            ///     The key that is used to define the default command timeout.
            /// </summary>
            public const string CONFIG_KEY_COMMAND_TIMEOUT = "CommandTimeout";

            /// <summary>
            ///     The default command timeout.
            /// </summary>
            public const int DEFAULT_COMMAND_TIMEOUT = 30;

            /// <summary>
            ///     The key that is used to define how the transaction isolation.
            /// </summary>
            public const string CONFIG_KEY_TRANSACTION_ISOLATION = "TransactionIsolation";

            /// <summary>
            ///     The key that is used to define the default timeout for a transaction.
            /// </summary>
            public const string CONFIG_KEY_TRANSACTION_TIMEOUT = "TransactionTimeout";
        }

        /// <summary>
        ///     Gets the number of retries for a deadlock from the app setting.
        /// </summary>
        /// <returns></returns>
        private static int GetNumberOfRetriesDeadlock()
        {
            // A missing, empty or non-numeric setting gives the default of 3; a negative number is
            // accepted, and the retry loop then never runs at all.
            string retries = ConfigMgr.GI.GetAppSetting("NumberOfRetriesDeadlock");
            if (!string.IsNullOrEmpty(retries) && int.TryParse(retries, out int val))
                return val;
            return Definitions.DEFAULT_NUMBER_OF_RETRIES_DEADLOCK;
        }

        #endregion

        #region Transaction methods

        /// <summary>
        ///     Gets a transaction scope.
        /// </summary>
        /// <returns>TransactionScope</returns>
        [DebuggerStepThrough]
        public static TransactionScope GetNewTransactionScope()
        {
            return GetNewTransactionScope(TransactionScopeOption.Required);
        }

        /// <summary>
        ///     Gets the transaction scope for a specified scope option.
        /// </summary>
        /// <param name="scopeOption">The scope option.</param>
        /// <returns>TransactionScope</returns>
        [DebuggerStepThrough]
        protected static TransactionScope GetNewTransactionScope(TransactionScopeOption scopeOption)
        {
            // The options are rebuilt whenever the ConfigMgr version changes, so config edits take
            // effect on the next scope; a timeout set through SetCommandTimeout is lost at that
            // point.
            if (!s_transactionOptions.HasValue || s_configMgrVersion != ConfigMgr.GI.Version)
            {
                s_configMgrVersion = ConfigMgr.GI.Version;

                string strTransactionIsolation = ConfigMgr.GI.GetAppSetting("TransactionIsolation");
                string strTransactionTimeout = ConfigMgr.GI.GetAppSetting("TransactionTimeout");
                s_log.DebugFormat("Transaction isolation {0}, time-out {1}", strTransactionIsolation, strTransactionTimeout);

                var options = new TransactionOptions();
                if (!string.IsNullOrEmpty(strTransactionIsolation))
                    options.IsolationLevel = (IsolationLevel)Enum.Parse(typeof(IsolationLevel), strTransactionIsolation);
                else
                    options.IsolationLevel = IsolationLevel.ReadCommitted;

                if (!string.IsNullOrEmpty(strTransactionTimeout))
                {
                    // Uses TimeSpan format, so "00:02:00" is two minutes and a bare "5" is five
                    // days.
                    options.Timeout = TimeSpan.Parse(strTransactionTimeout);
                }
                else
                {
                    //From MSDN: http://msdn.microsoft.com/en-us/library/system.transactions.transactionmanager.defaulttimeout.aspx
                    //The TransactionManager.DefaultTimeout property is set using a config file entry:
                    //app.config snippet:
                    //<configuration>
                    //    <system.transactions>
                    //        <defaultSettings timeout="00:00:05" />
                    //    </system.transactions>
                    //app.config snippet

                    try
                    {
                        // Reads the system.transactions timeout from the exe config; if the
                        // attribute is missing or unparsable, one minute is used. If loading the
                        // file fails, the error is logged and the timeout stays at its zero
                        // default.
                        var xdoc = XDocument.Load(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath);
                        var timeout = xdoc.Root?.Element("system.transactions")?.Element("defaultSettings")?.Attribute("timeout")?.Value;
                        options.Timeout = timeout != null && TimeSpan.TryParse(timeout, out var resultTimeout) ? resultTimeout : new TimeSpan(0, 1, 0);
                    }
                    catch (Exception ex)
                    {
                        s_log.Error("Error occured while opening exe configuration", ex);
                    }
                }

                s_transactionOptions = options;
            }
            // Each caller gets a new scope; only the options struct is shared.
            return new TransactionScope(scopeOption, s_transactionOptions.Value);
        }

        /// <summary>
        ///     Opens this instance of the database connection. If the connection is still open then nothing happens.
        /// </summary>
        /// <param name="userName">Overrides the username contained in the connection string.</param>
        /// <param name="password">Overrides the password contained in the connection string.</param>
        public void Open(string userName, string password)
        {
            // Overwrites the credentials stored in the connection string object, so they also
            // apply to later Open calls.
            m_connectionStringObj.UserName = userName;
            m_connectionStringObj.Password = password;
            Open();
        }

        /// <summary>
        ///     Enlists a transaction.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        public sealed override void EnlistTransaction(Transaction transaction)
        {
            // Enlisting the same transaction again does nothing, which keeps the reference count
            // from going up twice.
            if (AmbientTransaction == transaction)
                return;

            if (transaction == null)
            {
                // Clearing is refused only while the current transaction is still active; a
                // completed or aborted one may be removed.
                if (AmbientTransaction != null && AmbientTransaction.TransactionInformation.Status == TransactionStatus.Active)
                    throw new InvalidOperationException($"Connection currently has transaction enlisted. Finish current transaction and retry.");
            }
            else
            {
                if (AmbientTransaction != null)
                    throw new FensanixException(
                        FensanixErrors.ConnectionAlreadyEnlistedToOtherTransaction(s_log,
                                                                                    transaction.TransactionInformation.LocalIdentifier,
                                                                                    AmbientTransaction.TransactionInformation.LocalIdentifier));
            }

            // The provider-specific enlistment runs before the state is recorded, so if it throws,
            // AmbientTransaction and the reference count are left unchanged.
            DoEnlistTransaction(transaction);

            AmbientTransaction = transaction;
            if (AmbientTransaction != null)
            {
                // The thread is remembered so that completion on another thread, as happens with a
                // transaction timeout, can be logged.
                m_tranThread = Thread.CurrentThread; //Store the transaction thread.
                AmbientTransaction.TransactionCompleted += AmbientTransaction_TransactionCompleted;
                AddRef();
            }
            else
            {
                m_tranThread = null;
                // Clearing with no transaction enlisted still releases a reference, which can
                // close the connection.
                Release();
            }
        }

        protected virtual void DoEnlistTransaction(Transaction transaction)
        {
        }

        private Thread m_tranThread;

        /// <summary>
        /// Clears the enlistment and drops the reference added in EnlistTransaction, so ending the
        /// transaction may close the connection.
        /// </summary>
        private void AmbientTransaction_TransactionCompleted(object sender, TransactionEventArgs e)
        {
            // Mono raises the event again when the outer scope of an aborted inner scope ends: the
            // reference is dropped once.
            if (AmbientTransaction == null)
                return;

            if (Thread.CurrentThread != m_tranThread) //Check if the transaction is completed from another thread.
                s_log.Warn("TransactionCompleted has been called from a different thread, a transaction time-out could have occurred.");

            m_tranThread = null;
            AmbientTransaction = null;
            Release();
        }

        private void GetDatabaseInformationAboutTheConnection()
        {
            if (m_databaseUserName == null || m_hostName == null)
            {
                // The query depends on the server type and runs once per connection; after that the
                // cached values are returned.
                string query = m_connectionStringObj.ServerType == SboServerType.HANA
                    ? "SELECT CURRENT_USER, CLIENT_HOST FROM M_CONNECTIONS WHERE CONNECTION_ID = CURRENT_CONNECTION"
                    : "SELECT system_user, HOST_NAME()";
                using (var record = SboRecordsetHelperCommon.RunQuery(s_log, query, this, null))
                {
                    if (record.RecordCount > 0)
                    {
                        m_databaseUserName = record.GetTypedValue<string>(0);
                        m_hostName = record.GetTypedValue<string>(1);
                        s_log.InfoFormat("This connection is connected using the user name '{0}' and from the host '{1}'", m_databaseUserName, m_hostName);
                    }
                    else
                    {
                        s_log.WarnFormat("Getting database user name but getting nothing back from the database!");
                    }
                }
            }
        }

        /// <summary>
        ///     Invokes a method in a transaction with the number of retries as defined in the configuration file.
        /// </summary>
        /// <param name="methodDelegate">The method to invoke inside the transaction.</param>
        /// <param name="parameters">The parameters to send with the method.</param>
        /// <typeparam name="T">This is the type of the return type of the method, if no type then must be typeof(void).</typeparam>
        /// <exception cref="FensanixException">
        ///     If a transaction is already active.
        /// </exception>
        /// <returns>Null or a value depending on the method call T.</returns>
        public T InvokeMethodInTransactionWithRetries<T>(DelegateWithTordeniaDbConnection<T> methodDelegate, params object[] parameters)
        {
            //Check if we already have a transaction, in that case we throw.
            if (Transaction.Current != null)
                throw new FensanixException(FensanixErrors.ConnectionAlreadyEnlistedToOtherTransaction(s_log, Transaction.Current.TransactionInformation.LocalIdentifier, Transaction.Current.TransactionInformation.DistributedIdentifier.ToString()));

            // Up to s_numberOfRetriesDeadlock + 1 attempts in total; with the default of 3, that
            // means four.
            for (int retryCount = 0; retryCount <= s_numberOfRetriesDeadlock; retryCount++)
            {
                try
                {
                    T returnValue;
                    using (TransactionScope tran = GetNewTransactionScope())
                    {
                        // The scope uses the Required option, so it always has a current
                        // transaction inside; the check only guards against a null.
                        if (Transaction.Current != null)
                            EnlistTransaction(Transaction.Current);

                        // The delegate can run more than once, so anything it does outside the
                        // database must be safe to repeat.
                        returnValue = methodDelegate(this, parameters);

                        tran.Complete();
                    }
                    return returnValue;
                }
                catch (Exception exc)
                {
                    s_log.Error(string.Empty, exc);

                    //Iterate through all the exceptions and check for a deadlock or a timeout.
                    bool retry = false;
                    // The whole inner-exception chain is checked, because provider errors are
                    // often wrapped. Message matching covers providers without typed errors, such
                    // as HANA through ODBC.
                    for (Exception exception = exc; exception != null; exception = exception.InnerException)
                    {
                        if (exception.Message.ToLower().Contains("deadlock"))
                            retry = true;
                        else if (exception.Message.ToLower().Contains("timeout"))
                            retry = true;
                        else if (exception.Message.ToLower().Contains("'-2038'"))
                            retry = true;
                        else if (exception.Message.ToLower().Contains("current transaction cannot be committed"))
                            retry = true;
                        else if (exception.Message.ToLower().Contains("uncommittable transaction"))
                            retry = true;

                        if (exception is SqlException sqlExc)
                        {
                            switch (sqlExc.Number)
                            {
                                // SQL Server error numbers: 1205 deadlock victim; 3930 and 3998
                                // uncommittable transaction.
                                case 1205: //deadlock error code
                                case 3930: //commit transaction request
                                case 3998: //Uncommittable transaction
                                    retry = true;
                                    break;
                                default:
                                    s_log.ErrorFormat("SqlException has occured. Number={0} Message={1}", sqlExc.Number, sqlExc.Message);
                                    break;
                            }
                        }
                        else if (exception is FensanixException fensanixExc)
                        {
                            if (fensanixExc.Error != null && fensanixExc.Error.ErrorCode == FensanixErrorCodes.StartTransactionIdDifferentFromEndTransactionId)
                                retry = true;
                        }
                    }
                    if (retry == false)
                        throw;

                    // After the final attempt the original exception is rethrown with its stack.
                    if (retryCount >= s_numberOfRetriesDeadlock)
                    {
                        s_log.ErrorFormat("The maximum number of retries '{0}' is reached. You can change the maximum number of retries by setting the application configuration key '{1}'. The default is '{2}'",
                                          retryCount, Definitions.CONFIG_KEY_NUMBER_OF_RETRIES_DEADLOCK, Definitions.DEFAULT_NUMBER_OF_RETRIES_DEADLOCK);
                        throw;
                    }
                    else
                    {
                        s_log.WarnFormat("We had a deadlock so we try to execute the transaction again. This is retry '{0}'.", retryCount);
                    }
                }
            }
            // Reached only if the loop runs zero times, which happens when the configured retry
            // count is negative.
            throw new Exception("If this error is thrown then there is a bug in the software :)");
        }

        #endregion

        #region DbConnection methods

        /// <summary>
        ///     Creates a <see cref="DbCommand"/>.
        /// </summary>
        /// <returns>Returns a new DB specific command.</returns>
        public DbCommand CreateCommand(string query)
        {
            // Goes through CreateDbCommand, so provider checks, the timeout and the local
            // transaction are applied.
            DbCommand sqlCommand = CreateDbCommand();
            sqlCommand.CommandText = query;
            return sqlCommand;
        }

        /// <summary>
        ///     Releases the unmanaged resources used by the connection and optionally releases the managed resources
        ///     .
        /// </summary>
        /// <param name="disposing">
        ///     <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only
        ///     unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Drops the owner's reference; the base Close runs only when no transaction still
                // holds one.
                if (disposing)
                    Release();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #endregion

        #region Get and set command timeout

        protected static int GetCommandTimeOut()
        {
            string commandTimeoutString = ConfigMgr.GI.GetAppSetting("CommandTimeout");
            int commandTimeout;
            // A missing or invalid setting gives 30 seconds. The value is read on every call, so
            // changes apply to the next command.
            if (!string.IsNullOrEmpty(commandTimeoutString) && int.TryParse(commandTimeoutString, out commandTimeout))
                return commandTimeout;
            return Definitions.DEFAULT_COMMAND_TIMEOUT;
        }

        /// <summary>
        ///     Sets the command timeout on the transaction scopes.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        /// <exception cref="System.Exception">If the s_transactionOptions is null</exception>
        public void SetCommandTimeout(TimeSpan timeout)
        {
            // Needs a scope to have been created once, because that is what fills the options.
            if (!s_transactionOptions.HasValue)
                throw new Exception("Cannot set transaction timeout because transactionOptions has no value.");

            TransactionOptions opt = s_transactionOptions.Value;
            opt.Timeout = timeout;
            s_transactionOptions = opt;
        }

        #endregion

        #region Secondary connection

        /// <summary>
        ///     Sets the connection.
        /// </summary>
        /// <value>
        ///     The connection.
        /// </value>
        public TordeniaDbConnection SecondaryConnection { get; private set; }

        public void SetSecondaryConnection(TordeniaDbConnection connection)
        {
            SecondaryConnection = connection;
        }

        #endregion

        #region Ref-conutning

        public int AddRef()
        {
            // Interlocked keeps the count correct when a transaction completes on another thread.
            return Interlocked.Increment(ref m_RefCount);
        }

        internal int Release()
        {
            int count = Interlocked.Decrement(ref m_RefCount);
            // The count reaching zero is the only place a reference-counted close happens.
            if (count == 0)
                Close();
            return count;
        }

        /// <summary>
        /// Starts at 1 for the owner, whose Dispose releases it.
        /// </summary>
        protected int m_RefCount = 1;

        #endregion

        #region Run Query Wrapper methods

        public ISboRecordset RunQuery(ILog log, DbQueryBuilder dbQueryBuilder)
        {
            return SboRecordsetHelperCommon.RunQuery(log, dbQueryBuilder, this);
        }

        #endregion

        /// <summary>
        ///     Protected constructor, only the manager is allowed to make the connection.
        /// </summary>
        protected TordeniaDbConnection()
        {
        }
    }
}
