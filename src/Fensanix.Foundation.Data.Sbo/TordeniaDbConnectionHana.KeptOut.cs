/*
 * Wraps an OdbcConnection to a HANA server behind the TordeniaDbConnection API. The constructor
 * and the ConnectionString setter both build the ODBC string with GetConnectionStringForHana from
 * a parsed SboConnectionString. Ambient System.Transactions transactions are mapped onto a local
 * OdbcTransaction. Open or DoEnlistTransaction begins that transaction and enlists a durable
 * SinglePhaseNotification, whose callbacks commit or roll it back and clear LocalTransaction.
 * CreateDbCommand puts LocalTransaction on every command it creates. User keys are cached per user
 * name in a static dictionary that all instances share.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Data.Common;
using System.Transactions;
using System.Reflection;

using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Collections;

using IsolationLevel = System.Data.IsolationLevel;
using Fensanix.Foundation.Data.Sbo.Common;
using Fensanix.Foundation.Common;

namespace Fensanix.Foundation.Data.Sbo
{
    public class TordeniaDbConnectionHana : TordeniaDbConnectionDirect
    {
        /// <summary>
        /// Parses the string and hands the result to the object constructor.
        /// </summary>
        public TordeniaDbConnectionHana(string sboConnectionString) : this(SboConnectionString.ParseStringToObject(sboConnectionString)) { }
        public TordeniaDbConnectionHana(SboConnectionString sboConnectionStringObject)
        {
            ConnectionStringObject = sboConnectionStringObject;
            // CompanyDB becomes the dbName argument, which ends up as the quoted CURRENTSCHEMA.
            var connStr = GetConnectionStringForHana(sboConnectionStringObject.CompanyDB, sboConnectionStringObject);
            m_odbcConn = new OdbcConnection(connStr);
        }

        /// <summary>
        /// Resource manager id used for every durable enlistment by every instance; a new one is
        /// generated each time the process starts.
        /// </summary>
        private static readonly Guid s_guid = Guid.NewGuid();
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Static cache keyed by ConnectionStringObject.UserName, so each user name is queried at
        /// most once per process. A null result is cached as well.
        /// </summary>
        private static readonly TordeniaDictionary<string, int?> s_listOfUsers = new TordeniaDictionary<string, int?>();
        /// <summary>
        /// Per-instance copy of the key, so later reads skip the dictionary.
        /// </summary>
        private int? m_internalKeySboUser;

        private readonly OdbcConnection m_odbcConn;

        public override string ConnectionString
        {
            get
            {
                return base.ConnectionString;
            }
            set
            {
                base.ConnectionString = value;
                // The ODBC string is rebuilt from ConnectionStringObject with
                // GetConnectionStringForHana, as the constructor does.
                m_odbcConn.ConnectionString = GetConnectionStringForHana(ConnectionStringObject.CompanyDB, ConnectionStringObject);
            }
        }

        public override TordeniaDbConnectionType ConnectionType
        {
            get { return TordeniaDbConnectionType.Direct; }
        }

        public override string Database
        {
            get { return m_odbcConn.Database; }
        }

        public override string DataSource
        {
            get { return m_odbcConn.DataSource; }
        }

        public override int InternalKeySboUser
        {
            get
            {
                if (!m_internalKeySboUser.HasValue)
                {
                    if (!s_listOfUsers.ContainsKey(ConnectionStringObject.UserName))
                    {
                        // Runs the lookup inside a scope from GetNewTransactionScope and completes
                        // it once the key is stored.
                        using (var ts = GetNewTransactionScope())
                        {
                            var sQuery = SboCommands.GetQueryGetUserByCode(SboHelper.SboUsernameWithoutSingleSignOn);
                            s_listOfUsers.Add(ConnectionStringObject.UserName, Convertor.ConvertToInt32Nullable(CreateCommand(sQuery).ExecuteScalar()));
                            ts.Complete();
                        }
                    }
                    // This check is reached both on a cache hit and right after the query has
                    // added the entry.
                    if (s_listOfUsers.ContainsKey(ConnectionStringObject.UserName))
                    {
                        m_internalKeySboUser = s_listOfUsers[ConnectionStringObject.UserName];
                    }
                }

                // This also covers a cached null, so every later read for that user throws without
                // querying again.
                if (!m_internalKeySboUser.HasValue)
                {
                    throw new Exception("Could not retrieve key for user '" + ConnectionStringObject.UserName + "'");
                }

                return m_internalKeySboUser.Value;
            }
        }

        /// <summary>
        /// This is true whenever an ambient transaction exists, even if this connection never
        /// enlisted in it.
        /// </summary>
        public override bool InTransaction { get { return Transaction.Current != null; } }

        public override bool ReturnsNullValues { get { return true; } }

        public override string ServerVersion
        {
            get { return m_odbcConn.ServerVersion; }
        }

        public override ConnectionState State
        {
            get { return m_odbcConn.State; }
        }


        /// <summary>
        /// Returns the wrapped OdbcConnection instance itself, or null for a null wrapper.
        /// </summary>
        public static implicit operator OdbcConnection(TordeniaDbConnectionHana wrapper)
        {
            if (wrapper == null)
            {
                return null;
            }
            else
            {
                return wrapper.m_odbcConn;
            }
        }

        public static string GetConnectionStringForHana(string dbName, SboConnectionString sboConnectionString)
        {
            var b = new OdbcConnectionStringBuilder();
            b.Driver = (IntPtr.Size == 4 ? "{HDBODBC32}" : "{HDBODBC}");

            var connString = sboConnectionString.Server;
            if (connString == null) connString = "";
            string databaseName = null;
            var serverName = connString;

            var index = connString.IndexOf("@", StringComparison.InvariantCulture);
            if (index != -1 && connString.Length > index)
            {
                serverName = connString.Substring(index + 1);
                databaseName = connString.Substring(0, index);
            }

            if (!string.IsNullOrEmpty(databaseName))
            {
                b["DATABASENAME"] = databaseName;
            }

            // The server name contains MSSQL-specific information (e. g. for later versions
            // used to get database instances. As SAP seems to filter out the part after @
            // we need to filter it out as well beforehand.
            b["SERVERNODE"] = serverName;

            // ensure to specify the default schema in case the user does not exist yet on 
            // the SQL server (due to an upgrade of sap that might create missing users
            // incrementally
            b["CURRENTSCHEMA"] = "\"" + dbName + "\"";
            // The login uses the DB credentials, not the SBO user name and password.
            b["UID"] = sboConnectionString.DbUserName;
            b["PWD"] = sboConnectionString.DbPassword;

            return b.ToString();
        }

        public override void ChangeDatabase(string databaseName)
        {
            m_odbcConn.ChangeDatabase(databaseName);
        }

        /// <summary>
        /// While m_RefCount is above one, the ODBC connection stays open and only a debug message
        /// is logged.
        /// </summary>
        public override void Close()
        {
            if (m_RefCount > 1)
            {
                s_log.DebugFormat("Close() called but connection not closed");
            }
            else
            {
                m_odbcConn.Close();
            }
        }

        public override void Open()
        {
            // Transaction.Current is captured before the Suppress scope, because inside that scope
            // it reads as null.
            var currentTransaction = Transaction.Current;
            using (var ts = GetNewTransactionScope(TransactionScopeOption.Suppress))
            {
                // The open runs with no ambient transaction. The connection joins the captured
                // transaction only through the local transaction and durable enlistment below.
                m_odbcConn.Open();
                if (currentTransaction != null)
                {
                    // The local transaction is begun first so the notification can commit or roll
                    // it back later.
                    LocalTransaction = m_odbcConn.BeginTransaction();
                    currentTransaction.EnlistDurable(s_guid, new SinglePhaseNotification(this), EnlistmentOptions.None);
                }
                ts.Complete();
            }

            // This runs after the scope, so under an ambient transaction the query goes through
            // LocalTransaction.
            if (s_log.IsDebugEnabled)
            {
                s_log.DebugFormat("Schema: {0}", this.CreateCommand("SELECT current_schema FROM dummy").ExecuteScalar());
            }
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // Transactions are only available through System.Transactions enlistment.
            throw new NotSupportedException();
        }

        protected override DbCommand CreateDbCommand()
        {
            if (System.Transactions.Transaction.Current != null)
            {
                // A command is refused while the ambient transaction exists but is no longer
                // Active, for example after it has aborted.
                if (System.Transactions.Transaction.Current.TransactionInformation.Status != TransactionStatus.Active)
                {
                    throw new TransactionException("Transaction.Current exists and is not in the Active state.");
                }
            }
            var command = m_odbcConn.CreateCommand();
            command.CommandTimeout = GetCommandTimeOut();
            // LocalTransaction is either an OdbcTransaction or null; with null, the command runs
            // without a transaction.
            command.Transaction = (OdbcTransaction)LocalTransaction;
            return command;
        }

        protected override void DoEnlistTransaction(System.Transactions.Transaction transaction)
        {
            // If a local transaction already exists under an ambient transaction, nothing is done.
            // This keeps a second BeginTransaction and a second enlistment from happening.
            if (InTransaction && LocalTransaction != null)
            {
                return;
            }
            LocalTransaction = m_odbcConn.BeginTransaction();
            transaction.EnlistDurable(s_guid, new SinglePhaseNotification(this), EnlistmentOptions.None);
        }

        private void ResetLocalTransaction()
        {
            LocalTransaction = null;
        }

        /// <summary>
        /// Drives the local transaction from the ambient one. Every path that finishes clears
        /// LocalTransaction, so the next ambient transaction begins a fresh one.
        /// </summary>
        private class SinglePhaseNotification : ISinglePhaseNotification
        {
            private readonly TordeniaDbConnectionHana m_dbConn;
            public SinglePhaseNotification(TordeniaDbConnectionHana dbConn)
            {
                m_dbConn = dbConn;
            }

            public void Commit(Enlistment enlistment)
            {
                // This is the second phase after Prepare voted yes.
                m_dbConn.LocalTransaction.Commit();
                m_dbConn.ResetLocalTransaction();
                enlistment.Done();
            }

            public void InDoubt(Enlistment enlistment)
            {
                // In-doubt outcomes are not handled and are rethrown as NotSupportedException.
                throw new NotSupportedException();
            }

            public void Prepare(PreparingEnlistment preparingEnlistment)
            {
                // Votes prepared, so the enlistment takes part in the commit or rollback phase.
                preparingEnlistment.Prepared();
            }

            public void Rollback(Enlistment enlistment)
            {
                // The rollback works the same way whether it comes after Prepare or without it.
                m_dbConn.LocalTransaction.Rollback();
                m_dbConn.ResetLocalTransaction();
                enlistment.Done();
            }

            public void SinglePhaseCommit(SinglePhaseEnlistment singlePhaseEnlistment)
            {
                // This is called when this enlistment is the only durable one, so Prepare is
                // skipped.
                try
                {
                    m_dbConn.LocalTransaction.Commit();
                    m_dbConn.ResetLocalTransaction();
                    singlePhaseEnlistment.Committed();
                }
                catch (Exception ex)
                {
                    // On a failed commit, LocalTransaction is still cleared and the failure is
                    // reported to the transaction as Aborted instead of being thrown.
                    m_dbConn.ResetLocalTransaction();
                    singlePhaseEnlistment.Aborted(ex);
                }
            }
        }
    }
}
