/*
 * Wraps an ODBC connection to a HANA server and ties it to System.Transactions by hand. The
 * constructor turns the parsed connection object into an ODBC connection string. When an ambient
 * transaction exists, Open, or the base EnlistTransaction through DoEnlistTransaction, begins one
 * local ODBC transaction and enlists a SinglePhaseNotification as a durable resource. That
 * notification later commits or rolls back LocalTransaction and clears it, which releases the
 * reference the base setter added. Commands created here are bound to LocalTransaction, and Close
 * leaves the physical connection open while more than one reference is counted.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using IsolationLevel = System.Data.IsolationLevel;

namespace Fensanix.Foundation.Data.Sbo
{
    public class TordeniaDbConnectionHana : TordeniaDbConnectionDirect
    {
        #region Promotable Single Phase Notification - For Local Transactions

        /// <summary>
        ///     This class provides the transaction support in the context of Local Transaction. It contains all the methods
        ///     that provides commit and rollback mechanism (also for the SQL Server connection on Mono).
        /// </summary>
        internal class SinglePhaseNotification : ISinglePhaseNotification
        {
            /// <summary>
            /// The notification holds no transaction of its own; it acts on whatever
            /// LocalTransaction holds when the coordinator calls back.
            /// </summary>
            private readonly TordeniaDbConnection m_dbConn;

            public SinglePhaseNotification(TordeniaDbConnection dbConn)
            {
                m_dbConn = dbConn;
            }

            #region ISinglePhaseNotification Members

            public void Commit(Enlistment enlistment)
            {
                //This method is called during Commit phase and commits the local transaction.
                m_dbConn.LocalTransaction.Commit();
                // Clearing LocalTransaction runs the base setter, which calls Release; if that was
                // the last reference, the base closes the connection.
                m_dbConn.LocalTransaction = null;
                enlistment.Done();
            }

            public void InDoubt(Enlistment enlistment)
            {
                //we have no way to recover from this, so we just throw
                throw new TransactionInDoubtException();
            }

            /// <summary>
            /// The local transaction is not touched here; the real commit or rollback happens in
            /// Commit or Rollback.
            /// </summary>
            public void Prepare(PreparingEnlistment preparingEnlistment)
            {
                //vote prepared so the enlistment takes part in the commit or rollback phase
                preparingEnlistment.Prepared();
            }

            public void Rollback(Enlistment enlistment)
            {
                //This method is called during Rollback phase and rolls back the local transaction.
                m_dbConn.LocalTransaction.Rollback();
                m_dbConn.LocalTransaction = null;
                enlistment.Done();
            }

            /// <summary>
            /// Used when this is the only durable enlistment, so the coordinator skips Prepare and
            /// asks for the outcome directly.
            /// </summary>
            public void SinglePhaseCommit(SinglePhaseEnlistment singlePhaseEnlistment)
            {
                try
                {
                    // * This method is called when the transaction consists of a single durable enlistment.
                    // * It commits the local transaction.
                    m_dbConn.LocalTransaction.Commit();
                    m_dbConn.LocalTransaction = null;
                    singlePhaseEnlistment.Committed();
                }
                catch (Exception ex)
                {
                    // LocalTransaction is cleared on failure too, so its reference is released,
                    // and Aborted hands the exception to the transaction so it ends aborted
                    // instead of committed.
                    m_dbConn.LocalTransaction = null;
                    singlePhaseEnlistment.Aborted(ex);
                }
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// One identifier shared by every durable enlistment these connections make; it is
        /// generated when the type loads, so it differs from run to run.
        /// </summary>
        private static readonly Guid s_guid = Guid.NewGuid();
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Shared by all instances: maps an SBO user name to its internal key, so later connections
        /// for the same user name reuse the stored result instead of querying.
        /// </summary>
        private static readonly TordeniaDictionary<string, int?> s_listOfUsers = new TordeniaDictionary<string, int?>();
        private readonly OdbcConnection m_odbcConn;
        private int? m_internalKeySboUser;

        public TordeniaDbConnectionHana(string sboConnectionString) : this(SboConnectionString.ParseStringToObject(sboConnectionString, true))
        {
        }

        public TordeniaDbConnectionHana(SboConnectionString sboConnectionStringObject)
        {
            ConnectionStringObject = sboConnectionStringObject;

            // CompanyDB becomes the current schema of the ODBC session; see
            // GetConnectionStringForHana.
            string connString = GetConnectionStringForHana(sboConnectionStringObject.CompanyDB, sboConnectionStringObject);
            m_odbcConn = new OdbcConnection(connString);
        }

        #region Convert between OdbcConnection and TordeniaDbConnectionHana

        /// <summary>
        /// Lets callers pass this wrapper where the raw OdbcConnection is needed; a null wrapper
        /// converts to null.
        /// </summary>
        public static implicit operator OdbcConnection(TordeniaDbConnectionHana wrapper)
        {
            return wrapper?.m_odbcConn;
        }

        #endregion

        public override string ConnectionString
        {
            get => base.ConnectionString;
            set
            {
                // The base setter first parses the string into ConnectionStringObject, which the
                // next statement reads to rebuild the ODBC string.
                base.ConnectionString = value;
                // This builds a HANA connection string, as the constructor does.
                m_odbcConn.ConnectionString = GetConnectionStringForHana(ConnectionStringObject.CompanyDB, ConnectionStringObject);
            }
        }
        public override TordeniaDbConnectionType ConnectionType => TordeniaDbConnectionType.Direct;
        public override string Database => m_odbcConn.Database;
        public override string DataSource => m_odbcConn.DataSource;

        public override int InternalKeySboUser
        {
            get
            {
                // Lookup order: the instance field, then the static user map, then a database
                // query whose result is added to the map.
                if (!m_internalKeySboUser.HasValue)
                {
                    if (!s_listOfUsers.ContainsKey(ConnectionStringObject.UserName))
                    {
                        // The query gets its own scope built from the configured options; under an
                        // existing ambient transaction, the default Required option joins it.
                        using (TransactionScope trans = GetNewTransactionScope())
                        {
                            string query = SboCommands.GetQueryGetUserByCode(SboHelper.SboUsernameWithoutSingleSignOn);
                            // The converted value is stored under the user name even when it is
                            // null.
                            s_listOfUsers.Add(ConnectionStringObject.UserName, Convertor.ConvertToInt32Nullable(CreateCommand(query).ExecuteScalar()));
                            trans.Complete();
                        }
                    }
                    if (s_listOfUsers.ContainsKey(ConnectionStringObject.UserName))
                        m_internalKeySboUser = s_listOfUsers[ConnectionStringObject.UserName];
                }

                // A null key, whether just queried or already in the map, ends here with an
                // exception; m_internalKeySboUser stays empty, so the next read repeats the map
                // lookup.
                if (!m_internalKeySboUser.HasValue)
                    throw new Exception($"Could not retrieve key for user '{ConnectionStringObject.UserName}'");
                return m_internalKeySboUser.Value;
            }
        }

        /// <summary>
        /// True whenever any ambient transaction exists, whether or not this connection is enlisted
        /// in it.
        /// </summary>
        public override bool InTransaction => Transaction.Current != null;
        public override bool ReturnsNullValues => true;
        public override string ServerVersion => m_odbcConn.ServerVersion;

        public override ConnectionState State => m_odbcConn.State;

        public static string GetConnectionStringForHana(string dbName, SboConnectionString sboConnectionString)
        {
            OdbcConnectionStringBuilder builder = new OdbcConnectionStringBuilder();
            // A 4-byte pointer means a 32-bit process, which picks the 32-bit driver name;
            // otherwise the other name is used.
            builder.Driver = IntPtr.Size == 4 ? "{HDBODBC32}" : "{HDBODBC}";

            string hanaDatabase = null;
            string hanaServer = sboConnectionString.Server ?? "";
            string hanaServerWithoutPrefix = hanaServer;

            // Server may carry a database prefix before '@': "NDB@host:30015" gives DATABASENAME
            // NDB and SERVERNODE host:30015. Without '@', the whole value is the server node.
            int indexOfDatabasePrefix = hanaServer.IndexOf("@", StringComparison.InvariantCulture);
            if (indexOfDatabasePrefix != -1 && hanaServer.Length > indexOfDatabasePrefix)
            {
                hanaServerWithoutPrefix = hanaServer.Substring(indexOfDatabasePrefix + 1);
                hanaDatabase = hanaServer.Substring(0, indexOfDatabasePrefix);
            }

            // A leading '@' leaves an empty database name, which is skipped here, while the rest
            // still becomes SERVERNODE.
            if (!string.IsNullOrEmpty(hanaDatabase))
                builder["DATABASENAME"] = hanaDatabase;
            builder["SERVERNODE"] = hanaServerWithoutPrefix;
            // The double quotes make the schema a quoted identifier, so its exact case and any
            // special characters are kept.
            builder["CURRENTSCHEMA"] = "\"" + dbName + "\"";
            // The database user and password go here, not the UserName and Password that
            // Open(userName, password) overrides.
            builder["UID"] = sboConnectionString.DbUserName;
            builder["PWD"] = sboConnectionString.DbPassword;

            return builder.ToString();
        }

        public override void ChangeDatabase(string databaseName)
        {
            m_odbcConn.ChangeDatabase(databaseName);
        }

        /// <summary>
        /// Release in the base calls Close when the count reaches zero; an explicit Close while
        /// other references are held is ignored.
        /// </summary>
        public override void Close()
        {
            //Because we are using reference counting on the connection we do not close the actual 
            //connection if the reference counting is not 0.
            if (m_RefCount > 1)
            {
                s_log.DebugFormat("Close() called but connection not closed");
                return;
            }
            m_odbcConn.Close();
        }

        public override void Open()
        {
            // Captured before the suppress scope below hides the ambient transaction from
            // Transaction.Current.
            Transaction ambTran = Transaction.Current;
            // Suppress Transaction while opening the connection
            using (var scope = GetNewTransactionScope(TransactionScopeOption.Suppress))
            {
                // Opened while the ambient transaction is suppressed; the enlistment is made by
                // hand below instead.
                m_odbcConn.Open();

                // Setting LocalTransaction adds a reference. The durable enlistment makes the
                // transaction outcome call back into SinglePhaseNotification to commit or roll
                // back.
                if (ambTran != null)
                {
                    // * The local transaction is created for the connection that implements the transaction.
                    LocalTransaction = m_odbcConn.BeginTransaction();

                    // * The local transaction is enlisted in the ambient transaction as a durable resource,
                    // * using the Guid that identifies these connections.
                    ambTran.EnlistDurable(s_guid, new SinglePhaseNotification(this), EnlistmentOptions.None);
                }

                scope.Complete();
            }

            // Runs after the suppress scope ends, so CreateDbCommand sees the real ambient
            // transaction and binds the command to LocalTransaction.
            if (s_log.IsDebugEnabled)
                s_log.DebugFormat("Schema: {0}", CreateCommand("SELECT current_schema FROM dummy").ExecuteScalar());
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // DbConnection.BeginTransaction routes here, so local transactions come only from Open
            // and DoEnlistTransaction.
            throw new NotSupportedException("Transactions on this connection are managed through the ambient transaction.");
        }

        protected override DbCommand CreateDbCommand()
        {
            // An ambient transaction that has already committed, aborted or timed out blocks new
            // commands rather than letting them run outside it.
            if (Transaction.Current != null && Transaction.Current.TransactionInformation.Status != TransactionStatus.Active)
                throw new TransactionException("Transaction.Current exists and is not in the Active state.");

            DbCommand cmd = m_odbcConn.CreateCommand();
            // Seconds taken from the CommandTimeout app setting, or 30 when it is missing or not a
            // number; the setting is read for every command.
            cmd.CommandTimeout = GetCommandTimeOut();
            // Null outside a transaction, so the command then runs with no transaction attached.
            cmd.Transaction = LocalTransaction;
            return cmd;
        }

        protected override void DoEnlistTransaction(Transaction transaction)
        {
            // When Open has already begun and enlisted a local transaction for the ambient one, a
            // second BeginTransaction and enlistment are skipped.
            if (InTransaction && LocalTransaction != null)
            {
                return;
            }
            // Called from the base EnlistTransaction, which adds its own reference after this
            // returns.
            LocalTransaction = m_odbcConn.BeginTransaction();
            transaction.EnlistDurable(s_guid, new SinglePhaseNotification(this), EnlistmentOptions.None);
        }
    }
}
